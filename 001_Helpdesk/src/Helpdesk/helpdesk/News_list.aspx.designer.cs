namespace helpdesk.helpdesk
{
    public partial class News_list
    {
        protected global::System.Web.UI.WebControls.DataList ds_searchresult;
        protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSource1;
    }
}
