namespace helpdesk.helpdesk {
    
    
    public partial class Step_Survey_1 {
        
        /// <summary>
        /// subjectTextBox 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox subjectTextBox;
        
        /// <summary>
        /// RequiredFieldValidator1 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        
        /// <summary>
        /// itemtype 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.RadioButtonList itemtype;
        
        /// <summary>
        /// coin 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.DropDownList coin;
        
        /// <summary>
        /// bad 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox bad;
        
        /// <summary>
        /// mid 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox mid;
        
        /// <summary>
        /// good 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox good;
        
        /// <summary>
        /// txt_col 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txt_col;
        
        /// <summary>
        /// cb_mustfilled 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.CheckBox cb_mustfilled;
        
        /// <summary>
        /// cb_issinglerow 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.CheckBox cb_issinglerow;
        
        /// <summary>
        /// InsertButton 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.Button InsertButton;
        
        /// <summary>
        /// GridView1 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.GridView GridView1;

        /// <summary>
        /// pnl_next 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.Panel pnl_next;
        
        /// <summary>
        /// SqlDataSource1 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSource1;
    }
}
