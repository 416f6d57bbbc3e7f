/*
 * Integration tests for directory-backed sign-in, for the user and department import pages, and
 * for the user picker. They run against the site, the test database and a directory that holds
 * known test accounts. WithAd turns the directory login flag on in the AD settings file only for
 * the length of one job, and restores the file even if an assertion fails.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using Xunit;

namespace HelpdeskTests
{
    public class AdTests
    {
        private static readonly string AdXml = Path.Combine(Site.WebRoot, "app_data", "ad.xml");

        /// <summary>Runs the job with AD login on (app_data/ad.xml isusead=1).</summary>
        private static void WithAd(Action job)
        {
            string saved = File.ReadAllText(AdXml);
            // The replace matches the exact stored layout, with a newline and four spaces between
            // key and value. If the file is laid out differently, nothing changes and the job runs
            // with the flag as it was.
            File.WriteAllText(AdXml, saved.Replace("<key>isusead</key>\n    <value>0</value>", "<key>isusead</key>\n    <value>1</value>"));
            try
            {
                job();
            }
            finally
            {
                // Restored in finally so that a failed assertion does not leave directory login
                // switched on for other tests.
                File.WriteAllText(AdXml, saved);
            }
        }

        [Fact]
        public void AdLogin_CreatesOrUpdatesTheUserFromTheDirectoryAndRefusesAWrongPassword()
        {
            Db.Ensure();
            // Removing the account first means the first successful login has to create the local
            // row.
            Db.Scalar("delete from users_users where username='zhang.wei'");
            WithAd(() =>
            {
                // A wrong password must neither issue the auth cookie nor create a local row.
                Assert.Null(Browser.As("zhang.wei", "wrong").Cookie(".HELPDESKAUTH"));
                Assert.Null(Db.Scalar("select uid from users_users where username='zhang.wei'"));
                Browser b = Browser.As("zhang.wei", "pw");
                Assert.NotNull(b.Cookie(".HELPDESKAUTH"));
                DataRow r = Db.Row("select * from users_users where username='zhang.wei'");
                Assert.Equal(new object[] { "张伟", "信息部", "zhang.wei@helpdesk.local", "8101", "13800000001", "A301", "上海" },
                    new[] { r["displayname"], r["department"], r["email"], r["tel"], r["mobile"], r["office"], r["city"] });

                // Local edits are overwritten on the next login while the uid stays the same, so
                // the row is updated, not replaced.
                Db.Scalar("update users_users set displayname='旧名字', department='' where username='zhang.wei'");
                Browser.As("zhang.wei", "pw");
                Assert.Equal("张伟", Db.Scalar("select displayname from users_users where username='zhang.wei'"));
                Assert.Equal(r["uid"], Db.Scalar("select uid from users_users where username='zhang.wei'"));
            });
        }

        [Fact]
        public void AdImports_UsersAndDepartmentsMatchTheDirectory()
        {
            Db.Ensure();
            Db.Scalar("delete from users_users where username in ('li.na','wang.fang','zhao.lei') delete from users_dept where catname=N'财务部'");
            Site.Run(() =>
            {
                Vote.Admin.Imports_AD_Users u = AdminJobTests.Admin<Vote.Admin.Imports_AD_Users>("Imports_AD_Users.aspx");
                Site.Call(u, "btn_imports_Click", null, EventArgs.Empty);
                DataRow r = Db.Row("select * from users_users where username='wang.fang'");
                Assert.Equal(new object[] { "王芳", "财务部", "8201", "会计", "总公司", "北京" }, new[] { r["displayname"], r["department"], r["tel"], r["title"], r["company"], r["city"] });
                // Expects four imported rows carrying this company value.
                Assert.Equal(4L, Convert.ToInt64(Db.Scalar("select count(*) from users_users where company=N'总公司'")));

                Db.Scalar("delete from users_users where username in ('zhao.lei','li.na')");
                Vote.Admin.Imports_AD_Users2 u2 = AdminJobTests.Admin<Vote.Admin.Imports_AD_Users2>("Imports_AD_Users2.aspx");
                // Scopes the second import page to an organizational unit by inserting ou=people
                // after the path's server part: .../dc=x becomes .../ou=people,dc=x.
                TicketTests.Text(u2, "txt_ad").Text = Helper.ReadConfigValue(Helper.ReadConfigXml("~/app_data/ad.xml"), "ldappath").ToString().Replace("/dc=", "/ou=people,dc=");
                TicketTests.Text(u2, "txt_username").Text = "zhao.lei";
                Site.Call(u2, "btn_test_Click1", null, EventArgs.Empty);
                Site.Call(u2, "btn_imports_Click", null, EventArgs.Empty);
                Assert.Equal("赵磊", Db.Scalar("select displayname from users_users where username='zhao.lei'"));
                // The | separator shows that tel was stored as an empty string: under SQL Server's
                // default null handling, concatenating a null tel would make the whole result
                // null.
                Assert.Equal("李娜|", Db.Scalar("select displayname + '|' + tel from users_users where username='li.na'"));

                Site.Call(AdminJobTests.Admin<Vote.Admin.Imports_AD_Dept>("Imports_AD_Dept.aspx"), "btn_import_Click", null, EventArgs.Empty);
                Assert.Equal(1L, Convert.ToInt64(Db.Scalar("select count(*) from users_dept where catname=N'财务部'")));
                Db.Scalar("delete from users_dept where catname=N'财务部'");
                // The second department page is run twice and the count is still 1, so a repeated
                // import adds no duplicate.
                Site.Call(AdminJobTests.Admin<Dotnet.Admin.Users_Imports_AD_Dept>("Users_Imports_AD_Dept.aspx"), "btn_import_Click", null, EventArgs.Empty);
                Site.Call(AdminJobTests.Admin<Dotnet.Admin.Users_Imports_AD_Dept>("Users_Imports_AD_Dept.aspx"), "btn_import_Click", null, EventArgs.Empty);
                Assert.Equal(1L, Convert.ToInt64(Db.Scalar("select count(*) from users_dept where catname=N'财务部'")));
                Db.Scalar("delete from users_dept where catname=N'财务部'");
            });
        }

        [Fact]
        public void UserPicker_SearchesTheDirectoryWhenAdIsOn()
        {
            Db.Ensure();
            Db.User("zhao.lei", null);
            WithAd(() =>
            {
                Browser b = new Browser();
                b.Get("helpdesk/PopupN.aspx");
                // With directory login on, the picker lists directory users before any search,
                // shown as display name followed by account and department.
                Assert.Contains("王芳 (wang.fang，财务部)", b.Html);
                b.Post("helpdesk/PopupN.aspx", new Dictionary<string, string> { { "txtAD", "磊" }, { "Search", "查找" } });
                Assert.Contains("赵磊 (zhao.lei，财务部)", b.Html);
                // Each hit is also embedded as a $-separated record of account, name, department,
                // phone and email.
                Assert.Contains("$zhao.lei$赵磊$财务部$8202$zhao.lei@helpdesk.local$", b.Html);
                // After the post, only matches for the search term remain.
                Assert.DoesNotContain("王芳", b.Html);
            });
        }
    }
}
