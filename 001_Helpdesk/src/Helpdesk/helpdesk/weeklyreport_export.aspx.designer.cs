namespace Worklog
{
    public partial class Weekly_Export
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Button Button1;
    }
}
