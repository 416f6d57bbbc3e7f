using System;
using System.Data;
using System.Linq;
using System.Web.UI.WebControls;
using Xunit;

namespace HelpdeskTests
{
    public class ReportTests
    {
        private static object F(object o, string name) { return TicketTests.Field(o, name); }

        /// <summary>Two tickets of this month handled by the administrator (one solved and closed, 1.5 hours), one by nobody.</summary>
        private static void Tickets()
        {
            Db.Scalar("delete from helpdesk_lists");
            int user = Db.User("rptuser", null);
            int a = TicketTests.NewTicket(user, "报表甲"), b = TicketTests.NewTicket(user, "报表乙");
            TicketTests.NewTicket(user, "报表丙");
            Db.Scalar("update helpdesk_lists set handleby='管理员', handleid=1, handledate=getdate(), hour=1.5, status='solved', isclose=1 where id=@p0", a);
            Db.Scalar("update helpdesk_lists set handleby='管理员', handleid=1, handledate=getdate() where id=@p0", b);
        }

        [Fact]
        public void ReportPages_AnswerTheExpiryRedirect()
        {
            Browser b = Browser.As("admin", "admin888");
            foreach (string page in new[] { "Reporting_Ticket", "Reporting_Ticket_Count", "Reporting_Ticket_Process", "Reporting_Ticket_Hours", "Reporting_Ticket_Category", "Reporting_Ticket_Dept", "Reporting_Trending" })
            {
                b.Get("helpdesk/" + page + ".aspx");
                Assert.Equal("http://www.vendor.example/", b.Location);
            }
        }

        [Fact]
        public void MonthlyReports_CountPerSupporterCategoryDepartmentAndHours()
        {
            Site.Run(() =>
            {
                Tickets();
                DateTime now = DateTime.Now;
                Site.Request("helpdesk/Reporting_Ticket_Count.aspx", "", 1);
                helpdesk.helpdesk.Reporting_Ticket_Count count = Site.Page<helpdesk.helpdesk.Reporting_Ticket_Count>();
                DataSet ds = count.GetData(now);
                Assert.Equal("2", ((Label)F(count, "lbl_total")).Text);
                Assert.Equal(2, Convert.ToInt32(ds.Tables[0].Rows.Cast<DataRow>().Single(r => r["name"].ToString() == "管理员")["count"]));
                Assert.Equal(2, ds.Tables[1].Rows.Cast<DataRow>().Count(r => r["name"].ToString() == "管理员" && r["createdate"] != DBNull.Value));

                Site.Request("helpdesk/Reporting_Ticket_Process.aspx", "", 1);
                helpdesk.helpdesk.Reporting_Ticket_Process process = Site.Page<helpdesk.helpdesk.Reporting_Ticket_Process>();
                process.GetData(now);
                Assert.Equal("2", ((Label)F(process, "lbl_total")).Text);

                Site.Request("helpdesk/Reporting_Ticket_Hours.aspx", "", 1);
                helpdesk.helpdesk.Reporting_Ticket_Hours hours = Site.Page<helpdesk.helpdesk.Reporting_Ticket_Hours>();
                hours.GetData(now);
                Assert.Equal(1.5, double.Parse(((Label)F(hours, "lbl_total")).Text));

                Site.Request("helpdesk/Reporting_Ticket_Category.aspx", "", 1);
                helpdesk.helpdesk.Reporting_Ticket_Category cat = Site.Page<helpdesk.helpdesk.Reporting_Ticket_Category>();
                ds = cat.GetData(now);
                Assert.Equal("3", ((Label)F(cat, "lbl_total")).Text);
                Assert.Equal(3, Convert.ToInt32(ds.Tables[0].Rows.Cast<DataRow>().Single(r => r["name"].ToString() == "电脑无法开机")["count"]));

                Site.Request("helpdesk/Reporting_Ticket_Dept.aspx", "", 1);
                helpdesk.helpdesk.Reporting_Ticket_Dept dept = Site.Page<helpdesk.helpdesk.Reporting_Ticket_Dept>();
                ds = dept.GetData(now);
                Assert.Equal(3, Convert.ToInt32(ds.Tables[0].Rows.Cast<DataRow>().Single(r => r["name"].ToString() == "信息部")["count"]));

                Site.Request("helpdesk/Reporting_Ticket.aspx", "", 1);
                helpdesk.helpdesk.Reporting_Ticket overview = Site.Page<helpdesk.helpdesk.Reporting_Ticket>();
                overview.GetSolvedRate(new DateTime(now.Year, now.Month, 1));
                Assert.Equal("1", ((Label)F(overview, "lbl_solvedclosed")).Text);
                Assert.Equal("3", ((Label)F(overview, "lbl_totalticket")).Text);
                Assert.Equal("33", ((Label)F(overview, "lbl_fs1")).Text);
            });
        }

        [Fact]
        public void Trend_PerMonthOfTheYear()
        {
            Site.Run(() =>
            {
                Tickets();
                Site.Request("helpdesk/Reporting_Trending.aspx", "", 1);
                helpdesk.helpdesk.Reporting_Trending t = Site.Page<helpdesk.helpdesk.Reporting_Trending>();
                System.Web.UI.StateBag vs = (System.Web.UI.StateBag)typeof(System.Web.UI.Control).GetProperty("ViewState", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(t, null);
                vs["year"] = DateTime.Now.Year;
                t.GetData();
                Assert.Equal("<script>data=[{\"name\":\"" + DateTime.Now.ToString("MM") + "\",\"value\":3,\"group\":\"月份\"}]</script>", ((Label)F(t, "lbl_data")).Text);
            });
        }

        [Fact]
        public void TicketSeries_AsJson()
        {
            Site.Run(() => Tickets());
            Browser b = new Browser();
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            Assert.Equal("[{\"name\":\"信息部\",\"value\":3,\"group\":\"\"}]", b.Get("helpdesk/ajax/ajax_ticket_reports_data.aspx?types=contactdept&dt1=" + today + "&dt2=" + today));
            Assert.Equal("[{\"name\":\"high\",\"value\":3}]", b.Get("helpdesk/ajax/ajax_ticket_reports_data.aspx?types=priority&dt1=" + today + "&dt2=" + today));
            Assert.Equal("", b.Get("helpdesk/ajax/ajax_ticket_reports_data.aspx?types=x;drop&dt1=" + today + "&dt2=" + today));
            int cat2 = Convert.ToInt32(Db.Scalar("select id from helphesk_categories where catname='电脑'"));
            Assert.Equal("[{\"name\":\"" + today + "\",\"value\":3,\"group\":\"电脑\"}]",
                b.Get("helpdesk/ajax/ajax_ticket_reports_treading_cat_data.aspx?ids=" + cat2 + "&dt1=" + DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd") + "&dt2=" + DateTime.Now.AddDays(1).ToString("yyyy-MM-dd")));
        }
    }
}
