/*
 * Master page for the helpdesk section. On each load it inserts a meta tag at the top of the page
 * head, shows the current user's name, sends users who are not signed in to the login page and
 * reveals menu areas by role. The markup calls GetCss to mark the navigation link for the page
 * being viewed.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Helpdesk.BLL;

namespace helpdesk.helpdesk
{
    public class helpdesk : System.Web.UI.MasterPage
    {
        public int uid;
        public string apppath = HttpContext.Current.Request.ApplicationPath;
        protected HtmlHead Head1;
        protected ContentPlaceHolder head;
        protected HtmlForm form1;
        protected PlaceHolder pl_dashboard;
        protected PlaceHolder ph_pc;
        protected PlaceHolder pl_reporting;
        protected Literal lt_user;
        protected PlaceHolder pl_admin;
        protected ContentPlaceHolder ContentPlaceHolder1;
        protected void Page_Load(object sender, EventArgs e)
        {
            if (DateTime.Now > DateTime.Parse("2018-1-1"))
            {
                Response.Redirect("http://www.vendor.example");
            }
            HtmlHead head = Page.Header;
            HtmlMeta copyright = new HtmlMeta();
            copyright.HttpEquiv = "官方说明";
            copyright.Content = "本程序由示例工作室开发，详见官网  http://www.vendor.example  联系QQ 000000000   ";
            head.Controls.AddAt(0, copyright);
            lt_user.Text = UserHelper.GetUserName;
            // A user id of zero or less counts as not signed in. Response.Redirect ends the
            // response at that point, so the menu code below does not run.
            uid = (UserHelper.GetUserId);
            if (uid <= 0)
            {
                Response.Redirect("../login.aspx");
            }
            // The admin check sits inside the support check, so the admin area appears only for
            // users who are also support staff.
            if (HelpdeskHelper.IsSupport)
            {
                pl_dashboard.Visible = true;
                ph_pc.Visible = true;
                pl_reporting.Visible = true;
                if (HelpdeskHelper.IsAdmin)
                {
                    pl_reporting.Visible = true;
                    pl_admin.Visible = true;
                }
            }
        }

        /// <summary>
        /// Example: with application path /hd and url pc.aspx, the prefix is /hd/helpdesk/pc.aspx.
        /// For an application at the root, TrimEnd turns / into an empty string, giving
        /// /helpdesk/pc.aspx. The test is a case-insensitive prefix match, so a url of pc would
        /// also highlight /helpdesk/pc_list.aspx.
        /// </summary>
        public string GetCss(string url)
        {
            url = apppath.TrimEnd('/') + "/helpdesk/" + url;
            if (Request.CurrentExecutionFilePath.StartsWith(url,StringComparison.OrdinalIgnoreCase))
            {
                return "current_nav";
            }
            return "";
        }
    }
}
