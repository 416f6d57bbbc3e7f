namespace Vote.Admin
{
    public partial class Imports_AD_Users2
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox txt_ad;
        protected global::System.Web.UI.WebControls.TextBox txt_username;
        protected global::System.Web.UI.WebControls.Button btn_test;
        protected global::System.Web.UI.WebControls.Button btn_imports;
    }
}
