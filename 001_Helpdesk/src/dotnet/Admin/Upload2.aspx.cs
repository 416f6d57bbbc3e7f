/*
 * Crops the picture named by the orginFile session key, using corner coordinates posted as x1, y1,
 * x2 and y2, and writes the crop to a temp file. It then scales the crop into a 200 by 250 JPEG in
 * a monthly uploads folder. Finally it writes script that passes the new path and the original
 * path to the opener window's ResetImg and closes the popup.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing;
using System.Drawing.Imaging;
namespace Dotnet.Admin
{
    public partial class Upload2 : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void Button1_Click(object sender, EventArgs e)
        {


            // x2 and y2 are the far corner, not a size. Values are rounded to whole pixels, and a
            // missing field makes float.Parse throw before the session check runs.
            int x = Convert.ToInt32(float.Parse(Request.Form["x1"]));
            int w = Convert.ToInt32(float.Parse(Request.Form["x2"]));

            int y = Convert.ToInt32(float.Parse(Request.Form["y1"]));
            int h = Convert.ToInt32(float.Parse(Request.Form["y2"]));


            if (Session["orginFile"] == null)
            {
                return;
            }

            string virtualPath = AppHelper.GetAppPath();
            string uploadsStr = "uploads/";


            //目录

            string oldpath, smallpath;
            Bitmap mp, SImage;
            int sizea, sizeb;

            string webPicPath;
            oldpath = virtualPath + uploadsStr + DateTime.Now.ToString("yyyy-MM") + "/";
            if (!System.IO.Directory.Exists(Server.MapPath(oldpath)))
            {
                System.IO.Directory.CreateDirectory(Server.MapPath(oldpath));
            }

            // The temp and saved files share this stamp, which only goes down to the second, so
            // two crops in the same second write the same files.
            string filename2 = DateTime.Now.ToString("yyyyMMddHHmmss");


            smallpath = AppHelper.GetAppPath() + "temp/T" + filename2 + ".jpg";

            webPicPath = oldpath + "S" + filename2 + ".jpg";







            // Example: x1=10, y1=20, x2=110, y2=220 gives a 100 by 200 bitmap filled from source
            // pixels 10..109 and 20..219. A zero or negative span makes the Bitmap constructor
            // throw, and a corner past the source edge makes GetPixel throw.
            using (mp = new Bitmap(Server.MapPath(Session["orginFile"].ToString())))
            using (SImage = new Bitmap(w - x, h - y))
            {
                for (sizea = 0; sizea < w - x; sizea++)
                    for (sizeb = 0; sizeb < h - y; sizeb++)
                    {
                        SImage.SetPixel(sizea, sizeb, mp.GetPixel(x + sizea, y + sizeb));
                    }
                /* 设置存放小图的路径 */


                SImage.Save(Server.MapPath(smallpath), System.Drawing.Imaging.ImageFormat.Bmp);
            }




            /*---生成小图--*/

            MakeSLT(Server.MapPath(smallpath), Server.MapPath(webPicPath));



            this.Page.RegisterClientScriptBlock("ok", "<script>window.opener.ResetImg('" + webPicPath + "','" + Session["orginFile"].ToString() + "');  window.close();</script>");


        }

        /* --生成小图的函数-- */
        private void MakeSLT(string oldImagePath, string newImagePath)
        {
            // The output is always 200 by 250, so a crop with a different aspect ratio is
            // stretched to fit.
            int newWidth = 200;

            int newHeight = 250;
            int quality = 100;
            using (System.Drawing.Image image = System.Drawing.Image.FromFile(oldImagePath))
            using (System.Drawing.Image newimage = image.GetThumbnailImage(newWidth, newHeight, new System.Drawing.Image.GetThumbnailImageAbort(ThumbnailCallback), new System.IntPtr()))
            using (System.Drawing.Bitmap b = new System.Drawing.Bitmap(newimage))
            {
                System.Drawing.Imaging.ImageCodecInfo[] icis = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders();
                System.Drawing.Imaging.ImageCodecInfo ici = null;
                // If several encoders report image/jpeg, the last one wins; if none does, ici
                // stays null.
                foreach (System.Drawing.Imaging.ImageCodecInfo i in icis)
                {
                    if (i.MimeType == "image/jpeg")
                        ici = i;
                }

                System.Drawing.Imaging.EncoderParameters ep = new System.Drawing.Imaging.EncoderParameters();
                ep.Param[0] = new System.Drawing.Imaging.EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)quality);
                b.Save(newImagePath, ici, ep);
            }
        }

        /* --生成小图要用到的CallBack函数，用来终止生成图片操作--*/
        public bool ThumbnailCallback()
        {
            return true;
        }


    }
}
