namespace Worklog.Worklog
{
    public partial class ajax_delete
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
