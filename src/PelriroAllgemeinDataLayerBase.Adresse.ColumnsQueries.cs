namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.Common;
	using System.Linq;
	using System.IO;
	using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
	using Daltetec.Framework.Shared.Core.BasicServices;

	using Daltetec.Pelriro.Server.Core.DataLayerInterfaces;
	using Daltetec.Pelriro.Shared.Core.Allgemein;

	/// <summary>
	/// Basisklasse für die PelriroPos DataLayer
	/// </summary>
	public abstract partial class PelriroAllgemeinDataLayerBase
	{
		#region Template Adresse

		#region Table-Information

		/// <summary>
		/// Tabellenspalteninformationen für Filterung
		/// </summary>
		public IDatabaseTableColumnInformation GetAdresseDatabaseTableColumnInformation
		{
			get
			{
				// The column map is built on first access and cached, so later calls return the
				// same instance. Keys are the plain column names, while ColumnName holds the
				// bracketed form used in the SQL text.
				if (_AdresseDatabaseTableColumnInformation == null)
				{
					// Initialisierung
					_AdresseDatabaseTableColumnInformation = new DatabaseTableColumnInformation();
					_AdresseDatabaseTableColumnInformation.TableName = AdresseTableName;

					// Adr_Id
					_AdresseDatabaseTableColumnInformation.Columns.Add("Adr_Id",
						new DatabaseColumnInformation()
						{
							ColumnName = "[Adr_Id]",
							DataType = DbType.Int32,
							IsNullable = false,
							SqlDataType = SqlDbType.Int
						});


					// La_Id
					_AdresseDatabaseTableColumnInformation.Columns.Add("La_Id",
						new DatabaseColumnInformation()
						{
							ColumnName = "[La_Id]",
							DataType = DbType.Int32,
							IsNullable = true,
							SqlDataType = SqlDbType.Int
						});


					// Adr_Ort
					_AdresseDatabaseTableColumnInformation.Columns.Add("Adr_Ort",
						new DatabaseColumnInformation()
						{
							ColumnName = "[Adr_Ort]",
							DataType = DbType.String,
							IsNullable = true,
							SqlDataType = SqlDbType.NVarChar
						});


					// Adr_StrNr
					_AdresseDatabaseTableColumnInformation.Columns.Add("Adr_StrNr",
						new DatabaseColumnInformation()
						{
							ColumnName = "[Adr_StrNr]",
							DataType = DbType.String,
							IsNullable = true,
							SqlDataType = SqlDbType.NVarChar
						});


					// Adr_Zusatz
					_AdresseDatabaseTableColumnInformation.Columns.Add("Adr_Zusatz",
						new DatabaseColumnInformation()
						{
							ColumnName = "[Adr_Zusatz]",
							DataType = DbType.String,
							IsNullable = true,
							SqlDataType = SqlDbType.VarChar
						});


					// Adr_PLZ
					_AdresseDatabaseTableColumnInformation.Columns.Add("Adr_PLZ",
						new DatabaseColumnInformation()
						{
							ColumnName = "[Adr_PLZ]",
							DataType = DbType.String,
							IsNullable = true,
							SqlDataType = SqlDbType.NVarChar
						});


					// dcHausnr
					_AdresseDatabaseTableColumnInformation.Columns.Add("dcHausnr",
						new DatabaseColumnInformation()
						{
							ColumnName = "[dcHausnr]",
							DataType = DbType.String,
							IsNullable = true,
							SqlDataType = SqlDbType.VarChar
						});


					// dcNrZusatz
					_AdresseDatabaseTableColumnInformation.Columns.Add("dcNrZusatz",
						new DatabaseColumnInformation()
						{
							ColumnName = "[dcNrZusatz]",
							DataType = DbType.String,
							IsNullable = true,
							SqlDataType = SqlDbType.VarChar
						});


					// dcAufbereitet
					_AdresseDatabaseTableColumnInformation.Columns.Add("dcAufbereitet",
						new DatabaseColumnInformation()
						{
							ColumnName = "[dcAufbereitet]",
							DataType = DbType.String,
							IsNullable = true,
							SqlDataType = SqlDbType.VarChar
						});


					// RowVersion
					_AdresseDatabaseTableColumnInformation.Columns.Add("RowVersion",
						new DatabaseColumnInformation()
						{
							ColumnName = "[RowVersion]",
							DataType = DbType.Binary,
							IsNullable = false,
							SqlDataType = SqlDbType.Timestamp
						});


				}
				// Ten columns are registered. Only these can be used by the filter conditions in
				// GetAdresseFilterCondition.
				return _AdresseDatabaseTableColumnInformation;
			}
		}

		#endregion


		#region Permission-Functions

        /// <summary>
        /// Liefert den Berechtigungsfilter für die <see cref="AdresseTableName">Adresse-Tabelle</see> als <see cref="string">SQL-Ausdruck</see>.
        /// </summary>
        private string GeneratePermissionSqlAdresse()
		{
            // This returns an empty string, so every permission step in this class currently adds
            // nothing to the SQL.
            return String.Empty;
		}

		#endregion


		#region Condition-Methoden

		/// <summary>
		/// Erstellt einen Datenbank-Condition-Ausdruck mit Hilfe einer Objektvorlage
		/// </summary>
		public DatabaseConditionResult GetAdresseFilterCondition(IDatabaseConnection connection, AdressePoco filterTemplate, bool includePermissions = true)
		{
			// wenn kein Template
			if (filterTemplate == null)
			{
				// Null here means "no condition". Callers then build SQL without WHERE and read
				// all rows.
				return null;
			}
			// zum FilterCondition casten
			var filterConditionTemplate = filterTemplate as IFilterConditions;
			if (filterConditionTemplate == null)
			{
				// A template that does not carry filter conditions is treated like no template, so
				// it also leads to an unfiltered query.
				return null;
			}

			// Datanbank-Bedingung erstellen
			var sqlCondition = DatabaseConditionCreator.CreateDatabaseCondition(
				filterConditionTemplate.FilterConditions,
				this.GetAdresseDatabaseTableColumnInformation,
				connection,
				SetCustomConditionParameter);

			// Fehlerfälle müssen geprüft werden
			if (sqlCondition == null)
			{
				// A null result from the creator is passed on as "no condition", with the same
				// effect as a missing template.
				return null;
			}
			if (sqlCondition.HasErrors)
			{
				// Condition errors are raised before the permission is merged, so a broken filter
				// never reaches the database.
				throw sqlCondition.Error.CreateFaultException();
			}

			// Rechte ermitteln und verknüpfen
			if (includePermissions)
			{
				var permission = GeneratePermissionSqlAdresse();
				if (!String.IsNullOrEmpty(sqlCondition.Condition))
				{
					// Filter and permission are joined with AND only when both are present. For
					// example, permission "P" and condition "C" give "P AND C". With an empty
					// permission, the condition stays "C".
					sqlCondition.Condition = $"{permission}{(String.IsNullOrEmpty(permission) ? "" : " AND ")}{sqlCondition.Condition}";
				}
				else
				{
					// An empty result becomes null so that callers checking IsNullOrEmpty leave
					// out the WHERE clause entirely.
					sqlCondition.Condition = String.IsNullOrEmpty(permission) ? null : permission;
				}
			}

			// Condition zurückgeben
			return sqlCondition;
		}

		#endregion


		#region GetAdresseByTemplate-Methoden

		/// <summary>
		/// Liefert alle <see cref="AdressePoco">AdressePocos</see> für den übergebenen AdressePoco.
        /// Es wird eine neue <see cref="IDatabaseConnection">Datenbankverbindung</see> erstellt!
		/// </summary>
		/// <param name="template">Vorlageneintrag</param>
		/// <returns>Liste von Einträge</returns>
		public IEnumerable<AdressePoco> GetAdresseByTemplate(AdressePoco template)
		{
			// If processing fails, this yields an empty sequence instead of throwing, so an error
			// and "no match" look the same to callers.
			return
				ExceptionManager.Process<IEnumerable<AdressePoco>>(
					() =>
					{
						using (var connection = DatabaseConnectionsManager.CreateConnection())
						{
							// The inner call returns a list that has already been materialized, so
							// disposing the connection afterwards does not cut off enumeration.
							var result = GetAdresseByTemplate(connection, template);
							return result;
						}
					},
					Enumerable.Empty<AdressePoco>());
		}

		/// <summary>
		/// Liefert alle <see cref="AdressePoco">AdressePocos</see> für den übergebenen AdressePoco.
		/// </summary>
        /// <param name="connection">Datenbankverbindung</param>
		/// <param name="template">Vorlageneintrag</param>
		/// <returns>Liste von Einträge</returns>
		public IEnumerable<AdressePoco> GetAdresseByTemplate(IDatabaseConnection connection, AdressePoco template)
		{
			// A null template leads to an unfiltered SELECT. The column list is still derived from
			// the template. ToList reads everything while the reader is open.
			return
				ExceptionManager.Process<IEnumerable<AdressePoco>>(
					() =>
					{
						// Wenn Template null ist, wird versucht alle zu holen
						var condition = GetAdresseFilterCondition(connection, template);

						// Datenbankzugriff erstellen
						var sql = String.Format("SELECT {0} "
							+ "FROM {1}{2}{3}",
							GetAdresseDefaulSqlColumsFromTemplate(template),
							AdresseTableName,
							AdresseJoin,
							condition == null ? "" :
								String.IsNullOrEmpty(condition.Condition) ? "" :
									String.Format(" WHERE {0}", condition.Condition));

						// Datenbankzugriff durchführen
						using (var reader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default,
							condition == null ? null : condition.DbParameter))
						{
							// Datensätze ermitteln und mit Templatewerten erstellen.
							var result = GetAllByTemplate<AdressePoco>(reader, template, CreateNewAdressePocoByTemplate);

							// Ergebnis zurückgeben
							return result.ToList();
						}
					}, Enumerable.Empty<AdressePoco>());
		}

		/// <summary>
		/// Liefert einen Stream asynchron! für den übergebenen AdressePoco. Der Rückgabestream muss geschlossen werden!
		/// </summary>
		/// <param name="template">Vorlageneintrag</param>
		/// <parm name="extendedDataAction">Methode die für jeden gefundenen Eintrag ausgeführt wird.</parm>
		/// <parm name="extendedDataContext">Benutzerkontext für jeden gefundenen Eintrag.</parm>
		/// <returns>Asynchroner Stream</returns>
		public Stream GetAdresseByTemplateAsStream(AdressePoco template,
			Action<object, object> extendedDataAction = null,
			object extendedDataContext = null)
		{
			// On failure, the handler yields null instead of a stream, so callers must check for
			// null. A returned stream must be closed by the caller.
			return
				ExceptionManager.Process<Stream>(
				() =>
				{
					// AsyncStream Stream
					var asyncStream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
					// The condition is built inside this callback because its parameters must be
					// created on the connection the stream opens later, not here.
					asyncStream.InitializeByTemplate(
						connection =>
						{
							// Wenn Template null ist, wird versucht alle zu holen
							var condition = GetAdresseFilterCondition(connection, template);

							// Datenbankzugriff erstellen
							var sql = String.Format("SELECT COUNT_BIG(*) "
								+ "FROM {1}{2}{3}"
								+ "; "
								+ "SELECT {0} "
								+ "FROM {1}{2}{3}{4}",
								GetAdresseDefaulSqlColumsFromTemplate(template),
								AdresseTableName,
								AdresseJoin,
								condition == null ? "" :
									String.IsNullOrEmpty(condition.Condition) ? "" :
										String.Format(" WHERE {0}", condition.Condition),
								" OPTION (FAST 100)");

							// The SQL and parameters are handed to the stream together. When there
							// is no condition, the parameter set is null.
							return Tuple.Create(sql, condition == null ? null : condition.DbParameter);
						},
						CommandType.Text,
						CommandBehavior.Default,
						(r, p) =>
						{
							// Datensätze ermitteln und mit Templatewerten erstellen.
							var result = CreateNewAdressePocoByTemplate(r, (AdressePoco)p);
							// The p argument is the template passed last to InitializeByTemplate,
							// so this cast matches that argument.
							return result;
						},
						extendedDataAction,
						extendedDataContext,
						template);

					// The stream is returned before any rows are read. Filling happens
					// asynchronously after this point.
					return asyncStream;
				},
				null);
		}

		#endregion


		#region GetAllAdresse-Methoden

		/// <summary>
		/// Liefert eine AdressePoco-Liste nach der Maske adr_Id.
		/// Es wird eine neue <see cref="IDatabaseConnection">Datenbankverbindung</see> erstellt!
		/// </summary>
		/// <param name="adr_Id">in</param>
		/// <returns></returns>
		public IEnumerable<AdressePoco> GetAllAdresse(int adr_Id)
		{
			return
				ExceptionManager.Process<IEnumerable<AdressePoco>>(
					() =>
					{
						using (var connection = DatabaseConnectionsManager.CreateConnection())
						{
							// The result is fully read by ToList in the inner overload before the
							// connection is disposed.
							var result = GetAllAdresse(connection, adr_Id);
							return result;
						}
					},
					Enumerable.Empty<AdressePoco>());
		}

		/// <summary>
		/// Liefert eine AdressePoco-Liste nach der Maske adr_Id.
		/// </summary>
		/// <param name="connection">Datenbankverbindung</param>
		/// <param name="adr_Id">in</param>
		/// <returns></returns>
		public IEnumerable<AdressePoco> GetAllAdresse(IDatabaseConnection connection, int adr_Id)
		{
			// This builds the same SQL and parameter as GetAllAdresseByAdr_Id, and its result is
			// materialized before the reader closes.
			return
				ExceptionManager.Process<IEnumerable<AdressePoco>>(
					() =>
					{
						// Sicherheitsfilter generieren
						var permission = GeneratePermissionSqlAdresse();

                        // Sortierung generieren
                        var orderBy = this.GetAdresseOrderBy("");

						// Datenbankzugriff erstellen
						var sql = String.Format("SELECT {0} "
														+ "FROM {1}{2}"
														+ " WHERE "
														+ "[dbo].[Adresse].[Adr_Id] = @Adr_Id"
														+ "{3}{4}{5}",
														AdresseDefaulSqlColums,
														AdresseTableName,
														AdresseJoin,
														permission,
                                                        String.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ",
                                                        orderBy);

						// Datenbank Parameter sammeln
						var param0 = connection.CreateParameter("@Adr_Id", () => adr_Id, DbType.Int32, 4, 10, 0);

						// Datenkbankzugriff durchführen
						using (var reader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default, new DbParameter[] { param0 }))
						{
							// Ergebnisdatensätze an den PropertyChanged-Methoden cachen
							var result = GetAll(reader, IsAdresse, CreateNewAdressePoco);

							// Ergebnis zurückgeben
							return result.ToList();
						}
					},
					Enumerable.Empty<AdressePoco>());
		}

		/// <summary>
		/// Liefert ein Stream für die Datensätze, die adr_Id entsprechen.
		/// </summary>
		/// <param name="adr_Id">in</param>
		/// <parm name="extendedDataAction">Methode die für jeden gefundenen Eintrag ausgeführt wird.</parm>
		/// <parm name="extendedDataContext">Benutzerkontext für jeden gefundenen Eintrag.</parm>
		/// <returns></returns>
		public Stream GetAllAdresseAsStream(int adr_Id,
			Action<object, object> extendedDataAction = null,
			object extendedDataContext = null)
		{
			return
				ExceptionManager.Process<Stream>(
					() =>
					{
						// Sicherheitsfilter generieren
						var permission = GeneratePermissionSqlAdresse();

                        // Sortierung generieren
                        var orderBy = this.GetAdresseOrderBy("");

						// Datenbankzugriff erstellen
						var sql = String.Format("SELECT COUNT_BIG(*) "
							+ "FROM {0}{3}{4}{5}; "
							+ "SELECT {1} "
							+ "FROM {0}{2}{3}{4}{5}{6}{7}{8}",
							AdresseTableName,
							AdresseDefaulSqlColums,
							AdresseJoin,
							" WHERE ",
							"[dbo].[Adresse].[Adr_Id] = @Adr_Id",
							permission,
                             String.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ",
                            orderBy,
							" OPTION (FAST 100)");

						// AsyncStream Stream
						var asyncStream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
						// The parameter factory receives the connection the stream uses, so
						// @Adr_Id is created for that connection at execution time. The count and
						// row statements share this single parameter.
						asyncStream.Initialize(sql,
							CommandType.Text,
							CommandBehavior.Default,
							connection =>
							{
								// Datenbank Parameter zurückgeben
								var param0 = connection.CreateParameter("@Adr_Id", () => adr_Id, DbType.Int32, 4, 10, 0);
								return new DbParameter[] { param0 };
							},
							CreateNewAdressePoco,
							extendedDataAction,
							extendedDataContext);

						return asyncStream;
					},
					null);
		}

		#endregion
		

		#region GetAllAdresse-Methoden

		/// <summary>
		/// Liefert eine AdressePoco-Liste.
		/// Es wird eine neue <see cref="IDatabaseConnection">Datenbankverbindung</see> erstellt!
		/// </summary>
		/// <returns></returns>
		public IEnumerable<AdressePoco> GetAllAdresse()
		{
			return
				ExceptionManager.Process<IEnumerable<AdressePoco>>(
					() =>
					{
						using (var connection = DatabaseConnectionsManager.CreateConnection())
						{
							// The result is fully read by ToList in the inner overload before the
							// connection is disposed.
							var result = GetAllAdresse(connection);
							return result;
						}
					},
					Enumerable.Empty<AdressePoco>());
		}

		/// <summary>
		/// Liefert eine AdressePoco-Liste.
		/// </summary>
		/// <param name="connection">Datenbankverbindung</param>
		/// <returns></returns>
		public IEnumerable<AdressePoco> GetAllAdresse(IDatabaseConnection connection)
		{
			// Without a WHERE clause, every row is read into memory. For large tables, the stream
			// variant avoids holding the whole list.
			return
				ExceptionManager.Process<IEnumerable<AdressePoco>>(
					() =>
					{
						// Sicherheitsfilter generieren
						var permission = GeneratePermissionSqlAdresse();

                        // Sortierung generieren
                        var orderBy = this.GetAdresseOrderBy("");

						// Datenbankzugriff erstellen
						var sql = String.Format("SELECT {0} "
							+ "FROM {1}{2}{3}{4}{5}{6}{7}",
							AdresseDefaulSqlColums,
							AdresseTableName,
							AdresseJoin,
							"",
							"",
							permission,
                            String.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ",
                            orderBy);

						// Datenkbankzugriff durchführen
						using (var reader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default))
						{
							// Ergebnisdatensätze an den PropertyChanged-Methoden cachen
							var result = GetAll(reader, IsAdresse, CreateNewAdressePoco);

							// Ergebnis zurückgeben
							return result.ToList();
						}
					},
					Enumerable.Empty<AdressePoco>());
		}

		/// <summary>
		/// Liefert ein Stream für alle Datensätze.
		/// </summary>
		/// <parm name="extendedDataAction">Methode die für jeden gefundenen Eintrag ausgeführt wird.</parm>
		/// <parm name="extendedDataContext">Benutzerkontext für jeden gefundenen Eintrag.</parm>
		/// <returns></returns>
		public Stream GetAllAdresseAsStream(Action<object, object> extendedDataAction = null, object extendedDataContext = null)
		{
			return
				ExceptionManager.Process<Stream>(
					() =>
					{
						// Sicherheitsfilter generieren
						var permission = GeneratePermissionSqlAdresse();

                        // Sortierung generieren
                        var orderBy = this.GetAdresseOrderBy("");

						// Datenbankzugriff erstellen
						var sql = String.Format("SELECT COUNT_BIG(*) "
							+ "FROM {0}{3}{4}{5}; "
							+ "SELECT {1} "
							+ "FROM {0}{2}{3}{4}{5}{6}{7}{8}",
							AdresseTableName,
							AdresseDefaulSqlColums,
							AdresseJoin,
							"",
							"",
							permission,
                            String.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ",
                            orderBy,
							" OPTION (FAST 100)");

						// AsyncStream Stream
						var asyncStream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
						// Neither statement has placeholders, so an empty parameter array is
						// enough.
						asyncStream.Initialize(sql,
							CommandType.Text,
							CommandBehavior.Default,
							connection =>
							{
								// Datenbank Parameter zurückgeben
								return new DbParameter[] { };
							},
							CreateNewAdressePoco,
							extendedDataAction,
							extendedDataContext);

						return asyncStream;
					},
					null);
		}

		#endregion
		

		#region GetAllAdresseByAdr_Id-Methoden

		/// <summary>
		/// Liefert AdressePocos basierend auf adr_Id.
		/// Es wird eine neue <see cref="IDatabaseConnection">Datenbankverbindung</see> erstellt!
		/// </summary>
		/// <param name="adr_Id">in</param>
		/// <returns></returns>
		public IEnumerable<AdressePoco> GetAllAdresseByAdr_Id(int adr_Id)
		{
			return
				ExceptionManager.Process<IEnumerable<AdressePoco>>(
					() =>
					{
						using (var connection = DatabaseConnectionsManager.CreateConnection())
						{
							// The result is fully read by ToList in the inner overload before the
							// connection is disposed.
							var result = GetAllAdresseByAdr_Id(connection, adr_Id);
							return result;
						}
					},
					Enumerable.Empty<AdressePoco>());
		}

		/// <summary>
		/// Liefert AdressePocos basierend auf adr_Id.
		/// </summary>
		/// <param name="connection">Datenbankverbindung</param>
		/// <param name="adr_Id">in</param>
		/// <returns></returns>
		public IEnumerable<AdressePoco> GetAllAdresseByAdr_Id(IDatabaseConnection connection, int adr_Id)
		{
			// @Adr_Id is declared as Int32 with size 4 and precision 10 to match the Adr_Id column
			// type registered in the column map.
			return
				ExceptionManager.Process<IEnumerable<AdressePoco>>(
					() =>
					{
						// Sicherheitsfilter generieren
						var permission = GeneratePermissionSqlAdresse();

                        // Sortierung generieren
                        var orderBy = this.GetAdresseOrderBy("");

						// Datenbankzugriff erstellen
						var sql = String.Format("SELECT {0} "
							+ "FROM {1}{2}"
							+ " WHERE "
							+ "[dbo].[Adresse].[Adr_Id] = @Adr_Id"
							+ "{3}{4}{5}",
							AdresseDefaulSqlColums,
							AdresseTableName,
							AdresseJoin,
							permission,
                            String.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ",
                            orderBy);

						// Datenbank Parameter sammeln
						var param0 = connection.CreateParameter("@Adr_Id", () => adr_Id, DbType.Int32, 4, 10, 0);

						// Datenkbankzugriff durchführen
						using (var reader = connection.ExecuteReader(sql, CommandType.Text, CommandBehavior.Default, new DbParameter[] { param0 }))
						{
							// Ergebnisdatensätze an den PropertyChanged-Methoden cachen
							var result = GetAll(reader, IsAdresse, CreateNewAdressePoco);

							// Ergebnis zurückgeben
							return result.ToList();
						}
					},
					Enumerable.Empty<AdressePoco>());
		}

		/// <summary>
		/// Liefert ein Stream für die Datensätze, die adr_Id entsprechen.
		/// </summary>
		/// <param name="adr_Id">in</param>
		/// <parm name="extendedDataAction">Methode die für jeden gefundenen Eintrag ausgeführt wird.</parm>
		/// <parm name="extendedDataContext">Benutzerkontext für jeden gefundenen Eintrag.</parm>
		/// <returns></returns>
		public Stream GetAllAdresseByAdr_IdAsStream(int adr_Id,
			Action<object, object> extendedDataAction = null,
			object extendedDataContext = null)
		{
			return
				ExceptionManager.Process<Stream>(
					() =>
					{
						// Sicherheitsfilter generieren
						var permission = GeneratePermissionSqlAdresse();

                        // Sortierung generieren
                        var orderBy = this.GetAdresseOrderBy("");

						// Datenbankzugriff erstellen
						var sql = String.Format("SELECT COUNT_BIG(*) "
							+ "FROM {0}{3}{4}{5}; "
							+ "SELECT {1} "
							+ "FROM {0}{2}{3}{4}{5}{6}{7}{8}",
							AdresseTableName,
							AdresseDefaulSqlColums,
							AdresseJoin,
							" WHERE ",
							"[dbo].[Adresse].[Adr_Id] = @Adr_Id",
							permission,
                            String.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ",
                            orderBy,
							" OPTION (FAST 100)");

						// AsyncStream Stream
						var asyncStream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
						// The same pattern applies: the parameter is created per stream
						// connection, and both statements in the batch use @Adr_Id.
						asyncStream.Initialize(sql,
							CommandType.Text,
							CommandBehavior.Default,
							connection =>
							{
								// Datenbank Parameter zurückgeben
								var param0 = connection.CreateParameter("@Adr_Id", () => adr_Id, DbType.Int32, 4, 10, 0);
								return new DbParameter[] { param0 };
							},
							CreateNewAdressePoco,
							extendedDataAction,
							extendedDataContext);

						return asyncStream;
					},
					null);
		}

		#endregion
		

		#endregion

	}
}
