/*
 * Lets the signed-in user view and edit their own profile. On the first request, Page_Load sends a
 * visitor whose UserHelper.GetUserId is not positive to login.aspx, then fills the form from the
 * first row UsersHelper.GetUserInfoById returns. submit_Click sends every form field back through
 * UsersHelper.UpdateUser under that same id. When Helper.IsUseAd is set, the update still runs,
 * but a different message is shown and the method returns early.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Helpdesk;
using System.Data;
using System.Data.SqlClient;


namespace Book
{
    public partial class MyProfile : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!this.Page.IsPostBack)
            {

                if (UserHelper.GetUserId <= 0)
                {
                    // The one-argument Redirect ends the response, so a visitor who is not signed
                    // in never reaches the profile lookup below.
                    Response.Redirect("login.aspx");
                }
                if (!this.Page.IsPostBack)
                {
                    DataTable dt = UsersHelper.GetUserInfoById(UserHelper.GetUserId);
                    // With no matching row, every control keeps the value it has in the markup.
                    if (dt.Rows.Count > 0)
                    {
                        DataRow dr = dt.Rows[0];
                        username.Text = dr["username"].ToString();
                        email.Text = dr["email"].ToString();
                        department.Text = dr["department"].ToString();
                        txt_displayname.Text = dr["displayname"].ToString();
                        tel.Text = dr["tel"].ToString();
                        fax.Text = dr["fax"].ToString();
                        office.Text = dr["office"].ToString();
                        txt_title.Text = dr["title"].ToString();
                        txt_staffcode.Text = dr["staffcode"].ToString();
                        image_small.Text = dr["avtor"].ToString();
                        txt_intro.Text = dr["intro"].ToString();
                        mobile.Text = dr["mobile"].ToString();
                        // Flag columns are compared as text, so only the value "1" ticks a box.
                        // Any other value, including DBNull (which ToString turns into an empty
                        // string), leaves it clear.
                        cb_issec.Checked = dr["issec"].ToString() == "1" ? true : false;
                        cb_ismgr.Checked = dr["ismgr"].ToString() == "1" ? true : false;
                        cb_isstaff.Checked = dr["isstaff"].ToString() == "1" ? true : false;
                        try
                        {
                            // FindByValue returns null when no dropdown item has the stored value.
                            // The resulting exception is caught, so the dropdown keeps its default
                            // selection.
                            ddl_sex.Items.FindByValue(dr["sex"].ToString()).Selected = true;
                        }
                        catch
                        {
                        }
                    }
                }
            }

        }


        protected void submit_Click(object sender, EventArgs e)
        {



            bool isstaff = this.cb_isstaff.Checked;
            bool ismgr = this.cb_ismgr.Checked;
            bool issec = this.cb_issec.Checked;

            // In directory mode the local row is still updated. The message warns that the
            // directory server overwrites these fields at the next login.
            if (Helper.IsUseAd)
            {
                UsersHelper.UpdateUser(UserHelper.GetUserId, username.Text, password.Text, email.Text, department.Text, txt_displayname.Text, tel.Text, fax.Text, office.Text, txt_title.Text, txt_staffcode.Text, image_small.Text, ddl_sex.SelectedItem.Value, txt_intro.Text, mobile.Text);
                Helper.Result(this, "本地更新成功,但是在集成域AD模式下，windows server会在下次登录时，再次覆盖本次更新，请联系管理员在服务器上更新。");

                return;
            }

            // The row to update comes from UserHelper.GetUserId on this request, not from any form
            // field.
            UsersHelper.UpdateUser(UserHelper.GetUserId, username.Text, password.Text, email.Text, department.Text, txt_displayname.Text, tel.Text, fax.Text, office.Text, txt_title.Text, txt_staffcode.Text, image_small.Text, ddl_sex.SelectedItem.Value, txt_intro.Text, mobile.Text);


            Helper.Result(this, "操作成功");
            Helper.Result(this, "更新成功");

        }
    }
}
