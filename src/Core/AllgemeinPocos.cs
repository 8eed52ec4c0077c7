/*
 * Plain data classes deriving from PocoBase that carry records between services and callers. Most
 * properties are semi-auto properties: the setter stores the value in the compiler-generated
 * backing field through the field keyword and then calls SetValid. Every assignment therefore
 * makes that call, whether it comes from code, an object initializer or System.Text.Json using the
 * setters. Properties declared with a plain get and set skip SetValid; they hold nested POCOs,
 * lists of them, or extra values kept beside the others. Nested POCOs form trees; BankPoco, for
 * example, holds BankAdressePoco, which holds AdressePoco, which holds LandPoco.
 */
using System;
using System.Collections.Generic;
using Daltetec.Framework.Shared.Core.BusinessEntities;

namespace Daltetec.Pelriro.Shared.Core.Allgemein
{
    /// <summary>
    /// Adr_Id and La_Id sit beside the nested Land, but nothing here keeps them in step: setting
    /// La_Id leaves Land as it was, and setting Land changes no id.
    /// </summary>
    public class AdressePoco : PocoBase
    {
        /// <summary>
        /// The value is stored before SetValid runs, so SetValid sees the new Adr_Id; the call
        /// happens even when the new value equals the old one.
        /// </summary>
        public Int32 Adr_Id { get; set { field = value; SetValid(); } }
        /// <summary>
        /// Nullable, so null and 0 are different states; a non-nullable Int32 such as Adr_Id starts
        /// at 0 and cannot show that it was never set.
        /// </summary>
        public Int32? La_Id { get; set { field = value; SetValid(); } }
        public String Adr_Ort { get; set { field = value; SetValid(); } }
        public String Adr_StrNr { get; set { field = value; SetValid(); } }
        public String Adr_Zusatz { get; set { field = value; SetValid(); } }
        public String Adr_PLZ { get; set { field = value; SetValid(); } }
        /// <summary>
        /// Like the other strings here, it accepts null and the empty string without any check in
        /// the setter.
        /// </summary>
        public String dcHausnr { get; set { field = value; SetValid(); } }
        public String dcNrZusatz { get; set { field = value; SetValid(); } }
        public String dcAufbereitet { get; set { field = value; SetValid(); } }
        /// <summary>
        /// Replacing the array calls SetValid, but changing bytes inside the array already held
        /// does not, because the setter is not involved; System.Text.Json writes it as a Base64
        /// string.
        /// </summary>
        public Byte[] RowVersion { get; set { field = value; SetValid(); } }
        /// <summary>
        /// A plain property: setting Land does not call SetValid, and it stays null until assigned,
        /// which JSON output shows as null.
        /// </summary>
        public LandPoco Land { get; set; }
    }

    /// <summary>
    /// AVN_Id defaults to 0 when unset, whereas Ps_Id and flIDMit default to null, so only the
    /// nullable ones can show an unset value.
    /// </summary>
    public class AktenPoco : PocoBase
    {
        public Int32 Akt_Id { get; set { field = value; SetValid(); } }
        public Int32 AVN_Id { get; set { field = value; SetValid(); } }
        public Int32? Ps_Id { get; set { field = value; SetValid(); } }
        public String Akt_Bez { get; set { field = value; SetValid(); } }
        public String Akt_Passwort { get; set { field = value; SetValid(); } }
        /// <summary>
        /// Int16 holds -32768 to 32767; a JSON number outside that range makes System.Text.Json
        /// throw instead of truncating.
        /// </summary>
        public Int16 Akt_Papierkorb { get; set { field = value; SetValid(); } }
        public Int32? flIDMit { get; set { field = value; SetValid(); } }
        public Boolean IsDefault { get; set { field = value; SetValid(); } }
        /// <summary>
        /// Nullable DateTime, with null and a set time as its two states; System.Text.Json reads
        /// and writes it as an ISO 8601 string.
        /// </summary>
        public DateTime? ddtDeleted { get; set { field = value; SetValid(); } }
    }

    /// <summary>
    /// The first eighteen properties call SetValid; the last five, DI_DocInfo through
    /// dlNotifyOnAction, are plain and leave SetValid uncalled when assigned.
    /// </summary>
    public class AktenstrukturPoco : PocoBase
    {
        public Int32 AS_Id { get; set { field = value; SetValid(); } }
        public Int32 Akt_Id { get; set { field = value; SetValid(); } }
        public Int32? DI_Id { get; set { field = value; SetValid(); } }
        public Int32? Zt_Id { get; set { field = value; SetValid(); } }
        public Int32? DokV_Id { get; set { field = value; SetValid(); } }
        public Int32? Reg_Id { get; set { field = value; SetValid(); } }
        public Int32? App_Id { get; set { field = value; SetValid(); } }
        public String AS_Text { get; set { field = value; SetValid(); } }
        public Int16 AS_Link { get; set { field = value; SetValid(); } }
        /// <summary>
        /// Nullable, so null is available as a value distinct from every Int32 id.
        /// </summary>
        public Int32? AS_ParentId { get; set { field = value; SetValid(); } }
        public Int32 AS_SortNr { get; set { field = value; SetValid(); } }
        public Int16 AS_System { get; set { field = value; SetValid(); } }
        public String dmProperties { get; set { field = value; SetValid(); } }
        public Int32? flRegTree { get; set { field = value; SetValid(); } }
        /// <summary>
        /// Guid? reads from a JSON string in Guid format; any other string makes deserialization
        /// throw.
        /// </summary>
        public Guid? FilterGroupId { get; set { field = value; SetValid(); } }
        public Int32 ReleaseType { get; set { field = value; SetValid(); } }
        public Guid? ReleaseId { get; set { field = value; SetValid(); } }
        public Int32? AS_LinkSourceId { get; set { field = value; SetValid(); } }
        /// <summary>
        /// Shares its name with the SetValid property of DokumentInfoPoco, but nothing here copies
        /// between the two.
        /// </summary>
        public String DI_DocInfo { get; set; }
        public Int16? DI_NichtVortragbar { get; set; }
        public String DokV_PropString { get; set; }
        /// <summary>
        /// Nullable here, while DokumentvorlagenPoco.DokV_Key is a plain Int32; copying this value
        /// there needs .Value or a cast, which throws InvalidOperationException when it is null.
        /// </summary>
        public Int32? DokV_Key { get; set; }
        public Int32? dlNotifyOnAction { get; set; }
    }

    /// <summary>
    /// Ps_Id here is a non-nullable Int32, so an AnredePoco always carries some Ps_Id, 0 if it was
    /// never set.
    /// </summary>
    public class AnredePoco : PocoBase
    {
        public Int32 AN_Id { get; set { field = value; SetValid(); } }
        public Int32 Ps_Id { get; set { field = value; SetValid(); } }
        public String AN_Briefanrede { get; set { field = value; SetValid(); } }
        public String AN_Adressanrede { get; set { field = value; SetValid(); } }
        /// <summary>
        /// Int16?, so null stays apart from every value in -32768 to 32767.
        /// </summary>
        public Int16? AN_Art { get; set { field = value; SetValid(); } }
        public Int32? AN_Anredeschluessel { get; set { field = value; SetValid(); } }
        public Byte[] RowVersion { get; set { field = value; SetValid(); } }
    }

    /// <summary>
    /// All properties but the last call SetValid; Ps_Id is plain and is set without it.
    /// </summary>
    public class AnsprechpartnerZeitPoco : PocoBase
    {
        public Int32 Pl_Id { get; set { field = value; SetValid(); } }
        public Int32 Zt_Id { get; set { field = value; SetValid(); } }
        public String Asp_Zustaendigkeit { get; set { field = value; SetValid(); } }
        public String Asp_Telefon1 { get; set { field = value; SetValid(); } }
        public String Asp_Telefon2 { get; set { field = value; SetValid(); } }
        public String Asp_Fax { get; set { field = value; SetValid(); } }
        /// <summary>
        /// Held as an Int16, not a Boolean, so the setter accepts any value in its range.
        /// </summary>
        public Int16 dbMain { get; set { field = value; SetValid(); } }
        public Byte[] RowVersion { get; set { field = value; SetValid(); } }
        public Int32 Ps_Id { get; set; }
    }

    /// <summary>
    /// fiAdresse is an Int32 beside the nested Adresse, and the two are not linked: replacing
    /// Adresse leaves fiAdresse as it was.
    /// </summary>
    public class BankAdressePoco : PocoBase
    {
        public Int32 diAdrTyp { get; set { field = value; SetValid(); } }
        public Int32 fiBank { get; set { field = value; SetValid(); } }
        public Int32 fiAdresse { get; set { field = value; SetValid(); } }
        public Byte[] RowVersion { get; set { field = value; SetValid(); } }
        /// <summary>
        /// Plain and null until assigned; JSON output of a BankAdressePoco includes the whole
        /// nested AdressePoco and its Land.
        /// </summary>
        public AdressePoco Adresse { get; set; }
    }

    /// <summary>
    /// Shaped like FinanzamtAnsprechpartnerPoco and GemeindeAnsprechpartnerPoco, with an id, a
    /// parent id, flPlIDAsp, dbDefault, flZeit and RowVersion, but only this class declares a
    /// Properties enum.
    /// </summary>
    public class BankAnsprechpartnerPoco : PocoBase
    {
        public Int32 idBankAsp { get; set { field = value; SetValid(); } }
        public Int32 flBank { get; set { field = value; SetValid(); } }
        public Int32 flPlIDAsp { get; set { field = value; SetValid(); } }
        public Int16 dbDefault { get; set { field = value; SetValid(); } }
        public Int32 flZeit { get; set { field = value; SetValid(); } }
        public Byte[] RowVersion { get; set { field = value; SetValid(); } }
        /// <summary>
        /// Names the six SetValid properties in declaration order, so idBankAsp is 0 and RowVersion
        /// is 5, and ToString of a member gives the property's name. Ansprechpartner is not listed.
        /// As a nested type it is not a property, so JSON output of the POCO does not contain it.
        /// </summary>
        public enum Properties { idBankAsp, flBank, flPlIDAsp, dbDefault, flZeit, RowVersion }
        /// <summary>
        /// Plain and null until assigned; setting it leaves flPlIDAsp unchanged.
        /// </summary>
        public AnsprechpartnerPoco Ansprechpartner { get; set; }
    }

    /// <summary>
    /// Every property calls SetValid; dcBLZ and dcAltBLZ are strings, so leading zeros in them
    /// survive, which an Int32 would drop.
    /// </summary>
    public class BankBasisPoco : PocoBase
    {
        public Int32 IdBank { get; set { field = value; SetValid(); } }
        public String dcBLZ { get; set { field = value; SetValid(); } }
        public String dcAltBLZ { get; set { field = value; SetValid(); } }
        public Int16 dbHauptstelle { get; set { field = value; SetValid(); } }
        public String dcBezeichnung { get; set { field = value; SetValid(); } }
        public String dcKurzbezeichnung { get; set { field = value; SetValid(); } }
        /// <summary>
        /// An Int16?, so it holds a number in -32768 to 32767 or null.
        /// </summary>
        public Int16? dlLoeschdatum { get; set { field = value; SetValid(); } }
        public String dcPLZ { get; set { field = value; SetValid(); } }
        public String dcOrt { get; set { field = value; SetValid(); } }
        public Int32 dlLfdNr { get; set { field = value; SetValid(); } }
        public String dcBic { get; set { field = value; SetValid(); } }
        public Byte[] RowVersion { get; set { field = value; SetValid(); } }
    }

    /// <summary>
    /// Pairs flBank with flKommunikation and carries the matching KommunikationPoco as a plain
    /// nested object.
    /// </summary>
    public class BankKommunikationPoco : PocoBase
    {
        public Int32 flBank { get; set { field = value; SetValid(); } }
        public Int32 flKommunikation { get; set { field = value; SetValid(); } }
        public Byte[] RowVersion { get; set { field = value; SetValid(); } }
        /// <summary>
        /// Null until assigned; its own Km_Id is not compared with flKommunikation.
        /// </summary>
        public KommunikationPoco Kommunikation { get; set; }
    }

    /// <summary>
    /// Thirteen SetValid values followed by four plain members: two BankAdressePoco slots and two
    /// lists.
    /// </summary>
    public class BankPoco : PocoBase
    {
        public Int32 IdBank { get; set { field = value; SetValid(); } }
        public String dcBLZ { get; set { field = value; SetValid(); } }
        public String dcBezeichnung { get; set { field = value; SetValid(); } }
        public String dcKurzbezeichnung { get; set { field = value; SetValid(); } }
        /// <summary>
        /// Int16? here, while BankBasisPoco.dbHauptstelle is a plain Int16; copying into that one
        /// needs the null case handled first.
        /// </summary>
        public Int16? dbIstHauptstelle { get; set { field = value; SetValid(); } }
        public Int32? flMitarbeiter { get; set { field = value; SetValid(); } }
        public DateTime? ddDatum { get; set { field = value; SetValid(); } }
        public String dcSWIFTCode { get; set { field = value; SetValid(); } }
        public Int32 dlAusland { get; set { field = value; SetValid(); } }
        public Int32? flAnredeschluessel { get; set { field = value; SetValid(); } }
        public String dcBriefanrede { get; set { field = value; SetValid(); } }
        public String dcAdressanrede { get; set { field = value; SetValid(); } }
        public Byte[] RowVersion { get; set { field = value; SetValid(); } }
        /// <summary>
        /// HausAddresse and PostAddresse share a type but are separate slots; assigning one object
        /// to both makes them the same instance, so a change through either shows in both.
        /// </summary>
        public BankAdressePoco HausAddresse { get; set; }
        public BankAdressePoco PostAddresse { get; set; }
        /// <summary>
        /// Starts as null, so a caller must assign a List before calling Add; adding or removing
        /// items never calls SetValid, and neither does assigning the list.
        /// </summary>
        public List<BankKommunikationPoco> BankKommunikations { get; set; }
        public List<BankAnsprechpartnerPoco> BankAnsprechpartners { get; set; }
    }

    /// <summary>
    /// Has three Boolean? flags, Hauptmandat, Deaktiv and Umdeutungsmandat, each with three states:
    /// null, true and false, so a check for false does not catch null.
    /// </summary>
    public class BankkontoMandatPoco : PocoBase
    {
        /// <summary>
        /// Spelled ID, so under default options a JSON key must match exactly that casing to reach
        /// it.
        /// </summary>
        public Int32 ID { get; set { field = value; SetValid(); } }
        public Int32? Ps_Id { get; set { field = value; SetValid(); } }
        public Int32? Bk_Id { get; set { field = value; SetValid(); } }
        public String Bezeichnung { get; set { field = value; SetValid(); } }
        public String Bemerkung { get; set { field = value; SetValid(); } }
        public Boolean? Hauptmandat { get; set { field = value; SetValid(); } }
        public String Mandatsreferenz { get; set { field = value; SetValid(); } }
        public DateTime? Ausstellungsdatum { get; set { field = value; SetValid(); } }
        public Int16? Lastschriftart { get; set { field = value; SetValid(); } }
        public Int16? Zahlungsrythmus { get; set { field = value; SetValid(); } }
        public DateTime? LetzteVerwendung { get; set { field = value; SetValid(); } }
        public Boolean? Deaktiv { get; set { field = value; SetValid(); } }
        public Byte[] RowVersion { get; set { field = value; SetValid(); } }
        public Boolean? Umdeutungsmandat { get; set { field = value; SetValid(); } }
        /// <summary>
        /// A second nullable person id beside Ps_Id; the setter does not relate the two.
        /// </summary>
        public Int32? Ps_Id_Gueltig { get; set { field = value; SetValid(); } }
    }

    /// <summary>
    /// Bank is a plain nested BankPoco, so one BankkontoPoco can carry the whole bank tree, with
    /// its addresses, communications and contacts.
    /// </summary>
    public class BankkontoPoco : PocoBase
    {
        public Int32 Bk_Id { get; set { field = value; SetValid(); } }
        public Int32 Ba_Id { get; set { field = value; SetValid(); } }
        public String Bk_KtoNr { get; set { field = value; SetValid(); } }
        public String Bk_Abw_Inhaber { get; set { field = value; SetValid(); } }
        public String Bk_Asp { get; set { field = value; SetValid(); } }
        public String Bk_Tel { get; set { field = value; SetValid(); } }
        public Int16? Bk_VorzugKz { get; set { field = value; SetValid(); } }
        public Int16? diLastschrift { get; set { field = value; SetValid(); } }
        /// <summary>
        /// Stored beside Bk_KtoNr; setting either leaves the other as it was.
        /// </summary>
        public String dcIBAN { get; set { field = value; SetValid(); } }
        public Int32? flAsp { get; set { field = value; SetValid(); } }
        public Byte[] RowVersion { get; set { field = value; SetValid(); } }
        public Int32? flAdresse { get; set { field = value; SetValid(); } }
        public Int16? dbSRZChanged { get; set { field = value; SetValid(); } }
        /// <summary>
        /// dbSRZChanged and ddtSRZChanged are set separately; neither setter changes the other.
        /// </summary>
        public DateTime? ddtSRZChanged { get; set { field = value; SetValid(); } }
        public BankPoco Bank { get; set; }
    }

    /// <summary>
    /// Ten SetValid values followed by five plain DokV_ ones, which are assigned without calling
    /// SetValid.
    /// </summary>
    public class DokVGueltigkeitPoco : PocoBase
    {
        public Int32 idDokVGueltigkeit { get; set { field = value; SetValid(); } }
        public Int32 flIDApp { get; set { field = value; SetValid(); } }
        public Int32 dlDokVKey { get; set { field = value; SetValid(); } }
        /// <summary>
        /// dlYearValidFrom and dlYearValidUntil are non-nullable, so an unset year reads as 0
        /// rather than null.
        /// </summary>
        public Int32 dlYearValidFrom { get; set { field = value; SetValid(); } }
        public Int32 dlYearValidUntil { get; set { field = value; SetValid(); } }
        public Int16 diPeriod { get; set { field = value; SetValid(); } }
        public Int32 dlYearReplaced { get; set { field = value; SetValid(); } }
        public Int32 dlYearReplacedUntil { get; set { field = value; SetValid(); } }
        /// <summary>
        /// The only nullable one among the SetValid values of this class.
        /// </summary>
        public Int32? flIDDokVReplace { get; set { field = value; SetValid(); } }
        public Int32 dlAktentyp { get; set { field = value; SetValid(); } }
        public Int32? DokV_App_Id { get; set; }
        public Int32? DokV_Reg_Id { get; set; }
        public Int32? DokV_Key { get; set; }
        public String DokV_Titel { get; set; }
        public String DokV_PropString { get; set; }
    }

    /// <summary>
    /// Every property calls SetValid; the Byte[] here is named timestamp rather than RowVersion, so
    /// code or JSON that looks for RowVersion finds nothing on this class.
    /// </summary>
    public class DokumentInfoPoco : PocoBase
    {
        public Int32 DI_Id { get; set { field = value; SetValid(); } }
        public Int32? Zt_Id { get; set { field = value; SetValid(); } }
        public Int32? Ps_Id { get; set { field = value; SetValid(); } }
        public String DI_DocInfo { get; set { field = value; SetValid(); } }
        public Int32 DI_AngelegtDurch { get; set { field = value; SetValid(); } }
        /// <summary>
        /// A non-nullable DateTime, so until set it holds DateTime.MinValue, while the other Am
        /// times of this class start as null.
        /// </summary>
        public DateTime DI_AngelegtAm { get; set { field = value; SetValid(); } }
        public Int32? DI_BearbeitetDurch { get; set { field = value; SetValid(); } }
        public DateTime? DI_BearbeitetAm { get; set { field = value; SetValid(); } }
        public Int32? DI_GeoeffnetDurch { get; set { field = value; SetValid(); } }
        public DateTime? DI_GeoeffnetAm { get; set { field = value; SetValid(); } }
        public Int32? DI_GedrucktDurch { get; set { field = value; SetValid(); } }
        public DateTime? DI_GedrucktAm { get; set { field = value; SetValid(); } }
        public Int16? DI_Status { get; set { field = value; SetValid(); } }
        public String DI_PrntOptText { get; set { field = value; SetValid(); } }
        public String DI_PrntOptGenText { get; set { field = value; SetValid(); } }
        public Int16 DI_PropShowOnStart { get; set { field = value; SetValid(); } }
        public Int16 DI_NichtLoeschbar { get; set { field = value; SetValid(); } }
        /// <summary>
        /// Int16 here but Int16? on AktenstrukturPoco, so copying from there needs the null case
        /// handled.
        /// </summary>
        public Int16 DI_NichtVortragbar { get; set { field = value; SetValid(); } }
        public Int32? DI_AktBuchMonat { get; set { field = value; SetValid(); } }
        public Int32? dlIconNr { get; set { field = value; SetValid(); } }
        public Int32? dlParentDocID { get; set { field = value; SetValid(); } }
        public String dcZustand { get; set { field = value; SetValid(); } }
        /// <summary>
        /// Spelled DokV_ID here and DokV_Id on DokumentvorlagenPoco; the default case-sensitive
        /// JSON matching treats them as different keys.
        /// </summary>
        public Int32 DokV_ID { get; set { field = value; SetValid(); } }
        public Int32? flZustKanzlei { get; set { field = value; SetValid(); } }
        public String dcDummyInfo { get; set { field = value; SetValid(); } }
        public String dcFilePath { get; set { field = value; SetValid(); } }
        public Int32 dlFeatures { get; set { field = value; SetValid(); } }
        public Byte[] timestamp { get; set { field = value; SetValid(); } }
        public String dcDMSKey { get; set { field = value; SetValid(); } }
        public Int32 dlEncryption { get; set { field = value; SetValid(); } }
    }

    /// <summary>
    /// Every property calls SetValid, so filling an instance from an object initializer calls
    /// SetValid once for each property assigned.
    /// </summary>
    public class DokumentvorlagenPoco : PocoBase
    {
        public Int32 DokV_Id { get; set { field = value; SetValid(); } }
        public Int32 Reg_Id { get; set { field = value; SetValid(); } }
        public Int32 App_Id { get; set { field = value; SetValid(); } }
        public Int16 DokV_Original { get; set { field = value; SetValid(); } }
        public String DokV_Titel { get; set { field = value; SetValid(); } }
        /// <summary>
        /// A non-nullable Int32 here; DokV_Key on AktenstrukturPoco and DokVGueltigkeitPoco is
        /// Int32?.
        /// </summary>
        public Int32 DokV_Key { get; set { field = value; SetValid(); } }
        public Int32 DokV_ResID { get; set { field = value; SetValid(); } }
        public Int16 DokV_Einmalig { get; set { field = value; SetValid(); } }
        public Int16 DokV_InArbeit { get; set { field = value; SetValid(); } }
        public Int16? DokV_Aktenbereich { get; set { field = value; SetValid(); } }
        public Int16 DokV_Druckbar { get; set { field = value; SetValid(); } }
        public Int16 DokV_PropShowOnStart { get; set { field = value; SetValid(); } }
        public Int16 DokV_DocProperties { get; set { field = value; SetValid(); } }
        public String DokV_DocPropTabCaptions { get; set { field = value; SetValid(); } }
        public Int16 DokV_DocPrntOpt { get; set { field = value; SetValid(); } }
        public String DokV_DocPrntOptTabCs { get; set { field = value; SetValid(); } }
        public Int16 DokV_Properties { get; set { field = value; SetValid(); } }
        public String DokV_PropTabCaptions { get; set { field = value; SetValid(); } }
        public String DokV_PropString { get; set { field = value; SetValid(); } }
        public Int16 DokV_PrntOpt { get; set { field = value; SetValid(); } }
        public String DokV_PrntOptTabCs { get; set { field = value; SetValid(); } }
        public String DokV_PrntOptText { get; set { field = value; SetValid(); } }
        public String DokV_PrntOptGenText { get; set { field = value; SetValid(); } }
        public Int16 DokV_Bilanzbericht { get; set { field = value; SetValid(); } }
        public Int32? DokV_PrntCaps { get; set { field = value; SetValid(); } }
        public String DokV_PrntDlgInfo { get; set { field = value; SetValid(); } }
        public Int32 dlDvAktenversion { get; set { field = value; SetValid(); } }
        public Int16 diAEDokumentstufe { get; set { field = value; SetValid(); } }
        public Int32 dlDvAuslagern { get; set { field = value; SetValid(); } }
        public Int16 diCreateNodeOnImport { get; set { field = value; SetValid(); } }
        public Int32 dlDokVListeFunctions { get; set { field = value; SetValid(); } }
        public Int32? flChangedBy { get; set { field = value; SetValid(); } }
        public DateTime? ddChanged { get; set { field = value; SetValid(); } }
        public Int16 diInheritPropsJahresakte { get; set { field = value; SetValid(); } }
        public Int32? flZustKanzlei { get; set { field = value; SetValid(); } }
        public Int16 dbNoCboZustKanzlei { get; set { field = value; SetValid(); } }
        public Int32? flParentRegDauerakte { get; set { field = value; SetValid(); } }
        public Int32? flParentRegJahresakte { get; set { field = value; SetValid(); } }
        public Int32? dlNotifyOnAction { get; set { field = value; SetValid(); } }
        public Int16 dbDeleted { get; set { field = value; SetValid(); } }
        public Int16? diDokTyp { get; set { field = value; SetValid(); } }
        public Int16 dbPosteingang { get; set { field = value; SetValid(); } }
        public Int16 dbPostausgang { get; set { field = value; SetValid(); } }
        public String dcMatchcode { get; set { field = value; SetValid(); } }
        public Int16 dbIntern { get; set { field = value; SetValid(); } }
        public Int32 dlFeatures { get; set { field = value; SetValid(); } }
        public Int32 dlAPIContainer { get; set { field = value; SetValid(); } }
        public String dcDvDatenserver { get; set { field = value; SetValid(); } }
        public Int16 dbDefault { get; set { field = value; SetValid(); } }
        /// <summary>
        /// A string, not a Guid, so JSON accepts any text for it without Guid parsing.
        /// </summary>
        public String dcGUID { get; set { field = value; SetValid(); } }
        public String ResxKeyTitle { get; set { field = value; SetValid(); } }
        public String ResxNameTitle { get; set { field = value; SetValid(); } }
        public String ResxKeyImage { get; set { field = value; SetValid(); } }
        public String ResxNameImage { get; set { field = value; SetValid(); } }
        /// <summary>
        /// The Byte[] is named timestamp, as on DokumentInfoPoco.
        /// </summary>
        public Byte[] timestamp { get; set { field = value; SetValid(); } }
    }

    /// <summary>
    /// Every property except BWJId can be null, so a new FiBuWirtschaftsjahrPoco holds only a BWJId
    /// of 0 and nulls.
    /// </summary>
    public class FiBuWirtschaftsjahrPoco : PocoBase
    {
        public Int32 BWJId { get; set { field = value; SetValid(); } }
        public Int32? Ps_Id { get; set { field = value; SetValid(); } }
        public Int32? WJ_Id { get; set { field = value; SetValid(); } }
        public Int32? StSchl_Id_VSt { get; set { field = value; SetValid(); } }
        public Int32? StSchl_Id_USt { get; set { field = value; SetValid(); } }
        public Int32? BWJ_AktMonat { get; set { field = value; SetValid(); } }
        public Int32? BWJ_KommaAuto { get; set { field = value; SetValid(); } }
        public Int32? BWJ_SperrMonat { get; set { field = value; SetValid(); } }
        public Int32? BWJ_SperrForm { get; set { field = value; SetValid(); } }
        public Int32? dlTextFlag { get; set { field = value; SetValid(); } }
        public String dcText { get; set { field = value; SetValid(); } }
        public Int32? dlSkontoAnlag { get; set { field = value; SetValid(); } }
        public Int16? dbSVPruef { get; set { field = value; SetValid(); } }
        public Int16? dbySaldenVorgetragen { get; set { field = value; SetValid(); } }
        /// <summary>
        /// Byte? holds 0 to 255 or null; a JSON number outside that range makes deserialization
        /// throw.
        /// </summary>
        public Byte? HinweisUStVa { get; set { field = value; SetValid(); } }
        public Int16? dlBuTextMehrzeilig { get; set { field = value; SetValid(); } }
        public Int16? dbSkontoAuft { get; set { field = value; SetValid(); } }
        public Int32? dlSkontoStSchlIdUst { get; set { field = value; SetValid(); } }
        public Int32? dlSkontoStSchlIdVst { get; set { field = value; SetValid(); } }
        public Int16? dbMandatsReferenz { get; set { field = value; SetValid(); } }
    }

    /// <summary>
    /// Same shape as GemeindeAnsprechpartnerPoco, differing only in the id names idFaAsp and
    /// flFinanzamt; it has no Properties enum.
    /// </summary>
    public class FinanzamtAnsprechpartnerPoco : PocoBase
    {
        public Int32 idFaAsp { get; set { field = value; SetValid(); } }
        public Int32 flFinanzamt { get; set { field = value; SetValid(); } }
        public Int32 flPlIDAsp { get; set { field = value; SetValid(); } }
        public Int16 dbDefault { get; set { field = value; SetValid(); } }
        public Int32 flZeit { get; set { field = value; SetValid(); } }
        public Byte[] RowVersion { get; set { field = value; SetValid(); } }
        /// <summary>
        /// Plain nested contact, null until assigned; setting it leaves flPlIDAsp as it was.
        /// </summary>
        public AnsprechpartnerPoco Ansprechpartner { get; set; }
    }

    /// <summary>
    /// Links flBankkonto with flFinanzamt and carries the BankkontoPoco itself;
    /// GemeindeBankkontoPoco has the same shape with flGemeinde.
    /// </summary>
    public class FinanzamtBankkontoPoco : PocoBase
    {
        public Int32 flBankkonto { get; set { field = value; SetValid(); } }
        public Int32 flFinanzamt { get; set { field = value; SetValid(); } }
        public Byte[] RowVersion { get; set { field = value; SetValid(); } }
        /// <summary>
        /// Through Bankkonto and its Bank, one FinanzamtBankkontoPoco can reach a full BankPoco
        /// tree.
        /// </summary>
        public BankkontoPoco Bankkonto { get; set; }
    }

    /// <summary>
    /// dlNummer is nullable while flBundesland is not, so an instance with no dlNummer still has a
    /// flBundesland, 0 if unset.
    /// </summary>
    public class FinanzamtBezirkPoco : PocoBase
    {
        public Int32 IdFinanzbezirk { get; set { field = value; SetValid(); } }
        public Int32 flBundesland { get; set { field = value; SetValid(); } }
        public Int32? dlNummer { get; set { field = value; SetValid(); } }
        public String dcBezeichnung { get; set { field = value; SetValid(); } }
        public Byte[] RowVersion { get; set { field = value; SetValid(); } }
    }

    /// <summary>
    /// Same shape as BankKommunikationPoco and GemeindeKommunikationPoco, with flFinanzamt as the
    /// first id.
    /// </summary>
    public class FinanzamtKommunikationPoco : PocoBase
    {
        public Int32 flFinanzamt { get; set { field = value; SetValid(); } }
        public Int32 flKommunikation { get; set { field = value; SetValid(); } }
        public Byte[] RowVersion { get; set { field = value; SetValid(); } }
        public KommunikationPoco Kommunikation { get; set; }
    }

    /// <summary>
    /// Shares flPlIDAsp, dbDefault, flZeit and RowVersion with the bank and Finanzamt contact
    /// classes, keyed here by idGmdAsp and flGemeinde.
    /// </summary>
    public class GemeindeAnsprechpartnerPoco : PocoBase
    {
        public Int32 idGmdAsp { get; set { field = value; SetValid(); } }
        public Int32 flGemeinde { get; set { field = value; SetValid(); } }
        public Int32 flPlIDAsp { get; set { field = value; SetValid(); } }
        public Int16 dbDefault { get; set { field = value; SetValid(); } }
        public Int32 flZeit { get; set { field = value; SetValid(); } }
        public Byte[] RowVersion { get; set { field = value; SetValid(); } }
        public AnsprechpartnerPoco Ansprechpartner { get; set; }
    }

    /// <summary>
    /// flBankkonto and the nested Bankkonto are set independently; neither setter touches the
    /// other.
    /// </summary>
    public class GemeindeBankkontoPoco : PocoBase
    {
        public Int32 flBankkonto { get; set { field = value; SetValid(); } }
        public Int32 flGemeinde { get; set { field = value; SetValid(); } }
        public Byte[] RowVersion { get; set { field = value; SetValid(); } }
        public BankkontoPoco Bankkonto { get; set; }
    }

    /// <summary>
    /// ddSatz is a Double, so a decimal fraction such as 0.1 is stored as the nearest binary value
    /// and comparisons need a tolerance; ddJahr is a full DateTime, not a bare year number.
    /// </summary>
    public class GemeindeHebesatzPoco : PocoBase
    {
        public Int32 IdHebesatz { get; set { field = value; SetValid(); } }
        public Int32 flGemeinde { get; set { field = value; SetValid(); } }
        public DateTime ddJahr { get; set { field = value; SetValid(); } }
        public Byte[] RowVersion { get; set { field = value; SetValid(); } }
        public Double ddSatz { get; set { field = value; SetValid(); } }
    }

    /// <summary>
    /// The nested Kommunikation is plain and null until assigned, as in the other Kommunikation
    /// link classes.
    /// </summary>
    public class GemeindeKommunikationPoco : PocoBase
    {
        public Int32 flGemeinde { get; set { field = value; SetValid(); } }
        public Int32 flKommunikation { get; set { field = value; SetValid(); } }
        public Byte[] RowVersion { get; set { field = value; SetValid(); } }
        public KommunikationPoco Kommunikation { get; set; }
    }

    /// <summary>
    /// Three values, all calling SetValid.
    /// </summary>
    public class GemeindeTypPoco : PocoBase
    {
        public Int32 IDTyp { get; set { field = value; SetValid(); } }
        public String dcBezeichnung { get; set { field = value; SetValid(); } }
        public Byte[] RowVersion { get; set { field = value; SetValid(); } }
    }

    /// <summary>
    /// Pl_Id, Zt_Id and dbSteuerrelevant call SetValid; Ps_Id and Ps_GebDat are plain and set
    /// without it.
    /// </summary>
    public class KindZeitPoco : PocoBase
    {
        public Int32 Pl_Id { get; set { field = value; SetValid(); } }
        public Int32 Zt_Id { get; set { field = value; SetValid(); } }
        public Int16 dbSteuerrelevant { get; set { field = value; SetValid(); } }
        public Int32 Ps_Id { get; set; }
        /// <summary>
        /// Same name and type as PersonPoco.Ps_GebDat, but a separate value; changing one does not
        /// change the other.
        /// </summary>
        public DateTime? Ps_GebDat { get; set; }
    }

    /// <summary>
    /// Kom_Mitt_Id sits beside the nested Kommunikationsmittel, which has its own Kom_Mitt_Id;
    /// nothing here keeps the two equal.
    /// </summary>
    public class KommunikationPoco : PocoBase
    {
        public Int32 Km_Id { get; set { field = value; SetValid(); } }
        public Int32 Kom_Mitt_Id { get; set { field = value; SetValid(); } }
        public String Km_Bemerkung { get; set { field = value; SetValid(); } }
        /// <summary>
        /// Int16, so the setter accepts any value in its range, not just 0 and 1.
        /// </summary>
        public Int16 Km_Hauptflag { get; set { field = value; SetValid(); } }
        public String Km_Nummer { get; set { field = value; SetValid(); } }
        public Byte[] RowVersion { get; set { field = value; SetValid(); } }
        public KommunikationsmittelPoco Kommunikationsmittel { get; set; }
    }

    /// <summary>
    /// Four values, all calling SetValid; Kom_Mitt_Typ is the only nullable one.
    /// </summary>
    public class KommunikationsmittelPoco : PocoBase
    {
        public Int32 Kom_Mitt_Id { get; set { field = value; SetValid(); } }
        public String Kom_Mitt_Bezeichnung { get; set { field = value; SetValid(); } }
        public Int32? Kom_Mitt_Typ { get; set { field = value; SetValid(); } }
        public Byte[] RowVersion { get; set { field = value; SetValid(); } }
    }

    /// <summary>
    /// ddWjVon and ddWjBis are non-nullable and start at DateTime.MinValue, while the ddAbwWj pair
    /// is nullable and starts as null.
    /// </summary>
    public class KonsBetWjDatenPoco : PocoBase
    {
        public Int32 idKonsBetWjDaten { get; set { field = value; SetValid(); } }
        public Int32 flKonsBeteiligung { get; set { field = value; SetValid(); } }
        public DateTime ddWjVon { get; set { field = value; SetValid(); } }
        public DateTime ddWjBis { get; set { field = value; SetValid(); } }
        public Int16 diTeilkonzern { get; set { field = value; SetValid(); } }
        public Int16 diAbwWj { get; set { field = value; SetValid(); } }
        public DateTime? ddAbwWjVon { get; set { field = value; SetValid(); } }
        public DateTime? ddAbwWjBis { get; set { field = value; SetValid(); } }
    }

    /// <summary>
    /// dzKtoBeteiligung is a Decimal, stored exactly in base ten, unlike the Double values
    /// elsewhere in this file.
    /// </summary>
    public class KonsBeteiligungPoco : PocoBase
    {
        public Int32 idKonsBeteiligung { get; set { field = value; SetValid(); } }
        public Int32 flKonzOrganGes { get; set { field = value; SetValid(); } }
        public DateTime? ddKonzernVon { get; set { field = value; SetValid(); } }
        public DateTime? ddKonzernBis { get; set { field = value; SetValid(); } }
        public Decimal dzKtoBeteiligung { get; set { field = value; SetValid(); } }
        public String dcInfo { get; set { field = value; SetValid(); } }
        public Int16? diNichtAktiv { get; set { field = value; SetValid(); } }
        public Int32 flMitCreated { get; set { field = value; SetValid(); } }
        public Int32? flMitUpdated { get; set { field = value; SetValid(); } }
        /// <summary>
        /// ddCreated and flMitCreated are non-nullable while ddUpdated and flMitUpdated are
        /// nullable, so an instance whose update values were never set shows null in both.
        /// </summary>
        public DateTime ddCreated { get; set { field = value; SetValid(); } }
        public DateTime? ddUpdated { get; set { field = value; SetValid(); } }
    }

    /// <summary>
    /// Follows the same created and updated pattern as KonsBeteiligungPoco: non-nullable creation
    /// values, nullable update values.
    /// </summary>
    public class KonzOrganGesPoco : PocoBase
    {
        public Int32 idKonzOrganGes { get; set { field = value; SetValid(); } }
        public String dcKey { get; set { field = value; SetValid(); } }
        /// <summary>
        /// flMandant and flMandantParent are both non-nullable Int32, so an unset parent reads as
        /// 0.
        /// </summary>
        public Int32 flMandant { get; set { field = value; SetValid(); } }
        public Int32 flMandantParent { get; set { field = value; SetValid(); } }
        public Int32 dlLfdNr { get; set { field = value; SetValid(); } }
        public DateTime? ddGueltigVon { get; set { field = value; SetValid(); } }
        public DateTime? ddGueltigBis { get; set { field = value; SetValid(); } }
        public Int32 dlTyp { get; set { field = value; SetValid(); } }
        public String dcInfo { get; set { field = value; SetValid(); } }
        public Int32 flMitCreated { get; set { field = value; SetValid(); } }
        public Int32? flMitUpdated { get; set { field = value; SetValid(); } }
        public DateTime ddCreated { get; set { field = value; SetValid(); } }
        public DateTime? ddUpdated { get; set { field = value; SetValid(); } }
    }

    /// <summary>
    /// KKk_KsNrvon and KKk_KsNrbis are strings, so comparing them as strings is lexical and puts
    /// "10" before "9".
    /// </summary>
    public class KostKKKPoco : PocoBase
    {
        public Int32 KKk_Id { get; set { field = value; SetValid(); } }
        public Int32 Ps_Id { get; set { field = value; SetValid(); } }
        public Int32? KKk_DiffKostId { get; set { field = value; SetValid(); } }
        public String KKk_Bez { get; set { field = value; SetValid(); } }
        public String KKk_Kurz { get; set { field = value; SetValid(); } }
        public Int32 KKk_Sort { get; set { field = value; SetValid(); } }
        public Int32? KKk_Eing { get; set { field = value; SetValid(); } }
        public String KKk_Maske { get; set { field = value; SetValid(); } }
        public String KKk_KsNrvon { get; set { field = value; SetValid(); } }
        public String KKk_KsNrbis { get; set { field = value; SetValid(); } }
        public Int32? KKk_Sperre { get; set { field = value; SetValid(); } }
        public Int32? KKk_KzMenge { get; set { field = value; SetValid(); } }
        public Int32? KKk_KzVerarb { get; set { field = value; SetValid(); } }
        public DateTime? KKk_Datum { get; set { field = value; SetValid(); } }
        public Int32? KKk_Mitarb { get; set { field = value; SetValid(); } }
        public Int32? IDKostAufbau { get; set { field = value; SetValid(); } }
        public Byte[] RowVersion { get; set { field = value; SetValid(); } }
    }

    /// <summary>
    /// LapZt_Religion and its two dates are nullable; Ps_Id at the end is plain and skips SetValid.
    /// </summary>
    public class LAPZeitPoco : PocoBase
    {
        public Int32 Pl_Id { get; set { field = value; SetValid(); } }
        public Int32 Zt_Id { get; set { field = value; SetValid(); } }
        public Int32? LapZt_Religion { get; set { field = value; SetValid(); } }
        public DateTime? LapZt_Religion_Eintritt { get; set { field = value; SetValid(); } }
        public DateTime? LapZt_Religion_Austritt { get; set { field = value; SetValid(); } }
        public String LapZt_Beruf { get; set { field = value; SetValid(); } }
        public Int32 Ps_Id { get; set; }
    }

    /// <summary>
    /// Every value calls SetValid; AdressePoco.Land holds one of these beside its own La_Id.
    /// </summary>
    public class LandPoco : PocoBase
    {
        public Int32 La_Id { get; set { field = value; SetValid(); } }
        public String La_Kurz { get; set { field = value; SetValid(); } }
        public String La_Name { get; set { field = value; SetValid(); } }
        public Int16? La_KZ { get; set { field = value; SetValid(); } }
        public String La_WaehrungBez { get; set { field = value; SetValid(); } }
        public String La_WaehrungKz { get; set { field = value; SetValid(); } }
        /// <summary>
        /// Single? keeps about seven significant decimal digits, so longer values are rounded when
        /// stored.
        /// </summary>
        public Single? La_EUR_Kurs { get; set { field = value; SetValid(); } }
        public String dcLandtyp { get; set { field = value; SetValid(); } }
        public String dcKFZ { get; set { field = value; SetValid(); } }
        public String dcISO2 { get; set { field = value; SetValid(); } }
        public Int32? dlLaendernummer { get; set { field = value; SetValid(); } }
        public String dcKurzbez { get; set { field = value; SetValid(); } }
        public Byte[] RowVersion { get; set { field = value; SetValid(); } }
    }

    /// <summary>
    /// diYear and dbCurrentYear are separate Int16 values; the setters do not derive one from the
    /// other.
    /// </summary>
    public class MandantZeitPoco : PocoBase
    {
        public Int32 Pl_Id { get; set { field = value; SetValid(); } }
        public Int32 Zt_Id { get; set { field = value; SetValid(); } }
        public Int16 MaZt_Kanzlei { get; set { field = value; SetValid(); } }
        public Int16 diYear { get; set { field = value; SetValid(); } }
        public Int16 dbCurrentYear { get; set { field = value; SetValid(); } }
    }

    /// <summary>
    /// Datum is a non-nullable DateTime and Mitarbeiter a non-nullable Int32, so until set they
    /// read as DateTime.MinValue and 0.
    /// </summary>
    public class NotizArtPoco : PocoBase
    {
        public Int32 idNotizArt { get; set { field = value; SetValid(); } }
        public Int32 NotizObjekt { get; set { field = value; SetValid(); } }
        public String NotizArt { get; set { field = value; SetValid(); } }
        public String NotizDefault { get; set { field = value; SetValid(); } }
        public DateTime Datum { get; set { field = value; SetValid(); } }
        public Int32 Mitarbeiter { get; set { field = value; SetValid(); } }
        public Byte[] RowVersion { get; set { field = value; SetValid(); } }
    }

    /// <summary>
    /// flLand and flBundesland are nullable ids held as plain numbers, with no nested LandPoco.
    /// </summary>
    public class OrtPoco : PocoBase
    {
        public Int32 idPLZ { get; set { field = value; SetValid(); } }
        public String dcPLZ { get; set { field = value; SetValid(); } }
        public String dcOrt { get; set { field = value; SetValid(); } }
        public Int32? flLand { get; set { field = value; SetValid(); } }
        public Int32? flBundesland { get; set { field = value; SetValid(); } }
        public Int16? dbHauptkenner { get; set { field = value; SetValid(); } }
        public Int16? dbZuletztVerwendet { get; set { field = value; SetValid(); } }
        public Int32? flMitarbeiter { get; set { field = value; SetValid(); } }
        public DateTime? ddDatum { get; set { field = value; SetValid(); } }
        public String District { get; set { field = value; SetValid(); } }
        public String Department { get; set { field = value; SetValid(); } }
        public String LicencePlateNumber { get; set { field = value; SetValid(); } }
        public String TelefonePrefix { get; set { field = value; SetValid(); } }
        public Byte[] RowVersion { get; set { field = value; SetValid(); } }
    }

    /// <summary>
    /// Adr_Id, Ps_Id and Zt_Id are all non-nullable, and the nested Adresse carries its own Adr_Id,
    /// which is not kept equal to this one.
    /// </summary>
    public class PersonAdressePoco : PocoBase
    {
        public Int32 Adr_Id { get; set { field = value; SetValid(); } }
        public Int32 Ps_Id { get; set { field = value; SetValid(); } }
        public Int32 Zt_Id { get; set { field = value; SetValid(); } }
        public Int32? Adr_Typ { get; set { field = value; SetValid(); } }
        public Int16 dbElster { get; set { field = value; SetValid(); } }
        public Byte[] RowVersion { get; set { field = value; SetValid(); } }
        public AdressePoco Adresse { get; set; }
    }

    /// <summary>
    /// Zt_Id, Ps_Id and Bk_Id are non-nullable; Bankkonto carries its own Bk_Id beside this one.
    /// </summary>
    public class PersonBankkontoPoco : PocoBase
    {
        public Int32 Zt_Id { get; set { field = value; SetValid(); } }
        public Int32 Ps_Id { get; set { field = value; SetValid(); } }
        public Int32 Bk_Id { get; set { field = value; SetValid(); } }
        public Byte[] RowVersion { get; set { field = value; SetValid(); } }
        public BankkontoPoco Bankkonto { get; set; }
    }

    /// <summary>
    /// Every property calls SetValid; only Ps_Id and dbKonzernbuchh are non-nullable value types,
    /// so all other values can be null.
    /// </summary>
    public class PersonPoco : PocoBase
    {
        public Int32 Ps_Id { get; set { field = value; SetValid(); } }
        public Int32? Mit_Id { get; set { field = value; SetValid(); } }
        public DateTime? Ps_GebDat { get; set { field = value; SetValid(); } }
        public Int32? Ps_Nr { get; set { field = value; SetValid(); } }
        public String Ps_KurzName { get; set { field = value; SetValid(); } }
        public DateTime? Ps_Seit { get; set { field = value; SetValid(); } }
        public DateTime? Ps_Bis { get; set { field = value; SetValid(); } }
        public String Ps_Passwort { get; set { field = value; SetValid(); } }
        public String Ps_ZuHaenden { get; set { field = value; SetValid(); } }
        public String Ps_UstIdfk { get; set { field = value; SetValid(); } }
        public Int16? Ps_Lea { get; set { field = value; SetValid(); } }
        public String dcKostNr { get; set { field = value; SetValid(); } }
        public Int32? flZustKanzlei { get; set { field = value; SetValid(); } }
        public Int32? flFremdFibu { get; set { field = value; SetValid(); } }
        public Int32? flPsIdKundenstm { get; set { field = value; SetValid(); } }
        public Int32? flZustPartner { get; set { field = value; SetValid(); } }
        public String dcBeraterNr { get; set { field = value; SetValid(); } }
        public Int32? dlNrFremdsystem { get; set { field = value; SetValid(); } }
        public String dcStempeltext { get; set { field = value; SetValid(); } }
        public String dcHomepage { get; set { field = value; SetValid(); } }
        public Int16? diGeschlecht { get; set { field = value; SetValid(); } }
        /// <summary>
        /// dbKonzernbuchh and flKonzernmutter are set separately; the setter of one does not touch
        /// the other.
        /// </summary>
        public Int16 dbKonzernbuchh { get; set { field = value; SetValid(); } }
        public Int32? flKonzernmutter { get; set { field = value; SetValid(); } }
        public String dcTIN { get; set { field = value; SetValid(); } }
        public String AutoMandatOption { get; set { field = value; SetValid(); } }
        public Byte[] RowVersion { get; set { field = value; SetValid(); } }
        public Int32? flPsIdLieferStm { get; set { field = value; SetValid(); } }
        public String dcGuidSDN { get; set { field = value; SetValid(); } }
        public DateTime? ddtVerstorben { get; set { field = value; SetValid(); } }
    }

    /// <summary>
    /// Forty-seven SetValid values followed by the plain ZeitraumVon and ZeitraumBis.
    /// </summary>
    public class PersonWirtschaftsjahrPoco : PocoBase
    {
        public Int32 WJ_Id { get; set { field = value; SetValid(); } }
        /// <summary>
        /// Spelled PS_Id, unlike Ps_Id elsewhere; System.Text.Json matches names case-sensitively
        /// by default, so a JSON key Ps_Id leaves this property at 0.
        /// </summary>
        public Int32 PS_Id { get; set { field = value; SetValid(); } }
        public Int32 Zt_Id { get; set { field = value; SetValid(); } }
        public Int32? Kr_Id { get; set { field = value; SetValid(); } }
        public Int32? KKr_Id { get; set { field = value; SetValid(); } }
        /// <summary>
        /// KKk_Id_1 to KKk_Id_3 are three separate nullable ids, each set on its own.
        /// </summary>
        public Int32? KKk_Id_1 { get; set { field = value; SetValid(); } }
        public Int32? KKk_Id_2 { get; set { field = value; SetValid(); } }
        public Int32? KKk_Id_3 { get; set { field = value; SetValid(); } }
        public Int16 WJ_EUR { get; set { field = value; SetValid(); } }
        public Int16? WJ_BuchForm { get; set { field = value; SetValid(); } }
        public String WJ_Bezeichnung { get; set { field = value; SetValid(); } }
        public Int32? WJ_Sachkto_von { get; set { field = value; SetValid(); } }
        public Int32? WJ_Sachkto_bis { get; set { field = value; SetValid(); } }
        public Int32? WJ_Debitor_von { get; set { field = value; SetValid(); } }
        public Int32? WJ_Debitor_bis { get; set { field = value; SetValid(); } }
        public Int32? WJ_Kreditor_von { get; set { field = value; SetValid(); } }
        public Int32? WJ_Kreditor_bis { get; set { field = value; SetValid(); } }
        public Int16? Wj_KostErfassung { get; set { field = value; SetValid(); } }
        public Int16? Wj_VerarbKs1 { get; set { field = value; SetValid(); } }
        public Int16? Wj_VerarbKs2 { get; set { field = value; SetValid(); } }
        public Int16? Wj_VerarbKs3 { get; set { field = value; SetValid(); } }
        public Int16? Wj_VerarbKa { get; set { field = value; SetValid(); } }
        public Int16? Wj_OPBuchhaltung { get; set { field = value; SetValid(); } }
        public Int16? Wj_Personenkonten { get; set { field = value; SetValid(); } }
        public Int16 Wj_Istversteuerung { get; set { field = value; SetValid(); } }
        public DateTime? WJ_Datum { get; set { field = value; SetValid(); } }
        public Int32? WJ_Mitarbeiter { get; set { field = value; SetValid(); } }
        public Int16? WJ_Basis { get; set { field = value; SetValid(); } }
        public Int32? WJ_KostAufw { get; set { field = value; SetValid(); } }
        public Int32? WJ_KostErtrag { get; set { field = value; SetValid(); } }
        public Int32? WJ_KostPerson { get; set { field = value; SetValid(); } }
        public Int16 diBuchungskreise { get; set { field = value; SetValid(); } }
        public Int16 diKKK1Zuord { get; set { field = value; SetValid(); } }
        public Int16 diKKK2Zuord { get; set { field = value; SetValid(); } }
        public Int16 diKKK3Zuord { get; set { field = value; SetValid(); } }
        public Int32? flFremdKrId { get; set { field = value; SetValid(); } }
        public Int16 dbMitDevisen { get; set { field = value; SetValid(); } }
        /// <summary>
        /// Decimal? values, exact in base ten, or null.
        /// </summary>
        public Decimal? dzKursDiffErtrag { get; set { field = value; SetValid(); } }
        public Decimal? dzKursDiffAufwand { get; set { field = value; SetValid(); } }
        public Int16 diLenFibuendnr { get; set { field = value; SetValid(); } }
        public Int16 dbEingabeFibuendnr { get; set { field = value; SetValid(); } }
        public Int16 diGewinneinkunftsart { get; set { field = value; SetValid(); } }
        public Int16 dbKoreMitLeistungsmonat { get; set { field = value; SetValid(); } }
        public Int16 dbGutschrMitFaell { get; set { field = value; SetValid(); } }
        public Int32 dlWJTyp { get; set { field = value; SetValid(); } }
        public Int16 dbKkeErweitert { get; set { field = value; SetValid(); } }
        public Int16 dbFibuLeistungsmonat { get; set { field = value; SetValid(); } }
        /// <summary>
        /// Plain and non-nullable, so ZeitraumVon and ZeitraumBis read as DateTime.MinValue until
        /// set, and setting them neither calls SetValid nor changes Zt_Id.
        /// </summary>
        public DateTime ZeitraumVon { get; set; }
        public DateTime ZeitraumBis { get; set; }
    }

    /// <summary>
    /// Pl_Familienstand_Seit is a string while ddFamStandSeit is a DateTime?; the two are separate,
    /// and neither setter updates the other.
    /// </summary>
    public class PersonaliePoco : PocoBase
    {
        public Int32 Pl_Id { get; set { field = value; SetValid(); } }
        public Int32? Ps_Id { get; set { field = value; SetValid(); } }
        public String Pl_Name { get; set { field = value; SetValid(); } }
        public String Pl_Vorname { get; set { field = value; SetValid(); } }
        public String Pl_Titel { get; set { field = value; SetValid(); } }
        public Int16? Pl_Art { get; set { field = value; SetValid(); } }
        public String Pl_Berufsbezeichnung { get; set { field = value; SetValid(); } }
        public Int32? Pl_FamilienstandId { get; set { field = value; SetValid(); } }
        public String Pl_Familienstand_Seit { get; set { field = value; SetValid(); } }
        public Int32? Rel_Id { get; set { field = value; SetValid(); } }
        public DateTime? ddGueltigAb { get; set { field = value; SetValid(); } }
        public Int16? Pl_UStSollversteuerung { get; set { field = value; SetValid(); } }
        public Int32? Pl_DebitorenNr { get; set { field = value; SetValid(); } }
        public String Pl_Bezeichnung { get; set { field = value; SetValid(); } }
        public Int16? dbDauerfrVerl { get; set { field = value; SetValid(); } }
        public Int16? diFristUStVor { get; set { field = value; SetValid(); } }
        public Int16? diFristLStAnm { get; set { field = value; SetValid(); } }
        public Int16? diPostvollmacht { get; set { field = value; SetValid(); } }
        public String Pl_Unternehmensart { get; set { field = value; SetValid(); } }
        public Int32? flBundesland { get; set { field = value; SetValid(); } }
        public Int32? dlLZBFirmennr { get; set { field = value; SetValid(); } }
        public String dcOrtGeschaeftsltg { get; set { field = value; SetValid(); } }
        public String dcGesetzlVertret1 { get; set { field = value; SetValid(); } }
        public String dcGesetzlVertret2 { get; set { field = value; SetValid(); } }
        public String dcOrtDesSitzes { get; set { field = value; SetValid(); } }
        public String dcETIN { get; set { field = value; SetValid(); } }
        public String dcGesellschaftszweck { get; set { field = value; SetValid(); } }
        public Int16? diUStVABeginn { get; set { field = value; SetValid(); } }
        public DateTime? ddFamStandSeit { get; set { field = value; SetValid(); } }
        public String CreditorIdentifier { get; set { field = value; SetValid(); } }
        public Byte[] RowVersion { get; set { field = value; SetValid(); } }
        public Int32? dlMonatSollIstverst { get; set { field = value; SetValid(); } }
        public Int32? flRelSchluessel { get; set { field = value; SetValid(); } }
        /// <summary>
        /// Decimal?, exact in base ten, or null.
        /// </summary>
        public Decimal? KiStSatz { get; set { field = value; SetValid(); } }
    }

    /// <summary>
    /// Rel_Schluessel is non-nullable, so it reads as 0 until set; PersonaliePoco carries Rel_Id
    /// and flRelSchluessel as nullable values of its own.
    /// </summary>
    public class ReligionPoco : PocoBase
    {
        public Int32 Rel_Id { get; set { field = value; SetValid(); } }
        public String Rel_Bezeichnung { get; set { field = value; SetValid(); } }
        public Int32 Rel_Schluessel { get; set { field = value; SetValid(); } }
        public String Rel_Kuerzel { get; set { field = value; SetValid(); } }
        public Int16 dbOriginal { get; set { field = value; SetValid(); } }
        public String dcKey { get; set { field = value; SetValid(); } }
        public Byte[] RowVersion { get; set { field = value; SetValid(); } }
    }

    /// <summary>
    /// Mixes Int32?, Int64? and Double? values side by side; every property except BKZ_Id and
    /// BKZ_Bk_Id can be null.
    /// </summary>
    public class STMBKtoZusatzPoco : PocoBase
    {
        public Int32 BKZ_Id { get; set { field = value; SetValid(); } }
        public Int32 BKZ_Bk_Id { get; set { field = value; SetValid(); } }
        public Int32? BKZ_ScheckNr { get; set { field = value; SetValid(); } }
        public Int32? BKZ_UeberwNr { get; set { field = value; SetValid(); } }
        public Int32? BKZ_LastschNr { get; set { field = value; SetValid(); } }
        /// <summary>
        /// Double? values such as BKZ_FibuKonto and BKZ_Kreditlimit hold binary floating point, so
        /// whole numbers up to 2^53 are exact but fractions like 0.1 are not.
        /// </summary>
        public Double? BKZ_FibuKonto { get; set { field = value; SetValid(); } }
        public Double? BKZ_Kreditlimit { get; set { field = value; SetValid(); } }
        public Int32? BKZ_Waehrung { get; set { field = value; SetValid(); } }
        public Int32? BKZ_AvisNr { get; set { field = value; SetValid(); } }
        public Double? BKZ_LtzScheckNr { get; set { field = value; SetValid(); } }
        public Double? BKZ_VrchKtoShck { get; set { field = value; SetValid(); } }
        public Double? BKZ_VrchKtoUebw { get; set { field = value; SetValid(); } }
        public Double? BKZ_VrchKtoLsts { get; set { field = value; SetValid(); } }
        public Double? BKZ_VrchKtoDTA { get; set { field = value; SetValid(); } }
        public Double? BKZ_Dispozinssatz { get; set { field = value; SetValid(); } }
        public Double? BKZ_VrchKtoDFUE { get; set { field = value; SetValid(); } }
        public Int32? BKZ_Textschluessel { get; set { field = value; SetValid(); } }
        public Double? dfBKZ_VrchKtoDTAZV { get; set { field = value; SetValid(); } }
        public Int32? flDevisenWaehr { get; set { field = value; SetValid(); } }
        /// <summary>
        /// Int64? holds numbers beyond the Int32 range; System.Text.Json reads and writes them as
        /// exact JSON integers.
        /// </summary>
        public Int64? VrchKtoDTALsts { get; set { field = value; SetValid(); } }
        public Int64? VrchKtoSEPALsts { get; set { field = value; SetValid(); } }
        public Int64? VrchKtoSEPAUebw { get; set { field = value; SetValid(); } }
        /// <summary>
        /// A full DateTime?, so it carries a date along with the time of day.
        /// </summary>
        public DateTime? CutOffZeit { get; set { field = value; SetValid(); } }
        public Int32? VorlfristBasisEinmalig { get; set { field = value; SetValid(); } }
        public Int32? VorlfristBasisWiederkehrend { get; set { field = value; SetValid(); } }
        public Int32? VorlfristFirmenEinmalig { get; set { field = value; SetValid(); } }
        public Int32? VorlfristFirmenWiederkehrend { get; set { field = value; SetValid(); } }
        public Byte[] RowVersion { get; set { field = value; SetValid(); } }
        public Int16? dbTeilnahmeBelegloserDA { get; set { field = value; SetValid(); } }
        public Int32? dlUebermZahlungstr { get; set { field = value; SetValid(); } }
        public Int32? dlAbrufKtoAuszug { get; set { field = value; SetValid(); } }
        public String dcFaxBegleitzettel { get; set { field = value; SetValid(); } }
        public String dcAspManName { get; set { field = value; SetValid(); } }
        public String dcAspManTel { get; set { field = value; SetValid(); } }
        public String dcAspManEMail { get; set { field = value; SetValid(); } }
        public String dcAspKanzName { get; set { field = value; SetValid(); } }
        public String dcAspKanzTel { get; set { field = value; SetValid(); } }
        public String dcAspKanzEMail { get; set { field = value; SetValid(); } }
        public Int16? dbTeilnahmeAOC { get; set { field = value; SetValid(); } }
        public Int32? dlAOCVersandZahlungstr { get; set { field = value; SetValid(); } }
        public Int32? dlAOCAbrufKtoAuszug { get; set { field = value; SetValid(); } }
        public String dcImportInfo { get; set { field = value; SetValid(); } }
        public String dcKundenNrbeiBank { get; set { field = value; SetValid(); } }
    }

    /// <summary>
    /// Three values, all calling SetValid; Zt_Von and Zt_Bis are nullable, so either can be null
    /// independently of the other.
    /// </summary>
    public class ZeitraumPoco : PocoBase
    {
        public Int32 Zt_Id { get; set { field = value; SetValid(); } }
        public DateTime? Zt_Von { get; set { field = value; SetValid(); } }
        public DateTime? Zt_Bis { get; set { field = value; SetValid(); } }
    }
}
