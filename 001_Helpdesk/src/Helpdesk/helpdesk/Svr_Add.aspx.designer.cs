namespace helpdesk.helpdesk {
    
    
    public partial class Svr_Add {
        
        /// <summary>
        /// form1 控件。
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        
        /// <summary>
        /// txt_ip 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txt_ip;
        
        /// <summary>
        /// RequiredFieldValidator1 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        
        /// <summary>
        /// txt_friendname 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txt_friendname;
        
        /// <summary>
        /// ddl_svrtype 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.DropDownList ddl_svrtype;
        
        /// <summary>
        /// RequiredFieldValidator2 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        
        /// <summary>
        /// txt_note 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txt_note;
        
        /// <summary>
        /// btn_add 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.Button btn_add;
        
        /// <summary>
        /// update 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.Button update;
        
        /// <summary>
        /// btn_del 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.Button btn_del;
    }
}
