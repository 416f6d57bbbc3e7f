namespace helpdesk.helpdesk
{
    public partial class Kbase_view
    {
        protected global::System.Web.UI.WebControls.Literal breadcss;
        protected global::System.Web.UI.WebControls.FormView FormView1;
    }
}
