// Part of the stand-in for Microsoft SQL Server: runs T-SQL on SQLite files, translating only what
// the project's SQL uses and SQLite lacks.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    /// <summary>A T-SQL error, sent to the client as an ERROR token.</summary>
    public class SqlError : Exception
    {
        public SqlError(int number, byte severity, string message) : base(message)
        {
            Number = number;
            Severity = severity;
        }

        public int Number { get; private set; }
        public byte Severity { get; private set; }
    }

    /// <summary>What one batch gave: a result set (Columns not null) and the rows it counted.</summary>
    public class QueryResult
    {
        public List<string> Columns;
        public List<string> DeclaredTypes;
        public List<object[]> Rows = new List<object[]>();
        public int RowCount;
    }

    /// <summary>
    /// The server's databases: NAME is the file NAME.sqlite in the data folder. "master" has no file;
    /// its connection is an empty in-memory database.
    /// </summary>
    public class DatabaseFolder
    {
        /// <summary>
        /// Names are limited to ASCII letters, digits and underscores here; SQL Server also accepts
        /// other identifier characters, such as spaces in bracketed names.
        /// </summary>
        private static readonly Regex _validName = new Regex(@"^[A-Za-z0-9_]+$");
        private static readonly Regex _createDatabase = new Regex(@"^\s*CREATE\s+DATABASE\s+\[?(\w+)\]?\s*;?\s*$", RegexOptions.IgnoreCase);
        private static readonly Regex _goLine = new Regex(@"^\s*GO\s*$", RegexOptions.IgnoreCase | RegexOptions.Multiline);
        private static readonly Regex _sysDatabases = new Regex(@"\bmaster\s*\.\s*(dbo)?\s*\.\s*sysdatabases\b", RegexOptions.IgnoreCase);
        /// <summary>
        /// The IDENTITY seed and increment are matched and dropped: SQLite's AUTOINCREMENT starts
        /// at 1 and steps by 1, where SQL Server uses the given seed and increment.
        /// </summary>
        private static readonly Regex _identityKey = new Regex(@"\bINT\s+IDENTITY\s*(\(\s*\d+\s*,\s*\d+\s*\))?(\s+NOT\s+NULL)?\s+PRIMARY\s+KEY\b", RegexOptions.IgnoreCase);
        private static readonly Regex _outputInserted = new Regex(@"\s+OUTPUT\s+(INSERTED\.\w+(\s*,\s*INSERTED\.\w+)*)", RegexOptions.IgnoreCase);
        private static readonly Regex _variable = new Regex(@"(?<![@\w])@(\w+)");
        private static readonly Regex _stringLiteral = new Regex(@"'([^']|'')*'");
        private readonly string _folder;
        private readonly object _createLock = new object();

        public DatabaseFolder(string folder)
        {
            _folder = Path.GetFullPath(folder);
            Directory.CreateDirectory(_folder);
        }

        public bool Exists(string name)
        {
            return name.Equals("master", StringComparison.OrdinalIgnoreCase) || (_validName.IsMatch(name) && File.Exists(FileOf(name)));
        }

        public SQLiteConnection Open(string name)
        {
            string source = name.Equals("master", StringComparison.OrdinalIgnoreCase) ? ":memory:" : FileOf(name);
            SQLiteConnection conn = new SQLiteConnection("Data Source=" + source + ";Version=3;");
            conn.Open();
            using (SQLiteCommand cmd = new SQLiteCommand("PRAGMA busy_timeout = 10000", conn))
                cmd.ExecuteNonQuery();
            return conn;
        }

        /// <summary>Runs a script's GO-separated batches into the database, creating it when missing.</summary>
        public void LoadScript(string name, string script)
        {
            if (!Exists(name)) CreateDatabase(name);
            using (SQLiteConnection conn = Open(name))
            {
                foreach (string batch in _goLine.Split(script).Where(b => b.Trim().Length > 0))
                    Execute(conn, batch, new Dictionary<string, object>());
            }
        }

        /// <summary>
        /// Runs one batch with its parameters (names without '@'). Only the first result set is kept;
        /// RowCount is the rows it returned, or the rows the statements changed.
        /// </summary>
        public QueryResult Execute(SQLiteConnection conn, string sql, Dictionary<string, object> parameters)
        {
            Match create = _createDatabase.Match(sql);
            if (create.Success)
            {
                CreateDatabase(create.Groups[1].Value);
                return new QueryResult();
            }
            HashSet<string> used = new HashSet<string>();
            foreach (Match m in _variable.Matches(_stringLiteral.Replace(sql, "''")))
            {
                if (!parameters.ContainsKey(m.Groups[1].Value))
                    throw new SqlError(137, 15, "Must declare the scalar variable \"@" + m.Groups[1].Value + "\".");
                used.Add(m.Groups[1].Value);
            }
            if (_sysDatabases.IsMatch(sql))
            {
                FillSysDatabases(conn);
                sql = _sysDatabases.Replace(sql, "temp.sysdatabases");
            }
            sql = _identityKey.Replace(sql, "INTEGER PRIMARY KEY AUTOINCREMENT");
            Match output = _outputInserted.Match(sql);
            if (output.Success)
            {
                // INSERT ... OUTPUT INSERTED.X VALUES (...) becomes INSERT ... VALUES (...) RETURNING X.
                sql = sql.Remove(output.Index, output.Length).TrimEnd().TrimEnd(';')
                    + " RETURNING " + Regex.Replace(output.Groups[1].Value, @"INSERTED\.", "", RegexOptions.IgnoreCase);
            }

            try
            {
                using (SQLiteCommand cmd = new SQLiteCommand(sql, conn))
                {
                    // Only the variables the statement names, each under the name it uses there.
                    foreach (string name in used)
                        cmd.Parameters.Add(new SQLiteParameter("@" + name, ToSqlite(parameters[name])));
                    return Read(cmd);
                }
            }
            catch (SQLiteException ex)
            {
                // Every SQLite failure becomes error 50000 at severity 16 with SQLite's own text,
                // where SQL Server gives a specific number and message for each fault.
                throw new SqlError(50000, 16, ex.Message);
            }
        }

        private static QueryResult Read(SQLiteCommand cmd)
        {
            QueryResult result = new QueryResult();
            using (SQLiteDataReader reader = cmd.ExecuteReader())
            {
                if (reader.FieldCount > 0)
                {
                    result.Columns = new List<string>();
                    result.DeclaredTypes = new List<string>();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        result.Columns.Add(reader.GetName(i));
                        result.DeclaredTypes.Add(reader.GetDataTypeName(i) ?? "");
                    }
                    while (reader.Read())
                    {
                        object[] row = new object[reader.FieldCount];
                        reader.GetValues(row);
                        result.Rows.Add(row);
                    }
                    result.RowCount = result.Rows.Count;
                }
                else
                {
                    result.RowCount = Math.Max(reader.RecordsAffected, 0);
                }
            }
            return result;
        }

        private static object ToSqlite(object value)
        {
            if (value == null) return DBNull.Value;
            if (value is bool) return (bool)value ? 1 : 0;
            if (value is DateTime) return ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture);
            return value;
        }

        /// <summary>master..sysdatabases: one row for each database file, in a temporary table.</summary>
        private void FillSysDatabases(SQLiteConnection conn)
        {
            using (SQLiteCommand cmd = new SQLiteCommand("CREATE TEMP TABLE IF NOT EXISTS sysdatabases (name NVARCHAR(128), dbid INT, crdate DATETIME); DELETE FROM temp.sysdatabases;", conn))
                cmd.ExecuteNonQuery();
            string[] files = Directory.GetFiles(_folder, "*.sqlite").OrderBy(f => f, StringComparer.OrdinalIgnoreCase).ToArray();
            for (int i = 0; i < files.Length; i++)
            {
                using (SQLiteCommand cmd = new SQLiteCommand("INSERT INTO temp.sysdatabases (name, dbid, crdate) VALUES (@name, @dbid, @crdate)", conn))
                {
                    cmd.Parameters.Add(new SQLiteParameter("@name", Path.GetFileNameWithoutExtension(files[i])));
                    // Files are numbered from 5 in name order and master gets no row, unlike SQL
                    // Server, whose sysdatabases lists master, tempdb, model and msdb as 1 to 4
                    // and keeps a fixed dbid for each database.
                    cmd.Parameters.Add(new SQLiteParameter("@dbid", i + 5));
                    cmd.Parameters.Add(new SQLiteParameter("@crdate", ToSqlite(File.GetCreationTime(files[i]))));
                    cmd.ExecuteNonQuery();
                }
            }
        }

        private void CreateDatabase(string name)
        {
            lock (_createLock)
            {
                if (!_validName.IsMatch(name) || name.Equals("master", StringComparison.OrdinalIgnoreCase))
                    throw new SqlError(15151, 16, "Cannot create the database '" + name + "'.");
                if (File.Exists(FileOf(name)))
                    throw new SqlError(1801, 16, "Database '" + name + "' already exists. Choose a different database name.");
                Open(name).Dispose();
            }
        }

        private string FileOf(string name)
        {
            return Path.Combine(_folder, name + ".sqlite");
        }
    }
}
