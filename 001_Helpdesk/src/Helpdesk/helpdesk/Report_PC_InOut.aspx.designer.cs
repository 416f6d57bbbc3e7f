namespace helpdesk.helpdesk
{
    public partial class Report_PC_InOut
    {
        protected global::System.Web.UI.WebControls.TextBox txt_year;
        protected global::System.Web.UI.WebControls.Button Button1;
    }
}
