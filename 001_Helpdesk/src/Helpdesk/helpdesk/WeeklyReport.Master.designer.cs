namespace helpdesk.helpdesk
{
    public partial class WeeklyReport
    {
        protected WeeklyReportNav WeeklyReportNav1;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder2;
    }
}
