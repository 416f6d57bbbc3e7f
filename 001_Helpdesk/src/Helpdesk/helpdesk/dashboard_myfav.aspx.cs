/*
 * Shows the signed-in user's favourite tickets. Page_Load marks nav item 8 in the outer master's
 * dashboard nav. Before each query of the data source, the Selecting event fills its @uid
 * parameter with the current user's id.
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
    public partial class Dashboard_myfav : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            ContentPlaceHolder cph = (ContentPlaceHolder)this.Master.Master.FindControl("ContentPlaceHolder1");
            DashboardNav nav = cph.FindControl("Dashboard1") as DashboardNav;
            nav.CurrentIndex = 8;
        }
        protected void sds_Selecting(object sender, SqlDataSourceSelectingEventArgs e)
        {
            e.Command.Parameters["@uid"].Value = UserHelper.GetUserId;
        }
    }
}
