/*
 * Builds and runs insert-or-update and delete commands for rows of
 * [dbo].[tGemeindeAnsprechpartner], and turns reader rows of [dbo].[tKonzOrganGes] into
 * KonzOrganGesPoco objects. CreateInsertOrUpdateCommand writes SQL text and parameters that name
 * only the columns the poco marks valid. It uses a MERGE when the server's major version is 10 or
 * more, and otherwise an UPDATE followed by a conditional INSERT. Both forms send the resulting
 * row into a table variable and select it back. InsertOrUpdatePreparedGemeindeAnsprechpartner
 * builds, prepares, fills and runs one such command per poco and lazily yields the rows read back;
 * the other overloads wrap it. The KonzOrganGes part has reader-to-poco factories, a column list
 * built from a template, a check of a reader's column layout and a watcher factory.
 */
namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Linq;
    using System.ServiceModel;   // FaultException
    using System.Text;


    using Daltetec.Framework.Server.Core.Infrastructure;
    using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;



    using Daltetec.Pelriro.Shared.Core.Allgemein;


    public abstract partial class PelriroAllgemeinDataLayerBase
    {

        #region GemeindeAnsprechpartner
        // Basisklasse / Tabelle: [dbo].[tGemeindeAnsprechpartner]

        /// <summary>
        /// Creates the "Insert or Update" the specified GemeindeAnsprechpartnerPoco in [dbo].[tGemeindeAnsprechpartner].  
        ///  Only for internal usage 
        /// </summary>
        /// <param name="connection">the database connection to use</param> 
        /// <param name="poco">the GemeindeAnsprechpartnerPoco to insert or update</param> 
        /// <returns>En eexecutable db Cmd</returns>
        private static IDatabaseCommand CreateInsertOrUpdateCommand(
            IDatabaseConnection connection,
            GemeindeAnsprechpartnerPoco poco)
        {

            // Collects the whole batch text: the table variable declaration, the write statement
            // and the final SELECT.
            var stb = new StringBuilder();
            // Despite its name, this flag is true once an item has been written to the current
            // list, so a comma goes before every item but the first; it is reset before each new
            // list.
            bool first = false;
            // The table variable has the table's six columns including RowVersion, so the rows
            // written by OUTPUT can be returned by one SELECT, in one column order, from either
            // branch.
            stb.Append("DECLARE @tmpTab table(");
            stb.Append("[idGmdAsp] int");
            stb.Append(",[flGemeinde] int");
            stb.Append(",[flPlIDAsp] int");
            stb.Append(",[dbDefault] smallint");
            stb.Append(",[flZeit] int");
            stb.Append(",[RowVersion] binary(8)");
            stb.Append("); ");

            // The MERGE form does the match, update and insert in a single statement; the else
            // branch reaches the same result with two statements guarded by an IF.
            if (connection.GetDatabaseVersion().Major >= 10)
            {
                // for SQL Serve since 2008
                // see http://msdn.microsoft.com/en-us/library/bb522522.aspx
                stb.Append("MERGE [dbo].[tGemeindeAnsprechpartner] ");
                // The derived one-row table [source] turns the parameters into columns. With only
                // idGmdAsp and dbDefault valid, the text becomes "SELECT @idGmdAsp AS [idGmdAsp],
                // @dbDefault AS [dbDefault]) [source]".
                stb.Append("USING (SELECT ");

                // Every optional column below is added only if the poco marks it valid; the
                // parameter list built at the end uses the same tests, so each placeholder in the
                // text has a parameter.
                if (poco.GetIsValidFast("idGmdAsp"))
                {
                    stb.Append(first ? ", " : "");
                    stb.Append("@idGmdAsp AS [idGmdAsp]");
                    first = true;
                }

                if (poco.GetIsValidFast("flGemeinde"))
                {
                    stb.Append(first ? ", " : "");
                    stb.Append("@flGemeinde AS [flGemeinde]");
                    first = true;
                }

                if (poco.GetIsValidFast("flPlIDAsp"))
                {
                    stb.Append(first ? ", " : "");
                    stb.Append("@flPlIDAsp AS [flPlIDAsp]");
                    first = true;
                }

                if (poco.GetIsValidFast("dbDefault"))
                {
                    stb.Append(first ? ", " : "");
                    stb.Append("@dbDefault AS [dbDefault]");
                    first = true;
                }

                if (poco.GetIsValidFast("flZeit"))
                {
                    stb.Append(first ? ", " : "");
                    stb.Append("@flZeit AS [flZeit]");
                    first = true;
                }

                // RowVersion goes into [source] only for the concurrency test in WHEN MATCHED; no
                // list below writes it.
                if (poco.GetIsValidFast("RowVersion"))
                {
                    stb.Append(first ? ", " : "");
                    stb.Append("@RowVersion AS [RowVersion]");
                    first = true;
                }

                stb.Append(") [source] ");

                // --------
                stb.Append(" ON [dbo].[tGemeindeAnsprechpartner].[idGmdAsp] = [source].[idGmdAsp]");

                // A match updates only when the stored RowVersion is not newer than the one
                // supplied. A matched row that fails this test is neither updated nor inserted,
                // nothing is output, and the final SELECT returns no row.
                stb.Append(" WHEN MATCHED AND [dbo].[tGemeindeAnsprechpartner].[RowVersion] <= source.[RowVersion]");
                stb.Append(" THEN UPDATE SET ");  // RowVersion and CDate cannot be updated.
                // The SET list starts over; idGmdAsp is the join key and is not assigned here.
                first = false;

                if (poco.GetIsValidFast("flGemeinde"))
                {
                    stb.Append(first ? ", " : "");
                    stb.Append("[flGemeinde] = source.[flGemeinde]");
                    first = true;
                }

                if (poco.GetIsValidFast("flPlIDAsp"))
                {
                    stb.Append(first ? ", " : "");
                    stb.Append("[flPlIDAsp] = source.[flPlIDAsp]");
                    first = true;
                }

                if (poco.GetIsValidFast("dbDefault"))
                {
                    stb.Append(first ? ", " : "");
                    stb.Append("[dbDefault] = source.[dbDefault]");
                    first = true;
                }

                if (poco.GetIsValidFast("flZeit"))
                {
                    stb.Append(first ? ", " : "");
                    stb.Append("[flZeit] = source.[flZeit]");
                    first = true;
                }

                // ----------
                stb.Append(" WHEN NOT MATCHED THEN INSERT(");
                // RowVersion is not part of this column list; the server supplies its value.
                first = false;

                if (poco.GetIsValidFast("idGmdAsp"))
                {
                    stb.Append(first ? ", " : "");
                    stb.Append("[idGmdAsp]");
                    first = true;
                }

                if (poco.GetIsValidFast("flGemeinde"))
                {
                    stb.Append(first ? ", " : "");
                    stb.Append("[flGemeinde]");
                    first = true;
                }

                if (poco.GetIsValidFast("flPlIDAsp"))
                {
                    stb.Append(first ? ", " : "");
                    stb.Append("[flPlIDAsp]");
                    first = true;
                }

                if (poco.GetIsValidFast("dbDefault"))
                {
                    stb.Append(first ? ", " : "");
                    stb.Append("[dbDefault]");
                    first = true;
                }

                if (poco.GetIsValidFast("flZeit"))
                {
                    stb.Append(first ? ", " : "");
                    stb.Append("[flZeit]");
                    first = true;
                }

                // ---------
                stb.Append(") VALUES (");
                first = false;

                if (poco.GetIsValidFast("idGmdAsp"))
                {
                    stb.Append(first ? ", " : "");
                    stb.Append("@idGmdAsp");
                    first = true;
                }

                if (poco.GetIsValidFast("flGemeinde"))
                {
                    stb.Append(first ? ", " : "");
                    stb.Append("@flGemeinde");
                    first = true;
                }

                if (poco.GetIsValidFast("flPlIDAsp"))
                {
                    stb.Append(first ? ", " : "");
                    stb.Append("@flPlIDAsp");
                    first = true;
                }

                if (poco.GetIsValidFast("dbDefault"))
                {
                    stb.Append(first ? ", " : "");
                    stb.Append("@dbDefault");
                    first = true;
                }

                if (poco.GetIsValidFast("flZeit"))
                {
                    stb.Append(first ? ", " : "");
                    stb.Append("@flZeit");
                    first = true;
                }

                // ------
                stb.Append(") OUTPUT ");

                // Inserted holds the row after an insert or an update; for each column COALESCE
                // falls back to the Deleted value where Inserted is NULL.
                stb.Append("COALESCE(Inserted.[idGmdAsp], Deleted.[idGmdAsp]) AS [idGmdAsp]");
                stb.Append(",COALESCE(Inserted.[flGemeinde], Deleted.[flGemeinde]) AS [flGemeinde]");
                stb.Append(",COALESCE(Inserted.[flPlIDAsp], Deleted.[flPlIDAsp]) AS [flPlIDAsp]");
                stb.Append(",COALESCE(Inserted.[dbDefault], Deleted.[dbDefault]) AS [dbDefault]");
                stb.Append(",COALESCE(Inserted.[flZeit], Deleted.[flZeit]) AS [flZeit]");
                stb.Append(",COALESCE(Inserted.[RowVersion], Deleted.[RowVersion]) AS [RowVersion]");
                stb.Append(" INTO @tmpTab; ");

                // This result set is what the caller's reader parses, with the columns in the
                // order declared for @tmpTab.
                stb.Append("SELECT * FROM @tmpTab; ");
            }
            else
            {
                // Fallback path: first try to update the existing row under the same RowVersion
                // guard as the MERGE.
                stb.Append(" UPDATE [dbo].[tGemeindeAnsprechpartner] SET ");  // RowVersion and CDate cannot be updated.

                first = false;

                if (poco.GetIsValidFast("flGemeinde"))
                {
                    stb.Append(first ? ", " : "");
                    stb.Append("[dbo].[tGemeindeAnsprechpartner].[flGemeinde] = @flGemeinde");
                    first = true;
                }

                if (poco.GetIsValidFast("flPlIDAsp"))
                {
                    stb.Append(first ? ", " : "");
                    stb.Append("[dbo].[tGemeindeAnsprechpartner].[flPlIDAsp] = @flPlIDAsp");
                    first = true;
                }

                if (poco.GetIsValidFast("dbDefault"))
                {
                    stb.Append(first ? ", " : "");
                    stb.Append("[dbo].[tGemeindeAnsprechpartner].[dbDefault] = @dbDefault");
                    first = true;
                }

                if (poco.GetIsValidFast("flZeit"))
                {
                    stb.Append(first ? ", " : "");
                    stb.Append("[dbo].[tGemeindeAnsprechpartner].[flZeit] = @flZeit");
                    first = true;
                }

                // ----------
                stb.Append(" OUTPUT ");

                stb.Append("Inserted.[idGmdAsp] AS [idGmdAsp]");
                stb.Append(",Inserted.[flGemeinde] AS [flGemeinde]");
                stb.Append(",Inserted.[flPlIDAsp] AS [flPlIDAsp]");
                stb.Append(",Inserted.[dbDefault] AS [dbDefault]");
                stb.Append(",Inserted.[flZeit] AS [flZeit]");
                stb.Append(",Inserted.[RowVersion] AS [RowVersion]");
                stb.Append(" INTO @tmpTab ");
                // -----
                stb.Append(" WHERE [dbo].[tGemeindeAnsprechpartner].[idGmdAsp] = @idGmdAsp");

                // Same concurrency rule as the MERGE: no update when the stored RowVersion is
                // newer than @RowVersion.
                stb.Append(" AND [dbo].[tGemeindeAnsprechpartner].[RowVersion] <= @RowVersion");

                stb.Append("; ");

                // if not updated
                stb.Append(" IF 0 = (SELECT COUNT_BIG(*) FROM @tmpTab) ");
                stb.Append(" AND 0 = (SELECT COUNT_BIG(*) FROM [dbo].[tGemeindeAnsprechpartner] ");
                stb.Append(" WHERE [dbo].[tGemeindeAnsprechpartner].[idGmdAsp] = @idGmdAsp");

                stb.Append(")");

                // The column list must match the VALUES list built below, test for test and in the
                // same order.
                stb.Append("INSERT INTO [dbo].[tGemeindeAnsprechpartner](");
                first = false;

                if (poco.GetIsValidFast("idGmdAsp"))
                {
                    stb.Append(first ? ", " : "");
                    stb.Append("[dbo].[tGemeindeAnsprechpartner].[idGmdAsp]");
                    first = true;
                }

                if (poco.GetIsValidFast("flGemeinde"))
                {
                    stb.Append(first ? ", " : "");
                    stb.Append("[dbo].[tGemeindeAnsprechpartner].[flGemeinde]");
                    first = true;
                }

                if (poco.GetIsValidFast("flPlIDAsp"))
                {
                    stb.Append(first ? ", " : "");
                    stb.Append("[dbo].[tGemeindeAnsprechpartner].[flPlIDAsp]");
                    first = true;
                }

                if (poco.GetIsValidFast("dbDefault"))
                {
                    stb.Append(first ? ", " : "");
                    stb.Append("[dbo].[tGemeindeAnsprechpartner].[dbDefault]");
                    first = true;
                }

                if (poco.GetIsValidFast("flZeit"))
                {
                    stb.Append(first ? ", " : "");
                    stb.Append("[dbo].[tGemeindeAnsprechpartner].[flZeit]");
                    first = true;
                }

                // Outpou
                stb.Append(") OUTPUT ");

                stb.Append("Inserted.[idGmdAsp] AS [idGmdAsp]");
                stb.Append(",Inserted.[flGemeinde] AS [flGemeinde]");
                stb.Append(",Inserted.[flPlIDAsp] AS [flPlIDAsp]");
                stb.Append(",Inserted.[dbDefault] AS [dbDefault]");
                stb.Append(",Inserted.[flZeit] AS [flZeit]");
                stb.Append(",Inserted.[RowVersion] AS [RowVersion]");
                stb.Append(" INTO @tmpTab ");
                // ---------
                stb.Append("VALUES (");
                first = false;

                if (poco.GetIsValidFast("idGmdAsp"))
                {
                    stb.Append(first ? ", " : "");
                    stb.Append("@idGmdAsp");
                    first = true;
                }

                if (poco.GetIsValidFast("flGemeinde"))
                {
                    stb.Append(first ? ", " : "");
                    stb.Append("@flGemeinde");
                    first = true;
                }

                if (poco.GetIsValidFast("flPlIDAsp"))
                {
                    stb.Append(first ? ", " : "");
                    stb.Append("@flPlIDAsp");
                    first = true;
                }

                if (poco.GetIsValidFast("dbDefault"))
                {
                    stb.Append(first ? ", " : "");
                    stb.Append("@dbDefault");
                    first = true;
                }

                if (poco.GetIsValidFast("flZeit"))
                {
                    stb.Append(first ? ", " : "");
                    stb.Append("@flZeit");
                    first = true;
                }

                // Closes the VALUES list and the INSERT statement.
                stb.Append("); ");

                // Returns the row that was updated or inserted, or nothing when the guard blocked
                // the write.
                stb.Append("SELECT * FROM @tmpTab;");
            }

            // Parameters are created only for valid fields, matching the placeholders written
            // above. Their values are set later by the caller, after Prepare.
            var lstPart = new List<DbParameter>();

            if (poco.GetIsValidFast("idGmdAsp"))
            {
                lstPart.Add(connection.CreateParameter("@idGmdAsp", DbType.Int32, 4, 10, 0));
            }

            if (poco.GetIsValidFast("flGemeinde"))
            {
                lstPart.Add(connection.CreateParameter("@flGemeinde", DbType.Int32, 4, 10, 0));
            }

            if (poco.GetIsValidFast("flPlIDAsp"))
            {
                lstPart.Add(connection.CreateParameter("@flPlIDAsp", DbType.Int32, 4, 10, 0));
            }

            if (poco.GetIsValidFast("dbDefault"))
            {
                lstPart.Add(connection.CreateParameter("@dbDefault", DbType.Int16, 2, 5, 0));
            }

            if (poco.GetIsValidFast("flZeit"))
            {
                lstPart.Add(connection.CreateParameter("@flZeit", DbType.Int32, 4, 10, 0));
            }

            if (poco.GetIsValidFast("RowVersion"))
            {
                // Eight-byte binary, matching the binary(8) RowVersion column declared in @tmpTab.
                lstPart.Add(connection.CreateParameter("@RowVersion", DbType.Binary, 8, 0, 0));
            }

            // The caller owns and must dispose the returned command.
            return connection.CreateCommand(stb.ToString(), System.Data.CommandType.Text, lstPart.ToArray());
        }

        /// <summary>
        /// Perform an "Insert Or Update" for the specified GemeindeAnsprechpartnerPoco in the database
        /// <para>With given primary keys, the row will be inserted or updated </para>
        /// </summary>
        /// <param name="poco">the GemeindeAnsprechpartnerPoco to insert or update</param> 
        /// <returns>GemeindeAnsprechpartnerPoco</returns>
        public GemeindeAnsprechpartnerPoco InsertOrUpdateGemeindeAnsprechpartner(GemeindeAnsprechpartnerPoco poco)
        {
            // Returns null when the batch yields no row, for example when the RowVersion guard
            // blocked an update.
            return InsertOrUpdatePreparedGemeindeAnsprechpartner(poco.AsEnumerable()).FirstOrDefault();
        }

        /// <summary>
        /// Perform an "Insert Or Update" for the specified GemeindeAnsprechpartnerPoco in the database
        /// <para>With given primary keys, the row will be inserted or updated </para>
        /// </summary>
        /// <param name="connection">the database connection to use</param> 
        /// <param name="poco">the GemeindeAnsprechpartnerPoco to insert or update</param> 
        /// <returns>GemeindeAnsprechpartnerPoco</returns>
        public GemeindeAnsprechpartnerPoco InsertOrUpdateGemeindeAnsprechpartner(
            IDatabaseConnection connection,
            GemeindeAnsprechpartnerPoco poco)
        {
            // FirstOrDefault pulls only the first yielded row; ending the enumeration then runs
            // the iterator's finally block, which disposes the command.
            return InsertOrUpdatePreparedGemeindeAnsprechpartner(connection, poco.AsEnumerable()).FirstOrDefault();
        }

        /// <summary>
        /// Insert or update all the specified GemeindeAnsprechpartnerPoco<para> With given primary keys, the row will be inserted or updated </para>
        /// </summary>
        /// <param name="pocos">the GemeindeAnsprechpartnerPoco to insert or update</param> 
        /// <returns>My optimized IEnumerable to avoid multiple executions</returns>
        public IEnumerable<GemeindeAnsprechpartnerPoco> InsertOrUpdatePreparedGemeindeAnsprechpartner(IEnumerable<GemeindeAnsprechpartnerPoco> pocos)
        {
            // The connection lives only for this call.
            using (var connection = DatabaseConnectionsManager.CreateConnection())
            {
                // ToList runs the lazy iterator to completion inside the using block; returning it
                // unevaluated would run it after the connection had been disposed.
                return InsertOrUpdatePreparedGemeindeAnsprechpartner(connection, pocos).ToList();
            }
        }

        /// <summary>
        /// Insert or update all the specified GemeindeAnsprechpartnerPoco<para> With given primary keys, the row will be inserted or updated </para>
        /// </summary>
        /// <param name="connection">the database connection to use</param> 
        /// <param name="pocos">the GemeindeAnsprechpartnerPoco to insert or update</param> 
        /// <returns>My optimized IEnumerable to avoid multiple executions</returns>
        public IEnumerable<GemeindeAnsprechpartnerPoco> InsertOrUpdatePreparedGemeindeAnsprechpartner(
            IDatabaseConnection connection,
            IEnumerable<GemeindeAnsprechpartnerPoco> pocos)
        {
            // The command is built from each poco's own valid fields, so no row reuses
            // another row's values.
            IDatabaseCommand preparedCommand = null;

            // This is an iterator: nothing runs until it is enumerated, and the finally block runs
            // when enumeration ends or the enumerator is disposed early.
            try
            {
                foreach (var poco in pocos)
                {
                    // Each poco may mark a different set of fields valid, which gives different
                    // SQL text and parameters, so the previous command is disposed and a new one
                    // is built.
                    if (preparedCommand != null)
                    {
                        preparedCommand.Dispose();
                    }
                    // The command is built from this poco's valid fields, so it carries only this
                    // poco's columns and parameters.
                    preparedCommand = CreateInsertOrUpdateCommand(connection, poco);
                    // Prepared once per poco, since the command is new for each poco.
                    preparedCommand.Prepare();

                    // Only the parameters that were created for this poco can be filled.
                    if (poco.GetIsValidFast("idGmdAsp"))
                    {
                        // Each assignment is guarded by the same test that created the parameter,
                        // so no unknown parameter name is set.
                        preparedCommand["@idGmdAsp"] = poco.idGmdAsp;
                    }

                    if (poco.GetIsValidFast("flGemeinde"))
                    {
                        preparedCommand["@flGemeinde"] = poco.flGemeinde;
                    }

                    if (poco.GetIsValidFast("flPlIDAsp"))
                    {
                        preparedCommand["@flPlIDAsp"] = poco.flPlIDAsp;
                    }

                    if (poco.GetIsValidFast("dbDefault"))
                    {
                        preparedCommand["@dbDefault"] = poco.dbDefault;
                    }

                    if (poco.GetIsValidFast("flZeit"))
                    {
                        preparedCommand["@flZeit"] = poco.flZeit;
                    }

                    if (poco.GetIsValidFast("RowVersion"))
                    {
                        preparedCommand["@RowVersion"] = poco.RowVersion;
                    }

                    // The reader stays open while this poco's rows are yielded, and it is closed
                    // before the next poco's command is built.
                    using (var dbDataReader = connection.ExecuteReader(preparedCommand))
                    {
                        // GetAll checks the reader with IstGemeindeAnsprechpartner and maps rows
                        // with CreateNewtGemeindeAnsprechpartnerPoco; ToList reads the whole
                        // result before the first row is handed out.
                        foreach (var p in GetAll<GemeindeAnsprechpartnerPoco>(dbDataReader, IstGemeindeAnsprechpartner, CreateNewtGemeindeAnsprechpartnerPoco).ToList())
                        {
                            yield return p;
                        }
                    }
                }
            }
            finally
            {
                // Disposes the last command built. The loop already disposed earlier ones, and
                // this stays null when the sequence is empty.
                if (preparedCommand != null)
                {
                    preparedCommand.Dispose();
                }
            }
        }

        /// <summary>
        /// Deletes all the specified  GemeindeAnsprechpartnerPoco<para> using the underlying primary keys of the specified  GemeindeAnsprechpartnerPoco </para>
        /// </summary>
        /// <param name="pocos">the GemeindeAnsprechpartnerPoco to Delete</param>
        public void DeletePreparedGemeindeAnsprechpartner(IEnumerable<GemeindeAnsprechpartnerPoco> pocos)
        {
            // Opens its own connection and disposes it once every delete has run, since the
            // overload it calls is not lazy.
            using (var connection = DatabaseConnectionsManager.CreateConnection())
            {
                DeletePreparedGemeindeAnsprechpartner(connection, pocos);
            }
        }

        /// <summary>
        /// deletes all the specified  GemeindeAnsprechpartnerPoco<para> using the underlying primary keys of the specified  GemeindeAnsprechpartnerPoco </para>
        /// </summary>
        /// <param name="connection">the database connection to use</param> 
        /// <param name="pocos">the GemeindeAnsprechpartnerPoco to Delete</param>
        public void DeletePreparedGemeindeAnsprechpartner(
            IDatabaseConnection connection,
            IEnumerable<GemeindeAnsprechpartnerPoco> pocos)
        {
            // Deletes by key only; unlike the upsert, it makes no RowVersion check. A key with no
            // row deletes nothing.
            var sql = @"DELETE FROM [dbo].[tGemeindeAnsprechpartner]  
                           WHERE [dbo].[tGemeindeAnsprechpartner].[idGmdAsp] = @idGmdAsp
                            ";

            // One parameterized command is built and prepared once, then reused for every poco
            // with only the key value changed.
            using (var preparedCommand = connection.CreateCommand(sql, System.Data.CommandType.Text, connection.CreateParameter("@idGmdAsp", DbType.Int32, 4, 10, 0)))
            {
                preparedCommand.Prepare();

                pocos.AllExecute(p =>
                    {
                        // Only idGmdAsp is read from each poco; its other fields play no part in
                        // the delete.
                        preparedCommand["@idGmdAsp"] = p.idGmdAsp;
                        connection.ExecuteNonQuery(preparedCommand);
                    });
            }
        }

        /// <summary>
        /// Get the LookupId for this tGemeindeAnsprechpartner
        /// </summary>
        /// <param name="startTransaction">ignored</param> 
        /// <returns>idTable of tGemeindeAnsprechpartner</returns>
        public int? GetLookupIdGemeindeAnsprechpartner(bool startTransaction)
        {
            // Opens a connection for the lookup and disposes it after the result is returned.
            using (var connection = DatabaseConnectionsManager.CreateConnection())
            {
                return GetLookupIdGemeindeAnsprechpartner(connection, startTransaction);
            }
        }

        /// <summary>
        /// Get the LookupId for this tGemeindeAnsprechpartner
        /// </summary>
        /// <param name="connection">the database connection to use</param> 
        /// <param name="startTransaction">ignored</param> 
        /// <returns>idTable of tGemeindeAnsprechpartner</returns>
        public int? GetLookupIdGemeindeAnsprechpartner(IDatabaseConnection connection, bool startTransaction)
        {
            // Passes the bare table name, with no schema or brackets, to GetLookupId.
            return GetLookupId(connection, "tGemeindeAnsprechpartner", startTransaction);
        }

        #endregion GemeindeAnsprechpartner

        #region KonzOrganGes
        // Basisklasse / View: [dbo].[tKonzOrganGes]

        /// <summary>
        /// Override if SQL from clause must be extended with a Join in derived classes
        /// </summary>
        protected virtual string tKonzOrganGesJoin { get { return ""; } }

        /// <summary>
        /// Create an order by statement to avoid Operand type clash: datetime2 is incompatible with ntext
        /// </summary>
        /// <param name="orderBy">original order by</param>
        /// <returns>SQL snippet to avoid Operand type clash</returns>
        protected virtual string GettKonzOrganGesOrderBy(string orderBy)
        {
            // The default returns the ORDER BY text unchanged; derived classes can override it.
            return orderBy;
        }



        /// <summary>
        /// Create a new KonzOrganGesPoco by the given DbDataReader
        /// </summary>
        /// <param name="dbDataReader">Value of DbDataReader</param> 
        /// <returns>KonzOrganGesPoco</returns>
        protected KonzOrganGesPoco CreateNewtKonzOrganGesPoco(DbDataReader dbDataReader)
        {
            // Reads all 13 columns by name, so the reader must contain every one of them.
            // ddGueltigVon, ddGueltigBis, flMitUpdated and ddUpdated are read with the nullable
            // getters.
            return new KonzOrganGesPoco()
            {
                idKonzOrganGes = dbDataReader.GetInt32("idKonzOrganGes"),
                dcKey = dbDataReader.GetString("dcKey"),
                flMandant = dbDataReader.GetInt32("flMandant"),
                flMandantParent = dbDataReader.GetInt32("flMandantParent"),
                dlLfdNr = dbDataReader.GetInt32("dlLfdNr"),
                ddGueltigVon = dbDataReader.GetNullableDateTime("ddGueltigVon"),
                ddGueltigBis = dbDataReader.GetNullableDateTime("ddGueltigBis"),
                dlTyp = dbDataReader.GetInt32("dlTyp"),
                dcInfo = dbDataReader.GetString("dcInfo"),
                flMitCreated = dbDataReader.GetInt32("flMitCreated"),
                flMitUpdated = dbDataReader.GetNullableInt32("flMitUpdated"),
                ddCreated = dbDataReader.GetDateTime("ddCreated"),
                ddUpdated = dbDataReader.GetNullableDateTime("ddUpdated"),
            };
        }

        /// <summary>
        /// Create a new KonzOrganGesPoco by the given DbDataReader
        /// </summary>
        /// <param name="dbDataReader">Value of DbDataReader</param> 
        /// <param name="template">ValidProperties are considered for create a new KonzOrganGesPoco if dbDataReader does not have matching column</param> 
        /// <returns>An instance of KonzOrganGesPoco</returns>
        protected KonzOrganGesPoco CreateNewtKonzOrganGesPocoByTemplate(DbDataReader dbDataReader, KonzOrganGesPoco template)
        {
            // With a template, only the fields it marks valid are read, so a reader built from
            // GettKonzOrganGesDefaulSqlColumsFromTemplate's column list is enough; other fields
            // keep their default values. A null template or null ValidProperties falls back to
            // reading every column.
            if (template != null && template.ValidProperties != null)
            {
                var poco = new KonzOrganGesPoco();

                if (template.GetIsValidFast("idKonzOrganGes"))
                {
                    poco.idKonzOrganGes = dbDataReader.GetInt32("idKonzOrganGes");
                }

                if (template.GetIsValidFast("dcKey"))
                {
                    poco.dcKey = dbDataReader.GetString("dcKey");
                }

                if (template.GetIsValidFast("flMandant"))
                {
                    poco.flMandant = dbDataReader.GetInt32("flMandant");
                }

                if (template.GetIsValidFast("flMandantParent"))
                {
                    poco.flMandantParent = dbDataReader.GetInt32("flMandantParent");
                }

                if (template.GetIsValidFast("dlLfdNr"))
                {
                    poco.dlLfdNr = dbDataReader.GetInt32("dlLfdNr");
                }

                if (template.GetIsValidFast("ddGueltigVon"))
                {
                    poco.ddGueltigVon = dbDataReader.GetNullableDateTime("ddGueltigVon");
                }

                if (template.GetIsValidFast("ddGueltigBis"))
                {
                    poco.ddGueltigBis = dbDataReader.GetNullableDateTime("ddGueltigBis");
                }

                if (template.GetIsValidFast("dlTyp"))
                {
                    poco.dlTyp = dbDataReader.GetInt32("dlTyp");
                }

                if (template.GetIsValidFast("dcInfo"))
                {
                    poco.dcInfo = dbDataReader.GetString("dcInfo");
                }

                if (template.GetIsValidFast("flMitCreated"))
                {
                    poco.flMitCreated = dbDataReader.GetInt32("flMitCreated");
                }

                if (template.GetIsValidFast("flMitUpdated"))
                {
                    poco.flMitUpdated = dbDataReader.GetNullableInt32("flMitUpdated");
                }

                if (template.GetIsValidFast("ddCreated"))
                {
                    poco.ddCreated = dbDataReader.GetDateTime("ddCreated");
                }

                if (template.GetIsValidFast("ddUpdated"))
                {
                    poco.ddUpdated = dbDataReader.GetNullableDateTime("ddUpdated");
                }

                return poco;
            }
            else
            {
                return this.CreateNewtKonzOrganGesPoco(dbDataReader);
            }
        }

        /// <summary>
        /// Buid sql select columns from KonzOrganGesPoco.ValidProperties
        /// </summary>
        /// <param name="template">if the template or its valid properties are null, the defaul sql colums will be returned</param>
        /// <returns>MSSQL columns to the defaul sql columns</returns>
        protected static string GettKonzOrganGesDefaulSqlColumsFromTemplate(KonzOrganGesPoco template)
        {
            if (template != null && template.ValidProperties != null)
            {
                var stb = new StringBuilder();
                // Each selected column is written as "<tablename>.[column]," in the same fixed
                // order as the poco fields.
                var tablename = tKonzOrganGesTableName;

                if (template.GetIsValidFast("idKonzOrganGes"))
                {
                    stb.AppendFormat("{0}.[{1}],", tablename, "idKonzOrganGes");
                }

                if (template.GetIsValidFast("dcKey"))
                {
                    stb.AppendFormat("{0}.[{1}],", tablename, "dcKey");
                }

                if (template.GetIsValidFast("flMandant"))
                {
                    stb.AppendFormat("{0}.[{1}],", tablename, "flMandant");
                }

                if (template.GetIsValidFast("flMandantParent"))
                {
                    stb.AppendFormat("{0}.[{1}],", tablename, "flMandantParent");
                }

                if (template.GetIsValidFast("dlLfdNr"))
                {
                    stb.AppendFormat("{0}.[{1}],", tablename, "dlLfdNr");
                }

                if (template.GetIsValidFast("ddGueltigVon"))
                {
                    stb.AppendFormat("{0}.[{1}],", tablename, "ddGueltigVon");
                }

                if (template.GetIsValidFast("ddGueltigBis"))
                {
                    stb.AppendFormat("{0}.[{1}],", tablename, "ddGueltigBis");
                }

                if (template.GetIsValidFast("dlTyp"))
                {
                    stb.AppendFormat("{0}.[{1}],", tablename, "dlTyp");
                }

                if (template.GetIsValidFast("dcInfo"))
                {
                    stb.AppendFormat("{0}.[{1}],", tablename, "dcInfo");
                }

                if (template.GetIsValidFast("flMitCreated"))
                {
                    stb.AppendFormat("{0}.[{1}],", tablename, "flMitCreated");
                }

                if (template.GetIsValidFast("flMitUpdated"))
                {
                    stb.AppendFormat("{0}.[{1}],", tablename, "flMitUpdated");
                }

                if (template.GetIsValidFast("ddCreated"))
                {
                    stb.AppendFormat("{0}.[{1}],", tablename, "ddCreated");
                }

                if (template.GetIsValidFast("ddUpdated"))
                {
                    stb.AppendFormat("{0}.[{1}],", tablename, "ddUpdated");
                }

                // Example: a template with only idKonzOrganGes and dcKey valid gives
                // "<tablename>.[idKonzOrganGes],<tablename>.[dcKey]," here, and the trailing comma
                // is removed below.
                var columns = stb.ToString().Trim();

                // With ValidProperties non-null but no field valid, the result is an empty string,
                // which the Length test lets through unchanged.
                if (columns.Length > 0 && columns.EndsWith(","))
                {
                    columns = columns.Remove(columns.Length - 1);
                }

                return columns;
            }
            else
            {
                // Without a usable template, the shared default column list is returned.
                return PelriroAllgemeinDataLayerBase.tKonzOrganGesDefaulSqlColums;
            }
        }

        /// <summary>
        /// Check if the given DbDataReader is a KonzOrganGesPoco
        /// </summary>
        /// <param name="dbDataReader">Value of DbDataReader</param> 
        /// <returns>Boolean</returns>
        protected static bool IstKonzOrganGes(DbDataReader dbDataReader)
        {
            // The reader must have at least 13 columns, with these exact names at positions 0 to
            // 12 and in this order; extra trailing columns are allowed. A reader holding only the
            // columns chosen by a template fails this test.
            return 12 < dbDataReader.FieldCount && // mindestens 13 Spalten
                dbDataReader.GetName(0) == "idKonzOrganGes" &&
                dbDataReader.GetName(1) == "dcKey" &&
                dbDataReader.GetName(2) == "flMandant" &&
                dbDataReader.GetName(3) == "flMandantParent" &&
                dbDataReader.GetName(4) == "dlLfdNr" &&
                dbDataReader.GetName(5) == "ddGueltigVon" &&
                dbDataReader.GetName(6) == "ddGueltigBis" &&
                dbDataReader.GetName(7) == "dlTyp" &&
                dbDataReader.GetName(8) == "dcInfo" &&
                dbDataReader.GetName(9) == "flMitCreated" &&
                dbDataReader.GetName(10) == "flMitUpdated" &&
                dbDataReader.GetName(11) == "ddCreated" &&
                dbDataReader.GetName(12) == "ddUpdated";
        }

        /// <summary>
        /// Creates a new KonzOrganGesWatcher
        /// </summary> 
        /// <returns>KonzOrganGesWatcher</returns>
        public WatcherBase<KonzOrganGesPoco> CreateKonzOrganGesWatcher()
        {
            // The watcher receives the full-column factory, so the rows it reads must carry all 13
            // columns.
            return new KonzOrganGesWatcher(this.ServiceLocator, CreateNewtKonzOrganGesPoco);
        }

        #endregion KonzOrganGes
    }
}
