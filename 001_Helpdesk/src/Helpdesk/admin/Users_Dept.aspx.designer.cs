namespace Vote.Admin
{
    public partial class Users_Dept
    {
        protected global::System.Web.UI.WebControls.LinkButton lb_delete;
        protected global::System.Web.UI.WebControls.LinkButton lb_update_order;
        protected global::System.Web.UI.WebControls.TextBox txt_catname;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.TextBox txt_orderid;
        protected global::System.Web.UI.WebControls.Button btn_add;
        protected global::System.Web.UI.WebControls.GridView GridView1;
        protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSource1;
    }
}
