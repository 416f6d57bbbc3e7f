using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Xunit;

namespace HelpdeskTests
{
    /// <summary>
    /// Tests drive the report pages two ways: in-process, by building a page with Site.Request and
    /// Site.Page and calling its handlers by name with Site.Call, and over HTTP with Browser.
    /// Results are then checked straight in the helpdesk_report and helpdesk_reportdetail tables
    /// through Db.
    /// </summary>
    public class WeeklyReportTests
    {
        /// <summary>
        /// F reads a page member by name through TicketTests.Field; T casts the result to TextBox,
        /// so a member of another type makes the cast throw.
        /// </summary>
        private static object F(object o, string name) { return TicketTests.Field(o, name); }
        private static TextBox T(object o, string name) { return (TextBox)F(o, name); }

        /// <summary>
        /// Fills ddl_types with the four period values so that Page_Load and the SelectedValue
        /// assignment in Write find a matching item.
        /// </summary>
        private static void Types(object page)
        {
            DropDownList types = (DropDownList)F(page, "ddl_types");
            foreach (string t in new[] { "weekly", "monthly", "quarterly", "yearly" }) types.Items.Add(t);
        }

        /// <summary>Writes a report through the new-report page as the user; returns its id.</summary>
        private static int Write(int uid, string type, string subject)
        {
            // Repeated keys form parallel lists: the first report pairs with the first per, the
            // second with the second. The plan with embedded quotes is later checked for escaping,
            // and the empty trailing plan must not become a row, since the check in
            // Reports_WriteListEditAndRead expects three detail rows.
            Site.Request("helpdesk/weeklyreport_new.aspx", "", uid, "report=" + HttpUtility.UrlEncode("修复打印机") + "&per=50&report=" + HttpUtility.UrlEncode("更换交换机") + "&per=100&plan=" + HttpUtility.UrlEncode("巡检\"一号\"机房") + "&plan=");
            helpdesk.helpdesk.WeeklyReport_New p = Site.Page<helpdesk.helpdesk.WeeklyReport_New>("~/helpdesk/WeeklyReport.Master");
            Types(p);
            // Page_Load runs first, as in a real request, and the form fields are set only after
            // it, so the submit handler sees the values set here.
            Site.Call(p, "Page_Load", null, EventArgs.Empty);
            ((DropDownList)F(p, "ddl_types")).SelectedValue = type;
            T(p, "txt_subject").Text = subject;
            T(p, "txt_reportstart").Text = "2026-12-07";
            T(p, "txt_reportend").Text = "2026-12-11";
            T(p, "txt_planstart").Text = "2026-12-14";
            T(p, "txt_planend").Text = "2026-12-18";
            ((helpdesk.helpdesk.HtmlEdit)F(p, "txt_contents")).Text = "本周正常";
            Site.Call(p, "btnSubmit_Click", null, EventArgs.Empty);
            // The new id is looked up by subject with max(id), so a subject repeated across runs
            // yields the newest report.
            return Convert.ToInt32(Db.Scalar("select max(id) from helpdesk_report where subject=@p0", subject));
        }

        /// <summary>Posts the edit page of the report as the user, with the rows of the form and a new subject.</summary>
        private static void Edit(int uid, int id, string form, string subject)
        {
            Site.Request("helpdesk/weeklyreport_edit.aspx", "id=" + id, uid, form);
            helpdesk.helpdesk.WeeklyReport_Edit edit = Site.Page<helpdesk.helpdesk.WeeklyReport_Edit>("~/helpdesk/WeeklyReport.Master");
            Types(edit);
            // Page_Load is not called here, so the report id is assigned directly instead of being
            // read from the query string.
            edit.id = id;
            T(edit, "txt_subject").Text = subject;
            // All four dates get the same value, which is why the detail page later shows a plan
            // end equal to the plan start written at creation.
            foreach (string d in new[] { "txt_reportstart", "txt_reportend", "txt_planstart", "txt_planend" }) T(edit, d).Text = "2026-12-14";
            Site.Call(edit, "btnSubmit_Click", null, EventArgs.Empty);
        }

        [Fact]
        public void WeeklyPages_AnswerTheExpiryRedirect()
        {
            Browser b = Browser.As("admin", "admin888");
            foreach (string page in new[] { "WeeklyReport_My.aspx", "weeklyreport_new.aspx", "weeklyreport_edit.aspx?id=1", "WeeklyReport_Detail.aspx?id=1", "Weekly_Report.aspx" })
            {
                b.Get("helpdesk/" + page);
                // Each of the five pages, with or without an id, must answer with the same
                // redirect location.
                Assert.Equal("http://www.vendor.example/", b.Location);
            }
        }

        [Fact]
        public void Reports_WriteListEditAndRead()
        {
            Site.Run(() =>
            {
                int uid = Db.User("wruser", null);
                int id = Write(uid, "weekly", "第50周周报");
                int month = Write(uid, "monthly", "12月月报");
                DataRow r = Db.Row("select * from helpdesk_report where id=@p0", id);
                Assert.Equal("weekly", r["types"]);
                Assert.Equal(new DateTime(2026, 12, 7), (DateTime)r["reportstart"]);
                // Each row reads contents:per:types in insert order. Worklog rows carry their
                // percentage, the plan row has an empty per, and the blank second plan leaves no
                // row.
                Assert.Equal(new[] { "修复打印机:50:worklog", "更换交换机:100:worklog", "巡检\"一号\"机房::plan" },
                    ((DataTable)Db.Table("select contents, per, types from helpdesk_reportdetail where rid=@p0 order by id", id)).Rows.Cast<DataRow>().Select(x => x[0] + ":" + x[1] + ":" + x[2]).ToArray());
                Assert.Equal("monthly", Db.Scalar("select types from helpdesk_report where id=@p0", month));

                Site.Request("helpdesk/WeeklyReport_My.aspx", "", uid);
                helpdesk.helpdesk.WeeklyReport_My my = Site.Page<helpdesk.helpdesk.WeeklyReport_My>("~/helpdesk/WeeklyReport.Master");
                Site.Call(my, "Page_Load", null, EventArgs.Empty);
                SqlDataSource sds = (SqlDataSource)Site.Markup(my, "helpdesk/WeeklyReport_My.aspx", "SqlDataSource1");
                // The data source comes from the markup, but its SelectCommand is copied from the
                // page's own field, so whatever Page_Load set is what gets run. The subjects are
                // sorted before comparing, so the order the list returns does not matter.
                sds.SelectCommand = ((SqlDataSource)F(my, "SqlDataSource1")).SelectCommand;
                Assert.Equal(new[] { "第50周周报", "12月月报" }, ((DataView)sds.Select(DataSourceSelectArguments.Empty)).Cast<DataRowView>().Select(x => x["subject"].ToString()).OrderByDescending(x => x).ToArray());

                Site.Request("helpdesk/weeklyreport_edit.aspx", "id=" + id, uid);
                helpdesk.helpdesk.WeeklyReport_Edit edit = Site.Page<helpdesk.helpdesk.WeeklyReport_Edit>("~/helpdesk/WeeklyReport.Master");
                Types(edit);
                Site.Call(edit, "Page_Load", null, EventArgs.Empty);
                Assert.Equal("第50周周报", T(edit, "txt_subject").Text);
                Assert.Equal("2026-12-14", T(edit, "txt_planstart").Text);
                // The edit page renders the saved rows as raw HTML in literals. Text values appear
                // in value attributes with quotes encoded as &quot;, and each saved percentage is
                // the selected option.
                string worklog = ((Literal)F(edit, "_lt_worklog")).Text;
                Assert.Contains("value=\"更换交换机\"", worklog);
                Assert.Contains("<option value=\"50\" selected=\"selected\">", worklog);
                Assert.Contains("value=\"巡检&quot;一号&quot;机房\"", ((Literal)F(edit, "_lt_plan")).Text);

                // The edit posts one report and one plan. The subject holds angle brackets and an
                // ampersand: it is stored unchanged but shown encoded on the detail page.
                Edit(uid, id, "report=" + HttpUtility.UrlEncode("修复打印机") + "&per=100&plan=" + HttpUtility.UrlEncode("培训新人"), "第50周周报（改）<研发&测试>");
                Assert.Equal("第50周周报（改）<研发&测试>", Db.Scalar("select subject from helpdesk_report where id=@p0", id));
                // Exactly two rows remain after the edit, so the earlier detail rows are replaced,
                // not appended to.
                Assert.Equal(new[] { "修复打印机:100", "培训新人:" },
                    ((DataTable)Db.Table("select contents, per from helpdesk_reportdetail where rid=@p0 order by id", id)).Rows.Cast<DataRow>().Select(x => x[0] + ":" + x[1]).ToArray());

                // A second user posting an edit to this report is redirected to the deny page, and
                // both the subject and the two detail rows stay as they were.
                Edit(Db.User("wrother", null), id, "report=" + HttpUtility.UrlEncode("别人写的") + "&per=0&plan=", "别人改的");
                Assert.Equal("/deny.aspx", HttpContext.Current.Response.RedirectLocation);
                Assert.Equal("第50周周报（改）<研发&测试>", Db.Scalar("select subject from helpdesk_report where id=@p0", id));
                Assert.Equal(2, Convert.ToInt32(Db.Scalar("select count(*) from helpdesk_reportdetail where rid=@p0", id)));

                Site.Request("helpdesk/WeeklyReport_Detail.aspx", "id=" + id, uid);
                helpdesk.helpdesk.WeeklyReport_Detail detail = Site.Page<helpdesk.helpdesk.WeeklyReport_Detail>();
                Site.Call(detail, "Page_Load", null, EventArgs.Empty);
                Assert.Equal("第50周周报（改）&lt;研发&amp;测试&gt;", ((Label)F(detail, "lbl_subject")).Text);
                Assert.Equal("2026-12-14", ((Label)F(detail, "lbl_planend")).Text);
                // Only the worklog row is bound to rpt_report; the plan row is not counted here.
                Assert.Equal(1, ((DataTable)((Repeater)F(detail, "rpt_report")).DataSource).Rows.Count);
                // GetProcess turns a percentage string into a nested bar whose inner width is that
                // percentage.
                Assert.Equal("<div class='process0'><div class='process100' style='width:50%'></div> </div>", detail.GetProcess("50"));
            });
        }

        [Fact]
        public void ExportPeriodsAndDelete_OverHttp()
        {
            // The report is written in-process, and then a fresh Browser exports it over HTTP.
            Site.Run(() => Write(Db.User("wruser", null), "weekly", "导出的周报"));
            int id = Convert.ToInt32(Db.Scalar("select max(id) from helpdesk_report where subject='导出的周报'"));
            Browser b = new Browser();
            b.Get("helpdesk/weeklyreport_export.aspx?id=" + id);
            b.Post("helpdesk/weeklyreport_export.aspx?id=" + id, new Dictionary<string, string> { { "Button1", "导出Excel" } });
            // The export answers with a redirect to an xlsx in the site's temp folder, named after
            // the report id; the file itself is read from the web root.
            Assert.Equal("/temp/weeklyreport_" + id + ".xlsx", b.Location);
            using (FileStream fs = File.OpenRead(Path.Combine(Site.WebRoot, "temp", "weeklyreport_" + id + ".xlsx")))
            {
                NPOI.SS.UserModel.ISheet sheet = new NPOI.XSSF.UserModel.XSSFWorkbook(fs).GetSheetAt(0);
                // LastRowNum is zero-based, hence the +1. Missing rows are skipped, and every cell
                // of the first sheet is joined with '|' so plain substring checks can follow.
                string all = string.Join("|", Enumerable.Range(0, sheet.LastRowNum + 1).Select(i => sheet.GetRow(i)).Where(r => r != null).SelectMany(r => r.Cells).Select(c => c.ToString()));
                Assert.Contains("导出的周报", all);
                // In the export, each worklog row is followed by its percentage in parentheses.
                Assert.Contains("更换交换机(100%)", all);
                Assert.Contains("巡检\"一号\"机房", all);
            }

            // For a weekday in mid-week, the weekly answer gives that week's Monday to Friday as
            // d1–d2 and the next week's Monday to Friday as d3–d4. The other types give the month,
            // quarter or year that holds the day, followed by the next one.
            Assert.Equal("{ 'd1':'2026-12-07', 'd2':'2026-12-11' ,  'd3':'2026-12-14', 'd4':'2026-12-18' } ", b.Get("helpdesk/ajax/weeklyreport_getdt.aspx?types=weekly&dt=2026-12-10"));
            Assert.Equal("{ 'd1':'2026-12-01', 'd2':'2026-12-31' ,  'd3':'2027-01-01', 'd4':'2027-1-31' } ", b.Get("helpdesk/ajax/weeklyreport_getdt.aspx?types=monthly&dt=2026-12-10"));
            Assert.Equal("{ 'd1':'2026-10-01', 'd2':'2026-12-31' ,  'd3':'2027-01-01', 'd4':'2027-03-31' } ", b.Get("helpdesk/ajax/weeklyreport_getdt.aspx?types=quarterly&dt=2026-12-10"));
            Assert.Equal("{ 'd1':'2026-01-01', 'd2':'2026-12-31' ,  'd3':'2027-01-01', 'd4':'2027-12-31' } ", b.Get("helpdesk/ajax/weeklyreport_getdt.aspx?types=yearly&dt=2026-12-10"));

            // The ids are sent comma-wrapped. Deleting must remove both the report and its detail
            // rows.
            b.Get("helpdesk/ajax_delete.aspx?ids=," + id + ",");
            Assert.Null(Db.Scalar("select id from helpdesk_report where id=@p0", id));
            Assert.Null(Db.Scalar("select id from helpdesk_reportdetail where rid=@p0", id));
        }

        [Fact]
        public void OlderReportPage_SavesPerWeekMonthQuarterAndYearEnd()
        {
            Site.Run(() =>
            {
                int uid = Db.User("wruser", null);
                Site.Request("helpdesk/Weekly_Report.aspx", "", uid);
                helpdesk.helpdesk.Weekly_Report p = Site.Page<helpdesk.helpdesk.Weekly_Report>();
                // The page object lacks its markup-built repeater, so one is taken from the
                // markup, given the page's ItemDataBound handler and stored on the page before
                // Page_Load binds it.
                Repeater months = (Repeater)Site.Markup(p, "helpdesk/Weekly_Report.aspx", "rpt_momth");
                months.ItemDataBound += (s, e) => Site.Call(p, "rpt_momth_ItemDataBound", s, e);
                Site.Set(p, "rpt_momth", months);
                Site.Call(p, "Page_Load", null, EventArgs.Empty);
                Assert.Equal(DateTime.Today.Year + "年 第" + p.weekofyear(DateTime.Today) + "周", ((Label)F(p, "lbl_title")).Text);
                // The assertion pins the number of periods bound by Page_Load to 18.
                Assert.Equal(18, months.Items.Count);
                foreach (string period in new[] { "3月", "第一季度", "年中", "年末" })
                {
                    // A click is simulated with a LinkButton whose CommandArgument is the period
                    // name. The title becomes year plus period, and saving stores the key point
                    // under that title for the user.
                    Site.Call(p, "rpt_momth_ItemCommand", null, new RepeaterCommandEventArgs(null, new LinkButton { CommandArgument = period }, new CommandEventArgs("col", period)));
                    Assert.Equal(DateTime.Today.Year + "年 " + period, ((Label)F(p, "lbl_title")).Text);
                    T(p, "txt_keypoint").Text = period + "要点";
                    Site.Call(p, "btnSave_Click", null, EventArgs.Empty);
                }
                Assert.Equal("年中要点", Db.Scalar("select keypoint from helpdesk_report where uid=@p0 and title=@p1", uid, DateTime.Today.Year + "年 年中"));
                // Delete acts on the period selected last, so only the year-end report is removed.
                Site.Call(p, "btnDel_Click", null, EventArgs.Empty);
                Assert.Null(Db.Scalar("select id from helpdesk_report where uid=@p0 and title=@p1", uid, DateTime.Today.Year + "年 年末"));
                // a month whose days fall in six weeks links all six
                int year = DateTime.Today.Year;
                // This picks the first month whose last day is five week numbers after its first
                // day, so its days span six weeks. First throws if the current year has no such
                // month.
                string month = Enumerable.Range(1, 12).First(m => p.weekofyear(new DateTime(year, m, 1).AddMonths(1).AddDays(-1)) - p.weekofyear(new DateTime(year, m, 1)) == 5) + "月";
                Site.Call(p, "rpt_momth_ItemCommand", null, new RepeaterCommandEventArgs(null, new LinkButton { CommandArgument = month }, new CommandEventArgs("col", month)));
                // For that month, the repeater item's sixth week link must be visible.
                Assert.True(months.Items.Cast<RepeaterItem>().Single(i => ((LinkButton)i.FindControl("lb_month")).Text == month).FindControl("li_week6").Visible);
            });
        }
    }
}
