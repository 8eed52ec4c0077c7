/*
 * Provides the DokumentInfo write operations (insert-or-update, delete by DI_Id, lookup id) and
 * the read-side helpers that turn Person result rows into PersonPoco objects. Each DokumentInfo
 * operation comes as a pair: one overload opens its own connection from DatabaseConnectionsManager
 * and delegates to the overload that takes a caller's connection. Insert-or-update builds a fresh
 * command per poco, binds only that poco's valid fields, runs it as a reader and maps the returned
 * rows back to DokumentInfoPoco. On the Person side, the column-list builder and the
 * template-based row mapper must get the same template so the selected columns and the columns
 * read agree. IsPerson_v4 recognises a reader carrying the full Person column set in its fixed
 * order.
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
    public abstract partial class PelriroAllgemeinDataLayerBase
    {
        #region Methods for Poco DokumentInfoPoco

        /// <summary>
        /// Insert or Update DokumentInfoPoco.
        /// </summary>
        /// <param name="poco">Values to be inserted or updated.</param>
        /// <returns>Inserted or updated DokumentInfoPoco.</returns>
        public DokumentInfoPoco InsertOrUpdateDokumentInfo(DokumentInfoPoco poco)
        {
            // Opens a new connection through the list-based overload, which materialises the
            // results before the connection is disposed. FirstOrDefault returns null when the
            // statement yields no mapped row, and keeps only the first entity when it yields
            // several.
            return InsertOrUpdatePreparedDokumentInfo(poco.AsEnumerable()).FirstOrDefault();
        }

        /// <summary>
        /// Insert or Update DokumentInfoPoco.
        /// </summary>
        /// <param name="connection">The database connection.</param>
        /// <param name="poco">Values to be inserted or updated.</param>
        /// <returns>Inserted or updated DokumentInfoPoco.</returns>
        public DokumentInfoPoco InsertOrUpdateDokumentInfo(IDatabaseConnection connection, DokumentInfoPoco poco)
        {
            // Runs on the caller's connection, which must stay open while this call runs because
            // the list overload is lazy. FirstOrDefault pulls one entity and then disposes the
            // enumerator, which runs the iterator's finally block and disposes the command.
            return InsertOrUpdatePreparedDokumentInfo(connection, poco.AsEnumerable()).FirstOrDefault();
        }

        /// <summary>
        /// Insert or Update DokumentInfoPoco.
        /// </summary>
        /// <param name="pocos">Values to be inserted or updated.</param>
        /// <returns>Inserted or updated DokumentInfoPocos.</returns>
        public IEnumerable<DokumentInfoPoco> InsertOrUpdatePreparedDokumentInfo(IEnumerable<DokumentInfoPoco> pocos)
        {
            // ToList is needed here because the called overload is lazy. Returning the bare
            // iterator would let the using block dispose the connection before any command had
            // run, so the caller's later enumeration would operate on a closed connection.
            using (var connection = DatabaseConnectionsManager.CreateConnection())
                return InsertOrUpdatePreparedDokumentInfo(connection, pocos).ToList();
        }

        /// <summary>
        /// Insert or Update DokumentInfoPoco.
        /// </summary>
        /// <param name="connection">The database connection.</param>
        /// <param name="pocos">Values to be inserted or updated.</param>
        /// <returns>Inserted or updated DokumentInfoPocos.</returns>
        public IEnumerable<DokumentInfoPoco> InsertOrUpdatePreparedDokumentInfo(IDatabaseConnection connection, IEnumerable<DokumentInfoPoco> pocos)
        {
            // This is an iterator, so nothing runs until the caller enumerates it. The command is
            // built from each poco's own valid fields, so no row reuses another row's values.
            IDatabaseCommand preparedCommand = null;
            try
            {
                // Pocos are handled strictly in sequence order. An empty sequence executes nothing
                // and yields nothing, and the finally block then finds a null command and skips
                // disposal.
                foreach (var poco in pocos)
                {
                    // Every poco gets its own command, so the previous one is disposed before it
                    // is replaced. Without this, only the last command would ever be released, by
                    // the finally block.
                    if (preparedCommand != null)
                    {
                        preparedCommand.Dispose();
                    }
                    // The command is prepared before any parameter is assigned. Parameters whose
                    // property is not valid on this poco are simply left unassigned.
                    preparedCommand = CreateInsertOrUpdateCommand(connection, poco);
                    preparedCommand.Prepare();
                    // A parameter is only assigned when its property is valid on the current poco.
                    if (poco.GetIsValidFast("DI_Id")) preparedCommand["@DI_Id"] = poco.DI_Id;
                    if (poco.GetIsValidFast("Zt_Id")) preparedCommand["@Zt_Id"] = poco.Zt_Id;
                    if (poco.GetIsValidFast("Ps_Id")) preparedCommand["@Ps_Id"] = poco.Ps_Id;
                    if (poco.GetIsValidFast("DI_DocInfo")) preparedCommand["@DI_DocInfo"] = poco.DI_DocInfo;
                    if (poco.GetIsValidFast("DI_AngelegtDurch")) preparedCommand["@DI_AngelegtDurch"] = poco.DI_AngelegtDurch;
                    if (poco.GetIsValidFast("DI_AngelegtAm")) preparedCommand["@DI_AngelegtAm"] = poco.DI_AngelegtAm;
                    if (poco.GetIsValidFast("DI_BearbeitetDurch")) preparedCommand["@DI_BearbeitetDurch"] = poco.DI_BearbeitetDurch;
                    if (poco.GetIsValidFast("DI_BearbeitetAm")) preparedCommand["@DI_BearbeitetAm"] = poco.DI_BearbeitetAm;
                    if (poco.GetIsValidFast("DI_GeoeffnetDurch")) preparedCommand["@DI_GeoeffnetDurch"] = poco.DI_GeoeffnetDurch;
                    if (poco.GetIsValidFast("DI_GeoeffnetAm")) preparedCommand["@DI_GeoeffnetAm"] = poco.DI_GeoeffnetAm;
                    if (poco.GetIsValidFast("DI_GedrucktDurch")) preparedCommand["@DI_GedrucktDurch"] = poco.DI_GedrucktDurch;
                    if (poco.GetIsValidFast("DI_GedrucktAm")) preparedCommand["@DI_GedrucktAm"] = poco.DI_GedrucktAm;
                    if (poco.GetIsValidFast("DI_Status")) preparedCommand["@DI_Status"] = poco.DI_Status;
                    if (poco.GetIsValidFast("DI_PrntOptText")) preparedCommand["@DI_PrntOptText"] = poco.DI_PrntOptText;
                    if (poco.GetIsValidFast("DI_PrntOptGenText")) preparedCommand["@DI_PrntOptGenText"] = poco.DI_PrntOptGenText;
                    if (poco.GetIsValidFast("DI_PropShowOnStart")) preparedCommand["@DI_PropShowOnStart"] = poco.DI_PropShowOnStart;
                    if (poco.GetIsValidFast("DI_NichtLoeschbar")) preparedCommand["@DI_NichtLoeschbar"] = poco.DI_NichtLoeschbar;
                    if (poco.GetIsValidFast("DI_NichtVortragbar")) preparedCommand["@DI_NichtVortragbar"] = poco.DI_NichtVortragbar;
                    if (poco.GetIsValidFast("DI_AktBuchMonat")) preparedCommand["@DI_AktBuchMonat"] = poco.DI_AktBuchMonat;
                    if (poco.GetIsValidFast("dlIconNr")) preparedCommand["@dlIconNr"] = poco.dlIconNr;
                    if (poco.GetIsValidFast("dlParentDocID")) preparedCommand["@dlParentDocID"] = poco.dlParentDocID;
                    if (poco.GetIsValidFast("dcZustand")) preparedCommand["@dcZustand"] = poco.dcZustand;
                    if (poco.GetIsValidFast("DokV_ID")) preparedCommand["@DokV_ID"] = poco.DokV_ID;
                    if (poco.GetIsValidFast("flZustKanzlei")) preparedCommand["@flZustKanzlei"] = poco.flZustKanzlei;
                    if (poco.GetIsValidFast("dcDummyInfo")) preparedCommand["@dcDummyInfo"] = poco.dcDummyInfo;
                    if (poco.GetIsValidFast("dcFilePath")) preparedCommand["@dcFilePath"] = poco.dcFilePath;
                    if (poco.GetIsValidFast("dlFeatures")) preparedCommand["@dlFeatures"] = poco.dlFeatures;
                    if (poco.GetIsValidFast("timestamp")) preparedCommand["@timestamp"] = poco.timestamp;
                    if (poco.GetIsValidFast("dcDMSKey")) preparedCommand["@dcDMSKey"] = poco.dcDMSKey;
                    if (poco.GetIsValidFast("dlEncryption")) preparedCommand["@dlEncryption"] = poco.dlEncryption;

                    // Insert-or-update is executed as a reader rather than a non-query so that the
                    // row or rows the statement returns can be mapped back and handed to the
                    // caller.
                    using (var dbDataReader = connection.ExecuteReader(preparedCommand))
                    {
                        // GetAll receives IsDokumentInfo and CreateNewDokumentInfoPoco as the
                        // shape check and the factory. ToList reads every row of this result
                        // before the first yield, so the reader is fully consumed even if the
                        // caller stops after one entity, as FirstOrDefault does.
                        foreach (var entity in GetAll<DokumentInfoPoco>(dbDataReader, IsDokumentInfo, CreateNewDokumentInfoPoco).ToList())
                        {
                            // Execution suspends here with the reader and the current command
                            // still open. It resumes only on the caller's next MoveNext, so the
                            // connection has to outlive the whole enumeration.
                            yield return entity;
                        }
                    }
                }
            }
            finally
            {
                // Runs when enumeration completes, throws or is abandoned early through Dispose.
                // It releases the last command, which the loop never disposes itself.
                if (preparedCommand != null) preparedCommand.Dispose();
            }
        }

        /// <summary>
        /// Delete DokumentInfoPocos.
        /// </summary>
        /// <param name="pocos">Values to be deleted.</param>
        public void DeletePreparedDokumentInfo(IEnumerable<DokumentInfoPoco> pocos)
        {
            // The work happens inside the using block, on a connection created for this call and
            // disposed when the method returns.
            using (var connection = DatabaseConnectionsManager.CreateConnection())
                DeletePreparedDokumentInfo(connection, pocos);
        }

        /// <summary>
        /// Delete DokumentInfoPocos.
        /// </summary>
        /// <param name="connection">The database connection.</param>
        /// <param name="pocos">Values to be deleted.</param>
        public void DeletePreparedDokumentInfo(IDatabaseConnection connection, IEnumerable<DokumentInfoPoco> pocos)
        {
            // Rows are matched only on the key DI_Id. No other column of the poco takes part in
            // the delete.
            const string sqlCommand = @"DELETE FROM [dbo].[DokumentInfo]  
                           WHERE [dbo].[DokumentInfo].[DI_Id] = @DI_Id
                            ";

            var parameters = new[] {
			connection.CreateParameter("@DI_Id", DbType.Int32, 4, 10, 0)
		};

            // A single command is created and prepared once, then reused for every poco. Only the
            // @DI_Id value changes between executions.
            using (var preparedCommand = connection.CreateCommand(sqlCommand, CommandType.Text, parameters))
            {
                preparedCommand.Prepare();
                // AllExecute receives the delegate that binds and executes the delete for one poco
                // p. Nothing is returned, and no validity flag is checked before a poco's DI_Id is
                // read.
                pocos.AllExecute(p =>
                {
                    // Only DI_Id is taken from the poco. A DI_Id that matches no row, including
                    // one whose row was already removed by an earlier duplicate in the same
                    // sequence, deletes zero rows without error.
                    preparedCommand["@DI_Id"] = p.DI_Id;
                    connection.ExecuteNonQuery(preparedCommand);
                });
            }
        }

        /// <summary>
        /// Get Id in Lookup table.
        /// </summary>
        /// <param name="startTransaction">If true, a transaction will be started.</param>
        /// <returns>Lookup Id associated with table.</returns>
        public int? GetLookupIdDokumentInfo(bool startTransaction)
        {
            // Creates and disposes its own connection, and forwards startTransaction unchanged.
            using (var connection = DatabaseConnectionsManager.CreateConnection())
                return GetLookupIdDokumentInfo(connection, startTransaction);
        }

        /// <summary>
        /// Get Id in Lookup table.
        /// </summary>
        /// <param name="connection">The database connection.</param>
        /// <param name="startTransaction">If true, a transaction will be started.</param>
        /// <returns>Lookup Id associated with table.</returns>
        public int? GetLookupIdDokumentInfo(IDatabaseConnection connection, bool startTransaction)
        {
            // The lookup is keyed by the literal table name "DokumentInfo". All lookup logic,
            // including whether a transaction is started, lives in GetLookupId.
            return GetLookupId(connection, "DokumentInfo", startTransaction);
        }

        #endregion


        /// <summary>
        /// Returns an empty string here, so no join text is contributed unless a derived class
        /// overrides this property.
        /// </summary>
        protected virtual string Person_v4Join => "";

        /// <summary>
        /// The base implementation returns the given ordering unchanged. A derived class can
        /// override it to rewrite or extend the ordering.
        /// </summary>
        protected virtual string GetPerson_v4OrderBy(string orderBy)
        {
            return orderBy;
        }

        /// <summary>
        /// Reads all 29 Person columns by name, regardless of their position in the reader. Ps_Id
        /// and dbKonzernbuchh use the non-nullable getters, while the other numeric and date
        /// columns use the nullable ones. RowVersion is read as binary.
        /// </summary>
        protected PersonPoco CreateNewPerson_v4Poco(DbDataReader dbDataReader)
        {
            return new PersonPoco()
            {
                Ps_Id = dbDataReader.GetInt32("Ps_Id"),
                Mit_Id = dbDataReader.GetNullableInt32("Mit_Id"),
                Ps_GebDat = dbDataReader.GetNullableDateTime("Ps_GebDat"),
                Ps_Nr = dbDataReader.GetNullableInt32("Ps_Nr"),
                Ps_KurzName = dbDataReader.GetString("Ps_KurzName"),
                Ps_Seit = dbDataReader.GetNullableDateTime("Ps_Seit"),
                Ps_Bis = dbDataReader.GetNullableDateTime("Ps_Bis"),
                Ps_Passwort = dbDataReader.GetString("Ps_Passwort"),
                Ps_ZuHaenden = dbDataReader.GetString("Ps_ZuHaenden"),
                Ps_UstIdfk = dbDataReader.GetString("Ps_UstIdfk"),
                Ps_Lea = dbDataReader.GetNullableInt16("Ps_Lea"),
                dcKostNr = dbDataReader.GetString("dcKostNr"),
                flZustKanzlei = dbDataReader.GetNullableInt32("flZustKanzlei"),
                flFremdFibu = dbDataReader.GetNullableInt32("flFremdFibu"),
                flPsIdKundenstm = dbDataReader.GetNullableInt32("flPsIdKundenstm"),
                flZustPartner = dbDataReader.GetNullableInt32("flZustPartner"),
                dcBeraterNr = dbDataReader.GetString("dcBeraterNr"),
                dlNrFremdsystem = dbDataReader.GetNullableInt32("dlNrFremdsystem"),
                dcStempeltext = dbDataReader.GetString("dcStempeltext"),
                dcHomepage = dbDataReader.GetString("dcHomepage"),
                diGeschlecht = dbDataReader.GetNullableInt16("diGeschlecht"),
                dbKonzernbuchh = dbDataReader.GetInt16("dbKonzernbuchh"),
                flKonzernmutter = dbDataReader.GetNullableInt32("flKonzernmutter"),
                dcTIN = dbDataReader.GetString("dcTIN"),
                AutoMandatOption = dbDataReader.GetString("AutoMandatOption"),
                RowVersion = dbDataReader.GetBinary("RowVersion"),
                flPsIdLieferStm = dbDataReader.GetNullableInt32("flPsIdLieferStm"),
                dcGuidSDN = dbDataReader.GetString("dcGuidSDN"),
                ddtVerstorben = dbDataReader.GetNullableDateTime("ddtVerstorben")
            };
        }

        /// <summary>
        /// Copies only the columns whose property is valid on the template, and every other
        /// property keeps its PersonPoco default. The reader must contain at least those columns,
        /// which is what GetPerson_v4DefaulSqlColumsFromTemplate produces for the same template. A
        /// null template or null ValidProperties falls back to the full 29-column read.
        /// </summary>
        protected PersonPoco CreateNewPerson_v4PocoByTemplate(DbDataReader dbDataReader, PersonPoco template)
        {
            if (template != null && template.ValidProperties != null)
            {
                var poco = new PersonPoco();
                if (template.GetIsValidFast("Ps_Id")) poco.Ps_Id = dbDataReader.GetInt32("Ps_Id");
                if (template.GetIsValidFast("Mit_Id")) poco.Mit_Id = dbDataReader.GetNullableInt32("Mit_Id");
                if (template.GetIsValidFast("Ps_GebDat")) poco.Ps_GebDat = dbDataReader.GetNullableDateTime("Ps_GebDat");
                if (template.GetIsValidFast("Ps_Nr")) poco.Ps_Nr = dbDataReader.GetNullableInt32("Ps_Nr");
                if (template.GetIsValidFast("Ps_KurzName")) poco.Ps_KurzName = dbDataReader.GetString("Ps_KurzName");
                if (template.GetIsValidFast("Ps_Seit")) poco.Ps_Seit = dbDataReader.GetNullableDateTime("Ps_Seit");
                if (template.GetIsValidFast("Ps_Bis")) poco.Ps_Bis = dbDataReader.GetNullableDateTime("Ps_Bis");
                if (template.GetIsValidFast("Ps_Passwort")) poco.Ps_Passwort = dbDataReader.GetString("Ps_Passwort");
                if (template.GetIsValidFast("Ps_ZuHaenden")) poco.Ps_ZuHaenden = dbDataReader.GetString("Ps_ZuHaenden");
                if (template.GetIsValidFast("Ps_UstIdfk")) poco.Ps_UstIdfk = dbDataReader.GetString("Ps_UstIdfk");
                if (template.GetIsValidFast("Ps_Lea")) poco.Ps_Lea = dbDataReader.GetNullableInt16("Ps_Lea");
                if (template.GetIsValidFast("dcKostNr")) poco.dcKostNr = dbDataReader.GetString("dcKostNr");
                if (template.GetIsValidFast("flZustKanzlei")) poco.flZustKanzlei = dbDataReader.GetNullableInt32("flZustKanzlei");
                if (template.GetIsValidFast("flFremdFibu")) poco.flFremdFibu = dbDataReader.GetNullableInt32("flFremdFibu");
                if (template.GetIsValidFast("flPsIdKundenstm")) poco.flPsIdKundenstm = dbDataReader.GetNullableInt32("flPsIdKundenstm");
                if (template.GetIsValidFast("flZustPartner")) poco.flZustPartner = dbDataReader.GetNullableInt32("flZustPartner");
                if (template.GetIsValidFast("dcBeraterNr")) poco.dcBeraterNr = dbDataReader.GetString("dcBeraterNr");
                if (template.GetIsValidFast("dlNrFremdsystem")) poco.dlNrFremdsystem = dbDataReader.GetNullableInt32("dlNrFremdsystem");
                if (template.GetIsValidFast("dcStempeltext")) poco.dcStempeltext = dbDataReader.GetString("dcStempeltext");
                if (template.GetIsValidFast("dcHomepage")) poco.dcHomepage = dbDataReader.GetString("dcHomepage");
                if (template.GetIsValidFast("diGeschlecht")) poco.diGeschlecht = dbDataReader.GetNullableInt16("diGeschlecht");
                if (template.GetIsValidFast("dbKonzernbuchh")) poco.dbKonzernbuchh = dbDataReader.GetInt16("dbKonzernbuchh");
                if (template.GetIsValidFast("flKonzernmutter")) poco.flKonzernmutter = dbDataReader.GetNullableInt32("flKonzernmutter");
                if (template.GetIsValidFast("dcTIN")) poco.dcTIN = dbDataReader.GetString("dcTIN");
                if (template.GetIsValidFast("AutoMandatOption")) poco.AutoMandatOption = dbDataReader.GetString("AutoMandatOption");
                if (template.GetIsValidFast("RowVersion")) poco.RowVersion = dbDataReader.GetBinary("RowVersion");
                if (template.GetIsValidFast("flPsIdLieferStm")) poco.flPsIdLieferStm = dbDataReader.GetNullableInt32("flPsIdLieferStm");
                if (template.GetIsValidFast("dcGuidSDN")) poco.dcGuidSDN = dbDataReader.GetString("dcGuidSDN");
                if (template.GetIsValidFast("ddtVerstorben")) poco.ddtVerstorben = dbDataReader.GetNullableDateTime("ddtVerstorben");
                return poco;
            }
            return CreateNewPerson_v4Poco(dbDataReader);
        }

        /// <summary>
        /// Emits a qualified, bracketed column list for the template's valid properties, in the
        /// same fixed order as the mapper reads them. Example: with only Ps_Id and dcTIN valid and
        /// table name T, the builder holds "T.[Ps_Id],T.[dcTIN]," and the trailing comma is then
        /// cut off.
        /// </summary>
        protected static string GetPerson_v4DefaulSqlColumsFromTemplate(PersonPoco template)
        {
            if (template != null && template.ValidProperties != null)
            {
                var sb = new StringBuilder();
                var table = Person_v4TableName;
                if (template.GetIsValidFast("Ps_Id")) sb.AppendFormat("{0}.[{1}],", table, "Ps_Id");
                if (template.GetIsValidFast("Mit_Id")) sb.AppendFormat("{0}.[{1}],", table, "Mit_Id");
                if (template.GetIsValidFast("Ps_GebDat")) sb.AppendFormat("{0}.[{1}],", table, "Ps_GebDat");
                if (template.GetIsValidFast("Ps_Nr")) sb.AppendFormat("{0}.[{1}],", table, "Ps_Nr");
                if (template.GetIsValidFast("Ps_KurzName")) sb.AppendFormat("{0}.[{1}],", table, "Ps_KurzName");
                if (template.GetIsValidFast("Ps_Seit")) sb.AppendFormat("{0}.[{1}],", table, "Ps_Seit");
                if (template.GetIsValidFast("Ps_Bis")) sb.AppendFormat("{0}.[{1}],", table, "Ps_Bis");
                if (template.GetIsValidFast("Ps_Passwort")) sb.AppendFormat("{0}.[{1}],", table, "Ps_Passwort");
                if (template.GetIsValidFast("Ps_ZuHaenden")) sb.AppendFormat("{0}.[{1}],", table, "Ps_ZuHaenden");
                if (template.GetIsValidFast("Ps_UstIdfk")) sb.AppendFormat("{0}.[{1}],", table, "Ps_UstIdfk");
                if (template.GetIsValidFast("Ps_Lea")) sb.AppendFormat("{0}.[{1}],", table, "Ps_Lea");
                if (template.GetIsValidFast("dcKostNr")) sb.AppendFormat("{0}.[{1}],", table, "dcKostNr");
                if (template.GetIsValidFast("flZustKanzlei")) sb.AppendFormat("{0}.[{1}],", table, "flZustKanzlei");
                if (template.GetIsValidFast("flFremdFibu")) sb.AppendFormat("{0}.[{1}],", table, "flFremdFibu");
                if (template.GetIsValidFast("flPsIdKundenstm")) sb.AppendFormat("{0}.[{1}],", table, "flPsIdKundenstm");
                if (template.GetIsValidFast("flZustPartner")) sb.AppendFormat("{0}.[{1}],", table, "flZustPartner");
                if (template.GetIsValidFast("dcBeraterNr")) sb.AppendFormat("{0}.[{1}],", table, "dcBeraterNr");
                if (template.GetIsValidFast("dlNrFremdsystem")) sb.AppendFormat("{0}.[{1}],", table, "dlNrFremdsystem");
                if (template.GetIsValidFast("dcStempeltext")) sb.AppendFormat("{0}.[{1}],", table, "dcStempeltext");
                if (template.GetIsValidFast("dcHomepage")) sb.AppendFormat("{0}.[{1}],", table, "dcHomepage");
                if (template.GetIsValidFast("diGeschlecht")) sb.AppendFormat("{0}.[{1}],", table, "diGeschlecht");
                if (template.GetIsValidFast("dbKonzernbuchh")) sb.AppendFormat("{0}.[{1}],", table, "dbKonzernbuchh");
                if (template.GetIsValidFast("flKonzernmutter")) sb.AppendFormat("{0}.[{1}],", table, "flKonzernmutter");
                if (template.GetIsValidFast("dcTIN")) sb.AppendFormat("{0}.[{1}],", table, "dcTIN");
                if (template.GetIsValidFast("AutoMandatOption")) sb.AppendFormat("{0}.[{1}],", table, "AutoMandatOption");
                if (template.GetIsValidFast("RowVersion")) sb.AppendFormat("{0}.[{1}],", table, "RowVersion");
                if (template.GetIsValidFast("flPsIdLieferStm")) sb.AppendFormat("{0}.[{1}],", table, "flPsIdLieferStm");
                if (template.GetIsValidFast("dcGuidSDN")) sb.AppendFormat("{0}.[{1}],", table, "dcGuidSDN");
                if (template.GetIsValidFast("ddtVerstorben")) sb.AppendFormat("{0}.[{1}],", table, "ddtVerstorben");
                // If no property on the template is valid, the builder is empty and an empty
                // string is returned rather than the default column list. The default list is used
                // only when the template or its ValidProperties is null.
                var path = sb.ToString().Trim();
                if (path.Length > 0 && path.EndsWith(",")) path = path.Remove(path.Length - 1);
                return path;
            }
            return Person_v4DefaulSqlColums;
        }

        /// <summary>
        /// Checks the first 29 column names by position using ordinal string equality, so both the
        /// order and the letter case must match exactly. The FieldCount test (28 &lt; FieldCount,
        /// meaning at least 29 columns) runs first so GetName is never called out of range. Extra
        /// trailing columns are accepted, but a reader narrowed by a template fails the check.
        /// </summary>
        protected static bool IsPerson_v4(DbDataReader dbDataReader)
        {
            return (28 < dbDataReader.FieldCount &&
                        dbDataReader.GetName(0) == "Ps_Id" &&
                    dbDataReader.GetName(1) == "Mit_Id" &&
                    dbDataReader.GetName(2) == "Ps_GebDat" &&
                    dbDataReader.GetName(3) == "Ps_Nr" &&
                    dbDataReader.GetName(4) == "Ps_KurzName" &&
                    dbDataReader.GetName(5) == "Ps_Seit" &&
                    dbDataReader.GetName(6) == "Ps_Bis" &&
                    dbDataReader.GetName(7) == "Ps_Passwort" &&
                    dbDataReader.GetName(8) == "Ps_ZuHaenden" &&
                    dbDataReader.GetName(9) == "Ps_UstIdfk" &&
                    dbDataReader.GetName(10) == "Ps_Lea" &&
                    dbDataReader.GetName(11) == "dcKostNr" &&
                    dbDataReader.GetName(12) == "flZustKanzlei" &&
                    dbDataReader.GetName(13) == "flFremdFibu" &&
                    dbDataReader.GetName(14) == "flPsIdKundenstm" &&
                    dbDataReader.GetName(15) == "flZustPartner" &&
                    dbDataReader.GetName(16) == "dcBeraterNr" &&
                    dbDataReader.GetName(17) == "dlNrFremdsystem" &&
                    dbDataReader.GetName(18) == "dcStempeltext" &&
                    dbDataReader.GetName(19) == "dcHomepage" &&
                    dbDataReader.GetName(20) == "diGeschlecht" &&
                    dbDataReader.GetName(21) == "dbKonzernbuchh" &&
                    dbDataReader.GetName(22) == "flKonzernmutter" &&
                    dbDataReader.GetName(23) == "dcTIN" &&
                    dbDataReader.GetName(24) == "AutoMandatOption" &&
                    dbDataReader.GetName(25) == "RowVersion" &&
                    dbDataReader.GetName(26) == "flPsIdLieferStm" &&
                    dbDataReader.GetName(27) == "dcGuidSDN" &&
                    dbDataReader.GetName(28) == "ddtVerstorben");
        }

        /// <summary>
        /// Create a table watcher for Person_v4.
        /// </summary>
        public WatcherBase<PersonPoco> CreatePersonWatcher()
        {
            // The watcher receives ServiceLocator and the full-column factory, so every PersonPoco
            // it builds is read with all 29 columns rather than from a template.
            return new PersonWatcher(ServiceLocator, CreateNewPerson_v4Poco);
        }
    }
}
