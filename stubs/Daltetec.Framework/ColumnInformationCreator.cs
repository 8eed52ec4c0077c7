// Stand-in for the Daltetec framework's column maps made from a Poco type: each public property
// of a column type on the named Poco is a column of the same name, typed and nullable as the property
// (Pocos and lists of joined rows are not).
using System;
using System.Collections.Concurrent;
using System.Data;
using System.Linq;
using Daltetec.Framework.Shared.Core.BusinessEntities;

namespace Daltetec.Framework.Server.Core.Infrastructure.DataAccess
{
    public static class DatabaseTableColumnInformationCreator
    {
        private static readonly ConcurrentDictionary<string, IDatabaseTableColumnInformation> Cache = new ConcurrentDictionary<string, IDatabaseTableColumnInformation>();

        /// <summary>The column map of the Poco class of the given name; tableName gives each property's table.</summary>
        public static IDatabaseTableColumnInformation GetDatabaseTableColumnInformation(string pocoName, Func<string, string> tableName)
        {
            return Cache.GetOrAdd(pocoName, name =>
            {
                var type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                    .First(t => t.Name == name && typeof(PocoBase).IsAssignableFrom(t));
                var information = new DatabaseTableColumnInformation();
                foreach (var property in type.GetProperties().Where(p => p.DeclaringType == type))
                {
                    var propertyType = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                    var dataType = DbType.Binary;
                    if (propertyType != typeof(byte[]) && !Enum.TryParse(propertyType.Name, out dataType)) continue;
                    information.TableName = tableName(property.Name);
                    information.Columns.Add(property.Name, new DatabaseColumnInformation
                    {
                        ColumnName = "[" + property.Name + "]",
                        DataType = dataType,
                        IsNullable = !property.PropertyType.IsValueType || propertyType != property.PropertyType,
                    });
                }
                return information;
            });
        }
    }
}
