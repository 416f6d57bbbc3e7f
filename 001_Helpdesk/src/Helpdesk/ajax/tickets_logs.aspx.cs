/*
 * Shows the log history of one or more tickets in a grid. It only does so when the query string
 * has t=logs and a comma-separated ids list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Helpdesk.ajax
{
    public partial class tickets_logs : System.Web.UI.Page
    {
        private string t="";
        protected void Page_Load(object sender, EventArgs e)
        {
            t = Request.QueryString["t"];
            // The query runs only on the first request, not on postbacks.
            if (!IsPostBack && t=="logs")
            {
                List<string> idlist = new List<string>();
                // Only entries that parse as integers are kept, so '4,x,9' queries tickets 4 and
                // 9.
                foreach (string s in (Request.QueryString["ids"] ?? "").Split(','))
                {
                    int n;
                    if (int.TryParse(s, out n))
                    {
                        idlist.Add(n.ToString());
                    }
                }
                // With no valid ids the page returns before querying and leaves the grid unbound.
                if (idlist.Count == 0)
                {
                    return;
                }
                // Rows are sorted by ticket and then by time, so each ticket's entries appear
                // together in the order they were added.
                string strsql = " select * from  helpdesk_logs where tid in (" + string.Join(",", idlist) + ") order by tid asc, adddate asc  ";
                gv_logs.DataSource = DBHelper.Instance.ExeDataSet(strsql);
                gv_logs.DataBind();
            }
        }
    }
}
