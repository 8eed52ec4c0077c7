/*
 * Reads and writes rows of the junction table tGemeinde_Kommunikation and supplies row-mapping
 * helpers for tGemeinde_Bankkonto, as part of an abstract partial data layer class. Each read
 * builds one SQL text from the default column list, the table name, an overridable join, an
 * optional key filter, the permission SQL and an optional ORDER BY. It then either maps the reader
 * into a list or hands the text to an AsyncSerializePocoStream, which is returned as a Stream.
 * Writes use a command rebuilt for every poco from its valid properties, while deletes reuse one
 * prepared command keyed by both columns. Overloads without a connection open one from
 * DatabaseConnectionsManager, delegate to the connection overload and dispose the connection
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlTypes;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Xml.Linq;

using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess.DatabaseConfigurationServices;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess.DatabaseCopyService.CopyOnceCommands;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess.DatabaseCopyService.CopyParallel;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess.DatabaseCopyService.CopyParallel.CommandTreeCopy;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess.SqlServer;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess.SqlModelsAndConfiguration;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess.SqlModelsAndConfiguration.BatchSql;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess.SqlServer.EntityEdmConfigurationCreator;
using Daltetec.Framework.Shared.Core.AccessControl;
using Daltetec.Framework.Shared.Core.BasicServices;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using Daltetec.Pelriro.Shared.Core.Allgemein;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess.DatabaseCopyService;
using Daltetec.Pelriro.Server.Core.DataLayerInterfaces.Allgemein;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess.SqlStreaming;


// Auszug aus dem Basisklassen-Template:
// Diese Datei ist eine durch Daltetec.Framework.Server.CodeGenerators.BasisklassenGenerator erzeugte Datei.
// Zeilen in dieser Datei können/werden beim nächsten Generatorlauf überschrieben.



namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    #region PelriroAllgemeinDataLayerBase

    /// <summary>
    /// Diese vom ServiceLocator zu instanziierende Klasse ist die generierte Basisklasse für alle Datenbankzugriffsklassen im Datenbereich des DataAccess Moduls 'AllgemeinDataLayer'.
    /// Im Auszug für das Basisklassen-Template:
    /// **************
    /// Die abstrakten Basisklassen sind in separaten Dateien generiert worden.
    /// Weitere Dateien wurden pro Datenzugriffsklasse generiert.
    /// Diese Datei ist eine durch den Daltetec.Framework.Server.CodeGenerators.BasisklassenGenerator erzeugte Datei.
    /// Zeilen in dieser Datei können/werden beim nächsten Generatorlauf überschrieben.
    /// Basiert auf der Dokumentvorlage RequestDataLayerBase.cs vom 2018-10-19 und dem Kontextextraktor-Service.
    /// **************
    /// </summary>
    public abstract partial class PelriroAllgemeinDataLayerBase 
    {
        #region SQL-Anweisungen für den Zugriff auf die Datenbanktabelle oder View 'tGemeinde_Kommunikation'

        #region Get-Methoden nach Pk in IDatabaseConnection, IEnumerable, IEnumerable<List<T>>, Stream (SoapStream|StreamingResponse)
        #region GetAllGemeindeKommunikation

        /// <summary>
        /// Derived Methode mit IDatabaseConnection als Parameter, Parametern, Rückgabe IEnumerable.
        /// </summary>
        public IEnumerable<GemeindeKommunikationPoco> GetAllGemeindeKommunikation(IDatabaseConnection connection, int flGemeinde, int flKommunikation)
        {
            // The whole query runs inside ExceptionManager.Process, with an empty sequence passed
            // as its fallback value; every list read in this region follows the same pattern.
            return ExceptionManager.Process(() => 
            {
                // The permission SQL is built anew on every call and appended verbatim right after
                // the key filter, so whatever it contains becomes part of the same statement.
                string tGemeinde_KommunikationPermissionSql = GeneratePermissionSqltGemeinde_Kommunikation();
                #region orderBy
                // The order hook is called with an empty string; if it also returns an empty
                // string, the ORDER BY keyword is left out of the statement.
                string orderBy = GettGemeinde_KommunikationOrderBy("");
                #endregion

                // Placeholders {0} to {7} are the column list, table name, join text, the WHERE
                // keyword, the filter on both key columns, the permission SQL, the ORDER BY
                // keyword and the order text. With empty join and order text the statement reads
                // SELECT columns FROM table WHERE ...[flGemeinde] = @flGemeinde AND
                // ...[flKommunikation] = @flKommunikation followed by the permission SQL.
                string tGemeinde_KommunikationSql = String.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}", tGemeinde_KommunikationDefaulSqlColums, tGemeinde_KommunikationTableName, tGemeinde_KommunikationJoin, " WHERE ", @"[dbo].[tGemeinde_Kommunikation].[flGemeinde] = @flGemeinde AND [dbo].[tGemeinde_Kommunikation].[flKommunikation] = @flKommunikation", tGemeinde_KommunikationPermissionSql, (String.IsNullOrEmpty(orderBy) ? "" : " ORDER BY "), orderBy);

                // Both key values are bound as Int32 parameters rather than spliced into the text,
                // so the SQL is the same for every key pair. ToList below reads all rows while the
                // reader is still open, before the using block disposes it.
                using (var reader = connection.ExecuteReader(tGemeinde_KommunikationSql, CommandType.Text, System.Data.CommandBehavior.Default, 
                                 connection.CreateParameter("@flGemeinde", () => flGemeinde, DbType.Int32, 4, 10, 0)
                                ,connection.CreateParameter("@flKommunikation", () => flKommunikation, DbType.Int32, 4, 10, 0)
                                ))
                {
                    // DTO
                    return GetAll(reader, IstGemeinde_Kommunikation, CreateNewtGemeinde_KommunikationPoco).ToList();
                }
            }, Enumerable.Empty<GemeindeKommunikationPoco>());
        }

        /// <summary>
        /// Derived Methode als Streammethode der Standard-Methode mit Parametern 'flGemeinde', 'flKommunikation'. Für Konfiguration S.S. 'SoapStream' oder 'StreamingResponse'.
        /// </summary>
        public Stream GetAllGemeindeKommunikationAsStream(int flGemeinde, int flKommunikation, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        { 
            // Here null is passed as the fallback value of ExceptionManager.Process, unlike the
            // empty sequence used by the list variants.
            return ExceptionManager.Process(() =>
            {
                string tGemeinde_KommunikationPermissionSql = GeneratePermissionSqltGemeinde_Kommunikation();

                #region orderBy
                string orderBy = GettGemeinde_KommunikationOrderBy("");
                #endregion

                // The batch holds two statements. The first is a COUNT_BIG(*) built from
                // {0}{3}{4}{5}, so it covers the table, filter and permission SQL but skips the
                // column list, join and ordering. The second is the row query, which ends with
                // OPTION (FAST 100). That SQL Server hint asks the optimizer to favor returning
                // the first 100 rows quickly.
                string tGemeinde_KommunikationSql = String.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}", tGemeinde_KommunikationTableName, tGemeinde_KommunikationDefaulSqlColums, tGemeinde_KommunikationJoin, " WHERE ", @"[dbo].[tGemeinde_Kommunikation].[flGemeinde] = @flGemeinde AND [dbo].[tGemeinde_Kommunikation].[flKommunikation] = @flKommunikation", tGemeinde_KommunikationPermissionSql, (String.IsNullOrEmpty(orderBy) ? "" : " ORDER BY "), orderBy, " OPTION (FAST 100)");

                // This method opens no connection and executes nothing itself. The serializer
                // resolved from the ServiceLocator receives the SQL, a parameter factory and the
                // row factory, and the serializer itself is the returned Stream.
                var serializer = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                
                    // Parameters are supplied as a factory over a connection because this method
                    // holds none; each call of the factory creates fresh parameters on the
                    // connection it is given. CreateNewtGemeinde_KommunikationPoco maps each row,
                    // and the extended data action and context are passed through as received.
                    serializer.Initialize(tGemeinde_KommunikationSql, CommandType.Text, System.Data.CommandBehavior.Default, 
                                con =>
                                  new []{con.CreateParameter("@flGemeinde", () => flGemeinde, DbType.Int32, 4, 10, 0)
                                        , con.CreateParameter("@flKommunikation", () => flKommunikation, DbType.Int32, 4, 10, 0)
                                        }
    
                                 , CreateNewtGemeinde_KommunikationPoco, extendedDataAction, extendedDataContext);
    
        
                return serializer;
            }, null);
        }
        #endregion
        #region GetAllGemeindeKommunikation

        /// <summary>
        /// Derived Methode ohne IDatabaseConnection als Parameter, ohne Parametern, Rückgabe IEnumerable.
        /// </summary>
        public IEnumerable<GemeindeKommunikationPoco> GetAllGemeindeKommunikation()
        {
            // A connection is created only for this call, and the using block disposes it once the
            // inner overload has returned its already built list.
            return ExceptionManager.Process(() => 
            {
                using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
                {
                    // The inner overload materializes its result with ToList, so nothing
                    // enumerated by the caller depends on the connection that is disposed here.
                    return GetAllGemeindeKommunikation(connection);
                }
            }, Enumerable.Empty<GemeindeKommunikationPoco>());
        }

        /// <summary>
        /// Derived Methode mit IDatabaseConnection als Parameter, ohne Parametern, Rückgabe IEnumerable.
        /// </summary>
        public IEnumerable<GemeindeKommunikationPoco> GetAllGemeindeKommunikation(IDatabaseConnection connection)
        {
            return ExceptionManager.Process(() => 
            {
                string tGemeinde_KommunikationPermissionSql = GeneratePermissionSqltGemeinde_Kommunikation();
                #region orderBy
                string orderBy = GettGemeinde_KommunikationOrderBy("");
                #endregion

                // Both filter placeholders receive empty strings, so there is no WHERE keyword and
                // the permission SQL follows the join text directly; the rows are limited only by
                // what the permission SQL adds.
                string tGemeinde_KommunikationSql = String.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}", tGemeinde_KommunikationDefaulSqlColums, tGemeinde_KommunikationTableName, tGemeinde_KommunikationJoin, "", "", tGemeinde_KommunikationPermissionSql, (String.IsNullOrEmpty(orderBy) ? "" : " ORDER BY "), orderBy);

                // No parameters are passed because the statement contains no parameter markers.
                using (var reader = connection.ExecuteReader(tGemeinde_KommunikationSql, CommandType.Text, System.Data.CommandBehavior.Default)){
                    // DTO
                    return GetAll(reader, IstGemeinde_Kommunikation, CreateNewtGemeinde_KommunikationPoco).ToList();
                }
            }, Enumerable.Empty<GemeindeKommunikationPoco>());
        }

        /// <summary>
        /// Derived Methode als Streammethode der Standard-Methode. Für Konfiguration S.S. 'SoapStream' oder 'StreamingResponse'.
        /// </summary>
        public Stream GetAllGemeindeKommunikationAsStream(Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        { 
            return ExceptionManager.Process(() =>
            {
                string tGemeinde_KommunikationPermissionSql = GeneratePermissionSqltGemeinde_Kommunikation();

                #region orderBy
                string orderBy = GettGemeinde_KommunikationOrderBy("");
                #endregion

                // This uses the same two-statement layout as the keyed stream variant, but {3} and
                // {4} are empty, so the count statement is SELECT COUNT_BIG(*) FROM the table name
                // followed directly by the permission SQL.
                string tGemeinde_KommunikationSql = String.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}", tGemeinde_KommunikationTableName, tGemeinde_KommunikationDefaulSqlColums, tGemeinde_KommunikationJoin, "", "", tGemeinde_KommunikationPermissionSql, (String.IsNullOrEmpty(orderBy) ? "" : " ORDER BY "), orderBy, " OPTION (FAST 100)");

                var serializer = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                
                    // The factory returns an empty DbParameter array since the text references no
                    // parameters.
                    serializer.Initialize(tGemeinde_KommunikationSql, CommandType.Text, System.Data.CommandBehavior.Default, 
                                 con =>
                                
                                    new DbParameter[0]
                                 , CreateNewtGemeinde_KommunikationPoco, extendedDataAction, extendedDataContext);
    
                return serializer;
            }, null);
        }
        #endregion
        #region GetAllGemeindeKommunikationByGemeindeId

        /// <summary>
        /// Derived Methode ohne IDatabaseConnection als Parameter, mit Parametern, Rückgabe IEnumerable.
        /// </summary>
        public IEnumerable<GemeindeKommunikationPoco> GetAllGemeindeKommunikationByGemeindeId(int flGemeinde)
        {
            // This has the same connection handling as the parameterless overload, with the single
            // key forwarded.
            return ExceptionManager.Process(() => 
            {
                using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAllGemeindeKommunikationByGemeindeId(connection, flGemeinde);
                }
            }, Enumerable.Empty<GemeindeKommunikationPoco>());
        }

        /// <summary>
        /// Derived Methode mit IDatabaseConnection als Parameter, Parametern, Rückgabe IEnumerable.
        /// </summary>
        public IEnumerable<GemeindeKommunikationPoco> GetAllGemeindeKommunikationByGemeindeId(IDatabaseConnection connection, int flGemeinde)
        {
            return ExceptionManager.Process(() => 
            {
                string tGemeinde_KommunikationPermissionSql = GeneratePermissionSqltGemeinde_Kommunikation();
                #region orderBy
                string orderBy = GettGemeinde_KommunikationOrderBy("");
                #endregion

                // The filter is on flGemeinde alone, so all Kommunikation rows of one Gemeinde
                // come back. For flGemeinde 7 the WHERE clause is
                // [dbo].[tGemeinde_Kommunikation].[flGemeinde] = @flGemeinde, with @flGemeinde
                // bound to 7.
                string tGemeinde_KommunikationSql = String.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}", tGemeinde_KommunikationDefaulSqlColums, tGemeinde_KommunikationTableName, tGemeinde_KommunikationJoin, " WHERE ", @"[dbo].[tGemeinde_Kommunikation].[flGemeinde] = @flGemeinde", tGemeinde_KommunikationPermissionSql, (String.IsNullOrEmpty(orderBy) ? "" : " ORDER BY "), orderBy);

                // Only the one key parameter is bound, matching the single marker in the filter.
                using (var reader = connection.ExecuteReader(tGemeinde_KommunikationSql, CommandType.Text, System.Data.CommandBehavior.Default, 
                                connection.CreateParameter("@flGemeinde", () => flGemeinde, DbType.Int32, 4, 10, 0)
                                ))
                {
                    // DTO
                    return GetAll(reader, IstGemeinde_Kommunikation, CreateNewtGemeinde_KommunikationPoco).ToList();
                }
            }, Enumerable.Empty<GemeindeKommunikationPoco>());
        }
        
        /// <summary>
        /// Derived Methode als Streammethode der Standard-Methode. Für Konfiguration S.S. 'SoapStream' oder 'StreamingResponse'.
        /// </summary>
        public Stream GetAllGemeindeKommunikationByGemeindeIdAsStream(int flGemeinde, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() =>
            {
                string tGemeinde_KommunikationPermissionSql = GeneratePermissionSqltGemeinde_Kommunikation();

                #region orderBy
                string orderBy = GettGemeinde_KommunikationOrderBy("");
                #endregion

                // The count and row statements share the same flGemeinde filter and permission
                // SQL; the count is taken without the join text and without ordering.
                string tGemeinde_KommunikationSql = String.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}", tGemeinde_KommunikationTableName, tGemeinde_KommunikationDefaulSqlColums, tGemeinde_KommunikationJoin, " WHERE ", @"[dbo].[tGemeinde_Kommunikation].[flGemeinde] = @flGemeinde", tGemeinde_KommunikationPermissionSql, (String.IsNullOrEmpty(orderBy) ? "" : " ORDER BY "), orderBy, " OPTION (FAST 100)");

                var serializer = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                 
                    // The lambda captures flGemeinde, so each call of the factory binds the value
                    // this method was called with.
                    serializer.Initialize(tGemeinde_KommunikationSql, CommandType.Text, System.Data.CommandBehavior.Default, 
                                 con =>
                                
                                    new DbParameter[]{con.CreateParameter("@flGemeinde", () => flGemeinde, DbType.Int32, 4, 10, 0)}
                                 , CreateNewtGemeinde_KommunikationPoco, extendedDataAction, extendedDataContext);
    
                return serializer;
            }, null);
        }
        #endregion
        #endregion

        #region Insert-, Update-Methoden für Pocos im Modus UpsertWithOutputOrVariableSelect
        #region Prepare bzw. Create Command (vorbereiteter Command)
        /// <summary>
        /// Builds one batch per poco: it declares a table variable, inserts the row with OUTPUT
        /// into that variable, then selects from it, so the caller gets the stored keys and
        /// RowVersion back as an ordinary result set. Which columns and parameters appear depends
        /// on the properties the poco reports as valid.
        /// </summary>
        private static IDatabaseCommand CreateInsertOrUpdateCommand(IDatabaseConnection connection, GemeindeKommunikationPoco poco)
        {
            // T-SQL für Insert und Update.

            StringBuilder sbSql = new StringBuilder();
            // isFirst turns true after the first item of a list is appended, and from then on each
            // further item is prefixed with a comma; it is reset to false before each new list.
            bool isFirst = false;

            // The table variable has the two key columns and an 8-byte RowVersion, matching the
            // three OUTPUT columns written into it below.
            sbSql.Append("DECLARE @tmpTab table(");
            sbSql.Append("[flGemeinde] int");
            sbSql.Append(",[flKommunikation] int");
            sbSql.Append(",[RowVersion] binary(8)");
            sbSql.Append("); ");

            // A server major version of 10 or higher selects the MERGE form; lower versions get
            // the IF ... INSERT form in the else branch.
            if (connection.GetDatabaseVersion().Major >= 10)
            {
                sbSql.Append("MERGE [dbo].[tGemeinde_Kommunikation] ");
                sbSql.Append("USING (SELECT ");
                // Each valid property becomes one column of the single-row source. With all three
                // valid the source reads SELECT @flGemeinde AS [flGemeinde], @flKommunikation AS
                // [flKommunikation], @RowVersion AS [RowVersion]; with only flKommunikation valid
                // it reads SELECT @flKommunikation AS [flKommunikation].
                if (poco.GetIsValidFast("flGemeinde"))
                {
                    sbSql.Append(isFirst ? ", " : "");
                    sbSql.Append("@flGemeinde AS [flGemeinde]");
                    isFirst = true;
                }
                if (poco.GetIsValidFast("flKommunikation"))
                {
                    sbSql.Append(isFirst ? ", " : "");
                    sbSql.Append("@flKommunikation AS [flKommunikation]");
                    isFirst = true;
                }
                if (poco.GetIsValidFast("RowVersion"))
                {
                    sbSql.Append(isFirst ? ", " : "");
                    sbSql.Append("@RowVersion AS [RowVersion]");
                    isFirst = true;
                }
                // The alias [source] names the one-row derived table that the ON clause compares
                // with the target table.
                sbSql.Append(") [source] "); 

                // The match condition uses both key columns of [source], whatever the valid set of
                // the poco was.
                sbSql.Append(" ON [dbo].[tGemeinde_Kommunikation].[flGemeinde] = [source].[flGemeinde]");
                sbSql.Append(" AND [dbo].[tGemeinde_Kommunikation].[flKommunikation] = [source].[flKommunikation]");

                // Only a WHEN NOT MATCHED branch exists, so a row whose key pair already exists is
                // left as it is and produces no OUTPUT row. The final SELECT then returns nothing
                // for that poco. RowVersion never appears in the insert column list.
                sbSql.Append(" WHEN NOT MATCHED THEN INSERT(");
                // The flag is reset so the insert column list starts without a comma. The VALUES
                // list below repeats the same valid-property checks in the same order, so columns
                // and values line up.
                isFirst = false;
                if (poco.GetIsValidFast("flGemeinde"))
                {
                    sbSql.Append(isFirst ? ", " : "");
                    sbSql.Append("[flGemeinde]");
                    isFirst = true;
                }
                if (poco.GetIsValidFast("flKommunikation"))
                {
                    sbSql.Append(isFirst ? ", " : "");
                    sbSql.Append("[flKommunikation]");
                    isFirst = true;
                }
                sbSql.Append(") VALUES (");
                isFirst = false;
                if (poco.GetIsValidFast("flGemeinde"))
                {
                    sbSql.Append(isFirst ? ", " : "");
                    sbSql.Append("@flGemeinde");
                    isFirst = true;
                }
                if (poco.GetIsValidFast("flKommunikation"))
                {
                    sbSql.Append(isFirst ? ", " : "");
                    sbSql.Append("@flKommunikation");
                    isFirst = true;
                }
                // OUTPUT takes each column from Inserted or, when that is NULL, from Deleted. In
                // this insert-only MERGE the Deleted columns are NULL, so the values of the
                // inserted row, including its RowVersion, are captured.
                sbSql.Append(") OUTPUT ");
                sbSql.Append("COALESCE(Inserted.[flGemeinde], Deleted.[flGemeinde]) AS [flGemeinde]");
                sbSql.Append(",COALESCE(Inserted.[flKommunikation], Deleted.[flKommunikation]) AS [flKommunikation]");
                sbSql.Append(",COALESCE(Inserted.[RowVersion], Deleted.[RowVersion]) AS [RowVersion]");
                sbSql.Append(" INTO @tmpTab; ");
                // The closing SELECT is the result set the reader sees: at most one row, since the
                // source has one row, or none when nothing was inserted.
                sbSql.Append("SELECT * FROM @tmpTab; ");
            }
            else
            {
                // Ältere SQL-Server-Versionen kennen kein MERGE: nur Insert, und nur wenn der Datensatz noch nicht existiert, ansonsten liefert die Methode nichts zurück.

                sbSql.Append(" IF 0 = (SELECT COUNT_BIG(*) FROM @tmpTab) ");

                // Together with the IF appended just before, the insert runs only when @tmpTab is
                // still empty and no row with the same key pair exists. The two key parameters are
                // referenced here regardless of the poco's valid set.
                sbSql.Append(" AND 0 = (SELECT COUNT_BIG(*) FROM [dbo].[tGemeinde_Kommunikation] ");
                sbSql.Append(" WHERE [dbo].[tGemeinde_Kommunikation].[flGemeinde] = @flGemeinde");
                sbSql.Append(" AND [dbo].[tGemeinde_Kommunikation].[flKommunikation] = @flKommunikation");
                sbSql.Append(")");

                // IF governs only this INSERT statement, so the SELECT appended after it still
                // runs and returns an empty result when the insert was skipped.
                sbSql.Append("INSERT INTO [dbo].[tGemeinde_Kommunikation](");
                isFirst = false;
                if (poco.GetIsValidFast("flGemeinde"))
                {
                    sbSql.Append(isFirst ? ", " : "");
                    sbSql.Append("[dbo].[tGemeinde_Kommunikation].[flGemeinde]");
                    isFirst = true;
                }
                if (poco.GetIsValidFast("flKommunikation"))
                {
                    sbSql.Append(isFirst ? ", " : "");
                    sbSql.Append("[dbo].[tGemeinde_Kommunikation].[flKommunikation]");
                    isFirst = true;
                }
                // Here OUTPUT reads only Inserted, since a plain INSERT has no Deleted rows.
                sbSql.Append(") OUTPUT ");
                sbSql.Append("Inserted.[flGemeinde] AS [flGemeinde]");
                sbSql.Append(",Inserted.[flKommunikation] AS [flKommunikation]");
                sbSql.Append(",Inserted.[RowVersion] AS [RowVersion]");
                sbSql.Append(" INTO @tmpTab ");
                sbSql.Append("VALUES (");
                isFirst = false;
                if (poco.GetIsValidFast("flGemeinde"))
                {
                    sbSql.Append(isFirst ? ", " : "");
                    sbSql.Append("@flGemeinde");
                    isFirst = true;
                }
                if (poco.GetIsValidFast("flKommunikation"))
                {
                    sbSql.Append(isFirst ? ", " : "");
                    sbSql.Append("@flKommunikation");
                    isFirst = true;
                }
                sbSql.Append("); ");
                sbSql.Append("SELECT * FROM @tmpTab;");
            }

            // Parameter
            List<DbParameter> parameters = new List<DbParameter>();
            // A parameter is created only for each valid property. Values are not set here; the
            // caller assigns them after Prepare.
            if (poco.GetIsValidFast("flGemeinde"))
            {
                parameters.Add(connection.CreateParameter("@flGemeinde", DbType.Int32, 4, 10, 0));
            }
            if (poco.GetIsValidFast("flKommunikation"))
            {
                parameters.Add(connection.CreateParameter("@flKommunikation", DbType.Int32, 4, 10, 0));
            }
            if (poco.GetIsValidFast("RowVersion"))
            {
                parameters.Add(connection.CreateParameter("@RowVersion", DbType.Binary, 8, 0, 0));
            }

            // The command text and its parameter set are fixed by the valid properties of the poco
            // passed in here.
            return connection.CreateCommand(sbSql.ToString(), CommandType.Text, parameters.ToArray());
        }
        #endregion

        #region InsertOrUpdateGemeindeKommunikation

        /// <summary>
        /// Derived Methode ohne IDatabaseConnection als Parameter, mit einem Poco, Rückgabe ein Poco.
        /// </summary>
        public GemeindeKommunikationPoco InsertOrUpdateGemeindeKommunikation(GemeindeKommunikationPoco poco)
        {
            // The single poco is wrapped as a sequence and sent through the list path, which
            // materializes all results before its connection closes. FirstOrDefault then gives the
            // stored row, or the default when nothing was inserted.
            return InsertOrUpdatePreparedGemeindeKommunikation(poco.AsEnumerable()).FirstOrDefault();
        }

        /// <summary>
        /// Derived Methode mit IDatabaseConnection als Parameter, mit einem Poco, Rückgabe ein Poco.
        /// </summary>
        public GemeindeKommunikationPoco InsertOrUpdateGemeindeKommunikation(IDatabaseConnection connection, GemeindeKommunikationPoco poco)
        {
            // This uses the caller's connection. FirstOrDefault stops the lazy upsert after its
            // first result, and stopping the enumeration still runs the finally block that
            // disposes the command.
            return InsertOrUpdatePreparedGemeindeKommunikation(connection, poco.AsEnumerable()).FirstOrDefault();
        }
        #endregion

        #region InsertOrUpdatePreparedGemeindeKommunikation

        /// <summary>
        /// Derived Methode ohne IDatabaseConnection als Parameter, mit IEnumerable, Rückgabe IEnumerable.
        /// </summary>
        public IEnumerable<GemeindeKommunikationPoco> InsertOrUpdatePreparedGemeindeKommunikation(IEnumerable<GemeindeKommunikationPoco> pocos)
        {
            // IEnumerable-Methoden müssen das im Modus UpsertWithOutputOrVariableSelect entsprechend 'return' zurückgeben, sonst wird die Update- oder Insert-Anweisung im lazy enumerable gar nie ausgeführt
            using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
            {
                // ToList runs inside the using block, so every poco is written and its result read
                // before the connection is disposed.
                return InsertOrUpdatePreparedGemeindeKommunikation(connection, pocos).ToList();
            }
        }
        
        /// <summary>
        /// Derived Methode.
        /// InsertOrUpdate-Method wird für den Bulkimport verwendet.
        /// </summary>
        public IEnumerable<GemeindeKommunikationPoco> InsertOrUpdatePreparedGemeindeKommunikation(IDatabaseConnection connection, IEnumerable<GemeindeKommunikationPoco> pocos)
        {
            // The variable holds the command of the current poco across loop iterations, so the
            // finally block can dispose whichever one is still alive, also when the caller stops
            // enumerating early or a write throws.
            IDatabaseCommand preparedCommand = null;
            try
            {
                foreach (GemeindeKommunikationPoco poco in pocos)
                {
                    // The command is built from each poco's own valid fields, so no row reuses
                    // another row's values. An empty sequence creates no command and yields nothing.
                    if (preparedCommand != null)
                    {
                        // The previous poco's command is disposed before a new one replaces it, so
                        // at most one command is open at a time.
                        preparedCommand.Dispose();
                    }
                    preparedCommand = CreateInsertOrUpdateCommand(connection, poco);
                    // Prepare runs before the values are assigned. Each value goes into the
                    // parameter of the same name that CreateInsertOrUpdateCommand created for that
                    // valid property.
                    preparedCommand.Prepare();
                    // The same valid-property checks as in command creation decide which
                    // parameters receive values, so each assignment targets a parameter that was
                    // created for it.
                    if (poco.GetIsValidFast("flGemeinde"))
                    {
                        preparedCommand["@flGemeinde"] = poco.flGemeinde;
                    }
                    if (poco.GetIsValidFast("flKommunikation"))
                    {
                        preparedCommand["@flKommunikation"] = poco.flKommunikation;
                    }
                    if (poco.GetIsValidFast("RowVersion"))
                    {
                        preparedCommand["@RowVersion"] = poco.RowVersion;
                    }

                    // Rows are mapped and buffered with ToList before yielding, so the reader is
                    // closed before control returns to the caller; each poco yields zero or one
                    // result row.
                    using (DbDataReader dbDataReader = connection.ExecuteReader(preparedCommand))
                    {
                        // DTO
                        foreach (var p in GetAll(dbDataReader, IstGemeinde_Kommunikation, CreateNewtGemeinde_KommunikationPoco).ToList())
                            yield return p;
                    }
                }
            }
            finally
            {
                // Disposes the last command when enumeration ends normally, stops early or fails;
                // null here means no poco was processed.
                if (preparedCommand != null)
                {
                    preparedCommand.Dispose();
                }
            }
        }
        #endregion
        #endregion // Insert, Update

        #region Delete-Methoden nach Pk in IDatabaseConnection, IEnumerable
        #region DeletePreparedGemeindeKommunikation

        /// <summary>
        /// Derived Methode mit IEnumerable als Parameter, ohne Rückgabe.
        /// DeletePrepared-Methoden werden beim Bulkimport verwendet.
        /// </summary>
        public void DeletePreparedGemeindeKommunikation(IEnumerable<GemeindeKommunikationPoco> pocos)
        {
            using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
            {
                DeletePreparedGemeindeKommunikation(connection, pocos);
            }
        }

        /// <summary>
        /// Derived Methode mit IDatabaseConnection als Parameter und IEnumerable als Parameter, ohne Rückgabe.
        /// DeletePrepared-Methoden werden beim Bulkimport verwendet.
        /// </summary>
        public void DeletePreparedGemeindeKommunikation(IDatabaseConnection connection, IEnumerable<GemeindeKommunikationPoco> pocos)
        {

                // Rows are deleted by the composite key; a poco whose key pair no longer exists
                // affects no rows.
                string sql = @"DELETE FROM [dbo].[tGemeinde_Kommunikation]  
                           WHERE [dbo].[tGemeinde_Kommunikation].[flGemeinde] = @flGemeinde
                             AND [dbo].[tGemeinde_Kommunikation].[flKommunikation] = @flKommunikation
                            ";

                // One command with both key parameters is created and prepared once, then reused
                // for every poco, unlike the upsert path, which rebuilds its command per poco.
                using (IDatabaseCommand preparedCommand = connection.CreateCommand(sql, CommandType.Text, connection.CreateParameter("@flGemeinde", DbType.Int32, 4, 10, 0)
                                                                                                         ,connection.CreateParameter("@flKommunikation", DbType.Int32, 4, 10, 0)
                                                                                                         ))
                {
                    preparedCommand.Prepare();

                    // For each poco the lambda overwrites both parameter values and then executes
                    // the command, so each statement targets only the rows with that poco's key
                    // pair.
                    pocos.AllExecute(p => 
                    {
                        preparedCommand["@flGemeinde"] = p.flGemeinde;
                        preparedCommand["@flKommunikation"] = p.flKommunikation;
                        connection.ExecuteNonQuery(preparedCommand);
                    });
                }
        }
        #endregion
        #endregion

        #region Hilfsmethode zur nächst verfügbaren hohen ID (LookupId)
        #region GetLookupIdGemeindeKommunikation

        /// <summary>
        /// Derived Methode mit Parameter bool startTransaction, Rückgabe NextFreeId.
        /// </summary>
        public int? GetLookupIdGemeindeKommunikation(bool startTransaction)
        {
            // Opens its own connection for the lookup and disposes it afterwards.
            using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
            {
                return GetLookupIdGemeindeKommunikation(connection, startTransaction);
            }
        }

        /// <summary>
        /// Derived Methode mit Parameter bool startTransaction, Rückgabe NextFreeId.
        /// </summary>
        public int? GetLookupIdGemeindeKommunikation(IDatabaseConnection connection, bool startTransaction)
        {
         // The table name goes to the shared GetLookupId as a string, together with
         // startTransaction unchanged, and its nullable result is returned as is.
         return GetLookupId(connection, "tGemeinde_Kommunikation", startTransaction);
        }
        #endregion
        #endregion

        #endregion

        #region SQL-Anweisungen für den Zugriff auf die Datenbanktabelle oder View 'tGemeinde_Bankkonto'

        /// <summary>Die quelloffene Vereinigung bzw. Join. Standardmäßig leer.</summary>
        protected virtual string tGemeinde_BankkontoJoin
        {
            get
            {
                // An empty join leaves no join text; an override can return join text in its
                // place.
                return "";
            }
        }

        #region Get-Methoden nach Pk in IDatabaseConnection, IEnumerable, IEnumerable<List<T>>, Stream (SoapStream|StreamingResponse)
        #region GetAllGemeindeBankkonto

        /// <summary>
        /// Hilfsmethode zur quelloffenen Ergänzung einer OrderBy-Klausel in protected virtual string GettGemeinde_BankkontoOrderBy(string orderBy).
        /// </summary>
        /// <param name="orderBy">aktueller orderBy-String</param>
        /// <returns>erweiterten orderBy String</returns>
        protected virtual string GettGemeinde_BankkontoOrderBy(string orderBy)
        {
            // Returns the given text unchanged, so with an empty input no ORDER BY arises unless a
            // derived class overrides this.
            return orderBy;
        }

        /// <summary>
        /// Grundmethode. Für die Methoden 'GetAllGemeindeBankkonto(...) oder sonstige spezifische derived Methoden.
        /// </summary>
        protected GemeindeBankkontoPoco CreateNewtGemeinde_BankkontoPoco(DbDataReader dbDataReader)
        {
            // Reads all three columns by name, so the reader must provide flGemeinde, flBankkonto
            // and RowVersion; their order does not matter here, unlike in IstGemeinde_Bankkonto.
            return new GemeindeBankkontoPoco(){
                         flGemeinde = dbDataReader.GetInt32("flGemeinde")
                        ,flBankkonto = dbDataReader.GetInt32("flBankkonto")
                        
                        , RowVersion = dbDataReader.GetBinary("RowVersion")
                        };
        }

        /// <summary>
        /// Grundmethode. Für die Methoden 'GetAllGemeindeBankkonto(...)' oder sonstige spezifische derived Methoden und einem bestimmten Template 'GemeindeBankkontoPoco' als Parameter.
        /// </summary>
        protected GemeindeBankkontoPoco CreateNewtGemeinde_BankkontoPocoByTemplate(DbDataReader dbDataReader, GemeindeBankkontoPoco template)
        {
            // A template with a ValidProperties set limits which columns are read. With a null
            // template or null ValidProperties, the full three-column mapping is used.
            if (template != null && template.ValidProperties != null)
            {
                // Properties the template does not mark valid are not read and keep the values a
                // new poco starts with, so the reader needs only the columns the template names.
                GemeindeBankkontoPoco poco = new GemeindeBankkontoPoco();
                
                if (template.GetIsValidFast("flGemeinde"))
                {
                    poco.flGemeinde = dbDataReader.GetInt32("flGemeinde");
                }
                
                if (template.GetIsValidFast("flBankkonto"))
                {
                    poco.flBankkonto = dbDataReader.GetInt32("flBankkonto");
                }
                
                
                if (template.GetIsValidFast("RowVersion"))
                {
                    poco.RowVersion = dbDataReader.GetBinary("RowVersion");
                }
                return poco;
            }
            else
            {
                return CreateNewtGemeinde_BankkontoPoco(dbDataReader);
            }
        }

        /// <summary>
        /// Grundmethode. Für die Methoden 'GetAllGemeindeBankkonto(...)' oder sonstige spezifische derived Methoden und einem bestimmten Template 'GemeindeBankkontoPoco' als Parameter.
        /// </summary>
        protected static string GettGemeinde_BankkontoDefaulSqlColumsFromTemplate(GemeindeBankkontoPoco template)
        {
            // Builds the column list that pairs with CreateNewtGemeinde_BankkontoPocoByTemplate,
            // checking the same properties in the same order, so the SELECT returns the columns
            // that method reads.
            if (template != null && template.ValidProperties != null)
            {
                StringBuilder sbColums = new StringBuilder();
                string tableName = tGemeinde_BankkontoTableName;
                
                if (template.GetIsValidFast("flGemeinde"))
                {
                    sbColums.AppendFormat("{0}.[{1}],", tableName, "flGemeinde");
                }
                
                if (template.GetIsValidFast("flBankkonto"))
                {
                    sbColums.AppendFormat("{0}.[{1}],", tableName, "flBankkonto");
                }
                
                
                if (template.GetIsValidFast("RowVersion"))
                {
                    sbColums.AppendFormat("{0}.[{1}],", tableName, "RowVersion");
                }
                // Each valid column was appended as table name, dot, bracketed column and a comma.
                // With flGemeinde and RowVersion valid, the text
                // table.[flGemeinde],table.[RowVersion], loses its last comma here. With no valid
                // property the list is empty, and the Length check keeps Remove from running on an
                // empty string.
                string finalColums = sbColums.ToString().Trim();
                if (finalColums.Length > 0 && finalColums.EndsWith(","))
                {
                    finalColums = finalColums.Remove(finalColums.Length - 1);
                }
                return finalColums;
            }
            else
            {
                // Without a usable template the static default column list is returned.
                return tGemeinde_BankkontoDefaulSqlColums;
            }
        }

        /// <summary>
        /// Grundmethode. Für die Methode 'GetAllGemeindeBankkonto(...)'.
        /// </summary>
        protected static bool IstGemeinde_Bankkonto(DbDataReader dbDataReader)
        {
            // Requires at least three columns named flGemeinde, flBankkonto and RowVersion at
            // positions 0, 1 and 2, in that order; further columns after them are accepted. The
            // FieldCount test comes first, so GetName is never called for an index the reader does
            // not have.
            return (2 < dbDataReader.FieldCount && dbDataReader.GetName(0) == "flGemeinde" && dbDataReader.GetName(1) == "flBankkonto" && dbDataReader.GetName(2) == "RowVersion");
        }
        #endregion
        #endregion

        /// <summary>
        /// Derived Methode 'GemeindeBankkontoWatcher'.
        /// </summary>
        public WatcherBase<GemeindeBankkontoPoco> CreateGemeindeBankkontoWatcher()
        {
            // The watcher receives the ServiceLocator and the full three-column row factory as a
            // method group.
            return new GemeindeBankkontoWatcher(ServiceLocator, CreateNewtGemeinde_BankkontoPoco);
        }
        #endregion
    }
    #endregion
}
