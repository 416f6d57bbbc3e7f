namespace helpdesk.helpdesk
{
    public partial class Dashboard_My
    {
        protected global::System.Web.UI.UpdatePanel UpdatePanel2;

        protected global::System.Web.UI.WebControls.TextBox txt_tickid;

        protected global::System.Web.UI.WebControls.TextBox txt_username;

        protected global::System.Web.UI.WebControls.TextBox txt_key;

        protected global::System.Web.UI.WebControls.DropDownList ddl_status;

        protected global::System.Web.UI.WebControls.DropDownList ddl_priority;

        protected global::System.Web.UI.WebControls.DropDownList ddl_isclose;

        protected global::System.Web.UI.WebControls.DropDownList ddl_cat1id;

        protected global::System.Web.UI.WebControls.Button Button1;

        protected global::System.Web.UI.UpdatePanel UpdatePanel3;

        protected global::System.Web.UI.WebControls.LinkButton lb_del;

        protected global::System.Web.UI.WebControls.LinkButton lb_solved_close;

        protected global::System.Web.UI.WebControls.LinkButton lb_close;

        protected global::System.Web.UI.WebControls.LinkButton lbl_open;

        protected global::System.Web.UI.WebControls.LinkButton lb_process_solved;

        protected global::System.Web.UI.WebControls.LinkButton lb_process_unsolved;

        protected global::System.Web.UI.WebControls.LinkButton lb_process_pending;

        protected global::System.Web.UI.WebControls.LinkButton lb_priority_low;

        protected global::System.Web.UI.WebControls.LinkButton lb_priority_medium;

        protected global::System.Web.UI.WebControls.LinkButton lb_priority_high;

        protected global::System.Web.UI.WebControls.LinkButton lb_priority_critical;

        protected global::System.Web.UI.WebControls.LinkButton lb_favourite;

        protected global::System.Web.UI.UpdatePanel UpdatePanel1;

        protected global::System.Web.UI.WebControls.ListView lv_lists;

        protected global::System.Web.UI.WebControls.DataPager DataPager1;
    }
}
