/*
 * Describes the Dokumentvorlagen table as column metadata, turns a filter template into a SQL
 * condition, and runs the matching SELECT to return pocos. The metadata is built on first use and
 * kept in the shared _DokumentvorlagenDatabaseTableColumnInformation field. The condition creator
 * reads that metadata to map the template's filter conditions to quoted columns and parameters. An
 * optional permission clause can be put in front of the condition. The query builds " WHERE …"
 * from the condition, sends the parameters with it, and reads every row into a list while the
 * reader is still open.
 */
namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Data.SqlClient;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Runtime.CompilerServices;
    using System.ServiceModel;
    using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
    using Daltetec.Framework.Server.Core.Infrastructure.ExceptionHandling;
    using Daltetec.Framework.Shared.Core.SharedFunctions;
    using Daltetec.Framework.Server.Core.DataLayerInterfaces;
    using Daltetec.Framework.Shared.Core.BasicServices;
    using Daltetec.Pelriro.Shared.Core.Allgemein;

    public abstract partial class PelriroAllgemeinDataLayerBase
    {
        /// <summary>
        /// Returns the column metadata for the Dokumentvorlagen table, building it on the first
        /// call and returning the same instance after that. Each entry is keyed by the bare column
        /// name. Its ColumnName holds the bracketed form so it can go into SQL text as a quoted
        /// identifier. DataType and SqlDataType are set in matching pairs: SmallInt with Int16, Int
        /// with Int32, NVarChar/NText/VarChar with String, DateTime with DateTime.
        /// </summary>
        public IDatabaseTableColumnInformation GetDokumentvorlagenDatabaseTableColumnInformation
        {
            get
            {
                // The field stays null only until the first call fills it, so the column list
                // below is built at most once per instance unless the field is cleared elsewhere.
                if (_DokumentvorlagenDatabaseTableColumnInformation == null)
                {
                    // The table name comes from DokumentvorlagenTableName, the same value the
                    // SELECT in GetDokumentvorlagenByTemplate uses, so the metadata and the query
                    // refer to one table.
                    _DokumentvorlagenDatabaseTableColumnInformation = new DatabaseTableColumnInformation()
                    {
                        TableName = DokumentvorlagenTableName,
                    };
                    // The key is the unbracketed name and ColumnName is the bracketed one; lookups
                    // by key must use the bare name, e.g. "DokV_Id", not "[DokV_Id]".
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("DokV_Id", new DatabaseColumnInformation() { ColumnName = "[DokV_Id]", DataType = DbType.Int32, IsNullable = false, SqlDataType = SqlDbType.Int });
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("Reg_Id", new DatabaseColumnInformation() { ColumnName = "[Reg_Id]", DataType = DbType.Int32, IsNullable = false, SqlDataType = SqlDbType.Int });
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("App_Id", new DatabaseColumnInformation() { ColumnName = "[App_Id]", DataType = DbType.Int32, IsNullable = false, SqlDataType = SqlDbType.Int });
                    // SmallInt columns are described as DbType.Int16, so parameters built from
                    // this metadata for them carry 16-bit values.
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("DokV_Original", new DatabaseColumnInformation() { ColumnName = "[DokV_Original]", DataType = DbType.Int16, IsNullable = false, SqlDataType = SqlDbType.SmallInt });
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("DokV_Titel", new DatabaseColumnInformation() { ColumnName = "[DokV_Titel]", DataType = DbType.String, IsNullable = false, SqlDataType = SqlDbType.NVarChar });
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("DokV_Key", new DatabaseColumnInformation() { ColumnName = "[DokV_Key]", DataType = DbType.Int32, IsNullable = false, SqlDataType = SqlDbType.Int });
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("DokV_ResID", new DatabaseColumnInformation() { ColumnName = "[DokV_ResID]", DataType = DbType.Int32, IsNullable = false, SqlDataType = SqlDbType.Int });
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("DokV_Einmalig", new DatabaseColumnInformation() { ColumnName = "[DokV_Einmalig]", DataType = DbType.Int16, IsNullable = false, SqlDataType = SqlDbType.SmallInt });
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("DokV_InArbeit", new DatabaseColumnInformation() { ColumnName = "[DokV_InArbeit]", DataType = DbType.Int16, IsNullable = false, SqlDataType = SqlDbType.SmallInt });
                    // This is the first column marked IsNullable = true; the nullable flag differs
                    // column by column, so check it for each entry rather than assuming it from
                    // the type.
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("DokV_Aktenbereich", new DatabaseColumnInformation() { ColumnName = "[DokV_Aktenbereich]", DataType = DbType.Int16, IsNullable = true, SqlDataType = SqlDbType.SmallInt });
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("DokV_Druckbar", new DatabaseColumnInformation() { ColumnName = "[DokV_Druckbar]", DataType = DbType.Int16, IsNullable = false, SqlDataType = SqlDbType.SmallInt });
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("DokV_PropShowOnStart", new DatabaseColumnInformation() { ColumnName = "[DokV_PropShowOnStart]", DataType = DbType.Int16, IsNullable = false, SqlDataType = SqlDbType.SmallInt });
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("DokV_DocProperties", new DatabaseColumnInformation() { ColumnName = "[DokV_DocProperties]", DataType = DbType.Int16, IsNullable = false, SqlDataType = SqlDbType.SmallInt });
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("DokV_DocPropTabCaptions", new DatabaseColumnInformation() { ColumnName = "[DokV_DocPropTabCaptions]", DataType = DbType.String, IsNullable = true, SqlDataType = SqlDbType.NVarChar });
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("DokV_DocPrntOpt", new DatabaseColumnInformation() { ColumnName = "[DokV_DocPrntOpt]", DataType = DbType.Int16, IsNullable = false, SqlDataType = SqlDbType.SmallInt });
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("DokV_DocPrntOptTabCs", new DatabaseColumnInformation() { ColumnName = "[DokV_DocPrntOptTabCs]", DataType = DbType.String, IsNullable = true, SqlDataType = SqlDbType.NVarChar });
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("DokV_Properties", new DatabaseColumnInformation() { ColumnName = "[DokV_Properties]", DataType = DbType.Int16, IsNullable = false, SqlDataType = SqlDbType.SmallInt });
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("DokV_PropTabCaptions", new DatabaseColumnInformation() { ColumnName = "[DokV_PropTabCaptions]", DataType = DbType.String, IsNullable = true, SqlDataType = SqlDbType.NVarChar });
                    // NText columns are still described as DbType.String; only SqlDataType tells
                    // them apart from the NVarChar columns.
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("DokV_PropString", new DatabaseColumnInformation() { ColumnName = "[DokV_PropString]", DataType = DbType.String, IsNullable = true, SqlDataType = SqlDbType.NText });
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("DokV_PrntOpt", new DatabaseColumnInformation() { ColumnName = "[DokV_PrntOpt]", DataType = DbType.Int16, IsNullable = false, SqlDataType = SqlDbType.SmallInt });
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("DokV_PrntOptTabCs", new DatabaseColumnInformation() { ColumnName = "[DokV_PrntOptTabCs]", DataType = DbType.String, IsNullable = true, SqlDataType = SqlDbType.NVarChar });
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("DokV_PrntOptText", new DatabaseColumnInformation() { ColumnName = "[DokV_PrntOptText]", DataType = DbType.String, IsNullable = true, SqlDataType = SqlDbType.NText });
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("DokV_PrntOptGenText", new DatabaseColumnInformation() { ColumnName = "[DokV_PrntOptGenText]", DataType = DbType.String, IsNullable = true, SqlDataType = SqlDbType.NText });
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("DokV_Bilanzbericht", new DatabaseColumnInformation() { ColumnName = "[DokV_Bilanzbericht]", DataType = DbType.Int16, IsNullable = false, SqlDataType = SqlDbType.SmallInt });
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("DokV_PrntCaps", new DatabaseColumnInformation() { ColumnName = "[DokV_PrntCaps]", DataType = DbType.Int32, IsNullable = true, SqlDataType = SqlDbType.Int });
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("DokV_PrntDlgInfo", new DatabaseColumnInformation() { ColumnName = "[DokV_PrntDlgInfo]", DataType = DbType.String, IsNullable = true, SqlDataType = SqlDbType.NVarChar });
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("dlDvAktenversion", new DatabaseColumnInformation() { ColumnName = "[dlDvAktenversion]", DataType = DbType.Int32, IsNullable = false, SqlDataType = SqlDbType.Int });
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("diAEDokumentstufe", new DatabaseColumnInformation() { ColumnName = "[diAEDokumentstufe]", DataType = DbType.Int16, IsNullable = false, SqlDataType = SqlDbType.SmallInt });
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("dlDvAuslagern", new DatabaseColumnInformation() { ColumnName = "[dlDvAuslagern]", DataType = DbType.Int32, IsNullable = false, SqlDataType = SqlDbType.Int });
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("diCreateNodeOnImport", new DatabaseColumnInformation() { ColumnName = "[diCreateNodeOnImport]", DataType = DbType.Int16, IsNullable = false, SqlDataType = SqlDbType.SmallInt });
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("dlDokVListeFunctions", new DatabaseColumnInformation() { ColumnName = "[dlDokVListeFunctions]", DataType = DbType.Int32, IsNullable = false, SqlDataType = SqlDbType.Int });
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("flChangedBy", new DatabaseColumnInformation() { ColumnName = "[flChangedBy]", DataType = DbType.Int32, IsNullable = true, SqlDataType = SqlDbType.Int });
                    // The only DateTime column in the list, and it is nullable.
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("ddChanged", new DatabaseColumnInformation() { ColumnName = "[ddChanged]", DataType = DbType.DateTime, IsNullable = true, SqlDataType = SqlDbType.DateTime });
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("diInheritPropsJahresakte", new DatabaseColumnInformation() { ColumnName = "[diInheritPropsJahresakte]", DataType = DbType.Int16, IsNullable = false, SqlDataType = SqlDbType.SmallInt });
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("flZustKanzlei", new DatabaseColumnInformation() { ColumnName = "[flZustKanzlei]", DataType = DbType.Int32, IsNullable = true, SqlDataType = SqlDbType.Int });
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("dbNoCboZustKanzlei", new DatabaseColumnInformation() { ColumnName = "[dbNoCboZustKanzlei]", DataType = DbType.Int16, IsNullable = false, SqlDataType = SqlDbType.SmallInt });
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("flParentRegDauerakte", new DatabaseColumnInformation() { ColumnName = "[flParentRegDauerakte]", DataType = DbType.Int32, IsNullable = true, SqlDataType = SqlDbType.Int });
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("flParentRegJahresakte", new DatabaseColumnInformation() { ColumnName = "[flParentRegJahresakte]", DataType = DbType.Int32, IsNullable = true, SqlDataType = SqlDbType.Int });
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("dlNotifyOnAction", new DatabaseColumnInformation() { ColumnName = "[dlNotifyOnAction]", DataType = DbType.Int32, IsNullable = true, SqlDataType = SqlDbType.Int });
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("dbDeleted", new DatabaseColumnInformation() { ColumnName = "[dbDeleted]", DataType = DbType.Int16, IsNullable = false, SqlDataType = SqlDbType.SmallInt });
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("diDokTyp", new DatabaseColumnInformation() { ColumnName = "[diDokTyp]", DataType = DbType.Int16, IsNullable = true, SqlDataType = SqlDbType.SmallInt });
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("dbPosteingang", new DatabaseColumnInformation() { ColumnName = "[dbPosteingang]", DataType = DbType.Int16, IsNullable = false, SqlDataType = SqlDbType.SmallInt });
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("dbPostausgang", new DatabaseColumnInformation() { ColumnName = "[dbPostausgang]", DataType = DbType.Int16, IsNullable = false, SqlDataType = SqlDbType.SmallInt });
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("dcMatchcode", new DatabaseColumnInformation() { ColumnName = "[dcMatchcode]", DataType = DbType.String, IsNullable = true, SqlDataType = SqlDbType.NVarChar });
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("dbIntern", new DatabaseColumnInformation() { ColumnName = "[dbIntern]", DataType = DbType.Int16, IsNullable = false, SqlDataType = SqlDbType.SmallInt });
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("dlFeatures", new DatabaseColumnInformation() { ColumnName = "[dlFeatures]", DataType = DbType.Int32, IsNullable = false, SqlDataType = SqlDbType.Int });
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("dlAPIContainer", new DatabaseColumnInformation() { ColumnName = "[dlAPIContainer]", DataType = DbType.Int32, IsNullable = false, SqlDataType = SqlDbType.Int });
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("dcDvDatenserver", new DatabaseColumnInformation() { ColumnName = "[dcDvDatenserver]", DataType = DbType.String, IsNullable = true, SqlDataType = SqlDbType.NVarChar });
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("dbDefault", new DatabaseColumnInformation() { ColumnName = "[dbDefault]", DataType = DbType.Int16, IsNullable = false, SqlDataType = SqlDbType.SmallInt });
                    // These VarChar columns are paired with DbType.String, the same DbType as the
                    // NVarChar columns; the difference shows only in SqlDataType.
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("dcGUID", new DatabaseColumnInformation() { ColumnName = "[dcGUID]", DataType = DbType.String, IsNullable = true, SqlDataType = SqlDbType.VarChar });
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("ResxKeyTitle", new DatabaseColumnInformation() { ColumnName = "[ResxKeyTitle]", DataType = DbType.String, IsNullable = true, SqlDataType = SqlDbType.VarChar });
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("ResxNameTitle", new DatabaseColumnInformation() { ColumnName = "[ResxNameTitle]", DataType = DbType.String, IsNullable = true, SqlDataType = SqlDbType.VarChar });
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("ResxKeyImage", new DatabaseColumnInformation() { ColumnName = "[ResxKeyImage]", DataType = DbType.String, IsNullable = true, SqlDataType = SqlDbType.VarChar });
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("ResxNameImage", new DatabaseColumnInformation() { ColumnName = "[ResxNameImage]", DataType = DbType.String, IsNullable = true, SqlDataType = SqlDbType.VarChar });
                    // SqlDbType.Timestamp is SQL Server's rowversion type, so this column holds
                    // binary row-version values and is described as DbType.Binary and not
                    // nullable.
                    _DokumentvorlagenDatabaseTableColumnInformation.Columns.Add("timestamp", new DatabaseColumnInformation() { ColumnName = "[timestamp]", DataType = DbType.Binary, IsNullable = false, SqlDataType = SqlDbType.Timestamp });
                }
                // Later calls skip the block above and return this same cached object, so changes
                // made to it by a caller are seen by every later caller.
                return _DokumentvorlagenDatabaseTableColumnInformation;
            }
        }


        /// <summary>
        /// Yields the SQL fragment that GetDokumentvorlagenFilterCondition puts in front of the
        /// filter condition. It always returns an empty string here, which the caller treats as "no
        /// permission clause": neither the text nor " AND " is added.
        /// </summary>
        private string GeneratePermissionSqlDokumentvorlagen()
        {
            return string.Empty;
        }

        /// <summary>
        /// Converts the filter conditions carried by the template into a condition string with its
        /// parameters. Returns null when the template is null or when the condition creator gives
        /// back nothing. Throws a fault exception when the creator reports errors. With
        /// includePermissions true, the permission fragment is combined with the condition.
        /// </summary>
        public DatabaseConditionResult GetDokumentvorlagenFilterCondition(IDatabaseConnection connection, DokumentvorlagenPoco filterTemplate, bool includePermissions = true)
        {
            // A null template means no filtering; GetDokumentvorlagenByTemplate then builds the
            // SELECT without a WHERE clause and passes no parameters.
            if (filterTemplate == null) return null;
            
            // A direct cast, so a template that does not implement IFilterConditions throws
            // InvalidCastException here rather than reaching the null check below.
            var filterPoco = ((IFilterConditions)filterTemplate);
            if (filterPoco == null) return null;

            // The column metadata lets the creator resolve filter fields to bracketed column names
            // and typed parameters. SetCustomConditionParameter is handed over as a callback for
            // the creator to use.
            var condition = DatabaseConditionCreator.CreateDatabaseCondition(filterPoco.FilterConditions, GetDokumentvorlagenDatabaseTableColumnInformation, connection, SetCustomConditionParameter);
            if (condition == null) return null;
            // Condition errors are not returned to the caller. They are raised as a fault
            // exception built from condition.Error, so they pass through as a service fault.
            if (condition.HasErrors) throw condition.Error.CreateFaultException();

            // When includePermissions is false, the condition is returned exactly as the creator
            // built it.
            if (includePermissions)
            {
                var permissionCondition = GeneratePermissionSqlDokumentvorlagen();
                if (!string.IsNullOrEmpty(condition.Condition))
                {
                    // Example: with permission "" and condition "[DokV_Id] = @p0" the result stays
                    // "[DokV_Id] = @p0". With a non-empty permission "P" it becomes "P AND
                    // [DokV_Id] = @p0", with the permission text first.
                    condition.Condition = string.Format("{0}{1}{2}", permissionCondition, string.IsNullOrEmpty(permissionCondition) ? "" : " AND ", condition.Condition);
                }
                else
                {
                    // With no filter condition, the result is the permission fragment alone, or
                    // null when that is empty too; null or empty makes the caller omit the WHERE
                    // clause.
                    condition.Condition = string.IsNullOrEmpty(permissionCondition) ? null : permissionCondition;
                }
            }                 
            return condition;
        }

        /// <summary>
        /// Convenience overload: opens its own connection, runs the query through the
        /// connection-taking overload, and disposes the connection afterwards.
        /// ExceptionManager.Process is given an empty sequence as its fallback result.
        /// </summary>
        public IEnumerable<DokumentvorlagenPoco> GetDokumentvorlagenByTemplate(DokumentvorlagenPoco template)
        {
         return ExceptionManager.Process(() =>
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    // The inner overload returns a fully built list, so no rows are read lazily
                    // after this using block disposes the connection.
                    return GetDokumentvorlagenByTemplate(connection, template);
                }
            }, Enumerable.Empty<DokumentvorlagenPoco>());
        }

        /// <summary>
        /// Builds and runs "SELECT columns FROM table join [WHERE condition]" on the given
        /// connection, which the caller owns and must dispose. Permissions are included because the
        /// filter call uses its default includePermissions = true.
        /// </summary>
        public IEnumerable<DokumentvorlagenPoco> GetDokumentvorlagenByTemplate(IDatabaseConnection connection, DokumentvorlagenPoco template)
        {
            return ExceptionManager.Process(() =>
            {
                var conditionResult = GetDokumentvorlagenFilterCondition(connection, template);
                // Gives an empty string when there is no condition. Otherwise it gives " WHERE "
                // plus the condition, with the leading space that separates it from the text
                // before it, e.g. " WHERE [DokV_Id] = @p0".
                var whereString = conditionResult == null? "" : string.IsNullOrEmpty(conditionResult.Condition) ? "" : string.Format(" WHERE {0}", conditionResult.Condition);
                // The column list comes from the template, so the selected columns can vary by
                // template. DokumentvorlagenJoin is appended directly after the table name with no
                // separator, so any spacing must already be part of those values.
                var sqlStatement = string.Format("SELECT {0} FROM {1}{2}{3}", GetDokumentvorlagenDefaulSqlColumsFromTemplate(template), DokumentvorlagenTableName, DokumentvorlagenJoin, whereString);

                // Parameters come from the same condition result that produced the WHERE text, so
                // the placeholders and their values stay in step; with no condition, null is
                // passed as the parameter list.
                using (var reader = connection.ExecuteReader(sqlStatement, CommandType.Text, CommandBehavior.Default, conditionResult == null ? null : conditionResult.DbParameter))
                {
                   // ToList reads every row while the reader is still open. Returning the lazy
                   // sequence instead would read from a reader already disposed by the using
                   // block.
                   return GetAllByTemplate(reader, template, CreateNewDokumentvorlagenPocoByTemplate).ToList();
                }            
            }, Enumerable.Empty<DokumentvorlagenPoco>());
        }
        
    }
}
