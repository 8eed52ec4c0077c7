/*
 * Loads, clones, deletes and saves banks together with their house and postal addresses,
 * communication entries and contact persons through PelriroAllgemeinDataLayer. For bulk reads,
 * FillCache loads the related rows of every bank into four dictionaries, InitializePoco attaches
 * them per bank through GetCacheValue with a per-bank database loader as fallback, and ClearCache
 * releases them afterwards. The streaming read fills the dictionaries up front and clears them
 * only when the returned stream raises its closed event. Saving gives rows whose id is 0 a new
 * lookup id, then writes parent rows before the child rows that reference them, all on the
 * caller's connection.
 */
using System;
using Daltetec.Framework.Server.Core.DataLayerInterfaces.DataAccess.Entities.Allgemein;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess.DataAccess;
using Daltetec.Pelriro.Server.Core.DataLayerInterfaces.DataAccess.Entities.Allgemein;
using System.Collections.Generic;
using Daltetec.Pelriro.Shared.Core.Allgemein;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using System.Linq;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using System.Diagnostics;
using System.IO;
using Microsoft.Practices.ServiceLocation;

namespace Daltetec.Pelriro.Server.Modules.Allgemein.BasisStammdaten
{
    internal class BasisStammdatenHelperBank : BasisStammdatenHelperBase
    {
        #region Private-Member

        /// <summary>
        /// Bank addresses keyed by bank id, a dash and the address type, e.g. "12-0" for the house
        /// address and "12-1" for the postal address of bank 12.
        /// </summary>
        private Dictionary<string, BankAdressePoco> _BankAdressen;
        /// <summary>
        /// Communication rows grouped by the bank id in flBank.
        /// </summary>
        private Dictionary<int, List<BankKommunikationPoco>> _BankKommunikations;
        /// <summary>
        /// Contact-person link rows grouped by the bank id in flBank.
        /// </summary>
        private Dictionary<int, List<BankAnsprechpartnerPoco>> _BankAnsprechpartners;
        /// <summary>
        /// Contact-person communication rows grouped by person id Ps_Id, so a lookup needs the
        /// contact's person, not the bank.
        /// </summary>
        private Dictionary<int, List<PersonKommunikationPoco>> _PersonKommunikations;

        #endregion
        public BasisStammdatenHelperBank(IServiceLocator serviceLocator)
            : base(serviceLocator)
        {
        }

        #region Private-Methods

        /// <summary>
        /// Runs four queries with a null filter and indexes the results. ToDictionary throws on a
        /// duplicate key, so each bank may have only one address per type, while the grouped
        /// dictionaries take any number of rows per key. Banks without related rows get no entry.
        /// </summary>
        private void FillCache(IDatabaseConnection conn)
        {
            //Bank
            _BankAdressen = PelriroAllgemeinDataLayer.GetAllAdresseOfBank(conn, null).ToDictionary(p => p.fiBank + "-" + p.diAdrTyp);
            _BankKommunikations = PelriroAllgemeinDataLayer.GetAllKommunikationOfBank(conn, null).ToList().GroupBy(p => p.flBank).ToDictionary(p => p.Key, p => p.ToList());
            _BankAnsprechpartners = PelriroAllgemeinDataLayer.GetAllAnsprechpartnerOfBank(conn, null).ToList().GroupBy(p => p.flBank).ToDictionary(p => p.Key, p => p.ToList());
            _PersonKommunikations = PelriroAllgemeinDataLayer.GetAllAnsprechpartnerKommunikationOfBank(conn, null).ToList().GroupBy(p => p.Ps_Id).ToDictionary(p => p.Key, p => p.ToList());
        }

        /// <summary>
        /// Each path that calls FillCache calls this afterwards, directly or when the stream
        /// closes.
        /// </summary>
        private void ClearCache()
        {
            _BankAdressen = null;
            _BankKommunikations = null;
            _BankAnsprechpartners = null;
            _PersonKommunikations = null;
        }
        #endregion

        #region Bank

        /// <summary>
        /// Returns all base bank records on a new connection that is disposed on return.
        /// </summary>
        internal List<BankBasisPoco> GetAllBundesbank()
        {
            using (var conn = DatabaseConnectionsManager.CreateConnection())
            {
                return PelriroAllgemeinDataLayer.GetAllBankBasis(conn).ToList();
            }
        }

        /// <summary>
        /// With complete false only the bank rows are returned, with related data left as
        /// GetAllBank loads them. With true, the dictionaries are filled once, each bank gets its
        /// addresses, communications and contacts, and the dictionaries are cleared again.
        /// </summary>
        internal List<BankPoco> GetAllBank(bool complete)
        {
            using (var conn = DatabaseConnectionsManager.CreateConnection())
            {
                var stopwatch = new Stopwatch();
                stopwatch.Start();
                var banks = PelriroAllgemeinDataLayer.GetAllBank(conn).ToList();
                if (!complete)
                    return banks;

                // Must run before InitializePoco, so each bank's lookups can find the bulk-loaded
                // rows; the connection stays open for the fallback loaders.
                FillCache(conn);
                     
                //Adressen und Kommunikation parallel laden
                banks.AllExecute(bankPoco => InitializePoco(conn, bankPoco));

                // The dictionaries are instance fields, so they are dropped once every bank has
                // been initialized.
                ClearCache();

                stopwatch.Stop();
                
                return banks;
            }
        }

        /// <summary>
        /// With complete true the dictionaries are filled on a connection that is disposed right
        /// away, and the callback passes null as connection to InitializePoco, relying on the rows
        /// filled here. With false no callback is passed.
        /// </summary>
        internal Stream GetAllBankAsStream(bool complete)
        {
            Action<object, object> additionalCall = null; 
            if(complete)
            {
                var stopwatch = new Stopwatch();
                stopwatch.Start();
                using (var conn = DatabaseConnectionsManager.CreateConnection())
                {
                    FillCache(conn);
                }

                // Called for each object the stream produces; objects that are not a BankPoco are
                // ignored and the second argument is not used.
                additionalCall = (poco, abis) =>
                    {
                        var bank = poco as BankPoco;
                        if (bank != null)
                            InitializePoco(null, bank);
                    };

                stopwatch.Stop();
            }

            var stream = PelriroAllgemeinDataLayer.GetAllBankAsStream(additionalCall, null) as AsyncSerializePocoStream;
            // The cache is cleared only when the consumer closes the stream, so the dictionaries
            // stay alive for as long as the stream is being read.
            stream.StreamClosedEvent += asyncSerializePocoStream_StreamClosedEvent;

            return stream;
        }

        private void asyncSerializePocoStream_StreamClosedEvent()
        {
            ClearCache();
        }

        /// <summary>
        /// Loads one bank by id with its related data. With cloned true, the ids are zeroed and the
        /// date set to now, so InsertOrUpdateBank takes its insert branches: IdBank 0 gets a new
        /// bank id, addresses with Adr_Id 0 get new address rows.
        /// </summary>
        internal BankPoco GetBank(int bankId, bool cloned)
        {
            using (var conn = DatabaseConnectionsManager.CreateConnection())
            {
                var bankPoco = PelriroAllgemeinDataLayer.GetAllBank(conn, bankId).FirstOrDefault();

                InitializePoco(conn, bankPoco);

                if (!cloned)
                    return bankPoco;

                //Wenn der Poco geklont werden soll, dann müssen die Id's zurückgesetzt werden.
                //Anhand der 0 können später die Entitäten von den Datensätzen trennen
                //Neuer Datensatz auf 0, bzw. auf die aktuellen standart(Datum) setzen
                bankPoco.IdBank = 0;
                bankPoco.ddDatum = DateTime.Now;

                // Zeroes both address ids and their links to the bank.
                ResetAdresse(bankPoco.HausAddresse);
                ResetAdresse(bankPoco.PostAddresse);

                ResetKommunikations(bankPoco);
                ResetAnsprechpartners(bankPoco);

                return bankPoco;
            }
        }

        /// <summary>
        /// Zeroes the address id and the link fields; InsertOrUpdateBankAdresse tests Adr_Id for 0
        /// to assign a new id and set diAdrTyp, fiBank and fiAdresse.
        /// </summary>
        private void ResetAdresse(BankAdressePoco bankAdressePoco)
        {
            if (bankAdressePoco == null)
                bankAdressePoco = new BankAdressePoco { Adresse = new AdressePoco() };

            bankAdressePoco.Adresse.Adr_Id = 0;
            bankAdressePoco.fiAdresse = 0;
            bankAdressePoco.fiBank = 0;
        }

        /// <summary>
        /// Zeroes link and communication ids; InsertOrUpdateBankKommunikations tests
        /// Kommunikation.Km_Id for 0 to insert a new row and relink it to the bank.
        /// </summary>
        private static void ResetKommunikations(BankPoco clonedPoco)
        {
            if (clonedPoco.BankKommunikations == null)
                return;

            foreach (var bankKommunikationPoco in clonedPoco.BankKommunikations)
            {
                bankKommunikationPoco.flBank = 0;
                bankKommunikationPoco.flKommunikation = 0;
                bankKommunikationPoco.Kommunikation.Km_Id = 0;
            }
        }

        /// <summary>
        /// Zeroes the Personalie and Person ids, which InsertOrUpdateBankAnsprechpartners tests to
        /// allocate new Personalie, Zeitraum, contact link and Person ids; flZeit 0 drops the old
        /// period.
        /// </summary>
        private static void ResetAnsprechpartners(BankPoco clonedPoco)
        {
            if (clonedPoco.BankAnsprechpartners == null)
                return;

            foreach (var banksAsp in clonedPoco.BankAnsprechpartners)
            {
                banksAsp.flBank = 0;
                banksAsp.flPlIDAsp = 0;
                banksAsp.flZeit = 0;

                banksAsp.Ansprechpartner.Person.Ps_Id = 0;
                banksAsp.Ansprechpartner.Personalie.Pl_Id = 0;

                //Danach Person(Kommunikation), Personalie
                foreach (var personKommunikation in banksAsp.Ansprechpartner.PersonKommunikations)
                {
                    // Kommunikation.Km_Id 0 sends each entry into the insert branch, which also
                    // sets this link's Km_Id, Ps_Id and Zt_Id again.
                    personKommunikation.Km_Id = 0;
                    personKommunikation.Ps_Id = 0;
                    personKommunikation.Kommunikation.Km_Id = 0;
                }
            }
        }

        /// <summary>
        /// Address type 0 is the house address and type 1 the postal address, the same types
        /// InsertOrUpdateBank writes. In the stream callback conn is null.
        /// </summary>
        private void InitializePoco(IDatabaseConnection conn, BankPoco bank)
        {
            //Adressen
            bank.HausAddresse = GetBankAdresse(conn, bank.IdBank, 0);
            bank.PostAddresse = GetBankAdresse(conn, bank.IdBank, 1);
            InitializeKommunikations(conn, bank);
            InitializeAnsprechpartners(conn, bank);
        }

        private BankAdressePoco GetBankAdresse(IDatabaseConnection conn, int bankId, int adrTyp)
        {
            // The key must be built exactly as in FillCache: bank id, a dash and the address type.
            // Example: bank 12, type 1 gives "12-1".
            var key = bankId + "-" + adrTyp;
            // The loader reads the bank address row, then the linked Adresse, then its Land.
            var bankAdresse = GetCacheValue(_BankAdressen, key, () =>
            {
               var tempBankAdresse = PelriroAllgemeinDataLayer.GetAllBankAdresse(conn, adrTyp, bankId).SingleOrDefault();
                // No bank address row for this bank and type leaves the bank without this address.
                if (tempBankAdresse == null) return null;
                //Adresse laden
                tempBankAdresse.Adresse = PelriroAllgemeinDataLayer.GetAllAdresse(conn, tempBankAdresse.fiAdresse).SingleOrDefault();
                // A link whose address row is missing also yields null, so the bank never gets a
                // BankAdressePoco with a null Adresse from this loader.
                if (tempBankAdresse.Adresse == null) return null;
                // GetValueOrDefault turns a missing La_Id into 0 for the country query.
                tempBankAdresse.Adresse.Land = PelriroAllgemeinDataLayer.GetAllLand(conn, tempBankAdresse.Adresse.La_Id.GetValueOrDefault()).SingleOrDefault();
               return tempBankAdresse;
            });

            return bankAdresse;
        }

        /// <summary>
        /// Leaves BankKommunikations non-null: an empty list when neither cache nor loader yields
        /// one.
        /// </summary>
        private void InitializeKommunikations(IDatabaseConnection conn, BankPoco bank)
        {
            //BankKommunikations
            bank.BankKommunikations = GetCacheValue(_BankKommunikations, bank.IdBank, () => 
                                                            PelriroAllgemeinDataLayer.GetAllKommunikationOfBank(conn, bank.IdBank).ToList());

            if (bank.BankKommunikations == null)
                bank.BankKommunikations = new List<BankKommunikationPoco>();
        }

        /// <summary>
        /// Attaches the bank's contacts, again never leaving a null list, then each contact's
        /// person communications looked up by person id.
        /// </summary>
        private void InitializeAnsprechpartners(IDatabaseConnection conn, BankPoco bank)
        {
//BankAnsprechpartners
            bank.BankAnsprechpartners = GetCacheValue(_BankAnsprechpartners, bank.IdBank, () =>
                                                            PelriroAllgemeinDataLayer.GetAllAnsprechpartnerOfBank(conn, bank.IdBank).ToList());

            if (bank.BankAnsprechpartners == null)
                bank.BankAnsprechpartners = new List<BankAnsprechpartnerPoco>();


            bank.BankAnsprechpartners.ForEach(bankAnsprechpartner =>
                                                  {
                                                      // Contacts without Ansprechpartner or Person keep
                                                      // PersonKommunikations as loaded.
                                                      if (bankAnsprechpartner.Ansprechpartner != null && bankAnsprechpartner.Ansprechpartner.Person != null)
                                                          bankAnsprechpartner.Ansprechpartner.PersonKommunikations = GetCacheValue(_PersonKommunikations, bankAnsprechpartner.Ansprechpartner.Person.Ps_Id, () =>
                                                                                                                      {
                                                                                                                          // The fallback loads all contact communications of
                                                                                                                          // the bank and keeps this person's rows; e.g. with
                                                                                                                          // contacts for persons 5 and 7, person 5 gets only
                                                                                                                          // rows with Ps_Id 5.
                                                                                                                          var personKommunikationen = PelriroAllgemeinDataLayer.GetAllAnsprechpartnerKommunikationOfBank(conn, bank.IdBank);
                                                                                                                          if (personKommunikationen == null)
                                                                                                                              return null;
                                                                                                                          return personKommunikationen.Where(anspKommunikation => anspKommunikation.Ps_Id == bankAnsprechpartner.Ansprechpartner.Person.Ps_Id).
                                                                                                                              ToList();
                                                                                                                      });
                                                  });
        }

        /// <summary>
        /// A null bank or IdBank 0 (not yet saved) gives false; otherwise the bank's accounts are
        /// queried by bank id and true means at least one exists.
        /// </summary>
        internal bool ContainBankkontos(BankPoco bank)
        {
            if (bank == null || bank.IdBank == 0)
                return false;

            var bankkontos = PelriroAllgemeinDataLayer.GetAllBankkontoByBa_Id(bank.IdBank);

            return bankkontos != null && bankkontos.ToList().Count != 0;
        }

        /// <summary>
        /// Deletes child rows before the bank row on the caller's connection; an address is deleted
        /// only when its Adresse is set.
        /// </summary>
        internal void DeleteBank(BankPoco bank, IDatabaseConnection conn)
        {
            //Löschen von Adresse, Kommunikation und Ansprechpartner
            if (bank.HausAddresse != null && bank.HausAddresse.Adresse != null)
                DeleteBankAdresse(bank.HausAddresse, conn);

            if (bank.PostAddresse != null && bank.PostAddresse.Adresse != null)
                DeleteBankAdresse(bank.PostAddresse, conn);

            if (bank != null && bank.BankKommunikations != null)
                bank.BankKommunikations.ForEach(bankKommunikation => DeleteBankKommunikation(bankKommunikation, conn));

            if (bank != null && bank.BankAnsprechpartners != null)
                bank.BankAnsprechpartners.ForEach(bankAnsprechpartner => DeleteBankAnsprechpartner(bankAnsprechpartner, conn));

            PelriroAllgemeinDataLayer.DeletePreparedBank(conn, bank.AsEnumerable());
        }

        /// <summary>
        /// The link row goes before the address row it references.
        /// </summary>
        private void DeleteBankAdresse(BankAdressePoco bankAdresse, IDatabaseConnection conn)
        {
            PelriroAllgemeinDataLayer.DeletePreparedBankAdresse(conn, bankAdresse.AsEnumerable());
            PelriroAllgemeinDataLayer.DeletePreparedAdresse(conn, bankAdresse.Adresse.AsEnumerable());
        }

        /// <summary>
        /// The link row goes before the Kommunikation row it references.
        /// </summary>
        internal void DeleteBankKommunikation(BankKommunikationPoco bankKommunikation, IDatabaseConnection conn)
        {
            PelriroAllgemeinDataLayer.DeletePreparedBankKommunikation(conn, bankKommunikation.AsEnumerable());
            PelriroAllgemeinDataLayer.DeletePreparedKommunikation(conn, bankKommunikation.Kommunikation.AsEnumerable());
        }

        /// <summary>
        /// Order: contact link, Personalie, the person's communication links read again from the
        /// database by Ps_Id, the Kommunikation rows from the in-memory list, the Person and last
        /// the Zeitraum read by flZeit.
        /// </summary>
        internal void DeleteBankAnsprechpartner(BankAnsprechpartnerPoco bankAnsprechpartner, IDatabaseConnection conn)
        {
            PelriroAllgemeinDataLayer.DeletePreparedBankAnsprechpartner(conn, bankAnsprechpartner.AsEnumerable());
            PelriroAllgemeinDataLayer.DeletePreparedPersonalie(conn, bankAnsprechpartner.Ansprechpartner.Personalie.AsEnumerable());

            var personKommunikations = PelriroAllgemeinDataLayer.GetAllPersonKommunikationByPsId(conn, bankAnsprechpartner.Ansprechpartner.Person.Ps_Id);
            PelriroAllgemeinDataLayer.DeletePreparedPersonKommunikation(conn, personKommunikations);

            var kommunikations = bankAnsprechpartner.Ansprechpartner.PersonKommunikations.Select(persKommunikation => persKommunikation.Kommunikation);
            PelriroAllgemeinDataLayer.DeletePreparedKommunikation(conn, kommunikations);

            PelriroAllgemeinDataLayer.DeletePreparedPerson(conn, bankAnsprechpartner.Ansprechpartner.Person.AsEnumerable());

            var zeitraum = PelriroAllgemeinDataLayer.GetAllZeitraum(conn, bankAnsprechpartner.flZeit);
            PelriroAllgemeinDataLayer.DeletePreparedZeitraum(conn, zeitraum);
        }

        #region Insert or Update

        /// <summary>
        /// A bank with IdBank 0 first gets a new lookup id, because every child row below takes
        /// bank.IdBank as its foreign key. After the bank row is saved, addresses (types 0 and 1),
        /// communications and contacts follow.
        /// </summary>
        internal BankPoco InsertOrUpdateBank(BankPoco bank, IDatabaseConnection conn)
        {
            if (bank.IdBank == 0)
                bank.IdBank = PelriroAllgemeinDataLayer.GetLookupIdBank(conn, false).GetValueOrDefault();

            // MitarbeiterId comes from the base class.
            bank.flMitarbeiter = MitarbeiterId;
            SetDlAusland(bank);
            var savedBank = PelriroAllgemeinDataLayer.InsertOrUpdateBank(conn, bank);

            if (bank.HausAddresse != null && bank.HausAddresse.Adresse != null)
                InsertOrUpdateBankAdresse(bank.HausAddresse, 0, bank.IdBank, conn);

            if (bank.PostAddresse != null && bank.PostAddresse.Adresse != null)
                InsertOrUpdateBankAdresse(bank.PostAddresse, 1, bank.IdBank, conn);

            InsertOrUpdateBankKommunikations(bank, conn);
            InsertOrUpdateBankAnsprechpartners(bank, conn);

            // The returned poco's related data are rebuilt from the dictionaries or the database,
            // not copied from the input bank.
            InitializePoco(conn, savedBank);

            return savedBank;
        }

        /// <summary>
        /// Only runs when the house address has a Land; otherwise dlAusland keeps its value.
        /// La_Kurz "D" gives Inland. Elsewhere an empty SWIFT code, or both city and street empty,
        /// gives AuslandMitSepa, else AuslandOhneSepa; e.g. country "F" with SWIFT code and city
        /// set gives AuslandOhneSepa.
        /// </summary>
        private void SetDlAusland(BankPoco bank)
        {
            if (bank.HausAddresse != null && bank.HausAddresse.Adresse != null && bank.HausAddresse.Adresse.Land != null)
            {
                if (bank.HausAddresse.Adresse.Land.La_Kurz == "D")//Deutschland
                    bank.dlAusland = (int)AuslandType.Inland;
                else
                {
                    if (bank.dcSWIFTCode.IsNullOrEmpty() ||
                        (bank.HausAddresse.Adresse.Adr_Ort.IsNullOrEmpty() && bank.HausAddresse.Adresse.Adr_StrNr.IsNullOrEmpty()))
                        bank.dlAusland = (int)AuslandType.AuslandMitSepa;
                    else
                        bank.dlAusland = (int)AuslandType.AuslandOhneSepa;
                }
            }
        }

        /// <summary>
        /// An entry whose Kommunikation.Km_Id is 0 gets a new id and its link to the bank; existing
        /// entries keep their link fields. The Kommunikation row is written before the link row
        /// that references it.
        /// </summary>
        private void InsertOrUpdateBankKommunikations(BankPoco bank, IDatabaseConnection conn)
        {
            if (bank == null || bank.BankKommunikations == null || bank.BankKommunikations.Count == 0)
                return;

            bank.BankKommunikations.ForEach(bankKommunikation =>
            {
                // Entscheidung ob Insert oder Update
                
                if (bankKommunikation.Kommunikation.Km_Id == 0)
                {
                    bankKommunikation.Kommunikation.Km_Id = PelriroAllgemeinDataLayer.GetLookupIdKommunikation(conn, false).GetValueOrDefault();
                    bankKommunikation.flBank = bank.IdBank;
                    bankKommunikation.flKommunikation = bankKommunikation.Kommunikation.Km_Id;
                }

                PelriroAllgemeinDataLayer.InsertOrUpdateKommunikation(conn, bankKommunikation.Kommunikation);
                PelriroAllgemeinDataLayer.InsertOrUpdateBankKommunikation(conn, bankKommunikation);
            });
        }

        /// <summary>
        /// A contact whose Personalie.Pl_Id is 0 is new: it gets a Personalie id, its bank link, a
        /// Zeitraum from 1 January to 31 December of the current year and a link id.
        /// </summary>
        private void InsertOrUpdateBankAnsprechpartners(BankPoco bank, IDatabaseConnection conn)
        {
            if (bank == null || bank.BankAnsprechpartners == null || bank.BankAnsprechpartners.Count == 0)
                return;



            foreach (var bankAnspartner in bank.BankAnsprechpartners)
            {
                ZeitraumPoco persZeit = null;
                // Insert
                if (bankAnspartner.Ansprechpartner.Personalie.Pl_Id == 0)
                {
                    bankAnspartner.Ansprechpartner.Personalie.Pl_Id = PelriroAllgemeinDataLayer.GetLookupIdPersonalie(conn, false).GetValueOrDefault();
                    bankAnspartner.flBank = bank.IdBank;
                    bankAnspartner.flPlIDAsp = bankAnspartner.Ansprechpartner.Personalie.Pl_Id;
                    persZeit = new ZeitraumPoco()
                                    {
                                        Zt_Id = PelriroAllgemeinDataLayer.GetLookupIdZeitraum(conn, false).GetValueOrDefault(),
                                        Zt_Von = new DateTime(DateTime.Now.Year, 1, 1),
                                        Zt_Bis = new DateTime(DateTime.Now.Year, 12, 31)
                                    };
                    bankAnspartner.flZeit = persZeit.Zt_Id;
                    bankAnspartner.idBankAsp = PelriroAllgemeinDataLayer.GetLookupIdBankAnsprechpartner(conn, false).GetValueOrDefault();
                }

                // Person ids are checked separately, and a new Ps_Id is copied into the Personalie
                // that references it.
                if (bankAnspartner.Ansprechpartner.Person.Ps_Id == 0)
                {
                    bankAnspartner.Ansprechpartner.Person.Ps_Id = PelriroAllgemeinDataLayer.GetLookupIdPerson(conn, false).GetValueOrDefault();
                    bankAnspartner.Ansprechpartner.Personalie.Ps_Id = bankAnspartner.Ansprechpartner.Person.Ps_Id;
                }

                // IsStandartAnsprechspartner true is stored as -1, false as 0.
                bankAnspartner.dbDefault = (short)(bankAnspartner.Ansprechpartner.IsStandartAnsprechspartner ? -1 : 0);
                //Normal für neue und geänderte Datensätze
                PelriroAllgemeinDataLayer.InsertOrUpdatePerson(conn, bankAnspartner.Ansprechpartner.Person);
                
                //Undefinierter Zeitraum
                if (persZeit != null)
                    PelriroAllgemeinDataLayer.InsertOrUpdateZeitraum(conn, persZeit);

                // Rows go in the order Person, Zeitraum (new contacts only), Personalie, contact
                // link, so each row follows the rows it references.
                PelriroAllgemeinDataLayer.InsertOrUpdatePersonalie(conn, bankAnspartner.Ansprechpartner.Personalie);
                PelriroAllgemeinDataLayer.InsertOrUpdateBankAnsprechpartner(conn, bankAnspartner);

                // New entries get a Kommunikation id and a link carrying the person id and the
                // contact's flZeit, and both rows are written; for existing entries only the
                // Kommunikation row is written and the link stays as is.
                foreach (var persKommunikation in bankAnspartner.Ansprechpartner.PersonKommunikations)
                {
                    if (persKommunikation.Kommunikation.Km_Id == 0)
                    {
                        // Insert
                        persKommunikation.Kommunikation.Km_Id = PelriroAllgemeinDataLayer.GetLookupIdKommunikation(conn, false).GetValueOrDefault();
                        persKommunikation.Km_Id = persKommunikation.Kommunikation.Km_Id;
                        persKommunikation.Ps_Id = bankAnspartner.Ansprechpartner.Person.Ps_Id;
                        persKommunikation.Zt_Id = bankAnspartner.flZeit;

                        PelriroAllgemeinDataLayer.InsertOrUpdateKommunikation(conn, persKommunikation.Kommunikation);
                        PelriroAllgemeinDataLayer.InsertOrUpdatePersonKommunikation(conn, persKommunikation);
                    }
                    else
                        PelriroAllgemeinDataLayer.InsertOrUpdateKommunikation(conn, persKommunikation.Kommunikation);
                }
            }
        }

        /// <summary>
        /// With a non-zero Adr_Id only the address row is updated and the link row is left alone.
        /// Otherwise a new id is assigned and the link filled; e.g. a new postal address of bank 12
        /// gets diAdrTyp 1 and fiBank 12, matching the key "12-1" GetBankAdresse builds.
        /// </summary>
        private void InsertOrUpdateBankAdresse(BankAdressePoco bankAdresse, int adrTyp, int bankId, IDatabaseConnection conn)
        {
            if (bankAdresse.Adresse.Adr_Id != 0)
                PelriroAllgemeinDataLayer.InsertOrUpdateAdresse(conn, bankAdresse.Adresse);
            else
            {
                // Insert
                bankAdresse.Adresse.Adr_Id = PelriroAllgemeinDataLayer.GetLookupIdAdresse(conn, false).GetValueOrDefault();
                bankAdresse.diAdrTyp = adrTyp;
                bankAdresse.fiBank = bankId;
                bankAdresse.fiAdresse = bankAdresse.Adresse.Adr_Id;

                PelriroAllgemeinDataLayer.InsertOrUpdateAdresse(conn, bankAdresse.Adresse);
                PelriroAllgemeinDataLayer.InsertOrUpdateBankAdresse(conn, bankAdresse);
            }
        }

        #endregion

        #endregion

    }
}
