/*
 * Copies a company's year-bound settings from one business year into the next and starts
 * database-side maintenance, all through the caller's IDatabaseConnection. Two methods call stored
 * procedures that take the company id (and, for the document check, a year). The two carry-forward
 * methods send inline INSERT ... SELECT statements that read source-year rows and write adjusted
 * copies for the target year. Both leave out rows the target year already holds, so repeating a
 * carry-forward for the same pair of years inserts nothing new. The class keeps no state, so the
 * caller decides the order of calls.
 */
using System.Data;
using System.Data.Common;

using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;

namespace Daltetec.Pelriro.Server.Modules.Allgemein.YearForward
{
    /// <summary>
    /// There are no fields, and each method sends at most one command over the connection it is
    /// given; it does nothing else with that connection.
    /// </summary>
    public class YearForwardDataLayer
    {
        #region IDataLayerTask

        /// <summary>
        /// The whole sort-index update happens inside the stored procedure. The value returned by
        /// ExecuteNonQuery is discarded, so callers get no row count or status back.
        /// </summary>
        public void RefreshStructureSortIndex(IDatabaseConnection connection, int companyId)
        {
            #region IDatabaseCommand

            // The procedure gets the company under the name @idCompany, not the @companyId used by
            // the inline SQL below; this name has to match the procedure's own parameter.
            DbParameter[] parameters = new DbParameter[] { 
                connection.CreateParameter("@idCompany", () => companyId)
                };
            connection.ExecuteNonQuery( "SYS_pUpdateDocumentStructureSortIndex", CommandType.StoredProcedure, parameters);
            #endregion IDatabaseCommand
        }

        /// <summary>
        /// kopiert die nicht existierenden Zuordnungen vom Jahr sourceZtId ins Jahr targetZtId
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="companyId"></param>
        /// <param name="sourceZtId"></param>
        /// <param name="targetZtId"></param>
        /// <param name="currentUserId"></param>
        public void VortragKontenzuordnung(IDatabaseConnection connection, int companyId, int sourceZtId, int targetZtId, int currentUserId)
        {
            #region IDatabaseCommand

            // Cross-joins the assignment table with the source and target rows of Zeitraum. It
            // keeps only this company's assignments (a NULL Parent counts as 0) that have a
            // nonzero KzVortrag and whose parent period equals the source period exactly. Each
            // copy takes the target period as its parent period. Both subsidiary dates move by the
            // number of year boundaries between the source and target period starts (for Von) and
            // ends (for Bis). If the target starts one calendar year later, DATEDIFF gives 1 and
            // each subsidiary date moves one year ahead. If either Zeitraum id matches no row, the
            // join is empty and nothing is inserted.
            const string sqlTable =
                "INSERT INTO dbo.tKontenzuordnung " +
            "                (Parent, ParentWJTyp, ParentZeitraumVon, ParentZeitraumBis, ParentKrKz, ParentSachKtoVon, ParentSachKtoBis, " +
            "\t                ParentDebitorVon, ParentDebitorBis, ParentKreditorVon, ParentKreditorBis, ParentBasis, ParentKonten, Subsidiary, " +
            "\t                SubsidiaryWJTyp, SubsidiaryZeitraumVon, SubsidiaryZeitraumBis, SubsidiaryKrKz, SubsidiarySachKtoVon, SubsidiarySachKtoBis, " +
            "\t                SubsidiaryDebitorVon, SubsidiaryDebitorBis, SubsidiaryKreditorVon, SubsidiaryKreditorBis, SubsidiaryBasis, SubsidiaryKonten, " +
            "\t                KzVortrag, CreatedMitarbeiter, CreatedDate, UpdatedMitarbeiter, UpdatedDate " +
            "                ) " +
            " SELECT dbo.tKontenzuordnung.Parent, dbo.tKontenzuordnung.ParentWJTyp, tZeitraumParentNew.Zt_Von, tZeitraumParentNew.Zt_Bis, " +
            "\t                dbo.tKontenzuordnung.ParentKrKz, dbo.tKontenzuordnung.ParentSachKtoVon, dbo.tKontenzuordnung.ParentSachKtoBis, " +

            "\t                dbo.tKontenzuordnung.ParentDebitorVon, dbo.tKontenzuordnung.ParentDebitorBis, dbo.tKontenzuordnung.ParentKreditorVon, " +
            "\t                dbo.tKontenzuordnung.ParentKreditorBis, dbo.tKontenzuordnung.ParentBasis, dbo.tKontenzuordnung.ParentKonten, " +
            "\t                dbo.tKontenzuordnung.Subsidiary, dbo.tKontenzuordnung.SubsidiaryWJTyp, " +

            "\t                DATEADD(YEAR, DATEDIFF(YEAR,tZeitraumParentOld.Zt_Von, tZeitraumParentNew.Zt_Von), " +
            "\t                dbo.tKontenzuordnung.SubsidiaryZeitraumVon), " +

            "\t                DATEADD(YEAR, DATEDIFF(YEAR,tZeitraumParentOld.Zt_Bis, tZeitraumParentNew.Zt_Bis), " +
            "\t                dbo.tKontenzuordnung.SubsidiaryZeitraumBis), " +

            "\t                dbo.tKontenzuordnung.SubsidiaryKrKz, dbo.tKontenzuordnung.SubsidiarySachKtoVon, " +
            "\t                dbo.tKontenzuordnung.SubsidiarySachKtoBis, dbo.tKontenzuordnung.SubsidiaryDebitorVon, " +
            "\t                dbo.tKontenzuordnung.SubsidiaryDebitorBis, dbo.tKontenzuordnung.SubsidiaryKreditorVon, " +
            "\t                dbo.tKontenzuordnung.SubsidiaryKreditorBis, dbo.tKontenzuordnung.SubsidiaryBasis, " +
            "\t                dbo.tKontenzuordnung.SubsidiaryKonten, dbo.tKontenzuordnung.KzVortrag, @currentUserId, " +
            "\t                GETDATE(), @currentUserId, GETDATE() " +
            "FROM dbo.tKontenzuordnung CROSS JOIN dbo.Zeitraum AS tZeitraumParentOld CROSS JOIN dbo.Zeitraum AS tZeitraumParentNew " +
            "\n WHERE  (ISNULL(dbo.tKontenzuordnung.Parent, 0) = @companyId) AND (ISNULL(dbo.tKontenzuordnung.KzVortrag, 0) <> 0) " +
            "AND (ISNULL(tZeitraumParentOld.Zt_Id, 0) = @sourceZtId) AND (ISNULL(tZeitraumParentNew.Zt_Id, 0) = @targetZtId) " +
            "AND (dbo.tKontenzuordnung.ParentZeitraumVon = tZeitraumParentOld.Zt_Von) " +
            "AND (dbo.tKontenzuordnung.ParentZeitraumBis = tZeitraumParentOld.Zt_Bis) " +
            "\n AND NOT EXISTS( SELECT tKontenzuordnung.idKontenzuordnung " +
            "\t\t\t\t                FROM   dbo.tKontenzuordnung AS tKontenzuordnung " +
            "\t\t\t\t                WHERE  (ISNULL(tKontenzuordnung.Parent, 0) = ISNULL(dbo.tKontenzuordnung.Parent, 0)) " +
            "\t\t\t\t                AND (tKontenzuordnung.ParentZeitraumVon = tZeitraumParentNew.Zt_Von) " +
            "\t\t\t\t                AND (tKontenzuordnung.ParentZeitraumBis = tZeitraumParentNew.Zt_Bis) " +
            "\t\t\t\t                AND (ISNULL(tKontenzuordnung.Subsidiary, 0) = ISNULL(dbo.tKontenzuordnung.Subsidiary, 0)) " +
            "\t\t\t\t                AND (tKontenzuordnung.SubsidiaryZeitraumVon = DATEADD(YEAR, DATEDIFF(YEAR, tZeitraumParentOld.Zt_Von, tZeitraumParentNew.Zt_Von), " +
            "\t\t\t\t                dbo.tKontenzuordnung.SubsidiaryZeitraumVon)) " +
            "\t\t\t\t                AND (tKontenzuordnung.SubsidiaryZeitraumBis = DATEADD(YEAR, DATEDIFF(YEAR, tZeitraumParentOld.Zt_Bis, tZeitraumParentNew.Zt_Bis), " +
            "\t\t\t\t                dbo.tKontenzuordnung.SubsidiaryZeitraumBis)) ) " +
            "\t\t\t\t                ORDER BY dbo.tKontenzuordnung.ParentZeitraumBis";

                // Both audit pairs of every new row get @currentUserId and GETDATE(). The copies
                // therefore record the user running the carry-forward, not the author of the
                // source row.
                var parameters = new[] { 
                    connection.CreateParameter("@currentUserId", () => currentUserId), 
                    connection.CreateParameter("@sourceZtId", () => sourceZtId),
                    connection.CreateParameter("@targetZtId", () => targetZtId),
                    connection.CreateParameter("@companyId", () => companyId   )
                };

                // A source row counts as already carried over when the target period holds a row
                // with the same Parent and Subsidiary (NULLs read as 0) and the same shifted
                // subsidiary dates. Differences in account ranges or other columns do not produce
                // a second copy.
                connection.ExecuteNonQuery(sqlTable, CommandType.Text, parameters);

            #endregion IDatabaseCommand
        }

        /// <summary>
        /// kopiert die nicht vorhandenen Verweise vom Jahr sourceWJID ins Jahr targetWJID
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="companyId"></param>
        /// <param name="sourceWJID"></param>
        /// <param name="targetWJID"></param>
        /// <param name="currentUserId"></param>
        public void VortragKERVerweise(IDatabaseConnection connection, int companyId, int sourceWJID, int targetWJID, int currentUserId)
        {
            // A zero id on either side ends the method before any SQL is sent, so the caller gets
            // neither an error nor new rows.
            if (sourceWJID == 0 || targetWJID == 0)
                return;

            #region IDatabaseCommand

            // Like the account assignment copy, rows already present in the target year are
            // skipped, so running it twice adds nothing.
            const string sqlTable =
                "INSERT INTO [dbo].[RE_KER_Verweise]" +
                    "            ([WJ_Id],    [KtoNrFiBu],[MarkeFiBu],[StandortFibu],[KstFiBu],[AbsatzkanalFiBu],[ProduktFiBu],[AntriebsartFiBu],[KtoNrKer],[MarkeKer],[StandortKer],[KstKer],[AbsatzkanalKer],[ProduktKer],[AntriebsartKer],[VZDrehen])" +
                    "      SELECT @targetWJID,[KtoNrFiBu],[MarkeFiBu],[StandortFibu],[KstFiBu],[AbsatzkanalFiBu],[ProduktFiBu],[AntriebsartFiBu],[KtoNrKer],[MarkeKer],[StandortKer],[KstKer],[AbsatzkanalKer],[ProduktKer],[AntriebsartKer],[VZDrehen]" +
                    "      FROM   [dbo].[RE_KER_Verweise]" + 
                    "      WHERE  [WJ_Id] = @sourceWJID " +
                    "      EXCEPT" +
                    "      SELECT [WJ_Id],    [KtoNrFiBu],[MarkeFiBu],[StandortFibu],[KstFiBu],[AbsatzkanalFiBu],[ProduktFiBu],[AntriebsartFiBu],[KtoNrKer],[MarkeKer],[StandortKer],[KstKer],[AbsatzkanalKer],[ProduktKer],[AntriebsartKer],[VZDrehen]" +
                    "      FROM   [dbo].[RE_KER_Verweise]" +
                    "      WHERE  [WJ_Id] = @targetWJID ";

            // On the left side of EXCEPT, WJ_Id is replaced by @targetWJID, so a row counts as
            // present only when every listed column matches an existing target-year row. EXCEPT
            // treats NULLs as equal and returns distinct rows, so duplicate source rows produce a
            // single copy.
            var parameters = new[] { 
                connection.CreateParameter("@sourceWJID", () => sourceWJID),
                    connection.CreateParameter("@targetWJID", () => targetWJID)
                };

            connection.ExecuteNonQuery(sqlTable, CommandType.Text, parameters);

            #endregion IDatabaseCommand
        }

        /// <summary>
        /// setzt Dokumente mit QA-Typ ohne Stufe und doppelten Inhalten inaktiv
        /// </summary>
        /// <param name="connection">connection</param>
        /// <param name="companyId">companyId</param>
        /// <param name="targetYear">targetYear</param>
        public void CheckSingleInstanceDokumente(IDatabaseConnection connection, int companyId, int targetYear)
        {
            #region IDatabaseCommand

            // The procedure is keyed by company and targetYear under the names @idCompany and
            // @Jahr, and these names must match its parameters.
            DbParameter[] parameters = new DbParameter[] { 
                    connection.CreateParameter("@idCompany", () => companyId),
                    connection.CreateParameter("@Jahr", () => targetYear)
                    };
            // The procedure alone decides which documents are deactivated; this method only
            // forwards the two values.
            connection.ExecuteNonQuery("SYS_pCheckSingleInstanceDokumente", CommandType.StoredProcedure, parameters);
            #endregion IDatabaseCommand
        }


        #endregion IDataLayerTask
    }
}
