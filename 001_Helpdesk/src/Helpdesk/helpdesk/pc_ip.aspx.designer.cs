namespace helpdesk.helpdesk
{
    public partial class pc_ip
    {
        protected global::System.Web.UI.WebControls.Label ip_intro;
        protected global::System.Web.UI.WebControls.DropDownList ddl_types;
        protected global::System.Web.UI.WebControls.TextBox ip1;
        protected global::System.Web.UI.WebControls.TextBox ip2;
        protected global::System.Web.UI.WebControls.TextBox belongto;
        protected global::System.Web.UI.WebControls.Button btn_search;
        protected global::System.Web.UI.WebControls.TextBox txt_ip1;
        protected global::System.Web.UI.WebControls.TextBox txt_ip2;
        protected global::System.Web.UI.WebControls.ListView lv_lists;
        protected global::System.Web.UI.WebControls.DataPager DataPager1;
        protected global::System.Web.UI.WebControls.SqlDataSource sds;
        protected global::System.Web.UI.WebControls.TextBox txt_intro;
    }
}
