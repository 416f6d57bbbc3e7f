namespace Helpdesk.Helpdesk
{
    public partial class PC_dataman
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Button Button1;
        protected global::System.Web.UI.WebControls.Button btn_inport;
        protected global::System.Web.UI.WebControls.GridView gv_list;
    }
}
