/*
 * Duplicate check for editing an existing record. Like the add-time check, it writes the first
 * clashing field name (name, assetname, ip, mac) or an empty body, but the record being edited is
 * excluded by id. "types" says which table that record lives in: "pc" means helpdesk_pc and any
 * other value means helpdesk_pc_asset. The name and asset checks search only that table. The IP
 * and MAC checks search both tables but exclude the id only in the record's own table. Checks run
 * in a fixed order and stop at the first clash.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace helpdesk.helpdesk.ajax
{
    public partial class chk_asset_edit : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            string pcname = SqlText(Server.UrlDecode(Request["name"]));
            string assetname = SqlText(Server.UrlDecode(Request["assetname"]));
            string ip = SqlText(Server.UrlDecode(Request["ip"]));
            string mac = SqlText(Server.UrlDecode(Request["mac"]));
            string id = Server.UrlDecode(Request["id"]);
            int iId;
            // A missing or non-numeric id parses to 0. Converting back from the int means only an
            // integer's digits reach the "id<>" clauses.
            int.TryParse(id, out iId);
            id = iId.ToString();
            string types = Request["types"];
            string sql = "";
            int m = 0;

            if (pcname != "")
            {
                // For a PC the submitted name is compared with pcname. For any other asset the
                // same value is compared with assetname.
                if (types == "pc")
                {
                    sql = "select  count(*)   from helpdesk_pc where pcname='" + pcname + "'  and id<>" + id;
                }
                else
                {
                    sql = "select  count(*)   from helpdesk_pc_asset where assetname='" + pcname + "'  and id<>" + id;
                }
                
                m = int.Parse(DBHelper.Instance.ExeScalar(sql).ToString());
                if (m > 0)
                {
                    Response.Write("name");
                    return;
                }
            }

            if (assetname != "")
            {
                if (types == "pc")
                {
                    // For a PC the asset value is matched against assettag. For an asset it is
                    // matched against assetname, the same column the name check uses.
                    sql = @"  SELECT  count(*)   from  helpdesk_pc where assettag='" + assetname + "' and id<>" + id;

                }
                else
                {
                     sql = @"  SELECT  count(*)   from  helpdesk_pc_asset  where assetname='" + assetname + "' and id<>" + id;
                }
                m = int.Parse(DBHelper.Instance.ExeScalar(sql).ToString());
                if (m > 0)
                {
                    Response.Write("assetname");
                    return;
                }
            }

            if (ip != "")
            {
                if (types == "pc")
                {
                    // The id exclusion applies only to helpdesk_pc here. A helpdesk_pc_asset row
                    // with the same numeric id is a different record and must still count as a
                    // clash.
                    sql = @"  select COUNT(*) from
                     (
                    SELECT  ip from  helpdesk_pc where ip='" + ip + "' and id<>" + id + @" 
                    union all
                    select ip from helpdesk_pc_asset where ip='" + ip + @"'
                    ) A ";
                }
                else
                {
                    // Mirror of the PC case: the id is excluded only in helpdesk_pc_asset, and
                    // every helpdesk_pc match counts.
                    sql = @"  select COUNT(*) from
                     (
                    SELECT  ip from  helpdesk_pc where ip='" + ip + @"' 
                    union all
                    select ip from helpdesk_pc_asset where ip='" + ip + "' and id<>" + id + @" 
                    ) A ";
                }
                m = int.Parse(DBHelper.Instance.ExeScalar(sql).ToString());
                if (m > 0)
                {
                    Response.Write("ip");
                    return;
                }
            }

            if (mac != "")
            {
                if (types == "pc")
                {
                    // Same table-specific id exclusion as the IP check, applied to MAC addresses.
                    sql = @"  select COUNT(*) from
 (
SELECT  mac from  helpdesk_pc where mac='" + mac + "' and id<>" + id + @" 
union all
select mac from helpdesk_pc_asset where mac='" + mac + @"'
) A ";
                }
                else
                {
                    sql = @"  select COUNT(*) from
 (
SELECT  mac from  helpdesk_pc where mac='" + mac + @"'
union all
select mac from helpdesk_pc_asset where mac='" + mac + "' and id<>" + id + @" 
) A ";
                }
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
        /// Same escaping as the add-time check: null becomes "" and each single quote is doubled.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }
    }
}
