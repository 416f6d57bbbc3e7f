/*
 * Drives the site over HTTP as a user would: install, login with ReturnUrl, logout, registration,
 * profile changes and the home pages. Tests check status codes, Location headers, the auth cookie
 * and alert scripts in the returned HTML, and they read the written rows back through Db. Most
 * tests call Db.Ensure first so the database exists whichever test runs first.
 */
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace HelpdeskTests
{
    public class EntryTests
    {
        private static Browser LoggedIn(string user, string password, string returnUrl)
        {
            Browser b = new Browser();
            // The return URL is escaped into the query, so /MyProfile.aspx becomes
            // %2FMyProfile.aspx; the form is fetched with a GET before it is posted.
            string url = "login.aspx" + (returnUrl == null ? "" : "?ReturnUrl=" + System.Uri.EscapeDataString(returnUrl));
            b.Get(url);
            b.Post(url, new Dictionary<string, string> { { "txt_username", user }, { "txt_pwd", password }, { "Button1", "登录" } });
            return b;
        }

        [Fact]
        public void Install_CreatesDatabaseWritesLockAndGoesToSite()
        {
            Browser b = Db.Install();
            // A successful install answers 302 to the site root and leaves five roles, with uid 1
            // in administrators.
            Assert.Equal(302, (int)b.Last.StatusCode);
            Assert.Equal("/", b.Location);
            Assert.True(File.Exists(Db.Lock));
            Assert.Equal(5, (int)Db.Scalar("select count(*) from users_roles"));
            Assert.Equal("administrators", Db.Scalar("select rolename from users_usersinroles where uid=1"));
        }

        [Fact]
        public void Install_RefusesEmptyFieldsAndAnExistingLock()
        {
            Db.Ensure();
            Browser b = new Browser();
            b.Get("install/default.aspx");
            // An empty password is refused first; the second post has every field filled, so only
            // the lock left by Ensure's install can stop it.
            b.Post("install/default.aspx", new Dictionary<string, string> { { "svr", "127.0.0.1,1433" }, { "db", "helpdesk" }, { "uid", "sa" }, { "pwd", "" }, { "Button1", "安装" } });
            Assert.Contains("alert('参数无法为空')", b.Html);
            b.Get("install/default.aspx");
            b.Post("install/default.aspx", new Dictionary<string, string> { { "svr", "127.0.0.1,1433" }, { "db", "helpdesk" }, { "uid", "sa" }, { "pwd", "helpdesk" }, { "Button1", "安装" } });
            Assert.Contains("alert('请先删除install下的lock.txt文件')", b.Html);
        }

        [Fact]
        public void Login_FollowsReturnUrlAndLogoutEndsIt()
        {
            Db.Ensure();
            Browser b = LoggedIn("admin", "admin888", "/MyProfile.aspx");
            Assert.Equal("/MyProfile.aspx", b.Location);
            Assert.NotNull(b.Cookie(".HELPDESKAUTH"));
            b.Get("Logout.aspx");
            // Logout clears the cookie, so the protected profile page then sends the browser to
            // the login page.
            Assert.Equal("/default.aspx", b.Location);
            Assert.True(string.IsNullOrEmpty(b.Cookie(".HELPDESKAUTH")));
            b.Get("MyProfile.aspx");
            Assert.Equal("/login.aspx", b.Location);
        }

        [Fact]
        public void Login_RefusesWrongPassword()
        {
            Db.Ensure();
            Browser b = LoggedIn("admin", "wrong", null);
            // A wrong password stays on the login page with status 200 and sets no auth cookie.
            Assert.Equal(200, (int)b.Last.StatusCode);
            Assert.Contains("alert('用户名或者密码错误')", b.Html);
            Assert.Null(b.Cookie(".HELPDESKAUTH"));
        }

        [Fact]
        public void Register_CreatesTheUserWhoCanLogInAndRefusesTheSameName()
        {
            Db.Ensure();
            Browser b = new Browser();
            b.Get("Register.aspx");
            Assert.Contains("<DIV class=menuItem id=dept0>信息部</DIV>", b.Html);
            Dictionary<string, string> form = new Dictionary<string, string> { { "username", "zhangsan" }, { "password", "pw1" }, { "confirmpassword", "pw1" }, { "email", "zs@helpdesk.local" },
                { "txt_department", "信息部" }, { "txt_displayname", "张三" }, { "tel", "8001" }, { "submit", "注册" } };
            b.Post("Register.aspx", form);
            // Registration answers with a redirect whose body still carries the success alert, and
            // it signs the new user in at once.
            Assert.Equal(302, (int)b.Last.StatusCode);
            Assert.Contains("alert('注册成功')", b.Html);
            Assert.NotNull(b.Cookie(".HELPDESKAUTH"));
            Assert.Equal("信息部", Db.Scalar("select department from users_users where username='zhangsan'"));
            Assert.Equal("/default.aspx", LoggedIn("zhangsan", "pw1", null).Location);

            Browser again = new Browser();
            again.Get("Register.aspx");
            // A fresh browser posting the same form must be told the name exists, and the row
            // count must stay at one.
            again.Post("Register.aspx", form);
            Assert.Contains("alert('用户名存在')", again.Html);
            Assert.Equal(1, (int)Db.Scalar("select count(*) from users_users where username='zhangsan'"));
        }

        [Fact]
        public void MyProfile_StoresTheUsersChanges()
        {
            Db.Ensure();
            Browser b = LoggedIn("admin", "admin888", null);
            b.Get("MyProfile.aspx");
            Assert.Contains("value=\"admin\"", b.Html);
            b.Post("MyProfile.aspx", new Dictionary<string, string> { { "txt_displayname", "系统管理员" }, { "email", "root@helpdesk.local" }, { "tel", "8000" }, { "submit", "保存" } });
            Assert.Contains("alert('更新成功')", b.Html);
            System.Data.DataRow r = Db.Row("select displayname, email, tel, password from users_users where uid=1");
            Assert.Equal("系统管理员", r["displayname"]);
            Assert.Equal("root@helpdesk.local", r["email"]);
            Assert.Equal("8000", r["tel"]);
            // The profile form posts no password, so logging in with the old one must still work
            // after the save.
            Assert.Equal("/default.aspx", LoggedIn("admin", "admin888", null).Location);
        }

        [Fact]
        public void HomeAndMobileHome_Answer()
        {
            Browser b = new Browser();
            b.Get("default.aspx");
            // The root page hands off to the helpdesk folder, whose own redirect is absolute;
            // stripping Browser.Root turns it back into a path that Get accepts.
            Assert.Equal("/helpdesk", b.Location);
            // the folder's redirect keeps the site's port
            b.Get("helpdesk");
            Assert.Equal(Browser.Root + "helpdesk/", b.Location);
            b.Get(b.Location.Substring(Browser.Root.Length));
            Assert.Contains("IT服务台", b.Html);
            b.Get("m/default.aspx");
            Assert.Equal(200, (int)b.Last.StatusCode);
            // The mobile home page is told apart by the word viewport in its HTML.
            Assert.Contains("viewport", b.Html);
        }
    }
}
