/*
 * Helper for master data (Stammdaten) that resolves its services lazily from a service locator. It
 * also keeps per-instance lookup tables for Land, Bundesland, Kommunikationsmittel, Rechtsform and
 * Religion, each filled in full on its first lookup. It deletes and inserts or updates
 * Ansprechpartner together with their person-linked Kommunikation, Bankkonto and Adresse rows.
 * Most write operations come in pairs: the overload without a connection runs the connection
 * overload inside DatabaseConnectionsManager.ProcessWithinTransaction, so one call shares one
 * transaction. New rows get their ids from the GetLookupId methods of the data layer before they
 * are written, and deletes remove dependent and link rows before the rows they point to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Composite.Events;

using Daltetec.Framework.Shared.Core.SharedFunctions;
using Daltetec.Pelriro.Shared.Core.Allgemein;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Shared.Core.BasicServices;
using Daltetec.Framework.Shared.Core.AccessControl;
using Daltetec.Framework.Server.Core.Infrastructure;
using Daltetec.Pelriro.Server.Core.DataLayerInterfaces;

namespace Daltetec.Pelriro.Server.Modules.Allgemein.BasisStammdaten
{
    /// <summary>
    /// BasisStammdatenHelperBase class defines helper functions for BasisStammdaten related functionalities
    /// </summary>
    internal class BasisStammdatenHelperBase
    {
        /// <summary>
        /// Backing field for PelriroAllgemeinDataLayer property.
        /// </summary>
        private PelriroAllgemeinDataLayer _PelriroAllgemeinDataLayer;

        /// <summary>
        /// Backing field for ExceptionManager property.
        /// </summary>
        private IExceptionManager _ExceptionManager;

        /// <summary>
        /// Backing field for DatabaseConnectionsManager property.
        /// </summary>
        private IDatabaseConnectionsManager _DatabaseConnectionsManager;

        /// <summary>
        /// Backing field for TopicBasedClientManager property.
        /// </summary>
        private ITopicBasedClientManager _TopicBasedClientManager;

        /// <summary>
        /// Backing field for MitarbeiterId property.
        /// </summary>
        private int? _MitarbeiterId;

        /// <summary>
        /// Holds all Laender
        /// </summary>
        private Dictionary<int, LandPoco> _LaenderDic;

        /// <summary>
        /// Holds all Bundeslaender
        /// </summary>
        private Dictionary<int, BundeslandPoco> _BulDic;

        /// <summary>
        /// Holds all Kommunikationsmittel
        /// </summary>
        private Dictionary<int, KommunikationsmittelPoco> _KomMittelDic;

        /// <summary>
        /// Holds all Rechtsform
        /// </summary>
        private Dictionary<int, RechtsformPoco> _RechtsformDic;

        /// <summary>
        /// Holds all Religionen
        /// </summary>
        private Dictionary<int, ReligionPoco> _ReligionDic;

        #region Parent Objects
        /// <summary>
        /// Gets or sets the ServiceLocator.
        /// </summary>
        /// <value>The ServiceLocator.</value>
        protected IServiceLocator ServiceLocator { get; set; }
        #endregion

        #region Lazy Objects

        /// <summary>
        /// Gets the PelriroAllgemeinDataLayer.
        /// </summary>
        /// <value>The PelriroAllgemeinDataLayer.</value>
        protected PelriroAllgemeinDataLayer PelriroAllgemeinDataLayer
        {
            get
            {
                // The data layer is resolved from ServiceLocator on first access and then reused
                // for the life of this instance, so ServiceLocator must already be set, which the
                // constructor does.
                if (_PelriroAllgemeinDataLayer == null)
                {
                    _PelriroAllgemeinDataLayer = ServiceLocator.GetInstance<PelriroAllgemeinDataLayer>();
                }
                return _PelriroAllgemeinDataLayer;
            }
        }

        /// <summary>
        /// Gets a IExceptionManager object
        /// </summary>
        /// <value>The ExceptionManager.</value>
        protected IExceptionManager ExceptionManager
        {
            get
            {
                // Resolved once on first access and cached in the backing field, like the other
                // lazy service properties.
                if (_ExceptionManager == null)
                {
                    _ExceptionManager = ServiceLocator.GetInstance<IExceptionManager>();
                }
                return _ExceptionManager;
            }
        }

        /// <summary>
        /// Get the entry point to the data layer.
        /// </summary>
        /// <value>The <see cref="IDatabaseConnectionsManager"/> object from UnityContainer.</value>
        protected IDatabaseConnectionsManager DatabaseConnectionsManager
        {
            get
            {
                // Resolved on first access; every ProcessWithinTransaction call in this class goes
                // through this cached instance.
                if (_DatabaseConnectionsManager == null)
                {
                    _DatabaseConnectionsManager = ServiceLocator.GetInstance<IDatabaseConnectionsManager>();
                }
                return _DatabaseConnectionsManager;
            }
        }

        /// <summary>
        /// Get the service layer that derived in this class call other service layer methods.
        /// </summary>
        /// <value>The ITopicBasedClientManager object.</value>
        protected ITopicBasedClientManager TopicBasedClientManager
        {
            get
            {
                // Resolved on first access and then cached for later calls.
                if (_TopicBasedClientManager == null)
                {
                    _TopicBasedClientManager = ServiceLocator.GetInstance<ITopicBasedClientManager>();
                }
                return _TopicBasedClientManager;
            }
        }
        #endregion Lazy Objects

        #region Helper properties

        /// <summary>
        /// Gets or sets a value indicating whether [Dictionaries are initialized].
        /// </summary>
        /// <value><c>true</c> if [dictionaries initialized]; otherwise, <c>false</c>.</value>
        protected bool DictionariesInitialized { get; set; }

        /// <summary>
        /// Gets the MitarbeiterId.
        /// </summary>
        /// <value>The MitarbeiterId.</value>
        protected int MitarbeiterId
        {
            get
            {
                // The id is read once from the current principal and cached, so later changes of
                // the principal are not seen by this instance.
                if (!_MitarbeiterId.HasValue)
                {
                    IPrincipalCmc mitarbeiterP = ServiceLocator.GetInstance<IPrincipalCmc>();
                    // Element 0 of the principal's integer primary key is taken as the id; the
                    // cast throws InvalidCastException if the principal does not implement
                    // IPrimaryKeyInfo<int>.
                    _MitarbeiterId = ((IPrimaryKeyInfo<int>)mitarbeiterP.CurrentPrincipal)[0];
                }
                return _MitarbeiterId.Value;
            }
        }
        #endregion Helper properties

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="BasisStammdatenHelperBase"/> class.
        /// </summary>
        /// <param name="serviceLocator">The service locator.</param>
        public BasisStammdatenHelperBase(IServiceLocator serviceLocator)
        {
            // Every lazy property depends on this locator, so it is assigned before any of them
            // can be read.
            ServiceLocator = serviceLocator;
            DictionariesInitialized = false;
        }
        #endregion Constructor        

        #region Methods

        /// <summary>
        /// Gets the land by id.
        /// </summary>
        /// <param name="idLand">The id land.</param>
        /// <returns></returns>
        public LandPoco GetLand(int? idLand)
        {
            // A null id returns null at once and does not load the Land table.
            if (!idLand.HasValue)
            {
                return null;
            }
            if (_LaenderDic == null)
            {
                // The first real lookup loads every Land row and keys it by La_Id; ToDictionary
                // throws if two rows share an id, and the cache is not reloaded afterwards, so
                // rows added later are not found by this instance.
                _LaenderDic = PelriroAllgemeinDataLayer.GetAllLand().ToDictionary(la => la.La_Id);
            }
            LandPoco retval = null;
            // TryGetValue leaves retval null for an unknown id, so a missing Land gives null
            // rather than an exception.
            _LaenderDic.TryGetValue(idLand.Value, out retval);
            return retval;
        }

        /// <summary>
        /// Gets the bundesland by id.
        /// </summary>
        /// <param name="idBundesland">The id bundesland.</param>
        /// <returns></returns>
        public BundeslandPoco GetBundesland(int? idBundesland)
        {
            // A null id returns null without loading the table.
            if (!idBundesland.HasValue)
            {
                return null;
            }
            if (_BulDic == null)
            {
                // Loaded once on first use and keyed by Bul_Id; an id that is not found yields
                // null.
                _BulDic = PelriroAllgemeinDataLayer.GetAllBundesland().ToDictionary(bul => bul.Bul_Id);
            }
            BundeslandPoco retval = null;
            _BulDic.TryGetValue(idBundesland.Value, out retval);
            return retval;
        }

        /// <summary>
        /// Gets the kommunikationsmittel by id.
        /// </summary>
        /// <param name="idKomMittel">The id kom mittel.</param>
        /// <returns></returns>
        public KommunikationsmittelPoco GetKommunikationsmittel(int idKomMittel)
        {
            // The id is not nullable here, so every call, even one with id 0, loads the table on
            // first use; unknown ids return null.
            if (_KomMittelDic == null)
            {
                _KomMittelDic = PelriroAllgemeinDataLayer.GetAllKommunikationsmittel().ToDictionary(km => km.Kom_Mitt_Id);
            }
            KommunikationsmittelPoco retval = null;
            _KomMittelDic.TryGetValue(idKomMittel, out retval);
            return retval;
        }

        /// <summary>
        /// Gets the rechtsform by id.
        /// </summary>
        /// <param name="idRechtsform">The id rechtsform.</param>
        /// <returns></returns>
        public RechtsformPoco GetRechtsform(int idRechtsform)
        {
            if (_RechtsformDic == null)
            {
                // Keyed by idRechtsform; loaded once per instance and never refreshed.
                _RechtsformDic = PelriroAllgemeinDataLayer.GetAllRechtsform().ToDictionary(rf => rf.idRechtsform);
            }
            RechtsformPoco retval = null;
            _RechtsformDic.TryGetValue(idRechtsform, out retval);
            return retval;
        }

        /// <summary>
        /// Gets the religion by id.
        /// </summary>
        /// <param name="idReligion">The id religion.</param>
        /// <returns></returns>
        public ReligionPoco GetReligion(int idReligion)
        {
            if (_ReligionDic == null)
            {
                // Keyed by Rel_Id; the first call loads all religions, and later calls only read
                // the dictionary.
                _ReligionDic = PelriroAllgemeinDataLayer.GetAllReligion().ToDictionary(rf => rf.Rel_Id);
            }
            ReligionPoco retval = null;
            _ReligionDic.TryGetValue(idReligion, out retval);
            return retval;
        }

        /// <summary>
        /// Deletes the ansprechpartner.
        /// </summary>
        /// <param name="ansprechpartner">The ansprechpartner.</param>
        public void DeleteAnsprechpartner(List<AnsprechpartnerPoco> ansprechpartner)
        {
            // Runs the connection overload inside one transaction, so all deletes for the whole
            // list go through the same connection.
            DatabaseConnectionsManager.ProcessWithinTransaction(conn =>
            {
                DeleteAnsprechpartner(conn, ansprechpartner);
                return true;
            });
        }

        /// <summary>
        /// Deletes the ansprechpartner.
        /// </summary>
        /// <param name="conn">The conn.</param>
        /// <param name="ansprechpartner">The ansprechpartner.</param>
        public void DeleteAnsprechpartner(IDatabaseConnection conn, List<AnsprechpartnerPoco> ansprechpartner)
        {
            // A null or empty list returns without any database access.
            if (ansprechpartner == null)
            {
                return;
            }

            if (ansprechpartner.Count == 0)
            {
                return;
            }

            var personen = new List<PersonPoco>();
            var anreden = new List<AnredePoco>();
            var personalien = new List<PersonaliePoco>();
            var personKommunikationen = new List<PersonKommunikationPoco>();

            // Only entries that have both Person and Personalie are collected; any other entry is
            // skipped without notice.
            ansprechpartner.AllExecute(asp =>
                {
                    if ((asp.Person != null) && (asp.Personalie != null))
                    {
                        personen.Add(asp.Person);

                        personalien.Add(asp.Personalie);
                        // The Kommunikation links are read from the database by Ps_Id rather than
                        // taken from the entry, so links that were never loaded into the entry are
                        // still deleted.
                        personKommunikationen.AddRange(PelriroAllgemeinDataLayer.GetAllPersonKommunikationByPsId(conn, asp.Person.Ps_Id)); 

                        // An attached Anrede with AN_Id 0 counts as unsaved, so the stored Anrede
                        // is looked up by Ps_Id instead; if none is found, or it also has id 0, no
                        // Anrede is deleted for that person.
                        if ((asp.Anrede != null) && (asp.Anrede.AN_Id != 0))
                        {
                            anreden.Add(asp.Anrede);
                        }
                        else
                        {
                            var anrede = PelriroAllgemeinDataLayer.GetAllAnredeByPs_Id(conn, asp.Person.Ps_Id).FirstOrDefault();
                            if ((anrede != null) && (anrede.AN_Id != 0))
                            {
                                anreden.Add(anrede);
                            }
                        }
                    }
                }
            );
            // Dependent rows go first: Kommunikation links and their targets, then Anrede, then
            // Personalie, and Person last, because the others refer to its Ps_Id.
            if (personKommunikationen.Count > 0)
            {
                DeletePersonKommunikation(conn, personKommunikationen);
            }
            
            if (anreden.Count > 0)
            {
                PelriroAllgemeinDataLayer.DeletePreparedAnrede(conn, anreden);
            }

            // Unlike the calls above, these two run even when every entry was skipped and the
            // lists are empty.
            PelriroAllgemeinDataLayer.DeletePreparedPersonalie(conn, personalien);
            PelriroAllgemeinDataLayer.DeletePreparedPerson(conn, personen);
        }

        /// <summary>
        /// Deletes the person komunikation.
        /// </summary>
        /// <param name="personKommunikation">The person komunikation.</param>
        public void DeletePersonKommunikation(List<PersonKommunikationPoco> personKommunikation)
        {
            DatabaseConnectionsManager.ProcessWithinTransaction(conn =>
            {
                DeletePersonKommunikation(conn, personKommunikation);
                return true;
            });
        }

        /// <summary>
        /// Deletes the person komunikation.
        /// </summary>
        /// <param name="conn">The conn.</param>
        /// <param name="personKommunikation">The person komunikation.</param>
        public void DeletePersonKommunikation(IDatabaseConnection conn, List<PersonKommunikationPoco> personKommunikation)
        {
            // For each link, an attached Kommunikation with a non-zero Km_Id is used as it is;
            // otherwise the row is fetched by the link's Km_Id, and a link whose target is not
            // found adds nothing.
            var kommunikationen = new List<KommunikationPoco>();
            personKommunikation.AllExecute(aspKomm =>
                {
                    if ((aspKomm.Kommunikation != null) && (aspKomm.Kommunikation.Km_Id != 0))
                    {
                        kommunikationen.Add(aspKomm.Kommunikation);
                    }
                    else
                    {
                        var komm = PelriroAllgemeinDataLayer.GetAllKommunikation(conn, aspKomm.Km_Id).FirstOrDefault();
                        if (komm != null)
                        {
                            kommunikationen.Add(komm);
                        }
                    }
                });

            // The link rows are deleted before the Kommunikation rows they point to.
            PelriroAllgemeinDataLayer.DeletePreparedPersonKommunikation(conn, personKommunikation);
            PelriroAllgemeinDataLayer.DeletePreparedKommunikation(conn, kommunikationen);
        }

        /// <summary>
        /// Deletes the person bankkonten.
        /// </summary>
        /// <param name="conn">The conn.</param>
        /// <param name="personBankkonten">The person bankkonten.</param>
        public void DeletePersonBankkonto(IDatabaseConnection conn, List<PersonBankkontoPoco> personBankkonten)
        {
            // Same pattern as for Kommunikation: use the attached Bankkonto if its Bk_Id is
            // non-zero, otherwise fetch it by the link's Bk_Id.
            var bankkonten = new List<BankkontoPoco>();
            personBankkonten.AllExecute(persBK =>
            {
                if ((persBK.Bankkonto != null) && (persBK.Bankkonto.Bk_Id != 0))
                {
                    bankkonten.Add(persBK.Bankkonto);
                }
                else
                {
                    var bk = PelriroAllgemeinDataLayer.GetAllBankkonto(conn, persBK.Bk_Id).FirstOrDefault();
                    if (bk != null)
                    {
                        bankkonten.Add(bk);
                    }
                }
            });

            // The link rows are removed before the Bankkonto rows they reference.
            PelriroAllgemeinDataLayer.DeletePreparedPersonBankkonto(conn, personBankkonten);
            PelriroAllgemeinDataLayer.DeletePreparedBankkonto(conn, bankkonten);
        }

        /// <summary>
        /// Deletes the person Adresse persons.
        /// </summary>
        /// <param name="conn">The conn.</param>
        /// <param name="personAdressen">The person adressen.</param>
        public void DeletePersonAdresse(IDatabaseConnection conn, List<PersonAdressePoco> personAdressen)
        {
            // Collects the Adresse of each link, either as attached with a non-zero Adr_Id or
            // fetched from the database by the link's Adr_Id.
            var adressen = new List<AdressePoco>();
            personAdressen.AllExecute(persAdr =>
            {
                if ((persAdr.Adresse != null) && (persAdr.Adresse.Adr_Id != 0))
                {
                    adressen.Add(persAdr.Adresse);
                }
                else
                {
                    var bk = PelriroAllgemeinDataLayer.GetAllAdresse(conn, persAdr.Adr_Id).FirstOrDefault();
                    if (bk != null)
                    {
                        adressen.Add(bk);
                    }
                }
            });

            // The PersonAdresse links are deleted first, then the Adresse rows.
            PelriroAllgemeinDataLayer.DeletePreparedPersonAdresse(conn, personAdressen);
            PelriroAllgemeinDataLayer.DeletePreparedAdresse(conn, adressen);

        }

        /// <summary>
        /// Insert or update ansprechpartner.
        /// </summary>
        /// <param name="ansprechpartnerList">The ansprechpartner list.</param>
        /// <returns>list of ansechpartners</returns>
        public IEnumerable<AnsprechpartnerPoco> InsertOrUpdateAnsprechpartner(List<AnsprechpartnerPoco> ansprechpartnerList)
        {
            // Assigned inside the transaction delegate; it stays null only if that delegate never
            // runs.
            IEnumerable<AnsprechpartnerPoco> newAsp = null;
            DatabaseConnectionsManager.ProcessWithinTransaction(conn =>
            {
                newAsp = InsertOrUpdateAnsprechpartner(conn, ansprechpartnerList);
                return true;
            });
            return newAsp;
        }

        /// <summary>
        /// Insert or update ansprechpartner.
        /// </summary>
        /// <param name="conn">The conn.</param>
        /// <param name="ansprechpartnerList">The ansprechpartner list.</param>
        /// <returns>list of ansechpartner</returns>
        public IEnumerable<AnsprechpartnerPoco> InsertOrUpdateAnsprechpartner(IDatabaseConnection conn, List<AnsprechpartnerPoco> ansprechpartnerList)
        {
            // A null list is returned as null and an empty list as the same empty list, with no
            // database access.
            if (ansprechpartnerList == null)
            {
                return ansprechpartnerList;
            }

            if (ansprechpartnerList.Count == 0)
            {
                return ansprechpartnerList;
            }

            // Results are collected in new objects rather than by changing the input list,
            // although the id fields of the input entries are still filled in below.
            var newAspList = new List<AnsprechpartnerPoco>();
            ansprechpartnerList.AllExecute(asp =>
                {
                    if ((asp.Person != null) && (asp.Personalie != null))
                    {

                        // The result copies UniqueKey so callers can match outputs to inputs; for
                        // example, with three inputs where one lacks a Personalie, two results
                        // come back.
                        var retPoco = new AnsprechpartnerPoco();
                        retPoco.UniqueKey = asp.UniqueKey;
                        // Ps_Id 0 marks a new person, whose id is drawn from the lookup before the
                        // insert; .Value throws InvalidOperationException if the lookup returns no
                        // id.
                        if (asp.Person.Ps_Id == 0)
                        {
                            asp.Person.Ps_Id = PelriroAllgemeinDataLayer.GetLookupIdPerson(conn, false).Value;
                        }

                        if (asp.Personalie.Pl_Id == 0)
                        {
                            asp.Personalie.Pl_Id = PelriroAllgemeinDataLayer.GetLookupIdPersonalie(conn, false).Value;
                        }
                        // Links the Personalie to the person id, which may only have been assigned
                        // just above, before either row is written.
                        asp.Personalie.Ps_Id = asp.Person.Ps_Id;

                        retPoco.Person = PelriroAllgemeinDataLayer.InsertOrUpdatePerson(conn, asp.Person);
                        retPoco.Personalie = PelriroAllgemeinDataLayer.InsertOrUpdatePersonalie(conn, asp.Personalie);
                        // The Anrede is optional; when present it is tied to the person and gets a
                        // new AN_Id if its id is still 0.
                        if (asp.Anrede != null)
                        {
                            asp.Anrede.Ps_Id = asp.Person.Ps_Id;
                            if (asp.Anrede.AN_Id == 0)
                            {
                                asp.Anrede.AN_Id = PelriroAllgemeinDataLayer.GetLookupIdAnrede(conn, false).Value;
                            }
                            retPoco.Anrede = PelriroAllgemeinDataLayer.InsertOrUpdateAnrede(conn, asp.Anrede);
                        }
                        // Each link gets the person's Ps_Id before saving, because
                        // InsertOrUpdatePersonKommunikation only prepares Kommunikation rows for
                        // links with a non-zero Ps_Id.
                        if (asp.PersonKommunikations != null)
                        {
                            asp.PersonKommunikations.AllExecute(pk =>
                                {
                                    pk.Ps_Id = asp.Person.Ps_Id;
                                });

                            retPoco.PersonKommunikations = InsertOrUpdatePersonKommunikation(conn, asp.PersonKommunikations).ToList();
                        }

                        newAspList.Add(retPoco);
                    }
                });
            return newAspList;
        }

        /// <summary>
        /// Insert or update person kommunikation.
        /// </summary>
        /// <param name="personKommunikationen">The person kommunikationen.</param>
        /// <returns>list of personkommunikationen</returns>
        public IEnumerable<PersonKommunikationPoco> InsertOrUpdatePersonKommunikation(List<PersonKommunikationPoco> personKommunikationen)
        {
            IEnumerable<PersonKommunikationPoco> newPK = null;

            DatabaseConnectionsManager.ProcessWithinTransaction(conn =>
            {
                newPK = InsertOrUpdatePersonKommunikation(conn, personKommunikationen);
                return true;
            });

            return newPK;
        }


        /// <summary>
        /// Insert or update person komm.
        /// </summary>
        /// <param name="conn">The conn.</param>
        /// <param name="personKommunikationen">The person kommunikationen.</param>
        /// <returns></returns>
        public IEnumerable<PersonKommunikationPoco> InsertOrUpdatePersonKommunikation(IDatabaseConnection conn, List<PersonKommunikationPoco> personKommunikationen)
        {
            // A null or empty list is returned unchanged and nothing is written.
            if ((personKommunikationen == null) || (personKommunikationen.Count == 0))
            {
                return personKommunikationen;
            }

            var kommunikationen = new List<KommunikationPoco>();
            personKommunikationen.AllExecute(pk =>
            {
                // A link contributes its Kommunikation only if Ps_Id and Zt_Id are non-zero and a
                // Kommunikation is attached; a new Km_Id is set on both the link and the
                // Kommunikation so the two match.
                if ((pk.Ps_Id != 0) && (pk.Zt_Id != 0) && (pk.Kommunikation != null))
                {
                    if (pk.Km_Id == 0)
                    {
                        pk.Km_Id = PelriroAllgemeinDataLayer.GetLookupIdKommunikation(conn, false).Value;
                        pk.Kommunikation.Km_Id = pk.Km_Id;
                    }
                    kommunikationen.Add(pk.Kommunikation);
                }
            });

            // The Kommunikation rows are written before the link rows. The whole input list is
            // passed to the link write, including links that were skipped above.
            var newKom = PelriroAllgemeinDataLayer.InsertOrUpdatePreparedKommunikation(conn, kommunikationen).ToList();
            var newPk = PelriroAllgemeinDataLayer.InsertOrUpdatePreparedPersonKommunikation(conn, personKommunikationen).ToList();

            if (newPk.Count() > 0)
            {
                // Each returned link gets its Kommunikation back by matching Km_Id. For example, a
                // link with Km_Id 42 gets the written Kommunikation with Km_Id 42, or null if that
                // Kommunikation was not part of this batch.
                newPk.AllExecute(pkPoco =>
                {
                    pkPoco.Kommunikation = newKom.Where(kom => kom.Km_Id == pkPoco.Km_Id).FirstOrDefault();
                });
            }
            
            return newPk;
        }

        /// <summary>
        /// Insert or update person bankkonto
        /// </summary>
        /// <param name="conn">The conn.</param>
        /// <param name="personBankkonten">The person bankkonten.</param>
        /// <returns>list of personbankkonten</returns>
        public IEnumerable<PersonBankkontoPoco> InsertOrUpdatePersonBankkonto(IDatabaseConnection conn, List<PersonBankkontoPoco> personBankkonten)
        {
            // A null or empty list is returned unchanged without a database call.
            if ((personBankkonten == null) || (personBankkonten.Count == 0))
            {
                return personBankkonten;
            }

            var bankkonten = new List<BankkontoPoco>();
            personBankkonten.AllExecute(pBk =>
                {
                    // Requires a non-zero Ps_Id and Zt_Id and an attached Bankkonto; a Bk_Id of 0
                    // gets a new id, copied into the Bankkonto so the link and its target agree.
                    if ((pBk.Ps_Id != 0) && (pBk.Zt_Id != 0) && (pBk.Bankkonto != null))
                    {
                        if (pBk.Bk_Id == 0)
                        {
                            pBk.Bk_Id = PelriroAllgemeinDataLayer.GetLookupIdBankkonto(conn, false).Value;
                            pBk.Bankkonto.Bk_Id = pBk.Bk_Id;
                        }
                        bankkonten.Add(pBk.Bankkonto);
                    }
                }
            );

            // The Bankkonto rows are written first, then all link rows from the input list.
            var newBankkonto = PelriroAllgemeinDataLayer.InsertOrUpdatePreparedBankkonto(conn, bankkonten).ToList();
            var newPbk = PelriroAllgemeinDataLayer.InsertOrUpdatePreparedPersonBankkonto(conn, personBankkonten).ToList();

            if (newPbk.Count() > 0)
            {
                newPbk.AllExecute(pkPoco =>
                    {
                        // Attaches the written Bankkonto with the same Bk_Id to each returned
                        // link; if there is none in this batch, Bankkonto is set to null.
                        pkPoco.Bankkonto = newBankkonto.Where(bk => bk.Bk_Id == pkPoco.Bk_Id).FirstOrDefault();
                    }
                );
            }

            return newPbk;
        }

        /// <summary>
        /// Inserts the or update person Adresse Person.
        /// </summary>
        /// <param name="conn">The conn.</param>
        /// <param name="personAdressen">The person adressen.</param>
        /// <returns></returns>
        public IEnumerable<PersonAdressePoco> InsertOrUpdatePersonAdresse(IDatabaseConnection conn, List<PersonAdressePoco> personAdressen)
        {
            // A null or empty list is returned as it is.
            if ((personAdressen == null) || (personAdressen.Count == 0))
            {
                return personAdressen;
            }

            var Adressen = new List<AdressePoco>();
            personAdressen.AllExecute(pAdr =>
                {
                    // Same rule as for Bankkonto: non-zero Ps_Id and Zt_Id and an attached Adresse
                    // are required, and a missing Adr_Id is drawn from the lookup and copied into
                    // the Adresse.
                    if ((pAdr.Ps_Id != 0) && (pAdr.Zt_Id != 0) && (pAdr.Adresse != null))
                    {
                        if (pAdr.Adr_Id == 0)
                        {
                            pAdr.Adr_Id = PelriroAllgemeinDataLayer.GetLookupIdAdresse(conn, false).Value;
                            pAdr.Adresse.Adr_Id = pAdr.Adr_Id;
                        }
                        Adressen.Add(pAdr.Adresse);
                    }
                }
            );

            // The Adresse rows are saved before the PersonAdresse links that reference them.
            var newAdresse = PelriroAllgemeinDataLayer.InsertOrUpdatePreparedAdresse(conn, Adressen).ToList();
            var newPba = PelriroAllgemeinDataLayer.InsertOrUpdatePreparedPersonAdresse(conn, personAdressen).ToList();

            if (newPba.Count() > 0)
            {
                newPba.AllExecute(pkPoco =>
                {
                    // Each returned link gets the saved Adresse whose Adr_Id matches, or null if
                    // it was not part of this batch.
                    pkPoco.Adresse = newAdresse.Where(bk => bk.Adr_Id == pkPoco.Adr_Id).FirstOrDefault();
                }
                );
            }

            return newPba;
        }


        /// <summary>
        /// Creates the new zeitraum.
        /// </summary>
        /// <param name="conn">The conn.</param>
        /// <returns></returns>
        protected ZeitraumPoco CreateNewZeitraum(IDatabaseConnection conn)
        {
            // The default period covers the current calendar year by local time: for year Y it
            // runs from 1 January Y to 31 December Y, both at midnight.
            return CreateNewZeitraum(conn, new DateTime(DateTime.Now.Year, 1, 1), new DateTime(DateTime.Now.Year, 12, 31));
        }

        /// <summary>
        /// Creates the new zeitraum.
        /// </summary>
        /// <param name="conn">The conn.</param>
        /// <param name="ztVon">The zt von.</param>
        /// <param name="ztBis">The zt bis.</param>
        /// <returns></returns>
        protected ZeitraumPoco CreateNewZeitraum(IDatabaseConnection conn, DateTime ztVon, DateTime ztBis)
        {
            var newZt = new ZeitraumPoco();
            // Only a new id is drawn from the lookup; the Zeitraum is not stored here, so the
            // caller has to write it.
            newZt.Zt_Id = PelriroAllgemeinDataLayer.GetLookupIdZeitraum(conn, false).Value;
            newZt.Zt_Von = ztVon;
            newZt.Zt_Bis = ztBis;
            return newZt; 
        }

        /// <summary>
        /// Gets the cache value.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="dic">The dic.</param>
        /// <param name="id">The id.</param>
        /// <param name="func">The func.</param>
        /// <returns></returns>
        protected static T GetCacheValue<TKey, T>(Dictionary<TKey, T> dic, TKey id, Func<T> func)
        {
            // A null dictionary makes func supply the value; a non-null dictionary without the key
            // returns default(T) and never calls func. For example, an empty int dictionary
            // returns 0 for any id.
            T retValue = default(T);
            if (dic != null)
            {
                dic.TryGetValue(id, out retValue);
            }
            else
            {
                retValue = func();
            }
            return retValue;
        }
        #endregion Methods
        
    }
}
