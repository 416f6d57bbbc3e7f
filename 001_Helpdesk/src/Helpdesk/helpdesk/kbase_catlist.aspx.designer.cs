namespace helpdesk.helpdesk
{
    public partial class Kbase_catlist
    {
        protected global::System.Web.UI.WebControls.TreeView TreeView1;
    }
}
