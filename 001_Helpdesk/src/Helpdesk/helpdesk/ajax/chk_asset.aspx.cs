/*
 * Checks whether a new PC or asset would duplicate an existing record. It writes the name of the
 * first clashing field, or an empty body when nothing clashes. Fields are checked in a fixed
 * order: PC name, asset tag/name, IP, then MAC. The first hit returns, so one request reports at
 * most one clash. Asset tag, IP and MAC are looked up in both helpdesk_pc and helpdesk_pc_asset,
 * the PC name only in helpdesk_pc. Empty or absent fields are skipped.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace helpdesk.helpdesk.ajax
{
    public partial class chk_asset : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // SqlText turns a missing parameter into "", so the != "" checks below skip it.
            string pcname = SqlText(Server.UrlDecode(Request["name"]));
            string assetname = SqlText(Server.UrlDecode(Request["assetname"]));
            string ip = SqlText(Server.UrlDecode(Request["ip"]));
            string mac = SqlText(Server.UrlDecode(Request["mac"]));

            string sql = "";
            int m = 0;

            if (pcname != "")
            {
               
                sql = "select  count(*)   from helpdesk_pc where pcname='" + pcname + "' ";
                // The scalar count comes back as an object and is parsed from its text. Any count
                // above zero counts as a clash.
                m = int.Parse(DBHelper.Instance.ExeScalar(sql).ToString());
                if (m > 0)
                {
                    Response.Write("name");
                    return;
                }
            }

            if (assetname != "")
            {
                // union all keeps every match from both tables, so the count is the total number
                // of rows in either table that hold this value.
                sql = @"  select COUNT(*) from
 (
SELECT  assettag from  helpdesk_pc where assettag='" + assetname + @"'
union all
select assetname from helpdesk_pc_asset where assetname='" + assetname + @"'
) A ";
                m = int.Parse(DBHelper.Instance.ExeScalar(sql).ToString());
                if (m > 0)
                {
                    Response.Write("assetname");
                    return;
                }
            }
            
            if (ip !="")
            {
                sql = @"  select COUNT(*) from
 (
SELECT  ip from  helpdesk_pc where ip='"+ip+@"'
union all
select ip from helpdesk_pc_asset where ip='"+ip+@"'
) A ";
                m = int.Parse(DBHelper.Instance.ExeScalar(sql).ToString());
                if (m > 0)
                {
                    Response.Write("ip");
                    return;
                }
            }
            
            if (mac != "")
            {
                sql = @"  select COUNT(*) from
 (
SELECT  mac from  helpdesk_pc where mac='" + mac + @"'
union all
select mac from helpdesk_pc_asset where mac='" + mac + @"'
) A ";
                m = int.Parse(DBHelper.Instance.ExeScalar(sql).ToString());
                if (m > 0)
                {
                    Response.Write("mac");
                    return;
                }
            }
            // An empty body tells the caller that no field clashes.
            Response.Write("");
           
        }

        /// <summary>
        /// Returns "" for null and doubles each single quote so the value can sit inside a quoted
        /// SQL string literal. For example, it's becomes it''s.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
    }
}
