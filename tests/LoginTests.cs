using System.Collections.Generic;
using Xunit;

namespace HelpdeskTests
{
    public class LoginTests
    {
        [Fact]
        public void LoginPage_IsServed()
        {
            Browser b = new Browser();
            b.Get("Login.aspx");
            Assert.Equal(200, (int)b.Last.StatusCode);
            Assert.Contains("name=\"txt_username\"", b.Html);
            Assert.Contains("name=\"Button1\"", b.Html);
        }
    }
}
