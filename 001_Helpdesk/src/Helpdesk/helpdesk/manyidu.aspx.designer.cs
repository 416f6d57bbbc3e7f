namespace helpdesk.helpdesk
{
    public partial class manyidu
    {
        protected global::System.Web.UI.WebControls.DropDownList ddl_year;
        protected global::System.Web.UI.WebControls.DropDownList ddl_cat;
        protected global::System.Web.UI.WebControls.LinkButton lb_month;
        protected global::System.Web.UI.WebControls.LinkButton lb_quarter;
        protected global::System.Web.UI.WebControls.LinkButton lb_year;
        protected global::System.Web.UI.WebControls.Label lbl_data;
        protected global::System.Web.UI.WebControls.Label lbl_month;
    }
}
