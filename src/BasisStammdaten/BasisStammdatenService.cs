/*
 * Serves master data over WCF: lookup tables, person sub-records, banks, tax offices,
 * municipalities and extended users. Lookup reads go straight to the data layer. A null template
 * returns every row; any other template filters by it. Most writes open a token with
 * TransactionManager.GetConnection(true), pass token.Connection to a helper and dispose the token
 * when the using block ends, even if the helper throws. Bank, tax office and extended-user calls
 * use helpers cached on the instance, municipality and person sub-record calls build a new helper
 * per call, and extended-user calls open their own connection from the connections manager.
 */
using Microsoft.Practices.ServiceLocation;
using Daltetec.Framework.Server.Core.DataAccess;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Shared.Core.BasicServices;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using Daltetec.Pelriro.Server.Core.DataLayerInterfaces;
using Daltetec.Pelriro.Shared.Core.Allgemein;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.IO;


namespace Daltetec.Pelriro.Server.Modules.Allgemein.BasisStammdaten
{
    /// <summary>
    /// With ConcurrencyMode.Multiple, WCF may run several calls on one instance at the same time,
    /// so the cached fields below are read and written by concurrent calls.
    /// </summary>
    [ServiceBehavior(ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class BasisStammdatenService : IModuleServiceContract, IBasisStammdatenService
    {
        /// <summary>
        /// Resolved once in the constructor and then shared by every lookup read and by
        /// GetAllFinanzamtBezirk.
        /// </summary>
        PelriroAllgemeinDataLayer _PelriroAllgemeinDataLayer;
        BasisStammdatenDataWatcher _DataWatcher;

        IDatabaseConnectionsManager _DatabaseConnectionsManager;
        /// <summary>
        /// Backing field for TransactionManager; it stays null until the first call that needs a
        /// connection token.
        /// </summary>
        ITransactionManager<IDatabaseConnection> _TransactionManager;
                

        /// <summary>
        /// Backing fields for the lazily built helpers; each stays null until its property is first
        /// read.
        /// </summary>
        BasisStammdatenHelperGemeinde _GemeindeHelper;
        BasisStammdatenHelperBank _BankHelper;
        BasisStammdatenHelperFinanzamt _FinanzamtHelper;
        BasisStammdatenHelperPerson _PersonHelper;

        /// <summary>
        /// Every helper and the transaction manager are built or resolved from this locator, so it
        /// must be assigned before any other member runs.
        /// </summary>
        protected IServiceLocator ServiceLocator { get; private set; }
        protected IExceptionManager _ExceptionManager { get; set; }

        /// <summary>
        /// Resolved on first access rather than in the constructor, so an instance that only serves
        /// reads never asks the locator for a transaction manager.
        /// </summary>
        protected ITransactionManager<IDatabaseConnection> TransactionManager
        {
            get
            {
                // Once resolved, later calls return the cached instance and do not consult the
                // locator again.
                if (_TransactionManager == null)
                {
                    _TransactionManager = ServiceLocator.GetInstance<ITransactionManager<IDatabaseConnection>>();
                }

                return _TransactionManager;
            }
        }

        /// <summary>
        /// Created on first access with the shared locator and reused for the rest of this
        /// instance's lifetime.
        /// </summary>
        internal BasisStammdatenHelperGemeinde GemeindeHelper
        {
            get
            {
                if (_GemeindeHelper == null)
                {
                    _GemeindeHelper = new BasisStammdatenHelperGemeinde(ServiceLocator);
                }
                return _GemeindeHelper;
            }
        }

        /// <summary>
        /// Cached like the other helpers; every bank method below goes through this one instance.
        /// </summary>
        internal BasisStammdatenHelperBank BankHelper
        {
            get
            {
                if (_BankHelper == null)
                {
                    _BankHelper = new BasisStammdatenHelperBank(ServiceLocator);
                }
                return _BankHelper;
            }
        }
               
        /// <summary>
        /// Cached helper; every tax office method except GetAllFinanzamtBezirk delegates to it.
        /// </summary>
        internal BasisStammdatenHelperFinanzamt FinanzamtHelper
        {
            get {
                if (_FinanzamtHelper == null)
                {
                    _FinanzamtHelper = new BasisStammdatenHelperFinanzamt(ServiceLocator);
                }
                return _FinanzamtHelper;
            }
        }

        /// <summary>
        /// Cached helper; it serves all extended-user calls, both reads and writes.
        /// </summary>
        internal BasisStammdatenHelperPerson PersonHelper
        {
            get
            {
                if(_PersonHelper == null)
                {
                    _PersonHelper = new BasisStammdatenHelperPerson(ServiceLocator);
                }
                return _PersonHelper;
            }
        }

        /// <summary>
        /// The exception manager, data layer and connections manager are resolved here, so a
        /// missing registration for any of them surfaces when the service is constructed, not on a
        /// later call.
        /// </summary>
        public BasisStammdatenService(IServiceLocator serviceLocator)
        {
            // Must come first, because the following lines read the ServiceLocator property this
            // assigns.
            this.ServiceLocator = serviceLocator;
            this._ExceptionManager = ServiceLocator.GetInstance<IExceptionManager>();
            this._PelriroAllgemeinDataLayer = ServiceLocator.GetInstance<PelriroAllgemeinDataLayer>();
            // Receives the constructor argument directly, which is the same object just stored in
            // ServiceLocator.
            this._DataWatcher = new BasisStammdatenDataWatcher(serviceLocator);
            this._DatabaseConnectionsManager = ServiceLocator.GetInstance<IDatabaseConnectionsManager>();
        }

        #region Stammdaten

        /// <summary>
        /// Every lookup in this region follows the same pattern: null template gives the full
        /// table, otherwise the template match. ToList makes sure the data layer's sequence is
        /// fully read before the list is returned to the caller.
        /// </summary>
        public List<BundeslandPoco> GetBundeslaender(BundeslandPoco template)
        {
            if (template == null)
            {
                return _PelriroAllgemeinDataLayer.GetAllBundesland().ToList();
            }
            return _PelriroAllgemeinDataLayer.GetBundeslandByTemplate(template).ToList();
        }

        public List<KommunikationsmittelPoco> GetKommunikationsmittel(KommunikationsmittelPoco template)
        {
            if (template == null)
            {
                return _PelriroAllgemeinDataLayer.GetAllKommunikationsmittel().ToList();
            }
            return _PelriroAllgemeinDataLayer.GetKommunikationsmittelByTemplate(template).ToList();
        }

        public List<LandPoco> GetLaender(LandPoco template)
        {
            if (template == null)
            {
                return _PelriroAllgemeinDataLayer.GetAllLand().ToList();
            }
            return _PelriroAllgemeinDataLayer.GetLandByTemplate(template).ToList();
        }

        public List<OrtPoco> GetOrte(OrtPoco template)
        {
            if (template == null)
            {
                return _PelriroAllgemeinDataLayer.GetAllOrt().ToList();
            }
            return _PelriroAllgemeinDataLayer.GetOrtByTemplate(template).ToList();
        }

        public List<AnredeschluesselPoco> GetAnredeschluessel(AnredeschluesselPoco template)
        {
            if (template == null)
            {
                return _PelriroAllgemeinDataLayer.GetAllAnredeschluessel().ToList();
            }
            return _PelriroAllgemeinDataLayer.GetAnredeschluesselByTemplate(template).ToList();
        }

        public List<RechtsformPoco> GetRechtsformen(RechtsformPoco template)
        {
            if (template == null)
            {
                return _PelriroAllgemeinDataLayer.GetAllRechtsform().ToList();
            }
            return _PelriroAllgemeinDataLayer.GetRechtsformByTemplate(template).ToList();
        }

        public List<ReligionPoco> GetReligionen(ReligionPoco template)
        {
            if (template == null)
            {
                return _PelriroAllgemeinDataLayer.GetAllReligion().ToList();
            }
            return _PelriroAllgemeinDataLayer.GetReligionByTemplate(template).ToList();
        }

        #endregion

        #region Personen

        /// <summary>
        /// Builds a new base helper for each call and gives it the token's connection; the token is
        /// disposed once the helper returns or throws.
        /// </summary>
        public void DeletePersonKommunikation(List<PersonKommunikationPoco> personKommunikation)
        {
            using (var token = TransactionManager.GetConnection(true))
            {
                var helper = new BasisStammdatenHelperBase(ServiceLocator);
                helper.DeletePersonKommunikation(token.Connection, personKommunikation);
            }
        }

        public void DeleteAnsprechpartner(List<AnsprechpartnerPoco> ansprechpartner)
        {
            using (var token = TransactionManager.GetConnection(true))
            {
                var helper = new BasisStammdatenHelperBase(ServiceLocator);
                helper.DeleteAnsprechpartner(token.Connection, ansprechpartner);
            }
        }

        /// <summary>
        /// ToList runs inside the using block, so the helper's result is fully enumerated while the
        /// connection token is still open.
        /// </summary>
        public List<AnsprechpartnerPoco> InsertOrUpdateAnsprechpartner(List<AnsprechpartnerPoco> ansprechpartner)
        {
            using (var token = TransactionManager.GetConnection(true))
            {
                var helper = new BasisStammdatenHelperBase(ServiceLocator);
                return helper.InsertOrUpdateAnsprechpartner(token.Connection, ansprechpartner).ToList();
            }
        }

        /// <summary>
        /// Same flow as InsertOrUpdateAnsprechpartner: materialize inside the using block, then
        /// release the token.
        /// </summary>
        public List<PersonKommunikationPoco> InsertOrUpdatePersonKommunikation(List<PersonKommunikationPoco> personKommunikationen)
        {
            using (var token = TransactionManager.GetConnection(true))
            {
                var helper = new BasisStammdatenHelperBase(ServiceLocator);
                return helper.InsertOrUpdatePersonKommunikation(token.Connection, personKommunikationen).ToList();
            }
        }

        /// <summary>
        /// Like the other person deletes, this does not check the list for null or empty here and
        /// passes it straight to the helper.
        /// </summary>
        public void DeletePersonBankkonto(List<PersonBankkontoPoco> personBankkonten)
        {
            using (var token = TransactionManager.GetConnection(true))
            {
                var helper = new BasisStammdatenHelperBase(ServiceLocator);
                helper.DeletePersonBankkonto(token.Connection, personBankkonten);
            }
        }

        public List<PersonBankkontoPoco> InsertOrUpdatePersonBankkonto(List<PersonBankkontoPoco> personBankkonten)
        {
            using (var token = TransactionManager.GetConnection(true))
            {
                var helper = new BasisStammdatenHelperBase(ServiceLocator);
                return helper.InsertOrUpdatePersonBankkonto(token.Connection, personBankkonten).ToList();
            }
        }

        public void DeletePersonAdresse(List<PersonAdressePoco> personAdressen)
        {
            using (var token = TransactionManager.GetConnection(true))
            {
                var helper = new BasisStammdatenHelperBase(ServiceLocator);
                helper.DeletePersonAdresse(token.Connection, personAdressen);
            }
        }

        public List<PersonAdressePoco> InsertOrUpdatePersonAdresse(List<PersonAdressePoco> personAdressen)
        {
            using (var token = TransactionManager.GetConnection(true))
            {
                var helper = new BasisStammdatenHelperBase(ServiceLocator);
                return helper.InsertOrUpdatePersonAdresse(token.Connection, personAdressen).ToList();
            }
        }

        #endregion

        #region Bank

        /// <summary>
        /// The complete flag is passed through unchanged; no connection token is opened here, so
        /// the helper does its own data access.
        /// </summary>
        public List<BankPoco> GetAllBank(bool complete)
        {
            return BankHelper.GetAllBank(complete);
        }

        /// <summary>
        /// The returned stream comes straight from the helper; this method opens no token.
        /// </summary>
        public Stream GetAllBankAsStream(bool complete)
        {
            return BankHelper.GetAllBankAsStream(complete);
        }

        public List<BankBasisPoco> GetAllBundesbank()
        {
            return BankHelper.GetAllBundesbank();
        }

        /// <summary>
        /// Read-only check that is passed on to the bank helper without a connection token.
        /// </summary>
        public bool ContainBankkontos(BankPoco bankPoco)
        {
            return BankHelper.ContainBankkontos(bankPoco);
        }

        /// <summary>
        /// An id of 0 means no bank and returns null without touching the helper. For example,
        /// GetBank(0, true) gives null, while GetBank(5, false) asks the helper for bank 5.
        /// </summary>
        public BankPoco GetBank(int idBank, bool cloned)
        {
            if (idBank == 0)
            {
                return null;
            }
            return BankHelper.GetBank(idBank, cloned);
        }

        /// <summary>
        /// The bank helper takes the poco first and the connection second, the reverse of the
        /// person and municipality helpers.
        /// </summary>
        public BankPoco InsertOrUpdateBank(BankPoco bankPoco)
        {
            using (var token = TransactionManager.GetConnection(true))
            {
                return BankHelper.InsertOrUpdateBank(bankPoco, token.Connection);
            }
        }

        /// <summary>
        /// A null bank returns before any token is opened; unlike DeleteFinanzamt, an id of 0 is
        /// not checked here.
        /// </summary>
        public void DeleteBank(BankPoco bank)
        {
            if (bank == null)
                return;
            using (var token = TransactionManager.GetConnection(true))
            {
                BankHelper.DeleteBank(bank, token.Connection);
            }
        }

        /// <summary>
        /// Null input returns early, so no connection token is opened for it.
        /// </summary>
        public void DeleteBankKommunikation(BankKommunikationPoco bankKommunikation)
        {
            if (bankKommunikation == null)
                return;
            using (var token = TransactionManager.GetConnection(true))
            {
                BankHelper.DeleteBankKommunikation(bankKommunikation, token.Connection);
            }
        }

        public void DeleteBankAnsprechpartner(BankAnsprechpartnerPoco bankAnsprechpartner)
        {
            if (bankAnsprechpartner == null)
                return;
            using (var token = TransactionManager.GetConnection(true))
            {
                BankHelper.DeleteBankAnsprechpartner(bankAnsprechpartner, token.Connection);
            }
        }

        #endregion

        #region Finanzamt

        public Stream GetAllFinanzamtAsStream(bool complete)
        {
            return FinanzamtHelper.GetAllFinanzamtAsStream(complete);
        }

        public List<FinanzamtPoco> GetAllFinanzamt()
        {
            return FinanzamtHelper.GetAllFinanzamt();
        }

        /// <summary>
        /// Same id-0 rule as GetBank: GetFinanzamt(0, …) returns null without a helper call.
        /// </summary>
        public FinanzamtPoco GetFinanzamt(int finanzamtId, bool cloned)
        {
            if (finanzamtId == 0)
            {
                return null;
            }
            return FinanzamtHelper.GetFinanzamt(finanzamtId, cloned);
        }

        /// <summary>
        /// The result is returned from inside the using block, so the token is disposed only after
        /// the helper has produced it.
        /// </summary>
        public FinanzamtPoco InsertOrUpdateFinanzamt(FinanzamtPoco finanzamtPoco)
        {
            using (var token = TransactionManager.GetConnection(true))
            {
                return FinanzamtHelper.InsertOrUpdateFinanzamt(finanzamtPoco, token.Connection);
            }
        }

        /// <summary>
        /// Returns without a connection both for null and for an unsaved tax office with
        /// IdFinanzamt 0, so deleting a new, never-stored record does nothing.
        /// </summary>
        public void DeleteFinanzamt(FinanzamtPoco finanzamtPoco)
        {
            if (finanzamtPoco == null || finanzamtPoco.IdFinanzamt == 0)
                return;
            using (var token = TransactionManager.GetConnection(true))
            {
                FinanzamtHelper.DeleteFinanzamt(finanzamtPoco, token.Connection);
            }
        }

        /// <summary>
        /// Only a null check applies here; there is no id test as in DeleteFinanzamt.
        /// </summary>
        public void DeleteFinanzamtBankkonto(FinanzamtBankkontoPoco finanzamtBankkontoPoco)
        {
            if (finanzamtBankkontoPoco == null)
                return;
            using (var token = TransactionManager.GetConnection(true))
            {
                FinanzamtHelper.DeleteFinanzamtBankkonto(finanzamtBankkontoPoco, token.Connection);
            }
        }

        public void DeleteFinanzamtKommunikation(FinanzamtKommunikationPoco finanzamtKommunikationPoco)
        {
            if (finanzamtKommunikationPoco == null)
                return;
            using (var token = TransactionManager.GetConnection(true))
            {
                FinanzamtHelper.DeleteFinanzamtKommunikation(finanzamtKommunikationPoco, token.Connection);
            }
        }

        public void DeleteFinanzamtAnsprechpartner(FinanzamtAnsprechpartnerPoco finanzamtAnsprechpartnerPoco)
        {
            if (finanzamtAnsprechpartnerPoco == null)
                return;
            using (var token = TransactionManager.GetConnection(true))
            {
                FinanzamtHelper.DeleteFinanzamtAnsprechpartner(finanzamtAnsprechpartnerPoco, token.Connection);
            }
        }

        /// <summary>
        /// Reads the district table directly from the data layer, without the tax office helper or
        /// a connection token.
        /// </summary>
        public List<FinanzamtBezirkPoco> GetAllFinanzamtBezirk()
        {
            return _PelriroAllgemeinDataLayer.GetAllFinanzamtBezirk().ToList();
        }

        #endregion

        #region Gemeinde

        /// <summary>
        /// Builds a fresh municipality helper for each call instead of reading the cached
        /// GemeindeHelper property.
        /// </summary>
        public List<GemeindePoco> GetAllGemeinde(bool complete)
        {
            var gemeindeHelper = new BasisStammdatenHelperGemeinde(ServiceLocator);
            return gemeindeHelper.GetAllGemeinde(complete).ToList();
        }

        public Stream GetAllGemeindeAsStream(bool complete)
        {
            var gemeindeHelper = new BasisStammdatenHelperGemeinde(ServiceLocator);
            return gemeindeHelper.GetAllGemeindeAsStream(complete);
        }

        /// <summary>
        /// No id-0 short-circuit here, unlike GetBank and GetFinanzamt: the id is always passed on
        /// to the helper.
        /// </summary>
        public GemeindePoco GetGemeinde(int idGemeinde, bool complete)
        {
            var gemeindeHelper = new BasisStammdatenHelperGemeinde(ServiceLocator);
            return gemeindeHelper.GetGemeinde(idGemeinde, complete);
        }

        /// <summary>
        /// There is no null guard in this method: a null record is passed inside the open token to
        /// the helper.
        /// </summary>
        public void DeleteGemeindeKommunikation(GemeindeKommunikationPoco gemeindeKommunikationen)
        {
            using (var token = TransactionManager.GetConnection(true))
            {
                var gemeindeHelper = new BasisStammdatenHelperGemeinde(ServiceLocator);
                gemeindeHelper.DeleteGemeindeKommunikation(token.Connection, gemeindeKommunikationen);
            }
        }

        /// <summary>
        /// The service method takes a single address but calls the helper's DeleteGemeindeAdressen.
        /// </summary>
        public void DeleteGemeindeAdresse(GemeindeAdressePoco gemeindeAdressen)
        {
            using (var token = TransactionManager.GetConnection(true))
            {
                var gemeindeHelper = new BasisStammdatenHelperGemeinde(ServiceLocator);
                gemeindeHelper.DeleteGemeindeAdressen(token.Connection, gemeindeAdressen);
            }
        }

        /// <summary>
        /// A new helper deletes the municipality on the token's connection; handling of dependent
        /// records is left to the helper.
        /// </summary>
        public void DeleteGemeinde(GemeindePoco gemeinden)
        {
            using (var token = TransactionManager.GetConnection(true))
            {
                var gemeindeHelper = new BasisStammdatenHelperGemeinde(ServiceLocator);
                gemeindeHelper.DeleteGemeinde(token.Connection, gemeinden);
            }
        }

        /// <summary>
        /// Same pattern as the other municipality deletes: a fresh helper and an open token for
        /// each call.
        /// </summary>
        public void DeleteGemeindeAnsprechpartner(GemeindeAnsprechpartnerPoco gemeindeAnsprechpartner)
        {
            using (var token = TransactionManager.GetConnection(true))
            {
                var gemeindeHelper = new BasisStammdatenHelperGemeinde(ServiceLocator);
                gemeindeHelper.DeleteGemeindeAnsprechpartner(token.Connection, gemeindeAnsprechpartner);
            }
        }

        public void DeleteGemeindeBankkonto(GemeindeBankkontoPoco gemeindeBankkonten)
        {
            using (var token = TransactionManager.GetConnection(true))
            {
                var gemeindeHelper = new BasisStammdatenHelperGemeinde(ServiceLocator);
                gemeindeHelper.DeleteGemeindeBankkonto(token.Connection, gemeindeBankkonten);
            }
        }

        /// <summary>
        /// The tax-rate record is passed to a fresh helper on the token's connection.
        /// </summary>
        public void DeleteGemeindeHebesatz(GemeindeHebesatzPoco gemeindeHebesaetze)
        {
            using (var token = TransactionManager.GetConnection(true))
            {
                var gemeindeHelper = new BasisStammdatenHelperGemeinde(ServiceLocator);
                gemeindeHelper.DeleteGemeindeHebesatz(token.Connection, gemeindeHebesaetze);
            }
        }

        /// <summary>
        /// Takes and returns a single municipality rather than a list, and returns while the token
        /// is still open.
        /// </summary>
        public GemeindePoco InsertOrUpdateGemeinde(GemeindePoco gemeinden)
        {
            using (var token = TransactionManager.GetConnection(true))
            {
                var gemeindeHelper = new BasisStammdatenHelperGemeinde(ServiceLocator);
                return gemeindeHelper.InsertOrUpdateGemeinde(token.Connection, gemeinden);
            }
        }

        #endregion
        public void SetTimeoutSettings(ITimeoutSettings settings)
        {
        }

        #region ExtendedUser

        /// <summary>
        /// Goes through the cached PersonHelper; no connection is opened here.
        /// </summary>
        public List<ExtendedUserPoco> GetAllExtendedUsers()
        {
            return PersonHelper.GetAllExtendedUsers();
        }

        public Stream GetAllExtendedUsersAsStream()
        {
            return PersonHelper.GetAllExtendedUsersAsStream();
        }

        /// <summary>
        /// Resolves the connections manager from the locator on every call and opens a plain
        /// connection instead of a transaction-manager token; it is disposed as soon as the helper
        /// returns.
        /// </summary>
        public ExtendedUserPoco GetExtendedUser(int personId, bool cloned)
        {
            using (var conn = ServiceLocator.GetInstance<IDatabaseConnectionsManager>().CreateConnection())
            {
                return PersonHelper.GetExtendedUser(personId, cloned, conn);
            }            
        }

        /// <summary>
        /// This write runs on a connection from CreateConnection, not on a token from
        /// TransactionManager.GetConnection(true) like the other writes in this service.
        /// </summary>
        public ExtendedUserPoco InsertOrUpdateBenutzer(ExtendedUserPoco extendedUser)
        {
            using (var conn = ServiceLocator.GetInstance<IDatabaseConnectionsManager>().CreateConnection())
            {
                return PersonHelper.InsertOrUpdateBenutzer(extendedUser, conn);
            }
        }
        #endregion
    }
}
