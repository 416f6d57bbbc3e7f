/*
 * Checks the site's outgoing mail and the mail monitor against local sinks: SMTP messages are read
 * back as .eml files and EWS messages as XML files under the test mail folder. Tests turn mail on
 * by rewriting web.config appSettings or app_data/email.xml, and they restore these in finally
 * blocks. A web.config change restarts the site, so Restarted waits before the next HTTP request.
 * The monitor program runs in an AppDomain of its own through the Monitor class.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.UI.WebControls;
using System.Xml;
using System.Xml.Linq;
using Xunit;

namespace HelpdeskTests
{
    public class MailTests
    {
        private static readonly string Data = Path.GetFullPath(Path.Combine(Site.WebRoot, "../../../.run/test-maildata"));
        private static readonly string EmailXml = Path.Combine(Site.WebRoot, "app_data", "email.xml");

        /// <summary>Sets an appSetting of the site's web.config (the site restarts).</summary>
        internal static void Setting(string key, string value)
        {
            string path = Path.Combine(Site.WebRoot, "web.config");
            XmlDocument doc = new XmlDocument();
            doc.Load(path);
            ((XmlElement)doc.SelectSingleNode("//appSettings/add[@key='" + key + "']")).SetAttribute("value", value);
            doc.Save(path);
        }

        /// <summary>The site notices a changed web.config a moment later, then restarts.</summary>
        private static void Restarted()
        {
            // Without the pause, WaitForSite could succeed against the site before it restarts.
            System.Threading.Thread.Sleep(3000);
            Db.WaitForSite();
        }

        /// <summary>The messages the SMTP sink stored for the address, decoded: headers, a blank line, the body.</summary>
        private static List<string> Smtp(string to)
        {
            List<string> list = new List<string>();
            foreach (string file in Directory.GetFiles(Path.Combine(Data, "smtp"), "*.eml").OrderBy(f => f))
            {
                // ISO-8859-1 maps each byte to one char, so the headers and the base64 body stay
                // unchanged until they are decoded below.
                string raw = File.ReadAllText(file, Encoding.GetEncoding("iso-8859-1"));
                int split = raw.IndexOf("\r\n\r\n");
                // Folded header lines, where a line break is followed by spaces or tabs, are
                // joined into one line first.
                string head = Regex.Replace(raw.Substring(0, split), "\r\n[ \t]+", " ");
                // Each run of adjacent UTF-8 encoded-words is decoded as one byte sequence. B
                // words are base64; in Q words _ becomes a space and =XX becomes that byte.
                // Joining the bytes first keeps a character whole when its bytes are split across
                // two words.
                head = Regex.Replace(head, @"(=\?utf-8\?[BQ]\?[^?]*\?=\s*)+", m => Encoding.UTF8.GetString(Regex.Matches(m.Value, @"\?([BQ])\?([^?]*)\?=", RegexOptions.IgnoreCase).Cast<Match>()
                    .SelectMany(w => w.Groups[1].Value == "B" ? Convert.FromBase64String(w.Groups[2].Value) : Encoding.GetEncoding("iso-8859-1").GetBytes(Regex.Replace(w.Groups[2].Value.Replace('_', ' '), "=([0-9A-F]{2})", h => ((char)Convert.ToInt32(h.Groups[1].Value, 16)).ToString()))).ToArray()), RegexOptions.IgnoreCase);
                // The body is taken to be a single base64 UTF-8 part after the first blank line.
                string body = Encoding.UTF8.GetString(Convert.FromBase64String(raw.Substring(split + 4).Replace("\r\n", "")));
                // A message is kept when any To: header line contains the address, compared
                // case-insensitively; files are read in name order.
                if (Regex.IsMatch(head, "^To:.*" + Regex.Escape(to), RegexOptions.Multiline | RegexOptions.IgnoreCase)) list.Add(head + "\n\n" + body);
            }
            return list;
        }

        /// <summary>The messages in the address's inbox at the EWS stand-in.</summary>
        private static List<XElement> Inbox(string to)
        {
            string folder = Path.Combine(Data, "ews", to);
            // Messages are sorted by their Received text, and an address with no folder yet yields
            // an empty list.
            return Directory.Exists(folder) ? Directory.GetFiles(folder, "*.xml").Select(XElement.Load).OrderBy(m => (string)m.Element("Received")).ToList() : new List<XElement>();
        }

        [Fact]
        public void TicketMails_NewReplyAndUnsatisfiedRatingGoOutThroughSmtp()
        {
            Db.Ensure();
            int user = Db.User("mailer", null);
            // With these three settings, the ticket and rating mails are expected in the SMTP
            // folder.
            Setting("issendmail", "1");
            Setting("isusenetsendmail", "1");
            Setting("point_unsatisfy_sentto", "boss@helpdesk.local");
            try
            {
                Site.Run(() =>
                {
                    // ReloadConfig follows the Setting calls so that the steps below run with the
                    // changed appSettings.
                    Site.ReloadConfig();
                    int uid = Db.User("mailer", null);
                    int id = TicketTests.NewTicket(uid, "邮件通知测试");
                    Site.Call(TicketTests.View(1, id, "txtNewComment=" + HttpUtility.UrlEncode("已换硒鼓")), "Button1_Click", null, EventArgs.Empty);
                });
                int ticket = Convert.ToInt32(Db.Scalar("select max(id) from helpdesk_lists where title=N'邮件通知测试'"));
                List<string> mails = Smtp("mailer@helpdesk.local");
                // Single demands exactly one creation mail and one reply mail for this ticket. The
                // creation mail must carry the ticket text and a link to its view page, with no
                // $title$ placeholder left.
                string created = mails.Single(m => m.Contains("添加了【TicketID:" + ticket + "】 的Ticket:邮件通知测试"));
                Assert.Contains("打印机卡纸", created);
                Assert.Contains("helpdesk/ticket_view.aspx?id=" + ticket, created);
                Assert.DoesNotContain("$title$", created);
                Assert.Contains("已换硒鼓", mails.Single(m => m.Contains("答复了【TicketID:" + ticket + "】")));

                // The ticket steps ran in process, but the rating goes over HTTP, so the site must
                // be up again after the web.config changes.
                Restarted();
                Browser b = Browser.As("mailer", "pw");
                b.Get("helpdesk/DF_ticket.aspx?tid=" + ticket);
                // A total point of 2 with a note must send exactly one unsatisfied-rating mail to
                // the configured address.
                b.Post("helpdesk/DF_ticket.aspx?tid=" + ticket, new Dictionary<string, string> { { "ddl_totalpoint", "2" }, { "txt_note", "太慢" }, { "btnSubmit", "提交" } });
                Assert.Single(Smtp("boss@helpdesk.local"), m => m.Contains("用户对ID为" + ticket + "的评价为不满意"));
            }
            finally
            {
                // issendmail goes back to 0 and the address is cleared, while isusenetsendmail
                // stays 1.
                Setting("issendmail", "0");
                Setting("point_unsatisfy_sentto", "");
                Restarted();
            }
        }

        [Fact]
        public void ConfigPages_SaveTheSettingsAndTestSendThroughSmtpAndEws()
        {
            // email.xml is read first and written back in finally, so whatever the pages save
            // there is undone.
            string saved = File.ReadAllText(EmailXml);
            try
            {
                Site.Run(() =>
                {
                    Helpdesk.Admin.Config_Email p = AdminJobTests.Admin<Helpdesk.Admin.Config_Email>("Config_Email.aspx");
                    Site.Call(p, "Page_Load", null, EventArgs.Empty);
                    // The port shown must be 2525; test_Click then sends to the test address with
                    // the friendly name just set.
                    Assert.Equal("2525", TicketTests.Text(p, "txt_port").Text);
                    TicketTests.Text(p, "txt_friendlyname").Text = "服务台";
                    TicketTests.Text(p, "txt_testemail").Text = "smtptest@helpdesk.local";
                    Site.Call(p, "test_Click", null, EventArgs.Empty);

                    Appform.Admin.Config_Email_EWS e = AdminJobTests.Admin<Appform.Admin.Config_Email_EWS>("Config_Email_EWS.aspx");
                    ((DropDownList)TicketTests.Field(e, "ddl_ews_exchangeversion")).Items.Add("Exchange2010_SP2");
                    // Page_Load runs after the version list has been given its one item by hand.
                    Site.Call(e, "Page_Load", null, EventArgs.Empty);
                    Assert.Equal("http://127.0.0.1:8081/EWS/Exchange.asmx", TicketTests.Text(e, "txt_ews_exchangewebservice").Text);
                    TicketTests.Text(e, "txt_text").Text = "ewstest@helpdesk.local";
                    Site.Call(e, "btn_test_Click", null, EventArgs.Empty);
                    TicketTests.Text(e, "txt_ews_password").Text = "wrong";
                    // The same test send with a wrong password must throw.
                    Assert.ThrowsAny<Exception>(new Action(() => Site.Call(e, "btn_test_Click", null, EventArgs.Empty)));
                });
                // The SMTP From header must carry the friendly name, and the EWS inbox must hold
                // exactly one test message from the helpdesk address.
                Assert.Contains("From: \"服务台\" <helpdesk@helpdesk.local>", Smtp("smtptest@helpdesk.local").Single());
                XElement m = Inbox("ewstest@helpdesk.local").Single();
                Assert.Equal("test email", (string)m.Element("Subject"));
                Assert.Equal("helpdesk@helpdesk.local", (string)m.Element("From"));
            }
            finally
            {
                File.WriteAllText(EmailXml, saved);
            }
        }

        [Fact]
        public void TicketMail_GoesThroughEwsAfterTheEwsSettingsAreSaved()
        {
            Db.Ensure();
            string saved = File.ReadAllText(EmailXml);
            try
            {
                Site.Run(() =>
                {
                    Appform.Admin.Config_Email_EWS e = AdminJobTests.Admin<Appform.Admin.Config_Email_EWS>("Config_Email_EWS.aspx");
                    ((DropDownList)TicketTests.Field(e, "ddl_ews_exchangeversion")).Items.Add("Exchange2010_SP2");
                    Site.Call(e, "Page_Load", null, EventArgs.Empty);
                    ((CheckBox)TicketTests.Field(e, "cb_issendmail")).Checked = true;
                    // Saving with cb_issendmail ticked and then reloading the configuration must
                    // route the new ticket's mail through EWS: one message in the user's inbox and
                    // none in the SMTP folder.
                    Site.Call(e, "Button1_Click", null, EventArgs.Empty);
                    Site.ReloadConfig();
                    TicketTests.NewTicket(Db.User("ewsuser", null), "经EWS通知");
                });
                XElement m = Inbox("ewsuser@helpdesk.local").Single();
                Assert.Contains("经EWS通知", (string)m.Element("Subject"));
                Assert.Contains("打印机卡纸", (string)m.Element("Body"));
                Assert.Empty(Smtp("ewsuser@helpdesk.local"));
            }
            finally
            {
                File.WriteAllText(EmailXml, saved);
                // Besides restoring email.xml, the finally block sets issendmail to 0 and
                // isusenetsendmail to 1 and waits out the site restart.
                Setting("issendmail", "0");
                Setting("isusenetsendmail", "1");
                Restarted();
            }
        }

        [Fact]
        public void ForgottenPassword_MailsANewOneToAKnownAddressOnly()
        {
            Db.Ensure();
            Db.User("forgetful", null);
            Browser b = new Browser();
            b.Get("getpassword.aspx");
            // An unknown address gets the no-account message.
            b.Post("getpassword.aspx", new Dictionary<string, string> { { "myemail", "nobody@helpdesk.local" }, { "btn_getpassword", "发送账户" } });
            Assert.Contains("该邮件对应的账户不存在", b.Html);
            b.Get("getpassword.aspx");
            b.Post("getpassword.aspx", new Dictionary<string, string> { { "myemail", "forgetful@helpdesk.local" }, { "btn_getpassword", "发送账户" } });
            Assert.Contains("系统已经把账户发送到您的邮件里", b.Html);
            // The mailed password is the ten hex digits after 新密码：. The stored password must equal
            // Helper.Encrypt of it, the same form Db.User stores.
            string code = Regex.Match(Smtp("forgetful@helpdesk.local").Single(), "新密码：([0-9A-F]{10})").Groups[1].Value;
            Assert.Equal(Helper.Encrypt(code), Db.Scalar("select password from users_users where username='forgetful'"));
        }

        /// <summary>Runs the monitor's window in an AppDomain of its own, with the program's folder and settings.</summary>
        public class Monitor : MarshalByRefObject
        {
            /// <summary>
            /// Monitor derives from MarshalByRefObject, so this method runs inside the monitor's
            /// AppDomain and only the string array of log lines crosses back.
            /// </summary>
            public string[] Start(string exe)
            {
                System.Windows.Forms.Form f = (System.Windows.Forms.Form)Activator.CreateInstance(System.Reflection.Assembly.LoadFrom(exe).GetType("MonitorEmail_EWS.Form1"));
                // plain reflection: the site's helpers would load System.Web's configuration into this domain
                System.Reflection.BindingFlags own = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
                // The start handler is invoked and stop follows at once, so the log holds whatever
                // the start handler wrote.
                f.GetType().GetMethod("btn_start_Click", own).Invoke(f, new object[] { null, EventArgs.Empty });
                f.GetType().GetMethod("btn_stop_Click", own).Invoke(f, new object[] { null, EventArgs.Empty });
                return ((System.Windows.Forms.ListBox)f.GetType().GetField("lb_log", own).GetValue(f)).Items.Cast<string>().ToArray();
            }
        }

        [Fact]
        public void Monitor_TurnsUnreadMailsIntoTicketsAndMarksThemRead()
        {
            int uid = Db.User("mailfrom", null);
            DataSet ds = new DataSet();
            ds.ReadXml(EmailXml);
            foreach (string subject in new[] { "显示器不亮", "无法打印" })
            {
                // Two messages from mailfrom to the helpdesk mailbox are created with Helper.Ews,
                // using the settings row read from email.xml, for the monitor to pick up.
                Helper.Ews(ds.Tables[0], "<m:CreateItem MessageDisposition=\"SendAndSaveCopy\"><m:Items><t:Message><t:Subject>" + subject + "</t:Subject><t:Body BodyType=\"Text\">请尽快处理</t:Body>"
                    + "<t:From><t:Mailbox><t:EmailAddress>mailfrom@helpdesk.local</t:EmailAddress></t:Mailbox></t:From><t:ToRecipients><t:Mailbox><t:EmailAddress>helpdesk@helpdesk.local</t:EmailAddress></t:Mailbox></t:ToRecipients></t:Message></m:Items></m:CreateItem>");
            }
            string exe = Path.GetFullPath(Path.Combine(Site.WebRoot, "../../../002_Booknetexchange/src/MonitorEmail_EWS/bin/Debug/net48/MonitorEmail_EWS.exe"));
            // The domain's base folder and configuration file are the program's own, so it loads
            // its dependencies and settings as when it runs by itself.
            AppDomain domain = AppDomain.CreateDomain("monitor", null, new AppDomainSetup { ApplicationBase = Path.GetDirectoryName(exe), ConfigurationFile = exe + ".config" });
            string[] log = ((Monitor)domain.CreateInstanceFromAndUnwrap(typeof(Monitor).Assembly.Location, typeof(Monitor).FullName)).Start(exe);
            // Unloading the domain discards the loaded program, but the log array has already come
            // back by value.
            AppDomain.Unload(domain);

            DataTable t = Db.Table("select * from helpdesk_lists where contactemail='mailfrom@helpdesk.local' order by id");
            // Each message becomes a ticket in arrival order, tied to the sender's uid, with
            // contactname taken from the display name Db.User gave (mailfrom名) and the body as
            // contents.
            Assert.Equal(new[] { "显示器不亮", "无法打印" }, t.Rows.Cast<DataRow>().Select(r => r["title"].ToString()));
            Assert.Equal(uid, Convert.ToInt32(t.Rows[0]["uid"]));
            Assert.Equal("mailfrom名", t.Rows[0]["contactname"]);
            Assert.Equal("请尽快处理", t.Rows[1]["contents"]);
            // Every message in the helpdesk inbox must now be marked read, and the log must have
            // two 新问题 lines in the form 新问题 id: title (sender).
            Assert.All(Inbox("helpdesk@helpdesk.local"), m => Assert.Equal("true", (string)m.Attribute("IsRead")));
            Assert.Equal(2, log.Count(l => l.Contains("新问题")));
            Assert.Contains(log, l => l.Contains("新问题 " + t.Rows[1]["id"] + ": 无法打印 (mailfrom@helpdesk.local)"));
        }
    }
}
