// Stand-in for SQL Server running on SQLite: the parameter, the prepared command and the data reader
// over fully materialised result sets that the connection hands to the data layers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Linq;
using Microsoft.Data.Sqlite;

namespace Daltetec.Framework.Server.Core.Infrastructure.DataAccess.SqlServer
{
    /// <summary>A parameter whose value is either set explicitly or produced by a function at execution time.</summary>
    public sealed class SqlServerParameter : DbParameter
    {
        private object _value;
        private bool _valueSet;
        public Func<object> ValueFunction { get; set; }
        public override DbType DbType { get; set; } = DbType.Object;
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;
        public override bool IsNullable { get; set; } = true;
        public override string ParameterName { get; set; }
        public override int Size { get; set; }
        public override byte Precision { get; set; }
        public override byte Scale { get; set; }
        public override string SourceColumn { get; set; }
        public override bool SourceColumnNullMapping { get; set; }

        public override object Value
        {
            get { return _valueSet ? _value : ValueFunction?.Invoke(); }
            set { _value = value; _valueSet = true; }
        }

        public override void ResetDbType() => DbType = DbType.Object;
    }

    /// <summary>A command built once and executed many times with new parameter values.</summary>
    internal sealed class SqlServerCommand : IDatabaseCommand
    {
        public readonly string Text;
        public readonly CommandType Type;
        public readonly List<DbParameter> Parameters;

        public SqlServerCommand(string text, CommandType type, IEnumerable<DbParameter> parameters)
        {
            Text = text;
            Type = type;
            Parameters = (parameters ?? Enumerable.Empty<DbParameter>()).Where(p => p != null).ToList();
        }

        public object this[string parameterName]
        {
            get { return Find(parameterName)?.Value; }
            set
            {
                var p = Find(parameterName);
                if (p == null) Parameters.Add(p = new SqlServerParameter { ParameterName = parameterName });
                p.Value = value;
            }
        }

        private DbParameter Find(string name) =>
            Parameters.FirstOrDefault(p => string.Equals(SqlServerConnection.VariableName(p.ParameterName), SqlServerConnection.VariableName(name), StringComparison.OrdinalIgnoreCase));

        public void Prepare() { }

        public void Dispose() { }
    }

    /// <summary>One result set: column names, declared types and rows of CLR values.</summary>
    internal sealed class ResultSet
    {
        public static readonly ResultSet Empty = new ResultSet();
        public string[] Names = new string[0], TypeNames = new string[0];
        public Type[] Types = new Type[0];
        public readonly List<object[]> Rows = new List<object[]>();
        public int Affected;

        /// <summary>The same columns with other rows.</summary>
        public ResultSet With(IEnumerable<object[]> rows)
        {
            var rs = new ResultSet { Names = Names, TypeNames = TypeNames, Types = Types };
            rs.Rows.AddRange(rows);
            return rs;
        }

        public static ResultSet Read(SqliteDataReader reader)
        {
            var rs = new ResultSet();
            int n = reader.FieldCount;
            rs.Names = new string[n];
            rs.TypeNames = new string[n];
            rs.Types = new Type[n];
            for (int i = 0; i < n; i++)
            {
                rs.Names[i] = reader.GetName(i);
                rs.TypeNames[i] = reader.GetDataTypeName(i);
                rs.Types[i] = SqlServerConnection.ClrType(rs.TypeNames[i]);
            }
            while (reader.Read())
            {
                var row = new object[n];
                for (int i = 0; i < n; i++) row[i] = SqlServerConnection.FromSqlite(reader.GetValue(i), rs.Types[i]);
                rs.Rows.Add(row);
            }
            rs.Affected = reader.RecordsAffected;
            return rs;
        }
    }

    /// <summary>Reads result sets that were read completely when the command ran.</summary>
    internal sealed class SqlServerDataReader : DbDataReader
    {
        private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        private readonly List<ResultSet> _sets;
        private readonly int _affected;
        private int _set, _row = -1;
        private bool _closed;

        public SqlServerDataReader(List<ResultSet> sets, int affected)
        {
            _sets = sets;
            _affected = affected;
        }

        public List<ResultSet> Sets => _sets;
        private ResultSet Set => _set < _sets.Count ? _sets[_set] : ResultSet.Empty;
        private object[] Row => _row >= 0 && _row < Set.Rows.Count ? Set.Rows[_row] : throw new InvalidOperationException("Invalid attempt to read when no data is present.");
        public override int FieldCount => Set.Names.Length;
        public override bool HasRows => Set.Rows.Count > 0;
        public override bool IsClosed => _closed;
        public override int RecordsAffected => _affected;
        public override int Depth => 0;
        public override object this[int ordinal] => GetValue(ordinal);
        public override object this[string name] => GetValue(GetOrdinal(name));

        public override bool Read()
        {
            if (_row < Set.Rows.Count) _row++;
            return _row < Set.Rows.Count;
        }

        public override bool NextResult()
        {
            _row = -1;
            if (_set < _sets.Count) _set++;
            return _set < _sets.Count;
        }

        /// <summary>
        /// Close only sets the flag that IsClosed reports, and Read, NextResult and the getters
        /// keep working on the stored rows afterwards, unlike SqlDataReader, which throws
        /// InvalidOperationException when called after Close.
        /// </summary>
        public override void Close() => _closed = true;
        public override string GetName(int ordinal) => Set.Names[ordinal];

        public override int GetOrdinal(string name)
        {
            int i = Array.IndexOf(Set.Names, name);
            if (i < 0) i = Array.FindIndex(Set.Names, n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase));
            return i >= 0 ? i : throw new IndexOutOfRangeException(name);
        }

        public override string GetDataTypeName(int ordinal) => Set.TypeNames[ordinal];

        /// <summary>
        /// If ClrType gives null for the declared type name, this stub takes the type of the first
        /// non-DBNull value in the current set, or object when the set has no rows or only nulls,
        /// unlike SqlDataReader, which reports the type from the column's metadata.
        /// </summary>
        public override Type GetFieldType(int ordinal) =>
            Set.Types[ordinal] ?? Set.Rows.Select(r => r[ordinal]).FirstOrDefault(v => !(v is DBNull))?.GetType() ?? typeof(object);

        public override object GetValue(int ordinal) => Row[ordinal];

        public override int GetValues(object[] values)
        {
            int n = Math.Min(values.Length, FieldCount);
            Array.Copy(Row, values, n);
            return n;
        }

        public override bool IsDBNull(int ordinal) => Row[ordinal] is DBNull;

        private object Get(int ordinal) => Row[ordinal] is DBNull
            ? throw new InvalidCastException("Data is Null. This method or property cannot be called on Null values.")
            : Row[ordinal];

        private T Get<T>(int ordinal) => (T)SqlServerConnection.FromSqlite(Get(ordinal), typeof(T));
        public override bool GetBoolean(int ordinal) => Get<bool>(ordinal);
        public override byte GetByte(int ordinal) => Get<byte>(ordinal);
        public override short GetInt16(int ordinal) => Get<short>(ordinal);
        public override int GetInt32(int ordinal) => Get<int>(ordinal);
        public override long GetInt64(int ordinal) => Get<long>(ordinal);
        public override decimal GetDecimal(int ordinal) => Get<decimal>(ordinal);
        public override double GetDouble(int ordinal) => Get<double>(ordinal);
        public override float GetFloat(int ordinal) => Get<float>(ordinal);
        public override DateTime GetDateTime(int ordinal) => Get<DateTime>(ordinal);
        public override Guid GetGuid(int ordinal) => Get<Guid>(ordinal);
        /// <summary>null for NULL, as the framework's GetString("col") that the data layers were written against gives.</summary>
        public override string GetString(int ordinal) => IsDBNull(ordinal) ? null : Convert.ToString(Row[ordinal], Inv);
        public override char GetChar(int ordinal) => Convert.ToString(Get(ordinal), Inv)[0];

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) =>
            Copy(Get<byte[]>(ordinal), dataOffset, buffer, bufferOffset, length);

        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) =>
            Copy(Convert.ToString(Get(ordinal), Inv).ToCharArray(), dataOffset, buffer, bufferOffset, length);

        private static long Copy<T>(T[] data, long offset, T[] buffer, int bufferOffset, int length)
        {
            if (buffer == null) return data.Length;
            int n = (int)Math.Max(0, Math.Min(length, data.Length - offset));
            Array.Copy(data, offset, buffer, bufferOffset, n);
            return n;
        }

        public override IEnumerator GetEnumerator() => new DbEnumerator(this);
    }
}
