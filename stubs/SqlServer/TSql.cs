// Stand-in for Microsoft SQL Server (part 1 of 3): T-SQL read into tokens and statements, and
// translated into SQLite's dialect. Unknown constructs are left to SQLite, whose errors are
// answered as SQL Server errors; nothing here returns a made-up result.
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;

namespace SqlServerStandIn;

public enum K { Word, Ident, Str, Num, Param, Op, Raw }

public sealed class Tok
{
    public K Kind;
    public string Text;
    public Tok(K kind, string text) { Kind = kind; Text = text; }
    public bool Is(string word) => (Kind == K.Word) && string.Equals(Text, word, StringComparison.OrdinalIgnoreCase);
    public bool IsOp(string op) => Kind == K.Op && Text == op;
    public override string ToString() => Text;
}

/// <summary>A token, or a parenthesized group of nodes.</summary>
public sealed class Node
{
    public Tok T;
    public List<Node> Kids;
    public bool IsParen => Kids != null;
    public bool Is(string word) => T != null && T.Is(word);
    public bool IsOp(string op) => T != null && T.IsOp(op);
}

public class SqlError : Exception
{
    public int Number;
    public SqlError(int number, string message) : base(message) { Number = number; }
}

public static class Lexer
{
    public static List<Tok> Read(string sql)
    {
        var list = new List<Tok>();
        int i = 0, n = sql.Length;
        while (i < n)
        {
            char c = sql[i];
            if (char.IsWhiteSpace(c)) { i++; continue; }
            if (c == '-' && i + 1 < n && sql[i + 1] == '-') { while (i < n && sql[i] != '\n') i++; continue; }
            if (c == '/' && i + 1 < n && sql[i + 1] == '*')
            {
                int e = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                i = e < 0 ? n : e + 2;
                continue;
            }
            if (c == '\'' || ((c == 'N' || c == 'n') && i + 1 < n && sql[i + 1] == '\''))
            {
                if (c != '\'') i++;
                var sb = new StringBuilder();
                i++;
                while (true)
                {
                    if (i >= n) throw new SqlError(105, "Unclosed quotation mark after the character string '" + sb + "'.");
                    if (sql[i] == '\'')
                    {
                        if (i + 1 < n && sql[i + 1] == '\'') { sb.Append('\''); i += 2; continue; }
                        i++;
                        break;
                    }
                    sb.Append(sql[i++]);
                }
                list.Add(new Tok(K.Str, sb.ToString()));
                continue;
            }
            if (c == '[' || c == '"')
            {
                char close = c == '[' ? ']' : '"';
                var sb = new StringBuilder();
                i++;
                while (i < n)
                {
                    if (sql[i] == close)
                    {
                        if (i + 1 < n && sql[i + 1] == close) { sb.Append(close); i += 2; continue; }
                        break;
                    }
                    sb.Append(sql[i++]);
                }
                i++;
                list.Add(new Tok(K.Ident, sb.ToString()));
                continue;
            }
            if (char.IsDigit(c) || (c == '.' && i + 1 < n && char.IsDigit(sql[i + 1])))
            {
                int s = i;
                while (i < n && (char.IsDigit(sql[i]) || sql[i] == '.')) i++;
                if (i < n && (sql[i] == 'e' || sql[i] == 'E') && i + 1 < n && (char.IsDigit(sql[i + 1]) || sql[i + 1] == '-' || sql[i + 1] == '+'))
                {
                    i += 2;
                    while (i < n && char.IsDigit(sql[i])) i++;
                }
                list.Add(new Tok(K.Num, sql.Substring(s, i - s)));
                continue;
            }
            if (c == '@')
            {
                int s = i;
                i++;
                if (i < n && sql[i] == '@') i++;
                while (i < n && IsWordChar(sql[i])) i++;
                list.Add(new Tok(K.Param, sql.Substring(s, i - s)));
                continue;
            }
            if (IsWordStart(c))
            {
                int s = i;
                while (i < n && IsWordChar(sql[i])) i++;
                list.Add(new Tok(K.Word, sql.Substring(s, i - s)));
                continue;
            }
            if (i + 1 < n)
            {
                string two = sql.Substring(i, 2);
                if (two == "<>" || two == "!=" || two == "<=" || two == ">=" || two == "!<" || two == "!>")
                {
                    list.Add(new Tok(K.Op, two));
                    i += 2;
                    continue;
                }
            }
            list.Add(new Tok(K.Op, c.ToString()));
            i++;
        }
        return list;
    }

    static bool IsWordStart(char c) => char.IsLetter(c) || c == '_' || c == '#' || c > 127;
    static bool IsWordChar(char c) => char.IsLetterOrDigit(c) || c == '_' || c == '#' || c == '$' || c > 127;

    public static List<Node> Tree(List<Tok> toks)
    {
        int i = 0;
        var r = Group(toks, ref i);
        if (i < toks.Count) throw new SqlError(102, "Incorrect syntax near ')'.");
        return r;
    }

    static List<Node> Group(List<Tok> toks, ref int i)
    {
        var list = new List<Node>();
        while (i < toks.Count)
        {
            var t = toks[i];
            if (t.IsOp(")")) return list;
            i++;
            if (t.IsOp("("))
            {
                var kids = Group(toks, ref i);
                if (i >= toks.Count) throw new SqlError(102, "Incorrect syntax near '('.");
                i++;
                list.Add(new Node { Kids = kids });
            }
            else list.Add(new Node { T = t });
        }
        return list;
    }

    public static string Text(IEnumerable<Tok> toks) => string.Join(" ", toks.Select(t => t.Kind == K.Str ? "'" + t.Text.Replace("'", "''") + "'" : t.Kind == K.Ident ? "[" + t.Text + "]" : t.Text));
}

// ---------------------------------------------------------------- statements

public abstract class Stmt { }
public sealed class Simple : Stmt { public List<Tok> Toks; }
public sealed class Block : Stmt { public List<Stmt> Body = new(); }
public sealed class IfStmt : Stmt { public List<Tok> Cond; public Stmt Then; public Stmt Else; }

public sealed class Parser
{
    static readonly HashSet<string> Starts = new(StringComparer.OrdinalIgnoreCase)
    {
        "SELECT", "INSERT", "UPDATE", "DELETE", "DECLARE", "SET", "IF", "ELSE", "BEGIN", "END", "RETURN", "TRUNCATE",
        "CREATE", "ALTER", "DROP", "USE", "BACKUP", "EXEC", "EXECUTE", "WHILE", "PRINT", "GO"
    };

    readonly List<Tok> _t;
    int _i;

    public Parser(List<Tok> toks) { _t = toks; }

    public List<Stmt> All()
    {
        var list = new List<Stmt>();
        while (true)
        {
            Skip();
            if (_i >= _t.Count) return list;
            if (_t[_i].Is("END") || _t[_i].Is("ELSE")) throw new SqlError(156, "Incorrect syntax near the keyword '" + _t[_i].Text.ToUpperInvariant() + "'.");
            list.Add(One());
        }
    }

    void Skip() { while (_i < _t.Count && _t[_i].IsOp(";")) _i++; }

    Stmt One()
    {
        Skip();
        if (_i >= _t.Count) throw new SqlError(102, "Incorrect syntax near the end of the batch.");
        var t = _t[_i];
        if (t.Is("BEGIN") && !(_i + 1 < _t.Count && (_t[_i + 1].Is("TRAN") || _t[_i + 1].Is("TRANSACTION"))))
        {
            _i++;
            var b = new Block();
            while (true)
            {
                Skip();
                if (_i >= _t.Count) throw new SqlError(102, "Incorrect syntax near the end of the batch: BEGIN without END.");
                if (_t[_i].Is("END")) { _i++; return b; }
                b.Body.Add(One());
            }
        }
        if (t.Is("IF"))
        {
            _i++;
            var s = new IfStmt { Cond = Take(null) };
            s.Then = One();
            int save = _i;
            Skip();
            if (_i < _t.Count && _t[_i].Is("ELSE")) { _i++; s.Else = One(); }
            else _i = save;
            return s;
        }
        if (t.Is("CREATE") && _i + 1 < _t.Count && (_t[_i + 1].Is("FUNCTION") || _t[_i + 1].Is("PROCEDURE") || _t[_i + 1].Is("PROC")))
        {
            int start = _i, depth = 0;
            bool begun = false;
            for (; _i < _t.Count; _i++)
            {
                if (_t[_i].Is("BEGIN") || _t[_i].Is("CASE")) { depth++; begun = true; }
                else if (_t[_i].Is("END")) { depth--; if (begun && depth == 0) { _i++; break; } }
            }
            return new Simple { Toks = _t.GetRange(start, _i - start) };
        }
        var first = _t[_i];
        _i++;
        var rest = Take(first);
        rest.Insert(0, first);
        return new Simple { Toks = rest };
    }

    /// <summary>Tokens up to the next statement start at depth 0 (first = the statement's keyword, or null for an IF condition).</summary>
    List<Tok> Take(Tok first)
    {
        var r = new List<Tok>();
        int depth = 0, caseDepth = 0;
        bool sawSet = false, sawSelect = false;
        string kind = first == null ? "" : first.Text.ToUpperInvariant();
        for (; _i < _t.Count; _i++)
        {
            var t = _t[_i];
            if (t.IsOp("(")) depth++;
            else if (t.IsOp(")")) depth--;
            else if (depth == 0 && t.Is("CASE")) caseDepth++;
            else if (depth == 0 && caseDepth > 0 && t.Is("END")) caseDepth--;
            else if (depth == 0 && caseDepth == 0)
            {
                if (t.IsOp(";")) break;
                if (t.Kind == K.Word && Starts.Contains(t.Text))
                {
                    string w = t.Text.ToUpperInvariant();
                    var prev = r.Count > 0 ? r[^1] : first;
                    bool belongs = false;
                    if (w == "SELECT" && prev != null && (prev.Is("UNION") || prev.Is("ALL") || prev.Is("EXCEPT") || prev.Is("INTERSECT") || prev.Is("AS"))) belongs = true;
                    if (w == "SELECT" && (kind == "INSERT" || kind == "CREATE") && !sawSelect && !r.Any(x => x.Is("VALUES"))) { belongs = true; sawSelect = true; }
                    if (w == "SET" && kind == "UPDATE" && !sawSet) { belongs = true; sawSet = true; }
                    if (w == "SET" && kind == "ALTER") belongs = true;
                    if (!belongs) break;
                }
            }
            r.Add(t);
        }
        return r;
    }
}

// ---------------------------------------------------------------- translation to SQLite

public sealed class Translator
{
    static readonly HashSet<string> Keywords = new(StringComparer.OrdinalIgnoreCase)
    {
        "SELECT", "FROM", "WHERE", "AND", "OR", "NOT", "ON", "AS", "SET", "VALUES", "THEN", "ELSE", "WHEN", "END", "IN", "LIKE", "IS",
        "BETWEEN", "GROUP", "ORDER", "BY", "HAVING", "UNION", "ALL", "DISTINCT", "TOP", "RETURN", "JOIN", "INNER", "LEFT", "RIGHT",
        "OUTER", "FULL", "CROSS", "DESC", "ASC", "INTO", "UPDATE", "DELETE", "INSERT", "IF", "EXISTS", "WITH", "LIMIT", "PIVOT", "FOR",
        "OVER", "PARTITION", "ESCAPE", "EXCEPT", "INTERSECT", "CREATE", "VIEW", "TABLE", "DROP", "DEFAULT", "PRIMARY", "KEY", "COLLATE"
    };

    public string Translate(IEnumerable<Tok> toks) => Level(Lexer.Tree(toks.ToList()));

    public string Level(List<Node> items)
    {
        items = Pivot(items);
        string limit = null;
        int sel = items.FindIndex(x => x.Is("SELECT"));
        if (sel >= 0)
        {
            int p = sel + 1;
            if (p < items.Count && (items[p].Is("DISTINCT") || items[p].Is("ALL"))) p++;
            if (p + 1 < items.Count && items[p].Is("TOP"))
            {
                limit = items[p + 1].IsParen ? Level(items[p + 1].Kids) : items[p + 1].T.Text;
                items = new List<Node>(items);
                items.RemoveRange(p, 2);
            }
        }
        if (sel >= 0) items = AliasQualified(items, sel);
        int forXml = items.FindIndex(x => x.Is("FOR"));
        if (forXml >= 0 && forXml + 1 < items.Count && items[forXml + 1].Is("XML") && sel >= 0)
        {
            int from = items.FindIndex(sel, x => x.Is("FROM"));
            if (from < 0 || from > forXml) from = forXml;
            // Every FOR XML query becomes a plain group_concat of the select list with an empty
            // separator, whatever its mode. SQL Server builds XML instead, adding element tags
            // unless the columns are unnamed under PATH(''), and escapes characters such as & and
            // <.
            return "SELECT group_concat(" + Flat(items.GetRange(sel + 1, from - sel - 1)) + ", '') " + Flat(items.GetRange(from, forXml - from));
        }
        var s = Flat(items);
        return limit == null ? s : s + " LIMIT " + limit;
    }

    /// <summary>Select-list items t.col get their column name as alias: ORDER BY col binds to the select list first, as in SQL Server.</summary>
    static List<Node> AliasQualified(List<Node> items, int sel)
    {
        int from = items.FindIndex(sel, x => x.Is("FROM"));
        if (from < 0) return items;
        var r = new List<Node>(items);
        for (int i = from - 1; i > sel; i--)
        {
            bool start = r[i - 1].IsOp(",") || i - 1 == sel || r[i - 1].Is("DISTINCT");
            bool end = i + 3 > from - 1 || r[i + 3].IsOp(",");
            if (i + 2 < from && start && end && Name(r[i]) && r[i + 1].IsOp(".") && Name(r[i + 2]))
            {
                r.Insert(i + 3, new Node { T = new Tok(K.Raw, "AS \"" + r[i + 2].T.Text + "\"") });
            }
        }
        return r;
    }

    static bool Name(Node n) => !n.IsParen && (n.T.Kind == K.Ident || n.T.Kind == K.Word && !Keywords.Contains(n.T.Text));

    static readonly HashSet<string> Comparisons = new() { "=", "<>", "!=", "<", ">", "<=", ">=" };

    string Flat(List<Node> items)
    {
        // chunks, and whether each is a lone variable or literal: comparing two of them converts as SQL Server does (no column gives the affinity)
        var parts = new List<(string Text, bool Value)>();
        int i = 0;
        while (i < items.Count)
        {
            if (StartsPrimary(items, i))
            {
                int start = i;
                string text = Additive(items, ref i);
                bool value = i == start + 1 && !items[start].IsParen && (items[start].T.Kind == K.Param || items[start].T.Kind == K.Str || items[start].T.Kind == K.Num);
                if (value && parts.Count >= 2 && parts[^2].Value && Comparisons.Contains(parts[^1].Text))
                {
                    text = "tsql_cmp(" + parts[^2].Text + ", '" + parts[^1].Text + "', " + text + ")";
                    parts.RemoveRange(parts.Count - 2, 2);
                    value = false;
                }
                parts.Add((text, value));
            }
            else parts.Add((Emit(items[i++]), false));
        }
        return string.Join(" ", parts.Select(p => p.Text));
    }

    string Emit(Node n)
    {
        if (n.IsParen) return "(" + Level(n.Kids) + ")";
        return Token(n.T);
    }

    static string Token(Tok t) => t.Kind switch
    {
        K.Str => Literal(t.Text),
        K.Ident => "\"" + t.Text.Replace("\"", "\"\"") + "\"",
        K.Param => Param(t.Text),
        _ => t.Text
    };

    public static string Literal(string s) => "'" + Values.CanonicalDate(s).Replace("'", "''") + "'";

    static string Param(string p) => p.ToLowerInvariant() switch
    {
        "@@identity" => "last_insert_rowid()",
        "@@rowcount" => "changes()",
        "@@trancount" => "0",
        "@@error" => "0",
        "@@version" => "'SQL Server stand-in on SQLite'",
        _ => p.ToLowerInvariant()
    };

    bool StartsPrimary(List<Node> items, int i)
    {
        var n = items[i];
        if (n.IsParen) return true;
        var t = n.T;
        switch (t.Kind)
        {
            case K.Str: case K.Num: case K.Param: case K.Ident: case K.Raw: return true;
            case K.Word: return !Keywords.Contains(t.Text) || t.Is("CASE") || t.Is("LEFT") && i + 1 < items.Count && items[i + 1].IsParen && !(i + 2 < items.Count && items[i + 2].Is("JOIN"));
            case K.Op:
                if (t.Text != "-" && t.Text != "+" && t.Text != "~") return false;
                if (i == 0) return true;
                var p = items[i - 1];
                return !p.IsParen && (p.T.Kind == K.Op && p.T.Text != ")" || p.T.Kind == K.Word && Keywords.Contains(p.T.Text));
        }
        return false;
    }

    string Additive(List<Node> items, ref int i)
    {
        string acc = Term(items, ref i);
        while (i + 1 < items.Count && (items[i].IsOp("+") || items[i].IsOp("-")))
        {
            string op = items[i].T.Text;
            i++;
            string right = Term(items, ref i);
            acc = op == "+" ? "tsql_add(" + acc + ", " + right + ")" : acc + " - " + right;
        }
        return acc;
    }

    string Term(List<Node> items, ref int i)
    {
        string acc = Unary(items, ref i);
        while (i + 1 < items.Count && (items[i].IsOp("*") || items[i].IsOp("/") || items[i].IsOp("%")))
        {
            string op = items[i].T.Text;
            i++;
            acc = acc + " " + op + " " + Unary(items, ref i);
        }
        return acc;
    }

    string Unary(List<Node> items, ref int i)
    {
        if (i < items.Count && !items[i].IsParen && items[i].T.Kind == K.Op && (items[i].T.Text == "-" || items[i].T.Text == "+" || items[i].T.Text == "~"))
        {
            string op = items[i].T.Text;
            i++;
            return op + Unary(items, ref i);
        }
        return Primary(items, ref i);
    }

    string Primary(List<Node> items, ref int i)
    {
        if (i >= items.Count) throw new SqlError(102, "Incorrect syntax near the end of an expression.");
        var n = items[i];
        if (n.IsParen) { i++; return "(" + Level(n.Kids) + ")"; }
        var t = n.T;
        if (t.Is("CASE"))
        {
            int depth = 0, s = i + 1;
            for (i = s; i < items.Count; i++)
            {
                if (items[i].Is("CASE")) depth++;
                else if (items[i].Is("END")) { if (depth == 0) break; depth--; }
            }
            var inner = items.GetRange(s, i - s);
            i++;
            return "CASE " + Flat(inner) + " END";
        }
        if (t.Kind != K.Word && t.Kind != K.Ident) { i++; return Token(t); }
        // a name: [db.][schema.]name[.column] or a function call
        var parts = new List<Tok> { t };
        i++;
        while (i + 1 < items.Count && items[i].IsOp("."))
        {
            var next = items[i + 1];
            if (next.IsOp(".")) { parts.Add(null); i++; continue; }
            if (next.IsParen || !(next.T.Kind == K.Word || next.T.Kind == K.Ident || next.IsOp("*"))) break;
            parts.Add(next.T);
            i += 2;
        }
        parts.RemoveAll(p => p == null);
        if (parts.Count >= 2 && parts[0].Kind != K.Raw)
        {
            // drop the database and dbo prefixes of object names
            int dbo = parts.FindIndex(p => p.Text.Equals("dbo", StringComparison.OrdinalIgnoreCase));
            if (dbo >= 0 && dbo < parts.Count - 1) parts.RemoveRange(0, dbo + 1);
            if (parts.Count == 2 && parts[0].Text.Equals("sys", StringComparison.OrdinalIgnoreCase)) parts = new List<Tok> { new Tok(K.Word, "sys_" + parts[1].Text) };
        }
        if (i < items.Count && items[i].IsParen && parts.Count == 1 && parts[0].Kind == K.Word)
        {
            var args = items[i].Kids;
            i++;
            return Call(parts[0].Text, args);
        }
        return string.Join(".", parts.Select(p => p.IsOp("*") ? "*" : Token(p)));
    }

    public static List<List<Node>> Args(List<Node> kids)
    {
        var r = new List<List<Node>> { new() };
        foreach (var k in kids)
        {
            if (k.IsOp(",")) r.Add(new List<Node>());
            else r[^1].Add(k);
        }
        if (r.Count == 1 && r[0].Count == 0) r.Clear();
        return r;
    }

    string Call(string name, List<Node> kids)
    {
        var args = Args(kids);
        string Arg(int k) => Level(args[k]);
        string all = string.Join(", ", args.Select(Level));
        switch (name.ToLowerInvariant())
        {
            case "getdate":
            case "current_timestamp":
                // GETDATE gives local time as text here, while SQL Server returns a datetime
                // value.
                return "strftime('%Y-%m-%d %H:%M:%f','now','localtime')";
            case "datediff":
            case "dateadd":
                return name.ToLowerInvariant() + "('" + args[0][0].T.Text.ToLowerInvariant() + "', " + string.Join(", ", args.Skip(1).Select(Level)) + ")";
            case "convert":
                return "tsql_convert('" + Lexer.Text(Toks(args[0])).Replace("'", "''") + "', " + Arg(1) + (args.Count > 2 ? ", " + Arg(2) : ", NULL") + ")";
            case "cast":
                {
                    int a = kids.FindLastIndex(x => x.Is("AS"));
                    return "tsql_convert('" + Lexer.Text(Toks(kids.GetRange(a + 1, kids.Count - a - 1))).Replace("'", "''") + "', " + Level(kids.GetRange(0, a)) + ", NULL)";
                }
            case "scope_identity":
                return "last_insert_rowid()";
            case "object_name":
                return "(SELECT name FROM sqlite_master WHERE rowid=(" + Arg(0) + "))";
            case "count":
            case "sum":
            case "avg":
            case "max":
            case "min":
            case "row_number":
            case "exists":
                return name + "(" + Level(kids) + ")";
            default:
                return name + "(" + all + ")";
        }
    }

    public static List<Tok> Toks(List<Node> nodes)
    {
        var r = new List<Tok>();
        foreach (var n in nodes)
        {
            if (n.IsParen) { r.Add(new Tok(K.Op, "(")); r.AddRange(Toks(n.Kids)); r.Add(new Tok(K.Op, ")")); }
            else r.Add(n.T);
        }
        return r;
    }

    /// <summary>FROM (derived) [AS] a PIVOT (agg(col) FOR pcol IN (v1, v2...)) [AS] b → conditional aggregation grouped by the other columns.</summary>
    List<Node> Pivot(List<Node> items)
    {
        int p = items.FindIndex(x => x.Is("PIVOT"));
        if (p < 0 || p + 1 >= items.Count || !items[p + 1].IsParen) return items;
        int src = p - 1;
        if (src >= 0 && !items[src].IsParen) src--;
        if (src >= 0 && items[src].Is("AS")) src--;
        // Only a parenthesized derived table is accepted as the PIVOT source; SQL Server also
        // pivots a table or view named directly, which raises error 102 here.
        if (src < 0 || !items[src].IsParen) throw new SqlError(102, "Incorrect syntax near 'PIVOT'.");
        var spec = items[p + 1].Kids;
        string agg = spec[0].T.Text;
        string aggCol = Level(spec[1].Kids);
        string pcol = Token(spec[3].T);
        var values = Args(spec[5].Kids).Select(v => v[0].T.Text).ToList();
        var sub = items[src].Kids;
        int sel = sub.FindIndex(x => x.Is("SELECT")), from = sub.FindIndex(x => x.Is("FROM"));
        var cols = Args(sub.GetRange(sel + 1, from - sel - 1)).Select(c => c[^1].T.Text).ToList();
        var others = cols.Where(c => !c.Equals(spec[1].Kids[0].T.Text, StringComparison.OrdinalIgnoreCase) && !c.Equals(spec[3].T.Text, StringComparison.OrdinalIgnoreCase))
            .Select(c => "\"" + c + "\"").ToList();
        var sb = new StringBuilder("(SELECT " + string.Join(", ", others));
        foreach (var v in values)
        {
            sb.Append(", " + agg + "(CASE WHEN " + pcol + " = " + Literal(v) + " THEN " + aggCol + " END) AS \"" + v + "\"");
        }
        sb.Append(" FROM (" + Level(sub) + ") GROUP BY " + string.Join(", ", others) + ")");
        int after = p + 2;
        if (after < items.Count && items[after].Is("AS")) after++;
        var r = items.GetRange(0, src);
        r.Add(new Node { T = new Tok(K.Raw, sb.ToString()) });
        r.AddRange(items.GetRange(after, items.Count - after));
        return r;
    }
}
