/*
 * Reads, writes and deletes rows of the Person_Adresse table, and supplies reader helpers for
 * Person_Bankkonto rows, as members of the abstract data layer class. Reads build SELECT text from
 * the shared column list, the overridable join and order-by hooks and a permission clause, then
 * turn each row into a poco through the table's factory method. Writes take a sequence of pocos
 * and build a separate command for each one, whose columns and parameters follow the properties
 * flagged valid on that poco, and yield the rows the database reports back. Overloads without a
 * connection open one from DatabaseConnectionsManager, call the overload that takes a connection
 * and dispose the connection when it returns.
 */
namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    using Microsoft.Practices.ServiceLocation;
    using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Xml.Linq;
    using Daltetec.Pelriro.Shared.Core.Allgemein;
    using Daltetec.Framework.Server.Core.Infrastructure.Core;

    public abstract partial class PelriroAllgemeinDataLayerBase
    {
        #region Person_Adresse
        /// <summary>Ermittelt alle Person-Person_Adresses innerhalb der übergebenden <see cref="IDatabaseConnection"/> an Hand der Parameter: ps_Id, adr_Typ.</summary>
        /// <param name="connection">Die <see cref="IDatabaseConnection"/> auf der die Daten gehalten werden.</param>
        /// <returns>Alle Person_AdresseTabelle Elemente oder eine leere Collection falls keine Person_AdresseTabelle vorhanden sind.</returns>
        public IEnumerable<PersonAdressePoco> GetAllPersonAdresseByPsIdAndAdrTyp(IDatabaseConnection connection, int ps_Id, int? adr_Typ)
        {
            return ExceptionManager.Process(() =>
            {
                // The permission clause is appended directly after the WHERE condition, so it has
                // to be empty or start with a space and a connective such as AND to keep the
                // statement valid.
                string permissionSql = GeneratePermissionSqlPerson_Adresse();
                // An empty order-by from the hook leaves out the ORDER BY keyword as well, so rows
                // come back in whatever order the server chooses.
                string orderBy = this.GetPerson_AdresseOrderBy("");
                // The null test needs its own branch because "Adr_Typ = NULL" is never true in
                // SQL. With adr_Typ null, @IsNull_Adr_Typ is 1 and the first branch matches rows
                // whose Adr_Typ IS NULL. With adr_Typ 3, @IsNull_Adr_Typ is 0 and only rows with
                // Adr_Typ = 3 match.
                string sqlCommand = $"SELECT {PelriroAllgemeinDataLayerBase.Person_AdresseDefaulSqlColums} FROM {PelriroAllgemeinDataLayerBase.Person_AdresseTableName}{this.Person_AdresseJoin}{" WHERE "}{"[dbo].[Person_Adresse].[Ps_Id] = @Ps_Id AND ((@IsNull_Adr_Typ = 1 AND [dbo].[Person_Adresse].[Adr_Typ] IS NULL) OR ([dbo].[Person_Adresse].[Adr_Typ] = @Adr_Typ))"}{permissionSql}{(string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ")}{orderBy}";
                // ToList reads every row while the reader is still open; a lazy sequence returned
                // from inside the using block would be read only after the reader had been
                // disposed.
                using (DbDataReader dbDataReader = connection.ExecuteReader(sqlCommand, CommandType.Text, CommandBehavior.Default,
                        connection.CreateParameter("@Ps_Id", () => ps_Id, DbType.Int32, 4, 10, 0),
                        connection.CreateParameter("@Adr_Typ", () => (object)adr_Typ ?? DBNull.Value, DbType.Int32, 4, 10, 0),
                        connection.CreateParameter("@IsNull_Adr_Typ", () => adr_Typ == null ? 1 : 0, DbType.Boolean, 1, 1, 0)))
                    return GetAll(dbDataReader, IsPerson_Adresse, CreateNewPerson_AdressePoco).ToList();
            }, Enumerable.Empty<PersonAdressePoco>());
        }

        /// <summary>Ermittelt alle Person_Adresses innerhalb der übergebenden connection </summary>
        /// <returns>Alle Person_AdresseTabelle Elemente in Form eines stream oder null  eine leere Collection falls keine Person_AdresseTabelle vorhanden sind.</returns>
        public Stream GetAllPersonAdresseByPsIdAndAdrTypAsStream(int ps_Id, int? adr_Typ, Action<Object, Object> extendedDataAction = null, Object extendedDataContext = null)
        {
            return ExceptionManager.Process(() =>
            {
                string permissionSql = GeneratePermissionSqlPerson_Adresse();
                string orderBy = this.GetPerson_AdresseOrderBy("");
                // The first statement counts the matching rows with the same filter and permission
                // clause, but without the join and the ordering.
                string sqlCommand = $"SELECT COUNT_BIG(*) FROM {PelriroAllgemeinDataLayerBase.Person_AdresseTableName}{" WHERE "}{"[dbo].[Person_Adresse].[Ps_Id] = @Ps_Id AND ((@IsNull_Adr_Typ = 1 AND [dbo].[Person_Adresse].[Adr_Typ] IS NULL) OR ([dbo].[Person_Adresse].[Adr_Typ] = @Adr_Typ))"}{permissionSql}";
                // The second statement returns the rows themselves, so the batch produces two
                // result sets, count first. OPTION (FAST 100) asks SQL Server to plan for
                // returning the first 100 rows quickly.
                sqlCommand += $"; SELECT {PelriroAllgemeinDataLayerBase.Person_AdresseDefaulSqlColums} FROM {PelriroAllgemeinDataLayerBase.Person_AdresseTableName}{this.Person_AdresseJoin}{" WHERE "}{"[dbo].[Person_Adresse].[Ps_Id] = @Ps_Id AND ((@IsNull_Adr_Typ = 1 AND [dbo].[Person_Adresse].[Adr_Typ] IS NULL) OR ([dbo].[Person_Adresse].[Adr_Typ] = @Adr_Typ))"}{permissionSql}{(string.IsNullOrEmpty(orderBy) ? "" : " ORDER BY ")}{orderBy}{" OPTION (FAST 100)"}";
                // The stream instance comes from the service locator, and this method does not
                // open a connection of its own.
                AsyncSerializePocoStream stream = this.ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                // The parameters are built by a lambda that receives a connection, so they are
                // created for whichever connection the stream uses. ps_Id and adr_Typ are captured
                // by the lambdas and keep the values given to this method.
                stream.Initialize(sqlCommand, CommandType.Text, CommandBehavior.Default,
                        (connection) => new DbParameter[]
                        {
                            connection.CreateParameter("@Ps_Id", () => ps_Id, DbType.Int32, 4, 10, 0),
                            connection.CreateParameter("@Adr_Typ", () => (object)adr_Typ ?? DBNull.Value, DbType.Int32, 4, 10, 0),
                            connection.CreateParameter("@IsNull_Adr_Typ", () => adr_Typ == null ? 1 : 0, DbType.Boolean, 1, 1, 0)
                        }, this.CreateNewPerson_AdressePoco, extendedDataAction, extendedDataContext);
                // The returned stream carries the command, the parameter factory, the poco factory
                // and the extended data callback with its context.
                return stream;
            }, null);
        }

        /// <summary>
        /// Builds one SQL command from the properties that are valid on the given poco. The command
        /// text and its parameter list depend only on which properties are valid, not on their
        /// values.
        /// </summary>
        private static IDatabaseCommand CreateInsertOrUpdateCommand(IDatabaseConnection connection, PersonAdressePoco poco)
        {
            StringBuilder cmd = new StringBuilder();
            // isFirst becomes true once any item has been written to the current list, so every
            // later item gets a leading comma; it is reset to false before each new list. Example:
            // with only Ps_Id and dbElster valid, the INSERT list is "[Ps_Id], [dbElster]".
            bool isFirst = false;

            // OUTPUT ... INTO needs a table to write into. The table variable holds all six
            // columns, so the final SELECT * returns them in the order Zt_Id, Adr_Id, Ps_Id,
            // Adr_Typ, dbElster, RowVersion.
            cmd.Append($"DECLARE @tmpTab table(");
            cmd.Append($"[Zt_Id] int");
            cmd.Append($",[Adr_Id] int");
            cmd.Append($",[Ps_Id] int");
            cmd.Append($",[Adr_Typ] int");
            cmd.Append($",[dbElster] smallint");
            cmd.Append($",[RowVersion] binary(8)");
            cmd.Append($"); ");
            // A server that reports major version 10 or higher gets a single MERGE statement; any
            // other server gets an UPDATE followed by a conditional INSERT.
            if (connection.GetDatabaseVersion().Major >= 10)
            {
                cmd.Append($"MERGE [dbo].[Person_Adresse] ");
                // The source row is one SELECT of parameters, aliased to column names, containing
                // only the properties that are valid on the poco.
                cmd.Append($"USING (SELECT ");
                if (poco.GetIsValidFast("Zt_Id"))
                {
                    cmd.Append(isFirst ? ", " : "");
                    cmd.Append($"@Zt_Id AS [Zt_Id]");
                    isFirst = true;
                }
                if (poco.GetIsValidFast("Adr_Id"))
                {
                    cmd.Append(isFirst ? ", " : "");
                    cmd.Append($"@Adr_Id AS [Adr_Id]");
                    isFirst = true;
                }
                if (poco.GetIsValidFast("Ps_Id"))
                {
                    cmd.Append(isFirst ? ", " : "");
                    cmd.Append($"@Ps_Id AS [Ps_Id]");
                    isFirst = true;
                }
                if (poco.GetIsValidFast("Adr_Typ"))
                {
                    cmd.Append(isFirst ? ", " : "");
                    cmd.Append($"@Adr_Typ AS [Adr_Typ]");
                    isFirst = true;
                }
                if (poco.GetIsValidFast("dbElster"))
                {
                    cmd.Append(isFirst ? ", " : "");
                    cmd.Append($"@dbElster AS [dbElster]");
                    isFirst = true;
                }
                if (poco.GetIsValidFast("RowVersion"))
                {
                    cmd.Append(isFirst ? ", " : "");
                    cmd.Append($"@RowVersion AS [RowVersion]");
                    isFirst = true;
                }
                cmd.Append($") [source] ");
                // A row counts as existing when all three key columns Adr_Id, Ps_Id and Zt_Id
                // match.
                cmd.Append($" ON [dbo].[Person_Adresse].[Adr_Id] = [source].[Adr_Id]");
                cmd.Append($" AND [dbo].[Person_Adresse].[Ps_Id] = [source].[Ps_Id]");
                cmd.Append($" AND [dbo].[Person_Adresse].[Zt_Id] = [source].[Zt_Id]");
                // The update runs only when the stored RowVersion is less than or equal to the
                // given one, compared as binary values. If the stored value is greater, the
                // matched row is left alone and OUTPUT produces no row for it.
                cmd.Append($" WHEN MATCHED AND [dbo].[Person_Adresse].[RowVersion] <= source.[RowVersion]");
                // Only Adr_Typ and dbElster are changed. The key columns form the match condition,
                // and RowVersion is not written by either branch.
                cmd.Append($" THEN UPDATE SET ");
                isFirst = false;
                if (poco.GetIsValidFast("Adr_Typ"))
                {
                    cmd.Append(isFirst ? ", " : "");
                    cmd.Append($"[Adr_Typ] = source.[Adr_Typ]");
                    isFirst = true;
                }
                if (poco.GetIsValidFast("dbElster"))
                {
                    cmd.Append(isFirst ? ", " : "");
                    cmd.Append($"[dbElster] = source.[dbElster]");
                    isFirst = true;
                }
                // The INSERT column list and the VALUES list below are built under identical
                // validity checks, so the two lists always have the same length and order.
                cmd.Append($" WHEN NOT MATCHED THEN INSERT(");
                isFirst = false;
                if (poco.GetIsValidFast("Zt_Id"))
                {
                    cmd.Append(isFirst ? ", " : "");
                    cmd.Append($"[Zt_Id]");
                    isFirst = true;
                }
                if (poco.GetIsValidFast("Adr_Id"))
                {
                    cmd.Append(isFirst ? ", " : "");
                    cmd.Append($"[Adr_Id]");
                    isFirst = true;
                }
                if (poco.GetIsValidFast("Ps_Id"))
                {
                    cmd.Append(isFirst ? ", " : "");
                    cmd.Append($"[Ps_Id]");
                    isFirst = true;
                }
                if (poco.GetIsValidFast("Adr_Typ"))
                {
                    cmd.Append(isFirst ? ", " : "");
                    cmd.Append($"[Adr_Typ]");
                    isFirst = true;
                }
                if (poco.GetIsValidFast("dbElster"))
                {
                    cmd.Append(isFirst ? ", " : "");
                    cmd.Append($"[dbElster]");
                    isFirst = true;
                }
                cmd.Append($") VALUES (");
                isFirst = false;
                if (poco.GetIsValidFast("Zt_Id"))
                {
                    cmd.Append(isFirst ? ", " : "");
                    cmd.Append($"@Zt_Id");
                    isFirst = true;
                }
                if (poco.GetIsValidFast("Adr_Id"))
                {
                    cmd.Append(isFirst ? ", " : "");
                    cmd.Append($"@Adr_Id");
                    isFirst = true;
                }
                if (poco.GetIsValidFast("Ps_Id"))
                {
                    cmd.Append(isFirst ? ", " : "");
                    cmd.Append($"@Ps_Id");
                    isFirst = true;
                }
                if (poco.GetIsValidFast("Adr_Typ"))
                {
                    cmd.Append(isFirst ? ", " : "");
                    cmd.Append($"@Adr_Typ");
                    isFirst = true;
                }
                if (poco.GetIsValidFast("dbElster"))
                {
                    cmd.Append(isFirst ? ", " : "");
                    cmd.Append($"@dbElster");
                    isFirst = true;
                }
                // COALESCE takes the value from Inserted when there is one and otherwise from
                // Deleted. This yields one complete row per affected record. Nullable columns are read
                // from Inserted alone, so a column updated to NULL reports NULL.
                cmd.Append($") OUTPUT ");
                cmd.Append($"COALESCE(Inserted.[Zt_Id], Deleted.[Zt_Id]) AS [Zt_Id]");
                cmd.Append($",COALESCE(Inserted.[Adr_Id], Deleted.[Adr_Id]) AS [Adr_Id]");
                cmd.Append($",COALESCE(Inserted.[Ps_Id], Deleted.[Ps_Id]) AS [Ps_Id]");
                cmd.Append($",Inserted.[Adr_Typ] AS [Adr_Typ]");
                cmd.Append($",COALESCE(Inserted.[dbElster], Deleted.[dbElster]) AS [dbElster]");
                cmd.Append($",COALESCE(Inserted.[RowVersion], Deleted.[RowVersion]) AS [RowVersion]");
                // Rows from the OUTPUT clause go into @tmpTab, and the SELECT that follows returns
                // them as the command's result set. A matched row that was skipped for its
                // RowVersion leaves the table empty.
                cmd.Append($" INTO @tmpTab; ");
                cmd.Append($"SELECT * FROM @tmpTab; ");
            }
            else
            {
                // The pre-MERGE path first tries an UPDATE with the same key and RowVersion rules
                // as the MERGE above.
                cmd.Append($" UPDATE [dbo].[Person_Adresse] SET ");
                isFirst = false;
                if (poco.GetIsValidFast("Adr_Typ"))
                {
                    cmd.Append(isFirst ? ", " : "");
                    cmd.Append($"[dbo].[Person_Adresse].[Adr_Typ] = @Adr_Typ");
                    isFirst = true;
                }
                if (poco.GetIsValidFast("dbElster"))
                {
                    cmd.Append(isFirst ? ", " : "");
                    cmd.Append($"[dbo].[Person_Adresse].[dbElster] = @dbElster");
                    isFirst = true;
                }
                cmd.Append($" OUTPUT ");
                cmd.Append($"Inserted.[Zt_Id] AS [Zt_Id]");
                cmd.Append($",Inserted.[Adr_Id] AS [Adr_Id]");
                cmd.Append($",Inserted.[Ps_Id] AS [Ps_Id]");
                cmd.Append($",Inserted.[Adr_Typ] AS [Adr_Typ]");
                cmd.Append($",Inserted.[dbElster] AS [dbElster]");
                cmd.Append($",Inserted.[RowVersion] AS [RowVersion]");
                cmd.Append($" INTO @tmpTab ");
                cmd.Append($" WHERE [dbo].[Person_Adresse].[Adr_Id] = @Adr_Id");
                cmd.Append($" AND [dbo].[Person_Adresse].[Ps_Id] = @Ps_Id");
                cmd.Append($" AND [dbo].[Person_Adresse].[Zt_Id] = @Zt_Id");
                // For example, a stored RowVersion of 0x0000000000000009 against a given
                // 0x0000000000000007 fails this test, so nothing is updated and @tmpTab stays
                // empty.
                cmd.Append($" AND [dbo].[Person_Adresse].[RowVersion] <= @RowVersion");
                cmd.Append($"; ");

                // The INSERT runs only when the update wrote nothing and no row with these three
                // keys exists. A row that exists with a newer RowVersion is therefore neither
                // updated nor inserted.
                cmd.Append($" IF 0 = (SELECT COUNT_BIG(*) FROM @tmpTab) ");
                cmd.Append($" AND 0 = (SELECT COUNT_BIG(*) FROM [dbo].[Person_Adresse] ");
                cmd.Append($" WHERE [dbo].[Person_Adresse].[Adr_Id] = @Adr_Id");
                cmd.Append($" AND [dbo].[Person_Adresse].[Ps_Id] = @Ps_Id");
                cmd.Append($" AND [dbo].[Person_Adresse].[Zt_Id] = @Zt_Id");
                cmd.Append($")");

                #region -- Insert Person_AdresseTabelle --
                // The INSERT column list uses the same validity checks as the MERGE insert, and
                // RowVersion is again left out.
                cmd.Append($"INSERT INTO [dbo].[Person_Adresse](");
                isFirst = false;
                if (poco.GetIsValidFast("Zt_Id"))
                {
                    cmd.Append(isFirst ? ", " : "");
                    cmd.Append($"[dbo].[Person_Adresse].[Zt_Id]");
                    isFirst = true;
                }
                if (poco.GetIsValidFast("Adr_Id"))
                {
                    cmd.Append(isFirst ? ", " : "");
                    cmd.Append($"[dbo].[Person_Adresse].[Adr_Id]");
                    isFirst = true;
                }
                if (poco.GetIsValidFast("Ps_Id"))
                {
                    cmd.Append(isFirst ? ", " : "");
                    cmd.Append($"[dbo].[Person_Adresse].[Ps_Id]");
                    isFirst = true;
                }
                if (poco.GetIsValidFast("Adr_Typ"))
                {
                    cmd.Append(isFirst ? ", " : "");
                    cmd.Append($"[dbo].[Person_Adresse].[Adr_Typ]");
                    isFirst = true;
                }
                if (poco.GetIsValidFast("dbElster"))
                {
                    cmd.Append(isFirst ? ", " : "");
                    cmd.Append($"[dbo].[Person_Adresse].[dbElster]");
                    isFirst = true;
                }
                cmd.Append($") OUTPUT ");
                cmd.Append($"Inserted.[Zt_Id] AS [Zt_Id]");
                cmd.Append($",Inserted.[Adr_Id] AS [Adr_Id]");
                cmd.Append($",Inserted.[Ps_Id] AS [Ps_Id]");
                cmd.Append($",Inserted.[Adr_Typ] AS [Adr_Typ]");
                cmd.Append($",Inserted.[dbElster] AS [dbElster]");
                cmd.Append($",Inserted.[RowVersion] AS [RowVersion]");
                cmd.Append($" INTO @tmpTab ");
                cmd.Append($"VALUES (");
                isFirst = false;
                if (poco.GetIsValidFast("Zt_Id"))
                {
                    cmd.Append(isFirst ? ", " : "");
                    cmd.Append($"@Zt_Id");
                    isFirst = true;
                }
                if (poco.GetIsValidFast("Adr_Id"))
                {
                    cmd.Append(isFirst ? ", " : "");
                    cmd.Append($"@Adr_Id");
                    isFirst = true;
                }
                if (poco.GetIsValidFast("Ps_Id"))
                {
                    cmd.Append(isFirst ? ", " : "");
                    cmd.Append($"@Ps_Id");
                    isFirst = true;
                }
                if (poco.GetIsValidFast("Adr_Typ"))
                {
                    cmd.Append(isFirst ? ", " : "");
                    cmd.Append($"@Adr_Typ");
                    isFirst = true;
                }
                if (poco.GetIsValidFast("dbElster"))
                {
                    cmd.Append(isFirst ? ", " : "");
                    cmd.Append($"@dbElster");
                    isFirst = true;
                }
                cmd.Append($"); ");
                cmd.Append($"SELECT * FROM @tmpTab;");
                #endregion -- Insert Person_AdresseTabelle --
            }

            // Parameters are declared under the same validity checks as their references in the
            // text, with Int16 for the smallint dbElster and 8 bytes for RowVersion. No values are
            // set here; the caller assigns them by name.
            var parameter = new List<DbParameter>();
            if (poco.GetIsValidFast("Zt_Id"))
            {
                parameter.Add(connection.CreateParameter("@Zt_Id", DbType.Int32, 4, 10, 0));
            }
            if (poco.GetIsValidFast("Adr_Id"))
            {
                parameter.Add(connection.CreateParameter("@Adr_Id", DbType.Int32, 4, 10, 0));
            }
            if (poco.GetIsValidFast("Ps_Id"))
            {
                parameter.Add(connection.CreateParameter("@Ps_Id", DbType.Int32, 4, 10, 0));
            }
            if (poco.GetIsValidFast("Adr_Typ"))
            {
                parameter.Add(connection.CreateParameter("@Adr_Typ", DbType.Int32, 4, 10, 0));
            }
            if (poco.GetIsValidFast("dbElster"))
            {
                parameter.Add(connection.CreateParameter("@dbElster", DbType.Int16, 2, 5, 0));
            }
            if (poco.GetIsValidFast("RowVersion"))
            {
                parameter.Add(connection.CreateParameter("@RowVersion", DbType.Binary, 8, 0, 0));
            }

            // The command is returned unprepared and without values;
            // InsertOrUpdatePreparedPersonAdresse prepares it and fills it in.
            return connection.CreateCommand(cmd.ToString(), CommandType.Text, parameter.ToArray());
        }

        /// <summary>Fügt ein Person_AdressePoco in die Datenbank ein oder Aktualisiert es wenn dieses schon vorhanden ist.</summary>
        /// <param name="poco">Das Person_AdressePoco welches eingefügt oder Aktualisiert werden soll.</param>
        /// <returns>Das eingefügte/aktualisierte Person_AdressePoco.</returns>
        public PersonAdressePoco InsertOrUpdatePersonAdresse(PersonAdressePoco poco)
        {
            // Turns the single poco into a sequence and returns the first reported row. The result
            // is null when no row comes back, for example when the stored RowVersion is newer than
            // the poco's.
            return this.InsertOrUpdatePreparedPersonAdresse(poco.AsEnumerable()).FirstOrDefault();
        }

        /// <summary>Fügt ein Person_AdressePoco in die Datenbank ein oder Aktualisiert es wenn dieses schon vorhanden ist.</summary>
        /// <param name="poco">Das Person_AdressePoco welches eingefügt oder Aktualisiert werden soll.</param>
        /// <returns>Das eingefügte/aktualisierte Person_AdressePoco.</returns>
        public PersonAdressePoco InsertOrUpdatePersonAdresse(IDatabaseConnection connection, PersonAdressePoco poco)
        {
            // FirstOrDefault stops the lazy iteration after the first row, which covers the single
            // command built for this poco.
            return this.InsertOrUpdatePreparedPersonAdresse(connection, poco.AsEnumerable()).FirstOrDefault();
        }

        /// <summary>Fügt ein Person_AdressePoco in die Datenbank ein oder Aktualisiert es wenn dieses schon vorhanden ist.</summary>
        /// <param name="pocos">Die zu hinzufügenden Person_AdresseTabelle</param>
        /// <returns>Die eingefügten/aktualisierten Person_AdressePocos.</returns>
        public IEnumerable<PersonAdressePoco> InsertOrUpdatePreparedPersonAdresse(IEnumerable<PersonAdressePoco> pocos)
        {
            using (var connection = this.DatabaseConnectionsManager.CreateConnection())
            {
                // ToList runs the lazy iterator to its end while the connection is still open;
                // without it the commands would run only after the using block had disposed the
                // connection.
                return this.InsertOrUpdatePreparedPersonAdresse(connection, pocos).ToList();
            }
        }

        /// <summary>Fügt ein Person_AdressePoco in die Datenbank ein oder Aktualisiert es wenn dieses schon vorhanden ist.</summary>
        /// <param name="pocos">Die zu hinzufügenden Person_AdresseTabelle</param>
        /// <returns>Die eingefügten/aktualisierten Person_AdressePocos.</returns>
        public IEnumerable<PersonAdressePoco> InsertOrUpdatePreparedPersonAdresse(IDatabaseConnection connection, IEnumerable<PersonAdressePoco> pocos)
        {
            // The current command is kept outside the loop so that the finally block can dispose
            // the last one. This method is an iterator, so no command runs until the caller
            // enumerates the result.
            IDatabaseCommand preparedCommand = null;
            try
            {
                foreach (var poco in pocos)
                {
                    // The command is built from each poco's own valid fields, so no row reuses
                    // another row's values. An empty sequence builds no command and returns nothing.
                    if (preparedCommand != null)
                    {
                        // A new command is built for every poco, so the previous one is disposed
                        // first.
                        preparedCommand.Dispose();
                    }
                    // Building one command per poco lets each row send only its own valid columns.
                    // Two pocos with different valid properties get different SQL texts.
                    preparedCommand = PelriroAllgemeinDataLayerBase.CreateInsertOrUpdateCommand(connection, poco);
                    // Prepare is called on each new command, because the command text can change
                    // from one poco to the next.
                    preparedCommand.Prepare();
                    // Only the properties valid on this poco are assigned.
                    if (poco.GetIsValidFast("Zt_Id"))
                        preparedCommand["@Zt_Id"] = poco.Zt_Id;
                    if (poco.GetIsValidFast("Adr_Id"))
                        preparedCommand["@Adr_Id"] = poco.Adr_Id;
                    if (poco.GetIsValidFast("Ps_Id"))
                        preparedCommand["@Ps_Id"] = poco.Ps_Id;
                    if (poco.GetIsValidFast("Adr_Typ"))
                        preparedCommand["@Adr_Typ"] = (object)poco.Adr_Typ;
                    if (poco.GetIsValidFast("dbElster"))
                        preparedCommand["@dbElster"] = (object)poco.dbElster;
                    if (poco.GetIsValidFast("RowVersion"))
                        preparedCommand["@RowVersion"] = poco.RowVersion;
                    // Each command produces at most one result row, read from @tmpTab at the end
                    // of the batch.
                    using (var reader = connection.ExecuteReader(preparedCommand))
                    {
                        // ToList reads all rows of this command's output before the first one is
                        // handed to the caller.
                        foreach (var item in GetAll(reader, IsPerson_Adresse, this.CreateNewPerson_AdressePoco).ToList())
                            yield return item;
                    }
                }
            }
            finally
            {
                // This runs when the loop ends or when the caller stops enumerating early, and it
                // disposes whichever command was built last.
                preparedCommand?.Dispose();
            }
        }

        /// <summary> Löscht alle in pocos enthaltenen Person_AdresseTabelle aus der Datenbank.</summary>
        /// <param name="pocos">Alle zu löschenden Person_AdresseTabelle.</param>
        public void DeletePreparedPersonAdresse(IEnumerable<PersonAdressePoco> pocos)
        {
            using (var connection = this.DatabaseConnectionsManager.CreateConnection())
                this.DeletePreparedPersonAdresse(connection, pocos);
        }

        /// <summary> Löscht alle in pocos enthaltenen Person_AdresseTabelle aus der Datenbank.</summary>
        /// <param name="pocos">Alle zu löschenden Person_AdresseTabelle.</param>
        public void DeletePreparedPersonAdresse(IDatabaseConnection connection, IEnumerable<PersonAdressePoco> pocos)
        {
            // The delete matches on the same three key columns that the insert-or-update uses; a
            // poco with no matching row deletes nothing.
            const string sqlCommand = @"DELETE FROM [dbo].[Person_Adresse]  
                           WHERE [dbo].[Person_Adresse].[Adr_Id] = @Adr_Id
                             AND [dbo].[Person_Adresse].[Ps_Id] = @Ps_Id
                             AND [dbo].[Person_Adresse].[Zt_Id] = @Zt_Id
                            ";
            // A single command with the three key parameters serves every poco, because the text
            // does not depend on the poco.
            using (IDatabaseCommand preparedCommand = connection.CreateCommand(sqlCommand, CommandType.Text,
                        connection.CreateParameter("@Zt_Id", DbType.Int32, 4, 10, 0),
                        connection.CreateParameter("@Adr_Id", DbType.Int32, 4, 10, 0),
                        connection.CreateParameter("@Ps_Id", DbType.Int32, 4, 10, 0)))
            {
                // Preparing once before the loop lets the server reuse the plan for each poco.
                preparedCommand.Prepare();
                // For each poco, the lambda overwrites the three key values and then executes the
                // delete for that poco alone.
                pocos.AllExecute((p) =>
                {
                    preparedCommand["@Zt_Id"] = p.Zt_Id;
                    preparedCommand["@Adr_Id"] = p.Adr_Id;
                    preparedCommand["@Ps_Id"] = p.Ps_Id;
                    connection.ExecuteNonQuery(preparedCommand);
                });
            }
        }

        /// <summary>
        /// Liefert die aktuelle ID für den angeforderten Wertebereich für die Tabelle "Person_Adresse"
        /// </summary>
        /// <param name="startTransaction">True startet eine Transaktion.</param>
        public int? GetLookupIdPersonAdresse(bool startTransaction)
        {
            // Opens its own connection and disposes it once the lookup value has been returned.
            using (var connection = this.DatabaseConnectionsManager.CreateConnection())
                return this.GetLookupIdPersonAdresse(connection, startTransaction);
        }

        /// <summary>
        /// Liefert die aktuelle ID für den angeforderten Wertebereich für die Tabelle "Person_Adresse"
        /// </summary>
        /// <param name="connection">Die <see cref="IDatabaseConnection"/> auf der die Daten gehalten werden.</param>
        /// <param name="startTransaction">True startet eine Transaktion.</param>
        public int? GetLookupIdPersonAdresse(IDatabaseConnection connection, bool startTransaction)
        {
            // Passes the table name "Person_Adresse" and the transaction flag on to GetLookupId,
            // using the given connection.
            return this.GetLookupId(connection, "Person_Adresse", startTransaction);
        }

        #endregion Person_Adresse
        #region Person_Bankkonto
        /// <summary>Die Join für den Select aus der Person_BankkontoTabelle</summary>
        protected virtual string Person_BankkontoJoin => @"";

        /// <summary>Sortiert die Person_Bankkontos (muss überschrieben werden).</summary>
        /// <param name = "orderBy">Ggf. vorhandene Sortierung an die die namespace hinzukommt.</param>
        /// <returns>Sortierung gemäß angegebener MultiPropertySortierung.</returns>
        protected virtual string GetPerson_BankkontoOrderBy(string orderBy)
        {
            // Returns the given ordering unchanged; an empty string means the caller adds no ORDER
            // BY.
            return orderBy;
        }

        /// <summary>Erzeugt ein leeres Person_BankkontoPoco anhand der geforderten Daten aus dem DbDataReader</summary>
        /// <param name="dbDataReader">DbDataReader</param>
        /// <returns>Person_BankkontoPoco (nie null)</returns>
        protected PersonBankkontoPoco CreateNewPerson_BankkontoPoco(DbDataReader dbDataReader)
        {
            // Reads all four columns by name, so the reader has to contain Zt_Id, Ps_Id, Bk_Id and
            // RowVersion.
            return new PersonBankkontoPoco()
            {
                Zt_Id = dbDataReader.GetInt32("Zt_Id"),
                Ps_Id = dbDataReader.GetInt32("Ps_Id"),
                Bk_Id = dbDataReader.GetInt32("Bk_Id"),
                RowVersion = dbDataReader.GetBinary("RowVersion"),
            };
        }

        /// <summary>Erzeugt ein leeres Person_BankkontoPoco so, wie es durch das Template vorgegeben ist, anhand der geforderten Daten aus dem DbDataReader </summary>
        /// <param name="dbDataReader">DbDataReader</param>
        /// <param name="template">Template, welches das Person_BankkontoPoco definiert</param>
        /// <returns>PersonBankkontoPoco (nie null)</returns>
        protected PersonBankkontoPoco CreateNewPerson_BankkontoPocoByTemplate(DbDataReader dbDataReader, PersonBankkontoPoco template)
        {
            // Only properties flagged valid on the template are read from the reader, so a partial
            // column list from GetPerson_BankkontoDefaulSqlColumsFromTemplate can be mapped
            // without errors.
            if (template != null && template.ValidProperties != null)
            {
                PersonBankkontoPoco poco = new PersonBankkontoPoco();
                if (template.GetIsValidFast("Zt_Id"))
                    poco.Zt_Id = dbDataReader.GetInt32("Zt_Id");
                if (template.GetIsValidFast("Ps_Id"))
                    poco.Ps_Id = dbDataReader.GetInt32("Ps_Id");
                if (template.GetIsValidFast("Bk_Id"))
                    poco.Bk_Id = dbDataReader.GetInt32("Bk_Id");
                if (template.GetIsValidFast("RowVersion"))
                    poco.RowVersion = dbDataReader.GetBinary("RowVersion");
                return poco;

            }
            // A null template, or one without ValidProperties, falls back to the full mapping of
            // all four columns.
            return CreateNewPerson_BankkontoPoco(dbDataReader);
        }

        /// <summary>Liefert alle informationen anhand des Templates welche notwendig sind Person_BankkontoPocos zu erzeugen.</summary>
        /// <param name="template">Template, welches das Person_BankkontoPoco definiert</param>
        /// <returns>Der Sql-Spaltenstatement anhand der Population.</returns>
        protected static string GetPerson_BankkontoDefaulSqlColumsFromTemplate(PersonBankkontoPoco template)
        {
            // Builds a column list that matches the template's valid properties. A null template,
            // or one without ValidProperties, gets the full default list.
            if (template != null && template.ValidProperties != null)
            {
                StringBuilder sqlColumns = new StringBuilder();
                string tableName = PelriroAllgemeinDataLayerBase.Person_BankkontoTableName;
                if (template.GetIsValidFast("Zt_Id"))
                    sqlColumns.AppendFormat("{0}.[{1}],", tableName, "Zt_Id");
                if (template.GetIsValidFast("Ps_Id"))
                    sqlColumns.AppendFormat("{0}.[{1}],", tableName, "Ps_Id");
                if (template.GetIsValidFast("Bk_Id"))
                    sqlColumns.AppendFormat("{0}.[{1}],", tableName, "Bk_Id");
                if (template.GetIsValidFast("RowVersion"))
                    sqlColumns.AppendFormat("{0}.[{1}],", tableName, "RowVersion");
                // Every entry ends in a comma, so the last comma is removed. Example: with Zt_Id
                // and Bk_Id valid the result is "{table}.[Zt_Id],{table}.[Bk_Id]", and with none
                // valid it is an empty string.
                string result = sqlColumns.ToString().Trim();
                if (result.Length > 0 && result.EndsWith(","))
                    result = result.Remove(result.Length - 1);
                return result;
            }
            return Person_BankkontoDefaulSqlColums;
        }

        /// <summary>Prüft ob der Reader in der Person_BankkontoTabelle steht</summary>
        /// <param name="dbDataReader">DbDataReader</param>
        /// <returns>Gibt True zurück falls der Reader in dieser Tabelle steht.</returns>
        protected static bool IsPerson_Bankkonto(DbDataReader dbDataReader)
        {
            // Requires at least four columns, since 3 < FieldCount, with Zt_Id, Ps_Id, Bk_Id and
            // RowVersion as the first four names in this exact order. Extra columns after them are
            // allowed.
            return 3 < dbDataReader.FieldCount && dbDataReader.GetName(0) == "Zt_Id" && dbDataReader.GetName(1) == "Ps_Id" && dbDataReader.GetName(2) == "Bk_Id" && dbDataReader.GetName(3) == "RowVersion";
        }

        /// <summary>
        /// <see cref="WatcherBase{PersonBankkontoPoco}"/> für Personen_Bankkonto.
        /// </summary>
        public WatcherBase<PersonBankkontoPoco> CreatePersonBankkontoWatcher()
        {
            // Each call creates a new watcher and hands it the service locator and the full-row
            // factory.
            return new PersonBankkontoWatcher(this.ServiceLocator, this.CreateNewPerson_BankkontoPoco);
        }

        /// <summary>
        /// Liefert das <see cref="IDatabaseTableColumnInformation"/> für die Tabelle Person_Bankkonto.
        /// </summary>
        public IDatabaseTableColumnInformation GetPerson_BankkontoDatabaseTableColumnInformation
        {
            get
            {
                // The column information is built on the first read and cached in the field; later
                // reads return the same instance.
                if (this._Person_BankkontoDatabaseTableColumnInformation == null)
                {
                    this._Person_BankkontoDatabaseTableColumnInformation = new DatabaseTableColumnInformation();
                    this._Person_BankkontoDatabaseTableColumnInformation.TableName = Person_BankkontoTableName;
                    this._Person_BankkontoDatabaseTableColumnInformation.Columns.Add("Zt_Id", new DatabaseColumnInformation { ColumnName = "[Zt_Id]", DataType = DbType.Int32, IsNullable = false, SqlDataType = SqlDbType.Int });
                    this._Person_BankkontoDatabaseTableColumnInformation.Columns.Add("Ps_Id", new DatabaseColumnInformation { ColumnName = "[Ps_Id]", DataType = DbType.Int32, IsNullable = false, SqlDataType = SqlDbType.Int });
                    this._Person_BankkontoDatabaseTableColumnInformation.Columns.Add("Bk_Id", new DatabaseColumnInformation { ColumnName = "[Bk_Id]", DataType = DbType.Int32, IsNullable = false, SqlDataType = SqlDbType.Int });
                    // RowVersion is declared as non-nullable binary with SQL type Timestamp, which
                    // SQL Server stores as 8 bytes.
                    this._Person_BankkontoDatabaseTableColumnInformation.Columns.Add("RowVersion", new DatabaseColumnInformation { ColumnName = "[RowVersion]", DataType = DbType.Binary, IsNullable = false, SqlDataType = SqlDbType.Timestamp });
                }
                return this._Person_BankkontoDatabaseTableColumnInformation;
            }
        }

        #endregion Person_Bankkonto
        #region PermissionSql
        /// <summary>
        /// Generiert alle SQL-Klauseln basierend auf dem Berechtigungskonzept für die Person_BankkontoTabelle.
        /// </summary>
        /// <returns>SQL-Berechtigungsklauseln.</returns>
        private string GeneratePermissionSqlPerson_Bankkonto()
        {
            // An empty string adds no condition when it is appended after a WHERE clause.
            return string.Empty;
        }

        #endregion PermissionSql
    }

}
