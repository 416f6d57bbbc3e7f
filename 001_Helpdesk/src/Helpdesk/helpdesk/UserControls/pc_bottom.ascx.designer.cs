namespace helpdesk.helpdesk.UserControls
{
    public partial class pc_bottom
    {
        protected global::System.Web.UI.WebControls.PlaceHolder pl_nextprev;

        protected global::System.Web.UI.WebControls.HyperLink hl_prev;

        protected global::System.Web.UI.WebControls.Literal lt_current;

        protected global::System.Web.UI.WebControls.Literal lt_total;

        protected global::System.Web.UI.WebControls.HyperLink hl_next;
    }
}
