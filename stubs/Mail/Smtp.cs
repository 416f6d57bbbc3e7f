// Stand-in for an SMTP server: a sink on 127.0.0.1 that takes every message and stores it, as received,
// in <data>/smtp/<time>-<n>.eml. It relays nothing and asks for no login.
// Usage: dotnet Mail.dll <data folder> [smtp port] [ews port]
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace MailStandIn;

public static class Program
{
    public static void Main(string[] args)
    {
        string data = Path.GetFullPath(args.Length > 0 ? args[0] : "maildata");
        int smtp = args.Length > 1 ? int.Parse(args[1]) : 2525, ews = args.Length > 2 ? int.Parse(args[2]) : 8081;
        Directory.CreateDirectory(Path.Combine(data, "smtp"));
        new Thread(() => Ews.Serve(Path.Combine(data, "ews"), ews)) { IsBackground = true }.Start();
        var listener = new TcpListener(IPAddress.Loopback, smtp);
        listener.Start();
        Console.WriteLine("SMTP sink on 127.0.0.1:" + smtp + ", EWS on 127.0.0.1:" + ews + ", data in " + data);
        int n = 0;
        while (true)
        {
            var client = listener.AcceptTcpClient();
            new Thread(() => Session(client, Path.Combine(data, "smtp"), () => Interlocked.Increment(ref n))) { IsBackground = true }.Start();
        }
    }

    static void Session(TcpClient client, string folder, Func<int> next)
    {
        using (client)
        {
            var stream = client.GetStream();
            var reader = new StreamReader(stream, Encoding.Latin1);
            var writer = new StreamWriter(stream, Encoding.Latin1) { NewLine = "\r\n", AutoFlush = true };
            writer.WriteLine("220 127.0.0.1 SMTP sink");
            string line;
            while ((line = reader.ReadLine()) != null)
            {
                string verb = line.Split(' ')[0].ToUpperInvariant();
                if (verb == "EHLO") { writer.WriteLine("250-127.0.0.1"); writer.WriteLine("250 8BITMIME"); }
                else if (verb == "DATA")
                {
                    writer.WriteLine("354 end with <CRLF>.<CRLF>");
                    var message = new StringBuilder();
                    while ((line = reader.ReadLine()) != null && line != ".")
                    {
                        message.Append(line.StartsWith("..") ? line.Substring(1) : line).Append("\r\n");
                    }
                    File.WriteAllText(Path.Combine(folder, DateTime.Now.ToString("yyyyMMddHHmmssfff") + "-" + next() + ".eml"), message.ToString(), Encoding.Latin1);
                    writer.WriteLine("250 stored");
                }
                else if (verb == "QUIT") { writer.WriteLine("221 bye"); return; }
                else writer.WriteLine("250 OK");
            }
        }
    }
}
