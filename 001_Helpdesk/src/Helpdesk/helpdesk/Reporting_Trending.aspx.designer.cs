namespace helpdesk.helpdesk
{
    public partial class Reporting_Trending
    {
        protected global::System.Web.UI.WebControls.Label lbl_data;
        protected global::System.Web.UI.WebControls.PlaceHolder ph_year;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.LinkButton lb_m1;
        protected global::System.Web.UI.WebControls.LinkButton lb_m2;
        protected global::System.Web.UI.WebControls.LinkButton lb_m3;
        protected global::System.Web.UI.WebControls.LinkButton lb_m4;
        protected global::System.Web.UI.WebControls.LinkButton lb_m5;
        protected global::System.Web.UI.WebControls.LinkButton lb_m6;
        protected global::System.Web.UI.WebControls.LinkButton lb_m7;
        protected global::System.Web.UI.WebControls.LinkButton lb_m8;
        protected global::System.Web.UI.WebControls.Label lbl_month;
    }
}
