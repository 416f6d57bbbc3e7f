/*
 * Imports users straight from the directory path typed into txt_ad. btn_test_Click1 checks that
 * one escaped account name can be found under that path. btn_imports_Click reads every
 * person-category user and inserts those whose username is not yet in users_users; existing rows
 * are not updated. A failure on one user is counted and the loop moves on, and the final message
 * reports how many users failed.
 */
using System;
using System.Text;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Helpdesk.BLL;
using System.Data.SqlClient;

namespace Vote.Admin
{
    public partial class Imports_AD_Users2 : AdmBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }
        protected void btn_imports_Click(object sender, EventArgs e)
        {
            SqlConnection conn = new SqlConnection(Helper.GetCon());

            SqlCommand cmd = new SqlCommand();

            System.DirectoryServices.DirectoryEntry dEntry = new System.DirectoryServices.DirectoryEntry(this.txt_ad.Text);
            System.DirectoryServices.DirectorySearcher mySearcher = new System.DirectoryServices.DirectorySearcher(dEntry);
            // Matches objects of class user and category person that have any sAMAccountName
            // value.
            mySearcher.Filter = "(&(objectClass=user)(objectCategory=person)(|(samaccountname=*)))";


            System.DirectoryServices.SearchResultCollection mySearchResultColl = mySearcher.FindAll();

            conn.Open();
            cmd.Connection = conn;

            // The count is read once, and the loop indexes the collection up to it.
            int count = mySearchResultColl.Count;
            int failed = 0;

            for (int i = 0; i < count; i++)
            {
                System.DirectoryServices.SearchResult v = mySearchResultColl[i];

                // Only inserts are performed. A username already present is left exactly as
                // stored.
                cmd.CommandText = " \r\n                    if(not exists( select * from users_users where username=@username ))"
                    + "\r\n                    begin\r\n                    INSERT INTO "
                    + "users_users(username,displayname,email,Department,tel)\r\n                        "
                    + "values(@username,@displayname,@email,@Department,@tel) \r\n                    end \r\n                ";
                // Any exception for a single user increments failed and the loop continues, so 3
                // failures out of 50 still import the rest.
                try
                {
                    //嵌入参数

                    cmd.Parameters.Clear();

                    // Each column's value is read from the search result through ADHelper.Prop
                    // using the named directory attribute.
                    cmd.Parameters.AddWithValue("@username", ADHelper.Prop(v, "sAMAccountname"));
                    cmd.Parameters.AddWithValue("@displayname", ADHelper.Prop(v, "DisplayName"));
                    cmd.Parameters.AddWithValue("@email", ADHelper.Prop(v, "mail"));
                    cmd.Parameters.AddWithValue("@Department", ADHelper.Prop(v, "Department"));
                    cmd.Parameters.AddWithValue("@tel", ADHelper.Prop(v, "telephonenumber"));
                    cmd.ExecuteNonQuery();
                }
                catch { failed++; }
            }

            conn.Close();

            Helper.Result(this, failed == 0 ? "操作完成" : "操作完成，" + failed + "个用户导入失败");

        }

        protected void btn_test_Click1(object sender, EventArgs e)
        {
            System.DirectoryServices.DirectoryEntry dEntry = new System.DirectoryServices.DirectoryEntry(this.txt_ad.Text);
            System.DirectoryServices.DirectorySearcher mySearcher = new System.DirectoryServices.DirectorySearcher(dEntry);
            // The typed name is escaped so that it is matched literally inside the filter.
            mySearcher.Filter = "(&(objectClass=user)(objectCategory=person)(|(samaccountname=" + EscapeLdapFilter(txt_username.Text) + ")))";
            System.DirectoryServices.SearchResult result = null;
            try
            {
                // Any search error, such as a bad path, is swallowed and handled the same way as
                // finding no match.
                result = mySearcher.FindOne();
            }
            catch
            {

            }

            if (result == null)
            {
                Helper.Result(this, "很遗憾，操作失败");
                return;
            }


            Helper.Result(this, "恭喜你测试成功，请单击导入数据");
        }

        /// <summary>
        /// Replaces each filter-special character with a backslash and its two-digit hex code, so
        /// "a*b" becomes "a\2ab" and "(x)" becomes "\28x\29". Null or empty input is returned
        /// unchanged.
        /// </summary>
        private static string EscapeLdapFilter(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return value;
            }

            StringBuilder sb = new StringBuilder();
            foreach (char c in value)
            {
                switch (c)
                {
                    case '\\':
                        sb.Append("\\5c");
                        break;
                    case '*':
                        sb.Append("\\2a");
                        break;
                    case '(':
                        sb.Append("\\28");
                        break;
                    case ')':
                        sb.Append("\\29");
                        break;
                    case '\0':
                        sb.Append("\\00");
                        break;
                    default:
                        sb.Append(c);
                        break;
                }
            }
            return sb.ToString();
        }
    }
}
