namespace helpdesk.helpdesk {
    
    
    public partial class Survey_Mgr {
        
        /// <summary>
        /// GridView1 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.GridView GridView1;
        
        /// <summary>
        /// SqlDataSource1 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.SqlDataSource SqlDataSource1;
    }
}
