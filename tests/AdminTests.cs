/*
 * Checks the admin home page: an anonymous request must get a 302 redirect to the deny page, and
 * Page_Load run for user 1 must show the assembly version and the application path.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using Xunit;

namespace HelpdeskTests
{
    public class AdminTests
    {
        [Fact]
        public void Home_AnswersAnonymousWithDeny()
        {
            Browser b = new Browser();
            b.Get("admin/default.aspx");
            Assert.Equal(302, (int)b.Last.StatusCode);
            Assert.EndsWith("/deny.aspx", b.Location);
        }

        [Fact]
        public void Home_ShowsVersionAndSitePath()
        {
            Site.Run(() =>
            {
                Site.Request("admin/default.aspx", "", 1);
                Helpdesk.Admin.Default page = Site.Page<Helpdesk.Admin.Default>();
                Label version = Site.Control<Label>(page, "lt_copyright");
                Label path = Site.Control<Label>(page, "lb_path");
                Site.Call(page, "Page_Load", null, EventArgs.Empty);
                Assert.Equal(typeof(Helpdesk.Admin.Default).Assembly.GetName().Version.ToString(), version.Text);
                // Both sides lose a trailing slash, so paths that differ only in a final separator
                // still compare equal.
                Assert.Equal(HttpRuntime.AppDomainAppPath.TrimEnd('/'), path.Text.TrimEnd('/'));
            });
        }
    }
}
