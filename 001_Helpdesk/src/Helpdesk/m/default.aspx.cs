/*
 * Page in the m folder whose Page_Load is empty, so no code-behind logic runs.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace helpdesk.m
{
    public partial class _default : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
    }
}
