// ReSharper disable RedundantUsingDirective
// ReSharper disable EmptyConstructor
// ReSharper disable RedundantIfElseBlock
// ReSharper disable UnusedMember.Local
// ReSharper disable RedundantUsingDirective
// ReSharper disable UnusedVariable
// ReSharper disable RedundantNameQualifier
// ReSharper disable ConvertPropertyToExpressionBody

using System;

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    using System.Collections.Generic;
    using Daltetec.Framework.Server.Core.Infrastructure;
    using Daltetec.Framework.Server.Core.Infrastructure.BusinessEntities;
    using Daltetec.Framework.Server.Core.DataLayerInterfaces;
    using Microsoft.Practices.ServiceLocation;
    using Daltetec.Framework.Shared.Core.Util;
    using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
    using Daltetec.Framework.Server.Core.DataLayerInterfaces.DataAccess;
    using System.Linq;
    using System.Data;
    using System.Data.Common;
    using System.ServiceModel;
    using Daltetec.Framework.Shared.Core.BasicServices;
    using Daltetec.Framework.Shared.Core.SharedFunctions;
    using Daltetec.Framework.Shared.Core.Allgemein;
    using Daltetec.Pelriro.Shared.Core.Allgemein;
    using Daltetec.Pelriro.Shared.Core.OffenePosten;
    using Daltetec.Pelriro.Server.Core.DataLayerInterfaces.Allgemein;
    using Daltetec.Pelriro.Server.Core.DataLayerInterfaces;
    using Daltetec.Framework.Shared.Core.AccessControl;
    #nullable enable
    #region DataLayer
    public abstract partial class PelriroAllgemeinDataLayerBase
    {
        #region DbCommandCreators
        #region PersonPoco

        private static IDatabaseCommand CreateInsertOrUpdateCommand(IDatabaseConnection connection, PersonPoco poco)
        {
            // Only the major version chooses the branch below; minor version and build play no
            // part. MERGE is a T-SQL statement SQL Server offers from major version 10 on, so a
            // server reporting 9 takes the two-statement path, while 10, 11 or any higher number
            // takes the MERGE path.
            var major = connection.GetDatabaseVersion().Major;
            // The whole script is assembled into one string and sent as a single command, so the
            // table variable declared first is visible to every later statement in the same batch.
            var sqlString = new System.Text.StringBuilder();
            // Separator flag for the comma-separated lists: false means nothing has been written
            // to the current list yet, so the next item gets no leading comma, and each appended
            // item sets it to true. Example: with only Ps_Id and Ps_Nr valid, the source list
            // becomes "@Ps_Id AS [Ps_Id], @Ps_Nr AS [Ps_Nr]".
            bool b = false;

            // @tmpTab receives the row written by the OUTPUT clauses of either branch. No OUTPUT
            // ... INTO @tmpTab below names target columns, so its 29 expressions are matched to
            // these 29 columns by position. Adding, removing or reordering a column here needs the
            // same change in all three OUTPUT lists, or the statement fails or stores values in
            // the wrong columns.
            sqlString.Append("DECLARE @tmpTab table(");
            // Column types here mirror the parameters created at the end of the method: int pairs
            // with DbType.Int32, smallint with DbType.Int16, datetime with DbType.DateTime, and
            // each nvarchar(n) with a string parameter whose size is n.
            sqlString.Append("[Ps_Id] int");
            sqlString.Append(",[Mit_Id] int");
            sqlString.Append(",[Ps_GebDat] datetime");
            sqlString.Append(",[Ps_Nr] int");
            sqlString.Append(",[Ps_KurzName] nvarchar(50)");
            sqlString.Append(",[Ps_Seit] datetime");
            sqlString.Append(",[Ps_Bis] datetime");
            // Ps_Passwort is nvarchar(32) here, and its parameter is created with size 32. If the
            // column width changes, both places need the new length.
            sqlString.Append(",[Ps_Passwort] nvarchar(32)");
            sqlString.Append(",[Ps_ZuHaenden] nvarchar(50)");
            sqlString.Append(",[Ps_UstIdfk] nvarchar(20)");
            sqlString.Append(",[Ps_Lea] smallint");
            sqlString.Append(",[dcKostNr] nvarchar(16)");
            sqlString.Append(",[flZustKanzlei] int");
            sqlString.Append(",[flFremdFibu] int");
            sqlString.Append(",[flPsIdKundenstm] int");
            sqlString.Append(",[flZustPartner] int");
            sqlString.Append(",[dcBeraterNr] nvarchar(20)");
            sqlString.Append(",[dlNrFremdsystem] int");
            sqlString.Append(",[dcStempeltext] nvarchar(256)");
            sqlString.Append(",[dcHomepage] nvarchar(500)");
            sqlString.Append(",[diGeschlecht] smallint");
            sqlString.Append(",[dbKonzernbuchh] smallint");
            sqlString.Append(",[flKonzernmutter] int");
            // dcTIN, AutoMandatOption and dcGuidSDN are the varchar columns in this list. Their
            // parameters are still created as DbType.String, with sizes 12, 50 and 50.
            sqlString.Append(",[dcTIN] varchar(12)");
            sqlString.Append(",[AutoMandatOption] varchar(50)");
            // RowVersion is held as binary(8), the same eight bytes given to the @RowVersion
            // parameter. It is sent for comparison only. Neither branch assigns it in an UPDATE
            // SET or names it in an INSERT column list, so the value that comes back in @tmpTab is
            // the one the table holds after the write.
            sqlString.Append(",[RowVersion] binary(8)");
            sqlString.Append(",[flPsIdLieferStm] int");
            sqlString.Append(",[dcGuidSDN] varchar(50)");
            sqlString.Append(",[ddtVerstorben] datetime");
            // The declaration is emitted on both branches. The closing SELECT * FROM @tmpTab
            // therefore has the 29-column shape in every case, even when the write touched nothing
            // and the result has no rows.
            sqlString.Append("); ");

            // Both branches follow the same rules. The row with the sent Ps_Id is updated when its
            // stored RowVersion is not greater than the sent one. A row is inserted when no row
            // has that Ps_Id. Otherwise nothing is written. A change to the column handling in one
            // branch has to be repeated in the other.
            if (major >= 10)
            {
                // MERGE compares the single source row against the target and decides within one
                // statement whether to update, insert or do nothing. This path therefore needs no
                // separate existence check.
                sqlString.Append("MERGE [dbo].[Person_v4] ");
                // The source is a SELECT without FROM, which yields exactly one row built from the
                // parameters. Each valid field becomes a column of that row under its own name, so
                // the ON, SET and version clauses can refer to source.[name].
                sqlString.Append("USING (SELECT ");

                // Ps_Id is tested like every other field. The ON clause always refers to
                // source.[Ps_Id], and the version test to source.[RowVersion], so the MERGE
                // compiles only when both fields are valid.
                if (poco.GetIsValidFast("Ps_Id"))
                {
                    // b is still false here, so a valid Ps_Id is written without a leading comma
                    // and every later item gets ", ".
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@Ps_Id AS [Ps_Id]");
                    b = true;
                }

                // The order of these blocks does not affect matching, because later clauses
                // address source columns by name rather than by position.
                if (poco.GetIsValidFast("Mit_Id"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@Mit_Id AS [Mit_Id]");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_GebDat"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@Ps_GebDat AS [Ps_GebDat]");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_Nr"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@Ps_Nr AS [Ps_Nr]");
                    b = true;
                }

                // Each block appends a fragment of the form "@name AS [name]". A field that is not
                // valid is therefore absent from the source row, and the SET and INSERT lists
                // below mention source or parameter values only for fields passing the same test.
                if (poco.GetIsValidFast("Ps_KurzName"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@Ps_KurzName AS [Ps_KurzName]");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_Seit"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@Ps_Seit AS [Ps_Seit]");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_Bis"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@Ps_Bis AS [Ps_Bis]");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_Passwort"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@Ps_Passwort AS [Ps_Passwort]");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_ZuHaenden"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@Ps_ZuHaenden AS [Ps_ZuHaenden]");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_UstIdfk"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@Ps_UstIdfk AS [Ps_UstIdfk]");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_Lea"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@Ps_Lea AS [Ps_Lea]");
                    b = true;
                }

                if (poco.GetIsValidFast("dcKostNr"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@dcKostNr AS [dcKostNr]");
                    b = true;
                }

                if (poco.GetIsValidFast("flZustKanzlei"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@flZustKanzlei AS [flZustKanzlei]");
                    b = true;
                }

                if (poco.GetIsValidFast("flFremdFibu"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@flFremdFibu AS [flFremdFibu]");
                    b = true;
                }

                if (poco.GetIsValidFast("flPsIdKundenstm"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@flPsIdKundenstm AS [flPsIdKundenstm]");
                    b = true;
                }

                if (poco.GetIsValidFast("flZustPartner"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@flZustPartner AS [flZustPartner]");
                    b = true;
                }

                if (poco.GetIsValidFast("dcBeraterNr"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@dcBeraterNr AS [dcBeraterNr]");
                    b = true;
                }

                if (poco.GetIsValidFast("dlNrFremdsystem"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@dlNrFremdsystem AS [dlNrFremdsystem]");
                    b = true;
                }

                if (poco.GetIsValidFast("dcStempeltext"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@dcStempeltext AS [dcStempeltext]");
                    b = true;
                }

                if (poco.GetIsValidFast("dcHomepage"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@dcHomepage AS [dcHomepage]");
                    b = true;
                }

                if (poco.GetIsValidFast("diGeschlecht"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@diGeschlecht AS [diGeschlecht]");
                    b = true;
                }

                if (poco.GetIsValidFast("dbKonzernbuchh"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@dbKonzernbuchh AS [dbKonzernbuchh]");
                    b = true;
                }

                if (poco.GetIsValidFast("flKonzernmutter"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@flKonzernmutter AS [flKonzernmutter]");
                    b = true;
                }

                if (poco.GetIsValidFast("dcTIN"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@dcTIN AS [dcTIN]");
                    b = true;
                }

                if (poco.GetIsValidFast("AutoMandatOption"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@AutoMandatOption AS [AutoMandatOption]");
                    b = true;
                }

                // RowVersion joins the source row so that the WHEN MATCHED condition can compare
                // it. On this path it appears in no SET or INSERT list.
                if (poco.GetIsValidFast("RowVersion"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@RowVersion AS [RowVersion]");
                    b = true;
                }

                if (poco.GetIsValidFast("flPsIdLieferStm"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@flPsIdLieferStm AS [flPsIdLieferStm]");
                    b = true;
                }

                if (poco.GetIsValidFast("dcGuidSDN"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@dcGuidSDN AS [dcGuidSDN]");
                    b = true;
                }

                if (poco.GetIsValidFast("ddtVerstorben"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@ddtVerstorben AS [ddtVerstorben]");
                    b = true;
                }

                // [source] names the one-row derived table. It is the alias that source.[column]
                // resolves against in the following clauses.
                sqlString.Append(") [source] ");
                // Rows are matched on Ps_Id alone. When no row carries the sent Ps_Id, the NOT
                // MATCHED branch inserts one.
                sqlString.Append(" ON [dbo].[Person_v4].[Ps_Id] = [source].[Ps_Id]");
                // The stored row is updated only when its RowVersion is less than or equal to the
                // sent one, compared as binary values. Example: stored 0x00000000000007D1 against
                // sent 0x00000000000007D1 updates. Stored 0x00000000000007D2 against sent
                // 0x00000000000007D1 fails the test, and because a matched row never falls into
                // WHEN NOT MATCHED, nothing is written.
                sqlString.Append(" WHEN MATCHED AND [dbo].[Person_v4].[RowVersion] <= source.[RowVersion]");
                // The SET list names only fields the poco reports as valid. A field that is not
                // valid keeps its stored value instead of being overwritten.
                sqlString.Append(" THEN UPDATE SET ");

                // b is still true from the source list at this point, so the reset keeps the first
                // assignment of the SET list free of a leading comma.
                b = false;
                // Ps_Id is not in this list: it is the match key and stays unchanged. RowVersion
                // is left out as well, so the update never writes the version value that was sent.
                if (poco.GetIsValidFast("Mit_Id"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[Mit_Id] = source.[Mit_Id]");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_GebDat"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[Ps_GebDat] = source.[Ps_GebDat]");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_Nr"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[Ps_Nr] = source.[Ps_Nr]");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_KurzName"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[Ps_KurzName] = source.[Ps_KurzName]");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_Seit"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[Ps_Seit] = source.[Ps_Seit]");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_Bis"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[Ps_Bis] = source.[Ps_Bis]");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_Passwort"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[Ps_Passwort] = source.[Ps_Passwort]");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_ZuHaenden"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[Ps_ZuHaenden] = source.[Ps_ZuHaenden]");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_UstIdfk"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[Ps_UstIdfk] = source.[Ps_UstIdfk]");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_Lea"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[Ps_Lea] = source.[Ps_Lea]");
                    b = true;
                }

                if (poco.GetIsValidFast("dcKostNr"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dcKostNr] = source.[dcKostNr]");
                    b = true;
                }

                if (poco.GetIsValidFast("flZustKanzlei"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[flZustKanzlei] = source.[flZustKanzlei]");
                    b = true;
                }

                if (poco.GetIsValidFast("flFremdFibu"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[flFremdFibu] = source.[flFremdFibu]");
                    b = true;
                }

                if (poco.GetIsValidFast("flPsIdKundenstm"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[flPsIdKundenstm] = source.[flPsIdKundenstm]");
                    b = true;
                }

                if (poco.GetIsValidFast("flZustPartner"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[flZustPartner] = source.[flZustPartner]");
                    b = true;
                }

                if (poco.GetIsValidFast("dcBeraterNr"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dcBeraterNr] = source.[dcBeraterNr]");
                    b = true;
                }

                if (poco.GetIsValidFast("dlNrFremdsystem"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dlNrFremdsystem] = source.[dlNrFremdsystem]");
                    b = true;
                }

                if (poco.GetIsValidFast("dcStempeltext"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dcStempeltext] = source.[dcStempeltext]");
                    b = true;
                }

                if (poco.GetIsValidFast("dcHomepage"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dcHomepage] = source.[dcHomepage]");
                    b = true;
                }

                if (poco.GetIsValidFast("diGeschlecht"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[diGeschlecht] = source.[diGeschlecht]");
                    b = true;
                }

                if (poco.GetIsValidFast("dbKonzernbuchh"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbKonzernbuchh] = source.[dbKonzernbuchh]");
                    b = true;
                }

                if (poco.GetIsValidFast("flKonzernmutter"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[flKonzernmutter] = source.[flKonzernmutter]");
                    b = true;
                }

                if (poco.GetIsValidFast("dcTIN"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dcTIN] = source.[dcTIN]");
                    b = true;
                }

                if (poco.GetIsValidFast("AutoMandatOption"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[AutoMandatOption] = source.[AutoMandatOption]");
                    b = true;
                }

                if (poco.GetIsValidFast("flPsIdLieferStm"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[flPsIdLieferStm] = source.[flPsIdLieferStm]");
                    b = true;
                }

                if (poco.GetIsValidFast("dcGuidSDN"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dcGuidSDN] = source.[dcGuidSDN]");
                    b = true;
                }

                // ddtVerstorben closes the SET list. Here, as in every list, inclusion depends
                // only on GetIsValidFast and never on the field's value.
                if (poco.GetIsValidFast("ddtVerstorben"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[ddtVerstorben] = source.[ddtVerstorben]");
                    b = true;
                }

                // This branch runs when no target row has the source's Ps_Id. A matched row that
                // failed the version test does not reach it.
                sqlString.Append(" WHEN NOT MATCHED THEN INSERT(");

                // The insert column list must name exactly the same fields, in the same order, as
                // the VALUES list that follows, because INSERT pairs columns with values by
                // position.
                b = false;
                // Unlike the SET list, this list includes Ps_Id, so a new row receives the sent
                // key. It omits RowVersion, so the new row's version is not taken from the
                // parameter.
                if (poco.GetIsValidFast("Ps_Id"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[Ps_Id]");
                    b = true;
                }

                if (poco.GetIsValidFast("Mit_Id"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[Mit_Id]");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_GebDat"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[Ps_GebDat]");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_Nr"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[Ps_Nr]");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_KurzName"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[Ps_KurzName]");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_Seit"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[Ps_Seit]");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_Bis"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[Ps_Bis]");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_Passwort"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[Ps_Passwort]");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_ZuHaenden"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[Ps_ZuHaenden]");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_UstIdfk"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[Ps_UstIdfk]");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_Lea"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[Ps_Lea]");
                    b = true;
                }

                if (poco.GetIsValidFast("dcKostNr"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dcKostNr]");
                    b = true;
                }

                if (poco.GetIsValidFast("flZustKanzlei"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[flZustKanzlei]");
                    b = true;
                }

                if (poco.GetIsValidFast("flFremdFibu"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[flFremdFibu]");
                    b = true;
                }

                if (poco.GetIsValidFast("flPsIdKundenstm"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[flPsIdKundenstm]");
                    b = true;
                }

                if (poco.GetIsValidFast("flZustPartner"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[flZustPartner]");
                    b = true;
                }

                if (poco.GetIsValidFast("dcBeraterNr"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dcBeraterNr]");
                    b = true;
                }

                if (poco.GetIsValidFast("dlNrFremdsystem"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dlNrFremdsystem]");
                    b = true;
                }

                if (poco.GetIsValidFast("dcStempeltext"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dcStempeltext]");
                    b = true;
                }

                if (poco.GetIsValidFast("dcHomepage"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dcHomepage]");
                    b = true;
                }

                if (poco.GetIsValidFast("diGeschlecht"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[diGeschlecht]");
                    b = true;
                }

                if (poco.GetIsValidFast("dbKonzernbuchh"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbKonzernbuchh]");
                    b = true;
                }

                if (poco.GetIsValidFast("flKonzernmutter"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[flKonzernmutter]");
                    b = true;
                }

                if (poco.GetIsValidFast("dcTIN"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dcTIN]");
                    b = true;
                }

                if (poco.GetIsValidFast("AutoMandatOption"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[AutoMandatOption]");
                    b = true;
                }

                if (poco.GetIsValidFast("flPsIdLieferStm"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[flPsIdLieferStm]");
                    b = true;
                }

                if (poco.GetIsValidFast("dcGuidSDN"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dcGuidSDN]");
                    b = true;
                }

                if (poco.GetIsValidFast("ddtVerstorben"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[ddtVerstorben]");
                    b = true;
                }

                // One fragment closes the column list and opens the value list.
                sqlString.Append(") VALUES (");

                // The tests below repeat those of the column list one for one, which keeps the two
                // counts equal. Example: with Ps_Id, Ps_KurzName and RowVersion valid, the insert
                // becomes "([Ps_Id], [Ps_KurzName]) VALUES (@Ps_Id, @Ps_KurzName)", with
                // RowVersion absent from both lists.
                b = false;
                // The values come straight from the parameters rather than from source.[...]
                // columns. Both hold the same values, since the source row is built from these
                // same parameters.
                if (poco.GetIsValidFast("Ps_Id"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@Ps_Id");
                    b = true;
                }

                if (poco.GetIsValidFast("Mit_Id"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@Mit_Id");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_GebDat"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@Ps_GebDat");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_Nr"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@Ps_Nr");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_KurzName"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@Ps_KurzName");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_Seit"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@Ps_Seit");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_Bis"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@Ps_Bis");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_Passwort"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@Ps_Passwort");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_ZuHaenden"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@Ps_ZuHaenden");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_UstIdfk"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@Ps_UstIdfk");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_Lea"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@Ps_Lea");
                    b = true;
                }

                if (poco.GetIsValidFast("dcKostNr"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@dcKostNr");
                    b = true;
                }

                if (poco.GetIsValidFast("flZustKanzlei"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@flZustKanzlei");
                    b = true;
                }

                if (poco.GetIsValidFast("flFremdFibu"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@flFremdFibu");
                    b = true;
                }

                if (poco.GetIsValidFast("flPsIdKundenstm"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@flPsIdKundenstm");
                    b = true;
                }

                if (poco.GetIsValidFast("flZustPartner"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@flZustPartner");
                    b = true;
                }

                if (poco.GetIsValidFast("dcBeraterNr"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@dcBeraterNr");
                    b = true;
                }

                if (poco.GetIsValidFast("dlNrFremdsystem"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@dlNrFremdsystem");
                    b = true;
                }

                if (poco.GetIsValidFast("dcStempeltext"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@dcStempeltext");
                    b = true;
                }

                if (poco.GetIsValidFast("dcHomepage"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@dcHomepage");
                    b = true;
                }

                if (poco.GetIsValidFast("diGeschlecht"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@diGeschlecht");
                    b = true;
                }

                if (poco.GetIsValidFast("dbKonzernbuchh"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@dbKonzernbuchh");
                    b = true;
                }

                if (poco.GetIsValidFast("flKonzernmutter"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@flKonzernmutter");
                    b = true;
                }

                if (poco.GetIsValidFast("dcTIN"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@dcTIN");
                    b = true;
                }

                if (poco.GetIsValidFast("AutoMandatOption"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@AutoMandatOption");
                    b = true;
                }

                if (poco.GetIsValidFast("flPsIdLieferStm"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@flPsIdLieferStm");
                    b = true;
                }

                if (poco.GetIsValidFast("dcGuidSDN"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@dcGuidSDN");
                    b = true;
                }

                if (poco.GetIsValidFast("ddtVerstorben"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@ddtVerstorben");
                    b = true;
                }

                // After an insert, only Inserted holds values, so COALESCE takes them. After an
                // update, Inserted holds the new values and is taken first; nullable columns are read
                // from Inserted alone, so a column updated to NULL reports NULL. When the version check skips the row, neither
                // an Inserted nor a Deleted row is produced, and no row reaches @tmpTab.
                sqlString.Append(") OUTPUT ");
                // The output list is fixed and does not follow GetIsValidFast. The returned row
                // therefore reports every column as stored, including fields the poco did not
                // send.
                sqlString.Append("COALESCE(Inserted.[Ps_Id], Deleted.[Ps_Id]) AS [Ps_Id]");
                sqlString.Append(",Inserted.[Mit_Id] AS [Mit_Id]");
                sqlString.Append(",Inserted.[Ps_GebDat] AS [Ps_GebDat]");
                sqlString.Append(",Inserted.[Ps_Nr] AS [Ps_Nr]");
                sqlString.Append(",Inserted.[Ps_KurzName] AS [Ps_KurzName]");
                sqlString.Append(",Inserted.[Ps_Seit] AS [Ps_Seit]");
                sqlString.Append(",Inserted.[Ps_Bis] AS [Ps_Bis]");
                sqlString.Append(",Inserted.[Ps_Passwort] AS [Ps_Passwort]");
                sqlString.Append(",Inserted.[Ps_ZuHaenden] AS [Ps_ZuHaenden]");
                sqlString.Append(",Inserted.[Ps_UstIdfk] AS [Ps_UstIdfk]");
                sqlString.Append(",Inserted.[Ps_Lea] AS [Ps_Lea]");
                sqlString.Append(",Inserted.[dcKostNr] AS [dcKostNr]");
                sqlString.Append(",Inserted.[flZustKanzlei] AS [flZustKanzlei]");
                sqlString.Append(",Inserted.[flFremdFibu] AS [flFremdFibu]");
                sqlString.Append(",Inserted.[flPsIdKundenstm] AS [flPsIdKundenstm]");
                sqlString.Append(",Inserted.[flZustPartner] AS [flZustPartner]");
                sqlString.Append(",Inserted.[dcBeraterNr] AS [dcBeraterNr]");
                sqlString.Append(",Inserted.[dlNrFremdsystem] AS [dlNrFremdsystem]");
                sqlString.Append(",Inserted.[dcStempeltext] AS [dcStempeltext]");
                sqlString.Append(",Inserted.[dcHomepage] AS [dcHomepage]");
                sqlString.Append(",Inserted.[diGeschlecht] AS [diGeschlecht]");
                // dbKonzernbuchh shares the COALESCE form with Ps_Id and RowVersion; every other
                // column is read from Inserted alone.
                sqlString.Append(",COALESCE(Inserted.[dbKonzernbuchh], Deleted.[dbKonzernbuchh]) AS [dbKonzernbuchh]");
                sqlString.Append(",Inserted.[flKonzernmutter] AS [flKonzernmutter]");
                sqlString.Append(",Inserted.[dcTIN] AS [dcTIN]");
                sqlString.Append(",Inserted.[AutoMandatOption] AS [AutoMandatOption]");
                // The returned RowVersion is the stored value after the write, which is what a
                // later call's version test compares against.
                sqlString.Append(",COALESCE(Inserted.[RowVersion], Deleted.[RowVersion]) AS [RowVersion]");
                sqlString.Append(",Inserted.[flPsIdLieferStm] AS [flPsIdLieferStm]");
                sqlString.Append(",Inserted.[dcGuidSDN] AS [dcGuidSDN]");
                // These 29 expressions follow the column order of @tmpTab, as OUTPUT INTO without
                // a column list requires.
                sqlString.Append(",Inserted.[ddtVerstorben] AS [ddtVerstorben]");

                // T-SQL requires a MERGE statement to end with a semicolon, so this fragment is
                // needed before the SELECT can follow.
                sqlString.Append(" INTO @tmpTab; ");
                // The result holds a row for each row the MERGE wrote, and none when the version
                // test skipped the existing row.
                sqlString.Append("SELECT * FROM @tmpTab; ");
            }
            else
            {
                // Without MERGE, the write is split in two. An UPDATE takes effect only on a
                // matching key and version. An INSERT then runs only when that update wrote
                // nothing and no row with the key exists. The leading space separates this
                // statement from the DECLARE text before it.
                sqlString.Append(" UPDATE [dbo].[Person_v4] SET ");

                b = false;
                // There is no source row on this path, so assignments take the parameters
                // directly. As in the MERGE branch, Ps_Id and RowVersion are never assigned.
                if (poco.GetIsValidFast("Mit_Id"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[Mit_Id] = @Mit_Id");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_GebDat"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[Ps_GebDat] = @Ps_GebDat");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_Nr"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[Ps_Nr] = @Ps_Nr");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_KurzName"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[Ps_KurzName] = @Ps_KurzName");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_Seit"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[Ps_Seit] = @Ps_Seit");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_Bis"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[Ps_Bis] = @Ps_Bis");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_Passwort"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[Ps_Passwort] = @Ps_Passwort");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_ZuHaenden"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[Ps_ZuHaenden] = @Ps_ZuHaenden");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_UstIdfk"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[Ps_UstIdfk] = @Ps_UstIdfk");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_Lea"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[Ps_Lea] = @Ps_Lea");
                    b = true;
                }

                if (poco.GetIsValidFast("dcKostNr"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[dcKostNr] = @dcKostNr");
                    b = true;
                }

                if (poco.GetIsValidFast("flZustKanzlei"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[flZustKanzlei] = @flZustKanzlei");
                    b = true;
                }

                if (poco.GetIsValidFast("flFremdFibu"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[flFremdFibu] = @flFremdFibu");
                    b = true;
                }

                if (poco.GetIsValidFast("flPsIdKundenstm"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[flPsIdKundenstm] = @flPsIdKundenstm");
                    b = true;
                }

                if (poco.GetIsValidFast("flZustPartner"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[flZustPartner] = @flZustPartner");
                    b = true;
                }

                if (poco.GetIsValidFast("dcBeraterNr"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[dcBeraterNr] = @dcBeraterNr");
                    b = true;
                }

                if (poco.GetIsValidFast("dlNrFremdsystem"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[dlNrFremdsystem] = @dlNrFremdsystem");
                    b = true;
                }

                if (poco.GetIsValidFast("dcStempeltext"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[dcStempeltext] = @dcStempeltext");
                    b = true;
                }

                if (poco.GetIsValidFast("dcHomepage"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[dcHomepage] = @dcHomepage");
                    b = true;
                }

                if (poco.GetIsValidFast("diGeschlecht"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[diGeschlecht] = @diGeschlecht");
                    b = true;
                }

                if (poco.GetIsValidFast("dbKonzernbuchh"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[dbKonzernbuchh] = @dbKonzernbuchh");
                    b = true;
                }

                if (poco.GetIsValidFast("flKonzernmutter"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[flKonzernmutter] = @flKonzernmutter");
                    b = true;
                }

                if (poco.GetIsValidFast("dcTIN"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[dcTIN] = @dcTIN");
                    b = true;
                }

                if (poco.GetIsValidFast("AutoMandatOption"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[AutoMandatOption] = @AutoMandatOption");
                    b = true;
                }

                if (poco.GetIsValidFast("flPsIdLieferStm"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[flPsIdLieferStm] = @flPsIdLieferStm");
                    b = true;
                }

                if (poco.GetIsValidFast("dcGuidSDN"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[dcGuidSDN] = @dcGuidSDN");
                    b = true;
                }

                if (poco.GetIsValidFast("ddtVerstorben"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[ddtVerstorben] = @ddtVerstorben");
                    b = true;
                }

                // In an UPDATE, the OUTPUT clause sits between SET and WHERE. Inserted holds each
                // column's value after the update, so every output column here is read from
                // Inserted without a Deleted fallback.
                sqlString.Append(" OUTPUT ");
                // This list has the same 29 columns in the same order as @tmpTab, matched by
                // position.
                sqlString.Append("Inserted.[Ps_Id] AS [Ps_Id]");
                sqlString.Append(",Inserted.[Mit_Id] AS [Mit_Id]");
                sqlString.Append(",Inserted.[Ps_GebDat] AS [Ps_GebDat]");
                sqlString.Append(",Inserted.[Ps_Nr] AS [Ps_Nr]");
                sqlString.Append(",Inserted.[Ps_KurzName] AS [Ps_KurzName]");
                sqlString.Append(",Inserted.[Ps_Seit] AS [Ps_Seit]");
                sqlString.Append(",Inserted.[Ps_Bis] AS [Ps_Bis]");
                sqlString.Append(",Inserted.[Ps_Passwort] AS [Ps_Passwort]");
                sqlString.Append(",Inserted.[Ps_ZuHaenden] AS [Ps_ZuHaenden]");
                sqlString.Append(",Inserted.[Ps_UstIdfk] AS [Ps_UstIdfk]");
                sqlString.Append(",Inserted.[Ps_Lea] AS [Ps_Lea]");
                sqlString.Append(",Inserted.[dcKostNr] AS [dcKostNr]");
                sqlString.Append(",Inserted.[flZustKanzlei] AS [flZustKanzlei]");
                sqlString.Append(",Inserted.[flFremdFibu] AS [flFremdFibu]");
                sqlString.Append(",Inserted.[flPsIdKundenstm] AS [flPsIdKundenstm]");
                sqlString.Append(",Inserted.[flZustPartner] AS [flZustPartner]");
                sqlString.Append(",Inserted.[dcBeraterNr] AS [dcBeraterNr]");
                sqlString.Append(",Inserted.[dlNrFremdsystem] AS [dlNrFremdsystem]");
                sqlString.Append(",Inserted.[dcStempeltext] AS [dcStempeltext]");
                sqlString.Append(",Inserted.[dcHomepage] AS [dcHomepage]");
                sqlString.Append(",Inserted.[diGeschlecht] AS [diGeschlecht]");
                sqlString.Append(",Inserted.[dbKonzernbuchh] AS [dbKonzernbuchh]");
                sqlString.Append(",Inserted.[flKonzernmutter] AS [flKonzernmutter]");
                sqlString.Append(",Inserted.[dcTIN] AS [dcTIN]");
                sqlString.Append(",Inserted.[AutoMandatOption] AS [AutoMandatOption]");
                sqlString.Append(",Inserted.[RowVersion] AS [RowVersion]");
                sqlString.Append(",Inserted.[flPsIdLieferStm] AS [flPsIdLieferStm]");
                sqlString.Append(",Inserted.[dcGuidSDN] AS [dcGuidSDN]");
                sqlString.Append(",Inserted.[ddtVerstorben] AS [ddtVerstorben]");

                // Rows written by the UPDATE go into @tmpTab, and the IF below counts them to
                // learn whether the update took effect.
                sqlString.Append(" INTO @tmpTab ");
                // The key condition limits the update to the row that has the sent Ps_Id.
                sqlString.Append(" WHERE [dbo].[Person_v4].[Ps_Id] = @Ps_Id");
                // An existing row whose RowVersion is greater than @RowVersion is not updated and
                // produces no output row. Example: stored 0x0000000000000010 against sent
                // 0x000000000000000F leaves @tmpTab empty, and the row is left as it was.
                sqlString.Append(" AND [dbo].[Person_v4].[RowVersion] <= @RowVersion");
                // This semicolon ends the UPDATE so that the IF starts a separate statement.
                sqlString.Append("; ");

                // The INSERT runs only when both counts are zero. Three cases follow. The update
                // wrote the row: @tmpTab has a row, so no insert. A row exists but its version is
                // greater: @tmpTab is empty but the second count is not, so no insert. No row has
                // the key: both counts are zero, so the insert runs.
                sqlString.Append(" IF 0 = (SELECT COUNT_BIG(*) FROM @tmpTab) ");
                // The existence check runs after the UPDATE in the same batch, so it sees the
                // table as the UPDATE left it.
                sqlString.Append(" AND 0 = (SELECT COUNT_BIG(*) FROM [dbo].[Person_v4] ");
                sqlString.Append(" WHERE [dbo].[Person_v4].[Ps_Id] = @Ps_Id");
                sqlString.Append(")");
                // No space precedes INSERT; the closing parenthesis of the IF condition already
                // separates the tokens.
                sqlString.Append("INSERT INTO [dbo].[Person_v4](");

                // b may still be true from the SET list, so it is reset before the insert column
                // list starts.
                b = false;
                // The insert includes the same fields as the MERGE insert: Ps_Id is written and
                // RowVersion is not.
                if (poco.GetIsValidFast("Ps_Id"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[Ps_Id]");
                    b = true;
                }

                if (poco.GetIsValidFast("Mit_Id"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[Mit_Id]");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_GebDat"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[Ps_GebDat]");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_Nr"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[Ps_Nr]");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_KurzName"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[Ps_KurzName]");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_Seit"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[Ps_Seit]");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_Bis"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[Ps_Bis]");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_Passwort"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[Ps_Passwort]");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_ZuHaenden"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[Ps_ZuHaenden]");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_UstIdfk"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[Ps_UstIdfk]");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_Lea"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[Ps_Lea]");
                    b = true;
                }

                if (poco.GetIsValidFast("dcKostNr"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[dcKostNr]");
                    b = true;
                }

                if (poco.GetIsValidFast("flZustKanzlei"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[flZustKanzlei]");
                    b = true;
                }

                if (poco.GetIsValidFast("flFremdFibu"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[flFremdFibu]");
                    b = true;
                }

                if (poco.GetIsValidFast("flPsIdKundenstm"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[flPsIdKundenstm]");
                    b = true;
                }

                if (poco.GetIsValidFast("flZustPartner"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[flZustPartner]");
                    b = true;
                }

                if (poco.GetIsValidFast("dcBeraterNr"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[dcBeraterNr]");
                    b = true;
                }

                if (poco.GetIsValidFast("dlNrFremdsystem"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[dlNrFremdsystem]");
                    b = true;
                }

                if (poco.GetIsValidFast("dcStempeltext"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[dcStempeltext]");
                    b = true;
                }

                if (poco.GetIsValidFast("dcHomepage"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[dcHomepage]");
                    b = true;
                }

                if (poco.GetIsValidFast("diGeschlecht"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[diGeschlecht]");
                    b = true;
                }

                if (poco.GetIsValidFast("dbKonzernbuchh"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[dbKonzernbuchh]");
                    b = true;
                }

                if (poco.GetIsValidFast("flKonzernmutter"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[flKonzernmutter]");
                    b = true;
                }

                if (poco.GetIsValidFast("dcTIN"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[dcTIN]");
                    b = true;
                }

                if (poco.GetIsValidFast("AutoMandatOption"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[AutoMandatOption]");
                    b = true;
                }

                if (poco.GetIsValidFast("flPsIdLieferStm"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[flPsIdLieferStm]");
                    b = true;
                }

                if (poco.GetIsValidFast("dcGuidSDN"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[dcGuidSDN]");
                    b = true;
                }

                if (poco.GetIsValidFast("ddtVerstorben"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("[dbo].[Person_v4].[ddtVerstorben]");
                    b = true;
                }

                // In INSERT ... VALUES, the OUTPUT clause must come after the column list and
                // before VALUES, so it is emitted here rather than at the end.
                sqlString.Append(") OUTPUT ");

                // This output has the same 29 columns as the UPDATE's, so @tmpTab has one layout
                // whichever statement wrote the row.
                sqlString.Append("Inserted.[Ps_Id] AS [Ps_Id]");
                sqlString.Append(",Inserted.[Mit_Id] AS [Mit_Id]");
                sqlString.Append(",Inserted.[Ps_GebDat] AS [Ps_GebDat]");
                sqlString.Append(",Inserted.[Ps_Nr] AS [Ps_Nr]");
                sqlString.Append(",Inserted.[Ps_KurzName] AS [Ps_KurzName]");
                sqlString.Append(",Inserted.[Ps_Seit] AS [Ps_Seit]");
                sqlString.Append(",Inserted.[Ps_Bis] AS [Ps_Bis]");
                sqlString.Append(",Inserted.[Ps_Passwort] AS [Ps_Passwort]");
                sqlString.Append(",Inserted.[Ps_ZuHaenden] AS [Ps_ZuHaenden]");
                sqlString.Append(",Inserted.[Ps_UstIdfk] AS [Ps_UstIdfk]");
                sqlString.Append(",Inserted.[Ps_Lea] AS [Ps_Lea]");
                sqlString.Append(",Inserted.[dcKostNr] AS [dcKostNr]");
                sqlString.Append(",Inserted.[flZustKanzlei] AS [flZustKanzlei]");
                sqlString.Append(",Inserted.[flFremdFibu] AS [flFremdFibu]");
                sqlString.Append(",Inserted.[flPsIdKundenstm] AS [flPsIdKundenstm]");
                sqlString.Append(",Inserted.[flZustPartner] AS [flZustPartner]");
                sqlString.Append(",Inserted.[dcBeraterNr] AS [dcBeraterNr]");
                sqlString.Append(",Inserted.[dlNrFremdsystem] AS [dlNrFremdsystem]");
                sqlString.Append(",Inserted.[dcStempeltext] AS [dcStempeltext]");
                sqlString.Append(",Inserted.[dcHomepage] AS [dcHomepage]");
                sqlString.Append(",Inserted.[diGeschlecht] AS [diGeschlecht]");
                sqlString.Append(",Inserted.[dbKonzernbuchh] AS [dbKonzernbuchh]");
                sqlString.Append(",Inserted.[flKonzernmutter] AS [flKonzernmutter]");
                sqlString.Append(",Inserted.[dcTIN] AS [dcTIN]");
                sqlString.Append(",Inserted.[AutoMandatOption] AS [AutoMandatOption]");
                sqlString.Append(",Inserted.[RowVersion] AS [RowVersion]");
                sqlString.Append(",Inserted.[flPsIdLieferStm] AS [flPsIdLieferStm]");
                sqlString.Append(",Inserted.[dcGuidSDN] AS [dcGuidSDN]");
                sqlString.Append(",Inserted.[ddtVerstorben] AS [ddtVerstorben]");

                // The inserted row is appended to the same table variable. It can arrive only when
                // the update wrote nothing, so one run never leaves both an updated and an
                // inserted row in @tmpTab.
                sqlString.Append(" INTO @tmpTab ");
                // VALUES follows the OUTPUT clause, and its items pair with the column list by
                // position.
                sqlString.Append("VALUES (");

                // The tests in the value list match the column list one for one, so both lists
                // have the same count.
                b = false;
                if (poco.GetIsValidFast("Ps_Id"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@Ps_Id");
                    b = true;
                }

                if (poco.GetIsValidFast("Mit_Id"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@Mit_Id");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_GebDat"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@Ps_GebDat");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_Nr"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@Ps_Nr");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_KurzName"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@Ps_KurzName");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_Seit"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@Ps_Seit");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_Bis"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@Ps_Bis");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_Passwort"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@Ps_Passwort");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_ZuHaenden"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@Ps_ZuHaenden");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_UstIdfk"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@Ps_UstIdfk");
                    b = true;
                }

                if (poco.GetIsValidFast("Ps_Lea"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@Ps_Lea");
                    b = true;
                }

                if (poco.GetIsValidFast("dcKostNr"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@dcKostNr");
                    b = true;
                }

                if (poco.GetIsValidFast("flZustKanzlei"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@flZustKanzlei");
                    b = true;
                }

                if (poco.GetIsValidFast("flFremdFibu"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@flFremdFibu");
                    b = true;
                }

                if (poco.GetIsValidFast("flPsIdKundenstm"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@flPsIdKundenstm");
                    b = true;
                }

                if (poco.GetIsValidFast("flZustPartner"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@flZustPartner");
                    b = true;
                }

                if (poco.GetIsValidFast("dcBeraterNr"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@dcBeraterNr");
                    b = true;
                }

                if (poco.GetIsValidFast("dlNrFremdsystem"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@dlNrFremdsystem");
                    b = true;
                }

                if (poco.GetIsValidFast("dcStempeltext"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@dcStempeltext");
                    b = true;
                }

                if (poco.GetIsValidFast("dcHomepage"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@dcHomepage");
                    b = true;
                }

                if (poco.GetIsValidFast("diGeschlecht"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@diGeschlecht");
                    b = true;
                }

                if (poco.GetIsValidFast("dbKonzernbuchh"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@dbKonzernbuchh");
                    b = true;
                }

                if (poco.GetIsValidFast("flKonzernmutter"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@flKonzernmutter");
                    b = true;
                }

                if (poco.GetIsValidFast("dcTIN"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@dcTIN");
                    b = true;
                }

                if (poco.GetIsValidFast("AutoMandatOption"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@AutoMandatOption");
                    b = true;
                }

                if (poco.GetIsValidFast("flPsIdLieferStm"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@flPsIdLieferStm");
                    b = true;
                }

                if (poco.GetIsValidFast("dcGuidSDN"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@dcGuidSDN");
                    b = true;
                }

                if (poco.GetIsValidFast("ddtVerstorben"))
                {
                    sqlString.Append(b ? ", " : "");
                    sqlString.Append("@ddtVerstorben");
                    b = true;
                }

                // This closes VALUES and the INSERT statement. When the IF condition is false, the
                // INSERT and its OUTPUT are skipped entirely.
                sqlString.Append("); ");
                // The SELECT returns whatever @tmpTab holds: the updated row, the inserted row, or
                // no rows when an existing row had a greater RowVersion.
                sqlString.Append("SELECT * FROM @tmpTab;");
            }

            // Parameters are collected in the same field order and with the same GetIsValidFast
            // tests as the SQL fragments. A field contributes a parameter exactly when it
            // contributes its conditional fragments to the script.
            var result = new List<DbParameter>();
            // Each parameter is created with a name, a DbType and three numbers; this method sets
            // no value on any of them. For int fields the numbers are 4, 10, 0, which match an int
            // column's byte size, precision and scale as SQL Server reports them.
            if (poco.GetIsValidFast("Ps_Id")) result.Add(connection.CreateParameter("@Ps_Id", DbType.Int32, 4, 10, 0));
            if (poco.GetIsValidFast("Mit_Id")) result.Add(connection.CreateParameter("@Mit_Id", DbType.Int32, 4, 10, 0));
            // Date fields use 8, 23, 3, the byte size, precision and scale SQL Server reports for
            // datetime. These match the datetime columns of @tmpTab.
            if (poco.GetIsValidFast("Ps_GebDat")) result.Add(connection.CreateParameter("@Ps_GebDat", DbType.DateTime, 8, 23, 3));
            if (poco.GetIsValidFast("Ps_Nr")) result.Add(connection.CreateParameter("@Ps_Nr", DbType.Int32, 4, 10, 0));
            // For string fields, the first number equals the declared length in @tmpTab: 50 here
            // for nvarchar(50), 32 for Ps_Passwort and 500 for dcHomepage. The other two numbers
            // are zero.
            if (poco.GetIsValidFast("Ps_KurzName")) result.Add(connection.CreateParameter("@Ps_KurzName", DbType.String, 50, 0, 0));
            if (poco.GetIsValidFast("Ps_Seit")) result.Add(connection.CreateParameter("@Ps_Seit", DbType.DateTime, 8, 23, 3));
            if (poco.GetIsValidFast("Ps_Bis")) result.Add(connection.CreateParameter("@Ps_Bis", DbType.DateTime, 8, 23, 3));
            if (poco.GetIsValidFast("Ps_Passwort")) result.Add(connection.CreateParameter("@Ps_Passwort", DbType.String, 32, 0, 0));
            if (poco.GetIsValidFast("Ps_ZuHaenden")) result.Add(connection.CreateParameter("@Ps_ZuHaenden", DbType.String, 50, 0, 0));
            if (poco.GetIsValidFast("Ps_UstIdfk")) result.Add(connection.CreateParameter("@Ps_UstIdfk", DbType.String, 20, 0, 0));
            // Smallint fields use DbType.Int16 with 2, 5, 0, and so do diGeschlecht and
            // dbKonzernbuchh below.
            if (poco.GetIsValidFast("Ps_Lea")) result.Add(connection.CreateParameter("@Ps_Lea", DbType.Int16, 2, 5, 0));
            if (poco.GetIsValidFast("dcKostNr")) result.Add(connection.CreateParameter("@dcKostNr", DbType.String, 16, 0, 0));
            if (poco.GetIsValidFast("flZustKanzlei")) result.Add(connection.CreateParameter("@flZustKanzlei", DbType.Int32, 4, 10, 0));
            if (poco.GetIsValidFast("flFremdFibu")) result.Add(connection.CreateParameter("@flFremdFibu", DbType.Int32, 4, 10, 0));
            if (poco.GetIsValidFast("flPsIdKundenstm")) result.Add(connection.CreateParameter("@flPsIdKundenstm", DbType.Int32, 4, 10, 0));
            if (poco.GetIsValidFast("flZustPartner")) result.Add(connection.CreateParameter("@flZustPartner", DbType.Int32, 4, 10, 0));
            if (poco.GetIsValidFast("dcBeraterNr")) result.Add(connection.CreateParameter("@dcBeraterNr", DbType.String, 20, 0, 0));
            if (poco.GetIsValidFast("dlNrFremdsystem")) result.Add(connection.CreateParameter("@dlNrFremdsystem", DbType.Int32, 4, 10, 0));
            if (poco.GetIsValidFast("dcStempeltext")) result.Add(connection.CreateParameter("@dcStempeltext", DbType.String, 256, 0, 0));
            if (poco.GetIsValidFast("dcHomepage")) result.Add(connection.CreateParameter("@dcHomepage", DbType.String, 500, 0, 0));
            if (poco.GetIsValidFast("diGeschlecht")) result.Add(connection.CreateParameter("@diGeschlecht", DbType.Int16, 2, 5, 0));
            if (poco.GetIsValidFast("dbKonzernbuchh")) result.Add(connection.CreateParameter("@dbKonzernbuchh", DbType.Int16, 2, 5, 0));
            if (poco.GetIsValidFast("flKonzernmutter")) result.Add(connection.CreateParameter("@flKonzernmutter", DbType.Int32, 4, 10, 0));
            // dcTIN is varchar(12) in @tmpTab, but its parameter is DbType.String with size 12.
            // AutoMandatOption and dcGuidSDN follow the same pattern with size 50.
            if (poco.GetIsValidFast("dcTIN")) result.Add(connection.CreateParameter("@dcTIN", DbType.String, 12, 0, 0));
            if (poco.GetIsValidFast("AutoMandatOption")) result.Add(connection.CreateParameter("@AutoMandatOption", DbType.String, 50, 0, 0));
            // @RowVersion is DbType.Binary of size 8, matching binary(8). It is added when valid,
            // and it is the value both version tests compare against.
            if (poco.GetIsValidFast("RowVersion")) result.Add(connection.CreateParameter("@RowVersion", DbType.Binary, 8, 0, 0));
            if (poco.GetIsValidFast("flPsIdLieferStm")) result.Add(connection.CreateParameter("@flPsIdLieferStm", DbType.Int32, 4, 10, 0));
            if (poco.GetIsValidFast("dcGuidSDN")) result.Add(connection.CreateParameter("@dcGuidSDN", DbType.String, 50, 0, 0));
            if (poco.GetIsValidFast("ddtVerstorben")) result.Add(connection.CreateParameter("@ddtVerstorben", DbType.DateTime, 8, 23, 3));

            // The command carries the assembled script as plain text together with the collected
            // parameters. Executing it yields the rows of the final SELECT from @tmpTab.
            return connection.CreateCommand(sqlString.ToString(), CommandType.Text, result.ToArray());
        }

        #endregion
        #endregion
    }
    #endregion
}
