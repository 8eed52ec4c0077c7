namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    #region using

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Linq;
    using System.IO;
    using System.Text;
    using Microsoft.Practices.ServiceLocation;
    using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
    using Daltetec.Framework.Shared.Core.AccessControl;
    using Daltetec.Framework.Shared.Core.System;
    using Daltetec.Framework.Shared.Core.BasicServices;
    using Daltetec.Pelriro.Shared.Core.Allgemein;

    #endregion

    /// <summary>
    /// Basisklasse für Datenlayerklassen des Moduls Allgemein
    /// </summary>
    public abstract partial class PelriroAllgemeinDataLayerBase
    {
        #region FinanzamtBankkonto





        /// <summary>
        /// Informationen über die Tabelle/View FinanzamtBankkonto hinter dem FROM Statement und ihrer Spalten.
        /// </summary>
        public IDatabaseTableColumnInformation GettFinanzamt_BankkontoDatabaseTableColumnInformation
        {
            // Built lazily on first access and then cached for the instance. The dictionary keys
            // are bare column names, and ColumnName holds the bracketed form used in SQL.
            get
            {
                if (_tFinanzamt_BankkontoDatabaseTableColumnInformation == null)
                {
                    _tFinanzamt_BankkontoDatabaseTableColumnInformation = new DatabaseTableColumnInformation();
                    _tFinanzamt_BankkontoDatabaseTableColumnInformation.TableName = tFinanzamt_BankkontoTableName;
                    _tFinanzamt_BankkontoDatabaseTableColumnInformation.Columns.Add("flFinanzamt", new DatabaseColumnInformation
                    { 
                        ColumnName = "[flFinanzamt]", 
                        DataType = DbType.Int32, 
                        IsNullable = false, 
                        SqlDataType = SqlDbType.Int
                    });

                    _tFinanzamt_BankkontoDatabaseTableColumnInformation.Columns.Add("flBankkonto", new DatabaseColumnInformation
                    { 
                        ColumnName = "[flBankkonto]", 
                        DataType = DbType.Int32, 
                        IsNullable = false, 
                        SqlDataType = SqlDbType.Int
                    });

                    // RowVersion is marked Timestamp/Binary so condition building types its
                    // parameters as binary.
                    _tFinanzamt_BankkontoDatabaseTableColumnInformation.Columns.Add("RowVersion", new DatabaseColumnInformation
                    { 
                        ColumnName = "[RowVersion]", 
                        DataType = DbType.Binary, 
                        IsNullable = false, 
                        SqlDataType = SqlDbType.Timestamp
                    });

                }
                return _tFinanzamt_BankkontoDatabaseTableColumnInformation;
            }
        }

        /// <summary>
        /// Object permissions for this table are an empty string, so every caller that appends it
        /// leaves its SQL unchanged.
        /// </summary>
        private string GeneratePermissionSqltFinanzamt_Bankkonto()
        {
            return string.Empty;
        }
       
        /// <summary>
        /// Generiert die Bedingung für FinanzamtBankkonto zum Erreichen der angegebenen Filterbedingungen und ggf. der Berücksichtigung von Berechtigungen
        /// </summary>
        /// <param name="connection">Datenbankverbindung</param>
        /// <param name="filterTemplate">Filter-Kriterien</param>
        /// <param name="includePermissions">ggf. Objekt-Berechtigungen einbeziehen</param>
        /// <returns>erzeugte SQL-Koindition</returns>
        public DatabaseConditionResult GetFinanzamtBankkontoFilterCondition(IDatabaseConnection connection, FinanzamtBankkontoPoco filterTemplate, bool includePermissions = true)
        {
            // Returns null for a null template or one without filter conditions. Callers treat
            // null as "no WHERE clause and no parameters", which reads the whole table.
            if (filterTemplate == null)
                return null;

            if (!(filterTemplate is IFilterConditions))
                return null;

            var filter = filterTemplate as IFilterConditions;
            // SetCustomConditionParameter lets the creator bind values for conditions it cannot
            // map from the column information alone.
            DatabaseConditionResult r = DatabaseConditionCreator.CreateDatabaseCondition(filter.FilterConditions, GettFinanzamt_BankkontoDatabaseTableColumnInformation, connection, SetCustomConditionParameter);

            if (r == null)
                return null;

            // Condition errors are thrown as fault exceptions, not returned, so the caller never
            // runs a half-built WHERE clause.
            if (r.HasErrors)
                throw r.Error.CreateFaultException();

            if (includePermissions)
            {
                //Objekt-Berechtigungen
                string perm = GeneratePermissionSqltFinanzamt_Bankkonto();
                // The permission text is placed before the filter condition, joined with AND only
                // when it is non-empty. With no filter condition, the result is the permission
                // text, or null if that is empty too.
                if (!string.IsNullOrEmpty(r.Condition))
                    r.Condition = string.Format("{0}{1}{2}", perm, string.IsNullOrEmpty(perm) ? "" : " AND ", r.Condition);
                else
                    r.Condition = string.IsNullOrEmpty(perm) ? null : perm;
            }

            return r;
        }


        /// <summary>
        /// Gibt alle gefundenen FinanzamtBankkonto anhand der in template gesetzten Kriterien zurück
        /// </summary>
        /// <param name="template">Kriterien</param>
        /// <returns>IEnumerable&lt;FinanzamtBankkontoPoco&gt;</returns>
        /// <exception cref="BasMasterDataAccessException">Tritt ein Fehler ist, wird dieser als FaultException gekapselt
        /// der Fehler wurde im Diagnostic Manager geloggt.
        /// <para>Bitte auf diese Exception behandeln.</para>
        /// </exception>
        public IEnumerable<FinanzamtBankkontoPoco> GetFinanzamtBankkontoByTemplate(FinanzamtBankkontoPoco template)
        {
            // Opens its own connection for the call and disposes it afterwards. On failure
            // ExceptionManager supplies an empty sequence as the fallback value.
            return ExceptionManager.Process(() => {
                    using (var connection = DatabaseConnectionsManager.CreateConnection())
                    {
                        return GetFinanzamtBankkontoByTemplate(connection, template);
                    }
                }, Enumerable.Empty<FinanzamtBankkontoPoco>()) as IEnumerable<FinanzamtBankkontoPoco>;
        }

        /// <summary>
        /// Gibt alle gefundenen FinanzamtBankkonto anhand der in template gesetzten Kriterien zurück
        /// </summary>
        /// <param name="connection">Datenbankverbindung</param>
        /// <param name="template">Kriterien</param>
        /// <returns>IEnumerable&lt;FinanzamtBankkontoPoco&gt;</returns>
        /// <exception cref="BasMasterDataAccessException">Tritt ein Fehler ist, wird dieser als FaultException gekapselt
        /// der Fehler wurde im Diagnostic Manager geloggt.
        /// <para>Bitte auf diese Exception behandeln.</para>
        /// </exception>
        public IEnumerable<FinanzamtBankkontoPoco> GetFinanzamtBankkontoByTemplate(IDatabaseConnection connection, FinanzamtBankkontoPoco template)
        {
            return ExceptionManager.Process(() =>
            {
                DatabaseConditionResult result = GetFinanzamtBankkontoFilterCondition(connection, template);
                // An empty or null condition gives no WHERE clause, so the query returns all rows.
                string where = (result == null ? "" : (string.IsNullOrEmpty(result.Condition) ? "" : string.Format(" WHERE {0}", result.Condition)));
                // The column list is derived from the template, and the join text is inserted
                // between table name and WHERE. A derived class overriding the join must return
                // text that starts with a space, or null.
                string sqlstring = string.Format("SELECT {0} FROM {1}{2}{3}", GettFinanzamt_BankkontoDefaulSqlColumsFromTemplate(template), tFinanzamt_BankkontoTableName, tFinanzamt_BankkontoJoin, where);
                using (var reader = connection.ExecuteReader(sqlstring, CommandType.Text, CommandBehavior.Default, result == null ? null : result.DbParameter))
                {
                    // ToList materialises the rows while the reader and connection are still open.
                    // A lazy sequence would be read after they are disposed.
                    return GetAllByTemplate(reader, template, CreateNewtFinanzamt_BankkontoPocoByTemplate).ToList();
                }
            }, Enumerable.Empty<FinanzamtBankkontoPoco>()) as IEnumerable<FinanzamtBankkontoPoco>;
        }


        /// <summary>
        /// Gibt alle gefundenen FinanzamtBankkonto anhand der in template gesetzten Kriterien zurück
        /// Liest dabei erst die Anzahl der betroffenen Datensätze und übergibt diese als extendedData Parameter an  
        /// die Methode extendedDataAction;
        /// Mit extendedDataContext kann man zusätzlich sein eigenes Objekt angeben welches als Parameter
        /// mit übergeben wird.
        /// </summary>
        /// <param name="template">Kriterien</param>
        /// <param name="extendedDataAction">Action die für die Auswertung der übergebenen oder berechneten ExtendedData Eigenschaften genutzt wird</param>
        /// <param name="extendedDataContext">Ein optionaler weiterer Wert der mit der extendedDataAction übergeben wird.</param>
        /// <returns>AsyncSerializePocoStream</returns>
        /// <exception cref="BasMasterDataAccessException">Tritt ein Fehler ist, wird dieser als FaultException gekapselt
        /// der Fehler wurde im Diagnostic Manager geloggt.
        /// <para>Bitte auf diese Exception behandeln.</para>
        /// </exception>
        public Stream GetFinanzamtBankkontoByTemplateAsStream(FinanzamtBankkontoPoco template, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process<Stream>(() => {
                // The stream comes from the service locator, so its lifetime and registration
                // depend on the container setup.
                var asStream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                // The condition is built inside the callback, so it uses the connection the stream
                // opens when it is first read, not one held open here.
                asStream.InitializeByTemplate(connection =>
                {
                    DatabaseConditionResult result = GetFinanzamtBankkontoFilterCondition(connection, template);
                    string where = (result == null ? "" : (string.IsNullOrEmpty(result.Condition) ? "" : string.Format(" WHERE {0}", result.Condition)));
                    // Two batches share one WHERE clause: first COUNT_BIG for the row count passed
                    // to extendedDataAction, then the rows. FAST 100 asks the server to return the
                    // first 100 rows quickly so streaming can start early. COUNT_BIG returns
                    // bigint, so counts above the Int32 range do not overflow.
                    string sqlstring = string.Format("SELECT COUNT_BIG(*) FROM {1}{2}{3}; SELECT {0} FROM {1}{2}{3}{4}", GettFinanzamt_BankkontoDefaulSqlColumsFromTemplate(template), tFinanzamt_BankkontoTableName, tFinanzamt_BankkontoJoin, where, " OPTION (FAST 100)");
                    return Tuple.Create(sqlstring, result == null ? null : result.DbParameter);
                }, CommandType.Text, CommandBehavior.Default, (r, p) => CreateNewtFinanzamt_BankkontoPocoByTemplate(r, p as FinanzamtBankkontoPoco), extendedDataAction, extendedDataContext, template);
                // The stream is returned unread, and the query runs only when the client reads
                // from it. On failure the result is null, not an empty stream.
                return asStream;
            }, null) as Stream;
        }

        /// <summary>
        /// Liefert alle FinanzamtBankkonto welche die vorhandenen Bedingungen erfüllen
        /// </summary>
        /// <param name="flBankkonto">WHERE-Bedingung für Spalte FinanzamtBankkontoPoco.flBankkonto</param>
        /// <param name="flFinanzamt">WHERE-Bedingung für Spalte FinanzamtBankkontoPoco.flFinanzamt</param>
        /// <returns>IEnumerable&lt;FinanzamtBankkontoPoco&gt;</returns>
        /// <exception cref="BasMasterDataAccessException">Tritt ein Fehler ist, wird dieser als FaultException gekapselt
        /// der Fehler wurde im Diagnostic Manager geloggt.
        /// <para>Bitte auf diese Exception behandeln.</para>
        /// </exception>
        public IEnumerable<FinanzamtBankkontoPoco> GetAllFinanzamtBankkonto(Int32 flBankkonto, Int32 flFinanzamt)
        {
            return ExceptionManager.Process(() => {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAllFinanzamtBankkonto(connection, flBankkonto, flFinanzamt);
                }
            }, Enumerable.Empty<FinanzamtBankkontoPoco>()) as IEnumerable<FinanzamtBankkontoPoco>;
        }



        /// <summary>
        /// Liefert alle FinanzamtBankkonto welche die vorhandenen Bedingungen erfüllen
        /// </summary>
        /// <param name="connection">Datenbankverbindung</param>
        /// <param name="flBankkonto">WHERE-Bedingung für Spalte FinanzamtBankkontoPoco.flBankkonto</param>
        /// <param name="flFinanzamt">WHERE-Bedingung für Spalte FinanzamtBankkontoPoco.flFinanzamt</param>
        /// <returns>IEnumerable&lt;FinanzamtBankkontoPoco&gt;</returns>
        /// <exception cref="BasMasterDataAccessException">Tritt ein Fehler ist, wird dieser als FaultException gekapselt
        /// der Fehler wurde im Diagnostic Manager geloggt.
        /// <para>Bitte auf diese Exception behandeln.</para>
        /// </exception>
        public IEnumerable<FinanzamtBankkontoPoco> GetAllFinanzamtBankkonto(IDatabaseConnection connection, Int32 flBankkonto, Int32 flFinanzamt)
        {
            return ExceptionManager.Process(() =>
            { 
                string perm = GeneratePermissionSqltFinanzamt_Bankkonto();
                string orderBy = GettFinanzamt_BankkontoOrderBy("");
                // Placeholders 3 and 4 hold the fixed WHERE on both key columns. Any ORDER BY text
                // is added only if the order helper returns a non-empty string.
                string sqlstring = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}", tFinanzamt_BankkontoDefaulSqlColums, tFinanzamt_BankkontoTableName, tFinanzamt_BankkontoJoin, " WHERE ", "[dbo].[tFinanzamt_Bankkonto].[flBankkonto] = @flBankkonto AND [dbo].[tFinanzamt_Bankkonto].[flFinanzamt] = @flFinanzamt", perm, (string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY "), orderBy);
                // Both key values go in as Int32 parameters, so the SQL text never contains the
                // values themselves.
                using (var reader = connection.ExecuteReader(sqlstring, CommandType.Text, CommandBehavior.Default
				, connection.CreateParameter("@flBankkonto", () => flBankkonto, DbType.Int32, 4, 10, 0)
				, connection.CreateParameter("@flFinanzamt", () => flFinanzamt, DbType.Int32, 4, 10, 0)
))
                {
                    // IstFinanzamt_Bankkonto is passed with the reader to GetAll, together with
                    // the row factory.
                    return GetAll(reader, IstFinanzamt_Bankkonto, CreateNewtFinanzamt_BankkontoPoco).ToList();
                }
            }, Enumerable.Empty<FinanzamtBankkontoPoco>()) as IEnumerable<FinanzamtBankkontoPoco>;
        }
		
		
		 /// <summary>
        /// Liefert alle FinanzamtBankkonto welche die vorhandenen Bedingungen erfüllen
        /// Liest dabei erst die Anzahl der betroffenen Datensätze und übergibt diese als extendedData Parameter an  
        /// die Methode extendedDataAction;
        /// Mit extendedDataContext kann man zusätzlich sein eigenes Objekt angeben welches als Parameter
        /// mit übergeben wird.
        /// </summary>
        /// <param name="flBankkonto">WHERE-Bedingung für Spalte FinanzamtBankkontoPoco.flBankkonto</param>
        /// <param name="flFinanzamt">WHERE-Bedingung für Spalte FinanzamtBankkontoPoco.flFinanzamt</param>
        /// <param name="extendedDataAction">Action die für die Auswertung der übergebenen oder berechneten ExtendedData Eigenschaften genutzt wird</param>
        /// <param name="extendedDataContext">Ein optionaler weiterer Wert der mit der extendedDataAction übergeben wird.</param>
        /// <returns>AsyncSerializePocoStream</returns>
        /// <exception cref="BasMasterDataAccessException">Tritt ein Fehler ist, wird dieser als FaultException gekapselt
        /// der Fehler wurde im Diagnostic Manager geloggt.
        /// <para>Bitte auf diese Exception behandeln.</para>
        /// </exception>
        public Stream GetAllFinanzamtBankkontoAsStream(Int32 flBankkonto, Int32 flFinanzamt, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process<Stream>(() => {
                string perm = GeneratePermissionSqltFinanzamt_Bankkonto();
                string orderBy = GettFinanzamt_BankkontoOrderBy("");
                // The COUNT batch leaves out the join, placeholder 2, while the row batch includes
                // it. With a join that changes the row count, the two numbers can differ.
                string sqlstring = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}", tFinanzamt_BankkontoTableName, tFinanzamt_BankkontoDefaulSqlColums, tFinanzamt_BankkontoJoin, " WHERE ", "[dbo].[tFinanzamt_Bankkonto].[flBankkonto] = @flBankkonto AND [dbo].[tFinanzamt_Bankkonto].[flFinanzamt] = @flFinanzamt", perm, (string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY "), orderBy, " OPTION (FAST 100)");
                var asStream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                // Parameters are produced by a factory that receives the stream's own connection,
                // so they are created on the connection that runs the query.
                asStream.Initialize(sqlstring, CommandType.Text, CommandBehavior.Default, connection => new[]{connection.CreateParameter("@flBankkonto", () => flBankkonto, DbType.Int32, 4, 10, 0)
				, connection.CreateParameter("@flFinanzamt", () => flFinanzamt, DbType.Int32, 4, 10, 0)
}, CreateNewtFinanzamt_BankkontoPoco, extendedDataAction, extendedDataContext);
                return asStream;
            }, null) as Stream;
        }
		
        /// <summary>
        /// Liefert alle FinanzamtBankkonto welche die vorhandenen Bedingungen erfüllen
        /// </summary>
        /// <returns>IEnumerable&lt;FinanzamtBankkontoPoco&gt;</returns>
        /// <exception cref="BasMasterDataAccessException">Tritt ein Fehler ist, wird dieser als FaultException gekapselt,
        /// der Fehler wurde im Diagnostic Manager geloggt.
        /// <para>Bitte auf diese Exception behandeln.</para>
        /// </exception>
        public IEnumerable<FinanzamtBankkontoPoco> GetAllFinanzamtBankkonto()
        {
            return ExceptionManager.Process(() => {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAllFinanzamtBankkonto(connection);
                }
            }, Enumerable.Empty<FinanzamtBankkontoPoco>()) as IEnumerable<FinanzamtBankkontoPoco>;
        }

        /// <summary>
        /// Liefert alle FinanzamtBankkonto welche die vorhandenen Bedingungen erfüllen
        /// </summary>
        /// <param name="connection">Datenbankverbindung</param>
        /// <returns>IEnumerable&lt;FinanzamtBankkontoPoco&gt;</returns>
        /// <exception cref="BasMasterDataAccessException">Tritt ein Fehler ist, wird dieser als FaultException gekapselt,
        /// der Fehler wurde im Diagnostic Manager geloggt.
        /// <para>Bitte auf diese Exception behandeln.</para>
        /// </exception>
        public IEnumerable<FinanzamtBankkontoPoco> GetAllFinanzamtBankkonto(IDatabaseConnection connection)
        {
            return ExceptionManager.Process(() =>
            { 
                string perm = GeneratePermissionSqltFinanzamt_Bankkonto();
                string orderBy = GettFinanzamt_BankkontoOrderBy("");
                // Placeholders 3 and 4 are empty here, so there is no WHERE clause and all rows
                // are read.
                string sqlstring = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}", tFinanzamt_BankkontoDefaulSqlColums, tFinanzamt_BankkontoTableName, tFinanzamt_BankkontoJoin, "", "", perm, (string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY "), orderBy);
                using (var reader = connection.ExecuteReader(sqlstring, CommandType.Text, CommandBehavior.Default))
                {
                    return GetAll(reader, IstFinanzamt_Bankkonto, CreateNewtFinanzamt_BankkontoPoco).ToList();
                }
            }, Enumerable.Empty<FinanzamtBankkontoPoco>()) as IEnumerable<FinanzamtBankkontoPoco>;
        }

        /// <summary>
        /// Liefert alle FinanzamtBankkonto welche die vorhandenen Bedingungen erfüllen
        ///  Die Rückgabe ist ein AsyncSerializePocoStream, welches Daten von der Datenbank erst holt, nachdem darauf zugegriffen wird.
        /// </summary>
        /// <param name="extendedDataAction">Action die für die Auswertung der übergebenen oder berechneten ExtendedData Eigenschaften genutzt wird</param>
        /// <param name="extendedDataContext">Ein optionaler weiterer Wert der mit der extendedDataAction übergeben wird.</param>
        /// <returns>AsyncSerializePocoStream</returns>
        /// <exception cref="BasMasterDataAccessException">Tritt ein Fehler ist, wird dieser als FaultException gekapselt,
        /// der Fehler wurde im Diagnostic Manager geloggt.
        /// <para>Bitte auf diese Exception behandeln.</para>
        /// </exception>
        public Stream GetAllFinanzamtBankkontoAsStream(Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process<Stream>(() => {
                string perm = GeneratePermissionSqltFinanzamt_Bankkonto();
                string orderBy = GettFinanzamt_BankkontoOrderBy("");
                string sqlstring = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}", tFinanzamt_BankkontoTableName, tFinanzamt_BankkontoDefaulSqlColums, tFinanzamt_BankkontoJoin, "", "", perm, (string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY "), orderBy, " OPTION (FAST 100)");
                var asStream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                // There are no parameters, but the factory still returns an empty array, not null.
                asStream.Initialize(sqlstring, CommandType.Text, CommandBehavior.Default, connection => new DbParameter[0], CreateNewtFinanzamt_BankkontoPoco, extendedDataAction, extendedDataContext);
                return asStream;
            }, null) as Stream;
        }


        /// <summary>
        /// Liefert alle FinanzamtBankkonto welche die vorhandenen Bedingungen erfüllen
        /// </summary>
        /// <param name="flFinanzamt">WHERE-Bedingung für Spalte FinanzamtBankkontoPoco.flFinanzamt</param>
        /// <returns>IEnumerable&lt;FinanzamtBankkontoPoco&gt;</returns>
        /// <exception cref="BasMasterDataAccessException">Tritt ein Fehler ist, wird dieser als FaultException gekapselt,
        /// der Fehler wurde im Diagnostic Manager geloggt.
        /// <para>Bitte auf diese Exception behandeln.</para>
        /// </exception>
        public IEnumerable<FinanzamtBankkontoPoco> GetAllFinanzamtBankkonto(Int32 flFinanzamt)
        {
            return ExceptionManager.Process(() => {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAllFinanzamtBankkonto(connection, flFinanzamt);
                }
            }, Enumerable.Empty<FinanzamtBankkontoPoco>()) as IEnumerable<FinanzamtBankkontoPoco>;
        }

        /// <summary>
        /// Liefert alle FinanzamtBankkonto welche die vorhandenen Bedingungen erfüllen
        /// </summary>
        /// <param name="connection">Datenbankverbindung</param>
        /// <param name="flFinanzamt">WHERE-Bedingung für Spalte FinanzamtBankkontoPoco.flFinanzamt</param>
        /// <returns>IEnumerable&lt;FinanzamtBankkontoPoco&gt;</returns>
        /// <exception cref="BasMasterDataAccessException">Tritt ein Fehler ist, wird dieser als FaultException gekapselt,
        /// der Fehler wurde im Diagnostic Manager geloggt.
        /// <para>Bitte auf diese Exception behandeln.</para>
        /// </exception>
        public IEnumerable<FinanzamtBankkontoPoco> GetAllFinanzamtBankkonto(IDatabaseConnection connection, Int32 flFinanzamt)
        {
            return ExceptionManager.Process(() =>
            { 
                string perm = GeneratePermissionSqltFinanzamt_Bankkonto();
                string orderBy = GettFinanzamt_BankkontoOrderBy("");
                // Filters on flFinanzamt only, so several bank accounts can come back for one tax
                // office.
                string sqlstring = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}", tFinanzamt_BankkontoDefaulSqlColums, tFinanzamt_BankkontoTableName, tFinanzamt_BankkontoJoin, " WHERE ", "[dbo].[tFinanzamt_Bankkonto].[flFinanzamt] = @flFinanzamt", perm, (string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY "), orderBy);
                using (var reader = connection.ExecuteReader(sqlstring, CommandType.Text, CommandBehavior.Default
				, connection.CreateParameter("@flFinanzamt", () => flFinanzamt, DbType.Int32, 4, 10, 0)
))
                {
                    return GetAll(reader, IstFinanzamt_Bankkonto, CreateNewtFinanzamt_BankkontoPoco).ToList();
                }
            }, Enumerable.Empty<FinanzamtBankkontoPoco>()) as IEnumerable<FinanzamtBankkontoPoco>;
        }
		
		
		 /// <summary>
        /// Liefert alle FinanzamtBankkonto welche die vorhandenen Bedingungen erfüllen
        /// Liest dabei erst die Anzahl der betroffenen Datensätze und übergibt diese als extendedData Parameter an  
        /// die Methode extendedDataAction;
        /// Mit extendedDataContext kann man zusätzlich sein eigenes Objekt angeben welches als Parameter
        /// mit übergeben wird.
        /// </summary>
        /// <param name="flFinanzamt">WHERE-Bedingung für Spalte FinanzamtBankkontoPoco.flFinanzamt</param>
        /// <param name="extendedDataAction">Action die für die Auswertung der übergebenen oder berechneten ExtendedData Eigenschaften genutzt wird</param>
        /// <param name="extendedDataContext">Ein optionaler weiterer Wert der mit der extendedDataAction übergeben wird.</param>
        /// <returns>AsyncSerializePocoStream</returns>
        /// <exception cref="BasMasterDataAccessException">Tritt ein Fehler ist, wird dieser als FaultException gekapselt
        /// der Fehler wurde im Diagnostic Manager geloggt.
        /// <para>Bitte auf diese Exception behandeln.</para>
        /// </exception>
        public Stream GetAllFinanzamtBankkontoAsStream(Int32 flFinanzamt, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process<Stream>(() => {
                string perm = GeneratePermissionSqltFinanzamt_Bankkonto();
                string orderBy = GettFinanzamt_BankkontoOrderBy("");
                // Same layout as the two-key stream query, with the single flFinanzamt condition
                // used in both batches.
                string sqlstring = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}", tFinanzamt_BankkontoTableName, tFinanzamt_BankkontoDefaulSqlColums, tFinanzamt_BankkontoJoin, " WHERE ", "[dbo].[tFinanzamt_Bankkonto].[flFinanzamt] = @flFinanzamt", perm, (string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY "), orderBy, " OPTION (FAST 100)");
                var asStream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                asStream.Initialize(sqlstring, CommandType.Text, CommandBehavior.Default, connection => new[]{connection.CreateParameter("@flFinanzamt", () => flFinanzamt, DbType.Int32, 4, 10, 0)
}, CreateNewtFinanzamt_BankkontoPoco, extendedDataAction, extendedDataContext);
                return asStream;
            }, null) as Stream;
        }
        private static  IDatabaseCommand CreateInsertOrUpdateCommand(IDatabaseConnection connection, FinanzamtBankkontoPoco poco)
        {
            StringBuilder sb = new StringBuilder();
            bool hadColumn = false;

            // Both branches write their OUTPUT rows into @tmpTab and then select from it, so the
            // caller reads the stored key columns and the new RowVersion as one result set. The
            // column types here must match the table: int, int, binary(8) for the timestamp.
            sb.Append("DECLARE @tmpTab table(");
            sb.Append("[flFinanzamt] int");
            sb.Append(",[flBankkonto] int");
            sb.Append(",[RowVersion] binary(8)");
            sb.Append("); ");

            // The MERGE form is used only when the server's major version is 10 or higher. Older
            // servers get the IF … INSERT form below, which inserts only when no row with the same
            // flBankkonto and flFinanzamt exists.
            if (connection.GetDatabaseVersion().Major >= 10)
            {
                sb.Append("MERGE [dbo].[tFinanzamt_Bankkonto] ");
                sb.Append("USING (SELECT ");
                // Each column enters the source row only if the poco marks it as valid. A key
                // column left unset is missing from [source], so the ON clause below cannot
                // resolve it and the statement fails on the server.
                if (poco.GetIsValidFast("flFinanzamt"))
                {
                    sb.Append(hadColumn ? ", " : "");
                    sb.Append("@flFinanzamt AS [flFinanzamt]");
                    hadColumn = true;
                }
                if (poco.GetIsValidFast("flBankkonto"))
                {
                    sb.Append(hadColumn ? ", " : "");
                    sb.Append("@flBankkonto AS [flBankkonto]");
                    hadColumn = true;
                }
                // RowVersion is passed into the source row when it is set. No INSERT or matching
                // condition here reads it.
                if (poco.GetIsValidFast("RowVersion"))
                {
                    sb.Append(hadColumn ? ", " : "");
                    sb.Append("@RowVersion AS [RowVersion]");
                    hadColumn = true;
                }

                sb.Append(") [source] ");
                // The join uses the composite key flBankkonto plus flFinanzamt, the same pair the
                // key-based readers filter on.
                sb.Append(" ON [dbo].[tFinanzamt_Bankkonto].[flBankkonto] = [source].[flBankkonto]");
                sb.Append(" AND [dbo].[tFinanzamt_Bankkonto].[flFinanzamt] = [source].[flFinanzamt]");

                // Only the two key columns are inserted. RowVersion is a timestamp column, so the
                // server assigns it on insert.
                sb.Append(" WHEN NOT MATCHED THEN INSERT(");
                // hadColumn is reset before each list so every column list starts without a
                // leading comma.
                hadColumn = false;
                if (poco.GetIsValidFast("flFinanzamt"))
                {
                    sb.Append(hadColumn ? ", " : "");
                    sb.Append("[flFinanzamt]");
                    hadColumn = true;
                }
                if (poco.GetIsValidFast("flBankkonto"))
                {
                    sb.Append(hadColumn ? ", " : "");
                    sb.Append("[flBankkonto]");
                    hadColumn = true;
                }
                sb.Append(") VALUES (");
                hadColumn = false;
                if (poco.GetIsValidFast("flFinanzamt"))
                {
                    sb.Append(hadColumn ? ", " : "");
                    sb.Append("@flFinanzamt");
                    hadColumn = true;
                }
                if (poco.GetIsValidFast("flBankkonto"))
                {
                    sb.Append(hadColumn ? ", " : "");
                    sb.Append("@flBankkonto");
                    hadColumn = true;
                }
                sb.Append(") OUTPUT ");
                // COALESCE takes the Inserted value and falls back to Deleted, so each OUTPUT row
                // carries the key and RowVersion whichever side is filled.
                sb.Append("COALESCE(Inserted.[flFinanzamt], Deleted.[flFinanzamt]) AS [flFinanzamt]");
                sb.Append(",COALESCE(Inserted.[flBankkonto], Deleted.[flBankkonto]) AS [flBankkonto]");
                sb.Append(",COALESCE(Inserted.[RowVersion], Deleted.[RowVersion]) AS [RowVersion]");
                sb.Append(" INTO @tmpTab; ");
                sb.Append("SELECT * FROM @tmpTab; ");
            }
            else
            {
                // This runs right after the DECLARE, so the @tmpTab test only passes while the
                // table is still empty. The second test skips the insert when the key pair already
                // exists, and then the final SELECT returns no rows.
                sb.Append(" IF 0 = (SELECT COUNT_BIG(*) FROM @tmpTab) ");
                sb.Append(" AND 0 = (SELECT COUNT_BIG(*) FROM [dbo].[tFinanzamt_Bankkonto] ");
                sb.Append(" WHERE [dbo].[tFinanzamt_Bankkonto].[flBankkonto] = @flBankkonto");
                sb.Append(" AND [dbo].[tFinanzamt_Bankkonto].[flFinanzamt] = @flFinanzamt");
                sb.Append(")");
                sb.Append("INSERT INTO [dbo].[tFinanzamt_Bankkonto](");
                hadColumn = false;
                if (poco.GetIsValidFast("flFinanzamt"))
                {
                    sb.Append(hadColumn ? ", " : "");
                    sb.Append("[dbo].[tFinanzamt_Bankkonto].[flFinanzamt]");
                    hadColumn = true;
                }
                if (poco.GetIsValidFast("flBankkonto"))
                {
                    sb.Append(hadColumn ? ", " : "");
                    sb.Append("[dbo].[tFinanzamt_Bankkonto].[flBankkonto]");
                    hadColumn = true;
                }
                sb.Append(") OUTPUT ");
                sb.Append("Inserted.[flFinanzamt] AS [flFinanzamt]");
                sb.Append(",Inserted.[flBankkonto] AS [flBankkonto]");
                sb.Append(",Inserted.[RowVersion] AS [RowVersion]");
                sb.Append(" INTO @tmpTab ");
                sb.Append("VALUES (");
                hadColumn = false;
                if (poco.GetIsValidFast("flFinanzamt"))
                {
                    sb.Append(hadColumn ? ", " : "");
                    sb.Append("@flFinanzamt");
                    hadColumn = true;
                }
                if (poco.GetIsValidFast("flBankkonto"))
                {
                    sb.Append(hadColumn ? ", " : "");
                    sb.Append("@flBankkonto");
                    hadColumn = true;
                }
                sb.Append("); ");
               sb.Append("SELECT * FROM @tmpTab;");
            }

            // Parameters are created only for columns the poco marks valid, so they line up with
            // the placeholders built above. Values are not set here; the caller fills them before
            // running the command.
            var dbParameters = new List<DbParameter>();
            if (poco.GetIsValidFast("flFinanzamt"))
                dbParameters.Add(connection.CreateParameter("@flFinanzamt", DbType.Int32, 4, 10, 0));
            if (poco.GetIsValidFast("flBankkonto"))
                dbParameters.Add(connection.CreateParameter("@flBankkonto", DbType.Int32, 4, 10, 0));

            // RowVersion is 8 bytes, matching binary(8) in @tmpTab and the Timestamp column type.
            if (poco.GetIsValidFast("RowVersion"))
                dbParameters.Add(connection.CreateParameter("@RowVersion", DbType.Binary, 8, 0, 0));

            return connection.CreateCommand(sb.ToString(), CommandType.Text, dbParameters.ToArray());
        }

		/// <summary>
		/// Fügt das übergebene FinanzamtBankkonto in die Datenbank ein oder aktualisiert ein vorhandenes FinanzamtBankkonto
		/// mit dem Schlüssel FinanzamtBankkontoPoco.flBankkonto, FinanzamtBankkontoPoco.flFinanzamt.
		/// </summary>
		/// <param name="poco">das FinanzamtBankkonto</param>
        /// <returns>aktualisiertes FinanzamtBankkonto</returns>
        /// <exception cref="BasMasterDataAccessException">Tritt ein Fehler ist, wird dieser als FaultException gekapselt
        /// der Fehler wurde im Diagnostic Manager geloggt.
        /// <para>Bitte auf diese Exception behandeln.</para>
        /// </exception>
        public FinanzamtBankkontoPoco InsertOrUpdateFinanzamtBankkonto(FinanzamtBankkontoPoco poco)
        {
            // Delegates to the batch path with a single-item sequence and returns its first
            // result, or null if the batch yields nothing.
            return InsertOrUpdatePreparedFinanzamtBankkonto(poco.AsEnumerable()).FirstOrDefault();
        }
		#endregion
    }
}
