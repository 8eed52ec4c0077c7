/*
 * Reads, and in a few places writes, general master data: persons, addresses, bank accounts,
 * communication entries, periods, fiscal years, document templates, and the contact persons of
 * Finanzamt, Bank and Gemeinde records. The explicit interface members hand straight on to
 * same-named members of PelriroAllgemeinDataLayerBase. The hand-written queries follow one
 * pattern. An overload without a connection opens one from DatabaseConnectionsManager, disposes it
 * afterwards and calls the overload that takes an IDatabaseConnection. That overload builds SQL
 * text from the base column lists, runs it with parameters, and turns rows into pocos through base
 * factories and GetAll. It copies the result into a list while the reader is still open. Composite
 * objects come from calling several factories on one reader row, each reading its own columns by
 * name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Practices.ServiceLocation;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using Daltetec.Pelriro.Server.Core.PelriroAllgemein;
using Daltetec.Pelriro.Shared.Core.Allgemein;
using Daltetec.Pelriro.Shared.Core.OffenePosten;

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    public class PelriroAllgemeinDataLayer : PelriroAllgemeinDataLayerBase, IPelriroAllgemeinDataLayer
    {
        /// <summary>
        /// Hands the service locator, connections manager and exception manager to the base class.
        /// No fields are declared here, and every method below reaches the database through the
        /// base properties DatabaseConnectionsManager and ExceptionManager.
        /// </summary>
        public PelriroAllgemeinDataLayer(IServiceLocator serviceLocator, IDatabaseConnectionsManager databaseConnectionsManager, IExceptionManager exceptionManager)
            : base(serviceLocator, databaseConnectionsManager, exceptionManager)
        {
        }

        #region Personjuristisch_v4

        /// <summary>
        /// The explicit interface members below only forward to the members of the same name in
        /// PelriroAllgemeinDataLayerBase. They add no logic, so any change in behaviour belongs in the
        /// base class.
        /// </summary>
        string IPelriroAllgemeinDataLayer.GetPerson_v4DefaulSqlColums
        {
            // Being explicit, this member and all the others in these regions can only be called
            // through an IPelriroAllgemeinDataLayer reference. Code holding a variable typed as
            // this class does not see them and must use the base names, such as
            // Person_v4DefaulSqlColums.
            get { return Person_v4DefaulSqlColums; }
        }

        string IPelriroAllgemeinDataLayer.GetPerson_v4DefaulSqlColumsFromTemplate(PersonPoco template)
        {
            // A simple-name call cannot bind to the explicit member it sits in, so it reaches the
            // base method and does not recurse. The same holds for every forwarding body in these
            // regions.
            return GetPerson_v4DefaulSqlColumsFromTemplate(template);
        }

        PersonPoco IPelriroAllgemeinDataLayer.CreateNewPerson_v4Poco(DbDataReader dbDataReader)
        {
            // Returns whatever object the base factory builds; no fields are added here, unlike
            // CreateNewAnsprechpartnerPoco further down, which this class defines itself.
            return CreateNewPerson_v4Poco(dbDataReader);
        }

        PersonPoco IPelriroAllgemeinDataLayer.CreateNewPerson_v4PocoByTemplate(DbDataReader dbDataReader, PersonPoco template)
        {
            // The template is passed on unchanged, so which columns are read from the reader
            // depends only on how the base method interprets the template.
            return CreateNewPerson_v4PocoByTemplate(dbDataReader,template);
        }

        IDatabaseTableColumnInformation IPelriroAllgemeinDataLayer.GetPerson_v4DatabaseTableColumnInformation
        {
            // The getter reads the base property on each access; nothing is cached in this class.
            get { return GetPerson_v4DatabaseTableColumnInformation; }
        }

        IEnumerable<PersonPoco> IPelriroAllgemeinDataLayer.GetPersonByTemplate(IDatabaseConnection connection, PersonPoco template)
        {
            // The caller owns the connection: it is handed on as passed, and this layer neither
            // opens nor disposes it.
            return GetPersonByTemplate(connection, template);
        }

        Stream IPelriroAllgemeinDataLayer.GetPersonByTemplateAsStream(PersonPoco template, Action<Object, Object> extendedDataAction, Object extendedDataContext)
        {
            // The stream variant takes no connection; the template, the extendedDataAction
            // callback and its extendedDataContext are handed on exactly as received, and nothing
            // in this class calls the callback itself.
            return GetPersonByTemplateAsStream(template, extendedDataAction, extendedDataContext);
        }

        DatabaseConditionResult IPelriroAllgemeinDataLayer.GetPersonFilterCondition(IDatabaseConnection connection, PersonPoco filterTemplate, Boolean includePermissions)
        {
            // includePermissions is passed through unchanged; whether permission conditions end up
            // in the returned DatabaseConditionResult is decided in the base method.
            return GetPersonFilterCondition(connection, filterTemplate, includePermissions);
        }

        #endregion Personjuristisch_v4

        #region Personalie

        string IPelriroAllgemeinDataLayer.GetPersonalieDefaulSqlColums
        {
            // Personalie members. CreateNewAnsprechpartnerPoco further down does not call the
            // Personalie factory forwarded here: it fills its PersonaliePoco field by field from
            // its own column list.
            get { return PersonalieDefaulSqlColums; }
        }

        string IPelriroAllgemeinDataLayer.GetPersonalieDefaulSqlColumsFromTemplate(PersonaliePoco template)
        {
            return GetPersonalieDefaulSqlColumsFromTemplate(template);
        }

        PersonaliePoco IPelriroAllgemeinDataLayer.CreateNewPersonaliePoco(DbDataReader dbDataReader)
        {
            return CreateNewPersonaliePoco(dbDataReader);
        }

        PersonaliePoco IPelriroAllgemeinDataLayer.CreateNewPersonaliePocoByTemplate(DbDataReader dbDataReader, PersonaliePoco template)
        {
            return CreateNewPersonaliePocoByTemplate(dbDataReader, template);
        }

        IDatabaseTableColumnInformation IPelriroAllgemeinDataLayer.GetPersonalieDatabaseTableColumnInformation
        {
            get { return GetPersonalieDatabaseTableColumnInformation; }
        }

        IEnumerable<PersonaliePoco> IPelriroAllgemeinDataLayer.GetPersonalieByTemplate(IDatabaseConnection connection, PersonaliePoco template)
        {
            return GetPersonalieByTemplate(connection, template);
        }

        Stream IPelriroAllgemeinDataLayer.GetPersonalieByTemplateAsStream(PersonaliePoco template, Action<Object, Object> extendedDataAction, Object extendedDataContext)
        {
            return GetPersonalieByTemplateAsStream(template, extendedDataAction, extendedDataContext);
        }

        DatabaseConditionResult IPelriroAllgemeinDataLayer.GetPersonalieFilterCondition(IDatabaseConnection connection, PersonaliePoco filterTemplate, Boolean includePermissions)
        {
            return GetPersonalieFilterCondition(connection, filterTemplate, includePermissions);
        }

        #endregion Personalie

        #region Zeitraum

        string IPelriroAllgemeinDataLayer.GetZeitraumDefaulSqlColums
        {
            // Zeitraum members. CreateNewZeitraumPoco is the same base factory that the
            // Aktenstruktur period queries below apply to rows holding only Zt_Id, Zt_Von and
            // Zt_Bis.
            get { return ZeitraumDefaulSqlColums; }
        }

        string IPelriroAllgemeinDataLayer.GetZeitraumDefaulSqlColumsFromTemplate(ZeitraumPoco template)
        {
            return GetZeitraumDefaulSqlColumsFromTemplate(template);
        }

        ZeitraumPoco IPelriroAllgemeinDataLayer.CreateNewZeitraumPoco(DbDataReader dbDataReader)
        {
            return CreateNewZeitraumPoco(dbDataReader);
        }

        ZeitraumPoco IPelriroAllgemeinDataLayer.CreateNewZeitraumPocoByTemplate(DbDataReader dbDataReader, ZeitraumPoco template)
        {
            return CreateNewZeitraumPocoByTemplate(dbDataReader, template);
        }

        IDatabaseTableColumnInformation IPelriroAllgemeinDataLayer.GetZeitraumDatabaseTableColumnInformation
        {
            get { return GetZeitraumDatabaseTableColumnInformation; }
        }

        IEnumerable<ZeitraumPoco> IPelriroAllgemeinDataLayer.GetZeitraumByTemplate(IDatabaseConnection connection, ZeitraumPoco template)
        {
            return GetZeitraumByTemplate(connection, template);
        }

        Stream IPelriroAllgemeinDataLayer.GetZeitraumByTemplateAsStream(ZeitraumPoco template, Action<Object, Object> extendedDataAction, Object extendedDataContext)
        {
            return GetZeitraumByTemplateAsStream(template, extendedDataAction, extendedDataContext);
        }

        DatabaseConditionResult IPelriroAllgemeinDataLayer.GetZeitraumFilterCondition(IDatabaseConnection connection, ZeitraumPoco filterTemplate, Boolean includePermissions)
        {
            return GetZeitraumFilterCondition(connection, filterTemplate, includePermissions);
        }

        #endregion Zeitraum

        #region Ansprechpartner_Zeit

        string IPelriroAllgemeinDataLayer.GetAnsprechpartner_ZeitDefaulSqlColums
        {
            // Ansprechpartner_Zeit members build AnsprechpartnerZeitPoco. The query members drop
            // the underscore (GetAnsprechpartnerZeitByTemplate), matching the base names they
            // call. GetAllAnsprechpartnerZeitByZt_Id uses the same factory before adding Ps_Id.
            get { return Ansprechpartner_ZeitDefaulSqlColums; }
        }

        string IPelriroAllgemeinDataLayer.GetAnsprechpartner_ZeitDefaulSqlColumsFromTemplate(AnsprechpartnerZeitPoco template)
        {
            return GetAnsprechpartner_ZeitDefaulSqlColumsFromTemplate(template);
        }

        AnsprechpartnerZeitPoco IPelriroAllgemeinDataLayer.CreateNewAnsprechpartner_ZeitPoco(DbDataReader dbDataReader)
        {
            return CreateNewAnsprechpartner_ZeitPoco(dbDataReader);
        }

        AnsprechpartnerZeitPoco IPelriroAllgemeinDataLayer.CreateNewAnsprechpartner_ZeitPocoByTemplate(DbDataReader dbDataReader, AnsprechpartnerZeitPoco template)
        {
            return CreateNewAnsprechpartner_ZeitPocoByTemplate(dbDataReader, template);
        }

        IDatabaseTableColumnInformation IPelriroAllgemeinDataLayer.GetAnsprechpartner_ZeitDatabaseTableColumnInformation
        {
            get { return GetAnsprechpartner_ZeitDatabaseTableColumnInformation; }
        }

        IEnumerable<AnsprechpartnerZeitPoco> IPelriroAllgemeinDataLayer.GetAnsprechpartnerZeitByTemplate(IDatabaseConnection connection, AnsprechpartnerZeitPoco template)
        {
            return GetAnsprechpartnerZeitByTemplate(connection, template);
        }

        Stream IPelriroAllgemeinDataLayer.GetAnsprechpartnerZeitByTemplateAsStream(AnsprechpartnerZeitPoco template, Action<Object, Object> extendedDataAction, Object extendedDataContext)
        {
            return GetAnsprechpartnerZeitByTemplateAsStream(template, extendedDataAction, extendedDataContext);
        }

        DatabaseConditionResult IPelriroAllgemeinDataLayer.GetAnsprechpartnerZeitFilterCondition(IDatabaseConnection connection, AnsprechpartnerZeitPoco filterTemplate, Boolean includePermissions)
        {
            return GetAnsprechpartnerZeitFilterCondition(connection, filterTemplate, includePermissions);
        }

        #endregion Ansprechpartner_Zeit

        #region Person_Adresse

        string IPelriroAllgemeinDataLayer.GetPerson_AdresseDefaulSqlColums
        {
            // Person_Adresse members. This column list and factory are also combined with the
            // Adresse and Land lists in GetAllAdresseOfBenutzer, where one joined row yields all
            // three pocos.
            get { return Person_AdresseDefaulSqlColums; }
        }

        string IPelriroAllgemeinDataLayer.GetPerson_AdresseDefaulSqlColumsFromTemplate(PersonAdressePoco template)
        {
            return GetPerson_AdresseDefaulSqlColumsFromTemplate(template);
        }

        PersonAdressePoco IPelriroAllgemeinDataLayer.CreateNewPerson_AdressePoco(DbDataReader dbDataReader)
        {
            return CreateNewPerson_AdressePoco(dbDataReader);
        }

        PersonAdressePoco IPelriroAllgemeinDataLayer.CreateNewPerson_AdressePocoByTemplate(DbDataReader dbDataReader, PersonAdressePoco template)
        {
            return CreateNewPerson_AdressePocoByTemplate(dbDataReader, template);
        }

        IDatabaseTableColumnInformation IPelriroAllgemeinDataLayer.GetPerson_AdresseDatabaseTableColumnInformation
        {
            get { return GetPerson_AdresseDatabaseTableColumnInformation; }
        }

        IEnumerable<PersonAdressePoco> IPelriroAllgemeinDataLayer.GetPersonAdresseByTemplate(IDatabaseConnection connection, PersonAdressePoco template)
        {
            return GetPersonAdresseByTemplate(connection, template);
        }

        Stream IPelriroAllgemeinDataLayer.GetPersonAdresseByTemplateAsStream(PersonAdressePoco template, Action<Object, Object> extendedDataAction, Object extendedDataContext)
        {
            return GetPersonAdresseByTemplateAsStream(template, extendedDataAction, extendedDataContext);
        }

        DatabaseConditionResult IPelriroAllgemeinDataLayer.GetPersonAdresseFilterCondition(IDatabaseConnection connection, PersonAdressePoco filterTemplate, Boolean includePermissions)
        {
            return GetPersonAdresseFilterCondition(connection, filterTemplate, includePermissions);
        }

        #endregion Person_Adresse

        #region Person_Bankkonto

        string IPelriroAllgemeinDataLayer.GetPerson_BankkontoDefaulSqlColums
        {
            // Person_Bankkonto members. Column and factory members keep the underscore, while the
            // ByTemplate, stream and filter members drop it, mirroring the base names on each
            // side.
            get { return Person_BankkontoDefaulSqlColums; }
        }

        string IPelriroAllgemeinDataLayer.GetPerson_BankkontoDefaulSqlColumsFromTemplate(PersonBankkontoPoco template)
        {
            return GetPerson_BankkontoDefaulSqlColumsFromTemplate(template);
        }

        PersonBankkontoPoco IPelriroAllgemeinDataLayer.CreateNewPerson_BankkontoPoco(DbDataReader dbDataReader)
        {
            return CreateNewPerson_BankkontoPoco(dbDataReader);
        }

        PersonBankkontoPoco IPelriroAllgemeinDataLayer.CreateNewPerson_BankkontoPocoByTemplate(DbDataReader dbDataReader, PersonBankkontoPoco template)
        {
            return CreateNewPerson_BankkontoPocoByTemplate(dbDataReader, template);
        }

        IDatabaseTableColumnInformation IPelriroAllgemeinDataLayer.GetPerson_BankkontoDatabaseTableColumnInformation
        {
            get { return GetPerson_BankkontoDatabaseTableColumnInformation; }
        }

        IEnumerable<PersonBankkontoPoco> IPelriroAllgemeinDataLayer.GetPersonBankkontoByTemplate(IDatabaseConnection connection, PersonBankkontoPoco template)
        {
            return GetPersonBankkontoByTemplate(connection, template);
        }

        Stream IPelriroAllgemeinDataLayer.GetPersonBankkontoByTemplateAsStream(PersonBankkontoPoco template, Action<Object, Object> extendedDataAction, Object extendedDataContext)
        {
            return GetPersonBankkontoByTemplateAsStream(template, extendedDataAction, extendedDataContext);
        }

        DatabaseConditionResult IPelriroAllgemeinDataLayer.GetPersonBankkontoFilterCondition(IDatabaseConnection connection, PersonBankkontoPoco filterTemplate, Boolean includePermissions)
        {
            return GetPersonBankkontoFilterCondition(connection, filterTemplate, includePermissions);
        }

        #endregion Person_Bankkonto

        #region Person_Kommunikation

        string IPelriroAllgemeinDataLayer.GetPerson_KommunikationDefaulSqlColums
        {
            // Person_Kommunikation members. The same column list and factory are reused by
            // GetAllPersonKommunikationOfType and GetAllKommunikationOfBenutzer, which select them
            // next to the Kommunikation and Kommunikationsmittel lists.
            get { return Person_KommunikationDefaulSqlColums; }
        }

        string IPelriroAllgemeinDataLayer.GetPerson_KommunikationDefaulSqlColumsFromTemplate(PersonKommunikationPoco template)
        {
            return GetPerson_KommunikationDefaulSqlColumsFromTemplate(template);
        }

        PersonKommunikationPoco IPelriroAllgemeinDataLayer.CreateNewPerson_KommunikationPoco(DbDataReader dbDataReader)
        {
            return CreateNewPerson_KommunikationPoco(dbDataReader);
        }

        PersonKommunikationPoco IPelriroAllgemeinDataLayer.CreateNewPerson_KommunikationPocoByTemplate(DbDataReader dbDataReader, PersonKommunikationPoco template)
        {
            return CreateNewPerson_KommunikationPocoByTemplate(dbDataReader, template);
        }

        IDatabaseTableColumnInformation IPelriroAllgemeinDataLayer.GetPerson_KommunikationDatabaseTableColumnInformation
        {
            get { return GetPerson_KommunikationDatabaseTableColumnInformation; }
        }

        IEnumerable<PersonKommunikationPoco> IPelriroAllgemeinDataLayer.GetPersonKommunikationByTemplate(IDatabaseConnection connection, PersonKommunikationPoco template)
        {
            return GetPersonKommunikationByTemplate(connection, template);
        }

        Stream IPelriroAllgemeinDataLayer.GetPersonKommunikationByTemplateAsStream(PersonKommunikationPoco template, Action<Object, Object> extendedDataAction, Object extendedDataContext)
        {
            return GetPersonKommunikationByTemplateAsStream(template, extendedDataAction, extendedDataContext);
        }

        DatabaseConditionResult IPelriroAllgemeinDataLayer.GetPersonKommunikationFilterCondition(IDatabaseConnection connection, PersonKommunikationPoco filterTemplate, Boolean includePermissions)
        {
            return GetPersonKommunikationFilterCondition(connection, filterTemplate, includePermissions);
        }

        #endregion Person_Kommunikation

        #region Bankkonto

        string IPelriroAllgemeinDataLayer.GetBankkontoDefaulSqlColums
        {
            // Bankkonto members. BankkontoDefaulSqlColums is also selected with
            // tBankDefaulSqlColums in the Finanzamt and Gemeinde account queries, where
            // CreateNewBankkontoPoco and CreateNewtBankPoco read the same row.
            get { return BankkontoDefaulSqlColums; }
        }

        string IPelriroAllgemeinDataLayer.GetBankkontoDefaulSqlColumsFromTemplate(BankkontoPoco template)
        {
            return GetBankkontoDefaulSqlColumsFromTemplate(template);
        }

        BankkontoPoco IPelriroAllgemeinDataLayer.CreateNewBankkontoPoco(DbDataReader dbDataReader)
        {
            return CreateNewBankkontoPoco(dbDataReader);
        }

        BankkontoPoco IPelriroAllgemeinDataLayer.CreateNewBankkontoPocoByTemplate(DbDataReader dbDataReader, BankkontoPoco template)
        {
            return CreateNewBankkontoPocoByTemplate(dbDataReader, template);
        }

        IDatabaseTableColumnInformation IPelriroAllgemeinDataLayer.GetBankkontoDatabaseTableColumnInformation
        {
            get { return GetBankkontoDatabaseTableColumnInformation; }
        }

        IEnumerable<BankkontoPoco> IPelriroAllgemeinDataLayer.GetBankkontoByTemplate(IDatabaseConnection connection, BankkontoPoco template)
        {
            return GetBankkontoByTemplate(connection, template);
        }

        Stream IPelriroAllgemeinDataLayer.GetBankkontoByTemplateAsStream(BankkontoPoco template, Action<Object, Object> extendedDataAction, Object extendedDataContext)
        {
            return GetBankkontoByTemplateAsStream(template, extendedDataAction, extendedDataContext);
        }

        DatabaseConditionResult IPelriroAllgemeinDataLayer.GetBankkontoFilterCondition(IDatabaseConnection connection, BankkontoPoco filterTemplate, Boolean includePermissions)
        {
            return GetBankkontoFilterCondition(connection, filterTemplate, includePermissions);
        }

        #endregion Bankkonto

        #region STM_BKtoZusatz

        string IPelriroAllgemeinDataLayer.GetSTM_BKtoZusatzDefaulSqlColums
        {
            // STM_BKtoZusatz members build STMBKtoZusatzPoco. The column list and factory
            // forwarded here are also used by GetAllBankkontoZusatzByPsIdAndZtId below.
            get { return STM_BKtoZusatzDefaulSqlColums; }
        }

        string IPelriroAllgemeinDataLayer.GetSTM_BKtoZusatzDefaulSqlColumsFromTemplate(STMBKtoZusatzPoco template)
        {
            return GetSTM_BKtoZusatzDefaulSqlColumsFromTemplate(template);
        }

        STMBKtoZusatzPoco IPelriroAllgemeinDataLayer.CreateNewSTM_BKtoZusatzPoco(DbDataReader dbDataReader)
        {
            return CreateNewSTM_BKtoZusatzPoco(dbDataReader);
        }

        STMBKtoZusatzPoco IPelriroAllgemeinDataLayer.CreateNewSTM_BKtoZusatzPocoByTemplate(DbDataReader dbDataReader, STMBKtoZusatzPoco template)
        {
            return CreateNewSTM_BKtoZusatzPocoByTemplate(dbDataReader, template);
        }

        IDatabaseTableColumnInformation IPelriroAllgemeinDataLayer.GetSTM_BKtoZusatzDatabaseTableColumnInformation
        {
            get { return GetSTM_BKtoZusatzDatabaseTableColumnInformation; }
        }

        IEnumerable<STMBKtoZusatzPoco> IPelriroAllgemeinDataLayer.GetSTMBKtoZusatzByTemplate(IDatabaseConnection connection, STMBKtoZusatzPoco template)
        {
            return GetSTMBKtoZusatzByTemplate(connection, template);
        }

        Stream IPelriroAllgemeinDataLayer.GetSTMBKtoZusatzByTemplateAsStream(STMBKtoZusatzPoco template, Action<Object, Object> extendedDataAction, Object extendedDataContext)
        {
            return GetSTMBKtoZusatzByTemplateAsStream(template, extendedDataAction, extendedDataContext);
        }

        DatabaseConditionResult IPelriroAllgemeinDataLayer.GetSTMBKtoZusatzFilterCondition(IDatabaseConnection connection, STMBKtoZusatzPoco filterTemplate, Boolean includePermissions)
        {
            return GetSTMBKtoZusatzFilterCondition(connection, filterTemplate, includePermissions);
        }

        #endregion STM_BKtoZusatz

        #region tBankkontoMandat

        string IPelriroAllgemeinDataLayer.GetREt_BankkontoMandatDefaulSqlColums
        {
            // The region is named tBankkontoMandat, but the members carry the REt_BankkontoMandat
            // prefix and build BankkontoMandatPoco; the query members use plain BankkontoMandat.
            // Renaming on either side means changing these bodies as well.
            get { return REt_BankkontoMandatDefaulSqlColums; }
        }

        string IPelriroAllgemeinDataLayer.GetREt_BankkontoMandatDefaulSqlColumsFromTemplate(BankkontoMandatPoco template)
        {
            return GetREt_BankkontoMandatDefaulSqlColumsFromTemplate(template);
        }

        BankkontoMandatPoco IPelriroAllgemeinDataLayer.CreateNewREt_BankkontoMandatPoco(DbDataReader dbDataReader)
        {
            return CreateNewREt_BankkontoMandatPoco(dbDataReader);
        }

        BankkontoMandatPoco IPelriroAllgemeinDataLayer.CreateNewREt_BankkontoMandatPocoByTemplate(DbDataReader dbDataReader, BankkontoMandatPoco template)
        {
            return CreateNewREt_BankkontoMandatPocoByTemplate(dbDataReader, template);
        }

        IDatabaseTableColumnInformation IPelriroAllgemeinDataLayer.GetREt_BankkontoMandatDatabaseTableColumnInformation
        {
            get { return GetREt_BankkontoMandatDatabaseTableColumnInformation; }
        }

        IEnumerable<BankkontoMandatPoco> IPelriroAllgemeinDataLayer.GetBankkontoMandatByTemplate(IDatabaseConnection connection, BankkontoMandatPoco template)
        {
            return GetBankkontoMandatByTemplate(connection, template);
        }

        Stream IPelriroAllgemeinDataLayer.GetBankkontoMandatByTemplateAsStream(BankkontoMandatPoco template, Action<Object, Object> extendedDataAction, Object extendedDataContext)
        {
            return GetBankkontoMandatByTemplateAsStream(template, extendedDataAction, extendedDataContext);
        }

        DatabaseConditionResult IPelriroAllgemeinDataLayer.GetBankkontoMandatFilterCondition(IDatabaseConnection connection, BankkontoMandatPoco filterTemplate, Boolean includePermissions)
        {
            return GetBankkontoMandatFilterCondition(connection, filterTemplate, includePermissions);
        }

        #endregion tBankkontoMandat

        #region Kommunikation

        string IPelriroAllgemeinDataLayer.GetKommunikationDefaulSqlColums
        {
            // Kommunikation members. The communication queries below each call
            // CreateNewKommunikationPoco and then attach a Kommunikationsmittel built from the
            // same row.
            get { return KommunikationDefaulSqlColums; }
        }

        string IPelriroAllgemeinDataLayer.GetKommunikationDefaulSqlColumsFromTemplate(KommunikationPoco template)
        {
            return GetKommunikationDefaulSqlColumsFromTemplate(template);
        }

        KommunikationPoco IPelriroAllgemeinDataLayer.CreateNewKommunikationPoco(DbDataReader dbDataReader)
        {
            return CreateNewKommunikationPoco(dbDataReader);
        }

        KommunikationPoco IPelriroAllgemeinDataLayer.CreateNewKommunikationPocoByTemplate(DbDataReader dbDataReader, KommunikationPoco template)
        {
            return CreateNewKommunikationPocoByTemplate(dbDataReader, template);
        }

        IDatabaseTableColumnInformation IPelriroAllgemeinDataLayer.GetKommunikationDatabaseTableColumnInformation
        {
            get { return GetKommunikationDatabaseTableColumnInformation; }
        }

        IEnumerable<KommunikationPoco> IPelriroAllgemeinDataLayer.GetKommunikationByTemplate(IDatabaseConnection connection, KommunikationPoco template)
        {
            return GetKommunikationByTemplate(connection, template);
        }

        Stream IPelriroAllgemeinDataLayer.GetKommunikationByTemplateAsStream(KommunikationPoco template, Action<Object, Object> extendedDataAction, Object extendedDataContext)
        {
            return GetKommunikationByTemplateAsStream(template, extendedDataAction, extendedDataContext);
        }

        DatabaseConditionResult IPelriroAllgemeinDataLayer.GetKommunikationFilterCondition(IDatabaseConnection connection, KommunikationPoco filterTemplate, Boolean includePermissions)
        {
            return GetKommunikationFilterCondition(connection, filterTemplate, includePermissions);
        }

        #endregion Kommunikation

        #region Kommunikationsmittel

        string IPelriroAllgemeinDataLayer.GetKommunikationsmittelDefaulSqlColums
        {
            // Kommunikationsmittel members. Each query in this class that selects this column list
            // also selects Kommunikation, joined on Kom_Mitt_Id, so one row feeds both factories.
            get { return KommunikationsmittelDefaulSqlColums; }
        }

        string IPelriroAllgemeinDataLayer.GetKommunikationsmittelDefaulSqlColumsFromTemplate(KommunikationsmittelPoco template)
        {
            return GetKommunikationsmittelDefaulSqlColumsFromTemplate(template);
        }

        KommunikationsmittelPoco IPelriroAllgemeinDataLayer.CreateNewKommunikationsmittelPoco(DbDataReader dbDataReader)
        {
            return CreateNewKommunikationsmittelPoco(dbDataReader);
        }

        KommunikationsmittelPoco IPelriroAllgemeinDataLayer.CreateNewKommunikationsmittelPocoByTemplate(DbDataReader dbDataReader, KommunikationsmittelPoco template)
        {
            return CreateNewKommunikationsmittelPocoByTemplate(dbDataReader, template);
        }

        IDatabaseTableColumnInformation IPelriroAllgemeinDataLayer.GetKommunikationsmittelDatabaseTableColumnInformation
        {
            get { return GetKommunikationsmittelDatabaseTableColumnInformation; }
        }

        IEnumerable<KommunikationsmittelPoco> IPelriroAllgemeinDataLayer.GetKommunikationsmittelByTemplate(IDatabaseConnection connection, KommunikationsmittelPoco template)
        {
            return GetKommunikationsmittelByTemplate(connection, template);
        }

        Stream IPelriroAllgemeinDataLayer.GetKommunikationsmittelByTemplateAsStream(KommunikationsmittelPoco template, Action<Object, Object> extendedDataAction, Object extendedDataContext)
        {
            return GetKommunikationsmittelByTemplateAsStream(template, extendedDataAction, extendedDataContext);
        }

        DatabaseConditionResult IPelriroAllgemeinDataLayer.GetKommunikationsmittelFilterCondition(IDatabaseConnection connection, KommunikationsmittelPoco filterTemplate, Boolean includePermissions)
        {
            return GetKommunikationsmittelFilterCondition(connection, filterTemplate, includePermissions);
        }

        #endregion Kommunikationsmittel

        #region tAnredeschluessel

        string IPelriroAllgemeinDataLayer.GettAnredeschluesselDefaulSqlColums
        {
            // The interface names are Get plus tAnredeschluessel, which gives the doubled tt in
            // GettAnredeschluessel; the ByTemplate and filter members use Anredeschluessel without
            // the t.
            get { return tAnredeschluesselDefaulSqlColums; }
        }

        string IPelriroAllgemeinDataLayer.GettAnredeschluesselDefaulSqlColumsFromTemplate(AnredeschluesselPoco template)
        {
            return GettAnredeschluesselDefaulSqlColumsFromTemplate(template);
        }

        AnredeschluesselPoco IPelriroAllgemeinDataLayer.CreateNewtAnredeschluesselPoco(DbDataReader dbDataReader)
        {
            return CreateNewtAnredeschluesselPoco(dbDataReader);
        }

        AnredeschluesselPoco IPelriroAllgemeinDataLayer.CreateNewtAnredeschluesselPocoByTemplate(DbDataReader dbDataReader, AnredeschluesselPoco template)
        {
            return CreateNewtAnredeschluesselPocoByTemplate(dbDataReader, template);
        }

        IDatabaseTableColumnInformation IPelriroAllgemeinDataLayer.GettAnredeschluesselDatabaseTableColumnInformation
        {
            get { return GettAnredeschluesselDatabaseTableColumnInformation; }
        }

        IEnumerable<AnredeschluesselPoco> IPelriroAllgemeinDataLayer.GetAnredeschluesselByTemplate(IDatabaseConnection connection, AnredeschluesselPoco template)
        {
            return GetAnredeschluesselByTemplate(connection, template);
        }

        Stream IPelriroAllgemeinDataLayer.GetAnredeschluesselByTemplateAsStream(AnredeschluesselPoco template, Action<Object, Object> extendedDataAction, Object extendedDataContext)
        {
            return GetAnredeschluesselByTemplateAsStream(template, extendedDataAction, extendedDataContext);
        }

        DatabaseConditionResult IPelriroAllgemeinDataLayer.GetAnredeschluesselFilterCondition(IDatabaseConnection connection, AnredeschluesselPoco filterTemplate, Boolean includePermissions)
        {
            return GetAnredeschluesselFilterCondition(connection, filterTemplate, includePermissions);
        }

        #endregion tAnredeschluessel

        #region Bundesland

        string IPelriroAllgemeinDataLayer.GetBundeslandDefaulSqlColums
        {
            // Bundesland members, forwarding only; none of the hand-written queries in this class
            // select Bundesland columns.
            get { return BundeslandDefaulSqlColums; }
        }

        string IPelriroAllgemeinDataLayer.GetBundeslandDefaulSqlColumsFromTemplate(BundeslandPoco template)
        {
            return GetBundeslandDefaulSqlColumsFromTemplate(template);
        }

        BundeslandPoco IPelriroAllgemeinDataLayer.CreateNewBundeslandPoco(DbDataReader dbDataReader)
        {
            return CreateNewBundeslandPoco(dbDataReader);
        }

        BundeslandPoco IPelriroAllgemeinDataLayer.CreateNewBundeslandPocoByTemplate(DbDataReader dbDataReader, BundeslandPoco template)
        {
            return CreateNewBundeslandPocoByTemplate(dbDataReader, template);
        }

        IDatabaseTableColumnInformation IPelriroAllgemeinDataLayer.GetBundeslandDatabaseTableColumnInformation
        {
            get { return GetBundeslandDatabaseTableColumnInformation; }
        }

        IEnumerable<BundeslandPoco> IPelriroAllgemeinDataLayer.GetBundeslandByTemplate(IDatabaseConnection connection, BundeslandPoco template)
        {
            return GetBundeslandByTemplate(connection, template);
        }

        Stream IPelriroAllgemeinDataLayer.GetBundeslandByTemplateAsStream(BundeslandPoco template, Action<Object, Object> extendedDataAction, Object extendedDataContext)
        {
            return GetBundeslandByTemplateAsStream(template, extendedDataAction, extendedDataContext);
        }

        DatabaseConditionResult IPelriroAllgemeinDataLayer.GetBundeslandFilterCondition(IDatabaseConnection connection, BundeslandPoco filterTemplate, Boolean includePermissions)
        {
            return GetBundeslandFilterCondition(connection, filterTemplate, includePermissions);
        }

        #endregion Bundesland

        #region Land

        string IPelriroAllgemeinDataLayer.GetLandDefaulSqlColums
        {
            // Land members. LandDefaulSqlColums and CreateNewLandPoco also fill Adresse.Land in
            // GetAllAdresseOfBenutzer and GetAllAdresseOfBank, which join Land on Adresse.La_Id.
            get { return LandDefaulSqlColums; }
        }

        string IPelriroAllgemeinDataLayer.GetLandDefaulSqlColumsFromTemplate(LandPoco template)
        {
            return GetLandDefaulSqlColumsFromTemplate(template);
        }

        LandPoco IPelriroAllgemeinDataLayer.CreateNewLandPoco(DbDataReader dbDataReader)
        {
            return CreateNewLandPoco(dbDataReader);
        }

        LandPoco IPelriroAllgemeinDataLayer.CreateNewLandPocoByTemplate(DbDataReader dbDataReader, LandPoco template)
        {
            return CreateNewLandPocoByTemplate(dbDataReader, template);
        }

        IDatabaseTableColumnInformation IPelriroAllgemeinDataLayer.GetLandDatabaseTableColumnInformation
        {
            get { return GetLandDatabaseTableColumnInformation; }
        }

        IEnumerable<LandPoco> IPelriroAllgemeinDataLayer.GetLandByTemplate(IDatabaseConnection connection, LandPoco template)
        {
            return GetLandByTemplate(connection, template);
        }

        Stream IPelriroAllgemeinDataLayer.GetLandByTemplateAsStream(LandPoco template, Action<Object, Object> extendedDataAction, Object extendedDataContext)
        {
            return GetLandByTemplateAsStream(template, extendedDataAction, extendedDataContext);
        }

        DatabaseConditionResult IPelriroAllgemeinDataLayer.GetLandFilterCondition(IDatabaseConnection connection, LandPoco filterTemplate, Boolean includePermissions)
        {
            return GetLandFilterCondition(connection, filterTemplate, includePermissions);
        }

        #endregion Land

        #region tPostleitzahlen

        string IPelriroAllgemeinDataLayer.GettPostleitzahlenDefaulSqlColums
        {
            // Column and factory members keep the tPostleitzahlen name but build OrtPoco, while
            // the query members are named after Ort; each body shows which base member the
            // interface name maps to.
            get { return tPostleitzahlenDefaulSqlColums; }
        }

        string IPelriroAllgemeinDataLayer.GettPostleitzahlenDefaulSqlColumsFromTemplate(OrtPoco template)
        {
            return GettPostleitzahlenDefaulSqlColumsFromTemplate(template);
        }

        OrtPoco IPelriroAllgemeinDataLayer.CreateNewtPostleitzahlenPoco(DbDataReader dbDataReader)
        {
            return CreateNewtPostleitzahlenPoco(dbDataReader);
        }

        OrtPoco IPelriroAllgemeinDataLayer.CreateNewtPostleitzahlenPocoByTemplate(DbDataReader dbDataReader, OrtPoco template)
        {
            return CreateNewtPostleitzahlenPocoByTemplate(dbDataReader, template);
        }

        IDatabaseTableColumnInformation IPelriroAllgemeinDataLayer.GettPostleitzahlenDatabaseTableColumnInformation
        {
            get { return GettPostleitzahlenDatabaseTableColumnInformation; }
        }

        IEnumerable<OrtPoco> IPelriroAllgemeinDataLayer.GetOrtByTemplate(IDatabaseConnection connection, OrtPoco template)
        {
            return GetOrtByTemplate(connection, template);
        }

        Stream IPelriroAllgemeinDataLayer.GetOrtByTemplateAsStream(OrtPoco template, Action<Object, Object> extendedDataAction, Object extendedDataContext)
        {
            return GetOrtByTemplateAsStream(template, extendedDataAction, extendedDataContext);
        }

        DatabaseConditionResult IPelriroAllgemeinDataLayer.GetOrtFilterCondition(IDatabaseConnection connection, OrtPoco filterTemplate, Boolean includePermissions)
        {
            return GetOrtFilterCondition(connection, filterTemplate, includePermissions);
        }

        #endregion tPostleitzahlen

        #region Adresse

        string IPelriroAllgemeinDataLayer.GetAdresseDefaulSqlColums
        {
            // Adresse members. AdresseDefaulSqlColums and CreateNewAdressePoco are reused by the
            // Finanzamt, Benutzer, Bank and Gemeinde address queries below.
            get { return AdresseDefaulSqlColums; }
        }

        string IPelriroAllgemeinDataLayer.GetAdresseDefaulSqlColumsFromTemplate(AdressePoco template)
        {
            return GetAdresseDefaulSqlColumsFromTemplate(template);
        }

        AdressePoco IPelriroAllgemeinDataLayer.CreateNewAdressePoco(DbDataReader dbDataReader)
        {
            return CreateNewAdressePoco(dbDataReader);
        }

        AdressePoco IPelriroAllgemeinDataLayer.CreateNewAdressePocoByTemplate(DbDataReader dbDataReader, AdressePoco template)
        {
            return CreateNewAdressePocoByTemplate(dbDataReader, template);
        }

        IDatabaseTableColumnInformation IPelriroAllgemeinDataLayer.GetAdresseDatabaseTableColumnInformation
        {
            get { return GetAdresseDatabaseTableColumnInformation; }
        }

        IEnumerable<AdressePoco> IPelriroAllgemeinDataLayer.GetAdresseByTemplate(IDatabaseConnection connection, AdressePoco template)
        {
            return GetAdresseByTemplate(connection, template);
        }

        Stream IPelriroAllgemeinDataLayer.GetAdresseByTemplateAsStream(AdressePoco template, Action<Object, Object> extendedDataAction, Object extendedDataContext)
        {
            return GetAdresseByTemplateAsStream(template, extendedDataAction, extendedDataContext);
        }

        DatabaseConditionResult IPelriroAllgemeinDataLayer.GetAdresseFilterCondition(IDatabaseConnection connection, AdressePoco filterTemplate, Boolean includePermissions)
        {
            return GetAdresseFilterCondition(connection, filterTemplate, includePermissions);
        }

        #endregion Adresse

        #region tBank

        string IPelriroAllgemeinDataLayer.GettBankDefaulSqlColums
        {
            // tBank members, again with the doubled t in GettBank. CreateNewtBankPoco fills
            // BankkontoPoco.Bank in the Finanzamt and Gemeinde account queries below.
            get { return tBankDefaulSqlColums; }
        }

        string IPelriroAllgemeinDataLayer.GettBankDefaulSqlColumsFromTemplate(BankPoco template)
        {
            return GettBankDefaulSqlColumsFromTemplate(template);
        }

        BankPoco IPelriroAllgemeinDataLayer.CreateNewtBankPoco(DbDataReader dbDataReader)
        {
            return CreateNewtBankPoco(dbDataReader);
        }

        BankPoco IPelriroAllgemeinDataLayer.CreateNewtBankPocoByTemplate(DbDataReader dbDataReader, BankPoco template)
        {
            return CreateNewtBankPocoByTemplate(dbDataReader, template);
        }

        IDatabaseTableColumnInformation IPelriroAllgemeinDataLayer.GettBankDatabaseTableColumnInformation
        {
            get { return GettBankDatabaseTableColumnInformation; }
        }

        IEnumerable<BankPoco> IPelriroAllgemeinDataLayer.GetBankByTemplate(IDatabaseConnection connection, BankPoco template)
        {
            return GetBankByTemplate(connection, template);
        }

        Stream IPelriroAllgemeinDataLayer.GetBankByTemplateAsStream(BankPoco template, Action<Object, Object> extendedDataAction, Object extendedDataContext)
        {
            return GetBankByTemplateAsStream(template, extendedDataAction, extendedDataContext);
        }

        DatabaseConditionResult IPelriroAllgemeinDataLayer.GetBankFilterCondition(IDatabaseConnection connection, BankPoco filterTemplate, Boolean includePermissions)
        {
            return GetBankFilterCondition(connection, filterTemplate, includePermissions);
        }

        #endregion tBank

        #region Anrede

        string IPelriroAllgemeinDataLayer.GetAnredeDefaulSqlColums
        {
            // Anrede members. AnredeDefaulSqlColums is appended to the contact person column list
            // further down, and CreateNewAnredePoco fills AnsprechpartnerPoco.Anrede when the
            // joined row has an Anrede.
            get { return AnredeDefaulSqlColums; }
        }

        string IPelriroAllgemeinDataLayer.GetAnredeDefaulSqlColumsFromTemplate(AnredePoco template)
        {
            return GetAnredeDefaulSqlColumsFromTemplate(template);
        }

        AnredePoco IPelriroAllgemeinDataLayer.CreateNewAnredePoco(DbDataReader dbDataReader)
        {
            return CreateNewAnredePoco(dbDataReader);
        }

        AnredePoco IPelriroAllgemeinDataLayer.CreateNewAnredePocoByTemplate(DbDataReader dbDataReader, AnredePoco template)
        {
            return CreateNewAnredePocoByTemplate(dbDataReader, template);
        }

        IDatabaseTableColumnInformation IPelriroAllgemeinDataLayer.GetAnredeDatabaseTableColumnInformation
        {
            get { return GetAnredeDatabaseTableColumnInformation; }
        }

        IEnumerable<AnredePoco> IPelriroAllgemeinDataLayer.GetAnredeByTemplate(IDatabaseConnection connection, AnredePoco template)
        {
            return GetAnredeByTemplate(connection, template);
        }

        Stream IPelriroAllgemeinDataLayer.GetAnredeByTemplateAsStream(AnredePoco template, Action<Object, Object> extendedDataAction, Object extendedDataContext)
        {
            return GetAnredeByTemplateAsStream(template, extendedDataAction, extendedDataContext);
        }

        DatabaseConditionResult IPelriroAllgemeinDataLayer.GetAnredeFilterCondition(IDatabaseConnection connection, AnredePoco filterTemplate, Boolean includePermissions)
        {
            return GetAnredeFilterCondition(connection, filterTemplate, includePermissions);
        }

        #endregion Anrede

        #region Notiz

        string IPelriroAllgemeinDataLayer.GetRE_NotizArtDefaulSqlColums
        {
            // The region is named Notiz, but the members use the RE_NotizArt prefix for columns
            // and factories and NotizArt for the queries; every member builds NotizArtPoco.
            get { return RE_NotizArtDefaulSqlColums; }
        }

        string IPelriroAllgemeinDataLayer.GetRE_NotizArtDefaulSqlColumsFromTemplate(NotizArtPoco template)
        {
            return GetRE_NotizArtDefaulSqlColumsFromTemplate(template);
        }

        NotizArtPoco IPelriroAllgemeinDataLayer.CreateNewRE_NotizArtPoco(DbDataReader dbDataReader)
        {
            return CreateNewRE_NotizArtPoco(dbDataReader);
        }

        NotizArtPoco IPelriroAllgemeinDataLayer.CreateNewRE_NotizArtPocoByTemplate(DbDataReader dbDataReader, NotizArtPoco template)
        {
            return CreateNewRE_NotizArtPocoByTemplate(dbDataReader, template);
        }

        IDatabaseTableColumnInformation IPelriroAllgemeinDataLayer.GetRE_NotizArtDatabaseTableColumnInformation
        {
            get { return GetRE_NotizArtDatabaseTableColumnInformation; }
        }

        IEnumerable<NotizArtPoco> IPelriroAllgemeinDataLayer.GetNotizArtByTemplate(IDatabaseConnection connection, NotizArtPoco template)
        {
            return GetNotizArtByTemplate(connection, template);
        }

        Stream IPelriroAllgemeinDataLayer.GetNotizArtByTemplateAsStream(NotizArtPoco template, Action<Object, Object> extendedDataAction, Object extendedDataContext)
        {
            return GetNotizArtByTemplateAsStream(template, extendedDataAction, extendedDataContext);
        }

        DatabaseConditionResult IPelriroAllgemeinDataLayer.GetNotizArtFilterCondition(IDatabaseConnection connection, NotizArtPoco filterTemplate, Boolean includePermissions)
        {
            return GetNotizArtFilterCondition(connection, filterTemplate, includePermissions);
        }

        #endregion Notiz

        #region Kategorie

        string IPelriroAllgemeinDataLayer.GetRE_KategorieDefaulSqlColums
        {
            // Same naming split as NotizArt: RE_Kategorie for columns and factories, Kategorie for
            // the query members, and KategoriePoco throughout.
            get { return RE_KategorieDefaulSqlColums; }
        }

        string IPelriroAllgemeinDataLayer.GetRE_KategorieDefaulSqlColumsFromTemplate(KategoriePoco template)
        {
            return GetRE_KategorieDefaulSqlColumsFromTemplate(template);
        }

        KategoriePoco IPelriroAllgemeinDataLayer.CreateNewRE_KategoriePoco(DbDataReader dbDataReader)
        {
            return CreateNewRE_KategoriePoco(dbDataReader);
        }

        KategoriePoco IPelriroAllgemeinDataLayer.CreateNewRE_KategoriePocoByTemplate(DbDataReader dbDataReader, KategoriePoco template)
        {
            return CreateNewRE_KategoriePocoByTemplate(dbDataReader, template);
        }

        IDatabaseTableColumnInformation IPelriroAllgemeinDataLayer.GetRE_KategorieDatabaseTableColumnInformation
        {
            get { return GetRE_KategorieDatabaseTableColumnInformation; }
        }

        IEnumerable<KategoriePoco> IPelriroAllgemeinDataLayer.GetKategorieByTemplate(IDatabaseConnection connection, KategoriePoco template)
        {
            return GetKategorieByTemplate(connection, template);
        }

        Stream IPelriroAllgemeinDataLayer.GetKategorieByTemplateAsStream(KategoriePoco template, Action<Object, Object> extendedDataAction, Object extendedDataContext)
        {
            return GetKategorieByTemplateAsStream(template, extendedDataAction, extendedDataContext);
        }

        DatabaseConditionResult IPelriroAllgemeinDataLayer.GetKategorieFilterCondition(IDatabaseConnection connection, KategoriePoco filterTemplate, Boolean includePermissions)
        {
            return GetKategorieFilterCondition(connection, filterTemplate, includePermissions);
        }

        #endregion Kategorie

        #region tKostKKK

        string IPelriroAllgemeinDataLayer.GetKostKKKDefaulSqlColums
        {
            // The region name keeps the t, but the members use KostKKK without it. These are
            // forwarding only; none of the hand-written queries here use them.
            get { return KostKKKDefaulSqlColums; }
        }

        string IPelriroAllgemeinDataLayer.GetKostKKKDefaulSqlColumsFromTemplate(KostKKKPoco template)
        {
            return GetKostKKKDefaulSqlColumsFromTemplate(template);
        }

        KostKKKPoco IPelriroAllgemeinDataLayer.CreateNewKostKKKPoco(DbDataReader dbDataReader)
        {
            return CreateNewKostKKKPoco(dbDataReader);
        }

        KostKKKPoco IPelriroAllgemeinDataLayer.CreateNewKostKKKPocoByTemplate(DbDataReader dbDataReader, KostKKKPoco template)
        {
            return CreateNewKostKKKPocoByTemplate(dbDataReader, template);
        }

        IDatabaseTableColumnInformation IPelriroAllgemeinDataLayer.GetKostKKKDatabaseTableColumnInformation
        {
            get { return GetKostKKKDatabaseTableColumnInformation; }
        }

        IEnumerable<KostKKKPoco> IPelriroAllgemeinDataLayer.GetKostKKKByTemplate(IDatabaseConnection connection, KostKKKPoco template)
        {
            return GetKostKKKByTemplate(connection, template);
        }

        Stream IPelriroAllgemeinDataLayer.GetKostKKKByTemplateAsStream(KostKKKPoco template, Action<Object, Object> extendedDataAction, Object extendedDataContext)
        {
            return GetKostKKKByTemplateAsStream(template, extendedDataAction, extendedDataContext);
        }

        DatabaseConditionResult IPelriroAllgemeinDataLayer.GetKostKKKFilterCondition(IDatabaseConnection connection, KostKKKPoco filterTemplate, Boolean includePermissions)
        {
            return GetKostKKKFilterCondition(connection, filterTemplate, includePermissions);
        }

        #endregion tKostKKK
       
        /// <summary>
        /// Hides the base member with "new". Code that reaches this class through a
        /// PelriroAllgemeinDataLayerBase reference gets the base column list, not this one.
        /// GetAllAnsprechpartnerOfType in this class uses this version.
        /// </summary>
        protected new string AnsprechpartnerDefaulSqlColums
        {
            // Rebuilt on every read. The interpolated string puts the fixed Person_v4 and
            // Personalie columns first and then the current value of AnredeDefaulSqlColums after a
            // comma.
            get
            {
                // The aliases Person_Ps_Id, RowVersionPerson and RowVersionPersonalie are the
                // exact names CreateNewAnsprechpartnerPoco reads, and they keep the two Ps_Id and
                // two RowVersion columns apart. Changing an alias means changing the matching
                // reader call. The list names Person_v4 and Personalie, so the FROM clause must
                // contain both, as in GetAllAnsprechpartnerOfType.
                return $@"{@"Person_v4.diGeschlecht
                        , Person_v4.Ps_Id AS Person_Ps_Id
                        , Person_v4.[RowVersion] AS RowVersionPerson
                        , Personalie.Pl_Id
                        , Personalie.Ps_Id
                        , Personalie.Pl_Name
                        , Personalie.Pl_Vorname
                        , Personalie.Pl_Titel
                        , Personalie.Pl_Berufsbezeichnung
                        , Personalie.[RowVersion] AS RowVersionPersonalie"}, {AnredeDefaulSqlColums}";
            }
        }

        /// <summary>
        /// Hides the base factory with new, just as the column list above is hidden.
        /// GetAllAnsprechpartnerOfType calls this version, while code holding a base reference gets
        /// the base one. The column names it reads must stay in step with
        /// AnsprechpartnerDefaulSqlColums in this class.
        /// </summary>
        public new AnsprechpartnerPoco CreateNewAnsprechpartnerPoco(DbDataReader dbDataReader)
        {
            // Builds one contact person from one joined row. Person comes from the aliased
            // Person_v4 columns, and Personalie is filled field by field. Anrede is set only when
            // AN_Id is not NULL. Under the LEFT OUTER JOIN, a person with no Anrede row gives NULL
            // and Anrede stays null. GetOrdinal throws if the result has no AN_Id column at all.
            // PersonKommunikations starts as an empty list rather than null and is not filled
            // here.
            return new AnsprechpartnerPoco
                       {
                           Person = new PersonPoco { Ps_Id = dbDataReader.GetInt32("Person_Ps_Id")
                                        , diGeschlecht = dbDataReader.GetNullableInt16("diGeschlecht")
                                        , RowVersion = dbDataReader.GetBinary("RowVersionPerson")
                                    },
                           Personalie = new PersonaliePoco
                                            {
                                                Pl_Name = dbDataReader.GetString("Pl_Name")
                                                , Pl_Vorname = dbDataReader.GetString("Pl_Vorname")
                                                , Pl_Titel = dbDataReader.GetString("Pl_Titel")
                                                , Pl_Berufsbezeichnung = dbDataReader.GetString("Pl_Berufsbezeichnung")
                                                , Pl_Id = dbDataReader.GetInt32("Pl_Id")
                                                , Ps_Id = dbDataReader.GetInt32("Ps_Id")
                                                , RowVersion = dbDataReader.GetBinary("RowVersionPersonalie")
                                            },
                            Anrede = dbDataReader.IsDBNull(dbDataReader.GetOrdinal("AN_Id")) ? null : CreateNewAnredePoco(dbDataReader),
                           PersonKommunikations = new List<PersonKommunikationPoco>(),
                       };
        }

        /// <summary>
        /// Gibt alle Dokumentvorlagen die nicht lizensiert sind zurück
        /// </summary>
        /// <returns>Gibt alle Dokumentvorlagen die nicht lizensiert sind zurück</returns>
        public IEnumerable<int> GetAllNichtLizensierteDokumentvorlagen()
        {
            // The lambda returns a List<int>. The empty sequence after it is the fallback value
            // handed to ExceptionManager.Process.
            return ExceptionManager.Process(() =>
            {
                // EXCEPT returns the distinct DokV_Id values of the first query that are absent
                // from the second, and ORDER BY sorts that final set. The second query keeps
                // templates with dbDeleted not -1, whose own and whose register's install type
                // both have dbIALizenz = -1, and which have a 'Dokument' securable matched via
                // SYS_ConvertIntToUniqueidentifier. Example: ids 1, 2 and 3, with only 2 meeting
                // every condition, give 1 and 3. A NULL dbDeleted fails the <> test, so such a
                // template stays in the result.
                const String sqlStatement = @"
                         SELECT DISTINCT dbo.Dokumentvorlagen.DokV_Id FROM dbo.Dokumentvorlagen 
                         EXCEPT
                         SELECT DISTINCT dbo.Dokumentvorlagen.DokV_Id
                         FROM dbo.Dokumentvorlagen INNER JOIN
                         dbo.tIADokvorlagen ON dbo.Dokumentvorlagen.DokV_Id = dbo.tIADokvorlagen.fiDokV INNER JOIN
                         dbo.tInstArt AS InstArtDok ON dbo.tIADokvorlagen.fiIA = InstArtDok.idIA INNER JOIN
                         dbo.Register ON dbo.Dokumentvorlagen.Reg_Id = dbo.Register.Reg_Id INNER JOIN
                         dbo.tIARegister ON dbo.Register.Reg_Id = dbo.tIARegister.fiReg INNER JOIN
                         dbo.tInstArt AS InstArtReg ON dbo.tIARegister.fiIA = InstArtReg.idIA INNER JOIN
                         dbo.SYSt_Securable ON dbo.SYSt_Securable.ResourceId = dbo.SYS_ConvertIntToUniqueidentifier(dbo.Dokumentvorlagen.DokV_Id) INNER JOIN
                         dbo.SYSt_SecurableCategory ON dbo.SYSt_Securable.SYSt_SecurableCategory_Id = dbo.SYSt_SecurableCategory.SYSt_SecurableCategory_Id
                         WHERE (InstArtDok.dbIALizenz = - 1) AND 
                         (dbo.Dokumentvorlagen.dbDeleted <> - 1) AND (InstArtReg.dbIALizenz = - 1) AND (dbo.SYSt_SecurableCategory.CategoryName = 'Dokument')
                         ORDER BY dbo.Dokumentvorlagen.DokV_Id ASC";

                // A fresh connection for each call, disposed by the using block once the list is
                // built; this query exists only in this connection-less form.
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    using (var dbDataReader = connection.ExecuteReader(sqlStatement, CommandType.Text, CommandBehavior.Default))
                    {
                        // The predicate accepts every row, and the selector reads DokV_Id as an
                        // int from the current row.
                        var DokumentvorlagenIds = PelriroAllgemeinDataLayerBase.GetAll<int>(dbDataReader,
                                 _ => true,
                                 _ => _.GetInt32("DokV_Id"));

                        // ToList runs inside both using blocks, so all rows are read before the
                        // reader and connection are disposed, whether or not GetAll yields lazily.
                        return DokumentvorlagenIds.ToList();
                    }
                }
            }, Enumerable.Empty<int>());
        }

        /// <summary>
        /// Gibt alle Sachgebiete die nicht lizensiert sind zurück
        /// </summary>
        /// <returns>Gibt alle Sachgebiete die nicht lizensiert sind zurück</returns>
        public IEnumerable<int> GetAllNichtLizensierteSachgebiete()
        {
            return ExceptionManager.Process(() =>
            {
                // Same EXCEPT pattern for registers: every Reg_Id minus those linked through
                // tIARegister to an install type with dbIALizenz = -1 that also have a securable
                // in category 'Sachgebiet'. Unlike the template query, there is no dbDeleted
                // condition and only one install-type join. Example: registers 10 and 11, with
                // only 10 linked that way, give 11.
                const String sqlStatement = @"
                         SELECT DISTINCT dbo.Register.Reg_Id FROM dbo.Register
                         EXCEPT
                         SELECT DISTINCT dbo.Register.Reg_Id
                         FROM dbo.Register INNER JOIN
                         dbo.tIARegister ON dbo.Register.Reg_Id = dbo.tIARegister.fiReg INNER JOIN
                         dbo.tInstArt ON dbo.tIARegister.fiIA = dbo.tInstArt.idIA INNER JOIN
                         dbo.SYSt_Securable ON dbo.SYSt_Securable.ResourceId = dbo.SYS_ConvertIntToUniqueidentifier(dbo.Register.Reg_Id) INNER JOIN
                         dbo.SYSt_SecurableCategory ON dbo.SYSt_Securable.SYSt_SecurableCategory_Id = dbo.SYSt_SecurableCategory.SYSt_SecurableCategory_Id
                         WHERE (dbo.tInstArt.dbIALizenz = - 1) AND (dbo.SYSt_SecurableCategory.CategoryName = 'Sachgebiet')
                         ORDER BY dbo.Register.Reg_Id ASC";

                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    using (var dbDataReader = connection.ExecuteReader(sqlStatement, CommandType.Text, CommandBehavior.Default))
                    {
                        // Reads Reg_Id from each row; as above, the list is built before the
                        // reader closes.
                        var sachgebieteId = PelriroAllgemeinDataLayerBase.GetAll<int>(dbDataReader,
                                 _ => true,
                                _ => _.GetInt32("Reg_Id"));

                        return sachgebieteId.ToList();
                    }
                }
            }, Enumerable.Empty<int>());
        }

        public IEnumerable<ZeitraumPoco> GetAktenstrukturZeitraum(int ps_Id, int year)
        {
            // Opens and disposes its own connection, then delegates. ExceptionManager.Process
            // wraps both this call and the inner one, each with the empty sequence as fallback.
            return ExceptionManager.Process(() =>
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAktenstrukturZeitraum(connection, ps_Id, year);
                }
            }, Enumerable.Empty<ZeitraumPoco>());
        }

        /// <summary>
        /// Returns the periods reached from the files of person ps_Id through their Aktenstruktur
        /// entries, keeping only periods whose start lies in the given year.
        /// </summary>
        public IEnumerable<ZeitraumPoco> GetAktenstrukturZeitraum(IDatabaseConnection connection, int ps_Id, int year)
        {
            return ExceptionManager.Process(() =>
            {
                // DISTINCT collapses the many Aktenstruktur rows that point at one Zeitraum into a
                // single period. Although Zeitraum is LEFT OUTER JOINed, entries without a period
                // drop out, because YEAR of a NULL Zt_Von never equals @Year. Example: year 2023
                // keeps a period starting 2023-04-01, but not one starting 2022-12-01 that ends in
                // 2023.
                String whereStatement = @"SELECT DISTINCT Zeitraum.Zt_Id, Zeitraum.Zt_Von, Zeitraum.Zt_Bis
                        FROM Aktenstruktur INNER JOIN
                            Akten ON Aktenstruktur.Akt_Id = Akten.Akt_Id LEFT OUTER JOIN
                            Zeitraum ON Aktenstruktur.Zt_Id = Zeitraum.Zt_Id
                        WHERE (YEAR(Zeitraum.Zt_Von) = @Year) AND (Akten.Ps_Id = @ps_Id)";

                // ps_Id and year are bound as Int32 parameters; the SQL text itself does not
                // change between calls.
                using (var dbDataReader = connection.ExecuteReader(whereStatement, CommandType.Text, CommandBehavior.Default,
                                                                      connection.CreateParameter("@ps_Id", () => ps_Id, DbType.Int32, 4, 10, 0),
                                                                      connection.CreateParameter("@Year", () => year, DbType.Int32, 4, 10, 0)))
                {
                    // CreateNewZeitraumPoco is applied to rows holding only Zt_Id, Zt_Von and
                    // Zt_Bis, so any further column the factory reads would have to be added to
                    // the SELECT.
                    return PelriroAllgemeinDataLayerBase.GetAll<ZeitraumPoco>(dbDataReader,
                        _ => true,
                        _ => CreateNewZeitraumPoco(dbDataReader)).ToList();
                }
            }, Enumerable.Empty<ZeitraumPoco>());
        }

        public IEnumerable<ZeitraumPoco> GetAktenstrukturZeitraumByAktIdAndYear(int aktId, int year)
        {
            // Connection-less wrapper: opens a connection for this one query and returns the empty
            // sequence as fallback.
            return ExceptionManager.Process(() =>
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAktenstrukturZeitraumByAktIdAndYear(connection, aktId, year);
                }
            }, Enumerable.Empty<ZeitraumPoco>());
        }

        public IEnumerable<ZeitraumPoco> GetAktenstrukturZeitraumByAktIdAndYear(IDatabaseConnection connection, int aktId, int year)
        {
            return ExceptionManager.Process(() =>
            {
                // Same period lookup, keyed by file id instead of person. It filters
                // Aktenstruktur.Akt_Id directly, so the join to Akten only requires the file row
                // to exist. The year rule, and the dropping of entries without a period, match
                // GetAktenstrukturZeitraum.
                String whereStatement = @"SELECT DISTINCT Zeitraum.Zt_Id, Zeitraum.Zt_Von, Zeitraum.Zt_Bis
                        FROM Aktenstruktur 
                        INNER JOIN Akten ON Aktenstruktur.Akt_Id = Akten.Akt_Id 
                        LEFT OUTER JOIN Zeitraum ON Aktenstruktur.Zt_Id = Zeitraum.Zt_Id
                    WHERE (YEAR(Zeitraum.Zt_Von) = @Year) AND [dbo].[Aktenstruktur].[Akt_Id] = @AktId";

                // aktId and year are bound as Int32 parameters, in the same way as in the
                // person-based overload.
                using (var dbDataReader = connection.ExecuteReader(whereStatement, CommandType.Text, CommandBehavior.Default,
                                                                      connection.CreateParameter("@AktId", () => aktId, DbType.Int32, 4, 10, 0),
                                                                      connection.CreateParameter("@Year", () => year, DbType.Int32, 4, 10, 0)))
                {
                    return PelriroAllgemeinDataLayerBase.GetAll<ZeitraumPoco>(dbDataReader,
                        _ => true,
                        _ => CreateNewZeitraumPoco(dbDataReader)).ToList();
                }
            }, Enumerable.Empty<ZeitraumPoco>());
        }

        public IEnumerable<AktenstrukturPoco> GetAllAktenstruktur(int akten_Id, int year)
        {
            // Connection-less wrapper around the overload below, with the empty sequence as
            // fallback.
            return ExceptionManager.Process(() =>
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAllAktenstruktur(connection, akten_Id, year);
                }
            }, Enumerable.Empty<AktenstrukturPoco>());
        }

        public IEnumerable<AktenstrukturPoco> GetAllAktenstruktur(IDatabaseConnection connection, int akten_Id, int year)
        {
            return ExceptionManager.Process(() =>
            {
                // Starts from the base Aktenstruktur column list and adds document info, template
                // and period columns through LEFT JOINs. Entries without a template or document
                // info still appear, with NULLs in those columns. The year filter on Zeitraum
                // removes entries that have no period. ORDER BY AS_ParentId, AS_SortNr groups rows
                // by parent and sorts them within it; for example, parent 5 with sort numbers 1, 2
                // and 3 comes before parent 6.
                String selectStatement = $@"SELECT {AktenstrukturDefaulSqlColums} 
                        ,DokumentInfo.DI_DocInfo
                        ,DokumentInfo.DI_NichtVortragbar
                        ,DokumentVorlagen.DokV_Key
                        ,Dokumentvorlagen.DokV_PropString
                        ,Dokumentvorlagen.dlNotifyOnAction
                        ,Zeitraum.Zt_Von 
                        FROM Aktenstruktur 
                            LEFT JOIN Dokumentvorlagen
                            ON Aktenstruktur.DokV_Id = Dokumentvorlagen.DokV_Id
                            LEFT JOIN DokumentInfo
                            ON Aktenstruktur.DI_Id = DokumentInfo.DI_Id
						    LEFT JOIN Zeitraum
						    ON Aktenstruktur.Zt_Id = Zeitraum.Zt_Id
                WHERE (Aktenstruktur.Akt_Id = @Akt_Id) AND (YEAR(Zeitraum.Zt_Von) = @Year)
                ORDER BY Aktenstruktur.AS_ParentId, Aktenstruktur.AS_SortNr";

                // Two Int32 parameters: the file id for Akt_Id and the year compared with
                // YEAR(Zt_Von).
                using (var dbDataReader = connection.ExecuteReader(selectStatement, CommandType.Text, CommandBehavior.Default,
                    connection.CreateParameter("@Akt_Id", () => akten_Id, DbType.Int32, 4, 10, 0), connection.CreateParameter("@Year", () => year, DbType.Int32, 4, 10, 0)))
                {
                    var aktenstrukturPocos = PelriroAllgemeinDataLayerBase.GetAll<AktenstrukturPoco>(dbDataReader,
                           _ => true,
                           _ => {
                               // The base factory fills the Aktenstruktur fields first. The next
                               // lines copy the joined extra columns onto the same poco, using
                               // nullable reads for the numeric columns a LEFT JOIN can leave
                               // NULL.
                               var aktenstrukturPoco = CreateNewAktenstrukturPoco(dbDataReader);
                               aktenstrukturPoco.DI_DocInfo = dbDataReader.GetString("DI_DocInfo");
                               aktenstrukturPoco.DI_NichtVortragbar = dbDataReader.GetNullableInt16("DI_NichtVortragbar");
                               aktenstrukturPoco.DokV_PropString = dbDataReader.GetString("DokV_PropString");
                               aktenstrukturPoco.DokV_Key = dbDataReader.GetNullableInt32("DokV_Key");
                               aktenstrukturPoco.dlNotifyOnAction = dbDataReader.GetNullableInt32("dlNotifyOnAction");
                               return aktenstrukturPoco;
                           });
                    // Built into a list before the reader is disposed, as in every query here.
                    return aktenstrukturPocos.ToList();
                }
            }, Enumerable.Empty<AktenstrukturPoco>());
        }

        public IEnumerable<DokVGueltigkeitPoco> GetAllDokVGueltigkeitWithDokumentvorlage(int sourceYear, int targetYear, int companyType)
        {
            // Connection-less wrapper; sourceYear, targetYear and companyType are passed through
            // unchanged.
            return ExceptionManager.Process(() =>
                        {
                            using (var connection = DatabaseConnectionsManager.CreateConnection())
                            {
                                return GetAllDokVGueltigkeitWithDokumentvorlage(connection, sourceYear, targetYear, companyType);
                            }
                        }, Enumerable.Empty<DokVGueltigkeitPoco>());
        }

        /// <summary>
        /// Returns tDokVGueltigkeit rows whose file type matches and for which targetYear meets one
        /// of the three conditions in the SQL. Each row carries the Dokumentvorlagen columns of the
        /// template named in flIDDokVReplace. The LEFT OUTER JOIN keeps rows whose flIDDokVReplace
        /// points at no template; their DokV_ fields are then read from NULL columns.
        /// </summary>
        public IEnumerable<DokVGueltigkeitPoco> GetAllDokVGueltigkeitWithDokumentvorlage(IDatabaseConnection connection, int sourceYear, int targetYear, int companyType)
        {
            return ExceptionManager.Process(() =>
                {
                    // Worked cases for targetYear 2023. dlYearValidUntil 2020 with
                    // dlYearReplacedUntil 0 qualifies by the first branch, and dlYearValidFrom
                    // 2025 by the second. dlYearValidFrom 2018 with diPeriod 3 gives (2023 - 2018)
                    // % 3 = 2, not 0, so it qualifies by the third; diPeriod 5 gives 0, so that
                    // branch does not select it. dlAktentyp 0 matches any companyType.
                    string sqlStatement = $@"SELECT {tDokVGueltigkeitDefaulSqlColums}
                        ,Dokumentvorlagen.App_Id
                        ,Dokumentvorlagen.Reg_Id
                        ,Dokumentvorlagen.DokV_Key
                        ,Dokumentvorlagen.DokV_Titel
                        ,Dokumentvorlagen.DokV_PropString 
                    FROM tDokVGueltigkeit LEFT OUTER JOIN 
                         Dokumentvorlagen ON tDokVGueltigkeit.flIDDokVReplace = Dokumentvorlagen.DokV_Id
                    WHERE (dlAktentyp = 0 OR dlAktentyp = @companyType)
                    AND (
                          (dlYearValidUntil > 0 
                           AND dlYearValidUntil < @targetyear 
                           AND (dlYearReplacedUntil = 0 OR dlYearReplacedUntil >= @targetyear)
                          )
                          OR (dlYearValidFrom > @targetyear) 
                          OR (
                               (
                                 (@targetyear - dlYearValidFrom) % diPeriod
                               ) <> 0
                             )
                        )";
                    // All values are bound as Int32 parameters. @targetyear occurs several times
                    // in the text but is a single parameter.
                    using (var dbDataReader = connection.ExecuteReader(sqlStatement, CommandType.Text, CommandBehavior.Default,
                                            connection.CreateParameter("@sourceyear", () => sourceYear, DbType.Int32, 4, 10, 0),
                                            connection.CreateParameter("@targetyear", () => targetYear, DbType.Int32, 4, 10, 0),
                                            connection.CreateParameter("@companyType", () => companyType, DbType.Int32, 4, 10, 0)))
                    {
                        var dokVGueltigkeitPocos = PelriroAllgemeinDataLayerBase.GetAll<DokVGueltigkeitPoco>(dbDataReader,
                          _ => true,
                          _ =>
                          {
                              // After the base factory builds the rule, the template columns are
                              // copied onto it under DokV_ names, with nullable ints for the ids
                              // and the key.
                              var dokVGueltigkeitPoco = CreateNewtDokVGueltigkeitPoco(dbDataReader);
                              dokVGueltigkeitPoco.DokV_App_Id = dbDataReader.GetNullableInt32("App_Id");
                              dokVGueltigkeitPoco.DokV_Reg_Id = dbDataReader.GetNullableInt32("Reg_Id");
                              dokVGueltigkeitPoco.DokV_Key = dbDataReader.GetNullableInt32("DokV_Key");
                              dokVGueltigkeitPoco.DokV_Titel = dbDataReader.GetString("DokV_Titel");
                              dokVGueltigkeitPoco.DokV_PropString = dbDataReader.GetString("DokV_PropString");
                              return dokVGueltigkeitPoco;
                          });
                        return dokVGueltigkeitPocos.ToList();
                    }
                }, Enumerable.Empty<DokVGueltigkeitPoco>());
        }

        /// <summary>
        /// Gibt alle Mandantenzeiten die für eine Person im angegebenen Jahr zutreffen zurück. Es dürfte immer nur eine geben
        /// </summary>
        /// <param name="psId">psId</param>
        /// <param name="year">welches Jahr</param>
        /// <returns>alle Mandantenzeiten</returns>
        public IEnumerable<MandantZeitPoco> GetAllMandantZeitByPsIdAndYear(int psId, int year)
        {
            // Connection-less wrapper; the connection is disposed when the inner overload returns.
            return ExceptionManager.Process(() =>
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAllMandantZeitByPsIdAndYear(connection, psId, year);
                }

            }, Enumerable.Empty<MandantZeitPoco>());
        }

        /// <summary>
        /// Gibt alle Mandantenzeiten die für eine Person im angegebenen Jahr zutreffen zurück. Es dürfte immer nur eine geben
        /// </summary>
        /// <param name="psId">psId</param>
        /// <param name="year">welches Jahr</param>
        /// <returns>alle Mandantenzeiten</returns>
        public IEnumerable<MandantZeitPoco> GetAllMandantZeitByPsIdAndYear(IDatabaseConnection connection, int psId, int year)
        {
            return ExceptionManager.Process(() =>
            {
                // The column list and table name come from the base class. Mandant_Zeit is tied to
                // a person through Personalie.Pl_Id, and diYear must equal year exactly. Several
                // Personalie rows for one Ps_Id can each contribute rows, so the result is a list
                // even if a single entry is expected.
                var sqlStatement = String.Format(@"SELECT {0} FROM {1} INNER JOIN [dbo].[Personalie] ON [dbo].[Mandant_Zeit].[Pl_Id] = [dbo].[Personalie].[Pl_Id]
                      WHERE ([dbo].[Personalie].[Ps_Id] = @PsId) AND [dbo].[Mandant_Zeit].[diYear] = @Year", Mandant_ZeitDefaulSqlColums, Mandant_ZeitTableName);

                // These parameters are created without an explicit DbType or size, so their types
                // are left to CreateParameter.
                using (var dbDataReader = connection.ExecuteReader(sqlStatement, CommandType.Text, CommandBehavior.Default,
                                                                      connection.CreateParameter("@PsId", () => psId), connection.CreateParameter("@Year", () => year)))
                {
                    var mandant_ZeitPocos = PelriroAllgemeinDataLayerBase.GetAll<MandantZeitPoco>(dbDataReader,
                           _ => true,
                           _ => CreateNewMandant_ZeitPoco(dbDataReader));
                    return mandant_ZeitPocos.ToList();
                }
            }, Enumerable.Empty<MandantZeitPoco>());
        }

        /// <summary>
        /// Gibt alle Mandantenzeiten die für eine Person der angegebene Person als der letzte geladene gefunden wird zurück.
        /// </summary>
        /// <param name="psId">psId</param>
        /// <returns>MandantZeitPoco</returns>
        public MandantZeitPoco GetMandantZeitCurrentYearByPsId(int psId)
        {
            // null is the fallback here because the method returns a single poco, not a sequence.
            return ExceptionManager.Process(() =>
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetMandantZeitCurrentYearByPsId(connection, psId);
                }

            }, null);
        }

        /// <summary>
        /// Gibt alle Mandantenzeiten die für eine Person der angegebene Person als der letzte geladene gefunden wird zurück.
        /// </summary>
        /// <param name="psId">psId</param>
        /// <returns>MandantZeitPoco</returns>
        public MandantZeitPoco GetMandantZeitCurrentYearByPsId(IDatabaseConnection connection, int psId)
        {
            return ExceptionManager.Process(() =>
            {
                // TOP 1 without ORDER BY: when several rows match, which one comes back is left to
                // the database. dbCurrentYear is compared with the value -1, supplied as
                // @CurrentYear.
                var sqlStatement = String.Format(@"SELECT TOP 1 {0} FROM [dbo].[Mandant_Zeit] INNER JOIN [dbo].[Personalie] ON [dbo].[Mandant_Zeit].[Pl_Id] = [dbo].[Personalie].[Pl_Id]
                          WHERE ([dbo].[Personalie].[Ps_Id] = @PsId) AND [dbo].[Mandant_Zeit].[dbCurrentYear] = @CurrentYear", Mandant_ZeitDefaulSqlColums);

                using (var dbDataReader = connection.ExecuteReader(sqlStatement, CommandType.Text, CommandBehavior.Default,
                                                                      connection.CreateParameter("@PsId", () => psId), connection.CreateParameter("@CurrentYear", () => -1)))
                {
                    // At most one row is read, and the factory runs only if Read returned true.
                    if (dbDataReader.Read())
                    {
                        return CreateNewMandant_ZeitPoco(dbDataReader);
                    }
                    // No matching row gives null.
                    return null;
                }
            }, null);
        }

        /// <summary>
        /// Gibt alle Ansprechpartner_Zeiten für eine Zeiteinheit zurück.
        /// Die Methode ignoriert die Felder aspJob, aspInteresse, fiZtAspKat sowie Mob-Nummern
        /// (die Personalie wird dann wieder eine dieser Telefonnummern haben).
        /// </summary>
        /// <param name="zt_Id">Zeit id</param>
        /// <returns>Ansprechpartnerpersonalie/Ansprechpartner_Zeit Beziehungen</returns>
        public IEnumerable<AnsprechpartnerZeitPoco> GetAllAnsprechpartnerZeitByZt_Id(int zt_Id)
        {
            // Connection-less wrapper with the empty sequence as fallback.
            return ExceptionManager.Process(() =>
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAllAnsprechpartnerZeitByZt_Id(connection, zt_Id);
                }

            }, Enumerable.Empty<AnsprechpartnerZeitPoco>());
        }

        /// <summary>
        /// Gibt alle Ansprechpartner_Zeiten für eine Zeiteinheit zurück.
        /// Die Methode ignoriert die Felder aspJob, aspInteresse, fiZtAspKat sowie Mob-Nummern
        /// (die Personalie wird dann wieder eine dieser Telefonnummern haben).
        /// </summary>
        /// <param name="zt_Id">Zeit id</param>
        /// <returns>Ansprechpartnerpersonalie/Ansprechpartner_Zeit Beziehungen</returns>
        public IEnumerable<AnsprechpartnerZeitPoco> GetAllAnsprechpartnerZeitByZt_Id(IDatabaseConnection connection, int zt_Id)
        {
            return ExceptionManager.Process(() =>
            {
                // Selects the Ansprechpartner_Zeit rows of period zt_Id, joined to Personalie on
                // Pl_Id so that Personalie.Ps_Id can be appended after the base column list.
                var sqlStatement = String.Format(@"SELECT {0}, [dbo].[Personalie].[Ps_Id] FROM [dbo].[Ansprechpartner_Zeit] INNER JOIN [dbo].[Personalie] ON [dbo].[Ansprechpartner_Zeit].[Pl_Id] = [dbo].[Personalie].[Pl_Id]
                      WHERE [dbo].[Ansprechpartner_Zeit].[Zt_Id] = @Zt_Id", Ansprechpartner_ZeitDefaulSqlColums);

                using (var dbDataReader = connection.ExecuteReader(sqlStatement, CommandType.Text, CommandBehavior.Default,
                                                                      connection.CreateParameter("@Zt_Id", () => zt_Id, DbType.Int32, 4, 10, 0)))
                {
                    var ansprechpartner_ZeitPocos = PelriroAllgemeinDataLayerBase.GetAll<AnsprechpartnerZeitPoco>(dbDataReader,
                           _ => true,
                           _ =>
                           {
                               var ansprechpartner_ZeitPoco = CreateNewAnsprechpartner_ZeitPoco(dbDataReader);
                               // Ps_Id comes from the joined Personalie column and is set after
                               // the base factory has built the poco.
                               ansprechpartner_ZeitPoco.Ps_Id = dbDataReader.GetInt32("Ps_Id");
                               return ansprechpartner_ZeitPoco;
                           });
                    return ansprechpartner_ZeitPocos.ToList();
                }
            }, Enumerable.Empty<AnsprechpartnerZeitPoco>());
        }

        /// <summary>
        /// Gibt alle LAPs für eine Zeiteinheit zurück. Die Methode ignoriert die Felder aspJob, aspInteresse, 
        /// fiZtAspKat sowie Mob-Nummern (die Personalie wird dann wieder eine dieser Telefonnummern haben).
        /// </summary>
        /// <param name="zt_Id">Zeit id</param>
        /// <returns>LAPs</returns>
        public IEnumerable<LAPZeitPoco> GetAllEhegatteZeitByZt_Id(int zt_Id)
        {
            return ExceptionManager.Process(() =>
            {
                // Connection-less wrapper with the empty sequence as fallback.
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAllEhegatteZeitByZt_Id(connection, zt_Id);
                }

            }, Enumerable.Empty<LAPZeitPoco>());
        }

        /// <summary>
        /// Gibt alle LAPs für eine Zeiteinheit zurück. Die Methode ignoriert die Felder aspJob, aspInteresse, 
        /// fiZtAspKat sowie Mob-Nummern (die Personalie wird dann wieder eine dieser Telefonnummern haben).
        /// </summary>
        /// <param name="zt_Id">Zeit id</param>
        /// <returns>LAPs</returns>
        public IEnumerable<LAPZeitPoco> GetAllEhegatteZeitByZt_Id(IDatabaseConnection connection, int zt_Id)
        {
            return ExceptionManager.Process(() =>
            {
                // Same shape as the Ansprechpartner_Zeit query, over LAP_Zeit: all rows of period
                // zt_Id, with Personalie.Ps_Id appended.
                var sqlStatement = string.Format(@"SELECT {0}, [dbo].[Personalie].[Ps_Id]
			 			FROM [dbo].[LAP_Zeit] INNER JOIN [dbo].[Personalie] ON [dbo].[LAP_Zeit].[Pl_Id] = [dbo].[Personalie].[Pl_Id]
                        WHERE [dbo].[LAP_Zeit].[Zt_Id] = @Zt_Id", LAP_ZeitDefaulSqlColums);

                using (var dbDataReader = connection.ExecuteReader(sqlStatement, CommandType.Text, CommandBehavior.Default,
                                                                      connection.CreateParameter("@Zt_Id", () => zt_Id, DbType.Int32, 4, 10, 0)))
                {
                    var lapPocos = PelriroAllgemeinDataLayerBase.GetAll<LAPZeitPoco>(dbDataReader,
                           _ => true,
                           _ =>
                           {
                               var lapPoco = CreateNewLAP_ZeitPoco(dbDataReader);
                               // Ps_Id is set from the Personalie column after the base LAP
                               // factory has run.
                               lapPoco.Ps_Id = dbDataReader.GetInt32("Ps_Id");
                               return lapPoco;
                           });
                    return lapPocos.ToList();
                }
            }, Enumerable.Empty<LAPZeitPoco>());
        }

        public IEnumerable<KindZeitPoco> GetAllKindZeitByZt_Id(int zt_Id)
        {
            // Connection-less wrapper with the empty sequence as fallback.
            return ExceptionManager.Process(() =>
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAllKindZeitByZt_Id(connection, zt_Id);
                }

            }, Enumerable.Empty<KindZeitPoco>());
        }

        public IEnumerable<KindZeitPoco> GetAllKindZeitByZt_Id(IDatabaseConnection connection, int zt_Id)
        {
            return ExceptionManager.Process(() =>
            {
                // Joins one table further than the LAP and contact person queries, from Personalie
                // to Person_v4, to get the birth date. Ps_Id is taken from Person_v4, which by the
                // join condition equals Personalie.Ps_Id.
                var sqlStatement = string.Format(@"SELECT {0}
                        ,[dbo].[Person_v4].[Ps_Id]
                        ,[dbo].[Person_v4].[Ps_GebDat]
			 			FROM [dbo].[Kind_Zeit] INNER JOIN [dbo].[Personalie] ON [dbo].[Kind_Zeit].[Pl_Id] = [dbo].[Personalie].[Pl_Id]
                            INNER JOIN Person_v4 ON Personalie.Ps_Id = Person_v4.Ps_Id
                        WHERE [dbo].[Kind_Zeit].[Zt_Id] = @Zt_Id", Kind_ZeitDefaulSqlColums);

                using (var dbDataReader = connection.ExecuteReader(sqlStatement, CommandType.Text, CommandBehavior.Default,
                                                                      connection.CreateParameter("@Zt_Id", () => zt_Id, DbType.Int32, 4, 10, 0)))
                {
                    var KindZeitPocos = PelriroAllgemeinDataLayerBase.GetAll<KindZeitPoco>(dbDataReader,
                           _ => true,
                           _ =>
                           {
                               var KindZeitPoco = CreateNewKind_ZeitPoco(dbDataReader);
                               // Both person fields come from the appended Person_v4 columns and
                               // are set after the base Kind_Zeit factory has run.
                               KindZeitPoco.Ps_Id = dbDataReader.GetInt32("Ps_Id");
                               // Read as a nullable DateTime, so a person without a stored birth
                               // date is represented as null.
                               KindZeitPoco.Ps_GebDat = dbDataReader.GetNullableDateTime("Ps_GebDat");
                               return KindZeitPoco;
                           });
                    return KindZeitPocos.ToList();
                }
            }, Enumerable.Empty<KindZeitPoco>());
        }

        public IEnumerable<BankkontoPoco> GetAllBankkontoByPsIdAndZtId(int psId, int ztId)
        {
            // Connection-less wrapper with the empty sequence as fallback.
            return ExceptionManager.Process(() =>
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAllBankkontoByPsIdAndZtId(connection, psId, ztId);
                }
            }, Enumerable.Empty<BankkontoPoco>());
        }

        public IEnumerable<BankkontoPoco> GetAllBankkontoByPsIdAndZtId(IDatabaseConnection connection, int psId, int ztId)
        {
            return ExceptionManager.Process(() =>
            {
                // Accounts linked to person psId for period ztId through Person_Bankkonto. Because
                // the join is not made distinct, an account linked twice for the same pair appears
                // twice.
                var sqlStatement = string.Format(@"SELECT {0} FROM Bankkonto INNER JOIN Person_Bankkonto ON Bankkonto.Bk_Id = Person_Bankkonto.Bk_Id 
                      WHERE (Person_Bankkonto.Ps_Id = @psId) AND (Person_Bankkonto.Zt_Id = @ztId)", BankkontoDefaulSqlColums);

                // Both parameters are created without an explicit DbType, unlike most of the Int32
                // parameters above.
                using (var dbDataReader = connection.ExecuteReader(sqlStatement, CommandType.Text, CommandBehavior.Default,
                                                                      connection.CreateParameter("@psId", () => psId), connection.CreateParameter("@ztId", () => ztId)))
                {
                    var bankkontoPocos = PelriroAllgemeinDataLayerBase.GetAll<BankkontoPoco>(dbDataReader,
                           _ => true,
                           _ => CreateNewBankkontoPoco(dbDataReader));
                    return bankkontoPocos.ToList();
                }
            }, Enumerable.Empty<BankkontoPoco>());
        }

        public IEnumerable<STMBKtoZusatzPoco> GetAllBankkontoZusatzByPsIdAndZtId(int psId, int ztId)
        {
            // Connection-less wrapper with the empty sequence as fallback.
            return ExceptionManager.Process(() =>
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAllBankkontoZusatzByPsIdAndZtId(connection, psId, ztId);
                }
            }, Enumerable.Empty<STMBKtoZusatzPoco>());
        }

        public IEnumerable<STMBKtoZusatzPoco> GetAllBankkontoZusatzByPsIdAndZtId(IDatabaseConnection connection, int psId, int ztId)
        {
            return ExceptionManager.Process(() =>
            {
                // An IN subquery is used instead of a join, so each STM_BKtoZusatz row appears at
                // most once, even when its account is linked several times. The parameter is named
                // @companyId in the SQL but carries psId.
                var sqlStatement = string.Format(@"SELECT {0} FROM [dbo].[STM_BKtoZusatz] WHERE STM_BKtoZusatz.BKZ_BK_Id IN (SELECT BK_ID FROM Person_Bankkonto 
                      WHERE PS_ID = @companyId AND Person_Bankkonto.Zt_Id = @ztId)", STM_BKtoZusatzDefaulSqlColums);

                // Two Int32 parameters: psId under the name @companyId, and ztId.
                using (var dbDataReader = connection.ExecuteReader(sqlStatement, CommandType.Text, CommandBehavior.Default,
                                                                      connection.CreateParameter("@companyId", () => psId, DbType.Int32, 4, 10, 0),
                                                                      connection.CreateParameter("@ztId", () => ztId, DbType.Int32, 4, 10, 0)))
                {
                    var stmBKtoZusatzPocos = PelriroAllgemeinDataLayerBase.GetAll<STMBKtoZusatzPoco>(dbDataReader,
                           _ => true,
                           _ => CreateNewSTM_BKtoZusatzPoco(dbDataReader));
                    return stmBKtoZusatzPocos.ToList();
                }
            }, Enumerable.Empty<STMBKtoZusatzPoco>());
        }

        /// <summary>
        /// Gibt die Wirtschaftsjahr anhand der übergebenen Parameter als erste Element 
        /// zurück. Kann null zurückgeben wenn nicht gefunden wird.
        /// </summary>
        /// <param name="psId">psId</param>
        /// <param name="wJTyp">Wirtschaftsjahr Typ</param>
        /// <param name="ztVon">Zeitraum Von</param>
        /// <param name="ztBis">Zeitraum Bis</param>
        /// <param name="bezeichnung">Wirtschaftsjahr Bezeichnung</param>
        /// <returns>PersonWirtschaftsjahrPoco</returns>
        public PersonWirtschaftsjahrPoco GetWirtschaftsjahrWithZeitraum(int psId, int wJTyp, DateTime ztVon, DateTime ztBis, string bezeichnung)
        {
            // Connection-less wrapper; null is the fallback because a single poco is returned.
            return ExceptionManager.Process(() =>
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetWirtschaftsjahrWithZeitraum(connection, psId, wJTyp, ztVon, ztBis, bezeichnung);
                }
            }, null);
        }

        /// <summary>
        /// Gibt die Wirtschaftsjahr anhand der übergebenen Parameter als erste Element 
        /// zurück. Kann null zurückgeben wenn nicht gefunden wird.
        /// </summary>
        /// <param name="connection">die Database Connection</param>
        /// <param name="psId">psId</param>
        /// <param name="wJTyp">Wirtschaftsjahr Typ</param>
        /// <param name="ztVon">Zeitraum Von</param>
        /// <param name="ztBis">Zeitraum Bis</param>
        /// <param name="bezeichnung">Wirtschaftsjahr Bezeichnung</param>
        /// <returns>PersonWirtschaftsjahrPoco</returns>
        public PersonWirtschaftsjahrPoco GetWirtschaftsjahrWithZeitraum(IDatabaseConnection connection, int psId, int wJTyp, DateTime ztVon, DateTime ztBis, string bezeichnung)
        {
            return ExceptionManager.Process(() =>
            {
                // One parameter per filter value. They are passed with the clause to the private
                // GetAllWirtschaftsjahrWithZeitraum, which appends the clause after WHERE.
                var dbparam = new[]
                {
                    connection.CreateParameter("@PsId", () => psId),
                    connection.CreateParameter("@WjTyp", () => wJTyp),
                    connection.CreateParameter("@ztVon", () => ztVon),
                    connection.CreateParameter("@ztBis", () => ztBis),
                    connection.CreateParameter("@bezeichnung", () => bezeichnung)
                };

                // Zt_Von and Zt_Bis must equal the passed DateTime values exactly, time of day
                // included, and bezeichnung must equal WJ_Bezeichnung.
                var whereClause = @"(Person_Wirtschaftsjahr.Ps_Id = @PsId) 
                            AND (Person_Wirtschaftsjahr.dlWJTyp = @WJTyp) 
                            AND (Zeitraum.Zt_Von = @ztVon) 
                            AND (Zeitraum.Zt_Bis = @ztBis)
                            AND (Person_Wirtschaftsjahr.WJ_Bezeichnung = @bezeichnung)";

                // The helper orders by Zt_Bis descending, so FirstOrDefault picks the match with
                // the latest end date; when nothing matches, it gives null.
                return GetAllWirtschaftsjahrWithZeitraum(connection, whereClause, dbparam).FirstOrDefault();
            }, null);
        }

        /// <summary>
        /// Gibt die Wirtschaftsjahr anhand der übergebenen Parameter als erste Element 
        /// zurück. Kann null zurückgeben wenn nicht gefunden wird.
        /// </summary>
        /// <param name="psId">psId</param>
        /// <param name="wJTyp">Wirtschaftsjahr Typ</param>
        /// <param name="ztVon">Zeitraum Von</param>
        /// <param name="ztBis">Zeitraum Bis</param>
        /// <returns>PersonWirtschaftsjahrPoco</returns>
        public PersonWirtschaftsjahrPoco GetWirtschaftsjahrWithZeitraum(int psId, int wJTyp, DateTime ztVon, DateTime ztBis)
        {
            return ExceptionManager.Process(() =>
            {
                // Connection-less wrapper around the four-filter lookup, with null as fallback.
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetWirtschaftsjahrWithZeitraum(connection, psId, wJTyp, ztVon, ztBis);
                }
            }, null);
        }

        /// <summary>
        /// Gibt die Wirtschaftsjahr anhand der übergebenen Parameter als erste Element 
        /// zurück. Kann null zurückgeben wenn nicht gefunden wird.
        /// </summary>
        /// <param name="connection">die Database Connection</param>
        /// <param name="psId">psId</param>
        /// <param name="wJTyp">Wirtschaftsjahr Typ</param>
        /// <param name="ztVon">Zeitraum Von</param>
        /// <param name="ztBis">Zeitraum Bis</param>
        /// <returns>PersonWirtschaftsjahrPoco</returns>
        public PersonWirtschaftsjahrPoco GetWirtschaftsjahrWithZeitraum(IDatabaseConnection connection, int psId, int wJTyp, DateTime ztVon, DateTime ztBis)
        {
            return ExceptionManager.Process(() =>
            {
                var dbparam = new[]
                {
                    connection.CreateParameter("@PsId", () => psId),
                    connection.CreateParameter("@WjTyp", () => wJTyp),
                    connection.CreateParameter("@ztVon", () => ztVon),
                    connection.CreateParameter("@ztBis", () => ztBis)
                };

                // The same lookup without the description filter. Fiscal years that share type and
                // dates but differ in WJ_Bezeichnung can all match, and the first by Zt_Bis
                // descending is returned.
                var whereClause = @"(Person_Wirtschaftsjahr.Ps_Id = @PsId) AND (Person_Wirtschaftsjahr.dlWJTyp = @WJTyp) AND (Zeitraum.Zt_Von = @ztVon) AND (Zeitraum.Zt_Bis = @ztBis)";

                // As above, FirstOrDefault turns an empty result into null.
                return GetAllWirtschaftsjahrWithZeitraum(connection, whereClause, dbparam).FirstOrDefault();
            }, null);
        }

        /// <summary>
        /// Gibt die Wirtschaftsjahr anhand der übergebenen Parameter zurück.
        /// </summary>
        /// <param name="psId">psId</param>
        /// <param name="wJTyp">Wirtschaftsjahr Typ</param>
        /// <returns>PersonWirtschaftsjahrPoco</returns>
        public IEnumerable<PersonWirtschaftsjahrPoco> GetAllWirtschaftsjahrWithZeitraum(int psId, int wJTyp)
        {
            return ExceptionManager.Process(() =>
            {
                // Connection-less wrapper with the empty sequence as fallback.
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAllWirtschaftsjahrWithZeitraum(connection, psId, wJTyp);
                }
            }, Enumerable.Empty<PersonWirtschaftsjahrPoco>());
        }

        /// <summary>
        /// Gibt die Wirtschaftsjahr anhand der übergebenen Parameter zurück.
        /// </summary>
        /// <param name="connection">die Database Connection</param>
        /// <param name="psId">psId</param>
        /// <param name="wJTyp">Wirtschaftsjahr Typ</param>
        /// <returns>PersonWirtschaftsjahrPoco</returns>
        public IEnumerable<PersonWirtschaftsjahrPoco> GetAllWirtschaftsjahrWithZeitraum(IDatabaseConnection connection, int psId, int wJTyp)
        {
            return ExceptionManager.Process(() =>
            {
                var dbparam = new[]
                {
                    connection.CreateParameter("@PsId", () => psId),
                    connection.CreateParameter("@WjTyp", () => wJTyp)
                };

                // Filters only by person and type, so every fiscal year of that type is returned,
                // newest end date first.
                var whereClause = @"(Person_Wirtschaftsjahr.Ps_Id = @PsId) AND (Person_Wirtschaftsjahr.dlWJTyp = @WJTyp)";

                return GetAllWirtschaftsjahrWithZeitraum(connection, whereClause, dbparam);
            }, Enumerable.Empty<PersonWirtschaftsjahrPoco>());
        }

        /// <summary>
        /// Updated alle Werte in der Tabelle KuLief_Zeit(Zeit ID zuweisen)
        /// </summary>
        /// <param name="connection">DbConnection</param>
        /// <param name="KuLiefZeitPoco">bisherige Kunden/Lieferanten-Zeit</param>
        /// <param name="mandantZeitTarget">Ziel-Mandantenzeit, deren Zeit ID zugewiesen wird</param>
        internal void UpdateKuLief_Zeit(IDatabaseConnection connection, KuLiefZeitPoco KuLiefZeitPoco, MandantZeitPoco mandantZeitTarget)
        {
            // Moves the KuLief_Zeit rows of one Personalie from the old period to the target's
            // period; only rows with both the poco's Pl_Id and its Zt_Id change. When no row
            // matches, nothing is updated and SQL raises no error.
            var sqlStatement = @"UPDATE dbo.KuLief_Zeit SET Zt_Id = @Zt_Id_New WHERE Pl_Id = @Pl_Id AND Zt_Id = @Zt_Id_Old";
            // The values are captured in lambdas and read from the pocos when the parameters take
            // them; a null poco or target fails at that point.
            var parameters = new[] { 
                connection.CreateParameter("@Zt_Id_New", () => mandantZeitTarget.Zt_Id),
                connection.CreateParameter("@Zt_Id_Old", () => KuLiefZeitPoco.Zt_Id),
                connection.CreateParameter("@Pl_Id", () => KuLiefZeitPoco.Pl_Id)
                };

            // Runs on the caller's connection without ExceptionManager.Process, so database errors
            // reach the caller.
            connection.ExecuteNonQuery(sqlStatement, CommandType.Text, parameters);
        }

        /// <summary>
        /// Gibt die Wirtschaftsjahr anhand der übergebenen Parameter zurück.
        /// </summary>
        /// <param name="psId">psId</param>
        /// <param name="WJTyp">Wirtschaftsjahr Typ</param>
        /// <param name="year">welches Jahr</param>
        /// <returns>PersonWirtschaftsjahrPoco</returns>
        public IEnumerable<PersonWirtschaftsjahrPoco> GetAllWirtschaftsjahrWithZeitraum(int psId, int WJTyp, int year)
        {
            return ExceptionManager.Process(() =>
            {
                // Connection-less wrapper with the empty sequence as fallback.
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAllWirtschaftsjahrWithZeitraum(connection, psId, WJTyp, year);
                }
            }, Enumerable.Empty<PersonWirtschaftsjahrPoco>());
        }

        /// <summary>
        /// Gibt die Wirtschaftsjahr anhand der übergebenen Parameter zurück.
        /// </summary>
        /// <param name="connection">die Database Connection</param>
        /// <param name="psId">psId</param>
        /// <param name="wJTyp">Wirtschaftsjahr Typ</param>
        /// <param name="year">welches Jahr</param>
        /// <returns>PersonWirtschaftsjahrPoco</returns>
        public IEnumerable<PersonWirtschaftsjahrPoco> GetAllWirtschaftsjahrWithZeitraum(IDatabaseConnection connection, int psId, int wJTyp, int year)
        {
            return ExceptionManager.Process(() =>
            {
                // The year becomes the range from 1 January to 31 December at midnight; for
                // example, 2023 gives 2023-01-01 and 2023-12-31. A year outside 1 to 9999 makes
                // the DateTime constructor throw when the value is taken.
                var dbparam = new[]
                {
                    connection.CreateParameter("@PsId", () => psId),
                    connection.CreateParameter("@WjTyp", () => wJTyp),
                    connection.CreateParameter("@ztVon", () => new DateTime(year, 1, 1)),
                    connection.CreateParameter("@ztBis", () => new DateTime(year, 12, 31))
                };

                // A fiscal year matches if it ends or starts inside that calendar year. For 2023,
                // a year from 2022-07-01 to 2023-06-30 matches by its end, and one from 2023-07-01
                // to 2024-06-30 by its start. A year from 2022-01-01 to 2024-12-31 has neither
                // date in 2023 and is not returned.
                var whereClause = @"(Person_Wirtschaftsjahr.Ps_Id = @PsId) AND (Person_Wirtschaftsjahr.dlWJTyp = @WJTyp) 
                            AND (( Zeitraum.Zt_Bis >= @ztVon AND Zeitraum.Zt_Bis <= @ztBis) 
                            OR   ( Zeitraum.Zt_VON >= @ztVon AND Zeitraum.Zt_VON <= @ztBis))";

                return GetAllWirtschaftsjahrWithZeitraum(connection, whereClause, dbparam);
            }, Enumerable.Empty<PersonWirtschaftsjahrPoco>());
        }

        public IEnumerable<PersonWirtschaftsjahrPoco> GetAllWirtschaftsjahrWithZeitraumByYear(int psId, int year)
        {
            // Connection-less wrapper with the empty sequence as fallback.
            return ExceptionManager.Process(() =>
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAllWirtschaftsjahrWithZeitraumByYear(connection, psId, year);
                }
            }, Enumerable.Empty<PersonWirtschaftsjahrPoco>());
        }

        public IEnumerable<PersonWirtschaftsjahrPoco> GetAllWirtschaftsjahrWithZeitraumByYear(IDatabaseConnection connection, int psId, int year)
        {
            return ExceptionManager.Process(() =>
            {
                var dbparam = new[]
                {
                    connection.CreateParameter("@PsId", () => psId),
                    connection.CreateParameter("@ztVon", () => new DateTime(year, 1, 1)),
                    connection.CreateParameter("@ztBis", () => new DateTime(year, 12, 31))
                };

                // The same calendar-year overlap rule as the overload above but without the type
                // filter, so fiscal years of every dlWJTyp value come back.
                const string whereClause = @"(dbo.Person_Wirtschaftsjahr.Ps_Id = @PsId)
                                 AND ((dbo.Zeitraum.Zt_Bis >= @ztVon AND dbo.Zeitraum.Zt_Bis <= @ztBis) 
                                      OR (dbo.Zeitraum.Zt_VON >= @ztVon AND dbo.Zeitraum.Zt_VON <= @ztBis))";

                return GetAllWirtschaftsjahrWithZeitraum(connection, whereClause, dbparam);
            }, Enumerable.Empty<PersonWirtschaftsjahrPoco>());
        }

        /// <summary>
        /// Core query for every fiscal-year lookup in this class. Callers pass the body of a WHERE
        /// clause and the matching parameters, and the parameter names in the clause must match
        /// those in the array.
        /// </summary>
        private IEnumerable<PersonWirtschaftsjahrPoco> GetAllWirtschaftsjahrWithZeitraum(IDatabaseConnection connection, string @where, DbParameter[] param)
        {
            return ExceptionManager.Process(() =>
            {
                // An inner join to Zeitraum, so a fiscal year without a period row is never
                // returned.
                var sqlStatement = String.Format(@"SELECT {0}, [dbo].[Zeitraum].[Zt_Von], [dbo].[Zeitraum].[Zt_Bis]
			 			FROM [dbo].[Person_Wirtschaftsjahr] INNER JOIN Zeitraum ON Zeitraum.Zt_Id = Person_Wirtschaftsjahr.Zt_Id",
                        Person_WirtschaftsjahrDefaulSqlColums);

                // An empty clause leaves the statement unfiltered. Every caller in this class
                // passes a non-empty one.
                if (@where.Length > 0)
                {
                    sqlStatement += " WHERE " + @where;
                }
                // Appended after any WHERE, newest Zt_Bis first; the single-result lookups rely on
                // this order for FirstOrDefault.
                sqlStatement += " ORDER BY Zeitraum.Zt_Bis DESC";

                using (var dbDataReader = connection.ExecuteReader(sqlStatement, CommandType.Text, CommandBehavior.Default, param))
                {
                    var WirtschaftsjahrPocos = PelriroAllgemeinDataLayerBase.GetAll<PersonWirtschaftsjahrPoco>(dbDataReader,
                           _ => true,
                           _ =>
                           {
                               // The base factory fills the fiscal-year fields, then Zt_Von and
                               // Zt_Bis from the appended Zeitraum columns are read as DateTime.
                               var WirtschaftsjahrPoco = CreateNewPerson_WirtschaftsjahrPoco(dbDataReader);
                               WirtschaftsjahrPoco.ZeitraumVon = dbDataReader.GetDateTime("Zt_Von");
                               WirtschaftsjahrPoco.ZeitraumBis = dbDataReader.GetDateTime("Zt_Bis");
                               return WirtschaftsjahrPoco;
                           });
                    return WirtschaftsjahrPocos.ToList();
                }
            }, Enumerable.Empty<PersonWirtschaftsjahrPoco>());
        }

        /// <summary>
        /// Ruft die gespeicherte Prozedur SYSp_MandantenBrowser für den angegebenen Mandanten auf.
        /// </summary>
        /// <param name="companyId">companyId</param> 
        public void RefreshMandantenbrowser(int companyId)
        {
            // No ExceptionManager.Process here: unlike the read methods, errors from opening the
            // connection or running the procedure reach the caller.
            using (var connection = DatabaseConnectionsManager.CreateConnection())
            {
                RefreshMandantenbrowser(connection, companyId);
            }
        }

        /// <summary>
        /// Ruft die gespeicherte Prozedur SYSp_MandantenBrowser für den angegebenen Mandanten auf.
        /// </summary>
        /// <param name="connection">DB connection</param> 
        /// <param name="companyId">companyId</param> 
        public void RefreshMandantenbrowser(IDatabaseConnection connection, int companyId)
        {
            // With CommandType.StoredProcedure, this text is the procedure name rather than a
            // statement.
            var sqlStatement = "[dbo].[SYSp_MandantenBrowser]";
            var parameters = new[] { 
                connection.CreateParameter("@lIDMan", () => companyId),
                };
            // Runs on the caller's connection; @lIDMan carries companyId.
            connection.ExecuteNonQuery(sqlStatement, CommandType.StoredProcedure, parameters);
        }

        public IEnumerable<NotizBuchungssatzPoco> GetAllNotizBuchungssatzByBusId(List<int> bus_Ids)
        {
            return ExceptionManager.Process(() =>
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    // Collects the parameters that the WHERE builder adds, so they can be passed
                    // to ExecuteReader as one array.
                    var parameters = new List<DbParameter>();
                    // order stays empty and is inserted into the statement as is; the sort comes
                    // from the base class.
                    string order = string.Empty;
                    var whereStatement = GenerateWhereStatementForNotizBuchungssatzByBusId(connection, parameters, bus_Ids);
                    // Despite its name, this holds the sort expression returned by the base class
                    // for an empty input. " ORDER BY " is added only when it is not empty.
                    var sqlStatement = GetRE_NotizBuchungssatzOrderBy("");
                    // Assembles the base column list, the table name and the base join text, then
                    // the IN condition after WHERE, then the optional sort.
                    var selectStatment = $"SELECT {RE_NotizBuchungssatzDefaulSqlColums} FROM {RE_NotizBuchungssatzTableName}" +
                                            $"{RE_NotizBuchungssatzJoin} WHERE {whereStatement}{order}{(string.IsNullOrEmpty(sqlStatement) ? "" : " ORDER BY ")}{sqlStatement}";

                    using (var dbDataReader = connection.ExecuteReader(selectStatment, CommandType.Text, CommandBehavior.Default, parameters.ToArray()))
                    {
                        // Here the row predicate is the base IsRE_NotizBuchungssatz instead of one
                        // accepting every row, and the base factory is passed as a method group.
                        var sachgebietZuteilungPocos = PelriroAllgemeinDataLayerBase.GetAll<NotizBuchungssatzPoco>(dbDataReader,
                             PelriroAllgemeinDataLayerBase.IsRE_NotizBuchungssatz,
                             CreateNewRE_NotizBuchungssatzPoco);
                        return sachgebietZuteilungPocos.ToList();
                    }
                }
            }, Enumerable.Empty<NotizBuchungssatzPoco>());
        }

        /// <summary>
        /// Builds the IN condition on Bus_Id through SqlGeneratorHelper. The helper receives the
        /// shared parameters list, the pattern with {0} where the value list goes, and busId as its
        /// name argument.
        /// </summary>
        private string GenerateWhereStatementForNotizBuchungssatzByBusId(IDatabaseConnection connection, List<DbParameter> parameters, List<int> bus_Ids)
        {
            var sb = new StringBuilder();
            SqlGeneratorHelper.AddInStatementIfListHasValues(sb, bus_Ids,
                "([dbo].[RE_NotizBuchungssatz].[Bus_Id] IN {0})", parameters, "busId", connection);
            // Returns whatever text the helper wrote into the builder.
            return sb.ToString();
        }

        #region Import aus SBSW

        /// <summary>
        /// Finanzamt-Ansprechpartner-Kommunikationen
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="idFinanzamt"></param>
        /// <returns>Array von PersonKommunikationPoco-Element</returns>
        public IEnumerable<PersonKommunikationPoco> GetAllAnsprechpartnerKommunikationOfFinanzamt(IDatabaseConnection connection, int? idFinanzamt = null)
        {
            return ExceptionManager.Process(() =>
            {
                DbParameter[] whereParam = null;
                string whereClause = null;

                // With an id, the query is limited to contact persons of that Finanzamt. Without
                // one, both stay null and the communication entries of every Finanzamt contact
                // person are returned.
                if (idFinanzamt.HasValue)
                {
                    whereParam = new[]
                    { 
                        connection.CreateParameter("@flFinanzamt", () => idFinanzamt.Value)
                    };
                    whereClause = @"([dbo].[tFinanzamtAnsprechpartner].[flFinanzamt] = @flFinanzamt)";
                }

                // Hands the link table and its Personalie column to
                // GetAllPersonKommunikationOfType, which joins through Personalie to
                // Person_Kommunikation.
                return GetAllPersonKommunikationOfType(connection, "tFinanzamtAnsprechpartner", "tFinanzamtAnsprechpartner.flPlIDAsp", whereClause, whereParam);
            }, Enumerable.Empty<PersonKommunikationPoco>());
        }

        /// <summary>
        /// Finanzamt-Kommunikationen
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="idFinanzamt"></param>
        /// <returns>Array von FinanzamtKommunikationPoco-Element</returns>
        public IEnumerable<FinanzamtKommunikationPoco> GetAllKommunikationOfFinanzamt(IDatabaseConnection connection, int? idFinanzamt = null)
        {
            return ExceptionManager.Process(() =>
            {
                DbParameter[] whereParam = null;
                string whereClause = null;

                if (idFinanzamt.HasValue)
                {
                    // The lambda captures the nullable idFinanzamt itself; on this path it always
                    // has a value.
                    whereParam = new[]
                    { 
                        connection.CreateParameter("@flFinanzamt", () => idFinanzamt)
                    };
                    whereClause = @"([dbo].[tFinanzamt_Kommunikation].[flFinanzamt] = @flFinanzamt)";
                }

                // One row per Finanzamt communication link. Kommunikation and Kommunikationsmittel
                // are inner-joined, so links whose entry or means has no row are left out.
                var sqlStatement = String.Format(@"SELECT {0}, {1}, {2} FROM tFinanzamt_Kommunikation INNER JOIN
                         Kommunikation ON tFinanzamt_Kommunikation.flKommunikation = Kommunikation.Km_Id INNER JOIN
                         Kommunikationsmittel ON Kommunikation.Kom_Mitt_Id = Kommunikationsmittel.Kom_Mitt_Id", KommunikationDefaulSqlColums, tFinanzamt_KommunikationDefaulSqlColums, KommunikationsmittelDefaulSqlColums);
                // The WHERE is appended only when an id was given; otherwise whereParam stays null
                // and the query returns every link.
                if (!String.IsNullOrEmpty(whereClause))
                {
                    sqlStatement += " WHERE " + whereClause;
                }

                using (var dbDataReader = connection.ExecuteReader(sqlStatement, CommandType.Text, CommandBehavior.Default, whereParam))
                {
                    var ausnahmePocos = PelriroAllgemeinDataLayerBase.GetAll<FinanzamtKommunikationPoco>(dbDataReader,
                           _ => true,
                           _ =>
                           {
                               // Three factories read the same row: the link poco, its
                               // Kommunikation, and the Kommunikationsmittel attached to that
                               // Kommunikation.
                               FinanzamtKommunikationPoco finanzamtKommunikationPoco = CreateNewtFinanzamt_KommunikationPoco(dbDataReader);
                               finanzamtKommunikationPoco.Kommunikation = CreateNewKommunikationPoco(dbDataReader);
                               finanzamtKommunikationPoco.Kommunikation.Kommunikationsmittel = CreateNewKommunikationsmittelPoco(dbDataReader);
                               return finanzamtKommunikationPoco;
                           });
                    return ausnahmePocos.ToList();
                }
            }, Enumerable.Empty<FinanzamtKommunikationPoco>());
        }

        /// <summary>
        /// Finanzamt Ansprechpartner
        /// </summary>
        /// <returns>Array von FinanzamtAnsprechpartnerPoco-Element</returns>
        public IEnumerable<FinanzamtAnsprechpartnerPoco> GetAllAnsprechpartnerOfFinanzamt()
        {
            return ExceptionManager.Process(() =>
            {
                // This overload passes no id, so it returns the contact persons of every Finanzamt
                // over its own connection.
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAllAnsprechpartnerOfFinanzamt(connection);
                }

            }, Enumerable.Empty<FinanzamtAnsprechpartnerPoco>());
        }

        public IEnumerable<FinanzamtAnsprechpartnerPoco> GetAllAnsprechpartnerOfFinanzamt(IDatabaseConnection connection, int? finanzamtId = null)
        {
            return ExceptionManager.Process(() =>
            {
                string whereClause = null;
                DbParameter[] whereParams = null;
                // With an id, the condition on flFinanzamt restricts the rows to that Finanzamt;
                // without one, whereClause and whereParams stay null.
                if (finanzamtId.HasValue)
                {
                    whereParams = new[] {
                    connection.CreateParameter("@flFinanzamt", () => finanzamtId.Value),
                    };

                    whereClause = @"([dbo].[tFinanzamtAnsprechpartner].[flFinanzamt] = @flFinanzamt)";
                }

                // Delegates to GetAllAnsprechpartnerOfType with the Finanzamt link table, its
                // Personalie column and its own column list. The lambda wraps the contact person
                // built from the same row in a FinanzamtAnsprechpartnerPoco.
                return GetAllAnsprechpartnerOfType(connection, "tFinanzamtAnsprechpartner", "tFinanzamtAnsprechpartner.flPlIDAsp",
                                tFinanzamtAnsprechpartnerDefaulSqlColums,
                                (reader, asp) =>
                                {
                                    var finanzamtAnsprechpartnerPoco = CreateNewtFinanzamtAnsprechpartnerPoco(reader);
                                    finanzamtAnsprechpartnerPoco.Ansprechpartner = asp;
                                    // IsStandartAnsprechspartner is true only when dbDefault
                                    // equals -1; for example, 0 gives false.
                                    finanzamtAnsprechpartnerPoco.Ansprechpartner.IsStandartAnsprechspartner = finanzamtAnsprechpartnerPoco.dbDefault == -1;
                                    return finanzamtAnsprechpartnerPoco;
                                },
                                whereClause,
                                whereParams);
            }, Enumerable.Empty<FinanzamtAnsprechpartnerPoco>());
        }

        /// <summary>
        /// Finanzamt Bankkonto 
        /// </summary>
        /// <returns>Array von BankkontoPoco-Element</returns>
        public IEnumerable<BankkontoPoco> GetAllBankkontoOfFinanzamt()
        {
            return ExceptionManager.Process(() =>
            {
                // Connection-less wrapper with the empty sequence as fallback.
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAllBankkontoOfFinanzamt(connection);
                }

            }, Enumerable.Empty<BankkontoPoco>());
        }

        /// <summary>
        /// Finanzamt Bankkonto 
        /// </summary>
        /// <param name="connection"></param>
        /// <returns>Array von BankkontoPoco-Element</returns>
        public IEnumerable<BankkontoPoco> GetAllBankkontoOfFinanzamt(IDatabaseConnection connection)
        {
            return ExceptionManager.Process(() =>
            {
                // Every Finanzamt account link, with no filter. The inner join to tBank leaves out
                // accounts whose Ba_Id matches no bank row.
                var sqlStatement = String.Format(@"SELECT {0}, {1} FROM tFinanzamt_Bankkonto 
                            INNER JOIN Bankkonto ON tFinanzamt_Bankkonto.flBankkonto = Bankkonto.Bk_Id 
                            INNER JOIN tBank ON Bankkonto.Ba_Id = tBank.IdBank", BankkontoDefaulSqlColums, tBankDefaulSqlColums);
                using (var dbDataReader = connection.ExecuteReader(sqlStatement, CommandType.Text, CommandBehavior.Default))
                {
                    var finanzamtBankkontoPocos = PelriroAllgemeinDataLayerBase.GetAll<BankkontoPoco>(dbDataReader,
                            _ => true,
                            _ =>
                            {
                                var bankkontoPoco = CreateNewBankkontoPoco(dbDataReader);
                                // The bank is built from the same row and attached, so every
                                // returned BankkontoPoco has Bank set.
                                bankkontoPoco.Bank = CreateNewtBankPoco(dbDataReader);
                                return bankkontoPoco;
                            });
                    return finanzamtBankkontoPocos.ToList();
                }
            }, Enumerable.Empty<BankkontoPoco>());
        }

        /// <summary>
        /// Finanzamt Adresse
        /// </summary>
        /// <returns>Array von AdressePoco-Element</returns>
        public IEnumerable<AdressePoco> GetAllAdresseOfFinanzamt()
        {
            return ExceptionManager.Process(() =>
            {
                // Connection-less wrapper with the empty sequence as fallback.
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAllAdresseOfFinanzamt(connection);
                }

            }, Enumerable.Empty<AdressePoco>());
        }

        /// <summary>
        /// Finanzamt Adresse
        /// </summary>
        /// <param name="connection"></param>
        /// <returns>Array von AdressePoco-Element</returns>
        public IEnumerable<AdressePoco> GetAllAdresseOfFinanzamt(IDatabaseConnection connection)
        {
            return ExceptionManager.Process(() =>
            {
                // Addresses linked to any Finanzamt. Unlike the Benutzer and Bank address queries,
                // Land is not joined and Adresse.Land is not filled.
                var sqlStatement = String.Format(@"SELECT {0} FROM tFinanzamt_Adresse INNER JOIN Adresse ON tFinanzamt_Adresse.fiAdresse = Adresse.Adr_Id", AdresseDefaulSqlColums);
                using (var dbDataReader = connection.ExecuteReader(sqlStatement, CommandType.Text, CommandBehavior.Default))
                {
                    var finanzamtAdressePocos = PelriroAllgemeinDataLayerBase.GetAll<AdressePoco>(dbDataReader,
                           _ => true,
                           CreateNewAdressePoco);
                    return finanzamtAdressePocos.ToList();
                }
            }, Enumerable.Empty<AdressePoco>());
        }
        #endregion
        #region Import aus SBSDMS
        /// <summary>
        /// Alle Benutzer Adressen
        /// </summary>
        /// <param name="connection"></param>
        /// <returns>PersonAdressePoco-Element</returns>
        public IEnumerable<PersonAdressePoco> GetAllAdresseOfBenutzer(IDatabaseConnection connection, int? psId = null)
        {
            return ExceptionManager.Process(() =>
            {
                DbParameter[] whereParam = null;
                // Default filter: only persons with a SYSt_Principal row whose IsGroup is 0.
                var whereClause = @"Ps_Id in(select Ps_Id from SYSt_Principal where IsGroup = 0)";

                if (psId.HasValue)
                {
                    whereParam = new[]
                    { 
                        connection.CreateParameter("@PsId", () => psId)
                    };
                    // A given psId replaces the default filter instead of narrowing it, so that
                    // person's addresses come back even if the person has no SYSt_Principal row.
                    whereClause = @"([dbo].[Person_Adresse].[Ps_Id] = @PsId)";
                }

                // The inner join to Land drops addresses whose La_Id matches no Land row.
                var sqlStatement = String.Format(@"SELECT {0}, {1}, {2} FROM Person_Adresse INNER JOIN Adresse ON Person_Adresse.Adr_Id = Adresse.Adr_Id INNER JOIN
                         Land ON Adresse.La_Id = Land.La_Id", AdresseDefaulSqlColums, Person_AdresseDefaulSqlColums, LandDefaulSqlColums);
                if (!String.IsNullOrEmpty(whereClause))
                {
                    sqlStatement += " WHERE " + whereClause;
                }

                using (var dbDataReader = connection.ExecuteReader(sqlStatement, CommandType.Text, CommandBehavior.Default, whereParam))
                {
                    var benutzerAdressePocos = PelriroAllgemeinDataLayerBase.GetAll<PersonAdressePoco>(dbDataReader,
                           _ => true,
                           _ =>
                           {
                               // Three pocos from one row: the link, the Adresse it points to, and
                               // the Land set on that Adresse.
                               var personAdressPoco = CreateNewPerson_AdressePoco(dbDataReader);
                               personAdressPoco.Adresse = CreateNewAdressePoco(dbDataReader);
                               personAdressPoco.Adresse.Land = CreateNewLandPoco(dbDataReader);
                               return personAdressPoco;
                           });
                    return benutzerAdressePocos.ToList();
                }
            }, Enumerable.Empty<PersonAdressePoco>());
        }

        /// <summary>
        /// alle Benutzer Kommunikation
        /// </summary>
        /// <param name="connection"></param>
        /// <returns>PersonKommunikationPoco-Element</returns>
        public IEnumerable<PersonKommunikationPoco> GetAllKommunikationOfBenutzer(IDatabaseConnection connection, int? psId = null)
        {
            return ExceptionManager.Process(() =>
            {
                DbParameter[] whereParam = null;
                // Same default filter as for Benutzer addresses: non-group principals only.
                var whereClause = @"Ps_Id in(select Ps_Id from SYSt_Principal where IsGroup = 0)";

                if (psId.HasValue)
                {
                    whereParam = new[]
                    { 
                        connection.CreateParameter("@PsId", () => psId)
                    };
                    // As with the addresses, a psId replaces the SYSt_Principal filter rather than
                    // being added to it.
                    whereClause = @"([dbo].[Person_Kommunikation].[Ps_Id] = @PsId)";
                }

                // Selects the communication columns, the link columns and the means columns from
                // one three-way inner join.
                var sqlStatement = String.Format(@"SELECT {0}, {1}, {2} FROM Person_Kommunikation INNER JOIN
                         Kommunikation ON Person_Kommunikation.Km_Id = Kommunikation.Km_Id INNER JOIN
                         Kommunikationsmittel ON Kommunikation.Kom_Mitt_Id = Kommunikationsmittel.Kom_Mitt_Id",
                        KommunikationDefaulSqlColums, Person_KommunikationDefaulSqlColums,
                        KommunikationsmittelDefaulSqlColums);
                if (!String.IsNullOrEmpty(whereClause))
                {
                    sqlStatement += " WHERE " + whereClause;
                }

                using (var dbDataReader = connection.ExecuteReader(sqlStatement, CommandType.Text, CommandBehavior.Default, whereParam))
                {
                    var benutzerKommunikationPocos = PelriroAllgemeinDataLayerBase.GetAll<PersonKommunikationPoco>(dbDataReader,
                           _ => true,
                           _ =>
                           {
                               // The link poco gets its Kommunikation, which in turn gets its
                               // Kommunikationsmittel, all read from the current row.
                               var personKommunikationPoco = CreateNewPerson_KommunikationPoco(dbDataReader);
                               personKommunikationPoco.Kommunikation = CreateNewKommunikationPoco(dbDataReader);
                               personKommunikationPoco.Kommunikation.Kommunikationsmittel = CreateNewKommunikationsmittelPoco(dbDataReader);
                               return personKommunikationPoco;
                           });
                    return benutzerKommunikationPocos.ToList();
                }
            }, Enumerable.Empty<PersonKommunikationPoco>());
        }
        #endregion
        #region Import aus SBSW VortragOnlineKonten

        internal void VortragOnlineKonten(IDatabaseConnection connection, int sourceZtId, int targetZtId)
        {
            // A zero for either id means nothing is copied: no statement runs and no exception is
            // thrown.
            if (sourceZtId != 0 && targetZtId != 0)
            {
                // Copies every tOnlineKonto row of the source period to the target period in a
                // single INSERT ... SELECT. Only flidzeit changes; dcGuid and the other columns
                // are copied as they are. Nothing checks for rows already present in the target
                // period, so running it twice inserts every row twice.
                var sqlstmt = @"INSERT INTO [dbo].[tOnlineKonto]
                                     ([flidzeit],  [flIdPs],[dlKontotyp],[dcAccount],[ddBankkonto],[dcAbwInhaber],[flAdresse],[dcAnsprechp],[dcTelefon],[dlTeilnahmeAOC],[flBankingProvider],[flBankingKontotyp],[dcGuid])
                               SELECT @targetZeitID, tok.[flIdPs], tok.[dlKontotyp],tok.[dcAccount],tok.[ddBankkonto],tok.[dcAbwInhaber],tok.[flAdresse],tok.[dcAnsprechp],tok.[dcTelefon],tok.[dlTeilnahmeAOC],tok.[flBankingProvider],tok.[flBankingKontotyp],tok.[dcGuid]
                               FROM   [dbo].[tOnlineKonto] tok
                               WHERE tok.[flIdZeit] = @sourceZeitID";
                var selectParams = new[]
                                       { 
                                            connection.CreateParameter("@sourceZeitID", () => sourceZtId),
                                            connection.CreateParameter("@targetZeitID", () => targetZtId)
                                       };
                // Runs on the caller's connection without ExceptionManager.Process, so failures
                // reach the caller.
                connection.ExecuteNonQuery(sqlstmt, CommandType.Text, selectParams);
            }
        }
        #endregion

        #region Daltetec.Pelriro.Client.Modules.Finanzamt

        /// <summary>
        /// Bank Adresse
        /// </summary>
        /// <param name="connection"></param>
        /// <returns>Array von BankAdressePoco-Element</returns>
        public IEnumerable<BankAdressePoco> GetAllAdresseOfBank(IDatabaseConnection connection, int? idBank = null)
        {
            return ExceptionManager.Process(() =>
            {
                DbParameter[] whereParam = null;
                string whereClause = null;

                // With an id, the condition on flBank limits the result to that bank; without one,
                // the addresses of every bank are returned.
                if (idBank.HasValue)
                {
                    whereParam = new[]
                    { 
                        connection.CreateParameter("@flBank", () => idBank)
                    };
                    whereClause = @"([dbo].[tBank_Adresse].[flBank] = @flBank)";
                }

                // Joins the link to Adresse and Land with inner joins, so addresses without a
                // matching Land row are left out.
                var sqlStatement = String.Format(@"SELECT {0}, {1}, {2} FROM tBank_Adresse INNER JOIN Adresse ON tBank_Adresse.fiAdresse = Adresse.Adr_Id INNER JOIN
                         Land ON Adresse.La_Id = Land.La_Id", AdresseDefaulSqlColums, tBank_AdresseDefaulSqlColums, LandDefaulSqlColums);

                if (!String.IsNullOrEmpty(whereClause))
                {
                    sqlStatement += " WHERE " + whereClause;
                }

                using (var dbDataReader = connection.ExecuteReader(sqlStatement, CommandType.Text, CommandBehavior.Default, whereParam))
                {
                    var bankAdressePocos = PelriroAllgemeinDataLayerBase.GetAll<BankAdressePoco>(dbDataReader,
                           _ => true,
                           _ =>
                           {
                               // Builds the link poco, then attaches the Adresse and that
                               // address's Land, all from the current row.
                               var bankAdressePoco = CreateNewtBank_AdressePoco(dbDataReader);
                               bankAdressePoco.Adresse = CreateNewAdressePoco(dbDataReader);
                               bankAdressePoco.Adresse.Land = CreateNewLandPoco(dbDataReader);
                               return bankAdressePoco;
                           });
                    return bankAdressePocos.ToList();
                }
            }, Enumerable.Empty<BankAdressePoco>());
        }

        /// <summary>
        /// Bank Kommunikation
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="idBank"></param>
        /// <returns>Array von BankKommunikationPoco-Element</returns>
        public IEnumerable<BankKommunikationPoco> GetAllKommunikationOfBank(IDatabaseConnection connection, int? idBank = null)
        {
            return ExceptionManager.Process(() =>
            {
                DbParameter[] whereParam = null;
                string whereClause = null;

                // As above, an id adds the flBank condition and its parameter; otherwise both stay
                // null.
                if (idBank.HasValue)
                {
                    whereParam = new[]
                    { 
                        connection.CreateParameter("@flBank", () => idBank)
                    };
                    whereClause = @"([dbo].[tBank_Kommunikation].[flBank] = @flBank)";
                }

                // Same three-way communication join as for Finanzamt and Gemeinde, starting from
                // tBank_Kommunikation.
                var sqlStatement = String.Format(@"SELECT {0}, {1}, {2} FROM tBank_Kommunikation INNER JOIN
                         Kommunikation ON tBank_Kommunikation.flKommunikation = Kommunikation.Km_Id INNER JOIN
                         Kommunikationsmittel ON Kommunikation.Kom_Mitt_Id = Kommunikationsmittel.Kom_Mitt_Id", KommunikationDefaulSqlColums, tBank_KommunikationDefaulSqlColums, KommunikationsmittelDefaulSqlColums);

                if (!String.IsNullOrEmpty(whereClause))
                {
                    sqlStatement += " WHERE " + whereClause;
                }

                using (var dbDataReader = connection.ExecuteReader(sqlStatement, CommandType.Text, CommandBehavior.Default, whereParam))
                {
                    var bankKommunikationPocos = PelriroAllgemeinDataLayerBase.GetAll<BankKommunikationPoco>(dbDataReader,
                           _ => true,
                           _ =>
                           {
                               // The link poco gets its Kommunikation and that entry's
                               // Kommunikationsmittel, read from the current row.
                               var bankKommunikationPoco = CreateNewtBank_KommunikationPoco(dbDataReader);
                               bankKommunikationPoco.Kommunikation = CreateNewKommunikationPoco(dbDataReader);
                               bankKommunikationPoco.Kommunikation.Kommunikationsmittel = CreateNewKommunikationsmittelPoco(dbDataReader);
                               return bankKommunikationPoco;
                           });
                    return bankKommunikationPocos.ToList();
                }
            }, Enumerable.Empty<BankKommunikationPoco>());
        }

        /// <summary>
        /// Bank Ansprechpartner
        /// </summary>
        /// <param name="connection"></param>
        /// <returns>BankAnsprechpartnerPoco</returns>
        public IEnumerable<BankAnsprechpartnerPoco> GetAllAnsprechpartnerOfBank(IDatabaseConnection connection, int? bankId = null)
        {
            return ExceptionManager.Process(() =>
            {
                string whereClause = null;
                DbParameter[] whereParams = null;

                // With bankId, the rows are limited to contact persons of that bank; otherwise
                // every bank's contact persons are returned.
                if (bankId.HasValue)
                {
                    whereParams = new[] {
                    connection.CreateParameter("@flBank", () => bankId.Value)
                    };

                    whereClause = @"([dbo].[tBankAnsprechpartner].[flBank] = @flBank)";
                }

                // Delegates to GetAllAnsprechpartnerOfType with the bank link table and its column
                // list. The lambda wraps the contact person in a BankAnsprechpartnerPoco built
                // from the same row.
                return GetAllAnsprechpartnerOfType(connection, "tBankAnsprechpartner", "tBankAnsprechpartner.flPlIDAsp",
                                tBankAnsprechpartnerDefaulSqlColums,
                                (reader, asp) =>
                                {
                                    var bankAnsprechpartnerPoco = CreateNewtBankAnsprechpartnerPoco(reader);
                                    bankAnsprechpartnerPoco.Ansprechpartner = asp;
                                    // IsStandartAnsprechspartner is true only for dbDefault equal
                                    // to -1.
                                    bankAnsprechpartnerPoco.Ansprechpartner.IsStandartAnsprechspartner = bankAnsprechpartnerPoco.dbDefault == -1;
                                    return bankAnsprechpartnerPoco;
                                },
                                whereClause,
                                whereParams);
            }, Enumerable.Empty<BankAnsprechpartnerPoco>());
        }

        /// <summary>
        /// Bank-Ansprechpartner-Kommunikationen
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="idBank"></param>
        /// <returns>Array von PersonKommunikationPoco-Element</returns>
        public IEnumerable<PersonKommunikationPoco> GetAllAnsprechpartnerKommunikationOfBank(IDatabaseConnection connection, int? idBank = null)
        {
            return ExceptionManager.Process(() =>
            {
                DbParameter[] whereParam = null;
                string whereClause = null;

                // With an id, the condition on flBank restricts the rows to contact persons of
                // that bank.
                if (idBank.HasValue)
                {
                    whereParam = new[]
                    { 
                        connection.CreateParameter("@flBank", () => idBank)
                    };
                    whereClause = @"([dbo].[tBankAnsprechpartner].[flBank] = @flBank)";
                }

                // Reuses the generic communication query with the bank contact person link table.
                return GetAllPersonKommunikationOfType(connection, "tBankAnsprechpartner", "tBankAnsprechpartner.flPlIDAsp", whereClause, whereParam);
            }, Enumerable.Empty<PersonKommunikationPoco>());
        }

        #endregion
        #region Daltetec.Pelriro.Client.Modules.Gemeinde / Gemeinde-Ansprechpartner
        /// <summary>
        /// Gemeinde-Ansprechpartner-Kommunikationen
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="idGemeinde"></param>
        /// <returns>Array von PersonKommunikationPoco-Element</returns>
        public IEnumerable<PersonKommunikationPoco> GetAllAnsprechpartnerKommunikationOfGemeinde(IDatabaseConnection connection, int? idGemeinde = null)
        {
            return ExceptionManager.Process(() =>
            {
                DbParameter[] whereParam = null;
                string whereClause = null;

                // With an id, the condition on flGemeinde restricts the rows to contact persons of
                // that Gemeinde.
                if (idGemeinde.HasValue)
                {
                    whereParam = new[]
                    { 
                        connection.CreateParameter("@flGemeinde", () => idGemeinde)
                    };
                    whereClause = @"([dbo].[tGemeindeAnsprechpartner].[flGemeinde] = @flGemeinde)";
                }

                // Reuses the generic communication query with the Gemeinde contact person link
                // table.
                return GetAllPersonKommunikationOfType(connection, "tGemeindeAnsprechpartner", "tGemeindeAnsprechpartner.flPlIDAsp", whereClause, whereParam);
            }, Enumerable.Empty<PersonKommunikationPoco>());
        }

        /// <summary>
        /// Gemeinde-Kommunikationen
        /// </summary>
        /// <param name="connection"></param>
        /// <returns>Array von GemeindeKommunikationPoco-Element</returns>
        public IEnumerable<GemeindeKommunikationPoco> GetAllKommunikationOfGemeinde(IDatabaseConnection connection, int? idGemeinde = null)
        {
            return ExceptionManager.Process(() =>
            {
                DbParameter[] whereParam = null;
                string whereClause = null;

                // With an id, the flGemeinde condition and parameter are set; otherwise every
                // Gemeinde communication link is returned.
                if (idGemeinde.HasValue)
                {
                    whereParam = new[]
                    { 
                        connection.CreateParameter("@flGemeinde", () => idGemeinde)
                    };
                    whereClause = @"([dbo].[tGemeinde_Kommunikation].[flGemeinde] = @flGemeinde)";
                }

                // Same three-way communication join, starting from tGemeinde_Kommunikation.
                var sqlStatement = String.Format(@"SELECT {0}, {1}, {2} FROM tGemeinde_Kommunikation INNER JOIN
                         Kommunikation ON tGemeinde_Kommunikation.flKommunikation = Kommunikation.Km_Id INNER JOIN
                         Kommunikationsmittel ON Kommunikation.Kom_Mitt_Id = Kommunikationsmittel.Kom_Mitt_Id", KommunikationDefaulSqlColums, tGemeinde_KommunikationDefaulSqlColums, KommunikationsmittelDefaulSqlColums);

                if (!String.IsNullOrEmpty(whereClause))
                {
                    sqlStatement += " WHERE " + whereClause;
                }

                using (var dbDataReader = connection.ExecuteReader(sqlStatement, CommandType.Text, CommandBehavior.Default, whereParam))
                {
                    var gemeindeKommunikationPocos = PelriroAllgemeinDataLayerBase.GetAll<GemeindeKommunikationPoco>(dbDataReader,
                           _ => true,
                           _ =>
                           {
                               // Link poco, its Kommunikation and that entry's
                               // Kommunikationsmittel, all built from one row.
                               var gemeindeKommunikationPoco = CreateNewtGemeinde_KommunikationPoco(dbDataReader);
                               gemeindeKommunikationPoco.Kommunikation = CreateNewKommunikationPoco(dbDataReader);
                               gemeindeKommunikationPoco.Kommunikation.Kommunikationsmittel = CreateNewKommunikationsmittelPoco(dbDataReader);
                               return gemeindeKommunikationPoco;
                           });
                    return gemeindeKommunikationPocos.ToList();
                }
            }, Enumerable.Empty<GemeindeKommunikationPoco>());
        }

        /// <summary>
        /// Gemeinde Adresse
        /// </summary>
        /// <param name="connection"></param>
        /// <returns>Array von AdressePoco-Element</returns>
        public IEnumerable<AdressePoco> GetAllAdresseOfGemeinde(IDatabaseConnection connection, int? idGemeinde = null)
        {
            // Without idGemeinde, reads the addresses of all municipalities in one query, without joining a country.
            return ExceptionManager.Process(() =>
            {
                DbParameter[] whereParam = null;
                string whereClause = null;

                // With an id, the fiGemeinde condition limits the rows to that Gemeinde's
                // addresses.
                if (idGemeinde.HasValue)
                {
                    whereParam = new[]
                    { 
                        connection.CreateParameter("@fiGemeinde", () => idGemeinde.Value)
                    };
                    whereClause = @"([dbo].[tGemeinde_Adresse].[fiGemeinde] = @fiGemeinde)";
                }

                var sqlStatement = String.Format(@"SELECT {0} FROM tGemeinde_Adresse INNER JOIN Adresse ON tGemeinde_Adresse.fiAdresse = Adresse.Adr_Id", AdresseDefaulSqlColums);
                if (!String.IsNullOrEmpty(whereClause))
                {
                    sqlStatement += " WHERE " + whereClause;
                }

                using (var dbDataReader = connection.ExecuteReader(sqlStatement, CommandType.Text, CommandBehavior.Default, whereParam))
                {
                    var gemeindeAdressePocos = PelriroAllgemeinDataLayerBase.GetAll<AdressePoco>(dbDataReader,
                           _ => true,
                           CreateNewAdressePoco);
                    return gemeindeAdressePocos.ToList();
                }
            }, Enumerable.Empty<AdressePoco>());
        }

        /// <summary>
        /// Gemeinde Ansprechpartner
        /// </summary>
        /// <param name="connection"></param>
        /// <returns>Array von GemeindeAnsprechpartnerPoco-Element</returns>
        public IEnumerable<GemeindeAnsprechpartnerPoco> GetAllAnsprechpartnerOfGemeinde(IDatabaseConnection connection, int? gemeindeId = null)
        {
            return ExceptionManager.Process(() =>
            {
                DbParameter[] param = null;
                string clause = null;
                // With gemeindeId, only that Gemeinde's contact persons are selected; param and
                // clause stay null otherwise.
                if (gemeindeId.HasValue)
                {
                    param = new[] {
                    connection.CreateParameter("@flGemeinde", () => gemeindeId.Value)
                    };

                    clause = @"([dbo].[tGemeindeAnsprechpartner].[flGemeinde] = @flGemeinde)";
                }

                // Delegates to GetAllAnsprechpartnerOfType with the Gemeinde link table and its
                // column list, wrapping each contact person in a GemeindeAnsprechpartnerPoco.
                return GetAllAnsprechpartnerOfType(connection, "tGemeindeAnsprechpartner", "tGemeindeAnsprechpartner.flPlIDAsp",
                                tGemeindeAnsprechpartnerDefaulSqlColums,
                                (reader, asp) =>
                                {
                                    var gemeindeAnsprechpartnerPoco = CreateNewtGemeindeAnsprechpartnerPoco(reader);
                                    gemeindeAnsprechpartnerPoco.Ansprechpartner = asp;
                                    // IsStandartAnsprechspartner is true only for dbDefault equal
                                    // to -1.
                                    gemeindeAnsprechpartnerPoco.Ansprechpartner.IsStandartAnsprechspartner = gemeindeAnsprechpartnerPoco.dbDefault == -1;
                                    return gemeindeAnsprechpartnerPoco;
                                },
                                clause,
                                param);
            }, Enumerable.Empty<GemeindeAnsprechpartnerPoco>());
        }

        /// <summary>
        /// Gemeinde Bankkonto 
        /// </summary>
        /// <param name="connection"></param>
        /// <returns>Array von BankkontoPoco-Element</returns>
        public IEnumerable<BankkontoPoco> GetAllBankkontoOfGemeinde(IDatabaseConnection connection)
        {
            // Has no id parameter and no connection-less overload; it returns the accounts of
            // every Gemeinde with their banks.
            return ExceptionManager.Process(() =>
            {
                // The inner join to tBank leaves out accounts whose Ba_Id matches no bank row, as
                // in the Finanzamt account query.
                var sqlStatement = String.Format(@"SELECT {0}, {1} FROM tGemeinde_Bankkonto 
                            INNER JOIN Bankkonto ON tGemeinde_Bankkonto.flBankkonto = Bankkonto.Bk_Id 
                            INNER JOIN tBank ON Bankkonto.Ba_Id = tBank.IdBank", BankkontoDefaulSqlColums, tBankDefaulSqlColums);
                using (var dbDataReader = connection.ExecuteReader(sqlStatement, CommandType.Text, CommandBehavior.Default))
                {
                    var gemeindeBankkontoPocos = PelriroAllgemeinDataLayerBase.GetAll<BankkontoPoco>(dbDataReader,
                            _ => true,
                            _ =>
                            {
                                var bankkontoPoco = CreateNewBankkontoPoco(dbDataReader);
                                // The bank from the same row is attached to each account.
                                bankkontoPoco.Bank = CreateNewtBankPoco(dbDataReader);
                                return bankkontoPoco;
                            });
                    return gemeindeBankkontoPocos.ToList();
                }
            }, Enumerable.Empty<BankkontoPoco>());
        }

        #endregion

        #region PersonKommunikation

        /// <summary>
        /// Ansprechpartner-Kommunikationen
        /// </summary>
        /// <param name="connection"></param>
        /// <param name="baseTable">als Basis fungierende Tabelle</param>
        /// <param name="baseTablePersonalieColumn">die zum Pl_Id passende Spalte in der baseTable</param>
        /// <returns>Array von PersonKommunikationPoco-Element</returns>
        /// <param name="whereClause">Where Statement (without WHERE keyword)</param>
        /// <param name="whereParam">Where Paramenters</param>
        public IEnumerable<PersonKommunikationPoco> GetAllPersonKommunikationOfType(IDatabaseConnection connection, string baseTable, string baseTablePersonalieColumn, string whereClause, DbParameter[] whereParam)
        {
            // Serves every contact person communication lookup in this class: the caller names the
            // link table and the column holding the Personalie id, and may add a WHERE body with
            // its parameters.
            return ExceptionManager.Process(() =>
            {
                // baseTable and baseTablePersonalieColumn are placed into the SQL text as written,
                // so they must be valid identifiers; every caller in this class passes fixed
                // names. The chain goes link table, then Personalie by Pl_Id, then
                // Person_Kommunikation by Ps_Id, then Kommunikation and Kommunikationsmittel, all
                // inner joins.
                var sqlStatement = String.Format(@"SELECT {0}, {1}, {2} 
                         FROM {3} INNER JOIN
                         Personalie ON {4} = Personalie.Pl_Id INNER JOIN
                         Person_Kommunikation ON Personalie.Ps_Id = Person_Kommunikation.Ps_Id INNER JOIN
                         Kommunikation ON Person_Kommunikation.Km_Id = Kommunikation.Km_Id INNER JOIN
                         Kommunikationsmittel ON Kommunikation.Kom_Mitt_Id = Kommunikationsmittel.Kom_Mitt_Id", Person_KommunikationDefaulSqlColums, KommunikationDefaulSqlColums, KommunikationsmittelDefaulSqlColums, baseTable, baseTablePersonalieColumn);

                // A null or empty clause leaves the query unfiltered; whereParam is then null as
                // passed by the callers here.
                if (!String.IsNullOrEmpty(whereClause))
                {
                    sqlStatement += " WHERE " + whereClause;
                }

                using (var dbDataReader = connection.ExecuteReader(sqlStatement, CommandType.Text, CommandBehavior.Default, whereParam))
                {
                    var kommunikationPocos = PelriroAllgemeinDataLayerBase.GetAll<PersonKommunikationPoco>(dbDataReader,
                           _ => true,
                           _ =>
                           {
                               // Each row yields one PersonKommunikationPoco with its
                               // Kommunikation and Kommunikationsmittel attached; a contact person
                               // with several communication entries gives several results.
                               var personKommunikationPoco = CreateNewPerson_KommunikationPoco(dbDataReader);
                               personKommunikationPoco.Kommunikation = CreateNewKommunikationPoco(dbDataReader);
                               personKommunikationPoco.Kommunikation.Kommunikationsmittel = CreateNewKommunikationsmittelPoco(dbDataReader);
                               return personKommunikationPoco;
                           });
                    return kommunikationPocos.ToList();
                }
            }, Enumerable.Empty<PersonKommunikationPoco>());
        }

        #endregion

        #region AnsprechPersonalie / AnsprechpartnerPoco

        #region AnsprechPersonalie

        /// <summary>
        /// Generic contact person query: T is the poco of the link table, built by
        /// baseTablePocoCreator from the same row as the contact person.
        /// </summary>
        public IEnumerable<T> GetAllAnsprechpartnerOfType<T>(IDatabaseConnection connection, string baseTable, string baseTablePersonalieColumn,
                                    string baseTableSelectColumns,
                                    Func<DbDataReader, AnsprechpartnerPoco, T> baseTablePocoCreator, string whereClause, DbParameter[] whereParam)
        {
            return ExceptionManager.Process(() =>
            {
                // The link table's own columns come first, then this class's
                // AnsprechpartnerDefaulSqlColums. Person_v4 is inner-joined, so a Personalie
                // without a person row is dropped. Anrede is LEFT OUTER JOINed, so a person
                // without an Anrede still appears, while a person with several Anrede rows appears
                // once per row.
                var sqlStatement = String.Format(@"SELECT {0}, {1} 
                         FROM {2} INNER JOIN
                         Personalie ON {3} = Personalie.Pl_Id INNER JOIN
                         Person_v4 ON Personalie.Ps_Id = Person_v4.Ps_Id LEFT OUTER JOIN
                         Anrede ON Person_v4.Ps_Id = Anrede.Ps_Id", baseTableSelectColumns, AnsprechpartnerDefaulSqlColums, baseTable, baseTablePersonalieColumn);

                // The WHERE is added only when the caller supplied a clause.
                if (!String.IsNullOrEmpty(whereClause))
                {
                    sqlStatement += " WHERE " + whereClause;
                }

                using (var dbDataReader = connection.ExecuteReader(sqlStatement, CommandType.Text, CommandBehavior.Default, whereParam))
                {
                    var hatelsampartnerPocos = PelriroAllgemeinDataLayerBase.GetAll<T>(dbDataReader,
                           _ => true,
                           _ =>
                           {
                               // Calls this class's CreateNewAnsprechpartnerPoco, which matches
                               // the aliased column list above.
                               var ansprechpartnerPoco = CreateNewAnsprechpartnerPoco(dbDataReader);
                               // The creator receives the reader, still on the same row, so it can
                               // read the link table columns and attach the contact person built
                               // just before.
                               var pocoTableBase = baseTablePocoCreator(dbDataReader, ansprechpartnerPoco);
                               return pocoTableBase;
                           });
                    // The list is built before the reader is disposed, so callers never enumerate
                    // a closed reader.
                    return hatelsampartnerPocos.ToList();
                }
            }, Enumerable.Empty<T>());
        }


        #endregion

        #endregion
    }
}
