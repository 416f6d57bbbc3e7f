namespace helpdesk.helpdesk
{
    public partial class Reporting
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::helpdesk.helpdesk.ReportingNav Reporting1;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder2;
    }
}
