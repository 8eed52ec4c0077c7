/*
 * Declares the data carriers for tax offices, municipalities, legal forms and extended users, the
 * WCF service contract for master data, and two abstract client-side bases over that contract.
 * Every scalar property on the Poco classes stores its value and then calls SetValid from
 * PocoBase, while the related objects and lists are plain auto-properties. The contract groups its
 * operations into template lookups, batch changes to person sub-records, and maintenance of banks,
 * tax offices, municipalities and users. The client bases leave transport to subclasses: reads run
 * through ProcessServiceFunc, and a write opens a channel token in Required transaction mode.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.ServiceModel;
using Daltetec.Framework.Shared.Core.BasicServices.AccessControl;
using Daltetec.Framework.Shared.Core.BusinessEntities;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using Microsoft.Practices.ServiceLocation;

namespace Daltetec.Pelriro.Shared.Core.Allgemein
{
    /// <summary>Where a bank is (tBank.dlAusland).</summary>
    public enum AuslandType { Inland, AuslandMitSepa, AuslandOhneSepa }

    /// <summary>The kind of a tax office's address (tFinanzamt_Adresse.diAdrTyp).</summary>
    public enum FinanzamtAdresseType { Haus, Post }

    /// <summary>
    /// Carries one tax office row, its two address links, its district and its lists of
    /// communications, contact persons and bank accounts.
    /// </summary>
    public class FinanzamtPoco : PocoBase
    {
        /// <summary>
        /// The field keyword names the property's own backing storage, so each assignment stores
        /// the value and then calls SetValid, even when the same value is assigned again.
        /// </summary>
        public Int32 IdFinanzamt { get; set { field = value; SetValid(); } }
        public Int32 flFinanzbezirk { get; set { field = value; SetValid(); } }
        public String dcBezeichnung { get; set { field = value; SetValid(); } }
        public String dcKurzbezeichnung { get; set { field = value; SetValid(); } }
        public Int32? flMitarbeiter { get; set { field = value; SetValid(); } }
        public DateTime? ddDatum { get; set { field = value; SetValid(); } }
        public String dcNummer { get; set { field = value; SetValid(); } }
        public String dcOeffnungszeit { get; set { field = value; SetValid(); } }
        public Int32? flAnredeschluessel { get; set { field = value; SetValid(); } }
        public String dcBriefanrede { get; set { field = value; SetValid(); } }
        public String dcAdressanrede { get; set { field = value; SetValid(); } }
        public Byte[] RowVersion { get; set { field = value; SetValid(); } }
        /// <summary>
        /// Unlike the scalar properties above, these nested objects and lists have plain setters,
        /// so assigning them does not call SetValid.
        /// </summary>
        public FinanzamtAdressePoco HausAddresse { get; set; }
        public FinanzamtAdressePoco PostAddresse { get; set; }
        public FinanzamtBezirkPoco Finanzbezirk { get; set; }
        /// <summary>
        /// Here the federal state is a single string, whereas GemeindePoco holds a list of
        /// BundeslandPoco under the same name.
        /// </summary>
        public String Bundesland { get; set; }
        public List<FinanzamtKommunikationPoco> FinanzamtKommunikations { get; set; }
        public List<FinanzamtAnsprechpartnerPoco> FinanzamtAnsprechpartners { get; set; }
        public List<FinanzamtBankkontoPoco> FinanzamtBankkontos { get; set; }
    }

    /// <summary>
    /// Links a tax office (fiFinanzamt) to an address (fiAdresse), with diAdrTyp as the address
    /// kind.
    /// </summary>
    public class FinanzamtAdressePoco : PocoBase
    {
        public Int32 fiFinanzamt { get; set { field = value; SetValid(); } }
        /// <summary>
        /// FinanzamtAdresseType describes this column, but the property stays Int32, so callers
        /// cast; with default numbering Haus is 0 and Post is 1.
        /// </summary>
        public Int32 diAdrTyp { get; set { field = value; SetValid(); } }
        public Int32 fiAdresse { get; set { field = value; SetValid(); } }
        public Byte[] RowVersion { get; set { field = value; SetValid(); } }
        public AdressePoco Adresse { get; set; }
    }

    /// <summary>
    /// Carries one municipality with its addresses and related lists; unlike FinanzamtPoco, its
    /// federal state and type come as lists.
    /// </summary>
    public class GemeindePoco : PocoBase
    {
        public Int32 IdGemeinde { get; set { field = value; SetValid(); } }
        public Int32 dlNummer { get; set { field = value; SetValid(); } }
        public String dcBezeichnung { get; set { field = value; SetValid(); } }
        public String dcKurzbezeichnung { get; set { field = value; SetValid(); } }
        public Int32? flTyp { get; set { field = value; SetValid(); } }
        public Int32? flMitarbeiter { get; set { field = value; SetValid(); } }
        public DateTime? ddDatum { get; set { field = value; SetValid(); } }
        public Int32? flAnredeschluessel { get; set { field = value; SetValid(); } }
        public String dcBriefanrede { get; set { field = value; SetValid(); } }
        public String dcAdressanrede { get; set { field = value; SetValid(); } }
        public Byte[] RowVersion { get; set { field = value; SetValid(); } }
        public GemeindeAdressePoco HausAddresse { get; set; }
        public GemeindeAdressePoco PostAddresse { get; set; }
        public List<BundeslandPoco> Bundesland { get; set; }
        public List<GemeindeTypPoco> GemeindeTyp { get; set; }
        public List<GemeindeKommunikationPoco> GemeindeKommunikation { get; set; }
        public List<GemeindeAnsprechpartnerPoco> GemeindeAnsprechpartner { get; set; }
        public List<GemeindeBankkontoPoco> GemeindeBankkonto { get; set; }
        public List<GemeindeHebesatzPoco> GemeindeHebesatz { get; set; }
    }

    /// <summary>
    /// Has the same shape as FinanzamtAdressePoco, with fiGemeinde as the owning key.
    /// </summary>
    public class GemeindeAdressePoco : PocoBase
    {
        public Int32 fiGemeinde { get; set { field = value; SetValid(); } }
        public Int32 diAdrTyp { get; set { field = value; SetValid(); } }
        public Int32 fiAdresse { get; set { field = value; SetValid(); } }
        public Byte[] RowVersion { get; set { field = value; SetValid(); } }
        public AdressePoco Adresse { get; set; }
    }

    /// <summary>
    /// Carries a legal form; dbUserDefined and dbGewinnerm43 are Int16 values rather than bool, and
    /// the nullable Int32 columns may be absent.
    /// </summary>
    public class RechtsformPoco : PocoBase
    {
        public Int32 idRechtsform { get; set { field = value; SetValid(); } }
        public String dcName { get; set { field = value; SetValid(); } }
        public Int16 dbUserDefined { get; set { field = value; SetValid(); } }
        public Int32? flInland { get; set { field = value; SetValid(); } }
        public Int32? dlGroup { get; set { field = value; SetValid(); } }
        public Int16 dbGewinnerm43 { get; set { field = value; SetValid(); } }
        public Int32? dlElster { get; set { field = value; SetValid(); } }
        public Byte[] RowVersion { get; set { field = value; SetValid(); } }
    }

    /// <summary>A user with the addresses and communications of its person.</summary>
    public class ExtendedUserPoco : PocoBase
    {
        /// <summary>
        /// None of the four properties calls SetValid, so building this object does not go through
        /// the validity hook.
        /// </summary>
        public UserPoco User { get; set; }
        public PersonAdressePoco HausAddresse { get; set; }
        public PersonAdressePoco PostAddresse { get; set; }
        public List<PersonKommunikationPoco> PersonKommunikations { get; set; }
    }

    /// <summary>
    /// WCF exposes each member marked OperationContract as a service operation; the Poco types
    /// travel as its messages.
    /// </summary>
    [ServiceContract]
    public interface IBasisStammdatenService
    {
        /// <summary>
        /// Each lookup takes a template of the same Poco type as the elements of the list it
        /// returns.
        /// </summary>
        [OperationContract] List<BundeslandPoco> GetBundeslaender(BundeslandPoco template);
        [OperationContract] List<KommunikationsmittelPoco> GetKommunikationsmittel(KommunikationsmittelPoco template);
        [OperationContract] List<LandPoco> GetLaender(LandPoco template);
        [OperationContract] List<OrtPoco> GetOrte(OrtPoco template);
        [OperationContract] List<AnredeschluesselPoco> GetAnredeschluessel(AnredeschluesselPoco template);
        [OperationContract] List<RechtsformPoco> GetRechtsformen(RechtsformPoco template);
        [OperationContract] List<ReligionPoco> GetReligionen(ReligionPoco template);

        /// <summary>
        /// The person sub-record operations work on whole lists, and each insert-or-update returns
        /// a list of the same type.
        /// </summary>
        [OperationContract] void DeletePersonKommunikation(List<PersonKommunikationPoco> personKommunikation);
        [OperationContract] void DeleteAnsprechpartner(List<AnsprechpartnerPoco> ansprechpartner);
        [OperationContract] List<AnsprechpartnerPoco> InsertOrUpdateAnsprechpartner(List<AnsprechpartnerPoco> ansprechpartner);
        [OperationContract] List<PersonKommunikationPoco> InsertOrUpdatePersonKommunikation(List<PersonKommunikationPoco> personKommunikationen);
        [OperationContract] void DeletePersonBankkonto(List<PersonBankkontoPoco> personBankkonten);
        [OperationContract] List<PersonBankkontoPoco> InsertOrUpdatePersonBankkonto(List<PersonBankkontoPoco> personBankkonten);
        [OperationContract] void DeletePersonAdresse(List<PersonAdressePoco> personAdressen);
        [OperationContract] List<PersonAdressePoco> InsertOrUpdatePersonAdresse(List<PersonAdressePoco> personAdressen);

        /// <summary>
        /// Banks can be read as a list or as a Stream, both chosen by the same complete flag;
        /// GetBank instead takes a cloned flag.
        /// </summary>
        [OperationContract] List<BankPoco> GetAllBank(bool complete);
        [OperationContract] Stream GetAllBankAsStream(bool complete);
        [OperationContract] List<BankBasisPoco> GetAllBundesbank();
        [OperationContract] bool ContainBankkontos(BankPoco bankPoco);
        [OperationContract] BankPoco GetBank(int idBank, bool cloned);
        [OperationContract] BankPoco InsertOrUpdateBank(BankPoco bankPoco);
        [OperationContract] void DeleteBank(BankPoco bank);
        [OperationContract] void DeleteBankKommunikation(BankKommunikationPoco bankKommunikation);
        [OperationContract] void DeleteBankAnsprechpartner(BankAnsprechpartnerPoco bankAnsprechpartner);

        /// <summary>
        /// The Stream variant takes a complete flag, while the list variant GetAllFinanzamt takes
        /// none.
        /// </summary>
        [OperationContract] Stream GetAllFinanzamtAsStream(bool complete);
        [OperationContract] List<FinanzamtPoco> GetAllFinanzamt();
        [OperationContract] FinanzamtPoco GetFinanzamt(int finanzamtId, bool cloned);
        [OperationContract] FinanzamtPoco InsertOrUpdateFinanzamt(FinanzamtPoco finanzamtPoco);
        [OperationContract] void DeleteFinanzamt(FinanzamtPoco finanzamtPoco);
        [OperationContract] void DeleteFinanzamtBankkonto(FinanzamtBankkontoPoco finanzamtBankkontoPoco);
        [OperationContract] void DeleteFinanzamtKommunikation(FinanzamtKommunikationPoco finanzamtKommunikationPoco);
        [OperationContract] void DeleteFinanzamtAnsprechpartner(FinanzamtAnsprechpartnerPoco finanzamtAnsprechpartnerPoco);
        [OperationContract] List<FinanzamtBezirkPoco> GetAllFinanzamtBezirk();

        /// <summary>
        /// The single municipality deletes and the upsert take one object each, although their
        /// parameter names are plural.
        /// </summary>
        [OperationContract] List<GemeindePoco> GetAllGemeinde(bool complete);
        [OperationContract] Stream GetAllGemeindeAsStream(bool complete);
        [OperationContract] GemeindePoco GetGemeinde(int idGemeinde, bool complete);
        [OperationContract] void DeleteGemeindeKommunikation(GemeindeKommunikationPoco gemeindeKommunikationen);
        [OperationContract] void DeleteGemeindeAdresse(GemeindeAdressePoco gemeindeAdressen);
        [OperationContract] void DeleteGemeinde(GemeindePoco gemeinden);
        [OperationContract] void DeleteGemeindeAnsprechpartner(GemeindeAnsprechpartnerPoco gemeindeAnsprechpartner);
        [OperationContract] void DeleteGemeindeBankkonto(GemeindeBankkontoPoco gemeindeBankkonten);
        [OperationContract] void DeleteGemeindeHebesatz(GemeindeHebesatzPoco gemeindeHebesaetze);
        [OperationContract] GemeindePoco InsertOrUpdateGemeinde(GemeindePoco gemeinden);

        /// <summary>
        /// User reads return ExtendedUserPoco, and writes go through InsertOrUpdateBenutzer, which
        /// returns the same type.
        /// </summary>
        [OperationContract] List<ExtendedUserPoco> GetAllExtendedUsers();
        [OperationContract] Stream GetAllExtendedUsersAsStream();
        [OperationContract] ExtendedUserPoco GetExtendedUser(int personId, bool cloned);
        [OperationContract] ExtendedUserPoco InsertOrUpdateBenutzer(ExtendedUserPoco extendedUser);
    }
}

namespace Daltetec.Pelriro.Shared.Core.Allgemein.BasisStammdaten
{
    /// <summary>The master data for callers in the process: lookups, banks.</summary>
    public interface IBasisStammdatenCmc
    {
        /// <summary>
        /// Only these two operations of the service are offered to callers in the process.
        /// </summary>
        List<LandPoco> GetLaender(LandPoco template);
        BankPoco InsertOrUpdateBank(BankPoco bank);
    }

    /// <summary>Reads go through ProcessServiceFunc; a write takes a channel token in a transaction.</summary>
    public abstract class BasisStammdatenCmcBase : IBasisStammdatenCmc
    {
        /// <summary>
        /// Stores the locator for subclasses; nothing in this base reads it.
        /// </summary>
        protected BasisStammdatenCmcBase(IServiceLocator serviceLocator)
        {
            ServiceLocator = serviceLocator;
        }

        protected IServiceLocator ServiceLocator { get; private set; }

        /// <summary>
        /// Subclasses decide how to obtain a service instance and run func against it; every read
        /// in this class goes through here.
        /// </summary>
        protected abstract TResult ProcessServiceFunc<TResult>(Func<IBasisStammdatenService, TResult> func);

        /// <summary>
        /// The token is used in a using block, so it is disposable; mode sets how the call joins a
        /// transaction.
        /// </summary>
        protected abstract ChannelTokenBase<IBasisStammdatenService> CreateChannelToken(ChannelTransactionMode mode);

        /// <summary>
        /// The template is captured by the lambda and passed unchanged to the service.
        /// </summary>
        public List<LandPoco> GetLaender(LandPoco template) { return ProcessServiceFunc(s => s.GetLaender(template)); }

        public BankPoco InsertOrUpdateBank(BankPoco bank)
        {
            // Required mode is taken for the write, and the using block disposes the token even
            // when the service call throws.
            using (var token = CreateChannelToken(ChannelTransactionMode.Required))
            {
                // The result is read before the token is disposed at the end of the block.
                return token.Channel.InsertOrUpdateBank(bank);
            }
        }
    }
}

namespace Daltetec.Pelriro.Shared.Core.Allgemein.Finanzamt
{
    /// <summary>The tax offices for callers in the process.</summary>
    public abstract class FinanzamtCmcBase
    {
        /// <summary>
        /// Does not implement IBasisStammdatenCmc; it only repeats the same two abstract hooks for
        /// tax office reads.
        /// </summary>
        protected FinanzamtCmcBase(IServiceLocator serviceLocator)
        {
            ServiceLocator = serviceLocator;
        }

        protected IServiceLocator ServiceLocator { get; private set; }

        protected abstract TResult ProcessServiceFunc<TResult>(Func<IBasisStammdatenService, TResult> func);

        protected abstract ChannelTokenBase<IBasisStammdatenService> CreateChannelToken(ChannelTransactionMode mode);

        /// <summary>
        /// Reads all tax offices through ProcessServiceFunc, with no complete flag and no channel
        /// token.
        /// </summary>
        public List<FinanzamtPoco> GetAllFinanzamt() { return ProcessServiceFunc(s => s.GetAllFinanzamt()); }
    }
}
