/*
 * Holds the title and content texts written with helpdesk log entries. Members declared with =>
 * are properties built on each read, so their DateTime.Now stamp, formatted by the current
 * culture, gives the time of reading. Members declared with = are public static fields, set once
 * and assignable by any code. Titles ending in ID: leave the record id to follow them.
 */
using System;

namespace Helpdesk.BLL
{
    public class LogTip
    {
        public LogTip()
        { }
        public static String PurchaseNewTipTitle = "新采购ID:";
        /// <summary>
        /// Every content property of this kind starts with the read-time stamp and then describes
        /// the action.
        /// </summary>
        public static String PurchaseNewTipContent => "于" + DateTime.Now + " 采购了新的系统";
        public static String PurchaseCancelTipTitle = "取消采购ID:";
        public static String PurchaseCancelTipContent => "于" + DateTime.Now + " 取消了新的系统";
        public static String AuditPassTipTitle = "审核通过ID:";
        public static String AuditPassTipContent => "于" + DateTime.Now + " 审核通过了您的申请";
        public static String AuditDenyTipTitle = "审核拒绝ID:";
        public static String AuditDenyTipContent => "于" + DateTime.Now + " 审核拒绝了您的申请";
        public static String PCDeletedTitle = "删除ID:";
        public static String PCDeletedContents => "于" + DateTime.Now + " 删除了机器的信息";
        public static String PCUpdatedTitle = "更新ID:";
        public static String PCUpdatedContents => "于" + DateTime.Now + " 更新了机器的信息";
        /// <summary>
        /// 删除Tickets
        /// </summary>
        public static String TicketDeletedTitle => "于" + DateTime.Now + "删除了Ticket ID:";
        /// <summary>
        /// 删除Tickets
        /// </summary>
        public static String TicketDeletedContents = "";
        /// <summary>
        /// 新增Tickets
        /// </summary>
        public static String TicketInsertTitle = "新增了Ticket ID:";
        /// <summary>
        /// 新增Tickets
        /// </summary>
        public static String TicketInsertContents => "于" + DateTime.Now + " 新增了Ticket";
        /// <summary>
        /// 更新Tickets
        /// </summary>
        public static String TicketUpdatedTitle = "更新了Ticket ID:";
        /// <summary>
        /// 更新Tickets
        /// </summary>
        public static String TicketUpdatedContents => "于" + DateTime.Now + " 更新了Ticket";
        /// <summary>
        /// For closing, reopening, priority changes and status changes, the timestamp sits in the
        /// title and the content strings are empty.
        /// </summary>
        public static String TicketClosedTitle => "于" + DateTime.Now + "关闭了Ticket ID:";
        public static String TicketClosedContents = "";
        public static String TicketReOpenedTitle => "于" + DateTime.Now + "重新开启了Ticket ID:";
        public static String TicketReOpenedContents = "";
        /// <summary>
        /// Priority and status changes use the same title text as each other, so only the log type
        /// tells them apart.
        /// </summary>
        public static String TicketPriorityChangedTitle => "于" + DateTime.Now + "更新了Ticket ID:";
        public static String TicketPriorityChangedContents = "";
        public static String TicketStatusChangedTitle => "于" + DateTime.Now + "更新了Ticket ID:";
        public static String TicketStatusChangedContents = "";
    }
}
