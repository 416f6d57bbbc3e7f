namespace helpdesk.helpdesk
{
    public partial class pc_addeditsoftware
    {
        protected global::System.Web.UI.WebControls.Panel pnl_detail;
        protected global::System.Web.UI.WebControls.TextBox txt_softwarename;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.TextBox txt_manufacturer;
        protected global::System.Web.UI.WebControls.TextBox txt_serialno;
        protected global::System.Web.UI.WebControls.DropDownList ddl_types;
        protected global::System.Web.UI.WebControls.TextBox txt_belongto;
        protected global::System.Web.UI.WebControls.TextBox txt_dept;
        protected global::System.Web.UI.WebControls.TextBox txt_version;
        protected global::System.Web.UI.WebControls.TextBox txt_limitedusers;
        protected global::System.Web.UI.WebControls.TextBox dt_buydate;
        protected global::System.Web.UI.WebControls.TextBox dt_expiredate;
        protected global::System.Web.UI.WebControls.TextBox txt_contactname;
        protected global::System.Web.UI.WebControls.TextBox txt_contacttel;
        protected global::System.Web.UI.WebControls.TextBox txt_price;
        protected global::System.Web.UI.WebControls.CheckBoxList cbl_lng;
        protected global::System.Web.UI.WebControls.CheckBoxList cbl_os;
        protected global::System.Web.UI.WebControls.CheckBoxList cbl_db;
        protected global::System.Web.UI.WebControls.TextBox txt_prev1;
        protected global::System.Web.UI.WebControls.TextBox txt_prev2;
        protected global::System.Web.UI.WebControls.TextBox txt_notes;
        protected global::System.Web.UI.WebControls.Button btn_add;
        protected global::System.Web.UI.WebControls.Button btn_update;
        protected global::System.Web.UI.WebControls.Button btn_del;
    }
}
