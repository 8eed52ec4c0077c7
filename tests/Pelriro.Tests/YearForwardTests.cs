/*
 * Runs the year-forward service against a seeded source year and checks what it writes for the
 * target year. The constructor seeds the people, client data, file, two source-year periods,
 * period links, a bank account and a fiscal year. It also records every session publication in
 * _Published. Structure adds an optional two-level file structure. Param builds the request, and
 * TargetZeitraum finds the period created for the target year. Other tests call the data layer's
 * carry-forward methods directly to check that repeated runs write nothing new. The rest check
 * validation, template replacement and the notifications sent.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.ServiceModel;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Shared.Core.BasicServices;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using Daltetec.Pelriro.Server.Modules.Allgemein.YearForward;
using Daltetec.Pelriro.Shared.Core.Allgemein;
using Xunit;

namespace Pelriro.Tests
{
    /// <summary>
    /// Year forward of company person 1 (client data 10, contact person 2 with client data 20, file 5)
    /// from 2024 into 2025, through the loaded module.
    /// </summary>
    public sealed class YearForwardTests : IDisposable
    {
        /// <summary>
        /// The topic the test expects the single year-forward publication under.
        /// </summary>
        private const string Topic = "Daltetec.Pelriro.Shared.Core.Allgemein.YearForward";
        private readonly TestHost _Test = new TestHost();
        private readonly IYearForwardService _Service;
        private readonly List<KeyValuePair<string, List<ChangeInfo>>> _Published = new List<KeyValuePair<string, List<ChangeInfo>>>();

        public YearForwardTests()
        {
            _Service = _Test.Get<IYearForwardService>();
            // The handler subscribes before any YearForward call, so every publication of the test
            // ends up in _Published.
            _Test.Host.Sessions.Published += (topic, changes) => _Published.Add(new KeyValuePair<string, List<ChangeInfo>>(topic, changes));
            var year = new DateTime(2024, 1, 1);
            _Test.Sql("INSERT INTO Person_v4 (Ps_Id) VALUES (1), (2); INSERT INTO Personalie (Pl_Id, Ps_Id) VALUES (10, 1), (20, 2); INSERT INTO Akten (Akt_Id, Ps_Id) VALUES (5, 1)");
            // Periods 100 and 101 both cover the whole source year. 100 carries the client,
            // contact, communication, address and bank links, and 101 carries the fiscal year.
            _Test.Sql("INSERT INTO Zeitraum (Zt_Id, Zt_Von, Zt_Bis) VALUES (100, @p0, @p1), (101, @p0, @p1)", year, year.AddYears(1).AddDays(-1));
            _Test.Sql("INSERT INTO Mandant_Zeit (Pl_Id, Zt_Id) VALUES (10, 100); INSERT INTO Ansprechpartner_Zeit (Pl_Id, Zt_Id) VALUES (20, 100); " +
                "INSERT INTO Kommunikation (Km_Id) VALUES (30), (31); INSERT INTO Person_Kommunikation (Km_Id, Ps_Id, Zt_Id) VALUES (30, 1, 100), (31, 2, 100); " +
                "INSERT INTO Adresse (Adr_Id) VALUES (40); INSERT INTO Person_Adresse (Zt_Id, Adr_Id, Ps_Id) VALUES (100, 40, 1); " +
                "INSERT INTO Bankkonto (Bk_Id, Ba_Id, Bk_KtoNr) VALUES (50, 1, '123'); INSERT INTO Person_Bankkonto (Zt_Id, Ps_Id, Bk_Id) VALUES (100, 1, 50); " +
                "INSERT INTO Person_Wirtschaftsjahr (WJ_Id, PS_Id, Zt_Id, dlWJTyp, WJ_Bezeichnung) VALUES (60, 1, 101, 1, '2024'); " +
                "INSERT INTO FiBuWirtschaftsjahr (Ps_Id, WJ_Id, BWJ_AktMonat) VALUES (1, 60, 12)");
        }

        public void Dispose()
        {
            _Test.Dispose();
        }



        private void Structure()
        {
            // Root node 70 has sort number 3 and child 71 has sort number 9. The test of the first
            // YearForward call expects both renumbered to 1 in the target year.
            _Test.Sql("INSERT INTO Aktenstruktur (AS_Id, Akt_Id, Zt_Id, AS_Text, AS_SortNr) VALUES (70, 5, 100, '2024', 3), (71, 5, 100, 'Belege', 9)");
            _Test.Sql("UPDATE Aktenstruktur SET AS_ParentId = 70 WHERE AS_Id = 71");
        }

        /// <summary>
        /// By default it forwards both company data and structure for a firm from the source year
        /// into the following year.
        /// </summary>
        private static YearForwardParam Param(YearForwardType type = YearForwardType.CompanyData | YearForwardType.Structure, PelriroCompanyType company = PelriroCompanyType.Firma, int source = 2024)
        {
            return new YearForwardParam { CompanyId = 5.ToGuid(), CompanyPsId = 1.ToGuid(), CompanyType = company, SourceYear = source, TargetYear = 2025, ForwardType = type };
        }

        private int TargetZeitraum()
        {
            // Single throws unless exactly one client period of person 1 exists for the target
            // year, so every caller also checks that no duplicate was created.
            return _Test.Get<Daltetec.Pelriro.Server.Modules.Allgemein.PelriroAllgemeinDataLayer>().GetAllMandantZeitByPsIdAndYear(1, 2025).Single().Zt_Id;
        }

        [Fact]
        public void CarriesTheCompanyYearIntoTheNextAndTellsTheClients()
        {
            Structure();
            _Service.YearForward(Param());

            int zt = TargetZeitraum();
            // The new period must span the whole target calendar year.
            Assert.Equal(1, _Test.Count("Zeitraum WHERE Zt_Id = @p0 AND Zt_Von = @p1 AND Zt_Bis = @p2", zt, new DateTime(2025, 1, 1), new DateTime(2025, 12, 31)));
            Assert.Equal(1, _Test.Count("Ansprechpartner_Zeit WHERE Pl_Id = 20 AND Zt_Id = @p0", zt));
            Assert.Equal(2, _Test.Count("Person_Kommunikation WHERE Zt_Id = @p0 AND Km_Id IN (30, 31)", zt));
            Assert.Equal(1, _Test.Count("Person_Adresse WHERE Zt_Id = @p0 AND Adr_Id = 40 AND Ps_Id = 1", zt));
            // The bank account must be copied as a new row with a different Bk_Id but the same
            // account number, not just linked again.
            Assert.Equal(1, _Test.Count("Person_Bankkonto p INNER JOIN Bankkonto b ON b.Bk_Id = p.Bk_Id WHERE p.Zt_Id = @p0 AND p.Ps_Id = 1 AND b.Bk_Id <> 50 AND b.Bk_KtoNr = '123'", zt));
            // The new fiscal year must keep type 1 and be stamped with user 7 from TestHost. Its
            // current month may be either 1 or 12.
            Assert.Equal(1, _Test.Count("Person_Wirtschaftsjahr w INNER JOIN Zeitraum z ON z.Zt_Id = w.Zt_Id INNER JOIN FiBuWirtschaftsjahr f ON f.WJ_Id = w.WJ_Id " +
                "WHERE w.PS_Id = 1 AND w.dlWJTyp = 1 AND z.Zt_Von = @p0 AND w.WJ_Mitarbeiter = 7 AND f.BWJ_AktMonat IN (1, 12)", new DateTime(2025, 1, 1)));
            // The root node's text is replaced by the target year, it stays at the top level, and
            // its sort number restarts at 1.
            Assert.Equal(1, _Test.Count("Aktenstruktur WHERE Akt_Id = 5 AND Zt_Id = @p0 AND AS_Text = '2025' AND AS_ParentId IS NULL AND AS_SortNr = 1", zt));
            // The child must hang under a parent that is also in the new period, so the parent
            // link is remapped and not copied verbatim.
            Assert.Equal(1, _Test.Count("Aktenstruktur c INNER JOIN Aktenstruktur p ON p.AS_Id = c.AS_ParentId WHERE c.Zt_Id = @p0 AND c.AS_Text = 'Belege' AND p.Zt_Id = @p0 AND c.AS_SortNr = 1", zt));
            // The run must publish exactly once, on the year-forward topic, with one Created
            // change.
            var published = Assert.Single(_Published);
            Assert.Equal(Topic, published.Key);
            Assert.Equal(ChangeKind.Created, Assert.Single(published.Value).ChangeKind);
        }

        [Fact]
        public void AMunicipalityLinkIsCarriedWithItsApportionment()
        {
            // Municipality link 90 has two apportionment rows, each with criterion 0.5 and
            // non-zero values.
            _Test.Sql("INSERT INTO Person_Gemeinde (PG_Id, Ps_Id, Zt_Id, flGemeinde) VALUES (90, 1, 100, 3); " +
                "INSERT INTO Zerlegung (ZL_Id, PG_Id, ZL_Kriterium, ZL_VZ_1) VALUES (91, 90, 0.5, 100), (92, 90, 0.5, 200)");

            _Service.YearForward(Param(YearForwardType.CompanyData));

            // The copies under the new period's link must have criterion and value reset to 0. The
            // next check confirms the source rows keep their values.
            Assert.Equal(2, _Test.Count("Zerlegung z INNER JOIN Person_Gemeinde p ON p.PG_Id = z.PG_Id " +
                "WHERE p.Zt_Id = @p0 AND p.Ps_Id = 1 AND p.flGemeinde = 3 AND z.ZL_Kriterium = 0 AND z.ZL_VZ_1 = 0", TargetZeitraum()));
            Assert.Equal(2, _Test.Count("Zerlegung WHERE PG_Id = 90 AND ZL_VZ_1 > 0"));
        }

        [Fact]
        public void AccountAssignmentsAndReferencesAreCarriedOnce()
        {
            var year = new DateTime(2025, 1, 1);
            _Test.Sql("INSERT INTO Zeitraum (Zt_Id, Zt_Von, Zt_Bis) VALUES (102, @p0, @p1)", year, year.AddYears(1).AddDays(-1));
            // The assignment covers the year before the target year, and the carry-forward flag
            // KzVortrag is set to 1.
            _Test.Sql("INSERT INTO tKontenzuordnung (Parent, ParentZeitraumVon, ParentZeitraumBis, Subsidiary, SubsidiaryZeitraumVon, SubsidiaryZeitraumBis, KzVortrag) " +
                "VALUES (1, @p0, @p1, 2, @p0, @p1, 1)", year.AddYears(-1), year.AddDays(-1));
            var layer = _Test.Get<YearForwardDataLayer>();

            using (var connection = _Test.Get<IDatabaseConnectionsManager>().CreateConnection())
            {
                // Both carry-forward methods are called twice with the same arguments. The counts
                // below must show one copy each, so a repeated call writes no second row.
                layer.VortragKontenzuordnung(connection, 1, 100, 102, 7);
                layer.VortragKontenzuordnung(connection, 1, 100, 102, 7);
                _Test.Sql("INSERT INTO RE_KER_Verweise (WJ_Id, KtoNrFiBu, KtoNrKer) VALUES (60, 4400, 8400)");
                // The references are carried from fiscal year 60 to 61.
                layer.VortragKERVerweise(connection, 1, 60, 61, 7);
                layer.VortragKERVerweise(connection, 1, 60, 61, 7);
            }

            Assert.Equal(1, _Test.Count("tKontenzuordnung WHERE ParentZeitraumVon = @p0 AND SubsidiaryZeitraumVon = @p0 AND Subsidiary = 2", year));
            Assert.Equal(1, _Test.Count("RE_KER_Verweise WHERE WJ_Id = 61 AND KtoNrFiBu = 4400 AND KtoNrKer = 8400"));
        }

        [Fact]
        public void AnExistingTargetYearIsLeftAsItIs()
        {
            _Service.YearForward(Param(YearForwardType.CompanyData));
            // Sums the rows of the tables the company-data forward writes, so the second run can
            // be checked for any new row.
            var rows = _Test.Count("Mandant_Zeit") + _Test.Count("Person_Kommunikation") + _Test.Count("Person_Bankkonto") + _Test.Count("Person_Wirtschaftsjahr") + _Test.Count("Zeitraum");

            _Service.YearForward(Param(YearForwardType.CompanyData));

            Assert.Equal(rows, _Test.Count("Mandant_Zeit") + _Test.Count("Person_Kommunikation") + _Test.Count("Person_Bankkonto") + _Test.Count("Person_Wirtschaftsjahr") + _Test.Count("Zeitraum"));
            // The skipped run must leave a log message saying the target year already exists.
            Assert.Contains(_Test.Log, l => l.Contains("Zieljahr 2025 existiert bereits"));
        }

        [Fact]
        public void InvalidParametersFaultBeforeAnythingIsWritten()
        {
            Structure();
            var zeitraeume = _Test.Count("Zeitraum");
            // Each of these requests must fault: a company type other than the supported ones,
            // source year 0, and no forward type at all.
            Assert.Throws<FaultException<MultipleErrorInfo>>(() => _Service.YearForward(Param(company: PelriroCompanyType.Sonstig)));
            Assert.Throws<FaultException<MultipleErrorInfo>>(() => _Service.YearForward(Param(source: 0)));
            Assert.Throws<FaultException<MultipleErrorInfo>>(() => _Service.YearForward(Param(YearForwardType.None)));
            // No period was added and nothing was published, which shows the validation ran before
            // any write.
            Assert.Equal(zeitraeume, _Test.Count("Zeitraum"));
            Assert.Empty(_Published);
        }

        [Fact]
        public void ATemplateIsReplacedByItsValiditySuccessor()
        {
            Structure();
            // The validity row says template key 7 of application 121 ends with the source year
            // and is replaced by DokV 81 from the target year on. Structure row 72 uses the old
            // template 80.
            _Test.Sql("INSERT INTO Dokumentvorlagen (DokV_Id, Reg_Id, App_Id, DokV_Titel, DokV_Key) VALUES (80, 3, 121, 'Alt', 7), (81, 4, 121, 'Neu', 8); " +
                "INSERT INTO tDokVGueltigkeit (idDokVGueltigkeit, flIDApp, dlDokVKey, dlYearValidFrom, dlYearValidUntil, diPeriod, dlYearReplaced, flIDDokVReplace) VALUES (1, 121, 7, 2020, 2024, 1, 2025, 81); " +
                "INSERT INTO Aktenstruktur (AS_Id, Akt_Id, Zt_Id, AS_Text, AS_ParentId, DokV_Id, App_Id, Reg_Id) VALUES (72, 5, 100, 'Alt', 70, 80, 121, 3)");

            _Service.YearForward(Param());

            // The copied node must point to template 81 and take its title and register. No node
            // in the target period may still use template 80.
            Assert.Equal(1, _Test.Count("Aktenstruktur WHERE Zt_Id = @p0 AND DokV_Id = 81 AND AS_Text = 'Neu' AND Reg_Id = 4 AND App_Id = 121", TargetZeitraum()));
            Assert.Equal(0, _Test.Count("Aktenstruktur WHERE Zt_Id = @p0 AND DokV_Id = 80", TargetZeitraum()));
        }

        [Fact]
        public void AFailingStructurePartSendsNoNotification()
        {
            // Structure() is not called, so the source year has no file structure to forward.
            _Service.YearForward(Param());

            Assert.Equal(0, _Test.Count("Aktenstruktur WHERE Zt_Id = @p0", TargetZeitraum()));
            // The structure part fails and logs its error key.
            Assert.Contains(_Test.Log, l => l.Contains("SourceStruktureDoesNotExists"));
            // The company-data part still publishes exactly one Created change.
            Assert.Equal(ChangeKind.Created, Assert.Single(Assert.Single(_Published).Value).ChangeKind);
        }
    }
}
