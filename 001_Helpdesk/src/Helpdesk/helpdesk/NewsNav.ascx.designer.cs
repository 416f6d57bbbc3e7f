namespace helpdesk.helpdesk
{
    public partial class NewsNav
    {
        protected global::System.Web.UI.WebControls.Repeater rpt_news_nav;

        protected global::System.Web.UI.WebControls.PlaceHolder PlaceHolder1;
    }
}
