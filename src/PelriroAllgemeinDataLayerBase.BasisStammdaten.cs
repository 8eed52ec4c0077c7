/*
 * Reads and writes the master data tables through three shared helpers. Each public method only
 * names a Poco type, a table or join text, its default column list and its key columns. Rows
 * builds a parameterized SELECT with an optional equality filter and maps each row onto a Poco
 * through ReadRow. Merge sends one MERGE per Poco over the properties that Columns selects and the
 * Poco marks valid, and Delete runs one keyed DELETE per Poco. Methods without a connection
 * parameter open their own connection and dispose it after reading; the others run on the caller's
 * connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Reflection;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Shared.Core.BusinessEntities;
using Daltetec.Pelriro.Shared.Core.Allgemein;

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    /// <summary>The members the master data module calls that no other piece holds.</summary>
    public abstract partial class PelriroAllgemeinDataLayerBase
    {
        #region Person_v4, Person_Kommunikation, Person_Bankkonto, Bankkonto

        public int? GetLookupIdPerson(IDatabaseConnection connection, bool startTransaction)
        {
            // The table is named here as text, not through Person_v4TableName, so both must refer
            // to the same table if either one changes.
            return GetLookupId(connection, "Person_v4", startTransaction);
        }

        public PersonPoco InsertOrUpdatePerson(IDatabaseConnection connection, PersonPoco poco)
        {
            // Ps_Id is the only key, so a Poco with Ps_Id 0 is inserted without that column and
            // the table supplies the id. FirstOrDefault yields null when the row version check
            // stops the update and Merge returns no row.
            return Merge(connection, poco.AsEnumerable(), Person_v4TableName, Person_v4DefaulSqlColums, "Ps_Id").FirstOrDefault();
        }

        public void DeletePreparedPerson(IDatabaseConnection connection, IEnumerable<PersonPoco> pocos)
        {
            Delete(connection, pocos, Person_v4TableName, "Ps_Id");
        }

        public IEnumerable<PersonKommunikationPoco> GetAllPersonKommunikationByPsId(IDatabaseConnection connection, int psId)
        {
            // The key pair ("Ps_Id", psId) becomes WHERE [Ps_Id] = @Ps_Id, so every communication
            // row of that person is returned as a finished list.
            return Rows<PersonKommunikationPoco>(connection, Person_KommunikationDefaulSqlColums, Person_KommunikationTableName, "Ps_Id", psId);
        }

        public PersonKommunikationPoco InsertOrUpdatePersonKommunikation(IDatabaseConnection connection, PersonKommunikationPoco poco)
        {
            return InsertOrUpdatePreparedPersonKommunikation(connection, poco.AsEnumerable()).FirstOrDefault();
        }

        public IEnumerable<PersonKommunikationPoco> InsertOrUpdatePreparedPersonKommunikation(IDatabaseConnection connection, IEnumerable<PersonKommunikationPoco> pocos)
        {
            // With three keys, no key is ever dropped from the INSERT, even when its value is 0,
            // and all three stay out of the SET list. Each key must be marked valid on the Poco,
            // because the ON clause reads [source] columns, which exist only for valid properties.
            return Merge(connection, pocos, Person_KommunikationTableName, Person_KommunikationDefaulSqlColums, "Km_Id", "Ps_Id", "Zt_Id");
        }

        public void DeletePreparedPersonKommunikation(IDatabaseConnection connection, IEnumerable<PersonKommunikationPoco> pocos)
        {
            Delete(connection, pocos, Person_KommunikationTableName, "Km_Id", "Ps_Id", "Zt_Id");
        }

        public IEnumerable<PersonBankkontoPoco> InsertOrUpdatePreparedPersonBankkonto(IDatabaseConnection connection, IEnumerable<PersonBankkontoPoco> pocos)
        {
            return Merge(connection, pocos, Person_BankkontoTableName, Person_BankkontoDefaulSqlColums, "Zt_Id", "Ps_Id", "Bk_Id");
        }

        public void DeletePreparedPersonBankkonto(IDatabaseConnection connection, IEnumerable<PersonBankkontoPoco> pocos)
        {
            // The DELETE matches all three keys, so a Poco that differs from the stored row in any
            // one of them removes nothing.
            Delete(connection, pocos, Person_BankkontoTableName, "Zt_Id", "Ps_Id", "Bk_Id");
        }

        public int? GetLookupIdBankkonto(IDatabaseConnection connection, bool startTransaction)
        {
            return GetLookupId(connection, "Bankkonto", startTransaction);
        }

        public IEnumerable<BankkontoPoco> GetAllBankkonto(IDatabaseConnection connection, int bk_Id)
        {
            return Rows<BankkontoPoco>(connection, BankkontoDefaulSqlColums, BankkontoTableName, "Bk_Id", bk_Id);
        }

        public IEnumerable<BankkontoPoco> GetAllBankkontoByBa_Id(int ba_Id)
        {
            using (var connection = DatabaseConnectionsManager.CreateConnection())
            {
                // Rows has already turned its result into a list, so the rows are read before the
                // using block disposes the connection.
                return Rows<BankkontoPoco>(connection, BankkontoDefaulSqlColums, BankkontoTableName, "Ba_Id", ba_Id);
            }
        }

        public void DeletePreparedBankkonto(IDatabaseConnection connection, IEnumerable<BankkontoPoco> pocos)
        {
            Delete(connection, pocos, BankkontoTableName, "Bk_Id");
        }

        #endregion

        #region Lookups

        public IEnumerable<BundeslandPoco> GetAllBundesland()
        {
            using (var connection = DatabaseConnectionsManager.CreateConnection())
            {
                // Delegates to the overload below, so both share the same column list and join.
                return GetAllBundesland(connection);
            }
        }

        public IEnumerable<BundeslandPoco> GetAllBundesland(IDatabaseConnection connection)
        {
            // The join text is appended to the table name in the FROM clause. No keys are passed,
            // so there is no WHERE and every row comes back.
            return Rows<BundeslandPoco>(connection, BundeslandDefaulSqlColums, BundeslandTableName + BundeslandJoin);
        }

        public IEnumerable<AnredeschluesselPoco> GetAllAnredeschluessel()
        {
            using (var connection = DatabaseConnectionsManager.CreateConnection())
            {
                return Rows<AnredeschluesselPoco>(connection, tAnredeschluesselDefaulSqlColums, tAnredeschluesselTableName + tAnredeschluesselJoin);
            }
        }

        public IEnumerable<OrtPoco> GetAllOrt()
        {
            using (var connection = DatabaseConnectionsManager.CreateConnection())
            {
                return Rows<OrtPoco>(connection, tPostleitzahlenDefaulSqlColums, tPostleitzahlenTableName + tPostleitzahlenJoin);
            }
        }

        public IEnumerable<RechtsformPoco> GetAllRechtsform()
        {
            using (var connection = DatabaseConnectionsManager.CreateConnection())
            {
                return Rows<RechtsformPoco>(connection, tRechtsformDefaulSqlColums, tRechtsformTableName);
            }
        }

        public IEnumerable<RechtsformPoco> GetRechtsformByTemplate(RechtsformPoco template)
        {
            return ExceptionManager.Process(() =>
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    // The lambda returns tRechtsformTableName for every column, so every column is
                    // resolved against that one table.
                    var columns = DatabaseTableColumnInformationCreator.GetDatabaseTableColumnInformation(nameof(RechtsformPoco), m => tRechtsformTableName);
                    // FilterCondition builds the WHERE from the template's values, and
                    // ColumnsFromTemplate picks the select list out of the properties
                    // RechtsformPoco declares within the default list. Each row is then read by
                    // ReadRow, which ignores the template argument.
                    return ReadByTemplate(connection, template, FilterCondition(connection, template, columns, ""),
                        ColumnsFromTemplate(template, tRechtsformDefaulSqlColums, tRechtsformTableName, Columns(typeof(RechtsformPoco), tRechtsformDefaulSqlColums).Select(p => p.Name).ToArray()),
                        tRechtsformTableName, (reader, t) => ReadRow<RechtsformPoco>(reader));
                }
            }, Enumerable.Empty<RechtsformPoco>());
        }

        public IEnumerable<BankBasisPoco> GetAllBankBasis(IDatabaseConnection connection)
        {
            return Rows<BankBasisPoco>(connection, tBankBasisDefaulSqlColums, tBankBasisTableName);
        }

        #endregion

        #region tFinanzamt, tFinanzamt_Adresse

        public int? GetLookupIdFinanzamt(IDatabaseConnection connection, bool startTransaction)
        {
            return GetLookupId(connection, "tFinanzamt", startTransaction);
        }

        public IEnumerable<FinanzamtPoco> GetAllFinanzamt(IDatabaseConnection connection)
        {
            return Rows<FinanzamtPoco>(connection, tFinanzamtDefaulSqlColums, tFinanzamtTableName);
        }

        public IEnumerable<FinanzamtPoco> GetAllFinanzamt(IDatabaseConnection connection, int idFinanzamt)
        {
            // The key pair produces WHERE [IdFinanzamt] = @IdFinanzamt, so the list holds only
            // rows with that id.
            return Rows<FinanzamtPoco>(connection, tFinanzamtDefaulSqlColums, tFinanzamtTableName, "IdFinanzamt", idFinanzamt);
        }

        public Stream GetAllFinanzamtAsStream(Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            // There is no connection parameter; StreamByTemplate is given a connection callback
            // and reads every row of the table, with no filter.
            return RowsAsStream<FinanzamtPoco>(tFinanzamtDefaulSqlColums, tFinanzamtTableName, extendedDataAction, extendedDataContext);
        }

        public FinanzamtPoco InsertOrUpdateFinanzamt(IDatabaseConnection connection, FinanzamtPoco poco)
        {
            // IdFinanzamt is the single key, so a value of 0 is left out of the INSERT and the
            // table assigns the id.
            return Merge(connection, poco.AsEnumerable(), tFinanzamtTableName, tFinanzamtDefaulSqlColums, "IdFinanzamt").FirstOrDefault();
        }

        public void DeletePreparedFinanzamt(IDatabaseConnection connection, IEnumerable<FinanzamtPoco> pocos)
        {
            Delete(connection, pocos, tFinanzamtTableName, "IdFinanzamt");
        }

        public IEnumerable<FinanzamtAdressePoco> GetAllFinanzamtAdresse(IDatabaseConnection connection)
        {
            return Rows<FinanzamtAdressePoco>(connection, tFinanzamt_AdresseDefaulSqlColums, tFinanzamt_AdresseTableName);
        }

        public IEnumerable<FinanzamtAdressePoco> GetAllFinanzamtAdresse(IDatabaseConnection connection, int diAdrTyp, int fiFinanzamt)
        {
            // Two key pairs give WHERE [diAdrTyp] = @diAdrTyp AND [fiFinanzamt] = @fiFinanzamt.
            return Rows<FinanzamtAdressePoco>(connection, tFinanzamt_AdresseDefaulSqlColums, tFinanzamt_AdresseTableName, "diAdrTyp", diAdrTyp, "fiFinanzamt", fiFinanzamt);
        }

        public FinanzamtAdressePoco InsertOrUpdateFinanzamtAdresse(IDatabaseConnection connection, FinanzamtAdressePoco poco)
        {
            // With two keys, both go into the INSERT even when 0. If no non-key column is valid,
            // the SET list falls back to [diAdrTyp] = source.[diAdrTyp], which changes nothing but
            // still outputs the row.
            return Merge(connection, poco.AsEnumerable(), tFinanzamt_AdresseTableName, tFinanzamt_AdresseDefaulSqlColums, "diAdrTyp", "fiFinanzamt").FirstOrDefault();
        }

        public void DeletePreparedFinanzamtAdresse(IDatabaseConnection connection, IEnumerable<FinanzamtAdressePoco> pocos)
        {
            Delete(connection, pocos, tFinanzamt_AdresseTableName, "diAdrTyp", "fiFinanzamt");
        }

        #endregion

        #region tGemeinde, tGemeinde_Adresse

        public int? GetLookupIdGemeinde(IDatabaseConnection connection, bool startTransaction)
        {
            return GetLookupId(connection, "tGemeinde", startTransaction);
        }

        public IEnumerable<GemeindePoco> GetAllGemeinde(IDatabaseConnection connection)
        {
            return Rows<GemeindePoco>(connection, tGemeindeDefaulSqlColums, tGemeindeTableName);
        }

        public IEnumerable<GemeindePoco> GetAllGemeinde(IDatabaseConnection connection, int idGemeinde)
        {
            return Rows<GemeindePoco>(connection, tGemeindeDefaulSqlColums, tGemeindeTableName, "IdGemeinde", idGemeinde);
        }

        public Stream GetAllGemeindeAsStream(Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return RowsAsStream<GemeindePoco>(tGemeindeDefaulSqlColums, tGemeindeTableName, extendedDataAction, extendedDataContext);
        }

        public GemeindePoco InsertOrUpdateGemeinde(IDatabaseConnection connection, GemeindePoco poco)
        {
            // Follows the same single-key rule as Finanzamt: IdGemeinde 0 is left to the table on
            // insert.
            return Merge(connection, poco.AsEnumerable(), tGemeindeTableName, tGemeindeDefaulSqlColums, "IdGemeinde").FirstOrDefault();
        }

        public void DeletePreparedGemeinde(IDatabaseConnection connection, IEnumerable<GemeindePoco> pocos)
        {
            Delete(connection, pocos, tGemeindeTableName, "IdGemeinde");
        }

        public IEnumerable<GemeindeAdressePoco> GetAllGemeindeAdresse(IDatabaseConnection connection)
        {
            return Rows<GemeindeAdressePoco>(connection, tGemeinde_AdresseDefaulSqlColums, tGemeinde_AdresseTableName);
        }

        public IEnumerable<GemeindeAdressePoco> GetAllGemeindeAdresse(IDatabaseConnection connection, int diAdrTyp, int fiGemeinde)
        {
            return Rows<GemeindeAdressePoco>(connection, tGemeinde_AdresseDefaulSqlColums, tGemeinde_AdresseTableName, "diAdrTyp", diAdrTyp, "fiGemeinde", fiGemeinde);
        }

        public GemeindeAdressePoco InsertOrUpdateGemeindeAdresse(IDatabaseConnection connection, GemeindeAdressePoco poco)
        {
            // The same two-key shape as the Finanzamt address, with fiGemeinde in place of
            // fiFinanzamt.
            return Merge(connection, poco.AsEnumerable(), tGemeinde_AdresseTableName, tGemeinde_AdresseDefaulSqlColums, "diAdrTyp", "fiGemeinde").FirstOrDefault();
        }

        public void DeletePreparedGemeindeAdresse(IDatabaseConnection connection, IEnumerable<GemeindeAdressePoco> pocos)
        {
            Delete(connection, pocos, tGemeinde_AdresseTableName, "diAdrTyp", "fiGemeinde");
        }

        #endregion

        #region Statements made from the Poco's columns

        private static readonly Dictionary<Type, string> SqlTypes = new Dictionary<Type, string>
        {
            { typeof(Int32), "int" }, { typeof(Int16), "smallint" }, { typeof(Int64), "bigint" }, { typeof(Byte), "tinyint" },
            { typeof(String), "nvarchar(max)" }, { typeof(DateTime), "datetime" }, { typeof(Decimal), "decimal(18,4)" },
            { typeof(Double), "float" }, { typeof(Boolean), "bit" }, { typeof(Guid), "uniqueidentifier" }, { typeof(Byte[]), "binary(8)" },
        };

        /// <summary>The Poco's properties that are columns of the default column list (no list: all its column properties).</summary>
        private static IEnumerable<PropertyInfo> Columns(Type pocoType, string defaultColumns)
        {
            // Only properties declared on the Poco type itself count, not inherited ones. The
            // match on "].[Name]" requires the full bracketed name, so "[dbo].[T].[Id]" selects Id
            // but not a property named I.
            return pocoType.GetProperties().Where(p => p.DeclaringType == pocoType && SqlTypes.ContainsKey(Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType)
                && (defaultColumns == null || defaultColumns.Contains("].[" + p.Name + "]")));
        }

        /// <summary>A row as the Poco, each column into the property of its name.</summary>
        private static T ReadRow<T>(DbDataReader reader) where T : PocoBase, new()
        {
            var poco = new T();
            // Columns are matched to properties by their result name. A column with no property of
            // that name is skipped.
            for (var i = 0; i < reader.FieldCount; i++)
            {
                var property = typeof(T).GetProperty(reader.GetName(i));
                var value = reader.GetValue(i);
                if (property == null) continue;
                var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                // DBNull becomes null and byte arrays pass through unchanged. Other values are
                // converted to the property's underlying type, so an int column of 5 fills a
                // short? property with 5, and a value out of range throws OverflowException.
                property.SetValue(poco, value == DBNull.Value ? null : value is byte[] ? value : Convert.ChangeType(value, type));
            }
            return poco;
        }

        /// <summary>The rows of the table, with each key column equal to its value (name, value, name, value, ...).</summary>
        private IEnumerable<T> Rows<T>(IDatabaseConnection connection, string columns, string from, params object[] keys) where T : PocoBase, new()
        {
            return ExceptionManager.Process(() =>
            {
                // Keys come in name, value pairs: ("diAdrTyp", 1, "fiFinanzamt", 5) gives the
                // names diAdrTyp and fiFinanzamt. With an odd count, the last name has no value
                // and is ignored.
                var names = Enumerable.Range(0, keys.Length / 2).Select(i => (string)keys[2 * i]).ToList();
                var where = names.Count == 0 ? "" : " WHERE " + string.Join(" AND ", names.Select(n => "[" + n + "] = @" + n));
                // The value is copied into a local first, so each parameter's callback returns its
                // own pair's value and not a shared loop variable.
                var parameters = names.Select((n, i) => { var value = keys[2 * i + 1]; return connection.CreateParameter("@" + n, () => value); }).ToArray();
                using (var reader = connection.ExecuteReader("SELECT " + columns + " FROM " + from + where, CommandType.Text, CommandBehavior.Default, parameters))
                {
                    // The filter accepts every row. ToList reads them all before the reader is
                    // disposed.
                    return GetAll(reader, _ => true, ReadRow<T>).ToList();
                }
            }, new List<T>());
        }

        /// <summary>The counted read of every row as a stream: the row count, then the rows.</summary>
        private Stream RowsAsStream<T>(string columns, string from, Action<object, object> extendedDataAction, object extendedDataContext) where T : PocoBase, new()
        {
            // The null template and the connection callback returning null leave the read
            // unfiltered; (Stream)null is the second argument given to ExceptionManager.Process.
            return ExceptionManager.Process(() => StreamByTemplate<T>(null, connection => null, columns, from, (reader, template) => ReadRow<T>(reader), extendedDataAction, extendedDataContext), (Stream)null);
        }

        /// <summary>
        /// Writes each Poco's valid columns as the siblings do: a MERGE on the key columns that updates a
        /// row whose row version is not newer than the Poco's and inserts a missing one (a single key of
        /// 0 left to the table), giving the row as stored; none when the row version check stops the update.
        /// </summary>
        private static IEnumerable<T> Merge<T>(IDatabaseConnection connection, IEnumerable<T> pocos, string table, string defaultColumns, params string[] keys) where T : PocoBase, new()
        {
            // The column list is worked out once for the type; validity is then checked per Poco
            // inside the loop.
            var all = Columns(typeof(T), defaultColumns).ToList();
            var result = new List<T>();
            foreach (var poco in pocos)
            {
                var valid = all.Where(p => poco.GetIsValidFast(p.Name)).ToList();
                // RowVersion is read for the comparison but never written, so the database keeps
                // managing it.
                var written = valid.Where(p => p.Name != "RowVersion").Select(p => p.Name).ToList();
                // When every written column is a key, the SET list becomes [key] = source.[key].
                // MERGE needs at least one assignment, and the match still outputs the stored row.
                var updated = written.Where(c => !keys.Contains(c)).DefaultIfEmpty(keys[0]);
                // Only a single key whose value equals boxed int 0 is dropped. For PersonPoco with
                // Ps_Id 0, the INSERT leaves out Ps_Id, while any composite key is always
                // inserted.
                var inserted = written.Where(c => keys.Length > 1 || c != keys[0] || !Equals(typeof(T).GetProperty(c).GetValue(poco), 0)).ToList();
                // If RowVersion is valid, a matched row is updated only when its stored version is
                // not newer than the Poco's. Otherwise the WHEN MATCHED branch does nothing,
                // OUTPUT writes nothing, and this Poco adds no row to the result.
                var sql = "DECLARE @tmpTab table(" + string.Join(",", all.Select(p => "[" + p.Name + "] " + SqlTypes[Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType])) + "); " +
                    "MERGE " + table + " USING (SELECT " + string.Join(", ", valid.Select(p => "@" + p.Name + " AS [" + p.Name + "]")) + ") [source]" +
                    " ON " + string.Join(" AND ", keys.Select(k => table + ".[" + k + "] = [source].[" + k + "]")) +
                    " WHEN MATCHED" + (valid.Any(p => p.Name == "RowVersion") ? " AND " + table + ".[RowVersion] <= source.[RowVersion]" : "") +
                    " THEN UPDATE SET " + string.Join(", ", updated.Select(c => "[" + c + "] = source.[" + c + "]")) +
                    " WHEN NOT MATCHED THEN INSERT(" + string.Join(", ", inserted.Select(c => "[" + c + "]")) + ") VALUES(" + string.Join(", ", inserted.Select(c => "@" + c)) + ")" +
                    " OUTPUT " + string.Join(",", all.Select(p => "Inserted.[" + p.Name + "] AS [" + p.Name + "]")) + " INTO @tmpTab; SELECT * FROM @tmpTab; ";
                // Parameters are created only for valid properties, so they line up with the
                // [source] select list. Each one reads its value from the Poco's property.
                var parameters = valid.Select(p => connection.CreateParameter("@" + p.Name, () => p.GetValue(poco))).ToArray();
                using (var reader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default, parameters))
                {
                    // The final SELECT returns at most one row per Poco, the row as stored after
                    // the update or insert.
                    result.AddRange(GetAll(reader, _ => true, ReadRow<T>).ToList());
                }
            }
            return result;
        }

        /// <summary>Deletes each Poco's row by its key columns.</summary>
        private static void Delete<T>(IDatabaseConnection connection, IEnumerable<T> pocos, string table, params string[] keys) where T : PocoBase
        {
            // The statement is built once and reused for every Poco. Only the parameter values
            // change.
            var sql = "DELETE FROM " + table + " WHERE " + string.Join(" AND ", keys.Select(k => table + ".[" + k + "] = @" + k));
            // Null entries are skipped, and the list is taken before any DELETE runs.
            foreach (var poco in pocos.Where(p => p != null).ToList())
            {
                // Key values are read per Poco by property name, so every key must exist as a
                // property on T.
                connection.ExecuteNonQuery(sql, CommandType.Text, keys.Select(k => { var value = typeof(T).GetProperty(k).GetValue(poco); return connection.CreateParameter("@" + k, () => value); }).ToArray());
            }
        }

        #endregion
    }
}
