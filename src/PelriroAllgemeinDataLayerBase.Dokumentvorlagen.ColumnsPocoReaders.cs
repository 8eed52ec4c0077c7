/*
 * Turns the current row of a DbDataReader into a DokumentvorlagenPoco, reading every value by
 * column name. There are two ways in. CreateNewDokumentvorlagenPoco reads every column it lists.
 * CreateNewDokumentvorlagenPocoByTemplate reads only the columns that a template poco reports as
 * valid, so a query that selects fewer columns can still be mapped. When it gets no template, or a
 * template without ValidProperties, it hands the work to the full reader instead. Neither method
 * moves the reader, so the caller must already have advanced it to a row and keeps ownership of
 * it.
 */
using DataLayerService = Daltetec.Framework.Server.Core.Infrastructure.DataAccess.DataLayerBase;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using Daltetec.Pelriro.Server.Core.DataLayerInterfaces;
using Daltetec.Pelriro.Shared.Core.Allgemein;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.ServiceLocation;
using Daltetec.Pelriro.Server.Core.AccessControl;
using Daltetec.Pelriro.Server.Core.Logic;
using Daltetec.Pelriro.Server.Core.DataLayerServices;
using Daltetec.Pelriro.Server.Core.DataLayerInterfaces.CommandWrapper;
using Daltetec.Pelriro.Server.Core.DataLayerInterfaces.Infrastructure;
using Daltetec.Framework.Server.Core.Infrastructure.SchriftgutHelper;
using Daltetec.Framework.Server.Core.Infrastructure.Schriftgut;
using Daltetec.Framework.Shared.Core.BasicServices;
using Daltetec.Framework.Shared.Core.AccessControl;
using Daltetec.Framework.Shared.Core.CodedValueService;
using Daltetec.Pelriro.Shared.Core.InstanceLocator;
using Daltetec.Pelriro.Shared.Core.Infrastructure;
using Daltetec.Pelriro.Shared.Core.Logic;
using Daltetec.Pelriro.Shared.Core.OffenePosten;
using Daltetec.Pelriro.Shared.Core.Register;
using Daltetec.Framework.Shared.Core.BusinessEntities;
using Daltetec.Pelriro.Shared.Core.Schriftgut;
using Daltetec.Pelriro.Shared.Core.Adressen;

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    public abstract partial class PelriroAllgemeinDataLayerBase : DataLayerService
    {    
        /// <summary>
        /// Builds a poco from every column listed below, so the result set must contain all of them
        /// under exactly these names. The method is used for unrestricted reads and is also the
        /// fallback of the template-based reader further down. Both methods repeat the same column
        /// names as string literals, so adding, renaming or retyping a column means editing the
        /// initializer here and the matching if block in the template method. Otherwise the two
        /// paths fill different sets of properties.
        /// </summary>
        protected DokumentvorlagenPoco CreateNewDokumentvorlagenPoco(DbDataReader dbDataReader)
        {
            // All properties are set in one object initializer, one getter call per column, and
            // the reader is never advanced in between. Each getter is chosen to match its column.
            // GetInt16 and GetInt32 read the small and regular integer columns, and GetString
            // reads the text columns. The GetNullable variants are used only for the columns that
            // may hold no value (Aktenbereich, PrntCaps, flChangedBy, ddChanged, flZustKanzlei,
            // both flParentReg columns, dlNotifyOnAction and diDokTyp). timestamp is read through
            // GetBinary.
            return new DokumentvorlagenPoco
            {
                DokV_Id = dbDataReader.GetInt32("DokV_Id"),
                Reg_Id = dbDataReader.GetInt32("Reg_Id"),
                App_Id = dbDataReader.GetInt32("App_Id"),
                DokV_Original = dbDataReader.GetInt16("DokV_Original"),
                DokV_Titel = dbDataReader.GetString("DokV_Titel"),
                DokV_Key = dbDataReader.GetInt32("DokV_Key"),
                DokV_ResID = dbDataReader.GetInt32("DokV_ResID"),
                DokV_Einmalig = dbDataReader.GetInt16("DokV_Einmalig"),
                DokV_InArbeit = dbDataReader.GetInt16("DokV_InArbeit"),
                DokV_Aktenbereich = dbDataReader.GetNullableInt16("DokV_Aktenbereich"),
                DokV_Druckbar = dbDataReader.GetInt16("DokV_Druckbar"),
                DokV_PropShowOnStart = dbDataReader.GetInt16("DokV_PropShowOnStart"),
                DokV_DocProperties = dbDataReader.GetInt16("DokV_DocProperties"),
                DokV_DocPropTabCaptions = dbDataReader.GetString("DokV_DocPropTabCaptions"),
                DokV_DocPrntOpt = dbDataReader.GetInt16("DokV_DocPrntOpt"),
                DokV_DocPrntOptTabCs = dbDataReader.GetString("DokV_DocPrntOptTabCs"),
                DokV_Properties = dbDataReader.GetInt16("DokV_Properties"),
                DokV_PropTabCaptions = dbDataReader.GetString("DokV_PropTabCaptions"),
                DokV_PropString = dbDataReader.GetString("DokV_PropString"),
                DokV_PrntOpt = dbDataReader.GetInt16("DokV_PrntOpt"),
                DokV_PrntOptTabCs = dbDataReader.GetString("DokV_PrntOptTabCs"),
                DokV_PrntOptText = dbDataReader.GetString("DokV_PrntOptText"),
                DokV_PrntOptGenText = dbDataReader.GetString("DokV_PrntOptGenText"),
                DokV_Bilanzbericht = dbDataReader.GetInt16("DokV_Bilanzbericht"),
                DokV_PrntCaps = dbDataReader.GetNullableInt32("DokV_PrntCaps"),
                DokV_PrntDlgInfo = dbDataReader.GetString("DokV_PrntDlgInfo"),
                dlDvAktenversion = dbDataReader.GetInt32("dlDvAktenversion"),
                diAEDokumentstufe = dbDataReader.GetInt16("diAEDokumentstufe"),
                dlDvAuslagern = dbDataReader.GetInt32("dlDvAuslagern"),
                diCreateNodeOnImport = dbDataReader.GetInt16("diCreateNodeOnImport"),
                dlDokVListeFunctions = dbDataReader.GetInt32("dlDokVListeFunctions"),
                flChangedBy = dbDataReader.GetNullableInt32("flChangedBy"),
                ddChanged = dbDataReader.GetNullableDateTime("ddChanged"),
                diInheritPropsJahresakte = dbDataReader.GetInt16("diInheritPropsJahresakte"),
                flZustKanzlei = dbDataReader.GetNullableInt32("flZustKanzlei"),
                dbNoCboZustKanzlei = dbDataReader.GetInt16("dbNoCboZustKanzlei"),
                flParentRegDauerakte = dbDataReader.GetNullableInt32("flParentRegDauerakte"),
                flParentRegJahresakte = dbDataReader.GetNullableInt32("flParentRegJahresakte"),
                dlNotifyOnAction = dbDataReader.GetNullableInt32("dlNotifyOnAction"),
                dbDeleted = dbDataReader.GetInt16("dbDeleted"),
                diDokTyp = dbDataReader.GetNullableInt16("diDokTyp"),
                dbPosteingang = dbDataReader.GetInt16("dbPosteingang"),
                dbPostausgang = dbDataReader.GetInt16("dbPostausgang"),
                dcMatchcode = dbDataReader.GetString("dcMatchcode"),
                dbIntern = dbDataReader.GetInt16("dbIntern"),
                dlFeatures = dbDataReader.GetInt32("dlFeatures"),
                dlAPIContainer = dbDataReader.GetInt32("dlAPIContainer"),
                dcDvDatenserver = dbDataReader.GetString("dcDvDatenserver"),
                dbDefault = dbDataReader.GetInt16("dbDefault"),
                dcGUID = dbDataReader.GetString("dcGUID"),
                ResxKeyTitle = dbDataReader.GetString("ResxKeyTitle"),
                ResxNameTitle = dbDataReader.GetString("ResxNameTitle"),
                ResxKeyImage = dbDataReader.GetString("ResxKeyImage"),
                ResxNameImage = dbDataReader.GetString("ResxNameImage"),
                timestamp = dbDataReader.GetBinary("timestamp"),
            };

        }
        
        /// <summary>
        /// Selective mapping. The template says which properties the caller wants, and only those
        /// columns are read from the reader. For example, with a template whose valid properties
        /// are just DokV_Id and DokV_Titel, the reader needs to supply only those two columns. The
        /// result then has DokV_Id and DokV_Titel from the row, and every other property keeps
        /// whatever a freshly constructed poco holds.
        /// </summary>
        protected DokumentvorlagenPoco CreateNewDokumentvorlagenPocoByTemplate(DbDataReader dbDataReader, DokumentvorlagenPoco template)
        {
            // Both conditions must hold before GetIsValidFast is consulted. A null template, or
            // one whose ValidProperties is null, gives no column selection, so control goes to the
            // else branch, which reads every column.
            if (template != null && template.ValidProperties != null)
            {
                // A fresh poco is built rather than filling the template, so the template is only
                // read here and never changed by this method.
                DokumentvorlagenPoco poco = new DokumentvorlagenPoco();
                // Each check passes the column name as a literal, and that literal must equal the
                // name the template uses for the property. A mismatch makes the block silently
                // skip the column rather than fail.
                if (template.GetIsValidFast("DokV_Id"))
                {
                    poco.DokV_Id = dbDataReader.GetInt32("DokV_Id");
                }
                if (template.GetIsValidFast("Reg_Id"))
                {
                    poco.Reg_Id = dbDataReader.GetInt32("Reg_Id");
                }
                if (template.GetIsValidFast("App_Id"))
                {
                    // The identifying columns DokV_Id, Reg_Id and App_Id are not treated
                    // differently from the others. If the template leaves them out, they stay
                    // unset on the result.
                    poco.App_Id = dbDataReader.GetInt32("App_Id");
                }
                if (template.GetIsValidFast("DokV_Original"))
                {
                    poco.DokV_Original = dbDataReader.GetInt16("DokV_Original");
                }
                if (template.GetIsValidFast("DokV_Titel"))
                {
                    // Reads the column only when it is selected. The same pattern repeats for
                    // every column below, so the set of getter calls, and with it the columns the
                    // reader must contain, follows the template exactly.
                    poco.DokV_Titel = dbDataReader.GetString("DokV_Titel");
                }
                if (template.GetIsValidFast("DokV_Key"))
                {
                    poco.DokV_Key = dbDataReader.GetInt32("DokV_Key");
                }
                if (template.GetIsValidFast("DokV_ResID"))
                {
                    poco.DokV_ResID = dbDataReader.GetInt32("DokV_ResID");
                }
                if (template.GetIsValidFast("DokV_Einmalig"))
                {
                    poco.DokV_Einmalig = dbDataReader.GetInt16("DokV_Einmalig");
                }
                if (template.GetIsValidFast("DokV_InArbeit"))
                {
                    poco.DokV_InArbeit = dbDataReader.GetInt16("DokV_InArbeit");
                }
                if (template.GetIsValidFast("DokV_Aktenbereich"))
                {
                    // DokV_Aktenbereich goes through the nullable getter here just as in the full
                    // mapping, so both paths treat this column the same way.
                    poco.DokV_Aktenbereich = dbDataReader.GetNullableInt16("DokV_Aktenbereich");
                }
                if (template.GetIsValidFast("DokV_Druckbar"))
                {
                    poco.DokV_Druckbar = dbDataReader.GetInt16("DokV_Druckbar");
                }
                if (template.GetIsValidFast("DokV_PropShowOnStart"))
                {
                    poco.DokV_PropShowOnStart = dbDataReader.GetInt16("DokV_PropShowOnStart");
                }
                if (template.GetIsValidFast("DokV_DocProperties"))
                {
                    poco.DokV_DocProperties = dbDataReader.GetInt16("DokV_DocProperties");
                }
                if (template.GetIsValidFast("DokV_DocPropTabCaptions"))
                {
                    poco.DokV_DocPropTabCaptions = dbDataReader.GetString("DokV_DocPropTabCaptions");
                }
                if (template.GetIsValidFast("DokV_DocPrntOpt"))
                {
                    poco.DokV_DocPrntOpt = dbDataReader.GetInt16("DokV_DocPrntOpt");
                }
                if (template.GetIsValidFast("DokV_DocPrntOptTabCs"))
                {
                    poco.DokV_DocPrntOptTabCs = dbDataReader.GetString("DokV_DocPrntOptTabCs");
                }
                if (template.GetIsValidFast("DokV_Properties"))
                {
                    poco.DokV_Properties = dbDataReader.GetInt16("DokV_Properties");
                }
                if (template.GetIsValidFast("DokV_PropTabCaptions"))
                {
                    poco.DokV_PropTabCaptions = dbDataReader.GetString("DokV_PropTabCaptions");
                }
                if (template.GetIsValidFast("DokV_PropString"))
                {
                    poco.DokV_PropString = dbDataReader.GetString("DokV_PropString");
                }
                if (template.GetIsValidFast("DokV_PrntOpt"))
                {
                    poco.DokV_PrntOpt = dbDataReader.GetInt16("DokV_PrntOpt");
                }
                if (template.GetIsValidFast("DokV_PrntOptTabCs"))
                {
                    poco.DokV_PrntOptTabCs = dbDataReader.GetString("DokV_PrntOptTabCs");
                }
                if (template.GetIsValidFast("DokV_PrntOptText"))
                {
                    poco.DokV_PrntOptText = dbDataReader.GetString("DokV_PrntOptText");
                }
                if (template.GetIsValidFast("DokV_PrntOptGenText"))
                {
                    poco.DokV_PrntOptGenText = dbDataReader.GetString("DokV_PrntOptGenText");
                }
                if (template.GetIsValidFast("DokV_Bilanzbericht"))
                {
                    poco.DokV_Bilanzbericht = dbDataReader.GetInt16("DokV_Bilanzbericht");
                }
                if (template.GetIsValidFast("DokV_PrntCaps"))
                {
                    // DokV_PrntCaps is one of the few integer columns read with the nullable
                    // getter. The getter kind is taken over unchanged from the full mapping, and
                    // the two must stay in step.
                    poco.DokV_PrntCaps = dbDataReader.GetNullableInt32("DokV_PrntCaps");
                }
                if (template.GetIsValidFast("DokV_PrntDlgInfo"))
                {
                    poco.DokV_PrntDlgInfo = dbDataReader.GetString("DokV_PrntDlgInfo");
                }
                if (template.GetIsValidFast("dlDvAktenversion"))
                {
                    poco.dlDvAktenversion = dbDataReader.GetInt32("dlDvAktenversion");
                }
                if (template.GetIsValidFast("diAEDokumentstufe"))
                {
                    poco.diAEDokumentstufe = dbDataReader.GetInt16("diAEDokumentstufe");
                }
                if (template.GetIsValidFast("dlDvAuslagern"))
                {
                    poco.dlDvAuslagern = dbDataReader.GetInt32("dlDvAuslagern");
                }
                if (template.GetIsValidFast("diCreateNodeOnImport"))
                {
                    poco.diCreateNodeOnImport = dbDataReader.GetInt16("diCreateNodeOnImport");
                }
                if (template.GetIsValidFast("dlDokVListeFunctions"))
                {
                    poco.dlDokVListeFunctions = dbDataReader.GetInt32("dlDokVListeFunctions");
                }
                // flChangedBy and ddChanged, read in this block and the next, both use nullable
                // getters. This matches the full mapping for these two columns.
                if (template.GetIsValidFast("flChangedBy"))
                {
                    poco.flChangedBy = dbDataReader.GetNullableInt32("flChangedBy");
                }
                if (template.GetIsValidFast("ddChanged"))
                {
                    poco.ddChanged = dbDataReader.GetNullableDateTime("ddChanged");
                }
                if (template.GetIsValidFast("diInheritPropsJahresakte"))
                {
                    poco.diInheritPropsJahresakte = dbDataReader.GetInt16("diInheritPropsJahresakte");
                }
                if (template.GetIsValidFast("flZustKanzlei"))
                {
                    poco.flZustKanzlei = dbDataReader.GetNullableInt32("flZustKanzlei");
                }
                if (template.GetIsValidFast("dbNoCboZustKanzlei"))
                {
                    poco.dbNoCboZustKanzlei = dbDataReader.GetInt16("dbNoCboZustKanzlei");
                }
                if (template.GetIsValidFast("flParentRegDauerakte"))
                {
                    poco.flParentRegDauerakte = dbDataReader.GetNullableInt32("flParentRegDauerakte");
                }
                if (template.GetIsValidFast("flParentRegJahresakte"))
                {
                    poco.flParentRegJahresakte = dbDataReader.GetNullableInt32("flParentRegJahresakte");
                }
                if (template.GetIsValidFast("dlNotifyOnAction"))
                {
                    poco.dlNotifyOnAction = dbDataReader.GetNullableInt32("dlNotifyOnAction");
                }
                // dbDeleted is copied like any other column. This method does not filter rows on
                // its value; the row is mapped whatever it holds.
                if (template.GetIsValidFast("dbDeleted"))
                {
                    poco.dbDeleted = dbDataReader.GetInt16("dbDeleted");
                }
                // diDokTyp uses the nullable Int16 getter, the same as DokV_Aktenbereich and
                // unlike the other Int16 columns.
                if (template.GetIsValidFast("diDokTyp"))
                {
                    poco.diDokTyp = dbDataReader.GetNullableInt16("diDokTyp");
                }
                if (template.GetIsValidFast("dbPosteingang"))
                {
                    poco.dbPosteingang = dbDataReader.GetInt16("dbPosteingang");
                }
                if (template.GetIsValidFast("dbPostausgang"))
                {
                    poco.dbPostausgang = dbDataReader.GetInt16("dbPostausgang");
                }
                if (template.GetIsValidFast("dcMatchcode"))
                {
                    poco.dcMatchcode = dbDataReader.GetString("dcMatchcode");
                }
                if (template.GetIsValidFast("dbIntern"))
                {
                    poco.dbIntern = dbDataReader.GetInt16("dbIntern");
                }
                if (template.GetIsValidFast("dlFeatures"))
                {
                    poco.dlFeatures = dbDataReader.GetInt32("dlFeatures");
                }
                if (template.GetIsValidFast("dlAPIContainer"))
                {
                    poco.dlAPIContainer = dbDataReader.GetInt32("dlAPIContainer");
                }
                if (template.GetIsValidFast("dcDvDatenserver"))
                {
                    poco.dcDvDatenserver = dbDataReader.GetString("dcDvDatenserver");
                }
                if (template.GetIsValidFast("dbDefault"))
                {
                    poco.dbDefault = dbDataReader.GetInt16("dbDefault");
                }
                // dcGUID is read as a string through GetString, as in the full mapping, and is not
                // converted to a Guid here.
                if (template.GetIsValidFast("dcGUID"))
                {
                    poco.dcGUID = dbDataReader.GetString("dcGUID");
                }
                // The four Resx columns in this block and the next three are plain string reads,
                // handled no differently from the DokV_ text columns above.
                if (template.GetIsValidFast("ResxKeyTitle"))
                {
                    poco.ResxKeyTitle = dbDataReader.GetString("ResxKeyTitle");
                }
                if (template.GetIsValidFast("ResxNameTitle"))
                {
                    poco.ResxNameTitle = dbDataReader.GetString("ResxNameTitle");
                }
                if (template.GetIsValidFast("ResxKeyImage"))
                {
                    poco.ResxKeyImage = dbDataReader.GetString("ResxKeyImage");
                }
                if (template.GetIsValidFast("ResxNameImage"))
                {
                    poco.ResxNameImage = dbDataReader.GetString("ResxNameImage");
                }
                // timestamp is read last in both methods. It is fetched as binary only when the
                // template selects it.
                if (template.GetIsValidFast("timestamp"))
                {
                    poco.timestamp = dbDataReader.GetBinary("timestamp");
                }
                // The poco returned holds only the selected columns taken from the row. Any
                // unselected property carries its constructed default, not data from the reader.
                return poco;
            }
            else
            {
                // Fallback for a missing template or a missing ValidProperties. The full mapping
                // needs every listed column, so a query narrowed for a template must not reach
                // this branch without one.
                return CreateNewDokumentvorlagenPoco(dbDataReader);
            }
        }
    }
}
