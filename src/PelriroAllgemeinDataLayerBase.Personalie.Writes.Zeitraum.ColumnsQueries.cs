//## Exclude-From-Build
namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    using System.Linq;
	using System;
    using System.IO;
    using System.Linq.Expressions;
    using Daltetec.Pelriro.Server.Core.DataLayerInterfaces;
    using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
    using System.Data;
    using System.Data.Common;
    using System.Text;
    using System.Collections.Generic;
    using Daltetec.Framework.Server.Core.Infrastructure;
    using Daltetec.Framework.Server.Core.DataLayerInterfaces;
    using Daltetec.Framework.Shared.Core.BasicServices;
    using Daltetec.Framework.Shared.Core.BusinessEntities;
    using Daltetec.Framework.Shared.Core;
    using Daltetec.Framework.Shared.Core.AccessControl;
    
    using Daltetec.Pelriro.Shared.Core.Allgemein;
    using Daltetec.Pelriro.Shared.Core.OffenePosten;

    /// <summary>
    /// Basis für die generierte implementierung zum Zugriff auf alle Tabellen der
    /// Business Area Allgemein. 
    /// </summary>
    public abstract partial class PelriroAllgemeinDataLayerBase 
    {
        #region InsertUpdate Personalie

        /// <summary>
        /// Generiert Sql zum einfügen oder Aktualisieren eines Personalie-Datensatzes.
        /// </summary>
        /// <param name="poco">Poco, welches auszulesen ist.</param>
        /// <returns>Liefert das gelesene Poco (gefüllt mit allen Datenwerten) zurück. <c>null</c> sollte niemals zurück geliefert werden.</returns>
        public PersonaliePoco InsertOrUpdatePersonalie(PersonaliePoco poco)
        {
            // Opens and closes its own connection. FirstOrDefault gives null when the command
            // returns no row, despite the summary saying null should never be returned.
            return InsertOrUpdatePreparedPersonalie(poco.AsEnumerable()).FirstOrDefault();
        }

        /// <summary>
        /// Generiert Sql zum einfügen oder Aktualisieren eines Personalie-Datensatzes.
        /// </summary>
        /// <param name="connection">Connector für den Vorgang.</param>
        /// <param name="poco">Poco.</param>
        /// <returns>Liefert das gelesene Poco (gefüllt mit allen Datenwerten) zurück.</returns>
        public PersonaliePoco InsertOrUpdatePersonalie(IDatabaseConnection connection, PersonaliePoco poco)
        {
            // The caller owns the connection and any transaction on it; this overload neither
            // opens nor disposes it.
            return InsertOrUpdatePreparedPersonalie(connection, poco.AsEnumerable()).FirstOrDefault();
        }

        /// <summary>
        /// Fügt einer Datenbank-Tabelle neue Datensätze hinzu oder passt existierende Datensätze
        /// an die im Poco enthaltenen Daten an (sofern ein gültiger DatensatzIndex vorhanden ist)
        /// </summary>
        /// <param name="pocos">Eingabe-POCO</param>
        /// <returns>Aufbereitetes POCO mit einem Datensatz einschliesslich ggf. (beim INSERT) erzeugtem DatensatzIndex</returns>
        public IEnumerable<PersonaliePoco> InsertOrUpdatePreparedPersonalie(IEnumerable<PersonaliePoco> pocos)
        {
			using (var connection = DatabaseConnectionsManager.CreateConnection())
			{
            	// ToList is required here: returning the lazy sequence directly would let the
            	// using block dispose the connection before the iterator runs.
            	return InsertOrUpdatePreparedPersonalie(connection, pocos).ToList();
			}
        }

		/// <summary>
		/// Fügt einer Datenbank-Tabelle neue Datensätze hinzu oder passt existierende Datensätze
		/// an die im Poco enthaltenen Daten an (sofern ein gültiger DatensatzIndex vorhanden ist)
		/// </summary>
		/// <param name="connection">Connector für den Vorgang.</param>
		/// <param name="pocos">Eingabe-POCO</param>
		/// <returns>Aufbereitetes POCO mit einem Datensatz einschliesslich ggf. (beim INSERT) erzeugtem DatensatzIndex</returns>
		public IEnumerable<PersonaliePoco> InsertOrUpdatePreparedPersonalie(IDatabaseConnection connection, IEnumerable<PersonaliePoco> pocos)
		{
			// The command is built from each item's own valid fields, so no item reuses
			// another item's values.
			IDatabaseCommand preparedCommand = null;
			try
			{
				// Iterator method: nothing runs, no command is created and no connection is
				// touched until the caller enumerates, and an empty sequence never creates or
				// prepares a command.
				foreach (PersonaliePoco item in pocos)
				{
					if (preparedCommand != null)
					{
						preparedCommand.Dispose();
					}
					preparedCommand = CreateInsertOrUpdateCommand(connection, item);
					preparedCommand.Prepare();

					// Only fields flagged valid on this item are bound.
					if (item.GetIsValidFast(@"Pl_Id"))
					{
						preparedCommand["@Pl_Id"] = item.Pl_Id;
					}

					if (item.GetIsValidFast(@"Ps_Id"))
					{
						preparedCommand["@Ps_Id"] = item.Ps_Id;
					}

					if (item.GetIsValidFast(@"Pl_Name"))
					{
						preparedCommand["@Pl_Name"] = item.Pl_Name;
					}

					if (item.GetIsValidFast(@"Pl_Vorname"))
					{
						preparedCommand["@Pl_Vorname"] = item.Pl_Vorname;
					}

					if (item.GetIsValidFast(@"Pl_Titel"))
					{
						preparedCommand["@Pl_Titel"] = item.Pl_Titel;
					}

					if (item.GetIsValidFast(@"Pl_Art"))
					{
						preparedCommand["@Pl_Art"] = item.Pl_Art;
					}

					if (item.GetIsValidFast(@"Pl_Berufsbezeichnung"))
					{
						preparedCommand["@Pl_Berufsbezeichnung"] = item.Pl_Berufsbezeichnung;
					}

					if (item.GetIsValidFast(@"Pl_FamilienstandId"))
					{
						preparedCommand["@Pl_FamilienstandId"] = item.Pl_FamilienstandId;
					}

					if (item.GetIsValidFast(@"Pl_Familienstand_Seit"))
					{
						preparedCommand["@Pl_Familienstand_Seit"] = item.Pl_Familienstand_Seit;
					}

					if (item.GetIsValidFast(@"Rel_Id"))
					{
						preparedCommand["@Rel_Id"] = item.Rel_Id;
					}

					if (item.GetIsValidFast(@"ddGueltigAb"))
					{
						preparedCommand["@ddGueltigAb"] = item.ddGueltigAb;
					}

					if (item.GetIsValidFast(@"Pl_UStSollversteuerung"))
					{
						preparedCommand["@Pl_UStSollversteuerung"] = item.Pl_UStSollversteuerung;
					}

					if (item.GetIsValidFast(@"Pl_DebitorenNr"))
					{
						preparedCommand["@Pl_DebitorenNr"] = item.Pl_DebitorenNr;
					}

					if (item.GetIsValidFast(@"Pl_Bezeichnung"))
					{
						preparedCommand["@Pl_Bezeichnung"] = item.Pl_Bezeichnung;
					}

					if (item.GetIsValidFast(@"dbDauerfrVerl"))
					{
						preparedCommand["@dbDauerfrVerl"] = item.dbDauerfrVerl;
					}

					if (item.GetIsValidFast(@"diFristUStVor"))
					{
						preparedCommand["@diFristUStVor"] = item.diFristUStVor;
					}

					if (item.GetIsValidFast(@"diFristLStAnm"))
					{
						preparedCommand["@diFristLStAnm"] = item.diFristLStAnm;
					}

					if (item.GetIsValidFast(@"diPostvollmacht"))
					{
						preparedCommand["@diPostvollmacht"] = item.diPostvollmacht;
					}

					if (item.GetIsValidFast(@"Pl_Unternehmensart"))
					{
						preparedCommand["@Pl_Unternehmensart"] = item.Pl_Unternehmensart;
					}

					if (item.GetIsValidFast(@"flBundesland"))
					{
						preparedCommand["@flBundesland"] = item.flBundesland;
					}

					if (item.GetIsValidFast(@"dlLZBFirmennr"))
					{
						preparedCommand["@dlLZBFirmennr"] = item.dlLZBFirmennr;
					}

					if (item.GetIsValidFast(@"dcOrtGeschaeftsltg"))
					{
						preparedCommand["@dcOrtGeschaeftsltg"] = item.dcOrtGeschaeftsltg;
					}

					if (item.GetIsValidFast(@"dcGesetzlVertret1"))
					{
						preparedCommand["@dcGesetzlVertret1"] = item.dcGesetzlVertret1;
					}

					if (item.GetIsValidFast(@"dcGesetzlVertret2"))
					{
						preparedCommand["@dcGesetzlVertret2"] = item.dcGesetzlVertret2;
					}

					if (item.GetIsValidFast(@"dcOrtDesSitzes"))
					{
						preparedCommand["@dcOrtDesSitzes"] = item.dcOrtDesSitzes;
					}

					if (item.GetIsValidFast(@"dcETIN"))
					{
						preparedCommand["@dcETIN"] = item.dcETIN;
					}

					if (item.GetIsValidFast(@"dcGesellschaftszweck"))
					{
						preparedCommand["@dcGesellschaftszweck"] = item.dcGesellschaftszweck;
					}

					if (item.GetIsValidFast(@"diUStVABeginn"))
					{
						preparedCommand["@diUStVABeginn"] = item.diUStVABeginn;
					}

					if (item.GetIsValidFast(@"ddFamStandSeit"))
					{
						preparedCommand["@ddFamStandSeit"] = item.ddFamStandSeit;
					}

					if (item.GetIsValidFast(@"CreditorIdentifier"))
					{
						preparedCommand["@CreditorIdentifier"] = item.CreditorIdentifier;
					}

					// RowVersion is bound like any other field whenever it is valid; whether it
					// takes part in a concurrency check is decided by the command text built in
					// CreateInsertOrUpdateCommand.
					if (item.GetIsValidFast(@"RowVersion"))
					{
						preparedCommand["@RowVersion"] = item.RowVersion;
					}

					if (item.GetIsValidFast(@"dlMonatSollIstverst"))
					{
						preparedCommand["@dlMonatSollIstverst"] = item.dlMonatSollIstverst;
					}

					if (item.GetIsValidFast(@"flRelSchluessel"))
					{
						preparedCommand["@flRelSchluessel"] = item.flRelSchluessel;
					}

					if (item.GetIsValidFast(@"KiStSatz"))
					{
						preparedCommand["@KiStSatz"] = item.KiStSatz;
					}

					// One round trip per item; the reader returns the stored row, including a key
					// generated on insert, and is closed before the next item runs.
					using (DbDataReader reader = connection.ExecuteReader(preparedCommand))
					{
						// ToList drains the reader completely before the first yield, so the
						// reader is never left open while control is back in the caller's code.
						foreach (PersonaliePoco retVal in GetAll<PersonaliePoco>(reader, IsPersonalie, r => CreateNewPersonaliePoco(r)).ToList())
							yield return retVal;
					}
				}
			}
			finally
			{
				// The finally block runs when enumeration ends, when an exception is thrown, or
				// when the caller disposes the enumerator early, so the prepared command is
				// released in all three cases.
				if (preparedCommand != null)
				{
					preparedCommand.Dispose();
				}
			}
		}
		#endregion
        #region DeletePrepared Personalie

        /// <summary>
		/// Löscht alle Datensätze, welche in der übermittelten Poco-Liste enthalten sind (die 'Maske' muss gültige PK-Werte enthalten)
		/// </summary>
		/// <param name="pocos">Poco die gelöscht werden soll; nur die PK-Felder werden ausgewertet.</param>
		public void DeletePreparedPersonalie(IEnumerable<PersonaliePoco> pocos)
        {
			using (var connection = DatabaseConnectionsManager.CreateConnection())
			{
				DeletePreparedPersonalie(connection, pocos);
			}
        }

		/// <summary>
		/// Löscht alle Datensätze, welche in der übermittelten Poco-Liste enthalten sind (die 'Maske' muss gültige PK-Werte enthalten).
		/// </summary>
		/// <param name="connection">Connector für den Vorgang.</param>
		/// <param name="pocos">Poco die gelöscht werden soll; nur die PK-Felder werden ausgewertet.</param>
		public void DeletePreparedPersonalie(IDatabaseConnection connection, IEnumerable<PersonaliePoco> pocos)
        {
			// The key is the only criterion, so exactly one row per poco is targeted; a poco whose
			// Pl_Id matches no row deletes nothing, and no error is raised.
			const string deleteSql = @"DELETE FROM [dbo].[Personalie]  
                           WHERE [dbo].[Personalie].[Pl_Id] = @Pl_Id
                            ";

			// The parameter is declared once as a 4-byte Int32 with precision 10 and scale 0, then
			// prepared once and reused for every poco.
			using (IDatabaseCommand preparedCommand = connection.CreateCommand(deleteSql, CommandType.Text,
				connection.CreateParameter(@"@Pl_Id", DbType.Int32, 4, 10, 0)))
			{
				preparedCommand.Prepare();

				// Each poco is a separate statement on the same connection; atomicity across the
				// list depends on a transaction the caller opens on that connection.
				pocos.AllExecute(poco =>
				{
					// Only Pl_Id is read, so the other fields and their valid flags are ignored
					// here.
					preparedCommand["@Pl_Id"] = poco.Pl_Id;

					connection.ExecuteNonQuery(preparedCommand);
				});
			}
        }

		/// <summary>
		/// Liefert den im Admin-Manager verwendeten LookUp-Index auf diese (primäre) Tabelle zurück; wenn dieser nicht vorhanden ist,
		/// wird <c>null</c> zurück geliefert.
		/// </summary>
		/// <param name="startTransaction">Wenn <c>true</c>, dann wird eine neue Datenbank-Transaktion gestartet.</param>
		/// <returns>
		/// Admin-Manager index wenn die Transaktion bereits geöffnet ist; ansonsten wird nur ein neuer Index zurück gegeben, wenn <paramref name="startTransaction"/> den Wert <c>true</c> besitzt.
		/// </returns>
		public int? GetLookupIdPersonalie(bool startTransaction)
		{
			using (var connection = DatabaseConnectionsManager.CreateConnection())
			{
				return GetLookupIdPersonalie(connection, startTransaction);
			}
		}

		/// <summary>
		/// Liefert den im Admin-Manager verwendeten LookUp-Index auf diese (primäre) Tabelle zurück; wenn dieser nicht vorhanden ist,
		/// wird <c>null</c> zurück geliefert.
		/// </summary>
		/// <param name="connection">Connector für den Vorgang.</param>
		/// <param name="startTransaction">Wenn <c>true</c>, dann wird eine neue Datenbank-Transaktion gestartet.</param>
		/// <returns>
		/// Admin-Manager index wenn die Transaktion bereits geöffnet ist; ansonsten wird nur ein neuer Index zurück gegeben, wenn <paramref name="startTransaction"/> den Wert <c>true</c> besitzt.
		/// </returns>
		public int? GetLookupIdPersonalie(IDatabaseConnection connection, bool startTransaction)
		{
			// The table name string has to match the name GetLookupId expects; a changed table
			// name must be changed here as well.
			return GetLookupId(connection, @"Personalie", startTransaction);
		}
		#endregion

		#region Zeitraum

        #region Core-Infrastructure
		/// <summary>
		/// Liefert die in der Klasse intern verwendete Join-Clause für den Select auf <see cref="SqlZeitraumSql"/>.
		/// </summary>
		/// <value>SQL-Clause, welches eine Inner Join über <see cref="SqlZeitraumSql"/> ausführt.</value>
		protected virtual string ZeitraumJoin
		{
			// Empty by default, so every Zeitraum select reads from the table alone; an override
			// has to start with its own leading space and join keyword, because the text is pasted
			// directly after the table name.
			get { return string.Empty; }
		}

		/// <summary>
		/// Liefert das OrderBy-Clause für die hier verwndeten Join-Statements von Zeitraum-Tabelle.
		/// </summary>
		/// <param name="orderBy">OrderBy-String vom Client (<c>null</c> wenn dort keins übermittelt wurde).</param>
		/// <returns>Zeitraum-Kompatibles OrderBy-Statement.</returns>
		protected virtual string GetZeitraumOrderBy(string orderBy)
		{
			// Passes the client value through unchanged; the readers in this class pass an empty
			// string, so no ORDER BY is emitted unless an override returns one.
			return orderBy;
		}

		/// <summary>
		/// Erzeugt einen neuen <see cref="ZeitraumPoco"/> mit den Daten aus dem <paramref name="dbDataReader"/>.
		/// </summary>
		/// <param name="dbDataReader">Recordset, welches die Zeilen enthält.</param>
		/// <returns>Ergebnis-DB-Poco.</returns>
		protected ZeitraumPoco CreateNewZeitraumPoco(DbDataReader dbDataReader)
		{
			return new ZeitraumPoco
					{
						Zt_Id = dbDataReader.GetInt32(@"Zt_Id"),
						Zt_Von = dbDataReader.GetNullableDateTime(@"Zt_Von"),
						Zt_Bis = dbDataReader.GetNullableDateTime(@"Zt_Bis")
					};
		}

		/// <summary>
		/// Erzeugt einen neuen <see cref="ZeitraumPoco"/> mit den Daten aus dem <paramref name="dbDataReader"/> basierend auf der Template-Maske.
		/// </summary>
		/// <param name="dbDataReader">Recordset, welches die Datenzeilen enthält.</param>
		/// <param name="template">Poco, welcher die Columns-Auswahl enthält; wenn <c>null</c> wird <c>CreateNewZeitraumPoco</c> verwendet.								</param>
		/// <returns>Ergebnis-DB-Poco.</returns>
		protected ZeitraumPoco CreateNewZeitraumPocoByTemplate(DbDataReader dbDataReader, ZeitraumPoco template)
		{
			// A template with no ValidProperties is treated like a missing template, and all three
			// columns are read.
			if ((template != null) && (template.ValidProperties != null))
			{
				ZeitraumPoco result = new ZeitraumPoco();

				// The valid flags checked here have to match those used by
				// GetZeitraumDefaulSqlColumsFromTemplate; reading a column that was not selected
				// fails on the reader.
				if (template.GetIsValidFast(@"Zt_Id"))
				{
					result.Zt_Id = dbDataReader.GetInt32(@"Zt_Id");
				}

				if (template.GetIsValidFast(@"Zt_Von"))
				{
					result.Zt_Von = dbDataReader.GetNullableDateTime(@"Zt_Von");
				}

				if (template.GetIsValidFast(@"Zt_Bis"))
				{
					result.Zt_Bis = dbDataReader.GetNullableDateTime(@"Zt_Bis");
				}

				return result;
			}
				
			return CreateNewZeitraumPoco(dbDataReader);
		}

		/// <summary>
		/// Erzeugt eine Column-Liste basierend auf der Template-Maske.
		/// </summary>
		/// <param name="template">Poco, welcher die Columns-Auswahl enthält; wenn <c>null</c> wird <see cref="ZeitraumDefaulSqlColums"/> verwendet.					</param>
		/// <returns>Kompilierte Columns für einen Select.</returns>
		protected static string GetZeitraumDefaulSqlColumsFromTemplate(ZeitraumPoco template)
		{
			// Builds the select list from the same field mask the reader factory uses, so the two
			// stay consistent.
			if ((template != null) && (template.ValidProperties != null))
			{
				StringBuilder result = new StringBuilder();

				const string tableName = ZeitraumTableName;

				if (template.GetIsValidFast(@"Zt_Id"))
				{
					result.AppendFormat(@"{0}.[{1}],", tableName, @"Zt_Id");
				}

				if (template.GetIsValidFast(@"Zt_Von"))
				{
					result.AppendFormat(@"{0}.[{1}],", tableName, @"Zt_Von");
				}

				if (template.GetIsValidFast(@"Zt_Bis"))
				{
					result.AppendFormat(@"{0}.[{1}],", tableName, @"Zt_Bis");
				}

                // Entferne am Endes des SQL ggf. vorhandenes Komma
				string resultSql = result.ToString().Trim();
                // Every column is emitted with a trailing comma, so only the last comma is
                // removed. If no field is valid the result is empty, which leaves "SELECT  FROM"
                // and produces invalid SQL.
                if ((resultSql.Length > 0) && (resultSql.EndsWith(@",")))
                {
                    resultSql = resultSql.Remove(resultSql.Length - 1);
                }
                
                return resultSql;
			}

			return ZeitraumDefaulSqlColums;
		}

		/// <summary>
		/// Liefert <c>true</c>, wenn das übermittelte Recordset die aktuelle SQL-Struktur enthält.
		/// </summary>
		/// <param name="dbDataReader">Recordset, welches die Datenzeilen enthält.</param>
		/// <returns><c>true</c> wenn Zeitraum im Recordset vorhanden ist.</returns>
		protected static bool IsZeitraum(DbDataReader dbDataReader)
		{
			// Checks the first three column names in order; a join that puts other columns first
			// makes GetAll treat the result set as not being Zeitraum.
			return (2 < dbDataReader.FieldCount) && 
					(dbDataReader.GetName(0) == @"Zt_Id") &&
					(dbDataReader.GetName(1) == @"Zt_Von") &&
					(dbDataReader.GetName(2) == @"Zt_Bis");
		}
		#endregion

		#region Erzeugung eines Watchers.
		/// <summary>
		/// Erzeugt einen Watcher und hängt ihn an eine Query.
		/// </summary>
		/// <returns>Erzeugter Watcher.</returns>
		public WatcherBase<ZeitraumPoco> CreateZeitraumWatcher()
		{
			// The watcher uses the full-row factory, so it always maps all three columns
			// regardless of any template.
			return new ZeitraumWatcher(ServiceLocator, CreateNewZeitraumPoco);
		}
		#endregion

        #region Conditional-Infrastructure
		/// <summary>
		/// Liefert eine Zusatzinformationen zum Zeitraum-Table von dieser Datenschicht.
		/// </summary>
		public IDatabaseTableColumnInformation GetZeitraumDatabaseTableColumnInformation
		{
			get
			{
				// Lazily built and cached on the instance without a lock; concurrent first access
				// can build the object twice, but the content comes out the same either way.
				if (_ZeitraumDatabaseTableColumnInformation == null)
				{
					_ZeitraumDatabaseTableColumnInformation = new DatabaseTableColumnInformation();
                    _ZeitraumDatabaseTableColumnInformation.TableName = ZeitraumTableName;
                    
	                // The keys are property names, while ColumnName holds the bracketed SQL
	                // identifier; the condition builder maps filter fields through these keys.
	                _ZeitraumDatabaseTableColumnInformation.Columns.Add(@"Zt_Id", 
	                    new DatabaseColumnInformation
		                    {
		                        ColumnName = @"[Zt_Id]",
		                        DataType = DbType.Int32,
		                        IsNullable = false,
		                        SqlDataType = SqlDbType.Int,
		                    });
	
	                _ZeitraumDatabaseTableColumnInformation.Columns.Add(@"Zt_Von", 
	                    new DatabaseColumnInformation
		                    {
		                        ColumnName = @"[Zt_Von]",
		                        DataType = DbType.DateTime,
		                        IsNullable = true,
		                        SqlDataType = SqlDbType.DateTime,
		                    });
	
	                _ZeitraumDatabaseTableColumnInformation.Columns.Add(@"Zt_Bis", 
	                    new DatabaseColumnInformation
		                    {
		                        ColumnName = @"[Zt_Bis]",
		                        DataType = DbType.DateTime,
		                        IsNullable = true,
		                        SqlDataType = SqlDbType.DateTime,
		                    });
				}

	            return _ZeitraumDatabaseTableColumnInformation;
			}
		}

        /// <summary>
        /// Erzeugt die Permission-SQL für die Beschränkung der Berechtigungen.
        /// </summary>
        /// <returns>Where-Statement für SQL</returns>
        private string GeneratePermissionSqlZeitraum()
        {
            // Returns nothing at present, so the permission branches below only keep or clear the
            // filter condition.
            return string.Empty;
        }

		/// <summary>
		/// Ermittelt aus einem übermittelten Filter-Teplate-POCO die entsprechende Conditional-Teil
		/// für die Nutzung in einem SQL-Statement. 
		/// </summary>
		/// <param name="connection">Nutzung der Datenmodell-Cache-Funktion (DatenbankverbindungZ)</param>
		/// <param name="filterTemplate">POCO, welcher die Filteranforderung TemplateBasiert enthält.</param>
		/// <param name="includePermissions">wenn <c>true</c>, dann werden auch die Berechtigungs-Einstellungen in die Condition übernommen.</param>
		public DatabaseConditionResult GetZeitraumFilterCondition(IDatabaseConnection connection, ZeitraumPoco filterTemplate, bool includePermissions = true)
		{
            // Null means no WHERE clause at all; the callers treat null as unfiltered.
            if ((filterTemplate == null) || ((filterTemplate as IFilterConditions) == null))
            {
                return null;
            }

            DatabaseConditionResult retVal = DatabaseConditionCreator.CreateDatabaseCondition((filterTemplate as IFilterConditions).FilterConditions, GetZeitraumDatabaseTableColumnInformation, connection, SetCustomConditionParameter);
            if (retVal == null)
            {
                return null;
            }

			// Invalid filter definitions are turned into a fault instead of producing partial SQL.
			if (retVal.HasErrors)
			{
				throw retVal.Error.CreateFaultException();
			}

            if (includePermissions)
            {
                string permissionSql = GeneratePermissionSqlZeitraum();
                // The permission text is prefixed with AND. In the select-by-key methods below it
                // is instead appended directly after the key predicate, so any non-empty
                // permission SQL has to carry its own leading connector there.
                if (!string.IsNullOrEmpty(retVal.Condition))
                {
                    retVal.Condition = string.Format("{0}{1}{2}", 
                                                     permissionSql, 
                                                     string.IsNullOrEmpty(permissionSql) ? "" : " AND ", 
                                                     retVal.Condition);
                }
                else
                {
                    // Both parts empty produce a null condition, which the callers render as no
                    // WHERE clause.
                    retVal.Condition = string.IsNullOrEmpty(permissionSql) ? null : permissionSql;
                }
            }

            return retVal;
		}
        #endregion

        #region Selektion mit Template
        public IEnumerable<ZeitraumPoco> GetZeitraumByTemplate(ZeitraumPoco template)
        {
            // On failure the exception manager returns the fallback empty sequence instead of
            // throwing, so an empty result can mean either no rows or an error.
            return ExceptionManager.Process(() =>
            {
			    using (var connection = DatabaseConnectionsManager.CreateConnection())
				{
                    return GetZeitraumByTemplate(connection, template);
				}
            }, Enumerable.Empty<ZeitraumPoco>());
        }

		public IEnumerable<ZeitraumPoco> GetZeitraumByTemplate(IDatabaseConnection connection, ZeitraumPoco template)
        { 
			return ExceptionManager.Process(() =>
				{
                    // Prepare the WHERE-Condition
                    var condition = GetZeitraumFilterCondition(connection, template);
					
					// The condition text already uses named parameters; only those parameters are
					// passed, never values spliced into the string.
					var whereString = condition == null ? "" : (string.IsNullOrEmpty(condition.Condition) ? "" : string.Format(@" WHERE {0}", condition.Condition)); 
					var selectSql = string.Format(@"SELECT {0} FROM {1}{2}{3}",
                                                      GetZeitraumDefaulSqlColumsFromTemplate(template),
                                                      ZeitraumTableName,
                                                      ZeitraumJoin,
                                                      whereString);
                
				    using (var reader = connection.ExecuteReader(selectSql, CommandType.Text, CommandBehavior.Default, condition == null ? null : condition.DbParameter))			
				    {
					    // ToList materialises the rows while the reader and connection are still
					    // open.
					    return GetAllByTemplate<ZeitraumPoco>(reader, template, CreateNewZeitraumPocoByTemplate).ToList();
				    }
				}, Enumerable.Empty<ZeitraumPoco>());
        } 

		public Stream GetZeitraumByTemplateAsStream(
			ZeitraumPoco template,
			Action<object, object> extendedDataAction =  null,
			object extendedDataContext = null)
        { 
			return ExceptionManager.Process<Stream>(() =>
				{
					// The stream runs the query itself, later and on its own connection; the
					// lambda below builds the SQL per connection and is not executed here.
					var retVal = ServiceLocator.GetInstance<AsyncSerializePocoStream>();

					retVal.InitializeByTemplate(connection =>
						{
							// Prepare the WHERE-Condition
							var condition = GetZeitraumFilterCondition(connection, template);
					
							var whereString = condition == null ? "" : (string.IsNullOrEmpty(condition.Condition) ? "" : string.Format(@" WHERE {0}", condition.Condition)); 
							// Two result sets: the total row count first, then the rows. The join
							// is repeated in the count, so both see the same set. OPTION (FAST
							// 100) asks the server to deliver the first rows early.
							var selectSql = string.Format(@"SELECT COUNT_BIG(*) FROM {1}{2}{3}; SELECT {0} FROM {1}{2}{3}{4}",
																  GetZeitraumDefaulSqlColumsFromTemplate(template),
																  ZeitraumTableName,
                                                                  ZeitraumJoin,
																  whereString,
																  " OPTION (FAST 100)");

							return Tuple.Create(selectSql, condition == null ? null : condition.DbParameter);
						}, CommandType.Text, CommandBehavior.Default, (r, p) =>
							{
								// The template is passed back as the context object p and cast
								// here, so it has to be a ZeitraumPoco.
								return CreateNewZeitraumPocoByTemplate(r, (ZeitraumPoco)p);
							}, extendedDataAction, extendedDataContext, template);

					return retVal;
				}, null);
		} 
        #endregion

        #region SprachkonstantenPoco
        /// <summary>
        /// Liefert alle Elemente von Zeitraum zurück (geordnet nach Primärschlüssel).
        /// </summary>
        /// <param name="zt_Id">Parameter für die SQL-Condition.</param>
        /// <returns>Liste von "geladenen" Poco-Daten.</returns>
        /// <exception cref="FaultException{DataAccessFaultContract}">Bei einem Fehler im Zugriff oder der SQL-Formulierung.</exception>
        public IEnumerable<ZeitraumPoco> GetAllZeitraum(int zt_Id)
        {
            return ExceptionManager.Process(() => 
                {
                    using (var connection = DatabaseConnectionsManager.CreateConnection())
					{
						return GetAllZeitraum(connection, zt_Id);
					}
                }, Enumerable.Empty<ZeitraumPoco>());
        }

        /// <summary>
        /// Liefert alle Elemente von Zeitraum zurück (geordnet nach Primärschlüssel).
        /// </summary>
        /// <param name="connection">Datenbank Verbindung</param>
        /// <param name="zt_Id">Parameter für die SQL-Condition.</param>
        /// <returns>Liste von "geladenen" Poco-Daten.</returns>
        /// <exception cref="FaultException{DataAccessFaultContract}">Bei einem Fehler im Zugriff oder der SQL-Formulierung.</exception>
        public IEnumerable<ZeitraumPoco> GetAllZeitraum(IDatabaseConnection connection, int zt_Id)
        {
            return ExceptionManager.Process(() => 
                {
                    string permissionSql = GeneratePermissionSqlZeitraum();
                    var orderby = GetZeitraumOrderBy(string.Empty);

                    // The eight slots give, for example, "SELECT cols FROM [dbo].[Zeitraum] WHERE
                    // [dbo].[Zeitraum].[Zt_Id] = @Zt_Id" when the join, the permission text and
                    // the order are all empty.
                    var selectSql = string.Format(@"SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}",
                                                    ZeitraumDefaulSqlColums,
                                                    ZeitraumTableName, 
                                                    ZeitraumJoin, 
                                                    " WHERE ", 
                                                    @"[dbo].[Zeitraum].[Zt_Id] = @Zt_Id", 
                                                    permissionSql, 
                                                    string.IsNullOrEmpty(orderby) ? "" : " ORDER BY ", 
                                                    orderby);
                
					using (var reader = connection.ExecuteReader(selectSql, CommandType.Text, CommandBehavior.Default, 
                                new[]
                                {
                                    connection.CreateParameter(@"@Zt_Id",
                                        () => zt_Id, 
                                        DbType.Int32, 4, 10, 0)
                                }))			
					{
						return GetAll(reader, IsZeitraum, CreateNewZeitraumPoco).ToList();
					}
                }, Enumerable.Empty<ZeitraumPoco>());
        }

		/// <summary>
		/// Liefert alle Elemente von Zeitraum zurück (geordnet nach Primärschlüssel).
		/// </summary>
		/// <param name="zt_Id">Parameter für die SQL-Condition.
		/// </param>
		/// <param name="extendedDataAction">Aktion für den Client, damit Client-spezifische Datenabgleich durchgeführt werden kann. 
		///     Bsp: _OnQueryDataChanged in DataPocosProviderBase
		/// </param>
		/// <param name="extendedDataContext">Übermittelling von weiteren Daten.
		/// </param>
		/// <returns>Liste von "geladenen" Poco-Daten.</returns>
		/// <exception cref="FaultException{DataAccessFaultContract}">Bei einem Fehler im Zugriff oder der SQL-Formulierung.</exception>
		public Stream GetAllZeitraumAsStream(int zt_Id,
            Action<object, object> extendedDataAction = null,
            object extendedDataContext = null)
        {
            return ExceptionManager.Process<Stream>(() =>
				{
					string permissionSql = GeneratePermissionSqlZeitraum();
					var orderby = GetZeitraumOrderBy(string.Empty);

					// The indices are reordered on purpose: the count statement omits {2}, the
					// join, while the row statement includes it. With a non-empty join the count
					// can therefore differ from the number of rows streamed.
					var selectSql = string.Format(@"SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}",
													ZeitraumTableName,
													ZeitraumDefaulSqlColums,
													ZeitraumJoin, 
													" WHERE ", 
                                                    @"[dbo].[Zeitraum].[Zt_Id] = @Zt_Id", 
													permissionSql, 
													string.IsNullOrEmpty(orderby) ? "" : " ORDER BY ", 
													orderby, 
													" OPTION (FAST 100)");

					var retVal = ServiceLocator.GetInstance<AsyncSerializePocoStream>();

					// Parameters are built through a factory per connection because the stream
					// executes later on a connection it creates itself.
					retVal.Initialize(selectSql, CommandType.Text, CommandBehavior.Default, connection =>
                        new[]
							{
							connection.CreateParameter(@"@Zt_Id",
                                () => zt_Id, 
                                DbType.Int32, 4, 10, 0)
							}, CreateNewZeitraumPoco, extendedDataAction, extendedDataContext, null);

					return retVal;
                }, null);
		}

        /// <summary>
        /// Liefert alle Elemente von Zeitraum zurück.
        /// </summary>
        /// <returns>Liste von "geladenen" Poco-Daten.</returns>
        /// <exception cref="FaultException{DataAccessFaultContract}">Bei einem Fehler im Zugriff oder der SQL-Formulierung.</exception>
        public IEnumerable<ZeitraumPoco> GetAllZeitraum()
        {
            return ExceptionManager.Process(() => 
                {
                    using (var connection = DatabaseConnectionsManager.CreateConnection())
					{
						return GetAllZeitraum(connection);
					}
                }, Enumerable.Empty<ZeitraumPoco>());
        }

        /// <summary>
        /// Liefert alle Elemente von Zeitraum zurück.
        /// </summary>
        /// <param name="connection">Datenbank Verbindung</param>
        /// <returns>Liste von "geladenen" Poco-Daten.</returns>
        /// <exception cref="FaultException{DataAccessFaultContract}">Bei einem Fehler im Zugriff oder der SQL-Formulierung.</exception>
        public IEnumerable<ZeitraumPoco> GetAllZeitraum(IDatabaseConnection connection)
        {
            return ExceptionManager.Process(() => 
                {
                    string permissionSql = GeneratePermissionSqlZeitraum();
                    var orderby = GetZeitraumOrderBy(string.Empty);

                    // No WHERE keyword is emitted here, so a non-empty permission SQL would be
                    // appended straight after the table name and has to supply its own WHERE.
                    var selectSql = string.Format(@"SELECT {0} FROM {1}{2}{3}{4}{5}",
                                                    ZeitraumDefaulSqlColums,
                                                    ZeitraumTableName, 
                                                    ZeitraumJoin, 
                                                    permissionSql, 
                                                    string.IsNullOrEmpty(orderby) ? "" : " ORDER BY ", 
                                                    orderby);
                
					using (var reader = connection.ExecuteReader(selectSql, CommandType.Text, CommandBehavior.Default))			
					{
						return GetAll(reader, IsZeitraum, CreateNewZeitraumPoco).ToList();
					}
                }, Enumerable.Empty<ZeitraumPoco>());
        }
		#endregion
		#endregion
	}
}
//## End-Exclude-From-Build
