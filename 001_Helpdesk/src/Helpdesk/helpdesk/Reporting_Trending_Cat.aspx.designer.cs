namespace helpdesk.helpdesk
{
    public partial class Reporting_Trending_Cat
    {
        protected global::System.Web.UI.WebControls.GridView gv_cat;
    }
}
