/*
 * Data-layer members for two tables. For tFinanzamt_Bankkonto, it writes rows through per-item
 * commands that return the stored rows, deletes rows by their two key columns with one prepared
 * command, and asks for a lookup id. For tFinanzamtAnsprechpartner, it maps reader rows to pocos
 * and describes the table's columns for the filter builder. It maps either all six columns or only
 * those a template marks valid. It reads rows by template or by idFaAsp, either as lists or as
 * streams that send a row count before the rows. Template reads depend on the column-list builder
 * and the template mapper checking the same valid properties, so the reader holds exactly the
 * columns the mapper reads.
 */
#pragma warning disable 1591
using Daltetec.Framework.Server.Core.Infrastructure;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Shared.Core.BasicServices;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using Daltetec.Pelriro.Shared.Core.Allgemein;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.ServiceModel;
using System.Text;

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    #region class PelriroAllgemeinDataLayerBase

    public abstract partial class PelriroAllgemeinDataLayerBase
    {
        #region FinanzamtBankkonto

        /// <summary>
        /// Universal prepared FinanzamtBankkonto insert/update method for one single FinanzamtBankkonto.
        /// </summary>
        public FinanzamtBankkontoPoco InsertOrUpdateFinanzamtBankkonto(IDatabaseConnection connection, FinanzamtBankkontoPoco poco)
        {
            // FirstOrDefault pulls results only until the first row comes back, then disposes the
            // iterator, which runs its finally block. When no row is returned, the result is null.
            return InsertOrUpdatePreparedFinanzamtBankkonto(connection, poco.AsEnumerable()).FirstOrDefault();
        }

        /// <summary>
        /// Universal prepared FinanzamtBankkonto insert/update method for a list of FinanzamtBankkonto.
        /// </summary>
        public IEnumerable<FinanzamtBankkontoPoco> InsertOrUpdatePreparedFinanzamtBankkonto(IEnumerable<FinanzamtBankkontoPoco> pocos)
        {
            // A fresh connection is opened for the whole batch and disposed when the block ends.
            using (var connection = DatabaseConnectionsManager.CreateConnection())
            {
                // ToList is required here: the called overload is a lazy iterator, so without it
                // the connection would be disposed before any command ran.
                return InsertOrUpdatePreparedFinanzamtBankkonto(connection, pocos).ToList();
            }
        }

        /// <summary>
        /// Universal prepared FinanzamtBankkonto insert/update method for a list o FinanzamtBankkonto.
        /// </summary>
        public IEnumerable<FinanzamtBankkontoPoco> InsertOrUpdatePreparedFinanzamtBankkonto(IDatabaseConnection connection, IEnumerable<FinanzamtBankkontoPoco> pocos)
        {
            // Declared outside the loop so the finally block can dispose whichever command is
            // current, including when the caller stops enumerating early.
            IDatabaseCommand preparedCommand = null;

            try
            {
                // Nothing here runs until the caller enumerates. A later item's command executes
                // only when the caller asks for more results than the earlier items produced.
                foreach (var item in pocos)
                {
                    // The command is built from each item's own valid fields, so no item reuses
                    // another item's values.
                    if (preparedCommand != null)
                    {
                        // The previous item's command is disposed before a new one replaces it, so
                        // at most one command is open at a time.
                        preparedCommand.Dispose();
                    }
                    // CreateInsertOrUpdateCommand receives the item, so the command can differ
                    // from item to item. It is prepared before any parameter value is assigned.
                    preparedCommand = CreateInsertOrUpdateCommand(connection, item);
                    preparedCommand.Prepare();
                    // A parameter is set only when the property is marked valid on the item.
                    if (item.GetIsValidFast(nameof(item.flFinanzamt)))
                    {
                        preparedCommand["@flFinanzamt"] = item.flFinanzamt;
                    }
                    if (item.GetIsValidFast(nameof(item.flBankkonto)))
                    {
                        preparedCommand["@flBankkonto"] = item.flBankkonto;
                    }
                    if (item.GetIsValidFast(nameof(item.RowVersion)))
                    {
                        preparedCommand["@RowVersion"] = item.RowVersion;
                    }
                    // The command runs on the same connection that created it, and its result rows
                    // are read back immediately.
                    using (var dbDataReader = connection.ExecuteReader(preparedCommand))
                    {
                        // ToList reads every returned row before the first one is yielded, so no
                        // read stays pending while the caller works. GetAll receives the row
                        // predicate and the row factory for tFinanzamt_Bankkonto.
                        foreach (var poco in GetAll(dbDataReader, new Predicate<DbDataReader>(IstFinanzamt_Bankkonto), CreateNewtFinanzamt_BankkontoPoco).ToList())
                        {
                            yield return poco;
                        }
                    }
                }
            }
            finally
            {
                // Runs on normal completion, on an exception, and when the enumerator is disposed
                // early, so the last command created is released.
                if (preparedCommand != null)
                {
                    preparedCommand.Dispose();
                }
            }
        }

        /// <summary>
        /// Opens its own connection for the batch. The connection overload runs eagerly, so nothing
        /// needs to be materialized here.
        /// </summary>
        public void DeletePreparedFinanzamtBankkonto(IEnumerable<FinanzamtBankkontoPoco> pocos)
        {
            using (var connection = DatabaseConnectionsManager.CreateConnection())
            {
                DeletePreparedFinanzamtBankkonto(connection, pocos);
            }
        }

        public void DeletePreparedFinanzamtBankkonto(IDatabaseConnection connection, IEnumerable<FinanzamtBankkontoPoco> pocos)
        {
            #region SQL Command
            // Rows are matched on both flBankkonto and flFinanzamt, so each poco removes only the
            // rows with its exact key pair. RowVersion is not compared.
            var sqlCommand = @"DELETE FROM [dbo].[tFinanzamt_Bankkonto]  
                           WHERE [dbo].[tFinanzamt_Bankkonto].[flBankkonto] = @flBankkonto
                             AND [dbo].[tFinanzamt_Bankkonto].[flFinanzamt] = @flFinanzamt
                            ";
            #endregion

            // Both parameters are declared once as 4-byte Int32 values so the single prepared
            // command can be reused for every poco.
            var parameters = new DbParameter[] { connection.CreateParameter("@flFinanzamt", DbType.Int32, size: 4, precision: 10, scale: 0), connection.CreateParameter("@flBankkonto", DbType.Int32, size: 4, precision: 10, scale: 0) };

            using (var preparedCommand = connection.CreateCommand(sqlCommand, CommandType.Text, parameters))
            {
                // Prepared once before any delete; only the parameter values change between
                // executions.
                preparedCommand.Prepare();

                // For each poco, the lambda overwrites both key values and then executes the
                // delete on the shared connection.
                pocos.AllExecute(p =>
      {
          preparedCommand["@flFinanzamt"] = p.flFinanzamt;
          preparedCommand["@flBankkonto"] = p.flBankkonto;
          connection.ExecuteNonQuery(preparedCommand);
      });
            }
        }

        #region LookupTable FinanzamtBankkonto

        /// <summary>
        /// Convenience overload that opens and disposes its own connection around the lookup.
        /// </summary>
        public int? GetLookupIdFinanzamtBankkonto(bool startTransaction)
        {
            using (var connection = DatabaseConnectionsManager.CreateConnection())
            {
                return GetLookupIdFinanzamtBankkonto(connection, startTransaction);
            }
        }

        public int? GetLookupIdFinanzamtBankkonto(IDatabaseConnection connection, bool startTransaction)
        {
            // Delegates to GetLookupId with the fixed table name and the caller's startTransaction
            // flag.
            return GetLookupId(connection, "tFinanzamt_Bankkonto", startTransaction);
        }

        #endregion

        #endregion

        #region tFinanzamtAnsprechpartner

        #region Join Methods

        /// <summary>
        /// Text placed directly after the table name in the select statements. It is empty by
        /// default, and an override must supply its own leading space because nothing is inserted
        /// between the two.
        /// </summary>
        protected virtual string tFinanzamtAnsprechpartnerJoin
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// Hook for the ORDER BY text. The queries below pass an empty string, so by default no
        /// ORDER BY clause is emitted.
        /// </summary>
        protected virtual string GettFinanzamtAnsprechpartnerOrderBy(string orderBy)
        {
            return orderBy;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Reads all six columns by name, so the reader must contain every one of them. It serves
        /// the full-row queries, the watcher, and the template path when no template applies.
        /// </summary>
        protected FinanzamtAnsprechpartnerPoco CreateNewtFinanzamtAnsprechpartnerPoco(DbDataReader dbDataReader)
        {
            return new FinanzamtAnsprechpartnerPoco()
            {
                idFaAsp = dbDataReader.GetInt32("idFaAsp"),
                flFinanzamt = dbDataReader.GetInt32("flFinanzamt"),
                flPlIDAsp = dbDataReader.GetInt32("flPlIDAsp"),
                dbDefault = dbDataReader.GetInt16("dbDefault"),
                flZeit = dbDataReader.GetInt32("flZeit"),
                RowVersion = dbDataReader.GetBinary("RowVersion"),
            };
        }

        /// <summary>
        /// Reads only the properties the template marks valid and leaves the rest at their
        /// defaults. These checks must stay in step with the column list built from the same
        /// template, because the reader holds only the selected columns. A null template, or one
        /// without ValidProperties, falls back to the full mapper.
        /// </summary>
        protected FinanzamtAnsprechpartnerPoco CreateNewtFinanzamtAnsprechpartnerPocoByTemplate(DbDataReader dbDataReader, FinanzamtAnsprechpartnerPoco template)
        {
            if (template != null && template.ValidProperties != null)
            {
                var poco = new FinanzamtAnsprechpartnerPoco();
                if (template.GetIsValidFast(nameof(template.idFaAsp)))
                {
                    poco.idFaAsp = dbDataReader.GetInt32("idFaAsp");
                }
                if (template.GetIsValidFast(nameof(template.flFinanzamt)))
                {
                    poco.flFinanzamt = dbDataReader.GetInt32("flFinanzamt");
                }
                if (template.GetIsValidFast(nameof(template.flPlIDAsp)))
                {
                    poco.flPlIDAsp = dbDataReader.GetInt32("flPlIDAsp");
                }
                if (template.GetIsValidFast(nameof(template.dbDefault)))
                {
                    poco.dbDefault = dbDataReader.GetInt16("dbDefault");
                }
                if (template.GetIsValidFast(nameof(template.flZeit)))
                {
                    poco.flZeit = dbDataReader.GetInt32("flZeit");
                }
                if (template.GetIsValidFast(nameof(template.RowVersion)))
                {
                    poco.RowVersion = dbDataReader.GetBinary("RowVersion");
                }

                return poco;
            }

            return CreateNewtFinanzamtAnsprechpartnerPoco(dbDataReader);
        }

        /// <summary>
        /// Builds the SELECT column list from the template's valid properties, appending each as
        /// table.[column] followed by a comma. For example, with only idFaAsp and flZeit valid, it
        /// yields table.[idFaAsp],table.[flZeit] once the trailing comma is removed. A null
        /// template or null ValidProperties returns the full default column list instead.
        /// </summary>
        protected static string GettFinanzamtAnsprechpartnerDefaulSqlColumsFromTemplate(FinanzamtAnsprechpartnerPoco template)
        {
            if (template != null && template.ValidProperties != null)
            {
                var retVal = new StringBuilder();
                var tableName = tFinanzamtAnsprechpartnerTableName;
                if (template.GetIsValidFast(nameof(template.idFaAsp)))
                {
                    retVal.AppendFormat("{0}.[{1}],", tableName, "idFaAsp");
                }
                if (template.GetIsValidFast(nameof(template.flFinanzamt)))
                {
                    retVal.AppendFormat("{0}.[{1}],", tableName, "flFinanzamt");
                }
                if (template.GetIsValidFast(nameof(template.flPlIDAsp)))
                {
                    retVal.AppendFormat("{0}.[{1}],", tableName, "flPlIDAsp");
                }
                if (template.GetIsValidFast(nameof(template.dbDefault)))
                {
                    retVal.AppendFormat("{0}.[{1}],", tableName, "dbDefault");
                }
                if (template.GetIsValidFast(nameof(template.flZeit)))
                {
                    retVal.AppendFormat("{0}.[{1}],", tableName, "flZeit");
                }
                if (template.GetIsValidFast(nameof(template.RowVersion)))
                {
                    retVal.AppendFormat("{0}.[{1}],", tableName, "RowVersion");
                }

                // Trims the result and drops the single trailing comma. The length check leaves
                // the case with no valid property as an empty string.
                var returnValue = retVal.ToString().Trim();
                if (returnValue.Length > 0 && returnValue.EndsWith(","))
                {
                    returnValue = returnValue.Remove(returnValue.Length - 1);
                }
                return returnValue;
            }

            return tFinanzamtAnsprechpartnerDefaulSqlColums;
        }

        /// <summary>
        /// Accepts a reader only when its first six columns carry these names in exactly this
        /// order. Extra columns after them are allowed, because the test is FieldCount &gt; 5
        /// rather than an exact count.
        /// </summary>
        protected static bool IstFinanzamtAnsprechpartner(DbDataReader dbDataReader)
        {
            return dbDataReader.FieldCount > 5 && dbDataReader.GetName(0) == "idFaAsp" && dbDataReader.GetName(1) == "flFinanzamt" && dbDataReader.GetName(2) == "flPlIDAsp" && dbDataReader.GetName(3) == "dbDefault" && dbDataReader.GetName(4) == "flZeit" && dbDataReader.GetName(5) == "RowVersion";
        }

        #endregion

        #region Watcher for tFinanzamtAnsprechpartner

        public WatcherBase<FinanzamtAnsprechpartnerPoco> CreateFinanzamtAnsprechpartnerWatcher()
        {
            // Hands the watcher the service locator and the full-row mapper.
            return new FinanzamtAnsprechpartnerWatcher(ServiceLocator, CreateNewtFinanzamtAnsprechpartnerPoco);
        }

        #endregion

        #region Table Information

        /// <summary>
        /// Built on first access and cached in the backing field, so later reads return the same
        /// instance. The keys passed to Columns.Add are plain column names, while ColumnName holds
        /// the bracketed form used in SQL.
        /// </summary>
        public IDatabaseTableColumnInformation GettFinanzamtAnsprechpartnerDatabaseTableColumnInformation
        {
            get
            {
                if (_tFinanzamtAnsprechpartnerDatabaseTableColumnInformation == null)
                {
                    _tFinanzamtAnsprechpartnerDatabaseTableColumnInformation = new DatabaseTableColumnInformation();
                    _tFinanzamtAnsprechpartnerDatabaseTableColumnInformation.TableName = tFinanzamtAnsprechpartnerTableName;
                    _tFinanzamtAnsprechpartnerDatabaseTableColumnInformation.Columns.Add("idFaAsp", new DatabaseColumnInformation()
                    {
                        ColumnName = "[idFaAsp]",
                        DataType = DbType.Int32,
                        IsNullable = false,
                        SqlDataType = SqlDbType.Int,
                    });
                    _tFinanzamtAnsprechpartnerDatabaseTableColumnInformation.Columns.Add("flFinanzamt", new DatabaseColumnInformation()
                    {
                        ColumnName = "[flFinanzamt]",
                        DataType = DbType.Int32,
                        IsNullable = false,
                        SqlDataType = SqlDbType.Int,
                    });
                    _tFinanzamtAnsprechpartnerDatabaseTableColumnInformation.Columns.Add("flPlIDAsp", new DatabaseColumnInformation()
                    {
                        ColumnName = "[flPlIDAsp]",
                        DataType = DbType.Int32,
                        IsNullable = false,
                        SqlDataType = SqlDbType.Int,
                    });
                    _tFinanzamtAnsprechpartnerDatabaseTableColumnInformation.Columns.Add("dbDefault", new DatabaseColumnInformation()
                    {
                        ColumnName = "[dbDefault]",
                        DataType = DbType.Int16,
                        IsNullable = false,
                        SqlDataType = SqlDbType.SmallInt,
                    });
                    _tFinanzamtAnsprechpartnerDatabaseTableColumnInformation.Columns.Add("flZeit", new DatabaseColumnInformation()
                    {
                        ColumnName = "[flZeit]",
                        DataType = DbType.Int32,
                        IsNullable = false,
                        SqlDataType = SqlDbType.Int,
                    });
                    // RowVersion is a SQL Server timestamp column and is carried as binary data.
                    _tFinanzamtAnsprechpartnerDatabaseTableColumnInformation.Columns.Add("RowVersion", new DatabaseColumnInformation()
                    {
                        ColumnName = "[RowVersion]",
                        DataType = DbType.Binary,
                        IsNullable = false,
                        SqlDataType = SqlDbType.Timestamp,
                    });
                }
                return _tFinanzamtAnsprechpartnerDatabaseTableColumnInformation;
            }
        }

        #endregion

        #region Filter

        #region Permission


        /// <summary>
        /// Returns no permission text, so permission handling adds nothing to the statements that
        /// call it.
        /// </summary>
        private string GeneratePermissionSqltFinanzamtAnsprechpartner()
        {
            return string.Empty;
        }

        #endregion Filter

        /// <summary>
        /// Returns null when the template does not implement IFilterConditions or when the
        /// condition builder returns null. Callers then query without a WHERE clause.
        /// </summary>
        public DatabaseConditionResult GetFinanzamtAnsprechpartnerFilterCondition(IDatabaseConnection connection, FinanzamtAnsprechpartnerPoco filterTemplate, bool includePermissions = true)
        {
            var filterConditions = filterTemplate as IFilterConditions;
            if (filterConditions == null)
            {
                return null;
            }
            // The builder resolves the template's filter conditions against the column information
            // above. SetCustomConditionParameter is passed along to handle parameters for custom
            // conditions.
            var retVal = DatabaseConditionCreator.CreateDatabaseCondition(filterConditions.FilterConditions,
                    GettFinanzamtAnsprechpartnerDatabaseTableColumnInformation, connection,
                    SetCustomConditionParameter);
            if (retVal == null)
            {
                return null;
            }
            if (retVal.HasErrors)
            {
                // Builder errors are raised as a fault exception rather than returned to the
                // caller.
                throw retVal.Error.CreateFaultException();
            }

            // Merges the permission text P with the filter condition C. Both present gives "P AND
            // C", only C leaves C, only P gives P, and neither gives null, which callers treat as
            // no WHERE clause.
            if (includePermissions)
            {
                var permissionSql = GeneratePermissionSqltFinanzamtAnsprechpartner();
                if (!string.IsNullOrEmpty(retVal.Condition))
                {
                    retVal.Condition = $"{permissionSql}{(string.IsNullOrEmpty(permissionSql) ? "" : " AND ")}{retVal.Condition}";
                }
                else
                {
                    retVal.Condition = string.IsNullOrEmpty(permissionSql) ? null : permissionSql;
                }
            }
            return retVal;
        }

        /// <summary>
        /// Opens a connection for this call. The inner overload returns a materialized list, so
        /// disposing the connection afterwards does not cut off reading.
        /// </summary>
        public IEnumerable<FinanzamtAnsprechpartnerPoco> GetFinanzamtAnsprechpartnerByTemplate(FinanzamtAnsprechpartnerPoco template)
        {
            return ExceptionManager.Process(() =>
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetFinanzamtAnsprechpartnerByTemplate(connection, template);
                }
            }, Enumerable.Empty<FinanzamtAnsprechpartnerPoco>());
        }

        public IEnumerable<FinanzamtAnsprechpartnerPoco> GetFinanzamtAnsprechpartnerByTemplate(IDatabaseConnection connection, FinanzamtAnsprechpartnerPoco template)
        {
            return ExceptionManager.Process(() =>
            {
                var filter = GetFinanzamtAnsprechpartnerFilterCondition(connection, template);
                // A null filter or an empty condition produces no WHERE clause at all.
                var where = filter == null ? "" : (string.IsNullOrEmpty(filter.Condition) ? "" : $" WHERE {filter.Condition}");

                // Selects only the template's valid columns, which matches what the template
                // mapper reads below.
                var sqlCommand = $"SELECT {GettFinanzamtAnsprechpartnerDefaulSqlColumsFromTemplate(template)} FROM {tFinanzamtAnsprechpartnerTableName}{tFinanzamtAnsprechpartnerJoin}{where}";
                using (var dbDataReader = connection.ExecuteReader(sqlCommand, CommandType.Text, CommandBehavior.Default, filter == null ? null : filter.DbParameter))
                {
                    // ToList finishes reading every row before the reader is disposed at the end
                    // of the using block.
                    return GetAllByTemplate(dbDataReader, template, CreateNewtFinanzamtAnsprechpartnerPocoByTemplate).ToList();
                }
            }, Enumerable.Empty<FinanzamtAnsprechpartnerPoco>());
        }

        public System.IO.Stream GetFinanzamtAnsprechpartnerByTemplateAsStream(FinanzamtAnsprechpartnerPoco template, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() =>
            {
                // The stream object comes from the service locator and receives its SQL through a
                // callback, because building the filter needs the connection the stream supplies.
                var retVal = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                // The row mapper casts its context object back to the poco type; the template is
                // passed as the last argument so it arrives there.
                retVal.InitializeByTemplate((connection) =>
                {
                    var filter = GetFinanzamtAnsprechpartnerFilterCondition(connection, template);
                    var where = filter == null ? "" : (string.IsNullOrEmpty(filter.Condition) ? "" : $" WHERE {filter.Condition}");

                    // Two statements run in one batch: COUNT_BIG(*) returns the total first, then
                    // the rows follow with the same WHERE. OPTION (FAST 100) is the SQL Server
                    // hint to favour returning the first 100 rows quickly.
                    var sqlCommand = $"SELECT COUNT_BIG(*) FROM {tFinanzamtAnsprechpartnerTableName}{tFinanzamtAnsprechpartnerJoin}{where}; SELECT {GettFinanzamtAnsprechpartnerDefaulSqlColumsFromTemplate(template)} FROM {tFinanzamtAnsprechpartnerTableName}{tFinanzamtAnsprechpartnerJoin}{where}{" OPTION (FAST 100)"}";
                    return Tuple.Create(sqlCommand, filter == null ? null : filter.DbParameter);
                }, CommandType.Text, CommandBehavior.Default, (r, p) => { return CreateNewtFinanzamtAnsprechpartnerPocoByTemplate(r, (FinanzamtAnsprechpartnerPoco)p); },
                extendedDataAction, extendedDataContext, template);

                return retVal;
            }, null);
        }

        /// <summary>
        /// Opens its own connection and delegates to the overload that takes one.
        /// </summary>
        public IEnumerable<FinanzamtAnsprechpartnerPoco> GetAllFinanzamtAnsprechpartner(int idFaAsp)
        {
            return ExceptionManager.Process(() =>
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAllFinanzamtAnsprechpartner(connection, idFaAsp);
                }
            }, Enumerable.Empty<FinanzamtAnsprechpartnerPoco>());
        }

        public IEnumerable<FinanzamtAnsprechpartnerPoco> GetAllFinanzamtAnsprechpartner(IDatabaseConnection connection, int idFaAsp)
        {
            return ExceptionManager.Process<IEnumerable<FinanzamtAnsprechpartnerPoco>>(() =>
            {
                var permissionSql = GeneratePermissionSqltFinanzamtAnsprechpartner();
                var orderBy = GettFinanzamtAnsprechpartnerOrderBy("");
                // Selects all default columns for one idFaAsp. The permission text is appended
                // right after the condition, and the empty order-by adds no ORDER BY clause.
                var sqlCommand = $"SELECT {tFinanzamtAnsprechpartnerDefaulSqlColums} FROM {tFinanzamtAnsprechpartnerTableName}{tFinanzamtAnsprechpartnerJoin}{" WHERE "}{"[dbo].[tFinanzamtAnsprechpartner].[idFaAsp] = @idFaAsp"}{permissionSql}{(string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ")}{orderBy}";
                // The parameter is declared as a 4-byte Int32, and its value comes from a lambda
                // returning idFaAsp.
                using (var dbDataReader = connection.ExecuteReader(sqlCommand, CommandType.Text, CommandBehavior.Default, new DbParameter[] { connection.CreateParameter("@idFaAsp", () => idFaAsp, DbType.Int32, 4, 10, 0) }))
                {
                    // GetAll receives the column-order check and the full-row mapper. ToList reads
                    // everything before the reader closes.
                    return GetAll(dbDataReader, new Predicate<DbDataReader>(IstFinanzamtAnsprechpartner), CreateNewtFinanzamtAnsprechpartnerPoco).ToList();
                }
            }, Enumerable.Empty<FinanzamtAnsprechpartnerPoco>());
        }

        public System.IO.Stream GetAllFinanzamtAnsprechpartnerAsStream(int idFaAsp, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() =>
                {
                    var permissionSql = GeneratePermissionSqltFinanzamtAnsprechpartner();
                    var orderBy = GettFinanzamtAnsprechpartnerOrderBy("");
                    // The count statement and the row statement share the single @idFaAsp
                    // parameter. The row statement additionally carries the join text, the
                    // optional ORDER BY and the FAST 100 hint.
                    var sqlCommand = $"SELECT COUNT_BIG(*) FROM {tFinanzamtAnsprechpartnerTableName}{" WHERE "}{"[dbo].[tFinanzamtAnsprechpartner].[idFaAsp] = @idFaAsp"}{permissionSql}; SELECT {tFinanzamtAnsprechpartnerDefaulSqlColums} FROM {tFinanzamtAnsprechpartnerTableName}{tFinanzamtAnsprechpartnerJoin}{" WHERE "}{"[dbo].[tFinanzamtAnsprechpartner].[idFaAsp] = @idFaAsp"}{permissionSql}{(string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ")}{orderBy}{" OPTION (FAST 100)"}";

                    var retVal = ServiceLocator.GetInstance<AsyncSerializePocoStream>();

                    // Unlike the template stream, the SQL here is fixed before initialization, and
                    // only the parameters are created per connection through the callback.
                    retVal.Initialize(sqlCommand, CommandType.Text, CommandBehavior.Default,
                        (connection) =>
                        {
                            return new[] { connection.CreateParameter("@idFaAsp", () => idFaAsp, DbType.Int32, 4, 10, 0) };
                        },
                        CreateNewtFinanzamtAnsprechpartnerPoco, extendedDataAction, extendedDataContext);

                    return retVal;
                }, null);
        }



        /// <summary>
        /// Parameterless overload: opens its own connection and passes it to the overload that
        /// takes a connection.
        /// </summary>
        public IEnumerable<FinanzamtAnsprechpartnerPoco> GetAllFinanzamtAnsprechpartner()
        {
            return ExceptionManager.Process(() =>
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAllFinanzamtAnsprechpartner(connection);
                }
            }, Enumerable.Empty<FinanzamtAnsprechpartnerPoco>());
        }

        #endregion Filter

        #endregion



    }

    #endregion class DataLayerBase
}
#pragma warning restore 1591
