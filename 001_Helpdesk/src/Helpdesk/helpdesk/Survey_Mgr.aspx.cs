/*
 * Marks step 2 as current in the SurveryNav control held by the outer master's
 * ContentPlaceHolder1.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace helpdesk.helpdesk
{
public partial class Survey_Mgr : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        ContentPlaceHolder cp = (ContentPlaceHolder)(Master.Master.FindControl("ContentPlaceHolder1"));
        // The as-cast gives null for a missing or different control, so the next line would then
        // throw.
        SurveryNav tic = cp.FindControl("Survery1") as SurveryNav;

        tic.CurrentIndex = 2;
    }
}
}
