namespace Helpdesk.ajax
{
    public partial class pclist_op
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.DropDownList ddl_oplist;
        protected global::System.Web.UI.WebControls.TextBox txt_comm;
        protected global::System.Web.UI.WebControls.Button btnsubmit;
    }
}
