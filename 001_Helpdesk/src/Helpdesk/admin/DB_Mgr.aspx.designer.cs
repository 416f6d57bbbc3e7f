namespace Vote.Admin
{
    public partial class DB_Mgr
    {
        protected global::System.Web.UI.WebControls.ListBox lb_lists;
        protected global::System.Web.UI.WebControls.TextBox txt_sql;
        protected global::System.Web.UI.WebControls.Button btn_exe;
        protected global::System.Web.UI.WebControls.GridView GridView1;
    }
}
