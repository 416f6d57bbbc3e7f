using System;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace MonitorEmail_EWS
{
    /// <summary>
    /// 监控服务台邮箱: 每封未读邮件通过EWS读出, 转为helpdesk_lists中的问题, 然后标为已读
    /// </summary>
    public class Form1 : Form
    {
        private Label lbl_settings;
        private Button btn_start;
        private Button btn_stop;
        private ListBox lb_log;
        private Timer timer1;
        private DataTable config;
        private string mailbox = "";

        public Form1()
        {
            InitializeComponent();
            DataSet ds = new DataSet();
            ds.ReadXml(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["emailxml"]));
            config = ds.Tables[0];
            mailbox = Helper.ReadConfigValue(config, "ews_mail").ToString();
            lbl_settings.Text = "EWS: " + Helper.ReadConfigValue(config, "ews_exchangewebservice") + "    邮箱: " + mailbox;
            timer1.Interval = int.Parse(ConfigurationManager.AppSettings["interval"] ?? "60") * 1000;
        }

        private void InitializeComponent()
        {
            lbl_settings = new Label { Left = 12, Top = 12, Width = 560 };
            btn_start = new Button { Text = "开始", Left = 12, Top = 40, Width = 80 };
            btn_stop = new Button { Text = "停止", Left = 100, Top = 40, Width = 80, Enabled = false };
            lb_log = new ListBox { Left = 12, Top = 72, Width = 560, Height = 280 };
            timer1 = new Timer();
            btn_start.Click += new EventHandler(btn_start_Click);
            btn_stop.Click += new EventHandler(btn_stop_Click);
            timer1.Tick += new EventHandler(timer1_Tick);
            Controls.AddRange(new Control[] { lbl_settings, btn_start, btn_stop, lb_log });
            AcceptButton = btn_start;
            ClientSize = new System.Drawing.Size(584, 364);
            Text = "邮件监控";
        }

        private void btn_start_Click(object sender, EventArgs e)
        {
            btn_start.Enabled = false;
            btn_stop.Enabled = true;
            Log("开始监控 " + mailbox);
            Poll();
            timer1.Start();
        }

        private void btn_stop_Click(object sender, EventArgs e)
        {
            timer1.Stop();
            btn_start.Enabled = true;
            btn_stop.Enabled = false;
            Log("停止监控");
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            Poll();
        }

        private void Log(string msg)
        {
            lb_log.Items.Insert(0, DateTime.Now.ToString("HH:mm:ss") + " " + msg);
        }

        /// <summary>
        /// 收件箱中的未读邮件逐封转为问题
        /// </summary>
        private void Poll()
        {
            try
            {
                XmlNodeList ids = Answer("<m:FindItem Traversal=\"Shallow\"><m:ItemShape><t:BaseShape>IdOnly</t:BaseShape></m:ItemShape>"
                    + "<m:Restriction><t:IsEqualTo><t:FieldURI FieldURI=\"message:IsRead\" /><t:FieldURIOrConstant><t:Constant Value=\"false\" /></t:FieldURIOrConstant></t:IsEqualTo></m:Restriction>"
                    + "<m:ParentFolderIds><t:DistinguishedFolderId Id=\"inbox\"><t:Mailbox><t:EmailAddress>" + Helper.EscapeXml(mailbox) + "</t:EmailAddress></t:Mailbox></t:DistinguishedFolderId></m:ParentFolderIds></m:FindItem>", "ItemId");
                foreach (XmlElement id in ids)
                {
                    string itemid = "<t:ItemId Id=\"" + Helper.EscapeXml(id.GetAttribute("Id")) + "\" ChangeKey=\"" + Helper.EscapeXml(id.GetAttribute("ChangeKey")) + "\" />";
                    XmlElement message = (XmlElement)Answer("<m:GetItem><m:ItemShape><t:BaseShape>Default</t:BaseShape><t:BodyType>Text</t:BodyType></m:ItemShape><m:ItemIds>" + itemid + "</m:ItemIds></m:GetItem>", "Message")[0];
                    string subject = Value(message, "Subject"), from = Value(message, "EmailAddress");
                    int tid = AddTicket(subject, Value(message, "Body"), from);
                    Answer("<m:UpdateItem ConflictResolution=\"AlwaysOverwrite\" MessageDisposition=\"SaveOnly\"><m:ItemChanges><t:ItemChange>" + itemid
                        + "<t:Updates><t:SetItemField><t:FieldURI FieldURI=\"message:IsRead\" /><t:Message><t:IsRead>true</t:IsRead></t:Message></t:SetItemField></t:Updates></t:ItemChange></m:ItemChanges></m:UpdateItem>", "Message");
                    Log("新问题 " + tid + ": " + subject + " (" + from + ")");
                }
            }
            catch (Exception ex)
            {
                Log("错误: " + ex.Message);
            }
        }

        private XmlNodeList Answer(string operation, string element)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(Helper.Ews(config, operation));
            return doc.GetElementsByTagName(element, "http://schemas.microsoft.com/exchange/services/2006/types");
        }

        private static string Value(XmlElement e, string name)
        {
            XmlNodeList list = e.GetElementsByTagName(name, "http://schemas.microsoft.com/exchange/services/2006/types");
            return list.Count == 0 ? "" : list[0].InnerText;
        }

        /// <summary>
        /// 邮件转为问题: 标题为主题, 内容为正文, 联系人由发件人的邮箱找到
        /// </summary>
        private int AddTicket(string subject, string body, string from)
        {
            DataTable user = DBHelper.Instance.ExeDataSet("select top 1 uid, displayname, department, tel from users_users where email=@email", new SqlParameter[] { new SqlParameter("@email", from) }).Tables[0];
            bool known = user.Rows.Count > 0;
            string name = known ? user.Rows[0]["displayname"].ToString() : from;
            string sql = @"insert into helpdesk_lists(createdate,title,priority,status,contents,contactname,contactdept,contacttel,contactemail,uid,username,email,islock,ispublic,hour,isclose,sladate,ispop)
values(getdate(),@title,'medium','unsolved',@contents,@contactname,@contactdept,@contacttel,@contactemail,@uid,@username,@email,0,0,0,0,dateadd(hh,(select sla from v_priority where name='medium'),getdate()),1)
select scope_identity()";
            return Convert.ToInt32(DBHelper.Instance.ExeScalar(sql, new SqlParameter[] {
                new SqlParameter("@title", subject),
                new SqlParameter("@contents", body),
                new SqlParameter("@contactname", name),
                new SqlParameter("@contactdept", known ? user.Rows[0]["department"].ToString() : ""),
                new SqlParameter("@contacttel", known ? user.Rows[0]["tel"].ToString() : ""),
                new SqlParameter("@contactemail", from),
                new SqlParameter("@uid", known ? Convert.ToInt32(user.Rows[0]["uid"]) : 0),
                new SqlParameter("@username", name),
                new SqlParameter("@email", from) }));
        }
    }
}
