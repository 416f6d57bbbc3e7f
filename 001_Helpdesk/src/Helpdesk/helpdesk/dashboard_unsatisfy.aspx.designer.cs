namespace helpdesk.helpdesk
{
    public partial class Dashboard_unsatisfy
    {
        protected global::System.Web.UI.WebControls.DropDownList ddl_givestatus;

        protected global::System.Web.UI.WebControls.TextBox txt_key;

        protected global::System.Web.UI.WebControls.Button Button1;

        protected global::System.Web.UI.WebControls.GridView gv_list;

        protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSource1;
    }
}
