/*
 * Holds the type names recorded with helpdesk log entries, as public static fields that any code
 * can reassign.
 */
using System;

namespace Helpdesk.BLL
{
    /// <summary>
    /// 日志处理消息类型
    /// </summary>
    public class LogType
    {
        public LogType()
        { }
        public static String Purchase = "Purchase";
        /// <summary>
        /// The Audit field's stored value is Purchase Audit, not the field name.
        /// </summary>
        public static String Audit = "Purchase Audit";
        public static String PCDeleted = "PC Deleted";
        public static String PCUpdated = "PC Updated";
        public static String PCUseStatusChanged = "PC Use Status Changed";
        public static String TicketDeleted = "Ticket Deleted";
        public static String TicketInsert = "Ticket Inserted";
        public static String TicketUpdated = "Ticket Updated";
        public static String TicketClosed = "Ticket Closed";
        public static String TicketReOpened = "Ticket ReOpened";
        public static String TicketPriorityChanged = "Ticket Priority Changed";
        public static String TicketStatusChanged = "Ticket Status Changed";

    }
}
