/*
 * Lists users from users_users in a repeater, filtered by the department picked in ddl_dept; the
 * first load binds the departments and then the users, and each department change rebinds the
 * users.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Dotnet.Common
{
    public partial class Pop_Users : System.Web.UI.Page
    {
        string sql = "";
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {
                int num = int.Parse(DBHelper.Instance.ExeScalar(" select count(*) from users_users ").ToString());
                // With more than 100 users, BindDept gets false; with 100 or fewer it gets true.
                if (num > 100)
                {
                    UsersHelper.BindDept(ddl_dept, false);
                }
                else
                {
                    UsersHelper.BindDept(ddl_dept, true);
                }
                BindUsers();
            }
        }

        public void BindUsers()
        {
            sql = " select  uid, username, displayname, Department, Tel, email,pinyin,StaffCode from users_users ";

            // An empty selected value means no filter, so every user is listed; single quotes are
            // doubled before the department goes into the SQL text.
            if (ddl_dept.SelectedItem.Value != "")
            {
                sql += " where Department='" + ddl_dept.SelectedItem.Value.Replace("'", "''") + "'";
            }
            rpt_user.DataSource = DBHelper.Instance.ExeDataSet(sql);
            rpt_user.DataBind();
        }

        protected void ddl_dept_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindUsers();
        }
    }
}
