/*
 * Each method is a thin wrapper over shared helpers. Reads pass a column list, a table name and
 * then alternating column names and values to Rows. Writes wrap a single poco with AsEnumerable,
 * hand it to Merge or a prepared helper, and return the first row that comes back, or null when
 * none does. Lookup ids come from GetLookupId, either on a connection the method opens and
 * disposes itself or on the caller's. Some tables use named table and column constants; others use
 * a literal table name with "*" as the column list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Shared.Core.BusinessEntities;
using Daltetec.Pelriro.Shared.Core.Allgemein;

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    /// <summary>The reads, writes and ids of the year forward that the other pieces lack.</summary>
    public abstract partial class PelriroAllgemeinDataLayerBase
    {
        public IEnumerable<AktenstrukturPoco> GetAllAktenstrukturByReleaseAndTimeId(IDatabaseConnection connection, Guid? releaseId, int? zt_Id, int releaseType)
        {
            // releaseId and zt_Id are nullable and go to Rows unchanged, so Rows decides what a
            // null filter value matches; releaseType is always a concrete value.
            return Rows<AktenstrukturPoco>(connection, AktenstrukturDefaulSqlColums, AktenstrukturTableName, "ReleaseId", releaseId, "Zt_Id", zt_Id, "ReleaseType", releaseType);
        }

        public IEnumerable<PersonKommunikationPoco> GetAllPersonKommunikationByPsIdAndZtId(IDatabaseConnection connection, int psId, int ztId)
        {
            return Rows<PersonKommunikationPoco>(connection, Person_KommunikationDefaulSqlColums, Person_KommunikationTableName, "Ps_Id", psId, "Zt_Id", ztId);
        }

        public IEnumerable<PersonFinanzamtPoco> GetAllPersonFinanzamtByPsIdAndZtId(IDatabaseConnection connection, int psId, int ztId)
        {
            return Rows<PersonFinanzamtPoco>(connection, "*", "[dbo].[Person_Finanzamt]", "Ps_Id", psId, "Zt_Id", ztId);
        }

        public PersonFinanzamtPoco InsertOrUpdatePersonFinanzamt(IDatabaseConnection connection, PersonFinanzamtPoco poco)
        {
            // After the null column list, Merge gets three column names here (Ps_Id, Zt_Id and
            // flFinanzamt), while the other merges in this class pass one id column;
            // FirstOrDefault gives null if Merge returns no row.
            return Merge(connection, poco.AsEnumerable(), "[dbo].[Person_Finanzamt]", null, "Ps_Id", "Zt_Id", "flFinanzamt").FirstOrDefault();
        }

        public IEnumerable<PersonGemeindePoco> GetAllPersonGemeindeByPsIdAndZtId(IDatabaseConnection connection, int psId, int ztId)
        {
            return Rows<PersonGemeindePoco>(connection, "*", "[dbo].[Person_Gemeinde]", "Ps_Id", psId, "Zt_Id", ztId);
        }

        public int? GetLookupIdPersonGemeinde(bool startTransaction)
        {
            // The connection is opened here and disposed as soon as GetLookupId returns, so the id
            // is fetched apart from any connection the caller holds for the writes that use it.
            using (var connection = DatabaseConnectionsManager.CreateConnection())
                return GetLookupId(connection, "Person_Gemeinde", startTransaction);
        }

        public PersonGemeindePoco InsertOrUpdatePersonGemeinde(IDatabaseConnection connection, PersonGemeindePoco poco)
        {
            return Merge(connection, poco.AsEnumerable(), "[dbo].[Person_Gemeinde]", null, "PG_Id").FirstOrDefault();
        }

        public IEnumerable<ZerlegungPoco> GetAllZerlegungByPG_Id(IDatabaseConnection connection, int pG_Id)
        {
            return Rows<ZerlegungPoco>(connection, "*", "[dbo].[Zerlegung]", "PG_Id", pG_Id);
        }

        public int? GetLookupIdZerlegung(bool startTransaction)
        {
            using (var connection = DatabaseConnectionsManager.CreateConnection())
                return GetLookupId(connection, "Zerlegung", startTransaction);
        }

        public ZerlegungPoco InsertOrUpdateZerlegung(IDatabaseConnection connection, ZerlegungPoco poco)
        {
            return Merge(connection, poco.AsEnumerable(), "[dbo].[Zerlegung]", null, "ZL_Id").FirstOrDefault();
        }

        public IEnumerable<BankkontoMandatPoco> GetAllBankkontoMandatByBk_Id(IDatabaseConnection connection, int bk_Id)
        {
            return Rows<BankkontoMandatPoco>(connection, "*", "[dbo].[REt_BankkontoMandat]", "Bk_Id", bk_Id);
        }

        public int? GetLookupIdSTMBKtoZusatz(IDatabaseConnection connection)
        {
            // Uses the caller's connection and always passes false for starting a transaction,
            // unlike the Gemeinde and Zerlegung lookups, which take that choice as a parameter.
            return GetLookupId(connection, "STM_BKtoZusatz", false);
        }

        public STMBKtoZusatzPoco InsertOrUpdateSTMBKtoZusatz(IDatabaseConnection connection, STMBKtoZusatzPoco poco)
        {
            // This merge passes the table's default column constant instead of the null that the
            // Finanzamt, Gemeinde and Zerlegung merges use.
            return Merge(connection, poco.AsEnumerable(), STM_BKtoZusatzTableName, STM_BKtoZusatzDefaulSqlColums, "BKZ_Id").FirstOrDefault();
        }

        public PersonBankkontoPoco InsertOrUpdatePersonBankkonto(IDatabaseConnection connection, PersonBankkontoPoco poco)
        {
            // Goes through the prepared Bankkonto helper instead of Merge and keeps only the first
            // row it yields.
            return InsertOrUpdatePreparedPersonBankkonto(connection, poco.AsEnumerable()).FirstOrDefault();
        }

        public IEnumerable<FiBuWirtschaftsjahrPoco> GetAllFiBuWirtschaftsjahrByWj_Id(IDatabaseConnection connection, int wj_Id)
        {
            return Rows<FiBuWirtschaftsjahrPoco>(connection, FiBuWirtschaftsjahrDefaulSqlColums, FiBuWirtschaftsjahrTableName, "WJ_Id", wj_Id);
        }

        /// <summary>A BWJId of 0 inserts a new row, whose id the database gives.</summary>
        public FiBuWirtschaftsjahrPoco InsertOrUpdateFiBuWirtschaftsjahr(IDatabaseConnection connection, FiBuWirtschaftsjahrPoco poco)
        {
            return Merge(connection, poco.AsEnumerable(), FiBuWirtschaftsjahrTableName, FiBuWirtschaftsjahrDefaulSqlColums, "BWJId").FirstOrDefault();
        }
    }
}
