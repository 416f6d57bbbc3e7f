/*
 * On every load the page fills lt_dept with the names from users_dept, sorted by orderid, as
 * HTML-encoded menu items. On submit it passes the form fields to UsersHelper.Register. A positive
 * result is treated as the new user's id and leads to a redirect and a success message. Any other
 * result shows the message in the else branch.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

namespace Book
{
    public partial class Register : System.Web.UI.Page
    {


        protected void Page_Load(object sender, EventArgs e)
        {
            // This runs on postbacks too, so lt_dept is cleared before the loop and the items are
            // rebuilt each time rather than added twice.
            DataSet dsDepts = DBHelper.Instance.ExeDataSet(" select catname from users_dept order by orderid asc");
            int i = 0;
            lt_dept.Text = "";
            foreach (DataRow dr in dsDepts.Tables[0].Rows)
            {
                // Each item gets an id from the row counter: the first row is dept0, the third
                // dept2, and so on.
                lt_dept.Text += "     <DIV class=menuItem id=dept" + i + ">" + HttpUtility.HtmlEncode(dr["catname"].ToString()) + "</DIV>";
                i = i + 1;
            }
        }

        protected void submit_Click(object sender, EventArgs e)
        {
            string userName = username.Text;
            string userPass = password.Text;
            string email1 = email.Text;
            string department = txt_department.Text;
            string mobile = tel.Text;
            string office1 = office.Text;
            string fax1 = fax.Text;
            // Only a result greater than zero counts as success. Zero or a negative value falls to
            // the else branch.
            int state = UsersHelper.Register(userName, userPass, txt_displayname.Text, office1, fax1, mobile, email1, department, image_small.Text, "", txt_title.Text, txt_staffcode.Text, txt_intro.Text);

            if (state > 0)
            {

                // The id is passed as the user name with a persistent cookie. Because endResponse
                // is false, the page keeps running, so the two Helper calls below still execute
                // after the redirect is set.
                Response.Redirect(FormsAuthentication.GetRedirectUrl(state.ToString(), true), false);
                Helper.Refresh("users_users_");
                Helper.Result(this, "注册成功", "default.aspx");
            }
            else
            {

                Helper.Result(this, "用户名存在");
            }

        }



    }
}
