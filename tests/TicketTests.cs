/*
 * Tests the ticket pages in two ways: in-process, by building page objects with Site.Request and
 * Site.Page, setting their public fields and invoking their non-public handlers by name; and over
 * HTTP through Browser. Field, Control, Text and Pick reach controls stored as non-public fields
 * and choose list items. NewTicket, EditPage, MyList and View each create the request first, then
 * the page, then set fields and fill lists, and only then let the caller fire handlers. Outcomes
 * are checked directly in the database through Db, and the ajax, popup, upload and rating pages
 * are exercised over HTTP.
 */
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
    public class TicketTests
    {
        /// <summary>Creates a ticket through the new-ticket page as the user; returns its id.</summary>
        public static int NewTicket(int uid, string title)
        {
            // The request for this user comes first. Every helper here builds the page only after
            // it.
            Site.Request("helpdesk/ticket_new.aspx", "", uid);
            helpdesk.helpdesk.Ticket_New p = Site.Page<helpdesk.helpdesk.Ticket_New>();
            // uid and username are set by hand because Page_Load is not called here.
            p.uid = uid;
            p.username = UserHelper.GetUserName;
            // Binding the categories and then firing both change handlers fills the second and
            // third levels. With the first entries, the ticket gets the three category names the
            // next test expects.
            p.BindCategory();
            Site.Call(p, "ddl_category1_SelectedIndexChanged", null, EventArgs.Empty);
            Control(p, "ddl_category2").SelectedIndex = 0;
            Site.Call(p, "ddl_category2_SelectedIndexChanged", null, EventArgs.Empty);
            p.InitUser();
            // Both lists are filled from the constants so that "high" is among the priority items
            // before it is selected.
            Helpdesk.BLL.HelpdeskStatus.FillDropdown(Control(p, "ddl_priority"), Helpdesk.BLL.HelpdeskConst.Priority);
            Helpdesk.BLL.HelpdeskStatus.FillDropdown(Control(p, "ddl_status"), Helpdesk.BLL.HelpdeskConst.Status);
            Control(p, "ddl_priority").SelectedValue = "high";
            Text(p, "txt_title").Text = title;
            ((helpdesk.helpdesk.HtmlEdit)Field(p, "txt_contents")).Text = "打印机卡纸";
            Site.Call(p, "Button1_Click", null, EventArgs.Empty);
            // The newest ticket with this title is taken as the one just created.
            return Convert.ToInt32(Db.Scalar("select max(id) from helpdesk_lists where title=@p0", title));
        }

        /// <summary>The new-ticket page editing the ticket, as the user, with its priority and status lists.</summary>
        private static helpdesk.helpdesk.Ticket_New EditPage(int uid, int id)
        {
            // Edit mode has the id both in the query and on the page fields, with isedit set.
            // Callers then call RestoreTicket or bind the categories themselves.
            Site.Request("helpdesk/ticket_new.aspx", "id=" + id, uid);
            helpdesk.helpdesk.Ticket_New p = Site.Page<helpdesk.helpdesk.Ticket_New>();
            p.uid = uid;
            p.id = id;
            p.isedit = true;
            Helpdesk.BLL.HelpdeskStatus.FillDropdown(Control(p, "ddl_priority"), Helpdesk.BLL.HelpdeskConst.Priority);
            Helpdesk.BLL.HelpdeskStatus.FillDropdown(Control(p, "ddl_status"), Helpdesk.BLL.HelpdeskConst.Status);
            return p;
        }

        /// <summary>
        /// Walks from the runtime type up through each base type, asking for declared fields only
        /// at each level. Private fields of a base class are not returned by GetField on a derived
        /// type, which is why the walk is needed. The first match, starting from the most derived
        /// type, is returned. MissingFieldException is thrown when no level declares the name.
        /// </summary>
        internal static object Field(object o, string name)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                System.Reflection.FieldInfo f = t.GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.DeclaredOnly);
                if (f != null) return f.GetValue(o);
            }
            throw new MissingFieldException(o.GetType().Name, name);
        }

        /// <summary>
        /// The casts throw InvalidCastException if the field holds another control type.
        /// </summary>
        internal static DropDownList Control(object page, string name) { return (DropDownList)Field(page, name); }
        internal static TextBox Text(object page, string name) { return (TextBox)Field(page, name); }

        /// <summary>
        /// Clearing first keeps exactly one item selected, since a DropDownList with two selected
        /// items fails when rendered. FindByText returns null for an unknown text, so a wrong text
        /// fails here with NullReferenceException.
        /// </summary>
        internal static void Pick(ListControl list, string text)
        {
            list.ClearSelection();
            list.Items.FindByText(text).Selected = true;
        }

        [Fact]
        public void TicketPages_AnswerTheExpiryRedirect()
        {
            int uid = Db.User("wangwu", null);
            // Each ticket page answers this user with a redirect to the same fixed location.
            Browser b = Browser.As("wangwu", "pw");
            foreach (string page in new[] { "helpdesk/ticket_new.aspx", "helpdesk/Ticket_My.aspx", "helpdesk/ticket_view.aspx" })
            {
                b.Get(page);
                Assert.Equal("http://www.vendor.example/", b.Location);
            }
        }

        [Fact]
        public void NewTicket_StoresCategoriesContactAndLogAndEditChangesIt()
        {
            int uid = Db.User("wangwu", null);
            Site.Run(() =>
            {
                int id = NewTicket(Db.User("wangwu", null), "打印机坏了");
                DataRow r = Db.Row("select * from helpdesk_lists where id=@p0", id);
                Assert.Equal("硬件", r["category1name"]);
                Assert.Equal("电脑", r["category2name"]);
                Assert.Equal("无法开机", r["category3name"]);
                Assert.Equal("high", r["priority"]);
                // A new ticket starts as unsolved, and a creation entry is written to
                // helpdesk_logs.
                Assert.Equal("unsolved", r["status"]);
                Assert.Equal("wangwu名", r["contactname"]);
                Assert.Equal("wangwu@helpdesk.local", r["contactemail"]);
                Assert.Equal("打印机卡纸", r["contents"]);
                Assert.Equal("建立新的Ticket", Db.Scalar("select contents from helpdesk_logs where tid=@p0", id));

                helpdesk.helpdesk.Ticket_New p = EditPage(Db.User("wangwu", null), id);
                // RestoreTicket fills the form from the stored row. Button1_Click in edit mode
                // then updates the title of the same id.
                p.RestoreTicket(id);
                Assert.Equal("打印机坏了", Text(p, "txt_title").Text);
                Assert.Equal("high", Control(p, "ddl_priority").SelectedValue);
                Text(p, "txt_title").Text = "打印机修好了吗";
                Site.Call(p, "Button1_Click", null, EventArgs.Empty);
                Assert.Equal("打印机修好了吗", Db.Scalar("select title from helpdesk_lists where id=@p0", id));
            });
        }

        private static helpdesk.helpdesk.Ticket_My MyList(int uid, string query, string form = null)
        {
            Site.Request("helpdesk/Ticket_My.aspx", query, uid, form);
            helpdesk.helpdesk.Ticket_My p = Site.Page<helpdesk.helpdesk.Ticket_My>();
            // Site.Template supplies the layout and item templates, so Bind can create items, from
            // which Site.Ids reads the ticket ids.
            ListView lv = (ListView)Field(p, "lv_lists");
            lv.LayoutTemplate = new Site.Template(true);
            lv.ItemTemplate = new Site.Template(false);
            p.uid = uid;
            // The delete permission is taken from HelpdeskHelper because the batch delete below
            // depends on it.
            p.canDeleteTicket = Helpdesk.BLL.HelpdeskHelper.canDeleteTicket();
            return p;
        }

        [Fact]
        public void MyTickets_ListByNavFilterCountAndDeleteOnlyMine()
        {
            Site.Run(() =>
            {
                int me = Db.User("zhaoliu", null), other = Db.User("sunqi", null);
                int a = NewTicket(me, "显示器闪烁"), b = NewTicket(me, "键盘失灵"), c = NewTicket(other, "别人的问题");
                // Ticket b is solved and closed. This gives: all of my tickets → a, b (c belongs
                // to the other user); processstatus=solved → b; isclose=0 → a.
                Db.Scalar("update helpdesk_lists set status='solved', isclose=1 where id=@p0", b);

                helpdesk.helpdesk.Ticket_My p = MyList(me, "");
                p.Bind();
                // Only this assertion sorts the ids before comparing, since it expects two of
                // them.
                Assert.Equal(new[] { a, b }, Site.Ids((ListView)Field(p, "lv_lists")).ToArray().OrderBy(x => x));
                p = MyList(me, "processstatus=solved");
                p.Bind();
                Assert.Equal(new[] { b }, Site.Ids((ListView)Field(p, "lv_lists")));
                p = MyList(me, "isclose=0");
                p.Bind();
                Assert.Equal(new[] { a }, Site.Ids((ListView)Field(p, "lv_lists")));

                Site.Request("helpdesk/Ticket_My.aspx", "", me);
                // The nav control is created by hand, prepared with Site.Fill and added to the
                // current page before GetStat. It counts this user's 2 tickets: 1 unsolved and 1
                // closed.
                helpdesk.helpdesk.TicketNav nav = new helpdesk.helpdesk.TicketNav();
                Site.Fill(nav, typeof(UserControl));
                Site.Page<Page>().Controls.Add(nav);
                nav.GetStat();
                Assert.Equal("2", ((Label)Field(nav, "lbl_total")).Text);
                Assert.Equal("1", ((Label)Field(nav, "lbl_unsolved")).Text);
                Assert.Equal("1", ((Label)Field(nav, "lbl_closed")).Text);

                // hf_ids posts "a,c". Only a is deleted, and the other user's ticket c survives.
                p = MyList(me, "", "hf_ids=" + a + "," + c);
                Site.Call(p, "btn_batdel_Click", null, EventArgs.Empty);
                Assert.Null(Db.Scalar("select id from helpdesk_lists where id=@p0", a));
                Assert.NotNull(Db.Scalar("select id from helpdesk_lists where id=@p0", c));
            });
        }

        internal static helpdesk.helpdesk.Ticket_view View(int uid, int id, string form = null)
        {
            Site.Request("helpdesk/ticket_view.aspx", "id=" + id, uid, form);
            helpdesk.helpdesk.Ticket_view p = Site.Page<helpdesk.helpdesk.Ticket_view>();
            // The method items, with a blank first entry, are added before Page_Load so a stored
            // method can be shown and "远程" can be chosen later.
            foreach (string m in new[] { "", "电话", "远程" })
            {
                Control(p, "ddl_method").Items.Add(m);
            }
            Site.Call(p, "Page_Load", null, EventArgs.Empty);
            return p;
        }

        [Fact]
        public void ViewTicket_ReplyCloseReopenChangeAndDelete()
        {
            Site.Run(() =>
            {
                int user = Db.User("zhouba", null);
                int id = NewTicket(user, "无法上网");
                // User 1 posts the reply text. It is stored with role Support, and the ticket's
                // handleid becomes 1.
                helpdesk.helpdesk.Ticket_view p = View(1, id, "txtNewComment=" + HttpUtility.UrlEncode("请重启路由器"));
                Assert.Equal("无法上网", ((Label)Field(p, "lbl_title")).Text);
                Site.Call(p, "Button1_Click", null, EventArgs.Empty);
                DataRow reply = Db.Row("select * from helplist_reply where ticketid=@p0", id);
                Assert.Equal("请重启路由器", reply["contents"]);
                Assert.Equal("Support", reply["userrole"]);
                Assert.Equal(1, Convert.ToInt32(Db.Scalar("select handleid from helpdesk_lists where id=@p0", id)));

                p = View(1, id);
                // Each change is made through its own SelectedIndexChanged handler, and all three
                // are in the row right after.
                Pick(Control(p, "ddl_priority"), "critical");
                Site.Call(p, "ddl_priority_SelectedIndexChanged", null, EventArgs.Empty);
                Pick(Control(p, "ddl_status"), "pending");
                Site.Call(p, "ddl_status_SelectedIndexChanged", null, EventArgs.Empty);
                Control(p, "ddl_method").SelectedValue = "远程";
                Site.Call(p, "ddl_method_SelectedIndexChanged", null, EventArgs.Empty);
                DataRow r = Db.Row("select * from helpdesk_lists where id=@p0", id);
                Assert.Equal("critical", r["priority"]);
                Assert.Equal("pending", r["status"]);
                Assert.Equal("远程", r["method"]);

                p = View(user, id);
                // btnclose toggles. The first call sets isclose to 1, the reloaded page shows it
                // in hf_isclose, and a second call sets it back to 0.
                Site.Call(p, "btnclose_Click", null, EventArgs.Empty);
                Assert.Equal(1, Convert.ToInt32(Db.Scalar("select isclose from helpdesk_lists where id=@p0", id)));
                p = View(user, id);
                Assert.Equal("1", ((HiddenField)Field(p, "hf_isclose")).Value);
                Site.Call(p, "btnclose_Click", null, EventArgs.Empty);
                Assert.Equal(0, Convert.ToInt32(Db.Scalar("select isclose from helpdesk_lists where id=@p0", id)));

                p = View(1, id);
                // Solved-close sets both status "solved" and isclose 1 in one call.
                Site.Call(p, "btnsolvedclose_Click", null, EventArgs.Empty);
                r = Db.Row("select * from helpdesk_lists where id=@p0", id);
                Assert.Equal("solved", r["status"]);
                Assert.Equal(1, Convert.ToInt32(r["isclose"]));

                p = View(1, id);
                // Opening the category change and saving it with the defaults keeps the third
                // category name.
                Site.Call(p, "btnchangecat_Click", null, EventArgs.Empty);
                Site.Call(p, "btn_save_Click", null, EventArgs.Empty);
                Assert.Equal("无法开机", Db.Scalar("select category3name from helpdesk_lists where id=@p0", id));

                p = View(user, id);
                // The owner's delete redirects to the ticket list and removes the ticket together
                // with its replies.
                Site.Call(p, "btndelete_Click", null, EventArgs.Empty);
                Assert.EndsWith("/Ticket_My.aspx", HttpContext.Current.Response.RedirectLocation);
                Assert.Null(Db.Scalar("select id from helpdesk_lists where id=@p0", id));
                Assert.Null(Db.Scalar("select id from helplist_reply where ticketid=@p0", id));
            });
        }

        [Fact]
        public void ViewTicket_OtherUsersAreDenied()
        {
            Site.Run(() =>
            {
                int other = Db.User("wuj", null);
                int id = NewTicket(Db.User("zhouba", null), "别人的电脑");
                // A user who neither owns nor handles the ticket is redirected to /deny.aspx.
                View(other, id);
                Assert.Equal("/deny.aspx", HttpContext.Current.Response.RedirectLocation);

                // nor do the page's buttons change it for him
                Db.Scalar("insert into helplist_reply(ticketid,contents) values(@p0,'已收到')", id);
                // The seeded reply gives the delete something to remove. Status, isclose and the
                // reply are all expected unchanged afterwards.
                helpdesk.helpdesk.Ticket_view p = View(other, id);
                Site.Call(p, "btnsolvedclose_Click", null, EventArgs.Empty);
                Site.Call(p, "btndelete_Click", null, EventArgs.Empty);
                DataRow r = Db.Row("select * from helpdesk_lists where id=@p0", id);
                Assert.Equal("unsolved", r["status"]);
                Assert.Equal(0, Convert.ToInt32(r["isclose"]));
                Assert.NotNull(Db.Scalar("select id from helplist_reply where ticketid=@p0", id));

                helpdesk.helpdesk.Ticket_New n = EditPage(other, id);
                // All three category levels are bound so the form is complete, as for a real save,
                // before Button1_Click.
                n.BindCategory();
                n.BindCategory2();
                n.BindCategory3();
                Text(n, "txt_title").Text = "改了别人的问题";
                Site.Call(n, "Button1_Click", null, EventArgs.Empty);
                Assert.Equal("/deny.aspx", HttpContext.Current.Response.RedirectLocation);
                Assert.Equal("别人的电脑", Db.Scalar("select title from helpdesk_lists where id=@p0", id));
            });
        }

        /// <summary>A new ticket of the user tianji, made through the new-ticket page.</summary>
        private static int TianjisTicket()
        {
            // The user is created outside Site.Run first. Since the title is fixed, max(id) picks
            // the newest such ticket across runs.
            Db.User("tianji", null);
            Site.Run(() => NewTicket(Db.User("tianji", null), "请帮我看看"));
            return Convert.ToInt32(Db.Scalar("select max(id) from helpdesk_lists where title='请帮我看看'"));
        }

        [Fact]
        public void Rating_StoresThePointAndAnUnsatisfiedOneNeedsAReason()
        {
            int id = TianjisTicket();
            Browser b = Browser.As("tianji", "pw");
            b.Get("helpdesk/DF_ticket.aspx?tid=" + id);
            Assert.Contains("请帮我看看", b.Html);
            // A score of 2 with an empty note is refused with an alert, and nothing is stored.
            b.Post("helpdesk/DF_ticket.aspx?tid=" + id, new Dictionary<string, string> { { "ddl_totalpoint", "2" }, { "txt_note", "" }, { "btnSubmit", "提交" } });
            Assert.Contains("alert('请填写不满意原因')", b.Html);
            Assert.Null(Db.Scalar("select id from Helpdesk_PointList where tid=@p0", id));
            // With a note, the same score is stored with its text and isprocess 0, and the
            // ticket's ispoint becomes 2.
            b.Post("helpdesk/DF_ticket.aspx?tid=" + id, new Dictionary<string, string> { { "ddl_totalpoint", "2" }, { "txt_note", "太慢" }, { "btnSubmit", "提交" } });
            DataRow r = Db.Row("select * from Helpdesk_PointList where tid=@p0", id);
            Assert.Equal("不满意", r["totaltext"]);
            Assert.Equal(0, Convert.ToInt32(r["isprocess"]));
            Assert.Equal("太慢", r["note"]);
            Assert.Equal(2, Convert.ToInt32(Db.Scalar("select ispoint from helpdesk_lists where id=@p0", id)));
        }

        [Fact]
        public void UserPickers_SearchMoveAndPickByDepartment()
        {
            int uid = Db.User("tianji", null);
            // Both seeds check for existence first, so repeated runs do not duplicate them.
            Db.Scalar("if not exists(select * from users_users where username='hr1') insert into users_users(username,displayname,department) values('hr1','人事一','人事部')");
            Db.Scalar("if not exists(select * from users_dept where catname='人事部') insert into users_dept(catname,orderid) values('人事部',2)");
            Browser b = new Browser();
            b.Get("helpdesk/PopupN.aspx");
            Assert.Contains("人事一 (hr1，人事部)", b.Html);
            // A search on the name narrows the list to the matching user.
            b.Post("helpdesk/PopupN.aspx", new Dictionary<string, string> { { "txtAD", "tianji" }, { "Search", "查找" } });
            Assert.Contains("tianji名 (tianji，信息部)", b.Html);
            Assert.DoesNotContain("人事一", b.Html);
            // The mover list carries each pick as display text, a tab, this '$'-joined value and a
            // newline. The page returns the value followed by ';'.
            string value = uid + "$tianji$tianji名$信息部$8001$tianji@helpdesk.local$";
            b.Post("helpdesk/PopupN.aspx", new Dictionary<string, string> { { "BhMover1$right", "tianji名\t" + value + "\n" }, { "Add", "确定" } });
            Assert.Contains("parent.SetOpValue('" + value + ";')", b.Html);
            string quoted = Db.User("o'neil", null) + "$o'neil$o'neil名$信息部$8001$o'neil@helpdesk.local$";
            b.Post("helpdesk/PopupN.aspx", new Dictionary<string, string> { { "BhMover1$right", "o'neil名\t" + quoted + "\n" }, { "Add", "确定" } });
            Assert.Contains("parent.SetOpValue('" + quoted.Replace("'", "\\u0027") + ";')", b.Html);

            // the department list is cached by the site: pick the seeded one
            b.Get("helpdesk/Pop/Pop_Users.aspx");
            Assert.Contains("人事一", b.Html);
            // A postback from ddl_dept lists only that department's users.
            b.Post("helpdesk/Pop/Pop_Users.aspx", new Dictionary<string, string> { { "__EVENTTARGET", "ddl_dept" }, { "ddl_dept", "信息部" } });
            Assert.Contains("tianji名", b.Html);
            Assert.DoesNotContain("人事一", b.Html);
        }

        [Fact]
        public void UserCard_ShowsTheUser()
        {
            int uid = Db.User("tianji", null);
            Browser b = new Browser();
            // The card shows the display name in an input and a default avatar image.
            b.Get("helpdesk/user.aspx?id=" + uid);
            Assert.Contains("value=\"tianji名\"", b.Html);
            Assert.Contains("../admin/images/avtor.jpg", b.Html);
        }

        [Fact]
        public void Upload_SavesAllowedFilesAndRefusesOthers()
        {
            Browser b = new Browser();
            b.Get("SimlpeUploadFile.aspx");
            b.PostFile("SimlpeUploadFile.aspx", new Dictionary<string, string> { { "TextBox1", "说明书" }, { "Button1", "上传" } }, "f", "manual.txt", System.Text.Encoding.UTF8.GetBytes("hello"));
            System.Text.RegularExpressions.Match m = System.Text.RegularExpressions.Regex.Match(b.Html, @"href=\\""(/uploads/[^\\]+\.txt)\\""\\u003e说明书");
            Assert.True(m.Success, b.Html);
            Assert.Equal("hello", File.ReadAllText(Path.Combine(Site.WebRoot, m.Groups[1].Value.TrimStart('/'))));
            b.Get("SimlpeUploadFile.aspx");
            // An .exe upload is refused with an alert naming the extension.
            b.PostFile("SimlpeUploadFile.aspx", new Dictionary<string, string> { { "TextBox1", "" }, { "Button1", "上传" } }, "f", "tool.exe", new byte[] { 1 });
            Assert.Contains("alert('禁止上传.exe类型的文件')", b.Html);
        }

        [Fact]
        public void TimerAndLogs_StoreHoursAndShowTheTicketsLog()
        {
            int id = TianjisTicket();
            Browser b = Browser.As("admin", "admin888");
            // t=init sets the ticket's start time and adds a follow-up reply. t=stop right after
            // gives 0 hours, and t=save writes v as the hours, here 2.5.
            b.Get("helpdesk/ajax/ajax_count.aspx?t=init&id=" + id);
            Assert.NotNull(Db.Scalar("select starttime from helpdesk_lists where id=@p0", id));
            Assert.Equal("管理员跟进了此问题", Db.Scalar("select contents from helplist_reply where ticketid=@p0", id));
            b.Get("helpdesk/ajax/ajax_count.aspx?t=stop&id=" + id);
            Assert.Equal(0.0, Convert.ToDouble(Db.Scalar("select hour from helpdesk_lists where id=@p0", id)));
            b.Get("helpdesk/ajax/ajax_count.aspx?t=save&id=" + id + "&v=2.5");
            Assert.Equal(2.5, Convert.ToDouble(Db.Scalar("select hour from helpdesk_lists where id=@p0", id)));

            // The ids list includes a non-numeric entry "x", and the log of the real id is still
            // returned.
            b.Get("ajax/tickets_logs.aspx?t=logs&ids=" + id + ",x");
            Assert.Contains("建立新的Ticket", b.Html);
        }

        [Fact]
        public void Intro_IsSavedForTheNewTicketPage()
        {
            // The intro file is deleted in finally so that later runs start without it.
            string file = Path.Combine(Site.WebRoot, "app_data", "ticket_intro.txt");
            try
            {
                Browser b = new Browser();
                // The text is URL-encoded before posting, and the file is expected to hold the
                // plain text.
                b.Post("helpdesk/ajax/update_intro.aspx", new Dictionary<string, string> { { "t", "ticket" }, { "txt", HttpUtility.UrlEncode("请先重启电脑") } });
                Assert.Equal("请先重启电脑", File.ReadAllText(file));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Fact]
        public void NewTicket_TheTitleValidatorRefusesAnEmptyTitle()
        {
            Site.Run(() =>
            {
                Site.Request("helpdesk/ticket_new.aspx", "", Db.User("wangwu", null));
                helpdesk.helpdesk.Ticket_New p = Site.Page<helpdesk.helpdesk.Ticket_New>();
                // The validator comes from the page markup. The page's title box is added to the
                // validator's naming container so the validator can find the control it checks. An
                // empty title fails and a filled one passes.
                RequiredFieldValidator v = (RequiredFieldValidator)Site.Markup(p, "helpdesk/ticket_new.aspx", "RequiredFieldValidator1");
                v.NamingContainer.Controls.Add(Text(p, "txt_title"));
                v.Validate();
                Assert.False(v.IsValid);
                Text(p, "txt_title").Text = "打印机坏了";
                v.Validate();
                Assert.True(v.IsValid);
            });
        }
    }
}
