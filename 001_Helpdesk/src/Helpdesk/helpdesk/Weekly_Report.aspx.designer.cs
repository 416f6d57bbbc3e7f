namespace helpdesk.helpdesk
{
    public partial class Weekly_Report
    {
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::System.Web.UI.WebControls.DropDownList ddl_year;
        protected global::System.Web.UI.WebControls.Repeater rpt_momth;
        protected global::System.Web.UI.UpdatePanel UpdatePanel2;
        protected global::System.Web.UI.WebControls.Label lbl_title;
        protected global::System.Web.UI.WebControls.Button btnSave;
        protected global::System.Web.UI.WebControls.Button btnDel;
        protected global::System.Web.UI.WebControls.Label lbl_tip1;
        protected global::System.Web.UI.WebControls.TextBox txt_keypoint;
        protected global::System.Web.UI.WebControls.Label lbl_tip2;
        protected global::System.Web.UI.WebControls.TextBox txt_summary;
        protected global::System.Web.UI.WebControls.Label lbl_tip3;
        protected global::System.Web.UI.WebControls.TextBox txt_plan;
    }
}
