/*
 * Maps the rows of a set of master-data tables to poco objects and builds the SQL that reads and
 * writes them. For each table, a full factory reads every column by name. A template factory reads
 * only the properties a template marks valid, and a column builder emits the matching SELECT list
 * from the same template. Is/Ist checks confirm a result set's column names and their order.
 * Template reads turn the template's filter conditions into a WHERE clause through
 * FilterCondition, together with an overridable permission fragment, and return either a list or a
 * counted stream; watchers select whole tables, and the InsertOrUpdatePrepared methods write pocos
 * one command at a time and yield the rows each command returns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Shared.Core.BusinessEntities;
using Daltetec.Pelriro.Shared.Core.Allgemein;
using Microsoft.Practices.ServiceLocation;

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    public abstract partial class PelriroAllgemeinDataLayerBase
    {
        private partial class DokumentInfoWatcher
        {
            /// <summary>
            /// Keeps the row factory so that Fill builds DokumentInfoPoco objects with the data
            /// layer's own mapping. The service locator goes straight to the WatcherBase
            /// constructor.
            /// </summary>
            public DokumentInfoWatcher(IServiceLocator serviceLocator, Func<DbDataReader, DokumentInfoPoco> createNew) : base(serviceLocator)
            {
                // The factory is the only state this constructor sets; Fill reads it whenever it
                // runs.
                _CreateNew = createNew;
            }

            /// <summary>
            /// The statement is the default column list and the table name with no join, WHERE or
            /// ORDER BY, so it selects every row of DokumentInfo, in whatever order the database
            /// returns.
            /// </summary>
            protected override string Sql
            {
                get { return string.Format("SELECT {0} FROM {1}", DokumentInfoDefaulSqlColums, DokumentInfoTableName); }
            }

            /// <summary>
            /// GetAll gets the reader, IsDokumentInfo as the layout check and the stored factory as
            /// the mapper, and its result is returned as the watcher's rows.
            /// </summary>
            protected override IEnumerable<DokumentInfoPoco> Fill(DbDataReader dbDataReader)
            {
                return GetAll<DokumentInfoPoco>(dbDataReader, IsDokumentInfo, _CreateNew);
            }
        }

        /// <summary>
        /// Overridable join text for Finanzamt district reads. The empty default adds no join.
        /// </summary>
        protected virtual string tFinanzamt_BezirkJoin
        {
            get { return ""; }
        }

        /// <summary>
        /// Overridable join text for bank reads. It is empty here, so bank reads touch only their
        /// own table unless a subclass supplies a join.
        /// </summary>
        protected virtual string tBankJoin
        {
            get { return ""; }
        }

        /// <summary>
        /// Order-by hook for bank reads. It returns the caller's text unchanged, so the order is
        /// exactly what the caller passed, including none for an empty string.
        /// </summary>
        protected virtual string GettBankOrderBy(string orderBy)
        {
            return orderBy;
        }

        /// <summary>
        /// Order-by hook for Land reads. It passes the text through untouched, so an override can
        /// replace or extend the caller's ordering.
        /// </summary>
        protected virtual string GetLandOrderBy(string orderBy)
        {
            return orderBy;
        }

        /// <summary>
        /// Permission hook for Land reads. The empty string adds no restriction, and an override
        /// can return SQL that narrows the rows.
        /// </summary>
        protected virtual string GeneratePermissionSqlLand()
        {
            return "";
        }

        /// <summary>
        /// Full mapping of a Land row. It reads all thirteen columns by name, so the reader is
        /// expected to carry each of them. La_KZ, La_EUR_Kurs and dlLaendernummer are read with
        /// nullable getters, and La_Id with the plain GetInt32.
        /// </summary>
        protected LandPoco CreateNewLandPoco(DbDataReader dbDataReader)
        {
            return new LandPoco
            {
                La_Kurz = dbDataReader.GetString("La_Kurz"),
                La_Name = dbDataReader.GetString("La_Name"),
                La_KZ = dbDataReader.GetNullableInt16("La_KZ"),
                La_WaehrungBez = dbDataReader.GetString("La_WaehrungBez"),
                La_WaehrungKz = dbDataReader.GetString("La_WaehrungKz"),
                La_EUR_Kurs = dbDataReader.GetNullableSingle("La_EUR_Kurs"),
                La_Id = dbDataReader.GetInt32("La_Id"),
                dcLandtyp = dbDataReader.GetString("dcLandtyp"),
                dcKFZ = dbDataReader.GetString("dcKFZ"),
                dcISO2 = dbDataReader.GetString("dcISO2"),
                dlLaendernummer = dbDataReader.GetNullableInt32("dlLaendernummer"),
                dcKurzbez = dbDataReader.GetString("dcKurzbez"),
                RowVersion = dbDataReader.GetBinary("RowVersion"),
            };
        }

        /// <summary>
        /// Template-driven mapping: only the properties the template marks valid are read from the
        /// reader, and the others keep the default values of a new LandPoco. This lets a read that
        /// selected only some columns map rows without asking for a column that is not there.
        /// </summary>
        protected LandPoco CreateNewLandPocoByTemplate(DbDataReader dbDataReader, LandPoco template)
        {
            // A null ValidProperties is treated as "no selection" rather than as "nothing
            // selected". In both cases, and for a null template, every column is read through
            // CreateNewLandPoco.
            if (template == null || template.ValidProperties == null)
            {
                return CreateNewLandPoco(dbDataReader);
            }
            // The guarded lines below follow the same column order as
            // GetLandDefaulSqlColumsFromTemplate. When one template drives both methods, the
            // SELECT contains exactly the columns read here.
            var poco = new LandPoco();
            if (template.GetIsValidFast("La_Kurz")) poco.La_Kurz = dbDataReader.GetString("La_Kurz");
            if (template.GetIsValidFast("La_Name")) poco.La_Name = dbDataReader.GetString("La_Name");
            if (template.GetIsValidFast("La_KZ")) poco.La_KZ = dbDataReader.GetNullableInt16("La_KZ");
            if (template.GetIsValidFast("La_WaehrungBez")) poco.La_WaehrungBez = dbDataReader.GetString("La_WaehrungBez");
            if (template.GetIsValidFast("La_WaehrungKz")) poco.La_WaehrungKz = dbDataReader.GetString("La_WaehrungKz");
            if (template.GetIsValidFast("La_EUR_Kurs")) poco.La_EUR_Kurs = dbDataReader.GetNullableSingle("La_EUR_Kurs");
            // La_Id is read with the non-nullable GetInt32, unlike La_KZ above, so the template
            // decides whether this key is mapped at all.
            if (template.GetIsValidFast("La_Id")) poco.La_Id = dbDataReader.GetInt32("La_Id");
            if (template.GetIsValidFast("dcLandtyp")) poco.dcLandtyp = dbDataReader.GetString("dcLandtyp");
            if (template.GetIsValidFast("dcKFZ")) poco.dcKFZ = dbDataReader.GetString("dcKFZ");
            if (template.GetIsValidFast("dcISO2")) poco.dcISO2 = dbDataReader.GetString("dcISO2");
            if (template.GetIsValidFast("dlLaendernummer")) poco.dlLaendernummer = dbDataReader.GetNullableInt32("dlLaendernummer");
            if (template.GetIsValidFast("dcKurzbez")) poco.dcKurzbez = dbDataReader.GetString("dcKurzbez");
            // RowVersion is copied only when the template marks it valid. Otherwise the poco's
            // RowVersion stays at its default.
            if (template.GetIsValidFast("RowVersion")) poco.RowVersion = dbDataReader.GetBinary("RowVersion");
            return poco;
        }

        /// <summary>
        /// Builds the SELECT list for a Land template. A null template, or one whose
        /// ValidProperties is null, gets the full LandDefaulSqlColums. Otherwise only the valid
        /// columns are returned, each written out as [dbo].[Land].[name] and joined with commas in
        /// the fixed order below. Example: a template with La_Id and La_Name valid gives
        /// "[dbo].[Land].[La_Name],[dbo].[Land].[La_Id]", following the list order rather than the
        /// order the properties were marked.
        /// </summary>
        protected static string GetLandDefaulSqlColumsFromTemplate(LandPoco template)
        {
            if (template == null || template.ValidProperties == null)
            {
                return LandDefaulSqlColums;
            }
            // The list fills in the order of the checks. A template that marks none of these
            // columns valid yields an empty string.
            var columns = new List<string>();
            if (template.GetIsValidFast("La_Kurz")) columns.Add("[dbo].[Land].[La_Kurz]");
            if (template.GetIsValidFast("La_Name")) columns.Add("[dbo].[Land].[La_Name]");
            if (template.GetIsValidFast("La_KZ")) columns.Add("[dbo].[Land].[La_KZ]");
            if (template.GetIsValidFast("La_WaehrungBez")) columns.Add("[dbo].[Land].[La_WaehrungBez]");
            if (template.GetIsValidFast("La_WaehrungKz")) columns.Add("[dbo].[Land].[La_WaehrungKz]");
            if (template.GetIsValidFast("La_EUR_Kurs")) columns.Add("[dbo].[Land].[La_EUR_Kurs]");
            if (template.GetIsValidFast("La_Id")) columns.Add("[dbo].[Land].[La_Id]");
            if (template.GetIsValidFast("dcLandtyp")) columns.Add("[dbo].[Land].[dcLandtyp]");
            if (template.GetIsValidFast("dcKFZ")) columns.Add("[dbo].[Land].[dcKFZ]");
            if (template.GetIsValidFast("dcISO2")) columns.Add("[dbo].[Land].[dcISO2]");
            if (template.GetIsValidFast("dlLaendernummer")) columns.Add("[dbo].[Land].[dlLaendernummer]");
            if (template.GetIsValidFast("dcKurzbez")) columns.Add("[dbo].[Land].[dcKurzbez]");
            if (template.GetIsValidFast("RowVersion")) columns.Add("[dbo].[Land].[RowVersion]");
            // string.Join puts commas only between entries, so a single valid column gives a list
            // with no comma at all.
            return string.Join(",", columns);
        }

        /// <summary>
        /// Recognises a Land result set by position. The reader needs at least thirteen columns (12
        /// &lt; FieldCount), and columns 0 to 12 must carry exactly these names in this order.
        /// Extra columns after RowVersion are allowed, but a renamed or reordered column makes the
        /// check fail. The == comparison on strings is ordinal and case-sensitive.
        /// </summary>
        protected static bool IsLand(DbDataReader dbDataReader)
        {
            // The count test comes first and && short-circuits, so GetName is never called with an
            // index past the reader's last column. Example: a nine-column reader returns false
            // before any name is read.
            return
                12 < dbDataReader.FieldCount
                && dbDataReader.GetName(0) == "La_Kurz"
                && dbDataReader.GetName(1) == "La_Name"
                && dbDataReader.GetName(2) == "La_KZ"
                && dbDataReader.GetName(3) == "La_WaehrungBez"
                && dbDataReader.GetName(4) == "La_WaehrungKz"
                && dbDataReader.GetName(5) == "La_EUR_Kurs"
                && dbDataReader.GetName(6) == "La_Id"
                && dbDataReader.GetName(7) == "dcLandtyp"
                && dbDataReader.GetName(8) == "dcKFZ"
                && dbDataReader.GetName(9) == "dcISO2"
                && dbDataReader.GetName(10) == "dlLaendernummer"
                && dbDataReader.GetName(11) == "dcKurzbez"
                && dbDataReader.GetName(12) == "RowVersion"
                ;
        }

        /// <summary>
        /// Order-by hook for Religion reads. The text passes through unchanged unless an override
        /// alters it.
        /// </summary>
        protected virtual string GetReligionOrderBy(string orderBy)
        {
            return orderBy;
        }

        /// <summary>
        /// Full mapping of a Religion row from seven named columns. Rel_Id and Rel_Schluessel are
        /// read with GetInt32 and dbOriginal with GetInt16, all into non-nullable properties, while
        /// the text columns use GetString.
        /// </summary>
        protected ReligionPoco CreateNewReligionPoco(DbDataReader dbDataReader)
        {
            return new ReligionPoco
            {
                Rel_Id = dbDataReader.GetInt32("Rel_Id"),
                Rel_Bezeichnung = dbDataReader.GetString("Rel_Bezeichnung"),
                Rel_Schluessel = dbDataReader.GetInt32("Rel_Schluessel"),
                Rel_Kuerzel = dbDataReader.GetString("Rel_Kuerzel"),
                dbOriginal = dbDataReader.GetInt16("dbOriginal"),
                dcKey = dbDataReader.GetString("dcKey"),
                RowVersion = dbDataReader.GetBinary("RowVersion"),
            };
        }

        /// <summary>
        /// Template variant for Religion, with the same rule as the Land one: a null template or a
        /// null ValidProperties reads every column, and otherwise only the marked properties are
        /// filled.
        /// </summary>
        protected ReligionPoco CreateNewReligionPocoByTemplate(DbDataReader dbDataReader, ReligionPoco template)
        {
            if (template == null || template.ValidProperties == null)
            {
                return CreateNewReligionPoco(dbDataReader);
            }
            // The property checks run in the column order of
            // GetReligionDefaulSqlColumsFromTemplate. When a column is added, both lists must be
            // extended together so the selected and the read columns stay the same.
            var poco = new ReligionPoco();
            if (template.GetIsValidFast("Rel_Id")) poco.Rel_Id = dbDataReader.GetInt32("Rel_Id");
            if (template.GetIsValidFast("Rel_Bezeichnung")) poco.Rel_Bezeichnung = dbDataReader.GetString("Rel_Bezeichnung");
            if (template.GetIsValidFast("Rel_Schluessel")) poco.Rel_Schluessel = dbDataReader.GetInt32("Rel_Schluessel");
            if (template.GetIsValidFast("Rel_Kuerzel")) poco.Rel_Kuerzel = dbDataReader.GetString("Rel_Kuerzel");
            if (template.GetIsValidFast("dbOriginal")) poco.dbOriginal = dbDataReader.GetInt16("dbOriginal");
            if (template.GetIsValidFast("dcKey")) poco.dcKey = dbDataReader.GetString("dcKey");
            if (template.GetIsValidFast("RowVersion")) poco.RowVersion = dbDataReader.GetBinary("RowVersion");
            return poco;
        }

        /// <summary>
        /// SELECT list for a Religion template: the full default list for an unset template,
        /// otherwise the valid columns as [dbo].[Religion].[name]. Example: a template with only
        /// RowVersion valid gives "[dbo].[Religion].[RowVersion]".
        /// </summary>
        protected static string GetReligionDefaulSqlColumsFromTemplate(ReligionPoco template)
        {
            if (template == null || template.ValidProperties == null)
            {
                return ReligionDefaulSqlColums;
            }
            var columns = new List<string>();
            if (template.GetIsValidFast("Rel_Id")) columns.Add("[dbo].[Religion].[Rel_Id]");
            if (template.GetIsValidFast("Rel_Bezeichnung")) columns.Add("[dbo].[Religion].[Rel_Bezeichnung]");
            if (template.GetIsValidFast("Rel_Schluessel")) columns.Add("[dbo].[Religion].[Rel_Schluessel]");
            if (template.GetIsValidFast("Rel_Kuerzel")) columns.Add("[dbo].[Religion].[Rel_Kuerzel]");
            if (template.GetIsValidFast("dbOriginal")) columns.Add("[dbo].[Religion].[dbOriginal]");
            if (template.GetIsValidFast("dcKey")) columns.Add("[dbo].[Religion].[dcKey]");
            if (template.GetIsValidFast("RowVersion")) columns.Add("[dbo].[Religion].[RowVersion]");
            return string.Join(",", columns);
        }

        /// <summary>
        /// Religion layout check. 6 &lt; FieldCount requires seven or more columns, and names 0 to
        /// 6 must match this sequence exactly. Any columns after RowVersion are ignored.
        /// </summary>
        protected static bool IsReligion(DbDataReader dbDataReader)
        {
            return
                6 < dbDataReader.FieldCount
                && dbDataReader.GetName(0) == "Rel_Id"
                && dbDataReader.GetName(1) == "Rel_Bezeichnung"
                && dbDataReader.GetName(2) == "Rel_Schluessel"
                && dbDataReader.GetName(3) == "Rel_Kuerzel"
                && dbDataReader.GetName(4) == "dbOriginal"
                && dbDataReader.GetName(5) == "dcKey"
                && dbDataReader.GetName(6) == "RowVersion"
                ;
        }

        /// <summary>
        /// Join hook for the Gemeinde–Kommunikation link table. The empty default adds nothing.
        /// </summary>
        protected virtual string tGemeinde_KommunikationJoin
        {
            get { return ""; }
        }

        /// <summary>
        /// Order-by hook for the Gemeinde–Kommunikation link table. It returns its argument as is.
        /// </summary>
        protected virtual string GettGemeinde_KommunikationOrderBy(string orderBy)
        {
            return orderBy;
        }

        /// <summary>
        /// Permission hook for the Gemeinde–Kommunikation link table. The empty string means no
        /// extra restriction.
        /// </summary>
        protected virtual string GeneratePermissionSqltGemeinde_Kommunikation()
        {
            return "";
        }

        /// <summary>
        /// Maps a Gemeinde–Kommunikation link row: the two integer keys read as non-nullable Int32,
        /// plus the row version as binary.
        /// </summary>
        protected GemeindeKommunikationPoco CreateNewtGemeinde_KommunikationPoco(DbDataReader dbDataReader)
        {
            return new GemeindeKommunikationPoco
            {
                flGemeinde = dbDataReader.GetInt32("flGemeinde"),
                flKommunikation = dbDataReader.GetInt32("flKommunikation"),
                RowVersion = dbDataReader.GetBinary("RowVersion"),
            };
        }

        /// <summary>
        /// Requires three or more columns, with flGemeinde, flKommunikation and RowVersion in the
        /// first three positions. Example: a reader that lists flKommunikation first fails even
        /// though all three names are present.
        /// </summary>
        protected static bool IstGemeinde_Kommunikation(DbDataReader dbDataReader)
        {
            return
                2 < dbDataReader.FieldCount
                && dbDataReader.GetName(0) == "flGemeinde"
                && dbDataReader.GetName(1) == "flKommunikation"
                && dbDataReader.GetName(2) == "RowVersion"
                ;
        }

        /// <summary>
        /// Order-by hook for the Finanzamt district table. It is a pass-through by default.
        /// </summary>
        protected virtual string GettFinanzamt_BezirkOrderBy(string orderBy)
        {
            return orderBy;
        }

        /// <summary>
        /// Permission hook for the Finanzamt district table. It contributes no condition unless
        /// overridden.
        /// </summary>
        protected virtual string GeneratePermissionSqltFinanzamt_Bezirk()
        {
            return "";
        }

        /// <summary>
        /// Maps a Finanzamt district row. IdFinanzbezirk and flBundesland are read as non-nullable
        /// Int32, and dlNummer is the only nullable number.
        /// </summary>
        protected FinanzamtBezirkPoco CreateNewtFinanzamt_BezirkPoco(DbDataReader dbDataReader)
        {
            return new FinanzamtBezirkPoco
            {
                IdFinanzbezirk = dbDataReader.GetInt32("IdFinanzbezirk"),
                flBundesland = dbDataReader.GetInt32("flBundesland"),
                dlNummer = dbDataReader.GetNullableInt32("dlNummer"),
                dcBezeichnung = dbDataReader.GetString("dcBezeichnung"),
                RowVersion = dbDataReader.GetBinary("RowVersion"),
            };
        }

        /// <summary>
        /// Requires at least five columns (4 &lt; FieldCount), with names 0 to 4 fixed as listed.
        /// The count guard keeps every GetName call in range.
        /// </summary>
        protected static bool IstFinanzamt_Bezirk(DbDataReader dbDataReader)
        {
            return
                4 < dbDataReader.FieldCount
                && dbDataReader.GetName(0) == "IdFinanzbezirk"
                && dbDataReader.GetName(1) == "flBundesland"
                && dbDataReader.GetName(2) == "dlNummer"
                && dbDataReader.GetName(3) == "dcBezeichnung"
                && dbDataReader.GetName(4) == "RowVersion"
                ;
        }

        /// <summary>
        /// Full Personalie mapping from thirty-four named columns. Pl_Id is the only integer read
        /// as non-nullable. Every other number and date uses a nullable getter, KiStSatz is read as
        /// a nullable decimal, and Pl_Familienstand_Seit is read as text, separately from the date
        /// column ddFamStandSeit.
        /// </summary>
        protected PersonaliePoco CreateNewPersonaliePoco(DbDataReader dbDataReader)
        {
            return new PersonaliePoco
            {
                Pl_Id = dbDataReader.GetInt32("Pl_Id"),
                Ps_Id = dbDataReader.GetNullableInt32("Ps_Id"),
                Pl_Name = dbDataReader.GetString("Pl_Name"),
                Pl_Vorname = dbDataReader.GetString("Pl_Vorname"),
                Pl_Titel = dbDataReader.GetString("Pl_Titel"),
                Pl_Art = dbDataReader.GetNullableInt16("Pl_Art"),
                Pl_Berufsbezeichnung = dbDataReader.GetString("Pl_Berufsbezeichnung"),
                Pl_FamilienstandId = dbDataReader.GetNullableInt32("Pl_FamilienstandId"),
                Pl_Familienstand_Seit = dbDataReader.GetString("Pl_Familienstand_Seit"),
                Rel_Id = dbDataReader.GetNullableInt32("Rel_Id"),
                ddGueltigAb = dbDataReader.GetNullableDateTime("ddGueltigAb"),
                Pl_UStSollversteuerung = dbDataReader.GetNullableInt16("Pl_UStSollversteuerung"),
                Pl_DebitorenNr = dbDataReader.GetNullableInt32("Pl_DebitorenNr"),
                Pl_Bezeichnung = dbDataReader.GetString("Pl_Bezeichnung"),
                dbDauerfrVerl = dbDataReader.GetNullableInt16("dbDauerfrVerl"),
                diFristUStVor = dbDataReader.GetNullableInt16("diFristUStVor"),
                diFristLStAnm = dbDataReader.GetNullableInt16("diFristLStAnm"),
                diPostvollmacht = dbDataReader.GetNullableInt16("diPostvollmacht"),
                Pl_Unternehmensart = dbDataReader.GetString("Pl_Unternehmensart"),
                flBundesland = dbDataReader.GetNullableInt32("flBundesland"),
                dlLZBFirmennr = dbDataReader.GetNullableInt32("dlLZBFirmennr"),
                dcOrtGeschaeftsltg = dbDataReader.GetString("dcOrtGeschaeftsltg"),
                dcGesetzlVertret1 = dbDataReader.GetString("dcGesetzlVertret1"),
                dcGesetzlVertret2 = dbDataReader.GetString("dcGesetzlVertret2"),
                dcOrtDesSitzes = dbDataReader.GetString("dcOrtDesSitzes"),
                dcETIN = dbDataReader.GetString("dcETIN"),
                dcGesellschaftszweck = dbDataReader.GetString("dcGesellschaftszweck"),
                diUStVABeginn = dbDataReader.GetNullableInt16("diUStVABeginn"),
                ddFamStandSeit = dbDataReader.GetNullableDateTime("ddFamStandSeit"),
                CreditorIdentifier = dbDataReader.GetString("CreditorIdentifier"),
                RowVersion = dbDataReader.GetBinary("RowVersion"),
                dlMonatSollIstverst = dbDataReader.GetNullableInt32("dlMonatSollIstverst"),
                flRelSchluessel = dbDataReader.GetNullableInt32("flRelSchluessel"),
                KiStSatz = dbDataReader.GetNullableDecimal("KiStSatz"),
            };
        }

        /// <summary>
        /// Personalie layout check: at least thirty-four columns (33 &lt; FieldCount), with names 0
        /// to 33 in this exact order. RowVersion sits at position 30, ahead of three further
        /// columns, so the check does not assume the row version comes last.
        /// </summary>
        protected static bool IsPersonalie(DbDataReader dbDataReader)
        {
            return
                33 < dbDataReader.FieldCount
                && dbDataReader.GetName(0) == "Pl_Id"
                && dbDataReader.GetName(1) == "Ps_Id"
                && dbDataReader.GetName(2) == "Pl_Name"
                && dbDataReader.GetName(3) == "Pl_Vorname"
                && dbDataReader.GetName(4) == "Pl_Titel"
                && dbDataReader.GetName(5) == "Pl_Art"
                && dbDataReader.GetName(6) == "Pl_Berufsbezeichnung"
                && dbDataReader.GetName(7) == "Pl_FamilienstandId"
                && dbDataReader.GetName(8) == "Pl_Familienstand_Seit"
                && dbDataReader.GetName(9) == "Rel_Id"
                && dbDataReader.GetName(10) == "ddGueltigAb"
                && dbDataReader.GetName(11) == "Pl_UStSollversteuerung"
                && dbDataReader.GetName(12) == "Pl_DebitorenNr"
                && dbDataReader.GetName(13) == "Pl_Bezeichnung"
                && dbDataReader.GetName(14) == "dbDauerfrVerl"
                && dbDataReader.GetName(15) == "diFristUStVor"
                && dbDataReader.GetName(16) == "diFristLStAnm"
                && dbDataReader.GetName(17) == "diPostvollmacht"
                && dbDataReader.GetName(18) == "Pl_Unternehmensart"
                && dbDataReader.GetName(19) == "flBundesland"
                && dbDataReader.GetName(20) == "dlLZBFirmennr"
                && dbDataReader.GetName(21) == "dcOrtGeschaeftsltg"
                && dbDataReader.GetName(22) == "dcGesetzlVertret1"
                && dbDataReader.GetName(23) == "dcGesetzlVertret2"
                && dbDataReader.GetName(24) == "dcOrtDesSitzes"
                && dbDataReader.GetName(25) == "dcETIN"
                && dbDataReader.GetName(26) == "dcGesellschaftszweck"
                && dbDataReader.GetName(27) == "diUStVABeginn"
                && dbDataReader.GetName(28) == "ddFamStandSeit"
                && dbDataReader.GetName(29) == "CreditorIdentifier"
                && dbDataReader.GetName(30) == "RowVersion"
                && dbDataReader.GetName(31) == "dlMonatSollIstverst"
                && dbDataReader.GetName(32) == "flRelSchluessel"
                && dbDataReader.GetName(33) == "KiStSatz"
                ;
        }

        /// <summary>
        /// Maps a tPostleitzahlen row into an OrtPoco. This one factory is shared by OrtWatcher,
        /// InsertOrUpdatePreparedOrt and the template factory's fallback, so a change here reaches
        /// all three. idPLZ is the only non-nullable integer among its fourteen columns.
        /// </summary>
        protected OrtPoco CreateNewtPostleitzahlenPoco(DbDataReader dbDataReader)
        {
            return new OrtPoco
            {
                idPLZ = dbDataReader.GetInt32("idPLZ"),
                dcPLZ = dbDataReader.GetString("dcPLZ"),
                dcOrt = dbDataReader.GetString("dcOrt"),
                flLand = dbDataReader.GetNullableInt32("flLand"),
                flBundesland = dbDataReader.GetNullableInt32("flBundesland"),
                dbHauptkenner = dbDataReader.GetNullableInt16("dbHauptkenner"),
                dbZuletztVerwendet = dbDataReader.GetNullableInt16("dbZuletztVerwendet"),
                flMitarbeiter = dbDataReader.GetNullableInt32("flMitarbeiter"),
                ddDatum = dbDataReader.GetNullableDateTime("ddDatum"),
                District = dbDataReader.GetString("District"),
                Department = dbDataReader.GetString("Department"),
                LicencePlateNumber = dbDataReader.GetString("LicencePlateNumber"),
                TelefonePrefix = dbDataReader.GetString("TelefonePrefix"),
                RowVersion = dbDataReader.GetBinary("RowVersion"),
            };
        }

        /// <summary>
        /// Postleitzahlen layout check: fourteen or more columns (13 &lt; FieldCount), with names 0
        /// to 13 fixed. It guards the rows returned by InsertOrUpdatePreparedOrt and by OrtWatcher.
        /// </summary>
        protected static bool IstPostleitzahlen(DbDataReader dbDataReader)
        {
            return
                13 < dbDataReader.FieldCount
                && dbDataReader.GetName(0) == "idPLZ"
                && dbDataReader.GetName(1) == "dcPLZ"
                && dbDataReader.GetName(2) == "dcOrt"
                && dbDataReader.GetName(3) == "flLand"
                && dbDataReader.GetName(4) == "flBundesland"
                && dbDataReader.GetName(5) == "dbHauptkenner"
                && dbDataReader.GetName(6) == "dbZuletztVerwendet"
                && dbDataReader.GetName(7) == "flMitarbeiter"
                && dbDataReader.GetName(8) == "ddDatum"
                && dbDataReader.GetName(9) == "District"
                && dbDataReader.GetName(10) == "Department"
                && dbDataReader.GetName(11) == "LicencePlateNumber"
                && dbDataReader.GetName(12) == "TelefonePrefix"
                && dbDataReader.GetName(13) == "RowVersion"
                ;
        }

        /// <summary>
        /// Writes each OrtPoco with its own command and yields the rows that command returns,
        /// mapped as OrtPocos. As an iterator, it sends nothing to the database until the result is
        /// enumerated, and a caller that stops early leaves the remaining pocos unwritten. The
        /// statement itself comes from CreateInsertOrUpdateCommand; this method only prepares it,
        /// binds the poco's valid properties and reads the result.
        /// </summary>
        public IEnumerable<OrtPoco> InsertOrUpdatePreparedOrt(IDatabaseConnection connection, IEnumerable<OrtPoco> pocos)
        {
            // At most one command is alive at a time. The previous one is disposed before the next
            // is created, and the finally block disposes the last.
            IDatabaseCommand preparedCommand = null;
            // A finally block inside an iterator runs when enumeration ends, when it throws, or
            // when the enumerator is disposed. A caller that breaks out of foreach therefore still
            // releases the command.
            try
            {
                foreach (var poco in pocos)
                {
                    // Skipped for the first poco, when no command exists yet.
                    if (preparedCommand != null)
                    {
                        preparedCommand.Dispose();
                    }
                    // A new command is built for each poco because it is created from that poco;
                    // the one before it was disposed just above.
                    preparedCommand = CreateInsertOrUpdateCommand(connection, poco);
                    // Prepare runs before any value is assigned, and the assignments below only
                    // set parameter values on the prepared command.
                    preparedCommand.Prepare();
                    // Only properties the poco marks valid are bound. Example: a poco with just
                    // idPLZ and dcOrt valid sets @idPLZ and @dcOrt and leaves the other twelve
                    // parameters as CreateInsertOrUpdateCommand left them.
                    if (poco.GetIsValidFast("idPLZ")) preparedCommand["@idPLZ"] = poco.idPLZ;
                    if (poco.GetIsValidFast("dcPLZ")) preparedCommand["@dcPLZ"] = poco.dcPLZ;
                    if (poco.GetIsValidFast("dcOrt")) preparedCommand["@dcOrt"] = poco.dcOrt;
                    if (poco.GetIsValidFast("flLand")) preparedCommand["@flLand"] = poco.flLand;
                    if (poco.GetIsValidFast("flBundesland")) preparedCommand["@flBundesland"] = poco.flBundesland;
                    if (poco.GetIsValidFast("dbHauptkenner")) preparedCommand["@dbHauptkenner"] = poco.dbHauptkenner;
                    if (poco.GetIsValidFast("dbZuletztVerwendet")) preparedCommand["@dbZuletztVerwendet"] = poco.dbZuletztVerwendet;
                    if (poco.GetIsValidFast("flMitarbeiter")) preparedCommand["@flMitarbeiter"] = poco.flMitarbeiter;
                    if (poco.GetIsValidFast("ddDatum")) preparedCommand["@ddDatum"] = poco.ddDatum;
                    if (poco.GetIsValidFast("District")) preparedCommand["@District"] = poco.District;
                    if (poco.GetIsValidFast("Department")) preparedCommand["@Department"] = poco.Department;
                    if (poco.GetIsValidFast("LicencePlateNumber")) preparedCommand["@LicencePlateNumber"] = poco.LicencePlateNumber;
                    if (poco.GetIsValidFast("TelefonePrefix")) preparedCommand["@TelefonePrefix"] = poco.TelefonePrefix;
                    if (poco.GetIsValidFast("RowVersion")) preparedCommand["@RowVersion"] = poco.RowVersion;
                    // The command's result set is read with IstPostleitzahlen as the layout check
                    // and the full factory as the mapper, not the template factory.
                    using (var dbDataReader = connection.ExecuteReader(preparedCommand))
                    {
                        // ToList drains the reader before the first yield, so the caller's work
                        // between items never overlaps the reading of rows. The reader object
                        // stays undisposed until this poco's rows have all been yielded.
                        foreach (var result in GetAll(dbDataReader, IstPostleitzahlen, CreateNewtPostleitzahlenPoco).ToList())
                        {
                            yield return result;
                        }
                    }
                }
            }
            finally
            {
                // The command is null here when pocos was empty, since no command was ever
                // created.
                if (preparedCommand != null)
                {
                    preparedCommand.Dispose();
                }
            }
        }

        /// <summary>
        /// Creates an Ort watcher bound to this data layer. It passes in the service locator and
        /// the instance method CreateNewtPostleitzahlenPoco, so the watcher maps rows exactly as
        /// this class does.
        /// </summary>
        public WatcherBase<OrtPoco> CreateOrtWatcher()
        {
            return new OrtWatcher(ServiceLocator, CreateNewtPostleitzahlenPoco);
        }

        /// <summary>
        /// Watcher over the whole tPostleitzahlen table that yields OrtPocos. Its only state beyond
        /// WatcherBase is the row factory.
        /// </summary>
        private class OrtWatcher : WatcherBase<OrtPoco>
        {
            /// <summary>
            /// Assigned only in the constructor and used by Fill for every row.
            /// </summary>
            private Func<DbDataReader, OrtPoco> _CreateNew;

            /// <summary>
            /// The locator goes on to WatcherBase, and the factory is kept here for Fill.
            /// </summary>
            public OrtWatcher(IServiceLocator serviceLocator, Func<DbDataReader, OrtPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            /// <summary>
            /// Selects the default Postleitzahlen column list with no filter and no ordering, so
            /// every row of the table is returned.
            /// </summary>
            protected override string Sql
            {
                get { return string.Format("SELECT {0} FROM {1}", tPostleitzahlenDefaulSqlColums, tPostleitzahlenTableName); }
            }

            /// <summary>
            /// IstPostleitzahlen and the column and table constants are static members of the outer
            /// class, which is why this nested class can name them directly.
            /// </summary>
            protected override IEnumerable<OrtPoco> Fill(DbDataReader dbDataReader)
            {
                return GetAll<OrtPoco>(dbDataReader, IstPostleitzahlen, _CreateNew);
            }
        }

        /// <summary>
        /// Full mapping of a Bankkonto row from fourteen columns. Bk_Id and Ba_Id are read as
        /// non-nullable Int32, while flAsp, flAdresse, the flags and ddtSRZChanged are nullable.
        /// </summary>
        protected BankkontoPoco CreateNewBankkontoPoco(DbDataReader dbDataReader)
        {
            return new BankkontoPoco
            {
                Bk_Id = dbDataReader.GetInt32("Bk_Id"),
                Ba_Id = dbDataReader.GetInt32("Ba_Id"),
                Bk_KtoNr = dbDataReader.GetString("Bk_KtoNr"),
                Bk_Abw_Inhaber = dbDataReader.GetString("Bk_Abw_Inhaber"),
                Bk_Asp = dbDataReader.GetString("Bk_Asp"),
                Bk_Tel = dbDataReader.GetString("Bk_Tel"),
                Bk_VorzugKz = dbDataReader.GetNullableInt16("Bk_VorzugKz"),
                diLastschrift = dbDataReader.GetNullableInt16("diLastschrift"),
                dcIBAN = dbDataReader.GetString("dcIBAN"),
                flAsp = dbDataReader.GetNullableInt32("flAsp"),
                RowVersion = dbDataReader.GetBinary("RowVersion"),
                flAdresse = dbDataReader.GetNullableInt32("flAdresse"),
                dbSRZChanged = dbDataReader.GetNullableInt16("dbSRZChanged"),
                ddtSRZChanged = dbDataReader.GetNullableDateTime("ddtSRZChanged"),
            };
        }

        /// <summary>
        /// Bankkonto layout check: at least fourteen columns, with names 0 to 13 fixed. RowVersion
        /// is at position 10 and is followed by flAdresse, dbSRZChanged and ddtSRZChanged.
        /// </summary>
        protected static bool IsBankkonto(DbDataReader dbDataReader)
        {
            return
                13 < dbDataReader.FieldCount
                && dbDataReader.GetName(0) == "Bk_Id"
                && dbDataReader.GetName(1) == "Ba_Id"
                && dbDataReader.GetName(2) == "Bk_KtoNr"
                && dbDataReader.GetName(3) == "Bk_Abw_Inhaber"
                && dbDataReader.GetName(4) == "Bk_Asp"
                && dbDataReader.GetName(5) == "Bk_Tel"
                && dbDataReader.GetName(6) == "Bk_VorzugKz"
                && dbDataReader.GetName(7) == "diLastschrift"
                && dbDataReader.GetName(8) == "dcIBAN"
                && dbDataReader.GetName(9) == "flAsp"
                && dbDataReader.GetName(10) == "RowVersion"
                && dbDataReader.GetName(11) == "flAdresse"
                && dbDataReader.GetName(12) == "dbSRZChanged"
                && dbDataReader.GetName(13) == "ddtSRZChanged"
                ;
        }

        /// <summary>
        /// Writes each BankkontoPoco through its own prepared command and yields the rows the
        /// command returns, mapped with IsBankkonto and CreateNewBankkontoPoco. As with the Ort
        /// variant, nothing runs until enumeration, and the pocos are written in the order the
        /// input sequence supplies them.
        /// </summary>
        public IEnumerable<BankkontoPoco> InsertOrUpdatePreparedBankkonto(IDatabaseConnection connection, IEnumerable<BankkontoPoco> pocos)
        {
            // This variable carries the current command across loop turns so that the finally
            // block can reach the last one.
            IDatabaseCommand preparedCommand = null;
            try
            {
                foreach (var poco in pocos)
                {
                    // Disposes the command from the previous poco before building the next, so
                    // only one command is ever open.
                    if (preparedCommand != null)
                    {
                        preparedCommand.Dispose();
                    }
                    // CreateInsertOrUpdateCommand receives the poco itself and decides the
                    // statement and its parameter names. The assignments below assume it declares
                    // a parameter for each property.
                    preparedCommand = CreateInsertOrUpdateCommand(connection, poco);
                    // The command is prepared once, before any parameter value is assigned to it.
                    preparedCommand.Prepare();
                    // Each line binds one property only if the poco marks it valid. Example: a
                    // poco with Bk_Id, dcIBAN and RowVersion valid sets exactly @Bk_Id, @dcIBAN
                    // and @RowVersion, and the other eleven are left untouched.
                    if (poco.GetIsValidFast("Bk_Id")) preparedCommand["@Bk_Id"] = poco.Bk_Id;
                    if (poco.GetIsValidFast("Ba_Id")) preparedCommand["@Ba_Id"] = poco.Ba_Id;
                    if (poco.GetIsValidFast("Bk_KtoNr")) preparedCommand["@Bk_KtoNr"] = poco.Bk_KtoNr;
                    if (poco.GetIsValidFast("Bk_Abw_Inhaber")) preparedCommand["@Bk_Abw_Inhaber"] = poco.Bk_Abw_Inhaber;
                    if (poco.GetIsValidFast("Bk_Asp")) preparedCommand["@Bk_Asp"] = poco.Bk_Asp;
                    if (poco.GetIsValidFast("Bk_Tel")) preparedCommand["@Bk_Tel"] = poco.Bk_Tel;
                    if (poco.GetIsValidFast("Bk_VorzugKz")) preparedCommand["@Bk_VorzugKz"] = poco.Bk_VorzugKz;
                    if (poco.GetIsValidFast("diLastschrift")) preparedCommand["@diLastschrift"] = poco.diLastschrift;
                    if (poco.GetIsValidFast("dcIBAN")) preparedCommand["@dcIBAN"] = poco.dcIBAN;
                    if (poco.GetIsValidFast("flAsp")) preparedCommand["@flAsp"] = poco.flAsp;
                    if (poco.GetIsValidFast("RowVersion")) preparedCommand["@RowVersion"] = poco.RowVersion;
                    if (poco.GetIsValidFast("flAdresse")) preparedCommand["@flAdresse"] = poco.flAdresse;
                    if (poco.GetIsValidFast("dbSRZChanged")) preparedCommand["@dbSRZChanged"] = poco.dbSRZChanged;
                    if (poco.GetIsValidFast("ddtSRZChanged")) preparedCommand["@ddtSRZChanged"] = poco.ddtSRZChanged;
                    // The reader is disposed at the end of this using block, after this poco's
                    // rows have been yielded.
                    using (var dbDataReader = connection.ExecuteReader(preparedCommand))
                    {
                        // ToList materialises the returned Bankkonto rows before the first one is
                        // handed to the caller.
                        foreach (var result in GetAll(dbDataReader, IsBankkonto, CreateNewBankkontoPoco).ToList())
                        {
                            yield return result;
                        }
                    }
                }
            }
            finally
            {
                // The last command, or none when the input was empty, is disposed whether
                // enumeration finished, failed or was abandoned.
                if (preparedCommand != null)
                {
                    preparedCommand.Dispose();
                }
            }
        }

        /// <summary>
        /// Full mapping of a BankkontoMandat row from fifteen columns. ID is the only non-nullable
        /// integer; Hauptmandat, Deaktiv and Umdeutungsmandat are read as nullable booleans, and
        /// the two dates as nullable DateTime.
        /// </summary>
        protected BankkontoMandatPoco CreateNewREt_BankkontoMandatPoco(DbDataReader dbDataReader)
        {
            return new BankkontoMandatPoco
            {
                ID = dbDataReader.GetInt32("ID"),
                Ps_Id = dbDataReader.GetNullableInt32("Ps_Id"),
                Bk_Id = dbDataReader.GetNullableInt32("Bk_Id"),
                Bezeichnung = dbDataReader.GetString("Bezeichnung"),
                Bemerkung = dbDataReader.GetString("Bemerkung"),
                Hauptmandat = dbDataReader.GetNullableBoolean("Hauptmandat"),
                Mandatsreferenz = dbDataReader.GetString("Mandatsreferenz"),
                Ausstellungsdatum = dbDataReader.GetNullableDateTime("Ausstellungsdatum"),
                Lastschriftart = dbDataReader.GetNullableInt16("Lastschriftart"),
                Zahlungsrythmus = dbDataReader.GetNullableInt16("Zahlungsrythmus"),
                LetzteVerwendung = dbDataReader.GetNullableDateTime("LetzteVerwendung"),
                Deaktiv = dbDataReader.GetNullableBoolean("Deaktiv"),
                RowVersion = dbDataReader.GetBinary("RowVersion"),
                Umdeutungsmandat = dbDataReader.GetNullableBoolean("Umdeutungsmandat"),
                Ps_Id_Gueltig = dbDataReader.GetNullableInt32("Ps_Id_Gueltig"),
            };
        }

        /// <summary>
        /// BankkontoMandat layout check: fifteen or more columns (14 &lt; FieldCount), with names 0
        /// to 14 in this order. RowVersion is at position 12, not last.
        /// </summary>
        protected static bool IsREt_BankkontoMandat(DbDataReader dbDataReader)
        {
            return
                14 < dbDataReader.FieldCount
                && dbDataReader.GetName(0) == "ID"
                && dbDataReader.GetName(1) == "Ps_Id"
                && dbDataReader.GetName(2) == "Bk_Id"
                && dbDataReader.GetName(3) == "Bezeichnung"
                && dbDataReader.GetName(4) == "Bemerkung"
                && dbDataReader.GetName(5) == "Hauptmandat"
                && dbDataReader.GetName(6) == "Mandatsreferenz"
                && dbDataReader.GetName(7) == "Ausstellungsdatum"
                && dbDataReader.GetName(8) == "Lastschriftart"
                && dbDataReader.GetName(9) == "Zahlungsrythmus"
                && dbDataReader.GetName(10) == "LetzteVerwendung"
                && dbDataReader.GetName(11) == "Deaktiv"
                && dbDataReader.GetName(12) == "RowVersion"
                && dbDataReader.GetName(13) == "Umdeutungsmandat"
                && dbDataReader.GetName(14) == "Ps_Id_Gueltig"
                ;
        }

        /// <summary>
        /// Writes BankkontoMandatPocos one at a time with a freshly created, prepared command per
        /// poco and yields the returned rows mapped as BankkontoMandatPoco. It is lazy like the
        /// other InsertOrUpdatePrepared methods: each poco is written only when enumeration reaches
        /// it.
        /// </summary>
        public IEnumerable<BankkontoMandatPoco> InsertOrUpdatePreparedBankkontoMandat(IDatabaseConnection connection, IEnumerable<BankkontoMandatPoco> pocos)
        {
            // Null until the first poco arrives; the finally block relies on that to skip disposal
            // for an empty input.
            IDatabaseCommand preparedCommand = null;
            try
            {
                foreach (var poco in pocos)
                {
                    // The previous command is released before its replacement is created.
                    if (preparedCommand != null)
                    {
                        preparedCommand.Dispose();
                    }
                    preparedCommand = CreateInsertOrUpdateCommand(connection, poco);
                    preparedCommand.Prepare();
                    // The fifteen properties are bound only when valid. Example: a poco with ID,
                    // Deaktiv and LetzteVerwendung valid sets three parameters and leaves twelve
                    // as created.
                    if (poco.GetIsValidFast("ID")) preparedCommand["@ID"] = poco.ID;
                    if (poco.GetIsValidFast("Ps_Id")) preparedCommand["@Ps_Id"] = poco.Ps_Id;
                    if (poco.GetIsValidFast("Bk_Id")) preparedCommand["@Bk_Id"] = poco.Bk_Id;
                    if (poco.GetIsValidFast("Bezeichnung")) preparedCommand["@Bezeichnung"] = poco.Bezeichnung;
                    if (poco.GetIsValidFast("Bemerkung")) preparedCommand["@Bemerkung"] = poco.Bemerkung;
                    if (poco.GetIsValidFast("Hauptmandat")) preparedCommand["@Hauptmandat"] = poco.Hauptmandat;
                    if (poco.GetIsValidFast("Mandatsreferenz")) preparedCommand["@Mandatsreferenz"] = poco.Mandatsreferenz;
                    if (poco.GetIsValidFast("Ausstellungsdatum")) preparedCommand["@Ausstellungsdatum"] = poco.Ausstellungsdatum;
                    if (poco.GetIsValidFast("Lastschriftart")) preparedCommand["@Lastschriftart"] = poco.Lastschriftart;
                    if (poco.GetIsValidFast("Zahlungsrythmus")) preparedCommand["@Zahlungsrythmus"] = poco.Zahlungsrythmus;
                    if (poco.GetIsValidFast("LetzteVerwendung")) preparedCommand["@LetzteVerwendung"] = poco.LetzteVerwendung;
                    if (poco.GetIsValidFast("Deaktiv")) preparedCommand["@Deaktiv"] = poco.Deaktiv;
                    if (poco.GetIsValidFast("RowVersion")) preparedCommand["@RowVersion"] = poco.RowVersion;
                    if (poco.GetIsValidFast("Umdeutungsmandat")) preparedCommand["@Umdeutungsmandat"] = poco.Umdeutungsmandat;
                    if (poco.GetIsValidFast("Ps_Id_Gueltig")) preparedCommand["@Ps_Id_Gueltig"] = poco.Ps_Id_Gueltig;
                    // The reader stays open while this poco's results are yielded, but its rows
                    // have already been copied into a list by then.
                    using (var dbDataReader = connection.ExecuteReader(preparedCommand))
                    {
                        // Rows are accepted through IsREt_BankkontoMandat and mapped with the full
                        // factory. ToList finishes reading before any row is yielded.
                        foreach (var result in GetAll(dbDataReader, IsREt_BankkontoMandat, CreateNewREt_BankkontoMandatPoco).ToList())
                        {
                            yield return result;
                        }
                    }
                }
            }
            finally
            {
                // Disposal in finally covers normal completion, exceptions from the database and a
                // caller that stops enumerating early.
                if (preparedCommand != null)
                {
                    preparedCommand.Dispose();
                }
            }
        }

        /// <summary>
        /// Whole-table watcher for Person_Adresse rows as PersonAdressePoco. Like every watcher
        /// here, it adds only a row factory to WatcherBase and overrides Sql and Fill.
        /// </summary>
        private class PersonAdresseWatcher : WatcherBase<PersonAdressePoco>
        {
            /// <summary>
            /// The mapping delegate handed in by the creator; only the constructor assigns it.
            /// </summary>
            private Func<DbDataReader, PersonAdressePoco> _CreateNew;

            public PersonAdresseWatcher(IServiceLocator serviceLocator, Func<DbDataReader, PersonAdressePoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            /// <summary>
            /// Person_Adresse is selected with its default column list and no WHERE clause, so the
            /// statement covers every row of the table.
            /// </summary>
            protected override string Sql
            {
                get { return string.Format("SELECT {0} FROM {1}", Person_AdresseDefaulSqlColums, Person_AdresseTableName); }
            }

            /// <summary>
            /// GetAll receives IsPerson_Adresse as the layout check and the stored delegate as the
            /// mapper.
            /// </summary>
            protected override IEnumerable<PersonAdressePoco> Fill(DbDataReader dbDataReader)
            {
                return GetAll<PersonAdressePoco>(dbDataReader, IsPerson_Adresse, _CreateNew);
            }
        }

        /// <summary>
        /// Watches the Anrede table and maps its rows to AnredePoco through the supplied factory,
        /// with IsAnrede as the layout check.
        /// </summary>
        private class AnredeWatcher : WatcherBase<AnredePoco>
        {
            private Func<DbDataReader, AnredePoco> _CreateNew;

            /// <summary>
            /// base(serviceLocator) passes the locator on to WatcherBase, and the factory stays in
            /// this class.
            /// </summary>
            public AnredeWatcher(IServiceLocator serviceLocator, Func<DbDataReader, AnredePoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            /// <summary>
            /// The statement contains only the column list and the table name: no join, order or
            /// permission text is added for watchers.
            /// </summary>
            protected override string Sql
            {
                get { return string.Format("SELECT {0} FROM {1}", AnredeDefaulSqlColums, AnredeTableName); }
            }

            protected override IEnumerable<AnredePoco> Fill(DbDataReader dbDataReader)
            {
                return GetAll<AnredePoco>(dbDataReader, IsAnrede, _CreateNew);
            }
        }

        /// <summary>
        /// Watcher over the tBank_Kommunikation table, mapped to BankKommunikationPoco and checked
        /// with IstBank_Kommunikation.
        /// </summary>
        private class BankKommunikationWatcher : WatcherBase<BankKommunikationPoco>
        {
            private Func<DbDataReader, BankKommunikationPoco> _CreateNew;

            public BankKommunikationWatcher(IServiceLocator serviceLocator, Func<DbDataReader, BankKommunikationPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                // string.Format inserts the column list and the table name as they stand, so both
                // constants must already be valid SQL text.
                get { return string.Format("SELECT {0} FROM {1}", tBank_KommunikationDefaulSqlColums, tBank_KommunikationTableName); }
            }

            protected override IEnumerable<BankKommunikationPoco> Fill(DbDataReader dbDataReader)
            {
                // The generic argument fixes the poco type, so the factory and the check must both
                // fit BankKommunikationPoco.
                return GetAll<BankKommunikationPoco>(dbDataReader, IstBank_Kommunikation, _CreateNew);
            }
        }

        /// <summary>
        /// Watcher over Ansprechpartner_Zeit that yields AnsprechpartnerZeitPoco rows.
        /// </summary>
        private class AnsprechpartnerZeitWatcher : WatcherBase<AnsprechpartnerZeitPoco>
        {
            private Func<DbDataReader, AnsprechpartnerZeitPoco> _CreateNew;

            public AnsprechpartnerZeitWatcher(IServiceLocator serviceLocator, Func<DbDataReader, AnsprechpartnerZeitPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                // The whole table is selected, so the rows the watcher sees are not narrowed by
                // any permission hook.
                get { return string.Format("SELECT {0} FROM {1}", Ansprechpartner_ZeitDefaulSqlColums, Ansprechpartner_ZeitTableName); }
            }

            protected override IEnumerable<AnsprechpartnerZeitPoco> Fill(DbDataReader dbDataReader)
            {
                // IsAnsprechpartner_Zeit guards the column layout, and the stored factory does the
                // mapping.
                return GetAll<AnsprechpartnerZeitPoco>(dbDataReader, IsAnsprechpartner_Zeit, _CreateNew);
            }
        }

        /// <summary>
        /// Watcher over the tGemeinde_Bankkonto table, with rows mapped to GemeindeBankkontoPoco.
        /// </summary>
        private class GemeindeBankkontoWatcher : WatcherBase<GemeindeBankkontoPoco>
        {
            private Func<DbDataReader, GemeindeBankkontoPoco> _CreateNew;

            public GemeindeBankkontoWatcher(IServiceLocator serviceLocator, Func<DbDataReader, GemeindeBankkontoPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                // The statement selects every row with the default columns of tGemeinde_Bankkonto.
                get { return string.Format("SELECT {0} FROM {1}", tGemeinde_BankkontoDefaulSqlColums, tGemeinde_BankkontoTableName); }
            }

            protected override IEnumerable<GemeindeBankkontoPoco> Fill(DbDataReader dbDataReader)
            {
                // IstGemeinde_Bankkonto is the layout check handed to GetAll along with the
                // factory.
                return GetAll<GemeindeBankkontoPoco>(dbDataReader, IstGemeinde_Bankkonto, _CreateNew);
            }
        }

        /// <summary>
        /// Watcher over tKonzOrganGes, producing KonzOrganGesPoco objects.
        /// </summary>
        private class KonzOrganGesWatcher : WatcherBase<KonzOrganGesPoco>
        {
            private Func<DbDataReader, KonzOrganGesPoco> _CreateNew;

            public KonzOrganGesWatcher(IServiceLocator serviceLocator, Func<DbDataReader, KonzOrganGesPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                // The same SELECT shape as every watcher here: the default columns from the table,
                // with nothing appended.
                get { return string.Format("SELECT {0} FROM {1}", tKonzOrganGesDefaulSqlColums, tKonzOrganGesTableName); }
            }

            protected override IEnumerable<KonzOrganGesPoco> Fill(DbDataReader dbDataReader)
            {
                // GetAll is called with IstKonzOrganGes and the delegate kept by the constructor.
                return GetAll<KonzOrganGesPoco>(dbDataReader, IstKonzOrganGes, _CreateNew);
            }
        }

        /// <summary>
        /// Watcher over tBank_Adresse, producing BankAdressePoco rows.
        /// </summary>
        private class BankAdresseWatcher : WatcherBase<BankAdressePoco>
        {
            private Func<DbDataReader, BankAdressePoco> _CreateNew;

            public BankAdresseWatcher(IServiceLocator serviceLocator, Func<DbDataReader, BankAdressePoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                // The whole tBank_Adresse table is selected, unfiltered and unordered.
                get { return string.Format("SELECT {0} FROM {1}", tBank_AdresseDefaulSqlColums, tBank_AdresseTableName); }
            }

            protected override IEnumerable<BankAdressePoco> Fill(DbDataReader dbDataReader)
            {
                // IstBank_Adresse checks the layout, and the stored factory maps each row.
                return GetAll<BankAdressePoco>(dbDataReader, IstBank_Adresse, _CreateNew);
            }
        }

        /// <summary>
        /// Watcher over Mandant_Zeit that produces MandantZeitPoco objects.
        /// </summary>
        private class MandantZeitWatcher : WatcherBase<MandantZeitPoco>
        {
            private Func<DbDataReader, MandantZeitPoco> _CreateNew;

            public MandantZeitWatcher(IServiceLocator serviceLocator, Func<DbDataReader, MandantZeitPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                // No ORDER BY is added, so callers cannot rely on any row order from this watcher.
                get { return string.Format("SELECT {0} FROM {1}", Mandant_ZeitDefaulSqlColums, Mandant_ZeitTableName); }
            }

            protected override IEnumerable<MandantZeitPoco> Fill(DbDataReader dbDataReader)
            {
                // IsMandant_Zeit and the stored factory are passed through to GetAll.
                return GetAll<MandantZeitPoco>(dbDataReader, IsMandant_Zeit, _CreateNew);
            }
        }

        /// <summary>
        /// Watcher over Person_Bankkonto, mapped to PersonBankkontoPoco. The template reads for the
        /// same table further down go through separate code.
        /// </summary>
        private class PersonBankkontoWatcher : WatcherBase<PersonBankkontoPoco>
        {
            private Func<DbDataReader, PersonBankkontoPoco> _CreateNew;

            public PersonBankkontoWatcher(IServiceLocator serviceLocator, Func<DbDataReader, PersonBankkontoPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                // Selects all Person_Bankkonto rows with the default columns. Person_BankkontoJoin
                // is not applied here, unlike in the template reads.
                get { return string.Format("SELECT {0} FROM {1}", Person_BankkontoDefaulSqlColums, Person_BankkontoTableName); }
            }

            protected override IEnumerable<PersonBankkontoPoco> Fill(DbDataReader dbDataReader)
            {
                // IsPerson_Bankkonto is the layout check, and the mapping is the factory given at
                // construction.
                return GetAll<PersonBankkontoPoco>(dbDataReader, IsPerson_Bankkonto, _CreateNew);
            }
        }

        /// <summary>
        /// Watcher over tBankAnsprechpartner, producing BankAnsprechpartnerPoco objects.
        /// </summary>
        private class BankAnsprechpartnerWatcher : WatcherBase<BankAnsprechpartnerPoco>
        {
            private Func<DbDataReader, BankAnsprechpartnerPoco> _CreateNew;

            public BankAnsprechpartnerWatcher(IServiceLocator serviceLocator, Func<DbDataReader, BankAnsprechpartnerPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                // The default column list and the table name are the only parts of the statement.
                get { return string.Format("SELECT {0} FROM {1}", tBankAnsprechpartnerDefaulSqlColums, tBankAnsprechpartnerTableName); }
            }

            protected override IEnumerable<BankAnsprechpartnerPoco> Fill(DbDataReader dbDataReader)
            {
                // IstBankAnsprechpartner guards the layout before the stored factory's output is
                // returned.
                return GetAll<BankAnsprechpartnerPoco>(dbDataReader, IstBankAnsprechpartner, _CreateNew);
            }
        }

        /// <summary>
        /// Watcher over Kommunikationsmittel, producing KommunikationsmittelPoco rows.
        /// </summary>
        private class KommunikationsmittelWatcher : WatcherBase<KommunikationsmittelPoco>
        {
            private Func<DbDataReader, KommunikationsmittelPoco> _CreateNew;

            public KommunikationsmittelWatcher(IServiceLocator serviceLocator, Func<DbDataReader, KommunikationsmittelPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                // Reads the whole Kommunikationsmittel table with its default columns.
                get { return string.Format("SELECT {0} FROM {1}", KommunikationsmittelDefaulSqlColums, KommunikationsmittelTableName); }
            }

            protected override IEnumerable<KommunikationsmittelPoco> Fill(DbDataReader dbDataReader)
            {
                // GetAll receives IsKommunikationsmittel and the stored factory.
                return GetAll<KommunikationsmittelPoco>(dbDataReader, IsKommunikationsmittel, _CreateNew);
            }
        }

        /// <summary>
        /// Watcher over tFinanzamt_Bankkonto, mapped to FinanzamtBankkontoPoco.
        /// </summary>
        private class FinanzamtBankkontoWatcher : WatcherBase<FinanzamtBankkontoPoco>
        {
            private Func<DbDataReader, FinanzamtBankkontoPoco> _CreateNew;

            public FinanzamtBankkontoWatcher(IServiceLocator serviceLocator, Func<DbDataReader, FinanzamtBankkontoPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                // Selects every tFinanzamt_Bankkonto row with no restriction.
                get { return string.Format("SELECT {0} FROM {1}", tFinanzamt_BankkontoDefaulSqlColums, tFinanzamt_BankkontoTableName); }
            }

            protected override IEnumerable<FinanzamtBankkontoPoco> Fill(DbDataReader dbDataReader)
            {
                // IstFinanzamt_Bankkonto checks the layout, and the constructor's delegate maps
                // each row.
                return GetAll<FinanzamtBankkontoPoco>(dbDataReader, IstFinanzamt_Bankkonto, _CreateNew);
            }
        }

        /// <summary>
        /// Watcher over tGemeinde_Hebesatz, producing GemeindeHebesatzPoco objects.
        /// </summary>
        private class GemeindeHebesatzWatcher : WatcherBase<GemeindeHebesatzPoco>
        {
            private Func<DbDataReader, GemeindeHebesatzPoco> _CreateNew;

            public GemeindeHebesatzWatcher(IServiceLocator serviceLocator, Func<DbDataReader, GemeindeHebesatzPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                // The whole tGemeinde_Hebesatz table is selected with its default columns.
                get { return string.Format("SELECT {0} FROM {1}", tGemeinde_HebesatzDefaulSqlColums, tGemeinde_HebesatzTableName); }
            }

            protected override IEnumerable<GemeindeHebesatzPoco> Fill(DbDataReader dbDataReader)
            {
                // IstGemeinde_Hebesatz is the layout check used for the watcher's rows.
                return GetAll<GemeindeHebesatzPoco>(dbDataReader, IstGemeinde_Hebesatz, _CreateNew);
            }
        }

        /// <summary>
        /// Watcher over Person_Wirtschaftsjahr, producing PersonWirtschaftsjahrPoco rows.
        /// </summary>
        private class PersonWirtschaftsjahrWatcher : WatcherBase<PersonWirtschaftsjahrPoco>
        {
            private Func<DbDataReader, PersonWirtschaftsjahrPoco> _CreateNew;

            public PersonWirtschaftsjahrWatcher(IServiceLocator serviceLocator, Func<DbDataReader, PersonWirtschaftsjahrPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                // Unfiltered SELECT of the default Person_Wirtschaftsjahr columns.
                get { return string.Format("SELECT {0} FROM {1}", Person_WirtschaftsjahrDefaulSqlColums, Person_WirtschaftsjahrTableName); }
            }

            protected override IEnumerable<PersonWirtschaftsjahrPoco> Fill(DbDataReader dbDataReader)
            {
                // IsPerson_Wirtschaftsjahr and the stored factory go to GetAll.
                return GetAll<PersonWirtschaftsjahrPoco>(dbDataReader, IsPerson_Wirtschaftsjahr, _CreateNew);
            }
        }

        /// <summary>
        /// Watcher over LAP_Zeit, producing LAPZeitPoco objects.
        /// </summary>
        private class LAPZeitWatcher : WatcherBase<LAPZeitPoco>
        {
            private Func<DbDataReader, LAPZeitPoco> _CreateNew;

            public LAPZeitWatcher(IServiceLocator serviceLocator, Func<DbDataReader, LAPZeitPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                // Every LAP_Zeit row is selected with its default columns.
                get { return string.Format("SELECT {0} FROM {1}", LAP_ZeitDefaulSqlColums, LAP_ZeitTableName); }
            }

            protected override IEnumerable<LAPZeitPoco> Fill(DbDataReader dbDataReader)
            {
                // IsLAP_Zeit is the layout check, and the factory given at construction is the
                // mapper.
                return GetAll<LAPZeitPoco>(dbDataReader, IsLAP_Zeit, _CreateNew);
            }
        }

        /// <summary>
        /// Watcher over tBank, producing BankPoco rows. tBankJoin and GettBankOrderBy are not used
        /// in its statement.
        /// </summary>
        private class BankWatcher : WatcherBase<BankPoco>
        {
            private Func<DbDataReader, BankPoco> _CreateNew;

            public BankWatcher(IServiceLocator serviceLocator, Func<DbDataReader, BankPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                // Selects all tBank rows with tBankDefaulSqlColums and nothing appended.
                get { return string.Format("SELECT {0} FROM {1}", tBankDefaulSqlColums, tBankTableName); }
            }

            protected override IEnumerable<BankPoco> Fill(DbDataReader dbDataReader)
            {
                // IstBank checks the layout of the bank result set before mapping.
                return GetAll<BankPoco>(dbDataReader, IstBank, _CreateNew);
            }
        }

        /// <summary>
        /// Watcher that fills PersonPoco objects from the Person_v4 table rather than from a table
        /// named Person.
        /// </summary>
        private class PersonWatcher : WatcherBase<PersonPoco>
        {
            private Func<DbDataReader, PersonPoco> _CreateNew;

            public PersonWatcher(IServiceLocator serviceLocator, Func<DbDataReader, PersonPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                // The column list and table name both come from the Person_v4 constants, so
                // changing the source table means changing both.
                get { return string.Format("SELECT {0} FROM {1}", Person_v4DefaulSqlColums, Person_v4TableName); }
            }

            protected override IEnumerable<PersonPoco> Fill(DbDataReader dbDataReader)
            {
                // IsPerson_v4 is the layout check matching the Person_v4 columns.
                return GetAll<PersonPoco>(dbDataReader, IsPerson_v4, _CreateNew);
            }
        }

        /// <summary>
        /// Watcher over tGemeinde_Typ, producing GemeindeTypPoco objects.
        /// </summary>
        private class GemeindeTypWatcher : WatcherBase<GemeindeTypPoco>
        {
            private Func<DbDataReader, GemeindeTypPoco> _CreateNew;

            public GemeindeTypWatcher(IServiceLocator serviceLocator, Func<DbDataReader, GemeindeTypPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                // Selects every tGemeinde_Typ row with its default columns.
                get { return string.Format("SELECT {0} FROM {1}", tGemeinde_TypDefaulSqlColums, tGemeinde_TypTableName); }
            }

            protected override IEnumerable<GemeindeTypPoco> Fill(DbDataReader dbDataReader)
            {
                // IstGemeinde_Typ and the stored factory go to GetAll.
                return GetAll<GemeindeTypPoco>(dbDataReader, IstGemeinde_Typ, _CreateNew);
            }
        }

        /// <summary>
        /// Watcher over the Adresse table, producing AdressePoco rows.
        /// </summary>
        private class AdresseWatcher : WatcherBase<AdressePoco>
        {
            private Func<DbDataReader, AdressePoco> _CreateNew;

            public AdresseWatcher(IServiceLocator serviceLocator, Func<DbDataReader, AdressePoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                // The whole Adresse table is selected with no join or filter.
                get { return string.Format("SELECT {0} FROM {1}", AdresseDefaulSqlColums, AdresseTableName); }
            }

            protected override IEnumerable<AdressePoco> Fill(DbDataReader dbDataReader)
            {
                // IsAdresse guards the layout, and the delegate from the constructor maps each
                // row.
                return GetAll<AdressePoco>(dbDataReader, IsAdresse, _CreateNew);
            }
        }

        /// <summary>
        /// Watcher over Kind_Zeit, producing KindZeitPoco objects.
        /// </summary>
        private class KindZeitWatcher : WatcherBase<KindZeitPoco>
        {
            private Func<DbDataReader, KindZeitPoco> _CreateNew;

            public KindZeitWatcher(IServiceLocator serviceLocator, Func<DbDataReader, KindZeitPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                // Unfiltered, unordered SELECT of the default Kind_Zeit columns.
                get { return string.Format("SELECT {0} FROM {1}", Kind_ZeitDefaulSqlColums, Kind_ZeitTableName); }
            }

            protected override IEnumerable<KindZeitPoco> Fill(DbDataReader dbDataReader)
            {
                // IsKind_Zeit is the layout check used here.
                return GetAll<KindZeitPoco>(dbDataReader, IsKind_Zeit, _CreateNew);
            }
        }

        /// <summary>
        /// Watcher that fills NotizArtPoco objects from the RE_NotizArt table.
        /// </summary>
        private class NotizArtWatcher : WatcherBase<NotizArtPoco>
        {
            private Func<DbDataReader, NotizArtPoco> _CreateNew;

            public NotizArtWatcher(IServiceLocator serviceLocator, Func<DbDataReader, NotizArtPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                // Selects every RE_NotizArt row. Unlike GetAllNotizArt, it adds no join and no
                // order.
                get { return string.Format("SELECT {0} FROM {1}", RE_NotizArtDefaulSqlColums, RE_NotizArtTableName); }
            }

            protected override IEnumerable<NotizArtPoco> Fill(DbDataReader dbDataReader)
            {
                // IsRE_NotizArt is the same check that GetAllNotizArt passes to ReadAll.
                return GetAll<NotizArtPoco>(dbDataReader, IsRE_NotizArt, _CreateNew);
            }
        }

        /// <summary>
        /// Watcher over tKonsBetWjDaten, producing KonsBetWjDatenPoco rows.
        /// </summary>
        private class KonsBetWjDatenWatcher : WatcherBase<KonsBetWjDatenPoco>
        {
            private Func<DbDataReader, KonsBetWjDatenPoco> _CreateNew;

            public KonsBetWjDatenWatcher(IServiceLocator serviceLocator, Func<DbDataReader, KonsBetWjDatenPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                // The whole tKonsBetWjDaten table is selected with its default columns.
                get { return string.Format("SELECT {0} FROM {1}", tKonsBetWjDatenDefaulSqlColums, tKonsBetWjDatenTableName); }
            }

            protected override IEnumerable<KonsBetWjDatenPoco> Fill(DbDataReader dbDataReader)
            {
                // IstKonsBetWjDaten checks the layout before the stored factory maps each row.
                return GetAll<KonsBetWjDatenPoco>(dbDataReader, IstKonsBetWjDaten, _CreateNew);
            }
        }

        /// <summary>
        /// Watcher over tFinanzamtAnsprechpartner, producing FinanzamtAnsprechpartnerPoco objects.
        /// </summary>
        private class FinanzamtAnsprechpartnerWatcher : WatcherBase<FinanzamtAnsprechpartnerPoco>
        {
            private Func<DbDataReader, FinanzamtAnsprechpartnerPoco> _CreateNew;

            public FinanzamtAnsprechpartnerWatcher(IServiceLocator serviceLocator, Func<DbDataReader, FinanzamtAnsprechpartnerPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                // Selects every tFinanzamtAnsprechpartner row, unfiltered.
                get { return string.Format("SELECT {0} FROM {1}", tFinanzamtAnsprechpartnerDefaulSqlColums, tFinanzamtAnsprechpartnerTableName); }
            }

            protected override IEnumerable<FinanzamtAnsprechpartnerPoco> Fill(DbDataReader dbDataReader)
            {
                // IstFinanzamtAnsprechpartner and the stored factory are handed to GetAll.
                return GetAll<FinanzamtAnsprechpartnerPoco>(dbDataReader, IstFinanzamtAnsprechpartner, _CreateNew);
            }
        }

        /// <summary>
        /// Watcher over the Zeitraum table, producing ZeitraumPoco rows.
        /// </summary>
        private class ZeitraumWatcher : WatcherBase<ZeitraumPoco>
        {
            private Func<DbDataReader, ZeitraumPoco> _CreateNew;

            public ZeitraumWatcher(IServiceLocator serviceLocator, Func<DbDataReader, ZeitraumPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                // The default Zeitraum columns are selected for the whole table.
                get { return string.Format("SELECT {0} FROM {1}", ZeitraumDefaulSqlColums, ZeitraumTableName); }
            }

            protected override IEnumerable<ZeitraumPoco> Fill(DbDataReader dbDataReader)
            {
                // IsZeitraum guards the layout of the watcher's result set.
                return GetAll<ZeitraumPoco>(dbDataReader, IsZeitraum, _CreateNew);
            }
        }

        /// <summary>
        /// Watcher over tKonsBeteiligung, producing KonsBeteiligungPoco objects.
        /// </summary>
        private class KonsBeteiligungWatcher : WatcherBase<KonsBeteiligungPoco>
        {
            private Func<DbDataReader, KonsBeteiligungPoco> _CreateNew;

            public KonsBeteiligungWatcher(IServiceLocator serviceLocator, Func<DbDataReader, KonsBeteiligungPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                // Selects all tKonsBeteiligung rows with the default columns and nothing appended.
                get { return string.Format("SELECT {0} FROM {1}", tKonsBeteiligungDefaulSqlColums, tKonsBeteiligungTableName); }
            }

            protected override IEnumerable<KonsBeteiligungPoco> Fill(DbDataReader dbDataReader)
            {
                // IstKonsBeteiligung is the check, and the constructor's delegate is the mapper.
                return GetAll<KonsBeteiligungPoco>(dbDataReader, IstKonsBeteiligung, _CreateNew);
            }
        }

        /// <summary>
        /// Watcher over tGemeindeAnsprechpartner, producing GemeindeAnsprechpartnerPoco rows.
        /// </summary>
        private class GemeindeAnsprechpartnerWatcher : WatcherBase<GemeindeAnsprechpartnerPoco>
        {
            private Func<DbDataReader, GemeindeAnsprechpartnerPoco> _CreateNew;

            public GemeindeAnsprechpartnerWatcher(IServiceLocator serviceLocator, Func<DbDataReader, GemeindeAnsprechpartnerPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                // Every tGemeindeAnsprechpartner row is selected, in the order the database
                // returns them.
                get { return string.Format("SELECT {0} FROM {1}", tGemeindeAnsprechpartnerDefaulSqlColums, tGemeindeAnsprechpartnerTableName); }
            }

            protected override IEnumerable<GemeindeAnsprechpartnerPoco> Fill(DbDataReader dbDataReader)
            {
                // IstGemeindeAnsprechpartner checks the layout before mapping.
                return GetAll<GemeindeAnsprechpartnerPoco>(dbDataReader, IstGemeindeAnsprechpartner, _CreateNew);
            }
        }

        /// <summary>
        /// Watcher over the KostKKK table, producing KostKKKPoco objects.
        /// </summary>
        private class KostKKKWatcher : WatcherBase<KostKKKPoco>
        {
            private Func<DbDataReader, KostKKKPoco> _CreateNew;

            public KostKKKWatcher(IServiceLocator serviceLocator, Func<DbDataReader, KostKKKPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                // Selects the whole KostKKK table with its default column list.
                get { return string.Format("SELECT {0} FROM {1}", KostKKKDefaulSqlColums, KostKKKTableName); }
            }

            protected override IEnumerable<KostKKKPoco> Fill(DbDataReader dbDataReader)
            {
                // IsKostKKK and the stored factory go to GetAll.
                return GetAll<KostKKKPoco>(dbDataReader, IsKostKKK, _CreateNew);
            }
        }

        /// <summary>
        /// Watcher over tFinanzamt_Kommunikation, producing FinanzamtKommunikationPoco rows.
        /// </summary>
        private class FinanzamtKommunikationWatcher : WatcherBase<FinanzamtKommunikationPoco>
        {
            private Func<DbDataReader, FinanzamtKommunikationPoco> _CreateNew;

            public FinanzamtKommunikationWatcher(IServiceLocator serviceLocator, Func<DbDataReader, FinanzamtKommunikationPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                // Unfiltered SELECT of the default tFinanzamt_Kommunikation columns.
                get { return string.Format("SELECT {0} FROM {1}", tFinanzamt_KommunikationDefaulSqlColums, tFinanzamt_KommunikationTableName); }
            }

            protected override IEnumerable<FinanzamtKommunikationPoco> Fill(DbDataReader dbDataReader)
            {
                // IstFinanzamt_Kommunikation guards the layout for this watcher.
                return GetAll<FinanzamtKommunikationPoco>(dbDataReader, IstFinanzamt_Kommunikation, _CreateNew);
            }
        }

        /// <summary>
        /// Watcher over the Kommunikation table, producing KommunikationPoco objects. It is the
        /// last of the whole-table watchers.
        /// </summary>
        private class KommunikationWatcher : WatcherBase<KommunikationPoco>
        {
            private Func<DbDataReader, KommunikationPoco> _CreateNew;

            public KommunikationWatcher(IServiceLocator serviceLocator, Func<DbDataReader, KommunikationPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                // Every Kommunikation row is selected with the default columns.
                get { return string.Format("SELECT {0} FROM {1}", KommunikationDefaulSqlColums, KommunikationTableName); }
            }

            protected override IEnumerable<KommunikationPoco> Fill(DbDataReader dbDataReader)
            {
                // IsKommunikation is the layout check, and the stored delegate maps each row.
                return GetAll<KommunikationPoco>(dbDataReader, IsKommunikation, _CreateNew);
            }
        }

        /// <summary>
        /// Reads the DokumentInfo rows whose DI_Id equals dI_Id. The join, permission and order-by
        /// hooks are combined into one statement, and the work runs inside ExceptionManager.Process
        /// with an empty sequence passed as the fallback argument.
        /// </summary>
        public IEnumerable<DokumentInfoPoco> GetAllDokumentInfo(IDatabaseConnection connection, int dI_Id)
        {
            return ExceptionManager.Process(() =>
            {
                // The permission text is inserted right after the DI_Id comparison with no
                // connector. A non-empty value must therefore begin with its own leading space and
                // AND, unlike the hooks merged by FilterCondition.
                string permissionSql = GeneratePermissionSqlDokumentInfo();
                // The order-by hook starts from an empty default. If it still returns an empty
                // string, the ORDER BY keyword is left out altogether.
                string orderByStatement = GetDokumentInfoOrderBy("");
                // Example: with an empty join, permission and order, the text is "SELECT <columns>
                // FROM <table> WHERE [dbo].[DokumentInfo].[DI_Id] = @DI_Id". If the hook returns
                // "X", the text ends in " ORDER BY X". The join text sits directly after the table
                // name, so it also needs its own leading space.
                string sql = string.Format("SELECT {0} FROM {1}{2} WHERE [dbo].[DokumentInfo].[DI_Id] = @DI_Id{3}{4}{5}",
                    DokumentInfoDefaulSqlColums, DokumentInfoTableName, DokumentInfoJoin, permissionSql,
                    string.IsNullOrEmpty(orderByStatement) ? "" : " ORDER BY ", orderByStatement);
                // The id goes to the database as an Int32 parameter named @DI_Id, not as text
                // inside the SQL. Its value is supplied through the delegate.
                using (var dbDataReader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default,
                    connection.CreateParameter("@DI_Id", () => dI_Id, DbType.Int32, 4, 10, 0)))
                {
                    // ToList reads every row before the using block disposes the reader. Returning
                    // the unmaterialised sequence could leave it to be enumerated after disposal.
                    return GetAll(dbDataReader, IsDokumentInfo, CreateNewDokumentInfoPoco).ToList();
                }
            }, Enumerable.Empty<DokumentInfoPoco>());
        }

        #region Personalie

        /// <summary>
        /// Appended directly to PersonalieTableName in the template reads and the stream, so an
        /// override needs its own leading space.
        /// </summary>
        protected virtual string PersonalieJoin { get { return ""; } }

        /// <summary>
        /// Permission hook for Personalie. FilterCondition joins its text with AND in front of the
        /// template's condition, so it must be a bare condition without a leading AND.
        /// </summary>
        protected virtual string GeneratePermissionSqlPersonalie() { return ""; }

        /// <summary>
        /// Template factory for Personalie. A null template or null ValidProperties maps all
        /// thirty-four columns through CreateNewPersonaliePoco; otherwise only the marked
        /// properties are read and the rest keep their defaults.
        /// </summary>
        protected PersonaliePoco CreateNewPersonaliePocoByTemplate(DbDataReader dbDataReader, PersonaliePoco template)
        {
            // This fallback pairs with ColumnsFromTemplate returning the full default list for the
            // same kinds of template, so the full factory always meets a full column set.
            if (template == null || template.ValidProperties == null) return CreateNewPersonaliePoco(dbDataReader);
            var poco = new PersonaliePoco();
            // The checks follow the column order given in
            // GetPersonalieDefaulSqlColumsFromTemplate, so the SELECT and this mapping cover the
            // same set of properties.
            if (template.GetIsValidFast("Pl_Id")) poco.Pl_Id = dbDataReader.GetInt32("Pl_Id");
            if (template.GetIsValidFast("Ps_Id")) poco.Ps_Id = dbDataReader.GetNullableInt32("Ps_Id");
            if (template.GetIsValidFast("Pl_Name")) poco.Pl_Name = dbDataReader.GetString("Pl_Name");
            if (template.GetIsValidFast("Pl_Vorname")) poco.Pl_Vorname = dbDataReader.GetString("Pl_Vorname");
            if (template.GetIsValidFast("Pl_Titel")) poco.Pl_Titel = dbDataReader.GetString("Pl_Titel");
            if (template.GetIsValidFast("Pl_Art")) poco.Pl_Art = dbDataReader.GetNullableInt16("Pl_Art");
            if (template.GetIsValidFast("Pl_Berufsbezeichnung")) poco.Pl_Berufsbezeichnung = dbDataReader.GetString("Pl_Berufsbezeichnung");
            if (template.GetIsValidFast("Pl_FamilienstandId")) poco.Pl_FamilienstandId = dbDataReader.GetNullableInt32("Pl_FamilienstandId");
            if (template.GetIsValidFast("Pl_Familienstand_Seit")) poco.Pl_Familienstand_Seit = dbDataReader.GetString("Pl_Familienstand_Seit");
            if (template.GetIsValidFast("Rel_Id")) poco.Rel_Id = dbDataReader.GetNullableInt32("Rel_Id");
            if (template.GetIsValidFast("ddGueltigAb")) poco.ddGueltigAb = dbDataReader.GetNullableDateTime("ddGueltigAb");
            if (template.GetIsValidFast("Pl_UStSollversteuerung")) poco.Pl_UStSollversteuerung = dbDataReader.GetNullableInt16("Pl_UStSollversteuerung");
            if (template.GetIsValidFast("Pl_DebitorenNr")) poco.Pl_DebitorenNr = dbDataReader.GetNullableInt32("Pl_DebitorenNr");
            if (template.GetIsValidFast("Pl_Bezeichnung")) poco.Pl_Bezeichnung = dbDataReader.GetString("Pl_Bezeichnung");
            if (template.GetIsValidFast("dbDauerfrVerl")) poco.dbDauerfrVerl = dbDataReader.GetNullableInt16("dbDauerfrVerl");
            if (template.GetIsValidFast("diFristUStVor")) poco.diFristUStVor = dbDataReader.GetNullableInt16("diFristUStVor");
            if (template.GetIsValidFast("diFristLStAnm")) poco.diFristLStAnm = dbDataReader.GetNullableInt16("diFristLStAnm");
            if (template.GetIsValidFast("diPostvollmacht")) poco.diPostvollmacht = dbDataReader.GetNullableInt16("diPostvollmacht");
            if (template.GetIsValidFast("Pl_Unternehmensart")) poco.Pl_Unternehmensart = dbDataReader.GetString("Pl_Unternehmensart");
            if (template.GetIsValidFast("flBundesland")) poco.flBundesland = dbDataReader.GetNullableInt32("flBundesland");
            if (template.GetIsValidFast("dlLZBFirmennr")) poco.dlLZBFirmennr = dbDataReader.GetNullableInt32("dlLZBFirmennr");
            if (template.GetIsValidFast("dcOrtGeschaeftsltg")) poco.dcOrtGeschaeftsltg = dbDataReader.GetString("dcOrtGeschaeftsltg");
            if (template.GetIsValidFast("dcGesetzlVertret1")) poco.dcGesetzlVertret1 = dbDataReader.GetString("dcGesetzlVertret1");
            if (template.GetIsValidFast("dcGesetzlVertret2")) poco.dcGesetzlVertret2 = dbDataReader.GetString("dcGesetzlVertret2");
            if (template.GetIsValidFast("dcOrtDesSitzes")) poco.dcOrtDesSitzes = dbDataReader.GetString("dcOrtDesSitzes");
            if (template.GetIsValidFast("dcETIN")) poco.dcETIN = dbDataReader.GetString("dcETIN");
            if (template.GetIsValidFast("dcGesellschaftszweck")) poco.dcGesellschaftszweck = dbDataReader.GetString("dcGesellschaftszweck");
            if (template.GetIsValidFast("diUStVABeginn")) poco.diUStVABeginn = dbDataReader.GetNullableInt16("diUStVABeginn");
            if (template.GetIsValidFast("ddFamStandSeit")) poco.ddFamStandSeit = dbDataReader.GetNullableDateTime("ddFamStandSeit");
            if (template.GetIsValidFast("CreditorIdentifier")) poco.CreditorIdentifier = dbDataReader.GetString("CreditorIdentifier");
            // RowVersion is read in the middle of the sequence, matching its position in the
            // column lists and in IsPersonalie.
            if (template.GetIsValidFast("RowVersion")) poco.RowVersion = dbDataReader.GetBinary("RowVersion");
            if (template.GetIsValidFast("dlMonatSollIstverst")) poco.dlMonatSollIstverst = dbDataReader.GetNullableInt32("dlMonatSollIstverst");
            if (template.GetIsValidFast("flRelSchluessel")) poco.flRelSchluessel = dbDataReader.GetNullableInt32("flRelSchluessel");
            if (template.GetIsValidFast("KiStSatz")) poco.KiStSatz = dbDataReader.GetNullableDecimal("KiStSatz");
            return poco;
        }

        /// <summary>
        /// Delegates to ColumnsFromTemplate with Personalie's default list, its table name and all
        /// thirty-four column names in mapping order. Any column missing from this list can never
        /// be selected by a template read.
        /// </summary>
        protected static string GetPersonalieDefaulSqlColumsFromTemplate(PersonaliePoco template)
        {
            return ColumnsFromTemplate(template, PersonalieDefaulSqlColums, PersonalieTableName, "Pl_Id", "Ps_Id", "Pl_Name", "Pl_Vorname", "Pl_Titel", "Pl_Art", "Pl_Berufsbezeichnung", "Pl_FamilienstandId", "Pl_Familienstand_Seit", "Rel_Id", "ddGueltigAb", "Pl_UStSollversteuerung", "Pl_DebitorenNr", "Pl_Bezeichnung", "dbDauerfrVerl", "diFristUStVor", "diFristLStAnm", "diPostvollmacht", "Pl_Unternehmensart", "flBundesland", "dlLZBFirmennr", "dcOrtGeschaeftsltg", "dcGesetzlVertret1", "dcGesetzlVertret2", "dcOrtDesSitzes", "dcETIN", "dcGesellschaftszweck", "diUStVABeginn", "ddFamStandSeit", "CreditorIdentifier", "RowVersion", "dlMonatSollIstverst", "flRelSchluessel", "KiStSatz");
        }

        /// <summary>
        /// Column metadata for PersonaliePoco, looked up by the poco's type name, with every member
        /// mapped to PersonalieTableName because the lambda ignores its argument. FilterCondition
        /// passes it to the condition creator.
        /// </summary>
        public IDatabaseTableColumnInformation GetPersonalieDatabaseTableColumnInformation
        {
            get { return DatabaseTableColumnInformationCreator.GetDatabaseTableColumnInformation(nameof(PersonaliePoco), m => PersonalieTableName); }
        }

        /// <summary>
        /// Builds the Personalie WHERE condition. With includePermissions false, the hook is
        /// skipped entirely by passing null; with the default true,
        /// GeneratePermissionSqlPersonalie's text is merged in, even when it is empty.
        /// </summary>
        public DatabaseConditionResult GetPersonalieFilterCondition(IDatabaseConnection connection, PersonaliePoco filterTemplate, bool includePermissions = true)
        {
            return FilterCondition(connection, filterTemplate, GetPersonalieDatabaseTableColumnInformation, includePermissions ? GeneratePermissionSqlPersonalie() : null);
        }

        /// <summary>
        /// Reads the Personalie rows that match the template. The template's filter conditions form
        /// the WHERE clause, and its valid properties choose both the selected columns and the
        /// properties filled. PersonalieJoin is appended to the table name.
        /// </summary>
        public IEnumerable<PersonaliePoco> GetPersonalieByTemplate(IDatabaseConnection connection, PersonaliePoco template)
        {
            return ExceptionManager.Process(() => ReadByTemplate(connection, template, GetPersonalieFilterCondition(connection, template, true),
                GetPersonalieDefaulSqlColumsFromTemplate(template), PersonalieTableName + PersonalieJoin, CreateNewPersonaliePocoByTemplate), Enumerable.Empty<PersonaliePoco>());
        }

        /// <summary>
        /// Stream form of the same read. The filter condition is built later inside
        /// StreamByTemplate, on the connection handed to its lambda, so no connection is taken
        /// here; on the fallback path the result is a null stream.
        /// </summary>
        public Stream GetPersonalieByTemplateAsStream(PersonaliePoco template, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() => StreamByTemplate(template, connection => GetPersonalieFilterCondition(connection, template, true),
                GetPersonalieDefaulSqlColumsFromTemplate(template), PersonalieTableName + PersonalieJoin, CreateNewPersonaliePocoByTemplate, extendedDataAction, extendedDataContext), (Stream)null);
        }

        #endregion

        #region Person_Bankkonto

        /// <summary>
        /// Filter condition for Person_Bankkonto, built from its column metadata and permission
        /// hook in the same way as the other FilterCondition wrappers.
        /// </summary>
        public DatabaseConditionResult GetPersonBankkontoFilterCondition(IDatabaseConnection connection, PersonBankkontoPoco filterTemplate, bool includePermissions = true)
        {
            return FilterCondition(connection, filterTemplate, GetPerson_BankkontoDatabaseTableColumnInformation, includePermissions ? GeneratePermissionSqlPerson_Bankkonto() : null);
        }

        /// <summary>
        /// Template read for Person_Bankkonto. It selects the template's columns from
        /// Person_BankkontoTableName plus its join and maps rows with the Person_Bankkonto template
        /// factory.
        /// </summary>
        public IEnumerable<PersonBankkontoPoco> GetPersonBankkontoByTemplate(IDatabaseConnection connection, PersonBankkontoPoco template)
        {
            return ExceptionManager.Process(() => ReadByTemplate(connection, template, GetPersonBankkontoFilterCondition(connection, template, true),
                GetPerson_BankkontoDefaulSqlColumsFromTemplate(template), Person_BankkontoTableName + Person_BankkontoJoin, CreateNewPerson_BankkontoPocoByTemplate), Enumerable.Empty<PersonBankkontoPoco>());
        }

        /// <summary>
        /// Counted stream read for Person_Bankkonto. The condition lambda captures the template and
        /// runs once a connection exists.
        /// </summary>
        public Stream GetPersonBankkontoByTemplateAsStream(PersonBankkontoPoco template, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() => StreamByTemplate(template, connection => GetPersonBankkontoFilterCondition(connection, template, true),
                GetPerson_BankkontoDefaulSqlColumsFromTemplate(template), Person_BankkontoTableName + Person_BankkontoJoin, CreateNewPerson_BankkontoPocoByTemplate, extendedDataAction, extendedDataContext), (Stream)null);
        }

        #endregion

        #region Person_Kommunikation

        /// <summary>
        /// Join text for Person_Kommunikation reads. It is concatenated straight onto the table
        /// name, so an override starts with a space.
        /// </summary>
        protected virtual string Person_KommunikationJoin { get { return ""; } }

        /// <summary>
        /// Permission hook for Person_Kommunikation. The empty default still passes through
        /// FilterCondition's AND join, where empty parts are dropped.
        /// </summary>
        protected virtual string GeneratePermissionSqlPerson_Kommunikation() { return ""; }

        /// <summary>
        /// Full mapping of a Person_Kommunikation row. Km_Id, Ps_Id and Zt_Id are read as
        /// non-nullable Int32, and the other two values are nullable.
        /// </summary>
        protected PersonKommunikationPoco CreateNewPerson_KommunikationPoco(DbDataReader dbDataReader)
        {
            return new PersonKommunikationPoco
            {
                Km_Id = dbDataReader.GetInt32("Km_Id"),
                Ps_Id = dbDataReader.GetInt32("Ps_Id"),
                Zt_Id = dbDataReader.GetInt32("Zt_Id"),
                Ps_Kom_KanzleiIntern = dbDataReader.GetNullableInt16("Ps_Kom_KanzleiIntern"),
                dlSteuerbereich = dbDataReader.GetNullableInt32("dlSteuerbereich"),
                RowVersion = dbDataReader.GetBinary("RowVersion"),
            };
        }

        /// <summary>
        /// Template factory for Person_Kommunikation. An unset template reads all six columns, and
        /// otherwise only the marked properties are read.
        /// </summary>
        protected PersonKommunikationPoco CreateNewPerson_KommunikationPocoByTemplate(DbDataReader dbDataReader, PersonKommunikationPoco template)
        {
            if (template == null || template.ValidProperties == null) return CreateNewPerson_KommunikationPoco(dbDataReader);
            var poco = new PersonKommunikationPoco();
            if (template.GetIsValidFast("Km_Id")) poco.Km_Id = dbDataReader.GetInt32("Km_Id");
            if (template.GetIsValidFast("Ps_Id")) poco.Ps_Id = dbDataReader.GetInt32("Ps_Id");
            if (template.GetIsValidFast("Zt_Id")) poco.Zt_Id = dbDataReader.GetInt32("Zt_Id");
            if (template.GetIsValidFast("Ps_Kom_KanzleiIntern")) poco.Ps_Kom_KanzleiIntern = dbDataReader.GetNullableInt16("Ps_Kom_KanzleiIntern");
            if (template.GetIsValidFast("dlSteuerbereich")) poco.dlSteuerbereich = dbDataReader.GetNullableInt32("dlSteuerbereich");
            if (template.GetIsValidFast("RowVersion")) poco.RowVersion = dbDataReader.GetBinary("RowVersion");
            return poco;
        }

        /// <summary>
        /// Example: a template with Ps_Id and Km_Id valid gives the table name followed by
        /// ".[Km_Id]", a comma, then the table name and ".[Ps_Id]", in list order rather than the
        /// order they were marked.
        /// </summary>
        protected static string GetPerson_KommunikationDefaulSqlColumsFromTemplate(PersonKommunikationPoco template)
        {
            return ColumnsFromTemplate(template, Person_KommunikationDefaulSqlColums, Person_KommunikationTableName, "Km_Id", "Ps_Id", "Zt_Id", "Ps_Kom_KanzleiIntern", "dlSteuerbereich", "RowVersion");
        }

        /// <summary>
        /// Column metadata for PersonKommunikationPoco, with every member mapped to
        /// Person_KommunikationTableName.
        /// </summary>
        public IDatabaseTableColumnInformation GetPerson_KommunikationDatabaseTableColumnInformation
        {
            get { return DatabaseTableColumnInformationCreator.GetDatabaseTableColumnInformation(nameof(PersonKommunikationPoco), m => Person_KommunikationTableName); }
        }

        /// <summary>
        /// Person_Kommunikation filter condition. Passing false for includePermissions leaves the
        /// permission hook out by giving FilterCondition a null fragment.
        /// </summary>
        public DatabaseConditionResult GetPersonKommunikationFilterCondition(IDatabaseConnection connection, PersonKommunikationPoco filterTemplate, bool includePermissions = true)
        {
            return FilterCondition(connection, filterTemplate, GetPerson_KommunikationDatabaseTableColumnInformation, includePermissions ? GeneratePermissionSqlPerson_Kommunikation() : null);
        }

        /// <summary>
        /// Template read for Person_Kommunikation, combining the filter, column builder, table plus
        /// join and template factory defined in this region.
        /// </summary>
        public IEnumerable<PersonKommunikationPoco> GetPersonKommunikationByTemplate(IDatabaseConnection connection, PersonKommunikationPoco template)
        {
            return ExceptionManager.Process(() => ReadByTemplate(connection, template, GetPersonKommunikationFilterCondition(connection, template, true),
                GetPerson_KommunikationDefaulSqlColumsFromTemplate(template), Person_KommunikationTableName + Person_KommunikationJoin, CreateNewPerson_KommunikationPocoByTemplate), Enumerable.Empty<PersonKommunikationPoco>());
        }

        /// <summary>
        /// Stream variant for Person_Kommunikation. The column list is computed now, while the
        /// condition is built later on the stream's connection.
        /// </summary>
        public Stream GetPersonKommunikationByTemplateAsStream(PersonKommunikationPoco template, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() => StreamByTemplate(template, connection => GetPersonKommunikationFilterCondition(connection, template, true),
                GetPerson_KommunikationDefaulSqlColumsFromTemplate(template), Person_KommunikationTableName + Person_KommunikationJoin, CreateNewPerson_KommunikationPocoByTemplate, extendedDataAction, extendedDataContext), (Stream)null);
        }

        #endregion

        #region Bankkonto

        /// <summary>
        /// Join text for Bankkonto reads, appended to BankkontoTableName without a separator.
        /// </summary>
        protected virtual string BankkontoJoin { get { return ""; } }

        /// <summary>
        /// Permission hook for Bankkonto. An override returns a bare condition, which
        /// FilterCondition places before the template's own condition.
        /// </summary>
        protected virtual string GeneratePermissionSqlBankkonto() { return ""; }

        /// <summary>
        /// Template factory for Bankkonto, pairing with GetBankkontoDefaulSqlColumsFromTemplate.
        /// For an unset template it falls back to CreateNewBankkontoPoco, the same full mapping
        /// InsertOrUpdatePreparedBankkonto uses.
        /// </summary>
        protected BankkontoPoco CreateNewBankkontoPocoByTemplate(DbDataReader dbDataReader, BankkontoPoco template)
        {
            // A null template and a template with null ValidProperties are handled alike, both
            // reading all fourteen columns.
            if (template == null || template.ValidProperties == null) return CreateNewBankkontoPoco(dbDataReader);
            var poco = new BankkontoPoco();
            if (template.GetIsValidFast("Bk_Id")) poco.Bk_Id = dbDataReader.GetInt32("Bk_Id");
            if (template.GetIsValidFast("Ba_Id")) poco.Ba_Id = dbDataReader.GetInt32("Ba_Id");
            if (template.GetIsValidFast("Bk_KtoNr")) poco.Bk_KtoNr = dbDataReader.GetString("Bk_KtoNr");
            if (template.GetIsValidFast("Bk_Abw_Inhaber")) poco.Bk_Abw_Inhaber = dbDataReader.GetString("Bk_Abw_Inhaber");
            if (template.GetIsValidFast("Bk_Asp")) poco.Bk_Asp = dbDataReader.GetString("Bk_Asp");
            if (template.GetIsValidFast("Bk_Tel")) poco.Bk_Tel = dbDataReader.GetString("Bk_Tel");
            if (template.GetIsValidFast("Bk_VorzugKz")) poco.Bk_VorzugKz = dbDataReader.GetNullableInt16("Bk_VorzugKz");
            if (template.GetIsValidFast("diLastschrift")) poco.diLastschrift = dbDataReader.GetNullableInt16("diLastschrift");
            if (template.GetIsValidFast("dcIBAN")) poco.dcIBAN = dbDataReader.GetString("dcIBAN");
            if (template.GetIsValidFast("flAsp")) poco.flAsp = dbDataReader.GetNullableInt32("flAsp");
            if (template.GetIsValidFast("RowVersion")) poco.RowVersion = dbDataReader.GetBinary("RowVersion");
            if (template.GetIsValidFast("flAdresse")) poco.flAdresse = dbDataReader.GetNullableInt32("flAdresse");
            if (template.GetIsValidFast("dbSRZChanged")) poco.dbSRZChanged = dbDataReader.GetNullableInt16("dbSRZChanged");
            if (template.GetIsValidFast("ddtSRZChanged")) poco.ddtSRZChanged = dbDataReader.GetNullableDateTime("ddtSRZChanged");
            return poco;
        }

        protected static string GetBankkontoDefaulSqlColumsFromTemplate(BankkontoPoco template)
        {
            // Lists the fourteen Bankkonto columns in mapping order. Example: a template with
            // dcIBAN and Bk_Id valid selects Bk_Id first, then dcIBAN.
            return ColumnsFromTemplate(template, BankkontoDefaulSqlColums, BankkontoTableName, "Bk_Id", "Ba_Id", "Bk_KtoNr", "Bk_Abw_Inhaber", "Bk_Asp", "Bk_Tel", "Bk_VorzugKz", "diLastschrift", "dcIBAN", "flAsp", "RowVersion", "flAdresse", "dbSRZChanged", "ddtSRZChanged");
        }

        /// <summary>
        /// Column metadata for BankkontoPoco. Every member is mapped to BankkontoTableName
        /// regardless of which member is asked for.
        /// </summary>
        public IDatabaseTableColumnInformation GetBankkontoDatabaseTableColumnInformation
        {
            get { return DatabaseTableColumnInformationCreator.GetDatabaseTableColumnInformation(nameof(BankkontoPoco), m => BankkontoTableName); }
        }

        /// <summary>
        /// Bankkonto filter condition. It returns null for a null template, and ReadByTemplate then
        /// selects without a WHERE clause.
        /// </summary>
        public DatabaseConditionResult GetBankkontoFilterCondition(IDatabaseConnection connection, BankkontoPoco filterTemplate, bool includePermissions = true)
        {
            return FilterCondition(connection, filterTemplate, GetBankkontoDatabaseTableColumnInformation, includePermissions ? GeneratePermissionSqlBankkonto() : null);
        }

        /// <summary>
        /// Template read for Bankkonto, returning the matching rows as a list.
        /// </summary>
        public IEnumerable<BankkontoPoco> GetBankkontoByTemplate(IDatabaseConnection connection, BankkontoPoco template)
        {
            return ExceptionManager.Process(() => ReadByTemplate(connection, template, GetBankkontoFilterCondition(connection, template, true),
                GetBankkontoDefaulSqlColumsFromTemplate(template), BankkontoTableName + BankkontoJoin, CreateNewBankkontoPocoByTemplate), Enumerable.Empty<BankkontoPoco>());
        }

        /// <summary>
        /// Counted stream read for Bankkonto, using the same column list and table text as the list
        /// read.
        /// </summary>
        public Stream GetBankkontoByTemplateAsStream(BankkontoPoco template, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() => StreamByTemplate(template, connection => GetBankkontoFilterCondition(connection, template, true),
                GetBankkontoDefaulSqlColumsFromTemplate(template), BankkontoTableName + BankkontoJoin, CreateNewBankkontoPocoByTemplate, extendedDataAction, extendedDataContext), (Stream)null);
        }

        #endregion

        #region STM_BKtoZusatz

        /// <summary>
        /// Join text for STM_BKtoZusatz reads, concatenated straight onto the table name.
        /// </summary>
        protected virtual string STM_BKtoZusatzJoin { get { return ""; } }

        /// <summary>
        /// Permission hook for STM_BKtoZusatz. It is empty unless overridden.
        /// </summary>
        protected virtual string GeneratePermissionSqlSTM_BKtoZusatz() { return ""; }

        /// <summary>
        /// Full mapping of an STM_BKtoZusatz row from forty-three named columns. BKZ_Id and
        /// BKZ_Bk_Id are the only non-nullable integers. The amounts and account numbers come as
        /// nullable doubles, three VrchKto values as nullable Int64, and CutOffZeit as a nullable
        /// DateTime.
        /// </summary>
        protected STMBKtoZusatzPoco CreateNewSTM_BKtoZusatzPoco(DbDataReader dbDataReader)
        {
            return new STMBKtoZusatzPoco
            {
                BKZ_Id = dbDataReader.GetInt32("BKZ_Id"),
                BKZ_Bk_Id = dbDataReader.GetInt32("BKZ_Bk_Id"),
                BKZ_ScheckNr = dbDataReader.GetNullableInt32("BKZ_ScheckNr"),
                BKZ_UeberwNr = dbDataReader.GetNullableInt32("BKZ_UeberwNr"),
                BKZ_LastschNr = dbDataReader.GetNullableInt32("BKZ_LastschNr"),
                BKZ_FibuKonto = dbDataReader.GetNullableDouble("BKZ_FibuKonto"),
                BKZ_Kreditlimit = dbDataReader.GetNullableDouble("BKZ_Kreditlimit"),
                BKZ_Waehrung = dbDataReader.GetNullableInt32("BKZ_Waehrung"),
                BKZ_AvisNr = dbDataReader.GetNullableInt32("BKZ_AvisNr"),
                BKZ_LtzScheckNr = dbDataReader.GetNullableDouble("BKZ_LtzScheckNr"),
                BKZ_VrchKtoShck = dbDataReader.GetNullableDouble("BKZ_VrchKtoShck"),
                BKZ_VrchKtoUebw = dbDataReader.GetNullableDouble("BKZ_VrchKtoUebw"),
                BKZ_VrchKtoLsts = dbDataReader.GetNullableDouble("BKZ_VrchKtoLsts"),
                BKZ_VrchKtoDTA = dbDataReader.GetNullableDouble("BKZ_VrchKtoDTA"),
                BKZ_Dispozinssatz = dbDataReader.GetNullableDouble("BKZ_Dispozinssatz"),
                BKZ_VrchKtoDFUE = dbDataReader.GetNullableDouble("BKZ_VrchKtoDFUE"),
                BKZ_Textschluessel = dbDataReader.GetNullableInt32("BKZ_Textschluessel"),
                dfBKZ_VrchKtoDTAZV = dbDataReader.GetNullableDouble("dfBKZ_VrchKtoDTAZV"),
                flDevisenWaehr = dbDataReader.GetNullableInt32("flDevisenWaehr"),
                VrchKtoDTALsts = dbDataReader.GetNullableInt64("VrchKtoDTALsts"),
                VrchKtoSEPALsts = dbDataReader.GetNullableInt64("VrchKtoSEPALsts"),
                VrchKtoSEPAUebw = dbDataReader.GetNullableInt64("VrchKtoSEPAUebw"),
                CutOffZeit = dbDataReader.GetNullableDateTime("CutOffZeit"),
                VorlfristBasisEinmalig = dbDataReader.GetNullableInt32("VorlfristBasisEinmalig"),
                VorlfristBasisWiederkehrend = dbDataReader.GetNullableInt32("VorlfristBasisWiederkehrend"),
                VorlfristFirmenEinmalig = dbDataReader.GetNullableInt32("VorlfristFirmenEinmalig"),
                VorlfristFirmenWiederkehrend = dbDataReader.GetNullableInt32("VorlfristFirmenWiederkehrend"),
                RowVersion = dbDataReader.GetBinary("RowVersion"),
                dbTeilnahmeBelegloserDA = dbDataReader.GetNullableInt16("dbTeilnahmeBelegloserDA"),
                dlUebermZahlungstr = dbDataReader.GetNullableInt32("dlUebermZahlungstr"),
                dlAbrufKtoAuszug = dbDataReader.GetNullableInt32("dlAbrufKtoAuszug"),
                dcFaxBegleitzettel = dbDataReader.GetString("dcFaxBegleitzettel"),
                dcAspManName = dbDataReader.GetString("dcAspManName"),
                dcAspManTel = dbDataReader.GetString("dcAspManTel"),
                dcAspManEMail = dbDataReader.GetString("dcAspManEMail"),
                dcAspKanzName = dbDataReader.GetString("dcAspKanzName"),
                dcAspKanzTel = dbDataReader.GetString("dcAspKanzTel"),
                dcAspKanzEMail = dbDataReader.GetString("dcAspKanzEMail"),
                dbTeilnahmeAOC = dbDataReader.GetNullableInt16("dbTeilnahmeAOC"),
                dlAOCVersandZahlungstr = dbDataReader.GetNullableInt32("dlAOCVersandZahlungstr"),
                dlAOCAbrufKtoAuszug = dbDataReader.GetNullableInt32("dlAOCAbrufKtoAuszug"),
                dcImportInfo = dbDataReader.GetString("dcImportInfo"),
                dcKundenNrbeiBank = dbDataReader.GetString("dcKundenNrbeiBank"),
            };
        }

        /// <summary>
        /// Template factory for STM_BKtoZusatz. Only the marked properties among the forty-three
        /// are read, and an unset template reads them all through the full mapping.
        /// </summary>
        protected STMBKtoZusatzPoco CreateNewSTM_BKtoZusatzPocoByTemplate(DbDataReader dbDataReader, STMBKtoZusatzPoco template)
        {
            // Fallback to the full mapping, matching ColumnsFromTemplate's default-list case for
            // the same template.
            if (template == null || template.ValidProperties == null) return CreateNewSTM_BKtoZusatzPoco(dbDataReader);
            var poco = new STMBKtoZusatzPoco();
            if (template.GetIsValidFast("BKZ_Id")) poco.BKZ_Id = dbDataReader.GetInt32("BKZ_Id");
            if (template.GetIsValidFast("BKZ_Bk_Id")) poco.BKZ_Bk_Id = dbDataReader.GetInt32("BKZ_Bk_Id");
            if (template.GetIsValidFast("BKZ_ScheckNr")) poco.BKZ_ScheckNr = dbDataReader.GetNullableInt32("BKZ_ScheckNr");
            if (template.GetIsValidFast("BKZ_UeberwNr")) poco.BKZ_UeberwNr = dbDataReader.GetNullableInt32("BKZ_UeberwNr");
            if (template.GetIsValidFast("BKZ_LastschNr")) poco.BKZ_LastschNr = dbDataReader.GetNullableInt32("BKZ_LastschNr");
            if (template.GetIsValidFast("BKZ_FibuKonto")) poco.BKZ_FibuKonto = dbDataReader.GetNullableDouble("BKZ_FibuKonto");
            if (template.GetIsValidFast("BKZ_Kreditlimit")) poco.BKZ_Kreditlimit = dbDataReader.GetNullableDouble("BKZ_Kreditlimit");
            if (template.GetIsValidFast("BKZ_Waehrung")) poco.BKZ_Waehrung = dbDataReader.GetNullableInt32("BKZ_Waehrung");
            if (template.GetIsValidFast("BKZ_AvisNr")) poco.BKZ_AvisNr = dbDataReader.GetNullableInt32("BKZ_AvisNr");
            if (template.GetIsValidFast("BKZ_LtzScheckNr")) poco.BKZ_LtzScheckNr = dbDataReader.GetNullableDouble("BKZ_LtzScheckNr");
            if (template.GetIsValidFast("BKZ_VrchKtoShck")) poco.BKZ_VrchKtoShck = dbDataReader.GetNullableDouble("BKZ_VrchKtoShck");
            if (template.GetIsValidFast("BKZ_VrchKtoUebw")) poco.BKZ_VrchKtoUebw = dbDataReader.GetNullableDouble("BKZ_VrchKtoUebw");
            if (template.GetIsValidFast("BKZ_VrchKtoLsts")) poco.BKZ_VrchKtoLsts = dbDataReader.GetNullableDouble("BKZ_VrchKtoLsts");
            if (template.GetIsValidFast("BKZ_VrchKtoDTA")) poco.BKZ_VrchKtoDTA = dbDataReader.GetNullableDouble("BKZ_VrchKtoDTA");
            if (template.GetIsValidFast("BKZ_Dispozinssatz")) poco.BKZ_Dispozinssatz = dbDataReader.GetNullableDouble("BKZ_Dispozinssatz");
            if (template.GetIsValidFast("BKZ_VrchKtoDFUE")) poco.BKZ_VrchKtoDFUE = dbDataReader.GetNullableDouble("BKZ_VrchKtoDFUE");
            if (template.GetIsValidFast("BKZ_Textschluessel")) poco.BKZ_Textschluessel = dbDataReader.GetNullableInt32("BKZ_Textschluessel");
            if (template.GetIsValidFast("dfBKZ_VrchKtoDTAZV")) poco.dfBKZ_VrchKtoDTAZV = dbDataReader.GetNullableDouble("dfBKZ_VrchKtoDTAZV");
            if (template.GetIsValidFast("flDevisenWaehr")) poco.flDevisenWaehr = dbDataReader.GetNullableInt32("flDevisenWaehr");
            // The three VrchKto...Lsts/Uebw columns here are Int64, unlike the BKZ_VrchKto columns
            // above, which are doubles. The getter must match the column's stored type.
            if (template.GetIsValidFast("VrchKtoDTALsts")) poco.VrchKtoDTALsts = dbDataReader.GetNullableInt64("VrchKtoDTALsts");
            if (template.GetIsValidFast("VrchKtoSEPALsts")) poco.VrchKtoSEPALsts = dbDataReader.GetNullableInt64("VrchKtoSEPALsts");
            if (template.GetIsValidFast("VrchKtoSEPAUebw")) poco.VrchKtoSEPAUebw = dbDataReader.GetNullableInt64("VrchKtoSEPAUebw");
            if (template.GetIsValidFast("CutOffZeit")) poco.CutOffZeit = dbDataReader.GetNullableDateTime("CutOffZeit");
            if (template.GetIsValidFast("VorlfristBasisEinmalig")) poco.VorlfristBasisEinmalig = dbDataReader.GetNullableInt32("VorlfristBasisEinmalig");
            if (template.GetIsValidFast("VorlfristBasisWiederkehrend")) poco.VorlfristBasisWiederkehrend = dbDataReader.GetNullableInt32("VorlfristBasisWiederkehrend");
            if (template.GetIsValidFast("VorlfristFirmenEinmalig")) poco.VorlfristFirmenEinmalig = dbDataReader.GetNullableInt32("VorlfristFirmenEinmalig");
            if (template.GetIsValidFast("VorlfristFirmenWiederkehrend")) poco.VorlfristFirmenWiederkehrend = dbDataReader.GetNullableInt32("VorlfristFirmenWiederkehrend");
            if (template.GetIsValidFast("RowVersion")) poco.RowVersion = dbDataReader.GetBinary("RowVersion");
            if (template.GetIsValidFast("dbTeilnahmeBelegloserDA")) poco.dbTeilnahmeBelegloserDA = dbDataReader.GetNullableInt16("dbTeilnahmeBelegloserDA");
            if (template.GetIsValidFast("dlUebermZahlungstr")) poco.dlUebermZahlungstr = dbDataReader.GetNullableInt32("dlUebermZahlungstr");
            if (template.GetIsValidFast("dlAbrufKtoAuszug")) poco.dlAbrufKtoAuszug = dbDataReader.GetNullableInt32("dlAbrufKtoAuszug");
            if (template.GetIsValidFast("dcFaxBegleitzettel")) poco.dcFaxBegleitzettel = dbDataReader.GetString("dcFaxBegleitzettel");
            if (template.GetIsValidFast("dcAspManName")) poco.dcAspManName = dbDataReader.GetString("dcAspManName");
            if (template.GetIsValidFast("dcAspManTel")) poco.dcAspManTel = dbDataReader.GetString("dcAspManTel");
            if (template.GetIsValidFast("dcAspManEMail")) poco.dcAspManEMail = dbDataReader.GetString("dcAspManEMail");
            if (template.GetIsValidFast("dcAspKanzName")) poco.dcAspKanzName = dbDataReader.GetString("dcAspKanzName");
            if (template.GetIsValidFast("dcAspKanzTel")) poco.dcAspKanzTel = dbDataReader.GetString("dcAspKanzTel");
            if (template.GetIsValidFast("dcAspKanzEMail")) poco.dcAspKanzEMail = dbDataReader.GetString("dcAspKanzEMail");
            if (template.GetIsValidFast("dbTeilnahmeAOC")) poco.dbTeilnahmeAOC = dbDataReader.GetNullableInt16("dbTeilnahmeAOC");
            if (template.GetIsValidFast("dlAOCVersandZahlungstr")) poco.dlAOCVersandZahlungstr = dbDataReader.GetNullableInt32("dlAOCVersandZahlungstr");
            if (template.GetIsValidFast("dlAOCAbrufKtoAuszug")) poco.dlAOCAbrufKtoAuszug = dbDataReader.GetNullableInt32("dlAOCAbrufKtoAuszug");
            if (template.GetIsValidFast("dcImportInfo")) poco.dcImportInfo = dbDataReader.GetString("dcImportInfo");
            if (template.GetIsValidFast("dcKundenNrbeiBank")) poco.dcKundenNrbeiBank = dbDataReader.GetString("dcKundenNrbeiBank");
            return poco;
        }

        protected static string GetSTM_BKtoZusatzDefaulSqlColumsFromTemplate(STMBKtoZusatzPoco template)
        {
            // All forty-three STM_BKtoZusatz columns in mapping order. A column left out of this
            // list is never selected by a template read, even if the template marks it valid.
            return ColumnsFromTemplate(template, STM_BKtoZusatzDefaulSqlColums, STM_BKtoZusatzTableName, "BKZ_Id", "BKZ_Bk_Id", "BKZ_ScheckNr", "BKZ_UeberwNr", "BKZ_LastschNr", "BKZ_FibuKonto", "BKZ_Kreditlimit", "BKZ_Waehrung", "BKZ_AvisNr", "BKZ_LtzScheckNr", "BKZ_VrchKtoShck", "BKZ_VrchKtoUebw", "BKZ_VrchKtoLsts", "BKZ_VrchKtoDTA", "BKZ_Dispozinssatz", "BKZ_VrchKtoDFUE", "BKZ_Textschluessel", "dfBKZ_VrchKtoDTAZV", "flDevisenWaehr", "VrchKtoDTALsts", "VrchKtoSEPALsts", "VrchKtoSEPAUebw", "CutOffZeit", "VorlfristBasisEinmalig", "VorlfristBasisWiederkehrend", "VorlfristFirmenEinmalig", "VorlfristFirmenWiederkehrend", "RowVersion", "dbTeilnahmeBelegloserDA", "dlUebermZahlungstr", "dlAbrufKtoAuszug", "dcFaxBegleitzettel", "dcAspManName", "dcAspManTel", "dcAspManEMail", "dcAspKanzName", "dcAspKanzTel", "dcAspKanzEMail", "dbTeilnahmeAOC", "dlAOCVersandZahlungstr", "dlAOCAbrufKtoAuszug", "dcImportInfo", "dcKundenNrbeiBank");
        }

        /// <summary>
        /// Column metadata for STMBKtoZusatzPoco, with every member mapped to
        /// STM_BKtoZusatzTableName.
        /// </summary>
        public IDatabaseTableColumnInformation GetSTM_BKtoZusatzDatabaseTableColumnInformation
        {
            get { return DatabaseTableColumnInformationCreator.GetDatabaseTableColumnInformation(nameof(STMBKtoZusatzPoco), m => STM_BKtoZusatzTableName); }
        }

        /// <summary>
        /// STM_BKtoZusatz filter condition. A condition creator that reports errors makes
        /// FilterCondition throw instead of returning.
        /// </summary>
        public DatabaseConditionResult GetSTMBKtoZusatzFilterCondition(IDatabaseConnection connection, STMBKtoZusatzPoco filterTemplate, bool includePermissions = true)
        {
            return FilterCondition(connection, filterTemplate, GetSTM_BKtoZusatzDatabaseTableColumnInformation, includePermissions ? GeneratePermissionSqlSTM_BKtoZusatz() : null);
        }

        /// <summary>
        /// Template read for STM_BKtoZusatz, returning a list.
        /// </summary>
        public IEnumerable<STMBKtoZusatzPoco> GetSTMBKtoZusatzByTemplate(IDatabaseConnection connection, STMBKtoZusatzPoco template)
        {
            return ExceptionManager.Process(() => ReadByTemplate(connection, template, GetSTMBKtoZusatzFilterCondition(connection, template, true),
                GetSTM_BKtoZusatzDefaulSqlColumsFromTemplate(template), STM_BKtoZusatzTableName + STM_BKtoZusatzJoin, CreateNewSTM_BKtoZusatzPocoByTemplate), Enumerable.Empty<STMBKtoZusatzPoco>());
        }

        /// <summary>
        /// Stream read for STM_BKtoZusatz, with the same columns and table text as the list read.
        /// </summary>
        public Stream GetSTMBKtoZusatzByTemplateAsStream(STMBKtoZusatzPoco template, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() => StreamByTemplate(template, connection => GetSTMBKtoZusatzFilterCondition(connection, template, true),
                GetSTM_BKtoZusatzDefaulSqlColumsFromTemplate(template), STM_BKtoZusatzTableName + STM_BKtoZusatzJoin, CreateNewSTM_BKtoZusatzPocoByTemplate, extendedDataAction, extendedDataContext), (Stream)null);
        }

        #endregion

        #region REt_BankkontoMandat

        /// <summary>
        /// Join text for REt_BankkontoMandat reads, appended to the table name with no separator.
        /// </summary>
        protected virtual string REt_BankkontoMandatJoin { get { return ""; } }

        /// <summary>
        /// Permission hook for REt_BankkontoMandat. Its text is ANDed before the template's
        /// condition.
        /// </summary>
        protected virtual string GeneratePermissionSqlREt_BankkontoMandat() { return ""; }

        /// <summary>
        /// Template factory for BankkontoMandatPoco. It falls back to
        /// CreateNewREt_BankkontoMandatPoco, the full mapping also used by
        /// InsertOrUpdatePreparedBankkontoMandat.
        /// </summary>
        protected BankkontoMandatPoco CreateNewREt_BankkontoMandatPocoByTemplate(DbDataReader dbDataReader, BankkontoMandatPoco template)
        {
            // An unset template reads all fifteen columns.
            if (template == null || template.ValidProperties == null) return CreateNewREt_BankkontoMandatPoco(dbDataReader);
            var poco = new BankkontoMandatPoco();
            if (template.GetIsValidFast("ID")) poco.ID = dbDataReader.GetInt32("ID");
            if (template.GetIsValidFast("Ps_Id")) poco.Ps_Id = dbDataReader.GetNullableInt32("Ps_Id");
            if (template.GetIsValidFast("Bk_Id")) poco.Bk_Id = dbDataReader.GetNullableInt32("Bk_Id");
            if (template.GetIsValidFast("Bezeichnung")) poco.Bezeichnung = dbDataReader.GetString("Bezeichnung");
            if (template.GetIsValidFast("Bemerkung")) poco.Bemerkung = dbDataReader.GetString("Bemerkung");
            if (template.GetIsValidFast("Hauptmandat")) poco.Hauptmandat = dbDataReader.GetNullableBoolean("Hauptmandat");
            if (template.GetIsValidFast("Mandatsreferenz")) poco.Mandatsreferenz = dbDataReader.GetString("Mandatsreferenz");
            if (template.GetIsValidFast("Ausstellungsdatum")) poco.Ausstellungsdatum = dbDataReader.GetNullableDateTime("Ausstellungsdatum");
            if (template.GetIsValidFast("Lastschriftart")) poco.Lastschriftart = dbDataReader.GetNullableInt16("Lastschriftart");
            if (template.GetIsValidFast("Zahlungsrythmus")) poco.Zahlungsrythmus = dbDataReader.GetNullableInt16("Zahlungsrythmus");
            if (template.GetIsValidFast("LetzteVerwendung")) poco.LetzteVerwendung = dbDataReader.GetNullableDateTime("LetzteVerwendung");
            if (template.GetIsValidFast("Deaktiv")) poco.Deaktiv = dbDataReader.GetNullableBoolean("Deaktiv");
            if (template.GetIsValidFast("RowVersion")) poco.RowVersion = dbDataReader.GetBinary("RowVersion");
            if (template.GetIsValidFast("Umdeutungsmandat")) poco.Umdeutungsmandat = dbDataReader.GetNullableBoolean("Umdeutungsmandat");
            if (template.GetIsValidFast("Ps_Id_Gueltig")) poco.Ps_Id_Gueltig = dbDataReader.GetNullableInt32("Ps_Id_Gueltig");
            return poco;
        }

        protected static string GetREt_BankkontoMandatDefaulSqlColumsFromTemplate(BankkontoMandatPoco template)
        {
            // The fifteen mandate columns in mapping order, with RowVersion in position 13 of the
            // list, matching its place in the mapping.
            return ColumnsFromTemplate(template, REt_BankkontoMandatDefaulSqlColums, REt_BankkontoMandatTableName, "ID", "Ps_Id", "Bk_Id", "Bezeichnung", "Bemerkung", "Hauptmandat", "Mandatsreferenz", "Ausstellungsdatum", "Lastschriftart", "Zahlungsrythmus", "LetzteVerwendung", "Deaktiv", "RowVersion", "Umdeutungsmandat", "Ps_Id_Gueltig");
        }

        /// <summary>
        /// Column metadata for BankkontoMandatPoco, with every member mapped to
        /// REt_BankkontoMandatTableName.
        /// </summary>
        public IDatabaseTableColumnInformation GetREt_BankkontoMandatDatabaseTableColumnInformation
        {
            get { return DatabaseTableColumnInformationCreator.GetDatabaseTableColumnInformation(nameof(BankkontoMandatPoco), m => REt_BankkontoMandatTableName); }
        }

        /// <summary>
        /// Mandate filter condition, built from the REt_BankkontoMandat metadata and permission
        /// hook.
        /// </summary>
        public DatabaseConditionResult GetBankkontoMandatFilterCondition(IDatabaseConnection connection, BankkontoMandatPoco filterTemplate, bool includePermissions = true)
        {
            return FilterCondition(connection, filterTemplate, GetREt_BankkontoMandatDatabaseTableColumnInformation, includePermissions ? GeneratePermissionSqlREt_BankkontoMandat() : null);
        }

        /// <summary>
        /// Template read for mandates, returning a list.
        /// </summary>
        public IEnumerable<BankkontoMandatPoco> GetBankkontoMandatByTemplate(IDatabaseConnection connection, BankkontoMandatPoco template)
        {
            return ExceptionManager.Process(() => ReadByTemplate(connection, template, GetBankkontoMandatFilterCondition(connection, template, true),
                GetREt_BankkontoMandatDefaulSqlColumsFromTemplate(template), REt_BankkontoMandatTableName + REt_BankkontoMandatJoin, CreateNewREt_BankkontoMandatPocoByTemplate), Enumerable.Empty<BankkontoMandatPoco>());
        }

        /// <summary>
        /// Counted stream read for mandates.
        /// </summary>
        public Stream GetBankkontoMandatByTemplateAsStream(BankkontoMandatPoco template, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() => StreamByTemplate(template, connection => GetBankkontoMandatFilterCondition(connection, template, true),
                GetREt_BankkontoMandatDefaulSqlColumsFromTemplate(template), REt_BankkontoMandatTableName + REt_BankkontoMandatJoin, CreateNewREt_BankkontoMandatPocoByTemplate, extendedDataAction, extendedDataContext), (Stream)null);
        }

        #endregion

        #region tAnredeschluessel

        /// <summary>
        /// Join text for tAnredeschluessel reads, appended directly to the table name.
        /// </summary>
        protected virtual string tAnredeschluesselJoin { get { return ""; } }

        /// <summary>
        /// Permission hook for tAnredeschluessel. It returns empty by default.
        /// </summary>
        protected virtual string GeneratePermissionSqltAnredeschluessel() { return ""; }

        /// <summary>
        /// Full mapping of an Anredeschluessel row. idAnredeSchluessel is read as Int32 and
        /// dbOriginal as a non-nullable Int16.
        /// </summary>
        protected AnredeschluesselPoco CreateNewtAnredeschluesselPoco(DbDataReader dbDataReader)
        {
            return new AnredeschluesselPoco
            {
                idAnredeSchluessel = dbDataReader.GetInt32("idAnredeSchluessel"),
                dbOriginal = dbDataReader.GetInt16("dbOriginal"),
                dcAdressanrede = dbDataReader.GetString("dcAdressanrede"),
                dcBriefanrede = dbDataReader.GetString("dcBriefanrede"),
                RowVersion = dbDataReader.GetBinary("RowVersion"),
            };
        }

        /// <summary>
        /// Template factory for AnredeschluesselPoco. It reads only the marked properties among
        /// five, or all of them for an unset template.
        /// </summary>
        protected AnredeschluesselPoco CreateNewtAnredeschluesselPocoByTemplate(DbDataReader dbDataReader, AnredeschluesselPoco template)
        {
            if (template == null || template.ValidProperties == null) return CreateNewtAnredeschluesselPoco(dbDataReader);
            var poco = new AnredeschluesselPoco();
            if (template.GetIsValidFast("idAnredeSchluessel")) poco.idAnredeSchluessel = dbDataReader.GetInt32("idAnredeSchluessel");
            if (template.GetIsValidFast("dbOriginal")) poco.dbOriginal = dbDataReader.GetInt16("dbOriginal");
            if (template.GetIsValidFast("dcAdressanrede")) poco.dcAdressanrede = dbDataReader.GetString("dcAdressanrede");
            if (template.GetIsValidFast("dcBriefanrede")) poco.dcBriefanrede = dbDataReader.GetString("dcBriefanrede");
            if (template.GetIsValidFast("RowVersion")) poco.RowVersion = dbDataReader.GetBinary("RowVersion");
            return poco;
        }

        protected static string GettAnredeschluesselDefaulSqlColumsFromTemplate(AnredeschluesselPoco template)
        {
            // The five Anredeschluessel columns in mapping order. Example: a template with
            // dcBriefanrede and idAnredeSchluessel valid selects idAnredeSchluessel, then
            // dcBriefanrede.
            return ColumnsFromTemplate(template, tAnredeschluesselDefaulSqlColums, tAnredeschluesselTableName, "idAnredeSchluessel", "dbOriginal", "dcAdressanrede", "dcBriefanrede", "RowVersion");
        }

        /// <summary>
        /// Column metadata for AnredeschluesselPoco, with every member mapped to
        /// tAnredeschluesselTableName.
        /// </summary>
        public IDatabaseTableColumnInformation GettAnredeschluesselDatabaseTableColumnInformation
        {
            get { return DatabaseTableColumnInformationCreator.GetDatabaseTableColumnInformation(nameof(AnredeschluesselPoco), m => tAnredeschluesselTableName); }
        }

        /// <summary>
        /// Anredeschluessel filter condition, honouring includePermissions in the same way as the
        /// other wrappers.
        /// </summary>
        public DatabaseConditionResult GetAnredeschluesselFilterCondition(IDatabaseConnection connection, AnredeschluesselPoco filterTemplate, bool includePermissions = true)
        {
            return FilterCondition(connection, filterTemplate, GettAnredeschluesselDatabaseTableColumnInformation, includePermissions ? GeneratePermissionSqltAnredeschluessel() : null);
        }

        /// <summary>
        /// Convenience overload that opens a connection from DatabaseConnectionsManager, runs the
        /// connection overload and disposes the connection on return.
        /// </summary>
        public IEnumerable<AnredeschluesselPoco> GetAnredeschluesselByTemplate(AnredeschluesselPoco template)
        {
            return ExceptionManager.Process(() =>
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    // ReadByTemplate materialises its rows with ToList, so the result does not
                    // depend on the connection after the using block disposes it.
                    return GetAnredeschluesselByTemplate(connection, template);
                }
            }, Enumerable.Empty<AnredeschluesselPoco>());
        }

        /// <summary>
        /// Template read for Anredeschluessel on a connection the caller owns. This overload
        /// neither opens nor disposes it.
        /// </summary>
        public IEnumerable<AnredeschluesselPoco> GetAnredeschluesselByTemplate(IDatabaseConnection connection, AnredeschluesselPoco template)
        {
            return ExceptionManager.Process(() => ReadByTemplate(connection, template, GetAnredeschluesselFilterCondition(connection, template, true),
                GettAnredeschluesselDefaulSqlColumsFromTemplate(template), tAnredeschluesselTableName + tAnredeschluesselJoin, CreateNewtAnredeschluesselPocoByTemplate), Enumerable.Empty<AnredeschluesselPoco>());
        }

        /// <summary>
        /// Stream read for Anredeschluessel. No connection parameter exists here, and the condition
        /// is built on the connection handed to StreamByTemplate's lambda.
        /// </summary>
        public Stream GetAnredeschluesselByTemplateAsStream(AnredeschluesselPoco template, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() => StreamByTemplate(template, connection => GetAnredeschluesselFilterCondition(connection, template, true),
                GettAnredeschluesselDefaulSqlColumsFromTemplate(template), tAnredeschluesselTableName + tAnredeschluesselJoin, CreateNewtAnredeschluesselPocoByTemplate, extendedDataAction, extendedDataContext), (Stream)null);
        }

        #endregion

        #region Bundesland

        /// <summary>
        /// Join text for Bundesland reads, concatenated straight onto BundeslandTableName.
        /// </summary>
        protected virtual string BundeslandJoin { get { return ""; } }

        /// <summary>
        /// Permission hook for Bundesland. Empty by default.
        /// </summary>
        protected virtual string GeneratePermissionSqlBundesland() { return ""; }

        /// <summary>
        /// Full mapping of a Bundesland row: four columns, with Bul_Id read as non-nullable Int32.
        /// </summary>
        protected BundeslandPoco CreateNewBundeslandPoco(DbDataReader dbDataReader)
        {
            return new BundeslandPoco
            {
                Bul_Id = dbDataReader.GetInt32("Bul_Id"),
                Bul_Name = dbDataReader.GetString("Bul_Name"),
                dcKey = dbDataReader.GetString("dcKey"),
                RowVersion = dbDataReader.GetBinary("RowVersion"),
            };
        }

        /// <summary>
        /// Template factory for BundeslandPoco. It reads only the marked properties, or all four
        /// for an unset template.
        /// </summary>
        protected BundeslandPoco CreateNewBundeslandPocoByTemplate(DbDataReader dbDataReader, BundeslandPoco template)
        {
            if (template == null || template.ValidProperties == null) return CreateNewBundeslandPoco(dbDataReader);
            var poco = new BundeslandPoco();
            if (template.GetIsValidFast("Bul_Id")) poco.Bul_Id = dbDataReader.GetInt32("Bul_Id");
            if (template.GetIsValidFast("Bul_Name")) poco.Bul_Name = dbDataReader.GetString("Bul_Name");
            if (template.GetIsValidFast("dcKey")) poco.dcKey = dbDataReader.GetString("dcKey");
            if (template.GetIsValidFast("RowVersion")) poco.RowVersion = dbDataReader.GetBinary("RowVersion");
            return poco;
        }

        protected static string GetBundeslandDefaulSqlColumsFromTemplate(BundeslandPoco template)
        {
            // The four Bundesland columns in mapping order. A template with only Bul_Name valid
            // selects a single column with no comma.
            return ColumnsFromTemplate(template, BundeslandDefaulSqlColums, BundeslandTableName, "Bul_Id", "Bul_Name", "dcKey", "RowVersion");
        }

        /// <summary>
        /// Column metadata for BundeslandPoco, with every member mapped to BundeslandTableName.
        /// </summary>
        public IDatabaseTableColumnInformation GetBundeslandDatabaseTableColumnInformation
        {
            get { return DatabaseTableColumnInformationCreator.GetDatabaseTableColumnInformation(nameof(BundeslandPoco), m => BundeslandTableName); }
        }

        /// <summary>
        /// Bundesland filter condition. A null filter template yields null and therefore no WHERE
        /// clause.
        /// </summary>
        public DatabaseConditionResult GetBundeslandFilterCondition(IDatabaseConnection connection, BundeslandPoco filterTemplate, bool includePermissions = true)
        {
            return FilterCondition(connection, filterTemplate, GetBundeslandDatabaseTableColumnInformation, includePermissions ? GeneratePermissionSqlBundesland() : null);
        }

        /// <summary>
        /// Opens and disposes its own connection around the connection overload, and is itself
        /// wrapped in ExceptionManager.Process.
        /// </summary>
        public IEnumerable<BundeslandPoco> GetBundeslandByTemplate(BundeslandPoco template)
        {
            return ExceptionManager.Process(() =>
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    // The inner overload has its own ExceptionManager.Process and empty fallback,
                    // so the call is wrapped twice.
                    return GetBundeslandByTemplate(connection, template);
                }
            }, Enumerable.Empty<BundeslandPoco>());
        }

        /// <summary>
        /// Template read for Bundesland on the caller's connection.
        /// </summary>
        public IEnumerable<BundeslandPoco> GetBundeslandByTemplate(IDatabaseConnection connection, BundeslandPoco template)
        {
            return ExceptionManager.Process(() => ReadByTemplate(connection, template, GetBundeslandFilterCondition(connection, template, true),
                GetBundeslandDefaulSqlColumsFromTemplate(template), BundeslandTableName + BundeslandJoin, CreateNewBundeslandPocoByTemplate), Enumerable.Empty<BundeslandPoco>());
        }

        /// <summary>
        /// Counted stream read for Bundesland.
        /// </summary>
        public Stream GetBundeslandByTemplateAsStream(BundeslandPoco template, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() => StreamByTemplate(template, connection => GetBundeslandFilterCondition(connection, template, true),
                GetBundeslandDefaulSqlColumsFromTemplate(template), BundeslandTableName + BundeslandJoin, CreateNewBundeslandPocoByTemplate, extendedDataAction, extendedDataContext), (Stream)null);
        }

        #endregion

        #region tPostleitzahlen

        /// <summary>
        /// Join text for tPostleitzahlen template reads. OrtWatcher does not use it.
        /// </summary>
        protected virtual string tPostleitzahlenJoin { get { return ""; } }

        /// <summary>
        /// Permission hook for tPostleitzahlen template reads. Empty by default.
        /// </summary>
        protected virtual string GeneratePermissionSqltPostleitzahlen() { return ""; }

        /// <summary>
        /// Template factory for OrtPoco. An unset template falls back to
        /// CreateNewtPostleitzahlenPoco, the mapping shared with OrtWatcher and
        /// InsertOrUpdatePreparedOrt.
        /// </summary>
        protected OrtPoco CreateNewtPostleitzahlenPocoByTemplate(DbDataReader dbDataReader, OrtPoco template)
        {
            // A null template or null ValidProperties means all fourteen columns are read.
            if (template == null || template.ValidProperties == null) return CreateNewtPostleitzahlenPoco(dbDataReader);
            var poco = new OrtPoco();
            if (template.GetIsValidFast("idPLZ")) poco.idPLZ = dbDataReader.GetInt32("idPLZ");
            if (template.GetIsValidFast("dcPLZ")) poco.dcPLZ = dbDataReader.GetString("dcPLZ");
            if (template.GetIsValidFast("dcOrt")) poco.dcOrt = dbDataReader.GetString("dcOrt");
            if (template.GetIsValidFast("flLand")) poco.flLand = dbDataReader.GetNullableInt32("flLand");
            if (template.GetIsValidFast("flBundesland")) poco.flBundesland = dbDataReader.GetNullableInt32("flBundesland");
            if (template.GetIsValidFast("dbHauptkenner")) poco.dbHauptkenner = dbDataReader.GetNullableInt16("dbHauptkenner");
            if (template.GetIsValidFast("dbZuletztVerwendet")) poco.dbZuletztVerwendet = dbDataReader.GetNullableInt16("dbZuletztVerwendet");
            if (template.GetIsValidFast("flMitarbeiter")) poco.flMitarbeiter = dbDataReader.GetNullableInt32("flMitarbeiter");
            if (template.GetIsValidFast("ddDatum")) poco.ddDatum = dbDataReader.GetNullableDateTime("ddDatum");
            if (template.GetIsValidFast("District")) poco.District = dbDataReader.GetString("District");
            if (template.GetIsValidFast("Department")) poco.Department = dbDataReader.GetString("Department");
            if (template.GetIsValidFast("LicencePlateNumber")) poco.LicencePlateNumber = dbDataReader.GetString("LicencePlateNumber");
            if (template.GetIsValidFast("TelefonePrefix")) poco.TelefonePrefix = dbDataReader.GetString("TelefonePrefix");
            if (template.GetIsValidFast("RowVersion")) poco.RowVersion = dbDataReader.GetBinary("RowVersion");
            return poco;
        }

        protected static string GettPostleitzahlenDefaulSqlColumsFromTemplate(OrtPoco template)
        {
            // The fourteen Postleitzahlen columns in mapping order. Example: a template with dcOrt
            // and dcPLZ valid selects dcPLZ first, then dcOrt.
            return ColumnsFromTemplate(template, tPostleitzahlenDefaulSqlColums, tPostleitzahlenTableName, "idPLZ", "dcPLZ", "dcOrt", "flLand", "flBundesland", "dbHauptkenner", "dbZuletztVerwendet", "flMitarbeiter", "ddDatum", "District", "Department", "LicencePlateNumber", "TelefonePrefix", "RowVersion");
        }

        /// <summary>
        /// Column metadata for OrtPoco, with every member mapped to tPostleitzahlenTableName.
        /// </summary>
        public IDatabaseTableColumnInformation GettPostleitzahlenDatabaseTableColumnInformation
        {
            get { return DatabaseTableColumnInformationCreator.GetDatabaseTableColumnInformation(nameof(OrtPoco), m => tPostleitzahlenTableName); }
        }

        /// <summary>
        /// Ort filter condition, built against the tPostleitzahlen metadata.
        /// </summary>
        public DatabaseConditionResult GetOrtFilterCondition(IDatabaseConnection connection, OrtPoco filterTemplate, bool includePermissions = true)
        {
            return FilterCondition(connection, filterTemplate, GettPostleitzahlenDatabaseTableColumnInformation, includePermissions ? GeneratePermissionSqltPostleitzahlen() : null);
        }

        /// <summary>
        /// Opens its own connection for the Ort template read and disposes it once the list is
        /// built.
        /// </summary>
        public IEnumerable<OrtPoco> GetOrtByTemplate(OrtPoco template)
        {
            return ExceptionManager.Process(() =>
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    // The connection overload returns rows already copied into a list, so
                    // disposing the connection afterwards does not affect them.
                    return GetOrtByTemplate(connection, template);
                }
            }, Enumerable.Empty<OrtPoco>());
        }

        /// <summary>
        /// Template read for Ort on the caller's connection, combining the filter, column builder,
        /// table plus join and template factory.
        /// </summary>
        public IEnumerable<OrtPoco> GetOrtByTemplate(IDatabaseConnection connection, OrtPoco template)
        {
            return ExceptionManager.Process(() => ReadByTemplate(connection, template, GetOrtFilterCondition(connection, template, true),
                GettPostleitzahlenDefaulSqlColumsFromTemplate(template), tPostleitzahlenTableName + tPostleitzahlenJoin, CreateNewtPostleitzahlenPocoByTemplate), Enumerable.Empty<OrtPoco>());
        }

        /// <summary>
        /// Counted stream read for Ort.
        /// </summary>
        public Stream GetOrtByTemplateAsStream(OrtPoco template, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() => StreamByTemplate(template, connection => GetOrtFilterCondition(connection, template, true),
                GettPostleitzahlenDefaulSqlColumsFromTemplate(template), tPostleitzahlenTableName + tPostleitzahlenJoin, CreateNewtPostleitzahlenPocoByTemplate, extendedDataAction, extendedDataContext), (Stream)null);
        }

        #endregion

        #region RE_Kategorie

        /// <summary>
        /// Join text for RE_Kategorie reads. It is used both by the template reads and by
        /// GetAllKategorie.
        /// </summary>
        protected virtual string RE_KategorieJoin { get { return ""; } }

        /// <summary>
        /// Order-by hook for RE_Kategorie. GetAllKategorie calls it with an empty string, so the
        /// default gives no ORDER BY.
        /// </summary>
        protected virtual string GetRE_KategorieOrderBy(string orderBy) { return orderBy; }

        /// <summary>
        /// Permission hook for RE_Kategorie template reads. GetAllKategorie does not apply it.
        /// </summary>
        protected virtual string GeneratePermissionSqlRE_Kategorie() { return ""; }

        /// <summary>
        /// Full mapping of a Kategorie row. ID is a non-nullable Int32, ResID and Farbe are
        /// nullable, and this table has no RowVersion column in the mapping.
        /// </summary>
        protected KategoriePoco CreateNewRE_KategoriePoco(DbDataReader dbDataReader)
        {
            return new KategoriePoco
            {
                ID = dbDataReader.GetInt32("ID"),
                ResID = dbDataReader.GetNullableInt32("ResID"),
                Farbe = dbDataReader.GetNullableInt32("Farbe"),
                Bezeichnung = dbDataReader.GetString("Bezeichnung"),
            };
        }

        /// <summary>
        /// Template factory for KategoriePoco. It reads only the marked properties among four, or
        /// all of them for an unset template.
        /// </summary>
        protected KategoriePoco CreateNewRE_KategoriePocoByTemplate(DbDataReader dbDataReader, KategoriePoco template)
        {
            if (template == null || template.ValidProperties == null) return CreateNewRE_KategoriePoco(dbDataReader);
            var poco = new KategoriePoco();
            if (template.GetIsValidFast("ID")) poco.ID = dbDataReader.GetInt32("ID");
            if (template.GetIsValidFast("ResID")) poco.ResID = dbDataReader.GetNullableInt32("ResID");
            if (template.GetIsValidFast("Farbe")) poco.Farbe = dbDataReader.GetNullableInt32("Farbe");
            if (template.GetIsValidFast("Bezeichnung")) poco.Bezeichnung = dbDataReader.GetString("Bezeichnung");
            return poco;
        }

        protected static string GetRE_KategorieDefaulSqlColumsFromTemplate(KategoriePoco template)
        {
            // The four Kategorie columns in mapping order, with the prefix taken from
            // RE_KategorieTableName.
            return ColumnsFromTemplate(template, RE_KategorieDefaulSqlColums, RE_KategorieTableName, "ID", "ResID", "Farbe", "Bezeichnung");
        }

        /// <summary>
        /// Layout check through HasColumns: the first four columns must be ID, ResID, Farbe and
        /// Bezeichnung in that order. Example: a reader with ID, ResID, Farbe, Bezeichnung and one
        /// extra column passes, while one that starts with Bezeichnung fails.
        /// </summary>
        protected static bool IsRE_Kategorie(DbDataReader dbDataReader)
        {
            return HasColumns(dbDataReader, "ID", "ResID", "Farbe", "Bezeichnung");
        }

        /// <summary>
        /// Column metadata for KategoriePoco, with every member mapped to RE_KategorieTableName.
        /// </summary>
        public IDatabaseTableColumnInformation GetRE_KategorieDatabaseTableColumnInformation
        {
            get { return DatabaseTableColumnInformationCreator.GetDatabaseTableColumnInformation(nameof(KategoriePoco), m => RE_KategorieTableName); }
        }

        /// <summary>
        /// Kategorie filter condition. With includePermissions false, the RE_Kategorie permission
        /// hook is skipped.
        /// </summary>
        public DatabaseConditionResult GetKategorieFilterCondition(IDatabaseConnection connection, KategoriePoco filterTemplate, bool includePermissions = true)
        {
            return FilterCondition(connection, filterTemplate, GetRE_KategorieDatabaseTableColumnInformation, includePermissions ? GeneratePermissionSqlRE_Kategorie() : null);
        }

        /// <summary>
        /// Template read for Kategorie on the caller's connection.
        /// </summary>
        public IEnumerable<KategoriePoco> GetKategorieByTemplate(IDatabaseConnection connection, KategoriePoco template)
        {
            return ExceptionManager.Process(() => ReadByTemplate(connection, template, GetKategorieFilterCondition(connection, template, true),
                GetRE_KategorieDefaulSqlColumsFromTemplate(template), RE_KategorieTableName + RE_KategorieJoin, CreateNewRE_KategoriePocoByTemplate), Enumerable.Empty<KategoriePoco>());
        }

        /// <summary>
        /// Counted stream read for Kategorie.
        /// </summary>
        public Stream GetKategorieByTemplateAsStream(KategoriePoco template, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() => StreamByTemplate(template, connection => GetKategorieFilterCondition(connection, template, true),
                GetRE_KategorieDefaulSqlColumsFromTemplate(template), RE_KategorieTableName + RE_KategorieJoin, CreateNewRE_KategoriePocoByTemplate, extendedDataAction, extendedDataContext), (Stream)null);
        }

        #endregion

        #region RE_NotizArt

        /// <summary>
        /// NotizArt filter condition, using the RE_NotizArt metadata and permission hook.
        /// </summary>
        public DatabaseConditionResult GetNotizArtFilterCondition(IDatabaseConnection connection, NotizArtPoco filterTemplate, bool includePermissions = true)
        {
            return FilterCondition(connection, filterTemplate, GetRE_NotizArtDatabaseTableColumnInformation, includePermissions ? GeneratePermissionSqlRE_NotizArt() : null);
        }

        /// <summary>
        /// Template read for NotizArt from RE_NotizArtTableName plus its join.
        /// </summary>
        public IEnumerable<NotizArtPoco> GetNotizArtByTemplate(IDatabaseConnection connection, NotizArtPoco template)
        {
            return ExceptionManager.Process(() => ReadByTemplate(connection, template, GetNotizArtFilterCondition(connection, template, true),
                GetRE_NotizArtDefaulSqlColumsFromTemplate(template), RE_NotizArtTableName + RE_NotizArtJoin, CreateNewRE_NotizArtPocoByTemplate), Enumerable.Empty<NotizArtPoco>());
        }

        /// <summary>
        /// Counted stream read for NotizArt.
        /// </summary>
        public Stream GetNotizArtByTemplateAsStream(NotizArtPoco template, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() => StreamByTemplate(template, connection => GetNotizArtFilterCondition(connection, template, true),
                GetRE_NotizArtDefaulSqlColumsFromTemplate(template), RE_NotizArtTableName + RE_NotizArtJoin, CreateNewRE_NotizArtPocoByTemplate, extendedDataAction, extendedDataContext), (Stream)null);
        }

        #endregion

        #region RE_NotizBuchungssatz

        /// <summary>
        /// Join text for RE_NotizBuchungssatz reads, empty by default.
        /// </summary>
        protected virtual string RE_NotizBuchungssatzJoin { get { return ""; } }

        /// <summary>
        /// Order-by hook for RE_NotizBuchungssatz. It passes its argument through.
        /// </summary>
        protected virtual string GetRE_NotizBuchungssatzOrderBy(string orderBy) { return orderBy; }

        /// <summary>
        /// Full mapping of a NotizBuchungssatz row. Every key, Mitarbeiter and Datum use
        /// non-nullable getters, and only Notiz and RowVersion are read as text and binary.
        /// </summary>
        protected NotizBuchungssatzPoco CreateNewRE_NotizBuchungssatzPoco(DbDataReader dbDataReader)
        {
            return new NotizBuchungssatzPoco
            {
                idNotizBuchungssatz = dbDataReader.GetInt32("idNotizBuchungssatz"),
                Bus_Id = dbDataReader.GetInt32("Bus_Id"),
                idNotizArt = dbDataReader.GetInt32("idNotizArt"),
                Notiz = dbDataReader.GetString("Notiz"),
                Datum = dbDataReader.GetDateTime("Datum"),
                Mitarbeiter = dbDataReader.GetInt32("Mitarbeiter"),
                RowVersion = dbDataReader.GetBinary("RowVersion"),
            };
        }

        /// <summary>
        /// Layout check: the first seven columns must match these names in order. Seven or more
        /// columns are needed, or HasColumns returns false before reading any name.
        /// </summary>
        protected static bool IsRE_NotizBuchungssatz(DbDataReader dbDataReader)
        {
            return HasColumns(dbDataReader, "idNotizBuchungssatz", "Bus_Id", "idNotizArt", "Notiz", "Datum", "Mitarbeiter", "RowVersion");
        }

        #endregion

        /// <summary>
        /// Reads every NotizArt row on a connection opened and disposed here. It uses the default
        /// columns, the join hook, and the order hook started from an empty string.
        /// </summary>
        public IEnumerable<NotizArtPoco> GetAllNotizArt()
        {
            return ExceptionManager.Process(() =>
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    // ReadAll adds ORDER BY only if GetRE_NotizArtOrderBy returns non-empty text.
                    // No permission hook is applied on this path.
                    return ReadAll(connection, RE_NotizArtDefaulSqlColums, RE_NotizArtTableName + RE_NotizArtJoin, GetRE_NotizArtOrderBy(""), IsRE_NotizArt, CreateNewRE_NotizArtPoco);
                }
            }, Enumerable.Empty<NotizArtPoco>());
        }

        /// <summary>
        /// Reads every Kategorie row on its own connection, with the Kategorie join and order hooks
        /// but no permission text.
        /// </summary>
        public IEnumerable<KategoriePoco> GetAllKategorie()
        {
            return ExceptionManager.Process(() =>
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    // IsRE_Kategorie and CreateNewRE_KategoriePoco check and map the rows. The
                    // order hook starts from an empty string.
                    return ReadAll(connection, RE_KategorieDefaulSqlColums, RE_KategorieTableName + RE_KategorieJoin, GetRE_KategorieOrderBy(""), IsRE_Kategorie, CreateNewRE_KategoriePoco);
                }
            }, Enumerable.Empty<KategoriePoco>());
        }

        /// <summary>
        /// Builds "SELECT columns FROM from", adds " ORDER BY orderBy" only when orderBy is
        /// non-empty, and returns the rows as a list.
        /// </summary>
        private IEnumerable<T> ReadAll<T>(IDatabaseConnection connection, string columns, string from, string orderBy, Predicate<DbDataReader> isResult, Func<DbDataReader, T> create)
        {
            // Example: columns "C", from "T" and an empty orderBy give "SELECT C FROM T"; an
            // orderBy of "X" gives "SELECT C FROM T ORDER BY X". The from argument already carries
            // any join text.
            var sql = string.Format("SELECT {0} FROM {1}{2}{3}", columns, from, string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy);
            using (var reader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default))
            {
                // ToList reads all rows while the using block still holds the reader open.
                return GetAll(reader, isResult, create).ToList();
            }
        }

        /// <summary>The template's valid columns in the order of the default list; all of them for a template without valid properties.</summary>
        protected static string ColumnsFromTemplate(PocoBase template, string defaultColumns, string tableName, params string[] columns)
        {
            // An unset template returns the caller's default list unchanged. The column names
            // below are then not used.
            if (template == null || template.ValidProperties == null) return defaultColumns;
            // Each valid column becomes tableName + ".[" + name + "]", taken in the order of the
            // params list, so the table name must already be valid SQL as given. Example:
            // tableName "T", columns A, B and C, with B and C valid, gives "T.[B],T.[C]"; if none
            // are valid, the result is an empty string.
            return string.Join(",", columns.Where(c => template.GetIsValidFast(c)).Select(c => tableName + ".[" + c + "]"));
        }

        /// <summary>
        /// Layout check by position: the reader's first columns must carry the given names in the
        /// given order, and any further columns are ignored. An empty names list is true for any
        /// reader.
        /// </summary>
        protected static bool HasColumns(DbDataReader dbDataReader, params string[] columns)
        {
            // The length test comes first and && short-circuits, so GetName never gets an index
            // the reader lacks. All stops at the first mismatch, and the lazy Select reads no
            // further names after it.
            return columns.Length <= dbDataReader.FieldCount && columns.Select((c, i) => dbDataReader.GetName(i) == c).All(same => same);
        }

        /// <summary>The template's conditions as a WHERE condition, the permission condition (when not null) first; errors raise a fault.</summary>
        private DatabaseConditionResult FilterCondition(IDatabaseConnection connection, PocoBase filterTemplate, IDatabaseTableColumnInformation columns, string permissionSql)
        {
            // A null filter template returns null, which Where turns into no WHERE clause at all.
            if (filterTemplate == null) return null;
            // The template's FilterConditions, the column metadata and the connection go to
            // DatabaseConditionCreator, and SetCustomConditionParameter is handed over as a
            // callback.
            var result = DatabaseConditionCreator.CreateDatabaseCondition(filterTemplate.FilterConditions, columns, connection, SetCustomConditionParameter);
            if (result == null) return null;
            // A result with errors stops the read here with the fault built from result.Error,
            // before any SQL runs.
            if (result.HasErrors) throw result.Error.CreateFaultException();
            if (permissionSql != null)
            {
                // Empty parts are dropped before joining, and no parentheses are added around
                // either side. Example: permission "A" and condition "B" give "A AND B"; an empty
                // permission with "B" gives "B"; permission "A" with an empty condition gives "A".
                result.Condition = string.Join(" AND ", new[] { permissionSql, result.Condition }.Where(c => !string.IsNullOrEmpty(c)));
                // When both parts are empty, the condition is set to null rather than kept as an
                // empty string, so Where produces no clause.
                if (result.Condition.Length == 0) result.Condition = null;
            }
            return result;
        }

        /// <summary>
        /// Returns a WHERE clause with a leading space, or an empty string for a null result or an
        /// empty condition. Callers append it right after the FROM text.
        /// </summary>
        private static string Where(DatabaseConditionResult condition)
        {
            return condition == null || string.IsNullOrEmpty(condition.Condition) ? "" : " WHERE " + condition.Condition;
        }

        /// <summary>
        /// Builds "SELECT columns FROM from" plus the optional WHERE clause and passes the
        /// condition's parameters, or null when there is no condition. The rows are mapped through
        /// GetAllByTemplate with the template, so create receives it for each row.
        /// </summary>
        private static IEnumerable<T> ReadByTemplate<T>(IDatabaseConnection connection, T template, DatabaseConditionResult condition, string columns, string from, Func<DbDataReader, T, T> create)
        {
            var sql = string.Format("SELECT {0} FROM {1}{2}", columns, from, Where(condition));
            // The parameters come from the same DatabaseConditionResult that produced the WHERE
            // text, so the names in the SQL and the parameter set stay in step.
            using (var reader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default, condition == null ? null : condition.DbParameter))
            {
                // ToList reads every row before the reader is disposed at the end of the using
                // block.
                return GetAllByTemplate(reader, template, create).ToList();
            }
        }

        /// <summary>The counted read: the row count, then the rows.</summary>
        private Stream StreamByTemplate<T>(T template, Func<IDatabaseConnection, DatabaseConditionResult> condition, string columns, string from,
            Func<DbDataReader, T, T> create, Action<object, object> extendedDataAction, object extendedDataContext)
        {
            // The stream object is taken from the service locator and configured below; the method
            // then returns it.
            var stream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
            // The SQL is built inside a lambda that receives a connection, so the filter condition
            // and its parameters are created on that connection rather than here.
            stream.InitializeByTemplate(connection =>
            {
                // Runs the caller's condition builder, which wraps the matching
                // Get...FilterCondition with permissions included.
                var result = condition(connection);
                // Example: with from "F" and condition "c", the text is "SELECT COUNT_BIG(*) FROM
                // F WHERE c; SELECT cols FROM F WHERE c OPTION (FAST 100)". The same FROM and
                // WHERE appear in both statements, so one parameter set serves both. COUNT_BIG
                // returns the count as a bigint, and FAST 100 is a SQL Server hint to favour
                // returning the first 100 rows quickly.
                var sql = string.Format("SELECT COUNT_BIG(*) FROM {1}{2}; SELECT {0} FROM {1}{2} OPTION (FAST 100)", columns, from, Where(result));
                // The SQL and its parameters travel together as a tuple. The parameters are null
                // when there is no condition.
                return Tuple.Create(sql, result == null ? null : result.DbParameter);
            }, CommandType.Text, CommandBehavior.Default, (reader, poco) => create(reader, (T)poco), extendedDataAction, extendedDataContext, template);
            // The configured stream is returned to the caller, which becomes responsible for
            // disposing it.
            return stream;
        }
    }
}
