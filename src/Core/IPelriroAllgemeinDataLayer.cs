/*
 * Declares the data-access members of the general module as other modules reach them: twenty-two
 * groups of eight members, one group per poco type. Each group keeps the same order: a default
 * column string, a template column string, two factories that build a poco from a DbDataReader,
 * the table column information, a connection-based template query, a stream-returning template
 * query, and a filter-condition builder. The column and factory members often use a table-style
 * name with underscores or prefixes. The query and filter members use the poco's own name. A
 * search on one spelling can therefore miss half of a group.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.IO;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Pelriro.Shared.Core.Allgemein;

namespace Daltetec.Pelriro.Server.Core.PelriroAllgemein
{
    /// <summary>The data layer of the general module as other modules reach it.</summary>
    public interface IPelriroAllgemeinDataLayer
    {
        /// <summary>
        /// The default column string is a property with no argument. The next member returns a
        /// column string for a given PersonPoco template instead.
        /// </summary>
        string GetPerson_v4DefaulSqlColums { get; }
        /// <summary>
        /// The template overload takes the same PersonPoco template type that
        /// CreateNewPerson_v4PocoByTemplate takes together with a reader.
        /// </summary>
        string GetPerson_v4DefaulSqlColumsFromTemplate(PersonPoco template);
        /// <summary>
        /// Takes a DbDataReader from the caller rather than a connection, so running the query and
        /// advancing rows happen outside this member.
        /// </summary>
        PersonPoco CreateNewPerson_v4Poco(DbDataReader dbDataReader);
        /// <summary>
        /// The by-template factory takes both the reader and a PersonPoco template, matching the
        /// template overload of the column string.
        /// </summary>
        PersonPoco CreateNewPerson_v4PocoByTemplate(DbDataReader dbDataReader, PersonPoco template);
        /// <summary>
        /// Exposes the column description as IDatabaseTableColumnInformation from the framework's
        /// data-access namespace.
        /// </summary>
        IDatabaseTableColumnInformation GetPerson_v4DatabaseTableColumnInformation { get; }
        /// <summary>
        /// Of the two template queries, only this one takes an explicit IDatabaseConnection, and it
        /// returns IEnumerable&lt;PersonPoco&gt; rather than a Stream.
        /// </summary>
        IEnumerable<PersonPoco> GetPersonByTemplate(IDatabaseConnection connection, PersonPoco template);
        /// <summary>
        /// The stream variant takes no connection. Instead it takes an Action&lt;Object, Object&gt;
        /// callback and a separate Object context; how the callback is invoked is left to the
        /// implementation.
        /// </summary>
        Stream GetPersonByTemplateAsStream(PersonPoco template, Action<Object, Object> extendedDataAction, Object extendedDataContext);
        /// <summary>
        /// Builds a DatabaseConditionResult from a filter template. The caller passes
        /// includePermissions on every call, and the interface has no overload without it.
        /// </summary>
        DatabaseConditionResult GetPersonFilterCondition(IDatabaseConnection connection, PersonPoco filterTemplate, Boolean includePermissions);
        /// <summary>
        /// Personalie group: the name Personalie and the type PersonaliePoco are used throughout,
        /// in the same member order as the Person_v4 group.
        /// </summary>
        string GetPersonalieDefaulSqlColums { get; }
        string GetPersonalieDefaulSqlColumsFromTemplate(PersonaliePoco template);
        PersonaliePoco CreateNewPersonaliePoco(DbDataReader dbDataReader);
        PersonaliePoco CreateNewPersonaliePocoByTemplate(DbDataReader dbDataReader, PersonaliePoco template);
        IDatabaseTableColumnInformation GetPersonalieDatabaseTableColumnInformation { get; }
        IEnumerable<PersonaliePoco> GetPersonalieByTemplate(IDatabaseConnection connection, PersonaliePoco template);
        Stream GetPersonalieByTemplateAsStream(PersonaliePoco template, Action<Object, Object> extendedDataAction, Object extendedDataContext);
        DatabaseConditionResult GetPersonalieFilterCondition(IDatabaseConnection connection, PersonaliePoco filterTemplate, Boolean includePermissions);
        /// <summary>
        /// Zeitraum group: the name Zeitraum is used throughout, and every member works with
        /// ZeitraumPoco.
        /// </summary>
        string GetZeitraumDefaulSqlColums { get; }
        string GetZeitraumDefaulSqlColumsFromTemplate(ZeitraumPoco template);
        ZeitraumPoco CreateNewZeitraumPoco(DbDataReader dbDataReader);
        ZeitraumPoco CreateNewZeitraumPocoByTemplate(DbDataReader dbDataReader, ZeitraumPoco template);
        IDatabaseTableColumnInformation GetZeitraumDatabaseTableColumnInformation { get; }
        IEnumerable<ZeitraumPoco> GetZeitraumByTemplate(IDatabaseConnection connection, ZeitraumPoco template);
        Stream GetZeitraumByTemplateAsStream(ZeitraumPoco template, Action<Object, Object> extendedDataAction, Object extendedDataContext);
        DatabaseConditionResult GetZeitraumFilterCondition(IDatabaseConnection connection, ZeitraumPoco filterTemplate, Boolean includePermissions);
        /// <summary>
        /// Ansprechpartner_Zeit group: the column, factory and column-information members keep the
        /// underscore. The query and filter members are spelled AnsprechpartnerZeit, and all of
        /// them use AnsprechpartnerZeitPoco.
        /// </summary>
        string GetAnsprechpartner_ZeitDefaulSqlColums { get; }
        string GetAnsprechpartner_ZeitDefaulSqlColumsFromTemplate(AnsprechpartnerZeitPoco template);
        AnsprechpartnerZeitPoco CreateNewAnsprechpartner_ZeitPoco(DbDataReader dbDataReader);
        AnsprechpartnerZeitPoco CreateNewAnsprechpartner_ZeitPocoByTemplate(DbDataReader dbDataReader, AnsprechpartnerZeitPoco template);
        IDatabaseTableColumnInformation GetAnsprechpartner_ZeitDatabaseTableColumnInformation { get; }
        IEnumerable<AnsprechpartnerZeitPoco> GetAnsprechpartnerZeitByTemplate(IDatabaseConnection connection, AnsprechpartnerZeitPoco template);
        Stream GetAnsprechpartnerZeitByTemplateAsStream(AnsprechpartnerZeitPoco template, Action<Object, Object> extendedDataAction, Object extendedDataContext);
        DatabaseConditionResult GetAnsprechpartnerZeitFilterCondition(IDatabaseConnection connection, AnsprechpartnerZeitPoco filterTemplate, Boolean includePermissions);
        /// <summary>
        /// Person_Adresse group: the underscore appears only in the first five members; the query
        /// and filter members use PersonAdresse. The type is PersonAdressePoco, which is distinct
        /// from AdressePoco further down.
        /// </summary>
        string GetPerson_AdresseDefaulSqlColums { get; }
        string GetPerson_AdresseDefaulSqlColumsFromTemplate(PersonAdressePoco template);
        PersonAdressePoco CreateNewPerson_AdressePoco(DbDataReader dbDataReader);
        PersonAdressePoco CreateNewPerson_AdressePocoByTemplate(DbDataReader dbDataReader, PersonAdressePoco template);
        IDatabaseTableColumnInformation GetPerson_AdresseDatabaseTableColumnInformation { get; }
        IEnumerable<PersonAdressePoco> GetPersonAdresseByTemplate(IDatabaseConnection connection, PersonAdressePoco template);
        Stream GetPersonAdresseByTemplateAsStream(PersonAdressePoco template, Action<Object, Object> extendedDataAction, Object extendedDataContext);
        DatabaseConditionResult GetPersonAdresseFilterCondition(IDatabaseConnection connection, PersonAdressePoco filterTemplate, Boolean includePermissions);
        /// <summary>
        /// Person_Bankkonto group: the first five members keep the underscore and the last three
        /// are spelled PersonBankkonto. It uses PersonBankkontoPoco, a separate type from
        /// BankkontoPoco in the next group.
        /// </summary>
        string GetPerson_BankkontoDefaulSqlColums { get; }
        string GetPerson_BankkontoDefaulSqlColumsFromTemplate(PersonBankkontoPoco template);
        PersonBankkontoPoco CreateNewPerson_BankkontoPoco(DbDataReader dbDataReader);
        PersonBankkontoPoco CreateNewPerson_BankkontoPocoByTemplate(DbDataReader dbDataReader, PersonBankkontoPoco template);
        IDatabaseTableColumnInformation GetPerson_BankkontoDatabaseTableColumnInformation { get; }
        IEnumerable<PersonBankkontoPoco> GetPersonBankkontoByTemplate(IDatabaseConnection connection, PersonBankkontoPoco template);
        Stream GetPersonBankkontoByTemplateAsStream(PersonBankkontoPoco template, Action<Object, Object> extendedDataAction, Object extendedDataContext);
        DatabaseConditionResult GetPersonBankkontoFilterCondition(IDatabaseConnection connection, PersonBankkontoPoco filterTemplate, Boolean includePermissions);
        /// <summary>
        /// Person_Kommunikation group: it follows the same split between underscore and no
        /// underscore and uses PersonKommunikationPoco, which is distinct from KommunikationPoco.
        /// </summary>
        string GetPerson_KommunikationDefaulSqlColums { get; }
        string GetPerson_KommunikationDefaulSqlColumsFromTemplate(PersonKommunikationPoco template);
        PersonKommunikationPoco CreateNewPerson_KommunikationPoco(DbDataReader dbDataReader);
        PersonKommunikationPoco CreateNewPerson_KommunikationPocoByTemplate(DbDataReader dbDataReader, PersonKommunikationPoco template);
        IDatabaseTableColumnInformation GetPerson_KommunikationDatabaseTableColumnInformation { get; }
        IEnumerable<PersonKommunikationPoco> GetPersonKommunikationByTemplate(IDatabaseConnection connection, PersonKommunikationPoco template);
        Stream GetPersonKommunikationByTemplateAsStream(PersonKommunikationPoco template, Action<Object, Object> extendedDataAction, Object extendedDataContext);
        DatabaseConditionResult GetPersonKommunikationFilterCondition(IDatabaseConnection connection, PersonKommunikationPoco filterTemplate, Boolean includePermissions);
        /// <summary>
        /// Bankkonto group: the name is the same across all eight members, and it works with
        /// BankkontoPoco.
        /// </summary>
        string GetBankkontoDefaulSqlColums { get; }
        string GetBankkontoDefaulSqlColumsFromTemplate(BankkontoPoco template);
        BankkontoPoco CreateNewBankkontoPoco(DbDataReader dbDataReader);
        BankkontoPoco CreateNewBankkontoPocoByTemplate(DbDataReader dbDataReader, BankkontoPoco template);
        IDatabaseTableColumnInformation GetBankkontoDatabaseTableColumnInformation { get; }
        IEnumerable<BankkontoPoco> GetBankkontoByTemplate(IDatabaseConnection connection, BankkontoPoco template);
        Stream GetBankkontoByTemplateAsStream(BankkontoPoco template, Action<Object, Object> extendedDataAction, Object extendedDataContext);
        DatabaseConditionResult GetBankkontoFilterCondition(IDatabaseConnection connection, BankkontoPoco filterTemplate, Boolean includePermissions);
        /// <summary>
        /// STM_BKtoZusatz group: the first five members keep the underscore, the query and filter
        /// members read STMBKtoZusatz, and the type is STMBKtoZusatzPoco.
        /// </summary>
        string GetSTM_BKtoZusatzDefaulSqlColums { get; }
        string GetSTM_BKtoZusatzDefaulSqlColumsFromTemplate(STMBKtoZusatzPoco template);
        STMBKtoZusatzPoco CreateNewSTM_BKtoZusatzPoco(DbDataReader dbDataReader);
        STMBKtoZusatzPoco CreateNewSTM_BKtoZusatzPocoByTemplate(DbDataReader dbDataReader, STMBKtoZusatzPoco template);
        IDatabaseTableColumnInformation GetSTM_BKtoZusatzDatabaseTableColumnInformation { get; }
        IEnumerable<STMBKtoZusatzPoco> GetSTMBKtoZusatzByTemplate(IDatabaseConnection connection, STMBKtoZusatzPoco template);
        Stream GetSTMBKtoZusatzByTemplateAsStream(STMBKtoZusatzPoco template, Action<Object, Object> extendedDataAction, Object extendedDataContext);
        DatabaseConditionResult GetSTMBKtoZusatzFilterCondition(IDatabaseConnection connection, STMBKtoZusatzPoco filterTemplate, Boolean includePermissions);
        /// <summary>
        /// REt_BankkontoMandat group: the REt_ prefix appears only in the column, factory and
        /// column-information members. The query and filter members are named BankkontoMandat and
        /// use BankkontoMandatPoco.
        /// </summary>
        string GetREt_BankkontoMandatDefaulSqlColums { get; }
        string GetREt_BankkontoMandatDefaulSqlColumsFromTemplate(BankkontoMandatPoco template);
        BankkontoMandatPoco CreateNewREt_BankkontoMandatPoco(DbDataReader dbDataReader);
        BankkontoMandatPoco CreateNewREt_BankkontoMandatPocoByTemplate(DbDataReader dbDataReader, BankkontoMandatPoco template);
        IDatabaseTableColumnInformation GetREt_BankkontoMandatDatabaseTableColumnInformation { get; }
        IEnumerable<BankkontoMandatPoco> GetBankkontoMandatByTemplate(IDatabaseConnection connection, BankkontoMandatPoco template);
        Stream GetBankkontoMandatByTemplateAsStream(BankkontoMandatPoco template, Action<Object, Object> extendedDataAction, Object extendedDataContext);
        DatabaseConditionResult GetBankkontoMandatFilterCondition(IDatabaseConnection connection, BankkontoMandatPoco filterTemplate, Boolean includePermissions);
        /// <summary>
        /// Kommunikation group: it has the same name in all members and uses KommunikationPoco.
        /// </summary>
        string GetKommunikationDefaulSqlColums { get; }
        string GetKommunikationDefaulSqlColumsFromTemplate(KommunikationPoco template);
        KommunikationPoco CreateNewKommunikationPoco(DbDataReader dbDataReader);
        KommunikationPoco CreateNewKommunikationPocoByTemplate(DbDataReader dbDataReader, KommunikationPoco template);
        IDatabaseTableColumnInformation GetKommunikationDatabaseTableColumnInformation { get; }
        IEnumerable<KommunikationPoco> GetKommunikationByTemplate(IDatabaseConnection connection, KommunikationPoco template);
        Stream GetKommunikationByTemplateAsStream(KommunikationPoco template, Action<Object, Object> extendedDataAction, Object extendedDataContext);
        DatabaseConditionResult GetKommunikationFilterCondition(IDatabaseConnection connection, KommunikationPoco filterTemplate, Boolean includePermissions);
        /// <summary>
        /// Kommunikationsmittel group: it has one spelling throughout and uses
        /// KommunikationsmittelPoco.
        /// </summary>
        string GetKommunikationsmittelDefaulSqlColums { get; }
        string GetKommunikationsmittelDefaulSqlColumsFromTemplate(KommunikationsmittelPoco template);
        KommunikationsmittelPoco CreateNewKommunikationsmittelPoco(DbDataReader dbDataReader);
        KommunikationsmittelPoco CreateNewKommunikationsmittelPocoByTemplate(DbDataReader dbDataReader, KommunikationsmittelPoco template);
        IDatabaseTableColumnInformation GetKommunikationsmittelDatabaseTableColumnInformation { get; }
        IEnumerable<KommunikationsmittelPoco> GetKommunikationsmittelByTemplate(IDatabaseConnection connection, KommunikationsmittelPoco template);
        Stream GetKommunikationsmittelByTemplateAsStream(KommunikationsmittelPoco template, Action<Object, Object> extendedDataAction, Object extendedDataContext);
        DatabaseConditionResult GetKommunikationsmittelFilterCondition(IDatabaseConnection connection, KommunikationsmittelPoco filterTemplate, Boolean includePermissions);
        /// <summary>
        /// tAnredeschluessel group: the first five member names join Get or CreateNew directly to
        /// tAnredeschluessel, giving GettAnredeschluessel. The query and filter members drop the t,
        /// and the type is AnredeschluesselPoco.
        /// </summary>
        string GettAnredeschluesselDefaulSqlColums { get; }
        string GettAnredeschluesselDefaulSqlColumsFromTemplate(AnredeschluesselPoco template);
        AnredeschluesselPoco CreateNewtAnredeschluesselPoco(DbDataReader dbDataReader);
        AnredeschluesselPoco CreateNewtAnredeschluesselPocoByTemplate(DbDataReader dbDataReader, AnredeschluesselPoco template);
        IDatabaseTableColumnInformation GettAnredeschluesselDatabaseTableColumnInformation { get; }
        IEnumerable<AnredeschluesselPoco> GetAnredeschluesselByTemplate(IDatabaseConnection connection, AnredeschluesselPoco template);
        Stream GetAnredeschluesselByTemplateAsStream(AnredeschluesselPoco template, Action<Object, Object> extendedDataAction, Object extendedDataContext);
        DatabaseConditionResult GetAnredeschluesselFilterCondition(IDatabaseConnection connection, AnredeschluesselPoco filterTemplate, Boolean includePermissions);
        /// <summary>
        /// Bundesland group: it has one spelling throughout and uses BundeslandPoco.
        /// </summary>
        string GetBundeslandDefaulSqlColums { get; }
        string GetBundeslandDefaulSqlColumsFromTemplate(BundeslandPoco template);
        BundeslandPoco CreateNewBundeslandPoco(DbDataReader dbDataReader);
        BundeslandPoco CreateNewBundeslandPocoByTemplate(DbDataReader dbDataReader, BundeslandPoco template);
        IDatabaseTableColumnInformation GetBundeslandDatabaseTableColumnInformation { get; }
        IEnumerable<BundeslandPoco> GetBundeslandByTemplate(IDatabaseConnection connection, BundeslandPoco template);
        Stream GetBundeslandByTemplateAsStream(BundeslandPoco template, Action<Object, Object> extendedDataAction, Object extendedDataContext);
        DatabaseConditionResult GetBundeslandFilterCondition(IDatabaseConnection connection, BundeslandPoco filterTemplate, Boolean includePermissions);
        /// <summary>
        /// Land group: it has one spelling throughout and uses LandPoco.
        /// </summary>
        string GetLandDefaulSqlColums { get; }
        string GetLandDefaulSqlColumsFromTemplate(LandPoco template);
        LandPoco CreateNewLandPoco(DbDataReader dbDataReader);
        LandPoco CreateNewLandPocoByTemplate(DbDataReader dbDataReader, LandPoco template);
        IDatabaseTableColumnInformation GetLandDatabaseTableColumnInformation { get; }
        IEnumerable<LandPoco> GetLandByTemplate(IDatabaseConnection connection, LandPoco template);
        Stream GetLandByTemplateAsStream(LandPoco template, Action<Object, Object> extendedDataAction, Object extendedDataContext);
        DatabaseConditionResult GetLandFilterCondition(IDatabaseConnection connection, LandPoco filterTemplate, Boolean includePermissions);
        /// <summary>
        /// tPostleitzahlen group: this group diverges most. The column, factory and
        /// column-information members are named tPostleitzahlen but produce OrtPoco, while the
        /// query and filter members are named Ort.
        /// </summary>
        string GettPostleitzahlenDefaulSqlColums { get; }
        string GettPostleitzahlenDefaulSqlColumsFromTemplate(OrtPoco template);
        OrtPoco CreateNewtPostleitzahlenPoco(DbDataReader dbDataReader);
        OrtPoco CreateNewtPostleitzahlenPocoByTemplate(DbDataReader dbDataReader, OrtPoco template);
        IDatabaseTableColumnInformation GettPostleitzahlenDatabaseTableColumnInformation { get; }
        IEnumerable<OrtPoco> GetOrtByTemplate(IDatabaseConnection connection, OrtPoco template);
        Stream GetOrtByTemplateAsStream(OrtPoco template, Action<Object, Object> extendedDataAction, Object extendedDataContext);
        DatabaseConditionResult GetOrtFilterCondition(IDatabaseConnection connection, OrtPoco filterTemplate, Boolean includePermissions);
        /// <summary>
        /// Adresse group: it uses AdressePoco and is separate from the Person_Adresse group with
        /// PersonAdressePoco.
        /// </summary>
        string GetAdresseDefaulSqlColums { get; }
        string GetAdresseDefaulSqlColumsFromTemplate(AdressePoco template);
        AdressePoco CreateNewAdressePoco(DbDataReader dbDataReader);
        AdressePoco CreateNewAdressePocoByTemplate(DbDataReader dbDataReader, AdressePoco template);
        IDatabaseTableColumnInformation GetAdresseDatabaseTableColumnInformation { get; }
        IEnumerable<AdressePoco> GetAdresseByTemplate(IDatabaseConnection connection, AdressePoco template);
        Stream GetAdresseByTemplateAsStream(AdressePoco template, Action<Object, Object> extendedDataAction, Object extendedDataContext);
        DatabaseConditionResult GetAdresseFilterCondition(IDatabaseConnection connection, AdressePoco filterTemplate, Boolean includePermissions);
        /// <summary>
        /// tBank group: the first five members are named tBank (for example
        /// GettBankDefaulSqlColums), the last three are named Bank, and all of them use BankPoco.
        /// </summary>
        string GettBankDefaulSqlColums { get; }
        string GettBankDefaulSqlColumsFromTemplate(BankPoco template);
        BankPoco CreateNewtBankPoco(DbDataReader dbDataReader);
        BankPoco CreateNewtBankPocoByTemplate(DbDataReader dbDataReader, BankPoco template);
        IDatabaseTableColumnInformation GettBankDatabaseTableColumnInformation { get; }
        IEnumerable<BankPoco> GetBankByTemplate(IDatabaseConnection connection, BankPoco template);
        Stream GetBankByTemplateAsStream(BankPoco template, Action<Object, Object> extendedDataAction, Object extendedDataContext);
        DatabaseConditionResult GetBankFilterCondition(IDatabaseConnection connection, BankPoco filterTemplate, Boolean includePermissions);
        /// <summary>
        /// Anrede group: it uses AnredePoco and is separate from the tAnredeschluessel group, whose
        /// type is AnredeschluesselPoco.
        /// </summary>
        string GetAnredeDefaulSqlColums { get; }
        string GetAnredeDefaulSqlColumsFromTemplate(AnredePoco template);
        AnredePoco CreateNewAnredePoco(DbDataReader dbDataReader);
        AnredePoco CreateNewAnredePocoByTemplate(DbDataReader dbDataReader, AnredePoco template);
        IDatabaseTableColumnInformation GetAnredeDatabaseTableColumnInformation { get; }
        IEnumerable<AnredePoco> GetAnredeByTemplate(IDatabaseConnection connection, AnredePoco template);
        Stream GetAnredeByTemplateAsStream(AnredePoco template, Action<Object, Object> extendedDataAction, Object extendedDataContext);
        DatabaseConditionResult GetAnredeFilterCondition(IDatabaseConnection connection, AnredePoco filterTemplate, Boolean includePermissions);
        /// <summary>
        /// RE_NotizArt group: the RE_ prefix appears only in the first five members; the query and
        /// filter members are named NotizArt and use NotizArtPoco.
        /// </summary>
        string GetRE_NotizArtDefaulSqlColums { get; }
        string GetRE_NotizArtDefaulSqlColumsFromTemplate(NotizArtPoco template);
        NotizArtPoco CreateNewRE_NotizArtPoco(DbDataReader dbDataReader);
        NotizArtPoco CreateNewRE_NotizArtPocoByTemplate(DbDataReader dbDataReader, NotizArtPoco template);
        IDatabaseTableColumnInformation GetRE_NotizArtDatabaseTableColumnInformation { get; }
        IEnumerable<NotizArtPoco> GetNotizArtByTemplate(IDatabaseConnection connection, NotizArtPoco template);
        Stream GetNotizArtByTemplateAsStream(NotizArtPoco template, Action<Object, Object> extendedDataAction, Object extendedDataContext);
        DatabaseConditionResult GetNotizArtFilterCondition(IDatabaseConnection connection, NotizArtPoco filterTemplate, Boolean includePermissions);
        /// <summary>
        /// RE_Kategorie group: the prefix is handled the same way, the query members are named
        /// Kategorie, and the type is KategoriePoco.
        /// </summary>
        string GetRE_KategorieDefaulSqlColums { get; }
        string GetRE_KategorieDefaulSqlColumsFromTemplate(KategoriePoco template);
        KategoriePoco CreateNewRE_KategoriePoco(DbDataReader dbDataReader);
        KategoriePoco CreateNewRE_KategoriePocoByTemplate(DbDataReader dbDataReader, KategoriePoco template);
        IDatabaseTableColumnInformation GetRE_KategorieDatabaseTableColumnInformation { get; }
        IEnumerable<KategoriePoco> GetKategorieByTemplate(IDatabaseConnection connection, KategoriePoco template);
        Stream GetKategorieByTemplateAsStream(KategoriePoco template, Action<Object, Object> extendedDataAction, Object extendedDataContext);
        DatabaseConditionResult GetKategorieFilterCondition(IDatabaseConnection connection, KategoriePoco filterTemplate, Boolean includePermissions);
        /// <summary>
        /// KostKKK group: it is the last group, has one spelling in all eight members and uses
        /// KostKKKPoco.
        /// </summary>
        string GetKostKKKDefaulSqlColums { get; }
        string GetKostKKKDefaulSqlColumsFromTemplate(KostKKKPoco template);
        KostKKKPoco CreateNewKostKKKPoco(DbDataReader dbDataReader);
        KostKKKPoco CreateNewKostKKKPocoByTemplate(DbDataReader dbDataReader, KostKKKPoco template);
        IDatabaseTableColumnInformation GetKostKKKDatabaseTableColumnInformation { get; }
        IEnumerable<KostKKKPoco> GetKostKKKByTemplate(IDatabaseConnection connection, KostKKKPoco template);
        Stream GetKostKKKByTemplateAsStream(KostKKKPoco template, Action<Object, Object> extendedDataAction, Object extendedDataContext);
        DatabaseConditionResult GetKostKKKFilterCondition(IDatabaseConnection connection, KostKKKPoco filterTemplate, Boolean includePermissions);
    }
}
