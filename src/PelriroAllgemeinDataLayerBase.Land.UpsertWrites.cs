/*
 * Writes Land rows to [dbo].[Land]. Each poco becomes one SQL batch that either updates the row
 * with the same La_Id or inserts it, and a separate path deletes rows by La_Id.
 * CreateInsertOrUpdateCommand builds the batch text and its parameter list from only the fields
 * the poco reports valid through GetIsValidFast. It uses a MERGE statement or an
 * UPDATE-then-INSERT pair, depending on the server's major version. InsertOrUpdatePreparedLand
 * builds, prepares and fills one command per poco, runs it and yields the rows the batch returns,
 * so the caller gets the stored state including RowVersion. The single-poco overloads keep the
 * first of those rows, and overloads without a connection open one from DatabaseConnectionsManager
 * for the call.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Linq.Expressions;

using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Server.Core.Infrastructure;
using Daltetec.Pelriro.Shared.Core.Allgemein;

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
  /// <summary>
  /// Base implemenation of the data access layer class for the entities of Module Allgemein
  /// </summary>
  public abstract partial class PelriroAllgemeinDataLayerBase
  {
    #region Methods

    /// <summary>
    /// Returns a command that has not been run and whose parameters exist only for the valid fields
    /// and carry no values yet; InsertOrUpdatePreparedLand must prepare it and assign each value by
    /// name. Every SQL section repeats the same GetIsValidFast checks in the same field order, so
    /// the parameters, source columns, SET list, INSERT columns and VALUES list stay in step. A
    /// field added to one section must be added to all of them and to the value assignments.
    /// </summary>
    private static IDatabaseCommand CreateInsertOrUpdateCommand(IDatabaseConnection connection, LandPoco poco)
    {
      // The text is built piece by piece because the column lists depend on which fields are
      // valid.
      var sb = new System.Text.StringBuilder();
      // Despite its name, the flag is true once at least one item has been written to the current
      // list, so every later item gets a leading comma; it is reset to false before each new list.
      // Example: with only La_Name and La_Id valid the source reads "@La_Name AS [La_Name], @La_Id
      // AS [La_Id]".
      var isFirstArg = false;
      // This table variable collects the OUTPUT rows of whichever statement runs. The OUTPUT ...
      // INTO clauses below name no target columns, so their thirteen expressions must match these
      // thirteen columns in count, order and compatible type; changing a column here means
      // changing every OUTPUT list too.
      sb.Append("DECLARE @tmpTab table(");
      sb.Append("[La_Kurz] nvarchar(4)");
      sb.Append(",[La_Name] nvarchar(50)");
      sb.Append(",[La_KZ] smallint");
      sb.Append(",[La_WaehrungBez] nvarchar(255)");
      sb.Append(",[La_WaehrungKz] nvarchar(5)");
      sb.Append(",[La_EUR_Kurs] real");
      sb.Append(",[La_Id] int");
      sb.Append(",[dcLandtyp] nvarchar(5)");
      sb.Append(",[dcKFZ] nvarchar(4)");
      sb.Append(",[dcISO2] nvarchar(2)");
      sb.Append(",[dlLaendernummer] int");
      sb.Append(",[dcKurzbez] nvarchar(6)");
      sb.Append(",[RowVersion] binary(8)");
      sb.Append("); ");
      // With a reported major version of 10 or higher the batch uses one MERGE statement;
      // otherwise it falls back to an UPDATE followed by a guarded INSERT. Both forms leave the
      // written row, if any, in @tmpTab.
      if (connection.GetDatabaseVersion().Major >= 10)
      {
        sb.Append("MERGE [dbo].[Land] ");
        // The source is a single-row derived table with no FROM clause, one column per valid
        // field, each taken straight from its parameter and aliased to its own column name.
        sb.Append("USING (SELECT ");
        if (poco.GetIsValidFast(nameof(poco.La_Kurz)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("@La_Kurz AS [La_Kurz]");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.La_Name)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("@La_Name AS [La_Name]");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.La_KZ)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("@La_KZ AS [La_KZ]");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.La_WaehrungBez)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("@La_WaehrungBez AS [La_WaehrungBez]");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.La_WaehrungKz)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("@La_WaehrungKz AS [La_WaehrungKz]");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.La_EUR_Kurs)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("@La_EUR_Kurs AS [La_EUR_Kurs]");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.La_Id)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("@La_Id AS [La_Id]");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.dcLandtyp)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("@dcLandtyp AS [dcLandtyp]");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.dcKFZ)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("@dcKFZ AS [dcKFZ]");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.dcISO2)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("@dcISO2 AS [dcISO2]");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.dlLaendernummer)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("@dlLaendernummer AS [dlLaendernummer]");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.dcKurzbez)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("@dcKurzbez AS [dcKurzbez]");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.RowVersion)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("@RowVersion AS [RowVersion]");
          isFirstArg = true;
        }
        // The derived table needs the alias [source], which the ON, WHEN and SET clauses below
        // refer to.
        sb.Append(") [source] ");
        // Matching is by La_Id alone, so the La_Id sent decides between the update branch and the
        // insert branch.
        sb.Append(" ON [dbo].[Land].[La_Id] = [source].[La_Id]");
        // The update only happens when the stored RowVersion is not greater than the one sent.
        // Example: stored 0x...05 and sent 0x...05 updates. Stored 0x...07 and sent 0x...05
        // matches but neither updates nor inserts, so OUTPUT writes no row and the caller gets no
        // result for that poco.
        sb.Append(" WHEN MATCHED AND [dbo].[Land].[RowVersion] <= source.[RowVersion]");
        sb.Append(" THEN UPDATE SET ");
        // The SET list leaves out La_Id, the match key, and RowVersion, which is only compared, so
        // an update never writes either of them.
        isFirstArg = false;
        if (poco.GetIsValidFast(nameof(poco.La_Kurz)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("[La_Kurz] = source.[La_Kurz]");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.La_Name)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("[La_Name] = source.[La_Name]");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.La_KZ)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("[La_KZ] = source.[La_KZ]");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.La_WaehrungBez)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("[La_WaehrungBez] = source.[La_WaehrungBez]");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.La_WaehrungKz)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("[La_WaehrungKz] = source.[La_WaehrungKz]");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.La_EUR_Kurs)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("[La_EUR_Kurs] = source.[La_EUR_Kurs]");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.dcLandtyp)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("[dcLandtyp] = source.[dcLandtyp]");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.dcKFZ)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("[dcKFZ] = source.[dcKFZ]");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.dcISO2)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("[dcISO2] = source.[dcISO2]");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.dlLaendernummer)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("[dlLaendernummer] = source.[dlLaendernummer]");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.dcKurzbez)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("[dcKurzbez] = source.[dcKurzbez]");
          isFirstArg = true;
        }
        // The INSERT column list and the VALUES list below use the same checks in the same order,
        // including La_Id, so each column pairs with its own parameter; RowVersion is never
        // inserted.
        sb.Append(" WHEN NOT MATCHED THEN INSERT(");
        isFirstArg = false;
        if (poco.GetIsValidFast(nameof(poco.La_Kurz)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("[La_Kurz]");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.La_Name)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("[La_Name]");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.La_KZ)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("[La_KZ]");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.La_WaehrungBez)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("[La_WaehrungBez]");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.La_WaehrungKz)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("[La_WaehrungKz]");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.La_EUR_Kurs)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("[La_EUR_Kurs]");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.La_Id)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("[La_Id]");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.dcLandtyp)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("[dcLandtyp]");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.dcKFZ)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("[dcKFZ]");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.dcISO2)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("[dcISO2]");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.dlLaendernummer)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("[dlLaendernummer]");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.dcKurzbez)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("[dcKurzbez]");
          isFirstArg = true;
        }
        sb.Append(") VALUES (");
        isFirstArg = false;
        if (poco.GetIsValidFast(nameof(poco.La_Kurz)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("@La_Kurz");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.La_Name)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("@La_Name");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.La_KZ)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("@La_KZ");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.La_WaehrungBez)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("@La_WaehrungBez");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.La_WaehrungKz)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("@La_WaehrungKz");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.La_EUR_Kurs)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("@La_EUR_Kurs");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.La_Id)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("@La_Id");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.dcLandtyp)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("@dcLandtyp");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.dcKFZ)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("@dcKFZ");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.dcISO2)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("@dcISO2");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.dlLaendernummer)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("@dlLaendernummer");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.dcKurzbez)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("@dcKurzbez");
          isFirstArg = true;
        }
        // The OUTPUT list is fixed whichever fields were valid, so the returned row always carries
        // every column, including values the poco did not send and the RowVersion as stored after
        // the write.
        sb.Append(") OUTPUT ");
        // For an insert only Inserted is filled. For an update both are filled and Inserted holds
        // the new values. Inserted therefore returns the row as it is after the statement either
        // way.
        sb.Append("Inserted.[La_Kurz] AS [La_Kurz]");
        sb.Append(",Inserted.[La_Name] AS [La_Name]");
        sb.Append(",Inserted.[La_KZ] AS [La_KZ]");
        sb.Append(",Inserted.[La_WaehrungBez] AS [La_WaehrungBez]");
        sb.Append(",Inserted.[La_WaehrungKz] AS [La_WaehrungKz]");
        sb.Append(",Inserted.[La_EUR_Kurs] AS [La_EUR_Kurs]");
        sb.Append(",Inserted.[La_Id] AS [La_Id]");
        sb.Append(",Inserted.[dcLandtyp] AS [dcLandtyp]");
        sb.Append(",Inserted.[dcKFZ] AS [dcKFZ]");
        sb.Append(",Inserted.[dcISO2] AS [dcISO2]");
        sb.Append(",Inserted.[dlLaendernummer] AS [dlLaendernummer]");
        sb.Append(",Inserted.[dcKurzbez] AS [dcKurzbez]");
        sb.Append(",Inserted.[RowVersion] AS [RowVersion]");
        // MERGE must end with a semicolon; the following SELECT then hands the collected row, or
        // nothing, back to the reader.
        sb.Append(" INTO @tmpTab; ");
        sb.Append("SELECT * FROM @tmpTab; ");
      }
      else
      {
        // In the fallback path the UPDATE runs first. The INSERT runs only if the UPDATE touched
        // nothing and no row with this La_Id exists, giving the same three outcomes as the MERGE:
        // update, insert or nothing.
        sb.Append(" UPDATE [dbo].[Land] SET ");
        isFirstArg = false;
        if (poco.GetIsValidFast(nameof(poco.La_Kurz)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("[dbo].[Land].[La_Kurz] = @La_Kurz");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.La_Name)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("[dbo].[Land].[La_Name] = @La_Name");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.La_KZ)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("[dbo].[Land].[La_KZ] = @La_KZ");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.La_WaehrungBez)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("[dbo].[Land].[La_WaehrungBez] = @La_WaehrungBez");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.La_WaehrungKz)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("[dbo].[Land].[La_WaehrungKz] = @La_WaehrungKz");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.La_EUR_Kurs)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("[dbo].[Land].[La_EUR_Kurs] = @La_EUR_Kurs");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.dcLandtyp)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("[dbo].[Land].[dcLandtyp] = @dcLandtyp");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.dcKFZ)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("[dbo].[Land].[dcKFZ] = @dcKFZ");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.dcISO2)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("[dbo].[Land].[dcISO2] = @dcISO2");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.dlLaendernummer)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("[dbo].[Land].[dlLaendernummer] = @dlLaendernummer");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.dcKurzbez)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("[dbo].[Land].[dcKurzbez] = @dcKurzbez");
          isFirstArg = true;
        }
        // In an UPDATE the OUTPUT clause sits between SET and WHERE; placing it after the WHERE
        // would make the statement invalid.
        sb.Append(" OUTPUT ");
        sb.Append("Inserted.[La_Kurz] AS [La_Kurz]");
        sb.Append(",Inserted.[La_Name] AS [La_Name]");
        sb.Append(",Inserted.[La_KZ] AS [La_KZ]");
        sb.Append(",Inserted.[La_WaehrungBez] AS [La_WaehrungBez]");
        sb.Append(",Inserted.[La_WaehrungKz] AS [La_WaehrungKz]");
        sb.Append(",Inserted.[La_EUR_Kurs] AS [La_EUR_Kurs]");
        sb.Append(",Inserted.[La_Id] AS [La_Id]");
        sb.Append(",Inserted.[dcLandtyp] AS [dcLandtyp]");
        sb.Append(",Inserted.[dcKFZ] AS [dcKFZ]");
        sb.Append(",Inserted.[dcISO2] AS [dcISO2]");
        sb.Append(",Inserted.[dlLaendernummer] AS [dlLaendernummer]");
        sb.Append(",Inserted.[dcKurzbez] AS [dcKurzbez]");
        sb.Append(",Inserted.[RowVersion] AS [RowVersion]");
        sb.Append(" INTO @tmpTab ");
        sb.Append(" WHERE [dbo].[Land].[La_Id] = @La_Id");
        // This is the same RowVersion rule as in the MERGE: a stored RowVersion greater than
        // @RowVersion leaves the row unchanged and @tmpTab empty.
        sb.Append(" AND [dbo].[Land].[RowVersion] <= @RowVersion");
        sb.Append("; ");
        // Two counts guard the INSERT. Example: if La_Id 7 exists with a newer RowVersion, the
        // update writes nothing and the first count is 0, but the second is 1, so nothing is
        // inserted; if La_Id 7 does not exist both counts are 0 and the row is inserted. With no
        // BEGIN ... END, the IF governs only the INSERT, not the final SELECT.
        sb.Append(" IF 0 = (SELECT COUNT_BIG(*) FROM @tmpTab) ");
        sb.Append(" AND 0 = (SELECT COUNT_BIG(*) FROM [dbo].[Land] ");
        sb.Append(" WHERE [dbo].[Land].[La_Id] = @La_Id");
        sb.Append(")");
        // This column list uses the same checks and order as the VALUES list below so the
        // positions pair up.
        sb.Append("INSERT INTO [dbo].[Land](");
        isFirstArg = false;
        if (poco.GetIsValidFast(nameof(poco.La_Kurz)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("[dbo].[Land].[La_Kurz]");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.La_Name)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("[dbo].[Land].[La_Name]");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.La_KZ)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("[dbo].[Land].[La_KZ]");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.La_WaehrungBez)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("[dbo].[Land].[La_WaehrungBez]");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.La_WaehrungKz)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("[dbo].[Land].[La_WaehrungKz]");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.La_EUR_Kurs)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("[dbo].[Land].[La_EUR_Kurs]");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.La_Id)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("[dbo].[Land].[La_Id]");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.dcLandtyp)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("[dbo].[Land].[dcLandtyp]");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.dcKFZ)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("[dbo].[Land].[dcKFZ]");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.dcISO2)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("[dbo].[Land].[dcISO2]");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.dlLaendernummer)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("[dbo].[Land].[dlLaendernummer]");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.dcKurzbez)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("[dbo].[Land].[dcKurzbez]");
          isFirstArg = true;
        }
        // As in the UPDATE, the INSERT's OUTPUT clause has a fixed place, between the column list
        // and VALUES.
        sb.Append(") OUTPUT ");
        sb.Append("Inserted.[La_Kurz] AS [La_Kurz]");
        sb.Append(",Inserted.[La_Name] AS [La_Name]");
        sb.Append(",Inserted.[La_KZ] AS [La_KZ]");
        sb.Append(",Inserted.[La_WaehrungBez] AS [La_WaehrungBez]");
        sb.Append(",Inserted.[La_WaehrungKz] AS [La_WaehrungKz]");
        sb.Append(",Inserted.[La_EUR_Kurs] AS [La_EUR_Kurs]");
        sb.Append(",Inserted.[La_Id] AS [La_Id]");
        sb.Append(",Inserted.[dcLandtyp] AS [dcLandtyp]");
        sb.Append(",Inserted.[dcKFZ] AS [dcKFZ]");
        sb.Append(",Inserted.[dcISO2] AS [dcISO2]");
        sb.Append(",Inserted.[dlLaendernummer] AS [dlLaendernummer]");
        sb.Append(",Inserted.[dcKurzbez] AS [dcKurzbez]");
        sb.Append(",Inserted.[RowVersion] AS [RowVersion]");
        sb.Append(" INTO @tmpTab ");
        sb.Append("VALUES (");
        isFirstArg = false;
        if (poco.GetIsValidFast(nameof(poco.La_Kurz)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("@La_Kurz");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.La_Name)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("@La_Name");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.La_KZ)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("@La_KZ");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.La_WaehrungBez)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("@La_WaehrungBez");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.La_WaehrungKz)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("@La_WaehrungKz");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.La_EUR_Kurs)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("@La_EUR_Kurs");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.La_Id)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("@La_Id");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.dcLandtyp)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("@dcLandtyp");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.dcKFZ)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("@dcKFZ");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.dcISO2)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("@dcISO2");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.dlLaendernummer)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("@dlLaendernummer");
          isFirstArg = true;
        }
        if (poco.GetIsValidFast(nameof(poco.dcKurzbez)))
        {
          sb.Append(isFirstArg ? ", " : "");
          sb.Append("@dcKurzbez");
          isFirstArg = true;
        }
        sb.Append("); ");
        // This SELECT runs in every case and returns the written row, or no rows when the
        // RowVersion check blocked an update.
        sb.Append("SELECT * FROM @tmpTab;");
      }
      // Parameters are created without values and only for valid fields, so they match exactly the
      // placeholders written into the SQL above. RowVersion gets one because the comparisons use
      // it, even though it is never written.
      var parameters = new List<DbParameter>();
      if (poco.GetIsValidFast(nameof(poco.La_Kurz)))
      {
        // The third argument equals the column's declared length or byte width, here 4 as for
        // La_Kurz nvarchar(4); the same holds below, such as 50 for La_Name and 8 for RowVersion
        // binary(8).
        parameters.Add(connection.CreateParameter("@La_Kurz", DbType.String,
            4, 0, 0));
      }
      if (poco.GetIsValidFast(nameof(poco.La_Name)))
      {
        parameters.Add(connection.CreateParameter("@La_Name", DbType.String,
            50, 0, 0));
      }
      if (poco.GetIsValidFast(nameof(poco.La_KZ)))
      {
        parameters.Add(connection.CreateParameter("@La_KZ", DbType.Int16,
            2, 5, 0));
      }
      if (poco.GetIsValidFast(nameof(poco.La_WaehrungBez)))
      {
        parameters.Add(connection.CreateParameter("@La_WaehrungBez", DbType.String,
            255, 0, 0));
      }
      if (poco.GetIsValidFast(nameof(poco.La_WaehrungKz)))
      {
        parameters.Add(connection.CreateParameter("@La_WaehrungKz", DbType.String,
            5, 0, 0));
      }
      if (poco.GetIsValidFast(nameof(poco.La_EUR_Kurs)))
      {
        parameters.Add(connection.CreateParameter("@La_EUR_Kurs", DbType.Single,
            4, 24, 0));
      }
      if (poco.GetIsValidFast(nameof(poco.La_Id)))
      {
        // La_Id's parameter serves as the match key of the MERGE, as the key of the fallback
        // UPDATE and existence check, and as an inserted value.
        parameters.Add(connection.CreateParameter("@La_Id", DbType.Int32,
            4, 10, 0));
      }
      if (poco.GetIsValidFast(nameof(poco.dcLandtyp)))
      {
        parameters.Add(connection.CreateParameter("@dcLandtyp", DbType.String,
            5, 0, 0));
      }
      if (poco.GetIsValidFast(nameof(poco.dcKFZ)))
      {
        parameters.Add(connection.CreateParameter("@dcKFZ", DbType.String,
            4, 0, 0));
      }
      if (poco.GetIsValidFast(nameof(poco.dcISO2)))
      {
        parameters.Add(connection.CreateParameter("@dcISO2", DbType.String,
            2, 0, 0));
      }
      if (poco.GetIsValidFast(nameof(poco.dlLaendernummer)))
      {
        parameters.Add(connection.CreateParameter("@dlLaendernummer", DbType.Int32,
            4, 10, 0));
      }
      if (poco.GetIsValidFast(nameof(poco.dcKurzbez)))
      {
        parameters.Add(connection.CreateParameter("@dcKurzbez", DbType.String,
            6, 0, 0));
      }
      if (poco.GetIsValidFast(nameof(poco.RowVersion)))
      {
        parameters.Add(connection.CreateParameter("@RowVersion", DbType.Binary,
            8, 0, 0));
      }
      // The command is returned unprepared. Its text and parameters are tied to this poco's set of
      // valid fields, so it cannot serve a poco with a different set.
      return connection.CreateCommand(sb.ToString(), CommandType.Text, parameters.ToArray());
    }

    /// <summary>
    /// Opens its own connection through the list-returning overload and returns the first written
    /// row. It returns null when the batch wrote nothing, for example when the RowVersion check
    /// stopped the update.
    /// </summary>
    public LandPoco? InsertOrUpdateLand(LandPoco poco)
    {
      return InsertOrUpdatePreparedLand(poco.AsEnumerable()).FirstOrDefault();
    }

    /// <summary>
    /// Works like the other single-row overload but on the caller's connection. FirstOrDefault
    /// stops the lazy enumeration after the first result and disposes the enumerator, which runs
    /// the finally that disposes the command.
    /// </summary>
    public LandPoco? InsertOrUpdateLand(IDatabaseConnection connection, LandPoco poco)
    {
      return InsertOrUpdatePreparedLand(connection, poco.AsEnumerable()).FirstOrDefault();
    }
    /// <summary>
    /// Inserts or updates the specified Land object.
    /// </summary>
    public IEnumerable<LandPoco> InsertOrUpdatePreparedLand(IEnumerable<LandPoco> pocos)
    {
      using var connection = DatabaseConnectionsManager.CreateConnection();
      // ToList is needed inside the using: the overload called is a lazy iterator, and without
      // forcing it here the connection would be disposed before any command ran.
      return InsertOrUpdatePreparedLand(connection, pocos).ToList();
    }


    /// <summary>
    /// Inserts or updates the specified Land object.
    /// </summary>
    public IEnumerable<LandPoco> InsertOrUpdatePreparedLand(IDatabaseConnection connection, IEnumerable<LandPoco> pocos)
    {
      // This overload is an iterator, so nothing is built or sent until the caller enumerates the
      // result, and a caller that never enumerates writes nothing. The variable lives outside the
      // loop so the finally can dispose whichever command was created last.
      IDatabaseCommand? preparedCommand = null;
      try
      {
        // A poco whose update is refused by the RowVersion check adds nothing to the output, so
        // the results need not line up one to one with the input.
        foreach (var poco in pocos)
        {
          // The command is built from each poco's own valid fields, so no row reuses another row's
          // values. An empty sequence creates no command at all.
          if (preparedCommand != null)
          {
            // Disposing the previous poco's command before replacing it keeps only one command
            // alive at a time.
            preparedCommand.Dispose();
          }
          preparedCommand = CreateInsertOrUpdateCommand(connection, poco);
          // Prepare is called before any value is set; the values are then assigned through the
          // command's indexer by parameter name.
          preparedCommand.Prepare();
          // Each assignment is guarded by the same GetIsValidFast check used when the parameter
          // was created, so no name is set that the command lacks.
          if (poco.GetIsValidFast(nameof(poco.La_Kurz)))
          {
            preparedCommand["@La_Kurz"] = poco.La_Kurz;
          }
          if (poco.GetIsValidFast(nameof(poco.La_Name)))
          {
            preparedCommand["@La_Name"] = poco.La_Name;
          }
          if (poco.GetIsValidFast(nameof(poco.La_KZ)))
          {
            preparedCommand["@La_KZ"] = poco.La_KZ;
          }
          if (poco.GetIsValidFast(nameof(poco.La_WaehrungBez)))
          {
            preparedCommand["@La_WaehrungBez"] = poco.La_WaehrungBez;
          }
          if (poco.GetIsValidFast(nameof(poco.La_WaehrungKz)))
          {
            preparedCommand["@La_WaehrungKz"] = poco.La_WaehrungKz;
          }
          if (poco.GetIsValidFast(nameof(poco.La_EUR_Kurs)))
          {
            preparedCommand["@La_EUR_Kurs"] = poco.La_EUR_Kurs;
          }
          if (poco.GetIsValidFast(nameof(poco.La_Id)))
          {
            preparedCommand["@La_Id"] = poco.La_Id;
          }
          if (poco.GetIsValidFast(nameof(poco.dcLandtyp)))
          {
            preparedCommand["@dcLandtyp"] = poco.dcLandtyp;
          }
          if (poco.GetIsValidFast(nameof(poco.dcKFZ)))
          {
            preparedCommand["@dcKFZ"] = poco.dcKFZ;
          }
          if (poco.GetIsValidFast(nameof(poco.dcISO2)))
          {
            preparedCommand["@dcISO2"] = poco.dcISO2;
          }
          if (poco.GetIsValidFast(nameof(poco.dlLaendernummer)))
          {
            preparedCommand["@dlLaendernummer"] = poco.dlLaendernummer;
          }
          if (poco.GetIsValidFast(nameof(poco.dcKurzbez)))
          {
            preparedCommand["@dcKurzbez"] = poco.dcKurzbez;
          }
          if (poco.GetIsValidFast(nameof(poco.RowVersion)))
          {
            preparedCommand["@RowVersion"] = poco.RowVersion;
          }
          // The using declaration disposes the reader at the end of each loop pass, after its rows
          // have been copied.
          using var reader = connection.ExecuteReader(preparedCommand);
          // Results are copied into a list before yielding so that the reader is read completely
          // and can be disposed before the next poco's command runs.
          foreach (var result in GetAll(reader, IsLand, CreateNewLandPoco).ToList())
          {
            yield return result;
          }
        }
        yield break;
      }
      finally
      {
        // This runs when enumeration finishes, when the caller disposes the enumerator early, or
        // when an exception passes out, so the last command is disposed in each case.
        preparedCommand?.Dispose();
      }
    }
    /// <summary>
    /// Deletes already prepared instances of Land with the specified pocos.
    /// </summary>
    public void DeletePreparedLand(IEnumerable<LandPoco> pocos)
    {
      // Opens a connection just for this call. Unlike the insert path, deletion runs eagerly, so
      // the connection stays open long enough without any ToList.
      using var connection = DatabaseConnectionsManager.CreateConnection();
      DeletePreparedLand(connection, pocos);
    }
    /// <summary>
    /// Deletes already prepared instances of Land with the specified pocos.
    /// </summary>
    public void DeletePreparedLand(IDatabaseConnection connection, IEnumerable<LandPoco> pocos)
    {
      // Deletion matches on La_Id only. RowVersion and the other fields are not checked, so a row
      // changed since it was read is still deleted, and a La_Id with no row matches nothing.
      const string deleteCommandSql = @"DELETE FROM [dbo].[Land]  
                           WHERE [dbo].[Land].[La_Id] = @La_Id
                            ";
      // One command serves the whole sequence because its text and single parameter do not depend
      // on the poco; the using declaration disposes it when the method returns.
      using var preparedCommand = connection.CreateCommand(deleteCommandSql, CommandType.Text,
          connection.CreateParameter("@La_Id", DbType.Int32,
            4, 10, 0)
      );
      {
        preparedCommand.Prepare();
        // For each poco, the lambda given to AllExecute assigns that poco's La_Id to the prepared
        // parameter and runs the delete as its own statement.
        pocos.AllExecute(poco =>
        {
          preparedCommand["@La_Id"] = poco.La_Id;
          connection.ExecuteNonQuery(preparedCommand);
        });
      }
    }
    #endregion
  }
}
