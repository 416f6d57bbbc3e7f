namespace helpdesk.helpdesk
{
    public partial class Dashboard_assign
    {
        protected global::System.Web.UI.WebControls.LinkButton btn_open;

        protected global::System.Web.UI.WebControls.LinkButton btnclose;

        protected global::System.Web.UI.WebControls.Button btndelete;

        protected global::System.Web.UI.WebControls.ListView lv_lists;

        protected global::System.Web.UI.WebControls.DataPager Pager;
    }
}
