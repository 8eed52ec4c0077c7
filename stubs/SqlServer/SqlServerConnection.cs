// Stand-in for SQL Server running on SQLite: the framework's IDatabaseConnection. A connection opens
// SQLite in memory and attaches the database file as schema dbo, so [dbo].[T], dbo.T and T resolve;
// the T-SQL the data layers build is run by the interpreter in SqlServerConnection.Interpreter.cs.
// SQLite's transaction holds the whole file, so a connection with no transaction of its own runs its
// statements in the open transaction of another connection to the same file on the same thread, as a
// connection joining an ambient transaction does.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace Daltetec.Framework.Server.Core.Infrastructure.DataAccess.SqlServer
{
    public sealed partial class SqlServerConnection : IDatabaseConnection
    {
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        /// <summary>
        /// Dates are written as text to the millisecond, so a datetime2 value loses the finer
        /// fractions SQL Server keeps (down to 100 ns): 12:00:00.1234567 is stored as 12:00:00.123,
        /// since fff cuts rather than rounds.
        /// </summary>
        private const string DateFormat = "yyyy-MM-dd HH:mm:ss.fff";
        private static readonly System.Collections.Concurrent.ConcurrentDictionary<(string, int), SqlServerConnection> Ambient =
            new System.Collections.Concurrent.ConcurrentDictionary<(string, int), SqlServerConnection>();
        private readonly SqliteConnection _db;
        private readonly string _file;
        private int _depth;

        public SqlServerConnection(string databaseFile)
        {
            _db = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = ":memory:", Pooling = false }.ToString());
            _db.Open();
            _file = Path.GetFullPath(databaseFile);
            Exec($"ATTACH DATABASE {Quote(_file)} AS dbo; PRAGMA busy_timeout = 30000; PRAGMA dbo.journal_mode = WAL");
            if (Query("SELECT 1 FROM dbo.sqlite_master WHERE name = '__ss_catalog'", new Scope()).Rows.Count == 0)
            {
                Exec("CREATE TABLE dbo.__ss_catalog (name TEXT PRIMARY KEY COLLATE NOCASE, kind TEXT NOT NULL, parent TEXT COLLATE NOCASE, definition TEXT NOT NULL); " +
                     "CREATE TABLE dbo.__ss_seq (name TEXT PRIMARY KEY COLLATE NOCASE, n INTEGER NOT NULL); " +
                     "INSERT INTO dbo.__ss_seq VALUES ('@@DBTS', 2000)");
            }
            Exec("CREATE TEMP VIEW sys_tables AS SELECT name COLLATE NOCASE AS name, name COLLATE NOCASE AS object_id FROM dbo.sqlite_master " +
                 "WHERE type = 'table' AND name NOT LIKE '\\_\\_ss%' ESCAPE '\\' AND name NOT LIKE 'sqlite%'; " +
                 "CREATE TEMP VIEW sys_triggers AS SELECT name, parent AS parent_id FROM dbo.__ss_catalog WHERE kind = 'TR'");
            RegisterBuiltins();
            foreach (var row in Query("SELECT definition FROM dbo.__ss_catalog WHERE kind = 'FN'", new Scope()).Rows) Load(TSql.Tokenize((string)row[0]));
        }

        /// <summary>Creates a new database file from T-SQL schema scripts, each split into batches on GO lines.</summary>
        public static void CreateDatabase(string databaseFile, IEnumerable<string> scripts)
        {
            foreach (var file in new[] { databaseFile, databaseFile + "-wal", databaseFile + "-shm" })
                if (File.Exists(file)) File.Delete(file);
            using (var c = new SqlServerConnection(databaseFile))
            {
                c.BeginTransaction();
                foreach (var batch in scripts.SelectMany(s => Regex.Split(s, @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase)))
                {
                    var t = TSql.Tokenize(batch);
                    int k = t.Count > 2 && t[0].IsAny("CREATE", "ALTER") ? (t[1].Is("OR") ? 3 : 1) : 0;
                    if (k > 0 && t[k].IsAny("PROC", "PROCEDURE", "FUNCTION", "VIEW", "TRIGGER")) c.Define(t, k, batch);
                    else if (t.Count > 0) c.Execute(batch, CommandType.Text, null);
                }
                c.Commit();
            }
        }

        public void BeginTransaction()
        {
            if (_depth == 0) Exec("BEGIN IMMEDIATE");
            if (_depth++ == 0) Ambient.TryAdd(AmbientKey, this);
        }

        public void Commit()
        {
            if (_depth > 0 && --_depth == 0)
            {
                LeaveAmbient();
                Exec("COMMIT");
            }
        }

        public void Rollback()
        {
            if (_depth == 0) return;
            _depth = 0;
            LeaveAmbient();
            if (SQLitePCL.raw.sqlite3_get_autocommit(_db.Handle) == 0) Exec("ROLLBACK");
        }

        private (string, int) AmbientKey => (_file, Environment.CurrentManagedThreadId);
        private void LeaveAmbient() => Ambient.TryRemove(new KeyValuePair<(string, int), SqlServerConnection>(AmbientKey, this));

        /// <summary>The connection whose open transaction this one's statements join, or this one.</summary>
        private SqlServerConnection Runner =>
            _depth == 0 && Ambient.TryGetValue(AmbientKey, out var owner) && owner != this ? owner : this;

        public void Dispose()
        {
            Rollback();
            _db.Dispose();
        }
        public Version GetDatabaseVersion() => new Version(10, 50, 0, 0);

        public DbParameter CreateParameter(string name, DbType dbType, int size, byte precision, byte scale) =>
            new SqlServerParameter { ParameterName = name, DbType = dbType, Size = size, Precision = precision, Scale = scale };

        public DbParameter CreateParameter(string name, Func<object> value, DbType dbType, int size, byte precision, byte scale) =>
            new SqlServerParameter { ParameterName = name, ValueFunction = value, DbType = dbType, Size = size, Precision = precision, Scale = scale };

        public DbParameter CreateParameter(string name, Func<object> value) =>
            new SqlServerParameter { ParameterName = name, ValueFunction = value };

        public DbParameter CreateParameter(string name, DbType dbType, ParameterDirection direction) =>
            new SqlServerParameter { ParameterName = name, DbType = dbType, Direction = direction };

        public IDatabaseCommand CreateCommand(string commandText, CommandType commandType, params DbParameter[] parameters) =>
            new SqlServerCommand(commandText, commandType, parameters);

        public DbDataReader ExecuteReader(IDatabaseCommand command)
        {
            var c = (SqlServerCommand)command;
            return ExecuteReader(c.Text, c.Type, CommandBehavior.Default, c.Parameters.ToArray());
        }

        /// <summary>
        /// The behavior argument is never read, and every result set is collected before the reader
        /// is built, whereas SqlCommand.ExecuteReader honours flags such as CloseConnection and
        /// SingleRow.
        /// </summary>
        public DbDataReader ExecuteReader(string commandText, CommandType commandType, CommandBehavior behavior, params DbParameter[] parameters)
        {
            var results = new List<ResultSet>();
            int affected = Execute(commandText, commandType, parameters, results);
            return new SqlServerDataReader(results, affected);
        }

        public int ExecuteNonQuery(IDatabaseCommand command)
        {
            var c = (SqlServerCommand)command;
            return Execute(c.Text, c.Type, c.Parameters);
        }

        public int ExecuteNonQuery(string commandText, CommandType commandType, params DbParameter[] parameters) =>
            Execute(commandText, commandType, parameters);

        public T ExecuteScalar<T>(string commandText, params DbParameter[] parameters)
        {
            var results = new List<ResultSet>();
            Execute(commandText, CommandType.Text, parameters, results);
            var value = results.FirstOrDefault(r => r.Rows.Count > 0)?.Rows[0][0];
            if (value == null || value is DBNull) return default(T);
            var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
            value = FromSqlite(value, type);
            return (T)(type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type, Inv));
        }

        // ---- values -------------------------------------------------------------------------------

        private static readonly Dictionary<string, Type> DeclaredTypes = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase)
        {
            ["int"] = typeof(int), ["smallint"] = typeof(short), ["tinyint"] = typeof(byte), ["bigint"] = typeof(long),
            ["bit"] = typeof(bool), ["datetime"] = typeof(DateTime), ["datetime2"] = typeof(DateTime), ["smalldatetime"] = typeof(DateTime),
            ["date"] = typeof(DateTime), ["decimal"] = typeof(decimal), ["numeric"] = typeof(decimal), ["money"] = typeof(decimal),
            ["smallmoney"] = typeof(decimal), ["float"] = typeof(double), ["real4"] = typeof(float), ["uniqueidentifier"] = typeof(Guid),
            ["rowversion"] = typeof(byte[]), ["binary"] = typeof(byte[]), ["varbinary"] = typeof(byte[]), ["image"] = typeof(byte[]),
            ["char"] = typeof(string), ["varchar"] = typeof(string), ["nchar"] = typeof(string), ["nvarchar"] = typeof(string),
            ["text"] = typeof(string), ["ntext"] = typeof(string), ["xml"] = typeof(string), ["sysname"] = typeof(string),
        };

        /// <summary>
        /// The SQLite column type declared for a T-SQL type: integer is int, real becomes real4 (so it is
        /// not taken for SQLite's own REAL), timestamp becomes rowversion, non-numeric lengths such as (max) go.
        /// </summary>
        internal static string DeclType(string type)
        {
            var b = TSql.BaseType(type);
            if (b == "integer") return "int";
            if (b == "real") return "real4";
            if (b == "timestamp") return "rowversion";
            return type.Contains("max") ? b : type.Replace(" ", "");
        }

        /// <summary>The CLR type for a declared column type; null for SQLite's own (undeclared) types.</summary>
        internal static Type ClrType(string declaredType) =>
            declaredType != null && DeclaredTypes.TryGetValue(TSql.BaseType(declaredType), out var t) ? t : null;

        private static Type ClrType(DbType t) => t switch
        {
            DbType.Int32 => typeof(int), DbType.Int16 => typeof(short), DbType.Int64 => typeof(long), DbType.Byte => typeof(byte),
            DbType.Boolean => typeof(bool), DbType.Date or DbType.DateTime or DbType.DateTime2 => typeof(DateTime),
            DbType.Decimal or DbType.Currency => typeof(decimal), DbType.Double => typeof(double), DbType.Single => typeof(float),
            DbType.Guid => typeof(Guid), DbType.Binary => typeof(byte[]),
            DbType.String or DbType.AnsiString or DbType.StringFixedLength or DbType.AnsiStringFixedLength => typeof(string),
            _ => null,
        };

        /// <summary>A SQLite value (long, double, string, byte[]) as the given CLR type; unchanged when that fails.</summary>
        internal static object FromSqlite(object v, Type t)
        {
            if (v == null || v is DBNull) return DBNull.Value;
            if (t == null || t.IsInstanceOfType(v)) return v;
            try
            {
                if (t == typeof(Guid)) return v is byte[] b ? new Guid(b) : Guid.Parse(Convert.ToString(v, Inv));
                if (t == typeof(DateTime)) return v is string s ? DateTime.Parse(s, Inv) : Convert.ToDateTime(v, Inv);
                if (t == typeof(bool)) return v is string s2 ? s2 == "1" || bool.Parse(s2) : Convert.ToDouble(v, Inv) != 0;
                if (t == typeof(byte[])) return v;
                return Convert.ChangeType(v, t, Inv);
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
            {
                return v;
            }
        }

        /// <summary>A CLR value as SQLite stores it: DateTime as text, Guid as upper-case text, bool as 0/1, decimal as double.</summary>
        internal static object ToSqlite(object v)
        {
            switch (v)
            {
                case null: return DBNull.Value;
                case DateTime d: return d.ToString(DateFormat, Inv);
                // Only the local clock time is kept and the offset is dropped, whereas SQL
                // Server's datetimeoffset stores the offset with the value.
                case DateTimeOffset o: return o.LocalDateTime.ToString(DateFormat, Inv);
                case Guid g: return g.ToString("D").ToUpperInvariant();
                case bool b: return b ? 1L : 0L;
                // Decimals are stored as double, so values with more than about 15 significant
                // digits lose precision here, unlike SQL Server's exact decimal, numeric and money
                // types.
                case decimal m: return (double)m;
                case Enum e: return Convert.ToInt64(e, Inv);
                case char c: return c.ToString();
                case TimeSpan s: return s.ToString();
                default: return v;
            }
        }

        /// <summary>Converts to a T-SQL type and back to SQLite storage, as an assignment to a typed variable does.</summary>
        private static object Coerce(object v, string type) => ToSqlite(FromSqlite(v, ClrType(DeclType(type))));
        internal static string VariableName(string name) => name == null || name.StartsWith("@") ? name : "@" + name;

        // ---- built-in T-SQL functions ---------------------------------------------------------------

        private void RegisterBuiltins()
        {
            Func<string> now = () => DateTime.Now.ToString(DateFormat, Inv);
            _db.CreateFunction("GETDATE", now);
            _db.CreateFunction("SYSDATETIME", now);
            _db.CreateFunction("GETUTCDATE", () => DateTime.UtcNow.ToString(DateFormat, Inv));
            _db.CreateFunction("NEWID", () => Guid.NewGuid().ToString("D").ToUpperInvariant());
            _db.CreateFunction("YEAR", (object d) => Date(d, x => (long)DatePart("year", x)));
            _db.CreateFunction("MONTH", (object d) => Date(d, x => (long)DatePart("month", x)));
            _db.CreateFunction("DAY", (object d) => Date(d, x => (long)DatePart("day", x)));
            _db.CreateFunction("DATEPART", (string part, object d) => Date(d, x => (long)DatePart(part, x)));
            _db.CreateFunction("DATEADD", (string part, object n, object d) =>
                n is DBNull ? null : Date(d, x => DateAdd(part, Convert.ToInt32(n, Inv), x).ToString(DateFormat, Inv)));
            _db.CreateFunction("DATEDIFF", (string part, object a, object b) => Date(a, x => Date(b, y => (object)DateDiff(part, x, y))));
            _db.CreateFunction("LEN", (object s) => s is DBNull ? null : (object)(long)Convert.ToString(s, Inv).TrimEnd().Length);
            _db.CreateFunction("LEFT", (object s, object n) => Text(s, n, (x, k) => x.Substring(0, Math.Min(k, x.Length))));
            _db.CreateFunction("RIGHT", (object s, object n) => Text(s, n, (x, k) => x.Substring(Math.Max(0, x.Length - k))));
            _db.CreateFunction("REPLICATE", (object s, object n) => Text(s, n, (x, k) => string.Concat(Enumerable.Repeat(x, Math.Max(0, k)))));
            _db.CreateFunction("__ss_binary", (object v, long length, long isFixed) => v is DBNull ? null : ToBinary(v, (int)length, isFixed == 1));
            _db.CreateFunction("__ss_guid", (object v) => v is DBNull ? null : (v is byte[] g ? new Guid(g) : Guid.Parse(Convert.ToString(v, Inv))).ToString("D").ToUpperInvariant());
            _db.CreateFunction("CHARINDEX", (object find, object s) => find is DBNull || s is DBNull ? null
                : (object)(long)(Convert.ToString(s, Inv).IndexOf(Convert.ToString(find, Inv), StringComparison.OrdinalIgnoreCase) + 1));
        }

        /// <summary>
        /// CAST(v AS [var]binary(n)) as SQL Server lays it out: numbers big-endian (int in 4 bytes), text as UTF-16;
        /// binary(n) pads numbers on the left and other values on the right, and cuts to n keeping a number's low bytes.
        /// </summary>
        private static byte[] ToBinary(object v, int length, bool isFixed)
        {
            bool number = !(v is byte[] || v is string);
            var bytes = v is byte[] b ? b : v is string s ? System.Text.Encoding.Unicode.GetBytes(s)
                : v is long l && l >= int.MinValue && l <= int.MaxValue ? BitConverter.GetBytes((int)l) : BitConverter.GetBytes(Convert.ToInt64(v, Inv));
            if (number && BitConverter.IsLittleEndian) Array.Reverse(bytes);
            if (length <= 0 || bytes.Length == length || (!isFixed && bytes.Length < length)) return bytes;
            var result = new byte[length];
            int n = Math.Min(length, bytes.Length);
            if (number) Array.Copy(bytes, bytes.Length - n, result, length - n, n);
            else Array.Copy(bytes, result, n);
            return result;
        }

        private static object Date(object d, Func<DateTime, object> f) => d is DBNull || d == null ? null : f((DateTime)FromSqlite(d, typeof(DateTime)));

        private static object Text(object s, object n, Func<string, int, string> f) =>
            s is DBNull || n is DBNull ? null : f(Convert.ToString(s, Inv), Convert.ToInt32(n, Inv));

        private static readonly Dictionary<string, string> DateParts = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            ["yy"] = "year", ["yyyy"] = "year", ["qq"] = "quarter", ["q"] = "quarter", ["mm"] = "month", ["m"] = "month",
            ["dy"] = "dayofyear", ["y"] = "dayofyear", ["dd"] = "day", ["d"] = "day", ["wk"] = "week", ["ww"] = "week",
            ["dw"] = "weekday", ["w"] = "weekday", ["hh"] = "hour", ["mi"] = "minute", ["n"] = "minute", ["ss"] = "second",
            ["s"] = "second", ["ms"] = "millisecond",
        };

        private static string Part(string part) => DateParts.TryGetValue(part, out var p) ? p : part.ToLowerInvariant();

        /// <summary>
        /// Week and weekday always treat Sunday as the first day, as SQL Server does under its
        /// default DATEFIRST 7. SET DATEFIRST, which changes both results in SQL Server, has no
        /// effect here.
        /// </summary>
        private static int DatePart(string part, DateTime d) => Part(part) switch
        {
            "year" => d.Year, "quarter" => (d.Month - 1) / 3 + 1, "month" => d.Month, "dayofyear" => d.DayOfYear, "day" => d.Day,
            "week" => Inv.Calendar.GetWeekOfYear(d, CalendarWeekRule.FirstDay, DayOfWeek.Sunday), "weekday" => (int)d.DayOfWeek + 1,
            "hour" => d.Hour, "minute" => d.Minute, "second" => d.Second, "millisecond" => d.Millisecond,
            _ => throw new NotSupportedException("DATEPART " + part),
        };

        private static DateTime DateAdd(string part, int n, DateTime d) => Part(part) switch
        {
            "year" => d.AddYears(n), "quarter" => d.AddMonths(3 * n), "month" => d.AddMonths(n), "week" => d.AddDays(7 * n),
            "dayofyear" or "day" or "weekday" => d.AddDays(n), "hour" => d.AddHours(n), "minute" => d.AddMinutes(n),
            "second" => d.AddSeconds(n), "millisecond" => d.AddMilliseconds(n),
            _ => throw new NotSupportedException("DATEADD " + part),
        };

        /// <summary>The number of part boundaries crossed from a to b, as T-SQL counts them.</summary>
        private static long DateDiff(string part, DateTime a, DateTime b) => Part(part) switch
        {
            "year" => b.Year - a.Year,
            "quarter" => (b.Year - a.Year) * 4 + (b.Month - 1) / 3 - (a.Month - 1) / 3,
            "month" => (b.Year - a.Year) * 12 + b.Month - a.Month,
            "dayofyear" or "day" => (long)(b.Date - a.Date).TotalDays,
            "week" => (long)(b.Date.AddDays(-(int)b.DayOfWeek) - a.Date.AddDays(-(int)a.DayOfWeek)).TotalDays / 7,
            "hour" => Ticks(b, TimeSpan.TicksPerHour) - Ticks(a, TimeSpan.TicksPerHour),
            "minute" => Ticks(b, TimeSpan.TicksPerMinute) - Ticks(a, TimeSpan.TicksPerMinute),
            "second" => Ticks(b, TimeSpan.TicksPerSecond) - Ticks(a, TimeSpan.TicksPerSecond),
            "millisecond" => Ticks(b, TimeSpan.TicksPerMillisecond) - Ticks(a, TimeSpan.TicksPerMillisecond),
            _ => throw new NotSupportedException("DATEDIFF " + part),
        };

        private static long Ticks(DateTime d, long unit) => d.Ticks / unit;
    }
}
