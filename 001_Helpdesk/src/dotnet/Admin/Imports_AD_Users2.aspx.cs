using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.DirectoryServices;
using System.Data.SqlClient;
namespace Dotnet.Admin
{
    public partial class Imports_AD_Users2 : AdmBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void btn_imports_Click(object sender, EventArgs e)
        {



            SqlConnection myconn = new SqlConnection(Helper.GetCon());
            SqlCommand mycom = new SqlCommand();
            DirectoryEntry entry = new DirectoryEntry(txt_ad.Text);
            DirectorySearcher ds = new DirectorySearcher(entry);
            ds.Filter = "(&(objectClass=user)(objectCategory=person)(|(samaccountname=*)))";
            SearchResultCollection src = ds.FindAll();
            myconn.Open();
            mycom.Connection = myconn;
            int c = src.Count;
            for (int i = 0; i < c; i++)
            {
                SearchResult se = src[i];
                mycom.CommandText = @" 
                    if(not exists( select * from users_users where username=@username ))
                    begin
                    INSERT INTO users_users(username,displayname,email,Department,tel,mobile)
                        values(@username,@displayname,@email,@Department,@tel,@mobile) 
                    end 
                ";
                try
                {

                    mycom.Parameters.Clear();
                    mycom.Parameters.AddWithValue("@username", se.Properties["sAMAccountname"][0].ToString());
                    mycom.Parameters.AddWithValue("@displayname", se.Properties["DisplayName"][0].ToString());
                    mycom.Parameters.AddWithValue("@email", se.Properties["mail"][0].ToString());
                    mycom.Parameters.AddWithValue("@Department", se.Properties["Department"][0].ToString());
                    mycom.Parameters.AddWithValue("@tel", se.Properties["telephonenumber"][0].ToString());
                    mycom.Parameters.AddWithValue("@mobile", se.Properties["mobile"][0].ToString());

                    mycom.ExecuteNonQuery();
                }
                catch { }


            }
            myconn.Close();

            Helper.Result(this, "操作完成");




        }

        protected void btn_test_Click1(object sender, EventArgs e)
        {
            DirectoryEntry entry = new DirectoryEntry(txt_ad.Text);
            DirectorySearcher ds = new DirectorySearcher(entry);
            ds.Filter = "(&(objectClass=user)(objectCategory=person)(|(samaccountname=" + EscapeLdap(txt_username.Text) + ")))";
            SearchResult se = null;
            try
            {
                se = ds.FindOne();
            }
            catch { }

            if (se == null)
            {
                Helper.Result(this, "很遗憾，操作失败");
            }
            else
            {
                Helper.Result(this, "恭喜你测试成功，请单击导入数据");
            }



        }

        private static string EscapeLdap(string value)
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            foreach (char ch in value ?? "")
            {
                switch (ch)
                {
                    case '\\': sb.Append("\\5c"); break;
                    case '*': sb.Append("\\2a"); break;
                    case '(': sb.Append("\\28"); break;
                    case ')': sb.Append("\\29"); break;
                    case '\0': sb.Append("\\00"); break;
                    default: sb.Append(ch); break;
                }
            }
            return sb.ToString();
        }
    }
}
