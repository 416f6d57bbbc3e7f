/*
 * Code-behind for an admin page with an empty load handler.
 */
namespace Dotnet.Admin
{
    using System;
    using System.Web.UI;

    public partial class About_Intro : System.Web.UI.Page
    {

        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
