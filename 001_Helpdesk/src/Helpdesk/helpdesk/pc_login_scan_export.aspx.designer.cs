namespace Helpdesk.Helpdesk
{
    public partial class pc_login_scan_hardware_export
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.WebControls.TextBox txt_search;
        protected global::System.Web.UI.WebControls.Button Button2;
        protected global::System.Web.UI.WebControls.GridView gv_list;
        protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSource1;
    }
}
