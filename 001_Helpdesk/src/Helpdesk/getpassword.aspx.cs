/*
 * Lets a user ask for their account details by email. The button handler cleans the typed address,
 * calls UsersHelper.SendCode and shows a success or failure message through Helper.Result.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Worklog
{
    public partial class getpassword : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void btn_getpassword_Click(object sender, EventArgs e)
        {
            string email = myemail.Text;
            // Spaces and percent signs are removed before the lookup, so an address pasted with
            // stray spaces still matches.
            email = email.Replace(" ", "").Replace("%", "");
            // A false result covers both an unknown email and a system error, and the message
            // shown does not tell them apart.
            if (UsersHelper.SendCode(email))
            {
                Helper.Result(this, "系统已经把账户发送到您的邮件里，由于网络延时，可能需要几分钟");
            }
            else
            {
                Helper.Result(this, "该邮件对应的账户不存在或者系统发生错误");
            }

        }
    }
}
