using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Pelriro.Shared.Core.Allgemein;
using Microsoft.Practices.ServiceLocation;

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    public abstract partial class PelriroAllgemeinDataLayerBase
    {
        private partial class DokumentInfoWatcher
        {
            public DokumentInfoWatcher(IServiceLocator serviceLocator, Func<DbDataReader, DokumentInfoPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                get { return string.Format("SELECT {0} FROM {1}", DokumentInfoDefaulSqlColums, DokumentInfoTableName); }
            }

            protected override IEnumerable<DokumentInfoPoco> Fill(DbDataReader dbDataReader)
            {
                return GetAll<DokumentInfoPoco>(dbDataReader, IsDokumentInfo, _CreateNew);
            }
        }

        protected virtual string tFinanzamt_BezirkJoin
        {
            get { return ""; }
        }

        protected virtual string tBankJoin
        {
            get { return ""; }
        }

        protected virtual string GettBankOrderBy(string orderBy)
        {
            return orderBy;
        }

        protected virtual string GetLandOrderBy(string orderBy)
        {
            return orderBy;
        }

        protected virtual string GeneratePermissionSqlLand()
        {
            return "";
        }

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

        protected LandPoco CreateNewLandPocoByTemplate(DbDataReader dbDataReader, LandPoco template)
        {
            if (template == null || template.ValidProperties == null)
            {
                return CreateNewLandPoco(dbDataReader);
            }
            var poco = new LandPoco();
            if (template.GetIsValidFast("La_Kurz")) poco.La_Kurz = dbDataReader.GetString("La_Kurz");
            if (template.GetIsValidFast("La_Name")) poco.La_Name = dbDataReader.GetString("La_Name");
            if (template.GetIsValidFast("La_KZ")) poco.La_KZ = dbDataReader.GetNullableInt16("La_KZ");
            if (template.GetIsValidFast("La_WaehrungBez")) poco.La_WaehrungBez = dbDataReader.GetString("La_WaehrungBez");
            if (template.GetIsValidFast("La_WaehrungKz")) poco.La_WaehrungKz = dbDataReader.GetString("La_WaehrungKz");
            if (template.GetIsValidFast("La_EUR_Kurs")) poco.La_EUR_Kurs = dbDataReader.GetNullableSingle("La_EUR_Kurs");
            if (template.GetIsValidFast("La_Id")) poco.La_Id = dbDataReader.GetInt32("La_Id");
            if (template.GetIsValidFast("dcLandtyp")) poco.dcLandtyp = dbDataReader.GetString("dcLandtyp");
            if (template.GetIsValidFast("dcKFZ")) poco.dcKFZ = dbDataReader.GetString("dcKFZ");
            if (template.GetIsValidFast("dcISO2")) poco.dcISO2 = dbDataReader.GetString("dcISO2");
            if (template.GetIsValidFast("dlLaendernummer")) poco.dlLaendernummer = dbDataReader.GetNullableInt32("dlLaendernummer");
            if (template.GetIsValidFast("dcKurzbez")) poco.dcKurzbez = dbDataReader.GetString("dcKurzbez");
            if (template.GetIsValidFast("RowVersion")) poco.RowVersion = dbDataReader.GetBinary("RowVersion");
            return poco;
        }

        protected static string GetLandDefaulSqlColumsFromTemplate(LandPoco template)
        {
            if (template == null || template.ValidProperties == null)
            {
                return LandDefaulSqlColums;
            }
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
            return string.Join(",", columns);
        }

        protected static bool IsLand(DbDataReader dbDataReader)
        {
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

        protected virtual string GetReligionOrderBy(string orderBy)
        {
            return orderBy;
        }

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

        protected ReligionPoco CreateNewReligionPocoByTemplate(DbDataReader dbDataReader, ReligionPoco template)
        {
            if (template == null || template.ValidProperties == null)
            {
                return CreateNewReligionPoco(dbDataReader);
            }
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

        protected virtual string tGemeinde_KommunikationJoin
        {
            get { return ""; }
        }

        protected virtual string GettGemeinde_KommunikationOrderBy(string orderBy)
        {
            return orderBy;
        }

        protected virtual string GeneratePermissionSqltGemeinde_Kommunikation()
        {
            return "";
        }

        protected GemeindeKommunikationPoco CreateNewtGemeinde_KommunikationPoco(DbDataReader dbDataReader)
        {
            return new GemeindeKommunikationPoco
            {
                flGemeinde = dbDataReader.GetInt32("flGemeinde"),
                flKommunikation = dbDataReader.GetInt32("flKommunikation"),
                RowVersion = dbDataReader.GetBinary("RowVersion"),
            };
        }

        protected static bool IstGemeinde_Kommunikation(DbDataReader dbDataReader)
        {
            return
                2 < dbDataReader.FieldCount
                && dbDataReader.GetName(0) == "flGemeinde"
                && dbDataReader.GetName(1) == "flKommunikation"
                && dbDataReader.GetName(2) == "RowVersion"
                ;
        }

        protected virtual string GettFinanzamt_BezirkOrderBy(string orderBy)
        {
            return orderBy;
        }

        protected virtual string GeneratePermissionSqltFinanzamt_Bezirk()
        {
            return "";
        }

        protected FinanzamtBezirkPoco CreateNewtFinanzamt_BezirkPoco(DbDataReader dbDataReader)
        {
            return new FinanzamtBezirkPoco
            {
                IdFinanzbezirk = dbDataReader.GetInt32("IdFinanzbezirk"),
                flBundesland = dbDataReader.GetNullableInt32("flBundesland"),
                dlNummer = dbDataReader.GetNullableInt32("dlNummer"),
                dcBezeichnung = dbDataReader.GetString("dcBezeichnung"),
                RowVersion = dbDataReader.GetBinary("RowVersion"),
            };
        }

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

        public IEnumerable<OrtPoco> InsertOrUpdatePreparedOrt(IDatabaseConnection connection, IEnumerable<OrtPoco> pocos)
        {
            IDatabaseCommand preparedCommand = null;
            try
            {
                foreach (var poco in pocos)
                {
                    if (preparedCommand == null)
                    {
                        preparedCommand = CreateInsertOrUpdateCommand(connection, poco);
                        preparedCommand.Prepare();
                    }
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
                    using (var dbDataReader = connection.ExecuteReader(preparedCommand))
                    {
                        foreach (var result in GetAll(dbDataReader, IstPostleitzahlen, CreateNewtPostleitzahlenPoco).ToList())
                        {
                            yield return result;
                        }
                    }
                }
            }
            finally
            {
                if (preparedCommand != null)
                {
                    preparedCommand.Dispose();
                }
            }
        }

        public WatcherBase<OrtPoco> CreateOrtWatcher()
        {
            return new OrtWatcher(ServiceLocator, CreateNewtPostleitzahlenPoco);
        }

        private class OrtWatcher : WatcherBase<OrtPoco>
        {
            private Func<DbDataReader, OrtPoco> _CreateNew;

            public OrtWatcher(IServiceLocator serviceLocator, Func<DbDataReader, OrtPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                get { return string.Format("SELECT {0} FROM {1}", tPostleitzahlenDefaulSqlColums, tPostleitzahlenTableName); }
            }

            protected override IEnumerable<OrtPoco> Fill(DbDataReader dbDataReader)
            {
                return GetAll<OrtPoco>(dbDataReader, IstPostleitzahlen, _CreateNew);
            }
        }

        protected BankkontoPoco CreateNewBankkontoPoco(DbDataReader dbDataReader)
        {
            return new BankkontoPoco
            {
                Bk_Id = dbDataReader.GetInt32("Bk_Id"),
                Ba_Id = dbDataReader.GetNullableInt32("Ba_Id"),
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

        public IEnumerable<BankkontoPoco> InsertOrUpdatePreparedBankkonto(IDatabaseConnection connection, IEnumerable<BankkontoPoco> pocos)
        {
            IDatabaseCommand preparedCommand = null;
            try
            {
                foreach (var poco in pocos)
                {
                    if (preparedCommand == null)
                    {
                        preparedCommand = CreateInsertOrUpdateCommand(connection, poco);
                        preparedCommand.Prepare();
                    }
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
                    using (var dbDataReader = connection.ExecuteReader(preparedCommand))
                    {
                        foreach (var result in GetAll(dbDataReader, IsBankkonto, CreateNewBankkontoPoco).ToList())
                        {
                            yield return result;
                        }
                    }
                }
            }
            finally
            {
                if (preparedCommand != null)
                {
                    preparedCommand.Dispose();
                }
            }
        }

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

        public IEnumerable<BankkontoMandatPoco> InsertOrUpdatePreparedBankkontoMandat(IDatabaseConnection connection, IEnumerable<BankkontoMandatPoco> pocos)
        {
            IDatabaseCommand preparedCommand = null;
            try
            {
                foreach (var poco in pocos)
                {
                    if (preparedCommand == null)
                    {
                        preparedCommand = CreateInsertOrUpdateCommand(connection, poco);
                        preparedCommand.Prepare();
                    }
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
                    using (var dbDataReader = connection.ExecuteReader(preparedCommand))
                    {
                        foreach (var result in GetAll(dbDataReader, IsREt_BankkontoMandat, CreateNewREt_BankkontoMandatPoco).ToList())
                        {
                            yield return result;
                        }
                    }
                }
            }
            finally
            {
                if (preparedCommand != null)
                {
                    preparedCommand.Dispose();
                }
            }
        }

        private class PersonAdresseWatcher : WatcherBase<PersonAdressePoco>
        {
            private Func<DbDataReader, PersonAdressePoco> _CreateNew;

            public PersonAdresseWatcher(IServiceLocator serviceLocator, Func<DbDataReader, PersonAdressePoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                get { return string.Format("SELECT {0} FROM {1}", Person_AdresseDefaulSqlColums, Person_AdresseTableName); }
            }

            protected override IEnumerable<PersonAdressePoco> Fill(DbDataReader dbDataReader)
            {
                return GetAll<PersonAdressePoco>(dbDataReader, IsPerson_Adresse, _CreateNew);
            }
        }

        private class AnredeWatcher : WatcherBase<AnredePoco>
        {
            private Func<DbDataReader, AnredePoco> _CreateNew;

            public AnredeWatcher(IServiceLocator serviceLocator, Func<DbDataReader, AnredePoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                get { return string.Format("SELECT {0} FROM {1}", AnredeDefaulSqlColums, AnredeTableName); }
            }

            protected override IEnumerable<AnredePoco> Fill(DbDataReader dbDataReader)
            {
                return GetAll<AnredePoco>(dbDataReader, IsAnrede, _CreateNew);
            }
        }

        private class BankKommunikationWatcher : WatcherBase<BankKommunikationPoco>
        {
            private Func<DbDataReader, BankKommunikationPoco> _CreateNew;

            public BankKommunikationWatcher(IServiceLocator serviceLocator, Func<DbDataReader, BankKommunikationPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                get { return string.Format("SELECT {0} FROM {1}", tBank_KommunikationDefaulSqlColums, tBank_KommunikationTableName); }
            }

            protected override IEnumerable<BankKommunikationPoco> Fill(DbDataReader dbDataReader)
            {
                return GetAll<BankKommunikationPoco>(dbDataReader, IstBank_Kommunikation, _CreateNew);
            }
        }

        private class AnsprechpartnerZeitWatcher : WatcherBase<AnsprechpartnerZeitPoco>
        {
            private Func<DbDataReader, AnsprechpartnerZeitPoco> _CreateNew;

            public AnsprechpartnerZeitWatcher(IServiceLocator serviceLocator, Func<DbDataReader, AnsprechpartnerZeitPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                get { return string.Format("SELECT {0} FROM {1}", Ansprechpartner_ZeitDefaulSqlColums, Ansprechpartner_ZeitTableName); }
            }

            protected override IEnumerable<AnsprechpartnerZeitPoco> Fill(DbDataReader dbDataReader)
            {
                return GetAll<AnsprechpartnerZeitPoco>(dbDataReader, IsAnsprechpartner_Zeit, _CreateNew);
            }
        }

        private class GemeindeBankkontoWatcher : WatcherBase<GemeindeBankkontoPoco>
        {
            private Func<DbDataReader, GemeindeBankkontoPoco> _CreateNew;

            public GemeindeBankkontoWatcher(IServiceLocator serviceLocator, Func<DbDataReader, GemeindeBankkontoPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                get { return string.Format("SELECT {0} FROM {1}", tGemeinde_BankkontoDefaulSqlColums, tGemeinde_BankkontoTableName); }
            }

            protected override IEnumerable<GemeindeBankkontoPoco> Fill(DbDataReader dbDataReader)
            {
                return GetAll<GemeindeBankkontoPoco>(dbDataReader, IstGemeinde_Bankkonto, _CreateNew);
            }
        }

        private class KonzOrganGesWatcher : WatcherBase<KonzOrganGesPoco>
        {
            private Func<DbDataReader, KonzOrganGesPoco> _CreateNew;

            public KonzOrganGesWatcher(IServiceLocator serviceLocator, Func<DbDataReader, KonzOrganGesPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                get { return string.Format("SELECT {0} FROM {1}", tKonzOrganGesDefaulSqlColums, tKonzOrganGesTableName); }
            }

            protected override IEnumerable<KonzOrganGesPoco> Fill(DbDataReader dbDataReader)
            {
                return GetAll<KonzOrganGesPoco>(dbDataReader, IstKonzOrganGes, _CreateNew);
            }
        }

        private class BankAdresseWatcher : WatcherBase<BankAdressePoco>
        {
            private Func<DbDataReader, BankAdressePoco> _CreateNew;

            public BankAdresseWatcher(IServiceLocator serviceLocator, Func<DbDataReader, BankAdressePoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                get { return string.Format("SELECT {0} FROM {1}", tBank_AdresseDefaulSqlColums, tBank_AdresseTableName); }
            }

            protected override IEnumerable<BankAdressePoco> Fill(DbDataReader dbDataReader)
            {
                return GetAll<BankAdressePoco>(dbDataReader, IstBank_Adresse, _CreateNew);
            }
        }

        private class MandantZeitWatcher : WatcherBase<MandantZeitPoco>
        {
            private Func<DbDataReader, MandantZeitPoco> _CreateNew;

            public MandantZeitWatcher(IServiceLocator serviceLocator, Func<DbDataReader, MandantZeitPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                get { return string.Format("SELECT {0} FROM {1}", Mandant_ZeitDefaulSqlColums, Mandant_ZeitTableName); }
            }

            protected override IEnumerable<MandantZeitPoco> Fill(DbDataReader dbDataReader)
            {
                return GetAll<MandantZeitPoco>(dbDataReader, IsMandant_Zeit, _CreateNew);
            }
        }

        private class PersonBankkontoWatcher : WatcherBase<PersonBankkontoPoco>
        {
            private Func<DbDataReader, PersonBankkontoPoco> _CreateNew;

            public PersonBankkontoWatcher(IServiceLocator serviceLocator, Func<DbDataReader, PersonBankkontoPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                get { return string.Format("SELECT {0} FROM {1}", Person_BankkontoDefaulSqlColums, Person_BankkontoTableName); }
            }

            protected override IEnumerable<PersonBankkontoPoco> Fill(DbDataReader dbDataReader)
            {
                return GetAll<PersonBankkontoPoco>(dbDataReader, IsPerson_Bankkonto, _CreateNew);
            }
        }

        private class BankAnsprechpartnerWatcher : WatcherBase<BankAnsprechpartnerPoco>
        {
            private Func<DbDataReader, BankAnsprechpartnerPoco> _CreateNew;

            public BankAnsprechpartnerWatcher(IServiceLocator serviceLocator, Func<DbDataReader, BankAnsprechpartnerPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                get { return string.Format("SELECT {0} FROM {1}", tBankAnsprechpartnerDefaulSqlColums, tBankAnsprechpartnerTableName); }
            }

            protected override IEnumerable<BankAnsprechpartnerPoco> Fill(DbDataReader dbDataReader)
            {
                return GetAll<BankAnsprechpartnerPoco>(dbDataReader, IstBankAnsprechpartner, _CreateNew);
            }
        }

        private class KommunikationsmittelWatcher : WatcherBase<KommunikationsmittelPoco>
        {
            private Func<DbDataReader, KommunikationsmittelPoco> _CreateNew;

            public KommunikationsmittelWatcher(IServiceLocator serviceLocator, Func<DbDataReader, KommunikationsmittelPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                get { return string.Format("SELECT {0} FROM {1}", KommunikationsmittelDefaulSqlColums, KommunikationsmittelTableName); }
            }

            protected override IEnumerable<KommunikationsmittelPoco> Fill(DbDataReader dbDataReader)
            {
                return GetAll<KommunikationsmittelPoco>(dbDataReader, IsKommunikationsmittel, _CreateNew);
            }
        }

        private class FinanzamtBankkontoWatcher : WatcherBase<FinanzamtBankkontoPoco>
        {
            private Func<DbDataReader, FinanzamtBankkontoPoco> _CreateNew;

            public FinanzamtBankkontoWatcher(IServiceLocator serviceLocator, Func<DbDataReader, FinanzamtBankkontoPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                get { return string.Format("SELECT {0} FROM {1}", tFinanzamt_BankkontoDefaulSqlColums, tFinanzamt_BankkontoTableName); }
            }

            protected override IEnumerable<FinanzamtBankkontoPoco> Fill(DbDataReader dbDataReader)
            {
                return GetAll<FinanzamtBankkontoPoco>(dbDataReader, IstFinanzamt_Bankkonto, _CreateNew);
            }
        }

        private class GemeindeHebesatzWatcher : WatcherBase<GemeindeHebesatzPoco>
        {
            private Func<DbDataReader, GemeindeHebesatzPoco> _CreateNew;

            public GemeindeHebesatzWatcher(IServiceLocator serviceLocator, Func<DbDataReader, GemeindeHebesatzPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                get { return string.Format("SELECT {0} FROM {1}", tGemeinde_HebesatzDefaulSqlColums, tGemeinde_HebesatzTableName); }
            }

            protected override IEnumerable<GemeindeHebesatzPoco> Fill(DbDataReader dbDataReader)
            {
                return GetAll<GemeindeHebesatzPoco>(dbDataReader, IstGemeinde_Hebesatz, _CreateNew);
            }
        }

        private class PersonWirtschaftsjahrWatcher : WatcherBase<PersonWirtschaftsjahrPoco>
        {
            private Func<DbDataReader, PersonWirtschaftsjahrPoco> _CreateNew;

            public PersonWirtschaftsjahrWatcher(IServiceLocator serviceLocator, Func<DbDataReader, PersonWirtschaftsjahrPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                get { return string.Format("SELECT {0} FROM {1}", Person_WirtschaftsjahrDefaulSqlColums, Person_WirtschaftsjahrTableName); }
            }

            protected override IEnumerable<PersonWirtschaftsjahrPoco> Fill(DbDataReader dbDataReader)
            {
                return GetAll<PersonWirtschaftsjahrPoco>(dbDataReader, IsPerson_Wirtschaftsjahr, _CreateNew);
            }
        }

        private class LAPZeitWatcher : WatcherBase<LAPZeitPoco>
        {
            private Func<DbDataReader, LAPZeitPoco> _CreateNew;

            public LAPZeitWatcher(IServiceLocator serviceLocator, Func<DbDataReader, LAPZeitPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                get { return string.Format("SELECT {0} FROM {1}", LAP_ZeitDefaulSqlColums, LAP_ZeitTableName); }
            }

            protected override IEnumerable<LAPZeitPoco> Fill(DbDataReader dbDataReader)
            {
                return GetAll<LAPZeitPoco>(dbDataReader, IsLAP_Zeit, _CreateNew);
            }
        }

        private class BankWatcher : WatcherBase<BankPoco>
        {
            private Func<DbDataReader, BankPoco> _CreateNew;

            public BankWatcher(IServiceLocator serviceLocator, Func<DbDataReader, BankPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                get { return string.Format("SELECT {0} FROM {1}", tBankDefaulSqlColums, tBankTableName); }
            }

            protected override IEnumerable<BankPoco> Fill(DbDataReader dbDataReader)
            {
                return GetAll<BankPoco>(dbDataReader, IstBank, _CreateNew);
            }
        }

        private class PersonWatcher : WatcherBase<PersonPoco>
        {
            private Func<DbDataReader, PersonPoco> _CreateNew;

            public PersonWatcher(IServiceLocator serviceLocator, Func<DbDataReader, PersonPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                get { return string.Format("SELECT {0} FROM {1}", Person_v4DefaulSqlColums, Person_v4TableName); }
            }

            protected override IEnumerable<PersonPoco> Fill(DbDataReader dbDataReader)
            {
                return GetAll<PersonPoco>(dbDataReader, IsPerson_v4, _CreateNew);
            }
        }

        private class GemeindeTypWatcher : WatcherBase<GemeindeTypPoco>
        {
            private Func<DbDataReader, GemeindeTypPoco> _CreateNew;

            public GemeindeTypWatcher(IServiceLocator serviceLocator, Func<DbDataReader, GemeindeTypPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                get { return string.Format("SELECT {0} FROM {1}", tGemeinde_TypDefaulSqlColums, tGemeinde_TypTableName); }
            }

            protected override IEnumerable<GemeindeTypPoco> Fill(DbDataReader dbDataReader)
            {
                return GetAll<GemeindeTypPoco>(dbDataReader, IstGemeinde_Typ, _CreateNew);
            }
        }

        private class AdresseWatcher : WatcherBase<AdressePoco>
        {
            private Func<DbDataReader, AdressePoco> _CreateNew;

            public AdresseWatcher(IServiceLocator serviceLocator, Func<DbDataReader, AdressePoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                get { return string.Format("SELECT {0} FROM {1}", AdresseDefaulSqlColums, AdresseTableName); }
            }

            protected override IEnumerable<AdressePoco> Fill(DbDataReader dbDataReader)
            {
                return GetAll<AdressePoco>(dbDataReader, IsAdresse, _CreateNew);
            }
        }

        private class KindZeitWatcher : WatcherBase<KindZeitPoco>
        {
            private Func<DbDataReader, KindZeitPoco> _CreateNew;

            public KindZeitWatcher(IServiceLocator serviceLocator, Func<DbDataReader, KindZeitPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                get { return string.Format("SELECT {0} FROM {1}", Kind_ZeitDefaulSqlColums, Kind_ZeitTableName); }
            }

            protected override IEnumerable<KindZeitPoco> Fill(DbDataReader dbDataReader)
            {
                return GetAll<KindZeitPoco>(dbDataReader, IsKind_Zeit, _CreateNew);
            }
        }

        private class NotizArtWatcher : WatcherBase<NotizArtPoco>
        {
            private Func<DbDataReader, NotizArtPoco> _CreateNew;

            public NotizArtWatcher(IServiceLocator serviceLocator, Func<DbDataReader, NotizArtPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                get { return string.Format("SELECT {0} FROM {1}", RE_NotizArtDefaulSqlColums, RE_NotizArtTableName); }
            }

            protected override IEnumerable<NotizArtPoco> Fill(DbDataReader dbDataReader)
            {
                return GetAll<NotizArtPoco>(dbDataReader, IsRE_NotizArt, _CreateNew);
            }
        }

        private class KonsBetWjDatenWatcher : WatcherBase<KonsBetWjDatenPoco>
        {
            private Func<DbDataReader, KonsBetWjDatenPoco> _CreateNew;

            public KonsBetWjDatenWatcher(IServiceLocator serviceLocator, Func<DbDataReader, KonsBetWjDatenPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                get { return string.Format("SELECT {0} FROM {1}", tKonsBetWjDatenDefaulSqlColums, tKonsBetWjDatenTableName); }
            }

            protected override IEnumerable<KonsBetWjDatenPoco> Fill(DbDataReader dbDataReader)
            {
                return GetAll<KonsBetWjDatenPoco>(dbDataReader, IstKonsBetWjDaten, _CreateNew);
            }
        }

        private class FinanzamtAnsprechpartnerWatcher : WatcherBase<FinanzamtAnsprechpartnerPoco>
        {
            private Func<DbDataReader, FinanzamtAnsprechpartnerPoco> _CreateNew;

            public FinanzamtAnsprechpartnerWatcher(IServiceLocator serviceLocator, Func<DbDataReader, FinanzamtAnsprechpartnerPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                get { return string.Format("SELECT {0} FROM {1}", tFinanzamtAnsprechpartnerDefaulSqlColums, tFinanzamtAnsprechpartnerTableName); }
            }

            protected override IEnumerable<FinanzamtAnsprechpartnerPoco> Fill(DbDataReader dbDataReader)
            {
                return GetAll<FinanzamtAnsprechpartnerPoco>(dbDataReader, IstFinanzamtAnsprechpartner, _CreateNew);
            }
        }

        private class ZeitraumWatcher : WatcherBase<ZeitraumPoco>
        {
            private Func<DbDataReader, ZeitraumPoco> _CreateNew;

            public ZeitraumWatcher(IServiceLocator serviceLocator, Func<DbDataReader, ZeitraumPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                get { return string.Format("SELECT {0} FROM {1}", ZeitraumDefaulSqlColums, ZeitraumTableName); }
            }

            protected override IEnumerable<ZeitraumPoco> Fill(DbDataReader dbDataReader)
            {
                return GetAll<ZeitraumPoco>(dbDataReader, IsZeitraum, _CreateNew);
            }
        }

        private class KonsBeteiligungWatcher : WatcherBase<KonsBeteiligungPoco>
        {
            private Func<DbDataReader, KonsBeteiligungPoco> _CreateNew;

            public KonsBeteiligungWatcher(IServiceLocator serviceLocator, Func<DbDataReader, KonsBeteiligungPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                get { return string.Format("SELECT {0} FROM {1}", tKonsBeteiligungDefaulSqlColums, tKonsBeteiligungTableName); }
            }

            protected override IEnumerable<KonsBeteiligungPoco> Fill(DbDataReader dbDataReader)
            {
                return GetAll<KonsBeteiligungPoco>(dbDataReader, IstKonsBeteiligung, _CreateNew);
            }
        }

        private class GemeindeAnsprechpartnerWatcher : WatcherBase<GemeindeAnsprechpartnerPoco>
        {
            private Func<DbDataReader, GemeindeAnsprechpartnerPoco> _CreateNew;

            public GemeindeAnsprechpartnerWatcher(IServiceLocator serviceLocator, Func<DbDataReader, GemeindeAnsprechpartnerPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                get { return string.Format("SELECT {0} FROM {1}", tGemeindeAnsprechpartnerDefaulSqlColums, tGemeindeAnsprechpartnerTableName); }
            }

            protected override IEnumerable<GemeindeAnsprechpartnerPoco> Fill(DbDataReader dbDataReader)
            {
                return GetAll<GemeindeAnsprechpartnerPoco>(dbDataReader, IstGemeindeAnsprechpartner, _CreateNew);
            }
        }

        private class KostKKKWatcher : WatcherBase<KostKKKPoco>
        {
            private Func<DbDataReader, KostKKKPoco> _CreateNew;

            public KostKKKWatcher(IServiceLocator serviceLocator, Func<DbDataReader, KostKKKPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                get { return string.Format("SELECT {0} FROM {1}", KostKKKDefaulSqlColums, KostKKKTableName); }
            }

            protected override IEnumerable<KostKKKPoco> Fill(DbDataReader dbDataReader)
            {
                return GetAll<KostKKKPoco>(dbDataReader, IsKostKKK, _CreateNew);
            }
        }

        private class FinanzamtKommunikationWatcher : WatcherBase<FinanzamtKommunikationPoco>
        {
            private Func<DbDataReader, FinanzamtKommunikationPoco> _CreateNew;

            public FinanzamtKommunikationWatcher(IServiceLocator serviceLocator, Func<DbDataReader, FinanzamtKommunikationPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                get { return string.Format("SELECT {0} FROM {1}", tFinanzamt_KommunikationDefaulSqlColums, tFinanzamt_KommunikationTableName); }
            }

            protected override IEnumerable<FinanzamtKommunikationPoco> Fill(DbDataReader dbDataReader)
            {
                return GetAll<FinanzamtKommunikationPoco>(dbDataReader, IstFinanzamt_Kommunikation, _CreateNew);
            }
        }

        private class KommunikationWatcher : WatcherBase<KommunikationPoco>
        {
            private Func<DbDataReader, KommunikationPoco> _CreateNew;

            public KommunikationWatcher(IServiceLocator serviceLocator, Func<DbDataReader, KommunikationPoco> createNew) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                get { return string.Format("SELECT {0} FROM {1}", KommunikationDefaulSqlColums, KommunikationTableName); }
            }

            protected override IEnumerable<KommunikationPoco> Fill(DbDataReader dbDataReader)
            {
                return GetAll<KommunikationPoco>(dbDataReader, IsKommunikation, _CreateNew);
            }
        }

        public IEnumerable<DokumentInfoPoco> GetAllDokumentInfo(IDatabaseConnection connection, int dI_Id)
        {
            return ExceptionManager.Process(() =>
            {
                string permissionSql = GeneratePermissionSqlDokumentInfo();
                string orderByStatement = GetDokumentInfoOrderBy("");
                string sql = string.Format("SELECT {0} FROM {1}{2} WHERE [dbo].[DokumentInfo].[DI_Id] = @DI_Id{3}{4}{5}",
                    DokumentInfoDefaulSqlColums, DokumentInfoTableName, DokumentInfoJoin, permissionSql,
                    string.IsNullOrEmpty(orderByStatement) ? "" : " ORDER BY ", orderByStatement);
                using (var dbDataReader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default,
                    connection.CreateParameter("@DI_Id", () => dI_Id, DbType.Int32, 4, 10, 0)))
                {
                    return GetAll(dbDataReader, IsDokumentInfo, CreateNewDokumentInfoPoco).ToList();
                }
            }, Enumerable.Empty<DokumentInfoPoco>());
        }
    }
}
