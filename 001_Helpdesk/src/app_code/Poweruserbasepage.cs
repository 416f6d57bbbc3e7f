/*
 * Base page whose CheckRight redirects users lacking any power-user role to the deny page.
 */
using System.Web.UI;
using Helpdesk.BLL;
public class Poweruserbasepage : System.Web.UI.Page
{
    public void CheckRight()
    {
        if (!UserHelper.IsInAnyRoles(HelpdeskConst.PowerUsersRoles))
        {
            Response.Redirect("../deny.aspx");
        }
    }
}
