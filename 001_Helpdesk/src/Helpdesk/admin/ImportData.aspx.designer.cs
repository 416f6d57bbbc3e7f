namespace Appleave.AppLeave
{
    public partial class ImportData
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;

        protected global::System.Web.UI.HtmlControls.HtmlForm Form1;

        protected global::System.Web.UI.WebControls.FileUpload fudExcel;

        protected global::System.Web.UI.WebControls.Button Button1;
    }
}
