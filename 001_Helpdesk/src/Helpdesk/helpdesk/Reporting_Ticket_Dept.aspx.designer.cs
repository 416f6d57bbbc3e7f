namespace helpdesk.helpdesk
{
    public partial class Reporting_Ticket_Dept
    {
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        protected global::System.Web.UI.WebControls.PlaceHolder ph_month;
        protected global::System.Web.UI.WebControls.DropDownList ddl_year;
        protected global::System.Web.UI.WebControls.LinkButton lb_m1;
        protected global::System.Web.UI.WebControls.LinkButton lb_m2;
        protected global::System.Web.UI.WebControls.LinkButton lb_m3;
        protected global::System.Web.UI.WebControls.LinkButton lb_m4;
        protected global::System.Web.UI.WebControls.LinkButton lb_m5;
        protected global::System.Web.UI.WebControls.LinkButton lb_m6;
        protected global::System.Web.UI.WebControls.LinkButton lb_m7;
        protected global::System.Web.UI.WebControls.LinkButton lb_m8;
        protected global::System.Web.UI.WebControls.LinkButton lb_m9;
        protected global::System.Web.UI.WebControls.LinkButton lb_m10;
        protected global::System.Web.UI.WebControls.LinkButton lb_m11;
        protected global::System.Web.UI.WebControls.LinkButton lb_m12;
        protected global::System.Web.UI.WebControls.Label lbl_total;
        protected global::System.Web.UI.HtmlControls.HtmlTable tbl_cal;
    }
}
