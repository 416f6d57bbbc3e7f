namespace helpdesk
{
    public partial class _default
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
