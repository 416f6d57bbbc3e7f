/*
 * Edits a server file whose virtual path comes URL-encoded in the "f" query string, and only while
 * HelpdeskHelper.EnableWebMgrFile allows it. The first request loads the file text into the
 * literal. Saving writes the hidden field's value back to the same mapped path.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Helpdesk.BLL;
using System.IO;

namespace Vote.Admin
{
    public partial class File_Edit : AdmBase
    {
        private string filename = "";
        protected void Page_Load(object sender, EventArgs e)
        {

            if (!HelpdeskHelper.EnableWebMgrFile())
            {
                Helper.Result(this, "系统管理员禁用了文件在线管理，要启用，请将app_data/too.xml里的enableWebMgrFile设置为1");
                return;
            }

            // The path is recomputed on every request, postbacks included, so btnsave_Click writes
            // to the file named in the current query string.
            filename = Request.MapPath(Server.UrlDecode(Request.QueryString["f"]));
            if (!this.Page.IsPostBack && !string.IsNullOrEmpty(filename))
            {

               lt.Text = System.IO.File.ReadAllText(filename);

            }
        }
        protected void btnsave_Click(object sender, EventArgs e)
        {

            // The text is always saved with Encoding.Unicode (UTF-16), whatever encoding the file
            // had before.
            System.IO.File.WriteAllText(filename,hf_value.Value , System.Text.Encoding.Unicode);

            Helper.ResultRefresh(this, "操作成功");

        }
    }
}
