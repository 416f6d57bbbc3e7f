namespace helpdesk.helpdesk
{
    public partial class Step_Survey_0
    {
        protected global::System.Web.UI.WebControls.TextBox title;
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected global::System.Web.UI.WebControls.TextBox txt_startdate;
        protected global::System.Web.UI.WebControls.TextBox txt_enddate;
        protected global::System.Web.UI.WebControls.CheckBox cb_allowmultivote;
        protected global::System.Web.UI.WebControls.CheckBox cb_ispublicresult;
        protected global::System.Web.UI.WebControls.LinkButton LinkButton1;
    }
}
