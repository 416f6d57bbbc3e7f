namespace Helpdesk.Admin
{
    public partial class Default
    {
        protected global::System.Web.UI.WebControls.Label lb_path;
        protected global::System.Web.UI.WebControls.Label lt_copyright;
    }
}
