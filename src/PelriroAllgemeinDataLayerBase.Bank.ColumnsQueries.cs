/*
 * Reads rows of the tBank table into BankPoco objects, either as lists or as asynchronously filled
 * streams. Query methods build SQL text from the table name, the join text and a WHERE part, run
 * it on a connection, and hand the reader to the row builders. Template-driven queries use a
 * template's valid properties twice: once to choose the selected columns and once to choose which
 * reader fields are copied, so both sides must list the same columns. Filter conditions come from
 * the template through DatabaseConditionCreator and the lazily built column metadata, and the
 * permission text is merged into them. Public overloads without a connection create and dispose
 * one themselves and delegate to the overload that takes a connection.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data;
using System.Linq;
using System.Text;
using System.IO;

using Microsoft.Practices.ServiceLocation;

using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;

using Daltetec.Framework.Shared.Core.BasicServices;
using Daltetec.Framework.Shared.Core.BasicServices.DataTypes;
using Daltetec.Framework.Shared.Core.AccessControl;
using Daltetec.Framework.Shared.Core.System;

using Daltetec.Pelriro.Shared.Core.Allgemein;

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    #region Base
    /// <summary>
    /// This class is a base class for PelriroAllgemeinDataLayer providing
    /// basic functions. DO NOT CHANGE!
    /// </summary>
    public abstract partial class PelriroAllgemeinDataLayerBase 
    {
        #region tBank

        protected BankPoco CreateNewtBankPoco(DbDataReader dbDataReader)
        {
            // Copies all thirteen columns by name, so the reader must contain every one of them.
            // Columns the metadata marks nullable are read with the nullable getters, while IdBank
            // and dlAusland use plain GetInt32. RowVersion is read as binary.
            return new BankPoco()
                    {
                        IdBank = dbDataReader.GetInt32("IdBank"),
                        dcBLZ = dbDataReader.GetString("dcBLZ"),
                        dcBezeichnung = dbDataReader.GetString("dcBezeichnung"),
                        dcKurzbezeichnung = dbDataReader.GetString("dcKurzbezeichnung"),
                        dbIstHauptstelle = dbDataReader.GetNullableInt16("dbIstHauptstelle"),
                        flMitarbeiter = dbDataReader.GetNullableInt32("flMitarbeiter"),
                        ddDatum = dbDataReader.GetNullableDateTime("ddDatum"),
                        dcSWIFTCode = dbDataReader.GetString("dcSWIFTCode"),
                        dlAusland = dbDataReader.GetInt32("dlAusland"),
                        flAnredeschluessel = dbDataReader.GetNullableInt32("flAnredeschluessel"),
                        dcBriefanrede = dbDataReader.GetString("dcBriefanrede"),
                        dcAdressanrede = dbDataReader.GetString("dcAdressanrede"),
                        RowVersion = dbDataReader.GetBinary("RowVersion"),
                    };
        }
 
        protected BankPoco CreateNewtBankPocoByTemplate(DbDataReader dbDataReader,  BankPoco template)
        {
            // A null template or one without ValidProperties means no column choice was made, so
            // the code drops to the full read at the end. Otherwise only flagged columns are read,
            // and the rest keep the defaults of a new BankPoco.
            if(template != null && template.ValidProperties != null)
            {
                // The reader only holds the columns that GettBankDefaulSqlColumsFromTemplate
                // selected for the same template, so each column read below is guarded by the same
                // GetIsValidFast check. Reading an unselected column would ask the reader for a
                // field the query never returned.
                BankPoco bankPoco = new BankPoco();
                if (template.GetIsValidFast("IdBank"))
                {
                    bankPoco.IdBank = dbDataReader.GetInt32("IdBank");
                }
                if (template.GetIsValidFast("dcBLZ"))
                {
                    bankPoco.dcBLZ = dbDataReader.GetString("dcBLZ");
                }
                if (template.GetIsValidFast("dcBezeichnung"))
                {
                    bankPoco.dcBezeichnung = dbDataReader.GetString("dcBezeichnung");
                }
                if (template.GetIsValidFast("dcKurzbezeichnung"))
                {
                    bankPoco.dcKurzbezeichnung = dbDataReader.GetString("dcKurzbezeichnung");
                }
                if (template.GetIsValidFast("dbIstHauptstelle"))
                {
                    bankPoco.dbIstHauptstelle = dbDataReader.GetNullableInt16("dbIstHauptstelle");
                }
                if (template.GetIsValidFast("flMitarbeiter"))
                {
                    bankPoco.flMitarbeiter = dbDataReader.GetNullableInt32("flMitarbeiter");
                }
                if (template.GetIsValidFast("ddDatum"))
                {
                    bankPoco.ddDatum = dbDataReader.GetNullableDateTime("ddDatum");
                }
                if (template.GetIsValidFast("dcSWIFTCode"))
                {
                    bankPoco.dcSWIFTCode = dbDataReader.GetString("dcSWIFTCode");
                }
                if (template.GetIsValidFast("dlAusland"))
                {
                    bankPoco.dlAusland = dbDataReader.GetInt32("dlAusland");
                }
                if (template.GetIsValidFast("flAnredeschluessel"))
                {
                    bankPoco.flAnredeschluessel = dbDataReader.GetNullableInt32("flAnredeschluessel");
                }
                if (template.GetIsValidFast("dcBriefanrede"))
                {
                    bankPoco.dcBriefanrede = dbDataReader.GetString("dcBriefanrede");
                }
                if (template.GetIsValidFast("dcAdressanrede"))
                {
                    bankPoco.dcAdressanrede = dbDataReader.GetString("dcAdressanrede");
                }
                if (template.GetIsValidFast("RowVersion"))
                {
                    bankPoco.RowVersion = dbDataReader.GetBinary("RowVersion");
                }
                return bankPoco;
            }
            // Same fallback as the column builder, which then returns tBankDefaulSqlColums, so
            // query and reader still agree.
            return CreateNewtBankPoco(dbDataReader);
        }

        protected static string GettBankDefaulSqlColumsFromTemplate( BankPoco template)
        {
            // Builds a comma-separated column list in the fixed column order, each column
            // qualified with the table name and bracketed. The list has one entry for every
            // property the template marks valid.
            if (template != null && template.ValidProperties != null)
            {
                // For example, if only IdBank and dcBLZ are valid and the table name is T, the
                // builder holds "T.[IdBank],T.[dcBLZ]," before trimming.
                StringBuilder stringBuilder = new StringBuilder();
                string tableName = tBankTableName;

                if (template.GetIsValidFast("IdBank"))
                {
                    stringBuilder.AppendFormat("{0}.[{1}],", tableName, "IdBank");
                }

                if (template.GetIsValidFast("dcBLZ"))
                {
                    stringBuilder.AppendFormat("{0}.[{1}],", tableName, "dcBLZ");
                }

                if (template.GetIsValidFast("dcBezeichnung"))
                {
                    stringBuilder.AppendFormat("{0}.[{1}],", tableName, "dcBezeichnung");
                }

                if (template.GetIsValidFast("dcKurzbezeichnung"))
                {
                    stringBuilder.AppendFormat("{0}.[{1}],", tableName, "dcKurzbezeichnung");
                }

                if (template.GetIsValidFast("dbIstHauptstelle"))
                {
                    stringBuilder.AppendFormat("{0}.[{1}],", tableName, "dbIstHauptstelle");
                }

                if (template.GetIsValidFast("flMitarbeiter"))
                {
                    stringBuilder.AppendFormat("{0}.[{1}],", tableName, "flMitarbeiter");
                }

                if (template.GetIsValidFast("ddDatum"))
                {
                    stringBuilder.AppendFormat("{0}.[{1}],", tableName, "ddDatum");
                }

                if (template.GetIsValidFast("dcSWIFTCode"))
                {
                    stringBuilder.AppendFormat("{0}.[{1}],", tableName, "dcSWIFTCode");
                }

                if (template.GetIsValidFast("dlAusland"))
                {
                    stringBuilder.AppendFormat("{0}.[{1}],", tableName, "dlAusland");
                }

                if (template.GetIsValidFast("flAnredeschluessel"))
                {
                    stringBuilder.AppendFormat("{0}.[{1}],", tableName, "flAnredeschluessel");
                }

                if (template.GetIsValidFast("dcBriefanrede"))
                {
                    stringBuilder.AppendFormat("{0}.[{1}],", tableName, "dcBriefanrede");
                }

                if (template.GetIsValidFast("dcAdressanrede"))
                {
                    stringBuilder.AppendFormat("{0}.[{1}],", tableName, "dcAdressanrede");
                }

                if (template.GetIsValidFast("RowVersion"))
                {
                    stringBuilder.AppendFormat("{0}.[{1}],", tableName, "RowVersion");
                }

                // If no property is valid the builder is empty, and an empty string is returned.
                string sqlColumns = stringBuilder.ToString().Trim();

                // Each append ends with a comma, so exactly one trailing comma has to be cut. In
                // the example the result becomes "T.[IdBank],T.[dcBLZ]".
                if (sqlColumns.Length > 0 && sqlColumns.EndsWith(","))
                {
                    sqlColumns = sqlColumns.Remove(sqlColumns.Length - 1);
                }

                return sqlColumns;
            }
            // Without a usable template, the stored full column list is returned, matching what
            // CreateNewtBankPoco expects to read.
            return tBankDefaulSqlColums;
        }

        /// <summary>
        /// Is the DbDataReader member member tBank?
        /// </summary>
        /// <param name="dbDataReader">The DbDataReader to check</param>
        /// <returns><c>true</c> if the name of the DbDataReader fields are equivalent to the function's base, <c>false</c> otherwise.</returns>
        protected static bool IstBank(DbDataReader dbDataReader)
        {
            // Matches the reader's columns by position, not only by name: at least 13 fields are
            // required, and fields 0 to 12 must carry these names in this exact order. A reader
            // with the same names in another order, or with only 12 fields, yields false. The
            // FieldCount test comes first, so GetName is never called for an index past the end.
            return (12 < dbDataReader.FieldCount )&&
                (dbDataReader.GetName(0) == "IdBank") &&
                (dbDataReader.GetName(1) == "dcBLZ") &&
                (dbDataReader.GetName(2) == "dcBezeichnung") &&
                (dbDataReader.GetName(3) == "dcKurzbezeichnung") &&
                (dbDataReader.GetName(4) == "dbIstHauptstelle") &&
                (dbDataReader.GetName(5) == "flMitarbeiter") &&
                (dbDataReader.GetName(6) == "ddDatum") &&
                (dbDataReader.GetName(7) == "dcSWIFTCode") &&
                (dbDataReader.GetName(8) == "dlAusland") &&
                (dbDataReader.GetName(9) == "flAnredeschluessel") &&
                (dbDataReader.GetName(10) == "dcBriefanrede") &&
                (dbDataReader.GetName(11) == "dcAdressanrede") &&
                (dbDataReader.GetName(12) == "RowVersion");
        }


        /// <summary>
        /// Create a new instance of <see cref="PelriroAllgemeinDataLayerBase.BankWatcher">PelriroAllgemeinDataLayerBase.BankWatcher</see>.
        /// </summary>
        /// <returns>An instance of <see cref="PelriroAllgemeinDataLayerBase.BankWatcher">PelriroAllgemeinDataLayerBase.BankWatcher</see></returns>
        public WatcherBase<BankPoco> CreateBankWatcher()
        {
            // The watcher receives the full-row builder as a method group, so every row it
            // produces needs all thirteen columns.
            return new BankWatcher(ServiceLocator, CreateNewtBankPoco);
        }

        
        /// <summary>
        /// Gets the tBank database table column informations.
        /// </summary>
        /// <value>The tBank database table column informations.</value>
        public IDatabaseTableColumnInformation GettBankDatabaseTableColumnInformation
        {
            get 
            {
                // The metadata is built on the first read and cached in the field. Later reads
                // return the same instance, so changes made to it by one caller are seen by all
                // others.
                if (_tBankDatabaseTableColumnInformation == null)
                {
                    _tBankDatabaseTableColumnInformation = new DatabaseTableColumnInformation();
                    _tBankDatabaseTableColumnInformation.TableName = tBankTableName;
                    // Keys are bare column names, while ColumnName holds the bracketed SQL form.
                    // Both dcBriefanrede and dcAdressanrede map to VarChar, while the other text
                    // columns map to NVarChar.
                    _tBankDatabaseTableColumnInformation.Columns.Add("IdBank", new DatabaseColumnInformation()
                            {
                                ColumnName = "[IdBank]",
                                DataType = DbType.Int32,
                                IsNullable = false,
                                SqlDataType = SqlDbType.Int
                            });
                    _tBankDatabaseTableColumnInformation.Columns.Add("dcBLZ", new DatabaseColumnInformation()
                            {
                                ColumnName = "[dcBLZ]",
                                DataType = DbType.String,
                                IsNullable = false,
                                SqlDataType = SqlDbType.NVarChar
                            });
                    _tBankDatabaseTableColumnInformation.Columns.Add("dcBezeichnung", new DatabaseColumnInformation()
                            {
                                ColumnName = "[dcBezeichnung]",
                                DataType = DbType.String,
                                IsNullable = false,
                                SqlDataType = SqlDbType.NVarChar
                            });
                    _tBankDatabaseTableColumnInformation.Columns.Add("dcKurzbezeichnung", new DatabaseColumnInformation()
                            {
                                ColumnName = "[dcKurzbezeichnung]",
                                DataType = DbType.String,
                                IsNullable = true,
                                SqlDataType = SqlDbType.NVarChar
                            });
                    _tBankDatabaseTableColumnInformation.Columns.Add("dbIstHauptstelle", new DatabaseColumnInformation()
                            {
                                ColumnName = "[dbIstHauptstelle]",
                                DataType = DbType.Int16,
                                IsNullable = true,
                                SqlDataType = SqlDbType.SmallInt
                            });
                    _tBankDatabaseTableColumnInformation.Columns.Add("flMitarbeiter", new DatabaseColumnInformation()
                            {
                                ColumnName = "[flMitarbeiter]",
                                DataType = DbType.Int32,
                                IsNullable = true,
                                SqlDataType = SqlDbType.Int
                            });
                    _tBankDatabaseTableColumnInformation.Columns.Add("ddDatum", new DatabaseColumnInformation()
                            {
                                ColumnName = "[ddDatum]",
                                DataType = DbType.DateTime,
                                IsNullable = true,
                                SqlDataType = SqlDbType.DateTime
                            });
                    _tBankDatabaseTableColumnInformation.Columns.Add("dcSWIFTCode", new DatabaseColumnInformation()
                            {
                                ColumnName = "[dcSWIFTCode]",
                                DataType = DbType.String,
                                IsNullable = true,
                                SqlDataType = SqlDbType.NVarChar
                            });
                    _tBankDatabaseTableColumnInformation.Columns.Add("dlAusland", new DatabaseColumnInformation()
                            {
                                ColumnName = "[dlAusland]",
                                DataType = DbType.Int32,
                                IsNullable = false,
                                SqlDataType = SqlDbType.Int
                            });
                    _tBankDatabaseTableColumnInformation.Columns.Add("flAnredeschluessel", new DatabaseColumnInformation()
                            {
                                ColumnName = "[flAnredeschluessel]",
                                DataType = DbType.Int32,
                                IsNullable = true,
                                SqlDataType = SqlDbType.Int
                            });
                    _tBankDatabaseTableColumnInformation.Columns.Add("dcBriefanrede", new DatabaseColumnInformation()
                            {
                                ColumnName = "[dcBriefanrede]",
                                DataType = DbType.String,
                                IsNullable = true,
                                SqlDataType = SqlDbType.VarChar
                            });
                    _tBankDatabaseTableColumnInformation.Columns.Add("dcAdressanrede", new DatabaseColumnInformation()
                            {
                                ColumnName = "[dcAdressanrede]",
                                DataType = DbType.String,
                                IsNullable = true,
                                SqlDataType = SqlDbType.VarChar
                            });
                    // RowVersion is described as a non-nullable Timestamp column, read into the
                    // poco as binary.
                    _tBankDatabaseTableColumnInformation.Columns.Add("RowVersion", new DatabaseColumnInformation()
                            {
                                ColumnName = "[RowVersion]",
                                DataType = DbType.Binary,
                                IsNullable = false,
                                SqlDataType = SqlDbType.Timestamp
                            });
                }
                return _tBankDatabaseTableColumnInformation;
            }
        }
        /// <summary>
        /// Generates the permission sql for table tBank.
        /// </summary>
        /// <returns>
        /// The generated permission statement;
        /// </returns>
        private string GeneratePermissionSqltBank()
        {
            // The permission text is empty here. The callers treat an empty string as "no extra
            // restriction": they add no AND in the filter merge, and in the plain queries they
            // append nothing.
            string permissionSql = string.Empty;
            return permissionSql;
        }

        /// <summary>
        /// Gets the filter condition to be used for querying the data from the
        /// table tBank.
        /// </summary>
        /// <param name="connection">The connection to be used for the diiferent filter creations.</param>
        /// <param name="filterTemplate">The filter conditions.</param>
        /// <param name="includePermissions">If set to <c>true</c> permission statement will be generated too.</param>
        /// <returns>
        /// A <see cref="DatabaseConditionResult"/> containing a part of a <code>SQL WHERE</code> statement and returning the parameters that are used in the statement.
        /// </returns>
        public DatabaseConditionResult GetBankFilterCondition(IDatabaseConnection connection, BankPoco filterTemplate, bool includePermissions = true)        
        {
            // A null result means "no filter". Callers turn it into no WHERE clause and no
            // parameters.
            if (filterTemplate == null)
            {
                return null;
            }
            // Only templates that also implement IFilterConditions carry filter conditions. Any
            // other BankPoco gives no filter at all, not an empty one.
            var filter = filterTemplate as IFilterConditions;
            if (filter == null)
            {
                return null;
            }
            // The conditions are converted against the tBank column metadata, so the filter keys
            // must match the Columns dictionary keys. Parameters are created on the given
            // connection, and SetCustomConditionParameter is passed as the callback.
            var condition = DatabaseConditionCreator.CreateDatabaseCondition(
                filter.FilterConditions,
                this.GettBankDatabaseTableColumnInformation,
                connection,
                this.SetCustomConditionParameter);
            if (condition == null)
            {
                return null;
            }
            // A condition that reports errors is turned into a fault exception rather than being
            // returned partly built.
            if (condition.HasErrors)
            {
               throw condition.Error.CreateFaultException();
            }
            // Merges the permission text in front of the filter. With an empty permission text and
            // the condition "x", the format gives "" + "" + "x", leaving "x" unchanged. With both
            // parts empty, the condition becomes null, so callers build no WHERE clause.
            if (includePermissions)
            {
                string permissionSql = this.GeneratePermissionSqltBank();
                if (!string.IsNullOrEmpty(condition.Condition))
                {
                    condition.Condition = string.Format("{0}{1}{2}", 
                        permissionSql, string.IsNullOrEmpty(permissionSql) ? "" : " AND ", condition.Condition);
                }
                else
                {
                    condition.Condition = string.IsNullOrEmpty(permissionSql) ? null : permissionSql;
                }
            }
            return condition;        
        }

        /// <summary>
        /// Get all Bank based on a template instance of <see cref="BankPoco">BankPoco</see>.
        /// </summary>
        /// <param name="template">A template instance of <see cref="BankPoco">BankPoco</see>.</param>
        /// <returns>IEnumerable of <see cref="BankPoco">BankPoco</see>.</returns>
        public IEnumerable<BankPoco> GetBankByTemplate(BankPoco template)
        {
            // The connection lives only inside the using block. The inner overload therefore has
            // to return a fully materialised list, which it does.
            return ExceptionManager.Process(() =>
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetBankByTemplate(connection, template);
                }
            }, Enumerable.Empty<BankPoco>());
        }

        /// <summary>
        /// Get all Bank based on the template instance of <see cref="BankPoco">BankPoco</see> and using the connection specified.
        /// </summary>
        /// <param name="connection">The connection to be used.</param>
        /// <param name="template">A template instance of <see cref="BankPoco">BankPoco</see>.</param>
        /// <returns>IEnumerable of <see cref="BankPoco">BankPoco</see>.</returns>
        public IEnumerable<BankPoco> GetBankByTemplate(IDatabaseConnection connection, BankPoco template)
        {
            return ExceptionManager.Process(() =>
            {
                // includePermissions takes its default of true here, so the permission text is
                // merged into the filter.
                DatabaseConditionResult condition = GetBankFilterCondition(connection, template);

                // Gives "" when there is no condition or it is empty, and otherwise " WHERE "
                // followed by the condition. The condition text never starts with WHERE itself.
                string sqlWhere = condition != null ? (string.IsNullOrEmpty(condition.Condition) ? "" : string.Format(" WHERE {0}", condition.Condition)) : "";

                // The column list comes from the same template that CreateNewtBankPocoByTemplate
                // later uses, which keeps the selected columns and the fields read in step.
                string cmdSql = string.Format(@"SELECT {0} FROM {1}{2}{3}", 
                    GettBankDefaulSqlColumsFromTemplate(template),
                    tBankTableName,
                    tBankJoin,
                    sqlWhere);

                // Parameters are passed only when a condition exists. They belong to the condition
                // created on this same connection.
                using (var dbDataReader = connection.ExecuteReader(cmdSql,
                                                        CommandType.Text,
                                                        CommandBehavior.Default, 
                                                        condition == null ? null : condition.DbParameter))
                {
                    // ToList reads every row while the reader is still open inside the using. A
                    // deferred sequence would otherwise be enumerated after the reader and the
                    // connection are disposed.
                    return GetAllByTemplate<BankPoco>(dbDataReader, template, CreateNewtBankPocoByTemplate).ToList<BankPoco>();
                }
            }, Enumerable.Empty<BankPoco>());   
        }

        /// <summary>
        /// Get all Bank based on a template instance of <see cref="BankPoco">BankPoco</see>
        /// and return the result as an asynchronos filled Stream and with the specified data action.
        /// </summary>
        /// <param name="template">A template instance of <see cref="BankPoco">BankPoco</see>.</param>
        /// <param name="extendedDataAction">The extended data action.</param>
        /// <param name="extendedDataContext">The extended data data context.</param>
        /// <returns>A <see cref="Stream">Stream</see>.</returns>
        public Stream GetBankByTemplateAsStream(BankPoco template, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() =>
            {

                // The stream is taken from the service locator, and its setup is given a factory
                // rather than finished SQL. This lets the filter and its parameters be created on
                // whatever connection the stream supplies.
                AsyncSerializePocoStream stream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();

                stream.InitializeByTemplate(   (connection) => 
                                            {
                                                // The condition is rebuilt inside the factory
                                                // because its DbParameter objects are created on the
                                                // connection passed in.
                                                DatabaseConditionResult condition = GetBankFilterCondition(connection, template);                                                 
                                                string sqlWhere = condition != null ? (string.IsNullOrEmpty(condition.Condition) ? "" : string.Format(" WHERE {0}", condition.Condition)) : "";

                                                // Sends two statements: a COUNT_BIG row count, then
                                                // the data select with the same table, join and
                                                // WHERE text. Only the data select gets OPTION (FAST
                                                // 100), a SQL Server hint asking the plan to return
                                                // the first 100 rows quickly.
                                                string cmdSql = string.Format(@"SELECT COUNT_BIG(*) FROM {1}{2}{3}; SELECT {0} FROM {1}{2}{3}{4}", 
                                                    GettBankDefaulSqlColumsFromTemplate(template),
                                                    tBankTableName,
                                                    tBankJoin,
                                                    sqlWhere,
                                                    " OPTION (FAST 100)");
                                                // Returns the SQL together with the parameters, or
                                                // null parameters when there is no condition,
                                                // matching what GetBankByTemplate passes to
                                                // ExecuteReader.
                                                return new Tuple<string, DbParameter[]>(cmdSql, condition == null ? null : condition.DbParameter);
                                            }, 
                                            CommandType.Text, 
                                            CommandBehavior.Default,
                                            (r, p) =>
                                            {

                                                    // The second argument is cast to BankPoco. The
                                                    // template is the last argument given to
                                                    // InitializeByTemplate, so each row is built with
                                                    // the same column selection as the query.
                                                    return CreateNewtBankPocoByTemplate(r, (BankPoco)p);

                                            }, extendedDataAction, extendedDataContext, template);
                // The stream is returned right after initialisation, and rows are filled
                // asynchronously. Errors raised inside the factories may therefore happen after
                // this method has returned.
                return stream;
            }, null);
        }

        /// <summary>
        /// Gets all Bank based on a extern database connection and the specified idBank.
        /// </summary>
        /// <param name="idBank">The IdBank.</param>
        /// <returns>An enumerable of <see cref="BankPoco">BankPoco</see>.</returns>
        public IEnumerable<BankPoco> GetAllBank(int idBank)
        {
            // Creates and disposes its own connection, then delegates. The result is already a
            // list, so nothing reads from the connection after disposal.
            return ExceptionManager.Process(() =>
            {
                using (IDatabaseConnection connection = this.DatabaseConnectionsManager.CreateConnection())
                {
                    return this.GetAllBank(connection, idBank);
                }
            }, Enumerable.Empty<BankPoco>());
        }

        /// <summary>
        /// Gets all Bank based on a database connection and the specified idBank.
        /// </summary>
        /// <param name="connection">The connection to be used.</param>
        /// <param name="idBank">The IdBank.</param>
        /// <returns>An enumerable of <see cref="BankPoco">BankPoco</see>.</returns>
        public IEnumerable<BankPoco> GetAllBank(IDatabaseConnection connection, int idBank)
        {
            return ExceptionManager.Process(() =>
            {
                // The permission text is appended straight after the IdBank test, and the order-by
                // text comes from GettBankOrderBy called with an empty string.
                string permissionSql = GeneratePermissionSqltBank();
                string orderBy = GettBankOrderBy("");
                // The WHERE clause is hard-coded to one parameterised equality on IdBank. For
                // example, idBank 7 selects only rows whose IdBank equals 7, passed as @IdBank
                // rather than written into the SQL. ORDER BY is added only when GettBankOrderBy
                // returns text.
                string cmdSql = string.Format(@"SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}", tBankDefaulSqlColums, tBankTableName, tBankJoin, " WHERE ", "[dbo].[tBank].[IdBank] = @IdBank", permissionSql, string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy);
                // The parameter value is given as a lambda that captures idBank.
                using (var dbDataReader = connection.ExecuteReader(cmdSql, CommandType.Text, CommandBehavior.Default, new DbParameter[]{connection.CreateParameter("@IdBank", () => idBank, DbType.Int32, 4, 10, 0)}))
                {
                    // Rows are read through IstBank with the full-row builder, so the selected
                    // columns must be tBankDefaulSqlColums in the order IstBank checks.
                    return GetAll<BankPoco>(dbDataReader, IstBank, CreateNewtBankPoco).ToList<BankPoco>();
                }
            }, Enumerable.Empty<BankPoco>());   
        }

        /// <summary>
        /// Gets all Bank based on the database connection and the specified idBank
        /// returned as an asynchronos filled Stream and with the specified data action.
        /// </summary>
        /// <param name="idBank">The IdBank.</param>
        /// <param name="extendedDataAction">The extended data action.</param>
        /// <param name="extendedDataContext">The extended data data context.</param>
        /// <returns>A <see cref="Stream">Stream</see>.</returns>
        public Stream GetAllBankAsStream(int idBank, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() =>
            {
                string permissionSql = GeneratePermissionSqltBank();
                string orderBy = GettBankOrderBy("");
                // The format arguments are placed so that {3} to {5} (WHERE keyword, IdBank test,
                // permission text) are shared by both statements. The count statement leaves out
                // the join {2}, while the data statement includes it along with the ORDER BY and
                // the FAST 100 hint.
                string cmdSql = string.Format(@"SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}", tBankTableName, tBankDefaulSqlColums, tBankJoin, " WHERE ", "[dbo].[tBank].[IdBank] = @IdBank", permissionSql, string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy, " OPTION (FAST 100)");

                AsyncSerializePocoStream stream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                // Unlike the template stream, the SQL is fixed up front. Only the parameter array
                // is built per connection, through the lambda, because DbParameter objects come
                // from the connection that runs the command.
                stream.Initialize(cmdSql, CommandType.Text, CommandBehavior.Default, (connection) => new DbParameter[]{connection.CreateParameter("@IdBank", () => idBank, DbType.Int32, 4, 10, 0)}, CreateNewtBankPoco, extendedDataAction, extendedDataContext);
                return stream;
            }, null);
        }
        /// <summary>
        /// Gets all Bank.
        /// </summary>
        /// <returns>An enumerable of <see cref="BankPoco">BankPoco</see>.</returns>
        public IEnumerable<BankPoco> GetAllBank()
        {
            // Creates and disposes its own connection, then returns the already materialised list
            // from the overload below.
            return ExceptionManager.Process(() =>
            {
                using (IDatabaseConnection connection = this.DatabaseConnectionsManager.CreateConnection())
                {
                    return this.GetAllBank(connection);
                }
            }, Enumerable.Empty<BankPoco>());
        }

        /// <summary>
        /// Gets all Bank with the specified database connection.
        /// </summary>
        /// <param name="connection">The connection to be used.</param>
        /// <returns>An enumerable of <see cref="BankPoco">BankPoco</see>.</returns>
        public IEnumerable<BankPoco> GetAllBank(IDatabaseConnection connection)
        {
            return ExceptionManager.Process(() =>
            {
                string permissionSql = GeneratePermissionSqltBank();
                string orderBy = GettBankOrderBy("");
                // Reuses the same eight-slot format as the IdBank query. The WHERE keyword and the
                // condition are passed as empty strings, so only the permission and ORDER BY text
                // can follow the join.
                string cmdSql = string.Format(@"SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}", tBankDefaulSqlColums, tBankTableName, tBankJoin, "", "", permissionSql, string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy);
                // The query has no placeholders, so an empty parameter array is passed.
                using (var dbDataReader = connection.ExecuteReader(cmdSql, CommandType.Text, CommandBehavior.Default, new DbParameter[]{}))
                {
                    // ToList finishes reading inside the using, for the same reason as in the
                    // IdBank overload.
                    return GetAll<BankPoco>(dbDataReader, IstBank, CreateNewtBankPoco).ToList<BankPoco>();
                }
            }, Enumerable.Empty<BankPoco>());   
        }

        /// <summary>
        /// Gets all Bank based on the database connection
        /// returned as an asynchronos filled Stream and with the specified data action.
        /// </summary>
        /// <param name="extendedDataAction">The extended data action.</param>
        /// <param name="extendedDataContext">The extended data data context.</param>
        /// <returns>A <see cref="Stream">Stream</see>.</returns>
        public Stream GetAllBankAsStream(Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() =>
            {
                string permissionSql = GeneratePermissionSqltBank();
                string orderBy = GettBankOrderBy("");
                // Same two-statement layout as the IdBank stream, with empty WHERE slots, so both
                // the count and the data select cover the whole table, plus any permission text.
                string cmdSql = string.Format(@"SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}", tBankTableName, tBankDefaulSqlColums, tBankJoin, "", "", permissionSql, string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy, " OPTION (FAST 100)");

                AsyncSerializePocoStream stream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                // No parameters are needed, so the per-connection factory returns an empty array.
                stream.Initialize(cmdSql, CommandType.Text, CommandBehavior.Default, (connection) => new DbParameter[0], CreateNewtBankPoco, extendedDataAction, extendedDataContext);
                return stream;
            }, null);
        }


        #endregion tBank


    }
    #endregion
}
