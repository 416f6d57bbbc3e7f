namespace Dotnet.Common
{
    public partial class Pop_Users
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.DropDownList ddl_dept;
        protected global::System.Web.UI.WebControls.Repeater rpt_user;
    }
}
