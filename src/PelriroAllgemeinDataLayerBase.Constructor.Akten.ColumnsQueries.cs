/*
 * Reads rows of the Akten table into AktenPoco objects, either as fully built lists or as streams
 * produced by AsyncSerializePocoStream. Each query method builds its SQL text from AktenTableName,
 * the overridable AktenJoin and order-by hooks, and, for template queries, a WHERE clause derived
 * from the template's filter conditions. The reader is then walked by GetAll or GetAllByTemplate,
 * which call a row factory for each row. Template queries select and fill only the properties the
 * template marks valid, while the other queries read all nine columns. Overloads without a
 * connection open one from DatabaseConnectionsManager and dispose it, and every public query runs
 * inside ExceptionManager.Process with an empty or null fallback value.
 */
using System.Runtime.CompilerServices;
using System.Data;
using System.Data.Common;
using Daltetec.Framework.Shared.Core.BasicServices;
using Daltetec.Framework.Shared.Core.BusinessEntities.Security;
using Daltetec.Pelriro.Shared.Core.Allgemein;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Pelriro.Server.Core.DataLayerInterfaces.Allgemein;
using System.ServiceModel;
using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.Linq.Expressions;
using Daltetec.Framework.Shared.Core.System;
using Microsoft.Practices.ServiceLocation;
using Daltetec.Framework.Shared.Core.SharedFunctions;


namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    public abstract partial class PelriroAllgemeinDataLayerBase
    {
        /// <summary>
        /// Set once by the constructor and used by every query and stream method in this class.
        /// </summary>
        protected IServiceLocator ServiceLocator { get; private set; }
        protected IDatabaseConnectionsManager DatabaseConnectionsManager { get; private set; }
        protected IExceptionManager ExceptionManager { get; private set; }

        protected PelriroAllgemeinDataLayerBase(IServiceLocator serviceLocator, IDatabaseConnectionsManager databaseConnectionsManager, IExceptionManager exceptionManager)
            : base()
        {
            ServiceLocator = serviceLocator;
            DatabaseConnectionsManager = databaseConnectionsManager;
            ExceptionManager = exceptionManager;
    }
        /// <summary>
        /// Walks every result set of the reader and yields one item per row, but only for result
        /// sets that isResult accepts. Because it yields lazily, callers must finish enumerating
        /// (here with ToList) before the reader's using block disposes it.
        /// </summary>
        protected static IEnumerable<T> GetAll<T>(DbDataReader dbDataReader, Predicate<DbDataReader> isResult, Func<DbDataReader, T> func)
        {
            // A do-while is used so that the first result set is checked before NextResult
            // advances to the next one.
            do
                if (isResult(dbDataReader))
                    while (dbDataReader.Read())
                        yield return func(dbDataReader);
            while (dbDataReader.NextResult());
        }
        /// <summary>
        /// Like GetAll, but it reads every row of every result set without checking the columns,
        /// and passes the same template to the factory for each row.
        /// </summary>
        protected static IEnumerable<T> GetAllByTemplate<T>(DbDataReader dbDataReader, T template, Func<DbDataReader, T, T> func)
        {
            do
                while (dbDataReader.Read())
                    yield return func(dbDataReader, template);
            while (dbDataReader.NextResult());
        }

        /// <summary>
        /// Text placed right after the table name in every FROM clause, and empty unless a derived
        /// class overrides it.
        /// </summary>
        protected virtual string AktenJoin { get { return ""; } }
        /// <summary>
        /// Returns its argument unchanged. Because GetAllAkten passes an empty string, no ORDER BY
        /// is emitted unless an override supplies one.
        /// </summary>
        protected virtual string GetAktenOrderBy(string orderBy) { return orderBy; }
        /// <summary>
        /// Reads all nine Akten columns by name. The reader must therefore contain each of them, as
        /// IsAkten checks for the full-row queries.
        /// </summary>
        protected AktenPoco CreateNewAktenPoco(DbDataReader dbDataReader)
        {
            return new AktenPoco
            {
                Akt_Id = dbDataReader.GetInt32("Akt_Id"),
                AVN_Id = dbDataReader.GetInt32("AVN_Id"),
                Ps_Id = dbDataReader.GetNullableInt32("Ps_Id"),
                Akt_Bez = dbDataReader.GetString("Akt_Bez"),
                Akt_Passwort = dbDataReader.GetString("Akt_Passwort"),
                Akt_Papierkorb = dbDataReader.GetInt16("Akt_Papierkorb"),
                flIDMit = dbDataReader.GetNullableInt32("flIDMit"),
                IsDefault = dbDataReader.GetBoolean("IsDefault"),
                ddtDeleted = dbDataReader.GetNullableDateTime("ddtDeleted")
            };
        }
        /// <summary>
        /// Fills only the properties that the template marks as valid, and all other properties
        /// keep their default values. This matches the column list built by
        /// GetAktenDefaulSqlColumsFromTemplate, so each column read here was also selected.
        /// </summary>
        protected AktenPoco CreateNewAktenPocoByTemplate(DbDataReader dbDataReader, AktenPoco template)
        {
            // A null template or a template without ValidProperties means no selection was made,
            // so the code falls through to reading every column.
            if (template != null && template.ValidProperties != null)
            {
                AktenPoco result = new AktenPoco();
                if (template.GetIsValidFast("Akt_Id"))
                    result.Akt_Id = dbDataReader.GetInt32("Akt_Id");
                if (template.GetIsValidFast("AVN_Id"))
                    result.AVN_Id = dbDataReader.GetInt32("AVN_Id");
                if (template.GetIsValidFast("Ps_Id"))
                    result.Ps_Id = dbDataReader.GetNullableInt32("Ps_Id");
                if (template.GetIsValidFast("Akt_Bez"))
                    result.Akt_Bez = dbDataReader.GetString("Akt_Bez");
                if (template.GetIsValidFast("Akt_Passwort"))
                    result.Akt_Passwort = dbDataReader.GetString("Akt_Passwort");
                if (template.GetIsValidFast("Akt_Papierkorb"))
                    result.Akt_Papierkorb = dbDataReader.GetInt16("Akt_Papierkorb");
                if (template.GetIsValidFast("flIDMit"))
                    result.flIDMit = dbDataReader.GetNullableInt32("flIDMit");
                if (template.GetIsValidFast("IsDefault"))
                    result.IsDefault = dbDataReader.GetBoolean("IsDefault");
                if (template.GetIsValidFast("ddtDeleted"))
                    result.ddtDeleted = dbDataReader.GetNullableDateTime("ddtDeleted");
                return result;
            }
            return CreateNewAktenPoco(dbDataReader);
        }
        /// <summary>
        /// Builds a comma-separated column list with one "table.[column]" entry per valid property.
        /// For example, if only Akt_Id and Akt_Bez are valid, the result is
        /// "&lt;table&gt;.[Akt_Id],&lt;table&gt;.[Akt_Bez]" after the trailing comma is removed. If
        /// no property is valid, the result is an empty string.
        /// </summary>
        protected static string GetAktenDefaulSqlColumsFromTemplate(AktenPoco template)
        {
            if (template != null && template.ValidProperties != null)
            {
                var result = new StringBuilder();
                const string tableName = AktenTableName;
                if (template.GetIsValidFast("Akt_Id"))
                    result.AppendFormat("{0}.[{1}],", tableName, "Akt_Id");
                if (template.GetIsValidFast("AVN_Id"))
                    result.AppendFormat("{0}.[{1}],", tableName, "AVN_Id");
                if (template.GetIsValidFast("Ps_Id"))
                    result.AppendFormat("{0}.[{1}],", tableName, "Ps_Id");
                if (template.GetIsValidFast("Akt_Bez"))
                    result.AppendFormat("{0}.[{1}],", tableName, "Akt_Bez");
                if (template.GetIsValidFast("Akt_Passwort"))
                    result.AppendFormat("{0}.[{1}],", tableName, "Akt_Passwort");
                if (template.GetIsValidFast("Akt_Papierkorb"))
                    result.AppendFormat("{0}.[{1}],", tableName, "Akt_Papierkorb");
                if (template.GetIsValidFast("flIDMit"))
                    result.AppendFormat("{0}.[{1}],", tableName, "flIDMit");
                if (template.GetIsValidFast("IsDefault"))
                    result.AppendFormat("{0}.[{1}],", tableName, "IsDefault");
                if (template.GetIsValidFast("ddtDeleted"))
                    result.AppendFormat("{0}.[{1}],", tableName, "ddtDeleted");

                // Each entry ends in a comma, so the last one is cut off here so the text can be
                // used directly after SELECT.
                string sqlSelect = result.ToString().Trim();
                if (sqlSelect.Length > 0)
                    if (sqlSelect.EndsWith(","))
                        sqlSelect = sqlSelect.Remove(sqlSelect.Length - 1);

                return sqlSelect;
            }
            // With no usable template, the full default column list is used, the same as in the
            // non-template queries.
            return AktenDefaulSqlColums;
        }
        /// <summary>
        /// Accepts a result set only if it has at least nine columns and the first nine are exactly
        /// the Akten columns in this order, which lets GetAll skip any other result sets.
        /// </summary>
        protected static bool IsAkten(DbDataReader dbDataReader)
        {
            return 8 < dbDataReader.FieldCount && dbDataReader.GetName(0) == "Akt_Id" && dbDataReader.GetName(1) == "AVN_Id" && dbDataReader.GetName(2) == "Ps_Id" && dbDataReader.GetName(3) == "Akt_Bez" && dbDataReader.GetName(4) == "Akt_Passwort" && dbDataReader.GetName(5) == "Akt_Papierkorb" && dbDataReader.GetName(6) == "flIDMit" && dbDataReader.GetName(7) == "IsDefault" && dbDataReader.GetName(8) == "ddtDeleted";
        }

        /// <summary>
        /// Hands the full-row factory to the watcher, so watched rows are read with all nine
        /// columns.
        /// </summary>
        public WatcherBase<AktenPoco> CreateAktenWatcher()
        {
            return new AktenWatcher(ServiceLocator, CreateNewAktenPoco);
        }

        /// <summary>
        /// Describes each Akten column for DatabaseConditionCreator. Keys are the plain property
        /// names used in filter conditions, while ColumnName holds the bracketed SQL name.
        /// </summary>
        public IDatabaseTableColumnInformation GetAktenDatabaseTableColumnInformation
        {
            get
            {
                // Built on first access and then reused, so every later call returns the same
                // instance.
                if (_AktenDatabaseTableColumnInformation == null)
                {
                    _AktenDatabaseTableColumnInformation = new DatabaseTableColumnInformation();
                    _AktenDatabaseTableColumnInformation.TableName = AktenTableName;
                    _AktenDatabaseTableColumnInformation.Columns.Add("Akt_Id", new DatabaseColumnInformation { ColumnName = "[Akt_Id]", DataType = DbType.Int32, IsNullable = false, SqlDataType = SqlDbType.Int });
                    _AktenDatabaseTableColumnInformation.Columns.Add("AVN_Id", new DatabaseColumnInformation { ColumnName = "[AVN_Id]", DataType = DbType.Int32, IsNullable = false, SqlDataType = SqlDbType.Int });
                    _AktenDatabaseTableColumnInformation.Columns.Add("Ps_Id", new DatabaseColumnInformation { ColumnName = "[Ps_Id]", DataType = DbType.Int32, IsNullable = true, SqlDataType = SqlDbType.Int });
                    _AktenDatabaseTableColumnInformation.Columns.Add("Akt_Bez", new DatabaseColumnInformation { ColumnName = "[Akt_Bez]", DataType = DbType.String, IsNullable = true, SqlDataType = SqlDbType.NVarChar });
                    _AktenDatabaseTableColumnInformation.Columns.Add("Akt_Passwort", new DatabaseColumnInformation { ColumnName = "[Akt_Passwort]", DataType = DbType.String, IsNullable = true, SqlDataType = SqlDbType.NVarChar });
                    _AktenDatabaseTableColumnInformation.Columns.Add("Akt_Papierkorb", new DatabaseColumnInformation { ColumnName = "[Akt_Papierkorb]", DataType = DbType.Int16, IsNullable = false, SqlDataType = SqlDbType.SmallInt });
                    _AktenDatabaseTableColumnInformation.Columns.Add("flIDMit", new DatabaseColumnInformation { ColumnName = "[flIDMit]", DataType = DbType.Int32, IsNullable = true, SqlDataType = SqlDbType.Int });
                    _AktenDatabaseTableColumnInformation.Columns.Add("IsDefault", new DatabaseColumnInformation { ColumnName = "[IsDefault]", DataType = DbType.Boolean, IsNullable = false, SqlDataType = SqlDbType.Bit });
                    _AktenDatabaseTableColumnInformation.Columns.Add("ddtDeleted", new DatabaseColumnInformation { ColumnName = "[ddtDeleted]", DataType = DbType.DateTime, IsNullable = true, SqlDataType = SqlDbType.DateTime });
                }
                return _AktenDatabaseTableColumnInformation;
            }
        }
        /// <summary>
        /// Returns an empty string, so the permission step in GetAktenFilterCondition and the query
        /// methods adds no text.
        /// </summary>
        private string GeneratePermissionSqlAkten()
        {
            return string.Empty;
        }
        /// <summary>
        /// Turns the template's filter conditions into SQL condition text and parameters. It
        /// returns null when the template is null, does not implement IFilterConditions, or yields
        /// no condition.
        /// </summary>
        public DatabaseConditionResult GetAktenFilterCondition(IDatabaseConnection connection, AktenPoco filterTemplate, bool includePermissions = true)
        {
            if (filterTemplate == null)
                return null;

            IFilterConditions fc = filterTemplate as IFilterConditions;
            if (fc == null)
                return null;

            var filterCondition = DatabaseConditionCreator.CreateDatabaseCondition(fc.FilterConditions, GetAktenDatabaseTableColumnInformation, connection, SetCustomConditionParameter);
            if (filterCondition == null)
                return null;
            // Errors from condition building are raised as a fault exception rather than returned,
            // so callers never receive a result that has errors.
            if (filterCondition.HasErrors)
                throw filterCondition.Error.CreateFaultException();

            // With an empty permission string, a non-empty condition stays unchanged and an empty
            // condition becomes null. Either way, callers then emit no WHERE clause for it.
            if (includePermissions)
            {
                string permSql = GeneratePermissionSqlAkten();
                if (!string.IsNullOrEmpty(filterCondition.Condition))
                    filterCondition.Condition = string.Format(@"{0}{1}{2}", permSql, (string.IsNullOrEmpty(permSql) ? "" : " AND "), filterCondition.Condition);
                else
                    filterCondition.Condition = (string.IsNullOrEmpty(permSql) ? null : permSql);
            }
            return filterCondition;
        }
        /// <summary>
        /// Opens its own connection, runs the connection overload, and disposes the connection once
        /// the list has been built.
        /// </summary>
        public IEnumerable<AktenPoco> GetAktenByTemplate(AktenPoco template)
        {
            return ExceptionManager.Process(() =>
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                    return GetAktenByTemplate(connection, template);
            }, Enumerable.Empty<AktenPoco>());
        }
        public IEnumerable<AktenPoco> GetAktenByTemplate(IDatabaseConnection connection, AktenPoco template)
        {
            return ExceptionManager.Process(() =>
            {
                // Permissions are included because the includePermissions default of true applies
                // here.
                var filterCondition = GetAktenFilterCondition(connection, template);

                // A null result or a condition that is null or empty produces no WHERE clause at
                // all.
                string whereCondition = filterCondition == null ? "" : string.IsNullOrEmpty(filterCondition.Condition) ? "" : string.Format(" WHERE {0}", filterCondition.Condition);

                // The column list comes from the same template, so CreateNewAktenPocoByTemplate
                // reads exactly the selected columns.
                string sqlSelect = string.Format("SELECT {0} FROM {1}{2}{3}", GetAktenDefaulSqlColumsFromTemplate(template), AktenTableName, AktenJoin, whereCondition);

                // Parameters are passed only when a filter condition exists, otherwise null is
                // passed.
                using (var dataReader = connection.ExecuteReader(sqlSelect, CommandType.Text, CommandBehavior.Default, filterCondition == null ? null : filterCondition.DbParameter))

                    return GetAllByTemplate(dataReader, template, CreateNewAktenPocoByTemplate).ToList();
            }, Enumerable.Empty<AktenPoco>());
        }
        /// <summary>
        /// Returns a stream instead of a list. The SQL is built inside a callback that receives the
        /// stream's connection, so the filter parameters are created on that connection.
        /// </summary>
        public Stream GetAktenByTemplateAsStream(AktenPoco template, Action<Object, Object> extendedDataAction = null, Object extendedDataContext = null)
        {
            return ExceptionManager.Process(() =>
            {
                var aspStream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                // The template is handed to InitializeByTemplate as its last argument, and the row
                // callback casts its second argument back to AktenPoco for the template-based
                // factory.
                aspStream.InitializeByTemplate(connection =>
                    {
                        var filterCondition = GetAktenFilterCondition(connection, template);

                        string whereCondition = filterCondition == null ? "" : string.IsNullOrEmpty(filterCondition.Condition) ? "" : string.Format(" WHERE {0}", filterCondition.Condition);

                        // Two statements are sent: a COUNT_BIG(*) row count using the same FROM,
                        // join and WHERE, and then the rows themselves. OPTION (FAST 100) is the
                        // SQL Server hint that favours returning the first 100 rows quickly.
                        string sqlSelect = string.Format("SELECT COUNT_BIG(*) FROM {1}{2}{3}; SELECT {0} FROM {1}{2}{3}{4}", GetAktenDefaulSqlColumsFromTemplate(template), AktenTableName, AktenJoin, whereCondition, " OPTION (FAST 100)");
                        return new Tuple<string, DbParameter[]>(sqlSelect, filterCondition == null ? null : filterCondition.DbParameter);
                    }, CommandType.Text, CommandBehavior.Default, (r, p) => CreateNewAktenPocoByTemplate(r, (AktenPoco)p), extendedDataAction, extendedDataContext, template);
                return aspStream;
            }, (Stream)null);
        }

        /// <summary>
        /// Opens and disposes its own connection around the overload that filters by Akt_Id.
        /// </summary>
        public IEnumerable<AktenPoco> GetAllAkten(int akt_Id)
        {
            return ExceptionManager.Process(() =>
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                    return GetAllAkten(connection, akt_Id);
            }, Enumerable.Empty<AktenPoco>());
        }
        public IEnumerable<AktenPoco> GetAllAkten(IDatabaseConnection connection, int akt_Id)
        {
            return ExceptionManager.Process(() =>
            {
                string permSql = GeneratePermissionSqlAkten();
                string orderBy = GetAktenOrderBy("");
                // Returns the rows whose Akt_Id equals the parameter, with the value sent as
                // @Akt_Id rather than placed in the SQL text. Any order-by text from
                // GetAktenOrderBy is appended after " ORDER BY ".
                string sqlSelect = string.Format("SELECT {0} FROM {1}{2} WHERE [dbo].[Akten].[Akt_Id] = @Akt_Id{3}{4}{5}", AktenDefaulSqlColums, AktenTableName, AktenJoin, permSql, !string.IsNullOrEmpty(orderBy) ? " ORDER BY " : "", orderBy);

                // GetAll with IsAkten reads only result sets whose columns match the full Akten
                // layout.
                using (var dataReader = connection.ExecuteReader(sqlSelect, CommandType.Text, CommandBehavior.Default, connection.CreateParameter("@Akt_Id", () => akt_Id, DbType.Int32, 4, 10, 0)))
                    return GetAll(dataReader, IsAkten, CreateNewAktenPoco).ToList();
            }, Enumerable.Empty<AktenPoco>());
        }
        /// <summary>
        /// Stream form of the Akt_Id query. The parameter is created per connection through the
        /// callback given to Initialize.
        /// </summary>
        public Stream GetAllAktenAsStream(int akt_Id, Action<Object, Object> extendedDataAction = null, Object extendedDataContext = null)
        {
            return ExceptionManager.Process(() =>
            {
                string permSql = GeneratePermissionSqlAkten();
                string orderBy = GetAktenOrderBy("");
                // Index mapping: {0} is the table, {1} the columns, {2} the join, {3} " WHERE ",
                // {4} the Akt_Id predicate, {5} the permission text, {6} and {7} the optional
                // ORDER BY, and {8} the FAST 100 hint. The count statement uses {0} and {3} to
                // {5}, without the join.
                string sqlSelect = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}", AktenTableName, AktenDefaulSqlColums, AktenJoin, " WHERE ", "[dbo].[Akten].[Akt_Id] = @Akt_Id", permSql, !string.IsNullOrEmpty(orderBy) ? " ORDER BY " : "", orderBy, " OPTION (FAST 100)");
                var aspStream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                aspStream.Initialize(sqlSelect, CommandType.Text, CommandBehavior.Default, connection => new DbParameter[] { connection.CreateParameter("@Akt_Id", () => akt_Id, DbType.Int32, 4, 10, 0) }, CreateNewAktenPoco, extendedDataAction, extendedDataContext);
                return aspStream;
            }, (Stream)null);
        }

        /// <summary>
        /// Opens and disposes its own connection around the unfiltered overload.
        /// </summary>
        public IEnumerable<AktenPoco> GetAllAkten()
        {
            return ExceptionManager.Process(() =>
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                    return GetAllAkten(connection);
            }, Enumerable.Empty<AktenPoco>());
        }
        public IEnumerable<AktenPoco> GetAllAkten(IDatabaseConnection connection)
        {
            return ExceptionManager.Process(() =>
            {
                string permSql = GeneratePermissionSqlAkten();
                string orderBy = GetAktenOrderBy("");
                // Placeholders {3} and {4} are filled with empty strings, so there is no WHERE
                // clause and every row of the table is returned, followed by any order-by text.
                string sqlSelect = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}", AktenDefaulSqlColums, AktenTableName, AktenJoin, "", "", permSql, !string.IsNullOrEmpty(orderBy) ? " ORDER BY " : "", orderBy);

                // No parameters are needed because the statement has no filter.
                using (var dataReader = connection.ExecuteReader(sqlSelect, CommandType.Text, CommandBehavior.Default))

                    return GetAll(dataReader, IsAkten, CreateNewAktenPoco).ToList();
            }, Enumerable.Empty<AktenPoco>());
        }
        /// <summary>
        /// Stream form of the unfiltered query, which sends a row count followed by all rows.
        /// </summary>
        public Stream GetAllAktenAsStream(Action<Object, Object> extendedDataAction = null, Object extendedDataContext = null)
        {
            return ExceptionManager.Process(() =>
            {
                string permSql = GeneratePermissionSqlAkten();
                string orderBy = GetAktenOrderBy("");
                // Uses the same placeholder layout as the Akt_Id stream query, but {3} and {4} are
                // empty, so both statements cover the whole table.
                string sqlSelect = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}", AktenTableName, AktenDefaulSqlColums, AktenJoin, "", "", permSql, !string.IsNullOrEmpty(orderBy) ? " ORDER BY " : "", orderBy, " OPTION (FAST 100)");
                var aspStream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                // Returns an empty parameter array for each connection because the SQL has no
                // parameters.
                aspStream.Initialize(sqlSelect, CommandType.Text, CommandBehavior.Default, connection => new DbParameter[] { }, CreateNewAktenPoco, extendedDataAction, extendedDataContext);
                return aspStream;
            }, (Stream)null);
        }

        /// <summary>
        /// Opens its own connection for the Ps_Id query and disposes it after the connection
        /// overload returns.
        /// </summary>
        public IEnumerable<AktenPoco> GetAllAktenByPsId(int? ps_Id)
        {
            return ExceptionManager.Process(() =>
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                    return GetAllAktenByPsId(connection, ps_Id);
            }, Enumerable.Empty<AktenPoco>());
        }
    }
}
