/*
 * Deletes helpdesk report rows, and detail rows linked by rid, whose ids arrive as a
 * comma-separated "ids" request value reduced to integer tokens.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Worklog.Worklog
{
    public partial class ajax_delete : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string id = Request["ids"];
            if (!string.IsNullOrEmpty(id))
            {
                // Only one leading and one trailing comma are stripped; empty inner tokens fail
                // the integer filter below.
                if (id.StartsWith(","))
                {
                    id = id.Substring(1, id.Length - 1);
                }
                if (id.EndsWith(","))
                {
                    id = id.Substring(0, id.Length - 1);
                }
                int n;
                // Trims each token and keeps those that parse as int, so " 3, x,7" becomes "3,7".
                id = string.Join(",", id.Split(',').Select(s => s.Trim()).Where(s => int.TryParse(s, out n)));
                // If no token was numeric, no query runs.
                if (id != "")
                {
                    // One call sends both deletes.
                    DBHelper.Instance.ExeNonquery(" delete from helpdesk_report where id in ( " + id + " );  delete from helpdesk_reportdetail where  rid in ( " + id + " ); ");
                }
            }
        }
    }
}
