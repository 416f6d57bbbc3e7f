namespace helpdesk.helpdesk
{
    public partial class HtmlEdit
    {
        protected global::System.Web.UI.WebControls.TextBox content;

        protected global::System.Web.UI.WebControls.Panel pnlmodule;
    }
}
