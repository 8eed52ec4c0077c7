/*
 * Builds and runs the SQL reads for the Religion table, returning rows either as lists of
 * ReligionPoco or as a stream. Column metadata is built once and cached, and the template filter
 * builder uses it to turn a poco's filter conditions into a WHERE clause with parameters. The list
 * methods without a connection open one, delegate to the overload that takes a connection, and
 * dispose it afterwards. The stream variants hand the SQL, or a delegate that builds it, to an
 * AsyncSerializePocoStream from the service locator. Their SQL puts a COUNT_BIG statement before
 * the row query.
 */
#pragma warning disable 1591

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;

	using System.Data;
	using System.Data.Common;

	using Microsoft.Practices.ServiceLocation;
	using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
	using Daltetec.Framework.Shared.Core.BasicServices;
	using Daltetec.Framework.Server.Core.Infrastructure;

	using Daltetec.Pelriro.Shared.Core.Allgemein;

	public abstract partial class PelriroAllgemeinDataLayerBase
	{
		#region Religion


		/// <summary>
		/// Builds the column map lazily on first access and caches it in
		/// _ReligionDatabaseTableColumnInformation, so later calls return the same instance. Keys
		/// are the bare column names, while ColumnName holds the bracketed form that goes into SQL.
		/// DataType and SqlDataType describe each column for the condition builder.
		/// </summary>
		public IDatabaseTableColumnInformation GetReligionDatabaseTableColumnInformation
		{
			get
			{
				if (_ReligionDatabaseTableColumnInformation == null)
				{
					_ReligionDatabaseTableColumnInformation = new DatabaseTableColumnInformation();
					_ReligionDatabaseTableColumnInformation.TableName = ReligionTableName;

					_ReligionDatabaseTableColumnInformation.Columns.Add("Rel_Id", new DatabaseColumnInformation()
					                                        {
					                                        	ColumnName = "[Rel_Id]",
					                                        	DataType = DbType.Int32,
					                                        	IsNullable = false,
					                                        	SqlDataType = SqlDbType.Int
					                                        });
					_ReligionDatabaseTableColumnInformation.Columns.Add("Rel_Bezeichnung", new DatabaseColumnInformation()
					                                        {
					                                        	ColumnName = "[Rel_Bezeichnung]",
					                                        	DataType = DbType.String,
					                                        	IsNullable = false,
                                                                SqlDataType = SqlDbType.NVarChar
					                                        });
					_ReligionDatabaseTableColumnInformation.Columns.Add("Rel_Schluessel", new DatabaseColumnInformation()
					                                        {
					                                        	ColumnName = "[Rel_Schluessel]",
					                                        	DataType = DbType.Int32,
					                                        	IsNullable = false,
					                                        	SqlDataType = SqlDbType.Int
					                                        });
					_ReligionDatabaseTableColumnInformation.Columns.Add("Rel_Kuerzel", new DatabaseColumnInformation()
					                                        {
					                                        	ColumnName = "[Rel_Kuerzel]",
					                                        	DataType = DbType.String,
					                                        	IsNullable = true,
                                                                SqlDataType = SqlDbType.VarChar
					                                        });
					_ReligionDatabaseTableColumnInformation.Columns.Add("dbOriginal", new DatabaseColumnInformation()
					                                        {
					                                        	ColumnName = "[dbOriginal]",
					                                        	DataType = DbType.Int16,
					                                        	IsNullable = false,
					                                        	SqlDataType = SqlDbType.SmallInt
					                                        });
					_ReligionDatabaseTableColumnInformation.Columns.Add("dcKey", new DatabaseColumnInformation()
					                                        {
					                                        	ColumnName = "[dcKey]",
					                                        	DataType = DbType.String,
					                                        	IsNullable = false,
                                                                SqlDataType = SqlDbType.VarChar
					                                        });
					// RowVersion is mapped as a SQL timestamp, which is binary, so it is typed
					// DbType.Binary rather than a date type.
					_ReligionDatabaseTableColumnInformation.Columns.Add("RowVersion", new DatabaseColumnInformation()
					                                        {
					                                        	ColumnName = "[RowVersion]",
					                                        	DataType = DbType.Binary,
					                                        	IsNullable = false,
					                                        	SqlDataType = SqlDbType.Timestamp
					                                        });
				}
				return _ReligionDatabaseTableColumnInformation;
			}
		}

		/// <summary>
		/// The returned text is concatenated directly after the table name in every query, with no
		/// separator, so an override must supply its own leading space and join keyword. Every
		/// caller shown treats null the same as an empty string.
		/// </summary>
		protected virtual string ReligionJoin
		{
			get { return ""; }
		}

		/// <summary>
		/// Always returns an empty string here, so the permission pieces in the queries below add
		/// nothing to the SQL.
		/// </summary>
		private string GeneratePermissionSqlReligion()
		{
			string permissionSql = string.Empty;

			return permissionSql;
		}


		/// <summary>
		/// Returns null when there is no template or when the condition builder produces nothing.
		/// It throws a fault exception when the builder reports errors. SetCustomConditionParameter
		/// is passed through as the callback the builder uses for parameters.
		/// </summary>
		public DatabaseConditionResult GetReligionFilterCondition(IDatabaseConnection connection, ReligionPoco filterTemplate,
			bool includePermissions = true)
		{
			if (filterTemplate == null) return null;
			IFilterConditions filterConditionsTemplate = filterTemplate;
			if (filterConditionsTemplate == null) return null;

			DatabaseConditionResult condition =
				DatabaseConditionCreator.CreateDatabaseCondition(filterConditionsTemplate.FilterConditions,
				                                                 GetReligionDatabaseTableColumnInformation,
				                                                 connection,
				                                                 SetCustomConditionParameter);
			
			if (condition == null)
				return null;
			if (condition.HasErrors)
				throw condition.Error.CreateFaultException();
			// Because the permission SQL is empty, a non-empty condition such as "[Rel_Id] = @p0"
			// is rebuilt as "" + "" + "[Rel_Id] = @p0" and stays unchanged. An empty condition is
			// turned into null.
			if (includePermissions)
			{
				string permissionSql = GeneratePermissionSqlReligion();

				if (!string.IsNullOrEmpty(condition.Condition))
					condition.Condition = string.Format("{0}{1}{2}",
					                                    permissionSql, string.IsNullOrEmpty(permissionSql) ? "" : " AND ",
					                                    condition.Condition);
				else
					condition.Condition = string.IsNullOrEmpty(permissionSql) ? null : permissionSql;
			}
			return condition;
		}

		/// <summary>
		/// Passes an empty sequence as the fallback value to ExceptionManager.Process. The
		/// connection created here is disposed as soon as the delegated overload returns.
		/// </summary>
		public IEnumerable<ReligionPoco> GetReligionByTemplate(ReligionPoco template)
		{
			return ExceptionManager.Process(() =>
			                                {
			                                	using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
			                                		return GetReligionByTemplate(connection, template);
			                                }, Enumerable.Empty<ReligionPoco>());
		}


		public IEnumerable<ReligionPoco> GetReligionByTemplate(IDatabaseConnection connection, ReligionPoco template)
		{
			return ExceptionManager.Process(() =>
			                                {
			                                	DatabaseConditionResult conditionResult = GetReligionFilterCondition(connection, template);

			                                	// A null condition result and an empty condition
			                                	// both mean no WHERE clause, so the query returns
			                                	// every row.
			                                	string conditionWhere = conditionResult != null
			                                	                        	? (string.IsNullOrEmpty(conditionResult.Condition) ? "" : string.Format(" WHERE {0}", conditionResult.Condition))
			                                	                        	: "";

			                                	string sql =
			                                		String.Format("SELECT {0} FROM {1}{2}{3}",
			                                		              GetReligionDefaulSqlColumsFromTemplate(template),
			                                		              ReligionTableName,
                                                                  (ReligionJoin == null) ? "" : ReligionJoin,
			                                		              conditionWhere);

			                                	using (DbDataReader reader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default, conditionResult == null ? null : conditionResult.DbParameter))
			                                	{
			                                		// ToList reads every row while the reader and the
			                                		// connection are still open. A lazily enumerated
			                                		// result would be read only after both were
			                                		// disposed.
			                                		return GetAllByTemplate(reader, template, CreateNewReligionPocoByTemplate).ToList();
			                                	}
			                                }, Enumerable.Empty<ReligionPoco>());
		}

		/// <summary>
		/// Unlike the list version, this method does not build the SQL at once. It passes a
		/// delegate that the stream calls later with its own connection, and the filter parameters
		/// are created from that same connection. The template is also passed through to the row
		/// factory.
		/// </summary>
		public Stream GetReligionByTemplateAsStream(ReligionPoco template, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
		{
			return ExceptionManager.Process(
				() =>
				{
					AsyncSerializePocoStream sw = ServiceLocator.GetInstance<AsyncSerializePocoStream>();

					sw.InitializeByTemplate(
						(IDatabaseConnection connection) =>
						{
							DatabaseConditionResult conditionResult = GetReligionFilterCondition(connection, template);
							string conditionWhere = conditionResult != null
								? (string.IsNullOrEmpty(conditionResult.Condition) ? "" : string.Format(" WHERE {0}", conditionResult.Condition))
								: "";

							// Two statements share one FROM, join and WHERE text, so the first
							// returns the total number of matching rows and the second returns the
							// rows themselves. OPTION (FAST 100) is a SQL Server hint that favours
							// returning the first 100 rows quickly, and it is applied only to the
							// row query.
							string sql =
								string.Format("SELECT COUNT_BIG(*) FROM {1}{2}{3}; SELECT {0} FROM {1}{2}{3}{4}",
												GetReligionDefaulSqlColumsFromTemplate(template),
												ReligionTableName,
												(ReligionJoin == null) ? "" : ReligionJoin,
												conditionWhere,
												" OPTION (FAST 100)");


							// The parameter array travels with the SQL so that the parameter names
							// generated by the condition builder match the text they appear in.
							return Tuple.Create(sql, conditionResult == null ? null : conditionResult.DbParameter);
						},
						CommandType.Text,
						CommandBehavior.Default,
						(reader, p) => CreateNewReligionPocoByTemplate(reader, (ReligionPoco)p),
						extendedDataAction, extendedDataContext, template);

					return sw;
				}, (Stream)null);
		}

		/// <summary>
		/// Although the name says "All", this overload returns only the rows whose Rel_Id equals
		/// rel_Id, as a list that may be empty.
		/// </summary>
		public IEnumerable<ReligionPoco> GetAllReligion(Int32 rel_Id)
		{
			return ExceptionManager.Process(() =>
			                                {
			                                	using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
			                                		return GetAllReligion(connection, rel_Id);
			                                }, Enumerable.Empty<ReligionPoco>());
		}

		public IEnumerable<ReligionPoco> GetAllReligion(IDatabaseConnection connection, Int32 rel_Id)
		{
			return ExceptionManager.Process(() =>
			                                {
			                                	string permissionSql = GeneratePermissionSqlReligion();

			                                	// Passing an empty string to GetReligionOrderBy
			                                	// means an empty result adds no ORDER BY clause at
			                                	// all.
			                                	string orderByClause = GetReligionOrderBy("");

			                                	// The WHERE keyword and the Rel_Id comparison are
			                                	// separate format arguments, which mirrors the
			                                	// unfiltered overload, where both are replaced by
			                                	// empty strings.
			                                	string sql =
			                                		String.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}",
			                                		              ReligionDefaulSqlColums, ReligionTableName, ReligionJoin,
			                                		              " WHERE ",
			                                		              "[dbo].[Religion].[Rel_Id] = @Rel_Id"
			                                                      , permissionSql, string.IsNullOrEmpty(orderByClause) ? "" : " ORDER BY ", orderByClause);

			                                	// The parameter is declared with size 4, precision
			                                	// 10 and scale 0, which matches a SQL int column.
			                                	// Its value comes from a delegate that returns
			                                	// rel_Id.
			                                	using (
			                                		DbDataReader reader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default,
			                                		                                               connection.CreateParameter("@Rel_Id", () => rel_Id, DbType.Int32, 4, 10, 0)))
			                                	{
			                                		return GetAll(reader, IsReligion, CreateNewReligionPoco).ToList();
			                                	}
			                                }, Enumerable.Empty<ReligionPoco>());
		}

		/// <summary>
		/// The SQL is fixed up front here, but the parameter array comes from a factory delegate.
		/// The delegate is needed because the parameter can only be created once the stream
		/// supplies its connection.
		/// </summary>
		public Stream GetAllReligionAsStream(Int32 rel_Id, Action<object ,object> extendedDataAction = null, object extendedDataContext = null)
		{
			return ExceptionManager.Process(() =>
			{
				string permissionSql = GeneratePermissionSqlReligion();

				string orderByClause = GetReligionOrderBy("");

				// Argument indexes are reused across both statements, so {0} is the table name in
				// each and {3}{4}{5} is the WHERE clause with its permission text. The count
				// statement leaves out {2}, the join text, which only the row statement includes.
				string sql =
					string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}",
									ReligionTableName, ReligionDefaulSqlColums, (ReligionJoin == null) ? "" : ReligionJoin,
									" WHERE ",
									"[dbo].[Religion].[Rel_Id] = @Rel_Id"
                                    ,permissionSql
									, string.IsNullOrEmpty(orderByClause) ? "" : " ORDER BY ", orderByClause
									, " OPTION (FAST 100)");


				AsyncSerializePocoStream sw = ServiceLocator.GetInstance<AsyncSerializePocoStream>();

				sw.Initialize(sql, CommandType.Text, CommandBehavior.Default,
							(IDatabaseConnection connection) =>
							{
								return new DbParameter[] { connection.CreateParameter("@Rel_Id", () => rel_Id, DbType.Int32, 4, 10, 0) };
							},
					(reader) => CreateNewReligionPoco(reader),
					extendedDataAction, extendedDataContext, null);

				return sw;

			}, (Stream)null);
		}


		/// <summary>
		/// Opens its own connection, returns every row without a filter, and disposes the
		/// connection after the delegated overload has listed the rows.
		/// </summary>
		public IEnumerable<ReligionPoco> GetAllReligion()
		{
			return ExceptionManager.Process(() =>
			{
				using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
					return GetAllReligion(connection);
			}, Enumerable.Empty<ReligionPoco>());
		}

		public IEnumerable<ReligionPoco> GetAllReligion(IDatabaseConnection connection)
		{
			return ExceptionManager.Process(() =>
			{
				string permissionSql = GeneratePermissionSqlReligion();

				string orderByClause = GetReligionOrderBy("");

				// The two empty arguments keep the placeholders of the filtered query. As a
				// result, the SQL is just SELECT, FROM and the join, plus an ORDER BY clause when
				// GetReligionOrderBy returns text.
				string sql =
					String.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}",
								  ReligionDefaulSqlColums, ReligionTableName, (ReligionJoin == null) ? "" : ReligionJoin,
								  "",
								  ""
                                  ,permissionSql, string.IsNullOrEmpty(orderByClause) ? "" : " ORDER BY ", orderByClause);

				using (
					DbDataReader reader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default))
				{
					return GetAll(reader, IsReligion, CreateNewReligionPoco).ToList();
				}
			}, Enumerable.Empty<ReligionPoco>());
		}

		/// <summary>
		/// Streams every row, with a count statement placed first, as in the filtered stream
		/// method. Unlike GetReligionByTemplateAsStream, the last argument to Initialize is null,
		/// so no template reaches the row factory.
		/// </summary>
		public Stream GetAllReligionAsStream(Action<object, object> extendedDataAction = null, object extendedDataContext = null)
		{
			return ExceptionManager.Process(() =>
			{
				string permissionSql = GeneratePermissionSqlReligion();

				string orderByClause = GetReligionOrderBy("");

				string sql =
					string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}",
									ReligionTableName, ReligionDefaulSqlColums, (ReligionJoin == null) ? "" : ReligionJoin,
									"",
									""
									, permissionSql, string.IsNullOrEmpty(orderByClause) ? "" : " ORDER BY ", orderByClause
									, " OPTION (FAST 100)");


				AsyncSerializePocoStream sw = ServiceLocator.GetInstance<AsyncSerializePocoStream>();

				sw.Initialize(sql, CommandType.Text, CommandBehavior.Default,
							(IDatabaseConnection connection) =>
							{
								// With no WHERE clause there is nothing to bind, so the factory
								// returns an empty array rather than null.
								return new DbParameter[0];
							},
					(reader) => CreateNewReligionPoco(reader),
					extendedDataAction, extendedDataContext, null);

				return sw;

			}, (Stream)null);
		}

		#endregion Religion
	}
}

#pragma warning restore 1591
