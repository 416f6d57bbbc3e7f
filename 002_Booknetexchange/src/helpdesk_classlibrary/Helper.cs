using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.Caching;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Xml;

/// <summary>
/// 站点公用方法：配置、缓存、提示、邮件
/// </summary>
public class Helper
{
    #region 提示
    public static void Result(Page page, string msg)
    {
        Script(page, "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');");
    }

    public static void Result(Page page, string msg, string url)
    {
        Script(page, "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');location.href='" + HttpUtility.JavaScriptStringEncode(url) + "';");
    }

    public static void ResultRefresh(Page page, string msg)
    {
        Script(page, "alert('" + HttpUtility.JavaScriptStringEncode(msg) + "');location.href=location.href;");
    }

    private static void Script(Page page, string js)
    {
        string key = "result" + Guid.NewGuid().ToString("N");
        if (ScriptManager.GetCurrent(page) == null)
        {
            page.ClientScript.RegisterStartupScript(page.GetType(), key, js, true);
        }
        else
        {
            ScriptManager.RegisterStartupScript(page, page.GetType(), key, js, true);
        }
    }
    #endregion

    #region 缓存
    public static void Refresh()
    {
        Refresh("");
    }

    public static void Refresh(string keyPrefix)
    {
        List<string> keys = new List<string>();
        foreach (DictionaryEntry de in HttpRuntime.Cache)
        {
            if (de.Key.ToString().StartsWith(keyPrefix))
            {
                keys.Add(de.Key.ToString());
            }
        }
        foreach (string key in keys)
        {
            HttpRuntime.Cache.Remove(key);
        }
    }

    public static object GetCache(string key, string sql)
    {
        object o = HttpRuntime.Cache[key];
        if (o == null)
        {
            o = DBHelper.Instance.ExeDataSet(sql);
            HttpRuntime.Cache.Insert(key, o);
        }
        return o;
    }
    #endregion

    #region 配置
    public static string GetCon()
    {
        return GetCon("connectionString");
    }

    public static string GetCon(string name)
    {
        ConnectionStringSettings cs = ConfigurationManager.ConnectionStrings[name];
        return cs == null ? "" : cs.ConnectionString;
    }

    /// <summary>
    /// 由appSettings的helpdesk_webconfig(连接字符串的名称)取得数据库连接
    /// </summary>
    public static string GetConn(string configValue)
    {
        string con = configValue == "" ? "" : GetCon(configValue);
        return con == "" ? GetCon() : con;
    }

    public static string GetWebconfig(string key)
    {
        return ConfigurationManager.AppSettings[key] ?? "";
    }

    public static void UpdateWebconfig(string key, string value)
    {
        string path = HttpContext.Current.Server.MapPath("~/web.config");
        XmlDocument doc = new XmlDocument();
        doc.Load(path);
        XmlElement node = (XmlElement)doc.SelectSingleNode("//appSettings/add[@key='" + key + "']");
        if (node == null)
        {
            node = doc.CreateElement("add");
            node.SetAttribute("key", key);
            doc.SelectSingleNode("//appSettings").AppendChild(node);
        }
        node.SetAttribute("value", value);
        doc.Save(path);
    }

    public static DataTable ReadConfigXml(string virtualPath)
    {
        return Readxml(virtualPath).Tables[0];
    }

    public static object ReadConfigValue(DataTable dt, string key)
    {
        foreach (DataRow dr in dt.Rows)
        {
            if (dr[0].ToString() == key)
            {
                return dr[1];
            }
        }
        return "";
    }

    public static DataSet Readxml(string virtualPath)
    {
        DataSet ds = new DataSet();
        ds.ReadXml(HttpContext.Current.Server.MapPath(virtualPath));
        return ds;
    }

    /// <summary>
    /// 是否用AD登录，见~/app_data/ad.xml的isusead
    /// </summary>
    public static bool IsUseAd
    {
        get
        {
            string path = HttpContext.Current.Server.MapPath("~/app_data/ad.xml");
            return File.Exists(path) && ReadConfigValue(ReadConfigXml("~/app_data/ad.xml"), "isusead").ToString() == "1";
        }
    }
    #endregion

    #region 邮件
    public static bool IsSendmail
    {
        get { return GetWebconfig("issendmail") == "1"; }
    }

    public static void Sendmail(string to, string subject, string htmlBody)
    {
        if (GetWebconfig("isusenetsendmail") == "0")
        {
            SendmailViaEWS(to, subject, htmlBody);
        }
        else
        {
            SendmailViaNet(to, subject, htmlBody);
        }
    }

    private static List<string> SplitMail(string to)
    {
        List<string> list = new List<string>();
        foreach (string s in to.Split(';', ','))
        {
            if (s.Trim() != "")
            {
                list.Add(s.Trim());
            }
        }
        return list;
    }

    public static void SendmailViaNet(string to, string subject, string htmlBody)
    {
        DataTable dt = ReadConfigXml("~/app_data/email.xml");
        MailMessage m = new MailMessage();
        m.From = new MailAddress(ReadConfigValue(dt, "mail").ToString(), ReadConfigValue(dt, "friendlyname").ToString(), Encoding.UTF8);
        foreach (string s in SplitMail(to))
        {
            m.To.Add(s);
        }
        m.Subject = subject;
        m.SubjectEncoding = Encoding.UTF8;
        m.Body = htmlBody;
        m.BodyEncoding = Encoding.UTF8;
        m.IsBodyHtml = true;
        int port;
        int.TryParse(ReadConfigValue(dt, "port").ToString(), out port);
        using (SmtpClient client = new SmtpClient(ReadConfigValue(dt, "smtp").ToString(), port == 0 ? 25 : port))
        {
            client.EnableSsl = ReadConfigValue(dt, "isssl").ToString() == "1";
            string user = ReadConfigValue(dt, "username").ToString();
            if (user != "")
            {
                client.Credentials = new NetworkCredential(user, ReadConfigValue(dt, "password").ToString());
            }
            client.Send(m);
        }
    }

    /// <summary>
    /// 通过Exchange Web Services的CreateItem发送邮件
    /// </summary>
    public static void SendmailViaEWS(string to, string subject, string htmlBody)
    {
        DataTable dt = ReadConfigXml("~/app_data/email.xml");
        StringBuilder recipients = new StringBuilder();
        foreach (string s in SplitMail(to))
        {
            recipients.Append("<t:Mailbox><t:EmailAddress>" + EscapeXml(s) + "</t:EmailAddress></t:Mailbox>");
        }
        Ews(dt, "<m:CreateItem MessageDisposition=\"SendAndSaveCopy\"><m:Items><t:Message>"
            + "<t:Subject>" + EscapeXml(subject) + "</t:Subject><t:Body BodyType=\"HTML\">" + EscapeXml(htmlBody) + "</t:Body>"
            + "<t:From><t:Mailbox><t:EmailAddress>" + EscapeXml(ReadConfigValue(dt, "ews_mail").ToString()) + "</t:EmailAddress></t:Mailbox></t:From>"
            + "<t:ToRecipients>" + recipients + "</t:ToRecipients>"
            + "</t:Message></m:Items></m:CreateItem>");
    }

    /// <summary>
    /// 以email.xml中的EWS设置调用Exchange Web Services的一个操作, 返回应答的XML
    /// </summary>
    public static string Ews(DataTable dt, string operation)
    {
        string xml = "<?xml version=\"1.0\" encoding=\"utf-8\"?>"
            + "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\" xmlns:t=\"http://schemas.microsoft.com/exchange/services/2006/types\" xmlns:m=\"http://schemas.microsoft.com/exchange/services/2006/messages\">"
            + "<soap:Header><t:RequestServerVersion Version=\"" + EscapeXml(ReadConfigValue(dt, "ews_exchangeversion").ToString()) + "\" /></soap:Header>"
            + "<soap:Body>" + operation + "</soap:Body></soap:Envelope>";
        HttpWebRequest req = (HttpWebRequest)WebRequest.Create(ReadConfigValue(dt, "ews_exchangewebservice").ToString());
        req.Method = "POST";
        req.ContentType = "text/xml; charset=utf-8";
        req.Credentials = new NetworkCredential(ReadConfigValue(dt, "ews_username").ToString(), ReadConfigValue(dt, "ews_password").ToString(), ReadConfigValue(dt, "ews_domain").ToString());
        byte[] body = Encoding.UTF8.GetBytes(xml);
        using (Stream s = req.GetRequestStream())
        {
            s.Write(body, 0, body.Length);
        }
        using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
        using (StreamReader r = new StreamReader(resp.GetResponseStream()))
        {
            string answer = r.ReadToEnd();
            if (answer.Contains("ResponseClass=\"Error\""))
            {
                throw new Exception("EWS: " + answer);
            }
            return answer;
        }
    }

    public static string EscapeXml(string s)
    {
        return System.Security.SecurityElement.Escape(s);
    }
    #endregion

    #region 其他
    /// <summary>
    /// 密码的存储形式(MD5)
    /// </summary>
    public static string Encrypt(string plain)
    {
        using (MD5 md5 = MD5.Create())
        {
            byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(plain));
            StringBuilder sb = new StringBuilder();
            foreach (byte b in hash)
            {
                sb.Append(b.ToString("X2"));
            }
            return sb.ToString();
        }
    }

    /// <summary>
    /// 整理成in(...)可用的数字编号，如 ;3;7; 或 .1.5. 变成 3,7
    /// </summary>
    public static string FormatIds(string ids)
    {
        List<string> list = new List<string>();
        foreach (string id in (ids ?? "").Split(',', ';'))
        {
            int value;
            if (int.TryParse(id.Trim(), out value))
            {
                list.Add(value.ToString());
            }
        }
        return string.Join(",", list);
    }

    public static string GetCheckBoxListValue(CheckBoxList cbl)
    {
        return GetCheckBoxList(cbl, li => li.Value);
    }

    public static void SetCheckBoxListValue(string values, CheckBoxList cbl)
    {
        SetCheckBoxList(values, cbl, li => li.Value);
    }

    public static string GetCheckBoxListText(CheckBoxList cbl)
    {
        return GetCheckBoxList(cbl, li => li.Text);
    }

    public static void SetCheckBoxListText(string texts, CheckBoxList cbl)
    {
        SetCheckBoxList(texts, cbl, li => li.Text);
    }

    /// <summary>
    /// 选中项以 a;b; 形式连接
    /// </summary>
    private static string GetCheckBoxList(CheckBoxList cbl, Func<ListItem, string> part)
    {
        string s = "";
        foreach (ListItem li in cbl.Items)
        {
            if (li.Selected)
            {
                s += part(li) + ";";
            }
        }
        return s;
    }

    private static void SetCheckBoxList(string list, CheckBoxList cbl, Func<ListItem, string> part)
    {
        List<string> items = new List<string>(list.Split(';'));
        foreach (ListItem li in cbl.Items)
        {
            li.Selected = items.Contains(part(li));
        }
    }

    public static void PagedList(SiteUtils.CollectionPager pager, DataList list, DataSet ds)
    {
        pager.DataSource = ds.Tables[0].DefaultView;
        pager.BindToControl = list;
        list.DataSource = pager.DataSourcePaged;
        list.DataBind();
    }
    #endregion
}
