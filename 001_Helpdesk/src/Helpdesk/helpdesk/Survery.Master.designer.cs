namespace helpdesk.helpdesk {
    
    
    public partial class Survery {
        
        /// <summary>
        /// ScriptManager1 控件。
        /// </summary>
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        
        /// <summary>
        /// Survery1 控件。
        /// </summary>
        protected global::helpdesk.helpdesk.SurveryNav Survery1;
        
        /// <summary>
        /// ContentPlaceHolder2 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder2;
    }
}
