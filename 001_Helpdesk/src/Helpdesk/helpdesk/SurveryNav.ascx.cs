/*
 * A navigation user control that makes PlaceHolder1 visible for support users and flags the menu
 * entry matching CurrentIndex.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Helpdesk.BLL;

namespace helpdesk.helpdesk
{
public class SurveryNav : System.Web.UI.UserControl
{public int CurrentIndex;
    protected PlaceHolder PlaceHolder1;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (HelpdeskHelper.IsSupport)
        {
            PlaceHolder1.Visible = true;
        }
    }

    /// <summary>
    /// Called for each menu entry: only the entry equal to CurrentIndex gets the class, and the
    /// others get an empty string.
    /// </summary>
    public string IsHover(int i)
    {
        if (i == CurrentIndex)
        {
            return "current_left_nav";
        }
        return "";
    }
}
}
