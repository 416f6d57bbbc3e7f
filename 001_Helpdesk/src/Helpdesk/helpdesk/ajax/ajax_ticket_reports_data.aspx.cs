/*
 * Returns ticket counts grouped by the column named in "types", limited to tickets created between
 * dt1 and dt2, as JSON built from the first result table. The end date is moved one day later and
 * compared with "<", so the whole last day counts. Rows are ordered from most to least frequent. A
 * missing or non-word "types" ends the request with no output.
 */
using System;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace helpdesk.helpdesk.ajax
{
    public partial class ajax_ticket_reports_data : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string dt1 = Server.UrlDecode(Request["dt1"]);
            string dt2 = Server.UrlDecode(Request["dt2"]);
            // DateTime.Parse throws when dt2 is missing or not a date, so the request fails before
            // any query runs.
            DateTime enddate = DateTime.Parse(dt2);
            DateTime nextday = enddate.AddDays(1);
            // An end date on the 31st becomes the 1st of the next month, and "createdate < that
            // day" then still includes everything on the 31st.
            dt2 = nextday.ToString("yyyy-MM-dd");
            DateTime begindate;
            // An unparsable dt1 becomes an empty string, and that empty string is what the
            // lower-bound comparison receives.
            dt1 = DateTime.TryParse(dt1, out begindate) ? begindate.ToString("yyyy-MM-dd HH:mm:ss") : "";
            string sqlString = "";
            string types = Request["types"];
            if (types == null || !Regex.IsMatch(types, @"^\w+$"))
            {
                return;
            }

            DataSet ds = new DataSet();

            switch (types)
            {
                case "contactdept":
                case "category1name":
                case "category2name":
                    // These three cases add an empty [group] column to match the grouped chart
                    // format used elsewhere.
                    sqlString = " select " + types + " as name, count(*) as value ,'' as [group] from helpdesk_lists " +
                                              " where createdate>='" + dt1 + "' and createdate<'" + dt2 + "'" +
                                              "  group by " + types + " order by count(*) desc  ";
                    break;
                default:
                    sqlString = " select " + types + " as name, count(*) as value  from helpdesk_lists " +
                                              " where createdate>='" + dt1 + "' and createdate<'" + dt2 + "'" +
                                              "  group by " + types + " order by count(*) desc  ";
                    break;
            }

            ds = DBHelper.Instance.ExeDataSet(sqlString);

            Response.Write(JsonHelper.DateTableToJson(ds.Tables[0]));

           
            
        }
    }
}
