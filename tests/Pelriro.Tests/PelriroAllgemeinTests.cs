/*
 * Exercises the general module's data layer and service against one host per test instance, with
 * the current company fixed at 1. Each test seeds its own rows, either through the data layer's
 * InsertOrUpdate methods or through raw SQL on the host. It then checks the results of the service
 * or layer queries: company-code filtering, fiscal years by calendar year, derived paths, cost
 * circles, note defaults, the stored database version, and several hand-written joins. The
 * FiscalYear helper writes a period and a fiscal year that share one id. Dispose tears the host
 * and its database file down after each test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using Daltetec.Pelriro.Server.Modules.Allgemein;
using Daltetec.Pelriro.Server.Modules.Allgemein.Buchungskreis;
using Daltetec.Pelriro.Shared.Core.Allgemein;
using Pelriro.Host;
using Xunit;

namespace Pelriro.Tests
{
    /// <summary>The general module's jobs through the loaded modules; the current company is 1.</summary>
    public sealed class PelriroAllgemeinTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new instance for each test, so every test gets its own database file
        /// through this field.
        /// </summary>
        private readonly TestHost _Test = new TestHost();
        private readonly PelriroAllgemeinDataLayer _Layer;
        private readonly IPelriroAllgemeinService _Service;

        public PelriroAllgemeinTests()
        {
            // The layer and the service come from the same container, so rows written through
            // _Layer are visible to _Service.
            _Layer = _Test.Get<PelriroAllgemeinDataLayer>();
            _Service = _Test.Get<IPelriroAllgemeinService>();
        }

        public void Dispose()
        {
            _Test.Dispose();
        }


        /// <summary>
        /// Uses id for both the Zeitraum and the fiscal year that points to it. The end is one day
        /// before the start's anniversary, so a year starting on the first of a month ends on the
        /// last day of the month before, one year later.
        /// </summary>
        private void FiscalYear(int id, int company, DateTime from, string name)
        {
            _Layer.InsertOrUpdateZeitraum(new ZeitraumPoco { Zt_Id = id, Zt_Von = from, Zt_Bis = from.AddYears(1).AddDays(-1) });
            _Layer.InsertOrUpdatePersonWirtschaftsjahr(new PersonWirtschaftsjahrPoco { WJ_Id = id, PS_Id = company, Zt_Id = id, WJ_Bezeichnung = name });
        }

        [Fact]
        public void CompanyCodesLeaveOutThoseWithAFlaggedClient()
        {
            var layer = _Test.Get<BuchungskreisDataLayer>();
            var service = _Test.Get<IBuchungskreisService>();
            foreach (var (id, year) in new[] { (1, 2024), (2, 2025), (3, 2025) })
                layer.InsertOrUpdateBuchungskreis(new BuchungskreisPoco { idBukreis = id, dcBezeichnung = "BK" + id, ddGueltigVon = new DateTime(year, 1, 1), ddGueltigBis = new DateTime(year, 12, 31) });
            // Company code 1 has a flagged client row (-1) for person 1, the current company.
            // Company code 2 is flagged only for person 2.
            layer.InsertOrUpdateBuchungskreisMandant(new BuchungskreisMandantPoco { idBuKreisBez = 1, flBuKreisId = 1, flPersonId = 1, dbNichtBeruecksichtigen = -1 });
            layer.InsertOrUpdateBuchungskreisMandant(new BuchungskreisMandantPoco { idBuKreisBez = 2, flBuKreisId = 1, flPersonId = 1 });
            layer.InsertOrUpdateBuchungskreisMandant(new BuchungskreisMandantPoco { idBuKreisBez = 3, flBuKreisId = 2, flPersonId = 1 });
            layer.InsertOrUpdateBuchungskreisMandant(new BuchungskreisMandantPoco { idBuKreisBez = 4, flBuKreisId = 2, flPersonId = 2, dbNichtBeruecksichtigen = -1 });

            Assert.Equal(3, service.GetAllBuchungskreise().Count);
            // Only codes 2 and 3 have a validity range inside the requested year, so code 1 drops
            // out by date alone.
            Assert.Equal(new[] { 2, 3 }, service.GetBuchungskreiseFiltered(new DateTime(2025, 1, 1), new DateTime(2025, 12, 31)).Select(b => b.idBukreis).OrderBy(i => i));
            Assert.Equal(4, service.GetAllBuchungskreisMandant().Count);
            // Expects code 1 to be left out because of its flagged row for the current company.
            // Code 2 is kept with only its unflagged row 3, and code 3 is kept with no client rows
            // at all.
            var kept = service.GetAllBuchungskreiseMandanten().OrderBy(b => b.idBukreis).ToList();
            Assert.Equal(new[] { 2, 3 }, kept.Select(b => b.idBukreis));
            Assert.Equal(new[] { 3 }, kept[0].BuchungskreisMandanten.Select(m => m.idBuKreisBez));
            Assert.Empty(kept[1].BuchungskreisMandanten);
        }

        [Fact]
        public void FiscalYearsByCalendarYearCrossTheYearBoundary()
        {
            // Company 1 gets fiscal years that start mid-year, so each one spans two calendar
            // years. Company 2 gets one year that matches the calendar.
            FiscalYear(1, 1, new DateTime(2023, 7, 1), "2023/24");
            FiscalYear(2, 1, new DateTime(2024, 7, 1), "2024/25");
            FiscalYear(3, 1, new DateTime(2025, 7, 1), "2025/26");
            FiscalYear(4, 2, new DateTime(2025, 1, 1), "2025");

            var of2025 = _Service.GetWirtschaftsjahreByKalenderjahr(1.ToGuid(), 2025);
            // The calendar-year query must return the two overlapping years of company 1, newest
            // start first, and leave out company 2's year.
            Assert.Equal(new[] { "2025/26", "2024/25" }, of2025.Select(w => w.WJ_Bezeichnung));
            // The end date comes from the FiscalYear helper's start plus one year minus one day.
            Assert.Equal(new DateTime(2025, 6, 30), of2025[1].ZeitraumBis);
            // A null template means no filter, so fiscal years of both companies are counted.
            Assert.Equal(4, _Service.GetWirtschaftsjahre(null).Count);
            var template = new PersonWirtschaftsjahrPoco();
            // The filter condition on PS_Id narrows the same query down to company 2's single
            // year.
            template.FilterConditions.Add(new Daltetec.Framework.Shared.Core.BasicServices.FilterCondition { PropertyName = "PS_Id", Value = 2 });
            Assert.Equal("2025", _Service.GetWirtschaftsjahre(template).Single().WJ_Bezeichnung);
        }

        [Fact]
        public void PathsLieUnderTheTransactionDataPath()
        {
            Assert.Equal(Path.Combine(_Test.Host.Settings.TransactionDataPath, "Export"), _Service.GetPath(BewegungsdatenPfad.Export));
        }

        [Fact]
        public void CostCirclesOfTheCurrentCompanyAlsoThroughTheCompanyCmc()
        {
            // Of the two cost circles, only the one with Ps_Id 1 belongs to the current company.
            _Layer.InsertOrUpdateKostKKK(new KostKKKPoco { KKk_Id = 1, Ps_Id = 1, KKk_Bez = "Ours", KKk_Kurz = "O" });
            _Layer.InsertOrUpdateKostKKK(new KostKKKPoco { KKk_Id = 2, Ps_Id = 2, KKk_Bez = "Theirs", KKk_Kurz = "T" });
            Assert.Equal("Ours", _Service.GetKostenkreiseForCompany().Single().KKk_Bez);
            var cmc = _Test.Get<PelriroCompanyCmcServer>();
            Assert.Equal(1, cmc.CompanyId.ToInteger());
            // The company CMC must report company 1 and return the same single cost circle as the
            // service.
            Assert.Equal("Ours", cmc.GetKostenkreise().Single().KKk_Bez);
        }

        [Fact]
        public void BookingNotesAreReadInBatchesAndTakeTheirTypesDefault()
        {
            _Test.Sql("INSERT INTO RE_NotizArt (idNotizArt, NotizArt, NotizDefault) VALUES (1, 'Hinweis', 'Bitte prüfen')");
            _Test.Sql("INSERT INTO RE_Kategorie (ID, Bezeichnung) VALUES (1, 'Rot')");
            var ids = Enumerable.Range(1, 300).ToList();
            // The recursive CTE generates ids 1 to 300. Even ids get their own note text, and odd
            // ids get NULL, so they should fall back to the note type's default.
            _Test.Sql("WITH n AS (SELECT 1 AS i UNION ALL SELECT i + 1 FROM n WHERE i < 300) " +
                "INSERT INTO RE_NotizBuchungssatz (idNotizBuchungssatz, Bus_Id, idNotizArt, Notiz) SELECT i, i, 1, CASE WHEN i % 2 = 0 THEN 'eigene' END FROM n");

            var guids = ids.Select(i => i.ToGuid()).ToList();
            // The note rows are requested with 300 Guids in one call. The test expects every
            // Bus_Id back exactly once.
            var notes = _Service.GetAllNotizBuchungssatz(guids);
            Assert.Equal(300, guids.Count);
            Assert.Equal(ids, notes.Select(n => n.Bus_Id).OrderBy(i => i));
            // The 150 odd ids had no Notiz of their own, so each takes "Bitte prüfen" from note
            // type 1.
            Assert.Equal(150, notes.Count(n => n.Notiz == "Bitte prüfen"));
            Assert.Equal("Hinweis", _Service.GetAllNotizart().Single().NotizArt);
            Assert.Equal("Rot", _Service.GetAllKategorie().Single().Bezeichnung);
        }

        [Fact]
        public void DatabaseVersionIsTheOneStoredInTheDatabase()
        {
            // A freshly created database reports major version 1.
            Assert.Equal(1, _Service.GetDatabaseVersion().Major);
            _Test.Sql("UPDATE SYSt_Version SET Major = 7, Minor = 3");
            // A second host is opened on the same database file with this test as its logger. It
            // must report the version values written directly into SYSt_Version.
            using (var host = new ApplicationHost(new HostSettings { DatabaseFile = _Test.File }, _Test))
            {
                var version = host.Container.GetInstance<IPelriroAllgemeinService>().GetDatabaseVersion();
                Assert.Equal((7, 3), (version.Major, version.Minor));
            }
        }

        [Fact]
        public void HandWrittenQueries()
        {
            // Seeds two registers and a licensed install type linked to both, plus a securable
            // category and securable. With these rows the unlicensed query must report only
            // register 2.
            _Test.Sql("INSERT INTO Register (Reg_Id) VALUES (1), (2)");
            _Test.Sql("INSERT INTO tInstArt (idIA, dbIALizenz) VALUES (1, -1)");
            _Test.Sql("INSERT INTO tIARegister (fiIA, fiReg) VALUES (1, 1), (1, 2)");
            _Test.Sql("INSERT INTO SYSt_SecurableCategory VALUES (@p0, 'Sachgebiet')", 5.ToGuid());
            _Test.Sql("INSERT INTO SYSt_Securable VALUES (@p0, @p1, @p2)", 6.ToGuid(), 1.ToGuid(), 5.ToGuid());
            Assert.Equal(new[] { 2 }, _Layer.GetAllNichtLizensierteSachgebiete());

            _Layer.InsertOrUpdateBankkonto(new BankkontoPoco { Bk_Id = 1, Ba_Id = 1, Bk_KtoNr = "123" });
            // Bank account 1 is linked to person 1 only through period 9, so the lookup by person
            // and period must find it.
            _Test.Sql("INSERT INTO Person_Bankkonto (Zt_Id, Ps_Id, Bk_Id) VALUES (9, 1, 1)");
            Assert.Equal("123", _Layer.GetAllBankkontoByPsIdAndZtId(1, 9).Single().Bk_KtoNr);

            // Two addresses are each linked to a different municipality with address type 1. The
            // lookup for municipality 2 must return only Köln.
            _Test.Sql("INSERT INTO Adresse (Adr_Id, Adr_Ort) VALUES (1, 'Bonn'), (2, 'Köln'); INSERT INTO tGemeinde_Adresse (fiGemeinde, diAdrTyp, fiAdresse) VALUES (1, 1, 1), (2, 1, 2)");
            // This query runs on a connection the caller opens and passes in. The using block
            // closes that connection after the assertion.
            using (var connection = _Test.Get<IDatabaseConnectionsManager>().CreateConnection())
                Assert.Equal("Köln", _Layer.GetAllAdresseOfGemeinde(connection, 2).Single().Adr_Ort);

            FiscalYear(1, 1, new DateTime(2024, 1, 1), "2024");
            Assert.Equal("2024", _Layer.GetWirtschaftsjahrWithZeitraum(1, 0, new DateTime(2024, 1, 1), new DateTime(2024, 12, 31)).WJ_Bezeichnung);
        }

        [Fact]
        public void ClientBrowserIsRefreshed()
        {
            // Client data 10 belongs to person 1 and has two Mandant_Zeit rows, one for each of
            // two periods.
            _Layer.InsertOrUpdatePersonalie(new PersonaliePoco { Pl_Id = 10, Ps_Id = 1, Pl_Name = "Muster GmbH" });
            _Test.Sql("INSERT INTO Mandant_Zeit (Pl_Id, Zt_Id, diYear) VALUES (10, 1, 2024), (10, 2, 2025)");
            _Layer.RefreshMandantenbrowser(1);
            // The refresh must produce one browser row per period row, which gives 2 rows for this
            // person and name.
            Assert.Equal(2, _Test.Count("tMandantenBrowser WHERE Ps_Id = 1 AND Pl_Name = 'Muster GmbH'"));
        }
    }
}
