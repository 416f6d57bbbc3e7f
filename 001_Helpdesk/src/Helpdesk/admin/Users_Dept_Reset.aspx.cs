/*
 * Rebuilds users_dept from the distinct non-empty department names in users_users, then drops the
 * cached department data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
namespace Dotnet.Admin
{
    public partial class Users_Dept_Reset : AdmBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            // Department!='' also leaves out NULL departments, because a comparison with NULL is
            // never true.
            string sql = @"
            truncate table users_dept
            insert into users_dept(catname)
            select distinct Department from users_users where  Department!='' 
            ";

            DBHelper.Instance.ExeNonquery(sql);
            // Removing both cache keys makes later readers fetch the rebuilt list rather than the
            // one from before the truncate.
            Cache.Remove("deptstring");
            Cache.Remove("dept");
            Helper.Result(this, "操作成功");
        }
    }
}
