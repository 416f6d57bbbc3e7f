/*
 * Drives the admin pages in process. Most tests build a page for a request with Admin, set its
 * controls through reflection helpers, invoke handlers with Site.Call, then check the database,
 * config files or rendered output. Tests that change settings files or wipe data save the files
 * first and restore them, and the database through Db.Install, in finally blocks so later tests
 * start from the same state. Grid rebinds a page's GridView from its markup so row edits can be
 * made before a handler reads them.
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
    public class AdminJobTests
    {
        /// <summary>
        /// Reads a page field by name through TicketTests.Field; T casts the result to a TextBox.
        /// </summary>
        private static object F(object o, string name) { return TicketTests.Field(o, name); }
        private static TextBox T(object o, string name) { return (TextBox)F(o, name); }

        /// <summary>
        /// Requests admin/page with the given query and optional form body, passing 1 as the third
        /// argument, and returns the page instance Site builds for that request.
        /// </summary>
        internal static T Admin<T>(string page, string query = "", string form = null) where T : Page, new()
        {
            Site.Request("admin/" + page, query, 1, form);
            return Site.Page<T>();
        }

        /// <summary>The page's GridView with its data source, parsed from its markup and bound.</summary>
        private static GridView Grid(Page p, string file)
        {
            SqlDataSource sds = (SqlDataSource)Site.Markup(p, file, "SqlDataSource1");
            GridView g = (GridView)Site.Markup(p, file, "GridView1");
            // DataSourceID is cleared because data-bound controls throw when both DataSourceID and
            // DataSource are set; the rows are then bound straight from the parsed SqlDataSource.
            g.DataSourceID = "";
            g.DataSource = sds.Select(DataSourceSelectArguments.Empty);
            // Puts the bound grid into the page's GridView1 field, so handlers that loop over its
            // rows see the test's edits.
            Site.Set(p, "GridView1", g);
            g.DataBind();
            return g;
        }

        [Fact]
        public void AdminPages_AnswerTheExpiryRedirect()
        {
            // Every listed admin page, opened with an admin login, must answer with the same
            // redirect location.
            Browser b = Browser.As("admin", "admin888");
            foreach (string page in new[] { "Category1", "Category2", "Category3", "CategoryTable", "Users_Dept", "Users_Dept_Reset", "Users_EditUser", "EditUser_batch", "Userlists",
                "User_Export_Data", "Dept_User", "Upload", "Upload2", "Config_Email", "Config_Email_EWS", "DB_Tool", "Setting_Tool1", "DB_Mgr", "File_Mgr", "File_Edit", "About_Intro", "ImportData", "Imports_Excel_Users",
                "Imports_AD_Users", "Imports_AD_Users2", "Imports_AD_Dept", "Users_Imports_AD_Dept" })
            {
                b.Get("admin/" + page + ".aspx");
                Assert.Equal("http://www.product-site.example/", b.Location);
            }
        }

        [Fact]
        public void Categories_ThreeLevelsWithResponsibleUsersOrderDeleteAndTable()
        {
            Site.Run(() =>
            {
                Helpdesk.Admin.Category1 c1 = Admin<Helpdesk.Admin.Category1>("Category1.aspx");
                T(c1, "txt_catname").Text = "网络";
                T(c1, "txt_orderid").Text = "2";
                Site.Call(c1, "btn_add_Click", null, EventArgs.Empty);
                // max(id) picks the row just added even if earlier runs left categories with the
                // same name.
                int top = Convert.ToInt32(Db.Scalar("select max(id) from helphesk_categories where catname='网络' and parentid=0"));

                int uid = Db.User("netadmin", "supporter");
                Helpdesk.Admin.Category2 c2 = Admin<Helpdesk.Admin.Category2>("Category2.aspx");
                // Page_Load is called explicitly so the parent dropdown is filled before a value
                // is selected.
                Site.Call(c2, "Page_Load", null, EventArgs.Empty);
                ((DropDownList)F(c2, "ddl_parentcategory")).SelectedValue = top.ToString();
                T(c2, "txt_catname").Text = "无线";
                // Gives one known user and one unknown name; only the known one is kept, in both
                // uids and usernames, each list wrapped in semicolons as ;value;.
                T(c2, "txt_usernames").Text = "netadmin;nobody;";
                Site.Call(c2, "btn_add_Click", null, EventArgs.Empty);
                DataRow mid = Db.Row("select * from helphesk_categories where catname='无线' and parentid=@p0", top);
                Assert.Equal(";" + uid + ";", mid["uids"]);
                Assert.Equal(";netadmin;", mid["usernames"]);
                // Depth counts from 0 at the top, so a second-level category has depth 1 and a
                // third-level one has depth 2.
                Assert.Equal(1, Convert.ToInt32(mid["depth"]));

                Helpdesk.Admin.Category3 c3 = Admin<Helpdesk.Admin.Category3>("Category3.aspx");
                Site.Call(c3, "Page_Load", null, EventArgs.Empty);
                ((DropDownList)F(c3, "ddl_parentcategory")).SelectedValue = top.ToString();
                // Changing the top category refills the second-level choices that the third-level
                // add needs.
                Site.Call(c3, "ddl_parentcategory_SelectedIndexChanged", null, EventArgs.Empty);
                T(c3, "txt_catname").Text = "连不上";
                Site.Call(c3, "btn_add_Click", null, EventArgs.Empty);
                Assert.Equal(2, Convert.ToInt32(Db.Scalar("select depth from helphesk_categories where catname='连不上' and parentid=@p0", mid["id"])));
                // a top category without a second level takes no third
                int empty = Convert.ToInt32(Db.Scalar("insert into helphesk_categories(catname,parentid,orderid,depth) values(N'空类',0,0,0) select scope_identity()"));
                c3 = Admin<Helpdesk.Admin.Category3>("Category3.aspx");
                Site.Call(c3, "Page_Load", null, EventArgs.Empty);
                ((DropDownList)F(c3, "ddl_parentcategory")).SelectedValue = empty.ToString();
                Site.Call(c3, "ddl_parentcategory_SelectedIndexChanged", null, EventArgs.Empty);
                T(c3, "txt_catname").Text = "无处可放";
                Site.Call(c3, "btn_add_Click", null, EventArgs.Empty);
                // No row may exist, because the top category inserted just above has no second
                // level to attach to.
                Assert.Null(Db.Scalar("select id from helphesk_categories where catname=N'无处可放'"));
                Db.Scalar("delete from helphesk_categories where id=@p0", empty);

                c1 = Admin<Helpdesk.Admin.Category1>("Category1.aspx");
                GridView g = Grid(c1, "admin/Category1.aspx");
                // Finds the grid row for the new category by its hidden id and edits its order box
                // before the order handler reads the grid.
                GridViewRow row = g.Rows.Cast<GridViewRow>().Single(r => ((HiddenField)r.FindControl("hf_id")).Value == top.ToString());
                ((TextBox)row.FindControl("txt_orderid")).Text = "9";
                Site.Call(c1, "lb_update_order_Click", null, EventArgs.Empty);
                Assert.Equal(9, Convert.ToInt32(Db.Scalar("select orderid from helphesk_categories where id=@p0", top)));

                Helpdesk.Admin.CategoryTable table = Admin<Helpdesk.Admin.CategoryTable>("CategoryTable.aspx");
                // The only category added under the top one comes back first from GetCat.
                Assert.Equal("无线", table.GetCat(top).Tables[0].Rows[0]["catname"]);

                // The hf_ids form value names the ids to delete, here just the top category.
                c1 = Admin<Helpdesk.Admin.Category1>("Category1.aspx", "", "hf_ids=" + top);
                Site.Call(c1, "lb_delete_Click", null, EventArgs.Empty);
                Assert.Null(Db.Scalar("select id from helphesk_categories where id=@p0", top));
            });
        }

        [Fact]
        public void Departments_AddOrderDeleteAndRebuild()
        {
            Site.Run(() =>
            {
                Vote.Admin.Users_Dept d = Admin<Vote.Admin.Users_Dept>("Users_Dept.aspx");
                T(d, "txt_catname").Text = "财务部";
                T(d, "txt_orderid").Text = "3";
                Site.Call(d, "btn_add_Click", null, EventArgs.Empty);
                // max(id) again picks this run's row.
                int id = Convert.ToInt32(Db.Scalar("select max(id) from users_dept where catname='财务部'"));
                d = Admin<Vote.Admin.Users_Dept>("Users_Dept.aspx");
                GridView g = Grid(d, "admin/Users_Dept.aspx");
                ((TextBox)g.Rows.Cast<GridViewRow>().Single(r => ((HiddenField)r.FindControl("hf_id")).Value == id.ToString()).FindControl("txt_orderid")).Text = "7";
                Site.Call(d, "lb_update_order_Click", null, EventArgs.Empty);
                Assert.Equal(7, Convert.ToInt32(Db.Scalar("select orderid from users_dept where id=@p0", id)));
                d = Admin<Vote.Admin.Users_Dept>("Users_Dept.aspx", "", "hf_ids=" + id);
                Site.Call(d, "lb_delete_Click", null, EventArgs.Empty);
                Assert.Null(Db.Scalar("select id from users_dept where id=@p0", id));

                // Gives the admin account a department name that the rebuild must turn into a
                // users_dept row.
                Db.Scalar("update users_users set department='工程部' where username='admin'");
                Site.Call(Admin<Dotnet.Admin.Users_Dept_Reset>("Users_Dept_Reset.aspx"), "Button1_Click", null, EventArgs.Empty);
                Assert.Contains("工程部", Db.Table("select catname from users_dept").Rows.Cast<DataRow>().Select(r => r[0].ToString()));
                // Users without a department must not produce an empty department name.
                Assert.DoesNotContain("", Db.Table("select catname from users_dept").Rows.Cast<DataRow>().Select(r => r[0].ToString()));
            });
            // After the table is emptied, the rebuild page is posted through a fresh Browser
            // outside Site.Run, and it must still report success and recreate the department.
            Db.Scalar("delete from users_dept");
            Browser b = new Browser();
            b.Get("admin/Reset_Dept.aspx");
            b.Post("admin/Reset_Dept.aspx", new Dictionary<string, string> { { "Button1", "重建" } });
            Assert.Contains("alert('操作成功')", b.Html);
            Assert.Contains("工程部", Db.Table("select catname from users_dept").Rows.Cast<DataRow>().Select(r => r[0].ToString()));
        }

        [Fact]
        public void Users_AddEditBatchDeleteListExportAndDirectory()
        {
            Site.Run(() =>
            {
                Dotnet.Admin.Users_EditUser u = Admin<Dotnet.Admin.Users_EditUser>("Users_EditUser.aspx");
                foreach (string s in new[] { "", "男", "女" }) ((DropDownList)F(u, "sex")).Items.Add(s);
                T(u, "username").Text = "liming";
                T(u, "password").Text = "pw9";
                T(u, "displayname").Text = "黎明";
                T(u, "department").Text = "市场部";
                T(u, "office").Text = "301";
                T(u, "title").Text = "经理";
                Site.Call(u, "add_Click", null, EventArgs.Empty);
                int uid = Convert.ToInt32(Db.Scalar("select uid from users_users where username='liming'"));
                // The stored password is the Helper.Encrypt form, not the typed text.
                Assert.Equal(Helper.Encrypt("pw9"), Db.Scalar("select password from users_users where uid=@p0", uid));
                // A second add with the same username is refused, leaving one row.
                Site.Call(u, "add_Click", null, EventArgs.Empty);
                Assert.Equal(1, Convert.ToInt32(Db.Scalar("select count(*) from users_users where username='liming'")));

                u = Admin<Dotnet.Admin.Users_EditUser>("Users_EditUser.aspx", "id=" + uid);
                foreach (string s in new[] { "", "男", "女" }) ((DropDownList)F(u, "sex")).Items.Add(s);
                // Loading with an id fills the form from the stored row, which the next assertion
                // checks.
                Site.Call(u, "Page_Load", null, EventArgs.Empty);
                Assert.Equal("黎明", T(u, "displayname").Text);
                T(u, "tel").Text = "8888";
                ((CheckBox)F(u, "ismgr")).Checked = true;
                Site.Call(u, "update_Click", null, EventArgs.Empty);
                DataRow r = Db.Row("select * from users_users where uid=@p0", uid);
                Assert.Equal("8888", r["tel"]);
                // The password stays as it was after an edit that set no new one.
                Assert.Equal(Helper.Encrypt("pw9"), r["password"]);

                // A department with an ampersand checks the batch page's encoding; it is deleted
                // right after Page_Load, once the list has been built.
                Db.Scalar("insert into users_dept(catname,orderid) values(N'研发&测试',99)");
                Vote.Admin.EditUser_batch batch = Admin<Vote.Admin.EditUser_batch>("EditUser_batch.aspx", "uids=" + uid + ",1");
                Site.Call(batch, "Page_Load", null, EventArgs.Empty);
                Db.Scalar("delete from users_dept where catname=N'研发&测试'");
                // Both the rel attribute and the text show & encoded as &amp;.
                Assert.Contains("<a href=# rel=\"研发&amp;测试\">研发&amp;测试</a>", ((Literal)F(batch, "lt_dept")).Text);
                T(batch, "office").Text = "501";
                Site.Call(batch, "update_Click", null, EventArgs.Empty);
                // The uids query names the new user and uid 1, so both rows must get the new
                // office.
                Assert.Equal(2, Convert.ToInt32(Db.Scalar("select count(*) from users_users where office='501' and uid in (1,@p0)", uid)));

                Appform.Admin.Dept_User dir = Admin<Appform.Admin.Dept_User>("Dept_User.aspx");
                RadioButtonList types = (RadioButtonList)F(dir, "rbl_types");
                foreach (string s in new[] { "dept", "office", "title" }) types.Items.Add(s);
                // Page_Load groups users by the first type, department, into keys and display
                // names.
                Site.Call(dir, "Page_Load", null, EventArgs.Empty);
                Assert.Contains("市场部:黎明", ((DataSet)((Repeater)F(dir, "rpt_lists")).DataSource).Tables[0].Rows.Cast<DataRow>().Select(x => x["keys"] + ":" + x["displayname"]));
                types.SelectedValue = "title";
                // Switching to title lists title values as the categories.
                Site.Call(dir, "rbl_types_SelectedIndexChanged", null, EventArgs.Empty);
                Assert.Contains("经理", ((DataSet)((Repeater)F(dir, "rpt_cat")).DataSource).Tables[0].Rows.Cast<DataRow>().Select(x => x[0].ToString()));

                Dotnet.Admin.User_Export_Data export = Admin<Dotnet.Admin.User_Export_Data>("User_Export_Data.aspx", "types=users");
                Site.Call(export, "Page_Load", null, EventArgs.Empty);
                Site.Call(export, "Button1_Click", null, EventArgs.Empty);
                // The export handler redirects to the generated file, so its site-relative path is
                // turned into a disk path.
                string file = Path.Combine(Site.WebRoot, HttpContext.Current.Response.RedirectLocation.TrimStart('/'));
                using (FileStream fs = File.OpenRead(file))
                {
                    NPOI.SS.UserModel.ISheet sheet = new NPOI.XSSF.UserModel.XSSFWorkbook(fs).GetSheetAt(0);
                    Assert.Equal("用户名", sheet.GetRow(0).GetCell(1).StringCellValue);
                    // Rows after the header hold one user each, with the username in column index
                    // 1.
                    Assert.Contains("liming", Enumerable.Range(1, sheet.LastRowNum).Select(i => sheet.GetRow(i).GetCell(1).StringCellValue));
                }

                Page list = Admin<Page>("Userlists.aspx");
                SqlDataSource users = (SqlDataSource)Site.Markup(list, "admin/Userlists.aspx", "sds_users");
                Assert.Contains("liming", ((DataView)users.Select(DataSourceSelectArguments.Empty)).Cast<DataRowView>().Select(x => x["username"].ToString()));

                u = Admin<Dotnet.Admin.Users_EditUser>("Users_EditUser.aspx", "id=" + uid);
                u.uid = uid;
                Site.Call(u, "del_Click", null, EventArgs.Empty);
                Assert.Null(Db.Scalar("select uid from users_users where uid=@p0", uid));
            });
        }

        [Fact]
        public void Tools_SaveSettingsBackUpEmptyDataAndClearTemp()
        {
            // Saved so the extension list can be restored in finally.
            string allow = File.ReadAllText(Path.Combine(Site.WebRoot, "app_data", "allow_ext.xml"));
            try
            {
                Site.Run(() =>
                {
                    Helpdesk.Admin.DB_Tool t = Admin<Helpdesk.Admin.DB_Tool>("DB_Tool.aspx");
                    ((CheckBox)F(t, "cb_rate")).Checked = false;
                    // Unchecking the box and saving writes enablerate 0.
                    Site.Call(t, "btn_rate_Click", null, EventArgs.Empty);
                    T(t, "txt_alwayto").Text = "boss@helpdesk.local";
                    Site.Call(t, "btn_alwayto_Click", null, EventArgs.Empty);
                    T(t, "txt_attach").Text = ".txt.pdf";
                    Site.Call(t, "btn_save_ext_Click", null, EventArgs.Empty);
                    // Reloads configuration so that the web config values written by the handlers
                    // are visible to Helper.GetWebconfig.
                    Site.ReloadConfig();
                    Assert.Equal("0", Helper.GetWebconfig("enablerate"));
                    Assert.Equal("boss@helpdesk.local", Helper.GetWebconfig("alwaysentto"));
                    Assert.Equal(".txt.pdf", Helper.ReadConfigValue(Helper.ReadConfigXml("~/app_data/allow_ext.xml"), "allow_ext"));

                    Site.Call(t, "btn_back_ext_Click", null, EventArgs.Empty);
                    // The backup lands in the dbback folder as an appform_*.bak file.
                    Assert.NotEmpty(Directory.GetFiles(Path.Combine(Site.WebRoot, "dbback"), "appform_*.bak"));

                    File.WriteAllText(Path.Combine(Site.WebRoot, "temp", "old.txt"), "x");
                    Site.Call(t, "btn_clear_ext_Click", null, EventArgs.Empty);
                    Assert.False(File.Exists(Path.Combine(Site.WebRoot, "temp", "old.txt")));
                    // Clearing temp removes its files but keeps the folder itself.
                    Assert.True(Directory.Exists(Path.Combine(Site.WebRoot, "temp")));

                    TicketTests.NewTicket(1, "清空前的问题");
                    // Emptying data removes tickets while user accounts and enum values stay.
                    Site.Call(t, "btn_del_ext_Click", null, EventArgs.Empty);
                    Assert.Equal(0, Convert.ToInt32(Db.Scalar("select count(*) from helpdesk_lists")));
                    Assert.NotEqual(0, Convert.ToInt32(Db.Scalar("select count(*) from users_users")));
                    Assert.NotEqual(0, Convert.ToInt32(Db.Scalar("select count(*) from helpdesk_enum")));
                });
            }
            finally
            {
                File.WriteAllText(Path.Combine(Site.WebRoot, "app_data", "allow_ext.xml"), allow);
                // Db.Install restores the database after the data wipe above.
                Db.Install();
            }
        }

        [Fact]
        public void SqlConsoleAndFileManager_FollowTheToolSetting()
        {
            string tool = Path.Combine(Site.WebRoot, "app_data", "tool.xml");
            string original = File.ReadAllText(tool);
            try
            {
                Site.Run(() =>
                {
                    Vote.Admin.DB_Mgr db = Admin<Vote.Admin.DB_Mgr>("DB_Mgr.aspx");
                    // With both tool flags at 0, the SQL console lists no tables and the file
                    // manager lists no entries.
                    Site.Call(db, "Page_Load", null, EventArgs.Empty);
                    Assert.Empty(((ListBox)F(db, "lb_lists")).Items);
                    Vote.Admin.File_Mgr files = Admin<Vote.Admin.File_Mgr>("File_Mgr.aspx");
                    Site.Call(files, "Page_Load", null, EventArgs.Empty);
                    Assert.Empty(((GridView)F(files, "gvFolderItems")).Rows);
                });
                // Turns on both tool flags by replacing their exact key and value text; the
                // original text is written back in finally.
                File.WriteAllText(tool, original.Replace("<key>enableWebMgrFile</key>\n    <value>0</value>", "<key>enableWebMgrFile</key>\n    <value>1</value>").Replace("<key>enableWebMgrDatabase</key>\n    <value>0</value>", "<key>enableWebMgrDatabase</key>\n    <value>1</value>"));
                Site.Run(() =>
                {
                    Vote.Admin.DB_Mgr db = Admin<Vote.Admin.DB_Mgr>("DB_Mgr.aspx");
                    Site.Call(db, "Page_Load", null, EventArgs.Empty);
                    Assert.Contains("users_users", ((ListBox)F(db, "lb_lists")).Items.Cast<ListItem>().Select(i => i.Text.ToLower()));
                    T(db, "txt_sql").Text = "select username from users_users where uid=1";
                    Site.Call(db, "btn_exe_Click", null, EventArgs.Empty);
                    // The console runs the typed SQL and binds its result set; the first cell is
                    // the username of uid 1.
                    Assert.Equal("admin", ((DataSet)((GridView)F(db, "GridView1")).DataSource).Tables[0].Rows[0][0]);

                    File.WriteAllText(Path.Combine(Site.WebRoot, "temp", "note.txt"), "hello");
                    // The f parameter is a site-relative path, URL-encoded so that ~ and / pass
                    // through the query string intact.
                    Vote.Admin.File_Edit edit = Admin<Vote.Admin.File_Edit>("File_Edit.aspx", "f=" + HttpUtility.UrlEncode("~/temp/note.txt"));
                    Site.Call(edit, "Page_Load", null, EventArgs.Empty);
                    Assert.Equal("hello", ((Literal)F(edit, "lt")).Text);
                    ((HiddenField)F(edit, "hf_value")).Value = "changed";
                    // Saving writes the hidden field's value into the file, replacing its old
                    // content.
                    Site.Call(edit, "btnsave_Click", null, EventArgs.Empty);
                    Assert.Equal("changed", File.ReadAllText(Path.Combine(Site.WebRoot, "temp", "note.txt")));
                });
            }
            finally
            {
                File.WriteAllText(tool, original);
            }
        }

        [Fact]
        public void WorkdayCalendar_MarksHolidaysAndWorkdays()
        {
            Db.Ensure();
            Browser b = new Browser();
            // t=xj with isxiujia=1 stores the date as a non-working day (isworkday 0).
            b.Get("admin/AjaxOp/ajax_xiujia_op.aspx?t=xj&isxiujia=1&dt=2026-10-01");
            Assert.Equal(0, Convert.ToInt32(Db.Scalar("select isworkday from helpdesk_sday where sdate='2026-10-01'")));
            // isxiujia=0 removes that entry, so the date has no row again.
            b.Get("admin/AjaxOp/ajax_xiujia_op.aspx?t=xj&isxiujia=0&dt=2026-10-01");
            Assert.Null(Db.Scalar("select isworkday from helpdesk_sday where sdate='2026-10-01'"));
            // t=hy with isxiujia=1 stores the date as a working day (isworkday 1).
            b.Get("admin/AjaxOp/ajax_xiujia_op.aspx?t=hy&isxiujia=1&dt=2026-10-10");
            Assert.Equal(1, Convert.ToInt32(Db.Scalar("select isworkday from helpdesk_sday where sdate='2026-10-10'")));
        }

        private static byte[] Jpeg()
        {
            // A blank 300 by 400 picture; its size sets the bounds the crop checks below rely on.
            using (System.Drawing.Bitmap b = new System.Drawing.Bitmap(300, 400))
            using (MemoryStream ms = new MemoryStream())
            {
                b.Save(ms, System.Drawing.Imaging.ImageFormat.Jpeg);
                return ms.ToArray();
            }
        }

        [Fact]
        public void Avatar_UploadAndCrop()
        {
            Site.Run(() =>
            {
                // Posts the JPEG as file field f, with Button1 in the form, the way a browser
                // upload would.
                Site.Request("admin/Upload.aspx", "", 1, "Button1=x", "f", "me.jpg", Jpeg());
                Zennemex.Admin.Upload up = Site.Page<Zennemex.Admin.Upload>();
                Site.PostBack(up, (Control)F(up, "f"));
                Site.Call(up, "Button1_Click", null, EventArgs.Empty);
                // The upload stores the saved original's path in session under orginFile and
                // redirects to the crop page.
                string original = (string)HttpContext.Current.Session["orginFile"];
                Assert.StartsWith("/uploads/", original);
                Assert.EndsWith("/Upload2.aspx", HttpContext.Current.Response.RedirectLocation);

                // The crop box from 10,20 to 110,145 is 100 by 125 pixels, inside the 300 by 400
                // picture.
                Site.Request("admin/Upload2.aspx", "", 1, "x1=10&y1=20&x2=110&y2=145");
                // The original's path is put back into the session for the crop request.
                HttpContext.Current.Session["orginFile"] = original;
                Zennemex.Admin.Upload2 crop = Site.Page<Zennemex.Admin.Upload2>();
                Site.Call(crop, "Button1_Click", null, EventArgs.Empty);
                // Crops are saved as S*.jpg in an uploads/yyyy-MM folder; the newest one is the
                // crop just made.
                string small = Directory.GetFiles(Path.Combine(Site.WebRoot, "uploads", DateTime.Now.ToString("yyyy-MM")), "S*.jpg").OrderBy(f => File.GetLastWriteTime(f)).Last();
                using (System.Drawing.Image img = System.Drawing.Image.FromFile(small))
                {
                    Assert.True(img.Width > 0 && img.Height > 0);
                }

                // a selection past the picture's edge is refused, not cropped
                Site.Request("admin/Upload2.aspx", "", 1, "x1=200&y1=20&x2=400&y2=145");
                HttpContext.Current.Session["orginFile"] = original;
                crop = Site.Page<Zennemex.Admin.Upload2>();
                Site.Call(crop, "Button1_Click", null, EventArgs.Empty);
                // x2=400 lies past the 300-pixel width, so no new crop is written and the newest
                // file is unchanged.
                Assert.Equal(small, Directory.GetFiles(Path.Combine(Site.WebRoot, "uploads", DateTime.Now.ToString("yyyy-MM")), "S*.jpg").OrderBy(f => File.GetLastWriteTime(f)).Last());
            });
        }

        [Fact]
        public void MailSettings_AreSavedIntoEmailXmlAndWebConfig()
        {
            string email = Path.Combine(Site.WebRoot, "app_data", "email.xml");
            string saved = File.ReadAllText(email);
            try
            {
                Site.Run(() =>
                {
                    Helpdesk.Admin.Config_Email smtp = Admin<Helpdesk.Admin.Config_Email>("Config_Email.aspx");
                    Site.Call(smtp, "Page_Load", null, EventArgs.Empty);
                    // The saved test configuration starts with the local SMTP host.
                    Assert.Equal("127.0.0.1", T(smtp, "txt_smtp").Text);
                    T(smtp, "txt_smtp").Text = "mail.helpdesk.local";
                    T(smtp, "txt_port").Text = "587";
                    ((CheckBox)F(smtp, "cb_isssl")).Checked = true;
                    ((CheckBox)F(smtp, "cb_issendmail")).Checked = true;
                    // Host, port and SSL go to email.xml, while the sending switches go to web
                    // config.
                    Site.Call(smtp, "save_Click", null, EventArgs.Empty);
                    DataTable dt = Helper.ReadConfigXml("~/app_data/email.xml");
                    Assert.Equal("mail.helpdesk.local", Helper.ReadConfigValue(dt, "smtp"));
                    Assert.Equal("587", Helper.ReadConfigValue(dt, "port"));
                    Assert.Equal("1", Helper.ReadConfigValue(dt, "isssl"));
                    Site.ReloadConfig();
                    Assert.Equal("1", Helper.GetWebconfig("issendmail"));
                    // Saving the SMTP page turns isusenetsendmail on; saving the web-service page
                    // below turns it off again.
                    Assert.Equal("1", Helper.GetWebconfig("isusenetsendmail"));

                    Appform.Admin.Config_Email_EWS ews = Admin<Appform.Admin.Config_Email_EWS>("Config_Email_EWS.aspx");
                    foreach (string v in new[] { "Exchange2010", "Exchange2010_SP2", "Exchange2013" }) ((DropDownList)F(ews, "ddl_ews_exchangeversion")).Items.Add(v);
                    Site.Call(ews, "Page_Load", null, EventArgs.Empty);
                    // The page preselects the version stored in email.xml.
                    Assert.Equal("Exchange2010_SP2", ((DropDownList)F(ews, "ddl_ews_exchangeversion")).SelectedValue);
                    T(ews, "txt_ews_exchangewebservice").Text = "http://127.0.0.1:8081/EWS/Exchange.asmx";
                    T(ews, "txt_ews_mail").Text = "it@helpdesk.local";
                    ((DropDownList)F(ews, "ddl_ews_exchangeversion")).SelectedValue = "Exchange2013";
                    Site.Call(ews, "Button1_Click", null, EventArgs.Empty);
                    dt = Helper.ReadConfigXml("~/app_data/email.xml");
                    Assert.Equal("it@helpdesk.local", Helper.ReadConfigValue(dt, "ews_mail"));
                    Assert.Equal("Exchange2013", Helper.ReadConfigValue(dt, "ews_exchangeversion"));
                    // Saving the web-service settings keeps the SMTP host that was saved before.
                    Assert.Equal("mail.helpdesk.local", Helper.ReadConfigValue(dt, "smtp"));
                    Site.ReloadConfig();
                    Assert.Equal("0", Helper.GetWebconfig("isusenetsendmail"));
                });
            }
            finally
            {
                File.WriteAllText(email, saved);
                // Puts the mail switches back to sending off and SMTP mode for other tests.
                MailTests.Setting("issendmail", "0");
                MailTests.Setting("isusenetsendmail", "1");
                Db.Install();
            }
        }

        /// <summary>
        /// Builds the import page for the current request, runs postback loading for the file field
        /// and clicks upload.
        /// </summary>
        private static void Import()
        {
            Appleave.AppLeave.ImportData p = Site.Page<Appleave.AppLeave.ImportData>();
            Site.PostBack(p, (Control)F(p, "fudExcel"));
            Site.Call(p, "btnUpload_Click", null, EventArgs.Empty);
        }

        [Fact]
        public void LeaveBalances_AreImportedFromXlsx()
        {
            NPOI.XSSF.UserModel.XSSFWorkbook wb = new NPOI.XSSF.UserModel.XSSFWorkbook();
            NPOI.SS.UserModel.ISheet sheet = wb.CreateSheet("Sheet1");
            string[] head = { "登录名", "员工号", "所属年份", "年休假天数", "带薪病假天数" };
            for (int i = 0; i < head.Length; i++) sheet.CreateRow(0).CreateCell(i);
            NPOI.SS.UserModel.IRow h = sheet.GetRow(0), r = sheet.CreateRow(1);
            // The header row names login name, staff number, year, annual leave days and paid sick
            // leave days.
            for (int i = 0; i < head.Length; i++) h.CreateCell(i).SetCellValue(head[i]);
            r.CreateCell(0).SetCellValue("zhangsan");
            r.CreateCell(1).SetCellValue("E001");
            r.CreateCell(2).SetCellValue(2026);
            r.CreateCell(3).SetCellValue(5);
            // A value of 1.5 days checks that fractional days are accepted.
            r.CreateCell(4).SetCellValue(1.5);
            MemoryStream ms = new MemoryStream();
            wb.Write(ms);
            File.WriteAllBytes(Path.Combine(Site.WebRoot, "temp", "leave_test.xlsx"), ms.ToArray());
            Site.Run(() =>
            {
                byte[] xlsx = File.ReadAllBytes(Path.Combine(Site.WebRoot, "temp", "leave_test.xlsx"));
                Site.Request("admin/ImportData.aspx", "", 1, "Button1=x", "fudExcel", "leave.xlsx", xlsx);
                Import();
                DataRow row = Db.Row("select * from leave_data where username='zhangsan' and year=2026");
                // Days are stored scaled by 480: 5 days give 2400 and 1.5 days give 720.
                Assert.Equal(2400, Convert.ToInt32(row["annualhours"]));
                Assert.Equal(720, Convert.ToInt32(row["sickhours"]));
                // Importing the same sheet again replaces the row for that user and year instead
                // of adding one.
                Site.Request("admin/ImportData.aspx", "", 1, "Button1=x", "fudExcel", "leave.xlsx", xlsx);
                Import();
                Assert.Equal(1, Convert.ToInt32(Db.Scalar("select count(*) from leave_data where username='zhangsan'")));
                // The same bytes under an .xls name go through the upload handler too.
                Site.Request("admin/ImportData.aspx", "", 1, "Button1=x", "fudExcel", "leave.xls", xlsx);
                Import();
            });
        }
    }
}
