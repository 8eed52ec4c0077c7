/*
 * Reads and writes rows of two tables. For Aktenstruktur it inserts or updates entries with one
 * command per entry and yields the rows each command returns, deletes entries by AS_Id, and
 * fetches a lookup id. For DokVGueltigkeit it reads rows, either as full objects or limited to the
 * properties a template marks valid, and caches column metadata for building filter conditions.
 * The same template decides which columns the SELECT lists and which columns the reader factory
 * reads, so both must stay in step. Overloads without a connection open one, call the connection
 * overload, and fully read the results before disposing the connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Microsoft.Practices.ServiceLocation;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Shared.Core.AccessControl;
using Daltetec.Framework.Shared.Core.BasicServices;
using Daltetec.Framework.Shared.Core.BusinessEntities;
using Daltetec.Framework.Shared.Core.Encryption;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using Daltetec.Pelriro.Server.Core.DataLayerInterfaces;
using Daltetec.Pelriro.Shared.Core.Allgemein;

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    public abstract partial class PelriroAllgemeinDataLayerBase
    {
        #region Methods
        #region "Aktenstruktur"

        #region InsertOrUpdate

        /// <summary>
        /// Wraps the single entry in a sequence and returns the first row the command gives back,
        /// or null when it returns none. The connection-less overload already returns a full list,
        /// so the command has run before the connection is disposed.
        /// </summary>
        public AktenstrukturPoco InsertOrUpdateAktenstruktur(AktenstrukturPoco poco)
        {
            return this.InsertOrUpdatePreparedAktenstruktur(poco.AsEnumerable()).FirstOrDefault( );
        }

        /// <summary>
        /// The connection overload is a lazy iterator. FirstOrDefault pulls one item, which runs
        /// this entry's command, then disposes the enumerator, and the iterator's finally block
        /// disposes the command. The caller's connection must be open at that point.
        /// </summary>
        public AktenstrukturPoco InsertOrUpdateAktenstruktur(IDatabaseConnection connection, AktenstrukturPoco poco)
        {
            return this.InsertOrUpdatePreparedAktenstruktur(connection, poco.AsEnumerable()).FirstOrDefault( );
        }

        public IEnumerable<AktenstrukturPoco> InsertOrUpdatePreparedAktenstruktur(IEnumerable<AktenstrukturPoco> pocos)
        {
            using (var connection = DatabaseConnectionsManager.CreateConnection( ))
            {
                // ToList is required here. The overload returns a lazy iterator, so returning it
                // unread would run the commands after the using block has disposed the connection.
                return this.InsertOrUpdatePreparedAktenstruktur(connection, pocos).ToList( );
            }
        }

        /// <summary>
        /// Iterator method: no command runs until the caller enumerates, and the connection must
        /// stay open through the whole enumeration. An entry whose command returns no rows adds
        /// nothing to the output, so the output count can differ from the number of input entries.
        /// </summary>
        public IEnumerable<AktenstrukturPoco> InsertOrUpdatePreparedAktenstruktur(IDatabaseConnection connection, IEnumerable<AktenstrukturPoco> pocos)
        {
            // Kept outside the loop so each iteration can dispose the previous entry's command and
            // the finally block can dispose the last one.
            IDatabaseCommand preparedCommand = null;

            try
            {
                foreach (var poco in pocos)
                {
                    // The command is built from each entry's own valid fields, so no entry reuses
                    // another entry's values.
                    if (preparedCommand != null)
                    {
                        // By this point the previous entry's reader has already been closed by its
                        // using block, so disposing its command is safe to do here.
                        preparedCommand.Dispose();
                    }
                    // Prepare is called before any parameter value is set. Parameters whose
                    // property is not valid on the entry get no value assigned in this method.
                    preparedCommand = CreateInsertOrUpdateCommand(connection, poco);
                    preparedCommand.Prepare( );

                    // Only properties marked valid on the entry are written to the command.
                    if (poco.GetIsValidFast("AS_Id"))
                    {
                        preparedCommand["@AS_Id"] = poco.AS_Id;
                    }

                    if (poco.GetIsValidFast("Akt_Id"))
                    {
                        preparedCommand["@Akt_Id"] = poco.Akt_Id;
                    }

                    if (poco.GetIsValidFast("DI_Id"))
                    {
                        preparedCommand["@DI_Id"] = poco.DI_Id;
                    }

                    if (poco.GetIsValidFast("Zt_Id"))
                    {
                        preparedCommand["@Zt_Id"] = poco.Zt_Id;
                    }

                    if (poco.GetIsValidFast("DokV_Id"))
                    {
                        preparedCommand["@DokV_Id"] = poco.DokV_Id;
                    }

                    if (poco.GetIsValidFast("Reg_Id"))
                    {
                        preparedCommand["@Reg_Id"] = poco.Reg_Id;
                    }

                    if (poco.GetIsValidFast("App_Id"))
                    {
                        preparedCommand["@App_Id"] = poco.App_Id;
                    }

                    if (poco.GetIsValidFast("AS_Text"))
                    {
                        preparedCommand["@AS_Text"] = poco.AS_Text;
                    }

                    if (poco.GetIsValidFast("AS_Link"))
                    {
                        preparedCommand["@AS_Link"] = poco.AS_Link;
                    }

                    if (poco.GetIsValidFast("AS_ParentId"))
                    {
                        preparedCommand["@AS_ParentId"] = poco.AS_ParentId;
                    }

                    if (poco.GetIsValidFast("AS_SortNr"))
                    {
                        preparedCommand["@AS_SortNr"] = poco.AS_SortNr;
                    }

                    if (poco.GetIsValidFast("AS_System"))
                    {
                        preparedCommand["@AS_System"] = poco.AS_System;
                    }

                    if (poco.GetIsValidFast("dmProperties"))
                    {
                        preparedCommand["@dmProperties"] = poco.dmProperties;
                    }

                    if (poco.GetIsValidFast("flRegTree"))
                    {
                        preparedCommand["@flRegTree"] = poco.flRegTree;
                    }

                    if (poco.GetIsValidFast("FilterGroupId"))
                    {
                        preparedCommand["@FilterGroupId"] = poco.FilterGroupId;
                    }

                    if (poco.GetIsValidFast("ReleaseType"))
                    {
                        preparedCommand["@ReleaseType"] = poco.ReleaseType;
                    }

                    if (poco.GetIsValidFast("ReleaseId"))
                    {
                        preparedCommand["@ReleaseId"] = poco.ReleaseId;
                    }

                    if (poco.GetIsValidFast("AS_LinkSourceId"))
                    {
                        preparedCommand["@AS_LinkSourceId"] = poco.AS_LinkSourceId;
                    }

                    // Each input entry runs its own command and its rows are read and buffered
                    // before being yielded, so the reader is closed before the caller resumes and
                    // before the next entry runs its command.
                    using (var dbDataReader = connection.ExecuteReader(preparedCommand))
                    {
                        // GetAll receives IsAktenstruktur and the Aktenstruktur factory. Its rows
                        // are copied into a list so the reader can be closed before the first row
                        // is yielded.
                        foreach (var returnPoco in GetAll(dbDataReader, IsAktenstruktur, this.CreateNewAktenstrukturPoco).ToList( ))
                        {
                            yield return returnPoco;
                        }
                    }
                }
            }
            finally
            {
                // Disposes only the command of the last entry processed, because earlier ones were
                // disposed inside the loop. For an empty input no command is ever created, so
                // nothing is disposed here. The block also runs when the caller stops enumerating
                // early.
                if (preparedCommand != null)
                {
                    preparedCommand.Dispose( );
                }
            }
        }

        #endregion

        #region Delete

        /// <summary>
        /// This method returns void and is not lazy, so every delete has executed before the
        /// connection is disposed.
        /// </summary>
        public void DeletePreparedAktenstruktur(IEnumerable<AktenstrukturPoco> pocos)
        {
            using (var connection = DatabaseConnectionsManager.CreateConnection( ))
            {
                this.DeletePreparedAktenstruktur(connection, pocos);
            }
        }

        /// <summary>
        /// Only AS_Id is read from each entry; all other properties are ignored. The deletes run
        /// one statement at a time on the given connection, and no transaction is opened here. An
        /// AS_Id that matches no row deletes nothing, and this code raises no error for it.
        /// </summary>
        public void DeletePreparedAktenstruktur(IDatabaseConnection connection, IEnumerable<AktenstrukturPoco> pocos)
        {
            string cmdText = @"DELETE FROM [dbo].[Aktenstruktur]  
                           WHERE [dbo].[Aktenstruktur].[AS_Id] = @AS_Id
                            ";

            // The single parameter is declared with its type before Prepare. That lets one
            // prepared command be reused for every entry, with only the value changing.
            using (var preparedCommand = connection.CreateCommand(cmdText,
                CommandType.Text,
                new[] { connection.CreateParameter("@AS_Id", DbType.Int32, 4, 10, 0) }
            ))
            {
                preparedCommand.Prepare( );

                // For each entry it is handed, the lambda overwrites the one parameter value and
                // executes the delete, so no value carries over from one entry to the next.
                pocos.AllExecute(p =>
                    {
                        preparedCommand["@AS_Id"] = p.AS_Id;
                        connection.ExecuteNonQuery(preparedCommand);
                    }
                );
            }
        }

        #endregion

        #region Other

        public int? GetLookupIdAktenstruktur(bool startTransaction)
        {
            using (var connection = DatabaseConnectionsManager.CreateConnection( ))
            {
                return this.GetLookupIdAktenstruktur(connection, startTransaction);
            }
        }

        /// <summary>
        /// Passes the table name "Aktenstruktur" and the caller's startTransaction flag on
        /// unchanged.
        /// </summary>
        public int? GetLookupIdAktenstruktur(IDatabaseConnection connection, bool startTransaction)
        {
            return this.GetLookupId(connection, "Aktenstruktur", startTransaction);
        }

        #endregion

        #endregion

        #region "DokVGueltigkeit"

        /// <summary>
        /// Appended as-is between the table name and the WHERE clause, with no separator. An
        /// override must therefore begin with a space, for example " INNER JOIN ...", or the SQL
        /// text runs together.
        /// </summary>
        protected virtual string tDokVGueltigkeitJoin => "";

        /// <summary>
        /// By default the caller's ORDER BY text is returned unchanged, and an empty string when
        /// none is given. Subclasses can override it to supply their own ordering.
        /// </summary>
        protected virtual string GettDokVGueltigkeitOrderBy(string orderBy = "")
        {
            return orderBy;
        }

        /// <summary>
        /// Reads all ten columns by name, so the reader must contain every one of them; their order
        /// does not matter. diPeriod is read as Int16 to match its smallint column. flIDDokVReplace
        /// is the only nullable column and is read with GetNullableInt32. This is the fallback for
        /// reads without a template and is the factory the watcher uses.
        /// </summary>
        protected DokVGueltigkeitPoco CreateNewtDokVGueltigkeitPoco(DbDataReader dbDataReader)
        {
            return new DokVGueltigkeitPoco
                   {
                       idDokVGueltigkeit = dbDataReader.GetInt32("idDokVGueltigkeit"),
                       flIDApp = dbDataReader.GetInt32("flIDApp"),
                       dlDokVKey = dbDataReader.GetInt32("dlDokVKey"),
                       dlYearValidFrom = dbDataReader.GetInt32("dlYearValidFrom"),
                       dlYearValidUntil = dbDataReader.GetInt32("dlYearValidUntil"),
                       diPeriod = dbDataReader.GetInt16("diPeriod"),
                       dlYearReplaced = dbDataReader.GetInt32("dlYearReplaced"),
                       dlYearReplacedUntil = dbDataReader.GetInt32("dlYearReplacedUntil"),
                       flIDDokVReplace = dbDataReader.GetNullableInt32("flIDDokVReplace"),
                       dlAktentyp = dbDataReader.GetInt32("dlAktentyp"),
                   };
        }

        /// <summary>
        /// Reads only the columns the template marks valid, matching the SELECT list that
        /// GettDokVGueltigkeitDefaulSqlColumsFromTemplate builds for the same template. Properties
        /// that are not read keep their default values. Example: with only flIDApp and dlAktentyp
        /// valid, the query selects those two columns and the returned object has only those two
        /// set. When the template or its ValidProperties is null, it falls back to the full read,
        /// which matches the default column list.
        /// </summary>
        protected DokVGueltigkeitPoco CreateNewtDokVGueltigkeitPocoByTemplate(DbDataReader dbDataReader, DokVGueltigkeitPoco template)
        {
            if (template != null && template.ValidProperties != null)
            {
                var poco = new DokVGueltigkeitPoco();

                if (template.GetIsValidFast("idDokVGueltigkeit"))
                {
                    poco.idDokVGueltigkeit = dbDataReader.GetInt32("idDokVGueltigkeit");
                }

                if (template.GetIsValidFast("flIDApp"))
                {
                    poco.flIDApp = dbDataReader.GetInt32("flIDApp");
                }

                if (template.GetIsValidFast("dlDokVKey"))
                {
                    poco.dlDokVKey = dbDataReader.GetInt32("dlDokVKey");
                }

                if (template.GetIsValidFast("dlYearValidFrom"))
                {
                    poco.dlYearValidFrom = dbDataReader.GetInt32("dlYearValidFrom");
                }

                if (template.GetIsValidFast("dlYearValidUntil"))
                {
                    poco.dlYearValidUntil = dbDataReader.GetInt32("dlYearValidUntil");
                }

                if (template.GetIsValidFast("diPeriod"))
                {
                    poco.diPeriod = dbDataReader.GetInt16("diPeriod");
                }

                if (template.GetIsValidFast("dlYearReplaced"))
                {
                    poco.dlYearReplaced = dbDataReader.GetInt32("dlYearReplaced");
                }

                if (template.GetIsValidFast("dlYearReplacedUntil"))
                {
                    poco.dlYearReplacedUntil = dbDataReader.GetInt32("dlYearReplacedUntil");
                }

                if (template.GetIsValidFast("flIDDokVReplace"))
                {
                    poco.flIDDokVReplace = dbDataReader.GetNullableInt32("flIDDokVReplace");
                }

                if (template.GetIsValidFast("dlAktentyp"))
                {
                    poco.dlAktentyp = dbDataReader.GetInt32("dlAktentyp");
                }

                return poco;
            }

            return this.CreateNewtDokVGueltigkeitPoco(dbDataReader);
        }

        /// <summary>
        /// For each valid property, in this fixed order, it appends "table.[column],". It then
        /// trims the text and drops the trailing comma. Example: with idDokVGueltigkeit and
        /// diPeriod valid, it returns "T.[idDokVGueltigkeit],T.[diPeriod]", where T is the table
        /// name. When ValidProperties is non-null but no property is valid, the result is an empty
        /// string. A null template or null ValidProperties returns the default column list instead.
        /// </summary>
        protected static string GettDokVGueltigkeitDefaulSqlColumsFromTemplate(DokVGueltigkeitPoco template)
        {
            if (template != null && template.ValidProperties != null)
            {
                var stringBuilder = new StringBuilder();
                var tableName = tDokVGueltigkeitTableName;

                if (template.GetIsValidFast("idDokVGueltigkeit"))
                {
                    stringBuilder.AppendFormat("{0}.[{1}],", tableName, "idDokVGueltigkeit");
                }

                if (template.GetIsValidFast("flIDApp"))
                {
                    stringBuilder.AppendFormat("{0}.[{1}],", tableName, "flIDApp");
                }

                if (template.GetIsValidFast("dlDokVKey"))
                {
                    stringBuilder.AppendFormat("{0}.[{1}],", tableName, "dlDokVKey");
                }

                if (template.GetIsValidFast("dlYearValidFrom"))
                {
                    stringBuilder.AppendFormat("{0}.[{1}],", tableName, "dlYearValidFrom");
                }

                if (template.GetIsValidFast("dlYearValidUntil"))
                {
                    stringBuilder.AppendFormat("{0}.[{1}],", tableName, "dlYearValidUntil");
                }

                if (template.GetIsValidFast("diPeriod"))
                {
                    stringBuilder.AppendFormat("{0}.[{1}],", tableName, "diPeriod");
                }

                if (template.GetIsValidFast("dlYearReplaced"))
                {
                    stringBuilder.AppendFormat("{0}.[{1}],", tableName, "dlYearReplaced");
                }

                if (template.GetIsValidFast("dlYearReplacedUntil"))
                {
                    stringBuilder.AppendFormat("{0}.[{1}],", tableName, "dlYearReplacedUntil");
                }

                if (template.GetIsValidFast("flIDDokVReplace"))
                {
                    stringBuilder.AppendFormat("{0}.[{1}],", tableName, "flIDDokVReplace");
                }

                if (template.GetIsValidFast("dlAktentyp"))
                {
                    stringBuilder.AppendFormat("{0}.[{1}],", tableName, "dlAktentyp");
                }

                var returnValue = stringBuilder.ToString().Trim();

                // Removes exactly one trailing comma. The Length check keeps an empty result from
                // being touched.
                if (returnValue.Length > 0 && returnValue.EndsWith(","))
                {
                    returnValue = returnValue.Remove(returnValue.Length - 1);
                }

                return returnValue;
            }

            return tDokVGueltigkeitDefaulSqlColums;
        }

        /// <summary>
        /// Requires at least ten columns, since 9 &lt; FieldCount. The first ten names must also
        /// match exactly and in this order. Extra columns after the tenth are allowed, but a reader
        /// holding all ten columns in another order fails the check.
        /// </summary>
        protected static bool IstDokVGueltigkeit(DbDataReader dbDataReader)
        {
            return 9 < dbDataReader.FieldCount && dbDataReader.GetName(0) == "idDokVGueltigkeit" && dbDataReader.GetName(1) == "flIDApp" && dbDataReader.GetName(2) == "dlDokVKey" && dbDataReader.GetName(3) == "dlYearValidFrom" && dbDataReader.GetName(4) == "dlYearValidUntil" && dbDataReader.GetName(5) == "diPeriod" && dbDataReader.GetName(6) == "dlYearReplaced" && dbDataReader.GetName(7) == "dlYearReplacedUntil" && dbDataReader.GetName(8) == "flIDDokVReplace" && dbDataReader.GetName(9) == "dlAktentyp";
        }

        /// <summary>
        /// The watcher gets the full-read factory, so every object it builds has all ten properties
        /// set, whatever template other queries use.
        /// </summary>
        public WatcherBase<DokVGueltigkeitPoco> CreateDokVGueltigkeitWatcher()
        {
            return new DokVGueltigkeitWatcher(this.ServiceLocator, this.CreateNewtDokVGueltigkeitPoco);
        }

        #region Filter

        /// <summary>
        /// Built on the first access and stored in the field; later accesses return the same
        /// object. Dictionary keys are the plain column names, while ColumnName holds the bracketed
        /// form. This metadata is passed to DatabaseConditionCreator to turn a template's filter
        /// conditions into SQL and parameters.
        /// </summary>
        public IDatabaseTableColumnInformation GettDokVGueltigkeitDatabaseTableColumnInformation
        {
            get
            {
                if (this._tDokVGueltigkeitDatabaseTableColumnInformation == null)
                {
                    this._tDokVGueltigkeitDatabaseTableColumnInformation = new DatabaseTableColumnInformation
                                                                           {
                                                                               TableName = tDokVGueltigkeitTableName
                                                                           };

                    this._tDokVGueltigkeitDatabaseTableColumnInformation.Columns.Add("idDokVGueltigkeit", new DatabaseColumnInformation
                                                                                                          {
                                                                                                              ColumnName = "[idDokVGueltigkeit]",
                                                                                                              DataType = DbType.Int32,
                                                                                                              IsNullable = false,
                                                                                                              SqlDataType = SqlDbType.Int,
                                                                                                          }
                    );

                    this._tDokVGueltigkeitDatabaseTableColumnInformation.Columns.Add("flIDApp", new DatabaseColumnInformation
                                                                                                {
                                                                                                    ColumnName = "[flIDApp]",
                                                                                                    DataType = DbType.Int32,
                                                                                                    IsNullable = false,
                                                                                                    SqlDataType = SqlDbType.Int,
                                                                                                }
                    );

                    this._tDokVGueltigkeitDatabaseTableColumnInformation.Columns.Add("dlDokVKey", new DatabaseColumnInformation
                                                                                                  {
                                                                                                      ColumnName = "[dlDokVKey]",
                                                                                                      DataType = DbType.Int32,
                                                                                                      IsNullable = false,
                                                                                                      SqlDataType = SqlDbType.Int,
                                                                                                  }
                    );

                    this._tDokVGueltigkeitDatabaseTableColumnInformation.Columns.Add("dlYearValidFrom", new DatabaseColumnInformation
                                                                                                         {
                                                                                                             ColumnName = "[dlYearValidFrom]",
                                                                                                             DataType = DbType.Int32,
                                                                                                             IsNullable = false,
                                                                                                             SqlDataType = SqlDbType.Int,
                                                                                                         }
                    );

                    this._tDokVGueltigkeitDatabaseTableColumnInformation.Columns.Add("dlYearValidUntil", new DatabaseColumnInformation
                                                                                                          {
                                                                                                              ColumnName = "[dlYearValidUntil]",
                                                                                                              DataType = DbType.Int32,
                                                                                                              IsNullable = false,
                                                                                                              SqlDataType = SqlDbType.Int,
                                                                                                          }
                    );

                    this._tDokVGueltigkeitDatabaseTableColumnInformation.Columns.Add("diPeriod", new DatabaseColumnInformation
                                                                                                 {
                                                                                                     ColumnName = "[diPeriod]",
                                                                                                     DataType = DbType.Int16,
                                                                                                     IsNullable = false,
                                                                                                     SqlDataType = SqlDbType.SmallInt,
                                                                                                 }
                    );

                    this._tDokVGueltigkeitDatabaseTableColumnInformation.Columns.Add("dlYearReplaced", new DatabaseColumnInformation
                                                                                                        {
                                                                                                            ColumnName = "[dlYearReplaced]",
                                                                                                            DataType = DbType.Int32,
                                                                                                            IsNullable = false,
                                                                                                            SqlDataType = SqlDbType.Int,
                                                                                                        }
                    );

                    this._tDokVGueltigkeitDatabaseTableColumnInformation.Columns.Add("dlYearReplacedUntil", new DatabaseColumnInformation
                                                                                                             {
                                                                                                                 ColumnName = "[dlYearReplacedUntil]",
                                                                                                                 DataType = DbType.Int32,
                                                                                                                 IsNullable = false,
                                                                                                                 SqlDataType = SqlDbType.Int,
                                                                                                             }
                    );

                    // The only column marked nullable here, which matches the nullable read in the
                    // reader factories.
                    this._tDokVGueltigkeitDatabaseTableColumnInformation.Columns.Add("flIDDokVReplace", new DatabaseColumnInformation
                                                                                                        {
                                                                                                            ColumnName = "[flIDDokVReplace]",
                                                                                                            DataType = DbType.Int32,
                                                                                                            IsNullable = true,
                                                                                                            SqlDataType = SqlDbType.Int,
                                                                                                        }
                    );

                    this._tDokVGueltigkeitDatabaseTableColumnInformation.Columns.Add("dlAktentyp", new DatabaseColumnInformation
                                                                                                    {
                                                                                                        ColumnName = "[dlAktentyp]",
                                                                                                        DataType = DbType.Int32,
                                                                                                        IsNullable = false,
                                                                                                        SqlDataType = SqlDbType.Int,
                                                                                                    }
                    );
                }

                return this._tDokVGueltigkeitDatabaseTableColumnInformation;
            }
        }

        /// <summary>
        /// Returns an empty string. GetDokVGueltigkeitFilterCondition therefore leaves a non-empty
        /// condition unchanged and turns an empty one into null.
        /// </summary>
        private string GeneratePermissionSqltDokVGueltigkeit()
        {
            var returnValue = String.Empty;

            return returnValue;
        }

        /// <summary>
        /// Returns null when the template is null, when it does not implement IFilterConditions, or
        /// when the condition creator returns null. Callers read null as "no WHERE clause and no
        /// parameters". Errors reported by the creator are thrown as a fault exception instead.
        /// </summary>
        public DatabaseConditionResult GetDokVGueltigkeitFilterCondition(IDatabaseConnection connection, DokVGueltigkeitPoco filterTemplate, Boolean includePermissions = true)
        {
            if (filterTemplate == null)
            {
                return null;
            }

            // The template is only used as a filter when its runtime type implements
            // IFilterConditions. Otherwise it only selects columns.
            if (!(filterTemplate is IFilterConditions filter))
            {
                return null;
            }

            // SetCustomConditionParameter is passed as the callback the creator uses for custom
            // condition parameters. The column metadata supplies each column's bracketed name and
            // types.
            var result = DatabaseConditionCreator.CreateDatabaseCondition(filter.FilterConditions, this.GettDokVGueltigkeitDatabaseTableColumnInformation, connection, this.SetCustomConditionParameter);

            if (result == null)
            {
                return null;
            }

            if (result.HasErrors)
            {
                throw result.Error.CreateFaultException( );
            }

            if (includePermissions)
            {
                var permissions = this.GeneratePermissionSqltDokVGueltigkeit( );

                if (!String.IsNullOrEmpty(result.Condition))
                {
                    // Joins the permission text and the filter with " AND " only when the
                    // permission text is non-empty. Example: permissions "P" and condition "C"
                    // give "P AND C"; empty permissions and "C" give "C".
                    result.Condition = string.Format("{0}{1}{2}", permissions, String.IsNullOrEmpty(permissions) ? "" : " AND ", result.Condition);
                }
                else
                {
                    // With no filter condition, the permission text becomes the whole condition.
                    // When that text is empty too, the condition is set to null.
                    result.Condition = String.IsNullOrEmpty(permissions) ? null : permissions;
                }
            }

            return result;
        }

        #endregion

        #region GetByTemplate

        /// <summary>
        /// Holt die durch ein Objekt der DokVGueltigkeitPoco definierten Eintraege aus der Datenbank.<see cref="DokVGueltigkeitPoco"/>.
        /// Der Inhalt des Vorlage-Objekts ist maßgebend welche Eigenschaften geholt werden.
        /// </summary>
        /// <param name="template">Vorlage für die Auswahl welche Eigenschaften geholt werden.</param>
        /// <returns>Liste mit den gefundenen Objekten der Klasse <see cref="DokVGueltigkeitPoco"/></returns>
        public IEnumerable<DokVGueltigkeitPoco> GetDokVGueltigkeitByTemplate(DokVGueltigkeitPoco template)
        {
            // The second argument to ExceptionManager.Process is an empty sequence, used as the
            // fallback result. The inner overload returns a full list, so the rows are read before
            // the connection is disposed.
            return ExceptionManager.Process(() =>
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return this.GetDokVGueltigkeitByTemplate(connection, template);
                }
            }, Enumerable.Empty<DokVGueltigkeitPoco>());
        }

        	/// <summary>
        /// Holt die durch ein Objekt der DokVGueltigkeitPoco definierten Eintraege aus der Datenbank.<see cref="DokVGueltigkeitPoco"/>.
        /// Der Inhalt des Vorlage-Objekts ist maßgebend welche Eigenschaften geholt werden.
        /// </summary>
        /// <param name="connection">DatenbankVerbindung.</param>
        /// <param name="template">Vorlage für die Auswahl welche Eigenschaften geholt werden.</param>
        /// <returns>Liste mit den gefundenen Objekten der Klasse <see cref="DokVGueltigkeitPoco"/></returns>
        public IEnumerable<DokVGueltigkeitPoco> GetDokVGueltigkeitByTemplate(IDatabaseConnection connection, DokVGueltigkeitPoco template)
        {
            return ExceptionManager.Process(() =>
            {
                // Permissions
                var filterCondition = this.GetDokVGueltigkeitFilterCondition(connection, template);
                // A WHERE clause is added only for a non-empty condition. It starts with a space
                // because it is appended directly after the table name and join text.
                var where = filterCondition == null ? "" : (String.IsNullOrEmpty(filterCondition.Condition) ? "" : String.Format(" WHERE {0}", filterCondition.Condition));

                // The same template drives both the column list and the reader factory, so the
                // factory reads exactly the columns selected. When there is no filter condition,
                // null parameters are passed.
                using (var dbDataReader = connection.ExecuteReader($"SELECT {GettDokVGueltigkeitDefaulSqlColumsFromTemplate(template)} FROM {tDokVGueltigkeitTableName}{this.tDokVGueltigkeitJoin}{where}",
                    CommandType.Text,
                    CommandBehavior.Default,
                    filterCondition?.DbParameter
                ))
                {
                    // ToList reads every row while the reader and connection are still open. A
                    // lazy result would be enumerated only after both were disposed.
                    return GetAllByTemplate(dbDataReader, template, this.CreateNewtDokVGueltigkeitPocoByTemplate).ToList( );
                }
            }, Enumerable.Empty<DokVGueltigkeitPoco>());
        }

        #endregion

        #region AsSream

        /// <summary>
        /// Returns a stream object taken from the service locator and set up by
        /// InitializeByTemplate, or null as the ExceptionManager fallback. The query-building
        /// lambda receives a connection and returns both the SQL text and the filter parameters.
        /// </summary>
        public Stream GetDokVGueltigkeitByTemplateAsStream(DokVGueltigkeitPoco template, Action<Object, Object> extendedDataAction = null, Object extendedDataContext = null)
        {
            return ExceptionManager.Process<Stream>(() =>
            {
                var returnValue = this.ServiceLocator.GetInstance<AsyncSerializePocoStream>( );

                returnValue.InitializeByTemplate(connection =>
                    {
                        // Permissions
                        var filterCondition = this.GetDokVGueltigkeitFilterCondition(connection, template);
                        var where = filterCondition == null ? "" : (String.IsNullOrEmpty(filterCondition.Condition) ? "" : String.Format(" WHERE {0}", filterCondition.Condition));
                        // Two statements share the same FROM, join and WHERE text, so the
                        // COUNT_BIG total matches the number of rows the second SELECT returns.
                        // OPTION (FAST 100) is the SQL Server hint that asks the optimizer to
                        // return the first 100 rows quickly.
                        var sqlTemplate = $"SELECT COUNT_BIG(*) FROM {tDokVGueltigkeitTableName}{this.tDokVGueltigkeitJoin}{where}; SELECT {GettDokVGueltigkeitDefaulSqlColumsFromTemplate(template)} FROM {tDokVGueltigkeitTableName}{this.tDokVGueltigkeitJoin}{where}{" OPTION (FAST 100)"}";

                        return Tuple.Create(sqlTemplate, filterCondition?.DbParameter);
                    },
                    CommandType.Text,
                    CommandBehavior.Default,
                    (reader, pocoTemplate) => this.CreateNewtDokVGueltigkeitPocoByTemplate(reader, (DokVGueltigkeitPoco)pocoTemplate),
                    extendedDataAction,
                    extendedDataContext,
                    template);

                return returnValue;
            }, null);
        }

        #endregion

        #region GetAll

        /// <summary>
        /// Holt DokVGueltigkeit aus der Datenbank.
        /// </summary>
        /// <returns>IEnumerable&lt;DokVGueltigkeitPoco&gt;</returns>
        public IEnumerable<DokVGueltigkeitPoco> GetAllDokVGueltigkeit(Int32 idDokVGueltigkeit)
        {
            // Opens its own connection and passes the id to the connection overload. The empty
            // sequence is the fallback result given to ExceptionManager.Process.
            return ExceptionManager.Process(() =>
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return this.GetAllDokVGueltigkeit(connection, idDokVGueltigkeit);
                }
            }, Enumerable.Empty<DokVGueltigkeitPoco>());
        }

        #endregion

        #endregion

        #endregion
    }
}
