namespace Zennemex.Admin
{
    public partial class Upload
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.FileUpload f;
        protected global::System.Web.UI.WebControls.Button Button1;
    }
}
