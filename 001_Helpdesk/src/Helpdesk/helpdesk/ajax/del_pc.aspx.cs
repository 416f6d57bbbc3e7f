/*
 * Deletes rows from helpdesk_pc for the ids sent with the request.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Data.SqlClient;

namespace helpdesk.helpdesk.ajax
{
    public partial class del_pc : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            // Request["ids"] searches the query string, form, cookies and server variables. The
            // value is URL-decoded and passed through Helper.FormatIds before it forms the IN
            // list.
            string ids = Server.UrlDecode(Request["ids"]);
            ids = Helper.FormatIds(ids);
            DBHelper.Instance.ExeNonquery(" delete from helpdesk_pc where id in (" + ids + ")");
        }
    }
}
