namespace helpdesk.helpdesk
{
    public partial class KBaseNav
    {
        protected global::System.Web.UI.WebControls.Literal lt_tree;

        protected global::System.Web.UI.WebControls.PlaceHolder PlaceHolder1;
    }
}
