/*
 * Data-access helpers for helpdesk tickets: each method builds SQL against helpdesk_lists or the
 * v_tickets view, runs it through DBHelper.Instance, and either returns a DataSet or changes rows.
 * Many methods take a uid where -1 means staff. Reads with -1 apply no owner filter, and writes
 * with -1 also stamp handleid, handleby and handledate from the current user in UserHelper. Any
 * other uid restricts the statement to tickets owned by that uid. InsertTicket derives sladate
 * from the priority's sla hours and starts hour at 0, which CountHour later fills in from
 * starttime.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

/// <summary>
/// 关于SLA服务器时间以及服务优先级,以及SLA统计的帮助类
/// </summary>
namespace Helpdesk.BLL
{
    public class TicketsHelper
    {
        /// <summary>
        /// 统计耗时
        /// </summary>
        public static void CountHour(string tid)
        {
            // tid arrives as one string of ids and goes through Helper.FormatIds before being
            // pasted into the IN clause, so several tickets can be timed in one call.
            tid = Helper.FormatIds(tid);
            // Only rows whose hour is still '0' and that have a starttime are filled, so a value
            // set earlier by this method or by SpentHour is kept. DATEDIFF counts whole minutes,
            // which are divided by 60.0 and rounded to one decimal: a ticket started 95 minutes
            // ago gets 95/60.0 = 1.583, stored as 1.6.
            string strsql = "  update helpdesk_lists set hour=round((DATEDIFF(MI,starttime, GETDATE()))/60.0,1)  where (hour='0') and (starttime is not null) and id in (" + tid + ") ";
            // Any exception from the update is caught and discarded, so callers get no sign of
            // whether any rows changed.
            try
            {
                DBHelper.Instance.ExeNonquery(strsql);
            }
            catch
            {

            }
        }

        /// <summary>
        /// Returns users at a role level or above: each level lists its own role plus every role
        /// ranked higher. For example, 'supervisor' yields administrators, manager and supervisor
        /// users, and 'audit' yields all five roles. distinct keeps one row per uid, name and
        /// department, even when a user matches through several roles.
        /// </summary>
        public static DataSet GetPowerUser(string usertype)
        {
            string strsql = "";
            DataSet ds = new DataSet();
            switch (usertype)
            {
                case "audit":
                    strsql = "select distinct uid,displayname as username,Department from v_users where rolename in ('administrators','manager','supervisor','supporter','audit')";
                    break;
                case "supporter":
                    strsql = "select  distinct uid,displayname as username,Department from v_users where rolename in ('administrators','manager','supervisor','supporter')";
                    break;
                case "supervisor":
                    strsql = "select  distinct uid,displayname as username,Department from v_users where rolename in ('administrators','manager','supervisor')";
                    break;
                case "manager":
                    strsql = "select distinct  uid,displayname as username,Department from v_users where rolename in ('administrators','manager' )";
                    break;
                case "administrators":
                    strsql = "select  distinct uid,displayname as username,Department from v_users where rolename in ('administrators')";
                    break;
                // Any other usertype leaves strsql empty, so no query runs and the caller gets a
                // new DataSet with no tables.
                default:
                    break;
            }
            if (strsql != "")
            {
                ds = DBHelper.Instance.ExeDataSet(strsql);
            }
            return ds;
        }



        /// <summary>
        /// 获取自己的Tickets
        /// </summary>
        public static DataSet GetMyTicket(int uid)
        {
            // Matches tickets whose uids text contains ';uid;'. The surrounding semicolons make it
            // match a whole entry: for uid 5, ';3;5;8;' matches but ';3;15;' does not. An entry is
            // only found if it is wrapped in semicolons, including at the start and end of the
            // list.
            string strsql = @"
      select v_tickets.*,uids,usernames from v_tickets left join helphesk_categories
      on v_tickets.category2id=helphesk_categories.id where uids like '%;" + uid + @";%'    
      order by id desc

";
            return DBHelper.Instance.ExeDataSet(strsql);
        }

        /// <summary>
        ///  根据BY TICKET IDS获取TICKET
        /// </summary>
        public static DataSet GetTickByIds(string ids)
        {
            List<string> idlist = new List<string>();
            // Keeps only entries that parse as int and rebuilds the list from the parsed numbers,
            // so ' 12,abc,7' becomes '12,7' and only integers reach the IN clause.
            foreach (string s in (ids ?? "").Split(','))
            {
                int n;
                if (int.TryParse(s, out n))
                {
                    idlist.Add(n.ToString());
                }
            }
            ids = string.Join(",", idlist);
            string strsql = @"
 
select v_tickets.*,uids,usernames from v_tickets left join helphesk_categories
on v_tickets.category1id=helphesk_categories.id where     v_tickets.id in (" + ids + ") order by id desc ";
            return DBHelper.Instance.ExeDataSet(strsql);
        }

        /// <summary>
        /// 指派给我
        /// </summary>
        public static DataSet GetMyTicketAssignme(int uid)
        {
            // Rows assigned to uid (touid), joined to the ticket for its title. opname carries the
            // sender's name so the list shows who made the assignment.
            return DBHelper.Instance.ExeDataSet(@" select helpdesk_assigntome.*,title,username, fromusername as opname from helpdesk_assigntome
 left join helpdesk_lists on helpdesk_assigntome.tid=helpdesk_lists.id
  where touid=" + uid + " order by id desc ");
        }
        /// <summary>
        /// 我指派的
        /// </summary>
        public static DataSet GetMyTicketIAssign(int uid)
        {
            // Counterpart of GetMyTicketAssignme: it filters on fromuid instead, and opname
            // carries the receiver's name (tousername).
            return DBHelper.Instance.ExeDataSet(@"
 select helpdesk_iassign.*,title,username,helpdesk_iassign.tousername as opname from helpdesk_iassign
 left join helpdesk_lists on helpdesk_iassign.tid=helpdesk_lists.id
  where fromuid=" + uid + " order by id desc ");
        }

        public static void SpentHour(int id, int minute)
        {
            // Overwrites hour with the passed value every time, unlike CountHour, which only fills
            // rows whose hour is still '0'.
            string strsql = "update helpdesk_lists set hour=" + minute + " where id=" + id;
            DBHelper.Instance.ExeNonquery(strsql);
        }

        /// <summary>
        /// insert ticket
        /// </summary>
        public static int InsertTicket(int category1id, string category1name, int category2id, string category2name, int category3id, string category3name, string title, string priority, string status, string contents, string contactname, string contactdept, string contacttel, string contactemail, string assettag, string serial, string os, string pcname, string ip, string bit32, string usercheck, string ie, string mainboardserialno, string mainboardmanufacturer, int uid, string username, string email)
        {

            // One batch inserts the row and then selects scope_identity(), the identity generated
            // in this same scope, which gives the new ticket id. createdate comes from the
            // database clock. islock, ispublic, hour and isclose start at 0 and ispop at 1; hour =
            // 0 is what lets CountHour fill the time in later.
            string strsql = @"
insert into helpdesk_lists(
createdate,category1id,category1name,category2id,category2name,category3id,category3name,
title,priority,status,contents,
assettag,serial,os,pcname,ip,bit32,usercheck,ie,mainboardserialno,mainboardmanufacturer, 
contactname, contactdept,  contacttel,  contactemail,
uid,username,email, 
islock,ispublic,hour,isclose,sladate,ispop
)

values(
getdate(),@category1id,@category1name,@category2id,@category2name,@category3id,@category3name,
@title,@priority,@status,@contents,
@assettag,@serial,@os,@pcname,@ip,@bit32,@usercheck,@ie,@mainboardserialno,@mainboardmanufacturer,
@contactname, @contactdept,  @contacttel,  @contactemail,
@uid,@username,@email,
0,0,0,0,@sladate,1
 )

select scope_identity();
";

            // Reads the priority's sla from v_priority. If the priority has no row or a
            // non-numeric sla, this line throws and nothing is inserted.
            int slatime = int.Parse(DBHelper.Instance.ExeScalar("select sla from v_priority where name=@name", new SqlParameter[] { new SqlParameter("@name", priority ?? "") }).ToString());

            // sladate is the application server's current time plus the sla in hours: a priority
            // with sla 4 created at 09:30 gets 13:30. This uses DateTime.Now, while createdate
            // uses the database's getdate(), so the two values come from different clocks.
            SqlParameter[] _sqlPars = new SqlParameter[] {
            new SqlParameter("@category1id",category1id),
            new SqlParameter("@category1name",category1name),
             new SqlParameter("@category2id",category2id),
             new SqlParameter("@category2name",category2name),
                 new SqlParameter("@category3id",category3id),
                 new SqlParameter("@category3name",category3name),
            new SqlParameter("@title",title),
            new SqlParameter("@priority",priority),
            new SqlParameter("@status",status),
            new SqlParameter("@contents",contents),
               new SqlParameter("@assettag",assettag),
            new SqlParameter("@serial",serial),
            new SqlParameter("@os",os),
            new SqlParameter("@pcname",pcname),
            new SqlParameter("@ip",ip),
            new SqlParameter("@bit32",bit32),
            new SqlParameter("@usercheck",usercheck),
            new SqlParameter("@ie",ie),
            new SqlParameter("@mainboardserialno",mainboardserialno),
            new SqlParameter("@mainboardmanufacturer",mainboardmanufacturer),
            new SqlParameter("@contactname",contactname),
             new SqlParameter("@contactdept",contactdept),
            new SqlParameter("@contacttel",contacttel),
            new SqlParameter("@contactemail",contactemail),
            new SqlParameter("@uid",uid),
            new SqlParameter("@username",username),
            new SqlParameter("@email",email),
             new SqlParameter("@sladate",System.DateTime.Now.AddHours(slatime))
            };

            object idobject = DBHelper.Instance.ExeScalar(strsql, _sqlPars);
            // A null or DBNull result returns 0, so callers can treat 0 as meaning no id came
            // back.
            if (idobject == null || idobject == DBNull.Value)
            {
                return 0;
            }
            return int.Parse(idobject.ToString());
        }

        /// <summary>
        /// update ticket
        /// </summary>
        public static void UpdateTicket(int category1id, string category1name, int category2id, string category2name, int category3id, string category3name, string title, string priority, string status, string contents, string contactname, string contactdept, string contacttel, string contactemail, string assettag, string serial, string os, string pcname, string ip, string bit32, string usercheck, string ie, string mainboardserialno, string mainboardmanufacturer, int id)
        {
            // Overwrites every editable field of the ticket found by id, with no owner check. uid,
            // createdate, sladate, hour and the close and handler columns are left untouched.
            string strsql = @"
  update helpdesk_lists
set 
category1id=@category1id,
category1name=@category1name,
category2id=@category2id,
category2name=@category2name,
category3id=@category3id,
category3name=@category3name,

title=@title,
priority=@priority,
status=@status,
contents=@contents,



assettag=@assettag,
serial=@serial,
os=@os,
pcname=@pcname,
ip=@ip,
bit32=@bit32,
usercheck=@usercheck,
ie=@ie,
mainboardserialno=@mainboardserialno,
mainboardmanufacturer=@mainboardmanufacturer,


contactname=@contactname,
contactdept=@contactdept,
contacttel=@contacttel,
contactemail=@contactemail

where id=@id
 
";
            SqlParameter[] _sqlPars = new SqlParameter[] {
                          new SqlParameter("@category1id",category1id),
            new SqlParameter("@category1name",category1name),
             new SqlParameter("@category2id",category2id),
             new SqlParameter("@category2name",category2name),
                 new SqlParameter("@category3id",category3id),
             new SqlParameter("@category3name",category3name),
            new SqlParameter("@title",title),
            new SqlParameter("@priority",priority),
            new SqlParameter("@status",status),
            new SqlParameter("@contents",contents),
               new SqlParameter("@assettag",assettag),
            new SqlParameter("@serial",serial),
            new SqlParameter("@os",os),
            new SqlParameter("@pcname",pcname),
            new SqlParameter("@ip",ip),
            new SqlParameter("@bit32",bit32),
            new SqlParameter("@usercheck",usercheck),
            new SqlParameter("@ie",ie),
            new SqlParameter("@mainboardserialno",mainboardserialno),
            new SqlParameter("@mainboardmanufacturer",mainboardmanufacturer),
            new SqlParameter("@contactname",contactname),
             new SqlParameter("@contactdept",contactdept),
            new SqlParameter("@contacttel",contacttel),
            new SqlParameter("@contactemail",contactemail),
                  new SqlParameter("@id",id),

            };
            DBHelper.Instance.ExeNonquery(strsql, _sqlPars);
        }

        /// <summary>
        /// 根据编号获得详细tickets
        /// </summary>
        public static DataSet GetTicketByid(int id)
        {
            string strsql = " select * from v_tickets where id=" + id;
            return DBHelper.Instance.ExeDataSet(strsql);
        }

        /// <summary>
        /// 删除ticket只有创建ticket用户才能删除
        /// </summary>
        public static void DeleteTicket(int id, int uid)
        {
            string strsql = "";
            // uid -1 deletes the ticket whoever owns it. Any other uid adds an owner condition, so
            // a call by a non-owner matches no row and deletes nothing.
            if (uid == -1)
            {
                strsql = " delete from helpdesk_lists where id=" + id;
            }
            else
            {
                strsql = " delete from helpdesk_lists where id=" + id + " and uid=" + uid;
            }
            DBHelper.Instance.ExeNonquery(strsql);
        }

        /// <summary>
        /// 更新ticket 分类
        /// </summary>
        public static void UpdateCategory(int category1id, string category1name, int category2id, string category2name, int id, int uid)
        {
            string strsql = "";
            // The names go through parameters, with null turned into an empty string; the integer
            // ids are concatenated into the SQL directly.
            List<SqlParameter> pars = new List<SqlParameter>();
            pars.Add(new SqlParameter("@category1name", category1name ?? ""));
            pars.Add(new SqlParameter("@category2name", category2name ?? ""));
            // With uid -1 the category change also stamps handleid, handleby and handledate with
            // the current user. Otherwise only the category columns change, and only when the
            // ticket belongs to uid.
            if (uid == -1)
            {
                string username = UserHelper.GetUserName;
                int myuid = UserHelper.GetUserId;
                pars.Add(new SqlParameter("@username", username ?? ""));
                strsql = " update  helpdesk_lists set category1id=" + category1id + ", category1name=@category1name , category2id=" + category2id + ", category2name=@category2name, handleid=" + myuid + ", handleby=@username,handledate=getdate()  where id=" + id;
            }
            else
            {
                strsql = " update  helpdesk_lists set category1id=" + category1id + ", category1name=@category1name , category2id=" + category2id + ", category2name=@category2name where id=" + id + " and uid=" + uid;
            }
            DBHelper.Instance.ExeNonquery(strsql, pars.ToArray());
        }
        /// <summary>
        /// 更新ticket 分类
        /// </summary>
        public static void UpdateCategory(int category1id, string category1name, int category2id, string category2name, int category3id, string category3name, int id, int uid)
        {
            string strsql = "";
            List<SqlParameter> pars = new List<SqlParameter>();
            pars.Add(new SqlParameter("@category1name", category1name ?? ""));
            pars.Add(new SqlParameter("@category2name", category2name ?? ""));
            pars.Add(new SqlParameter("@category3name", category3name ?? ""));
            // Same rules as the two-level overload, extended to the third category level.
            if (uid == -1)
            {
                string username = UserHelper.GetUserName;
                int myuid = UserHelper.GetUserId;
                pars.Add(new SqlParameter("@username", username ?? ""));
                strsql = " update  helpdesk_lists set category1id=" + category1id + ", category1name=@category1name , category2id=" + category2id + ", category2name=@category2name, category3id=" + category3id + ", category3name=@category3name,     handleid=" + myuid + ", handleby=@username,handledate=getdate()  where id=" + id;
            }
            else
            {
                strsql = " update  helpdesk_lists set category1id=" + category1id + ", category1name=@category1name , category2id=" + category2id + ", category2name=@category2name  , category3id=" + category3id + ", category3name=@category3name   where id=" + id + " and uid=" + uid;

            }
            DBHelper.Instance.ExeNonquery(strsql, pars.ToArray());
        }

        /// <summary>
        /// 关闭ticket
        /// </summary>
        public static void CloseTicket(int id, int uid)
        {
            string strsql = "";
            string username = UserHelper.GetUserName;
            int myuid = UserHelper.GetUserId;
            // A staff close (-1) also records closeby and the handler fields. An owner closing
            // their own ticket sets only isclose and closedate.
            if (uid == -1)
            {
                strsql = " update helpdesk_lists set  isclose=1 , closedate=getdate(), closeby=@username, handleid=" + myuid + ", handleby=@username,handledate=getdate()  where id=" + id;
            }
            else
            {
                strsql = " update  helpdesk_lists set isclose=1, closedate=getdate()  where id=" + id + " and uid=" + uid;
            }
            DBHelper.Instance.ExeNonquery(strsql, new SqlParameter[] { new SqlParameter("@username", username ?? "") });
        }

        /// <summary>
        /// 打开ticket
        /// </summary>
        public static void OpenTicket(int id, int uid)
        {
            string strsql = "";
            string username = UserHelper.GetUserName;
            int myuid = UserHelper.GetUserId;
            // Reopening sets isclose back to 0 but leaves closedate as it was. The -1 branch also
            // stamps the handler fields with the current user.
            if (uid == -1)
            {
                strsql = " update helpdesk_lists set  isclose=0 ,  closeby=@username, handleid=" + myuid + ", handleby=@username,handledate=getdate()  where id=" + id;
            }
            else
            {
                strsql = " update  helpdesk_lists set isclose=0  where id=" + id + " and uid=" + uid;
            }
            DBHelper.Instance.ExeNonquery(strsql, new SqlParameter[] { new SqlParameter("@username", username ?? "") });
        }

        /// <summary>
        /// 更改ticket的状态
        /// </summary>
        public static void ChangeTicketProcessStatus(int id, int uid, string processstatus)
        {
            string strsql = "";
            string username = UserHelper.GetUserName;
            int myuid = UserHelper.GetUserId;
            // uid -1 sets the status and stamps the current user as handler. The status text is
            // passed as a parameter, with null becoming an empty string.
            if (uid == -1)
            {
                strsql = " update helpdesk_lists set status=@status, handleid=" + myuid + ", handleby=@username,handledate=getdate()  where id=" + id;
            }
            else
            {
                strsql = " update helpdesk_lists set status=@status   where id=" + id + " and uid=" + myuid;
            }
            DBHelper.Instance.ExeNonquery(strsql, new SqlParameter[] { new SqlParameter("@status", processstatus ?? ""), new SqlParameter("@username", username ?? "") });
        }

        /// <summary>
        /// 修改ticket优先级
        /// </summary>
        public static void ChangeTicketPriority(int id, int uid, string priority)
        {
            string strsql = "";
            string username = UserHelper.GetUserName;
            int myuid = UserHelper.GetUserId;
            // Only the priority column changes. sladate, which InsertTicket computes from the
            // priority, is not recalculated here.
            if (uid == -1)
            {
                strsql = " update helpdesk_lists set priority=@priority, handleid=" + myuid + ", handleby=@username,handledate=getdate()  where id=" + id;
            }
            else
            {
                strsql = " update helpdesk_lists set priority=@priority   where id=" + id + " and uid=" + myuid;
            }
            DBHelper.Instance.ExeNonquery(strsql, new SqlParameter[] { new SqlParameter("@priority", priority ?? ""), new SqlParameter("@username", username ?? "") });
        }


        /// <summary>
        /// 获得所有tickets
        /// </summary>
        public static DataSet GetAllTicket(int uid)
        {
            // Returns every ticket by calling GetTicketByuid with -1.
            return GetTicketByuid(-1);
        }

        /// <summary>
        /// 获得tickets
        /// </summary>
        /// <param name="uid">用户编号,等于-1的时候表识技术人员</param>
        public static DataSet GetTicketByuid(int uid)
        {
            string strsql = "";
            // -1 lists every ticket, newest id first; any other uid lists only tickets whose uid
            // column equals it.
            if (uid == -1)
            {
                strsql = " select * from v_tickets  order by id desc";
            }
            else
            {
                strsql = " select * from v_tickets where uid=" + uid + " order by id desc ";
            }
            return DBHelper.Instance.ExeDataSet(strsql);
        }

        /// <summary>
        /// 根据Process　Status 来查询
        /// </summary>
        public static DataSet GetTicketByProcessStatus(TicketProcessStatus tickprocessstatus, int uid)
        {
            string strsql = "";
            if (uid == -1)
            {
                // The enum member's name, from ToString, is compared with the stored status text,
                // so enum names must match the status values exactly. Only the columns a list view
                // needs are returned, including the two colour columns.
                strsql = " select statuscolor, priocolor, isclose,id,title,priority,status, handledate, handleby,ispoint,createdate from v_tickets where status='" + tickprocessstatus.ToString() + "' order by id desc ";
            }
            else
            {
                strsql = " select statuscolor, priocolor,isclose,id,title,priority,status, handledate, handleby,ispoint,createdate from v_tickets where uid=" + uid + " and status='" + tickprocessstatus.ToString() + "' order by id desc ";
            }
            return DBHelper.Instance.ExeDataSet(strsql);
        }

        /// <summary>
        /// 获取已经关闭或者未关闭的Tickets
        /// </summary>
        public static DataSet GetTicketByCloseStatus(TicketStatus tickstatus, int uid)
        {
            // Open maps to isclose=0; every other TicketStatus value maps to isclose=1.
            string st = "1";
            if (tickstatus == TicketStatus.Open)
            {
                st = "0";
            }
            string strsql = "";
            if (uid == -1)
            {
                strsql = " select statuscolor,priocolor, isclose, id,title,priority,status, handledate, handleby,ispoint,createdate from v_tickets where isclose=" + st + " order by id desc ";
            }
            else
            {
                strsql = " select  statuscolor,priocolor, isclose,id,title,priority,status, handledate, handleby,ispoint,createdate from v_tickets where uid=" + uid + " and isclose=" + st + " order by id desc ";
            }

            return DBHelper.Instance.ExeDataSet(strsql);
        }

        /// <summary>
        /// ticket帮助类,读取数据
        /// </summary>
        public static DataSet GetTicketEnum(string types)
        {
            string strsql = "";
            // 'status' reads v_status and 'priority' reads v_priority; any other value leaves
            // strsql empty.
            if (types == "status")
            {
                strsql = " select * from v_status ";
            }
            if (types == "priority")
            {
                strsql = " select * from v_priority ";
            }
            // The key is 'ddl_' plus types, such as 'ddl_priority', so each list has its own key.
            // The as cast yields null if Helper.GetCache returns anything other than a DataSet.
            DataSet ds = Helper.GetCache("ddl_" + types, strsql) as DataSet;
            return ds;

        }




    }
}
