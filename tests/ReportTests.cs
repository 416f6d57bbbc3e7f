/*
 * Integration tests for the ticket and PC report pages. Most of them run in process inside
 * Site.Run: they seed tickets through Tickets or PCs through direct inserts, create the report
 * page, call its public data methods and read the labels, hidden fields or data sets these methods
 * fill. The JSON endpoints behind the charts are requested over HTTP, and the tests compare their
 * bodies exactly. Several checks depend on the current date, because the seeded tickets are
 * created now and the reports are asked for the current day, month or year.
 */
using System;
using System.Data;
using System.Linq;
using System.Web.UI.WebControls;
using Xunit;

namespace HelpdeskTests
{
    public class ReportTests
    {
        /// <summary>
        /// Short alias for the reflection helper that reads a private field from a page object.
        /// </summary>
        private static object F(object o, string name) { return TicketTests.Field(o, name); }

        /// <summary>Two tickets of this month handled by the administrator (one solved and closed, 1.5 hours), one by nobody.</summary>
        private static void Tickets()
        {
            // Clears every ticket, so the totals below count only the three tickets created here.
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
            // Each page in the list is requested in turn, and each one must answer with the same
            // redirect location.
            foreach (string page in new[] { "Reporting_Ticket", "Reporting_Ticket_Count", "Reporting_Ticket_Process", "Reporting_Ticket_Hours", "Reporting_Ticket_Category", "Reporting_Ticket_Dept", "Reporting_Trending", "Reporting_Trending_Cat", "Reporting_Ticket_Prop", "manyidu", "Report_PC_Intro", "Reporting_Pc_Prop", "Report_PC_InOut", "Report_Export" })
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
                // Only the two tickets with a handler count toward this total; the third ticket,
                // which has none, is left out.
                Assert.Equal("2", ((Label)F(count, "lbl_total")).Text);
                Assert.Equal(2, Convert.ToInt32(ds.Tables[0].Rows.Cast<DataRow>().Single(r => r["name"].ToString() == "管理员")["count"]));
                // The second table holds one row per ticket handled by the administrator, each
                // with a non-null createdate.
                Assert.Equal(2, ds.Tables[1].Rows.Cast<DataRow>().Count(r => r["name"].ToString() == "管理员" && r["createdate"] != DBNull.Value));

                Site.Request("helpdesk/Reporting_Ticket_Process.aspx", "", 1);
                helpdesk.helpdesk.Reporting_Ticket_Process process = Site.Page<helpdesk.helpdesk.Reporting_Ticket_Process>();
                process.GetData(now);
                Assert.Equal("2", ((Label)F(process, "lbl_total")).Text);

                Site.Request("helpdesk/Reporting_Ticket_Hours.aspx", "", 1);
                helpdesk.helpdesk.Reporting_Ticket_Hours hours = Site.Page<helpdesk.helpdesk.Reporting_Ticket_Hours>();
                ds = hours.GetData(now);
                // The total of 1.5 comes only from ticket a, the one ticket that was given hours.
                Assert.Equal(1.5, double.Parse(((Label)F(hours, "lbl_total")).Text));
                Assert.Equal(1.5, Convert.ToDouble(ds.Tables[0].Rows.Cast<DataRow>().Single(r => Convert.ToInt32(r["uid"]) == 1)["count"]));

                Site.Request("helpdesk/Reporting_Ticket_Category.aspx", "", 1);
                helpdesk.helpdesk.Reporting_Ticket_Category cat = Site.Page<helpdesk.helpdesk.Reporting_Ticket_Category>();
                ds = cat.GetData(now);
                // All three tickets are expected under the one category name checked below, which
                // is why both the total and that row's count are 3.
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
                // One solved and closed ticket out of three gives 1/3, which the label shows as
                // 33.
                Assert.Equal("33", ((Label)F(overview, "lbl_fs1")).Text);
                DateTime first = new DateTime(now.Year, now.Month, 1);
                overview.GetTotal(first, first.AddMonths(1));
                Assert.Equal("3", ((Label)F(overview, "total1")).Text);
                int workdays = int.Parse(((Label)F(overview, "workday1")).Text);
                // Any seven consecutive days contain exactly one Wednesday, so this finds the
                // first Wednesday of the month, which is always a weekday to turn into a holiday.
                DateTime weekday = Enumerable.Range(0, 7).Select(d => first.AddDays(d)).First(d => d.DayOfWeek == DayOfWeek.Wednesday);
                // Marking that day as a non-workday must lower the workday count for the same
                // period by exactly one.
                Db.Scalar("delete from helpdesk_sday insert into helpdesk_sday(sdate,isworkday,calid) values(@p0,0,1)", weekday);
                overview.GetTotal(first, first.AddMonths(1));
                Assert.Equal(workdays - 1, int.Parse(((Label)F(overview, "workday1")).Text));
                // a holiday of the next year counts in a period that reaches into it
                DateTime dec = new DateTime(now.Year, 12, 1), jan = new DateTime(now.Year + 1, 1, 1);
                Db.Scalar("delete from helpdesk_sday");
                // The period runs from the first of December to the first of February, so it
                // reaches into the next year.
                overview.GetTotal(dec, jan.AddMonths(1));
                workdays = int.Parse(((Label)F(overview, "workday1")).Text);
                Db.Scalar("insert into helpdesk_sday(sdate,isworkday,calid) values(@p0,0,1)", Enumerable.Range(0, 7).Select(d => jan.AddDays(d)).First(d => d.DayOfWeek == DayOfWeek.Wednesday));
                overview.GetTotal(dec, jan.AddMonths(1));
                Assert.Equal(workdays - 1, int.Parse(((Label)F(overview, "workday1")).Text));
                // The holiday table is emptied again so that no later test inherits the extra
                // holiday.
                Db.Scalar("delete from helpdesk_sday");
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
                // ViewState is protected on Control, so it is reached by reflection to set the
                // year that GetData reads.
                System.Web.UI.StateBag vs = (System.Web.UI.StateBag)typeof(System.Web.UI.Control).GetProperty("ViewState", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(t, null);
                vs["year"] = DateTime.Now.Year;
                t.GetData();
                // The three tickets created this month produce a single data point, named by the
                // two-digit month, with a value of 3.
                Assert.Equal("<script>data=[{\"name\":\"" + DateTime.Now.ToString("MM") + "\",\"value\":3,\"group\":\"月份\"}]</script>", ((Label)F(t, "lbl_data")).Text);
            });
        }

        [Fact]
        public void TicketSeries_AsJson()
        {
            Site.Run(() => Tickets());
            Browser b = new Browser();
            string today = DateTime.Now.ToString("yyyy-MM-dd");
            // With dt1 and dt2 both set to today, the range still includes the tickets created
            // today, all three from one contact department.
            Assert.Equal("[{\"name\":\"信息部\",\"value\":3,\"group\":\"\"}]", b.Get("helpdesk/ajax/ajax_ticket_reports_data.aspx?types=contactdept&dt1=" + today + "&dt2=" + today));
            Assert.Equal("[{\"name\":\"high\",\"value\":3}]", b.Get("helpdesk/ajax/ajax_ticket_reports_data.aspx?types=priority&dt1=" + today + "&dt2=" + today));
            // A types value the endpoint does not recognise yields an empty body.
            Assert.Equal("", b.Get("helpdesk/ajax/ajax_ticket_reports_data.aspx?types=x;drop&dt1=" + today + "&dt2=" + today));
            Assert.Contains("报表甲", b.Get("helpdesk/Reportng_Data.aspx"));
            int cat2 = Convert.ToInt32(Db.Scalar("select id from helphesk_categories where catname='电脑'"));
            // Both requests start yesterday; one ends tomorrow and the other ends today, and both
            // return the same result, so the end date is inclusive.
            Assert.Equal("[{\"name\":\"" + today + "\",\"value\":3,\"group\":\"电脑\"}]",
                b.Get("helpdesk/ajax/ajax_ticket_reports_treading_cat_data.aspx?ids=" + cat2 + "&dt1=" + DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd") + "&dt2=" + DateTime.Now.AddDays(1).ToString("yyyy-MM-dd")));
            Assert.Equal("[{\"name\":\"" + today + "\",\"value\":3,\"group\":\"电脑\"}]",
                b.Get("helpdesk/ajax/ajax_ticket_reports_treading_cat_data.aspx?ids=" + cat2 + "&dt1=" + DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd") + "&dt2=" + today));
        }

        [Fact]
        public void Satisfaction_PerMonthQuarterAndYearOverallAndForACategory()
        {
            Site.Run(() =>
            {
                Tickets();
                // The two handled tickets are rated 5 and 1; the third ticket is left unrated.
                Db.Scalar("update helpdesk_lists set ispoint=5 where title='报表甲'");
                Db.Scalar("update helpdesk_lists set ispoint=1 where title='报表乙'");
                Site.Request("helpdesk/manyidu.aspx", "", 1);
                helpdesk.helpdesk.manyidu m = Site.Page<helpdesk.helpdesk.manyidu>();
                m.InitYear();
                DropDownList year = (DropDownList)F(m, "ddl_year"), cat = (DropDownList)F(m, "ddl_cat");
                year.SelectedValue = DateTime.Now.Year.ToString();
                // An empty category entry is added and left selected, so the first three bindings
                // cover every category.
                cat.Items.Add(new ListItem("", ""));
                m.BindMonth();
                string month = ((Label)F(m, "lbl_data")).Text;
                Assert.Contains("{\"name\":\"" + DateTime.Now.Month + "月\",\"value\":\"50", month);
                m.BindQuarter();
                // The quarter label is (Month - 1) / 3 + 1, so May gives 4 / 3 + 1 = 2.
                Assert.Contains("{\"name\":\"" + ((DateTime.Now.Month - 1) / 3 + 1) + "季\",\"value\":\"50", ((Label)F(m, "lbl_data")).Text);
                m.BindYear();
                Assert.Contains("{\"name\":\"" + DateTime.Now.Year + "年\",\"value\":\"50", ((Label)F(m, "lbl_data")).Text);
                cat.Items.Add(new ListItem("软件", "999"));
                cat.SelectedValue = "999";
                m.BindMonth();
                // Choosing category 999, which no seeded ticket uses, must remove the value of 50
                // from the month data.
                Assert.DoesNotContain("\"value\":\"50", ((Label)F(m, "lbl_data")).Text);
            });
        }

        [Fact]
        public void PcReports_WarrantyDepartmentsStatusAndSeries()
        {
            Site.Run(() =>
            {
                Db.Scalar("delete from helpdesk_pc");
                int y = DateTime.Now.Year;
                // Four PCs are seeded: pc1 and pc2 bought this January and pc4 last year, all
                // three in one department, while pc3 belongs to the other department and is
                // scrapped with a February update.
                Db.Scalar("insert into helpdesk_pc(pcname,dept,usestatus,os,buydate,expiredate,lastupdatedate) values('pc1','信息部','在用','Windows 10',@p0,@p1,getdate())", new DateTime(y, 1, 5), DateTime.Now.AddYears(1));
                Db.Scalar("insert into helpdesk_pc(pcname,dept,usestatus,os,buydate,expiredate,lastupdatedate) values('pc2','信息部','在库','Windows 10',@p0,@p1,getdate())", new DateTime(y, 1, 9), DateTime.Now.AddYears(-1));
                Db.Scalar("insert into helpdesk_pc(pcname,dept,usestatus,os,buydate,expiredate,lastupdatedate) values('pc3','财务部','报废','Windows 7',@p0,@p1,@p2)", new DateTime(y - 3, 3, 1), DateTime.Now.AddYears(-2), new DateTime(y, 2, 2));
                Db.Scalar("insert into helpdesk_pc(pcname,dept,usestatus,os,buydate,expiredate,lastupdatedate) values('pc4','信息部','维护','Windows 10',@p0,@p1,getdate())", new DateTime(y - 1, 6, 1), DateTime.Now.AddYears(2));
                Site.Request("helpdesk/Report_PC_Intro.aspx", "", 1);
                helpdesk.helpdesk.Report_PC_Intro intro = Site.Page<helpdesk.helpdesk.Report_PC_Intro>();
                intro.GetPcTotal();
                DataTable pivot = ((DataSet)((Repeater)F(intro, "rpt_pc")).DataSource).Tables[0];
                DataRow it = pivot.Rows.Cast<DataRow>().Single(r => r["部门"].ToString() == "信息部");
                // In the department of pc1, pc2 and pc4 there is one PC each in use, in stock and
                // under maintenance, and none scrapped, giving 1,1,1,0.
                Assert.Equal("1,1,1,0", string.Join(",", it["在用"], it["在库"], it["维护"], it["报废"]));
                intro.GetGuobao();
                // The expected 1 and 2 match the PCs other than the scrapped pc3: pc2's warranty
                // has run out, while pc1 and pc4 are still covered.
                Assert.Equal(new[] { "1", "2" }, new[] { ((HiddenField)F(intro, "hf_gb")).Value, ((HiddenField)F(intro, "hf_normal")).Value });
            });
            Browser b = new Browser();
            Assert.Equal("[{\"name\":\"财务部\",\"value\":1,\"group\":\"\"},{\"name\":\"信息部\",\"value\":3,\"group\":\"\"}]",
                b.Get("helpdesk/ajax/ajax_pc_reports_data.aspx?types=dept"));
            // Two purchases fall in month 1 (pc1 and pc2), and one scrapping falls in month 2
            // (pc3, by its lastupdatedate); pc4 was bought in an earlier year and is not counted.
            Assert.Equal("[{\"name\":1,\"value\":2,\"group\":\"采购\"},{\"name\":2,\"value\":1,\"group\":\"报废\"}]",
                b.Get("helpdesk/ajax/ajax_pc_reports_data.aspx?types=inout&year=" + DateTime.Now.Year));
            Site.Run(() => Tickets());
            // Ticket a is already closed by Tickets, so this leaves one closed ticket and two open
            // ones.
            Db.Scalar("update helpdesk_lists set isclose=1 where title='报表甲'");
            string close = b.Get("helpdesk/ajax/ajax_pc_reports_data.aspx?types=close");
            Assert.Contains("{\"name\":\"未关闭\",\"value\":2}", close);
            Assert.Contains("{\"name\":\"已关闭\",\"value\":1}", close);
        }

        [Fact]
        public void CategoryTrendPicker_ListsTheSubcategories()
        {
            Site.Run(() =>
            {
                Site.Request("helpdesk/Reporting_Trending_Cat.aspx", "", 1);
                helpdesk.helpdesk.Reporting_Trending_Cat p = Site.Page<helpdesk.helpdesk.Reporting_Trending_Cat>("~/helpdesk/Reporting.Master");
                Site.Call(p, "Page_Load", null, EventArgs.Empty);
                GridView g = (GridView)F(p, "gv_cat");
                int top = Convert.ToInt32(Db.Scalar("select id from helphesk_categories where catname='硬件'"));
                // GetSub of the top-level category must return rows whose catname includes the
                // subcategory used by the ticket reports.
                Assert.Contains("电脑", p.GetSub(top).Cast<System.Data.DataRowView>().Select(r => r["catname"].ToString()));
            });
        }
    }
}
