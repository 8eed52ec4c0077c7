// Stand-in for the Daltetec framework's data reader helpers: nullable reads by column name (the
// plain ones, GetInt32("col") and the like, are System.Data's).
using System;
using System.Data.Common;

namespace Daltetec.Framework.Server.Core.Infrastructure.DataAccess
{
    public static class DataReaderExtensions
    {
        private static object Value(DbDataReader reader, string name)
        {
            var value = reader.GetValue(reader.GetOrdinal(name));
            return value == DBNull.Value ? null : value;
        }

        private static T? Nullable<T>(DbDataReader reader, string name) where T : struct
        {
            var value = Value(reader, name);
            return value == null ? (T?)null : (T)System.Convert.ChangeType(value, typeof(T));
        }

        public static Int32? GetNullableInt32(this DbDataReader reader, string name) { return Nullable<Int32>(reader, name); }
        public static Int16? GetNullableInt16(this DbDataReader reader, string name) { return Nullable<Int16>(reader, name); }
    }
}
