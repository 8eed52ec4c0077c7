/*
 * Reads rows of the Dokumentvorlagen table, joined through DokumentvorlagenJoin, either as
 * materialized DokumentvorlagenPoco lists or as an AsyncSerializePocoStream that runs its query
 * later. Each list query has an overload that opens and disposes its own connection and one that
 * takes the caller's connection. The matching stream variant builds the same filter plus a leading
 * COUNT_BIG statement. Every query appends the SQL from GeneratePermissionSqlDokumentvorlagen and,
 * where non-empty, the ORDER BY text from GetDokumentvorlagenOrderBy. Each method runs inside
 * ExceptionManager.Process, with an empty sequence or a null Stream as its second argument.
 */
using Microsoft.Practices.ServiceLocation;
using Daltetec.Framework.Server.Core.DataLayerInterfaces;
using Daltetec.Framework.Server.Core.Infrastructure.BusinessEntities;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Shared.Core.AccessControl;
using Daltetec.Framework.Shared.Core.AccessControl.Enums;
using Daltetec.Framework.Shared.Core.BasicServices.Exception;
using Daltetec.Framework.Shared.Core.BasicServices.Localization;
using Daltetec.Framework.Shared.Core.BusinessEntities;
using Daltetec.Framework.Shared.Core.BusinessEntities.FlatObjects;
using Daltetec.Framework.Shared.Core.BusinessEntities.FlatObjects.Enums;
using Daltetec.Framework.Shared.Core.BusinessEntities.FlatObjects.Interfaces;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using Daltetec.Framework.Shared.Core.SharedFunctions.Extensions;
using Daltetec.Pelriro.Server.Core.Allgemein.Data;
using Daltetec.Pelriro.Server.Core.Allgemein.Infrastructure;
using Daltetec.Pelriro.Server.Core.OffenePosten.Data;
using Daltetec.Pelriro.Server.Core.OffenePosten.Infrastructure;
using Daltetec.Pelriro.Server.Modules.Allgemein.Data.Extensions;
using Daltetec.Pelriro.Server.Modules.Core.Constants;
using Daltetec.Pelriro.Shared.Core.Allgemein;
using Daltetec.Pelriro.Shared.Core.Allgemein.FileSystem;
using Daltetec.Pelriro.Shared.Core.OffenePosten;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
	public abstract partial class PelriroAllgemeinDataLayerBase
	{
		/// <summary>
		/// Builds a stream whose filter comes from the fields of template rather than from fixed
		/// key columns; the column list is also derived from template.
		/// </summary>
		public Stream GetDokumentvorlagenByTemplateAsStream(DokumentvorlagenPoco template, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
		{
			return ExceptionManager.Process(() =>
			{
				AsyncSerializePocoStream stream =    ServiceLocator.GetInstance<AsyncSerializePocoStream>();
				// The SQL is produced by a callback that receives a connection, because the filter
				// condition and its DbParameters are created against that connection rather than
				// one opened here.
				stream.InitializeByTemplate(connection=>
					{
						DatabaseConditionResult conditionResult = GetDokumentvorlagenFilterCondition(connection, template, true);
						// A null result or an empty Condition yields no WHERE at all; a condition
						// such as "A = @p" becomes " WHERE A = @p", shared by the count and the
						// select so both cover the same rows.
						string whereClause = conditionResult == null ? "" :
                                             string.IsNullOrEmpty(conditionResult.Condition) ? "" :
                                             $" WHERE {conditionResult.Condition}";

						// Two statements in one batch: the row count first, then the rows
						// themselves, with OPTION (FAST 100) asking the server to return the first
						// 100 rows quickly.
						string sql = $@"SELECT COUNT_BIG(*) FROM {DokumentvorlagenTableName}{DokumentvorlagenJoin}{whereClause}; SELECT {GetDokumentvorlagenDefaulSqlColumsFromTemplate(template)} FROM {DokumentvorlagenTableName}{DokumentvorlagenJoin}{whereClause}{" OPTION (FAST 100)"}";
						
						// Parameters are null when no condition result exists, matching the empty
						// WHERE clause.
						return new Tuple<string, DbParameter[]>(sql, conditionResult == null ? null : conditionResult.DbParameter);
					}, CommandType.Text, CommandBehavior.Default,  (r, p) => CreateNewDokumentvorlagenPocoByTemplate(r, (DokumentvorlagenPoco)p), extendedDataAction, extendedDataContext, template);
				return stream;
			}, (Stream)null);
		}

		public IEnumerable<DokumentvorlagenPoco> GetAllDokumentvorlagen( Int32 dokV_Id)
		{
			return ExceptionManager.Process(() =>
			{
				// The connection lives only for this call; the inner overload returns a finished
				// list, so nothing reads from it after disposal.
				using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
				{
					return GetAllDokumentvorlagen(connection, dokV_Id);
				}
			}, Enumerable.Empty<DokumentvorlagenPoco>());
		}
		public IEnumerable<DokumentvorlagenPoco> GetAllDokumentvorlagen(IDatabaseConnection connection, Int32 dokV_Id)
		{
			return ExceptionManager.Process(() =>
			{
				// The permission SQL is appended directly after the DokV_Id condition, so it has
				// to begin with its own joining keyword or be empty.
				string secureConditionWithAccessSql = GeneratePermissionSqlDokumentvorlagen();
				string orderBy = GetDokumentvorlagenOrderBy("");
				
				// With an order text such as "X", the query ends in " ORDER BY X"; an empty order
				// text leaves the clause out entirely.
				string sql = $@"SELECT {DokumentvorlagenDefaulSqlColums} FROM {DokumentvorlagenTableName}{DokumentvorlagenJoin} WHERE {"[dbo].[Dokumentvorlagen].[DokV_Id] = @DokV_Id"}{secureConditionWithAccessSql}{(string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ")}{orderBy}";

				using (DbDataReader reader = connection.ExecuteReader(sql, System.Data.CommandType.Text, System.Data.CommandBehavior.Default, connection.CreateParameter("@DokV_Id", ()=>dokV_Id, DbType.Int32, 4, 10,  0)))
				{
					// ToList reads every row while the reader is still open; returning a lazy
					// sequence would let enumeration happen after the using block has disposed the
					// reader.
					return GetAll<DokumentvorlagenPoco>(reader, IsDokumentvorlagen, CreateNewDokumentvorlagenPoco).ToList();
				}
			}, Enumerable.Empty<DokumentvorlagenPoco>());
		}
		public Stream GetAllDokumentvorlagenAsStream(Int32 dokV_Id, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
		{
			return ExceptionManager.Process(() =>
			{
				string secureConditionWithAccessSql = GeneratePermissionSqlDokumentvorlagen();
				string orderBy = GetDokumentvorlagenOrderBy("");
				// The count statement filters on the same DokV_Id and permission SQL as the
				// select, so the count and the streamed rows are built from the same conditions.
				string sql = $@"SELECT COUNT_BIG(*) FROM {DokumentvorlagenTableName}{" WHERE "}{"[dbo].[Dokumentvorlagen].[DokV_Id] = @DokV_Id"}{secureConditionWithAccessSql}; SELECT {DokumentvorlagenDefaulSqlColums} FROM {DokumentvorlagenTableName}{DokumentvorlagenJoin}{" WHERE "}{"[dbo].[Dokumentvorlagen].[DokV_Id] = @DokV_Id"}{secureConditionWithAccessSql}{(string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ")}{orderBy}{" OPTION (FAST 100)"}";

				AsyncSerializePocoStream stream =  ServiceLocator.GetInstance<AsyncSerializePocoStream>();
				// No connection exists yet, so parameters are supplied as a callback that creates
				// them on whatever connection the stream uses.
				stream.Initialize(sql, CommandType.Text,CommandBehavior.Default, 
				connection => new[] { connection.CreateParameter("@DokV_Id", ()=>dokV_Id, DbType.Int32, 4, 10, 0) }, CreateNewDokumentvorlagenPoco, extendedDataAction, extendedDataContext);
                return stream;
			}, (Stream)null);
		}


		public IEnumerable<DokumentvorlagenPoco> GetAllDokumentvorlagen()
		{
			return ExceptionManager.Process(() =>
			{
				using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
				{
					return GetAllDokumentvorlagen(connection);
				}
			}, Enumerable.Empty<DokumentvorlagenPoco>());
		}
		/// <summary>
		/// The two empty interpolations stand where other queries place " WHERE " and a key
		/// condition, leaving only the permission SQL as the filter.
		/// </summary>
		public IEnumerable<DokumentvorlagenPoco> GetAllDokumentvorlagen(IDatabaseConnection connection)
		{
			return ExceptionManager.Process(() =>
			{
				string secureConditionWithAccessSql = GeneratePermissionSqlDokumentvorlagen();
				string orderBy = GetDokumentvorlagenOrderBy("");
				
				string sql = $@"SELECT {DokumentvorlagenDefaulSqlColums} FROM {DokumentvorlagenTableName}{DokumentvorlagenJoin}{""}{""}{secureConditionWithAccessSql}{(string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ")}{orderBy}";

				using (DbDataReader reader = connection.ExecuteReader(sql, System.Data.CommandType.Text, System.Data.CommandBehavior.Default))
				{
					return GetAll<DokumentvorlagenPoco>(reader, IsDokumentvorlagen, CreateNewDokumentvorlagenPoco).ToList();
				}
			}, Enumerable.Empty<DokumentvorlagenPoco>());
		}
		public Stream GetAllDokumentvorlagenAsStream(Action<object, object> extendedDataAction = null, object extendedDataContext = null)
		{
			return ExceptionManager.Process(() =>
			{
				string secureConditionWithAccessSql = GeneratePermissionSqlDokumentvorlagen();
				string orderBy = GetDokumentvorlagenOrderBy("");
				string sql = $@"SELECT COUNT_BIG(*) FROM {DokumentvorlagenTableName}{""}{""}{secureConditionWithAccessSql}; SELECT {DokumentvorlagenDefaulSqlColums} FROM {DokumentvorlagenTableName}{DokumentvorlagenJoin}{""}{""}{secureConditionWithAccessSql}{(string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ")}{orderBy}{" OPTION (FAST 100)"}";

				AsyncSerializePocoStream stream =  ServiceLocator.GetInstance<AsyncSerializePocoStream>();
				stream.Initialize(sql, CommandType.Text,CommandBehavior.Default, 
				connection => new DbParameter[] {  }, CreateNewDokumentvorlagenPoco, extendedDataAction, extendedDataContext);
                return stream;
			}, (Stream)null);
		}


		public IEnumerable<DokumentvorlagenPoco> GetAllDokumentvorlagenByAppIdDokvKey( Int32 app_Id, Int32 dokV_Key)
		{
			return ExceptionManager.Process(() =>
			{
				using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
				{
					return GetAllDokumentvorlagenByAppIdDokvKey(connection, app_Id, dokV_Key);
				}
			}, Enumerable.Empty<DokumentvorlagenPoco>());
		}
		public IEnumerable<DokumentvorlagenPoco> GetAllDokumentvorlagenByAppIdDokvKey(IDatabaseConnection connection, Int32 app_Id, Int32 dokV_Key)
		{
			return ExceptionManager.Process(() =>
			{
				string secureConditionWithAccessSql = GeneratePermissionSqlDokumentvorlagen();
				string orderBy = GetDokumentvorlagenOrderBy("");
				
				// Both App_Id and DokV_Key must match, combined with AND, before the permission
				// SQL narrows the rows further.
				string sql = $@"SELECT {DokumentvorlagenDefaulSqlColums} FROM {DokumentvorlagenTableName}{DokumentvorlagenJoin} WHERE {"[dbo].[Dokumentvorlagen].[App_Id] = @App_Id AND [dbo].[Dokumentvorlagen].[DokV_Key] = @DokV_Key"}{secureConditionWithAccessSql}{(string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ")}{orderBy}";

				// Parameter names here must match the placeholders @App_Id and @DokV_Key in the
				// SQL text above.
				using (DbDataReader reader = connection.ExecuteReader(sql, System.Data.CommandType.Text, System.Data.CommandBehavior.Default, connection.CreateParameter("@App_Id", ()=>app_Id, DbType.Int32, 4, 10,  0), connection.CreateParameter("@DokV_Key", ()=>dokV_Key, DbType.Int32, 4, 10,  0)))
				{
					return GetAll<DokumentvorlagenPoco>(reader, IsDokumentvorlagen, CreateNewDokumentvorlagenPoco).ToList();
				}
			}, Enumerable.Empty<DokumentvorlagenPoco>());
		}
		public Stream GetAllDokumentvorlagenByAppIdDokvKeyAsStream(Int32 app_Id, Int32 dokV_Key, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
		{
			return ExceptionManager.Process(() =>
			{
				string secureConditionWithAccessSql = GeneratePermissionSqlDokumentvorlagen();
				string orderBy = GetDokumentvorlagenOrderBy("");
				// The key condition is repeated verbatim in the count and the select, so changing
				// one requires changing the other for the count to stay consistent with the rows.
				string sql = $@"SELECT COUNT_BIG(*) FROM {DokumentvorlagenTableName}{" WHERE "}{"[dbo].[Dokumentvorlagen].[App_Id] = @App_Id AND [dbo].[Dokumentvorlagen].[DokV_Key] = @DokV_Key"}{secureConditionWithAccessSql}; SELECT {DokumentvorlagenDefaulSqlColums} FROM {DokumentvorlagenTableName}{DokumentvorlagenJoin}{" WHERE "}{"[dbo].[Dokumentvorlagen].[App_Id] = @App_Id AND [dbo].[Dokumentvorlagen].[DokV_Key] = @DokV_Key"}{secureConditionWithAccessSql}{(string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ")}{orderBy}{" OPTION (FAST 100)"}";

				AsyncSerializePocoStream stream =  ServiceLocator.GetInstance<AsyncSerializePocoStream>();
				// Both parameters are recreated per connection by the callback, in the same order
				// as in the list variant.
				stream.Initialize(sql, CommandType.Text,CommandBehavior.Default, 
				connection => new[] { connection.CreateParameter("@App_Id", ()=>app_Id, DbType.Int32, 4, 10, 0), connection.CreateParameter("@DokV_Key", ()=>dokV_Key, DbType.Int32, 4, 10, 0) }, CreateNewDokumentvorlagenPoco, extendedDataAction, extendedDataContext);
                return stream;
			}, (Stream)null);
		}

	}
}
