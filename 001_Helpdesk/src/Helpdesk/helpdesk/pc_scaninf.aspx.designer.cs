namespace helpdesk.helpdesk
{
    public partial class pc_scaninf
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
