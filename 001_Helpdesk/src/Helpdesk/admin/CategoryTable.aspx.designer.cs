namespace Helpdesk.Admin
{
    public partial class CategoryTable
    {
        protected global::System.Web.UI.WebControls.GridView gv_cat1;
    }
}
