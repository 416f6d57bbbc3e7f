/*
 * Sets the shared reporting navigation's CurrentIndex to 1 on each request and does nothing else.
 */
using NPOI.XSSF.UserModel;
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace helpdesk.helpdesk
{
    public partial class Reporting_Ticket_Prop : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            var c = (ContentPlaceHolder)Master.Master.FindControl("ContentPlaceHolder1");
            var nav = (ReportingNav)c.FindControl("Reporting1");
            nav.CurrentIndex = 1;
        }
    }
}
