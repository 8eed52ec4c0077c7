using System;
using System.Linq;
using System.Collections.Generic;
using System.ServiceModel;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Text;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Pelriro.Server.Core.DataLayerInterfaces;
using Daltetec.Pelriro.Server.Core.DataLayerInterfaces.DataAccess;

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
	#region Imports

	using Daltetec.Pelriro.Shared.Core.Allgemein;
	using Daltetec.Framework.Server.Core.Infrastructure;
	using Daltetec.Framework.Shared.Core.AccessControl;
	using Daltetec.Framework.Shared.Core.BasicServices;
	using Daltetec.Framework.Shared.Core.Entities;
	using Daltetec.Framework.Shared.Core.SharedFunctions;

	#endregion



	/// <summary>
	/// Basisklasse für die Datenbankzugriffe
	/// </summary>
	/// <remarks>
	/// In dieser Klasse stehen alle generell für die Datenbankzugriffen notwendigen Funktionen zur verfügung
    /// </remarks>

	public abstract partial class PelriroAllgemeinDataLayerBase
	{
		#region Fremdschlüsselabfragen

		/// <summary>
		/// Liest alle BankAdresse Datensätze mit einer gegebenen fiBank aus der Datenbank
		/// </summary>
		/// <param name="connection">Zu verwendende Verbindung</param>
		/// <param name="fiBank">fiBank</param>
		/// <returns><see cref="IEnumerable{BankAdressePoco}"/></returns>
		public IEnumerable<BankAdressePoco> GetAllBankAdresseByBankId(IDatabaseConnection connection, int fiBank)
		{
			// Errors go through ExceptionManager, which falls back to an empty sequence, so an
			// empty result can mean either no rows or a failure.
			return ExceptionManager.Process(() =>
			{
                string permissionSql = GeneratePermissionSqltBank_Adresse();
                string orderByStatement = GettBank_AdresseOrderBy("");
				// The permission fragment is appended right after the fiBank condition, so it must
				// start with its own connector or be empty. ORDER BY is only added when a sort
				// expression exists.
				string sql = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}",
										  tBank_AdresseDefaulSqlColums,
										  tBank_AdresseTableName,
										  tBank_AdresseJoin,
										  " WHERE ",
										  "[dbo].[tBank_Adresse].[fiBank] = @fiBank",
										  permissionSql ,
										  string.IsNullOrEmpty(orderByStatement) ? "" : " ORDER BY ",
										  orderByStatement);
			    var parameters = new []{connection.CreateParameter("@fiBank", () => fiBank, DbType.Int32, 4, 10, 0)};

				using (var dbDataReader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default, parameters))
                {
                    // The rows are materialised with ToList before the reader is disposed; a lazy
                    // sequence would outlive the reader.
                    return GetAll(dbDataReader,
                                  IstBank_Adresse,
                                  CreateNewtBank_AdressePoco)
                           .ToList();
                }
			}, 
            Enumerable.Empty<BankAdressePoco>());
		}

        /// <summary>
		/// Liest alle BankAdresse Datensätze mit einer gegebenen fiBank aus der Datenbank als Streamobjekt
		/// </summary>
		/// <param name="fiBank">fiBank</param>
		/// <param name="extendedDataAction">extendedDataAction</param>
		/// <param name="extendedDataContext">extendedDataContext</param>
		/// <returns>Stream</returns>
		public Stream GetAllBankAdresseByBankIdAsStream( int fiBank, Action<object, object> extendedDataAction = null, object extendedDataContext = null )
		{
			return ExceptionManager.Process(() =>
			{
                string permissionSql = GeneratePermissionSqltBank_Adresse();
                string orderByStatement = GettBank_AdresseOrderBy("");
				// The batch first counts the matching rows and then selects them, so the stream
				// can announce the total before sending data. The count does not use the join or
				// ORDER BY, but it does use the same filter and permissions. FAST 100 asks the
				// optimizer to deliver the first rows quickly.
				string sql = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; " +
                                          "SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}",
										  tBank_AdresseTableName,
										  tBank_AdresseDefaulSqlColums,
										  tBank_AdresseJoin,
										  " WHERE ",
										  "[dbo].[tBank_Adresse].[fiBank] = @fiBank",
										  permissionSql ,
										  string.IsNullOrEmpty(orderByStatement) ? "" : " ORDER BY ",
										  orderByStatement,
                                          " OPTION (FAST 100)");
				
				var serializePocoStream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
			
				serializePocoStream.Initialize( 
					sql,
					CommandType.Text,
                    CommandBehavior.Default,
					connection =>
					{
					    // Parameters are made by a factory for each connection the stream opens,
					    // because the stream runs its query later on a connection of its own.
					    return new[] { connection.CreateParameter("@fiBank", () => fiBank, DbType.Int32, 4, 10, 0)};
					},
					CreateNewtBank_AdressePoco,
				    extendedDataAction,
					extendedDataContext);
				// Returns null when setup fails, because that is the ExceptionManager fallback.
				return serializePocoStream;
			}, 
			null);
		}
		#endregion

		



		#region Insert oder Update

		/// <summary>
		/// Erstellt das InsertOrUpdateCommand
		/// </summary>
		/// <param name="connection">Aktuelle Verbindung</param>
		/// <param name="poco">Objekt welches eingefügt wird</param>
		/// <returns>InsertOrUpdate Command</returns>
		private static IDatabaseCommand CreateInsertOrUpdateCommand(IDatabaseConnection connection, BankAdressePoco poco)
		{
			var sb = new StringBuilder();
			// One flag tracks whether a column was already written, so later ones get a leading
			// comma; it is reset before each list because every SELECT, SET, column and VALUES
			// list starts fresh.
			bool first = false;

			sb.Append("DECLARE @tmpTab table(");
			sb.Append("[fiBank] int");
			sb.Append(",[diAdrTyp] int");
			sb.Append(",[fiAdresse] int");
			sb.Append(",[RowVersion] binary(8)");
			sb.Append("); ");

			// MERGE needs SQL Server 2008 (major version 10) or later; older servers take the
			// UPDATE-then-conditional-INSERT branch below, which reaches the same result in two
			// statements.
			var isMinimumSqlServer2008 = connection.GetDatabaseVersion().Major >= 10;

			if (isMinimumSqlServer2008)
			{
				sb.Append("MERGE [dbo].[tBank_Adresse] ");
				sb.Append("USING (SELECT ");

				// Only properties marked valid on the poco enter the statement and get a
				// parameter, so the SQL text depends on which fields are set.
				if (poco.GetIsValidFast("fiBank"))
				{
					sb.Append(first ? ", " : "");
					sb.Append("@fiBank AS [fiBank]");
					first = true;
				}
				if (poco.GetIsValidFast("diAdrTyp"))
				{
					sb.Append(first ? ", " : "");
					sb.Append("@diAdrTyp AS [diAdrTyp]");
					first = true;
				}
				if (poco.GetIsValidFast("fiAdresse"))
				{
					sb.Append(first ? ", " : "");
					sb.Append("@fiAdresse AS [fiAdresse]");
					first = true;
				}
				if (poco.GetIsValidFast("RowVersion"))
				{
					sb.Append(first ? ", " : "");
					sb.Append("@RowVersion AS [RowVersion]");
					first = true;
				}
				
				sb.Append(") [source] ");
				// The match key is diAdrTyp plus fiBank, the same pair the delete uses, so a bank
				// has at most one address row per address type in the eyes of this code.
				sb.Append(" ON [dbo].[tBank_Adresse].[diAdrTyp] = [source].[diAdrTyp]");
				sb.Append(" AND [dbo].[tBank_Adresse].[fiBank] = [source].[fiBank]");
				// Optimistic concurrency: the row is only updated when the stored RowVersion is
				// not newer than the one sent. A stale poco leaves the row untouched and no row is
				// returned for it.
				sb.Append(" WHEN MATCHED AND [dbo].[tBank_Adresse].[RowVersion] <= source.[RowVersion]");
				sb.Append(" THEN UPDATE SET ");

				first = false;
				// fiAdresse is the only column that is not part of the key, so it is the only
				// column an update can change.
				if (poco.GetIsValidFast("fiAdresse"))
				{
					sb.Append(first ? ", " : "");
					sb.Append("[fiAdresse] = source.[fiAdresse]");
					first = true;
				}
				
				sb.Append(" WHEN NOT MATCHED THEN INSERT(");

				first = false;
				if (poco.GetIsValidFast("fiBank"))
				{
					sb.Append(first ? ", " : "");
					sb.Append("[fiBank]");
					first = true;
				}
				if (poco.GetIsValidFast("diAdrTyp"))
				{
					sb.Append(first ? ", " : "");
					sb.Append("[diAdrTyp]");
					first = true;
				}
				if (poco.GetIsValidFast("fiAdresse"))
				{
					sb.Append(first ? ", " : "");
					sb.Append("[fiAdresse]");
					first = true;
				}
				sb.Append(") VALUES (");

				first = false;
				if (poco.GetIsValidFast("fiBank"))
				{
					sb.Append(first ? ", " : "");
					sb.Append("@fiBank");
					first = true;
				}
				if (poco.GetIsValidFast("diAdrTyp"))
				{
					sb.Append(first ? ", " : "");
					sb.Append("@diAdrTyp");
					first = true;
				}
				if (poco.GetIsValidFast("fiAdresse"))
				{
					sb.Append(first ? ", " : "");
					sb.Append("@fiAdresse");
					first = true;
				}
				
				sb.Append(") OUTPUT ");

				// On a matched update Inserted carries the new values; COALESCE falls back to
				// Deleted when Inserted is null. Output goes through @tmpTab so the result is
				// returned by a separate SELECT.
				sb.Append("COALESCE(Inserted.[fiBank], Deleted.[fiBank]) AS [fiBank]");
				sb.Append(",COALESCE(Inserted.[diAdrTyp], Deleted.[diAdrTyp]) AS [diAdrTyp]");
				sb.Append(",COALESCE(Inserted.[fiAdresse], Deleted.[fiAdresse]) AS [fiAdresse]");
				// RowVersion is read back from the output so the returned poco carries the value
				// the server assigned, ready for the next concurrency check.
				sb.Append(",COALESCE(Inserted.[RowVersion], Deleted.[RowVersion]) AS [RowVersion]");

				sb.Append(" INTO @tmpTab; ");
				sb.Append("SELECT * FROM @tmpTab; ");
			}
			else
			{
				sb.Append(" UPDATE [dbo].[tBank_Adresse] SET ");
				
				first = false;
				if (poco.GetIsValidFast("fiAdresse"))
				{
					sb.Append(first ? ", " : "");
					sb.Append("[dbo].[tBank_Adresse].[fiAdresse] = @fiAdresse");
					first = true;
				}
				sb.Append(" OUTPUT ");

				sb.Append("Inserted.[fiBank] AS [fiBank]");
				sb.Append(",Inserted.[diAdrTyp] AS [diAdrTyp]");
				sb.Append(",Inserted.[fiAdresse] AS [fiAdresse]");
				sb.Append(",Inserted.[RowVersion] AS [RowVersion]");

				// OUTPUT INTO the table variable collects the updated row; if the RowVersion
				// condition fails, @tmpTab stays empty.
				sb.Append(" INTO @tmpTab ");
				sb.Append(" WHERE [dbo].[tBank_Adresse].[diAdrTyp] = @diAdrTyp");
				sb.Append(" AND [dbo].[tBank_Adresse].[fiBank] = @fiBank");
				sb.Append(" AND [dbo].[tBank_Adresse].[RowVersion] <= @RowVersion");

				sb.Append("; ");
				// Insert only when nothing was updated and no row with this key exists at all. A
				// row that exists but has a newer RowVersion is neither updated nor duplicated.
				sb.Append(" IF 0 = (SELECT COUNT_BIG(*) FROM @tmpTab) ");
				sb.Append(" AND 0 = (SELECT COUNT_BIG(*) FROM [dbo].[tBank_Adresse] ");
				sb.Append(" WHERE [dbo].[tBank_Adresse].[diAdrTyp] = @diAdrTyp");
				sb.Append(" AND [dbo].[tBank_Adresse].[fiBank] = @fiBank");
				sb.Append(")");

				sb.Append("INSERT INTO [dbo].[tBank_Adresse](");
				
				first = false;
				if (poco.GetIsValidFast("fiBank"))
				{
					sb.Append(first ? ", " : "");
					sb.Append("[dbo].[tBank_Adresse].[fiBank]");
					first = true;
				}
				if (poco.GetIsValidFast("diAdrTyp"))
				{
					sb.Append(first ? ", " : "");
					sb.Append("[dbo].[tBank_Adresse].[diAdrTyp]");
					first = true;
				}
				if (poco.GetIsValidFast("fiAdresse"))
				{
					sb.Append(first ? ", " : "");
					sb.Append("[dbo].[tBank_Adresse].[fiAdresse]");
					first = true;
				}
				sb.Append(") OUTPUT ");


				sb.Append("Inserted.[fiBank] AS [fiBank]");
				sb.Append(",Inserted.[diAdrTyp] AS [diAdrTyp]");
				sb.Append(",Inserted.[fiAdresse] AS [fiAdresse]");
				sb.Append(",Inserted.[RowVersion] AS [RowVersion]");

				sb.Append(" INTO @tmpTab ");
				sb.Append("VALUES (");

				first = false;
				if (poco.GetIsValidFast("fiBank"))
				{
					sb.Append(first ? ", " : "");
					sb.Append("@fiBank");
					first = true;
				}
				if (poco.GetIsValidFast("diAdrTyp"))
				{
					sb.Append(first ? ", " : "");
					sb.Append("@diAdrTyp");
					first = true;
				}
				if (poco.GetIsValidFast("fiAdresse"))
				{
					sb.Append(first ? ", " : "");
					sb.Append("@fiAdresse");
					first = true;
				}

				sb.Append("); ");
				sb.Append("SELECT * FROM @tmpTab;");
			}

			// Parameters are created without values and follow the same validity checks as the SQL
			// text, so each placeholder has a matching parameter. Values are set for each poco
			// before execution.
			var parameters = new List<DbParameter>();

			if (poco.GetIsValidFast("fiBank"))
			{
				parameters.Add(connection.CreateParameter("@fiBank", DbType.Int32, 4, 10, 0));
			}
			if (poco.GetIsValidFast("diAdrTyp"))
			{
				parameters.Add(connection.CreateParameter("@diAdrTyp", DbType.Int32, 4, 10, 0));
			}
			if (poco.GetIsValidFast("fiAdresse"))
			{
				parameters.Add(connection.CreateParameter("@fiAdresse", DbType.Int32, 4, 10, 0));
			}
			if (poco.GetIsValidFast("RowVersion"))
			{
				parameters.Add(connection.CreateParameter("@RowVersion", DbType.Binary, 8, 0, 0));
			}

			return connection.CreateCommand(sb.ToString(), CommandType.Text, parameters.ToArray());
		}

		/// <summary>
		/// Erstellt einen Datensatz in der Datenbank, falls dieser noch nicht vorhanden ist,
		/// ansonsten wird ein vorhandener Datensatz upgedatet.
		/// </summary>
		/// <param name="poco">Einzufügendes Objekt</param>
		/// <returns>Eingefügtes Poco-Objekt</returns>
		public BankAdressePoco InsertOrUpdateBankAdresse(BankAdressePoco poco)
		{
			// Returns null when the statement produced no row, for example when the RowVersion
			// check rejected the update.
			return InsertOrUpdatePreparedBankAdresse(poco.AsEnumerable()).FirstOrDefault();
		}

		/// <summary>
		/// Erstellt einen Datensatz in der Datenbank, falls dieser noch nicht vorhanden ist,
		/// ansonsten wird ein vorhandener Datensatz upgedatet.
		/// </summary>
		/// <param name="connection">Zu verwendende Verbindung</param>
		/// <param name="poco">Einzufügendes Objekt</param>
		/// <returns>Eingefügtes Poco-Objekt</returns>
		public BankAdressePoco InsertOrUpdateBankAdresse(IDatabaseConnection connection, BankAdressePoco poco)
		{
			return InsertOrUpdatePreparedBankAdresse(connection, poco.AsEnumerable()).FirstOrDefault();
		}

		/// <summary>
		/// Erstellt mehrere Datensätz in der Datenbank, falls diese noch nicht vorhanden sind,
		/// ansonsten wird ein vorhandener Datensatz upgedatet.
		/// </summary>
		/// <param name="pocos">Einzufügende Objekte</param>
		/// <returns>Eingefügte Poco-Objekte</returns>
		public IEnumerable<BankAdressePoco> InsertOrUpdatePreparedBankAdresse(IEnumerable<BankAdressePoco> pocos)
		{
			using (var connection = this.DatabaseConnectionsManager.CreateConnection())
			{
				// ToList forces the lazy iterator to run completely while the connection is still
				// open; returning the iterator itself would run it after the using block has
				// disposed the connection.
				return InsertOrUpdatePreparedBankAdresse(connection, pocos).ToList();
			}
		}

		/// <summary>
		/// Erstellt mehrere Datensätz in der Datenbank, falls diese noch nicht vorhanden sind,
		/// ansonsten wird ein vorhandener Datensatz upgedatet.
		/// </summary>
		/// <param name="connection">Zu verwendende Verbindung</param>
		/// <param name="pocos">Einzufügende Objekte</param>
		/// <returns>Eingefügte Poco-Objekte</returns>
		public IEnumerable<BankAdressePoco> InsertOrUpdatePreparedBankAdresse(IDatabaseConnection connection, IEnumerable<BankAdressePoco> pocos)
		{
			// This method is an iterator, so nothing runs until the caller enumerates it, and the
			// finally block only disposes the command once enumeration finishes or is abandoned.
			IDatabaseCommand preparedCommand = null;

			try
			{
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

					if (poco.GetIsValidFast("fiBank"))
					{
						preparedCommand["@fiBank"] = poco.fiBank;
					}
					if (poco.GetIsValidFast("diAdrTyp"))
					{
						preparedCommand["@diAdrTyp"] = poco.diAdrTyp;
					}
					if (poco.GetIsValidFast("fiAdresse"))
					{
						preparedCommand["@fiAdresse"] = poco.fiAdresse;
					}
					if (poco.GetIsValidFast("RowVersion"))
					{
						preparedCommand["@RowVersion"] = poco.RowVersion;
					}
					using (var dbDataReader = connection.ExecuteReader(preparedCommand))
					{
						// Rows are buffered with ToList so the reader is closed before the caller
						// receives them and the next poco runs on the same connection.
						foreach (var item in GetAll(dbDataReader,
													IstBank_Adresse,
													CreateNewtBank_AdressePoco).ToList())
						{
							yield return item;
						}
					}
				}
			}
			finally
			{
				if (preparedCommand != null)
					preparedCommand.Dispose();
			}
		}
		#endregion

		#region Delete

		/// <summary>
		/// Löscht die BankAdresse Objekte geforderter Datensätze
		/// </summary>
		/// <param name="pocos">Aufgeteilte Objekte für die Primärschlüssel</param>
		public void DeletePreparedBankAdresse(IEnumerable<BankAdressePoco> pocos)
		{
			using (var connection = this.DatabaseConnectionsManager.CreateConnection())
			{
				DeletePreparedBankAdresse(connection, pocos);
			}
		}

		/// <summary>
		/// Löscht die BankAdresse Objekte geforderter Datensätze
		/// </summary>
		/// <param name="connection">Zu verwendende Verbindung</param>
		/// <param name="pocos">Aufgeteilte Objekte für die Primärschlüssel</param>
		public void DeletePreparedBankAdresse(IDatabaseConnection connection, IEnumerable<BankAdressePoco> pocos)
		{
			// Deletes by the same diAdrTyp and fiBank key that the insert-or-update matches on;
			// RowVersion is not checked here.
			const string sql = @"DELETE FROM [dbo].[tBank_Adresse]  
                           WHERE [dbo].[tBank_Adresse].[diAdrTyp] = @diAdrTyp
                             AND [dbo].[tBank_Adresse].[fiBank] = @fiBank
                            ";

			var parameters = new[]{
                                connection.CreateParameter("@fiBank", DbType.Int32, 4, 10, 0),
                                connection.CreateParameter("@diAdrTyp", DbType.Int32, 4, 10, 0),};

			using (var preparedCommand = connection.CreateCommand(sql, CommandType.Text, parameters))
			{
				preparedCommand.Prepare();

				// One statement runs per poco on a single prepared command. If one execution
				// fails, the deletes that already ran are not undone by this method.
				pocos.AllExecute(p =>
						{
							preparedCommand["@fiBank"] = p.fiBank;
							preparedCommand["@diAdrTyp"] = p.diAdrTyp;
							connection.ExecuteNonQuery(preparedCommand);
						});
			}
		}

		#endregion

		#region Standard Auswahlliste

		/// <summary>
		/// Liefert die LookupId für die Tabelle tBank_Adresse
		/// </summary>
		/// <param name="startTransaction">Gibt an, ob eine Transaktion gestartet werden soll</param>
		/// <returns>Ermittelte LookupId</returns>
		public int? GetLookupIdBankAdresse(bool startTransaction)
		{
			using (var connection = this.DatabaseConnectionsManager.CreateConnection())
			{
				return GetLookupIdBankAdresse(connection, startTransaction);
			}
		}

		/// <summary>
		/// Liefert die LookupId für die Tabelle tBank_Adresse
		/// </summary>
		/// <param name="connection">Zu verwendende Verbindung</param>
		/// <param name="startTransaction">Gibt an, ob eine Transaktion gestartet werden soll</param>
		/// <returns>Ermittelte LookupId</returns>
		public int? GetLookupIdBankAdresse(IDatabaseConnection connection, bool startTransaction)
		{
			return GetLookupId(connection, "tBank_Adresse", startTransaction);
		}
		#endregion

		#region tBank_Kommunikation

		protected virtual string tBank_KommunikationJoin { get { return ""; } }
		
		/// <summary>
		/// Gibt die konvertierte Orderbystatement der Tabelle dbo.tBank_Kommunikation zurück.
		/// </summary>
		/// <param name="orderBy">Sortierungen</param>
		/// <returns>Orderby-Statement</returns>
		protected virtual string GettBank_KommunikationOrderBy(string orderBy)
		{
			return orderBy;
		}

		/// <summary>
		/// Erstellt eine neue BankKommunikation Instanz anhand der übergebenen Datenbankreader-Instanz.
		/// </summary>
		/// <param name="dbDataReader">Datenbankreader, der die Datenbankabfrage enthält.</param>
		/// <returns>BankKommunikation Instanz</returns>
		protected BankKommunikationPoco CreateNewtBank_KommunikationPoco(DbDataReader dbDataReader)
		{
			// The column names here must match tBank_KommunikationDefaulSqlColums, because fields
			// are read by name.
			return new BankKommunikationPoco
            {
                flBank = dbDataReader.GetInt32("flBank"),
flKommunikation = dbDataReader.GetInt32("flKommunikation"),
RowVersion = dbDataReader.GetBinary("RowVersion"),
            };
		}

		/// <summary>
		/// Erstellt eine neue BankKommunikation Instanz anhand der in der Vorlage angegebenen Spalten.
		/// </summary>
		/// <param name="dbDataReader">Datenbankreader, der die Datenbankabfrage enthält.</param>
		/// <param name="template">BankKommunikation Vorlage</param>
		/// <returns>BankKommunikation Instanz</returns>
		protected BankKommunikationPoco CreateNewtBank_KommunikationPocoByTemplate(DbDataReader dbDataReader, BankKommunikationPoco template)
		{
			// Without a template, or without marked properties, every column is read, which
			// mirrors the column selection in GettBank_KommunikationDefaulSqlColumsFromTemplate.
			if (template != null && template.ValidProperties != null)
			{
				var poco = new BankKommunikationPoco();
				// Only the columns the template marks are read, matching the columns selected by
				// the template; reading any other column would fail because it is not in the
				// result.
				if (template.GetIsValidFast("flBank"))
                {
                    poco.flBank = dbDataReader.GetInt32("flBank");
                }
if (template.GetIsValidFast("flKommunikation"))
                {
                    poco.flKommunikation = dbDataReader.GetInt32("flKommunikation");
                }
if (template.GetIsValidFast("RowVersion"))
                {
                    poco.RowVersion = dbDataReader.GetBinary("RowVersion");
                }

				return poco;
			}
			else
			{
				return CreateNewtBank_KommunikationPoco(dbDataReader);
			}
		}
		
		/// <summary>
        /// Erstellt Daten-Select-Klausel für den SQL-Zugriff.
        /// </summary>
		/// <param name="template">BankKommunikation Vorlage</param>
		/// <returns>Select-Klausel</returns>
		protected static string GettBank_KommunikationDefaulSqlColumsFromTemplate(BankKommunikationPoco template)
		{
			if (template != null && template.ValidProperties != null)
			{
				var sqlFields = new System.Text.StringBuilder();
                var tableName = tBank_KommunikationTableName;
				if (template.GetIsValidFast("flBank"))
                {
                    sqlFields.AppendFormat(@"{0}.[{1}],", tableName, "flBank");
                }
if (template.GetIsValidFast("flKommunikation"))
                {
                    sqlFields.AppendFormat(@"{0}.[{1}],", tableName, "flKommunikation");
                }
if (template.GetIsValidFast("RowVersion"))
                {
                    sqlFields.AppendFormat(@"{0}.[{1}],", tableName, "RowVersion");
                }

				// Each column is written with a trailing comma, and the last comma is removed
				// here. If the template marks no columns, the result is empty and the SELECT has
				// no column list.
				var result = sqlFields.ToString().Trim();
				if (result.Length > 0 && result.EndsWith(","))
				{
					result = result.Remove(result.Length - 1);
				}
				return result;
			}
			else
			{
				return tBank_KommunikationDefaulSqlColums;
			}
		}

		/// <summary>
		/// Überprüft, ob der angegebene Datensatz Vorhandene Spalten auf dem angegebenen Index enthält. 
		/// </summary>
		/// <param name="dbDataReader">Datensatz</param>
		/// <returns>True: Spalten gefunden<br />
		/// False: Eine nicht vorhandene Spalte wurde angegeben.</returns>
        protected static bool IstBank_Kommunikation(DbDataReader dbDataReader)
        {
            // Checks the first three column names in order, so a reader with a different column
            // order is rejected even when the names are the same.
            return dbDataReader.FieldCount > 2
                    && dbDataReader.GetName(0) == "flBank"
                    && dbDataReader.GetName(1) == "flKommunikation"
                    && dbDataReader.GetName(2) == "RowVersion";
        }
        
		/// <summary>
        /// Erzeugt eine neue Instanz des BankKommunikation WatcherPocos.
        /// </summary>
        /// <returns>Neue WatcherPoco Instanz</returns>
		public WatcherBase<BankKommunikationPoco> CreateBankKommunikationWatcher()
		{
			return new BankKommunikationWatcher(ServiceLocator, CreateNewtBank_KommunikationPoco);
		}
		
		/// <summary>
        /// Stellt Informationen zur Datenbanktabelle tBank_Kommunikation bereit.
        /// </summary>
		public IDatabaseTableColumnInformation GettBank_KommunikationDatabaseTableColumnInformation
		{
			get
			{
				// Built lazily on first access and cached; access from several threads at once may
				// build it more than once.
				if (_tBank_KommunikationDatabaseTableColumnInformation == null)
				{
					_tBank_KommunikationDatabaseTableColumnInformation = new DatabaseTableColumnInformation();
					_tBank_KommunikationDatabaseTableColumnInformation.TableName = tBank_KommunikationTableName;
					_tBank_KommunikationDatabaseTableColumnInformation.Columns.Add("flBank", new DatabaseColumnInformation() { ColumnName = "[flBank]", DataType = DbType.Int32, IsNullable = false, SqlDataType = SqlDbType.Int });_tBank_KommunikationDatabaseTableColumnInformation.Columns.Add("flKommunikation", new DatabaseColumnInformation() { ColumnName = "[flKommunikation]", DataType = DbType.Int32, IsNullable = false, SqlDataType = SqlDbType.Int });_tBank_KommunikationDatabaseTableColumnInformation.Columns.Add("RowVersion", new DatabaseColumnInformation() { ColumnName = "[RowVersion]", DataType = DbType.Binary, IsNullable = false, SqlDataType = SqlDbType.Timestamp });
				}
				return _tBank_KommunikationDatabaseTableColumnInformation;
			}
		}

		/// <summary>
		/// Erstellt die Berechtigungsbedingung für die Tabelle tBank_Kommunikation.
		/// </summary>
		/// <returns>Berechtigungsbedingung</returns>
		private string GeneratePermissionSqltBank_Kommunikation()
		{
			return string.Empty;
		}

		
		#region FilterTemplate

		/// <summary>
        /// Erzeugt für den gegebenen Filter eine SQL-Bedingung.<br />
        /// Wird die angegebene Vorlage nicht unterstützt oder tritt ein ein Fehler beim erzeugen der Bedingung auf, so wird null zurückgegeben. 
        /// </summary>
        /// <remarks>
        /// Wird im angegebenen Filter eine nicht unterstützte Eigenschaft angegeben, so wird null zurückgegebnen. 
        /// </remarks>
        /// <param name="connection">Datenbankverbindung, außerhalb keiner Datenbankabfrage <see cref="DatabaseConnectionsManagerBase"/></param>
		/// <param name="filterTemplate">Filter-Vorlage mit abzufragenden Bedingungen</param>
		/// <param name="includePermissions">Gibt an, ob die Berechtigungsbedingungen eingebunden werden sollen</param>
		/// <returns>Erstellte Bedingung oder null, falls die Bedingung nicht erstellt werden konnte</returns>
        public DatabaseConditionResult GetBankKommunikationFilterCondition(IDatabaseConnection connection, BankKommunikationPoco filterTemplate, bool includePermissions = true)
        {
			// A template that does not implement IFilterConditions yields null, and the caller
			// then reads without a WHERE clause.
			if (filterTemplate == null)
			{
				return null;
			}

			var filter = filterTemplate as IFilterConditions;

			if (filter == null)
			{
				return null;
			}

            var dbCondition = DatabaseConditionCreator.CreateDatabaseCondition(filter.FilterConditions,
                                                                               GettBank_KommunikationDatabaseTableColumnInformation,
                                                                               connection,
                                                                               SetCustomConditionParameter);
            if (dbCondition == null)
            {
                return null;
            }
            // Filter errors are raised as a fault for the WCF client instead of falling back to an
            // unfiltered query.
            if (dbCondition.HasErrors)
            {
                throw dbCondition.Error.CreateFaultException();
            }

			if ( includePermissions )
			{
				var permissionSql = GeneratePermissionSqltBank_Kommunikation();
				// The permission SQL comes first and is joined with AND. When no filter condition
				// exists, the permission condition is used alone, or null when it is empty.
				if (!string.IsNullOrEmpty(dbCondition.Condition))
				{
					dbCondition.Condition = string.Format("{0}{1}{2}",
											   permissionSql,
											   string.IsNullOrEmpty(permissionSql) ? "" : " AND ",
											   dbCondition.Condition);
				}
				else
				{
					dbCondition.Condition =  string.IsNullOrEmpty(permissionSql) ? null : permissionSql;
				}
			}

            return dbCondition;
        }
		

		/// <summary>
        /// Liest alle vorhandenen Datensätze - so viele wie nach den in der Vorlage angegebenen Daten existieren - aus der Datenbank welche in der Vorlage angegeben wurden.
        /// </summary>
        /// <param name="template">BankKommunikation Vorlage</param>
        /// <returns>Vorhandenen BankKommunikation Datensätzen</returns>
		public IEnumerable<BankKommunikationPoco> GetBankKommunikationByTemplate(BankKommunikationPoco template)
		{
			return ExceptionManager.Process(() =>
			{
				using (var connection = this.DatabaseConnectionsManager.CreateConnection())
				{
					return GetBankKommunikationByTemplate(connection, template);
				}
			}, 
			Enumerable.Empty<BankKommunikationPoco>());
		}


		
		/// <summary>
        /// Liest alle vorhandenen Datensätze - so viele wie nach den in der Vorlage angegebenen Daten existieren - aus der Datenbank welche in der Vorlage angegeben wurden.
        /// </summary>
        /// <param name="connection">Zu Verwendende Verbindung</param>
        /// <param name="template">BankKommunikation Vorlage</param>
        /// <returns>Vorhandenen BankKommunikation Datensätzen</returns>
		public IEnumerable<BankKommunikationPoco> GetBankKommunikationByTemplate(IDatabaseConnection connection, BankKommunikationPoco template)
		{
			return ExceptionManager.Process(() =>
			{
                
				var filter = GetBankKommunikationFilterCondition(connection, template);

				// A null filter or an empty condition means no WHERE clause, so every row is
				// returned.
				var whereStatement = filter == null ? "" : String.IsNullOrEmpty(filter.Condition) ? "" : string.Format(" WHERE {0}", filter.Condition);
				string sql = string.Format("SELECT {0} FROM {1}{2}{3}",
											GettBank_KommunikationDefaulSqlColumsFromTemplate(template),
											tBank_KommunikationTableName,
                                            tBank_KommunikationJoin,
                                            whereStatement
											);

                // The filter's parameters must belong to the same connection, which is why the
                // filter was built with it.
                using (var dbDataReader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default, filter == null ? null : filter.DbParameter))
                {
                    return GetAllByTemplate(dbDataReader,
					                       template, 
										   CreateNewtBank_KommunikationPocoByTemplate)
							   .ToList();
                }
			}, 
			Enumerable.Empty<BankKommunikationPoco>());
		}
		#endregion
		#endregion
	}
}
