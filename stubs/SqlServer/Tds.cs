// Stand-in for Microsoft SQL Server: the TDS protocol (7.x, no encryption) as SqlClient speaks it,
// on 127.0.0.1. Usage: SqlServer <data folder> [port]. One SQLite file per database in the folder.
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace SqlServerStandIn;

public static class Program
{
    public static void Main(string[] args)
    {
        Engine.DataDir = Path.GetFullPath(args.Length > 0 ? args[0] : "data");
        Directory.CreateDirectory(Engine.DataDir);
        int port = args.Length > 1 ? int.Parse(args[1]) : 1433;
        var listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Console.WriteLine("SQL Server stand-in on 127.0.0.1:" + port + ", data in " + Engine.DataDir);
        while (true)
        {
            var client = listener.AcceptTcpClient();
            new Thread(() => new Session(client).Run()) { IsBackground = true }.Start();
        }
    }
}

sealed class Session : IOutput
{
    const int PacketSize = 4096;
    readonly TcpClient _client;
    readonly Stream _s;
    readonly Engine _engine = new();
    readonly MemoryStream _buf = new();
    BinaryWriter _w;
    string _loginDb = "master";
    bool _rpc;

    public Session(TcpClient c) { _client = c; _s = c.GetStream(); }

    public void Run()
    {
        try
        {
            while (true)
            {
                var (type, status, data) = ReadMessage();
                if (type < 0) break;
                if ((status & 0x08) != 0 || (status & 0x10) != 0) { _engine.Database = _loginDb; _engine.Dispose(); }
                _buf.SetLength(0);
                _w = new BinaryWriter(_buf, Encoding.Unicode, true);
                switch (type)
                {
                    case 0x12: PreLogin(); break;
                    case 0x10: Login(data); break;
                    case 0x01: Batch(data); break;
                    case 0x03: Rpc(data); break;
                    case 0x06: Done(0xFD, 0x20, 0); break;
                    case 0x07: Bulk(data); break;
                    // A transaction manager request gets a bare DONE here, so nothing begins,
                    // commits or rolls back and no transaction descriptor comes back, whereas SQL
                    // Server carries out the request and reports it with an ENVCHANGE token.
                    case 0x0E: Done(0xFD, 0, 0); break;
                    default: throw new IOException("unsupported TDS message " + type);
                }
                Send(0x04);
            }
        }
        catch (Exception e) when (e is IOException || e is SocketException || e is ObjectDisposedException) { }
        catch (Exception e) { Console.Error.WriteLine(e); }
        finally { _engine.Dispose(); _client.Close(); }
    }

    (int, int, byte[]) ReadMessage()
    {
        var ms = new MemoryStream();
        int type = -1, status;
        do
        {
            var h = new byte[8];
            if (!ReadExact(h)) return (-1, 0, null);
            type = h[0];
            status = h[1];
            int len = (h[2] << 8) | h[3];
            var body = new byte[len - 8];
            if (!ReadExact(body)) return (-1, 0, null);
            ms.Write(body);
        } while ((status & 0x01) == 0);
        return (type, status, ms.ToArray());
    }

    bool ReadExact(byte[] b)
    {
        int off = 0;
        while (off < b.Length)
        {
            int n = _s.Read(b, off, b.Length - off);
            if (n <= 0) return false;
            off += n;
        }
        return true;
    }

    void Send(byte type)
    {
        _w.Flush();
        var data = _buf.ToArray();
        int off = 0, id = 1;
        do
        {
            int n = Math.Min(PacketSize - 8, data.Length - off);
            bool last = off + n >= data.Length;
            var h = new byte[] { type, (byte)(last ? 1 : 0), (byte)((n + 8) >> 8), (byte)((n + 8) & 0xFF), 0, 0, (byte)id++, 0 };
            _s.Write(h);
            _s.Write(data, off, n);
            off += n;
        } while (off < data.Length);
        _s.Flush();
    }

    // ------------------------------------------------------------ login

    void PreLogin()
    {
        // VERSION, ENCRYPTION = not supported, INSTOPT, THREADID, MARS = off
        byte[] opts = { 0x00, 0x01, 0x02, 0x03, 0x04 };
        int[] lens = { 6, 1, 1, 4, 1 };
        int off = opts.Length * 5 + 1;
        foreach (var (o, k) in opts.Select((o, k) => (o, k)))
        {
            _w.Write(o); WriteBE16(off); WriteBE16(lens[k]);
            off += lens[k];
        }
        _w.Write((byte)0xFF);
        _w.Write(new byte[] { 14, 0, 0x0F, 0xA0, 0, 0 });
        _w.Write((byte)0x02);
        _w.Write((byte)0x00);
        _w.Write(0);
        _w.Write((byte)0x00);
    }

    void WriteBE16(int v) { _w.Write((byte)(v >> 8)); _w.Write((byte)(v & 0xFF)); }

    void Login(byte[] d)
    {
        // Only the database name is read from the login record: the user name and password are
        // never checked, whereas SQL Server authenticates the login and refuses a bad one with
        // error 18456.
        int ib = BitConverter.ToUInt16(d, 68), cch = BitConverter.ToUInt16(d, 70);
        string db = cch > 0 ? Encoding.Unicode.GetString(d, ib, cch * 2) : "master";
        bool ext = (d[27] & 0x10) != 0;
        if (!Engine.Exists(db))
        {
            Error(new SqlError(4060, "Cannot open database \"" + db + "\" requested by the login. The login failed."));
            Done(0xFD, 0x02, 0);
            return;
        }
        _loginDb = db;
        _engine.Database = db;
        EnvChange(1, db, "master");
        // collation Latin1_General_CI_AS
        _w.Write((byte)0xE3); _w.Write((ushort)8); _w.Write((byte)7); _w.Write((byte)5); _w.Write(new byte[] { 0x09, 0x04, 0xD0, 0x00, 0x34 }); _w.Write((byte)0);
        var prog = Encoding.Unicode.GetBytes("Microsoft SQL Server");
        _w.Write((byte)0xAD); _w.Write((ushort)(1 + 4 + 1 + prog.Length + 4));
        _w.Write((byte)1); _w.Write(new byte[] { 0x74, 0x00, 0x00, 0x04 });
        _w.Write((byte)(prog.Length / 2)); _w.Write(prog);
        _w.Write(new byte[] { 14, 0, 0x0F, 0xA0 });
        // The packet size is always announced as 4096, whatever size the client asked for, while
        // SQL Server normally grants the size requested in the login.
        EnvChange(4, PacketSize.ToString(), PacketSize.ToString());
        if (ext) { _w.Write((byte)0xAE); _w.Write((byte)0xFF); }
        Done(0xFD, 0, 0);
    }

    void EnvChange(byte type, string now, string old)
    {
        var a = Encoding.Unicode.GetBytes(now);
        var b = Encoding.Unicode.GetBytes(old);
        _w.Write((byte)0xE3); _w.Write((ushort)(3 + a.Length + b.Length)); _w.Write(type);
        _w.Write((byte)(a.Length / 2)); _w.Write(a); _w.Write((byte)(b.Length / 2)); _w.Write(b);
    }

    // ------------------------------------------------------------ requests

    static int SkipHeaders(byte[] d) => d.Length >= 4 && BitConverter.ToUInt32(d, 0) is uint n && n >= 4 && n <= d.Length ? (int)n : 0;

    void Batch(byte[] d)
    {
        int h = SkipHeaders(d);
        Run(Encoding.Unicode.GetString(d, h, d.Length - h), new Dictionary<string, object>());
    }

    void Rpc(byte[] d)
    {
        int p = SkipHeaders(d);
        var r = new BinaryReader(new MemoryStream(d, p, d.Length - p), Encoding.Unicode);
        int len = r.ReadUInt16();
        // Of the well-known procedure IDs only 10 is understood. A client that prepares statements
        // (sp_prepare, sp_prepexec, sp_execute) or calls any named procedure therefore gets error
        // 2812 here, unlike SQL Server.
        string proc = len == 0xFFFF ? (r.ReadUInt16() == 10 ? "sp_executesql" : "?") : Encoding.Unicode.GetString(r.ReadBytes(len * 2));
        r.ReadUInt16();
        var prms = new List<(string, object)>();
        while (r.BaseStream.Position < r.BaseStream.Length)
        {
            int nl = r.ReadByte();
            if (nl == 0x80 || nl == 0xFF) break;
            string name = Encoding.Unicode.GetString(r.ReadBytes(nl * 2));
            r.ReadByte();
            prms.Add((name, ReadValue(r)));
        }
        _rpc = true;
        try
        {
            if (!proc.Equals("sp_executesql", StringComparison.OrdinalIgnoreCase))
            {
                Error(new SqlError(2812, "Could not find stored procedure '" + proc + "'."));
                Done(0xFE, 0x02, 0);
                return;
            }
            var vars = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            // The second parameter, the declaration list, is skipped, so values keep the types
            // they were sent with and no output parameter is ever sent back, while SQL Server
            // converts each value to its declared type and returns output values.
            foreach (var (n, v) in prms.Skip(2)) vars[n] = v;
            Run(prms.Count > 0 ? prms[0].Item2 as string ?? "" : "", vars);
        }
        finally { _rpc = false; }
    }

    void Run(string sql, Dictionary<string, object> vars)
    {
        bool error = false;
        try { _engine.Execute(sql, vars, this); }
        catch (SqlError e) { Error(e); error = true; }
        catch (Exception e) { Error(new SqlError(50000, e.Message)); error = true; }
        if (_rpc)
        {
            _w.Write((byte)0x79); _w.Write(error ? 1 : 0);
            Done(0xFE, error ? 0x02 : 0, 0);
        }
        else Done(0xFD, error ? 0x02 : 0, 0);
    }

    void Bulk(byte[] d)
    {
        var r = new BinaryReader(new MemoryStream(d), Encoding.Unicode);
        var types = new List<(byte Type, int Len)>();
        var rows = new List<object[]>();
        while (r.BaseStream.Position < r.BaseStream.Length)
        {
            byte token = r.ReadByte();
            if (token == 0x81)
            {
                int n = r.ReadUInt16();
                for (int i = 0; i < n; i++)
                {
                    r.ReadUInt32(); r.ReadUInt16();
                    types.Add(ReadTypeInfo(r));
                    int nl = r.ReadByte();
                    r.ReadBytes(nl * 2);
                }
            }
            else if (token == 0xD1) rows.Add(types.Select(t => ReadData(r, t.Type, t.Len)).ToArray());
            else break;
        }
        try
        {
            long n = _engine.BulkInsert(rows);
            Done(0xFD, 0x10, n);
        }
        catch (SqlError e) { Error(e); Done(0xFD, 0x02, 0); }
        catch (Exception e) { Error(new SqlError(4866, e.Message)); Done(0xFD, 0x02, 0); }
    }

    static (byte, int) ReadTypeInfo(BinaryReader r)
    {
        byte t = r.ReadByte();
        switch (t)
        {
            case 0x30: return (t, 1);
            case 0x32: return (t, 1);
            case 0x34: return (t, 2);
            case 0x38: return (t, 4);
            case 0x3B: return (t, 4);
            case 0x3D: case 0x3E: case 0x3C: case 0x7F: return (t, 8);
            case 0x3A: return (t, 4);
            case 0x7A: return (t, 4);
            case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24: return (t, r.ReadByte());
            case 0x6A: case 0x6C: { int l = r.ReadByte(); r.ReadByte(); int scale = r.ReadByte(); return (t, l | (scale << 8)); }
            case 0x28: return (t, 3);
            case 0x29: case 0x2A: case 0x2B: return (t, r.ReadByte());
            case 0xE7: case 0xEF: case 0xA7: case 0xAF: { int l = r.ReadUInt16(); r.ReadBytes(5); return (t, l); }
            case 0xA5: case 0xAD: return (t, r.ReadUInt16());
            case 0x63: case 0x23: case 0x22: { int l = r.ReadInt32(); if (t != 0x22) r.ReadBytes(5); return (t, l); }
        }
        throw new IOException("unsupported TDS type " + t);
    }

    static object ReadValue(BinaryReader r)
    {
        var (t, len) = ReadTypeInfo(r);
        if (t == 0x63 || t == 0x23 || t == 0x22)
        {
            int n = r.ReadInt32();
            if (n == -1) return null;
            var b = r.ReadBytes(n);
            return t == 0x63 ? Encoding.Unicode.GetString(b) : t == 0x23 ? Encoding.Latin1.GetString(b) : b;
        }
        return ReadData(r, t, len);
    }

    static byte[] Plp(BinaryReader r)
    {
        ulong total = r.ReadUInt64();
        if (total == ulong.MaxValue) return null;
        var ms = new MemoryStream();
        while (true)
        {
            int n = r.ReadInt32();
            if (n == 0) break;
            ms.Write(r.ReadBytes(n));
        }
        return ms.ToArray();
    }

    static readonly DateTime Zero = new(1900, 1, 1);

    static object ReadData(BinaryReader r, byte t, int len)
    {
        switch (t)
        {
            case 0x30: return (long)r.ReadByte();
            case 0x32: return r.ReadByte() != 0;
            case 0x34: return (long)r.ReadInt16();
            case 0x38: return (long)r.ReadInt32();
            case 0x7F: return r.ReadInt64();
            case 0x3B: return (double)r.ReadSingle();
            case 0x3E: return r.ReadDouble();
            case 0x3D: return Zero.AddDays(r.ReadInt32()).AddMilliseconds(r.ReadUInt32() * 10.0 / 3);
            case 0x3A: return Zero.AddDays(r.ReadUInt16()).AddMinutes(r.ReadUInt16());
            case 0x3C: { long hi = r.ReadInt32(); long lo = r.ReadUInt32(); return ((hi << 32) | lo) / 10000m; }
            case 0x7A: return r.ReadInt32() / 10000m;
            case 0x26: case 0x68: case 0x6D: case 0x6E: case 0x6F: case 0x24:
                {
                    int n = r.ReadByte();
                    if (n == 0) return null;
                    return t switch
                    {
                        0x26 => n == 1 ? r.ReadByte() : n == 2 ? r.ReadInt16() : n == 4 ? r.ReadInt32() : (object)r.ReadInt64(),
                        0x68 => r.ReadByte() != 0,
                        0x6D => n == 4 ? r.ReadSingle() : (object)r.ReadDouble(),
                        0x6E => n == 4 ? r.ReadInt32() / 10000m : (((long)r.ReadInt32() << 32) | r.ReadUInt32()) / 10000m,
                        0x6F => n == 4 ? Zero.AddDays(r.ReadUInt16()).AddMinutes(r.ReadUInt16()) : Zero.AddDays(r.ReadInt32()).AddMilliseconds(r.ReadUInt32() * 10.0 / 3),
                        _ => new Guid(r.ReadBytes(16))
                    };
                }
            case 0x6A: case 0x6C:
                {
                    int n = r.ReadByte();
                    if (n == 0) return null;
                    int scale = len >> 8;
                    bool positive = r.ReadByte() == 1;
                    var b = r.ReadBytes(n - 1);
                    var v = new System.Numerics.BigInteger(b.Concat(new byte[] { 0 }).ToArray());
                    decimal m = (decimal)v;
                    for (int i = 0; i < scale; i++) m /= 10;
                    return positive ? m : -m;
                }
            case 0x28:
                {
                    int n = r.ReadByte();
                    if (n == 0) return null;
                    var b = r.ReadBytes(3);
                    return new DateTime(1, 1, 1).AddDays(b[0] | (b[1] << 8) | (b[2] << 16));
                }
            case 0x29: case 0x2A: case 0x2B:
                {
                    int n = r.ReadByte();
                    if (n == 0) return null;
                    var b = r.ReadBytes(n);
                    int tl = t == 0x2A ? n - 3 : t == 0x2B ? n - 5 : n;
                    long ticks = 0;
                    for (int i = tl - 1; i >= 0; i--) ticks = (ticks << 8) | b[i];
                    for (int i = len; i < 7; i++) ticks *= 10;
                    if (t == 0x29) return new DateTime(ticks).ToString("HH:mm:ss.fff");
                    int days = b[tl] | (b[tl + 1] << 8) | (b[tl + 2] << 16);
                    return new DateTime(1, 1, 1).AddDays(days).AddTicks(ticks);
                }
            case 0xE7: case 0xEF: case 0xA7: case 0xAF: case 0xA5: case 0xAD:
                {
                    byte[] b;
                    if (len == 0xFFFF) b = Plp(r);
                    else
                    {
                        int n = r.ReadUInt16();
                        b = n == 0xFFFF ? null : r.ReadBytes(n);
                    }
                    if (b == null) return null;
                    return t == 0xE7 || t == 0xEF ? Encoding.Unicode.GetString(b) : t == 0xA7 || t == 0xAF ? Encoding.Latin1.GetString(b) : b;
                }
        }
        throw new IOException("unsupported TDS type " + t);
    }

    // ------------------------------------------------------------ responses

    void Done(byte token, int status, long rows)
    {
        _w.Write(token); _w.Write((ushort)status); _w.Write((ushort)0); _w.Write(rows);
    }

    void Error(SqlError e)
    {
        var msg = Encoding.Unicode.GetBytes(e.Message);
        var srv = Encoding.Unicode.GetBytes("helpdesk");
        _w.Write((byte)0xAA);
        _w.Write((ushort)(4 + 1 + 1 + 2 + msg.Length + 1 + srv.Length + 1 + 4));
        _w.Write(e.Number); _w.Write((byte)1); _w.Write((byte)16);
        _w.Write((ushort)(msg.Length / 2)); _w.Write(msg);
        _w.Write((byte)(srv.Length / 2)); _w.Write(srv);
        _w.Write((byte)0);
        _w.Write(1);
    }

    public void Count(long rows) => Done(_rpc ? (byte)0xFF : (byte)0xFD, 0x11, rows);

    public void Result(ResultSet rs)
    {
        _w.Write((byte)0x81);
        _w.Write((ushort)rs.Columns.Count);
        foreach (var c in rs.Columns)
        {
            _w.Write(0u); _w.Write((ushort)0x0001);
            switch (c.Type)
            {
                case 'i': _w.Write((byte)0x26); _w.Write((byte)4); break;
                case 'l': _w.Write((byte)0x26); _w.Write((byte)8); break;
                case 'f': _w.Write((byte)0x6D); _w.Write((byte)8); break;
                case 'd': _w.Write((byte)0x6F); _w.Write((byte)8); break;
                // Any other column type is described as nvarchar(max), and its values go out as
                // text, with byte arrays as Base64. A client therefore gets a string wherever SQL
                // Server would send the column's own type.
                default: _w.Write((byte)0xE7); _w.Write((ushort)0xFFFF); _w.Write(new byte[] { 0x09, 0x04, 0xD0, 0x00, 0x34 }); break;
            }
            var name = Encoding.Unicode.GetBytes(c.Name ?? "");
            _w.Write((byte)(name.Length / 2)); _w.Write(name);
        }
        foreach (var row in rs.Rows)
        {
            _w.Write((byte)0xD1);
            for (int i = 0; i < row.Length; i++)
            {
                object v = row[i];
                switch (rs.Columns[i].Type)
                {
                    case 'i': if (v == null) _w.Write((byte)0); else { _w.Write((byte)4); _w.Write(Convert.ToInt32(v)); } break;
                    case 'l': if (v == null) _w.Write((byte)0); else { _w.Write((byte)8); _w.Write(Convert.ToInt64(v)); } break;
                    case 'f': if (v == null) _w.Write((byte)0); else { _w.Write((byte)8); _w.Write(Convert.ToDouble(v)); } break;
                    case 'd':
                        if (v == null) _w.Write((byte)0);
                        else
                        {
                            var d = (DateTime)v;
                            _w.Write((byte)8); _w.Write((int)(d.Date - Zero).TotalDays); _w.Write((uint)Math.Round((d - d.Date).TotalMilliseconds * 3 / 10));
                        }
                        break;
                    default:
                        if (v == null) { _w.Write(ulong.MaxValue); break; }
                        var b = Encoding.Unicode.GetBytes(v is double f ? f.ToString(System.Globalization.CultureInfo.InvariantCulture) : v is byte[] bytes ? Convert.ToBase64String(bytes) : v.ToString());
                        _w.Write((ulong)b.Length);
                        if (b.Length > 0) { _w.Write(b.Length); _w.Write(b); }
                        _w.Write(0);
                        break;
                }
            }
        }
        Done(_rpc ? (byte)0xFF : (byte)0xFD, 0x11, rs.Rows.Count);
    }
}
