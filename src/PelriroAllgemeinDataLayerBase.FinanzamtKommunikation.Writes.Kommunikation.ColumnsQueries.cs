using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using Daltetec.Framework.Server.Core.Infrastructure;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Shared.Core.BasicServices;
using Daltetec.Pelriro.Server.Core.DataLayerInterfaces;

using Daltetec.Pelriro.Shared.Core.Allgemein;
using Daltetec.Pelriro.Shared.Core.OffenePosten;

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
	#region PelriroDataLayerBase
	/// <summary>
	/// Basisklasse mit Basisfunktionalität für den Datenzugriff.
	/// </summary>
	/// <remarks>
	/// Enthält Daten und Methoden, die für alle Tabellen des Moduls dieselbe Funktionalität haben.
	/// </remarks>
	public abstract partial class PelriroAllgemeinDataLayerBase
	{
		#region FinanzamtKommunikationPoco
       /// <summary>
       /// Der Pocoobjekt wird in die Datenbank eingefügt oder falls schon in der Datenbank, geupdatet.
       /// </summary>
       /// <param name="poco">Das zu validierende Poco-Objekt. Muss nicht null sein.</param>
       /// <returns>
       /// Liefert das eingefügte bzw. geupdatete Objektobjekt.
       /// </returns>
       public Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtKommunikationPoco InsertOrUpdateFinanzamtKommunikation(Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtKommunikationPoco poco)
       {
           // FirstOrDefault stops after the first returned row. The finally block of the iterator
           // still runs at that point and disposes the prepared command.
           return InsertOrUpdatePreparedFinanzamtKommunikation(poco.AsEnumerable()).FirstOrDefault();
       }

       /// <summary>
       /// Der Pocoobjekt wird in die Datenbank eingefügt oder falls schon in der Datenbank, geupdatet.
       /// </summary>
       /// <param name="connection">Die DB-Verbindung, die für die Methode verwendet werden soll</param>
       /// <param name="poco">Das zu validierende Poco-Objekt. Muss nicht null sein.</param>
       /// <returns>
       /// Liefert das eingefügte bzw. geupdatete Objektobjekt.
       /// </returns>
       public Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtKommunikationPoco InsertOrUpdateFinanzamtKommunikation(Daltetec.Framework.Server.Core.Infrastructure.DataAccess.IDatabaseConnection connection,  Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtKommunikationPoco poco)
       {
           return InsertOrUpdatePreparedFinanzamtKommunikation(connection, poco.AsEnumerable()).FirstOrDefault();
       }

		/// <summary>
		/// Die Pocoobjekte werden in die Datenbank eingefügt oder falls schon in der Datenbank, geupdatet.
		/// </summary>
		/// <param name="pocos">die zu verarbeitenden Pocos</param>
		/// <returns>
		/// Liefert die eingefügten bzw. geupdateten Objekte.
		/// </returns>
		public IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtKommunikationPoco> InsertOrUpdatePreparedFinanzamtKommunikation(IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtKommunikationPoco> pocos)
		{
			using (Daltetec.Framework.Server.Core.Infrastructure.DataAccess.IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
			{
				// ToList is required here. The iterator is lazy and would otherwise run only after
				// the using block has already disposed the connection.
				return InsertOrUpdatePreparedFinanzamtKommunikation(connection, pocos).ToList();
			}
		}		

		/// <summary>
		/// Die Pocoobjekte werden in die Datenbank eingefügt oder falls schon in der Datenbank, geupdatet.
		/// </summary>
		/// <param name="connection">Die DB-Verbindung, die für die Methode verwendet werden soll</param>
		/// <param name="pocos">die zu verarbeitenden Pocos</param>
		/// <returns>
		/// Liefert die eingefügten bzw. geupdateten Objekte.
		/// </returns>
		public IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtKommunikationPoco> InsertOrUpdatePreparedFinanzamtKommunikation(Daltetec.Framework.Server.Core.Infrastructure.DataAccess.IDatabaseConnection connection,  IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtKommunikationPoco> pocos)
		{
			// The command is built from each poco's own valid fields, so no row reuses another row's
			// values. An empty sequence never creates a command, so nothing is executed and nothing
			// is disposed.
			Daltetec.Framework.Server.Core.Infrastructure.DataAccess.IDatabaseCommand preparedCommand = null;
			try
			{
				// This method is an iterator, so no SQL runs until the caller enumerates the
				// result. The caller's connection must stay open for the whole enumeration.
				foreach(var poco in pocos)
				{
					if (preparedCommand != null)
					{
						preparedCommand.Dispose();
					}
					preparedCommand = CreateInsertOrUpdateCommand(connection, poco);
					preparedCommand.Prepare();
					// A parameter is assigned only when the poco marks that property as valid.
					if (poco.GetIsValidFast("flFinanzamt")) preparedCommand["@flFinanzamt"] = poco.flFinanzamt;
					if (poco.GetIsValidFast("flKommunikation")) preparedCommand["@flKommunikation"] = poco.flKommunikation;
					if (poco.GetIsValidFast("RowVersion")) preparedCommand["@RowVersion"] = poco.RowVersion;
					using (var reader = connection.ExecuteReader(preparedCommand))
					{
						// ToList reads every row of the result before the first yield. This lets
						// the reader be disposed before the next poco is executed on the same
						// connection.
						foreach(var newPoco in GetAll(
							reader,
							IstFinanzamt_Kommunikation,
							CreateNewtFinanzamt_KommunikationPoco).ToList())
						{
							yield return newPoco;
						}
					}
				}
			}
			finally
			{
				// This finally block runs on normal completion, on an exception, and when the
				// caller stops enumerating early.
				if (preparedCommand != null)
				{
					preparedCommand.Dispose();
				}
			}
		}

        /// <summary>
		/// Löscht die übergebenen Objekt aus der Tabelle
		/// </summary>
		/// <param name="pocos">die zu löschenden Pocoobjekte</param>
        public void DeletePreparedFinanzamtKommunikation(IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtKommunikationPoco> pocos)
        {
            using (Daltetec.Framework.Server.Core.Infrastructure.DataAccess.IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
            {
                DeletePreparedFinanzamtKommunikation(connection, pocos);
            }
        }

		/// <summary>
		/// Löscht die übergebenen Objekte aus der Tabelle
		/// </summary>
		/// <param name="connection">Die DB-Verbindung, die für die Methode verwendet werden soll</param>
		/// <param name="pocos">die zu löschenden Pocoobjekte</param>
        public void DeletePreparedFinanzamtKommunikation(Daltetec.Framework.Server.Core.Infrastructure.DataAccess.IDatabaseConnection connection,  IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtKommunikationPoco> pocos)
        {
            // Rows are matched on both link columns only. RowVersion is not part of the condition,
            // so a row is deleted whatever its current version.
            string sqlCommand = @"DELETE FROM [dbo].[tFinanzamt_Kommunikation]  
                           WHERE [dbo].[tFinanzamt_Kommunikation].[flFinanzamt] = @flFinanzamt
                             AND [dbo].[tFinanzamt_Kommunikation].[flKommunikation] = @flKommunikation
                            ";

            using (Daltetec.Framework.Server.Core.Infrastructure.DataAccess.IDatabaseCommand preparedCommand = connection.CreateCommand(sqlCommand, CommandType.Text,
                                connection.CreateParameter("@flFinanzamt", DbType.Int32, 4, 10, 0),
                                connection.CreateParameter("@flKommunikation", DbType.Int32, 4, 10, 0)
                                ))
            {
                // The command is prepared once and executed once per poco with new key values.
                // With an empty sequence it is prepared but never executed.
                preparedCommand.Prepare();

				pocos.AllExecute(p => 
				{
                        preparedCommand["@flFinanzamt"] = p.flFinanzamt;
                        preparedCommand["@flKommunikation"] = p.flKommunikation;
                        connection.ExecuteNonQuery(preparedCommand);
				});
            }
        }

       /// <summary>
       /// Liefert einen Schlüssel der dem aktuellen höchsten Eintrag der Tabelle 'tFinanzamt_Kommunikation' entspricht.
       /// </summary>
       /// <param name="startTransaction">Wird an die Schlüsselermittlung weitergereicht</param>
       /// <returns>Liefert einen Schlüssel der dem aktuellen höchsten Eintrag der Tabelle 'tFinanzamt_Kommunikation' entspricht.</returns>
       public int? GetLookupIdFinanzamtKommunikation(bool startTransaction)
       {
           // Each call opens its own connection. The reserved key comes from GetLookupId for this
           // table name, and startTransaction is passed on unchanged.
           using (Daltetec.Framework.Server.Core.Infrastructure.DataAccess.IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
           {
               return GetLookupIdFinanzamtKommunikation(connection, startTransaction);
           }
       }

       /// <summary>
       /// Liefert einen Schlüssel der dem aktuellen höchsten Eintrag der Tabelle 'tFinanzamt_Kommunikation' entspricht.
       /// </summary>
       /// <param name="connection">Die DB-Verbindung, die für die Methode verwendet werden soll</param>
       /// <param name="startTransaction">Wird an die Schlüsselermittlung weitergereicht</param>
       /// <returns>Liefert einen Schlüssel der dem aktuellen höchsten Eintrag der Tabelle 'tFinanzamt_Kommunikation' entspricht.</returns>
       public int? GetLookupIdFinanzamtKommunikation(Daltetec.Framework.Server.Core.Infrastructure.DataAccess.IDatabaseConnection connection, bool startTransaction)
       {
           return GetLookupId(connection, "tFinanzamt_Kommunikation", startTransaction);
       }

		#endregion
		/// <summary>
		/// Erweiterung um die Joins
		/// </summary>
		protected virtual string KommunikationJoin { get { return "";} }

		/// <summary>
		/// Vervollständigung der Order By Anweisung
		/// </summary>
		protected virtual string GetKommunikationOrderBy(string orderBy)
		{
			return orderBy;
		}


		#region KommunikationPoco

		/// <summary>
		/// This reads all six columns by name. It is used whenever no column template applies.
		/// </summary>
		protected Daltetec.Pelriro.Shared.Core.Allgemein.KommunikationPoco CreateNewKommunikationPoco(DbDataReader dbDataReader)
		{
		  return new Daltetec.Pelriro.Shared.Core.Allgemein.KommunikationPoco
                {
                    Km_Id = dbDataReader.GetInt32(@"Km_Id"), 
                    Kom_Mitt_Id = dbDataReader.GetInt32(@"Kom_Mitt_Id"), 
                    Km_Bemerkung = dbDataReader.GetString(@"Km_Bemerkung"), 
                    Km_Hauptflag = dbDataReader.GetInt16(@"Km_Hauptflag"), 
                    Km_Nummer = dbDataReader.GetString(@"Km_Nummer"), 
                    RowVersion = dbDataReader.GetBinary(@"RowVersion")
					};
		}

		/// <summary>
		/// erzeugt ein Poco-Objekt anhand einer Reader und einer Vorlage.
		/// </summary>
		/// <param name="dbDataReader">der DataReader welcher zum Laden der Daten als Quelle verwendet wird.</param>
		/// <param name="template">Die Vorlage, welche Spalten geladen werden müssen</param>
		/// <returns>
		///  Liefert das erzeugte Poco-Objekt.
		/// </returns>
		protected Daltetec.Pelriro.Shared.Core.Allgemein.KommunikationPoco CreateNewKommunikationPocoByTemplate(DbDataReader dbDataReader, Daltetec.Pelriro.Shared.Core.Allgemein.KommunikationPoco template)
		{
			// When the template is null, or lists no valid properties, a fully populated poco is
			// built instead. When a template is used, only the columns it marks are read, and the
			// rest of the result keeps its default values.
			if (template != null && template.ValidProperties != null)
			{
				var result = new Daltetec.Pelriro.Shared.Core.Allgemein.KommunikationPoco();
                if (template.GetIsValidFast("Km_Id")) result.Km_Id = dbDataReader.GetInt32(@"Km_Id"); 
                if (template.GetIsValidFast("Kom_Mitt_Id")) result.Kom_Mitt_Id = dbDataReader.GetInt32(@"Kom_Mitt_Id"); 
                if (template.GetIsValidFast("Km_Bemerkung")) result.Km_Bemerkung = dbDataReader.GetString(@"Km_Bemerkung"); 
                if (template.GetIsValidFast("Km_Hauptflag")) result.Km_Hauptflag = dbDataReader.GetInt16(@"Km_Hauptflag"); 
                if (template.GetIsValidFast("Km_Nummer")) result.Km_Nummer = dbDataReader.GetString(@"Km_Nummer"); 
                if (template.GetIsValidFast("RowVersion")) result.RowVersion = dbDataReader.GetBinary(@"RowVersion"); 

				return result;
			}
			return CreateNewKommunikationPoco(dbDataReader);
		}

		/// <summary>
		/// Erzeugt ein Sql-Statement anhand einer Template-Vorlage
		/// </summary>
		/// <param name="template">Datenobjekt mit zu ladenden Spalten</param>
		/// <returns>
		/// Die Spaltenliste für die SELECT-Anweisung.
		/// </returns>
		protected static string GetKommunikationDefaulSqlColumsFromTemplate(Daltetec.Pelriro.Shared.Core.Allgemein.KommunikationPoco template)
		{
			// This must select the same columns that CreateNewKommunikationPocoByTemplate reads
			// for the same template. Otherwise reading by column name would fail.
			if (template != null && template.ValidProperties != null)
			{
				var result = new StringBuilder();
				string tableName = KommunikationTableName;
				if (template.GetIsValidFast("Km_Id")) result.AppendFormat("{0}.[{1}],", tableName, "Km_Id");
				if (template.GetIsValidFast("Kom_Mitt_Id")) result.AppendFormat("{0}.[{1}],", tableName, "Kom_Mitt_Id");
				if (template.GetIsValidFast("Km_Bemerkung")) result.AppendFormat("{0}.[{1}],", tableName, "Km_Bemerkung");
				if (template.GetIsValidFast("Km_Hauptflag")) result.AppendFormat("{0}.[{1}],", tableName, "Km_Hauptflag");
				if (template.GetIsValidFast("Km_Nummer")) result.AppendFormat("{0}.[{1}],", tableName, "Km_Nummer");
				if (template.GetIsValidFast("RowVersion")) result.AppendFormat("{0}.[{1}],", tableName, "RowVersion");
				
                // Each column is appended with a trailing comma, and the last comma is removed
                // here. For example, a template with Km_Id and Km_Nummer gives
                // "<table>.[Km_Id],<table>.[Km_Nummer]".
                string resultString = result.ToString().Trim();
				if(resultString.Length > 0 && resultString.EndsWith(","))
				{
					resultString = resultString.Remove(resultString.Length - 1);
				}
				return resultString;
			}
			return KommunikationDefaulSqlColums;
		}

		/// <summary>
		/// Überprüft die Spalten eines ADO.NET-Datenreaders, ob es eine Datenzeile für die Tabelle Kommunikation oder die Definition einer Abfrage, die kompatibel ist. Kompatibel ist eine Abfrage, wenn sie mindestens dieselben Spalten liefert, die auch in den Tabellenabfragen vorkommen.
		/// </summary>
		/// <param name="dbDataReader">Der ADO.NET-Datenreader mit der zu untersuchenden Spaltendefinition</param>
		/// <returns>Gibt an ob die Datenzeile eine Datenzeile für Tabelle Kommunikation ist</returns>
		protected static bool IsKommunikation(DbDataReader dbDataReader)
		{
			// "5 < FieldCount" means the reader has at least six columns, and the first six must
			// appear in exactly this order. Further columns after them are allowed.
			return 5 < dbDataReader.FieldCount && dbDataReader.GetName(0) == "Km_Id" && dbDataReader.GetName(1) == "Kom_Mitt_Id" && dbDataReader.GetName(2) == "Km_Bemerkung" && dbDataReader.GetName(3) == "Km_Hauptflag" && dbDataReader.GetName(4) == "Km_Nummer" && dbDataReader.GetName(5) == "RowVersion";
		}


		#region KommunikationWatcher
		/// <summary>
		///  Erstellt ein Watcher-Objekt für die Tabelle Kommunikation.
		/// </summary>
		/// <returns>Das KommunikationWatcher-Objekt</returns>
		public WatcherBase<Daltetec.Pelriro.Shared.Core.Allgemein.KommunikationPoco> CreateKommunikationWatcher()
		{
			return new KommunikationWatcher(this.ServiceLocator, this.CreateNewKommunikationPoco);
		}
		#endregion


		/// <summary>
		/// The column description is built once, on first access, and then cached in the field.
		/// DatabaseConditionCreator uses it to map filter properties to column names and SQL types.
		/// </summary>
		public IDatabaseTableColumnInformation GetKommunikationDatabaseTableColumnInformation
		{
			get
			{
				if (_KommunikationDatabaseTableColumnInformation == null)
				{
					_KommunikationDatabaseTableColumnInformation = new DatabaseTableColumnInformation();
					_KommunikationDatabaseTableColumnInformation.TableName = KommunikationTableName;
					_KommunikationDatabaseTableColumnInformation.Columns.Add("Km_Id", new DatabaseColumnInformation{ ColumnName = "[Km_Id]", DataType = System.Data.DbType.Int32, IsNullable = false, SqlDataType = System.Data.SqlDbType.Int});
					_KommunikationDatabaseTableColumnInformation.Columns.Add("Kom_Mitt_Id", new DatabaseColumnInformation{ ColumnName = "[Kom_Mitt_Id]", DataType = System.Data.DbType.Int32, IsNullable = false, SqlDataType = System.Data.SqlDbType.Int});
					_KommunikationDatabaseTableColumnInformation.Columns.Add("Km_Bemerkung", new DatabaseColumnInformation{ ColumnName = "[Km_Bemerkung]", DataType = System.Data.DbType.String, IsNullable = true, SqlDataType = System.Data.SqlDbType.NVarChar});
					_KommunikationDatabaseTableColumnInformation.Columns.Add("Km_Hauptflag", new DatabaseColumnInformation{ ColumnName = "[Km_Hauptflag]", DataType = System.Data.DbType.Int16, IsNullable = false, SqlDataType = System.Data.SqlDbType.SmallInt});
					_KommunikationDatabaseTableColumnInformation.Columns.Add("Km_Nummer", new DatabaseColumnInformation{ ColumnName = "[Km_Nummer]", DataType = System.Data.DbType.String, IsNullable = true, SqlDataType = System.Data.SqlDbType.NVarChar});
					_KommunikationDatabaseTableColumnInformation.Columns.Add("RowVersion", new DatabaseColumnInformation{ ColumnName = "[RowVersion]", DataType = System.Data.DbType.Binary, IsNullable = false, SqlDataType = System.Data.SqlDbType.Timestamp});
				}
				return _KommunikationDatabaseTableColumnInformation;
			}
		}		
		private string GeneratePermissionSqlKommunikation()
		{
			return string.Empty;
		}

		/// <summary>
		/// This returns null when there is no template or when the template does not carry filter
		/// conditions. Callers treat null as "no WHERE clause".
		/// </summary>
		public DatabaseConditionResult GetKommunikationFilterCondition(IDatabaseConnection connection, Daltetec.Pelriro.Shared.Core.Allgemein.KommunikationPoco filterTemplate, bool includePermissions = true)
		{
			if (filterTemplate == null)
			{
				return null;
			}
			var withFilterConditions = filterTemplate as IFilterConditions;
			if (withFilterConditions == null)
			{
				return null;
			}
			var result = DatabaseConditionCreator.CreateDatabaseCondition(
				withFilterConditions.FilterConditions, 
				this.GetKommunikationDatabaseTableColumnInformation,
				connection,
				this.SetCustomConditionParameter
				);
			if (result == null)
			{
				return null;
			}
			// A condition that could not be built is not skipped. It is raised to the client as a
			// fault exception.
			if (result.HasErrors)
			{
				throw result.Error.CreateFaultException();
			}
			if (includePermissions)
			{
				string permissionSqlKommunikation = GeneratePermissionSqlKommunikation();
			
				// The permission SQL goes in front of the filter condition, joined with " AND "
				// only when it is non-empty. For example, permission "P" and condition "C" give "P
				// AND C", while an empty permission leaves "C" unchanged.
				if (!string.IsNullOrEmpty(result.Condition))
				{
					result.Condition = string.Format(
						@"{0}{1}{2}",
						permissionSqlKommunikation,
						string.IsNullOrEmpty(permissionSqlKommunikation) ? "" : " AND ",
						result.Condition);
				}
				else
				{
					// The condition becomes null when there is neither a filter nor permission
					// SQL, so no WHERE clause is written.
					result.Condition = string.IsNullOrEmpty(permissionSqlKommunikation) ? null : permissionSqlKommunikation;
				}
			}
			return result;
		}

		public IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.KommunikationPoco> GetKommunikationByTemplate(
			Daltetec.Pelriro.Shared.Core.Allgemein.KommunikationPoco template)
		{
			// The connection is created and disposed inside the delegate. An empty sequence is
			// passed as the fallback value for ExceptionManager.Process.
			return ExceptionManager.Process(
				() =>
				{
					using (var connection = DatabaseConnectionsManager.CreateConnection())
					{
						return this.GetKommunikationByTemplate(connection, template);
					}
				}, Enumerable.Empty<Daltetec.Pelriro.Shared.Core.Allgemein.KommunikationPoco>());
		}

		public IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.KommunikationPoco> GetKommunikationByTemplate(Daltetec.Framework.Server.Core.Infrastructure.DataAccess.IDatabaseConnection connection, 
		    Daltetec.Pelriro.Shared.Core.Allgemein.KommunikationPoco template)
		{
			return ExceptionManager.Process(
				() =>
				{
					DatabaseConditionResult filterCondition = this.GetKommunikationFilterCondition(connection, template);
					string whereClause = filterCondition == null ? "" : (string.IsNullOrEmpty(filterCondition.Condition) ? "" : string.Format(@" WHERE {0}", filterCondition.Condition));
					string sqlCommand = string.Format(
					  @"SELECT {0} FROM {1}{2}{3}",
					  GetKommunikationDefaulSqlColumsFromTemplate(template),
					  KommunikationTableName,
					  KommunikationJoin,
					  whereClause);

					// The filter parameters belong to the condition text built above, so both must
					// come from the same DatabaseConditionResult.
					using (var dbDataReader = connection.ExecuteReader(sqlCommand, CommandType.Text, CommandBehavior.Default, filterCondition == null ? null : filterCondition.DbParameter))
					{
						// ToList fills the list while the reader is still open. Returning the lazy
						// sequence instead would read from a disposed reader.
						return GetAllByTemplate(dbDataReader,
					  template,
					  CreateNewKommunikationPocoByTemplate)
					  .ToList();
					}
				}, Enumerable.Empty<Daltetec.Pelriro.Shared.Core.Allgemein.KommunikationPoco>());
		}

		/// <summary>
		/// Gibt einen festgelegten Datensatz als Stream für die Übertragung an den Client zurück.
		/// </summary>
		/// <param name="template">das Filterobjekt für die zu ladenden Daten.</param>
		/// <param name="extendedDataAction">wird ausgeführt wenn die ExtendedData zur Verfügung stehen.</param>
		/// <param name="extendedDataContext">ein Context für die Action.</param>
		/// <returns>
		/// Ein Stream für die Übertragung der Daten an den Client.
		/// </returns>	
		public System.IO.Stream GetKommunikationByTemplateAsStream(Daltetec.Pelriro.Shared.Core.Allgemein.KommunikationPoco template, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
		{
			return ExceptionManager.Process(
				() =>
				{
					var serializer = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
					// The SQL and its parameters are produced inside a callback that receives the
					// connection the serializer uses. This keeps the condition parameters created
					// on that same connection.
					serializer.InitializeByTemplate(connection =>
						{
							DatabaseConditionResult filterCondition = this.GetKommunikationFilterCondition(connection, template);
							string whereClause = filterCondition == null ? "" : (string.IsNullOrEmpty(filterCondition.Condition) ? "" : string.Format(@" WHERE {0}", filterCondition.Condition));
							// The batch returns two result sets: first the total row count, then
							// the rows themselves. Both use the same table, joins and WHERE text.
							// OPTION (FAST 100) asks SQL Server to optimize for returning the
							// first 100 rows quickly.
							string sqlCommand = string.Format(
							  @"SELECT COUNT_BIG(*) FROM {1}{2}{3}; SELECT {0} FROM {1}{2}{3}{4}",
							  GetKommunikationDefaulSqlColumsFromTemplate(template),
							  KommunikationTableName,
							  KommunikationJoin,
							  whereClause,
							  " OPTION (FAST 100)");
							return Tuple.Create(sqlCommand, filterCondition == null ? null : filterCondition.DbParameter);
						}, CommandType.Text, CommandBehavior.Default,
						(r, p) => CreateNewKommunikationPocoByTemplate(r, (Daltetec.Pelriro.Shared.Core.Allgemein.KommunikationPoco)p),
						extendedDataAction, extendedDataContext, 
						template);
					return serializer;
				}, default(System.IO.Stream));
		}		
			
		/// <summary>
		/// Liefert die Datensätze der Tabelle Kommunikation mit der angegebenen Km_Id
		/// </summary>
		public IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.KommunikationPoco> GetAllKommunikation(
			int km_Id)
		{
			return ExceptionManager.Process(() =>
			{
				using (var connection = DatabaseConnectionsManager.CreateConnection())
				{
					return this.GetAllKommunikation(connection, km_Id);
				}
			},  Enumerable.Empty<Daltetec.Pelriro.Shared.Core.Allgemein.KommunikationPoco>());
		}  
		/// <summary>
		/// Liefert die Datensätze der Tabelle Kommunikation mit der angegebenen Km_Id
		/// </summary>
		public IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.KommunikationPoco> GetAllKommunikation(
			IDatabaseConnection connection,
			int km_Id)
		{
			return ExceptionManager.Process(() =>
			{
				// The permission SQL is appended directly after the key condition. It is empty in
				// this class.
				var permissionSqlKommunikation = GeneratePermissionSqlKommunikation();
				var orderBy = GetKommunikationOrderBy(string.Empty);
				string sqlCommand = string.Format(@"SELECT {0} FROM {1}{2}{3}{4}{5}{6}", 
					KommunikationDefaulSqlColums, 
					KommunikationTableName,
					KommunikationJoin,
					@" WHERE ",
					string.Format("{0}{1}", "[dbo].[Kommunikation].[Km_Id] = @Km_Id", permissionSqlKommunikation),
					string.IsNullOrEmpty(orderBy) ? "" : @" ORDER BY ",
					orderBy);
				// The value is supplied through a delegate and evaluated when the parameter value
				// is read.
				using (var dbDataReader = connection.ExecuteReader(sqlCommand, CommandType.Text, CommandBehavior.Default, 
					connection.CreateParameter("@Km_Id", () => km_Id,  DbType.Int32, 4, 10, 0)))
				{
					// IsKommunikation checks the column layout. It requires the six default
					// columns first and in order.
					var result = GetAll(
						dbDataReader,
						IsKommunikation,
						CreateNewKommunikationPoco).ToList();
					return result;
				}
			},  Enumerable.Empty<Daltetec.Pelriro.Shared.Core.Allgemein.KommunikationPoco>());
		}  
		/// <summary>
		/// Gibt einen festgelegten Datensatz als Stream für die Übertragung an den Client zurück.
		/// </summary>
		public System.IO.Stream GetAllKommunikationAsStream(
			int km_Id, 
			Action<object, object> extendedDataAction = null, 
			object extendedDataContext = null)
		{
			return ExceptionManager.Process(
				() =>
				{
					var permissionSqlKommunikation = GeneratePermissionSqlKommunikation();
					var orderBy = GetKommunikationOrderBy(string.Empty);
					// In this format string, {0} is the table, {1} the columns, {2} the join,
					// {3}–{5} the WHERE clause with the permission SQL, {6}–{7} the ORDER BY, and
					// {8} the query hint. The count statement has no ORDER BY.
					string sqlCommand = string.Format(
						"SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}",
						KommunikationTableName,
						KommunikationDefaulSqlColums, 
						KommunikationJoin,
						@" WHERE ",
						"[dbo].[Kommunikation].[Km_Id] = @Km_Id",
						permissionSqlKommunikation,
						string.IsNullOrEmpty(orderBy) ? "" : @" ORDER BY ",
						orderBy,
						" OPTION (FAST 100)");
					var serializer = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
					// Parameters are created through a callback for each connection the serializer
					// opens, because a parameter from one connection cannot be reused on another.
					serializer.Initialize(
					  sqlCommand, 
					  CommandType.Text,
					  CommandBehavior.Default,
					  connection => 
						new DbParameter[]
						{
							connection.CreateParameter("@Km_Id", () => km_Id,  DbType.Int32, 4, 10, 0)
						},
					  CreateNewKommunikationPoco,
					  extendedDataAction,
					  extendedDataContext);
					return serializer;
				}, default(System.IO.Stream));
		}
		/// <summary>
		/// Liefert alle Datensätze der Tabelle Kommunikation
		/// </summary>
		public IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.KommunikationPoco> GetAllKommunikation()
		{
			return ExceptionManager.Process(() =>
			{
				using (var connection = DatabaseConnectionsManager.CreateConnection())
				{
					return this.GetAllKommunikation(connection);
				}
			},  Enumerable.Empty<Daltetec.Pelriro.Shared.Core.Allgemein.KommunikationPoco>());
		}

		/// <summary>
		/// Liefert alle Datensätze der Tabelle Kommunikation
		/// </summary>
		public IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.KommunikationPoco> GetAllKommunikation(
			IDatabaseConnection connection)
		{
			return ExceptionManager.Process(() =>
			{
				var permissionSqlKommunikation = GeneratePermissionSqlKommunikation();
				var orderBy = GetKommunikationOrderBy(string.Empty);
				// Placeholders {3} and {4} are empty strings, so no WHERE keyword is written. The
				// permission SQL in {5} follows the join directly.
				string sqlCommand = string.Format(@"SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}", 
					KommunikationDefaulSqlColums, 
					KommunikationTableName,
					KommunikationJoin,
					"",
					"",
					permissionSqlKommunikation,
					string.IsNullOrEmpty(orderBy) ? "" : @" ORDER BY ",
					orderBy);
				// This overload runs the SQL text without any parameters, because the statement
				// has no placeholders.
				using (var dbDataReader = connection.ExecuteReader(sqlCommand))
				{
					var result = GetAll(
						dbDataReader,
						IsKommunikation,
						CreateNewKommunikationPoco).ToList();
					return result;
				}
			},  Enumerable.Empty<Daltetec.Pelriro.Shared.Core.Allgemein.KommunikationPoco>());
		}  
		#endregion
	}
	#endregion
}
