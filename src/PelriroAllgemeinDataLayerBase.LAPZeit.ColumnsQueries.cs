/*
 * Builds and runs SQL reads against the LAP_Zeit table for this partial data-layer class, along
 * with the column metadata that template filters are resolved against. Template reads go through
 * GetLAPZeitFilterCondition, which turns the template's filter conditions into a WHERE fragment
 * and parameters using the lazily built column map, then adds the permission fragment. Key and
 * unfiltered reads build their SQL from the shared table name, join and column list, with fixed
 * parameters. Each read has a list form that drains a reader and a stream form that hands SQL for
 * a row count plus the rows to an AsyncSerializePocoStream. Overloads without a connection open
 * one, delegate to the connection overload and dispose it.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.IO;
using Daltetec.Framework.Server.Core.Infrastructure;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Shared.Core.AccessControl;
using Daltetec.Framework.Shared.Core.BasicServices;
using Daltetec.Framework.Shared.Core.BusinessEntities;
using Daltetec.Pelriro.Shared.Core.Allgemein;

#endregion

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    public abstract partial class PelriroAllgemeinDataLayerBase
    {
        #region DB-Metadaten: Spalten(-info)
        /// <summary>
        /// Column map used by DatabaseConditionCreator to resolve filter fields. Entries are keyed
        /// by the bare column name, while ColumnName holds the bracketed SQL identifier. Pl_Id and
        /// Zt_Id are non-nullable ints; the other four columns are nullable.
        /// </summary>
        public IDatabaseTableColumnInformation GetLAP_ZeitDatabaseTableColumnInformation
        {
            get
            {
                // The map is built on first access and reused on later reads, so the Columns.Add
                // calls run once per instance.
                if (_LAP_ZeitDatabaseTableColumnInformation == null)
                {
                    _LAP_ZeitDatabaseTableColumnInformation = new DatabaseTableColumnInformation();
                    _LAP_ZeitDatabaseTableColumnInformation.TableName = LAP_ZeitTableName;
                    _LAP_ZeitDatabaseTableColumnInformation.Columns.Add("Pl_Id", new DatabaseColumnInformation()
                    { ColumnName = "[Pl_Id]", DataType = DbType.Int32, IsNullable = false, SqlDataType = SqlDbType.Int
                    });
                    _LAP_ZeitDatabaseTableColumnInformation.Columns.Add("Zt_Id", new DatabaseColumnInformation()
                    { ColumnName = "[Zt_Id]", DataType = DbType.Int32, IsNullable = false, SqlDataType = SqlDbType.Int
                    });
                    _LAP_ZeitDatabaseTableColumnInformation.Columns.Add("LapZt_Religion", new DatabaseColumnInformation()
                    { ColumnName = "[LapZt_Religion]", DataType = DbType.Int32, IsNullable = true, SqlDataType = SqlDbType.Int
                    });
                    _LAP_ZeitDatabaseTableColumnInformation.Columns.Add("LapZt_Religion_Eintritt", new DatabaseColumnInformation()
                    { ColumnName = "[LapZt_Religion_Eintritt]", DataType = DbType.DateTime, IsNullable = true, SqlDataType = SqlDbType.DateTime
                    });
                    _LAP_ZeitDatabaseTableColumnInformation.Columns.Add("LapZt_Religion_Austritt", new DatabaseColumnInformation()
                    { ColumnName = "[LapZt_Religion_Austritt]", DataType = DbType.DateTime, IsNullable = true, SqlDataType = SqlDbType.DateTime
                    });
                    _LAP_ZeitDatabaseTableColumnInformation.Columns.Add("LapZt_Beruf", new DatabaseColumnInformation()
                    { ColumnName = "[LapZt_Beruf]", DataType = DbType.String, IsNullable = true, SqlDataType = SqlDbType.NVarChar
                    });
                }
                return _LAP_ZeitDatabaseTableColumnInformation;
            }
        }
        #endregion

        #region DB-Metadaten: Zusatz(-info)
        /// <summary>
        /// Supplies the permission SQL fragment that the query methods below splice into their
        /// statements. It returns string.Empty, so those statements get no added permission text.
        /// </summary>
        private string GeneratePermissionSqlLAP_Zeit()
        {
            return string.Empty;
        }
        #endregion

        #region Filterkriterien
        /// <summary>
        /// Returns null when there is nothing to filter on: a null template, a template that does
        /// not implement IFilterConditions, or a null result from the condition creator. Creator
        /// errors are thrown rather than returned, so a non-null result is always error-free.
        /// </summary>
        public DatabaseConditionResult GetLAPZeitFilterCondition(IDatabaseConnection connection, LAPZeitPoco filterTemplate, bool includePermissions = true)
        {
            if (filterTemplate == null)
            { return null; }

            var c_filterTemplate = filterTemplate as IFilterConditions;
            if (c_filterTemplate == null)
            { return null; }

            // Filter fields are matched against GetLAP_ZeitDatabaseTableColumnInformation. The
            // connection is passed through to the creator, and SetCustomConditionParameter is
            // handed over as a callback.
            var condition = DatabaseConditionCreator.CreateDatabaseCondition(c_filterTemplate.FilterConditions, GetLAP_ZeitDatabaseTableColumnInformation, connection, SetCustomConditionParameter);

            if (condition == null)
            { return null; }

            if (condition.HasErrors)
            {
                throw condition.Error.CreateFaultException();
            }

            if (includePermissions)
            {
                string securityCondition = GeneratePermissionSqlLAP_Zeit();

                // Example: with security "S" and filter "A = @p", the result is "S AND A = @p".
                // With an empty security fragment it stays "A = @p", because the " AND " joiner is
                // added only when security text exists.
                if (!string.IsNullOrEmpty(condition.Condition))
                {
                    condition.Condition = string.Format( "{0}{1}{2}", securityCondition, string.IsNullOrEmpty(securityCondition) ? "" : " AND ", condition.Condition);
                }
                else
                {
                    // With no filter text, the condition becomes the security fragment alone, or
                    // null when that fragment is empty as well, so callers emit no WHERE.
                    condition.Condition = string.IsNullOrEmpty(securityCondition) ? null : securityCondition;
                }
            }

            return condition;
        }
        #endregion

        #region Abruf
        /// <summary>
        /// Opens its own connection and disposes it once the connection overload returns its list.
        /// </summary>
        public IEnumerable<LAPZeitPoco> GetLAPZeitByTemplate(LAPZeitPoco template)
        {
            return ExceptionManager.Process(
            () =>
            {
                using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetLAPZeitByTemplate(connection, template);
                }
            }, Enumerable.Empty<LAPZeitPoco>());
        }

        public IEnumerable<LAPZeitPoco> GetLAPZeitByTemplate(IDatabaseConnection connection, LAPZeitPoco template)
        {
            // The second argument to ExceptionManager.Process is an empty sequence, matching the
            // type this method returns.
            return ExceptionManager.Process(
            () =>
            {
                DatabaseConditionResult condition = GetLAPZeitFilterCondition(connection, template, true);
                // A null condition and a null or empty Condition both yield an empty string.
                // Otherwise the result is " WHERE " followed by the condition, so the FROM clause
                // needs no trailing space.
                string where = condition == null ? "" : string.IsNullOrEmpty(condition.Condition) ? "" : string.Format(" WHERE {0}", condition.Condition);
                // The column list comes from the template, and the same template is passed to the
                // row factory below, so the selected columns and the mapping stay paired.
                string sql = string.Format(
            @"SELECT {0} FROM {1}{2}{3}", 
                    GetLAP_ZeitDefaulSqlColumsFromTemplate(template),
                    LAP_ZeitTableName,
                    LAP_ZeitJoin,
                    where);

                // Parameters come only from the filter condition. Without one, null is passed and
                // the SQL contains no placeholders.
                using (var reader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default, condition == null ? null : condition.DbParameter))
                {
                    // ToList reads every row while the reader is still open, before the using
                    // block disposes it.
                    return GetAllByTemplate(reader, template, CreateNewLAP_ZeitPocoByTemplate).ToList();
                }
            }, Enumerable.Empty<LAPZeitPoco>());
        }

        public System.IO.Stream GetLAPZeitByTemplateAsStream(LAPZeitPoco template, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() =>
            {
                var stream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                // SQL construction is deferred to a callback that receives the connection, because
                // the filter condition needs a connection to create its parameters. The template
                // is passed last and handed back as p to the row factory, which casts it to
                // LAPZeitPoco.
                stream.InitializeByTemplate(connection =>
                {
                    DatabaseConditionResult condition = GetLAPZeitFilterCondition(connection, template, true);
                    string where = condition == null ? "" : string.IsNullOrEmpty(condition.Condition) ? "" : string.Format(" WHERE {0}", condition.Condition);
                    // Two statements share the same FROM, join and WHERE: the first result set is
                    // the row count, the second is the rows. OPTION (FAST 100) is a SQL Server
                    // hint that favours returning the first 100 rows quickly.
                    string sql = string.Format(
                @"SELECT COUNT_BIG(*) FROM {1}{2}{3}; SELECT {0} FROM {1}{2}{3}{4}", 
                    GetLAP_ZeitDefaulSqlColumsFromTemplate(template),
                    LAP_ZeitTableName,
                    LAP_ZeitJoin,
                    where,
                    " OPTION (FAST 100)");
                    return Tuple.Create(sql, condition == null ? null : condition.DbParameter);
                }, CommandType.Text, CommandBehavior.Default, (reader, p) => CreateNewLAP_ZeitPocoByTemplate(reader, (LAPZeitPoco)p), extendedDataAction, extendedDataContext, template);
                return stream;
            }, null);
        }

        /// <summary>
        /// Looks up rows by the two key columns, using a connection it opens and disposes itself.
        /// </summary>
        public IEnumerable<LAPZeitPoco> GetAllLAPZeit(int pl_Id, int zt_Id)
        {
            return ExceptionManager.Process(
            () =>
            {
                using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAllLAPZeit(connection, pl_Id, zt_Id);
                }
            }, Enumerable.Empty<LAPZeitPoco>());
        }

        public IEnumerable<LAPZeitPoco> GetAllLAPZeit(IDatabaseConnection connection, int pl_Id, int zt_Id)
        {
            return ExceptionManager.Process(
            () =>
            {
                // Format slots: {3} and {4} add the fixed key predicate, {5} appends the security
                // fragment directly after it, and {6}/{7} add ORDER BY only when
                // GetLAP_ZeitOrderBy returns text. For example, an empty orderBy leaves both slots
                // empty.
                string securityCondition = GeneratePermissionSqlLAP_Zeit();
                string orderBy = GetLAP_ZeitOrderBy("");
                string sql = string.Format(
            @"SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}", 
                    LAP_ZeitDefaulSqlColums,
                    LAP_ZeitTableName,
                    LAP_ZeitJoin,
                    " WHERE ", 
                    "[dbo].[LAP_Zeit].[Pl_Id] = @Pl_Id AND [dbo].[LAP_Zeit].[Zt_Id] = @Zt_Id",
                    securityCondition, 
                    string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", 
                    orderBy);
                // Both key values are bound as Int32 parameters through value callbacks rather
                // than being formatted into the SQL text.
                using (var reader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default, connection.CreateParameter("@Pl_Id", () => pl_Id, DbType.Int32, 4, 10, 0), connection.CreateParameter("@Zt_Id", () => zt_Id, DbType.Int32, 4, 10, 0)))
                {
                    return GetAll(reader, IsLAP_Zeit, CreateNewLAP_ZeitPoco).ToList();
                }
            }, Enumerable.Empty<LAPZeitPoco>());
        }

        public System.IO.Stream GetAllLAPZeitAsStream(int pl_Id, int zt_Id, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() =>
            {
                string securityCondition = GeneratePermissionSqlLAP_Zeit();
                string orderBy = GetLAP_ZeitOrderBy("");
                // The count statement reuses slots {0} and {3} to {5} (table, WHERE, key
                // predicate, security), while the row statement also adds the join, the optional
                // ORDER BY and the FAST hint.
                string sql = string.Format(
                @"SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}", 
                    LAP_ZeitTableName,
                    LAP_ZeitDefaulSqlColums,
                    LAP_ZeitJoin,
                    " WHERE ", 
                    "[dbo].[LAP_Zeit].[Pl_Id] = @Pl_Id AND [dbo].[LAP_Zeit].[Zt_Id] = @Zt_Id",
                    securityCondition, 
                    string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", 
                    orderBy,
                    " OPTION (FAST 100)");
                var stream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                // No connection exists in this method, so the parameters are produced by a
                // callback that is given the stream's connection. The trailing null is passed
                // where the template-based call passes its template.
                stream.Initialize(sql, CommandType.Text, CommandBehavior.Default, connection => new [] { connection.CreateParameter("@Pl_Id", () => pl_Id, DbType.Int32, 4, 10, 0), connection.CreateParameter("@Zt_Id", () => zt_Id, DbType.Int32, 4, 10, 0) }, CreateNewLAP_ZeitPoco, extendedDataAction, extendedDataContext, null);
                return stream;
            }, null);
        }

        public IEnumerable<LAPZeitPoco> GetAllLAPZeit()
        {
            return ExceptionManager.Process(
            () =>
            {
                using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAllLAPZeit(connection);
                }
            }, Enumerable.Empty<LAPZeitPoco>());
        }

        /// <summary>
        /// Reads the whole table. Slots {3} and {4} are empty strings, so no WHERE keyword or key
        /// predicate is emitted, and the security fragment follows the join directly.
        /// </summary>
        public IEnumerable<LAPZeitPoco> GetAllLAPZeit(IDatabaseConnection connection)
        {
            return ExceptionManager.Process(
            () =>
            {
                string securityCondition = GeneratePermissionSqlLAP_Zeit();
                string orderBy = GetLAP_ZeitOrderBy("");
                string sql = string.Format(
            @"SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}", 
                    LAP_ZeitDefaulSqlColums,
                    LAP_ZeitTableName,
                    LAP_ZeitJoin,
                    "", 
                    "",
                    securityCondition, 
                    string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", 
                    orderBy);
                // No parameters are passed because the statement has no placeholders.
                using (var reader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default))
                {
                    return GetAll(reader, IsLAP_Zeit, CreateNewLAP_ZeitPoco).ToList();
                }
            }, Enumerable.Empty<LAPZeitPoco>());
        }

        public System.IO.Stream GetAllLAPZeitAsStream(Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() =>
            {
                string securityCondition = GeneratePermissionSqlLAP_Zeit();
                string orderBy = GetLAP_ZeitOrderBy("");
                string sql = string.Format(
                @"SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}", 
                    LAP_ZeitTableName,
                    LAP_ZeitDefaulSqlColums,
                    LAP_ZeitJoin,
                    "", 
                    "",
                    securityCondition, 
                    string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", 
                    orderBy,
                    " OPTION (FAST 100)");
                var stream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                // An empty parameter array is returned for each connection, because the unfiltered
                // statements have no placeholders.
                stream.Initialize(sql, CommandType.Text, CommandBehavior.Default, connection => new DbParameter[0], CreateNewLAP_ZeitPoco, extendedDataAction, extendedDataContext, null);
                return stream;
            }, null);
        }
        #endregion
    }
}
