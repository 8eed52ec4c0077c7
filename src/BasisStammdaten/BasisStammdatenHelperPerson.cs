/*
 * Loads and saves the addresses and communication entries that extend each user account, and can
 * produce copies with their record ids cleared. For bulk reads, FillCache preloads all user
 * addresses and communications into two dictionaries. Each user is then expanded through
 * InitializePoco, and ClearCache drops the dictionaries: right away for the list, or when the
 * returned stream signals it has closed. Single reads and clones go through GetExtendedUser by
 * person id. InsertOrUpdateBenutzer writes addresses and communications, fetching new ids where an
 * id is zero, then fills the poco again.
 */
using Microsoft.Practices.ServiceLocation;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Server.Core.AccessControl;
using Daltetec.Framework.Shared.Core.BasicServices.AccessControl;
using Daltetec.Pelriro.Server.Core.Allgemein;
using Daltetec.Pelriro.Shared.Core.Allgemein;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace Daltetec.Pelriro.Server.Modules.Allgemein.BasisStammdaten
{
    internal class BasisStammdatenHelperPerson : BasisStammdatenHelperBase
    {
        /// <summary>
        /// Preloaded addresses keyed by "PsId-AdrTyp"; only FillCache sets it, and it is null
        /// before that and after ClearCache.
        /// </summary>
        private Dictionary<string, PersonAdressePoco> _BenutzerAdressen;
        /// <summary>
        /// Preloaded communication entries grouped by person id, set and cleared together with
        /// _BenutzerAdressen.
        /// </summary>
        private Dictionary<int, List<PersonKommunikationPoco>> _BenutzerKommunikations;
        private IPrincipalDataLayer _PrincipalDataLayer;

        public BasisStammdatenHelperPerson(IServiceLocator serviceLocator)
            : base(serviceLocator)
        {
            _PrincipalDataLayer = ServiceLocator.GetInstance<IPrincipalDataLayer>();
        }

        /// <summary>
        /// Reads every user over one connection, filling the cache first so that each user's
        /// addresses and communications can be taken from the dictionaries.
        /// </summary>
        internal List<ExtendedUserPoco> GetAllExtendedUsers()
        {
            using (var conn = DatabaseConnectionsManager.CreateConnection())
            {
                Stopwatch sw = new Stopwatch();
                sw.Start();

                List<ExtendedUserPoco> benutzers = new List<ExtendedUserPoco>();

                FillCache(conn);
                var users = this._PrincipalDataLayer.GetAllUser(conn);
                foreach (var user in users)
                {
                    // false keeps all ids, since these are the stored records.
                    var benutzer = GetExtendedUser(user, false, conn);
                    benutzers.Add(benutzer);
                }

                // Dropping the dictionaries here means later single-user reads do not use this
                // snapshot.
                ClearCache();
                sw.Stop();

                return benutzers;
            }
        }

        /// <summary>
        /// The connection is held only while the cache is filled. Users are expanded later, as the
        /// stream is read, through CreateWrappedPoco. The cache stays until the stream raises
        /// StreamClosedEvent.
        /// </summary>
        internal Stream GetAllExtendedUsersAsStream()
        {
            using (var conn = DatabaseConnectionsManager.CreateConnection())
            {
                FillCache(conn);
            }

            var asyncSerializePocoStream = this._PrincipalDataLayer.GetAllUserAsStream<ExtendedUserPoco>(CreateWrappedPoco) as AsyncSerializePocoStream;
            asyncSerializePocoStream.StreamClosedEvent += asyncSerializePocoStream_StreamClosedEvent;

            return asyncSerializePocoStream;
        }

        private ExtendedUserPoco CreateWrappedPoco(UserPoco originalPoco)
        {
            // Called once per user by the stream; no connection is passed, and ids are kept.
            return GetExtendedUser(originalPoco, false, null);
        }

        private void asyncSerializePocoStream_StreamClosedEvent() 
        {
            ClearCache();
        }

        /// <summary>
        /// With cloned true, the loaded user has its person, personalie, time, principal, address
        /// and communication ids cleared so it can be saved as a new person.
        /// </summary>
        private ExtendedUserPoco GetExtendedUser(UserPoco user, Boolean cloned, IDatabaseConnection conn)
        {
            ExtendedUserPoco benutzer = new ExtendedUserPoco();
            benutzer.User = user;

            this.InitializePoco(conn, benutzer);

            if (!cloned)
            {
                return benutzer;
            }
            
            this.ResetAdresse(benutzer.HausAddresse);
            this.ResetAdresse(benutzer.PostAddresse);
            ResetKommunikations(benutzer);
            this.ResetUser(benutzer);
            
            return benutzer;
        }

        internal ExtendedUserPoco GetExtendedUser(Int32 personId, Boolean cloned, IDatabaseConnection conn)
        {
            var user = this._PrincipalDataLayer.GetUserByPsId(conn, personId);
            return this.GetExtendedUser(user, cloned, conn);
        }

        /// <summary>
        /// Returns when no user is attached; otherwise Person, Personalie, MitarbeiterZeit and
        /// Principal are all dereferenced.
        /// </summary>
        private void ResetUser(ExtendedUserPoco clonedPoco)
        {
            if(clonedPoco.User == null)
                return;

            clonedPoco.User.Person.Ps_Id = 0;
            clonedPoco.User.Person.Ps_KurzName = String.Empty;
            clonedPoco.User.Person.Ps_Nr = null;
            clonedPoco.User.Personalie.Pl_Id= 0;
            clonedPoco.User.Personalie.Ps_Id= 0;
            clonedPoco.User.MitarbeiterZeit.Pl_Id = 0;
            clonedPoco.User.MitarbeiterZeit.Zt_Id = 0;
            clonedPoco.User.Principal.SYSt_Principal_Id = Guid.Empty;
        }
        
        /// <summary>
        /// Zeroing Adresse.Adr_Id makes InsertOrUpdatePersonAdresse fetch a new id and insert the
        /// link row.
        /// </summary>
        private void ResetAdresse(Daltetec.Pelriro.Shared.Core.Allgemein.PersonAdressePoco personAdressePoco)
        {
            if (personAdressePoco == null)
            {
                personAdressePoco = new PersonAdressePoco { Adresse = new AdressePoco() };
            }
            personAdressePoco.Adresse.Adr_Id = 0;
            personAdressePoco.Adr_Id = 0;
            personAdressePoco.Ps_Id = 0;
            personAdressePoco.Zt_Id = 0;
        }
        
        private static void ResetKommunikations(ExtendedUserPoco clonedPoco)
        {
            if (clonedPoco.PersonKommunikations == null)
            {
                return;
            }

            // Zeroing Kommunikation.Km_Id sends each entry down the new-id branch of
            // InsertOrUpdateBenutzerKommunikations.
            foreach (PersonKommunikationPoco kommunikation in clonedPoco.PersonKommunikations)
            {
                kommunikation.Km_Id = 0;
                kommunikation.Ps_Id = 0;
                kommunikation.Zt_Id = 0;
                kommunikation.Kommunikation.Km_Id = 0;
            }
        }

        private void FillCache(IDatabaseConnection conn)
        {
            // Cache key is the string "PsId-AdrTyp", e.g. person 42 with type 2 gives "42-2";
            // ToDictionary throws if two addresses produce the same key.
            this._BenutzerAdressen = this.PelriroAllgemeinDataLayer.GetAllAdresseOfBenutzer(conn, null).ToDictionary(p => p.Ps_Id.ToString() + "-" + p.Adr_Typ.ToString());
            // A person can have several entries, so they are grouped into lists per Ps_Id; for
            // example, two entries for person 42 give key 42 with a two-element list.
            this._BenutzerKommunikations = this.PelriroAllgemeinDataLayer.GetAllKommunikationOfBenutzer(conn, null).ToList().GroupBy(p => p.Ps_Id).ToDictionary(p => p.Key, p => p.ToList());
        }

        private void ClearCache()
        {
            this._BenutzerAdressen = null;
            this._BenutzerKommunikations = null;
        }

        /// <summary>
        /// Type 1 is stored as HausAddresse and type 2 as PostAddresse; InsertOrUpdateBenutzer
        /// writes them back with the same numbers.
        /// </summary>
        private void InitializePoco(IDatabaseConnection conn, ExtendedUserPoco benutzer)
        {
            benutzer.HausAddresse = GetBenutzerAdresse(conn, benutzer.User.Person.Ps_Id, 1);
            benutzer.PostAddresse = GetBenutzerAdresse(conn, benutzer.User.Person.Ps_Id, 2);
            this.InitializeKommunikations(conn, benutzer);
        }

        private PersonAdressePoco GetBenutzerAdresse(IDatabaseConnection conn, Int32 personId, Int32 adrTyp)
        {
            // For person 42 and type 2 the key is "42-2", the same form FillCache builds.
            var cacheId = personId.ToString() + "-" + adrTyp.ToString();
            // The lambda reads the link row, then its address, then the country; GetCacheValue
            // decides whether it runs.
            var benutzerAdresse = BasisStammdatenHelperBase.GetCacheValue<string, PersonAdressePoco>(this._BenutzerAdressen, cacheId,
                () =>
                    {
                        var personAdresse = this.PelriroAllgemeinDataLayer.GetAllPersonAdresseByPsIdAndAdrTyp(conn, personId, adrTyp).FirstOrDefault();
                        // A missing link row yields null for the whole entry.
                        if (personAdresse == null)
                        {
                            return null;
                        }

                        personAdresse.Adresse = this.PelriroAllgemeinDataLayer.GetAllAdresse(conn, personAdresse.Adr_Id).SingleOrDefault();
                        // A link whose address is not found also yields null rather than a partial
                        // entry.
                        if (personAdresse.Adresse == null)
                        {
                            return null;
                        }

                        // A null La_Id is looked up as country 0.
                        personAdresse.Adresse.Land = this.PelriroAllgemeinDataLayer.GetAllLand(conn, personAdresse.Adresse.La_Id.GetValueOrDefault(0)).SingleOrDefault();
                        return personAdresse;     
                    });

            return benutzerAdresse;
        }

        private void InitializeKommunikations(IDatabaseConnection conn, ExtendedUserPoco benutzer)
        {
            benutzer.PersonKommunikations = BasisStammdatenHelperBase.GetCacheValue<int, List<PersonKommunikationPoco>>(this._BenutzerKommunikations, benutzer.User.Person.Ps_Id, () =>
                this.PelriroAllgemeinDataLayer.GetAllKommunikationOfBenutzer(conn, benutzer.User.Person.Ps_Id).ToList());

            // Guarantees a list, even when neither the cache nor the query gave one.
            if (benutzer.PersonKommunikations == null)
            {
                benutzer.PersonKommunikations = new List<PersonKommunikationPoco>();
            }
        }

        /// <summary>
        /// An address is written only when both the link and its address are present; a missing one
        /// is skipped, not deleted.
        /// </summary>
        internal ExtendedUserPoco InsertOrUpdateBenutzer(ExtendedUserPoco benutzer, IDatabaseConnection conn)
        {
            if (benutzer.HausAddresse != null && benutzer.HausAddresse.Adresse != null)
            {
                this.InsertOrUpdatePersonAdresse(benutzer.HausAddresse, 1, benutzer.User.Person.Ps_Id, benutzer.User.MitarbeiterZeit.Zt_Id, conn);
            }

            if (benutzer.PostAddresse != null && benutzer.PostAddresse.Adresse != null)
            {
                this.InsertOrUpdatePersonAdresse(benutzer.PostAddresse, 2, benutzer.User.Person.Ps_Id, benutzer.User.MitarbeiterZeit.Zt_Id, conn);
            }

            this.InsertOrUpdateBenutzerKommunikations(benutzer, conn);

            // Re-reads addresses and communications through the same lookup used when reading,
            // replacing the values just written.
            this.InitializePoco(conn, benutzer);

            return benutzer;
        }

        private void InsertOrUpdateBenutzerKommunikations(ExtendedUserPoco benutzer, IDatabaseConnection conn)
        {
            // Nothing to write for a null user or an empty list.
            if (benutzer == null || benutzer.PersonKommunikations == null || benutzer.PersonKommunikations.Count == 0)
            {
                return;
            }

            benutzer.PersonKommunikations.ForEach(personKommunikation =>
            {
                // Km_Id 0 marks a new entry: a fresh id is fetched, and the link row is pointed at
                // this person and time record before saving.
                if (personKommunikation.Kommunikation.Km_Id == 0)
                {
                    personKommunikation.Kommunikation.Km_Id = this.PelriroAllgemeinDataLayer.GetLookupIdKommunikation(conn, false).GetValueOrDefault();
                    personKommunikation.Ps_Id = benutzer.User.Person.Ps_Id;
                    personKommunikation.Km_Id = personKommunikation.Kommunikation.Km_Id;
                    personKommunikation.Zt_Id = (Int32)benutzer.User.MitarbeiterZeit.Zt_Id;
                }

                // The communication row is written before the link row that carries its id.
                this.PelriroAllgemeinDataLayer.InsertOrUpdateKommunikation(conn, personKommunikation.Kommunikation);
                this.PelriroAllgemeinDataLayer.InsertOrUpdatePersonKommunikation(conn, personKommunikation);
            });
        }

        private void InsertOrUpdatePersonAdresse(PersonAdressePoco personAdresse, Int32 adrTyp, Int32 personId, Int32 ztId, IDatabaseConnection conn)
        {
            // A nonzero id means an existing address: only the address row is updated, and the
            // link row is left as it is.
            if (personAdresse.Adresse.Adr_Id != 0)
            {
                this.PelriroAllgemeinDataLayer.InsertOrUpdateAdresse(conn, personAdresse.Adresse);
                return;
            }

            // GetValueOrDefault turns a null lookup result into 0.
            personAdresse.Adresse.Adr_Id = this.PelriroAllgemeinDataLayer.GetLookupIdAdresse(conn, false).GetValueOrDefault();
            personAdresse.Adr_Typ = adrTyp;
            personAdresse.Ps_Id = personId;
            personAdresse.Adr_Id = personAdresse.Adresse.Adr_Id;
            personAdresse.Zt_Id = ztId;

            this.PelriroAllgemeinDataLayer.InsertOrUpdateAdresse(conn, personAdresse.Adresse);
            this.PelriroAllgemeinDataLayer.InsertOrUpdatePersonAdresse(conn, personAdresse);
        }
    }
}
