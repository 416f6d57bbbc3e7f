namespace helpdesk.helpdesk {
    
    
    public partial class Ticket {
        
        /// <summary>
        /// ScriptManager1 控件。
        /// </summary>
        protected global::System.Web.UI.ScriptManager ScriptManager1;
        
        /// <summary>
        /// Ticket1 控件。
        /// </summary>
        protected TicketNav Ticket1;
        
        /// <summary>
        /// ContentPlaceHolder2 控件。
        /// </summary>
        protected global::System.Web.UI.WebControls.ContentPlaceHolder ContentPlaceHolder2;
    }
}
