/*
 * Builds and runs SQL SELECT statements for the tBankAnsprechpartner table and turns the rows into
 * BankAnsprechpartnerPoco objects, either as fully built lists or as an AsyncSerializePocoStream
 * set up with the SQL and parameter delegates. Template reads use the template's valid-property
 * flags twice: once to choose the columns in the SELECT list and once to choose the columns read
 * back from the reader, so those two methods must stay in step. Filter conditions carried by the
 * template are translated through the cached column metadata into a WHERE clause with parameters,
 * and the permission SQL is merged into it. Lookups by idBankAsp or flBank instead use a fixed
 * parameterised WHERE clause plus a check on the reader's column names. Each list method has an
 * overload that opens its own connection and delegates to the overload taking a connection.
 */
namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    using System;
    using System.Collections.Generic;
    using System.Collections;
    using System.Data;
    using System.Data.Common;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Text;
    using System.IO;
    using System.Data.SqlClient;
    using System.Security.Principal;
    using Daltetec.Framework.Shared.Core.Encryption;
    using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
    using BankAnsprechpartnerPoco = Daltetec.Pelriro.Shared.Core.Allgemein.BankAnsprechpartnerPoco;

    public abstract partial class PelriroAllgemeinDataLayerBase
    {
        #region tBankAnsprechpartner

        #region Basic sql and statements...

        /// <summary>
        /// Builds a poco from the current reader row, reading by column name only the properties
        /// the template marks valid; the others keep whatever a new BankAnsprechpartnerPoco holds.
        /// The names read here are the ones GettBankAnsprechpartnerDefaulSqlColumsFromTemplate puts
        /// into the SELECT list, so adding a property to one method and not the other breaks the
        /// mapping. Without a template, or when its ValidProperties is null, the row goes to
        /// CreateNewtBankAnsprechpartnerPoco instead.
        /// </summary>
        protected BankAnsprechpartnerPoco CreateNewtBankAnsprechpartnerPocoByTemplate(DbDataReader dbDataReader, BankAnsprechpartnerPoco template)
        {
            if (template != null && template.ValidProperties != null)
            {
                // if we have a template, we use the template "valid properties" info to determ the properties to set
                BankAnsprechpartnerPoco poco = new BankAnsprechpartnerPoco();

                // Reading by name rather than by ordinal matters here, because a template that
                // leaves out columns shifts the positions of the remaining ones in the result.
                if (template.GetIsValidFast(BankAnsprechpartnerPoco.Properties.idBankAsp))
                {
                    poco.idBankAsp = dbDataReader.GetInt32(BankAnsprechpartnerPoco.Properties.idBankAsp.ToString());
                }

                if (template.GetIsValidFast(BankAnsprechpartnerPoco.Properties.flBank))
                {
                    poco.flBank = dbDataReader.GetInt32(BankAnsprechpartnerPoco.Properties.flBank.ToString());
                }

                if (template.GetIsValidFast(BankAnsprechpartnerPoco.Properties.flPlIDAsp))
                {
                    poco.flPlIDAsp = dbDataReader.GetInt32(BankAnsprechpartnerPoco.Properties.flPlIDAsp.ToString());
                }

                if (template.GetIsValidFast(BankAnsprechpartnerPoco.Properties.dbDefault))
                {
                    // dbDefault is read with GetInt16, matching the SmallInt type declared for it
                    // in the column metadata below; the other integer columns are Int.
                    poco.dbDefault = dbDataReader.GetInt16(BankAnsprechpartnerPoco.Properties.dbDefault.ToString());
                }

                if (template.GetIsValidFast(BankAnsprechpartnerPoco.Properties.flZeit))
                {
                    poco.flZeit = dbDataReader.GetInt32(BankAnsprechpartnerPoco.Properties.flZeit.ToString());
                }

                if (template.GetIsValidFast(BankAnsprechpartnerPoco.Properties.RowVersion))
                {
                    // RowVersion is read through GetBinary, matching its Binary/Timestamp entry in
                    // the column metadata.
                    poco.RowVersion = dbDataReader.GetBinary(BankAnsprechpartnerPoco.Properties.RowVersion.ToString());
                }
                return poco;
            }

            return CreateNewtBankAnsprechpartnerPoco(dbDataReader);
        }

        /// <summary>
        /// Returns the comma-separated SELECT list for a template read: each property the template
        /// marks valid adds "table.[name]," in the fixed order idBankAsp, flBank, flPlIDAsp,
        /// dbDefault, flZeit, RowVersion. Example: with only idBankAsp and flZeit valid and T as
        /// tBankAnsprechpartnerTableName, the builder holds "T.[idBankAsp],T.[flZeit]," and the
        /// result is "T.[idBankAsp],T.[flZeit]". Without a template or its ValidProperties, the
        /// default column list is returned.
        /// </summary>
        protected static string GettBankAnsprechpartnerDefaulSqlColumsFromTemplate(BankAnsprechpartnerPoco template)
        {
            if (template != null && template.ValidProperties != null)
            {
                // if we have a template, we use the template "valid properties" info to an optimizes sql statement
                StringBuilder stringBuilder = new StringBuilder();

                string tableName = tBankAnsprechpartnerTableName;
                if (template.GetIsValidFast(BankAnsprechpartnerPoco.Properties.idBankAsp))
                    stringBuilder.AppendFormat("{0}.[{1}],", tableName, BankAnsprechpartnerPoco.Properties.idBankAsp);
                if (template.GetIsValidFast(BankAnsprechpartnerPoco.Properties.flBank))
                    stringBuilder.AppendFormat("{0}.[{1}],", tableName, BankAnsprechpartnerPoco.Properties.flBank);
                if (template.GetIsValidFast(BankAnsprechpartnerPoco.Properties.flPlIDAsp))
                    stringBuilder.AppendFormat("{0}.[{1}],", tableName, BankAnsprechpartnerPoco.Properties.flPlIDAsp);
                if (template.GetIsValidFast(BankAnsprechpartnerPoco.Properties.dbDefault))
                    stringBuilder.AppendFormat("{0}.[{1}],", tableName, BankAnsprechpartnerPoco.Properties.dbDefault);
                if (template.GetIsValidFast(BankAnsprechpartnerPoco.Properties.flZeit))
                    stringBuilder.AppendFormat("{0}.[{1}],", tableName, BankAnsprechpartnerPoco.Properties.flZeit);
                if (template.GetIsValidFast(BankAnsprechpartnerPoco.Properties.RowVersion))
                    stringBuilder.AppendFormat("{0}.[{1}],", tableName, BankAnsprechpartnerPoco.Properties.RowVersion);

                // Every appended item ends with exactly one comma, so removing a single trailing
                // comma leaves a valid list.
                string sql = stringBuilder.ToString().Trim();
                if (sql.Length > 0 && sql.EndsWith(","))
                {
                    sql = sql.Remove(sql.Length - 1);
                }
                return sql;
            }

            return tBankAnsprechpartnerDefaulSqlColums;
        }

        /// <summary>
        /// Checks that the result set has at least six columns (FieldCount &gt; 5) whose first six
        /// names are, in this order, idBankAsp, flBank, flPlIDAsp, dbDefault, flZeit and
        /// RowVersion, compared with ordinal string equality. The non-template queries below pass
        /// it to GetAll; they select the default column list, so its order has to keep matching
        /// these positions.
        /// </summary>
        protected static bool IstBankAnsprechpartner(DbDataReader dbDataReader)
        {
            return dbDataReader.FieldCount > 5 &&
                 dbDataReader.GetName(0) == BankAnsprechpartnerPoco.Properties.idBankAsp.ToString() &&
                dbDataReader.GetName(1) == BankAnsprechpartnerPoco.Properties.flBank.ToString() &&
                dbDataReader.GetName(2) == BankAnsprechpartnerPoco.Properties.flPlIDAsp.ToString() &&
                dbDataReader.GetName(3) == BankAnsprechpartnerPoco.Properties.dbDefault.ToString() &&
                dbDataReader.GetName(4) == BankAnsprechpartnerPoco.Properties.flZeit.ToString() &&
                dbDataReader.GetName(5) == BankAnsprechpartnerPoco.Properties.RowVersion.ToString();
        }

        /// <summary>
        /// Creates the watcher for this table, handing it the ServiceLocator and the full-row
        /// factory CreateNewtBankAnsprechpartnerPoco as the delegate for building pocos.
        /// </summary>
        public WatcherBase<BankAnsprechpartnerPoco> CreateBankAnsprechpartnerWatcher()
        {
            return new BankAnsprechpartnerWatcher(ServiceLocator, CreateNewtBankAnsprechpartnerPoco);
        }

        /// <summary>
        /// Lazily builds and caches the column metadata that GetBankAnsprechpartnerFilterCondition
        /// hands to DatabaseConditionCreator. Keys are the plain property names, while ColumnName
        /// holds the bracketed SQL name, so each entry pairs a poco property with its column, its
        /// DbType and its SqlDbType.
        /// </summary>
        public IDatabaseTableColumnInformation GettBankAnsprechpartnerDatabaseTableColumnInformation
        {
            get
            {
                // The first read fills the field; later reads return that same instance, so every
                // filter translation shares one set of entries.
                if (_tBankAnsprechpartnerDatabaseTableColumnInformation == null)
                {
                    _tBankAnsprechpartnerDatabaseTableColumnInformation = new DatabaseTableColumnInformation()
                    {
                        TableName = tBankAnsprechpartnerTableName,
                    };

                    // Every column is declared non-nullable, which matches the reader code above
                    // calling GetInt32, GetInt16 and GetBinary without null checks.
                    _tBankAnsprechpartnerDatabaseTableColumnInformation.Columns.Add(BankAnsprechpartnerPoco.Properties.idBankAsp.ToString(), new DatabaseColumnInformation()
                    {
                        ColumnName = "[idBankAsp]",
                        DataType = DbType.Int32,
                        IsNullable = false,
                        SqlDataType = SqlDbType.Int
                    });
                    _tBankAnsprechpartnerDatabaseTableColumnInformation.Columns.Add(BankAnsprechpartnerPoco.Properties.flBank.ToString(), new DatabaseColumnInformation()
                    {
                        ColumnName = "[flBank]",
                        DataType = DbType.Int32,
                        IsNullable = false,
                        SqlDataType = SqlDbType.Int
                    });
                    _tBankAnsprechpartnerDatabaseTableColumnInformation.Columns.Add(BankAnsprechpartnerPoco.Properties.flPlIDAsp.ToString(), new DatabaseColumnInformation()
                    {
                        ColumnName = "[flPlIDAsp]",
                        DataType = DbType.Int32,
                        IsNullable = false,
                        SqlDataType = SqlDbType.Int
                    });
                    _tBankAnsprechpartnerDatabaseTableColumnInformation.Columns.Add(BankAnsprechpartnerPoco.Properties.dbDefault.ToString(), new DatabaseColumnInformation()
                    {
                        ColumnName = "[dbDefault]",
                        DataType = DbType.Int16,
                        IsNullable = false,
                        SqlDataType = SqlDbType.SmallInt
                    });
                    _tBankAnsprechpartnerDatabaseTableColumnInformation.Columns.Add(BankAnsprechpartnerPoco.Properties.flZeit.ToString(), new DatabaseColumnInformation()
                    {
                        ColumnName = "[flZeit]",
                        DataType = DbType.Int32,
                        IsNullable = false,
                        SqlDataType = SqlDbType.Int
                    });
                    // RowVersion maps to DbType.Binary with SqlDbType.Timestamp, the SQL Server
                    // rowversion type.
                    _tBankAnsprechpartnerDatabaseTableColumnInformation.Columns.Add(BankAnsprechpartnerPoco.Properties.RowVersion.ToString(), new DatabaseColumnInformation()
                    {
                        ColumnName = "[RowVersion]",
                        DataType = DbType.Binary,
                        IsNullable = false,
                        SqlDataType = SqlDbType.Timestamp
                    });
                }

                return _tBankAnsprechpartnerDatabaseTableColumnInformation;
            }
        }


        /// <summary>
        /// Generates the permission SQL.
        /// </summary>
        /// <returns>String.</returns>
        private string GeneratePermissionSqltBankAnsprechpartner()
        {
            string permissionSql = string.Empty;

            return permissionSql;
        }

        #endregion // End Basic sql and statements...

        #region GetBankAnsprechpartnerFilterCondition

        /// <summary>
        /// Build the filter condition for getting all BankAnsprechpartner depending on the passed filter conditions (FilterConditions)
        /// </summary>
        public DatabaseConditionResult GetBankAnsprechpartnerFilterCondition(IDatabaseConnection connection, BankAnsprechpartnerPoco filterTemplate, bool includePermissions = true)
        {
            // Returns null, meaning no filter, when there is no template, when the template does
            // not implement IFilterConditions, or when the creator returns null; the callers shown
            // then build the query with no WHERE clause and no parameters.
            if (filterTemplate == null)
                return null;

            Daltetec.Framework.Shared.Core.BasicServices.IFilterConditions filterConditionPoco = filterTemplate as Daltetec.Framework.Shared.Core.BasicServices.IFilterConditions;
            if (filterConditionPoco == null)
                return null;

            // The column metadata supplies names and types for the translation, and
            // SetCustomConditionParameter is passed along as the creator's callback.
            DatabaseConditionResult databaseConditionResult = DatabaseConditionCreator.CreateDatabaseCondition(
                filterConditionPoco.FilterConditions, GettBankAnsprechpartnerDatabaseTableColumnInformation, connection, SetCustomConditionParameter);
            if (databaseConditionResult == null)
                return null;

            // A translation error is thrown as a fault exception instead of being returned inside
            // the result.
            if (databaseConditionResult.HasErrors)
                throw databaseConditionResult.Error.CreateFaultException();

            // Merges permission SQL into the condition. Example: permission "P" and condition "C"
            // give "P AND C"; empty permission and "C" give "C"; "P" and an empty condition give
            // "P"; both empty set Condition to null, which callers treat as no WHERE clause.
            if (includePermissions)
            {
                string permissionSql = GeneratePermissionSqltBankAnsprechpartner();
                if (!string.IsNullOrEmpty(databaseConditionResult.Condition))
                    databaseConditionResult.Condition = string.Format("{0}{1}{2}",
                        permissionSql,
                        string.IsNullOrEmpty(permissionSql) ? "" : " AND ",
                        databaseConditionResult.Condition);
                else
                    databaseConditionResult.Condition = (string.IsNullOrEmpty(permissionSql) ? null : permissionSql);
            }

            return databaseConditionResult;
        }

        /// <summary> 
        /// Gets all BankAnsprechpartners by the passed template.
        /// </summary>
        public IEnumerable<BankAnsprechpartnerPoco> GetBankAnsprechpartnerByTemplate(BankAnsprechpartnerPoco template)
        {
            // Opens a connection for this call and disposes it when the inner overload returns;
            // this works because the inner overload hands back an already built list.
            return ExceptionManager.Process(() =>
            {
                using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetBankAnsprechpartnerByTemplate(connection, template);
                }
            }, Enumerable.Empty<BankAnsprechpartnerPoco>());
        }

        /// <summary>
        /// Gets all BankAnsprechpartners by the passed template.
        /// </summary>
        public IEnumerable<BankAnsprechpartnerPoco> GetBankAnsprechpartnerByTemplate(IDatabaseConnection connection, BankAnsprechpartnerPoco template)
        {
            return ExceptionManager.Process(() =>
            {
                // The filter condition is created with the same connection object that then
                // executes the query with its parameters.
                DatabaseConditionResult databaseConditionResult = GetBankAnsprechpartnerFilterCondition(connection, template);
                // Example: a condition "C" gives " WHERE C"; a null result or an empty condition
                // gives an empty string, so the SELECT has no WHERE part.
                string whereClause = databaseConditionResult == null ? "" : (string.IsNullOrEmpty(databaseConditionResult.Condition) ? "" : string.Format(" WHERE {0}", databaseConditionResult.Condition));
                // The column list comes from the template, so it holds exactly the columns
                // CreateNewtBankAnsprechpartnerPocoByTemplate reads; the join text follows the
                // table name and precedes the WHERE clause.
                string sql = string.Format("SELECT {0} FROM {1}{2}{3}", GettBankAnsprechpartnerDefaulSqlColumsFromTemplate(template), tBankAnsprechpartnerTableName, tBankAnsprechpartnerJoin, whereClause);
                // ToList below reads every row while the reader is still open, which is what makes
                // disposing the reader right after the return correct.
                using (DbDataReader dbDataReader = connection.ExecuteReader(sql,
                    CommandType.Text, CommandBehavior.Default,
                    databaseConditionResult == null ? null : databaseConditionResult.DbParameter))
                {
                    // We can return, because using will clenup the reader...
                    return GetAllByTemplate<BankAnsprechpartnerPoco>(dbDataReader, template, CreateNewtBankAnsprechpartnerPocoByTemplate).ToList();
                }
            }, Enumerable.Empty<BankAnsprechpartnerPoco>());
        }

        /// <summary>
        /// Gets all BankAnsprechpartners by the passed template as stream.
        /// </summary>
        public Stream GetBankAnsprechpartnerByTemplateAsStream(BankAnsprechpartnerPoco template, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            // Resolves an AsyncSerializePocoStream from the ServiceLocator and configures it with
            // delegates rather than results: getSqlAction builds the SQL and its parameters from
            // whatever connection it receives, and rows are mapped by the template-aware factory.
            return ExceptionManager.Process(() =>
            {
                AsyncSerializePocoStream stream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                // createBaseOutObjectFunction casts its second argument to BankAnsprechpartnerPoco
                // before mapping, and the template itself is what is passed as poco.
                stream.InitializeByTemplate(
                    getSqlAction: (IDatabaseConnection connection) =>
                    {
                        DatabaseConditionResult databaseConditionResult = GetBankAnsprechpartnerFilterCondition(connection, template);
                        // The WHERE clause is built as in the list version and inserted into both
                        // statements below: a COUNT_BIG(*) over the table, join and condition,
                        // then the template's column list with OPTION (FAST 100), the SQL Server
                        // hint to favour returning the first 100 rows quickly.
                        string whereClause = databaseConditionResult == null ? "" : (string.IsNullOrEmpty(databaseConditionResult.Condition) ? "" : string.Format(" WHERE {0}", databaseConditionResult.Condition));

                        // Because of vbVeryFast we cannot use the statement WITH(NOLOCK)
                        string sql = string.Format("SELECT COUNT_BIG(*) FROM {1}{2}{3}; SELECT {0} FROM {1}{2}{3}{4}", GettBankAnsprechpartnerDefaulSqlColumsFromTemplate(template), tBankAnsprechpartnerTableName, tBankAnsprechpartnerJoin, whereClause, " OPTION (FAST 100)");
                        // Both statements share the one parameter set; it is null when there is no
                        // filter condition.
                        return Tuple.Create(sql, databaseConditionResult == null ? null : databaseConditionResult.DbParameter);
                    },
                    commandType: CommandType.Text,
                    commandBehavior: CommandBehavior.Default,
                    createBaseOutObjectFunction: delegate (DbDataReader r, object p) { return CreateNewtBankAnsprechpartnerPocoByTemplate(r, (BankAnsprechpartnerPoco)p); },
                    extendedDataAction: extendedDataAction, extendedDataContext: extendedDataContext,
                    poco: template);

                return stream;

            }, null);
        }

        #endregion // End GetBankAnsprechpartnerFilterCondition

        #region GetAllBankAnsprechpartner

        /// <summary>
        /// Gets all BankAnsprechpartners by <paramref name="idBankAsp"/>.
        /// </summary>
        public IEnumerable<BankAnsprechpartnerPoco> GetAllBankAnsprechpartner(System.Int32 idBankAsp)
        {
            return ExceptionManager.Process(() =>
                {
                    using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
                    {
                        return GetAllBankAnsprechpartner(connection, idBankAsp);
                    }
                }, System.Linq.Enumerable.Empty<BankAnsprechpartnerPoco>());
        }

        /// <summary>
        /// Gets all BankAnsprechpartners by <paramref name="idBankAsp"/>.
        /// </summary>
        public IEnumerable<BankAnsprechpartnerPoco> GetAllBankAnsprechpartner(IDatabaseConnection connection, System.Int32 idBankAsp)
        {
            // Selects the default column list where idBankAsp equals @idBankAsp; the value is
            // bound as an Int32 parameter, not written into the SQL text.
            return ExceptionManager.Process(() =>
                {
                    // permissionSql is concatenated directly after the key condition with no
                    // separator, so any text it yields must carry its own leading connector.
                    string permissionSql = GeneratePermissionSqltBankAnsprechpartner();

                    // GettBankAnsprechpartnerOrderBy is called with an empty string; when it
                    // returns nothing, neither " ORDER BY " nor a column is added.
                    string orderBy = GettBankAnsprechpartnerOrderBy("");
                    // Because of vbVeryFast we cannot use the statement WITH(NOLOCK)
                    string sql = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}", tBankAnsprechpartnerDefaulSqlColums, tBankAnsprechpartnerTableName, tBankAnsprechpartnerJoin, " WHERE ", "[dbo].[tBankAnsprechpartner].[idBankAsp] = @idBankAsp", permissionSql, string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy);

                    // Example with empty permission and order: "SELECT cols FROM T<join> WHERE
                    // [dbo].[tBankAnsprechpartner].[idBankAsp] = @idBankAsp". GetAll checks the
                    // result shape with IstBankAnsprechpartner and builds full rows with
                    // CreateNewtBankAnsprechpartnerPoco; ToList reads them all before the reader
                    // closes.
                    using (DbDataReader dbDataReader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default, connection.CreateParameter("@idBankAsp", () => idBankAsp, DbType.Int32, 4, 10, 0)))
                    {
                        // We can return, because using will clenup the reader...
                        return GetAll<BankAnsprechpartnerPoco>(dbDataReader, IstBankAnsprechpartner, CreateNewtBankAnsprechpartnerPoco).ToList();
                    }

                }, System.Linq.Enumerable.Empty<BankAnsprechpartnerPoco>());
        }

        /// <summary>
        /// Gets all BankAnsprechpartners by <paramref name="idBankAsp"/> as stream.
        /// </summary>
        public Stream GetAllBankAnsprechpartnerAsStream(System.Int32 idBankAsp, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            // Trace of the format string with table T: placeholders 0, 3, 4 and 5 give "SELECT
            // COUNT_BIG(*) FROM T WHERE ...idBankAsp = @idBankAsp"+permission, and the second
            // statement adds the column list, join, optional ORDER BY and OPTION (FAST 100).
            return ExceptionManager.Process(() =>
                {
                    string permissionSql = GeneratePermissionSqltBankAnsprechpartner();

                    string orderBy = GettBankAnsprechpartnerOrderBy("");
                    // Because of vbVeryFast we cannot use the statement WITH(NOLOCK)
                    string sql = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}", tBankAnsprechpartnerTableName, tBankAnsprechpartnerDefaulSqlColums, tBankAnsprechpartnerJoin, " WHERE ", "[dbo].[tBankAnsprechpartner].[idBankAsp] = @idBankAsp", permissionSql, string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy, " OPTION (FAST 100)");
                    AsyncSerializePocoStream stream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                    // The parameter is built by the dbParameter delegate from the connection
                    // passed to it, so a fresh parameter is made for that connection each time the
                    // delegate runs.
                    stream.Initialize(
                        sql: sql,
                        commandType: CommandType.Text,
                        commandBehavior: CommandBehavior.Default,
                        dbParameter: delegate(IDatabaseConnection connection) { return new DbParameter[] { connection.CreateParameter("@idBankAsp", () => idBankAsp, DbType.Int32, 4, 10, 0) }; },
                        createOutObject: CreateNewtBankAnsprechpartnerPoco,
                        extendedDataAction: extendedDataAction, extendedDataContext: extendedDataContext);
                    return stream;

                }, null);
        }


        /// <summary>
        /// Gets all BankAnsprechpartners.
        /// </summary>
        public IEnumerable<BankAnsprechpartnerPoco> GetAllBankAnsprechpartner()
        {
            return ExceptionManager.Process(() =>
            {
                // Same pattern as the other convenience overloads: the connection lives only for
                // this call and the inner list is complete before disposal.
                using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAllBankAnsprechpartner(connection);
                }
            }, Enumerable.Empty<BankAnsprechpartnerPoco>());
        }

        /// <summary>
        /// Gets all BankAnsprechpartners.
        /// </summary>
        public IEnumerable<BankAnsprechpartnerPoco> GetAllBankAnsprechpartner(IDatabaseConnection connection)
        {
            return ExceptionManager.Process(() =>
            {
                string permissionSql = GeneratePermissionSqltBankAnsprechpartner();

                string orderBy = GettBankAnsprechpartnerOrderBy("");
                // Because of vbVeryFast we cannot use the statement WITH(NOLOCK)
                string sql = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}", tBankAnsprechpartnerDefaulSqlColums, tBankAnsprechpartnerTableName, tBankAnsprechpartnerJoin, "", "", permissionSql,
                     string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy);
                // Placeholders 3 and 4 are empty strings here, so there is no WHERE keyword and
                // permissionSql, when present, follows the join directly; ExecuteReader gets no
                // parameters.
                using (DbDataReader dbDataReader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default))
                {
                    // We can return, because using will clenup the reader...
                    return GetAll<BankAnsprechpartnerPoco>(dbDataReader, IstBankAnsprechpartner, CreateNewtBankAnsprechpartnerPoco).ToList();
                }
            }, Enumerable.Empty<BankAnsprechpartnerPoco>());
        }

        /// <summary>
        /// Gets all BankAnsprechpartners as stream.
        /// </summary>
        public Stream GetAllBankAnsprechpartnerAsStream(Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() =>
            {
                // Builds the same two-statement count-then-select SQL as the keyed stream, but
                // with empty WHERE placeholders, so both statements cover the whole table.
                string permissionSql = GeneratePermissionSqltBankAnsprechpartner();

                string orderBy = GettBankAnsprechpartnerOrderBy("");
                // Because of vbVeryFast we cannot use the statement WITH(NOLOCK)
                string sql = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}", tBankAnsprechpartnerTableName, tBankAnsprechpartnerDefaulSqlColums, tBankAnsprechpartnerJoin, "", "", permissionSql,
                     string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy, " OPTION (FAST 100)");
                AsyncSerializePocoStream stream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                // The dbParameter delegate returns an empty array because the SQL has no parameter
                // placeholders.
                stream.Initialize(
                    sql: sql,
                    commandType: CommandType.Text,
                    commandBehavior: CommandBehavior.Default,
                    dbParameter: delegate(IDatabaseConnection connection) { return new DbParameter[0]; },
                    createOutObject: CreateNewtBankAnsprechpartnerPoco,
                    extendedDataAction: extendedDataAction, extendedDataContext: extendedDataContext);
                return stream;

            }, null);
        }

        #endregion // End GetAllBankAnsprechpartner

        #region GetAllBankAnsprechpartnerByBankId

        /// <summary>
        /// Gets all BankAnsprechpartners by <paramref name="flBank"/>.
        /// </summary>
        public IEnumerable<BankAnsprechpartnerPoco> GetAllBankAnsprechpartnerByBankId(System.Int32 flBank)
        {
            return ExceptionManager.Process(() =>
                {
                    using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
                    {
                        return GetAllBankAnsprechpartnerByBankId(connection, flBank);
                    }
                }, System.Linq.Enumerable.Empty<BankAnsprechpartnerPoco>());
        }

        /// <summary>
        /// Gets all BankAnsprechpartners by <paramref name="flBank"/>.
        /// </summary>
        public IEnumerable<BankAnsprechpartnerPoco> GetAllBankAnsprechpartnerByBankId(IDatabaseConnection connection, System.Int32 flBank)
        {
            // Same as the idBankAsp lookup, but filters on flBank = @flBank and can return many
            // rows, one per matching record.
            return ExceptionManager.Process(() =>
                {
                    string permissionSql = GeneratePermissionSqltBankAnsprechpartner();

                    string orderBy = GettBankAnsprechpartnerOrderBy("");
                    // Because of vbVeryFast we cannot use the statement WITH(NOLOCK)
                    string sql = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}", tBankAnsprechpartnerDefaulSqlColums, tBankAnsprechpartnerTableName, tBankAnsprechpartnerJoin, " WHERE ", "[dbo].[tBankAnsprechpartner].[flBank] = @flBank", permissionSql, string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy);

                    // The flBank value is bound as an Int32 parameter named @flBank, matching the
                    // placeholder in the condition text above.
                    using (DbDataReader dbDataReader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default, connection.CreateParameter("@flBank", () => flBank, DbType.Int32, 4, 10, 0)))
                    {
                        // We can return, because using will clenup the reader...
                        return GetAll<BankAnsprechpartnerPoco>(dbDataReader, IstBankAnsprechpartner, CreateNewtBankAnsprechpartnerPoco).ToList();
                    }

                }, System.Linq.Enumerable.Empty<BankAnsprechpartnerPoco>());
        }

        /// <summary>
        /// Gets all BankAnsprechpartners by <paramref name="flBank"/> as stream.
        /// </summary>
        public Stream GetAllBankAnsprechpartnerByBankIdAsStream(System.Int32 flBank, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            // Keyed stream variant for flBank: the COUNT_BIG and SELECT statements both carry the
            // flBank condition, and only the SELECT adds the join, ORDER BY and OPTION (FAST 100).
            return ExceptionManager.Process(() =>
                {
                    string permissionSql = GeneratePermissionSqltBankAnsprechpartner();

                    string orderBy = GettBankAnsprechpartnerOrderBy("");
                    // Because of vbVeryFast we cannot use the statement WITH(NOLOCK)
                    string sql = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}", tBankAnsprechpartnerTableName, tBankAnsprechpartnerDefaulSqlColums, tBankAnsprechpartnerJoin, " WHERE ", "[dbo].[tBankAnsprechpartner].[flBank] = @flBank", permissionSql, string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy, " OPTION (FAST 100)");
                    AsyncSerializePocoStream stream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                    // As in the idBankAsp stream, the @flBank parameter is created by the delegate
                    // from the connection it receives.
                    stream.Initialize(
                        sql: sql,
                        commandType: CommandType.Text,
                        commandBehavior: CommandBehavior.Default,
                        dbParameter: delegate(IDatabaseConnection connection) { return new DbParameter[] { connection.CreateParameter("@flBank", () => flBank, DbType.Int32, 4, 10, 0) }; },
                        createOutObject: CreateNewtBankAnsprechpartnerPoco,
                        extendedDataAction: extendedDataAction, extendedDataContext: extendedDataContext);
                    return stream;

                }, null);
        }



        #endregion // End GetAllBankAnsprechpartnerByBankId

        #endregion // End tBankAnsprechpartner

    }
}
