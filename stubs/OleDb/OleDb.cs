// Stand-in for OleDb over the Jet provider (Access .mdb files), which Mono does not have. The tables
// are kept in SQLite (System.Data.SQLite): a database this stand-in made is a SQLite file under the
// .mdb name; an existing Access file is read through Debian's mdbtools (mdb-schema, mdb-tables,
// mdb-export) into a SQLite copy in the temp folder, and changes stay in that copy. The Access SQL
// that the callers send is turned into SQLite SQL (type names, CREATE TABLE without fields,
// SELECT INTO, DELETE *, the Text export of SELECT INTO [Text;...] and the Text import of
// INSERT INTO table SELECT * FROM [Text;...]).
// The namespace is not System.Data.OleDb, which the framework's System.Data holds already.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Data.OleDb.Mdb
{
    public static class OleDbSchemaGuid
    {
        public static readonly Guid Tables = new Guid("c8b52229-5cf3-11ce-ade5-00aa0044773d");
    }

    public class OleDbConnection : IDisposable
    {
        internal SQLiteConnection sqlite;
        public string ConnectionString { get; set; }
        public ConnectionState State { get { return sqlite == null ? ConnectionState.Closed : sqlite.State; } }
        public string DataSource { get { return Jet.DataSource(ConnectionString); } }

        public OleDbConnection() { }
        public OleDbConnection(string connectionString) { ConnectionString = connectionString; }

        public void Open()
        {
            string file = DataSource;
            if (!File.Exists(file)) throw new InvalidOperationException("找不到文件: " + file);
            sqlite = new SQLiteConnection("Data Source=" + Jet.SqlitePath(file) + ";Pooling=False");
            sqlite.Open();
        }

        public void Close()
        {
            if (sqlite != null) { sqlite.Close(); sqlite.Dispose(); sqlite = null; }
        }

        public void Dispose() { Close(); }

        public OleDbCommand CreateCommand() { return new OleDbCommand { Connection = this }; }

        /// <summary>The tables of the database (TABLE_NAME, TABLE_TYPE "TABLE"); restrictions: [2] a table name, [3] a type.</summary>
        public DataTable GetOleDbSchemaTable(Guid schema, object[] restrictions)
        {
            var dt = new DataTable("Tables");
            foreach (string c in new[] { "TABLE_CATALOG", "TABLE_SCHEMA", "TABLE_NAME", "TABLE_TYPE" }) dt.Columns.Add(c);
            using (var cmd = new SQLiteCommand("SELECT name FROM sqlite_master WHERE type='table' AND name NOT LIKE 'sqlite_%' ORDER BY name", sqlite))
            using (var r = cmd.ExecuteReader())
                while (r.Read())
                {
                    string name = r.GetString(0);
                    if (restrictions != null && restrictions.Length > 2 && restrictions[2] != null && !name.Equals(restrictions[2].ToString(), StringComparison.OrdinalIgnoreCase)) continue;
                    if (restrictions != null && restrictions.Length > 3 && restrictions[3] != null && restrictions[3].ToString() != "TABLE") continue;
                    dt.Rows.Add(null, null, name, "TABLE");
                }
            return dt;
        }
    }

    public class OleDbParameterCollection : List<SQLiteParameter>
    {
        public SQLiteParameter AddWithValue(string name, object value) { var p = new SQLiteParameter(name, value); Add(p); return p; }
    }

    public class OleDbCommand : IDisposable
    {
        public string CommandText { get; set; }
        public OleDbConnection Connection { get; set; }
        public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

        public OleDbCommand() { }
        public OleDbCommand(string commandText) { CommandText = commandText; }
        public OleDbCommand(string commandText, OleDbConnection connection) { CommandText = commandText; Connection = connection; }

        internal SQLiteCommand ToSqlite(string sql)
        {
            if (Connection == null || Connection.sqlite == null) throw new InvalidOperationException("连接未打开");
            var cmd = new SQLiteCommand(sql, Connection.sqlite);
            foreach (var p in Parameters) cmd.Parameters.Add(p);
            return cmd;
        }

        public int ExecuteNonQuery()
        {
            if (Jet.TextExport(this)) return -1;
            int rows = Jet.TextImport(this);
            if (rows >= 0) return rows;
            int n = 0;
            foreach (string sql in Jet.ToSqlite(CommandText, Connection))
                using (var cmd = ToSqlite(sql)) n = cmd.ExecuteNonQuery();
            return n;
        }

        public object ExecuteScalar()
        {
            using (var cmd = ToSqlite(Jet.ToSqlite(CommandText, Connection).Last())) return cmd.ExecuteScalar();
        }

        public IDataReader ExecuteReader()
        {
            return ToSqlite(Jet.ToSqlite(CommandText, Connection).Last()).ExecuteReader();
        }

        public void Dispose() { }
    }

    public class OleDbDataAdapter : IDisposable
    {
        public OleDbCommand SelectCommand { get; set; }
        public OleDbDataAdapter() { }
        public OleDbDataAdapter(OleDbCommand selectCommand) { SelectCommand = selectCommand; }
        public OleDbDataAdapter(string selectCommandText, OleDbConnection connection) { SelectCommand = new OleDbCommand(selectCommandText, connection); }

        public int Fill(DataTable dataTable)
        {
            using (var cmd = SelectCommand.ToSqlite(Jet.ToSqlite(SelectCommand.CommandText, SelectCommand.Connection).Last()))
            using (var ad = new SQLiteDataAdapter(cmd)) return ad.Fill(dataTable);
        }

        public int Fill(DataSet dataSet)
        {
            using (var cmd = SelectCommand.ToSqlite(Jet.ToSqlite(SelectCommand.CommandText, SelectCommand.Connection).Last()))
            using (var ad = new SQLiteDataAdapter(cmd)) return ad.Fill(dataSet);
        }

        public void Dispose() { }
    }

    /// <summary>The Jet side: connection strings, Access files through mdbtools, Access SQL to SQLite SQL.</summary>
    public static class Jet
    {
        /// <summary>Placeholder field of a table made by CREATE TABLE without fields (SQLite needs one); dropped with the first field added.</summary>
        const string Stub = "__stub";
        static readonly Dictionary<string, string> copies = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public static string DataSource(string connectionString)
        {
            Match m = Regex.Match(connectionString ?? "", @"Data\s+Source\s*=\s*([^;]+)", RegexOptions.IgnoreCase);
            return m.Success ? m.Groups[1].Value.Trim().Trim('"') : "";
        }

        /// <summary>Makes an empty database under the given name.</summary>
        public static void Create(string file)
        {
            SQLiteConnection.CreateFile(file);
        }

        static bool IsSqlite(string file)
        {
            var head = new byte[16];
            using (var fs = File.OpenRead(file))
            {
                if (fs.Length == 0) return true;        // a new SQLite database is written at its first table
                if (fs.Read(head, 0, 16) < 16) return false;
            }
            return Encoding.ASCII.GetString(head) == "SQLite format 3\0";
        }

        /// <summary>The SQLite file holding the tables of the file: itself, or the copy read from an Access file.</summary>
        public static string SqlitePath(string file)
        {
            if (IsSqlite(file)) return file;
            string copy;
            lock (copies)
            {
                if (copies.TryGetValue(file, out copy) && File.Exists(copy) && File.GetLastWriteTimeUtc(copy) >= File.GetLastWriteTimeUtc(file)) return copy;
                copy = Path.Combine(Path.GetTempPath(), "mdb-" + Guid.NewGuid().ToString("N") + ".sqlite");
                ReadAccess(file, copy);
                copies[file] = copy;
            }
            return copy;
        }

        static string Run(string exe, params string[] args)
        {
            var psi = new ProcessStartInfo(exe, string.Join(" ", args.Select(a => "\"" + a.Replace("\"", "\\\"") + "\"")))
            { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, StandardOutputEncoding = Encoding.UTF8 };
            using (Process p = Process.Start(psi))
            {
                string err = null;
                p.ErrorDataReceived += (s, e) => { if (e.Data != null) err += e.Data + "\n"; };
                p.BeginErrorReadLine();
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                if (p.ExitCode != 0) throw new InvalidOperationException(exe + ": " + err);
                return output;
            }
        }

        /// <summary>Reads an Access file with mdbtools: its schema in the SQLite dialect, then each table as INSERT statements.</summary>
        static void ReadAccess(string mdb, string sqliteFile)
        {
            SQLiteConnection.CreateFile(sqliteFile);
            using (var con = new SQLiteConnection("Data Source=" + sqliteFile + ";Pooling=False"))
            {
                con.Open();
                using (var tr = con.BeginTransaction())
                {
                    foreach (string ddl in Statements(Run("mdb-schema", "--no-relations", "--no-indexes", mdb, "sqlite")))
                        if (ddl.StartsWith("CREATE TABLE", StringComparison.OrdinalIgnoreCase))
                            using (var cmd = new SQLiteCommand(ddl, con, tr)) cmd.ExecuteNonQuery();
                    foreach (string table in Run("mdb-tables", "-1", mdb).Split('\n').Select(t => t.Trim()).Where(t => t != ""))
                        foreach (string ins in Statements(Run("mdb-export", "-I", "sqlite", "-D", "%Y-%m-%d %H:%M:%S", "-T", "%Y-%m-%d %H:%M:%S", mdb, table)))
                            using (var cmd = new SQLiteCommand(ins, con, tr)) cmd.ExecuteNonQuery();
                    tr.Commit();
                }
            }
        }

        /// <summary>The statements of a script: split at ';' ending a line, comments left out.</summary>
        static IEnumerable<string> Statements(string script)
        {
            var sb = new StringBuilder();
            foreach (string line in script.Replace("\r", "").Split('\n'))
            {
                if (sb.Length == 0 && (line.TrimStart().StartsWith("--") || line.Trim() == "")) continue;
                sb.Append(line).Append('\n');
                if (line.TrimEnd().EndsWith(";")) { yield return sb.ToString().Trim(); sb.Clear(); }
            }
            if (sb.ToString().Trim() != "") yield return sb.ToString().Trim();
        }

        static readonly Regex addColumn = new Regex(@"^\s*ALTER\s+TABLE\s+(\[[^\]]+\]|\S+)\s+ADD\s+(COLUMN\s+)?", RegexOptions.IgnoreCase);

        /// <summary>Access SQL to SQLite SQL (one Access statement may give two SQLite statements).</summary>
        public static List<string> ToSqlite(string sql, OleDbConnection con)
        {
            string s = (sql ?? "").Trim().TrimEnd(';');
            var list = new List<string>();
            Match m;
            if ((m = Regex.Match(s, @"^CREATE\s+TABLE\s+(\[[^\]]+\]|[^\s(]+)\s*$", RegexOptions.IgnoreCase)).Success)
                list.Add("CREATE TABLE " + m.Groups[1].Value + " (" + Stub + " INT)");
            else if ((m = Regex.Match(s, @"^SELECT\s+(.+?)\s+INTO\s+(\[[^\]]+\]|\S+)\s+FROM\s+(.+)$", RegexOptions.IgnoreCase | RegexOptions.Singleline)).Success)
                list.Add("CREATE TABLE " + m.Groups[2].Value + " AS SELECT " + m.Groups[1].Value + " FROM " + m.Groups[3].Value);
            else if ((m = addColumn.Match(s)).Success)
            {
                list.Add(m.Value + Types(s.Substring(m.Length)));
                string table = m.Groups[1].Value.Trim('[', ']');
                if (con != null && Columns(con, table).Contains(Stub)) list.Add("ALTER TABLE [" + table + "] DROP COLUMN " + Stub);
            }
            else if (Regex.IsMatch(s, @"^CREATE\s+TABLE", RegexOptions.IgnoreCase))
                list.Add(Types(s));
            else
                list.Add(Regex.Replace(s, @"^DELETE\s+\*\s+FROM", "DELETE FROM", RegexOptions.IgnoreCase));
            return list;
        }

        static List<string> Columns(OleDbConnection con, string table)
        {
            var cols = new List<string>();
            using (var cmd = new SQLiteCommand("PRAGMA table_info([" + table + "])", con.sqlite))
            using (var r = cmd.ExecuteReader()) while (r.Read()) cols.Add(r.GetString(1));
            return cols;
        }

        /// <summary>Access type names to the SQLite names that give the same .NET types.</summary>
        static string Types(string s)
        {
            var map = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
            {
                { "BYTE", "TINYINT" }, { "SHORT", "SMALLINT" }, { "INTEGER", "INT" }, { "LONG", "INT" }, { "COUNTER", "INT" },
                { "AUTOINCREMENT", "INT" }, { "YESNO", "BIT" }, { "OLEOBJECT", "BLOB" }, { "BINARY", "BLOB" }, { "CURRENCY", "MONEY" },
            };
            return Regex.Replace(s, @"(?<=[\s,(])(BYTE|SHORT|INTEGER|LONG|COUNTER|AUTOINCREMENT|YESNO|OLEOBJECT|BINARY|CURRENCY)\b", x => map[x.Value], RegexOptions.IgnoreCase);
        }

        /// <summary>SELECT ... INTO [Text;HDR=..;FMT=Delimited(c);Encoding=..;Database=DIR].[FILE] FROM table: the rows as a text file.</summary>
        internal static bool TextExport(OleDbCommand cmd)
        {
            Match m = Regex.Match(cmd.CommandText ?? "", @"^\s*SELECT\s+(.+?)\s+INTO\s+\[Text;([^\]]*)\]\.\[?([^\]\s]+)\]?\s+FROM\s+(.+)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
            if (!m.Success) return false;
            TextFile(m.Groups[2].Value, m.Groups[3].Value, out string file, out string sep, out bool header, out Encoding enc);
            var dt = new DataTable();
            using (var c = cmd.ToSqlite("SELECT " + m.Groups[1].Value + " FROM " + m.Groups[4].Value))
            using (var ad = new SQLiteDataAdapter(c)) ad.Fill(dt);
            Func<object, string> q = v => v is string || v is DateTime ? "\"" + v.ToString().Replace("\"", "\"\"") + "\"" : Convert.ToString(v, Globalization.CultureInfo.InvariantCulture);
            using (var w = new StreamWriter(file, false, enc))
            {
                if (header) w.WriteLine(string.Join(sep, dt.Columns.Cast<DataColumn>().Select(c => "\"" + c.ColumnName + "\"")));
                foreach (DataRow r in dt.Rows) w.WriteLine(string.Join(sep, r.ItemArray.Select(v => v == DBNull.Value ? "" : q(v))));
            }
            return true;
        }

        /// <summary>INSERT INTO table SELECT * FROM [Text;...].[FILE]: each line's fields go into the table's first columns. -1 for other SQL.</summary>
        internal static int TextImport(OleDbCommand cmd)
        {
            Match m = Regex.Match(cmd.CommandText ?? "", @"^\s*INSERT\s+INTO\s+\[?([^\]\s]+)\]?\s+SELECT\s+\*\s+FROM\s+\[Text;([^\]]*)\]\.\[?([^\]\s]+)\]?\s*$", RegexOptions.IgnoreCase);
            if (!m.Success) return -1;
            TextFile(m.Groups[2].Value, m.Groups[3].Value, out string file, out string sep, out bool header, out Encoding enc);
            List<string> cols = Columns(cmd.Connection, m.Groups[1].Value);
            var field = new Regex("(?:^|" + Regex.Escape(sep) + ")(\"(?:[^\"]|\"\")*\"|[^" + Regex.Escape(sep) + "]*)");
            int n = 0;
            foreach (string line in File.ReadAllLines(file, enc).Skip(header ? 1 : 0))
            {
                List<string> vals = field.Matches(line).Cast<Match>().Select(f => f.Groups[1].Value)
                    .Select(v => v.StartsWith("\"") ? v.Substring(1, v.Length - 2).Replace("\"\"", "\"") : v).ToList();
                string sql = "INSERT INTO [" + m.Groups[1].Value + "] ([" + string.Join("],[", cols.Take(vals.Count)) + "]) VALUES ("
                    + string.Join(",", vals.Select((v, i) => "@f" + i)) + ")";
                using (var c = cmd.ToSqlite(sql))
                {
                    for (int i = 0; i < vals.Count; i++) c.Parameters.AddWithValue("@f" + i, vals[i]);
                    n += c.ExecuteNonQuery();
                }
            }
            return n;
        }

        /// <summary>The file, separator, header flag and encoding named by [Text;HDR=..;FMT=Delimited(c);Encoding=..;Database=DIR].[FILE].</summary>
        static void TextFile(string options, string name, out string file, out string sep, out bool header, out Encoding enc)
        {
            var opts = options.Split(';').Select(o => o.Split(new[] { '=' }, 2)).Where(o => o.Length == 2)
                .ToDictionary(o => o[0].Trim(), o => o[1].Trim(), StringComparer.OrdinalIgnoreCase);
            string dir = opts.TryGetValue("Database", out string d) ? d : "";
            file = Path.Combine(dir.Replace('\\', Path.DirectorySeparatorChar), name.Replace('#', '.'));
            sep = opts.TryGetValue("FMT", out string fmt) && Regex.IsMatch(fmt, @"Delimited\((.)\)") ? Regex.Match(fmt, @"Delimited\((.)\)").Groups[1].Value : ",";
            header = !(opts.TryGetValue("HDR", out string hdr) && hdr.Equals("No", StringComparison.OrdinalIgnoreCase));
            enc = opts.TryGetValue("Encoding", out string e) ? Encoding.GetEncoding(e) : Encoding.Default;
        }
    }
}

namespace ADOX
{
    public class Table { public string Name; }

    public class Catalog
    {
        /// <summary>Makes the database named by "Data Source=" of the connection string.</summary>
        public object Create(string connectString)
        {
            System.Data.OleDb.Mdb.Jet.Create(System.Data.OleDb.Mdb.Jet.DataSource(connectString));
            return null;
        }
    }

    public class CatalogClass : Catalog { }
}
