/*
 * Fills list controls and builds colored labels from the ticket enumeration rows that
 * TicketsHelper.GetTicketEnum returns for a given type. FillDropdown uses each name as both text
 * and value and colors the item. FillDropdownNoColor posts back the id instead. GetEnum wraps one
 * name in a font tag with its color and keeps the result in session state.
 */
using System.Linq;
using System.Web.UI.WebControls;
using System.Data;

namespace Helpdesk.BLL
{
    /// <summary>
    /// 状态处理
    /// </summary>
    public class HelpdeskStatus
    {
        /// <summary>
        /// 状态列表
        /// </summary>
        public static void FillDropdown(ListControl ddl, string types)
        {

            DataTable dt = TicketsHelper.GetTicketEnum(types).Tables[0];
            ListItem li;
            foreach (DataRow dr in dt.Rows)
            {
                li = new ListItem(dr["name"].ToString(), dr["name"].ToString());
                li.Attributes.Add("style", "color:" + dr["color"].ToString());
                ddl.Items.Add(li);
            }
        }
        /// <summary>
        /// 获取带颜色的状态
        /// </summary>
        public static string GetEnum(string types, string name)
        {
            // The session key combines type and name, so type status and name Open give
            // enum_status_Open. Only found entries are stored, so a name with no row returns null
            // and is looked up again on the next call.
            string key = "enum_" + types + "_" + name;
            string result = System.Web.HttpContext.Current.Session[key] as string;

            if (result == null)
            {
                DataTable dt = TicketsHelper.GetTicketEnum(types).Tables[0];
                DataRow[] rows = dt.Select("types='" + types + "' and name='" + name + "'");
                if (rows.Length > 0)
                {
                    System.Web.HttpContext.Current.Session[key] = result =
                     "<font color=" + rows[0]["color"] + ">" + rows[0]["name"].ToString() + "</font>";
                }
            }
            return result;
        }
        /// <summary>
        /// 状态列表
        /// </summary>
        public static void FillDropdownNoColor(ListControl ddl, string types)
        {
            DataTable dt = TicketsHelper.GetTicketEnum(types).Tables[0];
            ListItem li;
            foreach (DataRow dr in dt.Rows)
            {
                li = new ListItem(dr["name"].ToString(), dr["id"].ToString());
                ddl.Items.Add(li);
            }
        }
    }
}
