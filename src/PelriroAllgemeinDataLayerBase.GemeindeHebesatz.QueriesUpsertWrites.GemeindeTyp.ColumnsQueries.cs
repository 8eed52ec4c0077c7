/*
 * Reads, writes and deletes rows of the tGemeinde_Hebesatz table and provides mapping, metadata
 * and watcher helpers for tGemeinde_Typ. Reads either run a query and return a list, or hand a
 * batch of a COUNT_BIG query followed by the row query to an AsyncSerializePocoStream. Writes
 * build one SQL batch per poco from the fields it marks valid: a MERGE on servers with major
 * version 10 or later, otherwise an UPDATE followed by a conditional INSERT. Each batch returns
 * the stored row through a table variable. Overloads without a connection open one through
 * DatabaseConnectionsManager for the length of the call and pass it to the overload that takes a
 * connection. The tGemeinde_Typ column metadata is built once and cached in a field.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Daltetec.Framework.Server.Core.Infrastructure;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Shared.Core.BasicServices;
using Daltetec.Framework.Shared.Core.Encryption;
using Daltetec.Framework.Shared.Core.System;
using Daltetec.Pelriro.Shared.Core.Allgemein;
using Daltetec.Pelriro.Shared.Core.OffenePosten;
using Daltetec.Framework.Shared.Core.SharedFunctions;

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    /// <summary>
    /// Die Datenschnittstelle zum Framework
    /// </summary>
    public abstract partial class PelriroAllgemeinDataLayerBase
    {
        #region GetAllGemeindeHebesatzAsStream

        /// <summary>
        /// Gibt alle vorhandenen <see cref="GemeindeHebesatzPoco"/>-Objekte als serialisierten Stream zurück
        ///  </summary>
        public Stream GetAllGemeindeHebesatzAsStream(Action<object, object>? extendedDataAction = null,
            object? extendedDataContext = null)
        {
            // The batch first returns the row count and then the rows, and the stream object is
            // only configured here. The null second argument is what this method hands to
            // ExceptionManager.Process alongside the work.
            return ExceptionManager.Process<Stream>(() =>
            {
                var sqlWhere = GeneratePermissionSqltGemeinde_Hebesatz();
                var orderBy = GettGemeinde_HebesatzOrderBy("");
                // Format slots: {0} table, {1} column list, {2} join, {3} and {4} unused here, {5}
                // sqlWhere, {6} " ORDER BY " only when orderBy is not empty, {7} orderBy and {8}
                // the FAST hint. The count statement uses only {0}{3}{4}{5}, so it has no join,
                // ordering or hint.
                var commandText = string.Format(CultureInfo.CurrentCulture, "SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; " +
                                                                             "SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}",
                    tGemeinde_HebesatzTableName, tGemeinde_HebesatzDefaulSqlColums, tGemeinde_HebesatzJoin, "", "",
                    sqlWhere, string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy, " OPTION (FAST 100)");


                var result = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                result.Initialize(commandText, CommandType.Text, CommandBehavior.Default, connection =>
                    {
                        // The query has no placeholders, so the parameter factory returns an empty
                        // array for whatever connection the stream passes in.
                        var parameters = new DbParameter[0];
                        return parameters;
                    },
                    CreateNewtGemeinde_HebesatzPoco, extendedDataAction, extendedDataContext);

                return result;
            }, null);
        }

        #endregion

        #region GetAllGemeindeHebesatzByGemeindeId

        /// <summary>
        /// Gibt alle vorhandenen <see cref="GemeindeHebesatzPoco"/>-Objekte einer Beziehung zurück
        ///  </summary>
        /// <param name="flGemeinde">Die Id für die Beziehung</param>
        public IEnumerable<GemeindeHebesatzPoco> GetAllGemeindeHebesatzByGemeindeId(int flGemeinde)
        {
            // The list is fully built by the inner overload before the using block disposes the
            // connection. The empty sequence is the second argument to ExceptionManager.Process.
            return ExceptionManager.Process<IEnumerable<GemeindeHebesatzPoco>>(() =>
                {
                    using (var connection = DatabaseConnectionsManager.CreateConnection())
                    {
                        return GetAllGemeindeHebesatzByGemeindeId(connection, flGemeinde);
                    }
                },
                Enumerable.Empty<GemeindeHebesatzPoco>());
        }

        /// <summary>
        /// Gibt alle vorhandenen <see cref="GemeindeHebesatzPoco"/>-Objekte einer Beziehung zurück
        ///  </summary>
        /// <param name="flGemeinde">Die Id für die Beziehung</param>
        public IEnumerable<GemeindeHebesatzPoco> GetAllGemeindeHebesatzByGemeindeId(IDatabaseConnection connection,
            int flGemeinde)
        {
            return ExceptionManager.Process<IEnumerable<GemeindeHebesatzPoco>>(() =>
                {
                    var sqlWhere = GeneratePermissionSqltGemeinde_Hebesatz();
                    var orderBy = GettGemeinde_HebesatzOrderBy("");
                    // The fixed flGemeinde condition follows " WHERE ", and sqlWhere is appended
                    // directly after it. The join comes before the WHERE and the ordering last.
                    var commandText = string.Format(CultureInfo.CurrentCulture, "SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}",
                        tGemeinde_HebesatzDefaulSqlColums, tGemeinde_HebesatzTableName, tGemeinde_HebesatzJoin,
                        " WHERE ",
                        "[dbo].[tGemeinde_Hebesatz].[flGemeinde] = @flGemeinde", sqlWhere,
                        string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy);
                    // The parameter gets its value from a lambda over flGemeinde and is bound to
                    // the @flGemeinde placeholder in the condition.
                    using (var dbDataReader = connection.ExecuteReader(commandText, CommandType.Text,
                               CommandBehavior.Default,
                               connection.CreateParameter("@flGemeinde", () => flGemeinde, DbType.Int32,
                                   4, 10, 0)))
                    {
                        // ToList reads every row while the reader is still open. Returning the
                        // lazy GetAll sequence would read from a reader the using block has
                        // already disposed.
                        return GetAll(dbDataReader, IstGemeinde_Hebesatz, CreateNewtGemeinde_HebesatzPoco).ToList();
                    }
                },
                Enumerable.Empty<GemeindeHebesatzPoco>());
        }

        public Stream GetAllGemeindeHebesatzByGemeindeIdAsStream(int flGemeinde, Action<object, object>? extendedDataAction = null,
            object? extendedDataContext = null)
        {
            return ExceptionManager.Process<Stream>(() =>
            {
                var sqlWhere = GeneratePermissionSqltGemeinde_Hebesatz();
                var orderBy = GettGemeinde_HebesatzOrderBy("");
                // Here {3}{4}{5} insert " WHERE ", the flGemeinde condition and sqlWhere into both
                // statements, so the count uses the same filter. Only the row statement gets the
                // join, ordering and FAST hint.
                var commandText = string.Format(CultureInfo.CurrentCulture, "SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; " +
                                                                             "SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}",
                    tGemeinde_HebesatzTableName, tGemeinde_HebesatzDefaulSqlColums, tGemeinde_HebesatzJoin, " WHERE ",
                    "[dbo].[tGemeinde_Hebesatz].[flGemeinde] = @flGemeinde", sqlWhere,
                    string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy, " OPTION (FAST 100)");


                var result = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                result.Initialize(commandText, CommandType.Text, CommandBehavior.Default,
                    connection => new []
                    {
                        connection.CreateParameter("@flGemeinde", () => flGemeinde, DbType.Int32, 4, 10, 0),
                    },
                    CreateNewtGemeinde_HebesatzPoco, extendedDataAction, extendedDataContext);

                return result;
            }, null);
        }

        #endregion

        #region InsertOrUpdate
        private static IDatabaseCommand CreateInsertOrUpdateCommand(IDatabaseConnection connection, GemeindeHebesatzPoco poco)
        {
            var sb = new StringBuilder();
            // works records whether the current list already has an item, so ", " is written only
            // between items, and it is reset before each new list. Example: with only flGemeinde
            // and ddSatz valid, the SET list becomes "[flGemeinde] = source.[flGemeinde], [ddSatz]
            // = source.[ddSatz]".
            var works = false;

            // The table variable collects the OUTPUT rows of whichever write ran, so the final
            // SELECT can return them as one result set. It has all five columns no matter which
            // fields are valid.
            sb.Append("DECLARE @tmpTab table(");
            sb.Append("[IdHebesatz] int");
            sb.Append(",[flGemeinde] int");
            sb.Append(",[ddJahr] datetime");
            sb.Append(",[RowVersion] binary(8)");
            sb.Append(",[ddSatz] float");
            sb.Append("); ");
            // SQL Server supports MERGE from major version 10. Older servers take the else branch,
            // which gets the same result with separate UPDATE and INSERT statements.
            if (connection.GetDatabaseVersion().Major >= 10)
            {
                sb.Append(@"MERGE [dbo].[tGemeinde_Hebesatz] ");
                // The one-row source is a SELECT of the valid parameters, each aliased to its
                // column name so the ON, SET and RowVersion clauses can refer to source columns.
                sb.Append(@"USING (SELECT ");
                if (poco.GetIsValidFast("IdHebesatz"))
                {
                    sb.Append(works ? ", " : "");
                    sb.Append(@"@IdHebesatz AS [IdHebesatz]");
                    works = true;
                }

                if (poco.GetIsValidFast("flGemeinde"))
                {
                    sb.Append(works ? ", " : "");
                    sb.Append(@"@flGemeinde AS [flGemeinde]");
                    works = true;
                }

                if (poco.GetIsValidFast("ddJahr"))
                {
                    sb.Append(works ? ", " : "");
                    sb.Append(@"@ddJahr AS [ddJahr]");
                    works = true;
                }

                if (poco.GetIsValidFast("RowVersion"))
                {
                    sb.Append(works ? ", " : "");
                    sb.Append(@"@RowVersion AS [RowVersion]");
                    works = true;
                }

                if (poco.GetIsValidFast("ddSatz"))
                {
                    sb.Append(works ? ", " : "");
                    sb.Append(@"@ddSatz AS [ddSatz]");
                    works = true;
                }

                sb.Append(@") [source] ");
                sb.Append(@" ON [dbo].[tGemeinde_Hebesatz].[IdHebesatz] = [source].[IdHebesatz]");
                // Optimistic concurrency: the row is updated only when its stored RowVersion is
                // not newer than the poco's. Example: stored version ends in 05 and the poco
                // carries 03. The row matches, but the condition fails, and WHEN NOT MATCHED does
                // not apply to a matched row. Nothing is written, @tmpTab stays empty, and the
                // caller gets no row back.
                sb.Append(@" WHEN MATCHED AND [dbo].[tGemeinde_Hebesatz].[RowVersion] <= source.[RowVersion]");
                sb.Append(@" THEN UPDATE SET ");
                
                // The SET list leaves out IdHebesatz, which is the match key, and RowVersion,
                // which is only compared and never written by this statement.
                works = false;
                if (poco.GetIsValidFast("flGemeinde"))
                {
                    sb.Append(works ? ", " : "");
                    sb.Append(@"[flGemeinde] = source.[flGemeinde]");
                    works = true;
                }

                if (poco.GetIsValidFast("ddJahr"))
                {
                    sb.Append(works ? ", " : "");
                    sb.Append(@"[ddJahr] = source.[ddJahr]");
                    works = true;
                }

                if (poco.GetIsValidFast("ddSatz"))
                {
                    sb.Append(works ? ", " : "");
                    sb.Append(@"[ddSatz] = source.[ddSatz]");
                    works = true;
                }

                // The INSERT column list and the VALUES list below use the same valid checks in
                // the same order, so each column lines up with its placeholder.
                sb.Append(@" WHEN NOT MATCHED THEN INSERT(");
                works = false;
                if (poco.GetIsValidFast("IdHebesatz"))
                {
                    sb.Append(works ? ", " : "");
                    sb.Append(@"[IdHebesatz]");
                    works = true;
                }

                if (poco.GetIsValidFast("flGemeinde"))
                {
                    sb.Append(works ? ", " : "");
                    sb.Append(@"[flGemeinde]");
                    works = true;
                }

                if (poco.GetIsValidFast("ddJahr"))
                {
                    sb.Append(works ? ", " : "");
                    sb.Append(@"[ddJahr]");
                    works = true;
                }

                if (poco.GetIsValidFast("ddSatz"))
                {
                    sb.Append(works ? ", " : "");
                    sb.Append(@"[ddSatz]");
                    works = true;
                }

                sb.Append(@") VALUES (");
                works = false;
                if (poco.GetIsValidFast("IdHebesatz"))
                {
                    sb.Append(works ? ", " : "");
                    sb.Append(@"@IdHebesatz");
                    works = true;
                }

                if (poco.GetIsValidFast("flGemeinde"))
                {
                    sb.Append(works ? ", " : "");
                    sb.Append(@"@flGemeinde");
                    works = true;
                }

                if (poco.GetIsValidFast("ddJahr"))
                {
                    sb.Append(works ? ", " : "");
                    sb.Append(@"@ddJahr");
                    works = true;
                }

                if (poco.GetIsValidFast("ddSatz"))
                {
                    sb.Append(works ? ", " : "");
                    sb.Append(@"@ddSatz");
                    works = true;
                }

                // OUTPUT takes the Inserted value of each column, falls back to the Deleted value,
                // and writes them into @tmpTab. The row sent back therefore carries the RowVersion
                // the table holds after the write.
                sb.Append(@") OUTPUT ");
                sb.Append(@"COALESCE(Inserted.[IdHebesatz], Deleted.[IdHebesatz]) AS [IdHebesatz]");
                sb.Append(@",COALESCE(Inserted.[flGemeinde], Deleted.[flGemeinde]) AS [flGemeinde]");
                sb.Append(@",COALESCE(Inserted.[ddJahr], Deleted.[ddJahr]) AS [ddJahr]");
                sb.Append(@",COALESCE(Inserted.[RowVersion], Deleted.[RowVersion]) AS [RowVersion]");
                sb.Append(@",COALESCE(Inserted.[ddSatz], Deleted.[ddSatz]) AS [ddSatz]");
                sb.Append(@" INTO @tmpTab; ");
                sb.Append(@"SELECT * FROM @tmpTab; ");
            }
            else
            {
                // The fallback first attempts an UPDATE with the same RowVersion guard as the
                // MERGE, writing its OUTPUT rows into @tmpTab.
                sb.Append(@" UPDATE [dbo].[tGemeinde_Hebesatz] SET ");
                
                works = false;
                if (poco.GetIsValidFast("flGemeinde"))
                {
                    sb.Append(works ? ", " : "");
                    sb.Append(@"[dbo].[tGemeinde_Hebesatz].[flGemeinde] = @flGemeinde");
                    works = true;
                }

                if (poco.GetIsValidFast("ddJahr"))
                {
                    sb.Append(works ? ", " : "");
                    sb.Append(@"[dbo].[tGemeinde_Hebesatz].[ddJahr] = @ddJahr");
                    works = true;
                }

                if (poco.GetIsValidFast("ddSatz"))
                {
                    sb.Append(works ? ", " : "");
                    sb.Append(@"[dbo].[tGemeinde_Hebesatz].[ddSatz] = @ddSatz");
                    works = true;
                }

                sb.Append(@" OUTPUT ");
                sb.Append(@"Inserted.[IdHebesatz] AS [IdHebesatz]");
                sb.Append(@",Inserted.[flGemeinde] AS [flGemeinde]");
                sb.Append(@",Inserted.[ddJahr] AS [ddJahr]");
                sb.Append(@",Inserted.[RowVersion] AS [RowVersion]");
                sb.Append(@",Inserted.[ddSatz] AS [ddSatz]");
                sb.Append(@" INTO @tmpTab ");
                sb.Append(@" WHERE [dbo].[tGemeinde_Hebesatz].[IdHebesatz] = @IdHebesatz");
                sb.Append(@" AND [dbo].[tGemeinde_Hebesatz].[RowVersion] <= @RowVersion");

                sb.Append(@"; ");
                // The INSERT runs only when the UPDATE produced no rows and no row with this
                // IdHebesatz exists. Example: an existing row with a newer RowVersion is skipped
                // by the UPDATE, and the existence count is 1, so the IF is false. Nothing is
                // inserted and the final SELECT returns no rows.
                sb.Append(@" IF 0 = (SELECT COUNT_BIG(*) FROM @tmpTab) ");
                sb.Append(@" AND 0 = (SELECT COUNT_BIG(*) FROM [dbo].[tGemeinde_Hebesatz] ");
                sb.Append(@" WHERE [dbo].[tGemeinde_Hebesatz].[IdHebesatz] = @IdHebesatz");
                sb.Append(@")");

                sb.Append(@"INSERT INTO [dbo].[tGemeinde_Hebesatz](");
                works = false;
                
                if (poco.GetIsValidFast("IdHebesatz"))
                {
                    sb.Append(works ? ", " : "");
                    sb.Append(@"[dbo].[tGemeinde_Hebesatz].[IdHebesatz]");
                    works = true;
                }

                if (poco.GetIsValidFast("flGemeinde"))
                {
                    sb.Append(works ? ", " : "");
                    sb.Append(@"[dbo].[tGemeinde_Hebesatz].[flGemeinde]");
                    works = true;
                }

                if (poco.GetIsValidFast("ddJahr"))
                {
                    sb.Append(works ? ", " : "");
                    sb.Append(@"[dbo].[tGemeinde_Hebesatz].[ddJahr]");
                    works = true;
                }

                if (poco.GetIsValidFast("ddSatz"))
                {
                    sb.Append(works ? ", " : "");
                    sb.Append(@"[dbo].[tGemeinde_Hebesatz].[ddSatz]");
                    works = true;
                }

                // In an INSERT statement the OUTPUT clause sits between the column list and
                // VALUES. Its rows go into the same @tmpTab the UPDATE used.
                sb.Append(@") OUTPUT ");
                sb.Append(@"Inserted.[IdHebesatz] AS [IdHebesatz]");
                sb.Append(@",Inserted.[flGemeinde] AS [flGemeinde]");
                sb.Append(@",Inserted.[ddJahr] AS [ddJahr]");
                sb.Append(@",Inserted.[RowVersion] AS [RowVersion]");
                sb.Append(@",Inserted.[ddSatz] AS [ddSatz]");
                sb.Append(@" INTO @tmpTab ");
                sb.Append(@"VALUES (");
                works = false;
                if (poco.GetIsValidFast("IdHebesatz"))
                {
                    sb.Append(works ? ", " : "");
                    sb.Append(@"@IdHebesatz");
                    works = true;
                }

                if (poco.GetIsValidFast("flGemeinde"))
                {
                    sb.Append(works ? ", " : "");
                    sb.Append(@"@flGemeinde");
                    works = true;
                }

                if (poco.GetIsValidFast("ddJahr"))
                {
                    sb.Append(works ? ", " : "");
                    sb.Append(@"@ddJahr");
                    works = true;
                }

                if (poco.GetIsValidFast("ddSatz"))
                {
                    sb.Append(works ? ", " : "");
                    sb.Append(@"@ddSatz");
                    works = true;
                }

                sb.Append(@"); ");

                sb.Append(@"SELECT * FROM @tmpTab;");
            }

            // Parameters are created under the same valid checks as the placeholders, without
            // values. The caller assigns values by name after Prepare.
            var parameters =
                new List<DbParameter>();
            if (poco.GetIsValidFast("IdHebesatz"))
            {
                parameters.Add(connection.CreateParameter("@IdHebesatz", DbType.Int32, 4, 10, 0));
            }
            if (poco.GetIsValidFast("flGemeinde"))
            {
                parameters.Add(connection.CreateParameter("@flGemeinde", DbType.Int32, 4, 10, 0));
            }
            if (poco.GetIsValidFast("ddJahr"))
            {
                parameters.Add(connection.CreateParameter("@ddJahr", DbType.DateTime, 8, 23, 3));
            }
            if (poco.GetIsValidFast("RowVersion"))
            {
                parameters.Add(connection.CreateParameter("@RowVersion", DbType.Binary, 8, 0, 0));
            }
            if (poco.GetIsValidFast("ddSatz"))
            {
                parameters.Add(connection.CreateParameter("@ddSatz", DbType.Double, 8, 53, 0));
            }

            // The command is returned unprepared, and the caller owns it and must dispose it.
            return connection.CreateCommand(sb.ToString(), CommandType.Text, parameters.ToArray());
        }

        /// <summary>
        /// Fügt ein oder mehrere Objekte von <see cref="GemeindeHebesatzPoco"/> in die Datenbank ein bzw.
        /// updated diese Einträge.
        /// </summary>
        /// <param name="poco">Das Datenobjekt</param>
        /// <returns>Das geänderte/hinzugefügte Objekt</returns>
        public GemeindeHebesatzPoco InsertOrUpdateGemeindeHebesatz(GemeindeHebesatzPoco poco)
        {
            // With a single poco, FirstOrDefault returns the row read back from @tmpTab, or null
            // when nothing came back, as when the RowVersion guard holds back the write. Stopping
            // after the first element also runs the iterator's finally block, which disposes its
            // command.
            return
                InsertOrUpdatePreparedGemeindeHebesatz(poco.AsEnumerable()).
                    FirstOrDefault();
        }

        /// <summary>
        /// Fügt ein oder mehrere Objekte von <see cref="GemeindeHebesatzPoco"/> in die Datenbank ein bzw.
        /// updated diese Einträge.
        /// </summary>
        /// <param name="poco">Das Datenobjekt</param>
        /// <returns>Das geänderte/hinzugefügte Objekt</returns>
        public GemeindeHebesatzPoco InsertOrUpdateGemeindeHebesatz(IDatabaseConnection connection, GemeindeHebesatzPoco poco)
        {
            // The iterator does nothing until FirstOrDefault enumerates it, so the write happens
            // inside this call on the caller's connection.
            return InsertOrUpdatePreparedGemeindeHebesatz(connection, poco.AsEnumerable()).
                    FirstOrDefault();
        }

        /// <summary>
        /// Fügt ein oder mehrere Objekte von <see cref="GemeindeHebesatzPoco"/> in die Datenbank ein bzw.
        /// aktualisiert die vorhandenen
        /// </summary>
        /// <param name="pocos">Die Datenobjekte</param>
        /// <returns>Eingefügten/geänderten Datenobjekt</returns>
        public IEnumerable<GemeindeHebesatzPoco> InsertOrUpdatePreparedGemeindeHebesatz(
            IEnumerable<GemeindeHebesatzPoco> pocos)
        {
            // ToList runs the whole lazy iterator before the using block disposes the connection.
            // Returning the iterator itself would run every write after the connection is gone.
            using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
            {
                return InsertOrUpdatePreparedGemeindeHebesatz(connection, pocos).ToList();
            }
        }

        /// <summary>
        /// Fügt ein oder mehrere Objekte von <see cref="GemeindeHebesatzPoco"/> in die Datenbank ein bzw.
        /// aktualisiert die vorhandenen
        /// </summary>
        /// <param name="pocos">Die Datenobjekte</param>
        /// <returns>Eingefügten/geänderten Datenobjekt</returns>
        public IEnumerable<GemeindeHebesatzPoco> InsertOrUpdatePreparedGemeindeHebesatz(
            IDatabaseConnection connection, IEnumerable<GemeindeHebesatzPoco> pocos)
        {
            // This is an iterator, so no SQL runs until the result is enumerated. The command is
            // kept outside the loop so the finally block disposes the last one, including when
            // enumeration stops early or a write throws.
            IDatabaseCommand? preparedCommand = null;
            try
            {
                foreach (var poco in pocos)
                {
                    // The command is built from each poco's own valid fields, so no row reuses
                    // another row's values.
                    if (preparedCommand is not null)
                    {
                        preparedCommand.Dispose();
                    }
                    preparedCommand = CreateInsertOrUpdateCommand(connection, poco);
                    // Prepare is called before any values are set. Values are then assigned by
                    // parameter name, under the same valid checks that decided which parameters
                    // exist.
                    preparedCommand.Prepare();

                    if (poco.GetIsValidFast("IdHebesatz"))
                    {
                        preparedCommand["@IdHebesatz"] = poco.IdHebesatz;
                    }
                    if (poco.GetIsValidFast("flGemeinde"))
                    {
                        preparedCommand["@flGemeinde"] = poco.flGemeinde;
                    }
                    if (poco.GetIsValidFast("ddJahr"))
                    {
                        preparedCommand["@ddJahr"] = poco.ddJahr;
                    }

                    if (poco.GetIsValidFast("RowVersion"))
                    {
                        preparedCommand["@RowVersion"] = poco.RowVersion;
                    }

                    if (poco.GetIsValidFast("ddSatz"))
                    {
                        preparedCommand["@ddSatz"] = poco.ddSatz;
                    }

                    // Each batch returns the @tmpTab rows for this poco. They are collected into a
                    // list before being yielded, so the reader is fully read before control goes
                    // back to the caller.
                    using (var dbDataReader = connection.ExecuteReader(preparedCommand))
                    {
                        foreach (GemeindeHebesatzPoco retPoco in
                            GetAll(dbDataReader, IstGemeinde_Hebesatz, CreateNewtGemeinde_HebesatzPoco).ToList())
                        {
                            yield return retPoco;
                        }
                    }
                }
            }
            finally
            {
                preparedCommand?.Dispose();
            }
        }

        #endregion

        #region DeletePreparedGemeindeHebesatz

        /// <summary>
        /// Löscht ein oder mehrere Objekte der Tabelle <see cref="GemeindeHebesatzPoco"/> aus der Datenbank
        /// </summary>
        /// <param name="pocos">Die Datenobjekte</param>
        public void DeletePreparedGemeindeHebesatz(IEnumerable<GemeindeHebesatzPoco> pocos)
        {
            using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
            {
                DeletePreparedGemeindeHebesatz(connection, pocos);
            }
        }

        /// <summary>
        /// Löscht ein oder mehrere Objekte der Tabelle <see cref="GemeindeHebesatzPoco"/> aus der Datenbank
        /// </summary>
        /// <param name="pocos">Die Datenobjekte</param>
        public void DeletePreparedGemeindeHebesatz(IDatabaseConnection connection, IEnumerable<GemeindeHebesatzPoco> pocos)
        {
            // Rows are deleted by IdHebesatz alone. RowVersion is not compared, so a row is
            // removed even if it changed after the poco was read.
            var commandText =
                @"DELETE FROM [dbo].[tGemeinde_Hebesatz]  
                           WHERE [dbo].[tGemeinde_Hebesatz].[IdHebesatz] = @IdHebesatz
                            ";
            // One command is created and prepared for all pocos, and only the @IdHebesatz value
            // changes between executions.
            using (var preparedCommand = connection.CreateCommand(commandText, CommandType.Text,
                       connection.CreateParameter("@IdHebesatz", DbType.Int32, 4, 10, 0)))
            {
                preparedCommand.Prepare();
                // For each poco, the lambda sets the key and runs the DELETE on the same
                // connection. No rows are returned or counted.
                pocos.AllExecute(p =>
                {
                    preparedCommand["@IdHebesatz"] = p.IdHebesatz;

                    connection.ExecuteNonQuery(preparedCommand);
                });
            }
        }

        #endregion

        #region GetLookupIdGemeindeHebesatz

        /// <summary>
        /// Holt einen Schlüssel der Tabelle <see cref="GemeindeHebesatzPoco"/> aus der Datenbank
        /// </summary>
        /// <param name="startTransaction">Ist dieser Wert true, wird der Schlüssel auf Server angefordert</param>
        /// <returns>Null, wenn der Schlüssel serverseitig angefordert wurde, ansonsten ein gültiger Schlüssel.</returns>
        public int? GetLookupIdGemeindeHebesatz(bool startTransaction)
        {
            // A new connection is opened just for this lookup and disposed when the call returns.
            using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
            {
                return GetLookupIdGemeindeHebesatz(connection, startTransaction);
            }
        }

        /// <summary>
        /// Holt einen Schlüssel der Tabelle <see cref="GemeindeHebesatzPoco"/> aus der Datenbank
        /// </summary>
        /// <param name="startTransaction">Ist dieser Wert true, wird der Schlüssel auf Server angefordert</param>
        /// <returns>Null, wenn der Schlüssel serverseitig angefordert wurde, ansonsten ein gültiger Schlüssel.</returns>
        public int? GetLookupIdGemeindeHebesatz(IDatabaseConnection connection, bool startTransaction)
        {
            // Passes the fixed table name "tGemeinde_Hebesatz" and startTransaction on to
            // GetLookupId, which produces the returned value.
            return GetLookupId(connection, "tGemeinde_Hebesatz", startTransaction);
        }

        #endregion

        #region tGemeinde_Typ overrides

        /// <summary>
        /// Virtual hook for join text after the tGemeinde_Typ table name. The base returns no join,
        /// and a derived class can override it to add one.
        /// </summary>
        protected virtual string tGemeinde_TypJoin
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// Virtual ordering hook that returns the requested ordering unchanged. A derived class can
        /// override it to replace or extend the ordering.
        /// </summary>
        protected virtual string GettGemeinde_TypOrderBy(string orderBy)
        {
            return orderBy;
        }

        /// <summary>
        /// Maps the current reader row to a new poco, reading IDTyp, dcBezeichnung and RowVersion
        /// by column name. The reader must contain all three columns.
        /// </summary>
        protected GemeindeTypPoco CreateNewtGemeinde_TypPoco(DbDataReader dbDataReader)
        {
            var rPoco = new GemeindeTypPoco();

            rPoco.IDTyp = dbDataReader.GetInt32("IDTyp");
            rPoco.dcBezeichnung = dbDataReader.GetString("dcBezeichnung");
            rPoco.RowVersion = dbDataReader.GetBinary("RowVersion");

            return rPoco;
        }

        /// <summary>
        /// Reads only the columns the template marks valid, matching a select list built by
        /// GettGemeinde_TypDefaulSqlColumsFromTemplate with the same template. A null template, or
        /// one with no ValidProperties, falls back to the full mapping.
        /// </summary>
        protected GemeindeTypPoco CreateNewtGemeinde_TypPocoByTemplate(DbDataReader dbDataReader,
            GemeindeTypPoco template)
        {
            if (template is not null && template.ValidProperties is not null)
            {
                var rPoco = new GemeindeTypPoco();
                if (template.GetIsValidFast("IDTyp"))
                {
                    rPoco.IDTyp = dbDataReader.GetInt32("IDTyp");
                }
                if (template.GetIsValidFast("dcBezeichnung"))
                {
                    rPoco.dcBezeichnung = dbDataReader.GetString("dcBezeichnung");
                }
                if (template.GetIsValidFast("RowVersion"))
                {
                    rPoco.RowVersion = dbDataReader.GetBinary("RowVersion");
                }

                return rPoco;
            }

            return CreateNewtGemeinde_TypPoco(dbDataReader);
        }

        /// <summary>
        /// Builds a select list of the columns the template marks valid, each prefixed with
        /// tGemeinde_TypTableName. Example: with IDTyp and RowVersion valid the builder holds
        /// "T.[IDTyp],T.[RowVersion],", where T stands for the table name. The trailing comma is
        /// then removed. Without a usable template the default column list is returned.
        /// </summary>
        protected static string GettGemeinde_TypDefaulSqlColumsFromTemplate(GemeindeTypPoco template)
        {
            if (template is not null && template.ValidProperties is not null)
            {
                var sb = new StringBuilder();
                var tableName = tGemeinde_TypTableName;
                if (template.GetIsValidFast("IDTyp"))
                {
                    sb.AppendFormat("{0}.[{1}],", tableName, "IDTyp");
                }
                if (template.GetIsValidFast("dcBezeichnung"))
                {
                    sb.AppendFormat("{0}.[{1}],", tableName, "dcBezeichnung");
                }
                if (template.GetIsValidFast("RowVersion"))
                {
                    sb.AppendFormat("{0}.[{1}],", tableName, "RowVersion");
                }

                // Each AppendFormat leaves a trailing comma, and only the last one is removed. A
                // template with no valid column yields a list with no columns.
                var columns = sb.ToString().Trim();
                if (columns.Length > 0 && columns.EndsWith(",")) columns = columns.Remove(columns.Length - 1);
                return columns;
            }

            return tGemeinde_TypDefaulSqlColums;
        }

        /// <summary>
        /// Returns true only when the reader has at least three columns and the first three are
        /// named IDTyp, dcBezeichnung and RowVersion in that order. The FieldCount test comes
        /// first, so a two-column reader returns false before GetName(2) is called. Columns after
        /// the third do not affect the result.
        /// </summary>
        protected static bool IstGemeinde_Typ(DbDataReader dbDataReader)
        {
            return 2 < dbDataReader.FieldCount && dbDataReader.GetName(0) == "IDTyp" &&
                   dbDataReader.GetName(1) == "dcBezeichnung" &&
                   dbDataReader.GetName(2) == "RowVersion";
        }

        #endregion

        #region tGemeinde_Typ Watcher

        /// <summary>
        /// Erstellt einen Server-Watcher <see cref="GemeindeTypPoco"/>
        /// </summary>
        /// <returns></returns>
        public WatcherBase<GemeindeTypPoco> CreateGemeindeTypWatcher()
        {
            // The watcher receives the service locator and the full-row factory, so each row it
            // reads becomes a complete GemeindeTypPoco.
            var tmpWatcher = new GemeindeTypWatcher(ServiceLocator, CreateNewtGemeinde_TypPoco);
            return tmpWatcher;
        }

        #endregion

        #region tGemeinde_Typ Datenbankspetzifisches

        /// <summary>
        /// Gibt die Metainformatione der Tabelle <see cref="GemeindeTypPoco"/> zurück.
        /// </summary>
        public IDatabaseTableColumnInformation GettGemeinde_TypDatabaseTableColumnInformation
        {
            get
            {
                // The metadata is built on first access and cached in the field, and every later
                // call returns the same instance.
                if (_tGemeinde_TypDatabaseTableColumnInformation is null)
                {
                    _tGemeinde_TypDatabaseTableColumnInformation = new DatabaseTableColumnInformation();
                    _tGemeinde_TypDatabaseTableColumnInformation.TableName = tGemeinde_TypTableName;

                    _tGemeinde_TypDatabaseTableColumnInformation.Columns.Add("IDTyp",
                        new DatabaseColumnInformation()
                        {
                            ColumnName = "[IDTyp]",
                            DataType = System.Data.DbType.Int32,
                            IsNullable = false,
                            SqlDataType = SqlDbType.Int
                        });
                    _tGemeinde_TypDatabaseTableColumnInformation.Columns.Add("dcBezeichnung",
                        new DatabaseColumnInformation()
                        {
                            ColumnName = "[dcBezeichnung]",
                            DataType = System.Data.DbType.String,
                            IsNullable = false,
                            SqlDataType = SqlDbType.NVarChar
                        });
                    // RowVersion is described as SqlDbType.Timestamp and carried as DbType.Binary,
                    // the type CreateNewtGemeinde_TypPoco reads it with.
                    _tGemeinde_TypDatabaseTableColumnInformation.Columns.Add("RowVersion",
                        new DatabaseColumnInformation()
                        {
                            ColumnName = "[RowVersion]",
                            DataType = System.Data.DbType.Binary,
                            IsNullable = false,
                            SqlDataType = SqlDbType.Timestamp
                        });
                }

                return _tGemeinde_TypDatabaseTableColumnInformation;
            }
        }

        #endregion

        #region tGemeinde_Typ SecurityRoutines
        /// <summary>
        /// Returns string.Empty, so appending it to a tGemeinde_Typ query adds no permission
        /// condition.
        /// </summary>
        private string GeneratePermissionSqltGemeinde_Typ()
        {
            return string.Empty;
        }

        #endregion

    }
}
