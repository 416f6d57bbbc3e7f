/*
 * Master page with a script manager, the PCNav menu control Pc1 and a content placeholder. Its
 * Page_Load does nothing, so all setup happens in markup or in the content pages.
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
	public class Pc : System.Web.UI.MasterPage
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::helpdesk.helpdesk.PCNav Pc1;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder2;

        protected void Page_Load(object sender, EventArgs e)
        {
		}
	}
}
