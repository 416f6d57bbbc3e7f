namespace helpdesk.helpdesk
{
    public partial class pc_detail
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Panel pnl_contents;
        protected global::System.Web.UI.WebControls.Label lbl_pcname;
        protected global::System.Web.UI.WebControls.Label lbl_assettag;
        protected global::System.Web.UI.WebControls.Label lbl_spec;
        protected global::System.Web.UI.WebControls.Label lbl_serial;
        protected global::System.Web.UI.WebControls.Label lbl_enduser;
        protected global::System.Web.UI.WebControls.Label lbl_dept;
        protected global::System.Web.UI.WebControls.Label ddl_usetype;
        protected global::System.Web.UI.WebControls.Label ddl_usestatus;
        protected global::System.Web.UI.WebControls.Label ddl_os;
        protected global::System.Web.UI.WebControls.Label ddl_office;
        protected global::System.Web.UI.WebControls.Label lbl_belongto;
        protected global::System.Web.UI.WebControls.Label lbl_storeplace;
        protected global::System.Web.UI.WebControls.Label txt_ip;
        protected global::System.Web.UI.WebControls.Label lbl_mac;
        protected global::System.Web.UI.WebControls.Label txt_mainboardserialno;
        protected global::System.Web.UI.WebControls.Label lbl_mainboardmanufacture;
        protected global::System.Web.UI.WebControls.Label dt_buydate;
        protected global::System.Web.UI.WebControls.Label dt_expiredate;
        protected global::System.Web.UI.WebControls.Label txt_prezver1;
        protected global::System.Web.UI.WebControls.Label txt_prezver2;
        protected global::System.Web.UI.WebControls.Label lbl_display;
        protected global::System.Web.UI.WebControls.Label lbl_cpu;
        protected global::System.Web.UI.WebControls.Label lbl_mem;
        protected global::System.Web.UI.WebControls.Label lbl_harddisk;
        protected global::System.Web.UI.WebControls.Label lbl_mouse;
        protected global::System.Web.UI.WebControls.Label lbl_keyboard;
        protected global::System.Web.UI.WebControls.Label lbl_cd;
        protected global::System.Web.UI.WebControls.Label lbl_netcard;
        protected global::System.Web.UI.WebControls.Label lbl_sound;
        protected global::System.Web.UI.WebControls.Label lbl_note;
        protected global::System.Web.UI.WebControls.Table tb_hardware;
        protected global::System.Web.UI.WebControls.Table tb_software;
    }
}
