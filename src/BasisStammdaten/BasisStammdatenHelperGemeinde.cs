/*
 * Loads, copies, saves and deletes municipality records together with their addresses,
 * communication entries, contact persons, bank accounts and rate rows. Reads go through
 * InitializePoco. It attaches each child set either from dictionaries that FillCache preloads for
 * bulk reads or from a per-municipality query passed as a fallback to GetCacheValue.
 * GetAllGemeinde fills and clears these dictionaries around one pass, while the stream path fills
 * them up front and clears them only when the stream reports it has closed. Writes save the
 * municipality row first and then each child set, giving new lookup ids to entries whose id is
 * still 0, which is how a copy from GetGemeinde with cloned set is stored as new rows.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.Practices.ServiceLocation;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using Daltetec.Pelriro.Shared.Core.Allgemein;
using System.Collections;

namespace Daltetec.Pelriro.Server.Modules.Allgemein.BasisStammdaten
{
    /// <summary>
    /// The cache dictionaries are instance fields, so a fill and clear cycle on one instance
    /// affects every read running on that same instance until ClearCache runs.
    /// </summary>
    internal class BasisStammdatenHelperGemeinde : BasisStammdatenHelperBase
    {
        /// <summary>
        /// Keyed by the string "municipality id-address type"; the list dictionaries below are
        /// keyed by municipality id unless noted otherwise.
        /// </summary>
        private Dictionary<string, GemeindeAdressePoco> _GemeindeAdressen;
        private Dictionary<int, List<GemeindeKommunikationPoco>> _GemeindeKommunikations;
        private Dictionary<int, List<GemeindeBankkontoPoco>> _GemeindeBankkontos;
        private Dictionary<int, List<GemeindeHebesatzPoco>> _Hebesaetze;
        private Dictionary<int, List<GemeindeAnsprechpartnerPoco>> _GemeindeAnsprechpartners;
        /// <summary>
        /// Grouped by person id (Ps_Id), not by municipality id, because these communication
        /// entries are looked up per contact person.
        /// </summary>
        private Dictionary<int, List<PersonKommunikationPoco>> _PersonKommunikations;
        /// <summary>
        /// Grouped by type id; this dictionary and _Bundesland are not reset by ClearCache and so
        /// persist between reads on the same instance.
        /// </summary>
        private Dictionary<int, List<GemeindeTypPoco>> _GemeindeTyp;
        /// <summary>
        /// Keyed by the address row's own id, reached through a link row's fiAdresse; _Lands and
        /// _BankkontosOfGemeinde are likewise keyed by their own row ids.
        /// </summary>
        private Dictionary<int, AdressePoco> _AdressenOfGemeinde;
        private Dictionary<int, LandPoco> _Lands;
        private Dictionary<int, BankkontoPoco> _BankkontosOfGemeinde;
        private Dictionary<int, List<BundeslandPoco>> _Bundesland;

        public BasisStammdatenHelperGemeinde(IServiceLocator serviceLocator)
            : base(serviceLocator)
        {
        }


        /// <summary>
        /// Zeroes the link fields and the person, personal-data and communication ids of every
        /// contact person. InsertOrUpdateGemeindeAnsprechpartner then takes its new-row branches
        /// and assigns fresh ids and a new period. Each entry must have Ansprechpartner with
        /// Person, Personalie and a non-null PersonKommunikations list.
        /// </summary>
        private static void ResetAnsprechpartners(GemeindePoco clonedPoco)
        {
            if (clonedPoco.GemeindeAnsprechpartner == null)
            {
                return;
            }

            foreach (var aspp in clonedPoco.GemeindeAnsprechpartner)
            {
                aspp.flGemeinde = 0;
                aspp.flPlIDAsp = 0;
                aspp.flZeit = 0;
                aspp.Ansprechpartner.Person.Ps_Id = 0;
                aspp.Ansprechpartner.Personalie.Pl_Id = 0;

                foreach (var pers in aspp.Ansprechpartner.PersonKommunikations)
                {
                    pers.Km_Id = 0;
                    pers.Ps_Id = 0;
                    pers.Kommunikation.Km_Id = 0;
                }
            }
        }

        /// <summary>
        /// With Km_Id at 0, InsertOrUpdateGemeindeKommunikation fetches a new communication id and
        /// relinks each entry to the municipality's id.
        /// </summary>
        private static void ResetKommunikations(GemeindePoco clonedPoco)
        {
            if (clonedPoco.GemeindeKommunikation == null)
            {
                return;
            }

            foreach (var gkpo in clonedPoco.GemeindeKommunikation)
            {
                gkpo.flGemeinde = 0;
                gkpo.flKommunikation = 0;
                gkpo.Kommunikation.Km_Id = 0;
            }
        }

        /// <summary>
        /// With Bk_Id at 0, InsertOrUpdateGemeindeBankkonto gives the account a new id and relinks
        /// it; entries whose Bank is null are not saved at all.
        /// </summary>
        private static void ResetBankkontos(GemeindePoco clonedPoco)
        {
            if (clonedPoco.GemeindeBankkonto == null)
            {
                return;
            }

            foreach (var gbkpo in clonedPoco.GemeindeBankkonto)
            {
                gbkpo.flGemeinde = 0;
                gbkpo.flBankkonto = 0;
                gbkpo.Bankkonto.Bk_Id = 0;
            }
        }

        /// <summary>
        /// Besides the ids, this sets the year to DateTime.MinValue and the rate to 0, so the
        /// copied rate rows keep none of the source's year or rate values.
        /// </summary>
        private static void ResetHebesaetze(GemeindePoco clonedPoco)
        {
            if (clonedPoco.GemeindeHebesatz == null)
            {
                return;
            }

            foreach (var ghspo in clonedPoco.GemeindeHebesatz)
            {
                ghspo.flGemeinde = 0;
                ghspo.ddJahr = DateTime.MinValue;
                ghspo.ddSatz = 0;
                // IdHebesatz 0 makes InsertOrUpdateGemeindeHebesatz fetch a new id and set
                // flGemeinde to the copy's id.
                ghspo.IdHebesatz = 0;
            }
        }

        /// <summary>
        /// Zeroing Adr_Id sends the address down the new-address branch of
        /// InsertOrUpdateGemeindeAdressen, which assigns a new id and rewrites fiAdresse and
        /// fiGemeinde.
        /// </summary>
        private void ResetAdresse(GemeindeAdressePoco gemeindeAdressePoco)
        {
            if (gemeindeAdressePoco == null)
            {
                gemeindeAdressePoco = new GemeindeAdressePoco() { Adresse = new AdressePoco() };
            }
            gemeindeAdressePoco.Adresse.Adr_Id = 0;
            gemeindeAdressePoco.fiAdresse = 0;
            gemeindeAdressePoco.fiGemeinde = 0;
        }

        /// <summary>
        /// Reads one municipality with all its children on a connection of its own. It does not
        /// call FillCache, so unless another read on this instance has filled the caches, each
        /// child set comes from its fallback query. With cloned set, the ids are cleared so that
        /// passing the result to InsertOrUpdateGemeinde inserts a separate copy instead of updating
        /// the source rows.
        /// </summary>
        public GemeindePoco GetGemeinde(int idGemeinde, bool cloned)
        {
            using (var conn = DatabaseConnectionsManager.CreateConnection())
            {
                GemeindePoco gemeindePoco = PelriroAllgemeinDataLayer.GetAllGemeinde(conn, idGemeinde).FirstOrDefault();

                InitializePoco(conn, gemeindePoco);

                if (!cloned)
                {
                    return gemeindePoco;
                }

                // IdGemeinde 0 makes InsertOrUpdateGemeinde fetch a new id; ddDatum is set to the
                // moment of copying.
                gemeindePoco.IdGemeinde = 0;
                gemeindePoco.ddDatum = DateTime.Now;

                ResetAdresse(gemeindePoco.HausAddresse);
                ResetAdresse(gemeindePoco.PostAddresse);

                ResetKommunikations(gemeindePoco);

                ResetAnsprechpartners(gemeindePoco);

                ResetBankkontos(gemeindePoco);

                ResetHebesaetze(gemeindePoco);

                return gemeindePoco;
            }

        }

        /// <summary>
        /// Reads every municipality row, then fills the caches once. InitializePoco can then
        /// resolve each municipality's children by dictionary lookup rather than by several queries
        /// per municipality.
        /// </summary>
        public IEnumerable<GemeindePoco> GetAllGemeinde(bool complete)
        {
            using (var conn = DatabaseConnectionsManager.CreateConnection())
            {
                var sw = new Stopwatch();
                sw.Start();

                // ToList reads all rows before FillCache issues its own queries on the same
                // connection.
                var gemeindePocos = PelriroAllgemeinDataLayer.GetAllGemeinde(conn).ToList();
                FillCache(conn);

                gemeindePocos.AllExecute(gemeindePoco =>
                {
                    InitializePoco(conn, gemeindePoco);
                });
                // Cleared only after every poco has been initialised, since InitializePoco reads
                // these dictionaries.
                ClearCache();
                sw.Stop();

                return gemeindePocos;
            }
        }

        /// <summary>
        /// Returns a stream that serialises municipalities as the data layer reads them. With
        /// complete set, extraAction runs for each object and attaches its children from the caches
        /// filled here. Otherwise no callback is passed and this method attaches no children.
        /// </summary>
        internal Stream GetAllGemeindeAsStream(bool complete)
        {
            Action<object, object> extraAction = null;

            if (complete)
            {
                var sw = new Stopwatch();
                sw.Start();
                // The connection is disposed as soon as the caches are filled; afterwards the
                // callback works from the dictionaries alone.
                using (var conn = DatabaseConnectionsManager.CreateConnection())
                {
                    FillCache(conn);
                }

                extraAction = (obj, dummy) =>
                {
                    var gemeindePoco = obj as GemeindePoco;
                    if (gemeindePoco != null)
                    {
                        // A null connection is passed because this callback runs after the
                        // connection above is disposed; it relies on the dictionaries filled
                        // before it.
                        InitializePoco(null, gemeindePoco);
                    }
                };

                sw.Stop();

            }

            var reader = PelriroAllgemeinDataLayer.GetAllGemeindeAsStream(extraAction) as AsyncSerializePocoStream;
            // The caches must outlive this method because serialisation continues after it
            // returns; the handler clears them once the stream reports it is closed.
            reader.StreamClosedEvent += asyncSerializePocoStream_StreamClosedEvent;
            return reader;
        }

        /// <summary>
        /// Clears the caches filled by GetAllGemeindeAsStream once the returned stream closes.
        /// </summary>
        void asyncSerializePocoStream_StreamClosedEvent()
        {
            ClearCache();
        }

        #region Cache

        /// <summary>
        /// Resolves a municipality's address of one type in three steps: the link row, then the
        /// address by fiAdresse, then the country by La_Id. InitializePoco uses type 0 for the
        /// house address and type 1 for the postal address. Returns null when the link or the
        /// address is missing; a missing country only leaves Land unset.
        /// </summary>
        private GemeindeAdressePoco GetGemeindeAdresse(IDatabaseConnection conn, int gemeindeId, int adrTyp)
        {
            // The key is the string "gemeindeId-adrTyp", the same form FillCache uses, so both
            // must build it identically or every lookup misses the cache.
            var cacheKey = gemeindeId + "-" + adrTyp;
            var gemeindeAdresse = GetCacheValue(_GemeindeAdressen, cacheKey, () => PelriroAllgemeinDataLayer.GetAllGemeindeAdresse(conn, adrTyp, gemeindeId).SingleOrDefault());
            if (gemeindeAdresse == null)
            {
                return null;
            }

            // The fallback query reads only the single address the link points to.
            var adresse = GetCacheValue(_AdressenOfGemeinde, gemeindeAdresse.fiAdresse, () => PelriroAllgemeinDataLayer.GetAllAdresse(conn, gemeindeAdresse.fiAdresse).SingleOrDefault());
            if (adresse == null)
            {
                return null;
            }
            // Set only after the address is found, so a link without an address yields null rather
            // than a half-filled link.
            gemeindeAdresse.Adresse = adresse;

            // A missing La_Id is looked up as 0.
            var land = GetCacheValue(_Lands, adresse.La_Id.GetValueOrDefault(), () => PelriroAllgemeinDataLayer.GetAllLand(conn, adresse.La_Id.GetValueOrDefault(0)).SingleOrDefault());
            if (land != null)
            {
                adresse.Land = land;
            }
            
            return gemeindeAdresse;
        }

        /// <summary>
        /// Loads each child table in full and indexes it: link tables as lists per municipality id,
        /// person communications per Ps_Id, and target rows by their own id. InitializePoco can
        /// then resolve every municipality in memory.
        /// </summary>
        private void FillCache(IDatabaseConnection conn)
        {
            // ToDictionary throws if two rows produce the same key, e.g. two addresses of the
            // same type for one municipality.
            _GemeindeAdressen = PelriroAllgemeinDataLayer.GetAllGemeindeAdresse(conn).ToDictionary(p => p.fiGemeinde + "-" + p.diAdrTyp);

            // GroupBy keeps the rows in read order within each list; municipalities with no rows
            // get no key at all.
            _GemeindeKommunikations = PelriroAllgemeinDataLayer.GetAllKommunikationOfGemeinde(conn).ToList().GroupBy(p => p.flGemeinde).ToDictionary(p => p.Key, p => p.ToList());
            
            _GemeindeBankkontos = PelriroAllgemeinDataLayer.GetAllGemeindeBankkonto(conn).ToList().GroupBy(p => p.flGemeinde).ToDictionary(p => p.Key, p => p.ToList());

            _GemeindeAnsprechpartners = PelriroAllgemeinDataLayer.GetAllAnsprechpartnerOfGemeinde(conn).ToList().GroupBy(p => p.flGemeinde).ToDictionary(p => p.Key, p => p.ToList());
            _PersonKommunikations = PelriroAllgemeinDataLayer.GetAllAnsprechpartnerKommunikationOfGemeinde(conn).ToList().GroupBy(p => p.Ps_Id).ToDictionary(p => p.Key, p => p.ToList());

            _Hebesaetze = PelriroAllgemeinDataLayer.GetAllGemeindeHebesatz(conn).ToList().GroupBy(p => p.flGemeinde).ToDictionary(p => p.Key, p => p.ToList());

            // The type table is reloaded on every fill, while the state table is loaded only if
            // not already present.
            FillGemeindtyp(conn);
            FillBundesland(conn);

            _AdressenOfGemeinde = PelriroAllgemeinDataLayer.GetAllAdresseOfGemeinde(conn).ToDictionary(p => p.Adr_Id);

            _Lands = PelriroAllgemeinDataLayer.GetAllLand(conn).ToDictionary(p => p.La_Id);
            _BankkontosOfGemeinde = PelriroAllgemeinDataLayer.GetAllBankkontoOfGemeinde(conn).ToDictionary(p => p.Bk_Id);
        }
        /// <summary>
        /// Groups the types by IDTyp; FillCache calls this on every fill and GemeindeTyp calls it
        /// lazily.
        /// </summary>
        private void FillGemeindtyp(IDatabaseConnection conn) {
            _GemeindeTyp = PelriroAllgemeinDataLayer.GetAllGemeindeTyp(conn).ToList().GroupBy(p => p.IDTyp).ToDictionary(p => p.Key, p => p.ToList());
        }
        /// <summary>
        /// Lazy accessor, so single reads such as GetGemeinde and InsertOrUpdateGemeinde also find
        /// types without a FillCache run.
        /// </summary>
        private Dictionary<int, List<GemeindeTypPoco>> GemeindeTyp(IDatabaseConnection conn)
        {
            if (_GemeindeTyp == null)
            {
                FillGemeindtyp(conn);
            }
            return _GemeindeTyp;
        }
        /// <summary>
        /// Loads the state table once per instance; later calls keep the existing dictionary.
        /// </summary>
        private void FillBundesland(IDatabaseConnection conn)
        {
            if (_Bundesland == null){
                _Bundesland = PelriroAllgemeinDataLayer.GetAllBundesland(conn).ToList().GroupBy(p => p.Bul_Id).ToDictionary(p => p.Key, p => p.ToList());
            }
        }
        private Dictionary<int, List<BundeslandPoco>> Bundesland(IDatabaseConnection conn)
        {
            if (_Bundesland == null)
            {
                FillBundesland(conn);
            }
            return _Bundesland;
        }
        /// <summary>
        /// Drops the per-fill dictionaries so later single reads query the database again;
        /// _GemeindeTyp and _Bundesland are kept.
        /// </summary>
        private void ClearCache()
        {
            _GemeindeAdressen = null;
            _GemeindeKommunikations = null;
            _GemeindeBankkontos = null;
            _GemeindeAnsprechpartners = null;
            _Hebesaetze = null;

            _AdressenOfGemeinde = null;
            _Lands = null;

            _PersonKommunikations = null;
            _BankkontosOfGemeinde = null;
        }

        private void InitializePoco(IDatabaseConnection conn, GemeindePoco gemeinde)
        {
            // Type 0 becomes HausAddresse and type 1 PostAddresse; InsertOrUpdateGemeinde writes
            // them back with the same type numbers.
            gemeinde.HausAddresse = GetGemeindeAdresse(conn, gemeinde.IdGemeinde, 0);
            gemeinde.PostAddresse = GetGemeindeAdresse(conn, gemeinde.IdGemeinde, 1);

            var bundeslandId = 0;

            var dlnummer = gemeinde.dlNummer;

            // The state id comes from the leading digits of dlNummer, chosen by its digit count;
            // any other length or unlisted prefix leaves the id at 0, and Bundesland is then not
            // assigned.
            if (gemeinde.dlNummer > 0)
            {
                var subString = "0";
                // A 7-digit number has its first digit padded with "0": for 5123456 the prefix "5"
                // becomes "05", giving id 8.
                if (dlnummer.ToString().Length == 7)
                {
                    subString = dlnummer.ToString().Substring(0, 1);
                    subString = "0" + subString;
                    switch (subString)
                    {
                        case "01":
                            bundeslandId = 11;
                            break;
                        case "02":
                            bundeslandId = 5;
                            break;
                        case "03":
                            bundeslandId = 7;
                            break;
                        case "04":
                            bundeslandId = 4;
                            break;
                        case "05":
                            bundeslandId = 8;
                            break;
                        case "06":
                            bundeslandId = 6;
                            break;
                        case "07":
                            bundeslandId = 9;
                            break;
                        case "08":
                            bundeslandId = 1;
                            break;
                        case "09":
                            bundeslandId = 2;
                            break;
                    }
                }
                else if (dlnummer.ToString().Length == 8)
                {
                    // For 8 digits the first two digits are used as they are: 12345678 gives "12"
                    // and id 14.
                    subString = dlnummer.ToString().Substring(0, 2);
                    switch (subString)
                    {
                        case "10":
                            bundeslandId = 10;
                            break;
                        case "11":
                            bundeslandId = 3; // Berlin
                            break;
                        case "12":
                            bundeslandId = 14;
                            break;
                        case "13":
                            bundeslandId = 15;
                            break;
                        case "14":
                            bundeslandId = 16;
                            break;
                        case "15":
                            bundeslandId = 17;
                            break;
                        case "16":
                            bundeslandId = 18;
                            break;
                    }
                }

                if (bundeslandId != 0){
                    // No fallback query is passed; the dictionary from Bundesland(conn) is the
                    // only source supplied.
                    gemeinde.Bundesland = GetCacheValue(Bundesland(conn), bundeslandId, null);
                }
                
            }            

            // Gemeindetyp einlesen :
            gemeinde.GemeindeTyp = GetCacheValue(GemeindeTyp(conn), gemeinde.flTyp.GetValueOrDefault(), null);

            // Each of these methods replaces its collection on the poco, so any child lists the
            // poco held before are discarded.
            InitializeKommunikations(conn, gemeinde);
            InitializeAnsprechpartners(conn, gemeinde);
            InitializeGemeindeBankkontos(conn, gemeinde);
            InitializeGemeindeHebesaetze(conn, gemeinde);
        }

        /// <summary>
        /// Takes the contact persons from the cache or from a per-municipality query and replaces a
        /// null result with an empty list. It then attaches each person's communication entries by
        /// Ps_Id.
        /// </summary>
        private void InitializeAnsprechpartners(IDatabaseConnection conn, GemeindePoco gemeinde)
        {
            gemeinde.GemeindeAnsprechpartner = GetCacheValue(_GemeindeAnsprechpartners, gemeinde.IdGemeinde, () => PelriroAllgemeinDataLayer.GetAllAnsprechpartnerOfGemeinde(conn, gemeinde.IdGemeinde).ToList());

            if (gemeinde.GemeindeAnsprechpartner == null)
            {
                gemeinde.GemeindeAnsprechpartner = new List<GemeindeAnsprechpartnerPoco>();
            }

            gemeinde.GemeindeAnsprechpartner.ForEach(gemeindeAnsprechpartner =>
            {
                // Entries without Ansprechpartner or Person keep whatever PersonKommunikations
                // they already had.
                if (gemeindeAnsprechpartner.Ansprechpartner != null && gemeindeAnsprechpartner.Ansprechpartner.Person != null)
                {
                    // The fallback loads all contact-person communications of the municipality and
                    // keeps only this person's; if the query yields null, the null-conditional
                    // skips the filter and the result is null.
                    gemeindeAnsprechpartner.Ansprechpartner.PersonKommunikations = GetCacheValue(_PersonKommunikations, gemeindeAnsprechpartner.Ansprechpartner.Person.Ps_Id,
                             () => PelriroAllgemeinDataLayer.GetAllAnsprechpartnerKommunikationOfGemeinde(conn, gemeinde.IdGemeinde)
                                 ?.Where(anspKommunikation => anspKommunikation.Ps_Id == gemeindeAnsprechpartner.Ansprechpartner.Person.Ps_Id).ToList());
                }
            });
        }

        /// <summary>
        /// An empty list replaces null so later iteration over the communications needs no null
        /// check.
        /// </summary>
        private void InitializeKommunikations(IDatabaseConnection conn, GemeindePoco gemeinde)
        {
            gemeinde.GemeindeKommunikation = GetCacheValue(_GemeindeKommunikations, gemeinde.IdGemeinde, () => PelriroAllgemeinDataLayer.GetAllKommunikationOfGemeinde(conn, gemeinde.IdGemeinde).ToList());

            if (gemeinde.GemeindeKommunikation == null)
            {
                gemeinde.GemeindeKommunikation = new List<GemeindeKommunikationPoco>();
            }
        }

        /// <summary>
        /// Rebuilds the list from scratch and adds only links whose bank account row is found;
        /// links without a matching account are left out of the poco.
        /// </summary>
        private void InitializeGemeindeBankkontos(IDatabaseConnection conn, GemeindePoco gemeinde)
        {
            gemeinde.GemeindeBankkonto = new List<GemeindeBankkontoPoco>();

            var gemeindeBankkontos = GetCacheValue(_GemeindeBankkontos, gemeinde.IdGemeinde, () => PelriroAllgemeinDataLayer.GetAllGemeindeBankkontoByGemeindeId(conn, gemeinde.IdGemeinde).ToList());
            if (gemeindeBankkontos == null)
            {
                return;
            }

            foreach (var gemeindeBankkonto in gemeindeBankkontos)
            {
                var bankkonto = GetCacheValue(_BankkontosOfGemeinde, gemeindeBankkonto.flBankkonto, () => PelriroAllgemeinDataLayer.GetAllBankkonto(conn, gemeindeBankkonto.flBankkonto).SingleOrDefault());

                if (bankkonto != null)
                {
                    // The bank row is queried only when the account cache is not filled; with
                    // preloaded caches, Bankkonto.Bank stays as the cached account has it.
                    if (_BankkontosOfGemeinde == null){
                        bankkonto.Bank = PelriroAllgemeinDataLayer.GetAllBank(conn, bankkonto.Ba_Id).SingleOrDefault();
                    }
                    

                    gemeindeBankkonto.Bankkonto = bankkonto;

                    gemeinde.GemeindeBankkonto.Add(gemeindeBankkonto);
                }
            }
        }

        /// <summary>
        /// Copies the rate rows into a fresh list, so the poco does not hold the list object
        /// returned by the lookup.
        /// </summary>
        private void InitializeGemeindeHebesaetze(IDatabaseConnection conn, GemeindePoco gemeinde)
        {
            gemeinde.GemeindeHebesatz = new List<GemeindeHebesatzPoco>();
            var gem = GetCacheValue(_Hebesaetze, gemeinde.IdGemeinde, () => PelriroAllgemeinDataLayer.GetAllGemeindeHebesatzByGemeindeId(conn, gemeinde.IdGemeinde).ToList());
            if (gem == null)
            {
                return;
            }

            foreach (var gemeindeHebesatz in gem)
            {
                gemeinde.GemeindeHebesatz.Add(gemeindeHebesatz);
            }
        }
        #endregion

        #region PersistenceService

        /// <summary>
        /// Deletes every child before the municipality row: both address links with their
        /// addresses, each communication link with its communication, and each contact person with
        /// person data and period. Each bank link with its account and each rate row follow. Null
        /// collections and addresses without Adresse are skipped, and a null poco does nothing.
        /// </summary>
        internal void DeleteGemeinde(IDatabaseConnection conn, GemeindePoco gemeinden)
        {
            if (gemeinden == null)
            {
                return;
            }

            if (gemeinden.HausAddresse != null && gemeinden.HausAddresse.Adresse != null)
            {
                DeleteGemeindeAdressen(conn, gemeinden.HausAddresse);
            }

            if (gemeinden.PostAddresse != null && gemeinden.PostAddresse.Adresse != null)
            {
                DeleteGemeindeAdressen(conn, gemeinden.PostAddresse);
            }

            if (gemeinden.GemeindeKommunikation != null)
            {
                gemeinden.GemeindeKommunikation.ForEach(gemeindeKommunikation => DeleteGemeindeKommunikation(conn, gemeindeKommunikation));
            }

            if (gemeinden.GemeindeAnsprechpartner != null)
            {
                gemeinden.GemeindeAnsprechpartner.ForEach(gemeindeAnsprechpartner => DeleteGemeindeAnsprechpartner(conn, gemeindeAnsprechpartner));
            }

            if (gemeinden.GemeindeBankkonto != null)
            {
                gemeinden.GemeindeBankkonto.ForEach(gemeindeBankkonten => DeleteGemeindeBankkonto(conn, gemeindeBankkonten));
            }

            if (gemeinden.GemeindeHebesatz != null)
            {
                gemeinden.GemeindeHebesatz.ForEach(gemeindeHebesaetze => DeleteGemeindeHebesatz(conn, gemeindeHebesaetze));
            }

            PelriroAllgemeinDataLayer.DeletePreparedGemeinde(conn, gemeinden.AsEnumerable());
        }

        /// <summary>
        /// Removes the link row first, then the address it points to.
        /// </summary>
        internal void DeleteGemeindeAdressen(IDatabaseConnection conn, GemeindeAdressePoco gemeindeAdressen)
        {
            PelriroAllgemeinDataLayer.DeletePreparedGemeindeAdresse(conn, gemeindeAdressen.AsEnumerable());
            PelriroAllgemeinDataLayer.DeletePreparedAdresse(conn, gemeindeAdressen.Adresse.AsEnumerable());
        }

        /// <summary>
        /// Removes the link row first, then its communication row.
        /// </summary>
        internal void DeleteGemeindeKommunikation(IDatabaseConnection conn, GemeindeKommunikationPoco gemeindeKommunikationen)
        {
            PelriroAllgemeinDataLayer.DeletePreparedGemeindeKommunikation(conn, gemeindeKommunikationen.AsEnumerable());
            PelriroAllgemeinDataLayer.DeletePreparedKommunikation(conn, gemeindeKommunikationen.Kommunikation.AsEnumerable());            
        }

        /// <summary>
        /// Removes the link, the personal-data row and the person's communication links, which are
        /// re-read from the database by Ps_Id. Then it removes the communication rows named in the
        /// poco, the person, and finally the period referenced by flZeit. Person, Personalie and
        /// PersonKommunikations must be non-null.
        /// </summary>
        internal void DeleteGemeindeAnsprechpartner(IDatabaseConnection conn, GemeindeAnsprechpartnerPoco gemeindeAnsprechpartner)
        {
            PelriroAllgemeinDataLayer.DeletePreparedGemeindeAnsprechpartner(conn, gemeindeAnsprechpartner.AsEnumerable());

            PelriroAllgemeinDataLayer.DeletePreparedPersonalie(conn, gemeindeAnsprechpartner.Ansprechpartner.Personalie.AsEnumerable());
            var personKommunikations = PelriroAllgemeinDataLayer.GetAllPersonKommunikationByPsId(conn, gemeindeAnsprechpartner.Ansprechpartner.Person.Ps_Id);
            PelriroAllgemeinDataLayer.DeletePreparedPersonKommunikation(conn, personKommunikations);

            var kommunikations = gemeindeAnsprechpartner.Ansprechpartner.PersonKommunikations.Select(persKommunikation => persKommunikation.Kommunikation);
            PelriroAllgemeinDataLayer.DeletePreparedKommunikation(conn, kommunikations);

            PelriroAllgemeinDataLayer.DeletePreparedPerson(conn, gemeindeAnsprechpartner.Ansprechpartner.Person.AsEnumerable());


            var zeitraums = this.PelriroAllgemeinDataLayer.GetAllZeitraum(conn, gemeindeAnsprechpartner.flZeit);
            PelriroAllgemeinDataLayer.DeletePreparedZeitraum(conn, zeitraums);
        }

        internal void DeleteGemeindeHebesatz(IDatabaseConnection conn, GemeindeHebesatzPoco gemeindeHebesaetze)
        {
            PelriroAllgemeinDataLayer.DeletePreparedGemeindeHebesatz(conn, gemeindeHebesaetze.AsEnumerable());
        }

        /// <summary>
        /// Removes the link row first, then the bank account it points to.
        /// </summary>
        internal void DeleteGemeindeBankkonto(IDatabaseConnection conn, GemeindeBankkontoPoco gemeindeBankkonten)
        {
            PelriroAllgemeinDataLayer.DeletePreparedGemeindeBankkonto(conn, gemeindeBankkonten.AsEnumerable());
            PelriroAllgemeinDataLayer.DeletePreparedBankkonto(conn, gemeindeBankkonten.Bankkonto.AsEnumerable());
        }

        /// <summary>
        /// Saves the municipality row and then each child set, all on the caller's connection. A
        /// new municipality (IdGemeinde 0) first gets an id from the lookup, and the child saves
        /// use that id as their municipality reference.
        /// </summary>
        internal GemeindePoco InsertOrUpdateGemeinde(IDatabaseConnection conn, GemeindePoco gemeinden)
        {
            if (gemeinden.IdGemeinde == 0)
            {
                gemeinden.IdGemeinde = PelriroAllgemeinDataLayer.GetLookupIdGemeinde(conn, false).GetValueOrDefault();
            }

            // Every save stamps the current user id taken from MitarbeiterId.
            gemeinden.flMitarbeiter = MitarbeiterId;

            GemeindePoco modifiedGemeinden = PelriroAllgemeinDataLayer.InsertOrUpdateGemeinde(conn, gemeinden);
            if (modifiedGemeinden == null)
            {
                return null; // hier kann eigentlich nicht null in der variablen sein, da bei insert ein id error raus kommt und beim update ein dbconcurrenterror
            }

            // Children are saved from the input poco, while the poco returned by the data layer is
            // the one reinitialised and returned.
            if (gemeinden.HausAddresse != null && gemeinden.HausAddresse.Adresse != null)
            {
                InsertOrUpdateGemeindeAdressen(conn, gemeinden.HausAddresse, 0, gemeinden.IdGemeinde);
            }
            if (gemeinden.PostAddresse != null && gemeinden.PostAddresse.Adresse != null)
            {
                InsertOrUpdateGemeindeAdressen(conn, gemeinden.PostAddresse, 1, gemeinden.IdGemeinde);
            }
          
            InsertOrUpdateGemeindeKommunikation(conn, gemeinden);
            
            InsertOrUpdateGemeindeAnsprechpartner(conn, gemeinden);

            InsertOrUpdateGemeindeBankkonto(conn, gemeinden);

            InsertOrUpdateGemeindeHebesatz(conn, gemeinden);

            // If this instance's caches are filled at this point, they supply the children instead
            // of fresh queries.
            InitializePoco(conn, modifiedGemeinden);

            return modifiedGemeinden;
        }

        /// <summary>
        /// An address that already has an id is only updated in place, and its link row is left as
        /// it is. A new address gets an id, and the link gets the type, municipality and address
        /// ids; the address is written before the link that points to it.
        /// </summary>
        public void InsertOrUpdateGemeindeAdressen(IDatabaseConnection conn, GemeindeAdressePoco gemeindeAdresse, int adrTyp, int gemeindeId)
        {
            if (gemeindeAdresse.Adresse.Adr_Id != 0)
            {
                PelriroAllgemeinDataLayer.InsertOrUpdateAdresse(conn, gemeindeAdresse.Adresse);
                return;
            }

            gemeindeAdresse.Adresse.Adr_Id = PelriroAllgemeinDataLayer.GetLookupIdAdresse(conn, false).GetValueOrDefault();
            gemeindeAdresse.diAdrTyp = adrTyp;
            gemeindeAdresse.fiGemeinde = gemeindeId;
            gemeindeAdresse.fiAdresse = gemeindeAdresse.Adresse.Adr_Id;
            PelriroAllgemeinDataLayer.InsertOrUpdateAdresse(conn, gemeindeAdresse.Adresse);
            PelriroAllgemeinDataLayer.InsertOrUpdateGemeindeAdresse(conn, gemeindeAdresse);
        }

        /// <summary>
        /// Entries with Km_Id 0 get a new communication id and are linked to the municipality.
        /// Every entry, new or old, then has its communication row and link row saved,
        /// communication first. Each entry must have a non-null Kommunikation.
        /// </summary>
        public void InsertOrUpdateGemeindeKommunikation(IDatabaseConnection conn, GemeindePoco gemeinde)
        {
            if (gemeinde == null || gemeinde.GemeindeKommunikation == null || gemeinde.GemeindeKommunikation.Count == 0)
            {
                return;
            }

            gemeinde.GemeindeKommunikation.ForEach(gemeindeKommunikation =>
            {
                if (gemeindeKommunikation.Kommunikation.Km_Id == 0)
                {
                    gemeindeKommunikation.Kommunikation.Km_Id = PelriroAllgemeinDataLayer.GetLookupIdKommunikation(conn, false).GetValueOrDefault();
                    gemeindeKommunikation.flGemeinde = gemeinde.IdGemeinde;
                    gemeindeKommunikation.flKommunikation = gemeindeKommunikation.Kommunikation.Km_Id;
                }
                PelriroAllgemeinDataLayer.InsertOrUpdateKommunikation(conn, gemeindeKommunikation.Kommunikation);
                PelriroAllgemeinDataLayer.InsertOrUpdateGemeindeKommunikation(conn, gemeindeKommunikation);
            });
        }


        /// <summary>
        /// For each contact person, a new personal-data row (Pl_Id 0) gets ids for itself and the
        /// link, plus a new period spanning the current calendar year. A new person (Ps_Id 0) gets
        /// an id that is copied into the personal data. Rows are written as person, period,
        /// personal data, link and then communications, so each row follows the rows its ids refer
        /// to.
        /// </summary>
        public void InsertOrUpdateGemeindeAnsprechpartner(IDatabaseConnection conn, GemeindePoco gemeinde)
        {
            if (gemeinde == null || gemeinde.GemeindeAnsprechpartner == null || gemeinde.GemeindeAnsprechpartner.Count == 0)
            {
                return;
            }

            foreach (var gemeindeAnsprechpartner in gemeinde.GemeindeAnsprechpartner)
            {
                ZeitraumPoco zeitraum = null;

                if (gemeindeAnsprechpartner.Ansprechpartner.Personalie.Pl_Id == 0)
                {
                    gemeindeAnsprechpartner.Ansprechpartner.Personalie.Pl_Id = PelriroAllgemeinDataLayer.GetLookupIdPersonalie(conn, false).GetValueOrDefault();
                    gemeindeAnsprechpartner.flGemeinde = gemeinde.IdGemeinde;
                    
                    gemeindeAnsprechpartner.flPlIDAsp = gemeindeAnsprechpartner.Ansprechpartner.Personalie.Pl_Id;
                    zeitraum = new ZeitraumPoco()
                    {
                        Zt_Id = PelriroAllgemeinDataLayer.GetLookupIdZeitraum(conn, false).GetValueOrDefault(),
                        Zt_Von = new DateTime(DateTime.Now.Year, 1, 1),
                        Zt_Bis = new DateTime(DateTime.Now.Year, 12, 31),
                    };
                    gemeindeAnsprechpartner.flZeit = zeitraum.Zt_Id;
                    gemeindeAnsprechpartner.idGmdAsp = PelriroAllgemeinDataLayer.GetLookupIdGemeindeAnsprechpartner(conn, false).GetValueOrDefault();
                }

                if (gemeindeAnsprechpartner.Ansprechpartner.Person.Ps_Id == 0)
                {
                    gemeindeAnsprechpartner.Ansprechpartner.Person.Ps_Id = PelriroAllgemeinDataLayer.GetLookupIdPerson(conn, false).GetValueOrDefault();
                    gemeindeAnsprechpartner.Ansprechpartner.Personalie.Ps_Id = gemeindeAnsprechpartner.Ansprechpartner.Person.Ps_Id;
                     
                }
                // dbDefault is -1 for the standard contact person and 0 otherwise.
                gemeindeAnsprechpartner.dbDefault = gemeindeAnsprechpartner.Ansprechpartner.IsStandartAnsprechspartner ? (short)-1 : (short)0;
                PelriroAllgemeinDataLayer.InsertOrUpdatePerson(conn, gemeindeAnsprechpartner.Ansprechpartner.Person);

                // zeitraum is non-null only for a new personal-data row; existing rows keep their
                // period.
                if (zeitraum != null)
                {
                    PelriroAllgemeinDataLayer.InsertOrUpdateZeitraum(conn, zeitraum);
                }

                PelriroAllgemeinDataLayer.InsertOrUpdatePersonalie(conn, gemeindeAnsprechpartner.Ansprechpartner.Personalie);

                PelriroAllgemeinDataLayer.InsertOrUpdateGemeindeAnsprechpartner(conn, gemeindeAnsprechpartner);                    

                // New communication entries get an id, the person's Ps_Id and the link's period,
                // and both rows are written. For existing entries only the communication row is
                // updated, not the person link.
                foreach (var gemeindeAnspPersKommunikation in gemeindeAnsprechpartner.Ansprechpartner.PersonKommunikations)
                {
                    if (gemeindeAnspPersKommunikation.Kommunikation.Km_Id == 0)
                    {
                        gemeindeAnspPersKommunikation.Kommunikation.Km_Id = PelriroAllgemeinDataLayer.GetLookupIdKommunikation(conn, false).GetValueOrDefault();
                        gemeindeAnspPersKommunikation.Km_Id = gemeindeAnspPersKommunikation.Kommunikation.Km_Id;
                        gemeindeAnspPersKommunikation.Ps_Id = gemeindeAnsprechpartner.Ansprechpartner.Person.Ps_Id;
                        gemeindeAnspPersKommunikation.Zt_Id = gemeindeAnsprechpartner.flZeit;

                        PelriroAllgemeinDataLayer.InsertOrUpdateKommunikation(conn, gemeindeAnspPersKommunikation.Kommunikation);

                        PelriroAllgemeinDataLayer.InsertOrUpdatePersonKommunikation(conn, gemeindeAnspPersKommunikation);
                    }
                    else
                    {
                        PelriroAllgemeinDataLayer.InsertOrUpdateKommunikation(conn, gemeindeAnspPersKommunikation.Kommunikation);
                    }
                }
            }
        }


        /// <summary>
        /// Entries whose Bankkonto.Bank is null are skipped, neither inserted nor updated. New
        /// accounts (Bk_Id 0) get an id and are linked to the municipality. Ba_Id is taken from the
        /// selected bank on every save, and the account is written before its link row.
        /// </summary>
        public void InsertOrUpdateGemeindeBankkonto(IDatabaseConnection conn, GemeindePoco gemeinde)
        {
            if (gemeinde == null || gemeinde.GemeindeBankkonto == null || gemeinde.GemeindeBankkonto.Count == 0)
            {
                return;
            }

            foreach (var gemeindeBankkonto in gemeinde.GemeindeBankkonto)
            {
                if (gemeindeBankkonto.Bankkonto.Bank != null)
                {
                    if (gemeindeBankkonto.Bankkonto.Bk_Id == 0)
	                {
		                gemeindeBankkonto.Bankkonto.Bk_Id = PelriroAllgemeinDataLayer.GetLookupIdBankkonto(conn, false).GetValueOrDefault();
                        gemeindeBankkonto.flGemeinde = gemeinde.IdGemeinde;
                        gemeindeBankkonto.flBankkonto = gemeindeBankkonto.Bankkonto.Bk_Id;
	                }

                    gemeindeBankkonto.Bankkonto.Ba_Id = gemeindeBankkonto.Bankkonto.Bank.IdBank;

                    PelriroAllgemeinDataLayer.InsertOrUpdateBankkonto(conn, gemeindeBankkonto.Bankkonto);

                    PelriroAllgemeinDataLayer.InsertOrUpdateGemeindeBankkonto(conn, gemeindeBankkonto);
                }
            }
        }


        /// <summary>
        /// Rate rows with IdHebesatz 0 get a new id and the municipality id; every row is then
        /// saved as it stands.
        /// </summary>
        public void InsertOrUpdateGemeindeHebesatz(IDatabaseConnection conn, GemeindePoco gemeinde)
        {
            if (gemeinde == null || gemeinde.GemeindeHebesatz == null || gemeinde.GemeindeHebesatz.Count == 0)
            {
                return;
            }

            gemeinde.GemeindeHebesatz.ForEach(gemeindeHebesatz =>
            {
                if (gemeindeHebesatz.IdHebesatz == 0)
                {
                    gemeindeHebesatz.IdHebesatz = PelriroAllgemeinDataLayer.GetLookupIdGemeindeHebesatz(conn, false).GetValueOrDefault();
                    gemeindeHebesatz.flGemeinde = gemeinde.IdGemeinde;
                }
                PelriroAllgemeinDataLayer.InsertOrUpdateGemeindeHebesatz(conn, gemeindeHebesatz);
            });
        }

        #endregion
    }
}
