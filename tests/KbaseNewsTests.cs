/*
 * Exercises the knowledge base and news pages in two ways. Inside Site.Run, each step names a page
 * and user with Site.Request and takes the page from Site.Page. It then sets the page's controls
 * through F, T and D and invokes Page_Load and the click handlers through Site.Call, and the
 * results are read back through Db. Outside Site.Run, Browser requests go over HTTP. AddCategory
 * and AddArticle are the shared setup steps; each returns the newest id with the given name, which
 * later steps use as query ids, parent ids and form values.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Xunit;

namespace HelpdeskTests
{
    public class KbaseNewsTests
    {
        /// <summary>
        /// F reads a page's control field by name through TicketTests.Field; T and D only cast F's
        /// result to TextBox and DropDownList.
        /// </summary>
        private static object F(object o, string name) { return TicketTests.Field(o, name); }
        private static TextBox T(object o, string name) { return (TextBox)F(o, name); }
        private static DropDownList D(object o, string name) { return (DropDownList)F(o, name); }

        /// <summary>Adds a knowledge-base category through its page (roles: the ticked role names); returns its id.</summary>
        private static int AddCategory(string name, int parent, string role)
        {
            // The third argument is the acting user's uid: 1 here, the user the install puts in
            // administrators.
            Site.Request("helpdesk/kbase_category.aspx", "", 1);
            helpdesk.helpdesk.Kbase_category p = Site.Page<helpdesk.helpdesk.Kbase_category>("~/helpdesk/kbase.Master");
            // The top-level choice, value 0, is added by hand before Page_Load so that a parent of
            // 0 can be picked below.
            D(p, "parentname").Items.Add(new ListItem("顶级类别", "0"));
            Site.Call(p, "Page_Load", null, EventArgs.Empty);
            T(p, "catname").Text = name;
            // The parent is picked by the text of the item whose value is the parent id, so parent
            // 0 picks 顶级类别.
            TicketTests.Pick(D(p, "parentname"), D(p, "parentname").Items.FindByValue(parent.ToString()).Text);
            if (role != null) ((CheckBoxList)F(p, "cbl_role")).Items.FindByText(role).Selected = true;
            Site.Call(p, "btnAdd_Click", null, EventArgs.Empty);
            // Returns the newest id with this name. If the page refused the add, this is an older
            // category's id, or 0 when no category has the name, since a NULL max comes back as
            // null.
            return Convert.ToInt32(Db.Scalar("select max(id) from helpdesk_kbcategory where catname=@p0", name));
        }

        private static int AddArticle(int kcatid, string title)
        {
            Site.Request("helpdesk/Kbase_add.aspx", "", 1);
            helpdesk.helpdesk.Kbase_add p = Site.Page<helpdesk.helpdesk.Kbase_add>("~/helpdesk/kbase.Master");
            Site.Call(p, "Page_Load", null, EventArgs.Empty);
            D(p, "parentname").SelectedValue = kcatid.ToString();
            T(p, "title").Text = title;
            T(p, "intro").Text = "简介";
            // The keywords use a full-width comma; Articles_AddEditListReadVoteAndManage checks
            // that the stored value has a plain comma.
            T(p, "keyword").Text = "打印，网络";
            ((helpdesk.helpdesk.HtmlEdit)F(p, "message")).Text = "<p>内容</p>";
            Site.Call(p, "btnsubmit_Click", null, EventArgs.Empty);
            // Returns the newest article with the title, so repeated titles resolve to the last
            // one added.
            return Convert.ToInt32(Db.Scalar("select max(id) from helpdesk_kbase where title=@p0", title));
        }

        [Fact]
        public void KbaseAndNewsPages_AnswerTheExpiryRedirect()
        {
            Browser b = Browser.As("admin", "admin888");
            foreach (string page in new[] { "kbase_list.aspx", "Kbase_add.aspx", "kbase_mgr.aspx", "kbase_category.aspx", "kbase_catlist.aspx", "News_list.aspx", "News_view.aspx?id=1", "News_addNews.aspx", "News_mgr.aspx", "News_Cat.aspx" })
            {
                b.Get("helpdesk/" + page);
                // Each page, even for the administrator, must answer with the same external
                // redirect in its Location header instead of rendering.
                Assert.Equal("http://www.vendor.example/", b.Location);
            }
        }

        [Fact]
        public void Articles_AddEditListReadVoteAndManage()
        {
            Site.Run(() =>
            {
                int cat = AddCategory("网络&无线", 0, null);
                int id = AddArticle(cat, "如何连接无线网");
                DataRow r = Db.Row("select * from helpdesk_kbase where id=@p0", id);
                // The full-width comma in 打印，网络 is stored as an ASCII comma, giving 打印,网络.
                Assert.Equal("打印,网络", r["keyword"]);
                Assert.Equal("管理员", r["addby"]);

                // Passing id reopens the same page in edit mode; Page_Load must fill the title and
                // select the article's category.
                Site.Request("helpdesk/Kbase_add.aspx", "id=" + id, 1);
                helpdesk.helpdesk.Kbase_add edit = Site.Page<helpdesk.helpdesk.Kbase_add>("~/helpdesk/kbase.Master");
                Site.Call(edit, "Page_Load", null, EventArgs.Empty);
                Assert.Equal("如何连接无线网", T(edit, "title").Text);
                Assert.Equal(cat.ToString(), D(edit, "parentname").SelectedValue);
                T(edit, "title").Text = "如何连接公司无线网";
                Site.Call(edit, "btnsubmit_Click", null, EventArgs.Empty);
                r = Db.Row("select * from helpdesk_kbase where id=@p0", id);
                Assert.Equal("如何连接公司无线网", r["title"]);
                // After this single edit the updatetime column reads 1.
                Assert.Equal(1, Convert.ToInt32(r["updatetime"]));

                // Eleven more articles make twelve in the category. Page 2 then holds 12 - 10 = 2,
                // so a page size of ten items is expected.
                for (int i = 0; i < 11; i++) AddArticle(cat, "分页文章" + i);
                Site.Request("helpdesk/kbase_list.aspx", "kid=" + cat + "&page=2", 1);
                helpdesk.helpdesk.Kbase_list list = Site.Page<helpdesk.helpdesk.Kbase_list>();
                Site.Call(list, "Page_Load", null, EventArgs.Empty);
                // Category names come out HTML-encoded in the label and the breadcrumb, so &
                // becomes &amp;.
                Assert.Equal("网络&amp;无线", ((Label)F(list, "lbl_cat")).Text);
                Assert.Equal(2, ((DataList)F(list, "dl_lists")).Items.Count);
                Assert.Contains("kbase_list.aspx?kid=" + cat + "> 网络&amp;无线 </a>", ((Literal)F(list, "breadcss")).Text);

                Site.Request("helpdesk/kbase_view.aspx", "id=" + id + "&kid=" + cat, 1);
                helpdesk.helpdesk.Kbase_view view = Site.Page<helpdesk.helpdesk.Kbase_view>();
                Site.Call(view, "Page_Load", null, EventArgs.Empty);
                // Opening the view once raises the click count to 1.
                Assert.Equal(1, Convert.ToInt32(Db.Scalar("select click from helpdesk_kbase where id=@p0", id)));
                Assert.Contains("> 网络&amp;无线 </a>", ((Literal)F(view, "breadcss")).Text);
                Assert.Equal("如何连接公司无线网", DataBinder.Eval(((FormView)F(view, "FormView1")).DataItem, "title"));

                int other = Convert.ToInt32(Db.Scalar("select min(id) from helpdesk_kbase where title like '分页文章%'"));
                // The fourth argument carries the posted form field hf_ids, here the oldest paging
                // article's id, which the batch delete reads.
                Site.Request("helpdesk/kbase_mgr.aspx", "", 1, "hf_ids=" + other);
                helpdesk.helpdesk.Kbase_mgr mgr = Site.Page<helpdesk.helpdesk.Kbase_mgr>("~/helpdesk/kbase.Master");
                Site.Call(mgr, "btn_batdel_Click", null, EventArgs.Empty);
                Assert.Null(Db.Scalar("select id from helpdesk_kbase where id=@p0", other));
                int target = AddCategory("软件问题", 0, null);
                Site.Request("helpdesk/kbase_mgr.aspx", "", 1, "hf_ids=" + id);
                mgr = Site.Page<helpdesk.helpdesk.Kbase_mgr>("~/helpdesk/kbase.Master");
                // With only this item in ddl_cat, the list's selected value is the target id,
                // which the move handler uses.
                D(mgr, "ddl_cat").Items.Add(new ListItem("软件问题", target.ToString()));
                Site.Call(mgr, "btn_move_Click", null, EventArgs.Empty);
                Assert.Equal(target, Convert.ToInt32(Db.Scalar("select kcatid from helpdesk_kbase where id=@p0", id)));
                // txt_key and parentname are added to the page's controls so that the data source
                // from the markup can find them by ID when it reads its parameters. The empty
                // parentname item leaves that parameter empty.
                mgr.Controls.Add(T(mgr, "txt_key"));
                mgr.Controls.Add(D(mgr, "parentname"));
                D(mgr, "parentname").Items.Add(new ListItem("", ""));
                T(mgr, "txt_key").Text = "公司无线";
                SqlDataSource sds = (SqlDataSource)Site.Markup(mgr, "helpdesk/kbase_mgr.aspx", "SqlDataSource1");
                // Searching 公司无线 finds only the moved article, whose category is now 软件问题.
                Assert.Equal(new[] { "软件问题" }, ((DataView)sds.Select(DataSourceSelectArguments.Empty)).Cast<DataRowView>().Select(x => x["catname"].ToString()).ToArray());
            });
            Browser b = new Browser();
            int article = Convert.ToInt32(Db.Scalar("select max(id) from helpdesk_kbase where title='如何连接公司无线网'"));
            // The votes go over HTTP without a login; two good and one bad must leave good at 2
            // and bad at 1.
            b.Get("helpdesk/zan.aspx?id=" + article + "&types=good");
            b.Get("helpdesk/zan.aspx?id=" + article + "&types=bad");
            b.Get("helpdesk/zan.aspx?id=" + article + "&types=good");
            DataRow votes = Db.Row("select good, bad from helpdesk_kbase where id=@p0", article);
            Assert.Equal(2, Convert.ToInt32(votes["good"]));
            Assert.Equal(1, Convert.ToInt32(votes["bad"]));
        }

        [Fact]
        public void Categories_AddMoveWithPathRolesListAndDelete()
        {
            Site.Run(() =>
            {
                // b is limited to the supporter role, and child sits under a.
                int a = AddCategory("硬件类", 0, null), b = AddCategory("内部资料", 0, "supporter");
                int child = AddCategory("打印机", a, null);
                Db.Scalar("update helpdesk_kbcategory set types='faq' where id=@p0", child);
                // Paths list the ids from the top down between dots: with a = 7 and child = 9, a's
                // path is .7. and child's path is .7.9.
                Assert.Equal("." + a + ".", Db.Scalar("select path from helpdesk_kbcategory where id=@p0", a));
                Assert.Equal("." + a + "." + child + ".", Db.Scalar("select path from helpdesk_kbcategory where id=@p0", child));
                // Ticked role names are stored in note, each followed by a semicolon.
                Assert.Equal("supporter;", Db.Scalar("select note from helpdesk_kbcategory where id=@p0", b));
                // A second 打印机 under the same parent must be refused; had a row been added,
                // AddCategory would return its newer id instead of child.
                Assert.Equal(a, AddCategory("打印机", a, null) == child ? a : -1);

                Site.Request("helpdesk/kbase_category.aspx", "id=" + child, 1);
                helpdesk.helpdesk.Kbase_category p = Site.Page<helpdesk.helpdesk.Kbase_category>("~/helpdesk/kbase.Master");
                D(p, "parentname").Items.Add(new ListItem("顶级类别", "0"));
                Site.Call(p, "Page_Load", null, EventArgs.Empty);
                Assert.Equal("打印机", T(p, "catname").Text);
                T(p, "catname").Text = "打印&复印";
                T(p, "orderid").Text = "5";
                D(p, "parentname").SelectedValue = b.ToString();
                // The edit renames the category, gives it order 5 and moves it under b. The types
                // value, set to faq directly in the table, must survive, and the path is rebuilt
                // as .b.child.
                Site.Call(p, "btnAdd_Click", null, EventArgs.Empty);
                DataRow r = Db.Row("select * from helpdesk_kbcategory where id=@p0", child);
                Assert.Equal("打印&复印", r["catname"]);
                Assert.Equal("faq", r["types"]);
                Assert.Equal(b, Convert.ToInt32(r["parentid"]));
                Assert.Equal(5, Convert.ToInt32(r["orderid"]));
                Assert.Equal("." + b + "." + child + ".", r["path"]);

                // a category does not move under its own child
                Site.Request("helpdesk/kbase_category.aspx", "id=" + b, 1);
                p = Site.Page<helpdesk.helpdesk.Kbase_category>("~/helpdesk/kbase.Master");
                D(p, "parentname").Items.Add(new ListItem("顶级类别", "0"));
                Site.Call(p, "Page_Load", null, EventArgs.Empty);
                D(p, "parentname").SelectedValue = child.ToString();
                Site.Call(p, "btnAdd_Click", null, EventArgs.Empty);
                // child now sits under b, so moving b under child is refused and b's parentid
                // stays 0.
                Assert.Equal(0, Convert.ToInt32(Db.Scalar("select parentid from helpdesk_kbcategory where id=@p0", b)));

                Site.Request("helpdesk/kbase_catlist.aspx", "", 1);
                helpdesk.helpdesk.Kbase_catlist list = Site.Page<helpdesk.helpdesk.Kbase_catlist>("~/helpdesk/kbase.Master");
                Site.Call(list, "Page_Load", null, EventArgs.Empty);
                TreeNode node = ((TreeView)F(list, "TreeView1")).Nodes.Cast<TreeNode>().Single(n => n.Value == b.ToString());
                // A tree node's text is the category name followed by its roles in 【】, and each
                // child node links to its edit page.
                Assert.Equal("内部资料 【supporter;】", node.Text);
                Assert.Equal("打印&amp;复印", node.ChildNodes[0].Text);
                Assert.Equal("kbase_category.aspx?id=" + child, node.ChildNodes[0].NavigateUrl);

                Site.Request("helpdesk/kbase_category.aspx", "id=" + b, 1);
                p = Site.Page<helpdesk.helpdesk.Kbase_category>();
                // Deleting b while child still sits under it leaves b in place; child, with
                // nothing under it, is then deleted.
                Site.Call(p, "del_Click", null, EventArgs.Empty);
                Assert.NotNull(Db.Scalar("select id from helpdesk_kbcategory where id=@p0", b));
                Site.Request("helpdesk/kbase_category.aspx", "id=" + child, 1);
                p = Site.Page<helpdesk.helpdesk.Kbase_category>();
                Site.Call(p, "del_Click", null, EventArgs.Empty);
                Assert.Null(Db.Scalar("select id from helpdesk_kbcategory where id=@p0", child));
            });
        }

        [Fact]
        public void ArticlesOfRoleCategories_AreShownOnlyToThoseRoles()
        {
            Site.Run(() =>
            {
                // open gets the note all roles; set by hand, while closed allows only supporter.
                int open = AddCategory("公开类", 0, null), closed = AddCategory("支持类", 0, "supporter");
                Db.Scalar("update helpdesk_kbcategory set note='all roles;' where id=@p0", open);
                int a = AddArticle(open, "公开文章"), b = AddArticle(closed, "内部文章");
                // kbuser has no role, and kbsupport has the supporter role.
                int user = Db.User("kbuser", null), support = Db.User("kbsupport", "supporter");

                // The request's user decides what GetKbaseList returns. kbuser sees the open
                // article but not the closed one, and asking for the closed category by id gives
                // no rows at all.
                Site.Request("helpdesk/kbase_list.aspx", "", user);
                int[] seen = Helpdesk.BLL.KbaseHelper.GetKbaseList("").Tables[0].Rows.Cast<DataRow>().Select(x => Convert.ToInt32(x["id"])).ToArray();
                Assert.Contains(a, seen);
                Assert.DoesNotContain(b, seen);
                Assert.Empty(Helpdesk.BLL.KbaseHelper.GetKbaseList(closed.ToString()).Tables[0].Rows);
                Site.Request("helpdesk/kbase_list.aspx", "", support);
                Assert.Contains(b, Helpdesk.BLL.KbaseHelper.GetKbaseList("").Tables[0].Rows.Cast<DataRow>().Select(x => Convert.ToInt32(x["id"])));

                Site.Request("helpdesk/kbase_view.aspx", "id=" + b + "&kid=" + closed, user);
                Site.Call(Site.Page<helpdesk.helpdesk.Kbase_view>(), "Page_Load", null, EventArgs.Empty);
                // Opening the closed article directly as kbuser redirects to /deny.aspx.
                Assert.Equal("/deny.aspx", HttpContext.Current.Response.RedirectLocation);
            });
        }

        [Fact]
        public void News_AddEditTopListReadAndManage()
        {
            Site.Run(() =>
            {
                Site.Request("helpdesk/News_Cat.aspx", "", 1);
                helpdesk.helpdesk.News_Cat cat = Site.Page<helpdesk.helpdesk.News_Cat>();
                // Categories are written through the SqlDataSource1 that Site.Markup returns for
                // the page, by setting parameter defaults and calling Insert and Update.
                SqlDataSource cats = (SqlDataSource)Site.Markup(cat, "helpdesk/News_Cat.aspx", "SqlDataSource1");
                cats.InsertParameters["catname"].DefaultValue = "通知";
                cats.Insert();
                int catid = Convert.ToInt32(Db.Scalar("select max(id) from helpdesk_newscat where catname='通知'"));
                cats.UpdateParameters["catname"].DefaultValue = "重要通知";
                cats.UpdateParameters["orderid"].DefaultValue = "2";
                cats.UpdateParameters["id"].DefaultValue = catid.ToString();
                cats.Update();
                Assert.Equal("重要通知", Db.Scalar("select catname from helpdesk_newscat where id=@p0", catid));

                Site.Request("helpdesk/News_addNews.aspx", "", 1);
                helpdesk.helpdesk.News_addNews add = Site.Page<helpdesk.helpdesk.News_addNews>("~/helpdesk/News.master");
                // ddl_top gets its 否 and 是 items by hand, with values 0 and 1, before each
                // Page_Load.
                D(add, "ddl_top").Items.Add(new ListItem("否", "0"));
                D(add, "ddl_top").Items.Add(new ListItem("是", "1"));
                Site.Call(add, "Page_Load", null, EventArgs.Empty);
                T(add, "txt_title").Text = "放假通知";
                D(add, "ddl_newscat").SelectedValue = catid.ToString();
                ((helpdesk.helpdesk.HtmlEdit)F(add, "txt_message")).Text = "国庆放假";
                Site.Call(add, "btnsubmit_Click", null, EventArgs.Empty);
                int id = Convert.ToInt32(Db.Scalar("select max(id) from helpdesk_news where title='放假通知'"));

                // Reopening with id loads the news item for editing; setting ddl_top to 1 must
                // store istop 1 and keep catid.
                Site.Request("helpdesk/News_addNews.aspx", "id=" + id, 1);
                add = Site.Page<helpdesk.helpdesk.News_addNews>("~/helpdesk/News.master");
                D(add, "ddl_top").Items.Add(new ListItem("否", "0"));
                D(add, "ddl_top").Items.Add(new ListItem("是", "1"));
                Site.Call(add, "Page_Load", null, EventArgs.Empty);
                Assert.Equal("放假通知", T(add, "txt_title").Text);
                D(add, "ddl_top").SelectedValue = "1";
                T(add, "txt_title").Text = "国庆放假通知";
                Site.Call(add, "btnsubmit_Click", null, EventArgs.Empty);
                DataRow r = Db.Row("select * from helpdesk_news where id=@p0", id);
                Assert.Equal("国庆放假通知", r["title"]);
                Assert.Equal(1, Convert.ToInt32(r["istop"]));
                Assert.Equal(catid, Convert.ToInt32(r["catid"]));

                Site.Request("helpdesk/News_list.aspx", "catid=" + catid, 1);
                helpdesk.helpdesk.News_list list = Site.Page<helpdesk.helpdesk.News_list>();
                SqlDataSource news = (SqlDataSource)Site.Markup(list, "helpdesk/News_list.aspx", "SqlDataSource1");
                // Listing by catid returns just the edited title.
                Assert.Equal(new[] { "国庆放假通知" }, ((DataView)news.Select(DataSourceSelectArguments.Empty)).Cast<DataRowView>().Select(x => x["title"].ToString()).ToArray());

                Site.Request("helpdesk/News_view.aspx", "id=" + id, 1);
                helpdesk.helpdesk.News_view view = Site.Page<helpdesk.helpdesk.News_view>();
                Site.Call(view, "Page_Load", null, EventArgs.Empty);
                Assert.Equal("国庆放假", DataBinder.Eval(((FormView)F(view, "FormView1")).DataItem, "contents"));

                Site.Request("helpdesk/News_mgr.aspx", "", 1);
                helpdesk.helpdesk.News_mgr mgr = Site.Page<helpdesk.helpdesk.News_mgr>();
                SqlDataSource all = (SqlDataSource)Site.Markup(mgr, "helpdesk/News_mgr.aspx", "SqlDataSource1");
                Assert.Contains("重要通知", ((DataView)all.Select(DataSourceSelectArguments.Empty)).Cast<DataRowView>().Select(x => x["catname"].ToString()));
                // The news item is deleted before its category.
                all.DeleteParameters["id"].DefaultValue = id.ToString();
                all.Delete();
                Assert.Null(Db.Scalar("select id from helpdesk_news where id=@p0", id));
                cats.DeleteParameters["id"].DefaultValue = catid.ToString();
                cats.Delete();
                Assert.Null(Db.Scalar("select id from helpdesk_newscat where id=@p0", catid));
            });
        }
    }
}
