/*
 * Builds the SQL pieces and column metadata that the data layer uses to read rows of the
 * DokumentInfo table into DokumentInfoPoco objects. A template poco drives two things: which
 * columns are selected (through its valid properties) and, through its filter conditions, the
 * WHERE text and parameters. GetDokumentInfoFilterCondition turns those conditions into a
 * DatabaseConditionResult with help from the column-information map, which is built lazily and
 * cached per instance. GetDokumentInfoByTemplate then joins column list, table name, join text and
 * condition into one SELECT and materializes the rows, while the stream variant adds a row count
 * first and hands command creation to an AsyncSerializePocoStream. The column builder appends
 * columns in the same fixed order that IsDokumentInfo checks in a reader, and the overloads
 * without a connection open one themselves and dispose it after the call.
 */
namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    using global::Microsoft.Practices.ServiceLocation;
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Data;
    using global::System.Data.Common;
    using global::System.IO;
    using global::System.Linq;
    using global::System.Text;
    using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
    using Daltetec.Framework.Shared.Core.BasicServices;
    using Daltetec.Framework.Shared.Core.SharedFunctions;
    using Daltetec.Pelriro.Server.Core.DataLayerInterfaces;
    using Daltetec.Pelriro.Shared.Core.Allgemein;


    /// <summary>
    ///     A class containing helper methodes to create database select statements.
    /// </summary>
    public abstract partial class PelriroAllgemeinDataLayerBase
    {
        #region propertys


        #endregion propertys




















        #region DokumentInfo



                #region Constants

        /// <summary>
        ///     The constant column name for DI_Id in DokumentInfo database table.
        /// </summary>
        public const string DI_IdDokumentInfoColumn = "DI_Id";

        /// <summary>
        ///     The constant column name for Zt_Id in DokumentInfo database table.
        /// </summary>
        public const string Zt_IdDokumentInfoColumn = "Zt_Id";

        /// <summary>
        ///     The constant column name for Ps_Id in DokumentInfo database table.
        /// </summary>
        public const string Ps_IdDokumentInfoColumn = "Ps_Id";

        /// <summary>
        ///     The constant column name for DI_DocInfo in DokumentInfo database table.
        /// </summary>
        public const string DI_DocInfoDokumentInfoColumn = "DI_DocInfo";

        /// <summary>
        ///     The constant column name for DI_AngelegtDurch in DokumentInfo database table.
        /// </summary>
        public const string DI_AngelegtDurchDokumentInfoColumn = "DI_AngelegtDurch";

        /// <summary>
        ///     The constant column name for DI_AngelegtAm in DokumentInfo database table.
        /// </summary>
        public const string DI_AngelegtAmDokumentInfoColumn = "DI_AngelegtAm";

        /// <summary>
        ///     The constant column name for DI_BearbeitetDurch in DokumentInfo database table.
        /// </summary>
        public const string DI_BearbeitetDurchDokumentInfoColumn = "DI_BearbeitetDurch";

        /// <summary>
        ///     The constant column name for DI_BearbeitetAm in DokumentInfo database table.
        /// </summary>
        public const string DI_BearbeitetAmDokumentInfoColumn = "DI_BearbeitetAm";

        /// <summary>
        ///     The constant column name for DI_GeoeffnetDurch in DokumentInfo database table.
        /// </summary>
        public const string DI_GeoeffnetDurchDokumentInfoColumn = "DI_GeoeffnetDurch";

        /// <summary>
        ///     The constant column name for DI_GeoeffnetAm in DokumentInfo database table.
        /// </summary>
        public const string DI_GeoeffnetAmDokumentInfoColumn = "DI_GeoeffnetAm";

        /// <summary>
        ///     The constant column name for DI_GedrucktDurch in DokumentInfo database table.
        /// </summary>
        public const string DI_GedrucktDurchDokumentInfoColumn = "DI_GedrucktDurch";

        /// <summary>
        ///     The constant column name for DI_GedrucktAm in DokumentInfo database table.
        /// </summary>
        public const string DI_GedrucktAmDokumentInfoColumn = "DI_GedrucktAm";

        /// <summary>
        ///     The constant column name for DI_Status in DokumentInfo database table.
        /// </summary>
        public const string DI_StatusDokumentInfoColumn = "DI_Status";

        /// <summary>
        ///     The constant column name for DI_PrntOptText in DokumentInfo database table.
        /// </summary>
        public const string DI_PrntOptTextDokumentInfoColumn = "DI_PrntOptText";

        /// <summary>
        ///     The constant column name for DI_PrntOptGenText in DokumentInfo database table.
        /// </summary>
        public const string DI_PrntOptGenTextDokumentInfoColumn = "DI_PrntOptGenText";

        /// <summary>
        ///     The constant column name for DI_PropShowOnStart in DokumentInfo database table.
        /// </summary>
        public const string DI_PropShowOnStartDokumentInfoColumn = "DI_PropShowOnStart";

        /// <summary>
        ///     The constant column name for DI_NichtLoeschbar in DokumentInfo database table.
        /// </summary>
        public const string DI_NichtLoeschbarDokumentInfoColumn = "DI_NichtLoeschbar";

        /// <summary>
        ///     The constant column name for DI_NichtVortragbar in DokumentInfo database table.
        /// </summary>
        public const string DI_NichtVortragbarDokumentInfoColumn = "DI_NichtVortragbar";

        /// <summary>
        ///     The constant column name for DI_AktBuchMonat in DokumentInfo database table.
        /// </summary>
        public const string DI_AktBuchMonatDokumentInfoColumn = "DI_AktBuchMonat";

        /// <summary>
        ///     The constant column name for dlIconNr in DokumentInfo database table.
        /// </summary>
        public const string dlIconNrDokumentInfoColumn = "dlIconNr";

        /// <summary>
        ///     The constant column name for dlParentDocID in DokumentInfo database table.
        /// </summary>
        public const string dlParentDocIDDokumentInfoColumn = "dlParentDocID";

        /// <summary>
        ///     The constant column name for dcZustand in DokumentInfo database table.
        /// </summary>
        public const string dcZustandDokumentInfoColumn = "dcZustand";

        /// <summary>
        ///     The constant column name for DokV_ID in DokumentInfo database table.
        /// </summary>
        public const string DokV_IDDokumentInfoColumn = "DokV_ID";

        /// <summary>
        ///     The constant column name for flZustKanzlei in DokumentInfo database table.
        /// </summary>
        public const string flZustKanzleiDokumentInfoColumn = "flZustKanzlei";

        /// <summary>
        ///     The constant column name for dcDummyInfo in DokumentInfo database table.
        /// </summary>
        public const string dcDummyInfoDokumentInfoColumn = "dcDummyInfo";

        /// <summary>
        ///     The constant column name for dcFilePath in DokumentInfo database table.
        /// </summary>
        public const string dcFilePathDokumentInfoColumn = "dcFilePath";

        /// <summary>
        ///     The constant column name for dlFeatures in DokumentInfo database table.
        /// </summary>
        public const string dlFeaturesDokumentInfoColumn = "dlFeatures";

        /// <summary>
        ///     The constant column name for timestamp in DokumentInfo database table.
        /// </summary>
        public const string timestampDokumentInfoColumn = "timestamp";

        /// <summary>
        ///     The constant column name for dcDMSKey in DokumentInfo database table.
        /// </summary>
        public const string dcDMSKeyDokumentInfoColumn = "dcDMSKey";

        /// <summary>
        ///     The constant column name for dlEncryption in DokumentInfo database table.
        /// </summary>
        public const string dlEncryptionDokumentInfoColumn = "dlEncryption";



        #endregion Constants


        /// <summary>
        /// Gets the DokumentInfo columns SQL definition from template.
        /// </summary>
        /// <param name="template">The template which defines the available properties.</param>
        /// <returns>
        /// the corresponding sql column definition
        /// </returns>
        protected static string GetDokumentInfoDefaulSqlColumsFromTemplate(DokumentInfoPoco template)
        {
            // Both the template and its ValidProperties must be non-null to build a column list
            // from it; otherwise the method falls back to DokumentInfoDefaulSqlColums, so a null
            // template selects that default column set instead of failing.
            if (template != null && template.ValidProperties != null)
            {
                // Collects one table-qualified column reference per valid property, each followed
                // by a comma; the trailing comma is removed once all checks are done.
                StringBuilder builder = new StringBuilder();
                // Each column is qualified with the table name, which keeps every reference tied
                // to this table even when the FROM clause of the final query names other tables as
                // well.
                string tableName = DokumentInfoTableName;
                // The key passed to GetIsValidFast is a literal equal to the matching column
                // constant's value, so a constant and its literal have to change together or the
                // check and the selected column would name different things. The checks run in the
                // same order as the positions 0 through 29 that IsDokumentInfo expects.
                if (template.GetIsValidFast("DI_Id"))
                {
                    // Appends the table name, a dot, the bracketed column and a comma, for DI_Id
                    // the table name followed by .[DI_Id], ; the brackets let column names that
                    // collide with SQL keywords be used as identifiers.
                    builder.AppendFormat("{0}.[{1}],", tableName, DI_IdDokumentInfoColumn);
                }
                // Zt_Id lands in position 1 of the list only when DI_Id is also valid; any skipped
                // property shifts the positions of all columns after it.
                if (template.GetIsValidFast("Zt_Id"))
                {
                    builder.AppendFormat("{0}.[{1}],", tableName, Zt_IdDokumentInfoColumn);
                }
                if (template.GetIsValidFast("Ps_Id"))
                {
                    builder.AppendFormat("{0}.[{1}],", tableName, Ps_IdDokumentInfoColumn);
                }
                if (template.GetIsValidFast("DI_DocInfo"))
                {
                    builder.AppendFormat("{0}.[{1}],", tableName, DI_DocInfoDokumentInfoColumn);
                }
                if (template.GetIsValidFast("DI_AngelegtDurch"))
                {
                    builder.AppendFormat("{0}.[{1}],", tableName, DI_AngelegtDurchDokumentInfoColumn);
                }
                if (template.GetIsValidFast("DI_AngelegtAm"))
                {
                    builder.AppendFormat("{0}.[{1}],", tableName, DI_AngelegtAmDokumentInfoColumn);
                }
                if (template.GetIsValidFast("DI_BearbeitetDurch"))
                {
                    builder.AppendFormat("{0}.[{1}],", tableName, DI_BearbeitetDurchDokumentInfoColumn);
                }
                if (template.GetIsValidFast("DI_BearbeitetAm"))
                {
                    builder.AppendFormat("{0}.[{1}],", tableName, DI_BearbeitetAmDokumentInfoColumn);
                }
                if (template.GetIsValidFast("DI_GeoeffnetDurch"))
                {
                    builder.AppendFormat("{0}.[{1}],", tableName, DI_GeoeffnetDurchDokumentInfoColumn);
                }
                if (template.GetIsValidFast("DI_GeoeffnetAm"))
                {
                    builder.AppendFormat("{0}.[{1}],", tableName, DI_GeoeffnetAmDokumentInfoColumn);
                }
                if (template.GetIsValidFast("DI_GedrucktDurch"))
                {
                    builder.AppendFormat("{0}.[{1}],", tableName, DI_GedrucktDurchDokumentInfoColumn);
                }
                if (template.GetIsValidFast("DI_GedrucktAm"))
                {
                    builder.AppendFormat("{0}.[{1}],", tableName, DI_GedrucktAmDokumentInfoColumn);
                }
                if (template.GetIsValidFast("DI_Status"))
                {
                    builder.AppendFormat("{0}.[{1}],", tableName, DI_StatusDokumentInfoColumn);
                }
                if (template.GetIsValidFast("DI_PrntOptText"))
                {
                    builder.AppendFormat("{0}.[{1}],", tableName, DI_PrntOptTextDokumentInfoColumn);
                }
                if (template.GetIsValidFast("DI_PrntOptGenText"))
                {
                    builder.AppendFormat("{0}.[{1}],", tableName, DI_PrntOptGenTextDokumentInfoColumn);
                }
                if (template.GetIsValidFast("DI_PropShowOnStart"))
                {
                    builder.AppendFormat("{0}.[{1}],", tableName, DI_PropShowOnStartDokumentInfoColumn);
                }
                if (template.GetIsValidFast("DI_NichtLoeschbar"))
                {
                    builder.AppendFormat("{0}.[{1}],", tableName, DI_NichtLoeschbarDokumentInfoColumn);
                }
                if (template.GetIsValidFast("DI_NichtVortragbar"))
                {
                    builder.AppendFormat("{0}.[{1}],", tableName, DI_NichtVortragbarDokumentInfoColumn);
                }
                if (template.GetIsValidFast("DI_AktBuchMonat"))
                {
                    builder.AppendFormat("{0}.[{1}],", tableName, DI_AktBuchMonatDokumentInfoColumn);
                }
                if (template.GetIsValidFast("dlIconNr"))
                {
                    builder.AppendFormat("{0}.[{1}],", tableName, dlIconNrDokumentInfoColumn);
                }
                if (template.GetIsValidFast("dlParentDocID"))
                {
                    builder.AppendFormat("{0}.[{1}],", tableName, dlParentDocIDDokumentInfoColumn);
                }
                if (template.GetIsValidFast("dcZustand"))
                {
                    builder.AppendFormat("{0}.[{1}],", tableName, dcZustandDokumentInfoColumn);
                }
                if (template.GetIsValidFast("DokV_ID"))
                {
                    builder.AppendFormat("{0}.[{1}],", tableName, DokV_IDDokumentInfoColumn);
                }
                if (template.GetIsValidFast("flZustKanzlei"))
                {
                    builder.AppendFormat("{0}.[{1}],", tableName, flZustKanzleiDokumentInfoColumn);
                }
                if (template.GetIsValidFast("dcDummyInfo"))
                {
                    builder.AppendFormat("{0}.[{1}],", tableName, dcDummyInfoDokumentInfoColumn);
                }
                if (template.GetIsValidFast("dcFilePath"))
                {
                    builder.AppendFormat("{0}.[{1}],", tableName, dcFilePathDokumentInfoColumn);
                }
                if (template.GetIsValidFast("dlFeatures"))
                {
                    builder.AppendFormat("{0}.[{1}],", tableName, dlFeaturesDokumentInfoColumn);
                }
                // timestamp is also a SQL Server data type name, and the bracket quoting from the
                // format string is what lets it stand as a column identifier here.
                if (template.GetIsValidFast("timestamp"))
                {
                    builder.AppendFormat("{0}.[{1}],", tableName, timestampDokumentInfoColumn);
                }
                if (template.GetIsValidFast("dcDMSKey"))
                {
                    builder.AppendFormat("{0}.[{1}],", tableName, dcDMSKeyDokumentInfoColumn);
                }
                // Last check in the sequence, matching position 29 in IsDokumentInfo; a column
                // added to the table would need a constant, a check here, a name comparison in
                // IsDokumentInfo and an entry in the column-information map to keep the four in
                // step.
                if (template.GetIsValidFast("dlEncryption"))
                {
                    builder.AppendFormat("{0}.[{1}],", tableName, dlEncryptionDokumentInfoColumn);
                }

                // Trim only strips surrounding whitespace. With just DI_Id and Ps_Id valid, the
                // text at this point is the table-qualified [DI_Id], a comma, the table-qualified
                // [Ps_Id] and one final comma.
                string result = builder.ToString().Trim();
                // Removing exactly one trailing comma turns that into a plain comma-separated
                // list. When no property is valid the builder stays empty, the length check skips
                // the removal and an empty string is returned here, not the default columns.
                if (result.Length > 0 && result.EndsWith(","))
                {
                    result = result.Remove(result.Length - 1);
                }

                // The query builders place this text directly after SELECT, so its order decides
                // the column order of the resulting reader.
                return result;
            }
            // Reached only when the template or its ValidProperties is null.
            return DokumentInfoDefaulSqlColums;
        }

        /// <summary>
        /// Determines whether the database data reader contains DokumentInfo columns.
        /// </summary>
        /// <param name="dbDataReader">The database data reader to test.</param>
        /// <returns>
        ///   <c>true</c> if the database data reader contains DokumentInfo columns; otherwise, <c>false</c>.
        /// </returns>
        protected static bool IsDokumentInfo(DbDataReader dbDataReader)
        {
            // The FieldCount test runs first and, because && short-circuits, keeps GetName from
            // being called with an index past the last column; more than 29 means at least 30
            // columns, one per constant. Names are compared position by position with
            // case-sensitive string equality, so a reader built from a template subset or with
            // another order returns false, while extra columns after position 29 leave the result
            // unaffected.
            return dbDataReader.FieldCount > 29 &&
                dbDataReader.GetName(0) == DI_IdDokumentInfoColumn &&
                dbDataReader.GetName(1) == Zt_IdDokumentInfoColumn &&
                dbDataReader.GetName(2) == Ps_IdDokumentInfoColumn &&
                dbDataReader.GetName(3) == DI_DocInfoDokumentInfoColumn &&
                dbDataReader.GetName(4) == DI_AngelegtDurchDokumentInfoColumn &&
                dbDataReader.GetName(5) == DI_AngelegtAmDokumentInfoColumn &&
                dbDataReader.GetName(6) == DI_BearbeitetDurchDokumentInfoColumn &&
                dbDataReader.GetName(7) == DI_BearbeitetAmDokumentInfoColumn &&
                dbDataReader.GetName(8) == DI_GeoeffnetDurchDokumentInfoColumn &&
                dbDataReader.GetName(9) == DI_GeoeffnetAmDokumentInfoColumn &&
                dbDataReader.GetName(10) == DI_GedrucktDurchDokumentInfoColumn &&
                dbDataReader.GetName(11) == DI_GedrucktAmDokumentInfoColumn &&
                dbDataReader.GetName(12) == DI_StatusDokumentInfoColumn &&
                dbDataReader.GetName(13) == DI_PrntOptTextDokumentInfoColumn &&
                dbDataReader.GetName(14) == DI_PrntOptGenTextDokumentInfoColumn &&
                dbDataReader.GetName(15) == DI_PropShowOnStartDokumentInfoColumn &&
                dbDataReader.GetName(16) == DI_NichtLoeschbarDokumentInfoColumn &&
                dbDataReader.GetName(17) == DI_NichtVortragbarDokumentInfoColumn &&
                dbDataReader.GetName(18) == DI_AktBuchMonatDokumentInfoColumn &&
                dbDataReader.GetName(19) == dlIconNrDokumentInfoColumn &&
                dbDataReader.GetName(20) == dlParentDocIDDokumentInfoColumn &&
                dbDataReader.GetName(21) == dcZustandDokumentInfoColumn &&
                dbDataReader.GetName(22) == DokV_IDDokumentInfoColumn &&
                dbDataReader.GetName(23) == flZustKanzleiDokumentInfoColumn &&
                dbDataReader.GetName(24) == dcDummyInfoDokumentInfoColumn &&
                dbDataReader.GetName(25) == dcFilePathDokumentInfoColumn &&
                dbDataReader.GetName(26) == dlFeaturesDokumentInfoColumn &&
                dbDataReader.GetName(27) == timestampDokumentInfoColumn &&
                dbDataReader.GetName(28) == dcDMSKeyDokumentInfoColumn &&
                dbDataReader.GetName(29) == dlEncryptionDokumentInfoColumn;
        }

        /// <summary>
        ///     Creates a new DokumentInfo watcher wich traces all transactions for the Poco DokumentInfoPoco in DokumentInfo. This
        ///     wiil be used for the client repository.
        /// </summary>
        /// <returns>
        ///     An watcher wich traces all transactions for the Poco DokumentInfoPoco in DokumentInfo.
        /// </returns>
        public WatcherBase<DokumentInfoPoco> CreateDokumentInfoWatcher()
        {
            // Each call creates a new watcher, handing it the service locator and
            // CreateNewDokumentInfoPoco as a method-group delegate the watcher can use to create
            // pocos.
            return new DokumentInfoWatcher(this.ServiceLocator, this.CreateNewDokumentInfoPoco);
        }







        /// <summary>
        ///     Gets the database table column information of DokumentInfo.
        /// </summary>
        public IDatabaseTableColumnInformation GetDokumentInfoDatabaseTableColumnInformation
        {
            // Builds the map on first access and returns the cached instance afterwards, so
            // changes made to the returned object's Columns are seen by all later callers of this
            // property on the same data layer instance.
            get
            {
                // A null field means the map has not been built yet for this instance.
                if (this._DokumentInfoDatabaseTableColumnInformation == null)
                {
                    // The table name is set first; the 30 column entries follow in the same order
                    // as the column constants.
                    this._DokumentInfoDatabaseTableColumnInformation = new DatabaseTableColumnInformation
                    {
                        TableName =  DokumentInfoTableName
                    };

                    // Each entry is keyed by the bare column name, while ColumnName holds the
                    // bracketed form used in SQL, here [DI_Id]; DI_Id is described as a
                    // non-nullable Int32 with SqlDbType.Int.
                    this._DokumentInfoDatabaseTableColumnInformation.Columns.Add(
                        "DI_Id",
                                        new DatabaseColumnInformation
                                        {
                                            ColumnName = "[" + DI_IdDokumentInfoColumn + "]",
                                            DataType = DbType.Int32,
                                            IsNullable =  false,
                                            SqlDataType = SqlDbType.Int
                                        });

                    // Zt_Id and Ps_Id share the Int32/Int mapping of DI_Id but are marked
                    // nullable.
                    this._DokumentInfoDatabaseTableColumnInformation.Columns.Add(
                        "Zt_Id",
                                        new DatabaseColumnInformation
                                        {
                                            ColumnName = "[" + Zt_IdDokumentInfoColumn + "]",
                                            DataType = DbType.Int32,
                                            IsNullable =  true,
                                            SqlDataType = SqlDbType.Int
                                        });

                    this._DokumentInfoDatabaseTableColumnInformation.Columns.Add(
                        "Ps_Id",
                                        new DatabaseColumnInformation
                                        {
                                            ColumnName = "[" + Ps_IdDokumentInfoColumn + "]",
                                            DataType = DbType.Int32,
                                            IsNullable =  true,
                                            SqlDataType = SqlDbType.Int
                                        });

                    // NText columns are described with DbType.String, so their values are handled
                    // as .NET strings while the SQL type stays NText.
                    this._DokumentInfoDatabaseTableColumnInformation.Columns.Add(
                        "DI_DocInfo",
                                        new DatabaseColumnInformation
                                        {
                                            ColumnName = "[" + DI_DocInfoDokumentInfoColumn + "]",
                                            DataType = DbType.String,
                                            IsNullable =  true,
                                            SqlDataType = SqlDbType.NText
                                        });

                    // The creator and creation-date columns are both non-nullable, unlike the
                    // edited, opened and printed pairs that follow, which all allow null.
                    this._DokumentInfoDatabaseTableColumnInformation.Columns.Add(
                        "DI_AngelegtDurch",
                                        new DatabaseColumnInformation
                                        {
                                            ColumnName = "[" + DI_AngelegtDurchDokumentInfoColumn + "]",
                                            DataType = DbType.Int32,
                                            IsNullable =  false,
                                            SqlDataType = SqlDbType.Int
                                        });

                    // Date columns are mapped to DbType.DateTime and SqlDbType.DateTime.
                    this._DokumentInfoDatabaseTableColumnInformation.Columns.Add(
                        "DI_AngelegtAm",
                                        new DatabaseColumnInformation
                                        {
                                            ColumnName = "[" + DI_AngelegtAmDokumentInfoColumn + "]",
                                            DataType = DbType.DateTime,
                                            IsNullable =  false,
                                            SqlDataType = SqlDbType.DateTime
                                        });

                    this._DokumentInfoDatabaseTableColumnInformation.Columns.Add(
                        "DI_BearbeitetDurch",
                                        new DatabaseColumnInformation
                                        {
                                            ColumnName = "[" + DI_BearbeitetDurchDokumentInfoColumn + "]",
                                            DataType = DbType.Int32,
                                            IsNullable =  true,
                                            SqlDataType = SqlDbType.Int
                                        });

                    this._DokumentInfoDatabaseTableColumnInformation.Columns.Add(
                        "DI_BearbeitetAm",
                                        new DatabaseColumnInformation
                                        {
                                            ColumnName = "[" + DI_BearbeitetAmDokumentInfoColumn + "]",
                                            DataType = DbType.DateTime,
                                            IsNullable =  true,
                                            SqlDataType = SqlDbType.DateTime
                                        });

                    this._DokumentInfoDatabaseTableColumnInformation.Columns.Add(
                        "DI_GeoeffnetDurch",
                                        new DatabaseColumnInformation
                                        {
                                            ColumnName = "[" + DI_GeoeffnetDurchDokumentInfoColumn + "]",
                                            DataType = DbType.Int32,
                                            IsNullable =  true,
                                            SqlDataType = SqlDbType.Int
                                        });

                    this._DokumentInfoDatabaseTableColumnInformation.Columns.Add(
                        "DI_GeoeffnetAm",
                                        new DatabaseColumnInformation
                                        {
                                            ColumnName = "[" + DI_GeoeffnetAmDokumentInfoColumn + "]",
                                            DataType = DbType.DateTime,
                                            IsNullable =  true,
                                            SqlDataType = SqlDbType.DateTime
                                        });

                    this._DokumentInfoDatabaseTableColumnInformation.Columns.Add(
                        "DI_GedrucktDurch",
                                        new DatabaseColumnInformation
                                        {
                                            ColumnName = "[" + DI_GedrucktDurchDokumentInfoColumn + "]",
                                            DataType = DbType.Int32,
                                            IsNullable =  true,
                                            SqlDataType = SqlDbType.Int
                                        });

                    this._DokumentInfoDatabaseTableColumnInformation.Columns.Add(
                        "DI_GedrucktAm",
                                        new DatabaseColumnInformation
                                        {
                                            ColumnName = "[" + DI_GedrucktAmDokumentInfoColumn + "]",
                                            DataType = DbType.DateTime,
                                            IsNullable =  true,
                                            SqlDataType = SqlDbType.DateTime
                                        });

                    // DI_Status is mapped to Int16/SmallInt rather than Int32/Int, so condition
                    // values for it are described as 16-bit integers.
                    this._DokumentInfoDatabaseTableColumnInformation.Columns.Add(
                        "DI_Status",
                                        new DatabaseColumnInformation
                                        {
                                            ColumnName = "[" + DI_StatusDokumentInfoColumn + "]",
                                            DataType = DbType.Int16,
                                            IsNullable =  true,
                                            SqlDataType = SqlDbType.SmallInt
                                        });

                    this._DokumentInfoDatabaseTableColumnInformation.Columns.Add(
                        "DI_PrntOptText",
                                        new DatabaseColumnInformation
                                        {
                                            ColumnName = "[" + DI_PrntOptTextDokumentInfoColumn + "]",
                                            DataType = DbType.String,
                                            IsNullable =  true,
                                            SqlDataType = SqlDbType.NText
                                        });

                    this._DokumentInfoDatabaseTableColumnInformation.Columns.Add(
                        "DI_PrntOptGenText",
                                        new DatabaseColumnInformation
                                        {
                                            ColumnName = "[" + DI_PrntOptGenTextDokumentInfoColumn + "]",
                                            DataType = DbType.String,
                                            IsNullable =  true,
                                            SqlDataType = SqlDbType.NText
                                        });

                    // DI_PropShowOnStart, DI_NichtLoeschbar and DI_NichtVortragbar are all
                    // non-nullable SmallInt columns.
                    this._DokumentInfoDatabaseTableColumnInformation.Columns.Add(
                        "DI_PropShowOnStart",
                                        new DatabaseColumnInformation
                                        {
                                            ColumnName = "[" + DI_PropShowOnStartDokumentInfoColumn + "]",
                                            DataType = DbType.Int16,
                                            IsNullable =  false,
                                            SqlDataType = SqlDbType.SmallInt
                                        });

                    this._DokumentInfoDatabaseTableColumnInformation.Columns.Add(
                        "DI_NichtLoeschbar",
                                        new DatabaseColumnInformation
                                        {
                                            ColumnName = "[" + DI_NichtLoeschbarDokumentInfoColumn + "]",
                                            DataType = DbType.Int16,
                                            IsNullable =  false,
                                            SqlDataType = SqlDbType.SmallInt
                                        });

                    this._DokumentInfoDatabaseTableColumnInformation.Columns.Add(
                        "DI_NichtVortragbar",
                                        new DatabaseColumnInformation
                                        {
                                            ColumnName = "[" + DI_NichtVortragbarDokumentInfoColumn + "]",
                                            DataType = DbType.Int16,
                                            IsNullable =  false,
                                            SqlDataType = SqlDbType.SmallInt
                                        });

                    this._DokumentInfoDatabaseTableColumnInformation.Columns.Add(
                        "DI_AktBuchMonat",
                                        new DatabaseColumnInformation
                                        {
                                            ColumnName = "[" + DI_AktBuchMonatDokumentInfoColumn + "]",
                                            DataType = DbType.Int32,
                                            IsNullable =  true,
                                            SqlDataType = SqlDbType.Int
                                        });

                    this._DokumentInfoDatabaseTableColumnInformation.Columns.Add(
                        "dlIconNr",
                                        new DatabaseColumnInformation
                                        {
                                            ColumnName = "[" + dlIconNrDokumentInfoColumn + "]",
                                            DataType = DbType.Int32,
                                            IsNullable =  true,
                                            SqlDataType = SqlDbType.Int
                                        });

                    this._DokumentInfoDatabaseTableColumnInformation.Columns.Add(
                        "dlParentDocID",
                                        new DatabaseColumnInformation
                                        {
                                            ColumnName = "[" + dlParentDocIDDokumentInfoColumn + "]",
                                            DataType = DbType.Int32,
                                            IsNullable =  true,
                                            SqlDataType = SqlDbType.Int
                                        });

                    // dcZustand is the first NVarChar column in the map; no length is recorded in
                    // its DatabaseColumnInformation.
                    this._DokumentInfoDatabaseTableColumnInformation.Columns.Add(
                        "dcZustand",
                                        new DatabaseColumnInformation
                                        {
                                            ColumnName = "[" + dcZustandDokumentInfoColumn + "]",
                                            DataType = DbType.String,
                                            IsNullable =  true,
                                            SqlDataType = SqlDbType.NVarChar
                                        });

                    // DokV_ID is a non-nullable Int32/Int column.
                    this._DokumentInfoDatabaseTableColumnInformation.Columns.Add(
                        "DokV_ID",
                                        new DatabaseColumnInformation
                                        {
                                            ColumnName = "[" + DokV_IDDokumentInfoColumn + "]",
                                            DataType = DbType.Int32,
                                            IsNullable =  false,
                                            SqlDataType = SqlDbType.Int
                                        });

                    this._DokumentInfoDatabaseTableColumnInformation.Columns.Add(
                        "flZustKanzlei",
                                        new DatabaseColumnInformation
                                        {
                                            ColumnName = "[" + flZustKanzleiDokumentInfoColumn + "]",
                                            DataType = DbType.Int32,
                                            IsNullable =  true,
                                            SqlDataType = SqlDbType.Int
                                        });

                    this._DokumentInfoDatabaseTableColumnInformation.Columns.Add(
                        "dcDummyInfo",
                                        new DatabaseColumnInformation
                                        {
                                            ColumnName = "[" + dcDummyInfoDokumentInfoColumn + "]",
                                            DataType = DbType.String,
                                            IsNullable =  true,
                                            SqlDataType = SqlDbType.NVarChar
                                        });

                    this._DokumentInfoDatabaseTableColumnInformation.Columns.Add(
                        "dcFilePath",
                                        new DatabaseColumnInformation
                                        {
                                            ColumnName = "[" + dcFilePathDokumentInfoColumn + "]",
                                            DataType = DbType.String,
                                            IsNullable =  true,
                                            SqlDataType = SqlDbType.NVarChar
                                        });

                    this._DokumentInfoDatabaseTableColumnInformation.Columns.Add(
                        "dlFeatures",
                                        new DatabaseColumnInformation
                                        {
                                            ColumnName = "[" + dlFeaturesDokumentInfoColumn + "]",
                                            DataType = DbType.Int32,
                                            IsNullable =  false,
                                            SqlDataType = SqlDbType.Int
                                        });

                    // The timestamp column uses SqlDbType.Timestamp with DbType.Binary, which in
                    // SQL Server is a database-generated row-version value rather than a date or
                    // time; it is marked non-nullable.
                    this._DokumentInfoDatabaseTableColumnInformation.Columns.Add(
                        "timestamp",
                                        new DatabaseColumnInformation
                                        {
                                            ColumnName = "[" + timestampDokumentInfoColumn + "]",
                                            DataType = DbType.Binary,
                                            IsNullable =  false,
                                            SqlDataType = SqlDbType.Timestamp
                                        });

                    // dcDMSKey is the only column mapped to VarChar instead of NVarChar, so it is
                    // described as a non-Unicode string.
                    this._DokumentInfoDatabaseTableColumnInformation.Columns.Add(
                        "dcDMSKey",
                                        new DatabaseColumnInformation
                                        {
                                            ColumnName = "[" + dcDMSKeyDokumentInfoColumn + "]",
                                            DataType = DbType.String,
                                            IsNullable =  true,
                                            SqlDataType = SqlDbType.VarChar
                                        });

                    // Of the 30 columns, 10 are declared non-nullable: DI_Id, DI_AngelegtDurch,
                    // DI_AngelegtAm, DI_PropShowOnStart, DI_NichtLoeschbar, DI_NichtVortragbar,
                    // DokV_ID, dlFeatures, timestamp and dlEncryption.
                    this._DokumentInfoDatabaseTableColumnInformation.Columns.Add(
                        "dlEncryption",
                                        new DatabaseColumnInformation
                                        {
                                            ColumnName = "[" + dlEncryptionDokumentInfoColumn + "]",
                                            DataType = DbType.Int32,
                                            IsNullable =  false,
                                            SqlDataType = SqlDbType.Int
                                        });
                }
                // Returns the same instance on every call after the first one built it.
                return this._DokumentInfoDatabaseTableColumnInformation;
            }
        }





        /// <summary>
        ///     Generates the permission sql statement for the table DokumentInfo.
        /// </summary>
        /// <returns>A sql statement if the user has not access to all data in DokumentInfo otherwise an empty string.</returns>
        private string GeneratePermissionSqlDokumentInfo()
        {
            // Returning an empty string means that, with permissions included,
            // GetDokumentInfoFilterCondition leaves a non-empty filter condition unchanged and
            // turns an empty one into null.
            return string.Empty;
        }

        /// <summary>
        /// Gets the filter condition for DokumentInfo by a given filter template poco.
        /// </summary>
        /// <param name="connection">The current database connection.</param>
        /// <param name="filterTemplate">The filter template poco containing all filter conditions.</param>
        /// <param name="includePermissions">if set to <c>true</c> permission query will be appended (if avaiable).</param>
        /// <returns>The sql database condition result, or null if no condition is available.</returns>
        public DatabaseConditionResult GetDokumentInfoFilterCondition(IDatabaseConnection connection, DokumentInfoPoco filterTemplate, bool includePermissions = true)
        {
            // A null template yields no condition, and the query builders treat a null result as a
            // query without WHERE clause or parameters.
            if (filterTemplate == null)
            {
                return null;
            }
            // The poco is used through its IFilterConditions interface, whose FilterConditions
            // property supplies the conditions to translate.
            IFilterConditions filterConditions = filterTemplate;
            if (filterConditions == null)
            {
                return null;
            }
            // The column-information map lets the creator match each condition to its bracketed
            // column name and database type; the connection and SetCustomConditionParameter are
            // handed over as well, and the result carries the SQL condition text and its
            // DbParameter set.
            DatabaseConditionResult result = DatabaseConditionCreator.CreateDatabaseCondition(
                filterConditions.FilterConditions,
                GetDokumentInfoDatabaseTableColumnInformation,
                connection,
                SetCustomConditionParameter);

            // A null result from the creator is passed on as null, meaning no filter.
            if (result == null)
            {
                return null;
            }
            // Errors reported by the creator are raised as an exception instead of returning a
            // partial condition, so a filter the creator rejects does not run as a query.
            if (result.HasErrors)
            {
                throw result.Error.CreateFaultException();
            }

            // With includePermissions false, the creator's condition is returned unchanged.
            if (includePermissions)
            {
                var permissionCondition = GeneratePermissionSqlDokumentInfo();
                // When both parts exist they are joined with AND, permission text first; with the
                // current empty permission string the Format call yields just the filter
                // condition, so a condition text C stays C.
                if (!string.IsNullOrEmpty(result.Condition))
                {
                    result.Condition = string.Format("{0}{1}{2}", permissionCondition, string.IsNullOrEmpty(permissionCondition) ? "" : " AND ", result.Condition);
                }
                else
                {
                    // Without filter text, Condition becomes the permission text or, when that is
                    // empty too, null, which the query builders read as no WHERE clause.
                    result.Condition = string.IsNullOrEmpty(permissionCondition) ? null : permissionCondition;
                }
            }
            // The same result object is returned, with Condition possibly rewritten above.
            return result;
        }
        #region GetDokumentInfoByTemplate


        /// <summary>
        ///     Gets all DokumentInfo by a filter template.
        /// </summary>
        /// <param name="template">The template for the current filter.</param>
        /// <returns>A list of DokumentInfo.</returns>
        public IEnumerable<DokumentInfoPoco> GetDokumentInfoByTemplate(DokumentInfoPoco template)
        {
            // Opens a new connection for this single query and delegates to the connection
            // overload; ExceptionManager.Process wraps the call and is given an empty sequence as
            // its second argument.
            return ExceptionManager.Process(() =>
            {
                // The using block disposes the connection after the overload returns, which works
                // because that overload has already copied its rows into a list.
                using (var connection = this.DatabaseConnectionsManager.CreateConnection())
                {
                    // The template is passed through unchanged, so it controls both the selected
                    // columns and the filter.
                    return this.GetDokumentInfoByTemplate(connection, template);
                }
            }, Enumerable.Empty<DokumentInfoPoco>());
        }





        /// <summary>
        ///     Gets all DokumentInfo by a filter template.
        /// </summary>
        /// <param name="connection">The current database connection.</param>
        /// <param name="template">The template for the current filter.</param>
        /// <returns>A list of DokumentInfo.</returns>
        public IEnumerable<DokumentInfoPoco> GetDokumentInfoByTemplate(IDatabaseConnection connection, DokumentInfoPoco template)
        {
            // Works on a caller-supplied connection and does not dispose it, so several calls can
            // share one connection.
            return ExceptionManager.Process(() =>
            {
                // Permissions are always included here.
                var sqlCondition = GetDokumentInfoFilterCondition(connection, template, true);

                // A null result or an empty condition gives no WHERE clause; otherwise the text
                // starts with a space because the format string below joins table, join and
                // condition without separators.
                string cmdCondition = sqlCondition == null
                        ? ""
                        : string.IsNullOrEmpty(sqlCondition.Condition)
                                ? ""
                                : string.Format(" WHERE {0}", sqlCondition.Condition);

                // The placeholders take the template's columns, then the table name,
                // DokumentInfoJoin and the optional WHERE text; DokumentInfoJoin follows the table
                // name directly, so any text it holds needs its own leading space. An empty column
                // list from the template is inserted as it is.
                string cmdStr = string.Format(@"SELECT {0} FROM {1}{2}{3}",
                    GetDokumentInfoDefaulSqlColumsFromTemplate(template), DokumentInfoTableName, DokumentInfoJoin, cmdCondition);


                
                // Parameters are passed only when a condition result exists; the reader is
                // disposed at the end of the using block.
                using (DbDataReader dataReader = connection.ExecuteReader(cmdStr, CommandType.Text, CommandBehavior.Default, sqlCondition == null ? null : sqlCondition.DbParameter))
                {
                    // GetAllByTemplate reads the rows with CreateNewDokumentInfoPocoByTemplate as
                    // the per-row factory and the template, which also decided which columns the
                    // query selected.
                    var reader = GetAllByTemplate(dataReader, template, this.CreateNewDokumentInfoPocoByTemplate);
                    // ToList forces every row to be read while the reader is still open; returning
                    // the lazy sequence would leave enumeration until after the reader and, in the
                    // overload above, the connection were disposed.
                    return reader.ToList();
                }
            }, Enumerable.Empty<DokumentInfoPoco>());
        }


        /// <summary>
        ///     Gets all DokumentInfo by a filter template.
        /// </summary>
        /// <param name="template">The template for the current filter.</param>
        /// <param name="extendedDataAction">An extended action it is possible to change the extended data.</param>
        /// <param name="extendedDataContext">The extended data context.</param>
        /// <returns>A stream of DokumentInfo.</returns>
        public Stream GetDokumentInfoByTemplateAsStream(DokumentInfoPoco template, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            // Returns a stream that serializes DokumentInfo pocos instead of a list; the fallback
            // is written as (Stream)null because a bare null gives the generic Process call no
            // type to infer.
            return ExceptionManager.Process(() =>
            {
                // The stream object is resolved from the service locator; no connection is opened
                // in this method, since the command text is produced by the callback below from a
                // connection the stream object supplies.
                var asyncSerializePocoStream = this.ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                // InitializeByTemplate receives the command callback, command type and behaviour,
                // a row factory that casts its second argument to DokumentInfoPoco, the optional
                // extended-data action and context, and finally the template itself.
                asyncSerializePocoStream.InitializeByTemplate(
                    (connection) =>
                    {
                        // The filter condition is built inside the callback because it needs the
                        // connection passed into it.
                        var sqlCondition = GetDokumentInfoFilterCondition(connection, template, true);

                        // Same rule as the list query: no WHERE text for a null result or empty
                        // condition, and a leading space otherwise.
                        string cmdCondition = sqlCondition == null
                            ? ""
                            : string.IsNullOrEmpty(sqlCondition.Condition)
                                ? ""
                                : string.Format(" WHERE {0}", sqlCondition.Condition);

                        // Two statements in one batch: the first counts rows with the same FROM,
                        // join and WHERE text, so the count matches what the second returns; the
                        // second selects the template's columns and appends OPTION (FAST 100), a
                        // SQL Server hint that favours returning the first 100 rows quickly.
                        // Placeholder {4} receives that hint, after the WHERE text.
                        string cmdStr = string.Format(@"SELECT COUNT_BIG(*) FROM {1}{2}{3}; SELECT {0} FROM {1}{2}{3}{4}",
                            GetDokumentInfoDefaulSqlColumsFromTemplate(template), DokumentInfoTableName, DokumentInfoJoin, cmdCondition, " OPTION (FAST 100)");

                        // The command text and the condition's parameters travel together; both
                        // statements use the one parameter set, since they contain the same
                        // condition.
                        return Tuple.Create(cmdStr, sqlCondition == null ? null : sqlCondition.DbParameter);
                    },
                    CommandType.Text, CommandBehavior.Default,
                    (r, p) => this.CreateNewDokumentInfoPocoByTemplate(r, (DokumentInfoPoco) p), extendedDataAction, extendedDataContext, template);


                // The initialized stream object itself is the return value.
                return asyncSerializePocoStream;
            }, (Stream)null);
        }


        #endregion



        #region GetAllByDokumentInfoDI_Id

        /// <summary>
        ///     Gets all DokumentInfo by DI_Id.
        /// </summary>
        /// <param name="dI_Id">The DI_Id.</param>
        /// <returns>A list of DokumentInfo.</returns>
        public IEnumerable<DokumentInfoPoco> GetAllDokumentInfo(int dI_Id)
        {
            // Opens a dedicated connection and delegates to the connection overload with the same
            // DI_Id, passing an empty sequence as the second argument to Process.
            return ExceptionManager.Process(() =>
            {
                // The connection lives only for this call and is disposed when the delegated
                // overload returns.
                using (var connection = this.DatabaseConnectionsManager.CreateConnection())
                {
                    return this.GetAllDokumentInfo(connection, dI_Id);
                }
            }, Enumerable.Empty<DokumentInfoPoco>());
        }

        #endregion


        #endregion


    }

}
