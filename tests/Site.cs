using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Web;
using System.Web.Hosting;
using System.Web.SessionState;
using System.Web.UI;

namespace HelpdeskTests
{
    /// <summary>
    /// The running site over HTTP, as a browser uses it: GET, then post back with the page's hidden fields.
    /// </summary>
    public class Browser
    {
        public const string Root = "http://127.0.0.1:8080/";
        public readonly CookieContainer Cookies = new CookieContainer();
        private readonly HttpClient _http;
        public HttpResponseMessage Last;
        public string Html;

        public Browser()
        {
            // Redirects are not followed, so a redirect stays in Last and its target can be read
            // through Location. The shared cookie container carries the login cookie from one
            // request to the next.
            _http = new HttpClient(new HttpClientHandler { CookieContainer = Cookies, AllowAutoRedirect = false }) { Timeout = TimeSpan.FromSeconds(120) };
        }

        public string Get(string url)
        {
            return Send(new HttpRequestMessage(HttpMethod.Get, Root + url));
        }

        /// <summary>Posts the form of the last page back with its hidden fields, the given fields and the button.</summary>
        public string Post(string url, IDictionary<string, string> fields)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            // Only hidden inputs whose attributes come in the order type, name, value are picked
            // up. Values are HTML-decoded because the markup encodes them.
            foreach (Match m in Regex.Matches(Html ?? "", "<input type=\"hidden\" name=\"([^\"]+)\"[^>]*value=\"([^\"]*)\""))
            {
                form[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
            }
            foreach (KeyValuePair<string, string> f in fields)
            {
                // A given field replaces a hidden field of the same name.
                form[f.Key] = f.Value;
            }
            return Send(new HttpRequestMessage(HttpMethod.Post, Root + url) { Content = new FormUrlEncodedContent(form) });
        }

        /// <summary>Logs in through the login page as that user.</summary>
        public static Browser As(string user, string password)
        {
            Db.Ensure();
            Browser b = new Browser();
            b.Get("login.aspx");
            // The button is posted by name with its caption so the page raises its click. The
            // outcome is not checked: with a wrong password the browser simply has no login
            // cookie.
            b.Post("login.aspx", new Dictionary<string, string> { { "txt_username", user }, { "txt_pwd", password }, { "Button1", "登录" } });
            return b;
        }

        /// <summary>Posts the form of the last page back as multipart, with a file.</summary>
        public string PostFile(string url, IDictionary<string, string> fields, string fileField, string fileName, byte[] content)
        {
            MultipartFormDataContent form = new MultipartFormDataContent();
            foreach (Match m in Regex.Matches(Html ?? "", "<input type=\"hidden\" name=\"([^\"]+)\"[^>]*value=\"([^\"]*)\""))
            {
                // Unlike Post, a given field does not replace a hidden field of the same name;
                // both parts are sent.
                form.Add(new StringContent(WebUtility.HtmlDecode(m.Groups[2].Value)), m.Groups[1].Value);
            }
            foreach (KeyValuePair<string, string> f in fields)
            {
                form.Add(new StringContent(f.Value), f.Key);
            }
            form.Add(new ByteArrayContent(content), fileField, fileName);
            return Send(new HttpRequestMessage(HttpMethod.Post, Root + url) { Content = form });
        }

        private string Send(HttpRequestMessage req)
        {
            // This blocks on the task; a failed send surfaces as an AggregateException.
            Last = _http.SendAsync(req).Result;
            // Html is replaced on every response, a redirect included, so the next Post takes its
            // hidden fields from whatever came last.
            Html = Last.Content.ReadAsStringAsync().Result;
            return Html;
        }

        public string Location
        {
            // This is null when the last response was not a redirect.
            get { return Last.Headers.Location == null ? null : Last.Headers.Location.ToString(); }
        }

        public string Cookie(string name)
        {
            Cookie c = Cookies.GetCookies(new Uri(Root))[name];
            return c == null ? null : c.Value;
        }
    }

    /// <summary>
    /// An ASP.NET host over the real web root, in its own AppDomain, where a page's own class is driven
    /// behind the expiry checks: the test gives the page an HttpContext and calls the page's handlers.
    /// </summary>
    public class Site : MarshalByRefObject
    {
        /// <summary>
        /// Statics are initialised separately in each AppDomain. Inside the host, HttpRuntime knows
        /// the application path; in the test domain it is found relative to the test assembly's
        /// folder.
        /// </summary>
        public static readonly string WebRoot = HttpRuntime.AppDomainAppId != null ? HttpRuntime.AppDomainAppPath
            : Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(Site).Assembly.Location), "../../../../001_Helpdesk/src/Helpdesk"));
        private static Site _host;

        /// <summary>Runs a static lambda inside the ASP.NET host; its failure fails the test.</summary>
        public static void Run(Action job)
        {
            Db.Ensure();
            if (_host == null)
            {
                // The host is created once per test domain and reused by every later Run.
                _host = (Site)ApplicationHost.CreateApplicationHost(typeof(Site), "/", WebRoot);
            }
            // The delegate is serialized into the host domain, so it must capture no locals.
            // Values it needs are read back from the database inside it.
            string error = _host.Invoke(job);
            if (error != null)
            {
                // The failure crosses the domain boundary as text, with the host's stack trace, so
                // the exception type never has to be loaded here.
                throw new Exception(error);
            }
        }

        public string Invoke(Action job)
        {
            try
            {
                // Db's statics in this domain are separate from those of the test domain, where
                // Db.Ensure ran.
                Db.Installed = true;
                job();
                return null;
            }
            catch (Exception e)
            {
                return e.ToString();
            }
        }

        public override object InitializeLifetimeService()
        {
            // A null lease keeps the remoting proxy in _host alive for the whole run instead of
            // expiring after the default idle time.
            return null;
        }

        /// <summary>Sets up HttpContext.Current for a request to the page as the user (uid, 0 = anonymous), with a posted form when form is given.</summary>
        public static HttpContext Request(string page, string query, int uid, string form = null, string fileField = null, string fileName = null, byte[] file = null)
        {
            StringWriter output = new StringWriter();
            // The rendered output is collected and dropped; tests look at controls, the response
            // and the database.
            HttpContext ctx = new HttpContext(new Worker(page, query, output, form, fileField, fileName, file));
            if (uid > 0)
            {
                // The identity's name is the uid as text.
                ctx.User = new System.Security.Principal.GenericPrincipal(new System.Web.Security.FormsIdentity(new System.Web.Security.FormsAuthenticationTicket(uid.ToString(), true, 60)), new string[0]);
            }
            // Every call gets a new, empty session, so nothing carries over between Request calls.
            SessionStateUtility.AddHttpSessionStateToContext(ctx, new HttpSessionStateContainer("test", new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false));
            // Page<T>() reads the context that is current when it runs, so Request must come
            // first.
            HttpContext.Current = ctx;
            return ctx;
        }

        /// <summary>A request for a page under the web root (GET, or POST of a url-encoded form).</summary>
        private class Worker : SimpleWorkerRequest
        {
            private readonly string _path;
            private readonly byte[] _body;

            private readonly string _type = "application/x-www-form-urlencoded; charset=utf-8";

            public Worker(string page, string query, TextWriter output, string form, string fileField, string fileName, byte[] file) : base(page, query, output)
            {
                _path = "/" + page;
                if (file == null)
                {
                    // A null form makes a GET; an empty string makes a POST with an empty body.
                    _body = form == null ? null : System.Text.Encoding.UTF8.GetBytes(form);
                    return;
                }
                // a posted file: multipart/form-data with the form's fields
                string boundary = "----helpdesk" + Guid.NewGuid().ToString("N");
                _type = "multipart/form-data; boundary=" + boundary;
                MemoryStream ms = new MemoryStream();
                Action<string> write = t => { byte[] b = System.Text.Encoding.UTF8.GetBytes(t); ms.Write(b, 0, b.Length); };
                foreach (string pair in (form ?? "").Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    // The form must be url-encoded: anything after a second raw '=' in a pair is
                    // dropped.
                    string[] kv = pair.Split('=');
                    write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + HttpUtility.UrlDecode(kv[0]) + "\"\r\n\r\n" + HttpUtility.UrlDecode(kv.Length > 1 ? kv[1] : "") + "\r\n");
                }
                write("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + fileField + "\"; filename=\"" + fileName + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
                ms.Write(file, 0, file.Length);
                // The leading CRLF ends the file's bytes before the closing boundary.
                write("\r\n--" + boundary + "--\r\n");
                _body = ms.ToArray();
            }

            public override string GetUriPath() { return _path; }
            public override string GetFilePath() { return _path; }
            public override string GetPathInfo() { return ""; }
            public override string GetFilePathTranslated() { return Path.Combine(WebRoot, _path.TrimStart('/')); }
            public override string GetHttpVerbName() { return _body == null ? "GET" : "POST"; }

            public override string GetKnownRequestHeader(int index)
            {
                // Content headers are answered only for a POST; a GET gets the base class's
                // values.
                if (_body != null && index == HeaderContentType) return _type;
                if (_body != null && index == HeaderContentLength) return _body.Length.ToString();
                return base.GetKnownRequestHeader(index);
            }

            public override byte[] GetPreloadedEntityBody() { return _body; }
            public override bool IsEntireEntityBodyIsPreloaded() { return _body != null; }
        }

        /// <summary>The page's own class with the context of the current request and the controls its class declares (as its markup creates them, with their IDs).</summary>
        public static T Page<T>() where T : Page, new()
        {
            T page = new T();
            HttpContext ctx = HttpContext.Current;
            // The page is never run through ProcessRequest, so its private context fields are set
            // directly. An unknown field name makes Set throw a NullReferenceException.
            Set(page, typeof(Page), "_context", ctx);
            Set(page, typeof(Page), "_request", ctx.Request);
            Set(page, typeof(Page), "_response", ctx.Response);
            Set(page, typeof(Page), "_cache", HttpRuntime.Cache);
            // This lets ~/ paths and redirects resolve against the page's own folder.
            page.AppRelativeVirtualPath = ctx.Request.AppRelativeCurrentExecutionFilePath;
            Fill(page, typeof(Page));
            return page;
        }

        /// <summary>The page's own class on its masters (built from their markup, not run): for pages that reach into Master.Master.</summary>
        public static T Page<T>(string masterFile) where T : Page, new()
        {
            T page = Page<T>();
            page.MasterPageFile = masterFile;
            // Reading Master builds the master from MasterPageFile; its own path is then set so
            // its relative references resolve.
            page.Master.AppRelativeVirtualPath = masterFile;
            return page;
        }

        /// <summary>A control declared in the page's markup file (e.g. a SqlDataSource), parsed from it and added to the page.</summary>
        public static Control Markup(Page page, string file, string id)
        {
            string text = File.ReadAllText(Path.Combine(WebRoot, file));
            // This matches either a self-closing tag (where <% %> may hold '>') or an element
            // closed by the same tag name. With no match the user control is empty and the method
            // returns null.
            Match m = Regex.Match(text, "<asp:(\\w+) ID=\"" + id + "\"(?:<%.*?%>|[^>])*?/>|<asp:(\\w+) ID=\"" + id + "\"[\\s\\S]*?</asp:\\2>");
            // compiled as a user control in temp/, so that its expressions (<%$ ConnectionStrings %>) are evaluated as the page's are
            string name = "temp/markup_" + Path.GetFileNameWithoutExtension(file) + "_" + id + ".ascx";
            // the page's event handlers are the test's to wire
            File.WriteAllText(Path.Combine(WebRoot, name), "<%@ Control Language=\"C#\" %>" + Regex.Replace(m.Value, " On\\w+=\"\\w+\"", ""));
            Control uc = page.LoadControl("~/" + name);
            page.Controls.Add(uc);
            // The control is looked up inside the user control, which is its naming container.
            return uc.FindControl(id);
        }

        /// <summary>Creates the control fields that a page, master or user control declares.</summary>
        public static void Fill(Control owner, Type upTo)
        {
            // The walk stops before upTo. The null check ends it when upTo is not an ancestor.
            for (Type t = owner.GetType(); t != upTo && t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    // Fields already set, for example through Control<C>, are kept. Types without
                    // a parameterless constructor are left null.
                    if (!typeof(Control).IsAssignableFrom(f.FieldType) || f.GetValue(owner) != null || f.FieldType.GetConstructor(Type.EmptyTypes) == null)
                    {
                        continue;
                    }
                    Control c = (Control)Activator.CreateInstance(f.FieldType);
                    // The ID is the field name, matching the markup ID the designer field is named
                    // after.
                    c.ID = f.Name;
                    f.SetValue(owner, c);
                    if (c is UserControl)
                    {
                        Fill(c, typeof(UserControl));
                    }
                }
            }
        }

        /// <summary>Gives a control field of the page (declared by its designer) a new control.</summary>
        public static C Control<C>(object page, string field) where C : new()
        {
            C c = new C();
            // Unlike Fill, this replaces a control that is already set.
            Set(page, page.GetType(), field, c);
            return c;
        }

        /// <summary>A template as markup gives a data control (ListView layouts get their itemPlaceholder).</summary>
        public class Template : ITemplate
        {
            private readonly bool _layout;
            public Template(bool layout) { _layout = layout; }
            public void InstantiateIn(Control container)
            {
                // A ListView throws when its layout template has no control with ID
                // itemPlaceholder.
                container.Controls.Add(_layout ? new System.Web.UI.WebControls.PlaceHolder { ID = "itemPlaceholder" } : new Control());
            }
        }

        /// <summary>The ids of the rows a ListView shows.</summary>
        public static List<int> Ids(System.Web.UI.WebControls.ListView lv)
        {
            List<int> ids = new List<int>();
            foreach (System.Web.UI.WebControls.ListViewDataItem i in lv.Items)
            {
                // DataItem is set only on items created by DataBind in this request. Every row
                // needs an "id" column.
                ids.Add(Convert.ToInt32(DataBinder.Eval(i.DataItem, "id")));
            }
            return ids;
        }

        /// <summary>The request is the page's post back (file uploads are read only then, from controls on the page).</summary>
        public static void PostBack(Page page, params Control[] controls)
        {
            // IsPostBack is read-only, so its backing field is set without a posted form.
            Set(page, typeof(Page), "isPostBack", true);
            foreach (Control c in controls)
            {
                // Added to the page's tree so the page finds controls such as file uploads there.
                page.Controls.Add(c);
            }
        }

        /// <summary>After the test changed web.config: forget Mono's cached configuration (the site itself restarts on such a change).</summary>
        public static void ReloadConfig()
        {
            Type t = typeof(System.Web.Configuration.WebConfigurationManager);
            ((System.Collections.Hashtable)t.GetField("configurations", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
            object cache = t.GetField("sectionCache", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            cache.GetType().GetMethod("Clear").Invoke(cache, null);
        }

        public static void Call(object page, string method, params object[] args)
        {
            // The handler's own exceptions arrive wrapped in a TargetInvocationException, and a
            // wrong argument count throws before the call.
            Find(page.GetType(), method).Invoke(page, args);
        }

        /// <summary>Gives a field of the page (e.g. a control declared in its markup and parsed from it).</summary>
        public static void Set(object page, string field, object value)
        {
            Set(page, page.GetType(), field, value);
        }

        private static void Set(object o, Type t, string field, object value)
        {
            FieldInfo f = null;
            // GetField does not return private fields of base classes, so each base type is asked
            // in turn; the first declaration wins.
            for (Type x = t; f == null && x != null; x = x.BaseType)
            {
                f = x.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            }
            f.SetValue(o, value);
        }

        private static MethodInfo Find(Type t, string method)
        {
            for (Type x = t; x != null; x = x.BaseType)
            {
                // DeclaredOnly keeps a method in a subclass ahead of a base method of the same
                // name. Overloads within one type make GetMethod throw AmbiguousMatchException.
                MethodInfo m = x.GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly);
                if (m != null)
                {
                    return m;
                }
            }
            throw new MissingMethodException(t.FullName, method);
        }
    }
}
