namespace helpdesk.helpdesk
{
    public partial class DashboardNav
    {
        protected global::System.Web.UI.WebControls.Label hl_total;

        protected global::System.Web.UI.WebControls.Label hl_solved;

        protected global::System.Web.UI.WebControls.Label hl_unsolved;

        protected global::System.Web.UI.WebControls.Label hl_assigntome;

        protected global::System.Web.UI.WebControls.Label hl_closed;

        protected global::System.Web.UI.WebControls.Label hl_unclosed;

        protected global::System.Web.UI.WebControls.Label hl_assignme;

        protected global::System.Web.UI.WebControls.Label hl_iassign;

        protected global::System.Web.UI.WebControls.Label hf_myfav;

        protected global::System.Web.UI.WebControls.Label lbl_unsat;
    }
}
