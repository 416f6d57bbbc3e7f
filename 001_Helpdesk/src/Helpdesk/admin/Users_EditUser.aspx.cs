/*
 * Adds, edits or deletes a single user. Page_Load reads the id query value into uid on every
 * request, so the button handlers see the same user on postback. On first load, a missing or
 * non-positive id sets up add mode. Any other id sets up edit mode, with the user's stored fields
 * copied into the form. The buttons pass the form values to UsersHelper.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
namespace Dotnet.Admin
{
    public partial class Users_EditUser : AdmBase
    {

        /// <summary>
        /// Stays 0 when no id is given, which means add mode.
        /// </summary>
        public int uid = 0;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (Request.QueryString["id"] != null)
            {
                // A non-numeric id throws here.
                uid = int.Parse(Request.QueryString["id"]);
            }

            if (!this.Page.IsPostBack)
            {

                if (uid <= 0)
                {
                    update.Visible = false;
                    del.Visible = false;
                    add.Visible = true;
                    username.ReadOnly = false;
                    return;
                }

                // In edit mode the password panel and its required-field validator are hidden.
                pl_pwd.Visible = false;
                RequiredFieldValidator1.Visible = false;

                username.ReadOnly = true;
                update.Visible = true;
                del.Visible = true;
                add.Visible = false;




                System.Data.DataTable dt = UsersHelper.GetUserInfoById(uid);
                if (dt.Rows.Count > 0)
                {
                    System.Data.DataRow dr = dt.Rows[0];
                    username.Text = dr["username"].ToString();
                    email.Text = dr["email"].ToString();
                    mobile.Text = dr["mobile"].ToString();
                    department.Text = dr["department"].ToString();
                    displayname.Text = dr["displayname"].ToString();
                    tel.Text = dr["tel"].ToString();

                    fax.Text = dr["fax"].ToString();
                    office.Text = dr["office"].ToString();
                    title.Text = dr["title"].ToString();
                    staffcode.Text = dr["staffcode"].ToString();
                    image_small.Text = dr["avtor"].ToString();
                    intro.Text = dr["intro"].ToString();

                    // Each flag counts as set only when it is stored as "1".
                    issec.Checked = dr["issec"].ToString() == "1" ? true : false;
                    ismgr.Checked = dr["ismgr"].ToString() == "1" ? true : false;
                    isstaff.Checked = dr["isstaff"].ToString() == "1" ? true : false;

                    try
                    {
                        // FindByValue returns null when no item matches. The exception that
                        // follows is swallowed, which leaves the list's default choice selected.
                        sex.Items.FindByValue(dr["sex"].ToString()).Selected = true;
                    }
                    catch
                    {

                    }

                    // Passes the avatar path to the client-side ResetImg function as both of its
                    // arguments.
                    this.Page.RegisterStartupScript("initimg", "<script>ResetImg('" + image_small.Text + "','" + image_small.Text + "');</script>");


                }



            }
        }

        protected void update_Click(object sender, EventArgs e)
        {
            // Both branches save in the same way. In AD mode the message says the data will be
            // fetched again at the next login, and Result is used instead of ResultRefresh.
            if (Helper.IsUseAd)
            {
                UsersHelper.UpdateUser(uid, username.Text, password.Text, email.Text, department.Text, displayname.Text, tel.Text, fax.Text, office.Text, title.Text, staffcode.Text, image_small.Text, sex.SelectedItem.Value, intro.Text, mobile.Text);
                Helper.Result(this, "更新成功，但是在AD模式下，系统会再用户下次登陆时，重新从服务器上获取用户资料");
            }
            else
            {
                UsersHelper.UpdateUser(uid, username.Text, password.Text, email.Text, department.Text, displayname.Text, tel.Text, fax.Text, office.Text, title.Text, staffcode.Text, image_small.Text, sex.SelectedItem.Value, intro.Text, mobile.Text);
                Helper.ResultRefresh(this, "更新成功");
            }
        }

        protected void add_Click(object sender, EventArgs e)
        {
            // This local uid hides the field. A value above 0 counts as success, and any other
            // value is reported as an existing username.
            int uid = UsersHelper.AddUser(username.Text, password.Text, displayname.Text, office.Text, fax.Text, tel.Text, email.Text, department.Text, image_small.Text, sex.SelectedItem.Value, title.Text, staffcode.Text, intro.Text,mobile.Text);
            if (uid > 0)
            {

                Helper.ResultRefresh(this, "添加成功");
            }
            else
            {
                Helper.Result(this, "用户名存在");
            }

        }
        protected void del_Click(object sender, EventArgs e)
        {
            UsersHelper.DeleteUser(uid);
            // Redirecting without an id reopens the page in add mode.
            Response.Redirect("Users_EditUser.aspx");

        }
    }
}
