#pragma warning disable CS1591

using Daltetec.Framework.Server.Core.Infrastructure;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Shared.Core.BasicServices;
using Daltetec.Framework.Shared.Core.BusinessEntities;
using Daltetec.Framework.Shared.Core.Encryption;
using Daltetec.Framework.Shared.Core.System;
using Daltetec.Pelriro.Shared.Core.Allgemein;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel;
#pragma warning restore CS1591


namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    /// <summary>
    /// This base class is the DataLayer for everything related to Allgemein.
    /// </summary>
    public abstract partial class PelriroAllgemeinDataLayerBase
    {
        #region column definitions

        #endregion
        #region Tablename
        #endregion
        #region joins

        /// <summary>
        /// string constant containing the table join of the base view of LandPoco
        /// </summary>
        protected virtual string LandJoin
        {
            get
            {
                // By default there is no join. An override's text is inserted right after the
                // table name and before any WHERE, so it needs its own leading space.
                return "";
            }
        }
        #endregion

        #region DatabaseTableColumnInformation
        /// <summary>
        /// a database table column information object for the table [dbo].[Land]
        /// </summary>
        public IDatabaseTableColumnInformation GetLandDatabaseTableColumnInformation
        {
            get
            {
                // Column information for LandPoco is resolved against the fixed table name
                // [dbo].[Land], whatever member is asked about.
                return DatabaseTableColumnInformationCreator.GetDatabaseTableColumnInformation(nameof(LandPoco), m => LandTableName);
            }
        }
        #endregion

        #region CustomizedPocoFilter

        /// <summary>
        /// An optional filter condition to filter out the result of GetLandByTemplate.
        /// </summary>
        /// <param name="connection">The database connection</param>
        /// <param name="filterTemplate">The template to get the condition from.</param>
        /// <param name="includePermissions">Should permissions be respected?</param>
        /// <returns>A sql condition string or null</returns>
        public DatabaseConditionResult GetLandFilterCondition(IDatabaseConnection connection, LandPoco filterTemplate, bool includePermissions = true)
        {
            // A null template, or one that does not implement IFilterConditions, returns null. The
            // caller then runs the query with no WHERE clause and no parameters, so the permission
            // condition is not added on this path either.
            if (filterTemplate == null) { return null; }
            var castedFilterConditions = filterTemplate as IFilterConditions;
            if (castedFilterConditions == null) { return null; }

            // SetCustomConditionParameter is passed in as the hook the condition creator uses for
            // custom condition parameters.
            var result = DatabaseConditionCreator.CreateDatabaseCondition(castedFilterConditions.FilterConditions, GetLandDatabaseTableColumnInformation, connection, SetCustomConditionParameter);
            // A null result from the condition creator is passed on as null, with the same effect
            // as having no filter.
            if (result == null) { return null; }
            // Condition errors are thrown as a fault exception instead of being returned, so
            // callers only ever see results without errors.
            if (result.HasErrors) { throw result.Error.CreateFaultException(); }

            if (includePermissions)
            {
                var permissionSqlCondition = GeneratePermissionSqlLand();
                if (!string.IsNullOrEmpty(result.Condition))
                {
                    // The permission condition goes first and is joined to the filter with " AND "
                    // only when it is non-empty, so an empty permission string leaves the filter
                    // condition unchanged. For example, permission "P" and filter "F" give "P AND
                    // F", while an empty permission and filter "F" give just "F".
                    result.Condition = string.Format("{0}{1}{2}", permissionSqlCondition, string.IsNullOrEmpty(permissionSqlCondition) ? "" : " AND ", result.Condition);
                }
                else
                {
                    // With no filter condition the result carries only the permission condition.
                    // If that is empty too, the condition becomes null, and callers then build the
                    // SELECT with no WHERE clause.
                    result.Condition = string.IsNullOrEmpty(permissionSqlCondition) ? null : permissionSqlCondition;
                }
            }
            return result;
        }
        #endregion

        #region GetLandByTemplate
        /// <summary>
        /// Gets all instances of LandPoco matching the specified filter template.
        /// </summary>
        /// <param name="template">The template to filter by.</param>        
        public IEnumerable<LandPoco> GetLandByTemplate(LandPoco template)
        {
            // The second argument to ExceptionManager.Process is the value returned in place of a
            // result, here an empty sequence.
            return ExceptionManager.Process(() =>
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    // The inner overload returns a list that is already filled, so disposing the
                    // connection when this using block ends does not cut off the result.
                    return GetLandByTemplate(connection, template);
                }
            }, Enumerable.Empty<LandPoco>());
        }

        /// <summary>
        /// Gets all instances of LandPoco matching the specified filter template.
        /// </summary>
        /// <param name="connection">The connection to use.</param>
        /// <param name="template">The template to filter by.</param>
        public IEnumerable<LandPoco> GetLandByTemplate(IDatabaseConnection connection, LandPoco template)
        {
            return ExceptionManager.Process(() =>
            {
                var conditionResult = GetLandFilterCondition(connection, template, true);
                // No WHERE is emitted when there is no condition result or when its condition is
                // empty. This keeps an empty filter from producing a dangling " WHERE ".
                var conditionPortion = conditionResult == null ? "" : (string.IsNullOrEmpty(conditionResult.Condition) ? "" : string.Format(" WHERE {0}", conditionResult.Condition));
                // The column list is taken from the template rather than the fixed default list,
                // so the selected columns depend on the template. CreateNewLandPocoByTemplate must
                // read from the same template to match them.
                var newSql = string.Format("SELECT {0} FROM {1}{2}{3}", GetLandDefaulSqlColumsFromTemplate(template), LandTableName, LandJoin, conditionPortion);
                using (var reader = connection.ExecuteReader(newSql, CommandType.Text, CommandBehavior.Default, conditionResult == null ? null : conditionResult.DbParameter))
                {
                    // ToList reads every row while the reader is still open. A lazy sequence would
                    // be enumerated only after the using block has disposed the reader.
                    return GetAllByTemplate<LandPoco>(reader, template, CreateNewLandPocoByTemplate).ToList();
                }
            }, Enumerable.Empty<LandPoco>());
        }

        /// <summary>
        /// Gets all instances of type LandPoco matching the specified filter template and provides it as a stream.
        /// </summary>
        /// <param name="template">The template to filter by.</param>
        /// <param name="extendedDataAction">optional extendedDataAction. This action is called after the object is serialized, before the object is flushed to the stream.</param>
        /// <param name="extendedDataContext">optional extendedDataContext: This object is provided in the calls to extendedDataAction.</param>
        public Stream GetLandByTemplateAsStream(LandPoco template, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() =>
            {
                // The stream is resolved from the service locator and initialised here. The
                // finished stream is what gets returned to the caller.
                var stream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                // The SQL and its parameters are built inside this callback from the connection
                // the stream hands in. DbParameter objects are created through a specific
                // connection, so they cannot come from a different one.
                stream.InitializeByTemplate((thisConnection) =>
                {
                    var conditionResult = GetLandFilterCondition(thisConnection, template, true);
                    var conditionPortion = conditionResult == null ? "" : (string.IsNullOrEmpty(conditionResult.Condition) ? "" : string.Format(" WHERE {0}", conditionResult.Condition));
                    // This is two statements in one batch. A COUNT_BIG(*) comes first and the row
                    // SELECT follows, both using the same join and condition. The FAST 100 hint is
                    // placed only on the second statement. It asks SQL Server to plan for
                    // returning the first 100 rows quickly.
                    var newSql = string.Format("SELECT COUNT_BIG(*) FROM {1}{2}{3}; SELECT {0} FROM {1}{2}{3}{4}", GetLandDefaulSqlColumsFromTemplate(template), LandTableName, LandJoin, conditionPortion, " OPTION (FAST 100)");
                    return Tuple.Create(newSql, conditionResult == null ? null : conditionResult.DbParameter);
                }, CommandType.Text, CommandBehavior.Default, (reader, p) => { return CreateNewLandPocoByTemplate(reader, (LandPoco)p); }, extendedDataAction, extendedDataContext, template);
                return stream;
            }, (Stream)null);
        }
        #endregion
        #region GetLand

        /// <summary>
        /// Gets all instances of LandPoco with the specified La_Id.
        /// </summary>
        /// <param name="la_Id">La_Id of the record.</param>
        public IEnumerable<LandPoco> GetAllLand(int la_Id)
        {
            return ExceptionManager.Process(() =>
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAllLand(connection, la_Id);
                }
            }, Enumerable.Empty<LandPoco>());
        }

        /// <summary>
        /// Gets all instances of LandPoco with the specified La_Id.
        /// </summary>
        /// <param name="connection">The connection to use.</param>
        /// <param name="la_Id">La_Id of the record.</param>
        public IEnumerable<LandPoco> GetAllLand(IDatabaseConnection connection, int la_Id)
        {
            return ExceptionManager.Process(() =>
            {
                var additionalSqlConditions = GeneratePermissionSqlLand();
                var orderByColumns = GetLandOrderBy("");
                // The slots are filled in a fixed order: " WHERE ", the id condition, then the
                // permission text directly after it, then ORDER BY. ORDER BY is emitted only when
                // GetLandOrderBy returns a non-empty column list.
                var newSql = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}", LandDefaulSqlColums, LandTableName, LandJoin, " WHERE ", "[dbo].[Land].[La_Id] = @La_Id", additionalSqlConditions, string.IsNullOrEmpty(orderByColumns) ? "" : " ORDER BY ", orderByColumns);
                using (var reader = connection.ExecuteReader(newSql, CommandType.Text, CommandBehavior.Default, new DbParameter[] { connection.CreateParameter("@La_Id", () => { return la_Id; }, DbType.Int32, 4, 10, 0) }))
                {
                    // IsLand is passed to GetAll together with the row factory. ToList fills the
                    // list before the reader is disposed.
                    return GetAll<LandPoco>(reader, IsLand, CreateNewLandPoco).ToList();
                }
            }, Enumerable.Empty<LandPoco>());
        }

        /// <summary>
        /// Gets all instances of type LandPoco with the specified La_Id and provides it as a stream.
        /// </summary>
        /// <param name="la_Id">La_Id.</param>
        /// <param name="extendedDataAction">optional extendedDataAction. This action is called after the object is serialized, before the object is flushed to the stream.</param>
        /// <param name="extendedDataContext">optional extendedDataContext: This object is provided in the calls to extendedDataAction.</param>
        public Stream GetAllLandAsStream(int la_Id, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() =>
            {
                var additionalSqlConditions = GeneratePermissionSqlLand();
                var orderByColumns = GetLandOrderBy("");
                // The format indexes are reused across both statements. The count statement takes
                // table {0}, WHERE {3}, condition {4} and permissions {5}, but leaves out the join
                // {2}, the ORDER BY and the FAST hint. The row statement takes all of them.
                var newSql = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}", LandTableName, LandDefaulSqlColums, LandJoin, " WHERE ", "[dbo].[Land].[La_Id] = @La_Id", additionalSqlConditions, string.IsNullOrEmpty(orderByColumns) ? "" : " ORDER BY ", orderByColumns, " OPTION (FAST 100)");
                var stream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                // Parameters are supplied as a factory of the connection, not as a ready array,
                // because the stream creates them against whatever connection it uses.
                stream.Initialize(newSql, CommandType.Text, CommandBehavior.Default, (thisConnection) => { return new DbParameter[] { thisConnection.CreateParameter("@La_Id", () => { return la_Id; }, DbType.Int32, 4, 10, 0) }; }, CreateNewLandPoco, extendedDataAction, extendedDataContext);
                return stream;
            }, (Stream)null);
        }
        #endregion
        #region GetAllLand

        /// <summary>
        /// Gets all instances of LandPoco.
        /// </summary>        
        public IEnumerable<LandPoco> GetAllLand()
        {
            return ExceptionManager.Process(() =>
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAllLand(connection);
                }
            }, Enumerable.Empty<LandPoco>());
        }

        /// <summary>
        /// Gets all instances of LandPoco.
        /// </summary>
        /// <param name="connection">The connection to use.</param>
        public IEnumerable<LandPoco> GetAllLand(IDatabaseConnection connection)
        {
            return ExceptionManager.Process(() =>
            {
                var additionalSqlConditions = GeneratePermissionSqlLand();
                var orderByColumns = GetLandOrderBy("");
                // Empty strings fill the WHERE and condition slots, so this uses the same format
                // layout as the id query. Any permission text therefore follows the join directly.
                var newSql = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}", LandDefaulSqlColums, LandTableName, LandJoin, "", "", additionalSqlConditions, string.IsNullOrEmpty(orderByColumns) ? "" : " ORDER BY ", orderByColumns);
                using (var reader = connection.ExecuteReader(newSql, CommandType.Text, CommandBehavior.Default))
                {
                    return GetAll<LandPoco>(reader, IsLand, CreateNewLandPoco).ToList();
                }
            }, Enumerable.Empty<LandPoco>());
        }

        /// <summary>
        /// Gets all instances of type LandPoco and provides it as a stream.
        /// </summary>
        /// <param name="extendedDataAction">optional extendedDataAction. This action is called after the object is serialized, before the object is flushed to the stream.</param>
        /// <param name="extendedDataContext">optional extendedDataContext: This object is provided in the calls to extendedDataAction.</param>
        public Stream GetAllLandAsStream(Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() =>
            {
                var additionalSqlConditions = GeneratePermissionSqlLand();
                var orderByColumns = GetLandOrderBy("");
                // With no id condition, the count statement is just the table plus any permission
                // text. The row statement adds the join, ORDER BY and FAST hint.
                var newSql = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}", LandTableName, LandDefaulSqlColums, LandJoin, "", "", additionalSqlConditions, string.IsNullOrEmpty(orderByColumns) ? "" : " ORDER BY ", orderByColumns, " OPTION (FAST 100)");
                var stream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                // This query has no parameters, so the factory returns an empty array instead of
                // null.
                stream.Initialize(newSql, CommandType.Text, CommandBehavior.Default, (thisConnection) => { return new DbParameter[0]; }, CreateNewLandPoco, extendedDataAction, extendedDataContext);
                return stream;
            }, (Stream)null);
        }
        #endregion
        #region GetAllLandByLa_Id

        /// <summary>
        /// Gets all instances of LandPoco by La_Id.
        /// </summary>
        /// <param name="la_Id">La_Id of the record.</param>
        public IEnumerable<LandPoco> GetAllLandByLa_Id(int la_Id)
        {
            return ExceptionManager.Process(() =>
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAllLandByLa_Id(connection, la_Id);
                }
            }, Enumerable.Empty<LandPoco>());
        }

        /// <summary>
        /// Gets all instances of LandPoco by La_Id.
        /// </summary>
        /// <param name="connection">The connection to use.</param>
        /// <param name="la_Id">La_Id of the record.</param>
        public IEnumerable<LandPoco> GetAllLandByLa_Id(IDatabaseConnection connection, int la_Id)
        {
            return ExceptionManager.Process(() =>
            {
                var additionalSqlConditions = GeneratePermissionSqlLand();
                var orderByColumns = GetLandOrderBy("");
                // The SQL and parameters are the same as in GetAllLand(connection, la_Id). Both
                // select by La_Id with permission text and ordering.
                var newSql = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}", LandDefaulSqlColums, LandTableName, LandJoin, " WHERE ", "[dbo].[Land].[La_Id] = @La_Id", additionalSqlConditions, string.IsNullOrEmpty(orderByColumns) ? "" : " ORDER BY ", orderByColumns);
                using (var reader = connection.ExecuteReader(newSql, CommandType.Text, CommandBehavior.Default, new DbParameter[] { connection.CreateParameter("@La_Id", () => { return la_Id; }, DbType.Int32, 4, 10, 0) }))
                {
                    return GetAll<LandPoco>(reader, IsLand, CreateNewLandPoco).ToList();
                }
            }, Enumerable.Empty<LandPoco>());
        }

        /// <summary>
        /// Gets all instances of type LandPoco with the specified La_Id and provides it as a stream.
        /// </summary>
        /// <param name="la_Id">La_Id.</param>
        /// <param name="extendedDataAction">optional extendedDataAction. This action is called after the object is serialized, before the object is flushed to the stream.</param>
        /// <param name="extendedDataContext">optional extendedDataContext: This object is provided in the calls to extendedDataAction.</param>
        public Stream GetAllLandByLa_IdAsStream(int la_Id, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() =>
            {
                var additionalSqlConditions = GeneratePermissionSqlLand();
                var orderByColumns = GetLandOrderBy("");
                var newSql = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}", LandTableName, LandDefaulSqlColums, LandJoin, " WHERE ", "[dbo].[Land].[La_Id] = @La_Id", additionalSqlConditions, string.IsNullOrEmpty(orderByColumns) ? "" : " ORDER BY ", orderByColumns, " OPTION (FAST 100)");
                var stream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                // The La_Id parameter is created for each connection the stream uses. The lambda
                // captures la_Id and reads it when the parameter value is taken.
                stream.Initialize(newSql, CommandType.Text, CommandBehavior.Default, (thisConnection) => { return new DbParameter[] { thisConnection.CreateParameter("@La_Id", () => { return la_Id; }, DbType.Int32, 4, 10, 0) }; }, CreateNewLandPoco, extendedDataAction, extendedDataContext);
                return stream;
            }, (Stream)null);
        }
        #endregion
        #region GetAllLandByISO

        /// <summary>
        /// Gets all instances of LandPoco by dcISO2.
        /// </summary>
        /// <param name="dcISO2">dcISO2 of the record.</param>
        public IEnumerable<LandPoco> GetAllLandByISO(string dcISO2)
        {
            return ExceptionManager.Process(() =>
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAllLandByISO(connection, dcISO2);
                }
            }, Enumerable.Empty<LandPoco>());
        }

        /// <summary>
        /// Gets all instances of LandPoco by dcISO2.
        /// </summary>
        /// <param name="connection">The connection to use.</param>
        /// <param name="dcISO2">dcISO2 of the record.</param>
        public IEnumerable<LandPoco> GetAllLandByISO(IDatabaseConnection connection, string dcISO2)
        {
            return ExceptionManager.Process(() =>
            {
                var additionalSqlConditions = GeneratePermissionSqlLand();
                var orderByColumns = GetLandOrderBy("");
                var newSql = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}", LandDefaulSqlColums, LandTableName, LandJoin, " WHERE ", "((@IsNull_dcISO2 = 1 AND [dbo].[Land].[dcISO2] IS NULL) OR ([dbo].[Land].[dcISO2] = @dcISO2))", additionalSqlConditions, string.IsNullOrEmpty(orderByColumns) ? "" : " ORDER BY ", orderByColumns);
                // The extra @IsNull_dcISO2 flag is needed because in SQL "column = NULL" is never
                // true. When dcISO2 is null, the flag is 1 and rows whose dcISO2 IS NULL match.
                // When it is non-null, the flag is 0 and only the plain equality applies. The
                // string parameter is given size 2.
                using (var reader = connection.ExecuteReader(newSql, CommandType.Text, CommandBehavior.Default, new DbParameter[] { connection.CreateParameter("@dcISO2", () => { return (object)dcISO2 ?? DBNull.Value; }, DbType.String, 2, 0, 0), connection.CreateParameter("@IsNull_dcISO2", () => { return dcISO2 == null ? 1 : 0; }, DbType.Boolean, 1, 1, 0) }))
                {
                    return GetAll<LandPoco>(reader, IsLand, CreateNewLandPoco).ToList();
                }
            }, Enumerable.Empty<LandPoco>());
        }

        /// <summary>
        /// Gets all instances of type LandPoco with the specified dcISO2 and provides it as a stream.
        /// </summary>
        /// <param name="dcISO2">dcISO2.</param>
        /// <param name="extendedDataAction">optional extendedDataAction. This action is called after the object is serialized, before the object is flushed to the stream.</param>
        /// <param name="extendedDataContext">optional extendedDataContext: This object is provided in the calls to extendedDataAction.</param>
        public Stream GetAllLandByISOAsStream(string dcISO2, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() =>
            {
                var additionalSqlConditions = GeneratePermissionSqlLand();
                var orderByColumns = GetLandOrderBy("");
                // This is the same ISO filter as the list version, written out in both statements.
                // The parameters are recreated for the stream's own connection in the factory
                // below.
                var newSql = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}", LandTableName, LandDefaulSqlColums, LandJoin, " WHERE ", "((@IsNull_dcISO2 = 1 AND [dbo].[Land].[dcISO2] IS NULL) OR ([dbo].[Land].[dcISO2] = @dcISO2))", additionalSqlConditions, string.IsNullOrEmpty(orderByColumns) ? "" : " ORDER BY ", orderByColumns, " OPTION (FAST 100)");
                var stream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                // Both parameters are rebuilt on every call of the factory, each on the connection
                // passed in. The null check on dcISO2 is repeated so the flag and the value stay
                // consistent.
                stream.Initialize(newSql, CommandType.Text, CommandBehavior.Default, (thisConnection) => { return new DbParameter[] { thisConnection.CreateParameter("@dcISO2", () => { return (object)dcISO2 ?? DBNull.Value; }, DbType.String, 2, 0, 0), thisConnection.CreateParameter("@IsNull_dcISO2", () => { return dcISO2 == null ? 1 : 0; }, DbType.Boolean, 1, 1, 0) }; }, CreateNewLandPoco, extendedDataAction, extendedDataContext);
                return stream;
            }, (Stream)null);
        }
        #endregion
    }
}

#pragma warning restore CS1591
