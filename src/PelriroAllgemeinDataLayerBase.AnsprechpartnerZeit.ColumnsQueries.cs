/*
 * Builds and runs read queries against the Ansprechpartner_Zeit table for this partial data-layer
 * class. Lazily built column metadata lets the filter-condition creator turn a template's filter
 * conditions into a parameterized WHERE clause, which is then combined with the permission SQL.
 * Reads by template, reads by the Pl_Id/Zt_Id pair and unfiltered reads each come in two forms.
 * One form is a pair of overloads: the connectionless overload opens a connection and delegates to
 * the one taking an open connection, which returns a fully read list. The other form is a stream
 * variant that hands a COUNT_BIG query plus the row query to an AsyncSerializePocoStream from the
 * service locator. Every query method runs inside ExceptionManager.Process, with an empty sequence
 * or null passed as the fallback value.
 */
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using System.Data;
using System.Linq;
using System.Data.Common;
using Daltetec.Framework.Shared.Core.BasicServices;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using System;
using System.Collections.Generic;
using Daltetec.Pelriro.Shared.Core.Allgemein;
using System.IO;
using Microsoft.Practices.ServiceLocation;

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    public abstract partial class PelriroAllgemeinDataLayerBase
    {
#region Ansprechpartner_ZeitProperties

        /// <summary>
        /// Column metadata for the table, created on first access and then reused; the
        /// filter-condition creator uses it to map template fields to SQL columns and parameter
        /// types.
        /// </summary>
        public IDatabaseTableColumnInformation GetAnsprechpartner_ZeitDatabaseTableColumnInformation
        {
            get 
            {
                // The null check ensures the column set is built only once, so later reads return
                // the same instance without adding the columns again.
                if (_Ansprechpartner_ZeitDatabaseTableColumnInformation == null)
                {
                    _Ansprechpartner_ZeitDatabaseTableColumnInformation = new DatabaseTableColumnInformation();
                    _Ansprechpartner_ZeitDatabaseTableColumnInformation.TableName = Ansprechpartner_ZeitTableName;
                    // Dictionary keys are the plain field names, while ColumnName holds the
                    // bracketed form that goes into SQL; Pl_Id and Zt_Id are the non-nullable
                    // Int32 columns that the keyed queries below filter on.
                    _Ansprechpartner_ZeitDatabaseTableColumnInformation.Columns.Add("Pl_Id", new DatabaseColumnInformation() { ColumnName = "[Pl_Id]", DataType = DbType.Int32, IsNullable = false, SqlDataType = SqlDbType.Int });
                    _Ansprechpartner_ZeitDatabaseTableColumnInformation.Columns.Add("Zt_Id", new DatabaseColumnInformation() { ColumnName = "[Zt_Id]", DataType = DbType.Int32, IsNullable = false, SqlDataType = SqlDbType.Int });
                    _Ansprechpartner_ZeitDatabaseTableColumnInformation.Columns.Add("Asp_Zustaendigkeit", new DatabaseColumnInformation() { ColumnName = "[Asp_Zustaendigkeit]", DataType = DbType.String, IsNullable = true, SqlDataType = SqlDbType.NVarChar });
                    _Ansprechpartner_ZeitDatabaseTableColumnInformation.Columns.Add("Asp_Telefon1", new DatabaseColumnInformation() { ColumnName = "[Asp_Telefon1]", DataType = DbType.String, IsNullable = true, SqlDataType = SqlDbType.NVarChar });
                    _Ansprechpartner_ZeitDatabaseTableColumnInformation.Columns.Add("Asp_Telefon2", new DatabaseColumnInformation() { ColumnName = "[Asp_Telefon2]", DataType = DbType.String, IsNullable = true, SqlDataType = SqlDbType.NVarChar });
                    _Ansprechpartner_ZeitDatabaseTableColumnInformation.Columns.Add("Asp_Fax", new DatabaseColumnInformation() { ColumnName = "[Asp_Fax]", DataType = DbType.String, IsNullable = true, SqlDataType = SqlDbType.NVarChar });
                    _Ansprechpartner_ZeitDatabaseTableColumnInformation.Columns.Add("dbMain", new DatabaseColumnInformation() { ColumnName = "[dbMain]", DataType = DbType.Int16, IsNullable = false, SqlDataType = SqlDbType.SmallInt });
                    // RowVersion is described as a non-nullable binary value with the SQL
                    // Timestamp type.
                    _Ansprechpartner_ZeitDatabaseTableColumnInformation.Columns.Add("RowVersion", new DatabaseColumnInformation() { ColumnName = "[RowVersion]", DataType = DbType.Binary, IsNullable = false, SqlDataType = SqlDbType.Timestamp });
                }
                return _Ansprechpartner_ZeitDatabaseTableColumnInformation;
            }
        }

        /// <summary>
        /// generates the permission part of the sql-query
        /// </summary>
        private string GeneratePermissionSqlAnsprechpartner_Zeit()
        {
            // Every caller receives an empty string here; in the GetAll queries the result is
            // concatenated directly after the WHERE text with no separator added.
            return String.Empty;
        }
        /// <summary>
        /// Creates the filter condition for the passed table-filter-template.
        /// </summary>
        /// <param name="filterTemplate">the filter-template</param>
        /// <returns>The filter-condition or Null if no filter-condition is created.</returns>	
        public DatabaseConditionResult GetAnsprechpartnerZeitFilterCondition(IDatabaseConnection connection, AnsprechpartnerZeitPoco filterTemplate, bool includePermissions = true)
        {
            // A null template yields no condition, so callers build SQL with no WHERE clause and
            // no parameters.
            if (filterTemplate == null)
                return (null);
            // Only templates implementing IFilterConditions carry conditions; any other template
            // is treated like a null one.
            IFilterConditions filterTemplateConditions = filterTemplate as IFilterConditions;
            if (filterTemplateConditions == null)
                return (null);

            // The creator receives the template's conditions, the column metadata, the connection
            // for parameter creation and SetCustomConditionParameter as a callback.
            DatabaseConditionResult result = DatabaseConditionCreator.CreateDatabaseCondition(
              filterTemplateConditions.FilterConditions,
              GetAnsprechpartner_ZeitDatabaseTableColumnInformation,
              connection,
              SetCustomConditionParameter);

            if (result == null)
                return (result);
            // Condition errors are raised as a fault exception instead of being returned; in the
            // read methods this happens inside ExceptionManager.Process.
            if (result.HasErrors)
                throw result.Error.CreateFaultException();

            if (includePermissions)
            {
                string permissionSql = GeneratePermissionSqlAnsprechpartner_Zeit();
                // Example: with an empty permission and the condition "[Pl_Id] = @p", the result
                // is "" + "" + "[Pl_Id] = @p", leaving the condition unchanged; a permission "P"
                // would give "P AND [Pl_Id] = @p".
                if (!String.IsNullOrEmpty(result.Condition))
                    result.Condition = String.Format("{0}{1}{2}", permissionSql, String.IsNullOrEmpty(permissionSql) ? "" : " AND ", result.Condition);
                else
                    result.Condition = String.IsNullOrEmpty(permissionSql) ? null : permissionSql;
            }
            return (result);
        }

        /// <summary>
        /// Gets the all objects witch matches the filter-template.
        /// </summary>
        /// <param name="template">the filter-template.</param>
        public IEnumerable<AnsprechpartnerZeitPoco> GetAnsprechpartnerZeitByTemplate(AnsprechpartnerZeitPoco template)
        {
            // The connection is disposed when the delegate returns; this is safe to rely on only
            // because the inner overload materializes the rows with ToList first.
            return ExceptionManager.Process<IEnumerable<AnsprechpartnerZeitPoco>>(delegate()
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAnsprechpartnerZeitByTemplate(connection, template);
                }
            }, Enumerable.Empty<AnsprechpartnerZeitPoco>());
        }

        /// <summary>
        /// Gets the all objects witch matches the filter-template, with an open connection.
        /// </summary>
        /// <param name="connection">the connection.</param>
        /// <param name="template">the filter-template.</param>
        public IEnumerable<AnsprechpartnerZeitPoco> GetAnsprechpartnerZeitByTemplate(IDatabaseConnection connection, AnsprechpartnerZeitPoco template)
        {
            return ExceptionManager.Process<IEnumerable<AnsprechpartnerZeitPoco>>(delegate()
            {
                DatabaseConditionResult result = GetAnsprechpartnerZeitFilterCondition(connection, template);
                // The WHERE keyword is emitted only when a non-empty condition exists; a null
                // result or an empty condition gives an empty string.
                string whereSql = result == null ? "" : (String.IsNullOrEmpty(result.Condition) ? "" : String.Format(" WHERE {0}", result.Condition));

                // The column list comes from the template, and the join text is appended directly
                // after the table name, before the WHERE clause.
                string sql = String.Format("SELECT {0} FROM {1}{2}{3}",
                    GetAnsprechpartner_ZeitDefaulSqlColumsFromTemplate(template),
                    Ansprechpartner_ZeitTableName,
                    Ansprechpartner_ZeitJoin,
                    whereSql);

                // The parameters come from the condition result and must match the placeholders in
                // its condition text; null is passed when no condition was built.
                using (var reader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default, result == null ? null : result.DbParameter))
                {
                    // ToList reads every row before the reader is disposed, so the returned
                    // sequence never depends on an open reader.
                    return GetAllByTemplate<AnsprechpartnerZeitPoco>(reader, template, CreateNewAnsprechpartner_ZeitPocoByTemplate).ToList();
                }
            }, Enumerable.Empty<AnsprechpartnerZeitPoco>());
        }


        /// <summary>
        /// Gets the all objects witch matches the filter-template as a stream.
        /// </summary>
        /// <param name="template">the filter-template.</param>
        public Stream GetAnsprechpartnerZeitByTemplateAsStream(AnsprechpartnerZeitPoco template,
            Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process<Stream>(delegate()
            {
                // The stream receives a factory taking a connection rather than finished SQL, so
                // the condition and its parameters are created on the connection the stream itself
                // uses; the row factory casts the stored template object back to
                // AnsprechpartnerZeitPoco.
                var stream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                
                stream.InitializeByTemplate(
                (connection) =>
                {
                    DatabaseConditionResult result = GetAnsprechpartnerZeitFilterCondition(connection, template);
                    string whereSql = result == null ? "" : (String.IsNullOrEmpty(result.Condition) ? "" : String.Format(" WHERE {0}", result.Condition));

                    // Two statements share the WHERE clause and parameters: first a COUNT_BIG of
                    // matching rows, then the rows themselves; OPTION (FAST 100) asks SQL Server
                    // to optimize for returning the first 100 rows quickly.
                    string sql = String.Format("SELECT COUNT_BIG(*) FROM {1}{2}{3}; SELECT {0} FROM {1}{2}{3}{4}",
                        GetAnsprechpartner_ZeitDefaulSqlColumsFromTemplate(template),
                        Ansprechpartner_ZeitTableName,
                        Ansprechpartner_ZeitJoin,
                        whereSql, " OPTION (FAST 100)");

                    // One parameter array serves both statements, since both use the same
                    // whereSql.
                    return new Tuple<string, DbParameter[]>(sql, result == null ? null : result.DbParameter);
                },
                CommandType.Text, CommandBehavior.Default, 
                (r, p) => CreateNewAnsprechpartner_ZeitPocoByTemplate(r, (AnsprechpartnerZeitPoco)p), extendedDataAction, extendedDataContext, template);
                    
                return stream;
            }, null);
        }


        /// <summary>
        /// Gets all available objects.
        /// </summary>
        public IEnumerable<AnsprechpartnerZeitPoco> GetAllAnsprechpartnerZeit(int pl_Id, int zt_Id)
        {
            // Opens its own connection and delegates to the overload that filters on both key
            // values.
            return ExceptionManager.Process<IEnumerable<AnsprechpartnerZeitPoco>>(delegate()
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAllAnsprechpartnerZeit(connection, pl_Id, zt_Id);
                }
            }, Enumerable.Empty<AnsprechpartnerZeitPoco>());
        }

        /// <summary>
        /// Gets all available objects, with an open connection.
        /// </summary>
        /// <param name="connection">the connection.</param>
        public IEnumerable<AnsprechpartnerZeitPoco> GetAllAnsprechpartnerZeit(IDatabaseConnection connection, int pl_Id, int zt_Id)
        {
            return ExceptionManager.Process<IEnumerable<AnsprechpartnerZeitPoco>>(delegate()
            {

                string permission = GeneratePermissionSqlAnsprechpartner_Zeit();
                // An empty result from the order-by helper suppresses the ORDER BY keyword
                // entirely.
                string orderBy = GetAnsprechpartner_ZeitOrderBy("");
                // Produces "SELECT cols FROM table join WHERE [..].[Pl_Id] = @Pl_Id AND
                // [..].[Zt_Id] = @Zt_Id", followed by the permission text and an optional ORDER
                // BY.
                string sql = String.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}",
                        Ansprechpartner_ZeitDefaulSqlColums,
                        Ansprechpartner_ZeitTableName,
                        Ansprechpartner_ZeitJoin,
                        " WHERE ",
					@"[dbo].[Ansprechpartner_Zeit].[Pl_Id] = @Pl_Id AND [dbo].[Ansprechpartner_Zeit].[Zt_Id] = @Zt_Id",
                      permission,
                      String.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ",
                      orderBy);

				// Each parameter is an Int32 with size 4, precision 10 and scale 0, and its value
				// is supplied through a delegate capturing the method argument.
				using (var reader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default
					, connection.CreateParameter("@Pl_Id", delegate()
                    {
                       return pl_Id;
                    }, DbType.Int32, 4, (byte)10, (byte)0)
					, connection.CreateParameter("@Zt_Id", delegate()
                    {
                       return zt_Id;
                    }, DbType.Int32, 4, (byte)10, (byte)0)
				))
                {
                    // Rows are passed through GetAll with IsAnsprechpartner_Zeit and the POCO
                    // factory, then materialized before the reader closes.
                    return GetAll<AnsprechpartnerZeitPoco>(reader, IsAnsprechpartner_Zeit, CreateNewAnsprechpartner_ZeitPoco ).ToList();
                }
            }, Enumerable.Empty<AnsprechpartnerZeitPoco>());
        }


        /// <summary>
        /// Gets all available objects as a stream.
        /// </summary>
        public Stream GetAllAnsprechpartnerZeitAsStream(int pl_Id, int zt_Id,
            Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
				return ExceptionManager.Process<Stream>(delegate()
				{
                    string permission = GeneratePermissionSqlAnsprechpartner_Zeit();
                    string orderBy = GetAnsprechpartner_ZeitOrderBy("");
                    // The format indexes differ between the two statements: the count uses
                    // {0}{3}{4}{5} (table, WHERE, key filter, permission) and skips the join and
                    // ORDER BY, while the row query uses the columns, the join, the order and the
                    // FAST hint.
                    string sql = String.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}",
                            Ansprechpartner_ZeitTableName,
                            Ansprechpartner_ZeitDefaulSqlColums,
                            Ansprechpartner_ZeitJoin,

                            " WHERE ",
					@"[dbo].[Ansprechpartner_Zeit].[Pl_Id] = @Pl_Id AND [dbo].[Ansprechpartner_Zeit].[Zt_Id] = @Zt_Id",
                      permission,
                      String.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ",
                      orderBy, " OPTION (FAST 100)");

                    var stream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                        
                    // The parameters are built by a factory on the stream's connection, with fresh
                    // @Pl_Id/@Zt_Id objects for each call; null is passed instead of a template,
                    // and rows are created without template-based column selection.
                    stream.Initialize(sql, CommandType.Text, CommandBehavior.Default,
				(connection) => new[]{
				 connection.CreateParameter("@Pl_Id", delegate() { return pl_Id; }, DbType.Int32, 4, (byte)10, (byte)0)
				,connection.CreateParameter("@Zt_Id", delegate() { return zt_Id; }, DbType.Int32, 4, (byte)10, (byte)0)
				}, (a) => CreateNewAnsprechpartner_ZeitPoco(a), extendedDataAction, extendedDataContext, null);
                		
                    return stream;
				}, null);
        }



        /// <summary>
        /// Gets all available objects.
        /// </summary>
        public IEnumerable<AnsprechpartnerZeitPoco> GetAllAnsprechpartnerZeit()
        {
            // Opens its own connection and delegates to the unfiltered overload below.
            return ExceptionManager.Process<IEnumerable<AnsprechpartnerZeitPoco>>(delegate()
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAllAnsprechpartnerZeit(connection);
                }
            }, Enumerable.Empty<AnsprechpartnerZeitPoco>());
        }

        /// <summary>
        /// Gets all available objects, with an open connection.
        /// </summary>
        /// <param name="connection">the connection.</param>
        public IEnumerable<AnsprechpartnerZeitPoco> GetAllAnsprechpartnerZeit(IDatabaseConnection connection)
        {
            return ExceptionManager.Process<IEnumerable<AnsprechpartnerZeitPoco>>(delegate()
            {

                string permission = GeneratePermissionSqlAnsprechpartner_Zeit();
                string orderBy = GetAnsprechpartner_ZeitOrderBy("");
                // The empty strings fill the WHERE and key-filter slots, so this uses the same
                // format layout as the keyed query but emits no WHERE clause.
                string sql = String.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}",
                        Ansprechpartner_ZeitDefaulSqlColums, 
                        Ansprechpartner_ZeitTableName,
                        Ansprechpartner_ZeitJoin,
                        "",
					"",
                      permission,
                      String.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ",
                      orderBy);

				// No parameters are passed because the unfiltered SQL contains no placeholders.
				using (var reader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default
				))
                {
                    return GetAll<AnsprechpartnerZeitPoco>(reader, IsAnsprechpartner_Zeit, CreateNewAnsprechpartner_ZeitPoco ).ToList();
                }
            }, Enumerable.Empty<AnsprechpartnerZeitPoco>());
        }


        /// <summary>
        /// Gets all available objects as a stream.
        /// </summary>
        public Stream GetAllAnsprechpartnerZeitAsStream(
            Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
				return ExceptionManager.Process<Stream>(delegate()
				{
                    string permission = GeneratePermissionSqlAnsprechpartner_Zeit();
                    string orderBy = GetAnsprechpartner_ZeitOrderBy("");
                    // The same two-statement layout as the keyed stream, but with empty WHERE and
                    // filter slots, so the count covers the whole table.
                    string sql = String.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}",
                            Ansprechpartner_ZeitTableName,
                            Ansprechpartner_ZeitDefaulSqlColums, 
                            Ansprechpartner_ZeitJoin,

                            "",
					"",
                      permission,
                      String.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ",
                      orderBy, " OPTION (FAST 100)");

                    var stream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                        
                    // An empty parameter array is returned, because neither statement contains
                    // placeholders.
                    stream.Initialize(sql, CommandType.Text, CommandBehavior.Default,
				(connection) => new DbParameter[0], (a) => CreateNewAnsprechpartner_ZeitPoco(a), extendedDataAction, extendedDataContext, null);
                		
                    return stream;
				}, null);
        }


#endregion

    }

}
