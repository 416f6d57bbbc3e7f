/*
 * Copies every user returned by ADHelper.SearchAdUsers into users_users, keyed by username. One
 * conditional statement per user inserts a new row or updates the existing row's details. The same
 * command object and one open connection are reused across the loop, with the parameters reset
 * after each user.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Helpdesk.BLL;
using System.Data.SqlClient;

namespace Vote.Admin
{
    public partial class Imports_AD_Users : AdmBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void btn_imports_Click(object sender, EventArgs e)
        {

            List<ADUserInfo> users = ADHelper.SearchAdUsers("");
            SqlConnection conn = new SqlConnection(Helper.GetCon());
            SqlCommand cmd = new SqlCommand();

            cmd.Connection = conn;
            cmd.CommandTimeout = 900;
            conn.Open();

            foreach (ADUserInfo u in users)
            {

                // If the username is absent, a new row is inserted. Otherwise every other field of
                // the existing row is overwritten, and the username itself is never changed.
                cmd.CommandText = "\r\n\r\n                if(not exists( select * from users_users where username=@username ))\r\n                "
                    + "begin  \r\n                   INSERT INTO "
                    + "users_users(username,city,office,tel,fax,email,title,department,company,displayname)"
                    + "\r\n                   values(@username,@city,@office,@tel,@fax,@email,@title,@department,@company,@displayname ) "
                    + "\r\n                end\r\n "
                    + "\r\n                else\r\n                begin\r\n                  update users_users set city=@city,office=@office,"
                    + "tel=@tel,fax=@fax,email=@email,title=@title,department=@department,company=@company,displayname=@displayname where username=@username\r\n                "
                    + "end\r\n  \r\n               ";
                // The user's values are bound as they are; each column has its own named
                // parameter.
                cmd.Parameters.AddWithValue("@username", u.Username);
                cmd.Parameters.AddWithValue("@city", u.City);
                cmd.Parameters.AddWithValue("@office", u.Office);
                cmd.Parameters.AddWithValue("@tel", u.Tel);
                cmd.Parameters.AddWithValue("@fax", u.Fax);
                cmd.Parameters.AddWithValue("@email", u.Email);

                cmd.Parameters.AddWithValue("@title", u.Title);
                cmd.Parameters.AddWithValue("@department", u.Department);
                cmd.Parameters.AddWithValue("@company", u.Company);
                cmd.Parameters.AddWithValue("@displayname", u.DisplayName);

                cmd.ExecuteNonQuery();
                // The parameters are cleared so the next user can add the same names again.
                cmd.Parameters.Clear();

            }

            conn.Close();

            Helper.Result(this, "操作成功，重新打开‘用户管理’链接可以看到效果");
        }
    }
}
