namespace helpdesk.helpdesk {
    
    
    public partial class Ticket_My {
        
        /// <summary>
        /// btn_batdel 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.Button btn_batdel;
        
        /// <summary>
        /// lbl_tip 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.Label lbl_tip;
        
        /// <summary>
        /// UpdatePanel1 控件。
        /// </summary>
        protected global::System.Web.UI.UpdatePanel UpdatePanel1;
        
        /// <summary>
        /// lv_lists 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.ListView lv_lists;
        
        /// <summary>
        /// DataPager1 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.DataPager DataPager1;
    }
}
