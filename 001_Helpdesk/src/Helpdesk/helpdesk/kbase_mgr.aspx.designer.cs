namespace helpdesk.helpdesk
{
    public partial class Kbase_mgr
    {
        protected global::System.Web.UI.WebControls.TextBox txt_key;
        protected global::System.Web.UI.WebControls.DropDownList parentname;
        protected global::System.Web.UI.WebControls.Button btn_search;
        protected global::System.Web.UI.WebControls.GridView GridView1;
        protected global::System.Web.UI.WebControls.Button btn_batdel;
        protected global::System.Web.UI.WebControls.DropDownList ddl_cat;
        protected global::System.Web.UI.WebControls.Button btn_move;
        protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSource1;
    }
}
