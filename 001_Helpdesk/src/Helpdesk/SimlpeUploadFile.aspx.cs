/*
 * Handles a popup upload form. The posted file is checked against an allowed-extension list, saved
 * through AppHelper.SaveFile, and the returned path is sent back to the window that opened the
 * popup by a registered script, which then closes the popup. Query string values choose what that
 * script does in the opener: fill a control named by cid, insert an image or a link into the
 * TinyMCE editor, or call the opener's AddAttach. Each branch registers one script under the key
 * "uploads" and returns.
 */
using System;
using System.Web;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

public partial class SimlpeUploadFile : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }
    protected void Button1_Click(object sender, EventArgs e)
    {

        // GetFileName strips any client-side directory part, so only the bare name is used as link
        // text.
        string filedisplayname = System.IO.Path.GetFileName(f.PostedFile.FileName);
        string extname = System.IO.Path.GetExtension(f.FileName).ToLower();
        // The extension is lower-cased and tested as a substring of the configured allow_ext
        // value, so that value must hold lower-case extensions with their dots.
        string allow_ext = Helper.ReadConfigValue(Helper.ReadConfigXml("~/app_data/allow_ext.xml"), "allow_ext").ToString();
        if (allow_ext.Contains(extname) == false)
        {
            Helper.Result(this, "禁止上传"+extname+"类型的文件");
            return;
        }

        // Saving happens only after the extension check passes, and pth is the stored path used in
        // every script below.
        string pth = AppHelper.SaveFile(f);


        string displayname=TextBox1.Text;


        // Link text falls back to the uploaded file name when TextBox1 is empty. Values are
        // HTML-encoded for the markup, then the whole fragment is JavaScript-string-encoded
        // because it goes inside a single-quoted literal.
        string str_t = "";
        if (displayname == "")
        {
            str_t =" <a href=\"" + HttpUtility.HtmlAttributeEncode(pth) + "\">" + HttpUtility.HtmlEncode(filedisplayname) + "</a>";
        }
        else
        {
            str_t = " <a href=\"" + HttpUtility.HtmlAttributeEncode(pth) + "\">" + HttpUtility.HtmlEncode(displayname) + "</a>";
        }

        string str = "<script>window.opener.tinyMCE.execCommand('mceReplaceContent',false,'" + HttpUtility.JavaScriptStringEncode(str_t) + "'   )  ;self.close(); </script>";


        // The f parameter is tested before t, so f=pageform or f=news wins even when t is also
        // given; both put the path into the opener's input whose id is cid.
        if (Request.QueryString["f"] == "pageform")
        {
            string ctrlid = Request.QueryString["cid"];
            Page.RegisterClientScriptBlock("uploads", "<script>window.opener.document.getElementById('" + HttpUtility.JavaScriptStringEncode(ctrlid) + "').value='" + HttpUtility.JavaScriptStringEncode(pth) + "'; self.close();</script>");
            return;
        }
        if (Request.QueryString["f"] == "news")
        {
            string ctrlid = Request.QueryString["cid"];
            Page.RegisterClientScriptBlock("uploads", "<script>window.opener.document.getElementById('" + HttpUtility.JavaScriptStringEncode(ctrlid) + "').value='" + HttpUtility.JavaScriptStringEncode(pth) + "'; self.close();</script>");
            return;
        }
        // insertimg replaces the default link with an image that is wrapped in a link to the same
        // file.
        if (Request.QueryString["t"] == "insertimg")
        {
            str_t=" <a target=_blank href=\"" + HttpUtility.HtmlAttributeEncode(pth) + "\"> <img src=\""+HttpUtility.HtmlAttributeEncode(pth)+"\" style=\"max-width:700px;\" /></a>";
            str = "<script>window.opener.tinyMCE.execCommand('mceReplaceContent',false,'" + HttpUtility.JavaScriptStringEncode(str_t) + "'   )  ;self.close(); </script>";
            this.Page.RegisterClientScriptBlock("uploads", str);
            return;
        }
        if (Request.QueryString["t"] == "customlist")
        {
            // The div id is "div_" plus a twelve-digit timestamp, so it is unique only to the
            // second.
            string newval = DateTime.Now.ToString("yyMMddHHmmss");
            string divid = "div_" + newval;
            string listid = Request.QueryString["cid"];

            str = "window.opener.AddAttach('" + HttpUtility.JavaScriptStringEncode(listid) + "','" + divid + "','" + HttpUtility.JavaScriptStringEncode(pth) + "','" + HttpUtility.JavaScriptStringEncode(filedisplayname) + "'); self.close();";
            // This branch uses a startup script, unlike the others, so the script is rendered
            // after the form's controls.
            this.Page.RegisterStartupScript("uploads", "<script>" + str + "</script>");

            return;
        }
        // With no matching parameter, the default link fragment built above is inserted into
        // TinyMCE.
        this.Page.RegisterClientScriptBlock("uploads", str);
    }

}
