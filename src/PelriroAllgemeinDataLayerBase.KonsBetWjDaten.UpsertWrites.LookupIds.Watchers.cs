/*
 * Writes rows of the KonsBetWjDaten table as upserts and deletes, and adds helpers for detecting
 * triggers, fetching lookup ids from a stored procedure, and watching tables. For each POCO, a SQL
 * batch is built from only the properties the POCO marks as valid, so a partial POCO writes only
 * the columns it carries. The batch returns the written row, which is read back and yielded to the
 * caller. The single-POCO overloads and the overloads without a connection all lead to the
 * iterator overload that takes a connection and a sequence; it builds, prepares, fills and runs
 * one command per POCO. Delete reuses one prepared command keyed by id, and each watcher pairs a
 * SELECT of a table's default columns with the mapping from reader rows to POCOs.
 */
namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    #region using ...
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Linq;
    using Microsoft.Practices.ServiceLocation;
    using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
    using Daltetec.Framework.Shared.Core.BusinessEntities;
    using Daltetec.Pelriro.Server.Core.DataLayerInterfaces;
    using Daltetec.Pelriro.Shared.Core.Allgemein;
    #endregion

    /// <summary>
    /// Basisklasse für die Datenbank-Schnittstelle des Moduls <b>Daltetec.Pelriro.Server.Modules.Allgemein</b>.
    /// </summary>
    public abstract partial class PelriroAllgemeinDataLayerBase
    {
        private static IDatabaseCommand CreateInsertOrUpdateCommand(IDatabaseConnection connection, KonsBetWjDatenPoco poco)
        {
            var builder = new System.Text.StringBuilder();
            // Despite its name, this flag becomes true once an item has been written to the
            // current list, so every later item gets a comma in front of it. It is reset to false
            // before each new list.
            var firstProperty = false;
            // @tmpTab always declares all eight columns, whichever properties are valid, so the
            // final SELECT returns full rows on both paths. Its column types match the DbTypes of
            // the parameters created below.
            builder.Append("DECLARE @tmpTab table(");
            builder.Append("[idKonsBetWjDaten] int");
            builder.Append(",[flKonsBeteiligung] int");
            builder.Append(",[ddWjVon] datetime");
            builder.Append(",[ddWjBis] datetime");
            builder.Append(",[diTeilkonzern] smallint");
            builder.Append(",[diAbwWj] smallint");
            builder.Append(",[ddAbwWjVon] datetime");
            builder.Append(",[ddAbwWjBis] datetime");
            builder.Append("); ");

            // Servers reporting major version 10 or higher get a single MERGE statement. Older
            // servers get an UPDATE followed by an INSERT that runs only when the UPDATE touched
            // no row.
            if (connection.GetDatabaseVersion().Major >= 10)
            {
                builder.Append("MERGE [dbo].[tKonsBetWjDaten] ");
                // The USING source is a one-row derived table whose columns are the valid
                // parameters. The ON clause reads source.[idKonsBetWjDaten], which is present only
                // when the id is among the valid properties.
                builder.Append("USING (SELECT ");
                // Each block adds a column only when the POCO marks that property valid, so an
                // invalid property is left out of the statement rather than written as NULL.
                if (poco.GetIsValidFast("idKonsBetWjDaten"))
                {
                    builder.Append(firstProperty ? ", " : "");
                    builder.Append("@idKonsBetWjDaten AS [idKonsBetWjDaten]");
                    firstProperty = true;
                }
                if (poco.GetIsValidFast("flKonsBeteiligung"))
                {
                    builder.Append(firstProperty ? ", " : "");
                    builder.Append("@flKonsBeteiligung AS [flKonsBeteiligung]");
                    firstProperty = true;
                }
                if (poco.GetIsValidFast("ddWjVon"))
                {
                    builder.Append(firstProperty ? ", " : "");
                    builder.Append("@ddWjVon AS [ddWjVon]");
                    firstProperty = true;
                }
                if (poco.GetIsValidFast("ddWjBis"))
                {
                    builder.Append(firstProperty ? ", " : "");
                    builder.Append("@ddWjBis AS [ddWjBis]");
                    firstProperty = true;
                }
                if (poco.GetIsValidFast("diTeilkonzern"))
                {
                    builder.Append(firstProperty ? ", " : "");
                    builder.Append("@diTeilkonzern AS [diTeilkonzern]");
                    firstProperty = true;
                }
                if (poco.GetIsValidFast("diAbwWj"))
                {
                    builder.Append(firstProperty ? ", " : "");
                    builder.Append("@diAbwWj AS [diAbwWj]");
                    firstProperty = true;
                }
                if (poco.GetIsValidFast("ddAbwWjVon"))
                {
                    builder.Append(firstProperty ? ", " : "");
                    builder.Append("@ddAbwWjVon AS [ddAbwWjVon]");
                    firstProperty = true;
                }
                if (poco.GetIsValidFast("ddAbwWjBis"))
                {
                    builder.Append(firstProperty ? ", " : "");
                    builder.Append("@ddAbwWjBis AS [ddAbwWjBis]");
                    firstProperty = true;
                }
                builder.Append(") [source] ");
                builder.Append(" ON [dbo].[tKonsBetWjDaten].[idKonsBetWjDaten] = [source].[idKonsBetWjDaten]");
                builder.Append(" WHEN MATCHED");
                // The SET list and the INSERT column list start at flKonsBeteiligung and never
                // contain the id. The id serves only for matching, so a matched row keeps its id
                // and a new row gets whatever id the table assigns.
                builder.Append(" THEN UPDATE SET ");
                firstProperty = false;
                if (poco.GetIsValidFast("flKonsBeteiligung"))
                {
                    builder.Append(firstProperty ? ", " : "");
                    builder.Append("[flKonsBeteiligung] = source.[flKonsBeteiligung]");
                    firstProperty = true;
                }
                if (poco.GetIsValidFast("ddWjVon"))
                {
                    builder.Append(firstProperty ? ", " : "");
                    builder.Append("[ddWjVon] = source.[ddWjVon]");
                    firstProperty = true;
                }
                if (poco.GetIsValidFast("ddWjBis"))
                {
                    builder.Append(firstProperty ? ", " : "");
                    builder.Append("[ddWjBis] = source.[ddWjBis]");
                    firstProperty = true;
                }
                if (poco.GetIsValidFast("diTeilkonzern"))
                {
                    builder.Append(firstProperty ? ", " : "");
                    builder.Append("[diTeilkonzern] = source.[diTeilkonzern]");
                    firstProperty = true;
                }
                if (poco.GetIsValidFast("diAbwWj"))
                {
                    builder.Append(firstProperty ? ", " : "");
                    builder.Append("[diAbwWj] = source.[diAbwWj]");
                    firstProperty = true;
                }
                if (poco.GetIsValidFast("ddAbwWjVon"))
                {
                    builder.Append(firstProperty ? ", " : "");
                    builder.Append("[ddAbwWjVon] = source.[ddAbwWjVon]");
                    firstProperty = true;
                }
                if (poco.GetIsValidFast("ddAbwWjBis"))
                {
                    builder.Append(firstProperty ? ", " : "");
                    builder.Append("[ddAbwWjBis] = source.[ddAbwWjBis]");
                    firstProperty = true;
                }
                // The INSERT column list and the VALUES list below are built with the same checks
                // in the same order, which keeps each column aligned with its parameter. Changing
                // one list without the other would misalign them.
                builder.Append(" WHEN NOT MATCHED THEN INSERT(");
                firstProperty = false;
                if (poco.GetIsValidFast("flKonsBeteiligung"))
                {
                    builder.Append(firstProperty ? ", " : "");
                    builder.Append("[flKonsBeteiligung]");
                    firstProperty = true;
                }
                if (poco.GetIsValidFast("ddWjVon"))
                {
                    builder.Append(firstProperty ? ", " : "");
                    builder.Append("[ddWjVon]");
                    firstProperty = true;
                }
                if (poco.GetIsValidFast("ddWjBis"))
                {
                    builder.Append(firstProperty ? ", " : "");
                    builder.Append("[ddWjBis]");
                    firstProperty = true;
                }
                if (poco.GetIsValidFast("diTeilkonzern"))
                {
                    builder.Append(firstProperty ? ", " : "");
                    builder.Append("[diTeilkonzern]");
                    firstProperty = true;
                }
                if (poco.GetIsValidFast("diAbwWj"))
                {
                    builder.Append(firstProperty ? ", " : "");
                    builder.Append("[diAbwWj]");
                    firstProperty = true;
                }
                if (poco.GetIsValidFast("ddAbwWjVon"))
                {
                    builder.Append(firstProperty ? ", " : "");
                    builder.Append("[ddAbwWjVon]");
                    firstProperty = true;
                }
                if (poco.GetIsValidFast("ddAbwWjBis"))
                {
                    builder.Append(firstProperty ? ", " : "");
                    builder.Append("[ddAbwWjBis]");
                    firstProperty = true;
                }
                builder.Append(") VALUES (");
                firstProperty = false;
                if (poco.GetIsValidFast("flKonsBeteiligung"))
                {
                    builder.Append(firstProperty ? ", " : "");
                    builder.Append("@flKonsBeteiligung");
                    firstProperty = true;
                }
                if (poco.GetIsValidFast("ddWjVon"))
                {
                    builder.Append(firstProperty ? ", " : "");
                    builder.Append("@ddWjVon");
                    firstProperty = true;
                }
                if (poco.GetIsValidFast("ddWjBis"))
                {
                    builder.Append(firstProperty ? ", " : "");
                    builder.Append("@ddWjBis");
                    firstProperty = true;
                }
                if (poco.GetIsValidFast("diTeilkonzern"))
                {
                    builder.Append(firstProperty ? ", " : "");
                    builder.Append("@diTeilkonzern");
                    firstProperty = true;
                }
                if (poco.GetIsValidFast("diAbwWj"))
                {
                    builder.Append(firstProperty ? ", " : "");
                    builder.Append("@diAbwWj");
                    firstProperty = true;
                }
                if (poco.GetIsValidFast("ddAbwWjVon"))
                {
                    builder.Append(firstProperty ? ", " : "");
                    builder.Append("@ddAbwWjVon");
                    firstProperty = true;
                }
                if (poco.GetIsValidFast("ddAbwWjBis"))
                {
                    builder.Append(firstProperty ? ", " : "");
                    builder.Append("@ddAbwWjBis");
                    firstProperty = true;
                }
                // After a MERGE, Inserted holds the new values for both updates and inserts, and
                // Deleted holds the old values; only the new values from Inserted are returned,
                // including NULLs that were written.
                builder.Append(") OUTPUT ");
                builder.Append("Inserted.[idKonsBetWjDaten] AS [idKonsBetWjDaten]");
                builder.Append(",Inserted.[flKonsBeteiligung] AS [flKonsBeteiligung]");
                builder.Append(",Inserted.[ddWjVon] AS [ddWjVon]");
                builder.Append(",Inserted.[ddWjBis] AS [ddWjBis]");
                builder.Append(",Inserted.[diTeilkonzern] AS [diTeilkonzern]");
                builder.Append(",Inserted.[diAbwWj] AS [diAbwWj]");
                builder.Append(",Inserted.[ddAbwWjVon] AS [ddAbwWjVon]");
                builder.Append(",Inserted.[ddAbwWjBis] AS [ddAbwWjBis]");
                // SQL Server requires a MERGE to end with a semicolon. Sending OUTPUT into the
                // table variable and then selecting from it gives both paths the same result
                // shape. SQL Server also rejects an OUTPUT clause without INTO on a table that has
                // enabled triggers.
                builder.Append(" INTO @tmpTab; ");
                builder.Append("SELECT * FROM @tmpTab; ");
            }
            else 
            {
                // The fallback path updates the valid columns of the row with the given id and
                // records the new values in @tmpTab.
                builder.Append(" UPDATE [dbo].[tKonsBetWjDaten] SET ");
                firstProperty = false;
                if (poco.GetIsValidFast("flKonsBeteiligung"))
                {
                    builder.Append(firstProperty ? ", " : "");
                    builder.Append("[dbo].[tKonsBetWjDaten].[flKonsBeteiligung] = @flKonsBeteiligung");
                    firstProperty = true;
                }
                if (poco.GetIsValidFast("ddWjVon"))
                {
                    builder.Append(firstProperty ? ", " : "");
                    builder.Append("[dbo].[tKonsBetWjDaten].[ddWjVon] = @ddWjVon");
                    firstProperty = true;
                }
                if (poco.GetIsValidFast("ddWjBis"))
                {
                    builder.Append(firstProperty ? ", " : "");
                    builder.Append("[dbo].[tKonsBetWjDaten].[ddWjBis] = @ddWjBis");
                    firstProperty = true;
                }
                if (poco.GetIsValidFast("diTeilkonzern"))
                {
                    builder.Append(firstProperty ? ", " : "");
                    builder.Append("[dbo].[tKonsBetWjDaten].[diTeilkonzern] = @diTeilkonzern");
                    firstProperty = true;
                }
                if (poco.GetIsValidFast("diAbwWj"))
                {
                    builder.Append(firstProperty ? ", " : "");
                    builder.Append("[dbo].[tKonsBetWjDaten].[diAbwWj] = @diAbwWj");
                    firstProperty = true;
                }
                if (poco.GetIsValidFast("ddAbwWjVon"))
                {
                    builder.Append(firstProperty ? ", " : "");
                    builder.Append("[dbo].[tKonsBetWjDaten].[ddAbwWjVon] = @ddAbwWjVon");
                    firstProperty = true;
                }
                if (poco.GetIsValidFast("ddAbwWjBis"))
                {
                    builder.Append(firstProperty ? ", " : "");
                    builder.Append("[dbo].[tKonsBetWjDaten].[ddAbwWjBis] = @ddAbwWjBis");
                    firstProperty = true;
                }
                // The fallback UPDATE uses the same OUTPUT column list as the MERGE, so the rows
                // collected in @tmpTab have one shape on both paths.
                builder.Append(" OUTPUT ");
                builder.Append("Inserted.[idKonsBetWjDaten] AS [idKonsBetWjDaten]");
                builder.Append(",Inserted.[flKonsBeteiligung] AS [flKonsBeteiligung]");
                builder.Append(",Inserted.[ddWjVon] AS [ddWjVon]");
                builder.Append(",Inserted.[ddWjBis] AS [ddWjBis]");
                builder.Append(",Inserted.[diTeilkonzern] AS [diTeilkonzern]");
                builder.Append(",Inserted.[diAbwWj] AS [diAbwWj]");
                builder.Append(",Inserted.[ddAbwWjVon] AS [ddAbwWjVon]");
                builder.Append(",Inserted.[ddAbwWjBis] AS [ddAbwWjBis]");
                builder.Append(" INTO @tmpTab ");
                // The row is found by the id parameter. When no row has that id, the UPDATE
                // changes nothing and @tmpTab stays empty.
                builder.Append(" WHERE [dbo].[tKonsBetWjDaten].[idKonsBetWjDaten] = @idKonsBetWjDaten");
                builder.Append("; ");
                // @tmpTab is empty only when the UPDATE found no row, so the INSERT plays the role
                // of the MERGE's not-matched case. When the UPDATE hit a row, @tmpTab already
                // holds it and the INSERT is skipped.
                builder.Append(" IF 0 = (SELECT COUNT_BIG(*) FROM @tmpTab) ");
                builder.Append("INSERT INTO [dbo].[tKonsBetWjDaten](");
                firstProperty = false;
                if (poco.GetIsValidFast("flKonsBeteiligung"))
                {
                    builder.Append(firstProperty ? ", " : "");
                    builder.Append("[dbo].[tKonsBetWjDaten].[flKonsBeteiligung]");
                    firstProperty = true;
                }
                if (poco.GetIsValidFast("ddWjVon"))
                {
                    builder.Append(firstProperty ? ", " : "");
                    builder.Append("[dbo].[tKonsBetWjDaten].[ddWjVon]");
                    firstProperty = true;
                }
                if (poco.GetIsValidFast("ddWjBis"))
                {
                    builder.Append(firstProperty ? ", " : "");
                    builder.Append("[dbo].[tKonsBetWjDaten].[ddWjBis]");
                    firstProperty = true;
                }
                if (poco.GetIsValidFast("diTeilkonzern"))
                {
                    builder.Append(firstProperty ? ", " : "");
                    builder.Append("[dbo].[tKonsBetWjDaten].[diTeilkonzern]");
                    firstProperty = true;
                }
                if (poco.GetIsValidFast("diAbwWj"))
                {
                    builder.Append(firstProperty ? ", " : "");
                    builder.Append("[dbo].[tKonsBetWjDaten].[diAbwWj]");
                    firstProperty = true;
                }
                if (poco.GetIsValidFast("ddAbwWjVon"))
                {
                    builder.Append(firstProperty ? ", " : "");
                    builder.Append("[dbo].[tKonsBetWjDaten].[ddAbwWjVon]");
                    firstProperty = true;
                }
                if (poco.GetIsValidFast("ddAbwWjBis"))
                {
                    builder.Append(firstProperty ? ", " : "");
                    builder.Append("[dbo].[tKonsBetWjDaten].[ddAbwWjBis]");
                    firstProperty = true;
                }
                builder.Append(") OUTPUT ");
                builder.Append("Inserted.[idKonsBetWjDaten] AS [idKonsBetWjDaten]");
                builder.Append(",Inserted.[flKonsBeteiligung] AS [flKonsBeteiligung]");
                builder.Append(",Inserted.[ddWjVon] AS [ddWjVon]");
                builder.Append(",Inserted.[ddWjBis] AS [ddWjBis]");
                builder.Append(",Inserted.[diTeilkonzern] AS [diTeilkonzern]");
                builder.Append(",Inserted.[diAbwWj] AS [diAbwWj]");
                builder.Append(",Inserted.[ddAbwWjVon] AS [ddAbwWjVon]");
                builder.Append(",Inserted.[ddAbwWjBis] AS [ddAbwWjBis]");
                // In an INSERT, the OUTPUT clause sits between the column list and VALUES, which
                // is why it is appended here before the values.
                builder.Append(" INTO @tmpTab ");
                builder.Append("VALUES (");
                firstProperty = false;
                if (poco.GetIsValidFast("flKonsBeteiligung"))
                {
                    builder.Append(firstProperty ? ", " : "");
                    builder.Append("@flKonsBeteiligung");
                    firstProperty = true;
                }
                if (poco.GetIsValidFast("ddWjVon"))
                {
                    builder.Append(firstProperty ? ", " : "");
                    builder.Append("@ddWjVon");
                    firstProperty = true;
                }
                if (poco.GetIsValidFast("ddWjBis"))
                {
                    builder.Append(firstProperty ? ", " : "");
                    builder.Append("@ddWjBis");
                    firstProperty = true;
                }
                if (poco.GetIsValidFast("diTeilkonzern"))
                {
                    builder.Append(firstProperty ? ", " : "");
                    builder.Append("@diTeilkonzern");
                    firstProperty = true;
                }
                if (poco.GetIsValidFast("diAbwWj"))
                {
                    builder.Append(firstProperty ? ", " : "");
                    builder.Append("@diAbwWj");
                    firstProperty = true;
                }
                if (poco.GetIsValidFast("ddAbwWjVon"))
                {
                    builder.Append(firstProperty ? ", " : "");
                    builder.Append("@ddAbwWjVon");
                    firstProperty = true;
                }
                if (poco.GetIsValidFast("ddAbwWjBis"))
                {
                    builder.Append(firstProperty ? ", " : "");
                    builder.Append("@ddAbwWjBis");
                    firstProperty = true;
                }
                builder.Append("); ");
                // This SELECT returns the row written by whichever statement ran: the updated row
                // or the newly inserted one.
                builder.Append("SELECT * FROM @tmpTab;");
            }

            // Parameters are created for exactly the valid properties, with the same names the SQL
            // text uses. They carry no values here and are filled by the caller after Prepare.
            // Their DbTypes follow the @tmpTab column types: Int32 for int, DateTime for datetime
            // and Int16 for smallint.
            var parameters = new List<DbParameter>();
            if (poco.GetIsValidFast("idKonsBetWjDaten"))
            {
                parameters.Add(connection.CreateParameter("@idKonsBetWjDaten", DbType.Int32, 4, 10, 0));
            }
            if (poco.GetIsValidFast("flKonsBeteiligung"))
            {
                parameters.Add(connection.CreateParameter("@flKonsBeteiligung", DbType.Int32, 4, 10, 0));
            }
            if (poco.GetIsValidFast("ddWjVon"))
            {
                parameters.Add(connection.CreateParameter("@ddWjVon", DbType.DateTime, 8, 23, 3));
            }
            if (poco.GetIsValidFast("ddWjBis"))
            {
                parameters.Add(connection.CreateParameter("@ddWjBis", DbType.DateTime, 8, 23, 3));
            }
            if (poco.GetIsValidFast("diTeilkonzern"))
            {
                parameters.Add(connection.CreateParameter("@diTeilkonzern", DbType.Int16, 2, 5, 0));
            }
            if (poco.GetIsValidFast("diAbwWj"))
            {
                parameters.Add(connection.CreateParameter("@diAbwWj", DbType.Int16, 2, 5, 0));
            }
            if (poco.GetIsValidFast("ddAbwWjVon"))
            {
                parameters.Add(connection.CreateParameter("@ddAbwWjVon", DbType.DateTime, 8, 23, 3));
            }
            if (poco.GetIsValidFast("ddAbwWjBis"))
            {
                parameters.Add(connection.CreateParameter("@ddAbwWjBis", DbType.DateTime, 8, 23, 3));
            }
            
            // CommandType.Text is used because the batch is ad-hoc SQL with several statements,
            // not the name of a procedure.
            return connection.CreateCommand(builder.ToString(), CommandType.Text, parameters.ToArray());
        }

        /// <summary>
        /// Einfügen oder Ändert des gesamten POCOs KonsBetWjDatenPoco.
        /// </summary>
        /// <param name="poco">POCO, der die Datenbank Zeilen(n) bzw. Partitionsschlüssel repräsentiert. Alle ungültigen Properties wenden so behandelt als wenn diese in der
        /// Datenbankabfrage nicht existieren (Stichwort: Teilmenge).</param>
        /// <returns>POCO, der die geänderten Zeilen repräsentiert.</returns>
        public KonsBetWjDatenPoco InsertOrUpdateKonsBetWjDaten(KonsBetWjDatenPoco poco)
        {
            // Wraps the single POCO in a sequence and returns the first row the batch wrote, or
            // null when it returned none.
            return InsertOrUpdatePreparedKonsBetWjDaten(poco.AsEnumerable<KonsBetWjDatenPoco>()).FirstOrDefault();
        }

        /// <summary>
        /// Einfügen oder Ändert des gesamten POCOs KonsBetWjDatenPoco.
        /// </summary>
        /// <param name="connection">Die Verbindung, die verwendet werden soll.</param>
        /// <param name="poco">POCO, der die Datenbank Zeilen(n) bzw. Partitionsschlüssel repräsentiert. Alle ungültigen Properties wenden so behandelt als wenn diese in der
        /// Datenbankabfrage nicht existieren (Stichwort: Teilmenge).</param>
        /// <returns>POCO, der die geänderten Zeilen repräsentiert.</returns>
        public KonsBetWjDatenPoco InsertOrUpdateKonsBetWjDaten(IDatabaseConnection connection, KonsBetWjDatenPoco poco)
        {
            // FirstOrDefault stops the lazy iterator after its first yielded row. Ending the
            // enumeration runs the iterator's finally block, which disposes the command.
            return InsertOrUpdatePreparedKonsBetWjDaten(connection, poco.AsEnumerable<KonsBetWjDatenPoco>()).FirstOrDefault();
        }

        /// <summary>
        /// Einfügen oder Ändert der POCOs KonsBetWjDatenPoco.
        /// </summary>
        /// <param name="pocos">POCOs, der die Datenbank Zeilen(n) bzw. Partitionsschlüssel repräsentiert. Alle ungültigen Properties werden so behandelt als wenn diese in der
        /// Datenbankabfrage nicht existieren (Stichwort: Teilmenge).</param>
        /// <returns> POCOs, der die geänderten Zeilen repräsentiert.</returns>
        public IEnumerable<KonsBetWjDatenPoco> InsertOrUpdatePreparedKonsBetWjDaten(IEnumerable<KonsBetWjDatenPoco> pocos)
        {
            // A connection is created for this call and disposed when the call returns.
            using (var connection = DatabaseConnectionsManager.CreateConnection())
            {
                // ToList is required here. The called overload is a lazy iterator, so without
                // materializing the result it would run only after the using block had already
                // disposed the connection.
                return InsertOrUpdatePreparedKonsBetWjDaten(connection, pocos).ToList();
            }
        }

        /// <summary>
        /// Einfügen oder Ändert der POCOs KonsBetWjDatenPoco.
        /// </summary>
        /// <param name="connection">The connection to use</param>
        /// <param name="pocos">POCOs, der die Datenbank Zeilen(n) bzw. Partitionsschlüssel repräsentiert. Alle ungültigen Properties wenden so behandelt als wenn diese in der
        /// Datenbankabfrage nicht existieren (Stichwort: Teilmenge).</param>
        /// <returns> POCOs, der die geänderten Zeilen repräsentiert.</returns>
        public IEnumerable<KonsBetWjDatenPoco> InsertOrUpdatePreparedKonsBetWjDaten(IDatabaseConnection connection, IEnumerable<KonsBetWjDatenPoco> pocos)
        {
            // The command is built from each POCO's own valid properties, so no row reuses another
            // row's values.
            IDatabaseCommand preparedCommand = null;
            try
            {
                // Nothing here runs until the caller enumerates the result, because this method is
                // an iterator. The POCOs are handled one after another, with one database round
                // trip each.
                foreach (var poco in pocos)
                {
                    // The previous POCO's command is disposed before the next one is built,
                    // because a different set of valid properties gives different SQL text and
                    // parameters. At most one command is alive at a time.
                    if (preparedCommand != null)
                    {
                        preparedCommand.Dispose();
                    }
                    preparedCommand = CreateInsertOrUpdateCommand(connection, poco);
                    // Prepare runs before any value is assigned. The assignments below repeat the
                    // builder's validity checks, so every parameter name indexed here exists on
                    // the command.
                    preparedCommand.Prepare();

                    if (poco.GetIsValidFast("idKonsBetWjDaten"))
                    {
                        preparedCommand["@idKonsBetWjDaten"] = poco.idKonsBetWjDaten;
                    }
                    if (poco.GetIsValidFast("flKonsBeteiligung"))
                    {
                        preparedCommand["@flKonsBeteiligung"] = poco.flKonsBeteiligung;
                    }
                    if (poco.GetIsValidFast("ddWjVon"))
                    {
                        preparedCommand["@ddWjVon"] = poco.ddWjVon;
                    }
                    if (poco.GetIsValidFast("ddWjBis"))
                    {
                        preparedCommand["@ddWjBis"] = poco.ddWjBis;
                    }
                    if (poco.GetIsValidFast("diTeilkonzern"))
                    {
                        preparedCommand["@diTeilkonzern"] = poco.diTeilkonzern;
                    }
                    if (poco.GetIsValidFast("diAbwWj"))
                    {
                        preparedCommand["@diAbwWj"] = poco.diAbwWj;
                    }
                    if (poco.GetIsValidFast("ddAbwWjVon"))
                    {
                        preparedCommand["@ddAbwWjVon"] = poco.ddAbwWjVon;
                    }
                    if (poco.GetIsValidFast("ddAbwWjBis"))
                    {
                        preparedCommand["@ddAbwWjBis"] = poco.ddAbwWjBis;
                    }
                    
                    // The reader is disposed after this POCO's rows have been yielded and before
                    // the next POCO's command is built.
                    using (var reader = connection.ExecuteReader(preparedCommand))
                    {
                        // ToList reads every row the batch returned before the first one is
                        // yielded. Each row is mapped through IstKonsBetWjDaten and
                        // CreateNewtKonsBetWjDatenPoco, and the yielded objects are the ones
                        // GetAll produces, not the input POCOs.
                        foreach (var updatedpoco in GetAll<KonsBetWjDatenPoco>(reader, IstKonsBetWjDaten, CreateNewtKonsBetWjDatenPoco).ToList())
                        {
                            yield return updatedpoco;
                        }
                    }
                }
            }
            finally
            {
                // The finally block also runs when the caller stops enumerating early or an
                // exception is thrown, so the last command is disposed on every exit path.
                if (preparedCommand != null)
                {
                    preparedCommand.Dispose();
                }
            }
        }

        /// <summary>
        /// Löschen der POCOs KonsBetWjDatenPoco.
        /// </summary>
        /// <param name="pocos">POCOs, der die Datenbank Zeilen(n) bzw. Partitionsschlüssel repräsentiert.</param>
        public void DeletePreparedKonsBetWjDaten(IEnumerable<KonsBetWjDatenPoco> pocos)
        {
            // Opens a connection just for the deletes and disposes it once all of them have run.
            using (var connection = DatabaseConnectionsManager.CreateConnection())
            {
                DeletePreparedKonsBetWjDaten(connection, pocos);
            }
        }

        /// <summary>
        /// Löschen der POCOs KonsBetWjDatenPoco.
        /// </summary>
        /// <param name="connection">The connection to use</param>
        /// <param name="pocos">POCOs, der die Datenbank Zeilen(n) bzw. Partitionsschlüssel repräsentiert.</param>
        public void DeletePreparedKonsBetWjDaten(IDatabaseConnection connection, IEnumerable<KonsBetWjDatenPoco> pocos)
        {
            // Deletion is keyed only by idKonsBetWjDaten; all other properties of a POCO are
            // ignored.
            const String commandText = @"DELETE FROM [dbo].[tKonsBetWjDaten]  
                           WHERE [dbo].[tKonsBetWjDaten].[idKonsBetWjDaten] = @idKonsBetWjDaten
                            ";
            // Unlike the upsert, this SQL text does not vary per POCO. A single command with one
            // id parameter is therefore created and prepared once and reused for every POCO.
            using (var preparedCommand = connection.CreateCommand(commandText, CommandType.Text, connection.CreateParameter("@idKonsBetWjDaten", DbType.Int32, 4, 10, 0)))
            {
                preparedCommand.Prepare();
                pocos.AllExecute(p =>
                {
                    // The id is read from each POCO without a validity check, and each delete runs
                    // as its own statement. An id that matches no row deletes nothing.
                    preparedCommand["@idKonsBetWjDaten"] = p.idKonsBetWjDaten;
                    connection.ExecuteNonQuery(preparedCommand);
                });
            }
        }

        /// <summary>
        /// Methode, um eigene Datenbankabfragen zu ergänzen.
        /// </summary>
        /// <param name="propertyName">The name of the property for which a condition parameter should be set.</param>
        /// <param name="conditionParameter">Provides properties of which the value can be set.</param>
        /// <param name="connection">The connection for which the condition should be set</param>
        /// <returns>True, wenn Bedingung gesetzt wurde, sonst false.</returns>
        protected virtual bool SetCustomConditionParameter(string propertyName, ConditionParameter conditionParameter, IDatabaseConnection connection)
        {
            // The default sets no condition and returns false. An override can set a value on
            // conditionParameter for the given property and return true to report that it did.
            return false;
        }

        /// <summary>
        /// Counts the triggers in sys.triggers whose parent is a table with the given name and
        /// reports whether there is at least one. The match is by table name alone, so a table of
        /// that name in any schema counts, and disabled triggers are listed too. For example, a
        /// count of 2 gives true through Convert.ToBoolean, and a count of 0 gives false.
        /// </summary>
        private bool TriggerExists(IDatabaseConnection connection, string tableName)
        {
            var sql = @"SELECT COUNT_BIG(*) FROM sys.triggers tr INNER JOIN sys.tables t ON tr.parent_id = t.object_id
                           Where t.name = @tableName";

            return Convert.ToBoolean(connection.ExecuteScalar<long>(sql, connection.CreateParameter("@tableName", () => tableName)));
        }

        private int? GetLookupId(IDatabaseConnection connection, string tableName, bool startTransaction)
        {
            const string cmd = "sp10it_get_id";
            var parameters = new DbParameter[]
            {
                connection.CreateParameter("@tableName", () => tableName),
                connection.CreateParameter("@newId", DbType.Int32, ParameterDirection.Output),
                connection.CreateParameter("@bStartTrans", () => startTransaction),
            };

            connection.ExecuteNonQuery(cmd, CommandType.StoredProcedure, parameters);

            // The output value is read by position, so @newId must stay at index 1 of the array.
            // Reordering the parameters would read the wrong one.
            int newId = Convert.ToInt32(parameters[1].Value);

            // -1 is the only value treated as "no id". Every other value, including 0 and other
            // negatives, is returned as it is.
            if (newId == -1)
            {
                return null;
            }

            return newId;
        }

        #region WatchXYZ
        /// <summary>
        /// Supplies WatcherBase with the query for the Akten table's default columns and with the
        /// mapping of reader rows through IsAkten and the injected factory. Sql and Fill use
        /// outer-class members without an instance, so those members are static or constant.
        /// </summary>
        private class AktenWatcher : WatcherBase<AktenPoco>
        {
            /// <summary>
            /// Factory that turns the current reader row into a POCO. It is set once in the
            /// constructor and handed to GetAll on every Fill.
            /// </summary>
            private Func<DbDataReader, AktenPoco> _CreateNew;

            public AktenWatcher(IServiceLocator serviceLocator, Func<DbDataReader, AktenPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                get
                {
                    // The query has no WHERE clause, so it selects every row of the table.
                    return string.Format("SELECT {0} FROM {1}",
                        AktenDefaulSqlColums,
                        AktenTableName
                        );
                }
            }

            protected override IEnumerable<AktenPoco> Fill(DbDataReader dbDataReader)
            {
                // The sequence from GetAll is returned as it is, so whether rows are read lazily
                // depends on GetAll.
                return GetAll<AktenPoco>(dbDataReader, IsAkten, _CreateNew);
            }
        }
        /// <summary>
        /// Follows the same pattern as AktenWatcher for Aktenstruktur rows, using the
        /// IsAktenstruktur check.
        /// </summary>
        private class AktenstrukturWatcher : WatcherBase<AktenstrukturPoco>
        {
            private Func<DbDataReader, AktenstrukturPoco> _CreateNew;

            public AktenstrukturWatcher(IServiceLocator serviceLocator, Func<DbDataReader, AktenstrukturPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                get
                {
                    return string.Format("SELECT {0} FROM {1}",
                        AktenstrukturDefaulSqlColums,
                        AktenstrukturTableName
                        );
                }
            }

            protected override IEnumerable<AktenstrukturPoco> Fill(DbDataReader dbDataReader)
            {
                return GetAll<AktenstrukturPoco>(dbDataReader, IsAktenstruktur, _CreateNew);
            }
        }
        /// <summary>
        /// Follows the same pattern as AktenWatcher, using the tDokVGueltigkeit column and table
        /// members and the IstDokVGueltigkeit check.
        /// </summary>
        private class DokVGueltigkeitWatcher : WatcherBase<DokVGueltigkeitPoco>
        {
            private Func<DbDataReader, DokVGueltigkeitPoco> _CreateNew;

            public DokVGueltigkeitWatcher(IServiceLocator serviceLocator, Func<DbDataReader, DokVGueltigkeitPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                get
                {
                    return string.Format("SELECT {0} FROM {1}",
                        tDokVGueltigkeitDefaulSqlColums,
                        tDokVGueltigkeitTableName
                        );
                }
            }

            protected override IEnumerable<DokVGueltigkeitPoco> Fill(DbDataReader dbDataReader)
            {
                return GetAll<DokVGueltigkeitPoco>(dbDataReader, IstDokVGueltigkeit, _CreateNew);
            }
        }
        /// <summary>
        /// Follows the same pattern as AktenWatcher for Dokumentvorlagen rows, using the
        /// IsDokumentvorlagen check.
        /// </summary>
        private class DokumentvorlagenWatcher : WatcherBase<DokumentvorlagenPoco>
        {
            private Func<DbDataReader, DokumentvorlagenPoco> _CreateNew;

            public DokumentvorlagenWatcher(IServiceLocator serviceLocator, Func<DbDataReader, DokumentvorlagenPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                get
                {
                    return string.Format("SELECT {0} FROM {1}",
                        DokumentvorlagenDefaulSqlColums,
                        DokumentvorlagenTableName
                        );
                }
            }

            protected override IEnumerable<DokumentvorlagenPoco> Fill(DbDataReader dbDataReader)
            {
                return GetAll<DokumentvorlagenPoco>(dbDataReader, IsDokumentvorlagen, _CreateNew);
            }
        }
        private partial class DokumentInfoWatcher : WatcherBase<DokumentInfoPoco>
        {
            /// <summary>
            /// Row factory for DokumentInfoPoco, in the same role as _CreateNew in the other
            /// watchers.
            /// </summary>
            private Func<DbDataReader, DokumentInfoPoco> _CreateNew;

        }
        #endregion
    }
}
