namespace helpdesk.helpdesk
{
    public partial class Dashboard_myfav
    {
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;

        protected global::System.Web.UI.WebControls.ListView lv_lists;

        protected global::System.Web.UI.WebControls.DataPager Pager1;

        protected global::System.Web.UI.WebControls.SqlDataSource sds;
    }
}
