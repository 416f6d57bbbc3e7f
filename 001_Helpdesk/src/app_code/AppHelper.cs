/*
 * Stores uploads under uploads/yyyy-MM/ below the site's virtual root and returns the virtual path
 * for later links. NewPath creates the month folder on disk and names the file from the current
 * time to the millisecond. SaveFile keeps the upload's bytes with a lower-cased extension, while
 * SavePicture decodes the upload as an image and re-encodes it as JPEG.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Web;
using System.Web.UI.WebControls;

/// <summary>
/// 站点路径与上传文件
/// </summary>
public class AppHelper
{
    /// <summary>
    /// 站点虚拟根目录，以/结尾
    /// </summary>
    public static string GetAppPath()
    {
        return VirtualPathUtility.AppendTrailingSlash(HttpRuntime.AppDomainAppVirtualPath);
    }

    /// <summary>
    /// 以日期目录 uploads/yyyy-MM/ 储存文件，返回虚拟路径
    /// </summary>
    private static string NewPath(string extension)
    {
        string folder = GetAppPath() + "uploads/" + DateTime.Now.ToString("yyyy-MM") + "/";
        Directory.CreateDirectory(HttpContext.Current.Server.MapPath(folder));
        return folder + DateTime.Now.ToString("yyyyMMddHHmmssfff") + extension;
    }

    public static string SaveFile(FileUpload f)
    {
        string path = NewPath(Path.GetExtension(f.FileName).ToLower());
        f.SaveAs(HttpContext.Current.Server.MapPath(path));
        return path;
    }

    /// <summary>
    /// 保存图片，超过maxWidth*maxHeight时按比例缩小
    /// </summary>
    public static string SavePicture(FileUpload f, int maxWidth, int maxHeight)
    {
        string path = NewPath(".jpg");
        using (System.Drawing.Image img = System.Drawing.Image.FromStream(f.PostedFile.InputStream))
        {
            // Scale is capped at 1 so small images are never enlarged; 1600x1200 into 800x800
            // gives min(0.5, 0.667)=0.5, so 800x600.
            double scale = Math.Min(1.0, Math.Min((double)maxWidth / img.Width, (double)maxHeight / img.Height));
            using (Bitmap bmp = new Bitmap(img, Math.Max(1, (int)(img.Width * scale)), Math.Max(1, (int)(img.Height * scale))))
            {
                bmp.Save(HttpContext.Current.Server.MapPath(path), ImageFormat.Jpeg);
            }
        }
        return path;
    }
}
