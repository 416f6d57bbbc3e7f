/*
 * Page with only a form; its load handler is empty, and the class defines no other handlers.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace helpdesk.helpdesk
{
    public partial class pc_scaninf : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
