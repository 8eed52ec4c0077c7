#pragma warning disable 109


namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Security.Principal;
    using System.ServiceModel;
    using Microsoft.Practices.ServiceLocation;
    using Daltetec.Framework.Server.Core.Infrastructure;
    using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
    using Daltetec.Pelriro.Server.Core.DataLayerInterfaces;
    using Daltetec.Pelriro.Shared.Core.Allgemein;





    /// <summary>Base implementation of the data layer <see cref="T:Daltetec.Pelriro.Server.Modules.Allgemein.PelriroAllgemeinDataLayerBase"/> interface.</summary>
    public abstract partial class PelriroAllgemeinDataLayerBase
    {
        #region Person_Wirtschaftsjahr_IDataLayer implementation

        /// <see cref="Person_Wirtschaftsjahr_ControllerBase.GetAllPersonWirtschaftsjahr"/>
        public IEnumerable<PersonWirtschaftsjahrPoco> GetAllPersonWirtschaftsjahr(IDatabaseConnection connection, int wJ_Id)
        {
            // The delegate runs inside ExceptionManager.Process, with an empty sequence of pocos
            // as the second argument.
            return ExceptionManager.Process(
                delegate() 
                {  
                    // The permission text is fetched before the command is built. It is spliced in
                    // directly after the WJ_Id condition, and no space or AND is added between
                    // them here.
                    var permissionSql = GeneratePermissionSqlPerson_Wirtschaftsjahr();                                        
                    // When this returns an empty string, the format arguments below drop the ORDER
                    // BY keyword as well, so no dangling keyword is left behind.
                    var orderByStatement = GetPerson_WirtschaftsjahrOrderBy("");
                    
                    // The placeholders take, in order: columns, table, join, the WHERE keyword,
                    // the filter, permission SQL, the ORDER BY keyword or nothing, and the order
                    // text. For example, with empty permission SQL and order text "[X]", this
                    // yields SELECT <columns> FROM <table><join> WHERE
                    // [dbo].[Person_Wirtschaftsjahr].[WJ_Id] = @WJ_Id ORDER BY [X].
                    var selectCommandText = String.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}",
                                          Person_WirtschaftsjahrDefaulSqlColums,
                                          Person_WirtschaftsjahrTableName,
                                          Person_WirtschaftsjahrJoin,                                           
                                          " WHERE ",
						                  "[dbo].[Person_Wirtschaftsjahr].[WJ_Id] = @WJ_Id",
						                  permissionSql,
                                          String.IsNullOrEmpty(orderByStatement) ? "" : " ORDER BY ",
                                          orderByStatement);

                    // wJ_Id reaches the server only as the Int32 parameter @WJ_Id, whose value is
                    // supplied through a delegate. It is never formatted into the command text.
                    using (var reader = connection.ExecuteReader(selectCommandText, CommandType.Text, CommandBehavior.Default,
										connection.CreateParameter("@WJ_Id", 
									   				() => wJ_Id, 
									   				DbType.Int32, 4, 10, 0)
								))
                    {
                        // ToList reads every row before the using block disposes the reader, so
                        // the returned list does not depend on an open reader.
                        // IsPerson_Wirtschaftsjahr and CreateNewPerson_WirtschaftsjahrPoco are
                        // passed to GetAll alongside the reader.
                        return GetAll<PersonWirtschaftsjahrPoco>(reader, IsPerson_Wirtschaftsjahr, CreateNewPerson_WirtschaftsjahrPoco).ToList();
                    }
                },
                Enumerable.Empty<PersonWirtschaftsjahrPoco>());
        }

        /// <see cref="Person_Wirtschaftsjahr_ControllerBase.GetAllPersonWirtschaftsjahr"/>
        public Stream GetAllPersonWirtschaftsjahrAsStream(int wJ_Id, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            // Stream is named explicitly as the type argument, and null is passed as the second
            // argument to Process.
            return ExceptionManager.Process<Stream>(
                delegate()
                {                    
                    // An AsyncSerializePocoStream is resolved from the service locator. This
                    // method configures it and returns it, and opens no connection of its own.
                    var asyncSserilisationResult = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                    // The permission text is used twice in the batch below: once in the count
                    // statement and once in the row query.
                    var permissionSql = GeneratePermissionSqlPerson_Wirtschaftsjahr();
                    
                    // The order text applies only to the second statement. The count statement
                    // needs no ordering.
                    var orderByStatement = GetPerson_WirtschaftsjahrOrderBy("");
                    
                    // The first statement uses only {0}{3}{4}{5}, so it counts with the filter and
                    // permission SQL but without the join, ordering or hint. For example, it reads
                    // SELECT COUNT_BIG(*) FROM <table> WHERE ...[WJ_Id] = @WJ_Id<permission>.
                    // OPTION (FAST 100) asks SQL Server to plan for returning the first 100 rows
                    // quickly. COUNT_BIG returns a bigint.
                    var selectCommandText = String.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}",    
																		                    Person_WirtschaftsjahrTableName,
																		                    Person_WirtschaftsjahrDefaulSqlColums,
                                          															Person_WirtschaftsjahrJoin,                                           
                                          															" WHERE ",
																		                    "[dbo].[Person_Wirtschaftsjahr].[WJ_Id] = @WJ_Id",
																		                    permissionSql,
                                          															String.IsNullOrEmpty(orderByStatement) ? "" : " ORDER BY ",
                                          															orderByStatement,
																		                    " OPTION (FAST 100)");

                    // Parameters are passed as a function of a connection, because no connection
                    // exists at this point; each call builds @WJ_Id on the connection it is given.
                    // Both statements in the batch use that one parameter. The poco factory and
                    // the extended-data action and context are passed through unchanged.
                    asyncSserilisationResult.Initialize(selectCommandText, CommandType.Text, CommandBehavior.Default,
										conn => new DbParameter[] { conn.CreateParameter("@WJ_Id", () => wJ_Id, DbType.Int32, 4, 10, 0) }, 
                                        CreateNewPerson_WirtschaftsjahrPoco, extendedDataAction, extendedDataContext);

                    // The configured stream object is the method's result, returned as a Stream.
                    return asyncSserilisationResult;
                },
                null);
        }

        #endregion Person_Wirtschaftsjahr_IDataLayer implementation

        #region Person_Wirtschaftsjahr_IDataLayer implementation

        /// <see cref="Person_Wirtschaftsjahr_ControllerBase.GetAllPersonWirtschaftsjahr"/>
        public IEnumerable<PersonWirtschaftsjahrPoco> GetAllPersonWirtschaftsjahr()     
        {
            // This overload takes no connection. It opens its own connection and reuses the
            // connection-taking overload below.
            return ExceptionManager.Process(
                delegate() 
                {  
                    // The connection lives only for this call and is disposed when the using block
                    // ends.
                    using (var connection = DatabaseConnectionsManager.CreateConnection())
                    {
                        // The inner overload already returns a materialized list, so disposing the
                        // connection afterwards leaves the result intact.
                        return GetAllPersonWirtschaftsjahr(connection);
                    }
                },
                Enumerable.Empty<PersonWirtschaftsjahrPoco>());
        }

        /// <see cref="Person_Wirtschaftsjahr_ControllerBase.GetAllPersonWirtschaftsjahr"/>
        public IEnumerable<PersonWirtschaftsjahrPoco> GetAllPersonWirtschaftsjahr(IDatabaseConnection connection)
        {
            // This overload is unfiltered: every row that passes the permission SQL is returned,
            // in the order given by the order text.
            return ExceptionManager.Process(
                delegate() 
                {  
                    // With no WHERE keyword in this variant, the permission text follows the join
                    // directly.
                    var permissionSql = GeneratePermissionSqlPerson_Wirtschaftsjahr();                                        
                    // An empty order string again removes the ORDER BY keyword below.
                    var orderByStatement = GetPerson_WirtschaftsjahrOrderBy("");
                    
                    // Placeholders {3} and {4} are empty strings here, so the text becomes SELECT
                    // <columns> FROM <table><join><permission>, followed by the optional ORDER BY.
                    var selectCommandText = String.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}",
                                          Person_WirtschaftsjahrDefaulSqlColums,
                                          Person_WirtschaftsjahrTableName,
                                          Person_WirtschaftsjahrJoin,                                           
                                          "",
						                  "",
						                  permissionSql,
                                          String.IsNullOrEmpty(orderByStatement) ? "" : " ORDER BY ",
                                          orderByStatement);

                    // The command has no placeholders, so an empty parameter array is passed.
                    using (var reader = connection.ExecuteReader(selectCommandText, CommandType.Text, CommandBehavior.Default, 
							new DbParameter[0]))
                    {
                        // The reader is fully read into a list before the using block disposes it.
                        return GetAll<PersonWirtschaftsjahrPoco>(reader, IsPerson_Wirtschaftsjahr, CreateNewPerson_WirtschaftsjahrPoco).ToList();
                    }

                },
                Enumerable.Empty<PersonWirtschaftsjahrPoco>());
        }

        /// <see cref="Person_Wirtschaftsjahr_ControllerBase.GetAllPersonWirtschaftsjahr"/>
        public Stream GetAllPersonWirtschaftsjahrAsStream( Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            // This is the streaming counterpart of the unfiltered query, wrapped the same way,
            // with null as the second argument.
            return ExceptionManager.Process<Stream>(
                delegate()
                {                    
                    // As in the filtered variants, the stream is only configured here and then
                    // returned.
                    var asyncSserilisationResult = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                    // The permission text goes into both statements of the batch, directly after
                    // the table name in the count and after the join in the row query.
                    var permissionSql = GeneratePermissionSqlPerson_Wirtschaftsjahr();
                    
                    // The order text is used only in the second statement.
                    var orderByStatement = GetPerson_WirtschaftsjahrOrderBy("");
                    
                    // Because {3} and {4} are empty, the batch reads SELECT COUNT_BIG(*) FROM
                    // <table><permission>; SELECT <columns> FROM <table><join><permission>,
                    // followed by the optional ORDER BY and OPTION (FAST 100).
                    var selectCommandText = String.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}",    
 																		                    Person_WirtschaftsjahrTableName,
 																		                    Person_WirtschaftsjahrDefaulSqlColums,
                                           													Person_WirtschaftsjahrJoin,                                           
                                           													"",
 																		                    "",
																		                    permissionSql,
                             								                String.IsNullOrEmpty(orderByStatement) ? "" : " ORDER BY ",
								                                                            orderByStatement,
																		                    " OPTION (FAST 100)");

                    // The parameter factory ignores the connection it is given and returns an
                    // empty array each time.
                    asyncSserilisationResult.Initialize(selectCommandText, CommandType.Text, CommandBehavior.Default,
 										conn => new DbParameter[0],
                                        CreateNewPerson_WirtschaftsjahrPoco, extendedDataAction, extendedDataContext);

                    // The configured stream is returned as the result.
                    return asyncSserilisationResult;
                },
                null);
        }

        #endregion Person_Wirtschaftsjahr_IDataLayer implementation

        #region Person_Wirtschaftsjahr_IDataLayer implementation

        /// <see cref="Person_Wirtschaftsjahr_ControllerBase.GetAllPersonWirtschaftsjahrByPs_Id"/>
        public IEnumerable<PersonWirtschaftsjahrPoco> GetAllPersonWirtschaftsjahrByPs_Id(int pS_Id)     
        {
            // The caller supplies only pS_Id. A connection is opened here and passed to the
            // overload below.
            return ExceptionManager.Process(
                delegate() 
                {  
                    // The connection is disposed once the list has been built.
                    using (var connection = DatabaseConnectionsManager.CreateConnection())
                    {
                        // This delegates to the connection-taking overload with the same pS_Id.
                        return GetAllPersonWirtschaftsjahrByPs_Id(connection, pS_Id);
                    }
                },
                Enumerable.Empty<PersonWirtschaftsjahrPoco>());
        }

        /// <see cref="Person_Wirtschaftsjahr_ControllerBase.GetAllPersonWirtschaftsjahrByPs_Id"/>
        public IEnumerable<PersonWirtschaftsjahrPoco> GetAllPersonWirtschaftsjahrByPs_Id(IDatabaseConnection connection, int pS_Id)
        {
            // This overload matches rows whose PS_Id equals pS_Id. It is built like the WJ_Id
            // query, with a different column in the filter.
            return ExceptionManager.Process(
                delegate() 
                {  
                    // The permission text is appended directly after the PS_Id condition.
                    var permissionSql = GeneratePermissionSqlPerson_Wirtschaftsjahr();                                        
                    // An empty order string omits the ORDER BY keyword.
                    var orderByStatement = GetPerson_WirtschaftsjahrOrderBy("");
                    
                    // The filter placeholder {4} compares [PS_Id] with @PS_Id. The other
                    // placeholders are filled as in the WJ_Id query.
                    var selectCommandText = String.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}",
                                          Person_WirtschaftsjahrDefaulSqlColums,
                                          Person_WirtschaftsjahrTableName,
                                          Person_WirtschaftsjahrJoin,                                           
                                          " WHERE ",
						                  "[dbo].[Person_Wirtschaftsjahr].[PS_Id] = @PS_Id",
						                  permissionSql,
                                          String.IsNullOrEmpty(orderByStatement) ? "" : " ORDER BY ",
                                          orderByStatement);

                    // pS_Id is bound as the Int32 parameter @PS_Id, whose value is supplied
                    // through a delegate.
                    using (var reader = connection.ExecuteReader(selectCommandText, CommandType.Text, CommandBehavior.Default,
										connection.CreateParameter("@PS_Id", 
									   				() => pS_Id, 
									   				DbType.Int32, 4, 10, 0)
								))
                    {
                        // The rows are materialized before the reader is disposed.
                        return GetAll<PersonWirtschaftsjahrPoco>(reader, IsPerson_Wirtschaftsjahr, CreateNewPerson_WirtschaftsjahrPoco).ToList();
                    }
                },
                Enumerable.Empty<PersonWirtschaftsjahrPoco>());
        }

        /// <see cref="Person_Wirtschaftsjahr_ControllerBase.GetAllPersonWirtschaftsjahrByPs_Id"/>
        public Stream GetAllPersonWirtschaftsjahrByPs_IdAsStream(int pS_Id, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            // This is the streaming form of the PS_Id query, with null as the second argument to
            // Process.
            return ExceptionManager.Process<Stream>(
                delegate()
                {                    
                    // The stream is resolved here, configured below, and returned to the caller.
                    var asyncSserilisationResult = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                    // The permission text is shared by the count statement and the row query.
                    var permissionSql = GeneratePermissionSqlPerson_Wirtschaftsjahr();
                    
                    // The order text affects only the row query.
                    var orderByStatement = GetPerson_WirtschaftsjahrOrderBy("");
                    
                    // The count statement omits the join, the ordering and the FAST hint, but
                    // keeps the PS_Id filter and the permission text.
                    var selectCommandText = String.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}",    
																		                    Person_WirtschaftsjahrTableName,
																		                    Person_WirtschaftsjahrDefaulSqlColums,
                                          															Person_WirtschaftsjahrJoin,                                           
                                          															" WHERE ",
																		                    "[dbo].[Person_Wirtschaftsjahr].[PS_Id] = @PS_Id",
																		                    permissionSql,
                                          															String.IsNullOrEmpty(orderByStatement) ? "" : " ORDER BY ",
                                          															orderByStatement,
																		                    " OPTION (FAST 100)");

                    // Each connection the stream supplies receives its own @PS_Id parameter
                    // carrying pS_Id.
                    asyncSserilisationResult.Initialize(selectCommandText, CommandType.Text, CommandBehavior.Default,
										conn => new DbParameter[] { conn.CreateParameter("@PS_Id", () => pS_Id, DbType.Int32, 4, 10, 0) }, 
                                        CreateNewPerson_WirtschaftsjahrPoco, extendedDataAction, extendedDataContext);

                    // The configured stream is returned as the result.
                    return asyncSserilisationResult;
                },
                null);
        }

        #endregion Person_Wirtschaftsjahr_IDataLayer implementation

        #region Person_Wirtschaftsjahr_IDataLayer implementation

        /// <see cref="Person_Wirtschaftsjahr_ControllerBase.GetAllPersonWirtschaftsjahrByZt_Id"/>
        public IEnumerable<PersonWirtschaftsjahrPoco> GetAllPersonWirtschaftsjahrByZt_Id(int zt_Id)     
        {
            // The caller supplies only zt_Id. A connection is opened here and disposed after the
            // inner call returns.
            return ExceptionManager.Process(
                delegate() 
                {  
                    // The connection's lifetime is limited to this using block.
                    using (var connection = DatabaseConnectionsManager.CreateConnection())
                    {
                        // This delegates to the connection-taking Zt_Id overload.
                        return GetAllPersonWirtschaftsjahrByZt_Id(connection, zt_Id);
                    }
                },
                Enumerable.Empty<PersonWirtschaftsjahrPoco>());
        }

        /// <see cref="Person_Wirtschaftsjahr_ControllerBase.GetAllPersonWirtschaftsjahrByZt_Id"/>
        public IEnumerable<PersonWirtschaftsjahrPoco> GetAllPersonWirtschaftsjahrByZt_Id(IDatabaseConnection connection, int zt_Id)     
        {
            // This overload matches rows whose Zt_Id equals zt_Id, using the same pattern as the
            // WJ_Id and PS_Id queries.
            return ExceptionManager.Process(
                delegate() 
                {  
                    // The permission text is appended directly after the Zt_Id condition.
                    var permissionSql = GeneratePermissionSqlPerson_Wirtschaftsjahr();                                        
                    // An empty order string omits the ORDER BY keyword.
                    var orderByStatement = GetPerson_WirtschaftsjahrOrderBy("");
                    
                    // The filter placeholder {4} compares [Zt_Id] with @Zt_Id.
                    var selectCommandText = String.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}",
                                          Person_WirtschaftsjahrDefaulSqlColums,
                                          Person_WirtschaftsjahrTableName,
                                          Person_WirtschaftsjahrJoin,                                           
                                          " WHERE ",
						                  "[dbo].[Person_Wirtschaftsjahr].[Zt_Id] = @Zt_Id",
						                  permissionSql,
                                          String.IsNullOrEmpty(orderByStatement) ? "" : " ORDER BY ",
                                          orderByStatement);

                    // zt_Id is bound as the Int32 parameter @Zt_Id.
                    using (var reader = connection.ExecuteReader(selectCommandText, CommandType.Text, CommandBehavior.Default,
										connection.CreateParameter("@Zt_Id", 
									   				() => zt_Id, 
									   				DbType.Int32, 4, 10, 0)
								))
                    {
                        // ToList reads all rows while the reader is still open.
                        return GetAll<PersonWirtschaftsjahrPoco>(reader, IsPerson_Wirtschaftsjahr, CreateNewPerson_WirtschaftsjahrPoco).ToList();
                    }
                },
                Enumerable.Empty<PersonWirtschaftsjahrPoco>());
        }

        /// <see cref="Person_Wirtschaftsjahr_ControllerBase.GetAllPersonWirtschaftsjahrByZt_Id"/>
        public Stream GetAllPersonWirtschaftsjahrByZt_IdAsStream(int zt_Id, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            // This is the streaming form of the Zt_Id query.
            return ExceptionManager.Process<Stream>(
                delegate()
                {                    
                    // The stream is configured below and returned, and no connection is opened
                    // here.
                    var asyncSserilisationResult = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                    // The permission text appears in both statements of the batch.
                    var permissionSql = GeneratePermissionSqlPerson_Wirtschaftsjahr();
                    
                    // The order text is used only in the row query.
                    var orderByStatement = GetPerson_WirtschaftsjahrOrderBy("");
                    
                    // This batch has the same shape as the other streaming queries, with [Zt_Id] =
                    // @Zt_Id as the filter in both statements.
                    var selectCommandText = String.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}",    
																		                    Person_WirtschaftsjahrTableName,
																		                    Person_WirtschaftsjahrDefaulSqlColums,
                                          															Person_WirtschaftsjahrJoin,                                           
                                          															" WHERE ",
																		                    "[dbo].[Person_Wirtschaftsjahr].[Zt_Id] = @Zt_Id",
																		                    permissionSql,
                                          															String.IsNullOrEmpty(orderByStatement) ? "" : " ORDER BY ",
                                          															orderByStatement,
																		                    " OPTION (FAST 100)");

                    // The factory creates @Zt_Id on whichever connection the stream passes in.
                    asyncSserilisationResult.Initialize(selectCommandText, CommandType.Text, CommandBehavior.Default,
										conn => new DbParameter[] { conn.CreateParameter("@Zt_Id", () => zt_Id, DbType.Int32, 4, 10, 0) }, 
                                        CreateNewPerson_WirtschaftsjahrPoco, extendedDataAction, extendedDataContext);

                    // The configured stream is returned as the result.
                    return asyncSserilisationResult;
                },
                null);
        }

        #endregion Person_Wirtschaftsjahr_IDataLayer implementation

        #region Person_Wirtschaftsjahr_IDataLayer implementation

        /// <see cref="Person_Wirtschaftsjahr_ControllerBase.GetAllPersonWirtschaftsjahrByKr_Id"/>
        public IEnumerable<PersonWirtschaftsjahrPoco> GetAllPersonWirtschaftsjahrByKr_Id(int? kr_Id)     
        {
            // kr_Id is nullable. Null is forwarded unchanged and selects rows whose Kr_Id is NULL.
            return ExceptionManager.Process(
                delegate() 
                {  
                    // A connection is opened for this call only and is disposed once the list has
                    // been built.
                    using (var connection = DatabaseConnectionsManager.CreateConnection())
                    {
                        // This delegates to the connection-taking overload, passing kr_Id through,
                        // null included.
                        return GetAllPersonWirtschaftsjahrByKr_Id(connection, kr_Id);
                    }
                },
                Enumerable.Empty<PersonWirtschaftsjahrPoco>());
        }

        /// <see cref="Person_Wirtschaftsjahr_ControllerBase.GetAllPersonWirtschaftsjahrByKr_Id"/>
        public IEnumerable<PersonWirtschaftsjahrPoco> GetAllPersonWirtschaftsjahrByKr_Id(IDatabaseConnection connection, int? kr_Id)     
        {
            // Because kr_Id may be null, this query needs two parameters where the other queries
            // need one.
            return ExceptionManager.Process(
                delegate() 
                {  
                    // The permission text is appended directly after the closing parenthesis of
                    // the Kr_Id condition.
                    var permissionSql = GeneratePermissionSqlPerson_Wirtschaftsjahr();                                        
                    // An empty order string omits the ORDER BY keyword.
                    var orderByStatement = GetPerson_WirtschaftsjahrOrderBy("");
                    
                    // In SQL, Kr_Id = NULL is never true, so a null kr_Id could match nothing
                    // through the equality branch alone. The IS NULL branch, switched on by
                    // @IsNull_Kr_Id, covers that case, and the outer parentheses keep the OR from
                    // mixing with the permission text that follows.
                    var selectCommandText = String.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}",
                                          Person_WirtschaftsjahrDefaulSqlColums,
                                          Person_WirtschaftsjahrTableName,
                                          Person_WirtschaftsjahrJoin,                                           
                                          " WHERE ",
						                  "((@IsNull_Kr_Id = 1 AND [dbo].[Person_Wirtschaftsjahr].[Kr_Id] IS NULL) OR ([dbo].[Person_Wirtschaftsjahr].[Kr_Id] = @Kr_Id))",
						                  permissionSql,
                                          String.IsNullOrEmpty(orderByStatement) ? "" : " ORDER BY ",
                                          orderByStatement);

                    // (object)kr_Id turns a null nullable into a null reference, so ?? can replace
                    // it with DBNull.Value. For example, kr_Id = 7 gives @Kr_Id = 7 and
                    // @IsNull_Kr_Id = 0, so only Kr_Id = 7 matches. kr_Id = null gives DBNull and
                    // 1, so only NULL Kr_Id rows match.
                    using (var reader = connection.ExecuteReader(selectCommandText, CommandType.Text, CommandBehavior.Default,
										connection.CreateParameter("@Kr_Id", () => (object)kr_Id ?? DBNull.Value, DbType.Int32, 4, 10, 0), 
										connection.CreateParameter("@IsNull_Kr_Id", () => !kr_Id.HasValue ? 1 : 0, DbType.Boolean, 1, 1, 0)
								))
                    {
                        // The rows are materialized before the reader is disposed.
                        return GetAll<PersonWirtschaftsjahrPoco>(reader, IsPerson_Wirtschaftsjahr, CreateNewPerson_WirtschaftsjahrPoco).ToList();
                    }
                },
                Enumerable.Empty<PersonWirtschaftsjahrPoco>());
        }

        /// <see cref="Person_Wirtschaftsjahr_ControllerBase.GetAllPersonWirtschaftsjahrByKr_Id"/>
        public Stream GetAllPersonWirtschaftsjahrByKr_IdAsStream(int? kr_Id, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            // This is the streaming form of the nullable Kr_Id query.
            return ExceptionManager.Process<Stream>(
                delegate()
                {                    
                    // The stream is configured below and returned to the caller.
                    var asyncSserilisationResult = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                    // The permission text appears in both statements of the batch.
                    var permissionSql = GeneratePermissionSqlPerson_Wirtschaftsjahr();
                    
                    // The order text is used only in the row query.
                    var orderByStatement = GetPerson_WirtschaftsjahrOrderBy("");
                    
                    // Both statements carry the same two-branch Kr_Id condition, so the count and
                    // the rows agree for null and non-null kr_Id alike.
                    var selectCommandText = String.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}",    
																		                    Person_WirtschaftsjahrTableName,
																		                    Person_WirtschaftsjahrDefaulSqlColums,
                                          															Person_WirtschaftsjahrJoin,                                           
                                          															" WHERE ",
																		                    "((@IsNull_Kr_Id = 1 AND [dbo].[Person_Wirtschaftsjahr].[Kr_Id] IS NULL) OR ([dbo].[Person_Wirtschaftsjahr].[Kr_Id] = @Kr_Id))",
																		                    permissionSql,
                                          															String.IsNullOrEmpty(orderByStatement) ? "" : " ORDER BY ",
                                          															orderByStatement,
																		                    " OPTION (FAST 100)");

                    // The factory builds both parameters on each connection it receives. The null
                    // handling is the same as in the list query: @Kr_Id becomes DBNull and
                    // @IsNull_Kr_Id becomes 1 when kr_Id has no value.
                    asyncSserilisationResult.Initialize(selectCommandText, CommandType.Text, CommandBehavior.Default,
										conn => new DbParameter[] { conn.CreateParameter("@Kr_Id", () => (object)kr_Id ?? DBNull.Value, DbType.Int32, 4, 10, 0), 
										conn.CreateParameter("@IsNull_Kr_Id", () => !kr_Id.HasValue ? 1 : 0, DbType.Boolean, 1, 1, 0) }, 
                                        CreateNewPerson_WirtschaftsjahrPoco, extendedDataAction, extendedDataContext);

                    // The configured stream is returned as the result.
                    return asyncSserilisationResult;
                },
                null);
        }

        #endregion Person_Wirtschaftsjahr_IDataLayer implementation

        #region Person_Wirtschaftsjahr_IDataLayer implementation

        /// <see cref="Person_Wirtschaftsjahr_ControllerBase.GetAllPersonWirtschaftsjahrByPsId_ZtId"/>
        public IEnumerable<PersonWirtschaftsjahrPoco> GetAllPersonWirtschaftsjahrByPsId_ZtId(int pS_Id, int zt_Id)     
        {
            // The caller supplies pS_Id and zt_Id. A connection is opened here and passed to the
            // overload below.
            return ExceptionManager.Process(
                delegate() 
                {  
                    // The connection is disposed when this block ends, after the list is complete.
                    using (var connection = DatabaseConnectionsManager.CreateConnection())
                    {
                        // This delegates with both keys in the same order.
                        return GetAllPersonWirtschaftsjahrByPsId_ZtId(connection, pS_Id, zt_Id);
                    }
                },
                Enumerable.Empty<PersonWirtschaftsjahrPoco>());
        }

        /// <see cref="Person_Wirtschaftsjahr_ControllerBase.GetAllPersonWirtschaftsjahrByPsId_ZtId"/>
        public IEnumerable<PersonWirtschaftsjahrPoco> GetAllPersonWirtschaftsjahrByPsId_ZtId(IDatabaseConnection connection, int pS_Id, int zt_Id)
        {
            // A row matches only when both its PS_Id and its Zt_Id equal the given values.
            return ExceptionManager.Process(
                delegate() 
                {  
                    // The permission text is appended directly after the second condition.
                    var permissionSql = GeneratePermissionSqlPerson_Wirtschaftsjahr();                                        
                    // An empty order string omits the ORDER BY keyword.
                    var orderByStatement = GetPerson_WirtschaftsjahrOrderBy("");
                    
                    // The filter combines the two equality tests with AND.
                    var selectCommandText = String.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}",
                                          Person_WirtschaftsjahrDefaulSqlColums,
                                          Person_WirtschaftsjahrTableName,
                                          Person_WirtschaftsjahrJoin,                                           
                                          " WHERE ",
						                  "[dbo].[Person_Wirtschaftsjahr].[PS_Id] = @PS_Id AND [dbo].[Person_Wirtschaftsjahr].[Zt_Id] = @Zt_Id",
						                  permissionSql,
                                          String.IsNullOrEmpty(orderByStatement) ? "" : " ORDER BY ",
                                          orderByStatement);

                    // Two Int32 parameters are bound, @PS_Id from pS_Id and @Zt_Id from zt_Id.
                    // Each is matched to its placeholder by name.
                    using (var reader = connection.ExecuteReader(selectCommandText, CommandType.Text, CommandBehavior.Default,
										connection.CreateParameter("@PS_Id", 
									   				() => pS_Id, 
									   				DbType.Int32, 4, 10, 0)
								, 
										connection.CreateParameter("@Zt_Id", 
									   				() => zt_Id, 
									   				DbType.Int32, 4, 10, 0)
								))
                    {
                        // ToList reads every matching row before the reader is disposed.
                        return GetAll<PersonWirtschaftsjahrPoco>(reader, IsPerson_Wirtschaftsjahr, CreateNewPerson_WirtschaftsjahrPoco).ToList();
                    }
                },
                Enumerable.Empty<PersonWirtschaftsjahrPoco>());
        }

        #endregion Person_Wirtschaftsjahr_IDataLayer implementation
    }
}
