/*
 * Page whose only handler, Page_Load, is empty.
 */
using NPOI.XSSF.UserModel;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace helpdesk.helpdesk
{
    public partial class Reportng_Data : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
