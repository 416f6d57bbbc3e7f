/*
 * Exercises the helpdesk dashboard pages against the database: the supporter ticket list with its
 * filters, search and strict visibility mode, the batch actions on selected tickets, the
 * assignment, favourite and unsatisfied-rating lists, and the navigation counters. Most tests
 * build a page for a given user id, fill in the controls it needs, run Page_Load, then call
 * private event handlers by name and check the affected rows with SQL. Selected rows reach the
 * handlers through the posted hf_ids form field as a comma-separated id list. The strict-mode test
 * switches a config setting off and puts it back in a finally block, so the other tests run with
 * it at 1.
 */
using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Xunit;

namespace HelpdeskTests
{
    public class DashboardTests
    {
        /// <summary>
        /// Reads a member of a page or control by name through TicketTests.Field, giving access to
        /// controls that have no typed accessor here.
        /// </summary>
        private static object F(object o, string name) { return TicketTests.Field(o, name); }

        /// <summary>The supporter's list page as the user, with the query and the posted form.</summary>
        private static helpdesk.helpdesk.Dashboard_My List(int uid, string query, string form = null)
        {
            Site.Request("helpdesk/dashboard_my.aspx", query, uid, form);
            helpdesk.helpdesk.Dashboard_My p = Site.Page<helpdesk.helpdesk.Dashboard_My>("~/helpdesk/dashboard.Master");
            // Each filter list gets a blank first item with AppendDataBoundItems set, so binding
            // during Page_Load adds its items after the blank one instead of replacing it.
            foreach (string ddl in new[] { "ddl_status", "ddl_priority", "ddl_cat1id" })
            {
                ((DropDownList)F(p, ddl)).AppendDataBoundItems = true;
                ((DropDownList)F(p, ddl)).Items.Add(new ListItem("", ""));
            }
            // The open/closed filter is filled by hand with blank, 0 and 1; the ticket-number
            // search below selects 0 from it.
            DropDownList isclose = (DropDownList)F(p, "ddl_isclose");
            isclose.Items.Add(new ListItem("", ""));
            isclose.Items.Add(new ListItem("0", "0"));
            isclose.Items.Add(new ListItem("1", "1"));
            ListView lv = (ListView)F(p, "lv_lists");
            // The list needs both templates before it can bind; the flag tells the layout template
            // from the item template.
            lv.LayoutTemplate = new Site.Template(true);
            lv.ItemTemplate = new Site.Template(false);
            // Page_Load runs only after the dropdowns and templates are in place.
            Site.Call(p, "Page_Load", null, EventArgs.Empty);
            return p;
        }

        /// <summary>
        /// Rebinds the list, so filter values set after Page_Load take effect, and returns the
        /// shown ids sorted ascending, so array assertions do not depend on the page's sort order.
        /// </summary>
        private static int[] Shown(helpdesk.helpdesk.Dashboard_My p)
        {
            p.Bind();
            return Site.Ids((ListView)F(p, "lv_lists")).OrderBy(x => x).ToArray();
        }

        private static int Ticket(string title) { return Convert.ToInt32(Db.Scalar("select max(id) from helpdesk_lists where title=@p0", title)); }

        [Fact]
        public void DashboardPages_AnswerTheExpiryRedirect()
        {
            // Each dashboard page, requested by a logged-in user, must answer with the same
            // redirect Location.
            Browser b = Browser.As("admin", "admin888");
            foreach (string page in new[] { "dashboard_my.aspx", "dashboard_assign.aspx", "dashboard_myfav.aspx", "dashboard_unsatisfy.aspx" })
            {
                b.Get("helpdesk/" + page);
                Assert.Equal("http://www.vendor.example/", b.Location);
            }
        }

        [Fact]
        public void SupporterList_FiltersSearchAndStrictMode()
        {
            Site.Run(() =>
            {
                int user = Db.User("dashu", null), support = Db.User("dashs", "supporter");
                int a = TicketTests.NewTicket(user, "看板甲"), b = TicketTests.NewTicket(user, "看板乙");
                // Ticket b is closed and ticket a gets a reply from the supporter, so the filters
                // can tell them apart: solved must yield exactly a, closed must include b,
                // unclosed must leave b out.
                Db.Scalar("update helpdesk_lists set isclose=1 where id=@p0", b);
                Db.Scalar("insert into helplist_reply(ticketid,contents,replyuserid) values(@p0,'x',@p1)", a, support);

                // Contains is used where other rows may also match; Equal where the filter must
                // leave exactly one ticket.
                Assert.Contains(a, Shown(List(support, "")));
                Assert.Equal(new[] { a }, Shown(List(support, "status=solved")));
                Assert.Contains(b, Shown(List(support, "status=closed")));
                Assert.DoesNotContain(b, Shown(List(support, "status=unclosed")));

                helpdesk.helpdesk.Dashboard_My p = List(support, "");
                ((TextBox)F(p, "txt_key")).Text = "看板乙";
                // The keyword is set on a fresh page after Page_Load, and Shown's rebind applies
                // it, finding only b by its title.
                Assert.Equal(new[] { b }, Shown(p));
                p = List(support, "");
                ((TextBox)F(p, "txt_tickid")).Text = a.ToString();
                ((DropDownList)F(p, "ddl_isclose")).SelectedValue = "0";
                // Ticket-number search combined with open filter 0 must return only the open
                // ticket a.
                Assert.Equal(new[] { a }, Shown(p));

                // strict: a supporter sees only the categories he is responsible for, and what is assigned to him
                Helper.UpdateWebconfig("isallsupportcanviewticket", "0");
                // Reloaded right after the write, so the pages built below see strict mode.
                Site.ReloadConfig();
                try
                {
                    // With nothing assigned to him, the supporter's list is empty in strict mode.
                    Assert.Empty(Shown(List(support, "")));
                    // Assigning a to the supporter is enough to bring it back into his list.
                    Db.Scalar("insert into helpdesk_assigntome(tid,touid,fromusername) values(@p0,@p1,'管理员')", a, support);
                    p = List(support, "");
                    ((TextBox)F(p, "txt_tickid")).Text = a.ToString();
                    Assert.Equal(new[] { a }, Shown(p));
                    // User 1 still sees a, so strict mode here narrows only the supporter's view.
                    Assert.Contains(a, Shown(List(1, "")));
                    // a batch action reaches only the tickets he sees
                    p = List(support, "", "hf_ids=" + a + "," + b);
                    ((LinkButton)F(p, "lb_priority_low")).CommandArgument = "low";
                    Act(p, "lb_priority_click", "lb_priority_low");
                    // Both a and b were posted, yet only a changes to low; b keeps the high
                    // priority its row already had.
                    Assert.Equal("low", Db.Scalar("select priority from helpdesk_lists where id=@p0", a));
                    Assert.Equal("high", Db.Scalar("select priority from helpdesk_lists where id=@p0", b));
                }
                finally
                {
                    // Restored in finally so a failing assertion does not leave strict mode on for
                    // the other tests.
                    Helper.UpdateWebconfig("isallsupportcanviewticket", "1");
                    Site.ReloadConfig();
                }
            });
            Db.WaitForSite();
        }

        /// <summary>
        /// Runs a handler as if the named button had been clicked: the button is added to the page
        /// and passed as sender, so a handler reading the sender's CommandArgument gets the value
        /// the test set on it.
        /// </summary>
        private static void Act(helpdesk.helpdesk.Dashboard_My p, string handler, string button)
        {
            LinkButton b = (LinkButton)F(p, button);
            p.Controls.Add(b);
            Site.Call(p, handler, b, EventArgs.Empty);
        }

        [Fact]
        public void BatchActions_ChangeTheSelectedTicketsAndNothingWhenNoneIsSelected()
        {
            Site.Run(() =>
            {
                int user = Db.User("dashu", null);
                int a = TicketTests.NewTicket(user, "批量甲"), b = TicketTests.NewTicket(user, "批量乙");
                // Both tickets are selected at once through hf_ids.
                string form = "hf_ids=" + a + "," + b;
                // A new page is built for each action, each with the same posted selection.
                helpdesk.helpdesk.Dashboard_My p = List(1, "", form);
                ((LinkButton)F(p, "lb_close")).CommandArgument = "close";
                Act(p, "btnopenclose_Click", "lb_close");
                // Closing must mark both rows closed and record the closer's name on each.
                Assert.Equal(2, Convert.ToInt32(Db.Scalar("select count(*) from helpdesk_lists where id in (@p0,@p1) and isclose=1 and closeby='管理员'", a, b)));
                p = List(1, "", form);
                ((LinkButton)F(p, "lbl_open")).CommandArgument = "open";
                Act(p, "btnopenclose_Click", "lbl_open");
                Assert.Equal(0, Convert.ToInt32(Db.Scalar("select count(*) from helpdesk_lists where id in (@p0,@p1) and isclose=1", a, b)));
                p = List(1, "", form);
                ((LinkButton)F(p, "lb_process_pending")).CommandArgument = "pending";
                Act(p, "lb_process_click", "lb_process_pending");
                p = List(1, "", form);
                ((LinkButton)F(p, "lb_priority_low")).CommandArgument = "low";
                Act(p, "lb_priority_click", "lb_priority_low");
                // Pending status and low priority are checked together after both actions have
                // run.
                Assert.Equal(2, Convert.ToInt32(Db.Scalar("select count(*) from helpdesk_lists where id in (@p0,@p1) and status='pending' and priority='low'", a, b)));
                p = List(1, "", form);
                Act(p, "btn_favourite_click", "lb_favourite");
                Assert.Equal(2, Convert.ToInt32(Db.Scalar("select count(*) from helpdesk_favourite where uid=1 and tid in (@p0,@p1)", a, b)));
                p = List(1, "", "hf_ids=" + a);
                Act(p, "lb_solved_close_Click", "lb_solved_close");
                // Solved-and-close sets both the status and the closed flag on the one selected
                // ticket.
                Assert.Equal(1, Convert.ToInt32(Db.Scalar("select count(*) from helpdesk_lists where id=@p0 and status='solved' and isclose=1", a)));

                // There is no assertion in this loop, so it passes as long as no handler throws
                // when hf_ids posts an empty selection.
                foreach (string[] h in new[] { new[] { "btnopenclose_Click", "lb_close" }, new[] { "lb_solved_close_Click", "lb_solved_close" }, new[] { "lb_process_click", "lb_process_solved" },
                    new[] { "lb_priority_click", "lb_priority_high" }, new[] { "btn_favourite_click", "lb_favourite" }, new[] { "btndelete_Click", "lb_del" } })
                {
                    Act(List(1, "", "hf_ids="), h[0], h[1]);
                }

                p = List(1, "", "hf_ids=" + b);
                Act(p, "btndelete_Click", "lb_del");
                // Deleting removes b's row entirely.
                Assert.Null(Db.Scalar("select id from helpdesk_lists where id=@p0", b));
            });
        }

        /// <summary>
        /// Builds the assignment page like List but without filter dropdowns; the types query value
        /// chooses between the assigned-to-me and the I-assigned list.
        /// </summary>
        private static helpdesk.helpdesk.Dashboard_assign Assign(int uid, string query, string form = null)
        {
            Site.Request("helpdesk/dashboard_assign.aspx", query, uid, form);
            helpdesk.helpdesk.Dashboard_assign p = Site.Page<helpdesk.helpdesk.Dashboard_assign>("~/helpdesk/dashboard.Master");
            ListView lv = (ListView)F(p, "lv_lists");
            lv.LayoutTemplate = new Site.Template(true);
            lv.ItemTemplate = new Site.Template(false);
            Site.Call(p, "Page_Load", null, EventArgs.Empty);
            return p;
        }

        [Fact]
        public void Assignments_ListMarkReadUnreadAndDelete()
        {
            Site.Run(() =>
            {
                int user = Db.User("dashu", null), support = Db.User("dashas", "supporter");
                int t = TicketTests.NewTicket(user, "分配的问题");
                // scope_identity returns the new assignment row id, and the lists below are
                // checked against these ids rather than the ticket id.
                int toMe = Convert.ToInt32(Db.Scalar("insert into helpdesk_assigntome(tid,touid,fromusername,isread) values(@p0,@p1,'管理员',0) select scope_identity()", t, support));
                int byMe = Convert.ToInt32(Db.Scalar("insert into helpdesk_iassign(tid,fromuid,tousername,isread) values(@p0,@p1,'张三',0) select scope_identity()", t, support));

                helpdesk.helpdesk.Dashboard_assign p = Assign(support, "types=assignme");
                p.Bind();
                Assert.Equal(new[] { toMe }, Site.Ids((ListView)F(p, "lv_lists")));
                p = Assign(support, "types=iassign");
                p.Bind();
                Assert.Equal(new[] { byMe }, Site.Ids((ListView)F(p, "lv_lists")));

                p = Assign(support, "types=assignme", "hf_ids=" + toMe);
                // The handler takes read or unread from the sender's CommandArgument; isread goes
                // to 1 and then back to 0.
                Site.Call(p, "btnreadunread_Click", new LinkButton { CommandArgument = "read" }, EventArgs.Empty);
                Assert.Equal(1, Convert.ToInt32(Db.Scalar("select isread from helpdesk_assigntome where id=@p0", toMe)));
                p = Assign(support, "types=assignme", "hf_ids=" + toMe);
                Site.Call(p, "btnreadunread_Click", new LinkButton { CommandArgument = "unread" }, EventArgs.Empty);
                Assert.Equal(0, Convert.ToInt32(Db.Scalar("select isread from helpdesk_assigntome where id=@p0", toMe)));
                p = Assign(support, "types=iassign", "hf_ids=" + byMe);
                // Delete is called with a null sender, so it must work from the posted hf_ids
                // alone.
                Site.Call(p, "btndelete_Click", null, EventArgs.Empty);
                Assert.Null(Db.Scalar("select id from helpdesk_iassign where id=@p0", byMe));

                // another supporter's assignment stays as it is
                int toOther = Convert.ToInt32(Db.Scalar("insert into helpdesk_assigntome(tid,touid,fromusername,isread) values(@p0,1,'张三',0) select scope_identity()", t));
                // The supporter selects an assignment made to user 1; neither read nor delete may
                // change it.
                p = Assign(support, "types=assignme", "hf_ids=" + toOther);
                Site.Call(p, "btnreadunread_Click", new LinkButton { CommandArgument = "read" }, EventArgs.Empty);
                Site.Call(p, "btndelete_Click", null, EventArgs.Empty);
                // Reading isread from the row checks that it stayed 0 and that the row still
                // exists.
                Assert.Equal(0, Convert.ToInt32(Db.Row("select isread from helpdesk_assigntome where id=@p0", toOther)["isread"]));
            });
        }

        [Fact]
        public void FavouritesAndUnsatisfiedRatings_AreListedAndProcessed()
        {
            Site.Run(() =>
            {
                int user = Db.User("dashu", null), support = Db.User("dashf", "supporter");
                int t = TicketTests.NewTicket(user, "收藏的问题");
                Db.Scalar("insert into helpdesk_favourite(uid,tid,favtitle,subname) values(@p0,@p1,'收藏的问题','dashu名')", support, t);
                Site.Request("helpdesk/dashboard_myfav.aspx", "", support);
                helpdesk.helpdesk.Dashboard_myfav fav = Site.Page<helpdesk.helpdesk.Dashboard_myfav>();
                // The favourites query is the SqlDataSource declared in the page markup; its
                // Selecting handler is attached by hand so the page's sds_Selecting runs during
                // the select.
                SqlDataSource sds = (SqlDataSource)Site.Markup(fav, "helpdesk/dashboard_myfav.aspx", "sds");
                sds.Selecting += (s, e) => Site.Call(fav, "sds_Selecting", s, e);
                DataView rows = (DataView)sds.Select(DataSourceSelectArguments.Empty);
                Assert.Equal(new[] { "收藏的问题" }, rows.Cast<DataRowView>().Select(r => r["favtitle"].ToString()).ToArray());

                // Two ratings for the ticket: an unprocessed score of 1 with a note, and a
                // processed score of 5 without one; only the first matches status 0 and the
                // keyword.
                int bad = Convert.ToInt32(Db.Scalar("insert into Helpdesk_PointList(tid,uid,username,supportuser,totalpoint,totaltext,note,isprocess) values(@p0,@p1,'dashu','管理员',1,'非常不满意','很慢',0) select scope_identity()", t, user));
                Db.Scalar("insert into Helpdesk_PointList(tid,uid,username,supportuser,totalpoint,totaltext,note,isprocess) values(@p0,@p1,'dashu','管理员',5,'非常满意','',1)", t, user);
                Site.Request("helpdesk/dashboard_unsatisfy.aspx", "", support);
                helpdesk.helpdesk.Dashboard_unsatisfy un = Site.Page<helpdesk.helpdesk.Dashboard_unsatisfy>();
                DropDownList status = (DropDownList)F(un, "ddl_givestatus");
                status.Items.Add(new ListItem("", ""));
                status.Items.Add(new ListItem("0", "0"));
                status.Items.Add(new ListItem("1", "1"));
                // The filter controls are added to the page so the data source's control
                // parameters can find them.
                un.Controls.Add(status);
                un.Controls.Add((TextBox)F(un, "txt_key"));
                SqlDataSource list = (SqlDataSource)Site.Markup(un, "helpdesk/dashboard_unsatisfy.aspx", "SqlDataSource1");
                status.SelectedValue = "0";
                ((TextBox)F(un, "txt_key")).Text = "很慢";
                Assert.Equal(new[] { bad }, ((DataView)list.Select(DataSourceSelectArguments.Empty)).Cast<DataRowView>().Select(r => Convert.ToInt32(r["id"])).ToArray());
                // Processing is a row command named isprocess with the rating id as argument; it
                // sets isprocess to 1, after which the same filters return no rows.
                Site.Call(un, "gv_list_RowCommand", null, new GridViewCommandEventArgs(null, new CommandEventArgs("isprocess", bad)));
                Assert.Equal(1, Convert.ToInt32(Db.Scalar("select isprocess from Helpdesk_PointList where id=@p0", bad)));
                Assert.Empty((DataView)list.Select(DataSourceSelectArguments.Empty));
            });
        }

        [Fact]
        public void Counters_MatchTheTickets()
        {
            Site.Run(() =>
            {
                // The counters are absolute numbers, so every table they read is emptied first.
                Db.Scalar("delete from helpdesk_lists delete from helpdesk_assigntome delete from helpdesk_iassign delete from helpdesk_favourite delete from Helpdesk_PointList delete from helplist_reply");
                int user = Db.User("dashu", null), support = Db.User("dashs", "supporter");
                int a = TicketTests.NewTicket(user, "计数甲"), b = TicketTests.NewTicket(user, "计数乙");
                // Closing b and giving a a supporter reply, an assignment, a favourite and an
                // unprocessed rating yields the counts checked below.
                Db.Scalar("update helpdesk_lists set isclose=1 where id=@p0", b);
                Db.Scalar("insert into helplist_reply(ticketid,contents,replyuserid) values(@p0,'x',@p1)", a, support);
                Db.Scalar("insert into helpdesk_assigntome(tid,touid,fromusername,isread) values(@p0,@p1,'管理员',0)", a, support);
                Db.Scalar("insert into helpdesk_favourite(uid,tid,favtitle) values(@p0,@p1,'x')", support, a);
                Db.Scalar("insert into Helpdesk_PointList(tid,totalpoint,isprocess) values(@p0,1,0)", a);

                Site.Request("helpdesk/dashboard_my.aspx", "", support);
                Page host = Site.Page<Page>();
                // The navigation control is built in code, filled, added to a page and run through
                // Page_Init, which sets its counters.
                helpdesk.helpdesk.DashboardNav nav = new helpdesk.helpdesk.DashboardNav();
                Site.Fill(nav, typeof(UserControl));
                host.Controls.Add(nav);
                Site.Call(nav, "Page_Init", null, EventArgs.Empty);
                Func<string, string> label = n => ((Label)F(nav, n)).Text;
                // Worked counts: 2 tickets in total, a counted as solved through the reply, and a
                // and b split one each into unclosed and closed.
                Assert.Equal("2", label("hl_total"));
                Assert.Equal("1", label("hl_solved"));
                Assert.Equal("0", label("hl_unsolved"));
                Assert.Equal("1", label("hl_assigntome"));
                // This label starts with the count and is followed by image markup, so only its
                // start is compared.
                Assert.StartsWith("1<img", label("hl_assignme"));
                Assert.Equal("0", label("hl_iassign"));
                Assert.Equal("1", label("hl_closed"));
                Assert.Equal("1", label("hl_unclosed"));
                Assert.Equal("1", label("hf_myfav"));
                // One favourite and one unprocessed rating give 1 each.
                Assert.Equal("1", label("lbl_unsat"));
            });
        }
    }
}
