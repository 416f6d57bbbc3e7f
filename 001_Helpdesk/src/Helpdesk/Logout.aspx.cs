/*
 * Ends the current login through UsersHelper.Logout, discards any exception it throws, and then
 * always redirects to default.aspx.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Helpdesk
{
    public partial class Logout : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            try
            {
                UsersHelper.Logout();
            }
            catch (Exception ex)
            {
            }
            Response.Redirect("default.aspx");
        }
    }
}
