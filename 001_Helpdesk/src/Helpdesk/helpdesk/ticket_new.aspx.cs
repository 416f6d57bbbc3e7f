/*
 * Creates a new helpdesk ticket, or edits an existing one when the query string carries an id. The
 * first load fills the dropdowns. For an edit it restores the stored ticket into the form; for a
 * new ticket it prefills categories from cookies, contact details from the user profile, and
 * browser, request and PC details. The three category dropdowns cascade, so each level must be
 * bound and selected before the next. Button1_Click reads the form, checks ownership for edits,
 * inserts or updates and logs the ticket, can mail category leaders and contacts from a template,
 * and finally hands "Ticket_My.aspx" to Helper.Result.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;
using System.Data.SqlClient;

namespace helpdesk.helpdesk
{
    public class Ticket_New : System.Web.UI.Page
    {
        /// <summary>
        /// Ticket id parsed from the query string in edit mode; after an insert, Button1_Click
        /// overwrites it with the new ticket's id for the log, link and mail subject.
        /// </summary>
        public int id;
        /// <summary>
        /// Recomputed on every request in Page_Load, so a postback stays in edit mode only while
        /// the URL still carries "id".
        /// </summary>
        public bool isedit;

        /// <summary>
        /// Current user's id; Page_Load sends any value of zero or below to the login page.
        /// </summary>
        public int uid;

        public string username = "";

        protected Label lbl_intro;
        protected PlaceHolder pl_admin;
        protected UpdatePanel UpdatePanel1;
        protected DropDownList ddl_category1;
        protected DropDownList ddl_category2;
        protected DropDownList ddl_category3;
        protected TextBox txt_title;
        protected RequiredFieldValidator RequiredFieldValidator1;
        protected DropDownList ddl_priority;
        protected DropDownList ddl_status;
        protected TextBox txt_contactname;
        protected RequiredFieldValidator RequiredFieldValidator4;
        protected TextBox txt_contactdept;
        protected RequiredFieldValidator RequiredFieldValidator6;
        protected TextBox txt_contacttel;
        protected RequiredFieldValidator RequiredFieldValidator7;
        protected TextBox txt_contactemail;
        protected RequiredFieldValidator RequiredFieldValidator8;
        protected HtmlEdit txt_contents;
        /// <summary>
        /// PC detail boxes are filled by GetPcInfo and SystemCheck for new tickets, or by
        /// RestoreTicket from the stored row in edit mode, and Button1_Click reads them back.
        /// </summary>
        protected TextBox assettag;
        protected TextBox serial;
        protected TextBox os;
        protected TextBox pcname;
        protected TextBox txt_mainboardserialno;
        protected TextBox txt_mainboardmanufacturer;
        protected TextBox ip;
        protected TextBox bit32;
        protected TextBox usercheck;
        protected TextBox ie;
        protected Button Button1;
        protected DataList DataList1;
        protected PlaceHolder pl_update;
        protected TextBox txt_intro;
        
        protected void Page_Load(object sender, EventArgs e)
        {
            // The nav control sits in the outer master's ContentPlaceHolder1, so the lookup goes
            // through Master.Master; if either lookup fails, the next lines throw before any
            // ticket work.
            ContentPlaceHolder cp1 = (ContentPlaceHolder)Master.Master.FindControl("ContentPlaceHolder1");
            TicketNav tn = cp1.FindControl("Ticket1") as TicketNav;
            tn.CurrentIndex = 1;
            uid = UserHelper.GetUserId;
            username = UserHelper.GetUserName;
            
            // Response.Redirect with only a URL ends the response, so nothing below runs for an
            // anonymous user.
            if (uid <= 0)
            {
                Response.Redirect("../login.aspx");
            }
            if (Request.QueryString["id"] == null)
            {
                isedit = false;
            }
            else
            {
                // The id must be a decimal integer; int.Parse throws for anything else.
                id = int.Parse(Request.QueryString["id"]);
                isedit = true;
            }
            // Setup runs only on the first request; on postbacks the controls keep their
            // view-state values, which the click and category handlers depend on.
            if (!Page.IsPostBack)
            {
              
              if (UserHelper.IsInRole("administrators"))
              {
                 pl_admin.Visible = true;
                 pl_update.Visible = true;
               }
                // The intro text goes into both the label and txt_intro; if the file is missing,
                // both keep their markup values.
                string introfile = Server.MapPath("~/app_data/ticket_intro.txt");
                if (File.Exists(introfile))
                {
                    lbl_intro.Text = txt_intro.Text = File.ReadAllText(introfile);
                }
               
                DataList1.DataSource = Helpdesk.BLL.TicketsHelper.GetTicketEnum("priority");
                DataList1.DataBind();
                try
                {
                    // A fill failure is reported through Helper.Result, but loading continues with
                    // the other controls.
                    Helpdesk.BLL.HelpdeskStatus.FillDropdown(ddl_priority, Helpdesk.BLL.HelpdeskConst.Priority);
                }
                catch
                {
                    Helper.Result(this,"填充优先级出错");
                }
                try
                {
                    Helpdesk.BLL.HelpdeskStatus.FillDropdown(ddl_status, Helpdesk.BLL.HelpdeskConst.Status);
                }
                catch
                {
                    Helper.Result(this, "填充状态出错");
                }
                //填充优先级
                try
                {
                    // Makes the second priority item the default; the empty catch covers a list
                    // with fewer than two items, where setting SelectedIndex throws.
                    ddl_priority.SelectedIndex = 1;
                  
                }
                catch
                {

                }
                //如果是编辑
                if (isedit == true)
                {
                   
                    // Edit mode returns here, so cookies, profile, system and PC details are not
                    // loaded; the stored ticket values are used instead.
                    RestoreTicket(id);
                    Button1.Text = @"更新问题";
                    return;
                }
                //不是是编辑
                
                ddl_status.Enabled = false;
                //一级分类
                try
                {
                    // If binding fails, the empty catch leaves level 1 empty, and the cookie
                    // selection below has nothing to match.
                    BindCategory();
                }
                catch
                {
                    
                }
                try
                {
                    if (Request.Cookies["_cat1"] != null)
                    {
                        // FindByValue returns null when the remembered id is no longer in the
                        // list, so .Selected throws and the catch keeps the default. The selection
                        // must happen before BindCategory2, which receives ddl_category1 as its
                        // parent.
                        ddl_category1.Items.FindByValue(Request.Cookies["_cat1"].Value).Selected = true;
                    }
                }
                catch
                {
                    
                   
                }
                //二级分类
                try
                {
                    // Builds level 2 from the level-1 selection just restored from the cookie.
                    BindCategory2();
                }
                catch
                {
                     
                }
                try
                {
                    if (Request.Cookies["_cat2"] != null)
                    {
                        // Same pattern as _cat1: the level-2 choice is made before level 3 is
                        // bound from it.
                        ddl_category2.Items.FindByValue(Request.Cookies["_cat2"].Value).Selected = true;
                    }
                }
                catch
                {
                    
                   
                }
                //三级分类
                try
                {
                    BindCategory3();
                }
                catch
                {
                   
                  
                    
                }
                try
                {
                    if (Request.Cookies["_cat3"] != null)
                    {
                        ddl_category3.Items.FindByValue(Request.Cookies["_cat3"].Value).Selected = true;
                    }
                }
                catch
                {
                   
                    
                }
                //加载部门信息和电话信息
                InitUser();
                //加载系统系信息
                SystemCheck();
                //加载电脑信息
                GetPcInfo();
            }
        }
        /// <summary>
        /// 从userbasicinfo 加载当前用户的信息
        /// </summary>
        public void InitUser() {
            // Only the first row is used; with no rows, the contact boxes keep their markup
            // values.
            DataTable dt = UsersHelper.GetUserInfoById(uid);
            if (dt.Rows.Count >0)
            {
                DataRow dr = dt.Rows[0];
                txt_contactdept.Text = dr["department"].ToString();
                txt_contacttel.Text = dr["tel"].ToString();
                txt_contactname.Text = dr["displayname"].ToString();
                txt_contactemail.Text = dr["email"].ToString();

            }
        }
        /// <summary>
        /// 调用具体的方法绑定一级分类ddllist
        /// </summary>
        public void BindCategory()
        {
            Helpdesk.BLL.CategoryHelper.BindCategory1(ddl_category1);
        }
        /// <summary>
        /// 调用具体的方法绑定二级分类ddllist
        /// </summary>
        public void BindCategory2()
        {
            // Parent list first, target list second; the same helper serves level 3 with the lists
            // shifted down one level.
            Helpdesk.BLL.CategoryHelper.BindSubCategory(ddl_category1, ddl_category2);
            
        }
        /// <summary>
        /// 调用具体的方法绑定三级分类ddllist
        /// </summary>
        public void BindCategory3()
        {
            Helpdesk.BLL.CategoryHelper.BindSubCategory(ddl_category2, ddl_category3);
        }

        /// <summary>
        /// 一级分类选择后收入，二级分类随之更改，三级分类也随着更改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddl_category1_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Order matters: level 2 is rebuilt first so level 3 is built from level 2's
                // refreshed selection. Any exception leaves the lists as they were.
                BindCategory2();
                BindCategory3();
            }
            catch
            {
                 
            }
        }
        /// <summary>
        /// 二级分类ddllist改变后，三级分类也随之改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void ddl_category2_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Only level 3 depends on level 2, so level 1 is left alone.
                BindCategory3();
            }
            catch
            {

            }

        }
        /// <summary>
        /// 点击提交按钮后执行的方法
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Button1_Click(object sender, EventArgs e)
        {
            // 获取各个参数和字段信息
            int cat1id = 0;
            string cat1name = "";
            int cat2id = 0;
            string cat2name = "";
            int cat3id = 0;
            string cat3name = "";
            string title = "";
            string priority = "";
            string status = "";
            string contents = "";
            string contactname = txt_contactname.Text;
            string contactdept = txt_contactdept.Text;
            string contacttel = txt_contacttel.Text;
            string contactemail = txt_contactemail.Text;
            string assettag = "";
            string pcserial = "";
            string pcos = "";
            string pcname = "";
            string pcip = "";
            string pc32bit = "";
            string pcusercheck = "";
            string pcie = "";
            string pcmainboardserialno = "";
            string pcmainboardmanufacture = "";
            // These locals shadow the fields with copies of the values Page_Load set on this
            // request.
            int uid = this.uid;
            string username = this.username;
            // Looks up the submitting user's email and passes it as the team-leader address. A
            // null or DBNull result becomes "", so the later ToString and mail concatenation still
            // work.
            object teamleaderemail = DBHelper.Instance.ExeScalar(" select email from users_users where uid="+uid );
            if (teamleaderemail == null || teamleaderemail == DBNull.Value)
            {
                teamleaderemail = "";
            }
            // SelectedItem is null when a list is empty, so a blank category list makes this line
            // throw. Values must be integer strings.
            cat1id = int.Parse(ddl_category1.SelectedItem.Value);
            cat1name = ddl_category1.SelectedItem.Text;
            cat2id = int.Parse(ddl_category2.SelectedItem.Value);
            cat2name = ddl_category2.SelectedItem.Text;
            cat3id = int.Parse(ddl_category3.SelectedItem.Value);
            cat3name = ddl_category3.SelectedItem.Text;
            title = txt_title.Text;
            // Priority and status are stored by display text, not value, which is why
            // RestoreTicket matches them with FindByText.
            priority = ddl_priority.SelectedItem.Text;
            status = ddl_status.SelectedItem.Text;
            contents = txt_contents.Text;
            
            assettag = this.assettag.Text;
            pcserial = serial.Text;
            pcos = os.Text;
            pcname = this.pcname.Text;
            pcip = ip.Text;
            pc32bit = bit32.Text;
            pcusercheck = usercheck.Text;
            pcie = ie.Text;
            pcmainboardmanufacture = txt_mainboardmanufacturer.Text;
            pcmainboardserialno = txt_mainboardserialno.Text;

            
            

            if (isedit)
            {
                // Ownership is checked again at save time because the id comes from the URL. A
                // missing ticket, or a user who neither owns it nor holds a Supporter role, is
                // sent to the deny page.
                DataTable owner = Helpdesk.BLL.TicketsHelper.GetTicketByid(id).Tables[0];
                if (owner.Rows.Count == 0 || (owner.Rows[0]["uid"].ToString() != uid.ToString() && !UserHelper.IsInAnyRoles(Helpdesk.BLL.HelpdeskConst.Supporter)))
                {
                    Response.Redirect("../deny.aspx");
                    return;
                }
                // Arguments are positional and must match UpdateTicket's parameter order; the
                // ticket id goes last.
                Helpdesk.BLL.TicketsHelper.UpdateTicket
                (
                       cat1id,
                    cat1name,
                    cat2id,
                    cat2name,
                    cat3id,
                    cat3name,
                    title,
                    priority,
                    status,
                    contents,
                    contactname,
                    contactdept,
                    contacttel,
                    contactemail,
                    assettag,
                    pcserial,
                    pcos,
                    pcname,
                    pcip,
                    pc32bit,
                    pcusercheck,
                    pcie,
                    pcmainboardserialno,
                    pcmainboardmanufacture,
                   
                    id
                );
                Helpdesk.BLL.TicketsLog.InsertLog(this.id.ToString(), "更新了Ticket");
            }
            else {
                // The return value of InsertTicket becomes this.id, so the log entry, mail link
                // and subject below all refer to the new ticket.
                id=Helpdesk.BLL.TicketsHelper.InsertTicket
                (
                    cat1id,
                    cat1name,
                    cat2id,
                    cat2name,
                    cat3id,
                    cat3name,
                    title,
                    priority,
                    status,
                    contents,
                    contactname,
                    contactdept,
                    contacttel,
                    contactemail,
                    assettag,
                    pcserial,
                    pcos,
                    pcname,
                    pcip,
                    pc32bit,
                    pcusercheck,
                    pcie,
                    pcmainboardserialno,
                    pcmainboardmanufacture,
                    uid,
                    username,
                    teamleaderemail.ToString()
                );
                Helpdesk.BLL.TicketsLog.InsertLog(id.ToString(), "建立新的Ticket");
            }
            // The mail step runs only when Helper.IsSendmail is true; the save above has already
            // happened either way.
            if (Helper.IsSendmail)
            {
                string sendto = "";
                //找出所属小组的leaderlist
                string sql =  "  select uids from helphesk_categories  where  id="+ cat2id;
                // Leader uids are stored on the level-2 category. Appending "" turns a null result
                // into "", and the formatted ids go straight into the IN list below. An empty list
                // skips the lookup.
                string leaderlist = DBHelper.Instance.ExeScalar(sql)+"";
                leaderlist = Helper.FormatIds(leaderlist);
                
                if (leaderlist != "")
                {
                    //查找对应的leader的email
                    sql = " select email from users_users where uid in (" + leaderlist + ")";
                    // Each non-empty leader email is appended with a trailing ";".
                    SqlDataReader dr = DBHelper.Instance.ExeDataReader(sql);
                    //将相应人员的邮箱目标写入发送人名称的结尾
                    while (dr.Read())
                    {
                        if (dr["email"].ToString() != "")
                        {
                            sendto = sendto + dr["email"].ToString() + ";";
                        }
                    }
                    dr.Close();
                }
                sendto = sendto + ";" + contactemail + ";" + teamleaderemail + ";" + Helper.GetWebconfig("alwaysentto") + ";";
                //如果目标字符串中包含@符号，则表示含有一个合格的邮箱地址
                if (sendto.Contains("@"))
                {
                    // 组合出产起草的链接的url地址
                   string  url = Helpdesk.BLL.HelpdeskHelper.GetFullUrl("helpdesk/ticket_view.aspx?id=" + id);

                   //构建邮件内容
                   try
                   {
                       //读取邮件内容的模板并且载入里面的数据内容
                       string mailcontent = File.ReadAllText(Server.MapPath("../template/Mailtemplate_new.htm"));

                       // Each $name$ token in the template is replaced at every occurrence by the
                       // raw value; contents is inserted as the editor produced it.
                       mailcontent = mailcontent.Replace("$url$", url);

                       mailcontent = mailcontent.Replace("$id$", id.ToString());
                       mailcontent = mailcontent.Replace("$displayname$", contactname);
                       mailcontent = mailcontent.Replace("$deptname$", contactdept);
                       mailcontent = mailcontent.Replace("$tel$", contacttel);
                       mailcontent = mailcontent.Replace("$email$", contactemail);
                       mailcontent = mailcontent.Replace("$apploginname$", username);
                       mailcontent = mailcontent.Replace("$priority$", priority);
                       mailcontent = mailcontent.Replace("$title$", title);
                       mailcontent = mailcontent.Replace("$class$", cat1name + " / " + cat2name + " / " + cat3name);
                       // The submit date is the server's time when the mail is built, not a value
                       // read back from the stored ticket.
                       mailcontent = mailcontent.Replace("$submitdate$", DateTime.Now.ToString("yyyy-MM-dd HH:mm"));
                       mailcontent = mailcontent.Replace("$contents$", contents);

                       //发送合适的类型的邮件
                       if (isedit)
                       {
                           // The subject prefix is [Update] for edits and [New] for inserts,
                           // followed by the user name, ticket id and title.
                           Helper.Sendmail(sendto, "[Update]" + username + "更新了【TicketID:" + this.id + "】 的Ticket:" + title, mailcontent);
                       }
                       else
                       {
                            

                           Helper.Sendmail(sendto, "[New]" + username + "添加了【TicketID:" + id + "】 的Ticket:" + title, mailcontent);
                       }
                   }
                   catch (Exception)
                   {

                       // A template read or send failure only shows a message; the ticket stays
                       // saved.
                       Helper.Result(this, "提交成功，但是发送邮件失败");
                   }
                }
            }
            // Clears this session entry after every save, whether the ticket is new or edited.
            Session["myticket"] = null;
            Helper.Result(this, "提交成功", "Ticket_My.aspx");
        }

        /// <summary>
        /// 获取系统的相关信息和系统信息
        /// </summary>
        public void SystemCheck() {
            // The platform comes from the browser capabilities, not from the client machine
            // itself.
            os.Text = Request.Browser.Platform;
            // The address is chosen in priority order: Via header, then X-Forwarded-For, then
            // REMOTE_ADDR. Header values are copied as they arrive, so X-Forwarded-For may hold a
            // comma-separated chain.
            if (!string.IsNullOrEmpty(Request.ServerVariables["HTTP_VIA"]))
            {
                ip.Text = Request.ServerVariables["HTTP_VIA"];
            }
            else if (!string.IsNullOrEmpty(Request.ServerVariables["HTTP_X_FORWARDED_FOR"]))
            {
                ip.Text = Request.ServerVariables["HTTP_X_FORWARDED_FOR"];
            }
            else
            {
                ip.Text = this.Context.Request.ServerVariables["REMOTE_ADDR"].ToString();
            }
            // The Win32 capability flag becomes a yes/no text for the form.
            bit32.Text = Request.Browser.Win32?"是":"否";
            usercheck.Text = UserHelper.GetUserName;
            // Browser name and version are joined with no separator, for example "IE" and "8.0"
            // give "IE8.0".
            ie.Text = Request.Browser.Browser + Request.Browser.Version;
        }
        /// <summary>
        /// 查询出pc的信息
        /// </summary>
        public void GetPcInfo() {
            // Matches the PC record on the user name, with single quotes doubled; a null name
            // becomes "". Only the first returned row is used.
            SqlDataReader sr = DBHelper.Instance.ExeDataReader(" select top 1  pcname, assettag,mainboardserialno,mainboardmanufacture,serial from helpdesk_pc where enduser='"+(username ?? "").Replace("'", "''")+"'  ");
            sr.Read();
            // HasRows is true whenever the query returned any row, and Read has already moved to
            // the first one, so its columns can be read here.
            if (sr.HasRows)
            {
                pcname.Text = sr["pcname"].ToString();
                assettag.Text = sr["assettag"].ToString();
                serial.Text = sr["serial"].ToString();
                txt_mainboardserialno.Text = sr["mainboardserialno"].ToString();
                txt_mainboardmanufacturer.Text = sr["mainboardmanufacture"].ToString();
                
            }
            sr.Close();
        }
        /// <summary>
        /// 恢复Ticket的方法
        /// </summary>
        /// <param name="id"></param>
        public void RestoreTicket(int id)
        {

            DataSet ds = Helpdesk.BLL.TicketsHelper.GetTicketByid(id);
            if (ds.Tables[0].Rows.Count > 0)
            {
                DataRow dr = ds.Tables[0].Rows[0];
                txt_title.Text = dr["title"].ToString();
                txt_contents.Text = dr["contents"].ToString();
                assettag.Text = dr["assettag"].ToString();
                // The stored owner id must parse as an integer. A viewer who is neither the owner
                // nor a Supporter is redirected to the deny page.
                int uid = int.Parse(dr["uid"].ToString());
                if (uid != this.uid && !UserHelper.IsInAnyRoles(Helpdesk.BLL.HelpdeskConst.Supporter))
                {
                    Response.Redirect("../deny.aspx");
                }

                serial.Text = dr["serial"].ToString();
                os.Text = dr["os"].ToString();
                pcname.Text = dr["pcname"].ToString();
                ip.Text = dr["ip"].ToString();
                bit32.Text = dr["bit32"].ToString();
                usercheck.Text = dr["usercheck"].ToString();
                ie.Text = dr["ie"].ToString();
                
                // All selections are cleared first because the selections below use Item.Selected,
                // and a DropDownList with two selected items throws when rendered. The default
                // priority set earlier would otherwise conflict.
                ddl_category1.SelectedIndex = -1;
                ddl_category2.SelectedIndex = -1;
                ddl_category3.SelectedIndex = -1;
                ddl_priority.SelectedIndex = -1;
                ddl_status.SelectedIndex = -1;
                // Status is editable only when editing, unlike new tickets.
                ddl_status.Enabled = true;
                txt_contacttel.Text = dr["contacttel"].ToString();
                txt_contactemail.Text = dr["contactemail"].ToString();
                txt_contactdept.Text = dr["contactdept"].ToString();
                txt_contactname.Text = dr["contactname"].ToString();
                txt_mainboardmanufacturer.Text = dr["mainboardmanufacturer"].ToString();
                txt_mainboardserialno.Text = dr["mainboardserialno"].ToString();

                //设置一级分类列表
                try
                {
                    // Binding follows the same order as the new-ticket path: bind a level, select
                    // its stored id, then bind the next level from that selection.
                    BindCategory();
                }
                catch
                {
                    Helper.Result(this, "绑定一级分类出错");
                }
                try
                {
                    // A stored id missing from the list leaves nothing selected at that level; the
                    // following level is still bound.
                    ddl_category1.Items.FindByValue(dr["category1id"].ToString()).Selected = true;
                }
                catch
                {

                }
                //设置二级分类列表
                try
                {
                    BindCategory2();
                }
                catch
                {
                    Helper.Result(this, "绑定二级分类出错");
                }
                try
                {
                    ddl_category2.Items.FindByValue(dr["category2id"].ToString()).Selected = true;
                }
                catch
                {

                }
                //设置三级分类列表
                try
                {
                    BindCategory3();
                }
                catch
                {
                    Helper.Result(this, "绑定三级分类出错");
                }
                try
                {
                    ddl_category3.Items.FindByValue(dr["category3id"].ToString()).Selected = true;
                }
                catch
                {
                    
                }
                //设置优先级
                try
                {
                    // Matched by text because Button1_Click saves the priority and status display
                    // text.
                    ddl_priority.Items.FindByText(dr["priority"].ToString()).Selected = true;
                }
                catch
                {

                }
                 
                //设置状态
                try
                {
                    ddl_status.Items.FindByText(dr["status"].ToString()).Selected = true;
                }
                catch
                {
                    
                }
                //判断如果ticket状态为关闭 则再不可改变ticket状态
                if (dr["isclose"].ToString() == "1")
                {
                    // A closed ticket ("isclose" equal to the string "1") keeps its fields
                    // visible, but the disabled button stops it from being resubmitted.
                    Button1.Enabled = false;
                    Button1.Text = "问题已关闭";
                }
            }
        }

    }
}
