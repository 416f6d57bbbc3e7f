// Stand-in for Microsoft SQL Server (part 3 of 3): runs T-SQL batches on one SQLite file per database:
// variables, IF/ELSE, BEGIN/END, RETURN, USE, CREATE/DROP DATABASE, BACKUP, DDL and DML.
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServerStandIn;

public sealed class Column { public string Name; public char Type; }
public sealed class ResultSet { public List<Column> Columns = new(); public List<object[]> Rows = new(); }

public interface IOutput
{
    void Result(ResultSet r);
    void Count(long rows);
}

sealed class ReturnSignal : Exception { }

public sealed class Engine : IDisposable
{
    public static string DataDir;
    public string Database = "master";
    public string BulkTable;
    public List<string> BulkColumns;
    SqliteConnection _conn;
    bool _fmtOnly;
    Dictionary<string, object> _vars;
    IOutput _out;
    readonly Translator _tr = new();
    readonly Dictionary<string, List<(string Name, string Type, bool Pk, bool Now)>> _tables = new(StringComparer.OrdinalIgnoreCase);

    static string PathOf(string db)
    {
        if (db == "" || db.IndexOfAny(new[] { '/', '\\', '\0' }) >= 0 || db.StartsWith(".")) throw new SqlError(911, "Database '" + db + "' does not exist. Make sure that the name is entered correctly.");
        return Path.Combine(DataDir, db.ToLowerInvariant() + ".db");
    }

    public static bool Exists(string db) => db.Equals("master", StringComparison.OrdinalIgnoreCase) || File.Exists(PathOf(db));

    SqliteConnection Conn
    {
        get
        {
            if (_conn == null)
            {
                if (!Exists(Database)) throw new SqlError(911, "Database '" + Database + "' does not exist. Make sure that the name is entered correctly.");
                _conn = new SqliteConnection("Data Source=" + PathOf(Database) + ";Default Timeout=30");
                _conn.Open();
                Values.Register(_conn);
                Run("PRAGMA journal_mode=WAL;"
                    + "CREATE TEMP VIEW IF NOT EXISTS sysobjects AS SELECT rowid AS id, name, CASE type WHEN 'table' THEN 'U' WHEN 'view' THEN 'V' ELSE 'X' END AS type, CASE type WHEN 'table' THEN 'U' WHEN 'view' THEN 'V' ELSE 'X' END AS xtype FROM main.sqlite_master WHERE name NOT LIKE 'sqlite%' AND name NOT LIKE '__tsql%';"
                    + "CREATE TEMP VIEW IF NOT EXISTS sys_columns AS SELECT m.rowid AS object_id, p.name AS name, p.cid + 1 AS column_id FROM main.sqlite_master m, pragma_table_info(m.name) p WHERE m.type IN ('table','view') AND m.name NOT LIKE 'sqlite%' AND m.name NOT LIKE '__tsql%';"
                    + "CREATE TABLE IF NOT EXISTS __tsql_functions(name TEXT PRIMARY KEY COLLATE NOCASE, params TEXT, body TEXT);");
                using var cmd = new SqliteCommand("SELECT name, params, body FROM __tsql_functions", _conn);
                using var r = cmd.ExecuteReader();
                while (r.Read()) RegisterFunction(r.GetString(0), r.GetString(1), r.GetString(2));
            }
            return _conn;
        }
    }

    void Reopen()
    {
        _conn?.Dispose();
        _conn = null;
        _tables.Clear();
    }

    public void Dispose() => Reopen();

    /// <summary>Runs a batch; parameters (of sp_executesql) are the batch's first variables.</summary>
    public void Execute(string sql, Dictionary<string, object> parameters, IOutput output)
    {
        _vars = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        foreach (var p in parameters) _vars[p.Key.StartsWith("@") ? p.Key : "@" + p.Key] = Values.Bind(p.Value);
        _out = output;
        try
        {
            foreach (var s in new Parser(Lexer.Read(sql)).All()) Exec(s);
        }
        catch (ReturnSignal) { }
        catch (SqliteException e) { throw Map(e); }
        finally { Reopen(); } // a dropped and re-created database is never seen through an old connection
    }

    static SqlError Map(SqliteException e)
    {
        string m = e.Message.Replace("SQLite Error " + e.SqliteErrorCode + ": ", "").Trim('\'', ' ', '.');
        Match x;
        if ((x = Regex.Match(m, @"no such table: (?:main\.)?(.+)")).Success) return new SqlError(208, "Invalid object name '" + x.Groups[1].Value + "'.");
        if ((x = Regex.Match(m, @"no such column: (.+)")).Success) return new SqlError(207, "Invalid column name '" + x.Groups[1].Value + "'.");
        if ((x = Regex.Match(m, @"(?:table|view) ""?(.+?)""? already exists")).Success) return new SqlError(2714, "There is already an object named '" + x.Groups[1].Value + "' in the database.");
        if ((x = Regex.Match(m, @"UNIQUE constraint failed: (.+)")).Success) return new SqlError(2627, "Violation of PRIMARY KEY constraint. Cannot insert duplicate key (" + x.Groups[1].Value + ").");
        if ((x = Regex.Match(m, @"NOT NULL constraint failed: (\w+)\.(\w+)")).Success) return new SqlError(515, "Cannot insert the value NULL into column '" + x.Groups[2].Value + "', table '" + x.Groups[1].Value + "'; column does not allow nulls. INSERT fails.");
        if ((x = Regex.Match(m, @"near ""(.+?)"": syntax error")).Success) return new SqlError(102, "Incorrect syntax near '" + x.Groups[1].Value + "'.");
        if ((x = Regex.Match(m, @"no such function: (\w+)")).Success) return new SqlError(195, "'" + x.Groups[1].Value + "' is not a recognized built-in function name.");
        if ((x = Regex.Match(m, @"following parameters: (@\w+)")).Success) return new SqlError(137, "Must declare the scalar variable \"" + x.Groups[1].Value + "\".");
        if (m.Contains("incomplete input")) return new SqlError(102, "Incorrect syntax near the end of the batch.");
        return new SqlError(50000, m);
    }

    // ------------------------------------------------------------ statements

    void Exec(Stmt s)
    {
        switch (s)
        {
            case Block b:
                foreach (var x in b.Body) Exec(x);
                break;
            case IfStmt i:
                if (Convert.ToInt64(Scalar("SELECT CASE WHEN " + _tr.Translate(i.Cond) + " THEN 1 ELSE 0 END")) == 1) Exec(i.Then);
                else if (i.Else != null) Exec(i.Else);
                break;
            case Simple x:
                Statement(x.Toks);
                break;
        }
    }

    static string Name(List<Tok> t, int from) => t.Skip(from).Where(x => x.Kind == K.Word || x.Kind == K.Ident).LastOrDefault(x => !x.Is("dbo"))?.Text;

    void Statement(List<Tok> t)
    {
        string w = t[0].Text.ToUpperInvariant();
        string second = t.Count > 1 ? t[1].Text.ToUpperInvariant() : "";
        switch (w)
        {
            case "SELECT":
                if (t.Count > 2 && t[1].Kind == K.Param && t[2].IsOp("=")) AssignSelect(t);
                else _out.Result(Query(_tr.Translate(t), _fmtOnly));
                return;
            case "INSERT":
                if (second == "BULK")
                {
                    var tree = Lexer.Tree(t);
                    int p = tree.FindIndex(n => n.IsParen);
                    BulkTable = Name(t.Take(t.FindIndex(x => x.IsOp("("))).ToList(), 2);
                    BulkColumns = Translator.Args(tree[p].Kids).Select(a => a[0].T.Text).ToList();
                    return;
                }
                _out.Count(NonQuery(Insert(t)));
                return;
            case "UPDATE":
                _out.Count(NonQuery(Update(t)));
                return;
            case "DELETE":
                if (second != "FROM") t.Insert(1, new Tok(K.Word, "FROM"));
                _out.Count(NonQuery(_tr.Translate(t)));
                return;
            case "DECLARE":
                Declare(t);
                return;
            case "SET":
                if (t.Count > 2 && t[1].Kind == K.Param && t[2].IsOp("=")) _vars[t[1].Text] = Scalar("SELECT " + _tr.Translate(t.Skip(3)));
                else if (second == "FMTONLY") _fmtOnly = t.Count > 2 && t[2].Is("ON");
                return;
            case "RETURN":
                throw new ReturnSignal();
            case "USE":
                {
                    string db = Name(t, 1);
                    if (!Exists(db)) throw new SqlError(911, "Database '" + db + "' does not exist. Make sure that the name is entered correctly.");
                    Database = db;
                    Reopen();
                    return;
                }
            case "TRUNCATE":
                {
                    string table = Name(t, 2);
                    NonQuery("DELETE FROM \"" + table + "\"");
                    if (Scalar("SELECT count(*) FROM sqlite_master WHERE name='sqlite_sequence'") is long n && n > 0) NonQuery("DELETE FROM sqlite_sequence WHERE name=" + Translator.Literal(table));
                    return;
                }
            case "CREATE":
                Create(t, second);
                return;
            case "DROP":
                Drop(t, second);
                return;
            case "ALTER":
                if (second == "DATABASE") return;
                throw new SqlError(102, "Incorrect syntax near 'ALTER'.");
            case "BACKUP":
                {
                    string db = Name(t.TakeWhile(x => !x.Is("TO")).ToList(), 2);
                    string disk = t.Last(x => x.Kind == K.Str).Text;
                    if (!Exists(db)) throw new SqlError(911, "Database '" + db + "' does not exist. Make sure that the name is entered correctly.");
                    File.Delete(disk);
                    using var c = new SqliteConnection("Data Source=" + PathOf(db));
                    c.Open();
                    Values.Register(c);
                    using var cmd = new SqliteCommand("VACUUM INTO " + Translator.Literal(disk), c);
                    cmd.ExecuteNonQuery();
                    return;
                }
            case "EXEC":
            case "EXECUTE":
                Procedure(t);
                return;
            case "PRINT":
            case "GO":
                return;
        }
        throw new SqlError(102, "Incorrect syntax near '" + t[0].Text + "'.");
    }

    void Procedure(List<Tok> t)
    {
        string proc = t.Skip(1).TakeWhile(x => x.Kind != K.Str && x.Kind != K.Param && !x.IsOp("(")).LastOrDefault(x => x.Kind == K.Word || x.Kind == K.Ident)?.Text ?? "";
        switch (proc.ToLowerInvariant())
        {
            case "sp_delete_database_backuphistory":
                return; // no backup history is kept
            case "sp_tablecollations_100":
                {
                    string table = Regex.Replace(t.Last(x => x.Kind == K.Str).Text, @".*\.", "").Trim('[', ']');
                    var rs = new ResultSet();
                    foreach (var (n, c) in new[] { ("colid", 'i'), ("name", 't'), ("tds_collation_100", 't'), ("collation_name", 't') }) rs.Columns.Add(new Column { Name = n, Type = c });
                    int id = 1;
                    foreach (var col in Table(table)) rs.Rows.Add(new object[] { (long)id++, col.Name, null, Values.Kind(col.Type) == "t" ? "Chinese_PRC_CI_AS" : null });
                    _out.Result(rs);
                    return;
                }
        }
        throw new SqlError(2812, "Could not find stored procedure '" + proc + "'.");
    }

    void Declare(List<Tok> t)
    {
        var tree = Lexer.Tree(t.Skip(1).ToList());
        foreach (var d in Translator.Args(tree))
        {
            string name = d[0].T.Text;
            int eq = d.FindIndex(n => n.IsOp("="));
            _vars[name] = eq < 0 ? null : Scalar("SELECT " + _tr.Level(d.Skip(eq + 1).ToList()));
        }
    }

    void AssignSelect(List<Tok> t)
    {
        var tree = Lexer.Tree(t);
        int from = tree.FindIndex(n => n.Is("FROM"));
        if (from < 0) from = tree.Count;
        var items = Translator.Args(tree.GetRange(1, from - 1));
        string sql = "SELECT " + string.Join(", ", items.Select(a => _tr.Level(a.Skip(2).ToList()))) + " " + _tr.Level(tree.Skip(from).ToList());
        var rs = Query(sql, false);
        foreach (var row in rs.Rows)
        {
            for (int k = 0; k < items.Count; k++) _vars[items[k][0].T.Text] = row[k];
        }
    }

    // ------------------------------------------------------------ DDL

    List<(string Name, string Type, bool Pk, bool Now)> Table(string name)
    {
        if (!_tables.TryGetValue(name, out var cols))
        {
            cols = new();
            using var cmd = new SqliteCommand("SELECT name, type, pk, dflt_value FROM pragma_table_info(@t)", Conn);
            cmd.Parameters.AddWithValue("@t", name);
            using var r = cmd.ExecuteReader();
            while (r.Read()) cols.Add((r.GetString(0), r.GetString(1), r.GetInt64(2) > 0, !r.IsDBNull(3) && r.GetString(3) == "CURRENT_TIMESTAMP"));
            if (cols.Count == 0) throw new SqlError(208, "Invalid object name '" + name + "'.");
            _tables[name] = cols;
        }
        return cols;
    }

    string ColumnDef(List<Node> d)
    {
        string name = d[0].T.Text;
        var sb = new StringBuilder("\"" + name + "\"");
        int i = 1;
        string type = d.Count > 1 && d[1].T != null ? d[1].T.Text : "";
        i = 2;
        if (i < d.Count && d[i].IsParen)
        {
            // nvarchar(max) has no length for SQLite
            if (!d[i].Kids.Any(k => k.Is("MAX"))) type += "(" + string.Join(",", d[i].Kids.Where(k => !k.IsOp(",")).Select(k => k.T.Text)) + ")";
            i++;
        }
        bool identity = d.Any(n => n.Is("IDENTITY"));
        sb.Append(identity ? " INTEGER PRIMARY KEY AUTOINCREMENT" : " " + type);
        for (; i < d.Count; i++)
        {
            if (d[i].Is("NOT") && i + 1 < d.Count && d[i + 1].Is("NULL")) { if (!identity) sb.Append(" NOT NULL"); i++; }
            else if (d[i].Is("PRIMARY") && !identity) sb.Append(" PRIMARY KEY");
            else if (d[i].Is("UNIQUE")) sb.Append(" UNIQUE");
            else if (d[i].Is("DEFAULT") && i + 1 < d.Count)
            {
                i++;
                var expr = new List<Node> { d[i] };
                if (!d[i].IsParen && (d[i].IsOp("-") || d[i].T.Kind == K.Word) && i + 1 < d.Count && (d[i + 1].IsParen || d[i].IsOp("-"))) expr.Add(d[++i]);
                string dflt = Values.Kind(type) == "t" || expr[0].IsParen || expr[0].T.Kind != K.Str ? _tr.Level(expr) : Translator.Literal(expr[0].T.Text);
                // SQLite allows only constant defaults: the current time is filled in by Insert
                sb.Append(dflt.Contains("'now'") ? " DEFAULT CURRENT_TIMESTAMP" : " DEFAULT (" + dflt + ")");
            }
        }
        if (Values.Kind(type) == "t") sb.Append(" COLLATE TSQL");
        return sb.ToString();
    }

    void Create(List<Tok> t, string what)
    {
        switch (what)
        {
            case "DATABASE":
                {
                    string db = Name(t, 2);
                    if (Exists(db)) throw new SqlError(1801, "Database '" + db + "' already exists. Choose a different database name.");
                    using var c = new SqliteConnection("Data Source=" + PathOf(db));
                    c.Open();
                    using var cmd = new SqliteCommand("PRAGMA journal_mode=WAL", c);
                    cmd.ExecuteNonQuery();
                    return;
                }
            case "TABLE":
                {
                    var tree = Lexer.Tree(t);
                    int p = tree.FindIndex(n => n.IsParen);
                    string table = Name(t.Take(t.FindIndex(x => x.IsOp("("))).ToList(), 2);
                    var defs = Translator.Args(tree[p].Kids).Where(d => !(d[0].Is("CONSTRAINT") || d[0].Is("PRIMARY") || d[0].Is("UNIQUE") || d[0].Is("FOREIGN") || d[0].Is("INDEX"))).Select(ColumnDef);
                    NonQuery("CREATE TABLE \"" + table + "\" (" + string.Join(", ", defs) + ")");
                    return;
                }
            case "VIEW":
                {
                    int a = t.FindIndex(x => x.Is("AS"));
                    NonQuery("CREATE VIEW \"" + Name(t.Take(a).ToList(), 2) + "\" AS " + _tr.Translate(t.Skip(a + 1)));
                    return;
                }
            case "FUNCTION":
                {
                    var tree = Lexer.Tree(t);
                    int p = tree.FindIndex(n => n.IsParen);
                    string name = Name(t.Take(t.FindIndex(x => x.IsOp("("))).ToList(), 2);
                    string prms = string.Join(",", Translator.Args(tree[p].Kids).Select(a => a[0].T.Text.ToLowerInvariant()));
                    int ret = t.FindIndex(t.FindIndex(x => x.Is("AS")), x => x.Is("RETURN"));
                    int end = t.FindLastIndex(x => x.Is("END"));
                    if (ret < 0) throw new SqlError(102, "Incorrect syntax near 'FUNCTION': only a RETURN body is supported.");
                    var body = t.Skip(ret + 1).Take((end > ret ? end : t.Count) - ret - 1).ToList();
                    string sql = _tr.Translate(body);
                    if (Convert.ToInt64(Scalar("SELECT count(*) FROM __tsql_functions WHERE name=" + Translator.Literal(name))) > 0) throw new SqlError(2714, "There is already an object named '" + name + "' in the database.");
                    using var cmd = new SqliteCommand("INSERT INTO __tsql_functions(name, params, body) VALUES (@n, @p, @b)", Conn);
                    cmd.Parameters.AddWithValue("@n", name);
                    cmd.Parameters.AddWithValue("@p", prms);
                    cmd.Parameters.AddWithValue("@b", sql);
                    cmd.ExecuteNonQuery();
                    RegisterFunction(name, prms, sql);
                    return;
                }
        }
        throw new SqlError(102, "Incorrect syntax near '" + what + "'.");
    }

    void RegisterFunction(string name, string prms, string body)
    {
        var names = prms.Split(',', StringSplitOptions.RemoveEmptyEntries);
        var conn = _conn;
        conn.CreateFunction(name, (object[] args) =>
        {
            using var cmd = new SqliteCommand("SELECT " + body, conn);
            for (int i = 0; i < names.Length; i++) cmd.Parameters.AddWithValue(names[i], i < args.Length ? args[i] ?? DBNull.Value : DBNull.Value);
            var v = cmd.ExecuteScalar();
            return v is DBNull ? null : v;
        }, false);
    }

    void Drop(List<Tok> t, string what)
    {
        string name = Name(t, 2);
        if (what != "DATABASE") throw new SqlError(102, "Incorrect syntax near '" + what + "'.");
        if (!Exists(name) || name.Equals("master", StringComparison.OrdinalIgnoreCase)) throw new SqlError(3701, "Cannot drop the database '" + name + "', because it does not exist or you do not have permission.");
        if (Database.Equals(name, StringComparison.OrdinalIgnoreCase)) throw new SqlError(3702, "Cannot drop database \"" + name + "\" because it is currently in use.");
        SqliteConnection.ClearAllPools();
        foreach (var suffix in new[] { "", "-wal", "-shm" }) File.Delete(PathOf(name) + suffix);
    }

    // ------------------------------------------------------------ DML with SQL Server's conversions on write

    string Insert(List<Tok> t)
    {
        var tree = Lexer.Tree(t);
        int i = 1;
        if (tree[i].Is("INTO")) i++;
        int nameStart = i;
        while (i < tree.Count && !tree[i].IsParen && !tree[i].Is("VALUES") && !tree[i].Is("SELECT") && !tree[i].Is("DEFAULT")) i++;
        string table = Name(Translator.Toks(tree.GetRange(nameStart, i - nameStart)), 0);
        var cols = Table(table);
        List<string> names = null;
        if (i < tree.Count && tree[i].IsParen && !(tree[i].Kids.Count > 0 && tree[i].Kids[0].Is("SELECT")))
        {
            names = Translator.Args(tree[i].Kids).Select(a => a[^1].T.Text).ToList();
            i++;
        }
        if (i < tree.Count && tree[i].Is("VALUES"))
        {
            var rows = new List<string>();
            for (i++; i < tree.Count; i++)
            {
                if (!tree[i].IsParen) continue;
                var vals = Translator.Args(tree[i].Kids);
                if (names == null)
                {
                    var all = cols.Select(c => c.Name).ToList();
                    names = vals.Count == all.Count - 1 && cols.Any(c => c.Pk) ? cols.Where(c => !c.Pk).Select(c => c.Name).ToList() : all;
                }
                if (vals.Count != names.Count) throw new SqlError(110, "There are fewer columns in the INSERT statement than values specified in the VALUES clause. The number of values in the VALUES clause must match the number of columns specified in the INSERT statement.");
                rows.Add("(" + string.Join(", ", vals.Select((v, k) => Coerce(_tr.Level(v), table, names[k]))) + ")");
            }
            var now = cols.Where(c => c.Now && !names.Contains(c.Name, StringComparer.OrdinalIgnoreCase)).Select(c => c.Name).ToList();
            if (now.Count > 0) rows = rows.Select(r => r.Substring(0, r.Length - 1) + string.Concat(now.Select(n => ", strftime('%Y-%m-%d %H:%M:%f','now','localtime')")) + ")").ToList();
            return "INSERT INTO \"" + table + "\" (" + string.Join(", ", names.Concat(now).Select(n => "\"" + n + "\"")) + ") VALUES " + string.Join(", ", rows);
        }
        return "INSERT INTO \"" + table + "\"" + (names == null ? "" : " (" + string.Join(", ", names.Select(n => "\"" + n + "\"")) + ")") + " " + _tr.Level(tree.Skip(i).ToList());
    }

    string Coerce(string expr, string table, string column)
    {
        var col = Table(table).FirstOrDefault(c => c.Name.Equals(column, StringComparison.OrdinalIgnoreCase));
        if (col.Name == null) throw new SqlError(207, "Invalid column name '" + column + "'.");
        string kind = Values.Kind(col.Type);
        return kind == "" ? expr : "tsql_coerce(" + expr + ", '" + kind + "')";
    }

    string Update(List<Tok> t)
    {
        var tree = Lexer.Tree(t);
        int set = tree.FindIndex(n => n.Is("SET"));
        string table = Name(Translator.Toks(tree.GetRange(1, set - 1)), 0);
        int end = tree.FindIndex(set, n => n.Is("WHERE") || n.Is("FROM"));
        if (end < 0) end = tree.Count;
        var parts = Translator.Args(tree.GetRange(set + 1, end - set - 1)).Select(a =>
        {
            int eq = a.FindIndex(n => n.IsOp("="));
            string column = a[eq - 1].T.Text;
            return "\"" + column + "\" = " + Coerce(_tr.Level(a.Skip(eq + 1).ToList()), table, column);
        });
        return "UPDATE \"" + table + "\" SET " + string.Join(", ", parts) + " " + _tr.Level(tree.Skip(end).ToList());
    }

    // ------------------------------------------------------------ running SQLite

    SqliteCommand Command(string sql)
    {
        var cmd = new SqliteCommand(sql, Conn);
        // variables outside the string literals
        foreach (Match m in Regex.Matches(sql, @"'(?:[^']|'')*'|(?<![@\w])@\w+"))
        {
            if (m.Value[0] == '\'') continue;
            string p = m.Value.ToLowerInvariant();
            if (cmd.Parameters.Contains(p)) continue;
            if (!_vars.TryGetValue(p, out var v)) throw new SqlError(137, "Must declare the scalar variable \"" + m.Value + "\".");
            cmd.Parameters.AddWithValue(p, v ?? DBNull.Value);
        }
        return cmd;
    }

    void Run(string sql)
    {
        using var cmd = new SqliteCommand(sql, _conn);
        cmd.ExecuteNonQuery();
    }

    long NonQuery(string sql)
    {
        using var cmd = Command(sql);
        return cmd.ExecuteNonQuery();
    }

    object Scalar(string sql)
    {
        using var cmd = Command(sql);
        var v = cmd.ExecuteScalar();
        return v is DBNull ? null : v;
    }

    ResultSet Query(string sql, bool metadataOnly)
    {
        var rs = new ResultSet();
        using var cmd = Command(sql);
        using var r = cmd.ExecuteReader();
        var decl = new string[r.FieldCount];
        for (int i = 0; i < r.FieldCount; i++)
        {
            rs.Columns.Add(new Column { Name = r.GetName(i) });
            try { decl[i] = r.GetDataTypeName(i); } catch (Exception) { decl[i] = ""; }
        }
        while (!metadataOnly && r.Read())
        {
            var row = new object[r.FieldCount];
            for (int i = 0; i < row.Length; i++) row[i] = r.IsDBNull(i) ? null : r.GetValue(i);
            rs.Rows.Add(row);
        }
        for (int i = 0; i < rs.Columns.Count; i++) rs.Columns[i].Type = TypeOf(decl[i], rs.Rows.Select(x => x[i]).Where(v => v != null).ToList());
        for (int i = 0; i < rs.Columns.Count; i++)
        {
            if (rs.Columns[i].Type == 'd') foreach (var row in rs.Rows) row[i] = row[i] == null ? null : Values.ToDate(row[i]);
        }
        return rs;
    }

    static char TypeOf(string decl, List<object> vals)
    {
        if (vals.Count == 0 && decl is "INTEGER" or "REAL") return decl == "INTEGER" ? 'i' : 'f';
        string kind = decl is "INTEGER" or "REAL" or "TEXT" or "BLOB" ? "" : Values.Kind(decl);
        if (kind == "d" && vals.All(v => v is string s && (s.Trim() == "" || Values.IsCanonicalDate(s) || Values.CanonicalDate(s) != s))) return 'd';
        if (kind == "t") return 't';
        if (kind == "i" && vals.All(v => v is long)) return vals.All(v => (long)v >= int.MinValue && (long)v <= int.MaxValue) ? 'i' : 'l';
        if (kind == "n" && vals.All(v => v is long || v is double)) return 'f';
        if (vals.Count == 0) return kind == "i" ? 'i' : kind == "n" ? 'f' : kind == "d" ? 'd' : 't';
        if (vals.All(v => v is long)) return vals.All(v => (long)v >= int.MinValue && (long)v <= int.MaxValue) ? 'i' : 'l';
        if (vals.All(v => v is long || v is double)) return 'f';
        if (vals.All(v => v is string s && Values.IsCanonicalDate(s))) return 'd';
        return 't';
    }

    /// <summary>Rows of an insert bulk load, converted to the target columns.</summary>
    public long BulkInsert(List<object[]> rows)
    {
        var cols = BulkColumns;
        string sql = "INSERT INTO \"" + BulkTable + "\" (" + string.Join(", ", cols.Select(c => "\"" + c + "\"")) + ") VALUES (" + string.Join(", ", cols.Select((c, k) => Coerce("@p" + k, BulkTable, c))) + ")";
        using var tx = Conn.BeginTransaction();
        foreach (var row in rows)
        {
            using var cmd = new SqliteCommand(sql, Conn, tx);
            for (int k = 0; k < cols.Count; k++) cmd.Parameters.AddWithValue("@p" + k, Values.Bind(row[k]) ?? DBNull.Value);
            cmd.ExecuteNonQuery();
        }
        tx.Commit();
        BulkTable = null;
        Reopen();
        return rows.Count;
    }
}
