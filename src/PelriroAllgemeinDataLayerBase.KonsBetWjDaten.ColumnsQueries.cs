/*
 * Maps rows of one table into KonsBetWjDatenPoco objects and builds the SELECT statements that
 * read them, either as materialised lists or as serialised streams. Template-driven queries use
 * the template twice: its ValidProperties choose which columns go into the SELECT list and which
 * properties the mapper fills, and its filter conditions become a parameterised WHERE clause. The
 * by-id and read-all queries always select the default column list and map every column. Stream
 * variants send a row count and the data query as one batch to an AsyncSerializePocoStream
 * resolved from the service locator, which receives the mapping delegate.
 */
namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    using Microsoft.Practices.ServiceLocation;
    using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
    using Daltetec.Framework.Server.Core.Infrastructure.DataAccess.Common;
    using Daltetec.Framework.Server.Core.Infrastructure.EventAggregator;
    using Daltetec.Framework.Server.Core.Infrastructure.ExceptionManagement;
    using Daltetec.Framework.Shared.Core.BasicServices;
    using Daltetec.Framework.Shared.Core.BusinessEntities;
    using Daltetec.Framework.Shared.Core.SharedFunctions.Dundas.Chart;
    using Daltetec.Pelriro.Shared.Core.Allgemein;
    using System;
    using System.Collections.Generic;
    using System.Data.Common;
    using System.Data.SqlTypes;
    using System.Linq;
    using System.Runtime.Versioning;
    using System.Text;
    using System.IO;
    using System.Data;
    using Daltetec.Pelriro.Shared.Core.OffenePosten;

	public abstract partial class PelriroAllgemeinDataLayerBase
	{
	
	

	
		// Mapping from SqlData Reader to Poco ==========================================
		protected KonsBetWjDatenPoco CreateNewtKonsBetWjDatenPoco(DbDataReader dbDataReader)
		{
		
			// Full-row mapping: reads all eight columns by name, so the reader must contain every
			// one of them. The two alternative-period dates go through GetNullableDateTime,
			// matching the nullable columns declared in the column information. The two di fields
			// are read as Int16, matching their SmallInt type.
			return new KonsBetWjDatenPoco 
			{
                
					idKonsBetWjDaten = dbDataReader.GetInt32("idKonsBetWjDaten"),
					flKonsBeteiligung = dbDataReader.GetInt32("flKonsBeteiligung"),
					ddWjVon = dbDataReader.GetDateTime("ddWjVon"),
					ddWjBis = dbDataReader.GetDateTime("ddWjBis"),
					diTeilkonzern = dbDataReader.GetInt16("diTeilkonzern"),
					diAbwWj = dbDataReader.GetInt16("diAbwWj"),
					ddAbwWjVon = dbDataReader.GetNullableDateTime("ddAbwWjVon"),
					ddAbwWjBis = dbDataReader.GetNullableDateTime("ddAbwWjBis"),
			};
		}

		/// <summary>
		/// Partial mapping: fills only the properties the template marks valid, and leaves every
		/// other property at the default of a freshly constructed poco. The reader must contain
		/// exactly the columns selected by GettKonsBetWjDatenDefaulSqlColumsFromTemplate for the
		/// same template, because each name-based getter here is guarded by the same GetIsValidFast
		/// check.
		/// </summary>
		protected KonsBetWjDatenPoco CreateNewtKonsBetWjDatenPocoByTemplate(DbDataReader dbDataReader, KonsBetWjDatenPoco template)
		{
		    // A missing template or one without ValidProperties means "all columns", so control
		    // falls through to the full mapper below.
		    if (template != null && template.ValidProperties != null)
		    {
                var newPoco = new KonsBetWjDatenPoco();

                // Each guard mirrors the matching check in the column-list builder; adding a
                // column requires updating both places in the same order.
                if(template.GetIsValidFast("idKonsBetWjDaten"))

	                newPoco.idKonsBetWjDaten = dbDataReader.GetInt32("idKonsBetWjDaten");

                if(template.GetIsValidFast("flKonsBeteiligung"))

	                newPoco.flKonsBeteiligung = dbDataReader.GetInt32("flKonsBeteiligung");

                if(template.GetIsValidFast("ddWjVon"))

	                newPoco.ddWjVon = dbDataReader.GetDateTime("ddWjVon");

                if(template.GetIsValidFast("ddWjBis"))

	                newPoco.ddWjBis = dbDataReader.GetDateTime("ddWjBis");

                if(template.GetIsValidFast("diTeilkonzern"))

	                newPoco.diTeilkonzern = dbDataReader.GetInt16("diTeilkonzern");

                if(template.GetIsValidFast("diAbwWj"))

	                newPoco.diAbwWj = dbDataReader.GetInt16("diAbwWj");

                if(template.GetIsValidFast("ddAbwWjVon"))

	                newPoco.ddAbwWjVon = dbDataReader.GetNullableDateTime("ddAbwWjVon");

                if(template.GetIsValidFast("ddAbwWjBis"))

	                newPoco.ddAbwWjBis = dbDataReader.GetNullableDateTime("ddAbwWjBis");

                return newPoco;
            }

		    // Reached for a null template or null ValidProperties; this matches the column
		    // builder, which returns the full default column list in the same cases.
		    return CreateNewtKonsBetWjDatenPoco(dbDataReader);
		}

        /// <summary>
        /// Builds the comma-separated SELECT list for a template, qualifying each column with the
        /// table name. Example: if only ddWjVon and ddWjBis are valid, the builder holds
        /// "&lt;table&gt;.[ddWjVon],&lt;table&gt;.[ddWjBis],", and the trailing comma is then cut
        /// off. If no listed property is valid, the result is an empty string.
        /// </summary>
        protected static string GettKonsBetWjDatenDefaulSqlColumsFromTemplate(KonsBetWjDatenPoco template)
        {
            if (template != null && template.ValidProperties != null)
            {
                var builder = new StringBuilder();
                // Column names are prefixed with the table name so they stay unambiguous once
                // tKonsBetWjDatenJoin adds further tables to the FROM clause.
                var tableName = tKonsBetWjDatenTableName;
				if(template.GetIsValidFast("idKonsBetWjDaten"))
					builder.AppendFormat("{0}.[{1}],", tableName, "idKonsBetWjDaten");
				if(template.GetIsValidFast("flKonsBeteiligung"))
					builder.AppendFormat("{0}.[{1}],", tableName, "flKonsBeteiligung");
				if(template.GetIsValidFast("ddWjVon"))
					builder.AppendFormat("{0}.[{1}],", tableName, "ddWjVon");
				if(template.GetIsValidFast("ddWjBis"))
					builder.AppendFormat("{0}.[{1}],", tableName, "ddWjBis");
				if(template.GetIsValidFast("diTeilkonzern"))
					builder.AppendFormat("{0}.[{1}],", tableName, "diTeilkonzern");
				if(template.GetIsValidFast("diAbwWj"))
					builder.AppendFormat("{0}.[{1}],", tableName, "diAbwWj");
				if(template.GetIsValidFast("ddAbwWjVon"))
					builder.AppendFormat("{0}.[{1}],", tableName, "ddAbwWjVon");
				if(template.GetIsValidFast("ddAbwWjBis"))
					builder.AppendFormat("{0}.[{1}],", tableName, "ddAbwWjBis");

                // Every AppendFormat ends with a comma, so the last character is always a comma
                // when at least one column was added.
                var sqlColumns = builder.ToString().Trim();

                // The length check keeps the empty result untouched, so Remove is never called on
                // an empty string.
                if (sqlColumns.Length > 0 && sqlColumns.EndsWith(","))
                {
                    sqlColumns = sqlColumns.Remove(sqlColumns.Length - 1);
                }

                return sqlColumns;
            }

            // Same null conditions as the partial mapper, so a null template yields the full
            // column list and the full-row mapping.
            return tKonsBetWjDatenDefaulSqlColums;
        }
        // ---------------------------------------------------------------------------
        // -------- Mapping helper functions -----------------------------------------
        // ---------------------------------------------------------------------------

		protected static bool IstKonsBetWjDaten(DbDataReader dbDataReader)
		{
		    // Recognises a result set by its column layout: at least eight columns (FieldCount >
		    // 7), with the first eight named exactly in declaration order. GetAll receives this as
		    // the check that the reader holds this table's rows.
		    return dbDataReader.FieldCount > 7 && dbDataReader.GetName(0) == "idKonsBetWjDaten" && dbDataReader.GetName(1) == "flKonsBeteiligung" && dbDataReader.GetName(2) == "ddWjVon" && dbDataReader.GetName(3) == "ddWjBis" && dbDataReader.GetName(4) == "diTeilkonzern" && dbDataReader.GetName(5) == "diAbwWj" && dbDataReader.GetName(6) == "ddAbwWjVon" && dbDataReader.GetName(7) == "ddAbwWjBis";
		}
		// ========================================================
		// Generische Abfrage von KonsBetWjDaten.
		// ========================================================

        public WatcherBase<KonsBetWjDatenPoco> CreateKonsBetWjDatenWatcher()
        {
            // The watcher receives the full-row mapper, so any row it builds has all eight
            // properties set.
            return new KonsBetWjDatenWatcher(ServiceLocator, CreateNewtKonsBetWjDatenPoco);
        }
        
		/// <summary>
		/// Gets the database column information
		/// </summary>
		public IDatabaseTableColumnInformation GettKonsBetWjDatenDatabaseTableColumnInformation
		{
			// Built on first access and cached in the backing field, so every later call returns
			// the same instance.
			get
			{
				if(_tKonsBetWjDatenDatabaseTableColumnInformation == null)
				{
					_tKonsBetWjDatenDatabaseTableColumnInformation = new DatabaseTableColumnInformation();
					_tKonsBetWjDatenDatabaseTableColumnInformation.TableName = tKonsBetWjDatenTableName;
					// Keys are the bare property names used in filter conditions, and ColumnName
					// holds the bracketed SQL name. DbType and SqlDbType must agree with the
					// getters used in the mappers above.
					_tKonsBetWjDatenDatabaseTableColumnInformation.Columns.Add("idKonsBetWjDaten", new DatabaseColumnInformation{ ColumnName = "[idKonsBetWjDaten]", DataType = DbType.Int32, IsNullable = false, SqlDataType = SqlDbType.Int });
					_tKonsBetWjDatenDatabaseTableColumnInformation.Columns.Add("flKonsBeteiligung", new DatabaseColumnInformation{ ColumnName = "[flKonsBeteiligung]", DataType = DbType.Int32, IsNullable = false, SqlDataType = SqlDbType.Int });
					_tKonsBetWjDatenDatabaseTableColumnInformation.Columns.Add("ddWjVon", new DatabaseColumnInformation{ ColumnName = "[ddWjVon]", DataType = DbType.DateTime, IsNullable = false, SqlDataType = SqlDbType.DateTime });
					_tKonsBetWjDatenDatabaseTableColumnInformation.Columns.Add("ddWjBis", new DatabaseColumnInformation{ ColumnName = "[ddWjBis]", DataType = DbType.DateTime, IsNullable = false, SqlDataType = SqlDbType.DateTime });
					_tKonsBetWjDatenDatabaseTableColumnInformation.Columns.Add("diTeilkonzern", new DatabaseColumnInformation{ ColumnName = "[diTeilkonzern]", DataType = DbType.Int16, IsNullable = false, SqlDataType = SqlDbType.SmallInt });
					_tKonsBetWjDatenDatabaseTableColumnInformation.Columns.Add("diAbwWj", new DatabaseColumnInformation{ ColumnName = "[diAbwWj]", DataType = DbType.Int16, IsNullable = false, SqlDataType = SqlDbType.SmallInt });
					// Only the two alternative-period dates are nullable; the other six columns
					// are declared non-nullable.
					_tKonsBetWjDatenDatabaseTableColumnInformation.Columns.Add("ddAbwWjVon", new DatabaseColumnInformation{ ColumnName = "[ddAbwWjVon]", DataType = DbType.DateTime, IsNullable = true, SqlDataType = SqlDbType.DateTime });
					_tKonsBetWjDatenDatabaseTableColumnInformation.Columns.Add("ddAbwWjBis", new DatabaseColumnInformation{ ColumnName = "[ddAbwWjBis]", DataType = DbType.DateTime, IsNullable = true, SqlDataType = SqlDbType.DateTime });


				}

				return _tKonsBetWjDatenDatabaseTableColumnInformation;
			}
		}
		/// <summary>
		/// Returns a fragment that the query builders splice into their SQL; an empty string adds
		/// nothing to any of them.
		/// </summary>
		private String GeneratePermissionSqltKonsBetWjDaten()
		{
            return string.Empty;
		}

        /// <summary>
        /// Turns the template's filter conditions into a SQL condition plus DbParameters, using the
        /// column information to resolve names and types. Null is returned in three cases: the
        /// template is null, it does not implement IFilterConditions, or the condition creator
        /// returns null. Callers treat null as "no WHERE clause".
        /// </summary>
        public DatabaseConditionResult GetKonsBetWjDatenFilterCondition(IDatabaseConnection connection, KonsBetWjDatenPoco filterTemplate, bool includePermissions = true)
        {
            if (filterTemplate == null)
                return null;

            var filter = filterTemplate as IFilterConditions;
            if (filter == null)
                return null;
                
            // SetCustomConditionParameter is handed to the creator as a callback for conditions it
            // cannot map by itself.
            var constraints = DatabaseConditionCreator.CreateDatabaseCondition(filter.FilterConditions, GettKonsBetWjDatenDatabaseTableColumnInformation, connection, SetCustomConditionParameter);
            if (constraints == null)
                return null;

            // Condition errors are not swallowed; they become a fault exception raised from inside
            // the caller's delegate.
            if (constraints.HasErrors)
            {
                throw constraints.Error.CreateFaultException();
            }
            
            // Prepends the permission fragment, joined with " AND " only when it is non-empty.
            // Example: an empty permission string and the condition "[x] = @p" leave "[x] = @p"
            // unchanged. An empty permission string and an empty condition set Condition to null.
            if (includePermissions)
            {
                var permissionSql = GeneratePermissionSqltKonsBetWjDaten();
                if (!string.IsNullOrEmpty(constraints.Condition))
                {
                    constraints.Condition = string.Format("{0}{1}{2}", permissionSql, String.IsNullOrEmpty(permissionSql) ? "" : " AND ", constraints.Condition);
                }
                else
                {
                    constraints.Condition = string.IsNullOrEmpty(permissionSql) ? null : permissionSql;
                }
            }

            return constraints;
        }
        
        /// <summary>
        /// Opens its own connection, disposes it when the inner call returns, and passes
        /// Enumerable.Empty as the fallback value for ExceptionManager.Process.
        /// </summary>
        public IEnumerable<KonsBetWjDatenPoco> GetKonsBetWjDatenByTemplate(KonsBetWjDatenPoco template)
		{
			return
                ExceptionManager.Process(
                delegate()
                {
                    // The inner overload materialises its list with ToList before returning, so
                    // the results do not depend on this connection after it is disposed.
                    using (var databaseConnection = DatabaseConnectionsManager.CreateConnection())
            		{
						return GetKonsBetWjDatenByTemplate(databaseConnection, template);
            		}
				},
                Enumerable.Empty<KonsBetWjDatenPoco>());
		}

        /// <summary>
        /// Uses the template for both the filter (WHERE) and the projection (column list and
        /// partial mapping), so the selected columns and the mapped properties always match.
        /// </summary>
        public IEnumerable<KonsBetWjDatenPoco> GetKonsBetWjDatenByTemplate(IDatabaseConnection connection, KonsBetWjDatenPoco template)
        {
            return
                ExceptionManager.Process(
                    delegate()
                        {

                            var constraints = GetKonsBetWjDatenFilterCondition(connection, template, true);

                            // Yields " WHERE <condition>" only when a non-empty condition exists;
                            // otherwise the statement has no filter.
                            var constraintsSql = constraints == null ? "" : string.IsNullOrEmpty(constraints.Condition) ? "" : string.Format(" WHERE {0}", constraints.Condition);
                        
                            // The format is SELECT columns FROM table, then join, then the
                            // optional WHERE clause, with no ORDER BY.
                            var sql = string.Format("SELECT {0} FROM {1}{2}{3}",
                                GettKonsBetWjDatenDefaulSqlColumsFromTemplate(template),
                                tKonsBetWjDatenTableName,
                                tKonsBetWjDatenJoin,
                                constraintsSql);
                
                            // The filter's DbParameters travel with the command; null is passed
                            // when there is no filter.
                            using (var sqlDataReader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default, constraints == null ? null : constraints.DbParameter))
                            {
                                // ToList runs the whole enumeration while the reader is still
                                // open. A lazily enumerated sequence returned past the using block
                                // would read from a disposed reader.
                                return GetAllByTemplate(sqlDataReader, template, CreateNewtKonsBetWjDatenPocoByTemplate).ToList();
                            }
                        },
                    Enumerable.Empty<KonsBetWjDatenPoco>());
        }

		/// <summary>
		/// Builds the stream lazily: the SQL factory lambda receives a connection supplied by the
		/// stream, and the method returns the stream object itself. The fallback value passed to
		/// Process here is null.
		/// </summary>
		public Stream GetKonsBetWjDatenByTemplateAsStream(KonsBetWjDatenPoco template, Action<Object, Object> extendedDataAction = null, Object extendedDataContext = null)
		{
		    return
                ExceptionManager.Process(
                    delegate()
                        {
                            // A fresh stream instance is resolved from the service locator for
                            // each call.
                            var asyncSerializePocoStream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();

                            // The factory returns the SQL text together with its parameters, so
                            // the filter condition is built against the stream's own connection.
                            asyncSerializePocoStream.InitializeByTemplate
                                (
                                connection =>
                                    {

                                        var constraints = GetKonsBetWjDatenFilterCondition(connection, template, true);

                                        var constraintsSql = constraints == null ? "" : string.IsNullOrEmpty(constraints.Condition) ? "" : string.Format(" WHERE {0}", constraints.Condition);
                        
                                        // Two statements in one batch: a COUNT_BIG over the same
                                        // FROM, join and WHERE, then the data query. OPTION (FAST
                                        // 100) is a SQL Server hint that favours returning the
                                        // first 100 rows quickly.
                                        var what = string.Format(          
                                            "SELECT COUNT_BIG(*) FROM {1}{2}{3}; " +
                                            "SELECT {0} FROM {1}{2}{3}{4}",
                                            GettKonsBetWjDatenDefaulSqlColumsFromTemplate(template),
                                            tKonsBetWjDatenTableName,
                                            tKonsBetWjDatenJoin,
                                            constraintsSql,
                                            " OPTION (FAST 100)");
                                       
                                        // The parameter array is null when no filter applies,
                                        // matching the list variant.
                                        return Tuple.Create(what, constraints == null ? null : constraints.DbParameter);
                                    },
                                CommandType.Text,
                                CommandBehavior.Default,
                                createBaseOutObjectFunction:
                                    (reader, state) =>
                                        {
                                            // The state object is cast back to the poco type and
                                            // used as the mapping template; it must be a
                                            // KonsBetWjDatenPoco or the cast throws.
                                            return CreateNewtKonsBetWjDatenPocoByTemplate(reader, (KonsBetWjDatenPoco)state);
                                        },
                                extendedDataAction:extendedDataAction,
                                extendedDataContext:extendedDataContext,
                                poco:template);

                            // The stream is returned initialised but unread; the query is supplied
                            // as a factory, not run inside this delegate.
                            return asyncSerializePocoStream;
                        },
                    null);
        }

        /// <summary>
        /// Same connection-handling wrapper as GetKonsBetWjDatenByTemplate, here for a lookup by
        /// the key column.
        /// </summary>
        public IEnumerable<KonsBetWjDatenPoco> GetAllKonsBetWjDaten(int idKonsBetWjDaten)
		{
			return
                ExceptionManager.Process(
                delegate()
                {
                    using (var databaseConnection = DatabaseConnectionsManager.CreateConnection())
            		{
						return GetAllKonsBetWjDaten(databaseConnection, idKonsBetWjDaten);
            		}
				},
                Enumerable.Empty<KonsBetWjDatenPoco>());
		}

		/// <summary>
		/// Selects all columns for the rows whose idKonsBetWjDaten equals the argument, ordered by
		/// GettKonsBetWjDatenOrderBy when that returns a non-empty string.
		/// </summary>
		public IEnumerable<KonsBetWjDatenPoco> GetAllKonsBetWjDaten(IDatabaseConnection connection, int idKonsBetWjDaten)
		{
            return
              ExceptionManager.Process(
                  delegate()
                      {


                          var permissionSql = GeneratePermissionSqltKonsBetWjDaten();
                          var orderByFields = GettKonsBetWjDatenOrderBy();

                          // Slots: columns, table, join, " WHERE ", key predicate, permission
                          // fragment, then " ORDER BY " and the fields only when the order string
                          // is non-empty.
                          var sql = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}",
                                                  tKonsBetWjDatenDefaulSqlColums,
                                                  tKonsBetWjDatenTableName,
                                                  tKonsBetWjDatenJoin,
                                                  " WHERE ",
                                                  "[dbo].[tKonsBetWjDaten].[idKonsBetWjDaten] = @idKonsBetWjDaten",
                                                  permissionSql,
                                                  String.IsNullOrEmpty(orderByFields) ? "" : " ORDER BY ",
                                                  orderByFields);

                          // The id is bound as an Int32 parameter of size 4 bytes through a
                          // value-returning delegate rather than concatenated into the SQL.
                          var sqlDataReader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default,
                                                                       connection.CreateParameter("@idKonsBetWjDaten",
                                                                                                  () => idKonsBetWjDaten,
                                                                                                  DbType.Int32, 4));
                          // The reader is disposed after ToList has read every row; GetAll checks
                          // the layout with IstKonsBetWjDaten and maps rows with the full mapper.
                          using (sqlDataReader)
                          {
                              return GetAll(sqlDataReader, IstKonsBetWjDaten, CreateNewtKonsBetWjDatenPoco).ToList();
                          }
                      },
                  Enumerable.Empty<KonsBetWjDatenPoco>());
		}

		/// <summary>
		/// Stream counterpart of the by-id query; the SQL is fixed here and the parameter is
		/// created later for whatever connection the stream uses.
		/// </summary>
		public Stream GetAllKonsBetWjDatenAsStream(int idKonsBetWjDaten, Action<Object, Object> extendedDataAction = null, Object extendedDataContext = null)
		{
            return
                ExceptionManager.Process(
                    delegate()
                        {
                            var permissionSql = GeneratePermissionSqltKonsBetWjDaten();
                            var orderByFields = GettKonsBetWjDatenOrderBy();

                            // Slot {0} is the table and {1} the columns. The count statement uses
                            // slots 0, 3, 4 and 5, so it has the same WHERE and permission text as
                            // the data query, and both end up bound to the single
                            // @idKonsBetWjDaten parameter.
                            var sql = string.Format(          
                                "SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; " +
                                "SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}",
                                tKonsBetWjDatenTableName,
                                tKonsBetWjDatenDefaulSqlColums,
                                tKonsBetWjDatenJoin,
                                " WHERE ",
                                "[dbo].[tKonsBetWjDaten].[idKonsBetWjDaten] = @idKonsBetWjDaten",
                                permissionSql,
                                String.IsNullOrEmpty(orderByFields) ? "" : " ORDER BY ",
                                orderByFields,
                                " OPTION (FAST 100)");
                                
                            var asyncSerializePocoStream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();

                            // Named arguments: dbParameter is a function of the connection, so the
                            // parameter is created by that connection, and every row is mapped
                            // with the full mapper.
                            asyncSerializePocoStream.Initialize
                                (
                                sql:sql,
                                commandType:CommandType.Text,
                                commandBehavior:CommandBehavior.Default,
                                dbParameter:connection => new DbParameter[]
                                                                     {connection.CreateParameter("@idKonsBetWjDaten", () => idKonsBetWjDaten, DbType.Int32, 4)},
                                createOutObject: dbDataReader => CreateNewtKonsBetWjDatenPoco(dbDataReader),
                                extendedDataAction: extendedDataAction,
                                extendedDataContext: extendedDataContext
                                );

                            return asyncSerializePocoStream;
                        },
                    null);
        }
		/// <summary>
		/// Reads the whole table on its own connection, with Enumerable.Empty as the fallback
		/// value.
		/// </summary>
		public IEnumerable<KonsBetWjDatenPoco> GetAllKonsBetWjDaten()
		{
			return
                ExceptionManager.Process(
                delegate()
                {
                    using (var databaseConnection = DatabaseConnectionsManager.CreateConnection())
            		{
						return GetAllKonsBetWjDaten(databaseConnection);
            		}
				},
                Enumerable.Empty<KonsBetWjDatenPoco>());
		}

		/// <summary>
		/// Unfiltered read: the WHERE and predicate slots are empty strings, so only the permission
		/// fragment and the optional ORDER BY follow the join.
		/// </summary>
		public IEnumerable<KonsBetWjDatenPoco> GetAllKonsBetWjDaten(IDatabaseConnection connection)
		{
            return
                ExceptionManager.Process(
                    delegate()
                        {
                            var permissionSql = GeneratePermissionSqltKonsBetWjDaten();
                            var orderByFields = GettKonsBetWjDatenOrderBy();

                            // Same eight-slot layout as the by-id query, with slots 3 and 4 left
                            // empty to keep the positions aligned.
                            var sql = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}",
                                                    tKonsBetWjDatenDefaulSqlColums,
                                                    tKonsBetWjDatenTableName,
                                                    tKonsBetWjDatenJoin,
                                                    "",
                                                    "",
                                                    permissionSql,
                                                    String.IsNullOrEmpty(orderByFields) ? "" : " ORDER BY ",
                                                    orderByFields);

                            // No parameters are passed because the statement contains no
                            // placeholders.
                            var sqlDataReader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default);
                            using (sqlDataReader)
                            {
                                return GetAll(sqlDataReader, IstKonsBetWjDaten, CreateNewtKonsBetWjDatenPoco).ToList();
                            }
                        },
                    Enumerable.Empty<KonsBetWjDatenPoco>());
		}

		/// <summary>
		/// Unfiltered stream variant; the count and data statements share the same empty WHERE
		/// slots and permission fragment.
		/// </summary>
		public Stream GetAllKonsBetWjDatenAsStream(Action<Object, Object> extendedDataAction = null, Object extendedDataContext = null)
		{
            return
                ExceptionManager.Process(
                    delegate()
                        {
                            var permissionSql = GeneratePermissionSqltKonsBetWjDaten();
                            var orderByFields = GettKonsBetWjDatenOrderBy();

                            // Same slot layout as the by-id stream query, with " WHERE " and the
                            // predicate replaced by empty strings.
                            var sql = string.Format(          
                                "SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; " +
                                "SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}",
                                tKonsBetWjDatenTableName,
                                tKonsBetWjDatenDefaulSqlColums,
                                tKonsBetWjDatenJoin,
                                "",
                                "",
                                permissionSql,
                                String.IsNullOrEmpty(orderByFields) ? "" : " ORDER BY ",
                                orderByFields,
                                " OPTION (FAST 100)");
                                
                            var asyncSerializePocoStream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();

                            // dbParameter returns an empty array, so the stream always gets a
                            // non-null parameter list even though the SQL has no placeholders.
                            asyncSerializePocoStream.Initialize
                                (
                                sql:sql,
                                commandType:CommandType.Text,
                                commandBehavior:CommandBehavior.Default,
                                dbParameter:connection => new DbParameter[0],
                                createOutObject: dbDataReader => CreateNewtKonsBetWjDatenPoco(dbDataReader),
                                extendedDataAction: extendedDataAction,
                                extendedDataContext: extendedDataContext
                                );

                            return asyncSerializePocoStream;
                        },
                    null);
        }
        

	}
}
