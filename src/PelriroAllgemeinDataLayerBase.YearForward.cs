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
            return GetAllWhere(connection, "Aktenstruktur", "[ReleaseId] = @ReleaseId AND [Zt_Id] = @Zt_Id AND [ReleaseType] = @ReleaseType", CreateNewAktenstrukturPoco,
                connection.CreateParameter("@ReleaseId", () => releaseId), connection.CreateParameter("@Zt_Id", () => zt_Id), connection.CreateParameter("@ReleaseType", () => releaseType));
        }

        public IEnumerable<PersonKommunikationPoco> GetAllPersonKommunikationByPsIdAndZtId(IDatabaseConnection connection, int psId, int ztId)
        {
            return GetAllWhere(connection, "Person_Kommunikation", PsIdAndZtId, CreateNewPerson_KommunikationPoco, PsIdAndZtIdParameters(connection, psId, ztId));
        }

        public IEnumerable<PersonFinanzamtPoco> GetAllPersonFinanzamtByPsIdAndZtId(IDatabaseConnection connection, int psId, int ztId)
        {
            return GetAllWhere(connection, "Person_Finanzamt", PsIdAndZtId, ReadPoco<PersonFinanzamtPoco>, PsIdAndZtIdParameters(connection, psId, ztId));
        }

        public PersonFinanzamtPoco InsertOrUpdatePersonFinanzamt(IDatabaseConnection connection, PersonFinanzamtPoco poco)
        {
            return InsertOrUpdateRow(connection, "Person_Finanzamt", poco, ReadPoco<PersonFinanzamtPoco>, null, "Ps_Id", "Zt_Id", "flFinanzamt");
        }

        public IEnumerable<PersonGemeindePoco> GetAllPersonGemeindeByPsIdAndZtId(IDatabaseConnection connection, int psId, int ztId)
        {
            return GetAllWhere(connection, "Person_Gemeinde", PsIdAndZtId, ReadPoco<PersonGemeindePoco>, PsIdAndZtIdParameters(connection, psId, ztId));
        }

        public int? GetLookupIdPersonGemeinde(bool startTransaction)
        {
            using (var connection = DatabaseConnectionsManager.CreateConnection())
                return GetLookupId(connection, "Person_Gemeinde", startTransaction);
        }

        public PersonGemeindePoco InsertOrUpdatePersonGemeinde(IDatabaseConnection connection, PersonGemeindePoco poco)
        {
            return InsertOrUpdateRow(connection, "Person_Gemeinde", poco, ReadPoco<PersonGemeindePoco>, null, "PG_Id");
        }

        public IEnumerable<ZerlegungPoco> GetAllZerlegungByPG_Id(IDatabaseConnection connection, int pG_Id)
        {
            return GetAllWhere(connection, "Zerlegung", "[PG_Id] = @PG_Id", ReadPoco<ZerlegungPoco>, connection.CreateParameter("@PG_Id", () => pG_Id));
        }

        public int? GetLookupIdZerlegung(bool startTransaction)
        {
            using (var connection = DatabaseConnectionsManager.CreateConnection())
                return GetLookupId(connection, "Zerlegung", startTransaction);
        }

        public ZerlegungPoco InsertOrUpdateZerlegung(IDatabaseConnection connection, ZerlegungPoco poco)
        {
            return InsertOrUpdateRow(connection, "Zerlegung", poco, ReadPoco<ZerlegungPoco>, null, "ZL_Id");
        }

        public IEnumerable<BankkontoMandatPoco> GetAllBankkontoMandatByBk_Id(IDatabaseConnection connection, int bk_Id)
        {
            return GetAllWhere(connection, "REt_BankkontoMandat", "[Bk_Id] = @Bk_Id", CreateNewREt_BankkontoMandatPoco, connection.CreateParameter("@Bk_Id", () => bk_Id));
        }

        public int? GetLookupIdSTMBKtoZusatz(IDatabaseConnection connection, bool startTransaction)
        {
            return GetLookupId(connection, "STM_BKtoZusatz", startTransaction);
        }

        public STMBKtoZusatzPoco InsertOrUpdateSTMBKtoZusatz(IDatabaseConnection connection, STMBKtoZusatzPoco poco)
        {
            return InsertOrUpdateRow(connection, "STM_BKtoZusatz", poco, CreateNewSTM_BKtoZusatzPoco, null, "BKZ_Id");
        }

        public PersonBankkontoPoco InsertOrUpdatePersonBankkonto(IDatabaseConnection connection, PersonBankkontoPoco poco)
        {
            return InsertOrUpdateRow(connection, "Person_Bankkonto", poco, CreateNewPerson_BankkontoPoco, null, "Bk_Id", "Ps_Id", "Zt_Id");
        }

        public IEnumerable<FiBuWirtschaftsjahrPoco> GetAllFiBuWirtschaftsjahrByWj_Id(IDatabaseConnection connection, int wj_Id)
        {
            return GetAllWhere(connection, "FiBuWirtschaftsjahr", "[WJ_Id] = @WJ_Id", ReadPoco<FiBuWirtschaftsjahrPoco>, connection.CreateParameter("@WJ_Id", () => wj_Id));
        }

        /// <summary>A BWJId of 0 inserts a new row, whose id the database gives.</summary>
        public FiBuWirtschaftsjahrPoco InsertOrUpdateFiBuWirtschaftsjahr(IDatabaseConnection connection, FiBuWirtschaftsjahrPoco poco)
        {
            return InsertOrUpdateRow(connection, "FiBuWirtschaftsjahr", poco, ReadPoco<FiBuWirtschaftsjahrPoco>, "BWJId", "BWJId");
        }

        private const string PsIdAndZtId = "[Ps_Id] = @Ps_Id AND [Zt_Id] = @Zt_Id";

        private static DbParameter[] PsIdAndZtIdParameters(IDatabaseConnection connection, int psId, int ztId)
        {
            return new[] { connection.CreateParameter("@Ps_Id", () => psId), connection.CreateParameter("@Zt_Id", () => ztId) };
        }

        private IEnumerable<T> GetAllWhere<T>(IDatabaseConnection connection, string table, string condition, Func<DbDataReader, T> create, params DbParameter[] parameters)
        {
            return ExceptionManager.Process(() =>
            {
                using (var dbDataReader = connection.ExecuteReader(String.Format("SELECT * FROM [dbo].[{0}] WHERE {1}", table, condition), CommandType.Text, CommandBehavior.Default, parameters))
                    return GetAll(dbDataReader, _ => true, create).ToList();
            }, Enumerable.Empty<T>());
        }

        /// <summary>
        /// Merges the valid properties of the Poco (the row version aside) into the row of the same key
        /// and returns the row as written; an identity column is left to the database on insert.
        /// </summary>
        private static T InsertOrUpdateRow<T>(IDatabaseConnection connection, string table, T poco, Func<DbDataReader, T> create, string identity, params string[] keys) where T : PocoBase
        {
            var columns = poco.ValidProperties.Where(c => c != "RowVersion").ToList();
            var update = columns.Except(keys).Select(c => String.Format("[{0}] = [source].[{0}]", c)).ToList();
            var insert = columns.Where(c => c != identity).ToList();
            var sql = String.Format("MERGE [dbo].[{0}] USING (SELECT {1}) [source] ON {2}{3} WHEN NOT MATCHED THEN INSERT ({4}) VALUES ({5}) OUTPUT Inserted.*;",
                table,
                String.Join(", ", columns.Select(c => String.Format("@{0} AS [{0}]", c))),
                String.Join(" AND ", keys.Select(k => String.Format("[dbo].[{0}].[{1}] = [source].[{1}]", table, k))),
                update.Count == 0 ? "" : " WHEN MATCHED THEN UPDATE SET " + String.Join(", ", update),
                String.Join(", ", insert.Select(c => "[" + c + "]")),
                String.Join(", ", insert.Select(c => "[source].[" + c + "]")));
            var parameters = columns.Select(c => connection.CreateParameter("@" + c, () => typeof(T).GetProperty(c).GetValue(poco))).ToArray();
            using (var dbDataReader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default, parameters))
                return GetAll(dbDataReader, _ => true, create).FirstOrDefault();
        }

        /// <summary>A Poco of the row's columns that it has properties for.</summary>
        private static T ReadPoco<T>(DbDataReader dbDataReader) where T : PocoBase, new()
        {
            var poco = new T();
            for (int i = 0; i < dbDataReader.FieldCount; i++)
            {
                var property = typeof(T).GetProperty(dbDataReader.GetName(i));
                if (property == null) continue;
                var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                property.SetValue(poco, dbDataReader.IsDBNull(i) ? null : Convert.ChangeType(dbDataReader.GetValue(i), type));
            }
            return poco;
        }
    }
}
