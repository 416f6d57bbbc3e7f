/*
 * Admin home page: on each load it shows the executing assembly's version number and the physical
 * folder of the site root.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.Reflection;
namespace Helpdesk.Admin
{
    public partial class Default : AdmBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            lt_copyright.Text = Assembly.GetExecutingAssembly().GetName().Version.ToString();
            lb_path.Text = Request.MapPath("~/");
        }
    }
}
