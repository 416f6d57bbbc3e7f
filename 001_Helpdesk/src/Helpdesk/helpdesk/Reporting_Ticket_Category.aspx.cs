/*
 * Reports how many helpdesk tickets were created in one month, grouped by the joined second- and
 * third-level category names and laid out by week and day. The first request selects the current
 * year and month. After that, the month links and the year list rebuild a first-of-month date from
 * the chosen year and the month kept in ViewState. Each path ends in Bind, which queries the data
 * and fills the calendar table.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using Helpdesk;

namespace helpdesk.helpdesk
{
    public partial class Reporting_Ticket_Category : System.Web.UI.Page
    {
       


        protected void Page_Load(object sender, EventArgs e)
        {

            var contentPlaceHolder1 = (ContentPlaceHolder)this.Master.Master.FindControl("ContentPlaceHolder1");
            var index1 = contentPlaceHolder1.FindControl("Reporting1") as ReportingNav;
            index1.CurrentIndex = 2;
            if (!Page.IsPostBack)
            {
               int month =DateTime.Now.Month;
               // The month is kept in ViewState so a later year change can reuse it across
               // postbacks.
               ViewState["month"] = month;
               ReportingHelper.InitYear(ddl_year);
               try
               {

                   // If the current year is not among the listed items, the assignment throws and
                   // the empty catch keeps the default selection.
                   ddl_year.SelectedValue = DateTime.Today.Year.ToString();

               }
               catch
               {

               }
               ReportingHelper.setCurrentMonth(month, ph_month);
               Bind(DateTime.Now);
            }
        }

        public void lbm_click(object sender, EventArgs e)
        {
            LinkButton lbm = (LinkButton)sender;
            string month = lbm.CommandArgument.ToString();
            ViewState["month"] = month;
            // For example, year "2023" with argument "7" parses as "2023-7-1", which is 1 July
            // 2023.
            DateTime t1 = DateTime.Parse(ddl_year.SelectedItem.Value + "-" + month + "-1");
            ReportingHelper.setCurrentMonth(int.Parse(month), ph_month);
            Bind(t1);
        }
        protected void ddl_year_SelectedIndexChanged(object sender, EventArgs e)
        {
            // ViewState holds an int after the first load and a string after a month click, and
            // ToString covers both.
            string month = ViewState["month"].ToString();
            DateTime t1 = DateTime.Parse(ddl_year.SelectedItem.Value + "-" + month + "-1");
            Bind(t1);
        }

        public void Bind(DateTime dt)
        {
            DataSet ds=GetData(dt);
            // Tables[0] holds the per-category counts and Tables[1] holds one row per ticket.
            ReportingHelper.CountWeekAndDay(dt, ds.Tables[0], ds.Tables[1], tbl_cal);



        }

        public DataSet GetData(DateTime dt)
        {
            // The range is half-open: for December 2023, t1 is "2023-12-1" and t2 is "2024-01-01".
            string t1 = dt.Year + "-" + dt.Month + "-1";
            DateTime d1 = DateTime.Parse(t1);
            DateTime d2 = d1.AddMonths(1);
            string t2 = d2.ToString("yyyy-MM-dd");
            // 按照分类统计
            string sql1 = " select  count(*) count, category2name+category3name as name   from helpdesk_lists where createdate>='" + t1 + "' and createdate<'" + t2 + "' group by  category2name+category3name  order by category2name+category3name asc  ";
            // 按天统计
            string sql2 = " select createdate,  category2name+category3name as name  from helpdesk_lists where createdate>='" + t1 + "' and createdate<'" + t2 + "'  ";

            string sql3 = " select  count(*) count   from helpdesk_lists where createdate>='" + t1 + "' and createdate<'" + t2 + "'     ";
            // The three queries run as one batch, and their results come back as Tables[0],
            // Tables[1] and Tables[2] in that order.
            string sql = sql1 + " ; " + sql2 + " ; " + sql3;
            DataSet ds = DBHelper.Instance.ExeDataSet(sql);


            lbl_total.Text = ds.Tables[2].Rows[0][0].ToString();

            return ds;

        }
    }
}
