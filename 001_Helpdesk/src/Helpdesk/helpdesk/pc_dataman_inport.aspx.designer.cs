namespace Helpdesk.Helpdesk
{
    public partial class pc_dataman_inport
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.FileUpload fudExcel;
        protected global::System.Web.UI.WebControls.RadioButtonList rbl_exptype;
        protected global::System.Web.UI.WebControls.Button btn_partinport;
        protected global::System.Web.UI.WebControls.Button btn_back;
    }
}
