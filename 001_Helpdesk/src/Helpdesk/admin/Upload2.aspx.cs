/*
 * Crops the image whose virtual path is in Session["orginFile"] to the rectangle posted as x1, y1,
 * x2 and y2. The crop is saved to a temp file, and MakeSLT turns it into a 200×250 JPEG in a
 * per-month uploads folder. The opener window's ResetImg then receives the new and original paths,
 * and this window closes. The steps must run in this order, because MakeSLT reads the temp file
 * written by the crop step.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Drawing;
using System.Drawing.Imaging;
using Helpdesk.BLL;
using System.IO;

namespace Zennemex.Admin
{
    public partial class Upload2 : AdmBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {


        }

        protected void Button1_Click(object sender, EventArgs e)
        {
            // Coordinates arrive as float text and are rounded to whole pixels; Convert.ToInt32
            // rounds halves to even, so 10.5 gives 10 and 11.5 gives 12.
            int x1 = Convert.ToInt32(float.Parse(Request.Form["x1"]));
            int x2 = Convert.ToInt32(float.Parse(Request.Form["x2"]));
            int y1 = Convert.ToInt32(float.Parse(Request.Form["y1"]));
            int y2 = Convert.ToInt32(float.Parse(Request.Form["y2"]));

            //图片不存在
            if (Session["orginFile"] == null)
            {

                // Without an original image in the session, the method returns without any
                // message.
                return;
            }

            string upath = AppHelper.GetAppPath() + "uploads/";

            // Thumbnails go into a folder named after the current year and month under uploads.
            string filepath = upath + DateTime.Now.ToString("yyyy-MM") + "/";
            if (!Directory.Exists(Server.MapPath(filepath)))
            {
                Directory.CreateDirectory(Server.MapPath(filepath));
            }
            //创建一个图片文件夹

            string filename = DateTime.Now.ToString("yyyyMMddHHmmss");
            // The temp file and the thumbnail share a second-resolution stamp, prefixed T and S.
            string tempfilepath = AppHelper.GetAppPath() + "temp/T" + filename + ".jpg";
            string smallpath = filepath + "S" + filename + ".jpg";

            using (Bitmap oldbit = new Bitmap(Server.MapPath(Session["orginFile"].ToString())))
            {
                // x2 and y2 are exclusive bounds, so on a 300-pixel-wide image x1=0 and x2=300
                // gives a 300-column crop.
                if (x1 < 0 || y1 < 0 || x2 <= x1 || y2 <= y1 || x2 > oldbit.Width || y2 > oldbit.Height)
                {
                    Helper.Result(this, "请在图片内选择裁剪区域");
                    return;
                }
                using (Bitmap newbit = new Bitmap((x2 - x1), (y2 - y1)))
                {
                    // Pixel (i, j) of the crop is copied from (x1+i, y1+j) of the original.
                    for (int i = 0; i < (x2 - x1); i++)
                    {
                        for (int j = 0; j < (y2 - y1); j++)
                        {
                            newbit.SetPixel(i, j, oldbit.GetPixel(x1 + i, y1 + j));
                        }
                    }



                    // The temp file is written in BMP format despite its .jpg name. Image.FromFile
                    // in MakeSLT identifies the format from the content.
                    newbit.Save(Server.MapPath(tempfilepath), System.Drawing.Imaging.ImageFormat.Bmp);
                }
            }

            // This runs after both bitmaps are disposed, so the temp file is fully written and
            // closed.
            MakeSLT(Server.MapPath(tempfilepath), Server.MapPath(smallpath));



            Page.RegisterClientScriptBlock("ok", "<script>window.opener.ResetImg('" + smallpath + "','" + Session["orginFile"].ToString() + "');  window.close();</script>");

        }


        private void MakeSLT(string oldImagePath, string newImagePath)
        {
            // The fixed 200×250 size ignores the aspect ratio, so a 400×400 crop is stretched to
            // 200×250.
            int new_width = 200;
            int new_height = 250;
            int quality = 100;

            using (System.Drawing.Image image = System.Drawing.Image.FromFile(oldImagePath))
            using (System.Drawing.Image thumbnail = image.GetThumbnailImage(new_width, new_height, new System.Drawing.Image.GetThumbnailImageAbort(ThumbnailCallback), IntPtr.Zero))
            using (Bitmap bitmap = new Bitmap(thumbnail))
            {
                ImageCodecInfo jpgEncoder = null;
                //获得jpg的编码函数
                System.Drawing.Imaging.ImageCodecInfo[] codecs = System.Drawing.Imaging.ImageCodecInfo.GetImageEncoders();
                foreach (System.Drawing.Imaging.ImageCodecInfo codec in codecs)
                {
                    // The loop keeps the last encoder whose MIME type is image/jpeg.
                    if (codec.MimeType == "image/jpeg")
                        jpgEncoder = codec;
                }

                // The parameterless EncoderParameters holds one slot, which is set to quality 100.
                EncoderParameters encoderParams = new EncoderParameters();
                //设置图片质量度
                encoderParams.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, (long)quality);

                bitmap.Save(newImagePath, jpgEncoder, encoderParams);
            }



        }


        /// <summary>
        /// Supplied as the abort delegate that GetThumbnailImage requires, and always returns true.
        /// </summary>
        public bool ThumbnailCallback()
        {
            return true;
        }
    }
}
