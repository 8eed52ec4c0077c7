/*
 * Reads and writes rows of the tFinanzamt_Kommunikation link table, which is keyed by the pair
 * flFinanzamt and flKommunikation, as members of the partial data layer class. The template query
 * passes the template's filter conditions through the cached column metadata to get a WHERE clause
 * and its parameters. It then runs a SELECT and maps each row to a FinanzamtKommunikationPoco. The
 * key-based and unfiltered reads build SQL from the default column list, join text and optional
 * ORDER BY, and return either a materialized list or an AsyncSerializePocoStream that runs a count
 * statement before the select. CreateInsertOrUpdateCommand builds, without running it, an
 * insert-if-absent command whose SQL form depends on the server's major version.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Shared.Core.BasicServices;
using Daltetec.Pelriro.Shared.Core.OffenePosten;
using Daltetec.Pelriro.Shared.Core.Allgemein;
using System.Data.Common;
using System.Data;

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    public abstract partial class PelriroAllgemeinDataLayerBase
    {
        #region tFinanzamt_Kommunikation - DefaulSqlColums




        #endregion

        #region tFinanzamt_Kommunikation - WatcherFactory 

        /// <summary>
        /// This methode create a '<see cref="DatabaseWatcher{T}"/>'
        /// </summary>
        /// <returns><see cref="DatabaseWatcher{T}"/></returns>
        public WatcherBase<FinanzamtKommunikationPoco> CreateFinanzamtKommunikationWatcher()
        {
            // The watcher gets the service locator and the row-to-poco factory as a delegate, so
            // it builds pocos the same way as the GetAll queries do.
            return new FinanzamtKommunikationWatcher(this.ServiceLocator, this.CreateNewtFinanzamt_KommunikationPoco);
        }

        #endregion

        #region tFinanzamt_Kommunikation - DatabaseTableColumnInformation


        /// <summary>
        /// Liefert die DatabaseTableColumnInformation der Tabelle tFinanzamt_Kommunikation
        /// </summary>
        public IDatabaseTableColumnInformation GettFinanzamt_KommunikationDatabaseTableColumnInformation
        {
            get
            {
                // The column metadata is built on the first read of this property and the same
                // instance is returned on every later read.
                if (this._tFinanzamt_KommunikationDatabaseTableColumnInformation == null)
                {
                    this._tFinanzamt_KommunikationDatabaseTableColumnInformation = new DatabaseTableColumnInformation();
                    this._tFinanzamt_KommunikationDatabaseTableColumnInformation.TableName = tFinanzamt_KommunikationTableName;
                    // The dictionary key is the bare column name, while ColumnName holds the
                    // bracketed form used in SQL text.
                    this._tFinanzamt_KommunikationDatabaseTableColumnInformation.Columns.Add("flFinanzamt", new DatabaseColumnInformation { ColumnName = "[flFinanzamt]", DataType = DbType.Int32, IsNullable = false, SqlDataType = SqlDbType.Int });
                    this._tFinanzamt_KommunikationDatabaseTableColumnInformation.Columns.Add("flKommunikation", new DatabaseColumnInformation { ColumnName = "[flKommunikation]", DataType = DbType.Int32, IsNullable = false, SqlDataType = SqlDbType.Int });
                    // RowVersion is a server-maintained Timestamp column. Its binary type matches
                    // the binary(8) column of the table variable in CreateInsertOrUpdateCommand.
                    this._tFinanzamt_KommunikationDatabaseTableColumnInformation.Columns.Add("RowVersion", new DatabaseColumnInformation { ColumnName = "[RowVersion]", DataType = DbType.Binary, IsNullable = false, SqlDataType = SqlDbType.Timestamp });
                }

                return this._tFinanzamt_KommunikationDatabaseTableColumnInformation;
            }
        }

        #endregion

        #region tFinanzamt_Kommunikation - GeneratePermissionSql

        /// <summary>
        /// Generate PermissionSql für Tabelle tFinanzamt_Kommunikation
        /// </summary>
        /// <returns></returns>
        private string GeneratePermissionSqltFinanzamt_Kommunikation()
        {
            // Returns an empty string. GetFinanzamtKommunikationFilterCondition reads that as no
            // permission restriction, and the GetAll queries append it as-is, so it adds nothing
            // to their SQL.
            string sql = string.Empty;

            return sql;
        }
        #endregion

        #region tFinanzamt_Kommunikation - FilterCondition

        /// <summary>
        /// FilterCondition für allgemeine Filter Conditions
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="filterTemplate"></param>
        /// <param name="includePermissions"></param>
        /// <returns></returns>
        public DatabaseConditionResult GetFinanzamtKommunikationFilterCondition(IDatabaseConnection connection, FinanzamtKommunikationPoco filterTemplate, bool includePermissions = true)
        {
            // A null template, or one that does not implement IFilterConditions, yields null,
            // which every caller here turns into a query with no WHERE clause and no parameters.
            if (filterTemplate == null) return null;
            var filter = filterTemplate as IFilterConditions;
            if (filter == null) return null;

            // The condition creator turns the template's filter conditions into condition text
            // plus DbParameters, using the column metadata above. The callback hands each column,
            // condition parameter and connection on to SetCustomConditionParameter.
            var filterResult = DatabaseConditionCreator.CreateDatabaseCondition(filter.FilterConditions, this.GettFinanzamt_KommunikationDatabaseTableColumnInformation, connection, (columnName, conditionParameter, c) =>
            {
                return SetCustomConditionParameter(columnName, conditionParameter, c);
            });

            if (filterResult == null) return null;

            if (filterResult.HasErrors)
            {
                // A condition with errors is not returned in part; it is raised as a fault
                // exception, which aborts the enclosing query.
                throw filterResult.Error.CreateFaultException();
            }

            if (includePermissions)
            {
                string permissionSql = GeneratePermissionSqltFinanzamt_Kommunikation();
                if (!string.IsNullOrEmpty(filterResult.Condition))
                {
                    // Example: with condition "[flFinanzamt] = @p0" and empty permission SQL the
                    // result stays "[flFinanzamt] = @p0"; with permission SQL P it becomes "P AND
                    // [flFinanzamt] = @p0".
                    filterResult.Condition = string.Format("{0}{1}{2}", permissionSql, string.IsNullOrEmpty(permissionSql) ? "" : " AND ", filterResult.Condition);
                }
                else
                {
                    // With no filter condition the permission SQL stands alone, or null when it is
                    // empty too, so callers emit no WHERE.
                    filterResult.Condition = string.IsNullOrEmpty(permissionSql) ? null : permissionSql;
                }
            }

            return filterResult;
        }
        #endregion

        #region tFinanzamt_Kommunikation - GetFinanzamtKommunikationByTemplate

        /// <summary>
        /// This methode return a IEnumerable of selected FinanzamtKommunikationPoco with Query
        /// </summary>
        /// <returns>Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtKommunikationPoco IEnumerable</returns>
        public IEnumerable<FinanzamtKommunikationPoco> GetFinanzamtKommunikationByTemplate(FinanzamtKommunikationPoco template)
        {
            // The connection-less overload only opens a connection and delegates. An empty
            // sequence is passed to Process as the alternative result.
            return this.ExceptionManager.Process(() =>
            {
                // The connection is disposed when this block ends. The delegated overload has
                // already materialized its rows with ToList by then.
                using (var connection = this.DatabaseConnectionsManager.CreateConnection())
                {
                    return this.GetFinanzamtKommunikationByTemplate(connection, template);
                }
            }, Enumerable.Empty<FinanzamtKommunikationPoco>());
        }

        /// <summary>
        /// This methode return a IEnumerable of selected FinanzamtKommunikationPoco with Query
        /// </summary>
        /// <param name="connection">database connection for query depending Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtKommunikationPoco</param>
        /// <returns>Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtKommunikationPoco IEnumerable</returns>
        public IEnumerable<FinanzamtKommunikationPoco> GetFinanzamtKommunikationByTemplate(IDatabaseConnection connection, FinanzamtKommunikationPoco template)
        {
            return this.ExceptionManager.Process(() =>
            {
                var filterResult = this.GetFinanzamtKommunikationFilterCondition(connection, template);
                // Example: a condition "X" becomes " WHERE X". A null result or empty condition
                // gives an empty string, so every row is selected.
                var condition = filterResult == null ? "" : string.IsNullOrEmpty(filterResult.Condition) ? "" : string.Format(" WHERE {0}", filterResult.Condition);

                // The column list comes from the template rather than from the fixed default list
                // used by the GetAll queries, and no ORDER BY is added.
                var sql = string.Format("SELECT {0} FROM {1}{2}{3}",
                    GettFinanzamt_KommunikationDefaulSqlColumsFromTemplate(template),
                    tFinanzamt_KommunikationTableName,
                    tFinanzamt_KommunikationJoin,
                    condition);

                // The filter result's parameters are bound when there is a filter result;
                // otherwise the query runs without parameters.
                using (var reader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default, filterResult == null ? null : filterResult.DbParameter))
                {
                    // The template-aware factory maps each row. ToList reads every row before the
                    // reader is disposed.
                    return GetAllByTemplate(reader, template, this.CreateNewtFinanzamt_KommunikationPocoByTemplate).ToList();
                }
            }, Enumerable.Empty<FinanzamtKommunikationPoco>());
        }

        /// <summary>
        /// This methode return a Stream of selected FinanzamtKommunikationPoco with Query
        /// </summary>
        /// <returns>Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtKommunikationPoco Stream</returns>
        public System.IO.Stream GetFinanzamtKommunikationByTemplateAsStream(FinanzamtKommunikationPoco template, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return this.ExceptionManager.Process(() =>
            {
                // The serializer is returned as the stream itself. Its SQL is not built here: the
                // callback below builds it when the serializer supplies a connection.
                var serializer = this.ServiceLocator.GetInstance<AsyncSerializePocoStream>();

                serializer.InitializeByTemplate(
                    connection =>
                    {
                        var filterResult = this.GetFinanzamtKommunikationFilterCondition(connection, template);
                        var condition = filterResult == null ? "" : string.IsNullOrEmpty(filterResult.Condition) ? "" : string.Format(" WHERE {0}", filterResult.Condition);

                        // Two statements in one batch. A COUNT_BIG over the same table, join and
                        // condition comes first, then the row select with OPTION (FAST 100), which
                        // asks SQL Server to return the first 100 rows quickly.
                        var sql = string.Format("SELECT COUNT_BIG(*) FROM {1}{2}{3}; SELECT {0} FROM {1}{2}{3}{4}",
                            GettFinanzamt_KommunikationDefaulSqlColumsFromTemplate(template),
                            tFinanzamt_KommunikationTableName,
                            tFinanzamt_KommunikationJoin,
                            condition,
                            " OPTION (FAST 100)");

                        // The SQL and the filter parameters, or null when there is no filter, go
                        // back to the serializer as one tuple.
                        return new Tuple<string, DbParameter[]>(sql, filterResult == null ? null : filterResult.DbParameter);
                    },
                    CommandType.Text,
                    CommandBehavior.Default,
                    (r, p) => this.CreateNewtFinanzamt_KommunikationPocoByTemplate(r, (FinanzamtKommunikationPoco)p),
                    extendedDataAction: extendedDataAction,
                    extendedDataContext: extendedDataContext,
                    poco: template);

                return serializer;
            });
        }

        #endregion

        #region tFinanzamt_Kommunikation - GetAllFinanzamtKommunikation

        /// <summary>
        /// This methode return a IEnumerable for all Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtKommunikationPoco
        /// </summary>
        /// <param name="flFinanzamt">Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtKommunikationPoco.flFinanzamt property</param>
        /// <param name="flKommunikation">Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtKommunikationPoco.flKommunikation property</param>
        /// <returns>Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtKommunikationPoco IEnumerable</returns>
        public IEnumerable<FinanzamtKommunikationPoco> GetAllFinanzamtKommunikation(int flFinanzamt, int flKommunikation)
        {
            // Same pattern as the template overload: open a connection, delegate, and dispose the
            // connection after the list is built.
            return this.ExceptionManager.Process(() =>
            {
                using (var connection = this.DatabaseConnectionsManager.CreateConnection())
                {
                    return this.GetAllFinanzamtKommunikation(connection, flFinanzamt, flKommunikation);
                }
            }, Enumerable.Empty<FinanzamtKommunikationPoco>());
        }

        /// <summary>
        /// This methode return a IEnumerable for all Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtKommunikationPoco
        /// </summary>
        /// <param name="connection">database connection for query depending Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtKommunikationPoco</param>
        /// <param name="flFinanzamt">Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtKommunikationPoco.flFinanzamt property</param>
        /// <param name="flKommunikation">Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtKommunikationPoco.flKommunikation property</param>
        /// <returns>Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtKommunikationPoco IEnumerable</returns>
        public IEnumerable<FinanzamtKommunikationPoco> GetAllFinanzamtKommunikation(IDatabaseConnection connection, int flFinanzamt, int flKommunikation)
        {
            return this.ExceptionManager.Process(() =>
            {
                // The permission SQL and the ORDER BY text are taken fresh on each call. An empty
                // ORDER BY result leaves out the ORDER BY keyword as well.
                string permissionSql = this.GeneratePermissionSqltFinanzamt_Kommunikation();
                string orderBy = this.GettFinanzamt_KommunikationOrderBy("");

                // Format slots: {0} columns, {1} table, {2} join, {3} WHERE, {4} key predicate,
                // {5} permission SQL, {6} ORDER BY keyword, {7} order list. For example: "SELECT
                // cols FROM table join WHERE [..].[flFinanzamt] = @flFinanzamt AND
                // [..].[flKommunikation] = @flKommunikation".
                var sql = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}",
                    tFinanzamt_KommunikationDefaulSqlColums,
                    tFinanzamt_KommunikationTableName,
                    tFinanzamt_KommunikationJoin,
                    " WHERE ",
                    string.Format("[dbo].[tFinanzamt_Kommunikation].[flFinanzamt] = @flFinanzamt AND [dbo].[tFinanzamt_Kommunikation].[flKommunikation] = @flKommunikation"),
                    permissionSql,
                    string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ",
                    orderBy);
                
                // Both key values are bound as Int32 parameters through value lambdas that capture
                // the method arguments. The values never enter the SQL text.
                using (var reader = 
                    connection.ExecuteReader( 
                        sql, 
                        CommandType.Text, 
                        CommandBehavior.Default, 
                        new DbParameter[]
                        {
                            connection.CreateParameter("@flFinanzamt", () => flFinanzamt, DbType.Int32, 4, 10, 0) ,
                            connection.CreateParameter("@flKommunikation", () => flKommunikation, DbType.Int32, 4, 10, 0) 
                        }))
                {
                    // GetAll maps each row with the plain factory. ToList reads every row before
                    // the reader is disposed.
                    return GetAll(reader, IstFinanzamt_Kommunikation, this.CreateNewtFinanzamt_KommunikationPoco).ToList();
                }
            }, Enumerable.Empty<FinanzamtKommunikationPoco>());
        }

        /// <summary>
        /// Methode liefert ein Strem für alle Objekte vom Typ Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtKommunikationPoco
        /// </summary>
        /// <param name="flFinanzamt">Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtKommunikationPoco.flFinanzamt property</param>
        /// <param name="flKommunikation">Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtKommunikationPoco.flKommunikation property</param>
        /// <returns>Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtKommunikationPoco Stream</returns>
        public System.IO.Stream GetAllFinanzamtKommunikationAsStream(int flFinanzamt, int flKommunikation, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return this.ExceptionManager.Process(() =>
            {
                string permissionSql = this.GeneratePermissionSqltFinanzamt_Kommunikation();
                string orderBy = this.GettFinanzamt_KommunikationOrderBy("");

                // Slots: {0} table, {1} columns, {2} join, {3} WHERE, {4} predicate, {5}
                // permission, {6} ORDER BY, {7} order list, {8} FAST hint. The count statement
                // uses only {0}{3}{4}{5}, so it leaves out the join, the ordering and the hint.
                var sql = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}",
                    tFinanzamt_KommunikationTableName,
                    tFinanzamt_KommunikationDefaulSqlColums,
                    tFinanzamt_KommunikationJoin,
                    " WHERE ",
                    string.Format("[dbo].[tFinanzamt_Kommunikation].[flFinanzamt] = @flFinanzamt AND [dbo].[tFinanzamt_Kommunikation].[flKommunikation] = @flKommunikation"),
                    permissionSql,
                    string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ",
                    orderBy,
                    " OPTION (FAST 100)");

                // Unlike the template stream, the SQL here is fixed before the serializer is
                // initialized, and only the parameters are built per connection.
                var serializer = this.ServiceLocator.GetInstance<AsyncSerializePocoStream>();

                // The parameter callback runs against whatever connection the serializer uses. Its
                // lambdas capture flFinanzamt and flKommunikation from this call.
                serializer.Initialize(
                    sql,
                    CommandType.Text,
                    CommandBehavior.Default,
                    (connection) =>
                    {
                        return new DbParameter[]
                        {
                            connection.CreateParameter("@flFinanzamt", () => flFinanzamt, DbType.Int32, 4, 10, 0) ,
                            connection.CreateParameter("@flKommunikation", () => flKommunikation, DbType.Int32, 4, 10, 0) 
                        };
                    },
                    (r) => this.CreateNewtFinanzamt_KommunikationPoco(r),
                    extendedDataAction: extendedDataAction,
                    extendedDataContext: extendedDataContext);

                return serializer;
            });
        }

        /// <summary>
        /// This methode return a IEnumerable for all Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtKommunikationPoco
        /// </summary>
        /// <returns>Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtKommunikationPoco IEnumerable</returns>
        public IEnumerable<FinanzamtKommunikationPoco> GetAllFinanzamtKommunikation()
        {
            // Unfiltered variant: opens its own connection and delegates to the overload below.
            return this.ExceptionManager.Process(() =>
            {
                using (var connection = this.DatabaseConnectionsManager.CreateConnection())
                {
                    return this.GetAllFinanzamtKommunikation(connection);
                }
            }, Enumerable.Empty<FinanzamtKommunikationPoco>());
        }

        /// <summary>
        /// This methode return a IEnumerable for all Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtKommunikationPoco
        /// </summary>
        /// <param name="connection">database connection</param>
        /// <returns>Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtKommunikationPoco IEnumerable</returns>
        public IEnumerable<FinanzamtKommunikationPoco> GetAllFinanzamtKommunikation(IDatabaseConnection connection)
        {
            return this.ExceptionManager.Process(() =>
            {
                string permissionSql = this.GeneratePermissionSqltFinanzamt_Kommunikation();
                string orderBy = this.GettFinanzamt_KommunikationOrderBy("");

                // The WHERE and predicate slots are filled with empty strings, so the format
                // layout matches the keyed queries while no filter is applied.
                var sql = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}",
                    tFinanzamt_KommunikationDefaulSqlColums,
                    tFinanzamt_KommunikationTableName,
                    tFinanzamt_KommunikationJoin,
                    "",
                    "",
                    permissionSql,
                    string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ",
                    orderBy);

                // No parameters are passed because the SQL contains no placeholders.
                using (var reader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default))
                {
                    return GetAll(reader, IstFinanzamt_Kommunikation, this.CreateNewtFinanzamt_KommunikationPoco).ToList();
                }
            }, Enumerable.Empty<FinanzamtKommunikationPoco>());
        }

        /// <summary>
        /// Methode liefert ein Strem für alle Objekte vom Typ Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtKommunikationPoco
        /// </summary>
        /// <returns>Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtKommunikationPoco Stream</returns>
        public System.IO.Stream GetAllFinanzamtKommunikationAsStream(Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return this.ExceptionManager.Process(() =>
            {
                string permissionSql = this.GeneratePermissionSqltFinanzamt_Kommunikation();
                string orderBy = this.GettFinanzamt_KommunikationOrderBy("");

                // The count statement counts the whole table with no condition. The select also
                // gets the FAST 100 hint.
                var sql = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}",
                    tFinanzamt_KommunikationTableName,
                    tFinanzamt_KommunikationDefaulSqlColums,
                    tFinanzamt_KommunikationJoin,
                    "",
                    "",
                    permissionSql,
                    string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ",
                    orderBy,
                    " OPTION (FAST 100)");

                var serializer = this.ServiceLocator.GetInstance<AsyncSerializePocoStream>();

                serializer.Initialize(
                    sql,
                    CommandType.Text,
                    CommandBehavior.Default,
                    (connection) =>
                    {
                        // An empty parameter array, because the SQL has no placeholders.
                        return new DbParameter[] { };
                    },
                    (r) => this.CreateNewtFinanzamt_KommunikationPoco(r),
                    extendedDataAction: extendedDataAction,
                    extendedDataContext: extendedDataContext);
                
                return serializer;
            });
        }

        /// <summary>
        /// This methode return a IEnumerable for all Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtKommunikationPoco
        /// </summary>
        /// <param name="flFinanzamt">Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtKommunikationPoco.flFinanzamt property</param>
        /// <returns>Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtKommunikationPoco IEnumerable</returns>
        public IEnumerable<FinanzamtKommunikationPoco> GetAllFinanzamtKommunikation(int flFinanzamt)
        {
            // Single-key variant: it returns every row whose flFinanzamt matches, whatever its
            // flKommunikation is.
            return this.ExceptionManager.Process(() =>
            {
                using (var connection = this.DatabaseConnectionsManager.CreateConnection())
                {
                    return this.GetAllFinanzamtKommunikation(connection, flFinanzamt);
                }
            }, Enumerable.Empty<FinanzamtKommunikationPoco>());
        }

        /// <summary>
        /// This methode return a IEnumerable for all Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtKommunikationPoco
        /// </summary>
        /// <param name="connection">database connection for query depending Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtKommunikationPoco</param>
        /// <param name="flFinanzamt">Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtKommunikationPoco.flFinanzamt property</param>
        /// <returns>Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtKommunikationPoco IEnumerable</returns>
        public IEnumerable<FinanzamtKommunikationPoco> GetAllFinanzamtKommunikation(IDatabaseConnection connection, int flFinanzamt)
        {
            return this.ExceptionManager.Process(() =>
            {
                string permissionSql = this.GeneratePermissionSqltFinanzamt_Kommunikation();
                string orderBy = this.GettFinanzamt_KommunikationOrderBy("");

                // Same slot layout as the two-key query, but the predicate tests only flFinanzamt.
                var sql = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}",
                    tFinanzamt_KommunikationDefaulSqlColums,
                    tFinanzamt_KommunikationTableName,
                    tFinanzamt_KommunikationJoin,
                    " WHERE ",
                    string.Format("[dbo].[tFinanzamt_Kommunikation].[flFinanzamt] = @flFinanzamt"),
                    permissionSql,
                    string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ",
                    orderBy);
                
                // Only @flFinanzamt is bound, matching the single placeholder in the predicate.
                using (var reader = 
                    connection.ExecuteReader( 
                        sql, 
                        CommandType.Text, 
                        CommandBehavior.Default, 
                        new DbParameter[]
                        {
                            connection.CreateParameter("@flFinanzamt", () => flFinanzamt, DbType.Int32, 4, 10, 0) 
                        }))
                {
                    return GetAll(reader, IstFinanzamt_Kommunikation, this.CreateNewtFinanzamt_KommunikationPoco).ToList();
                }
            }, Enumerable.Empty<FinanzamtKommunikationPoco>());
        }

        /// <summary>
        /// Methode liefert ein Strem für alle Objekte vom Typ Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtKommunikationPoco
        /// </summary>
        /// <param name="flFinanzamt">Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtKommunikationPoco.flFinanzamt property</param>
        /// <returns>Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtKommunikationPoco Stream</returns>
        public System.IO.Stream GetAllFinanzamtKommunikationAsStream(int flFinanzamt, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return this.ExceptionManager.Process(() =>
            {
                string permissionSql = this.GeneratePermissionSqltFinanzamt_Kommunikation();
                string orderBy = this.GettFinanzamt_KommunikationOrderBy("");

                // Example count statement: "SELECT COUNT_BIG(*) FROM table WHERE
                // [..].[flFinanzamt] = @flFinanzamt" followed by the permission text, then the
                // ordered select with the FAST 100 hint.
                var sql = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}",
                    tFinanzamt_KommunikationTableName,
                    tFinanzamt_KommunikationDefaulSqlColums,
                    tFinanzamt_KommunikationJoin,
                    " WHERE ",
                    string.Format("[dbo].[tFinanzamt_Kommunikation].[flFinanzamt] = @flFinanzamt"),
                    permissionSql,
                    string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ",
                    orderBy,
                    " OPTION (FAST 100)");

                var serializer = this.ServiceLocator.GetInstance<AsyncSerializePocoStream>();

                serializer.Initialize(
                    sql,
                    CommandType.Text,
                    CommandBehavior.Default,
                    (connection) =>
                    {
                        // One parameter per connection, capturing flFinanzamt from this call.
                        return new DbParameter[]
                        {
                            connection.CreateParameter("@flFinanzamt", () => flFinanzamt, DbType.Int32, 4, 10, 0) 
                        };
                    },
                    (r) => this.CreateNewtFinanzamt_KommunikationPoco(r),
                    extendedDataAction: extendedDataAction,
                    extendedDataContext: extendedDataContext);
                
                return serializer;
            });
        }

        #endregion

        #region tFinanzamt_Kommunikation - CreateInsertOrUpdateCommand

        /// <summary>
        /// Create InsertOrUpdate Database Command for Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtKommunikationPoco for the active server database version
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="poco"></param>
        /// <returns></returns>
        private static IDatabaseCommand CreateInsertOrUpdateCommand(IDatabaseConnection connection, FinanzamtKommunikationPoco poco)
        {
            // Builds SQL text and parameters for one poco but does not execute them. Each column
            // is included only when poco.GetIsValidFast reports that property as valid, so the SQL
            // text and the parameter list always name the same columns.
            var sb = new StringBuilder();
            // The variable first is true once a column has been written to the current list. It is
            // reset before each list, so only the first entry of a list comes without a leading ",
            // ".
            bool first = false;

            // Both SQL branches write their output row into this table variable and end by
            // selecting from it. Its three columns match the OUTPUT lists.
            sb.Append("DECLARE @tmpTab table(");
            sb.Append("[flFinanzamt] int");
            sb.Append(",[flKommunikation] int");
            sb.Append(",[RowVersion] binary(8)");
            sb.Append("); ");

            // A server major version of 10 or higher gets a MERGE statement; any lower version
            // gets an IF-guarded INSERT.
            if (connection.GetDatabaseVersion().Major >= 10)
            {
            sb.Append( "MERGE [dbo].[tFinanzamt_Kommunikation] ");
            sb.Append( "USING (SELECT ");
                
           
            // Example: with both keys and RowVersion valid, the source becomes "SELECT
            // @flFinanzamt AS [flFinanzamt], @flKommunikation AS [flKommunikation], @RowVersion AS
            // [RowVersion]".
            if (poco.GetIsValidFast("flFinanzamt"))
            {
                sb.Append(first ? ", " : "");
                sb.Append("@flFinanzamt AS [flFinanzamt]");
                first = true;
            }
           
            if (poco.GetIsValidFast("flKommunikation"))
            {
                sb.Append(first ? ", " : "");
                sb.Append("@flKommunikation AS [flKommunikation]");
                first = true;
            }
           
            if (poco.GetIsValidFast("RowVersion"))
            {
                sb.Append(first ? ", " : "");
                sb.Append("@RowVersion AS [RowVersion]");
                first = true;
            }
           

            sb.Append(") [source] ");
            
            // A target row matches only when both key columns equal the source row's values.
            sb.Append( " ON [dbo].[tFinanzamt_Kommunikation].[flFinanzamt] = [source].[flFinanzamt]");
           
            sb.Append( " AND [dbo].[tFinanzamt_Kommunikation].[flKommunikation] = [source].[flKommunikation]");
           

            // There is only a WHEN NOT MATCHED clause, so an existing row with the same keys is
            // left untouched. RowVersion is left out of the insert lists because SQL Server fills
            // timestamp columns itself.
            sb.Append( " WHEN NOT MATCHED THEN INSERT(");

            first = false;
            
            if (poco.GetIsValidFast("flFinanzamt"))
            {
                sb.Append(first ? ", " : "");
                sb.Append("[flFinanzamt]");
                first = true;
            }
           
            if (poco.GetIsValidFast("flKommunikation"))
            {
                sb.Append(first ? ", " : "");
                sb.Append("[flKommunikation]");
                first = true;
            }
           

            sb.Append( ") VALUES (");

            first = false;

            if (poco.GetIsValidFast("flFinanzamt"))
            {
                sb.Append(first ? ", " : "");
                sb.Append("@flFinanzamt");
                first = true;
            }
           
            if (poco.GetIsValidFast("flKommunikation"))
            {
                sb.Append(first ? ", " : "");
                sb.Append("@flKommunikation");
                first = true;
            }
           
            
            // COALESCE takes Inserted values when a row was inserted. When the keys already match,
            // no action runs and nothing is output, so @tmpTab stays empty.
            sb.Append( ") OUTPUT ");
            sb.Append("COALESCE(Inserted.[flFinanzamt], Deleted.[flFinanzamt]) AS [flFinanzamt]");
            sb.Append(",COALESCE(Inserted.[flKommunikation], Deleted.[flKommunikation]) AS [flKommunikation]");
            sb.Append(",COALESCE(Inserted.[RowVersion], Deleted.[RowVersion]) AS [RowVersion]");
            
            sb.Append(" INTO @tmpTab; ");
            // The caller receives the captured row, or an empty result set when the row already
            // existed.
            sb.Append("SELECT * FROM @tmpTab; ");
            }
            else
            {
                // Older-server branch. @tmpTab was declared empty just above, so its count is 0
                // here, and in effect the INSERT runs only when no row with both keys exists yet.
                sb.Append(" IF 0 = (SELECT COUNT_BIG(*) FROM @tmpTab) ");
                sb.Append(" AND 0 = (SELECT COUNT_BIG(*) FROM [dbo].[tFinanzamt_Kommunikation] ");
                sb.Append(" WHERE [dbo].[tFinanzamt_Kommunikation].[flFinanzamt] = @flFinanzamt");
                sb.Append(" AND [dbo].[tFinanzamt_Kommunikation].[flKommunikation] = @flKommunikation");
                sb.Append(")");

                sb.Append( "INSERT INTO [dbo].[tFinanzamt_Kommunikation](");
            
            first = false;
            
            if (poco.GetIsValidFast("flFinanzamt"))
            {
                sb.Append(first ? ", " : "");
                // The INSERT column list uses fully qualified names and includes only the valid
                // key columns.
                sb.Append("[dbo].[tFinanzamt_Kommunikation].[flFinanzamt]");
                first = true;
            }
           
            if (poco.GetIsValidFast("flKommunikation"))
            {
                sb.Append(first ? ", " : "");
                sb.Append("[dbo].[tFinanzamt_Kommunikation].[flKommunikation]");
                first = true;
            }
           

            // Only Inserted is available in a plain INSERT's OUTPUT clause, so there is no
            // COALESCE here.
            sb.Append(") OUTPUT ");

                sb.Append("Inserted.[flFinanzamt] AS [flFinanzamt]");
                sb.Append(",Inserted.[flKommunikation] AS [flKommunikation]");
                sb.Append(",Inserted.[RowVersion] AS [RowVersion]");
            
            // T-SQL requires OUTPUT ... INTO to come before the VALUES clause.
            sb.Append(" INTO @tmpTab ");
            sb.Append("VALUES (");

            first = false;

            if (poco.GetIsValidFast("flFinanzamt"))
            {
                sb.Append(first ? ", " : "");
                sb.Append("@flFinanzamt");
                first = true;
            }
           
            if (poco.GetIsValidFast("flKommunikation"))
            {
                sb.Append(first ? ", " : "");
                sb.Append("@flKommunikation");
                first = true;
            }
           
            sb.Append("); ");
            // This SELECT runs whether or not the guarded INSERT ran, so an existing row gives an
            // empty result set, as in the MERGE branch.
            sb.Append("SELECT * FROM @tmpTab;");
            }

            // Parameters are created for the same valid properties, in the same order, as the
            // placeholders above. No value getter is passed, so this method sets no parameter
            // values.
            List<DbParameter> parameters = new List<DbParameter>();

            if (poco.GetIsValidFast("flFinanzamt"))
            {
                parameters.Add(connection.CreateParameter("@flFinanzamt", DbType.Int32, 4, 10, 0));
            }
           
            if (poco.GetIsValidFast("flKommunikation"))
            {
                parameters.Add(connection.CreateParameter("@flKommunikation", DbType.Int32, 4, 10, 0));
            }
           
            // @RowVersion is referenced only by the MERGE source select; the older branch's SQL
            // does not use it.
            if (poco.GetIsValidFast("RowVersion"))
            {
                parameters.Add(connection.CreateParameter("@RowVersion", DbType.Binary, 8, 0, 0));
            }

            // The command is only created here; running it and reading the result set from @tmpTab
            // is left to the caller.
            return connection.CreateCommand(sb.ToString(), CommandType.Text, parameters.ToArray());
        }

        #endregion

    }
}
