using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data;
using System.Linq;
using System.IO;
using System.ServiceModel;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Shared.Core.BasicServices;
using Daltetec.Framework.Shared.Core.Encryption;
using Daltetec.Pelriro.Server.Core.DataLayerInterfaces.Allgemein;
using Daltetec.Pelriro.Shared.Core.Allgemein;

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    /// <summary>
    /// Abstract basis DataLayer class that must be part 
    /// of a class encapsualting a tablename, tablealias and sqlcolumns in its interface  
    /// used for the default selects of each module for Microsoft SQL .
    /// </summary>
    public abstract partial class PelriroAllgemeinDataLayerBase
    {
        #region SELECT METHODS ****************************************************************************************************
        /// <summary>
        /// Gets the tDokVGueltigkeit by its primary keys from the database.
        /// In case you want to use a different way to access the tDokVGueltigkeits, just implement your own method and call it in some service or manager class
        /// </summary>
        public IEnumerable<DokVGueltigkeitPoco> GetAllDokVGueltigkeit(IDatabaseConnection connection, Int32 idDokVGueltigkeit)
        {
            return ExceptionManager.Process(() => {
                // Permission and ordering text are rebuilt on every call, so each call reflects
                // the caller's current permissions.
                string permission = this.GeneratePermissionSqltDokVGueltigkeit();
                string orderBy = GettDokVGueltigkeitOrderBy();
                
                // The permission text is placed directly after the filter with no separator, so it
                // has to bring its own leading space and connector. ORDER BY is emitted only when
                // orderBy is non-empty; with an empty orderBy the statement ends right after the
                // permission text.
                string sqlCmd = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}",
                                        tDokVGueltigkeitDefaulSqlColums, tDokVGueltigkeitTableName,
                                        tDokVGueltigkeitJoin, " WHERE ",
                    "[dbo].[tDokVGueltigkeit].[idDokVGueltigkeit] = @idDokVGueltigkeit"
                                        , permission, string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy);

                // Int32 with size 4, precision 10 and scale 0 matches a SQL int column. The value
                // is passed as a delegate rather than as the argument itself.
                using (var reader = connection.ExecuteReader(sqlCmd, CommandType.Text, CommandBehavior.Default,
                    connection.                        CreateParameter("@idDokVGueltigkeit", () => idDokVGueltigkeit, DbType.Int32, 4, Convert.ToByte(10), Convert.ToByte(0))
                    ))
                {
                    // ToList reads every row while the reader is still open. If the lazy sequence
                    // were returned instead, it would be enumerated after the using block has
                    // disposed the reader.
                    return GetAll(reader, IstDokVGueltigkeit, CreateNewtDokVGueltigkeitPoco).
                        ToList();
                }
            }, Enumerable.Empty<DokVGueltigkeitPoco>()); // Return empty enumerable to avoid returning null...
        }
        /// <summary>
        /// The generic GetBySelect harnesses the asynchronous character of streams and is tailored for delivering huge amounts of data as efficient as possible.
        /// In case you want to use a different way to access the tDokVGueltigkeits, just implement your own method and call it in some service or manager class
        /// </summary>
        /// <param name="idDokVGueltigkeit">The idDokVGueltigkeit</param>
        public Stream GetAllDokVGueltigkeitAsStream(Int32 idDokVGueltigkeit, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            // This overload takes no connection; the stream manager runs the batch itself. If the
            // setup fails, the fallback is null, not an empty stream, so callers must check for
            // null.
            return ExceptionManager.Process(() => {
                string permission = this.GeneratePermissionSqltDokVGueltigkeit();
                string orderBy = GettDokVGueltigkeitOrderBy();
                
                // Two statements go out in one batch. The first returns a single COUNT_BIG row (a
                // bigint, so counts above Int32.MaxValue still fit); the second returns the rows.
                // The count reuses only placeholders 0, 3, 4 and 5, so it has no join and no ORDER
                // BY. Its WHERE and permission text must therefore make sense against the bare
                // table. OPTION (FAST 100) applies only to the second statement and asks the
                // optimizer to deliver the first 100 rows quickly rather than to minimize total
                // time.
                string sqlCmd = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}",
                     tDokVGueltigkeitTableName, tDokVGueltigkeitDefaulSqlColums,
                     tDokVGueltigkeitJoin, " WHERE ",
                    "[dbo].[tDokVGueltigkeit].[idDokVGueltigkeit] = @idDokVGueltigkeit"
                    , permission, string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy, " OPTION (FAST 100)");

                // Get the service instance and setup the connection
                var manager = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                // Parameters are built by a factory that receives the connection the stream
                // manager uses later, not one created here. Each parameter is therefore created
                // against the connection that will actually run the command.
                manager.Initialize(sqlCmd, CommandType.Text, CommandBehavior.Default,
                                          connection => new[] { connection.CreateParameter("@idDokVGueltigkeit", () => idDokVGueltigkeit, DbType.Int32, 4, Convert.ToByte(10), Convert.ToByte(0)) },
                                          CreateNewtDokVGueltigkeitPoco, extendedDataAction, extendedDataContext);

                // Return a stream of the streams
                return manager;
            }, null);
        }

        /// <summary>
        /// Gets all tDokVGueltigkeit from the database.
        /// In case you want to use a different way to access the tDokVGueltigkeits, just implement your own method and call it in some service or manager class
        /// </summary>
        public IEnumerable<DokVGueltigkeitPoco> GetAllDokVGueltigkeit()
        {
            return ExceptionManager.Process(() => {
                // The connection is disposed when this block exits. That is only correct because
                // the inner overload returns a fully read list.
                using (var database = DatabaseConnectionsManager.CreateConnection())
                {
                  return GetAllDokVGueltigkeit(database);
                }
            }, Enumerable.Empty<DokVGueltigkeitPoco>()); // Return empty enumerable to avoid returning null...
        }


        /// <summary>
        /// Gets all tDokVGueltigkeit from the database.
        /// In case you want to use a different way to access the tDokVGueltigkeits, just implement your own method and call it in some service or manager class
        /// </summary>
        public IEnumerable<DokVGueltigkeitPoco> GetAllDokVGueltigkeit(IDatabaseConnection connection)
        {
            return ExceptionManager.Process(() =>
            {
                string permission = this.GeneratePermissionSqltDokVGueltigkeit();
                string orderBy = GettDokVGueltigkeitOrderBy();

                // Same template as the filtered overloads with an empty WHERE and condition, so
                // only the permission text restricts the rows.
                string sqlCmd = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}",
                                        tDokVGueltigkeitDefaulSqlColums, tDokVGueltigkeitTableName,
                                        tDokVGueltigkeitJoin, "",
                    ""
                                        , permission, string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy);
                using (var reader = connection.ExecuteReader(sqlCmd, CommandType.Text, CommandBehavior.Default))
                {
                    // Materialized before the reader is disposed, as in the other list overloads.
                    return GetAll(reader, IstDokVGueltigkeit, CreateNewtDokVGueltigkeitPoco).ToList();
                }
            }, Enumerable.Empty<DokVGueltigkeitPoco>()); // Return empty enumerable to avoid returning null...
        }



        /// <summary>
        /// The generic GetDokVGueltigkeitAsStream harnesses the asynchronous character of streams and is tailored for delivering huge amounts of data as efficient as possible.
        /// In case you want to use a different way to access the tDokVGueltigkeits, just implement your own method and call it in some service or manager class
        /// </summary>
        public Stream GetAllDokVGueltigkeitAsStream(Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            // If setup fails, this returns null rather than an empty stream.
            return ExceptionManager.Process(() =>
            {
                string permission = this.GeneratePermissionSqltDokVGueltigkeit();
                string orderBy = GettDokVGueltigkeitOrderBy();

                // Placeholders 3 and 4 are passed as empty strings so the template and its
                // numbering stay identical to the filtered overloads. The permission text then
                // follows the table and join directly.
                string sqlCmd = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}",
                     tDokVGueltigkeitTableName, tDokVGueltigkeitDefaulSqlColums,
                     tDokVGueltigkeitJoin, "",
                    ""
                    , permission, string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy, " OPTION (FAST 100)");
                // Get the service instance and setup the connection
                var manager = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                // An empty array is passed rather than null, because the unfiltered batch has no
                // parameter placeholders to bind.
                manager.Initialize(sqlCmd, CommandType.Text, CommandBehavior.Default,
                    connection => new DbParameter[0],
                    CreateNewtDokVGueltigkeitPoco, extendedDataAction, extendedDataContext);
                // Return a stream of the streams
                return manager;
            }, null);
        }

        #region Select Methoden für Inbound-Operationen

        #region DokVGueltigkeits




        /// <summary>
        /// Gets all tDokVGueltigkeit from the database.
        /// In case you want to use a different way to access the tDokVGueltigkeits, just implement your own method and call it in some service or manager class
        /// </summary>
        public IEnumerable<DokVGueltigkeitPoco> GetAllDokVGueltigkeitByYearReplaced(int dlYearReplaced)
        {
            return ExceptionManager.Process(() => {
                // Opens its own connection and disposes it after the inner overload has built its
                // list.
                using (var database = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAllDokVGueltigkeitByYearReplaced(database,dlYearReplaced);
                }
            }, Enumerable.Empty<DokVGueltigkeitPoco>()); // Return empty enumerable to avoid returning null...
        }

        /// <summary>
        /// Gets all tDokVGueltigkeit by YearReplaced from the database.
        /// In case you want to use a different way to access the tDokVGueltigkeits, just implement your own method and call it in some service or manager class
        /// </summary>
        public IEnumerable<DokVGueltigkeitPoco> GetAllDokVGueltigkeitByYearReplaced(IDatabaseConnection connection, int dlYearReplaced)
        {
            return ExceptionManager.Process(() =>
            {
                string permission = this.GeneratePermissionSqltDokVGueltigkeit();
                string orderBy = GettDokVGueltigkeitOrderBy();

                // Rows are matched on dlYearReplaced only; zero or several rows can match, and the
                // result is always a list.
                string sqlCmd = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}",
                    tDokVGueltigkeitDefaulSqlColums, tDokVGueltigkeitTableName,
                    tDokVGueltigkeitJoin, " WHERE ",
    "[dbo].[tDokVGueltigkeit].[dlYearReplaced] = @dlYearReplaced"
                    , permission, string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy);

                // The year is bound as an Int32 parameter, never concatenated into the SQL text.
                using (var reader = connection.ExecuteReader(sqlCmd, CommandType.Text, CommandBehavior.Default,
                    connection.                        CreateParameter("@dlYearReplaced", () => dlYearReplaced, DbType.Int32, 4, Convert.ToByte(10), Convert.ToByte(0))

                    ))
                {
                    // Materialized before the reader is disposed, as in the other list overloads.
                    return GetAll(reader, IstDokVGueltigkeit, CreateNewtDokVGueltigkeitPoco).ToList();
                }
            }, Enumerable.Empty<DokVGueltigkeitPoco>()); // Return empty enumerable to avoid returning null...
        }
        /// <summary>
        /// The generic GetDokVGueltigkeitByYearReplacedAsStream harnesses the asynchronous character of streams and is tailored for delivering huge amounts of data as efficient as possible.
        /// In case you want to use a different way to access the tDokVGueltigkeits, just implement your own method and call it in some service or manager class
        /// </summary>
        public Stream GetAllDokVGueltigkeitByYearReplacedAsStream(int dlYearReplaced, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            // If setup fails, this returns null rather than an empty stream.
            return ExceptionManager.Process(() =>
            {
                string permission = this.GeneratePermissionSqltDokVGueltigkeit();
                string orderBy = GettDokVGueltigkeitOrderBy();

                // Same two-statement batch as the id stream: the count has no join, and FAST 100
                // applies only to the row query.
                string sqlCmd = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}",
                     tDokVGueltigkeitTableName, tDokVGueltigkeitDefaulSqlColums,
                     tDokVGueltigkeitJoin, " WHERE ",
    "[dbo].[tDokVGueltigkeit].[dlYearReplaced] = @dlYearReplaced"
                    , permission, string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy, " OPTION (FAST 100)");
                // Get the service instance and setup the connection
                var manager = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                manager.Initialize(sqlCmd, CommandType.Text, CommandBehavior.Default,
                    connection => new[] { connection.CreateParameter("@dlYearReplaced", () => dlYearReplaced, DbType.Int32, 4, Convert.ToByte(10), Convert.ToByte(0)) },
                    CreateNewtDokVGueltigkeitPoco, extendedDataAction, extendedDataContext);
                // Return a stream of the streams
                return manager;
            }, null);
        }


        /// <summary>
        /// Gets all tDokVGueltigkeit from the database.
        /// In case you want to use a different way to access the tDokVGueltigkeits, just implement your own method and call it in some service or manager class
        /// </summary>
        public IEnumerable<DokVGueltigkeitPoco> GetAllDokVGueltigkeitByAppIdAndDokVKey(int flIDApp, int dlDokVKey)
        {
            return ExceptionManager.Process(() => {
                // Opens its own connection and disposes it after the inner overload has built its
                // list.
                using (var database = DatabaseConnectionsManager.CreateConnection())
                {
                  return GetAllDokVGueltigkeitByAppIdAndDokVKey(database,flIDApp,dlDokVKey);
                }
            }, Enumerable.Empty<DokVGueltigkeitPoco>()); // Return empty enumerable to avoid returning null...
        }

        /// <summary>
        /// Gets all tDokVGueltigkeit by AppId and DokVKey from the database.
        /// In case you want to use a different way to access the tDokVGueltigkeits, just implement your own method and call it in some service or manager class
        /// </summary>
        public IEnumerable<DokVGueltigkeitPoco> GetAllDokVGueltigkeitByAppIdAndDokVKey(IDatabaseConnection connection, int flIDApp, int dlDokVKey)
        {
            return ExceptionManager.Process(() =>
            {
                string permission = this.GeneratePermissionSqltDokVGueltigkeit();
                string orderBy = GettDokVGueltigkeitOrderBy();

                // Both conditions must hold; a row matching only one of them is not returned.
                string sqlCmd = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}",
                                        tDokVGueltigkeitDefaulSqlColums, tDokVGueltigkeitTableName,
                                        tDokVGueltigkeitJoin, " WHERE ",
                    "[dbo].[tDokVGueltigkeit].[flIDApp] = @flIDApp AND [dbo].[tDokVGueltigkeit].[dlDokVKey] = @dlDokVKey"
                                        , permission, string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy);
                // Both values are bound as Int32 parameters, so they never become part of the SQL
                // text.
                using (var reader = connection.ExecuteReader(sqlCmd, CommandType.Text, CommandBehavior.Default,
                        connection.CreateParameter("@flIDApp", () => flIDApp, DbType.Int32, 4, Convert.ToByte(10), Convert.ToByte(0)),
        connection.CreateParameter("@dlDokVKey",() => dlDokVKey,DbType.Int32, 4, Convert.ToByte(10), Convert.ToByte(0))

              )  )
                {
                    // Materialized before the reader is disposed, as in the other list overloads.
                    return GetAll(reader, IstDokVGueltigkeit, CreateNewtDokVGueltigkeitPoco).ToList();
                }
            }, Enumerable.Empty<DokVGueltigkeitPoco>()); // Return empty enumerable to avoid returning null...
        }

        /// <summary>
        /// The generic GetDokVGueltigkeitByAppIdAndDokVKeyAsStream harnesses the asynchronous character of streams and is tailored for delivering huge amounts of data as efficient as possible.
        /// In case you want to use a different way to access the tDokVGueltigkeits, just implement your own method and call it in some service or manager class
        /// </summary>
        public Stream GetAllDokVGueltigkeitByAppIdAndDokVKeyAsStream(int flIDApp, int dlDokVKey, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            // If setup fails, this returns null rather than an empty stream.
            return ExceptionManager.Process(() =>
            {
                string permission = this.GeneratePermissionSqltDokVGueltigkeit();
                string orderBy = GettDokVGueltigkeitOrderBy();

                // Same two-statement batch, with both conditions ANDed; the permission text
                // follows the second condition directly.
                string sqlCmd = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}",
                     tDokVGueltigkeitTableName, tDokVGueltigkeitDefaulSqlColums,
                     tDokVGueltigkeitJoin, " WHERE ",
                    "[dbo].[tDokVGueltigkeit].[flIDApp] = @flIDApp AND [dbo].[tDokVGueltigkeit].[dlDokVKey] = @dlDokVKey"
                    , permission, string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy, " OPTION (FAST 100)");
                // Get the service instance and setup the connection
                var manager = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                // Both parameters are created against the manager's connection. Their names must
                // match @flIDApp and @dlDokVKey in the batch text; their order in the array does
                // not matter.
                manager.Initialize(sqlCmd, CommandType.Text, CommandBehavior.Default,
                    connection => new[] { connection.CreateParameter("@flIDApp", () => flIDApp, DbType.Int32, 4, Convert.ToByte(10), Convert.ToByte(0)),
        connection.CreateParameter("@dlDokVKey",() => dlDokVKey,DbType.Int32, 4, Convert.ToByte(10), Convert.ToByte(0))
},
                    CreateNewtDokVGueltigkeitPoco, extendedDataAction, extendedDataContext);
                // Return a stream of the streams
                return manager;
            }, null);
        }


        #endregion DokVGueltigkeits
        #endregion Select Methoden für Inbound-Operationen

        #endregion SELECT METHODS ****************************************************************************************************
    }
}
