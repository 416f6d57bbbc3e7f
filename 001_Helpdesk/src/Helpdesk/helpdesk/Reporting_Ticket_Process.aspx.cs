/*
 * Builds a monthly grid of handled helpdesk tickets per staff member. It has one row per user in
 * the supporter, supervisor, manager or administrators roles and one column per day, between a
 * name column and a total column. The month is kept in ViewState and the year in ddl_year. The
 * first load, the month buttons and the year dropdown all end in Bind. Bind calls GetData, which
 * fetches three result sets in one batch and sets lbl_total, and then CountWeekAndDay, which fills
 * tbl_cal.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace helpdesk.helpdesk
{
    public partial class Reporting_Ticket_Process : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The page sits inside a nested master, so the nav control is found through the outer
            // master's ContentPlaceHolder1. CurrentIndex is set on every request, postbacks
            // included.
            ContentPlaceHolder ContentPlaceHolder1 = (ContentPlaceHolder)Master.Master.FindControl("ContentPlaceHolder1");
            ReportingNav ReportingNav = ContentPlaceHolder1.FindControl("Reporting1") as ReportingNav;
            ReportingNav.CurrentIndex = 3;
            if (Page.IsPostBack == false)
            {
                int month;
                DateTime nowTime = DateTime.Now;
                int year = nowTime.Year;
                DateTime dateTime1 = DateTime.Now;
                month = dateTime1.Month;
                // The month is saved here so that a later year change can rebuild the same month.
                // Here it is stored as an int, while lbm_click stores a string; both are read back
                // with ToString.
                ViewState["month"] = month;
                // The years are added only on the first load. After that the dropdown keeps its
                // items across postbacks, so adding them again would create duplicates.
                InitYear();
                // If the current year is not among the items, the empty catch leaves the
                // dropdown's default selection.
                try
                {
                    ddl_year.SelectedValue = DateTime.Today.Year.ToString();
                }
                catch
                {
                }
                setCurrentMonth(month);
                Bind(DateTime.Now);
            }
        }
        public void lbm_click(object sender, System.EventArgs e)
        {
            LinkButton lbm = (LinkButton)sender;
            string mo = lbm.CommandArgument.ToString();
            ViewState["month"] = mo;
            // The selected year, the button's month and day 1 are joined with hyphens and parsed,
            // giving the first day of that month.
            DateTime dt = DateTime.Parse(ddl_year.SelectedItem.Value + "-" + mo + "-1");
            setCurrentMonth(int.Parse(mo));
            Bind(dt);
        }
        public void Bind(DateTime dt)
        {
            DataSet ds = GetData(dt);
            CountWeekAndDay(dt, ds.Tables[0], ds.Tables[1]);
        }
        public void InitYear()
        {
            int NowYear = DateTime.Now.Year;
            int year;
            // Eight years are listed: five before the current year, the current year and two after
            // it.
            for (year = NowYear - 5; year <= NowYear + 2; year++)
            {
                ddl_year.Items.Add(year.ToString());
            }
        }
        public void setCurrentMonth(int month)
        {
            foreach (WebControl a in ph_month.Controls)
            {
                if (a is LinkButton)
                {
                    LinkButton isa = (LinkButton)a;
                    // The match is a string comparison, so a button's CommandArgument must be the
                    // plain month number, for example "3" and not "03".
                    if (isa.CommandArgument.ToString() == month.ToString())
                    {
                        isa.CssClass = "btn btn-flat btn-xs bg-green";
                    }
                    else
                    {
                        isa.CssClass = "btn btn-flat btn-xs";
                    }
                }
            }
        }
        public DataSet GetData(DateTime dt)
        {
            // strBegin is the first of the month and strEnd the first of the next month. The
            // queries use a half-open range, and AddMonths carries December into January of the
            // next year.
            string strBegin = dt.Year + "-" + dt.Month + "-1";
            DateTime nydate = DateTime.Parse(strBegin);
            DateTime ymdate = nydate.AddMonths(1);
            string strEnd = ymdate.ToString("yyyy-MM-dd");
            // The left join keeps every staff user. A user with no tickets that month gets a null
            // count, which shows as an empty total cell.
            string sql1 = @" 
            
            select * from 
(
 select distinct users_users.uid, displayname   from  users_users 
left join   users_usersinroles
on users_users.uid=users_usersinroles.uid where rolename in ('supporter','supervisor','manager','administrators')
) U left join
(
  select   count(*) count, handleid  from  helpdesk_lists where handledate>='" + strBegin + @"' and handledate<'" + strEnd + @"' group by handleid ) T on U.uid=T.handleid
     ";
            // Each handled ticket in the month yields one row with its handler and date. Staff
            // with no tickets still appear once, with a null handleid.
            string sql2 = @"
select * from 
( select distinct users_users.uid, displayname   from  users_users 
left join   users_usersinroles
on users_users.uid=users_usersinroles.uid where rolename in ('supporter','supervisor','manager','administrators')
) U left join (  select  handleid, handledate from  helpdesk_lists where handledate>='" +
                       strBegin + @"' and handledate<'" + strEnd +
                       @"' ) T on U.uid=T.handleid
";
            // This counts every ticket with a handler in the month, whatever that handler's role.
            string sql3 = " select  count(*) count   from helpdesk_lists where handledate>='" + strBegin +
                          @"' and handledate<'" + strEnd +
                          @"'  and handleid is not null    ";
            // The three statements become tables 0, 1 and 2 in this order. Both lbl_total and
            // CountWeekAndDay depend on that order.
            DataSet ds = DBHelper.Instance.ExeDataSet(sql1 + " ; " + sql2 + " ; " + sql3);

            lbl_total.Text = ds.Tables[2].Rows[0][0].ToString();
            return ds;
        }

        /// <summary>
        /// Row 0 is the header. Rows 1 to rN come from dtSum rows 0 to rN-1, and each day cell
        /// counts the matching dtDetail rows.
        /// </summary>
        private void CountWeekAndDay(DateTime dt, DataTable dtSum, DataTable dtDetail)
        {
            string month = "";
            int m = dt.Month;
            // Pads the month to two digits for the header label, so 7 becomes "07".
            if (m <= 9)
            {
                month = "0" + m;
            }
            else
            {
                month = m.ToString();
            }
            string userid = "0";
            string dateWhere = "";
            string con = "";
            int rN = dtSum.Rows.Count;
            // Adds two columns for the name and the total. For a 30-day month that gives 32
            // columns: j=0 is the name, j=1..30 are days and j=31 is the total.
            int cN = DateTime.DaysInMonth(dt.Year, dt.Month) + 2;
            DateTime dt0 = DateTime.Parse(dt.Year + "-" + dt.Month + "-01");
            for (int i = 0; i <= rN; i++)
            {
                HtmlTableRow tr = new HtmlTableRow();
                if (i == 0)
                {
                    for (int j = 0; j < cN; j++)
                    {
                        if (j == 0)
                        {
                            HtmlTableCell td = new HtmlTableCell();
                            td.Attributes.Add("class", "tbheader");
                            td.Controls.Add(new LiteralControl("<div class=bioheader>" + dt.Year + "年" + month + "月问题数</div>"));
                            tr.Cells.Add(td);
                        }
                        else if (j == cN - 1)
                        {
                            HtmlTableCell td = new HtmlTableCell();
                            td.Attributes.Add("class", "tbheader");
                            td.Controls.Add(new LiteralControl("合计"));
                            tr.Cells.Add(td);
                        }
                        else if ((dt0.AddDays(j - 1).DayOfWeek).ToString() != "Saturday" && (dt0.AddDays(j - 1).DayOfWeek).ToString() != "Sunday")
                        {
                            HtmlTableCell td = new HtmlTableCell();
                            td.Attributes.Add("class", "tbheader");
                            td.Controls.Add(new LiteralControl(j.ToString()));
                            tr.Cells.Add(td);
                        }
                        else
                        {

                            HtmlTableCell td = new HtmlTableCell();
                            td.Attributes.Add("class", "tbheader weekday");
                            td.Controls.Add(new LiteralControl(j.ToString()));
                            tr.Cells.Add(td);
                        }

                    }
                }
                else
                {
                    for (int j = 0; j < cN; j++)
                    {
                        if (j == 0)
                        {
                            HtmlTableCell td = new HtmlTableCell();
                            td.Attributes.Add("class", "tbheader hd");
                            td.Controls.Add(new LiteralControl(HttpUtility.HtmlEncode(dtSum.Rows[i - 1]["displayname"].ToString())));
                            tr.Cells.Add(td);
                        }
                        else if (j == cN - 1)
                        {
                            HtmlTableCell td = new HtmlTableCell();
                            td.Attributes.Add("class", "tbcell");
                            // The total comes from the sql1 count. A null count prints as an empty
                            // string.
                            td.Controls.Add(new LiteralControl(dtSum.Rows[i - 1]["count"].ToString()));
                            tr.Cells.Add(td);
                        }
                        else
                        {
                            userid = dtSum.Rows[i - 1]["uid"].ToString();
                            // The filter covers one day, from that day up to the next. For j=1
                            // that is dt0 to dt0 plus one day.
                            dateWhere = " ( handledate >= #" + dt0.AddDays(j - 1) + "#  and  handledate < #" + dt0.AddDays(j) + "# ) ";
                            DataView dv = new DataView(dtDetail);
                            // The uid is placed in the filter without quotes, so it is compared as
                            // a number.
                            dv.RowFilter = " handleid=" + userid + "   and " + dateWhere;
                            if ((dv.Count > 0))
                            {
                                HtmlTableCell td = new HtmlTableCell();
                                td.Attributes.Add("class", "tbcell");
                                con = "";
                                con = "<div class=contleave>" + dv.Count + "</div>";
                                td.Controls.Add(new LiteralControl(con));

                                tr.Cells.Add(td);
                            }
                            else
                            {
                                HtmlTableCell td = new HtmlTableCell();
                                td.Attributes.Add("class", "tbcell");
                                // Days with no tickets get a non-breaking space so the cell still
                                // has content.
                                td.Controls.Add(new LiteralControl("&nbsp;"));
                                tr.Cells.Add(td);
                            }
                        }
                    }
                }
                tbl_cal.Rows.Add(tr);
            }
        }

        protected void ddl_year_SelectedIndexChanged(object sender, EventArgs e)
        {
            // This relies on the month saved on the first load or by lbm_click, which is always
            // present on a postback.
            string mo = ViewState["month"].ToString();
            DateTime dt = DateTime.Parse(ddl_year.SelectedItem.Value + "-" + mo + "-1");
            Bind(dt);
        }
    }
}
