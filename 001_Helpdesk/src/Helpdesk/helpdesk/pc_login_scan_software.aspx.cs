/*
 * Page class with a grid bound to a data source; its load handler is empty.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Helpdesk.Helpdesk
{
    public partial class pc_login_scan_software : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
