/*
 * Reads, upserts and deletes rows of the [dbo].[Akten] table, and supplies two overridable hooks
 * for Aktenstruktur. Reads filter on Ps_Id with null-aware matching plus permission SQL. They
 * return either a materialized list or a stream set up with a count query in front. Each upsert
 * builds its own SQL from the columns the poco marks valid, prepares it, then assigns values,
 * using MERGE or an UPDATE-then-INSERT batch depending on server version. Deletes reuse one
 * prepared command keyed on Akt_Id, and overloads without a connection open one from
 * DatabaseConnectionsManager and delegate.
 */
#pragma warning disable 612, 618
namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    #region Imports

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Security.Cryptography;
    using System.Text;
    using Daltetec.Pelriro.Shared.Core.Allgemein;

    using System.Data;
    using System.Data.Common;
    using Microsoft.Practices.ServiceLocation;
    using Daltetec.Framework.Server.Core.Infrastructure.Core;
    using Daltetec.Framework.Server.Core.Infrastructure.Core.DefaultFilter;
    using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
    using Daltetec.Framework.Server.Core.Infrastructure.DataAccess.Exceptions;
    using Daltetec.Framework.Server.Core.Infrastructure.DataAccess.SqlServerSpecificExtensions;
    using Daltetec.Framework.Server.Core.Infrastructure.ExceptionHandling;
    using Daltetec.Framework.Shared.Core.BusinessEntities;
    using Daltetec.Framework.Shared.Core.BusinessEntities.TableChanges;
    using Daltetec.Framework.Shared.Core.BusinessEntities.QueryFilter;
    using Daltetec.Pelriro.Server.Core.DataLayerInterfaces.RecordChunks;
    using Daltetec.Pelriro.Server.Core.DataLayerInterfaces.RecordChunks.Allgemein;
#line hidden
#line default
    using Daltetec.Framework.Shared.Core.SharedFunctions;
    using Daltetec.Framework.Shared.Core.AccessControl;
#line hidden
#pragma warning restore 3019, 1591, 162, 168

    #endregion Imports

    /// <summary>
    /// Base class to resolve DataLayer in different Modules.
    /// </summary>
    public abstract partial class PelriroAllgemeinDataLayerBase
    {
		#region Get from Akten

		/// <summary>
        /// Returns all Akten entries.
        /// </summary>
        /// <param name="connection">The database connection.</param>
        /// <param name="ps_Id">SQL-Transl: [dbo].[Akten].[Ps_Id] = {0}</param>
        /// <returns>The list of DataLayer items.</returns>
        public IEnumerable<AktenPoco> GetAllAktenByPsId(
			  IDatabaseConnection connection
            , Int32? ps_Id
        )
        {
            // The whole query runs inside ExceptionManager.Process. An empty AktenPoco sequence is
            // given as the onException value, which has the same element type as the list the
            // method body returns.
            return ExceptionManager.Process(
                method: () =>
                {
                    
                    // The text from GeneratePermissionSqlAkten is placed straight after the
                    // closing parenthesis of the Ps_Id condition, and no connector is added here.
                    // It therefore has to be either empty or SQL that can follow a complete
                    // condition, such as text starting with AND.
                    var PermissionConditionsAkten = GeneratePermissionSqlAkten();
                    // An empty string is passed as the requested order. The ORDER BY keyword is
                    // added only when GetAktenOrderBy returns something non-empty; an empty result
                    // leaves the rows in whatever order the server produces.
                    var orderbyAkten = GetAktenOrderBy(string.Empty);
                    // Two parameters are needed because Ps_Id = NULL is never true under standard
                    // null comparison. With ps_Id null, @IsNull_Ps_Id is 1 and the first branch
                    // selects rows whose Ps_Id IS NULL. With ps_Id 5, @IsNull_Ps_Id is 0, so the
                    // first branch is false and only rows with Ps_Id = 5 remain.
                    var sql = 
$@"SELECT {AktenDefaulSqlColums} FROM {AktenTableName}{AktenJoin}{" WHERE "}{"((@IsNull_Ps_Id = 1 AND [dbo].[Akten].[Ps_Id] IS NULL) OR ([dbo].[Akten].[Ps_Id] = @Ps_Id))"}{PermissionConditionsAkten}{(string.IsNullOrEmpty(orderbyAkten) ? "" : " ORDER BY ")}{orderbyAkten}";
                                    
                    // Parameter values come from lambdas, so ps_Id is read when a value is
                    // requested. A null ps_Id is sent as DBNull.Value, and the Boolean flag is 1
                    // exactly when ps_Id has no value.
                    using (var reader = connection.ExecuteReader(
                        sql
                        , System.Data.CommandType.Text
                        , System.Data.CommandBehavior.Default
                        ,connection.CreateParameter(
                             parameterName: "@Ps_Id"
                            ,valueFunction: () => (object)ps_Id ?? DBNull.Value
                            ,type: System.Data.DbType.Int32
                            ,size: 4
                            ,precision: 10
                            ,scale: 0
                        ),connection.CreateParameter(
                            parameterName: "@IsNull_Ps_Id"
                            ,valueFunction: () => !ps_Id.HasValue ? 1 : 0
                            ,type: System.Data.DbType.Boolean
                            ,size: 1
                            ,precision: 1
                            ,scale: 0
                        )))
                    {
                        // ToList drains the reader inside the using block, so the returned list
                        // does not depend on the reader after it is disposed. Rows are turned into
                        // pocos through GetAll with IsAkten and CreateNewAktenPoco.
                        return GetAll(reader, IsAkten, this.CreateNewAktenPoco).ToList();
                    }
                },
                onException: Enumerable.Empty<AktenPoco>());
        }
        
        #endregion Get from Akten

		#region Get As Stream

		
		/// <summary>
        /// Returns all Akten entries.
        /// </summary>
        /// <param name="ps_Id">SQL-Transl: [dbo].[Akten].[Ps_Id] = {0}</param>
        /// <param name="extendedDataAction">Action to force execution of data stream creation immediately.</param>
        /// <param name="extendedDataContext">Object reference that is used as context for data stream creation.</param>
        /// <returns>The list of DataLayer items.</returns>
        public Stream GetAllAktenByPsIdAsStream(
		    
			  Int32? ps_Id
            , Action<object, object> extendedDataAction = null
            , object extendedDataContext = null
        )
        {
            // Unlike GetAllAktenByPsId, this overload takes no connection and only sets up an
            // AsyncSerializePocoStream. Null is given as the onException value.
            return ExceptionManager.Process(
                method: () =>
                {
                    
                    // Permission text and ordering are fetched once and reused in both statements
                    // of the batch, so the count and the row query apply the same permission
                    // filter.
                    var PermissionConditionsAkten = GeneratePermissionSqlAkten();
                    var orderbyAkten = GetAktenOrderBy(string.Empty);
                    // The batch holds two statements: COUNT_BIG(*) first, then the rows. The count
                    // reads AktenTableName without AktenJoin and without ORDER BY. The row query
                    // adds the join, the optional ORDER BY and the SQL Server hint OPTION (FAST
                    // 100), which asks for a plan that returns the first 100 rows quickly.
                    var sql = 
$@"SELECT COUNT_BIG(*) FROM {AktenTableName}{" WHERE "}{"((@IsNull_Ps_Id = 1 AND [dbo].[Akten].[Ps_Id] IS NULL) OR ([dbo].[Akten].[Ps_Id] = @Ps_Id))"}{PermissionConditionsAkten}; SELECT {AktenDefaulSqlColums} FROM {AktenTableName}{AktenJoin}{" WHERE "}{"((@IsNull_Ps_Id = 1 AND [dbo].[Akten].[Ps_Id] IS NULL) OR ([dbo].[Akten].[Ps_Id] = @Ps_Id))"}{PermissionConditionsAkten}{(string.IsNullOrEmpty(orderbyAkten) ? "" : " ORDER BY ")}{orderbyAkten}{" OPTION (FAST 100)"}";
                    // A new stream object is resolved from the ServiceLocator on every call and is
                    // configured by Initialize before it is returned.
                    var asyncStream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                    // Parameters are passed as a factory that receives a connection and returns
                    // both parameters, so the stream can create them on the connection it uses.
                    // CreateNewAktenPoco, extendedDataAction and extendedDataContext are passed
                    // through unchanged; the latter two default to null.
                    asyncStream.Initialize(
                        sql
                        , System.Data.CommandType.Text
                        , System.Data.CommandBehavior.Default
                        , connection => new[]
                        {
                            connection.CreateParameter(
                                 parameterName: "@Ps_Id"
                                ,valueFunction: () => (object)ps_Id ?? DBNull.Value
                                ,type: System.Data.DbType.Int32
                                ,size: 4
                                ,precision: 10
                                ,scale: 0
                            ),
                            connection.CreateParameter(
                                parameterName: "@IsNull_Ps_Id"
                                ,valueFunction: () => !ps_Id.HasValue ? 1 : 0
                                ,type: System.Data.DbType.Boolean
                                ,size: 1
                                ,precision: 1
                                ,scale: 0
                            )
                        }
                        , this.CreateNewAktenPoco
                        , extendedDataAction
                        , extendedDataContext);
                    // The batch is not executed in this method; only the initialized stream object
                    // goes back to the caller.
                    return asyncStream;
                },
                onException: (Stream)null);
        }
        #endregion Get As Stream

        #region Insert or Update Akten

		/// <summary>
		/// Builds one upsert command for a single poco. A column appears in the SQL and gets a
		/// parameter only when poco.GetIsValidFast reports it valid, so pocos with different valid
		/// columns yield different SQL. The returned command has typed parameters but no values;
		/// InsertOrUpdatePreparedAkten prepares it and assigns values under the same validity
		/// checks.
		/// </summary>
		private static IDatabaseCommand CreateInsertOrUpdateCommand(IDatabaseConnection connection, AktenPoco poco)
        {
            // The statement is assembled as one batch of several statements separated by
            // semicolons, beginning with the table variable declaration.
            var sqlStmt = new StringBuilder();
            // Tracks whether a list already has an item, so ", " is written before every item
            // except the first, and it is reset to false before each new list. Example: with only
            // Akt_Id and Akt_Bez valid, the source reads "SELECT @Akt_Id AS [Akt_Id], @Akt_Bez AS
            // [Akt_Bez]".
            var withColumnSeparator = false;
            
            // The table variable always holds all nine Akten columns, matching the full OUTPUT
            // lists below. Its types mirror the parameters created at the end, for example
            // nvarchar(50) for Akt_Bez and size 50 for @Akt_Bez.
            sqlStmt.Append("DECLARE @tmpTab table(");
                sqlStmt.Append("[Akt_Id] int")
                        .Append(",[AVN_Id] int")
                        .Append(",[Ps_Id] int")
                        .Append(",[Akt_Bez] nvarchar(50)")
                        .Append(",[Akt_Passwort] nvarchar(32)")
                        .Append(",[Akt_Papierkorb] smallint")
                        .Append(",[flIDMit] int")
                        .Append(",[IsDefault] bit")
                        .Append(",[ddtDeleted] datetime");
            sqlStmt.Append("); ");

            // check if the database supports the MERGE statement, otherwise do it by hand
            if (connection.GetDatabaseVersion().Major >= 10)
            {
                // Major version 10 and above use a single MERGE statement, which SQL Server
                // supports from version 10 on. Older servers take the UPDATE-then-INSERT branch
                // further down.
                sqlStmt.Append(@"MERGE [dbo].[Akten] ");
                // The source is a one-row SELECT of parameters, each aliased to its column name,
                // so the ON, UPDATE and INSERT parts can refer to source columns.
                sqlStmt.Append(
@"USING (SELECT ");
                
                // The ON clause compares against [source].[Akt_Id], so this column has to be
                // present in the source. That is the case only when Akt_Id is valid in the poco.
                if (poco.GetIsValidFast("Akt_Id"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"@Akt_Id AS [Akt_Id]");

                    withColumnSeparator = true;
            	}
			
                if (poco.GetIsValidFast("AVN_Id"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"@AVN_Id AS [AVN_Id]");

                    withColumnSeparator = true;
            	}
			
                if (poco.GetIsValidFast("Ps_Id"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"@Ps_Id AS [Ps_Id]");

                    withColumnSeparator = true;
            	}
			
                if (poco.GetIsValidFast("Akt_Bez"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"@Akt_Bez AS [Akt_Bez]");

                    withColumnSeparator = true;
            	}
			
                if (poco.GetIsValidFast("Akt_Passwort"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"@Akt_Passwort AS [Akt_Passwort]");

                    withColumnSeparator = true;
            	}
			
                if (poco.GetIsValidFast("Akt_Papierkorb"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"@Akt_Papierkorb AS [Akt_Papierkorb]");

                    withColumnSeparator = true;
            	}
			
                if (poco.GetIsValidFast("flIDMit"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"@flIDMit AS [flIDMit]");

                    withColumnSeparator = true;
            	}
			
                if (poco.GetIsValidFast("IsDefault"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"@IsDefault AS [IsDefault]");

                    withColumnSeparator = true;
            	}
			
                if (poco.GetIsValidFast("ddtDeleted"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"@ddtDeleted AS [ddtDeleted]");

                    withColumnSeparator = true;
            	}
			
                sqlStmt.Append(@") [source] ");
                // Matching uses Akt_Id alone; no other column takes part in deciding between
                // update and insert.
                sqlStmt.Append(
@" ON [dbo].[Akten].[Akt_Id] = [source].[Akt_Id]");
                sqlStmt.Append(
@" WHEN MATCHED");
            
                // The SET list never contains Akt_Id, so a matched row keeps its key. Because it
                // holds only the other valid columns, the poco needs at least one valid column
                // besides Akt_Id for the SET list to be non-empty.
                sqlStmt.Append(@" THEN UPDATE SET ");
                withColumnSeparator = false;
            
                if (poco.GetIsValidFast("AVN_Id"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"[AVN_Id] = source.[AVN_Id]");

                    withColumnSeparator = true;
            	}

                if (poco.GetIsValidFast("Ps_Id"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"[Ps_Id] = source.[Ps_Id]");

                    withColumnSeparator = true;
            	}

                if (poco.GetIsValidFast("Akt_Bez"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"[Akt_Bez] = source.[Akt_Bez]");

                    withColumnSeparator = true;
            	}

                if (poco.GetIsValidFast("Akt_Passwort"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"[Akt_Passwort] = source.[Akt_Passwort]");

                    withColumnSeparator = true;
            	}

                if (poco.GetIsValidFast("Akt_Papierkorb"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"[Akt_Papierkorb] = source.[Akt_Papierkorb]");

                    withColumnSeparator = true;
            	}

                if (poco.GetIsValidFast("flIDMit"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"[flIDMit] = source.[flIDMit]");

                    withColumnSeparator = true;
            	}

                if (poco.GetIsValidFast("IsDefault"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"[IsDefault] = source.[IsDefault]");

                    withColumnSeparator = true;
            	}

                if (poco.GetIsValidFast("ddtDeleted"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"[ddtDeleted] = source.[ddtDeleted]");

                    withColumnSeparator = true;
            	}
			
            
                // Unlike the SET list, the insert column list includes Akt_Id when it is valid, so
                // a new row is written with the key taken from the poco.
                sqlStmt.Append(@" WHEN NOT MATCHED THEN INSERT(");
                withColumnSeparator = false;
            
                if (poco.GetIsValidFast("Akt_Id"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"[Akt_Id]");

                    withColumnSeparator = true;
            	}

                if (poco.GetIsValidFast("AVN_Id"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"[AVN_Id]");

                    withColumnSeparator = true;
            	}

                if (poco.GetIsValidFast("Ps_Id"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"[Ps_Id]");

                    withColumnSeparator = true;
            	}

                if (poco.GetIsValidFast("Akt_Bez"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"[Akt_Bez]");

                    withColumnSeparator = true;
            	}

                if (poco.GetIsValidFast("Akt_Passwort"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"[Akt_Passwort]");

                    withColumnSeparator = true;
            	}

                if (poco.GetIsValidFast("Akt_Papierkorb"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"[Akt_Papierkorb]");

                    withColumnSeparator = true;
            	}

                if (poco.GetIsValidFast("flIDMit"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"[flIDMit]");

                    withColumnSeparator = true;
            	}

                if (poco.GetIsValidFast("IsDefault"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"[IsDefault]");

                    withColumnSeparator = true;
            	}

                if (poco.GetIsValidFast("ddtDeleted"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"[ddtDeleted]");

                    withColumnSeparator = true;
            	}
			
                // Values follow the same column order and the same validity checks as the INSERT
                // column list, which keeps each value paired with its column.
                sqlStmt.Append(@") VALUES (");
                withColumnSeparator = false;
            
                if (poco.GetIsValidFast("Akt_Id"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"@Akt_Id");

                    withColumnSeparator = true;
            	}

                if (poco.GetIsValidFast("AVN_Id"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"@AVN_Id");

                    withColumnSeparator = true;
            	}

                if (poco.GetIsValidFast("Ps_Id"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"@Ps_Id");

                    withColumnSeparator = true;
            	}

                if (poco.GetIsValidFast("Akt_Bez"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"@Akt_Bez");

                    withColumnSeparator = true;
            	}

                if (poco.GetIsValidFast("Akt_Passwort"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"@Akt_Passwort");

                    withColumnSeparator = true;
            	}

                if (poco.GetIsValidFast("Akt_Papierkorb"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"@Akt_Papierkorb");

                    withColumnSeparator = true;
            	}

                if (poco.GetIsValidFast("flIDMit"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"@flIDMit");

                    withColumnSeparator = true;
            	}

                if (poco.GetIsValidFast("IsDefault"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"@IsDefault");

                    withColumnSeparator = true;
            	}

                if (poco.GetIsValidFast("ddtDeleted"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"@ddtDeleted");

                    withColumnSeparator = true;
            	}
			
                sqlStmt.Append(@") OUTPUT ");
                // The MERGE only inserts or updates, so Inserted always holds the row as stored,
                // including columns set to null.
                sqlStmt.Append(@"Inserted.[Akt_Id] AS [Akt_Id]").Append(",Inserted.[AVN_Id] AS [AVN_Id]").Append(",Inserted.[Ps_Id] AS [Ps_Id]").Append(",Inserted.[Akt_Bez] AS [Akt_Bez]").Append(",Inserted.[Akt_Passwort] AS [Akt_Passwort]").Append(",Inserted.[Akt_Papierkorb] AS [Akt_Papierkorb]").Append(",Inserted.[flIDMit] AS [flIDMit]").Append(",Inserted.[IsDefault] AS [IsDefault]").Append(",Inserted.[ddtDeleted] AS [ddtDeleted]");
                // Output goes INTO @tmpTab and is then read back with SELECT * FROM @tmpTab. The
                // reader thus gets one result set with the table variable's columns, the same
                // shape the other branch produces.
                sqlStmt.Append(@" INTO @tmpTab; ");
                sqlStmt.Append(@"SELECT * FROM @tmpTab; ");
            }
            else
            {
                // Used for servers below version 10: an UPDATE keyed on @Akt_Id, followed by an
                // INSERT that runs only when the UPDATE wrote no output rows.
                sqlStmt.Append(@" UPDATE [dbo].[Akten] SET ");
                withColumnSeparator = false;
            
                if (poco.GetIsValidFast("AVN_Id"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"[dbo].[Akten].[AVN_Id] = @AVN_Id");

                    withColumnSeparator = true;
            	}

                if (poco.GetIsValidFast("Ps_Id"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"[dbo].[Akten].[Ps_Id] = @Ps_Id");

                    withColumnSeparator = true;
            	}

                if (poco.GetIsValidFast("Akt_Bez"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"[dbo].[Akten].[Akt_Bez] = @Akt_Bez");

                    withColumnSeparator = true;
            	}

                if (poco.GetIsValidFast("Akt_Passwort"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"[dbo].[Akten].[Akt_Passwort] = @Akt_Passwort");

                    withColumnSeparator = true;
            	}

                if (poco.GetIsValidFast("Akt_Papierkorb"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"[dbo].[Akten].[Akt_Papierkorb] = @Akt_Papierkorb");

                    withColumnSeparator = true;
            	}

                if (poco.GetIsValidFast("flIDMit"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"[dbo].[Akten].[flIDMit] = @flIDMit");

                    withColumnSeparator = true;
            	}

                if (poco.GetIsValidFast("IsDefault"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"[dbo].[Akten].[IsDefault] = @IsDefault");

                    withColumnSeparator = true;
            	}

                if (poco.GetIsValidFast("ddtDeleted"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"[dbo].[Akten].[ddtDeleted] = @ddtDeleted");

                    withColumnSeparator = true;
            	}
			
                sqlStmt.Append(@" OUTPUT ");
                sqlStmt.Append(@"Inserted.[Akt_Id] AS [Akt_Id]").Append(",Inserted.[AVN_Id] AS [AVN_Id]").Append(",Inserted.[Ps_Id] AS [Ps_Id]").Append(",Inserted.[Akt_Bez] AS [Akt_Bez]").Append(",Inserted.[Akt_Passwort] AS [Akt_Passwort]").Append(",Inserted.[Akt_Papierkorb] AS [Akt_Papierkorb]").Append(",Inserted.[flIDMit] AS [flIDMit]").Append(",Inserted.[IsDefault] AS [IsDefault]").Append(",Inserted.[ddtDeleted] AS [ddtDeleted]");
                sqlStmt.Append(@" INTO @tmpTab ");
                // The WHERE comes after OUTPUT ... INTO, the clause order T-SQL uses for UPDATE.
                // @Akt_Id is referenced here unconditionally, so this branch, like the MERGE ON
                // clause, relies on Akt_Id being valid and its parameter existing.
                sqlStmt.Append(@" WHERE [dbo].[Akten].[Akt_Id] = @Akt_Id");
                sqlStmt.Append(@"; ");
                
                // @tmpTab is empty exactly when the UPDATE touched no row. Example: if Akt_Id 7
                // exists, the UPDATE outputs one row and the INSERT is skipped. If Akt_Id 8 does
                // not exist, the count is 0 and the row is inserted.
                sqlStmt.Append(@" IF 0 = (SELECT COUNT_BIG(*) FROM @tmpTab) ");
                sqlStmt.Append(@"INSERT INTO [dbo].[Akten](");
                withColumnSeparator = false;
            
                if (poco.GetIsValidFast("Akt_Id"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"[dbo].[Akten].[Akt_Id]");

                    withColumnSeparator = true;
            	}

                if (poco.GetIsValidFast("AVN_Id"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"[dbo].[Akten].[AVN_Id]");

                    withColumnSeparator = true;
            	}

                if (poco.GetIsValidFast("Ps_Id"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"[dbo].[Akten].[Ps_Id]");

                    withColumnSeparator = true;
            	}

                if (poco.GetIsValidFast("Akt_Bez"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"[dbo].[Akten].[Akt_Bez]");

                    withColumnSeparator = true;
            	}

                if (poco.GetIsValidFast("Akt_Passwort"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"[dbo].[Akten].[Akt_Passwort]");

                    withColumnSeparator = true;
            	}

                if (poco.GetIsValidFast("Akt_Papierkorb"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"[dbo].[Akten].[Akt_Papierkorb]");

                    withColumnSeparator = true;
            	}

                if (poco.GetIsValidFast("flIDMit"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"[dbo].[Akten].[flIDMit]");

                    withColumnSeparator = true;
            	}

                if (poco.GetIsValidFast("IsDefault"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"[dbo].[Akten].[IsDefault]");

                    withColumnSeparator = true;
            	}

                if (poco.GetIsValidFast("ddtDeleted"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"[dbo].[Akten].[ddtDeleted]");

                    withColumnSeparator = true;
            	}
			
                // In an INSERT, the OUTPUT ... INTO clause sits between the column list and
                // VALUES, so the output lands in the same @tmpTab that the UPDATE used.
                sqlStmt.Append(@") OUTPUT ");
                sqlStmt.Append(@"Inserted.[Akt_Id] AS [Akt_Id]").Append(",Inserted.[AVN_Id] AS [AVN_Id]").Append(",Inserted.[Ps_Id] AS [Ps_Id]").Append(",Inserted.[Akt_Bez] AS [Akt_Bez]").Append(",Inserted.[Akt_Passwort] AS [Akt_Passwort]").Append(",Inserted.[Akt_Papierkorb] AS [Akt_Papierkorb]").Append(",Inserted.[flIDMit] AS [flIDMit]").Append(",Inserted.[IsDefault] AS [IsDefault]").Append(",Inserted.[ddtDeleted] AS [ddtDeleted]");
                sqlStmt.Append(@" INTO @tmpTab ");
                // VALUES repeats the validity checks in the same order as the column list above,
                // pairing each parameter with its column.
                sqlStmt.Append(@"VALUES (");
                withColumnSeparator = false;
            
                if (poco.GetIsValidFast("Akt_Id"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"@Akt_Id");

                    withColumnSeparator = true;
            	}

                if (poco.GetIsValidFast("AVN_Id"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"@AVN_Id");

                    withColumnSeparator = true;
            	}

                if (poco.GetIsValidFast("Ps_Id"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"@Ps_Id");

                    withColumnSeparator = true;
            	}

                if (poco.GetIsValidFast("Akt_Bez"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"@Akt_Bez");

                    withColumnSeparator = true;
            	}

                if (poco.GetIsValidFast("Akt_Passwort"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"@Akt_Passwort");

                    withColumnSeparator = true;
            	}

                if (poco.GetIsValidFast("Akt_Papierkorb"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"@Akt_Papierkorb");

                    withColumnSeparator = true;
            	}

                if (poco.GetIsValidFast("flIDMit"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"@flIDMit");

                    withColumnSeparator = true;
            	}

                if (poco.GetIsValidFast("IsDefault"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"@IsDefault");

                    withColumnSeparator = true;
            	}

                if (poco.GetIsValidFast("ddtDeleted"))
            	{
                    sqlStmt.Append(withColumnSeparator ? ", " : "");
                    sqlStmt.Append(@"@ddtDeleted");

                    withColumnSeparator = true;
            	}
			
                sqlStmt.Append(@"); ");
                // Whether the row was updated or inserted, @tmpTab holds it, so this final SELECT
                // returns the stored row in both cases.
                sqlStmt.Append(@"SELECT * FROM @tmpTab;");
            }
            
            // create the dynamic parameter list for an upsert
            var parameters = new List<DbParameter>();
            
            // Parameters are created under the same GetIsValidFast checks as the SQL, so every
            // placeholder in the statement has a parameter and none are extra. A change to one
            // column list needs the matching change here and in the value assignments.
            if (poco.GetIsValidFast("Akt_Id"))
            {
                parameters.Add(connection.CreateParameter(
                    parameterName: "@Akt_Id",
                    type: System.Data.DbType.Int32,
                    size: 4,
                    precision: 10,
                    scale: 0));
            }
            
            if (poco.GetIsValidFast("AVN_Id"))
            {
                parameters.Add(connection.CreateParameter(
                    parameterName: "@AVN_Id",
                    type: System.Data.DbType.Int32,
                    size: 4,
                    precision: 10,
                    scale: 0));
            }
            
            if (poco.GetIsValidFast("Ps_Id"))
            {
                parameters.Add(connection.CreateParameter(
                    parameterName: "@Ps_Id",
                    type: System.Data.DbType.Int32,
                    size: 4,
                    precision: 10,
                    scale: 0));
            }
            
            if (poco.GetIsValidFast("Akt_Bez"))
            {
                // The string sizes 50 here and 32 below follow the nvarchar(50) and nvarchar(32)
                // columns declared for @tmpTab.
                parameters.Add(connection.CreateParameter(
                    parameterName: "@Akt_Bez",
                    type: System.Data.DbType.String,
                    size: 50,
                    precision: 0,
                    scale: 0));
            }
            
            if (poco.GetIsValidFast("Akt_Passwort"))
            {
                parameters.Add(connection.CreateParameter(
                    parameterName: "@Akt_Passwort",
                    type: System.Data.DbType.String,
                    size: 32,
                    precision: 0,
                    scale: 0));
            }
            
            if (poco.GetIsValidFast("Akt_Papierkorb"))
            {
                // smallint maps to DbType.Int16, with two bytes and precision 5.
                parameters.Add(connection.CreateParameter(
                    parameterName: "@Akt_Papierkorb",
                    type: System.Data.DbType.Int16,
                    size: 2,
                    precision: 5,
                    scale: 0));
            }
            
            if (poco.GetIsValidFast("flIDMit"))
            {
                parameters.Add(connection.CreateParameter(
                    parameterName: "@flIDMit",
                    type: System.Data.DbType.Int32,
                    size: 4,
                    precision: 10,
                    scale: 0));
            }
            
            if (poco.GetIsValidFast("IsDefault"))
            {
                // The bit column maps to DbType.Boolean.
                parameters.Add(connection.CreateParameter(
                    parameterName: "@IsDefault",
                    type: System.Data.DbType.Boolean,
                    size: 1,
                    precision: 1,
                    scale: 0));
            }
            
            if (poco.GetIsValidFast("ddtDeleted"))
            {
                // SQL Server datetime takes 8 bytes with precision 23 and scale 3, the values
                // given here.
                parameters.Add(connection.CreateParameter(
                    parameterName: "@ddtDeleted",
                    type: System.Data.DbType.DateTime,
                    size: 8,
                    precision: 23,
                    scale: 3));
            }
            
            // The command carries all collected parameters but no values. The caller has to
            // Prepare it and then set each parameter before executing it.
            return connection.CreateCommand(
                sqlStmt.ToString(),
                CommandType.Text,
                parameters.ToArray());
        }

        /// <summary>Performes a MERGE sql command to update a database field or inserts a new database entry in the
        /// Akten table.</summary>
        /// <param name="poco">A <see cref="AktenPoco"/> instance containing the properties to update or insert (depends on whether the SINGLE
        /// PRIMARY KEY EXISTS in table Akten).</param>
        /// <returns>Returns a <see cref="AktenPoco"/> instance containing the updated or inserted values (depends on whether the SINGLE
        /// PRIMARY KEY EXISTS in table Akten).</returns>
        public AktenPoco InsertOrUpdateAkten(
            AktenPoco poco)
        {
            // Passes poco.AsEnumerable() to the overload that opens its own connection and
            // materializes the results. FirstOrDefault then returns the first result row, or null
            // if the batch returned none.
            return this.InsertOrUpdatePreparedAkten(poco.AsEnumerable()).FirstOrDefault();
        }

        /// <summary>Performes a MERGE sql command to update a database field or inserts a new database entry in the
        /// Akten table.</summary>
        /// <param name="connection">The database connection.</param>
        /// <param name="poco">A <see cref="AktenPoco"/> instance containing the properties to update or insert (depends on whether the SINGLE
        /// PRIMARY KEY EXISTS in table Akten).</param>
        /// <returns>Returns a <see cref="AktenPoco"/> instance containing the updated or inserted values (depends on whether the SINGLE
        /// PRIMARY KEY EXISTS in table Akten).</returns>
        public AktenPoco InsertOrUpdateAkten(
            IDatabaseConnection connection,
            AktenPoco poco)
        {
            // Here the iterator overload is enumerated lazily. FirstOrDefault stops after the
            // first yielded row, and disposing the enumerator runs the finally block, which
            // disposes the prepared command.
            return this.InsertOrUpdatePreparedAkten(connection, poco.AsEnumerable()).FirstOrDefault();
        }

        /// <summary>Performes a MERGE sql command for each item in the specified list of <see cref="AktenPoco"/> instances
        /// to update or insert (depends on whether the SINGLE PRIMARY KEY EXISTS in table Akten).</summary>
        /// <param name="pocos">The enumeration of the <see cref="AktenPoco"/> instances to update or insert (depends on whether the SINGLE
        /// PRIMARY KEY EXISTS in table Akten).</param>
        /// <returns>Returns an enumeration of <see cref="AktenPoco"/> instances containing the updated or inserted values
        /// (depends on whether the SINGLE PRIMARY KEY EXISTS in table Akten).</returns>
        public IEnumerable<AktenPoco> InsertOrUpdatePreparedAkten(
            IEnumerable<AktenPoco> pocos)
        {
            using (var connection = DatabaseConnectionsManager.CreateConnection())
            {
                // ToList forces the iterator to run to completion while the connection is still
                // open. Without it, the deferred enumeration would execute after the using block
                // had disposed the connection.
                return this.InsertOrUpdatePreparedAkten(
                    connection,
                    pocos).ToList();
            }
        }

        /// <summary>Performes a MERGE sql command for each item in the specified list of <see cref="AktenPoco"/> instances
        /// to update or insert (depends on whether the SINGLE PRIMARY KEY EXISTS in table Akten).</summary>
        /// <param name="connection">The database connection.</param>
        /// <param name="pocos">The enumeration of the <see cref="AktenPoco"/> instances to update or insert (depends on whether the SINGLE
        /// PRIMARY KEY EXISTS in table Akten).</param>
        /// <returns>Returns an enumeration of <see cref="AktenPoco"/> instances containing the updated or inserted values
        /// (depends on whether the SINGLE PRIMARY KEY EXISTS in table Akten).</returns>
        public IEnumerable<AktenPoco> InsertOrUpdatePreparedAkten(
            IDatabaseConnection connection,
            IEnumerable<AktenPoco> pocos)
        {
            // create the MERGE command for each poco
            IDatabaseCommand preparedCommand = null;
            // This method is an iterator, so nothing runs until the result is enumerated, and each
            // poco is upserted only when the caller asks for its rows. The finally block disposes
            // the last command when enumeration ends, fails or is abandoned early.
            try
            {
                foreach (var poco in pocos)
                {
                    // A new command is built for each poco because the SQL depends on that poco's
                    // valid columns. The previous command is disposed first, so at most one
                    // command is held at a time.
                    if (preparedCommand != null)
                    {
                        preparedCommand.Dispose();
                    }
                    preparedCommand = CreateInsertOrUpdateCommand(connection, poco);
                    // Prepare runs before any value is assigned; the parameters already carry
                    // type, size, precision and scale from CreateInsertOrUpdateCommand.
                    preparedCommand.Prepare();

                    // Only valid columns get a value, mirroring the parameters created from the
                    // same poco.
                    if (poco.GetIsValidFast("Akt_Id"))
            		{
            	        preparedCommand["@Akt_Id"] = poco.Akt_Id;
                    }
					
                    if (poco.GetIsValidFast("AVN_Id"))
            		{
            	        preparedCommand["@AVN_Id"] = poco.AVN_Id;
                    }
					
                    if (poco.GetIsValidFast("Ps_Id"))
            		{
            	        preparedCommand["@Ps_Id"] = poco.Ps_Id;
                    }
					
                    if (poco.GetIsValidFast("Akt_Bez"))
            		{
            	        preparedCommand["@Akt_Bez"] = poco.Akt_Bez;
                    }
					
                    if (poco.GetIsValidFast("Akt_Passwort"))
            		{
            	        preparedCommand["@Akt_Passwort"] = poco.Akt_Passwort;
                    }
					
                    if (poco.GetIsValidFast("Akt_Papierkorb"))
            		{
            	        preparedCommand["@Akt_Papierkorb"] = poco.Akt_Papierkorb;
                    }
					
                    if (poco.GetIsValidFast("flIDMit"))
            		{
            	        preparedCommand["@flIDMit"] = poco.flIDMit;
                    }
					
                    if (poco.GetIsValidFast("IsDefault"))
            		{
            	        preparedCommand["@IsDefault"] = poco.IsDefault;
                    }
					
                    if (poco.GetIsValidFast("ddtDeleted"))
            		{
            	        preparedCommand["@ddtDeleted"] = poco.ddtDeleted;
                    }
					
                    // read the results if any
                    using (var reader = connection.ExecuteReader(preparedCommand))
                    {
                        // GetAll results are collected with ToList before yielding, so all rows of
                        // this poco's batch are read before control returns to the caller.
                        foreach (var element in
                            GetAll(
                                reader,
                                IsAkten,
                                this.CreateNewAktenPoco)
                            .ToList())
                        {
                            yield return element;
                        }
                    }
                }
            }
            finally
            {
                // Only the last poco's command is disposed here, since earlier ones were disposed
                // at the top of the loop. If pocos was empty, preparedCommand stays null and
                // nothing is disposed.
                if (preparedCommand != null)
                {
                    preparedCommand.Dispose();
                }
            }
        }

        /// <summary>Performes a DELETE sql command for each item in the specified list of <see cref="AktenPoco"/>
        /// instances to delete from table Akten.</summary>
        /// <param name="pocos">The enumeration of the <see cref="AktenPoco"/> instances to delete from table Akten.</param>
        /// <returns>Nothing for this method.</returns>
        public void DeletePreparedAkten(
            IEnumerable<AktenPoco> pocos)
        {
            using (var connection = DatabaseConnectionsManager.CreateConnection())
            {
                // The delete overload returns nothing and is not deferred, so it runs fully inside
                // the using block before the connection is disposed.
                this.DeletePreparedAkten(
                    connection,
                    pocos);
            }
        }

        /// <summary>Performes a DELETE sql command for each item in the specified list of <see cref="AktenPoco"/>
        /// instances to delete from table Akten.</summary>
        /// <param name="connection">The database connection.</param>
        /// <param name="pocos">The enumeration of the <see cref="AktenPoco"/> instances to delete from table Akten.</param>
        /// <returns>Nothing for this method.</returns>
        public void DeletePreparedAkten(
            IDatabaseConnection connection,
            IEnumerable<AktenPoco> pocos)
        {
        	#region Build DELETE sql statement

            // Only Akt_Id decides which row is deleted; every other property of the poco is
            // ignored. The extra whitespace inside the verbatim string does not affect the SQL.
            var deleteSqlStatement = 
@"DELETE FROM [dbo].[Akten]  
                           WHERE [dbo].[Akten].[Akt_Id] = @Akt_Id
                            ";
	
            #endregion Build DELETE sql statement
        
            // Unlike the upsert, one command serves all pocos, because the statement and its
            // single parameter never change.
            using (var preparedCommand = connection.CreateCommand(
                deleteSqlStatement,
                CommandType.Text,
                connection.CreateParameter(
                    parameterName: "@Akt_Id",
                    type: System.Data.DbType.Int32,
                    size: 4,
                    precision: 10,
                    scale: 0)))
            {
                // Prepared once before the pocos are processed; each delete only swaps the @Akt_Id
                // value.
                preparedCommand.Prepare();
                // AllExecute receives the action that sets the key and runs the DELETE for a poco.
                // The same prepared command is reused across those calls and is disposed when the
                // using block ends.
                pocos.AllExecute((AktenPoco p) => 
                {
                    // The result of ExecuteNonQuery is discarded, so an Akt_Id without a matching
                    // row simply deletes nothing.
                    preparedCommand["@Akt_Id"] = p.Akt_Id;
                    connection.ExecuteNonQuery(preparedCommand);
                });
            }
        }
        
        #endregion Insert or Update Akten

        #region Get lookup ids

        /// <summary>Returns the id for the lookup with the specified name.</summary>
        /// <returns>The id for the lookup with the specified name.</returns>
        public int? GetLookupIdAkten(bool startTransaction)
        {
            // Opens a connection only for the lookup and disposes it afterwards; startTransaction
            // is passed through unchanged.
            using (var connection = DatabaseConnectionsManager.CreateConnection())
            {
                return GetLookupIdAkten(connection, startTransaction);
            }
        }

        /// <summary>Returns the id for the lookup with the specified name.</summary>
        /// <returns>The id for the lookup with the specified name.</returns>
        public int? GetLookupIdAkten(IDatabaseConnection connection, bool startTransaction)
        {
            // Delegates to GetLookupId with the literal table name "Akten".
            return GetLookupId(connection, "Akten", startTransaction);
        }

        #endregion Get lookup ids

        #region Aktenstruktur

        /// <summary>Join definition to table Aktenstruktur.</summary>
        protected virtual string AktenstrukturJoin
        {
            get
            {
                // An empty string means no join text is added; a subclass can override this
                // property to supply one.
                return "";
            }
        }

        /// <summary>Returns the ORDER BY clause for table Aktenstruktur.</summary>
        /// <param name="orderBy">The requested ORDER BY clause.</param>
        /// <returns>The ORDER BY clause to use.</returns>
        protected virtual string GetAktenstrukturOrderBy(string orderBy)
        {
            // The base version returns the requested clause unchanged, so an empty request stays
            // empty; subclasses can override it to impose an order.
            return orderBy;
        }

        #endregion Aktenstruktur
    }
}
