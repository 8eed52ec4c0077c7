/*
 * Writes rows of the LAP_Zeit table, keyed by Pl_Id and Zt_Id, and supplies the row mapping,
 * column lists, column metadata and filter conditions used to read Kind_Zeit. An upsert passes
 * from the public InsertOrUpdate methods into the connection-taking iterator. That iterator builds
 * one command per poco from the poco's valid fields, sets the matching parameter values, executes
 * the command and reads the stored row back through GetAll. The overloads without a connection
 * open one from DatabaseConnectionsManager and dispose it, so their work must finish inside that
 * scope. Deletes instead prepare one fixed command and reuse it across the pocos, and the
 * Kind_Zeit members share the cached column metadata that the filter condition builder reads.
 */
namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Data;
    using System.Data.Common;

    using Daltetec.Framework.Shared.Core.System;
    using Daltetec.Framework.Shared.Core.BasicServices;
    using Daltetec.Framework.Shared.Core.BusinessEntities;
    using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;

    using Daltetec.Pelriro.Shared.Core.Allgemein;

    public abstract partial class PelriroAllgemeinDataLayerBase
    {
        /// <summary>
        /// Erstellt einen SQL-Command vom Typ LAPZeitPoco der einer vorhandenen Datenbankverbindung zugeordnet wird.
        /// </summary>
        /// <param name="connection">Verwendete Datenbankverbindung des SQL-Command.</param>
        /// <param name="poco">LAPZeitPoco.</param>
        /// <returns>Das erzeugte SQL-Command-Objekt für eine Einfügeoperation.</returns>
        private static IDatabaseCommand CreateInsertOrUpdateCommand(IDatabaseConnection connection, LAPZeitPoco poco)
        {
            // Builds one statement batch whose column lists hold only the fields the poco reports
            // as valid, so a field left invalid is neither written nor overwritten. Every batch
            // declares @tmpTab, routes the OUTPUT of whichever write ran into it and ends by
            // selecting from it, so the caller reads the stored row in the same six-column shape
            // on both paths. Parameters are declared here but get no values; the caller sets them
            // after Prepare.
            StringBuilder sqlbuilder = new StringBuilder();
            // first tells whether the current list already has an entry, so the next entry gets a
            // leading comma, and it is reset to false before each new list. Example: with only
            // Pl_Id and LapZt_Beruf valid, the source select becomes "@Pl_Id AS [Pl_Id],
            // @LapZt_Beruf AS [LapZt_Beruf]".
            bool first = false;
			
			// The table variable always holds all six columns, whichever fields are valid, because
			// each OUTPUT clause below lists all six.
			sqlbuilder.Append("DECLARE @tmpTab table(");
			sqlbuilder.Append("[Pl_Id] int");
			sqlbuilder.Append(",[Zt_Id] int");
			sqlbuilder.Append(",[LapZt_Religion] int");
			sqlbuilder.Append(",[LapZt_Religion_Eintritt] datetime");
			sqlbuilder.Append(",[LapZt_Religion_Austritt] datetime");
			sqlbuilder.Append(",[LapZt_Beruf] nvarchar(50)");
			sqlbuilder.Append("); ");
            // A database version whose Major is 10 or higher gets a single MERGE, and lower
            // versions take the UPDATE-then-INSERT path in the else branch; both paths leave the
            // written row in @tmpTab.
            if (connection.GetDatabaseVersion().Major >= 10)
            {
			    sqlbuilder.Append("MERGE [dbo].[LAP_Zeit] ");
			    // The source row is built from parameters, one column per valid field. The ON
			    // clause reads [source].[Pl_Id] and [source].[Zt_Id], so both key fields need to
			    // be valid on the poco for the statement to be accepted.
			    sqlbuilder.Append("USING (SELECT ");
			    if (poco.GetIsValidFast("Pl_Id"))
			    {
			        sqlbuilder.Append(first ? ", " : "");
			        sqlbuilder.Append("@Pl_Id AS [Pl_Id]");
				    first = true;
			    }
			    if (poco.GetIsValidFast("Zt_Id"))
			    {
			        sqlbuilder.Append(first ? ", " : "");
			        sqlbuilder.Append("@Zt_Id AS [Zt_Id]");
				    first = true;
			    }
			    if (poco.GetIsValidFast("LapZt_Religion"))
			    {
			        sqlbuilder.Append(first ? ", " : "");
			        sqlbuilder.Append("@LapZt_Religion AS [LapZt_Religion]");
				    first = true;
			    }
			    if (poco.GetIsValidFast("LapZt_Religion_Eintritt"))
			    {
			        sqlbuilder.Append(first ? ", " : "");
			        sqlbuilder.Append("@LapZt_Religion_Eintritt AS [LapZt_Religion_Eintritt]");
				    first = true;
			    }
			    if (poco.GetIsValidFast("LapZt_Religion_Austritt"))
			    {
			        sqlbuilder.Append(first ? ", " : "");
			        sqlbuilder.Append("@LapZt_Religion_Austritt AS [LapZt_Religion_Austritt]");
				    first = true;
			    }
			    if (poco.GetIsValidFast("LapZt_Beruf"))
			    {
			        sqlbuilder.Append(first ? ", " : "");
			        sqlbuilder.Append("@LapZt_Beruf AS [LapZt_Beruf]");
				    first = true;
			    }
			    sqlbuilder.Append(") [source] ");
			    sqlbuilder.Append(" ON [dbo].[LAP_Zeit].[Pl_Id] = [source].[Pl_Id]");
			    sqlbuilder.Append(" AND [dbo].[LAP_Zeit].[Zt_Id] = [source].[Zt_Id]");
			    // On a match only the four non-key columns can change, each only when valid; the
			    // keys stay as they are because they decide the match.
			    sqlbuilder.Append(" WHEN MATCHED");
			    sqlbuilder.Append(" THEN UPDATE SET ");
			    first = false;
			    if (poco.GetIsValidFast("LapZt_Religion"))
			    {
				    sqlbuilder.Append(first ? ", " : "");
				    sqlbuilder.Append("[LapZt_Religion] = source.[LapZt_Religion]");
				    first = true;
			    }
			    if (poco.GetIsValidFast("LapZt_Religion_Eintritt"))
			    {
				    sqlbuilder.Append(first ? ", " : "");
				    sqlbuilder.Append("[LapZt_Religion_Eintritt] = source.[LapZt_Religion_Eintritt]");
				    first = true;
			    }
			    if (poco.GetIsValidFast("LapZt_Religion_Austritt"))
			    {
				    sqlbuilder.Append(first ? ", " : "");
				    sqlbuilder.Append("[LapZt_Religion_Austritt] = source.[LapZt_Religion_Austritt]");
				    first = true;
			    }
			    if (poco.GetIsValidFast("LapZt_Beruf"))
			    {
				    sqlbuilder.Append(first ? ", " : "");
				    sqlbuilder.Append("[LapZt_Beruf] = source.[LapZt_Beruf]");
				    first = true;
			    }
			    // Without a match a new row is inserted from the valid fields only, and the
			    // columns left out get whatever the table supplies by default.
			    sqlbuilder.Append(" WHEN NOT MATCHED THEN INSERT(");
			    first = false;
			    if (poco.GetIsValidFast("Pl_Id"))
			    {
				    sqlbuilder.Append(first ? ", " : "");
				    sqlbuilder.Append("[Pl_Id]");
				    first = true;
			    }
			    if (poco.GetIsValidFast("Zt_Id"))
			    {
				    sqlbuilder.Append(first ? ", " : "");
				    sqlbuilder.Append("[Zt_Id]");
				    first = true;
			    }
			    if (poco.GetIsValidFast("LapZt_Religion"))
			    {
				    sqlbuilder.Append(first ? ", " : "");
				    sqlbuilder.Append("[LapZt_Religion]");
				    first = true;
			    }
			    if (poco.GetIsValidFast("LapZt_Religion_Eintritt"))
			    {
				    sqlbuilder.Append(first ? ", " : "");
				    sqlbuilder.Append("[LapZt_Religion_Eintritt]");
				    first = true;
			    }
			    if (poco.GetIsValidFast("LapZt_Religion_Austritt"))
			    {
				    sqlbuilder.Append(first ? ", " : "");
				    sqlbuilder.Append("[LapZt_Religion_Austritt]");
				    first = true;
			    }
			    if (poco.GetIsValidFast("LapZt_Beruf"))
			    {
				    sqlbuilder.Append(first ? ", " : "");
				    sqlbuilder.Append("[LapZt_Beruf]");
				    first = true;
			    }
			    // The VALUES list repeats the column list's checks in the same order, so each
			    // parameter lines up with its column.
			    sqlbuilder.Append(") VALUES (");
			    first = false;
			    if (poco.GetIsValidFast("Pl_Id"))
			    {
				    sqlbuilder.Append(first ? ", " : "");
				    sqlbuilder.Append("@Pl_Id");
				    first = true;
			    }
			    if (poco.GetIsValidFast("Zt_Id"))
			    {
				    sqlbuilder.Append(first ? ", " : "");
				    sqlbuilder.Append("@Zt_Id");
				    first = true;
			    }
			    if (poco.GetIsValidFast("LapZt_Religion"))
			    {
				    sqlbuilder.Append(first ? ", " : "");
				    sqlbuilder.Append("@LapZt_Religion");
				    first = true;
			    }
			    if (poco.GetIsValidFast("LapZt_Religion_Eintritt"))
			    {
				    sqlbuilder.Append(first ? ", " : "");
				    sqlbuilder.Append("@LapZt_Religion_Eintritt");
				    first = true;
			    }
			    if (poco.GetIsValidFast("LapZt_Religion_Austritt"))
			    {
				    sqlbuilder.Append(first ? ", " : "");
				    sqlbuilder.Append("@LapZt_Religion_Austritt");
				    first = true;
			    }
			    if (poco.GetIsValidFast("LapZt_Beruf"))
			    {
				    sqlbuilder.Append(first ? ", " : "");
				    sqlbuilder.Append("@LapZt_Beruf");
				    first = true;
			    }
			    sqlbuilder.Append(") OUTPUT ");
			    // On an update both Inserted and Deleted hold the row, and on an insert only
			    // Inserted does. COALESCE takes the Inserted value of each column; nullable columns
			    // are read from Inserted alone, so a column updated to NULL reports NULL.
			    sqlbuilder.Append("COALESCE(Inserted.[Pl_Id], Deleted.[Pl_Id]) AS [Pl_Id]");
			    sqlbuilder.Append(",COALESCE(Inserted.[Zt_Id], Deleted.[Zt_Id]) AS [Zt_Id]");
			    sqlbuilder.Append(",Inserted.[LapZt_Religion] AS [LapZt_Religion]");
			    sqlbuilder.Append(",Inserted.[LapZt_Religion_Eintritt] AS [LapZt_Religion_Eintritt]");
			    sqlbuilder.Append(",Inserted.[LapZt_Religion_Austritt] AS [LapZt_Religion_Austritt]");
			    sqlbuilder.Append(",Inserted.[LapZt_Beruf] AS [LapZt_Beruf]");
			    // OUTPUT INTO fills @tmpTab and the trailing SELECT returns it as the batch's
			    // result set, holding the updated or the inserted row.
			    sqlbuilder.Append(" INTO @tmpTab; ");
			    sqlbuilder.Append("SELECT * FROM @tmpTab; ");
            }
            else
            {
			    // The update runs first and captures each changed row in @tmpTab through OUTPUT,
			    // so the count below can tell whether a row with these keys existed.
			    sqlbuilder.Append(" UPDATE [dbo].[LAP_Zeit] SET ");
			    first = false;
			    if (poco.GetIsValidFast("LapZt_Religion"))
			    {
				    sqlbuilder.Append(first ? ", " : "");
				    sqlbuilder.Append("[dbo].[LAP_Zeit].[LapZt_Religion] = @LapZt_Religion");
				    first = true;
			    }
			    if (poco.GetIsValidFast("LapZt_Religion_Eintritt"))
			    {
				    sqlbuilder.Append(first ? ", " : "");
				    sqlbuilder.Append("[dbo].[LAP_Zeit].[LapZt_Religion_Eintritt] = @LapZt_Religion_Eintritt");
				    first = true;
			    }
			    if (poco.GetIsValidFast("LapZt_Religion_Austritt"))
			    {
				    sqlbuilder.Append(first ? ", " : "");
				    sqlbuilder.Append("[dbo].[LAP_Zeit].[LapZt_Religion_Austritt] = @LapZt_Religion_Austritt");
				    first = true;
			    }
			    if (poco.GetIsValidFast("LapZt_Beruf"))
			    {
				    sqlbuilder.Append(first ? ", " : "");
				    sqlbuilder.Append("[dbo].[LAP_Zeit].[LapZt_Beruf] = @LapZt_Beruf");
				    first = true;
			    }
			    sqlbuilder.Append(" OUTPUT ");
			    sqlbuilder.Append("Inserted.[Pl_Id] AS [Pl_Id]");
			    sqlbuilder.Append(",Inserted.[Zt_Id] AS [Zt_Id]");
			    sqlbuilder.Append(",Inserted.[LapZt_Religion] AS [LapZt_Religion]");
			    sqlbuilder.Append(",Inserted.[LapZt_Religion_Eintritt] AS [LapZt_Religion_Eintritt]");
			    sqlbuilder.Append(",Inserted.[LapZt_Religion_Austritt] AS [LapZt_Religion_Austritt]");
			    sqlbuilder.Append(",Inserted.[LapZt_Beruf] AS [LapZt_Beruf]");
			    sqlbuilder.Append(" INTO @tmpTab ");
			    // The WHERE clause needs @Pl_Id and @Zt_Id, which are declared only when both keys
			    // are valid on the poco.
			    sqlbuilder.Append(" WHERE [dbo].[LAP_Zeit].[Pl_Id] = @Pl_Id");
			    sqlbuilder.Append(" AND [dbo].[LAP_Zeit].[Zt_Id] = @Zt_Id");
			    sqlbuilder.Append("; ");
			    // The insert runs only when the update captured no row. Example: if the row with
			    // Pl_Id 5 and Zt_Id 7 exists, the update writes it into @tmpTab, the count is 1
			    // and the insert is skipped; if it does not, the count is 0 and the insert's own
			    // OUTPUT fills @tmpTab instead.
			    sqlbuilder.Append(" IF 0 = (SELECT COUNT_BIG(*) FROM @tmpTab) ");
			    sqlbuilder.Append("INSERT INTO [dbo].[LAP_Zeit](");
			    first = false;
			    if (poco.GetIsValidFast("Pl_Id"))
			    {
				    sqlbuilder.Append(first ? ", " : "");
				    sqlbuilder.Append("[dbo].[LAP_Zeit].[Pl_Id]");
				    first = true;
			    }
			    if (poco.GetIsValidFast("Zt_Id"))
			    {
				    sqlbuilder.Append(first ? ", " : "");
				    sqlbuilder.Append("[dbo].[LAP_Zeit].[Zt_Id]");
				    first = true;
			    }
			    if (poco.GetIsValidFast("LapZt_Religion"))
			    {
				    sqlbuilder.Append(first ? ", " : "");
				    sqlbuilder.Append("[dbo].[LAP_Zeit].[LapZt_Religion]");
				    first = true;
			    }
			    if (poco.GetIsValidFast("LapZt_Religion_Eintritt"))
			    {
				    sqlbuilder.Append(first ? ", " : "");
				    sqlbuilder.Append("[dbo].[LAP_Zeit].[LapZt_Religion_Eintritt]");
				    first = true;
			    }
			    if (poco.GetIsValidFast("LapZt_Religion_Austritt"))
			    {
				    sqlbuilder.Append(first ? ", " : "");
				    sqlbuilder.Append("[dbo].[LAP_Zeit].[LapZt_Religion_Austritt]");
				    first = true;
			    }
			    if (poco.GetIsValidFast("LapZt_Beruf"))
			    {
				    sqlbuilder.Append(first ? ", " : "");
				    sqlbuilder.Append("[dbo].[LAP_Zeit].[LapZt_Beruf]");
				    first = true;
			    }
			    // The insert's OUTPUT reads only Inserted, which holds the new row, so no COALESCE
			    // with Deleted is needed here.
			    sqlbuilder.Append(") OUTPUT ");
			    sqlbuilder.Append("Inserted.[Pl_Id] AS [Pl_Id]");
			    sqlbuilder.Append(",Inserted.[Zt_Id] AS [Zt_Id]");
			    sqlbuilder.Append(",Inserted.[LapZt_Religion] AS [LapZt_Religion]");
			    sqlbuilder.Append(",Inserted.[LapZt_Religion_Eintritt] AS [LapZt_Religion_Eintritt]");
			    sqlbuilder.Append(",Inserted.[LapZt_Religion_Austritt] AS [LapZt_Religion_Austritt]");
			    sqlbuilder.Append(",Inserted.[LapZt_Beruf] AS [LapZt_Beruf]");
			    sqlbuilder.Append(" INTO @tmpTab ");
			    sqlbuilder.Append("VALUES (");
			    first = false;
			    if (poco.GetIsValidFast("Pl_Id"))
			    {
				    sqlbuilder.Append(first ? ", " : "");
				    sqlbuilder.Append("@Pl_Id");
				    first = true;
			    }
			    if (poco.GetIsValidFast("Zt_Id"))
			    {
				    sqlbuilder.Append(first ? ", " : "");
				    sqlbuilder.Append("@Zt_Id");
				    first = true;
			    }
			    if (poco.GetIsValidFast("LapZt_Religion"))
			    {
				    sqlbuilder.Append(first ? ", " : "");
				    sqlbuilder.Append("@LapZt_Religion");
				    first = true;
			    }
			    if (poco.GetIsValidFast("LapZt_Religion_Eintritt"))
			    {
				    sqlbuilder.Append(first ? ", " : "");
				    sqlbuilder.Append("@LapZt_Religion_Eintritt");
				    first = true;
			    }
			    if (poco.GetIsValidFast("LapZt_Religion_Austritt"))
			    {
				    sqlbuilder.Append(first ? ", " : "");
				    sqlbuilder.Append("@LapZt_Religion_Austritt");
				    first = true;
			    }
			    if (poco.GetIsValidFast("LapZt_Beruf"))
			    {
				    sqlbuilder.Append(first ? ", " : "");
				    sqlbuilder.Append("@LapZt_Beruf");
				    first = true;
			    }
			    sqlbuilder.Append("); ");
			    // @tmpTab now holds the rows from the update, or else from the insert, and this
			    // SELECT returns them to the reader.
			    sqlbuilder.Append("SELECT * FROM @tmpTab;");
            }

            // Parameters are created under the same validity checks as the SQL text, so each @name
            // in the text has exactly one parameter and none is left over; their values stay unset
            // here.
            var parameters = new List<DbParameter>();
            if (poco.GetIsValidFast("Pl_Id"))
            {
                parameters.Add(connection.CreateParameter("@Pl_Id", DbType.Int32, 4, 10, 0));
            }
            if (poco.GetIsValidFast("Zt_Id"))
            {
                parameters.Add(connection.CreateParameter("@Zt_Id", DbType.Int32, 4, 10, 0));
            }
            if (poco.GetIsValidFast("LapZt_Religion"))
            {
                parameters.Add(connection.CreateParameter("@LapZt_Religion", DbType.Int32, 4, 10, 0));
            }
            if (poco.GetIsValidFast("LapZt_Religion_Eintritt"))
            {
                parameters.Add(connection.CreateParameter("@LapZt_Religion_Eintritt", DbType.DateTime, 8, 23, 3));
            }
            if (poco.GetIsValidFast("LapZt_Religion_Austritt"))
            {
                parameters.Add(connection.CreateParameter("@LapZt_Religion_Austritt", DbType.DateTime, 8, 23, 3));
            }
            if (poco.GetIsValidFast("LapZt_Beruf"))
            {
                parameters.Add(connection.CreateParameter("@LapZt_Beruf", DbType.String, 50, 0, 0));
            }


            // The caller owns the returned command and disposes it.
            return connection.CreateCommand(sqlbuilder.ToString(), CommandType.Text, parameters.ToArray());
        }

        /// <summary>
        /// Einfügen oder Updaten eines LAPZeitPoco.
        /// </summary>
        /// <param name="poco">LAPZeitPoco</param>
        /// <returns>Gibt den geänderten LAPZeitPoco inkl. ID oder EncodingTime zurück.</returns>
        public LAPZeitPoco InsertOrUpdateLAPZeit(LAPZeitPoco poco)
        {
            // The list overload opens its own connection and reads every result before returning,
            // so FirstOrDefault only picks the first row read back, or null when none came back.
            var result = InsertOrUpdatePreparedLAPZeit(new List<LAPZeitPoco> { poco })
                .FirstOrDefault();
            return result;
        }

        /// <summary>
        /// Einfügen oder Updaten eines LAPZeitPoco in einer bestehenden Datenbankverbindung.
        /// </summary>
        /// <param name="connection">Datenbankverbindung.</param>
        /// <param name="poco">LAPZeitPoco</param>
        /// <returns>Gibt den geänderten LAPZeitPoco inkl. ID oder EncodingTime zurück.</returns>
        public LAPZeitPoco InsertOrUpdateLAPZeit(IDatabaseConnection connection, LAPZeitPoco poco)
        {
            // The connection overload is a lazy iterator: FirstOrDefault starts it, runs this
            // poco's command and stops after the first row. Disposing the iterator then runs its
            // finally block, which disposes the command; null comes back when the batch returned
            // no row.
            var result = InsertOrUpdatePreparedLAPZeit(connection, new List<LAPZeitPoco> { poco })
                .FirstOrDefault();
            return result;
        }


        /// <summary>
        /// Einfügen oder Updaten mehrerer LAPZeitPocos.
        /// </summary>
        /// <param name="pocos">Die einzufügenden oder zu updatenden LAPZeitPoco.</param>
        /// <returns>Gibt die geänderten LAPZeitPocos inkl. ID oder EncodingTime zurück.</returns>
        public IEnumerable<LAPZeitPoco> InsertOrUpdatePreparedLAPZeit(IEnumerable<LAPZeitPoco> pocos)
        {
            using (var connection = DatabaseConnectionsManager.CreateConnection())
            {
                // ToList must stay, because the overload called here is an iterator that does
                // nothing until enumerated; returning it lazily would run the commands after the
                // using block had already disposed the connection.
                return InsertOrUpdatePreparedLAPZeit(connection, pocos).ToList();
            }
        }

        /// <summary>
        /// Einfügen oder Updaten mehrerer LAPZeitPocos in einer bestehenden Datenbankverbindung.
        /// </summary>
        /// <param name="connection">Datenbankverbindung.</param>
        /// <param name="pocos">Die einzufügenden oder zu updatenden LAPZeitPoco.</param>
        /// <returns>Gibt die geänderten, persistierten LAPZeitPocos inkl. ID oder EncodingTime zurück.</returns>
        public IEnumerable<LAPZeitPoco> InsertOrUpdatePreparedLAPZeit(IDatabaseConnection connection, IEnumerable<LAPZeitPoco> pocos)
        {
            // The method uses yield return, so no SQL runs until the result is enumerated, and
            // only as far as it is enumerated; a caller that never enumerates the result writes
            // nothing. Only the current poco's command is held in this variable.
            IDatabaseCommand preparedCommand = null;

            try
            {
                foreach (var p in pocos)
                {
                    // The command is built from each poco's own valid fields, so no row reuses
                    // another row's values.
                    if (preparedCommand != null)
                    {
                        // The previous poco's command is disposed before a new one replaces it,
                        // since each poco can need a different statement text.
                        preparedCommand.Dispose();
                    }
                    preparedCommand = CreateInsertOrUpdateCommand(connection, p);
                    // Every new command is prepared before any parameter value is set on it.
                    preparedCommand.Prepare();

                    // Each value is set only when its parameter exists in the prepared command,
                    // which again depends on the valid set of the same poco.
                    if (p.GetIsValidFast("Pl_Id"))
                    {
                        preparedCommand["@Pl_Id"] = p.Pl_Id;
                    }
                    if (p.GetIsValidFast("Zt_Id"))
                    {
                        preparedCommand["@Zt_Id"] = p.Zt_Id;
                    }
                    if (p.GetIsValidFast("LapZt_Religion"))
                    {
                        preparedCommand["@LapZt_Religion"] = p.LapZt_Religion;
                    }
                    if (p.GetIsValidFast("LapZt_Religion_Eintritt"))
                    {
                        preparedCommand["@LapZt_Religion_Eintritt"] = p.LapZt_Religion_Eintritt;
                    }
                    if (p.GetIsValidFast("LapZt_Religion_Austritt"))
                    {
                        preparedCommand["@LapZt_Religion_Austritt"] = p.LapZt_Religion_Austritt;
                    }
                    if (p.GetIsValidFast("LapZt_Beruf"))
                    {
                        preparedCommand["@LapZt_Beruf"] = p.LapZt_Beruf;
                    }

                    using (var reader = connection.ExecuteReader(preparedCommand))
                    {
                        // ToList reads the reader to the end before any result is yielded. This
                        // way the reader is closed before the next poco runs its own command on
                        // the same connection, even if the caller pauses between items.
                        foreach (var np in GetAll(reader, IsLAP_Zeit, CreateNewLAP_ZeitPoco).ToList())
                        {
                            // The input poco p is never changed here, so the values stored in the
                            // table reach the caller only through the yielded items.
                            yield return np;
                        }
                    }
                }
            }
            finally
            {
                // The finally block also runs when an exception occurs or when the caller stops
                // enumerating early and disposes the iterator, so the last command built is always
                // released.
                if (preparedCommand != null)
                {
                    preparedCommand.Dispose();
                }
            }
        }
        /// <summary>
        /// Löscht mehrere LAPZeitPocos.
        /// </summary>
        /// <param name="pocos">Die zu löschenden LAPZeitPoco.</param>
        public void DeletePreparedLAPZeit(IEnumerable<LAPZeitPoco> pocos)
        {
            // The connection overload is not an iterator and finishes before returning, so the
            // connection can be disposed right after the call without materializing anything.
            using (var connection = DatabaseConnectionsManager.CreateConnection())
            {
                DeletePreparedLAPZeit(connection, pocos);
            }
        }

        /// <summary>
        /// Löscht mehrere LAPZeitPocos in einer bestehenden Datenbankverbindung.
        /// </summary>
        /// <param name="connection">Datenbankverbindung.</param>
        /// <param name="pocos">Die zu löschenden LAPZeitPoco.</param>
        public void DeletePreparedLAPZeit(IDatabaseConnection connection, IEnumerable<LAPZeitPoco> pocos)
        {
            // The statement only needs the two key columns, so unlike the upsert it is fixed text,
            // and one prepared command serves every poco.
            var sql = @"DELETE FROM [dbo].[LAP_Zeit]  
                           WHERE [dbo].[LAP_Zeit].[Pl_Id] = @Pl_Id
                             AND [dbo].[LAP_Zeit].[Zt_Id] = @Zt_Id
                            ";

            using (var preparedCommand = connection.CreateCommand(sql, CommandType.Text, connection.CreateParameter("@Pl_Id", DbType.Int32, 4, 10, 0), connection.CreateParameter("@Zt_Id", DbType.Int32, 4, 10, 0)))
            {
                preparedCommand.Prepare();

                // The lambda handed to AllExecute sets both keys and executes the delete. The keys
                // are read whether or not the poco marks them valid, and the affected row count is
                // not checked, so a key pair with no row deletes nothing and raises no error here.
                pocos.AllExecute(p => {
                    preparedCommand["@Pl_Id"] = p.Pl_Id;
                    preparedCommand["@Zt_Id"] = p.Zt_Id;
                    connection.ExecuteNonQuery(preparedCommand); 
                });
            }
        }

        /// <summary>
        /// Gibt die ID der Lookup-Tabelle LAP_Zeit zurueck.
        /// </summary>
        /// <returns>Die ID.</returns>
        public int? GetLookupIdLAPZeit(bool startTransaction)
        {
            // Opens a connection only for this lookup and disposes it afterward.
            using (var connection = DatabaseConnectionsManager.CreateConnection())
            {
                return GetLookupIdLAPZeit(connection, startTransaction);
            }

        }

        /// <summary>
        /// Gibt die ID der Lookup-Tabelle LAP_Zeit zurueck.
        /// </summary>
        /// <param name="connection">Datenbankverbindung.</param>
        /// <returns>Die ID.</returns>
        public int? GetLookupIdLAPZeit(IDatabaseConnection connection, bool startTransaction)
        {
            // Delegates to GetLookupId with the fixed table name "LAP_Zeit", passing
            // startTransaction through unchanged.
            return this.GetLookupId(connection, "LAP_Zeit", startTransaction);
        }
        /// <summary>
        /// Join-Klausel für Kind_Zeit, kann bei Bedarf überschrieben werden.
        /// </summary>
        protected virtual string Kind_ZeitJoin 
        { 
            get 
            { 
                // Empty by default; a subclass can override the property to return join text.
                return string.Empty; 
            } 
        }

        /// <summary>
        /// Überschreibt bei Join mit anderen Tabellen in GetKind_Zeit(DbDataReader, ...) die OrderBy-Methode.
        /// </summary>
        /// <param name="orderBy">Base OrderBy-Clause.</param>
        /// <returns>Modifizierte OrderBy-Clause.</returns>
        protected virtual string GetKind_ZeitOrderBy(string orderBy)
        {
            // Returns the clause unchanged unless a subclass overrides this method.
            return orderBy;
        }

        /// <summary>
        /// Erstellt einen neuen Poco für Kind_Zeit aus dem DataReader.
        /// </summary>
        /// <param name="dbDataReader">DataReader</param>
        /// <returns>Resultierender Poco.</returns>
        protected KindZeitPoco CreateNewKind_ZeitPoco(DbDataReader dbDataReader)
        {
            // Reads all three columns by name, so column order does not matter here, although
            // IsKind_Zeit checks order separately. Each column is read as a non-null value,
            // matching the IsNullable = false entries in the column metadata below.
            return new KindZeitPoco 
            {
                
				Pl_Id = dbDataReader.GetInt32("Pl_Id"),
				Zt_Id = dbDataReader.GetInt32("Zt_Id"),
				dbSteuerrelevant = dbDataReader.GetInt16("dbSteuerrelevant")
            };
        }

        /// <summary>
        /// Erstellt einen neuen Poco für Kind_Zeit auf Basis des Templates aus dem DataReader.
        /// </summary>
        /// <param name="dbDataReader">DataReader</param>
        /// <returns>Resultierender Poco.</returns>
        protected KindZeitPoco CreateNewKind_ZeitPocoByTemplate(DbDataReader dbDataReader, KindZeitPoco template)
        {
            // A template with valid-property information limits the read to the fields it marks
            // valid, and the reader must contain each of those columns. Fields it leaves out keep
            // the values of a new KindZeitPoco. Without a template, or with null ValidProperties,
            // the full mapping reads all columns.
            if (template != null && template.ValidProperties != null)
            {
                var poco = new KindZeitPoco();
                
                if (template.GetIsValidFast("Pl_Id"))
                {
                    poco.Pl_Id = dbDataReader.GetInt32("Pl_Id");
                }
                if (template.GetIsValidFast("Zt_Id"))
                {
                    poco.Zt_Id = dbDataReader.GetInt32("Zt_Id");
                }
                if (template.GetIsValidFast("dbSteuerrelevant"))
                {
                    poco.dbSteuerrelevant = dbDataReader.GetInt16("dbSteuerrelevant");
                }

                return poco;
            }
            else
            {
                return CreateNewKind_ZeitPoco(dbDataReader);
            }
        }

        /// <summary>
        /// Gibt auf Basis des Templates die SQL-Spalten Expression für Kind_Zeit zurück.
        /// </summary>
        protected static string GetKind_ZeitDefaulSqlColumsFromTemplate(KindZeitPoco template)
        {
            // Without a template or its valid-property information, the predefined
            // Kind_ZeitDefaulSqlColums is returned instead of a built list.
            if (template != null && template.ValidProperties != null)
            {
                StringBuilder sqlColumns = new StringBuilder();
                string tableName = Kind_ZeitTableName;

                if (template.GetIsValidFast("Pl_Id"))
                {
                    // Each entry is qualified with the table name and ends with a comma; the final
                    // comma is removed after the loop.
                    sqlColumns.AppendFormat("{0}.[{1}],", tableName, "Pl_Id");
                }
                if (template.GetIsValidFast("Zt_Id"))
                {
                    sqlColumns.AppendFormat("{0}.[{1}],", tableName, "Zt_Id");
                }
                if (template.GetIsValidFast("dbSteuerrelevant"))
                {
                    sqlColumns.AppendFormat("{0}.[{1}],", tableName, "dbSteuerrelevant");
                }

                // Example: with Pl_Id and dbSteuerrelevant valid, the builder holds
                // "T.[Pl_Id],T.[dbSteuerrelevant]," where T is the table name, and removing the
                // last character gives "T.[Pl_Id],T.[dbSteuerrelevant]". A template that has
                // valid-property information but marks none of the three fields yields an empty
                // string, not the default list.
                string columns = sqlColumns.ToString().Trim();
                if (columns.Length > 0 && columns.EndsWith(","))
                {
                    columns = columns.Remove(columns.Length - 1);
                }
                return columns;
            }
            else
            {
                return Kind_ZeitDefaulSqlColums;
            }
        }


        /// <summary>
        /// Überprüft, ob der Datareader ein DataReader zu der Tabelle Kind_Zeit ist.
        /// </summary>
        /// <param name="dbDataReader">DataReader</param>
        /// <returns>true, wenn der DataReader von der Tabelle Kind_Zeit kommt, ansonsten false.</returns>
        protected static bool IsKind_Zeit(DbDataReader dbDataReader)
        {
            // Passes only when at least three columns exist and the first three are named Pl_Id,
            // Zt_Id and dbSteuerrelevant in that order. Extra columns after them still pass, but a
            // reordered or narrower result does not. The count test comes first, so GetName is
            // never asked for an index that does not exist.
            return (2 < dbDataReader.FieldCount && dbDataReader.GetName(0) == "Pl_Id" && dbDataReader.GetName(1) == "Zt_Id" && dbDataReader.GetName(2) == "dbSteuerrelevant");
        }

        /// <summary>
        /// Erstellt ein watcher-Objekt <see cref="WatcherBase" /> der bei Datenbankveränderungen informiert.
        /// </summary>
        /// <returns><see cref="WatcherBase" />-Objekt.</returns>
        public WatcherBase<KindZeitPoco> CreateKindZeitWatcher()
        {
            // The watcher is given the service locator and CreateNewKind_ZeitPoco, the same
            // full-row mapping used when no template is given.
            return new KindZeitWatcher(this.ServiceLocator, CreateNewKind_ZeitPoco);
        }

        /// <summary>
        /// Gibt die Tabelleninformation, abgelegt in DatabaseTableColumnInformation, zur Tabelle Kind_Zeit zurück.
        /// </summary>
        public IDatabaseTableColumnInformation GetKind_ZeitDatabaseTableColumnInformation
        {
            get
            {
                // The metadata is built on first access and the cached object is returned
                // afterward. Its dictionary keys are the plain column names, while ColumnName
                // carries the bracketed form; all three columns are marked non-nullable.
                if (_Kind_ZeitDatabaseTableColumnInformation == null)
                {
                    _Kind_ZeitDatabaseTableColumnInformation = new DatabaseTableColumnInformation();
                    _Kind_ZeitDatabaseTableColumnInformation.TableName = Kind_ZeitTableName;
                    _Kind_ZeitDatabaseTableColumnInformation.Columns.Add("Pl_Id",  new DatabaseColumnInformation { ColumnName = "[Pl_Id]",  DataType = DbType.Int32,  IsNullable = false, SqlDataType = SqlDbType.Int});
                    _Kind_ZeitDatabaseTableColumnInformation.Columns.Add("Zt_Id",  new DatabaseColumnInformation { ColumnName = "[Zt_Id]",  DataType = DbType.Int32,  IsNullable = false, SqlDataType = SqlDbType.Int});
                    _Kind_ZeitDatabaseTableColumnInformation.Columns.Add("dbSteuerrelevant",  new DatabaseColumnInformation { ColumnName = "[dbSteuerrelevant]",  DataType = DbType.Int16,  IsNullable = false, SqlDataType = SqlDbType.SmallInt});
                }
                return _Kind_ZeitDatabaseTableColumnInformation;
            }
        }

        private string GeneratePermissionSqlKind_Zeit()
        {
            // Returns no permission SQL, so the permission step in GetKindZeitFilterCondition adds
            // nothing to a condition.
            return String.Empty;
        }
        /// <summary>
        /// Gibt die DatabaseConditionResult-Konditionierung, bereits mit Rechteberücksichtigung, für KindZeitPoco zurück.
        /// </summary>
        /// <param name="connection">Datenbankverbindung.</param>
        /// <param name="filterTemplate">KindZeitPoco als Filter-Template.</param>
        /// <param name="includePermissions">default == true, wenn true werden die Rechte berücksichtigt.</param>
        /// <returns>Das DatabaseConditionResult-Resultat.</returns>
        public DatabaseConditionResult GetKindZeitFilterCondition(IDatabaseConnection connection, KindZeitPoco filterTemplate, bool includePermissions = true)
        {
            // Null comes back, not an empty condition, for a null template, a template that does
            // not implement IFilterConditions, or a null creator result.
            if (filterTemplate == null)
            {
                return null;
            }
            var filterContainer = filterTemplate as IFilterConditions;
            if (filterContainer == null)
            {
                return null;
            }
            // The condition is built from the template's FilterConditions against the Kind_Zeit
            // column metadata, with SetCustomConditionParameter passed as the last argument.
            var result = DatabaseConditionCreator.CreateDatabaseCondition(filterContainer.FilterConditions, GetKind_ZeitDatabaseTableColumnInformation, connection, SetCustomConditionParameter);
            if (result == null)
            {
                return null;
            }
            if (result.HasErrors)
            {
                // Creator errors are raised as an exception instead of being returned inside the
                // result.
                throw result.Error.CreateFaultException();
            }
            if (includePermissions)
            {
                string permissionSql = GeneratePermissionSqlKind_Zeit();
                if (!string.IsNullOrEmpty(result.Condition))
                {
                    // The permission SQL comes first and is joined with " AND " only when it is
                    // not empty. Example: permission "P" and condition "C" give "P AND C", while
                    // an empty permission leaves "C" unchanged.
                    result.Condition = string.Format("{0}{1}{2}", permissionSql, (string.IsNullOrEmpty(permissionSql)? "" : " AND "), result.Condition);
                }
                else
                {
                    // With no condition the result becomes the permission SQL, or null when that
                    // is empty too, so this branch never leaves an empty string; with the empty
                    // permission SQL above, an empty condition turns into null.
                    result.Condition = string.IsNullOrEmpty(permissionSql) ? null : permissionSql;
                }
            }
            
            // When includePermissions is false, the condition is returned exactly as the creator
            // produced it.
            return result;
        }
        /// <summary>
        /// Holt die KindZeitPoco's aus der Datenbank auf Basis des Templates ohne Rechteberücksichtigung.
        /// </summary>
        /// <param name="template">KindZeitPoco mit den Werten welche Abgerufen werden sollen. Null Values werden ignoriert (es wird nach allen Datensätzen gefiltert).</param>
        /// <returns>IEnumerable mit KindZeitPoco der Datensätze welche abgerufen wurden.</returns>
        public IEnumerable<KindZeitPoco> GetKindZeitByTemplate(KindZeitPoco template)
        {
            // The whole read, opening the connection included, runs inside
            // ExceptionManager.Process, with an empty KindZeitPoco sequence passed as its second
            // argument.
            return ExceptionManager.Process(() =>
            {
                using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetKindZeitByTemplate(connection, template);
                }
            },
            Enumerable.Empty<KindZeitPoco>());
        }
    }
}
