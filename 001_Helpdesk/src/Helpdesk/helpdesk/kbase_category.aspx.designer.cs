namespace helpdesk.helpdesk
{
    public partial class Kbase_category
    {
        protected global::System.Web.UI.WebControls.HiddenField hf_catname;
        protected global::System.Web.UI.WebControls.HiddenField hf_types;
        protected global::System.Web.UI.WebControls.HiddenField hf_pid;
        protected global::System.Web.UI.WebControls.TextBox catname;
        protected global::System.Web.UI.WebControls.DropDownList parentname;
        protected global::System.Web.UI.WebControls.CheckBoxList cbl_role;
        protected global::System.Web.UI.WebControls.TextBox orderid;
        protected global::System.Web.UI.WebControls.Button add;
        protected global::System.Web.UI.WebControls.Button del;
        protected global::System.Web.UI.WebControls.Button Button1;
    }
}
