using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.ServiceLocation;
using Daltetec.Framework.Server.Core.Infrastructure.Exceptions.Misc;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Server.Core.DataLayerInterfaces.EntityData;
using Daltetec.Framework.Shared.Core.Logging;
using Daltetec.Framework.Shared.Core.System;
using AnredePoco = Daltetec.Pelriro.Shared.Core.Allgemein.AnredePoco;

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{

    /// <summary>
    /// Base class of PelriroAllgemeinDataLayerBase
    /// </summary>
    public abstract partial class PelriroAllgemeinDataLayerBase
    {
        #region AnredeRoutines

        #region AnredeDefaulSqlColums


        #endregion
        #region AnredeTableName


        #endregion
        #region AnredeJoin


        #endregion


        #region GetAnredeByTemplate


        /// <summary>
        /// Gets a list of all Anrede elements matching the provided template. (Synchronous)
        /// </summary>
        /// <param name="template">Search template</param>
        /// <returns>List of selected element</returns>
        public IEnumerable<AnredePoco> GetAnredeByTemplate(AnredePoco template)
        {
            // Enumerable.Empty is passed to ExceptionManager.Process as its second argument, so
            // every synchronous overload supplies an empty sequence rather than null in that
            // position.
            return ExceptionManager.Process(() =>
            {
                //Creating a connection
                using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
                {
                    // The connection is disposed when this block exits. That is only sound because
                    // the inner overload materializes its results into a list before returning.
                    return GetAnredeByTemplate(connection, template);
                }
            }, Enumerable.Empty<AnredePoco>());
        }


        /// <summary>
        /// Gets a list of all Anrede elements matching the provided template. (Synchronous)
        /// </summary>
        /// <param name="connection">Database connection to be used when loading the Anrede</param>
        /// <param name="template">Search template</param>
        /// <returns>List of selected elements</returns>
        public IEnumerable<AnredePoco> GetAnredeByTemplate(IDatabaseConnection connection,
                                                              AnredePoco template)
        {
            // The reader is fully consumed by ToList inside the using block. A lazy sequence would
            // otherwise be read after the reader is disposed. The caller keeps ownership of the
            // connection, and this method never disposes it.
            return ExceptionManager.Process(() =>
            {
                //Getting condition
                DatabaseConditionResult condition = GetAnredeFilterCondition(connection, template, true);
                // A null condition and a condition with empty text both produce no WHERE at all.
                // The leading space in " WHERE " separates the clause from the table name, or from
                // the join when one is present.
                string whereClause = condition == null ? "" : string.IsNullOrEmpty(condition.Condition) ? "" : string.Format(" WHERE {0}", condition.Condition);
            
                //Assembling the SQL
                string sql = string.Format("SELECT {0} FROM {1}{2}{3}", GetAnredeDefaulSqlColumsFromTemplate(template), AnredeTableName, AnredeJoin, whereClause);
               
                //Executing SQL statement and receiving the results
                using (DbDataReader reader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default, condition == null ? null : condition.DbParameter))
                {
                    //Processing the results and returning the list of found Anrede
                    return GetAllByTemplate<AnredePoco>(reader, template, (datareader, returnarguments) => CreateNewAnredePocoByTemplate(datareader, returnarguments)).ToList();
                }
            }, Enumerable.Empty<AnredePoco>());
        }


        /// <summary>
        /// Gets a list of all Anrede elements matching the provided template. (Asynchronous)
        /// </summary>
        /// <param name="template">Search template</param>
        /// <param name="extendedDataAction">Delegate describing data to to appended after the list is read</param>
        /// <param name="extendedDataContext">Additional data for the extendedDataAction delegate</param>
        /// <returns>List of selected elements</returns>
        public Stream GetAnredeByTemplateAsStream(AnredePoco template, 
                                                    Action<object, object> extendedDataAction = null, 
                                                    Object extendedDataContext = null)
        {
            // The query is not run here. Its SQL and parameters are built inside the callback,
            // using the connection the stream hands in. This means GetAnredeFilterCondition runs
            // against that connection and not against one created by this method.
            return ExceptionManager.Process(() =>
            {
                //Creating stream
                AsyncSerializePocoStream asyncStream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();

                //Initializing underlaying MemoryStream
                asyncStream.InitializeByTemplate((connection) =>
                {
                    //Initializing the SQL condition
                    DatabaseConditionResult condition = GetAnredeFilterCondition(connection, template, true);
                    // The condition is evaluated here exactly as in the synchronous template
                    // query. When there is no condition, the parameter array passed on is null
                    // rather than empty.
                    string whereClause = condition == null ? "" : string.IsNullOrEmpty(condition.Condition) ? "" : string.Format(" WHERE {0}", condition.Condition);

                    //Assembling the SQL
                    string sql = string.Format("SELECT COUNT_BIG(*) FROM {1}{2}{3}; SELECT {0} FROM {1}{2}{3}{4}", GetAnredeDefaulSqlColumsFromTemplate(template), AnredeTableName, AnredeJoin, whereClause, " OPTION (FAST 100)");

                    // The SQL holds two statements. The first is a COUNT_BIG row count over the
                    // same table, join and WHERE. The second is the row query, which carries the
                    // FAST 100 hint so the first rows can be streamed early. Both statements share
                    // one parameter array, so the same parameter names must be valid in each.
                    return new Tuple<string, DbParameter[]>(sql, condition == null ? null : condition.DbParameter);

                }, CommandType.Text, CommandBehavior.Default,

                    //Function to be applied to the retrieved data
                    (datareader, returnarguments) => CreateNewAnredePocoByTemplate(datareader, (AnredePoco)returnarguments),

                    //Additional action to be performed with the result handler(logging or conversion)
                    extendedDataAction,

                    //Additional data provided to the above function
                    extendedDataContext,

                    //Predicted data return value
                    template);

                // The template is passed as the last argument and reaches
                // CreateNewAnredePocoByTemplate as returnarguments. That function casts it back to
                // AnredePoco, so whatever is passed there must be an AnredePoco or null.
                return asyncStream;
            }, null);
        }


        #endregion

        #region GetAllAnrede


        /// <summary>
        /// Gets a list of all Anrede element matching the provided parameter combinations.(Synchronous)
        /// </summary>
        /// <returns>List of selected elements</returns>
        public IEnumerable<AnredePoco> GetAllAnrede(int aN_Id)
        {
            // Enumerable.Empty is the fallback argument here as well, and a new connection is
            // created for each call.
            return ExceptionManager.Process(() =>
            {
                //Creating a connection
                using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
                {
                    // The wrapper delegates to the connection overload, which uses a parameterized
                    // AN_Id, so the value is never formatted into the SQL text.
                    return GetAllAnrede(connection, aN_Id);
                }
            }, Enumerable.Empty<AnredePoco>());
        }


        /// <summary>
        /// Gets a list of all Anrede element matching the provided parameter combinations.(Synchronous)
        /// </summary>
        /// <param name="connection">Database connection to be used when loading the Anrede</param>
        /// <returns>List of selected elements</returns>
        public IEnumerable<AnredePoco> GetAllAnrede(IDatabaseConnection connection, int aN_Id)
        {
            // The permission fragment is appended straight after the AN_Id predicate, with nothing
            // in between. Whatever GeneratePermissionSqlAnrede returns must therefore be text that
            // continues an existing WHERE clause.
            return ExceptionManager.Process(() =>
            {
                /*-----------------------------SQL----------------------------------*/

                //Creating a permission SQL
                string permissionSql = GeneratePermissionSqlAnrede();

                // An empty ORDER BY result drops the ORDER BY keyword entirely, so an unsorted
                // query is still valid SQL.
                string orderBy = GetAnredeOrderBy("");

                //Initializing query
                string sql = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}", AnredeDefaulSqlColums, AnredeTableName, AnredeJoin," WHERE ", "[dbo].[Anrede].[AN_Id] = @AN_Id" , permissionSql, string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy);

                /*-------------------------------------------------------------------*/

                //Executing SQL statement and receiving the results
                using (DbDataReader reader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default, connection.CreateParameter("@AN_Id", () => aN_Id, DbType.Int32, 4, 10 , 0)))
                {
                    //Processing the results and returning the list of found Anrede
                    return GetAll(reader, IsAnrede, value => CreateNewAnredePoco(reader)).ToList();
                }
            }, Enumerable.Empty<AnredePoco>());
        }


        /// <summary>
        /// Gets a list of all Anrede element matching the provided parameter combinations.(Asynchronous)
        /// </summary>
        /// <param name="extendedDataAction">Delegate describing data to to appended after the list is read</param>
        /// <param name="extendedDataContext">Additional data for the extendedDataAction delegate</param>
        /// <returns>List of selected elements</returns>
        public Stream GetAllAnredeAsStream(int aN_Id, Action<object, object> extendedDataAction = null, Object extendedDataContext = null)
        {
            // The count statement is built from placeholders {0}{3}{4}{5}. It takes the table,
            // WHERE, predicate and permission text, but leaves out AnredeJoin and the ORDER BY.
            // The row statement includes both of these, followed by the FAST 100 hint.
            return ExceptionManager.Process(() =>
            {
                /*-----------------------------SQL----------------------------------*/

                //Creating a permission SQL
                string permissionSql = GeneratePermissionSqlAnrede();

                // Sorting applies only to the second statement. A row count does not depend on
                // order.
                string orderBy = GetAnredeOrderBy("");

                //Initializing query
                string sql = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}", AnredeTableName, AnredeDefaulSqlColums, AnredeJoin, " WHERE ", "[dbo].[Anrede].[AN_Id] = @AN_Id" , permissionSql, string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy, " OPTION (FAST 100)");

                /*-------------------------------------------------------------------*/

                //Creating stream
                AsyncSerializePocoStream asyncStream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();

                //Initializing underlaying MemoryStream
                asyncStream.Initialize(sql, CommandType.Text, CommandBehavior.Default,
                    //Providing sql parameters
                    (connection) => { return new DbParameter[] {connection.CreateParameter("@AN_Id", () => aN_Id, DbType.Int32, 4, 10 , 0)}; },

                    //Function to be applied to the retrieved data
                    (datareader) => CreateNewAnredePoco(datareader),

                    //Additional action to be performed with the result handler(logging or conversion)
                    extendedDataAction,

                    //Additional data provided to the above function
                    extendedDataContext,

                    //Predicted return data type
                    null);

                // The stream receives the parameters through a factory, not as a finished array.
                // Each DbParameter is therefore created on the connection that the stream itself
                // uses.
                return asyncStream;
            }, null);
        }


        /// <summary>
        /// Gets a list of all Anrede element matching the provided parameter combinations.(Synchronous)
        /// </summary>
        /// <returns>List of selected elements</returns>
        public IEnumerable<AnredePoco> GetAllAnrede()
        {
            // This overload has no filter argument. Only the permission fragment limits the rows.
            return ExceptionManager.Process(() =>
            {
                //Creating a connection
                using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
                {
                    // The same connection lifetime applies as in the other wrappers: it is
                    // disposed after the list is built.
                    return GetAllAnrede(connection);
                }
            }, Enumerable.Empty<AnredePoco>());
        }


        /// <summary>
        /// Gets a list of all Anrede element matching the provided parameter combinations.(Synchronous)
        /// </summary>
        /// <param name="connection">Database connection to be used when loading the Anrede</param>
        /// <returns>List of selected elements</returns>
        public IEnumerable<AnredePoco> GetAllAnrede(IDatabaseConnection connection)
        {
            // The WHERE keyword and the predicate are passed as empty strings. The permission
            // fragment therefore follows the table and join directly, and it must be valid SQL in
            // that position on its own.
            return ExceptionManager.Process(() =>
            {
                /*-----------------------------SQL----------------------------------*/

                //Creating a permission SQL
                string permissionSql = GeneratePermissionSqlAnrede();

                // The empty-ORDER-BY rule is the same as in the other overloads.
                string orderBy = GetAnredeOrderBy("");

                //Initializing query
                string sql = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}", AnredeDefaulSqlColums, AnredeTableName, AnredeJoin, "", "", permissionSql, string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy);

                /*-------------------------------------------------------------------*/

                //Executing SQL statement and receiving the results
                using (DbDataReader reader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default))
                {
                    //Processing the results and returning the list of found Anrede
                    return GetAll(reader, IsAnrede, value => CreateNewAnredePoco(reader)).ToList();
                }
            }, Enumerable.Empty<AnredePoco>());
        }


        /// <summary>
        /// Gets a list of all Anrede element matching the provided parameter combinations.(Asynchronous)
        /// </summary>
        /// <param name="extendedDataAction">Delegate describing data to to appended after the list is read</param>
        /// <param name="extendedDataContext">Additional data for the extendedDataAction delegate</param>
        /// <returns>List of selected elements</returns>
        public Stream GetAllAnredeAsStream(Action<object, object> extendedDataAction = null, Object extendedDataContext = null)
        {
            // The count statement and the row statement both receive the permission fragment
            // without any WHERE before it, as in the synchronous overload.
            return ExceptionManager.Process(() =>
            {
                /*-----------------------------SQL----------------------------------*/

                //Creating a permission SQL
                string permissionSql = GeneratePermissionSqlAnrede();

                // Ordering affects only the row statement, never the count.
                string orderBy = GetAnredeOrderBy("");

                //Initializing query
                string sql = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}", AnredeTableName, AnredeDefaulSqlColums, AnredeJoin, "", "", permissionSql, string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy, " OPTION (FAST 100)");

                /*-------------------------------------------------------------------*/

                //Creating stream
                AsyncSerializePocoStream asyncStream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();

                //Initializing underlaying MemoryStream
                asyncStream.Initialize(sql, CommandType.Text, CommandBehavior.Default,
                    //Providing sql parameters
                    (connection) => { return new DbParameter[] { }; },

                    //Function to be applied to the retrieved data
                    (datareader) => CreateNewAnredePoco(datareader),

                    //Additional action to be performed with the result handler(logging or conversion)
                    extendedDataAction,

                    //Additional data provided to the above function
                    extendedDataContext,

                    //Predicted return data type
                    null);

                // An empty parameter array is passed here, not null, even though the query needs
                // no parameters.
                return asyncStream;
            }, null);
        }


        #endregion

        #region GetAllAnredeByPs_Id

        
        /// <summary>
        /// Gets a list of all Anrede element matching the provided parameter combinations.(Synchronous)
        /// </summary>
        /// <returns>List of selected elements</returns>
        public IEnumerable<AnredePoco> GetAllAnredeByPs_Id(int ps_Id)
        {
            // The connection is opened and disposed here. The inner overload returns an
            // already-built list, so nothing reads from it afterwards.
            return ExceptionManager.Process(() =>
            {
                //Creating a connection
                using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAllAnredeByPs_Id(connection, ps_Id);
                }
            }, Enumerable.Empty<AnredePoco>());
        }


        /// <summary>
        /// Gets a list of all Anrede element matching the provided parameter combinations.(Synchronous)
        /// </summary>
        /// <param name="connection">Database connection to be used when loading the Anrede</param>
        /// <returns>List of selected elements</returns>
        public IEnumerable<AnredePoco> GetAllAnredeByPs_Id(IDatabaseConnection connection, int ps_Id)
        {
            // Rows are filtered by Ps_Id, so one person can yield several Anrede rows, and an
            // unknown Ps_Id yields an empty list. The permission fragment continues this WHERE
            // clause.
            return ExceptionManager.Process(() =>
            {
                /*-----------------------------SQL----------------------------------*/

                //Creating a permission SQL
                string permissionSql = GeneratePermissionSqlAnrede();

                // No ORDER BY is emitted when this returns empty.
                string orderBy = GetAnredeOrderBy("");

                //Initializing query
                string sql = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}", AnredeDefaulSqlColums, AnredeTableName, AnredeJoin," WHERE ", "[dbo].[Anrede].[Ps_Id] = @Ps_Id" , permissionSql, string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy);

                /*-------------------------------------------------------------------*/

                //Executing SQL statement and receiving the results
                using (DbDataReader reader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default, connection.CreateParameter("@Ps_Id", () => ps_Id, DbType.Int32, 4, 10 , 0)))
                {
                    //Processing the results and returning the list of found Anrede
                    return GetAll(reader, IsAnrede, value => CreateNewAnredePoco(reader)).ToList();
                }
            }, Enumerable.Empty<AnredePoco>());
        }


        /// <summary>
        /// Gets a list of all Anrede element matching the provided parameter combinations.(Asynchronous)
        /// </summary>
        /// <param name="extendedDataAction">Delegate describing data to to appended after the list is read</param>
        /// <param name="extendedDataContext">Additional data for the extendedDataAction delegate</param>
        /// <returns>List of selected elements</returns>
        public Stream GetAllAnredeByPs_IdAsStream(int ps_Id, Action<object, object> extendedDataAction = null, Object extendedDataContext = null)
        {
            // As with the AN_Id stream, the count statement leaves out AnredeJoin while the row
            // statement includes it.
            return ExceptionManager.Process(() =>
            {
                /*-----------------------------SQL----------------------------------*/

                //Creating a permission SQL
                string permissionSql = GeneratePermissionSqlAnrede();

                // Ordering is placed before the FAST 100 hint because the hint must come last in
                // the statement.
                string orderBy = GetAnredeOrderBy("");

                //Initializing query
                string sql = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}", AnredeTableName, AnredeDefaulSqlColums, AnredeJoin, " WHERE ", "[dbo].[Anrede].[Ps_Id] = @Ps_Id" , permissionSql, string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy, " OPTION (FAST 100)");

                /*-------------------------------------------------------------------*/

                //Creating stream
                AsyncSerializePocoStream asyncStream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();

                //Initializing underlaying MemoryStream
                asyncStream.Initialize(sql, CommandType.Text, CommandBehavior.Default,
                    //Providing sql parameters
                    (connection) => { return new DbParameter[] {connection.CreateParameter("@Ps_Id", () => ps_Id, DbType.Int32, 4, 10 , 0)}; },

                    //Function to be applied to the retrieved data
                    (datareader) => CreateNewAnredePoco(datareader),

                    //Additional action to be performed with the result handler(logging or conversion)
                    extendedDataAction,

                    //Additional data provided to the above function
                    extendedDataContext,

                    //Predicted return data type
                    null);

                // A null is passed as the last argument. This differs from the template stream,
                // which passes its template there.
                return asyncStream;
            }, null);
        }


        #endregion
        #endregion
    }
}
