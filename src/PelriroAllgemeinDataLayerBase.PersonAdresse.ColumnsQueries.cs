using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using Microsoft.Practices.ServiceLocation;

using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess.BaseClasses;
using Daltetec.Framework.Server.Core.Infrastructure.Workflow;
using Daltetec.Framework.Shared.Core.BasicServices;
using Daltetec.Framework.Shared.Core.BusinessEntities;
using Daltetec.Framework.Shared.Core.Data;
using Daltetec.Framework.Shared.Core.ExportImport;
using Daltetec.Framework.Shared.Core.Extensions;
using Daltetec.Framework.Shared.Core.Helpers;

using Daltetec.Pelriro.Shared.Core.Allgemein;

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    public abstract partial class PelriroAllgemeinDataLayerBase
    {
        #region Sql- Statements, Table- and Column names



        #endregion

        #region Person_AdresseExtension

        #region Person_AdresseExtension_Child_Load

        #endregion

        #region Person_AdresseExtension_Child_Save

        #endregion

        #endregion

        #region Person_Adresse

        #region Public Methods

        /// <summary>
        /// Creates a <see cref="PersonAdresseWatcher"/> to monitor data changes in the "Person_Adresse" table.
        /// <para>
        /// Refer to the documentation of <see cref="PersonAdresseWatcher"/> for information on how to use the returned object.
        /// </para>
        /// </summary>
        /// <returns>Returns a new <see cref="PersonAdresseWatcher"/> instance.</returns>
        public WatcherBase<PersonAdressePoco> CreatePersonAdresseWatcher()
        {
            // CreateNewPerson_AdressePoco is passed as the factory the watcher uses to turn
            // changed rows into POCOs.
            return new PersonAdresseWatcher(ServiceLocator, CreateNewPerson_AdressePoco);
        }

        #endregion

        #endregion

        #region Table Definitions

        /// <summary>
        /// Builds the select list from the template's valid properties, so a template query reads
        /// only the columns the caller marked valid. With a null template, or one without
        /// ValidProperties, the full default column list is used.
        /// </summary>
        protected static string GetPerson_AdresseDefaulSqlColumsFromTemplate(PersonAdressePoco template)
        {
            if (template != null && template.ValidProperties != null)
            {
                var sqlColumns = new StringBuilder();
                string t = Person_AdresseTableName;

                // The appends keep the table's column order. Every entry ends with a comma that is
                // stripped after the last one.
                if (template.GetIsValidFast("Zt_Id")) sqlColumns.AppendFormat("{0}.[{1}],", t, "Zt_Id");
                if (template.GetIsValidFast("Adr_Id")) sqlColumns.AppendFormat("{0}.[{1}],", t, "Adr_Id");
                if (template.GetIsValidFast("Ps_Id")) sqlColumns.AppendFormat("{0}.[{1}],", t, "Ps_Id");
                if (template.GetIsValidFast("Adr_Typ")) sqlColumns.AppendFormat("{0}.[{1}],", t, "Adr_Typ");
                if (template.GetIsValidFast("dbElster")) sqlColumns.AppendFormat("{0}.[{1}],", t, "dbElster");
                if (template.GetIsValidFast("RowVersion")) sqlColumns.AppendFormat("{0}.[{1}],", t, "RowVersion");

                string result = sqlColumns.ToString().Trim();

                // Only the final comma is removed. For example, if only Zt_Id and Ps_Id are valid,
                // "t.[Zt_Id],t.[Ps_Id]," becomes "t.[Zt_Id],t.[Ps_Id]". If no property is valid,
                // the result stays an empty string.
                if (result.Length > 0 && result.EndsWith(",")) result = result.Remove(result.Length - 1);

                return result;
            }
            else
                return Person_AdresseDefaulSqlColums;
        }

        protected static bool IsPerson_Adresse(DbDataReader dbDataReader)
        {
            // The checks go by position, not by name lookup. The reader must have at least six
            // columns (5 < FieldCount), in exactly this order from ordinal 0 to 5. A select list
            // that reorders or drops a column fails the check even if every column is present.
            return 5 < dbDataReader.FieldCount
                && dbDataReader.GetName(0) == "Zt_Id"
                && dbDataReader.GetName(1) == "Adr_Id"
                && dbDataReader.GetName(2) == "Ps_Id"
                && dbDataReader.GetName(3) == "Adr_Typ"
                && dbDataReader.GetName(4) == "dbElster"
                && dbDataReader.GetName(5) == "RowVersion"
                ;
        }

        /// <summary>
        /// Gets the table information object for the "Person_Adresse" table.
        /// </summary>
        /// <returns>Returns the table information for the "Person_Adresse" table.</returns>
        public IDatabaseTableColumnInformation GetPerson_AdresseDatabaseTableColumnInformation
        {
            get
            {
                // The column information is built lazily on first access and then cached in the
                // field. Concurrent first calls may each build an instance, and the last
                // assignment is kept; every instance has the same contents.
                if (_Person_AdresseDatabaseTableColumnInformation == null)
                {
                    // The dictionary keys are the plain property names, while ColumnName holds the
                    // bracketed SQL name. Adr_Typ is the only nullable column. RowVersion maps to
                    // Timestamp, which is server-generated binary.
                    _Person_AdresseDatabaseTableColumnInformation = new DatabaseTableColumnInformation
                        {
                            TableName = Person_AdresseTableName,
                            Columns = {
                                { "Zt_Id", new DatabaseColumnInformation { ColumnName = "[Zt_Id]", DataType = System.Data.DbType.Int32, IsNullable =  false, SqlDataType = System.Data.SqlDbType.Int} },
                                { "Adr_Id", new DatabaseColumnInformation { ColumnName = "[Adr_Id]", DataType = System.Data.DbType.Int32, IsNullable =  false, SqlDataType = System.Data.SqlDbType.Int} },
                                { "Ps_Id", new DatabaseColumnInformation { ColumnName = "[Ps_Id]", DataType = System.Data.DbType.Int32, IsNullable =  false, SqlDataType = System.Data.SqlDbType.Int} },
                                { "Adr_Typ", new DatabaseColumnInformation { ColumnName = "[Adr_Typ]", DataType = System.Data.DbType.Int32, IsNullable =  true, SqlDataType = System.Data.SqlDbType.Int} },
                                { "dbElster", new DatabaseColumnInformation { ColumnName = "[dbElster]", DataType = System.Data.DbType.Int16, IsNullable =  false, SqlDataType = System.Data.SqlDbType.SmallInt} },
                                { "RowVersion", new DatabaseColumnInformation { ColumnName = "[RowVersion]", DataType = System.Data.DbType.Binary, IsNullable =  false, SqlDataType = System.Data.SqlDbType.Timestamp} }
                            }
                        };
                }

                return _Person_AdresseDatabaseTableColumnInformation;
            }
        }
        #endregion

        #region Permission-Sql generation
        /// <summary>
        /// Generates SQL condition that checks if the user has permission to view the data.
        /// </summary>
        /// <returns>Returns the SQL condition checking for permission.</returns>
        private string GeneratePermissionSqlPerson_Adresse()
        {
            // This returns an empty string, so every query in this class appends nothing for
            // permissions.
            return string.Empty;
        }
		#endregion

        #region Filter builder
        /// <summary>
        /// Generates the database condition for the specified filter template, including permissions if <paramref name="includePermissions"/> is set to <c>true</c>.
        /// </summary>
        /// <param name="connection">The database connection.</param>
        /// <param name="filterTemplate">The filter template.</param>
        /// <param name="includePermissions">if set to <c>false</c> no permissions are added to the filter; otherwise true.</param>
        /// <returns>Returns a <see cref="DatabaseConditionResult"/> object that contains the condition text and the parameters or null if no condition text can be created.</returns>
        public DatabaseConditionResult GetPersonAdresseFilterCondition(IDatabaseConnection connection, PersonAdressePoco filterTemplate, bool includePermissions = true)
        {
            // A null template means no filter. The caller then queries the whole table with no
            // WHERE clause.
            if(filterTemplate == null)
                return null;
            
            // A template that does not implement IFilterConditions also yields no filter, not an
            // error.
            var conditions = filterTemplate as IFilterConditions;
            if (conditions == null)
                return null;

            // SetCustomConditionParameter is handed over so the creator can bind values for custom
            // conditions. A null result means there is no condition text and no parameters.
            var condition = DatabaseConditionCreator.CreateDatabaseCondition(conditions.FilterConditions, GetPerson_AdresseDatabaseTableColumnInformation, connection, SetCustomConditionParameter);
            if (condition == null)
                return null;

            // Filter errors are raised as a fault exception instead of silently falling back to an
            // unfiltered query.
            if (condition.HasErrors)
                throw condition.Error.CreateFaultException();

            if (includePermissions)
            {
                string permissions = this.GeneratePermissionSqlPerson_Adresse();
                // The permission SQL goes first and is joined with " AND " only when it is not
                // empty. For example, permissions "P" and condition "C" give "P AND C", while
                // empty permissions leave "C" unchanged.
                if (!string.IsNullOrEmpty(condition.Condition))
                    condition.Condition = string.Format("{0}{1}{2}", permissions, string.IsNullOrEmpty(permissions) ? "" : " AND ", condition.Condition);
                else
                    condition.Condition = string.IsNullOrEmpty(permissions) ? null : permissions;
            }

            return condition;
        }
		#endregion

		#region GetPerson_AdresseByTemplate

		/// <summary>
        /// Gets all PersonAdressePoco that match the user-defined filter conditions.
        /// <para>
        /// The query is filtered based on the filters contained in <paramref name="template"/>. If <paramref name="template"/>
        /// is <c>null</c> no filters are applied. Filters are created based on the <see cref="IFilterConditions"/> interface
        /// of <paramref name="template"/>. This gives the caller a way to specify user-defined conditions that do not modify
        /// the query but influence the filtering of returned objects based on their properties.
        /// </para>
        /// </summary>
        /// <param name="template">Filter conditions used when querying for PersonAdressePoco.</param>
        /// <returns>
        /// Returns a list of PersonAdressePoco that match the specified <paramref name="template"/>.
        /// <para>
        /// Returns an empty list if no PersonAdressePoco match the specified <paramref name="template"/>.
        /// </para>
        /// </returns>
        public IEnumerable<PersonAdressePoco> GetPersonAdresseByTemplate(PersonAdressePoco template)
        {
            // This overload owns the connection: it opens one, runs the query on it and disposes
            // it before returning. Enumerable.Empty is the fallback result handed to
            // ExceptionManager.Process.
            return ExceptionManager.Process(() =>
            {
                using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
                {
                    return GetPersonAdresseByTemplate(connection, template);
                }
            }, Enumerable.Empty<PersonAdressePoco>());
        }

        /// <summary>
        /// Gets all PersonAdressePoco that match the user-defined filter conditions.
        /// <para>
        /// The query is filtered based on the filters contained in <paramref name="template"/>. If <paramref name="template"/>
        /// is <c>null</c> no filters are applied. Filters are created based on the <see cref="IFilterConditions"/> interface
        /// of <paramref name="template"/>. This gives the caller a way to specify user-defined conditions that do not modify
        /// the query but influence the filtering of returned objects based on their properties.
        /// </para>
        /// </summary>
        /// <param name="connection">The connection to the database to use in the data connection layer</param>
        /// <param name="template">Filter conditions used when querying for PersonAdressePoco.</param>
        /// <returns>
        /// Returns a list of PersonAdressePoco that match the specified <paramref name="template"/>.
        /// <para>
        /// Returns an empty list if no PersonAdressePoco match the specified <paramref name="template"/>.
        /// </para>
        /// </returns>
        public IEnumerable<PersonAdressePoco> GetPersonAdresseByTemplate(IDatabaseConnection connection, PersonAdressePoco template)
        {
            return ExceptionManager.Process(() =>
            {
                var filter = GetPersonAdresseFilterCondition(connection, template);
                // The WHERE keyword is added only when a non-empty condition exists. A null filter
                // or an empty Condition produces no WHERE clause at all.
                string whereClause = filter == null ? "" : string.IsNullOrEmpty(filter.Condition)  ? "" : string.Format(" WHERE {0}", filter.Condition);
           
                // The select list comes from the template as well, so the factory below must cope
                // with rows that hold only the selected columns.
                var sqlStatement = string.Format(@"SELECT {0} FROM {1}{2}{3}", GetPerson_AdresseDefaulSqlColumsFromTemplate(template), Person_AdresseTableName, this.Person_AdresseJoin, whereClause);
  
                // A null parameter array is passed when there is no filter.
                using (DbDataReader reader = connection.ExecuteReader(sqlStatement, CommandType.Text, CommandBehavior.Default, filter == null ? null : filter.DbParameter))
                {
                    // ToList reads every row while the reader is still open. Returning the lazy
                    // sequence instead would enumerate after the reader had been disposed.
                    return GetAllByTemplate<PersonAdressePoco>(reader, template, CreateNewPerson_AdressePocoByTemplate).ToList();
                }
            }, Enumerable.Empty<PersonAdressePoco>());
        }

        /// <summary>
        /// Gets all PersonAdressePoco that match the user-defined filter conditions as a stream of data.
        /// <para>
        /// The query is filtered based on the filters contained in <paramref name="template"/>. If <paramref name="template"/>
        /// is <c>null</c> no filters are applied. Filters are created based on the <see cref="IFilterConditions"/> interface
        /// of <paramref name="template"/>. This gives the caller a way to specify user-defined conditions that do not modify
        /// the query but influence the filtering of returned objects based on their properties.
        /// </para>
        /// </summary>
        /// <param name="template">Filter conditions used when querying for PersonAdressePoco.</param>
        /// <returns>
        /// Returns a stream representing the result set of the query on database.
        /// </returns>
        public Stream GetPersonAdresseByTemplateAsStream(PersonAdressePoco template, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() =>
            {
                // The stream comes from the service locator and runs its query later. The
                // connection is supplied by the stream itself, not by this method.
                var serializationStream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                serializationStream.InitializeByTemplate(connection =>
                    {
                        // The filter is built inside the callback, against the connection the
                        // stream provides, so its parameters belong to that connection.
                        var filter = GetPersonAdresseFilterCondition(connection, template);
                        string whereClause = filter == null ? "" : string.IsNullOrEmpty(filter.Condition)  ? "" : string.Format(" WHERE {0}", filter.Condition);

				        // Two statements go out in one batch: the COUNT_BIG total comes back as
				        // the first result set and the rows as the second, so the stream can know
				        // the total before the rows. OPTION (FAST 100) asks SQL Server to plan for
				        // returning the first 100 rows quickly, which suits a consumer that starts
				        // reading before the query finishes. The same WHERE clause and filter
				        // parameters serve both statements.
				        var sqlStatement = string.Format(@"SELECT COUNT_BIG(*) FROM {1}{2}{3}; SELECT {0} FROM {1}{2}{3}{4}", GetPerson_AdresseDefaulSqlColumsFromTemplate(template), Person_AdresseTableName, Person_AdresseJoin, whereClause, " OPTION (FAST 100)");
				        
				        // The statement and its parameters travel together. The parameters are
				        // null when no filter applies.
				        return new Tuple<string, DbParameter[]>(sqlStatement, filter == null ? null : filter.DbParameter);

                    }, CommandType.Text, CommandBehavior.Default,
                    (r, p) => { return CreateNewPerson_AdressePocoByTemplate(r, (PersonAdressePoco)p); },
                    extendedDataAction, extendedDataContext, template);

                // The stream is returned before any rows are read. Query failures then surface
                // while the stream is consumed, not in this call.
                return serializationStream;

            }, (Stream)null);
        }
                
		#endregion

        #region GetAllPersonAdresse (1 Pk)
        /// <summary>
        /// Gets all "Person_Adresse" objects.
        /// </summary>
        /// <param name="adr_Id">The Adr_Id of the "Person_Adresse" objects that should be returned.</param>
        /// <param name="ps_Id">The Ps_Id of the "Person_Adresse" objects that should be returned.</param>
        /// <param name="zt_Id">The Zt_Id of the "Person_Adresse" objects that should be returned.</param>
        /// <returns>Returns a list of all "Person_Adresse" objects matching the specified parameters.</returns>
        public IEnumerable<PersonAdressePoco> GetAllPersonAdresse(int adr_Id, int ps_Id, int zt_Id)
        {
            return ExceptionManager.Process(() =>
            {
                using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
                {
					// The inner overload runs on this connection, which is disposed only after
					// that overload has finished reading into a list.
					return GetAllPersonAdresse(connection, adr_Id, ps_Id, zt_Id);
                }
			}, Enumerable.Empty<PersonAdressePoco>());
        }

        /// <summary>
        /// Gets all "Person_Adresse" objects.
        /// </summary>
        /// <param name="connection">The connection to the database to use in the data connection layer</param>
        /// <param name="adr_Id">The Adr_Id of the "Person_Adresse" objects that should be returned.</param>
        /// <param name="ps_Id">The Ps_Id of the "Person_Adresse" objects that should be returned.</param>
        /// <param name="zt_Id">The Zt_Id of the "Person_Adresse" objects that should be returned.</param>
        /// <returns>Returns a list of all "Person_Adresse" objects matching the specified parameters.</returns>
        public IEnumerable<PersonAdressePoco> GetAllPersonAdresse(IDatabaseConnection connection, int adr_Id, int ps_Id, int zt_Id)
        {
			return ExceptionManager.Process(() =>
            {
                string permissions = this.GeneratePermissionSqlPerson_Adresse();
                string orderBy = GetPerson_AdresseOrderBy(string.Empty);
				// All three key columns are compared through parameters. The permission SQL is
				// appended directly after the key condition, and ORDER BY is added only when
				// GetPerson_AdresseOrderBy returns text.
				var sqlStatement = string.Format(@"SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}", Person_AdresseDefaulSqlColums, Person_AdresseTableName, this.Person_AdresseJoin, " WHERE ", "[dbo].[Person_Adresse].[Adr_Id] = @Adr_Id AND [dbo].[Person_Adresse].[Ps_Id] = @Ps_Id AND [dbo].[Person_Adresse].[Zt_Id] = @Zt_Id", permissions, string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy);
                // Each Int32 parameter is declared with a size of 4 bytes, a precision of 10
                // digits and a scale of 0. Each value is supplied through a delegate.
                using (var reader = connection.ExecuteReader(sqlStatement, CommandType.Text, CommandBehavior.Default,
                    connection.CreateParameter("@Adr_Id", () => adr_Id, DbType.Int32, 4, 10, 0),
                    connection.CreateParameter("@Ps_Id", () => ps_Id, DbType.Int32, 4, 10, 0),
                    connection.CreateParameter("@Zt_Id", () => zt_Id, DbType.Int32, 4, 10, 0)))
                {
					// IsPerson_Adresse is given to GetAll as the check for the reader's column
					// layout. ToList materializes the rows before the reader is disposed.
					return GetAll<PersonAdressePoco>(reader, IsPerson_Adresse, CreateNewPerson_AdressePoco).ToList();
                }
			}, Enumerable.Empty<PersonAdressePoco>());
        }

        /// <summary>
        /// Gets all "Person_Adresse" objects as a stream of data.
        /// </summary>
        /// <param name="adr_Id">The Adr_Id of the "Person_Adresse" objects that should be returned.</param>
        /// <param name="ps_Id">The Ps_Id of the "Person_Adresse" objects that should be returned.</param>
        /// <param name="zt_Id">The Zt_Id of the "Person_Adresse" objects that should be returned.</param>
        /// <returns>Returns a stream representing the result set of the query on database.</returns>
        public Stream GetAllPersonAdresseAsStream(int adr_Id, int ps_Id, int zt_Id, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() =>
            {
                string permissions = this.GeneratePermissionSqlPerson_Adresse();
                string orderBy = GetPerson_AdresseOrderBy(string.Empty);

				// The count statement uses only placeholders 1, 3, 4 and 5, so it skips the select
				// list, the join and the ORDER BY, which would not change a row count. The row
				// statement uses all nine placeholders. Both share the @Adr_Id, @Ps_Id and @Zt_Id
				// parameters bound below.
				var sqlStatement = string.Format(@"SELECT COUNT_BIG(*) FROM {1}{3}{4}{5}; SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}{8}", Person_AdresseDefaulSqlColums, Person_AdresseTableName, this.Person_AdresseJoin, " WHERE ", "[dbo].[Person_Adresse].[Adr_Id] = @Adr_Id AND [dbo].[Person_Adresse].[Ps_Id] = @Ps_Id AND [dbo].[Person_Adresse].[Zt_Id] = @Zt_Id", permissions, string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy, " OPTION (FAST 100)");
				
                var serializationStream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                // The parameter factory is called with the stream's own connection, so parameters
                // are created per execution and not shared with this method.
                serializationStream.Initialize(sqlStatement, CommandType.Text, CommandBehavior.Default,
                    connection => new[] { 
                        connection.CreateParameter("@Adr_Id", () => adr_Id, DbType.Int32, 4, 10, 0),
                        connection.CreateParameter("@Ps_Id", () => ps_Id, DbType.Int32, 4, 10, 0),
                        connection.CreateParameter("@Zt_Id", () => zt_Id, DbType.Int32, 4, 10, 0)},
                    r => CreateNewPerson_AdressePoco(r),
                    extendedDataAction, extendedDataContext);
               
                return serializationStream;

			}, (Stream)null);
        }
        #endregion

        #region GetAllPersonAdresse (0 Pk)
        /// <summary>
        /// Gets all "Person_Adresse" objects.
        /// </summary>
        /// <returns>Returns a list of all "Person_Adresse" objects.</returns>
        public IEnumerable<PersonAdressePoco> GetAllPersonAdresse()
        {
            return ExceptionManager.Process(() =>
            {
                using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
                {
					return GetAllPersonAdresse(connection);
                }
			}, Enumerable.Empty<PersonAdressePoco>());
        }

        /// <summary>
        /// Gets all "Person_Adresse" objects.
        /// </summary>
        /// <param name="connection">The connection to the database to use in the data connection layer</param>
        /// <returns>Returns a list of all "Person_Adresse" objects.</returns>
        public IEnumerable<PersonAdressePoco> GetAllPersonAdresse(IDatabaseConnection connection)
        {
			return ExceptionManager.Process(() =>
            {
                string permissions = this.GeneratePermissionSqlPerson_Adresse();
                string orderBy = GetPerson_AdresseOrderBy(string.Empty);
				// Placeholders 3 and 4 are empty, so the WHERE text can come only from the
				// permission SQL.
				var sqlStatement = string.Format(@"SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}", Person_AdresseDefaulSqlColums, Person_AdresseTableName, this.Person_AdresseJoin, "", "", permissions, string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy);
                using (var reader = connection.ExecuteReader(sqlStatement, CommandType.Text, CommandBehavior.Default))
                {
					return GetAll<PersonAdressePoco>(reader, IsPerson_Adresse, CreateNewPerson_AdressePoco).ToList();
                }
			}, Enumerable.Empty<PersonAdressePoco>());
        }

        /// <summary>
        /// Gets all "Person_Adresse" objects as a stream of data.
        /// </summary>
        /// <returns>Returns a stream representing the result set of the query on database.</returns>
        public Stream GetAllPersonAdresseAsStream(Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() =>
            {
                string permissions = this.GeneratePermissionSqlPerson_Adresse();
                string orderBy = GetPerson_AdresseOrderBy(string.Empty);

				// With no key filter, placeholders 3 and 4 are empty strings, so both statements
				// carry no WHERE text unless the permission SQL adds some. The FAST 100 hint comes
				// last because it has to follow any ORDER BY.
				var sqlStatement = string.Format(@"SELECT COUNT_BIG(*) FROM {1}{3}{4}{5}; SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}{8}", Person_AdresseDefaulSqlColums, Person_AdresseTableName, this.Person_AdresseJoin, "", "", permissions, string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy, " OPTION (FAST 100)");
				
                var serializationStream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                serializationStream.Initialize(sqlStatement, CommandType.Text, CommandBehavior.Default,
                    connection => new DbParameter[] {},
                    r => CreateNewPerson_AdressePoco(r),
                    extendedDataAction, extendedDataContext);
               
                return serializationStream;

			}, (Stream)null);
        }
        #endregion

        #region GetAllPersonAdresseByPsIdAndZtId (1 Pk)
        /// <summary>
        /// Gets all "Person_Adresse" objects.
        /// </summary>
        /// <param name="ps_Id">The Ps_Id of the "Person_Adresse" objects that should be returned.</param>
        /// <param name="zt_Id">The Zt_Id of the "Person_Adresse" objects that should be returned.</param>
        /// <returns>Returns a list of all "Person_Adresse" objects matching the specified parameters.</returns>
        public IEnumerable<PersonAdressePoco> GetAllPersonAdresseByPsIdAndZtId(int ps_Id, int zt_Id)
        {
            return ExceptionManager.Process(() =>
            {
                using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
                {
					return GetAllPersonAdresseByPsIdAndZtId(connection, ps_Id, zt_Id);
                }
			}, Enumerable.Empty<PersonAdressePoco>());
        }

        /// <summary>
        /// Gets all "Person_Adresse" objects.
        /// </summary>
        /// <param name="connection">The connection to the database to use in the data connection layer</param>
        /// <param name="ps_Id">The Ps_Id of the "Person_Adresse" objects that should be returned.</param>
        /// <param name="zt_Id">The Zt_Id of the "Person_Adresse" objects that should be returned.</param>
        /// <returns>Returns a list of all "Person_Adresse" objects matching the specified parameters.</returns>
        public IEnumerable<PersonAdressePoco> GetAllPersonAdresseByPsIdAndZtId(IDatabaseConnection connection, int ps_Id, int zt_Id)
        {
			return ExceptionManager.Process(() =>
            {
                string permissions = this.GeneratePermissionSqlPerson_Adresse();
                string orderBy = GetPerson_AdresseOrderBy(string.Empty);
				// Unlike the three-key query, Adr_Id is not constrained here, so one person in one
				// Zt_Id can return several rows.
				var sqlStatement = string.Format(@"SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}", Person_AdresseDefaulSqlColums, Person_AdresseTableName, this.Person_AdresseJoin, " WHERE ", "[dbo].[Person_Adresse].[Ps_Id] = @Ps_Id AND [dbo].[Person_Adresse].[Zt_Id] = @Zt_Id", permissions, string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy);
                using (var reader = connection.ExecuteReader(sqlStatement, CommandType.Text, CommandBehavior.Default,
                    connection.CreateParameter("@Ps_Id", () => ps_Id, DbType.Int32, 4, 10, 0),
                    connection.CreateParameter("@Zt_Id", () => zt_Id, DbType.Int32, 4, 10, 0)))
                {
					return GetAll<PersonAdressePoco>(reader, IsPerson_Adresse, CreateNewPerson_AdressePoco).ToList();
                }
			}, Enumerable.Empty<PersonAdressePoco>());
        }

        /// <summary>
        /// Gets all "Person_Adresse" objects as a stream of data.
        /// </summary>
        /// <param name="ps_Id">The Ps_Id of the "Person_Adresse" objects that should be returned.</param>
        /// <param name="zt_Id">The Zt_Id of the "Person_Adresse" objects that should be returned.</param>
        /// <returns>Returns a stream representing the result set of the query on database.</returns>
        public Stream GetAllPersonAdresseByPsIdAndZtIdAsStream(int ps_Id, int zt_Id, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() =>
            {
                string permissions = this.GeneratePermissionSqlPerson_Adresse();
                string orderBy = GetPerson_AdresseOrderBy(string.Empty);

				// This batch has the same shape as the three-key stream query, but only @Ps_Id and
				// @Zt_Id appear in the WHERE text. The parameter factory below must supply exactly
				// these two names.
				var sqlStatement = string.Format(@"SELECT COUNT_BIG(*) FROM {1}{3}{4}{5}; SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}{8}", Person_AdresseDefaulSqlColums, Person_AdresseTableName, this.Person_AdresseJoin, " WHERE ", "[dbo].[Person_Adresse].[Ps_Id] = @Ps_Id AND [dbo].[Person_Adresse].[Zt_Id] = @Zt_Id", permissions, string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy, " OPTION (FAST 100)");
				
                var serializationStream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                serializationStream.Initialize(sqlStatement, CommandType.Text, CommandBehavior.Default,
                    connection => new[] { 
                        connection.CreateParameter("@Ps_Id", () => ps_Id, DbType.Int32, 4, 10, 0),
                        connection.CreateParameter("@Zt_Id", () => zt_Id, DbType.Int32, 4, 10, 0)},
                    r => CreateNewPerson_AdressePoco(r),
                    extendedDataAction, extendedDataContext);
               
                return serializationStream;

			}, (Stream)null);
        }
        #endregion

        #region GetAllPersonAdresseByPsIdAndAdrTyp (1 Pk, 1 Nullable Index)
        /// <summary>
        /// Gets all "Person_Adresse" objects.
        /// </summary>
        /// <param name="ps_Id">The Ps_Id of the "Person_Adresse" objects that should be returned.</param>
        /// <param name="adr_Typ">The Adr_Typ of the "Person_Adresse" objects that should be returned.</param>
        /// <returns>Returns a list of all "Person_Adresse" objects matching the specified parameters.</returns>
        public IEnumerable<PersonAdressePoco> GetAllPersonAdresseByPsIdAndAdrTyp(int ps_Id, int? adr_Typ)
        {
            // This only opens and disposes a connection around the overload that takes a
            // connection. A null adr_Typ is forwarded as it is.
            return ExceptionManager.Process(() =>
            {
                using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
                {
					return GetAllPersonAdresseByPsIdAndAdrTyp(connection, ps_Id, adr_Typ);
                }
			}, Enumerable.Empty<PersonAdressePoco>());
        }
        #endregion


        #region Partial Methods
        #endregion
    }
}
