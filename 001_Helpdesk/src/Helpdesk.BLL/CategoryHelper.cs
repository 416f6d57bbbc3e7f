/*
 * Builds category dropdowns and reads and writes rows of the helphesk_categories table.
 * CreateLevelDropDown walks a caller-supplied category table depth-first, starting from the rows
 * whose parentid is 0. For each row it calls CreateLevelDropDownAssistant, which prefixes the name
 * with tree-drawing characters that show its depth. BindCategory1 and BindSubCategory give a
 * two-level cascade instead: the first list is bound to GetTopCategory, and each later list is
 * cleared and refilled from GetSubCategory for the parent list's selected id. Queries and inserts
 * run through DBHelper.Instance, while GetSubCategoryByPid goes through Helper.GetCache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Web.UI.WebControls;
using System.Collections;
namespace Helpdesk.BLL
{
    /// <summary>
    /// 类别的操作
    /// </summary>
    public class CategoryHelper
    {
        /// <summary>
        /// 创建带级别的下拉菜单
        /// </summary>
        public static void CreateLevelDropDown(DropDownList ddlst, DataTable dt)
        {
            // Items are gathered in depth-first order, so each root is followed by all of its
            // descendants before the next root.
            ArrayList li = new ArrayList();
            // Only rows with parentid 0 count as roots, so a row whose parent id matches no row is
            // never reached.
            DataRow[] foundRows = dt.Select("parentid=0");
            foreach (DataRow row in foundRows)
            {
                CreateLevelDropDownAssistant(dt, ref li, row, string.Empty);

            }
            // The ArrayList is copied to a typed array because AddRange takes ListItem[]. The
            // items are appended after any already in the list.
            ListItem[] liArray = new ListItem[li.Count];
            li.CopyTo(liArray);
            ddlst.Items.AddRange(liArray);
        }
        /// <summary>
        /// 创建带级别的下拉菜单辅助函数
        /// </summary>
        public static void CreateLevelDropDownAssistant(DataTable dt, ref ArrayList items, DataRow parentRow, string curHeader)
        {
            // The item text is the inherited prefix plus catname, and its value is the row id.
            ListItem li = new ListItem(curHeader + parentRow["catname"].ToString(), parentRow["id"].ToString());
            items.Add(li);
            // Deleting the row changes the caller's table. Select returns only current rows, so
            // this row drops out of later lookups, and after the call every visited row is deleted
            // in dt.
            parentRow.Delete();
            // Children are found by comparing parentid with the id text of this row.
            DataRow[] childRows = dt.Select("parentid='" + li.Value + "'");
            // Every child but the last gets the branch marker. The last child is handled below
            // with the closing marker, and an empty child set adds nothing.
            for (int i = 0; i < childRows.Length - 1; i++)
            {
                // The child prefix first turns each ├ in the current prefix into │, then each └
                // into ├, and then appends the marker. Example: under a parent with prefix ├, a
                // non-last child gets │├; under a parent with prefix └, it gets ├├. Roots start
                // from an empty prefix, so their children get just ├ or └.
                CreateLevelDropDownAssistant(dt, ref items, childRows[i], curHeader.Replace("├", "│").Replace("└", "├") + "├");
            }

            if (childRows.Length > 0)
            {
                CreateLevelDropDownAssistant(dt, ref items, childRows[childRows.Length - 1], curHeader.Replace("├", "│").Replace("└", "├") + "└");
            }
        }
        /// <summary>
        /// 绑定第一类下拉菜单
        /// </summary>
        public static void BindCategory1(DropDownList ddl_category1)
        {
            // The top-level list shows catname and posts back the id, which BindSubCategory later
            // parses as an integer.
            DataSet ds = CategoryHelper.GetTopCategory();
            ddl_category1.DataTextField = "catname";
            ddl_category1.DataValueField = "id";
            ddl_category1.DataSource = ds;
            ddl_category1.DataBind();
        }
        /// <summary>
        /// 绑定子下拉菜单
        /// </summary>
        public static void BindSubCategory(DropDownList ddl_parent, DropDownList ddl_this)
        {
            // Clearing first leaves the child list empty when nothing is selected in the parent
            // list.
            ddl_this.Items.Clear();
            if (ddl_parent.SelectedItem != null)
            {
                // int.Parse throws if the selected value is not numeric.
                DataSet ds = CategoryHelper.GetSubCategory(int.Parse(ddl_parent.SelectedItem.Value));
                if (ds != null)
                {
                    ddl_this.DataTextField = "catname";
                    ddl_this.DataValueField = "id";
                    ddl_this.DataSource = ds;
                    ddl_this.DataBind();
                }
            }
        }
        /// <summary>
        /// 插入类别
        /// </summary>
        public static void InsertCategory(string catname, int parentid, int orderid, int depth, string uids, string usernames)
        {
            string sql = @" insert into helphesk_categories(catname,parentid,orderid,depth,uids,usernames)
values(@catname,@parentid,@orderid,@depth,@uids,@usernames)";

            SqlParameter[] parms ={
				new SqlParameter("@catname",catname),
				new SqlParameter("@parentid",parentid),
				new SqlParameter("@orderid",orderid),
                new SqlParameter("@depth",depth),
                new SqlParameter("@uids",uids),
                new SqlParameter("@usernames",usernames)
			};
            DBHelper.Instance.ExeNonquery(sql, parms);
        }
        /// <summary>
        /// 插入类别
        /// </summary>
        public static void InsertCategory(string catname, int parentid, int orderid, int depth)
        {
            // This overload leaves uids and usernames out of the insert, so those columns get
            // whatever the database assigns by default.
            string sql = @" insert into helphesk_categories(catname,parentid,orderid,depth)
values(@catname,@parentid,@orderid,@depth)";

            SqlParameter[] parms ={
				new SqlParameter("@catname",catname),
				new SqlParameter("@parentid",parentid),
				new SqlParameter("@orderid",orderid),
                new SqlParameter("@depth",depth)
			};
            DBHelper.Instance.ExeNonquery(sql, parms);

        }
        /// <summary>
        /// 获取最高类别
        /// </summary>
        public static DataSet GetTopCategory()
        {

            // Top-level categories are those with parentid 0, sorted by orderid ascending.
            string sql = @" select * from helphesk_categories where parentid=0 order by orderid asc ";

            return DBHelper.Instance.ExeDataSet(sql);
        }
        /// <summary>
        /// 获取子类别
        /// </summary>
        public static DataSet GetSubCategory(int pid)
        {
            string sql = @" select * from helphesk_categories where parentid=" + pid + " order by orderid asc ";

            return DBHelper.Instance.ExeDataSet(sql);
        }
        /// <summary>
        /// 已经缓存的方法
        /// </summary>
        public static DataSet GetSubCategoryByPid(int pid)
        {

            string sql = @" select * from v_subcat where parentid=" + pid;
            // The cache key carries the pid, so each parent's subcategories sit under a key of
            // their own. The as cast yields null for any result that is not a DataSet.
            return Helper.GetCache("GetSubCategoryByPid_" + pid, sql) as DataSet;
        }
    }
}
