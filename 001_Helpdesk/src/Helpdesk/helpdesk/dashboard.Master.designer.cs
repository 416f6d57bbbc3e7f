using Helpdesk.BLL;

namespace helpdesk.helpdesk
{
    public partial class dashboard
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected DashboardNav Dashboard1;

        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder2;
    }
}
