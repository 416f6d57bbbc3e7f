namespace Vote.Admin
{
    public partial class Imports_Excel_Users
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.CheckBox cb_deletemember;

        protected global::System.Web.UI.WebControls.FileUpload fudExcel;

        protected global::System.Web.UI.WebControls.Button Button1;
    }
}
