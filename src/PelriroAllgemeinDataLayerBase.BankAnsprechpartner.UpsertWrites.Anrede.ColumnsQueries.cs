/*
 * Writes rows of the tBankAnsprechpartner table and provides read-side helpers for Anrede rows, as
 * one part of the data layer base class. Upserts run from the public InsertOrUpdate overloads into
 * an iterator. For each POCO, that iterator builds SQL text from the POCO's valid properties with
 * CreateInsertOrUpdateCommand, binds the matching parameters, executes the command and maps the
 * returned rows back to POCOs. An existing row is changed only when its stored RowVersion is not
 * newer than the supplied one; otherwise the upsert returns no row. Deletes reuse one prepared
 * key-only command over all POCOs. The Anrede members map reader rows to AnredePoco, build column
 * lists from a template, recognize Anrede-shaped readers, cache column metadata and turn a
 * template's filter conditions into a SQL condition.
 */
namespace Daltetec.Pelriro.Server.Modules.Allgemein {
    using System;
    using System.Collections;
    using System.Data;
    using System.Data.Common;
    using System.Linq;
    using System.Text;
    using Microsoft.Practices.ServiceLocation;
    using Daltetec.Framework.Server.Core.Infrastructure;
    using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
    using Daltetec.Framework.Shared.Core.AccessControl;
    using Daltetec.Framework.Shared.Core.BasicServices;
    using Daltetec.Framework.Shared.Core.BusinessEntities;
    using Daltetec.Pelriro.Server.Core.DataLayerInterfaces;
    using Daltetec.Pelriro.Shared.Core.Allgemein;
    using System.Data.SqlTypes;
    using IsolationLevel = System.Data.IsolationLevel;
    
    
    /// <summary>
    /// DataLayerBase class of module Daltetec.Pelriro.Server.Modules.Allgemein
    /// </summary>
    public abstract partial class PelriroAllgemeinDataLayerBase {
        
        /// <summary>
        /// Creates the parameterized insert or update command of type BankAnsprechpartnerPoco
        /// </summary>
        /// <returns>The insert or update command</returns>
        private static IDatabaseCommand CreateInsertOrUpdateCommand(IDatabaseConnection connection, BankAnsprechpartnerPoco poco) {
            // Builds one batch in three parts. It declares a table variable, then runs either a
            // MERGE or an UPDATE followed by a conditional INSERT, each writing its OUTPUT into
            // @tmpTab, then selects from @tmpTab. Both branches therefore return a single result
            // set with the same six columns, which the caller maps back to POCOs.
            StringBuilder stringBuilder = new StringBuilder();
            // Comma flag: each list below resets it to false and each appended item sets it, so a
            // separator goes only between items. For example, with only flBank and dbDefault
            // valid, the SET list becomes "[flBank] = source.[flBank], [dbDefault] =
            // source.[dbDefault]".
            bool insertedValue = false;
            stringBuilder.Append("DECLARE @tmpTab table(");
            // The table variable has the same six columns, in the same order, that both OUTPUT
            // clauses write, so SELECT * returns them in that order.
            stringBuilder.Append("[idBankAsp] int" + ",[flBank] int" + ",[flPlIDAsp] int" + ",[dbDefault] smallint" + ",[flZeit] int" + ",[RowVersion] binary(8)");
            stringBuilder.Append("); ");
            // Takes the MERGE branch when the connection reports a database major version of 10 or
            // higher. A lower major version, such as 9, takes the UPDATE-then-INSERT branch below.
            if ((10 <= connection.GetDatabaseVersion().Major)) {
                stringBuilder.Append("MERGE [dbo].[tBankAnsprechpartner] ");
                // The source row holds only parameters for valid properties. The ON clause reads
                // source.[idBankAsp] and the matched branch reads source.[RowVersion], so the
                // statement relies on both being valid on the POCO.
                stringBuilder.Append("USING (SELECT ");
                if (poco.GetIsValidFast("idBankAsp")) {
                    stringBuilder.Append((insertedValue ? ", " : ""));
                    stringBuilder.Append("@idBankAsp AS [idBankAsp]");
                    insertedValue = true;
                }
                if (poco.GetIsValidFast("flBank")) {
                    stringBuilder.Append((insertedValue ? ", " : ""));
                    stringBuilder.Append("@flBank AS [flBank]");
                    insertedValue = true;
                }
                if (poco.GetIsValidFast("flPlIDAsp")) {
                    stringBuilder.Append((insertedValue ? ", " : ""));
                    stringBuilder.Append("@flPlIDAsp AS [flPlIDAsp]");
                    insertedValue = true;
                }
                if (poco.GetIsValidFast("dbDefault")) {
                    stringBuilder.Append((insertedValue ? ", " : ""));
                    stringBuilder.Append("@dbDefault AS [dbDefault]");
                    insertedValue = true;
                }
                if (poco.GetIsValidFast("flZeit")) {
                    stringBuilder.Append((insertedValue ? ", " : ""));
                    stringBuilder.Append("@flZeit AS [flZeit]");
                    insertedValue = true;
                }
                if (poco.GetIsValidFast("RowVersion")) {
                    stringBuilder.Append((insertedValue ? ", " : ""));
                    stringBuilder.Append("@RowVersion AS [RowVersion]");
                    insertedValue = true;
                }
                stringBuilder.Append(") [source] ");
                stringBuilder.Append(" ON [dbo].[tBankAnsprechpartner].[idBankAsp] = [source].[idBankAsp]");
                // Optimistic concurrency check: an existing row is updated only when its stored
                // RowVersion is less than or equal to the supplied one. A matched row that fails
                // this test falls into neither WHEN branch, so nothing changes, OUTPUT writes
                // nothing and the result set is empty.
                stringBuilder.Append(" WHEN MATCHED AND [dbo].[tBankAnsprechpartner].[RowVersion] <= source.[RowVersion]");
                stringBuilder.Append(" THEN UPDATE SET ");
                // idBankAsp and RowVersion are not in the SET list: the key is the match column,
                // and RowVersion is only compared, never written.
                insertedValue = false;
                if (poco.GetIsValidFast("flBank")) {
                    stringBuilder.Append((insertedValue ? ", " : ""));
                    stringBuilder.Append("[flBank] = source.[flBank]");
                    insertedValue = true;
                }
                if (poco.GetIsValidFast("flPlIDAsp")) {
                    stringBuilder.Append((insertedValue ? ", " : ""));
                    stringBuilder.Append("[flPlIDAsp] = source.[flPlIDAsp]");
                    insertedValue = true;
                }
                if (poco.GetIsValidFast("dbDefault")) {
                    stringBuilder.Append((insertedValue ? ", " : ""));
                    stringBuilder.Append("[dbDefault] = source.[dbDefault]");
                    insertedValue = true;
                }
                if (poco.GetIsValidFast("flZeit")) {
                    stringBuilder.Append((insertedValue ? ", " : ""));
                    stringBuilder.Append("[flZeit] = source.[flZeit]");
                    insertedValue = true;
                }
                // Runs only when no row has the key. The column list and the VALUES list below
                // test the same properties in the same order, so they line up one to one.
                // RowVersion is not among the inserted columns.
                stringBuilder.Append(" WHEN NOT MATCHED THEN INSERT(");
                insertedValue = false;
                if (poco.GetIsValidFast("idBankAsp")) {
                    stringBuilder.Append((insertedValue ? ", " : ""));
                    stringBuilder.Append("[idBankAsp]");
                    insertedValue = true;
                }
                if (poco.GetIsValidFast("flBank")) {
                    stringBuilder.Append((insertedValue ? ", " : ""));
                    stringBuilder.Append("[flBank]");
                    insertedValue = true;
                }
                if (poco.GetIsValidFast("flPlIDAsp")) {
                    stringBuilder.Append((insertedValue ? ", " : ""));
                    stringBuilder.Append("[flPlIDAsp]");
                    insertedValue = true;
                }
                if (poco.GetIsValidFast("dbDefault")) {
                    stringBuilder.Append((insertedValue ? ", " : ""));
                    stringBuilder.Append("[dbDefault]");
                    insertedValue = true;
                }
                if (poco.GetIsValidFast("flZeit")) {
                    stringBuilder.Append((insertedValue ? ", " : ""));
                    stringBuilder.Append("[flZeit]");
                    insertedValue = true;
                }
                stringBuilder.Append(") VALUES (");
                insertedValue = false;
                if (poco.GetIsValidFast("idBankAsp")) {
                    stringBuilder.Append((insertedValue ? ", " : ""));
                    stringBuilder.Append("@idBankAsp");
                    insertedValue = true;
                }
                if (poco.GetIsValidFast("flBank")) {
                    stringBuilder.Append((insertedValue ? ", " : ""));
                    stringBuilder.Append("@flBank");
                    insertedValue = true;
                }
                if (poco.GetIsValidFast("flPlIDAsp")) {
                    stringBuilder.Append((insertedValue ? ", " : ""));
                    stringBuilder.Append("@flPlIDAsp");
                    insertedValue = true;
                }
                if (poco.GetIsValidFast("dbDefault")) {
                    stringBuilder.Append((insertedValue ? ", " : ""));
                    stringBuilder.Append("@dbDefault");
                    insertedValue = true;
                }
                if (poco.GetIsValidFast("flZeit")) {
                    stringBuilder.Append((insertedValue ? ", " : ""));
                    stringBuilder.Append("@flZeit");
                    insertedValue = true;
                }
                // After an insert Deleted is NULL, so COALESCE takes the Inserted value. After an
                // update both exist and the new Inserted value wins.
                stringBuilder.Append(") OUTPUT ");
                stringBuilder.Append("COALESCE(Inserted.[idBankAsp], Deleted.[idBankAsp]) AS [idBankAsp]");
                stringBuilder.Append(",COALESCE(Inserted.[flBank], Deleted.[flBank]) AS [flBank]");
                stringBuilder.Append(",COALESCE(Inserted.[flPlIDAsp], Deleted.[flPlIDAsp]) AS [flPlIDAsp]");
                stringBuilder.Append(",COALESCE(Inserted.[dbDefault], Deleted.[dbDefault]) AS [dbDefault]");
                stringBuilder.Append(",COALESCE(Inserted.[flZeit], Deleted.[flZeit]) AS [flZeit]");
                stringBuilder.Append(",COALESCE(Inserted.[RowVersion], Deleted.[RowVersion]) AS [RowVersion]");
                stringBuilder.Append(" INTO @tmpTab; ");
                stringBuilder.Append("SELECT * FROM @tmpTab; ");
            }
            else {
                // Fallback path: first tries an UPDATE guarded by the key and the RowVersion
                // check, capturing the updated row into @tmpTab.
                stringBuilder.Append(" UPDATE [dbo].[tBankAnsprechpartner] SET ");
                insertedValue = false;
                if (poco.GetIsValidFast("flBank")) {
                    stringBuilder.Append((insertedValue ? ", " : ""));
                    stringBuilder.Append("[dbo].[tBankAnsprechpartner].[flBank] = @flBank");
                    insertedValue = true;
                }
                if (poco.GetIsValidFast("flPlIDAsp")) {
                    stringBuilder.Append((insertedValue ? ", " : ""));
                    stringBuilder.Append("[dbo].[tBankAnsprechpartner].[flPlIDAsp] = @flPlIDAsp");
                    insertedValue = true;
                }
                if (poco.GetIsValidFast("dbDefault")) {
                    stringBuilder.Append((insertedValue ? ", " : ""));
                    stringBuilder.Append("[dbo].[tBankAnsprechpartner].[dbDefault] = @dbDefault");
                    insertedValue = true;
                }
                if (poco.GetIsValidFast("flZeit")) {
                    stringBuilder.Append((insertedValue ? ", " : ""));
                    stringBuilder.Append("[dbo].[tBankAnsprechpartner].[flZeit] = @flZeit");
                    insertedValue = true;
                }
                // The OUTPUT ... INTO clause sits between SET and WHERE, where T-SQL UPDATE syntax
                // places it.
                stringBuilder.Append(" OUTPUT ");
                stringBuilder.Append("Inserted.[idBankAsp] AS [idBankAsp]");
                stringBuilder.Append(",Inserted.[flBank] AS [flBank]");
                stringBuilder.Append(",Inserted.[flPlIDAsp] AS [flPlIDAsp]");
                stringBuilder.Append(",Inserted.[dbDefault] AS [dbDefault]");
                stringBuilder.Append(",Inserted.[flZeit] AS [flZeit]");
                stringBuilder.Append(",Inserted.[RowVersion] AS [RowVersion]");
                stringBuilder.Append(" INTO @tmpTab ");
                stringBuilder.Append(" WHERE [dbo].[tBankAnsprechpartner].[idBankAsp] = @idBankAsp");
                // Same concurrency rule as the MERGE branch: a stored row with a newer RowVersion
                // than @RowVersion is not updated.
                stringBuilder.Append(" AND [dbo].[tBankAnsprechpartner].[RowVersion] <= @RowVersion");
                stringBuilder.Append("; ");
                // Inserts only when the UPDATE output nothing and no row with the key exists.
                // Example: if the stored RowVersion is newer than the supplied one, the UPDATE
                // touches 0 rows, but the key count is 1. So no INSERT runs and the final SELECT
                // returns no rows, as in the MERGE branch.
                stringBuilder.Append(" IF 0 = (SELECT COUNT_BIG(*) FROM @tmpTab) ");
                stringBuilder.Append(" AND 0 = (SELECT COUNT_BIG(*) FROM [dbo].[tBankAnsprechpartner] ");
                stringBuilder.Append(" WHERE [dbo].[tBankAnsprechpartner].[idBankAsp] = @idBankAsp");
                stringBuilder.Append(")");
                // Column and VALUES lists use the same valid-property tests in the same order, so
                // the nth column receives the nth parameter.
                stringBuilder.Append("INSERT INTO [dbo].[tBankAnsprechpartner](");
                insertedValue = false;
                if (poco.GetIsValidFast("idBankAsp")) {
                    stringBuilder.Append((insertedValue ? ", " : ""));
                    stringBuilder.Append("[dbo].[tBankAnsprechpartner].[idBankAsp]");
                    insertedValue = true;
                }
                if (poco.GetIsValidFast("flBank")) {
                    stringBuilder.Append((insertedValue ? ", " : ""));
                    stringBuilder.Append("[dbo].[tBankAnsprechpartner].[flBank]");
                    insertedValue = true;
                }
                if (poco.GetIsValidFast("flPlIDAsp")) {
                    stringBuilder.Append((insertedValue ? ", " : ""));
                    stringBuilder.Append("[dbo].[tBankAnsprechpartner].[flPlIDAsp]");
                    insertedValue = true;
                }
                if (poco.GetIsValidFast("dbDefault")) {
                    stringBuilder.Append((insertedValue ? ", " : ""));
                    stringBuilder.Append("[dbo].[tBankAnsprechpartner].[dbDefault]");
                    insertedValue = true;
                }
                if (poco.GetIsValidFast("flZeit")) {
                    stringBuilder.Append((insertedValue ? ", " : ""));
                    stringBuilder.Append("[dbo].[tBankAnsprechpartner].[flZeit]");
                    insertedValue = true;
                }
                stringBuilder.Append(") OUTPUT ");
                stringBuilder.Append("Inserted.[idBankAsp] AS [idBankAsp]");
                stringBuilder.Append(",Inserted.[flBank] AS [flBank]");
                stringBuilder.Append(",Inserted.[flPlIDAsp] AS [flPlIDAsp]");
                stringBuilder.Append(",Inserted.[dbDefault] AS [dbDefault]");
                stringBuilder.Append(",Inserted.[flZeit] AS [flZeit]");
                stringBuilder.Append(",Inserted.[RowVersion] AS [RowVersion]");
                stringBuilder.Append(" INTO @tmpTab ");
                stringBuilder.Append("VALUES (");
                insertedValue = false;
                if (poco.GetIsValidFast("idBankAsp")) {
                    stringBuilder.Append((insertedValue ? ", " : ""));
                    stringBuilder.Append("@idBankAsp");
                    insertedValue = true;
                }
                if (poco.GetIsValidFast("flBank")) {
                    stringBuilder.Append((insertedValue ? ", " : ""));
                    stringBuilder.Append("@flBank");
                    insertedValue = true;
                }
                if (poco.GetIsValidFast("flPlIDAsp")) {
                    stringBuilder.Append((insertedValue ? ", " : ""));
                    stringBuilder.Append("@flPlIDAsp");
                    insertedValue = true;
                }
                if (poco.GetIsValidFast("dbDefault")) {
                    stringBuilder.Append((insertedValue ? ", " : ""));
                    stringBuilder.Append("@dbDefault");
                    insertedValue = true;
                }
                if (poco.GetIsValidFast("flZeit")) {
                    stringBuilder.Append((insertedValue ? ", " : ""));
                    stringBuilder.Append("@flZeit");
                    insertedValue = true;
                }
                stringBuilder.Append("); ");
                stringBuilder.Append("SELECT * FROM @tmpTab;");
            }
            // Declares parameters for exactly the properties the SQL text references, using the
            // same validity tests; values are assigned by the caller after Prepare. Size,
            // precision and scale follow each column type: int as 4 bytes with 10 digits, smallint
            // as 2 bytes with 5 digits.
            var parameters = new System.Collections.Generic.List<DbParameter>();
            if (poco.GetIsValidFast("idBankAsp")) {
                parameters.Add(connection.CreateParameter("@idBankAsp", System.Data.DbType.Int32, 4, ((byte)(10)), ((byte)(0))));
            }
            if (poco.GetIsValidFast("flBank")) {
                parameters.Add(connection.CreateParameter("@flBank", System.Data.DbType.Int32, 4, ((byte)(10)), ((byte)(0))));
            }
            if (poco.GetIsValidFast("flPlIDAsp")) {
                parameters.Add(connection.CreateParameter("@flPlIDAsp", System.Data.DbType.Int32, 4, ((byte)(10)), ((byte)(0))));
            }
            if (poco.GetIsValidFast("dbDefault")) {
                parameters.Add(connection.CreateParameter("@dbDefault", System.Data.DbType.Int16, 2, ((byte)(5)), ((byte)(0))));
            }
            if (poco.GetIsValidFast("flZeit")) {
                parameters.Add(connection.CreateParameter("@flZeit", System.Data.DbType.Int32, 4, ((byte)(10)), ((byte)(0))));
            }
            if (poco.GetIsValidFast("RowVersion")) {
                // RowVersion is declared as 8 bytes of binary, matching the binary(8) column of
                // @tmpTab.
                parameters.Add(connection.CreateParameter("@RowVersion", System.Data.DbType.Binary, 8, ((byte)(0)), ((byte)(0))));
            }
            return connection.CreateCommand(stringBuilder.ToString(), System.Data.CommandType.Text, parameters.ToArray());
        }
        
        /// <summary>
        /// Inserts or updates a row of type BankAnsprechpartnerPoco
        /// </summary>
        public Daltetec.Pelriro.Shared.Core.Allgemein.BankAnsprechpartnerPoco InsertOrUpdateBankAnsprechpartner(Daltetec.Pelriro.Shared.Core.Allgemein.BankAnsprechpartnerPoco poco) {
            // Wraps the POCO as a one-item sequence. FirstOrDefault yields null when the upsert
            // returns no row, for instance when the stored RowVersion is newer than the POCO's.
            return Enumerable.FirstOrDefault(this.InsertOrUpdatePreparedBankAnsprechpartner(poco.AsEnumerable()));
        }
        
        /// <summary>
        /// Inserts or updates a row of type BankAnsprechpartnerPoco
        /// </summary>
        public Daltetec.Pelriro.Shared.Core.Allgemein.BankAnsprechpartnerPoco InsertOrUpdateBankAnsprechpartner(IDatabaseConnection connection, Daltetec.Pelriro.Shared.Core.Allgemein.BankAnsprechpartnerPoco poco) {
            // Uses the caller's connection. FirstOrDefault stops the lazy iterator after its first
            // row and disposes it, which runs the iterator's finally block and disposes the
            // command.
            return Enumerable.FirstOrDefault(this.InsertOrUpdatePreparedBankAnsprechpartner(connection, poco.AsEnumerable()));
        }
        
        /// <summary>
        /// Inserts or updates all rows of type BankAnsprechpartnerPoco
        /// </summary>
        public System.Collections.Generic.IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.BankAnsprechpartnerPoco> InsertOrUpdatePreparedBankAnsprechpartner(System.Collections.Generic.IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.BankAnsprechpartnerPoco> pocos) {
            // Opens its own connection for the whole batch of POCOs.
            using (var connection = DatabaseConnectionsManager.CreateConnection()) {
                // ToList forces the lazy iterator to run to the end while the connection is still
                // open. Returning the iterator itself would let the using block dispose the
                // connection before any row is written.
                return this.InsertOrUpdatePreparedBankAnsprechpartner(connection, pocos).ToList();
            }
        }
        
        /// <summary>
        /// Inserts or updates all rows of type BankAnsprechpartnerPoco
        /// </summary>
        public System.Collections.Generic.IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.BankAnsprechpartnerPoco> InsertOrUpdatePreparedBankAnsprechpartner(IDatabaseConnection connection, System.Collections.Generic.IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.BankAnsprechpartnerPoco> pocos) {
            // The command is built from each POCO's own valid properties, so no row reuses another
            // row's values.
            IDatabaseCommand preparedCommand = null;
            // The method is an iterator: nothing is sent to the database until the result is
            // enumerated, and each POCO's statement runs only when enumeration reaches it. The
            // finally block disposes the last command when enumeration ends or the enumerator is
            // disposed early.
            try {
                foreach (Daltetec.Pelriro.Shared.Core.Allgemein.BankAnsprechpartnerPoco poco in pocos) {
                    if ((preparedCommand != null)) {
                        // Disposes the previous POCO's command before building the next one, so at
                        // most one command is alive at a time.
                        preparedCommand.Dispose();
                    }
                    preparedCommand = CreateInsertOrUpdateCommand(connection, poco);
                    // Prepare runs once per command, before any value is assigned.
                    preparedCommand.Prepare();
                    // Only values for valid properties are assigned.
                    if (poco.GetIsValidFast("idBankAsp")) {
                        // Parameters exist only for valid properties, so each assignment repeats
                        // the same test used when the command was built.
                        preparedCommand["@idBankAsp"] = poco.idBankAsp;
                    }
                    if (poco.GetIsValidFast("flBank")) {
                        preparedCommand["@flBank"] = poco.flBank;
                    }
                    if (poco.GetIsValidFast("flPlIDAsp")) {
                        preparedCommand["@flPlIDAsp"] = poco.flPlIDAsp;
                    }
                    if (poco.GetIsValidFast("dbDefault")) {
                        preparedCommand["@dbDefault"] = poco.dbDefault;
                    }
                    if (poco.GetIsValidFast("flZeit")) {
                        preparedCommand["@flZeit"] = poco.flZeit;
                    }
                    if (poco.GetIsValidFast("RowVersion")) {
                        preparedCommand["@RowVersion"] = poco.RowVersion;
                    }
                    // The reader is closed by its using block once all rows of this POCO have been
                    // yielded.
                    using (var reader = connection.ExecuteReader(preparedCommand)) {
                        // ToList reads every row from the reader before the first yield. Each
                        // mapped POCO carries the values that OUTPUT returned, including the row's
                        // current RowVersion.
                        foreach (var t in GetAll<BankAnsprechpartnerPoco>(reader, IstBankAnsprechpartner, this.CreateNewtBankAnsprechpartnerPoco).ToList()) {
                            yield return t;
                        }
                    }
                }
            }
            finally {
                if ((preparedCommand != null)) {
                    preparedCommand.Dispose();
                }
            }
        }
        
        /// <summary>
        /// Deletes rows of type BankAnsprechpartnerPoco
        /// </summary>
        public void DeletePreparedBankAnsprechpartner(System.Collections.Generic.IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.BankAnsprechpartnerPoco> pocos) {
            // Opens a connection and passes it on for all deletes.
            using (var connection = DatabaseConnectionsManager.CreateConnection()) {
                this.DeletePreparedBankAnsprechpartner(connection, pocos);
            }
        }
        
        /// <summary>
        /// Deletes rows of type BankAnsprechpartnerPoco
        /// </summary>
        public void DeletePreparedBankAnsprechpartner(IDatabaseConnection connection, System.Collections.Generic.IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.BankAnsprechpartnerPoco> pocos) {
            // Deletes by key alone. No RowVersion is compared, so a row is removed whatever
            // version the POCO carries, and a key that matches no row deletes nothing.
            string deleteCommandText = "DELETE FROM [dbo].[tBankAnsprechpartner]  \r\n                           WHERE [dbo].[tBankAnsprechpartner].[idBankAsp] = @idBankAsp\r\n                            ";
            using (IDatabaseCommand preparedCommand = connection.CreateCommand(deleteCommandText, System.Data.CommandType.Text, connection.CreateParameter("@idBankAsp", System.Data.DbType.Int32, 4, ((byte)(10)), ((byte)(0))))) {
                // One command is prepared once and reused; only the key parameter is rebound for
                // each POCO before it is executed.
                preparedCommand.Prepare();
                pocos.AllExecute(delegate (Daltetec.Pelriro.Shared.Core.Allgemein.BankAnsprechpartnerPoco p) {
                            preparedCommand["@idBankAsp"] = p.idBankAsp;
                            connection.ExecuteNonQuery(preparedCommand);
                        });
            }
        }
        
        /// <summary>
        /// Gets the lookup id
        /// </summary>
        public int? GetLookupIdBankAnsprechpartner(bool startTransaction) {
            // Opens a connection for the single lookup call.
            using (var connection = DatabaseConnectionsManager.CreateConnection()) {
                return this.GetLookupIdBankAnsprechpartner(connection, startTransaction);
            }
        }
        
        /// <summary>
        /// Gets the lookup id
        /// </summary>
        public int? GetLookupIdBankAnsprechpartner(IDatabaseConnection connection, bool startTransaction) {
            // Delegates to the shared GetLookupId with the table name tBankAnsprechpartner; the
            // result is nullable.
            return this.GetLookupId(connection, "tBankAnsprechpartner", startTransaction);
        }
        
        /// <summary>
        /// Default join values for Anrede
        /// </summary>
        protected virtual string AnredeJoin {
            // Returns an empty string here; because the property is virtual, a derived class can
            // supply join text instead.
            get {
                return "";
            }
        }
        
        /// <summary>
        /// Updates the default order by statement for Anrede
        /// </summary>
        protected virtual string GetAnredeOrderBy(string orderBy) {
            // Returns the given order-by text unchanged; a derived class can override this.
            return orderBy;
        }
        
        /// <summary>
        /// Creates a new AnredePoco from the supplied data reader
        /// </summary>
        /// <param name="dbDataReader">A data reader</param>
        /// <returns>A created POCO</returns>
        protected Daltetec.Pelriro.Shared.Core.Allgemein.AnredePoco CreateNewAnredePoco(System.Data.Common.DbDataReader dbDataReader) {
            // Reads all seven Anrede columns by name, so the reader must contain every one of
            // them, in any order. AN_Art and AN_Anredeschluessel are read as nullable values.
            return new AnredePoco {AN_Id = dbDataReader.GetInt32("AN_Id"),
                    Ps_Id = dbDataReader.GetInt32("Ps_Id"),
                    AN_Briefanrede = dbDataReader.GetString("AN_Briefanrede"),
                    AN_Adressanrede = dbDataReader.GetString("AN_Adressanrede"),
                    AN_Art = dbDataReader.GetNullableInt16("AN_Art"),
                    AN_Anredeschluessel = dbDataReader.GetNullableInt32("AN_Anredeschluessel"),
                    RowVersion = dbDataReader.GetBinary("RowVersion")};
        }
        
        /// <summary>
        /// Creates a new AnredePoco from the supplied data reader
        /// </summary>
        /// <param name="dbDataReader">A data reader</param>
        /// <returns>A created POCO</returns>
        protected Daltetec.Pelriro.Shared.Core.Allgemein.AnredePoco CreateNewAnredePocoByTemplate(System.Data.Common.DbDataReader dbDataReader, Daltetec.Pelriro.Shared.Core.Allgemein.AnredePoco template) {
            // Falls back to the full mapping when the template or its ValidProperties is null.
            if (((template != null) 
                        && (template.ValidProperties != null))) {
                // Reads only columns whose property is valid on the template, so the reader needs
                // only those columns, such as the list GetAnredeDefaulSqlColumsFromTemplate builds
                // from the same template. Other properties keep their defaults.
                AnredePoco newAnredePoco = new AnredePoco();
                if (template.GetIsValidFast("AN_Id")) {
                    newAnredePoco.AN_Id = dbDataReader.GetInt32("AN_Id");
                }
                if (template.GetIsValidFast("Ps_Id")) {
                    newAnredePoco.Ps_Id = dbDataReader.GetInt32("Ps_Id");
                }
                if (template.GetIsValidFast("AN_Briefanrede")) {
                    newAnredePoco.AN_Briefanrede = dbDataReader.GetString("AN_Briefanrede");
                }
                if (template.GetIsValidFast("AN_Adressanrede")) {
                    newAnredePoco.AN_Adressanrede = dbDataReader.GetString("AN_Adressanrede");
                }
                if (template.GetIsValidFast("AN_Art")) {
                    newAnredePoco.AN_Art = dbDataReader.GetNullableInt16("AN_Art");
                }
                if (template.GetIsValidFast("AN_Anredeschluessel")) {
                    newAnredePoco.AN_Anredeschluessel = dbDataReader.GetNullableInt32("AN_Anredeschluessel");
                }
                if (template.GetIsValidFast("RowVersion")) {
                    newAnredePoco.RowVersion = dbDataReader.GetBinary("RowVersion");
                }
                return newAnredePoco;
            }
            // Without a usable template every column is read, as CreateNewAnredePoco does.
            return this.CreateNewAnredePoco(dbDataReader);
        }
        
        /// <summary>
        /// Gets the default sql column definition for AnredePoco
        /// </summary>
        protected static string GetAnredeDefaulSqlColumsFromTemplate(Daltetec.Pelriro.Shared.Core.Allgemein.AnredePoco template) {
            // Builds a comma-separated column list from the template's valid properties, each
            // qualified as table.[column]. With no template or no ValidProperties it returns the
            // full default column list.
            if (((template != null) 
                        && (template.ValidProperties != null))) {
                System.Text.StringBuilder valueBuilder = new System.Text.StringBuilder();
                string tableName = AnredeTableName;
                if (template.GetIsValidFast("AN_Id")) {
                    valueBuilder.AppendFormat("{0}.[{1}],", tableName, "AN_Id");
                }
                if (template.GetIsValidFast("Ps_Id")) {
                    valueBuilder.AppendFormat("{0}.[{1}],", tableName, "Ps_Id");
                }
                if (template.GetIsValidFast("AN_Briefanrede")) {
                    valueBuilder.AppendFormat("{0}.[{1}],", tableName, "AN_Briefanrede");
                }
                if (template.GetIsValidFast("AN_Adressanrede")) {
                    valueBuilder.AppendFormat("{0}.[{1}],", tableName, "AN_Adressanrede");
                }
                if (template.GetIsValidFast("AN_Art")) {
                    valueBuilder.AppendFormat("{0}.[{1}],", tableName, "AN_Art");
                }
                if (template.GetIsValidFast("AN_Anredeschluessel")) {
                    valueBuilder.AppendFormat("{0}.[{1}],", tableName, "AN_Anredeschluessel");
                }
                if (template.GetIsValidFast("RowVersion")) {
                    valueBuilder.AppendFormat("{0}.[{1}],", tableName, "RowVersion");
                }
                // Each item ends with a comma, so the last one is removed. Example: with AN_Id and
                // RowVersion valid and table name T, the builder holds "T.[AN_Id],T.[RowVersion],"
                // and the result is "T.[AN_Id],T.[RowVersion]". With no valid property the result
                // is an empty string.
                string result = valueBuilder.ToString().Trim();
                if (((result.Length > 0) 
                            && result.EndsWith(","))) {
                    result = result.Remove((result.Length - 1));
                }
                return result;
            }
            return AnredeDefaulSqlColums;
        }
        
        /// <summary>
        /// Returns true if the ADO.NET data reader represents an AnredePoco object
        /// </summary>
        protected static bool IsAnrede(System.Data.Common.DbDataReader dbDataReader) {
            // Requires at least seven columns (6 < FieldCount) and checks the first seven names in
            // this exact order, comparing case-sensitively; extra trailing columns are allowed. A
            // reader built from a template column list with fewer columns fails this test.
            return ((((((((6 < dbDataReader.FieldCount) 
                        && ("AN_Id" == dbDataReader.GetName(0))) 
                        && ("Ps_Id" == dbDataReader.GetName(1))) 
                        && ("AN_Briefanrede" == dbDataReader.GetName(2))) 
                        && ("AN_Adressanrede" == dbDataReader.GetName(3))) 
                        && ("AN_Art" == dbDataReader.GetName(4))) 
                        && ("AN_Anredeschluessel" == dbDataReader.GetName(5))) 
                        && ("RowVersion" == dbDataReader.GetName(6)));
        }
        
        /// <summary>
        /// Creates a watcher for Anrede instance
        /// </summary>
        public WatcherBase<Daltetec.Pelriro.Shared.Core.Allgemein.AnredePoco> CreateAnredeWatcher() {
            // The watcher gets CreateNewAnredePoco as its factory, so it maps rows with the full
            // seven-column mapping.
            return new AnredeWatcher(this.ServiceLocator, this.CreateNewAnredePoco);
        }
        
        /// <summary>
        /// Gets the database table column information for type AnredePoco
        /// </summary>
        public IDatabaseTableColumnInformation GetAnredeDatabaseTableColumnInformation
        {
            get
            {
                // Built on first access and cached in the field, so later calls return the same
                // instance. Keys are the plain property names, while ColumnName holds the
                // bracketed form used in SQL.
                if ((this._AnredeDatabaseTableColumnInformation == null)) {
                    this._AnredeDatabaseTableColumnInformation = new DatabaseTableColumnInformation();
                    this._AnredeDatabaseTableColumnInformation.TableName = AnredeTableName;
                    this._AnredeDatabaseTableColumnInformation.Columns.Add("AN_Id", new DatabaseColumnInformation {ColumnName = "[AN_Id]",
                                DataType = DbType.Int32,
                                IsNullable = false,
                                SqlDataType = System.Data.SqlDbType.Int});
                    this._AnredeDatabaseTableColumnInformation.Columns.Add("Ps_Id", new DatabaseColumnInformation {ColumnName = "[Ps_Id]",
                                DataType = DbType.Int32,
                                IsNullable = false,
                                SqlDataType = System.Data.SqlDbType.Int});
                    this._AnredeDatabaseTableColumnInformation.Columns.Add("AN_Briefanrede", new DatabaseColumnInformation {ColumnName = "[AN_Briefanrede]",
                                DataType = DbType.String,
                                IsNullable = true,
                                SqlDataType = System.Data.SqlDbType.NVarChar});
                    this._AnredeDatabaseTableColumnInformation.Columns.Add("AN_Adressanrede", new DatabaseColumnInformation {ColumnName = "[AN_Adressanrede]",
                                DataType = DbType.String,
                                IsNullable = true,
                                SqlDataType = System.Data.SqlDbType.NVarChar});
                    this._AnredeDatabaseTableColumnInformation.Columns.Add("AN_Art", new DatabaseColumnInformation {ColumnName = "[AN_Art]",
                                DataType = DbType.Int16,
                                IsNullable = true,
                                SqlDataType = System.Data.SqlDbType.SmallInt});
                    this._AnredeDatabaseTableColumnInformation.Columns.Add("AN_Anredeschluessel", new DatabaseColumnInformation {ColumnName = "[AN_Anredeschluessel]",
                                DataType = DbType.Int32,
                                IsNullable = true,
                                SqlDataType = System.Data.SqlDbType.Int});
                    // RowVersion is described as a non-nullable timestamp column, unlike the
                    // nullable text and AN_Art and AN_Anredeschluessel columns above.
                    this._AnredeDatabaseTableColumnInformation.Columns.Add("RowVersion", new DatabaseColumnInformation {ColumnName = "[RowVersion]",
                                DataType = DbType.Binary,
                                IsNullable = false,
                                SqlDataType = System.Data.SqlDbType.Timestamp});
                }
                return this._AnredeDatabaseTableColumnInformation;
            }
        }
        
        /// <summary>
        /// Generates the permission sql for Anrede instance
        /// </summary>
        private string GeneratePermissionSqlAnrede() {
            // Returns an empty string, so GetAnredeFilterCondition adds no permission clause for
            // Anrede.
            return string.Empty;
        }
        
        /// <summary>
        /// Gets the additional where condition for this type
        /// </summary>
        public DatabaseConditionResult GetAnredeFilterCondition(IDatabaseConnection connection, AnredePoco filterTemplate, bool includePermissions = true) {
            // Returns null when there is nothing to filter: no template, or no condition created
            // from it.
            if ((filterTemplate == null)) {
                return null;
            }
            Daltetec.Framework.Shared.Core.BasicServices.IFilterConditions filterConditionsHolder = filterTemplate;
            if ((filterConditionsHolder == null)) {
                return null;
            }
            // Translates the template's filter conditions into SQL using the cached column
            // metadata, with SetCustomConditionParameter handling custom parameters.
            DatabaseConditionResult conditionResult = DatabaseConditionCreator.CreateDatabaseCondition(filterConditionsHolder.FilterConditions, this.GetAnredeDatabaseTableColumnInformation, connection, this.SetCustomConditionParameter);
            if ((conditionResult == null)) {
                return null;
            }
            if (conditionResult.HasErrors) {
                // Errors are thrown as a fault exception rather than returned to the caller.
                throw conditionResult.Error.CreateFaultException();
            }
            // Joins permission SQL and the condition. Example: permission "P" and condition "C"
            // give "P AND C", and an empty permission leaves "C". An empty condition becomes the
            // permission SQL, or null when that is empty too, which happens here because
            // GeneratePermissionSqlAnrede returns an empty string.
            if (includePermissions) {
                string permissionSql = this.GeneratePermissionSqlAnrede();
                if (!string.IsNullOrEmpty(conditionResult.Condition)) {
                    conditionResult.Condition = string.Format("{0}{1}{2}", permissionSql, (string.IsNullOrEmpty(permissionSql) ? "" : " AND "), conditionResult.Condition);
                } else {
                    conditionResult.Condition = (string.IsNullOrEmpty(permissionSql) ? null : permissionSql);
                }
            }
            return conditionResult;
        }
    }
}
