namespace helpdesk.helpdesk
{
    public partial class WeeklyReport_My
    {
        protected global::System.Web.UI.WebControls.ListView ListView1;
        protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSource1;
    }
}
