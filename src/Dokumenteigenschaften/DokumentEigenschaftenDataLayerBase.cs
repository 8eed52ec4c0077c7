/*
 * Reads, inserts, updates and deletes rows of [dbo].[REt_DokumentEigenschaft] as
 * DokumentEigenschaftPoco objects, building the SQL text in code and passing values as parameters.
 * Overloads without a connection open one from DatabaseConnectionsManager and delegate to the
 * overload that takes a connection. The Stream variants hand a count statement plus the select to
 * an AsyncSerializePocoStream. Template reads and insert/update include only the properties the
 * poco marks valid. GetAll and GetAllByTemplate turn every result set of a reader into pocos, and
 * GetAll keeps only the sets whose first five columns match the default column order.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Xml.Linq;
using System.IO;
using System.ServiceModel;
using System.Text;
using Microsoft.Practices.ServiceLocation;
using Daltetec.Framework.Shared.Core.BasicServices;
using Daltetec.Framework.Shared.Core.System;
using Daltetec.Framework.Shared.Core.AccessControl;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using Daltetec.Framework.Shared.Core.Encryption;
using Daltetec.Framework.Server.Core.Infrastructure;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Server.Core.DataLayerInterfaces;
using Daltetec.Pelriro.Server.Core.DataLayerInterfaces.Allgemein;
using Daltetec.Pelriro.Shared.Core.Allgemein.DokumentEigenschaften;
using Daltetec.Pelriro.Shared.Core.Allgemein;

namespace Daltetec.Pelriro.Server.Modules.Allgemein.DokumentEigenschaften
{
    /// <summary>
    /// Definition der IDokumentEigenschaftenDataLayer - Datenzugriffsschicht.
    /// </summary>
    public abstract class DokumentEigenschaftenDataLayerBase
    {
        #region Construction

        /// <summary>
        /// Initialisiert eine neue Instanz der DokumentEigenschaftenDataLayerBase Klasse.
        /// </summary>
        /// <param name="serviceLocator">Der ServiceLocator</param>
        /// <param name="databaseConnectionsManager">Der DatenbankKonnectionsManager</param>
        /// <param name="exceptionManager">Der Ausnahmebehandlungs-Manager.</param>
        protected DokumentEigenschaftenDataLayerBase(IServiceLocator serviceLocator,
                                                     IDatabaseConnectionsManager databaseConnectionsManager,
                                                     IExceptionManager exceptionManager)
        {
            // The three dependencies are stored as given, with no null checks. The query methods
            // later rely on DatabaseConnectionsManager and ExceptionManager. The stream methods
            // and the watcher rely on ServiceLocator, which the watcher hands on to its
            // WatcherBase constructor.
            this.ServiceLocator = serviceLocator;
            this.DatabaseConnectionsManager = databaseConnectionsManager;
            this.ExceptionManager = exceptionManager;
        }

        #endregion

        #region Protected Properties

        /// <summary>
        /// Empfängt den DatenbankKonnectionsManager.
        /// </summary>
        /// <value>Der DatenbankKonnectionsManager.</value>
        protected IDatabaseConnectionsManager DatabaseConnectionsManager { get; private set; }

        /// <summary>
        /// Empfängt den Ausnahmebehandlungs-Manager.
        /// </summary>
        /// <value>Der Ausnahmebehandlungs-Manager.</value>
        protected IExceptionManager ExceptionManager { get; private set; }

        /// <summary>
        /// Empfängt den ServiceLocator.
        /// </summary>
        /// <value>Der ServiceLocator.</value>
        protected IServiceLocator ServiceLocator { get; private set; }


        #endregion

        #region Protected Methods

        /// <summary>
        /// Sammlt alle Objekte in einem Ergebnis auf und gibt diese List aus.
        /// Die sammlung enthält die Ergebnisse eines SqlQueries.
        /// </summary>
        /// <typeparam name="T">Der Type des Objektes.</typeparam>
        /// <param name="dbDataReader">Der DataReader.</param>
        /// <param name="isResult">Das Resultat das angefordert wurde.</param>
        /// <param name="func">Die Create Methode des Downloadobject.</param>
        /// <returns>
        /// Eine Enummeration der Objekte.
        /// </returns>
        protected static IEnumerable<T> GetAll<T>(DbDataReader dbDataReader, Predicate<DbDataReader> isResult, Func<DbDataReader, T> func)
        {
            // This is an iterator, so nothing is read until the caller enumerates, and the reader
            // must still be open at that time; the callers here call ToList inside their using
            // block for that reason. The do/while tests the current result set before moving on,
            // so the first set is examined even when it has no rows. NextResult then walks any
            // later sets of a multi-statement batch. isResult is asked once per result set, and a
            // false answer skips all rows of that set.
            do
            {
                if (isResult(dbDataReader))
                {
                    while (dbDataReader.Read())
                    {
                        // func is called with the reader already positioned on the current row. It
                        // must only read values and must not advance the reader, or the while loop
                        // would skip rows.
                        yield return func(dbDataReader);
                    }
                }
            } while (dbDataReader.NextResult());
        }

        /// <summary>
        /// Sammlt alle Objekte in einem Ergebnis auf und gibt diese List aus.
        /// Die sammlung enthält die Ergebnisse eines SqlQueries.
        /// </summary>
        /// <typeparam name="T">Der Type des Objektes.</typeparam>
        /// <param name="dbDataReader">Der DataReader.</param>
        /// <param name="template">Das TemplateObjekt.</param>
        /// <param name="func">Die Create Methode des Downloadobject.</param>
        /// <returns>
        /// Eine Enummeration der Objekte.
        /// </returns>
        protected static IEnumerable<T> GetAllByTemplate<T>(DbDataReader dbDataReader, T template, Func<DbDataReader, T, T> func)
        {
            // Unlike GetAll, this applies no result-set test. Every row of every result set is
            // passed to func together with the same template, so the query must return only result
            // sets whose columns include what the template asks for. It is lazy in the same way
            // and must be enumerated while the reader is open.
            do
            {
                while (dbDataReader.Read())
                {
                    yield return func(dbDataReader, template);
                }
            } while (dbDataReader.NextResult());
        }

        /// <summary>
        /// Empfängt die REt_DokumentEigenschaft - Join.
        /// </summary>
        /// <value>Die REt_DokumentEigenschaft - Join.</value>
        protected virtual string REt_DokumentEigenschaftJoin => "";

        /// <summary>
        /// Hängt das OrderBy für die REt_DokumentEigenschaft - Join an.
        /// </summary>
        /// <param name="orderBy">Das bisherige OrderBY.</param>
        /// <returns>Das neue OrderBy.</returns>
        protected virtual string GetREt_DokumentEigenschaftOrderBy(string orderBy) { return orderBy; }
        #endregion

        #region Private Methods
        
        #region DokumentEigenschaftPoco

        /// <summary>
        /// Erstellt die NewDokumentEigenschaftPoco Instanz.
        /// </summary>
        /// <param name="dbDataReader">Der DataReader.</param>
        /// <returns>Die DokumentEigenschaftPoco - Instanz.</returns>
        protected DokumentEigenschaftPoco CreateNewREt_DokumentEigenschaftPoco(DbDataReader dbDataReader)
        {
            // Reads all five columns by name, so the column order does not matter here as long as
            // each name is present. It serves queries built from
            // REt_DokumentEigenschaftDefaulSqlColums and the @tmpTab output of inserts and
            // updates, both of which supply all five columns.
            return new DokumentEigenschaftPoco
                        {
                            REt_DokumentEigenschaft_Id = dbDataReader.GetGuid("REt_DokumentEigenschaft_Id"),
                            AS_Id = dbDataReader.GetInt32("AS_Id"),
                            Schluessel = dbDataReader.GetString("Schluessel"),
                            Wert = dbDataReader.GetString("Wert"),
                            RowVersion = dbDataReader.GetBinary("RowVersion")
                        };
        }

        /// <summary>
        /// Erstellt die DokumentEigenschaftPoco - Instanz mit einem Template
        /// </summary>
        /// <param name="dbDataReader">Der DataReader.</param>
        /// <param name="template">Das Template</param>
        /// <returns>Die DokumentEigenschaftPoco - Instanz.</returns>
        protected DokumentEigenschaftPoco CreateNewREt_DokumentEigenschaftPocoByTemplate(DbDataReader dbDataReader, DokumentEigenschaftPoco template)
        {
            // A template with ValidProperties set limits the columns read. Each property is copied
            // from the reader only if the template marks it valid, and the others stay as a new
            // poco has them. This must agree with
            // GetREt_DokumentEigenschaftDefaulSqlColumsFromTemplate, which selects exactly those
            // columns, because reading a column that was not selected would fail. For example, a
            // template with only AS_Id and Wert valid yields pocos carrying just those two values.
            if (template != null && template.ValidProperties != null)
            {
                var poco = new DokumentEigenschaftPoco();

                if (template.GetIsValidFast("REt_DokumentEigenschaft_Id"))
                {
                    poco.REt_DokumentEigenschaft_Id = dbDataReader.GetGuid("REt_DokumentEigenschaft_Id");
                }
                
                if (template.GetIsValidFast("AS_Id"))
                {
                    poco.AS_Id = dbDataReader.GetInt32("AS_Id");
                }
                
                if (template.GetIsValidFast("Schluessel"))
                {
                    poco.Schluessel = dbDataReader.GetString("Schluessel");
                }
                
                if (template.GetIsValidFast("Wert"))
                {
                    poco.Wert = dbDataReader.GetString("Wert");
                }
                
                if (template.GetIsValidFast("RowVersion"))
                {
                    poco.RowVersion = dbDataReader.GetBinary("RowVersion");
                }

                return poco;
            }
            // A null template, or one whose ValidProperties is null, falls back to reading every
            // column. This matches the SQL builder, which selects the full default column list in
            // the same case.
            return this.CreateNewREt_DokumentEigenschaftPoco(dbDataReader);
        }

        /// <summary>
        /// Erstellt die DefaultSqlColums mit einem Template
        /// </summary>
        /// <param name="template">Das Template</param>
        /// <returns>Die DefaultSqlColums </returns>
        protected static string GetREt_DokumentEigenschaftDefaulSqlColumsFromTemplate(DokumentEigenschaftPoco template)
        {
            // Builds the SELECT column list from the template's valid properties in the fixed
            // order Id, AS_Id, Schluessel, Wert, RowVersion, qualifying each name with the table
            // name so it stays unambiguous if a derived class adds a join.
            if (template != null && template.ValidProperties != null)
            {
                var sb = new StringBuilder();                
                var tableName = REt_DokumentEigenschaftTableName;

                if (template.GetIsValidFast("REt_DokumentEigenschaft_Id"))
                {
                    sb.AppendFormat("{0}.[{1}],", tableName, "REt_DokumentEigenschaft_Id");
                }
                if (template.GetIsValidFast("AS_Id"))
                {
                    sb.AppendFormat("{0}.[{1}],", tableName, "AS_Id");
                }
                if (template.GetIsValidFast("Schluessel"))
                {
                    sb.AppendFormat("{0}.[{1}],", tableName, "Schluessel");
                }
                if (template.GetIsValidFast("Wert"))
                {
                    sb.AppendFormat("{0}.[{1}],", tableName, "Wert");
                }
                if (template.GetIsValidFast("RowVersion"))
                {
                    sb.AppendFormat("{0}.[{1}],", tableName, "RowVersion");
                }

                // Every entry is written with a trailing comma, and the last one is cut off here.
                // For example, with AS_Id and Wert valid the result is
                // "[dbo].[REt_DokumentEigenschaft].[AS_Id],[dbo].[REt_DokumentEigenschaft].[Wert]".
                // If no property is marked valid, the result is an empty string.
                var sql = sb.ToString().Trim();
                if (sql.Length > 0 && sql.EndsWith(","))
                {
                    sql = sql.Remove(sql.Length - 1);
                }

                return sql;
            }
            // Without a usable template, every column is selected through the shared constant,
            // which is the same list the non-template readers use.
            return REt_DokumentEigenschaftDefaulSqlColums;
        }

        /// <summary>
        /// Überprüft, ob es sich um das REt_DokumentEigenschaft - Result handelt
        /// </summary>
        /// <param name="dbDataReader">Der DataReader.</param>
        /// <returns>true falls es sich um das DokumentEigenschaftPoco - Result handelt.</returns>
        protected static bool IsREt_DokumentEigenschaft(DbDataReader dbDataReader)
        {
            // FieldCount > 4 means at least five columns. The names at positions 0 to 4 must match
            // exactly, compared case-sensitively with string ==. A set that has these columns in
            // another order or under other aliases is therefore skipped by GetAll and its rows
            // never become pocos. Extra columns after the fifth still pass. The single-column
            // COUNT_BIG sets fail the test.
            return dbDataReader.FieldCount > 4
                   && dbDataReader.GetName(0) == "REt_DokumentEigenschaft_Id"
                   && dbDataReader.GetName(1) == "AS_Id"
                   && dbDataReader.GetName(2) == "Schluessel"
                   && dbDataReader.GetName(3) == "Wert"
                   && dbDataReader.GetName(4) == "RowVersion";
         }

        /// <summary>
        /// Erstellt den WatcherDokumentEigenschaft
        /// </summary>
        /// <returns>Der WatcherDokumentEigenschaft</returns>
        public WatcherBase<DokumentEigenschaftPoco> CreateDokumentEigenschaftWatcher()
        {
            // A new watcher is created on each call. It gets the full-column factory, which
            // matches its own SELECT of all default columns.
            return new DokumentEigenschaftWatcher(this.ServiceLocator, this.CreateNewREt_DokumentEigenschaftPoco);
        }

        /// <summary>
        /// Empfängt den REt_DokumentEigenschaft Datenbank Tabellen Informationen.
        /// </summary>
        /// <value>
        /// Die Datenbank Tabellen Informationen.
        /// </value>
        public IDatabaseTableColumnInformation GetREt_DokumentEigenschaftDatabaseTableColumnInformation
        {
            get
            {
                // The metadata is built on the first access and kept in the field, so later calls
                // return the same object for this instance. The dictionary keys are the poco
                // property names, and ColumnName carries the bracketed SQL name.
                // DatabaseConditionCreator receives this object when it turns filter conditions
                // into SQL.
                if (this._REt_DokumentEigenschaftDatabaseTableColumnInformation == null)
                {
                    this._REt_DokumentEigenschaftDatabaseTableColumnInformation = new DatabaseTableColumnInformation();
                    this._REt_DokumentEigenschaftDatabaseTableColumnInformation.TableName = DokumentEigenschaftenDataLayerBase.REt_DokumentEigenschaftTableName;
                    this._REt_DokumentEigenschaftDatabaseTableColumnInformation.Columns.Add("REt_DokumentEigenschaft_Id", new DatabaseColumnInformation()
                    {
                        ColumnName = "[REt_DokumentEigenschaft_Id]",
                        DataType = DbType.Guid,
                        IsNullable = false,
                        SqlDataType = SqlDbType.UniqueIdentifier
                    });
                    this._REt_DokumentEigenschaftDatabaseTableColumnInformation.Columns.Add("AS_Id", new DatabaseColumnInformation()
                    {
                        ColumnName = "[AS_Id]",
                        DataType = DbType.Int32,
                        IsNullable = false,
                        SqlDataType = SqlDbType.Int
                    });
                    
                    // Schluessel is VarChar in the database, which matches varchar(100) in the
                    // @tmpTab declaration and the size of 100 on its parameter.
                    this._REt_DokumentEigenschaftDatabaseTableColumnInformation.Columns.Add("Schluessel", new DatabaseColumnInformation()
                    {
                        ColumnName = "[Schluessel]",
                        DataType = DbType.String,
                        IsNullable = false,
                        SqlDataType = SqlDbType.VarChar
                    });
                    // Wert is the only column marked nullable. This fits the MERGE OUTPUT clause,
                    // which reads Wert from Inserted alone.
                    this._REt_DokumentEigenschaftDatabaseTableColumnInformation.Columns.Add("Wert", new DatabaseColumnInformation()
                    {
                        ColumnName = "[Wert]",
                        DataType = DbType.String,
                        IsNullable = true,
                        SqlDataType = SqlDbType.NVarChar
                    });
                    
                    // RowVersion is a Timestamp column whose value the database sets itself. This
                    // is why the INSERT column lists in CreateInsertOrUpdateCommand leave it out,
                    // while the OUTPUT clauses and the version comparisons still use it.
                    this._REt_DokumentEigenschaftDatabaseTableColumnInformation.Columns.Add("RowVersion", new DatabaseColumnInformation()
                    {
                        ColumnName = "[RowVersion]",
                        DataType = DbType.Binary,
                        IsNullable = false,
                        SqlDataType = SqlDbType.Timestamp
                    });

                }

                return this._REt_DokumentEigenschaftDatabaseTableColumnInformation;
            }
        }

        /// <summary>
        /// Erstellt das REt_DokumentEigenschaft - Berechtigungssql.
        /// </summary>
        /// <returns>Das REt_DokumentEigenschaft - Berechtigungssql</returns>
        private string GeneratePermissionSqlREt_DokumentEigenschaft()
        {
            // Returns no permission SQL, so every query that concatenates it gets nothing added,
            // and GetDokumentEigenschaftFilterCondition leaves the filter unchanged.
            return string.Empty;
        }

        #endregion

        #region DokumentEigenschaftPoco

        /// <summary>
        /// Empfängt die Bestimmungsbedingung des DokumentEigenschaftFilters.
        /// </summary>
        /// <param name="connection">Die DatenbankKonnection.</param>
        /// <param name="filterTemplate">Der DokumentEigenschaftFilter.</param>
        /// <param name="includePermissions">Berechtigungen einbeziehen.</param>
        /// <returns>Die Bestimmungsbedingung des DokumentEigenschaftFilters.</returns>
        public DatabaseConditionResult GetDokumentEigenschaftFilterCondition(IDatabaseConnection connection, DokumentEigenschaftPoco filterTemplate, bool includePermissions = true)
        {
            // Die Bestimmungsbedingung muss gültig sein.
            if (filterTemplate == null)
            {
                // With no template there is no filter. The callers then build SQL without a WHERE
                // clause and pass no parameters.
                return null;
            }
            // Only templates that implement IFilterConditions carry conditions. Any other poco
            // also yields null, which the template readers treat as selecting every row.
            var filterConditions = filterTemplate as IFilterConditions;
            if(filterConditions == null)
            {
                return null;
            }
            // Translates the template's filter conditions into SQL text plus parameters by using
            // the column metadata. SetCustomConditionParameter is passed in as a hook so that a
            // derived class can take over the handling of individual properties.
            var databaseConditionResult = DatabaseConditionCreator.CreateDatabaseCondition(filterConditions.FilterConditions, this.GetREt_DokumentEigenschaftDatabaseTableColumnInformation, connection, this.SetCustomConditionParameter);
            
            // Bei ungültigem Ergebnis ohne Bestimmungsbedingung beenden
            if (databaseConditionResult == null)
            {
                return null;
            }
            
            // Falls das Ergebnis des Filters nicht OK ist, löst wir die Ausnahme aus.
            if (databaseConditionResult.HasErrors)
            {
                // Translation errors are raised as a fault exception rather than swallowed. In the
                // template readers this happens inside ExceptionManager.Process.
                throw databaseConditionResult.Error.CreateFaultException();
            }
            
            // Permission hinzugügen.
            if (includePermissions)
            {
                // With permission text P and condition C, the result is "P AND C"; with an empty P
                // it stays C. An empty C becomes P alone, or null if both are empty, and the
                // callers then omit WHERE. While GeneratePermissionSqlREt_DokumentEigenschaft
                // returns an empty string, the condition comes back unchanged, or null if it was
                // empty.
                var permission = this.GeneratePermissionSqlREt_DokumentEigenschaft();
                
                if (!string.IsNullOrEmpty(databaseConditionResult.Condition))
                {
                    // Filterbedingung hinzufügen
                    databaseConditionResult.Condition = string.Format("{0}{1}{2}"
                                                                                , permission
                                                                                , (string.IsNullOrEmpty(permission) ? "" : " AND ")
                                                                                , databaseConditionResult.Condition);
                }
                else
                {
                    // Die globale Bedingung übergeben.
                    databaseConditionResult.Condition = string.IsNullOrEmpty(permission) ? null : permission;
                }
            }
            
            // The callers pass the DbParameter collection of this result unchanged to
            // ExecuteReader, so every placeholder in Condition must have its parameter there.
            return databaseConditionResult;
        }

        /// <summary>
        /// Empfängt die DokumentEigenschaftPoco - Instanzen anhand der Vorlageobjektes.
        /// </summary>
        /// <param name="template">Die DokumentEigenschaftPoco Vorlage.</param>
        /// <returns>
        /// Die ausgewählten DokumentEigenschaftPoco - Instanzen.
        /// </returns>
        public IEnumerable<DokumentEigenschaftPoco> GetDokumentEigenschaftByTemplate(DokumentEigenschaftPoco template)
        {
            // Opens a connection only for the duration of this call and delegates to the
            // connection overload. That overload already returns a materialised list, so disposing
            // the connection afterwards does not cut off the result. An empty sequence is given to
            // Process as the second argument.
            return ExceptionManager.Process(() =>
            {
                using (var connection = this.DatabaseConnectionsManager.CreateConnection())
                {
                    return this.GetDokumentEigenschaftByTemplate(connection, template);
                }
            }, Enumerable.Empty<DokumentEigenschaftPoco>());
        }
        
        /// <summary>
        /// Empfängt die DokumentEigenschaftPoco - Instanzen anhand eines Vorlageobjektes.
        /// </summary>
        /// <param name="connection">Die DatenbankKonnection.</param>
        /// <param name="template">Die DokumentEigenschaftPoco Vorlage.</param>
        /// <returns>
        /// Die ausgewählten DokumentEigenschaftPoco - Instanzen.
        /// </returns>
        public IEnumerable<DokumentEigenschaftPoco> GetDokumentEigenschaftByTemplate(IDatabaseConnection connection, DokumentEigenschaftPoco template)
        {
            return ExceptionManager.Process(() =>
            {
                // For a template with only AS_Id valid, the text becomes "SELECT
                // [dbo].[REt_DokumentEigenschaft].[AS_Id] FROM [dbo].[REt_DokumentEigenschaft]
                // WHERE <condition>". The join text is placed directly after the table name, so an
                // override must begin it with a space.
                var databaseConditionResult = this.GetDokumentEigenschaftFilterCondition(connection, template);

                // Standard: Wir haben keine Bedingung
                var condtionSubClause = databaseConditionResult == null
                                        ? ""
                                        : string.IsNullOrEmpty(databaseConditionResult.Condition)
                                            ? ""
                                            : string.Format(" WHERE {0}", databaseConditionResult.Condition);

                // Das EigenschaftPoco Query ausführen.
                var sql = string.Format("SELECT {0} FROM {1}{2}{3}"
                                        , GetREt_DokumentEigenschaftDefaulSqlColumsFromTemplate(template)
                                        , REt_DokumentEigenschaftTableName
                                        , REt_DokumentEigenschaftJoin
                                        , condtionSubClause);
                // The parameters come from the condition result when there is one; with no
                // condition, ExecuteReader gets null for them.
                using (var dbDataReader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default
                                                                   , databaseConditionResult == null ? null : databaseConditionResult.DbParameter))
                {
                    // GetAllByTemplate is used here instead of GetAll because a template may
                    // select fewer than five columns, which IsREt_DokumentEigenschaft would
                    // reject. ToList inside the using block reads every row before the reader is
                    // disposed.
                    return GetAllByTemplate(dbDataReader, template, this.CreateNewREt_DokumentEigenschaftPocoByTemplate).ToList();
                }
            }, Enumerable.Empty<DokumentEigenschaftPoco>());
        }

        /// <summary>
        /// Empfängt die gefilterten DokumentEigenschaftPoco - Instanzen anhand der Vorlageobjektes als Stream.
        /// </summary>
        /// <param name="template">Die DokumentEigenschaftPoco Vorlage.</param>
        /// <param name="extendedDataAction">Der Action der das ExtendedData - Objekt erstellen kann. Parameter: Der DbDataReader und der ExtendedDataContext</param>
        /// <param name="extendedDataContext">Der ExtendedData - Kontext.</param>
        /// <returns>
        /// Die ausgewählten DokumentEigenschaftPoco - Instanzen.
        /// </returns>
        public Stream GetDokumentEigenschaftByTemplateAsStream(DokumentEigenschaftPoco template, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() =>
            {
                // The stream is resolved from the ServiceLocator and is only initialised here.
                // InitializeByTemplate receives a function that, given a connection, returns the
                // SQL text and the parameters. The filter condition is therefore built against the
                // connection that is passed to that function.
                var result = this.ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                result.InitializeByTemplate(connection =>
                {
                    // Berechtigungsbedingung holen.
                    var databaseConditionResult = this.GetDokumentEigenschaftFilterCondition(connection, template);

                    // Standard: Wir haben keine Bedingung
                    var condtionSubClause = databaseConditionResult == null
                                                ? ""
                                                : string.IsNullOrEmpty(databaseConditionResult.Condition)
                                                    ? ""
                                                    : string.Format(" WHERE {0}", databaseConditionResult.Condition);

                    // Das Query ausführen.
                    var subSql = string.Format("SELECT COUNT_BIG(*) FROM {1}{2}{3}; SELECT {0} FROM {1}{2}{3}{4}", GetREt_DokumentEigenschaftDefaulSqlColumsFromTemplate(template)
                                                , REt_DokumentEigenschaftTableName
                                                , REt_DokumentEigenschaftJoin
                                                , condtionSubClause
                                                , " OPTION (FAST 100)");

                    // The batch holds two statements: a COUNT_BIG over the same FROM, join and
                    // WHERE, then the select with the OPTION (FAST 100) hint, which asks SQL
                    // Server to favour returning the first 100 rows quickly. The row factory casts
                    // its object argument to DokumentEigenschaftPoco before reading by template.
                    return Tuple.Create(subSql, databaseConditionResult == null ? null : databaseConditionResult.DbParameter);
                }
                    , CommandType.Text
                    , CommandBehavior.Default
                    , (r, p) => this.CreateNewREt_DokumentEigenschaftPocoByTemplate(r, (DokumentEigenschaftPoco)p)
                    , extendedDataAction
                    , extendedDataContext
                    , template);
                return result;                 
            }, null);
        }


        /// <summary>
        /// Empfängt alle REt_DokumentEigenschaft Instanzen.
        /// </summary>
        /// <param name="rEt_DokumentEigenschaft_Id"></param>
        /// <returns>Die ausgewählten DokumentEigenschaftPoco - Instanzen.</returns>
        public IEnumerable<DokumentEigenschaftPoco> GetAllDokumentEigenschaft(Guid rEt_DokumentEigenschaft_Id)
        {
            return ExceptionManager.Process(() =>
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                        // Filters on REt_DokumentEigenschaft_Id, the column that the insert/update
                        // matches rows on. The connection overload returns a list, so the
                        // connection can be closed safely once this call returns.
                        return GetAllDokumentEigenschaft(connection
                                                                      , rEt_DokumentEigenschaft_Id
                                                        );
                }
            }, Enumerable.Empty<DokumentEigenschaftPoco>());
        }
        
        /// <summary>
        /// Empfängt alle DokumentEigenschaftPoco - Instanzen mit der angegebenen Kreiterien.
        /// </summary>
        /// <param name="connection">Die DatenbankKonnection.</param>
        /// <param name="rEt_DokumentEigenschaft_Id"></param>
        /// <returns>Die ausgewählten DokumentEigenschaftPoco - Instanzen.</returns>
        public IEnumerable<DokumentEigenschaftPoco> GetAllDokumentEigenschaft(IDatabaseConnection connection, Guid rEt_DokumentEigenschaft_Id)
        {
            return ExceptionManager.Process(() =>
            {
                    var permission = this.GeneratePermissionSqlREt_DokumentEigenschaft();
                    // The base hook returns its argument, so the empty string stays empty and no
                    // ORDER BY is added unless a derived class supplies one.
                    var orderBy = this.GetREt_DokumentEigenschaftOrderBy("");

                    // The format slots are: 0 columns, 1 table, 2 join, 3 " WHERE ", 4 the id
                    // comparison, 5 permission, 6 " ORDER BY " only when orderBy is not empty, and
                    // 7 orderBy. With the base hooks this gives SELECT <all columns> FROM
                    // [dbo].[REt_DokumentEigenschaft] WHERE
                    // [dbo].[REt_DokumentEigenschaft].[REt_DokumentEigenschaft_Id] =
                    // @REt_DokumentEigenschaft_Id.
                    var sql = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}"
                                                , REt_DokumentEigenschaftDefaulSqlColums
                                                , REt_DokumentEigenschaftTableName
                                                , REt_DokumentEigenschaftJoin
                                                , " WHERE ", "[dbo].[REt_DokumentEigenschaft].[REt_DokumentEigenschaft_Id] = @REt_DokumentEigenschaft_Id"
                                                , permission
                                                , string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy);
                                                
                    // The id is bound through a typed Guid parameter rather than spliced into the
                    // text. A lambda that captures the method argument supplies its value.
                    using (var dbDataReader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default,
                                                            connection.CreateParameter("@REt_DokumentEigenschaft_Id", () => rEt_DokumentEigenschaft_Id, DbType.Guid, 16, 0, 0)
                                                        ))
                    {
                        // All five default columns come in the order IsREt_DokumentEigenschaft
                        // expects, so the result set is accepted. ToList materialises the rows
                        // before the reader closes.
                        return GetAll(dbDataReader, DokumentEigenschaftenDataLayerBase.IsREt_DokumentEigenschaft, this.CreateNewREt_DokumentEigenschaftPoco).ToList();
                    }
            }, Enumerable.Empty<DokumentEigenschaftPoco>());
        }

        /// <summary>
        /// Empfängt alle REt_DokumentEigenschaft Instanzen als Stream.
        /// </summary>
        /// <param name="rEt_DokumentEigenschaft_Id"></param>
        /// <param name="extendedDataAction">Der Action der das ExtendedData - Objekt erstellen kann. Parameter: Der DbDataReader und der ExtendedDataContext</param>
        /// <param name="extendedDataContext">Der ExtendedData - Kontext.</param>
        /// <returns>Die ausgewählten DokumentEigenschaftPoco - Instanzen.</returns>
        public Stream GetAllDokumentEigenschaftAsStream(Guid rEt_DokumentEigenschaft_Id, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() =>
            {
                    var permission = this.GeneratePermissionSqlREt_DokumentEigenschaft();
                    var orderBy = this.GetREt_DokumentEigenschaftOrderBy("");

                    // The slot numbers differ from the list overload: 0 table, 1 columns, 2 join,
                    // 3 WHERE, 4 condition, 5 permission, 6 ORDER BY keyword, 7 orderBy, 8 hint.
                    // The count statement uses only slots 0 and 3 to 5, so it counts over the
                    // table and WHERE without the join or the ordering. The select uses all nine
                    // slots.
                    var sql = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}"
                                                , REt_DokumentEigenschaftTableName
                                                , REt_DokumentEigenschaftDefaulSqlColums
                                                , REt_DokumentEigenschaftJoin
                                                , " WHERE ", "[dbo].[REt_DokumentEigenschaft].[REt_DokumentEigenschaft_Id] = @REt_DokumentEigenschaft_Id"
                                                , permission
                                                , string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy
                                                , " OPTION (FAST 100)");

                    var result = this.ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                    // Unlike the template variant, the SQL text is fixed here. Only the parameter
                    // array is produced, by a function that receives a connection, so the
                    // parameter is created on whichever connection the stream uses.
                    result.Initialize(sql, CommandType.Text, CommandBehavior.Default, connection => new[] 
                                                                    {
                                                                        connection.CreateParameter("@REt_DokumentEigenschaft_Id", () => rEt_DokumentEigenschaft_Id, DbType.Guid, 16, 0, 0)
                                                                    }
                                                                , row => this.CreateNewREt_DokumentEigenschaftPoco(row)
                                                                , extendedDataAction, extendedDataContext);
                    return result; 
            }, null);
        }


        /// <summary>
        /// Empfängt alle REt_DokumentEigenschaft Instanzen.
        /// </summary>
        /// <returns>Die ausgewählten DokumentEigenschaftPoco - Instanzen.</returns>
        public IEnumerable<DokumentEigenschaftPoco> GetAllDokumentEigenschaft()
        {
            return ExceptionManager.Process(() =>
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                        // Delegates to the connection overload, which returns a materialised list
                        // before this using block disposes the connection.
                        return GetAllDokumentEigenschaft(connection
                                                        );
                }
            }, Enumerable.Empty<DokumentEigenschaftPoco>());
        }
        
        /// <summary>
        /// Empfängt alle DokumentEigenschaftPoco - Instanzen mit der angegebenen Kreiterien.
        /// </summary>
        /// <param name="connection">Die DatenbankKonnection.</param>
        /// <returns>Die ausgewählten DokumentEigenschaftPoco - Instanzen.</returns>
        public IEnumerable<DokumentEigenschaftPoco> GetAllDokumentEigenschaft(IDatabaseConnection connection)
        {
            return ExceptionManager.Process(() =>
            {
                    var permission = this.GeneratePermissionSqlREt_DokumentEigenschaft();
                    var orderBy = this.GetREt_DokumentEigenschaftOrderBy("");

                    // Slots 3 and 4 are empty, so there is no WHERE clause and every row of the
                    // table is read. Permission text would follow the join directly and would be
                    // the only restriction.
                    var sql = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}"
                                                , REt_DokumentEigenschaftDefaulSqlColums
                                                , REt_DokumentEigenschaftTableName
                                                , REt_DokumentEigenschaftJoin
                                                , ""
                                                , ""
                                                , permission
                                                , string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy);
                                                
                    // No parameters are passed because this SQL has no placeholders.
                    using (var dbDataReader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default
                                                        ))
                    {
                        return GetAll(dbDataReader, DokumentEigenschaftenDataLayerBase.IsREt_DokumentEigenschaft, this.CreateNewREt_DokumentEigenschaftPoco).ToList();
                    }
            }, Enumerable.Empty<DokumentEigenschaftPoco>());
        }

        /// <summary>
        /// Empfängt alle REt_DokumentEigenschaft Instanzen als Stream.
        /// </summary>
        /// <param name="extendedDataAction">Der Action der das ExtendedData - Objekt erstellen kann. Parameter: Der DbDataReader und der ExtendedDataContext</param>
        /// <param name="extendedDataContext">Der ExtendedData - Kontext.</param>
        /// <returns>Die ausgewählten DokumentEigenschaftPoco - Instanzen.</returns>
        public Stream GetAllDokumentEigenschaftAsStream(Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() =>
            {
                    var permission = this.GeneratePermissionSqlREt_DokumentEigenschaft();
                    var orderBy = this.GetREt_DokumentEigenschaftOrderBy("");

                    // The slot layout is the same as in the id stream. With slots 3 and 4 empty,
                    // both the count and the select cover the whole table, and the count skips the
                    // join.
                    var sql = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}"
                                                , REt_DokumentEigenschaftTableName
                                                , REt_DokumentEigenschaftDefaulSqlColums
                                                , REt_DokumentEigenschaftJoin
                                                , ""
                                                , ""
                                                , permission
                                                , string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy
                                                , " OPTION (FAST 100)");

                    var result = this.ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                    // An empty parameter array is returned for each connection, since the SQL
                    // contains no placeholders.
                    result.Initialize(sql, CommandType.Text, CommandBehavior.Default, connection => new DbParameter[0]
                                                                , row => this.CreateNewREt_DokumentEigenschaftPoco(row)
                                                                , extendedDataAction, extendedDataContext);
                    return result; 
            }, null);
        }


        /// <summary>
        /// Empfängt alle REt_DokumentEigenschaft Instanzen.
        /// </summary>
        /// <param name="aS_Id"></param>
        /// <returns>Die ausgewählten DokumentEigenschaftPoco - Instanzen.</returns>
        public IEnumerable<DokumentEigenschaftPoco> GetAllDokumentEigenschaftByAS_Id(Int32 aS_Id)
        {
            return ExceptionManager.Process(() =>
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                        // Delegates with the same connection lifetime as the other convenience
                        // overloads.
                        return GetAllDokumentEigenschaftByAS_Id(connection
                                                                      , aS_Id
                                                        );
                }
            }, Enumerable.Empty<DokumentEigenschaftPoco>());
        }
        
        /// <summary>
        /// Empfängt alle DokumentEigenschaftPoco - Instanzen mit der angegebenen Kreiterien.
        /// </summary>
        /// <param name="connection">Die DatenbankKonnection.</param>
        /// <param name="aS_Id"></param>
        /// <returns>Die ausgewählten DokumentEigenschaftPoco - Instanzen.</returns>
        public IEnumerable<DokumentEigenschaftPoco> GetAllDokumentEigenschaftByAS_Id(IDatabaseConnection connection, Int32 aS_Id)
        {
            return ExceptionManager.Process(() =>
            {
                    var permission = this.GeneratePermissionSqlREt_DokumentEigenschaft();
                    var orderBy = this.GetREt_DokumentEigenschaftOrderBy("");

                    // The layout is the same as in the id query but compares [AS_Id], so any
                    // number of rows may match, including none, which gives an empty list.
                    var sql = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}"
                                                , REt_DokumentEigenschaftDefaulSqlColums
                                                , REt_DokumentEigenschaftTableName
                                                , REt_DokumentEigenschaftJoin
                                                , " WHERE ", "[dbo].[REt_DokumentEigenschaft].[AS_Id] = @AS_Id"
                                                , permission
                                                , string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy);
                                                
                    // @AS_Id is typed Int32 to match the int column. Its value is captured from
                    // the argument by the lambda.
                    using (var dbDataReader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default,
                                                            connection.CreateParameter("@AS_Id", () => aS_Id, DbType.Int32, 4, 10, 0)
                                                        ))
                    {
                        return GetAll(dbDataReader, DokumentEigenschaftenDataLayerBase.IsREt_DokumentEigenschaft, this.CreateNewREt_DokumentEigenschaftPoco).ToList();
                    }
            }, Enumerable.Empty<DokumentEigenschaftPoco>());
        }

        /// <summary>
        /// Empfängt alle REt_DokumentEigenschaft Instanzen als Stream.
        /// </summary>
        /// <param name="aS_Id"></param>
        /// <param name="extendedDataAction">Der Action der das ExtendedData - Objekt erstellen kann. Parameter: Der DbDataReader und der ExtendedDataContext</param>
        /// <param name="extendedDataContext">Der ExtendedData - Kontext.</param>
        /// <returns>Die ausgewählten DokumentEigenschaftPoco - Instanzen.</returns>
        public Stream GetAllDokumentEigenschaftByAS_IdAsStream(Int32 aS_Id, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() =>
            {
                    var permission = this.GeneratePermissionSqlREt_DokumentEigenschaft();
                    var orderBy = this.GetREt_DokumentEigenschaftOrderBy("");

                    // The count and select share the [AS_Id] filter through slots 3 to 5. Only the
                    // select carries the join, the ordering and the FAST 100 hint.
                    var sql = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}"
                                                , REt_DokumentEigenschaftTableName
                                                , REt_DokumentEigenschaftDefaulSqlColums
                                                , REt_DokumentEigenschaftJoin
                                                , " WHERE ", "[dbo].[REt_DokumentEigenschaft].[AS_Id] = @AS_Id"
                                                , permission
                                                , string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy
                                                , " OPTION (FAST 100)");

                    var result = this.ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                    // A fresh @AS_Id parameter is created on each connection passed in, carrying
                    // the captured aS_Id.
                    result.Initialize(sql, CommandType.Text, CommandBehavior.Default, connection => new[] 
                                                                    {
                                                                        connection.CreateParameter("@AS_Id", () => aS_Id, DbType.Int32, 4, 10, 0)
                                                                    }
                                                                , row => this.CreateNewREt_DokumentEigenschaftPoco(row)
                                                                , extendedDataAction, extendedDataContext);
                    return result; 
            }, null);
        }


        #endregion
        /// <summary>
        /// Erstellt die InsertOrUpdate - Command
        /// </summary>
        /// <param name="connection">Die Datenbankconnection</param>
        /// <param name="poco">Das DataObjekt.</param>
        /// <returns>Die InsertOrUpdate - Command.</returns>
        private static IDatabaseCommand CreateInsertOrUpdateCommand(IDatabaseConnection connection, DokumentEigenschaftPoco poco)
        {
            // Generiert die Variabele SQL
            var sb = new StringBuilder();
            // projectionsSet tracks whether the current list already has an entry, so a comma is
            // written only before the second and later entries. It is reset before each new list:
            // SET, INSERT columns, VALUES.
            var projectionsSet = false;
            
            // Result - Tabelle anlegen.
            sb.Append("DECLARE @tmpTab table(");
            // @tmpTab has the same five columns in the order IsREt_DokumentEigenschaft checks, so
            // the final SELECT * is accepted by GetAll in the caller. Its types mirror the table:
            // uniqueidentifier, int, varchar(100), nvarchar(MAX), and binary(8) for the row
            // version.
            sb.Append("[REt_DokumentEigenschaft_Id] uniqueidentifier");
            sb.Append(",[AS_Id] int");
            sb.Append(",[Schluessel] varchar(100)");
            sb.Append(",[Wert] nvarchar(MAX)");
            sb.Append(",[RowVersion] binary(8)");
            sb.Append("); ");

            // Bei Datenbankversion >= 2008 erstellen wir ein MERGE - Statement.
            var databaseVersion = connection.GetDatabaseVersion();

            // A major version of 10 or higher takes the MERGE path. Older servers get an UPDATE
            // followed by a conditional INSERT, which together leave the same rows in the table
            // and in @tmpTab.
            if (databaseVersion.Major >= 10)
            {
                // MERGE - Tabelle anlegen
                sb.Append("MERGE [dbo].[REt_DokumentEigenschaft] ");
                
                // Projections darstellen
                sb.Append("USING (SELECT ");
                // The source row projects only the parameters of valid fields. For example, with
                // Id, AS_Id and Schluessel valid this gives USING (SELECT
                // @REt_DokumentEigenschaft_Id AS [REt_DokumentEigenschaft_Id], @AS_Id AS [AS_Id],
                // @Schluessel AS [Schluessel]) [source].
                if (poco.GetIsValidFast("REt_DokumentEigenschaft_Id"))
                {
                    sb.Append(projectionsSet ? ", " : "");
                    sb.Append("@REt_DokumentEigenschaft_Id AS [REt_DokumentEigenschaft_Id]");
                    projectionsSet = true;
                }
                if (poco.GetIsValidFast("AS_Id"))
                {
                    sb.Append(projectionsSet ? ", " : "");
                    sb.Append("@AS_Id AS [AS_Id]");
                    projectionsSet = true;
                }
                if (poco.GetIsValidFast("Schluessel"))
                {
                    sb.Append(projectionsSet ? ", " : "");
                    sb.Append("@Schluessel AS [Schluessel]");
                    projectionsSet = true;
                }
                if (poco.GetIsValidFast("Wert"))
                {
                    sb.Append(projectionsSet ? ", " : "");
                    sb.Append("@Wert AS [Wert]");
                    projectionsSet = true;
                }
                if (poco.GetIsValidFast("RowVersion"))
                {
                    sb.Append(projectionsSet ? ", " : "");
                    sb.Append("@RowVersion AS [RowVersion]");
                    projectionsSet = true;
                }
                sb.Append(") [source] ");
                
                // MatchSet
                sb.Append(" ON [dbo].[REt_DokumentEigenschaft].[REt_DokumentEigenschaft_Id] = [source].[REt_DokumentEigenschaft_Id]");

                // Update Statement - Only in case of a newer version in DB
                sb.Append(" WHEN MATCHED AND [dbo].[REt_DokumentEigenschaft].[RowVersion] <= source.[RowVersion]");
                // The update runs only when the stored RowVersion is not greater than the
                // caller's, meaning the row has not changed since the caller read it. If it has
                // changed, the row matches but no branch applies. Nothing is then written or
                // output, and the caller receives no poco for that row.
                sb.Append(" THEN UPDATE SET ");
                // The key never appears in the SET list because it is the match column; only
                // AS_Id, Schluessel and Wert can be updated.
                projectionsSet = false;
                if (poco.GetIsValidFast("AS_Id"))
                {
                    sb.Append(projectionsSet ? ", " : "");
                    sb.Append("[AS_Id] = source.[AS_Id]");
                    projectionsSet = true;
                }
                if (poco.GetIsValidFast("Schluessel"))
                {
                    sb.Append(projectionsSet ? ", " : "");
                    sb.Append("[Schluessel] = source.[Schluessel]");
                    projectionsSet = true;
                }
                if (poco.GetIsValidFast("Wert"))
                {
                    sb.Append(projectionsSet ? ", " : "");
                    sb.Append("[Wert] = source.[Wert]");
                    projectionsSet = true;
                }
                
                // Insert Statement.
                sb.Append(" WHEN NOT MATCHED THEN INSERT(");
                
                // RowVersion is not listed in the INSERT, because the database assigns the
                // timestamp value for a new row.
                projectionsSet = false;
                if (poco.GetIsValidFast("REt_DokumentEigenschaft_Id"))
                {
                    sb.Append(projectionsSet ? ", " : "");
                    sb.Append("[REt_DokumentEigenschaft_Id]");
                    projectionsSet = true;
                }
                if (poco.GetIsValidFast("AS_Id"))
                {
                    sb.Append(projectionsSet ? ", " : "");
                    sb.Append("[AS_Id]");
                    projectionsSet = true;
                }
                if (poco.GetIsValidFast("Schluessel"))
                {
                    sb.Append(projectionsSet ? ", " : "");
                    sb.Append("[Schluessel]");
                    projectionsSet = true;
                }
                if (poco.GetIsValidFast("Wert"))
                {
                    sb.Append(projectionsSet ? ", " : "");
                    sb.Append("[Wert]");
                    projectionsSet = true;
                }
                sb.Append(") VALUES (");

                projectionsSet = false;
                if (poco.GetIsValidFast("REt_DokumentEigenschaft_Id"))
                {
                    sb.Append(projectionsSet ? ", " : "");
                    sb.Append("@REt_DokumentEigenschaft_Id");
                    projectionsSet = true;
                }
                if (poco.GetIsValidFast("AS_Id"))
                {
                    sb.Append(projectionsSet ? ", " : "");
                    sb.Append("@AS_Id");
                    projectionsSet = true;
                }
                if (poco.GetIsValidFast("Schluessel"))
                {
                    sb.Append(projectionsSet ? ", " : "");
                    sb.Append("@Schluessel");
                    projectionsSet = true;
                }
                if (poco.GetIsValidFast("Wert"))
                {
                    sb.Append(projectionsSet ? ", " : "");
                    sb.Append("@Wert");
                    projectionsSet = true;
                }
                // COALESCE of Inserted and Deleted covers both branches of the MERGE. An insert
                // has no Deleted row and an update has both, so each row returns its current
                // values. Nullable columns are read from Inserted alone, so a column updated to NULL
                // reports NULL.
                sb.Append(") OUTPUT ");
                sb.Append("COALESCE(Inserted.[REt_DokumentEigenschaft_Id], Deleted.[REt_DokumentEigenschaft_Id]) AS [REt_DokumentEigenschaft_Id]");
                sb.Append(",COALESCE(Inserted.[AS_Id], Deleted.[AS_Id]) AS [AS_Id]");
                sb.Append(",COALESCE(Inserted.[Schluessel], Deleted.[Schluessel]) AS [Schluessel]");
                sb.Append(",Inserted.[Wert] AS [Wert]");
                sb.Append(",COALESCE(Inserted.[RowVersion], Deleted.[RowVersion]) AS [RowVersion]");
                // OUTPUT INTO collects the single affected row, whether it came from the update or
                // the insert, and the following SELECT returns it as the command's result set.
                sb.Append(" INTO @tmpTab; ");
                
                // Wir geben den Output des Mergestatements aus.
                sb.Append("SELECT * FROM @tmpTab; ");

            }
            else
            {
                // Update Statement - Only in case of a newer version in DB                
                sb.Append(" UPDATE [dbo].[REt_DokumentEigenschaft] SET ");
                // The UPDATE writes the same three updatable columns and outputs their new values
                // into @tmpTab. Its WHERE requires both the id match and a stored RowVersion that
                // is not greater than @RowVersion.
                projectionsSet = false;
                if (poco.GetIsValidFast("AS_Id"))
                {
                    sb.Append(projectionsSet ? ", " : "");
                    sb.Append("[dbo].[REt_DokumentEigenschaft].[AS_Id] = @AS_Id");
                    projectionsSet = true;
                }
                if (poco.GetIsValidFast("Schluessel"))
                {
                    sb.Append(projectionsSet ? ", " : "");
                    sb.Append("[dbo].[REt_DokumentEigenschaft].[Schluessel] = @Schluessel");
                    projectionsSet = true;
                }
                if (poco.GetIsValidFast("Wert"))
                {
                    sb.Append(projectionsSet ? ", " : "");
                    sb.Append("[dbo].[REt_DokumentEigenschaft].[Wert] = @Wert");
                    projectionsSet = true;
                }
                sb.Append(" OUTPUT ");
                sb.Append("Inserted.[REt_DokumentEigenschaft_Id] AS [REt_DokumentEigenschaft_Id]");
                sb.Append(",Inserted.[AS_Id] AS [AS_Id]");
                sb.Append(",Inserted.[Schluessel] AS [Schluessel]");
                sb.Append(",Inserted.[Wert] AS [Wert]");
                sb.Append(",Inserted.[RowVersion] AS [RowVersion]");
                sb.Append(" INTO @tmpTab ");
                sb.Append(" WHERE [dbo].[REt_DokumentEigenschaft].[REt_DokumentEigenschaft_Id] = @REt_DokumentEigenschaft_Id");
                sb.Append(" AND [dbo].[REt_DokumentEigenschaft].[RowVersion] <= @RowVersion");
                sb.Append("; ");
                
                // Insert Statement.
                sb.Append(" IF 0 = (SELECT COUNT_BIG(*) FROM @tmpTab) ");
                // The INSERT runs only when the UPDATE touched nothing and no row with the id
                // exists at all. A row that exists but is newer therefore gets neither an update
                // nor an insert, just as on the MERGE path.
                sb.Append(" AND 0 = (SELECT COUNT_BIG(*) FROM [dbo].[REt_DokumentEigenschaft] ");
                sb.Append(" WHERE [dbo].[REt_DokumentEigenschaft].[REt_DokumentEigenschaft_Id] = @REt_DokumentEigenschaft_Id");
                sb.Append(")");
                sb.Append("INSERT INTO [dbo].[REt_DokumentEigenschaft](");
                
                projectionsSet = false;
                if (poco.GetIsValidFast("REt_DokumentEigenschaft_Id"))
                {
                    sb.Append(projectionsSet ? ", " : "");
                    sb.Append("[dbo].[REt_DokumentEigenschaft].[REt_DokumentEigenschaft_Id]");
                    projectionsSet = true;
                }
                if (poco.GetIsValidFast("AS_Id"))
                {
                    sb.Append(projectionsSet ? ", " : "");
                    sb.Append("[dbo].[REt_DokumentEigenschaft].[AS_Id]");
                    projectionsSet = true;
                }
                if (poco.GetIsValidFast("Schluessel"))
                {
                    sb.Append(projectionsSet ? ", " : "");
                    sb.Append("[dbo].[REt_DokumentEigenschaft].[Schluessel]");
                    projectionsSet = true;
                }
                if (poco.GetIsValidFast("Wert"))
                {
                    sb.Append(projectionsSet ? ", " : "");
                    sb.Append("[dbo].[REt_DokumentEigenschaft].[Wert]");
                    projectionsSet = true;
                }
                // The INSERT has its own OUTPUT into @tmpTab. The final SELECT thus returns the
                // row from whichever statement wrote one, or nothing.
                sb.Append(") OUTPUT ");
                sb.Append("Inserted.[REt_DokumentEigenschaft_Id] AS [REt_DokumentEigenschaft_Id]");
                sb.Append(",Inserted.[AS_Id] AS [AS_Id]");
                sb.Append(",Inserted.[Schluessel] AS [Schluessel]");
                sb.Append(",Inserted.[Wert] AS [Wert]");
                sb.Append(",Inserted.[RowVersion] AS [RowVersion]");
                sb.Append(" INTO @tmpTab ");
                sb.Append("VALUES (");

                projectionsSet = false;
                if (poco.GetIsValidFast("REt_DokumentEigenschaft_Id"))
                {
                    sb.Append(projectionsSet ? ", " : "");
                    sb.Append("@REt_DokumentEigenschaft_Id");
                    projectionsSet = true;
                }
                if (poco.GetIsValidFast("AS_Id"))
                {
                    sb.Append(projectionsSet ? ", " : "");
                    sb.Append("@AS_Id");
                    projectionsSet = true;
                }
                if (poco.GetIsValidFast("Schluessel"))
                {
                    sb.Append(projectionsSet ? ", " : "");
                    sb.Append("@Schluessel");
                    projectionsSet = true;
                }
                if (poco.GetIsValidFast("Wert"))
                {
                    sb.Append(projectionsSet ? ", " : "");
                    sb.Append("@Wert");
                    projectionsSet = true;
                }
                sb.Append("); ");

                // Wir geben den Inum wieder zurück.
                sb.Append("SELECT * FROM @tmpTab;");
            }

            // Parameter
            var parameter = new List<DbParameter>();            
            // Parameters are declared only for the valid fields that the SQL references, and they
            // carry no values yet; the caller assigns values by name after Prepare. Sizes follow
            // @tmpTab: 16 for the Guid, 100 for Schluessel, -1 alongside the nvarchar(MAX) Wert,
            // and 8 for RowVersion.
            if (poco.GetIsValidFast("REt_DokumentEigenschaft_Id"))
            {
                parameter.Add(connection.CreateParameter("@REt_DokumentEigenschaft_Id", DbType.Guid, 16, 0, 0));
            }
            if (poco.GetIsValidFast("AS_Id"))
            {
                parameter.Add(connection.CreateParameter("@AS_Id", DbType.Int32, 4, 10, 0));
            }
            if (poco.GetIsValidFast("Schluessel"))
            {
                parameter.Add(connection.CreateParameter("@Schluessel", DbType.String, 100, 0, 0));
            }
            if (poco.GetIsValidFast("Wert"))
            {
                parameter.Add(connection.CreateParameter("@Wert", DbType.String, -1, 0, 0));
            }
            if (poco.GetIsValidFast("RowVersion"))
            {
                parameter.Add(connection.CreateParameter("@RowVersion", DbType.Binary, 8, 0, 0));
            }

            // The command carries the SQL text and the declared parameters. The caller owns it and
            // is responsible for disposing it.
            var insertOrUpdateCommand = connection.CreateCommand(sb.ToString(), CommandType.Text, parameter.ToArray());
            
            return insertOrUpdateCommand;
        }

        /// <summary>
        /// Übernimmt bei vorhandenem ID das Update, ansonsten das Insert in der Datenbank.
        /// </summary>
        /// <param name="poco">Die Instanz die vom Type DokumentEigenschaftPoco ist.</param>
        /// <returns>
        /// Der ergänzte DokumentEigenschaftPoco.
        /// </returns>
        public DokumentEigenschaftPoco InsertOrUpdateDokumentEigenschaft(DokumentEigenschaftPoco poco)
        {
            // FirstOrDefault takes the first returned poco, or null when the write produced no
            // row, such as when the stored row has a newer RowVersion. Stopping after the first
            // item disposes the iterator, which runs its finally block and disposes the command.
            return InsertOrUpdatePreparedDokumentEigenschaft(poco.AsEnumerable()).FirstOrDefault();;
        }
            
        /// <summary>
        /// Übernimmt bei vorhandenem ID das Update, ansonsten das Insert in der Datenbank.
        /// </summary>
        /// <param name="connection">Die Datenbankconnection</param>
        /// <param name="poco">Die Instanz die vom Type DokumentEigenschaftPoco ist.</param>
        /// <returns>
        /// Der ergänzte DokumentEigenschaftPoco.
        /// </returns>
        public DokumentEigenschaftPoco InsertOrUpdateDokumentEigenschaft(IDatabaseConnection connection, DokumentEigenschaftPoco poco)
        {
            // Uses the caller's connection and leaves it open. As with the other overload, the
            // result is null when nothing was written.
            return InsertOrUpdatePreparedDokumentEigenschaft(connection, poco.AsEnumerable()).FirstOrDefault();;
        }

        /// <summary>
        /// Bereitet das InsertOrUpdate für die DokumentEigenschaftPoco Instanz vorbei und übernimmt die Werte.
        /// </summary>
        /// <param name="pocos">Die Collection vom Typ DokumentEigenschaftPoco.</param>
        /// <returns>
        /// Die InsertOrUpdatedPoco Instanzen.
        /// </returns>
        public IEnumerable<DokumentEigenschaftPoco> InsertOrUpdatePreparedDokumentEigenschaft(IEnumerable<DokumentEigenschaftPoco> pocos)
        {
            // ToList forces the lazy connection overload to perform every write while the
            // connection is open; without it, the using block would close the connection before
            // anything ran.
            using (var connection = DatabaseConnectionsManager.CreateConnection())
            {
                return InsertOrUpdatePreparedDokumentEigenschaft(connection, pocos).ToList();
            }
        }

        /// <summary>
        /// Bereitet das InsertOrUpdate für die DokumentEigenschaftPoco Instanz vorbei und übernimmt die Werte.
        /// </summary>
        /// <param name="connection">Der DatenbankKonnection Schnittstelle.</param>
        /// <param name="pocos">Die Collection vom Typ DokumentEigenschaftPoco.</param>
        /// <returns>
        /// Die InsertOrUpdatedPoco Instanzen.
        /// </returns>
        public IEnumerable<DokumentEigenschaftPoco> InsertOrUpdatePreparedDokumentEigenschaft(IDatabaseConnection connection, IEnumerable<DokumentEigenschaftPoco> pocos)
        {
            // This overload is an iterator. No command runs until the result is enumerated, and
            // each poco is written only when enumeration reaches it, so callers must enumerate
            // fully for all writes to take place. The finally block runs when enumeration ends,
            // when the enumerator is disposed early, or when an exception escapes.
            IDatabaseCommand preparedCommand = null;
            
            try
            {
                
                foreach (
                    var poco in pocos)
                {
                    // The command is built from each poco's own valid fields, so no row reuses
                    // another row's values.
                    if (preparedCommand != null)
                    {
                        // The previous command is disposed before it is replaced, so at most one
                        // command is alive at a time.
                        preparedCommand.Dispose();
                    }
                    preparedCommand = CreateInsertOrUpdateCommand(connection, poco);
                    // Prepare is called before any value is set. Values are then assigned by
                    // parameter name through the command indexer.
                    preparedCommand.Prepare();

                    // Uebertragen der Parameterwerte
                    // Die Abfrage auf den Key wurde aufgrund der Performance rausgenommen . Das EntityObject hat ein valides Key.
                    if (poco.GetIsValidFast("REt_DokumentEigenschaft_Id"))
                    {
                        // An empty Guid is replaced with a new one, so such a poco never matches
                        // an existing row and is inserted. The generated id appears only in the
                        // returned poco, not in the object passed in.
                        preparedCommand["@REt_DokumentEigenschaft_Id"] = poco.REt_DokumentEigenschaft_Id == Guid.Empty ? Guid.NewGuid() : poco.REt_DokumentEigenschaft_Id;
                    }
                    if (poco.GetIsValidFast("AS_Id"))
                    {
                        preparedCommand["@AS_Id"] = poco.AS_Id;
                    }
                    if (poco.GetIsValidFast("Schluessel"))
                    {
                        preparedCommand["@Schluessel"] = poco.Schluessel;
                    }
                    if (poco.GetIsValidFast("Wert"))
                    {
                        preparedCommand["@Wert"] = poco.Wert;
                    }

                    // Dieser Check erfolgt im PelriroPrv, wir erlauben es auch den Wert null im Backup zu haben = Safe ist Safe
                    if (poco.GetIsValidFast("RowVersion"))
                    {
                        // This is the value both SQL variants compare with the stored RowVersion
                        // before they update.
                        preparedCommand["@RowVersion"] = poco.RowVersion;
                    }

                    // The reader's result set is the SELECT * FROM @tmpTab at the end of the
                    // command text.
                    using (var dbDataReader = connection.ExecuteReader(preparedCommand))
                    {
                        // The rows are materialised before they are yielded, so the reader is
                        // fully consumed and closed before the next poco's command runs.
                        foreach (var insertedPoco in GetAll(dbDataReader, DokumentEigenschaftenDataLayerBase.IsREt_DokumentEigenschaft, this.CreateNewREt_DokumentEigenschaftPoco).ToList())
                        {
                            // Each yielded poco is the row read back from @tmpTab, including the
                            // RowVersion assigned by the server and the id actually used.
                            yield return insertedPoco;
                        }
                    }
                }
            }
            finally
            {
                // Disposes the last command created, also after early termination or an exception.
                if(preparedCommand != null)
                {
                    preparedCommand.Dispose();
                }
            }
        }
        
        /// <summary>
        /// Löscht ein bereits vorbereitete DokumentEigenschaftPoco Collection in der Datenbank.
        /// </summary>
        /// <param name="pocos">Die DokumentEigenschaftPoco Collection.</param>
        public void DeletePreparedDokumentEigenschaft(IEnumerable<DokumentEigenschaftPoco> pocos)
        {
            // The connection lives only for this call; the connection overload executes
            // immediately rather than lazily.
            using (var connection = DatabaseConnectionsManager.CreateConnection())
            {
                    this.DeletePreparedDokumentEigenschaft(connection, pocos);
            }
        }

        /// <summary>
        /// Löscht ein bereits vorbereitete DokumentEigenschaftPoco Collection in der Datenbank.
        /// </summary>
        /// <param name="connection">Die Datenbankverbindung.</param>
        /// <param name="pocos">Die DokumentEigenschaftPoco Collection.</param>
        public void DeletePreparedDokumentEigenschaft(IDatabaseConnection connection, IEnumerable<DokumentEigenschaftPoco> pocos)
        {
            // Deletes by id only, without comparing RowVersion, so a row is removed even if it
            // changed after it was read. An id with no matching row deletes nothing.
            var sql = @"DELETE FROM [dbo].[REt_DokumentEigenschaft]  
                           WHERE [dbo].[REt_DokumentEigenschaft].[REt_DokumentEigenschaft_Id] = @REt_DokumentEigenschaft_Id
                            ";
            // One prepared command with a single parameter serves all pocos, and only the
            // parameter value changes between executions.
            using (var preparedCommand = connection.CreateCommand(sql, CommandType.Text, 
                                            connection.CreateParameter("@REt_DokumentEigenschaft_Id", DbType.Guid, 16, 0, 0)))
            {
                preparedCommand.Prepare();
                pocos.AllExecute(p =>
                    {
                        // Only the poco's id is used; its other properties and their valid flags
                        // are ignored.
                        preparedCommand["@REt_DokumentEigenschaft_Id"] = p.REt_DokumentEigenschaft_Id;
                        connection.ExecuteNonQuery(preparedCommand);
                    });                    
            }
        }

        #endregion

        #region Virtual Custom Methods

        /// <summary>
        /// Liest den uebergebenen Parameter "propertyName" aus und überschreibt bei Bedarf die 
        /// Bestimmungsbedingung des Parameters.
        /// </summary>
        /// <param name="propertyName">Der Name der Eigenschaft.</param>
        /// <param name="conditionParameter">Der ConditionParameter</param>
        /// <param name="connection">Die Datenbankverbindung.</param>
        /// <returns>true, falls der Parameter wirklich ausgelesen wurde</returns>
        protected virtual bool SetCustomConditionParameter(string propertyName, ConditionParameter conditionParameter, IDatabaseConnection connection)
        {
            // The base implementation takes over no property and returns false, so every condition
            // parameter is left to DatabaseConditionCreator.
            return false;
        }

        #endregion

        /// <summary>
        /// Counts the triggers whose parent table has the given name, matching on the name alone
        /// without schema. Convert.ToBoolean turns any non-zero count into true: 2 triggers gives
        /// true and 0 gives false. The table name is passed as a parameter, not spliced into the
        /// text.
        /// </summary>
        private bool TriggerExists(IDatabaseConnection connection, string tableName)
        {
            var sql = @"SELECT COUNT_BIG(*) FROM sys.triggers tr INNER JOIN sys.tables t ON tr.parent_id = t.object_id
                           Where t.name = @tableName";

            return Convert.ToBoolean(connection.ExecuteScalar<Int64>(sql, connection.CreateParameter("@tableName", () => tableName)));
        }

        /// <summary>
        /// Calls the stored procedure named in the constant with the table name, an Int32 output
        /// parameter and the transaction flag, then reads the output once execution is done. The
        /// output parameter sits at index 1 of the array, which is why parameters[1] is read. A
        /// result of -1 maps to null; any other value, for example 42, is returned as is.
        /// </summary>
        private int? GetLookupId(IDatabaseConnection connection, String tableName, bool startTransaction)
        {
            // Variablen anlegen
            const string sp10it_get_id = "sp10it_get_id";
            
            // Umwandeln der optionalParameters- Variable in die parameters - Variable.
            var parameters = new[]
                                    {
                                        connection.CreateParameter("@tableName", () => tableName),
                                        connection.CreateParameter("@newId", DbType.Int32, ParameterDirection.Output),
                                        connection.CreateParameter("@bStartTrans", () => startTransaction)
                                    };

            // Query ausführen.
            connection.ExecuteNonQuery(sp10it_get_id, CommandType.StoredProcedure, parameters);

            // An den Client zurueckgeben.
            var resultId = Convert.ToInt32(parameters[1].Value);
            return resultId == -1 ? new int?() : resultId;
        }

        /// <summary>
        /// Beschreibt einen Datenbank-Überwachungsmechanismus der bei Eintretten bestimmter Ereignisse die entsprechenden Daten liefert.
        /// </summary>
        private class DokumentEigenschaftWatcher : WatcherBase<DokumentEigenschaftPoco>
        {
            #region Fields

            /// <summary>
            /// Das CreateNewPoco Handle
            /// </summary>
            private Func<DbDataReader, DokumentEigenschaftPoco> _CreateNew;

            #endregion

            #region Overrides of WatcherBase<DokumentEigenschaftPoco>

            /// <summary>
            /// Initialisiert eine neue Instanz der DokumentEigenschaftWatcher Klasse.
            /// </summary>
            /// <param name="serviceLocator">Der ServiceLocator.</param>
            /// <param name="createNew">Das Create Handle.</param>
            public DokumentEigenschaftWatcher(IServiceLocator serviceLocator, Func<DbDataReader, DokumentEigenschaftPoco> createNew)
                : base(serviceLocator)
            {
                // Stores the factory that Fill passes to GetAll. CreateDokumentEigenschaftWatcher
                // supplies CreateNewREt_DokumentEigenschaftPoco, which reads all five columns.
                _CreateNew = createNew;
            }
            
            #region Properties
            
            /// <summary>
            /// Empfängt das Sql Statement
            /// </summary>
            /// <value>
            /// Das Sql Statement
            /// </value>
            protected override string Sql
            {
                get
                {
                    // Selects every default column from the whole table, with no filter, join or
                    // ordering. The derived-class join hook is not used here, so the columns stay
                    // in the order IsREt_DokumentEigenschaft checks.
                    return string.Format("SELECT {0} FROM {1}"
                                        , DokumentEigenschaftenDataLayerBase.REt_DokumentEigenschaftDefaulSqlColums
                                        , DokumentEigenschaftenDataLayerBase.REt_DokumentEigenschaftTableName);
                }
            }

            #endregion

            /// <summary>
            /// Füllt die DokumentEigenschaftPoco Collection auf.
            /// </summary>
            /// <param name="dbDataReader">Der DataReader.</param>
            /// <returns>Die gefüllte DokumentEigenschaftPoco Collection.</returns>
            protected override IEnumerable<DokumentEigenschaftPoco> Fill(DbDataReader dbDataReader)
            {
                // Returns the lazy GetAll sequence without materialising it, so rows are read only
                // while the caller enumerates, and the reader must stay open until then. Result
                // sets not shaped like the table are skipped.
                return DokumentEigenschaftenDataLayerBase.GetAll(dbDataReader, DokumentEigenschaftenDataLayerBase.IsREt_DokumentEigenschaft, _CreateNew);
            }
            #endregion
        }

        #region Default SqlColums
        /// <summary>
        /// Die REt_DokumentEigenschaft - Standardsqlfelder
        /// </summary>
        protected const string REt_DokumentEigenschaftDefaulSqlColums = @" 
                            [dbo].[REt_DokumentEigenschaft].[REt_DokumentEigenschaft_Id]
                            ,[dbo].[REt_DokumentEigenschaft].[AS_Id]
                            ,[dbo].[REt_DokumentEigenschaft].[Schluessel]
                            ,[dbo].[REt_DokumentEigenschaft].[Wert]
                            ,[dbo].[REt_DokumentEigenschaft].[RowVersion]
                      ";
        
        #endregion

        #region Table-/ Sequence- / Procedure - Sources

        /// <summary>
        /// Die REt_DokumentEigenschaft - Tabelle
        /// </summary>
        protected const string REt_DokumentEigenschaftTableName = @"[dbo].[REt_DokumentEigenschaft]";
        #endregion

        #region Fields
        /// <summary>
        /// Caches the column metadata for this instance. It stays null until the property getter
        /// first builds it.
        /// </summary>
        private IDatabaseTableColumnInformation _REt_DokumentEigenschaftDatabaseTableColumnInformation;
        #endregion
    }
}
