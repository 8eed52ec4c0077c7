using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text;
using Microsoft.Practices.ServiceLocation;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Shared.Core.BasicServices;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using Daltetec.Pelriro.Shared.Core.Allgemein;

namespace Daltetec.Pelriro.Server.Modules.Allgemein.Buchungskreis
{
    /// <summary>
    /// Basisklasse um die SQL-Abfragen der Datenbank Allgemein auszuführen.
    /// </summary>
    public abstract class BuchungskreisDataLayerBase
    {
        /// <summary>
        /// Comma-separated SELECT list of all nine tBuchungskreis columns, each qualified with
        /// schema and table, used by the full-row queries and by the watcher. The column order must
        /// stay the same as the positions IstBuchungskreis checks, idBukreis at 0 through
        /// dbVorbelegen at 8. If a column is moved here and not there, every full-row query would
        /// yield nothing, because GetAll would skip each result set. The leading space and line
        /// breaks are only whitespace inside the SQL text.
        /// </summary>
        protected const string tBuchungskreisDefaulSqlColums = " \r\n                            [dbo].[tBuchungskreis].[idBukreis]\r\n                            ,[dbo].[tBuchungskreis].[dlLfdNr]\r\n                            ,[dbo].[tBuchungskreis].[dcBezeichnung]\r\n                            ,[dbo].[tBuchungskreis].[dcKurzBezeichnung]\r\n                            ,[dbo].[tBuchungskreis].[ddGueltigVon]\r\n                            ,[dbo].[tBuchungskreis].[ddGueltigBis]\r\n                            ,[dbo].[tBuchungskreis].[dlTyp]\r\n                            ,[dbo].[tBuchungskreis].[dlUeberleitung]\r\n                            ,[dbo].[tBuchungskreis].[dbVorbelegen]\r\n                      ";
        /// <summary>
        /// Bracketed, schema-qualified table name. It is spliced into every FROM clause and used as
        /// the column prefix when GettBuchungskreisDefaulSqlColumsFromTemplate builds a reduced
        /// list, so both produce identically qualified names.
        /// </summary>
        protected const string tBuchungskreisTableName = "[dbo].[tBuchungskreis]";
        /// <summary>
        /// Cache for the tBuchungskreis column metadata. It stays null until
        /// GettBuchungskreisDatabaseTableColumnInformation is first read, and the same object is
        /// then returned for the lifetime of this instance.
        /// </summary>
        private IDatabaseTableColumnInformation _tBuchungskreisDatabaseTableColumnInformation;

        /// <summary>
        /// SELECT list of the eight tBuchungskreisMandant columns. Its order must match the
        /// positions 0 to 7 that IstBuchungskreisMandant checks, from idBuKreisBez to dbVorbelegen.
        /// </summary>
        protected const string tBuchungskreisMandantDefaulSqlColums = " \r\n                            [dbo].[tBuchungskreisMandant].[idBuKreisBez]\r\n                            ,[dbo].[tBuchungskreisMandant].[flBuKreisId]\r\n                            ,[dbo].[tBuchungskreisMandant].[flPersonId]\r\n                            ,[dbo].[tBuchungskreisMandant].[dcBezeichnung]\r\n                            ,[dbo].[tBuchungskreisMandant].[dcKurzBezeichnung]\r\n                            ,[dbo].[tBuchungskreisMandant].[dbNichtBeruecksichtigen]\r\n                            ,[dbo].[tBuchungskreisMandant].[TypNichtVerwenden]\r\n                            ,[dbo].[tBuchungskreisMandant].[dbVorbelegen]\r\n                      ";
        /// <summary>
        /// Table name used in the Mandant FROM clauses and as the column prefix for reduced
        /// template column lists.
        /// </summary>
        protected const string tBuchungskreisMandantTableName = "[dbo].[tBuchungskreisMandant]";
        /// <summary>
        /// Lazily filled cache for the Mandant column metadata, reused after the first read of its
        /// property.
        /// </summary>
        private IDatabaseTableColumnInformation _tBuchungskreisMandantDatabaseTableColumnInformation;

        /// <summary>
        /// Source of the connections opened by every overload that does not receive one.
        /// </summary>
        protected IDatabaseConnectionsManager DatabaseConnectionsManager { get; private set; }

        /// <summary>
        /// Wraps the select and stream methods; the upsert, delete and lookup methods do not go
        /// through it.
        /// </summary>
        protected IExceptionManager ExceptionManager { get; private set; }

        /// <summary>
        /// Used to resolve AsyncSerializePocoStream instances and passed on to the watchers.
        /// </summary>
        protected IServiceLocator ServiceLocator { get; private set; }

        /// <summary>
        /// Stores the three dependencies as given, without null checks, so a missing one surfaces
        /// only when a method first uses it.
        /// </summary>
        protected BuchungskreisDataLayerBase(IServiceLocator serviceLocator, IDatabaseConnectionsManager databaseConnectionsManager, IExceptionManager exceptionManager)
        {
            ServiceLocator = serviceLocator;
            DatabaseConnectionsManager = databaseConnectionsManager;
            ExceptionManager = exceptionManager;
        }

        /// <summary>
        /// Lazily yields one object per row across all result sets of the reader. For each result
        /// set the predicate decides whether its rows are read at all, so in a batch only the sets
        /// whose column layout matches produce objects. For example, a one-column SELECT
        /// COUNT_BIG(*) set fails IstBuchungskreis and is passed over. Because this is an iterator,
        /// the reader must stay open until the sequence has been consumed; the callers in this
        /// class call ToList inside their using block for that reason.
        /// </summary>
        protected static IEnumerable<T> GetAll<T>(DbDataReader dbDataReader, Predicate<DbDataReader> isResult, Func<DbDataReader, T> func)
        {
            // A do/while is used so the result set the reader is already on is checked before
            // NextResult is called; a while loop would skip the first set.
            do
            {
                // A rejected result set is not read here; the following NextResult call moves past
                // its remaining rows.
                if (isResult(dbDataReader))
                {
                    while (dbDataReader.Read())
                    {
                        // func runs while the reader is positioned on the current row, so it may
                        // read columns but must not advance the reader itself.
                        yield return func(dbDataReader);
                    }
                }
            } while (dbDataReader.NextResult());
        }

        /// <summary>
        /// Like GetAll, but without a layout check: every row of every result set is passed to func
        /// together with the same template object. Template queries use it because their column
        /// list varies with the template and cannot be matched against fixed positions. The
        /// template tells func which columns the reader has.
        /// </summary>
        protected static IEnumerable<T> GetAllByTemplate<T>(DbDataReader dbDataReader, T template, Func<DbDataReader, T, T> func)
        {
            do
            {
                while (dbDataReader.Read())
                {
                    yield return func(dbDataReader, template);
                }
            } while (dbDataReader.NextResult());
        }

        #region tBuchungskreis

        /// <summary>
        /// Text placed directly after the table name in the FROM clause of the row selects in this
        /// region; the base value is empty. An override must bring its own leading space, for
        /// example " LEFT JOIN ...", because nothing separates the table name from this text. The
        /// count statements of the non-template stream methods do not include it, while the
        /// template stream's count does.
        /// </summary>
        protected virtual string tBuchungskreisJoin
        {
            get { return ""; }
        }

        /// <summary>
        /// Hook for the ORDER BY expression. Every caller in this class passes an empty string, and
        /// the base returns its argument unchanged, so no ORDER BY is emitted unless an override
        /// returns text. The template queries never call it.
        /// </summary>
        protected virtual string GettBuchungskreisOrderBy(string orderBy)
        {
            return orderBy;
        }

        /// <summary>
        /// Maps the current row to a new poco by column name and reads all nine columns. Columns
        /// marked nullable in the metadata use the nullable getters; idBukreis and dbVorbelegen,
        /// marked non-nullable, use plain ones. Every reader given to this factory must contain all
        /// nine columns. That holds for the default column list, the upsert output and the watcher
        /// query.
        /// </summary>
        protected BuchungskreisPoco CreateNewtBuchungskreisPoco(DbDataReader dbDataReader)
        {
            return new BuchungskreisPoco
            {
                idBukreis = dbDataReader.GetInt32("idBukreis"),
                dlLfdNr = dbDataReader.GetNullableInt32("dlLfdNr"),
                dcBezeichnung = dbDataReader.GetString("dcBezeichnung"),
                dcKurzBezeichnung = dbDataReader.GetString("dcKurzBezeichnung"),
                ddGueltigVon = dbDataReader.GetNullableDateTime("ddGueltigVon"),
                ddGueltigBis = dbDataReader.GetNullableDateTime("ddGueltigBis"),
                dlTyp = dbDataReader.GetNullableInt32("dlTyp"),
                dlUeberleitung = dbDataReader.GetNullableInt32("dlUeberleitung"),
                dbVorbelegen = dbDataReader.GetInt16("dbVorbelegen")
            };
        }

        /// <summary>
        /// Fills only the properties the template marks valid, each from the column of the same
        /// name; properties left out keep the values a new poco starts with. It must stay in step
        /// with GettBuchungskreisDefaulSqlColumsFromTemplate, which selects exactly the same valid
        /// properties. Reading a property here whose column was not selected would ask the reader
        /// for a column it does not have.
        /// </summary>
        protected BuchungskreisPoco CreateNewtBuchungskreisPocoByTemplate(DbDataReader dbDataReader, BuchungskreisPoco template)
        {
            // A null template, or one without ValidProperties, gets the full mapping. This matches
            // the full default column list selected in that case.
            if (template == null || template.ValidProperties == null)
            {
                return CreateNewtBuchungskreisPoco(dbDataReader);
            }

            var poco = new BuchungskreisPoco();
            if (template.GetIsValidFast("idBukreis"))
            {
                poco.idBukreis = dbDataReader.GetInt32("idBukreis");
            }
            if (template.GetIsValidFast("dlLfdNr"))
            {
                poco.dlLfdNr = dbDataReader.GetNullableInt32("dlLfdNr");
            }
            if (template.GetIsValidFast("dcBezeichnung"))
            {
                poco.dcBezeichnung = dbDataReader.GetString("dcBezeichnung");
            }
            if (template.GetIsValidFast("dcKurzBezeichnung"))
            {
                poco.dcKurzBezeichnung = dbDataReader.GetString("dcKurzBezeichnung");
            }
            if (template.GetIsValidFast("ddGueltigVon"))
            {
                poco.ddGueltigVon = dbDataReader.GetNullableDateTime("ddGueltigVon");
            }
            if (template.GetIsValidFast("ddGueltigBis"))
            {
                poco.ddGueltigBis = dbDataReader.GetNullableDateTime("ddGueltigBis");
            }
            if (template.GetIsValidFast("dlTyp"))
            {
                poco.dlTyp = dbDataReader.GetNullableInt32("dlTyp");
            }
            if (template.GetIsValidFast("dlUeberleitung"))
            {
                poco.dlUeberleitung = dbDataReader.GetNullableInt32("dlUeberleitung");
            }
            if (template.GetIsValidFast("dbVorbelegen"))
            {
                poco.dbVorbelegen = dbDataReader.GetInt16("dbVorbelegen");
            }
            return poco;
        }

        /// <summary>
        /// Builds the SELECT list for a template query: one qualified column per valid property, in
        /// table order, each followed by a comma, and then the final comma is stripped. Example:
        /// with only idBukreis and dcBezeichnung valid, the builder holds
        /// "[dbo].[tBuchungskreis].[idBukreis],[dbo].[tBuchungskreis].[dcBezeichnung]," and the
        /// result is the same text without the trailing comma. With no valid property the result is
        /// an empty string.
        /// </summary>
        protected static string GettBuchungskreisDefaulSqlColumsFromTemplate(BuchungskreisPoco template)
        {
            // No template, or no record of valid properties, means no selection was made, so all
            // nine columns are returned through the constant list.
            if (template == null || template.ValidProperties == null)
            {
                return tBuchungskreisDefaulSqlColums;
            }

            var columns = new StringBuilder();
            // Using the same constant as the FROM clause keeps the column prefix and the table
            // name identical.
            string tableName = tBuchungskreisTableName;
            if (template.GetIsValidFast("idBukreis"))
            {
                columns.AppendFormat("{0}.[{1}],", tableName, "idBukreis");
            }
            if (template.GetIsValidFast("dlLfdNr"))
            {
                columns.AppendFormat("{0}.[{1}],", tableName, "dlLfdNr");
            }
            if (template.GetIsValidFast("dcBezeichnung"))
            {
                columns.AppendFormat("{0}.[{1}],", tableName, "dcBezeichnung");
            }
            if (template.GetIsValidFast("dcKurzBezeichnung"))
            {
                columns.AppendFormat("{0}.[{1}],", tableName, "dcKurzBezeichnung");
            }
            if (template.GetIsValidFast("ddGueltigVon"))
            {
                columns.AppendFormat("{0}.[{1}],", tableName, "ddGueltigVon");
            }
            if (template.GetIsValidFast("ddGueltigBis"))
            {
                columns.AppendFormat("{0}.[{1}],", tableName, "ddGueltigBis");
            }
            if (template.GetIsValidFast("dlTyp"))
            {
                columns.AppendFormat("{0}.[{1}],", tableName, "dlTyp");
            }
            if (template.GetIsValidFast("dlUeberleitung"))
            {
                columns.AppendFormat("{0}.[{1}],", tableName, "dlUeberleitung");
            }
            if (template.GetIsValidFast("dbVorbelegen"))
            {
                columns.AppendFormat("{0}.[{1}],", tableName, "dbVorbelegen");
            }

            // Only one trailing comma is removed. The Length check keeps the empty case, which
            // occurs when no property is valid, away from Remove, where Length - 1 would be -1.
            string result = columns.ToString().Trim();
            if (result.Length > 0 && result.EndsWith(","))
            {
                result = result.Remove(result.Length - 1);
            }
            return result;
        }

        /// <summary>
        /// Accepts a result set that has at least nine columns (FieldCount &gt; 8) and whose first
        /// nine names are exactly the tBuchungskreis columns, in the order of the default list.
        /// Extra columns after position 8, such as ones added by a join, are allowed. The ==
        /// comparison is ordinal and case-sensitive. A one-column count result is rejected, and so
        /// is any template result with a reduced column list, which is why template reads use
        /// GetAllByTemplate instead.
        /// </summary>
        protected static bool IstBuchungskreis(DbDataReader dbDataReader)
        {
            return dbDataReader.FieldCount > 8
                && dbDataReader.GetName(0) == "idBukreis"
                && dbDataReader.GetName(1) == "dlLfdNr"
                && dbDataReader.GetName(2) == "dcBezeichnung"
                && dbDataReader.GetName(3) == "dcKurzBezeichnung"
                && dbDataReader.GetName(4) == "ddGueltigVon"
                && dbDataReader.GetName(5) == "ddGueltigBis"
                && dbDataReader.GetName(6) == "dlTyp"
                && dbDataReader.GetName(7) == "dlUeberleitung"
                && dbDataReader.GetName(8) == "dbVorbelegen";
        }

        /// <summary>
        /// Creates a watcher that uses this instance's CreateNewtBuchungskreisPoco as its row
        /// factory. The watcher's SQL is built from the constant column list and table name only,
        /// so overrides of tBuchungskreisJoin and the ORDER BY hook do not affect it.
        /// </summary>
        public WatcherBase<BuchungskreisPoco> CreateBuchungskreisWatcher()
        {
            return new BuchungskreisWatcher(ServiceLocator, CreateNewtBuchungskreisPoco);
        }

        /// <summary>
        /// Lazily builds and caches the column metadata that GetBuchungskreisFilterCondition hands
        /// to DatabaseConditionCreator. Keys are the property names. ColumnName is the bracketed
        /// column without a table prefix, and each entry carries DbType, SqlDbType and nullability.
        /// No string lengths are recorded here; the nvarchar sizes 255 and 50 appear only in the
        /// upsert SQL and parameters. Later reads return the same object, so any change made to it
        /// by a caller carries over to all later filter conditions.
        /// </summary>
        public IDatabaseTableColumnInformation GettBuchungskreisDatabaseTableColumnInformation
        {
            get
            {
                if (_tBuchungskreisDatabaseTableColumnInformation == null)
                {
                    _tBuchungskreisDatabaseTableColumnInformation = new DatabaseTableColumnInformation();
                    _tBuchungskreisDatabaseTableColumnInformation.TableName = tBuchungskreisTableName;
                    // idBukreis is the key used by every WHERE, MERGE ON and DELETE in this
                    // region, and it is the one non-nullable int column.
                    _tBuchungskreisDatabaseTableColumnInformation.Columns.Add("idBukreis", new DatabaseColumnInformation { ColumnName = "[idBukreis]", DataType = DbType.Int32, IsNullable = false, SqlDataType = SqlDbType.Int });
                    _tBuchungskreisDatabaseTableColumnInformation.Columns.Add("dlLfdNr", new DatabaseColumnInformation { ColumnName = "[dlLfdNr]", DataType = DbType.Int32, IsNullable = true, SqlDataType = SqlDbType.Int });
                    // Both text columns are nullable, which is why the row factories read them
                    // with GetString without a separate null check.
                    _tBuchungskreisDatabaseTableColumnInformation.Columns.Add("dcBezeichnung", new DatabaseColumnInformation { ColumnName = "[dcBezeichnung]", DataType = DbType.String, IsNullable = true, SqlDataType = SqlDbType.NVarChar });
                    _tBuchungskreisDatabaseTableColumnInformation.Columns.Add("dcKurzBezeichnung", new DatabaseColumnInformation { ColumnName = "[dcKurzBezeichnung]", DataType = DbType.String, IsNullable = true, SqlDataType = SqlDbType.NVarChar });
                    _tBuchungskreisDatabaseTableColumnInformation.Columns.Add("ddGueltigVon", new DatabaseColumnInformation { ColumnName = "[ddGueltigVon]", DataType = DbType.DateTime, IsNullable = true, SqlDataType = SqlDbType.DateTime });
                    _tBuchungskreisDatabaseTableColumnInformation.Columns.Add("ddGueltigBis", new DatabaseColumnInformation { ColumnName = "[ddGueltigBis]", DataType = DbType.DateTime, IsNullable = true, SqlDataType = SqlDbType.DateTime });
                    _tBuchungskreisDatabaseTableColumnInformation.Columns.Add("dlTyp", new DatabaseColumnInformation { ColumnName = "[dlTyp]", DataType = DbType.Int32, IsNullable = true, SqlDataType = SqlDbType.Int });
                    _tBuchungskreisDatabaseTableColumnInformation.Columns.Add("dlUeberleitung", new DatabaseColumnInformation { ColumnName = "[dlUeberleitung]", DataType = DbType.Int32, IsNullable = true, SqlDataType = SqlDbType.Int });
                    // dbVorbelegen is a non-nullable smallint, matching the GetInt16 reads in the
                    // row factories and the Int16 upsert parameter.
                    _tBuchungskreisDatabaseTableColumnInformation.Columns.Add("dbVorbelegen", new DatabaseColumnInformation { ColumnName = "[dbVorbelegen]", DataType = DbType.Int16, IsNullable = false, SqlDataType = SqlDbType.SmallInt });
                }
                return _tBuchungskreisDatabaseTableColumnInformation;
            }
        }

        /// <summary>
        /// Supplies the text spliced into every tBuchungskreis select and into the filter
        /// condition. It returns an empty string, so those splices add nothing. Being private and
        /// non-virtual, it cannot be replaced by a derived class.
        /// </summary>
        private string GeneratePermissionSqltBuchungskreis()
        {
            return string.Empty;
        }

        /// <summary>
        /// Turns the filter conditions carried by the template into SQL condition text plus a
        /// DbParameter set. It returns null when the template is null, when it does not implement
        /// IFilterConditions, or when DatabaseConditionCreator returns null. The callers treat null
        /// as "no WHERE clause and no parameters". A result with HasErrors is not returned; it is
        /// thrown as the exception built by CreateFaultException.
        /// </summary>
        public DatabaseConditionResult GetBuchungskreisFilterCondition(IDatabaseConnection connection, BuchungskreisPoco filterTemplate, bool includePermissions = true)
        {
            if (filterTemplate == null)
            {
                return null;
            }

            var filterConditions = filterTemplate as IFilterConditions;
            if (filterConditions == null)
            {
                return null;
            }

            // The column metadata maps the property names used in the conditions to typed columns,
            // and SetCustomConditionParameter is handed over as the callback through which derived
            // classes can take part in building parameters.
            DatabaseConditionResult conditionResult = DatabaseConditionCreator.CreateDatabaseCondition(filterConditions.FilterConditions, GettBuchungskreisDatabaseTableColumnInformation, connection, SetCustomConditionParameter);
            if (conditionResult == null)
            {
                return null;
            }
            if (conditionResult.HasErrors)
            {
                throw conditionResult.Error.CreateFaultException();
            }

            // Puts the permission text in front of the condition, joined with AND. Example: with
            // empty permission text, "[x] = @p" stays "[x] = @p"; with non-empty text P it becomes
            // "P AND [x] = @p". An empty condition is replaced by the permission text, or by null
            // when that is empty too, and the caller then emits no WHERE.
            if (includePermissions)
            {
                string permissionSql = GeneratePermissionSqltBuchungskreis();
                if (!string.IsNullOrEmpty(conditionResult.Condition))
                {
                    conditionResult.Condition = string.Format("{0}{1}{2}", permissionSql, string.IsNullOrEmpty(permissionSql) ? "" : " AND ", conditionResult.Condition);
                }
                else
                {
                    conditionResult.Condition = string.IsNullOrEmpty(permissionSql) ? null : permissionSql;
                }
            }
            return conditionResult;
        }

        /// <summary>
        /// Opens its own connection, delegates, and disposes the connection when the delegate
        /// returns. The inner method already returns a list, so the results stay valid after
        /// disposal. ExceptionManager.Process is given an empty sequence as its alternative result.
        /// </summary>
        public IEnumerable<BuchungskreisPoco> GetBuchungskreisByTemplate(BuchungskreisPoco template)
        {
            return ExceptionManager.Process<IEnumerable<BuchungskreisPoco>>(() =>
            {
                using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetBuchungskreisByTemplate(connection, template);
                }
            }, Enumerable.Empty<BuchungskreisPoco>());
        }

        /// <summary>
        /// Builds SELECT &lt;template columns&gt; FROM table&lt;join&gt; [WHERE condition], with no
        /// ORDER BY and no call to the ORDER BY hook. The template plays two roles: its valid
        /// properties choose the selected columns and the properties the row factory fills, and its
        /// filter conditions choose the rows. Example: a template with only dcBezeichnung valid and
        /// no conditions runs SELECT [dbo].[tBuchungskreis].[dcBezeichnung] FROM
        /// [dbo].[tBuchungskreis] and returns pocos with only that property read.
        /// </summary>
        public IEnumerable<BuchungskreisPoco> GetBuchungskreisByTemplate(IDatabaseConnection connection, BuchungskreisPoco template)
        {
            return ExceptionManager.Process<IEnumerable<BuchungskreisPoco>>(() =>
            {
                DatabaseConditionResult condition = GetBuchungskreisFilterCondition(connection, template, true);
                // A null condition, or one with empty text, produces no WHERE. The leading space
                // in " WHERE " separates it from the table or join text.
                string where = condition == null || string.IsNullOrEmpty(condition.Condition) ? "" : string.Format(" WHERE {0}", condition.Condition);
                string sql = string.Format("SELECT {0} FROM {1}{2}{3}", GettBuchungskreisDefaulSqlColumsFromTemplate(template), tBuchungskreisTableName, tBuchungskreisJoin, where);
                // Without a condition, null is passed where the condition's parameters would go.
                using (DbDataReader reader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default, condition == null ? null : condition.DbParameter))
                {
                    // ToList reads every row before the using block disposes the reader. Returning
                    // the lazy sequence would leave its enumeration to run after the reader is
                    // closed.
                    return GetAllByTemplate(reader, template, CreateNewtBuchungskreisPocoByTemplate).ToList();
                }
            }, Enumerable.Empty<BuchungskreisPoco>());
        }

        /// <summary>
        /// Returns an AsyncSerializePocoStream resolved from the service locator instead of a list.
        /// The SQL is built inside the delegate given to InitializeByTemplate, which receives a
        /// connection and returns the batch text with its parameters, so the filter condition is
        /// created for the connection the stream supplies. The template is passed along as the last
        /// argument and comes back, cast, to the row factory. Process is given null as the
        /// alternative result.
        /// </summary>
        public Stream GetBuchungskreisByTemplateAsStream(BuchungskreisPoco template, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process<Stream>(() =>
            {
                var stream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                stream.InitializeByTemplate(connection =>
                {
                    DatabaseConditionResult condition = GetBuchungskreisFilterCondition(connection, template, true);
                    string where = condition == null || string.IsNullOrEmpty(condition.Condition) ? "" : string.Format(" WHERE {0}", condition.Condition);
                    // Slot {0} is the template column list and {1}{2}{3} are table, join and
                    // WHERE. Both statements use {1}{2}{3}, so the count and the rows cover the
                    // same set. {4} adds OPTION (FAST 100), a SQL Server hint to optimise for
                    // returning the first 100 rows quickly, and it goes only on the row select.
                    string sql = string.Format("SELECT COUNT_BIG(*) FROM {1}{2}{3}; SELECT {0} FROM {1}{2}{3}{4}", GettBuchungskreisDefaulSqlColumsFromTemplate(template), tBuchungskreisTableName, tBuchungskreisJoin, where, " OPTION (FAST 100)");
                    // Returns the text and the condition's parameters as a pair, with null
                    // parameters when there is no condition.
                    return Tuple.Create(sql, condition == null ? null : condition.DbParameter);
                }, CommandType.Text, CommandBehavior.Default,
                (reader, pocoTemplate) => CreateNewtBuchungskreisPocoByTemplate(reader, (BuchungskreisPoco)pocoTemplate),
                extendedDataAction, extendedDataContext, template);
                return stream;
            }, null);
        }

        /// <summary>
        /// Connection-owning overload. Despite the name, it returns only the rows whose idBukreis
        /// equals the argument, as a list.
        /// </summary>
        public IEnumerable<BuchungskreisPoco> GetAllBuchungskreis(int idBukreis)
        {
            return ExceptionManager.Process<IEnumerable<BuchungskreisPoco>>(() =>
            {
                using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAllBuchungskreis(connection, idBukreis);
                }
            }, Enumerable.Empty<BuchungskreisPoco>());
        }

        /// <summary>
        /// Selects the nine default columns filtered on idBukreis. In the format, {3} is " WHERE ",
        /// {4} the key comparison, {5} the permission text appended directly after it, and {6}/{7}
        /// an optional ORDER BY with its expression. Only result sets that pass IstBuchungskreis
        /// are read, and a join override that adds columns after the ninth still passes.
        /// </summary>
        public IEnumerable<BuchungskreisPoco> GetAllBuchungskreis(IDatabaseConnection connection, int idBukreis)
        {
            return ExceptionManager.Process<IEnumerable<BuchungskreisPoco>>(() =>
            {
                string permissionSql = GeneratePermissionSqltBuchungskreis();
                string orderBy = GettBuchungskreisOrderBy("");
                string sql = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}",
                    tBuchungskreisDefaulSqlColums, tBuchungskreisTableName, tBuchungskreisJoin, " WHERE ",
                    "[dbo].[tBuchungskreis].[idBukreis] = @idBukreis", permissionSql,
                    string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy);
                // The value is handed to CreateParameter as a delegate. The numbers 4, 10 and 0
                // match a SQL Server int's byte size, precision and scale.
                using (DbDataReader reader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default,
                    connection.CreateParameter("@idBukreis", () => idBukreis, DbType.Int32, 4, 10, 0)))
                {
                    // ToList inside the using block, for the same reason as in the template query:
                    // GetAll is lazy and needs the open reader.
                    return GetAll(reader, IstBuchungskreis, CreateNewtBuchungskreisPoco).ToList();
                }
            }, Enumerable.Empty<BuchungskreisPoco>());
        }

        /// <summary>
        /// Streaming form of the key query. The count statement uses {0}{3}{4}{5}, that is table,
        /// WHERE, key comparison and permission text, but no join. The row statement adds the join,
        /// the optional ORDER BY and the FAST 100 hint. The final null is passed where the template
        /// overload passes its template.
        /// </summary>
        public Stream GetAllBuchungskreisAsStream(int idBukreis, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process<Stream>(() =>
            {
                string permissionSql = GeneratePermissionSqltBuchungskreis();
                string orderBy = GettBuchungskreisOrderBy("");
                string sql = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}",
                    tBuchungskreisTableName, tBuchungskreisDefaulSqlColums, tBuchungskreisJoin, " WHERE ",
                    "[dbo].[tBuchungskreis].[idBukreis] = @idBukreis", permissionSql,
                    string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy, " OPTION (FAST 100)");
                // A new stream instance is resolved on each call, so concurrent callers do not
                // share one.
                var stream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                // Parameters are supplied through a factory that receives a connection, so they
                // are created from the connection the stream uses rather than from one opened
                // here.
                stream.Initialize(sql, CommandType.Text, CommandBehavior.Default,
                    connection => new DbParameter[]
                    {
                        connection.CreateParameter("@idBukreis", () => idBukreis, DbType.Int32, 4, 10, 0)
                    },
                    CreateNewtBuchungskreisPoco, extendedDataAction, extendedDataContext, null);
                return stream;
            }, null);
        }

        /// <summary>
        /// Connection-owning overload of the unfiltered select; the connection is disposed once the
        /// inner list has been built.
        /// </summary>
        public IEnumerable<BuchungskreisPoco> GetAllBuchungskreis()
        {
            return ExceptionManager.Process<IEnumerable<BuchungskreisPoco>>(() =>
            {
                using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAllBuchungskreis(connection);
                }
            }, Enumerable.Empty<BuchungskreisPoco>());
        }

        /// <summary>
        /// Here {3} and {4} are empty strings, so there is no WHERE, and the permission text
        /// follows the join directly. Every row of the table comes back, in a defined order only if
        /// the ORDER BY hook returns text.
        /// </summary>
        public IEnumerable<BuchungskreisPoco> GetAllBuchungskreis(IDatabaseConnection connection)
        {
            return ExceptionManager.Process<IEnumerable<BuchungskreisPoco>>(() =>
            {
                string permissionSql = GeneratePermissionSqltBuchungskreis();
                string orderBy = GettBuchungskreisOrderBy("");
                string sql = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}",
                    tBuchungskreisDefaulSqlColums, tBuchungskreisTableName, tBuchungskreisJoin, "", "", permissionSql,
                    string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy);
                // No parameters are passed because the statement has none.
                using (DbDataReader reader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default))
                {
                    return GetAll(reader, IstBuchungskreis, CreateNewtBuchungskreisPoco).ToList();
                }
            }, Enumerable.Empty<BuchungskreisPoco>());
        }

        /// <summary>
        /// Streams the whole table. The count statement has neither WHERE nor join, and the row
        /// statement carries the join, the optional ORDER BY and the FAST 100 hint.
        /// </summary>
        public Stream GetAllBuchungskreisAsStream(Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process<Stream>(() =>
            {
                string permissionSql = GeneratePermissionSqltBuchungskreis();
                string orderBy = GettBuchungskreisOrderBy("");
                string sql = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}",
                    tBuchungskreisTableName, tBuchungskreisDefaulSqlColums, tBuchungskreisJoin, "", "", permissionSql,
                    string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy, " OPTION (FAST 100)");
                var stream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                // The parameter factory returns an empty array, since the statement has no
                // placeholders.
                stream.Initialize(sql, CommandType.Text, CommandBehavior.Default,
                    connection => new DbParameter[0],
                    CreateNewtBuchungskreisPoco, extendedDataAction, extendedDataContext, null);
                return stream;
            }, null);
        }

        /// <summary>
        /// Connection-owning overload of the date-filtered select.
        /// </summary>
        public IEnumerable<BuchungskreisPoco> GetAllBuchungskreisFiltered(DateTime? monatVon, DateTime? monatBis)
        {
            return ExceptionManager.Process<IEnumerable<BuchungskreisPoco>>(() =>
            {
                using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAllBuchungskreisFiltered(connection, monatVon, monatBis);
                }
            }, Enumerable.Empty<BuchungskreisPoco>());
        }

        /// <summary>
        /// Filters on the validity dates using a null flag for each bound. For a null argument the
        /// flag is 1, and a row then matches that bound only if its date column is NULL, since a
        /// comparison with a NULL parameter is never true. For a value the flag is 0, and only rows
        /// whose date is on the correct side of it match, so rows with a NULL date drop out.
        /// Example: monatVon set and monatBis null returns rows with ddGueltigVon &gt;= monatVon
        /// and ddGueltigBis IS NULL.
        /// </summary>
        public IEnumerable<BuchungskreisPoco> GetAllBuchungskreisFiltered(IDatabaseConnection connection, DateTime? monatVon, DateTime? monatBis)
        {
            return ExceptionManager.Process<IEnumerable<BuchungskreisPoco>>(() =>
            {
                string permissionSql = GeneratePermissionSqltBuchungskreis();
                string orderBy = GettBuchungskreisOrderBy("");
                string sql = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}",
                    tBuchungskreisDefaulSqlColums, tBuchungskreisTableName, tBuchungskreisJoin, " WHERE ",
                    "((@IsNull_monatVon = 1 AND [dbo].[tBuchungskreis].[ddGueltigVon] IS NULL) OR ([dbo].[tBuchungskreis].[ddGueltigVon] >= @monatVon)) AND ((@IsNull_monatBis = 1 AND [dbo].[tBuchungskreis].[ddGueltigBis] IS NULL) OR ([dbo].[tBuchungskreis].[ddGueltigBis] <= @monatBis))",
                    permissionSql, string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy);
                // A null argument is sent as DBNull.Value. The flags are sent as 0 or 1 under
                // DbType.Boolean. The numbers 8, 23 and 3 match a SQL Server datetime's storage
                // size, precision and scale.
                using (DbDataReader reader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default,
                    connection.CreateParameter("@monatVon", () => (object)monatVon ?? DBNull.Value, DbType.DateTime, 8, 23, 3),
                    connection.CreateParameter("@monatBis", () => (object)monatBis ?? DBNull.Value, DbType.DateTime, 8, 23, 3),
                    connection.CreateParameter("@IsNull_monatVon", () => monatVon.HasValue ? 0 : 1, DbType.Boolean, 1, 1, 0),
                    connection.CreateParameter("@IsNull_monatBis", () => monatBis.HasValue ? 0 : 1, DbType.Boolean, 1, 1, 0)))
                {
                    return GetAll(reader, IstBuchungskreis, CreateNewtBuchungskreisPoco).ToList();
                }
            }, Enumerable.Empty<BuchungskreisPoco>());
        }

        /// <summary>
        /// Streaming form of the date filter. Both the count and the row statements carry the WHERE
        /// and permission text, while only the row statement gets the join, the ORDER BY and the
        /// FAST 100 hint. The parameter factory creates the same four parameters as the list
        /// overload.
        /// </summary>
        public Stream GetAllBuchungskreisFilteredAsStream(DateTime? monatVon, DateTime? monatBis, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process<Stream>(() =>
            {
                string permissionSql = GeneratePermissionSqltBuchungskreis();
                string orderBy = GettBuchungskreisOrderBy("");
                string sql = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}",
                    tBuchungskreisTableName, tBuchungskreisDefaulSqlColums, tBuchungskreisJoin, " WHERE ",
                    "((@IsNull_monatVon = 1 AND [dbo].[tBuchungskreis].[ddGueltigVon] IS NULL) OR ([dbo].[tBuchungskreis].[ddGueltigVon] >= @monatVon)) AND ((@IsNull_monatBis = 1 AND [dbo].[tBuchungskreis].[ddGueltigBis] IS NULL) OR ([dbo].[tBuchungskreis].[ddGueltigBis] <= @monatBis))",
                    permissionSql, string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy, " OPTION (FAST 100)");
                var stream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                stream.Initialize(sql, CommandType.Text, CommandBehavior.Default,
                    connection => new DbParameter[]
                    {
                        connection.CreateParameter("@monatVon", () => (object)monatVon ?? DBNull.Value, DbType.DateTime, 8, 23, 3),
                        connection.CreateParameter("@monatBis", () => (object)monatBis ?? DBNull.Value, DbType.DateTime, 8, 23, 3),
                        connection.CreateParameter("@IsNull_monatVon", () => monatVon.HasValue ? 0 : 1, DbType.Boolean, 1, 1, 0),
                        connection.CreateParameter("@IsNull_monatBis", () => monatBis.HasValue ? 0 : 1, DbType.Boolean, 1, 1, 0)
                    },
                    CreateNewtBuchungskreisPoco, extendedDataAction, extendedDataContext, null);
                return stream;
            }, null);
        }

        /// <summary>
        /// Builds a single upsert batch for one poco, using only the properties it marks valid.
        /// Properties that are not valid are neither inserted nor overwritten. The batch declares a
        /// table variable with all nine columns, captures the affected row into it with OUTPUT ...
        /// INTO, and ends with SELECT * FROM it, so the caller receives the full resulting row in a
        /// layout IstBuchungskreis accepts. idBukreis must be valid, because both branches match on
        /// it. Parameters are created without values.
        /// </summary>
        private static IDatabaseCommand CreateInsertOrUpdateCommand(IDatabaseConnection connection, BuchungskreisPoco poco)
        {
            var sql = new StringBuilder();
            bool hasColumn = false;
            // The table variable's column order and types follow the default column list, so
            // SELECT * returns the columns at the positions IstBuchungskreis checks. The nvarchar
            // lengths equal the parameter sizes set below.
            sql.Append("DECLARE @tmpTab table(");
            sql.Append("[idBukreis] int");
            sql.Append(",[dlLfdNr] int");
            sql.Append(",[dcBezeichnung] nvarchar(255)");
            sql.Append(",[dcKurzBezeichnung] nvarchar(50)");
            sql.Append(",[ddGueltigVon] datetime");
            sql.Append(",[ddGueltigBis] datetime");
            sql.Append(",[dlTyp] int");
            sql.Append(",[dlUeberleitung] int");
            sql.Append(",[dbVorbelegen] smallint");
            sql.Append("); ");

            // A server reporting major version 10 or higher gets one MERGE statement. Older ones
            // get an UPDATE followed by an INSERT that runs only when the UPDATE hit no row. Both
            // branches end in the same result-set layout.
            if (connection.GetDatabaseVersion().Major >= 10)
            {
                sql.Append("MERGE [dbo].[tBuchungskreis] ");
                // The source is a one-row derived table built only from the valid properties, each
                // aliased to its column name. Example: with idBukreis and dcBezeichnung valid, the
                // text is USING (SELECT @idBukreis AS [idBukreis], @dcBezeichnung AS
                // [dcBezeichnung]) [source].
                sql.Append("USING (SELECT ");
                if (poco.GetIsValidFast("idBukreis"))
                {
                    // hasColumn puts ", " before every item except the first, and it is reset to
                    // false before each new list.
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("@idBukreis AS [idBukreis]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dlLfdNr"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("@dlLfdNr AS [dlLfdNr]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dcBezeichnung"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("@dcBezeichnung AS [dcBezeichnung]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dcKurzBezeichnung"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("@dcKurzBezeichnung AS [dcKurzBezeichnung]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("ddGueltigVon"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("@ddGueltigVon AS [ddGueltigVon]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("ddGueltigBis"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("@ddGueltigBis AS [ddGueltigBis]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dlTyp"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("@dlTyp AS [dlTyp]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dlUeberleitung"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("@dlUeberleitung AS [dlUeberleitung]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dbVorbelegen"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("@dbVorbelegen AS [dbVorbelegen]");
                    hasColumn = true;
                }
                sql.Append(") [source] ");
                // The ON clause refers to [source].[idBukreis], which exists only when idBukreis
                // is valid.
                sql.Append(" ON [dbo].[tBuchungskreis].[idBukreis] = [source].[idBukreis]");
                sql.Append(" WHEN MATCHED");
                sql.Append(" THEN UPDATE SET ");

                // The key is left out of UPDATE SET because it is the match column. At least one
                // other property must be valid; otherwise UPDATE SET is followed directly by WHEN
                // NOT MATCHED and the statement cannot be parsed.
                hasColumn = false;
                if (poco.GetIsValidFast("dlLfdNr"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[dlLfdNr] = source.[dlLfdNr]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dcBezeichnung"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[dcBezeichnung] = source.[dcBezeichnung]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dcKurzBezeichnung"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[dcKurzBezeichnung] = source.[dcKurzBezeichnung]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("ddGueltigVon"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[ddGueltigVon] = source.[ddGueltigVon]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("ddGueltigBis"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[ddGueltigBis] = source.[ddGueltigBis]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dlTyp"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[dlTyp] = source.[dlTyp]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dlUeberleitung"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[dlUeberleitung] = source.[dlUeberleitung]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dbVorbelegen"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[dbVorbelegen] = source.[dbVorbelegen]");
                    hasColumn = true;
                }

                // The INSERT column list and the VALUES list below are produced by the same checks
                // in the same order, so the n-th column receives the n-th parameter.
                sql.Append(" WHEN NOT MATCHED THEN INSERT(");
                hasColumn = false;
                if (poco.GetIsValidFast("idBukreis"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[idBukreis]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dlLfdNr"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[dlLfdNr]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dcBezeichnung"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[dcBezeichnung]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dcKurzBezeichnung"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[dcKurzBezeichnung]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("ddGueltigVon"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[ddGueltigVon]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("ddGueltigBis"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[ddGueltigBis]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dlTyp"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[dlTyp]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dlUeberleitung"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[dlUeberleitung]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dbVorbelegen"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[dbVorbelegen]");
                    hasColumn = true;
                }

                sql.Append(") VALUES (");
                hasColumn = false;
                if (poco.GetIsValidFast("idBukreis"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("@idBukreis");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dlLfdNr"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("@dlLfdNr");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dcBezeichnung"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("@dcBezeichnung");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dcKurzBezeichnung"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("@dcKurzBezeichnung");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("ddGueltigVon"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("@ddGueltigVon");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("ddGueltigBis"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("@ddGueltigBis");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dlTyp"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("@dlTyp");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dlUeberleitung"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("@dlUeberleitung");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dbVorbelegen"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("@dbVorbelegen");
                    hasColumn = true;
                }

                // In a MERGE, OUTPUT runs for both actions: after an insert the Deleted values are
                // NULL, and after an update Inserted holds the new values. COALESCE on idBukreis
                // and dbVorbelegen falls back to the Deleted value when the Inserted one is NULL.
                // The other seven columns are taken from Inserted only.
                sql.Append(") OUTPUT ");
                sql.Append("COALESCE(Inserted.[idBukreis], Deleted.[idBukreis]) AS [idBukreis]");
                sql.Append(",Inserted.[dlLfdNr] AS [dlLfdNr]");
                sql.Append(",Inserted.[dcBezeichnung] AS [dcBezeichnung]");
                sql.Append(",Inserted.[dcKurzBezeichnung] AS [dcKurzBezeichnung]");
                sql.Append(",Inserted.[ddGueltigVon] AS [ddGueltigVon]");
                sql.Append(",Inserted.[ddGueltigBis] AS [ddGueltigBis]");
                sql.Append(",Inserted.[dlTyp] AS [dlTyp]");
                sql.Append(",Inserted.[dlUeberleitung] AS [dlUeberleitung]");
                sql.Append(",COALESCE(Inserted.[dbVorbelegen], Deleted.[dbVorbelegen]) AS [dbVorbelegen]");
                // The output rows go into @tmpTab instead of to the client, and the SELECT that
                // follows returns them as the batch's only result set.
                sql.Append(" INTO @tmpTab; ");
                sql.Append("SELECT * FROM @tmpTab; ");
            }
            else
            {
                // The fallback path first tries an UPDATE of the row with the given key, capturing
                // every updated row in @tmpTab.
                sql.Append(" UPDATE [dbo].[tBuchungskreis] SET ");
                hasColumn = false;
                if (poco.GetIsValidFast("dlLfdNr"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[dbo].[tBuchungskreis].[dlLfdNr] = @dlLfdNr");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dcBezeichnung"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[dbo].[tBuchungskreis].[dcBezeichnung] = @dcBezeichnung");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dcKurzBezeichnung"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[dbo].[tBuchungskreis].[dcKurzBezeichnung] = @dcKurzBezeichnung");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("ddGueltigVon"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[dbo].[tBuchungskreis].[ddGueltigVon] = @ddGueltigVon");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("ddGueltigBis"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[dbo].[tBuchungskreis].[ddGueltigBis] = @ddGueltigBis");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dlTyp"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[dbo].[tBuchungskreis].[dlTyp] = @dlTyp");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dlUeberleitung"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[dbo].[tBuchungskreis].[dlUeberleitung] = @dlUeberleitung");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dbVorbelegen"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[dbo].[tBuchungskreis].[dbVorbelegen] = @dbVorbelegen");
                    hasColumn = true;
                }

                sql.Append(" OUTPUT ");
                sql.Append("Inserted.[idBukreis] AS [idBukreis]");
                sql.Append(",Inserted.[dlLfdNr] AS [dlLfdNr]");
                sql.Append(",Inserted.[dcBezeichnung] AS [dcBezeichnung]");
                sql.Append(",Inserted.[dcKurzBezeichnung] AS [dcKurzBezeichnung]");
                sql.Append(",Inserted.[ddGueltigVon] AS [ddGueltigVon]");
                sql.Append(",Inserted.[ddGueltigBis] AS [ddGueltigBis]");
                sql.Append(",Inserted.[dlTyp] AS [dlTyp]");
                sql.Append(",Inserted.[dlUeberleitung] AS [dlUeberleitung]");
                sql.Append(",Inserted.[dbVorbelegen] AS [dbVorbelegen]");
                sql.Append(" INTO @tmpTab ");
                // In T-SQL the OUTPUT clause of an UPDATE comes before WHERE, which is why the key
                // filter follows INTO @tmpTab.
                sql.Append(" WHERE [dbo].[tBuchungskreis].[idBukreis] = @idBukreis");
                sql.Append("; ");
                // If the UPDATE captured no row, the key is absent and the INSERT runs. Otherwise
                // @tmpTab already holds the updated row and the INSERT is skipped.
                sql.Append(" IF 0 = (SELECT COUNT_BIG(*) FROM @tmpTab) ");
                sql.Append("INSERT INTO [dbo].[tBuchungskreis](");

                hasColumn = false;
                if (poco.GetIsValidFast("idBukreis"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[dbo].[tBuchungskreis].[idBukreis]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dlLfdNr"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[dbo].[tBuchungskreis].[dlLfdNr]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dcBezeichnung"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[dbo].[tBuchungskreis].[dcBezeichnung]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dcKurzBezeichnung"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[dbo].[tBuchungskreis].[dcKurzBezeichnung]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("ddGueltigVon"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[dbo].[tBuchungskreis].[ddGueltigVon]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("ddGueltigBis"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[dbo].[tBuchungskreis].[ddGueltigBis]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dlTyp"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[dbo].[tBuchungskreis].[dlTyp]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dlUeberleitung"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[dbo].[tBuchungskreis].[dlUeberleitung]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dbVorbelegen"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[dbo].[tBuchungskreis].[dbVorbelegen]");
                    hasColumn = true;
                }

                // The INSERT writes the same nine columns into @tmpTab, so the final SELECT
                // returns either the updated or the inserted row in one layout.
                sql.Append(") OUTPUT ");
                sql.Append("Inserted.[idBukreis] AS [idBukreis]");
                sql.Append(",Inserted.[dlLfdNr] AS [dlLfdNr]");
                sql.Append(",Inserted.[dcBezeichnung] AS [dcBezeichnung]");
                sql.Append(",Inserted.[dcKurzBezeichnung] AS [dcKurzBezeichnung]");
                sql.Append(",Inserted.[ddGueltigVon] AS [ddGueltigVon]");
                sql.Append(",Inserted.[ddGueltigBis] AS [ddGueltigBis]");
                sql.Append(",Inserted.[dlTyp] AS [dlTyp]");
                sql.Append(",Inserted.[dlUeberleitung] AS [dlUeberleitung]");
                sql.Append(",Inserted.[dbVorbelegen] AS [dbVorbelegen]");
                sql.Append(" INTO @tmpTab ");
                sql.Append("VALUES (");

                hasColumn = false;
                if (poco.GetIsValidFast("idBukreis"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("@idBukreis");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dlLfdNr"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("@dlLfdNr");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dcBezeichnung"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("@dcBezeichnung");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dcKurzBezeichnung"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("@dcKurzBezeichnung");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("ddGueltigVon"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("@ddGueltigVon");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("ddGueltigBis"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("@ddGueltigBis");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dlTyp"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("@dlTyp");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dlUeberleitung"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("@dlUeberleitung");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dbVorbelegen"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("@dbVorbelegen");
                    hasColumn = true;
                }
                sql.Append("); ");
                sql.Append("SELECT * FROM @tmpTab;");
            }

            // Parameters are declared only for the valid properties, matching the placeholders
            // emitted above. Their types and sizes follow the table: int as 4/10/0, nvarchar as
            // 255 or 50, datetime as 8/23/3, and smallint as 2/5/0.
            var parameters = new List<DbParameter>();
            if (poco.GetIsValidFast("idBukreis"))
            {
                parameters.Add(connection.CreateParameter("@idBukreis", DbType.Int32, 4, 10, 0));
            }
            if (poco.GetIsValidFast("dlLfdNr"))
            {
                parameters.Add(connection.CreateParameter("@dlLfdNr", DbType.Int32, 4, 10, 0));
            }
            if (poco.GetIsValidFast("dcBezeichnung"))
            {
                parameters.Add(connection.CreateParameter("@dcBezeichnung", DbType.String, 255, 0, 0));
            }
            if (poco.GetIsValidFast("dcKurzBezeichnung"))
            {
                parameters.Add(connection.CreateParameter("@dcKurzBezeichnung", DbType.String, 50, 0, 0));
            }
            if (poco.GetIsValidFast("ddGueltigVon"))
            {
                parameters.Add(connection.CreateParameter("@ddGueltigVon", DbType.DateTime, 8, 23, 3));
            }
            if (poco.GetIsValidFast("ddGueltigBis"))
            {
                parameters.Add(connection.CreateParameter("@ddGueltigBis", DbType.DateTime, 8, 23, 3));
            }
            if (poco.GetIsValidFast("dlTyp"))
            {
                parameters.Add(connection.CreateParameter("@dlTyp", DbType.Int32, 4, 10, 0));
            }
            if (poco.GetIsValidFast("dlUeberleitung"))
            {
                parameters.Add(connection.CreateParameter("@dlUeberleitung", DbType.Int32, 4, 10, 0));
            }
            if (poco.GetIsValidFast("dbVorbelegen"))
            {
                parameters.Add(connection.CreateParameter("@dbVorbelegen", DbType.Int16, 2, 5, 0));
            }
            // The command is returned unprepared and without values;
            // InsertOrUpdatePreparedBuchungskreis prepares it and then fills it.
            return connection.CreateCommand(sql.ToString(), CommandType.Text, parameters.ToArray());
        }

        /// <summary>
        /// Single-row upsert on a new connection. The poco is passed to the batch method through
        /// AsEnumerable, and the first resulting row is returned, or null when none comes back.
        /// </summary>
        public BuchungskreisPoco InsertOrUpdateBuchungskreis(BuchungskreisPoco poco)
        {
            return InsertOrUpdatePreparedBuchungskreis(poco.AsEnumerable()).FirstOrDefault();
        }

        /// <summary>
        /// With a caller's connection the inner iterator is lazy. FirstOrDefault enumerates it far
        /// enough to run the single upsert, and stopping there makes its finally block dispose the
        /// command.
        /// </summary>
        public BuchungskreisPoco InsertOrUpdateBuchungskreis(IDatabaseConnection connection, BuchungskreisPoco poco)
        {
            return InsertOrUpdatePreparedBuchungskreis(connection, poco.AsEnumerable()).FirstOrDefault();
        }

        /// <summary>
        /// ToList forces every upsert to run while the connection is open. Returning the iterator
        /// directly would defer all the work until after the using block had disposed the
        /// connection.
        /// </summary>
        public IEnumerable<BuchungskreisPoco> InsertOrUpdatePreparedBuchungskreis(IEnumerable<BuchungskreisPoco> pocos)
        {
            using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
            {
                return InsertOrUpdatePreparedBuchungskreis(connection, pocos).ToList();
            }
        }

        /// <summary>
        /// This is an iterator: nothing executes until it is enumerated. The command is built and
        /// prepared for each poco, so pocos need not mark the same properties as
        /// valid. Exceptions are not routed through ExceptionManager, so they reach the caller.
        /// </summary>
        public IEnumerable<BuchungskreisPoco> InsertOrUpdatePreparedBuchungskreis(IDatabaseConnection connection, IEnumerable<BuchungskreisPoco> pocos)
        {
            // Holds the current poco's command across loop iterations, so the finally block can
            // dispose the last one.
            IDatabaseCommand preparedCommand = null;
            try
            {
                foreach (BuchungskreisPoco poco in pocos)
                {
                    // The previous poco's command is disposed before the next is built. A new
                    // command is needed each time because the SQL text and the parameter set
                    // depend on which properties are valid.
                    if (preparedCommand != null)
                    {
                        preparedCommand.Dispose();
                    }
                    preparedCommand = CreateInsertOrUpdateCommand(connection, poco);
                    // Prepare runs before any value is set; the indexer then assigns values to the
                    // parameters CreateInsertOrUpdateCommand declared.
                    preparedCommand.Prepare();

                    // Values are set for exactly the properties that got a parameter. Setting a
                    // name that was not declared would address a parameter the command does not
                    // have.
                    if (poco.GetIsValidFast("idBukreis"))
                    {
                        preparedCommand["@idBukreis"] = poco.idBukreis;
                    }
                    if (poco.GetIsValidFast("dlLfdNr"))
                    {
                        preparedCommand["@dlLfdNr"] = poco.dlLfdNr;
                    }
                    if (poco.GetIsValidFast("dcBezeichnung"))
                    {
                        preparedCommand["@dcBezeichnung"] = poco.dcBezeichnung;
                    }
                    if (poco.GetIsValidFast("dcKurzBezeichnung"))
                    {
                        preparedCommand["@dcKurzBezeichnung"] = poco.dcKurzBezeichnung;
                    }
                    if (poco.GetIsValidFast("ddGueltigVon"))
                    {
                        preparedCommand["@ddGueltigVon"] = poco.ddGueltigVon;
                    }
                    if (poco.GetIsValidFast("ddGueltigBis"))
                    {
                        preparedCommand["@ddGueltigBis"] = poco.ddGueltigBis;
                    }
                    if (poco.GetIsValidFast("dlTyp"))
                    {
                        preparedCommand["@dlTyp"] = poco.dlTyp;
                    }
                    if (poco.GetIsValidFast("dlUeberleitung"))
                    {
                        preparedCommand["@dlUeberleitung"] = poco.dlUeberleitung;
                    }
                    if (poco.GetIsValidFast("dbVorbelegen"))
                    {
                        preparedCommand["@dbVorbelegen"] = poco.dbVorbelegen;
                    }

                    // The only row-returning statement of the batch is the final SELECT from
                    // @tmpTab, whose layout passes IstBuchungskreis.
                    using (DbDataReader dbDataReader = connection.ExecuteReader(preparedCommand))
                    {
                        // All rows of this poco's result are read into a list before the first is
                        // yielded. The reader stays open while those rows are handed out and is
                        // disposed when they are done or when enumeration stops.
                        foreach (BuchungskreisPoco result in GetAll(dbDataReader, IstBuchungskreis, CreateNewtBuchungskreisPoco).ToList())
                        {
                            yield return result;
                        }
                    }
                }
            }
            finally
            {
                // This runs on normal completion, on an exception, and when the caller disposes
                // the enumerator early, for example after FirstOrDefault.
                if (preparedCommand != null)
                {
                    preparedCommand.Dispose();
                }
            }
        }

        /// <summary>
        /// Deletes using a new connection. The inner overload runs eagerly, so the connection can
        /// be disposed as soon as it returns.
        /// </summary>
        public void DeletePreparedBuchungskreis(IEnumerable<BuchungskreisPoco> pocos)
        {
            using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
            {
                DeletePreparedBuchungskreis(connection, pocos);
            }
        }

        public void DeletePreparedBuchungskreis(IDatabaseConnection connection, IEnumerable<BuchungskreisPoco> pocos)
        {
            string sql = "DELETE FROM [dbo].[tBuchungskreis]  \r\n                           WHERE [dbo].[tBuchungskreis].[idBukreis] = @idBukreis\r\n                            ";
            using (IDatabaseCommand preparedCommand = connection.CreateCommand(sql, CommandType.Text, new DbParameter[] { connection.CreateParameter("@idBukreis", DbType.Int32, 4, 10, 0) }))
            {
                preparedCommand.Prepare();
                pocos.AllExecute(p =>
                {
                    preparedCommand["@idBukreis"] = p.idBukreis;
                    connection.ExecuteNonQuery(preparedCommand);
                });
            }
        }

        /// <summary>
        /// Opens a connection just for the id request and disposes it afterwards.
        /// </summary>
        public int? GetLookupIdBuchungskreis(bool startTransaction)
        {
            using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
            {
                return GetLookupIdBuchungskreis(connection, startTransaction);
            }
        }

        /// <summary>
        /// Requests an id for tBuchungskreis through GetLookupId. The table name is passed without
        /// schema or brackets, and startTransaction is forwarded unchanged to the stored procedure.
        /// </summary>
        public int? GetLookupIdBuchungskreis(IDatabaseConnection connection, bool startTransaction)
        {
            return GetLookupId(connection, "tBuchungskreis", startTransaction);
        }

        #endregion

        #region tBuchungskreisMandant

        /// <summary>
        /// Join text for the Mandant row selects, empty in the base. As with tBuchungskreisJoin, an
        /// override must start with a space because it follows the table name directly.
        /// </summary>
        protected virtual string tBuchungskreisMandantJoin
        {
            get { return ""; }
        }

        /// <summary>
        /// ORDER BY hook for the Mandant selects. Callers pass an empty string, so by default no
        /// ORDER BY is emitted.
        /// </summary>
        protected virtual string GettBuchungskreisMandantOrderBy(string orderBy)
        {
            return orderBy;
        }

        /// <summary>
        /// Reads all eight Mandant columns by name. idBuKreisBez, flBuKreisId, flPersonId,
        /// dbNichtBeruecksichtigen and dbVorbelegen are non-nullable in the metadata and use plain
        /// getters; TypNichtVerwenden is the only nullable smallint.
        /// </summary>
        protected BuchungskreisMandantPoco CreateNewtBuchungskreisMandantPoco(DbDataReader dbDataReader)
        {
            return new BuchungskreisMandantPoco
            {
                idBuKreisBez = dbDataReader.GetInt32("idBuKreisBez"),
                flBuKreisId = dbDataReader.GetInt32("flBuKreisId"),
                flPersonId = dbDataReader.GetInt32("flPersonId"),
                dcBezeichnung = dbDataReader.GetString("dcBezeichnung"),
                dcKurzBezeichnung = dbDataReader.GetString("dcKurzBezeichnung"),
                dbNichtBeruecksichtigen = dbDataReader.GetInt16("dbNichtBeruecksichtigen"),
                TypNichtVerwenden = dbDataReader.GetNullableInt16("TypNichtVerwenden"),
                dbVorbelegen = dbDataReader.GetInt16("dbVorbelegen")
            };
        }

        /// <summary>
        /// Template-driven mapping for the Mandant table. It must read the same valid properties
        /// that GettBuchungskreisMandantDefaulSqlColumsFromTemplate selects, since that method
        /// decides which columns the reader has.
        /// </summary>
        protected BuchungskreisMandantPoco CreateNewtBuchungskreisMandantPocoByTemplate(DbDataReader dbDataReader, BuchungskreisMandantPoco template)
        {
            // A null template, or one without ValidProperties, reads every column, matching the
            // full list selected in that case.
            if (template == null || template.ValidProperties == null)
            {
                return CreateNewtBuchungskreisMandantPoco(dbDataReader);
            }

            var poco = new BuchungskreisMandantPoco();
            if (template.GetIsValidFast("idBuKreisBez"))
            {
                poco.idBuKreisBez = dbDataReader.GetInt32("idBuKreisBez");
            }
            if (template.GetIsValidFast("flBuKreisId"))
            {
                poco.flBuKreisId = dbDataReader.GetInt32("flBuKreisId");
            }
            if (template.GetIsValidFast("flPersonId"))
            {
                poco.flPersonId = dbDataReader.GetInt32("flPersonId");
            }
            if (template.GetIsValidFast("dcBezeichnung"))
            {
                poco.dcBezeichnung = dbDataReader.GetString("dcBezeichnung");
            }
            if (template.GetIsValidFast("dcKurzBezeichnung"))
            {
                poco.dcKurzBezeichnung = dbDataReader.GetString("dcKurzBezeichnung");
            }
            if (template.GetIsValidFast("dbNichtBeruecksichtigen"))
            {
                poco.dbNichtBeruecksichtigen = dbDataReader.GetInt16("dbNichtBeruecksichtigen");
            }
            if (template.GetIsValidFast("TypNichtVerwenden"))
            {
                poco.TypNichtVerwenden = dbDataReader.GetNullableInt16("TypNichtVerwenden");
            }
            if (template.GetIsValidFast("dbVorbelegen"))
            {
                poco.dbVorbelegen = dbDataReader.GetInt16("dbVorbelegen");
            }
            return poco;
        }

        /// <summary>
        /// Reduced SELECT list for Mandant template queries. Example: with flPersonId and
        /// dbVorbelegen valid, the result is
        /// "[dbo].[tBuchungskreisMandant].[flPersonId],[dbo].[tBuchungskreisMandant].[dbVorbelegen]".
        /// With no valid property it is empty.
        /// </summary>
        protected static string GettBuchungskreisMandantDefaulSqlColumsFromTemplate(BuchungskreisMandantPoco template)
        {
            if (template == null || template.ValidProperties == null)
            {
                return tBuchungskreisMandantDefaulSqlColums;
            }

            var columns = new StringBuilder();
            string tableName = tBuchungskreisMandantTableName;
            if (template.GetIsValidFast("idBuKreisBez"))
            {
                columns.AppendFormat("{0}.[{1}],", tableName, "idBuKreisBez");
            }
            if (template.GetIsValidFast("flBuKreisId"))
            {
                columns.AppendFormat("{0}.[{1}],", tableName, "flBuKreisId");
            }
            if (template.GetIsValidFast("flPersonId"))
            {
                columns.AppendFormat("{0}.[{1}],", tableName, "flPersonId");
            }
            if (template.GetIsValidFast("dcBezeichnung"))
            {
                columns.AppendFormat("{0}.[{1}],", tableName, "dcBezeichnung");
            }
            if (template.GetIsValidFast("dcKurzBezeichnung"))
            {
                columns.AppendFormat("{0}.[{1}],", tableName, "dcKurzBezeichnung");
            }
            if (template.GetIsValidFast("dbNichtBeruecksichtigen"))
            {
                columns.AppendFormat("{0}.[{1}],", tableName, "dbNichtBeruecksichtigen");
            }
            if (template.GetIsValidFast("TypNichtVerwenden"))
            {
                columns.AppendFormat("{0}.[{1}],", tableName, "TypNichtVerwenden");
            }
            if (template.GetIsValidFast("dbVorbelegen"))
            {
                columns.AppendFormat("{0}.[{1}],", tableName, "dbVorbelegen");
            }

            // Drops the single trailing comma left by the last AppendFormat. An empty builder,
            // with no valid property, skips Remove.
            string result = columns.ToString().Trim();
            if (result.Length > 0 && result.EndsWith(","))
            {
                result = result.Remove(result.Length - 1);
            }
            return result;
        }

        /// <summary>
        /// Accepts a result set with at least eight columns (FieldCount &gt; 7) whose first eight
        /// names match the default Mandant list in order. idBuKreisBez at position 0 alone already
        /// rejects tBuchungskreis rows, whose first column is idBukreis.
        /// </summary>
        protected static bool IstBuchungskreisMandant(DbDataReader dbDataReader)
        {
            return dbDataReader.FieldCount > 7
                && dbDataReader.GetName(0) == "idBuKreisBez"
                && dbDataReader.GetName(1) == "flBuKreisId"
                && dbDataReader.GetName(2) == "flPersonId"
                && dbDataReader.GetName(3) == "dcBezeichnung"
                && dbDataReader.GetName(4) == "dcKurzBezeichnung"
                && dbDataReader.GetName(5) == "dbNichtBeruecksichtigen"
                && dbDataReader.GetName(6) == "TypNichtVerwenden"
                && dbDataReader.GetName(7) == "dbVorbelegen";
        }

        /// <summary>
        /// Creates a Mandant watcher bound to this instance's full-row factory. Its SQL uses
        /// neither the join nor the ORDER BY hook.
        /// </summary>
        public WatcherBase<BuchungskreisMandantPoco> CreateBuchungskreisMandantWatcher()
        {
            return new BuchungskreisMandantWatcher(ServiceLocator, CreateNewtBuchungskreisMandantPoco);
        }

        /// <summary>
        /// Lazily built Mandant column metadata for the filter conditions. Keys are the property
        /// names, and three ints and two smallints are non-nullable.
        /// </summary>
        public IDatabaseTableColumnInformation GettBuchungskreisMandantDatabaseTableColumnInformation
        {
            get
            {
                if (_tBuchungskreisMandantDatabaseTableColumnInformation == null)
                {
                    _tBuchungskreisMandantDatabaseTableColumnInformation = new DatabaseTableColumnInformation();
                    _tBuchungskreisMandantDatabaseTableColumnInformation.TableName = tBuchungskreisMandantTableName;
                    _tBuchungskreisMandantDatabaseTableColumnInformation.Columns.Add("idBuKreisBez", new DatabaseColumnInformation { ColumnName = "[idBuKreisBez]", DataType = DbType.Int32, IsNullable = false, SqlDataType = SqlDbType.Int });
                    _tBuchungskreisMandantDatabaseTableColumnInformation.Columns.Add("flBuKreisId", new DatabaseColumnInformation { ColumnName = "[flBuKreisId]", DataType = DbType.Int32, IsNullable = false, SqlDataType = SqlDbType.Int });
                    _tBuchungskreisMandantDatabaseTableColumnInformation.Columns.Add("flPersonId", new DatabaseColumnInformation { ColumnName = "[flPersonId]", DataType = DbType.Int32, IsNullable = false, SqlDataType = SqlDbType.Int });
                    _tBuchungskreisMandantDatabaseTableColumnInformation.Columns.Add("dcBezeichnung", new DatabaseColumnInformation { ColumnName = "[dcBezeichnung]", DataType = DbType.String, IsNullable = true, SqlDataType = SqlDbType.NVarChar });
                    _tBuchungskreisMandantDatabaseTableColumnInformation.Columns.Add("dcKurzBezeichnung", new DatabaseColumnInformation { ColumnName = "[dcKurzBezeichnung]", DataType = DbType.String, IsNullable = true, SqlDataType = SqlDbType.NVarChar });
                    _tBuchungskreisMandantDatabaseTableColumnInformation.Columns.Add("dbNichtBeruecksichtigen", new DatabaseColumnInformation { ColumnName = "[dbNichtBeruecksichtigen]", DataType = DbType.Int16, IsNullable = false, SqlDataType = SqlDbType.SmallInt });
                    _tBuchungskreisMandantDatabaseTableColumnInformation.Columns.Add("TypNichtVerwenden", new DatabaseColumnInformation { ColumnName = "[TypNichtVerwenden]", DataType = DbType.Int16, IsNullable = true, SqlDataType = SqlDbType.SmallInt });
                    _tBuchungskreisMandantDatabaseTableColumnInformation.Columns.Add("dbVorbelegen", new DatabaseColumnInformation { ColumnName = "[dbVorbelegen]", DataType = DbType.Int16, IsNullable = false, SqlDataType = SqlDbType.SmallInt });
                }
                return _tBuchungskreisMandantDatabaseTableColumnInformation;
            }
        }

        /// <summary>
        /// Text spliced into the Mandant selects and filter condition. It is always empty, and
        /// being private it cannot be replaced by a derived class.
        /// </summary>
        private string GeneratePermissionSqltBuchungskreisMandant()
        {
            return string.Empty;
        }

        /// <summary>
        /// Mandant counterpart of GetBuchungskreisFilterCondition with the same null returns.
        /// Errors are thrown through CreateFaultException, and the empty permission text is joined
        /// the same way.
        /// </summary>
        public DatabaseConditionResult GetBuchungskreisMandantFilterCondition(IDatabaseConnection connection, BuchungskreisMandantPoco filterTemplate, bool includePermissions = true)
        {
            if (filterTemplate == null)
            {
                return null;
            }

            var filterConditions = filterTemplate as IFilterConditions;
            if (filterConditions == null)
            {
                return null;
            }

            // Uses the Mandant metadata, so condition property names are resolved against the
            // eight Mandant columns; the custom-parameter callback is shared with the other table.
            DatabaseConditionResult conditionResult = DatabaseConditionCreator.CreateDatabaseCondition(filterConditions.FilterConditions, GettBuchungskreisMandantDatabaseTableColumnInformation, connection, SetCustomConditionParameter);
            if (conditionResult == null)
            {
                return null;
            }
            if (conditionResult.HasErrors)
            {
                throw conditionResult.Error.CreateFaultException();
            }

            if (includePermissions)
            {
                string permissionSql = GeneratePermissionSqltBuchungskreisMandant();
                if (!string.IsNullOrEmpty(conditionResult.Condition))
                {
                    conditionResult.Condition = string.Format("{0}{1}{2}", permissionSql, string.IsNullOrEmpty(permissionSql) ? "" : " AND ", conditionResult.Condition);
                }
                else
                {
                    conditionResult.Condition = string.IsNullOrEmpty(permissionSql) ? null : permissionSql;
                }
            }
            return conditionResult;
        }

        /// <summary>
        /// Opens a connection for the Mandant template query and disposes it after the inner list
        /// is built; the empty sequence is the alternative result.
        /// </summary>
        public IEnumerable<BuchungskreisMandantPoco> GetBuchungskreisMandantByTemplate(BuchungskreisMandantPoco template)
        {
            return ExceptionManager.Process<IEnumerable<BuchungskreisMandantPoco>>(() =>
            {
                using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetBuchungskreisMandantByTemplate(connection, template);
                }
            }, Enumerable.Empty<BuchungskreisMandantPoco>());
        }

        /// <summary>
        /// SELECT &lt;template columns&gt; FROM tBuchungskreisMandant&lt;join&gt; [WHERE
        /// condition], with no ORDER BY. Rows go through GetAllByTemplate, because a reduced column
        /// list would fail IstBuchungskreisMandant.
        /// </summary>
        public IEnumerable<BuchungskreisMandantPoco> GetBuchungskreisMandantByTemplate(IDatabaseConnection connection, BuchungskreisMandantPoco template)
        {
            return ExceptionManager.Process<IEnumerable<BuchungskreisMandantPoco>>(() =>
            {
                DatabaseConditionResult condition = GetBuchungskreisMandantFilterCondition(connection, template, true);
                string where = condition == null || string.IsNullOrEmpty(condition.Condition) ? "" : string.Format(" WHERE {0}", condition.Condition);
                string sql = string.Format("SELECT {0} FROM {1}{2}{3}", GettBuchungskreisMandantDefaulSqlColumsFromTemplate(template), tBuchungskreisMandantTableName, tBuchungskreisMandantJoin, where);
                // With no condition, null is passed where its parameters would go.
                using (DbDataReader reader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default, condition == null ? null : condition.DbParameter))
                {
                    // The rows are materialised before the reader is disposed.
                    return GetAllByTemplate(reader, template, CreateNewtBuchungskreisMandantPocoByTemplate).ToList();
                }
            }, Enumerable.Empty<BuchungskreisMandantPoco>());
        }

        /// <summary>
        /// Streams the Mandant template query. The SQL and its parameters are built per connection
        /// inside the delegate, with a count over the same join and WHERE first, then the rows with
        /// the FAST 100 hint.
        /// </summary>
        public Stream GetBuchungskreisMandantByTemplateAsStream(BuchungskreisMandantPoco template, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process<Stream>(() =>
            {
                var stream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                stream.InitializeByTemplate(connection =>
                {
                    DatabaseConditionResult condition = GetBuchungskreisMandantFilterCondition(connection, template, true);
                    string where = condition == null || string.IsNullOrEmpty(condition.Condition) ? "" : string.Format(" WHERE {0}", condition.Condition);
                    string sql = string.Format("SELECT COUNT_BIG(*) FROM {1}{2}{3}; SELECT {0} FROM {1}{2}{3}{4}", GettBuchungskreisMandantDefaulSqlColumsFromTemplate(template), tBuchungskreisMandantTableName, tBuchungskreisMandantJoin, where, " OPTION (FAST 100)");
                    return Tuple.Create(sql, condition == null ? null : condition.DbParameter);
                }, CommandType.Text, CommandBehavior.Default,
                (reader, pocoTemplate) => CreateNewtBuchungskreisMandantPocoByTemplate(reader, (BuchungskreisMandantPoco)pocoTemplate),
                extendedDataAction, extendedDataContext, template);
                return stream;
            }, null);
        }

        /// <summary>
        /// Connection-owning overload; it returns the Mandant rows whose idBuKreisBez equals the
        /// argument.
        /// </summary>
        public IEnumerable<BuchungskreisMandantPoco> GetAllBuchungskreisMandant(int idBuKreisBez)
        {
            return ExceptionManager.Process<IEnumerable<BuchungskreisMandantPoco>>(() =>
            {
                using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAllBuchungskreisMandant(connection, idBuKreisBez);
                }
            }, Enumerable.Empty<BuchungskreisMandantPoco>());
        }

        /// <summary>
        /// Filters the default columns on idBuKreisBez, followed directly by the permission text
        /// and an optional ORDER BY, and reads only result sets that pass IstBuchungskreisMandant.
        /// </summary>
        public IEnumerable<BuchungskreisMandantPoco> GetAllBuchungskreisMandant(IDatabaseConnection connection, int idBuKreisBez)
        {
            return ExceptionManager.Process<IEnumerable<BuchungskreisMandantPoco>>(() =>
            {
                string permissionSql = GeneratePermissionSqltBuchungskreisMandant();
                string orderBy = GettBuchungskreisMandantOrderBy("");
                string sql = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}",
                    tBuchungskreisMandantDefaulSqlColums, tBuchungskreisMandantTableName, tBuchungskreisMandantJoin, " WHERE ",
                    "[dbo].[tBuchungskreisMandant].[idBuKreisBez] = @idBuKreisBez", permissionSql,
                    string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy);
                // The int parameter uses SQL Server int's size, precision and scale (4, 10, 0).
                using (DbDataReader reader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default,
                    connection.CreateParameter("@idBuKreisBez", () => idBuKreisBez, DbType.Int32, 4, 10, 0)))
                {
                    return GetAll(reader, IstBuchungskreisMandant, CreateNewtBuchungskreisMandantPoco).ToList();
                }
            }, Enumerable.Empty<BuchungskreisMandantPoco>());
        }

        /// <summary>
        /// Streaming key query for Mandant. The count statement omits the join, and the row
        /// statement carries the join, ORDER BY and FAST 100 hint.
        /// </summary>
        public Stream GetAllBuchungskreisMandantAsStream(int idBuKreisBez, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process<Stream>(() =>
            {
                string permissionSql = GeneratePermissionSqltBuchungskreisMandant();
                string orderBy = GettBuchungskreisMandantOrderBy("");
                string sql = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}",
                    tBuchungskreisMandantTableName, tBuchungskreisMandantDefaulSqlColums, tBuchungskreisMandantJoin, " WHERE ",
                    "[dbo].[tBuchungskreisMandant].[idBuKreisBez] = @idBuKreisBez", permissionSql,
                    string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy, " OPTION (FAST 100)");
                var stream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                stream.Initialize(sql, CommandType.Text, CommandBehavior.Default,
                    connection => new DbParameter[]
                    {
                        connection.CreateParameter("@idBuKreisBez", () => idBuKreisBez, DbType.Int32, 4, 10, 0)
                    },
                    CreateNewtBuchungskreisMandantPoco, extendedDataAction, extendedDataContext, null);
                return stream;
            }, null);
        }

        /// <summary>
        /// Connection-owning overload of the unfiltered Mandant select.
        /// </summary>
        public IEnumerable<BuchungskreisMandantPoco> GetAllBuchungskreisMandant()
        {
            return ExceptionManager.Process<IEnumerable<BuchungskreisMandantPoco>>(() =>
            {
                using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAllBuchungskreisMandant(connection);
                }
            }, Enumerable.Empty<BuchungskreisMandantPoco>());
        }

        /// <summary>
        /// With {3} and {4} empty there is no WHERE, so all Mandant rows are returned.
        /// </summary>
        public IEnumerable<BuchungskreisMandantPoco> GetAllBuchungskreisMandant(IDatabaseConnection connection)
        {
            return ExceptionManager.Process<IEnumerable<BuchungskreisMandantPoco>>(() =>
            {
                string permissionSql = GeneratePermissionSqltBuchungskreisMandant();
                string orderBy = GettBuchungskreisMandantOrderBy("");
                string sql = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}",
                    tBuchungskreisMandantDefaulSqlColums, tBuchungskreisMandantTableName, tBuchungskreisMandantJoin, "", "", permissionSql,
                    string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy);
                using (DbDataReader reader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default))
                {
                    return GetAll(reader, IstBuchungskreisMandant, CreateNewtBuchungskreisMandantPoco).ToList();
                }
            }, Enumerable.Empty<BuchungskreisMandantPoco>());
        }

        /// <summary>
        /// Streams the whole Mandant table with an empty parameter array, since the statement has
        /// no placeholders.
        /// </summary>
        public Stream GetAllBuchungskreisMandantAsStream(Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process<Stream>(() =>
            {
                string permissionSql = GeneratePermissionSqltBuchungskreisMandant();
                string orderBy = GettBuchungskreisMandantOrderBy("");
                string sql = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}",
                    tBuchungskreisMandantTableName, tBuchungskreisMandantDefaulSqlColums, tBuchungskreisMandantJoin, "", "", permissionSql,
                    string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy, " OPTION (FAST 100)");
                var stream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                stream.Initialize(sql, CommandType.Text, CommandBehavior.Default,
                    connection => new DbParameter[0],
                    CreateNewtBuchungskreisMandantPoco, extendedDataAction, extendedDataContext, null);
                return stream;
            }, null);
        }

        /// <summary>
        /// Connection-owning overload that returns the Mandant rows of one person. A person without
        /// rows gives an empty list.
        /// </summary>
        public IEnumerable<BuchungskreisMandantPoco> GetAllBuchungskreisMandantByPerson(int personId)
        {
            return ExceptionManager.Process<IEnumerable<BuchungskreisMandantPoco>>(() =>
            {
                using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAllBuchungskreisMandantByPerson(connection, personId);
                }
            }, Enumerable.Empty<BuchungskreisMandantPoco>());
        }

        /// <summary>
        /// Filters on flPersonId rather than on the key, so several rows can come back for one
        /// person. The column list, permission splice and ORDER BY handling are the same as in the
        /// key query.
        /// </summary>
        public IEnumerable<BuchungskreisMandantPoco> GetAllBuchungskreisMandantByPerson(IDatabaseConnection connection, int personId)
        {
            return ExceptionManager.Process<IEnumerable<BuchungskreisMandantPoco>>(() =>
            {
                string permissionSql = GeneratePermissionSqltBuchungskreisMandant();
                string orderBy = GettBuchungskreisMandantOrderBy("");
                string sql = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}",
                    tBuchungskreisMandantDefaulSqlColums, tBuchungskreisMandantTableName, tBuchungskreisMandantJoin, " WHERE ",
                    "[dbo].[tBuchungskreisMandant].[flPersonId] = @personId", permissionSql,
                    string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy);
                // The parameter name @personId differs from the column name, so it must match the
                // placeholder in the condition text above.
                using (DbDataReader reader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default,
                    connection.CreateParameter("@personId", () => personId, DbType.Int32, 4, 10, 0)))
                {
                    return GetAll(reader, IstBuchungskreisMandant, CreateNewtBuchungskreisMandantPoco).ToList();
                }
            }, Enumerable.Empty<BuchungskreisMandantPoco>());
        }

        /// <summary>
        /// Streaming form of the per-person query. The count statement has the WHERE but no join,
        /// and the row statement carries the join, ORDER BY and FAST 100 hint.
        /// </summary>
        public Stream GetAllBuchungskreisMandantByPersonAsStream(int personId, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process<Stream>(() =>
            {
                string permissionSql = GeneratePermissionSqltBuchungskreisMandant();
                string orderBy = GettBuchungskreisMandantOrderBy("");
                string sql = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}",
                    tBuchungskreisMandantTableName, tBuchungskreisMandantDefaulSqlColums, tBuchungskreisMandantJoin, " WHERE ",
                    "[dbo].[tBuchungskreisMandant].[flPersonId] = @personId", permissionSql,
                    string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy, " OPTION (FAST 100)");
                var stream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                stream.Initialize(sql, CommandType.Text, CommandBehavior.Default,
                    connection => new DbParameter[]
                    {
                        connection.CreateParameter("@personId", () => personId, DbType.Int32, 4, 10, 0)
                    },
                    CreateNewtBuchungskreisMandantPoco, extendedDataAction, extendedDataContext, null);
                return stream;
            }, null);
        }

        /// <summary>
        /// Same upsert scheme as for tBuchungskreis, keyed on idBuKreisBez.
        /// </summary>
        private static IDatabaseCommand CreateInsertOrUpdateCommand(IDatabaseConnection connection, BuchungskreisMandantPoco poco)
        {
            var sql = new StringBuilder();
            bool hasColumn = false;
            // The table variable holds the eight Mandant columns in default-list order, so the
            // final SELECT * passes IstBuchungskreisMandant.
            sql.Append("DECLARE @tmpTab table(");
            sql.Append("[idBuKreisBez] int");
            sql.Append(",[flBuKreisId] int");
            sql.Append(",[flPersonId] int");
            sql.Append(",[dcBezeichnung] nvarchar(255)");
            sql.Append(",[dcKurzBezeichnung] nvarchar(50)");
            sql.Append(",[dbNichtBeruecksichtigen] smallint");
            sql.Append(",[TypNichtVerwenden] smallint");
            sql.Append(",[dbVorbelegen] smallint");
            sql.Append("); ");

            // As for tBuchungskreis, a server with major version 10 or higher gets a MERGE, and
            // older ones get UPDATE plus a conditional INSERT.
            if (connection.GetDatabaseVersion().Major >= 10)
            {
                sql.Append("MERGE [dbo].[tBuchungskreisMandant] ");
                // The one-row source contains only the valid properties. Example: with
                // idBuKreisBez and flPersonId valid, it is SELECT @idBuKreisBez AS [idBuKreisBez],
                // @flPersonId AS [flPersonId].
                sql.Append("USING (SELECT ");
                if (poco.GetIsValidFast("idBuKreisBez"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("@idBuKreisBez AS [idBuKreisBez]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("flBuKreisId"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("@flBuKreisId AS [flBuKreisId]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("flPersonId"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("@flPersonId AS [flPersonId]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dcBezeichnung"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("@dcBezeichnung AS [dcBezeichnung]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dcKurzBezeichnung"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("@dcKurzBezeichnung AS [dcKurzBezeichnung]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dbNichtBeruecksichtigen"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("@dbNichtBeruecksichtigen AS [dbNichtBeruecksichtigen]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("TypNichtVerwenden"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("@TypNichtVerwenden AS [TypNichtVerwenden]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dbVorbelegen"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("@dbVorbelegen AS [dbVorbelegen]");
                    hasColumn = true;
                }
                sql.Append(") [source] ");
                // The match needs [source].[idBuKreisBez], so idBuKreisBez must be valid for the
                // MERGE to parse.
                sql.Append(" ON [dbo].[tBuchungskreisMandant].[idBuKreisBez] = [source].[idBuKreisBez]");
                sql.Append(" WHEN MATCHED");
                sql.Append(" THEN UPDATE SET ");

                // The key is excluded from SET. Without at least one other valid property the
                // UPDATE SET list would be empty.
                hasColumn = false;
                if (poco.GetIsValidFast("flBuKreisId"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[flBuKreisId] = source.[flBuKreisId]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("flPersonId"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[flPersonId] = source.[flPersonId]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dcBezeichnung"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[dcBezeichnung] = source.[dcBezeichnung]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dcKurzBezeichnung"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[dcKurzBezeichnung] = source.[dcKurzBezeichnung]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dbNichtBeruecksichtigen"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[dbNichtBeruecksichtigen] = source.[dbNichtBeruecksichtigen]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("TypNichtVerwenden"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[TypNichtVerwenden] = source.[TypNichtVerwenden]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dbVorbelegen"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[dbVorbelegen] = source.[dbVorbelegen]");
                    hasColumn = true;
                }

                // Column and VALUES lists are generated by identical checks in identical order,
                // keeping each column paired with its parameter.
                sql.Append(" WHEN NOT MATCHED THEN INSERT(");
                hasColumn = false;
                if (poco.GetIsValidFast("idBuKreisBez"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[idBuKreisBez]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("flBuKreisId"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[flBuKreisId]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("flPersonId"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[flPersonId]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dcBezeichnung"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[dcBezeichnung]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dcKurzBezeichnung"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[dcKurzBezeichnung]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dbNichtBeruecksichtigen"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[dbNichtBeruecksichtigen]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("TypNichtVerwenden"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[TypNichtVerwenden]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dbVorbelegen"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[dbVorbelegen]");
                    hasColumn = true;
                }

                sql.Append(") VALUES (");
                hasColumn = false;
                if (poco.GetIsValidFast("idBuKreisBez"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("@idBuKreisBez");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("flBuKreisId"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("@flBuKreisId");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("flPersonId"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("@flPersonId");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dcBezeichnung"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("@dcBezeichnung");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dcKurzBezeichnung"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("@dcKurzBezeichnung");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dbNichtBeruecksichtigen"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("@dbNichtBeruecksichtigen");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("TypNichtVerwenden"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("@TypNichtVerwenden");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dbVorbelegen"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("@dbVorbelegen");
                    hasColumn = true;
                }

                // COALESCE falls back to the Deleted value for the five columns marked
                // non-nullable: the key, flBuKreisId, flPersonId, dbNichtBeruecksichtigen and
                // dbVorbelegen. The two text columns and TypNichtVerwenden come from Inserted
                // only.
                sql.Append(") OUTPUT ");
                sql.Append("COALESCE(Inserted.[idBuKreisBez], Deleted.[idBuKreisBez]) AS [idBuKreisBez]");
                sql.Append(",COALESCE(Inserted.[flBuKreisId], Deleted.[flBuKreisId]) AS [flBuKreisId]");
                sql.Append(",COALESCE(Inserted.[flPersonId], Deleted.[flPersonId]) AS [flPersonId]");
                sql.Append(",Inserted.[dcBezeichnung] AS [dcBezeichnung]");
                sql.Append(",Inserted.[dcKurzBezeichnung] AS [dcKurzBezeichnung]");
                sql.Append(",COALESCE(Inserted.[dbNichtBeruecksichtigen], Deleted.[dbNichtBeruecksichtigen]) AS [dbNichtBeruecksichtigen]");
                sql.Append(",Inserted.[TypNichtVerwenden] AS [TypNichtVerwenden]");
                sql.Append(",COALESCE(Inserted.[dbVorbelegen], Deleted.[dbVorbelegen]) AS [dbVorbelegen]");
                sql.Append(" INTO @tmpTab; ");
                // Returns the captured row as the batch's only result set.
                sql.Append("SELECT * FROM @tmpTab; ");
            }
            else
            {
                // Fallback path: update the row with the given key first and capture it in
                // @tmpTab.
                sql.Append(" UPDATE [dbo].[tBuchungskreisMandant] SET ");
                hasColumn = false;
                if (poco.GetIsValidFast("flBuKreisId"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[dbo].[tBuchungskreisMandant].[flBuKreisId] = @flBuKreisId");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("flPersonId"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[dbo].[tBuchungskreisMandant].[flPersonId] = @flPersonId");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dcBezeichnung"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[dbo].[tBuchungskreisMandant].[dcBezeichnung] = @dcBezeichnung");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dcKurzBezeichnung"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[dbo].[tBuchungskreisMandant].[dcKurzBezeichnung] = @dcKurzBezeichnung");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dbNichtBeruecksichtigen"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[dbo].[tBuchungskreisMandant].[dbNichtBeruecksichtigen] = @dbNichtBeruecksichtigen");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("TypNichtVerwenden"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[dbo].[tBuchungskreisMandant].[TypNichtVerwenden] = @TypNichtVerwenden");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dbVorbelegen"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[dbo].[tBuchungskreisMandant].[dbVorbelegen] = @dbVorbelegen");
                    hasColumn = true;
                }

                sql.Append(" OUTPUT ");
                sql.Append("Inserted.[idBuKreisBez] AS [idBuKreisBez]");
                sql.Append(",Inserted.[flBuKreisId] AS [flBuKreisId]");
                sql.Append(",Inserted.[flPersonId] AS [flPersonId]");
                sql.Append(",Inserted.[dcBezeichnung] AS [dcBezeichnung]");
                sql.Append(",Inserted.[dcKurzBezeichnung] AS [dcKurzBezeichnung]");
                sql.Append(",Inserted.[dbNichtBeruecksichtigen] AS [dbNichtBeruecksichtigen]");
                sql.Append(",Inserted.[TypNichtVerwenden] AS [TypNichtVerwenden]");
                sql.Append(",Inserted.[dbVorbelegen] AS [dbVorbelegen]");
                sql.Append(" INTO @tmpTab ");
                // The key filter follows OUTPUT ... INTO, as T-SQL requires for an UPDATE.
                sql.Append(" WHERE [dbo].[tBuchungskreisMandant].[idBuKreisBez] = @idBuKreisBez");
                sql.Append("; ");
                // The INSERT runs only when the UPDATE captured no row, that is when no row with
                // this key was found.
                sql.Append(" IF 0 = (SELECT COUNT_BIG(*) FROM @tmpTab) ");
                sql.Append("INSERT INTO [dbo].[tBuchungskreisMandant](");

                hasColumn = false;
                if (poco.GetIsValidFast("idBuKreisBez"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[dbo].[tBuchungskreisMandant].[idBuKreisBez]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("flBuKreisId"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[dbo].[tBuchungskreisMandant].[flBuKreisId]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("flPersonId"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[dbo].[tBuchungskreisMandant].[flPersonId]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dcBezeichnung"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[dbo].[tBuchungskreisMandant].[dcBezeichnung]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dcKurzBezeichnung"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[dbo].[tBuchungskreisMandant].[dcKurzBezeichnung]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dbNichtBeruecksichtigen"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[dbo].[tBuchungskreisMandant].[dbNichtBeruecksichtigen]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("TypNichtVerwenden"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[dbo].[tBuchungskreisMandant].[TypNichtVerwenden]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dbVorbelegen"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("[dbo].[tBuchungskreisMandant].[dbVorbelegen]");
                    hasColumn = true;
                }

                // The inserted row is captured into the same table variable, so both outcomes are
                // returned by the final SELECT.
                sql.Append(") OUTPUT ");
                sql.Append("Inserted.[idBuKreisBez] AS [idBuKreisBez]");
                sql.Append(",Inserted.[flBuKreisId] AS [flBuKreisId]");
                sql.Append(",Inserted.[flPersonId] AS [flPersonId]");
                sql.Append(",Inserted.[dcBezeichnung] AS [dcBezeichnung]");
                sql.Append(",Inserted.[dcKurzBezeichnung] AS [dcKurzBezeichnung]");
                sql.Append(",Inserted.[dbNichtBeruecksichtigen] AS [dbNichtBeruecksichtigen]");
                sql.Append(",Inserted.[TypNichtVerwenden] AS [TypNichtVerwenden]");
                sql.Append(",Inserted.[dbVorbelegen] AS [dbVorbelegen]");
                sql.Append(" INTO @tmpTab ");
                sql.Append("VALUES (");

                hasColumn = false;
                if (poco.GetIsValidFast("idBuKreisBez"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("@idBuKreisBez");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("flBuKreisId"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("@flBuKreisId");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("flPersonId"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("@flPersonId");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dcBezeichnung"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("@dcBezeichnung");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dcKurzBezeichnung"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("@dcKurzBezeichnung");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dbNichtBeruecksichtigen"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("@dbNichtBeruecksichtigen");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("TypNichtVerwenden"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("@TypNichtVerwenden");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dbVorbelegen"))
                {
                    sql.Append(hasColumn ? ", " : "");
                    sql.Append("@dbVorbelegen");
                    hasColumn = true;
                }
                sql.Append("); ");
                sql.Append("SELECT * FROM @tmpTab;");
            }

            // Parameters exist only for the valid properties. The three int ones use 4/10/0, the
            // texts 255 or 50, and the three smallints 2/5/0.
            var parameters = new List<DbParameter>();
            if (poco.GetIsValidFast("idBuKreisBez"))
            {
                parameters.Add(connection.CreateParameter("@idBuKreisBez", DbType.Int32, 4, 10, 0));
            }
            if (poco.GetIsValidFast("flBuKreisId"))
            {
                parameters.Add(connection.CreateParameter("@flBuKreisId", DbType.Int32, 4, 10, 0));
            }
            if (poco.GetIsValidFast("flPersonId"))
            {
                parameters.Add(connection.CreateParameter("@flPersonId", DbType.Int32, 4, 10, 0));
            }
            if (poco.GetIsValidFast("dcBezeichnung"))
            {
                parameters.Add(connection.CreateParameter("@dcBezeichnung", DbType.String, 255, 0, 0));
            }
            if (poco.GetIsValidFast("dcKurzBezeichnung"))
            {
                parameters.Add(connection.CreateParameter("@dcKurzBezeichnung", DbType.String, 50, 0, 0));
            }
            if (poco.GetIsValidFast("dbNichtBeruecksichtigen"))
            {
                parameters.Add(connection.CreateParameter("@dbNichtBeruecksichtigen", DbType.Int16, 2, 5, 0));
            }
            if (poco.GetIsValidFast("TypNichtVerwenden"))
            {
                parameters.Add(connection.CreateParameter("@TypNichtVerwenden", DbType.Int16, 2, 5, 0));
            }
            if (poco.GetIsValidFast("dbVorbelegen"))
            {
                parameters.Add(connection.CreateParameter("@dbVorbelegen", DbType.Int16, 2, 5, 0));
            }
            // Returned unprepared and without values; the caller prepares it and then sets the
            // values.
            return connection.CreateCommand(sql.ToString(), CommandType.Text, parameters.ToArray());
        }

        /// <summary>
        /// Upserts one Mandant row on a new connection and returns the resulting row, or null when
        /// none comes back.
        /// </summary>
        public BuchungskreisMandantPoco InsertOrUpdateBuchungskreisMandant(BuchungskreisMandantPoco poco)
        {
            return InsertOrUpdatePreparedBuchungskreisMandant(poco.AsEnumerable()).FirstOrDefault();
        }

        /// <summary>
        /// FirstOrDefault drives the lazy inner iterator through its one poco; ending enumeration
        /// there runs its finally block.
        /// </summary>
        public BuchungskreisMandantPoco InsertOrUpdateBuchungskreisMandant(IDatabaseConnection connection, BuchungskreisMandantPoco poco)
        {
            return InsertOrUpdatePreparedBuchungskreisMandant(connection, poco.AsEnumerable()).FirstOrDefault();
        }

        /// <summary>
        /// ToList runs every upsert before the using block disposes the connection, which the lazy
        /// inner method needs.
        /// </summary>
        public IEnumerable<BuchungskreisMandantPoco> InsertOrUpdatePreparedBuchungskreisMandant(IEnumerable<BuchungskreisMandantPoco> pocos)
        {
            using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
            {
                return InsertOrUpdatePreparedBuchungskreisMandant(connection, pocos).ToList();
            }
        }

        /// <summary>
        /// This is a lazy iterator: nothing runs until it is enumerated. The prepared command is
        /// built from each poco, and the last one is disposed in the finally block, even when
        /// enumeration stops early.
        /// </summary>
        public IEnumerable<BuchungskreisMandantPoco> InsertOrUpdatePreparedBuchungskreisMandant(IDatabaseConnection connection, IEnumerable<BuchungskreisMandantPoco> pocos)
        {
            // Keeps the current command reachable for disposal between iterations and in the
            // finally block.
            IDatabaseCommand preparedCommand = null;
            try
            {
                foreach (BuchungskreisMandantPoco poco in pocos)
                {
                    // Each poco can mark different properties valid and so needs its own SQL text;
                    // the command of the previous poco is released first.
                    if (preparedCommand != null)
                    {
                        preparedCommand.Dispose();
                    }
                    preparedCommand = CreateInsertOrUpdateCommand(connection, poco);
                    // Prepare comes before the values are assigned through the indexer.
                    preparedCommand.Prepare();

                    // Only parameters that CreateInsertOrUpdateCommand declared for this poco are
                    // assigned.
                    if (poco.GetIsValidFast("idBuKreisBez"))
                    {
                        preparedCommand["@idBuKreisBez"] = poco.idBuKreisBez;
                    }
                    if (poco.GetIsValidFast("flBuKreisId"))
                    {
                        preparedCommand["@flBuKreisId"] = poco.flBuKreisId;
                    }
                    if (poco.GetIsValidFast("flPersonId"))
                    {
                        preparedCommand["@flPersonId"] = poco.flPersonId;
                    }
                    if (poco.GetIsValidFast("dcBezeichnung"))
                    {
                        preparedCommand["@dcBezeichnung"] = poco.dcBezeichnung;
                    }
                    if (poco.GetIsValidFast("dcKurzBezeichnung"))
                    {
                        preparedCommand["@dcKurzBezeichnung"] = poco.dcKurzBezeichnung;
                    }
                    if (poco.GetIsValidFast("dbNichtBeruecksichtigen"))
                    {
                        preparedCommand["@dbNichtBeruecksichtigen"] = poco.dbNichtBeruecksichtigen;
                    }
                    if (poco.GetIsValidFast("TypNichtVerwenden"))
                    {
                        preparedCommand["@TypNichtVerwenden"] = poco.TypNichtVerwenden;
                    }
                    if (poco.GetIsValidFast("dbVorbelegen"))
                    {
                        preparedCommand["@dbVorbelegen"] = poco.dbVorbelegen;
                    }

                    // The reader's only rows come from the final SELECT on @tmpTab.
                    using (DbDataReader dbDataReader = connection.ExecuteReader(preparedCommand))
                    {
                        // The rows are buffered before the first yield, so the reader is fully
                        // read before control returns to the caller.
                        foreach (BuchungskreisMandantPoco result in GetAll(dbDataReader, IstBuchungskreisMandant, CreateNewtBuchungskreisMandantPoco).ToList())
                        {
                            yield return result;
                        }
                    }
                }
            }
            finally
            {
                if (preparedCommand != null)
                {
                    preparedCommand.Dispose();
                }
            }
        }

        /// <summary>
        /// Deletes Mandant rows on a new connection that is disposed once all deletes have been
        /// issued.
        /// </summary>
        public void DeletePreparedBuchungskreisMandant(IEnumerable<BuchungskreisMandantPoco> pocos)
        {
            using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
            {
                DeletePreparedBuchungskreisMandant(connection, pocos);
            }
        }

        /// <summary>
        /// Deletes Mandant rows by idBuKreisBez only, reusing one prepared command for every poco.
        /// The other properties are ignored, and missing keys are not reported.
        /// </summary>
        public void DeletePreparedBuchungskreisMandant(IDatabaseConnection connection, IEnumerable<BuchungskreisMandantPoco> pocos)
        {
            string sql = "DELETE FROM [dbo].[tBuchungskreisMandant]  \r\n                           WHERE [dbo].[tBuchungskreisMandant].[idBuKreisBez] = @idBuKreisBez\r\n                            ";
            using (IDatabaseCommand preparedCommand = connection.CreateCommand(sql, CommandType.Text, new DbParameter[] { connection.CreateParameter("@idBuKreisBez", DbType.Int32, 4, 10, 0) }))
            {
                preparedCommand.Prepare();
                pocos.AllExecute(p =>
                {
                    preparedCommand["@idBuKreisBez"] = p.idBuKreisBez;
                    connection.ExecuteNonQuery(preparedCommand);
                });
            }
        }

        /// <summary>
        /// Opens a connection just for the Mandant id request.
        /// </summary>
        public int? GetLookupIdBuchungskreisMandant(bool startTransaction)
        {
            using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
            {
                return GetLookupIdBuchungskreisMandant(connection, startTransaction);
            }
        }

        /// <summary>
        /// Requests an id for tBuchungskreisMandant; the bare table name is passed as the procedure
        /// argument.
        /// </summary>
        public int? GetLookupIdBuchungskreisMandant(IDatabaseConnection connection, bool startTransaction)
        {
            return GetLookupId(connection, "tBuchungskreisMandant", startTransaction);
        }

        #endregion

        /// <summary>
        /// Callback passed to DatabaseConditionCreator by both filter methods, with a property
        /// name, its condition parameter and the connection. The base returns false for every
        /// property; an override can recognise particular names and return true.
        /// </summary>
        protected virtual bool SetCustomConditionParameter(string propertyName, ConditionParameter conditionParameter, IDatabaseConnection connection)
        {
            return false;
        }

        private int? GetLookupId(IDatabaseConnection connection, string tableName, bool startTransaction)
        {
            string procedureName = "sp10it_get_id";
            // The output is later read by index, so @newId must stay the second element of this
            // array.
            var parameters = new DbParameter[]
            {
                connection.CreateParameter("@tableName", () => tableName),
                connection.CreateParameter("@newId", DbType.Int32, ParameterDirection.Output),
                connection.CreateParameter("@bStartTrans", () => startTransaction)
            };
            // The output parameter's Value is available only after ExecuteNonQuery has completed,
            // so it is read afterwards.
            connection.ExecuteNonQuery(procedureName, CommandType.StoredProcedure, parameters);

            int newId = Convert.ToInt32(parameters[1].Value);
            // Example: an output of 42 is returned as 42, while -1 becomes null.
            if (newId == -1)
            {
                return null;
            }
            return newId;
        }

        /// <summary>
        /// Private watcher for tBuchungskreis that WatcherBase drives through its Sql and Fill
        /// overrides. The row factory is passed in from the outer instance, because a nested class
        /// can reach the outer class's static members but not its instance methods without a
        /// reference.
        /// </summary>
        private class BuchungskreisWatcher : WatcherBase<BuchungskreisPoco>
        {
            /// <summary>
            /// Row factory of the data layer that created this watcher, bound to that instance.
            /// </summary>
            private readonly Func<DbDataReader, BuchungskreisPoco> _CreateNew;

            public BuchungskreisWatcher(IServiceLocator serviceLocator, Func<DbDataReader, BuchungskreisPoco> createNew)
                : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            /// <summary>
            /// Always selects all nine default columns from the bare table, with no join,
            /// permission text or ORDER BY, so Fill's layout check passes.
            /// </summary>
            protected override string Sql
            {
                get { return string.Format("SELECT {0} FROM {1}", tBuchungskreisDefaulSqlColums, tBuchungskreisTableName); }
            }

            /// <summary>
            /// Returns GetAll's lazy sequence, so the reader has to stay open while the result is
            /// enumerated.
            /// </summary>
            protected override IEnumerable<BuchungskreisPoco> Fill(DbDataReader dbDataReader)
            {
                return GetAll(dbDataReader, IstBuchungskreis, _CreateNew);
            }
        }

        /// <summary>
        /// Private watcher for tBuchungskreisMandant, built the same way with the Mandant query,
        /// layout check and factory.
        /// </summary>
        private class BuchungskreisMandantWatcher : WatcherBase<BuchungskreisMandantPoco>
        {
            /// <summary>
            /// Full-row Mandant factory supplied by the creating data layer instance.
            /// </summary>
            private readonly Func<DbDataReader, BuchungskreisMandantPoco> _CreateNew;

            public BuchungskreisMandantWatcher(IServiceLocator serviceLocator, Func<DbDataReader, BuchungskreisMandantPoco> createNew)
                : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                // Selects the eight default Mandant columns from the bare table, without join or
                // filter.
                get { return string.Format("SELECT {0} FROM {1}", tBuchungskreisMandantDefaulSqlColums, tBuchungskreisMandantTableName); }
            }

            protected override IEnumerable<BuchungskreisMandantPoco> Fill(DbDataReader dbDataReader)
            {
                // Reads only result sets passing IstBuchungskreisMandant; the sequence is lazy and
                // depends on the reader staying open.
                return GetAll(dbDataReader, IstBuchungskreisMandant, _CreateNew);
            }
        }
    }
}
