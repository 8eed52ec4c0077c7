namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.Common;
	using System.Diagnostics.CodeAnalysis;
	using System.IO;
	using System.Linq;
	using System.ServiceModel;
	using System.Text;
	using Daltetec.Framework.Server.Core.Infrastructure;
	using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
	using Daltetec.Framework.Shared.Core.AccessControl;
	using Daltetec.Framework.Shared.Core.BasicServices;
	using Daltetec.Framework.Shared.Core.BusinessEntities;
	using Daltetec.Framework.Shared.Core.SharedFunctions;
	using Daltetec.Pelriro.Shared.Core.Allgemein;
	using Daltetec.Pelriro.Shared.Core.OffenePosten;
	using Daltetec.Framework.Shared.Core.Encryption; 
	using Microsoft.Practices.ServiceLocation;

	/// <summary>
	/// PelriroAllgemeinDataLayerBase.
	/// </summary>
	public abstract partial class PelriroAllgemeinDataLayerBase
	{
		
		
		
		
		/// <summary>
		/// Filtert die Recordcollection anhand einer FilterTempalte
		/// </summary>
		/// <param name="connection">Datenbank-Verbindung, die benutzt wird</param> 
		/// <param name="filterTemplate">Filterbedingungen</param>
		/// <param name="includePermissions">Gibt an, ob in der Where-Bedingung der Sql-Abfrage die Sichtbarkeit berücksichtigt wird</param>
		/// <returns>Bedingung, welche von dem DatabaseConditionCreator erstellt wird</returns>
		public DatabaseConditionResult GetGemeindeTypFilterCondition(IDatabaseConnection connection, GemeindeTypPoco filterTemplate, bool includePermissions = true)
		{
			// A null template, or one that is not an IFilterConditions, gives null, which callers
			// read as "no filter".
			if (filterTemplate == null)
				return null;
            
			var filterCondition = filterTemplate as IFilterConditions;
			if (filterCondition == null)
				return null;
			
			// Turns the template's filter conditions into a SQL condition plus parameters, using
			// the column information of tGemeinde_Typ.
			var result = DatabaseConditionCreator.CreateDatabaseCondition(
				filterCondition.FilterConditions,
				this.GettGemeinde_TypDatabaseTableColumnInformation,
				connection,
				SetCustomConditionParameter);
			
			if (result == null)
				return null;
			
			// Condition errors are thrown as a fault, not swallowed, so callers get an exception
			// instead of an unfiltered result.
			if (result.HasErrors)
				throw result.Error.CreateFaultException();
			
			if (includePermissions)
			{
				// The permission SQL is ANDed before the filter condition. When both are empty,
				// Condition becomes null and the caller adds no WHERE.
				var sql = GeneratePermissionSqltGemeinde_Typ();
				if (!string.IsNullOrEmpty(result.Condition))
					result.Condition = string.Format("{0}{1}{2}", sql, string.IsNullOrEmpty(sql) ? "" : " AND ", result.Condition);
				else
					result.Condition = string.IsNullOrEmpty(sql) ? null : sql;
			}
			
			return result;
		}

		/// <summary>
		/// Liest eine Auflistung tGemeinde_Typ
		/// </summary>
		/// <param name="template">Filter-Objekt, dessen Eigenschafts-Kriterien verglichen werden (nur Gleichheit)</param>
		/// <returns>Alle relevanten Datensätze die in tGemeinde_Typ enthalten sind</returns>
		[OperationBehavior(TransactionAutoComplete = true, TransactionScopeRequired = false)]
		public IEnumerable<GemeindeTypPoco> GetGemeindeTypByTemplate(GemeindeTypPoco template)
		{
			// Errors are handled by ExceptionManager; the fallback for an error is an empty
			// sequence.
			return ExceptionManager.Process(() => 
			{
				using(var connection = DatabaseConnectionsManager.CreateConnection())
				{
					return this.GetGemeindeTypByTemplate(connection, template);
				}
			}, Enumerable.Empty<GemeindeTypPoco>());
		}
		
		/// <summary>
		/// Liest eine Auflistung tGemeinde_Typ
		/// </summary>
		/// <param name="connection">Datenbank-Verbindung, die benutzt wird</param> 
		/// <param name="template">Filter-Objekt, dessen Eigenschafts-Kriterien verglichen werden (nur Gleichheit)</param>
		/// <returns>Alle relevanten Datensätze die in tGemeinde_Typ enthalten sind</returns>
		public IEnumerable<GemeindeTypPoco> GetGemeindeTypByTemplate(IDatabaseConnection connection, GemeindeTypPoco template)
		{
			return ExceptionManager.Process(() => 
			{
				var conditionResult = this.GetGemeindeTypFilterCondition(connection, template);
				
				// Adds WHERE only when there is a condition; otherwise all rows are read, subject
				// only to the join.
				var condition = conditionResult == null ? "" : string.IsNullOrEmpty(conditionResult.Condition) ? "" : string.Format(" WHERE {0}", conditionResult.Condition);

				string sql = string.Format("SELECT {0} FROM {1}{2}{3}", GettGemeinde_TypDefaulSqlColumsFromTemplate(template), tGemeinde_TypTableName, tGemeinde_TypJoin, condition);
				using(var dbDataReader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default, conditionResult == null ? null : conditionResult.DbParameter))
				{
					// ToList reads every row while the reader and connection are still open; the
					// lazy result must not leave this block.
					return GetAllByTemplate(dbDataReader, template, this.CreateNewtGemeinde_TypPocoByTemplate).ToList();
				}

			}, Enumerable.Empty<GemeindeTypPoco>());
		}
		
		/// <summary>
		/// Liest eine Auflistung tGemeinde_Typ
		/// </summary>
		/// <param name="template">Filter-Objekt, dessen Eigenschafts-Kriterien verglichen werden (nur Gleichheit)</param>
		/// <param name="extendedDataAction">Optional: Aktion um auf die eingelesenen Rohdaten zugreifen zu können und ggf. Daten ein zu fügen</param>
		/// <param name="extendedDataContext">Optional: Zusatz-Parameter für die extendedDataAction</param>
		/// <returns>Alle relevanten Datensätze die in tGemeinde_Typ enthalten sind in einem Offline-Stream (muss geloescht werden)</returns>
		public Stream GetGemeindeTypByTemplateAsStream(GemeindeTypPoco template, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
		{
			// The returned stream fills asynchronously and must be disposed by the caller; the
			// fallback value on error is null.
			return ExceptionManager.Process(() => 
			{
				var result = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
				// The SQL is built later, from the connection the stream opens, because the filter
				// parameters have to be created on that connection.
				result.InitializeByTemplate(
					connection => 
					{
						var conditionResult = this.GetGemeindeTypFilterCondition(connection, template);
						
						var condition = conditionResult == null ? "" : string.IsNullOrEmpty(conditionResult.Condition) ? "" : string.Format(" WHERE {0}", conditionResult.Condition);
						// The first statement returns the total count for the stream and the
						// second returns the rows. Both use the same FROM, join and condition, so
						// the count matches the rows read. FAST 100 asks the server to return the
						// first rows quickly.
						string sql = string.Format("SELECT COUNT_BIG(*) FROM {1}{2}{3}; SELECT {0} FROM {1}{2}{3}{4}", GettGemeinde_TypDefaulSqlColumsFromTemplate(template), tGemeinde_TypTableName, tGemeinde_TypJoin, condition, " OPTION (FAST 100)");

						return Tuple.Create(sql, conditionResult == null ? null : conditionResult.DbParameter);
					},
					CommandType.Text,
					CommandBehavior.Default,
					(r, p) => this.CreateNewtGemeinde_TypPocoByTemplate(r, (GemeindeTypPoco)p),
					extendedDataAction,
					extendedDataContext,
					template);
				return result;

			}, null);
		}
		
		/// <summary>
		/// Liest eine Auflistung tGemeinde_Typ
		/// </summary>
		/// <param name="iDTyp"></param>
		/// <returns>Alle relevanten Datensätze die in tGemeinde_Typ enthalten sind</returns>
		public IEnumerable<GemeindeTypPoco> GetAllGemeindeTyp(int iDTyp) 
		{
			return ExceptionManager.Process(() => 
			{
				using(var connection = DatabaseConnectionsManager.CreateConnection())
				{
					return this.GetAllGemeindeTyp(connection, iDTyp);
				}
			}, Enumerable.Empty<GemeindeTypPoco>());
		}
		
		/// <summary>
		/// Liest eine Auflistung tGemeinde_Typ
		/// </summary>
		/// <param name="connection">Datenbank-Verbindung, die benutzt wird</param> 
		/// <param name="iDTyp"></param>
		/// <returns>Alle relevanten Datensätze die in tGemeinde_Typ enthalten sind</returns>
		public IEnumerable<GemeindeTypPoco> GetAllGemeindeTyp(IDatabaseConnection connection, int iDTyp) 
		{
			return ExceptionManager.Process(() => 
			{
				string permissionSql = GeneratePermissionSqltGemeinde_Typ();
				var orderBy = GettGemeinde_TypOrderBy("");

				// The permission SQL follows the IDTyp condition directly, so it must begin with
				// its own " AND " when not empty. ORDER BY is added only when the order-by hook
				// returns something.
				string sql = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}", tGemeinde_TypDefaulSqlColums, tGemeinde_TypTableName, tGemeinde_TypJoin, 
					" WHERE ", 
					"[dbo].[tGemeinde_Typ].[IDTyp] = @IDTyp", 
permissionSql, string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy);
				
				using(var dbDataReader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default, 
				connection.CreateParameter("@IDTyp", () => iDTyp, DbType.Int32, 4, 10, 0)))
				{
					// GetAll uses IstGemeinde_Typ with CreateNewtGemeinde_TypPoco to turn each
					// reader row into a poco; ToList finishes this before the reader closes.
					return GetAll(dbDataReader, IstGemeinde_Typ, this.CreateNewtGemeinde_TypPoco).ToList();
				}

			}, Enumerable.Empty<GemeindeTypPoco>());
		}
		
		/// <summary>
		/// Liest eine Auflistung tGemeinde_Typ
		/// </summary>
		/// <param name="iDTyp"></param>
		/// <param name="extendedDataAction">Optional: Aktion um auf die eingelesenen Rohdaten zugreifen zu können und ggf. Daten ein zu fügen</param>
		/// <param name="extendedDataContext">Optional: Zusatz-Parameter für die extendedDataAction</param>
		/// <returns>Alle relevanten Datensätze die in tGemeinde_Typ enthalten sind in einem Offline-Stream (muss geloescht werden)</returns>
		public Stream GetAllGemeindeTypAsStream(int iDTyp, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
		{
			return ExceptionManager.Process(() => 
			{
				string permissionSql = GeneratePermissionSqltGemeinde_Typ();
				var orderBy = GettGemeinde_TypOrderBy("");

				// The count statement leaves out the join ({2}) but keeps the WHERE and permission
				// parts, so a join that adds or removes rows would make the count differ from the
				// rows read.
				string sql = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}", tGemeinde_TypTableName, tGemeinde_TypDefaulSqlColums, tGemeinde_TypJoin, 
					" WHERE ", 
					"[dbo].[tGemeinde_Typ].[IDTyp] = @IDTyp", 
permissionSql, string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy, " OPTION (FAST 100)");
				
				var result = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
				result.Initialize(sql, CommandType.Text, CommandBehavior.Default,
					connection => new DbParameter[] 
{
	connection.CreateParameter("@IDTyp", () => iDTyp, DbType.Int32, 4, 10, 0)
}, (Func<DbDataReader, object>)this.CreateNewtGemeinde_TypPoco, extendedDataAction, extendedDataContext, (Type)null);
				return result;

			}, null);
		}

		/// <summary>
		/// Liest eine Auflistung tGemeinde_Typ
		/// </summary>
		/// <returns>Alle relevanten Datensätze die in tGemeinde_Typ enthalten sind</returns>
		public IEnumerable<GemeindeTypPoco> GetAllGemeindeTyp() 
		{
			return ExceptionManager.Process(() => 
			{
				using(var connection = DatabaseConnectionsManager.CreateConnection())
				{
					return this.GetAllGemeindeTyp(connection);
				}
			}, Enumerable.Empty<GemeindeTypPoco>());
		}
		
		/// <summary>
		/// Liest eine Auflistung tGemeinde_Typ
		/// </summary>
		/// <param name="connection">Datenbank-Verbindung, die benutzt wird</param> 
		/// <returns>Alle relevanten Datensätze die in tGemeinde_Typ enthalten sind</returns>
		public IEnumerable<GemeindeTypPoco> GetAllGemeindeTyp(IDatabaseConnection connection) 
		{
			return ExceptionManager.Process(() => 
			{
				string permissionSql = GeneratePermissionSqltGemeinde_Typ();
				var orderBy = GettGemeinde_TypOrderBy("");

				// With no fixed condition, the permission SQL stands right after the join; it has
				// to bring its own WHERE when it filters anything.
				string sql = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}", tGemeinde_TypDefaulSqlColums, tGemeinde_TypTableName, tGemeinde_TypJoin, 
					"", 
					"", 
permissionSql, string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy);
				
				using(var dbDataReader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default))
				{
					return GetAll(dbDataReader, IstGemeinde_Typ, this.CreateNewtGemeinde_TypPoco).ToList();
				}

			}, Enumerable.Empty<GemeindeTypPoco>());
		}
		
		/// <summary>
		/// Liest eine Auflistung tGemeinde_Typ
		/// </summary>
		/// <param name="extendedDataAction">Optional: Aktion um auf die eingelesenen Rohdaten zugreifen zu können und ggf. Daten ein zu fügen</param>
		/// <param name="extendedDataContext">Optional: Zusatz-Parameter für die extendedDataAction</param>
		/// <returns>Alle relevanten Datensätze die in tGemeinde_Typ enthalten sind in einem Offline-Stream (muss geloescht werden)</returns>
		public Stream GetAllGemeindeTypAsStream(Action<object, object> extendedDataAction = null, object extendedDataContext = null)
		{
			return ExceptionManager.Process(() => 
			{
				string permissionSql = GeneratePermissionSqltGemeinde_Typ();
				var orderBy = GettGemeinde_TypOrderBy("");

				// The first statement counts the rows and the second reads them; the count query
				// has no join.
				string sql = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}", tGemeinde_TypTableName, tGemeinde_TypDefaulSqlColums, tGemeinde_TypJoin, 
					"", 
					"", 
permissionSql, string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ", orderBy, " OPTION (FAST 100)");
				
				var result = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
				// No parameters are needed because this query has no placeholders.
				result.Initialize(sql, CommandType.Text, CommandBehavior.Default,
					connection => new DbParameter[]{}, (Func<DbDataReader, object>)this.CreateNewtGemeinde_TypPoco, extendedDataAction, extendedDataContext, (Type)null);
				return result;

			}, null);
		}
		/// <summary>
		/// Builds one SQL text for the given poco. Which columns and parameters appear depends
		/// on that poco's valid fields.
		/// </summary>
		private static IDatabaseCommand CreateInsertOrUpdateCommand(IDatabaseConnection connection, GemeindeTypPoco poco)
		{
			var sb = new StringBuilder();
			bool hasComma = false;
			
			// The table variable collects the OUTPUT of MERGE, UPDATE or INSERT, so the written
			// row, including its new RowVersion, can be read back with one SELECT.
			sb.Append("DECLARE @tmpTab table(");
			sb.Append("[IDTyp] int");
			sb.Append(",[dcBezeichnung] nvarchar(50)");
			sb.Append(",[RowVersion] binary(8)");
			sb.Append("); ");
			
			// MERGE needs SQL Server 2008 (major version 10) or later; older servers take the
			// UPDATE-then-INSERT branch below, and both branches return the affected row through
			// @tmpTab.
			if (connection.GetDatabaseVersion().Major >= 10)
			{
				// MERGE erst ab SQL2008 möglich
				sb.Append("MERGE [dbo].[tGemeinde_Typ] ");
				sb.Append("USING (SELECT ");
				
				// Each column goes into the SQL only when the poco marks it valid; hasComma keeps
				// the list free of a leading comma, for example "@IDTyp AS [IDTyp], @dcBezeichnung
				// AS [dcBezeichnung]".
				if (poco.GetIsValidFast("IDTyp"))
				{
					sb.Append(hasComma ? ", " : "");
					sb.Append("@IDTyp AS [IDTyp]");
					hasComma = true;
				}
				
				if (poco.GetIsValidFast("dcBezeichnung"))
				{
					sb.Append(hasComma ? ", " : "");
					sb.Append("@dcBezeichnung AS [dcBezeichnung]");
					hasComma = true;
				}
				
				if (poco.GetIsValidFast("RowVersion"))
				{
					sb.Append(hasComma ? ", " : "");
					sb.Append("@RowVersion AS [RowVersion]");
					hasComma = true;
				}
				sb.Append(") [source] ");
				sb.Append(" ON [dbo].[tGemeinde_Typ].[IDTyp] = [source].[IDTyp]");
				// The update only runs when the stored RowVersion is not newer than the one sent,
				// so a stale poco leaves the row as it is and the OUTPUT yields nothing for it.
				sb.Append(" WHEN MATCHED AND [dbo].[tGemeinde_Typ].[RowVersion] <= source.[RowVersion]");
				sb.Append(" THEN UPDATE SET ");
				hasComma = false;
				
				if (poco.GetIsValidFast("dcBezeichnung"))
				{
					sb.Append(hasComma ? ", " : "");
					sb.Append("[dcBezeichnung] = source.[dcBezeichnung]");
					hasComma = true;
				}
				
				sb.Append(" WHEN NOT MATCHED THEN INSERT(");
				hasComma = false;
				
				if (poco.GetIsValidFast("IDTyp"))
				{
					sb.Append(hasComma ? ", " : "");
					sb.Append("[IDTyp]");
					hasComma = true;
				}
				
				if (poco.GetIsValidFast("dcBezeichnung"))
				{
					sb.Append(hasComma ? ", " : "");
					sb.Append("[dcBezeichnung]");
					hasComma = true;
				}
				sb.Append(") VALUES (");
				hasComma = false;
				
				if (poco.GetIsValidFast("IDTyp"))
				{
					sb.Append(hasComma ? ", " : "");
					sb.Append("@IDTyp");
					hasComma = true;
				}
				
				if (poco.GetIsValidFast("dcBezeichnung"))
				{
					sb.Append(hasComma ? ", " : "");
					sb.Append("@dcBezeichnung");
					hasComma = true;
				}
				sb.Append(") OUTPUT ");
				// COALESCE over Inserted and Deleted fills each output row whether MERGE inserted
				// or updated it, so the caller gets one result shape for both cases.
				sb.Append("COALESCE(Inserted.[IDTyp], Deleted.[IDTyp]) AS [IDTyp]");
				sb.Append(",COALESCE(Inserted.[dcBezeichnung], Deleted.[dcBezeichnung]) AS [dcBezeichnung]");
				sb.Append(",COALESCE(Inserted.[RowVersion], Deleted.[RowVersion]) AS [RowVersion]");
				sb.Append(" INTO @tmpTab; ");
				sb.Append("SELECT * FROM @tmpTab; ");
			}
			else
			{
				// MERGE vor SQL2008 nicht möglich, daher einen UPDATE (wenn möglich) dann einen INSERT (wenn nötig) machen
				sb.Append(" UPDATE [dbo].[tGemeinde_Typ] SET ");
				hasComma = false;
				
				if (poco.GetIsValidFast("dcBezeichnung"))
				{
					sb.Append(hasComma ? ", " : "");
					sb.Append("[dbo].[tGemeinde_Typ].[dcBezeichnung] = @dcBezeichnung");
					hasComma = true;
				}
				
				sb.Append(" OUTPUT ");
				sb.Append("Inserted.[IDTyp] AS [IDTyp]");
				sb.Append(",Inserted.[dcBezeichnung] AS [dcBezeichnung]");
				sb.Append(",Inserted.[RowVersion] AS [RowVersion]");
				sb.Append(" INTO @tmpTab ");
				sb.Append(" WHERE [dbo].[tGemeinde_Typ].[IDTyp] = @IDTyp");
				// Same version rule as the MERGE branch: a stored RowVersion newer than
				// @RowVersion blocks the update.
				sb.Append(" AND [dbo].[tGemeinde_Typ].[RowVersion] <= @RowVersion");
				
				sb.Append("; ");
				
				// Inserts only when the UPDATE touched nothing and no row with this IDTyp exists.
				// A row kept back by a newer RowVersion is therefore neither overwritten nor
				// duplicated.
				sb.Append(" IF 0 = (SELECT COUNT_BIG(*) FROM @tmpTab) ");
				sb.Append(" AND 0 = (SELECT COUNT_BIG(*) FROM [dbo].[tGemeinde_Typ] ");
				sb.Append(" WHERE [dbo].[tGemeinde_Typ].[IDTyp] = @IDTyp");
				sb.Append(")");
				sb.Append("INSERT INTO [dbo].[tGemeinde_Typ](");
				hasComma = false;
				
				if (poco.GetIsValidFast("IDTyp"))
				{
					sb.Append(hasComma ? ", " : "");
					sb.Append("[dbo].[tGemeinde_Typ].[IDTyp]");
					hasComma = true;
				}
				
				if (poco.GetIsValidFast("dcBezeichnung"))
				{
					sb.Append(hasComma ? ", " : "");
					sb.Append("[dbo].[tGemeinde_Typ].[dcBezeichnung]");
					hasComma = true;
				}
				sb.Append(") OUTPUT ");
				sb.Append("Inserted.[IDTyp] AS [IDTyp]");
				sb.Append(",Inserted.[dcBezeichnung] AS [dcBezeichnung]");
				sb.Append(",Inserted.[RowVersion] AS [RowVersion]");
				sb.Append(" INTO @tmpTab ");
				sb.Append("VALUES (");
				hasComma = false;
				
				if (poco.GetIsValidFast("IDTyp"))
				{
					sb.Append(hasComma ? ", " : "");
					sb.Append("@IDTyp");
					hasComma = true;
				}
				
				if (poco.GetIsValidFast("dcBezeichnung"))
				{
					sb.Append(hasComma ? ", " : "");
					sb.Append("@dcBezeichnung");
					hasComma = true;
				}
				sb.Append("); ");
				sb.Append("SELECT * FROM @tmpTab;");
			}
			
			// The parameters are created without values; they are set per poco before each
			// execution, and the set must match the placeholders written into the SQL above.
			var parameterList = new List<DbParameter>();
			if (poco.GetIsValidFast("IDTyp"))
			{
				parameterList.Add(connection.CreateParameter("@IDTyp", DbType.Int32, 4, 10, 0));
			}
			if (poco.GetIsValidFast("dcBezeichnung"))
			{
				parameterList.Add(connection.CreateParameter("@dcBezeichnung", DbType.String, 50, 0, 0));
			}
			if (poco.GetIsValidFast("RowVersion"))
			{
				parameterList.Add(connection.CreateParameter("@RowVersion", DbType.Binary, 8, 0, 0));
			}
			return connection.CreateCommand(sb.ToString(), CommandType.Text, parameterList.ToArray());
		}
		
		/// <summary>
		/// aktualisiert einen Datensatz der Tabelle tGemeinde_Typ
		/// </summary>
		/// <param name="poco">Datensatz mit den Daten des einzufügenden Recordset von tGemeinde_Typ</param>
		/// <returns>Gibt den aktualisierten Datensatz zurück</returns>
		[OperationBehavior(TransactionAutoComplete = true, TransactionScopeRequired = false)]
		public GemeindeTypPoco InsertOrUpdateGemeindeTyp(GemeindeTypPoco poco)
		{
			// With the version check blocking the write, FirstOrDefault returns null, not the
			// poco.
			return this.InsertOrUpdatePreparedGemeindeTyp(poco.AsEnumerable()).FirstOrDefault();
		}
		
		/// <summary>
		/// aktualisiert einen Datensatz der Tabelle tGemeinde_Typ
		/// </summary>
		/// <param name="connection">Datenbank-Verbindung, die benutzt wird</param>
		/// <param name="poco">Datensatz mit den Daten des einzufügenden Recordset von tGemeinde_Typ</param>
		/// <returns>Gibt den aktualisierten Datensatz zurück</returns>
		public GemeindeTypPoco InsertOrUpdateGemeindeTyp(IDatabaseConnection connection, GemeindeTypPoco poco)
		{
			return this.InsertOrUpdatePreparedGemeindeTyp(connection, poco.AsEnumerable()).FirstOrDefault();
		}
		
		/// <summary>
		/// aktualisiert einen Datensatz der Tabelle tGemeinde_Typ
		/// </summary>
		/// <param name="pocos">Datensaetze mit den Daten des einzufügenden Recordset von tGemeinde_Typ</param>
		/// <returns>Gibt den aktualisierten Datensatz zurück</returns>
		[OperationBehavior(TransactionAutoComplete = true, TransactionScopeRequired = false)]
		public IEnumerable<GemeindeTypPoco> InsertOrUpdatePreparedGemeindeTyp(IEnumerable<GemeindeTypPoco> pocos)
		{
			using (var connection = DatabaseConnectionsManager.CreateConnection())
			{
				return this.InsertOrUpdatePreparedGemeindeTyp(connection, pocos).ToList();
			}
		}
		
		/// <summary>
		/// aktualisiert einen Datensatz der Tabelle tGemeinde_Typ
		/// </summary>
		/// <param name="connection">Datenbank-Verbindung, die benutzt wird</param>
		/// <param name="pocos">Datensaetze mit den Daten des einzufügenden Recordset von tGemeinde_Typ</param>
		/// <returns>Gibt den aktualisierten Datensatz zurück</returns>
		public IEnumerable<GemeindeTypPoco> InsertOrUpdatePreparedGemeindeTyp(IDatabaseConnection connection, IEnumerable<GemeindeTypPoco> pocos)
		{
			IDatabaseCommand preparedCommand = null;
			try
			{
				// The method is an iterator, so nothing runs until the result is enumerated, and a
				// connection passed in must stay open until then. The public overload forces this
				// with ToList inside its using block.
				foreach (var poco in pocos)
				{
					// The command is built from each poco's own valid fields, so no row reuses
					// another row's values.
					if (preparedCommand != null)
					{
						preparedCommand.Dispose();
					}
					preparedCommand = CreateInsertOrUpdateCommand(connection, poco);
					preparedCommand.Prepare();
					if (poco.GetIsValidFast("IDTyp"))
					{
						preparedCommand["@IDTyp"] = poco.IDTyp;
					}
					if (poco.GetIsValidFast("dcBezeichnung"))
					{
						preparedCommand["@dcBezeichnung"] = poco.dcBezeichnung;
					}
					if (poco.GetIsValidFast("RowVersion"))
					{
						preparedCommand["@RowVersion"] = poco.RowVersion;
					}
					
					using (var dbDataReader = connection.ExecuteReader(preparedCommand))
					{
						// A poco whose write was blocked by the version check produces no output
						// row, so the result can hold fewer items than were passed in.
						foreach(var res in GetAll(dbDataReader, IstGemeinde_Typ, this.CreateNewtGemeinde_TypPoco).ToList())
							yield return res;
					}
				}
			}
			finally
			{
				// Runs when enumeration ends or is abandoned early, so the prepared command is
				// released in both cases. For an empty sequence no command was ever created.
				if (preparedCommand != null)
					((IDisposable)preparedCommand).Dispose();
			}
		}
		
		/// <summary>
		/// löscht einen Datensatz der Tabelle tGemeinde_Typ
		/// </summary>
		/// <param name="pocos">Datensätze mit den Daten des einzufügenden Recordset von tGemeinde_Typ</param>
		[OperationBehavior(TransactionAutoComplete = true, TransactionScopeRequired = false)]
		public void DeletePreparedGemeindeTyp(IEnumerable<GemeindeTypPoco> pocos)
		{
			using (var connection = DatabaseConnectionsManager.CreateConnection())
			{
				this.DeletePreparedGemeindeTyp(connection, pocos);
			}
		}
		
		/// <summary>
		/// löscht einen Datensatz der Tabelle tGemeinde_Typ
		/// </summary>
		/// <param name="connection">Datenbank-Verbindung, die benutzt wird</param>
		/// <param name="pocos">Datensätze mit den Daten des einzufügenden Recordset von tGemeinde_Typ</param>
		public void DeletePreparedGemeindeTyp(IDatabaseConnection connection, IEnumerable<GemeindeTypPoco> pocos)
		{
			const string sql = @"DELETE FROM [dbo].[tGemeinde_Typ]  
                           WHERE [dbo].[tGemeinde_Typ].[IDTyp] = @IDTyp
                            ";
			
			// One prepared command serves all deletes; only @IDTyp is changed per poco. A missing
			// IDTyp deletes nothing and raises no error.
			using (var preparedCommand = connection.CreateCommand(sql, CommandType.Text, connection.CreateParameter("@IDTyp", DbType.Int32, 4, 10, 0)))
			{
				
				preparedCommand.Prepare();
				
				// Each poco is deleted one by one with the same command.
				pocos.AllExecute(p =>
				{
					
					preparedCommand["@IDTyp"] = p.IDTyp;
					connection.ExecuteNonQuery(preparedCommand);
				});
			}
		}
		
		/// <summary>
		/// Evtl. benötigte Id aus Lookup-Tabelle tGemeinde_Typ holen
		/// </summary>
		/// <param name="startTransaction">Gibt an ob für diese Aktion ein Transaktionsscope aufgemacht werden soll</param>
		/// <returns>Id wenn vorhanden sonst null</returns>
		public Nullable<int> GetLookupIdGemeindeTyp(bool startTransaction)
		{
			using(var connection = DatabaseConnectionsManager.CreateConnection())
			{
				return this.GetLookupIdGemeindeTyp(connection, startTransaction);
			}
		}
		
		/// <summary>
		/// Evtl. benötigte Id aus Lookup-Tabelle tGemeinde_Typ holen
		/// </summary>
		/// <param name="connection">Datenbank-Verbindung, die benutzt wird</param> 
		/// <param name="startTransaction">Gibt an ob für diese Aktion ein Transaktionsscope aufgemacht werden soll</param>
		/// <returns>Id wenn vorhanden sonst null</returns>
		public Nullable<int> GetLookupIdGemeindeTyp(IDatabaseConnection connection, bool startTransaction)
		{
			// Reads from the shared lookup logic under the table name "tGemeinde_Typ"; the result
			// is null when there is no id.
			return this.GetLookupId(connection, "tGemeinde_Typ", startTransaction);
		}
		
		/// <summary>
		/// tGemeindeAnsprechpartner -> Join
		/// </summary>
		protected virtual string tGemeindeAnsprechpartnerJoin
		{
			get
			{
				// Default für keinen Join
				return "";
			}
		}
		
		/// <summary>
		/// erweitet die Order-By-Anweisung für tGemeindeAnsprechpartnerOrderBy
		/// </summary>
		/// <param name="orderBy">Order-By-Anweisung die ergänzt wird falls nötig</param>
		/// <returns>Ergänzte Order-By-Anweisung falls nötig</returns>
		protected virtual string GettGemeindeAnsprechpartnerOrderBy(string orderBy)
		{
			// Default: nix machen und übergebene Order-By-Anweisung unverändert zurückgeben
			return orderBy;
		}
		
		/// <summary>
		/// Liest ein Record aus dem Db-Reader der von der Sql-Statement-Builder-Funktion GettGemeindeAnsprechpartnerDefaulSqlColumsFromTemplate erstellt wurde
		/// </summary>
		/// <param name="dbDataReader">von der Sql-Statement-Builder-Funktion generierter DataReader</param>
		/// <returns>neues Poco-Objekt wenn Datensatz gefunden wurde, ansonsten null</returns>
		protected GemeindeAnsprechpartnerPoco CreateNewtGemeindeAnsprechpartnerPoco(global::System.Data.Common.DbDataReader dbDataReader)
		{
			// The column names must match the ones the select for tGemeindeAnsprechpartner
			// returns; dbDefault is read as a 16-bit value.
			return new GemeindeAnsprechpartnerPoco(){
idGmdAsp = dbDataReader.GetInt32("idGmdAsp"), 
flGemeinde = dbDataReader.GetInt32("flGemeinde"), 
flPlIDAsp = dbDataReader.GetInt32("flPlIDAsp"), 
dbDefault = dbDataReader.GetInt16("dbDefault"), 
flZeit = dbDataReader.GetInt32("flZeit"), 
RowVersion = dbDataReader.GetBinary("RowVersion")};
		}
	}
}
