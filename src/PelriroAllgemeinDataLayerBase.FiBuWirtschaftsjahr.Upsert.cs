/*
 * Builds one parameterized T-SQL batch that writes a single row of [dbo].[FiBuWirtschaftsjahr],
 * matched on [BWJId], by updating the row if it exists and inserting it otherwise. Only columns
 * the poco reports as valid through GetIsValidFast appear in the statements and in the parameter
 * list, so a partly filled poco changes only those columns. Servers with major version 10 or
 * higher get a MERGE statement; older ones get an UPDATE followed by an INSERT that runs only when
 * the UPDATE touched no row. Both paths write the resulting row through OUTPUT INTO a table
 * variable and end with a SELECT of it. The parameters get a name, type and sizes but no values
 * here.
 */
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Pelriro.Shared.Core.Allgemein;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
  /// <summary>
  /// Zusatzcodeklasse, die alle zusätzlichen Methoden für die Transaktionen in der SQL-Datenbank enthält.
  /// </summary>
  public abstract partial class PelriroAllgemeinDataLayerBase
  {
    #region PrivateMethods

    private static IDatabaseCommand CreateInsertOrUpdateCommand(
      IDatabaseConnection connection,
      FiBuWirtschaftsjahrPoco poco)
    {
      // Collects several statements separated by semicolons, which are sent together as one
      // command text, so the table variable declared first stays visible to every later statement
      // in the batch.
      StringBuilder sql = new StringBuilder();

      // Acts as a "something already written" flag: it starts false, so the first valid column
      // gets no leading comma, and once any column is appended it becomes true, so every later
      // column is preceded by ", ". It is reset to false before each new list.
      Boolean firstColumn = false;

      // The table variable receives the OUTPUT rows of every write in the batch; in the older path
      // it also tells the batch whether the UPDATE found a row, and both paths end by returning
      // its content.
      sql.Append("DECLARE @tmpTab table(");
      // OUTPUT INTO a table variable without a column list fills the columns by position, so this
      // declaration order must stay identical to the order of the OUTPUT lists further down, and
      // the types must accept the values written there.
      sql.Append("[BWJId] int");
      sql.Append(",[Ps_Id] int");
      sql.Append(",[WJ_Id] int");
      sql.Append(",[StSchl_Id_VSt] int");
      sql.Append(",[StSchl_Id_USt] int");
      sql.Append(",[BWJ_AktMonat] int");
      sql.Append(",[BWJ_KommaAuto] int");
      sql.Append(",[BWJ_SperrMonat] int");
      sql.Append(",[BWJ_SperrForm] int");
      sql.Append(",[dlTextFlag] int");
      // Declared as nvarchar(255), the same length as the String parameter created for @dcText at
      // the end of the method.
      sql.Append(",[dcText] nvarchar(255)");
      sql.Append(",[dlSkontoAnlag] int");
      sql.Append(",[dbSVPruef] smallint");
      sql.Append(",[dbySaldenVorgetragen] smallint");
      // The only tinyint column; its parameter is created as DbType.Byte to match.
      sql.Append(",[HinweisUStVa] tinyint");
      sql.Append(",[dlBuTextMehrzeilig] smallint");
      sql.Append(",[dbSkontoAuft] smallint");
      sql.Append(",[dlSkontoStSchlIdUst] int");
      sql.Append(",[dlSkontoStSchlIdVst] int");
      sql.Append(",[dbMandatsReferenz] smallint");
      // The semicolon ends the DECLARE, so the MERGE or UPDATE that follows starts as a new
      // statement in the same batch.
      sql.Append("); ");

      // MERGE exists in SQL Server from major version 10 on; below that, the else branch builds
      // the same effect from separate UPDATE and INSERT statements.
      if (connection.GetDatabaseVersion().Major >= 10)
      {
        // MERGE compares the table with a one-row source built purely from parameters and decides
        // per row whether to update or insert.
        sql.Append("MERGE [dbo].[FiBuWirtschaftsjahr] ");
        sql.Append("USING (SELECT ");

        // The source row contains the key plus each valid column. Example: with only BWJId, Ps_Id
        // and dcText valid, this list becomes "@BWJId AS [BWJId], @Ps_Id AS [Ps_Id], @dcText AS
        // [dcText]".
        if (poco.GetIsValidFast("BWJId"))
        {
          // For the first column the flag is still false, so nothing is prepended; the assignment
          // after the append makes the next valid column start with a comma.
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@BWJId AS [BWJId]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("Ps_Id"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@Ps_Id AS [Ps_Id]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("WJ_Id"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@WJ_Id AS [WJ_Id]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("StSchl_Id_VSt"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@StSchl_Id_VSt AS [StSchl_Id_VSt]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("StSchl_Id_USt"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@StSchl_Id_USt AS [StSchl_Id_USt]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("BWJ_AktMonat"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@BWJ_AktMonat AS [BWJ_AktMonat]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("BWJ_KommaAuto"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@BWJ_KommaAuto AS [BWJ_KommaAuto]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("BWJ_SperrMonat"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@BWJ_SperrMonat AS [BWJ_SperrMonat]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("BWJ_SperrForm"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@BWJ_SperrForm AS [BWJ_SperrForm]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dlTextFlag"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@dlTextFlag AS [dlTextFlag]");
          firstColumn = true;
        }
        // dcText is the only text column; like the others, it is included only when valid, so an
        // invalid dcText leaves the stored text untouched on update.
        if (poco.GetIsValidFast("dcText"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@dcText AS [dcText]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dlSkontoAnlag"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@dlSkontoAnlag AS [dlSkontoAnlag]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dbSVPruef"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@dbSVPruef AS [dbSVPruef]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dbySaldenVorgetragen"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@dbySaldenVorgetragen AS [dbySaldenVorgetragen]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("HinweisUStVa"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@HinweisUStVa AS [HinweisUStVa]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dlBuTextMehrzeilig"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@dlBuTextMehrzeilig AS [dlBuTextMehrzeilig]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dbSkontoAuft"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@dbSkontoAuft AS [dbSkontoAuft]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dlSkontoStSchlIdUst"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@dlSkontoStSchlIdUst AS [dlSkontoStSchlIdUst]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dlSkontoStSchlIdVst"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@dlSkontoStSchlIdVst AS [dlSkontoStSchlIdVst]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dbMandatsReferenz"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@dbMandatsReferenz AS [dbMandatsReferenz]");
          firstColumn = true;
        }

        // The derived table needs the alias to be referenced as source in the ON and SET parts. If
        // no column at all is valid, the list is empty and the text reads "SELECT )", which the
        // server rejects, so at least one valid column is a precondition.
        sql.Append(") [source] ");

        // The match refers to source.[BWJId], which exists only when BWJId was valid and appended
        // above; the key must therefore always be valid for this statement to compile.
        sql.Append(" ON [dbo].[FiBuWirtschaftsjahr].[BWJId] = [source].[BWJId]");

        // A row with the same BWJId already exists, so its columns are overwritten with the source
        // values.
        sql.Append(" WHEN MATCHED");
        sql.Append(" THEN UPDATE SET ");

        // The SET list starts over and skips BWJId because it is the matching column and stays
        // unchanged. If only BWJId is valid, nothing follows "UPDATE SET " and the statement does
        // not parse, so at least one non-key column must be valid as well.
        firstColumn = false;
        // With Ps_Id and dcText valid, this list becomes "[Ps_Id] = source.[Ps_Id], [dcText] =
        // source.[dcText]"; columns not listed keep their stored values.
        if (poco.GetIsValidFast("Ps_Id"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[Ps_Id] = source.[Ps_Id]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("WJ_Id"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[WJ_Id] = source.[WJ_Id]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("StSchl_Id_VSt"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[StSchl_Id_VSt] = source.[StSchl_Id_VSt]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("StSchl_Id_USt"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[StSchl_Id_USt] = source.[StSchl_Id_USt]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("BWJ_AktMonat"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[BWJ_AktMonat] = source.[BWJ_AktMonat]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("BWJ_KommaAuto"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[BWJ_KommaAuto] = source.[BWJ_KommaAuto]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("BWJ_SperrMonat"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[BWJ_SperrMonat] = source.[BWJ_SperrMonat]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("BWJ_SperrForm"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[BWJ_SperrForm] = source.[BWJ_SperrForm]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dlTextFlag"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dlTextFlag] = source.[dlTextFlag]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dcText"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dcText] = source.[dcText]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dlSkontoAnlag"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dlSkontoAnlag] = source.[dlSkontoAnlag]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dbSVPruef"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dbSVPruef] = source.[dbSVPruef]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dbySaldenVorgetragen"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dbySaldenVorgetragen] = source.[dbySaldenVorgetragen]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("HinweisUStVa"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[HinweisUStVa] = source.[HinweisUStVa]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dlBuTextMehrzeilig"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dlBuTextMehrzeilig] = source.[dlBuTextMehrzeilig]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dbSkontoAuft"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dbSkontoAuft] = source.[dbSkontoAuft]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dlSkontoStSchlIdUst"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dlSkontoStSchlIdUst] = source.[dlSkontoStSchlIdUst]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dlSkontoStSchlIdVst"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dlSkontoStSchlIdVst] = source.[dlSkontoStSchlIdVst]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dbMandatsReferenz"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dbMandatsReferenz] = source.[dbMandatsReferenz]");
          firstColumn = true;
        }

        // No row with this BWJId exists, so a new row is inserted with exactly the valid columns;
        // columns left out get whatever the table defines for them.
        sql.Append(" WHEN NOT MATCHED THEN INSERT(");

        // Unlike the SET list, the key is included here, so the insert writes BWJId explicitly
        // from @BWJId. This list and the VALUES list must use the same checks in the same order,
        // because the nth column receives the nth value.
        firstColumn = false;
        if (poco.GetIsValidFast("BWJId"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[BWJId]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("Ps_Id"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[Ps_Id]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("WJ_Id"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[WJ_Id]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("StSchl_Id_VSt"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[StSchl_Id_VSt]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("StSchl_Id_USt"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[StSchl_Id_USt]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("BWJ_AktMonat"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[BWJ_AktMonat]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("BWJ_KommaAuto"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[BWJ_KommaAuto]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("BWJ_SperrMonat"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[BWJ_SperrMonat]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("BWJ_SperrForm"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[BWJ_SperrForm]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dlTextFlag"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dlTextFlag]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dcText"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dcText]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dlSkontoAnlag"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dlSkontoAnlag]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dbSVPruef"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dbSVPruef]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dbySaldenVorgetragen"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dbySaldenVorgetragen]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("HinweisUStVa"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[HinweisUStVa]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dlBuTextMehrzeilig"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dlBuTextMehrzeilig]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dbSkontoAuft"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dbSkontoAuft]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dlSkontoStSchlIdUst"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dlSkontoStSchlIdUst]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dlSkontoStSchlIdVst"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dlSkontoStSchlIdVst]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dbMandatsReferenz"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dbMandatsReferenz]");
          firstColumn = true;
        }

        // Closes the column list; the values that follow pair up with it by position.
        sql.Append(") VALUES (");

        // Restarts the flag so the values list gets no leading comma; with BWJId, Ps_Id and dcText
        // valid the pair reads "([BWJId], [Ps_Id], [dcText]) VALUES (@BWJId, @Ps_Id, @dcText)".
        firstColumn = false;
        if (poco.GetIsValidFast("BWJId"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@BWJId");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("Ps_Id"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@Ps_Id");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("WJ_Id"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@WJ_Id");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("StSchl_Id_VSt"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@StSchl_Id_VSt");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("StSchl_Id_USt"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@StSchl_Id_USt");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("BWJ_AktMonat"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@BWJ_AktMonat");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("BWJ_KommaAuto"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@BWJ_KommaAuto");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("BWJ_SperrMonat"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@BWJ_SperrMonat");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("BWJ_SperrForm"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@BWJ_SperrForm");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dlTextFlag"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@dlTextFlag");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dcText"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@dcText");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dlSkontoAnlag"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@dlSkontoAnlag");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dbSVPruef"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@dbSVPruef");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dbySaldenVorgetragen"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@dbySaldenVorgetragen");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("HinweisUStVa"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@HinweisUStVa");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dlBuTextMehrzeilig"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@dlBuTextMehrzeilig");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dbSkontoAuft"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@dbSkontoAuft");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dlSkontoStSchlIdUst"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@dlSkontoStSchlIdUst");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dlSkontoStSchlIdVst"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@dlSkontoStSchlIdVst");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dbMandatsReferenz"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@dbMandatsReferenz");
          firstColumn = true;
        }

        // The OUTPUT clause of a MERGE follows its WHEN clauses and reports one row for each row
        // the MERGE touched, whether it was updated or inserted.
        sql.Append(") OUTPUT ");
        // Takes the key from the new row image, falling back to the old image when no new one
        // exists, so the key column is filled for every output row.
        sql.Append("COALESCE(Inserted.[BWJId], Deleted.[BWJId]) AS [BWJId]");
        // The Inserted values give the full row as stored after the write, including columns that
        // were not sent, so the caller sees existing values on update and table defaults on
        // insert.
        sql.Append(",Inserted.[Ps_Id] AS [Ps_Id]");
        sql.Append(",Inserted.[WJ_Id] AS [WJ_Id]");
        sql.Append(",Inserted.[StSchl_Id_VSt] AS [StSchl_Id_VSt]");
        sql.Append(",Inserted.[StSchl_Id_USt] AS [StSchl_Id_USt]");
        sql.Append(",Inserted.[BWJ_AktMonat] AS [BWJ_AktMonat]");
        sql.Append(",Inserted.[BWJ_KommaAuto] AS [BWJ_KommaAuto]");
        sql.Append(",Inserted.[BWJ_SperrMonat] AS [BWJ_SperrMonat]");
        sql.Append(",Inserted.[BWJ_SperrForm] AS [BWJ_SperrForm]");
        sql.Append(",Inserted.[dlTextFlag] AS [dlTextFlag]");
        sql.Append(",Inserted.[dcText] AS [dcText]");
        sql.Append(",Inserted.[dlSkontoAnlag] AS [dlSkontoAnlag]");
        sql.Append(",Inserted.[dbSVPruef] AS [dbSVPruef]");
        sql.Append(",Inserted.[dbySaldenVorgetragen] AS [dbySaldenVorgetragen]");
        sql.Append(",Inserted.[HinweisUStVa] AS [HinweisUStVa]");
        sql.Append(",Inserted.[dlBuTextMehrzeilig] AS [dlBuTextMehrzeilig]");
        sql.Append(",Inserted.[dbSkontoAuft] AS [dbSkontoAuft]");
        sql.Append(",Inserted.[dlSkontoStSchlIdUst] AS [dlSkontoStSchlIdUst]");
        sql.Append(",Inserted.[dlSkontoStSchlIdVst] AS [dlSkontoStSchlIdVst]");
        sql.Append(",Inserted.[dbMandatsReferenz] AS [dbMandatsReferenz]");
        // The semicolon is required because SQL Server demands that a MERGE statement be
        // terminated; the output goes into the table variable in the column order declared at the
        // top.
        sql.Append(" INTO @tmpTab; ");
        // Returns the rows written by the MERGE as the command's result set.
        sql.Append("SELECT * FROM @tmpTab; ");
      }
      else
      {
        // The older path first tries an UPDATE keyed on BWJId; its outcome, stored in the table
        // variable, decides whether the INSERT further down runs.
        sql.Append(" UPDATE [dbo].[FiBuWirtschaftsjahr] SET ");

        // Restarts the flag for the SET list. As in the MERGE branch, the key is never assigned,
        // and at least one non-key column must be valid or the text ends in "SET " and fails to
        // parse.
        firstColumn = false;
        if (poco.GetIsValidFast("Ps_Id"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dbo].[FiBuWirtschaftsjahr].[Ps_Id] = @Ps_Id");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("WJ_Id"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dbo].[FiBuWirtschaftsjahr].[WJ_Id] = @WJ_Id");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("StSchl_Id_VSt"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dbo].[FiBuWirtschaftsjahr].[StSchl_Id_VSt] = @StSchl_Id_VSt");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("StSchl_Id_USt"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dbo].[FiBuWirtschaftsjahr].[StSchl_Id_USt] = @StSchl_Id_USt");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("BWJ_AktMonat"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dbo].[FiBuWirtschaftsjahr].[BWJ_AktMonat] = @BWJ_AktMonat");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("BWJ_KommaAuto"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dbo].[FiBuWirtschaftsjahr].[BWJ_KommaAuto] = @BWJ_KommaAuto");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("BWJ_SperrMonat"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dbo].[FiBuWirtschaftsjahr].[BWJ_SperrMonat] = @BWJ_SperrMonat");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("BWJ_SperrForm"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dbo].[FiBuWirtschaftsjahr].[BWJ_SperrForm] = @BWJ_SperrForm");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dlTextFlag"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dbo].[FiBuWirtschaftsjahr].[dlTextFlag] = @dlTextFlag");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dcText"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dbo].[FiBuWirtschaftsjahr].[dcText] = @dcText");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dlSkontoAnlag"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dbo].[FiBuWirtschaftsjahr].[dlSkontoAnlag] = @dlSkontoAnlag");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dbSVPruef"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dbo].[FiBuWirtschaftsjahr].[dbSVPruef] = @dbSVPruef");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dbySaldenVorgetragen"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dbo].[FiBuWirtschaftsjahr].[dbySaldenVorgetragen] = @dbySaldenVorgetragen");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("HinweisUStVa"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dbo].[FiBuWirtschaftsjahr].[HinweisUStVa] = @HinweisUStVa");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dlBuTextMehrzeilig"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dbo].[FiBuWirtschaftsjahr].[dlBuTextMehrzeilig] = @dlBuTextMehrzeilig");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dbSkontoAuft"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dbo].[FiBuWirtschaftsjahr].[dbSkontoAuft] = @dbSkontoAuft");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dlSkontoStSchlIdUst"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dbo].[FiBuWirtschaftsjahr].[dlSkontoStSchlIdUst] = @dlSkontoStSchlIdUst");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dlSkontoStSchlIdVst"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dbo].[FiBuWirtschaftsjahr].[dlSkontoStSchlIdVst] = @dlSkontoStSchlIdVst");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dbMandatsReferenz"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dbo].[FiBuWirtschaftsjahr].[dbMandatsReferenz] = @dbMandatsReferenz");
          firstColumn = true;
        }

        // In an UPDATE the OUTPUT clause comes after SET and before WHERE; it copies every updated
        // row into the table variable, which the later count relies on.
        sql.Append(" OUTPUT ");
        sql.Append("Inserted.[BWJId] AS [BWJId]");
        sql.Append(",Inserted.[Ps_Id] AS [Ps_Id]");
        sql.Append(",Inserted.[WJ_Id] AS [WJ_Id]");
        sql.Append(",Inserted.[StSchl_Id_VSt] AS [StSchl_Id_VSt]");
        sql.Append(",Inserted.[StSchl_Id_USt] AS [StSchl_Id_USt]");
        sql.Append(",Inserted.[BWJ_AktMonat] AS [BWJ_AktMonat]");
        sql.Append(",Inserted.[BWJ_KommaAuto] AS [BWJ_KommaAuto]");
        sql.Append(",Inserted.[BWJ_SperrMonat] AS [BWJ_SperrMonat]");
        sql.Append(",Inserted.[BWJ_SperrForm] AS [BWJ_SperrForm]");
        sql.Append(",Inserted.[dlTextFlag] AS [dlTextFlag]");
        sql.Append(",Inserted.[dcText] AS [dcText]");
        sql.Append(",Inserted.[dlSkontoAnlag] AS [dlSkontoAnlag]");
        sql.Append(",Inserted.[dbSVPruef] AS [dbSVPruef]");
        sql.Append(",Inserted.[dbySaldenVorgetragen] AS [dbySaldenVorgetragen]");
        sql.Append(",Inserted.[HinweisUStVa] AS [HinweisUStVa]");
        sql.Append(",Inserted.[dlBuTextMehrzeilig] AS [dlBuTextMehrzeilig]");
        sql.Append(",Inserted.[dbSkontoAuft] AS [dbSkontoAuft]");
        sql.Append(",Inserted.[dlSkontoStSchlIdUst] AS [dlSkontoStSchlIdUst]");
        sql.Append(",Inserted.[dlSkontoStSchlIdVst] AS [dlSkontoStSchlIdVst]");
        sql.Append(",Inserted.[dbMandatsReferenz] AS [dbMandatsReferenz]");
        sql.Append(" INTO @tmpTab ");
        // This refers to @BWJId, which is declared only when BWJId is valid, so the key is a
        // precondition in this branch as well.
        sql.Append(" WHERE [dbo].[FiBuWirtschaftsjahr].[BWJId] = @BWJId");
        sql.Append("; ");

        // COUNT_BIG(*) returns 0 only when the UPDATE changed no row, so the INSERT directly after
        // this condition runs only for a BWJId not yet in the table.
        sql.Append(" IF 0 = (SELECT COUNT_BIG(*) FROM @tmpTab) ");

        // Inserts a new row with the same valid columns that the UPDATE would have set, plus the
        // key itself.
        sql.Append("INSERT INTO [dbo].[FiBuWirtschaftsjahr](");

        // Resets the flag; this column list and the VALUES list below use the same checks in the
        // same order, so columns and parameters line up by position.
        firstColumn = false;
        if (poco.GetIsValidFast("BWJId"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dbo].[FiBuWirtschaftsjahr].[BWJId]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("Ps_Id"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dbo].[FiBuWirtschaftsjahr].[Ps_Id]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("WJ_Id"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dbo].[FiBuWirtschaftsjahr].[WJ_Id]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("StSchl_Id_VSt"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dbo].[FiBuWirtschaftsjahr].[StSchl_Id_VSt]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("StSchl_Id_USt"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dbo].[FiBuWirtschaftsjahr].[StSchl_Id_USt]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("BWJ_AktMonat"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dbo].[FiBuWirtschaftsjahr].[BWJ_AktMonat]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("BWJ_KommaAuto"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dbo].[FiBuWirtschaftsjahr].[BWJ_KommaAuto]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("BWJ_SperrMonat"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dbo].[FiBuWirtschaftsjahr].[BWJ_SperrMonat]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("BWJ_SperrForm"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dbo].[FiBuWirtschaftsjahr].[BWJ_SperrForm]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dlTextFlag"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dbo].[FiBuWirtschaftsjahr].[dlTextFlag]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dcText"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dbo].[FiBuWirtschaftsjahr].[dcText]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dlSkontoAnlag"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dbo].[FiBuWirtschaftsjahr].[dlSkontoAnlag]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dbSVPruef"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dbo].[FiBuWirtschaftsjahr].[dbSVPruef]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dbySaldenVorgetragen"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dbo].[FiBuWirtschaftsjahr].[dbySaldenVorgetragen]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("HinweisUStVa"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dbo].[FiBuWirtschaftsjahr].[HinweisUStVa]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dlBuTextMehrzeilig"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dbo].[FiBuWirtschaftsjahr].[dlBuTextMehrzeilig]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dbSkontoAuft"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dbo].[FiBuWirtschaftsjahr].[dbSkontoAuft]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dlSkontoStSchlIdUst"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dbo].[FiBuWirtschaftsjahr].[dlSkontoStSchlIdUst]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dlSkontoStSchlIdVst"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dbo].[FiBuWirtschaftsjahr].[dlSkontoStSchlIdVst]");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dbMandatsReferenz"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("[dbo].[FiBuWirtschaftsjahr].[dbMandatsReferenz]");
          firstColumn = true;
        }

        // OUTPUT must come between the INSERT column list and VALUES in T-SQL, so it is appended
        // before the values; the inserted row lands in the same table variable the UPDATE used.
        sql.Append(") OUTPUT ");
        sql.Append("Inserted.[BWJId] AS [BWJId]");
        sql.Append(",Inserted.[Ps_Id] AS [Ps_Id]");
        sql.Append(",Inserted.[WJ_Id] AS [WJ_Id]");
        sql.Append(",Inserted.[StSchl_Id_VSt] AS [StSchl_Id_VSt]");
        sql.Append(",Inserted.[StSchl_Id_USt] AS [StSchl_Id_USt]");
        sql.Append(",Inserted.[BWJ_AktMonat] AS [BWJ_AktMonat]");
        sql.Append(",Inserted.[BWJ_KommaAuto] AS [BWJ_KommaAuto]");
        sql.Append(",Inserted.[BWJ_SperrMonat] AS [BWJ_SperrMonat]");
        sql.Append(",Inserted.[BWJ_SperrForm] AS [BWJ_SperrForm]");
        sql.Append(",Inserted.[dlTextFlag] AS [dlTextFlag]");
        sql.Append(",Inserted.[dcText] AS [dcText]");
        sql.Append(",Inserted.[dlSkontoAnlag] AS [dlSkontoAnlag]");
        sql.Append(",Inserted.[dbSVPruef] AS [dbSVPruef]");
        sql.Append(",Inserted.[dbySaldenVorgetragen] AS [dbySaldenVorgetragen]");
        sql.Append(",Inserted.[HinweisUStVa] AS [HinweisUStVa]");
        sql.Append(",Inserted.[dlBuTextMehrzeilig] AS [dlBuTextMehrzeilig]");
        sql.Append(",Inserted.[dbSkontoAuft] AS [dbSkontoAuft]");
        sql.Append(",Inserted.[dlSkontoStSchlIdUst] AS [dlSkontoStSchlIdUst]");
        sql.Append(",Inserted.[dlSkontoStSchlIdVst] AS [dlSkontoStSchlIdVst]");
        sql.Append(",Inserted.[dbMandatsReferenz] AS [dbMandatsReferenz]");
        // Only one of the two writes puts rows into the table variable, since the INSERT runs only
        // when the UPDATE produced none.
        sql.Append(" INTO @tmpTab ");

        // Begins the values list, matched position by position to the column list above.
        sql.Append("VALUES (");

        // Restarts the flag; with BWJId, Ps_Id and dcText valid this part becomes "VALUES (@BWJId,
        // @Ps_Id, @dcText)".
        firstColumn = false;
        if (poco.GetIsValidFast("BWJId"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@BWJId");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("Ps_Id"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@Ps_Id");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("WJ_Id"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@WJ_Id");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("StSchl_Id_VSt"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@StSchl_Id_VSt");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("StSchl_Id_USt"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@StSchl_Id_USt");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("BWJ_AktMonat"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@BWJ_AktMonat");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("BWJ_KommaAuto"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@BWJ_KommaAuto");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("BWJ_SperrMonat"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@BWJ_SperrMonat");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("BWJ_SperrForm"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@BWJ_SperrForm");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dlTextFlag"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@dlTextFlag");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dcText"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@dcText");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dlSkontoAnlag"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@dlSkontoAnlag");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dbSVPruef"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@dbSVPruef");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dbySaldenVorgetragen"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@dbySaldenVorgetragen");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("HinweisUStVa"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@HinweisUStVa");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dlBuTextMehrzeilig"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@dlBuTextMehrzeilig");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dbSkontoAuft"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@dbSkontoAuft");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dlSkontoStSchlIdUst"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@dlSkontoStSchlIdUst");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dlSkontoStSchlIdVst"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@dlSkontoStSchlIdVst");
          firstColumn = true;
        }
        if (poco.GetIsValidFast("dbMandatsReferenz"))
        {
          sql.Append(firstColumn ? ", " : "");
          sql.Append("@dbMandatsReferenz");
          firstColumn = true;
        }

        // Closes the INSERT; the final SELECT returns the updated row or the newly inserted row,
        // since exactly one of the two writes filled the table variable.
        sql.Append("); ");
        sql.Append("SELECT * FROM @tmpTab;");
      }

      // The parameters are collected in the same order and with the same conditions as the
      // placeholders in the text, so the command declares each @name it uses and no others.
      List<DbParameter> parameterList = new List<DbParameter>();
      // Every branch above uses @BWJId whenever BWJId is valid, so this parameter is needed for
      // the key lookup in both paths.
      if (poco.GetIsValidFast("BWJId"))
      {
        // The three numbers follow the width of a SQL int: 4 bytes and 10 digits, with no scale,
        // the same as every Int32 parameter below.
        parameterList.Add(connection.CreateParameter("@BWJId", DbType.Int32, 4, 10, 0));
      }
      if (poco.GetIsValidFast("Ps_Id"))
      {
        parameterList.Add(connection.CreateParameter("@Ps_Id", DbType.Int32, 4, 10, 0));
      }
      if (poco.GetIsValidFast("WJ_Id"))
      {
        parameterList.Add(connection.CreateParameter("@WJ_Id", DbType.Int32, 4, 10, 0));
      }
      if (poco.GetIsValidFast("StSchl_Id_VSt"))
      {
        parameterList.Add(connection.CreateParameter("@StSchl_Id_VSt", DbType.Int32, 4, 10, 0));
      }
      if (poco.GetIsValidFast("StSchl_Id_USt"))
      {
        parameterList.Add(connection.CreateParameter("@StSchl_Id_USt", DbType.Int32, 4, 10, 0));
      }
      if (poco.GetIsValidFast("BWJ_AktMonat"))
      {
        parameterList.Add(connection.CreateParameter("@BWJ_AktMonat", DbType.Int32, 4, 10, 0));
      }
      if (poco.GetIsValidFast("BWJ_KommaAuto"))
      {
        parameterList.Add(connection.CreateParameter("@BWJ_KommaAuto", DbType.Int32, 4, 10, 0));
      }
      if (poco.GetIsValidFast("BWJ_SperrMonat"))
      {
        parameterList.Add(connection.CreateParameter("@BWJ_SperrMonat", DbType.Int32, 4, 10, 0));
      }
      if (poco.GetIsValidFast("BWJ_SperrForm"))
      {
        parameterList.Add(connection.CreateParameter("@BWJ_SperrForm", DbType.Int32, 4, 10, 0));
      }
      if (poco.GetIsValidFast("dlTextFlag"))
      {
        parameterList.Add(connection.CreateParameter("@dlTextFlag", DbType.Int32, 4, 10, 0));
      }
      if (poco.GetIsValidFast("dcText"))
      {
        // The size 255 matches the nvarchar(255) column; since a string has no digit precision,
        // the other two numbers are 0.
        parameterList.Add(connection.CreateParameter("@dcText", DbType.String, 255, 0, 0));
      }
      if (poco.GetIsValidFast("dlSkontoAnlag"))
      {
        parameterList.Add(connection.CreateParameter("@dlSkontoAnlag", DbType.Int32, 4, 10, 0));
      }
      if (poco.GetIsValidFast("dbSVPruef"))
      {
        // The smallint columns use Int16 with 2 bytes and 5 digits, matching their smallint
        // declarations in the table variable.
        parameterList.Add(connection.CreateParameter("@dbSVPruef", DbType.Int16, 2, 5, 0));
      }
      if (poco.GetIsValidFast("dbySaldenVorgetragen"))
      {
        parameterList.Add(connection.CreateParameter("@dbySaldenVorgetragen", DbType.Int16, 2, 5, 0));
      }
      if (poco.GetIsValidFast("HinweisUStVa"))
      {
        // The tinyint column uses Byte with 1 byte and 3 digits, matching its tinyint declaration.
        parameterList.Add(connection.CreateParameter("@HinweisUStVa", DbType.Byte, 1, 3, 0));
      }
      if (poco.GetIsValidFast("dlBuTextMehrzeilig"))
      {
        parameterList.Add(connection.CreateParameter("@dlBuTextMehrzeilig", DbType.Int16, 2, 5, 0));
      }
      if (poco.GetIsValidFast("dbSkontoAuft"))
      {
        parameterList.Add(connection.CreateParameter("@dbSkontoAuft", DbType.Int16, 2, 5, 0));
      }
      if (poco.GetIsValidFast("dlSkontoStSchlIdUst"))
      {
        parameterList.Add(connection.CreateParameter("@dlSkontoStSchlIdUst", DbType.Int32, 4, 10, 0));
      }
      if (poco.GetIsValidFast("dlSkontoStSchlIdVst"))
      {
        parameterList.Add(connection.CreateParameter("@dlSkontoStSchlIdVst", DbType.Int32, 4, 10, 0));
      }
      if (poco.GetIsValidFast("dbMandatsReferenz"))
      {
        // This is the last of the twenty column checks; the list now holds one parameter for each
        // valid column, in table order.
        parameterList.Add(connection.CreateParameter("@dbMandatsReferenz", DbType.Int16, 2, 5, 0));
      }

      // Creates a plain text command from the finished batch and the collected parameters; it is
      // only built here, and its result set is the single SELECT at the end of whichever branch
      // was chosen.
      return connection.CreateCommand(sql.ToString(), CommandType.Text, parameterList.ToArray());
    }

    #endregion
  }
}
