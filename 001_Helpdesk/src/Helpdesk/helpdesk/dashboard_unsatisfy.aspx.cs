/*
 * Lists ratings in a grid and lets a supporter mark one as processed. Page_Load marks nav item 9
 * in the outer master's dashboard nav. A row command named isprocess sets isprocess=1 on the
 * Helpdesk_PointList row whose id is the command argument, and the grid then rebinds to show the
 * change.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Helpdesk.BLL;

namespace helpdesk.helpdesk
{
    public partial class Dashboard_unsatisfy : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            ContentPlaceHolder cph = (ContentPlaceHolder)this.Master.Master.FindControl("ContentPlaceHolder1");
            DashboardNav nav = cph.FindControl("Dashboard1") as DashboardNav;
            nav.CurrentIndex = 9;
        }

        protected void gv_list_RowCommand(object sender, GridViewCommandEventArgs e)
        {
            // The command name is matched without regard to case; the grid ignores any other
            // command.
            if (e.CommandName.ToString().ToLower() == "isprocess")
            {
                object _id = e.CommandArgument;
                string _sql = " update Helpdesk_PointList set isprocess=1 where id=@id";

                DBHelper.Instance.ExeNonquery(_sql, new System.Data.SqlClient.SqlParameter[] { new System.Data.SqlClient.SqlParameter("@id", _id) });
                gv_list.DataBind();

            }
        }



    }
}
