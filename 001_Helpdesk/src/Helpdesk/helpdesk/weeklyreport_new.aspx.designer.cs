namespace helpdesk.helpdesk
{
    public partial class WeeklyReport_New
    {
        protected global::System.Web.UI.WebControls.DropDownList ddl_types;
        protected global::System.Web.UI.WebControls.TextBox txt_subject;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator5;
        protected global::System.Web.UI.WebControls.TextBox txt_reportstart;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.TextBox txt_reportend;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected global::System.Web.UI.WebControls.Literal _lt_worklog;
        protected HtmlEdit txt_contents;
        protected global::System.Web.UI.WebControls.TextBox txt_planstart;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected global::System.Web.UI.WebControls.TextBox txt_planend;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator4;
        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}
