// Stand-in for Microsoft SQL Server (part 2 of 3): SQL Server's value rules on SQLite values:
// dates kept as 'yyyy-MM-dd HH:mm:ss.fff' text, implicit conversions, CONVERT styles, DATEDIFF,
// string '+', and the collation (Chinese_PRC_CI_AS: case- and trailing-space-insensitive, Chinese in pinyin/GBK order).
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

public static class Values
{
    public const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";
    static readonly DateTime Zero = new(1900, 1, 1);
    static readonly Regex Ymd = new(@"^\s*(\d{4})[-/.](\d{1,2})[-/.](\d{1,2})(?:[ T]+(\d{1,2}):(\d{1,2})(?::(\d{1,2})(?:\.(\d{1,7}))?)?)?\s*$");
    static readonly Regex Mdy = new(@"^\s*(\d{1,2})/(\d{1,2})/(\d{4})(?:\s+(\d{1,2}):(\d{1,2})(?::(\d{1,2}))?(?:\s*([AaPp][Mm]))?)?\s*$");
    static readonly Regex Canonical = new(@"^\d{4}-\d{2}-\d{2} \d{2}:\d{2}:\d{2}\.\d{3}$");

    public static bool IsCanonicalDate(string s) => s.Length == 23 && Canonical.IsMatch(s);

    /// <summary>A string that reads as a date in one of the forms the clients send, in the stored form; others unchanged.</summary>
    public static string CanonicalDate(string s)
    {
        if (s.Length < 8 || s.Length > 30 || !char.IsDigit(s.TrimStart()[0])) return s;
        return TryDate(s, out var d) ? d.ToString(DateFormat, CultureInfo.InvariantCulture) : s;
    }

    static bool TryDate(string s, out DateTime d)
    {
        d = default;
        var m = Ymd.Match(s);
        int y, mo, day, h = 0, mi = 0, sec = 0, ms = 0;
        if (m.Success)
        {
            y = int.Parse(m.Groups[1].Value); mo = int.Parse(m.Groups[2].Value); day = int.Parse(m.Groups[3].Value);
            if (m.Groups[4].Success) { h = int.Parse(m.Groups[4].Value); mi = int.Parse(m.Groups[5].Value); }
            if (m.Groups[6].Success) sec = int.Parse(m.Groups[6].Value);
            if (m.Groups[7].Success) ms = int.Parse((m.Groups[7].Value + "00").Substring(0, 3));
        }
        else
        {
            m = Mdy.Match(s);
            if (!m.Success) return false;
            mo = int.Parse(m.Groups[1].Value); day = int.Parse(m.Groups[2].Value); y = int.Parse(m.Groups[3].Value);
            if (m.Groups[4].Success) { h = int.Parse(m.Groups[4].Value); mi = int.Parse(m.Groups[5].Value); }
            if (m.Groups[6].Success) sec = int.Parse(m.Groups[6].Value);
            if (m.Groups[7].Success)
            {
                bool pm = char.ToUpperInvariant(m.Groups[7].Value[0]) == 'P';
                if (h == 12) h = 0;
                if (pm) h += 12;
            }
        }
        if (y < 1753 || mo < 1 || mo > 12 || day < 1 || day > DateTime.DaysInMonth(y, mo) || h > 23 || mi > 59 || sec > 59) return false;
        // Dates keep whole milliseconds, while SQL Server's datetime rounds to steps of 1/300
        // second (.000, .003, .007), so 12:00:00.001 stays as is here but reads back as
        // 12:00:00.000 there.
        d = new DateTime(y, mo, day, h, mi, sec, ms);
        return true;
    }

    /// <summary>A value as a datetime, as SQL Server converts it ('' is 1900-01-01, numbers are days after it).</summary>
    public static DateTime? ToDate(object v)
    {
        switch (v)
        {
            case null: case DBNull: return null;
            case DateTime dt: return dt;
            case long l: return Zero.AddDays(l);
            case double f: return Zero.AddDays(f);
            case string s:
                if (s.Trim() == "") return Zero;
                if (TryDate(s, out var d)) return d;
                if (DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.None, out d)) return d;
                throw new SqlError(241, "Conversion failed when converting date and/or time from character string.");
        }
        throw new SqlError(241, "Conversion failed when converting date and/or time from character string.");
    }

    /// <summary>A value as a number, as SQL Server converts nvarchar to int or decimal ('' is 0).</summary>
    public static object ToNumber(object v, bool integer)
    {
        switch (v)
        {
            case null: case DBNull: return null;
            case long l: return integer ? l : (object)(double)l;
            case double f: return integer ? (object)(long)Math.Truncate(f) : f;
            case string s:
                s = s.Trim();
                // An empty or unreadable string is handled the same for decimal as for float: ''
                // becomes 0 and bad text raises 245. SQL Server turns '' into 0 only for int and
                // float and raises error 8114 for decimal and numeric.
                if (s == "") return integer ? 0L : 0.0;
                if (integer && long.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out var li)) return li;
                if (!integer && double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var di)) return di;
                throw new SqlError(245, "Conversion failed when converting the nvarchar value '" + s + "' to data type " + (integer ? "int" : "numeric") + ".");
        }
        return v;
    }

    /// <summary>
    /// Only styles 1, 111 and 120 are known; every other style number, 0 included, gives the 'MMM d
    /// yyyy h:mmtt' form, without the space SQL Server puts before a one-digit day or hour.
    /// </summary>
    static string Style(DateTime d, long style) => style switch
    {
        1 => d.ToString("MM/dd/yy", CultureInfo.InvariantCulture),
        111 => d.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture),
        120 => d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture),
        _ => d.ToString("MMM d yyyy h:mmtt", CultureInfo.InvariantCulture)
    };

    /// <summary>CONVERT(type, value[, style]) and CAST(value AS type).</summary>
    public static object Convert(string type, object v, object style)
    {
        if (v == null || v is DBNull) return null;
        var m = Regex.Match(type.ToLowerInvariant(), @"^\s*\[?(\w+)\]?\s*(?:\(\s*(\w+)\s*(?:,\s*(\d+)\s*)?\))?");
        string t = m.Groups[1].Value;
        switch (t)
        {
            case "varchar": case "nvarchar": case "char": case "nchar": case "text": case "ntext":
                {
                    string s;
                    if (v is string str && IsCanonicalDate(str)) s = Style(DateTime.ParseExact(str, DateFormat, CultureInfo.InvariantCulture), style is long l ? l : 0);
                    else if (v is double f) s = f.ToString(CultureInfo.InvariantCulture);
                    else s = v.ToString();
                    int len = m.Groups[2].Success && int.TryParse(m.Groups[2].Value, out var n) ? n : 30;
                    return s.Length > len ? s.Substring(0, len) : s;
                }
            case "int": case "bigint": case "smallint": case "tinyint": case "bit":
                // Results are not range-checked or reduced: CONVERT(bit, 5) gives 5 and
                // CONVERT(tinyint, 300) gives 300 here, whereas SQL Server gives 1 for the bit and
                // an arithmetic overflow error for the tinyint.
                return ToNumber(v, true);
            case "decimal": case "numeric": case "money":
                {
                    // The value passes through double, so digits beyond about 15 significant ones
                    // are lost and the result is a double, not an exact decimal as in SQL Server.
                    var d = (double)ToNumber(v, false);
                    int scale = m.Groups[3].Success ? int.Parse(m.Groups[3].Value) : t == "money" ? 4 : 0;
                    return Math.Round(d, scale, MidpointRounding.AwayFromZero);
                }
            case "float": case "real":
                return ToNumber(v, false);
            case "datetime": case "date": case "smalldatetime": case "datetime2":
                {
                    var d = ToDate(v).Value;
                    return (t == "date" ? d.Date : d).ToString(DateFormat, CultureInfo.InvariantCulture);
                }
        }
        throw new SqlError(243, "Type " + t + " is not a defined system type.");
    }

    static bool IsText(object v) => v is string;

    /// <summary>T-SQL '+': strings concatenate; a number with a string converts the string.</summary>
    public static object Add(object a, object b)
    {
        if (a == null || a is DBNull || b == null || b is DBNull) return null;
        if (IsText(a) && IsText(b)) return (string)a + (string)b;
        if (IsText(a) && IsCanonicalDate((string)a)) return DateTime.ParseExact((string)a, DateFormat, CultureInfo.InvariantCulture).AddDays(System.Convert.ToDouble(b)).ToString(DateFormat, CultureInfo.InvariantCulture);
        bool integer = (a is long || IsText(a)) && (b is long || IsText(b));
        a = ToNumber(a, integer && !(a is string sa && sa.Contains('.')));
        b = ToNumber(b, integer && !(b is string sb && sb.Contains('.')));
        if (a is long la && b is long lb) return la + lb;
        return System.Convert.ToDouble(a) + System.Convert.ToDouble(b);
    }

    static DateTime Trunc(DateTime d, string unit) => unit switch
    {
        "hour" => new DateTime(d.Year, d.Month, d.Day, d.Hour, 0, 0),
        "minute" => new DateTime(d.Year, d.Month, d.Day, d.Hour, d.Minute, 0),
        "second" => new DateTime(d.Year, d.Month, d.Day, d.Hour, d.Minute, d.Second),
        _ => d.Date
    };

    /// <summary>
    /// Millisecond, microsecond and nanosecond units are not known here and raise error 155 in both
    /// DATEDIFF and DATEADD, though SQL Server accepts them.
    /// </summary>
    static string Unit(string u) => u switch
    {
        "year" or "yy" or "yyyy" => "year",
        "quarter" or "qq" or "q" => "quarter",
        "month" or "mm" or "m" => "month",
        "day" or "dd" or "d" or "dayofyear" or "dy" or "y" => "day",
        "week" or "wk" or "ww" => "week",
        "weekday" or "dw" => "weekday",
        "hour" or "hh" => "hour",
        "minute" or "mi" or "n" => "minute",
        "second" or "ss" or "s" => "second",
        _ => throw new SqlError(155, "'" + u + "' is not a recognized datediff option.")
    };

    public static object DateDiff(string unit, object a, object b)
    {
        var x = ToDate(a); var y = ToDate(b);
        if (x == null || y == null) return null;
        DateTime d1 = x.Value, d2 = y.Value;
        return Unit(unit) switch
        {
            "year" => (long)(d2.Year - d1.Year),
            "quarter" => (long)((d2.Year - d1.Year) * 4 + (d2.Month - 1) / 3 - (d1.Month - 1) / 3),
            "month" => (long)((d2.Year - d1.Year) * 12 + d2.Month - d1.Month),
            "week" => (long)((d2.Date.AddDays(-(int)d2.DayOfWeek) - d1.Date.AddDays(-(int)d1.DayOfWeek)).Days / 7),
            "hour" => (long)(Trunc(d2, "hour") - Trunc(d1, "hour")).TotalHours,
            "minute" => (long)(Trunc(d2, "minute") - Trunc(d1, "minute")).TotalMinutes,
            "second" => (long)(Trunc(d2, "second") - Trunc(d1, "second")).TotalSeconds,
            _ => (long)(d2.Date - d1.Date).Days
        };
    }

    public static object DateAdd(string unit, object n, object v)
    {
        var x = ToDate(v);
        if (x == null || n == null || n is DBNull) return null;
        int k = System.Convert.ToInt32(ToNumber(n, true));
        var d = x.Value;
        d = Unit(unit) switch
        {
            "year" => d.AddYears(k), "quarter" => d.AddMonths(3 * k), "month" => d.AddMonths(k), "week" => d.AddDays(7 * k),
            "hour" => d.AddHours(k), "minute" => d.AddMinutes(k), "second" => d.AddSeconds(k), _ => d.AddDays(k)
        };
        return d.ToString(DateFormat, CultureInfo.InvariantCulture);
    }

    /// <summary>The value bound for a client parameter or variable.</summary>
    public static object Bind(object v) => v switch
    {
        null => DBNull.Value,
        DateTime d => d.ToString(DateFormat, CultureInfo.InvariantCulture),
        string s => CanonicalDate(s),
        bool b => b ? 1L : 0L,
        decimal m => m == Math.Truncate(m) && Math.Abs(m) < long.MaxValue ? (object)(long)m : (double)m,
        float f => (double)f,
        int i => (long)i,
        short s16 => (long)s16,
        byte u8 => (long)u8,
        _ => v
    };

    /// <summary>Registers SQL Server's functions and collation on a SQLite connection.</summary>
    public static void Register(SqliteConnection c)
    {
        c.CreateCollation("TSQL", Collate);
        c.CreateCollation("BINARY", Collate);
        c.CreateFunction("tsql_add", (object a, object b) => Add(a, b), true);
        c.CreateFunction("tsql_convert", (string t, object v, object s) => Convert(t, v, s), true);
        c.CreateFunction("datediff", (string u, object a, object b) => DateDiff(u, a, b), true);
        c.CreateFunction("dateadd", (string u, object n, object v) => DateAdd(u, n, v), true);
        c.CreateFunction("year", (object v) => ToDate(v) is DateTime d ? d.Year : (long?)null, true);
        c.CreateFunction("month", (object v) => ToDate(v) is DateTime d ? d.Month : (long?)null, true);
        c.CreateFunction("tsql_coerce", (object v, string kind) => Coerce(v, kind), true);
        c.CreateFunction("tsql_cmp", (object a, string op, object b) => Compare(a, op, b), true);
        c.CreateFunction("parsename", (string n, long part) => n?.Split('.') is string[] p && p.Length <= 4 && part >= 1 && part <= p.Length ? p[p.Length - part] : null, true);
    }

    static readonly System.Text.Encoding Gbk = System.Text.CodePagesEncodingProvider.Instance.GetEncoding(936);

    /// <summary>Chinese_PRC_CI_AS order: trailing spaces ignored, case-insensitive, Chinese characters by their GBK bytes (pinyin order).</summary>
    public static int Collate(string a, string b)
    {
        a = a.TrimEnd(' ').ToUpperInvariant();
        b = b.TrimEnd(' ').ToUpperInvariant();
        int c = Gbk.GetBytes(a).AsSpan().SequenceCompareTo(Gbk.GetBytes(b));
        return c != 0 ? c : string.CompareOrdinal(a, b);
    }

    /// <summary>Comparison of two values without a column: a number with a string converts the string, strings compare case-insensitively.</summary>
    public static object Compare(object a, string op, object b)
    {
        if (a == null || a is DBNull || b == null || b is DBNull) return null;
        int c;
        if (a is string sa && b is string sb) c = Collate(sa, sb);
        else c = System.Convert.ToDouble(ToNumber(a, false)).CompareTo(System.Convert.ToDouble(ToNumber(b, false)));
        bool r = op switch { "=" => c == 0, "<>" or "!=" => c != 0, "<" => c < 0, ">" => c > 0, "<=" => c <= 0, _ => c >= 0 };
        return r ? 1L : 0L;
    }

    /// <summary>A value written into a column takes the column's type, as in SQL Server.</summary>
    public static object Coerce(object v, string kind)
    {
        if (v == null || v is DBNull) return null;
        return kind switch
        {
            "i" => ToNumber(v, true),
            "n" => ToNumber(v, false),
            "d" => ToDate(v).Value.ToString(DateFormat, CultureInfo.InvariantCulture),
            "t" => v is double f ? f.ToString(CultureInfo.InvariantCulture) : v.ToString(),
            _ => v
        };
    }

    /// <summary>The coercion kind of a declared column type.</summary>
    public static string Kind(string declType)
    {
        string t = (declType ?? "").ToLowerInvariant();
        if (t.Contains("char") || t.Contains("text")) return "t";
        if (t.Contains("date") || t.Contains("time")) return "d";
        if (t.Contains("int") || t == "bit") return "i";
        if (t.Contains("dec") || t.Contains("num") || t.Contains("float") || t.Contains("real") || t.Contains("money")) return "n";
        return "";
    }
}
