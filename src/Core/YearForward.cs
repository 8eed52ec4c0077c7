/*
 * Types for carrying a company's data forward from one year to the next. IYearForwardService takes
 * a single YearForwardParam naming the company, the source and target years and the parts to
 * carry, and returns nothing. The enums classify companies and describe how file-structure nodes
 * follow a change. YearForwardType is a flags enum, so CompanyData and Structure can be combined.
 * The remaining pocos hold tax-office, municipality and Zerlegung rows, a notification linking an
 * old document to new structure and time ids, and DocumentPoco, a tree node.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Daltetec.Framework.Shared.Core.BusinessEntities;

namespace Daltetec.Pelriro.Shared.Core.Allgemein
{
    /// <summary>
    /// None is 0, so it is the value of YearForwardParam.CompanyType when that property is never
    /// set.
    /// </summary>
    public enum PelriroCompanyType { None, Firma, Kanzlei, Sonstig }

    /// <summary>How a file-structure node follows a change (release): not at all, at the change, in the year after it.</summary>
    public enum AktenstrukturWechselType { Neutral = 0, AnDerVeT = 1, ImWirkJ1 = 2 }

    /// <summary>
    /// The values are powers of two, so CompanyData | Structure is 3. Test for parts with &amp; or
    /// HasFlag rather than ==, because None (0) selects nothing.
    /// </summary>
    [Flags]
    public enum YearForwardType { None = 0, CompanyData = 1, Structure = 2 }

    public static class FunctionPermissionResourceIds
    {
        /// <summary>
        /// The value equals the name, and changing it changes every id compared against it.
        /// </summary>
        public const string Jahresvortrag = "Jahresvortrag";
    }

    [ServiceContract]
    public interface IYearForwardService
    {
        /// <summary>
        /// Returns void but is not marked IsOneWay, so the caller still waits for completion and
        /// receives any fault.
        /// </summary>
        [OperationContract]
        void YearForward(YearForwardParam parameter);
    }

    /// <summary>
    /// A plain class rather than a PocoBase, so its setters do not call SetValid. With no
    /// DataContract attribute, WCF serializes its public read-write properties.
    /// </summary>
    public class YearForwardParam
    {
        public Guid CompanyId { get; set; }
        public Guid CompanyPsId { get; set; }
        public PelriroCompanyType CompanyType { get; set; }
        public int SourceYear { get; set; }
        /// <summary>
        /// Nothing here requires TargetYear to follow or differ from SourceYear.
        /// </summary>
        public int TargetYear { get; set; }
        public YearForwardType ForwardType { get; set; }
        public bool VortragSchriftverkehrDokumente { get; set; }
        public bool VortragExterneDokumente { get; set; }
    }

    public class YearForwardNotificationPoco : PocoBase
    {
        /// <summary>
        /// Unlike YearForwardParam, this poco holds the company and ids as Int32 keys, not Guids.
        /// </summary>
        public Int32 CompanyPsId { get; set { field = value; SetValid(); } }
        public Int32 DocumentIdOld { get; set { field = value; SetValid(); } }
        public Int32 DocumentTemplateId { get; set { field = value; SetValid(); } }
        public Int32 DocumentTemplateKey { get; set { field = value; SetValid(); } }
        public Int32 ApplicationId { get; set { field = value; SetValid(); } }
        public String PropertyString { get; set { field = value; SetValid(); } }
        public Int32 StructureIdNew { get; set { field = value; SetValid(); } }
        public Int32 TimeIdNew { get; set { field = value; SetValid(); } }
        public Int32 YearFrom { get; set { field = value; SetValid(); } }
        public Int32 YearTo { get; set { field = value; SetValid(); } }
    }

    /// <summary>A node of a company's document structure: a file-structure row and the rows below it.</summary>
    public class DocumentPoco : PocoBase
    {
        public Guid IdFolderStructure { get; set { field = value; SetValid(); } }
        /// <summary>
        /// Initialised to an empty list, so a leaf has an empty Children list rather than null
        /// unless it is set to null explicitly.
        /// </summary>
        public List<DocumentPoco> Children { get; set; } = new List<DocumentPoco>();
    }

    public class PersonFinanzamtPoco : PocoBase
    {
        public Int32 Ps_Id { get; set { field = value; SetValid(); } }
        public Int32 Zt_Id { get; set { field = value; SetValid(); } }
        public Int32 flFinanzamt { get; set { field = value; SetValid(); } }
        public String dcSteuernummer { get; set { field = value; SetValid(); } }
    }

    public class PersonGemeindePoco : PocoBase
    {
        public Int32 PG_Id { get; set { field = value; SetValid(); } }
        public Int32 Ps_Id { get; set { field = value; SetValid(); } }
        public Int32 Zt_Id { get; set { field = value; SetValid(); } }
        public Int32 flGemeinde { get; set { field = value; SetValid(); } }
    }

    public class ZerlegungPoco : PocoBase
    {
        public Int32 ZL_Id { get; set { field = value; SetValid(); } }
        public Int32 PG_Id { get; set { field = value; SetValid(); } }
        /// <summary>
        /// All Zerlegung values are nullable doubles, so a missing value stays null rather than
        /// 0.0.
        /// </summary>
        public Double? ZL_Kriterium { get; set { field = value; SetValid(); } }
        public Double? ZL_VZ_1 { get; set { field = value; SetValid(); } }
        public Double? ZL_VZ_2 { get; set { field = value; SetValid(); } }
        public Double? ZL_VZ_3 { get; set { field = value; SetValid(); } }
        public Double? ZL_VZ_4 { get; set { field = value; SetValid(); } }
    }
}
