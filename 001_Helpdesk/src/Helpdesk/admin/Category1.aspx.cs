/*
 * Admin page for top-level categories in helphesk_categories. It deletes checked rows, saves the
 * sort orders edited in the grid, and adds new categories with parentid 0. Each handler runs its
 * SQL through DBHelper and then reloads the page, either by redirecting to the same URL or through
 * Helper.ResultRefresh.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Helpdesk.Admin
{
    public partial class Category1 : AdmBase
    {
        /// <summary>
        /// Shared SQL text that each handler overwrites before running it.
        /// </summary>
        string sql = "";
        protected void Page_Load(object sender, EventArgs e)
        {
  
        }
        /// <summary>
        ///删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lb_delete_Click(object sender, EventArgs e)
        {
            string ids = Request["hf_ids"];
            // hf_ids is a posted comma list; SafeIdList keeps only the integer entries, so "3,
            // x,7" becomes "3,7".
            sql = " delete from helphesk_categories where id in (" + SafeIdList(ids) + ")";
            DBHelper.Instance.ExeNonquery(sql);
            Response.Redirect(Request.Url.PathAndQuery);
        }
        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lb_update_order_Click(object sender, EventArgs e)
        {
            sql = "";
            string id = "";
            string orderid = "";
            List<SqlParameter> prams = new List<SqlParameter>();
            int index = 0;
            foreach (GridViewRow gvr in this.GridView1.Rows)
            {
                id = (gvr.FindControl("hf_id") as HiddenField).Value;
                orderid = (gvr.FindControl("txt_orderid") as TextBox).Text;

                // Each row adds its own numbered statement and parameters, so rows 0 and 1 give
                // @orderid0/@id0 and @orderid1/@id1, and the whole batch runs in one call.
                sql += " update helphesk_categories set orderid=@orderid" + index + " where id=@id" + index + "; ";
                prams.Add(new SqlParameter("@orderid" + index, orderid));
                prams.Add(new SqlParameter("@id" + index, id));
                index++;

            }
            // An empty grid builds no SQL, so both the database call and the message are skipped.
            if (sql != "")
            {
                DBHelper.Instance.ExeNonquery(sql, prams.ToArray());
                Helper.ResultRefresh(this, "更新成功");
            }
        }
        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btn_add_Click(object sender, EventArgs e)
        {
            // New entries here are always top level (parentid 0), and the order text is passed as
            // typed.
            sql = " insert into helphesk_categories (parentid,catname,orderid) values(0,@catname,@orderid) ";
            SqlParameter[] prams = { new SqlParameter("@catname", txt_catname.Text), new SqlParameter("@orderid", txt_orderid.Text) };
            DBHelper.Instance.ExeNonquery(sql, prams);
            Response.Redirect(Request.Url.PathAndQuery);
        }
    }
}
