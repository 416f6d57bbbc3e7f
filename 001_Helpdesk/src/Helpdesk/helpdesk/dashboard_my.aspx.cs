/*
 * Lists helpdesk tickets for the signed-in supporter and runs bulk actions on the tickets ticked
 * in the browser. Page_Load reads the user and config flags, marks the nav item that matches the
 * status query value, and fills the filter lists on the first request. Page_PreRender binds the
 * list only on that first request; each postback handler calls Bind itself. Bind picks a base
 * query from the status value and the strict flag, then adds the SqlCondition filters and sorts by
 * id descending. Bulk handlers take comma-separated ids from the hf_ids form field, run them
 * through CleanIds, update or delete, log and rebind.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Helpdesk.BLL;

namespace helpdesk.helpdesk
{
    public partial class Dashboard_My : System.Web.UI.Page
    {
        /// <summary>
        /// Has no where clause; every caller appends " where ...", and SqlCondition's " and ..."
        /// clauses rely on that.
        /// </summary>
        public readonly string presql = " select v_tickets.id, ispoint, hour,title,priority,status,createdate,username,assignuid,sladate,handleby,isclose,uids,usernames,uid,handleid from v_tickets left join helphesk_categories on v_tickets.category2id=helphesk_categories.id ";
        /// <summary>
        /// Set from UserHelper on every request in Page_Load, before any handler or Bind reads it.
        /// </summary>
        public int _uid;
        public string _username = "";
        /// <summary>
        /// Shared by the open/close, solved-close, status and priority handlers, each of which
        /// overwrites it before executing.
        /// </summary>
        public string sql = "";
        /// <summary>
        /// True only when isallsupportcanviewticket is "0" and the user is not a Supervisor; it
        /// then limits lists and bulk ids to the user's own tickets.
        /// </summary>
        private bool isstrict = false;
        public Boolean enableRate = false;


        protected void Page_Load(object sender, EventArgs e)
        {
            _uid = UserHelper.GetUserId;
            _username = UserHelper.GetUserName;

            // Only the exact value "1" turns rating on.
            enableRate = Helper.GetWebconfig("enablerate").ToString()=="1";
            if (Helper.GetWebconfig("isallsupportcanviewticket") == "0")
            {
                if (UserHelper.IsInAnyRoles(HelpdeskConst.Supervisor))
                    isstrict = false;
                else
                    isstrict = true;

            }

            // The nav sits in ContentPlaceHolder1 of the master's own master, two levels up, so
            // this lookup breaks if the master nesting changes.
            ContentPlaceHolder cph = (ContentPlaceHolder)this.Master.Master.FindControl("ContentPlaceHolder1");
            DashboardNav nav = cph.FindControl("Dashboard1") as DashboardNav;

            string _status = Request.QueryString["status"] == null ? "" : Request.QueryString["status"];
            // ?status=assignme selects index 3; an unknown value leaves the index unchanged, and
            // Bind then binds nothing because no branch matches it.
            switch (_status)
            {
                case "":
                    nav.CurrentIndex = 0;
                    break;
                case "solved":
                    nav.CurrentIndex = 1;
                    break;
                case "unsolved":
                    nav.CurrentIndex = 2;
                    break;
                case "assignme":
                    nav.CurrentIndex = 3;
                    break;
                case "closed":
                    nav.CurrentIndex = 4;
                    break;
                case "unclosed":
                    nav.CurrentIndex = 5;
                    break;
            }

            // Filter lists are filled once and kept by view state on postbacks; the batch returns
            // priorities, statuses and top-level categories (parentid=0), in that order.
            if (!this.Page.IsPostBack)
            {
                string sqlp = " select  name from  v_priority;"
                                + " select name from v_status; "
                                + " select catname,id from helphesk_categories where parentid=0 order by orderid asc  ";

                DataSet _dsselect = DBHelper.Instance.ExeDataSet(sqlp);
                ddl_priority.DataSource = _dsselect.Tables[0];
                ddl_priority.DataTextField = "name";
                ddl_priority.DataValueField = "name";
                ddl_priority.DataBind();

                ddl_status.DataSource = _dsselect.Tables[1];
                ddl_status.DataTextField = "name";
                ddl_status.DataValueField = "name";
                ddl_status.DataBind();

                ddl_cat1id.DataSource = _dsselect.Tables[2];
                ddl_cat1id.DataTextField = "catname";
                ddl_cat1id.DataValueField = "id";
                ddl_cat1id.DataBind();



            }
        }
        protected void Page_PreRender(object sender, EventArgs e)
        {

            // Runs after Page_Load has set _uid and isstrict; postback handlers rebind themselves,
            // so this only covers the first request.
            if (!this.Page.IsPostBack)
            {
                Bind();
            }

        }

        /// <summary>
        /// Doubles single quotes for use inside a SQL literal, and turns null into "": O'Brien
        /// becomes O''Brien.
        /// </summary>
        private static string SqlText(string value)
        {
            return value == null ? "" : value.Replace("'", "''");
        }

        /// <summary>
        /// Keeps only entries that parse as int, rewritten in canonical form: "3, x,07" becomes
        /// "3,7". In strict mode it re-queries and keeps only ids the user can see, in the order
        /// the query returns them. Returns "" when nothing is left, and every caller stops on "".
        /// </summary>
        private string CleanIds(string ids)
        {
            if (string.IsNullOrEmpty(ids))
                return "";

            List<string> list = new List<string>();
            foreach (string part in ids.Split(','))
            {
                int id;
                if (int.TryParse(part.Trim(), out id))
                    list.Add(id.ToString());
            }
            if (isstrict && list.Count > 0)
            {
                //严格模式下只处理自己能看到的问题
                DataTable dt = DBHelper.Instance.ExeDataSet(" select id from ( " + presql + " where  uids like '%;" + _uid + ";%' union " + presql + " where v_tickets.id in ( select  distinct(tid)  from helpdesk_assigntome   where touid=" + _uid + ") ) v_tickets where id in(" + string.Join(",", list.ToArray()) + ")").Tables[0];
                list.Clear();
                foreach (DataRow dr in dt.Rows)
                    list.Add(dr["id"].ToString());
            }
            return string.Join(",", list.ToArray());
        }



        #region   mutiplesql条件


        /// <summary>
        /// Each filled-in filter adds an " and ..." clause, so the caller's query must already end
        /// in a where. A non-numeric ticket id is ignored. Example: username li and key vpn give "
        /// and username like '%li%'  and (title like '%vpn%')".
        /// </summary>
        public string SqlCondition()
        {
            string sql = "";



            int tickid;
            if (txt_tickid.Text != "" && int.TryParse(txt_tickid.Text, out tickid))
                sql += "  and v_tickets.id=" + tickid;

            if (txt_username.Text != "")
                sql += " and username like '%" + SqlText(txt_username.Text) + "%' ";


            if (ddl_status.SelectedItem.Value != "")
                sql += " and status='" + SqlText(ddl_status.SelectedItem.Value) + "' ";

            if (txt_key.Text != "")
                sql += "  and   (title like '%" + SqlText(txt_key.Text) + "%') ";

            if (ddl_priority.SelectedItem.Value != "")
                sql += " and priority='" + SqlText(ddl_priority.SelectedItem.Value) + "' ";

            if (ddl_isclose.SelectedItem.Value != "")
                sql += " and isclose='" + SqlText(ddl_isclose.SelectedItem.Value) + "' ";

            if (ddl_cat1id.SelectedItem.Value != "")
                sql += " and category1id='" + SqlText(ddl_cat1id.SelectedItem.Value) + "' ";



            return sql;
        }


        #endregion

        public void Bind()
        {
            string _sql = "";


            // With no status value, every ticket is listed, or in strict mode only the user's own
            // tickets.
            if (Request.QueryString["status"] == null)
            {
                if (isstrict)
                {
                    // Joins two sets with a union: tickets whose ;-separated uids list holds the
                    // user's id, and tickets assigned to the user. The outer alias v_tickets lets
                    // SqlCondition's v_tickets.id still resolve.
                    _sql = " select * from ( " + presql + " where  uids like '%;" + _uid + ";%' ";
                    _sql += " union " + presql + " where v_tickets.id in ( select  distinct(tid)  from helpdesk_assigntome   where touid=" + _uid + ") ";

                    _sql += " ) v_tickets where 1=1  ";


                }
                else
                {
                    _sql = presql + "  where 1=1 ";
                }

                _sql += SqlCondition();
                _sql += " order by id desc ";

                lv_lists.DataSource = DBHelper.Instance.ExeDataSet(_sql);
                lv_lists.DataBind();

                // Ends the no-status case so none of the status branches below runs.
                return;
            }




            _sql = "";
            if (Request.QueryString["status"] == "solved")
            {
                // Here "solved" means tickets the user has replied to in helplist_reply, whatever
                // their status; this branch ignores strict mode.
                _sql = presql + "    where   v_tickets.id in ( select  distinct(ticketid) from helplist_reply   where replyuserid=" + _uid + " )  ";


                _sql += SqlCondition();
                _sql += " order by id desc ";

                DataSet ds1 = DBHelper.Instance.ExeDataSet(_sql);
                lv_lists.DataSource = ds1;
                lv_lists.DataBind();

            }
            else if (Request.QueryString["status"] == "unsolved")
            {
                // Tickets whose uids holds the user and whose status is anything but 'solved';
                // strict mode plays no part.
                _sql = presql + "   where uids like '%;" + _uid + ";%' and status<>'solved'  ";

                _sql += SqlCondition();
                _sql += " order by id desc ";

                DataSet ds1 = DBHelper.Instance.ExeDataSet(_sql);
                lv_lists.DataSource = ds1;
                lv_lists.DataBind();

            }
            else if (Request.QueryString["status"] == "assignme")

            {
                // Tickets that have any helpdesk_assigntome row addressed to this user.
                _sql = presql + "   where  v_tickets.id in ( select  distinct(tid)  from helpdesk_assigntome   where touid=" + _uid + " )   ";

                _sql += SqlCondition();
                _sql += " order by id desc ";



                DataSet ds1 = DBHelper.Instance.ExeDataSet(_sql);
                lv_lists.DataSource = ds1;
                lv_lists.DataBind();



            }
            else if (Request.QueryString["status"] == "closed")
            {
                // Same strict union as the no-status case, filtered to isclose=1.
                if (isstrict)
                {
                    _sql = " select * from ( ";

                    _sql += presql + " where uids like '%;" + _uid + ";%' union ";
                    _sql += presql + "  where v_tickets.id in ( select  distinct(tid)  from helpdesk_assigntome   where touid=" + _uid + ") ) v_tickets where isclose=1  ";


                }
                else
                {
                    _sql = presql + "  where isclose=1 ";
                }

                _sql += SqlCondition();
                _sql += " order by id desc ";

                DataSet ds1 = DBHelper.Instance.ExeDataSet(_sql);
                lv_lists.DataSource = ds1;
                lv_lists.DataBind();

            }
            else if (Request.QueryString["status"] == "unclosed")
            {
                // Same as the closed branch, but filtered to isclose=0.
                if (isstrict)
                {
                    _sql = " select * from (" + presql + " where   uids like '%;" + _uid + ";%' union ";
                    _sql += presql + " where v_tickets.id in ( select  distinct(tid)  from helpdesk_assigntome   where touid=" + _uid + ") ) v_tickets  where isclose=0  ";

                }
                else
                {
                    _sql = presql + "  where isclose=0     ";
                }

                _sql += SqlCondition();
                _sql += " order by id desc ";

                DataSet ds1 = DBHelper.Instance.ExeDataSet(_sql);
                lv_lists.DataSource = ds1;
                lv_lists.DataBind();
            }
        }

        protected void btn_search_Click(object sender, EventArgs e)
        {
            Bind();
            // Rebinding replaces the list in the partial postback, so InitClick is registered
            // again to run in the browser after it.
            ScriptManager.RegisterStartupScript(sender as Control, typeof(Button), "init", "InitClick();", true);
        }



        protected void lv_lists_PagePropertiesChanging(object sender, PagePropertiesChangingEventArgs e)
        {
            // The new page range must be set before Bind, which reruns the full query and lets the
            // pager pick the rows.
            DataPager1.SetPageProperties(e.StartRowIndex, e.MaximumRows, false);
            Bind();
            ScriptManager.RegisterStartupScript(sender as Control, typeof(ListView), "init", "InitClick();", true);

        }












        //批量处理




        protected void btndelete_Click(object sender, EventArgs e)
        {
            string _ids = CleanIds(Request["hf_ids"]);
            if (_ids == "")
                return;

            string _sql = "";

            // Deletes the tickets and their rows in the assign, iassign and reply tables in one
            // batch, then logs and clears Session["myticket"].
            _sql = " delete from helpdesk_lists   where id in(" + _ids + ")";
            _sql += " delete from helpdesk_assigntome where tid in (" + _ids + ") ";
            _sql += " delete from helpdesk_iassign where tid in (" + _ids + ") ";
            _sql += " delete from helplist_reply where ticketid in (" + _ids + ") ";



            DBHelper.Instance.ExeNonquery(_sql);

            TicketsLog.InsertLogs(_ids, "删除了Ticket");
            Session["myticket"] = null;
            Bind();
            ScriptManager.RegisterStartupScript(sender as Control, typeof(LinkButton), "init", "InitClick();", true);
        }


        protected void btnopenclose_Click(object sender, EventArgs e)
        {
            LinkButton btn = (LinkButton)sender;
            string _ids = CleanIds(Request["hf_ids"]);
            if (_ids == "") return;
            string _type = btn.CommandArgument;

            // The CommandArgument "close" closes the tickets; any other value reopens them. On
            // close, CountHour runs before the update.
            if (_type == "close")
            {
                TicketsHelper.CountHour(_ids);

                sql = " update helpdesk_lists set  isclose=1, closeby='" + SqlText(_username) + "', handleby='" + SqlText(_username) + "', handleid=" + _uid + ", handledate=getdate(), closedate=getdate()   where id in(" + _ids + ")";

            }
            else
            {
                sql = " update helpdesk_lists set  isclose=0,  handleby='" + SqlText(_username) + "', handleid=" + _uid + ", handledate=getdate()   where id in(" + _ids + ")";
            }
            DBHelper.Instance.ExeNonquery(sql);
            if (_type == "close")
            {
                TicketsLog.InsertLogs(_ids, "关闭了Ticket");
            }
            else
            {
                TicketsLog.InsertLogs(_ids, "开启了Ticket");
            }
            Bind();
            ScriptManager.RegisterStartupScript(sender as Control, typeof(LinkButton), "init", "InitClick();", true);
        }


        //解决并关闭
        protected void lb_solved_close_Click(object sender, EventArgs e)
        {
            string _ids = CleanIds(Request["hf_ids"]);
            if (_ids == "") return;

            // Sets status, closed flag, closer and handler in one update; CountHour runs after it
            // here, not before as in the close path.
            sql = " update helpdesk_lists set  status='solved', isclose=1, closeby='" + SqlText(_username) + "', handleby='" + SqlText(_username) + "', handleid=" + _uid + ", handledate=getdate(),closedate=getdate()   where id in(" + _ids + ")";
            DBHelper.Instance.ExeNonquery(sql);

            TicketsLog.InsertLogs(_ids, _username + "解决并关闭了问题 solved & closed");
            TicketsHelper.CountHour(_ids);


            Bind();
            ScriptManager.RegisterStartupScript(sender as Control, typeof(LinkButton), "init", "InitClick();", true);
        }




        //修改状态
        protected void lb_process_click(object sender, EventArgs e)
        {


            LinkButton btn = (LinkButton)sender;
            string _ids = CleanIds(Request["hf_ids"]);
            if (_ids == "") return;
            string _type = btn.CommandArgument;

            // The button's CommandArgument goes into status as it stands.
            sql = " update helpdesk_lists set  status='" + _type + "' , handleby='" + SqlText(_username) + "', handleid=" + _uid + ", handledate=getdate()   where id in(" + _ids + ")";
            DBHelper.Instance.ExeNonquery(sql);

            TicketsLog.InsertLogs(_ids, _username + "更改了问题状态为" + _type);
            Bind();
            ScriptManager.RegisterStartupScript(sender as Control, typeof(LinkButton), "init", "InitClick();", true);
        }




        protected void search(object sender, EventArgs e)
        {
            Bind();
            ScriptManager.RegisterStartupScript(sender as Control, typeof(DropDownList), "init", "InitClick();", true);
        }



        //修改优先级
        protected void lb_priority_click(object sender, EventArgs e)
        {

            LinkButton btn = (LinkButton)sender;
            string _ids = CleanIds(Request["hf_ids"]);
            if (_ids == "") return;
            string _type = btn.CommandArgument;

            // Changes only priority; the handler fields stay as they were.
            sql = " update helpdesk_lists set   priority='" + _type + "'    where id in(" + _ids + ")";
            DBHelper.Instance.ExeNonquery(sql);
            TicketsLog.InsertLogs(_ids, _username + "更改了问题优先级为" + _type);
            Bind();
            ScriptManager.RegisterStartupScript(sender as Control, typeof(LinkButton), "init", "InitClick();", true);
        }






        protected void btn_favourite_click(object sender, EventArgs e)
        {

            string _ids = CleanIds(Request["hf_ids"]);
            if (_ids == "") return;

            // Copies each selected ticket's title and contactname into the user's favourites with
            // the fixed icon 'yellow.gif'; this local sql hides the field of the same name.
            string sql = " insert into   helpdesk_favourite(uid,tid,favtitle,priority,subname)  select  " + _uid + ", id,title,'yellow.gif',contactname from helpdesk_lists where id in (" + _ids + ")";
            DBHelper.Instance.ExeNonquery(sql);

            Bind();
            ScriptManager.RegisterStartupScript(sender as Control, typeof(LinkButton), "init", "InitClick();", true);
        }




        #region  提取部分文本
        /// <summary>
        /// Returns the CSS class for a row: boldticket only for an open ticket assigned to the
        /// current user. Example: assignuid 12, isclose 0 and _uid 12 give boldticket.
        /// </summary>
        public string isbold(object assignuid, object isclose)
        {
            if (isclose.ToString() == "1")
                return "normalticket";

            if (assignuid.ToString() == "")
                return "normalticket";

            if (assignuid.ToString() == _uid.ToString())
                return "boldticket";
            else
                return "normalticket";
        }


        /// <summary>
        /// Returns the D badge for an open unsolved ticket whose SLA date has passed; an SLA value
        /// that fails to parse falls into the catch and yields "".
        /// </summary>
        public string isvisible(object status, object isclose, object sla)
        {
            try
            {
                if (status.ToString() == "unsolved" && isclose.ToString() == "0" && (DateTime.Parse(sla.ToString()) < DateTime.Now))
                {

                    return "<span class='badge dl'>D</span>";
                }

            }
            catch
            {
                return "";
            }

            return "";
        }

        public string isWaitSupport(object uid, object handleid, object isclose, object issolved)
        {
            return "";


        }

        /// <summary>
        /// Formats hours to one decimal: "2.345" becomes "2.3". "--" passes through, and text that
        /// is not a number becomes "--".
        /// </summary>
        public string GetHour(object hour)
        {
            if (hour.ToString() == "--")
                return "--";

            string val;

            try
            {
                val = float.Parse(hour.ToString()).ToString("0.0");
            }
            catch
            {
                val = "--";
            }

            return val;
        }
        #endregion
    }
}
