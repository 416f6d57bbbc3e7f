namespace Helpdesk.Helpdesk
{
    public partial class Voteresult
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
        protected global::System.Web.UI.WebControls.Button Button2;
        protected global::System.Web.UI.WebControls.Literal lt;
        protected global::System.Web.UI.WebControls.GridView GridView2;
    }
}
