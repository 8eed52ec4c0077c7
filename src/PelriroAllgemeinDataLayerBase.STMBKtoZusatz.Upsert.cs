/*
 * Builds one parameterized SQL batch that writes a single STM_BKtoZusatz row and returns that row.
 * The row is updated when one with the same BKZ_Id exists and inserted otherwise. Only columns for
 * which poco.GetIsValidFast returns true enter the statement, and the same test decides which
 * parameters are created, so the text and the parameter list stay in step. The server's major
 * version chooses between a MERGE statement and an UPDATE followed by a guarded INSERT. Both forms
 * send the written row into the table variable @tmpTab and end by selecting it, so the result has
 * the same shape either way.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Text;

using Daltetec.Framework.Server.Core;
using Daltetec.Framework.Server.Core.Exceptions;
using Daltetec.Framework.Server.Core.Infrastructure;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;

using Daltetec.Pelriro.Shared.Core;
using Daltetec.Pelriro.Shared.Core.Allgemein;
using Daltetec.Framework.Shared.Core.AccessControl;
using Daltetec.Framework.Shared.Core.BasicServices;





namespace Daltetec.Pelriro.Server.Modules.Allgemein
{


  /// <summary>
  /// Base class for data layer of entity PelriroAllgemein
  /// </summary>
  public abstract partial class PelriroAllgemeinDataLayerBase
  {

    #region private, static methods

    private static IDatabaseCommand CreateInsertOrUpdateCommand(IDatabaseConnection connection, STMBKtoZusatzPoco poco)
    {
      // The batch text grows in this one buffer. Both branches append to it after the shared
      // table-variable declaration, and the finished string is handed to CreateCommand at the end
      // together with the parameters.
      StringBuilder sql = new StringBuilder();
      // isFirst starts false and becomes true once any item has been written to the current list;
      // each item writes ", " before itself only when isFirst is already true. Example: with only
      // BKZ_Id and BKZ_Kreditlimit valid, the source list becomes "@BKZ_Id AS [BKZ_Id],
      // @BKZ_Kreditlimit AS [BKZ_Kreditlimit]". No comma is ever written after an item, so a list
      // never ends with a trailing comma. The flag must be set back to false before each new list,
      // as is done before every SET, column and VALUES list below.
      bool isFirst = false;
      // @tmpTab receives the written row through OUTPUT ... INTO in both branches, so it is
      // declared before the version check. INTO @tmpTab is used without a column list, so its
      // columns must match every OUTPUT list below in count, order and compatible type. A column
      // added here but not to each OUTPUT list, or the other way round, makes the batch fail. The
      // table variable lives only for this one batch execution.
      sql.Append("DECLARE @tmpTab table(");
      // BKZ_Id is the match key. Both branches find the existing row by comparing it, it is
      // written only on insert, and no SET list assigns it.
      sql.Append("[BKZ_Id] int");
      sql.Append(",[BKZ_Bk_Id] int");
      sql.Append(",[BKZ_ScheckNr] int");
      sql.Append(",[BKZ_UeberwNr] int");
      sql.Append(",[BKZ_LastschNr] int");
      // float columns correspond to DbType.Double parameters created with 8 and 53 further down,
      // and int columns to DbType.Int32 with 4 and 10. A type changed here needs the matching
      // change in the parameter list.
      sql.Append(",[BKZ_FibuKonto] float");
      sql.Append(",[BKZ_Kreditlimit] float");
      sql.Append(",[BKZ_Waehrung] int");
      sql.Append(",[BKZ_AvisNr] int");
      sql.Append(",[BKZ_LtzScheckNr] float");
      sql.Append(",[BKZ_VrchKtoShck] float");
      sql.Append(",[BKZ_VrchKtoUebw] float");
      sql.Append(",[BKZ_VrchKtoLsts] float");
      sql.Append(",[BKZ_VrchKtoDTA] float");
      sql.Append(",[BKZ_Dispozinssatz] float");
      sql.Append(",[BKZ_VrchKtoDFUE] float");
      sql.Append(",[BKZ_Textschluessel] int");
      sql.Append(",[dfBKZ_VrchKtoDTAZV] float");
      sql.Append(",[flDevisenWaehr] int");
      // These three bigint columns pair with DbType.Int64 parameters (8, 19) below, unlike the
      // similarly named BKZ_Vrch columns above, which are float and pair with Double.
      sql.Append(",[VrchKtoDTALsts] bigint");
      sql.Append(",[VrchKtoSEPALsts] bigint");
      sql.Append(",[VrchKtoSEPAUebw] bigint");
      // CutOffZeit is datetime and gets a DbType.DateTime parameter with 8, 23 and 3: the storage
      // size, total digits and fractional-second digits of a datetime value.
      sql.Append(",[CutOffZeit] datetime");
      sql.Append(",[VorlfristBasisEinmalig] int");
      sql.Append(",[VorlfristBasisWiederkehrend] int");
      sql.Append(",[VorlfristFirmenEinmalig] int");
      sql.Append(",[VorlfristFirmenWiederkehrend] int");
      // RowVersion is declared binary(8) so the eight-byte version read back through OUTPUT fits.
      // It drives the concurrency test in both branches, but this batch never assigns it: it is
      // left out of every SET list and INSERT column list. It appears only in the comparison and
      // in OUTPUT.
      sql.Append(",[RowVersion] binary(8)");
      // smallint columns pair with DbType.Int16 parameters of size 2 and 5 digits below.
      sql.Append(",[dbTeilnahmeBelegloserDA] smallint");
      sql.Append(",[dlUebermZahlungstr] int");
      sql.Append(",[dlAbrufKtoAuszug] int");
      // The varchar lengths declared here (50, 255, 512 and 20) reappear as the size argument of
      // the matching DbType.String parameter further down. Changing a column width means changing
      // it in both places.
      sql.Append(",[dcFaxBegleitzettel] varchar(50)");
      sql.Append(",[dcAspManName] varchar(255)");
      sql.Append(",[dcAspManTel] varchar(50)");
      sql.Append(",[dcAspManEMail] varchar(50)");
      sql.Append(",[dcAspKanzName] varchar(255)");
      sql.Append(",[dcAspKanzTel] varchar(50)");
      sql.Append(",[dcAspKanzEMail] varchar(50)");
      sql.Append(",[dbTeilnahmeAOC] smallint");
      sql.Append(",[dlAOCVersandZahlungstr] int");
      sql.Append(",[dlAOCAbrufKtoAuszug] int");
      sql.Append(",[dcImportInfo] varchar(512)");
      sql.Append(",[dcKundenNrbeiBank] varchar(20)");
      // The closing "); " ends the DECLARE, so whichever write statement follows starts as a
      // separate statement in the same batch.
      sql.Append("); ");
      // The server's major version selects the statement form: 10 or higher uses MERGE, anything
      // lower uses an UPDATE followed by a conditional INSERT. Example: a server reporting 11.x
      // takes the MERGE branch, and one reporting 9.x takes the else branch. For the same input
      // both forms reach the same three outcomes: update, insert, or nothing written when the
      // version test fails.
      if (10 <= connection.GetDatabaseVersion().Major)
      {
        // MERGE names the target table, a one-row source built from the parameters, a join on
        // BKZ_Id, and one action per case. It updates when the row matches and its RowVersion is
        // acceptable, and inserts when no row matches. A matched row whose stored RowVersion is
        // greater than the supplied one triggers neither action.
        sql.Append("MERGE [dbo].[STM_BKtoZusatz] ");
        // The source is a single-row SELECT of parameters, each aliased to its column name so that
        // ON, SET and the RowVersion test can refer to source.[column]. Only valid columns appear,
        // so a column left out here cannot be used below. Because ON reads source.[BKZ_Id] and the
        // match test reads source.[RowVersion], both BKZ_Id and RowVersion must be valid for this
        // branch to compile.
        sql.Append("USING (SELECT ");
        // This first list relies on isFirst still holding its initial false value. Every later
        // list clears the flag explicitly.
        if (poco.GetIsValidFast("BKZ_Id"))
        {
          // The alias keeps the parameter's column name, so the ON clause can address it as
          // source.[BKZ_Id]. The ON clause cannot bind if this entry is missing.
          sql.Append(isFirst ? ", " : ""); sql.Append("@BKZ_Id AS [BKZ_Id]"); isFirst = true;
        }
        // Each block below follows the same pattern for one column: test validity, write a
        // separator if an item came before, write the parameter with its alias, then record that
        // an item exists. Their order here does not affect the result, but the insert lists
        // further down must keep matching orders.
        if (poco.GetIsValidFast("BKZ_Bk_Id"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@BKZ_Bk_Id AS [BKZ_Bk_Id]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_ScheckNr"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@BKZ_ScheckNr AS [BKZ_ScheckNr]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_UeberwNr"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@BKZ_UeberwNr AS [BKZ_UeberwNr]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_LastschNr"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@BKZ_LastschNr AS [BKZ_LastschNr]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_FibuKonto"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@BKZ_FibuKonto AS [BKZ_FibuKonto]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_Kreditlimit"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@BKZ_Kreditlimit AS [BKZ_Kreditlimit]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_Waehrung"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@BKZ_Waehrung AS [BKZ_Waehrung]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_AvisNr"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@BKZ_AvisNr AS [BKZ_AvisNr]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_LtzScheckNr"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@BKZ_LtzScheckNr AS [BKZ_LtzScheckNr]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_VrchKtoShck"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@BKZ_VrchKtoShck AS [BKZ_VrchKtoShck]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_VrchKtoUebw"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@BKZ_VrchKtoUebw AS [BKZ_VrchKtoUebw]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_VrchKtoLsts"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@BKZ_VrchKtoLsts AS [BKZ_VrchKtoLsts]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_VrchKtoDTA"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@BKZ_VrchKtoDTA AS [BKZ_VrchKtoDTA]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_Dispozinssatz"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@BKZ_Dispozinssatz AS [BKZ_Dispozinssatz]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_VrchKtoDFUE"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@BKZ_VrchKtoDFUE AS [BKZ_VrchKtoDFUE]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_Textschluessel"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@BKZ_Textschluessel AS [BKZ_Textschluessel]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dfBKZ_VrchKtoDTAZV"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@dfBKZ_VrchKtoDTAZV AS [dfBKZ_VrchKtoDTAZV]"); isFirst = true;
        }
        if (poco.GetIsValidFast("flDevisenWaehr"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@flDevisenWaehr AS [flDevisenWaehr]"); isFirst = true;
        }
        if (poco.GetIsValidFast("VrchKtoDTALsts"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@VrchKtoDTALsts AS [VrchKtoDTALsts]"); isFirst = true;
        }
        if (poco.GetIsValidFast("VrchKtoSEPALsts"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@VrchKtoSEPALsts AS [VrchKtoSEPALsts]"); isFirst = true;
        }
        if (poco.GetIsValidFast("VrchKtoSEPAUebw"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@VrchKtoSEPAUebw AS [VrchKtoSEPAUebw]"); isFirst = true;
        }
        if (poco.GetIsValidFast("CutOffZeit"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@CutOffZeit AS [CutOffZeit]"); isFirst = true;
        }
        if (poco.GetIsValidFast("VorlfristBasisEinmalig"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@VorlfristBasisEinmalig AS [VorlfristBasisEinmalig]"); isFirst = true;
        }
        if (poco.GetIsValidFast("VorlfristBasisWiederkehrend"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@VorlfristBasisWiederkehrend AS [VorlfristBasisWiederkehrend]"); isFirst = true;
        }
        if (poco.GetIsValidFast("VorlfristFirmenEinmalig"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@VorlfristFirmenEinmalig AS [VorlfristFirmenEinmalig]"); isFirst = true;
        }
        if (poco.GetIsValidFast("VorlfristFirmenWiederkehrend"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@VorlfristFirmenWiederkehrend AS [VorlfristFirmenWiederkehrend]"); isFirst = true;
        }
        // RowVersion enters the source even though it is never written, because the WHEN MATCHED
        // test compares the stored version against source.[RowVersion].
        if (poco.GetIsValidFast("RowVersion"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@RowVersion AS [RowVersion]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dbTeilnahmeBelegloserDA"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@dbTeilnahmeBelegloserDA AS [dbTeilnahmeBelegloserDA]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dlUebermZahlungstr"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@dlUebermZahlungstr AS [dlUebermZahlungstr]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dlAbrufKtoAuszug"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@dlAbrufKtoAuszug AS [dlAbrufKtoAuszug]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcFaxBegleitzettel"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@dcFaxBegleitzettel AS [dcFaxBegleitzettel]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcAspManName"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@dcAspManName AS [dcAspManName]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcAspManTel"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@dcAspManTel AS [dcAspManTel]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcAspManEMail"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@dcAspManEMail AS [dcAspManEMail]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcAspKanzName"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@dcAspKanzName AS [dcAspKanzName]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcAspKanzTel"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@dcAspKanzTel AS [dcAspKanzTel]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcAspKanzEMail"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@dcAspKanzEMail AS [dcAspKanzEMail]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dbTeilnahmeAOC"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@dbTeilnahmeAOC AS [dbTeilnahmeAOC]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dlAOCVersandZahlungstr"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@dlAOCVersandZahlungstr AS [dlAOCVersandZahlungstr]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dlAOCAbrufKtoAuszug"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@dlAOCAbrufKtoAuszug AS [dlAOCAbrufKtoAuszug]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcImportInfo"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@dcImportInfo AS [dcImportInfo]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcKundenNrbeiBank"))
        {
          // This is the last possible source entry. Whatever subset was valid, the list ends here
          // without a trailing comma, because commas are written only in front of an item.
          sql.Append(isFirst ? ", " : ""); sql.Append("@dcKundenNrbeiBank AS [dcKundenNrbeiBank]"); isFirst = true;
        }
        // The derived table gets the alias [source]. The ON clause, the SET list and the
        // RowVersion test all refer to that name, so it must not change without changing them.
        sql.Append(") [source] ");
        // The join on BKZ_Id alone decides between the update and insert branches. No other column
        // takes part in choosing the action.
        sql.Append(" ON [dbo].[STM_BKtoZusatz].[BKZ_Id] = [source].[BKZ_Id]");
        // Binary values compare byte by byte from the left, so the update runs only when the
        // stored version is equal to or lower than the supplied one. Example: stored
        // 0x00000000000007D1 with supplied 0x00000000000007D1 updates. Stored 0x00000000000007D2
        // with the same supplied value matches ON but fails this test, so no action runs, nothing
        // reaches @tmpTab, and the final SELECT returns no row.
        sql.Append(" WHEN MATCHED AND [dbo].[STM_BKtoZusatz].[RowVersion] <= source.[RowVersion]");
        sql.Append(" THEN UPDATE SET ");
        // The SET list starts a new comma sequence, so the flag is cleared. Neither BKZ_Id, the
        // join key, nor RowVersion is among the assignments below.
        isFirst = false;
        // Each assignment copies the aliased source column, so only columns present in the source
        // SELECT may appear. This list uses the same guard as that SELECT, which keeps the two in
        // step; a column without a guard match here would reference a source column that does not
        // exist.
        if (poco.GetIsValidFast("BKZ_Bk_Id"))
        {
          sql.Append(isFirst ? ", " : "");
          // Example: with BKZ_Bk_Id and BKZ_Waehrung valid, this list reads "[BKZ_Bk_Id] =
          // source.[BKZ_Bk_Id], [BKZ_Waehrung] = source.[BKZ_Waehrung]". Columns not listed keep
          // their stored values.
          sql.Append("[BKZ_Bk_Id] = source.[BKZ_Bk_Id]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_ScheckNr"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[BKZ_ScheckNr] = source.[BKZ_ScheckNr]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_UeberwNr"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[BKZ_UeberwNr] = source.[BKZ_UeberwNr]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_LastschNr"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[BKZ_LastschNr] = source.[BKZ_LastschNr]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_FibuKonto"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[BKZ_FibuKonto] = source.[BKZ_FibuKonto]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_Kreditlimit"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[BKZ_Kreditlimit] = source.[BKZ_Kreditlimit]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_Waehrung"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[BKZ_Waehrung] = source.[BKZ_Waehrung]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_AvisNr"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[BKZ_AvisNr] = source.[BKZ_AvisNr]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_LtzScheckNr"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[BKZ_LtzScheckNr] = source.[BKZ_LtzScheckNr]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_VrchKtoShck"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[BKZ_VrchKtoShck] = source.[BKZ_VrchKtoShck]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_VrchKtoUebw"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[BKZ_VrchKtoUebw] = source.[BKZ_VrchKtoUebw]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_VrchKtoLsts"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[BKZ_VrchKtoLsts] = source.[BKZ_VrchKtoLsts]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_VrchKtoDTA"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[BKZ_VrchKtoDTA] = source.[BKZ_VrchKtoDTA]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_Dispozinssatz"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[BKZ_Dispozinssatz] = source.[BKZ_Dispozinssatz]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_VrchKtoDFUE"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[BKZ_VrchKtoDFUE] = source.[BKZ_VrchKtoDFUE]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_Textschluessel"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[BKZ_Textschluessel] = source.[BKZ_Textschluessel]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dfBKZ_VrchKtoDTAZV"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dfBKZ_VrchKtoDTAZV] = source.[dfBKZ_VrchKtoDTAZV]"); isFirst = true;
        }
        if (poco.GetIsValidFast("flDevisenWaehr"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[flDevisenWaehr] = source.[flDevisenWaehr]"); isFirst = true;
        }
        if (poco.GetIsValidFast("VrchKtoDTALsts"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[VrchKtoDTALsts] = source.[VrchKtoDTALsts]"); isFirst = true;
        }
        if (poco.GetIsValidFast("VrchKtoSEPALsts"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[VrchKtoSEPALsts] = source.[VrchKtoSEPALsts]"); isFirst = true;
        }
        if (poco.GetIsValidFast("VrchKtoSEPAUebw"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[VrchKtoSEPAUebw] = source.[VrchKtoSEPAUebw]"); isFirst = true;
        }
        if (poco.GetIsValidFast("CutOffZeit"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[CutOffZeit] = source.[CutOffZeit]"); isFirst = true;
        }
        if (poco.GetIsValidFast("VorlfristBasisEinmalig"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[VorlfristBasisEinmalig] = source.[VorlfristBasisEinmalig]"); isFirst = true;
        }
        if (poco.GetIsValidFast("VorlfristBasisWiederkehrend"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[VorlfristBasisWiederkehrend] = source.[VorlfristBasisWiederkehrend]"); isFirst = true;
        }
        if (poco.GetIsValidFast("VorlfristFirmenEinmalig"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[VorlfristFirmenEinmalig] = source.[VorlfristFirmenEinmalig]"); isFirst = true;
        }
        if (poco.GetIsValidFast("VorlfristFirmenWiederkehrend"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[VorlfristFirmenWiederkehrend] = source.[VorlfristFirmenWiederkehrend]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dbTeilnahmeBelegloserDA"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dbTeilnahmeBelegloserDA] = source.[dbTeilnahmeBelegloserDA]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dlUebermZahlungstr"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dlUebermZahlungstr] = source.[dlUebermZahlungstr]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dlAbrufKtoAuszug"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dlAbrufKtoAuszug] = source.[dlAbrufKtoAuszug]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcFaxBegleitzettel"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dcFaxBegleitzettel] = source.[dcFaxBegleitzettel]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcAspManName"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dcAspManName] = source.[dcAspManName]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcAspManTel"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dcAspManTel] = source.[dcAspManTel]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcAspManEMail"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dcAspManEMail] = source.[dcAspManEMail]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcAspKanzName"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dcAspKanzName] = source.[dcAspKanzName]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcAspKanzTel"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dcAspKanzTel] = source.[dcAspKanzTel]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcAspKanzEMail"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dcAspKanzEMail] = source.[dcAspKanzEMail]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dbTeilnahmeAOC"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dbTeilnahmeAOC] = source.[dbTeilnahmeAOC]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dlAOCVersandZahlungstr"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dlAOCVersandZahlungstr] = source.[dlAOCVersandZahlungstr]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dlAOCAbrufKtoAuszug"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dlAOCAbrufKtoAuszug] = source.[dlAOCAbrufKtoAuszug]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcImportInfo"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dcImportInfo] = source.[dcImportInfo]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcKundenNrbeiBank"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dcKundenNrbeiBank] = source.[dcKundenNrbeiBank]"); isFirst = true;
        }
        // WHEN NOT MATCHED covers the case where no target row has this BKZ_Id. The INSERT column
        // list and the VALUES list after it must name the same columns in the same order, because
        // values are paired with columns by position.
        sql.Append(" WHEN NOT MATCHED THEN INSERT(");
        // A new comma sequence starts. Unlike the SET list, this column list includes BKZ_Id, so
        // on insert the key comes from the parameter. RowVersion is skipped here as in every write
        // list.
        isFirst = false;
        if (poco.GetIsValidFast("BKZ_Id"))
        {
          // When BKZ_Id is valid it is the first inserted column, which matches @BKZ_Id as the
          // first entry of the VALUES list below. Columns left out of this list get their default
          // on insert, or NULL where no default exists.
          sql.Append(isFirst ? ", " : ""); sql.Append("[BKZ_Id]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_Bk_Id"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[BKZ_Bk_Id]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_ScheckNr"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[BKZ_ScheckNr]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_UeberwNr"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[BKZ_UeberwNr]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_LastschNr"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[BKZ_LastschNr]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_FibuKonto"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[BKZ_FibuKonto]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_Kreditlimit"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[BKZ_Kreditlimit]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_Waehrung"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[BKZ_Waehrung]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_AvisNr"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[BKZ_AvisNr]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_LtzScheckNr"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[BKZ_LtzScheckNr]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_VrchKtoShck"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[BKZ_VrchKtoShck]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_VrchKtoUebw"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[BKZ_VrchKtoUebw]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_VrchKtoLsts"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[BKZ_VrchKtoLsts]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_VrchKtoDTA"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[BKZ_VrchKtoDTA]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_Dispozinssatz"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[BKZ_Dispozinssatz]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_VrchKtoDFUE"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[BKZ_VrchKtoDFUE]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_Textschluessel"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[BKZ_Textschluessel]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dfBKZ_VrchKtoDTAZV"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dfBKZ_VrchKtoDTAZV]"); isFirst = true;
        }
        if (poco.GetIsValidFast("flDevisenWaehr"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[flDevisenWaehr]"); isFirst = true;
        }
        if (poco.GetIsValidFast("VrchKtoDTALsts"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[VrchKtoDTALsts]"); isFirst = true;
        }
        if (poco.GetIsValidFast("VrchKtoSEPALsts"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[VrchKtoSEPALsts]"); isFirst = true;
        }
        if (poco.GetIsValidFast("VrchKtoSEPAUebw"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[VrchKtoSEPAUebw]"); isFirst = true;
        }
        if (poco.GetIsValidFast("CutOffZeit"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[CutOffZeit]"); isFirst = true;
        }
        if (poco.GetIsValidFast("VorlfristBasisEinmalig"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[VorlfristBasisEinmalig]"); isFirst = true;
        }
        if (poco.GetIsValidFast("VorlfristBasisWiederkehrend"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[VorlfristBasisWiederkehrend]"); isFirst = true;
        }
        if (poco.GetIsValidFast("VorlfristFirmenEinmalig"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[VorlfristFirmenEinmalig]"); isFirst = true;
        }
        if (poco.GetIsValidFast("VorlfristFirmenWiederkehrend"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[VorlfristFirmenWiederkehrend]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dbTeilnahmeBelegloserDA"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dbTeilnahmeBelegloserDA]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dlUebermZahlungstr"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dlUebermZahlungstr]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dlAbrufKtoAuszug"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dlAbrufKtoAuszug]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcFaxBegleitzettel"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dcFaxBegleitzettel]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcAspManName"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dcAspManName]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcAspManTel"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dcAspManTel]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcAspManEMail"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dcAspManEMail]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcAspKanzName"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dcAspKanzName]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcAspKanzTel"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dcAspKanzTel]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcAspKanzEMail"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dcAspKanzEMail]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dbTeilnahmeAOC"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dbTeilnahmeAOC]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dlAOCVersandZahlungstr"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dlAOCVersandZahlungstr]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dlAOCAbrufKtoAuszug"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dlAOCAbrufKtoAuszug]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcImportInfo"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dcImportInfo]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcKundenNrbeiBank"))
        {
          // This is the last possible insert column. The VALUES list below must end with
          // @dcKundenNrbeiBank under the same guard to keep the positions paired.
          sql.Append(isFirst ? ", " : ""); sql.Append("[dcKundenNrbeiBank]"); isFirst = true;
        }
        // VALUES uses the parameters directly instead of source.[column]. Both carry the same
        // value, because the source aliases each parameter unchanged.
        sql.Append(") VALUES (");
        // Reset for the VALUES list. Example: with BKZ_Id, BKZ_Bk_Id and RowVersion valid, the
        // column list is "[BKZ_Id], [BKZ_Bk_Id]" and this list is "@BKZ_Id, @BKZ_Bk_Id".
        // RowVersion is in neither, although it is in the source.
        isFirst = false;
        if (poco.GetIsValidFast("BKZ_Id"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@BKZ_Id"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_Bk_Id"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@BKZ_Bk_Id"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_ScheckNr"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@BKZ_ScheckNr"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_UeberwNr"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@BKZ_UeberwNr"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_LastschNr"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@BKZ_LastschNr"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_FibuKonto"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@BKZ_FibuKonto"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_Kreditlimit"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@BKZ_Kreditlimit"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_Waehrung"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@BKZ_Waehrung"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_AvisNr"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@BKZ_AvisNr"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_LtzScheckNr"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@BKZ_LtzScheckNr"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_VrchKtoShck"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@BKZ_VrchKtoShck"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_VrchKtoUebw"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@BKZ_VrchKtoUebw"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_VrchKtoLsts"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@BKZ_VrchKtoLsts"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_VrchKtoDTA"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@BKZ_VrchKtoDTA"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_Dispozinssatz"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@BKZ_Dispozinssatz"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_VrchKtoDFUE"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@BKZ_VrchKtoDFUE"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_Textschluessel"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@BKZ_Textschluessel"); isFirst = true;
        }
        if (poco.GetIsValidFast("dfBKZ_VrchKtoDTAZV"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@dfBKZ_VrchKtoDTAZV"); isFirst = true;
        }
        if (poco.GetIsValidFast("flDevisenWaehr"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@flDevisenWaehr"); isFirst = true;
        }
        if (poco.GetIsValidFast("VrchKtoDTALsts"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@VrchKtoDTALsts"); isFirst = true;
        }
        if (poco.GetIsValidFast("VrchKtoSEPALsts"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@VrchKtoSEPALsts"); isFirst = true;
        }
        if (poco.GetIsValidFast("VrchKtoSEPAUebw"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@VrchKtoSEPAUebw"); isFirst = true;
        }
        if (poco.GetIsValidFast("CutOffZeit"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@CutOffZeit"); isFirst = true;
        }
        if (poco.GetIsValidFast("VorlfristBasisEinmalig"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@VorlfristBasisEinmalig"); isFirst = true;
        }
        if (poco.GetIsValidFast("VorlfristBasisWiederkehrend"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@VorlfristBasisWiederkehrend"); isFirst = true;
        }
        if (poco.GetIsValidFast("VorlfristFirmenEinmalig"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@VorlfristFirmenEinmalig"); isFirst = true;
        }
        if (poco.GetIsValidFast("VorlfristFirmenWiederkehrend"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@VorlfristFirmenWiederkehrend"); isFirst = true;
        }
        if (poco.GetIsValidFast("dbTeilnahmeBelegloserDA"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@dbTeilnahmeBelegloserDA"); isFirst = true;
        }
        if (poco.GetIsValidFast("dlUebermZahlungstr"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@dlUebermZahlungstr"); isFirst = true;
        }
        if (poco.GetIsValidFast("dlAbrufKtoAuszug"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@dlAbrufKtoAuszug"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcFaxBegleitzettel"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@dcFaxBegleitzettel"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcAspManName"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@dcAspManName"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcAspManTel"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@dcAspManTel"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcAspManEMail"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@dcAspManEMail"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcAspKanzName"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@dcAspKanzName"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcAspKanzTel"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@dcAspKanzTel"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcAspKanzEMail"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@dcAspKanzEMail"); isFirst = true;
        }
        if (poco.GetIsValidFast("dbTeilnahmeAOC"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@dbTeilnahmeAOC"); isFirst = true;
        }
        if (poco.GetIsValidFast("dlAOCVersandZahlungstr"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@dlAOCVersandZahlungstr"); isFirst = true;
        }
        if (poco.GetIsValidFast("dlAOCAbrufKtoAuszug"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@dlAOCAbrufKtoAuszug"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcImportInfo"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("@dcImportInfo"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcKundenNrbeiBank"))
        {
          // Last VALUES entry, paired by position with the last entry of the column list above.
          sql.Append(isFirst ? ", " : ""); sql.Append("@dcKundenNrbeiBank"); isFirst = true;
        }
        // In a MERGE, OUTPUT follows the last WHEN clause, which is why it comes right after the
        // VALUES parenthesis. This OUTPUT list is fixed rather than guarded. Every column is
        // returned whatever its validity, so the result holds the full stored row, including
        // columns this call did not write.
        sql.Append(") OUTPUT ");
        // Each output column is taken from Inserted, which holds the written row for both an
        // insert and an update. This gives one row shape for both MERGE actions.
        sql.Append("Inserted.[BKZ_Id] AS [BKZ_Id]");
        sql.Append(",Inserted.[BKZ_Bk_Id] AS [BKZ_Bk_Id]");
        sql.Append(",Inserted.[BKZ_ScheckNr] AS [BKZ_ScheckNr]");
        sql.Append(",Inserted.[BKZ_UeberwNr] AS [BKZ_UeberwNr]");
        sql.Append(",Inserted.[BKZ_LastschNr] AS [BKZ_LastschNr]");
        sql.Append(",Inserted.[BKZ_FibuKonto] AS [BKZ_FibuKonto]");
        sql.Append(",Inserted.[BKZ_Kreditlimit] AS [BKZ_Kreditlimit]");
        sql.Append(",Inserted.[BKZ_Waehrung] AS [BKZ_Waehrung]");
        sql.Append(",Inserted.[BKZ_AvisNr] AS [BKZ_AvisNr]");
        sql.Append(",Inserted.[BKZ_LtzScheckNr] AS [BKZ_LtzScheckNr]");
        sql.Append(",Inserted.[BKZ_VrchKtoShck] AS [BKZ_VrchKtoShck]");
        sql.Append(",Inserted.[BKZ_VrchKtoUebw] AS [BKZ_VrchKtoUebw]");
        sql.Append(",Inserted.[BKZ_VrchKtoLsts] AS [BKZ_VrchKtoLsts]");
        sql.Append(",Inserted.[BKZ_VrchKtoDTA] AS [BKZ_VrchKtoDTA]");
        sql.Append(",Inserted.[BKZ_Dispozinssatz] AS [BKZ_Dispozinssatz]");
        sql.Append(",Inserted.[BKZ_VrchKtoDFUE] AS [BKZ_VrchKtoDFUE]");
        sql.Append(",Inserted.[BKZ_Textschluessel] AS [BKZ_Textschluessel]");
        sql.Append(",Inserted.[dfBKZ_VrchKtoDTAZV] AS [dfBKZ_VrchKtoDTAZV]");
        sql.Append(",Inserted.[flDevisenWaehr] AS [flDevisenWaehr]");
        sql.Append(",Inserted.[VrchKtoDTALsts] AS [VrchKtoDTALsts]");
        sql.Append(",Inserted.[VrchKtoSEPALsts] AS [VrchKtoSEPALsts]");
        sql.Append(",Inserted.[VrchKtoSEPAUebw] AS [VrchKtoSEPAUebw]");
        sql.Append(",Inserted.[CutOffZeit] AS [CutOffZeit]");
        sql.Append(",Inserted.[VorlfristBasisEinmalig] AS [VorlfristBasisEinmalig]");
        sql.Append(",Inserted.[VorlfristBasisWiederkehrend] AS [VorlfristBasisWiederkehrend]");
        sql.Append(",Inserted.[VorlfristFirmenEinmalig] AS [VorlfristFirmenEinmalig]");
        sql.Append(",Inserted.[VorlfristFirmenWiederkehrend] AS [VorlfristFirmenWiederkehrend]");
        // The RowVersion read back is the version the row now holds. A later call must supply a
        // value equal to or greater than it in @RowVersion to pass the comparison.
        sql.Append(",Inserted.[RowVersion] AS [RowVersion]");
        sql.Append(",Inserted.[dbTeilnahmeBelegloserDA] AS [dbTeilnahmeBelegloserDA]");
        sql.Append(",Inserted.[dlUebermZahlungstr] AS [dlUebermZahlungstr]");
        sql.Append(",Inserted.[dlAbrufKtoAuszug] AS [dlAbrufKtoAuszug]");
        sql.Append(",Inserted.[dcFaxBegleitzettel] AS [dcFaxBegleitzettel]");
        sql.Append(",Inserted.[dcAspManName] AS [dcAspManName]");
        sql.Append(",Inserted.[dcAspManTel] AS [dcAspManTel]");
        sql.Append(",Inserted.[dcAspManEMail] AS [dcAspManEMail]");
        sql.Append(",Inserted.[dcAspKanzName] AS [dcAspKanzName]");
        sql.Append(",Inserted.[dcAspKanzTel] AS [dcAspKanzTel]");
        sql.Append(",Inserted.[dcAspKanzEMail] AS [dcAspKanzEMail]");
        sql.Append(",Inserted.[dbTeilnahmeAOC] AS [dbTeilnahmeAOC]");
        sql.Append(",Inserted.[dlAOCVersandZahlungstr] AS [dlAOCVersandZahlungstr]");
        sql.Append(",Inserted.[dlAOCAbrufKtoAuszug] AS [dlAOCAbrufKtoAuszug]");
        sql.Append(",Inserted.[dcImportInfo] AS [dcImportInfo]");
        sql.Append(",Inserted.[dcKundenNrbeiBank] AS [dcKundenNrbeiBank]");
        // The semicolon ends the MERGE, which T-SQL requires for that statement. Because the rows
        // go INTO @tmpTab instead of being returned directly, the statement is not subject to SQL
        // Server's rule against a bare OUTPUT clause on a table with enabled triggers. The final
        // SELECT then returns them.
        sql.Append(" INTO @tmpTab; ");
        // The batch's result set holds one row after an insert or an accepted update, and no row
        // when the RowVersion test rejected the update.
        sql.Append("SELECT * FROM @tmpTab; ");
      } else
      {
        // Fallback for major versions below 10: an UPDATE limited by BKZ_Id and RowVersion, then
        // an INSERT that runs only when the UPDATE wrote nothing and no row with that BKZ_Id
        // exists. An existing row with an acceptable version is updated. An existing row with a
        // greater version is left unchanged and nothing is returned. A missing row is inserted.
        sql.Append(" UPDATE [dbo].[STM_BKtoZusatz] SET ");
        // SET entries are qualified with the table name and take the parameters directly, since
        // this form has no source alias. As in the MERGE branch, BKZ_Id and RowVersion are never
        // assigned.
        isFirst = false;
        if (poco.GetIsValidFast("BKZ_Bk_Id"))
        {
          sql.Append(isFirst ? ", " : "");
          // Example: with BKZ_Bk_Id and BKZ_Waehrung valid, the text reads
          // "[dbo].[STM_BKtoZusatz].[BKZ_Bk_Id] = @BKZ_Bk_Id,
          // [dbo].[STM_BKtoZusatz].[BKZ_Waehrung] = @BKZ_Waehrung". Unlisted columns keep their
          // stored values.
          sql.Append("[dbo].[STM_BKtoZusatz].[BKZ_Bk_Id] = @BKZ_Bk_Id"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_ScheckNr"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dbo].[STM_BKtoZusatz].[BKZ_ScheckNr] = @BKZ_ScheckNr"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_UeberwNr"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dbo].[STM_BKtoZusatz].[BKZ_UeberwNr] = @BKZ_UeberwNr"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_LastschNr"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dbo].[STM_BKtoZusatz].[BKZ_LastschNr] = @BKZ_LastschNr"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_FibuKonto"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dbo].[STM_BKtoZusatz].[BKZ_FibuKonto] = @BKZ_FibuKonto"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_Kreditlimit"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dbo].[STM_BKtoZusatz].[BKZ_Kreditlimit] = @BKZ_Kreditlimit"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_Waehrung"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dbo].[STM_BKtoZusatz].[BKZ_Waehrung] = @BKZ_Waehrung"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_AvisNr"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dbo].[STM_BKtoZusatz].[BKZ_AvisNr] = @BKZ_AvisNr"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_LtzScheckNr"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dbo].[STM_BKtoZusatz].[BKZ_LtzScheckNr] = @BKZ_LtzScheckNr"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_VrchKtoShck"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dbo].[STM_BKtoZusatz].[BKZ_VrchKtoShck] = @BKZ_VrchKtoShck"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_VrchKtoUebw"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dbo].[STM_BKtoZusatz].[BKZ_VrchKtoUebw] = @BKZ_VrchKtoUebw"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_VrchKtoLsts"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dbo].[STM_BKtoZusatz].[BKZ_VrchKtoLsts] = @BKZ_VrchKtoLsts"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_VrchKtoDTA"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dbo].[STM_BKtoZusatz].[BKZ_VrchKtoDTA] = @BKZ_VrchKtoDTA"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_Dispozinssatz"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dbo].[STM_BKtoZusatz].[BKZ_Dispozinssatz] = @BKZ_Dispozinssatz"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_VrchKtoDFUE"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dbo].[STM_BKtoZusatz].[BKZ_VrchKtoDFUE] = @BKZ_VrchKtoDFUE"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_Textschluessel"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dbo].[STM_BKtoZusatz].[BKZ_Textschluessel] = @BKZ_Textschluessel"); isFirst = true;
        }
        if (poco.GetIsValidFast("dfBKZ_VrchKtoDTAZV"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dbo].[STM_BKtoZusatz].[dfBKZ_VrchKtoDTAZV] = @dfBKZ_VrchKtoDTAZV"); isFirst = true;
        }
        if (poco.GetIsValidFast("flDevisenWaehr"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dbo].[STM_BKtoZusatz].[flDevisenWaehr] = @flDevisenWaehr"); isFirst = true;
        }
        if (poco.GetIsValidFast("VrchKtoDTALsts"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dbo].[STM_BKtoZusatz].[VrchKtoDTALsts] = @VrchKtoDTALsts"); isFirst = true;
        }
        if (poco.GetIsValidFast("VrchKtoSEPALsts"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dbo].[STM_BKtoZusatz].[VrchKtoSEPALsts] = @VrchKtoSEPALsts"); isFirst = true;
        }
        if (poco.GetIsValidFast("VrchKtoSEPAUebw"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dbo].[STM_BKtoZusatz].[VrchKtoSEPAUebw] = @VrchKtoSEPAUebw"); isFirst = true;
        }
        if (poco.GetIsValidFast("CutOffZeit"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dbo].[STM_BKtoZusatz].[CutOffZeit] = @CutOffZeit"); isFirst = true;
        }
        if (poco.GetIsValidFast("VorlfristBasisEinmalig"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dbo].[STM_BKtoZusatz].[VorlfristBasisEinmalig] = @VorlfristBasisEinmalig"); isFirst = true;
        }
        if (poco.GetIsValidFast("VorlfristBasisWiederkehrend"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dbo].[STM_BKtoZusatz].[VorlfristBasisWiederkehrend] = @VorlfristBasisWiederkehrend"); isFirst = true;
        }
        if (poco.GetIsValidFast("VorlfristFirmenEinmalig"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dbo].[STM_BKtoZusatz].[VorlfristFirmenEinmalig] = @VorlfristFirmenEinmalig"); isFirst = true;
        }
        if (poco.GetIsValidFast("VorlfristFirmenWiederkehrend"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dbo].[STM_BKtoZusatz].[VorlfristFirmenWiederkehrend] = @VorlfristFirmenWiederkehrend"); isFirst = true;
        }
        if (poco.GetIsValidFast("dbTeilnahmeBelegloserDA"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dbo].[STM_BKtoZusatz].[dbTeilnahmeBelegloserDA] = @dbTeilnahmeBelegloserDA"); isFirst = true;
        }
        if (poco.GetIsValidFast("dlUebermZahlungstr"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dbo].[STM_BKtoZusatz].[dlUebermZahlungstr] = @dlUebermZahlungstr"); isFirst = true;
        }
        if (poco.GetIsValidFast("dlAbrufKtoAuszug"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dbo].[STM_BKtoZusatz].[dlAbrufKtoAuszug] = @dlAbrufKtoAuszug"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcFaxBegleitzettel"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dbo].[STM_BKtoZusatz].[dcFaxBegleitzettel] = @dcFaxBegleitzettel"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcAspManName"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dbo].[STM_BKtoZusatz].[dcAspManName] = @dcAspManName"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcAspManTel"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dbo].[STM_BKtoZusatz].[dcAspManTel] = @dcAspManTel"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcAspManEMail"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dbo].[STM_BKtoZusatz].[dcAspManEMail] = @dcAspManEMail"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcAspKanzName"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dbo].[STM_BKtoZusatz].[dcAspKanzName] = @dcAspKanzName"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcAspKanzTel"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dbo].[STM_BKtoZusatz].[dcAspKanzTel] = @dcAspKanzTel"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcAspKanzEMail"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dbo].[STM_BKtoZusatz].[dcAspKanzEMail] = @dcAspKanzEMail"); isFirst = true;
        }
        if (poco.GetIsValidFast("dbTeilnahmeAOC"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dbo].[STM_BKtoZusatz].[dbTeilnahmeAOC] = @dbTeilnahmeAOC"); isFirst = true;
        }
        if (poco.GetIsValidFast("dlAOCVersandZahlungstr"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dbo].[STM_BKtoZusatz].[dlAOCVersandZahlungstr] = @dlAOCVersandZahlungstr"); isFirst = true;
        }
        if (poco.GetIsValidFast("dlAOCAbrufKtoAuszug"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dbo].[STM_BKtoZusatz].[dlAOCAbrufKtoAuszug] = @dlAOCAbrufKtoAuszug"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcImportInfo"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dbo].[STM_BKtoZusatz].[dcImportInfo] = @dcImportInfo"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcKundenNrbeiBank"))
        {
          sql.Append(isFirst ? ", " : "");
          sql.Append("[dbo].[STM_BKtoZusatz].[dcKundenNrbeiBank] = @dcKundenNrbeiBank"); isFirst = true;
        }
        // In an UPDATE, the OUTPUT clause sits between SET and WHERE, so it is appended before the
        // WHERE text. The leading space separates it from the last SET entry.
        sql.Append(" OUTPUT ");
        // For an UPDATE, Inserted holds each column's value after the change. The returned row
        // therefore reflects the new state, including columns the SET list did not touch and the
        // RowVersion the row holds afterwards.
        sql.Append("Inserted.[BKZ_Id] AS [BKZ_Id]");
        sql.Append(",Inserted.[BKZ_Bk_Id] AS [BKZ_Bk_Id]");
        sql.Append(",Inserted.[BKZ_ScheckNr] AS [BKZ_ScheckNr]");
        sql.Append(",Inserted.[BKZ_UeberwNr] AS [BKZ_UeberwNr]");
        sql.Append(",Inserted.[BKZ_LastschNr] AS [BKZ_LastschNr]");
        sql.Append(",Inserted.[BKZ_FibuKonto] AS [BKZ_FibuKonto]");
        sql.Append(",Inserted.[BKZ_Kreditlimit] AS [BKZ_Kreditlimit]");
        sql.Append(",Inserted.[BKZ_Waehrung] AS [BKZ_Waehrung]");
        sql.Append(",Inserted.[BKZ_AvisNr] AS [BKZ_AvisNr]");
        sql.Append(",Inserted.[BKZ_LtzScheckNr] AS [BKZ_LtzScheckNr]");
        sql.Append(",Inserted.[BKZ_VrchKtoShck] AS [BKZ_VrchKtoShck]");
        sql.Append(",Inserted.[BKZ_VrchKtoUebw] AS [BKZ_VrchKtoUebw]");
        sql.Append(",Inserted.[BKZ_VrchKtoLsts] AS [BKZ_VrchKtoLsts]");
        sql.Append(",Inserted.[BKZ_VrchKtoDTA] AS [BKZ_VrchKtoDTA]");
        sql.Append(",Inserted.[BKZ_Dispozinssatz] AS [BKZ_Dispozinssatz]");
        sql.Append(",Inserted.[BKZ_VrchKtoDFUE] AS [BKZ_VrchKtoDFUE]");
        sql.Append(",Inserted.[BKZ_Textschluessel] AS [BKZ_Textschluessel]");
        sql.Append(",Inserted.[dfBKZ_VrchKtoDTAZV] AS [dfBKZ_VrchKtoDTAZV]");
        sql.Append(",Inserted.[flDevisenWaehr] AS [flDevisenWaehr]");
        sql.Append(",Inserted.[VrchKtoDTALsts] AS [VrchKtoDTALsts]");
        sql.Append(",Inserted.[VrchKtoSEPALsts] AS [VrchKtoSEPALsts]");
        sql.Append(",Inserted.[VrchKtoSEPAUebw] AS [VrchKtoSEPAUebw]");
        sql.Append(",Inserted.[CutOffZeit] AS [CutOffZeit]");
        sql.Append(",Inserted.[VorlfristBasisEinmalig] AS [VorlfristBasisEinmalig]");
        sql.Append(",Inserted.[VorlfristBasisWiederkehrend] AS [VorlfristBasisWiederkehrend]");
        sql.Append(",Inserted.[VorlfristFirmenEinmalig] AS [VorlfristFirmenEinmalig]");
        sql.Append(",Inserted.[VorlfristFirmenWiederkehrend] AS [VorlfristFirmenWiederkehrend]");
        sql.Append(",Inserted.[RowVersion] AS [RowVersion]");
        sql.Append(",Inserted.[dbTeilnahmeBelegloserDA] AS [dbTeilnahmeBelegloserDA]");
        sql.Append(",Inserted.[dlUebermZahlungstr] AS [dlUebermZahlungstr]");
        sql.Append(",Inserted.[dlAbrufKtoAuszug] AS [dlAbrufKtoAuszug]");
        sql.Append(",Inserted.[dcFaxBegleitzettel] AS [dcFaxBegleitzettel]");
        sql.Append(",Inserted.[dcAspManName] AS [dcAspManName]");
        sql.Append(",Inserted.[dcAspManTel] AS [dcAspManTel]");
        sql.Append(",Inserted.[dcAspManEMail] AS [dcAspManEMail]");
        sql.Append(",Inserted.[dcAspKanzName] AS [dcAspKanzName]");
        sql.Append(",Inserted.[dcAspKanzTel] AS [dcAspKanzTel]");
        sql.Append(",Inserted.[dcAspKanzEMail] AS [dcAspKanzEMail]");
        sql.Append(",Inserted.[dbTeilnahmeAOC] AS [dbTeilnahmeAOC]");
        sql.Append(",Inserted.[dlAOCVersandZahlungstr] AS [dlAOCVersandZahlungstr]");
        sql.Append(",Inserted.[dlAOCAbrufKtoAuszug] AS [dlAOCAbrufKtoAuszug]");
        sql.Append(",Inserted.[dcImportInfo] AS [dcImportInfo]");
        sql.Append(",Inserted.[dcKundenNrbeiBank] AS [dcKundenNrbeiBank]");
        // INTO @tmpTab collects the updated row. If the WHERE clause matches nothing, the table
        // variable stays empty, and the IF below uses that as its first signal.
        sql.Append(" INTO @tmpTab ");
        // This key and version test mirrors the MERGE branch: the row must have this BKZ_Id and a
        // stored RowVersion equal to or lower than @RowVersion. @BKZ_Id and @RowVersion appear
        // here without a guard, so both must be valid for the parameters to bind.
        sql.Append(" WHERE [dbo].[STM_BKtoZusatz].[BKZ_Id] = @BKZ_Id");
        sql.Append(" AND [dbo].[STM_BKtoZusatz].[RowVersion] <= @RowVersion");
        // The semicolon ends the UPDATE, so the IF that follows is a separate statement.
        sql.Append("; ");
        // Two counts guard the INSERT. After a successful update the first is 1, which skips the
        // insert. The second catches the rejected case, where the row exists but its version is
        // greater, so the update wrote nothing; its count of 1 skips the insert and the result
        // stays empty. Only when both counts are 0, meaning no row with that BKZ_Id exists, does
        // the INSERT run.
        sql.Append(" IF 0 = (SELECT COUNT_BIG(*) FROM @tmpTab) ");
        sql.Append(" AND 0 = (SELECT COUNT_BIG(*) FROM [dbo].[STM_BKtoZusatz] ");
        // This second count reads the table itself with the same @BKZ_Id and ignores RowVersion,
        // so any existing row, whatever its version, prevents a second row with that key being
        // inserted by this batch.
        sql.Append(" WHERE [dbo].[STM_BKtoZusatz].[BKZ_Id] = @BKZ_Id");
        sql.Append(")");
        // The IF has no BEGIN ... END, so it governs only this one INSERT statement, and the final
        // SELECT runs in every case. The closing parenthesis just before needs no separating
        // space.
        sql.Append("INSERT INTO [dbo].[STM_BKtoZusatz](");
        // The INSERT column list names each valid column, including BKZ_Id and excluding
        // RowVersion, in the same order and under the same guards as the VALUES list further down.
        isFirst = false;
        if (poco.GetIsValidFast("BKZ_Id"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dbo].[STM_BKtoZusatz].[BKZ_Id]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_Bk_Id"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dbo].[STM_BKtoZusatz].[BKZ_Bk_Id]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_ScheckNr"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dbo].[STM_BKtoZusatz].[BKZ_ScheckNr]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_UeberwNr"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dbo].[STM_BKtoZusatz].[BKZ_UeberwNr]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_LastschNr"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dbo].[STM_BKtoZusatz].[BKZ_LastschNr]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_FibuKonto"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dbo].[STM_BKtoZusatz].[BKZ_FibuKonto]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_Kreditlimit"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dbo].[STM_BKtoZusatz].[BKZ_Kreditlimit]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_Waehrung"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dbo].[STM_BKtoZusatz].[BKZ_Waehrung]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_AvisNr"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dbo].[STM_BKtoZusatz].[BKZ_AvisNr]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_LtzScheckNr"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dbo].[STM_BKtoZusatz].[BKZ_LtzScheckNr]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_VrchKtoShck"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dbo].[STM_BKtoZusatz].[BKZ_VrchKtoShck]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_VrchKtoUebw"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dbo].[STM_BKtoZusatz].[BKZ_VrchKtoUebw]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_VrchKtoLsts"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dbo].[STM_BKtoZusatz].[BKZ_VrchKtoLsts]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_VrchKtoDTA"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dbo].[STM_BKtoZusatz].[BKZ_VrchKtoDTA]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_Dispozinssatz"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dbo].[STM_BKtoZusatz].[BKZ_Dispozinssatz]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_VrchKtoDFUE"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dbo].[STM_BKtoZusatz].[BKZ_VrchKtoDFUE]"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_Textschluessel"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dbo].[STM_BKtoZusatz].[BKZ_Textschluessel]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dfBKZ_VrchKtoDTAZV"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dbo].[STM_BKtoZusatz].[dfBKZ_VrchKtoDTAZV]"); isFirst = true;
        }
        if (poco.GetIsValidFast("flDevisenWaehr"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dbo].[STM_BKtoZusatz].[flDevisenWaehr]"); isFirst = true;
        }
        if (poco.GetIsValidFast("VrchKtoDTALsts"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dbo].[STM_BKtoZusatz].[VrchKtoDTALsts]"); isFirst = true;
        }
        if (poco.GetIsValidFast("VrchKtoSEPALsts"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dbo].[STM_BKtoZusatz].[VrchKtoSEPALsts]"); isFirst = true;
        }
        if (poco.GetIsValidFast("VrchKtoSEPAUebw"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dbo].[STM_BKtoZusatz].[VrchKtoSEPAUebw]"); isFirst = true;
        }
        if (poco.GetIsValidFast("CutOffZeit"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dbo].[STM_BKtoZusatz].[CutOffZeit]"); isFirst = true;
        }
        if (poco.GetIsValidFast("VorlfristBasisEinmalig"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dbo].[STM_BKtoZusatz].[VorlfristBasisEinmalig]"); isFirst = true;
        }
        if (poco.GetIsValidFast("VorlfristBasisWiederkehrend"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dbo].[STM_BKtoZusatz].[VorlfristBasisWiederkehrend]"); isFirst = true;
        }
        if (poco.GetIsValidFast("VorlfristFirmenEinmalig"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dbo].[STM_BKtoZusatz].[VorlfristFirmenEinmalig]"); isFirst = true;
        }
        if (poco.GetIsValidFast("VorlfristFirmenWiederkehrend"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dbo].[STM_BKtoZusatz].[VorlfristFirmenWiederkehrend]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dbTeilnahmeBelegloserDA"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dbo].[STM_BKtoZusatz].[dbTeilnahmeBelegloserDA]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dlUebermZahlungstr"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dbo].[STM_BKtoZusatz].[dlUebermZahlungstr]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dlAbrufKtoAuszug"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dbo].[STM_BKtoZusatz].[dlAbrufKtoAuszug]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcFaxBegleitzettel"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dbo].[STM_BKtoZusatz].[dcFaxBegleitzettel]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcAspManName"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dbo].[STM_BKtoZusatz].[dcAspManName]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcAspManTel"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dbo].[STM_BKtoZusatz].[dcAspManTel]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcAspManEMail"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dbo].[STM_BKtoZusatz].[dcAspManEMail]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcAspKanzName"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dbo].[STM_BKtoZusatz].[dcAspKanzName]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcAspKanzTel"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dbo].[STM_BKtoZusatz].[dcAspKanzTel]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcAspKanzEMail"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dbo].[STM_BKtoZusatz].[dcAspKanzEMail]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dbTeilnahmeAOC"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dbo].[STM_BKtoZusatz].[dbTeilnahmeAOC]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dlAOCVersandZahlungstr"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dbo].[STM_BKtoZusatz].[dlAOCVersandZahlungstr]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dlAOCAbrufKtoAuszug"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dbo].[STM_BKtoZusatz].[dlAOCAbrufKtoAuszug]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcImportInfo"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dbo].[STM_BKtoZusatz].[dcImportInfo]"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcKundenNrbeiBank"))
        {
          sql.Append(isFirst ? ", " : ""); sql.Append("[dbo].[STM_BKtoZusatz].[dcKundenNrbeiBank]"); isFirst = true;
        }
        // In an INSERT, OUTPUT goes between the column list and VALUES, which is why the VALUES
        // list is appended after it. This list is identical to the other two OUTPUT lists, so
        // @tmpTab gets the same row shape whichever statement wrote the row.
        sql.Append(") OUTPUT ");
        sql.Append("Inserted.[BKZ_Id] AS [BKZ_Id]");
        sql.Append(",Inserted.[BKZ_Bk_Id] AS [BKZ_Bk_Id]");
        sql.Append(",Inserted.[BKZ_ScheckNr] AS [BKZ_ScheckNr]");
        sql.Append(",Inserted.[BKZ_UeberwNr] AS [BKZ_UeberwNr]");
        sql.Append(",Inserted.[BKZ_LastschNr] AS [BKZ_LastschNr]");
        sql.Append(",Inserted.[BKZ_FibuKonto] AS [BKZ_FibuKonto]");
        sql.Append(",Inserted.[BKZ_Kreditlimit] AS [BKZ_Kreditlimit]");
        sql.Append(",Inserted.[BKZ_Waehrung] AS [BKZ_Waehrung]");
        sql.Append(",Inserted.[BKZ_AvisNr] AS [BKZ_AvisNr]");
        sql.Append(",Inserted.[BKZ_LtzScheckNr] AS [BKZ_LtzScheckNr]");
        sql.Append(",Inserted.[BKZ_VrchKtoShck] AS [BKZ_VrchKtoShck]");
        sql.Append(",Inserted.[BKZ_VrchKtoUebw] AS [BKZ_VrchKtoUebw]");
        sql.Append(",Inserted.[BKZ_VrchKtoLsts] AS [BKZ_VrchKtoLsts]");
        sql.Append(",Inserted.[BKZ_VrchKtoDTA] AS [BKZ_VrchKtoDTA]");
        sql.Append(",Inserted.[BKZ_Dispozinssatz] AS [BKZ_Dispozinssatz]");
        sql.Append(",Inserted.[BKZ_VrchKtoDFUE] AS [BKZ_VrchKtoDFUE]");
        sql.Append(",Inserted.[BKZ_Textschluessel] AS [BKZ_Textschluessel]");
        sql.Append(",Inserted.[dfBKZ_VrchKtoDTAZV] AS [dfBKZ_VrchKtoDTAZV]");
        sql.Append(",Inserted.[flDevisenWaehr] AS [flDevisenWaehr]");
        sql.Append(",Inserted.[VrchKtoDTALsts] AS [VrchKtoDTALsts]");
        sql.Append(",Inserted.[VrchKtoSEPALsts] AS [VrchKtoSEPALsts]");
        sql.Append(",Inserted.[VrchKtoSEPAUebw] AS [VrchKtoSEPAUebw]");
        sql.Append(",Inserted.[CutOffZeit] AS [CutOffZeit]");
        sql.Append(",Inserted.[VorlfristBasisEinmalig] AS [VorlfristBasisEinmalig]");
        sql.Append(",Inserted.[VorlfristBasisWiederkehrend] AS [VorlfristBasisWiederkehrend]");
        sql.Append(",Inserted.[VorlfristFirmenEinmalig] AS [VorlfristFirmenEinmalig]");
        sql.Append(",Inserted.[VorlfristFirmenWiederkehrend] AS [VorlfristFirmenWiederkehrend]");
        // On insert, this is the RowVersion the new row received, because the batch never supplies
        // one.
        sql.Append(",Inserted.[RowVersion] AS [RowVersion]");
        sql.Append(",Inserted.[dbTeilnahmeBelegloserDA] AS [dbTeilnahmeBelegloserDA]");
        sql.Append(",Inserted.[dlUebermZahlungstr] AS [dlUebermZahlungstr]");
        sql.Append(",Inserted.[dlAbrufKtoAuszug] AS [dlAbrufKtoAuszug]");
        sql.Append(",Inserted.[dcFaxBegleitzettel] AS [dcFaxBegleitzettel]");
        sql.Append(",Inserted.[dcAspManName] AS [dcAspManName]");
        sql.Append(",Inserted.[dcAspManTel] AS [dcAspManTel]");
        sql.Append(",Inserted.[dcAspManEMail] AS [dcAspManEMail]");
        sql.Append(",Inserted.[dcAspKanzName] AS [dcAspKanzName]");
        sql.Append(",Inserted.[dcAspKanzTel] AS [dcAspKanzTel]");
        sql.Append(",Inserted.[dcAspKanzEMail] AS [dcAspKanzEMail]");
        sql.Append(",Inserted.[dbTeilnahmeAOC] AS [dbTeilnahmeAOC]");
        sql.Append(",Inserted.[dlAOCVersandZahlungstr] AS [dlAOCVersandZahlungstr]");
        sql.Append(",Inserted.[dlAOCAbrufKtoAuszug] AS [dlAOCAbrufKtoAuszug]");
        sql.Append(",Inserted.[dcImportInfo] AS [dcImportInfo]");
        sql.Append(",Inserted.[dcKundenNrbeiBank] AS [dcKundenNrbeiBank]");
        sql.Append(" INTO @tmpTab ");
        sql.Append("VALUES (");
        // Reset for VALUES. These entries follow the same guards and order as the column list
        // above, so the n-th value lands in the n-th column.
        isFirst = false;
        if (poco.GetIsValidFast("BKZ_Id"))
        {
          // When BKZ_Id is valid it is the first value, paired with the first insert column.
          sql.Append(isFirst ? ", " : ""); ; sql.Append("@BKZ_Id"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_Bk_Id"))
        {
          sql.Append(isFirst ? ", " : ""); ; sql.Append("@BKZ_Bk_Id"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_ScheckNr"))
        {
          sql.Append(isFirst ? ", " : ""); ; sql.Append("@BKZ_ScheckNr"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_UeberwNr"))
        {
          sql.Append(isFirst ? ", " : ""); ; sql.Append("@BKZ_UeberwNr"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_LastschNr"))
        {
          sql.Append(isFirst ? ", " : ""); ; sql.Append("@BKZ_LastschNr"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_FibuKonto"))
        {
          sql.Append(isFirst ? ", " : ""); ; sql.Append("@BKZ_FibuKonto"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_Kreditlimit"))
        {
          sql.Append(isFirst ? ", " : ""); ; sql.Append("@BKZ_Kreditlimit"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_Waehrung"))
        {
          sql.Append(isFirst ? ", " : ""); ; sql.Append("@BKZ_Waehrung"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_AvisNr"))
        {
          sql.Append(isFirst ? ", " : ""); ; sql.Append("@BKZ_AvisNr"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_LtzScheckNr"))
        {
          sql.Append(isFirst ? ", " : ""); ; sql.Append("@BKZ_LtzScheckNr"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_VrchKtoShck"))
        {
          sql.Append(isFirst ? ", " : ""); ; sql.Append("@BKZ_VrchKtoShck"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_VrchKtoUebw"))
        {
          sql.Append(isFirst ? ", " : ""); ; sql.Append("@BKZ_VrchKtoUebw"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_VrchKtoLsts"))
        {
          sql.Append(isFirst ? ", " : ""); ; sql.Append("@BKZ_VrchKtoLsts"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_VrchKtoDTA"))
        {
          sql.Append(isFirst ? ", " : ""); ; sql.Append("@BKZ_VrchKtoDTA"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_Dispozinssatz"))
        {
          sql.Append(isFirst ? ", " : ""); ; sql.Append("@BKZ_Dispozinssatz"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_VrchKtoDFUE"))
        {
          sql.Append(isFirst ? ", " : ""); ; sql.Append("@BKZ_VrchKtoDFUE"); isFirst = true;
        }
        if (poco.GetIsValidFast("BKZ_Textschluessel"))
        {
          sql.Append(isFirst ? ", " : ""); ; sql.Append("@BKZ_Textschluessel"); isFirst = true;
        }
        if (poco.GetIsValidFast("dfBKZ_VrchKtoDTAZV"))
        {
          sql.Append(isFirst ? ", " : ""); ; sql.Append("@dfBKZ_VrchKtoDTAZV"); isFirst = true;
        }
        if (poco.GetIsValidFast("flDevisenWaehr"))
        {
          sql.Append(isFirst ? ", " : ""); ; sql.Append("@flDevisenWaehr"); isFirst = true;
        }
        if (poco.GetIsValidFast("VrchKtoDTALsts"))
        {
          sql.Append(isFirst ? ", " : ""); ; sql.Append("@VrchKtoDTALsts"); isFirst = true;
        }
        if (poco.GetIsValidFast("VrchKtoSEPALsts"))
        {
          sql.Append(isFirst ? ", " : ""); ; sql.Append("@VrchKtoSEPALsts"); isFirst = true;
        }
        if (poco.GetIsValidFast("VrchKtoSEPAUebw"))
        {
          sql.Append(isFirst ? ", " : ""); ; sql.Append("@VrchKtoSEPAUebw"); isFirst = true;
        }
        if (poco.GetIsValidFast("CutOffZeit"))
        {
          sql.Append(isFirst ? ", " : ""); ; sql.Append("@CutOffZeit"); isFirst = true;
        }
        if (poco.GetIsValidFast("VorlfristBasisEinmalig"))
        {
          sql.Append(isFirst ? ", " : ""); ; sql.Append("@VorlfristBasisEinmalig"); isFirst = true;
        }
        if (poco.GetIsValidFast("VorlfristBasisWiederkehrend"))
        {
          sql.Append(isFirst ? ", " : ""); ; sql.Append("@VorlfristBasisWiederkehrend"); isFirst = true;
        }
        if (poco.GetIsValidFast("VorlfristFirmenEinmalig"))
        {
          sql.Append(isFirst ? ", " : ""); ; sql.Append("@VorlfristFirmenEinmalig"); isFirst = true;
        }
        if (poco.GetIsValidFast("VorlfristFirmenWiederkehrend"))
        {
          sql.Append(isFirst ? ", " : ""); ; sql.Append("@VorlfristFirmenWiederkehrend"); isFirst = true;
        }
        if (poco.GetIsValidFast("dbTeilnahmeBelegloserDA"))
        {
          sql.Append(isFirst ? ", " : ""); ; sql.Append("@dbTeilnahmeBelegloserDA"); isFirst = true;
        }
        if (poco.GetIsValidFast("dlUebermZahlungstr"))
        {
          sql.Append(isFirst ? ", " : ""); ; sql.Append("@dlUebermZahlungstr"); isFirst = true;
        }
        if (poco.GetIsValidFast("dlAbrufKtoAuszug"))
        {
          sql.Append(isFirst ? ", " : ""); ; sql.Append("@dlAbrufKtoAuszug"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcFaxBegleitzettel"))
        {
          sql.Append(isFirst ? ", " : ""); ; sql.Append("@dcFaxBegleitzettel"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcAspManName"))
        {
          sql.Append(isFirst ? ", " : ""); ; sql.Append("@dcAspManName"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcAspManTel"))
        {
          sql.Append(isFirst ? ", " : ""); ; sql.Append("@dcAspManTel"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcAspManEMail"))
        {
          sql.Append(isFirst ? ", " : ""); ; sql.Append("@dcAspManEMail"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcAspKanzName"))
        {
          sql.Append(isFirst ? ", " : ""); ; sql.Append("@dcAspKanzName"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcAspKanzTel"))
        {
          sql.Append(isFirst ? ", " : ""); ; sql.Append("@dcAspKanzTel"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcAspKanzEMail"))
        {
          sql.Append(isFirst ? ", " : ""); ; sql.Append("@dcAspKanzEMail"); isFirst = true;
        }
        if (poco.GetIsValidFast("dbTeilnahmeAOC"))
        {
          sql.Append(isFirst ? ", " : ""); ; sql.Append("@dbTeilnahmeAOC"); isFirst = true;
        }
        if (poco.GetIsValidFast("dlAOCVersandZahlungstr"))
        {
          sql.Append(isFirst ? ", " : ""); ; sql.Append("@dlAOCVersandZahlungstr"); isFirst = true;
        }
        if (poco.GetIsValidFast("dlAOCAbrufKtoAuszug"))
        {
          sql.Append(isFirst ? ", " : ""); ; sql.Append("@dlAOCAbrufKtoAuszug"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcImportInfo"))
        {
          sql.Append(isFirst ? ", " : ""); ; sql.Append("@dcImportInfo"); isFirst = true;
        }
        if (poco.GetIsValidFast("dcKundenNrbeiBank"))
        {
          sql.Append(isFirst ? ", " : ""); ; sql.Append("@dcKundenNrbeiBank"); isFirst = true;
        }
        // Closes VALUES and ends the INSERT statement with a semicolon before the result query.
        sql.Append("); ");
        // This SELECT is outside the IF, so it runs every time. It returns the updated or inserted
        // row, or an empty result when the version test rejected the update.
        sql.Append("SELECT * FROM @tmpTab;");
      }
      // Each parameter is created under the same GetIsValidFast guard as the SQL that refers to
      // it, so no parameter is sent that the text does not use. The only references made without a
      // guard are @BKZ_Id and @RowVersion in the fallback WHERE and IF clauses, so those two must
      // be valid there.
      List<DbParameter> parameters = new List<DbParameter>();
      if (poco.GetIsValidFast("BKZ_Id"))
      {
        // No value is passed to CreateParameter here; each call gives a name, a DbType and three
        // numbers that follow the column type. The numbers are 4 and 10 for int, 8 and 53 for
        // float, 8 and 19 for bigint, and 2 and 5 for smallint. Whatever fills in the values has
        // to use these exact names.
        parameters.Add(connection.CreateParameter("@BKZ_Id", System.Data.DbType.Int32, 4, 10, 0));
      }
      if (poco.GetIsValidFast("BKZ_Bk_Id"))
      {
        parameters.Add(connection.CreateParameter("@BKZ_Bk_Id", System.Data.DbType.Int32, 4, 10, 0));
      }
      if (poco.GetIsValidFast("BKZ_ScheckNr"))
      {
        parameters.Add(connection.CreateParameter("@BKZ_ScheckNr", System.Data.DbType.Int32, 4, 10, 0));
      }
      if (poco.GetIsValidFast("BKZ_UeberwNr"))
      {
        parameters.Add(connection.CreateParameter("@BKZ_UeberwNr", System.Data.DbType.Int32, 4, 10, 0));
      }
      if (poco.GetIsValidFast("BKZ_LastschNr"))
      {
        parameters.Add(connection.CreateParameter("@BKZ_LastschNr", System.Data.DbType.Int32, 4, 10, 0));
      }
      if (poco.GetIsValidFast("BKZ_FibuKonto"))
      {
        // float columns use DbType.Double with 8 and 53, matching the eight-byte, 53-bit float
        // declared in @tmpTab.
        parameters.Add(connection.CreateParameter("@BKZ_FibuKonto", System.Data.DbType.Double, 8, 53, 0));
      }
      if (poco.GetIsValidFast("BKZ_Kreditlimit"))
      {
        parameters.Add(connection.CreateParameter("@BKZ_Kreditlimit", System.Data.DbType.Double, 8, 53, 0));
      }
      if (poco.GetIsValidFast("BKZ_Waehrung"))
      {
        parameters.Add(connection.CreateParameter("@BKZ_Waehrung", System.Data.DbType.Int32, 4, 10, 0));
      }
      if (poco.GetIsValidFast("BKZ_AvisNr"))
      {
        parameters.Add(connection.CreateParameter("@BKZ_AvisNr", System.Data.DbType.Int32, 4, 10, 0));
      }
      if (poco.GetIsValidFast("BKZ_LtzScheckNr"))
      {
        parameters.Add(connection.CreateParameter("@BKZ_LtzScheckNr", System.Data.DbType.Double, 8, 53, 0));
      }
      if (poco.GetIsValidFast("BKZ_VrchKtoShck"))
      {
        parameters.Add(connection.CreateParameter("@BKZ_VrchKtoShck", System.Data.DbType.Double, 8, 53, 0));
      }
      if (poco.GetIsValidFast("BKZ_VrchKtoUebw"))
      {
        parameters.Add(connection.CreateParameter("@BKZ_VrchKtoUebw", System.Data.DbType.Double, 8, 53, 0));
      }
      if (poco.GetIsValidFast("BKZ_VrchKtoLsts"))
      {
        parameters.Add(connection.CreateParameter("@BKZ_VrchKtoLsts", System.Data.DbType.Double, 8, 53, 0));
      }
      if (poco.GetIsValidFast("BKZ_VrchKtoDTA"))
      {
        parameters.Add(connection.CreateParameter("@BKZ_VrchKtoDTA", System.Data.DbType.Double, 8, 53, 0));
      }
      if (poco.GetIsValidFast("BKZ_Dispozinssatz"))
      {
        parameters.Add(connection.CreateParameter("@BKZ_Dispozinssatz", System.Data.DbType.Double, 8, 53, 0));
      }
      if (poco.GetIsValidFast("BKZ_VrchKtoDFUE"))
      {
        parameters.Add(connection.CreateParameter("@BKZ_VrchKtoDFUE", System.Data.DbType.Double, 8, 53, 0));
      }
      if (poco.GetIsValidFast("BKZ_Textschluessel"))
      {
        parameters.Add(connection.CreateParameter("@BKZ_Textschluessel", System.Data.DbType.Int32, 4, 10, 0));
      }
      if (poco.GetIsValidFast("dfBKZ_VrchKtoDTAZV"))
      {
        parameters.Add(connection.CreateParameter("@dfBKZ_VrchKtoDTAZV", System.Data.DbType.Double, 8, 53, 0));
      }
      if (poco.GetIsValidFast("flDevisenWaehr"))
      {
        parameters.Add(connection.CreateParameter("@flDevisenWaehr", System.Data.DbType.Int32, 4, 10, 0));
      }
      if (poco.GetIsValidFast("VrchKtoDTALsts"))
      {
        // bigint columns use DbType.Int64 with 8 and 19, the byte size and digit count of a
        // bigint.
        parameters.Add(connection.CreateParameter("@VrchKtoDTALsts", System.Data.DbType.Int64, 8, 19, 0));
      }
      if (poco.GetIsValidFast("VrchKtoSEPALsts"))
      {
        parameters.Add(connection.CreateParameter("@VrchKtoSEPALsts", System.Data.DbType.Int64, 8, 19, 0));
      }
      if (poco.GetIsValidFast("VrchKtoSEPAUebw"))
      {
        parameters.Add(connection.CreateParameter("@VrchKtoSEPAUebw", System.Data.DbType.Int64, 8, 19, 0));
      }
      if (poco.GetIsValidFast("CutOffZeit"))
      {
        // datetime uses 8, 23 and 3: eight bytes of storage, 23 digits in total and 3
        // fractional-second digits.
        parameters.Add(connection.CreateParameter("@CutOffZeit", System.Data.DbType.DateTime, 8, 23, 3));
      }
      if (poco.GetIsValidFast("VorlfristBasisEinmalig"))
      {
        parameters.Add(connection.CreateParameter("@VorlfristBasisEinmalig", System.Data.DbType.Int32, 4, 10, 0));
      }
      if (poco.GetIsValidFast("VorlfristBasisWiederkehrend"))
      {
        parameters.Add(connection.CreateParameter("@VorlfristBasisWiederkehrend", System.Data.DbType.Int32, 4, 10, 0));
      }
      if (poco.GetIsValidFast("VorlfristFirmenEinmalig"))
      {
        parameters.Add(connection.CreateParameter("@VorlfristFirmenEinmalig", System.Data.DbType.Int32, 4, 10, 0));
      }
      if (poco.GetIsValidFast("VorlfristFirmenWiederkehrend"))
      {
        parameters.Add(connection.CreateParameter("@VorlfristFirmenWiederkehrend", System.Data.DbType.Int32, 4, 10, 0));
      }
      if (poco.GetIsValidFast("RowVersion"))
      {
        // RowVersion goes out as DbType.Binary of size 8, matching binary(8) in @tmpTab. Both
        // branches compare the stored version against this value byte by byte.
        parameters.Add(connection.CreateParameter("@RowVersion", System.Data.DbType.Binary, 8, 0, 0));
      }
      if (poco.GetIsValidFast("dbTeilnahmeBelegloserDA"))
      {
        // smallint columns use DbType.Int16 with 2 and 5, the byte size and digit count of a
        // smallint.
        parameters.Add(connection.CreateParameter("@dbTeilnahmeBelegloserDA", System.Data.DbType.Int16, 2, 5, 0));
      }
      if (poco.GetIsValidFast("dlUebermZahlungstr"))
      {
        parameters.Add(connection.CreateParameter("@dlUebermZahlungstr", System.Data.DbType.Int32, 4, 10, 0));
      }
      if (poco.GetIsValidFast("dlAbrufKtoAuszug"))
      {
        parameters.Add(connection.CreateParameter("@dlAbrufKtoAuszug", System.Data.DbType.Int32, 4, 10, 0));
      }
      if (poco.GetIsValidFast("dcFaxBegleitzettel"))
      {
        // String parameters take the declared varchar length as their size: 50 here, as for
        // dcFaxBegleitzettel in @tmpTab. The other text columns follow the same rule with 255, 512
        // or 20.
        parameters.Add(connection.CreateParameter("@dcFaxBegleitzettel", System.Data.DbType.String, 50, 0, 0));
      }
      if (poco.GetIsValidFast("dcAspManName"))
      {
        parameters.Add(connection.CreateParameter("@dcAspManName", System.Data.DbType.String, 255, 0, 0));
      }
      if (poco.GetIsValidFast("dcAspManTel"))
      {
        parameters.Add(connection.CreateParameter("@dcAspManTel", System.Data.DbType.String, 50, 0, 0));
      }
      if (poco.GetIsValidFast("dcAspManEMail"))
      {
        parameters.Add(connection.CreateParameter("@dcAspManEMail", System.Data.DbType.String, 50, 0, 0));
      }
      if (poco.GetIsValidFast("dcAspKanzName"))
      {
        parameters.Add(connection.CreateParameter("@dcAspKanzName", System.Data.DbType.String, 255, 0, 0));
      }
      if (poco.GetIsValidFast("dcAspKanzTel"))
      {
        parameters.Add(connection.CreateParameter("@dcAspKanzTel", System.Data.DbType.String, 50, 0, 0));
      }
      if (poco.GetIsValidFast("dcAspKanzEMail"))
      {
        parameters.Add(connection.CreateParameter("@dcAspKanzEMail", System.Data.DbType.String, 50, 0, 0));
      }
      if (poco.GetIsValidFast("dbTeilnahmeAOC"))
      {
        parameters.Add(connection.CreateParameter("@dbTeilnahmeAOC", System.Data.DbType.Int16, 2, 5, 0));
      }
      if (poco.GetIsValidFast("dlAOCVersandZahlungstr"))
      {
        parameters.Add(connection.CreateParameter("@dlAOCVersandZahlungstr", System.Data.DbType.Int32, 4, 10, 0));
      }
      if (poco.GetIsValidFast("dlAOCAbrufKtoAuszug"))
      {
        parameters.Add(connection.CreateParameter("@dlAOCAbrufKtoAuszug", System.Data.DbType.Int32, 4, 10, 0));
      }
      if (poco.GetIsValidFast("dcImportInfo"))
      {
        // dcImportInfo is the widest text column at 512, and dcKundenNrbeiBank below is the
        // narrowest at 20. Both sizes must follow any change to the column widths.
        parameters.Add(connection.CreateParameter("@dcImportInfo", System.Data.DbType.String, 512, 0, 0));
      }
      if (poco.GetIsValidFast("dcKundenNrbeiBank"))
      {
        parameters.Add(connection.CreateParameter("@dcKundenNrbeiBank", System.Data.DbType.String, 20, 0, 0));
      }
      // The whole batch, with the DECLARE, the write statements and the final SELECT, goes out as
      // one CommandType.Text command, so @tmpTab exists only for that one execution. The SQL
      // refers to parameters by their @name, so the order of the array does not affect binding.
      return connection.CreateCommand(sql.ToString(), (CommandType.Text), parameters.ToArray());
    }
    #endregion


  }


}
