/*
 * Writes and deletes rows of the Gemeinde/Bankkonto link table, and reads rows of the Hebesatz
 * table as pocos. Each overload without a connection opens one from DatabaseConnectionsManager and
 * hands it to the overload that takes an open connection. Hebesatz reads build SQL text from a
 * column list, the table name, the virtual join hook, permission SQL and an optional WHERE clause
 * from the poco's filter conditions. Each reader row is then mapped into a poco, either completely
 * or only for the fields a template marks valid. The stream variants put a COUNT_BIG statement
 * first and pass the text and parameters to an AsyncSerializePocoStream, which runs them.
 */
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Shared.Core.BusinessEntities;
using Daltetec.Framework.Shared.Core.Encryption;
using Daltetec.Framework.Shared.Core.SharedFunctions;

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
	#region namespace(s)

	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.Common;
	using System.Diagnostics.CodeAnalysis;
	using System.IO;
	using System.Linq;
	using System.ServiceModel;
	using System.Text;

	using Daltetec.Framework.Server.Core.Infrastructure;
	using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
	using Daltetec.Framework.Shared.Core.BasicServices;
	using Daltetec.Framework.Shared.Core.BusinessEntities;
	using Daltetec.Pelriro.Shared.Core.Allgemein;
	using Daltetec.Pelriro.Shared.Core.OffenePosten;

	using IDatabaseConnection = Daltetec.Framework.Server.Core.Infrastructure.DataAccess.IDatabaseConnection;
	using IDatabaseCommand = Daltetec.Framework.Server.Core.Infrastructure.DataAccess.IDatabaseCommand;

	using Daltetec.Pelriro.Server.Core.DataLayerInterfaces;

	#endregion

	public abstract partial class PelriroAllgemeinDataLayerBase
	{


                        /// <summary>
                        /// Passes the poco through AsEnumerable to the batch overload and returns
                        /// the first row read back, or null if none comes back. FirstOrDefault
                        /// stops the lazy iterator after its first yield, which runs its finally
                        /// block and disposes the command.
                        /// </summary>
                        public GemeindeBankkontoPoco InsertOrUpdateGemeindeBankkonto(IDatabaseConnection connection, GemeindeBankkontoPoco poco)
                        {
                          return InsertOrUpdatePreparedGemeindeBankkonto(connection, poco.AsEnumerable()).FirstOrDefault();
                        }

                        /// <summary>
                        /// ToList runs inside the using block. The batch overload is an iterator
                        /// that runs only when enumerated, so returning it unmaterialized would
                        /// execute it after the connection was disposed.
                        /// </summary>
                        public IEnumerable<GemeindeBankkontoPoco> InsertOrUpdatePreparedGemeindeBankkonto(IEnumerable<GemeindeBankkontoPoco> pocos)
                        {
                          using (var connection = DatabaseConnectionsManager.CreateConnection())
                          {
                            return InsertOrUpdatePreparedGemeindeBankkonto(connection, pocos).ToList();
                          }
                        }

                        /// <summary>
                        /// Iterator method: no SQL runs until the caller enumerates. For each poco
                        /// it builds, prepares, fills and executes one command, then yields the
                        /// rows that pass the IstGemeinde_Bankkonto check.
                        /// </summary>
                        public IEnumerable<GemeindeBankkontoPoco> InsertOrUpdatePreparedGemeindeBankkonto(IDatabaseConnection connection, IEnumerable<GemeindeBankkontoPoco> pocos)
                        {
                          // The command is built from each poco's own valid fields, so no row reuses
                          // another row's values; it is disposed in finally even if the caller stops
                          // enumerating early.
                          IDatabaseCommand preparedCommand = null;
                          try
                          {
                            foreach (var poco in pocos)
                            {
                          
                              // Only one command is alive at a time: the previous poco's command
                              // is disposed before the next is created, and the finally block
                              // disposes the last one.
                              if (preparedCommand != null)
                              {
                                preparedCommand.Dispose();
                              }
                              preparedCommand = CreateInsertOrUpdateCommand(connection, poco);
                              preparedCommand.Prepare();
                          
                              // Only fields marked valid on the poco are copied into parameters.
                              if (poco.GetIsValidFast("flGemeinde"))
                              {
                                preparedCommand["@flGemeinde"] = poco.flGemeinde;
                              }
                              if (poco.GetIsValidFast("flBankkonto"))
                              {
                                preparedCommand["@flBankkonto"] = poco.flBankkonto;
                              }
                              if (poco.GetIsValidFast("RowVersion"))
                              {
                                preparedCommand["@RowVersion"] = poco.RowVersion;
                              }
                          
                              // Fields not marked valid get no value here, so they keep whatever
                              // CreateInsertOrUpdateCommand gave their parameters.
                              using (var dbDataReader = connection.ExecuteReader(preparedCommand))
                              {
                                // The reader is drained with ToList before yielding, so it is
                                // disposed before the caller resumes and the next poco reuses the
                                // same connection without an open reader.
                                foreach (var temp in GetAll(dbDataReader, IstGemeinde_Bankkonto, CreateNewtGemeinde_BankkontoPoco).ToList())
                                {
                                  yield return temp;
                                }
                              }
                          
                            }
                          }
                          finally
                          {
                            // Runs on normal completion, on an exception, and when the consumer
                            // disposes the enumerator early, as the single-poco overload does.
                            if (preparedCommand != null)
                            {
                              preparedCommand.Dispose();
                            }
                          }
                        }

                        /// <summary>
                        /// The connection overload does its work before returning, so no
                        /// materialization is needed before the using block closes the connection.
                        /// </summary>
                        public void DeletePreparedGemeindeBankkonto(IEnumerable<GemeindeBankkontoPoco> pocos)
                        {
                          using (var connection = DatabaseConnectionsManager.CreateConnection())
                          {
                            DeletePreparedGemeindeBankkonto(connection, pocos);
                          }
                        }

                        public void DeletePreparedGemeindeBankkonto(IDatabaseConnection connection, IEnumerable<GemeindeBankkontoPoco> pocos)
                        {
                          // Rows are matched only by the pair flGemeinde and flBankkonto;
                          // RowVersion plays no part in this statement.
                          string sqlCommand = @"DELETE FROM [dbo].[tGemeinde_Bankkonto]  
                           WHERE [dbo].[tGemeinde_Bankkonto].[flBankkonto] = @flBankkonto
                             AND [dbo].[tGemeinde_Bankkonto].[flGemeinde] = @flGemeinde
                            ";
                          // One command is created and prepared once, then reused for every poco
                          // by overwriting both Int32 parameters (size 4, precision 10, scale 0).
                          // With an empty sequence the command is prepared but never executed.
                          using (var preparedCommand = connection.CreateCommand(sqlCommand, CommandType.Text, connection.CreateParameter("@flGemeinde", DbType.Int32, 4, 10, 0), connection.CreateParameter("@flBankkonto", DbType.Int32, 4, 10, 0)))
                          {
                            preparedCommand.Prepare();
                            pocos.AllExecute(p =>
                            {
                              // Each poco issues its own DELETE; a key pair that matches no row
                              // simply affects zero rows, and the row count is not read.
                              preparedCommand["@flGemeinde"] = p.flGemeinde;
                              preparedCommand["@flBankkonto"] = p.flBankkonto;
                              connection.ExecuteNonQuery(preparedCommand);
                            }
                            );
                          }
                        }

		/// <param name="startTransaction">Kein Transaktionsschutz aktiv! </param>

                        public Int32? GetLookupIdGemeindeBankkonto(bool startTransaction)
                        {
                          using (var connection = DatabaseConnectionsManager.CreateConnection())
                          {
                            return GetLookupIdGemeindeBankkonto(connection, startTransaction);
                          }
                        }

		/// <param name="startTransaction">Kein Transaktionsschutz aktiv! </param>

                        public Int32? GetLookupIdGemeindeBankkonto(IDatabaseConnection connection, bool startTransaction)
                        {
                          return GetLookupId(connection, "tGemeinde_Bankkonto", startTransaction);
                        }

		/// <summary>
		/// Empty by default. Every SELECT puts this text directly after the table name with no
		/// separator, so an override must start with its own leading space, for example " INNER
		/// JOIN ...".
		/// </summary>
		protected virtual string tGemeinde_HebesatzJoin
		{
			get
			{
				return string.Empty;
			}
		}

		/// <summary>
		/// Returns its input unchanged by default. Callers pass an empty string, so no ORDER BY is
		/// added unless an override returns non-empty text, which then follows " ORDER BY ".
		/// </summary>
		protected virtual string GettGemeinde_HebesatzOrderBy(string orderBy)
		{
			return orderBy;
		}

		/// <summary>
		/// Reads all five columns from the current row, so the reader must contain every one of
		/// them.
		/// </summary>
		protected GemeindeHebesatzPoco CreateNewtGemeinde_HebesatzPoco(DbDataReader dbDataReader)
		{
			return new GemeindeHebesatzPoco
			{

				IdHebesatz = dbDataReader.GetInt32("IdHebesatz")
				,

				flGemeinde = dbDataReader.GetInt32("flGemeinde")
				,

				ddJahr = dbDataReader.GetDateTime("ddJahr")
				,

				RowVersion = dbDataReader.GetBinary("RowVersion")
				,

				ddSatz = dbDataReader.GetDouble("ddSatz")
				,
			};
		}

		/// <param name="template">Instanz mit den zu ladenden Felder als valide gesetzt</param>

		protected GemeindeHebesatzPoco CreateNewtGemeinde_HebesatzPocoByTemplate(DbDataReader dbDataReader, GemeindeHebesatzPoco template)
		{
			// With a usable template, only the fields the template marks valid are read, and the
			// others keep the defaults of a new poco. A null template or null ValidProperties
			// falls back to the full mapping. The valid-field checks must match those in
			// GettGemeinde_HebesatzDefaulSqlColumsFromTemplate, because that method selects
			// exactly these columns.
			if ((template != null) && (template.ValidProperties != null))
			{
				var result = new GemeindeHebesatzPoco();
                	
				if (template.GetIsValidFast("IdHebesatz"))
				{
					result.IdHebesatz = dbDataReader.GetInt32("IdHebesatz");
				}

				if (template.GetIsValidFast("flGemeinde"))
				{
					result.flGemeinde = dbDataReader.GetInt32("flGemeinde");
				}

				if (template.GetIsValidFast("ddJahr"))
				{
					result.ddJahr = dbDataReader.GetDateTime("ddJahr");
				}

				if (template.GetIsValidFast("RowVersion"))
				{
					result.RowVersion = dbDataReader.GetBinary("RowVersion");
				}

				if (template.GetIsValidFast("ddSatz"))
				{
					result.ddSatz = dbDataReader.GetDouble("ddSatz");
				}

		                return result;
			}
			else
			{
				return CreateNewtGemeinde_HebesatzPoco(dbDataReader);
			}
		}

		/// <param name="template">Instanz mit den zu ladenden Felder als valide gesetzt</param>

		protected static string GettGemeinde_HebesatzDefaulSqlColumsFromTemplate(GemeindeHebesatzPoco template)
		{
			// Builds a comma-separated, table-qualified column list from the template's valid
			// fields. Example: with flGemeinde and ddSatz valid it yields
			// "T.[flGemeinde],T.[ddSatz]," before trimming, where T is
			// tGemeinde_HebesatzTableName. A null template or null ValidProperties returns the
			// full default column list.
			if ((template != null) && (template.ValidProperties != null))
			{
				var result = new StringBuilder();

				var tableName = tGemeinde_HebesatzTableName;

				if (template.GetIsValidFast("IdHebesatz"))
				{
					result.AppendFormat("{0}.[{1}],", tableName, "IdHebesatz");
				}

				if (template.GetIsValidFast("flGemeinde"))
				{
					result.AppendFormat("{0}.[{1}],", tableName, "flGemeinde");
				}

				if (template.GetIsValidFast("ddJahr"))
				{
					result.AppendFormat("{0}.[{1}],", tableName, "ddJahr");
				}

				if (template.GetIsValidFast("RowVersion"))
				{
					result.AppendFormat("{0}.[{1}],", tableName, "RowVersion");
				}

				if (template.GetIsValidFast("ddSatz"))
				{
					result.AppendFormat("{0}.[{1}],", tableName, "ddSatz");
				}

		               	// Every append ends with a comma, so whenever at least one column was
		               	// added, exactly one trailing comma is removed here.
		               	var resultText = result.ToString().Trim();
		               	if ((resultText.Length > 0) && (resultText.EndsWith(",")))
			        {
		               		resultText = resultText.Remove(resultText.Length - 1);
			        }

		               	return resultText;
			}
			else
			{
				return tGemeinde_HebesatzDefaulSqlColums;
			}
		}

		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Von Codegenerator generiert. Grundlage ist nicht mehr korrekte Feldersynonymetabelle.")]
		protected static bool IstGemeinde_Hebesatz(DbDataReader dbDataReader)
		{
			// Checks shape, not data. It needs at least five columns, with the first five named in
			// exactly this order; extra columns after them, such as those a join adds, still pass.
			// Template reads do not use this check and go through GetAllByTemplate instead.
			return
				((4 < dbDataReader.FieldCount)
				    && dbDataReader.GetName(0) == "IdHebesatz"
				    && dbDataReader.GetName(1) == "flGemeinde"
				    && dbDataReader.GetName(2) == "ddJahr"
				    && dbDataReader.GetName(3) == "RowVersion"
				    && dbDataReader.GetName(4) == "ddSatz"
				);
		}

		public WatcherBase<GemeindeHebesatzPoco> CreateGemeindeHebesatzWatcher()
		{
			// The watcher gets the full mapper, so any row handed to it must carry all five
			// columns.
			return new GemeindeHebesatzWatcher(ServiceLocator, CreateNewtGemeinde_HebesatzPoco);
		}

		/// <summary>
		/// Built on first access and cached in the field. Keys are the bare column names, and
		/// ColumnName holds the bracketed form. DatabaseConditionCreator uses this metadata to turn
		/// filter conditions into SQL; RowVersion is described as Binary with SQL type Timestamp.
		/// </summary>
		public IDatabaseTableColumnInformation GettGemeinde_HebesatzDatabaseTableColumnInformation
		{
			get
			{
				if (_tGemeinde_HebesatzDatabaseTableColumnInformation == null)
				{
					_tGemeinde_HebesatzDatabaseTableColumnInformation = new DatabaseTableColumnInformation();
					_tGemeinde_HebesatzDatabaseTableColumnInformation.TableName = tGemeinde_HebesatzTableName;
					_tGemeinde_HebesatzDatabaseTableColumnInformation.Columns.Add("IdHebesatz", new DatabaseColumnInformation 
					{ ColumnName = "[IdHebesatz]"
					, DataType = DbType.Int32, IsNullable = false, SqlDataType = SqlDbType.Int } );
					_tGemeinde_HebesatzDatabaseTableColumnInformation.Columns.Add("flGemeinde", new DatabaseColumnInformation 
					{ ColumnName = "[flGemeinde]"
					, DataType = DbType.Int32, IsNullable = false, SqlDataType = SqlDbType.Int } );
					_tGemeinde_HebesatzDatabaseTableColumnInformation.Columns.Add("ddJahr", new DatabaseColumnInformation 
					{ ColumnName = "[ddJahr]"
					, DataType = DbType.DateTime, IsNullable = false, SqlDataType = SqlDbType.DateTime } );
					_tGemeinde_HebesatzDatabaseTableColumnInformation.Columns.Add("RowVersion", new DatabaseColumnInformation 
					{ ColumnName = "[RowVersion]"
					, DataType = DbType.Binary, IsNullable = false, SqlDataType = SqlDbType.Timestamp } );
					_tGemeinde_HebesatzDatabaseTableColumnInformation.Columns.Add("ddSatz", new DatabaseColumnInformation 
					{ ColumnName = "[ddSatz]"
					, DataType = DbType.Double, IsNullable = false, SqlDataType = SqlDbType.Float } );
				}

				return _tGemeinde_HebesatzDatabaseTableColumnInformation;
			}
		}

		/// <summary>
		/// Returns empty text, so no permission filter is applied. Callers insert this text in two
		/// ways: GetGemeindeHebesatzFilterCondition joins it with " AND ", while the GetAll queries
		/// concatenate it directly after the WHERE condition or the table name.
		/// </summary>
		private string GeneratePermissionSqltGemeinde_Hebesatz()
		{
			return string.Empty;
		}

		/// <param name="filterTemplate">Instanz mit den gefüllten Filterbedingungen</param>

		public DatabaseConditionResult GetGemeindeHebesatzFilterCondition(IDatabaseConnection connection, GemeindeHebesatzPoco filterTemplate, bool includePermissions = true)
		{
		    	// A null result means "no filter". Callers then emit no WHERE clause and pass no
		    	// parameters.
		    	if (filterTemplate == null)
		    	{
		    		return null;
		    	}

			var filterConditions = filterTemplate as IFilterConditions;
			if (filterConditions == null)
			{
				return null;
			}

			var result = DatabaseConditionCreator.CreateDatabaseCondition(filterConditions.FilterConditions, GettGemeinde_HebesatzDatabaseTableColumnInformation, connection, SetCustomConditionParameter);
			if (result == null)
			{
				return null;
			}

			if (result.HasErrors)
			{
				// Aktuell immer Exception. Bei UxApp sind Validierungsfehler anzeigbar und müssen nicht als Exception geworfen werden.
				throw result.Error.CreateFaultException();
			}

			// How the text is combined, with permission text P and condition C: both present gives
			// "P AND C"; empty P gives "C"; empty C gives P, or null if P is empty too. With
			// includePermissions false, the condition is left as created.
			if (includePermissions)
			{
				var permissionSql = GeneratePermissionSqltGemeinde_Hebesatz();
				if (!string.IsNullOrEmpty(result.Condition))
				{
					result.Condition = string.Format("{0}{1}{2}", permissionSql, string.IsNullOrEmpty(permissionSql) ? string.Empty : " AND ", result.Condition);
				}
				else
				{
					result.Condition = string.IsNullOrEmpty(permissionSql) ? null : permissionSql;
				}
			}
			return result;
		}

		/// <param name="template">Instanz mit den gefüllten Filterbedingungen und Rückgabewert-Feldauswahl</param>

		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Von Codegenerator generiert.")]
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Von Codegenerator generiert.")]
		public IEnumerable<GemeindeHebesatzPoco> GetGemeindeHebesatzByTemplate(GemeindeHebesatzPoco template)
		{
			return ExceptionManager.Process(() =>
			{
				using (var connection = DatabaseConnectionsManager.CreateConnection())
				{
					// The inner overload materializes its rows with ToList, so the result is
					// complete before this using block disposes the connection.
					return GetGemeindeHebesatzByTemplate(connection, template);
				}
			}, Enumerable.Empty<GemeindeHebesatzPoco>());
		}

		/// <param name="template">Instanz mit den gefüllten Filterbedingungen und Rückgabewert-Feldauswahl</param>

		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Von Codegenerator generiert.")]
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Von Codegenerator generiert.")]
		public IEnumerable<GemeindeHebesatzPoco> GetGemeindeHebesatzByTemplate(IDatabaseConnection connection, GemeindeHebesatzPoco template)
		{
			return ExceptionManager.Process(() =>
			{
				var localSqlData = GetGemeindeHebesatzFilterCondition(connection, template);
				
				// A WHERE clause is added only when the condition text is non-empty; the
				// parameters from localSqlData are passed to the reader either way.
				var filterData = localSqlData == null ? string.Empty : string.IsNullOrEmpty(localSqlData.Condition) ? string.Empty : string.Format(" WHERE {0}", localSqlData.Condition);
                
                
				// Example: with IdHebesatz and ddSatz valid and condition X, this gives "SELECT
				// T.[IdHebesatz],T.[ddSatz] FROM T WHERE X", assuming the default empty join.
				var commandText = string.Format("SELECT {0} FROM {1}{2}{3}", GettGemeinde_HebesatzDefaulSqlColumsFromTemplate(template), tGemeinde_HebesatzTableName, tGemeinde_HebesatzJoin, filterData);

				using (var dbDataReader = connection.ExecuteReader(commandText, CommandType.Text, CommandBehavior.Default, localSqlData == null ? null : localSqlData.DbParameter))
				{
					// The template is passed along so that the mapper reads exactly the columns
					// the SELECT listed.
					return GetAllByTemplate(dbDataReader, template, CreateNewtGemeinde_HebesatzPocoByTemplate).ToList();
				}
			}, Enumerable.Empty<GemeindeHebesatzPoco>());
		}

		/// <param name="template">Instanz mit den gefüllten Filterbedingungen oder evtl. mit identifizierenden Werten bzw. Rückgabewert-Feldauswahl</param>

		[SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Von Codegenerator generiert.")]
		[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "Von Codegenerator generiert.")]
		public Stream GetGemeindeHebesatzByTemplateAsStream(GemeindeHebesatzPoco template, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
		{
			return ExceptionManager.Process<Stream>(() =>
			{
				var result = ServiceLocator.GetInstance<AsyncSerializePocoStream>();

				// The SQL text and parameters are built inside a lambda that receives a connection
				// from the stream, so the filter condition is created on that connection rather
				// than on one opened here.
				result.InitializeByTemplate(
					connection =>
					{
						var localSqlData = GetGemeindeHebesatzFilterCondition(connection, template);
						
						var filterData = localSqlData == null ? string.Empty : string.IsNullOrEmpty(localSqlData.Condition) ? string.Empty : string.Format(" WHERE {0}", localSqlData.Condition);
                
                
						// Two statements share the same table, join, filter and parameters. The
						// first counts the matching rows with COUNT_BIG, and the second returns
						// the selected columns with the SQL Server hint OPTION (FAST 100), which
						// asks the optimizer to return the first 100 rows quickly.
						var resultText = string.Format("SELECT COUNT_BIG(*) FROM {1}{2}{3}; SELECT {0} FROM {1}{2}{3}{4}", GettGemeinde_HebesatzDefaulSqlColumsFromTemplate(template), tGemeinde_HebesatzTableName, tGemeinde_HebesatzJoin, filterData, " OPTION (FAST 100)");

						return Tuple.Create(resultText, localSqlData == null ? null : localSqlData.DbParameter);
						
					},
					CommandType.Text,
					CommandBehavior.Default,
					(dbDataReader, p) => 
					{ 
						// The stream hands back the template given as the last argument, so it is
						// cast back here to drive the field-selective mapper.
						return CreateNewtGemeinde_HebesatzPocoByTemplate(dbDataReader, (GemeindeHebesatzPoco)p);
					},
					extendedDataAction,
					extendedDataContext,
					template);

				return result;
				
			}, null);
		}

		/// <summary>
		/// Returns the rows whose IdHebesatz equals the argument, read on a connection opened and
		/// closed here.
		/// </summary>
		public IEnumerable<GemeindeHebesatzPoco> GetAllGemeindeHebesatz(int idHebesatz)
		{
			return ExceptionManager.Process(() =>
			{
				using (var connection = DatabaseConnectionsManager.CreateConnection())
				{
					return GetAllGemeindeHebesatz(connection, 
						idHebesatz
						);
				}
                            }, Enumerable.Empty<GemeindeHebesatzPoco>());
		}

		public IEnumerable<GemeindeHebesatzPoco> GetAllGemeindeHebesatz(IDatabaseConnection connection, int idHebesatz)
		{
			return ExceptionManager.Process(() =>
			{
				string permissionSql = GeneratePermissionSqltGemeinde_Hebesatz();
				string orderBy = GettGemeinde_HebesatzOrderBy("");
				// With the default hooks, the text is "SELECT cols FROM T WHERE
				// [dbo].[tGemeinde_Hebesatz].[IdHebesatz] = @IdHebesatz". Permission text would
				// follow the condition with no separator, and an ORDER BY is added only when
				// orderBy is non-empty.
				var commandText = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}", tGemeinde_HebesatzDefaulSqlColums, tGemeinde_HebesatzTableName, tGemeinde_HebesatzJoin, " WHERE ", "[dbo].[tGemeinde_Hebesatz].[IdHebesatz] = @IdHebesatz", permissionSql, string.IsNullOrEmpty(orderBy) ? string.Empty : " ORDER BY ", orderBy);
				using (var dbDataReader = connection.ExecuteReader(commandText, CommandType.Text, CommandBehavior.Default,
connection.CreateParameter("@IdHebesatz", () => idHebesatz, DbType.Int32, 4, 10, 0)
))
				{
					// The full mapper needs all five columns, and IstGemeinde_Hebesatz is the
					// check passed to GetAll for this column shape.
					return GetAll(dbDataReader, IstGemeinde_Hebesatz, CreateNewtGemeinde_HebesatzPoco).ToList();
				}
			}, Enumerable.Empty<GemeindeHebesatzPoco>());
		}

		public Stream GetAllGemeindeHebesatzAsStream(int idHebesatz, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
		{
			return ExceptionManager.Process(() =>
			{
				string permissionSql = GeneratePermissionSqltGemeinde_Hebesatz();
				string orderBy = GettGemeinde_HebesatzOrderBy("");
				// The count statement leaves out the join ({0}{3}{4}{5}), while the SELECT
				// includes it; with the default empty join, both cover the same rows. ORDER BY and
				// the FAST hint apply only to the second statement.
				var commandText = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}", tGemeinde_HebesatzTableName, tGemeinde_HebesatzDefaulSqlColums, tGemeinde_HebesatzJoin, " WHERE ", "[dbo].[tGemeinde_Hebesatz].[IdHebesatz] = @IdHebesatz", permissionSql, string.IsNullOrEmpty(orderBy) ? string.Empty : " ORDER BY ", orderBy, " OPTION (FAST 100)");

				var result = ServiceLocator.GetInstance<AsyncSerializePocoStream>();

				// The parameters come from a factory lambda, so the stream creates them on
				// whichever connection it uses, and the value is read through the idHebesatz
				// closure.
				result.Initialize(
					commandText,
					CommandType.Text,
					CommandBehavior.Default,
					connection => new[]
					{
connection.CreateParameter("@IdHebesatz", () => idHebesatz, DbType.Int32, 4, 10, 0)
					},
					CreateNewtGemeinde_HebesatzPoco,
					extendedDataAction,
					extendedDataContext);

				return result;

			}, null);
		}

		public IEnumerable<GemeindeHebesatzPoco> GetAllGemeindeHebesatz()
		{
			return ExceptionManager.Process(() =>
			{
				using (var connection = DatabaseConnectionsManager.CreateConnection())
				{
					return GetAllGemeindeHebesatz(connection
);
				}
			}, Enumerable.Empty<GemeindeHebesatzPoco>());
		}

		/// <summary>
		/// Unfiltered read: empty strings fill the WHERE and condition slots, so any permission
		/// text or ORDER BY follows the table name and join directly. Non-empty permission text
		/// would therefore need its own leading " WHERE ".
		/// </summary>
		public IEnumerable<GemeindeHebesatzPoco> GetAllGemeindeHebesatz(IDatabaseConnection connection)
		{
			return ExceptionManager.Process(() =>
			{
				string permissionSql = GeneratePermissionSqltGemeinde_Hebesatz();
				string orderBy = GettGemeinde_HebesatzOrderBy("");
				var commandText = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}", tGemeinde_HebesatzDefaulSqlColums, tGemeinde_HebesatzTableName, tGemeinde_HebesatzJoin, "", "", permissionSql, string.IsNullOrEmpty(orderBy) ? string.Empty : " ORDER BY ", orderBy);
				using (var dbDataReader = connection.ExecuteReader(commandText, CommandType.Text, CommandBehavior.Default
))
				{
					return GetAll(dbDataReader, IstGemeinde_Hebesatz, CreateNewtGemeinde_HebesatzPoco).ToList();
				}
			}, Enumerable.Empty<GemeindeHebesatzPoco>());
		}

	}
}
