namespace Vote.Admin
{
    public partial class EditUser_batch
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox username;
        protected global::System.Web.UI.WebControls.TextBox password;
        protected global::System.Web.UI.WebControls.TextBox confirmpassword;
        protected global::System.Web.UI.WebControls.TextBox email;
        protected global::System.Web.UI.WebControls.TextBox txt_department;
        protected global::System.Web.UI.WebControls.Literal lt_dept;
        protected global::System.Web.UI.WebControls.TextBox txt_displayname;
        protected global::System.Web.UI.WebControls.TextBox tel;
        protected global::System.Web.UI.WebControls.TextBox fax;
        protected global::System.Web.UI.WebControls.TextBox office;
        protected global::System.Web.UI.WebControls.TextBox txt_title;
        protected global::System.Web.UI.WebControls.TextBox txt_staffcode;
        protected global::System.Web.UI.WebControls.TextBox image_small;
        protected global::System.Web.UI.WebControls.TextBox image_big;
        protected global::System.Web.UI.WebControls.Button update;
    }
}
