namespace helpdesk.helpdesk {
    
    
    public partial class Svr_List {
        
        /// <summary>
        /// tv_dept 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.TreeView tv_dept;
        
        /// <summary>
        /// ip_intro 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.Label ip_intro;
        
        /// <summary>
        /// pl_edit 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.PlaceHolder pl_edit;
        
        /// <summary>
        /// ph_detail 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.PlaceHolder ph_detail;
        
        /// <summary>
        /// fv_detail 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.FormView fv_detail;
        
        /// <summary>
        /// gv_list 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.GridView gv_list;
        
        /// <summary>
        /// txt_size 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txt_size;
        
        /// <summary>
        /// txt_email 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.TextBox txt_email;
    }
}
