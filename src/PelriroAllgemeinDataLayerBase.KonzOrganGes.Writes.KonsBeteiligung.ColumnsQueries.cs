/*
 * Reads rows of tKonsBeteiligung into KonsBeteiligungPoco objects, either as fully built lists or
 * as serialized streams, and deletes tKonzOrganGes rows one id at a time with a prepared command.
 * Template-driven reads use the template's valid-property flags twice: once to choose the selected
 * columns and once to choose which properties to fill, so those two lists must stay in step.
 * Filter templates that implement IFilterConditions are turned into a parameterised WHERE clause
 * through the cached column metadata, and a permission condition is merged into it; the private
 * permission builder returns an empty string. Each public read that takes no connection opens one,
 * delegates to the overload that takes a connection, and wraps the work in
 * ExceptionManager.Process.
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
using Daltetec.Framework.Shared.Core.BusinessEntities.SharedConstants;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using Daltetec.Framework.Shared.Core.AccessControl;
using Daltetec.Framework.Shared.Core.Encryption;

using Daltetec.Pelriro.Shared.Core.Allgemein;

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    /// <summary>
    /// Base class for ...DataLayer*
    /// </summary>
    public abstract partial class PelriroAllgemeinDataLayerBase
    {
        #region tKonsBeteiligung

        /// <summary>
        /// Deletes one tKonzOrganGes row per poco, matched on idKonzOrganGes, on the caller's
        /// connection. An empty sequence runs no statement at all.
        /// </summary>
        public void DeletePreparedKonzOrganGes(IDatabaseConnection connection, IEnumerable<KonzOrganGesPoco> pocos)
        {
            String sql = @"DELETE FROM [dbo].[tKonzOrganGes]  
                           WHERE [dbo].[tKonzOrganGes].[idKonzOrganGes] = @idKonzOrganGes
                            ";
            // The command and its single Int32 parameter are created once and disposed after the
            // loop, so every poco reuses the same statement object.
            using (IDatabaseCommand preparedCommand = connection.CreateCommand(sql, CommandType.Text,
                                            connection.CreateParameter("@idKonzOrganGes", DbType.Int32, 4, 10, 0)))
            {
                // Preparing before the loop lets the database compile the DELETE once; each
                // iteration after that only swaps the parameter value.
                preparedCommand.Prepare();

                // AllExecute applies the action to each poco. The parameter must be set before
                // ExecuteNonQuery, because the shared command otherwise still carries the value
                // from the previous iteration.
                pocos.AllExecute(p => 
                        {
                            preparedCommand["@idKonzOrganGes"] = p.idKonzOrganGes;
                            connection.ExecuteNonQuery(preparedCommand);
                        });
            }
        }

        /// <summary>
        /// Extra SQL placed directly after the table name in every SELECT here, including the
        /// COUNT_BIG statements. It is empty by default. An override must supply its own leading
        /// space and keywords, because nothing is inserted between the table name and this text.
        /// </summary>
        protected virtual String tKonsBeteiligungJoin
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// Hook for the ORDER BY body. Callers pass an empty string, and an empty result means no
        /// ORDER BY clause is emitted. An override returns only the column list, because callers
        /// add " ORDER BY " themselves.
        /// </summary>
        protected virtual String GettKonsBeteiligungOrderBy(String orderBy)
        {
            return orderBy;
        }

        /// <summary>
        /// Maps the current reader row to a poco by column name, reading all eleven columns.
        /// Nullable columns use the GetNullable* readers, so the query must select every one of
        /// these names.
        /// </summary>
        protected KonsBeteiligungPoco CreateNewtKonsBeteiligungPoco(DbDataReader dbDataReader)
        {
            return new KonsBeteiligungPoco
                                              {
                                                    idKonsBeteiligung = dbDataReader.GetInt32("idKonsBeteiligung"),
                                                    flKonzOrganGes = dbDataReader.GetInt32("flKonzOrganGes"),
                                                    ddKonzernVon = dbDataReader.GetNullableDateTime("ddKonzernVon"),
                                                    ddKonzernBis = dbDataReader.GetNullableDateTime("ddKonzernBis"),
                                                    dzKtoBeteiligung = dbDataReader.GetDecimal("dzKtoBeteiligung"),
                                                    dcInfo = dbDataReader.GetString("dcInfo"),
                                                    diNichtAktiv = dbDataReader.GetNullableInt16("diNichtAktiv"),
                                                    flMitCreated = dbDataReader.GetInt32("flMitCreated"),
                                                    flMitUpdated = dbDataReader.GetNullableInt32("flMitUpdated"),
                                                    ddCreated = dbDataReader.GetDateTime("ddCreated"),
                                                    ddUpdated = dbDataReader.GetNullableDateTime("ddUpdated"),
                                              };
        }

        /// <summary>
        /// Fills only the properties the template marks valid, reading each one by name; the other
        /// properties keep the poco's defaults. A null template, or one without ValidProperties,
        /// falls back to the full mapping. Example: with only idKonsBeteiligung and dcInfo valid,
        /// just those two columns are read.
        /// </summary>
        protected KonsBeteiligungPoco CreateNewtKonsBeteiligungPocoByTemplate(DbDataReader dbDataReader, KonsBeteiligungPoco template)
        {
            if (template != null && template.ValidProperties != null)
            {
                KonsBeteiligungPoco newPoco = new KonsBeteiligungPoco();
                // These checks must match GettKonsBeteiligungDefaulSqlColumsFromTemplate for the
                // same template, because a property read here needs its column in the SELECT list
                // built there.
                if (template.GetIsValidFast("idKonsBeteiligung"))
                    newPoco.idKonsBeteiligung = dbDataReader.GetInt32("idKonsBeteiligung");
                if (template.GetIsValidFast("flKonzOrganGes"))
                    newPoco.flKonzOrganGes = dbDataReader.GetInt32("flKonzOrganGes");
                if (template.GetIsValidFast("ddKonzernVon"))
                    newPoco.ddKonzernVon = dbDataReader.GetNullableDateTime("ddKonzernVon");
                if (template.GetIsValidFast("ddKonzernBis"))
                    newPoco.ddKonzernBis = dbDataReader.GetNullableDateTime("ddKonzernBis");
                if (template.GetIsValidFast("dzKtoBeteiligung"))
                    newPoco.dzKtoBeteiligung = dbDataReader.GetDecimal("dzKtoBeteiligung");
                if (template.GetIsValidFast("dcInfo"))
                    newPoco.dcInfo = dbDataReader.GetString("dcInfo");
                if (template.GetIsValidFast("diNichtAktiv"))
                    newPoco.diNichtAktiv = dbDataReader.GetNullableInt16("diNichtAktiv");
                if (template.GetIsValidFast("flMitCreated"))
                    newPoco.flMitCreated = dbDataReader.GetInt32("flMitCreated");
                if (template.GetIsValidFast("flMitUpdated"))
                    newPoco.flMitUpdated = dbDataReader.GetNullableInt32("flMitUpdated");
                if (template.GetIsValidFast("ddCreated"))
                    newPoco.ddCreated = dbDataReader.GetDateTime("ddCreated");
                if (template.GetIsValidFast("ddUpdated"))
                    newPoco.ddUpdated = dbDataReader.GetNullableDateTime("ddUpdated");
                
                return newPoco;
            }

            // Uses the same fallback condition as GettKonsBeteiligungDefaulSqlColumsFromTemplate,
            // so a template without valid-property data pairs the full mapping with the default
            // column list.
            return CreateNewtKonsBeteiligungPoco(dbDataReader);
        }


        /// <summary>
        /// Builds the SELECT list from the template's valid properties, each qualified with
        /// tKonsBeteiligungTableName and bracketed, in the same fixed order as the mappers.
        /// Example: with idKonsBeteiligung and dcInfo valid the result is
        /// "T.[idKonsBeteiligung],T.[dcInfo]", where T is the table name. With no valid property
        /// the result is an empty string. A null template or null ValidProperties returns
        /// tKonsBeteiligungDefaulSqlColums.
        /// </summary>
        protected static String GettKonsBeteiligungDefaulSqlColumsFromTemplate(KonsBeteiligungPoco template)
        {
            if (template != null && template.ValidProperties != null)
            {
                StringBuilder sb = new StringBuilder();
                String tableFields = tKonsBeteiligungTableName;

                if (template.GetIsValidFast("idKonsBeteiligung"))
                    sb.AppendFormat("{0}.[{1}],", tableFields, "idKonsBeteiligung");
                if (template.GetIsValidFast("flKonzOrganGes"))
                    sb.AppendFormat("{0}.[{1}],", tableFields, "flKonzOrganGes");
                if (template.GetIsValidFast("ddKonzernVon"))
                    sb.AppendFormat("{0}.[{1}],", tableFields, "ddKonzernVon");
                if (template.GetIsValidFast("ddKonzernBis"))
                    sb.AppendFormat("{0}.[{1}],", tableFields, "ddKonzernBis");
                if (template.GetIsValidFast("dzKtoBeteiligung"))
                    sb.AppendFormat("{0}.[{1}],", tableFields, "dzKtoBeteiligung");
                if (template.GetIsValidFast("dcInfo"))
                    sb.AppendFormat("{0}.[{1}],", tableFields, "dcInfo");
                if (template.GetIsValidFast("diNichtAktiv"))
                    sb.AppendFormat("{0}.[{1}],", tableFields, "diNichtAktiv");
                if (template.GetIsValidFast("flMitCreated"))
                    sb.AppendFormat("{0}.[{1}],", tableFields, "flMitCreated");
                if (template.GetIsValidFast("flMitUpdated"))
                    sb.AppendFormat("{0}.[{1}],", tableFields, "flMitUpdated");
                if (template.GetIsValidFast("ddCreated"))
                    sb.AppendFormat("{0}.[{1}],", tableFields, "ddCreated");
                if (template.GetIsValidFast("ddUpdated"))
                    sb.AppendFormat("{0}.[{1}],", tableFields, "ddUpdated");
                
                // Every appended entry ends with a comma, so exactly one trailing comma is removed
                // here. The Length check keeps Remove from running on an empty string.
                String ret = sb.ToString().Trim();
                if (ret.Length > 0 && ret.EndsWith(","))
                    ret = ret.Remove(ret.Length - 1);

                return ret;
            }

            return tKonsBeteiligungDefaulSqlColums;
        }



        /// <summary>
        /// Recognises a reader shaped like a full tKonsBeteiligung row: at least eleven columns (10
        /// &lt; FieldCount) whose first eleven names appear in exactly this order. Extra trailing
        /// columns still pass, but a reordered column list fails. It is passed to GetAll together
        /// with the full-row mapper in the full-column reads.
        /// </summary>
        protected static Boolean IstKonsBeteiligung(DbDataReader dbDataReader)
        {
            return
                (
                    10 < dbDataReader.FieldCount
                    && dbDataReader.GetName(0) == "idKonsBeteiligung"
                    && dbDataReader.GetName(1) == "flKonzOrganGes"
                    && dbDataReader.GetName(2) == "ddKonzernVon"
                    && dbDataReader.GetName(3) == "ddKonzernBis"
                    && dbDataReader.GetName(4) == "dzKtoBeteiligung"
                    && dbDataReader.GetName(5) == "dcInfo"
                    && dbDataReader.GetName(6) == "diNichtAktiv"
                    && dbDataReader.GetName(7) == "flMitCreated"
                    && dbDataReader.GetName(8) == "flMitUpdated"
                    && dbDataReader.GetName(9) == "ddCreated"
                    && dbDataReader.GetName(10) == "ddUpdated"
                );
                
        }


        /// <summary>
        /// Gives the watcher the full-row mapper, so watched rows become pocos with all eleven
        /// properties filled.
        /// </summary>
        public WatcherBase<KonsBeteiligungPoco> CreateKonsBeteiligungWatcher()
        {
            return new KonsBeteiligungWatcher(ServiceLocator, CreateNewtKonsBeteiligungPoco);
        }

        public IDatabaseTableColumnInformation GettKonsBeteiligungDatabaseTableColumnInformation
        {
            get
            {
                if (_tKonsBeteiligungDatabaseTableColumnInformation == null)
                {
                    _tKonsBeteiligungDatabaseTableColumnInformation = new DatabaseTableColumnInformation()
                    {
                        TableName = tKonsBeteiligungTableName,
                    };

                    _tKonsBeteiligungDatabaseTableColumnInformation.Columns.Add("idKonsBeteiligung", new DatabaseColumnInformation()
                    {
                        ColumnName = "[idKonsBeteiligung]",
                        DataType = System.Data.DbType.Int32,
                        IsNullable = false,
                        SqlDataType = System.Data.SqlDbType.Int
                    });
                    _tKonsBeteiligungDatabaseTableColumnInformation.Columns.Add("flKonzOrganGes", new DatabaseColumnInformation()
                    {
                        ColumnName = "[flKonzOrganGes]",
                        DataType = System.Data.DbType.Int32,
                        IsNullable = false,
                        SqlDataType = System.Data.SqlDbType.Int
                    });
                    _tKonsBeteiligungDatabaseTableColumnInformation.Columns.Add("ddKonzernVon", new DatabaseColumnInformation()
                    {
                        ColumnName = "[ddKonzernVon]",
                        DataType = System.Data.DbType.DateTime,
                        IsNullable = true,
                        SqlDataType = System.Data.SqlDbType.DateTime
                    });
                    _tKonsBeteiligungDatabaseTableColumnInformation.Columns.Add("ddKonzernBis", new DatabaseColumnInformation()
                    {
                        ColumnName = "[ddKonzernBis]",
                        DataType = System.Data.DbType.DateTime,
                        IsNullable = true,
                        SqlDataType = System.Data.SqlDbType.DateTime
                    });
                    _tKonsBeteiligungDatabaseTableColumnInformation.Columns.Add("dzKtoBeteiligung", new DatabaseColumnInformation()
                    {
                        ColumnName = "[dzKtoBeteiligung]",
                        DataType = System.Data.DbType.Decimal,
                        IsNullable = false,
                        SqlDataType = System.Data.SqlDbType.Decimal
                    });
                    _tKonsBeteiligungDatabaseTableColumnInformation.Columns.Add("dcInfo", new DatabaseColumnInformation()
                    {
                        ColumnName = "[dcInfo]",
                        DataType = System.Data.DbType.String,
                        IsNullable = true,
                        SqlDataType = System.Data.SqlDbType.VarChar
                    });
                    _tKonsBeteiligungDatabaseTableColumnInformation.Columns.Add("diNichtAktiv", new DatabaseColumnInformation()
                    {
                        ColumnName = "[diNichtAktiv]",
                        DataType = System.Data.DbType.Int16,
                        IsNullable = true,
                        SqlDataType = System.Data.SqlDbType.SmallInt
                    });
                    _tKonsBeteiligungDatabaseTableColumnInformation.Columns.Add("flMitCreated", new DatabaseColumnInformation()
                    {
                        ColumnName = "[flMitCreated]",
                        DataType = System.Data.DbType.Int32,
                        IsNullable = false,
                        SqlDataType = System.Data.SqlDbType.Int
                    });
                    _tKonsBeteiligungDatabaseTableColumnInformation.Columns.Add("flMitUpdated", new DatabaseColumnInformation()
                    {
                        ColumnName = "[flMitUpdated]",
                        DataType = System.Data.DbType.Int32,
                        IsNullable = true,
                        SqlDataType = System.Data.SqlDbType.Int
                    });
                    _tKonsBeteiligungDatabaseTableColumnInformation.Columns.Add("ddCreated", new DatabaseColumnInformation()
                    {
                        ColumnName = "[ddCreated]",
                        DataType = System.Data.DbType.DateTime,
                        IsNullable = false,
                        SqlDataType = System.Data.SqlDbType.DateTime
                    });
                    _tKonsBeteiligungDatabaseTableColumnInformation.Columns.Add("ddUpdated", new DatabaseColumnInformation()
                    {
                        ColumnName = "[ddUpdated]",
                        DataType = System.Data.DbType.DateTime,
                        IsNullable = true,
                        SqlDataType = System.Data.SqlDbType.DateTime
                    });
                }

                return _tKonsBeteiligungDatabaseTableColumnInformation;
            }
        }


        /// <summary>
        /// Supplies the permission SQL that is merged into filters and appended to the id and full
        /// reads. It returns an empty string, so no permission restriction is added.
        /// </summary>
        private String GeneratePermissionSqltKonsBeteiligung()
        {
            return String.Empty;
        }



        /// <summary>
        /// Turns a filter template into a condition with parameters. It returns null when the
        /// template is null, does not implement IFilterConditions, or the creator yields nothing.
        /// Creator errors are thrown as a fault exception instead of being returned.
        /// </summary>
        public DatabaseConditionResult GetKonsBeteiligungFilterCondition(IDatabaseConnection connection, KonsBeteiligungPoco filterTemplate, Boolean includePermissions = true)
        {
            if (filterTemplate == null)
                return null;

            IFilterConditions filterConditions = filterTemplate as IFilterConditions;
            if (filterConditions == null)
                return null;

            // The condition is built against this table's column metadata, and
            // SetCustomConditionParameter is passed through to the creator.
            DatabaseConditionResult databaseCondition = DatabaseConditionCreator.CreateDatabaseCondition(filterConditions.FilterConditions, GettKonsBeteiligungDatabaseTableColumnInformation, connection, SetCustomConditionParameter);

            if (databaseCondition == null)
                return null;

            if (databaseCondition.HasErrors)
                throw databaseCondition.Error.CreateFaultException();

            // Merging works like this. With a non-empty permission P and condition C, the result
            // is "P AND C". With P empty, the condition stays C. If C is empty, the result becomes
            // P, or null when P is empty too, and callers treat null as no WHERE clause.
            if (includePermissions)
            {
                String permissionCondition = GeneratePermissionSqltKonsBeteiligung();

                if (!String.IsNullOrEmpty(databaseCondition.Condition))
                    databaseCondition.Condition = String.Format("{0}{1}{2}", permissionCondition, String.IsNullOrEmpty(permissionCondition) ? "" : " AND ", databaseCondition.Condition);
                else
                    databaseCondition.Condition = String.IsNullOrEmpty(permissionCondition) ? null : permissionCondition;
            }
            return databaseCondition;
        }


        /// <summary>
        /// Opens its own connection, which is disposed once the list is built, and delegates to the
        /// connection overload. Enumerable.Empty is handed to ExceptionManager.Process as its
        /// second argument.
        /// </summary>
        public IEnumerable<KonsBeteiligungPoco> GetKonsBeteiligungByTemplate(KonsBeteiligungPoco template)
        {
            return ExceptionManager.Process<IEnumerable<KonsBeteiligungPoco>>(
                () =>
                {
                    using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
                        return GetKonsBeteiligungByTemplate(connection, template);
                },
                Enumerable.Empty<KonsBeteiligungPoco>()
                );
        }

        /// <summary>
        /// Runs a SELECT whose columns and filled properties both follow the template, sending the
        /// filter parameters from GetKonsBeteiligungFilterCondition with the query. No ORDER BY is
        /// applied here.
        /// </summary>
        public IEnumerable<KonsBeteiligungPoco> GetKonsBeteiligungByTemplate(IDatabaseConnection connection, KonsBeteiligungPoco template)
        {
            return ExceptionManager.Process<IEnumerable<KonsBeteiligungPoco>>(
                () =>
                {
                    DatabaseConditionResult databaseCondition = GetKonsBeteiligungFilterCondition(connection, template);

                    // A null result or an empty condition both mean no WHERE clause. Otherwise a
                    // leading space is included, so the clause follows the table name or join text
                    // directly.
                    String sqlCondition = databaseCondition == null ? "" : (String.IsNullOrEmpty(databaseCondition.Condition) ? "" : String.Format(" WHERE {0}", databaseCondition.Condition));

                    String sql = String.Format("SELECT {0} FROM {1}{2}{3}", 
                                                GettKonsBeteiligungDefaulSqlColumsFromTemplate(template),
                                                tKonsBeteiligungTableName, 
                                                tKonsBeteiligungJoin, 
                                                sqlCondition);
                
                    // ToList runs inside the using block, so the rows are fully built while the
                    // reader is still open.
                    using (DbDataReader dbDataReader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default, databaseCondition == null ? null : databaseCondition.DbParameter))
                        return GetAllByTemplate<KonsBeteiligungPoco>(dbDataReader, template, CreateNewtKonsBeteiligungPocoByTemplate).ToList();
                },
                Enumerable.Empty<KonsBeteiligungPoco>()
                );
        }

        /// <summary>
        /// Returns a stream that serializes the template-filtered rows. The SQL is built by a
        /// callback that receives the stream's own connection, so the filter parameters are created
        /// on that connection.
        /// </summary>
        public Stream GetKonsBeteiligungByTemplateAsStream(KonsBeteiligungPoco template, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(
                () =>
                {
                    AsyncSerializePocoStream stream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();

                    stream.InitializeByTemplate(connection =>
                                                    {
                                                        DatabaseConditionResult databaseCondition = GetKonsBeteiligungFilterCondition(connection, template);

                                                        String sqlCondition = databaseCondition == null ? "" : (String.IsNullOrEmpty(databaseCondition.Condition) ? "" : String.Format(" WHERE {0}", databaseCondition.Condition));

                                                        // Two statements run in one batch. COUNT_BIG(*) with
                                                        // the same join and filter gives the total row
                                                        // count, and the row SELECT follows it. OPTION (FAST
                                                        // 100) tells SQL Server to favour returning the
                                                        // first 100 rows quickly. Both statements share the
                                                        // same parameters.
                                                        String sql = String.Format(@"SELECT COUNT_BIG(*) FROM {1}{2}{3}; SELECT {0} FROM {1}{2}{3}{4}",
                                                                                    GettKonsBeteiligungDefaulSqlColumsFromTemplate(template),
                                                                                    tKonsBeteiligungTableName, 
                                                                                    tKonsBeteiligungJoin, 
                                                                                    sqlCondition,
                                                                                    " OPTION (FAST 100)");
                                                        return new Tuple<String, DbParameter[]>(sql, databaseCondition == null ? null : databaseCondition.DbParameter);
                                                    }, // GenerateSql zum verarbeiten des Streams (Datenbank)
                                                    CommandType.Text,
                                                    CommandBehavior.Default,
                                                   (dbDataReader, template1) => CreateNewtKonsBeteiligungPocoByTemplate(dbDataReader, (KonsBeteiligungPoco)template1), // CreatePoco: Wird verwendet wenn aus Datenbank gelesen wird (serialize)
                                                    extendedDataAction,
                                                    extendedDataContext,
                                                    template);
                    // The stream is returned once it is set up; this method itself reads no rows.
                    return stream;
                },
                null
                );
        }


        /// <summary>
        /// Opens and disposes its own connection, then delegates to the connection overload to get
        /// the rows with this idKonsBeteiligung.
        /// </summary>
        public IEnumerable<KonsBeteiligungPoco> GetAllKonsBeteiligung(Int32 idKonsBeteiligung)
        {
            return ExceptionManager.Process<IEnumerable<KonsBeteiligungPoco>>(
                () =>
                {
                    using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
                        return GetAllKonsBeteiligung(connection, idKonsBeteiligung);
                },
                Enumerable.Empty<KonsBeteiligungPoco>()
                );
        }

        public IEnumerable<KonsBeteiligungPoco> GetAllKonsBeteiligung(IDatabaseConnection connection, Int32 idKonsBeteiligung)
        {
            return ExceptionManager.Process<IEnumerable<KonsBeteiligungPoco>>(
                () =>
                {
                    String permissionCondition = GeneratePermissionSqltKonsBeteiligung();

                    String orderBy = GettKonsBeteiligungOrderBy("");

                    // Slots {5} to {7} append the permission text and then, only when
                    // GettKonsBeteiligungOrderBy returns something, " ORDER BY " followed by its
                    // result.
                    String sql = String.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}", 
                                                tKonsBeteiligungDefaulSqlColums, 
                                                tKonsBeteiligungTableName, 
                                                tKonsBeteiligungJoin, 
                                                " WHERE ",
                                                "[dbo].[tKonsBeteiligung].[idKonsBeteiligung] = @idKonsBeteiligung",
                                                permissionCondition, 
                                                String.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ",
                                                orderBy);

                    // The parameter value comes from a lambda. Rows are checked with
                    // IstKonsBeteiligung and mapped in full, and ToList finishes reading before
                    // the reader is disposed.
                    using (DbDataReader dbDataReader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default, connection.CreateParameter("@idKonsBeteiligung",() => idKonsBeteiligung, DbType.Int32, 4, 10, 0)))
                        return GetAll(dbDataReader, IstKonsBeteiligung, CreateNewtKonsBeteiligungPoco).ToList();
                },
                Enumerable.Empty<KonsBeteiligungPoco>()
                );
        }

        /// <summary>
        /// Streaming form of the id lookup. The count and row statements share the id filter, and
        /// the callback creates the parameter for each connection, so the stream can bind it on
        /// whichever connection it uses.
        /// </summary>
        public Stream GetAllKonsBeteiligungAsStream(Int32 idKonsBeteiligung, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(
                () =>
                {
                    String permissionCondition = GeneratePermissionSqltKonsBeteiligung();

                    String orderBy = GettKonsBeteiligungOrderBy("");
                    // Format indices are reused. {0} is the table and {3} to {5} are the WHERE
                    // text, id predicate and permission, all appearing in both statements. The
                    // join {2}, the ORDER BY slots {6}{7} and the FAST 100 hint {8} appear only in
                    // the row SELECT.
                    String sql = String.Format(@"SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}", 
                                                tKonsBeteiligungTableName,
                                                tKonsBeteiligungDefaulSqlColums,
                                                tKonsBeteiligungJoin,
                                                " WHERE ",
                                                "[dbo].[tKonsBeteiligung].[idKonsBeteiligung] = @idKonsBeteiligung",
                                                permissionCondition,
                                                String.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ",
                                                orderBy,
                                                " OPTION (FAST 100)");
                    AsyncSerializePocoStream stream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();

                    stream.Initialize(sql,
                                        CommandType.Text,
                                        CommandBehavior.Default,
                                        connection => new DbParameter[] { connection.CreateParameter("@idKonsBeteiligung", () => idKonsBeteiligung, DbType.Int32, 4, 10, 0) },
                                        CreateNewtKonsBeteiligungPoco,
                                        extendedDataAction,
                                        extendedDataContext);
                    return stream;
                },
                null
                );
        }

        /// <summary>
        /// Opens and disposes its own connection and returns every tKonsBeteiligung row through the
        /// connection overload.
        /// </summary>
        public IEnumerable<KonsBeteiligungPoco> GetAllKonsBeteiligung()
        {
            return ExceptionManager.Process<IEnumerable<KonsBeteiligungPoco>>(
                () =>
                {
                    using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
                        return GetAllKonsBeteiligung(connection);
                },
                Enumerable.Empty<KonsBeteiligungPoco>()
                );
        }

        /// <summary>
        /// Reads all rows with the full column list. It uses the same eight-slot format as the id
        /// lookup, leaves the WHERE and predicate slots empty, and runs the query without
        /// parameters.
        /// </summary>
        public IEnumerable<KonsBeteiligungPoco> GetAllKonsBeteiligung(IDatabaseConnection connection)
        {
            return ExceptionManager.Process<IEnumerable<KonsBeteiligungPoco>>(
                () =>
                {
                    String permissionCondition = GeneratePermissionSqltKonsBeteiligung();

                    String orderBy = GettKonsBeteiligungOrderBy("");

                    String sql = String.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}", 
                                                tKonsBeteiligungDefaulSqlColums, 
                                                tKonsBeteiligungTableName, 
                                                tKonsBeteiligungJoin, 
                                                "",
                                                "",
                                                permissionCondition, 
                                                String.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ",
                                                orderBy);

                    // Rows are checked with IstKonsBeteiligung and mapped in full, and ToList
                    // completes before the reader is disposed.
                    using (DbDataReader dbDataReader = connection.ExecuteReader(sql, CommandType.Text))
                        return GetAll(dbDataReader, IstKonsBeteiligung, CreateNewtKonsBeteiligungPoco).ToList();
                },
                Enumerable.Empty<KonsBeteiligungPoco>()
                );
        }




        #endregion


    }
}
