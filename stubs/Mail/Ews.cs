// Stand-in for Exchange Web Services: SOAP over HTTP on 127.0.0.1 with Basic login, serving the operations the
// helpdesk uses: CreateItem (send a message to its recipients' inboxes), FindItem (the messages of a mailbox's
// inbox, unread only when the restriction asks), GetItem (subject, body, sender) and UpdateItem (message:IsRead).
// The mailbox store is one folder per address under <data>/ews, one XML file per message.
using System.Net;
using System.Text;
using System.Xml.Linq;

namespace MailStandIn;

public static class Ews
{
    static readonly XNamespace S = "http://schemas.xmlsoap.org/soap/envelope/", T = "http://schemas.microsoft.com/exchange/services/2006/types",
        M = "http://schemas.microsoft.com/exchange/services/2006/messages";
    static string _store;
    static readonly object Lock = new();

    public static void Serve(string store, int port)
    {
        _store = store;
        Directory.CreateDirectory(store);
        var listener = new HttpListener();
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        while (true)
        {
            var ctx = listener.GetContext();
            ThreadPool.QueueUserWorkItem(_ => Answer(ctx));
        }
    }

    static void Answer(HttpListenerContext ctx)
    {
        const string user = "helpdesk", password = "helpdesk";
        string auth = ctx.Request.Headers["Authorization"] ?? "";
        string[] login = auth.StartsWith("Basic ") ? Encoding.UTF8.GetString(Convert.FromBase64String(auth.Substring(6))).Split(':', 2) : new[] { "", "" };
        XElement answer;
        ctx.Response.KeepAlive = false;
        if (login.Length != 2 || login[0].Split('\\').Last() != user || login[1] != password)
        {
            ctx.Request.InputStream.CopyTo(Stream.Null);
            ctx.Response.AddHeader("WWW-Authenticate", "Basic realm=\"EWS\"");
            ctx.Response.StatusCode = 401;
            ctx.Response.Close();
            return;
        }
        try
        {
            XElement op = XDocument.Load(ctx.Request.InputStream).Root.Element(S + "Body").Elements().First();
            lock (Lock)
            {
                answer = op.Name.LocalName switch
                {
                    "CreateItem" => Reply(op, Send(op)),
                    "FindItem" => Reply(op, new XElement(M + "RootFolder", new XElement(T + "Items", Find(op).Select(m => Summary(m))))),
                    "GetItem" => Reply(op, new XElement(M + "Items", op.Descendants(T + "ItemId").Select(i => Summary(Load((string)i.Attribute("Id")), true)))),
                    "UpdateItem" => Reply(op, new XElement(M + "Items", op.Descendants(T + "ItemChange").Select(Update))),
                    _ => throw new NotSupportedException(op.Name.LocalName)
                };
            }
        }
        catch (Exception e)
        {
            answer = new XElement(M + "ErrorResponse", new XElement(M + "ResponseMessages", new XElement(M + "ResponseMessage", new XAttribute("ResponseClass", "Error"), new XElement(M + "MessageText", e.Message))));
        }
        byte[] body = Encoding.UTF8.GetBytes(new XDocument(new XElement(S + "Envelope", new XAttribute(XNamespace.Xmlns + "s", S), new XAttribute(XNamespace.Xmlns + "m", M),
            new XAttribute(XNamespace.Xmlns + "t", T), new XElement(S + "Body", answer))).ToString());
        ctx.Response.ContentType = "text/xml; charset=utf-8";
        ctx.Response.OutputStream.Write(body, 0, body.Length);
        ctx.Response.Close();
    }

    static XElement Reply(XElement op, XElement content)
    {
        string name = op.Name.LocalName;
        return new XElement(M + (name + "Response"), new XElement(M + "ResponseMessages", new XElement(M + (name + "ResponseMessage"),
            new XAttribute("ResponseClass", "Success"), new XElement(M + "ResponseCode", "NoError"), content)));
    }

    static string Folder(string address) => Path.Combine(_store, address.Trim().ToLowerInvariant());

    static XElement Send(XElement op)
    {
        foreach (var message in op.Descendants(T + "Message").ToList())
        {
            Create(message);
        }
        return new XElement(M + "Items");
    }

    static void Create(XElement message)
    {
        var recipients = message.Elements().Where(e => e.Name.LocalName.EndsWith("Recipients")).SelectMany(e => e.Descendants(T + "EmailAddress"))
            .Select(e => e.Value.Trim().ToLowerInvariant()).Distinct();
        foreach (var to in recipients)
        {
            Directory.CreateDirectory(Folder(to));
            string id = Guid.NewGuid().ToString("N");
            new XElement("Message", new XAttribute("Id", id), new XAttribute("IsRead", false),
                new XElement("Subject", (string)message.Element(T + "Subject")),
                new XElement("Body", new XAttribute("BodyType", (string)message.Element(T + "Body")?.Attribute("BodyType") ?? "Text"), (string)message.Element(T + "Body")),
                new XElement("From", (string)message.Element(T + "From")?.Descendants(T + "EmailAddress").FirstOrDefault()),
                new XElement("To", to), new XElement("Received", DateTime.Now.ToString("o"))).Save(Path.Combine(Folder(to), id + ".xml"));
        }
    }

    static IEnumerable<XElement> Find(XElement op)
    {
        string mailbox = (string)op.Descendants(T + "Mailbox").Elements(T + "EmailAddress").FirstOrDefault() ?? "";
        var isRead = op.Descendants(T + "IsEqualTo").FirstOrDefault(e => (string)e.Element(T + "FieldURI")?.Attribute("FieldURI") == "message:IsRead");
        var all = Directory.Exists(Folder(mailbox)) ? Directory.GetFiles(Folder(mailbox), "*.xml").Select(XElement.Load) : Enumerable.Empty<XElement>();
        if (isRead != null)
        {
            string wanted = (string)isRead.Descendants(T + "Constant").First().Attribute("Value");
            all = all.Where(m => string.Equals((string)m.Attribute("IsRead"), wanted, StringComparison.OrdinalIgnoreCase));
        }
        return all.OrderBy(m => (string)m.Element("Received")).ToList();
    }

    static string PathOf(string id) => Directory.GetFiles(_store, id + ".xml", SearchOption.AllDirectories).Single();

    static XElement Load(string id) => XElement.Load(PathOf(id));

    static XElement Summary(XElement m, bool body = false) => new XElement(T + "Message",
        new XElement(T + "ItemId", new XAttribute("Id", (string)m.Attribute("Id")), new XAttribute("ChangeKey", "1")),
        new XElement(T + "Subject", (string)m.Element("Subject")),
        body ? new XElement(T + "Body", new XAttribute("BodyType", (string)m.Element("Body").Attribute("BodyType")), (string)m.Element("Body")) : null,
        new XElement(T + "DateTimeReceived", (string)m.Element("Received")),
        new XElement(T + "IsRead", ((string)m.Attribute("IsRead")).ToLowerInvariant()),
        new XElement(T + "From", new XElement(T + "Mailbox", new XElement(T + "EmailAddress", (string)m.Element("From")))));

    static XElement Update(XElement change)
    {
        string id = (string)change.Element(T + "ItemId").Attribute("Id"), path = PathOf(id);
        XElement m = XElement.Load(path);
        foreach (var set in change.Descendants(T + "SetItemField").Where(f => (string)f.Element(T + "FieldURI")?.Attribute("FieldURI") == "message:IsRead"))
        {
            m.SetAttributeValue("IsRead", bool.Parse((string)set.Descendants(T + "IsRead").First()));
        }
        m.Save(path);
        return new XElement(T + "Message", new XElement(T + "ItemId", new XAttribute("Id", id), new XAttribute("ChangeKey", "2")));
    }
}
