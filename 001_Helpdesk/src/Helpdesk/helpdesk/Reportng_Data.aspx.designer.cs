namespace helpdesk.helpdesk
{
    public partial class Reportng_Data
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
