/*
 * Builds SELECT queries for the Person_v4 table and turns the rows into PersonPoco objects, either
 * as a finished list or as a stream that is serialized asynchronously. Column metadata built
 * lazily in GetPerson_v4DatabaseTableColumnInformation is handed to DatabaseConditionCreator,
 * which turns a template's filter conditions into a SQL condition plus parameters. Overloads
 * without a connection open one through DatabaseConnectionsManager, dispose it, and delegate to
 * the overload that takes a connection. Every public method runs its work inside
 * ExceptionManager.Process and passes an empty sequence or a null stream as the second argument.
 * The stream variants send a row count query ahead of the row query in a single command.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using Daltetec.Pelriro.Server.Core.DataLayerInterfaces.Allgemein;
using Daltetec.Pelriro.Server.Core.DataLayerInterfaces.OffenePosten;
using Daltetec.Pelriro.Shared.Core.Allgemein;
using Daltetec.Pelriro.Shared.Core.OffenePosten;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Server.Core.Infrastructure;
using Daltetec.Framework.Shared.Core.BasicServices;
using Microsoft.Practices.ServiceLocation;
using System.ServiceModel;
using Microsoft.Practices.Composite.Events;
using System.Data.Common;
using System.Collections;
using Daltetec.Framework.Server.Core.DataLayerInterfaces;
using Daltetec.Framework.Server.Core.DataLayerInterfaces.BasicServices;
using Daltetec.Framework.Server.Core.DataLayerInterfaces.System;
using Daltetec.Framework.Server.Core.DataLayerInterfaces.AccessControl;
using Daltetec.Framework.Server.Core.DataLayerInterfaces.Encryption;
#pragma warning disable

namespace Daltetec.Pelriro.Server.Modules.Allgemein {
        #region  base PelriroAllgemeinDataLayerBase
        public abstract partial class PelriroAllgemeinDataLayerBase
        {
            
            #region  Construction and Destruction
            #endregion
            
            #region  Public fields
            #endregion
            
            #region  Internal fields
            #endregion
            
            #region Constant definitions for single columns defaults
            
            #endregion
            
            #region DatabaseTableColumnInformation
            #endregion
            
            #region Abstract Members
            #endregion
            
            #region Virtual and Abstract Members
            #endregion
            
            #region Public Members
            #endregion
            
            #region Internal Members
            #endregion
            
            #region Protected Members
            #endregion
            
            #region Private Members
            #endregion
            
            #region Properties
            
            /// <summary>
            /// Column metadata for Person_v4, used by GetPersonFilterCondition to resolve filter
            /// columns. Each entry is keyed by the bare column name, such as "Ps_Nr". Its
            /// ColumnName holds the bracketed form, such as "[Ps_Nr]", together with both the
            /// DbType and the SqlDbType of the column.
            /// </summary>
            public IDatabaseTableColumnInformation GetPerson_v4DatabaseTableColumnInformation
            {
                get
                {
                    // The null check makes the object get built on the first read only. Every
                    // later read returns that same cached instance, including any changes a caller
                    // has made to it.
                    if (_Person_v4DatabaseTableColumnInformation == null)
                    {
                        // TableName is taken from Person_v4TableName, so the metadata always names
                        // the same table as the queries below.
                        _Person_v4DatabaseTableColumnInformation = new DatabaseTableColumnInformation();
                        _Person_v4DatabaseTableColumnInformation.TableName = Person_v4TableName;
                        // Ps_Id is the non-nullable Int32 key, and GetAllPerson(ps_Id) filters on
                        // it with "[dbo].[Person_v4].[Ps_Id] = @Ps_Id".
                        _Person_v4DatabaseTableColumnInformation.Columns.Add("Ps_Id", new DatabaseColumnInformation() { ColumnName = "[Ps_Id]", DataType = System.Data.DbType.Int32, IsNullable = false, SqlDataType = System.Data.SqlDbType.Int });
                        _Person_v4DatabaseTableColumnInformation.Columns.Add("Mit_Id", new DatabaseColumnInformation() { ColumnName = "[Mit_Id]", DataType = System.Data.DbType.Int32, IsNullable = true, SqlDataType = System.Data.SqlDbType.Int });
                        _Person_v4DatabaseTableColumnInformation.Columns.Add("Ps_GebDat", new DatabaseColumnInformation() { ColumnName = "[Ps_GebDat]", DataType = System.Data.DbType.DateTime, IsNullable = true, SqlDataType = System.Data.SqlDbType.DateTime });
                        _Person_v4DatabaseTableColumnInformation.Columns.Add("Ps_Nr", new DatabaseColumnInformation() { ColumnName = "[Ps_Nr]", DataType = System.Data.DbType.Int32, IsNullable = true, SqlDataType = System.Data.SqlDbType.Int });
                        _Person_v4DatabaseTableColumnInformation.Columns.Add("Ps_KurzName", new DatabaseColumnInformation() { ColumnName = "[Ps_KurzName]", DataType = System.Data.DbType.String, IsNullable = true, SqlDataType = System.Data.SqlDbType.NVarChar });
                        _Person_v4DatabaseTableColumnInformation.Columns.Add("Ps_Seit", new DatabaseColumnInformation() { ColumnName = "[Ps_Seit]", DataType = System.Data.DbType.DateTime, IsNullable = true, SqlDataType = System.Data.SqlDbType.DateTime });
                        _Person_v4DatabaseTableColumnInformation.Columns.Add("Ps_Bis", new DatabaseColumnInformation() { ColumnName = "[Ps_Bis]", DataType = System.Data.DbType.DateTime, IsNullable = true, SqlDataType = System.Data.SqlDbType.DateTime });
                        // Every string column here except dcTIN, AutoMandatOption and dcGuidSDN is
                        // mapped as NVarChar. Those three use VarChar, and a changed column type
                        // has to be changed in both DataType and SqlDataType.
                        _Person_v4DatabaseTableColumnInformation.Columns.Add("Ps_Passwort", new DatabaseColumnInformation() { ColumnName = "[Ps_Passwort]", DataType = System.Data.DbType.String, IsNullable = true, SqlDataType = System.Data.SqlDbType.NVarChar });
                        _Person_v4DatabaseTableColumnInformation.Columns.Add("Ps_ZuHaenden", new DatabaseColumnInformation() { ColumnName = "[Ps_ZuHaenden]", DataType = System.Data.DbType.String, IsNullable = true, SqlDataType = System.Data.SqlDbType.NVarChar });
                        _Person_v4DatabaseTableColumnInformation.Columns.Add("Ps_UstIdfk", new DatabaseColumnInformation() { ColumnName = "[Ps_UstIdfk]", DataType = System.Data.DbType.String, IsNullable = true, SqlDataType = System.Data.SqlDbType.NVarChar });
                        _Person_v4DatabaseTableColumnInformation.Columns.Add("Ps_Lea", new DatabaseColumnInformation() { ColumnName = "[Ps_Lea]", DataType = System.Data.DbType.Int16, IsNullable = true, SqlDataType = System.Data.SqlDbType.SmallInt });
                        _Person_v4DatabaseTableColumnInformation.Columns.Add("dcKostNr", new DatabaseColumnInformation() { ColumnName = "[dcKostNr]", DataType = System.Data.DbType.String, IsNullable = true, SqlDataType = System.Data.SqlDbType.NVarChar });
                        _Person_v4DatabaseTableColumnInformation.Columns.Add("flZustKanzlei", new DatabaseColumnInformation() { ColumnName = "[flZustKanzlei]", DataType = System.Data.DbType.Int32, IsNullable = true, SqlDataType = System.Data.SqlDbType.Int });
                        _Person_v4DatabaseTableColumnInformation.Columns.Add("flFremdFibu", new DatabaseColumnInformation() { ColumnName = "[flFremdFibu]", DataType = System.Data.DbType.Int32, IsNullable = true, SqlDataType = System.Data.SqlDbType.Int });
                        _Person_v4DatabaseTableColumnInformation.Columns.Add("flPsIdKundenstm", new DatabaseColumnInformation() { ColumnName = "[flPsIdKundenstm]", DataType = System.Data.DbType.Int32, IsNullable = true, SqlDataType = System.Data.SqlDbType.Int });
                        _Person_v4DatabaseTableColumnInformation.Columns.Add("flZustPartner", new DatabaseColumnInformation() { ColumnName = "[flZustPartner]", DataType = System.Data.DbType.Int32, IsNullable = true, SqlDataType = System.Data.SqlDbType.Int });
                        _Person_v4DatabaseTableColumnInformation.Columns.Add("dcBeraterNr", new DatabaseColumnInformation() { ColumnName = "[dcBeraterNr]", DataType = System.Data.DbType.String, IsNullable = true, SqlDataType = System.Data.SqlDbType.NVarChar });
                        _Person_v4DatabaseTableColumnInformation.Columns.Add("dlNrFremdsystem", new DatabaseColumnInformation() { ColumnName = "[dlNrFremdsystem]", DataType = System.Data.DbType.Int32, IsNullable = true, SqlDataType = System.Data.SqlDbType.Int });
                        _Person_v4DatabaseTableColumnInformation.Columns.Add("dcStempeltext", new DatabaseColumnInformation() { ColumnName = "[dcStempeltext]", DataType = System.Data.DbType.String, IsNullable = true, SqlDataType = System.Data.SqlDbType.NVarChar });
                        _Person_v4DatabaseTableColumnInformation.Columns.Add("dcHomepage", new DatabaseColumnInformation() { ColumnName = "[dcHomepage]", DataType = System.Data.DbType.String, IsNullable = true, SqlDataType = System.Data.SqlDbType.NVarChar });
                        _Person_v4DatabaseTableColumnInformation.Columns.Add("diGeschlecht", new DatabaseColumnInformation() { ColumnName = "[diGeschlecht]", DataType = System.Data.DbType.Int16, IsNullable = true, SqlDataType = System.Data.SqlDbType.SmallInt });
                        // dbKonzernbuchh is a SmallInt column marked IsNullable = false, unlike
                        // the other Int16 columns Ps_Lea and diGeschlecht.
                        _Person_v4DatabaseTableColumnInformation.Columns.Add("dbKonzernbuchh", new DatabaseColumnInformation() { ColumnName = "[dbKonzernbuchh]", DataType = System.Data.DbType.Int16, IsNullable = false, SqlDataType = System.Data.SqlDbType.SmallInt });
                        _Person_v4DatabaseTableColumnInformation.Columns.Add("flKonzernmutter", new DatabaseColumnInformation() { ColumnName = "[flKonzernmutter]", DataType = System.Data.DbType.Int32, IsNullable = true, SqlDataType = System.Data.SqlDbType.Int });
                        _Person_v4DatabaseTableColumnInformation.Columns.Add("dcTIN", new DatabaseColumnInformation() { ColumnName = "[dcTIN]", DataType = System.Data.DbType.String, IsNullable = true, SqlDataType = System.Data.SqlDbType.VarChar });
                        _Person_v4DatabaseTableColumnInformation.Columns.Add("AutoMandatOption", new DatabaseColumnInformation() { ColumnName = "[AutoMandatOption]", DataType = System.Data.DbType.String, IsNullable = true, SqlDataType = System.Data.SqlDbType.VarChar });
                        // RowVersion maps to SqlDbType.Timestamp with DbType.Binary and is
                        // non-nullable, so it is described as raw bytes.
                        _Person_v4DatabaseTableColumnInformation.Columns.Add("RowVersion", new DatabaseColumnInformation() { ColumnName = "[RowVersion]", DataType = System.Data.DbType.Binary, IsNullable = false, SqlDataType = System.Data.SqlDbType.Timestamp });
                        _Person_v4DatabaseTableColumnInformation.Columns.Add("flPsIdLieferStm", new DatabaseColumnInformation() { ColumnName = "[flPsIdLieferStm]", DataType = System.Data.DbType.Int32, IsNullable = true, SqlDataType = System.Data.SqlDbType.Int });
                        _Person_v4DatabaseTableColumnInformation.Columns.Add("dcGuidSDN", new DatabaseColumnInformation() { ColumnName = "[dcGuidSDN]", DataType = System.Data.DbType.String, IsNullable = true, SqlDataType = System.Data.SqlDbType.VarChar });
                        _Person_v4DatabaseTableColumnInformation.Columns.Add("ddtVerstorben", new DatabaseColumnInformation() { ColumnName = "[ddtVerstorben]", DataType = System.Data.DbType.DateTime, IsNullable = true, SqlDataType = System.Data.SqlDbType.DateTime });
                    }
                    // Returns the cached instance. On the first call this is the object built just
                    // above.
                    return _Person_v4DatabaseTableColumnInformation;
                }
            }
            #endregion
            
            #region Methods
            
            /// <summary>
            /// Returns an empty string, so every caller adds nothing to its query.
            /// GetPersonFilterCondition joins a non-empty result with " AND ". The GetAllPerson
            /// overloads append it straight after the WHERE clause or the join, with no separator.
            /// </summary>
            private string GeneratePermissionSqlPerson_v4()
            {
                return string.Empty;
            }
            
			/// <summary>
			/// Returns null in three cases: the template is null, the template does not implement
			/// IFilterConditions, or the creator returns null. Otherwise it returns the creator's
			/// result, with its Condition merged with the permission fragment when
			/// includePermissions is true.
			/// </summary>
			public DatabaseConditionResult GetPersonFilterCondition(IDatabaseConnection connection, PersonPoco filterTemplate, bool includePermissions = true)
			{
				if (filterTemplate == null)
					return null;
				// Only the template's FilterConditions are read here. Plain property values on the
				// PersonPoco play no part in the filter.
				var iFilterConditions = filterTemplate as IFilterConditions;
				if (iFilterConditions == null)
					return null;
				// The column metadata lets the creator map filter field names to bracketed columns
				// and parameter types. SetCustomConditionParameter is passed in as the callback
				// for custom parameters.
				DatabaseConditionResult databaseConditionResult = DatabaseConditionCreator.CreateDatabaseCondition(iFilterConditions.FilterConditions, GetPerson_v4DatabaseTableColumnInformation, connection, SetCustomConditionParameter);
				if (databaseConditionResult == null)
					return null;
				if (databaseConditionResult.HasErrors)
				{
					// A result that carries errors is turned into an exception instead of being
					// returned, so callers never receive a partly built condition.
					throw databaseConditionResult.Error.CreateFaultException();
				}
				if (includePermissions)
				{
					string permissionCondition = GeneratePermissionSqlPerson_v4();
					if (!String.IsNullOrEmpty(databaseConditionResult.Condition))
					{
						// Example: a permission "" with condition "[Ps_Nr] = @p0" gives "[Ps_Nr] =
						// @p0". A permission "X" with the same condition gives "X AND [Ps_Nr] =
						// @p0".
						databaseConditionResult.Condition = String.Format("{0}{1}{2}", permissionCondition, String.IsNullOrEmpty(permissionCondition) ? "" : " AND ", databaseConditionResult.Condition);
					}
					else
					{
						// An empty condition becomes null when there is no permission fragment.
						// Callers test with IsNullOrEmpty, so in that case they add no WHERE.
						databaseConditionResult.Condition = String.IsNullOrEmpty(permissionCondition) ? null : permissionCondition;
					}
				}
				return databaseConditionResult;
			}
            
            /// <summary>
            /// Diese Methode gibt ein oder mehrere Objekte des Typs "PersonPoco" zurück welche der angegebenen Vorlage entsprechen
            /// </summary>
            /// <param name="template">
            /// Das Vorlage-Objekt. 
            /// Zur Bestimmung welche Informationen ausgegeben werden sollen wird der WhereFilter verwendet.
            /// Zur Bestimmung wie sortiert werden soll wird der OrderByFilter verwendet.
            /// </param>
            /// <returns>Eine Liste mit "PersonPoco" Objekten die der Vorlage entsprechen</returns>
			public IEnumerable<PersonPoco> GetPersonByTemplate(PersonPoco template)
			{
				// The connection is scoped to this one call and is disposed once the inner
				// overload has returned its list.
				return ExceptionManager.Process(() =>
				{
					using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
					{
						return GetPersonByTemplate(connection, template);
					}
				},  Enumerable.Empty<PersonPoco>());
			}
            
            /// <summary>
            /// Diese Methode gibt ein oder mehrere Objekte des Typs "PersonPoco" zurück welche der angegebenen Vorlage entsprechen
            /// </summary>
            /// <param name="connection">Das Datenbankverbindungsobjekt</param>
            /// <param name="template">
            /// Das Vorlage-Objekt. 
            /// Zur Bestimmung welche Informationen ausgegeben werden sollen wird der WhereFilter verwendet.
            /// Zur Bestimmung wie sortiert werden soll wird der OrderByFilter verwendet.
            /// </param>
            /// <returns>Eine Liste mit "PersonPoco" Objekten die der Vorlage entsprechen</returns>
			public IEnumerable<PersonPoco> GetPersonByTemplate(IDatabaseConnection connection, PersonPoco template)
			{
				return ExceptionManager.Process(() =>
				{
					// Permissions are always requested here, so the permission fragment is part of
					// the WHERE clause.
					DatabaseConditionResult filterResult = GetPersonFilterCondition(connection, template, true);
					// A null result or an empty Condition gives "". A Condition such as "[Ps_Nr] =
					// @p0" becomes " WHERE [Ps_Nr] = @p0".
					string condition = filterResult == null ? "" : (String.IsNullOrEmpty(filterResult.Condition) ? "" : String.Format(" WHERE {0}", filterResult.Condition));
					// The column list comes from the template rather than from
					// Person_v4DefaulSqlColums. The join text is placed between the table name and
					// the WHERE clause.
					string commandText = String.Format("SELECT {0} FROM {1}{2}{3}",
								GetPerson_v4DefaulSqlColumsFromTemplate(template),
								Person_v4TableName, Person_v4Join, condition);

					// When there is no filter result, null is passed in place of a parameter
					// collection. The filter's own DbParameter is used otherwise, so the
					// placeholders in the condition get bound.
					using (DbDataReader reader = connection.ExecuteReader(commandText, System.Data.CommandType.Text, System.Data.CommandBehavior.Default, filterResult == null ? null : filterResult.DbParameter))
					{

						// ToList reads every row while the reader is still open. A lazy sequence
						// would be enumerated only after the using block had disposed the reader.
						return GetAllByTemplate(reader, template, CreateNewPerson_v4PocoByTemplate).ToList();
					}
				},  Enumerable.Empty<PersonPoco>());
			}
            
			/// <summary>
			/// Returns an AsyncSerializePocoStream instead of a list. The extendedDataAction and
			/// extendedDataContext arguments are handed to the stream unchanged, and so is the
			/// template.
			/// </summary>
			public Stream GetPersonByTemplateAsStream(PersonPoco template, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
			{
				return ExceptionManager.Process(() =>
				{
					// A new serializer is resolved from the ServiceLocator for each call, and it
					// is returned as the Stream.
					AsyncSerializePocoStream serializeStream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
					// The query is built inside a callback that receives the connection the stream
					// uses. The filter parameters are therefore created on that connection, not on
					// one owned by this method.
					serializeStream.InitializeByTemplate(connection =>
					{
						DatabaseConditionResult filterResult = GetPersonFilterCondition(connection, template, true);
						string condition = filterResult == null ? "" : (string.IsNullOrEmpty(filterResult.Condition) ? "" : $" WHERE {filterResult.Condition}");
						// Two statements run in one command. COUNT_BIG(*) returns the total row
						// count first, and then the rows follow. OPTION (FAST 100) asks SQL Server
						// to plan for delivering the first 100 rows quickly.
						string commandText = $"SELECT COUNT_BIG(*) FROM {Person_v4TableName}{Person_v4Join}{condition}; SELECT {GetPerson_v4DefaulSqlColumsFromTemplate(template)} FROM {Person_v4TableName}{Person_v4Join}{condition}{" OPTION (FAST 100)"}";
						// The command text and the filter parameters, or null, are returned
						// together as a tuple for the stream to execute.
						return Tuple.Create(commandText, filterResult == null ? null : filterResult.DbParameter);
					},
					CommandType.Text, CommandBehavior.Default, (r,p) => CreateNewPerson_v4PocoByTemplate(r, (PersonPoco)p), extendedDataAction, extendedDataContext, template);

					// The stream is returned once it is initialized. When the query runs and the
					// rows are serialized is decided by AsyncSerializePocoStream.
					return serializeStream;
				},  default(Stream));
			}
            
            /// <summary>
            /// Diese Methode gibt ein oder mehrere Objekte des Typs "PersonPoco" zurück welche der angegebenen ID entsprechen
            /// </summary>
            /// <returns>Eine Liste mit "PersonPoco" Objekten die der angegebenen ID entsprechen</returns>
			public IEnumerable<PersonPoco> GetAllPerson(Int32 ps_Id)
			{
				// This wraps the connection-taking overload with a connection that is created and
				// disposed here.
				return ExceptionManager.Process(() =>
                {
                    using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
                    {
                        return GetAllPerson(connection, ps_Id);
                    }
                },  Enumerable.Empty<PersonPoco>());
			}
            
            /// <summary>
            /// Diese Methode gibt ein oder mehrere Objekte des Typs "PersonPoco" zurück welche der angegebenen ID entsprechen
            /// </summary>
            /// <param name="connection">Das Datenbankverbindungsobjekt</param>
            /// <returns>Eine Liste mit "PersonPoco" Objekten die der angegebenen ID entsprechen</returns>
			public IEnumerable<PersonPoco> GetAllPerson(IDatabaseConnection connection, Int32 ps_Id)
			{
				return ExceptionManager.Process(() =>
				{
					// Whatever this returns is concatenated directly after the Ps_Id comparison.
					string permissionCondition = GeneratePermissionSqlPerson_v4();
					// An empty default order is passed, so ORDER BY is added only if
					// GetPerson_v4OrderBy returns a non-empty string.
					string orderByCondition = GetPerson_v4OrderBy("");
					// This yields "SELECT <default columns> FROM <table><join> WHERE
					// [dbo].[Person_v4].[Ps_Id] = @Ps_Id", followed by the permission fragment
					// and, when there is one, " ORDER BY <order>".
					string commandText = String.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}",
								Person_v4DefaulSqlColums,
								Person_v4TableName, Person_v4Join, " WHERE ",
								"[dbo].[Person_v4].[Ps_Id] = @Ps_Id",
								permissionCondition, String.IsNullOrEmpty(orderByCondition) ? "":" ORDER BY ", orderByCondition);
					// @Ps_Id is bound as a DbType.Int32 parameter whose value comes from a lambda
					// returning ps_Id. The id is never formatted into the SQL text.
					using (DbDataReader reader = connection.ExecuteReader(commandText, System.Data.CommandType.Text, System.Data.CommandBehavior.Default, connection.CreateParameter("@Ps_Id", () => (ps_Id), System.Data.DbType.Int32, 4, 10, 0)))
					{

						// GetAll reads rows with the IsPerson_v4 check and the
						// CreateNewPerson_v4Poco factory. ToList completes that before the reader
						// is disposed.
						return GetAll(reader, IsPerson_v4, CreateNewPerson_v4Poco).ToList();
					}
				},  Enumerable.Empty<PersonPoco>());
			}
            
			/// <summary>
			/// The stream counterpart of GetAllPerson(ps_Id). It filters on the same Ps_Id and uses
			/// the same order.
			/// </summary>
			public Stream GetAllPersonAsStream(Int32 ps_Id, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
			{
				return ExceptionManager.Process(() =>
				{
					string permissionCondition = GeneratePermissionSqlPerson_v4();
					string orderByCondition = GetPerson_v4OrderBy("");
					// The count statement leaves out Person_v4Join, while the row statement
					// includes it. Both share the Ps_Id filter and the permission fragment.
					string commandText = $"SELECT COUNT_BIG(*) FROM {Person_v4TableName}{" WHERE "}{"[dbo].[Person_v4].[Ps_Id] = @Ps_Id"}{permissionCondition}; SELECT {Person_v4DefaulSqlColums} FROM {Person_v4TableName}{Person_v4Join}{" WHERE "}{"[dbo].[Person_v4].[Ps_Id] = @Ps_Id"}{permissionCondition}{(string.IsNullOrEmpty(orderByCondition) ? "" : " ORDER BY ")}{orderByCondition}{" OPTION (FAST 100)"}";
					AsyncSerializePocoStream serializeStream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
					// The parameter factory runs for each connection the stream opens, and creates
					// a fresh @Ps_Id parameter on that connection.
					serializeStream.Initialize(commandText, System.Data.CommandType.Text, System.Data.CommandBehavior.Default, connection => new[] { connection.CreateParameter("@Ps_Id", () => (ps_Id), System.Data.DbType.Int32, 4, 10, 0) }, r => CreateNewPerson_v4Poco(r), extendedDataAction, extendedDataContext);

					return serializeStream;
				},  default(Stream));
			}
            
            /// <summary>
            /// Diese Methode gibt ein oder mehrere Objekte des Typs "PersonPoco" zurück
            /// </summary>

            /// <returns>Eine Liste mit "PersonPoco" Objekten</returns>
			public IEnumerable<PersonPoco> GetAllPerson()
			{
				// This opens and disposes its own connection around the unfiltered overload.
				return ExceptionManager.Process(() =>
                {
                    using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
                    {
                        return GetAllPerson(connection);
                    }
                },  Enumerable.Empty<PersonPoco>());
			}
            
            /// <summary>
            /// Diese Methode gibt ein oder mehrere Objekte des Typs "PersonPoco" zurück
            /// </summary>
            /// <param name="connection">Das Datenbankverbindungsobjekt</param>

            /// <returns>Eine Liste mit "PersonPoco" Objekten</returns>
			public IEnumerable<PersonPoco> GetAllPerson(IDatabaseConnection connection)
			{
				return ExceptionManager.Process(() =>
				{
					// With no WHERE clause in this query, this fragment follows directly after the
					// join text.
					string permissionCondition = GeneratePermissionSqlPerson_v4();
					// "[Ps_Nr] ASC" is passed as the default order, so unless GetPerson_v4OrderBy
					// replaces it the rows come sorted by Ps_Nr.
					string orderByCondition = GetPerson_v4OrderBy("[Ps_Nr] ASC");
					// The two empty strings fill the WHERE keyword slot and the Ps_Id predicate
					// slot. This keeps the same eight-slot layout as the by-id query, but without
					// a filter.
					string commandText = String.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}",
								Person_v4DefaulSqlColums,
								Person_v4TableName, Person_v4Join, "",
								"",
								permissionCondition, String.IsNullOrEmpty(orderByCondition) ? "":" ORDER BY ", orderByCondition);
					// No parameters are passed, because this query contains no placeholders.
					using (DbDataReader reader = connection.ExecuteReader(commandText, System.Data.CommandType.Text, System.Data.CommandBehavior.Default))
					{

						// The same IsPerson_v4 check and CreateNewPerson_v4Poco factory are used
						// as in the by-id overload, and ToList again runs before the reader
						// closes.
						return GetAll(reader, IsPerson_v4, CreateNewPerson_v4Poco).ToList();
					}
				},  Enumerable.Empty<PersonPoco>());
			}
            
			/// <summary>
			/// The stream counterpart of GetAllPerson(): every Person_v4 row in the default order,
			/// with the extended-data arguments passed through to the stream.
			/// </summary>
			public Stream GetAllPersonAsStream(Action<object, object> extendedDataAction = null, object extendedDataContext = null)
			{
				return ExceptionManager.Process(() =>
				{
					string permissionCondition = GeneratePermissionSqlPerson_v4();
					string orderByCondition = GetPerson_v4OrderBy("[Ps_Nr] ASC");
					// The empty interpolations stand where the by-id variant has its WHERE clause.
					// The count leaves out the join, and the row query ends with the order and the
					// FAST 100 hint.
					string commandText = $"SELECT COUNT_BIG(*) FROM {Person_v4TableName}{""}{""}{permissionCondition}; SELECT {Person_v4DefaulSqlColums} FROM {Person_v4TableName}{Person_v4Join}{""}{""}{permissionCondition}{(string.IsNullOrEmpty(orderByCondition) ? "" : " ORDER BY ")}{orderByCondition}{" OPTION (FAST 100)"}";
					AsyncSerializePocoStream serializeStream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
					// The parameter factory returns an empty DbParameter array, because neither
					// statement uses a placeholder.
					serializeStream.Initialize(commandText, System.Data.CommandType.Text, System.Data.CommandBehavior.Default, connection => new DbParameter[] { }, r => CreateNewPerson_v4Poco(r), extendedDataAction, extendedDataContext);

					return serializeStream;
				},  default(Stream));
			}
            #endregion
        }
        #endregion
        
        #region Partials Customizations
        
        #endregion
}
