/*
 * Admin page for second-level categories. A parent is picked from the top-level list, and each
 * category also stores a set of users entered as a semicolon-separated name list. Names are
 * resolved to uids one at a time against users_users, and only the names that resolve are kept,
 * stored in ";4;9;"-style strings next to the matching names. Adding a category saves the chosen
 * parent in session, so the dropdown selects it again after the redirect. Delete and order updates
 * work as on the top-level page.
 */
namespace Helpdesk.Admin
{
    using global::Helpdesk.BLL;
    using System;
    using System.Collections.Generic;
    using System.Data.SqlClient;
    using System.Web.UI.WebControls;

    public partial class Category2 : AdmBase
    {
        string sql = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!Page.IsPostBack)
            {
                ddl_parentcategory.DataSource = CategoryHelper.GetTopCategory();
                ddl_parentcategory.DataTextField = "catname";
                ddl_parentcategory.DataValueField = "id";
                ddl_parentcategory.DataBind();
                // After the redirect from btn_add_Click this selects the parent chosen last.
                // Setting SelectedIndex to -1 first clears the default first item so that only the
                // found item is selected.
                if (Session["selectid"] != null)
                {
                    this.ddl_parentcategory.SelectedIndex = -1;
                    // If the saved parent is no longer in the list, FindByValue returns null and
                    // the exception is swallowed, so the page still loads.
                    try
                    {
                        this.ddl_parentcategory.Items.FindByValue(Session["selectid"].ToString()).Selected = true;
                    }
                    catch
                    {
                    }
                }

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
            // Only the integer ids from hf_ids survive SafeIdList.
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

                // One numbered statement per row, all run as a single batch.
                sql += " update helphesk_categories set orderid=@orderid" + index + " where id=@id" + index + "; ";
                prams.Add(new SqlParameter("@orderid" + index, orderid));
                prams.Add(new SqlParameter("@id" + index, id));
                index++;
            }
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
            // Both lists start with ';' and each match appends 'value;', so every entry has a
            // delimiter on both sides. For example, names "ann;bob" with uids 4 and 9 give ";4;9;"
            // and ";ann;bob;".
            string uids = ";";
            string usernames = ";";
            //记住选项
            Session["selectid"] = this.ddl_parentcategory.SelectedItem.Value;
            string catname = txt_catname.Text;
            string orderid = txt_orderid.Text;
            string thenames = txt_usernames.Text;
            SqlCommand cmd = new SqlCommand();
            SqlConnection conn = new SqlConnection(Helper.GetCon());
            cmd.Connection = conn;
            conn.Open();
            string sql0;
            // An empty order box defaults to 0; any other text that isn't a number makes int.Parse
            // throw at the insert call below.
            if (orderid == "")
            {
                orderid = "0";
            }
            sql0 = "";
            string[] array = thenames.Split(';');
            foreach (string username in array)
            {
                // Splitting "ann;;bob;" gives empty entries, and these are skipped.
                if (username != "")
                {
                    sql0 = " select uid from users_users where username=@username ";
                    cmd.CommandText = sql0;
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("@username", username);

                    object userid = cmd.ExecuteScalar();
                    // A username with no match returns null and is dropped from both lists without
                    // any message.
                    if (userid != null && userid != DBNull.Value)
                    {
                        uids += userid + ";";
                        usernames += username + ";";
                    }
                }
            }

            // The connection is needed only for the lookups, so it is closed before the insert.
            conn.Close();

            // The fourth argument is 1 on this page; Category3 passes 2 for its entries.
            CategoryHelper.InsertCategory(catname, int.Parse(this.ddl_parentcategory.SelectedItem.Value), int.Parse(orderid), 1, uids, usernames);
            Response.Redirect(Request.Url.PathAndQuery);
        }

        /// <summary>
        /// Saves a grid row edit by resolving the names typed in the row's edit box into uid and
        /// name lists, in the same way as adding, and then updates only the uids and usernames of
        /// that category id.
        /// </summary>
        protected void GridView1_RowUpdating(object sender, GridViewUpdateEventArgs e)
        {
            string uids = ";";
            string usernames = ";";
            GridViewRow row = this.GridView1.Rows[e.RowIndex];
            // Cell 3 is read by position, so the grid markup must keep the user list in the fourth
            // column.
            string thenames = ((TextBox)row.Cells[3].Controls[0]).Text;
            string id = ((HiddenField)row.FindControl("hf_id")).Value;
            SqlCommand cmd = new SqlCommand();
            SqlConnection conn = new SqlConnection(Helper.GetCon());
            cmd.Connection = conn;
            conn.Open();
            string sql;
            sql = "";
            string[] array = thenames.Split(';');
            foreach (string username in array)
            {
                if (username != "")
                {
                    sql = " select uid from users_users where username=@username ";
                    cmd.CommandText = sql;
                    cmd.Parameters.Clear();
                    cmd.Parameters.AddWithValue("@username", username);

                    object userid = cmd.ExecuteScalar();
                    if (userid != null && userid != DBNull.Value)
                    {
                        uids += userid + ";";
                        usernames += username + ";";
                    }
                }
            }
            conn.Close();
            sql = " update helphesk_categories set uids=@uids, usernames=@usernames where id=@id";
            SqlParameter[] prams = { new SqlParameter("@uids", uids), new SqlParameter("@usernames", usernames), new SqlParameter("@id", id) };
            DBHelper.Instance.ExeNonquery(sql, prams);
        }

        protected void SqlDataSource1_Updating(object sender, SqlDataSourceCommandEventArgs e)
        {

        }
    }
}
