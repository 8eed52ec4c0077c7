/*
 * Inserts, updates and deletes rows of the Ansprechpartner_Zeit table, and maps LAP_Zeit result
 * rows into LAPZeitPoco objects. Every upsert overload ends in the connection-taking iterator,
 * which builds one command per poco, binds that poco's valid fields, runs it, and yields the rows
 * the SQL sends back. An update only takes effect while the stored RowVersion is not greater than
 * the poco's RowVersion, so a stale poco gets no row back. The LAP_Zeit helpers can read every
 * column or only those a template poco marks as valid, and they check a reader's column layout
 * before mapping.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Text;
using Daltetec.Framework.Server.Core.Infrastructure;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Shared.Core.BusinessEntities;
using Daltetec.Pelriro.Shared.Core.Allgemein;
using SF = Daltetec.Framework;
using System.ServiceModel;
using Daltetec.Pelriro.Server.Core.DataLayerInterfaces;
using Daltetec.Framework.Server.Core.DataLayerInterfaces;

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    public abstract partial class PelriroAllgemeinDataLayerBase
    {
        /// <summary>
        /// Builds a batch that writes the poco into Ansprechpartner_Zeit and returns the stored
        /// row. Only fields the poco marks as valid go into the column lists, placeholders and
        /// parameters. The method sets no parameter values; the caller binds them after Prepare.
        /// </summary>
        private static IDatabaseCommand CreateInsertOrUpdateCommand(IDatabaseConnection connection, AnsprechpartnerZeitPoco poco)
        {
            var sql = new StringBuilder();
            // Separator flag for each comma list the SQL needs. It is reset to false before every
            // list so that list's first item gets no leading comma.
            bool needsKomma = false;
            // The OUTPUT clauses fill this table variable, and the final SELECT returns it. Its
            // column order, Pl_Id first and RowVersion last, is the order the caller's reader
            // sees.
            sql.Append(@"DECLARE @tmpTab table(");
            sql.Append(@"[Pl_Id] int");
            sql.Append(@",[Zt_Id] int");
            sql.Append(@",[Asp_Zustaendigkeit] nvarchar(50)");
            sql.Append(@",[Asp_Telefon1] nvarchar(50)");
            sql.Append(@",[Asp_Telefon2] nvarchar(50)");
            sql.Append(@",[Asp_Fax] nvarchar(50)");
            sql.Append(@",[dbMain] smallint");
            sql.Append(@",[RowVersion] binary(8)");
            sql.Append(@"); ");
            // Servers reporting major version 10 or higher take the MERGE branch. Older servers
            // take the UPDATE-then-INSERT branch below, which ends with the same @tmpTab result.
            if ((connection.GetDatabaseVersion().Major >= 10))
            {
                sql.Append(@"MERGE [dbo].[Ansprechpartner_Zeit] ");
                // The one-row source selects only the valid parameters. For example, with just
                // Pl_Id, Zt_Id and Asp_Fax valid it reads "@Pl_Id AS [Pl_Id], @Zt_Id AS [Zt_Id],
                // @Asp_Fax AS [Asp_Fax]".
                sql.Append(@"USING (SELECT ");
                if (poco.GetIsValidFast("Pl_Id"))
                {
                    sql.Append(needsKomma ? ", " : "");
                    sql.Append(@"@Pl_Id AS [Pl_Id]");
                    needsKomma = true;
                }
                if (poco.GetIsValidFast("Zt_Id"))
                {
                    sql.Append(needsKomma ? ", " : "");
                    sql.Append(@"@Zt_Id AS [Zt_Id]");
                    needsKomma = true;
                }
                if (poco.GetIsValidFast("Asp_Zustaendigkeit"))
                {
                    sql.Append(needsKomma ? ", " : "");
                    sql.Append(@"@Asp_Zustaendigkeit AS [Asp_Zustaendigkeit]");
                    needsKomma = true;
                }
                if (poco.GetIsValidFast("Asp_Telefon1"))
                {
                    sql.Append(needsKomma ? ", " : "");
                    sql.Append(@"@Asp_Telefon1 AS [Asp_Telefon1]");
                    needsKomma = true;
                }
                if (poco.GetIsValidFast("Asp_Telefon2"))
                {
                    sql.Append(needsKomma ? ", " : "");
                    sql.Append(@"@Asp_Telefon2 AS [Asp_Telefon2]");
                    needsKomma = true;
                }
                if (poco.GetIsValidFast("Asp_Fax"))
                {
                    sql.Append(needsKomma ? ", " : "");
                    sql.Append(@"@Asp_Fax AS [Asp_Fax]");
                    needsKomma = true;
                }
                if (poco.GetIsValidFast("dbMain"))
                {
                    sql.Append(needsKomma ? ", " : "");
                    sql.Append(@"@dbMain AS [dbMain]");
                    needsKomma = true;
                }
                if (poco.GetIsValidFast("RowVersion"))
                {
                    sql.Append(needsKomma ? ", " : "");
                    sql.Append(@"@RowVersion AS [RowVersion]");
                    needsKomma = true;
                }
                sql.Append(@") [source] ");
                // A row matches on the two key columns Pl_Id and Zt_Id together.
                sql.Append(@" ON [dbo].[Ansprechpartner_Zeit].[Pl_Id] = [source].[Pl_Id]");
                sql.Append(@" AND [dbo].[Ansprechpartner_Zeit].[Zt_Id] = [source].[Zt_Id]");
                // Optimistic check: a matched row is updated only if its stored RowVersion is less
                // than or equal to the poco's. If the stored value is 0x0000000000000007 and the
                // poco sends 0x0000000000000005, MERGE takes no action and OUTPUT emits no row.
                sql.Append(@" WHEN MATCHED AND [dbo].[Ansprechpartner_Zeit].[RowVersion] <= source.[RowVersion]");
                sql.Append(@" THEN UPDATE SET ");
                // The SET list leaves out the key columns and RowVersion, because keys identify
                // the row and RowVersion is not assigned here.
                needsKomma = false;
                if (poco.GetIsValidFast("Asp_Zustaendigkeit"))
                {
                    sql.Append(needsKomma ? ", " : "");
                    sql.Append(@"[Asp_Zustaendigkeit] = source.[Asp_Zustaendigkeit]");
                    needsKomma = true;
                }
                if (poco.GetIsValidFast("Asp_Telefon1"))
                {
                    sql.Append(needsKomma ? ", " : "");
                    sql.Append(@"[Asp_Telefon1] = source.[Asp_Telefon1]");
                    needsKomma = true;
                }
                if (poco.GetIsValidFast("Asp_Telefon2"))
                {
                    sql.Append(needsKomma ? ", " : "");
                    sql.Append(@"[Asp_Telefon2] = source.[Asp_Telefon2]");
                    needsKomma = true;
                }
                if (poco.GetIsValidFast("Asp_Fax"))
                {
                    sql.Append(needsKomma ? ", " : "");
                    sql.Append(@"[Asp_Fax] = source.[Asp_Fax]");
                    needsKomma = true;
                }
                if (poco.GetIsValidFast("dbMain"))
                {
                    sql.Append(needsKomma ? ", " : "");
                    sql.Append(@"[dbMain] = source.[dbMain]");
                    needsKomma = true;
                }
                // A new row gets every valid field, including both keys. This column list and the
                // VALUES list below are built in the same field order, so each column lines up
                // with its parameter.
                sql.Append(@" WHEN NOT MATCHED THEN INSERT(");
                needsKomma = false;
                if (poco.GetIsValidFast("Pl_Id"))
                {
                    sql.Append(needsKomma ? ", " : "");
                    sql.Append(@"[Pl_Id]");
                    needsKomma = true;
                }
                if (poco.GetIsValidFast("Zt_Id"))
                {
                    sql.Append(needsKomma ? ", " : "");
                    sql.Append(@"[Zt_Id]");
                    needsKomma = true;
                }
                if (poco.GetIsValidFast("Asp_Zustaendigkeit"))
                {
                    sql.Append(needsKomma ? ", " : "");
                    sql.Append(@"[Asp_Zustaendigkeit]");
                    needsKomma = true;
                }
                if (poco.GetIsValidFast("Asp_Telefon1"))
                {
                    sql.Append(needsKomma ? ", " : "");
                    sql.Append(@"[Asp_Telefon1]");
                    needsKomma = true;
                }
                if (poco.GetIsValidFast("Asp_Telefon2"))
                {
                    sql.Append(needsKomma ? ", " : "");
                    sql.Append(@"[Asp_Telefon2]");
                    needsKomma = true;
                }
                if (poco.GetIsValidFast("Asp_Fax"))
                {
                    sql.Append(needsKomma ? ", " : "");
                    sql.Append(@"[Asp_Fax]");
                    needsKomma = true;
                }
                if (poco.GetIsValidFast("dbMain"))
                {
                    sql.Append(needsKomma ? ", " : "");
                    sql.Append(@"[dbMain]");
                    needsKomma = true;
                }
                sql.Append(@") VALUES (");
                needsKomma = false;
                if (poco.GetIsValidFast("Pl_Id"))
                {
                    sql.Append(needsKomma ? ", " : "");
                    sql.Append(@"@Pl_Id");
                    needsKomma = true;
                }
                if (poco.GetIsValidFast("Zt_Id"))
                {
                    sql.Append(needsKomma ? ", " : "");
                    sql.Append(@"@Zt_Id");
                    needsKomma = true;
                }
                if (poco.GetIsValidFast("Asp_Zustaendigkeit"))
                {
                    sql.Append(needsKomma ? ", " : "");
                    sql.Append(@"@Asp_Zustaendigkeit");
                    needsKomma = true;
                }
                if (poco.GetIsValidFast("Asp_Telefon1"))
                {
                    sql.Append(needsKomma ? ", " : "");
                    sql.Append(@"@Asp_Telefon1");
                    needsKomma = true;
                }
                if (poco.GetIsValidFast("Asp_Telefon2"))
                {
                    sql.Append(needsKomma ? ", " : "");
                    sql.Append(@"@Asp_Telefon2");
                    needsKomma = true;
                }
                if (poco.GetIsValidFast("Asp_Fax"))
                {
                    sql.Append(needsKomma ? ", " : "");
                    sql.Append(@"@Asp_Fax");
                    needsKomma = true;
                }
                if (poco.GetIsValidFast("dbMain"))
                {
                    sql.Append(needsKomma ? ", " : "");
                    sql.Append(@"@dbMain");
                    needsKomma = true;
                }
                // Only INSERT and UPDATE actions can occur, so Inserted is filled for every output
                // row. Deleted is null on an insert, and on an update Inserted wins; nullable columns
                // are read from Inserted alone, so a column updated to NULL reports NULL.
                sql.Append(@") OUTPUT ");
                sql.Append(@"COALESCE(Inserted.[Pl_Id], Deleted.[Pl_Id]) AS [Pl_Id]");
                sql.Append(@",COALESCE(Inserted.[Zt_Id], Deleted.[Zt_Id]) AS [Zt_Id]");
                sql.Append(@",Inserted.[Asp_Zustaendigkeit] AS [Asp_Zustaendigkeit]");
                sql.Append(@",Inserted.[Asp_Telefon1] AS [Asp_Telefon1]");
                sql.Append(@",Inserted.[Asp_Telefon2] AS [Asp_Telefon2]");
                sql.Append(@",Inserted.[Asp_Fax] AS [Asp_Fax]");
                sql.Append(@",COALESCE(Inserted.[dbMain], Deleted.[dbMain]) AS [dbMain]");
                sql.Append(@",COALESCE(Inserted.[RowVersion], Deleted.[RowVersion]) AS [RowVersion]");
                // The output goes into @tmpTab and is then selected, so the batch returns a plain
                // result set in the declared column order.
                sql.Append(@" INTO @tmpTab; ");
                sql.Append(@"SELECT * FROM @tmpTab; ");
            }
            else
            {
                // Fallback: try the update first, with the same key match and RowVersion check as
                // the MERGE branch.
                sql.Append(@" UPDATE [dbo].[Ansprechpartner_Zeit] SET ");
                needsKomma = false;
                if (poco.GetIsValidFast("Asp_Zustaendigkeit"))
                {
                    sql.Append(needsKomma ? ", " : "");
                    sql.Append(@"[dbo].[Ansprechpartner_Zeit].[Asp_Zustaendigkeit] = @Asp_Zustaendigkeit");
                    needsKomma = true;
                }
                if (poco.GetIsValidFast("Asp_Telefon1"))
                {
                    sql.Append(needsKomma ? ", " : "");
                    sql.Append(@"[dbo].[Ansprechpartner_Zeit].[Asp_Telefon1] = @Asp_Telefon1");
                    needsKomma = true;
                }
                if (poco.GetIsValidFast("Asp_Telefon2"))
                {
                    sql.Append(needsKomma ? ", " : "");
                    sql.Append(@"[dbo].[Ansprechpartner_Zeit].[Asp_Telefon2] = @Asp_Telefon2");
                    needsKomma = true;
                }
                if (poco.GetIsValidFast("Asp_Fax"))
                {
                    sql.Append(needsKomma ? ", " : "");
                    sql.Append(@"[dbo].[Ansprechpartner_Zeit].[Asp_Fax] = @Asp_Fax");
                    needsKomma = true;
                }
                if (poco.GetIsValidFast("dbMain"))
                {
                    sql.Append(needsKomma ? ", " : "");
                    sql.Append(@"[dbo].[Ansprechpartner_Zeit].[dbMain] = @dbMain");
                    needsKomma = true;
                }
                sql.Append(@" OUTPUT ");
                sql.Append(@"Inserted.[Pl_Id] AS [Pl_Id]");
                sql.Append(@",Inserted.[Zt_Id] AS [Zt_Id]");
                sql.Append(@",Inserted.[Asp_Zustaendigkeit] AS [Asp_Zustaendigkeit]");
                sql.Append(@",Inserted.[Asp_Telefon1] AS [Asp_Telefon1]");
                sql.Append(@",Inserted.[Asp_Telefon2] AS [Asp_Telefon2]");
                sql.Append(@",Inserted.[Asp_Fax] AS [Asp_Fax]");
                sql.Append(@",Inserted.[dbMain] AS [dbMain]");
                sql.Append(@",Inserted.[RowVersion] AS [RowVersion]");
                sql.Append(@" INTO @tmpTab ");
                // The key and RowVersion filters make this a no-op when the row is missing or its
                // stored RowVersion is newer. In both cases @tmpTab stays empty.
                sql.Append(@" WHERE [dbo].[Ansprechpartner_Zeit].[Pl_Id] = @Pl_Id");
                sql.Append(@" AND [dbo].[Ansprechpartner_Zeit].[Zt_Id] = @Zt_Id");
                sql.Append(@" AND [dbo].[Ansprechpartner_Zeit].[RowVersion] <= @RowVersion");
                sql.Append(@"; ");
                // The insert runs only if the update touched nothing and no row with these keys
                // exists at all. A row that exists with a newer RowVersion is therefore neither
                // updated nor inserted, and the final SELECT returns no rows.
                sql.Append(@" IF 0 = (SELECT COUNT_BIG(*) FROM @tmpTab) ");
                sql.Append(@" AND 0 = (SELECT COUNT_BIG(*) FROM [dbo].[Ansprechpartner_Zeit] ");
                sql.Append(@" WHERE [dbo].[Ansprechpartner_Zeit].[Pl_Id] = @Pl_Id");
                sql.Append(@" AND [dbo].[Ansprechpartner_Zeit].[Zt_Id] = @Zt_Id");
                sql.Append(@")");
                sql.Append(@"INSERT INTO [dbo].[Ansprechpartner_Zeit](");
                needsKomma = false;
                if (poco.GetIsValidFast("Pl_Id"))
                {
                    sql.Append(needsKomma ? ", " : "");
                    sql.Append(@"[dbo].[Ansprechpartner_Zeit].[Pl_Id]");
                    needsKomma = true;
                }
                if (poco.GetIsValidFast("Zt_Id"))
                {
                    sql.Append(needsKomma ? ", " : "");
                    sql.Append(@"[dbo].[Ansprechpartner_Zeit].[Zt_Id]");
                    needsKomma = true;
                }
                if (poco.GetIsValidFast("Asp_Zustaendigkeit"))
                {
                    sql.Append(needsKomma ? ", " : "");
                    sql.Append(@"[dbo].[Ansprechpartner_Zeit].[Asp_Zustaendigkeit]");
                    needsKomma = true;
                }
                if (poco.GetIsValidFast("Asp_Telefon1"))
                {
                    sql.Append(needsKomma ? ", " : "");
                    sql.Append(@"[dbo].[Ansprechpartner_Zeit].[Asp_Telefon1]");
                    needsKomma = true;
                }
                if (poco.GetIsValidFast("Asp_Telefon2"))
                {
                    sql.Append(needsKomma ? ", " : "");
                    sql.Append(@"[dbo].[Ansprechpartner_Zeit].[Asp_Telefon2]");
                    needsKomma = true;
                }
                if (poco.GetIsValidFast("Asp_Fax"))
                {
                    sql.Append(needsKomma ? ", " : "");
                    sql.Append(@"[dbo].[Ansprechpartner_Zeit].[Asp_Fax]");
                    needsKomma = true;
                }
                if (poco.GetIsValidFast("dbMain"))
                {
                    sql.Append(needsKomma ? ", " : "");
                    sql.Append(@"[dbo].[Ansprechpartner_Zeit].[dbMain]");
                    needsKomma = true;
                }
                sql.Append(@") OUTPUT ");
                sql.Append(@"Inserted.[Pl_Id] AS [Pl_Id]");
                sql.Append(@",Inserted.[Zt_Id] AS [Zt_Id]");
                sql.Append(@",Inserted.[Asp_Zustaendigkeit] AS [Asp_Zustaendigkeit]");
                sql.Append(@",Inserted.[Asp_Telefon1] AS [Asp_Telefon1]");
                sql.Append(@",Inserted.[Asp_Telefon2] AS [Asp_Telefon2]");
                sql.Append(@",Inserted.[Asp_Fax] AS [Asp_Fax]");
                sql.Append(@",Inserted.[dbMain] AS [dbMain]");
                sql.Append(@",Inserted.[RowVersion] AS [RowVersion]");
                sql.Append(@" INTO @tmpTab ");
                sql.Append(@"VALUES (");
                needsKomma = false;
                if (poco.GetIsValidFast("Pl_Id"))
                {
                    sql.Append(needsKomma ? ", " : "");
                    sql.Append(@"@Pl_Id");
                    needsKomma = true;
                }
                if (poco.GetIsValidFast("Zt_Id"))
                {
                    sql.Append(needsKomma ? ", " : "");
                    sql.Append(@"@Zt_Id");
                    needsKomma = true;
                }
                if (poco.GetIsValidFast("Asp_Zustaendigkeit"))
                {
                    sql.Append(needsKomma ? ", " : "");
                    sql.Append(@"@Asp_Zustaendigkeit");
                    needsKomma = true;
                }
                if (poco.GetIsValidFast("Asp_Telefon1"))
                {
                    sql.Append(needsKomma ? ", " : "");
                    sql.Append(@"@Asp_Telefon1");
                    needsKomma = true;
                }
                if (poco.GetIsValidFast("Asp_Telefon2"))
                {
                    sql.Append(needsKomma ? ", " : "");
                    sql.Append(@"@Asp_Telefon2");
                    needsKomma = true;
                }
                if (poco.GetIsValidFast("Asp_Fax"))
                {
                    sql.Append(needsKomma ? ", " : "");
                    sql.Append(@"@Asp_Fax");
                    needsKomma = true;
                }
                if (poco.GetIsValidFast("dbMain"))
                {
                    sql.Append(needsKomma ? ", " : "");
                    sql.Append(@"@dbMain");
                    needsKomma = true;
                }
                sql.Append(@"); ");
                sql.Append(@"SELECT * FROM @tmpTab;");
            }
            // Parameters are created for the same valid fields the SQL text refers to, so each
            // placeholder gets a matching declared parameter for the caller to fill.
            var params_ = new List<DbParameter>();
            if (poco.GetIsValidFast("Pl_Id"))
            {
                params_.Add(connection.CreateParameter("@Pl_Id", DbType.Int32, 4, 10, 0));
            }
            if (poco.GetIsValidFast("Zt_Id"))
            {
                params_.Add(connection.CreateParameter("@Zt_Id", DbType.Int32, 4, 10, 0));
            }
            if (poco.GetIsValidFast("Asp_Zustaendigkeit"))
            {
                params_.Add(connection.CreateParameter("@Asp_Zustaendigkeit", DbType.String, 50, 0, 0));
            }
            if (poco.GetIsValidFast("Asp_Telefon1"))
            {
                params_.Add(connection.CreateParameter("@Asp_Telefon1", DbType.String, 50, 0, 0));
            }
            if (poco.GetIsValidFast("Asp_Telefon2"))
            {
                params_.Add(connection.CreateParameter("@Asp_Telefon2", DbType.String, 50, 0, 0));
            }
            if (poco.GetIsValidFast("Asp_Fax"))
            {
                params_.Add(connection.CreateParameter("@Asp_Fax", DbType.String, 50, 0, 0));
            }
            if (poco.GetIsValidFast("dbMain"))
            {
                params_.Add(connection.CreateParameter("@dbMain", DbType.Int16, 2, 5, 0));
            }
            if (poco.GetIsValidFast("RowVersion"))
            {
                params_.Add(connection.CreateParameter("@RowVersion", DbType.Binary, 8, 0, 0));
            }
            return connection.CreateCommand(sql.ToString(), CommandType.Text, params_.ToArray());
        }
        /// <summary>
        /// Opens its own connection through the sequence overload. Returns the first row the upsert
        /// sends back, or null when the RowVersion check blocked the write.
        /// </summary>
        public AnsprechpartnerZeitPoco InsertOrUpdateAnsprechpartnerZeit(AnsprechpartnerZeitPoco poco)
        {
            return InsertOrUpdatePreparedAnsprechpartnerZeit(poco.AsEnumerable()).FirstOrDefault();
        }
        /// <summary>
        /// Same as the overload above, on the caller's connection. FirstOrDefault pulls only the
        /// first item from the lazy iterator, and disposing that enumerator runs the iterator's
        /// finally, which disposes the command.
        /// </summary>
        public AnsprechpartnerZeitPoco InsertOrUpdateAnsprechpartnerZeit(IDatabaseConnection connection, AnsprechpartnerZeitPoco poco)
        {
            return InsertOrUpdatePreparedAnsprechpartnerZeit(connection, poco.AsEnumerable()).FirstOrDefault();
        }
        public IEnumerable<AnsprechpartnerZeitPoco> InsertOrUpdatePreparedAnsprechpartnerZeit(IEnumerable<AnsprechpartnerZeitPoco> pocos)
        {
            // ToList forces the lazy iterator to run all pocos before the using block disposes the
            // connection. Returning the bare iterator would run it after the connection is gone.
            using (var transaction = DatabaseConnectionsManager.CreateConnection())
            {
                return InsertOrUpdatePreparedAnsprechpartnerZeit(transaction, pocos).ToList();
            }
        }
        /// <summary>
        /// The command is built from each poco's own valid fields, so no row reuses another row's
        /// values.
        /// </summary>
        public IEnumerable<AnsprechpartnerZeitPoco> InsertOrUpdatePreparedAnsprechpartnerZeit(IDatabaseConnection connection, IEnumerable<AnsprechpartnerZeitPoco> pocos)
        {
            // Holds the command for the poco being processed. It is declared outside the loop so
            // the finally block can dispose the last one.
            IDatabaseCommand preparedCommand = null;
            try
            {
                // This is an iterator: nothing is executed until the caller enumerates it, and
                // each poco is written only when its rows are requested.
                foreach (var p in pocos)
                {
                    // Each poco can have a different set of valid fields, so its SQL differs. The
                    // previous command is disposed before a new one is built.
                    if ((preparedCommand != null))
                    {
                        preparedCommand.Dispose();
                    }
                    preparedCommand = CreateInsertOrUpdateCommand(connection, p);
                    // The command is prepared first and its values are set afterwards. Only fields
                    // valid on this poco are bound, which matches the parameters
                    // CreateInsertOrUpdateCommand declared for it.
                    preparedCommand.Prepare();
                    if (p.GetIsValidFast("Pl_Id"))
                    {
                        preparedCommand["@Pl_Id"] = p.Pl_Id;
                    }
                    if (p.GetIsValidFast("Zt_Id"))
                    {
                        preparedCommand["@Zt_Id"] = p.Zt_Id;
                    }
                    if (p.GetIsValidFast("Asp_Zustaendigkeit"))
                    {
                        preparedCommand["@Asp_Zustaendigkeit"] = p.Asp_Zustaendigkeit;
                    }
                    if (p.GetIsValidFast("Asp_Telefon1"))
                    {
                        preparedCommand["@Asp_Telefon1"] = p.Asp_Telefon1;
                    }
                    if (p.GetIsValidFast("Asp_Telefon2"))
                    {
                        preparedCommand["@Asp_Telefon2"] = p.Asp_Telefon2;
                    }
                    if (p.GetIsValidFast("Asp_Fax"))
                    {
                        preparedCommand["@Asp_Fax"] = p.Asp_Fax;
                    }
                    if (p.GetIsValidFast("dbMain"))
                    {
                        preparedCommand["@dbMain"] = p.dbMain;
                    }
                    if (p.GetIsValidFast("RowVersion"))
                    {
                        preparedCommand["@RowVersion"] = p.RowVersion;
                    }
                    using (var reader = connection.ExecuteReader(preparedCommand))
                    {
                        // The rows are read into a list before yielding. With a blocked or stale
                        // write the list is empty and nothing is yielded for that poco.
                        foreach (var poco in GetAll(reader, IsAnsprechpartner_Zeit, CreateNewAnsprechpartner_ZeitPoco).ToList())
                        {
                            yield return poco;
                        }
                    }
                }
            }
            finally
            {
                // Runs when enumeration finishes, throws, or is stopped early by the caller
                // disposing the enumerator, so the last command is always released.
                if ((preparedCommand != null))
                {
                    preparedCommand.Dispose();
                }
            }
        }
        /// <summary>
        /// Opens and disposes its own connection around the connection-taking delete.
        /// </summary>
        public void DeletePreparedAnsprechpartnerZeit(IEnumerable<AnsprechpartnerZeitPoco> pocos)
        {
            using (var connection = DatabaseConnectionsManager.CreateConnection())
            {
                DeletePreparedAnsprechpartnerZeit(connection, pocos);
            }
        }
        public void DeletePreparedAnsprechpartnerZeit(IDatabaseConnection connection, IEnumerable<AnsprechpartnerZeitPoco> pocos)
        {
            // Deletes by the two key columns only. A key pair that matches no row affects zero
            // rows and does not fail.
            var sql = @"DELETE FROM [dbo].[Ansprechpartner_Zeit]  
                           WHERE [dbo].[Ansprechpartner_Zeit].[Pl_Id] = @Pl_Id
                             AND [dbo].[Ansprechpartner_Zeit].[Zt_Id] = @Zt_Id
                            ";
            // Unlike the upsert, one command with fixed SQL serves every poco, because only the
            // two key values change between rows.
            using (var preparedCommand = connection.CreateCommand(sql, CommandType.Text, new[] {
                                connection.CreateParameter("@Pl_Id", DbType.Int32, 4, 10, 0),
                                connection.CreateParameter("@Zt_Id", DbType.Int32, 4, 10, 0)}))
            {
                preparedCommand.Prepare();
                // For each poco the two key parameters are overwritten on the shared prepared
                // command, which is then executed.
                pocos.AllExecute(p =>
                {
                    preparedCommand["@Pl_Id"] = p.Pl_Id;
                    preparedCommand["@Zt_Id"] = p.Zt_Id;
                    connection.ExecuteNonQuery(preparedCommand);
                });
            }
        }
        /// <summary>
        /// Opens a connection, asks for the lookup id of Ansprechpartner_Zeit, and disposes the
        /// connection again. The result is nullable.
        /// </summary>
        public int? GetLookupIdAnsprechpartnerZeit(bool startTransaction)
        {
            using (var connection = DatabaseConnectionsManager.CreateConnection())
            {
                return GetLookupIdAnsprechpartnerZeit(connection, startTransaction);
            }
        }
        /// <summary>
        /// Passes the table name "Ansprechpartner_Zeit" and the startTransaction flag to
        /// GetLookupId and returns its result unchanged.
        /// </summary>
        public int? GetLookupIdAnsprechpartnerZeit(IDatabaseConnection connection, bool startTransaction)
        {
            return GetLookupId(connection, "Ansprechpartner_Zeit", startTransaction);
        }
        /// <summary>
        /// Extension point for derived classes. The base returns an empty string, so it adds no
        /// join text.
        /// </summary>
        protected virtual string LAP_ZeitJoin
        {
            get { return string.Empty; }
        }
        /// <summary>
        /// Extension point for derived classes. The base returns the requested ordering unchanged.
        /// </summary>
        protected virtual string GetLAP_ZeitOrderBy(string orderBy)
        {
            return orderBy;
        }
        /// <summary>
        /// Reads all six LAP_Zeit columns by name. The religion id and the two religion dates go
        /// through nullable readers, so database NULLs become null properties.
        /// </summary>
        protected LAPZeitPoco CreateNewLAP_ZeitPoco(DbDataReader dbDataReader)
        {
            return new LAPZeitPoco()
            {
                Pl_Id = dbDataReader.GetInt32("Pl_Id"),
                Zt_Id = dbDataReader.GetInt32("Zt_Id"),
                LapZt_Religion = dbDataReader.GetNullableInt32("LapZt_Religion"),
                LapZt_Religion_Eintritt = dbDataReader.GetNullableDateTime("LapZt_Religion_Eintritt"),
                LapZt_Religion_Austritt = dbDataReader.GetNullableDateTime("LapZt_Religion_Austritt"),
                LapZt_Beruf = dbDataReader.GetString("LapZt_Beruf")
            };
        }
        /// <summary>
        /// Reads only the columns the template marks as valid. All other properties keep their
        /// defaults, so the result's valid fields follow the template.
        /// </summary>
        protected LAPZeitPoco CreateNewLAP_ZeitPocoByTemplate(DbDataReader dbDataReader, LAPZeitPoco template)
        {
            if ((template != null && template.ValidProperties != null))
            {
                var poco = new LAPZeitPoco();
                if (template.GetIsValidFast("Pl_Id"))
                {
                    poco.Pl_Id = dbDataReader.GetInt32("Pl_Id");
                }
                if (template.GetIsValidFast("Zt_Id"))
                {
                    poco.Zt_Id = dbDataReader.GetInt32("Zt_Id");
                }
                if (template.GetIsValidFast("LapZt_Religion"))
                {
                    poco.LapZt_Religion = dbDataReader.GetNullableInt32("LapZt_Religion");
                }
                if (template.GetIsValidFast("LapZt_Religion_Eintritt"))
                {
                    poco.LapZt_Religion_Eintritt = dbDataReader.GetNullableDateTime("LapZt_Religion_Eintritt");
                }
                if (template.GetIsValidFast("LapZt_Religion_Austritt"))
                {
                    poco.LapZt_Religion_Austritt = dbDataReader.GetNullableDateTime("LapZt_Religion_Austritt");
                }
                if (template.GetIsValidFast("LapZt_Beruf"))
                {
                    poco.LapZt_Beruf = dbDataReader.GetString("LapZt_Beruf");
                }
                return poco;
            }
            // With no template, or a template without ValidProperties, every column is read as in
            // CreateNewLAP_ZeitPoco.
            return CreateNewLAP_ZeitPoco(dbDataReader);
        }
        /// <summary>
        /// Returns the SELECT column list matching the template's valid fields, each qualified with
        /// LAP_ZeitTableName. Without a usable template it returns LAP_ZeitDefaulSqlColums.
        /// </summary>
        protected static string GetLAP_ZeitDefaulSqlColumsFromTemplate(LAPZeitPoco template)
        {
            if ((template != null && template.ValidProperties != null))
            {
                var sbSql = new StringBuilder();
                string tableName = LAP_ZeitTableName;
                if (template.GetIsValidFast("Pl_Id"))
                {
                    sbSql.AppendFormat("{0}.[{1}],", tableName, @"Pl_Id");
                }
                if (template.GetIsValidFast("Zt_Id"))
                {
                    sbSql.AppendFormat("{0}.[{1}],", tableName, @"Zt_Id");
                }
                if (template.GetIsValidFast("LapZt_Religion"))
                {
                    sbSql.AppendFormat("{0}.[{1}],", tableName, @"LapZt_Religion");
                }
                if (template.GetIsValidFast("LapZt_Religion_Eintritt"))
                {
                    sbSql.AppendFormat("{0}.[{1}],", tableName, @"LapZt_Religion_Eintritt");
                }
                if (template.GetIsValidFast("LapZt_Religion_Austritt"))
                {
                    sbSql.AppendFormat("{0}.[{1}],", tableName, @"LapZt_Religion_Austritt");
                }
                if (template.GetIsValidFast("LapZt_Beruf"))
                {
                    sbSql.AppendFormat("{0}.[{1}],", tableName, @"LapZt_Beruf");
                }
                // Every entry is appended with a trailing comma, so the last comma is cut here.
                // For example, with Pl_Id and LapZt_Beruf valid the list becomes
                // "<table>.[Pl_Id],<table>.[LapZt_Beruf]". A template with no valid fields yields
                // an empty string.
                string sql = sbSql.ToString().Trim();
                if (((sql.Length > 0)
                            && sql.EndsWith(",")))
                {
                    sql = sql.Remove((sql.Length - 1));
                }
                return sql;
            }
            return LAP_ZeitDefaulSqlColums;
        }
        protected static bool IsLAP_Zeit(DbDataReader dbDataReader)
        {
            // A reader qualifies only if it has at least six columns (5 < FieldCount) and its
            // first six names match these names in this exact order. Extra columns after the sixth
            // are allowed, while a reader with five columns or reordered names is rejected.
            return (((((((5 < dbDataReader.FieldCount)
                        && (dbDataReader.GetName(0) == "Pl_Id"))
                        && (dbDataReader.GetName(1) == "Zt_Id"))
                        && (dbDataReader.GetName(2) == "LapZt_Religion"))
                        && (dbDataReader.GetName(3) == "LapZt_Religion_Eintritt"))
                        && (dbDataReader.GetName(4) == "LapZt_Religion_Austritt"))
                        && (dbDataReader.GetName(5) == "LapZt_Beruf"));
        }
        /// <summary>
        /// Creates a LAPZeitWatcher from the ServiceLocator, with CreateNewLAP_ZeitPoco as its row
        /// factory, so watched rows are mapped from every column.
        /// </summary>
        public WatcherBase<LAPZeitPoco> CreateLAPZeitWatcher()
        {
            return new LAPZeitWatcher(ServiceLocator, CreateNewLAP_ZeitPoco);
        }
    }
}
