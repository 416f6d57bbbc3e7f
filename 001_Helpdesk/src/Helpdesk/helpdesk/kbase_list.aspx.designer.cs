namespace helpdesk.helpdesk
{
    public partial class Kbase_list
    {
        protected global::System.Web.UI.WebControls.Literal breadcss;
        protected global::System.Web.UI.WebControls.Repeater rpt_cat;
        protected global::System.Web.UI.WebControls.Label lbl_cat;
        protected global::System.Web.UI.WebControls.DataList dl_lists;
        protected global::SiteUtils.CollectionPager pg1;
    }
}
