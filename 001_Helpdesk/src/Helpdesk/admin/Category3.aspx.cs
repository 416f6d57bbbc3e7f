/*
 * Admin page for third-level categories, picked through two linked dropdowns: first the top-level
 * categories, then the subcategories of the one chosen. Changing the first list rebinds the
 * second, and new entries are inserted under the chosen second-level item with level 2. Unlike the
 * other category pages, the handlers rebind the grid in place instead of redirecting, so the
 * dropdown selections survive.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Helpdesk.BLL;
using System.Data.SqlClient;
namespace Helpdesk.Admin
{
    public partial class Category3 : AdmBase
    {
        /// <summary>
        /// Shared SQL text that each handler rebuilds.
        /// </summary>
        string sql = "";

        protected void Page_Load(object sender, EventArgs e)
        {

            // Binding happens only on the first load so that postbacks keep the chosen items.
            // BindCategory1 must run first because BindCategory2 reads its selection.
            if (!Page.IsPostBack)
            {

                BindCategory1();
                BindCategory2();
            }

        }
        public void BindCategory1()
        {
            ddl_parentcategory.DataSource = CategoryHelper.GetTopCategory();
            ddl_parentcategory.DataTextField = "catname";
            ddl_parentcategory.DataValueField = "id";
            ddl_parentcategory.DataBind();
        }
        /// <summary>
        /// Fills the second list with the children of the selected top-level item. If the first
        /// list is empty, it leaves the second list untouched.
        /// </summary>
        public void BindCategory2()
        {
            if (ddl_parentcategory.SelectedItem != null)
            {
                ddl_midparentcategory.DataSource = CategoryHelper.GetSubCategory(int.Parse(ddl_parentcategory.SelectedItem.Value));
                ddl_midparentcategory.DataTextField = "catname";
                ddl_midparentcategory.DataValueField = "id";
                ddl_midparentcategory.DataBind();
            }
        }
        /// <summary>
        ///删除
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void lb_delete_Click(object sender, EventArgs e)
        {
            string ids = Request["hf_ids"];
            sql = " delete from helphesk_categories where id in (" + SafeIdList(ids) + ")";
            DBHelper.Instance.ExeNonquery(sql);
            // Rebinding the grid shows the result without a redirect.
            this.GridView1.DataBind();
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

                // One numbered statement per row, all sent to the database in one call.
                sql += " update helphesk_categories set orderid=@orderid" + index + " where id=@id" + index + "; ";
                prams.Add(new SqlParameter("@orderid" + index, orderid));
                prams.Add(new SqlParameter("@id" + index, id));
                index++;
            }
            if (sql != "")
            {
                DBHelper.Instance.ExeNonquery(sql, prams.ToArray());
                this.GridView1.DataBind();
            }
        }
        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btn_add_Click(object sender, EventArgs e)
        {
            string catname = txt_catname.Text;
            string orderid = txt_orderid.Text;
            // An empty order box becomes 0 before int.Parse; other text that isn't a number throws
            // there.
            if (orderid == "")
            {
                orderid = "0";
            }
            // With no second-level item there is no parent to insert under, so the page shows a
            // message and stops.
            if (this.ddl_midparentcategory.SelectedItem == null)
            {
                Helper.Result(this, "请先选择二级分类");
                return;
            }
            // Level 2 with no user lists, unlike the second-level page.
            CategoryHelper.InsertCategory(catname, int.Parse(this.ddl_midparentcategory.SelectedItem.Value), int.Parse(orderid), 2);
            this.GridView1.DataBind();
        }

        protected void ddl_midparentcategory_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
        /// <summary>
        /// Keeps the second list in step with the first on each change of the top-level choice.
        /// </summary>
        protected void ddl_parentcategory_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindCategory2();
        }
        
    }
}
