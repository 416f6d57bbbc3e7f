/*
 * Returns chart data as JSON for PC and ticket reports, chosen by the "types" request value. Each
 * case builds a query that yields name/value rows, some with a [group] column. The query runs
 * through DBHelper.ExeDataSet, and JsonHelper serialises the first result table. For the plain
 * grouping cases, the "types" token itself becomes the grouped column of helpdesk_pc, so it must
 * be a single word token or the request ends with an empty body. The "inout" case counts per month
 * within the year given by "year".
 */
using System;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace helpdesk.helpdesk.ajax
{
    public partial class ajax_pc_reports_data : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string dt1 = Server.UrlDecode(Request["dt1"]);
            string dt2 = Server.UrlDecode(Request["dt2"]);
            string year = Server.UrlDecode(Request["year"]);
            int iYear;
            // A missing or non-numeric "year" leaves iYear at 0, which is then what the "inout"
            // query compares against.
            int.TryParse(year, out iYear);

            string sqlString = "";
            string types = Request["types"];
            // The word-only check runs before "types" is placed into the SQL text as a column
            // name.
            if (types == null || !Regex.IsMatch(types, @"^\w+$"))
            {
                return;
            }


            DataSet ds = new DataSet();

            switch (types)
            {
                case "dept":
                case "os":
                case "office":
                    // These three cases add an empty [group] column, so their JSON rows have the
                    // same shape as the grouped "inout" result.
                    sqlString = " select " + types + " as name, count(*) as value ,'' as [group] from helpdesk_pc group by " + types + " ";
                    break;
                case "inout":
                    // Unions two monthly counts: rows by purchase month (buydate) and rows in a
                    // given status by lastupdatedate month, each labelled in [group].
                    // datediff(year, ...)=0 keeps only rows in the same calendar year as January 1
                    // of iYear. The outer select sorts by month, then by label.
                    sqlString = @" 
select * from 
(
select  MONTH(buydate) as name , count(*) as value, '采购' as [group]  
from helpdesk_pc WHERE datediff(year,buydate,'" + iYear + @"-1-1')=0   group by MONTH(buydate)  
 
union  
 
select  MONTH(lastupdatedate) as name, count(*) as value, '报废' as [group]  
from helpdesk_pc WHERE datediff(year,lastupdatedate,'" + iYear + @"-1-1')=0   and usestatus='报废' group by MONTH(lastupdatedate)  

)
A
order by  name asc , [group] asc

";

                    break;
                case "close":
                    // Returns two rows, the count of tickets with isclose '0' and the count with
                    // '1', each under its own name.
                    sqlString = @"select '未关闭' as name, count(*) as value   from helpdesk_lists  where [isclose]='0'
                union
                select '已关闭' as name, count(*) as value   from helpdesk_lists  where [isclose]='1'
                ";
                    break;
                default:
                    // Any other word token is grouped the same way but without the [group] column.
                    sqlString = " select " + types + " as name, count(*) as value  from helpdesk_pc group by " + types + " ";
                    break;
            }

            ds = DBHelper.Instance.ExeDataSet(sqlString);
            Response.Write(JsonHelper.DateTableToJson(ds.Tables[0]));

            
        }


        public void get(int year)
        {
            string sql = @"
select  MONTH(joinin) as name , count(*) as value, '入职' as [group]  
from hr_profiles WHERE datediff(year,joinin,'" + year + @"-1-1')=0 and staffstatus<>'离职' group by MONTH(joinin)  
 
union  
 
select  MONTH(expireto) as name , count(*) as value, '离职' as [group]  
from hr_profiles WHERE datediff(year,expireto,'" + year + @"-1-1')=0 and staffstatus<>'离职' group by MONTH(expireto)  

";


            }

        
    }
}
