/*
 * Data transfer objects for general master data and one open-items type, each deriving from
 * PocoBase. Scalar properties use the C# field keyword: the setter stores the value and then calls
 * SetValid, so every assignment goes through that call, even of null or an unchanged value.
 * Properties holding other pocos or lists are plain auto-properties and never call it. Property
 * names match reader column names the way the data layer maps them, as CreateNewtBankBasisPoco
 * does for dcBezeichnung.
 */
using System;
using System.Collections.Generic;
using Daltetec.Framework.Shared.Core.BusinessEntities;

namespace Daltetec.Pelriro.Shared.Core.Allgemein
{
    public class BuchungskreisPoco : PocoBase
    {
        /// <summary>
        /// The value is stored before SetValid runs, so SetValid already sees the new value.
        /// </summary>
        public Int32 idBukreis { get; set { field = value; SetValid(); } }
        public Int32? dlLfdNr { get; set { field = value; SetValid(); } }
        public String dcBezeichnung { get; set { field = value; SetValid(); } }
        public String dcKurzBezeichnung { get; set { field = value; SetValid(); } }
        public DateTime? ddGueltigVon { get; set { field = value; SetValid(); } }
        public DateTime? ddGueltigBis { get; set { field = value; SetValid(); } }
        public Int32? dlTyp { get; set { field = value; SetValid(); } }
        public Int32? dlUeberleitung { get; set { field = value; SetValid(); } }
        /// <summary>
        /// This flag is an Int16 rather than a bool, like the other db-prefixed flags here, so any
        /// value other than 0 and 1 passes through unchanged.
        /// </summary>
        public Int16 dbVorbelegen { get; set { field = value; SetValid(); } }
        /// <summary>
        /// Has no initializer and no SetValid call, so it stays null until assigned, and assigning
        /// it marks nothing valid.
        /// </summary>
        public List<BuchungskreisMandantPoco> BuchungskreisMandanten { get; set; }
    }

    public class BuchungskreisMandantPoco : PocoBase
    {
        public Int32 idBuKreisBez { get; set { field = value; SetValid(); } }
        public Int32 flBuKreisId { get; set { field = value; SetValid(); } }
        public Int32 flPersonId { get; set { field = value; SetValid(); } }
        public String dcBezeichnung { get; set { field = value; SetValid(); } }
        public String dcKurzBezeichnung { get; set { field = value; SetValid(); } }
        public Int16 dbNichtBeruecksichtigen { get; set { field = value; SetValid(); } }
        /// <summary>
        /// Unlike the other Int16 flags this one is nullable, so null stays distinct from 0.
        /// </summary>
        public Int16? TypNichtVerwenden { get; set { field = value; SetValid(); } }
        public Int16 dbVorbelegen { get; set { field = value; SetValid(); } }
    }

    public class BundeslandPoco : PocoBase
    {
        public Int32 Bul_Id { get; set { field = value; SetValid(); } }
        public String Bul_Name { get; set { field = value; SetValid(); } }
        public String dcKey { get; set { field = value; SetValid(); } }
        /// <summary>
        /// RowVersion is a byte array. The Adresse writer in this document binds such a value as 8
        /// binary bytes and compares it with &lt;= before it updates a row.
        /// </summary>
        public Byte[] RowVersion { get; set { field = value; SetValid(); } }
    }

    public class AnredeschluesselPoco : PocoBase
    {
        public Int32 idAnredeSchluessel { get; set { field = value; SetValid(); } }
        public Int16 dbOriginal { get; set { field = value; SetValid(); } }
        public String dcAdressanrede { get; set { field = value; SetValid(); } }
        public String dcBriefanrede { get; set { field = value; SetValid(); } }
        public Byte[] RowVersion { get; set { field = value; SetValid(); } }
    }

    public class KategoriePoco : PocoBase
    {
        /// <summary>
        /// ResID and Farbe are nullable, so an unset value stays null rather than 0.
        /// </summary>
        public Int32 ID { get; set { field = value; SetValid(); } }
        public Int32? ResID { get; set { field = value; SetValid(); } }
        public Int32? Farbe { get; set { field = value; SetValid(); } }
        public String Bezeichnung { get; set { field = value; SetValid(); } }
    }

    public class NotizBuchungssatzPoco : PocoBase
    {
        public Int32 idNotizBuchungssatz { get; set { field = value; SetValid(); } }
        public Int32 Bus_Id { get; set { field = value; SetValid(); } }
        public Int32 idNotizArt { get; set { field = value; SetValid(); } }
        public String Notiz { get; set { field = value; SetValid(); } }
        /// <summary>
        /// Not nullable, so a Datum that is never set keeps DateTime.MinValue.
        /// </summary>
        public DateTime Datum { get; set { field = value; SetValid(); } }
        public Int32 Mitarbeiter { get; set { field = value; SetValid(); } }
        public Byte[] RowVersion { get; set { field = value; SetValid(); } }
    }

    public class PersonKommunikationPoco : PocoBase
    {
        public Int32 Km_Id { get; set { field = value; SetValid(); } }
        public Int32 Ps_Id { get; set { field = value; SetValid(); } }
        public Int32 Zt_Id { get; set { field = value; SetValid(); } }
        public Int16? Ps_Kom_KanzleiIntern { get; set { field = value; SetValid(); } }
        public Int32? dlSteuerbereich { get; set { field = value; SetValid(); } }
        public Byte[] RowVersion { get; set { field = value; SetValid(); } }
        /// <summary>
        /// A navigation property without SetValid, unlike the scalar Km_Id beside it.
        /// </summary>
        public KommunikationPoco Kommunikation { get; set; }
    }

    public class AnsprechpartnerPoco : PocoBase
    {
        /// <summary>
        /// Has no scalar column properties, and every member is a plain auto-property, so no
        /// assignment here calls SetValid.
        /// </summary>
        public PersonPoco Person { get; set; }
        public PersonaliePoco Personalie { get; set; }
        public AnredePoco Anrede { get; set; }
        public List<PersonKommunikationPoco> PersonKommunikations { get; set; }
        public bool IsStandartAnsprechspartner { get; set; }
        /// <summary>
        /// Stays Guid.Empty until set.
        /// </summary>
        public Guid UniqueKey { get; set; }
    }

    /// <summary>
    /// Four Int32 parts, returned by GetDatabaseVersion in the general service contract.
    /// </summary>
    public class VersionPoco : PocoBase
    {
        public Int32 Major { get; set { field = value; SetValid(); } }
        public Int32 Minor { get; set { field = value; SetValid(); } }
        public Int32 Build { get; set { field = value; SetValid(); } }
        public Int32 Revision { get; set { field = value; SetValid(); } }
    }
}

namespace Daltetec.Pelriro.Shared.Core.OffenePosten
{
    /// <summary>
    /// Lives in the OffenePosten namespace despite sharing this file, so code that uses it must
    /// import that namespace rather than Allgemein.
    /// </summary>
    public class KuLiefZeitPoco : PocoBase
    {
        public Int32 Pl_Id { get; set { field = value; SetValid(); } }
        public Int32 Zt_Id { get; set { field = value; SetValid(); } }
    }
}
