/*
 * Copies directory users into the users_users table when an admin clicks import. The list comes
 * from ADHelper.SearchAdUsers. One open connection and one reused command then run an upsert for
 * each user, keyed on username. A new username is inserted, and an existing one has every other
 * imported column overwritten. When the loop ends, a result message is shown to the admin.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
namespace Dotnet.Admin
{
    public partial class Imports_AD_Users : AdmBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void btn_imports_Click(object sender, EventArgs e)
        {
            List<ADUserInfo> users = ADHelper.SearchAdUsers("");
            using (SqlConnection conn = new SqlConnection(Helper.GetCon()))
            {
                using (SqlCommand cmd = new SqlCommand())
                {


                    cmd.Connection = conn;
                    // The 900-second limit applies to each ExecuteNonQuery call separately, not to
                    // the whole loop.
                    cmd.CommandTimeout = 900;
                    conn.Open();

                    foreach (ADUserInfo info in users)
                    {
                        // The check, insert and update run as one batch, so running the import
                        // again updates the row for a known username instead of adding a second
                        // one. The command text is identical on every pass.
                        cmd.CommandText = @"

                if(not exists( select * from users_users where username=@username ))
                begin  
                   INSERT INTO users_users(username,city,office,tel,fax,email,title,department,company,displayname,mobile)
                   values(@username,@city,@office,@tel,@fax,@email,@title,@department,@company,@displayname,@mobile) 
                end

                else
                begin
                  update users_users set city=@city,office=@office,tel=@tel,fax=@fax,email=@email,title=@title,department=@department,company=@company,displayname=@displayname,mobile=@mobile where username=@username
                end
  
               ";


                        cmd.Parameters.AddWithValue("@username", info.Username);
                        cmd.Parameters.AddWithValue("@city", info.City);
                        cmd.Parameters.AddWithValue("@office", info.Office);
                        cmd.Parameters.AddWithValue("@tel", info.Tel);
                        cmd.Parameters.AddWithValue("@fax", info.Fax);
                        cmd.Parameters.AddWithValue("@email", info.Email);
                        cmd.Parameters.AddWithValue("@title", info.Title);
                        cmd.Parameters.AddWithValue("@department", info.Department);
                        cmd.Parameters.AddWithValue("@company", info.Company);
                        cmd.Parameters.AddWithValue("@displayname", info.DisplayName);
                        cmd.Parameters.AddWithValue("@mobile", info.Mobile);
                        cmd.ExecuteNonQuery();
                        // Clearing is required because the same parameter names are added again on
                        // the next pass; without it the command would carry duplicate names and
                        // fail. An exception in any pass ends the loop with the earlier users
                        // already written, and the using blocks close the connection.
                        cmd.Parameters.Clear();

                    }

                    conn.Close();
                    Helper.Result(this, "操作成功，重新打开‘用户管理’链接可以看到效果");
                }
            }
        }
    }
}
