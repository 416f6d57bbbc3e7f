/*
 * Sends PC inventory to client script as JSON. The listed helpdesk_pc columns are queried with no
 * filter, the first table is converted by JsonHelper.DateTableToJson, and the result is written
 * straight into the response.
 */
using System;
using System.Data;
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
    public partial class pc_detail : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

            string strsql = @"  select pcname, enduser, display, id,ip,mac,cpu,mem,spec, harddisk,mouse,keyboard,cd, netcard,sound,note    from helpdesk_pc ";

            DataSet ds = DBHelper.Instance.ExeDataSet(strsql);
            // Every PC row is included on each request, since the query has no where clause.
            string result = JsonHelper.DateTableToJson(ds.Tables[0]);
            Response.Write(result);
        }
    }
}
