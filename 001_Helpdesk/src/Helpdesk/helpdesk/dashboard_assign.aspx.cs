using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Helpdesk.BLL;

namespace helpdesk.helpdesk
{
    public partial class Dashboard_assign : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The nav lives in ContentPlaceHolder1 of the outer master two levels up, so this
            // depends on the nested master layout.
            ContentPlaceHolder cph = (ContentPlaceHolder)this.Master.Master.FindControl("ContentPlaceHolder1");
            DashboardNav nav = cph.FindControl("Dashboard1") as DashboardNav;
            // types=iassign highlights nav entry 7; any other value, including none, highlights 6.
            if(Request.QueryString["types"]=="iassign")
            {
                nav.CurrentIndex = 7;
            }
            else
            {
                nav.CurrentIndex = 6;
            }
           

            // A missing types defaults to the assigned-to-me list; any value other than assignme
            // selects the other list, not only iassign.
            if (Request.QueryString["types"] == null || Request.QueryString["types"] == "assignme")
            {
                isassigntome = true;
            }
            else
                isassigntome = false;
        }

        /// <summary>
        /// Keeps only parts that parse as integers: "3, x,5" becomes "3,5". Empty or all-invalid
        /// input gives "", which callers treat as nothing to do.
        /// </summary>
        private static string CleanIds(string ids)
        {
            if (string.IsNullOrEmpty(ids))
                return "";

            List<string> list = new List<string>();
            foreach (string part in ids.Split(','))
            {
                int id;
                if (int.TryParse(part.Trim(), out id))
                    list.Add(id.ToString());
            }
            return string.Join(",", list.ToArray());
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btndelete_Click(object sender, EventArgs e)
        {
            string _ids = CleanIds(Request["hf_ids"]);
            if (_ids == "")
                return;

            string _sql = "";
            // The touid or fromuid filter limits the delete to rows of the current user.
            if (isassigntome)

                _sql = " delete from  helpdesk_assigntome    where id in(" + _ids + ") and touid=" + UserHelper.GetUserId;
            else
              
                _sql = "  delete from    helpdesk_iassign    where id in(" + _ids + ") and fromuid=" + UserHelper.GetUserId;

            DBHelper.Instance.ExeNonquery(_sql);
            // Both session entries are cleared whichever list was changed.
            Session["myticketassignme"] = null;
            Session["myticketiassign"] = null;
        }


        /// <summary>
        /// Binding here runs after click handlers, so the list reflects a delete made in the same
        /// request.
        /// </summary>
        protected void Page_PreRender(object sender, EventArgs e)
        {
            Bind();
        }

        public bool isassigntome = true;

        public void Bind()
        {
            DataTable _dt = new DataTable();
            if (isassigntome)
            {
                _dt = TicketsHelper.GetMyTicketAssignme(UserHelper.GetUserId).Tables[0];
            }
            else
            {
                _dt = TicketsHelper.GetMyTicketIAssign(UserHelper.GetUserId).Tables[0];
            }
            DataView _dv = new DataView(_dt);
            lv_lists.DataSource = _dv;
            lv_lists.DataBind();
        }
        protected void lv_lists_PagePropertiesChanging(object sender, PagePropertiesChangingEventArgs e)
        {
            // The pager position is set before rebinding so the new page slice is shown.
            Pager.SetPageProperties(e.StartRowIndex, e.MaximumRows, false);
            Bind();
        }

        //是否已读未读
        public string isbold(object isread)
        {
            // Null or "1" renders as read; anything else, DBNull included since it prints as "",
            // renders bold as unread.
            if (isread == null)
                return "normalticket";

            if (isread.ToString() == "1")
                return "normalticket";
            else
                return "boldticket";

        }

        protected void btnreadunread_Click(object sender, EventArgs e)
        {

            string _ids = CleanIds(Request["hf_ids"]);
            if (_ids == "")
                return;

            string _sql = "";

            // Argument "read" sets isread=1; any other argument marks the rows unread.
            if (((LinkButton)sender).CommandArgument == "read")
            {
                if (isassigntome)

                    _sql = " update helpdesk_assigntome set isread=1    where id in(" + _ids + ") and touid=" + UserHelper.GetUserId;
                else

                    _sql = " update helpdesk_iassign set isread=1    where id in(" + _ids + ") and fromuid=" + UserHelper.GetUserId;

            }
            else
            {
                if (isassigntome)

                    _sql = " update helpdesk_assigntome set isread=0    where id in(" + _ids + ") and touid=" + UserHelper.GetUserId;
                else
                    _sql = " update helpdesk_iassign set isread=0    where id in(" + _ids + ") and fromuid=" + UserHelper.GetUserId;

            }

            DBHelper.Instance.ExeNonquery(_sql);
            Session["dashboardTicket"] = null;
            Bind();

        }
    }
}
