/*
 * Saves an uploaded picture through AppHelper, keeps the result in session as orginFile, then
 * redirects to Upload2.aspx.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Helpdesk.BLL;

namespace Zennemex.Admin
{
    public partial class Upload : AdmBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            // With no posted file, the click does nothing.
            if (this.f.HasFile)
            {
                //以日期目录来储存图片
                String ofile = AppHelper.SavePicture(this.f, 1000, 900);
                Session["orginFile"] = ofile;
                // Redirect ends the response by default, so the session write must come first.
                Response.Redirect("Upload2.aspx");
            }
        }
    }
}
