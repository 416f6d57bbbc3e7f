/*
 * Shows hours worked per support user per day for a chosen month, as an HTML grid built into
 * tbl_cal. Month and year selection work through ViewState["month"] and the month buttons, and
 * every path calls Bind. GetData runs three queries in one batch, keyed by user id: summed hours
 * per user, summed hours per user per day, and the month total, which it writes to lbl_total.
 * CountWeekAndDay then lays out a header row of day numbers and one row per user, looking up each
 * day's hours in the per-day table.
 */
using NPOI.XSSF.UserModel;
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace helpdesk.helpdesk
{
    public partial class Reporting_Ticket_Hours : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            var c = (ContentPlaceHolder)Master.Master.FindControl("ContentPlaceHolder1");
            var nav = (ReportingNav)c.FindControl("Reporting1");
            nav.CurrentIndex = 20;
            if (!this.Page.IsPostBack)
            {

                int year = DateTime.Now.Year;
                int currentmonth = DateTime.Now.Month;
                ViewState["month"] = currentmonth;

                ReportingHelper.InitYear(ddl_year);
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
            
            // The month comes from the clicked button's CommandArgument and the year from
            // ddl_year.
            LinkButton lb_m1=(LinkButton) sender;
            string month = lb_m1.CommandArgument.ToString();

            ViewState["month"] = month;
            var dt = DateTime.Parse(ddl_year.SelectedItem.Value + "-" + month + "-1");
            ReportingHelper.setCurrentMonth(int.Parse(month), ph_month);
            Bind(dt);
        }
        protected void ddl_year_SelectedIndexChanged(object sender, EventArgs e)
        {
            var month = ViewState["month"].ToString();
            var dt = DateTime.Parse(ddl_year.SelectedItem.Value + "-" + month + "-1");
            Bind(dt);
        }

        public void Bind(DateTime dt)
        {
            var ds=GetData(dt);
            CountWeekAndDay(dt, ds.Tables[0],ds.Tables[1]);
        }

        public DataSet GetData(DateTime dt)
        {
            // Builds a half-open month range, e.g. 2016-2-1 up to but not including 2016-03-01.
            string str_startdate = dt.Year + "-" + dt.Month + "-1";

            DateTime dt_start = DateTime.Parse(str_startdate);

            DateTime dt_end = dt_start.AddMonths(1);
            
            string str_enddate = dt_end.ToString("yyyy-MM-dd");
            // The hour column is cast to decimal(9,2) before summing, so fractional hours add up.
            // Each distinct support user gets one row with uid and displayname. Through the left
            // join, count and handleid are NULL for users with no hours in the month.
            string sql1= @" 
            
            select * from 
(
 select distinct users_users.uid, displayname   from  users_users 
left join   users_usersinroles
on users_users.uid=users_usersinroles.uid where rolename in ('supporter','supervisor','manager','administrators')
) U left join
(
  select   SUM(CAST(hour AS decimal(9,2))) count, handleid  from  helpdesk_lists where handledate>='" + str_startdate + @"' and handledate<'" + str_enddate + @"' group by handleid ) T on U.uid=T.handleid
     ";


            // CONVERT style 111 renders handledate as yyyy/mm/dd, so grouping on it sums each
            // user's hours per calendar day. This gives at most one row per user and day.
            string sql2 = @"
select * from 
( select distinct users_users.uid, displayname   from  users_users 
left join   users_usersinroles
on users_users.uid=users_usersinroles.uid where rolename in ('supporter','supervisor','manager','administrators')
) U left join (  select    SUM(CAST(hour AS decimal(9,2))) count, handleid, CONVERT(varchar(12) , handledate, 111 ) as handledate  from  helpdesk_lists where handledate>='" + str_startdate + @"' and handledate<'" + str_enddate + @"' group by  handleid, CONVERT(varchar(12) , handledate, 111 ) ) T on U.uid=T.handleid
";


            // SUM over no matching rows yields NULL, which renders as an empty lbl_total.
            string sql3 = @" select SUM(CAST(hour AS decimal(9,2))) count   from helpdesk_lists where handledate>='" + str_startdate + @"' and handledate<'" + str_enddate + @"'  and handleid is not null    ";

            // The three statements come back as Tables[0], [1] and [2]; Bind passes the first two
            // on.
            var ds = DBHelper.Instance.ExeDataSet(sql1 + " ; " + sql2 + " ; " + sql3);

            lbl_total.Text = ds.Tables[2].Rows[0][0].ToString();
            return ds;

        }

        /// <summary>
        /// Row 0 is the header, and rows 1..N map to dtSum rows 0..N-1, so the outer loop runs
        /// count+1 times. Column 0 holds the label or user name. Columns 1 to days-in-month hold
        /// one day each, where day j is month_start plus j-1 days. The last column holds the month
        /// total.
        /// </summary>
        private void CountWeekAndDay(DateTime dt, DataTable dtSum, DataTable dtDetail)
        {
            string month = "";
            int intMonth = dt.Month;
            // Pads the month to two digits for the header label, e.g. 3 becomes "03".
            if (intMonth <= 9)
            {
                month = "0" + intMonth;
            }
            else
            {
                month = intMonth.ToString();
            }

            string uid = "0";
            string strWhere = "";
            string strText = "";


            int count = dtSum.Rows.Count;
            // Adds two columns beyond the days: the name column and the total column. February
            // 2015 has 28 days, so daycount is 30, the days use j = 1..28 and the total sits at j
            // = 29.
            int daycount = DateTime.DaysInMonth(dt.Year, dt.Month) + 2;
            DateTime month_start = DateTime.Parse(dt.Year + "-" + dt.Month + "-01");

            // The inclusive bound is needed because row 0 is the header, not a user.
            for (int i = 0; i <= count; i++)
            {
                HtmlTableRow Hrow = new HtmlTableRow();
                if (i == 0)
                {
                    for (int j = 0; j < daycount; j++)
                    {
                        if (j == 0)
                        {
                            HtmlTableCell cell = new HtmlTableCell();
                            cell.Attributes.Add("class", "tbheader");
                            cell.Controls.Add(new LiteralControl("<div class=bioheader>" + dt.Year + "年" + month + "月<br>问题数</div>"));
                            Hrow.Cells.Add(cell);
                        }
                        else if (j == daycount - 1)
                        {
                            HtmlTableCell cell = new HtmlTableCell();
                            cell.Attributes.Add("class", "tbheader");
                            cell.Controls.Add(new LiteralControl("<div class=tbtotal>合计</div>"));
                            Hrow.Cells.Add(cell);
                        }
                        else
                        {
                            // Saturday and Sunday columns get the extra weekday class. Both
                            // branches pad the day number to two digits, e.g. j = 7 shows "07".
                            if (month_start.AddDays(j - 1).DayOfWeek.ToString() != "Saturday"
                                && month_start.AddDays(j - 1).DayOfWeek.ToString() != "Sunday")
                            {
                                HtmlTableCell cell = new HtmlTableCell();
                                cell.Attributes.Add("class", "tbheader");

                                if (j <= 9)
                                {
                                    cell.Controls.Add(new LiteralControl("0" + j.ToString()));
                                }
                                else
                                {
                                    cell.Controls.Add(new LiteralControl(j.ToString()));
                                }

                                Hrow.Cells.Add(cell);


                            }
                            else //为 week
                            {


                                HtmlTableCell cell = new HtmlTableCell();
                                cell.Attributes.Add("class", "tbheader weekday");



                                if (j <= 9)
                                {
                                    cell.Controls.Add(new LiteralControl("0" + j.ToString()));
                                }
                                else
                                {
                                    cell.Controls.Add(new LiteralControl(j.ToString()));
                                }

                                Hrow.Cells.Add(cell);
                            }

                        }
                    }

                }
                else
                {
                    for (int j = 0; j < daycount; j++)
                    {
                        if (j == 0)
                        {
                            HtmlTableCell cell = new HtmlTableCell();
                            cell.Attributes.Add("class", "tbheader hd");
                            // User display names are HTML-encoded before going into a literal
                            // control.
                            cell.Controls.Add(new LiteralControl(HttpUtility.HtmlEncode(dtSum.Rows[i - 1]["displayname"].ToString())));
                            Hrow.Cells.Add(cell);
                        }
                        else if (j == daycount - 1)
                        {
                            HtmlTableCell cell = new HtmlTableCell();
                            cell.Attributes.Add("class", "tbcell");
                            // Shows the month total from sql1. It is DBNull for users with no
                            // hours, which renders as an empty cell.
                            cell.Controls.Add(new LiteralControl(dtSum.Rows[i - 1]["count"].ToString()));
                            Hrow.Cells.Add(cell);
                        }
                        else
                        {
                            //计算当前i
                            uid = dtSum.Rows[i - 1]["uid"].ToString();
                            // Sets the window for day j: from month_start plus j-1 days up to the
                            // following midnight, written as # date literals for
                            // DataView.RowFilter.
                            strWhere = " ( handledate >= #" + month_start.AddDays(j - 1) + "#  and  handledate < #" + month_start.AddDays(j) + "# ) ";
                            DataView dvDetail = new DataView(dtDetail);

                            // Matches on handleid, so rows of users with no hours (handleid NULL)
                            // never match, and those users get blank day cells.
                            dvDetail.RowFilter = " handleid=" + uid + "   and " + strWhere;


                            // sql2 groups by user and day, so at most one row can match, and only
                            // the first is read.
                            if (dvDetail.Count > 0)
                            {
                                //有数据


                                HtmlTableCell cell = new HtmlTableCell();
                                cell.Attributes.Add("class", "tbcell");
                                strText = "";

                                strText = "<div class=cellred>" + dvDetail[0]["count"] + "</div>";
                                cell.Controls.Add(new LiteralControl(strText));
                                Hrow.Cells.Add(cell);



                            }
                            else
                            {
                                HtmlTableCell cell = new HtmlTableCell();
                                cell.Attributes.Add("class", "tbcell");
                                // A non-breaking space keeps empty cells rendered.
                                cell.Controls.Add(new LiteralControl("&nbsp;"));
                                Hrow.Cells.Add(cell);
                            }


                        }
                    }
                }
                // Each call appends rows to tbl_cal rather than replacing them.
                tbl_cal.Rows.Add(Hrow);
            }

        }
    }
}
