namespace Appform.Admin
{
    public partial class Reset_Dept
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Button Button1;
    }
}
