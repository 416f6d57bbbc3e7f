/*
 * Master page for the survey screens; its Page_Load is empty, so the class adds nothing beyond its
 * declared controls.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace helpdesk.helpdesk
{
public partial class Survery : System.Web.UI.MasterPage
{
    protected void Page_Load(object sender, EventArgs e)
    {
  
    }
}
}
