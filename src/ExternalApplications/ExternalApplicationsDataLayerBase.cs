/*
 * Reads and writes rows of the [dbo].[tAkteProgramm] table as ExternalApplicationPoco objects from
 * an abstract base data layer. Read methods build T-SQL from the shared column list, the table
 * name, the overridable join and order-by hooks and an optional WHERE clause. They run it on an
 * IDatabaseConnection and map rows with GetAll, which checks each result set's column shape, or
 * with GetAllByTemplate, which fills only the template's valid fields. Most reads come as a form
 * that opens its own connection, a form on the caller's connection and a stream form that sends a
 * count statement before the rows. Writes build a MERGE, or an UPDATE followed by an INSERT, for
 * each poco from the fields that poco marks valid, and deletes reuse one prepared command keyed on
 * idAkteProgramm.
 */
namespace Daltetec.Pelriro.Server.Modules.Allgemein.ExternalApplications
{
    using Microsoft.Practices.ServiceLocation;
    using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
    using Daltetec.Framework.Shared.Core.BasicServices;
    using Daltetec.Framework.Shared.Core.SharedFunctions;
    using Daltetec.Pelriro.Shared.Core.Allgemein.ExternalApplications;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Linq;
    using System.Text;

    /// <summary>
    /// Derived classes provide the three services and can override the join text, the order-by text
    /// and the custom filter-parameter hook, which the query and filter methods below read each
    /// time they build SQL.
    /// </summary>
    public abstract class ExternalApplicationsDataLayerBase
    {
        #region tAkteProgramm
        protected const string tAkteProgrammDefaulSqlColums = @" 
                            [dbo].[tAkteProgramm].[idAkteProgramm]
                            ,[dbo].[tAkteProgramm].[Title]
                            ,[dbo].[tAkteProgramm].[Executable]
                            ,[dbo].[tAkteProgramm].[Arguments]
                            ,[dbo].[tAkteProgramm].[Ps_Id]
                            ,[dbo].[tAkteProgramm].[Mittype]
                            ,[dbo].[tAkteProgramm].[Original]
                            ,[dbo].[tAkteProgramm].[ProgKey]
                            ,[dbo].[tAkteProgramm].[dlGroup]
                            ,[dbo].[tAkteProgramm].[dlCheck]
                      ";
        /// <summary>
        /// Bracketed, schema-qualified name spliced into every statement and stored as TableName in
        /// the column metadata; the template column builder also prefixes each column with it.
        /// </summary>
        protected const string tAkteProgrammTableName = "[dbo].[tAkteProgramm]";

        /// <summary>
        /// Cache behind GettAkteProgrammDatabaseTableColumnInformation; null until that property is
        /// first read, then built once and reused.
        /// </summary>
        private IDatabaseTableColumnInformation _tAkteProgrammDatabaseTableColumnInformation;
        #endregion

        /// <summary>
        /// Set only by the constructor and used to open a connection in each overload that does not
        /// take one.
        /// </summary>
        protected IDatabaseConnectionsManager DatabaseConnectionsManager { get; private set; }
        /// <summary>
        /// The ByTemplate and GetAll query methods run their bodies through this manager's Process,
        /// with an empty sequence or null as the second argument; the filter, write and delete
        /// methods do not use it.
        /// </summary>
        protected IExceptionManager ExceptionManager { get; private set; }
        /// <summary>
        /// Resolves the AsyncSerializePocoStream instance of each stream method and is handed to
        /// each watcher.
        /// </summary>
        protected IServiceLocator ServiceLocator { get; private set; }

        /// <summary>
        /// Stores the three services as given, with no null checks, so a missing service first
        /// shows up where it is used.
        /// </summary>
        protected ExternalApplicationsDataLayerBase(
            IServiceLocator serviceLocator,
            IDatabaseConnectionsManager databaseConnectionsManager,
            IExceptionManager exceptionManager
        )
        {
            ServiceLocator = serviceLocator;
            DatabaseConnectionsManager = databaseConnectionsManager;
            ExceptionManager = exceptionManager;
        }

        /// <summary>
        /// Lazy iterator over every result set of the reader: for each set it calls isResult once,
        /// before any row is read, and yields func of each row only when that check passes; a set
        /// that fails is skipped as NextResult moves past it. Example: a batch whose first set is a
        /// single COUNT column and whose second has the ten tAkteProgramm columns yields only the
        /// rows of the second set. Nothing runs until enumeration, so callers enumerate it (here
        /// with ToList) while the reader is still open.
        /// </summary>
        protected static IEnumerable<T> GetAll<T>(
            DbDataReader dbDataReader,
            Predicate<DbDataReader> isResult,
            Func<DbDataReader, T> func
        )
        {
            do
            {
                if (isResult(dbDataReader))
                {
                    while(dbDataReader.Read())
                    {
                        yield return func(dbDataReader);
                    }
                }
            }
            while (dbDataReader.NextResult());
        }

        /// <summary>
        /// Like GetAll but without a shape check: it reads every row of every result set and passes
        /// the same template to func for each. It is lazy as well, so it has to be drained before
        /// the reader is disposed.
        /// </summary>
        protected static IEnumerable<T> GetAllByTemplate<T>(
            DbDataReader dbDataReader,
            T template,
            Func<DbDataReader, T, T> func
        )
        {
            while(true)
            {
                while(dbDataReader.Read())
                {
                    yield return func(dbDataReader, template);
                }

                // Checked after the rows rather than before, so the first result set is read
                // without calling NextResult and a reader with a single set is read exactly once.
                if (!dbDataReader.NextResult()) break;
            }
        }

        #region  ExternalApplication

        #region ByTemplateStuff

        /// <summary>
        /// SQL placed right after the table name and before any WHERE; empty here, so queries read
        /// tAkteProgramm alone. It is concatenated with no separator, so an override must start
        /// with its own space.
        /// </summary>
        protected virtual string tAkteProgrammJoin { get { return ""; } }

        /// <summary>
        /// Hook for the ORDER BY text: every caller here passes an empty string and adds " ORDER BY
        /// " only when the result is non-empty. Example: an override returning
        /// "[dbo].[tAkteProgramm].[Title]" makes the query end in " ORDER BY
        /// [dbo].[tAkteProgramm].[Title]". The template query, its stream form and the filter path
        /// do not call it.
        /// </summary>
        protected virtual string GettAkteProgrammOrderBy(string orderBy)
        {
            return orderBy;
        }

        /// <summary>
        /// Maps one reader row to a fully populated poco, reading each column by name rather than
        /// position; Ps_Id goes through the nullable reader so a database NULL becomes null, and
        /// Original is read as a 16-bit value to match its smallint column.
        /// </summary>
        protected ExternalApplicationPoco CreateNewtAkteProgrammPoco(DbDataReader dbDataReader)
        {
            return new ExternalApplicationPoco
            {
                idAkteProgramm = dbDataReader.GetInt32("idAkteProgramm"),
                Title = dbDataReader.GetString("Title"),
                Executable = dbDataReader.GetString("Executable"),
                Arguments = dbDataReader.GetString("Arguments"),
                Ps_Id = dbDataReader.GetNullableInt32("Ps_Id"),
                Mittype = dbDataReader.GetInt32("Mittype"),
                Original = dbDataReader.GetInt16("Original"),
                ProgKey = dbDataReader.GetInt32("ProgKey"),
                dlGroup = dbDataReader.GetInt32("dlGroup"),
                dlCheck = dbDataReader.GetInt32("dlCheck"),
            };
        }

        /// <summary>
        /// Fills only the fields the template marks valid, matching the column list
        /// GettAkteProgrammDefaulSqlColumsFromTemplate builds from the same template; unmarked
        /// fields keep the values of a new poco. Example: a template valid for Title and Executable
        /// yields pocos with only those two set. A null template, or one whose ValidProperties is
        /// null, falls back to the full mapping.
        /// </summary>
        protected ExternalApplicationPoco CreateNewtAkteProgrammPocoByTemplate(DbDataReader dbDataReader, ExternalApplicationPoco template)
        {
            if (template != null && template.ValidProperties != null)
            {
                var retVal = new ExternalApplicationPoco();
                if (template.GetIsValidFast("idAkteProgramm"))
                {
                    retVal.idAkteProgramm = dbDataReader.GetInt32("idAkteProgramm");
                }
                if (template.GetIsValidFast("Title"))
                {
                    retVal.Title = dbDataReader.GetString("Title");
                }
                if (template.GetIsValidFast("Executable"))
                {
                    retVal.Executable = dbDataReader.GetString("Executable");
                }
                if (template.GetIsValidFast("Arguments"))
                {
                    retVal.Arguments = dbDataReader.GetString("Arguments");
                }
                if (template.GetIsValidFast("Ps_Id"))
                {
                    retVal.Ps_Id = dbDataReader.GetNullableInt32("Ps_Id");
                }
                if (template.GetIsValidFast("Mittype"))
                {
                    retVal.Mittype = dbDataReader.GetInt32("Mittype");
                }
                if (template.GetIsValidFast("Original"))
                {
                    retVal.Original = dbDataReader.GetInt16("Original");
                }
                if (template.GetIsValidFast("ProgKey"))
                {
                    retVal.ProgKey = dbDataReader.GetInt32("ProgKey");
                }
                if (template.GetIsValidFast("dlGroup"))
                {
                    retVal.dlGroup = dbDataReader.GetInt32("dlGroup");
                }
                if (template.GetIsValidFast("dlCheck"))
                {
                    retVal.dlCheck = dbDataReader.GetInt32("dlCheck");
                }
                return retVal;
            }
            // Same fallback condition as in the column builder, so the full mapping always meets
            // the full column list.
            return CreateNewtAkteProgrammPoco(dbDataReader);
        }

        /// <summary>
        /// Builds the SELECT list for a template query by appending "table.[column]," for each
        /// valid field in table order and cutting the last comma. Example: only Title and Ps_Id
        /// valid gives "[dbo].[tAkteProgramm].[Title],[dbo].[tAkteProgramm].[Ps_Id]". With a null
        /// template or null ValidProperties it returns the full default list; with ValidProperties
        /// set but none of the ten fields valid it returns an empty string.
        /// </summary>
        protected static string GettAkteProgrammDefaulSqlColumsFromTemplate(ExternalApplicationPoco template)
        {
            if (template != null && template.ValidProperties != null)
            {
                var sb = new StringBuilder();
                var tableName = tAkteProgrammTableName;
                if (template.GetIsValidFast("idAkteProgramm"))
                {
                    sb.AppendFormat("{0}.[{1}],", tableName, "idAkteProgramm");
                }
                if (template.GetIsValidFast("Title"))
                {
                    sb.AppendFormat("{0}.[{1}],", tableName, "Title");
                }
                if (template.GetIsValidFast("Executable"))
                {
                    sb.AppendFormat("{0}.[{1}],", tableName, "Executable");
                }
                if (template.GetIsValidFast("Arguments"))
                {
                    sb.AppendFormat("{0}.[{1}],", tableName, "Arguments");
                }
                if (template.GetIsValidFast("Ps_Id"))
                {
                    sb.AppendFormat("{0}.[{1}],", tableName, "Ps_Id");
                }
                if (template.GetIsValidFast("Mittype"))
                {
                    sb.AppendFormat("{0}.[{1}],", tableName, "Mittype");
                }
                if (template.GetIsValidFast("Original"))
                {
                    sb.AppendFormat("{0}.[{1}],", tableName, "Original");
                }
                if (template.GetIsValidFast("ProgKey"))
                {
                    sb.AppendFormat("{0}.[{1}],", tableName, "ProgKey");
                }
                if (template.GetIsValidFast("dlGroup"))
                {
                    sb.AppendFormat("{0}.[{1}],", tableName, "dlGroup");
                }
                if (template.GetIsValidFast("dlCheck"))
                {
                    sb.AppendFormat("{0}.[{1}],", tableName, "dlCheck");
                }
                // Each field adds a trailing comma, so after trimming the last character is a
                // comma whenever anything was appended; the length check leaves an empty result
                // untouched.
                var sqlColumns = sb.ToString().Trim();
                if (sqlColumns.Length > 0 && sqlColumns.EndsWith(","))
                {
                    sqlColumns = sqlColumns.Remove(sqlColumns.Length - 1);
                }
                return sqlColumns;
            }

            return tAkteProgrammDefaulSqlColums;
        }
        #endregion

        /// <summary>
        /// Shape check used by GetAll: true only when the set has at least ten columns and the
        /// first ten are named idAkteProgramm through dlCheck in the order of the default column
        /// list. The FieldCount test runs first, so GetName is never asked for a missing index. A
        /// one-column COUNT_BIG set fails, and so does a template query's narrowed column list;
        /// template reads go through GetAllByTemplate, which has no such check.
        /// </summary>
        protected static bool IstAkteProgramm(DbDataReader dbDataReader)
        {
            return 9 < dbDataReader.FieldCount
                && dbDataReader.GetName(0) == "idAkteProgramm"
                && dbDataReader.GetName(1) == "Title"
                && dbDataReader.GetName(2) == "Executable"
                && dbDataReader.GetName(3) == "Arguments"
                && dbDataReader.GetName(4) == "Ps_Id"
                && dbDataReader.GetName(5) == "Mittype"
                && dbDataReader.GetName(6) == "Original"
                && dbDataReader.GetName(7) == "ProgKey"
                && dbDataReader.GetName(8) == "dlGroup"
                && dbDataReader.GetName(9) == "dlCheck"
            ;
        }
        #region ExternalApplicationWatcher

        /// <summary>
        /// Supplies WatcherBase with an unfiltered query over all columns of the table and a Fill
        /// that maps its rows with the delegate given by the outer class.
        /// </summary>
        private class ExternalApplicationWatcher : WatcherBase<ExternalApplicationPoco>
        {
            private Func<DbDataReader, ExternalApplicationPoco> _CreateNew;

            public ExternalApplicationWatcher(
                IServiceLocator serviceLocator,
                Func<DbDataReader, ExternalApplicationPoco> createNew
            ) : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            /// <summary>
            /// Full column list and table name only: no join hook, WHERE, permission text or ORDER
            /// BY, so every row of the table is selected.
            /// </summary>
            protected override string Sql { get { return String.Format("SELECT {0} FROM {1}",
                ExternalApplicationsDataLayerBase.tAkteProgrammDefaulSqlColums,
                ExternalApplicationsDataLayerBase.tAkteProgrammTableName
            ); } }

            protected override IEnumerable<ExternalApplicationPoco> Fill(DbDataReader dbDataReader)
            {
                // Uses the shape check, so a result set without the ten expected columns yields no
                // pocos.
                return GetAll(dbDataReader, ExternalApplicationsDataLayerBase.IstAkteProgramm, _CreateNew);
            }
        }

        #endregion

        /// <summary>
        /// Each call returns a new watcher wired to this instance's full-row mapper.
        /// </summary>
        public WatcherBase<ExternalApplicationPoco> CreateExternalApplicationWatcher()
        {
            return new ExternalApplicationWatcher(ServiceLocator, CreateNewtAkteProgrammPoco);
        }

        #region Table Definition
        public IDatabaseTableColumnInformation GettAkteProgrammDatabaseTableColumnInformation
        {
            get
            {
                if (_tAkteProgrammDatabaseTableColumnInformation == null)
                {
                    _tAkteProgrammDatabaseTableColumnInformation = new DatabaseTableColumnInformation();
                    _tAkteProgrammDatabaseTableColumnInformation.TableName = tAkteProgrammTableName;
                    _tAkteProgrammDatabaseTableColumnInformation.Columns.Add(
                        "idAkteProgramm",
                        new DatabaseColumnInformation
                        {
                            ColumnName = "[idAkteProgramm]",
                            DataType = DbType.Int32,
                            IsNullable = false,
                            SqlDataType = SqlDbType.Int,
                        }
                    );
                    _tAkteProgrammDatabaseTableColumnInformation.Columns.Add(
                        "Title",
                        new DatabaseColumnInformation
                        {
                            ColumnName = "[Title]",
                            DataType = DbType.String,
                            IsNullable = false,
                            SqlDataType = SqlDbType.VarChar,
                        }
                    );
                    _tAkteProgrammDatabaseTableColumnInformation.Columns.Add(
                        "Executable",
                        new DatabaseColumnInformation
                        {
                            ColumnName = "[Executable]",
                            DataType = DbType.String,
                            IsNullable = false,
                            SqlDataType = SqlDbType.VarChar,
                        }
                    );
                    _tAkteProgrammDatabaseTableColumnInformation.Columns.Add(
                        "Arguments",
                        new DatabaseColumnInformation
                        {
                            ColumnName = "[Arguments]",
                            DataType = DbType.String,
                            IsNullable = true,
                            SqlDataType = SqlDbType.VarChar,
                        }
                    );
                    _tAkteProgrammDatabaseTableColumnInformation.Columns.Add(
                        "Ps_Id",
                        new DatabaseColumnInformation
                        {
                            ColumnName = "[Ps_Id]",
                            DataType = DbType.Int32,
                            IsNullable = true,
                            SqlDataType = SqlDbType.Int,
                        }
                    );
                    _tAkteProgrammDatabaseTableColumnInformation.Columns.Add(
                        "Mittype",
                        new DatabaseColumnInformation
                        {
                            ColumnName = "[Mittype]",
                            DataType = DbType.Int32,
                            IsNullable = false,
                            SqlDataType = SqlDbType.Int,
                        }
                    );
                    // Original is the one 16-bit column, matching GetInt16 in the mappers, the
                    // Int16 write parameter and smallint in @tmpTab.
                    _tAkteProgrammDatabaseTableColumnInformation.Columns.Add(
                        "Original",
                        new DatabaseColumnInformation
                        {
                            ColumnName = "[Original]",
                            DataType = DbType.Int16,
                            IsNullable = false,
                            SqlDataType = SqlDbType.SmallInt,
                        }
                    );
                    _tAkteProgrammDatabaseTableColumnInformation.Columns.Add(
                        "ProgKey",
                        new DatabaseColumnInformation
                        {
                            ColumnName = "[ProgKey]",
                            DataType = DbType.Int32,
                            IsNullable = false,
                            SqlDataType = SqlDbType.Int,
                        }
                    );
                    _tAkteProgrammDatabaseTableColumnInformation.Columns.Add(
                        "dlGroup",
                        new DatabaseColumnInformation
                        {
                            ColumnName = "[dlGroup]",
                            DataType = DbType.Int32,
                            IsNullable = false,
                            SqlDataType = SqlDbType.Int,
                        }
                    );
                    _tAkteProgrammDatabaseTableColumnInformation.Columns.Add(
                        "dlCheck",
                        new DatabaseColumnInformation
                        {
                            ColumnName = "[dlCheck]",
                            DataType = DbType.Int32,
                            IsNullable = false,
                            SqlDataType = SqlDbType.Int,
                        }
                    );
                }
                return _tAkteProgrammDatabaseTableColumnInformation;
            }
        }
        #endregion

        #region Permission sql for tables

        /// <summary>
        /// Returns an empty string, so each caller that splices it into SQL adds nothing and the
        /// filter path leaves the condition as it is.
        /// </summary>
        private string GeneratePermissionSqltAkteProgramm()
        {
            return String.Empty;
        }
        #endregion

        #region Filter Condition

        /// <summary>
        /// Turns the filter conditions carried by a poco into a SQL condition and its parameters.
        /// It returns null when the poco is null, is not an IFilterConditions, or the creator
        /// returns null, and callers read null as no WHERE clause. A result with errors is never
        /// returned; its error is turned into a fault exception and thrown.
        /// </summary>
        public DatabaseConditionResult GetExternalApplicationFilterCondition(
            IDatabaseConnection connection,
            ExternalApplicationPoco filterTemplate,
            bool includePermissions = true
        )
        {
            if (filterTemplate == null)
            {
                return null;
            }
            var filterConditions = filterTemplate as IFilterConditions;
            if (filterConditions == null)
            {
                return null;
            }
            // Passes the creator the cached column metadata, the connection and the overridable
            // SetCustomConditionParameter hook.
            var retVal = DatabaseConditionCreator.CreateDatabaseCondition(
                filterConditions.FilterConditions,
                GettAkteProgrammDatabaseTableColumnInformation,
                connection,
                SetCustomConditionParameter
            );
            if (retVal == null)
            {
                return null;
            }

            if (retVal.HasErrors)
            {
                throw retVal.Error.CreateFaultException();
            }

            // Permission text joins the condition with " AND " only when it is non-empty. Worked
            // through with the current empty permission text: a condition "[Title] = @p0" becomes
            // "" + "" + "[Title] = @p0", unchanged, while an empty or null condition is set to
            // null.
            if (includePermissions)
            {
                var permissionSql = GeneratePermissionSqltAkteProgramm();
                if (!string.IsNullOrEmpty(retVal.Condition))
                {
                    retVal.Condition = String.Format("{0}{1}{2}",
                        permissionSql,
                        String.IsNullOrEmpty(permissionSql) ? "" : " AND ",
                        retVal.Condition
                    );
                }
                else
                {
                    retVal.Condition = String.IsNullOrEmpty(permissionSql) ? null : permissionSql;
                }
            }
            return retVal;
        }
        #endregion

        #region ExternalApplication GetAll

        /// <summary>
        /// Opens a connection, delegates to the connection overload and disposes the connection on
        /// return; that works because the inner overload builds its list before returning.
        /// </summary>
        public IEnumerable<ExternalApplicationPoco> GetExternalApplicationByTemplate(ExternalApplicationPoco template)
        {
            return ExceptionManager.Process(() =>
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetExternalApplicationByTemplate(connection, template);
                }
            }, Enumerable.Empty<ExternalApplicationPoco>());
        }

        /// <summary>
        /// Template query: the WHERE clause comes from the template's filter conditions and the
        /// SELECT list from its valid fields, and rows are mapped with the same template so both
        /// stay aligned. Example: with a null condition, the default join and only Title valid, the
        /// SQL is "SELECT [dbo].[tAkteProgramm].[Title] FROM [dbo].[tAkteProgramm]".
        /// </summary>
        public IEnumerable<ExternalApplicationPoco> GetExternalApplicationByTemplate(IDatabaseConnection connection, ExternalApplicationPoco template)
        {
            return ExceptionManager.Process(() =>
            {
                var conditionResult = GetExternalApplicationFilterCondition(connection, template);

                // A null result or an empty condition gives no WHERE; otherwise " WHERE " is
                // placed before the condition text.
                var wherePelriRo = (conditionResult == null ? "" : String.IsNullOrEmpty(conditionResult.Condition) ? "" : String.Format(" WHERE {0}", conditionResult.Condition));

                var sql = String.Format("SELECT {0} FROM {1}{2}{3}",
                    GettAkteProgrammDefaulSqlColumsFromTemplate(template),
                    tAkteProgrammTableName,
                    tAkteProgrammJoin,
                    wherePelriRo
                );

                // Parameters come from the condition result; with no condition the command gets
                // null as its parameter list.
                using (var dbDataReader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default, conditionResult == null ? null : conditionResult.DbParameter))
                {
                    // ToList reads every row inside the using block; returning the lazy sequence
                    // would let the reader be disposed before it is enumerated.
                    return GetAllByTemplate(dbDataReader, template, CreateNewtAkteProgrammPocoByTemplate).ToList();
                }
            }, Enumerable.Empty<ExternalApplicationPoco>());
        }

        /// <summary>
        /// Stream form of the template query. The method only sets up the stream: the lambda that
        /// builds the SQL is given a connection and computes the filter condition against it,
        /// rather than against a connection opened here.
        /// </summary>
        public System.IO.Stream GetExternalApplicationByTemplateAsStream(ExternalApplicationPoco template, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() =>
            {
                // Resolved from the service locator on each call and returned as this method's
                // Stream.
                var result = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                result.InitializeByTemplate(
                    connection =>
                    {
                        var conditionResult = GetExternalApplicationFilterCondition(connection, template);

                        var wherePelriRo = (conditionResult == null ? "" : String.IsNullOrEmpty(conditionResult.Condition) ? "" : String.Format(" WHERE {0}", conditionResult.Condition));

                        // Two statements in one batch: a COUNT_BIG over the same table, join and
                        // WHERE, then the rows with the FAST 100 hint, which asks SQL Server to
                        // favour returning the first 100 rows quickly.
                        var sql = String.Format("SELECT COUNT_BIG(*) FROM {1}{2}{3}; SELECT {0} FROM {1}{2}{3}{4}",
                            GettAkteProgrammDefaulSqlColumsFromTemplate(template),
                            tAkteProgrammTableName,
                            tAkteProgrammJoin,
                            wherePelriRo,
                            " OPTION (FAST 100)"
                        );
                        // Returns the SQL and its parameters together, with null parameters when
                        // there is no condition.
                        return Tuple.Create(sql, conditionResult == null ? null : conditionResult.DbParameter);
                    },
                    CommandType.Text,
                    CommandBehavior.Default,
                    (r, p) => CreateNewtAkteProgrammPocoByTemplate(r, (ExternalApplicationPoco)p),
                    extendedDataAction,
                    extendedDataContext,
                    template
                );
                return result;
            }, null);
        }

        /// <summary>
        /// Same open, delegate and dispose pattern as the template overload, for the lookup by id.
        /// </summary>
        public IEnumerable<ExternalApplicationPoco> GetAllExternalApplication(Int32 idAkteProgramm)
        {
            return ExceptionManager.Process(() =>
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAllExternalApplication(connection, idAkteProgramm);
                }
            }, Enumerable.Empty<ExternalApplicationPoco>());
        }

        public IEnumerable<ExternalApplicationPoco> GetAllExternalApplication(IDatabaseConnection connection, Int32 idAkteProgramm)
        {
            return ExceptionManager.Process(() =>
            {
                var permissionSql = GeneratePermissionSqltAkteProgramm();
                var orderBy = GettAkteProgrammOrderBy("");
                var sql = String.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}",
                    ExternalApplicationsDataLayerBase.tAkteProgrammDefaulSqlColums,
                    ExternalApplicationsDataLayerBase.tAkteProgrammTableName,
                    tAkteProgrammJoin,
                    " WHERE ",
                    "[dbo].[tAkteProgramm].[idAkteProgramm] = @idAkteProgramm",
                    permissionSql,
                    String.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy
                );
                // The value is supplied through a delegate that reads the captured idAkteProgramm.
                var commandParameter = new[]
                {
                    connection.CreateParameter("@idAkteProgramm", (Func<object>)(() => idAkteProgramm), DbType.Int32, 4, (Byte)10, (Byte)0)
                };
                    using (var dbDataReader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default, commandParameter))
                    {
                        return
                            GetAll(dbDataReader, ExternalApplicationsDataLayerBase.IstAkteProgramm, CreateNewtAkteProgrammPoco).ToList();
                    }
            }, Enumerable.Empty<ExternalApplicationPoco>());
        }

        /// <summary>
        /// Stream form of the lookup by id: the SQL is fixed here, and the stream gets a factory
        /// that builds the parameter. Placeholders {3}, {4} and {5} put the WHERE keyword, the
        /// condition and the permission text into both statements; the count statement leaves out
        /// the join, the ORDER BY and the FAST 100 hint.
        /// </summary>
        public System.IO.Stream GetAllExternalApplicationAsStream(Int32 idAkteProgramm, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() =>
            {
                 var permissionSql = GeneratePermissionSqltAkteProgramm();
                var orderBy = GettAkteProgrammOrderBy("");
                var sql = String.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}",
                    tAkteProgrammTableName,
                    tAkteProgrammDefaulSqlColums,
                    tAkteProgrammJoin,
                    " WHERE ",
                    "[dbo].[tAkteProgramm].[idAkteProgramm] = @idAkteProgramm",
                    permissionSql,
                    String.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy,
                    " OPTION (FAST 100)"
                    );
                var result = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                result.Initialize(
                    sql,
                    CommandType.Text,
                    CommandBehavior.Default,
                    connection =>
                    {
                        // The factory receives a connection and builds the parameter on it, with
                        // the captured idAkteProgramm as the value.
                        return new[]
                        {
                            connection.CreateParameter("@idAkteProgramm", (Func<object>)(() => idAkteProgramm), DbType.Int32, 4, (Byte)10, (Byte)0)
                        };
                    },
                    CreateNewtAkteProgrammPoco,
                    extendedDataAction,
                    extendedDataContext
                );
                return result;
            }, null);
        }

        /// <summary>
        /// Opens its own connection for the unfiltered read and disposes it after the list is
        /// built.
        /// </summary>
        public IEnumerable<ExternalApplicationPoco> GetAllExternalApplication()
        {
            return ExceptionManager.Process(() =>
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAllExternalApplication(connection);
                }
            }, Enumerable.Empty<ExternalApplicationPoco>());
        }
        /// <summary>
        /// Unfiltered read of the whole table: the WHERE keyword and condition slots are filled
        /// with empty strings, so the statement is the column list, table, join, permission text
        /// and optional ORDER BY. An empty parameter array is passed because the SQL has no
        /// placeholders.
        /// </summary>
        public IEnumerable<ExternalApplicationPoco> GetAllExternalApplication(IDatabaseConnection connection)
        {
            return ExceptionManager.Process(() =>
            {
                var permissionSql = GeneratePermissionSqltAkteProgramm();
                var orderBy = GettAkteProgrammOrderBy("");
                var sql = String.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}",
                    ExternalApplicationsDataLayerBase.tAkteProgrammDefaulSqlColums,
                    ExternalApplicationsDataLayerBase.tAkteProgrammTableName,
                    tAkteProgrammJoin,
                    "",
                    "",
                    permissionSql,
                    String.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy
                );
                var commandParameter = new DbParameter[]
                {
                };
                    using (var dbDataReader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default, commandParameter))
                    {
                        return
                            GetAll(dbDataReader, ExternalApplicationsDataLayerBase.IstAkteProgramm, CreateNewtAkteProgrammPoco).ToList();
                    }
            }, Enumerable.Empty<ExternalApplicationPoco>());
        }

        /// <summary>
        /// Stream form of the unfiltered read; the parameter factory returns an empty array for any
        /// connection, and the count statement uses the same empty WHERE slots.
        /// </summary>
        public System.IO.Stream GetAllExternalApplicationAsStream(Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() =>
            {
                 var permissionSql = GeneratePermissionSqltAkteProgramm();
                var orderBy = GettAkteProgrammOrderBy("");
                var sql = String.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}",
                    tAkteProgrammTableName,
                    tAkteProgrammDefaulSqlColums,
                    tAkteProgrammJoin,
                    "",
                    "",
                    permissionSql,
                    String.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy,
                    " OPTION (FAST 100)"
                    );
                var result = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                result.Initialize(
                    sql,
                    CommandType.Text,
                    CommandBehavior.Default,
                    connection =>
                    {
                        return new DbParameter[]
                        {
                        };
                    },
                    CreateNewtAkteProgrammPoco,
                    extendedDataAction,
                    extendedDataContext
                );
                return result;
            }, null);
        }

        /// <summary>
        /// Opens a connection for the employee lookup; a null ps_Id is passed on and selects rows
        /// whose Ps_Id is NULL.
        /// </summary>
        public IEnumerable<ExternalApplicationPoco> GetAllExternalApplicationByEmployee(Int32? ps_Id)
        {
            return ExceptionManager.Process(() =>
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAllExternalApplicationByEmployee(connection, ps_Id);
                }
            }, Enumerable.Empty<ExternalApplicationPoco>());
        }

        public IEnumerable<ExternalApplicationPoco> GetAllExternalApplicationByEmployee(IDatabaseConnection connection, Int32? ps_Id)
        {
            return ExceptionManager.Process(() =>
            {
                var permissionSql = GeneratePermissionSqltAkteProgramm();
                var orderBy = GettAkteProgrammOrderBy("");
                var sql = String.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}",
                    ExternalApplicationsDataLayerBase.tAkteProgrammDefaulSqlColums,
                    ExternalApplicationsDataLayerBase.tAkteProgrammTableName,
                    tAkteProgrammJoin,
                    " WHERE ",
                    "((@IsNull_Ps_Id = 1 AND [dbo].[tAkteProgramm].[Ps_Id] IS NULL) OR ([dbo].[tAkteProgramm].[Ps_Id] = @Ps_Id))",
                    permissionSql,
                    String.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy
                );
                var commandParameter = new[]
                {
                    connection.CreateParameter("@Ps_Id", (Func<object>)(() => (Object)ps_Id ?? DBNull.Value), DbType.Int32, 4, (Byte)10, (Byte)0),
                    connection.CreateParameter("@IsNull_Ps_Id", (Func<object>)(() => !ps_Id.HasValue ? 1 : 0), DbType.Boolean, 1, (Byte)1, (Byte)0)
                };
                    using (var dbDataReader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default, commandParameter))
                    {
                        return
                            GetAll(dbDataReader, ExternalApplicationsDataLayerBase.IstAkteProgramm, CreateNewtAkteProgrammPoco).ToList();
                    }
            }, Enumerable.Empty<ExternalApplicationPoco>());
        }

        /// <summary>
        /// Stream form of the employee lookup; the factory rebuilds the same two parameters, NULL
        /// mapping included, on the connection it is given.
        /// </summary>
        public System.IO.Stream GetAllExternalApplicationByEmployeeAsStream(Int32? ps_Id, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() =>
            {
                 var permissionSql = GeneratePermissionSqltAkteProgramm();
                var orderBy = GettAkteProgrammOrderBy("");
                var sql = String.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}",
                    tAkteProgrammTableName,
                    tAkteProgrammDefaulSqlColums,
                    tAkteProgrammJoin,
                    " WHERE ",
                    "((@IsNull_Ps_Id = 1 AND [dbo].[tAkteProgramm].[Ps_Id] IS NULL) OR ([dbo].[tAkteProgramm].[Ps_Id] = @Ps_Id))",
                    permissionSql,
                    String.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy,
                    " OPTION (FAST 100)"
                    );
                var result = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                result.Initialize(
                    sql,
                    CommandType.Text,
                    CommandBehavior.Default,
                    connection =>
                    {
                        return new[]
                        {
                            connection.CreateParameter("@Ps_Id", (Func<object>)(() => (Object)ps_Id ?? DBNull.Value), DbType.Int32, 4, (Byte)10, (Byte)0),
                            connection.CreateParameter("@IsNull_Ps_Id", (Func<object>)(() => !ps_Id.HasValue ? 1 : 0), DbType.Boolean, 1, (Byte)1, (Byte)0)
                        };
                    },
                    CreateNewtAkteProgrammPoco,
                    extendedDataAction,
                    extendedDataContext
                );
                return result;
            }, null);
        }

        /// <summary>
        /// Opens a connection for the lookup by ProgKey.
        /// </summary>
        public IEnumerable<ExternalApplicationPoco> GetAllExternalApplicationByKey(Int32 progKey)
        {
            return ExceptionManager.Process(() =>
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAllExternalApplicationByKey(connection, progKey);
                }
            }, Enumerable.Empty<ExternalApplicationPoco>());
        }

        /// <summary>
        /// Reads all rows with the given ProgKey, built the same way as the id lookup; the result
        /// is a list, empty when nothing matches.
        /// </summary>
        public IEnumerable<ExternalApplicationPoco> GetAllExternalApplicationByKey(IDatabaseConnection connection, Int32 progKey)
        {
            return ExceptionManager.Process(() =>
            {
                var permissionSql = GeneratePermissionSqltAkteProgramm();
                var orderBy = GettAkteProgrammOrderBy("");
                var sql = String.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}",
                    ExternalApplicationsDataLayerBase.tAkteProgrammDefaulSqlColums,
                    ExternalApplicationsDataLayerBase.tAkteProgrammTableName,
                    tAkteProgrammJoin,
                    " WHERE ",
                    "[dbo].[tAkteProgramm].[ProgKey] = @ProgKey",
                    permissionSql,
                    String.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy
                );
                var commandParameter = new[]
                {
                    connection.CreateParameter("@ProgKey", (Func<object>)(() => progKey), DbType.Int32, 4, (Byte)10, (Byte)0)
                };
                    using (var dbDataReader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default, commandParameter))
                    {
                        return
                            GetAll(dbDataReader, ExternalApplicationsDataLayerBase.IstAkteProgramm, CreateNewtAkteProgrammPoco).ToList();
                    }
            }, Enumerable.Empty<ExternalApplicationPoco>());
        }

        /// <summary>
        /// Stream form of the ProgKey lookup, with the same count-then-rows batch as the other
        /// stream methods.
        /// </summary>
        public System.IO.Stream GetAllExternalApplicationByKeyAsStream(Int32 progKey, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() =>
            {
                 var permissionSql = GeneratePermissionSqltAkteProgramm();
                var orderBy = GettAkteProgrammOrderBy("");
                var sql = String.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}",
                    tAkteProgrammTableName,
                    tAkteProgrammDefaulSqlColums,
                    tAkteProgrammJoin,
                    " WHERE ",
                    "[dbo].[tAkteProgramm].[ProgKey] = @ProgKey",
                    permissionSql,
                    String.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy,
                    " OPTION (FAST 100)"
                    );
                var result = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                result.Initialize(
                    sql,
                    CommandType.Text,
                    CommandBehavior.Default,
                    connection =>
                    {
                        return new[]
                        {
                            connection.CreateParameter("@ProgKey", (Func<object>)(() => progKey), DbType.Int32, 4, (Byte)10, (Byte)0)
                        };
                    },
                    CreateNewtAkteProgrammPoco,
                    extendedDataAction,
                    extendedDataContext
                );
                return result;
            }, null);
        }

        #endregion

        #region ExternalApplication Insert Update

        private static IDatabaseCommand CreateInsertOrUpdateCommand(IDatabaseConnection connection, ExternalApplicationPoco poco)
        {
            var sb = new StringBuilder();
            Boolean needComma = false;

            // Column widths here match the sizes of the write parameters below: 50 for Title, 255
            // for Executable and Arguments.
            sb.Append("DECLARE @tmpTab table(");
            sb.Append("[idAkteProgramm] int");
            sb.Append(",[Title] varchar(50)");
            sb.Append(",[Executable] varchar(255)");
            sb.Append(",[Arguments] varchar(255)");
            sb.Append(",[Ps_Id] int");
            sb.Append(",[Mittype] int");
            sb.Append(",[Original] smallint");
            sb.Append(",[ProgKey] int");
            sb.Append(",[dlGroup] int");
            sb.Append(",[dlCheck] int");
            sb.Append("); ");

            // A server reporting major version 10 or higher gets one MERGE statement; older ones
            // get an UPDATE followed by an INSERT that runs only when the UPDATE captured no row.
            if (connection.GetDatabaseVersion().Major >= 10)
            {
                sb.Append("MERGE [dbo].[tAkteProgramm] ");
                // The source row holds one column per valid field, named after its target column,
                // so the ON clause and the SET list can refer to [source] by name. Example: valid
                // idAkteProgramm and Title give "USING (SELECT @idAkteProgramm AS
                // [idAkteProgramm], @Title AS [Title]) [source]".
                sb.Append("USING (SELECT ");
                if (poco.GetIsValidFast("idAkteProgramm"))
                {
                    // needComma stays false until the first entry is written, so commas go only
                    // between entries.
                    sb.Append(needComma ? ", " : "");
                    sb.Append("@idAkteProgramm AS [idAkteProgramm]");
                    needComma = true;
                }
                if (poco.GetIsValidFast("Title"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("@Title AS [Title]");
                    needComma = true;
                }
                if (poco.GetIsValidFast("Executable"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("@Executable AS [Executable]");
                    needComma = true;
                }
                if (poco.GetIsValidFast("Arguments"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("@Arguments AS [Arguments]");
                    needComma = true;
                }
                if (poco.GetIsValidFast("Ps_Id"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("@Ps_Id AS [Ps_Id]");
                    needComma = true;
                }
                if (poco.GetIsValidFast("Mittype"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("@Mittype AS [Mittype]");
                    needComma = true;
                }
                if (poco.GetIsValidFast("Original"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("@Original AS [Original]");
                    needComma = true;
                }
                if (poco.GetIsValidFast("ProgKey"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("@ProgKey AS [ProgKey]");
                    needComma = true;
                }
                if (poco.GetIsValidFast("dlGroup"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("@dlGroup AS [dlGroup]");
                    needComma = true;
                }
                if (poco.GetIsValidFast("dlCheck"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("@dlCheck AS [dlCheck]");
                    needComma = true;
                }
                sb.Append(") [source] ");
                // The match is on idAkteProgramm: a source id equal to an existing row's id
                // updates that row, any other id leads to the insert branch.
                sb.Append(" ON [dbo].[tAkteProgramm].[idAkteProgramm] = [source].[idAkteProgramm]");
                sb.Append(" WHEN MATCHED");
                // idAkteProgramm is never assigned in the SET list or listed for the INSERT; it
                // serves only as the match key, and a new row's id is read back through OUTPUT.
                sb.Append(" THEN UPDATE SET ");
                // Reset before each list so its first entry gets no leading comma.
                needComma = false;
                if (poco.GetIsValidFast("Title"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("[Title] = source.[Title]");
                    needComma = true;
                }
                if (poco.GetIsValidFast("Executable"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("[Executable] = source.[Executable]");
                    needComma = true;
                }
                if (poco.GetIsValidFast("Arguments"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("[Arguments] = source.[Arguments]");
                    needComma = true;
                }
                if (poco.GetIsValidFast("Ps_Id"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("[Ps_Id] = source.[Ps_Id]");
                    needComma = true;
                }
                if (poco.GetIsValidFast("Mittype"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("[Mittype] = source.[Mittype]");
                    needComma = true;
                }
                if (poco.GetIsValidFast("Original"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("[Original] = source.[Original]");
                    needComma = true;
                }
                if (poco.GetIsValidFast("ProgKey"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("[ProgKey] = source.[ProgKey]");
                    needComma = true;
                }
                if (poco.GetIsValidFast("dlGroup"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("[dlGroup] = source.[dlGroup]");
                    needComma = true;
                }
                if (poco.GetIsValidFast("dlCheck"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("[dlCheck] = source.[dlCheck]");
                    needComma = true;
                }
                // The INSERT column list and the VALUES list after it come from the same checks in
                // the same order, so each column lines up with its parameter.
                sb.Append(" WHEN NOT MATCHED THEN INSERT(");
                needComma = false;
                if (poco.GetIsValidFast("Title"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("[Title]");
                    needComma = true;
                }
                if (poco.GetIsValidFast("Executable"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("[Executable]");
                    needComma = true;
                }
                if (poco.GetIsValidFast("Arguments"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("[Arguments]");
                    needComma = true;
                }
                if (poco.GetIsValidFast("Ps_Id"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("[Ps_Id]");
                    needComma = true;
                }
                if (poco.GetIsValidFast("Mittype"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("[Mittype]");
                    needComma = true;
                }
                if (poco.GetIsValidFast("Original"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("[Original]");
                    needComma = true;
                }
                if (poco.GetIsValidFast("ProgKey"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("[ProgKey]");
                    needComma = true;
                }
                if (poco.GetIsValidFast("dlGroup"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("[dlGroup]");
                    needComma = true;
                }
                if (poco.GetIsValidFast("dlCheck"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("[dlCheck]");
                    needComma = true;
                }
                sb.Append(") VALUES (");
                needComma = false;
                if (poco.GetIsValidFast("Title"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("@Title");
                    needComma = true;
                }
                if (poco.GetIsValidFast("Executable"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("@Executable");
                    needComma = true;
                }
                if (poco.GetIsValidFast("Arguments"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("@Arguments");
                    needComma = true;
                }
                if (poco.GetIsValidFast("Ps_Id"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("@Ps_Id");
                    needComma = true;
                }
                if (poco.GetIsValidFast("Mittype"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("@Mittype");
                    needComma = true;
                }
                if (poco.GetIsValidFast("Original"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("@Original");
                    needComma = true;
                }
                if (poco.GetIsValidFast("ProgKey"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("@ProgKey");
                    needComma = true;
                }
                if (poco.GetIsValidFast("dlGroup"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("@dlGroup");
                    needComma = true;
                }
                if (poco.GetIsValidFast("dlCheck"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("@dlCheck");
                    needComma = true;
                }
                sb.Append(") OUTPUT ");
                // On an insert, every Deleted column is NULL, so COALESCE returns the Inserted
                // values. On an update, Inserted is preferred and Deleted is only the fallback for
                // a NULL Inserted value. The nullable Arguments and Ps_Id columns are read from
                // Inserted alone, so a stored NULL is reported as NULL.
                sb.Append("COALESCE(Inserted.[idAkteProgramm], Deleted.[idAkteProgramm]) AS [idAkteProgramm]");
                sb.Append(",COALESCE(Inserted.[Title], Deleted.[Title]) AS [Title]");
                sb.Append(",COALESCE(Inserted.[Executable], Deleted.[Executable]) AS [Executable]");
                sb.Append(",Inserted.[Arguments] AS [Arguments]");
                sb.Append(",Inserted.[Ps_Id] AS [Ps_Id]");
                sb.Append(",COALESCE(Inserted.[Mittype], Deleted.[Mittype]) AS [Mittype]");
                sb.Append(",COALESCE(Inserted.[Original], Deleted.[Original]) AS [Original]");
                sb.Append(",COALESCE(Inserted.[ProgKey], Deleted.[ProgKey]) AS [ProgKey]");
                sb.Append(",COALESCE(Inserted.[dlGroup], Deleted.[dlGroup]) AS [dlGroup]");
                sb.Append(",COALESCE(Inserted.[dlCheck], Deleted.[dlCheck]) AS [dlCheck]");
                // OUTPUT INTO writes to the table variable instead of returning rows, so the only
                // result set of the batch is the SELECT that follows.
                sb.Append(" INTO @tmpTab; ");

                sb.Append("SELECT * FROM @tmpTab; ");
            }
            else
            {
                // Path for older servers: the update runs first, its OUTPUT copies each updated
                // row into @tmpTab, and the WHERE ties it to @idAkteProgramm.
                sb.Append(" UPDATE [dbo].[tAkteProgramm] SET ");
                needComma = false;
                if (poco.GetIsValidFast("Title"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("[dbo].[tAkteProgramm].[Title] = @Title");
                    needComma = true;
                }
                if (poco.GetIsValidFast("Executable"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("[dbo].[tAkteProgramm].[Executable] = @Executable");
                    needComma = true;
                }
                if (poco.GetIsValidFast("Arguments"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("[dbo].[tAkteProgramm].[Arguments] = @Arguments");
                    needComma = true;
                }
                if (poco.GetIsValidFast("Ps_Id"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("[dbo].[tAkteProgramm].[Ps_Id] = @Ps_Id");
                    needComma = true;
                }
                if (poco.GetIsValidFast("Mittype"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("[dbo].[tAkteProgramm].[Mittype] = @Mittype");
                    needComma = true;
                }
                if (poco.GetIsValidFast("Original"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("[dbo].[tAkteProgramm].[Original] = @Original");
                    needComma = true;
                }
                if (poco.GetIsValidFast("ProgKey"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("[dbo].[tAkteProgramm].[ProgKey] = @ProgKey");
                    needComma = true;
                }
                if (poco.GetIsValidFast("dlGroup"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("[dbo].[tAkteProgramm].[dlGroup] = @dlGroup");
                    needComma = true;
                }
                if (poco.GetIsValidFast("dlCheck"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("[dbo].[tAkteProgramm].[dlCheck] = @dlCheck");
                    needComma = true;
                }

                sb.Append(" OUTPUT ");
                sb.Append("Inserted.[idAkteProgramm] AS [idAkteProgramm]");
                sb.Append(",Inserted.[Title] AS [Title]");
                sb.Append(",Inserted.[Executable] AS [Executable]");
                sb.Append(",Inserted.[Arguments] AS [Arguments]");
                sb.Append(",Inserted.[Ps_Id] AS [Ps_Id]");
                sb.Append(",Inserted.[Mittype] AS [Mittype]");
                sb.Append(",Inserted.[Original] AS [Original]");
                sb.Append(",Inserted.[ProgKey] AS [ProgKey]");
                sb.Append(",Inserted.[dlGroup] AS [dlGroup]");
                sb.Append(",Inserted.[dlCheck] AS [dlCheck]");
                sb.Append(" INTO @tmpTab ");

                // T-SQL places OUTPUT ... INTO before WHERE in an UPDATE, so the condition is
                // appended after the capture clause.
                sb.Append(" WHERE [dbo].[tAkteProgramm].[idAkteProgramm] = @idAkteProgramm");
                sb.Append("; ");

                // The IF governs only the INSERT statement after it: an empty @tmpTab means no row
                // had that id, so the insert runs. Example: a poco with id 42 against a table
                // without row 42 updates nothing, the count is 0 and the row is inserted; with row
                // 42 present it is updated and the insert is skipped.
                sb.Append(" IF 0 = (SELECT COUNT_BIG(*) FROM @tmpTab) ");

                sb.Append("INSERT INTO [dbo].[tAkteProgramm](");
                needComma = false;
                if (poco.GetIsValidFast("Title"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("[dbo].[tAkteProgramm].[Title]");
                    needComma = true;
                }
                if (poco.GetIsValidFast("Executable"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("[dbo].[tAkteProgramm].[Executable]");
                    needComma = true;
                }
                if (poco.GetIsValidFast("Arguments"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("[dbo].[tAkteProgramm].[Arguments]");
                    needComma = true;
                }
                if (poco.GetIsValidFast("Ps_Id"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("[dbo].[tAkteProgramm].[Ps_Id]");
                    needComma = true;
                }
                if (poco.GetIsValidFast("Mittype"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("[dbo].[tAkteProgramm].[Mittype]");
                    needComma = true;
                }
                if (poco.GetIsValidFast("Original"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("[dbo].[tAkteProgramm].[Original]");
                    needComma = true;
                }
                if (poco.GetIsValidFast("ProgKey"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("[dbo].[tAkteProgramm].[ProgKey]");
                    needComma = true;
                }
                if (poco.GetIsValidFast("dlGroup"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("[dbo].[tAkteProgramm].[dlGroup]");
                    needComma = true;
                }
                if (poco.GetIsValidFast("dlCheck"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("[dbo].[tAkteProgramm].[dlCheck]");
                    needComma = true;
                }

                // The insert's OUTPUT also goes into @tmpTab, so on both paths the final SELECT
                // returns the row that was written.
                sb.Append(") OUTPUT ");
                sb.Append("Inserted.[idAkteProgramm] AS [idAkteProgramm]");
                sb.Append(",Inserted.[Title] AS [Title]");
                sb.Append(",Inserted.[Executable] AS [Executable]");
                sb.Append(",Inserted.[Arguments] AS [Arguments]");
                sb.Append(",Inserted.[Ps_Id] AS [Ps_Id]");
                sb.Append(",Inserted.[Mittype] AS [Mittype]");
                sb.Append(",Inserted.[Original] AS [Original]");
                sb.Append(",Inserted.[ProgKey] AS [ProgKey]");
                sb.Append(",Inserted.[dlGroup] AS [dlGroup]");
                sb.Append(",Inserted.[dlCheck] AS [dlCheck]");
                sb.Append(" INTO @tmpTab ");

                sb.Append("VALUES (");
                needComma = false;
                if (poco.GetIsValidFast("Title"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("@Title");
                    needComma = true;
                }
                if (poco.GetIsValidFast("Executable"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("@Executable");
                    needComma = true;
                }
                if (poco.GetIsValidFast("Arguments"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("@Arguments");
                    needComma = true;
                }
                if (poco.GetIsValidFast("Ps_Id"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("@Ps_Id");
                    needComma = true;
                }
                if (poco.GetIsValidFast("Mittype"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("@Mittype");
                    needComma = true;
                }
                if (poco.GetIsValidFast("Original"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("@Original");
                    needComma = true;
                }
                if (poco.GetIsValidFast("ProgKey"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("@ProgKey");
                    needComma = true;
                }
                if (poco.GetIsValidFast("dlGroup"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("@dlGroup");
                    needComma = true;
                }
                if (poco.GetIsValidFast("dlCheck"))
                {
                    sb.Append(needComma ? ", " : "");
                    sb.Append("@dlCheck");
                    needComma = true;
                }
                sb.Append("); ");

                sb.Append("SELECT * FROM @tmpTab;");
            }

            // Parameters are created only for valid fields, matching the placeholders in the SQL;
            // the numbers passed for Title (50) and for Executable and Arguments (255) match the
            // varchar widths declared in @tmpTab.
            var commandParameter = new List<DbParameter>();
            if (poco.GetIsValidFast("idAkteProgramm")) { commandParameter.Add(connection.CreateParameter("@idAkteProgramm", DbType.Int32, 4, (Byte)10, (Byte)0)); }
            if (poco.GetIsValidFast("Title")) { commandParameter.Add(connection.CreateParameter("@Title", DbType.String, 50, (Byte)0, (Byte)0)); }
            if (poco.GetIsValidFast("Executable")) { commandParameter.Add(connection.CreateParameter("@Executable", DbType.String, 255, (Byte)0, (Byte)0)); }
            if (poco.GetIsValidFast("Arguments")) { commandParameter.Add(connection.CreateParameter("@Arguments", DbType.String, 255, (Byte)0, (Byte)0)); }
            if (poco.GetIsValidFast("Ps_Id")) { commandParameter.Add(connection.CreateParameter("@Ps_Id", DbType.Int32, 4, (Byte)10, (Byte)0)); }
            if (poco.GetIsValidFast("Mittype")) { commandParameter.Add(connection.CreateParameter("@Mittype", DbType.Int32, 4, (Byte)10, (Byte)0)); }
            if (poco.GetIsValidFast("Original")) { commandParameter.Add(connection.CreateParameter("@Original", DbType.Int16, 2, (Byte)5, (Byte)0)); }
            if (poco.GetIsValidFast("ProgKey")) { commandParameter.Add(connection.CreateParameter("@ProgKey", DbType.Int32, 4, (Byte)10, (Byte)0)); }
            if (poco.GetIsValidFast("dlGroup")) { commandParameter.Add(connection.CreateParameter("@dlGroup", DbType.Int32, 4, (Byte)10, (Byte)0)); }
            if (poco.GetIsValidFast("dlCheck")) { commandParameter.Add(connection.CreateParameter("@dlCheck", DbType.Int32, 4, (Byte)10, (Byte)0)); }

            // The command goes back to the caller, which prepares it, assigns the values and
            // disposes it.
            return connection.CreateCommand(sb.ToString(), CommandType.Text, commandParameter.ToArray());
        }

        /// <summary>
        /// Runs the batch writer for a single poco on its own connection and returns its first
        /// result, or null when the batch yields nothing.
        /// </summary>
        public ExternalApplicationPoco InsertOrUpdateExternalApplication(ExternalApplicationPoco poco)
        {
            return InsertOrUpdatePreparedExternalApplication(poco.AsEnumerable()).FirstOrDefault();
        }

        /// <summary>
        /// Same on the caller's connection; FirstOrDefault stops the lazy writer after its first
        /// result, and disposing the enumerator runs its finally block, which disposes the command.
        /// </summary>
        public ExternalApplicationPoco InsertOrUpdateExternalApplication(IDatabaseConnection connection, ExternalApplicationPoco poco)
        {
            return InsertOrUpdatePreparedExternalApplication(connection, poco.AsEnumerable()).FirstOrDefault();
        }

        /// <summary>
        /// Opens a connection and forces the lazy writer with ToList before the connection is
        /// disposed, so every poco is written inside the using block.
        /// </summary>
        public IEnumerable<ExternalApplicationPoco> InsertOrUpdatePreparedExternalApplication(IEnumerable<ExternalApplicationPoco> pocos)
        {
            using (var connection = DatabaseConnectionsManager.CreateConnection())
            {
                return InsertOrUpdatePreparedExternalApplication(connection, pocos).ToList();
            }
        }

        /// <summary>
        /// The command is built from each poco's own valid fields, so no row reuses another row's
        /// values.
        /// </summary>
        public IEnumerable<ExternalApplicationPoco> InsertOrUpdatePreparedExternalApplication(IDatabaseConnection connection, IEnumerable<ExternalApplicationPoco> pocos)
        {
            // Holds the command for the poco being written; it is rebuilt per poco because the SQL
            // depends on that poco's valid fields, and the previous one is disposed before being
            // replaced.
            IDatabaseCommand preparedCommand = null;
            // This is an iterator: nothing is written until the result is enumerated, and the
            // finally block runs when enumeration ends or the enumerator is disposed early,
            // releasing the last command.
            try
            {
                foreach (var poco in pocos)
                {
                    if (preparedCommand != null)
                    {
                        preparedCommand.Dispose();
                    }
                    preparedCommand = CreateInsertOrUpdateCommand(connection, poco);
                    // Prepared before values are assigned; each value is then set through the
                    // command's indexer by parameter name, and only for fields that have a
                    // parameter.
                    preparedCommand.Prepare();
                    if (poco.GetIsValidFast("idAkteProgramm")) { preparedCommand["@idAkteProgramm"] = poco.idAkteProgramm; }
                    if (poco.GetIsValidFast("Title")) { preparedCommand["@Title"] = poco.Title; }
                    if (poco.GetIsValidFast("Executable")) { preparedCommand["@Executable"] = poco.Executable; }
                    if (poco.GetIsValidFast("Arguments")) { preparedCommand["@Arguments"] = poco.Arguments; }
                    if (poco.GetIsValidFast("Ps_Id")) { preparedCommand["@Ps_Id"] = poco.Ps_Id; }
                    if (poco.GetIsValidFast("Mittype")) { preparedCommand["@Mittype"] = poco.Mittype; }
                    if (poco.GetIsValidFast("Original")) { preparedCommand["@Original"] = poco.Original; }
                    if (poco.GetIsValidFast("ProgKey")) { preparedCommand["@ProgKey"] = poco.ProgKey; }
                    if (poco.GetIsValidFast("dlGroup")) { preparedCommand["@dlGroup"] = poco.dlGroup; }
                    if (poco.GetIsValidFast("dlCheck")) { preparedCommand["@dlCheck"] = poco.dlCheck; }
                    using (var dbDataReader = connection.ExecuteReader(preparedCommand))
                    {
                        // ToList drains the reader before the next poco runs,
                        // and before the using block closes the reader.
                        foreach (var result in GetAll(dbDataReader, ExternalApplicationsDataLayerBase.IstAkteProgramm, CreateNewtAkteProgrammPoco).ToList())
                        {
                            yield return result;
                        }
                    }
                }
            }
            finally
            {
                // Disposes the last command; earlier ones were disposed inside the loop when
                // replaced.
                preparedCommand?.Dispose();
            }
        }
        #endregion

        #region ExternalApplication Delete

        /// <summary>
        /// Opens a connection for the delete and disposes it after the connection overload returns.
        /// </summary>
        public void DeletePreparedExternalApplication(IEnumerable<ExternalApplicationPoco> pocos)
        {
            using (var connection = DatabaseConnectionsManager.CreateConnection())
            {
                DeletePreparedExternalApplication(connection, pocos);
            }
        }

        public void DeletePreparedExternalApplication(IDatabaseConnection connection, IEnumerable<ExternalApplicationPoco> pocos)
        {
            var sql = @"DELETE FROM [dbo].[tAkteProgramm]  
                           WHERE [dbo].[tAkteProgramm].[idAkteProgramm] = @idAkteProgramm
                            ";
            using (var preparedCommand2 = connection.CreateCommand(sql, CommandType.Text, new[]
            {
                connection.CreateParameter("@idAkteProgramm", DbType.Int32, 4, (Byte)10, (Byte)0)
            }))
            {
                preparedCommand2.Prepare();
                // Each call of the lambda overwrites the same parameter before running the
                // command, so the calls have to happen one after another on this command.
                pocos.AllExecute(p =>
                {
                    preparedCommand2["@idAkteProgramm"] = p.idAkteProgramm;
                    connection.ExecuteNonQuery(preparedCommand2);
                });
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Hook passed to DatabaseConditionCreator while it builds a filter condition; this version
        /// returns false for every property, and what the creator does with that answer is decided
        /// there.
        /// </summary>
        protected virtual Boolean SetCustomConditionParameter(
            String propertyName,
            ConditionParameter conditionParameter,
            IDatabaseConnection connection
        )
        {
            return false;
        }

        /// <summary>
        /// Returns true when at least one trigger belongs to a table of this name, because
        /// Convert.ToBoolean of a non-zero Int64 is true. The match is on sys.tables.name, which
        /// holds the bare name without schema or brackets, so the argument must be like
        /// "tAkteProgramm" rather than tAkteProgrammTableName.
        /// </summary>
        private bool TriggerExists(IDatabaseConnection connection, string tableName)
        {
            var sql = @"SELECT COUNT_BIG(*) FROM sys.triggers tr INNER JOIN sys.tables t ON tr.parent_id = t.object_id
                           Where t.name = @tableName";
            return Convert.ToBoolean(connection.ExecuteScalar<Int64>(sql,
                connection.CreateParameter("@tableName", (Func<object>)(() => tableName))));
        }
        /// <summary>
        /// Calls the stored procedure sp10it_get_id with the table name and a start-transaction
        /// flag, reads its Int32 output parameter and maps -1 to null; any other value is returned
        /// as the id.
        /// </summary>
        private Int32? GetLookupId(IDatabaseConnection connection, string tableName, Boolean startTransaction)
        {
            var sql = "sp10it_get_id";
            var parameters = new[]
                {
                    connection.CreateParameter("@tableName", (Func<object>)(() => tableName)),
                    connection.CreateParameter("@newId", DbType.Int32, ParameterDirection.Output),
                    connection.CreateParameter("@bStartTrans", (Func<object>)(() => (Object)startTransaction)),
                };
            connection.ExecuteNonQuery(sql, CommandType.StoredProcedure, parameters);
            // parameters[1] is @newId, the output parameter, so this index holds only while the
            // array keeps its declared order.
            var retVal = Convert.ToInt32(parameters[1].Value);
            if (retVal == -1)
            {
                return (Int32?)null;
            }
            return retVal;
        }
    }
}
