/*
 * Signs a user in, checking the directory or the local user store depending on Helper.IsUseAd,
 * then redirects to the URL FormsAuthentication.GetRedirectUrl returns.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Security;

namespace Helpdesk
{
    public partial class Login : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }
        protected void Button1_Click(object sender, EventArgs e)
        {
            // The previous session is abandoned before any check, so a failed attempt also ends
            // it.
            Session.Abandon();
            if (Helper.IsUseAd)
            {

                bool isOk = ADHelper.LoginByAccount(this.txt_username.Text, txt_pwd.Text);

                if (isOk)
                {
                    int uid = UsersHelper.LoginAd(this.txt_username.Text);
                    // The local user id from LoginAd is passed as the user name when
                    // GetRedirectUrl computes the target.
                    Response.Redirect(FormsAuthentication.GetRedirectUrl(uid.ToString(), true));
                    
                }
                else
                {
                    Helper.Result(this, "登录失败");
                }

                return;
            }
            LoginForm();

        }

        public void LoginForm()
        {
            // A positive return value is the user id; zero or less means the name or password did
            // not match.
            int isOk = UsersHelper.Login(this.txt_username.Text, txt_pwd.Text);
            if (isOk > 0)
            {
                Response.Redirect(FormsAuthentication.GetRedirectUrl(isOk.ToString(), true));
            }
            else
            {
                Helper.Result(this, "用户名或者密码错误");
            }
        }
    }

}
