/*
 * Admin page deriving from AdmBase whose empty Page_Load leaves all rendering to the markup.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

namespace Vote.Admin
{
    public class About_Intro : AdmBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
