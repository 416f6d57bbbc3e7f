namespace Appform.Admin
{
	public partial class Dept_User
	{
		protected global::System.Web.UI.HtmlControls.HtmlForm form1;
		protected global::System.Web.UI.WebControls.RadioButtonList rbl_types;
		protected global::System.Web.UI.WebControls.Repeater rpt_cat;
		protected global::System.Web.UI.WebControls.Repeater rpt_lists;
	}
}
