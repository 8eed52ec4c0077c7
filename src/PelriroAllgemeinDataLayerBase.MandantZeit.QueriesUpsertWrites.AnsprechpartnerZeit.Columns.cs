/*
 * Reads, writes and deletes rows of the Mandant_Zeit table, and maps Ansprechpartner_Zeit reader
 * rows to pocos. Reads compose a SELECT from a column list, table name, virtual join, permission
 * SQL and optional ORDER BY, then turn each reader row into a poco through GetAll with a shape
 * check and a factory. Writes build SQL for each poco from the properties it marks valid, bind
 * only those values, and return the stored rows the SQL selects back. Deletes reuse one prepared
 * command keyed on Pl_Id and Zt_Id, and Ansprechpartner_Zeit rows can be read in full or limited
 * to a template's valid properties.
 */
#pragma warning disable 450
using Microsoft.Practices.ServiceLocation;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Pelriro.Shared.Core.Allgemein;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Security.Principal;
using System.Text;
using Daltetec.Framework.Shared.Core.Model;
using Daltetec.Framework.Shared.Core.Extensions;

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    public abstract partial class PelriroAllgemeinDataLayerBase
    {
        #region Mandant_Zeit

        #region Commands

        /// <summary>
        /// Returns every Mandant_Zeit row visible under the current permission SQL, in the order
        /// the overridable order-by hook gives, mapped to pocos on the caller's connection.
        /// </summary>
        public IEnumerable<MandantZeitPoco> GetAllMandantZeit(IDatabaseConnection connection)
        {
            return ExceptionManager.Process<IEnumerable<MandantZeitPoco>>(() =>
			{


                
                // Permission SQL and order-by are computed on each call, so overrides of these
                // hooks take effect without caching.
                var permissionSql = GeneratePermissionSqlMandant_Zeit();
                var orderBy = GetMandant_ZeitOrderBy("");
                // The two empty slots between the join and the permission SQL take no text here;
                // ORDER BY is added only when the order-by hook returns a non-empty string, so an
                // empty result gives a query with no sort clause.
                var query = String.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}",
                                          Mandant_ZeitDefaulSqlColums,
                                          Mandant_ZeitTableName,
                                          Mandant_ZeitJoin,
                                          "",
                                          "",
                                          permissionSql,
                                          String.IsNullOrEmpty(orderBy)?"":" ORDER BY ", orderBy);
                using (var dbDataReader = connection.ExecuteReader(query, CommandType.Text, CommandBehavior.Default))
                {
                    // ToList materializes every row while the reader is still open; a lazy
                    // sequence would be read after the using block had disposed the reader.
                    return GetAll<MandantZeitPoco>(dbDataReader, IsMandant_Zeit, CreateNewMandant_ZeitPoco).ToList();
                }
			}, Enumerable.Empty<MandantZeitPoco>());
        }
        
        /// <summary>
        /// Builds a two-statement batch and hands it to a stream object that runs it, instead of
        /// running the query here, so the caller gets a Stream before the rows are read.
        /// </summary>
        public Stream GetAllMandantZeitAsStream(Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process<Stream>(() =>
            {
                var permissionSql = GeneratePermissionSqlMandant_Zeit();
                var orderBy = GetMandant_ZeitOrderBy("");
                // The first statement counts rows over the table, the empty slots and the
                // permission SQL, without the join; the second selects the columns with the join,
                // optional ORDER BY and the SQL Server FAST 100 hint, which asks the optimizer to
                // return the first 100 rows quickly. Placeholders {3} and {4} receive empty
                // strings in both statements.
                var query = String.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}",
                                          Mandant_ZeitTableName,
                                          Mandant_ZeitDefaulSqlColums,
                                          Mandant_ZeitJoin,
                                          "",
                                          "",
                                          permissionSql,
                                          String.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy, 
                                          " OPTION (FAST 100)"); // initial Load
                // The stream comes from the service locator. Initialize receives the query, a
                // parameter factory that yields no parameters, the full-row poco factory and the
                // optional extended-data callback and context.
                var poco = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                poco.Initialize(query, CommandType.Text, CommandBehavior.Default, connection => new DbParameter[0], CreateNewMandant_ZeitPoco, extendedDataAction, extendedDataContext);
                return poco; // return asap
            }, (Stream)null);
        }

        #endregion
        #endregion
        #region generic

        private static IDatabaseCommand CreateInsertOrUpdateCommand(IDatabaseConnection connection, MandantZeitPoco poco)
        {
            var query = new StringBuilder();
            // co tells each list whether a comma separator must precede the next item; it is reset
            // to false before every new column or value list.
            var co = false;
            // The set of columns and parameters depends on which properties are valid on this one
            // poco.
            query.Append("DECLARE @tmpTab table(");
            query.Append("[Pl_Id] int");
            query.Append(",[Zt_Id] int");
            query.Append(",[MaZt_Kanzlei] smallint");
            query.Append(",[diYear] smallint");
            query.Append(",[dbCurrentYear] smallint");
            query.Append("); ");
            // Servers that report major version 10 or higher get a single MERGE; older ones get an
            // UPDATE followed by an INSERT that runs only when the UPDATE touched no row.
            if (connection.GetDatabaseVersion().Major >= 10)
            {
                query.Append("MERGE [dbo].[Mandant_Zeit] ");
                query.Append("USING (SELECT ");
                if (poco.GetIsValidFast("Pl_Id"))
                {
                    query.Append(co ? ", " : "");
                    query.Append("@Pl_Id AS [Pl_Id]");
                    co = true;
                }
                if (poco.GetIsValidFast("Zt_Id"))
                {
                    query.Append(co ? ", " : "");
                    query.Append("@Zt_Id AS [Zt_Id]");
                    co = true;
                }
                if (poco.GetIsValidFast("MaZt_Kanzlei"))
                {
                    query.Append(co ? ", " : "");
                    query.Append("@MaZt_Kanzlei AS [MaZt_Kanzlei]");
                    co = true;
                }
                if (poco.GetIsValidFast("diYear"))
                {
                    query.Append(co ? ", " : "");
                    query.Append("@diYear AS [diYear]");
                    co = true;
                }
                if (poco.GetIsValidFast("dbCurrentYear"))
                {
                    query.Append(co ? ", " : "");
                    query.Append("@dbCurrentYear AS [dbCurrentYear]");
                    co = true;
                }
                query.Append(") [source] ");
                // The match uses the composite key, so an existing row is one with the same Pl_Id
                // and Zt_Id.
                query.Append(" ON [dbo].[Mandant_Zeit].[Pl_Id] = [source].[Pl_Id]");

                query.Append(" AND [dbo].[Mandant_Zeit].[Zt_Id] = [source].[Zt_Id]");
                query.Append(" WHEN MATCHED");
                query.Append(" THEN UPDATE SET ");
                // Key columns are left out of the SET list because a matched row already has those
                // values.
                co = false;
	            if (poco.GetIsValidFast("MaZt_Kanzlei"))
	            {
		            query.Append(co ? ", " : "");
		            query.Append("[MaZt_Kanzlei] = source.[MaZt_Kanzlei]");
		            co = true;
	            }
	            if (poco.GetIsValidFast("diYear"))
	            {
		            query.Append(co ? ", " : "");
		            query.Append("[diYear] = source.[diYear]");
		            co = true;
	            }
	            if (poco.GetIsValidFast("dbCurrentYear"))
	            {
		            query.Append(co ? ", " : "");
		            query.Append("[dbCurrentYear] = source.[dbCurrentYear]");
		            co = true;
	            }
                query.Append(" WHEN NOT MATCHED THEN INSERT(");
                co = false;
                if (poco.GetIsValidFast("Pl_Id"))
                {
                    query.Append(co ? ", " : "");
                    query.Append("[Pl_Id]");
                    co = true;
                }
                if (poco.GetIsValidFast("Zt_Id"))
                {
                    query.Append(co ? ", " : "");
                    query.Append("[Zt_Id]");
                    co = true;
                }
                if (poco.GetIsValidFast("MaZt_Kanzlei"))
                {
                    query.Append(co ? ", " : "");
                    query.Append("[MaZt_Kanzlei]");
                    co = true;
                }
                if (poco.GetIsValidFast("diYear"))
                {
                    query.Append(co ? ", " : "");
                    query.Append("[diYear]");
                    co = true;
                }
                if (poco.GetIsValidFast("dbCurrentYear"))
                {
                    query.Append(co ? ", " : "");
                    query.Append("[dbCurrentYear]");
                    co = true;
                }
                query.Append(") VALUES (");
                
                co = false;
                if (poco.GetIsValidFast("Pl_Id"))
                {
                    query.Append(co ? ", " : "");
                    query.Append("@Pl_Id");
                    co = true;
                }
                if (poco.GetIsValidFast("Zt_Id"))
                {
                    query.Append(co ? ", " : "");
                    query.Append("@Zt_Id");
                    co = true;
                }
                if (poco.GetIsValidFast("MaZt_Kanzlei"))
                {
                    query.Append(co ? ", " : "");
                    query.Append("@MaZt_Kanzlei");
                    co = true;
                }
                if (poco.GetIsValidFast("diYear"))
                {
                    query.Append(co ? ", " : "");
                    query.Append("@diYear");
                    co = true;
                }
                if (poco.GetIsValidFast("dbCurrentYear"))
                {
                    query.Append(co ? ", " : "");
                    query.Append("@dbCurrentYear");
                    co = true;
                }
                // COALESCE reports the Inserted value and falls back to the Deleted (pre-update)
                // value only where the Inserted column is NULL; for a newly inserted row Deleted
                // is empty, so the new values come through.
                query.Append(") OUTPUT ");
                query.Append("COALESCE(Inserted.[Pl_Id], Deleted.[Pl_Id]) AS [Pl_Id]");
                query.Append(",COALESCE(Inserted.[Zt_Id], Deleted.[Zt_Id]) AS [Zt_Id]");
                query.Append(",COALESCE(Inserted.[MaZt_Kanzlei], Deleted.[MaZt_Kanzlei]) AS [MaZt_Kanzlei]");
                query.Append(",COALESCE(Inserted.[diYear], Deleted.[diYear]) AS [diYear]");
                query.Append(",COALESCE(Inserted.[dbCurrentYear], Deleted.[dbCurrentYear]) AS [dbCurrentYear]");
                query.Append(" INTO @tmpTab; ");
                query.Append("SELECT * FROM @tmpTab; ");
            }
            else
            {
                // Fallback path: the UPDATE records the changed rows in @tmpTab through OUTPUT,
                // and that row count decides whether the INSERT below runs.
                query.Append(" UPDATE [dbo].[Mandant_Zeit] SET ");
                co = false;
	            if (poco.GetIsValidFast("MaZt_Kanzlei"))
	            {
		            query.Append(co ? ", " : "");
		            query.Append("[dbo].[Mandant_Zeit].[MaZt_Kanzlei] = @MaZt_Kanzlei");
		            co = true;
	            }
	            if (poco.GetIsValidFast("diYear"))
	            {
		            query.Append(co ? ", " : "");
		            query.Append("[dbo].[Mandant_Zeit].[diYear] = @diYear");
		            co = true;
	            }
	            if (poco.GetIsValidFast("dbCurrentYear"))
	            {
		            query.Append(co ? ", " : "");
		            query.Append("[dbo].[Mandant_Zeit].[dbCurrentYear] = @dbCurrentYear");
		            co = true;
	            }
                query.Append(" OUTPUT ");
                query.Append("Inserted.[Pl_Id] AS [Pl_Id]");
                query.Append(",Inserted.[Zt_Id] AS [Zt_Id]");
                query.Append(",Inserted.[MaZt_Kanzlei] AS [MaZt_Kanzlei]");
                query.Append(",Inserted.[diYear] AS [diYear]");
                query.Append(",Inserted.[dbCurrentYear] AS [dbCurrentYear]");
                query.Append(" INTO @tmpTab ");
	            
                query.Append(" WHERE [dbo].[Mandant_Zeit].[Pl_Id] = @Pl_Id");
                query.Append(" AND [dbo].[Mandant_Zeit].[Zt_Id] = @Zt_Id");
                query.Append("; ");

                // An empty @tmpTab means no row with this key existed, so the INSERT runs;
                // otherwise it is skipped and the updated row is what gets selected.
                query.Append(" IF 0 = (SELECT COUNT_BIG(*) FROM @tmpTab) ");
                query.Append("INSERT INTO [dbo].[Mandant_Zeit](");
                co = false;
                if (poco.GetIsValidFast("Pl_Id"))
                {
                    query.Append(co ? ", " : "");
                    query.Append("[dbo].[Mandant_Zeit].[Pl_Id]");
                    co = true;
                }
                if (poco.GetIsValidFast("Zt_Id"))
                {
                    query.Append(co ? ", " : "");
                    query.Append("[dbo].[Mandant_Zeit].[Zt_Id]");
                    co = true;
                }
                if (poco.GetIsValidFast("MaZt_Kanzlei"))
                {
                    query.Append(co ? ", " : "");
                    query.Append("[dbo].[Mandant_Zeit].[MaZt_Kanzlei]");
                    co = true;
                }
                if (poco.GetIsValidFast("diYear"))
                {
                    query.Append(co ? ", " : "");
                    query.Append("[dbo].[Mandant_Zeit].[diYear]");
                    co = true;
                }
                if (poco.GetIsValidFast("dbCurrentYear"))
                {
                    query.Append(co ? ", " : "");
                    query.Append("[dbo].[Mandant_Zeit].[dbCurrentYear]");
                    co = true;
                }
                query.Append(") OUTPUT ");
                query.Append("Inserted.[Pl_Id] AS [Pl_Id]");
                query.Append(",Inserted.[Zt_Id] AS [Zt_Id]");
                query.Append(",Inserted.[MaZt_Kanzlei] AS [MaZt_Kanzlei]");
                query.Append(",Inserted.[diYear] AS [diYear]");
                query.Append(",Inserted.[dbCurrentYear] AS [dbCurrentYear]");
                query.Append(" INTO @tmpTab ");
                query.Append("VALUES (");
                co = false;
                if (poco.GetIsValidFast("Pl_Id"))
                {
                    query.Append(co ? ", " : "");
                    query.Append("@Pl_Id");
                    co = true;
                }
                if (poco.GetIsValidFast("Zt_Id"))
                {
                    query.Append(co ? ", " : "");
                    query.Append("@Zt_Id");
                    co = true;
                }
                if (poco.GetIsValidFast("MaZt_Kanzlei"))
                {
                    query.Append(co ? ", " : "");
                    query.Append("@MaZt_Kanzlei");
                    co = true;
                }
                if (poco.GetIsValidFast("diYear"))
                {
                    query.Append(co ? ", " : "");
                    query.Append("@diYear");
                    co = true;
                }
                if (poco.GetIsValidFast("dbCurrentYear"))
                {
                    query.Append(co ? ", " : "");
                    query.Append("@dbCurrentYear");
                    co = true;
                }
                query.Append("); ");
                query.Append("SELECT * FROM @tmpTab;");

            }
            // Parameters are created only for valid properties, exactly matching the placeholders
            // the SQL above refers to. Int32 parameters go with the int key columns and Int16 with
            // the smallint columns declared in @tmpTab.
            var parameters = new List<DbParameter>();
            if (poco.GetIsValidFast("Pl_Id")) { parameters.Add(connection.CreateParameter("@Pl_Id", DbType.Int32,4,(byte)10,(byte)0)); }
            if (poco.GetIsValidFast("Zt_Id")) { parameters.Add(connection.CreateParameter("@Zt_Id", DbType.Int32,4,(byte)10,(byte)0)); }
            if (poco.GetIsValidFast("MaZt_Kanzlei")) { parameters.Add(connection.CreateParameter("@MaZt_Kanzlei", DbType.Int16,2,(byte)5,(byte)0)); }
            if (poco.GetIsValidFast("diYear")) { parameters.Add(connection.CreateParameter("@diYear", DbType.Int16,2,(byte)5,(byte)0)); }
            if (poco.GetIsValidFast("dbCurrentYear")) { parameters.Add(connection.CreateParameter("@dbCurrentYear", DbType.Int16,2,(byte)5,(byte)0)); }
            return connection.CreateCommand(query.ToString(), CommandType.Text, parameters.ToArray());
        }
        /// <summary>
        /// Wraps the single poco as a sequence and returns the first result row, or null if none
        /// comes back; FirstOrDefault stops the iterator early, which runs its finally block and
        /// disposes the command.
        /// </summary>
        public MandantZeitPoco InsertOrUpdateMandantZeit(MandantZeitPoco poco)
        {
            return InsertOrUpdatePreparedMandantZeit(poco.AsEnumerable()).FirstOrDefault();
        }

        public MandantZeitPoco InsertOrUpdateMandantZeit(IDatabaseConnection connection, MandantZeitPoco poco)
        {
            return InsertOrUpdatePreparedMandantZeit(connection, poco.AsEnumerable()).FirstOrDefault();
        }

        /// <summary>
        /// Opens and disposes its own connection. ToList forces the iterator to finish inside the
        /// using block, since a lazy result would run after the connection was disposed.
        /// </summary>
        public IEnumerable<MandantZeitPoco> InsertOrUpdatePreparedMandantZeit(IEnumerable<MandantZeitPoco> pocos)
        {
            using (var connection = DatabaseConnectionsManager.CreateConnection())
            {
                return InsertOrUpdatePreparedMandantZeit(connection, pocos).ToList();
            }
        }

        /// <summary>
        /// This is an iterator: nothing runs until the result is enumerated, and the prepared
        /// command is disposed when enumeration ends or is abandoned. An empty input never
        /// builds a command.
        /// </summary>
        public IEnumerable<MandantZeitPoco> InsertOrUpdatePreparedMandantZeit(IDatabaseConnection connection, IEnumerable<MandantZeitPoco> pocos)
        {
            // Holds the command of the current poco so the finally block can dispose the last one
            // when enumeration completes, throws or is abandoned.
            IDatabaseCommand preparedCommand = null;
            try
            {
                // foreach requiered - because we need IEnumerable as result
                foreach (var poco in pocos)
                {
                    // The command is built from each poco's own valid fields, so no row reuses
                    // another row's values.
                    if (preparedCommand != null)
                    {
                        // The previous poco's command is released before a new one is built, so at
                        // most one command is alive at a time.
                        preparedCommand.Dispose();
                    }
                    preparedCommand = CreateInsertOrUpdateCommand(connection, poco);
                    // Prepare runs before values are assigned; the assignments then fill the
                    // parameters created for exactly the same valid properties.
                    preparedCommand.Prepare();
                    if (poco.GetIsValidFast("Pl_Id")) { preparedCommand["@Pl_Id"] = poco.Pl_Id; }
                    if (poco.GetIsValidFast("Zt_Id")) { preparedCommand["@Zt_Id"] = poco.Zt_Id; }
                    if (poco.GetIsValidFast("MaZt_Kanzlei")) { preparedCommand["@MaZt_Kanzlei"] = poco.MaZt_Kanzlei; }
                    if (poco.GetIsValidFast("diYear")) { preparedCommand["@diYear"] = poco.diYear; }
                    if (poco.GetIsValidFast("dbCurrentYear")) { preparedCommand["@dbCurrentYear"] = poco.dbCurrentYear; }
                    
                    using (var dbDataReader = connection.ExecuteReader(preparedCommand))
                    {
	                    // Result rows are collected into a list before any is yielded; the reader
	                    // stays open until the caller has moved past the last of them.
	                    foreach (var result in GetAll<MandantZeitPoco>(dbDataReader, IsMandant_Zeit, CreateNewMandant_ZeitPoco).ToList())
						{
	                        yield return result;
						}
					}
                }
            } 
            finally
            {
                if (preparedCommand != null)
                {
                    ((IDisposable)preparedCommand).Dispose();
                }
            }
        }

        /// <summary>
        /// Opens its own connection for the delete and disposes it once every poco has been
        /// processed.
        /// </summary>
        public void DeletePreparedMandantZeit(IEnumerable<MandantZeitPoco> pocos)
        {
            using (var connection = DatabaseConnectionsManager.CreateConnection())
            {
                DeletePreparedMandantZeit(connection, pocos);
            }
        }

        /// <summary>
        /// One command is built and prepared once with only the two key parameters, then reused for
        /// every poco; other properties of the pocos are ignored. A poco whose key matches no row
        /// deletes nothing.
        /// </summary>
        public void DeletePreparedMandantZeit(IDatabaseConnection connection, IEnumerable<MandantZeitPoco> pocos)
        {
            var query = @"DELETE FROM [dbo].[Mandant_Zeit]  
                           WHERE [dbo].[Mandant_Zeit].[Pl_Id] = @Pl_Id
                             AND [dbo].[Mandant_Zeit].[Zt_Id] = @Zt_Id
                            ";
            using (var preparedCommand = connection.CreateCommand(query, CommandType.Text, 
                                                                   connection.CreateParameter("@Pl_Id", DbType.Int32,4,(byte)10,(byte)0),
                                                                   connection.CreateParameter("@Zt_Id", DbType.Int32,4,(byte)10,(byte)0)
                                                                   ))
            {
                preparedCommand.Prepare();
                // For each poco the lambda overwrites both key values and executes the command, so
                // each delete runs as its own statement.
                pocos.AllExecute(p =>
                {
                        preparedCommand["@Pl_Id"] = p.Pl_Id;
                        preparedCommand["@Zt_Id"] = p.Zt_Id;
                        connection.ExecuteNonQuery(preparedCommand);
                });
            }
        }
        #endregion


        #region Identitication methods
        /// <summary>
        /// Opens a connection for the lookup and disposes it after the id is returned.
        /// </summary>
        public int? GetLookupIdMandantZeit(bool startTransaction)
        {
            using (var connection = DatabaseConnectionsManager.CreateConnection())
            {
                    return GetLookupIdMandantZeit(connection, startTransaction);
            }
        }

        /// <summary>
        /// Delegates to GetLookupId with the fixed table name Mandant_Zeit and the caller's
        /// startTransaction flag, returning its nullable id unchanged.
        /// </summary>
        public int? GetLookupIdMandantZeit(IDatabaseConnection connection, bool startTransaction)
        {
            return GetLookupId(connection, "Mandant_Zeit", startTransaction);
        }

        #endregion

        #region Ansprechpartner_Zeit

        #region Virtual
        /// <summary>
        /// Defaults add no join and pass the order-by text through unchanged; a derived data layer
        /// can override either hook to change Ansprechpartner_Zeit queries.
        /// </summary>
        protected virtual string Ansprechpartner_ZeitJoin { get { return ""; } }
        protected virtual string GetAnsprechpartner_ZeitOrderBy(string orderBy) { return orderBy; }
        #endregion



        #region property initializer and member
        /// <summary>
        /// Creates a new instance of the <see cref="AnsprechpartnerZeitPoco"/> by using 
        /// the columns of the given <see cref="System.Data.Common.DbDataReader"/>.
        /// </summary>
        /// <param name="dbDataReader">
        /// <see cref="System.Data.Common.DbDataReader"/> with all properties of the <see cref="AnsprechpartnerZeitPoco"/>.
        /// </param>
        protected AnsprechpartnerZeitPoco CreateNewAnsprechpartner_ZeitPoco(DbDataReader dbDataReader)
        {
            // Each column is read by name, and all eight properties are filled, including
            // RowVersion.
            return new AnsprechpartnerZeitPoco
            {
                Pl_Id = dbDataReader.GetInt32("Pl_Id"),
                Zt_Id = dbDataReader.GetInt32("Zt_Id"),
                Asp_Zustaendigkeit = dbDataReader.GetString("Asp_Zustaendigkeit"),
                Asp_Telefon1 = dbDataReader.GetString("Asp_Telefon1"),
                Asp_Telefon2 = dbDataReader.GetString("Asp_Telefon2"),
                Asp_Fax = dbDataReader.GetString("Asp_Fax"),
                dbMain = dbDataReader.GetInt16("dbMain"),
                RowVersion = dbDataReader.GetBinary("RowVersion"),
            };
        }
        #endregion

        #region property based commads
        /// <summary>
        /// Reads only the columns the template marks valid and leaves the other properties at their
        /// defaults; a null template or null ValidProperties falls back to the full eight-column
        /// read. The reader must contain every column the template marks valid, as the list from
        /// GetAnsprechpartner_ZeitDefaulSqlColumsFromTemplate does.
        /// </summary>
        protected AnsprechpartnerZeitPoco CreateNewAnsprechpartner_ZeitPocoByTemplate(DbDataReader dbDataReader, AnsprechpartnerZeitPoco template)
        {
            if (template != null && template.ValidProperties != null)
            {
                var poco = new AnsprechpartnerZeitPoco();
                if (template.GetIsValidFast("Pl_Id")) { poco.Pl_Id = dbDataReader.GetInt32("Pl_Id"); }
                if (template.GetIsValidFast("Zt_Id")) { poco.Zt_Id = dbDataReader.GetInt32("Zt_Id"); }
                if (template.GetIsValidFast("Asp_Zustaendigkeit")) { poco.Asp_Zustaendigkeit = dbDataReader.GetString("Asp_Zustaendigkeit"); }
                if (template.GetIsValidFast("Asp_Telefon1")) { poco.Asp_Telefon1 = dbDataReader.GetString("Asp_Telefon1"); }
                if (template.GetIsValidFast("Asp_Telefon2")) { poco.Asp_Telefon2 = dbDataReader.GetString("Asp_Telefon2"); }
                if (template.GetIsValidFast("Asp_Fax")) { poco.Asp_Fax = dbDataReader.GetString("Asp_Fax"); }
                if (template.GetIsValidFast("dbMain")) { poco.dbMain = dbDataReader.GetInt16("dbMain"); }
                if (template.GetIsValidFast("RowVersion")) { poco.RowVersion = dbDataReader.GetBinary("RowVersion"); }
                return poco;
            }
            else
            {
                return CreateNewAnsprechpartner_ZeitPoco(dbDataReader);
            }
        }
        #region ProperySqlColums

        /// <summary>
        /// Builds the SELECT column list that pairs with the template-based reader. Each valid
        /// property appends table.[column] plus a comma and the final comma is removed: with Pl_Id
        /// and Asp_Fax valid the result is the table name followed by .[Pl_Id], then the table name
        /// followed by .[Asp_Fax]. If no property is valid the result is an empty string.
        /// </summary>
        protected static string GetAnsprechpartner_ZeitDefaulSqlColumsFromTemplate(AnsprechpartnerZeitPoco template)
        {
            if (template != null && template.ValidProperties != null)
            {
                var sb = new StringBuilder();
                var tableName = Ansprechpartner_ZeitTableName;
                if (template.GetIsValidFast("Pl_Id")) { sb.AppendFormat("{0}.[{1}],",tableName, "Pl_Id");}
                if (template.GetIsValidFast("Zt_Id")) { sb.AppendFormat("{0}.[{1}],",tableName, "Zt_Id");}
                if (template.GetIsValidFast("Asp_Zustaendigkeit")) { sb.AppendFormat("{0}.[{1}],",tableName, "Asp_Zustaendigkeit");}
                if (template.GetIsValidFast("Asp_Telefon1")) { sb.AppendFormat("{0}.[{1}],",tableName, "Asp_Telefon1");}
                if (template.GetIsValidFast("Asp_Telefon2")) { sb.AppendFormat("{0}.[{1}],",tableName, "Asp_Telefon2");}
                if (template.GetIsValidFast("Asp_Fax")) { sb.AppendFormat("{0}.[{1}],",tableName, "Asp_Fax");}
                if (template.GetIsValidFast("dbMain")) { sb.AppendFormat("{0}.[{1}],",tableName, "dbMain");}
                if (template.GetIsValidFast("RowVersion")) { sb.AppendFormat("{0}.[{1}],",tableName, "RowVersion");}
                var sqlColums = sb.ToString().Trim();
                if (sqlColums.Length > 0 && sqlColums.EndsWith(","))
                {
                    sqlColums = sqlColums.Remove(sqlColums.Length - 1);
                }
                return sqlColums;
            }
            else
            {
                return Ansprechpartner_ZeitDefaulSqlColums;
            }
        }
        #endregion
        /// <summary>
        /// Accepts a reader only when it has more than seven columns and the first eight are named
        /// in exactly this order; extra trailing columns are allowed. A reader built from a reduced
        /// template column list fails this check.
        /// </summary>
        protected static bool IsAnsprechpartner_Zeit(DbDataReader dbDataReader)
        {
            return dbDataReader.FieldCount > 7
                   				&& dbDataReader.GetName(0) == "Pl_Id"
                					&& dbDataReader.GetName(1) == "Zt_Id"
					                && dbDataReader.GetName(2) == "Asp_Zustaendigkeit"
					                && dbDataReader.GetName(3) == "Asp_Telefon1"
					                && dbDataReader.GetName(4) == "Asp_Telefon2"
					                && dbDataReader.GetName(5) == "Asp_Fax"
					                && dbDataReader.GetName(6) == "dbMain"
					                && dbDataReader.GetName(7) == "RowVersion";
                	 
        }
        #endregion
        #region Watcher
        /// <summary>
        /// Each call returns a new watcher built from the service locator and the full-row factory,
        /// so watched rows are always read with all eight columns.
        /// </summary>
        public WatcherBase<AnsprechpartnerZeitPoco> CreateAnsprechpartnerZeitWatcher()
        {
            return new AnsprechpartnerZeitWatcher(ServiceLocator, CreateNewAnsprechpartner_ZeitPoco);
        }

        #endregion
        
        #endregion
    }
}
