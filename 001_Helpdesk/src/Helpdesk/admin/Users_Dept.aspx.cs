/*
 * Manages departments in users_dept: adding one, deleting the selected ones, and saving a new
 * order from the grid. Each handler builds a parameterized SqlCommand and hands it to
 * ExecuteCommand, which runs it on its own short-lived connection. Adding and deleting redirect
 * back to the same URL.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Helpdesk.BLL;
using System.Data.SqlClient;

namespace Vote.Admin
{
    public partial class Users_Dept : AdmBase
    {
        /// <summary>
        /// Shared text field that each handler assigns before use.
        /// </summary>
        private string sql = "";
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void btn_add_Click(object sender, EventArgs e)
        {
            sql = " insert into users_dept (catname,orderid) values(@catname,@orderid) ";
            SqlCommand cmd = new SqlCommand(sql);
            cmd.Parameters.AddWithValue("@catname", this.txt_catname.Text);
            // The order value is passed as text.
            cmd.Parameters.AddWithValue("@orderid", this.txt_orderid.Text);
            ExecuteCommand(cmd);
            // Redirecting to the same URL means that refreshing the browser does not resubmit the
            // add.
            Response.Redirect(Request.Url.PathAndQuery);

        }

        protected void lb_delete_Click(object sender, EventArgs e)
        {
            // For "4,9,x", the parameters become @id0=4 and @id1=9, and "x" is skipped.
            string ids = Request["hf_ids"];
            SqlCommand cmd = new SqlCommand();
            List<string> names = new List<string>();
            if (!string.IsNullOrEmpty(ids))
            {
                foreach (string id in ids.Split(','))
                {
                    int value;
                    if (int.TryParse(id, out value))
                    {
                        string name = "@id" + names.Count;
                        names.Add(name);
                        cmd.Parameters.AddWithValue(name, value);
                    }
                }
            }

            // With no valid id, nothing is deleted, but the page still redirects.
            if (names.Count > 0)
            {
                sql = " delete from users_dept where id in (" + string.Join(",", names.ToArray()) + ")";
                cmd.CommandText = sql;
                ExecuteCommand(cmd);
            }
            Response.Redirect(Request.Url.PathAndQuery);
        }

        protected void lb_update_order_Click(object sender, EventArgs e)
        {
            sql = "";
            string hf_id = "";
            string orderid = "";
            SqlCommand cmd = new SqlCommand();
            int index = 0;
            foreach (GridViewRow row in this.GridView1.Rows)
            {
                hf_id = (((row.FindControl("hf_id")) as HiddenField).Value);
                orderid = ((row.FindControl("txt_orderid") as TextBox).Text);
                // One UPDATE is built per grid row, with index-numbered parameters: row 0 uses
                // @orderid0 and @id0.
                sql += " update users_dept set orderid=@orderid" + index + " where id=@id" + index + "; ";
                cmd.Parameters.AddWithValue("@orderid" + index, orderid);
                cmd.Parameters.AddWithValue("@id" + index, hf_id);
                index++;
              
            }

            // With no rows in the grid, no statement runs and no message is shown.
            if (sql != "")
            {
                cmd.CommandText = sql;
                ExecuteCommand(cmd);
                Helper.ResultRefresh(this, "更新成功");
              
            }
        }

        private static void ExecuteCommand(SqlCommand cmd)
        {
            // The using block disposes the connection after the single ExecuteNonQuery.
            using (SqlConnection conn = new SqlConnection(Helper.GetCon()))
            {
                cmd.Connection = conn;
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }

    }
}
