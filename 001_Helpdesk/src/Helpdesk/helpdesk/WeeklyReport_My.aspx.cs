/*
 * Lists the signed-in user's weekly reports. It marks the first weekly-report menu entry active
 * and points SqlDataSource1 at that user's rows, newest first.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using System.Web.UI.WebControls;

namespace helpdesk.helpdesk
{
    public partial class WeeklyReport_My : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            ContentPlaceHolder cph = (ContentPlaceHolder)Master.Master.FindControl("ContentPlaceHolder1");
            WeeklyReportNav menu = cph.FindControl("WeeklyReportNav1") as WeeklyReportNav;
            //写入当前菜单激活状态
            menu.CurrentIndex = 0;
            // The query filters on the current user's id, so the list shows only that user's
            // reports, ordered by createdate descending.
            SqlDataSource1.SelectCommand = @" select commstatus, contents, id,uid,username,types,createdate,subject from  helpdesk_report where   uid=" + UserHelper.GetUserId + @" order by createdate desc ";
        }
    }
}
