/*
 * Rebuilds users_dept from scratch in a single batch: the truncate empties it and the insert
 * refills it with one row for each distinct Department value in users_users.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
namespace Appform.Admin
{
    public partial class Reset_Dept : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            string sql = @"
truncate table users_dept
insert into users_dept(catname)
select distinct Department from users_users 
";

            DBHelper.Instance.ExeNonquery(sql);
            Helper.Result(this, "操作成功");
        }
    }
}
