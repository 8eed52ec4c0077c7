/*
 * Assembles one parameterised SQL Server batch that saves a REt_BankkontoMandat record as an
 * update or an insert and hands back the stored row, and offers public save methods built on
 * sequence overloads. Servers reporting major version 10 or higher get a MERGE; older ones get an
 * UPDATE followed by an INSERT that runs only when no row with that ID exists. Every written
 * column and every parameter is guarded by poco.GetIsValidFast for its field, while all fifteen
 * columns are returned through the @tmpTab table variable and one closing SELECT. The
 * single-record methods keep only the first result.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Linq;
using System.Text;

using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;

using Daltetec.Pelriro.Shared.Core.Allgemein;


using Daltetec.Framework.Shared.Core.SharedFunctions;







namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
	public abstract partial class PelriroAllgemeinDataLayerBase
	{
		#region SP

        #region InsertOrUpdateBankkontoMandat

        private static IDatabaseCommand CreateInsertOrUpdateCommand(IDatabaseConnection connection, BankkontoMandatPoco poco)
        {
            // All statements go into one batch string separated by semicolons, so the table
            // variable declared first stays in scope for the MERGE, or for the UPDATE and INSERT,
            // and for the closing SELECT. Running these pieces as separate commands would lose
            // @tmpTab between them.
            var rawCommand = new StringBuilder();
            // The flag only controls separators: the first entry of each list gets no leading
            // comma, every later one does. Each list resets it before starting.
            var atLeastOnePropertyAdded = false;

            // OUTPUT ... INTO @tmpTab names no column list, so columns are filled by position. The
            // order and types here must match each of the three OUTPUT lists below. The varchar
            // widths also mirror the parameter sizes set further down, so a width change belongs
            // in both places.
            rawCommand.Append("DECLARE @tmpTab table(");
            // Column positions in @tmpTab decide where OUTPUT INTO puts each value: ID is first
            // here and Inserted.[ID] is the first expression of every OUTPUT list below, so the
            // stored key always lands in this column.
            rawCommand.Append("[ID] int");
            rawCommand.Append(",[Ps_Id] int");
            rawCommand.Append(",[Bk_Id] int");
            rawCommand.Append(",[Bezeichnung] varchar(50)");
            rawCommand.Append(",[Bemerkung] varchar(255)");
            // Hauptmandat, Deaktiv and Umdeutungsmandat are bit columns here and are sent as
            // Boolean parameters further down, so both sides carry a single true or false value.
            rawCommand.Append(",[Hauptmandat] bit");
            rawCommand.Append(",[Mandatsreferenz] varchar(35)");
            rawCommand.Append(",[Ausstellungsdatum] datetime");
            // Lastschriftart and Zahlungsrythmus are smallint here and Int16 parameters below, so
            // a value that fits the parameter also fits this column.
            rawCommand.Append(",[Lastschriftart] smallint");
            rawCommand.Append(",[Zahlungsrythmus] smallint");
            rawCommand.Append(",[LetzteVerwendung] datetime");
            rawCommand.Append(",[Deaktiv] bit");
            // RowVersion is the thirteenth of the fifteen columns, and Inserted.[RowVersion] is
            // the thirteenth expression in each OUTPUT list. Moving it here without moving it in
            // all three lists would pair the version bytes with a different column.
            rawCommand.Append(",[RowVersion] binary(8)");
            rawCommand.Append(",[Umdeutungsmandat] bit");
            // Ps_Id_Gueltig closes the list as the fifteenth column; a field appended after it
            // must also become the sixteenth expression of each of the three OUTPUT lists.
            rawCommand.Append(",[Ps_Id_Gueltig] int");
            // The table variable exists only for this batch, so every execution starts with it
            // empty and the final SELECT reports nothing but the rows this one save produced.
            rawCommand.Append("); ");

            // MERGE is available from SQL Server major version 10 on. Older servers get an UPDATE
            // followed by a conditional INSERT, which fills @tmpTab the same way, so the caller
            // sees the same result shape either way.
            if (connection.GetDatabaseVersion().Major >= 10)
            {
                // Example of the branch choice: a server reporting major version 11 gets this
                // single MERGE statement, one reporting 9 falls to the else branch. The target
                // table name here must stay the same as in the UPDATE, the existence count and the
                // INSERT of the other branch.
                rawCommand.Append("MERGE [dbo].[REt_BankkontoMandat] ");
                // The source is a derived table of one row built from the parameters, so the MERGE
                // weighs a single incoming record against the target in each execution.
                rawCommand.Append("USING (SELECT ");
                // The source row is built from parameters alone, with no FROM. Unlike the SET and
                // INSERT lists it includes ID and RowVersion, because the ON clause and the WHEN
                // MATCHED guard read them.
                if (poco.GetIsValidFast(nameof(poco.ID)))
                {
                    // Example: with ID and Ps_Id both valid the list reads @ID AS [ID], @Ps_Id AS
                    // [Ps_Id]. With ID not valid, @Ps_Id AS [Ps_Id] becomes the first entry and
                    // gets no comma, because the flag is still false at that point.
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    // The ON clause reads [source].[ID] and the guard reads source.[RowVersion],
                    // so this branch yields a usable statement only when the poco reports both ID
                    // and RowVersion as valid; every other source column is optional.
                    rawCommand.Append("@ID AS [ID]");
                    atLeastOnePropertyAdded = true;
                }
                // Each validity check here decides both whether a parameter of that name is
                // created below and whether the text references it, so a field is referenced only
                // when its parameter exists.
                if (poco.GetIsValidFast(nameof(poco.Ps_Id)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    // The aliases give each source column the name of its target column, so the
                    // SET list can refer to source.[Ps_Id] by name and the order of entries in
                    // this list is free.
                    rawCommand.Append("@Ps_Id AS [Ps_Id]");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Bk_Id)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("@Bk_Id AS [Bk_Id]");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Bezeichnung)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    // The parameter name written into the text must match the name passed to
                    // CreateParameter further down exactly; renaming a field means changing the
                    // nameof check, this text and the parameter together.
                    rawCommand.Append("@Bezeichnung AS [Bezeichnung]");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Bemerkung)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("@Bemerkung AS [Bemerkung]");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Hauptmandat)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("@Hauptmandat AS [Hauptmandat]");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Mandatsreferenz)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("@Mandatsreferenz AS [Mandatsreferenz]");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Ausstellungsdatum)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("@Ausstellungsdatum AS [Ausstellungsdatum]");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Lastschriftart)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("@Lastschriftart AS [Lastschriftart]");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Zahlungsrythmus)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("@Zahlungsrythmus AS [Zahlungsrythmus]");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.LetzteVerwendung)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("@LetzteVerwendung AS [LetzteVerwendung]");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Deaktiv)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("@Deaktiv AS [Deaktiv]");
                    atLeastOnePropertyAdded = true;
                }
                // RowVersion takes part in the source only for the comparison in WHEN MATCHED;
                // when the MERGE inserts, the value sent is not used, because neither INSERT list
                // contains the column.
                if (poco.GetIsValidFast(nameof(poco.RowVersion)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("@RowVersion AS [RowVersion]");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Umdeutungsmandat)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("@Umdeutungsmandat AS [Umdeutungsmandat]");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Ps_Id_Gueltig)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("@Ps_Id_Gueltig AS [Ps_Id_Gueltig]");
                    atLeastOnePropertyAdded = true;
                }
                // The closing parenthesis ends the derived table and names it [source]. Example
                // for a poco with only ID, Bemerkung and RowVersion valid: the text so far reads
                // USING (SELECT @ID AS [ID], @Bemerkung AS [Bemerkung], @RowVersion AS
                // [RowVersion]) [source], and the fragments that follow each start with a space so
                // their words do not fuse with it.
                rawCommand.Append(") [source] ");
                // A source ID with no equal in the table goes to WHEN NOT MATCHED. Because NULL
                // never compares equal to anything, an @ID holding NULL also never matches, and
                // such a save always takes the insert path.
                rawCommand.Append(" ON [dbo].[REt_BankkontoMandat].[ID] = [source].[ID]");
                // Stale-data guard. Binary values compare byte by byte, so the larger stored value
                // is the newer version. Example: the table holds 0x0000000000000005 and the caller
                // sends 0x0000000000000004; 5 <= 4 is false, the row stays untouched, MERGE
                // outputs nothing and the final SELECT returns an empty result. Equal versions
                // pass, since the caller then holds the current state.
                rawCommand.Append(" WHEN MATCHED AND [dbo].[REt_BankkontoMandat].[RowVersion] <= source.[RowVersion]");
               
                // A matched row that fails the guard is not handed to WHEN NOT MATCHED, which only
                // takes source rows without any target match, so a rejected stale save never turns
                // into an insert in this branch.
                rawCommand.Append(" THEN UPDATE SET ");
                // Reset so the SET list does not open with a comma left over from the source list.
                atLeastOnePropertyAdded = false;
                // ID and RowVersion are never written in any list. ID only locates the row and
                // RowVersion only guards it; their stored values come back through OUTPUT.
                if (poco.GetIsValidFast(nameof(poco.Ps_Id)))
                {
                    // Fields the poco does not report as valid are left out of the SET list, so
                    // their stored values survive the update. Example: with only ID, RowVersion
                    // and Bemerkung valid, the whole list is [Bemerkung] = source.[Bemerkung] and
                    // every other column keeps its value.
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    // The SET list reads the source column rather than @Ps_Id; both carry the same
                    // value, because the source column was built from that parameter under the
                    // same validity check.
                    rawCommand.Append("[Ps_Id] = source.[Ps_Id]");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Bk_Id)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("[Bk_Id] = source.[Bk_Id]");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Bezeichnung)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("[Bezeichnung] = source.[Bezeichnung]");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Bemerkung)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("[Bemerkung] = source.[Bemerkung]");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Hauptmandat)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("[Hauptmandat] = source.[Hauptmandat]");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Mandatsreferenz)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("[Mandatsreferenz] = source.[Mandatsreferenz]");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Ausstellungsdatum)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("[Ausstellungsdatum] = source.[Ausstellungsdatum]");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Lastschriftart)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("[Lastschriftart] = source.[Lastschriftart]");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Zahlungsrythmus)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("[Zahlungsrythmus] = source.[Zahlungsrythmus]");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.LetzteVerwendung)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("[LetzteVerwendung] = source.[LetzteVerwendung]");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Deaktiv)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("[Deaktiv] = source.[Deaktiv]");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Umdeutungsmandat)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("[Umdeutungsmandat] = source.[Umdeutungsmandat]");
                    atLeastOnePropertyAdded = true;
                }
                // Last entry of the SET list; every later list starts from a reset flag, so the
                // comma state left here is not carried into them.
                if (poco.GetIsValidFast(nameof(poco.Ps_Id_Gueltig)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("[Ps_Id_Gueltig] = source.[Ps_Id_Gueltig]");
                    // Adding a field means one more guarded entry in seven lists, namely the
                    // source list, this SET list, both INSERT column lists, both VALUES lists and
                    // the fallback SET list, plus a parameter, a @tmpTab column and an expression
                    // in each of the three OUTPUT lists.
                    atLeastOnePropertyAdded = true;
                }
                // An ID that is not found leads to an insert. ID is not in the column list, so the
                // new row does not take @ID; the ID returned is whatever the table stored.
                rawCommand.Append(" WHEN NOT MATCHED THEN INSERT(");
                // Reset again, for the same reason as before the SET list: the INSERT column list
                // must start without a comma. For the example poco with only ID, Bemerkung and
                // RowVersion valid, the insert part becomes INSERT([Bemerkung]) VALUES
                // (@Bemerkung).
                atLeastOnePropertyAdded = false;
                // Columns whose field is not valid are omitted from the INSERT, so the table's
                // defaults decide their value in a new row.
                if (poco.GetIsValidFast(nameof(poco.Ps_Id)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("[Ps_Id]");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Bk_Id)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("[Bk_Id]");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Bezeichnung)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("[Bezeichnung]");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Bemerkung)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("[Bemerkung]");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Hauptmandat)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("[Hauptmandat]");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Mandatsreferenz)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("[Mandatsreferenz]");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Ausstellungsdatum)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("[Ausstellungsdatum]");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Lastschriftart)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("[Lastschriftart]");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Zahlungsrythmus)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("[Zahlungsrythmus]");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.LetzteVerwendung)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("[LetzteVerwendung]");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Deaktiv)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("[Deaktiv]");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Umdeutungsmandat)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("[Umdeutungsmandat]");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Ps_Id_Gueltig)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("[Ps_Id_Gueltig]");
                    atLeastOnePropertyAdded = true;
                }
               
                // VALUES must list the same fields in the same order as the column list above;
                // both follow one field sequence under the same validity checks, so a field added
                // to one list must be added to the other at the same position.
                rawCommand.Append(") VALUES (");
                // Reset so VALUES opens without a comma; the number of entries written here equals
                // the number in the column list, because both pass the same checks in the same
                // order.
                atLeastOnePropertyAdded = false;
                // Unlike the SET list, the MERGE VALUES list uses the parameters themselves and
                // not source columns; the values are the same, since each source column is built
                // from its parameter.
                if (poco.GetIsValidFast(nameof(poco.Ps_Id)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("@Ps_Id");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Bk_Id)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("@Bk_Id");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Bezeichnung)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("@Bezeichnung");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Bemerkung)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("@Bemerkung");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Hauptmandat)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("@Hauptmandat");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Mandatsreferenz)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("@Mandatsreferenz");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Ausstellungsdatum)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("@Ausstellungsdatum");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Lastschriftart)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("@Lastschriftart");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Zahlungsrythmus)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("@Zahlungsrythmus");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.LetzteVerwendung)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("@LetzteVerwendung");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Deaktiv)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("@Deaktiv");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Umdeutungsmandat)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("@Umdeutungsmandat");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Ps_Id_Gueltig)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("@Ps_Id_Gueltig");
                    atLeastOnePropertyAdded = true;
                }
                // In a MERGE the OUTPUT clause comes after all WHEN clauses, so it is appended
                // only once the VALUES list is closed.
                rawCommand.Append(") OUTPUT ");
                // For an insert Deleted is all NULL, so every value comes from Inserted. For a
                // matched update Inserted carries the full row after the change, including
                // columns set to NULL, so every value comes from Inserted as well.
                rawCommand.Append("Inserted.[ID] AS [ID]");
                // The OUTPUT list does not depend on validity: all fifteen columns are returned
                // even when the save sent a single field, so the caller receives the complete
                // stored row, including values it did not send.
                rawCommand.Append(",Inserted.[Ps_Id] AS [Ps_Id]");
                rawCommand.Append(",Inserted.[Bk_Id] AS [Bk_Id]");
                rawCommand.Append(",Inserted.[Bezeichnung] AS [Bezeichnung]");
                rawCommand.Append(",Inserted.[Bemerkung] AS [Bemerkung]");
                rawCommand.Append(",Inserted.[Hauptmandat] AS [Hauptmandat]");
                rawCommand.Append(",Inserted.[Mandatsreferenz] AS [Mandatsreferenz]");
                rawCommand.Append(",Inserted.[Ausstellungsdatum] AS [Ausstellungsdatum]");
                rawCommand.Append(",Inserted.[Lastschriftart] AS [Lastschriftart]");
                rawCommand.Append(",Inserted.[Zahlungsrythmus] AS [Zahlungsrythmus]");
                rawCommand.Append(",Inserted.[LetzteVerwendung] AS [LetzteVerwendung]");
                rawCommand.Append(",Inserted.[Deaktiv] AS [Deaktiv]");
                rawCommand.Append(",Inserted.[RowVersion] AS [RowVersion]");
                rawCommand.Append(",Inserted.[Umdeutungsmandat] AS [Umdeutungsmandat]");
                rawCommand.Append(",Inserted.[Ps_Id_Gueltig] AS [Ps_Id_Gueltig]");
                // Collecting OUTPUT into a table variable instead of returning it directly keeps
                // the statement valid on tables with enabled triggers, where a bare OUTPUT clause
                // is refused. The semicolon is required as well: SQL Server demands that a MERGE
                // statement be terminated.
                rawCommand.Append(" INTO @tmpTab; ");
                
                // The caller reads this result set: one row after an update or insert, none when
                // the guard rejected the save.
                rawCommand.Append("SELECT * FROM @tmpTab; ");
            }
            else
            {
                // The leading space separates UPDATE from the semicolon that closes the DECLARE.
                // For the example poco with only ID, Bemerkung and RowVersion valid, this branch
                // yields an UPDATE whose SET list holds just the Bemerkung assignment, filtered on
                // @ID and @RowVersion.
                rawCommand.Append(" UPDATE [dbo].[REt_BankkontoMandat] SET ");
                // The flag is still false in this branch, as nothing has been listed yet; the
                // reset keeps the SET list correct even if code is added above it.
                atLeastOnePropertyAdded = false;
                // Here the SET list assigns the parameters directly, since there is no source
                // table; as in the MERGE, a field that is not valid keeps its stored value.
                if (poco.GetIsValidFast(nameof(poco.Ps_Id)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("[dbo].[REt_BankkontoMandat].[Ps_Id] = @Ps_Id");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Bk_Id)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("[dbo].[REt_BankkontoMandat].[Bk_Id] = @Bk_Id");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Bezeichnung)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("[dbo].[REt_BankkontoMandat].[Bezeichnung] = @Bezeichnung");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Bemerkung)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("[dbo].[REt_BankkontoMandat].[Bemerkung] = @Bemerkung");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Hauptmandat)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("[dbo].[REt_BankkontoMandat].[Hauptmandat] = @Hauptmandat");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Mandatsreferenz)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("[dbo].[REt_BankkontoMandat].[Mandatsreferenz] = @Mandatsreferenz");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Ausstellungsdatum)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("[dbo].[REt_BankkontoMandat].[Ausstellungsdatum] = @Ausstellungsdatum");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Lastschriftart)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("[dbo].[REt_BankkontoMandat].[Lastschriftart] = @Lastschriftart");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Zahlungsrythmus)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("[dbo].[REt_BankkontoMandat].[Zahlungsrythmus] = @Zahlungsrythmus");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.LetzteVerwendung)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("[dbo].[REt_BankkontoMandat].[LetzteVerwendung] = @LetzteVerwendung");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Deaktiv)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("[dbo].[REt_BankkontoMandat].[Deaktiv] = @Deaktiv");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Umdeutungsmandat)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("[dbo].[REt_BankkontoMandat].[Umdeutungsmandat] = @Umdeutungsmandat");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Ps_Id_Gueltig)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("[dbo].[REt_BankkontoMandat].[Ps_Id_Gueltig] = @Ps_Id_Gueltig");
                    atLeastOnePropertyAdded = true;
                }
                // In an UPDATE, Inserted holds the values after the change, so the row version
                // read back is the new one and the caller can use it for its next save.
                rawCommand.Append(" OUTPUT ");
                // T-SQL places the OUTPUT clause of an UPDATE after SET and before WHERE, which is
                // why it is appended here and the WHERE follows it.
                rawCommand.Append("Inserted.[ID] AS [ID]");
                rawCommand.Append(",Inserted.[Ps_Id] AS [Ps_Id]");
                rawCommand.Append(",Inserted.[Bk_Id] AS [Bk_Id]");
                rawCommand.Append(",Inserted.[Bezeichnung] AS [Bezeichnung]");
                rawCommand.Append(",Inserted.[Bemerkung] AS [Bemerkung]");
                rawCommand.Append(",Inserted.[Hauptmandat] AS [Hauptmandat]");
                rawCommand.Append(",Inserted.[Mandatsreferenz] AS [Mandatsreferenz]");
                rawCommand.Append(",Inserted.[Ausstellungsdatum] AS [Ausstellungsdatum]");
                rawCommand.Append(",Inserted.[Lastschriftart] AS [Lastschriftart]");
                rawCommand.Append(",Inserted.[Zahlungsrythmus] AS [Zahlungsrythmus]");
                rawCommand.Append(",Inserted.[LetzteVerwendung] AS [LetzteVerwendung]");
                rawCommand.Append(",Inserted.[Deaktiv] AS [Deaktiv]");
                rawCommand.Append(",Inserted.[RowVersion] AS [RowVersion]");
                rawCommand.Append(",Inserted.[Umdeutungsmandat] AS [Umdeutungsmandat]");
                rawCommand.Append(",Inserted.[Ps_Id_Gueltig] AS [Ps_Id_Gueltig]");
                // The rows go into @tmpTab rather than out as a result set, so the IF below can
                // count them before deciding on the INSERT.
                rawCommand.Append(" INTO @tmpTab ");
                // No row written here means either that the ID does not exist or that the guard
                // below rejected a stale version; the IF that follows tells these two cases apart.
                rawCommand.Append(" WHERE [dbo].[REt_BankkontoMandat].[ID] = @ID");
                // Same guard as in the MERGE branch. A row whose stored RowVersion is greater than
                // @RowVersion is neither updated nor output, so @tmpTab stays empty for it.
                rawCommand.Append(" AND [dbo].[REt_BankkontoMandat].[RowVersion] <= @RowVersion");
                // The semicolon ends the UPDATE so the IF starts a new statement; any row the
                // UPDATE wrote is already in @tmpTab when the IF is checked.
                rawCommand.Append("; ");

                // Für nicht vorhandenen Datensatz einen Insert durchfuehren
                rawCommand.Append(" IF 0 = (SELECT COUNT_BIG(*) FROM @tmpTab) ");
                // This second count is what stops a stale save from turning into a new row. When
                // the UPDATE skipped an existing record because its stored RowVersion is newer,
                // @tmpTab is empty but the ID still exists, so no INSERT runs and the batch
                // returns no row at all.
                rawCommand.Append(" AND 0 = (SELECT COUNT_BIG(*) FROM [dbo].[REt_BankkontoMandat] ");
                // Example for a new record: the caller sends an ID that no row has, say 0. The
                // UPDATE writes nothing, both counts are 0, the INSERT runs and @tmpTab receives
                // the inserted row. With an existing ID and a current RowVersion the first count
                // is 1 and the INSERT is skipped.
                rawCommand.Append(" WHERE [dbo].[REt_BankkontoMandat].[ID] = @ID");
                // The parenthesis closes the existence subquery and is followed directly by INSERT
                // with no space, which T-SQL still reads as two separate tokens.
                rawCommand.Append(")");
                // Without BEGIN and END, the IF governs only this INSERT statement.
                rawCommand.Append("INSERT INTO [dbo].[REt_BankkontoMandat](");
                // Reset so the INSERT column list starts without a comma.
                atLeastOnePropertyAdded = false;
                // As in the MERGE branch, ID is not among the columns and fields that are not
                // valid are left to the table's defaults.
                if (poco.GetIsValidFast(nameof(poco.Ps_Id)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("[dbo].[REt_BankkontoMandat].[Ps_Id]");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Bk_Id)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("[dbo].[REt_BankkontoMandat].[Bk_Id]");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Bezeichnung)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("[dbo].[REt_BankkontoMandat].[Bezeichnung]");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Bemerkung)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("[dbo].[REt_BankkontoMandat].[Bemerkung]");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Hauptmandat)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("[dbo].[REt_BankkontoMandat].[Hauptmandat]");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Mandatsreferenz)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("[dbo].[REt_BankkontoMandat].[Mandatsreferenz]");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Ausstellungsdatum)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("[dbo].[REt_BankkontoMandat].[Ausstellungsdatum]");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Lastschriftart)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("[dbo].[REt_BankkontoMandat].[Lastschriftart]");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Zahlungsrythmus)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("[dbo].[REt_BankkontoMandat].[Zahlungsrythmus]");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.LetzteVerwendung)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("[dbo].[REt_BankkontoMandat].[LetzteVerwendung]");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Deaktiv)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("[dbo].[REt_BankkontoMandat].[Deaktiv]");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Umdeutungsmandat)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("[dbo].[REt_BankkontoMandat].[Umdeutungsmandat]");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Ps_Id_Gueltig)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("[dbo].[REt_BankkontoMandat].[Ps_Id_Gueltig]");
                    atLeastOnePropertyAdded = true;
                }
                rawCommand.Append(") OUTPUT ");
                // The INSERT runs only when @tmpTab is empty, so on that path this OUTPUT is the
                // only writer of the table and @tmpTab never mixes a row from the UPDATE with one
                // from the INSERT.
                rawCommand.Append("Inserted.[ID] AS [ID]");
                rawCommand.Append(",Inserted.[Ps_Id] AS [Ps_Id]");
                rawCommand.Append(",Inserted.[Bk_Id] AS [Bk_Id]");
                rawCommand.Append(",Inserted.[Bezeichnung] AS [Bezeichnung]");
                rawCommand.Append(",Inserted.[Bemerkung] AS [Bemerkung]");
                rawCommand.Append(",Inserted.[Hauptmandat] AS [Hauptmandat]");
                rawCommand.Append(",Inserted.[Mandatsreferenz] AS [Mandatsreferenz]");
                rawCommand.Append(",Inserted.[Ausstellungsdatum] AS [Ausstellungsdatum]");
                rawCommand.Append(",Inserted.[Lastschriftart] AS [Lastschriftart]");
                rawCommand.Append(",Inserted.[Zahlungsrythmus] AS [Zahlungsrythmus]");
                rawCommand.Append(",Inserted.[LetzteVerwendung] AS [LetzteVerwendung]");
                rawCommand.Append(",Inserted.[Deaktiv] AS [Deaktiv]");
                rawCommand.Append(",Inserted.[RowVersion] AS [RowVersion]");
                rawCommand.Append(",Inserted.[Umdeutungsmandat] AS [Umdeutungsmandat]");
                rawCommand.Append(",Inserted.[Ps_Id_Gueltig] AS [Ps_Id_Gueltig]");
                rawCommand.Append(" INTO @tmpTab ");

                // T-SQL places the OUTPUT clause between the INSERT column list and VALUES, which
                // is why VALUES comes after OUTPUT here.
                rawCommand.Append("VALUES (");
                // Reset so VALUES starts without a comma; its entries must match the column list
                // above one to one, in number and in order.
                atLeastOnePropertyAdded = false;
                // The VALUES entries are checked in the same order as the column list, so @Ps_Id
                // pairs with [Ps_Id] and so on down to @Ps_Id_Gueltig.
                if (poco.GetIsValidFast(nameof(poco.Ps_Id)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("@Ps_Id");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Bk_Id)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("@Bk_Id");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Bezeichnung)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("@Bezeichnung");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Bemerkung)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("@Bemerkung");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Hauptmandat)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("@Hauptmandat");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Mandatsreferenz)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("@Mandatsreferenz");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Ausstellungsdatum)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("@Ausstellungsdatum");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Lastschriftart)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("@Lastschriftart");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Zahlungsrythmus)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("@Zahlungsrythmus");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.LetzteVerwendung)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("@LetzteVerwendung");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Deaktiv)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("@Deaktiv");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Umdeutungsmandat)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("@Umdeutungsmandat");
                    atLeastOnePropertyAdded = true;
                }
                if (poco.GetIsValidFast(nameof(poco.Ps_Id_Gueltig)))
                {
                    rawCommand.Append(atLeastOnePropertyAdded
                        ? ", "
                        : "");
                    rawCommand.Append("@Ps_Id_Gueltig");
                    atLeastOnePropertyAdded = true;
                }
                // Closes VALUES and ends the INSERT; when the IF condition is false this whole
                // statement is skipped and the batch goes on with the SELECT.
                rawCommand.Append("); ");
                // Outside the IF, so it always runs and returns the updated row, the inserted row,
                // or nothing when the guard rejected the save.
                rawCommand.Append("SELECT * FROM @tmpTab;");
            }
            // Each parameter is added under the same validity check that put its name into the
            // text; a name used in the text without a matching parameter makes the server reject
            // the command. Both the text and this list depend on which fields of this poco are
            // valid, so the command fits only pocos with the same set of valid fields.
            var parameters = new List<DbParameter>();
            // @ID is needed although no column list writes ID: the MERGE source and ON clause and
            // the fallback WHERE and existence count all read it. For the example poco with only
            // ID, Bemerkung and RowVersion valid, the list ends up holding @ID, @Bemerkung and
            // @RowVersion, in that order.
            if (poco.GetIsValidFast(nameof(poco.ID)))
                parameters.Add(
                    connection.CreateParameter(
                        "@ID",
                        System.Data.DbType.Int32,
                        4,
                        10,
                        0));
            // An int takes 4 bytes and holds at most 10 digits (2147483647), with no decimals.
            if (poco.GetIsValidFast(nameof(poco.Ps_Id)))
                parameters.Add(
                    connection.CreateParameter(
                        "@Ps_Id",
                        System.Data.DbType.Int32,
                        4,
                        10,
                        0));
            if (poco.GetIsValidFast(nameof(poco.Bk_Id)))
                parameters.Add(
                    connection.CreateParameter(
                        "@Bk_Id",
                        System.Data.DbType.Int32,
                        4,
                        10,
                        0));
            // Width 50 mirrors varchar(50) of Bezeichnung in @tmpTab; change both together.
            if (poco.GetIsValidFast(nameof(poco.Bezeichnung)))
                parameters.Add(
                    connection.CreateParameter(
                        "@Bezeichnung",
                        System.Data.DbType.String,
                        50,
                        0,
                        0));
            // Width 255 mirrors varchar(255) of Bemerkung in @tmpTab.
            if (poco.GetIsValidFast(nameof(poco.Bemerkung)))
                parameters.Add(
                    connection.CreateParameter(
                        "@Bemerkung",
                        System.Data.DbType.String,
                        255,
                        0,
                        0));
            // Hauptmandat is sent as a Boolean, matching its bit column in @tmpTab; Deaktiv and
            // Umdeutungsmandat below use the same three numbers.
            if (poco.GetIsValidFast(nameof(poco.Hauptmandat)))
                parameters.Add(
                    connection.CreateParameter(
                        "@Hauptmandat",
                        System.Data.DbType.Boolean,
                        1,
                        1,
                        0));
            // Width 35 mirrors varchar(35) of Mandatsreferenz in @tmpTab.
            if (poco.GetIsValidFast(nameof(poco.Mandatsreferenz)))
                parameters.Add(
                    connection.CreateParameter(
                        "@Mandatsreferenz",
                        System.Data.DbType.String,
                        35,
                        0,
                        0));
            // A datetime takes 8 bytes; written as yyyy-mm-dd hh:mm:ss.fff it is 23 characters
            // long with 3 fractional digits.
            if (poco.GetIsValidFast(nameof(poco.Ausstellungsdatum)))
                parameters.Add(
                    connection.CreateParameter(
                        "@Ausstellungsdatum",
                        System.Data.DbType.DateTime,
                        8,
                        23,
                        3));
            // A smallint takes 2 bytes and holds at most 5 digits (32767).
            if (poco.GetIsValidFast(nameof(poco.Lastschriftart)))
                parameters.Add(
                    connection.CreateParameter(
                        "@Lastschriftart",
                        System.Data.DbType.Int16,
                        2,
                        5,
                        0));
            // Zahlungsrythmus uses the same Int16 settings as Lastschriftart, matching its
            // smallint column in @tmpTab.
            if (poco.GetIsValidFast(nameof(poco.Zahlungsrythmus)))
                parameters.Add(
                    connection.CreateParameter(
                        "@Zahlungsrythmus",
                        System.Data.DbType.Int16,
                        2,
                        5,
                        0));
            // LetzteVerwendung uses the same DateTime settings as Ausstellungsdatum, matching its
            // datetime column in @tmpTab.
            if (poco.GetIsValidFast(nameof(poco.LetzteVerwendung)))
                parameters.Add(
                    connection.CreateParameter(
                        "@LetzteVerwendung",
                        System.Data.DbType.DateTime,
                        8,
                        23,
                        3));
            if (poco.GetIsValidFast(nameof(poco.Deaktiv)))
                parameters.Add(
                    connection.CreateParameter(
                        "@Deaktiv",
                        System.Data.DbType.Boolean,
                        1,
                        1,
                        0));
            // 8 bytes matches binary(8) of RowVersion in @tmpTab.
            if (poco.GetIsValidFast(nameof(poco.RowVersion)))
                parameters.Add(
                    connection.CreateParameter(
                        "@RowVersion",
                        System.Data.DbType.Binary,
                        8,
                        0,
                        0));
            if (poco.GetIsValidFast(nameof(poco.Umdeutungsmandat)))
                parameters.Add(
                    connection.CreateParameter(
                        "@Umdeutungsmandat",
                        System.Data.DbType.Boolean,
                        1,
                        1,
                        0));
            // Ps_Id_Gueltig is an int like Ps_Id and gets the same settings.
            if (poco.GetIsValidFast(nameof(poco.Ps_Id_Gueltig)))
                parameters.Add(
                    connection.CreateParameter(
                        "@Ps_Id_Gueltig",
                        System.Data.DbType.Int32,
                        4,
                        10,
                        0));
            // Plain text command, since the SQL is assembled here for each call from the poco's
            // valid fields.
            return connection.CreateCommand(
                rawCommand.ToString(),
                System.Data.CommandType.Text,
                parameters.ToArray());
        }

        /// <summary>
        /// A single poco goes through the batch path. FirstOrDefault returns null when that path
        /// yields no record, and the command above returns no row when the stored RowVersion is
        /// newer than the one sent.
        /// </summary>
        public BankkontoMandatPoco InsertOrUpdateBankkontoMandat(BankkontoMandatPoco poco)
        {
            // Passes through the sequence overload below, which opens and disposes its own
            // connection; only the first result is kept.
            return InsertOrUpdatePreparedBankkontoMandat(poco.AsEnumerable()).FirstOrDefault();
        }

        /// <summary>
        /// The caller owns this connection; this overload does not dispose it.
        /// </summary>
        public BankkontoMandatPoco InsertOrUpdateBankkontoMandat(IDatabaseConnection connection, BankkontoMandatPoco poco)
        {
            // FirstOrDefault enumerates the result before returning, so any work behind that
            // sequence takes place while the caller's connection is still in use.
            return InsertOrUpdatePreparedBankkontoMandat(connection, poco.AsEnumerable()).FirstOrDefault();
        }

        /// <summary>
        /// Opens its own connection and disposes it when the call returns.
        /// </summary>
        public IEnumerable<BankkontoMandatPoco> InsertOrUpdatePreparedBankkontoMandat(IEnumerable<BankkontoMandatPoco> pocos)
        {
            // The using block disposes the connection both on normal return and when the save
            // throws.
            using (var connection = DatabaseConnectionsManager.CreateConnection())
            {
                // ToList materialises the results while the connection is still open; a deferred
                // sequence returned past the using block would run against a disposed connection.
                return InsertOrUpdatePreparedBankkontoMandat(connection, pocos).ToList();
            }
        }

        #endregion
        #endregion
    }
}
