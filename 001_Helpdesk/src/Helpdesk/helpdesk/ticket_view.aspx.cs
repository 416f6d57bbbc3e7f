/*
 * Shows one ticket, chosen by the id query value, and handles the actions on it: replies,
 * priority, status, handling method and category changes, closing, reopening, solving and
 * deleting. Page_Load runs on every request to set uid, username, id and issupport, so the click
 * handlers can rely on them. On the first request it also fills the dropdowns and calls Restore to
 * load the ticket. Calls into TicketsHelper that take a user id get -1 instead when the user is a
 * supporter, and the changing handlers write an entry to TicketsLog.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using Helpdesk.BLL;

namespace helpdesk.helpdesk
{
    public partial class Ticket_view : System.Web.UI.Page
    {
        /// <summary>
        /// Ticket id from the query string. Page_Load sets it again on every request, since fields
        /// do not survive postbacks.
        /// </summary>
        public int id;
        /// <summary>
        /// Current user's id. Handlers acting for a supporter overwrite it with -1 for the rest of
        /// the request.
        /// </summary>
        public int uid;
        public string username="";
        /// <summary>
        /// Seconds since the ticket's starttime, as text. Restore sets it only for open tickets
        /// that have a start time; otherwise it stays "0".
        /// </summary>
        public string cc="0";
        /// <summary>
        /// True when the user is in the Supporter role; set only when an id is present.
        /// </summary>
        private bool issupport;
        protected void Page_Load(object sender, EventArgs e)
        {
            uid = UserHelper.GetUserId;
            username = UserHelper.GetUserName;

            if (Request.QueryString["id"] != null)
            {
                // int.Parse throws on a non-numeric id.
                id = int.Parse(Request.QueryString["id"]);
                issupport =UserHelper.IsInAnyRoles(HelpdeskConst.Supporter);
            }
            else
            {
                // Without an id, a message is shown and the load stops, so Restore never runs.
                Helper.Result(this, "Tickct不存在或者已经被删除");
                return;
            }
            // The ticket is loaded only once, with pnl_normal shown and pnl_edit hidden; postbacks
            // rely on the controls' posted and stored state.
            if (!this.Page.IsPostBack)
            {
                pnl_normal.Visible = true;
                pnl_edit.Visible = false;
                BindStatus();
                Restore(id);
              
            }
        }
        public void BindCategory()
        {
            CategoryHelper.BindCategory1(ddl_category1);
        }
        public void BindCategory2()
        {
            CategoryHelper.BindSubCategory(ddl_category1, ddl_category2);
        }
        public void BindCategory3()
        {
            CategoryHelper.BindSubCategory(ddl_category2, ddl_category3);
        }
        public void BindStatus()
        {
            HelpdeskStatus.FillDropdownNoColor(ddl_priority, HelpdeskConst.Priority);
            HelpdeskStatus.FillDropdownNoColor(ddl_status, HelpdeskConst.Status);
        }
        /// <summary>
        /// Saves a reply, records the current user as the ticket's handler, and may email the
        /// contact.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            string userrole = "";
            string body = "";
            string mailTo = "";
            if (issupport)
            {
                userrole = "Support";
            }
            string sqlTicketLast;
            // txtNewComment is an HTML control, so the posted comment is read from the form by its
            // client id. @handleby carries the username set in Page_Load.
            SqlParameter[] paras = new SqlParameter[]{
                    new SqlParameter("@ticketid",id),
                    new SqlParameter("@contents",Request[txtNewComment.ClientID]),
                    new SqlParameter("@replydate",DateTime.Now),
                    new SqlParameter("@replyuser",UserHelper.GetUserName),
                    new SqlParameter("@replyuserid",UserHelper.GetUserId),
   		            new SqlParameter("@userrole",userrole),
                    new SqlParameter("@handleby",username)};

            // One batch inserts the reply row and sets handleid, handleby and handledate on the
            // ticket. A supporter's reply is stored with userrole Support, anyone else's with an
            // empty role.
            sqlTicketLast = "insert into helplist_reply (ticketid,contents,replydate,replyuser,replyuserid,userrole)\r\n                              values(@ticketid,@contents,@replydate,@replyuser,@replyuserid,@userrole) ;" +
                            "  update helpdesk_lists set  handleid=" + uid + ", handleby=@handleby, handledate=getdate()  where id=" + id + "";
            DBHelper.Instance.ExeNonquery( sqlTicketLast,paras);
            TicketsLog.InsertLog(id.ToString(),"回复了Ticket");

            //sendmail
            //邮箱不再强制必填，当填写邮箱时才发送邮件 2013-2-8

            mailTo = "";
            // Mail is tried only when sending is enabled and the contact email contains "@". The
            // template is filled, but the mail is sent only for a supporter's reply.
            if (Helper.IsSendmail)
            {
                mailTo = lbl_contactemail.Text;
                if (mailTo.Contains("@"))
                {
                    string turl = HelpdeskHelper.GetFullUrl("helpdesk/ticket_view.aspx?id=" + id);
                    // If reading the template or sending fails, a message is shown. The reply is
                    // already saved, and the refresh below still runs.
                    try
                    {
                        body = File.ReadAllText(Server.MapPath("../template/Mailtemplate_reply.htm"));
                        body = body.Replace("$url$", turl);
                        body = body.Replace("$id$", id.ToString());
                        body = body.Replace("$displayname$", UserHelper.GetUserName);
                        body = body.Replace("$deptname$", UserHelper.GetDeptname);
                        body = body.Replace("$submitdate$", DateTime.Now.ToString("yyyy-MM-dd HH:mm"));
                        body = body.Replace("$title$", lbl_title.Text);
                        body = body.Replace("$contents$", Request[txtNewComment.ClientID]);

                        if (issupport)
                        {
                            Helper.Sendmail(mailTo, username + "答复了【TicketID:" + id + "】 问题," + lbl_title.Text, body);
                        }
                    }
                    catch (Exception)
                    {
                        Helper.Result(this, "提交成功，但是发送邮件失败");
                    }

                }
            }
            Helper.ResultRefresh(this, "操作成功");
        }
        protected void btndelete_Click(object sender, EventArgs e)
        {
            // Clears the myticket session entry before deleting.
            Session["myticket"] = null;

            // The delete is blocked only when users may not delete their own tickets and the user
            // is not a supporter.
            if (!HelpdeskHelper.canDeleteTicket() && ! UserHelper.IsInAnyRoles(HelpdeskConst.Supporter))
            {
                Helper.Result(this, "很遗憾，系统管理员禁止用户自己删除问题，请联系管理员删除");
                return;
            }

            if (issupport)
            {
                TicketsHelper.DeleteTicket(id, -1);
            }
            else
            {
                TicketsHelper.DeleteTicket(id, uid);
            }

            // Replies and assignment rows are removed only if the ticket row is gone. If
            // DeleteTicket left the ticket in place, they are kept.
            string sql = " if not exists (select id from helpdesk_lists where id=" + id + ") begin "
                + " delete from helpdesk_assigntome where tid in (" + id + ") "
                + " delete from helpdesk_iassign where tid in (" + id + ") "
                + " delete from helplist_reply where ticketid in (" + id + ") end "; 
            DBHelper.Instance.ExeNonquery(sql);
            TicketsLog.InsertLogs(id.ToString(), "删除了Ticket");
            Response.Redirect("Ticket_My.aspx");

        }

        protected void ddl_priority_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (issupport)
            {
                // The selected item's text, not its value, is stored as the new priority.
                TicketsHelper.ChangeTicketPriority(id, -1, ddl_priority.SelectedItem.Text);
            }
            else
            {
                TicketsHelper.ChangeTicketPriority(id, uid, ddl_priority.SelectedItem.Text);
            }
            TicketsLog.InsertLogs(id.ToString(), "更改了问题优先级为"+ddl_priority.SelectedItem.Text);
        }

        protected void ddl_status_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (issupport)
            {
                // As with priority, the status is stored by its displayed text.
                TicketsHelper.ChangeTicketProcessStatus(id, -1, ddl_status.SelectedItem.Text);
            }
            else
            {
                TicketsHelper.ChangeTicketProcessStatus(id, uid, ddl_status.SelectedItem.Text);
            }
            TicketsLog.InsertLogs(id.ToString(), "更改了问题状态为" + ddl_status.SelectedItem.Text);
        }

        protected void edit_Click(object sender, EventArgs e)
        {
            Response.Redirect("ticket_new.aspx?id=" + id);
        }
        protected void btnclose_Click(object sender, EventArgs e)
        {
            if (issupport) uid = -1;

            // hf_isclose holds the isclose value written by Restore. "1" makes this button reopen
            // the ticket; any other value closes it.
            if (hf_isclose.Value == "1")
            {
                TicketsHelper.OpenTicket(id, uid);
                TicketsLog.InsertLogs(id.ToString(), "开启了Ticket");
                Helper.ResultRefresh(this, "操作成功");
            }
            else
            {
                TicketsHelper.CloseTicket(id, uid);

                TicketsLog.InsertLogs(id.ToString(), "关闭了Ticket");
                //sendmail

                if (Helper.IsSendmail )
                {
                    // The rating mail goes out only when mail is enabled and the enablerate
                    // setting is "1".
                    if (Helper.GetWebconfig("enablerate").ToString() == "1")
                    {
                        Helper.Sendmail(lbl_contactemail.Text, "问题已经关闭", "你好，你的问题已经关闭，您可以对本次服务进行评价。" + HelpdeskHelper.GetFullUrl("helpdesk/Ticket_My.aspx"));
                    }
                }

                // Working hours are counted after the ticket is closed.
                TicketsHelper.CountHour(id.ToString());
                Helper.ResultRefresh(this, "操作成功");
            }


        }
     

        /// <summary>
        /// Closes the ticket, sets its process status to solved and counts hours, then sends the
        /// user to Ticket_My.aspx.
        /// </summary>
        protected void btnsolvedclose_Click(object sender, EventArgs e)
        {
            if (issupport) uid = -1;
            TicketsHelper.CloseTicket(id, uid);
            TicketsHelper.ChangeTicketProcessStatus(id, uid, "solved");
            TicketsHelper.CountHour(id.ToString());
            TicketsLog.InsertLog(id.ToString(), "解决并关闭了Ticket");
            Helper.Result(this, "操作成功", "Ticket_My.aspx");

        }

        protected void ddl_category1_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindCategory2();
            // Level 3 is rebound as well, so it follows the level 2 item selected after level 2 is
            // rebound.
            BindCategory3();
        }



        /// <summary>
        /// Shows the category editor; btn_save switches back.
        /// </summary>
        protected void btnchangecat_Click(object sender, EventArgs e)
        {
            pnl_normal.Visible = false;
            pnl_edit.Visible = true;
        }
        public void btn_save_Click(object sender, EventArgs e)
        {
            pnl_normal.Visible = true;
            pnl_edit.Visible = false;

            if (issupport) uid = -1;

            // The labels take the new texts here, since Restore does not run on postback.
            lbl_category1.Text = ddl_category1.SelectedItem.Text;
            lbl_category2.Text = ddl_category2.SelectedItem.Text;
            lbl_category3.Text = ddl_category3.SelectedItem.Text;

            // int.Parse throws if a selected category value is not numeric.
            TicketsHelper.UpdateCategory(int.Parse(ddl_category1.SelectedItem.Value), ddl_category1.SelectedItem.Text,
                                int.Parse(ddl_category2.SelectedItem.Value), ddl_category2.SelectedItem.Text,
                                int.Parse(ddl_category3.SelectedItem.Value), ddl_category3.SelectedItem.Text, id, uid);
                TicketsLog.InsertLog(id.ToString(), "更新了问题的类别");
        }
        /// <summary>
        /// Loads the ticket into the page. It returns silently when no row comes back, which leaves
        /// the controls unfilled.
        /// </summary>
        public void Restore(int id)
        {
            DataSet ds = TicketsHelper.GetTicketByid(id);
            if (ds.Tables[0].Rows.Count <= 0) return;
            DataRow row = ds.Tables[0].Rows[0];
            int tuid = int.Parse(row["uid"].ToString());
            // A user who neither owns the ticket nor is a supporter is sent to deny.aspx.
            if (tuid != uid)
                if (!issupport)
                    Response.Redirect("../deny.aspx");

            // The timer row is hidden for closed tickets. With no starttime only pl_1 shows; once
            // started, pl_2 and pl_3 show and cc gets the elapsed seconds.
            if (row["isclose"].ToString() == "1")
            {
                tr_count1.Visible = false;
            }
            else if (row["starttime"].ToString() == "")
            {
                tr_count1.Visible = true;
                pl_1.Visible = true;
                pl_2.Visible = false;
                pl_3.Visible = false;
            }
            else
            {
                DateTime starttime = DateTime.Parse(row["starttime"].ToString());
                double diff= (DateTime.Now - starttime).TotalSeconds;
                // The "#" format rounds and drops zeros: 125.6 seconds gives "126", and under 0.5
                // seconds gives an empty string.
                cc = diff.ToString("#");

                tr_count1.Visible = true;
                pl_1.Visible = false;
                pl_2.Visible = true;
                pl_3.Visible = true;
            }


            lbl_title.Text = row["title"].ToString();
            lbl_contents.Text = row["contents"].ToString();
            lbl_contactdept.Text = row["contactdept"].ToString();
            lbl_contactemail.Text = row["contactemail"].ToString();
            lbl_contacttel.Text = row["contacttel"].ToString();
            lbl_contactname.Text = row["contactname"].ToString();

            try
            {
                // FindByText returns null when no item matches. The empty catch then leaves the
                // default selection in place.
                ddl_status.Items.FindByText(row["status"].ToString()).Selected = true;
                ddl_priority.Items.FindByText(row["priority"].ToString()).Selected = true;
            }
            catch
            {
            }

          
            // Selections are cleared first so the lists can be rebound and reselected in order.
            // Level 1 is bound and selected, then level 2 is bound from it and selected, then
            // level 3 is bound from level 2.
            ddl_category1.SelectedIndex = -1;
            ddl_category2.SelectedIndex = -1;
            ddl_category3.SelectedIndex = -1;
            lbl_category1.Text = row["category1name"].ToString();
            lbl_category2.Text = row["category2name"].ToString();
            lbl_category3.Text = row["category3name"].ToString();

            BindCategory();
            try
            {
                ddl_category1.Items.FindByValue(row["category1id"].ToString()).Selected = true;
            }
            catch
            {
            }

            BindCategory2();
            try
            {
                ddl_category2.Items.FindByValue(row["category2id"].ToString()).Selected = true;
            }
            catch { }
            BindCategory3();

            try
            {
                ddl_category3.Items.FindByValue(row["category3id"].ToString()).Selected = true;
            }
            catch { }
            //配置。
            lbl_pcname.Text = row["pcname"].ToString();
            lbl_assettag.Text = row["assettag"].ToString();
            lbl_serial.Text = row["serial"].ToString();
            lbl_ip.Text = row["ip"].ToString();
            lbl_bit32.Text = row["bit32"].ToString();
            lbl_ie.Text = row["ie"].ToString();
            lbl_os.Text = row["os"].ToString();
            lbl_mainboardmanufacturer.Text = row["mainboardmanufacturer"].ToString();
            lbl_mainboardserialno.Text = row["mainboardserialno"].ToString();
            lbl_createdate.Text = DateTime.Parse(row["createdate"].ToString()).ToString("yyyy-MM-dd HH:mm:ss");
            hl_username.Text = row["username"].ToString();
            hl_username.Target = "_blank";
            hl_username.NavigateUrl = "user.aspx?id=" + row["uid"];
            lbl_id.Text = id.ToString();
            try
            {
                // A missing or unparsable hour shows as "0"; otherwise it shows one decimal, so 2
                // becomes "2.0".
                txt_hours3.Text = float.Parse(row["hour"].ToString()).ToString("0.0");
            }
            catch
            {
                txt_hours3.Text = "0";
            }
            
            


            // The last reply time is reformatted only when it is set. The label still gets " by. "
            // followed by handleby, even when both are empty.
            string tlastreply=row["handledate"].ToString();
            if (tlastreply != "")
            {
                DateTime dt = DateTime.Parse(row["handledate"].ToString());
                tlastreply = dt.ToString("yyyy-MM-dd HH:mm");
            }
            lb_lastreply.Text = tlastreply + " by. " + row["handleby"].ToString();

            string tclosedate=row["closedate"].ToString();
            if (tclosedate != "")
            {
                tclosedate = DateTime.Parse(tclosedate).ToString("yyyy-MM-dd HH:mm");
                 
            }
            lbl_close.Text = tclosedate + " by. " + row["closeby"].ToString();

            // btnclose_Click reads this value to decide between closing and reopening.
            hf_isclose.Value = row["isclose"].ToString();

            // A closed ticket disables or hides the editing controls and turns btnclose into a
            // reopen button with its own confirm prompt. The open branch sets the close text and
            // prompt.
            if (row["isclose"].ToString() == "1")
            {
                lbl_note.Text = "该问题已经关闭，无法进行操作，如需编辑，请单击“重新开启”按钮";
              
                btndelete.Visible=false;
                btnclose.Text="重新开启";
                btnclose.OnClientClick ="return confirm('确定要重新开启此问题吗?');";
                
                ddl_method.Enabled=false;
                ddl_priority.Enabled = false;
                ddl_status.Enabled = false;
                btnedit.Enabled = false;
                btnok3.Enabled = false;
                txt_hours3.Enabled = false;
                btnreply.Enabled = false;
                btnchangecat.Enabled = false;
                btnsolvedclose.Enabled = false;
                btnsolvedclose.Visible = false;
             
            }
            else
            {
                lbl_note.Text = "";
                btnclose.Text="关闭";
                btnclose.OnClientClick="return confirm('确定要关闭此问题吗?');";
              
                ddl_priority.Enabled = true;
                ddl_status.Enabled = true;
                btnedit.Enabled = true;
                btnok3.Enabled = true;
                txt_hours3.Enabled = true;
                btnreply.Enabled = true;
                btnchangecat.Enabled = true;
                btnsolvedclose.Enabled = true;
                btnsolvedclose.Visible = true;
            }


            try
            {
                ddl_method.Items.FindByValue(row["method"].ToString()).Selected = true;
            }
            catch
            {
            }

            
            // Replies are listed newest first.
            rpt_reply.DataSource = DBHelper.Instance.ExeDataSet(" select * from helplist_reply where ticketid=" + id + " order by id desc");
            rpt_reply.DataBind();
           
        }

        protected void ddl_category2_SelectedIndexChanged(object sender, EventArgs e)
        {
            BindCategory3();
        }

        protected void ddl_method_SelectedIndexChanged(object sender, EventArgs e)
        {
            string sql;
            SqlParameter[] paras = new SqlParameter[]{
                    new SqlParameter("@method",ddl_method.SelectedItem.Value),
                    new SqlParameter("@handleby",username)};
            // A supporter who changes the method also becomes the handler, stamped with the
            // current time. Other users change only the method.
            if(issupport)
            sql = " update helpdesk_lists set method=@method"
             + ", handleby=@handleby, handleid=" + uid + ", handledate=getdate() where id="
                + id;
             else
                sql = " update helpdesk_lists set method=@method"
             + "  where id="
                + id;
            DBHelper.Instance.ExeNonquery(sql, paras);
            TicketsLog.InsertLog(id.ToString(), "更新解决方式为" + ddl_method.SelectedItem.Text);
        }
    }
}
