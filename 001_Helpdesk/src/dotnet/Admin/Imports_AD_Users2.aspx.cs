/*
 * Tests and imports directory accounts against an LDAP path the admin types into txt_ad. The test
 * button searches for one escaped account name and reports whether it was found, so the path can
 * be checked before importing. The import button fetches every person-category user that has an
 * account name. It inserts each into users_users only when that username is absent, leaving
 * existing rows untouched. A failure on one user is counted rather than stopping the run.
 */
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
            // The OR clause with a wildcard limits results to entries that have any sAMAccountName
            // value.
            ds.Filter = "(&(objectClass=user)(objectCategory=person)(|(samaccountname=*)))";
            SearchResultCollection src = ds.FindAll();
            myconn.Open();
            mycom.Connection = myconn;
            int c = src.Count;
            int failed = 0;
            for (int i = 0; i < c; i++)
            {
                SearchResult se = src[i];
                // Insert only: unlike the import on Imports_AD_Users, a known username keeps its
                // stored values here.
                mycom.CommandText = @" 
                    if(not exists( select * from users_users where username=@username ))
                    begin
                    INSERT INTO users_users(username,displayname,email,Department,tel,mobile)
                        values(@username,@displayname,@email,@Department,@tel,@mobile) 
                    end 
                ";
                try
                {

                    // Clearing first, inside the try, stops a row that failed midway from leaving
                    // its parameters on the command for the next row.
                    mycom.Parameters.Clear();
                    mycom.Parameters.AddWithValue("@username", ADHelper.Prop(se, "sAMAccountname"));
                    mycom.Parameters.AddWithValue("@displayname", ADHelper.Prop(se, "DisplayName"));
                    mycom.Parameters.AddWithValue("@email", ADHelper.Prop(se, "mail"));
                    mycom.Parameters.AddWithValue("@Department", ADHelper.Prop(se, "Department"));
                    mycom.Parameters.AddWithValue("@tel", ADHelper.Prop(se, "telephonenumber"));
                    mycom.Parameters.AddWithValue("@mobile", ADHelper.Prop(se, "mobile"));

                    mycom.ExecuteNonQuery();
                }
                catch { failed++; }


            }
            myconn.Close();

            // Example: 40 results with 3 throwing produce a message that reports 3 failed users;
            // with no failures a plain completion message is shown.
            Helper.Result(this, failed == 0 ? "操作完成" : "操作完成，" + failed + "个用户导入失败");




        }

        protected void btn_test_Click1(object sender, EventArgs e)
        {
            DirectoryEntry entry = new DirectoryEntry(txt_ad.Text);
            DirectorySearcher ds = new DirectorySearcher(entry);
            ds.Filter = "(&(objectClass=user)(objectCategory=person)(|(samaccountname=" + EscapeLdap(txt_username.Text) + ")))";
            SearchResult se = null;
            try
            {
                // Any search error is swallowed, so an unreachable or malformed path gets the same
                // failure message as an absent account.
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

        /// <summary>
        /// Escapes LDAP filter special characters as a backslash plus two hex digits, e.g. a*(b)
        /// becomes a\2a\28b\29, so typed text matches literally instead of changing the filter.
        /// Null gives an empty string.
        /// </summary>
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
