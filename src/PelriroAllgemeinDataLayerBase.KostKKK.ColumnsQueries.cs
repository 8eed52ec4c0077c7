using System;
using System.Linq;

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    /// <summary>
    /// Provides access to the persistent storage and retrieval of PelriroPersistentObject objects. Custom logic can be added to and existing methods overridden in the class it derives from.
    /// </summary>
    public abstract partial class PelriroAllgemeinDataLayerBase
    {
        /// <summary>
        /// Gets the type's database table's columns mapping in a DatabaseTableColumnInformation object.
        /// </summary>
        public Daltetec.Framework.Server.Core.Infrastructure.DataAccess.IDatabaseTableColumnInformation GetKostKKKDatabaseTableColumnInformation
        {
            // The mapping is built once, on first access, and the same instance is returned
            // afterwards.
            get
            {
                // If not already done, create database column mapping information
                if (_KostKKKDatabaseTableColumnInformation == null)
                {
                    _KostKKKDatabaseTableColumnInformation = new Daltetec.Framework.Server.Core.Infrastructure.DataAccess.DatabaseTableColumnInformation();
                    _KostKKKDatabaseTableColumnInformation.TableName = KostKKKTableName;
                    // Dictionary keys are the plain column names, while ColumnName holds the
                    // bracketed SQL identifier used in statements.
                    _KostKKKDatabaseTableColumnInformation.Columns.Add("KKk_Id", new Daltetec.Framework.Server.Core.Infrastructure.DataAccess.DatabaseColumnInformation() { ColumnName = "[KKk_Id]", DataType = System.Data.DbType.Int32, IsNullable = false, SqlDataType= System.Data.SqlDbType.Int });
                    _KostKKKDatabaseTableColumnInformation.Columns.Add("Ps_Id", new Daltetec.Framework.Server.Core.Infrastructure.DataAccess.DatabaseColumnInformation() { ColumnName = "[Ps_Id]", DataType = System.Data.DbType.Int32, IsNullable = false, SqlDataType= System.Data.SqlDbType.Int });
                    _KostKKKDatabaseTableColumnInformation.Columns.Add("KKk_DiffKostId", new Daltetec.Framework.Server.Core.Infrastructure.DataAccess.DatabaseColumnInformation() { ColumnName = "[KKk_DiffKostId]", DataType = System.Data.DbType.Int32, IsNullable = true, SqlDataType= System.Data.SqlDbType.Int });
                    _KostKKKDatabaseTableColumnInformation.Columns.Add("KKk_Bez", new Daltetec.Framework.Server.Core.Infrastructure.DataAccess.DatabaseColumnInformation() { ColumnName = "[KKk_Bez]", DataType = System.Data.DbType.String, IsNullable = true, SqlDataType= System.Data.SqlDbType.NVarChar });
                    _KostKKKDatabaseTableColumnInformation.Columns.Add("KKk_Kurz", new Daltetec.Framework.Server.Core.Infrastructure.DataAccess.DatabaseColumnInformation() { ColumnName = "[KKk_Kurz]", DataType = System.Data.DbType.String, IsNullable = false, SqlDataType= System.Data.SqlDbType.NVarChar });
                    _KostKKKDatabaseTableColumnInformation.Columns.Add("KKk_Sort", new Daltetec.Framework.Server.Core.Infrastructure.DataAccess.DatabaseColumnInformation() { ColumnName = "[KKk_Sort]", DataType = System.Data.DbType.Int32, IsNullable = false, SqlDataType= System.Data.SqlDbType.Int });
                    _KostKKKDatabaseTableColumnInformation.Columns.Add("KKk_Eing", new Daltetec.Framework.Server.Core.Infrastructure.DataAccess.DatabaseColumnInformation() { ColumnName = "[KKk_Eing]", DataType = System.Data.DbType.Int32, IsNullable = true, SqlDataType= System.Data.SqlDbType.Int });
                    _KostKKKDatabaseTableColumnInformation.Columns.Add("KKk_Maske", new Daltetec.Framework.Server.Core.Infrastructure.DataAccess.DatabaseColumnInformation() { ColumnName = "[KKk_Maske]", DataType = System.Data.DbType.String, IsNullable = true, SqlDataType= System.Data.SqlDbType.NVarChar });
                    _KostKKKDatabaseTableColumnInformation.Columns.Add("KKk_KsNrvon", new Daltetec.Framework.Server.Core.Infrastructure.DataAccess.DatabaseColumnInformation() { ColumnName = "[KKk_KsNrvon]", DataType = System.Data.DbType.String, IsNullable = true, SqlDataType= System.Data.SqlDbType.NVarChar });
                    _KostKKKDatabaseTableColumnInformation.Columns.Add("KKk_KsNrbis", new Daltetec.Framework.Server.Core.Infrastructure.DataAccess.DatabaseColumnInformation() { ColumnName = "[KKk_KsNrbis]", DataType = System.Data.DbType.String, IsNullable = true, SqlDataType= System.Data.SqlDbType.NVarChar });
                    _KostKKKDatabaseTableColumnInformation.Columns.Add("KKk_Sperre", new Daltetec.Framework.Server.Core.Infrastructure.DataAccess.DatabaseColumnInformation() { ColumnName = "[KKk_Sperre]", DataType = System.Data.DbType.Int32, IsNullable = true, SqlDataType= System.Data.SqlDbType.Int });
                    _KostKKKDatabaseTableColumnInformation.Columns.Add("KKk_KzMenge", new Daltetec.Framework.Server.Core.Infrastructure.DataAccess.DatabaseColumnInformation() { ColumnName = "[KKk_KzMenge]", DataType = System.Data.DbType.Int32, IsNullable = true, SqlDataType= System.Data.SqlDbType.Int });
                    _KostKKKDatabaseTableColumnInformation.Columns.Add("KKk_KzVerarb", new Daltetec.Framework.Server.Core.Infrastructure.DataAccess.DatabaseColumnInformation() { ColumnName = "[KKk_KzVerarb]", DataType = System.Data.DbType.Int32, IsNullable = true, SqlDataType= System.Data.SqlDbType.Int });
                    _KostKKKDatabaseTableColumnInformation.Columns.Add("KKk_Datum", new Daltetec.Framework.Server.Core.Infrastructure.DataAccess.DatabaseColumnInformation() { ColumnName = "[KKk_Datum]", DataType = System.Data.DbType.DateTime, IsNullable = true, SqlDataType= System.Data.SqlDbType.DateTime });
                    _KostKKKDatabaseTableColumnInformation.Columns.Add("KKk_Mitarb", new Daltetec.Framework.Server.Core.Infrastructure.DataAccess.DatabaseColumnInformation() { ColumnName = "[KKk_Mitarb]", DataType = System.Data.DbType.Int32, IsNullable = true, SqlDataType= System.Data.SqlDbType.Int });
                    _KostKKKDatabaseTableColumnInformation.Columns.Add("IDKostAufbau", new Daltetec.Framework.Server.Core.Infrastructure.DataAccess.DatabaseColumnInformation() { ColumnName = "[IDKostAufbau]", DataType = System.Data.DbType.Int32, IsNullable = true, SqlDataType= System.Data.SqlDbType.Int });
                    // RowVersion maps to a non-null SQL timestamp read as binary.
                    _KostKKKDatabaseTableColumnInformation.Columns.Add("RowVersion", new Daltetec.Framework.Server.Core.Infrastructure.DataAccess.DatabaseColumnInformation() { ColumnName = "[RowVersion]", DataType = System.Data.DbType.Binary, IsNullable = false, SqlDataType= System.Data.SqlDbType.Timestamp });
                }
                // Return database column mapping information
                return _KostKKKDatabaseTableColumnInformation;
            }
        }

        /// <summary>
        /// Creates the permission where statments for KostKKKPoco objects.
        /// </summary>
        private string GeneratePermissionSqlKostKKK()
        {
            // An empty string means no permission restriction is added anywhere it is used.
            return string.Empty;
        }

        /// <summary>
        /// Gets the KostKKKPoco's filter condition.
        /// </summary>
        /// <param name="connection">The connection to use.</param>
        /// <param name="filterTemplate">The KostKKKPoco's filter template.</param>
        /// <param name="includePermissions">Indicates wether to include permissions statements or not.</param>
        public Daltetec.Framework.Server.Core.Infrastructure.DataAccess.DatabaseConditionResult GetKostKKKFilterCondition(Daltetec.Framework.Server.Core.Infrastructure.DataAccess.IDatabaseConnection connection, Daltetec.Pelriro.Shared.Core.Allgemein.KostKKKPoco filterTemplate, bool includePermissions = true)
        {
            // A null template means no condition at all, and the caller then reads without a
            // WHERE.
            if (filterTemplate == null)
            {
                return null;
            }

            Daltetec.Framework.Shared.Core.BasicServices.IFilterConditions filterConditions = filterTemplate;
            if (filterConditions == null)
            {
                return null;
            }
            // Filter values become DB parameters, not literals. Custom properties are resolved
            // through SetCustomConditionParameter.
            var result = Daltetec.Framework.Server.Core.Infrastructure.DataAccess.DatabaseConditionCreator.CreateDatabaseCondition(filterConditions.FilterConditions, GetKostKKKDatabaseTableColumnInformation, connection, (propertyName, conditionParameter, dbConnection) => SetCustomConditionParameter(propertyName, conditionParameter, dbConnection));
            if (result == null)
            {
                // A null result from the condition creator is passed on and treated the same as
                // "no filter".
                return null;
            }

            if (result.HasErrors)
            {
                // Condition-building errors surface as a fault exception rather than as a query
                // with a partial condition.
                throw result.Error.CreateFaultException();
            }

            if (includePermissions)
            {
                // Create permission statements
                string permissionFilterPart = GeneratePermissionSqlKostKKK();
                // Add permissions statements. If there are some
                if (!string.IsNullOrEmpty(result.Condition))
                {
                    // The permission part goes first and " AND " is inserted only when it is
                    // non-empty. For example, permission "" and condition "X = @p" give "X = @p",
                    // while permission "P" gives "P AND X = @p".
                    result.Condition = string.Format("{0}{1}{2}",
                                                     permissionFilterPart,
                                                     (string.IsNullOrEmpty(permissionFilterPart) ? "" : " AND "),
                                                     result.Condition);
                }
                else
                {
                    // With no filter condition the permission part alone becomes the condition.
                    // When both are empty the result is null, so callers add no WHERE.
                    result.Condition = string.IsNullOrEmpty(permissionFilterPart) ? null : permissionFilterPart;
                }
            }
            return result;
        }

        public System.Collections.Generic.IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.KostKKKPoco> GetKostKKKByTemplate(Daltetec.Pelriro.Shared.Core.Allgemein.KostKKKPoco template)
        {
            // The empty sequence is the value passed to ExceptionManager.Process for the failure
            // case.
            return ExceptionManager.Process(() =>
            {
                // Get a new database connection from the PelriroServices's database connection manager
                using (Daltetec.Framework.Server.Core.Infrastructure.DataAccess.IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
                {
                    // Call the public method that takes a database connection
                    return GetKostKKKByTemplate(connection, template);
                }
            }, System.Linq.Enumerable.Empty<Daltetec.Pelriro.Shared.Core.Allgemein.KostKKKPoco>());
        }

        /// <summary>
        /// Gets all KostKKKPoco objects according to filter.
        /// </summary>
        /// <param name="connection">Database connection used.</param>
        /// <param name="template">The filter to define what KostKKKPoco are looked for and loaded.</param>
        /// <returns>The KostKKKPoco data queried from the database.</returns>
        public System.Collections.Generic.IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.KostKKKPoco> GetKostKKKByTemplate(Daltetec.Framework.Server.Core.Infrastructure.DataAccess.IDatabaseConnection connection, Daltetec.Pelriro.Shared.Core.Allgemein.KostKKKPoco template)
        {
            // Wrapped in Process even though the connection-less overload already wraps its call,
            // so direct callers of this overload get the same handling.
            return ExceptionManager.Process(() =>
            {
                // Create condition
                var condition = GetKostKKKFilterCondition(connection, template);
                // A missing or empty condition drops the WHERE clause, so a template with no
                // filter values reads the whole table.
                string filterCondition = condition == null ? "" : (string.IsNullOrEmpty(condition.Condition) ? "" : string.Format(" WHERE {0}", condition.Condition));
                // Create SQL statement
                var sql = string.Format("SELECT {0} FROM {1}{2}{3}", GetKostKKKDefaulSqlColumsFromTemplate(template), KostKKKTableName, KostKKKJoin, filterCondition);
                // Create and execute DbCommand
                using (var dataReader = connection.ExecuteReader(sql, System.Data.CommandType.Text, System.Data.CommandBehavior.Default, condition == null ? null : condition.DbParameter))
                {
                    // Get all objects
                    return GetAllByTemplate(dataReader, template, CreateNewKostKKKPocoByTemplate).ToList();
                }
            }, System.Linq.Enumerable.Empty<Daltetec.Pelriro.Shared.Core.Allgemein.KostKKKPoco>());
        }

        /// <summary>
        /// Gets a stream that generates all KostKKKPoco objects serialized.
        /// </summary>
        /// <param name="template">The KostKKKPoco to be loaded.</param>
        /// <param name="extendedDataAction">An action to fill an extended data part in the StreamHeader, it will be generated once the query terminates.</param>
        /// <param name="extendedDataContext">The context passed to the extended data action.</param>
        public System.IO.Stream GetKostKKKByTemplateAsStream(Daltetec.Pelriro.Shared.Core.Allgemein.KostKKKPoco template, System.Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            // null is passed as the failure value, so callers of the stream method must handle a
            // null stream.
            return ExceptionManager.Process(() =>
            {
                // A new stream instance is resolved on each call, so streams never share state.
                Daltetec.Framework.Server.Core.Infrastructure.DataAccess.AsyncSerializePocoStream result = ServiceLocator.GetInstance<Daltetec.Framework.Server.Core.Infrastructure.DataAccess.AsyncSerializePocoStream>();
                // The SQL is built inside this callback because the filter condition needs a
                // database connection, and the stream supplies that connection only when it runs
                // the query.
                result.InitializeByTemplate((connection) =>
                {
                    // Create condition
                    var condition = GetKostKKKFilterCondition(connection, template);
                    // A null result or an empty condition text gives no WHERE clause at all, so
                    // the query returns every row.
                    string filterCondition = condition == null ? "" : (string.IsNullOrEmpty(condition.Condition) ? "" : string.Format(" WHERE {0}", condition.Condition));
                    // Create SQL statement
                    var sql = string.Format("SELECT COUNT_BIG(*) FROM {1}{2}{3}; SELECT {0} FROM {1}{2}{3}{4}", GetKostKKKDefaulSqlColumsFromTemplate(template), KostKKKTableName, KostKKKJoin, filterCondition, " OPTION (FAST 100)");
                    // Return sql statement and parameters
                    return System.Tuple.Create(sql, condition == null ? null : condition.DbParameter);
                }, System.Data.CommandType.Text, System.Data.CommandBehavior.Default, (r, p) =>
                {
                    // p is the template passed as the last argument to InitializeByTemplate. It
                    // shapes which columns each object is filled from.
                    return CreateNewKostKKKPocoByTemplate(r, (Daltetec.Pelriro.Shared.Core.Allgemein.KostKKKPoco)p);
                }, extendedDataAction, extendedDataContext, template);
                // Now return the result
                return result;
            }, null);
    }

        /// <summary>
        /// Gets all KostKKKPoco objects .
        /// </summary>
        /// <returns>The KostKKKPoco data queried from the database.</returns>
        public System.Collections.Generic.IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.KostKKKPoco> GetAllKostKKK(System.Int32 kKk_Id)
        {
            // Opens its own connection and disposes it once the list is returned.
            return ExceptionManager.Process(() =>
            {
                // Get a new database connection from the PelriroServices's database connection manager
                using (Daltetec.Framework.Server.Core.Infrastructure.DataAccess.IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
                {
                    // Call the public method that takes a database connection
                    return GetAllKostKKK(connection, kKk_Id);
                }
            }, System.Linq.Enumerable.Empty<Daltetec.Pelriro.Shared.Core.Allgemein.KostKKKPoco>());
            
            }

        /// <summary>
        /// Gets all KostKKKPoco objects.
        /// </summary>
        /// <param name="connection">Database connection used.</param>
        /// <returns>The KostKKKPoco data queried from the database.</returns>
        public System.Collections.Generic.IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.KostKKKPoco> GetAllKostKKK(Daltetec.Framework.Server.Core.Infrastructure.DataAccess.IDatabaseConnection connection, System.Int32 kKk_Id)
        {
            return ExceptionManager.Process(() =>
            {
                // The permission part is appended right after the id condition.
                string permissionFilterPart = GeneratePermissionSqlKostKKK();
                // Passing "" asks for the default order. An empty result leaves out ORDER BY
                // entirely.
                string orderBy = GetKostKKKOrderBy("");
                 // Create SQL statement
                var sql = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}", KostKKKDefaulSqlColums, KostKKKTableName, KostKKKJoin, " WHERE ", "[dbo].[KostKKK].[KKk_Id] = @KKk_Id", permissionFilterPart, string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy);
                // The Int32 parameter is declared with size 4, precision 10 and scale 0. Its value
                // is read through the lambda.
                using (var dataReader = connection.ExecuteReader(sql, System.Data.CommandType.Text, System.Data.CommandBehavior.Default, connection.CreateParameter("@KKk_Id", (System.Func<System.Object>)(() => (object)kKk_Id), System.Data.DbType.Int32, 4, (Byte)10, (Byte)0)))
                {
                    // The list is built before the using block ends and disposes the reader, so
                    // the rows are read while it is still open.
                    return GetAll<Daltetec.Pelriro.Shared.Core.Allgemein.KostKKKPoco>(dataReader, IsKostKKK, CreateNewKostKKKPoco).ToList();
                }
            }, System.Linq.Enumerable.Empty<Daltetec.Pelriro.Shared.Core.Allgemein.KostKKKPoco>());
        }

        /// <summary>
        /// Gets a stream that generates all KostKKKPoco objects .
        /// </summary>
        /// <param name="extendedDataAction">An action to fill an extended data part in the StreamHeader, it will be generated once the query terminates.</param>
        /// <param name="extendedDataContext">The context passed to the extended data action.</param>
        public System.IO.Stream GetAllKostKKKAsStream(System.Int32 kKk_Id, System.Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() =>
            {
                
                string permissionFilterPart = GeneratePermissionSqlKostKKK();
                string orderBy = GetKostKKKOrderBy("");
                 // Create SQL statement
                var sql = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}", KostKKKTableName, KostKKKDefaulSqlColums, KostKKKJoin, " WHERE ", "[dbo].[KostKKK].[KKk_Id] = @KKk_Id", permissionFilterPart, string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy, " OPTION (FAST 100)");
                Daltetec.Framework.Server.Core.Infrastructure.DataAccess.AsyncSerializePocoStream result = ServiceLocator.GetInstance<Daltetec.Framework.Server.Core.Infrastructure.DataAccess.AsyncSerializePocoStream>();
                // The parameter is created from whatever connection the stream uses when it runs,
                // not from one opened here.
                result.Initialize(sql, System.Data.CommandType.Text, System.Data.CommandBehavior.Default, (connection) => new System.Data.Common.DbParameter[] { connection.CreateParameter("@KKk_Id", (System.Func<System.Object>)(() => (object)kKk_Id), System.Data.DbType.Int32, 4, (Byte)10, (Byte)0) }, CreateNewKostKKKPoco, extendedDataAction, extendedDataContext);
                return result;
            }, null);
    }

        /// <summary>
        /// Gets all KostKKKPoco objects .
        /// </summary>
        /// <returns>The KostKKKPoco data queried from the database.</returns>
        public System.Collections.Generic.IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.KostKKKPoco> GetAllKostKKK()
        {
            return ExceptionManager.Process(() =>
            {
                // Get a new database connection from the PelriroServices's database connection manager
                using (Daltetec.Framework.Server.Core.Infrastructure.DataAccess.IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
                {
                    // Call the public method that takes a database connection
                    return GetAllKostKKK(connection);
                }
            }, System.Linq.Enumerable.Empty<Daltetec.Pelriro.Shared.Core.Allgemein.KostKKKPoco>());
            
            }

        /// <summary>
        /// Gets all KostKKKPoco objects.
        /// </summary>
        /// <param name="connection">Database connection used.</param>
        /// <returns>The KostKKKPoco data queried from the database.</returns>
        public System.Collections.Generic.IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.KostKKKPoco> GetAllKostKKK(Daltetec.Framework.Server.Core.Infrastructure.DataAccess.IDatabaseConnection connection)
        {
            return ExceptionManager.Process(() =>
            {
                // With no WHERE here, the permission part is appended straight after the join.
                string permissionFilterPart = GeneratePermissionSqlKostKKK();
                string orderBy = GetKostKKKOrderBy("");
                 // Create SQL statement
                var sql = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}", KostKKKDefaulSqlColums, KostKKKTableName, KostKKKJoin, "", "", permissionFilterPart, string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy);
                using (var dataReader = connection.ExecuteReader(sql, System.Data.CommandType.Text, System.Data.CommandBehavior.Default))
                {
                    // The rows are materialised here for the same reason: the reader is disposed
                    // when the using block ends.
                    return GetAll<Daltetec.Pelriro.Shared.Core.Allgemein.KostKKKPoco>(dataReader, IsKostKKK, CreateNewKostKKKPoco).ToList();
                }
            }, System.Linq.Enumerable.Empty<Daltetec.Pelriro.Shared.Core.Allgemein.KostKKKPoco>());
        }

        /// <summary>
        /// Gets a stream that generates all KostKKKPoco objects .
        /// </summary>
        /// <param name="extendedDataAction">An action to fill an extended data part in the StreamHeader, it will be generated once the query terminates.</param>
        /// <param name="extendedDataContext">The context passed to the extended data action.</param>
        public System.IO.Stream GetAllKostKKKAsStream(System.Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() =>
            {
                
                string permissionFilterPart = GeneratePermissionSqlKostKKK();
                string orderBy = GetKostKKKOrderBy("");
                 // Create SQL statement
                var sql = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}", KostKKKTableName, KostKKKDefaulSqlColums, KostKKKJoin, "", "", permissionFilterPart, string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy, " OPTION (FAST 100)");
                Daltetec.Framework.Server.Core.Infrastructure.DataAccess.AsyncSerializePocoStream result = ServiceLocator.GetInstance<Daltetec.Framework.Server.Core.Infrastructure.DataAccess.AsyncSerializePocoStream>();
                // An empty array, because this query has no parameters.
                result.Initialize(sql, System.Data.CommandType.Text, System.Data.CommandBehavior.Default, (connection)=> new System.Data.Common.DbParameter[] {  }, CreateNewKostKKKPoco, extendedDataAction, extendedDataContext);
                return result;
            }, null);
    }

        /// <summary>
        /// Gets all KostKKKPoco objects for the given Ps_Id.
        /// </summary>
        /// <returns>The KostKKKPoco data queried from the database.</returns>
        public System.Collections.Generic.IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.KostKKKPoco> GetAllKostKKKByPs_Id(System.Int32 ps_Id)
        {
            return ExceptionManager.Process(() =>
            {
                // Get a new database connection from the PelriroServices's database connection manager
                using (Daltetec.Framework.Server.Core.Infrastructure.DataAccess.IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
                {
                    // Call the public method that takes a database connection
                    return GetAllKostKKKByPs_Id(connection, ps_Id);
                }
            }, System.Linq.Enumerable.Empty<Daltetec.Pelriro.Shared.Core.Allgemein.KostKKKPoco>());
        }

        /// <summary>
        /// Gets all KostKKKPoco objects for the given Ps_Id.
        /// </summary>
        /// <param name="connection">Database connection used.</param>
        /// <returns>The KostKKKPoco data queried from the database.</returns>
        public System.Collections.Generic.IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.KostKKKPoco> GetAllKostKKKByPs_Id(Daltetec.Framework.Server.Core.Infrastructure.DataAccess.IDatabaseConnection connection, System.Int32 ps_Id)
        {
            return ExceptionManager.Process(() =>
            {
                string permissionFilterPart = GeneratePermissionSqlKostKKK();
                string orderBy = GetKostKKKOrderBy("");
                 // Create SQL statement
                var sql = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}", KostKKKDefaulSqlColums, KostKKKTableName, KostKKKJoin, " WHERE ", "[dbo].[KostKKK].[Ps_Id] = @Ps_Id", permissionFilterPart, string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy);
                // Same parameter shape as the id lookup, bound to @Ps_Id.
                using (var dataReader = connection.ExecuteReader(sql, System.Data.CommandType.Text, System.Data.CommandBehavior.Default, connection.CreateParameter("@Ps_Id", (System.Func<System.Object>)(() => (object)ps_Id), System.Data.DbType.Int32, 4, (Byte)10, (Byte)0)))
                {
                    // The list is built before the reader is disposed.
                    return GetAll<Daltetec.Pelriro.Shared.Core.Allgemein.KostKKKPoco>(dataReader, IsKostKKK, CreateNewKostKKKPoco).ToList();
                }
            }, System.Linq.Enumerable.Empty<Daltetec.Pelriro.Shared.Core.Allgemein.KostKKKPoco>());
        }

        /// <summary>
        /// Gets a stream that generates all KostKKKPoco objects for the given Ps_Id.
        /// </summary>
        /// <param name="extendedDataAction">An action to fill an extended data part in the StreamHeader, it will be generated once the query terminates.</param>
        /// <param name="extendedDataContext">The context passed to the extended data action.</param>
        public System.IO.Stream GetAllKostKKKByPs_IdAsStream(System.Int32 ps_Id, System.Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() =>
            {
                
                string permissionFilterPart = GeneratePermissionSqlKostKKK();
                string orderBy = GetKostKKKOrderBy("");
                 // Create SQL statement
                var sql = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}", KostKKKTableName, KostKKKDefaulSqlColums, KostKKKJoin, " WHERE ", "[dbo].[KostKKK].[Ps_Id] = @Ps_Id", permissionFilterPart, string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy, " OPTION (FAST 100)");
                Daltetec.Framework.Server.Core.Infrastructure.DataAccess.AsyncSerializePocoStream result = ServiceLocator.GetInstance<Daltetec.Framework.Server.Core.Infrastructure.DataAccess.AsyncSerializePocoStream>();
                // The @Ps_Id parameter is created per connection, as in the id stream.
                result.Initialize(sql, System.Data.CommandType.Text, System.Data.CommandBehavior.Default, (connection) => new System.Data.Common.DbParameter[] { connection.CreateParameter("@Ps_Id", (System.Func<System.Object>)(() => (object)ps_Id), System.Data.DbType.Int32, 4, (Byte)10, (Byte)0) }, CreateNewKostKKKPoco, extendedDataAction, extendedDataContext);
                return result;
            }, null);
    }
}
}
