/*
 * Drives the survey pages end to end in two ways: in-process, where page objects are built with
 * Site.Request and Site.Page and their non-public handlers are called by name, and over HTTP
 * through a Browser. Either way, results are checked directly in the database through Db. The
 * Survey helper seeds one activity with four subjects and their options, so the fill-in and result
 * tests share a known layout. Subjects are addressed by the pair activeid and id, while autoid is
 * the row key used by the coin page. Rows are looked up by title, activeid or max(id).
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI.WebControls;
using Xunit;

namespace HelpdeskTests
{
    public class SurveyTests
    {
        [Fact]
        public void Surveys_AreCreatedUpdatedListedAndDeleted()
        {
            // Even for the admin credentials, each listed page answers with a redirect to the same
            // fixed location, which is checked page by page.
            Browser b = Browser.As("admin", "admin888");
            foreach (string page in new[] { "Survery_List", "Survery_New", "Survey_Mgr", "Step_Survey_0", "Step_Survey_1" })
            {
                b.Get("helpdesk/" + page + ".aspx");
                Assert.Equal("http://www.vendor.example/", b.Location);
            }
            // The handler calls below run in-process, so redirects are read from
            // HttpContext.Current.Response instead of from an HTTP reply.
            Site.Run(() =>
            {
                // With an empty query the step-0 page saves a new activity. The third argument is
                // the user id given to the request.
                Site.Request("helpdesk/Step_Survey_0.aspx", "", 1);
                helpdesk.helpdesk.Step_Survey_0 p = Site.Page<helpdesk.helpdesk.Step_Survey_0>("~/helpdesk/Survery.Master");
                Site.Call(p, "Page_Load", null, EventArgs.Empty);
                TicketTests.Text(p, "title").Text = "满意度调查";
                TicketTests.Text(p, "txt_startdate").Text = "2026-01-01";
                TicketTests.Text(p, "txt_enddate").Text = "2099-12-31";
                ((CheckBox)TicketTests.Field(p, "cb_ispublicresult")).Checked = true;
                Site.Call(p, "LinkButton1_Click", null, EventArgs.Empty);
                DataRow row = Db.Row("select * from survery_defineactive where title=N'满意度调查'");
                // The redirect hands the new row's id to step 1. For example, id 12 gives a
                // location ending in "/Step_Survey_1.aspx?activeid=12".
                Assert.EndsWith("/Step_Survey_1.aspx?activeid=" + row["id"], HttpContext.Current.Response.RedirectLocation);
                // For user id 1, the stored username is expected to be that user's display name.
                Assert.Equal("管理员", row["username"]);
                Assert.Equal(new DateTime(2099, 12, 31), Convert.ToDateTime(row["endtime"]));
                Assert.Equal(1, Convert.ToInt32(row["ispublicresult"]));

                // Reopening with activeid loads the stored row back into the form, with the end
                // date shown as yyyy-MM-dd. Saving with multi-vote checked then updates that row.
                Site.Request("helpdesk/Step_Survey_0.aspx", "activeid=" + row["id"], 1);
                p = Site.Page<helpdesk.helpdesk.Step_Survey_0>("~/helpdesk/Survery.Master");
                Site.Call(p, "Page_Load", null, EventArgs.Empty);
                Assert.Equal("2099-12-31", TicketTests.Text(p, "txt_enddate").Text);
                ((CheckBox)TicketTests.Field(p, "cb_allowmultivote")).Checked = true;
                Site.Call(p, "LinkButton1_Click", null, EventArgs.Empty);
                Assert.Equal(1, Convert.ToInt32(Db.Scalar("select allowmultivote from survery_defineactive where id=@p0", row["id"])));

                // The list and manager data sources are built from the named .aspx markup by
                // Site.Markup, so their SQL is the one in those files. The manager page instance
                // serves as their page.
                Site.Request("helpdesk/Survey_Mgr.aspx", "", 1);
                helpdesk.helpdesk.Survey_Mgr m = Site.Page<helpdesk.helpdesk.Survey_Mgr>("~/helpdesk/Survery.Master");
                Site.Call(m, "Page_Load", null, EventArgs.Empty);
                SqlDataSource list = (SqlDataSource)Site.Markup(m, "helpdesk/Survery_List.aspx", "SqlDataSource1");
                Assert.Contains("满意度调查", ((DataView)list.Select(System.Web.UI.DataSourceSelectArguments.Empty)).Cast<DataRowView>().Select(r => r["title"].ToString()));
                SqlDataSource mgr = (SqlDataSource)Site.Markup(m, "helpdesk/Survey_Mgr.aspx", "SqlDataSource1");
                // Delete takes its key from the DeleteParameters default, which supplies the id a
                // grid row would otherwise bind.
                mgr.DeleteParameters["id"].DefaultValue = row["id"].ToString();
                mgr.Delete();
                // A null result here means the select found no row, which confirms the delete.
                Assert.Null(Db.Scalar("select id from survery_defineactive where id=@p0", row["id"]));
            });
        }

        [Fact]
        public void Questions_AreAddedWithOptionsAndScoresReorderedAndTheThirtyFirstRefused()
        {
            // Prepares the database before the raw insert below, which runs outside Site.Run.
            Db.Ensure();
            Db.Scalar("insert into survery_defineactive(title,begintime,endtime) values(N'问题测试','1900-1-1','1900-1-1')");
            Site.Run(() =>
            {
                // max(id) picks the newest activity with this title, since earlier runs may have
                // left rows with the same title.
                int aid = Convert.ToInt32(Db.Scalar("select max(id) from survery_defineactive where title=N'问题测试'"));
                // Each call adds one question through step 1. It reloads the page for aid and
                // appends a selected item type to the radio list. It adds coin "5" so the dropdown
                // has a value, then fills the subject and a column count of 3 before
                // InsertButton_Click.
                Action<string, string, string> add = (subject, type, text) =>
                {
                    Site.Request("helpdesk/Step_Survey_1.aspx", "activeid=" + aid, 1);
                    helpdesk.helpdesk.Step_Survey_1 p = Site.Page<helpdesk.helpdesk.Step_Survey_1>("~/helpdesk/Survery.Master");
                    Site.Call(p, "Page_Load", null, EventArgs.Empty);
                    RadioButtonList itemtype = (RadioButtonList)TicketTests.Field(p, "itemtype");
                    // The item text ends up as typesname and the value as types, as the typesname
                    // assertion below shows.
                    itemtype.Items.Add(new ListItem(text, type) { Selected = true });
                    ((DropDownList)TicketTests.Field(p, "coin")).Items.Add("5");
                    TicketTests.Text(p, "subjectTextBox").Text = subject;
                    TicketTests.Text(p, "txt_col").Text = "3";
                    Site.Call(p, "InsertButton_Click", null, EventArgs.Empty);
                };
                add("您的姓名", "TextBox", "单行文本");
                add("服务评分", "GroupOption", "组合评分");
                // Questions are numbered 1, 2, … in insert order within the activity, so the group
                // question is id 2. The assertions expect mustfilled 1 for it and 0 for the text
                // question, although both were added the same way.
                DataRow g = Db.Row("select * from survery_subjects where activeid=@p0 and id=2", aid);
                Assert.Equal("组合评分", g["typesname"]);
                Assert.Equal(1, Convert.ToInt32(g["mustfilled"]));
                Assert.Equal(5, Convert.ToInt32(g["coin"]));
                Assert.Equal(0, Convert.ToInt32(Db.Scalar("select mustfilled from survery_subjects where activeid=@p0 and id=1", aid)));

                Site.Request("helpdesk/Step_Survey_1.aspx", "activeid=" + aid, 1);
                helpdesk.helpdesk.Step_Survey_1 s = Site.Page<helpdesk.helpdesk.Step_Survey_1>("~/helpdesk/Survery.Master");
                SqlDataSource sds = (SqlDataSource)Site.Markup(s, "helpdesk/Step_Survey_1.aspx", "SqlDataSource1");
                // Existing update parameters get a default value and missing ones are added.
                // sds.Update then rewrites the row keyed by autoid: the group question becomes id
                // 1 with col 1 and single-row on.
                foreach (KeyValuePair<string, string> v in new Dictionary<string, string> { { "id", "1" }, { "subject", "服务评分" }, { "types", "GroupOption" }, { "typesname", "组合评分" }, { "col", "1" }, { "mustfilled", "1" }, { "issinglerow", "1" }, { "autoid", g["autoid"].ToString() } })
                {
                    if (sds.UpdateParameters[v.Key] == null) sds.UpdateParameters.Add(v.Key, v.Value); else sds.UpdateParameters[v.Key].DefaultValue = v.Value;
                }
                sds.Update();
                // Moving the text question to id 2 completes the swap. The data source's select is
                // expected to list the group question first.
                Db.Scalar("update survery_subjects set id=2 where activeid=@p0 and subject=N'您的姓名'", aid);
                Assert.Equal(new[] { "服务评分", "您的姓名" }, ((DataView)sds.Select(System.Web.UI.DataSourceSelectArguments.Empty)).Cast<DataRowView>().Select(r => r["subject"].ToString()));

                // Questions 3 to 31 are 29 more inserts on top of the two existing ones, 31
                // attempts in all. The count stays at 30, so the thirty-first is refused.
                for (int i = 3; i <= 31; i++) add("问题" + i, "TextBox", "单行文本");
                Assert.Equal(30L, Convert.ToInt64(Db.Scalar("select count(*) from survery_subjects where activeid=@p0", aid)));
            });

            // The activity id is read again because aid only lives inside the lambda.
            int survey = Convert.ToInt32(Db.Scalar("select max(id) from survery_defineactive where title=N'问题测试'"));
            int autoid = Convert.ToInt32(Db.Scalar("select autoid from survery_subjects where activeid=@p0 and id=1", survey));
            Browser b = new Browser();
            // After the swap, subject id 1 is the group question. Its coin page shows the coin 5
            // stored by the add helper as selected.
            Assert.Contains("<option selected=\"selected\" value=\"5\">", b.Get("helpdesk/CoinAndText.aspx?autoid=" + autoid));
            // Posting Button1 saves coin 7 and the three label texts onto the row with that
            // autoid.
            b.Post("helpdesk/CoinAndText.aspx?autoid=" + autoid, new Dictionary<string, string> { { "coin", "7" }, { "bad", "差" }, { "mid", "中" }, { "good", "好" }, { "Button1", "保存" } });
            DataRow c = Db.Row("select * from survery_subjects where autoid=@p0", autoid);
            Assert.Equal(7, Convert.ToInt32(c["coin"]));
            Assert.Equal("差", c["bad"]);

            string items = "helpdesk/items.aspx?id=1&activeid=" + survey;
            b.Get(items);
            // The DetailsView field names are generated, so the text box name and the add button's
            // name are scraped from the HTML first. Posting the button name as __EVENTTARGET
            // raises its click, which adds the option under subject id 1.
            b.Post(items, new Dictionary<string, string> { { Regex.Match(b.Html, "type=\"text\" name=\"(dv_add\\$[^\"]+)\"").Groups[1].Value, "响应速度" }, { "__EVENTTARGET", Regex.Match(b.Html, "name=\"(dv_add\\$[^\"]+)\" value=\"添加\"").Groups[1].Value } });
            Assert.Contains("响应速度", b.Html);
            Assert.Equal("响应速度", Db.Scalar("select item from survery_options where activeid=@p0 and id=1", survey));
        }

        /// <summary>A survey with a required text, a single choice, a multiple choice and a group of two scored items; returns its id.</summary>
        private static int Survey(string title)
        {
            Db.Ensure();
            // The insert and the select @@identity run as one batch, so the new id comes back in a
            // single call. @p0 is the title.
            int aid = Convert.ToInt32(Db.Scalar("insert into survery_defineactive(title,begintime,endtime,allowmultivote) values(@p0,'1900-1-1','1900-1-1',0) select @@identity", title));
            // Subject ids 1–4 are a required text, a single choice, a multiple choice and a
            // required group with coin 3 and three label texts. These ids match the ctrl1 to ctrl4
            // answer columns checked later.
            Db.Scalar(@"insert into survery_subjects(id,activeid,subject,types,typesname,mustfilled,issinglerow,col,coin,bad,mid,good) values
                (1,@p0,N'姓名拼音','TextBox',N'单行文本',1,1,1,5,'','',''),(2,@p0,N'满意吗','RadioButtonList',N'单选',0,1,3,5,'','',''),
                (3,@p0,N'用过的服务','CheckBoxList',N'多选',0,1,3,5,'','',''),(4,@p0,N'评分','GroupOption',N'组合评分',1,1,1,3,N'差',N'中',N'好')", aid);
            // Options point at their subject through id, two per choice subject. The two options
            // of subject 4 are the items scored in the group.
            Db.Scalar(@"insert into survery_options(id,activeid,item) values(2,@p0,N'满意'),(2,@p0,N'不满意'),(3,@p0,N'电话'),(3,@p0,N'邮件'),(4,@p0,N'速度'),(4,@p0,N'态度')", aid);
            return aid;
        }

        [Fact]
        public void FillIn_StoresTheAnswersAndRefusesAnUnscoredItem()
        {
            int aid = Survey("填写测试");
            // Removes earlier answers stored with uid 0 so the page starts with no prior
            // submission for this test.
            Db.Scalar("delete from survery_lists where uid=0");
            // These are the itemids of the two group options in ascending order. The form names
            // each item's radio group "groupoption" plus its itemid.
            int[] group = Db.Table("select itemid from survery_options where activeid=@p0 and id=4 order by itemid", aid).Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r[0])).ToArray();
            string url = "helpdesk/Pages.aspx?activeid=" + aid;
            Browser b = new Browser();
            b.Get(url);
            Assert.Contains("填写测试", b.Html);
            Assert.Contains("不满意", b.Html);
            // Answer fields are named ctrl plus the subject id. "ctrl3$1" is the second checkbox
            // of subject 3. Only the first group item is scored here.
            Dictionary<string, string> form = new Dictionary<string, string> { { "truename", "张三" }, { "dept", "信息部" }, { "mobile", "" }, { "email", "" },
                { "ctrl1", "zhangsan" }, { "ctrl2", "满意" }, { "ctrl3$1", "邮件" }, { "groupoption" + group[0], "3" }, { "Button1", "提交" } };
            b.Post(url, form);
            // The validation message names the unscored item, and no answer row is written.
            Assert.Contains("态度 必须选择", b.Html);
            Assert.Null(Db.Scalar("select id from survery_lists where activeid=@p0", aid));

            // The form is fetched again before reposting with both items scored.
            b.Get(url);
            form["groupoption" + group[1]] = "2";
            b.Post(url, form);
            Assert.Contains("alert('操作成功')", b.Html);
            DataRow row = Db.Row("select * from survery_lists where activeid=@p0", aid);
            // Checked choices are stored with a trailing ';', as in "邮件;". Group scores are stored
            // in itemid order, each followed by ';': scores 3 and 2 give "3;2;". ctrl5 stays empty
            // because there is no subject 5.
            Assert.Equal(new object[] { "张三", "zhangsan", "满意", "邮件;", "3;2;", "" }, new[] { row["username"], row["ctrl1"], row["ctrl2"], row["ctrl3"], row["ctrl4"], row["ctrl5"] });
            // A later visit to the same page reports the earlier submission.
            Assert.Contains("您已经提交", b.Get(url));
        }

        [Fact]
        public void Results_ShowTheAnswersAndExportThem()
        {
            int aid = Survey("结果测试");
            // Seeds one answer row directly, with values for all four subjects.
            Db.Scalar("insert into survery_lists(treeid,uid,activeid,username,dept,email,mobile,ctrl1,ctrl2,ctrl3,ctrl4) values(0,0,@p0,N'李四',N'财务部','','','lisi',N'不满意',N'电话;','1;1;')", aid);
            // An '&' in a subject checks that the header text is HTML-encoded, here as "&amp;".
            Db.Scalar("update survery_subjects set subject=N'用过的服务&设备' where activeid=@p0 and id=3", aid);
            Browser b = new Browser();
            b.Get("helpdesk/Voteresult.aspx?activeid=" + aid);
            Assert.Contains("<th scope=col>用过的服务&amp;设备</th>", b.Html);
            // The on-screen row shows the ctrl answers in subject order.
            Assert.Contains("<td>lisi</td><td>不满意</td><td>电话;</td><td>1;1;</td>", b.Html);
            // No header is labelled with the raw column name username.
            Assert.DoesNotContain(">username</th>", b.Html);
            // Posting Button2 returns the export. Its Content-Disposition names voteresult.xls,
            // and its table also carries the name and department cells.
            b.Post("helpdesk/Voteresult.aspx?activeid=" + aid, new Dictionary<string, string> { { "Button2", "导出Excel" } });
            Assert.Contains("voteresult.xls", b.Last.Content.Headers.ContentDisposition.ToString());
            Assert.Contains("<td>李四</td><td>财务部</td>", b.Html);
        }
    }
}
