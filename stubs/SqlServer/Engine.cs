// Stand-in for Microsoft SQL Server: runs T-SQL on SQLite. It rewrites only the T-SQL forms the
// project uses and SQLite lacks (SELECT TOP n, GETDATE(), EXEC proc args, N'...', (max)), makes
// text columns case-insensitive as SQL Server's default collation is, keeps CREATE PROCEDURE
// bodies and sends every column with its SQL Server type.
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace SqlServer;

sealed class Column
{
    public string Name;
    public Kind Kind;
}

sealed class StatementResult
{
    public List<Column> Columns;
    public List<object[]> Rows;
    public int Count = -1;
}

sealed class ProcResult
{
    public List<StatementResult> Results = new List<StatementResult>();
    public int Return;
    public Dictionary<string, object> Outputs = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
}

sealed partial class Engine : IDisposable
{
    static readonly Regex Literal = new Regex(@"'(?:[^']|'')*'");
    static readonly Regex CreateProcedure = new Regex(@"^\s*CREATE\s+PROC(?:EDURE)?\s+([\w\[\].]+)(.*?)\bAS\b(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
    static readonly Regex Exec = new Regex(@"^\s*EXEC(?:UTE)?\s+([\w\[\].]+)(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
    static readonly Regex Top = new Regex(@"^(\s*SELECT\s+)TOP\s*\(?\s*(\d+)\s*\)?", RegexOptions.IgnoreCase);
    static readonly Regex TableDefinition = new Regex(@"^\s*(CREATE|ALTER)\s+TABLE\b", RegexOptions.IgnoreCase);
    static readonly Regex TextType = new Regex(@"(?<=\w\s+)(n?varchar|n?char|n?text|uniqueidentifier)\b(\s*\(\s*\d+\s*\))?", RegexOptions.IgnoreCase);

    readonly SqliteConnection connection;
    SqliteTransaction transaction;

    public Engine(string connectionString)
    {
        connection = new SqliteConnection(connectionString);
        connection.Open();
        using var pragma = connection.CreateCommand();
        pragma.CommandText = "PRAGMA busy_timeout = 10000; PRAGMA journal_mode = WAL;";
        pragma.ExecuteNonQuery();
    }

    public void Dispose() => connection.Dispose();

    public void CreateDatabase(string schema)
    {
        Run("CREATE TABLE sys_procedures (name TEXT PRIMARY KEY COLLATE NOCASE, parameters TEXT, body TEXT)", new Dictionary<string, object>());
        Execute(MembershipSchema, new Dictionary<string, object>());
        foreach (string batch in Regex.Split(schema, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
            Execute(batch, new Dictionary<string, object>());
    }

    public void Begin() => transaction = connection.BeginTransaction();

    /// <summary>
    /// With no open transaction, Commit and Rollback do nothing here, whereas SQL Server raises an
    /// error for a COMMIT or ROLLBACK that has no matching BEGIN TRANSACTION.
    /// </summary>
    public void Commit() { transaction?.Commit(); transaction = null; }

    public void Rollback() { transaction?.Rollback(); transaction = null; }

    public List<StatementResult> Execute(string batch, Dictionary<string, object> parameters)
    {
        var results = new List<StatementResult>();
        Match procedure = CreateProcedure.Match(batch);
        if (procedure.Success)
        {
            // Only the parameter names are kept, in order, and their types and default values are
            // dropped, unlike SQL Server, where an omitted argument takes the default that the
            // procedure declares.
            var names = Regex.Matches(procedure.Groups[2].Value, @"@\w+").Select(m => m.Value.ToLowerInvariant());
            string body = Regex.Replace(procedure.Groups[3].Value.Trim(), @"^BEGIN\b(.*)\bEND$", "$1", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            Run("INSERT OR REPLACE INTO sys_procedures VALUES (@name, @parameters, @body)", new Dictionary<string, object>
            {
                ["@name"] = ProcedureName(procedure.Groups[1].Value), ["@parameters"] = string.Join(",", names), ["@body"] = body
            });
            return results;
        }
        foreach (string statement in Split(batch, ';'))
        {
            if (statement.Trim().Length == 0)
                continue;
            Match exec = Exec.Match(statement);
            if (exec.Success)
            {
                var positional = new List<object>();
                var named = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
                foreach (string argument in Split(exec.Groups[2].Value, ',').Where(a => a.Trim().Length > 0))
                {
                    Match pair = Regex.Match(argument, @"^\s*(@\w+)\s*=\s*(.*)$", RegexOptions.Singleline);
                    if (pair.Success)
                        named[pair.Groups[1].Value.ToLowerInvariant()] = Argument(pair.Groups[2].Value, parameters);
                    else
                        positional.Add(Argument(argument, parameters));
                }
                results.AddRange(Call(exec.Groups[1].Value, named, positional).Results);
                continue;
            }
            results.AddRange(Run(Rewrite(statement), parameters));
        }
        return results;
    }

    public ProcResult Call(string name, Dictionary<string, object> named, List<object> positional)
    {
        name = ProcedureName(name);
        if (Builtins.TryGetValue(name, out var builtin))
            return builtin(this, named);
        var definition = Run("SELECT parameters, body FROM sys_procedures WHERE name = @name", new Dictionary<string, object> { ["@name"] = name })[0];
        if (definition.Rows.Count == 0)
            throw new InvalidOperationException("Could not find stored procedure '" + name + "'.");
        string[] names = ((string)definition.Rows[0][0]).Split(',', StringSplitOptions.RemoveEmptyEntries);
        // Positional arguments past the declared parameters are dropped here, while SQL Server
        // rejects such a call as having too many arguments.
        for (int i = 0; i < positional.Count && i < names.Length; i++)
            named[names[i]] = positional[i];
        return new ProcResult { Results = Execute((string)definition.Rows[0][1], named) };
    }

    static string ProcedureName(string name) => Regex.Replace(name.Replace("[", "").Replace("]", ""), @"^dbo\.", "", RegexOptions.IgnoreCase);

    static object Argument(string text, Dictionary<string, object> parameters)
    {
        text = text.Trim();
        if (text.StartsWith('@'))
            return parameters.TryGetValue(text.ToLowerInvariant(), out object value) ? value : null;
        if (text.Equals("NULL", StringComparison.OrdinalIgnoreCase))
            return null;
        if (Regex.IsMatch(text, @"^N?'"))
            return text.Substring(text.IndexOf('\'') + 1, text.Length - text.IndexOf('\'') - 2).Replace("''", "'");
        return long.TryParse(text, out long number) ? number : double.Parse(text, CultureInfo.InvariantCulture);
    }

    // Splits on a separator that stands outside string literals and comments.
    static List<string> Split(string sql, char separator)
    {
        var parts = new List<string>();
        int start = 0;
        bool quoted = false;
        for (int i = 0; i < sql.Length; i++)
        {
            if (!quoted && sql[i] == '-' && i + 1 < sql.Length && sql[i + 1] == '-')
                while (i + 1 < sql.Length && sql[i + 1] != '\n')
                    i++;
            else if (sql[i] == '\'')
                quoted = !quoted;
            else if (sql[i] == separator && !quoted)
            {
                parts.Add(sql.Substring(start, i - start));
                start = i + 1;
            }
        }
        parts.Add(sql.Substring(start));
        return parts;
    }

    static string Rewrite(string sql)
    {
        bool table = TableDefinition.IsMatch(sql);
        string rewritten = "";
        int last = 0;
        foreach (Match literal in Literal.Matches(sql).Append(null))
        {
            string code = sql.Substring(last, (literal?.Index ?? sql.Length) - last);
            code = Regex.Replace(code, @"@\w+", m => m.Value.ToLowerInvariant());
            code = Regex.Replace(code, @"\bGETDATE\s*\(\s*\)", "strftime('%Y-%m-%d %H:%M:%f', 'now', 'localtime')", RegexOptions.IgnoreCase);
            code = Regex.Replace(code, @"\(\s*max\s*\)", "", RegexOptions.IgnoreCase);
            if (table)
                code = TextType.Replace(code, "$0 COLLATE NOCASE");
            if (literal != null)
                code = Regex.Replace(code, @"(?<!\w)N$", "", RegexOptions.IgnoreCase);
            rewritten += code + literal?.Value;
            last = literal == null ? sql.Length : literal.Index + literal.Length;
        }
        // Only a TOP right after the statement's opening SELECT becomes a trailing LIMIT, so a TOP
        // after DISTINCT, in a subquery or after a WITH clause stays unchanged, though SQL Server
        // accepts each of these.
        Match top = Top.Match(rewritten);
        return top.Success ? Top.Replace(rewritten, "$1") + " LIMIT " + top.Groups[2].Value : rewritten;
    }

    internal List<StatementResult> Run(string sql, Dictionary<string, object> parameters)
    {
        using var command = connection.CreateCommand();
        command.Transaction = transaction;
        command.CommandText = sql;
        foreach (var p in parameters)
            if (sql.Contains(p.Key, StringComparison.OrdinalIgnoreCase))
                command.Parameters.AddWithValue(p.Key.ToLowerInvariant(), ToSqlite(p.Value));
        var results = new List<StatementResult>();
        using var reader = command.ExecuteReader();
        do
        {
            if (reader.FieldCount == 0)
                continue;
            var raw = new List<object[]>();
            string[] types = new string[reader.FieldCount];
            while (reader.Read())
            {
                if (raw.Count == 0)
                    for (int i = 0; i < types.Length; i++)
                        types[i] = reader.GetDataTypeName(i);
                var values = new object[reader.FieldCount];
                reader.GetValues(values);
                raw.Add(values);
            }
            var result = new StatementResult { Columns = new List<Column>(), Rows = new List<object[]>() };
            for (int i = 0; i < types.Length; i++)
            {
                string type = types[i];
                if (type == null)
                    try { type = reader.GetDataTypeName(i); } catch (InvalidOperationException) { }
                result.Columns.Add(new Column { Name = reader.GetName(i), Kind = KindOfDeclared(type, raw.Select(r => r[i]).FirstOrDefault(v => v is not DBNull)) });
            }
            foreach (var values in raw)
                result.Rows.Add(values.Select((v, i) => ToKind(result.Columns[i].Kind, v)).ToArray());
            results.Add(result);
        } while (reader.NextResult());
        if (results.Count == 0)
            results.Add(new StatementResult { Count = reader.RecordsAffected });
        return results;
    }

    static Kind KindOfDeclared(string type, object sample)
    {
        type = (type ?? "").ToLowerInvariant();
        if (type is "" or "integer" or "real" or "text" or "blob")
            return sample == null ? Kind.NVarChar : KindOf(sample);
        if (type.Contains("uniqueidentifier")) return Kind.Guid;
        if (type.Contains("date")) return Kind.DateTime;
        if (type.Contains("bigint")) return Kind.BigInt;
        if (type.Contains("bit")) return Kind.Bit;
        if (type.Contains("int")) return Kind.Int;
        if (Regex.IsMatch(type, "float|real|decimal|numeric|money")) return Kind.Float;
        if (Regex.IsMatch(type, "binary|image")) return Kind.VarBinary;
        return Kind.NVarChar;
    }

    public static Kind KindOf(object value) => value switch
    {
        long l => l is >= int.MinValue and <= int.MaxValue ? Kind.Int : Kind.BigInt,
        int or short or byte => Kind.Int,
        bool => Kind.Bit,
        Guid => Kind.Guid,
        DateTime => Kind.DateTime,
        double or float or decimal => Kind.Float,
        byte[] => Kind.VarBinary,
        _ => Kind.NVarChar
    };

    public static object ToKind(Kind kind, object raw)
    {
        if (raw == null || raw is DBNull)
            return null;
        var invariant = CultureInfo.InvariantCulture;
        switch (kind)
        {
            case Kind.Int: return raw is string s ? int.Parse(s, invariant) : Convert.ToInt32(raw, invariant);
            case Kind.BigInt: return Convert.ToInt64(raw, invariant);
            case Kind.Bit: return raw is string b ? b == "1" || b.Equals("true", StringComparison.OrdinalIgnoreCase) : Convert.ToDouble(raw, invariant) != 0;
            case Kind.Guid: return raw is Guid g ? g : raw is byte[] bytes ? new Guid(bytes) : Guid.Parse(raw.ToString());
            case Kind.DateTime: return raw is DateTime d ? d : DateTime.Parse(raw.ToString(), invariant);
            case Kind.Float: return Convert.ToDouble(raw, invariant);
            case Kind.VarBinary: return raw as byte[] ?? System.Text.Encoding.UTF8.GetBytes(raw.ToString());
            default: return raw is bool flag ? (flag ? "1" : "0") : Convert.ToString(raw, invariant);
        }
    }

    static object ToSqlite(object value) => value switch
    {
        null => DBNull.Value,
        Guid g => g.ToString("D"),
        bool b => b ? 1L : 0L,
        DateTime d => d.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture),
        decimal m => (double)m,
        float f => (double)f,
        int or short or byte => Convert.ToInt64(value),
        _ => value
    };
}
