namespace Helpdesk.helpdesk
{
    public partial class DF_Ticket
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.Label title;

        protected global::System.Web.UI.WebControls.RadioButtonList ddl_totalpoint;

        protected global::System.Web.UI.WebControls.TextBox txt_note;

        protected global::System.Web.UI.WebControls.Button btnSubmit;
    }
}
