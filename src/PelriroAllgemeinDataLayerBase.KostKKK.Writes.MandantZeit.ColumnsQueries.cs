/*
 * Reads and writes two tables through one data layer: it inserts, updates, deletes and allocates
 * lookup ids for KostKKK records, and reads Mandant_Zeit rows as lists or as serialized streams.
 * Writes run through prepared commands on a given connection, while each overload without a
 * connection opens its own and delegates. Reads build SQL text from the table name, a join hook, a
 * column list chosen by a template's valid properties, and a WHERE clause from the template's
 * filter conditions. The lazily built column metadata is what turns those filter conditions into
 * SQL and parameters.
 */
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Shared.Core.BasicServices;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using Daltetec.Pelriro.Shared.Core.Allgemein;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Practices.ServiceLocation;
using System.Diagnostics;

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    public abstract partial class PelriroAllgemeinDataLayerBase
    {
        #region Table Tbl_Mandant_Zeit

        #region CRUD Funtions

        #region InsertKostKKK
        /// <summary>
        /// Inserts or updates the KostKKK.
        /// </summary>
        /// <param name="poco">The poco.</param>
        public KostKKKPoco InsertOrUpdateKostKKK(KostKKKPoco poco)
        {
            // The record is passed to the batch method as a sequence, and only the first row it
            // yields comes back, or null if the command returns no row.
            return InsertOrUpdatePreparedKostKKK(poco.AsEnumerable()).FirstOrDefault();
        }

        public KostKKKPoco InsertOrUpdateKostKKK(IDatabaseConnection connection, KostKKKPoco poco)
        {
            return InsertOrUpdatePreparedKostKKK(connection, poco.AsEnumerable()).FirstOrDefault();
        }

        /// <summary>
        /// The connection overload is a lazy iterator, so ToList runs the whole batch here, before
        /// the using block disposes the connection it created.
        /// </summary>
        public IEnumerable<KostKKKPoco> InsertOrUpdatePreparedKostKKK(IEnumerable<KostKKKPoco> pocos)
        {
            using (var connection = DatabaseConnectionsManager.CreateConnection())
            {
                return InsertOrUpdatePreparedKostKKK(connection, pocos).ToList();
            }
        }

        /// <summary>
        /// This is an iterator: nothing runs until the result is enumerated, and the finally block
        /// disposes the last command when enumeration ends or the enumerator is disposed early, for
        /// example by FirstOrDefault.
        /// </summary>
        public IEnumerable<KostKKKPoco> InsertOrUpdatePreparedKostKKK(IDatabaseConnection connection, IEnumerable<KostKKKPoco> pocos)
        {
            IDatabaseCommand preparedCommand = null;
            try
            {
                foreach (var p in pocos)
                {
                    // The command is built from each record's own valid fields, so no record reuses
                    // another record's values. If the sequence is empty, no command is created and
                    // nothing is yielded.
                    if (preparedCommand != null)
                    {
                        // Each record gets a new command, so the previous one is disposed first;
                        // only the last one is left for the finally block.
                        preparedCommand.Dispose();
                    }
                    preparedCommand = CreateInsertOrUpdateCommand(connection, p);
                    preparedCommand.Prepare();

					// A parameter is only set when the record marks that property valid.
					if (p.GetIsValidFast("KKk_Id"))
					{
						preparedCommand["@KKk_Id"] = p.KKk_Id;
					}
					if (p.GetIsValidFast("Ps_Id"))
					{
						preparedCommand["@Ps_Id"] = p.Ps_Id;
					}
					if (p.GetIsValidFast("KKk_DiffKostId"))
					{
						preparedCommand["@KKk_DiffKostId"] = p.KKk_DiffKostId;
					}
					if (p.GetIsValidFast("KKk_Bez"))
					{
						preparedCommand["@KKk_Bez"] = p.KKk_Bez;
					}
					if (p.GetIsValidFast("KKk_Kurz"))
					{
						preparedCommand["@KKk_Kurz"] = p.KKk_Kurz;
					}
					if (p.GetIsValidFast("KKk_Sort"))
					{
						preparedCommand["@KKk_Sort"] = p.KKk_Sort;
					}
					if (p.GetIsValidFast("KKk_Eing"))
					{
						preparedCommand["@KKk_Eing"] = p.KKk_Eing;
					}
					if (p.GetIsValidFast("KKk_Maske"))
					{
						preparedCommand["@KKk_Maske"] = p.KKk_Maske;
					}
					if (p.GetIsValidFast("KKk_KsNrvon"))
					{
						preparedCommand["@KKk_KsNrvon"] = p.KKk_KsNrvon;
					}
					if (p.GetIsValidFast("KKk_KsNrbis"))
					{
						preparedCommand["@KKk_KsNrbis"] = p.KKk_KsNrbis;
					}
					if (p.GetIsValidFast("KKk_Sperre"))
					{
						preparedCommand["@KKk_Sperre"] = p.KKk_Sperre;
					}
					if (p.GetIsValidFast("KKk_KzMenge"))
					{
						preparedCommand["@KKk_KzMenge"] = p.KKk_KzMenge;
					}
					if (p.GetIsValidFast("KKk_KzVerarb"))
					{
						preparedCommand["@KKk_KzVerarb"] = p.KKk_KzVerarb;
					}
					if (p.GetIsValidFast("KKk_Datum"))
					{
						preparedCommand["@KKk_Datum"] = p.KKk_Datum;
					}
					if (p.GetIsValidFast("KKk_Mitarb"))
					{
						preparedCommand["@KKk_Mitarb"] = p.KKk_Mitarb;
					}
					if (p.GetIsValidFast("IDKostAufbau"))
					{
						preparedCommand["@IDKostAufbau"] = p.IDKostAufbau;
					}
					if (p.GetIsValidFast("RowVersion"))
					{
						preparedCommand["@RowVersion"] = p.RowVersion;
					}

                    // Each record is run through its own prepared command, and the reader's rows
                    // are fully read into a list before they are yielded, so the reader is closed
                    // before the next record sets its parameters.
                    using (var dbDataReader = connection.ExecuteReader(preparedCommand))
                    {
                        // GetAll uses IsKostKKK to check the reader's shape and
                        // CreateNewKostKKKPoco to build each returned record.
                        foreach (var returnPoco in GetAll(dbDataReader, IsKostKKK, CreateNewKostKKKPoco).ToList())
                        {
                            yield return returnPoco;
                        }
                    }
                }
            }
            finally
            {
                if (preparedCommand != null)
                {
                    preparedCommand.Dispose();
                }
            }
        }
        #endregion

        #region DeleteKostKKK
        public void DeletePreparedKostKKK(IEnumerable<KostKKKPoco> pocos)
        {
            using (var connection = DatabaseConnectionsManager.CreateConnection())
            {
                DeletePreparedKostKKK(connection, pocos);
            }
        }

        public void DeletePreparedKostKKK(IDatabaseConnection connection, IEnumerable<KostKKKPoco> pocos)
        {

            // Only the key column identifies the row, so every other field of each record is
            // ignored.
            const string commandText = @"DELETE FROM [dbo].[KostKKK]  
                           WHERE [dbo].[KostKKK].[KKk_Id] = @KKk_Id
                            ";

            // The single parameter is an Int32 of size 4 with precision 10 and scale 0, created
            // once and prepared once. Each record then only changes its value.
            using (var preparedCommand = connection.CreateCommand(commandText, CommandType.Text, connection.CreateParameter("@KKk_Id", DbType.Int32, 4, (byte)10, (byte)0)))
            {
                preparedCommand.Prepare();
                
                // The lambda writes the record's key into the shared parameter and runs the delete
                // for it. Every delete goes through the same connection and prepared command.
                pocos.AllExecute(p =>
                {
                    preparedCommand["@KKk_Id"] = p.KKk_Id;
                    connection.ExecuteNonQuery(preparedCommand);
                });
            }
        }
        #endregion

        #region GetLookupIdsKostKKK
        /// <summary>
        /// Gets the lookup id.
        /// </summary>
        public int? GetLookupIdKostKKK(bool startTransaction)
        {
            using (var connection = DatabaseConnectionsManager.CreateConnection())
            {
                return GetLookupIdKostKKK(connection, startTransaction);
            }
        }

        /// <summary>
        /// Gets the lookup id.
        /// </summary>
        public int? GetLookupIdKostKKK(IDatabaseConnection connection, bool startTransaction)
        {
            // The lookup id is requested for the "KostKKK" table name, and startTransaction is
            // passed through unchanged.
            return GetLookupId(connection, "KostKKK", startTransaction);
        }
        #endregion

        #endregion

        #region Joins...

        /// <summary>
        /// The join text is placed directly after the table name in FROM clauses, with no separator
        /// added, so an override must begin with its own leading space. The default adds no join.
        /// </summary>
        protected virtual string Mandant_ZeitJoin
        {
            get { return ""; }
        }

        #endregion

        #region Order by..
        /// <summary>
        /// Callers pass an empty string, so no ORDER BY is written unless an override returns text.
        /// </summary>
        protected virtual string GetMandant_ZeitOrderBy(string orderBy)
        {
            return orderBy;
        }

        #endregion

        #region Create...

        /// <summary>
        /// Reads every column by name: the two ids as Int32 and the other three as Int16, matching
        /// the column metadata below.
        /// </summary>
        protected MandantZeitPoco CreateNewMandant_ZeitPoco(DbDataReader dbDataReader)
        {
            return new MandantZeitPoco
            {
                Pl_Id = dbDataReader.GetInt32("Pl_Id"),
                Zt_Id = dbDataReader.GetInt32("Zt_Id"),
                MaZt_Kanzlei = dbDataReader.GetInt16("MaZt_Kanzlei"),
                diYear = dbDataReader.GetInt16("diYear"),
                dbCurrentYear = dbDataReader.GetInt16("dbCurrentYear"),
            };
        }

        /// <summary>
        /// With a usable template, only the properties the template marks valid are read; the
        /// others keep their defaults. This mirrors GetMandant_ZeitDefaulSqlColumsFromTemplate,
        /// whose SELECT list holds only those columns. A null template, or one without
        /// ValidProperties, falls back to reading all five columns.
        /// </summary>
        protected MandantZeitPoco CreateNewMandant_ZeitPocoByTemplate(DbDataReader dbDataReader, MandantZeitPoco template)
        {
            if (template != null &&
                template.ValidProperties != null)
            {
                var info = new MandantZeitPoco();
                if (template.GetIsValidFast("Pl_Id"))
                {
                    info.Pl_Id = dbDataReader.GetInt32("Pl_Id");
                }
                if (template.GetIsValidFast("Zt_Id"))
                {
                    info.Zt_Id = dbDataReader.GetInt32("Zt_Id");
                }
                if (template.GetIsValidFast("MaZt_Kanzlei"))
                {
                    info.MaZt_Kanzlei = dbDataReader.GetInt16("MaZt_Kanzlei");
                }
                if (template.GetIsValidFast("diYear"))
                {
                    info.diYear = dbDataReader.GetInt16("diYear");
                }
                if (template.GetIsValidFast("dbCurrentYear"))
                {
                    info.dbCurrentYear = dbDataReader.GetInt16("dbCurrentYear");
                }
                return info;
            }
            return CreateNewMandant_ZeitPoco(dbDataReader);
        }
        #endregion

        #region Custom sql script functions...
        /// <summary>
        /// Builds the SELECT column list for a template. For example, with only Pl_Id and diYear
        /// valid, the builder holds "prefix.[Pl_Id],prefix.[diYear]," and the trailing comma is
        /// removed. A null template, or one without ValidProperties, gives the default column list.
        /// </summary>
        protected static string GetMandant_ZeitDefaulSqlColumsFromTemplate(MandantZeitPoco template)
        {
            if (template != null &&
                template.ValidProperties != null)
            {
                var sb = new StringBuilder();
                // Being declared const, the table name is a compile-time constant.
                const string prefix = Mandant_ZeitTableName;
                if (template.GetIsValidFast("Pl_Id"))
                {
                    sb.AppendFormat("{0}.[{1}],", prefix, "Pl_Id");
                }
                if (template.GetIsValidFast("Zt_Id"))
                {
                    sb.AppendFormat("{0}.[{1}],", prefix, "Zt_Id");
                }
                if (template.GetIsValidFast("MaZt_Kanzlei"))
                {
                    sb.AppendFormat("{0}.[{1}],", prefix, "MaZt_Kanzlei");
                }
                if (template.GetIsValidFast("diYear"))
                {
                    sb.AppendFormat("{0}.[{1}],", prefix, "diYear");
                }
                if (template.GetIsValidFast("dbCurrentYear"))
                {
                    sb.AppendFormat("{0}.[{1}],", prefix, "dbCurrentYear");
                }
                var res = sb.ToString().Trim();
                if (res.Length > 0 &&
                    res.EndsWith(","))
                {
                    res = res.Remove(res.Length - 1);
                }
                return res;
            }
            return Mandant_ZeitDefaulSqlColums;
        }
        #endregion

        #region IsMandant_Zeit

        /// <summary>
        /// Checks to see if the Tbl_Mandant_ZeitPoco data structure matches the data reader.
        /// </summary>
        /// <param name="dbDataReader">The db data reader.</param>
        protected static bool IsMandant_Zeit(DbDataReader dbDataReader)
        {
            // The reader must have at least five columns, with these names at these positions and
            // in this order. Extra columns after them are allowed.
            return dbDataReader.FieldCount >= 5 &&
                dbDataReader.GetName(0) == "Pl_Id" &&
                dbDataReader.GetName(1) == "Zt_Id" &&
                dbDataReader.GetName(2) == "MaZt_Kanzlei" &&
                dbDataReader.GetName(3) == "diYear" &&
                dbDataReader.GetName(4) == "dbCurrentYear";
        }
        #endregion

        #region Watcher

        /// <summary>
        /// Creates the Mandant_Zeit watcher.
        /// </summary>
        public WatcherBase<MandantZeitPoco> CreateMandantZeitWatcher()
        {
            // The watcher gets the service locator and the full-row factory, so it builds records
            // from all five columns.
            return new MandantZeitWatcher(ServiceLocator, CreateNewMandant_ZeitPoco);
        }
        #endregion

        /// <summary>
        /// Built on first access and cached in the field afterwards. Keys are the plain property
        /// names and ColumnName holds the bracketed SQL name. DatabaseConditionCreator uses this
        /// metadata to turn filter conditions into SQL.
        /// </summary>
        public Framework.Server.Core.Infrastructure.DataAccess.IDatabaseTableColumnInformation GetMandant_ZeitDatabaseTableColumnInformation
        {
            get
            {
                if (_Mandant_ZeitDatabaseTableColumnInformation == null)
                {
                    #region Initialize DatabaseInformation
                    _Mandant_ZeitDatabaseTableColumnInformation = new Framework.Server.Core.Infrastructure.DataAccess.DatabaseTableColumnInformation();
                    _Mandant_ZeitDatabaseTableColumnInformation.TableName = Mandant_ZeitTableName;
					_Mandant_ZeitDatabaseTableColumnInformation.Columns.Add("Pl_Id", new Framework.Server.Core.Infrastructure.DataAccess.DatabaseColumnInformation
					{
						ColumnName = "[Pl_Id]",
						DataType = System.Data.DbType.Int32,
						IsNullable = false,
						SqlDataType = System.Data.SqlDbType.Int,
					});
					_Mandant_ZeitDatabaseTableColumnInformation.Columns.Add("Zt_Id", new Framework.Server.Core.Infrastructure.DataAccess.DatabaseColumnInformation
					{
						ColumnName = "[Zt_Id]",
						DataType = System.Data.DbType.Int32,
						IsNullable = false,
						SqlDataType = System.Data.SqlDbType.Int,
					});
					_Mandant_ZeitDatabaseTableColumnInformation.Columns.Add("MaZt_Kanzlei", new Framework.Server.Core.Infrastructure.DataAccess.DatabaseColumnInformation
					{
						ColumnName = "[MaZt_Kanzlei]",
						DataType = System.Data.DbType.Int16,
						IsNullable = false,
						SqlDataType = System.Data.SqlDbType.SmallInt,
					});
					_Mandant_ZeitDatabaseTableColumnInformation.Columns.Add("diYear", new Framework.Server.Core.Infrastructure.DataAccess.DatabaseColumnInformation
					{
						ColumnName = "[diYear]",
						DataType = System.Data.DbType.Int16,
						IsNullable = false,
						SqlDataType = System.Data.SqlDbType.SmallInt,
					});
					_Mandant_ZeitDatabaseTableColumnInformation.Columns.Add("dbCurrentYear", new Framework.Server.Core.Infrastructure.DataAccess.DatabaseColumnInformation
					{
						ColumnName = "[dbCurrentYear]",
						DataType = System.Data.DbType.Int16,
						IsNullable = false,
						SqlDataType = System.Data.SqlDbType.SmallInt,
					});
                    #endregion
                }
                return _Mandant_ZeitDatabaseTableColumnInformation;
            }
        }

        private string GeneratePermissionSqlMandant_Zeit()
        {
            // Returns no permission text, so the permission step in the filter condition leaves
            // the condition as it is.
            return string.Empty;
        }

        #region Mandant_Zeit Filter Condition

        /// <summary>
        /// Returns null when the template is null, does not implement IFilterConditions, or the
        /// creator returns no result. A result with errors is thrown as a fault exception instead
        /// of being returned.
        /// </summary>
        public DatabaseConditionResult GetMandantZeitFilterCondition(IDatabaseConnection connection, MandantZeitPoco filterTemplate, bool includePermissions = true)
        {
            if (filterTemplate != null)
            {
				if (filterTemplate is IFilterConditions filterConditions)
				{
					var result = DatabaseConditionCreator.CreateDatabaseCondition(filterConditions.FilterConditions, GetMandant_ZeitDatabaseTableColumnInformation, connection, SetCustomConditionParameter);
					if (result != null)
					{
						if (result.HasErrors)
						{
							throw result.Error.CreateFaultException();
						}

						if (includePermissions)
						{
							var permissionSql = GeneratePermissionSqlMandant_Zeit();
							if (!string.IsNullOrEmpty(result.Condition))
							{
								// Permission text goes before the filter. For example, permission
								// "P" and condition "C" give "P AND C"; with empty permission text
								// the condition stays "C".
								result.Condition = string.Format("{0}{1}{2}", permissionSql, string.IsNullOrEmpty(permissionSql) ? "" : " AND ", result.Condition);
							}
							else
							{
								// With no filter condition, only the permission text remains, and
								// an empty one becomes null so that no WHERE clause is written.
								result.Condition = string.IsNullOrEmpty(permissionSql) ? null : permissionSql;
							}
						}
						return result;
					}
				}
            }
            return null;
        }

        #endregion

        #region GetMandant_ZeitByTemplate...

        public IEnumerable<MandantZeitPoco> GetMandantZeitByTemplate(MandantZeitPoco template)
        {
            // The connection is opened inside the processed delegate, and an empty sequence is
            // passed as the fallback value.
            return ExceptionManager.Process(() =>
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetMandantZeitByTemplate(connection, template);
                }
            }, Enumerable.Empty<MandantZeitPoco>());
        }

        public IEnumerable<MandantZeitPoco> GetMandantZeitByTemplate(IDatabaseConnection connection, MandantZeitPoco template)
        {
            return ExceptionManager.Process(() =>
            {
                var filterCondition = GetMandantZeitFilterCondition(connection, template);
                // A WHERE clause is added only when a condition exists and its text is not empty.
                // The condition's parameters are passed to the reader in either case.
                var whereCondition = filterCondition == null ? "" : (string.IsNullOrEmpty(filterCondition.Condition) ? "" : string.Format(" WHERE {0}", filterCondition.Condition));

                var commandText = string.Format("SELECT {0} FROM {1}{2}{3}", GetMandant_ZeitDefaulSqlColumsFromTemplate(template), Mandant_ZeitTableName, Mandant_ZeitJoin, whereCondition);

                using (var dbDataReader = connection.ExecuteReader(commandText, CommandType.Text, CommandBehavior.Default, filterCondition == null ? null : filterCondition.DbParameter))
                {
                    // ToList reads every row while the reader is still open; a lazy sequence would
                    // be enumerated after the reader is disposed.
                    return GetAllByTemplate(dbDataReader, template, CreateNewMandant_ZeitPocoByTemplate).ToList();
                }
            }, Enumerable.Empty<MandantZeitPoco>());
        }

        public Stream GetMandantZeitByTemplateAsStream(MandantZeitPoco template, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() =>
            {
                // The stream object comes from the service locator, and its query is built later
                // by the callback, on whatever connection the stream supplies.
                var result = ServiceLocator.GetInstance<AsyncSerializePocoStream>();

                result.InitializeByTemplate((connection) =>
                {
                    var filterCondition = GetMandantZeitFilterCondition(connection, template);
                    var whereCondition = filterCondition == null ? "" : (string.IsNullOrEmpty(filterCondition.Condition) ? "" : string.Format(" WHERE {0}", filterCondition.Condition));

                    // Two statements run: a row count for the same filter, then the template's
                    // columns, with the SQL Server hint FAST 100 so the first 100 rows come back
                    // early.
                    var commandText = string.Format("SELECT COUNT_BIG(*) FROM {1}{2}{3}; SELECT {0} FROM {1}{2}{3}{4}",
                    GetMandant_ZeitDefaulSqlColumsFromTemplate(template),
                    Mandant_ZeitTableName,
                    Mandant_ZeitJoin,
                    whereCondition,
                    " OPTION (FAST 100)");
                    return Tuple.Create(commandText, filterCondition == null ? null : filterCondition.DbParameter);
                }, CommandType.Text, CommandBehavior.Default
                , (reader, p) =>
                {
                    // The template handed to InitializeByTemplate comes back here as an object and
                    // is cast back to read only its valid columns.
                    return CreateNewMandant_ZeitPocoByTemplate(reader, (MandantZeitPoco)p);
                }, extendedDataAction, extendedDataContext, template);
                return (Stream)result;
            }, null);
        }
        #endregion

        #region GetAllMandant_Zeit

        public IEnumerable<MandantZeitPoco> GetAllMandantZeit(int pl_Id, int zt_Id)
        {
            return ExceptionManager.Process(() =>
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAllMandantZeit(connection, pl_Id, zt_Id);
                }
            }, Enumerable.Empty<MandantZeitPoco>());
        }

        public IEnumerable<MandantZeitPoco> GetAllMandantZeit(IDatabaseConnection connection, int pl_Id, int zt_Id)
        {
            return ExceptionManager.Process(() =>
            {
                // The permission text is appended directly after the key condition, with no AND of
                // its own.
                var permissionSql = GeneratePermissionSqlMandant_Zeit();
                var orderBy = GetMandant_ZeitOrderBy("");

                // The WHERE clause names the table as [dbo].[Mandant_Zeit] and does not use the
                // table-name constant.
                string commandText = string.Format(
                "SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}",
                Mandant_ZeitDefaulSqlColums,
                Mandant_ZeitTableName,
                Mandant_ZeitJoin,
                " WHERE ",
                "[dbo].[Mandant_Zeit].[Pl_Id] = @Pl_Id AND [dbo].[Mandant_Zeit].[Zt_Id] = @Zt_Id",
                permissionSql,
                string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy);

                // Both keys are bound as Int32 parameters (size 4, precision 10, scale 0), and
                // each value is read through a lambda.
                using (var dbDataReader = connection.ExecuteReader(commandText, CommandType.Text, CommandBehavior.Default,
					connection.CreateParameter("@Pl_Id", () => pl_Id, DbType.Int32, 4, (byte)10, (byte)0),
					connection.CreateParameter("@Zt_Id", () => zt_Id, DbType.Int32, 4, (byte)10, (byte)0)))
                {
                    // Unlike the template reads, this checks the reader's shape with
                    // IsMandant_Zeit and builds full rows.
                    return GetAll(dbDataReader, IsMandant_Zeit, CreateNewMandant_ZeitPoco).ToList();
                }
            }, Enumerable.Empty<MandantZeitPoco>());
        }

        public Stream GetAllMandantZeitAsStream(int pl_Id, int zt_Id, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() =>
            {
                var permissionSql = GeneratePermissionSqlMandant_Zeit();
                var orderBy = GetMandant_ZeitOrderBy("");
                // Placeholders: {0} table, {1} columns, {2} join, {3} and {4} the key filter, {5}
                // permissions, {6} and {7} ordering, {8} the hint. The count statement uses the
                // table, filter and permissions but leaves out the join and the ordering.
                var commandText = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}", 
                    Mandant_ZeitTableName, 
                    Mandant_ZeitDefaulSqlColums,
                    Mandant_ZeitJoin,
                    " WHERE ",
                    "[dbo].[Mandant_Zeit].[Pl_Id] = @Pl_Id AND [dbo].[Mandant_Zeit].[Zt_Id] = @Zt_Id", 
                    permissionSql,
                    string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy, " OPTION (FAST 100)");

                var result = this.ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                // The parameters come from a function of the connection, so the stream creates
                // them on its own connection. It reads full rows and gets null where the template
                // variant passes a template.
                result.Initialize(commandText, CommandType.Text, CommandBehavior.Default, (connection) => new[] 
				{ 
					connection.CreateParameter("@Pl_Id", () => pl_Id, DbType.Int32, 4, (byte)10, (byte)0),
					connection.CreateParameter("@Zt_Id", () => zt_Id, DbType.Int32, 4, (byte)10, (byte)0)
				}, CreateNewMandant_ZeitPoco, extendedDataAction, extendedDataContext, null);
                return (Stream)result;
            }, null);
        }

        public IEnumerable<MandantZeitPoco> GetAllMandantZeit()
        {
            return ExceptionManager.Process(() =>
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    // Opens its own connection for the call and returns an empty sequence as the
                    // fallback value.
                    return GetAllMandantZeit(connection);
                }
            }, Enumerable.Empty<MandantZeitPoco>());
        }
        #endregion
    }
    #endregion
}
