/*
 * Writes KonzOrganGes pocos to the [dbo].[tKonzOrganGes] table as upserts and returns the stored
 * rows. For each poco, CreateInsertOrUpdateCommand builds SQL text that names only the fields the
 * poco reports valid through GetIsValidFast. Servers with major version 10 or later get one MERGE;
 * older servers get an UPDATE followed by a conditional INSERT. Both paths collect the affected
 * rows in the @tmpTab table variable and select them back. The connection-taking
 * InsertOrUpdatePreparedKonzOrganGes iterator prepares that command, fills in the parameter
 * values, executes it and yields the rows as pocos; the single-poco and connection-less overloads
 * all go through that iterator.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Pelriro.Shared.Core.Allgemein;

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    public abstract partial class PelriroAllgemeinDataLayerBase
    {
        #region KonzOrganGes

        /// <summary>
        /// Builds the upsert command for one poco but does not run it. Every field list repeats the
        /// same GetIsValidFast check in the same field order, so the SQL text, the parameter
        /// declarations and the caller's value assignments all cover the same set of fields. The id
        /// takes part only in matching: it appears in the MERGE source row and in the fallback
        /// WHERE clause, never in an UPDATE SET or INSERT column list. So a new row's id is decided
        /// by the database and reaches the caller only through the OUTPUT row.
        /// </summary>
        private static IDatabaseCommand CreateInsertOrUpdateCommand(IDatabaseConnection connection, KonzOrganGesPoco poco)
        {
            StringBuilder sb = new StringBuilder();
            // firstNeeded records whether the list being built already has an entry, so each later
            // entry is prefixed with ", " and the first is not. It is reset to false before every
            // new list. For a poco where only dcKey and dlTyp are valid, the SET list comes out as
            // "[dcKey] = source.[dcKey], [dlTyp] = source.[dlTyp]".
            Boolean firstNeeded = false;
            // The table variable always gets all thirteen columns, whichever fields are valid,
            // because both OUTPUT clauses below always write every column into it. Those OUTPUT
            // lists name no target columns, so their order must match the order declared here;
            // adding or moving a column means changing this declaration and every OUTPUT list
            // together.
            sb.Append("DECLARE @tmpTab table(");
            sb.Append("[idKonzOrganGes] int");
            sb.Append(",[dcKey] varchar(50)");
            sb.Append(",[flMandant] int");
            sb.Append(",[flMandantParent] int");
            sb.Append(",[dlLfdNr] int");
            sb.Append(",[ddGueltigVon] datetime");
            sb.Append(",[ddGueltigBis] datetime");
            sb.Append(",[dlTyp] int");
            sb.Append(",[dcInfo] varchar(255)");
            sb.Append(",[flMitCreated] int");
            sb.Append(",[flMitUpdated] int");
            sb.Append(",[ddCreated] datetime");
            sb.Append(",[ddUpdated] datetime");
            sb.Append("); ");
            // MERGE is available from SQL Server major version 10 on. Older servers take the else
            // branch, which gets the same result from two statements.
            if (connection.GetDatabaseVersion().Major >= 10)
            {
                sb.Append("MERGE [dbo].[tKonzOrganGes] ");
                // The MERGE source is a one-row derived table made only of parameters. Each
                // parameter is aliased to its column name, so the ON, SET and OUTPUT parts can
                // refer to source columns by name.
                sb.Append("USING (SELECT ");
                
                // Unlike the SET and INSERT lists below, the source row includes the id, because
                // the ON clause matches on it.
                if (poco.GetIsValidFast("idKonzOrganGes"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("@idKonzOrganGes AS [idKonzOrganGes]");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("dcKey"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("@dcKey AS [dcKey]");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("flMandant"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("@flMandant AS [flMandant]");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("flMandantParent"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("@flMandantParent AS [flMandantParent]");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("dlLfdNr"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("@dlLfdNr AS [dlLfdNr]");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("ddGueltigVon"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("@ddGueltigVon AS [ddGueltigVon]");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("ddGueltigBis"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("@ddGueltigBis AS [ddGueltigBis]");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("dlTyp"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("@dlTyp AS [dlTyp]");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("dcInfo"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("@dcInfo AS [dcInfo]");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("flMitCreated"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("@flMitCreated AS [flMitCreated]");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("flMitUpdated"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("@flMitUpdated AS [flMitUpdated]");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("ddCreated"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("@ddCreated AS [ddCreated]");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("ddUpdated"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("@ddUpdated AS [ddUpdated]");
                    firstNeeded = true;
                }
                sb.Append(") [source] ");
                // An existing row matches when it has the same id as the source row. For example,
                // a poco with id 7 updates row 7 if that row exists; if it does not, the WHEN NOT
                // MATCHED branch inserts a new row, and the id 7 is not written.
                sb.Append(" ON [dbo].[tKonzOrganGes].[idKonzOrganGes] = [source].[idKonzOrganGes]");
                sb.Append(" WHEN MATCHED");
                sb.Append(" THEN UPDATE SET ");
                // A new list starts, so the separator flag goes back to false; without this the
                // first SET entry would begin with a stray comma.
                firstNeeded = false;
                // The SET list leaves out the id, because it is the match key; only the other
                // valid fields are overwritten, and fields the poco does not mark valid keep their
                // stored values.
                if (poco.GetIsValidFast("dcKey"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("[dcKey] = source.[dcKey]");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("flMandant"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("[flMandant] = source.[flMandant]");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("flMandantParent"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("[flMandantParent] = source.[flMandantParent]");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("dlLfdNr"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("[dlLfdNr] = source.[dlLfdNr]");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("ddGueltigVon"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("[ddGueltigVon] = source.[ddGueltigVon]");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("ddGueltigBis"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("[ddGueltigBis] = source.[ddGueltigBis]");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("dlTyp"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("[dlTyp] = source.[dlTyp]");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("dcInfo"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("[dcInfo] = source.[dcInfo]");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("flMitCreated"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("[flMitCreated] = source.[flMitCreated]");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("flMitUpdated"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("[flMitUpdated] = source.[flMitUpdated]");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("ddCreated"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("[ddCreated] = source.[ddCreated]");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("ddUpdated"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("[ddUpdated] = source.[ddUpdated]");
                    firstNeeded = true;
                }
                // The INSERT column list and the VALUES list built after it must keep the same
                // field order, or values would land in the wrong columns.
                sb.Append(" WHEN NOT MATCHED THEN INSERT(");
                firstNeeded = false;
                if (poco.GetIsValidFast("dcKey"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("[dcKey]");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("flMandant"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("[flMandant]");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("flMandantParent"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("[flMandantParent]");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("dlLfdNr"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("[dlLfdNr]");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("ddGueltigVon"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("[ddGueltigVon]");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("ddGueltigBis"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("[ddGueltigBis]");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("dlTyp"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("[dlTyp]");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("dcInfo"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("[dcInfo]");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("flMitCreated"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("[flMitCreated]");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("flMitUpdated"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("[flMitUpdated]");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("ddCreated"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("[ddCreated]");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("ddUpdated"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("[ddUpdated]");
                    firstNeeded = true;
                }
                sb.Append(") VALUES (");
                firstNeeded = false;
                // VALUES reads the parameters directly rather than the source columns; both carry
                // the same values.
                if (poco.GetIsValidFast("dcKey"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("@dcKey");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("flMandant"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("@flMandant");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("flMandantParent"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("@flMandantParent");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("dlLfdNr"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("@dlLfdNr");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("ddGueltigVon"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("@ddGueltigVon");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("ddGueltigBis"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("@ddGueltigBis");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("dlTyp"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("@dlTyp");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("dcInfo"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("@dcInfo");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("flMitCreated"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("@flMitCreated");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("flMitUpdated"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("@flMitUpdated");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("ddCreated"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("@ddCreated");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("ddUpdated"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("@ddUpdated");
                    firstNeeded = true;
                }
                // In MERGE output, an inserted row has no Deleted values, so COALESCE falls back
                // to Inserted. An updated row has both, and Inserted wins, so the returned row
                // always shows the stored state after the statement. Nullable columns are read from
                // Inserted alone, so a column updated to NULL reports NULL.
                sb.Append(") OUTPUT ");
                sb.Append("COALESCE(Inserted.[idKonzOrganGes], Deleted.[idKonzOrganGes]) AS [idKonzOrganGes]");
                sb.Append(",Inserted.[dcKey] AS [dcKey]");
                sb.Append(",COALESCE(Inserted.[flMandant], Deleted.[flMandant]) AS [flMandant]");
                sb.Append(",COALESCE(Inserted.[flMandantParent], Deleted.[flMandantParent]) AS [flMandantParent]");
                sb.Append(",COALESCE(Inserted.[dlLfdNr], Deleted.[dlLfdNr]) AS [dlLfdNr]");
                sb.Append(",Inserted.[ddGueltigVon] AS [ddGueltigVon]");
                sb.Append(",Inserted.[ddGueltigBis] AS [ddGueltigBis]");
                sb.Append(",COALESCE(Inserted.[dlTyp], Deleted.[dlTyp]) AS [dlTyp]");
                sb.Append(",Inserted.[dcInfo] AS [dcInfo]");
                sb.Append(",COALESCE(Inserted.[flMitCreated], Deleted.[flMitCreated]) AS [flMitCreated]");
                sb.Append(",Inserted.[flMitUpdated] AS [flMitUpdated]");
                sb.Append(",COALESCE(Inserted.[ddCreated], Deleted.[ddCreated]) AS [ddCreated]");
                sb.Append(",Inserted.[ddUpdated] AS [ddUpdated]");
                // Sending the OUTPUT into @tmpTab instead of straight to the client gives this
                // path the same result shape as the older-server path, where two statements feed
                // the same table.
                sb.Append(" INTO @tmpTab; ");
                // This SELECT is the only result set the batch produces, and its column order is
                // the order of the @tmpTab declaration.
                sb.Append("SELECT * FROM @tmpTab; ");
            }
            else
            {
                // Older servers: update by id first, then insert only if the update touched no
                // row. The leading space separates this text from the table declaration that was
                // appended before it.
                sb.Append(" UPDATE [dbo].[tKonzOrganGes] SET " );
                firstNeeded = false;;
                // Same valid fields as the MERGE SET list, but assigned straight from parameters
                // and qualified with the table name.
                if (poco.GetIsValidFast("dcKey"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("[dbo].[tKonzOrganGes].[dcKey] = @dcKey");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("flMandant"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("[dbo].[tKonzOrganGes].[flMandant] = @flMandant");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("flMandantParent"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("[dbo].[tKonzOrganGes].[flMandantParent] = @flMandantParent");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("dlLfdNr"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("[dbo].[tKonzOrganGes].[dlLfdNr] = @dlLfdNr");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("ddGueltigVon"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("[dbo].[tKonzOrganGes].[ddGueltigVon] = @ddGueltigVon");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("ddGueltigBis"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("[dbo].[tKonzOrganGes].[ddGueltigBis] = @ddGueltigBis");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("dlTyp"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("[dbo].[tKonzOrganGes].[dlTyp] = @dlTyp");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("dcInfo"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("[dbo].[tKonzOrganGes].[dcInfo] = @dcInfo");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("flMitCreated"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("[dbo].[tKonzOrganGes].[flMitCreated] = @flMitCreated");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("flMitUpdated"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("[dbo].[tKonzOrganGes].[flMitUpdated] = @flMitUpdated");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("ddCreated"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("[dbo].[tKonzOrganGes].[ddCreated] = @ddCreated");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("ddUpdated"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("[dbo].[tKonzOrganGes].[ddUpdated] = @ddUpdated");
                    firstNeeded = true;
                }
                // Every output column here reads Inserted, which for an UPDATE holds the values
                // after the change, so no COALESCE with Deleted is needed.
                sb.Append(" OUTPUT ");
                sb.Append("Inserted.[idKonzOrganGes] AS [idKonzOrganGes]");
                sb.Append(",Inserted.[dcKey] AS [dcKey]");
                sb.Append(",Inserted.[flMandant] AS [flMandant]");
                sb.Append(",Inserted.[flMandantParent] AS [flMandantParent]");
                sb.Append(",Inserted.[dlLfdNr] AS [dlLfdNr]");
                sb.Append(",Inserted.[ddGueltigVon] AS [ddGueltigVon]");
                sb.Append(",Inserted.[ddGueltigBis] AS [ddGueltigBis]");
                sb.Append(",Inserted.[dlTyp] AS [dlTyp]");
                sb.Append(",Inserted.[dcInfo] AS [dcInfo]");
                sb.Append(",Inserted.[flMitCreated] AS [flMitCreated]");
                sb.Append(",Inserted.[flMitUpdated] AS [flMitUpdated]");
                sb.Append(",Inserted.[ddCreated] AS [ddCreated]");
                sb.Append(",Inserted.[ddUpdated] AS [ddUpdated]");
                sb.Append(" INTO @tmpTab ");
                // This filter decides which rows the UPDATE touches, and with that whether @tmpTab
                // is still empty when the next statement checks it.
                sb.Append(" WHERE [dbo].[tKonzOrganGes].[idKonzOrganGes] = @idKonzOrganGes");
                sb.Append("; ");
                // A count of zero means the UPDATE found no row with that id, and only then does
                // the INSERT run. If the update changed any row, @tmpTab already holds it and the
                // insert is skipped, so the final SELECT returns either the updated rows or the
                // one inserted row.
                sb.Append(" IF 0 = (SELECT COUNT_BIG(*) FROM @tmpTab) ");
                // T-SQL puts the INSERT's OUTPUT ... INTO clause between the column list and
                // VALUES, which is why the VALUES list is appended only after the OUTPUT part.
                sb.Append("INSERT INTO [dbo].[tKonzOrganGes](");
                firstNeeded = false;
                if (poco.GetIsValidFast("dcKey"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("[dbo].[tKonzOrganGes].[dcKey]");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("flMandant"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("[dbo].[tKonzOrganGes].[flMandant]");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("flMandantParent"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("[dbo].[tKonzOrganGes].[flMandantParent]");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("dlLfdNr"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("[dbo].[tKonzOrganGes].[dlLfdNr]");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("ddGueltigVon"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("[dbo].[tKonzOrganGes].[ddGueltigVon]");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("ddGueltigBis"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("[dbo].[tKonzOrganGes].[ddGueltigBis]");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("dlTyp"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("[dbo].[tKonzOrganGes].[dlTyp]");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("dcInfo"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("[dbo].[tKonzOrganGes].[dcInfo]");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("flMitCreated"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("[dbo].[tKonzOrganGes].[flMitCreated]");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("flMitUpdated"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("[dbo].[tKonzOrganGes].[flMitUpdated]");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("ddCreated"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("[dbo].[tKonzOrganGes].[ddCreated]");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("ddUpdated"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("[dbo].[tKonzOrganGes].[ddUpdated]");
                    firstNeeded = true;
                }
                // Inserted here is the newly added row, including the id the database gave it.
                sb.Append(") OUTPUT ");
                sb.Append("Inserted.[idKonzOrganGes] AS [idKonzOrganGes]");
                sb.Append(",Inserted.[dcKey] AS [dcKey]");
                sb.Append(",Inserted.[flMandant] AS [flMandant]");
                sb.Append(",Inserted.[flMandantParent] AS [flMandantParent]");
                sb.Append(",Inserted.[dlLfdNr] AS [dlLfdNr]");
                sb.Append(",Inserted.[ddGueltigVon] AS [ddGueltigVon]");
                sb.Append(",Inserted.[ddGueltigBis] AS [ddGueltigBis]");
                sb.Append(",Inserted.[dlTyp] AS [dlTyp]");
                sb.Append(",Inserted.[dcInfo] AS [dcInfo]");
                sb.Append(",Inserted.[flMitCreated] AS [flMitCreated]");
                sb.Append(",Inserted.[flMitUpdated] AS [flMitUpdated]");
                sb.Append(",Inserted.[ddCreated] AS [ddCreated]");
                sb.Append(",Inserted.[ddUpdated] AS [ddUpdated]");
                sb.Append(" INTO @tmpTab ");
                sb.Append("VALUES (");
                // The VALUES list follows the same field order as the column list above.
                firstNeeded = false;
                if (poco.GetIsValidFast("dcKey"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("@dcKey");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("flMandant"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("@flMandant");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("flMandantParent"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("@flMandantParent");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("dlLfdNr"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("@dlLfdNr");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("ddGueltigVon"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("@ddGueltigVon");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("ddGueltigBis"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("@ddGueltigBis");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("dlTyp"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("@dlTyp");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("dcInfo"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("@dcInfo");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("flMitCreated"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("@flMitCreated");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("flMitUpdated"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("@flMitUpdated");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("ddCreated"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("@ddCreated");
                    firstNeeded = true;
                }

                if (poco.GetIsValidFast("ddUpdated"))
                {
                    sb.Append(firstNeeded ? ", " : "");
                    sb.Append("@ddUpdated");
                    firstNeeded = true;
                }
                sb.Append("); ");
                // Whichever statement ran, @tmpTab now holds the affected rows, and this SELECT
                // hands them back in the same columns as the MERGE path.
                sb.Append("SELECT * FROM @tmpTab;");
            }
            // Parameters are declared under the same validity checks and in the same order as the
            // placeholders in the text. Their values are assigned by the caller after Prepare.
            List<DbParameter> parameters = new List<DbParameter>();
            if (poco.GetIsValidFast("idKonzOrganGes"))
            {
                // The numeric arguments for int parameters, 4, 10 and 0, line up with SQL Server's
                // int type: four bytes, ten digits, no scale.
                parameters.Add(connection.CreateParameter("@idKonzOrganGes", DbType.Int32, 4, 10, 0));
            }

            if (poco.GetIsValidFast("dcKey"))
            {
                // 50 matches the varchar(50) width that @tmpTab declares for dcKey.
                parameters.Add(connection.CreateParameter("@dcKey", DbType.String, 50, 0, 0));
            }

            if (poco.GetIsValidFast("flMandant"))
            {
                parameters.Add(connection.CreateParameter("@flMandant", DbType.Int32, 4, 10, 0));
            }

            if (poco.GetIsValidFast("flMandantParent"))
            {
                parameters.Add(connection.CreateParameter("@flMandantParent", DbType.Int32, 4, 10, 0));
            }

            if (poco.GetIsValidFast("dlLfdNr"))
            {
                parameters.Add(connection.CreateParameter("@dlLfdNr", DbType.Int32, 4, 10, 0));
            }

            if (poco.GetIsValidFast("ddGueltigVon"))
            {
                // The arguments 8, 23 and 3 line up with SQL Server's datetime type: eight bytes,
                // 23 digits, three fractional digits.
                parameters.Add(connection.CreateParameter("@ddGueltigVon", DbType.DateTime, 8, 23, 3));
            }

            if (poco.GetIsValidFast("ddGueltigBis"))
            {
                parameters.Add(connection.CreateParameter("@ddGueltigBis", DbType.DateTime, 8, 23, 3));
            }

            if (poco.GetIsValidFast("dlTyp"))
            {
                parameters.Add(connection.CreateParameter("@dlTyp", DbType.Int32, 4, 10, 0));
            }

            if (poco.GetIsValidFast("dcInfo"))
            {
                // 255 matches the varchar(255) width that @tmpTab declares for dcInfo.
                parameters.Add(connection.CreateParameter("@dcInfo", DbType.String, 255, 0, 0));
            }

            if (poco.GetIsValidFast("flMitCreated"))
            {
                parameters.Add(connection.CreateParameter("@flMitCreated", DbType.Int32, 4, 10, 0));
            }

            if (poco.GetIsValidFast("flMitUpdated"))
            {
                parameters.Add(connection.CreateParameter("@flMitUpdated", DbType.Int32, 4, 10, 0));
            }

            if (poco.GetIsValidFast("ddCreated"))
            {
                parameters.Add(connection.CreateParameter("@ddCreated", DbType.DateTime, 8, 23, 3));
            }

            if (poco.GetIsValidFast("ddUpdated"))
            {
                parameters.Add(connection.CreateParameter("@ddUpdated", DbType.DateTime, 8, 23, 3));
            }
            // The finished text and parameter array become one text command on the passed
            // connection; preparing and executing it is left to the caller.
            return connection.CreateCommand(sb.ToString(), CommandType.Text, parameters.ToArray());
        }        

        /// <summary>
        /// Creates or Updates a single KonzOrganGes in the database.
        /// This is an upsert function (an insert or update). The inserted or updated database data is returned.
        /// </summary>
        /// <param name="poco">KonzOrganGesPoco</param>
        /// <returns>Feedback from the database</returns>
        public KonzOrganGesPoco InsertOrUpdateKonzOrganGes(KonzOrganGesPoco poco)
        {
            // Wraps the single poco and hands it to the connection-less batch overload, which
            // finishes all work on its own connection before returning. FirstOrDefault takes the
            // first row read back for the poco, or the type's default if no row came back.
            return InsertOrUpdatePreparedKonzOrganGes(poco.AsEnumerable()).FirstOrDefault();
        }

        /// <summary>
        /// Creates or Updates a single KonzOrganGes in the database.
        /// This is an upsert function (an insert or update). The inserted or updated database data is returned.
        /// </summary>
        /// <param name="connection">Database connection.</param>
        /// <param name="poco">KonzOrganGesPoco</param>
        /// <returns>Feedback from the database</returns>
        public KonzOrganGesPoco InsertOrUpdateKonzOrganGes(IDatabaseConnection connection, KonzOrganGesPoco poco)
        {
            // Uses the caller's connection. FirstOrDefault drives the lazy batch overload only as
            // far as its first result and then disposes the enumerator, which runs the iterator's
            // finally block and releases the command.
            return InsertOrUpdatePreparedKonzOrganGes(connection, poco.AsEnumerable()).FirstOrDefault();
        }

        /// <summary>
        /// Used to create or update the passed KonzOrganGes objects in the database.
        /// The sql command is created once per passed IEnumerable, prepared and then used for each passed poco.
        /// This is so that the overhead of beginning and setting up the command object is only born once.
        /// This method has a noticable speed increase when many pocos are passed.
        /// In addition, the created or updated pocos are then returned by this method.
        /// </summary>
        /// <param name="pocos">The KonzOrganGes objects to create or update.</param>
        public IEnumerable<KonzOrganGesPoco> InsertOrUpdatePreparedKonzOrganGes(IEnumerable<KonzOrganGesPoco> pocos)
        {
            // The connection belongs to this call and is disposed when the using block ends.
            using (var connection = DatabaseConnectionsManager.CreateConnection())
            {
                // ToList is required here: the overload called is a lazy iterator, so without
                // forcing it inside the using block the connection would be disposed before any
                // command ran. Every poco is written before the connection closes, and the caller
                // gets a finished list.
                return InsertOrUpdatePreparedKonzOrganGes(connection, pocos).ToList();
            }
        }

        /// <summary>
        /// Used to create or update the passed KonzOrganGes objects in the database.
        /// The command is built from each poco's own valid fields, so no row reuses another row's values.
        /// In addition, the created or updated pocos are then returned by this method.
        /// </summary>
        /// <param name="connection">Database connection.</param>
        /// <param name="pocos">The KonzOrganGes objects to create or update.</param>
        public IEnumerable<KonzOrganGesPoco> InsertOrUpdatePreparedKonzOrganGes(IDatabaseConnection connection, IEnumerable<KonzOrganGesPoco> pocos)
        {
            // This method is an iterator, so nothing runs until the caller enumerates it. The
            // finally block runs when enumeration ends or the enumerator is disposed, and only
            // then is the last command released.
            IDatabaseCommand preparedCommand = null;
            try
            {
                // pocos is enumerated once, in step with the caller. The first poco's command runs
                // when the caller asks for the first result, and each later poco is written only
                // after the caller has taken all rows of the previous one. If the caller stops
                // early, the remaining pocos are not written.
                foreach (var poco in pocos)
                {
                    // The command is built from each poco's own valid fields, so no row reuses another
                    // row's values. An empty sequence creates no command and returns nothing.
                    if (preparedCommand != null)
                    {
                        // Disposing the previous poco's command before building the next keeps at
                        // most one command alive at a time.
                        preparedCommand.Dispose();
                    }
                    preparedCommand = CreateInsertOrUpdateCommand(connection, poco);
                    // Prepare runs before any parameter value is set; the values below are then
                    // written into the prepared command.
                    preparedCommand.Prepare();

                    // Only parameters for valid fields are assigned, mirroring the checks used
                    // when the command was built.
                    if (poco.GetIsValidFast("idKonzOrganGes"))
                    {
                        // Each parameter name here must match one declared in
                        // CreateInsertOrUpdateCommand under the same validity check, because the
                        // indexer sets values by name.
                        preparedCommand["@idKonzOrganGes"] = poco.idKonzOrganGes;
                    }

                    if (poco.GetIsValidFast("dcKey"))
                    {
                        preparedCommand["@dcKey"] = poco.dcKey;
                    }

                    if (poco.GetIsValidFast("flMandant"))
                    {
                        preparedCommand["@flMandant"] = poco.flMandant;
                    }

                    if (poco.GetIsValidFast("flMandantParent"))
                    {
                        preparedCommand["@flMandantParent"] = poco.flMandantParent;
                    }

                    if (poco.GetIsValidFast("dlLfdNr"))
                    {
                        preparedCommand["@dlLfdNr"] = poco.dlLfdNr;
                    }

                    if (poco.GetIsValidFast("ddGueltigVon"))
                    {
                        // Date fields are passed as they are on the poco; the datetime parameter
                        // declared for them decides how the server stores them.
                        preparedCommand["@ddGueltigVon"] = poco.ddGueltigVon;
                    }

                    if (poco.GetIsValidFast("ddGueltigBis"))
                    {
                        preparedCommand["@ddGueltigBis"] = poco.ddGueltigBis;
                    }

                    if (poco.GetIsValidFast("dlTyp"))
                    {
                        preparedCommand["@dlTyp"] = poco.dlTyp;
                    }

                    if (poco.GetIsValidFast("dcInfo"))
                    {
                        preparedCommand["@dcInfo"] = poco.dcInfo;
                    }

                    if (poco.GetIsValidFast("flMitCreated"))
                    {
                        preparedCommand["@flMitCreated"] = poco.flMitCreated;
                    }

                    if (poco.GetIsValidFast("flMitUpdated"))
                    {
                        preparedCommand["@flMitUpdated"] = poco.flMitUpdated;
                    }

                    if (poco.GetIsValidFast("ddCreated"))
                    {
                        preparedCommand["@ddCreated"] = poco.ddCreated;
                    }

                    if (poco.GetIsValidFast("ddUpdated"))
                    {
                        preparedCommand["@ddUpdated"] = poco.ddUpdated;
                    }
                    // Executing the command runs the whole batch; the rows come from the final
                    // SELECT over @tmpTab.
                    using (var resultReader = connection.ExecuteReader(preparedCommand))
                    {
                        // ToList reads all of this poco's rows before the first one is yielded, so
                        // the reader has been read to the end while the caller holds a result. The
                        // reader is disposed only after the last of these rows has been yielded.
                        foreach (var x in GetAll<KonzOrganGesPoco>(resultReader, IstKonzOrganGes,
                                                       CreateNewtKonzOrganGesPoco).ToList())
                        {
                            // Execution pauses here until the caller asks for the next item. The
                            // reader and the current command stay open during that pause.
                            yield return x;
                        }
                    }
                }
            }
            finally
            {
                // Only the last command built is still alive here, because each earlier one was
                // disposed when the next poco began. It is still null when pocos was empty.
                if (preparedCommand != null)
                    preparedCommand.Dispose();
            }
        }

        /// <summary>
        /// Deletes the passed objects in the database KonzOrganGes
        /// </summary>
        /// <param name="pocos">The KonzOrganGes objects to delete.</param>
        public void DeletePreparedKonzOrganGes(IEnumerable<KonzOrganGesPoco> pocos)
        {
            using (var connection = DatabaseConnectionsManager.CreateConnection())
            {
                // Same pattern as the upsert batch: the connection is created for this call and
                // disposed once the overload that takes a connection returns.
                DeletePreparedKonzOrganGes(connection, pocos);
            }
        }
        #endregion KonzOrganGes
    }
}
