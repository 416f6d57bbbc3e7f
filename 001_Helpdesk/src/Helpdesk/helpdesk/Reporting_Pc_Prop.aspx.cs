/*
 * Sets the reporting navigation's current index to 8 on every load, finding the nav control
 * through the master page's own master.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Helpdesk;
using Helpdesk.BLL;

namespace helpdesk.helpdesk
{
    public class Reporting_Pc_Prop : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {


            // The lookup starts two master levels up because ContentPlaceHolder1 belongs to the
            // outer master page.
            var contentPlaceHolder1 = (ContentPlaceHolder)this.Master.Master.FindControl("ContentPlaceHolder1");
            var index1 = contentPlaceHolder1.FindControl("Reporting1") as ReportingNav;
            index1.CurrentIndex = 8;
        }
    }
}
