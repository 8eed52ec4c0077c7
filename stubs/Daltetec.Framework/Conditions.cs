// Stand-in for the Daltetec framework's filter conditions: DatabaseConditionCreator turns a
// template's conditions into a parameterised WHERE clause through the table's column map.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text.Json;
using Daltetec.Framework.Shared.Core.BasicServices;
using Daltetec.Framework.Shared.Core.BusinessEntities;

namespace Daltetec.Framework.Server.Core.Infrastructure.DataAccess
{
    public class DatabaseColumnInformation
    {
        public string ColumnName { get; set; }
        public DbType DataType { get; set; }
        public bool IsNullable { get; set; }
        public SqlDbType SqlDataType { get; set; }
    }

    public interface IDatabaseTableColumnInformation
    {
        string TableName { get; set; }
        Dictionary<string, DatabaseColumnInformation> Columns { get; }
    }

    public class DatabaseTableColumnInformation : IDatabaseTableColumnInformation
    {
        public string TableName { get; set; }
        public Dictionary<string, DatabaseColumnInformation> Columns { get; } = new Dictionary<string, DatabaseColumnInformation>();
    }

    /// <summary>What a custom handler makes of one condition: its Sql and Parameters.</summary>
    public class ConditionParameter
    {
        public string Sql { get; set; }
        public List<DbParameter> Parameters { get; } = new List<DbParameter>();
    }

    public class DatabaseConditionResult
    {
        public string Condition { get; set; }
        public DbParameter[] DbParameter { get; set; }
        public ErrorInfo Error { get; set; }
        public bool HasErrors { get { return Error != null; } }
    }

    public static class DatabaseConditionCreator
    {
        private static readonly Dictionary<ConditionOperator, string> Operators = new Dictionary<ConditionOperator, string>
        {
            { ConditionOperator.Equal, "=" }, { ConditionOperator.NotEqual, "<>" }, { ConditionOperator.Less, "<" },
            { ConditionOperator.LessOrEqual, "<=" }, { ConditionOperator.Greater, ">" }, { ConditionOperator.GreaterOrEqual, ">=" },
            { ConditionOperator.Like, "LIKE" },
        };

        /// <summary>
        /// ANDs the conditions; null when there are none. An unknown property, a NULL test on a
        /// column that cannot be NULL or a missing value gives a result with an error instead.
        /// </summary>
        public static DatabaseConditionResult CreateDatabaseCondition(
            IEnumerable<FilterCondition> conditions,
            IDatabaseTableColumnInformation columnInformation,
            IDatabaseConnection connection,
            Func<string, ConditionParameter, IDatabaseConnection, bool> addCustomCondition)
        {
            if (conditions == null || !conditions.Any())
            {
                return null;
            }
            var parts = new List<string>();
            var parameters = new List<DbParameter>();
            foreach (var condition in conditions)
            {
                var conditionParameter = new ConditionParameter();
                if (addCustomCondition != null && addCustomCondition(condition.PropertyName, conditionParameter, connection))
                {
                    parts.Add(conditionParameter.Sql);
                    parameters.AddRange(conditionParameter.Parameters);
                    continue;
                }
                DatabaseColumnInformation column;
                if (condition.PropertyName == null || !columnInformation.Columns.TryGetValue(condition.PropertyName, out column))
                {
                    return Failed("Unknown filter property " + condition.PropertyName);
                }
                var columnSql = columnInformation.TableName + "." + column.ColumnName;
                if (condition.Operator == ConditionOperator.IsNull || condition.Operator == ConditionOperator.IsNotNull)
                {
                    if (!column.IsNullable)
                    {
                        return Failed(condition.PropertyName + " cannot be NULL");
                    }
                    parts.Add(columnSql + (condition.Operator == ConditionOperator.IsNull ? " IS NULL" : " IS NOT NULL"));
                    continue;
                }
                var values = condition.Operator == ConditionOperator.In ? Values(condition.Value) : new List<object> { condition.Value };
                if (values.Count == 0 || values.Any(v => v == null || (v is JsonElement && ((JsonElement)v).ValueKind == JsonValueKind.Null)))
                {
                    return Failed("No value for the filter on " + condition.PropertyName);
                }
                var names = new List<string>();
                foreach (var value in values)
                {
                    var name = "@fc" + parameters.Count;
                    var converted = Convert(value, column.DataType);
                    parameters.Add(connection.CreateParameter(name, () => converted));
                    names.Add(name);
                }
                parts.Add(condition.Operator == ConditionOperator.In
                    ? String.Format("{0} IN ({1})", columnSql, String.Join(", ", names))
                    : String.Format("{0} {1} {2}", columnSql, Operators[condition.Operator], names[0]));
            }
            return new DatabaseConditionResult { Condition = String.Join(" AND ", parts), DbParameter = parameters.ToArray() };
        }

        private static DatabaseConditionResult Failed(string message)
        {
            return new DatabaseConditionResult { Error = new ErrorInfo(message) };
        }

        private static List<object> Values(object value)
        {
            if (value is JsonElement && ((JsonElement)value).ValueKind == JsonValueKind.Array)
            {
                return ((JsonElement)value).EnumerateArray().Cast<object>().ToList();
            }
            return value is System.Collections.IEnumerable && !(value is string)
                ? ((System.Collections.IEnumerable)value).Cast<object>().ToList()
                : new List<object> { value };
        }

        private static object Convert(object value, DbType dbType)
        {
            var type = ClrType(dbType);
            if (value is JsonElement)
            {
                return ((JsonElement)value).Deserialize(type);
            }
            return type == typeof(object) || type.IsInstanceOfType(value) ? value : System.Convert.ChangeType(value, type);
        }

        private static Type ClrType(DbType dbType)
        {
            switch (dbType)
            {
                case DbType.Int16: return typeof(Int16);
                case DbType.Int32: return typeof(Int32);
                case DbType.Int64: return typeof(Int64);
                case DbType.Byte: return typeof(Byte);
                case DbType.Boolean: return typeof(Boolean);
                case DbType.Decimal: case DbType.Currency: return typeof(Decimal);
                case DbType.Double: return typeof(Double);
                case DbType.Single: return typeof(Single);
                case DbType.Date: case DbType.DateTime: case DbType.DateTime2: return typeof(DateTime);
                case DbType.Guid: return typeof(Guid);
                case DbType.Binary: return typeof(byte[]);
                case DbType.String: case DbType.AnsiString: case DbType.StringFixedLength: case DbType.AnsiStringFixedLength: return typeof(string);
                default: return typeof(object);
            }
        }
    }
}
