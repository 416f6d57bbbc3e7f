/*
 * Returns per-day ticket counts for selected second-level categories as JSON for a trend chart.
 * Helper.FormatIds normalises the ids list, and the date range is widened so the end day is fully
 * included. Each row holds a day string (name), a count (value) and the category name (group).
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace helpdesk.helpdesk.ajax
{
    public partial class ajax_ticket_reports_treading_cat_data : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string ids = Request["ids"];
            string dt1 = Server.UrlDecode(Request["dt1"]);
            string dt2 = Server.UrlDecode(Request["dt2"]);
            ids = Helper.FormatIds(ids);
            DateTime begindate, enddate;
            dt1 = DateTime.TryParse(dt1, out begindate) ? begindate.ToString("yyyy-MM-dd HH:mm:ss") : "";
            // The end date is cut to midnight and moved one day later, so "createdate < dt2"
            // covers all of the chosen last day. An unparsable value becomes empty.
            dt2 = DateTime.TryParse(dt2, out enddate) ? enddate.Date.AddDays(1).ToString("yyyy-MM-dd HH:mm:ss") : "";
           
            string sqlString = "";


            DataSet ds = new DataSet();

            // CONVERT style 120 gives "yyyy-mm-dd hh:mi:ss", and nvarchar(10) keeps only the date
            // part, so counts group by calendar day. The lower bound uses ">", so a ticket created
            // exactly at dt1 is not counted.
            sqlString = @"   select  CONVERT(nvarchar(10), createdate , 120) as name, COUNT(*) as value, category2name as [group] from helpdesk_lists
where  createdate>'" + dt1 + @"' and createdate<'" + dt2 + @"' and  category2id in (" + ids + @")  group by CONVERT(nvarchar(10), createdate , 120),category2name   ";

            ds = DBHelper.Instance.ExeDataSet(sqlString);
            Response.Write(JsonHelper.DateTableToJson(ds.Tables[0]));
           
        }
    }
}
