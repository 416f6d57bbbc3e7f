using System;

namespace Helpdesk.BLL
{
    /// <summary>
    /// 角色相关与数据库功能相关的
    /// </summary>
    public class HelpdeskConst
    {
        /// <summary>
        /// Each role list also names every role above it, separated by semicolons. PowerUsersRoles
        /// copies Supporter when the type initializes, so it must stay declared after Supporter or
        /// it would be null.
        /// </summary>
        public HelpdeskConst()
        {
        }
        /// <summary>
        /// 管理员角色
        /// </summary>
        public static String Admin = "administrators";
        /// <summary>
        /// 经理及更高角色
        /// </summary>
        public static String Manage = "administrators;manager";
        /// <summary>
        /// 主管及更高角色
        /// </summary>
        public static String Supervisor = "administrators;manager;supervisor";
        /// <summary>
        /// 支持员工及更高角色
        /// </summary>
        public static String Supporter = "administrators;manager;supervisor;supporter";
        /// <summary>
        /// 审核
        /// </summary>
        public static String Audit = "administrators;manager;supervisor;supporter;audit";
        /// <summary>
        /// 默认角色
        /// </summary>
        public static String PowerUsersRoles = Supporter;
        /// <summary>
        /// 队列角色表优先级
        /// </summary>
        public static String Priority = "priority";
        /// <summary>
        /// 队列角色表状态
        /// </summary>
        public static String Status = "status";

        /// <summary>
        /// 无权访问页面
        /// </summary>
        public static string AccessDeny = "../accessdeny.aspx";
        /// <summary>
        /// ad配置文件的存储路径
        /// </summary>
        public static string Adpath = "~/app_data/ad.xml";

        /// <summary>
        /// Email设定的地址
        /// </summary>
        public static string Emailpath = "~/app_data/email.xml";
    }
}
