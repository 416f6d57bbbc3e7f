namespace Dotnet.Admin
{
    public partial class Users_Imports_AD_Dept
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Button btn_import;
    }
}
