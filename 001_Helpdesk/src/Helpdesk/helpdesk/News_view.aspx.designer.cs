namespace helpdesk.helpdesk
{
    public partial class News_view
    {
        protected global::System.Web.UI.WebControls.FormView FormView1;
    }
}
