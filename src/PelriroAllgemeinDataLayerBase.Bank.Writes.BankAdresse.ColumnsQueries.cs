/*
 * Reads rows of the tBank_Adresse table into BankAdressePoco objects, and for tBank deletes rows
 * by IdBank and hands out lookup ids. Most reads come as a pair: one overload opens and disposes
 * its own connection, and the other runs on a connection the caller supplies. Stream variants
 * instead give an AsyncSerializePocoStream a two-statement batch: a row count, then the rows.
 * Template queries let a poco's valid properties pick the selected columns and the fields read
 * back, while its filter conditions become the WHERE clause. The virtual join and order-by hooks
 * and the permission condition are spliced into the generated SQL.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Text;
using Daltetec.Framework.Server.Core.Infrastructure;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Shared.Core.BasicServices;
using Daltetec.Pelriro.Server.Core.DataLayerInterfaces;
using Daltetec.Pelriro.Shared.Core.Allgemein;


namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    public abstract partial class PelriroAllgemeinDataLayerBase
    {
        #region tBank

        #region Lookup

        public void DeletePreparedBank(IDatabaseConnection connection,
            IEnumerable<BankPoco> pocos)
        {
            const string deleteSql = @"DELETE FROM [dbo].[tBank]  
                           WHERE [dbo].[tBank].[IdBank] = @IdBank
                            ";

            // The single Int32 parameter is created up front and only its value changes inside the
            // loop below.
            using (var preparedCommand = connection.CreateCommand(deleteSql, CommandType.Text,
                connection.CreateParameter("@IdBank", DbType.Int32, 4, 10, 0)))
            {
                // Prepare is called before the loop so every ExecuteNonQuery reuses the same
                // prepared statement.
                preparedCommand.Prepare();
                pocos.AllExecute(p =>
                {
                    preparedCommand["@IdBank"] = p.IdBank;
                    connection.ExecuteNonQuery(preparedCommand);
                });
            }
        }

        /// <summary>
        /// Opens its own connection and disposes it once the connection overload returns the lookup
        /// id for tBank.
        /// </summary>
        public int? GetLookupIdBank(bool startTransaction)
        {
            using (var connection = DatabaseConnectionsManager.CreateConnection())
            {
                return GetLookupIdBank(connection, startTransaction);
            }
        }

        /// <summary>
        /// Delegates to the shared GetLookupId helper with the table name fixed to tBank, passing
        /// the transaction flag through unchanged.
        /// </summary>
        public int? GetLookupIdBank(IDatabaseConnection connection, bool startTransaction)
        {
            return GetLookupId(connection, "tBank", startTransaction);
        }

        #endregion

        #endregion

        #region tBank_Adresse

        #region Virtual Functions

        /// <summary>
        /// Text appended directly after the table name in every row query, so an override needs its
        /// own leading space. The empty default adds no join.
        /// </summary>
        protected virtual string tBank_AdresseJoin => "";

        /// <summary>
        /// The queries call this with an empty string, so by default no ORDER BY is emitted; an
        /// override that returns text adds one.
        /// </summary>
        protected virtual string GettBank_AdresseOrderBy(string orderBy) => orderBy;

        #endregion

        #region Helper Functions

        /// <summary>
        /// Builds a fully populated poco by reading all four columns by name, so the reader must
        /// contain each of them.
        /// </summary>
        protected BankAdressePoco CreateNewtBank_AdressePoco(DbDataReader dbDataReader)
        {
            return new BankAdressePoco
            {
                fiBank = dbDataReader.GetInt32("fiBank"),
                diAdrTyp = dbDataReader.GetInt32("diAdrTyp"),
                fiAdresse = dbDataReader.GetInt32("fiAdresse"),
                RowVersion = dbDataReader.GetBinary("RowVersion")
            };
        }

        /// <summary>
        /// Reads back only the columns the template marked valid, matching the column list that
        /// GettBank_AdresseDefaulSqlColumsFromTemplate builds from the same template. A null
        /// template, or one without ValidProperties, falls back to the full reader.
        /// </summary>
        protected BankAdressePoco CreateNewtBank_AdressePocoByTemplate(DbDataReader dbDataReader, BankAdressePoco template)
        {
            if (template == null || template.ValidProperties == null)
            {
                return CreateNewtBank_AdressePoco(dbDataReader);
            }
            // Properties the template did not mark valid keep their default values on the new
            // poco.
            var poco = new BankAdressePoco();
            if (template.GetIsValidFast("fiBank")) poco.fiBank = dbDataReader.GetInt32("fiBank");
            if (template.GetIsValidFast("diAdrTyp")) poco.diAdrTyp = dbDataReader.GetInt32("diAdrTyp");
            if (template.GetIsValidFast("fiAdresse")) poco.fiAdresse = dbDataReader.GetInt32("fiAdresse");
            if (template.GetIsValidFast("RowVersion")) poco.RowVersion = dbDataReader.GetBinary("RowVersion");
            return poco;
        }

        /// <summary>
        /// Builds the SELECT column list from the template's valid properties, falling back to the
        /// default column list when the template gives no selection.
        /// </summary>
        protected static string GettBank_AdresseDefaulSqlColumsFromTemplate(BankAdressePoco template)
        {
            if (template == null || template.ValidProperties == null)
            {
                return tBank_AdresseDefaulSqlColums;
            }

            var sb = new StringBuilder();
            string tableName = tBank_AdresseTableName;
            // Example: with only fiBank and RowVersion valid, the builder holds the table name
            // with [fiBank] and the table name with [RowVersion], each followed by a comma.
            if (template.GetIsValidFast("fiBank")) sb.AppendFormat("{0}.[{1}],", tableName, "fiBank");
            if (template.GetIsValidFast("diAdrTyp")) sb.AppendFormat("{0}.[{1}],", tableName, "diAdrTyp");
            if (template.GetIsValidFast("fiAdresse")) sb.AppendFormat("{0}.[{1}],", tableName, "fiAdresse");
            if (template.GetIsValidFast("RowVersion")) sb.AppendFormat("{0}.[{1}],", tableName, "RowVersion");

            // The trailing comma is removed so the list can go straight before FROM; if no
            // property is valid the result is an empty string.
            string result = sb.ToString().Trim();
            if (result.Length > 0 && result.EndsWith(","))
            {
                result = result.Remove(result.Length - 1);
            }
            return result;
        }

        /// <summary>
        /// FieldCount greater than 3 means at least four columns, and the first four must be named
        /// fiBank, diAdrTyp, fiAdresse and RowVersion in that order. GetAll is given this check
        /// alongside the row factory.
        /// </summary>
        protected static bool IstBank_Adresse(DbDataReader dbDataReader)
        {
            return dbDataReader.FieldCount > 3 && dbDataReader.GetName(0) == "fiBank" && dbDataReader.GetName(1) == "diAdrTyp" && dbDataReader.GetName(2) == "fiAdresse" && dbDataReader.GetName(3) == "RowVersion";
        }


        #endregion

        #region Watchers

        /// <summary>
        /// The watcher gets the full-row factory, so it can turn reader rows into complete pocos.
        /// </summary>
        public WatcherBase<BankAdressePoco> CreateBankAdresseWatcher()
        {
            return new BankAdresseWatcher(ServiceLocator, CreateNewtBank_AdressePoco);
        }

        #endregion

        #region Setup Database Table Column Definition

        /// <summary>
        /// Built on first access and cached in the backing field, so later reads return the same
        /// instance. The dictionary keys are the poco property names and the ColumnName values are
        /// the bracketed SQL names.
        /// </summary>
        public IDatabaseTableColumnInformation GettBank_AdresseDatabaseTableColumnInformation
        {
            get
            {
                if (_tBank_AdresseDatabaseTableColumnInformation == null)
                {
                    _tBank_AdresseDatabaseTableColumnInformation = new DatabaseTableColumnInformation();
                    _tBank_AdresseDatabaseTableColumnInformation.TableName = tBank_AdresseTableName;
                    _tBank_AdresseDatabaseTableColumnInformation.Columns.Add("fiBank",
                        new DatabaseColumnInformation
                        {
                            ColumnName = "[fiBank]",
                            DataType = DbType.Int32,
                            IsNullable = false,
                            SqlDataType = SqlDbType.Int
                        });
                    _tBank_AdresseDatabaseTableColumnInformation.Columns.Add("diAdrTyp",
                        new DatabaseColumnInformation
                        {
                            ColumnName = "[diAdrTyp]",
                            DataType = DbType.Int32,
                            IsNullable = false,
                            SqlDataType = SqlDbType.Int
                        });
                    _tBank_AdresseDatabaseTableColumnInformation.Columns.Add("fiAdresse",
                        new DatabaseColumnInformation
                        {
                            ColumnName = "[fiAdresse]",
                            DataType = DbType.Int32,
                            IsNullable = false,
                            SqlDataType = SqlDbType.Int
                        });
                    // RowVersion maps to a binary DbType and a timestamp SqlDbType, matching the
                    // GetBinary read in the poco factories.
                    _tBank_AdresseDatabaseTableColumnInformation.Columns.Add("RowVersion",
                        new DatabaseColumnInformation
                        {
                            ColumnName = "[RowVersion]",
                            DataType = DbType.Binary,
                            IsNullable = false,
                            SqlDataType = SqlDbType.Timestamp
                        });
                }
                return _tBank_AdresseDatabaseTableColumnInformation;
            }
        }

        #endregion

        #region AutoQuery Implementation

        /// <summary>
        /// Create the security condition for the requested table.
        /// If security is not enabled the method should return all the time string.Empty and not null.
        /// </summary>
        /// <returns>The string with the security condition</returns>
        private string GeneratePermissionSqltBank_Adresse()
        {
            return string.Empty;
        }

        /// <summary>
        /// Create database condition from the BankAdressePoco filter conditions.
        /// </summary>
        /// <param name="connection">The database connection instance</param>
        /// <param name="filterTemplate">The filter template</param>
        /// <param name="includePermissions">If true includes the permissions in the SQL filter condition</param>
        /// <returns>A database condition</returns>
        public DatabaseConditionResult GetBankAdresseFilterCondition(IDatabaseConnection connection,
            BankAdressePoco filterTemplate, bool includePermissions = true)
        {
            if (filterTemplate == null) { return null; }
            // A template that does not implement IFilterConditions gives no condition, so callers
            // query without a WHERE clause.
            var filterConditions = filterTemplate as IFilterConditions;
            if (filterConditions == null) { return null; }
            var result = DatabaseConditionCreator.CreateDatabaseCondition(filterConditions.FilterConditions,
                GettBank_AdresseDatabaseTableColumnInformation, connection, SetCustomConditionParameter);
            if (result == null) { return null; }
            // Errors from building the condition are raised as a fault exception rather than being
            // returned.
            if (result.HasErrors) { throw result.Error.CreateFaultException(); }
            if (includePermissions)
            {
                string permissionCondition = GeneratePermissionSqltBank_Adresse();
                // Example: a permission "P" and a condition "C" give "P AND C"; an empty
                // permission leaves "C" unchanged.
                if (!string.IsNullOrEmpty(result.Condition))
                {
                    result.Condition = string.Format("{0}{1}{2}",
                        permissionCondition,
                        string.IsNullOrEmpty(permissionCondition) ? "" : " AND ",
                        result.Condition);
                }
                else
                {
                    // With no filter condition, the permission text becomes the whole condition.
                    // If both are empty the condition is null, which callers treat as no WHERE
                    // clause.
                    result.Condition = string.IsNullOrEmpty(permissionCondition) ? null : permissionCondition;
                }
            }
            return result;
        }

        /// <summary>
        /// Opens its own connection for the template query and disposes it after the connection
        /// overload returns.
        /// </summary>
        public IEnumerable<BankAdressePoco> GetBankAdresseByTemplate(BankAdressePoco template)
        {
            return ExceptionManager.Process(() =>
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetBankAdresseByTemplate(connection, template);
                }
            }, Enumerable.Empty<BankAdressePoco>());
        }

        /// <summary>
        /// Combines the template's filter condition, column selection and read-back selection into
        /// one SELECT on the caller's connection.
        /// </summary>
        public IEnumerable<BankAdressePoco> GetBankAdresseByTemplate(IDatabaseConnection connection,
            BankAdressePoco template)
        {
            return ExceptionManager.Process(() =>
            {
                var autoCondition = GetBankAdresseFilterCondition(connection, template, true);
                // Both a null condition result and an empty condition string produce no WHERE
                // clause.
                string whereCondition = autoCondition == null ? "" : string.IsNullOrEmpty(autoCondition.Condition) ? "" : $" WHERE {autoCondition.Condition}";

                // The join hook sits between the table name and the WHERE clause, so an override
                // can filter on joined tables.
                string sqlQuery = $"SELECT {GettBank_AdresseDefaulSqlColumsFromTemplate(template)} FROM {tBank_AdresseTableName}{tBank_AdresseJoin}{whereCondition}";
                using (var dbDataReader = connection.ExecuteReader(sqlQuery, CommandType.Text,
                    CommandBehavior.Default, autoCondition == null ? null : autoCondition.DbParameter))
                {
                    // ToList reads every row while the reader is still open, before the using
                    // block disposes it.
                    return GetAllByTemplate(dbDataReader, template, CreateNewtBank_AdressePocoByTemplate).ToList();
                }
            }, Enumerable.Empty<BankAdressePoco>());
        }

        /// <summary>
        /// Returns a stream that will run the template query. The SQL and its parameters are built
        /// inside a callback that receives a connection, rather than here.
        /// </summary>
        public Stream GetBankAdresseByTemplateAsStream(BankAdressePoco template,
            Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() =>
            {
                var stream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                // The callback returns a count query and a row query as one batch, sharing the
                // same WHERE text and parameters.
                stream.InitializeByTemplate(connection =>
                {
                    var autoCondition = GetBankAdresseFilterCondition(connection, template, true);
                    string whereCondition = autoCondition == null ? "" : string.IsNullOrEmpty(autoCondition.Condition) ? "" : $" WHERE {autoCondition.Condition}";
                    // OPTION (FAST 100) asks SQL Server to optimize for returning the first 100
                    // rows quickly, while COUNT_BIG gives the total as a bigint.
                    string sqlQuery = $"SELECT COUNT_BIG(*) FROM {tBank_AdresseTableName}{tBank_AdresseJoin}{whereCondition}; SELECT {GettBank_AdresseDefaulSqlColumsFromTemplate(template)} FROM {tBank_AdresseTableName}{tBank_AdresseJoin}{whereCondition}{" OPTION (FAST 100)"}";
                    // The template passed as the final argument is what the row factory receives
                    // as its second parameter, cast back to BankAdressePoco.
                    return new Tuple<string, DbParameter[]>(sqlQuery, autoCondition == null ? null : autoCondition.DbParameter);
                }, CommandType.Text, CommandBehavior.Default, (r, p) => CreateNewtBank_AdressePocoByTemplate(r, (BankAdressePoco)p), extendedDataAction, extendedDataContext, template);
                return stream;
            }, null);
        }

        #endregion

        #region Query Backend Group

        /// <summary>
        /// Opens its own connection and delegates to the overload that filters on both diAdrTyp and
        /// fiBank.
        /// </summary>
        public IEnumerable<BankAdressePoco> GetAllBankAdresse(int diAdrTyp, int fiBank)
        {
            return ExceptionManager.Process(() =>
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAllBankAdresse(connection, diAdrTyp, fiBank);
                }
            }, Enumerable.Empty<BankAdressePoco>());
        }

        /// <summary>
        /// Selects the default columns for rows matching both diAdrTyp and fiBank, binding both
        /// values as Int32 parameters.
        /// </summary>
        public IEnumerable<BankAdressePoco> GetAllBankAdresse(IDatabaseConnection connection, int diAdrTyp, int fiBank)
        {
            return ExceptionManager.Process(() =>
            {
                string  securitySql = GeneratePermissionSqltBank_Adresse();

                string orderBy = GettBank_AdresseOrderBy("");
                // The permission text is appended after the fixed WHERE condition, and ORDER BY is
                // added only when the order-by hook returns text.
                string sqlQuery = $"SELECT {tBank_AdresseDefaulSqlColums} FROM {tBank_AdresseTableName}{tBank_AdresseJoin}{" WHERE "}{"[dbo].[tBank_Adresse].[diAdrTyp] = @diAdrTyp AND [dbo].[tBank_Adresse].[fiBank] = @fiBank"}{securitySql}{(string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ")}{orderBy}";
                using (
                    var dbDataReader = connection.ExecuteReader(sqlQuery, CommandType.Text, CommandBehavior.Default,
                        connection.CreateParameter("@diAdrTyp", () => (object)diAdrTyp, DbType.Int32, 4, 10, 0),
                        connection.CreateParameter("@fiBank", () => (object)fiBank, DbType.Int32, 4, 10, 0)))
                {
                    // GetAll receives the column-order check and the full-row factory, and ToList
                    // reads all rows before the reader is disposed.
                    return GetAll(dbDataReader, IstBank_Adresse, CreateNewtBank_AdressePoco).ToList();
                }
            }, Enumerable.Empty<BankAdressePoco>());
        }

        /// <summary>
        /// Stream version of the diAdrTyp and fiBank query: a count statement followed by the row
        /// statement, both using the same two parameters.
        /// </summary>
        public Stream GetAllBankAdresseAsStream(int diAdrTyp, int fiBank,
            Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() =>
            {
                string  securitySql = GeneratePermissionSqltBank_Adresse();

                string orderBy = GettBank_AdresseOrderBy("");
                string sqlQuery = $"SELECT COUNT_BIG(*) FROM {tBank_AdresseTableName}{" WHERE "}{"[dbo].[tBank_Adresse].[diAdrTyp] = @diAdrTyp AND [dbo].[tBank_Adresse].[fiBank] = @fiBank"}{securitySql}; SELECT {tBank_AdresseDefaulSqlColums} FROM {tBank_AdresseTableName}{tBank_AdresseJoin}{" WHERE "}{"[dbo].[tBank_Adresse].[diAdrTyp] = @diAdrTyp AND [dbo].[tBank_Adresse].[fiBank] = @fiBank"}{securitySql}{(string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ")}{orderBy}{" OPTION (FAST 100)"}";
                var stream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                // Parameters are supplied through a factory that takes a connection, so they are
                // created on whatever connection the stream runs the batch with.
                stream.Initialize(sqlQuery, CommandType.Text, CommandBehavior.Default, connection => new DbParameter[]
                {
                     connection.CreateParameter("@diAdrTyp", () => (object)diAdrTyp, DbType.Int32, 4, 10, 0),
                     connection.CreateParameter("@fiBank", () => (object)fiBank, DbType.Int32, 4, 10, 0)
                }, CreateNewtBank_AdressePoco, extendedDataAction, extendedDataContext, null);
                return stream;
            }, null);
        }

        /// <summary>
        /// Opens its own connection to read every tBank_Adresse row.
        /// </summary>
        public IEnumerable<BankAdressePoco> GetAllBankAdresse()
        {
            return ExceptionManager.Process(() =>
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAllBankAdresse(connection);
                }
            }, Enumerable.Empty<BankAdressePoco>());
        }

        public IEnumerable<BankAdressePoco> GetAllBankAdresse(IDatabaseConnection connection)
        {
            return ExceptionManager.Process(() =>
            {
                string securitySql = GeneratePermissionSqltBank_Adresse();

                string orderBy = GettBank_AdresseOrderBy("");
                // The empty string slots stand where the filtered queries put their WHERE keyword
                // and condition, so this query has no filter.
                string sqlQuery = $"SELECT {tBank_AdresseDefaulSqlColums} FROM {tBank_AdresseTableName}{tBank_AdresseJoin}{""}{""}{securitySql}{(string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ")}{orderBy}";
                using (
                    var dbDataReader = connection.ExecuteReader(sqlQuery, CommandType.Text, CommandBehavior.Default))
                {
                    return GetAll(dbDataReader, IstBank_Adresse, CreateNewtBank_AdressePoco).ToList();
                }
            }, Enumerable.Empty<BankAdressePoco>());
        }

        /// <summary>
        /// Stream version of the unfiltered read. Its parameter factory returns an empty array
        /// because the batch has no placeholders.
        /// </summary>
        public Stream GetAllBankAdresseAsStream(Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() =>
            {
                string securitySql = GeneratePermissionSqltBank_Adresse();

                string orderBy = GettBank_AdresseOrderBy("");
                string sqlQuery = $"SELECT COUNT_BIG(*) FROM {tBank_AdresseTableName}{""}{""}{securitySql}; SELECT {tBank_AdresseDefaulSqlColums} FROM {tBank_AdresseTableName}{tBank_AdresseJoin}{""}{""}{securitySql}{(string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ")}{orderBy}{" OPTION (FAST 100)"}";
                var stream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                stream.Initialize(sqlQuery, CommandType.Text, CommandBehavior.Default, connection => new DbParameter[] { }, CreateNewtBank_AdressePoco, extendedDataAction, extendedDataContext, null);
                return stream;
            }, null);
        }


        #endregion

        #region Query Frontend Group

        /// <summary>
        /// Opens its own connection and delegates to the overload that filters on fiAdresse.
        /// </summary>
        public IEnumerable<BankAdressePoco> GetAllBankAdresseByAdressId(int fiAdresse)
        {
            return ExceptionManager.Process(() =>
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAllBankAdresseByAdressId(connection, fiAdresse);
                }
            }, Enumerable.Empty<BankAdressePoco>());
        }

        public IEnumerable<BankAdressePoco> GetAllBankAdresseByAdressId(IDatabaseConnection connection, int fiAdresse)
        {
            return ExceptionManager.Process(() =>
            {
                string  securitySql = GeneratePermissionSqltBank_Adresse();

                string orderBy = GettBank_AdresseOrderBy("");
                // Example: fiAdresse 7 binds @fiAdresse to 7 and selects only the rows whose
                // fiAdresse column equals 7.
                string sqlQuery = $"SELECT {tBank_AdresseDefaulSqlColums} FROM {tBank_AdresseTableName}{tBank_AdresseJoin}{" WHERE "}{"[dbo].[tBank_Adresse].[fiAdresse] = @fiAdresse"}{securitySql}{(string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ")}{orderBy}";
                using (
                    var dbDataReader = connection.ExecuteReader(sqlQuery, CommandType.Text, CommandBehavior.Default,
                        connection.CreateParameter("@fiAdresse", () => (object)fiAdresse, DbType.Int32, 4, 10, 0)))
                {
                    return GetAll(dbDataReader, IstBank_Adresse, CreateNewtBank_AdressePoco).ToList();
                }
            }, Enumerable.Empty<BankAdressePoco>());
        }

        public Stream GetAllBankAdresseByAdressIdAsStream(int fiAdresse,
            Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() =>
            {
                string  securitySql = GeneratePermissionSqltBank_Adresse();

                string orderBy = GettBank_AdresseOrderBy("");
                string sqlQuery = $"SELECT COUNT_BIG(*) FROM {tBank_AdresseTableName}{" WHERE "}{"[dbo].[tBank_Adresse].[fiAdresse] = @fiAdresse"}{securitySql}; SELECT {tBank_AdresseDefaulSqlColums} FROM {tBank_AdresseTableName}{tBank_AdresseJoin}{" WHERE "}{"[dbo].[tBank_Adresse].[fiAdresse] = @fiAdresse"}{securitySql}{(string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ")}{orderBy}{" OPTION (FAST 100)"}";
                var stream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                stream.Initialize(sqlQuery, CommandType.Text, CommandBehavior.Default, connection => new DbParameter[]
                {
                     connection.CreateParameter("@fiAdresse", () => (object)fiAdresse, DbType.Int32, 4, 10, 0)
                }, CreateNewtBank_AdressePoco, extendedDataAction, extendedDataContext, null);
                return stream;
            }, null);
        }

        /// <summary>
        /// Opens its own connection, returns the result of the connection overload for fiBank, and
        /// disposes the connection afterwards.
        /// </summary>
        public IEnumerable<BankAdressePoco> GetAllBankAdresseByBankId(int fiBank)
        {
            return ExceptionManager.Process(() =>
            {
                using (var connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetAllBankAdresseByBankId(connection, fiBank);
                }
            }, Enumerable.Empty<BankAdressePoco>());
        }
        #endregion
        #endregion
    }
}
