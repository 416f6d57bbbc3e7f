/*
 * Master page for the knowledge-base area that hosts a KBaseNav control and one content
 * placeholder. Its load handler does nothing.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
namespace helpdesk.helpdesk
{
    public class KBase : System.Web.UI.MasterPage
    {
        protected KBaseNav Kbase1;
        protected ContentPlaceHolder ContentPlaceHolder2;
        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
