/*
 * Saves an uploaded picture through AppHelper.SavePicture, keeps the returned path in the
 * orginFile session key, and redirects to upload2.aspx, which reads that key to crop the image.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
namespace Dotnet.Admin
{
    public partial class Upload : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            if (f.HasFile)
            {
                //判断文件存在与否
                string path = AppHelper.SavePicture(f, 1000, 900);/* 上传图片 */

                Session["orginFile"] = path;

                Response.Redirect("upload2.aspx");
            }
        }


    }
}
