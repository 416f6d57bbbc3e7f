/*
 * Master page for weekly report pages; its load handler does nothing.
 */
using System;

using System.Web.UI;

namespace helpdesk.helpdesk
{
    public partial class WeeklyReport : System.Web.UI.MasterPage
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            
        }
    }
}
