/// <summary>
/// 文件类型图标，位于 ~/admin/icon/
/// </summary>
public class FileIcon
{
    public static string GetIcon(string extension)
    {
        // Matching is exact and case-sensitive, so the extension must be lower-case with its dot:
        // ".JPG" or "jpg" falls to file.gif. The returned path starts at /icon/, without the admin
        // folder.
        switch (extension)
        {
            case ".jpg": case ".jpeg": case ".gif": case ".png": case ".bmp":
                return "/icon/image.gif";
            case ".htm": case ".html": case ".aspx": case ".ascx": case ".master": case ".config": case ".xml": case ".js": case ".css":
                return "/icon/code.gif";
            case ".txt": case ".sql": case ".log":
                return "/icon/txt.gif";
            case ".doc": case ".docx": case ".xls": case ".xlsx": case ".pdf":
                return "/icon/doc.gif";
            case ".zip": case ".rar": case ".7z":
                return "/icon/zip.gif";
            default:
                return "/icon/file.gif";
        }
    }
}
