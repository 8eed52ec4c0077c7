/*
 * Builds the SQL Server command that writes one Bankkonto row as an insert-or-update and returns
 * the stored row, and adds public entry points that hand single pocos or sequences to a
 * sequence-based overload taking a connection. CreateInsertOrUpdateCommand assembles the statement
 * text column by column, including a column only where poco.GetIsValidFast returns true for its
 * name, then adds a matching typed parameter for each included column. On a database whose major
 * version is 10 or above it emits one MERGE; below that it emits an UPDATE followed by a
 * conditional INSERT. Both forms compare the stored RowVersion with the supplied one before
 * changing an existing row, capture the written row through OUTPUT into the @tmpTab table
 * variable, and finish by selecting that table back, so the caller reads the outcome as an
 * ordinary result set.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.Common;
using System.Collections.Generic;
using System.Collections;
using System.Text;
using Daltetec.Framework.Shared.Core.BusinessEntities;
using Daltetec.Pelriro.Shared.Core.Allgemein;
using Daltetec.Pelriro.Shared.Core.OffenePosten;
using Daltetec.Framework.Shared.Core.Encryption;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using System.ServiceModel;
using Daltetec.Pelriro.Server.Core.DataLayerInterfaces;

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    /// <summary>
    /// Abstract base class for PelriroAllgemein Data Layer
    /// </summary>
    public abstract partial class PelriroAllgemeinDataLayerBase
    {
        /// <summary>
        /// Only builds the command and does not execute it; the returned command holds the SQL text
        /// and the parameter list. The SQL and the parameters are both driven by the same
        /// per-column GetIsValidFast checks, so every placeholder that appears in the text has a
        /// parameter of the same name in the list.
        /// </summary>
        private static IDatabaseCommand CreateInsertOrUpdateCommand(IDatabaseConnection connection, BankkontoPoco poco)
        {
            // The statement is built as one batch: a table variable declaration, the write
            // statement or statements, and a final SELECT. All of these must go to the server
            // together, because @tmpTab exists only for the duration of the batch.
            StringBuilder queryBuilder = new StringBuilder();
            // Separator flag reused for every comma-separated list in the statement. It is reset
            // to false before each new list, so the first included column gets no leading comma.
            // For example, if only Ba_Id and dcIBAN are valid, the SET list becomes "[Ba_Id] =
            // source.[Ba_Id], [dcIBAN] = source.[dcIBAN]".
            bool atClauseStarted = false;
            // @tmpTab always declares all 14 columns, whatever the poco marks as valid, so the
            // result set has the same shape on every call. Its column order must match every
            // OUTPUT list below column for column, because OUTPUT ... INTO is used without a
            // target column list. Adding a column therefore means changing this declaration and
            // each OUTPUT list together.
            queryBuilder.Append("DECLARE @tmpTab table(");
            queryBuilder.Append("[Bk_Id] int");
            queryBuilder.Append(",[Ba_Id] int");
            queryBuilder.Append(",[Bk_KtoNr] nvarchar(20)");
            queryBuilder.Append(",[Bk_Abw_Inhaber] nvarchar(50)");
            queryBuilder.Append(",[Bk_Asp] nvarchar(50)");
            queryBuilder.Append(",[Bk_Tel] nvarchar(20)");
            queryBuilder.Append(",[Bk_VorzugKz] smallint");
            queryBuilder.Append(",[diLastschrift] smallint");
            queryBuilder.Append(",[dcIBAN] nvarchar(50)");
            queryBuilder.Append(",[flAsp] int");
            // Declared as binary(8), so the RowVersion value that reaches the caller comes back as
            // eight raw bytes, the same width as the @RowVersion parameter created further down.
            queryBuilder.Append(",[RowVersion] binary(8)");
            queryBuilder.Append(",[flAdresse] int");
            queryBuilder.Append(",[dbSRZChanged] smallint");
            queryBuilder.Append(",[ddtSRZChanged] datetime");
            queryBuilder.Append("); ");
            // Major version 10 is SQL Server 2008, the first version with MERGE. A server that
            // reports a lower version takes the UPDATE-then-INSERT path in the else branch.
            if (connection.GetDatabaseVersion().Major >= 10)
            {
                // The MERGE statement requires a semicolon (';') as statement terminator. Otherwise, Error 10713 is reported when executing the statement.
                queryBuilder.Append("MERGE [dbo].[Bankkonto] ");
                // The MERGE source is a single row built from the parameters themselves, with each
                // parameter aliased to its column name. Later clauses refer to these aliases as
                // source.[column], so only columns included here can be used in the SET list and
                // the guard.
                queryBuilder.Append("USING (SELECT ");

                if (poco.GetIsValidFast("Bk_Id")) //BankkontoProperty.BkId
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("@Bk_Id AS [Bk_Id]");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("Ba_Id")) //BankkontoProperty.BaId
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("@Ba_Id AS [Ba_Id]");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("Bk_KtoNr")) //BankkontoProperty.BkKtonr
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("@Bk_KtoNr AS [Bk_KtoNr]");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("Bk_Abw_Inhaber")) //BankkontoProperty.BkAbwInhaber
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("@Bk_Abw_Inhaber AS [Bk_Abw_Inhaber]");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("Bk_Asp")) //BankkontoProperty.BkAsp
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("@Bk_Asp AS [Bk_Asp]");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("Bk_Tel")) //BankkontoProperty.BkTel
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("@Bk_Tel AS [Bk_Tel]");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("Bk_VorzugKz")) //BankkontoProperty.BkVorzugkz
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("@Bk_VorzugKz AS [Bk_VorzugKz]");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("diLastschrift")) //BankkontoProperty.DiLastschrift
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("@diLastschrift AS [diLastschrift]");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("dcIBAN")) //BankkontoProperty.DcIban
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("@dcIBAN AS [dcIBAN]");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("flAsp")) //BankkontoProperty.FlAsp
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("@flAsp AS [flAsp]");
                    atClauseStarted = true;
                }
                // RowVersion goes into the source row only so the WHEN MATCHED guard can compare
                // against it. It never appears in a SET list or an INSERT column list, so the
                // client never writes this column directly.
                if (poco.GetIsValidFast("RowVersion")) //BankkontoProperty.RowVersion
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("@RowVersion AS [RowVersion]");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("flAdresse")) //BankkontoProperty.FlAdresse
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("@flAdresse AS [flAdresse]");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("dbSRZChanged")) //BankkontoProperty.DbSrzChanged
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("@dbSRZChanged AS [dbSRZChanged]");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("ddtSRZChanged")) //BankkontoProperty.DdtSrzChanged
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("@ddtSRZChanged AS [ddtSRZChanged]");
                    atClauseStarted = true;
                }
                queryBuilder.Append(") [source] ");
                // Bk_Id is the match key. When a row with the same Bk_Id exists, the MATCHED
                // branch applies; otherwise the NOT MATCHED branch inserts a new row.
                queryBuilder.Append(" ON [dbo].[Bankkonto].[Bk_Id] = [source].[Bk_Id]");

                // The update runs only when the stored RowVersion is less than or equal to the
                // supplied one, as an 8-byte binary comparison. If the stored row is newer,
                // neither WHEN branch fires, because the row did match. Nothing is written, no
                // OUTPUT row is produced, and the final SELECT returns an empty set.
                queryBuilder.Append(" WHEN MATCHED AND [dbo].[Bankkonto].[RowVersion] <= source.[RowVersion]");
                queryBuilder.Append(" THEN UPDATE SET ");
                // The SET list deliberately starts at Ba_Id. Bk_Id is the key used in the ON
                // clause and is never reassigned, and RowVersion is left out as described above.
                atClauseStarted = false;
                if (poco.GetIsValidFast("Ba_Id")) //BankkontoProperty.BaId
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("[Ba_Id] = source.[Ba_Id]");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("Bk_KtoNr")) //BankkontoProperty.BkKtonr
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("[Bk_KtoNr] = source.[Bk_KtoNr]");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("Bk_Abw_Inhaber")) //BankkontoProperty.BkAbwInhaber
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("[Bk_Abw_Inhaber] = source.[Bk_Abw_Inhaber]");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("Bk_Asp")) //BankkontoProperty.BkAsp
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("[Bk_Asp] = source.[Bk_Asp]");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("Bk_Tel")) //BankkontoProperty.BkTel
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("[Bk_Tel] = source.[Bk_Tel]");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("Bk_VorzugKz")) //BankkontoProperty.BkVorzugkz
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("[Bk_VorzugKz] = source.[Bk_VorzugKz]");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("diLastschrift")) //BankkontoProperty.DiLastschrift
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("[diLastschrift] = source.[diLastschrift]");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("dcIBAN")) //BankkontoProperty.DcIban
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("[dcIBAN] = source.[dcIBAN]");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("flAsp")) //BankkontoProperty.FlAsp
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("[flAsp] = source.[flAsp]");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("flAdresse")) //BankkontoProperty.FlAdresse
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("[flAdresse] = source.[flAdresse]");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("dbSRZChanged")) //BankkontoProperty.DbSrzChanged
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("[dbSRZChanged] = source.[dbSRZChanged]");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("ddtSRZChanged")) //BankkontoProperty.DdtSrzChanged
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("[ddtSRZChanged] = source.[ddtSRZChanged]");
                    atClauseStarted = true;
                }
                // The INSERT column list and the VALUES list that follows are gated by the same
                // checks in the same order. This keeps their counts and positions equal, so each
                // @parameter lands in its matching column.
                queryBuilder.Append(" WHEN NOT MATCHED THEN INSERT(");
                atClauseStarted = false;
                // Bk_Id is inserted from the caller's value rather than left for the server to
                // supply. A new row therefore keeps the key that the ON clause just failed to
                // find.
                if (poco.GetIsValidFast("Bk_Id")) //BankkontoProperty.BkId
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("[Bk_Id]");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("Ba_Id")) //BankkontoProperty.BaId
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("[Ba_Id]");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("Bk_KtoNr")) //BankkontoProperty.BkKtonr
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("[Bk_KtoNr]");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("Bk_Abw_Inhaber")) //BankkontoProperty.BkAbwInhaber
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("[Bk_Abw_Inhaber]");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("Bk_Asp")) //BankkontoProperty.BkAsp
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("[Bk_Asp]");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("Bk_Tel")) //BankkontoProperty.BkTel
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("[Bk_Tel]");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("Bk_VorzugKz")) //BankkontoProperty.BkVorzugkz
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("[Bk_VorzugKz]");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("diLastschrift")) //BankkontoProperty.DiLastschrift
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("[diLastschrift]");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("dcIBAN")) //BankkontoProperty.DcIban
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("[dcIBAN]");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("flAsp")) //BankkontoProperty.FlAsp
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("[flAsp]");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("flAdresse")) //BankkontoProperty.FlAdresse
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("[flAdresse]");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("dbSRZChanged")) //BankkontoProperty.DbSrzChanged
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("[dbSRZChanged]");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("ddtSRZChanged")) //BankkontoProperty.DdtSrzChanged
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("[ddtSRZChanged]");
                    atClauseStarted = true;
                }
                queryBuilder.Append(") VALUES (");
                // VALUES uses the @parameters directly rather than source.[column]. Both carry the
                // same values, since the source row is built from those same parameters.
                atClauseStarted = false;
                if (poco.GetIsValidFast("Bk_Id")) //BankkontoProperty.BkId
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("@Bk_Id");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("Ba_Id")) //BankkontoProperty.BaId
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("@Ba_Id");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("Bk_KtoNr")) //BankkontoProperty.BkKtonr
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("@Bk_KtoNr");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("Bk_Abw_Inhaber")) //BankkontoProperty.BkAbwInhaber
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("@Bk_Abw_Inhaber");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("Bk_Asp")) //BankkontoProperty.BkAsp
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("@Bk_Asp");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("Bk_Tel")) //BankkontoProperty.BkTel
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("@Bk_Tel");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("Bk_VorzugKz")) //BankkontoProperty.BkVorzugkz
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("@Bk_VorzugKz");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("diLastschrift")) //BankkontoProperty.DiLastschrift
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("@diLastschrift");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("dcIBAN")) //BankkontoProperty.DcIban
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("@dcIBAN");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("flAsp")) //BankkontoProperty.FlAsp
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("@flAsp");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("flAdresse")) //BankkontoProperty.FlAdresse
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("@flAdresse");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("dbSRZChanged")) //BankkontoProperty.DbSrzChanged
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("@dbSRZChanged");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("ddtSRZChanged")) //BankkontoProperty.DdtSrzChanged
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("@ddtSRZChanged");
                    atClauseStarted = true;
                }
                // In MERGE the OUTPUT clause follows the last WHEN clause. It emits at most one
                // row here, because the source has a single row and at most one branch fires for
                // it.
                queryBuilder.Append(") OUTPUT ");
                // Inserted holds the new values for both the insert and the update action, and
                // Deleted is null on an insert. COALESCE therefore returns the row as it now
                // stands. Because Inserted comes first, the update case also returns the new
                // values rather than the old ones. Nullable columns are read from Inserted alone, so a
                // column updated to NULL reports NULL.
                queryBuilder.Append("COALESCE(Inserted.[Bk_Id], Deleted.[Bk_Id]) AS [Bk_Id]"); // BankkontoProperty.BkId
                queryBuilder.Append(",COALESCE(Inserted.[Ba_Id], Deleted.[Ba_Id]) AS [Ba_Id]"); // BankkontoProperty.BaId
                queryBuilder.Append(",Inserted.[Bk_KtoNr] AS [Bk_KtoNr]"); // BankkontoProperty.BkKtonr
                queryBuilder.Append(",Inserted.[Bk_Abw_Inhaber] AS [Bk_Abw_Inhaber]"); // BankkontoProperty.BkAbwInhaber
                queryBuilder.Append(",Inserted.[Bk_Asp] AS [Bk_Asp]"); // BankkontoProperty.BkAsp
                queryBuilder.Append(",Inserted.[Bk_Tel] AS [Bk_Tel]"); // BankkontoProperty.BkTel
                queryBuilder.Append(",Inserted.[Bk_VorzugKz] AS [Bk_VorzugKz]"); // BankkontoProperty.BkVorzugkz
                queryBuilder.Append(",Inserted.[diLastschrift] AS [diLastschrift]"); // BankkontoProperty.DiLastschrift
                queryBuilder.Append(",Inserted.[dcIBAN] AS [dcIBAN]"); // BankkontoProperty.DcIban
                queryBuilder.Append(",Inserted.[flAsp] AS [flAsp]"); // BankkontoProperty.FlAsp
                queryBuilder.Append(",COALESCE(Inserted.[RowVersion], Deleted.[RowVersion]) AS [RowVersion]"); // BankkontoProperty.RowVersion
                queryBuilder.Append(",Inserted.[flAdresse] AS [flAdresse]"); // BankkontoProperty.FlAdresse
                queryBuilder.Append(",Inserted.[dbSRZChanged] AS [dbSRZChanged]"); // BankkontoProperty.DbSrzChanged
                queryBuilder.Append(",Inserted.[ddtSRZChanged] AS [ddtSRZChanged]"); // BankkontoProperty.DdtSrzChanged
                // The written row is captured into @tmpTab instead of being returned directly. The
                // batch then ends with the same SELECT as the other branch, and its columns come
                // out in @tmpTab's declared order.
                queryBuilder.Append(" INTO @tmpTab; ");
                // Returns zero rows when the RowVersion guard blocked the update. Otherwise it
                // returns one row holding the values as now stored, including server-set values
                // such as the new RowVersion.
                queryBuilder.Append("SELECT * FROM @tmpTab; ");
            }
            else
            {
                // Fallback for servers without MERGE. The first step tries the update; the
                // following IF inserts only when nothing was updated and no row with the key
                // exists. Unlike the MERGE branch, the SET values come straight from the
                // @parameters.
                queryBuilder.Append(" UPDATE [dbo].[Bankkonto] SET ");
                atClauseStarted = false;
                if (poco.GetIsValidFast("Ba_Id")) //BankkontoProperty.BaId
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("[dbo].[Bankkonto].[Ba_Id] = @Ba_Id");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("Bk_KtoNr")) //BankkontoProperty.BkKtonr
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("[dbo].[Bankkonto].[Bk_KtoNr] = @Bk_KtoNr");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("Bk_Abw_Inhaber")) //BankkontoProperty.BkAbwInhaber
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("[dbo].[Bankkonto].[Bk_Abw_Inhaber] = @Bk_Abw_Inhaber");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("Bk_Asp")) //BankkontoProperty.BkAsp
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("[dbo].[Bankkonto].[Bk_Asp] = @Bk_Asp");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("Bk_Tel")) //BankkontoProperty.BkTel
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("[dbo].[Bankkonto].[Bk_Tel] = @Bk_Tel");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("Bk_VorzugKz")) //BankkontoProperty.BkVorzugkz
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("[dbo].[Bankkonto].[Bk_VorzugKz] = @Bk_VorzugKz");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("diLastschrift")) //BankkontoProperty.DiLastschrift
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("[dbo].[Bankkonto].[diLastschrift] = @diLastschrift");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("dcIBAN")) //BankkontoProperty.DcIban
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("[dbo].[Bankkonto].[dcIBAN] = @dcIBAN");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("flAsp")) //BankkontoProperty.FlAsp
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("[dbo].[Bankkonto].[flAsp] = @flAsp");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("flAdresse")) //BankkontoProperty.FlAdresse
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("[dbo].[Bankkonto].[flAdresse] = @flAdresse");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("dbSRZChanged")) //BankkontoProperty.DbSrzChanged
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("[dbo].[Bankkonto].[dbSRZChanged] = @dbSRZChanged");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("ddtSRZChanged")) //BankkontoProperty.DdtSrzChanged
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("[dbo].[Bankkonto].[ddtSRZChanged] = @ddtSRZChanged");
                    atClauseStarted = true;
                }
                // T-SQL places the OUTPUT clause of an UPDATE between the SET list and the WHERE
                // clause. Inserted here holds the row's values after the update, so the new
                // RowVersion is captured.
                queryBuilder.Append(" OUTPUT ");
                queryBuilder.Append("Inserted.[Bk_Id] AS [Bk_Id]"); // BankkontoProperty.BkId
                queryBuilder.Append(",Inserted.[Ba_Id] AS [Ba_Id]"); // BankkontoProperty.BaId
                queryBuilder.Append(",Inserted.[Bk_KtoNr] AS [Bk_KtoNr]"); // BankkontoProperty.BkKtonr
                queryBuilder.Append(",Inserted.[Bk_Abw_Inhaber] AS [Bk_Abw_Inhaber]"); // BankkontoProperty.BkAbwInhaber
                queryBuilder.Append(",Inserted.[Bk_Asp] AS [Bk_Asp]"); // BankkontoProperty.BkAsp
                queryBuilder.Append(",Inserted.[Bk_Tel] AS [Bk_Tel]"); // BankkontoProperty.BkTel
                queryBuilder.Append(",Inserted.[Bk_VorzugKz] AS [Bk_VorzugKz]"); // BankkontoProperty.BkVorzugkz
                queryBuilder.Append(",Inserted.[diLastschrift] AS [diLastschrift]"); // BankkontoProperty.DiLastschrift
                queryBuilder.Append(",Inserted.[dcIBAN] AS [dcIBAN]"); // BankkontoProperty.DcIban
                queryBuilder.Append(",Inserted.[flAsp] AS [flAsp]"); // BankkontoProperty.FlAsp
                queryBuilder.Append(",Inserted.[RowVersion] AS [RowVersion]"); // BankkontoProperty.RowVersion
                queryBuilder.Append(",Inserted.[flAdresse] AS [flAdresse]"); // BankkontoProperty.FlAdresse
                queryBuilder.Append(",Inserted.[dbSRZChanged] AS [dbSRZChanged]"); // BankkontoProperty.DbSrzChanged
                queryBuilder.Append(",Inserted.[ddtSRZChanged] AS [ddtSRZChanged]"); // BankkontoProperty.DdtSrzChanged
                queryBuilder.Append(" INTO @tmpTab ");
                // The row is located by Bk_Id. A Bk_Id value with no matching row updates nothing
                // and leaves @tmpTab empty, which lets the IF below choose the insert.
                queryBuilder.Append(" WHERE [dbo].[Bankkonto].[Bk_Id] = @Bk_Id");
                // Same concurrency guard as the MERGE branch: a stored RowVersion greater than
                // @RowVersion makes the update affect zero rows.
                queryBuilder.Append(" AND [dbo].[Bankkonto].[RowVersion] <= @RowVersion");
                queryBuilder.Append("; ");
                // Two checks decide whether to insert. An empty @tmpTab alone is not enough,
                // because it is also empty when the row exists but the RowVersion guard blocked
                // the update. Example: the stored row exists with a newer RowVersion, so the
                // update writes nothing, @tmpTab count is 0, the Bk_Id count is 1, and no insert
                // happens. The final SELECT then returns an empty set, as in the MERGE case.
                queryBuilder.Append(" IF 0 = (SELECT COUNT_BIG(*) FROM @tmpTab) ");
                queryBuilder.Append(" AND 0 = (SELECT COUNT_BIG(*) FROM [dbo].[Bankkonto] ");
                queryBuilder.Append(" WHERE [dbo].[Bankkonto].[Bk_Id] = @Bk_Id");
                queryBuilder.Append(")");
                // The IF governs only this single INSERT statement. Its column list uses the same
                // gated order as the VALUES list further down.
                queryBuilder.Append("INSERT INTO [dbo].[Bankkonto](");
                atClauseStarted = false;
                if (poco.GetIsValidFast("Bk_Id")) //BankkontoProperty.BkId
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("[dbo].[Bankkonto].[Bk_Id]");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("Ba_Id")) //BankkontoProperty.BaId
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("[dbo].[Bankkonto].[Ba_Id]");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("Bk_KtoNr")) //BankkontoProperty.BkKtonr
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("[dbo].[Bankkonto].[Bk_KtoNr]");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("Bk_Abw_Inhaber")) //BankkontoProperty.BkAbwInhaber
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("[dbo].[Bankkonto].[Bk_Abw_Inhaber]");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("Bk_Asp")) //BankkontoProperty.BkAsp
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("[dbo].[Bankkonto].[Bk_Asp]");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("Bk_Tel")) //BankkontoProperty.BkTel
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("[dbo].[Bankkonto].[Bk_Tel]");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("Bk_VorzugKz")) //BankkontoProperty.BkVorzugkz
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("[dbo].[Bankkonto].[Bk_VorzugKz]");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("diLastschrift")) //BankkontoProperty.DiLastschrift
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("[dbo].[Bankkonto].[diLastschrift]");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("dcIBAN")) //BankkontoProperty.DcIban
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("[dbo].[Bankkonto].[dcIBAN]");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("flAsp")) //BankkontoProperty.FlAsp
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("[dbo].[Bankkonto].[flAsp]");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("flAdresse")) //BankkontoProperty.FlAdresse
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("[dbo].[Bankkonto].[flAdresse]");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("dbSRZChanged")) //BankkontoProperty.DbSrzChanged
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("[dbo].[Bankkonto].[dbSRZChanged]");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("ddtSRZChanged")) //BankkontoProperty.DdtSrzChanged
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("[dbo].[Bankkonto].[ddtSRZChanged]");
                    atClauseStarted = true;
                }
                // T-SQL places the OUTPUT clause of an INSERT ... VALUES after the column list and
                // before VALUES. Because @tmpTab is empty whenever this INSERT runs, it ends up
                // holding exactly the inserted row.
                queryBuilder.Append(") OUTPUT ");
                queryBuilder.Append("Inserted.[Bk_Id] AS [Bk_Id]"); // BankkontoProperty.BkId
                queryBuilder.Append(",Inserted.[Ba_Id] AS [Ba_Id]"); // BankkontoProperty.BaId
                queryBuilder.Append(",Inserted.[Bk_KtoNr] AS [Bk_KtoNr]"); // BankkontoProperty.BkKtonr
                queryBuilder.Append(",Inserted.[Bk_Abw_Inhaber] AS [Bk_Abw_Inhaber]"); // BankkontoProperty.BkAbwInhaber
                queryBuilder.Append(",Inserted.[Bk_Asp] AS [Bk_Asp]"); // BankkontoProperty.BkAsp
                queryBuilder.Append(",Inserted.[Bk_Tel] AS [Bk_Tel]"); // BankkontoProperty.BkTel
                queryBuilder.Append(",Inserted.[Bk_VorzugKz] AS [Bk_VorzugKz]"); // BankkontoProperty.BkVorzugkz
                queryBuilder.Append(",Inserted.[diLastschrift] AS [diLastschrift]"); // BankkontoProperty.DiLastschrift
                queryBuilder.Append(",Inserted.[dcIBAN] AS [dcIBAN]"); // BankkontoProperty.DcIban
                queryBuilder.Append(",Inserted.[flAsp] AS [flAsp]"); // BankkontoProperty.FlAsp
                queryBuilder.Append(",Inserted.[RowVersion] AS [RowVersion]"); // BankkontoProperty.RowVersion
                queryBuilder.Append(",Inserted.[flAdresse] AS [flAdresse]"); // BankkontoProperty.FlAdresse
                queryBuilder.Append(",Inserted.[dbSRZChanged] AS [dbSRZChanged]"); // BankkontoProperty.DbSrzChanged
                queryBuilder.Append(",Inserted.[ddtSRZChanged] AS [ddtSRZChanged]"); // BankkontoProperty.DdtSrzChanged
                queryBuilder.Append(" INTO @tmpTab ");
                queryBuilder.Append("VALUES (");
                atClauseStarted = false;
                if (poco.GetIsValidFast("Bk_Id")) //BankkontoProperty.BkId
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("@Bk_Id");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("Ba_Id")) //BankkontoProperty.BaId
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("@Ba_Id");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("Bk_KtoNr")) //BankkontoProperty.BkKtonr
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("@Bk_KtoNr");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("Bk_Abw_Inhaber")) //BankkontoProperty.BkAbwInhaber
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("@Bk_Abw_Inhaber");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("Bk_Asp")) //BankkontoProperty.BkAsp
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("@Bk_Asp");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("Bk_Tel")) //BankkontoProperty.BkTel
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("@Bk_Tel");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("Bk_VorzugKz")) //BankkontoProperty.BkVorzugkz
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("@Bk_VorzugKz");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("diLastschrift")) //BankkontoProperty.DiLastschrift
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("@diLastschrift");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("dcIBAN")) //BankkontoProperty.DcIban
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("@dcIBAN");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("flAsp")) //BankkontoProperty.FlAsp
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("@flAsp");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("flAdresse")) //BankkontoProperty.FlAdresse
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("@flAdresse");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("dbSRZChanged")) //BankkontoProperty.DbSrzChanged
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("@dbSRZChanged");
                    atClauseStarted = true;
                }
                if (poco.GetIsValidFast("ddtSRZChanged")) //BankkontoProperty.DdtSrzChanged
                {
                    queryBuilder.Append(atClauseStarted ? ", " : "");
                    queryBuilder.Append("@ddtSRZChanged");
                    atClauseStarted = true;
                }
                // The semicolon closes the INSERT before the final SELECT, which returns the
                // updated row, the inserted row, or nothing.
                queryBuilder.Append("); ");
                queryBuilder.Append("SELECT * FROM @tmpTab;");
            }
            // One parameter is added per column used in the SQL, under the same GetIsValidFast
            // checks, so no placeholder lacks a parameter and no unused parameter is sent. No
            // parameter value is assigned in this method.
            List<DbParameter> parameters = new List<DbParameter>();

            if (poco.GetIsValidFast("Bk_Id")) //BankkontoProperty.BkId
            {
                // The numbers after the type mirror the column definitions: Int32 gets 4, 10, 0
                // here, and Int16 gets 2, 5, 0 further down.
                parameters.Add(connection.CreateParameter("@Bk_Id", DbType.Int32, 4, 10, 0));
            }
            if (poco.GetIsValidFast("Ba_Id")) //BankkontoProperty.BaId
            {
                parameters.Add(connection.CreateParameter("@Ba_Id", DbType.Int32, 4, 10, 0));
            }
            if (poco.GetIsValidFast("Bk_KtoNr")) //BankkontoProperty.BkKtonr
            {
                // The 20 matches the nvarchar(20) column declared for Bk_KtoNr in @tmpTab. The
                // 50-length string parameters below match their nvarchar(50) columns in the same
                // way.
                parameters.Add(connection.CreateParameter("@Bk_KtoNr", DbType.String, 20, 0, 0));
            }
            if (poco.GetIsValidFast("Bk_Abw_Inhaber")) //BankkontoProperty.BkAbwInhaber
            {
                parameters.Add(connection.CreateParameter("@Bk_Abw_Inhaber", DbType.String, 50, 0, 0));
            }
            if (poco.GetIsValidFast("Bk_Asp")) //BankkontoProperty.BkAsp
            {
                parameters.Add(connection.CreateParameter("@Bk_Asp", DbType.String, 50, 0, 0));
            }
            if (poco.GetIsValidFast("Bk_Tel")) //BankkontoProperty.BkTel
            {
                parameters.Add(connection.CreateParameter("@Bk_Tel", DbType.String, 20, 0, 0));
            }
            if (poco.GetIsValidFast("Bk_VorzugKz")) //BankkontoProperty.BkVorzugkz
            {
                parameters.Add(connection.CreateParameter("@Bk_VorzugKz", DbType.Int16, 2, 5, 0));
            }
            if (poco.GetIsValidFast("diLastschrift")) //BankkontoProperty.DiLastschrift
            {
                parameters.Add(connection.CreateParameter("@diLastschrift", DbType.Int16, 2, 5, 0));
            }
            if (poco.GetIsValidFast("dcIBAN")) //BankkontoProperty.DcIban
            {
                parameters.Add(connection.CreateParameter("@dcIBAN", DbType.String, 50, 0, 0));
            }
            if (poco.GetIsValidFast("flAsp")) //BankkontoProperty.FlAsp
            {
                parameters.Add(connection.CreateParameter("@flAsp", DbType.Int32, 4, 10, 0));
            }
            if (poco.GetIsValidFast("RowVersion")) //BankkontoProperty.RowVersion
            {
                // Eight bytes, matching the binary(8) column in @tmpTab. The parameter is used
                // only in the MERGE source row and in the UPDATE guard, never as an inserted
                // value.
                parameters.Add(connection.CreateParameter("@RowVersion", DbType.Binary, 8, 0, 0));
            }
            if (poco.GetIsValidFast("flAdresse")) //BankkontoProperty.FlAdresse
            {
                parameters.Add(connection.CreateParameter("@flAdresse", DbType.Int32, 4, 10, 0));
            }
            if (poco.GetIsValidFast("dbSRZChanged")) //BankkontoProperty.DbSrzChanged
            {
                parameters.Add(connection.CreateParameter("@dbSRZChanged", DbType.Int16, 2, 5, 0));
            }
            if (poco.GetIsValidFast("ddtSRZChanged")) //BankkontoProperty.DdtSrzChanged
            {
                // 8, 23, 3 matches SQL Server's datetime type, which stores 8 bytes and shows up
                // to 23 characters with 3 fractional-second digits.
                parameters.Add(connection.CreateParameter("@ddtSRZChanged", DbType.DateTime, 8, 23, 3));
            }
            // The whole batch goes out as a single text command. Because the parameters are
            // collected in a list, their order follows the column order of the checks above.
            return connection.CreateCommand(queryBuilder.ToString(), CommandType.Text, parameters.ToArray());
        }
        /// <summary>
        /// Inserts or updates a new Bankkonto.
        /// </summary>
        /// <remarks>
        /// This method is based on Merge statement if the used database supports it. At the time of implementation, this is true for Azure SQL Database and SQL Server 2008 or higher.
        /// </remarks>
        public BankkontoPoco InsertOrUpdateBankkonto(BankkontoPoco poco)
        {
            // Hands the single poco to the sequence overload through poco.AsEnumerable() and keeps
            // the first result. FirstOrDefault gives the default of BankkontoPoco when that
            // overload yields nothing, so callers must handle that value.
            return InsertOrUpdatePreparedBankkonto(poco.AsEnumerable()).FirstOrDefault();
        }

        /// <summary>
        /// Inserts or updates a new Bankkonto.
        /// </summary>
        /// <remarks>
        /// This method is based on Merge statement if the used database supports it. At the time of implementation, this is true for Azure SQL Database and SQL Server 2008 or higher.
        /// </remarks>
        public BankkontoPoco InsertOrUpdateBankkonto(IDatabaseConnection connection, BankkontoPoco poco)
        {
            // Same as the overload above, but uses the caller's connection. The connection is not
            // created or disposed here, so its lifetime stays with the caller.
            return InsertOrUpdatePreparedBankkonto(connection, poco.AsEnumerable()).FirstOrDefault();
        }

        /// <summary>
        /// Inserts or updates a new Bankkonto.
        /// </summary>
        /// <remarks>
        /// This method is based on Merge statement if the used database supports it. At the time of implementation, this is true for Azure SQL Database and SQL Server 2008 or higher.
        /// </remarks>
        public IEnumerable<BankkontoPoco> InsertOrUpdatePreparedBankkonto(IEnumerable<BankkontoPoco> pocos)
        {
            // Opens a dedicated connection from DatabaseConnectionsManager for this batch of
            // pocos. The using block disposes it when the method returns.
            using (var connection = DatabaseConnectionsManager.CreateConnection())
            {
                // ToList runs the whole sequence while the connection is still open. If the method
                // returned a deferred sequence instead, it would be enumerated only after the
                // using block had disposed the connection.
                return InsertOrUpdatePreparedBankkonto(connection, pocos).ToList();
            }
        }
    }
}
