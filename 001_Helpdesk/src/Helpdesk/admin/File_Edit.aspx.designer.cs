namespace Vote.Admin
{
    public partial class File_Edit
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Literal lt;
        protected global::System.Web.UI.WebControls.HiddenField hf_value;
        protected global::System.Web.UI.WebControls.Button btn_save;
    }
}
