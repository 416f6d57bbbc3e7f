namespace helpdesk.helpdesk
{
    public partial class Report_PC_Intro
    {
        protected global::System.Web.UI.WebControls.Label lbl_total;
        protected global::System.Web.UI.WebControls.HiddenField hf_gb;
        protected global::System.Web.UI.WebControls.HiddenField hf_normal;
        protected global::System.Web.UI.WebControls.Repeater rpt_pc;
    }
}
