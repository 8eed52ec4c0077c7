namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Linq;
    using System.IO;
    
    using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
    
    using Daltetec.Pelriro.Shared.Core.Allgemein;

    /// <summary>
    ///  Basisklasse für das DLL PelriroAllgemein
    /// </summary>
    public abstract partial class PelriroAllgemeinDataLayerBase
    {
        #region Zugriff auf Bank

        /// <summary>
        /// Liefere alle Sätze zur angegebenen Bank-Id
        /// </summary>
        /// <param name="idBank">
        /// die Id der Bank
        /// </param>
        /// <returns>
        /// Ergebnisset
        /// </returns>
        public IEnumerable<BankPoco> GetAllBankByIdBank(Int32 idBank)
        {
            // On an exception the caller receives an empty sequence rather than the error, so "no
            // bank found" and "query failed" look the same.
            return ExceptionManager.Process(() =>
            {
                // The connection lives only for this call; the overload it delegates to
                // materializes the rows, so disposing afterwards is fine.
                using (var connection = this.DatabaseConnectionsManager.CreateConnection())
                {
                    return this.GetAllBankByIdBank(connection,idBank);
                }
            }, Enumerable.Empty<BankPoco>());
        }


        /// <summary>
        /// Liefere alle Sätze zur angegebenen Bank-Id
        /// </summary>
        ///<param name="idBank">
        /// die Id der Bank
        /// </param>   
        /// <param name="connection">
        /// Datenbank Connection
        /// </param>
        /// <returns>
        /// Ergebnisset
        /// </returns>
        public IEnumerable<BankPoco> GetAllBankByIdBank(IDatabaseConnection connection, Int32 idBank)
        {
            return ExceptionManager.Process(() =>
                {
                    string permissionSql = this.GeneratePermissionSqltBank();
                    string orderSql = this.GettBankOrderBy(""); 
 
                    // The permission SQL is appended directly after the id condition, so it has to
                    // start with its own connector such as " AND ...". ORDER BY is added only when
                    // the default sort order is not empty.
                    string cmd = String.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}", tBankDefaulSqlColums,
                                               tBankTableName, tBankJoin," WHERE ", "[dbo].[tBank].[IdBank] = @IdBank"
                                               , permissionSql, (String.IsNullOrEmpty(orderSql) ? "" : " ORDER BY "), orderSql);

                    using (var reader = connection.ExecuteReader(cmd, CommandType.Text, CommandBehavior.Default,
                                                                 connection.CreateParameter("@IdBank", () => idBank, DbType.Int32, 4, 10, 0)))
                    {
                        // ToList materializes all rows before the reader is disposed; returning
                        // the lazy sequence would read from a closed reader.
                        return GetAll(reader, IstBank, this.CreateNewtBankPoco).ToList();
                    }
                }, Enumerable.Empty<BankPoco>());
        }

        /// <summary>
        /// Liefere alle Sätze zur angegebenen Bank-Id
        /// </summary>
        /// <param name="idBank">
        /// die Id der Bank
        /// </param>
        /// <param name="extendedDataAction">
        /// optionale Aktion für erweiterte Daten
        /// </param>
        /// <param name="extendedDataContext">
        /// optionaler Kontext für erweiterte Daten
        /// </param>
        /// <returns>
        /// Ergebnisset
        /// </returns>
        public Stream GetAllBankByIdBankAsStream(Int32 idBank, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            // On an exception this returns null instead of a stream, so callers must check for
            // null.
            return ExceptionManager.Process(() =>
                {
                    string permissionSql = this.GeneratePermissionSqltBank();
                    string orderSql = this.GettBankOrderBy(""); 
 
                    // The count query omits the join ({2}) and ORDER BY, so it counts tBank rows
                    // matching the id and permission filter only; a permission filter that
                    // references joined tables would break this first statement.
                    string cmd = String.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}", tBankTableName, tBankDefaulSqlColums,
                                               tBankJoin," WHERE ", "[dbo].[tBank].[IdBank] = @IdBank", permissionSql, (String.IsNullOrEmpty(orderSql) ? "" : " ORDER BY ")
                                               , orderSql, " OPTION (FAST 100)");

                    var stream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                    // Only the SQL text and a parameter factory are handed over; the stream
                    // creates the parameters on its own connection when it runs, so no connection
                    // is opened here and idBank is captured by the closure.
                    stream.Initialize(cmd, CommandType.Text, CommandBehavior.Default, 
                        (connection) => new[] {connection.CreateParameter("@IdBank", () => idBank, DbType.Int32, 4, 10, 0)}, this.CreateNewtBankPoco, 
                        extendedDataAction, extendedDataContext);

                    return stream;
                }, (Stream)null);
        }


        /// <summary>
        /// Liefere alle Sätze zur angegebenen Bankleitzahl
        /// </summary>
        /// <param name="dcBLZ">
        /// die Bankleitzahl
        /// </param>
        /// <returns>
        /// Ergebnisset
        /// </returns>
        public IEnumerable<BankPoco> GetAllBankByBLZ(String dcBLZ)
        {
            return ExceptionManager.Process(() =>
            {
                // The connection lives only for this call; the overload it delegates to
                // materializes the rows, so disposing afterwards is fine.
                using (var connection = this.DatabaseConnectionsManager.CreateConnection())
                {
                    return this.GetAllBankByBLZ(connection,dcBLZ);
                }
            }, Enumerable.Empty<BankPoco>());
        }


        /// <summary>
        /// Liefere alle Sätze zur angegebenen Bankleitzahl
        /// </summary>
        ///<param name="dcBLZ">
        /// die Bankleitzahl
        /// </param>   
        /// <param name="connection">
        /// Datenbank Connection
        /// </param>
        /// <returns>
        /// Ergebnisset
        /// </returns>
        public IEnumerable<BankPoco> GetAllBankByBLZ(IDatabaseConnection connection, String dcBLZ)
        {
            return ExceptionManager.Process(() =>
                {
                    string permissionSql = this.GeneratePermissionSqltBank();
                    string orderSql = this.GettBankOrderBy(""); 
 
                    // The permission SQL is appended directly after the sort code condition, so it
                    // has to start with its own connector. ORDER BY is added only when the default
                    // sort order is not empty.
                    string cmd = String.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}", tBankDefaulSqlColums,
                                               tBankTableName, tBankJoin," WHERE ", "[dbo].[tBank].[dcBLZ] = @dcBLZ"
                                               , permissionSql, (String.IsNullOrEmpty(orderSql) ? "" : " ORDER BY "), orderSql);

                    using (var reader = connection.ExecuteReader(cmd, CommandType.Text, CommandBehavior.Default,
                                                                 connection.CreateParameter("@dcBLZ", () => dcBLZ, DbType.String, 8, 0, 0)))
                    {
                        // ToList materializes all rows before the reader is disposed; returning
                        // the lazy sequence would read from a closed reader.
                        return GetAll(reader, IstBank, this.CreateNewtBankPoco).ToList();
                    }
                }, Enumerable.Empty<BankPoco>());
        }

        /// <summary>
        /// Liefere alle Sätze zur angegebenen Bankleitzahl
        /// </summary>
        /// <param name="dcBLZ">
        /// die Bankleitzahl
        /// </param>
        /// <param name="extendedDataAction">
        /// optionale Aktion für erweiterte Daten
        /// </param>
        /// <param name="extendedDataContext">
        /// optionaler Kontext für erweiterte Daten
        /// </param>
        /// <returns>
        /// Ergebnisset
        /// </returns>
        public Stream GetAllBankByBLZAsStream(String dcBLZ, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            // On an exception this returns null instead of a stream, so callers must check for
            // null.
            return ExceptionManager.Process(() =>
                {
                    string permissionSql = this.GeneratePermissionSqltBank();
                    string orderSql = this.GettBankOrderBy(""); 
 
                    // The count query omits the join ({2}) and ORDER BY, so it counts tBank rows
                    // matching the sort code and permission filter only; a permission filter that
                    // references joined tables would break this first statement.
                    string cmd = String.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}", tBankTableName, tBankDefaulSqlColums,
                                               tBankJoin," WHERE ", "[dbo].[tBank].[dcBLZ] = @dcBLZ", permissionSql, (String.IsNullOrEmpty(orderSql) ? "" : " ORDER BY ")
                                               , orderSql, " OPTION (FAST 100)");

                    var stream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                    // Only the SQL text and a parameter factory are handed over; the stream
                    // creates the parameters on its own connection when it runs, so dcBLZ is
                    // captured by the closure rather than bound here.
                    stream.Initialize(cmd, CommandType.Text, CommandBehavior.Default, 
                        (connection) => new[] {connection.CreateParameter("@dcBLZ", () => dcBLZ, DbType.String, 8, 0, 0)}, this.CreateNewtBankPoco, 
                        extendedDataAction, extendedDataContext);

                    return stream;
                }, (Stream)null);
        }



        #endregion
    }
}
