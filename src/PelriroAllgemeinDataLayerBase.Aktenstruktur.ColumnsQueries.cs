/*
 * Maps rows of the Aktenstruktur table to AktenstrukturPoco objects and builds the SQL that reads
 * them, either with every column or with only the properties a template marks valid. A template
 * drives three steps that must agree: GetAktenstrukturFilterCondition turns its filter conditions
 * into a WHERE clause using the cached column metadata,
 * GetAktenstrukturDefaulSqlColumsFromTemplate builds the select list, and
 * CreateNewAktenstrukturPocoByTemplate reads back exactly those columns. The list readers come in
 * pairs: one opens and disposes its own connection, and the other runs on a connection the caller
 * supplies. Each is wrapped in ExceptionManager.Process with an empty sequence as its second
 * argument. GetAktenstrukturByTemplateAsStream hands its query to an AsyncSerializePocoStream
 * instead of reading rows itself.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text;
using Daltetec.Framework.Server.Core.Infrastructure;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Shared.Core.BasicServices;
using Daltetec.Pelriro.Shared.Core.Allgemein;

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    public abstract partial class PelriroAllgemeinDataLayerBase
    {
        #region AktenstrukturDataAccess

        #region IDataLayer Members

        /// <summary>
        /// Reads all 18 Aktenstruktur columns by name from the current row. Because lookups are by
        /// name, the reader's column order does not matter, but every column must be present.
        /// Columns declared nullable in the metadata below are read with the nullable getters,
        /// except dmProperties, which is read with GetString.
        /// </summary>
        protected AktenstrukturPoco CreateNewAktenstrukturPoco(DbDataReader dbDataReader)
        {
            return new AktenstrukturPoco
                                {
                                    AS_Id = dbDataReader.GetInt32("AS_Id"),
                                    Akt_Id = dbDataReader.GetInt32("Akt_Id"),
                                    DI_Id = dbDataReader.GetNullableInt32("DI_Id"),
                                    Zt_Id = dbDataReader.GetNullableInt32("Zt_Id"),
                                    DokV_Id = dbDataReader.GetNullableInt32("DokV_Id"),
                                    Reg_Id = dbDataReader.GetNullableInt32("Reg_Id"),
                                    App_Id = dbDataReader.GetNullableInt32("App_Id"),
                                    AS_Text = dbDataReader.GetString("AS_Text"),
                                    AS_Link = dbDataReader.GetInt16("AS_Link"),
                                    AS_ParentId = dbDataReader.GetNullableInt32("AS_ParentId"),
                                    AS_SortNr = dbDataReader.GetInt32("AS_SortNr"),
                                    AS_System = dbDataReader.GetInt16("AS_System"),
                                    dmProperties = dbDataReader.GetString("dmProperties"),
                                    flRegTree = dbDataReader.GetNullableInt32("flRegTree"),
                                    FilterGroupId = dbDataReader.GetNullableGuid("FilterGroupId"),
                                    ReleaseType = dbDataReader.GetInt32("ReleaseType"),
                                    ReleaseId = dbDataReader.GetNullableGuid("ReleaseId"),
                                    AS_LinkSourceId = dbDataReader.GetNullableInt32("AS_LinkSourceId"),
                                };
        }

        /// <summary>
        /// Builds a poco holding only the properties the template flags as valid. It must see the
        /// same flags that GetAktenstrukturDefaulSqlColumsFromTemplate used for the SELECT list,
        /// because any other column is not in the reader.
        /// </summary>
        protected AktenstrukturPoco CreateNewAktenstrukturPocoByTemplate(DbDataReader dbDataReader, AktenstrukturPoco template)
        {
            // Without a template or its ValidProperties set there is nothing to filter by, so the
            // code falls through to the full read at the end.
            if (template != null && template.ValidProperties != null)
            {
                // Properties whose flag is not set keep the defaults of a freshly constructed poco
                // rather than database values.
                var result = new AktenstrukturPoco();

                // The checks follow the same column order as the select-list builder and the full
                // reader, so a column added to the table must be added in all three places.
                if (template.GetIsValidFast("AS_Id")) result.AS_Id = dbDataReader.GetInt32("AS_Id");
                if (template.GetIsValidFast("Akt_Id")) result.Akt_Id = dbDataReader.GetInt32("Akt_Id");
                if (template.GetIsValidFast("DI_Id")) result.DI_Id = dbDataReader.GetNullableInt32("DI_Id");
                if (template.GetIsValidFast("Zt_Id")) result.Zt_Id = dbDataReader.GetNullableInt32("Zt_Id");
                if (template.GetIsValidFast("DokV_Id")) result.DokV_Id = dbDataReader.GetNullableInt32("DokV_Id");
                if (template.GetIsValidFast("Reg_Id")) result.Reg_Id = dbDataReader.GetNullableInt32("Reg_Id");
                if (template.GetIsValidFast("App_Id")) result.App_Id = dbDataReader.GetNullableInt32("App_Id");
                if (template.GetIsValidFast("AS_Text")) result.AS_Text = dbDataReader.GetString("AS_Text");
                if (template.GetIsValidFast("AS_Link")) result.AS_Link = dbDataReader.GetInt16("AS_Link");
                if (template.GetIsValidFast("AS_ParentId")) result.AS_ParentId = dbDataReader.GetNullableInt32("AS_ParentId");
                if (template.GetIsValidFast("AS_SortNr")) result.AS_SortNr = dbDataReader.GetInt32("AS_SortNr");
                if (template.GetIsValidFast("AS_System")) result.AS_System = dbDataReader.GetInt16("AS_System");
                if (template.GetIsValidFast("dmProperties")) result.dmProperties = dbDataReader.GetString("dmProperties");
                if (template.GetIsValidFast("flRegTree")) result.flRegTree = dbDataReader.GetNullableInt32("flRegTree");
                if (template.GetIsValidFast("FilterGroupId")) result.FilterGroupId = dbDataReader.GetNullableGuid("FilterGroupId");
                if (template.GetIsValidFast("ReleaseType")) result.ReleaseType = dbDataReader.GetInt32("ReleaseType");
                if (template.GetIsValidFast("ReleaseId")) result.ReleaseId = dbDataReader.GetNullableGuid("ReleaseId");
                if (template.GetIsValidFast("AS_LinkSourceId")) result.AS_LinkSourceId = dbDataReader.GetNullableInt32("AS_LinkSourceId");

                return result;
            }

            // A null template, or one without ValidProperties, yields a fully populated poco,
            // matching the full column list that the select-list builder returns in that case.
            return CreateNewAktenstrukturPoco(dbDataReader);
        }

        /// <summary>
        /// Builds a comma-separated SELECT list of table-qualified, bracketed columns for every
        /// property the template flags as valid. For example, with AS_Id and AS_Text flagged it
        /// returns "{table}.[AS_Id],{table}.[AS_Text]". With no flags set it returns an empty
        /// string.
        /// </summary>
        protected static string GetAktenstrukturDefaulSqlColumsFromTemplate(AktenstrukturPoco template)
        {
            if (template != null && template.ValidProperties != null)
            {
                var sb = new StringBuilder();
                // AktenstrukturTableName is used as the qualifier so the columns stay unambiguous
                // when AktenstrukturJoin adds other tables to the FROM clause.
                var tableName = AktenstrukturTableName;

                // Every entry is written with a trailing comma. The last one is stripped after the
                // loop, which avoids tracking whether an entry is the first.
                if (template.GetIsValidFast("AS_Id")) sb.AppendFormat("{0}.[{1}],", tableName, "AS_Id");
                if (template.GetIsValidFast("Akt_Id")) sb.AppendFormat("{0}.[{1}],", tableName, "Akt_Id");
                if (template.GetIsValidFast("DI_Id")) sb.AppendFormat("{0}.[{1}],", tableName, "DI_Id");
                if (template.GetIsValidFast("Zt_Id")) sb.AppendFormat("{0}.[{1}],", tableName, "Zt_Id");
                if (template.GetIsValidFast("DokV_Id")) sb.AppendFormat("{0}.[{1}],", tableName, "DokV_Id");
                if (template.GetIsValidFast("Reg_Id")) sb.AppendFormat("{0}.[{1}],", tableName, "Reg_Id");
                if (template.GetIsValidFast("App_Id")) sb.AppendFormat("{0}.[{1}],", tableName, "App_Id");
                if (template.GetIsValidFast("AS_Text")) sb.AppendFormat("{0}.[{1}],", tableName, "AS_Text");
                if (template.GetIsValidFast("AS_Link")) sb.AppendFormat("{0}.[{1}],", tableName, "AS_Link");
                if (template.GetIsValidFast("AS_ParentId")) sb.AppendFormat("{0}.[{1}],", tableName, "AS_ParentId");
                if (template.GetIsValidFast("AS_SortNr")) sb.AppendFormat("{0}.[{1}],", tableName, "AS_SortNr");
                if (template.GetIsValidFast("AS_System")) sb.AppendFormat("{0}.[{1}],", tableName, "AS_System");
                if (template.GetIsValidFast("dmProperties")) sb.AppendFormat("{0}.[{1}],", tableName, "dmProperties");
                if (template.GetIsValidFast("flRegTree")) sb.AppendFormat("{0}.[{1}],", tableName, "flRegTree");
                if (template.GetIsValidFast("FilterGroupId")) sb.AppendFormat("{0}.[{1}],", tableName, "FilterGroupId");
                if (template.GetIsValidFast("ReleaseType")) sb.AppendFormat("{0}.[{1}],", tableName, "ReleaseType");
                if (template.GetIsValidFast("ReleaseId")) sb.AppendFormat("{0}.[{1}],", tableName, "ReleaseId");
                if (template.GetIsValidFast("AS_LinkSourceId")) sb.AppendFormat("{0}.[{1}],", tableName, "AS_LinkSourceId");

                string result = sb.ToString().Trim();

                // The length check keeps Remove from running on an empty string when no property
                // was flagged.
                if (result.Length > 0 && result.EndsWith(","))
                    result = result.Remove(result.Length - 1);

                return result;
            }

            // Without a usable template, the predefined full column list is returned. It pairs
            // with the full read in CreateNewAktenstrukturPoco.
            return AktenstrukturDefaulSqlColums;
        }

        /// <summary>
        /// Checks that the reader's first 18 columns carry the Aktenstruktur names in exactly the
        /// declared order. Further columns after them, for example from a join, are tolerated.
        /// </summary>
        protected static bool IsAktenstruktur(DbDataReader dbDataReader)
        {
            // FieldCount > 17 means at least 18 columns. It is tested first, so the GetName calls
            // for indexes 0 to 17 are only reached when those columns exist.
            return (dbDataReader.FieldCount > 17
                    && dbDataReader.GetName(0) == "AS_Id"
                    && dbDataReader.GetName(1) == "Akt_Id"
                    && dbDataReader.GetName(2) == "DI_Id"
                    && dbDataReader.GetName(3) == "Zt_Id"
                    && dbDataReader.GetName(4) == "DokV_Id"
                    && dbDataReader.GetName(5) == "Reg_Id"
                    && dbDataReader.GetName(6) == "App_Id"
                    && dbDataReader.GetName(7) == "AS_Text"
                    && dbDataReader.GetName(8) == "AS_Link"
                    && dbDataReader.GetName(9) == "AS_ParentId"
                    && dbDataReader.GetName(10) == "AS_SortNr"
                    && dbDataReader.GetName(11) == "AS_System"
                    && dbDataReader.GetName(12) == "dmProperties"
                    && dbDataReader.GetName(13) == "flRegTree"
                    && dbDataReader.GetName(14) == "FilterGroupId"
                    && dbDataReader.GetName(15) == "ReleaseType"
                    && dbDataReader.GetName(16) == "ReleaseId"
                    && dbDataReader.GetName(17) == "AS_LinkSourceId");
        }
        #endregion

        #region IAktenstrukturDataLayer Members

        /// <summary>
        /// The watcher is given the full-row factory, so the rows it materialises always have every
        /// property filled, never a template subset.
        /// </summary>
        public WatcherBase<AktenstrukturPoco> CreateAktenstrukturWatcher()
        {
            return new AktenstrukturWatcher(ServiceLocator, CreateNewAktenstrukturPoco);
        }

    
        #region DatabaseTableColumnInformation

        /// <summary>
        /// Lazily builds the column metadata used by DatabaseConditionCreator to turn filter
        /// conditions into SQL. Keys are the plain property names, while ColumnName holds the
        /// bracketed SQL identifier. Each entry's DbType and SqlDbType describe how parameter
        /// values for that column are typed.
        /// </summary>
        public IDatabaseTableColumnInformation GetAktenstrukturDatabaseTableColumnInformation
        {
            get
            {
                // The metadata is built on first access and then reused from the field for every
                // later call.
                if (_AktenstrukturDatabaseTableColumnInformation == null)
                {
                    // The instance is stored in the field before its columns are added, and all 18
                    // columns are filled before the getter returns.
                    _AktenstrukturDatabaseTableColumnInformation = new DatabaseTableColumnInformation();
                    _AktenstrukturDatabaseTableColumnInformation.TableName = AktenstrukturTableName;
                    _AktenstrukturDatabaseTableColumnInformation.Columns.Add("AS_Id", new DatabaseColumnInformation
                    {
                        ColumnName = "[AS_Id]",
                        DataType = DbType.Int32,
                        IsNullable = false,
                        SqlDataType = SqlDbType.Int
                    });

                    _AktenstrukturDatabaseTableColumnInformation.Columns.Add("Akt_Id", new DatabaseColumnInformation
                    {
                        ColumnName = "[Akt_Id]",
                        DataType = DbType.Int32,
                        IsNullable = false,
                        SqlDataType = SqlDbType.Int
                    });

                    _AktenstrukturDatabaseTableColumnInformation.Columns.Add("DI_Id", new DatabaseColumnInformation
                    {
                        ColumnName = "[DI_Id]",
                        DataType = DbType.Int32,
                        IsNullable = true,
                        SqlDataType = SqlDbType.Int
                    });

                    _AktenstrukturDatabaseTableColumnInformation.Columns.Add("Zt_Id", new DatabaseColumnInformation
                    {
                        ColumnName = "[Zt_Id]",
                        DataType = DbType.Int32,
                        IsNullable = true,
                        SqlDataType = SqlDbType.Int
                    });

                    _AktenstrukturDatabaseTableColumnInformation.Columns.Add("DokV_Id", new DatabaseColumnInformation
                    {
                        ColumnName = "[DokV_Id]",
                        DataType = DbType.Int32,
                        IsNullable = true,
                        SqlDataType = SqlDbType.Int
                    });

                    _AktenstrukturDatabaseTableColumnInformation.Columns.Add("Reg_Id", new DatabaseColumnInformation
                    {
                        ColumnName = "[Reg_Id]",
                        DataType = DbType.Int32,
                        IsNullable = true,
                        SqlDataType = SqlDbType.Int
                    });

                    _AktenstrukturDatabaseTableColumnInformation.Columns.Add("App_Id", new DatabaseColumnInformation
                    {
                        ColumnName = "[App_Id]",
                        DataType = DbType.Int32,
                        IsNullable = true,
                        SqlDataType = SqlDbType.Int
                    });

                    // AS_Text is declared non-nullable NVarChar, which matches the GetString read
                    // used for it in both poco factories.
                    _AktenstrukturDatabaseTableColumnInformation.Columns.Add("AS_Text", new DatabaseColumnInformation
                    {
                        ColumnName = "[AS_Text]",
                        DataType = DbType.String,
                        IsNullable = false,
                        SqlDataType = SqlDbType.NVarChar
                    });

                    _AktenstrukturDatabaseTableColumnInformation.Columns.Add("AS_Link", new DatabaseColumnInformation
                    {
                        ColumnName = "[AS_Link]",
                        DataType = DbType.Int16,
                        IsNullable = false,
                        SqlDataType = SqlDbType.SmallInt
                    });

                    _AktenstrukturDatabaseTableColumnInformation.Columns.Add("AS_ParentId", new DatabaseColumnInformation
                    {
                        ColumnName = "[AS_ParentId]",
                        DataType = DbType.Int32,
                        IsNullable = true,
                        SqlDataType = SqlDbType.Int
                    });

                    _AktenstrukturDatabaseTableColumnInformation.Columns.Add("AS_SortNr", new DatabaseColumnInformation
                    {
                        ColumnName = "[AS_SortNr]",
                        DataType = DbType.Int32,
                        IsNullable = false,
                        SqlDataType = SqlDbType.Int
                    });

                    _AktenstrukturDatabaseTableColumnInformation.Columns.Add("AS_System", new DatabaseColumnInformation
                    {
                        ColumnName = "[AS_System]",
                        DataType = DbType.Int16,
                        IsNullable = false,
                        SqlDataType = SqlDbType.SmallInt
                    });

                    // dmProperties is the only NText column and is marked nullable.
                    _AktenstrukturDatabaseTableColumnInformation.Columns.Add("dmProperties", new DatabaseColumnInformation
                    {
                        ColumnName = "[dmProperties]",
                        DataType = DbType.String,
                        IsNullable = true,
                        SqlDataType = SqlDbType.NText
                    });

                    _AktenstrukturDatabaseTableColumnInformation.Columns.Add("flRegTree", new DatabaseColumnInformation
                    {
                        ColumnName = "[flRegTree]",
                        DataType = DbType.Int32,
                        IsNullable = true,
                        SqlDataType = SqlDbType.Int
                    });

                    _AktenstrukturDatabaseTableColumnInformation.Columns.Add("FilterGroupId", new DatabaseColumnInformation
                    {
                        ColumnName = "[FilterGroupId]",
                        DataType = DbType.Guid,
                        IsNullable = true,
                        SqlDataType = SqlDbType.UniqueIdentifier
                    });

                    _AktenstrukturDatabaseTableColumnInformation.Columns.Add("ReleaseType", new DatabaseColumnInformation
                    {
                        ColumnName = "[ReleaseType]",
                        DataType = DbType.Int32,
                        IsNullable = false,
                        SqlDataType = SqlDbType.Int
                    });

                    _AktenstrukturDatabaseTableColumnInformation.Columns.Add("ReleaseId", new DatabaseColumnInformation
                    {
                        ColumnName = "[ReleaseId]",
                        DataType = DbType.Guid,
                        IsNullable = true,
                        SqlDataType = SqlDbType.UniqueIdentifier
                    });

                    _AktenstrukturDatabaseTableColumnInformation.Columns.Add("AS_LinkSourceId", new DatabaseColumnInformation
                    {
                        ColumnName = "[AS_LinkSourceId]",
                        DataType = DbType.Int32,
                        IsNullable = true,
                        SqlDataType = SqlDbType.Int
                    });
                }

                // Later calls return the same cached instance, including any changes a caller made
                // to it.
                return _AktenstrukturDatabaseTableColumnInformation;
            }
        }
        #endregion

        /// <summary>
        /// Returns an empty string, so callers below that combine permissions with other conditions
        /// leave those conditions unchanged.
        /// </summary>
        private string GeneratePermissionSqlAktenstruktur()
        {
            string condition = "";
            return condition;
        }

        
        /// <summary>
        /// Turns the template's filter conditions into a SQL condition with its parameters. It
        /// returns null when there is nothing to filter on, and throws when condition building
        /// reports errors. GetAktenstrukturByTemplate and the stream variant treat a null result as
        /// "no WHERE clause and no parameters".
        /// </summary>
        public DatabaseConditionResult GetAktenstrukturFilterCondition(IDatabaseConnection connection, AktenstrukturPoco filterTemplate, bool includePermissions = true)
        {
            if (filterTemplate == null)
                return null;
            
            // Only templates that also implement IFilterConditions can carry filters. Any other
            // template yields null, which the callers turn into an unfiltered query.
            var filterConditions = filterTemplate as IFilterConditions;

            if (filterConditions == null)
                return null;

            // SetCustomConditionParameter is passed through as a callback, so parameters for
            // custom conditions are produced during condition building on this connection.
            DatabaseConditionResult result = DatabaseConditionCreator.CreateDatabaseCondition(filterConditions.FilterConditions,
                                                                                          GetAktenstrukturDatabaseTableColumnInformation,
                                                                                          connection,
                                                                                          SetCustomConditionParameter);
            if (result == null)
                return null;

            // Errors are turned into a fault exception instead of being returned, so callers never
            // receive a result whose condition is invalid.
            if (result.HasErrors)
                throw result.Error.CreateFaultException();

            // The permission SQL is placed before the filter condition and joined with " AND "
            // only when both are non-empty. For example, an empty permSQL and "X = @p0" give "X =
            // @p0", while "P" and "X = @p0" give "P AND X = @p0".
            if (includePermissions)
            {
                string permSQL = GeneratePermissionSqlAktenstruktur();

                if (!string.IsNullOrEmpty(result.Condition))
                {
                    result.Condition = string.Format("{0}{1}{2}", permSQL, string.IsNullOrEmpty(permSQL) ? "" : " AND ", result.Condition);
                }
                else
                {
                    // With no filter condition, the result holds the permission SQL alone. If that
                    // is also empty, Condition becomes null, and callers then build no WHERE
                    // clause.
                    result.Condition = string.IsNullOrEmpty(permSQL) ? null : permSQL;
                }
            }

            return result;
        }
        

        #region GetAktenstrukturByTemplate

        /// <summary>
        /// Opens a connection for this call only and disposes it when the query returns.
        /// </summary>
        public IEnumerable<AktenstrukturPoco> GetAktenstrukturByTemplate(AktenstrukturPoco template)
        {
            return ExceptionManager.Process(delegate
            {
                // The connection-taking overload below materialises its rows before returning, so
                // disposing the connection here does not cut off the results.
                using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAktenstrukturByTemplate(connection, template);
                }
            }, Enumerable.Empty<AktenstrukturPoco>());

        }

        /// <summary>
        /// Runs the template query on the caller's connection. The filter, the select list and the
        /// row reader are all derived from the same template, so the columns selected and the
        /// columns read agree.
        /// </summary>
        public IEnumerable<AktenstrukturPoco> GetAktenstrukturByTemplate(IDatabaseConnection connection, AktenstrukturPoco template)
        {
            return ExceptionManager.Process(delegate
            {
                DatabaseConditionResult conditions = GetAktenstrukturFilterCondition(connection, template);

                // A null result or an empty condition both produce no WHERE clause. Otherwise the
                // condition is prefixed with " WHERE ".
                string filterCondition = conditions == null ? "" : (string.IsNullOrEmpty(conditions.Condition) ? "" : string.Format(" WHERE {0}", conditions.Condition));

                // The join text is appended directly after the table name, and the filter directly
                // after the join, so AktenstrukturJoin must carry its own leading space when it is
                // not empty.
                var sql = string.Format("SELECT {0} FROM {1}{2}{3}",
                                            GetAktenstrukturDefaulSqlColumsFromTemplate(template),
                                            AktenstrukturTableName,
                                            AktenstrukturJoin,
                                            filterCondition);
                                        
                // The parameters produced with the condition are passed along, so the placeholders
                // in the WHERE clause are bound. Without conditions, no parameters are passed.
                using (DbDataReader reader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default, conditions == null ? null : conditions.DbParameter))
                {
                    // ToList reads every row while the reader and connection are still open.
                    // Returning the enumerable without it would leave reading to happen after the
                    // reader is disposed.
                    return GetAllByTemplate(reader, template, CreateNewAktenstrukturPocoByTemplate).ToList();
                }
            }, Enumerable.Empty<AktenstrukturPoco>());
        }

        /// <summary>
        /// Returns an AsyncSerializePocoStream set up to run the template query itself. No
        /// connection is opened here: the stream supplies one to the SQL-building delegate. The
        /// second argument to ExceptionManager.Process is null, so this method has no empty stream
        /// to fall back on.
        /// </summary>
        public Stream GetAktenstrukturByTemplateAsStream(AktenstrukturPoco template, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(delegate
            {
                // A new stream instance is taken from the service locator for each call and
                // returned to the caller as the Stream.
                var serp = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                // The first delegate receives the stream's connection, so the filter condition and
                // its parameters are built on the same connection that later runs the SQL.
                serp.InitializeByTemplate(delegate(IDatabaseConnection connection)
                {
                    DatabaseConditionResult conditions = GetAktenstrukturFilterCondition(connection, template);
                                                                                       
                    string filterCondition = conditions == null ? "" : (string.IsNullOrEmpty(conditions.Condition) ? "" : string.Format(" WHERE {0}", conditions.Condition));

                    // The batch first counts the matching rows with the same table, join and
                    // filter, and then selects them. As a result the count and the row set
                    // describe the same rows. OPTION (FAST 100) is added only to the second
                    // statement.
                    var sql = string.Format("SELECT COUNT_BIG(*) FROM {1}{2}{3}; SELECT {0} FROM {1}{2}{3}{4}",
                                                GetAktenstrukturDefaulSqlColumsFromTemplate(template),
                                                AktenstrukturTableName,
                                                AktenstrukturJoin,
                                                filterCondition,
                   								" OPTION (FAST 100)");

                    // A single parameter set is returned for the whole batch, serving both
                    // statements, which share the same filter placeholders.
                    return Tuple.Create(sql, conditions == null ? null : conditions.DbParameter);
                }, CommandType.Text, CommandBehavior.Default, delegate(DbDataReader r, object p)
                {
                    // The untyped second argument is cast back to AktenstrukturPoco. It is the
                    // template passed as the last argument to InitializeByTemplate, so each row is
                    // read with the same column subset the SELECT list used.
                    return CreateNewAktenstrukturPocoByTemplate(r, (AktenstrukturPoco)p);
                }, extendedDataAction, extendedDataContext, template);
                return serp;
            }, null);
        }

        #endregion

        #region GetAllAktenstruktur

        /// <summary>
        /// Opens and disposes its own connection, like the template overload above.
        /// </summary>
        public IEnumerable<AktenstrukturPoco> GetAllAktenstruktur(int aS_Id)
        {
            return ExceptionManager.Process(delegate
            {
                using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAllAktenstruktur(connection, aS_Id);
                }
            }, Enumerable.Empty<AktenstrukturPoco>());

        }

        /// <summary>
        /// Selects every column, not a template subset, for rows whose AS_Id equals the given
        /// value. The rows are ordered when GetAktenstrukturOrderBy returns a non-empty clause.
        /// </summary>
        public IEnumerable<AktenstrukturPoco> GetAllAktenstruktur(IDatabaseConnection connection, int aS_Id)
        {
            return ExceptionManager.Process(delegate
            {
                // The permission SQL is concatenated directly after the AS_Id comparison. Because
                // it is currently an empty string, nothing is added.
                string permSql = GeneratePermissionSqlAktenstruktur();
                string orderBy = GetAktenstrukturOrderBy("");

                // The same parameter name is used both in the SQL text and in the parameter passed
                // to ExecuteReader, so the two must stay identical.
                const string aS_IdParameter = "@AS_Id";

                // The comparison column is written out as [dbo].[Aktenstruktur].[AS_Id] instead of
                // being built from AktenstrukturTableName. For example, aS_Id 42 runs "... WHERE
                // [dbo].[Aktenstruktur].[AS_Id] = @AS_Id" with @AS_Id bound to 42. " ORDER BY " is
                // added only when orderBy is non-empty.
                var sql = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}",
                                            AktenstrukturDefaulSqlColums,
                                            AktenstrukturTableName,
                                            AktenstrukturJoin,
                                            " WHERE ",
                                            "[dbo].[Aktenstruktur].[AS_Id] = " + aS_IdParameter,
                                            permSql,
                                            string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ",
                                            orderBy);
                // The value is supplied through a lambda that reads aS_Id, and it is typed as
                // DbType.Int32 to match the AS_Id column metadata.
                using (DbDataReader reader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default, connection.CreateParameter(aS_IdParameter, () => aS_Id, DbType.Int32, 4, 10, 0)))
                {
                    // GetAll receives the IsAktenstruktur layout check along with the full-row
                    // factory, so it has both the column-order test and the row reader. ToList
                    // consumes the reader before it is disposed.
                    return GetAll(reader, IsAktenstruktur, CreateNewAktenstrukturPoco).ToList();
                }
            }, Enumerable.Empty<AktenstrukturPoco>());
        }
        #endregion

        #endregion

        #endregion
    }
}
