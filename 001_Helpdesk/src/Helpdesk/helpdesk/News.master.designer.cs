namespace helpdesk.helpdesk
{
    public partial class News
    {
        protected NewsNav News1;
        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder2;
    }
}
