/*
 * Creates department records from the departments of directory users. The handler collects each
 * user's Department from ADHelper and drops duplicates that differ only in case, using
 * DeptComparer. It then inserts each name missing from users_dept as a top-level entry with
 * parentid 0, all over a single open connection and one reused command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
namespace Dotnet.Admin
{
    public partial class Users_Imports_AD_Dept : AdmBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void btn_import_Click(object sender, EventArgs e)
        {
            // An empty filter string is passed to the search.
            List<ADUserInfo> users = ADHelper.SearchAdUsers("");
            List<Dept> depts = new List<Dept>();
            foreach (ADUserInfo info in users)
            {
                depts.Add(new Dept(info.Department));
            }

            var deptlist = depts.Distinct(new DeptComparer());

            using (System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(Helper.GetCon()))
            {
                using (System.Data.SqlClient.SqlCommand cmd = new System.Data.SqlClient.SqlCommand())
                {


                    cmd.Connection = conn;
                    // Allows each statement to run for up to 900 seconds.
                    cmd.CommandTimeout = 900;
                    conn.Open();

                    foreach (Dept dept in deptlist)
                    {
                        // The existence check makes re-running the import add only names not
                        // already present.
                        cmd.CommandText = @" 
                if(not exists( select * from users_dept where catname=@catname ))
                begin  
                   INSERT INTO users_dept(catname,parentid)
                   values(@catname,0) 
                end 
               ";


                        // Clearing the parameters after each run keeps exactly one @catname on the
                        // reused command.
                        cmd.Parameters.AddWithValue("@catname", dept.Name);
                        cmd.ExecuteNonQuery();
                        cmd.Parameters.Clear();

                    }

                    conn.Close();
                    Helper.Result(this, "操作成功，重新打开‘部门管理’链接可以看到效果");
                }
            }

        }


    }

    /// <summary>
    /// Treats two departments as equal when their names match while ignoring case, so "Sales" and
    /// "SALES" count once.
    /// </summary>
    class DeptComparer: IEqualityComparer<Dept>
    {
        public bool Equals(Dept x, Dept y)
        {
            return x.Name.ToLower() == y.Name.ToLower();
        }

        public int GetHashCode(Dept dept)
        {
            return dept.Name == null ? 0 : dept.Name.GetHashCode();
        }
    }


    public class Dept
    {
        public string Name { get; set; }

        public Dept(string name)
        {
            Name = name;
        }
    }
}
