/*
 * Builds and checks the column layout of the Dokumentvorlagen table for SQL reads, and creates a
 * watcher for its POCOs. GetDokumentvorlagenDefaulSqlColumsFromTemplate turns the properties a
 * template POCO marks as valid into a comma-separated list of table-qualified columns, so a query
 * selects only those fields. If there is no template, it falls back to the class's default column
 * list. IsDokumentvorlagen works on the result side: it accepts a data reader only if its first 55
 * columns carry the full set of names in the same fixed order the builder uses.
 * CreateDokumentvorlagenWatcher hands the data layer's service locator and its POCO factory to a
 * new DokumentvorlagenWatcher.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlClient;
using System.Text;
using System.Diagnostics.CodeAnalysis;
using System.ServiceModel;

using Daltetec.Framework.Server.Core.Base;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;

using Daltetec.Pelriro.Shared.Core.Allgemein;

#endregion

#region Daltetec.Pelriro.Server.Modules.Allgemein

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    /// <summary>
    /// Datenbankzugriffsklasse für Allgemein.
    /// </summary>
    public abstract partial class PelriroAllgemeinDataLayerBase : Daltetec.Framework.Server.Core.Infrastructure.DataAccess.DataLayerBase
    {

        #region Standardcolumlist



        /// <summary>
        /// Returns the SELECT column list for a Dokumentvorlagen query, restricted to the columns
        /// whose properties are valid on the template. Each valid column adds "table.[column]," in
        /// a fixed order, and the last comma is then cut off. For example, if only DokV_Id and
        /// DokV_Titel are valid, the result is
        /// "&lt;table&gt;.[DokV_Id],&lt;table&gt;.[DokV_Titel]". A template with no valid
        /// properties yields an empty string, not the default list, so callers must cope with an
        /// empty column list.
        /// </summary>
        protected static string GetDokumentvorlagenDefaulSqlColumsFromTemplate(DokumentvorlagenPoco template)
        {

            // A null template, or one whose ValidProperties is null, skips the filtering and falls
            // through to DokumentvorlagenDefaulSqlColums at the end.
            if (template != null && template.ValidProperties != null)
            {

                StringBuilder sb = new StringBuilder();
                // Every column is prefixed with the table name, so the list stays unambiguous when
                // the query joins other tables that have columns of the same name.
                string tn = DokumentvorlagenTableName;

                // The checks run in the same order as the column indexes tested in
                // IsDokumentvorlagen, from DokV_Id at index 0 to timestamp at index 54. When
                // columns are added or renamed, both methods must be kept in step.
                if (template.GetIsValidFast("DokV_Id"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "DokV_Id");
                }

                // Each block asks the template by the exact column name string, so the property
                // name used by GetIsValidFast must match the database column name letter for
                // letter.
                if (template.GetIsValidFast("Reg_Id"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "Reg_Id");
                }

                if (template.GetIsValidFast("App_Id"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "App_Id");
                }

                if (template.GetIsValidFast("DokV_Original"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "DokV_Original");
                }

                if (template.GetIsValidFast("DokV_Titel"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "DokV_Titel");
                }

                if (template.GetIsValidFast("DokV_Key"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "DokV_Key");
                }

                if (template.GetIsValidFast("DokV_ResID"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "DokV_ResID");
                }

                if (template.GetIsValidFast("DokV_Einmalig"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "DokV_Einmalig");
                }

                if (template.GetIsValidFast("DokV_InArbeit"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "DokV_InArbeit");
                }

                if (template.GetIsValidFast("DokV_Aktenbereich"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "DokV_Aktenbereich");
                }

                if (template.GetIsValidFast("DokV_Druckbar"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "DokV_Druckbar");
                }

                if (template.GetIsValidFast("DokV_PropShowOnStart"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "DokV_PropShowOnStart");
                }

                if (template.GetIsValidFast("DokV_DocProperties"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "DokV_DocProperties");
                }

                if (template.GetIsValidFast("DokV_DocPropTabCaptions"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "DokV_DocPropTabCaptions");
                }

                if (template.GetIsValidFast("DokV_DocPrntOpt"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "DokV_DocPrntOpt");
                }

                if (template.GetIsValidFast("DokV_DocPrntOptTabCs"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "DokV_DocPrntOptTabCs");
                }

                if (template.GetIsValidFast("DokV_Properties"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "DokV_Properties");
                }

                if (template.GetIsValidFast("DokV_PropTabCaptions"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "DokV_PropTabCaptions");
                }

                if (template.GetIsValidFast("DokV_PropString"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "DokV_PropString");
                }

                if (template.GetIsValidFast("DokV_PrntOpt"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "DokV_PrntOpt");
                }

                if (template.GetIsValidFast("DokV_PrntOptTabCs"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "DokV_PrntOptTabCs");
                }

                if (template.GetIsValidFast("DokV_PrntOptText"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "DokV_PrntOptText");
                }

                if (template.GetIsValidFast("DokV_PrntOptGenText"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "DokV_PrntOptGenText");
                }

                if (template.GetIsValidFast("DokV_Bilanzbericht"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "DokV_Bilanzbericht");
                }

                if (template.GetIsValidFast("DokV_PrntCaps"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "DokV_PrntCaps");
                }

                if (template.GetIsValidFast("DokV_PrntDlgInfo"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "DokV_PrntDlgInfo");
                }

                // The column names change prefix style from here on, but they are still appended
                // exactly as written and in index order (dlDvAktenversion is index 26 in
                // IsDokumentvorlagen).
                if (template.GetIsValidFast("dlDvAktenversion"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "dlDvAktenversion");
                }

                if (template.GetIsValidFast("diAEDokumentstufe"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "diAEDokumentstufe");
                }

                if (template.GetIsValidFast("dlDvAuslagern"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "dlDvAuslagern");
                }

                if (template.GetIsValidFast("diCreateNodeOnImport"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "diCreateNodeOnImport");
                }

                if (template.GetIsValidFast("dlDokVListeFunctions"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "dlDokVListeFunctions");
                }

                // flChangedBy and ddChanged are selected only when the template marks them valid,
                // just like any other column.
                if (template.GetIsValidFast("flChangedBy"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "flChangedBy");
                }

                if (template.GetIsValidFast("ddChanged"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "ddChanged");
                }

                if (template.GetIsValidFast("diInheritPropsJahresakte"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "diInheritPropsJahresakte");
                }

                if (template.GetIsValidFast("flZustKanzlei"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "flZustKanzlei");
                }

                if (template.GetIsValidFast("dbNoCboZustKanzlei"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "dbNoCboZustKanzlei");
                }

                if (template.GetIsValidFast("flParentRegDauerakte"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "flParentRegDauerakte");
                }

                if (template.GetIsValidFast("flParentRegJahresakte"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "flParentRegJahresakte");
                }

                if (template.GetIsValidFast("dlNotifyOnAction"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "dlNotifyOnAction");
                }

                if (template.GetIsValidFast("dbDeleted"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "dbDeleted");
                }

                if (template.GetIsValidFast("diDokTyp"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "diDokTyp");
                }

                if (template.GetIsValidFast("dbPosteingang"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "dbPosteingang");
                }

                if (template.GetIsValidFast("dbPostausgang"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "dbPostausgang");
                }

                if (template.GetIsValidFast("dcMatchcode"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "dcMatchcode");
                }

                if (template.GetIsValidFast("dbIntern"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "dbIntern");
                }

                if (template.GetIsValidFast("dlFeatures"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "dlFeatures");
                }

                if (template.GetIsValidFast("dlAPIContainer"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "dlAPIContainer");
                }

                if (template.GetIsValidFast("dcDvDatenserver"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "dcDvDatenserver");
                }

                if (template.GetIsValidFast("dbDefault"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "dbDefault");
                }

                if (template.GetIsValidFast("dcGUID"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "dcGUID");
                }

                if (template.GetIsValidFast("ResxKeyTitle"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "ResxKeyTitle");
                }

                if (template.GetIsValidFast("ResxNameTitle"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "ResxNameTitle");
                }

                if (template.GetIsValidFast("ResxKeyImage"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "ResxKeyImage");
                }

                if (template.GetIsValidFast("ResxNameImage"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "ResxNameImage");
                }

                // timestamp is the last column appended, matching the final index (54) that
                // IsDokumentvorlagen checks.
                if (template.GetIsValidFast("timestamp"))
                {
                    sb.AppendFormat("{0}.[{1}],", tn, "timestamp");
                }

                // Every appended piece ends in a comma, so a non-empty result always ends with one
                // here. Trim only removes whitespace at the ends, not the comma.
                string s = sb.ToString().Trim();

                // The length check keeps Remove from being called with -1 when no column was
                // valid, which would throw. Empty input passes through unchanged as "".
                if (s.Length > 0 && s.EndsWith(","))
                {
                    // Drops the one trailing comma, so "a,b," becomes "a,b", which is valid in a
                    // SELECT list.
                    s = s.Remove(s.Length - 1);
                }

                return s;

            }

            // Reached only when there is no template or no ValidProperties collection, so callers
            // get the full default column set.
            return DokumentvorlagenDefaulSqlColums;

        }

        /// <summary>
        /// Tells whether a reader's result set has the complete Dokumentvorlagen layout, with each
        /// column at its expected ordinal. Names are compared with string ==, which is ordinal and
        /// case-sensitive, so a differently cased alias fails the check. A reader built from a
        /// template-filtered column list has fewer than 55 columns and returns false.
        /// </summary>
        protected static bool IsDokumentvorlagen(DbDataReader dbDataReader)
        {
            // "54 < FieldCount" means at least 55 columns, and extra trailing columns are allowed.
            // Because && short-circuits, the count test runs first and protects the GetName calls
            // up to index 54 from going out of range on narrower readers. Any name mismatch stops
            // the chain at the first bad ordinal.
            return
                54 < dbDataReader.FieldCount
                && dbDataReader.GetName(0) == "DokV_Id"
                && dbDataReader.GetName(1) == "Reg_Id"
                && dbDataReader.GetName(2) == "App_Id"
                && dbDataReader.GetName(3) == "DokV_Original"
                && dbDataReader.GetName(4) == "DokV_Titel"
                && dbDataReader.GetName(5) == "DokV_Key"
                && dbDataReader.GetName(6) == "DokV_ResID"
                && dbDataReader.GetName(7) == "DokV_Einmalig"
                && dbDataReader.GetName(8) == "DokV_InArbeit"
                && dbDataReader.GetName(9) == "DokV_Aktenbereich"
                && dbDataReader.GetName(10) == "DokV_Druckbar"
                && dbDataReader.GetName(11) == "DokV_PropShowOnStart"
                && dbDataReader.GetName(12) == "DokV_DocProperties"
                && dbDataReader.GetName(13) == "DokV_DocPropTabCaptions"
                && dbDataReader.GetName(14) == "DokV_DocPrntOpt"
                && dbDataReader.GetName(15) == "DokV_DocPrntOptTabCs"
                && dbDataReader.GetName(16) == "DokV_Properties"
                && dbDataReader.GetName(17) == "DokV_PropTabCaptions"
                && dbDataReader.GetName(18) == "DokV_PropString"
                && dbDataReader.GetName(19) == "DokV_PrntOpt"
                && dbDataReader.GetName(20) == "DokV_PrntOptTabCs"
                && dbDataReader.GetName(21) == "DokV_PrntOptText"
                && dbDataReader.GetName(22) == "DokV_PrntOptGenText"
                && dbDataReader.GetName(23) == "DokV_Bilanzbericht"
                && dbDataReader.GetName(24) == "DokV_PrntCaps"
                && dbDataReader.GetName(25) == "DokV_PrntDlgInfo"
                && dbDataReader.GetName(26) == "dlDvAktenversion"
                && dbDataReader.GetName(27) == "diAEDokumentstufe"
                && dbDataReader.GetName(28) == "dlDvAuslagern"
                && dbDataReader.GetName(29) == "diCreateNodeOnImport"
                && dbDataReader.GetName(30) == "dlDokVListeFunctions"
                && dbDataReader.GetName(31) == "flChangedBy"
                && dbDataReader.GetName(32) == "ddChanged"
                && dbDataReader.GetName(33) == "diInheritPropsJahresakte"
                && dbDataReader.GetName(34) == "flZustKanzlei"
                && dbDataReader.GetName(35) == "dbNoCboZustKanzlei"
                && dbDataReader.GetName(36) == "flParentRegDauerakte"
                && dbDataReader.GetName(37) == "flParentRegJahresakte"
                && dbDataReader.GetName(38) == "dlNotifyOnAction"
                && dbDataReader.GetName(39) == "dbDeleted"
                && dbDataReader.GetName(40) == "diDokTyp"
                && dbDataReader.GetName(41) == "dbPosteingang"
                && dbDataReader.GetName(42) == "dbPostausgang"
                && dbDataReader.GetName(43) == "dcMatchcode"
                && dbDataReader.GetName(44) == "dbIntern"
                && dbDataReader.GetName(45) == "dlFeatures"
                && dbDataReader.GetName(46) == "dlAPIContainer"
                && dbDataReader.GetName(47) == "dcDvDatenserver"
                && dbDataReader.GetName(48) == "dbDefault"
                && dbDataReader.GetName(49) == "dcGUID"
                && dbDataReader.GetName(50) == "ResxKeyTitle"
                && dbDataReader.GetName(51) == "ResxNameTitle"
                && dbDataReader.GetName(52) == "ResxKeyImage"
                && dbDataReader.GetName(53) == "ResxNameImage"
                && dbDataReader.GetName(54) == "timestamp"
                ;
        }

        #endregion
        #region CreateWatchers

        /// <summary>
        /// Each call builds a separate watcher. It gets this data layer's ServiceLocator and the
        /// CreateNewDokumentvorlagenPoco method group as a factory delegate, so the watcher can
        /// create Dokumentvorlagen POCOs through this instance.
        /// </summary>
        public WatcherBase<DokumentvorlagenPoco> CreateDokumentvorlagenWatcher()
        {
            // The factory is passed as a delegate bound to this instance and is not invoked here.
            // Any POCO creation happens later, inside the watcher, through this data layer.
            return new DokumentvorlagenWatcher(
                 this.ServiceLocator
            , this.CreateNewDokumentvorlagenPoco
            );
        }

        #endregion
    }

}

#endregion
