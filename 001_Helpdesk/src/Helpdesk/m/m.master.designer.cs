namespace helpdesk.m
{
    public partial class m
    {
        protected global::System.Web.UI.HtmlControls.HtmlMeta viewport;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder head;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder1;
    }
}
