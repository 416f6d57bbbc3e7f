namespace Helpdesk.helpdesk
{
    public partial class user
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox username;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected global::System.Web.UI.WebControls.TextBox password;
        protected global::System.Web.UI.WebControls.Image img_avtor;
        protected global::System.Web.UI.WebControls.TextBox email;
        protected global::System.Web.UI.WebControls.TextBox txt_department;
        protected global::System.Web.UI.WebControls.Literal lt_dept;
        protected global::System.Web.UI.WebControls.TextBox txt_displayname;
        protected global::System.Web.UI.WebControls.TextBox tel;
        protected global::System.Web.UI.WebControls.TextBox office;
        protected global::System.Web.UI.WebControls.TextBox txt_title;
        protected global::System.Web.UI.WebControls.TextBox fax;
        protected global::System.Web.UI.WebControls.TextBox txt_staffcode;
        protected global::System.Web.UI.WebControls.DropDownList ddl_sex;
        protected global::System.Web.UI.WebControls.CheckBox cb_ismgr;
        protected global::System.Web.UI.WebControls.CheckBox cb_issec;
        protected global::System.Web.UI.WebControls.CheckBox cb_isstaff;
        protected global::System.Web.UI.WebControls.TextBox txt_intro;
    }
}
