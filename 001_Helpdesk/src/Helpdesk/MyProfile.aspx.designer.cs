namespace Book
{
    public partial class MyProfile
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox username;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected global::System.Web.UI.WebControls.TextBox password;
        protected global::System.Web.UI.WebControls.TextBox mobile;
        protected global::System.Web.UI.WebControls.TextBox email;
        protected global::System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
        protected global::System.Web.UI.WebControls.TextBox department;
        protected global::System.Web.UI.WebControls.TextBox txt_displayname;
        protected global::System.Web.UI.WebControls.TextBox tel;
        protected global::System.Web.UI.WebControls.TextBox fax;
        protected global::System.Web.UI.WebControls.TextBox office;
        protected global::System.Web.UI.WebControls.TextBox txt_title;
        protected global::System.Web.UI.WebControls.TextBox txt_staffcode;
        protected global::System.Web.UI.WebControls.TextBox image_small;
        protected global::System.Web.UI.WebControls.TextBox image_big;
        protected global::System.Web.UI.WebControls.DropDownList ddl_sex;
        protected global::System.Web.UI.WebControls.TextBox txt_intro;
        protected global::System.Web.UI.WebControls.Button submit;
        protected global::System.Web.UI.WebControls.CheckBox cb_ismgr;
        protected global::System.Web.UI.WebControls.CheckBox cb_issec;
        protected global::System.Web.UI.WebControls.CheckBox cb_isstaff;
    }
}
