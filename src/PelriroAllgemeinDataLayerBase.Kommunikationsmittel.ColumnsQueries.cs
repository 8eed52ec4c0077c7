#pragma warning disable 1591
namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.Common;
	using System.IO;
	using System.Linq;
	using System.Text;
	
	using Microsoft.Practices.ServiceLocation;
	
	using Daltetec.Framework.Shared.Core.BasicServices;
	
	using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
	
	using Daltetec.Pelriro.Shared.Core.Allgemein;
	
	public abstract partial class PelriroAllgemeinDataLayerBase 
	{
		
		
		
		
		
		/// <summary>
		/// Creates new instance of type KommunikationsmittelPoco based on a SqlDataReader.
		/// </summary>
		/// <param name="dbDataReader">SqlDataReader used to create instance.</param>
		/// <param name="template">Template which correponds to the filter of the querying method </param>
		/// <returns>Created instance of type KommunikationsmittelPoco</returns>
		protected KommunikationsmittelPoco CreateNewKommunikationsmittelPocoByTemplate(DbDataReader dbDataReader, KommunikationsmittelPoco template)
		{
			// A template without ValidProperties falls back to the full default mapping, so it
			// must agree with the default column list returned by the column builder in the same
			// case.
			if(template!= null && template.ValidProperties != null)
			{
				KommunikationsmittelPoco retval = new KommunikationsmittelPoco();
				
				// Only the columns flagged valid on the template are read. This must match
				// GetKommunikationsmittelDefaulSqlColumsFromTemplate, because the SELECT built
				// from the same template holds only those columns. Reading an unflagged column by
				// name would fail on the reader.
				if (template.GetIsValidFast("Kom_Mitt_Id")) { retval.Kom_Mitt_Id = dbDataReader.GetInt32("Kom_Mitt_Id"); }
				if (template.GetIsValidFast("Kom_Mitt_Bezeichnung")) { retval.Kom_Mitt_Bezeichnung = dbDataReader.GetString("Kom_Mitt_Bezeichnung"); }
				if (template.GetIsValidFast("Kom_Mitt_Typ")) { retval.Kom_Mitt_Typ = dbDataReader.GetInt32("Kom_Mitt_Typ"); }
				if (template.GetIsValidFast("RowVersion")) { retval.RowVersion = dbDataReader.GetBinary("RowVersion"); }
				
				return retval;
			}
			
			return CreateNewKommunikationsmittelPoco(dbDataReader);
		}
		
		protected static string GetKommunikationsmittelDefaulSqlColumsFromTemplate(KommunikationsmittelPoco template)
		{
			// With a null template, or one without ValidProperties, the default constant is
			// returned. That constant holds all four columns in the order IsKommunikationsmittel
			// checks.
			if(template!= null && template.ValidProperties != null)
			{
				StringBuilder builder = new StringBuilder();
		
				string tableAlias = KommunikationsmittelTableName;
				
				// Each valid property adds "[dbo].[Kommunikationsmittel].[column]," in a fixed
				// order. For example, Id and Typ give
				// "[dbo].[Kommunikationsmittel].[Kom_Mitt_Id],[dbo].[Kommunikationsmittel].[Kom_Mitt_Typ],",
				// which is trimmed below.
				if (template.GetIsValidFast("Kom_Mitt_Id")) { builder.AppendFormat("{0}.[{1}],", tableAlias, "Kom_Mitt_Id"); }
				if (template.GetIsValidFast("Kom_Mitt_Bezeichnung")) { builder.AppendFormat("{0}.[{1}],", tableAlias, "Kom_Mitt_Bezeichnung"); }
				if (template.GetIsValidFast("Kom_Mitt_Typ")) { builder.AppendFormat("{0}.[{1}],", tableAlias, "Kom_Mitt_Typ"); }
				if (template.GetIsValidFast("RowVersion")) { builder.AppendFormat("{0}.[{1}],", tableAlias, "RowVersion"); }
		
				string retval = builder.ToString().Trim();
				
				// Drops the trailing comma left by the last appended column. If no property is
				// flagged valid, the result is an empty string and the SELECT gets no column list.
				if(retval.Length > 0 && retval.EndsWith(","))
				{
					retval = retval.Remove(retval.Length -1);
				}
		
				return retval;
			}
			
			// return default columns
			return PelriroAllgemeinDataLayerBase.KommunikationsmittelDefaulSqlColums;
		}		
		
		/// <summary>
		/// Test the format of the given SqlDataReader to ensure it matches KommunikationsmittelPoco
		/// </summary>
		/// <param name="dbDataReader">Database reader to test</param>
		/// <returns>true if the database reader contains enough fields to construct a KommunikationsmittelPoco instance</returns>		
		protected static bool IsKommunikationsmittel(DbDataReader dbDataReader)
		{
			// Use default order test
			return dbDataReader.FieldCount > 3 &&
				dbDataReader.GetName(0) == "Kom_Mitt_Id" &&
				dbDataReader.GetName(1) == "Kom_Mitt_Bezeichnung" &&
				dbDataReader.GetName(2) == "Kom_Mitt_Typ" &&
				dbDataReader.GetName(3) == "RowVersion";
		}	
		
		public WatcherBase<KommunikationsmittelPoco> CreateKommunikationsmittelWatcher()
		{
			// The watcher maps rows with the full default mapping, not a template subset.
			return new KommunikationsmittelWatcher(this.ServiceLocator, CreateNewKommunikationsmittelPoco);
		}
			
		
		/// <summary>
		/// Gets a description structure used to describe a queried table
		/// </summary>
		public IDatabaseTableColumnInformation GetKommunikationsmittelDatabaseTableColumnInformation
		{
			get
			{
				// Built lazily on first use and cached for the instance. The dictionary keys are
				// property names, while ColumnName holds the bracketed SQL name used in
				// conditions.
				if(_KommunikationsmittelDatabaseTableColumnInformation == null)
				{
					_KommunikationsmittelDatabaseTableColumnInformation = new DatabaseTableColumnInformation();
					_KommunikationsmittelDatabaseTableColumnInformation.TableName = KommunikationsmittelTableName;
					
					_KommunikationsmittelDatabaseTableColumnInformation.Columns.Add("Kom_Mitt_Id", new DatabaseColumnInformation() { ColumnName="[Kom_Mitt_Id]",DataType = System.Data.DbType.Int32, IsNullable=false, SqlDataType = SqlDbType.Int});
					_KommunikationsmittelDatabaseTableColumnInformation.Columns.Add("Kom_Mitt_Bezeichnung", new DatabaseColumnInformation() { ColumnName="[Kom_Mitt_Bezeichnung]",DataType = System.Data.DbType.String, IsNullable=true, SqlDataType = SqlDbType.NVarChar});
					_KommunikationsmittelDatabaseTableColumnInformation.Columns.Add("Kom_Mitt_Typ", new DatabaseColumnInformation() { ColumnName="[Kom_Mitt_Typ]",DataType = System.Data.DbType.Int32, IsNullable=false, SqlDataType = SqlDbType.Int});
					// RowVersion is a SQL Server timestamp column. The server sets it, and it is
					// read as binary.
					_KommunikationsmittelDatabaseTableColumnInformation.Columns.Add("RowVersion", new DatabaseColumnInformation() { ColumnName="[RowVersion]",DataType = System.Data.DbType.Binary, IsNullable=false, SqlDataType = SqlDbType.Timestamp});

				}
				
				return _KommunikationsmittelDatabaseTableColumnInformation;
			}
		}
		
		private string GeneratePermissionSqlKommunikationsmittel()
		{
			return string.Empty;
		}
		
		/// <summary>
		/// Gets the typed filter conditions used to describe a sql condition 
		/// </summary>
		public DatabaseConditionResult GetKommunikationsmittelFilterCondition(
			IDatabaseConnection connection,
			KommunikationsmittelPoco filterTemplate,
			bool includePermissions = true)
		{
			// A null template, or one that does not implement IFilterConditions, gives no
			// condition. Callers then query the whole table.
			if(filterTemplate == null)
			{
				return null;
			}
			
			var filterObj = filterTemplate as IFilterConditions;
			if(filterObj == null)
			{ 
				return null;
			}
			
			// Turns the client's filter conditions into SQL plus parameters, checked against the
			// column description below. A null result means there is nothing to filter on.
			var retval = DatabaseConditionCreator.CreateDatabaseCondition(
				filterObj.FilterConditions, 
				this.GetKommunikationsmittelDatabaseTableColumnInformation,
				connection,
				SetCustomConditionParameter);
				
			if (retval == null)
			{
				return null;
			}
			else if(retval.HasErrors)
			{
				// Condition errors are raised as a fault for the caller, not hidden as an empty
				// result. The Process wrappers in the query methods receive this exception.
				throw retval.Error.CreateFaultException();
			}
			
			if(includePermissions)
			{
				string permissionSqlCondition = this.GeneratePermissionSqlKommunikationsmittel();
				
				// The permission SQL is put in front, joined with " AND " only when it is
				// non-empty. With both parts empty the condition becomes null, so callers add no
				// WHERE clause.
				if(!string.IsNullOrEmpty(retval.Condition))
				{
					retval.Condition = string.Format("{0}{1}{2}",
						permissionSqlCondition,
						string.IsNullOrEmpty(permissionSqlCondition) ? "" : " AND ",
						retval.Condition);
				}
				else
				{
					retval.Condition = string.IsNullOrEmpty(permissionSqlCondition) ? null : permissionSqlCondition;
				}
			}
			
			return retval;
		}
		
		
		
		/// <summary>
		/// Gets all instances of type 'Kommunikationsmittel' based on a filter contained by a filter object instance.
		/// </summary>
		/// <param name="template">Filter object which contains a filter definition  to apply.</param>
		/// <returns>Enumeration of all instances of type 'Kommunikationsmittel'</returns>
		public IEnumerable<KommunikationsmittelPoco> GetKommunikationsmittelByTemplate(KommunikationsmittelPoco template)
		{
			// On failure, ExceptionManager.Process is given an empty sequence as the fallback
			// result. The stream methods give null instead.
			return ExceptionManager.Process(() =>
			{
				// The connection is owned and disposed here. The connection-taking overload leaves
				// its connection open for the caller.
				using(var connection = this.DatabaseConnectionsManager.CreateConnection())
				{
					return this.GetKommunikationsmittelByTemplate(connection, template);
				}
			}, Enumerable.Empty<KommunikationsmittelPoco>());
		}
		
		/// <summary>
		/// Gets all instances of type 'Kommunikationsmittel' based on a filter contained by a filter object instance.
		/// </summary>
		/// <param name="connection">Database connection allowing to execute ECL SQL.</param>
		/// <param name="template">Filter object which contains a filter definition  to apply.</param>
		/// <returns>Enumeration of all instances of type 'Kommunikationsmittel'</returns>
		public IEnumerable<KommunikationsmittelPoco> GetKommunikationsmittelByTemplate(IDatabaseConnection connection, KommunikationsmittelPoco template)
		{
			return ExceptionManager.Process(() =>
			{
				var conditionResult = this.GetKommunikationsmittelFilterCondition(connection, template);

				// An empty or missing condition produces no WHERE clause at all, so the query
				// returns every row of the table, plus any join.
				string condition = conditionResult == null ? "" : string.IsNullOrEmpty(conditionResult.Condition) ? "" : string.Format(" WHERE {0}", conditionResult.Condition);

				string cmdText = string.Format("SELECT {0} FROM {1}{2}{3}", 
					GetKommunikationsmittelDefaulSqlColumsFromTemplate(template),
					KommunikationsmittelTableName,
					this.KommunikationsmittelJoin,
					condition
				);
					
				// The condition's parameters must go to the same command whose text holds their
				// placeholders. When no condition was built, no parameters are passed.
				using (var dbDataReader = connection.ExecuteReader(cmdText, CommandType.Text, CommandBehavior.Default, conditionResult == null ? null : conditionResult.DbParameter))
				{
					// ToList reads every row before the reader is disposed at the end of the using
					// block. A lazy enumeration would otherwise be read after the reader and
					// connection are closed.
					return GetAllByTemplate<KommunikationsmittelPoco>(dbDataReader, template, CreateNewKommunikationsmittelPocoByTemplate).ToList();
				}
			}, Enumerable.Empty<KommunikationsmittelPoco>());
		}
		
		/// <summary>
		/// Gets all instances of 'Kommunikationsmittel' as an asynchronous stream.
		/// </summary>
		/// <param name="template">Template which correponds to the filter of the querying method </param>
		/// <param name="extendedDataAction">Extended action to execute in order to provide extended data. This action must take in parameter two instances of type object:
		/// First parameter of the delegate is a DbDataReader instance on which data are provided (raw SQL). In order to call generated method of this class you will have to downcast
		/// this instance to a DbDataReader instance. Second parameter of the delegate is an object instancecontaining extended data in output.
		/// </param>
		/// <param name="extendedDataContext">Extended data used as context by extended action <see cref="extendedDataAction"/></param>
		/// <returns>Generated stream of given serialized 'Kommunikationsmittel' instances.</returns>
		public Stream GetKommunikationsmittelByTemplateAsStream(KommunikationsmittelPoco template, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
		{
			return ExceptionManager.Process(() =>
			{
				AsyncSerializePocoStream asyncStream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
				
				// The command is built inside the callback because the filter parameters must be
				// created on the connection the stream opens itself, not on one opened here.
				asyncStream.InitializeByTemplate((connection) => {
					var conditionResult = this.GetKommunikationsmittelFilterCondition(connection, template);
					string condition = conditionResult == null ? "" : string.IsNullOrEmpty(conditionResult.Condition) ? "" : string.Format(" WHERE {0}", conditionResult.Condition);
					
					// The batch holds two statements: a row count first, then the data query. Both
					// reuse the same join and WHERE text, so the count covers the same rows as the
					// data, and one parameter array serves both. OPTION (FAST 100) asks SQL Server
					// to plan for returning the first 100 rows quickly, which suits a stream read
					// progressively.
					string cmdText = string.Format("SELECT COUNT_BIG(*) FROM {1}{2}{3}; SELECT {0} FROM {1}{2}{3}{4}", 
						GetKommunikationsmittelDefaulSqlColumsFromTemplate(template),
						KommunikationsmittelTableName,
						this.KommunikationsmittelJoin,
						condition,
						" OPTION (FAST 100)");
					
					return new Tuple<string, DbParameter[]>(cmdText, conditionResult == null ? null : conditionResult.DbParameter);
					
				}, CommandType.Text, CommandBehavior.Default, (r, p) => {
					// The stream hands back the template passed as the last argument, so rows are
					// built with the same column subset the SELECT requested.
					return CreateNewKommunikationsmittelPocoByTemplate(r, (KommunikationsmittelPoco)p);
				}, 
				extendedDataAction,
				extendedDataContext,
				template);
					
				// The stream is returned before any rows are read. The query runs later on its own
				// connection, so errors during reading do not reach the Process wrapper here.
				return asyncStream;
				
			}, null);
		}
		
		
			
		/// <summary>
		/// Gets all instances of type 'Kommunikationsmittel' based on their key.<br/>
		/// Instances in the database associated to the given key will include all columns<br />defined in the 'KommunikationsmittelDefaulSqlColums'<br /> constant defined in the current class, columns order shall be respected in  <br/> two auto-generated methods CreateNewKommunikationsmittelPoco and IsKommunikationsmittel.<br />If you want to have full controle you have to use associated method <br />GetKommunikationsmittelBy... which allow you to use you own columns selection.
		/// </summary>
		/// <returns>Enumeration of all instances of type 'Kommunikationsmittel' matching the given key instance</returns>
		public IEnumerable<KommunikationsmittelPoco> GetAllKommunikationsmittel(int kom_Mitt_Id)
		{
			return ExceptionManager.Process(() =>
			{
				using(var connection = this.DatabaseConnectionsManager.CreateConnection())
				{
					return this.GetAllKommunikationsmittel(connection
					, kom_Mitt_Id
					);
				}
			}, Enumerable.Empty<KommunikationsmittelPoco>());
		}
		
		/// <summary>
		/// Gets all instances of type 'Kommunikationsmittel' based on their key.<br/>
		/// Instances in the database associated to the given key will include all columns<br />defined in the 'KommunikationsmittelDefaulSqlColums'<br /> constant defined in the current class, columns order shall be respected in  <br/> two auto-generated methods CreateNewKommunikationsmittelPoco and IsKommunikationsmittel.<br />If you want to have full controle you have to use associated method <br />GetKommunikationsmittelBy... which allow you to use you own columns selection.
		/// </summary>
		/// <param name="connection">Database connection allowing to execute ECL SQL.</param>
		/// <returns>Enumeration of all instances of type 'Kommunikationsmittel' matching the given key instance</returns>
		public IEnumerable<KommunikationsmittelPoco> GetAllKommunikationsmittel(IDatabaseConnection connection, int kom_Mitt_Id)
		{
			return ExceptionManager.Process(() =>
			{
				string permissionSql = this.GeneratePermissionSqlKommunikationsmittel();
				// An empty ORDER BY text means the query has no sort clause, so row order is up to
				// the server.
				string orderBySql = GetKommunikationsmittelOrderBy(string.Empty);
								
				string cmdText = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}", 
						KommunikationsmittelDefaulSqlColums,
						KommunikationsmittelTableName,
						this.KommunikationsmittelJoin,
						" WHERE ",
						"[dbo].[Kommunikationsmittel].[Kom_Mitt_Id] = @Kom_Mitt_Id",
						permissionSql,
						string.IsNullOrEmpty(orderBySql) ? "" : " ORDER BY ",
						orderBySql);
																
																					
				// The key is passed as a typed Int32 parameter with size 4, precision 10 and scale
				// 0. It is never formatted into the SQL text.
				using (var dbDataReader = connection.ExecuteReader(cmdText, CommandType.Text, CommandBehavior.Default, new DbParameter[] {
						connection.CreateParameter("@Kom_Mitt_Id", () => kom_Mitt_Id, DbType.Int32, 4, 10, 0)
				}))
				{
					// GetAll receives IsKommunikationsmittel so the reader's column layout can be
					// checked against the default order before rows are mapped.
					return GetAll<KommunikationsmittelPoco>(dbDataReader, IsKommunikationsmittel, CreateNewKommunikationsmittelPoco).ToList();
				}
			}, Enumerable.Empty<KommunikationsmittelPoco>());
		}
		
		/// <summary>
		/// Gets all instances of 'Kommunikationsmittelwhich match the  parametrized query as an asynchronous stream.<br />Instances in the database associated to the given key will include all columns<br />defined in the 'KommunikationsmittelDefaulSqlColums'<br /> constant defined in the current class, columns order shall be respected in  <br/> two auto-generated methods CreateNewKommunikationsmittelPoco and IsKommunikationsmittel.
		/// </summary>
		/// <param name="extendedDataAction">Extended action to execute in order to provide extended data. This action must take in parameter two instances of type object:
		/// First parameter of the delegate is a DbDataReader instance on which data are provided (raw SQL). In order to call generated method of this class you will have to downcast
		/// this instance to a DbDataReader instance. Second parameter of the delegate is an object instancecontaining extended data in output.
		/// </param>
		/// <param name="extendedDataContext">Extended data used as context by extended action <see cref="extendedDataAction"/></param>
		/// <returns>Generated stream of given serialized 'Kommunikationsmittel' instances matching parameterized query</returns>
		public Stream GetAllKommunikationsmittelAsStream(int kom_Mitt_Id, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
		{
			return ExceptionManager.Process(() =>
			{
				string permissionSql = this.GeneratePermissionSqlKommunikationsmittel();
				string orderBySql = GetKommunikationsmittelOrderBy(string.Empty);
				
				// Format slots are shared across both statements of the batch. Slot 0 is the
				// table, 3 to 5 are the WHERE pieces, 1 is the column list and 2 the join. The
				// count statement leaves out slot 2 and the ORDER BY slots, because a count needs
				// neither sort nor column list.
				string cmdText = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}", 
					KommunikationsmittelTableName,
					KommunikationsmittelDefaulSqlColums,
					this.KommunikationsmittelJoin,
					" WHERE ",
					"[dbo].[Kommunikationsmittel].[Kom_Mitt_Id] = @Kom_Mitt_Id",
					permissionSql,
					string.IsNullOrEmpty(orderBySql) ? "" : " ORDER BY ",
					orderBySql,
					" OPTION (FAST 100)");
				
				AsyncSerializePocoStream asyncStream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
				
				// The parameter factory runs on the stream's own connection. Parameters are
				// created there because a parameter belongs to the connection that creates it.
				asyncStream.Initialize(cmdText, CommandType.Text, CommandBehavior.Default, (connection) =>
				{				
					return new DbParameter[] {
						connection.CreateParameter("@Kom_Mitt_Id", () => kom_Mitt_Id, DbType.Int32, 4, 10, 0)
					};
				},
				CreateNewKommunikationsmittelPoco,
				extendedDataAction,
				extendedDataContext
				);					
					
				return asyncStream;
			}, null);
		}
		
		/// <summary>
		/// Gets all instances of type 'Kommunikationsmittelwhich match the parametrized query.<br />Instances in the database associated to the given key will include all columns<br />defined in the 'KommunikationsmittelDefaulSqlColums' <br /> constant defined in the current class, columns order shall be respected in <br /> two auto-generated methods CreateNewKommunikationsmittelPoco and IsKommunikationsmittel.
		/// </summary>
		/// <returns>Enumeration of all instances of type 'Kommunikationsmittelmatching parametrized query</returns>
		public IEnumerable<KommunikationsmittelPoco> GetAllKommunikationsmittel()
		{
			return ExceptionManager.Process(() =>
			{
				using(var connection = this.DatabaseConnectionsManager.CreateConnection())
				{
					return this.GetAllKommunikationsmittel(connection
					);
				}
			}, Enumerable.Empty<KommunikationsmittelPoco>());
		}
		
		/// <summary>
		/// Gets all instances of type 'Kommunikationsmittelwhich match the parametrized query.<br />Instances in the database associated to the given key will include all columns<br />defined in the 'KommunikationsmittelDefaulSqlColums' <br /> constant defined in the current class, columns order shall be respected in <br /> two auto-generated methods CreateNewKommunikationsmittelPoco and IsKommunikationsmittel.
		/// </summary>
		/// <param name="connection">Database connection allowing to execute ECL SQL.</param>
		/// <returns>Enumeration of all instances of type 'Kommunikationsmittelmatching parametrized query</returns>
		public IEnumerable<KommunikationsmittelPoco> GetAllKommunikationsmittel(IDatabaseConnection connection)
		{
			return ExceptionManager.Process(() =>
			{
				string permissionSql = this.GeneratePermissionSqlKommunikationsmittel();
				string orderBySql = GetKommunikationsmittelOrderBy(string.Empty);
								
				string cmdText = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}", 
						KommunikationsmittelDefaulSqlColums,
						KommunikationsmittelTableName,
						this.KommunikationsmittelJoin,
						"",
						"",
						permissionSql,
						string.IsNullOrEmpty(orderBySql) ? "" : " ORDER BY ",
						orderBySql);
															
																					
				using (var dbDataReader = connection.ExecuteReader(cmdText, CommandType.Text, CommandBehavior.Default))
				{
					// The list is built before the reader is disposed, for the same reason as in
					// the keyed read.
					return GetAll<KommunikationsmittelPoco>(dbDataReader, IsKommunikationsmittel, CreateNewKommunikationsmittelPoco).ToList();
				}
			}, Enumerable.Empty<KommunikationsmittelPoco>());
		}
		
		/// <summary>
		/// Gets all instances of 'Kommunikationsmittelwhich match the  parametrized query as an asynchronous stream.<br />Instances in the database associated to the given key will include all columns<br />defined in the 'KommunikationsmittelDefaulSqlColums'<br /> constant defined in the current class, columns order shall be respected in  <br/> two auto-generated methods CreateNewKommunikationsmittelPoco and IsKommunikationsmittel.
		/// </summary>
		/// <param name="extendedDataAction">Extended action to execute in order to provide extended data. This action must take in parameter two instances of type object:
		/// First parameter of the delegate is a DbDataReader instance on which data are provided (raw SQL). In order to call generated method of this class you will have to downcast
		/// this instance to a DbDataReader instance. Second parameter of the delegate is an object instancecontaining extended data in output.
		/// </param>
		/// <param name="extendedDataContext">Extended data used as context by extended action <see cref="extendedDataAction"/></param>
		/// <returns>Generated stream of given serialized 'Kommunikationsmittel' instances matching parameterized query</returns>
		public Stream GetAllKommunikationsmittelAsStream(Action<object, object> extendedDataAction = null, object extendedDataContext = null)
		{
			return ExceptionManager.Process(() =>
			{
				string permissionSql = this.GeneratePermissionSqlKommunikationsmittel();
				string orderBySql = GetKommunikationsmittelOrderBy(string.Empty);
				
				// Same two-statement layout as the keyed stream. Slots 3 and 4 are empty, so
				// without a permission condition there is no WHERE clause and every row is counted
				// and returned.
				string cmdText = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}", 
					KommunikationsmittelTableName,
					KommunikationsmittelDefaulSqlColums,
					this.KommunikationsmittelJoin,
					"",
					"",
					permissionSql,
					string.IsNullOrEmpty(orderBySql) ? "" : " ORDER BY ",
					orderBySql,
					" OPTION (FAST 100)");
				
				AsyncSerializePocoStream asyncStream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
				
				asyncStream.Initialize(cmdText, CommandType.Text, CommandBehavior.Default, (connection) =>
				{				
					// No placeholders appear in this command, so the factory returns an empty
					// array.
					return new DbParameter[] {
						};
				},
				CreateNewKommunikationsmittelPoco,
				extendedDataAction,
				extendedDataContext
				);					
					
				return asyncStream;
			}, null);
		}
	
	
		/// <summary>
		/// Gets all instances of type 'Kommunikationsmittel'.<br/>
		/// </summary>
		/// <returns>Enumeration of all instances of type 'Kommunikationsmittel'</returns>
		public IEnumerable<KommunikationsmittelPoco> GetAllKommunikationsmittelByKom_Mitt_Id(int kom_Mitt_Id)
		{
			return ExceptionManager.Process(() =>
			{
				using(var connection = this.DatabaseConnectionsManager.CreateConnection())
				{
					return this.GetAllKommunikationsmittelByKom_Mitt_Id(connection
					, kom_Mitt_Id
					);
				}
			}, Enumerable.Empty<KommunikationsmittelPoco>());
		}
		
		/// <summary>
		/// Gets all instances of type 'Kommunikationsmittel'.<br/>
		/// </summary>
		/// <param name="connection">Database connection allowing to execute ECL SQL.</param>
		/// <returns>Enumeration of all instances of type 'Kommunikationsmittel'</returns>
		public IEnumerable<KommunikationsmittelPoco> GetAllKommunikationsmittelByKom_Mitt_Id(IDatabaseConnection connection, int kom_Mitt_Id)
		{
			return ExceptionManager.Process(() =>
			{
				string permissionSql = this.GeneratePermissionSqlKommunikationsmittel();
				string orderBySql = GetKommunikationsmittelOrderBy(string.Empty);
								
				string cmdText = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}", 
						KommunikationsmittelDefaulSqlColums,
						KommunikationsmittelTableName,
						this.KommunikationsmittelJoin,
						" WHERE ",
						"[dbo].[Kommunikationsmittel].[Kom_Mitt_Id] = @Kom_Mitt_Id",
						permissionSql,
						string.IsNullOrEmpty(orderBySql) ? "" : " ORDER BY ",
						orderBySql);
																
																					
				using (var dbDataReader = connection.ExecuteReader(cmdText, CommandType.Text, CommandBehavior.Default, new DbParameter[] {
						connection.CreateParameter("@Kom_Mitt_Id", () => kom_Mitt_Id, DbType.Int32, 4, 10, 0)
				}))
				{
					return GetAll<KommunikationsmittelPoco>(dbDataReader, IsKommunikationsmittel, CreateNewKommunikationsmittelPoco).ToList();
				}
			}, Enumerable.Empty<KommunikationsmittelPoco>());
		}
		
		/// <summary>
		/// Gets all instances of 'Kommunikationsmittel'.<br/>
		/// as an asynchronous stream.
		/// </summary>
		/// <param name="extendedDataAction">Extended action to execute in order to provide extended data. This action must take in parameter two instances of type object:
		/// First parameter of the delegate is a DbDataReader instance on which data are provided (raw SQL). In order to call generated method of this class you will have to downcast
		/// this instance to a DbDataReader instance. Second parameter of the delegate is an object instancecontaining extended data in output.
		/// </param>
		/// <param name="extendedDataContext">Extended data used as context by extended action <see cref="extendedDataAction"/></param>
		/// <returns>Generated stream of given serialized 'Kommunikationsmittel' instances matching parameterized query</returns>
		public Stream GetAllKommunikationsmittelByKom_Mitt_IdAsStream(int kom_Mitt_Id, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
		{
			return ExceptionManager.Process(() =>
			{
				string permissionSql = this.GeneratePermissionSqlKommunikationsmittel();
				string orderBySql = GetKommunikationsmittelOrderBy(string.Empty);
				
				// Same two-statement batch as the other stream methods, here filtered on the key.
				// The count comes first so the stream knows the total before rows arrive.
				string cmdText = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}", 
					KommunikationsmittelTableName,
					KommunikationsmittelDefaulSqlColums,
					this.KommunikationsmittelJoin,
					" WHERE ",
					"[dbo].[Kommunikationsmittel].[Kom_Mitt_Id] = @Kom_Mitt_Id",
					permissionSql,
					string.IsNullOrEmpty(orderBySql) ? "" : " ORDER BY ",
					orderBySql,
					" OPTION (FAST 100)");
				
				AsyncSerializePocoStream asyncStream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
				
				asyncStream.Initialize(cmdText, CommandType.Text, CommandBehavior.Default, (connection) =>
				{				
					return new DbParameter[] {
						connection.CreateParameter("@Kom_Mitt_Id", () => kom_Mitt_Id, DbType.Int32, 4, 10, 0)
					};
				},
				CreateNewKommunikationsmittelPoco,
				extendedDataAction,
				extendedDataContext
				);					
					
				return asyncStream;
			}, null);
		}	
	}	
}
