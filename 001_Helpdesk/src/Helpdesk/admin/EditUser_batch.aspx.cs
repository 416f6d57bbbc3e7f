/*
 * Applies one set of changes to many users at once, with the users given as comma-separated ids in
 * the "uids" query string. Only the non-empty fields among password, department, fax and office
 * are written; blank fields keep their stored values. One parameterized command holds an UPDATE
 * per valid id. The value parameters are shared, and each id gets its own numbered parameter, so
 * everything runs in a single round trip.
 */
using System;
using System.Text;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Helpdesk.BLL;
using System.Data.SqlClient;

namespace Vote.Admin
{
    public partial class EditUser_batch : AdmBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            // The department literal is filled on every load, postbacks included.
            VoteHelper.SetPopDept(this.lt_dept);
        }

        protected void update_Click(object sender, EventArgs e)
        {
            StringBuilder sb = new StringBuilder();
            string uids = "";

            // The password is encrypted even when blank. The encrypted value is only used when the
            // password box has text.
            string pwd = Helper.Encrypt(this.password.Text);
         

            string department = txt_department.Text;  
            string fax = this.fax.Text;
            string office = this.office.Text;

            // With all four inputs blank there is nothing to set, so no statement is built.
            if (department == "" && this.password.Text == "" && fax == "" && office == "")
            {
                Helper.Result(this, "所有信息都为空，系统忽略更新");
                return;
            }

            if (!string.IsNullOrEmpty(Request.QueryString["uids"]))
            {
                uids = Request.QueryString["uids"];
                // For example, "3,x,7" gives three entries. "x" fails int.TryParse and is skipped,
                // so only 3 and 7 are updated.
                string[] ayuids = uids.Split(',');

                SqlCommand cmd = new SqlCommand();
                // The value parameters are added once and reused by every UPDATE in the batch.
                cmd.Parameters.AddWithValue("@password", pwd);
                cmd.Parameters.AddWithValue("@department", department);
                cmd.Parameters.AddWithValue("@fax", fax);
                cmd.Parameters.AddWithValue("@office", office);
                int index = 0;

                foreach (string uid in ayuids)
                {
                    int id;
                    if (!int.TryParse(uid, out id))
                    {
                        continue;
                    }

                    // Each SET clause ends with a comma. That stays valid because
                    // createdate=getdate() is always appended last.
                    sb.Append("  update users_users set  ");

                    if (this.password.Text != "")
                    {
                        sb.Append(" password=@password , ");
                    }

                    if (department != "")
                    {
                        sb.Append(" department=@department , ");
                    }

                   

                    if (fax != "")
                    {
                        sb.Append(" fax=@fax , ");
                    }

                    if (office != "")
                    {
                        sb.Append(" office=@office , ");
                    }




                    sb.Append(" createdate=getdate() ");
                    // Ids get parameters @uid0, @uid1, and so on. The index counts only ids that
                    // parsed, so the names never clash.
                    string uidParameter = "@uid" + index;
                    sb.Append(" where uid=" + uidParameter + " ; ");
                    cmd.Parameters.AddWithValue(uidParameter, id);
                    index++;

                }

                // If no id parsed, the builder is empty: no database call is made and no message
                // is shown.
                if (sb.ToString() != "")
                {
                    // All UPDATE statements run in one ExecuteNonQuery on a connection that the
                    // using block disposes.
                    using (SqlConnection conn = new SqlConnection(Helper.GetCon()))
                    {
                        cmd.Connection = conn;
                        cmd.CommandText = sb.ToString();
                        conn.Open();
                        cmd.ExecuteNonQuery();
                    }
                    Helper.Result(this, "操作成功");
                }

            }
        }
    }
}
