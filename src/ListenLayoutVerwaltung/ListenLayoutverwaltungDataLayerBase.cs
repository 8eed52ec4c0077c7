/*
 * Reads and writes rows of the [dbo].[SYSt_ListenLayoutVerwaltung] table as
 * ListenLayoutVerwaltungPoco objects through the framework's IDatabaseConnection. Reads build SQL
 * text from a column list, an overridable join and order-by hook and an optional filter condition,
 * then map reader rows to POCOs, either fully or only for the properties a template marks valid.
 * List methods copy rows into a list before the connection is disposed, while stream methods hand
 * query text and parameter callbacks to an AsyncSerializePocoStream. Writes build one MERGE batch
 * per POCO, or an UPDATE followed by a guarded INSERT on older servers, and return the row
 * captured in a table variable.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

using Microsoft.Practices.ServiceLocation;

using Daltetec.Pelriro.Shared.Core.Allgemein;
using Daltetec.Framework.Shared.Core.Encryption;
using Daltetec.Pelriro.Server.Core.DataLayerInterfaces;
using Daltetec.Pelriro.Server.Core.DataLayerInterfaces.Allgemein;
using Daltetec.Framework.Server.Core.DataLayerInterfaces;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Shared.Core.BasicServices;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using Daltetec.Framework.Server.Core.Infrastructure.CallContext;

namespace Daltetec.Pelriro.Server.Modules.Allgemein.ListenLayoutVerwaltung
{
    public abstract class ListenLayoutVerwaltungDataLayerBase
    {

        #region Constants

        // The ListenLayoutVerwaltung default column list string
        protected const string SYSt_ListenLayoutVerwaltungDefaulSqlColums = @" 
                            [dbo].[SYSt_ListenLayoutVerwaltung].[SYSt_ListenLayoutVerwaltung_Id]
                            ,[dbo].[SYSt_ListenLayoutVerwaltung].[AS_Id]
                            ,[dbo].[SYSt_ListenLayoutVerwaltung].[DokV_Id]
                            ,[dbo].[SYSt_ListenLayoutVerwaltung].[ErstelltDurch]
                            ,[dbo].[SYSt_ListenLayoutVerwaltung].[BearbeitetDurch]
                            ,[dbo].[SYSt_ListenLayoutVerwaltung].[SYSt_Principal_Id]
                            ,[dbo].[SYSt_ListenLayoutVerwaltung].[Titel]
                            ,[dbo].[SYSt_ListenLayoutVerwaltung].[ErstelltAm]
                            ,[dbo].[SYSt_ListenLayoutVerwaltung].[BearbeitetAm]
                            ,[dbo].[SYSt_ListenLayoutVerwaltung].[Einstellungen]
                            ,[dbo].[SYSt_ListenLayoutVerwaltung].[RowVersion]
                      ";

        // The data table name string
        protected const string SYSt_ListenLayoutVerwaltungTableName = "[dbo].[SYSt_ListenLayoutVerwaltung]";

        #endregion

        #region Properties

        /// <summary>
        /// Get the server database connections manager
        /// </summary>
        protected IDatabaseConnectionsManager DatabaseConnectionsManager
        {
            get;
            private set;
        }

        /// <summary>
        /// Get the server exception manager
        /// </summary>
        protected IExceptionManager ExceptionManager
        {
            get;
            private set;
        }

        /// <summary>
        /// The service locator
        /// </summary>
        protected IServiceLocator ServiceLocator
        {
            get;
            private set;
        }

        #endregion

        #region Constructors

        // Constructor
        protected ListenLayoutVerwaltungDataLayerBase(IServiceLocator serviceLocator, IDatabaseConnectionsManager databaseConnectionsManager, IExceptionManager exceptionManager)
        {
            // Stores the dependencies as given, with no null checks. DatabaseConnectionsManager is
            // used only by the overloads that open their own connection. ExceptionManager wraps
            // the read methods, and ServiceLocator supplies the stream objects and is handed to
            // each watcher.
            ServiceLocator = serviceLocator;
            DatabaseConnectionsManager = databaseConnectionsManager;
            ExceptionManager = exceptionManager;
        }

        #endregion

        #region Data fetch methods
        /// <summary>
        /// Get all records in a result set
        /// </summary>
        protected static IEnumerable<T> GetAll<T>(DbDataReader dbDataReader, Predicate<DbDataReader> isResult, Func<DbDataReader, T> func)
        {
            // Walks every result set of the reader. A do-while is used because ExecuteReader
            // leaves the reader on its first result set, which must be read before NextResult is
            // ever called. The method is an iterator, so nothing is read until the caller
            // enumerates it, and the reader must still be open at that time.
            do
            {
                // A result set whose shape fails isResult is skipped without reading a row. Inside
                // a do-while, continue jumps to the loop condition, so NextResult still moves on
                // to the next set. For example, a one-column COUNT_BIG(*) set fails
                // IsSYSt_ListenLayoutVerwaltung, which needs more than ten fields.
                if (!isResult(dbDataReader))
                    continue;

                while (dbDataReader.Read())
                {
                    // func runs once per row while the reader sits on that row. It must read
                    // columns only and not call Read itself, or rows would be passed over.
                    yield return func(dbDataReader);
                }
            }
            while (dbDataReader.NextResult());
        }

        /// <summary>
        /// Performs the same walk as GetAll but with no shape check. Template queries select only
        /// the columns the template marks valid, so they would fail IsSYSt_ListenLayoutVerwaltung,
        /// which demands all eleven names. Every row of every result set is mapped with the same
        /// template handed on to func.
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

        #endregion

        #region Internal adapters

        /// <summary>
        /// The join statement for the complete data layer generated SYSt_ListenLayoutVerwaltung queries.
        /// </summary>
        protected virtual string SYSt_ListenLayoutVerwaltungJoin
        {
            // Empty by default, so generated queries read from the table alone. An override's text
            // is placed directly after the table name and before any WHERE clause. It must
            // therefore begin with a space, since nothing separates it from the closing bracket of
            // the table name.
            get { return ""; }
        }

        /// <summary>
        /// Returns its argument unchanged, and every caller in this class passes an empty string,
        /// so no ORDER BY is emitted unless an override returns text. Callers add the " ORDER BY "
        /// keyword themselves, so an override returns only the sort list, for example "[Titel]".
        /// </summary>
        protected virtual string GetSYSt_ListenLayoutVerwaltungOrderBy(string orderBy)
        {
            return orderBy;
        }

        /// <summary>
        /// Create new POCO object with for the SYSt_ListenLayoutVerwaltung data set
        /// </summary>
        protected ListenLayoutVerwaltungPoco CreateNewSYSt_ListenLayoutVerwaltungPoco(DbDataReader dbDataReader)
        {
            // Reads all eleven columns by name, so the reader must carry every column of the
            // default list. AS_Id, BearbeitetDurch, SYSt_Principal_Id and BearbeitetAm use the
            // nullable getters, which matches the columns marked IsNullable in the column
            // information further down.
            return new ListenLayoutVerwaltungPoco()
            {
                SYSt_ListenLayoutVerwaltung_Id = dbDataReader.GetGuid("SYSt_ListenLayoutVerwaltung_Id")
                            ,AS_Id = dbDataReader.GetNullableInt32("AS_Id")
                            ,DokV_Id = dbDataReader.GetInt32("DokV_Id")
                            ,ErstelltDurch = dbDataReader.GetGuid("ErstelltDurch")
                            ,BearbeitetDurch = dbDataReader.GetNullableGuid("BearbeitetDurch")
                            ,SYSt_Principal_Id = dbDataReader.GetNullableGuid("SYSt_Principal_Id")
                            ,Titel = dbDataReader.GetString("Titel")
                            ,ErstelltAm = dbDataReader.GetDateTime("ErstelltAm")
                            ,BearbeitetAm = dbDataReader.GetNullableDateTime("BearbeitetAm")
                            ,Einstellungen = dbDataReader.GetString("Einstellungen")
                            ,RowVersion = dbDataReader.GetBinary("RowVersion")
                            
                
            };
        }

        /// <summary>
        /// Create new POCO object with for the SYSt_ListenLayoutVerwaltung data set
        /// </summary>
        protected ListenLayoutVerwaltungPoco CreateNewSYSt_ListenLayoutVerwaltungPocoByTemplate(DbDataReader dbDataReader, ListenLayoutVerwaltungPoco template)
        {
            // A template without ValidProperties carries no column selection, so it falls through
            // to the full mapping at the end. Otherwise only valid properties are read, and the
            // rest keep their defaults in the new POCO. This selection must mirror
            // GetSYSt_ListenLayoutVerwaltungDefaulSqlColumsFromTemplate exactly, because the query
            // holds only the template's columns and reading any other column by name would not
            // find it.
            if (template != null && template.ValidProperties != null)
            {
                var poco = new ListenLayoutVerwaltungPoco();

                if (template.GetIsValidFast("SYSt_ListenLayoutVerwaltung_Id"))
                {
                    poco.SYSt_ListenLayoutVerwaltung_Id = dbDataReader.GetGuid("SYSt_ListenLayoutVerwaltung_Id");
                }
                if (template.GetIsValidFast("AS_Id"))
                {
                    poco.AS_Id = dbDataReader.GetNullableInt32("AS_Id");
                }
                if (template.GetIsValidFast("DokV_Id"))
                {
                    poco.DokV_Id = dbDataReader.GetInt32("DokV_Id");
                }
                if (template.GetIsValidFast("ErstelltDurch"))
                {
                    poco.ErstelltDurch = dbDataReader.GetGuid("ErstelltDurch");
                }
                if (template.GetIsValidFast("BearbeitetDurch"))
                {
                    poco.BearbeitetDurch = dbDataReader.GetNullableGuid("BearbeitetDurch");
                }
                if (template.GetIsValidFast("SYSt_Principal_Id"))
                {
                    poco.SYSt_Principal_Id = dbDataReader.GetNullableGuid("SYSt_Principal_Id");
                }
                if (template.GetIsValidFast("Titel"))
                {
                    poco.Titel = dbDataReader.GetString("Titel");
                }
                if (template.GetIsValidFast("ErstelltAm"))
                {
                    poco.ErstelltAm = dbDataReader.GetDateTime("ErstelltAm");
                }
                if (template.GetIsValidFast("BearbeitetAm"))
                {
                    poco.BearbeitetAm = dbDataReader.GetNullableDateTime("BearbeitetAm");
                }
                if (template.GetIsValidFast("Einstellungen"))
                {
                    poco.Einstellungen = dbDataReader.GetString("Einstellungen");
                }
                if (template.GetIsValidFast("RowVersion"))
                {
                    poco.RowVersion = dbDataReader.GetBinary("RowVersion");
                }


                // The template is only queried through GetIsValidFast and is never filled; each
                // row gets its own new POCO.
                return poco;
            }

            // Reached when the template is null or has no ValidProperties. The column builder
            // picks the full default list for the same template, so the full mapping fits the
            // selected columns.
            return CreateNewSYSt_ListenLayoutVerwaltungPoco(dbDataReader);
        }

        /// <summary>
        /// Create needed data columns string for the SYSt_ListenLayoutVerwaltung data set
        /// </summary>
        protected static string GetSYSt_ListenLayoutVerwaltungDefaulSqlColumsFromTemplate(ListenLayoutVerwaltungPoco template)
        {
            // Uses the same test as the template mapper, so a given template chooses the same
            // columns here as there.
            if (template != null && template.ValidProperties != null)
            {
                var columnBuilder = new StringBuilder();

                // Each selected column is qualified with the table name, so it stays unambiguous
                // when an overriding join brings in other tables that have columns of the same
                // name.
                var TableName = SYSt_ListenLayoutVerwaltungTableName;
                

                if (template.GetIsValidFast("SYSt_ListenLayoutVerwaltung_Id"))
                {
                    columnBuilder.AppendFormat("{0}.[{1}],", TableName, "SYSt_ListenLayoutVerwaltung_Id" );
                }

                if (template.GetIsValidFast("AS_Id"))
                {
                    columnBuilder.AppendFormat("{0}.[{1}],", TableName, "AS_Id" );
                }

                if (template.GetIsValidFast("DokV_Id"))
                {
                    columnBuilder.AppendFormat("{0}.[{1}],", TableName, "DokV_Id" );
                }

                if (template.GetIsValidFast("ErstelltDurch"))
                {
                    columnBuilder.AppendFormat("{0}.[{1}],", TableName, "ErstelltDurch" );
                }

                if (template.GetIsValidFast("BearbeitetDurch"))
                {
                    columnBuilder.AppendFormat("{0}.[{1}],", TableName, "BearbeitetDurch" );
                }

                if (template.GetIsValidFast("SYSt_Principal_Id"))
                {
                    columnBuilder.AppendFormat("{0}.[{1}],", TableName, "SYSt_Principal_Id" );
                }

                if (template.GetIsValidFast("Titel"))
                {
                    columnBuilder.AppendFormat("{0}.[{1}],", TableName, "Titel" );
                }

                if (template.GetIsValidFast("ErstelltAm"))
                {
                    columnBuilder.AppendFormat("{0}.[{1}],", TableName, "ErstelltAm" );
                }

                if (template.GetIsValidFast("BearbeitetAm"))
                {
                    columnBuilder.AppendFormat("{0}.[{1}],", TableName, "BearbeitetAm" );
                }

                if (template.GetIsValidFast("Einstellungen"))
                {
                    columnBuilder.AppendFormat("{0}.[{1}],", TableName, "Einstellungen" );
                }

                if (template.GetIsValidFast("RowVersion"))
                {
                    columnBuilder.AppendFormat("{0}.[{1}],", TableName, "RowVersion" );
                }


                // Every appended entry ends in a comma, so the last one has to go. For example,
                // with only SYSt_ListenLayoutVerwaltung_Id and Titel valid, the builder holds
                // "[dbo].[SYSt_ListenLayoutVerwaltung].[SYSt_ListenLayoutVerwaltung_Id],[dbo].[SYSt_ListenLayoutVerwaltung].[Titel],"
                // and the Remove below cuts the final comma.
                var columns = columnBuilder.ToString().Trim();

                if (columns.Length > 0 && columns.EndsWith(","))
                {
                    columns = columns.Remove(columns.Length - 1);
                }

                return columns;
            }

            // Without a usable template the full eleven-column constant is returned, and its order
            // matches IsSYSt_ListenLayoutVerwaltung.
            return SYSt_ListenLayoutVerwaltungDefaulSqlColums;
        }

        /// <summary>
        /// Check if the current row in the DbDataReader is a valid SYSt_ListenLayoutVerwaltung data set
        /// </summary>
        protected static bool IsSYSt_ListenLayoutVerwaltung(DbDataReader dbDataReader)
        {
            // Checks the shape of the current result set, not a row: there must be more than ten
            // fields, and names 0 through 10 must match the default column list in exact order.
            // Columns after RowVersion do not matter. Any reordering, or a template's partial
            // list, fails the check and makes GetAll skip the whole result set. SQL Server reports
            // the bare column name even for table-qualified selects, which is why the names
            // compare without brackets.
            return (10 < dbDataReader.FieldCount
                && dbDataReader.GetName(0) == "SYSt_ListenLayoutVerwaltung_Id"
                && dbDataReader.GetName(1) == "AS_Id"
                && dbDataReader.GetName(2) == "DokV_Id"
                && dbDataReader.GetName(3) == "ErstelltDurch"
                && dbDataReader.GetName(4) == "BearbeitetDurch"
                && dbDataReader.GetName(5) == "SYSt_Principal_Id"
                && dbDataReader.GetName(6) == "Titel"
                && dbDataReader.GetName(7) == "ErstelltAm"
                && dbDataReader.GetName(8) == "BearbeitetAm"
                && dbDataReader.GetName(9) == "Einstellungen"
                && dbDataReader.GetName(10) == "RowVersion"
                );
        }

        #endregion

        #region Watchers

        /// <summary>
        /// Watcher for the SYSt_ListenLayoutVerwaltung table
        /// </summary>
        private class ListenLayoutVerwaltungWatcher : WatcherBase<ListenLayoutVerwaltungPoco>
        {
            /// <summary>
            /// Holds the row mapper supplied by the outer instance. The nested class has no
            /// reference to an outer instance, so it cannot call the instance method
            /// CreateNewSYSt_ListenLayoutVerwaltungPoco directly.
            /// </summary>
            private Func<DbDataReader, ListenLayoutVerwaltungPoco> _CreateNew;

            public ListenLayoutVerwaltungWatcher(IServiceLocator serviceLocator, Func<DbDataReader, ListenLayoutVerwaltungPoco> createNew)
                : base(serviceLocator)
            {
                _CreateNew = createNew;
            }

            protected override string Sql
            {
                // Selects every row with all eleven columns, using no join, filter or order, so
                // the watcher's query does not depend on the outer class's overrides.
                get { return string.Format("SELECT {0} FROM {1}", ListenLayoutVerwaltungDataLayerBase.SYSt_ListenLayoutVerwaltungDefaulSqlColums, SYSt_ListenLayoutVerwaltungTableName); }
            }

            protected override IEnumerable<ListenLayoutVerwaltungPoco> Fill(DbDataReader dbDataReader)
            {
                // Uses the shape check, so only result sets carrying the full column list are
                // mapped.
                return GetAll<ListenLayoutVerwaltungPoco>(dbDataReader, ListenLayoutVerwaltungDataLayerBase.IsSYSt_ListenLayoutVerwaltung, _CreateNew);
            }
        }

        /// <summary>
        /// Create a watcher for the SYSt_ListenLayoutVerwaltung table
        /// </summary>
        public WatcherBase<ListenLayoutVerwaltungPoco> CreateListenLayoutVerwaltungWatcher()
        {
            // Each call returns a new watcher. The method group binds this instance, so watched
            // rows are mapped the same way as in the non-template read methods.
            return new ListenLayoutVerwaltungWatcher(ServiceLocator, CreateNewSYSt_ListenLayoutVerwaltungPoco);
        }

        #endregion

        #region Database table column informations

        /// <summary>
        /// Caches the column metadata. It is created on the first read of the property below and
        /// reused by every later filter condition on this instance.
        /// </summary>
        private IDatabaseTableColumnInformation _SYSt_ListenLayoutVerwaltungDatabaseTableColumnInformation;

        /// <summary>
        /// Gets the database table column information for it's the database table with the name SYSt_ListenLayoutVerwaltung
        /// </summary>
        public IDatabaseTableColumnInformation GetSYSt_ListenLayoutVerwaltungDatabaseTableColumnInformation
        {
            get
            {
                // Built once, on first access, and then kept for the lifetime of this data layer
                // instance.
                if (_SYSt_ListenLayoutVerwaltungDatabaseTableColumnInformation == null)
                {
                    _SYSt_ListenLayoutVerwaltungDatabaseTableColumnInformation = new DatabaseTableColumnInformation();
                    _SYSt_ListenLayoutVerwaltungDatabaseTableColumnInformation.TableName = SYSt_ListenLayoutVerwaltungTableName;

                    //
                    // Columns for table SYSt_ListenLayoutVerwaltung
                    //
                    _SYSt_ListenLayoutVerwaltungDatabaseTableColumnInformation.Columns.Add("SYSt_ListenLayoutVerwaltung_Id", new DatabaseColumnInformation() { ColumnName = "[SYSt_ListenLayoutVerwaltung_Id]", DataType = DbType.Guid, IsNullable = false, SqlDataType = SqlDbType.UniqueIdentifier });
                    // Dictionary keys are the bare property names that GetIsValidFast also uses,
                    // while ColumnName carries the bracketed SQL name. DataType and SqlDataType
                    // pair the .NET type with the SQL Server type; for example, Titel is VarChar
                    // while Einstellungen is NVarChar.
                    _SYSt_ListenLayoutVerwaltungDatabaseTableColumnInformation.Columns.Add("AS_Id", new DatabaseColumnInformation() { ColumnName = "[AS_Id]", DataType = DbType.Int32, IsNullable = true, SqlDataType = SqlDbType.Int });
                    _SYSt_ListenLayoutVerwaltungDatabaseTableColumnInformation.Columns.Add("DokV_Id", new DatabaseColumnInformation() { ColumnName = "[DokV_Id]", DataType = DbType.Int32, IsNullable = false, SqlDataType = SqlDbType.Int });
                    _SYSt_ListenLayoutVerwaltungDatabaseTableColumnInformation.Columns.Add("ErstelltDurch", new DatabaseColumnInformation() { ColumnName = "[ErstelltDurch]", DataType = DbType.Guid, IsNullable = false, SqlDataType = SqlDbType.UniqueIdentifier });
                    _SYSt_ListenLayoutVerwaltungDatabaseTableColumnInformation.Columns.Add("BearbeitetDurch", new DatabaseColumnInformation() { ColumnName = "[BearbeitetDurch]", DataType = DbType.Guid, IsNullable = true, SqlDataType = SqlDbType.UniqueIdentifier });
                    _SYSt_ListenLayoutVerwaltungDatabaseTableColumnInformation.Columns.Add("SYSt_Principal_Id", new DatabaseColumnInformation() { ColumnName = "[SYSt_Principal_Id]", DataType = DbType.Guid, IsNullable = true, SqlDataType = SqlDbType.UniqueIdentifier });
                    _SYSt_ListenLayoutVerwaltungDatabaseTableColumnInformation.Columns.Add("Titel", new DatabaseColumnInformation() { ColumnName = "[Titel]", DataType = DbType.String, IsNullable = false, SqlDataType = SqlDbType.VarChar });
                    _SYSt_ListenLayoutVerwaltungDatabaseTableColumnInformation.Columns.Add("ErstelltAm", new DatabaseColumnInformation() { ColumnName = "[ErstelltAm]", DataType = DbType.DateTime, IsNullable = false, SqlDataType = SqlDbType.DateTime });
                    _SYSt_ListenLayoutVerwaltungDatabaseTableColumnInformation.Columns.Add("BearbeitetAm", new DatabaseColumnInformation() { ColumnName = "[BearbeitetAm]", DataType = DbType.DateTime, IsNullable = true, SqlDataType = SqlDbType.DateTime });
                    _SYSt_ListenLayoutVerwaltungDatabaseTableColumnInformation.Columns.Add("Einstellungen", new DatabaseColumnInformation() { ColumnName = "[Einstellungen]", DataType = DbType.String, IsNullable = false, SqlDataType = SqlDbType.NVarChar });
                    // RowVersion is described as a SQL Server timestamp, also called rowversion,
                    // which the server sets on every insert and update. That is why the write
                    // batch below never assigns it and only compares against it.
                    _SYSt_ListenLayoutVerwaltungDatabaseTableColumnInformation.Columns.Add("RowVersion", new DatabaseColumnInformation() { ColumnName = "[RowVersion]", DataType = DbType.Binary, IsNullable = false, SqlDataType = SqlDbType.Timestamp });
                }

                return _SYSt_ListenLayoutVerwaltungDatabaseTableColumnInformation;
            }
        }

        #endregion

        #region Table methods

        /// <summary>
        /// Generate permission checked custom sql for the table SYSt_ListenLayoutVerwaltung.
        /// </summary>
        private string GeneratePermissionSqlSYSt_ListenLayoutVerwaltung()
        {
           // Returns an empty string, so permissionSql adds nothing to any query built here. In
           // the filter condition builder it leaves a non-empty condition unchanged and turns an
           // empty one into null.
           return string.Empty;
        }

        /// <summary>
        /// Get the SYSt_ListenLayoutVerwaltung filter conditions for use on data layer level.
        /// </summary>
        public DatabaseConditionResult GetListenLayoutVerwaltungFilterCondition(IDatabaseConnection connection, ListenLayoutVerwaltungPoco filterTemplate, bool includePermissions = true)
        {
            //
            // If no filter template is set, no condition will generated
            //
            if (filterTemplate == null)
                return null;

            //
            // If the filter template has no valid filter conditions set, no condition will generated
            //
            var filterConditions = filterTemplate as IFilterConditions;
            // Only templates that implement IFilterConditions carry conditions. Any other object
            // yields null, which the read methods treat as no WHERE clause.
            if (filterConditions == null)
                return null;

            //
            // The filter conditions are not empty, create a database condition from them.
            //
            var conditionResult = DatabaseConditionCreator.CreateDatabaseCondition(
                filterConditions.FilterConditions,
                GetSYSt_ListenLayoutVerwaltungDatabaseTableColumnInformation,
                connection,
                SetCustomConditionParameter);

            // A null result from the condition creator likewise means no WHERE clause and no
            // parameters.
            if (conditionResult == null)
                return null;

            // Errors from building the condition are not returned to the caller. The exception
            // built from the error is thrown, from inside the lambda that the read methods hand to
            // ExceptionManager.Process.
            if (conditionResult.HasErrors)
                throw conditionResult.Error.CreateFaultException();

            //
            // Include permissions
            //
            if (includePermissions)
            {
                var permissionSql = GeneratePermissionSqlSYSt_ListenLayoutVerwaltung();

                if (!string.IsNullOrEmpty(conditionResult.Condition))
                {
                    // The permission text and the condition are joined with AND only when the
                    // permission text exists. For example, permission "P" with condition "X" gives
                    // "P AND X", while the current empty permission text leaves "X".
                    conditionResult.Condition = string.Format("{0}{1}{2}", permissionSql, string.IsNullOrEmpty(permissionSql) ? string.Empty : " AND ", conditionResult.Condition);
                }
                else
                {
                    // With no condition text, an empty permission text sets Condition to null. The
                    // read methods treat that the same as an empty string and emit no WHERE
                    // clause.
                    conditionResult.Condition = string.IsNullOrEmpty(permissionSql) ? null : permissionSql;
                }
            }

            return conditionResult;
        }

        /// <summary>
        /// Get all SYSt_ListenLayoutVerwaltung filtered by a template in a result set
        /// </summary>
        public IEnumerable<ListenLayoutVerwaltungPoco> GetListenLayoutVerwaltungByTemplate(ListenLayoutVerwaltungPoco template)
        {
            return ExceptionManager.Process(() =>
            {
                // The connection lives for this call only and is disposed when the inner overload
                // returns. That overload has already copied its rows into a list, so nothing is
                // read after disposal.
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetListenLayoutVerwaltungByTemplate(connection, template);
                }
            }, Enumerable.Empty<ListenLayoutVerwaltungPoco>());
        }

        /// <summary>
        /// Get all SYSt_ListenLayoutVerwaltung filtered by a template in a result set 
        /// using an existing connection
        /// </summary>
        public IEnumerable<ListenLayoutVerwaltungPoco> GetListenLayoutVerwaltungByTemplate(IDatabaseConnection connection, ListenLayoutVerwaltungPoco template)
        {
            // The filter condition, the SELECT list and the row mapping are all derived from the
            // same template within one call. This keeps the mapper reading exactly the columns the
            // query selected.
            return ExceptionManager.Process(() =>
            {
                //
                // Create filter condition
                //
                var filterCondition = GetListenLayoutVerwaltungFilterCondition(connection, template);

                // Three cases: no condition object, a condition object with empty text, and a real
                // condition. Only the last adds " WHERE " plus the text. The condition object's
                // parameters are still passed whenever the object exists, even if its text is
                // empty.
                var where = filterCondition == null
                    ? string.Empty
                    : string.IsNullOrEmpty(filterCondition.Condition)
                        ? string.Empty
                        : string.Format(" WHERE {0}", filterCondition.Condition);

                //
                // Create the query using an optimized custom string template for improved performance
                //
                var query = string.Format(@"SELECT {0} FROM {1}{2}{3}",
                    GetSYSt_ListenLayoutVerwaltungDefaulSqlColumsFromTemplate(template),
                    SYSt_ListenLayoutVerwaltungTableName,
                    SYSt_ListenLayoutVerwaltungJoin,
                    where);

                //
                // Get using template by using the special read all function that
                // eliminates the need for another redundant connections.MoveNext() call
                // for better performance.
                //
                using (var dbDataReader = connection.ExecuteReader(query, CommandType.Text, CommandBehavior.Default, filterCondition == null ? null : filterCondition.DbParameter))
                {
                    // ToList forces every row to be read while the reader and the caller's
                    // connection are open. Returning the lazy iterator from GetAllByTemplate would
                    // put off reading until after the using block has disposed the reader.
                    return GetAllByTemplate(dbDataReader, template, CreateNewSYSt_ListenLayoutVerwaltungPocoByTemplate).ToList();
                }
            }, Enumerable.Empty<ListenLayoutVerwaltungPoco>());
        }

        /// <summary>
        /// Gets all SYSt_ListenLayoutVerwaltung filtered by a template as Stream
        /// </summary>
        public Stream GetListenLayoutVerwaltungByTemplateAsStream(ListenLayoutVerwaltungPoco template, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            // The query is built in a callback that receives a connection rather than here,
            // because the filter condition creates its parameters on a connection and none exists
            // in this method. The template is passed as the last argument to the stream, and the
            // mapping lambda casts its second argument to ListenLayoutVerwaltungPoco before using
            // the template mapper.
            return ExceptionManager.Process(() =>
            {
                //
                // Get the stream object
                //
                var stream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();

                //
                // Initialize the stream object using the existing connection
                // Initialize it by template function to enable the stream to 
                // use the optimized column creation for what is actually needed.
                //
                stream.InitializeByTemplate((connection) =>
                {
                    //
                    // Create filter condition
                    //
                    var filterCondition = GetListenLayoutVerwaltungFilterCondition(connection, template);

                    // This WHERE text is used twice in the batch below. The first statement is a
                    // one-row COUNT_BIG(*) with the same FROM, join and WHERE. The second is the
                    // template's column SELECT with OPTION (FAST 100), a SQL Server hint that
                    // optimizes for returning the first 100 rows quickly. Both statements
                    // therefore cover the same rows.
                    var where = filterCondition == null
                        ? string.Empty
                        : string.IsNullOrEmpty(filterCondition.Condition)
                            ? string.Empty
                            : string.Format(" WHERE {0}", filterCondition.Condition);

                    //
                    // Create the query using an optimized custom string template for improved performance
                    //
                    var query = string.Format(@"SELECT COUNT_BIG(*) FROM {1}{2}{3}; SELECT {0} FROM {1}{2}{3}{4}",
                        GetSYSt_ListenLayoutVerwaltungDefaulSqlColumsFromTemplate(template),
                        SYSt_ListenLayoutVerwaltungTableName,
                        SYSt_ListenLayoutVerwaltungJoin,
                        where,
                        " OPTION (FAST 100)");

                    //
                    // Create query and parameters
                    //
                    return new Tuple<string, DbParameter[]>(query, filterCondition == null ? null : filterCondition.DbParameter);
                },
                CommandType.Text,
                CommandBehavior.Default,
                (r, p) => CreateNewSYSt_ListenLayoutVerwaltungPocoByTemplate(r, (ListenLayoutVerwaltungPoco)p),
                extendedDataAction,
                extendedDataContext,
                template
                );

                return stream;

            }, (Stream)null);
        }

        /// <summary>
        /// Get all SYSt_ListenLayoutVerwaltung by SYSt_ListenLayoutVerwaltung_Id in a result set
        /// </summary>
        public IEnumerable<ListenLayoutVerwaltungPoco> GetAllListenLayoutVerwaltung(System.Guid sYSt_ListenLayoutVerwaltung_Id)
        {
            // Opens its own connection for the keyed read and disposes it once the inner overload
            // has returned its list.
            return ExceptionManager.Process(() =>
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAllListenLayoutVerwaltung(connection, sYSt_ListenLayoutVerwaltung_Id);
                }
            }, Enumerable.Empty<ListenLayoutVerwaltungPoco>());
        }

        /// <summary>
        /// Get all SYSt_ListenLayoutVerwaltung by SYSt_ListenLayoutVerwaltung_Id in a result set 
        /// using an existing connection
        /// </summary>
        public IEnumerable<ListenLayoutVerwaltungPoco> GetAllListenLayoutVerwaltung(IDatabaseConnection connection, System.Guid sYSt_ListenLayoutVerwaltung_Id)
        {
            return ExceptionManager.Process(() =>
            {
                // The permission text comes from GeneratePermissionSqlSYSt_ListenLayoutVerwaltung
                // and is placed directly after the key condition. The order text comes from the
                // overridable hook, starting from an empty string.
                var permissionSql = GeneratePermissionSqlSYSt_ListenLayoutVerwaltung();
                var orderBy = GetSYSt_ListenLayoutVerwaltungOrderBy("");

                // The eight placeholders keep one layout for all fixed reads: columns, table,
                // join, " WHERE ", key condition, permission text, " ORDER BY " (only when order
                // text exists) and the order text. With no overrides this yields "SELECT <all
                // columns> FROM [dbo].[SYSt_ListenLayoutVerwaltung] WHERE
                // [dbo].[SYSt_ListenLayoutVerwaltung].[SYSt_ListenLayoutVerwaltung_Id] =
                // @SYSt_ListenLayoutVerwaltung_Id".
                var query = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}",
                    SYSt_ListenLayoutVerwaltungDefaulSqlColums,
                    SYSt_ListenLayoutVerwaltungTableName,
                    SYSt_ListenLayoutVerwaltungJoin,
                    " WHERE ",
                    "[dbo].[SYSt_ListenLayoutVerwaltung].[SYSt_ListenLayoutVerwaltung_Id] = @SYSt_ListenLayoutVerwaltung_Id",
                    permissionSql,
                    string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ",
                    orderBy);

                // The key is bound as a parameter rather than formatted into the text, so the
                // query text is identical for every id.
                using (var dbDataReader = connection.ExecuteReader(query, CommandType.Text, CommandBehavior.Default, new DbParameter[]{

                    connection.CreateParameter("@SYSt_ListenLayoutVerwaltung_Id", () => sYSt_ListenLayoutVerwaltung_Id, DbType.Guid, 16, 0, 0),
                }))
                {
                    // The result is a list even for a key lookup: it is empty when no record has
                    // this id. ToList reads all rows before the reader and connection are
                    // disposed.
                    return GetAll<ListenLayoutVerwaltungPoco>(dbDataReader, ListenLayoutVerwaltungDataLayerBase.IsSYSt_ListenLayoutVerwaltung, CreateNewSYSt_ListenLayoutVerwaltungPoco).ToList();
                }
            }, Enumerable.Empty<ListenLayoutVerwaltungPoco>());
        }

        /// <summary>
        /// Gets all SYSt_ListenLayoutVerwaltung by SYSt_ListenLayoutVerwaltung_Id as Stream
        /// </summary>
        public Stream GetAllListenLayoutVerwaltungAsStream(System.Guid sYSt_ListenLayoutVerwaltung_Id, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() =>
            {
                var permissionSql = GeneratePermissionSqlSYSt_ListenLayoutVerwaltung();
                var orderBy = GetSYSt_ListenLayoutVerwaltungOrderBy("");

                // The count statement uses placeholders {0}{3}{4}{5}, so it leaves out the join
                // and the order text. With no overrides it reads "SELECT COUNT_BIG(*) FROM
                // [dbo].[SYSt_ListenLayoutVerwaltung] WHERE
                // [dbo].[SYSt_ListenLayoutVerwaltung].[SYSt_ListenLayoutVerwaltung_Id] =
                // @SYSt_ListenLayoutVerwaltung_Id". The second statement is the keyed SELECT
                // followed by OPTION (FAST 100).
                var query = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}",
                    SYSt_ListenLayoutVerwaltungTableName,
                    SYSt_ListenLayoutVerwaltungDefaulSqlColums,
                    SYSt_ListenLayoutVerwaltungJoin,
                    " WHERE ",
                    "[dbo].[SYSt_ListenLayoutVerwaltung].[SYSt_ListenLayoutVerwaltung_Id] = @SYSt_ListenLayoutVerwaltung_Id",
                    permissionSql,
                    string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ",
                    orderBy,
                    " OPTION (FAST 100)");

                var stream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();

                // Parameters are handed over as a callback taking a connection, because
                // CreateParameter belongs to a connection and this method has none. Rows are
                // mapped with the full mapper, so the second statement must keep the default
                // column list.
                stream.Initialize(query, CommandType.Text, CommandBehavior.Default, (connection) => new DbParameter[]{

                    connection.CreateParameter("@SYSt_ListenLayoutVerwaltung_Id", () => sYSt_ListenLayoutVerwaltung_Id, DbType.Guid, 16, 0, 0),
                }, (r) => CreateNewSYSt_ListenLayoutVerwaltungPoco(r), extendedDataAction, extendedDataContext);

                return stream;

            }, (Stream)null);
        }

        /// <summary>
        /// Get all SYSt_ListenLayoutVerwaltung in a result set
        /// </summary>
        public IEnumerable<ListenLayoutVerwaltungPoco> GetAllListenLayoutVerwaltung()
        {
            // Opens its own connection for the full-table read and disposes it after the inner
            // overload has returned its list.
            return ExceptionManager.Process(() =>
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAllListenLayoutVerwaltung(connection);
                }
            }, Enumerable.Empty<ListenLayoutVerwaltungPoco>());
        }

        /// <summary>
        /// Get all SYSt_ListenLayoutVerwaltung in a result set 
        /// using an existing connection
        /// </summary>
        public IEnumerable<ListenLayoutVerwaltungPoco> GetAllListenLayoutVerwaltung(IDatabaseConnection connection)
        {
            return ExceptionManager.Process(() =>
            {
                var permissionSql = GeneratePermissionSqlSYSt_ListenLayoutVerwaltung();
                var orderBy = GetSYSt_ListenLayoutVerwaltungOrderBy("");

                // Uses the same layout as the keyed read, with empty strings in the WHERE and key
                // condition slots. The result is the whole table, ordered only if the order-by
                // hook returns text.
                var query = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}",
                    SYSt_ListenLayoutVerwaltungDefaulSqlColums,
                    SYSt_ListenLayoutVerwaltungTableName,
                    SYSt_ListenLayoutVerwaltungJoin,
                    "",
                    "",
                    permissionSql,
                    string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ",
                    orderBy);

                // No parameters are passed, since the query has no placeholders.
                using (var dbDataReader = connection.ExecuteReader(query, CommandType.Text, CommandBehavior.Default))
                {
                    return GetAll<ListenLayoutVerwaltungPoco>(dbDataReader, ListenLayoutVerwaltungDataLayerBase.IsSYSt_ListenLayoutVerwaltung, CreateNewSYSt_ListenLayoutVerwaltungPoco).ToList();
                }
            }, Enumerable.Empty<ListenLayoutVerwaltungPoco>());
        }

        /// <summary>
        /// Gets all SYSt_ListenLayoutVerwaltung as Stream
        /// </summary>
        public Stream GetAllListenLayoutVerwaltungAsStream(Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() =>
            {
                var permissionSql = GeneratePermissionSqlSYSt_ListenLayoutVerwaltung();
                var orderBy = GetSYSt_ListenLayoutVerwaltungOrderBy("");

                // Both statements carry no filter. The count therefore covers the whole table,
                // while the row statement adds the join, the optional order and OPTION (FAST 100).
                var query = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}",
                    SYSt_ListenLayoutVerwaltungTableName,
                    SYSt_ListenLayoutVerwaltungDefaulSqlColums,
                    SYSt_ListenLayoutVerwaltungJoin,
                    "",
                    "",
                    permissionSql,
                    string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ",
                    orderBy,
                    " OPTION (FAST 100)");

                var stream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();

                // The parameter callback returns an empty array because neither statement has a
                // placeholder.
                stream.Initialize(query, CommandType.Text, CommandBehavior.Default, (connection) => new DbParameter[]{
                }, (r) => CreateNewSYSt_ListenLayoutVerwaltungPoco(r), extendedDataAction, extendedDataContext);

                return stream;

            }, (Stream)null);
        }

        /// <summary>
        /// Get all SYSt_ListenLayoutVerwaltung by SYSt_Principal_Id in a result set
        /// </summary>
        public IEnumerable<ListenLayoutVerwaltungPoco> GetAllListenLayoutVerwaltungByPrincipal(System.Nullable<System.Guid> sYSt_Principal_Id)
        {
            // Opens its own connection for the principal read and disposes it after the inner
            // overload has returned its list.
            return ExceptionManager.Process(() =>
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAllListenLayoutVerwaltungByPrincipal(connection, sYSt_Principal_Id);
                }
            }, Enumerable.Empty<ListenLayoutVerwaltungPoco>());
        }

        /// <summary>
        /// Get all SYSt_ListenLayoutVerwaltung by SYSt_Principal_Id in a result set 
        /// using an existing connection
        /// </summary>
        public IEnumerable<ListenLayoutVerwaltungPoco> GetAllListenLayoutVerwaltungByPrincipal(IDatabaseConnection connection, System.Nullable<System.Guid> sYSt_Principal_Id)
        {
            return ExceptionManager.Process(() =>
            {
                var permissionSql = GeneratePermissionSqlSYSt_ListenLayoutVerwaltung();
                var orderBy = GetSYSt_ListenLayoutVerwaltungOrderBy("");

                // The principal filter must also match NULL, since "= NULL" is never true under
                // the default ANSI_NULLS setting. Passing null sets @IsNull_SYSt_Principal_Id to 1
                // and @SYSt_Principal_Id to DBNull, so only the IS NULL branch can match. Passing
                // a Guid sets the flag to 0, so only rows with that exact principal match.
                var query = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}",
                    SYSt_ListenLayoutVerwaltungDefaulSqlColums,
                    SYSt_ListenLayoutVerwaltungTableName,
                    SYSt_ListenLayoutVerwaltungJoin,
                    " WHERE ",
                    "((@IsNull_SYSt_Principal_Id = 1 AND [dbo].[SYSt_ListenLayoutVerwaltung].[SYSt_Principal_Id] IS NULL) OR ([dbo].[SYSt_ListenLayoutVerwaltung].[SYSt_Principal_Id] = @SYSt_Principal_Id))",
                    permissionSql,
                    string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ",
                    orderBy);

                // The nullable Guid is boxed and replaced by DBNull.Value when it has no value,
                // because ADO.NET does not send a null parameter value as SQL NULL. The flag is
                // bound as Boolean, which SQL Server receives as bit, so comparing it with 1
                // works.
                using (var dbDataReader = connection.ExecuteReader(query, CommandType.Text, CommandBehavior.Default, new DbParameter[]{

                    connection.CreateParameter("@SYSt_Principal_Id", () => (object)sYSt_Principal_Id ?? DBNull.Value, DbType.Guid, 16, 0, 0),
                    connection.CreateParameter("@IsNull_SYSt_Principal_Id", () => sYSt_Principal_Id == null ? 1 : 0, DbType.Boolean, 1, 1, 0),
                }))
                {
                    return GetAll<ListenLayoutVerwaltungPoco>(dbDataReader, ListenLayoutVerwaltungDataLayerBase.IsSYSt_ListenLayoutVerwaltung, CreateNewSYSt_ListenLayoutVerwaltungPoco).ToList();
                }
            }, Enumerable.Empty<ListenLayoutVerwaltungPoco>());
        }

        /// <summary>
        /// Gets all SYSt_ListenLayoutVerwaltung by SYSt_Principal_Id as Stream
        /// </summary>
        public Stream GetAllListenLayoutVerwaltungByPrincipalAsStream(System.Nullable<System.Guid> sYSt_Principal_Id, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() =>
            {
                var permissionSql = GeneratePermissionSqlSYSt_ListenLayoutVerwaltung();
                var orderBy = GetSYSt_ListenLayoutVerwaltungOrderBy("");

                // The count and row statements share the WHERE slot and principal condition, so
                // both cover the same principal. Only the row statement adds the join, the order
                // text and OPTION (FAST 100).
                var query = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}",
                    SYSt_ListenLayoutVerwaltungTableName,
                    SYSt_ListenLayoutVerwaltungDefaulSqlColums,
                    SYSt_ListenLayoutVerwaltungJoin,
                    " WHERE ",
                    "((@IsNull_SYSt_Principal_Id = 1 AND [dbo].[SYSt_ListenLayoutVerwaltung].[SYSt_Principal_Id] IS NULL) OR ([dbo].[SYSt_ListenLayoutVerwaltung].[SYSt_Principal_Id] = @SYSt_Principal_Id))",
                    permissionSql,
                    string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ",
                    orderBy,
                    " OPTION (FAST 100)");

                var stream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();

                // Binds the same two parameters as the list overload. Both statements of the batch
                // refer to them by name, so one set serves both.
                stream.Initialize(query, CommandType.Text, CommandBehavior.Default, (connection) => new DbParameter[]{

                    connection.CreateParameter("@SYSt_Principal_Id", () => (object)sYSt_Principal_Id ?? DBNull.Value, DbType.Guid, 16, 0, 0),
                    connection.CreateParameter("@IsNull_SYSt_Principal_Id", () => sYSt_Principal_Id == null ? 1 : 0, DbType.Boolean, 1, 1, 0),
                }, (r) => CreateNewSYSt_ListenLayoutVerwaltungPoco(r), extendedDataAction, extendedDataContext);

                return stream;

            }, (Stream)null);
        }

        #endregion table methods

        #region InsertOrUpdate methods

        /// <summary>
        /// Builds one SQL batch per POCO that writes only the properties the POCO marks valid and
        /// returns the written row. A placeholder appears in the text exactly when its parameter is
        /// added at the end, which keeps the text and the parameter list in step. Values are not
        /// bound here; the caller prepares the command and fills the parameters by name.
        /// </summary>
        private static IDatabaseCommand CreateInsertOrUpdateCommand(IDatabaseConnection connection, ListenLayoutVerwaltungPoco poco)
        {
            var commandText = new StringBuilder();
            // Tracks whether a list already has an entry, so a separator goes before every entry
            // except the first. Each list section resets it to false.
            var comma = false;

            //
            // Create temptable with all columns
            // for propper Output usage
            //
            commandText.Append("DECLARE @tmpTab table(");

            // The table variable lists all eleven columns in the order
            // IsSYSt_ListenLayoutVerwaltung expects, so the final SELECT * passes the shape check.
            // RowVersion is binary(8), the storage size of a SQL Server rowversion. SQL Server
            // also rejects OUTPUT without INTO on a table that has enabled triggers, and routing
            // OUTPUT into @tmpTab avoids that.
            commandText.Append("[SYSt_ListenLayoutVerwaltung_Id] uniqueidentifier");
            commandText.Append(",[AS_Id] int");
            commandText.Append(",[DokV_Id] int");
            commandText.Append(",[ErstelltDurch] uniqueidentifier");
            commandText.Append(",[BearbeitetDurch] uniqueidentifier");
            commandText.Append(",[SYSt_Principal_Id] uniqueidentifier");
            commandText.Append(",[Titel] varchar(100)");
            commandText.Append(",[ErstelltAm] datetime");
            commandText.Append(",[BearbeitetAm] datetime");
            commandText.Append(",[Einstellungen] nvarchar(MAX)");
            commandText.Append(",[RowVersion] binary(8)");

            commandText.Append("); ");

            //
            // Create MERGE command if sql server version 2008 or higher is used
            //
            if (connection.GetDatabaseVersion().Major >= 10)
            {
                // MERGE decides between update and insert by Id in one statement, so no separate
                // existence check is needed as in the other branch. A server reporting a major
                // version below 10 takes the UPDATE-then-INSERT branch instead.
                commandText.Append("MERGE [dbo].[SYSt_ListenLayoutVerwaltung] "); // SQL Server 2008 syntax
                // The source is a single row of parameters aliased to column names, built from the
                // valid properties only. RowVersion appears here solely for the comparison in the
                // MATCHED clause.
                commandText.Append("USING (SELECT ");

                if (poco.GetIsValidFast("SYSt_ListenLayoutVerwaltung_Id"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("@SYSt_ListenLayoutVerwaltung_Id AS [SYSt_ListenLayoutVerwaltung_Id]");
                    comma = true;
                }

                if (poco.GetIsValidFast("AS_Id"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("@AS_Id AS [AS_Id]");
                    comma = true;
                }

                if (poco.GetIsValidFast("DokV_Id"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("@DokV_Id AS [DokV_Id]");
                    comma = true;
                }

                if (poco.GetIsValidFast("ErstelltDurch"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("@ErstelltDurch AS [ErstelltDurch]");
                    comma = true;
                }

                if (poco.GetIsValidFast("BearbeitetDurch"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("@BearbeitetDurch AS [BearbeitetDurch]");
                    comma = true;
                }

                if (poco.GetIsValidFast("SYSt_Principal_Id"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("@SYSt_Principal_Id AS [SYSt_Principal_Id]");
                    comma = true;
                }

                if (poco.GetIsValidFast("Titel"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("@Titel AS [Titel]");
                    comma = true;
                }

                if (poco.GetIsValidFast("ErstelltAm"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("@ErstelltAm AS [ErstelltAm]");
                    comma = true;
                }

                if (poco.GetIsValidFast("BearbeitetAm"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("@BearbeitetAm AS [BearbeitetAm]");
                    comma = true;
                }

                if (poco.GetIsValidFast("Einstellungen"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("@Einstellungen AS [Einstellungen]");
                    comma = true;
                }

                if (poco.GetIsValidFast("RowVersion"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("@RowVersion AS [RowVersion]");
                    comma = true;
                }


                commandText.Append(") [source] ");

                // Matching uses the Id alone. A source Id that no row has leads to an insert under
                // that Id; when the caller's Id was Guid.Empty, a fresh Guid has already been
                // bound before execution.
                commandText.Append(" ON [dbo].[SYSt_ListenLayoutVerwaltung].[SYSt_ListenLayoutVerwaltung_Id] = [source].[SYSt_ListenLayoutVerwaltung_Id]");
                // An optimistic concurrency check: the update runs only when the stored RowVersion
                // is not newer than the caller's. If another writer changed the row after the
                // caller read it, the stored value is larger, the condition is false and MERGE
                // takes no action. No OUTPUT row is produced, so the caller gets nothing back.
                commandText.Append(" WHEN MATCHED AND [dbo].[SYSt_ListenLayoutVerwaltung].[RowVersion] <= source.[RowVersion]");

                commandText.Append(" THEN UPDATE SET ");
                // The SET list leaves out the Id, which is the match key, and RowVersion, which
                // the server maintains.
                comma = false;

                if (poco.GetIsValidFast("AS_Id"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("[AS_Id] = source.[AS_Id]");
                    comma = true;
                }

                if (poco.GetIsValidFast("DokV_Id"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("[DokV_Id] = source.[DokV_Id]");
                    comma = true;
                }

                if (poco.GetIsValidFast("ErstelltDurch"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("[ErstelltDurch] = source.[ErstelltDurch]");
                    comma = true;
                }

                if (poco.GetIsValidFast("BearbeitetDurch"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("[BearbeitetDurch] = source.[BearbeitetDurch]");
                    comma = true;
                }

                if (poco.GetIsValidFast("SYSt_Principal_Id"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("[SYSt_Principal_Id] = source.[SYSt_Principal_Id]");
                    comma = true;
                }

                if (poco.GetIsValidFast("Titel"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("[Titel] = source.[Titel]");
                    comma = true;
                }

                if (poco.GetIsValidFast("ErstelltAm"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("[ErstelltAm] = source.[ErstelltAm]");
                    comma = true;
                }

                if (poco.GetIsValidFast("BearbeitetAm"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("[BearbeitetAm] = source.[BearbeitetAm]");
                    comma = true;
                }

                if (poco.GetIsValidFast("Einstellungen"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("[Einstellungen] = source.[Einstellungen]");
                    comma = true;
                }



                // A non-matching Id inserts only the valid columns. Columns left out of the INSERT
                // list get their values from the database, not from the POCO.
                commandText.Append(" WHEN NOT MATCHED THEN INSERT(");
                comma = false;

                if (poco.GetIsValidFast("SYSt_ListenLayoutVerwaltung_Id"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("[SYSt_ListenLayoutVerwaltung_Id]");
                    comma = true;
                }

                if (poco.GetIsValidFast("AS_Id"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("[AS_Id]");
                    comma = true;
                }

                if (poco.GetIsValidFast("DokV_Id"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("[DokV_Id]");
                    comma = true;
                }

                if (poco.GetIsValidFast("ErstelltDurch"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("[ErstelltDurch]");
                    comma = true;
                }

                if (poco.GetIsValidFast("BearbeitetDurch"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("[BearbeitetDurch]");
                    comma = true;
                }

                if (poco.GetIsValidFast("SYSt_Principal_Id"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("[SYSt_Principal_Id]");
                    comma = true;
                }

                if (poco.GetIsValidFast("Titel"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("[Titel]");
                    comma = true;
                }

                if (poco.GetIsValidFast("ErstelltAm"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("[ErstelltAm]");
                    comma = true;
                }

                if (poco.GetIsValidFast("BearbeitetAm"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("[BearbeitetAm]");
                    comma = true;
                }

                if (poco.GetIsValidFast("Einstellungen"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("[Einstellungen]");
                    comma = true;
                }



                // The VALUES list is emitted in the same property order as the column list, so
                // each column pairs with its parameter by position.
                commandText.Append(") VALUES (");
                comma = false;

                if (poco.GetIsValidFast("SYSt_ListenLayoutVerwaltung_Id"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("@SYSt_ListenLayoutVerwaltung_Id");
                    comma = true;
                }

                if (poco.GetIsValidFast("AS_Id"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("@AS_Id");
                    comma = true;
                }

                if (poco.GetIsValidFast("DokV_Id"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("@DokV_Id");
                    comma = true;
                }

                if (poco.GetIsValidFast("ErstelltDurch"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("@ErstelltDurch");
                    comma = true;
                }

                if (poco.GetIsValidFast("BearbeitetDurch"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("@BearbeitetDurch");
                    comma = true;
                }

                if (poco.GetIsValidFast("SYSt_Principal_Id"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("@SYSt_Principal_Id");
                    comma = true;
                }

                if (poco.GetIsValidFast("Titel"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("@Titel");
                    comma = true;
                }

                if (poco.GetIsValidFast("ErstelltAm"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("@ErstelltAm");
                    comma = true;
                }

                if (poco.GetIsValidFast("BearbeitetAm"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("@BearbeitetAm");
                    comma = true;
                }

                if (poco.GetIsValidFast("Einstellungen"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("@Einstellungen");
                    comma = true;
                }



                // OUTPUT captures the row as written, including the RowVersion the server has just
                // assigned, into @tmpTab.
                commandText.Append(") OUTPUT ");
                // COALESCE with Deleted is applied only to NOT NULL columns. The nullable ones
                // (AS_Id, BearbeitetDurch, SYSt_Principal_Id and BearbeitetAm) take Inserted
                // alone, because an update that sets one of them to NULL would otherwise report
                // the old value from Deleted.
                commandText.Append(@"COALESCE(Inserted.[SYSt_ListenLayoutVerwaltung_Id], Deleted.[SYSt_ListenLayoutVerwaltung_Id]) AS [SYSt_ListenLayoutVerwaltung_Id]");
                commandText.Append(@",Inserted.[AS_Id] AS [AS_Id]");
                commandText.Append(@",COALESCE(Inserted.[DokV_Id], Deleted.[DokV_Id]) AS [DokV_Id]");
                commandText.Append(@",COALESCE(Inserted.[ErstelltDurch], Deleted.[ErstelltDurch]) AS [ErstelltDurch]");
                commandText.Append(@",Inserted.[BearbeitetDurch] AS [BearbeitetDurch]");
                commandText.Append(@",Inserted.[SYSt_Principal_Id] AS [SYSt_Principal_Id]");
                commandText.Append(@",COALESCE(Inserted.[Titel], Deleted.[Titel]) AS [Titel]");
                commandText.Append(@",COALESCE(Inserted.[ErstelltAm], Deleted.[ErstelltAm]) AS [ErstelltAm]");
                commandText.Append(@",Inserted.[BearbeitetAm] AS [BearbeitetAm]");
                commandText.Append(@",COALESCE(Inserted.[Einstellungen], Deleted.[Einstellungen]) AS [Einstellungen]");
                commandText.Append(@",COALESCE(Inserted.[RowVersion], Deleted.[RowVersion]) AS [RowVersion]");
                // SQL Server requires MERGE to end with a semicolon, which this line supplies
                // after the INTO target.
                commandText.Append(" INTO @tmpTab; ");
                // Returns the captured row, or an empty result set when the concurrency check
                // blocked the update.
                commandText.Append("SELECT * FROM @tmpTab; ");

                //
                // Create update syntax 
                //
            }
            else
            {
                // Used for servers below major version 10. It first tries an UPDATE guarded by Id
                // and RowVersion, then inserts only if nothing was updated and no row with the Id
                // exists.
                commandText.Append(" UPDATE [dbo].[SYSt_ListenLayoutVerwaltung] SET "); // SQL Server 2005 syntax
                comma = false;

                if (poco.GetIsValidFast("AS_Id"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("[dbo].[SYSt_ListenLayoutVerwaltung].[AS_Id] = @AS_Id");
                    comma = true;
                }

                if (poco.GetIsValidFast("DokV_Id"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("[dbo].[SYSt_ListenLayoutVerwaltung].[DokV_Id] = @DokV_Id");
                    comma = true;
                }

                if (poco.GetIsValidFast("ErstelltDurch"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("[dbo].[SYSt_ListenLayoutVerwaltung].[ErstelltDurch] = @ErstelltDurch");
                    comma = true;
                }

                if (poco.GetIsValidFast("BearbeitetDurch"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("[dbo].[SYSt_ListenLayoutVerwaltung].[BearbeitetDurch] = @BearbeitetDurch");
                    comma = true;
                }

                if (poco.GetIsValidFast("SYSt_Principal_Id"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("[dbo].[SYSt_ListenLayoutVerwaltung].[SYSt_Principal_Id] = @SYSt_Principal_Id");
                    comma = true;
                }

                if (poco.GetIsValidFast("Titel"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("[dbo].[SYSt_ListenLayoutVerwaltung].[Titel] = @Titel");
                    comma = true;
                }

                if (poco.GetIsValidFast("ErstelltAm"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("[dbo].[SYSt_ListenLayoutVerwaltung].[ErstelltAm] = @ErstelltAm");
                    comma = true;
                }

                if (poco.GetIsValidFast("BearbeitetAm"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("[dbo].[SYSt_ListenLayoutVerwaltung].[BearbeitetAm] = @BearbeitetAm");
                    comma = true;
                }

                if (poco.GetIsValidFast("Einstellungen"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("[dbo].[SYSt_ListenLayoutVerwaltung].[Einstellungen] = @Einstellungen");
                    comma = true;
                }


                // Unlike the MERGE branch, only Inserted is output, since the Inserted rows of an
                // UPDATE hold the complete new row.
                commandText.Append(" OUTPUT ");
                commandText.Append(@"Inserted.[SYSt_ListenLayoutVerwaltung_Id] AS [SYSt_ListenLayoutVerwaltung_Id]");
                commandText.Append(@",Inserted.[AS_Id] AS [AS_Id]");
                commandText.Append(@",Inserted.[DokV_Id] AS [DokV_Id]");
                commandText.Append(@",Inserted.[ErstelltDurch] AS [ErstelltDurch]");
                commandText.Append(@",Inserted.[BearbeitetDurch] AS [BearbeitetDurch]");
                commandText.Append(@",Inserted.[SYSt_Principal_Id] AS [SYSt_Principal_Id]");
                commandText.Append(@",Inserted.[Titel] AS [Titel]");
                commandText.Append(@",Inserted.[ErstelltAm] AS [ErstelltAm]");
                commandText.Append(@",Inserted.[BearbeitetAm] AS [BearbeitetAm]");
                commandText.Append(@",Inserted.[Einstellungen] AS [Einstellungen]");
                commandText.Append(@",Inserted.[RowVersion] AS [RowVersion]");

                commandText.Append(" INTO @tmpTab ");
                commandText.Append(" WHERE [dbo].[SYSt_ListenLayoutVerwaltung].[SYSt_ListenLayoutVerwaltung_Id] = @SYSt_ListenLayoutVerwaltung_Id");
                // Applies the same concurrency rule as the MERGE branch: a stored RowVersion
                // larger than @RowVersion leaves the row untouched and @tmpTab empty.
                commandText.Append(" AND [dbo].[SYSt_ListenLayoutVerwaltung].[RowVersion] <= @RowVersion");
                commandText.Append("; ");

                //
                // Create insert syntax 
                //
                commandText.Append(" IF 0 = (SELECT COUNT_BIG(*) FROM @tmpTab) ");
                // The second count keeps a stale write from turning into an insert. For example,
                // if the row exists but its version is newer, the UPDATE outputs nothing, so the
                // first count is 0 and the second is 1; the IF fails and the batch returns an
                // empty set. The INSERT runs only when both counts are 0.
                commandText.Append(" AND 0 = (SELECT COUNT_BIG(*) FROM [dbo].[SYSt_ListenLayoutVerwaltung] ");
                commandText.Append(" WHERE [dbo].[SYSt_ListenLayoutVerwaltung].[SYSt_ListenLayoutVerwaltung_Id] = @SYSt_ListenLayoutVerwaltung_Id");
                commandText.Append(")");
                commandText.Append("INSERT INTO [dbo].[SYSt_ListenLayoutVerwaltung](");
                comma = false;

                if (poco.GetIsValidFast("SYSt_ListenLayoutVerwaltung_Id"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("[dbo].[SYSt_ListenLayoutVerwaltung].[SYSt_ListenLayoutVerwaltung_Id]");
                    comma = true;
                }

                if (poco.GetIsValidFast("AS_Id"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("[dbo].[SYSt_ListenLayoutVerwaltung].[AS_Id]");
                    comma = true;
                }

                if (poco.GetIsValidFast("DokV_Id"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("[dbo].[SYSt_ListenLayoutVerwaltung].[DokV_Id]");
                    comma = true;
                }

                if (poco.GetIsValidFast("ErstelltDurch"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("[dbo].[SYSt_ListenLayoutVerwaltung].[ErstelltDurch]");
                    comma = true;
                }

                if (poco.GetIsValidFast("BearbeitetDurch"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("[dbo].[SYSt_ListenLayoutVerwaltung].[BearbeitetDurch]");
                    comma = true;
                }

                if (poco.GetIsValidFast("SYSt_Principal_Id"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("[dbo].[SYSt_ListenLayoutVerwaltung].[SYSt_Principal_Id]");
                    comma = true;
                }

                if (poco.GetIsValidFast("Titel"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("[dbo].[SYSt_ListenLayoutVerwaltung].[Titel]");
                    comma = true;
                }

                if (poco.GetIsValidFast("ErstelltAm"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("[dbo].[SYSt_ListenLayoutVerwaltung].[ErstelltAm]");
                    comma = true;
                }

                if (poco.GetIsValidFast("BearbeitetAm"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("[dbo].[SYSt_ListenLayoutVerwaltung].[BearbeitetAm]");
                    comma = true;
                }

                if (poco.GetIsValidFast("Einstellungen"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("[dbo].[SYSt_ListenLayoutVerwaltung].[Einstellungen]");
                    comma = true;
                }


                commandText.Append(") OUTPUT ");
                commandText.Append(@"Inserted.[SYSt_ListenLayoutVerwaltung_Id] AS [SYSt_ListenLayoutVerwaltung_Id]");
                commandText.Append(@",Inserted.[AS_Id] AS [AS_Id]");
                commandText.Append(@",Inserted.[DokV_Id] AS [DokV_Id]");
                commandText.Append(@",Inserted.[ErstelltDurch] AS [ErstelltDurch]");
                commandText.Append(@",Inserted.[BearbeitetDurch] AS [BearbeitetDurch]");
                commandText.Append(@",Inserted.[SYSt_Principal_Id] AS [SYSt_Principal_Id]");
                commandText.Append(@",Inserted.[Titel] AS [Titel]");
                commandText.Append(@",Inserted.[ErstelltAm] AS [ErstelltAm]");
                commandText.Append(@",Inserted.[BearbeitetAm] AS [BearbeitetAm]");
                commandText.Append(@",Inserted.[Einstellungen] AS [Einstellungen]");
                commandText.Append(@",Inserted.[RowVersion] AS [RowVersion]");

                // The INSERT's OUTPUT also goes into @tmpTab, so whichever statement wrote the
                // row, the final SELECT returns it in the checked column order.
                commandText.Append(" INTO @tmpTab ");
                commandText.Append("VALUES (");
                comma = false;

                if (poco.GetIsValidFast("SYSt_ListenLayoutVerwaltung_Id"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("@SYSt_ListenLayoutVerwaltung_Id");
                    comma = true;
                }

                if (poco.GetIsValidFast("AS_Id"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("@AS_Id");
                    comma = true;
                }

                if (poco.GetIsValidFast("DokV_Id"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("@DokV_Id");
                    comma = true;
                }

                if (poco.GetIsValidFast("ErstelltDurch"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("@ErstelltDurch");
                    comma = true;
                }

                if (poco.GetIsValidFast("BearbeitetDurch"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("@BearbeitetDurch");
                    comma = true;
                }

                if (poco.GetIsValidFast("SYSt_Principal_Id"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("@SYSt_Principal_Id");
                    comma = true;
                }

                if (poco.GetIsValidFast("Titel"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("@Titel");
                    comma = true;
                }

                if (poco.GetIsValidFast("ErstelltAm"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("@ErstelltAm");
                    comma = true;
                }

                if (poco.GetIsValidFast("BearbeitetAm"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("@BearbeitetAm");
                    comma = true;
                }

                if (poco.GetIsValidFast("Einstellungen"))
                {
                    commandText.Append(comma ? ", " : "");
                    commandText.Append("@Einstellungen");
                    comma = true;
                }


                commandText.Append("); ");
                // A batch that neither updated nor inserted still returns this one result set,
                // just with no rows.
                commandText.Append("SELECT * FROM @tmpTab;");
            }

            //
            // Create the parameters for all valid columns
            //
            var parameters = new List<DbParameter>();
            // Parameters are created without values, in property order and only for valid
            // properties, matching the placeholders emitted above. The caller sets their values
            // through the command indexer.
            if (poco.GetIsValidFast("SYSt_ListenLayoutVerwaltung_Id"))
            {
                parameters.Add(connection.CreateParameter("@SYSt_ListenLayoutVerwaltung_Id", DbType.Guid, 16, 0, 0));
            }

            if (poco.GetIsValidFast("AS_Id"))
            {
                parameters.Add(connection.CreateParameter("@AS_Id", DbType.Int32, 4, 10, 0));
            }

            if (poco.GetIsValidFast("DokV_Id"))
            {
                parameters.Add(connection.CreateParameter("@DokV_Id", DbType.Int32, 4, 10, 0));
            }

            if (poco.GetIsValidFast("ErstelltDurch"))
            {
                parameters.Add(connection.CreateParameter("@ErstelltDurch", DbType.Guid, 16, 0, 0));
            }

            if (poco.GetIsValidFast("BearbeitetDurch"))
            {
                parameters.Add(connection.CreateParameter("@BearbeitetDurch", DbType.Guid, 16, 0, 0));
            }

            if (poco.GetIsValidFast("SYSt_Principal_Id"))
            {
                parameters.Add(connection.CreateParameter("@SYSt_Principal_Id", DbType.Guid, 16, 0, 0));
            }

            if (poco.GetIsValidFast("Titel"))
            {
                // The size of 100 matches the varchar(100) declared for Titel in @tmpTab.
                parameters.Add(connection.CreateParameter("@Titel", DbType.String, 100, 0, 0));
            }

            if (poco.GetIsValidFast("ErstelltAm"))
            {
                parameters.Add(connection.CreateParameter("@ErstelltAm", DbType.DateTime, 8, 23, 3));
            }

            if (poco.GetIsValidFast("BearbeitetAm"))
            {
                parameters.Add(connection.CreateParameter("@BearbeitetAm", DbType.DateTime, 8, 23, 3));
            }

            if (poco.GetIsValidFast("Einstellungen"))
            {
                parameters.Add(connection.CreateParameter("@Einstellungen", DbType.String, -1, 0, 0));
            }
            if (poco.GetIsValidFast("RowVersion"))
            {
                // RowVersion needs a parameter even though it is never written, because both the
                // MATCHED condition and the UPDATE's WHERE compare against @RowVersion.
                parameters.Add(connection.CreateParameter("@RowVersion", DbType.Binary, 8, 0, 0));
            }

            // The command is created on the connection passed in. The caller owns it and disposes
            // it after use.
            return connection.CreateCommand(commandText.ToString(), CommandType.Text, parameters.ToArray());
        }

        /// <summary>
        /// Wraps the single POCO in a sequence and returns the first written row. The result is
        /// null when the concurrency check stopped the write and no row came back.
        /// </summary>
        public ListenLayoutVerwaltungPoco InsertOrUpdateListenLayoutVerwaltung(ListenLayoutVerwaltungPoco poco)
        {
            return InsertOrUpdatePreparedListenLayoutVerwaltung(poco.AsEnumerable()).FirstOrDefault();
        }

        /// <summary>
        /// Works on the caller's connection. FirstOrDefault pulls only the first result from the
        /// lazy iterator, and disposing the enumerator runs the iterator's finally block, which
        /// disposes the command.
        /// </summary>
        public ListenLayoutVerwaltungPoco InsertOrUpdateListenLayoutVerwaltung(IDatabaseConnection connection, ListenLayoutVerwaltungPoco poco)
        {
            return InsertOrUpdatePreparedListenLayoutVerwaltung(connection, poco.AsEnumerable()).FirstOrDefault();
        }

        /// <summary>
        /// Opens one connection for the whole batch of POCOs and disposes it when the batch is
        /// done.
        /// </summary>
        public IEnumerable<ListenLayoutVerwaltungPoco> InsertOrUpdatePreparedListenLayoutVerwaltung(IEnumerable<ListenLayoutVerwaltungPoco> pocos)
        {
            using (var connection = DatabaseConnectionsManager.CreateConnection())
            {
                // ToList runs every write before the using block disposes the connection. Without
                // it, the lazy iterator would run later against a disposed connection.
                return InsertOrUpdatePreparedListenLayoutVerwaltung(connection, pocos).ToList();
            }
        }

        /// <summary>
        /// This is an iterator method: no SQL runs until the caller enumerates the result, and each
        /// POCO is written only when enumeration reaches it, so a caller that ignores the sequence
        /// writes nothing. The method starts no transaction of its own. Rows written before an
        /// exception therefore stay written unless the caller's connection undoes them.
        /// </summary>
        public IEnumerable<ListenLayoutVerwaltungPoco> InsertOrUpdatePreparedListenLayoutVerwaltung(IDatabaseConnection connection,
            IEnumerable<ListenLayoutVerwaltungPoco> pocos)
        {
            // Holds the command for the current POCO, so that both the next loop pass and the
            // finally block can dispose it.
            IDatabaseCommand preparedCommand = null;

            try
            {
                foreach (var poco in pocos)
                {
                    //
                    // The command is built from each poco's own valid fields, so no row reuses
                    // another row's values.
                    //
                    if (preparedCommand != null)
                    {
                        preparedCommand.Dispose();
                    }
                    preparedCommand = CreateInsertOrUpdateCommand(connection, poco);
                    //
                    // Prepare command to gain speed
                    //
                    preparedCommand.Prepare();

                    //
                    // Set parameters
                    //
                    if (poco.GetIsValidFast("SYSt_ListenLayoutVerwaltung_Id"))
                    {
                        // A Guid.Empty Id is replaced with a new Guid, so a POCO without an Id is
                        // inserted under a fresh key. The POCO itself is not changed; the new Id
                        // appears only in the returned row.
                        preparedCommand["@SYSt_ListenLayoutVerwaltung_Id"] = poco.SYSt_ListenLayoutVerwaltung_Id == Guid.Empty ? Guid.NewGuid() : poco.SYSt_ListenLayoutVerwaltung_Id;
                    }

                    if (poco.GetIsValidFast("AS_Id"))
                    {
                        preparedCommand["@AS_Id"] = poco.AS_Id;
                    }

                    if (poco.GetIsValidFast("DokV_Id"))
                    {
                        preparedCommand["@DokV_Id"] = poco.DokV_Id;
                    }

                    if (poco.GetIsValidFast("ErstelltDurch"))
                    {
                        preparedCommand["@ErstelltDurch"] = poco.ErstelltDurch;
                    }

                    if (poco.GetIsValidFast("BearbeitetDurch"))
                    {
                        preparedCommand["@BearbeitetDurch"] = poco.BearbeitetDurch;
                    }

                    if (poco.GetIsValidFast("SYSt_Principal_Id"))
                    {
                        preparedCommand["@SYSt_Principal_Id"] = poco.SYSt_Principal_Id;
                    }

                    if (poco.GetIsValidFast("Titel"))
                    {
                        preparedCommand["@Titel"] = poco.Titel;
                    }

                    if (poco.GetIsValidFast("ErstelltAm"))
                    {
                        preparedCommand["@ErstelltAm"] = poco.ErstelltAm;
                    }

                    if (poco.GetIsValidFast("BearbeitetAm"))
                    {
                        preparedCommand["@BearbeitetAm"] = poco.BearbeitetAm;
                    }

                    if (poco.GetIsValidFast("Einstellungen"))
                    {
                        preparedCommand["@Einstellungen"] = poco.Einstellungen;
                    }

                    if (poco.GetIsValidFast("RowVersion"))
                    {
                        preparedCommand["@RowVersion"] = poco.RowVersion;
                    }

                    //
                    // Execute To set the SYSt_ListenLayoutVerwaltung_Id
                    //
                    using (var dbDataReader = connection.ExecuteReader(preparedCommand))
                    {
                        // ToList reads all rows of this POCO's result before any item is yielded,
                        // so the caller's work between items never interleaves with reading. The
                        // reader is disposed once this POCO's items have been yielded, before the
                        // next command is built.
                        foreach (var item in GetAll<ListenLayoutVerwaltungPoco>(dbDataReader, ListenLayoutVerwaltungDataLayerBase.IsSYSt_ListenLayoutVerwaltung, CreateNewSYSt_ListenLayoutVerwaltungPoco).ToList())
                        {
                            yield return item;
                        }
                    }
                }
            }
            finally
            {
                // Disposes the last command, also when the caller stops enumerating early or an
                // exception is thrown.
                if (preparedCommand != null)
                    preparedCommand.Dispose();
            }
        }

        #endregion

        #region Delete methodes

        /// <summary>
        /// Opens its own connection, deletes every POCO of the sequence through it, and then
        /// disposes it.
        /// </summary>
        public void DeletePreparedListenLayoutVerwaltung(IEnumerable<ListenLayoutVerwaltungPoco> pocos)
        {
            using (var connection = DatabaseConnectionsManager.CreateConnection())
            {
                DeletePreparedListenLayoutVerwaltung(connection, pocos);
            }
        }

        public void DeletePreparedListenLayoutVerwaltung(IDatabaseConnection connection,
            IEnumerable<ListenLayoutVerwaltungPoco> pocos)
        {
            // Deletes by Id alone. RowVersion and the POCO's other fields play no part, and an Id
            // with no matching row deletes nothing.
            var commandText = @"DELETE FROM [dbo].[SYSt_ListenLayoutVerwaltung]  
                           WHERE [dbo].[SYSt_ListenLayoutVerwaltung].[SYSt_ListenLayoutVerwaltung_Id] = @SYSt_ListenLayoutVerwaltung_Id
                            ";

            //
            // Create a prepared delete command, that will be cached and
            // only the parameters will be changed. 
            //
            using (var preparedCommand = connection.CreateCommand(commandText, CommandType.Text,
                connection.CreateParameter("@SYSt_ListenLayoutVerwaltung_Id", DbType.Guid, 16, 0, 0)))
            {
                //
                // Prepare command to gain speed
                //
                preparedCommand.Prepare();

                // AllExecute runs the lambda once per POCO. Each POCO costs one execution of the
                // same prepared command, with only the parameter value changing between runs.
                pocos.AllExecute(p =>
                {
                    preparedCommand["@SYSt_ListenLayoutVerwaltung_Id"] = p.SYSt_ListenLayoutVerwaltung_Id;
                    connection.ExecuteNonQuery(preparedCommand);
                });
            }
        }

        #endregion

        #region SetCustomConditionParameter callback

        /// <summary>
        /// Customized how to eventually change a condition parameter
        /// </summary>
        protected virtual bool SetCustomConditionParameter(string propertyName, ConditionParameter conditionParameter, IDatabaseConnection connection)
        {
            // The base version returns false for every property. It is handed to
            // DatabaseConditionCreator by the filter condition builder, and derived classes
            // override it to act on a ConditionParameter for a given property name.
            return false;
        }

        #endregion


        #region TriggerExists
        private bool TriggerExists(IDatabaseConnection connection, string tableName)
        {
            // Counts the triggers whose parent table has this name. sys.tables.name holds the bare
            // name, so tableName must be given as SYSt_ListenLayoutVerwaltung rather than as the
            // bracketed, schema-qualified constant. A table of the same name in another schema is
            // counted too.
            const string q = @"SELECT COUNT_BIG(*) FROM sys.triggers tr INNER JOIN sys.tables t ON tr.parent_id = t.object_id
                           Where t.name = @tableName";

            // Convert.ToBoolean turns any non-zero count into true; for example, 2 triggers gives
            // true and 0 gives false.
            return System.Convert.ToBoolean(connection.ExecuteScalar<Int64>(q, new DbParameter[]{
                connection.CreateParameter("@tableName", () => tableName)
            }));
        }

        #endregion

        #region SYSp_get_id
        private int? GetLookupId(IDatabaseConnection connection, string tableName, bool startTransaction)
        {

            const string spPureIdFun = "sp10it_get_id";

            var parameters = new DbParameter[]{
                connection.CreateParameter("@tableName",() => tableName),
                // outputParameter
                connection.CreateParameter("@newId",DbType.Int32,ParameterDirection.Output),
                connection.CreateParameter("@bStartTrans",() => startTransaction)
            };

            connection.ExecuteNonQuery(spPureIdFun, CommandType.StoredProcedure, parameters);

            // parameters[1] is the @newId output parameter, so the order of the array above must
            // not change. Its value is read only after ExecuteNonQuery has returned.
            var result = Convert.ToInt32(parameters[1].Value);
            // For example, an output of 42 returns 42, while an output of -1 returns null.
            return result == -1 ? null : new int?(result);
        }



        #endregion

    }

}
