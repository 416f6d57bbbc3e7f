namespace helpdesk.helpdesk
{
    public partial class News_addNews
    {
        protected global::System.Web.UI.WebControls.TextBox txt_title;
        protected global::System.Web.UI.WebControls.DropDownList ddl_newscat;
        protected global::System.Web.UI.WebControls.DropDownList ddl_top;
        protected global::System.Web.UI.WebControls.CheckBox cb_autodownpic;
        protected HtmlEdit txt_message;
        protected global::System.Web.UI.WebControls.Button btnsubmit;
    }
}
