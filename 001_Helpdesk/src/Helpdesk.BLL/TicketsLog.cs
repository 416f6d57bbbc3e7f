/*
 * Writes ticket log rows into helpdesk_logs. InsertLogs records one message against a list of
 * ticket ids in a single batched command. The InsertLog overloads chain down to the five-argument
 * form, each one filling a single default: type 'Ticket', the current user from UserHelper, the
 * current time, and ticket id '0'.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Web;
/// <summary>
///  服务Log类
/// </summary>
namespace Helpdesk.BLL
{
    public class TicketsLog
    {
        /// <summary>
        /// 插入Logs
        /// </summary>
        public static void InsertLogs(string tids, string contents)
        {
            string username = UserHelper.GetUserName;
            string types = "Ticket";
            // Commas become semicolons, so either separator works. tids must not be null, because
            // Replace is called on it.
            tids = tids.Replace(",", ";");
            string[] tidarry = tids.Split(';');
            string strsql = "";
            List<SqlParameter> pars = new List<SqlParameter>();
            pars.Add(new SqlParameter("@types", types));
            pars.Add(new SqlParameter("@username", username ?? ""));
            pars.Add(new SqlParameter("@contents", contents ?? ""));
            int n = 0;
            // Empty entries are skipped, so '3,5;;7' gives three inserts. Each tid gets its own
            // numbered parameter (@tid0, @tid1, @tid2) because all the inserts run as one command
            // and share @types, @username and @contents.
            foreach (string tid in tidarry)
            {
                if (tid != "")
                {
                    strsql += " insert into helpdesk_logs (types,tid,username,adddate,contents)values (@types, @tid" + n + ", @username, getdate(),@contents); ";
                    pars.Add(new SqlParameter("@tid" + n, tid));
                    n++;
                }
            }
            // When there are no usable ids, nothing is sent to the database.
            if (strsql != "")
            {
                DBHelper.Instance.ExeNonquery(strsql, pars.ToArray());
            }
        }

        /// <summary>
        /// 插入Log
        /// </summary>
        public static void InsertLog(string tid, string username, DateTime dt, string contents, string types)
        {
            SqlParameter[] _sqlpars = new SqlParameter[]{
            new SqlParameter("@tid",tid),
            new SqlParameter("@username",username),
            new SqlParameter("@adddate",dt),
            new SqlParameter("@contents",contents),
            new SqlParameter("@types",types)
            };
            DBHelper.Instance.ExeNonquery(" insert into helpdesk_logs (types,tid,username,adddate,contents)values(@types,@tid,@username,@adddate,@contents)", _sqlpars);


        }

        /// <summary>
        /// 插入Log
        /// </summary>
        public static void InsertLog(string tid, string username, DateTime dt, string contents)
        {
            InsertLog(tid, username, dt, contents, "Ticket");
        }

        /// <summary>
        /// 插入Log
        /// </summary>
        public static void InsertLog(string tid, DateTime dt, string contents)
        {
            InsertLog(tid, UserHelper.GetUserName, dt, contents);
        }

        /// <summary>
        /// 插入Log
        /// </summary>
        public static void InsertLog(string tid, string contents)
        {
            InsertLog(tid, DateTime.Now, contents);
        }
        /// <summary>
        /// 插入Log
        /// </summary>
        public static void InsertLog(string contents)
        {
            // A message with no ticket is stored under tid '0', with type 'Ticket', the current
            // user and DateTime.Now filled in by the chained overloads.
            InsertLog("0", contents);
        }
    }
}
