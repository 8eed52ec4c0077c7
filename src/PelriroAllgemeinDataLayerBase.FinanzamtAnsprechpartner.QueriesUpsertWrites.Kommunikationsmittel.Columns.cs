/*
 * Reads, streams, upserts and deletes rows of [dbo].[tFinanzamtAnsprechpartner], and adds the
 * join, ordering and row-mapping hooks for Kommunikationsmittel rows. Read queries are assembled
 * from the table name, default column list, join text, the generated permission fragment and an
 * optional ORDER BY. They are then either read into a list through GetAll or handed to an
 * AsyncSerializePocoStream as a count query followed by a row query. Writes go through
 * CreateInsertOrUpdateCommand, which builds SQL and parameters only for fields the poco reports
 * valid, and InsertOrUpdatePreparedFinanzamtAnsprechpartner, which fills those parameters and
 * yields the rows the statement outputs. Overloads without a connection open one from
 * DatabaseConnectionsManager and dispose it after materializing the result, while overloads taking
 * a connection leave its lifetime to the caller.
 */
using Daltetec.Pelriro.Server.Core.DataLayerInterfaces;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Collections.Generic;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using Daltetec.Framework.Server.Core.Infrastructure;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Pelriro.Shared.Core.Allgemein;
using System;
using Microsoft.Practices.ServiceLocation;
using System.IO;

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    public abstract partial class PelriroAllgemeinDataLayerBase
    {
        #region tFinanzamtAnsprechpartner
        /// <summary>
        /// Gibt alle tFinanzamtAnsprechpartner zurück.
        /// </summary>
        public IEnumerable<FinanzamtAnsprechpartnerPoco> GetAllFinanzamtAnsprechpartner(IDatabaseConnection connection)
        {
            return ExceptionManager.Process(() =>
                {
                    // The permission fragment is spliced in directly after the join text and
                    // before any ORDER BY, so whatever text it returns lands in that position of
                    // the statement.
                    string tablePermissionfragment = GeneratePermissionSqltFinanzamtAnsprechpartner();
                    // Ordering starts from an empty string; the virtual hook may add to it, and if
                    // it still returns empty the query below gets no ORDER BY keyword at all.
                    string orderBy = GettFinanzamtAnsprechpartnerOrderBy(String.Empty);
                    // Example: with an empty join and an empty orderBy the text reduces to SELECT,
                    // the default columns, FROM, the table name and then the permission fragment;
                    // the two String.Empty slots add nothing and sit where the filtered overloads
                    // place their WHERE clause.
                    string query = $@"SELECT {tFinanzamtAnsprechpartnerDefaulSqlColums} FROM {tFinanzamtAnsprechpartnerTableName}{tFinanzamtAnsprechpartnerJoin}{String.Empty}{String.Empty}{tablePermissionfragment}{(String.IsNullOrEmpty(orderBy) ? String.Empty : " ORDER BY ")}{orderBy}";

                    using (DbDataReader reader = connection.ExecuteReader(query, CommandType.Text, CommandBehavior.Default))
                    {
                        // ToList reads every row while the reader is still open; returning the
                        // lazy sequence instead would let the using block close the reader before
                        // the caller enumerated it.
                        return GetAll(reader, IstFinanzamtAnsprechpartner, CreateNewtFinanzamtAnsprechpartnerPoco).ToList();
                    }

                }, Enumerable.Empty<FinanzamtAnsprechpartnerPoco>());
        }
        
        /// <summary>
        /// This overload takes no connection: the query text and a parameter callback are handed to
        /// a stream object, and that object is returned without this method opening any connection.
        /// </summary>
        public Stream GetAllFinanzamtAnsprechpartnerAsStream(Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() =>
                {
                    string tablePermissionfragment = GeneratePermissionSqltFinanzamtAnsprechpartner();
                    string orderBy = GettFinanzamtAnsprechpartnerOrderBy(String.Empty);
                    // Two statements in one batch, first a COUNT_BIG(*) over the table plus the
                    // permission fragment, then the row query; the count statement omits the join
                    // text, and OPTION (FAST 100) asks SQL Server to optimize for returning the
                    // first 100 rows quickly.
                    string query = $@"SELECT COUNT_BIG(*) FROM {tFinanzamtAnsprechpartnerTableName}{String.Empty}{String.Empty}{String.Empty}{tablePermissionfragment}; SELECT {tFinanzamtAnsprechpartnerDefaulSqlColums} FROM {tFinanzamtAnsprechpartnerTableName}{tFinanzamtAnsprechpartnerJoin}{String.Empty}{String.Empty}{tablePermissionfragment}{(String.IsNullOrEmpty(orderBy) ? String.Empty : " ORDER BY ")}{orderBy} OPTION (FAST 100)";

                    // The stream object comes from the ServiceLocator and is initialized with the
                    // query, command settings, row factory and the optional extended-data action
                    // and context before it is returned.
                    AsyncSerializePocoStream asyncSerializePocoEnumerableStream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                    asyncSerializePocoEnumerableStream.Initialize(query, System.Data.CommandType.Text, System.Data.CommandBehavior.Default, connection =>
					{
						// The parameter callback receives a connection and returns an empty array,
						// since neither statement in this batch has a placeholder.
						return new DbParameter[0];
					}, CreateNewtFinanzamtAnsprechpartnerPoco, extendedDataAction, extendedDataContext);

                    return asyncSerializePocoEnumerableStream;

                }, (Stream)null);
        }
        
        /// <summary>
        /// Gibt alle tFinanzamtAnsprechpartner eines bestimmten Finanzamts zurück.
        /// </summary>
        public IEnumerable<FinanzamtAnsprechpartnerPoco> GetAllFinanzamtAnsprechpartnerByFinanzamtId(int flFinanzamt)
        {
            return ExceptionManager.Process(() =>
                {
                    // Opens a connection only for this call; the inner overload returns a fully
                    // built List, so disposing the connection afterwards leaves the result usable.
                    using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
                    { 
                        return GetAllFinanzamtAnsprechpartnerByFinanzamtId(connection, flFinanzamt);
                    }

                }, Enumerable.Empty<FinanzamtAnsprechpartnerPoco>());
        }

        /// <summary>
        /// Gibt alle tFinanzamtAnsprechpartner eines bestimmten Finanzamts zurück.
        /// </summary>
        public IEnumerable<FinanzamtAnsprechpartnerPoco> GetAllFinanzamtAnsprechpartnerByFinanzamtId(IDatabaseConnection connection, int flFinanzamt)
        {
            return ExceptionManager.Process(() =>
                {
                    string tablePermissionfragment = GeneratePermissionSqltFinanzamtAnsprechpartner();
                    string orderBy = GettFinanzamtAnsprechpartnerOrderBy(String.Empty);
                    // The WHERE keyword and the @flFinanzamt equality come before the permission
                    // fragment, so any text that fragment returns is appended directly after the
                    // equality condition.
                    string query = $@"SELECT {tFinanzamtAnsprechpartnerDefaulSqlColums} FROM {tFinanzamtAnsprechpartnerTableName}{tFinanzamtAnsprechpartnerJoin}{" WHERE "}{"[dbo].[tFinanzamtAnsprechpartner].[flFinanzamt] = @flFinanzamt"}{tablePermissionfragment}{(String.IsNullOrEmpty(orderBy) ? String.Empty : " ORDER BY ")}{orderBy}";

                    // The parameter is given a lambda returning flFinanzamt rather than the value
                    // itself, and is typed Int32 to match the int column.
                    using (DbDataReader reader = connection.ExecuteReader(query, CommandType.Text, CommandBehavior.Default,
							connection.CreateParameter("@flFinanzamt", () => flFinanzamt, DbType.Int32, 4, 10, 0)))
                    {
						return GetAll(reader, IstFinanzamtAnsprechpartner, CreateNewtFinanzamtAnsprechpartnerPoco).ToList();
                    }

                }, Enumerable.Empty<FinanzamtAnsprechpartnerPoco>());
        }

        /// <summary>
        /// Streams the contacts of one Finanzamt; flFinanzamt is captured by the parameter callback
        /// instead of being bound to a parameter here.
        /// </summary>
        public Stream GetAllFinanzamtAnsprechpartnerByFinanzamtIdAsStream(int flFinanzamt, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return ExceptionManager.Process(() =>
                {
                    string tablePermissionfragment = GeneratePermissionSqltFinanzamtAnsprechpartner();
                    string orderBy = GettFinanzamtAnsprechpartnerOrderBy(String.Empty);
                    // Both statements filter on the same @flFinanzamt placeholder, so the single
                    // parameter returned by the callback serves the count and the row query; as in
                    // the unfiltered stream, the count omits the join text.
                    string query = $@"SELECT COUNT_BIG(*) FROM {tFinanzamtAnsprechpartnerTableName}{" WHERE "}{"[dbo].[tFinanzamtAnsprechpartner].[flFinanzamt] = @flFinanzamt"}{tablePermissionfragment}; SELECT {tFinanzamtAnsprechpartnerDefaulSqlColums} FROM {tFinanzamtAnsprechpartnerTableName}{tFinanzamtAnsprechpartnerJoin}{" WHERE "}{"[dbo].[tFinanzamtAnsprechpartner].[flFinanzamt] = @flFinanzamt"}{tablePermissionfragment}{(String.IsNullOrEmpty(orderBy) ? String.Empty : " ORDER BY ")}{orderBy} OPTION (FAST 100)";

                    AsyncSerializePocoStream asyncSerializePocoEnumerableStream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                    asyncSerializePocoEnumerableStream.Initialize(query, System.Data.CommandType.Text, System.Data.CommandBehavior.Default, connection =>
					{
						// Creates the @flFinanzamt parameter from the connection the callback is
						// given, capturing the method argument in the lambda.
						return new DbParameter[] 
						{ 
						connection.CreateParameter("@flFinanzamt", () => flFinanzamt, DbType.Int32, 4, 10, 0),
						};
					}, CreateNewtFinanzamtAnsprechpartnerPoco, extendedDataAction, extendedDataContext);

                    return asyncSerializePocoEnumerableStream;

                }, (Stream)null);
        }

       /// <summary>
       /// Creates a command to insert or updtae the provided poco
       /// </summary>
       private static IDatabaseCommand CreateInsertOrUpdateCommand(IDatabaseConnection connection, FinanzamtAnsprechpartnerPoco poco)
       {
           // The SQL is built piece by piece because each clause lists only the columns whose
           // fields the poco reports valid through GetIsValidFast.
           var cmd = new StringBuilder();
           // addKomma is false before the first item of each list and set true after any item is
           // written, so commas appear only between items; example: with only idFaAsp and flZeit
           // valid, the USING select becomes @idFaAsp AS [idFaAsp], @flZeit AS [flZeit].
           bool addKomma = false;

           // Create a table to return inserted or updated records
           cmd.Append("DECLARE @tmpTab table(");
           // The table variable holds every column including RowVersion, so both SQL branches can
           // OUTPUT the written row into it and end with one SELECT that the caller reads.
           cmd.Append("[idFaAsp] int");
                   cmd.Append(",[flFinanzamt] int");
                   cmd.Append(",[flPlIDAsp] int");
                   cmd.Append(",[dbDefault] smallint");
                   cmd.Append(",[flZeit] int");
                   cmd.Append(",[RowVersion] binary(8)");
           cmd.Append("); ");

           // Major version 10 or higher selects the single MERGE statement; for example, a server
           // reporting major version 9 takes the UPDATE-then-INSERT branch further down instead.
           if (connection.GetDatabaseVersion().Major >= 10)
           {
               // Use merge statement for 2008 Databases
               cmd.Append("MERGE [dbo].[tFinanzamtAnsprechpartner] ");
               // Use
               cmd.Append("USING (SELECT ");

                       // The USING select turns the parameters into a one-row [source] table;
                       // RowVersion is included so the WHEN MATCHED condition can compare the
                       // stored version against the poco's.
                       if (poco.GetIsValidFast($"idFaAsp"))
                       {
                           cmd.Append(addKomma ? ", " : "");
                           cmd.Append($"@idFaAsp AS [idFaAsp]");
                           addKomma = true;
                       }
                       if (poco.GetIsValidFast($"flFinanzamt"))
                       {
                           cmd.Append(addKomma ? ", " : "");
                           cmd.Append($"@flFinanzamt AS [flFinanzamt]");
                           addKomma = true;
                       }
                       if (poco.GetIsValidFast($"flPlIDAsp"))
                       {
                           cmd.Append(addKomma ? ", " : "");
                           cmd.Append($"@flPlIDAsp AS [flPlIDAsp]");
                           addKomma = true;
                       }
                       if (poco.GetIsValidFast($"dbDefault"))
                       {
                           cmd.Append(addKomma ? ", " : "");
                           cmd.Append($"@dbDefault AS [dbDefault]");
                           addKomma = true;
                       }
                       if (poco.GetIsValidFast($"flZeit"))
                       {
                           cmd.Append(addKomma ? ", " : "");
                           cmd.Append($"@flZeit AS [flZeit]");
                           addKomma = true;
                       }
                       if (poco.GetIsValidFast($"RowVersion"))
                       {
                           cmd.Append(addKomma ? ", " : "");
                           cmd.Append($"@RowVersion AS [RowVersion]");
                           addKomma = true;
                       }
               
               cmd.Append(") [source] ");

               // On
               cmd.Append(" ON [dbo].[tFinanzamtAnsprechpartner].[idFaAsp] = [source].[idFaAsp]");
               
               // When matched
               cmd.Append(" WHEN MATCHED AND [dbo].[tFinanzamtAnsprechpartner].[RowVersion] <= source.[RowVersion]");
               // The update runs only when the stored RowVersion is not greater than the poco's;
               // if the row has changed since, the MERGE takes no action, nothing is output, and
               // the caller gets no row for this poco. The SET list leaves out idFaAsp, the match
               // key, and RowVersion, which is only compared and never written.
               cmd.Append(" THEN UPDATE SET ");

               addKomma = false;

                       // A field not flagged valid keeps its stored column value, because only
                       // flagged columns appear in the SET list.
                       if (poco.GetIsValidFast($"flFinanzamt"))
                       {
                           cmd.Append(addKomma ? ", " : "");
                           cmd.Append($"[flFinanzamt] = source.[flFinanzamt]");
                           addKomma = true;
                       }
                       if (poco.GetIsValidFast($"flPlIDAsp"))
                       {
                           cmd.Append(addKomma ? ", " : "");
                           cmd.Append($"[flPlIDAsp] = source.[flPlIDAsp]");
                           addKomma = true;
                       }
                       if (poco.GetIsValidFast($"dbDefault"))
                       {
                           cmd.Append(addKomma ? ", " : "");
                           cmd.Append($"[dbDefault] = source.[dbDefault]");
                           addKomma = true;
                       }
                       if (poco.GetIsValidFast($"flZeit"))
                       {
                           cmd.Append(addKomma ? ", " : "");
                           cmd.Append($"[flZeit] = source.[flZeit]");
                           addKomma = true;
                       }

               // When not matched
               cmd.Append(" WHEN NOT MATCHED THEN INSERT(");

               // The INSERT column list and the VALUES list below use the same checks in the same
               // order, which keeps each column paired with its parameter.
               addKomma = false;

                       if (poco.GetIsValidFast($"idFaAsp"))
                       {
                           cmd.Append(addKomma ? ", " : "");
                           cmd.Append($"[idFaAsp]");
                           addKomma = true;
                       }
                       if (poco.GetIsValidFast($"flFinanzamt"))
                       {
                           cmd.Append(addKomma ? ", " : "");
                           cmd.Append($"[flFinanzamt]");
                           addKomma = true;
                       }
                       if (poco.GetIsValidFast($"flPlIDAsp"))
                       {
                           cmd.Append(addKomma ? ", " : "");
                           cmd.Append($"[flPlIDAsp]");
                           addKomma = true;
                       }
                       if (poco.GetIsValidFast($"dbDefault"))
                       {
                           cmd.Append(addKomma ? ", " : "");
                           cmd.Append($"[dbDefault]");
                           addKomma = true;
                       }
                       if (poco.GetIsValidFast($"flZeit"))
                       {
                           cmd.Append(addKomma ? ", " : "");
                           cmd.Append($"[flZeit]");
                           addKomma = true;
                       }
                   
               cmd.Append(") VALUES (");

               addKomma = false;

                       // VALUES mirrors the INSERT column list, so a column not flagged valid is
                       // left to the database on insert.
                       if (poco.GetIsValidFast($"idFaAsp"))
                       {
                           cmd.Append(addKomma ? ", " : "");
                           cmd.Append($"@idFaAsp");
                           addKomma = true;
                       }
                       if (poco.GetIsValidFast($"flFinanzamt"))
                       {
                           cmd.Append(addKomma ? ", " : "");
                           cmd.Append($"@flFinanzamt");
                           addKomma = true;
                       }
                       if (poco.GetIsValidFast($"flPlIDAsp"))
                       {
                           cmd.Append(addKomma ? ", " : "");
                           cmd.Append($"@flPlIDAsp");
                           addKomma = true;
                       }
                       if (poco.GetIsValidFast($"dbDefault"))
                       {
                           cmd.Append(addKomma ? ", " : "");
                           cmd.Append($"@dbDefault");
                           addKomma = true;
                       }
                       if (poco.GetIsValidFast($"flZeit"))
                       {
                           cmd.Append(addKomma ? ", " : "");
                           cmd.Append($"@flZeit");
                           addKomma = true;
                       }

               cmd.Append(") OUTPUT ");
               // Each output column takes the Inserted value when it is not null and otherwise the
               // Deleted one, writing the row as it stands after the MERGE into @tmpTab.
               cmd.Append("COALESCE(Inserted.[idFaAsp], Deleted.[idFaAsp]) AS [idFaAsp]");
                       cmd.Append(",COALESCE(Inserted.[flFinanzamt], Deleted.[flFinanzamt]) AS [flFinanzamt]");
                       cmd.Append(",COALESCE(Inserted.[flPlIDAsp], Deleted.[flPlIDAsp]) AS [flPlIDAsp]");
                       cmd.Append(",COALESCE(Inserted.[dbDefault], Deleted.[dbDefault]) AS [dbDefault]");
                       cmd.Append(",COALESCE(Inserted.[flZeit], Deleted.[flZeit]) AS [flZeit]");
                       cmd.Append(",COALESCE(Inserted.[RowVersion], Deleted.[RowVersion]) AS [RowVersion]");
               cmd.Append(" INTO @tmpTab; ");

               // The final select returns one row after an insert or an allowed update, and zero
               // rows when the RowVersion condition blocked the update.
               cmd.Append("SELECT * FROM @tmpTab; ");
           }
           else
           {
               // First try to update if not modified since, otherwise insert

               cmd.Append(" UPDATE [dbo].[tFinanzamtAnsprechpartner] SET ");

               // In this branch the UPDATE only touches a row whose idFaAsp matches and whose
               // RowVersion is not newer than @RowVersion; only flagged fields are set, again
               // skipping the key and RowVersion.
               addKomma = false;
               if (poco.GetIsValidFast($"flFinanzamt"))
               {
                   cmd.Append(addKomma ? ", " : "");
                   cmd.Append($"[dbo].[tFinanzamtAnsprechpartner].[flFinanzamt] = @flFinanzamt");
                   addKomma = true;
               }
               if (poco.GetIsValidFast($"flPlIDAsp"))
               {
                   cmd.Append(addKomma ? ", " : "");
                   cmd.Append($"[dbo].[tFinanzamtAnsprechpartner].[flPlIDAsp] = @flPlIDAsp");
                   addKomma = true;
               }
               if (poco.GetIsValidFast($"dbDefault"))
               {
                   cmd.Append(addKomma ? ", " : "");
                   cmd.Append($"[dbo].[tFinanzamtAnsprechpartner].[dbDefault] = @dbDefault");
                   addKomma = true;
               }
               if (poco.GetIsValidFast($"flZeit"))
               {
                   cmd.Append(addKomma ? ", " : "");
                   cmd.Append($"[dbo].[tFinanzamtAnsprechpartner].[flZeit] = @flZeit");
                   addKomma = true;
               }
               // OUTPUT copies the row as it stands after the UPDATE into @tmpTab; the number of
               // rows there decides whether the INSERT below runs.
               cmd.Append(" OUTPUT ");
               cmd.Append("Inserted.[idFaAsp] AS [idFaAsp]");
                       cmd.Append(",Inserted.[flFinanzamt] AS [flFinanzamt]");
                       cmd.Append(",Inserted.[flPlIDAsp] AS [flPlIDAsp]");
                       cmd.Append(",Inserted.[dbDefault] AS [dbDefault]");
                       cmd.Append(",Inserted.[flZeit] AS [flZeit]");
                       cmd.Append(",Inserted.[RowVersion] AS [RowVersion]");
               cmd.Append(" INTO @tmpTab ");
               cmd.Append(" WHERE [dbo].[tFinanzamtAnsprechpartner].[idFaAsp] = @idFaAsp");
               cmd.Append(" AND [dbo].[tFinanzamtAnsprechpartner].[RowVersion] <= @RowVersion");
               cmd.Append("; ");

               // Insert if nothing yet updated
               cmd.Append(" IF 0 = (SELECT COUNT_BIG(*) FROM @tmpTab) ");
               // The insert runs only when the update wrote nothing and no row with this id exists
               // at all, so a row that exists with a newer RowVersion is neither updated nor
               // inserted again, and @tmpTab stays empty.
               cmd.Append(" AND 0 = (SELECT COUNT_BIG(*) FROM [dbo].[tFinanzamtAnsprechpartner] ");
               cmd.Append(" WHERE [dbo].[tFinanzamtAnsprechpartner].[idFaAsp] = @idFaAsp");
               cmd.Append(")");

               // The INSERT columns come from the same valid-field checks as the VALUES list
               // further down; RowVersion is again left out of the written columns.
               cmd.Append("INSERT INTO [dbo].[tFinanzamtAnsprechpartner](");

               addKomma = false;

                       if (poco.GetIsValidFast($"idFaAsp"))
                       {
                           cmd.Append(addKomma ? ", " : "");
                           cmd.Append($"[dbo].[tFinanzamtAnsprechpartner].[idFaAsp]");
                           addKomma = true;
                       }
                       if (poco.GetIsValidFast($"flFinanzamt"))
                       {
                           cmd.Append(addKomma ? ", " : "");
                           cmd.Append($"[dbo].[tFinanzamtAnsprechpartner].[flFinanzamt]");
                           addKomma = true;
                       }
                       if (poco.GetIsValidFast($"flPlIDAsp"))
                       {
                           cmd.Append(addKomma ? ", " : "");
                           cmd.Append($"[dbo].[tFinanzamtAnsprechpartner].[flPlIDAsp]");
                           addKomma = true;
                       }
                       if (poco.GetIsValidFast($"dbDefault"))
                       {
                           cmd.Append(addKomma ? ", " : "");
                           cmd.Append($"[dbo].[tFinanzamtAnsprechpartner].[dbDefault]");
                           addKomma = true;
                       }
                       if (poco.GetIsValidFast($"flZeit"))
                       {
                           cmd.Append(addKomma ? ", " : "");
                           cmd.Append($"[dbo].[tFinanzamtAnsprechpartner].[flZeit]");
                           addKomma = true;
                       }
               cmd.Append(") OUTPUT ");
               cmd.Append("Inserted.[idFaAsp] AS [idFaAsp]");
                       cmd.Append(",Inserted.[flFinanzamt] AS [flFinanzamt]");
                       cmd.Append(",Inserted.[flPlIDAsp] AS [flPlIDAsp]");
                       cmd.Append(",Inserted.[dbDefault] AS [dbDefault]");
                       cmd.Append(",Inserted.[flZeit] AS [flZeit]");
                       cmd.Append(",Inserted.[RowVersion] AS [RowVersion]");
               cmd.Append(" INTO @tmpTab ");
               cmd.Append("VALUES (");

               addKomma = false;

                       if (poco.GetIsValidFast($"idFaAsp"))
                       {
                           cmd.Append(addKomma ? ", " : "");
                           cmd.Append($"@idFaAsp");
                           addKomma = true;
                       }
                       if (poco.GetIsValidFast($"flFinanzamt"))
                       {
                           cmd.Append(addKomma ? ", " : "");
                           cmd.Append($"@flFinanzamt");
                           addKomma = true;
                       }
                       if (poco.GetIsValidFast($"flPlIDAsp"))
                       {
                           cmd.Append(addKomma ? ", " : "");
                           cmd.Append($"@flPlIDAsp");
                           addKomma = true;
                       }
                       if (poco.GetIsValidFast($"dbDefault"))
                       {
                           cmd.Append(addKomma ? ", " : "");
                           cmd.Append($"@dbDefault");
                           addKomma = true;
                       }
                       if (poco.GetIsValidFast($"flZeit"))
                       {
                           cmd.Append(addKomma ? ", " : "");
                           cmd.Append($"@flZeit");
                           addKomma = true;
                       }
               cmd.Append("); ");

               // Both branches end by selecting @tmpTab, giving the caller the same column set
               // whichever statement form was used.
               cmd.Append("SELECT * FROM @tmpTab;");
           }

           // Parameters are created under the same GetIsValidFast checks that added their
           // placeholders to the text; no values are set here, they are assigned by the caller
           // after Prepare.
           List<DbParameter> parameters = new List<DbParameter>();

            if (poco.GetIsValidFast("idFaAsp"))
            {
                parameters.Add(connection.CreateParameter("@idFaAsp", DbType.Int32, 4, 10, 0));
            }
            if (poco.GetIsValidFast("flFinanzamt"))
            {
                parameters.Add(connection.CreateParameter("@flFinanzamt", DbType.Int32, 4, 10, 0));
            }
            if (poco.GetIsValidFast("flPlIDAsp"))
            {
                parameters.Add(connection.CreateParameter("@flPlIDAsp", DbType.Int32, 4, 10, 0));
            }
            if (poco.GetIsValidFast("dbDefault"))
            {
                parameters.Add(connection.CreateParameter("@dbDefault", DbType.Int16, 2, 5, 0));
            }
            if (poco.GetIsValidFast("flZeit"))
            {
                parameters.Add(connection.CreateParameter("@flZeit", DbType.Int32, 4, 10, 0));
            }
            if (poco.GetIsValidFast("RowVersion"))
            {
                // RowVersion is sent as 8-byte binary, the same width as the [RowVersion] column
                // declared in @tmpTab.
                parameters.Add(connection.CreateParameter("@RowVersion", DbType.Binary, 8, 0, 0));
            }
               
            return connection.CreateCommand(cmd.ToString(), System.Data.CommandType.Text, parameters.ToArray());
        }
        /// <summary>
        /// Aktualisiert den tFinanzamtAnsprechpartner mit dem eingegebenen Primärschlüssel oder fügt einen neuen tFinanzamtAnsprechpartner ein.
        /// </summary>
        public FinanzamtAnsprechpartnerPoco InsertOrUpdateFinanzamtAnsprechpartner(FinanzamtAnsprechpartnerPoco poco)
        {
            // Runs the batch path for this one poco and takes the first returned row; the result
            // is null when the statement returned no row, for example when the stored RowVersion
            // was newer.
            return InsertOrUpdatePreparedFinanzamtAnsprechpartner(poco.AsEnumerable()).FirstOrDefault();
        }

        /// <summary>
        /// Aktualisiert den tFinanzamtAnsprechpartner mit dem eingegebenen Primärschlüssel oder fügt einen neuen tFinanzamtAnsprechpartner ein.
        /// </summary>
        public FinanzamtAnsprechpartnerPoco InsertOrUpdateFinanzamtAnsprechpartner(IDatabaseConnection connection, FinanzamtAnsprechpartnerPoco poco)
        {
            // Same as the overload above but on the caller's connection, which this method neither
            // opens nor disposes.
            return InsertOrUpdatePreparedFinanzamtAnsprechpartner(connection, poco.AsEnumerable()).FirstOrDefault();
        }

        /// <summary>
        /// Aktualisiert die eingegebene Liste von tFinanzamtAnsprechpartner-Objekten (Sammelaktualisierung). Wenn noch keine Objekte mit diesem Primärschlüssel vorhanden sind, wird ein neues tFinanzamtAnsprechpartner-Objekt eingefügt.
        /// </summary>
        public IEnumerable<FinanzamtAnsprechpartnerPoco> InsertOrUpdatePreparedFinanzamtAnsprechpartner(IEnumerable<FinanzamtAnsprechpartnerPoco> pocos)
        {
            using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
            { 
                // ToList has to run inside the using block: the overload it calls is a lazy
                // iterator, so without it no statement would execute until after the connection
                // was disposed.
                return InsertOrUpdatePreparedFinanzamtAnsprechpartner(connection, pocos).ToList();
            }
        }

       /// <summary>
		 /// Aktualisiert die eingegebene Liste von tFinanzamtAnsprechpartner-Objekten (Sammelaktualisierung). Wenn noch keine Objekte mit diesem Primärschlüssel vorhanden sind, wird ein neues tFinanzamtAnsprechpartner-Objekt eingefügt.
        /// </summary>
        public IEnumerable<FinanzamtAnsprechpartnerPoco> InsertOrUpdatePreparedFinanzamtAnsprechpartner(IDatabaseConnection connection, IEnumerable<FinanzamtAnsprechpartnerPoco> pocos)
        {
            // This is an iterator method, so nothing here runs until the returned sequence is
            // enumerated, and each poco's statement executes only when enumeration reaches it; the
            // variable keeps the current command so the finally block can dispose the last one.
            IDatabaseCommand preparedCommand = null;
            try
            {
                // Prepared all pocos
                foreach (var poco in pocos)
                {
                    // The command is built from each poco's own valid fields, so no row reuses
                    // another row's values.
                    if (preparedCommand is not null)
                    {
                      preparedCommand.Dispose();
                    }
                    // A new command is built and prepared for each poco before any parameter value
                    // is assigned to it.
                    preparedCommand = CreateInsertOrUpdateCommand(connection, poco);
                    preparedCommand.Prepare();

                    // Values are assigned only for fields flagged valid, the same set of
                    // parameters CreateInsertOrUpdateCommand created for this poco.
                    if (poco.GetIsValidFast("idFaAsp"))
                    {
                        preparedCommand["@idFaAsp"] = poco.idFaAsp;
                    }

                    if (poco.GetIsValidFast("flFinanzamt"))
                    {
                        preparedCommand["@flFinanzamt"] = poco.flFinanzamt;
                    }

                    if (poco.GetIsValidFast("flPlIDAsp"))
                    {
                        preparedCommand["@flPlIDAsp"] = poco.flPlIDAsp;
                    }

                    if (poco.GetIsValidFast("dbDefault"))
                    {
                        preparedCommand["@dbDefault"] = poco.dbDefault;
                    }

                    if (poco.GetIsValidFast("flZeit"))
                    {
                        preparedCommand["@flZeit"] = poco.flZeit;
                    }

                    if (poco.GetIsValidFast("RowVersion"))
                    {
                        preparedCommand["@RowVersion"] = poco.RowVersion;
                    }

                    // All result rows for this poco are collected with ToList before the first one
                    // is yielded, so the reader is fully read before control returns to the
                    // caller.
                    using (DbDataReader reader = connection.ExecuteReader(preparedCommand))
                    {
                        // Crerate all results
                        foreach (FinanzamtAnsprechpartnerPoco result in GetAll<FinanzamtAnsprechpartnerPoco>(reader, IstFinanzamtAnsprechpartner, CreateNewtFinanzamtAnsprechpartnerPoco).ToList())
                        {
                            yield return result;
                        }
                    }
                }
            }
            finally
            {
                // Runs when enumeration completes, throws, or the enumerator is disposed early,
                // and disposes whichever command was built last.
                if (preparedCommand != null)
                    preparedCommand.Dispose();
            }
        }
        
        public void DeletePreparedFinanzamtAnsprechpartner(IEnumerable<FinanzamtAnsprechpartnerPoco> pocos)
        {
            // Opens a connection just for the delete batch and disposes it after the connection
            // overload returns.
            using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
            { 
                DeletePreparedFinanzamtAnsprechpartner(connection, pocos);
            }
        }

        public void DeletePreparedFinanzamtAnsprechpartner(IDatabaseConnection connection, IEnumerable<FinanzamtAnsprechpartnerPoco> pocos)
        {
            
            // Deletion matches on idFaAsp alone; RowVersion is not checked, so a row is removed
            // whatever its current version, and a poco whose id has no row deletes nothing.
            string query = $@"DELETE FROM [dbo].[tFinanzamtAnsprechpartner]  
                           WHERE [dbo].[tFinanzamtAnsprechpartner].[idFaAsp] = @idFaAsp
                            ";

            // One command with one @idFaAsp parameter serves the whole batch: it is prepared once,
            // and only the parameter value changes from poco to poco.
            using (IDatabaseCommand preparedCommand = connection.CreateCommand(query, System.Data.CommandType.Text,
					connection.CreateParameter("@idFaAsp", DbType.Int32, 4, 10, 0))) 
            { 
                preparedCommand.Prepare(); 

                pocos.AllExecute(p => 
                {
                // Overwrites the shared parameter with this poco's id before each execution, and
                // every execution uses the same connection.
                preparedCommand["@idFaAsp"] = p.idFaAsp;
                    connection.ExecuteNonQuery(preparedCommand); 
                }); 
            }
        }
        
        public int? GetLookupIdFinanzamtAnsprechpartner(bool startTransaction)
        {
            using (IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
            { 
                return GetLookupIdFinanzamtAnsprechpartner(connection, startTransaction);
            }
        }

        public int? GetLookupIdFinanzamtAnsprechpartner(IDatabaseConnection connection, bool startTransaction)
        {
            // Hands the table name as a plain string to the shared GetLookupId helper and passes
            // startTransaction through unchanged.
            return GetLookupId(connection, "tFinanzamtAnsprechpartner", startTransaction);
        }
        #endregion tFinanzamtAnsprechpartner
        #region tKommunikationsmittel
        /// <summary>
        /// Empty by default, so Kommunikationsmittel queries get no join unless a derived or
        /// partial class overrides this with join text.
        /// </summary>
        protected virtual string KommunikationsmittelJoin
        {
            get { return String.Empty; }
        }

        /// <summary>
        /// Defines the OrderBy clause, this method could be overridden using a partial class
        /// or the class can be inherited and extended
        /// </summary>
        /// <param name="orderBy">The orderBy clause that can be extended</param>
        /// <returns>The new orderBy string</returns>
        protected virtual string GetKommunikationsmittelOrderBy(string orderBy)
        {
            // The base implementation adds no ordering, so a caller passing String.Empty gets
            // String.Empty back.
            return orderBy;
        }

        /// <summary>
        /// Maps one reader row by column name into a new poco; the result set must contain
        /// Kom_Mitt_Id, Kom_Mitt_Bezeichnung, Kom_Mitt_Typ and RowVersion, and only these four
        /// fields are set.
        /// </summary>
        protected KommunikationsmittelPoco CreateNewKommunikationsmittelPoco(DbDataReader dbDataReader)
        {
            return new KommunikationsmittelPoco()
            { 
                Kom_Mitt_Id = (int)dbDataReader.GetInt32("Kom_Mitt_Id"),
                Kom_Mitt_Bezeichnung = (string)dbDataReader.GetString("Kom_Mitt_Bezeichnung"),
                Kom_Mitt_Typ = (Int32?)dbDataReader.GetInt32("Kom_Mitt_Typ"),
                            RowVersion = (byte[])dbDataReader.GetBinary("RowVersion"),
            };
        }

        #endregion tKommunikationsmittel
    }
}
