/*
 * Builds and runs the SQL writes for the [dbo].[Anrede] table, and supplies the read, shape-check,
 * watcher and column-metadata helpers for the RE_NotizArt table. An insert-or-update call goes
 * from InsertOrUpdateAnrede through InsertOrUpdatePreparedAnrede, which builds one command per
 * poco with CreateInsertOrUpdateCommand, binds that poco's values and reads back the rows the
 * server wrote. Only properties the poco reports as valid reach the SQL text, the parameter list
 * and the bound values, and the three steps must use the same checks so that each placeholder has
 * a parameter. An update happens only when the stored RowVersion is not newer than the supplied
 * one. Deletes reuse one prepared statement keyed on AN_Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;

using Daltetec.Framework.Server.Core.Infrastructure;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Server.Core.Infrastructure.TableNotification;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using Daltetec.Framework.Shared.Core.AccessControl;



using Daltetec.Pelriro.Shared.Core.Allgemein;
using Daltetec.Pelriro.Server.Core.DataLayerInterfaces.Allgemein;


namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    /// <summary>Grundlagen für die Framework-Datenschicht</summary>
	public abstract partial class PelriroAllgemeinDataLayerBase
	    
	{



 
		#region Statements for [dbo].[Anrede]

		/// <summary>SQL-Statement to insert or reactivate a poco</summary>
		private static IDatabaseCommand CreateInsertOrUpdateCommand(IDatabaseConnection connection, AnredePoco poco)
		{
			// The statement text differs per poco, because each optional column appears only when
			// the poco marks it valid.
			StringBuilder queryBuilder = new StringBuilder();
			// isNext decides whether a comma goes before the next item. It is reset to false
			// before each new list so that no list starts with a separator.
			bool isNext = false;

			// The table variable has the same seven columns as the OUTPUT lists below, so every
			// written row is collected here and returned by one final SELECT.
			queryBuilder.Append("DECLARE @tmpTab table(");
			queryBuilder.Append("[AN_Id] int");
			queryBuilder.Append(",[Ps_Id] int");
			queryBuilder.Append(",[AN_Briefanrede] nvarchar(255)");
			queryBuilder.Append(",[AN_Adressanrede] nvarchar(255)");
			queryBuilder.Append(",[AN_Art] smallint");
			queryBuilder.Append(",[AN_Anredeschluessel] int");
			queryBuilder.Append(",[RowVersion] binary(8)");
			
			queryBuilder.Append("); ");

			// SQL Server has MERGE from major version 10 on. Older servers take the else branch,
			// which does the same work as a separate UPDATE followed by a conditional INSERT.
			if (connection.GetDatabaseVersion().Major >= 10)
			{
				queryBuilder.Append("MERGE [dbo].[Anrede] ");
				queryBuilder.Append("USING (SELECT ");

				// The source row holds only the valid properties, each aliased to its column name
				// so the clauses below can refer to source.[column].
				if (poco.GetIsValidFast("AN_Id"))
				{
					queryBuilder.Append(isNext ? ", " : "");
					queryBuilder.Append("@AN_Id AS [AN_Id]");
					isNext = true;
				}

				if (poco.GetIsValidFast("Ps_Id"))
				{
					queryBuilder.Append(isNext ? ", " : "");
					queryBuilder.Append("@Ps_Id AS [Ps_Id]");
					isNext = true;
				}

				if (poco.GetIsValidFast("AN_Briefanrede"))
				{
					queryBuilder.Append(isNext ? ", " : "");
					queryBuilder.Append("@AN_Briefanrede AS [AN_Briefanrede]");
					isNext = true;
				}

				if (poco.GetIsValidFast("AN_Adressanrede"))
				{
					queryBuilder.Append(isNext ? ", " : "");
					queryBuilder.Append("@AN_Adressanrede AS [AN_Adressanrede]");
					isNext = true;
				}

				if (poco.GetIsValidFast("AN_Art"))
				{
					queryBuilder.Append(isNext ? ", " : "");
					queryBuilder.Append("@AN_Art AS [AN_Art]");
					isNext = true;
				}

				if (poco.GetIsValidFast("AN_Anredeschluessel"))
				{
					queryBuilder.Append(isNext ? ", " : "");
					queryBuilder.Append("@AN_Anredeschluessel AS [AN_Anredeschluessel]");
					isNext = true;
				}

				if (poco.GetIsValidFast("RowVersion"))
				{
					queryBuilder.Append(isNext ? ", " : "");
					queryBuilder.Append("@RowVersion AS [RowVersion]");
					isNext = true;
				}
				
				// The match is on AN_Id. The update runs only if the stored RowVersion is less
				// than or equal to the supplied one. For example, stored 5 and supplied 3 gives a
				// matched row that fails the condition, so nothing is updated or inserted, @tmpTab
				// stays empty and the caller gets no row back.
				queryBuilder.Append(") [source] ");
				queryBuilder.Append(" ON [dbo].[Anrede].[AN_Id] = [source].[AN_Id]");
				queryBuilder.Append(" WHEN MATCHED AND [dbo].[Anrede].[RowVersion] <= source.[RowVersion]");
				queryBuilder.Append(" THEN UPDATE SET ");

				// AN_Id is left out of the SET list because it is the match key. RowVersion is
				// only compared and is never written by either branch.
				isNext = false;

				if (poco.GetIsValidFast("Ps_Id"))
				{
					queryBuilder.Append(isNext ? ", " : "");
					queryBuilder.Append("[Ps_Id] = source.[Ps_Id]");
					isNext = true;
				}

				if (poco.GetIsValidFast("AN_Briefanrede"))
				{
					queryBuilder.Append(isNext ? ", " : "");
					queryBuilder.Append("[AN_Briefanrede] = source.[AN_Briefanrede]");
					isNext = true;
				}

				if (poco.GetIsValidFast("AN_Adressanrede"))
				{
					queryBuilder.Append(isNext ? ", " : "");
					queryBuilder.Append("[AN_Adressanrede] = source.[AN_Adressanrede]");
					isNext = true;
				}

				if (poco.GetIsValidFast("AN_Art"))
				{
					queryBuilder.Append(isNext ? ", " : "");
					queryBuilder.Append("[AN_Art] = source.[AN_Art]");
					isNext = true;
				}

				if (poco.GetIsValidFast("AN_Anredeschluessel"))
				{
					queryBuilder.Append(isNext ? ", " : "");
					queryBuilder.Append("[AN_Anredeschluessel] = source.[AN_Anredeschluessel]");
					isNext = true;
				}
				
				// A row is inserted only when no row has this AN_Id. Its column list and VALUES
				// list are built from the same validity checks in the same order, so the two lists
				// stay aligned.
				queryBuilder.Append(" WHEN NOT MATCHED THEN INSERT(");
				
				isNext = false;

				if (poco.GetIsValidFast("AN_Id"))
				{
					queryBuilder.Append(isNext ? ", " : "");
					queryBuilder.Append("[AN_Id]");
					isNext = true;
				}

				if (poco.GetIsValidFast("Ps_Id"))
				{
					queryBuilder.Append(isNext ? ", " : "");
					queryBuilder.Append("[Ps_Id]");
					isNext = true;
				}

				if (poco.GetIsValidFast("AN_Briefanrede"))
				{
					queryBuilder.Append(isNext ? ", " : "");
					queryBuilder.Append("[AN_Briefanrede]");
					isNext = true;
				}

				if (poco.GetIsValidFast("AN_Adressanrede"))
				{
					queryBuilder.Append(isNext ? ", " : "");
					queryBuilder.Append("[AN_Adressanrede]");
					isNext = true;
				}

				if (poco.GetIsValidFast("AN_Art"))
				{
					queryBuilder.Append(isNext ? ", " : "");
					queryBuilder.Append("[AN_Art]");
					isNext = true;
				}

				if (poco.GetIsValidFast("AN_Anredeschluessel"))
				{
					queryBuilder.Append(isNext ? ", " : "");
					queryBuilder.Append("[AN_Anredeschluessel]");
					isNext = true;
				}

				queryBuilder.Append(") VALUES (");

				isNext = false;

				if (poco.GetIsValidFast("AN_Id"))
				{
					queryBuilder.Append(isNext ? ", " : "");
					queryBuilder.Append("@AN_Id");
					isNext = true;
				}

				if (poco.GetIsValidFast("Ps_Id"))
				{
					queryBuilder.Append(isNext ? ", " : "");
					queryBuilder.Append("@Ps_Id");
					isNext = true;
				}

				if (poco.GetIsValidFast("AN_Briefanrede"))
				{
					queryBuilder.Append(isNext ? ", " : "");
					queryBuilder.Append("@AN_Briefanrede");
					isNext = true;
				}

				if (poco.GetIsValidFast("AN_Adressanrede"))
				{
					queryBuilder.Append(isNext ? ", " : "");
					queryBuilder.Append("@AN_Adressanrede");
					isNext = true;
				}

				if (poco.GetIsValidFast("AN_Art"))
				{
					queryBuilder.Append(isNext ? ", " : "");
					queryBuilder.Append("@AN_Art");
					isNext = true;
				}

				if (poco.GetIsValidFast("AN_Anredeschluessel"))
				{
					queryBuilder.Append(isNext ? ", " : "");
					queryBuilder.Append("@AN_Anredeschluessel");
					isNext = true;
				}
				
				queryBuilder.Append(") OUTPUT ");
				// Inserted alone makes one OUTPUT list serve both branches: an
				// insert has no Deleted row, and for an update Inserted already holds the new
				// values.
				queryBuilder.Append("Inserted.[AN_Id] AS [AN_Id]");
				queryBuilder.Append(",Inserted.[Ps_Id] AS [Ps_Id]");
				queryBuilder.Append(",Inserted.[AN_Briefanrede] AS [AN_Briefanrede]");
				queryBuilder.Append(",Inserted.[AN_Adressanrede] AS [AN_Adressanrede]");
				queryBuilder.Append(",Inserted.[AN_Art] AS [AN_Art]");
				queryBuilder.Append(",Inserted.[AN_Anredeschluessel] AS [AN_Anredeschluessel]");
				queryBuilder.Append(",Inserted.[RowVersion] AS [RowVersion]");
				
				// Both MERGE branches write into @tmpTab, so the trailing SELECT returns the
				// single affected row, or no row when nothing changed.
				queryBuilder.Append(" INTO @tmpTab; ");
				queryBuilder.Append("SELECT * FROM @tmpTab; ");

			}
			else
			{
				// First attempt: update the existing row under the same AN_Id and RowVersion rule
				// as the MERGE branch, and capture the new values in @tmpTab.
				queryBuilder.Append(" UPDATE [dbo].[Anrede] SET ");
				
				isNext = false;

				if (poco.GetIsValidFast("Ps_Id"))
				{
					queryBuilder.Append(isNext ? ", " : "");
					queryBuilder.Append("[dbo].[Anrede].[Ps_Id] = @Ps_Id");
					isNext = true;
				}

				if (poco.GetIsValidFast("AN_Briefanrede"))
				{
					queryBuilder.Append(isNext ? ", " : "");
					queryBuilder.Append("[dbo].[Anrede].[AN_Briefanrede] = @AN_Briefanrede");
					isNext = true;
				}

				if (poco.GetIsValidFast("AN_Adressanrede"))
				{
					queryBuilder.Append(isNext ? ", " : "");
					queryBuilder.Append("[dbo].[Anrede].[AN_Adressanrede] = @AN_Adressanrede");
					isNext = true;
				}

				if (poco.GetIsValidFast("AN_Art"))
				{
					queryBuilder.Append(isNext ? ", " : "");
					queryBuilder.Append("[dbo].[Anrede].[AN_Art] = @AN_Art");
					isNext = true;
				}

				if (poco.GetIsValidFast("AN_Anredeschluessel"))
				{
					queryBuilder.Append(isNext ? ", " : "");
					queryBuilder.Append("[dbo].[Anrede].[AN_Anredeschluessel] = @AN_Anredeschluessel");
					isNext = true;
				}
				
				queryBuilder.Append(" OUTPUT ");
				queryBuilder.Append("Inserted.[AN_Id] AS [AN_Id]");
				queryBuilder.Append(",Inserted.[Ps_Id] AS [Ps_Id]");
				queryBuilder.Append(",Inserted.[AN_Briefanrede] AS [AN_Briefanrede]");
				queryBuilder.Append(",Inserted.[AN_Adressanrede] AS [AN_Adressanrede]");
				queryBuilder.Append(",Inserted.[AN_Art] AS [AN_Art]");
				queryBuilder.Append(",Inserted.[AN_Anredeschluessel] AS [AN_Anredeschluessel]");
				queryBuilder.Append(",Inserted.[RowVersion] AS [RowVersion]");
				
				queryBuilder.Append(" INTO @tmpTab ");
				// The RowVersion condition makes the update a no-op when the stored version is
				// newer than the poco's, and nothing is output in that case.
				queryBuilder.Append(" WHERE [dbo].[Anrede].[AN_Id] = @AN_Id");
				queryBuilder.Append(" AND [dbo].[Anrede].[RowVersion] <= @RowVersion");
				queryBuilder.Append("; ");
				
				// The insert runs only when the update output nothing and no row with this AN_Id
				// exists. An existing row with a newer RowVersion therefore gets neither an update
				// nor an insert.
				queryBuilder.Append(" IF 0 = (SELECT COUNT_BIG(*) FROM @tmpTab) ");
				queryBuilder.Append(" AND 0 = (SELECT COUNT_BIG(*) FROM [dbo].[Anrede] ");
				queryBuilder.Append(" WHERE [dbo].[Anrede].[AN_Id] = @AN_Id");
				queryBuilder.Append(")");
				queryBuilder.Append("INSERT INTO [dbo].[Anrede](");

				isNext = false;

				if (poco.GetIsValidFast("AN_Id"))
				{
					queryBuilder.Append(isNext ? ", " : "");
					queryBuilder.Append("[dbo].[Anrede].[AN_Id]");
					isNext = true;
				}

				if (poco.GetIsValidFast("Ps_Id"))
				{
					queryBuilder.Append(isNext ? ", " : "");
					queryBuilder.Append("[dbo].[Anrede].[Ps_Id]");
					isNext = true;
				}

				if (poco.GetIsValidFast("AN_Briefanrede"))
				{
					queryBuilder.Append(isNext ? ", " : "");
					queryBuilder.Append("[dbo].[Anrede].[AN_Briefanrede]");
					isNext = true;
				}

				if (poco.GetIsValidFast("AN_Adressanrede"))
				{
					queryBuilder.Append(isNext ? ", " : "");
					queryBuilder.Append("[dbo].[Anrede].[AN_Adressanrede]");
					isNext = true;
				}

				if (poco.GetIsValidFast("AN_Art"))
				{
					queryBuilder.Append(isNext ? ", " : "");
					queryBuilder.Append("[dbo].[Anrede].[AN_Art]");
					isNext = true;
				}

				if (poco.GetIsValidFast("AN_Anredeschluessel"))
				{
					queryBuilder.Append(isNext ? ", " : "");
					queryBuilder.Append("[dbo].[Anrede].[AN_Anredeschluessel]");
					isNext = true;
				}

				
				// OUTPUT INTO comes between the column list and VALUES, as T-SQL requires for
				// INSERT. The inserted row lands in the same @tmpTab the update would have used.
				queryBuilder.Append(") OUTPUT ");
				queryBuilder.Append("Inserted.[AN_Id] AS [AN_Id]");
				queryBuilder.Append(",Inserted.[Ps_Id] AS [Ps_Id]");
				queryBuilder.Append(",Inserted.[AN_Briefanrede] AS [AN_Briefanrede]");
				queryBuilder.Append(",Inserted.[AN_Adressanrede] AS [AN_Adressanrede]");
				queryBuilder.Append(",Inserted.[AN_Art] AS [AN_Art]");
				queryBuilder.Append(",Inserted.[AN_Anredeschluessel] AS [AN_Anredeschluessel]");
				queryBuilder.Append(",Inserted.[RowVersion] AS [RowVersion]");
				
				queryBuilder.Append(" INTO @tmpTab ");

				queryBuilder.Append("VALUES (");

				isNext = false;

				if (poco.GetIsValidFast("AN_Id"))
				{
					queryBuilder.Append(isNext ? ", " : "");
					queryBuilder.Append("@AN_Id");
					isNext = true;
				}

				if (poco.GetIsValidFast("Ps_Id"))
				{
					queryBuilder.Append(isNext ? ", " : "");
					queryBuilder.Append("@Ps_Id");
					isNext = true;
				}

				if (poco.GetIsValidFast("AN_Briefanrede"))
				{
					queryBuilder.Append(isNext ? ", " : "");
					queryBuilder.Append("@AN_Briefanrede");
					isNext = true;
				}

				if (poco.GetIsValidFast("AN_Adressanrede"))
				{
					queryBuilder.Append(isNext ? ", " : "");
					queryBuilder.Append("@AN_Adressanrede");
					isNext = true;
				}

				if (poco.GetIsValidFast("AN_Art"))
				{
					queryBuilder.Append(isNext ? ", " : "");
					queryBuilder.Append("@AN_Art");
					isNext = true;
				}

				if (poco.GetIsValidFast("AN_Anredeschluessel"))
				{
					queryBuilder.Append(isNext ? ", " : "");
					queryBuilder.Append("@AN_Anredeschluessel");
					isNext = true;
				}

				queryBuilder.Append("); ");
				// Whichever of the update or the insert ran, this SELECT returns its row. When
				// neither ran it returns an empty result.
				queryBuilder.Append("SELECT * FROM @tmpTab;");
				
			}

			// prepare the command

			List<DbParameter> parameters = new List<DbParameter>();

			
			// Parameters are created under the same validity checks as the placeholders in the
			// text. Every name used above therefore exists in the command, and no unused parameter
			// is added.
			if (poco.GetIsValidFast("AN_Id"))
			{
				parameters.Add(connection.CreateParameter("@AN_Id", DbType.Int32, 4, 10, 0));
			}
			
			if (poco.GetIsValidFast("Ps_Id"))
			{
				parameters.Add(connection.CreateParameter("@Ps_Id", DbType.Int32, 4, 10, 0));
			}
			
			if (poco.GetIsValidFast("AN_Briefanrede"))
			{
				parameters.Add(connection.CreateParameter("@AN_Briefanrede", DbType.String, 255, 0, 0));
			}
			
			if (poco.GetIsValidFast("AN_Adressanrede"))
			{
				parameters.Add(connection.CreateParameter("@AN_Adressanrede", DbType.String, 255, 0, 0));
			}
			
			if (poco.GetIsValidFast("AN_Art"))
			{
				parameters.Add(connection.CreateParameter("@AN_Art", DbType.Int16, 2, 5, 0));
			}
			
			if (poco.GetIsValidFast("AN_Anredeschluessel"))
			{
				parameters.Add(connection.CreateParameter("@AN_Anredeschluessel", DbType.Int32, 4, 10, 0));
			}
			
			if (poco.GetIsValidFast("RowVersion"))
			{
				parameters.Add(connection.CreateParameter("@RowVersion", DbType.Binary, 8, 0, 0));
			}
			
			
			// The command carries the parameters without values. InsertOrUpdatePreparedAnrede
			// binds the values after preparing it.
			return connection.CreateCommand(queryBuilder.ToString(), CommandType.Text, parameters.ToArray());
		}






		#endregion

		#region InsertOrUpdateAnrede





		/// <summary>Persists a poco for insert or update</summary>
		/// <param name="poco">the object to update</param>
		/// <returns>the persisted object</returns>
		/// <remarks>Please note: The actual number of updated records may differ depending on the number of records for cascading deletions</remarks>
		public AnredePoco InsertOrUpdateAnrede(AnredePoco poco)
		{
			// The single poco goes through the batch path on a fresh connection. FirstOrDefault
			// gives null when the server returned no row, such as when a stored row has a newer
			// RowVersion.
			return InsertOrUpdatePreparedAnrede(poco.AsEnumerable()).FirstOrDefault();
		}

		/// <summary>Persists a poco for insert or update</summary>
		/// <param name="connection">the current database connection</param>
		/// <param name="poco">the object to update</param>
		/// <returns>the persisted object</returns>
		/// <remarks>Please note: The actual number of updated records may differ depending on the number of records for cascading deletions</remarks>
		public AnredePoco InsertOrUpdateAnrede(IDatabaseConnection connection, AnredePoco poco)
		{
			// Same as the overload above, but it runs on the caller's connection.
			return InsertOrUpdatePreparedAnrede(connection, poco.AsEnumerable()).FirstOrDefault();
		}




		/// <summary>Persists one or more pocos for insert or update</summary>
		/// <param name="pocos">the objects to update</param>
		/// <returns>the persisted objects</returns>
		/// <remarks>Please note: The actual number of updated records may differ depending on the number of records for cascading deletions</remarks>
		public IEnumerable<AnredePoco> InsertOrUpdatePreparedAnrede(IEnumerable<AnredePoco> pocos)
		{
			// The connection lives only for this using block.
			using (var connection = DatabaseConnectionsManager.CreateConnection())
			{
				// ToList forces the lazy iterator to run completely while the connection is still
				// open. Without it, enumeration would start after the connection had been
				// disposed.
				return InsertOrUpdatePreparedAnrede(connection, pocos).ToList();
			}
		}

		/// <summary>Persists one or more pocos for insert or update</summary>
		/// <param name="connection">the current database connection</param>
		/// <param name="pocos">the objects to update</param>
		/// <returns>the persisted objects</returns>
		/// <remarks>Please note: The actual number of updated records may differ depending on the number of records for cascading deletions</remarks>
		public IEnumerable<AnredePoco> InsertOrUpdatePreparedAnrede(IDatabaseConnection connection, IEnumerable<AnredePoco> pocos)
		{
			// The command is built from each poco's own valid properties, so no row reuses another
			// row's values.
			IDatabaseCommand preparedCommand = null;

			try
			{
				// This is an iterator: nothing runs against the database until the caller
				// enumerates, and the command is disposed when enumeration ends or is
				// abandoned.
				foreach(var p in pocos)
				{
					// A new command is built for every poco, so the previous one is disposed
					// before it is replaced. The finally block disposes the last one.
					if (preparedCommand != null)
					{
						preparedCommand.Dispose();
					}
					// Building from p means the text and parameters match exactly the properties
					// this poco has valid.
					preparedCommand = CreateInsertOrUpdateCommand(connection, p);
					// The command is prepared before any value is bound. Values are then set by
					// parameter name through the command's indexer.
					preparedCommand.Prepare();



					// Values are bound only for valid properties, using the same checks that
					// created the parameters, so the indexer never addresses a parameter that does
					// not exist.
					if (p.GetIsValidFast("AN_Id"))
					{
						preparedCommand["@AN_Id"] = p.AN_Id;
					}
					
					if (p.GetIsValidFast("Ps_Id"))
					{
						preparedCommand["@Ps_Id"] = p.Ps_Id;
					}
					
					if (p.GetIsValidFast("AN_Briefanrede"))
					{
						preparedCommand["@AN_Briefanrede"] = p.AN_Briefanrede;
					}
					
					if (p.GetIsValidFast("AN_Adressanrede"))
					{
						preparedCommand["@AN_Adressanrede"] = p.AN_Adressanrede;
					}
					
					if (p.GetIsValidFast("AN_Art"))
					{
						preparedCommand["@AN_Art"] = p.AN_Art;
					}
					
					if (p.GetIsValidFast("AN_Anredeschluessel"))
					{
						preparedCommand["@AN_Anredeschluessel"] = p.AN_Anredeschluessel;
					}
					
					if (p.GetIsValidFast("RowVersion"))
					{
						preparedCommand["@RowVersion"] = p.RowVersion;
					}



					// The reader holds the rows from the trailing SELECT on @tmpTab: one row per
					// written record, or none.
					using (var reader = connection.ExecuteReader(preparedCommand))
					{
						// The rows are turned into AnredePoco objects and collected into a list
						// before the first one is yielded back to the caller.
						foreach (var result in GetAll<AnredePoco>(reader, IsAnrede, CreateNewAnredePoco).ToList())
						{
							yield return result;
						}
					}
				}
			}
			finally
			{
				// This runs whether enumeration finishes, throws or is stopped early, so the last
				// command built is always released.
				if (preparedCommand != null)
				{
					preparedCommand.Dispose();
				}
			}
		}
		#endregion



		#region DeleteAnrede

		/// <summary>Persists one or more pocos for delete</summary>
		/// <param name="pocos">the objects to delete</param>
		/// <remarks>Please note: The actual number of updated records may differ depending on the number of records for cascading deletions</remarks>
		public void DeletePreparedAnrede(IEnumerable<AnredePoco> pocos)
		{
			using (var connection = DatabaseConnectionsManager.CreateConnection())
			{
				DeletePreparedAnrede(connection, pocos);
			}
		}

		/// <summary>Persists one or more pocos for delete</summary>
		/// <param name="connection">the current database connection</param>
		/// <param name="pocos">the objects to delete</param>
		/// <remarks>Please note: The actual number of updated records may differ depending on the number of records for cascading deletions</remarks>
		public void DeletePreparedAnrede(IDatabaseConnection connection, IEnumerable<AnredePoco> pocos)
		{
			// Deletion matches on AN_Id alone. There is no RowVersion condition here, unlike the
			// insert-or-update path.
			string queryText = @"DELETE FROM [dbo].[Anrede]  
                           WHERE [dbo].[Anrede].[AN_Id] = @AN_Id
                            ";
			// The single parameter is created once and shared by every poco's execution.
			var parameters = new DbParameter[] { connection.CreateParameter("@AN_Id", DbType.Int32, 4, 10, 0) };

			// Unlike insert-or-update, the text is the same for every poco, so one prepared
			// command serves the whole sequence.
			using (var preparedCommand = connection.CreateCommand(queryText, CommandType.Text, parameters))
			{
				preparedCommand.Prepare();

				// Each poco's AN_Id is bound in turn and the statement is executed on the same
				// command and connection.
				pocos.AllExecute(p =>
				{
					preparedCommand["@AN_Id"] = p.AN_Id;
					connection.ExecuteNonQuery(preparedCommand);
				});
			}
		}

		#endregion



		#region GetLookupIdAnrede

		/// <summary>
		/// Gets the lookupid for the formatas tring
		/// </summary>
		/// <param name="startTransaction">start a new transaction or not</param>
		/// <returns>the lookup id</returns>
		public int? GetLookupIdAnrede(bool startTransaction)
		{
			// Opens its own connection for the lookup and disposes it after the call returns.
			using (var connection = DatabaseConnectionsManager.CreateConnection())
			{
				return GetLookupIdAnrede(connection, startTransaction);
			}
		}

		/// <summary>
		/// Gets the lookupid for the formatas tring
		/// </summary>
		/// <param name="connection">the current database connection</param>
		/// <param name="startTransaction">start a new transaction or not</param>
		/// <returns>the lookup id or null</returns>
		public int? GetLookupIdAnrede(IDatabaseConnection connection, bool startTransaction)
		{
			// Delegates to the shared GetLookupId helper with the fixed table name "Anrede". The
			// startTransaction flag is passed through unchanged, and the result may be null.
			return GetLookupId(connection, "Anrede", startTransaction);
		}





	
		/// <summary>Join</summary>
        protected virtual string RE_NotizArtJoin
		{
			get
			{
				// The base implementation adds no join text. Subclasses can override this to
				// supply one.
				return string.Empty;
			}
		}

        /// <summary>Returns the orderBy statement to update</summary>
        protected virtual string GetRE_NotizArtOrderBy(string orderBy)
        {
            // Returns the given ordering unchanged. This is an override point for subclasses that
            // need to adjust it.
            return orderBy;
        }

        /// <summary>
        /// Creates a new instance of NotizArtPoco from the given database reader and the current position
        /// </summary>
        /// <returns>a new instance of NotizArtPoco or throws an exception</returns>
        protected NotizArtPoco CreateNewRE_NotizArtPoco(DbDataReader dbDataReader)
        {
            // Reads all seven columns by name at the reader's current row, so column order does
            // not matter here, but every column must be present in the result.
            return new NotizArtPoco()
            {
                idNotizArt = dbDataReader.GetInt32("idNotizArt"),
                NotizObjekt = dbDataReader.GetInt32("NotizObjekt"),
                NotizArt = dbDataReader.GetString("NotizArt"),
                NotizDefault = dbDataReader.GetString("NotizDefault"),
                Datum = dbDataReader.GetDateTime("Datum"),
                Mitarbeiter = dbDataReader.GetInt32("Mitarbeiter"),
                RowVersion = dbDataReader.GetBinary("RowVersion"),
            };
        }

        /// <summary>
        /// Creates a new instance of NotizArtPoco from the given database reader and the current position
        /// exactly like CreateNewRE_NotizArtPoco but using a template for each property to read
        /// </summary>
        /// <param name="dbDataReader">tthe current reader</param>
        /// <param name="template">the template, containing the valid properties</param>
        /// <returns>a new instance of NotizArtPoco or throws an exception</returns>
        protected NotizArtPoco CreateNewRE_NotizArtPocoByTemplate(DbDataReader dbDataReader, NotizArtPoco template)
        {
            // A missing template, or one without ValidProperties, falls back to reading every
            // column.
            if (template == null || template.ValidProperties == null)
            {
                return CreateNewRE_NotizArtPoco(dbDataReader);
            }

            // Only columns marked valid in the template are read. The other properties keep the
            // values a new NotizArtPoco starts with, so the select must include at least the valid
            // columns.
            var result = new NotizArtPoco();

			if (template.GetIsValidFast("idNotizArt"))
			{
				result.idNotizArt = dbDataReader.GetInt32("idNotizArt");
			}

			if (template.GetIsValidFast("NotizObjekt"))
			{
				result.NotizObjekt = dbDataReader.GetInt32("NotizObjekt");
			}

			if (template.GetIsValidFast("NotizArt"))
			{
				result.NotizArt = dbDataReader.GetString("NotizArt");
			}

			if (template.GetIsValidFast("NotizDefault"))
			{
				result.NotizDefault = dbDataReader.GetString("NotizDefault");
			}

			if (template.GetIsValidFast("Datum"))
			{
				result.Datum = dbDataReader.GetDateTime("Datum");
			}

			if (template.GetIsValidFast("Mitarbeiter"))
			{
				result.Mitarbeiter = dbDataReader.GetInt32("Mitarbeiter");
			}

			if (template.GetIsValidFast("RowVersion"))
			{
				result.RowVersion = dbDataReader.GetBinary("RowVersion");
			}

            return result;
        }

        /// <summary>
        /// Generates the column list for the Select statement for the given template
        /// </summary>
        protected static string GetRE_NotizArtDefaulSqlColumsFromTemplate(NotizArtPoco template)
        {
            // With no template, or no ValidProperties, the full default column list is used, which
            // matches the full read in CreateNewRE_NotizArtPoco.
            if (template == null || template.ValidProperties == null)
            {
                return RE_NotizArtDefaulSqlColums;
            }

            // Each valid column is appended as table-qualified and followed by a comma. The final
            // comma is removed below.
            var result = new StringBuilder();
            var tableName = RE_NotizArtTableName;

			if (template.GetIsValidFast("idNotizArt"))
			{
				result.AppendFormat("{0}.[{1}],", tableName, "idNotizArt");
			}

			if (template.GetIsValidFast("NotizObjekt"))
			{
				result.AppendFormat("{0}.[{1}],", tableName, "NotizObjekt");
			}

			if (template.GetIsValidFast("NotizArt"))
			{
				result.AppendFormat("{0}.[{1}],", tableName, "NotizArt");
			}

			if (template.GetIsValidFast("NotizDefault"))
			{
				result.AppendFormat("{0}.[{1}],", tableName, "NotizDefault");
			}

			if (template.GetIsValidFast("Datum"))
			{
				result.AppendFormat("{0}.[{1}],", tableName, "Datum");
			}

			if (template.GetIsValidFast("Mitarbeiter"))
			{
				result.AppendFormat("{0}.[{1}],", tableName, "Mitarbeiter");
			}

			if (template.GetIsValidFast("RowVersion"))
			{
				result.AppendFormat("{0}.[{1}],", tableName, "RowVersion");
			}

            // Example: with only idNotizArt and Datum valid, the builder holds
            // T.[idNotizArt],T.[Datum], with a trailing comma, where T is RE_NotizArtTableName.
            // The comma is then removed. With no valid columns the result is an empty string.
            var tmp = result.ToString().Trim();
            if (tmp.Length > 0 && tmp.EndsWith(","))
            {
                tmp = tmp.Remove(tmp.Length - 1);
            }
            return tmp;
        }

        /// <summary>
        /// Test if the datareader follows the naming convention for the specified poco and select statement in exactly the correct order
        /// </summary>
        protected static bool IsRE_NotizArt(DbDataReader dbDataReader)
        {
            // The reader must have at least seven columns (6 < FieldCount), and the first seven
            // must carry these names in exactly this order. Extra columns after the seventh are
            // allowed.
            return 
                6 < dbDataReader.FieldCount &&
                dbDataReader.GetName(0) == "idNotizArt" &&
                dbDataReader.GetName(1) == "NotizObjekt" &&
                dbDataReader.GetName(2) == "NotizArt" &&
                dbDataReader.GetName(3) == "NotizDefault" &&
                dbDataReader.GetName(4) == "Datum" &&
                dbDataReader.GetName(5) == "Mitarbeiter" &&
                dbDataReader.GetName(6) == "RowVersion";
        }

        #region Watcher for NotizArt

        /// <summary>Creates a preconfigured Watcher for IDs of the NotizArt table</summary>
        public WatcherBase<NotizArtPoco> CreateNotizArtWatcher()
        {
            // Each call creates a new watcher. It uses the full-row reader method to turn rows
            // into NotizArtPoco objects.
            return new NotizArtWatcher(ServiceLocator, CreateNewRE_NotizArtPoco);
        }

        #endregion
		private string GeneratePermissionSqlRE_NotizArt()
		{
			// Returns an empty string, so no permission text is added for this table.
			return string.Empty;
		}

 
		#endregion

		#region Spezifische Methods, Queries und Changemonitore

        #region Template poco declarations AnredePoco
        #region Template poco declarations NotizArtPoco

        /// <summary>
        /// Gets the information about the [RE_NotizArt]-Table
        /// </summary>
        public IDatabaseTableColumnInformation GetRE_NotizArtDatabaseTableColumnInformation
        {
            get
            {
                // The metadata is built on the first read and cached in the field, and later reads
                // return the same instance.
                if (_RE_NotizArtDatabaseTableColumnInformation == null)
                {
                    _RE_NotizArtDatabaseTableColumnInformation = new DatabaseTableColumnInformation();
                    _RE_NotizArtDatabaseTableColumnInformation.TableName = RE_NotizArtTableName;
                    // Keys are the bare column names and ColumnName holds the bracketed form.
                    // NotizDefault is the only column marked nullable.
                    _RE_NotizArtDatabaseTableColumnInformation.Columns.Add("idNotizArt", new DatabaseColumnInformation() {ColumnName = "[idNotizArt]", DataType = DbType.Int32, IsNullable = false, SqlDataType = SqlDbType.Int });
                    _RE_NotizArtDatabaseTableColumnInformation.Columns.Add("NotizObjekt", new DatabaseColumnInformation() {ColumnName = "[NotizObjekt]", DataType = DbType.Int32, IsNullable = false, SqlDataType = SqlDbType.Int });
                    _RE_NotizArtDatabaseTableColumnInformation.Columns.Add("NotizArt", new DatabaseColumnInformation() {ColumnName = "[NotizArt]", DataType = DbType.String, IsNullable = false, SqlDataType = SqlDbType.VarChar });
                    _RE_NotizArtDatabaseTableColumnInformation.Columns.Add("NotizDefault", new DatabaseColumnInformation() {ColumnName = "[NotizDefault]", DataType = DbType.String, IsNullable = true, SqlDataType = SqlDbType.VarChar });
                    _RE_NotizArtDatabaseTableColumnInformation.Columns.Add("Datum", new DatabaseColumnInformation() {ColumnName = "[Datum]", DataType = DbType.DateTime, IsNullable = false, SqlDataType = SqlDbType.DateTime });
                    _RE_NotizArtDatabaseTableColumnInformation.Columns.Add("Mitarbeiter", new DatabaseColumnInformation() {ColumnName = "[Mitarbeiter]", DataType = DbType.Int32, IsNullable = false, SqlDataType = SqlDbType.Int });
                    // RowVersion is mapped to DbType.Binary on the client side and to
                    // SqlDbType.Timestamp on the server side.
                    _RE_NotizArtDatabaseTableColumnInformation.Columns.Add("RowVersion", new DatabaseColumnInformation() {ColumnName = "[RowVersion]", DataType = DbType.Binary, IsNullable = false, SqlDataType = SqlDbType.Timestamp });
                }
                return _RE_NotizArtDatabaseTableColumnInformation;
            }
        }

        #endregion
        #endregion

		#endregion
	}
}
