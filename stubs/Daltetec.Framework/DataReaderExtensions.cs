// Stand-in for the Daltetec framework's data reader helpers: nullable reads by column name (the
// plain ones, GetInt32("col") and the like, are System.Data's). In System.Data.Common, where the data layers see them.
using System;

namespace System.Data.Common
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
        public static DateTime? GetNullableDateTime(this DbDataReader reader, string name) { return Nullable<DateTime>(reader, name); }
        public static Decimal? GetNullableDecimal(this DbDataReader reader, string name) { return Nullable<Decimal>(reader, name); }
        public static Boolean? GetNullableBoolean(this DbDataReader reader, string name) { return Nullable<Boolean>(reader, name); }
        public static Int64? GetNullableInt64(this DbDataReader reader, string name) { return Nullable<Int64>(reader, name); }
        public static Double? GetNullableDouble(this DbDataReader reader, string name) { return Nullable<Double>(reader, name); }
        public static Single? GetNullableSingle(this DbDataReader reader, string name) { return Nullable<Single>(reader, name); }
        public static Byte[] GetBinary(this DbDataReader reader, string name) { return (Byte[])Value(reader, name); }

        public static Guid? GetNullableGuid(this DbDataReader reader, string name)
        {
            var value = Value(reader, name);
            return value == null ? (Guid?)null : value is Guid ? (Guid)value : value is byte[] ? new Guid((byte[])value) : Guid.Parse(value.ToString());
        }
    }
}
