namespace helpdesk.helpdesk
{
    public partial class WeeklyReport_Detail
    {
        protected global::System.Web.UI.WebControls.Label lbl_types;
        protected global::System.Web.UI.WebControls.Label lbl_subject;
        protected global::System.Web.UI.WebControls.Label lbl_reportstart;
        protected global::System.Web.UI.WebControls.Label lbl_reportend;
        protected global::System.Web.UI.WebControls.Repeater rpt_report;
        protected global::System.Web.UI.WebControls.Label lbl_contents;
        protected global::System.Web.UI.WebControls.Label lbl_planstart;
        protected global::System.Web.UI.WebControls.Label lbl_planend;
        protected global::System.Web.UI.WebControls.Repeater rpt_plan;
    }
}
