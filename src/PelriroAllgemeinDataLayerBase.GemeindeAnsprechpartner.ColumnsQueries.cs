/*
 * Reads rows of the GemeindeAnsprechpartner table into GemeindeAnsprechpartnerPoco objects, either
 * as materialized lists or as AsyncSerializePocoStream instances that run a count statement
 * followed by the data statement. On the template paths, the template poco's valid-property flags
 * choose both the SELECT column list and which reader columns are copied, so those two helpers
 * must stay in step. Filtered template queries go through
 * GetGemeindeAnsprechpartnerFilterCondition, which turns the template's filter conditions into a
 * WHERE expression and parameters using the lazily built column metadata. Each list method has an
 * overload that opens its own connection and delegates to the overload taking a connection, and
 * every query method runs its body inside ExceptionManager.Process.
 */
using System;
using System.Data.Common;
using Daltetec.Framework.Server.Core.Infrastructure;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.IO;
using System.Text;
using Daltetec.Pelriro.Shared.Core.Allgemein;
using Daltetec.Framework.Shared.Core.BasicServices;

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    public abstract partial class PelriroAllgemeinDataLayerBase
    {
        #region Methods tGemeindeAnsprechpartner
        /// <summary>
        /// Builds a poco from the reader's current row, copying only the properties flagged valid
        /// in the template; the others keep the values of a new instance. Columns are read by name,
        /// so the column order from GettGemeindeAnsprechpartnerDefaulSqlColumsFromTemplate does not
        /// matter here, but every flagged property must be present in the result set, which holds
        /// when the SELECT was built from the same template.
        /// </summary>
        protected Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco CreateNewtGemeindeAnsprechpartnerPocoByTemplate(DbDataReader dbDataReader, Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco template)
        {
            if(template != null && template.ValidProperties != null)
            {
                var result = new Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco();
                // The property name passed to GetIsValidFast is also the column name handed to the
                // reader, so renaming a property changes which column is read.
                if(template.GetIsValidFast(nameof(Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco.idGmdAsp)))
                {
                    result.idGmdAsp = dbDataReader.GetInt32(nameof(Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco.idGmdAsp));
                }
                if(template.GetIsValidFast(nameof(Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco.flGemeinde)))
                {
                    result.flGemeinde = dbDataReader.GetInt32(nameof(Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco.flGemeinde));
                }
                if(template.GetIsValidFast(nameof(Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco.flPlIDAsp)))
                {
                    result.flPlIDAsp = dbDataReader.GetInt32(nameof(Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco.flPlIDAsp));
                }
                if(template.GetIsValidFast(nameof(Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco.dbDefault)))
                {
                    // dbDefault is read as a 16-bit value, matching the Int16/SmallInt entry in
                    // the column metadata below; a type change has to be made in both places.
                    result.dbDefault = dbDataReader.GetInt16(nameof(Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco.dbDefault));
                }
                if(template.GetIsValidFast(nameof(Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco.flZeit)))
                {
                    result.flZeit = dbDataReader.GetInt32(nameof(Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco.flZeit));
                }
                if(template.GetIsValidFast(nameof(Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco.RowVersion)))
                {
                    // RowVersion is read as bytes, matching the Binary/Timestamp entry in the
                    // column metadata.
                    result.RowVersion = dbDataReader.GetBinary(nameof(Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco.RowVersion));
                }
                return result;
            }
            // With no template or no valid-property set, the row goes to the general factory
            // instead, the same condition under which the column helper returns the full default
            // column list.
            return CreateNewtGemeindeAnsprechpartnerPoco(dbDataReader);
        }
        /// <summary>
        /// Builds a comma-separated, table-qualified list of bracketed columns for the properties
        /// flagged valid, in a fixed order. Example: a template with only idGmdAsp and flZeit
        /// flagged gives "T.[idGmdAsp],T.[flZeit]", where T is the value of
        /// tGemeindeAnsprechpartnerTableName. A valid-property set that flags none of the six
        /// yields an empty string.
        /// </summary>
        protected static string GettGemeindeAnsprechpartnerDefaulSqlColumsFromTemplate(Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco template)
        {
            if(template != null && template.ValidProperties != null)
            {
                var result = new StringBuilder();
                // The table prefix keeps each column unambiguous when tGemeindeAnsprechpartnerJoin
                // adds further tables to the FROM clause.
                var tablename = tGemeindeAnsprechpartnerTableName;
                if(template.GetIsValidFast(nameof(Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco.idGmdAsp)))
                {
                    result.AppendFormat("{0}.[{1}],", tablename, nameof(Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco.idGmdAsp));
                }
                if(template.GetIsValidFast(nameof(Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco.flGemeinde)))
                {
                    result.AppendFormat("{0}.[{1}],", tablename, nameof(Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco.flGemeinde));
                }
                if(template.GetIsValidFast(nameof(Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco.flPlIDAsp)))
                {
                    result.AppendFormat("{0}.[{1}],", tablename, nameof(Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco.flPlIDAsp));
                }
                if(template.GetIsValidFast(nameof(Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco.dbDefault)))
                {
                    result.AppendFormat("{0}.[{1}],", tablename, nameof(Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco.dbDefault));
                }
                if(template.GetIsValidFast(nameof(Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco.flZeit)))
                {
                    result.AppendFormat("{0}.[{1}],", tablename, nameof(Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco.flZeit));
                }
                if(template.GetIsValidFast(nameof(Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco.RowVersion)))
                {
                    result.AppendFormat("{0}.[{1}],", tablename, nameof(Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco.RowVersion));
                }
                // Every append ends with a comma, so the last one is cut off here; the Length
                // check covers the case where nothing was appended.
                var sql = result.ToString().Trim();
                if(sql.Length > 0 && sql.EndsWith(","))
                {
                    sql = sql.Remove(sql.Length - 1);
                }
                return sql;
            }
            // Without usable flags the full default column list is used, the same list the GetAll
            // methods select.
            return tGemeindeAnsprechpartnerDefaulSqlColums;
        }
        /// <summary>
        ///     Determines whether the specified database data reader is tGemeindeAnsprechpartner.
        /// </summary>
        /// <param name = "dbDataReader">The database data reader.</param>
        /// <returns>
        ///     <c>true</c> if the specified database data reader is tGemeindeAnsprechpartner; otherwise, <c>false</c>.
        ///   </returns>
        protected static bool IstGemeindeAnsprechpartner(DbDataReader dbDataReader)
        {
            // Checks the result-set shape by position: at least six columns (5 < FieldCount), and
            // ordinals 0 to 5 must carry exactly these names in this order, compared
            // case-sensitively; further columns are ignored. The && chain stops after the count
            // test, so GetName is not called on a reader with fewer columns. Example: idGmdAsp,
            // flGemeinde, flPlIDAsp, dbDefault, flZeit, RowVersion passes; the same names with the
            // first two swapped fail. GetAll receives it together with the default column list, so
            // that list has to begin with these six columns in this order.
            return 5 < dbDataReader.FieldCount && "idGmdAsp" == dbDataReader.GetName(0) && "flGemeinde" == dbDataReader.GetName(1) && "flPlIDAsp" == dbDataReader.GetName(2) && "dbDefault" == dbDataReader.GetName(3) && "flZeit" == dbDataReader.GetName(4) && "RowVersion" == dbDataReader.GetName(5);
        }
        
        /// <summary>
        /// Creates the gemeindeAnsprechpartner watcher.
        /// </summary>
        /// <returns>The instance of the watcher.</returns>
        public WatcherBase<GemeindeAnsprechpartnerPoco> CreateGemeindeAnsprechpartnerWatcher()
        {
            // The watcher gets the general factory CreateNewtGemeindeAnsprechpartnerPoco, not the
            // template-based one.
            return new GemeindeAnsprechpartnerWatcher(ServiceLocator, CreateNewtGemeindeAnsprechpartnerPoco);
        }

        /// <summary>
        /// Gets the database table column information.
        /// </summary>
        /// <value>The database table column information.</value>
        public IDatabaseTableColumnInformation GettGemeindeAnsprechpartnerDatabaseTableColumnInformation
        {
            get
            {
                // Built on first access and stored in the backing field; later reads return the
                // same instance. Keys are the poco property names, while ColumnName holds the
                // bracketed column name. GetGemeindeAnsprechpartnerFilterCondition passes this
                // object to DatabaseConditionCreator.
                if(_tGemeindeAnsprechpartnerDatabaseTableColumnInformation == null)
                {
                    _tGemeindeAnsprechpartnerDatabaseTableColumnInformation = new DatabaseTableColumnInformation();
                    _tGemeindeAnsprechpartnerDatabaseTableColumnInformation.TableName = tGemeindeAnsprechpartnerTableName;
                    // All six columns are declared non-nullable; each DbType and SqlDbType pair
                    // (Int32/Int, Int16/SmallInt, Binary/Timestamp) matches the getter used in
                    // CreateNewtGemeindeAnsprechpartnerPocoByTemplate.
                    _tGemeindeAnsprechpartnerDatabaseTableColumnInformation.Columns.Add(nameof(Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco.idGmdAsp), new DatabaseColumnInformation() { ColumnName = "[idGmdAsp]", DataType = DbType.Int32, IsNullable = false, SqlDataType = SqlDbType.Int});
                    _tGemeindeAnsprechpartnerDatabaseTableColumnInformation.Columns.Add(nameof(Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco.flGemeinde), new DatabaseColumnInformation() { ColumnName = "[flGemeinde]", DataType = DbType.Int32, IsNullable = false, SqlDataType = SqlDbType.Int});
                    _tGemeindeAnsprechpartnerDatabaseTableColumnInformation.Columns.Add(nameof(Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco.flPlIDAsp), new DatabaseColumnInformation() { ColumnName = "[flPlIDAsp]", DataType = DbType.Int32, IsNullable = false, SqlDataType = SqlDbType.Int});
                    _tGemeindeAnsprechpartnerDatabaseTableColumnInformation.Columns.Add(nameof(Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco.dbDefault), new DatabaseColumnInformation() { ColumnName = "[dbDefault]", DataType = DbType.Int16, IsNullable = false, SqlDataType = SqlDbType.SmallInt});
                    _tGemeindeAnsprechpartnerDatabaseTableColumnInformation.Columns.Add(nameof(Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco.flZeit), new DatabaseColumnInformation() { ColumnName = "[flZeit]", DataType = DbType.Int32, IsNullable = false, SqlDataType = SqlDbType.Int});
                    _tGemeindeAnsprechpartnerDatabaseTableColumnInformation.Columns.Add(nameof(Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco.RowVersion), new DatabaseColumnInformation() { ColumnName = "[RowVersion]", DataType = DbType.Binary, IsNullable = false, SqlDataType = SqlDbType.Timestamp});
                }
                return _tGemeindeAnsprechpartnerDatabaseTableColumnInformation;
            }
        }

        /// <summary>
        /// Generates the permission SQLt GemeindeAnsprechpartner.
        /// </summary>
        /// <returns>System.String.</returns>
        private string GeneratePermissionSqltGemeindeAnsprechpartner()
        {
            // Returns an empty string, so the permission fragment adds nothing in any caller.
            // Callers use the returned text as is: GetGemeindeAnsprechpartnerFilterCondition puts
            // " AND " between it and a filter condition, while the GetAll queries append it
            // directly after the join or the fixed WHERE expression.
            return string.Empty;
        }

        /// <summary>
        /// Gets the GemeindeAnsprechpartner filter condition.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="filterTemplate">The filter template.</param>
        /// <param name="includePermissions">if set to <c>true</c> [include permissions].</param>
        /// <returns>Daltetec.Framework.Server.Core.Infrastructure.DataAccess.DatabaseConditionResult.</returns>
        public DatabaseConditionResult GetGemeindeAnsprechpartnerFilterCondition(IDatabaseConnection connection, Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco filterTemplate, bool includePermissions = true)
        {
            // A null result from here makes the template queries run with no WHERE clause and no
            // parameters.
            if(filterTemplate == null)
            {
                return null;
            }
            // Only templates implementing IFilterConditions carry filter conditions; any other
            // template gives null, just like a missing one.
            var conditions = filterTemplate as IFilterConditions;
            if(conditions == null)
            {
                return null;
            }
            // The creator receives the template's conditions, the column metadata, the connection
            // and the SetCustomConditionParameter callback, and returns both the condition text
            // and its parameters.
            var result = DatabaseConditionCreator.CreateDatabaseCondition(conditions.FilterConditions, GettGemeindeAnsprechpartnerDatabaseTableColumnInformation, connection, SetCustomConditionParameter);
            if(result == null)
            {
                return null;
            }
            // Errors are thrown as a fault exception instead of being returned, so callers only
            // ever receive error-free results; in the query methods this throw happens inside
            // ExceptionManager.Process.
            if(result.HasErrors)
            {
                throw result.Error.CreateFaultException();
            }
            // Example: permission "" and condition "C" give "C"; permission "P" and condition "C"
            // give "P AND C"; an empty condition with an empty permission becomes null, which
            // callers treat as no WHERE clause. Passing false leaves the condition untouched.
            if(includePermissions == true)
            {
                var permissionSqlString = GeneratePermissionSqltGemeindeAnsprechpartner();
                if(!string.IsNullOrEmpty(result.Condition))
                {
                    result.Condition = string.Format("{0}{1}{2}", permissionSqlString, string.IsNullOrEmpty(permissionSqlString) ? "" : " AND ", result.Condition);
                }
                else
                {
                    result.Condition = string.IsNullOrEmpty(permissionSqlString) ? null : permissionSqlString;
                }
            }
            return result;
        }

        /// <summary>
        /// Gets the GemeindeAnsprechpartner by template.
        /// </summary>
        /// <param name="template">The template.</param>
        /// <returns>The entities.</returns>
        public IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco> GetGemeindeAnsprechpartnerByTemplate(Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco template)
        {
            // Opens a connection that is disposed when the inner call returns; the inner call's
            // ToList reads all rows before that happens.
            return ExceptionManager.Process(() =>
            {
                using(var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetGemeindeAnsprechpartnerByTemplate(connection, template);
                }
            }, Enumerable.Empty<Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco>());
        }

        /// <summary>
        /// Gets the GemeindeAnsprechpartner by template.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="template">The template.</param>
        /// <returns>The entities.</returns>
        public IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco> GetGemeindeAnsprechpartnerByTemplate(IDatabaseConnection connection, Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco template)
        {
            return ExceptionManager.Process(() =>
            {
                var conditionResult = GetGemeindeAnsprechpartnerFilterCondition(connection, template);
                // A null result or an empty condition gives no WHERE clause; otherwise the
                // condition is prefixed with " WHERE ".
                var whereString = conditionResult == null ? "" : string.IsNullOrEmpty(conditionResult.Condition) ? "" : string.Format(" WHERE {0}", conditionResult.Condition);
                // Example: a template flagging only flGemeinde with condition "C" gives "SELECT
                // T.[flGemeinde] FROM T{join} WHERE C", where {join} is
                // tGemeindeAnsprechpartnerJoin and T the table name.
                var sql = string.Format("SELECT {0} FROM {1}{2}{3}", GettGemeindeAnsprechpartnerDefaulSqlColumsFromTemplate(template) , tGemeindeAnsprechpartnerTableName, tGemeindeAnsprechpartnerJoin, whereString);
                // The condition's parameters are passed only when a condition result exists;
                // otherwise the parameter argument is null.
                using(var reader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default, conditionResult == null ? null : conditionResult.DbParameter))
                {
                    // ToList materializes the rows while the reader is still open; a lazy sequence
                    // would be enumerated after the using block disposed the reader. The template
                    // factory copies only the columns this SELECT returned.
                    return GetAllByTemplate(reader, template, CreateNewtGemeindeAnsprechpartnerPocoByTemplate).ToList();
                }
            }, Enumerable.Empty<Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco>());
        }
        
        /// <summary>
        /// Gets the GemeindeAnsprechpartner by template as stream.
        /// </summary>
        /// <param name="template">The template.</param>
        /// <param name="extendedDataAction">The extended data action.</param>
        /// <param name="extendedDataContext">The extended data context.</param>
        /// <returns>The entities as a stream.</returns>
        public Stream GetGemeindeAnsprechpartnerByTemplateAsStream(Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco template, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() =>
            {
                // The stream comes from the service locator and, through InitializeByTemplate,
                // receives a callback that builds the SQL for the connection the stream supplies,
                // so the filter condition and its parameters are created against that connection.
                var stream = ServiceLocator.GetInstance<AsyncSerializePocoStream>() as AsyncSerializePocoStream;
                // The row factory casts its second argument to the poco type before handing it on
                // as the template; the template is also passed as the last argument of
                // InitializeByTemplate.
                stream.InitializeByTemplate(connection =>
                {
                    var conditionResult = GetGemeindeAnsprechpartnerFilterCondition(connection, template);
                    var whereString = conditionResult == null ? "" : string.IsNullOrEmpty(conditionResult.Condition) ? "" : string.Format(" WHERE {0}", conditionResult.Condition);
                    // Two statements in one batch: a COUNT_BIG(*) over the same table, join and
                    // WHERE clause, then the SELECT of the template's columns with the SQL Server
                    // hint OPTION (FAST 100). The empty string only fills the unused {3} slot.
                    var countSqlString = string.Format("SELECT COUNT_BIG(*) FROM {0}{1}{2}{3}; SELECT {4} FROM {0}{1}{2}{3}{5}",  tGemeindeAnsprechpartnerTableName, tGemeindeAnsprechpartnerJoin, whereString, "", GettGemeindeAnsprechpartnerDefaulSqlColumsFromTemplate(template), " OPTION (FAST 100)");
                    // The SQL and the optional parameters are returned as a pair; parameters are
                    // null when no condition result exists.
                    return Tuple.Create(countSqlString, conditionResult == null ? null : conditionResult.DbParameter);
                },CommandType.Text, CommandBehavior.Default, (r, p) => CreateNewtGemeindeAnsprechpartnerPocoByTemplate(r, (Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco)p), extendedDataAction, extendedDataContext, template);

                return stream;
            }, null);
        }
        
        /// <summary>
        /// Gets the GemeindeAnsprechpartner.
        /// </summary>
        /// <returns>The entities.</returns>
        public IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco> GetAllGemeindeAnsprechpartner(Int32 idGmdAsp)
        {
            // Opens its own connection, disposed once the inner overload has returned its
            // materialized list.
            return ExceptionManager.Process(() =>
            {
                using(var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAllGemeindeAnsprechpartner(connection, idGmdAsp);
                }
            }, Enumerable.Empty<Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco>());
        }
        
        /// <summary>
        /// Gets the GemeindeAnsprechpartner.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="idGmdAsp"></param>
        /// <returns>The entities.</returns>
        public IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco> GetAllGemeindeAnsprechpartner(IDatabaseConnection connection, Int32 idGmdAsp)
        {
            return ExceptionManager.Process(() =>
            {
                // Unlike the template queries, this method selects the full default column list
                // with a fixed WHERE on idGmdAsp, so it does not depend on a template's flags.
                var permissionSqlString = GeneratePermissionSqltGemeindeAnsprechpartner();
                // ORDER BY is emitted only when GettGemeindeAnsprechpartnerOrderBy("") returns
                // text; with an empty result the query has no ordering.
                var orderbySqlString = GettGemeindeAnsprechpartnerOrderBy("");
                var sql = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}", tGemeindeAnsprechpartnerDefaulSqlColums, tGemeindeAnsprechpartnerTableName, tGemeindeAnsprechpartnerJoin, " WHERE ", "[dbo].[tGemeindeAnsprechpartner].[idGmdAsp] = @idGmdAsp", permissionSqlString, string.IsNullOrEmpty( orderbySqlString) ? "" : " ORDER BY ", orderbySqlString);
                // The parameter is an Int32 of size 4, precision 10 and scale 0, and its value is
                // supplied through the lambda.
                using(var reader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default, connection.CreateParameter("@idGmdAsp", () => idGmdAsp, DbType.Int32, 4, (byte)10, (byte)0)))
                {
                    // GetAll receives the positional shape check and the general factory; ToList
                    // reads everything before the reader is disposed.
                    return GetAll(reader, IstGemeindeAnsprechpartner, CreateNewtGemeindeAnsprechpartnerPoco).ToList();
                }
            }, Enumerable.Empty<Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco>());
        }
        
        /// <summary>
        /// Gets the GemeindeAnsprechpartner as stream.
        /// </summary>
        /// <returns>The entities as a stream.</returns>
        public Stream GetAllGemeindeAnsprechpartnerAsStream(Int32 idGmdAsp, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() =>
            {
                var permissionSqlString = GeneratePermissionSqltGemeindeAnsprechpartner();
                var orderbySqlString = GettGemeindeAnsprechpartnerOrderBy("");
                // The count statement uses FROM {0}{3}{4}{5} and leaves out the join {2}, so it
                // counts base-table rows under the same WHERE and permission text, while the data
                // statement adds the join, ORDER BY and FAST hint. Example with empty permission
                // and ordering: "SELECT COUNT_BIG(*) FROM T WHERE
                // [dbo].[tGemeindeAnsprechpartner].[idGmdAsp] = @idGmdAsp; SELECT cols FROM
                // T{join} WHERE … OPTION (FAST 100)". Both statements share the single @idGmdAsp
                // parameter.
                var countSqlString = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}", tGemeindeAnsprechpartnerTableName, tGemeindeAnsprechpartnerDefaulSqlColums, tGemeindeAnsprechpartnerJoin, " WHERE ", "[dbo].[tGemeindeAnsprechpartner].[idGmdAsp] = @idGmdAsp", permissionSqlString, string.IsNullOrEmpty( orderbySqlString) ? "" : " ORDER BY ", orderbySqlString, " OPTION (FAST 100)");

                // Parameters are produced by a callback that receives the stream's own connection,
                // so they are created for the connection that runs the batch.
                var stream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                
                (stream as AsyncSerializePocoStream).Initialize(countSqlString, CommandType.Text, CommandBehavior.Default, connection => new [] {connection.CreateParameter("@idGmdAsp", () => idGmdAsp, DbType.Int32, 4, (byte)10, (byte)0)}, CreateNewtGemeindeAnsprechpartnerPoco, extendedDataAction, extendedDataContext);

                return stream;
            }, null);
        }
        /// <summary>
        /// Gets the GemeindeAnsprechpartner.
        /// </summary>
        /// <returns>The entities.</returns>
        public IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco> GetAllGemeindeAnsprechpartner()
        {
            return ExceptionManager.Process(() =>
            {
                // Opens its own connection, disposed after the inner overload returns its list.
                using(var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAllGemeindeAnsprechpartner(connection);
                }
            }, Enumerable.Empty<Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco>());
        }
        
        /// <summary>
        /// Gets the GemeindeAnsprechpartner.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <returns>The entities.</returns>
        public IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco> GetAllGemeindeAnsprechpartner(IDatabaseConnection connection)
        {
            return ExceptionManager.Process(() =>
            {
                var permissionSqlString = GeneratePermissionSqltGemeindeAnsprechpartner();
                var orderbySqlString = GettGemeindeAnsprechpartnerOrderBy("");
                // Both WHERE slots are empty, so no filter is applied and any permission text
                // would follow the join directly.
                var sql = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}", tGemeindeAnsprechpartnerDefaulSqlColums, tGemeindeAnsprechpartnerTableName, tGemeindeAnsprechpartnerJoin, "", "", permissionSqlString, string.IsNullOrEmpty( orderbySqlString) ? "" : " ORDER BY ", orderbySqlString);
                // The query has no placeholders, so no parameters are passed.
                using(var reader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default))
                {
                    return GetAll(reader, IstGemeindeAnsprechpartner, CreateNewtGemeindeAnsprechpartnerPoco).ToList();
                }
            }, Enumerable.Empty<Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco>());
        }
        
        /// <summary>
        /// Gets the GemeindeAnsprechpartner as stream.
        /// </summary>
        /// <returns>The entities as a stream.</returns>
        public Stream GetAllGemeindeAnsprechpartnerAsStream(Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() =>
            {
                var permissionSqlString = GeneratePermissionSqltGemeindeAnsprechpartner();
                var orderbySqlString = GettGemeindeAnsprechpartnerOrderBy("");
                // With empty permission and ordering this expands to "SELECT COUNT_BIG(*) FROM T;
                // SELECT cols FROM T{join} OPTION (FAST 100)"; the count again leaves out the
                // join.
                var countSqlString = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}", tGemeindeAnsprechpartnerTableName, tGemeindeAnsprechpartnerDefaulSqlColums, tGemeindeAnsprechpartnerJoin, "", "", permissionSqlString, string.IsNullOrEmpty( orderbySqlString) ? "" : " ORDER BY ", orderbySqlString, " OPTION (FAST 100)");

                // The parameter callback returns an empty array because neither statement has
                // placeholders.
                var stream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                
                (stream as AsyncSerializePocoStream).Initialize(countSqlString, CommandType.Text, CommandBehavior.Default, connection => new DbParameter[] {}, CreateNewtGemeindeAnsprechpartnerPoco, extendedDataAction, extendedDataContext);

                return stream;
            }, null);
        }
        /// <summary>
        /// Gets the GemeindeAnsprechpartner by GemeindeId.
        /// </summary>
        /// <returns>The entities.</returns>
        public IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco> GetAllGemeindeAnsprechpartnerByGemeindeId(Int32 flGemeinde)
        {
            return ExceptionManager.Process(() =>
            {
                // Opens its own connection, disposed after the inner overload has materialized the
                // rows.
                using(var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAllGemeindeAnsprechpartnerByGemeindeId(connection, flGemeinde);
                }
            }, Enumerable.Empty<Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco>());
        }
        /// <summary>
        /// Gets the GemeindeAnsprechpartner by GemeindeId.
        /// </summary>
        /// <param name="connection">The connection.</param>
        /// <param name="flGemeinde"></param>
        /// <returns>The entities.</returns>
        public IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco> GetAllGemeindeAnsprechpartnerByGemeindeId(IDatabaseConnection connection, Int32 flGemeinde)
        {
            return ExceptionManager.Process(() =>
            {
                var permissionSqlString = GeneratePermissionSqltGemeindeAnsprechpartner();
                var orderbySqlString = GettGemeindeAnsprechpartnerOrderBy("");
                // Filters on the fixed flGemeinde expression with the default column list;
                // permission text and optional ORDER BY follow as in the other GetAll queries.
                var sql = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}", tGemeindeAnsprechpartnerDefaulSqlColums, tGemeindeAnsprechpartnerTableName, tGemeindeAnsprechpartnerJoin, " WHERE ", "[dbo].[tGemeindeAnsprechpartner].[flGemeinde] = @flGemeinde", permissionSqlString, string.IsNullOrEmpty( orderbySqlString) ? "" : " ORDER BY ", orderbySqlString);
                // The @flGemeinde parameter has the same Int32 shape as @idGmdAsp: size 4,
                // precision 10, scale 0.
                using(var reader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default, connection.CreateParameter("@flGemeinde", () => flGemeinde, DbType.Int32, 4, (byte)10, (byte)0)))
                {
                    // The shape check and general factory are used as in the other GetAll methods,
                    // and ToList reads all rows before disposal.
                    return GetAll(reader, IstGemeindeAnsprechpartner, CreateNewtGemeindeAnsprechpartnerPoco).ToList();
                }
            }, Enumerable.Empty<Daltetec.Pelriro.Shared.Core.Allgemein.GemeindeAnsprechpartnerPoco>());
        }
        
        /// <summary>
        /// Gets the GemeindeAnsprechpartner as stream.
        /// </summary>
        /// <returns>The entities as a stream.</returns>
        public Stream GetAllGemeindeAnsprechpartnerByGemeindeIdAsStream(Int32 flGemeinde, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() =>
            {
                var permissionSqlString = GeneratePermissionSqltGemeindeAnsprechpartner();
                var orderbySqlString = GettGemeindeAnsprechpartnerOrderBy("");
                // Same two-statement layout as the idGmdAsp stream: the count omits the join,
                // while the data statement adds the join, ordering and FAST hint; both use
                // @flGemeinde.
                var countSqlString = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}", tGemeindeAnsprechpartnerTableName, tGemeindeAnsprechpartnerDefaulSqlColums, tGemeindeAnsprechpartnerJoin, " WHERE ", "[dbo].[tGemeindeAnsprechpartner].[flGemeinde] = @flGemeinde", permissionSqlString, string.IsNullOrEmpty( orderbySqlString) ? "" : " ORDER BY ", orderbySqlString, " OPTION (FAST 100)");

                // The parameter callback builds @flGemeinde on the connection that the stream
                // supplies when it runs the batch.
                var stream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                
                (stream as AsyncSerializePocoStream).Initialize(countSqlString, CommandType.Text, CommandBehavior.Default, connection => new [] {connection.CreateParameter("@flGemeinde", () => flGemeinde, DbType.Int32, 4, (byte)10, (byte)0)}, CreateNewtGemeindeAnsprechpartnerPoco, extendedDataAction, extendedDataContext);

                return stream;
            }, null);
        }
        #endregion Methods
    }
}
