/*
 * Adds to users_dept every department name found on the users returned by ADHelper.SearchAdUsers,
 * each as a top-level entry with parentid 0. Names are deduplicated without regard to case through
 * DeptComparer, and each insert is skipped in SQL when the name already exists. Rerunning the
 * import therefore adds only departments that are new. All statements run on one connection that
 * stays open for the whole loop.
 */
using System;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Helpdesk.BLL;
using System.Data.SqlClient;
using System.Linq;

namespace Vote.Admin
{
    public partial class Imports_AD_Dept : AdmBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        protected void btn_import_Click(object sender, EventArgs e)
        {

            List<ADUserInfo> users = ADHelper.SearchAdUsers("");
            List<Dept> lst = new List<Dept>();

            foreach (ADUserInfo u in users)
            {
               lst.Add(new Dept(u.Department));
            }

            // Distinct uses DeptComparer, so "Sales" and "sales" count as one department, and the
            // first one seen is kept.
            var deptlist = lst.Distinct(new DeptComparer());
            
            SqlConnection conn = new SqlConnection(Helper.GetCon());
            SqlCommand cmd = new SqlCommand();

            cmd.Connection = conn;
            // Each statement may run for up to 900 seconds.
            cmd.CommandTimeout = 900;
            conn.Open();

            foreach (Dept dept in deptlist)
            {

                // The existence check inside the statement makes each insert conditional, so
                // existing names are left untouched.
                cmd.CommandText = " \r\n                if(not exists( select * from users_dept where catname=@catname ))\r\n                "
                    + "begin  \r\n                   INSERT INTO users_dept(catname,parentid)\r\n                   "
                    + "values(@catname,0) \r\n                end \r\n               ";
                cmd.Parameters.AddWithValue("@catname", dept.Name);
                cmd.ExecuteNonQuery();
                // Clearing the parameters lets the next iteration add @catname again on the same
                // command object.
                cmd.Parameters.Clear();

            }

            conn.Close();

            Helper.Result(this,"操作成功，重新打开‘部门管理’链接可以看到效果");
        }
    }
    /// <summary>
    /// Compares departments by name, ignoring case by lowering both sides.
    /// </summary>
    class DeptComparer : IEqualityComparer<Dept>
    {
        public bool Equals(Dept x, Dept y)
        {
            return x.Name.ToLower() == y.Name.ToLower();

        }
        public int GetHashCode(Dept dept)
        {
            // Names that are equal under Equals also hash alike, because both are lowered first. A
            // null name hashes to 0.
            int hashName = dept.Name == null ? 0 : dept.Name.ToLower().GetHashCode();

            return hashName;
        }
    }
    /// <summary>
    /// Holds a single department name for deduplication.
    /// </summary>
    public class Dept
    {
        public string Name
        {
            get;
            set;
        }

        public Dept(string name)
        {
            this.Name = name;
        }
    }
}
