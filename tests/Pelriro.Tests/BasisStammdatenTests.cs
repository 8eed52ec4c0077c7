/*
 * Exercises the master-data service end to end against a TestHost database. Each test seeds lookup
 * rows with raw SQL, then writes nested POCO graphs (address, communication, contact, bank
 * account) through IBasisStammdatenService and reads them back. It then counts rows per table to
 * prove that deletes reach every dependent row. The builder helpers point at the constructor's
 * seed rows by id, so they only work after it has run. Streamed reads are deserialized and
 * compared, as JSON, with the matching list call, and the last test drives the host's cache
 * commands and watches what the sessions publish.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Threading;
using Daltetec.Framework.Shared.Core.BasicServices;
using Daltetec.Framework.Shared.Core.BusinessEntities;
using Daltetec.Pelriro.Server.Modules.Allgemein.Finanzamt;
using Daltetec.Pelriro.Shared.Core.Allgemein;
using Daltetec.Pelriro.Shared.Core.Allgemein.BasisStammdaten;
using Xunit;
using static Pelriro.Tests.TestHost;

namespace Pelriro.Tests
{
    /// <summary>The master data jobs through the loaded module and the server Cmcs; the session's user is 7.</summary>
    public sealed class BasisStammdatenTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own host and seed
        /// rows, and Dispose tears them down afterwards.
        /// </summary>
        private readonly TestHost _Test = new TestHost();
        private readonly IBasisStammdatenService _Service;

        public BasisStammdatenTests()
        {
            _Service = _Test.Get<IBasisStammdatenService>();
            // Country 1 and communication kind 1 are the ids that Adresse and Telefon put into
            // every address and phone number, so inserts carrying them need these rows.
            _Test.Sql("INSERT INTO Land (La_Id, La_Kurz, La_Name) VALUES (1, 'D', 'Deutschland'), (2, 'A', 'Österreich')");
            _Test.Sql("INSERT INTO Kommunikationsmittel (Kom_Mitt_Id, Kom_Mitt_Bezeichnung) VALUES (1, 'Telefon'), (2, 'Fax')");
        }

        public void Dispose()
        {
            _Test.Dispose();
        }




        /// <summary>
        /// Disposes the stream after deserializing it, so the AsStream calls can be compared with
        /// their list forms.
        /// </summary>
        private static T ReadBack<T>(Stream stream)
        {
            using (stream) return JsonSerializer.Deserialize<T>(stream);
        }

        /// <summary>
        /// Graphs are compared by their serialized text, so two results count as equal when every
        /// serialized property matches, whatever the instances.
        /// </summary>
        private static string Json(object value)
        {
            return JsonSerializer.Serialize(value);
        }

        private static AdressePoco Adresse(string ort)
        {
            // La_Id 1 points at the country seeded in the constructor.
            return new AdressePoco { La_Id = 1, Adr_Ort = ort, Adr_PLZ = "10115", Adr_StrNr = "Weg 1" };
        }

        private static KommunikationPoco Telefon(string nummer)
        {
            // Kom_Mitt_Id 1 is the phone kind seeded in the constructor.
            return new KommunikationPoco { Kom_Mitt_Id = 1, Km_Nummer = nummer };
        }

        private static AnsprechpartnerPoco Kontakt(string name)
        {
            // The contact carries one phone numbered "0170-" plus its name, so a contact built
            // with "X" can later be checked by "0170-X"; the link has Zt_Id 1.
            return new AnsprechpartnerPoco
            {
                Person = new PersonPoco(),
                Personalie = new PersonaliePoco { Pl_Name = name },
                PersonKommunikations = new List<PersonKommunikationPoco> { new PersonKommunikationPoco { Zt_Id = 1, Kommunikation = Telefon("0170-" + name) } },
            };
        }

        private BankPoco Bank(string name)
        {
            // Writes through the service, hence not static; the returned bank carries the IdBank
            // the tests read and delete by, with one address in Berlin, one phone "030-1" and one
            // contact.
            return _Service.InsertOrUpdateBank(new BankPoco
            {
                dcBLZ = "10020030", dcBezeichnung = name,
                HausAddresse = new BankAdressePoco { Adresse = Adresse("Berlin") },
                BankKommunikations = new List<BankKommunikationPoco> { new BankKommunikationPoco { Kommunikation = Telefon("030-1") } },
                BankAnsprechpartners = new List<BankAnsprechpartnerPoco> { new BankAnsprechpartnerPoco { Ansprechpartner = Kontakt("Meier") } },
            });
        }

        [Fact]
        public void LookupsReturnTheRowsMatchingTheTemplate()
        {
            _Test.Sql("INSERT INTO Bundesland (Bul_Id, Bul_Name) VALUES (1, 'Bayern'), (2, 'Berlin')");
            _Test.Sql("INSERT INTO tPostleitzahlen (idPLZ, dcPLZ, dcOrt) VALUES (1, '80331', 'München'), (2, '10115', 'Berlin')");
            _Test.Sql("INSERT INTO tAnredeschluessel (idAnredeSchluessel, dcBriefanrede) VALUES (1, 'Sehr geehrte Damen und Herren'), (2, 'Hallo')");
            _Test.Sql("INSERT INTO tRechtsform (idRechtsform, dcName) VALUES (1, 'GmbH'), (2, 'AG')");
            _Test.Sql("INSERT INTO Religion (Rel_Id, Rel_Bezeichnung, dcKey) VALUES (1, 'römisch-katholisch', 'rk'), (2, 'evangelisch', 'ev')");

            // Where builds a template whose single filter is property equal to value; "Berlin" is
            // row 2, so the one match has Bul_Id 2.
            Assert.Equal(2, _Service.GetBundeslaender(Where<BundeslandPoco>("Bul_Name", "Berlin")).Single().Bul_Id);
            // A null template applies no filter and returns both seeded rows.
            Assert.Equal(2, _Service.GetBundeslaender(null).Count);
            Assert.Equal(2, _Service.GetKommunikationsmittel(Where<KommunikationsmittelPoco>("Kom_Mitt_Bezeichnung", "Fax")).Single().Kom_Mitt_Id);
            Assert.Equal(1, _Service.GetLaender(Where<LandPoco>("La_Kurz", "D")).Single().La_Id);
            Assert.Equal("München", _Service.GetOrte(Where<OrtPoco>("dcPLZ", "80331")).Single().dcOrt);
            Assert.Equal(2, _Service.GetAnredeschluessel(Where<AnredeschluesselPoco>("dcBriefanrede", "Hallo")).Single().idAnredeSchluessel);
            // Key columns filter as well as text columns: id 2 gives the second legal form.
            Assert.Equal("AG", _Service.GetRechtsformen(Where<RechtsformPoco>("idRechtsform", 2)).Single().dcName);
            Assert.Equal("ev", _Service.GetReligionen(Where<ReligionPoco>("Rel_Id", 2)).Single().dcKey);
        }

        [Fact]
        public void PersonCommunicationsContactsAccountsAndAddressesAreWrittenAndDeleted()
        {
            // Person 50 owns the phone, account and address written below; bank 9 is the one the
            // account names by Ba_Id.
            _Test.Sql("INSERT INTO Person_v4 (Ps_Id, Ps_KurzName) VALUES (50, 'Kunde')");
            _Test.Sql("INSERT INTO tBank (IdBank, dcBLZ, dcBezeichnung) VALUES (9, '10020030', 'Hausbank')");

            var kommunikation = _Service.InsertOrUpdatePersonKommunikation(new List<PersonKommunikationPoco> { new PersonKommunikationPoco { Ps_Id = 50, Zt_Id = 1, Kommunikation = Telefon("089-1") } }).Single();
            kommunikation.Kommunikation.Km_Nummer = "089-2";
            // Writing the returned link again, ids included, changes the number in place; the
            // count check below would be 3 if it had inserted a second row.
            Assert.Equal("089-2", _Service.InsertOrUpdatePersonKommunikation(new List<PersonKommunikationPoco> { kommunikation }).Single().Kommunikation.Km_Nummer);
            var schulz = Kontakt("Schulz");
            // The salutation gives the contact an Anrede row, which the delete below has to remove
            // as well.
            schulz.Anrede = new AnredePoco { AN_Briefanrede = "Sehr geehrter Herr Schulz" };
            var kontakt = _Service.InsertOrUpdateAnsprechpartner(new List<AnsprechpartnerPoco> { schulz }).Single();
            var konto = _Service.InsertOrUpdatePersonBankkonto(new List<PersonBankkontoPoco> { new PersonBankkontoPoco { Ps_Id = 50, Zt_Id = 1, Bankkonto = new BankkontoPoco { Ba_Id = 9, dcIBAN = "DE02100200300000000001" } } }).Single();
            var adresse = _Service.InsertOrUpdatePersonAdresse(new List<PersonAdressePoco> { new PersonAdressePoco { Ps_Id = 50, Zt_Id = 1, Adr_Typ = 1, Adresse = Adresse("München") } }).Single();
            Assert.Equal("DE02100200300000000001", konto.Bankkonto.dcIBAN);
            Assert.Equal("München", adresse.Adresse.Adr_Ort);
            // Two rows: person 50's phone, still one row after the update, and the phone of the
            // contact's own person.
            Assert.Equal(2, _Test.Count("Person_Kommunikation"));

            _Service.DeletePersonKommunikation(new List<PersonKommunikationPoco> { kommunikation });
            _Service.DeleteAnsprechpartner(new List<AnsprechpartnerPoco> { kontakt });
            _Service.DeletePersonBankkonto(new List<PersonBankkontoPoco> { konto });
            _Service.DeletePersonAdresse(new List<PersonAdressePoco> { adresse });
            // Each delete reaches the rows under its link: the contact's communication, personal
            // data and salutation, and the account and address rows.
            foreach (var table in new[] { "Person_Kommunikation", "Kommunikation", "Personalie", "Anrede", "Person_Bankkonto", "Bankkonto", "Person_Adresse", "Adresse" })
                Assert.Equal(0, _Test.Count(table));
            // Only the seeded person 50 is left in Person_v4.
            Assert.Equal(1, _Test.Count("Person_v4"));
        }

        [Fact]
        public void AWriteThatFailsHalfWayLeavesNothing()
        {
            // Without the link table the write cannot complete, so it throws.
            _Test.Sql("DROP TABLE Person_Kommunikation");

            Assert.ThrowsAny<Exception>(() => _Service.InsertOrUpdatePersonKommunikation(new List<PersonKommunikationPoco> { new PersonKommunikationPoco { Ps_Id = 50, Zt_Id = 1, Kommunikation = Telefon("089-1") } }));
            // No Kommunikation row outlives the failed write, so the rows of one write are kept or
            // dropped together.
            Assert.Equal(0, _Test.Count("Kommunikation"));
        }

        [Fact]
        public void BanksAreWrittenReadStreamedAndDeleted()
        {
            // Federal bank entries live in tBankBasis, a table apart from the banks that Bank
            // writes.
            _Test.Sql("INSERT INTO tBankBasis (IdBank, dcBLZ, dcBezeichnung) VALUES (1, '10020030', 'Bundesbank Berlin')");
            var bank = Bank("Testbank");

            var stored = _Service.GetBank(bank.IdBank, false);
            Assert.Equal("Berlin", stored.HausAddresse.Adresse.Adr_Ort);
            Assert.Equal("030-1", stored.BankKommunikations.Single().Kommunikation.Km_Nummer);
            Assert.Equal("Meier", stored.BankAnsprechpartners.Single().Ansprechpartner.Personalie.Pl_Name);
            // The bank was written without dlAusland, yet it reads back as Inland, so the service
            // supplies that value.
            Assert.Equal((int)AuslandType.Inland, stored.dlAusland);
            // The stream holds exactly what the list call with the same flag returns.
            Assert.Equal(Json(_Service.GetAllBank(true)), Json(ReadBack<List<BankPoco>>(_Service.GetAllBankAsStream(true))));
            // For GetAllBank the flag decides whether dependents are loaded: with false the
            // address stays null, whereas GetBank with false still loads it.
            Assert.Null(_Service.GetAllBank(false).Single().HausAddresse);
            Assert.Equal("Bundesbank Berlin", _Service.GetAllBundesbank().Single().dcBezeichnung);

            // Dependents can be deleted one at a time; the bank read afterwards has no contacts
            // left.
            _Service.DeleteBankKommunikation(stored.BankKommunikations.Single());
            _Service.DeleteBankAnsprechpartner(stored.BankAnsprechpartners.Single());
            Assert.Empty(_Service.GetBank(bank.IdBank, false).BankAnsprechpartners);
            // The bank is read again before its delete, so the graph passed in only holds the rows
            // still present.
            _Service.DeleteBank(_Service.GetBank(bank.IdBank, false));
            Assert.Empty(_Service.GetAllBank(false));
            // The delete reaches the address, communication and contact rows, down to the
            // contact's Personalie and Person_v4 rows.
            foreach (var table in new[] { "tBank_Adresse", "Adresse", "tBank_Kommunikation", "Kommunikation", "tBankAnsprechpartner", "Personalie", "Person_v4" })
                Assert.Equal(0, _Test.Count(table));
        }

        [Fact]
        public void TaxOfficesAreWrittenReadStreamedAndDeleted()
        {
            _Test.Sql("INSERT INTO Bundesland (Bul_Id, Bul_Name) VALUES (2, 'Bayern')");
            // District 3 lies in state 2; the office names only its district, so the stored
            // office's Bundesland text comes through the district.
            _Test.Sql("INSERT INTO tFinanzamt_Bezirk (IdFinanzbezirk, flBundesland, dcBezeichnung) VALUES (3, 2, 'Oberbayern')");
            var bank = Bank("Hausbank");
            // Single works because the seeded district is the only one.
            var bezirk = _Service.GetAllFinanzamtBezirk().Single();

            // The office's account names its bank by the object written above rather than by
            // Ba_Id.
            var amt = _Service.InsertOrUpdateFinanzamt(new FinanzamtPoco
            {
                dcBezeichnung = "Finanzamt München", Finanzbezirk = bezirk,
                PostAddresse = new FinanzamtAdressePoco { Adresse = Adresse("München") },
                FinanzamtKommunikations = new List<FinanzamtKommunikationPoco> { new FinanzamtKommunikationPoco { Kommunikation = Telefon("089-9") } },
                FinanzamtAnsprechpartners = new List<FinanzamtAnsprechpartnerPoco> { new FinanzamtAnsprechpartnerPoco { Ansprechpartner = Kontakt("Huber") } },
                FinanzamtBankkontos = new List<FinanzamtBankkontoPoco> { new FinanzamtBankkontoPoco { Bankkonto = new BankkontoPoco { Bank = bank, dcIBAN = "DE1" } } },
            });

            var stored = _Service.GetFinanzamt(amt.IdFinanzamt, false);
            Assert.Equal("Bayern", stored.Bundesland);
            Assert.Equal("München", stored.PostAddresse.Adresse.Adr_Ort);
            Assert.Equal("089-9", stored.FinanzamtKommunikations.Single().Kommunikation.Km_Nummer);
            Assert.Equal("Huber", stored.FinanzamtAnsprechpartners.Single().Ansprechpartner.Personalie.Pl_Name);
            Assert.Equal("Hausbank", stored.FinanzamtBankkontos.Single().Bankkonto.Bank.dcBezeichnung);
            // GetAllFinanzamt takes no flag; its result matches the stream requested with true.
            Assert.Equal(Json(_Service.GetAllFinanzamt()), Json(ReadBack<List<FinanzamtPoco>>(_Service.GetAllFinanzamtAsStream(true))));
            // An id with no office gives null rather than an exception.
            Assert.Null(_Service.GetFinanzamt(amt.IdFinanzamt + 1, false));

            // Saved after the stream closed, with a contact that has no communication: read, cloned
            // and deleted as the list gives it.
            var kontakt = Kontakt("Bauer");
            kontakt.PersonKommunikations.Clear();
            var passau = _Service.InsertOrUpdateFinanzamt(new FinanzamtPoco
            {
                dcBezeichnung = "Finanzamt Passau", Finanzbezirk = bezirk,
                PostAddresse = new FinanzamtAdressePoco { Adresse = Adresse("Passau") },
                FinanzamtAnsprechpartners = new List<FinanzamtAnsprechpartnerPoco> { new FinanzamtAnsprechpartnerPoco { Ansprechpartner = kontakt } },
            });
            // With true the office comes back as a clone, which still carries the address text.
            Assert.Equal("Passau", _Service.GetFinanzamt(passau.IdFinanzamt, true).PostAddresse.Adresse.Adr_Ort);
            _Service.GetAllFinanzamt().ForEach(_Service.DeleteFinanzamt);
            Assert.Empty(_Service.GetAllFinanzamt());
            foreach (var table in new[] { "tFinanzamt_Adresse", "tFinanzamt_Kommunikation", "tFinanzamtAnsprechpartner", "tFinanzamt_Bankkonto" })
                Assert.Equal(0, _Test.Count(table));
            // The offices' accounts are deleted with them, while the bank the accounts named
            // stays.
            Assert.Equal(0, _Test.Count("Bankkonto"));
            // Three addresses were written, the bank's and one per office; only the bank's is
            // left.
            Assert.Equal(1, _Test.Count("Adresse"));
        }

        [Fact]
        public void MunicipalitiesAreWrittenReadAndStreamed()
        {
            // The municipality names no state; the only seeded one, id 8, is what its Bundesland
            // list holds after the read.
            _Test.Sql("INSERT INTO Bundesland (Bul_Id, Bul_Name) VALUES (8, 'Nordrhein-Westfalen')");
            var gemeinde = _Service.InsertOrUpdateGemeinde(new GemeindePoco
            {
                dlNummer = 5315000, dcBezeichnung = "Köln",
                HausAddresse = new GemeindeAdressePoco { Adresse = Adresse("Köln") },
                GemeindeHebesatz = new List<GemeindeHebesatzPoco> { new GemeindeHebesatzPoco { ddJahr = new DateTime(2025, 1, 1), ddSatz = 475 } },
            });

            var stored = _Service.GetGemeinde(gemeinde.IdGemeinde, false);
            Assert.Equal("Nordrhein-Westfalen", stored.Bundesland.Single().Bul_Name);
            Assert.Equal("Köln", stored.HausAddresse.Adresse.Adr_Ort);
            Assert.Equal(475, stored.GemeindeHebesatz.Single().ddSatz);
            Assert.Equal(Json(_Service.GetAllGemeinde(true)), Json(ReadBack<List<GemeindePoco>>(_Service.GetAllGemeindeAsStream(true))));
        }

        [Fact]
        public void ExtendedUsersAreReadAndWritten()
        {
            // These rows make person 7 an employee, with personal data 70, time link 700 and a
            // principal, which GetAllExtendedUsers needs in order to list one user.
            _Test.Sql("INSERT INTO Person_v4 (Ps_Id, Mit_Id, Ps_KurzName) VALUES (7, 7, 'anna')");
            _Test.Sql("INSERT INTO Personalie (Pl_Id, Ps_Id, Pl_Name) VALUES (70, 7, 'Anna')");
            _Test.Sql("INSERT INTO Mitarbeiter_Zeit (Pl_Id, Zt_Id) VALUES (70, 700)");
            _Test.Sql("INSERT INTO SYSt_Principal (SYSt_Principal_Id, Ps_Id, Name) VALUES ('6F9619FF-8B86-D011-B42D-00C04FC964FF', 7, 'anna')");

            var user = _Service.GetAllExtendedUsers().Single();
            Assert.Equal("anna", user.User.Person.Ps_KurzName);
            user.HausAddresse = new PersonAdressePoco { Adresse = Adresse("Bonn") };
            user.PersonKommunikations.Add(new PersonKommunikationPoco { Kommunikation = Telefon("0228-1") });
            var written = _Service.InsertOrUpdateBenutzer(user);

            // The test set no Zt_Id on the new address; the written one carries 700, the value
            // Mitarbeiter_Zeit holds for personal data 70.
            Assert.Equal(700, written.HausAddresse.Zt_Id);
            var stored = _Service.GetExtendedUser(7, false);
            Assert.Equal("Bonn", stored.HausAddresse.Adresse.Adr_Ort);
            Assert.Equal("0228-1", stored.PersonKommunikations.Single().Kommunikation.Km_Nummer);
            Assert.Equal(Json(_Service.GetAllExtendedUsers()), Json(ReadBack<List<ExtendedUserPoco>>(_Service.GetAllExtendedUsersAsStream())));
        }

        [Fact]
        public void ServerCmcsReachTheService()
        {
            // The server Cmc resolves from the same container and writes to the same database, so
            // its bank is visible through the service.
            var cmc = _Test.Get<IBasisStammdatenCmc>();
            var bank = cmc.InsertOrUpdateBank(new BankPoco { dcBLZ = "1", dcBezeichnung = "Cmc-Bank" });
            Assert.Equal("Cmc-Bank", _Service.GetBank(bank.IdBank, false).dcBezeichnung);
            Assert.Equal("Deutschland", cmc.GetLaender(null).First().La_Name);
            // ServerFinanzamtCmc resolves as a concrete type; with no tax office stored, its list
            // is empty.
            Assert.Empty(_Test.Get<ServerFinanzamtCmc>().GetAllFinanzamt());
        }

        [Fact]
        public void ABankWithAccountsIsReported()
        {
            var bank = Bank("Kontobank");
            // ContainBankkontos answers from the database rather than from the poco's lists: the
            // same bank object gives true once an account row with its id is inserted by SQL.
            Assert.False(_Service.ContainBankkontos(bank));
            _Test.Sql("INSERT INTO Bankkonto (Bk_Id, Ba_Id, dcIBAN) VALUES (99, " + bank.IdBank + ", 'DE9')");
            Assert.True(_Service.ContainBankkontos(bank));
        }

        [Fact]
        public void ACloneOfABankHasNoIdsTheStoredOneKeepsThem()
        {
            var bank = Bank("Original");
            // With true the bank comes back as a clone whose ids are zero throughout the graph, so
            // writing it inserts new rows.
            var cloned = _Service.GetBank(bank.IdBank, true);
            Assert.Equal(0, cloned.IdBank);
            Assert.Equal(0, cloned.HausAddresse.Adresse.Adr_Id);
            Assert.Equal(0, cloned.BankAnsprechpartners.Single().Ansprechpartner.Person.Ps_Id);
            Assert.NotEqual(0, _Service.GetBank(bank.IdBank, false).HausAddresse.Adresse.Adr_Id);
            // Writing the clone gives a new bank id, which leaves two banks.
            Assert.NotEqual(bank.IdBank, _Service.InsertOrUpdateBank(cloned).IdBank);
            Assert.Equal(2, _Service.GetAllBank(false).Count);
        }

        [Fact]
        public void DeletingAMunicipalityDeletesItsDependants()
        {
            var bank = Bank("Gemeindebank");
            // Counted after Bank, so the bank's phone and its contact's phone belong to the
            // baseline that the end compares with.
            var kommunikationen = _Test.Count("Kommunikation");
            var gemeinde = _Service.InsertOrUpdateGemeinde(new GemeindePoco
            {
                dlNummer = 11000000, dcBezeichnung = "Berlin",
                PostAddresse = new GemeindeAdressePoco { Adresse = Adresse("Berlin") },
                GemeindeKommunikation = new List<GemeindeKommunikationPoco> { new GemeindeKommunikationPoco { Kommunikation = Telefon("030-9") } },
                GemeindeAnsprechpartner = new List<GemeindeAnsprechpartnerPoco> { new GemeindeAnsprechpartnerPoco { Ansprechpartner = Kontakt("Krause") } },
                GemeindeBankkonto = new List<GemeindeBankkontoPoco> { new GemeindeBankkontoPoco { Bankkonto = new BankkontoPoco { Bank = bank, dcIBAN = "DE7" } } },
                GemeindeHebesatz = new List<GemeindeHebesatzPoco> { new GemeindeHebesatzPoco { ddJahr = new DateTime(2025, 1, 1), ddSatz = 410 } },
            });

            Assert.Equal("0170-Krause", _Service.GetGemeinde(gemeinde.IdGemeinde, false).GemeindeAnsprechpartner.Single().Ansprechpartner.PersonKommunikations.Single().Kommunikation.Km_Nummer);
            _Service.DeleteGemeinde(_Service.GetGemeinde(gemeinde.IdGemeinde, false));

            Assert.Empty(_Service.GetAllGemeinde(false));
            foreach (var table in new[] { "tGemeinde_Adresse", "tGemeinde_Kommunikation", "tGemeindeAnsprechpartner", "tGemeinde_Bankkonto", "tGemeinde_Hebesatz" })
                Assert.Equal(0, _Test.Count(table));
            Assert.Equal(0, _Test.Count("Bankkonto"));
            // Two addresses existed, the bank's and the municipality's; only the bank's is left.
            Assert.Equal(1, _Test.Count("Adresse"));
            // The municipality's phone and its contact's phone are gone, which brings
            // Kommunikation back to the baseline.
            Assert.Equal(kommunikationen, _Test.Count("Kommunikation"));
        }

        [Fact]
        public void WhileTheCacheIsOnBankAndPlaceChangesButNotInsertsArePublished()
        {
            var published = new List<string>();
            // The handler runs on whichever thread publishes, so the list is locked; Single makes
            // the handler fail if one publication carries more than one change.
            _Test.Host.Sessions.Published += (topic, changes) => { lock (published) published.Add(topic + " " + changes.Single().ChangeKind); };
            // The bank and place to change exist before the watchers start, so their change is an update whenever the first poll runs.
            var bank = Bank("Watchbank");
            _Test.Sql("INSERT INTO tPostleitzahlen (idPLZ, dcPLZ, dcOrt) VALUES (1, '80331', 'München')");
            // The host command switches the cache on and answers "ok".
            Assert.Equal("ok", _Test.Host.Call("cache on"));
            Bank("Newbank");
            _Test.Sql("INSERT INTO tPostleitzahlen (idPLZ, dcPLZ, dcOrt) VALUES (2, '20095', 'Hamburg')");
            // Inserts made after switching on are not published; the 600 ms give a poll time to
            // run before the check.
            Thread.Sleep(600);
            lock (published) Assert.Empty(published);

            bank.dcBezeichnung = "Watchbank 2";
            _Service.InsertOrUpdateBank(bank);
            _Test.Sql("UPDATE tPostleitzahlen SET dcOrt = 'Muenchen' WHERE idPLZ = 1");
            // One update per changed type is expected, each named by the type's full name.
            var expected = new[] { typeof(BankPoco).FullName + " Update", typeof(OrtPoco).FullName + " Update" };
            // Polls every 100 ms for at most 50 rounds, about 5 s, until both updates arrive;
            // arrival order is not fixed, so both sides are sorted.
            for (var i = 0; i < 50 && published.Count < 2; i++) Thread.Sleep(100);
            lock (published) Assert.Equal(expected.OrderBy(t => t), published.OrderBy(t => t));

            // With the cache off the later update publishes nothing, so the count stays at 2.
            _Test.Host.Call("cache off");
            _Test.Sql("UPDATE tPostleitzahlen SET dcOrt = 'München' WHERE idPLZ = 1");
            Thread.Sleep(600);
            lock (published) Assert.Equal(2, published.Count);
        }
    }
}
