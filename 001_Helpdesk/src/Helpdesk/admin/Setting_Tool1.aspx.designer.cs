namespace Helpdesk.Admin
{
    public partial class Setting_Tool
    {
        protected global::System.Web.UI.WebControls.CheckBox cb_view;
        protected global::System.Web.UI.WebControls.Button btn_save_viewall;
        protected global::System.Web.UI.WebControls.TextBox txt_attach;
        protected global::System.Web.UI.WebControls.Button btn_save_ext;
        protected global::System.Web.UI.WebControls.TextBox txt_alwayto;
        protected global::System.Web.UI.WebControls.Button btn_alwayto;
        protected global::System.Web.UI.WebControls.CheckBox cb_rate;
        protected global::System.Web.UI.WebControls.Button btn_rate;
        protected global::System.Web.UI.WebControls.Button btn_clear;
        protected global::System.Web.UI.WebControls.Button btn_back;
        protected global::System.Web.UI.WebControls.Button btn_del;
    }
}
