/*
 * Shows one month of ticket handling per support user. The year drop-down and the month link
 * buttons, handled by lbm_click, choose the month. Its number is kept in ViewState["month"] so
 * that a year change keeps the same month. Every path ends in Bind: GetData runs three queries in
 * one batch, and ReportingHelper.CountWeekAndDay fills tbl_cal from the per-user totals and
 * per-ticket dates. Support users are those in the supporter, supervisor, manager or
 * administrators roles, matched to tickets by display name, and GetData also writes the month's
 * overall total into lbl_total.
 */
using NPOI.XSSF.UserModel;
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace helpdesk.helpdesk
{
    public partial class Reporting_Ticket_Count : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            var c = (ContentPlaceHolder)Master.Master.FindControl("ContentPlaceHolder1");
            var nav = (ReportingNav)c.FindControl("Reporting1");
            nav.CurrentIndex = 3;
            if (!this.Page.IsPostBack)
            {

                int year = DateTime.Now.Year;
                int currentmonth = DateTime.Now.Month;
                // The month is stored as an int here but as a string by lbm_click; readers call
                // ToString, so either form works.
                ViewState["month"] = currentmonth;

                ReportingHelper.InitYear(ddl_year);
                // Setting SelectedValue throws if the list has no item for this year. The
                // exception is swallowed and the default selection stays.
                try
                {
                    ddl_year.SelectedValue = DateTime.Today.Year.ToString();
                }
                catch { }
                ReportingHelper.setCurrentMonth(currentmonth, ph_month);
                Bind(DateTime.Now);
            }
        }


        public void lbm_click(Object sender, EventArgs e)
        {
            
            // All month buttons share this handler, and CommandArgument carries the month number.
            // For example, "3" with 2015 selected gives the date 2015-3-1.
            LinkButton lb_m1=(LinkButton) sender;
            string month = lb_m1.CommandArgument.ToString();

            ViewState["month"] = month;
            var dt = DateTime.Parse(ddl_year.SelectedItem.Value + "-" + month + "-1");
            ReportingHelper.setCurrentMonth(int.Parse(month), ph_month);
            Bind(dt);
        }
        protected void ddl_year_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reuses the last chosen month, so switching the year keeps the same month.
            var month = ViewState["month"].ToString();
            var dt = DateTime.Parse(ddl_year.SelectedItem.Value + "-" + month + "-1");
            Bind(dt);
        }

        public void Bind(DateTime dt)
        {
            var ds=GetData(dt);
            ReportingHelper.CountWeekAndDay(dt, ds.Tables[0],ds.Tables[1], tbl_cal);
        }

        public DataSet GetData(DateTime dt)
        {
            // The range is half-open. For any day in December 2015 it runs from 2015-12-1 up to
            // but not including 2016-01-01, and AddMonths handles the year rollover.
            string str_startdate = dt.Year + "-" + dt.Month + "-1";

            DateTime dt_start = DateTime.Parse(str_startdate);

            DateTime dt_end =dt_start.AddMonths(1);
            string str_enddate = dt_end.ToString("yyyy-MM-dd");

            // Returns one row per support user; DISTINCT keeps a user who holds several roles to
            // one row. Each row carries the number of tickets that user handled in the range, and
            // the left join leaves count NULL for users with none.
            string sql1= @" 
            
            select   U.name, count from 
(
 select distinct   displayname as name  from  users_users 
left join   users_usersinroles
on users_users.uid=users_usersinroles.uid where rolename in ('supporter','supervisor','manager','administrators')
) U left join
(  select   count(*) count, handleby as name  from  helpdesk_lists where handledate>='" + str_startdate + @"' and handledate<'" + str_enddate + @"' group by handleby ) T on U.name=T.name
     ";


            // Returns one row per handled ticket with its handle date, plus one row with a NULL
            // date for each support user with no tickets in the month.
            string sql2 = @"
select T.createdate, U.name from 
( select distinct displayname name    from  users_users 
left join   users_usersinroles
on users_users.uid=users_usersinroles.uid where rolename in ('supporter','supervisor','manager','administrators')
) U left join ( select  handleby as name, handledate as createdate from  helpdesk_lists    where handledate>='" + str_startdate + @"' and handledate<'" + str_enddate + @"' ) T on U.name=T.name
";


            // Counts the month's total handled tickets, including only rows that have a handler.
            string sql3 = @" select  count(*) count   from helpdesk_lists where handledate>='" + str_startdate + @"' and handledate<'" + str_enddate + @"'  and handleby is not null    ";

            // Joining the statements with semicolons returns them as Tables[0], [1] and [2] in
            // that order.
            var ds = DBHelper.Instance.ExeDataSet(sql1 + " ; " + sql2 + " ; " + sql3);

            lbl_total.Text = ds.Tables[2].Rows[0][0].ToString();
            return ds;

        }
    }
}
