namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.IO;
    using System.Linq;
    using System.Text;
    using Microsoft.Practices.ServiceLocation;
    using Daltetec.Framework.Shared.Core.BasicServices;
    using Daltetec.Framework.Shared.Core.AccessControl;
    using Daltetec.Framework.Shared.Core.BusinessEntities;
    using Daltetec.Framework.Shared.Core.Encryption;
    using Daltetec.Framework.Shared.Core.SharedFunctions;
    using Daltetec.Framework.Server.Core.DataLayerInterfaces;
    using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
    using Daltetec.Pelriro.Server.Core.DataLayerInterfaces;
    using Daltetec.Pelriro.Shared.Core.Allgemein;

    /// <summary>
    /// The class is responsible for providing all the functionality for persistently accessing the 
    /// domain model object structures of Allgemein.
    /// <para>Derivation is supposed to used for creating a domain model specific class for database access.</para>
    /// </summary>
    public abstract partial class PelriroAllgemeinDataLayerBase
    {
        #region Kommunikation
        /// <summary>Gets All KommunikationPoco entries from database.</summary>
        /// <param name="extendedDataAction">Optional action delegate for initializing data holder for binary extended data.</param>
        /// <param name="extendedDataContext">Optional action delegate context for initializing data holder for binary extended data.</param>
        /// <returns>Dynamically created stream containing the serialization of the input query in XML or JSON.</returns>
        public Stream GetAllKommunikationAsStream(Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            // Process returns null for the stream when the delegate throws.
            return this.ExceptionManager.Process(() =>
            {
                // The permission filter is appended to both the count query and the data query, so
                // the count matches the rows that are streamed.
                var sHelperTable = GeneratePermissionSqlKommunikation();

                var sOrderByClause = GetKommunikationOrderBy("");

                // The batch first returns the total row count and then the rows themselves.
                // Placeholders 3 and 4 hold the WHERE keyword and condition; in this method they
                // are empty because the method has no filter. OPTION (FAST 100) asks the optimizer
                // to return the first rows quickly for streaming.
                var sCommandText = string.Format(@"SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}",
                        KommunikationTableName,
                        KommunikationDefaulSqlColums,
                        KommunikationJoin,
                        "",
                        "",
                        sHelperTable,
                        string.IsNullOrEmpty(sOrderByClause) ? "" : " ORDER BY ",
                        sOrderByClause,
                        " OPTION (FAST 100)");

                Func<DbDataReader, object> extendedDataRowCallback = new Func<DbDataReader, object>(CreateNewKommunikationPoco);
                AsyncSerializePocoStream asyncStream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                // The query does not run here. The stream executes it later on its own connection
                // and asks this callback for the parameters, and this query has none.
                asyncStream.Initialize(sCommandText, CommandType.Text, CommandBehavior.Default, (DatabaseConnection) =>
                {
                    List<DbParameter> parameters = new List<DbParameter>();
                    return parameters.ToArray();
                }, extendedDataRowCallback, extendedDataAction, extendedDataContext);
                return asyncStream;
            }, null);
        }
        /// <summary>Gets a filtered set of KommunikationPoco entries from database.</summary>
        /// <param name="km_Id">Parameter is used in WHERE condition.</param>
        /// <param name="kom_Mitt_Id">Parameter is used in WHERE condition.</param>
        /// <returns>Enumerable of KommunikationPoco with given parameters.</returns>
        public IEnumerable<KommunikationPoco> GetAllKommunikationByKommMittId(int km_Id, int kom_Mitt_Id)
        {
            // A fresh connection is opened and disposed for each call. Failures return an empty
            // sequence instead of throwing.
            return this.ExceptionManager.Process(() => { using (var connection = DatabaseConnectionsManager.CreateConnection()) return this.GetAllKommunikationByKommMittId(connection, km_Id, kom_Mitt_Id); }, Enumerable.Empty<KommunikationPoco>());
        }
        /// <summary>Gets a filtered set of KommunikationPoco entries from database.</summary>
        /// <param name="km_Id">Parameter is used in WHERE condition.</param>
        /// <param name="kom_Mitt_Id">Parameter is used in WHERE condition.</param>
        /// <param name="connection">Active database connection</param>
        /// <returns>Enumerable of KommunikationPoco with given parameters.</returns>
        public IEnumerable<KommunikationPoco> GetAllKommunikationByKommMittId(IDatabaseConnection connection, int km_Id, int kom_Mitt_Id)
        {
            return this.ExceptionManager.Process(
                () =>
                {
                    var sHelperTable = this.GeneratePermissionSqlKommunikation();

                    var sOrderByClause = GetKommunikationOrderBy("");

                    // Both ids must match. Km_Id alone identifies a row in the upsert and delete
                    // statements, so this normally returns at most one row.
                    string sCommandText = string.Format(@"SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}",
                        KommunikationDefaulSqlColums,
                        KommunikationTableName,
                        KommunikationJoin,
                        " WHERE ",
                        "[dbo].[Kommunikation].[Km_Id] = @Km_Id AND [dbo].[Kommunikation].[Kom_Mitt_Id] = @Kom_Mitt_Id",
                        sHelperTable,
                        string.IsNullOrEmpty(sOrderByClause) ? "" : " ORDER BY ", sOrderByClause);

                    // ToList reads all rows before the reader and, in the other overload, the
                    // connection are disposed.
                    using (var dbDataReader = connection.ExecuteReader(
                        sCommandText,
                        CommandType.Text,
                        CommandBehavior.Default,
                        new DbParameter[] { connection.CreateParameter("@Km_Id", () => km_Id, DbType.Int32, 4, 10), connection.CreateParameter("@Kom_Mitt_Id", () => kom_Mitt_Id, DbType.Int32, 4, 10), }))
                        return GetAll<KommunikationPoco>(dbDataReader, IsKommunikation, CreateNewKommunikationPoco).ToList();
                },
                Enumerable.Empty<KommunikationPoco>());
        }
        /// <summary>Gets a filtered set of KommunikationPoco entries from database.</summary>
        /// <param name="km_Id">Parameter is used in WHERE condition.</param>
        /// <param name="kom_Mitt_Id">Parameter is used in WHERE condition.</param>
        /// <param name="extendedDataAction">Optional action delegate for initializing data holder for binary extended data.</param>
        /// <param name="extendedDataContext">OPtional action delegate context parameter for initializing data holder for binary extended data.</param>
        /// <returns>Dynamically created stream containing the serialization of the input query in XML or JSON.</returns>
        public Stream GetAllKommunikationByKommMittIdAsStream(int km_Id, int kom_Mitt_Id, Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            return this.ExceptionManager.Process(() =>
            {
                var sHelperTable = GeneratePermissionSqlKommunikation();

                var sOrderByClause = GetKommunikationOrderBy("");

                // Same layout as GetAllKommunikationAsStream, except that placeholders 3 and 4 now
                // carry the id filter. That filter applies to both the count query and the data
                // query.
                var sCommandText = string.Format(@"SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}",
                        KommunikationTableName,
                        KommunikationDefaulSqlColums,
                        KommunikationJoin,
                        " WHERE ",
                        "[dbo].[Kommunikation].[Km_Id] = @Km_Id AND [dbo].[Kommunikation].[Kom_Mitt_Id] = @Kom_Mitt_Id",
                        sHelperTable,
                        string.IsNullOrEmpty(sOrderByClause) ? "" : " ORDER BY ",
                        sOrderByClause,
                        " OPTION (FAST 100)");

                Func<DbDataReader, object> extendedDataRowCallback = new Func<DbDataReader, object>(CreateNewKommunikationPoco);
                AsyncSerializePocoStream asyncStream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                // The parameter callback receives the stream's own connection, so parameters are
                // created on the connection that will actually run the query.
                asyncStream.Initialize(sCommandText, CommandType.Text, CommandBehavior.Default, (DatabaseConnection) =>
                {
                    List<DbParameter> parameters = new List<DbParameter>();
                    parameters.Add(DatabaseConnection.CreateParameter("@Km_Id", () => km_Id, DbType.Int32, 4, 10));
                    parameters.Add(DatabaseConnection.CreateParameter("@Kom_Mitt_Id", () => kom_Mitt_Id, DbType.Int32, 4, 10));
                    return parameters.ToArray();
                }, extendedDataRowCallback, extendedDataAction, extendedDataContext);
                return asyncStream;
            }, null);
        }
        private static IDatabaseCommand CreateInsertOrUpdateCommand(IDatabaseConnection connection, KommunikationPoco poco)
        {
            var selectCommand = new StringBuilder();
            var between = false;

            // The table variable mirrors the column list and order that the OUTPUT clauses write.
            // Its types must match the parameter sizes below: nvarchar(50) pairs with the
            // 50-character string parameter, and binary(8) pairs with the 8-byte RowVersion
            // parameter.
            selectCommand.Append("DECLARE @tmpTab table(");
            selectCommand.Append("[Km_Id] int");
            selectCommand.Append(",[Kom_Mitt_Id] int");
            selectCommand.Append(",[Km_Bemerkung] nvarchar(50)");
            selectCommand.Append(",[Km_Hauptflag] smallint");
            selectCommand.Append(",[Km_Nummer] nvarchar(255)");
            selectCommand.Append(",[RowVersion] binary(8)");
            selectCommand.Append("); ");
            // Major version 10 and above gets a single MERGE statement. Older engines get an
            // UPDATE followed by a conditional INSERT.
            if (connection.GetDatabaseVersion().Major >= 10)
            {
                selectCommand.Append("MERGE [dbo].[Kommunikation] ");
                selectCommand.Append("USING (SELECT ");
                // The between flag puts ", " in front of every item except the first. It is reset
                // before each list so each list starts without a leading separator.
                if (poco.GetIsValidFast("Km_Id"))
                {
                    selectCommand.Append(between ? ", " : "");
                    selectCommand.Append("@Km_Id AS [Km_Id]");
                    between = true;
                }
                if (poco.GetIsValidFast("Kom_Mitt_Id"))
                {
                    selectCommand.Append(between ? ", " : "");
                    selectCommand.Append("@Kom_Mitt_Id AS [Kom_Mitt_Id]");
                    between = true;
                }
                if (poco.GetIsValidFast("Km_Bemerkung"))
                {
                    selectCommand.Append(between ? ", " : "");
                    selectCommand.Append("@Km_Bemerkung AS [Km_Bemerkung]");
                    between = true;
                }
                if (poco.GetIsValidFast("Km_Hauptflag"))
                {
                    selectCommand.Append(between ? ", " : "");
                    selectCommand.Append("@Km_Hauptflag AS [Km_Hauptflag]");
                    between = true;
                }
                if (poco.GetIsValidFast("Km_Nummer"))
                {
                    selectCommand.Append(between ? ", " : "");
                    selectCommand.Append("@Km_Nummer AS [Km_Nummer]");
                    between = true;
                }
                if (poco.GetIsValidFast("RowVersion"))
                {
                    selectCommand.Append(between ? ", " : "");
                    selectCommand.Append("@RowVersion AS [RowVersion]");
                    between = true;
                }
                selectCommand.Append(") [source] ");
                // Rows are matched only on Km_Id. If Km_Id is not valid on the poco, the source
                // has no [Km_Id] column to join on.
                selectCommand.Append(" ON [dbo].[Kommunikation].[Km_Id] = [source].[Km_Id]");
                // The update runs only when the stored RowVersion is not newer than the supplied
                // one. If the stored row is newer, the MERGE takes no action and outputs no row,
                // so the result is empty and InsertOrUpdateKommunikation returns null.
                selectCommand.Append(" WHEN MATCHED AND [dbo].[Kommunikation].[RowVersion] <= source.[RowVersion]");
                // Km_Id is never part of the SET list because it is the match key. RowVersion is
                // left for the database to maintain.
                selectCommand.Append(" THEN UPDATE SET ");

                between = false;
                if (poco.GetIsValidFast("Kom_Mitt_Id"))
                {
                    selectCommand.Append(between ? ", " : "");
                    selectCommand.Append("[Kom_Mitt_Id] = source.[Kom_Mitt_Id]");
                    between = true;
                }
                if (poco.GetIsValidFast("Km_Bemerkung"))
                {
                    selectCommand.Append(between ? ", " : "");
                    selectCommand.Append("[Km_Bemerkung] = source.[Km_Bemerkung]");
                    between = true;
                }
                if (poco.GetIsValidFast("Km_Hauptflag"))
                {
                    selectCommand.Append(between ? ", " : "");
                    selectCommand.Append("[Km_Hauptflag] = source.[Km_Hauptflag]");
                    between = true;
                }
                if (poco.GetIsValidFast("Km_Nummer"))
                {
                    selectCommand.Append(between ? ", " : "");
                    selectCommand.Append("[Km_Nummer] = source.[Km_Nummer]");
                    between = true;
                }
                // The insert column list and the VALUES list below must name the same properties
                // in the same order. Both use the same GetIsValidFast checks, which keeps them
                // aligned.
                selectCommand.Append(" WHEN NOT MATCHED THEN INSERT(");
                between = false;
                if (poco.GetIsValidFast("Km_Id"))
                {
                    selectCommand.Append(between ? ", " : "");
                    selectCommand.Append("[Km_Id]");
                    between = true;
                }
                if (poco.GetIsValidFast("Kom_Mitt_Id"))
                {
                    selectCommand.Append(between ? ", " : "");
                    selectCommand.Append("[Kom_Mitt_Id]");
                    between = true;
                }
                if (poco.GetIsValidFast("Km_Bemerkung"))
                {
                    selectCommand.Append(between ? ", " : "");
                    selectCommand.Append("[Km_Bemerkung]");
                    between = true;
                }
                if (poco.GetIsValidFast("Km_Hauptflag"))
                {
                    selectCommand.Append(between ? ", " : "");
                    selectCommand.Append("[Km_Hauptflag]");
                    between = true;
                }
                if (poco.GetIsValidFast("Km_Nummer"))
                {
                    selectCommand.Append(between ? ", " : "");
                    selectCommand.Append("[Km_Nummer]");
                    between = true;
                }
                selectCommand.Append(") VALUES (");
                between = false;
                if (poco.GetIsValidFast("Km_Id"))
                {
                    selectCommand.Append(between ? ", " : "");
                    selectCommand.Append("@Km_Id");
                    between = true;
                }
                if (poco.GetIsValidFast("Kom_Mitt_Id"))
                {
                    selectCommand.Append(between ? ", " : "");
                    selectCommand.Append("@Kom_Mitt_Id");
                    between = true;
                }
                if (poco.GetIsValidFast("Km_Bemerkung"))
                {
                    selectCommand.Append(between ? ", " : "");
                    selectCommand.Append("@Km_Bemerkung");
                    between = true;
                }
                if (poco.GetIsValidFast("Km_Hauptflag"))
                {
                    selectCommand.Append(between ? ", " : "");
                    selectCommand.Append("@Km_Hauptflag");
                    between = true;
                }
                if (poco.GetIsValidFast("Km_Nummer"))
                {
                    selectCommand.Append(between ? ", " : "");
                    selectCommand.Append("@Km_Nummer");
                    between = true;
                }
                selectCommand.Append(") OUTPUT ");
                // On an insert only Inserted is filled, and on an update both are filled. COALESCE
                // therefore yields the stored values in either case. Nullable columns are read from
                // Inserted alone, so a column updated to NULL reports NULL.
                selectCommand.Append("COALESCE(Inserted.[Km_Id], Deleted.[Km_Id]) AS [Km_Id]");
                selectCommand.Append(",COALESCE(Inserted.[Kom_Mitt_Id], Deleted.[Kom_Mitt_Id]) AS [Kom_Mitt_Id]");
                selectCommand.Append(",Inserted.[Km_Bemerkung] AS [Km_Bemerkung]");
                selectCommand.Append(",COALESCE(Inserted.[Km_Hauptflag], Deleted.[Km_Hauptflag]) AS [Km_Hauptflag]");
                selectCommand.Append(",Inserted.[Km_Nummer] AS [Km_Nummer]");
                selectCommand.Append(",COALESCE(Inserted.[RowVersion], Deleted.[RowVersion]) AS [RowVersion]");
                selectCommand.Append(" INTO @tmpTab; ");
                selectCommand.Append("SELECT * FROM @tmpTab; ");
            }
            else
            { // The engine seems to be SQL Server 2005 or older -> engine don't support an *atomic* UPSERT statement
                // This path is not atomic. Between the UPDATE and the INSERT another session may
                // insert the same Km_Id.
                selectCommand.Append(" UPDATE [dbo].[Kommunikation] SET ");
                between = false;
                if (poco.GetIsValidFast("Kom_Mitt_Id"))
                {
                    selectCommand.Append(between ? ", " : "");
                    selectCommand.Append("[dbo].[Kommunikation].[Kom_Mitt_Id] = @Kom_Mitt_Id");
                    between = true;
                }
                if (poco.GetIsValidFast("Km_Bemerkung"))
                {
                    selectCommand.Append(between ? ", " : "");
                    selectCommand.Append("[dbo].[Kommunikation].[Km_Bemerkung] = @Km_Bemerkung");
                    between = true;
                }
                if (poco.GetIsValidFast("Km_Hauptflag"))
                {
                    selectCommand.Append(between ? ", " : "");
                    selectCommand.Append("[dbo].[Kommunikation].[Km_Hauptflag] = @Km_Hauptflag");
                    between = true;
                }
                if (poco.GetIsValidFast("Km_Nummer"))
                {
                    selectCommand.Append(between ? ", " : "");
                    selectCommand.Append("[dbo].[Kommunikation].[Km_Nummer] = @Km_Nummer");
                    between = true;
                }
                selectCommand.Append(" OUTPUT ");
                selectCommand.Append("Inserted.[Km_Id] AS [Km_Id]");
                selectCommand.Append(",Inserted.[Kom_Mitt_Id] AS [Kom_Mitt_Id]");
                selectCommand.Append(",Inserted.[Km_Bemerkung] AS [Km_Bemerkung]");
                selectCommand.Append(",Inserted.[Km_Hauptflag] AS [Km_Hauptflag]");
                selectCommand.Append(",Inserted.[Km_Nummer] AS [Km_Nummer]");
                selectCommand.Append(",Inserted.[RowVersion] AS [RowVersion]");
                selectCommand.Append(" INTO @tmpTab ");
                selectCommand.Append(" WHERE [dbo].[Kommunikation].[Km_Id] = @Km_Id");
                // A stale RowVersion updates nothing here, the same as the MERGE condition.
                selectCommand.Append(" AND [dbo].[Kommunikation].[RowVersion] <= @RowVersion");
                selectCommand.Append("; ");
                // The insert runs only when nothing was updated and no row with this Km_Id exists.
                // A row that exists but has a newer RowVersion is therefore neither updated nor
                // inserted, and the result set is empty.
                selectCommand.Append(" IF 0 = (SELECT COUNT_BIG(*) FROM @tmpTab) ");
                selectCommand.Append(" AND 0 = (SELECT COUNT_BIG(*) FROM [dbo].[Kommunikation] ");
                selectCommand.Append(" WHERE [dbo].[Kommunikation].[Km_Id] = @Km_Id");
                selectCommand.Append(")");
                selectCommand.Append("INSERT INTO [dbo].[Kommunikation](");
                between = false;
                if (poco.GetIsValidFast("Km_Id"))
                {
                    selectCommand.Append(between ? ", " : "");
                    selectCommand.Append("[dbo].[Kommunikation].[Km_Id]");
                    between = true;
                }
                if (poco.GetIsValidFast("Kom_Mitt_Id"))
                {
                    selectCommand.Append(between ? ", " : "");
                    selectCommand.Append("[dbo].[Kommunikation].[Kom_Mitt_Id]");
                    between = true;
                }
                if (poco.GetIsValidFast("Km_Bemerkung"))
                {
                    selectCommand.Append(between ? ", " : "");
                    selectCommand.Append("[dbo].[Kommunikation].[Km_Bemerkung]");
                    between = true;
                }
                if (poco.GetIsValidFast("Km_Hauptflag"))
                {
                    selectCommand.Append(between ? ", " : "");
                    selectCommand.Append("[dbo].[Kommunikation].[Km_Hauptflag]");
                    between = true;
                }
                if (poco.GetIsValidFast("Km_Nummer"))
                {
                    selectCommand.Append(between ? ", " : "");
                    selectCommand.Append("[dbo].[Kommunikation].[Km_Nummer]");
                    between = true;
                }
                selectCommand.Append(") OUTPUT ");
                selectCommand.Append("Inserted.[Km_Id] AS [Km_Id]");
                selectCommand.Append(",Inserted.[Kom_Mitt_Id] AS [Kom_Mitt_Id]");
                selectCommand.Append(",Inserted.[Km_Bemerkung] AS [Km_Bemerkung]");
                selectCommand.Append(",Inserted.[Km_Hauptflag] AS [Km_Hauptflag]");
                selectCommand.Append(",Inserted.[Km_Nummer] AS [Km_Nummer]");
                selectCommand.Append(",Inserted.[RowVersion] AS [RowVersion]");
                selectCommand.Append(" INTO @tmpTab ");
                selectCommand.Append("VALUES (");
                between = false;
                if (poco.GetIsValidFast("Km_Id"))
                {
                    selectCommand.Append(between ? ", " : "");
                    selectCommand.Append("@Km_Id");
                    between = true;
                }
                if (poco.GetIsValidFast("Kom_Mitt_Id"))
                {
                    selectCommand.Append(between ? ", " : "");
                    selectCommand.Append("@Kom_Mitt_Id");
                    between = true;
                }
                if (poco.GetIsValidFast("Km_Bemerkung"))
                {
                    selectCommand.Append(between ? ", " : "");
                    selectCommand.Append("@Km_Bemerkung");
                    between = true;
                }
                if (poco.GetIsValidFast("Km_Hauptflag"))
                {
                    selectCommand.Append(between ? ", " : "");
                    selectCommand.Append("@Km_Hauptflag");
                    between = true;
                }
                if (poco.GetIsValidFast("Km_Nummer"))
                {
                    selectCommand.Append(between ? ", " : "");
                    selectCommand.Append("@Km_Nummer");
                    between = true;
                }
                selectCommand.Append("); ");
                selectCommand.Append("SELECT * FROM @tmpTab;");
            }
            // Parameters are created without values. Values are assigned for each poco in
            // InsertOrUpdatePreparedKommunikation. Every parameter added here must appear in the
            // SQL text above under the same validity condition.
            List<DbParameter> parameters = new List<DbParameter>();
            if (poco.GetIsValidFast("Km_Id"))
                parameters.Add(connection.CreateParameter("@Km_Id", DbType.Int32, 4, 10));
            if (poco.GetIsValidFast("Kom_Mitt_Id"))
                parameters.Add(connection.CreateParameter("@Kom_Mitt_Id", DbType.Int32, 4, 10));
            if (poco.GetIsValidFast("Km_Bemerkung"))
                parameters.Add(connection.CreateParameter("@Km_Bemerkung", DbType.String, 50));
            if (poco.GetIsValidFast("Km_Hauptflag"))
                parameters.Add(connection.CreateParameter("@Km_Hauptflag", DbType.Int16, 2, 5));
            if (poco.GetIsValidFast("Km_Nummer"))
                parameters.Add(connection.CreateParameter("@Km_Nummer", DbType.String, 255));
            if (poco.GetIsValidFast("RowVersion"))
                parameters.Add(connection.CreateParameter("@RowVersion", DbType.Binary, 8));
            return connection.CreateCommand(selectCommand.ToString(), CommandType.Text, parameters.ToArray());
        }
        /// <summary>Stores the given KommunikationPoco and returns the stored reprensentation.</summary>
        /// <param name="poco">KommunikationPoco to create or update depending on the state of the database.</param>
        /// <returns>The persisted representation of the given Poco.</returns>
        public KommunikationPoco InsertOrUpdateKommunikation(KommunikationPoco poco)
        {
            // Returns null when the database reports no stored row, for example when the
            // RowVersion check rejects the update.
            return InsertOrUpdatePreparedKommunikation(poco.AsEnumerable()).FirstOrDefault();
        }
        /// <summary>Stores the given KommunikationPoco and returns the stored reprensentation.</summary>
        /// <param name="connection">existing database connection.</param>
        /// <param name="poco">KommunikationPoco to create or update depending on the state of the database.</param>
        /// <returns>The persisted representation of the given Poco.</returns>
        public KommunikationPoco InsertOrUpdateKommunikation(IDatabaseConnection connection, KommunikationPoco poco)
        {
            return InsertOrUpdatePreparedKommunikation(connection, poco.AsEnumerable()).FirstOrDefault();
        }
        /// <summary>Stores given enumeration of KommunikationPoco objects as prepared statement.</summary>
        /// <param name="pocos">Enumeration of KommunikationPoco objects used for insert or update operation.</param>
        /// <returns>Enumeration of repesentations of stored data.</returns>
        public IEnumerable<KommunikationPoco> InsertOrUpdatePreparedKommunikation(IEnumerable<KommunikationPoco> pocos)
        {
            // ToList runs the lazy iterator to the end while the connection is still open.
            // Returning the iterator itself would let it run after the connection had been
            // disposed.
            using (var connection = DatabaseConnectionsManager.CreateConnection())
                return this.InsertOrUpdatePreparedKommunikation(connection, pocos).ToList<KommunikationPoco>();
        }
        /// <summary>Stores given enumeration of KommunikationPoco objects as prepared statement.</summary>
        /// <param name="connection">Existing database connection.</param>
        /// <param name="pocos">Enumeration of KommunikationPoco objects used for insert or update operation.</param>
        /// <returns>Enumeration of repesentations of stored data.</returns>
        public IEnumerable<KommunikationPoco> InsertOrUpdatePreparedKommunikation(IDatabaseConnection connection, IEnumerable<KommunikationPoco> pocos)
        {
            // This is an iterator method, so nothing executes until the caller enumerates the
            // result. The connection must stay open for the whole enumeration.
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
                    // Only parameters that are valid on the current poco get a new value.
                    if (poco.GetIsValidFast("Km_Id"))
                        preparedCommand["@Km_Id"] = poco.Km_Id;
                    if (poco.GetIsValidFast("Kom_Mitt_Id"))
                        preparedCommand["@Kom_Mitt_Id"] = poco.Kom_Mitt_Id;
                    if (poco.GetIsValidFast("Km_Bemerkung"))
                        preparedCommand["@Km_Bemerkung"] = poco.Km_Bemerkung;
                    if (poco.GetIsValidFast("Km_Hauptflag"))
                        preparedCommand["@Km_Hauptflag"] = poco.Km_Hauptflag;
                    if (poco.GetIsValidFast("Km_Nummer"))
                        preparedCommand["@Km_Nummer"] = poco.Km_Nummer;
                    if (poco.GetIsValidFast("RowVersion"))
                        preparedCommand["@RowVersion"] = poco.RowVersion;
                    // Results are buffered with ToList before yielding, so the reader is closed
                    // before the caller resumes.
                    using (var dbDataReader = connection.ExecuteReader(preparedCommand))
                        foreach (var newPoco in GetAll<KommunikationPoco>(dbDataReader, (r) => IsKommunikation(r), (r) => CreateNewKommunikationPoco(r)).ToList())
                            yield return newPoco;
                }
            }
            finally
            {
                // The finally block also runs when the caller stops enumerating early, so the
                // prepared command is always released.
                if (preparedCommand != null) preparedCommand.Dispose();
            }
        }
        /// <summary>Deletes given objects.</summary>
        /// <param name="pocos">Enumeration of objects to be deleted.</param>
        public void DeletePreparedKommunikation(IEnumerable<KommunikationPoco> pocos)
        {
            using (var connection = DatabaseConnectionsManager.CreateConnection())
                this.DeletePreparedKommunikation(connection, pocos);
        }
        /// <summary>Deletes given objects.</summary>
        /// <param name="connection">Existing database connection.</param>
        /// <param name="pocos">Enumeration of objects to be deleted.</param>
        public void DeletePreparedKommunikation(IDatabaseConnection connection, IEnumerable<KommunikationPoco> pocos)
        {
            // Rows are matched only on Km_Id. RowVersion is not checked, so deletion does not
            // depend on concurrent changes. Pocos whose Km_Id matches no row have no effect.
            string sCommandText = @"DELETE FROM [dbo].[Kommunikation]  
                           WHERE [dbo].[Kommunikation].[Km_Id] = @Km_Id
                            ";
            // One prepared command is reused for all pocos, and only @Km_Id changes between
            // executions. An empty enumeration prepares the command but executes nothing.
            using (var preparedCommand = connection.CreateCommand(sCommandText, CommandType.Text, new DbParameter[] { connection.CreateParameter("@Km_Id", DbType.Int32, 4, 10) }))
            {
                preparedCommand.Prepare();
                pocos.AllExecute((p) =>
                {
                    preparedCommand["@Km_Id"] = p.Km_Id;
                    connection.ExecuteNonQuery(preparedCommand);
                });
            }
        }
        /// <summary>Gets next id from Lookups table.</summary>
        /// <param name="startTransaction">Optional boolean parameter to indicate if the value should be incremented by 1 in different transactions.
        /// By default the operation uses the same transaction context.</param>
        /// <returns>Returns generated id or NULL.</returns>
        public int? GetLookupIdKommunikation(bool startTransaction)
        {
            using (var connection = DatabaseConnectionsManager.CreateConnection())
                return this.GetLookupIdKommunikation(connection, startTransaction);
        }
        /// <summary>Gets next id from Lookups table.</summary>
        /// <param name="connection">Existing database connection.</param>
        /// <param name="startTransaction">Optional boolean parameter to indicate if the value should be incremented by 1 in different transactions.
        /// By default the operation uses the same transaction context.</param>
        /// <returns>Returns generated id or NULL.</returns>
        public int? GetLookupIdKommunikation(IDatabaseConnection connection, bool startTransaction)
        {
            // The generated id comes from the shared lookup mechanism under the key
            // "Kommunikation". The result may be null.
            return GetLookupId(connection, "Kommunikation", startTransaction);
        }
        #endregion Kommunikation
        #region tFinanzamt_Bankkonto
        /// <summary>Optional join part in select stetement</summary>
        protected virtual string tFinanzamt_BankkontoJoin
        {
            get
            {
                // An empty string means no join. Subclasses may override this to add a join.
                return "";
            }
        }
        /// <summary>Update ORDER BY clause with non-primary key based sort-order in sub-class.</summary>
        /// <param name="orderBy">Requested 'ORDER BY' list</param>
        /// <returns>Updated list of requested sort-order combined with sort-order for preserving stable-sort.</returns>
        protected virtual string GettFinanzamt_BankkontoOrderBy(string orderBy)
        {
            // By default the requested order is passed through unchanged.
            return orderBy;
        }
        /// <summary>Creates a new FinanzamtBankkontoPoco.</summary>
        /// <param name="dbDataReader">Active database data reader object</param>
        /// <returns>A new FinanzamtBankkontoPoco object.</returns>
        protected FinanzamtBankkontoPoco CreateNewtFinanzamt_BankkontoPoco(DbDataReader dbDataReader)
        {
            return new FinanzamtBankkontoPoco()
            {
                flFinanzamt = dbDataReader.GetInt32("flFinanzamt"),
                flBankkonto = dbDataReader.GetInt32("flBankkonto"),
                RowVersion = dbDataReader.GetBinary("RowVersion"),
            };
        }
        /// <summary>Creates a new FinanzamtBankkontoPoco by validation against the given template.</summary>
        /// <param name="dbDataReader">Active</param>
        /// <param name="template">FinanzamtBankkontoPoco defining the wanted validation states of functionality of the result FinanzamtBankkontoPoco.</param>
        /// <returns>A FinanzamtBankkontoPoco object with the validation states defined by template.</returns>
        protected FinanzamtBankkontoPoco CreateNewtFinanzamt_BankkontoPocoByTemplate(DbDataReader dbDataReader, FinanzamtBankkontoPoco template)
        {
            // Without a template or its valid-property set, every column is read. With one, only
            // the valid columns are read, and the result marks only those as set.
            if (template != null && template.ValidProperties != null)
            {
                FinanzamtBankkontoPoco result = new FinanzamtBankkontoPoco();
                if (template.GetIsValidFast("flFinanzamt"))
                {
                	result.flFinanzamt = dbDataReader.GetInt32("flFinanzamt");
                }
                if (template.GetIsValidFast("flBankkonto"))
                {
                	result.flBankkonto = dbDataReader.GetInt32("flBankkonto");
                }
                if (template.GetIsValidFast("RowVersion"))
                {
                	result.RowVersion = dbDataReader.GetBinary("RowVersion");
                }
                return result;
            }
            else
                return CreateNewtFinanzamt_BankkontoPoco(dbDataReader);
        }
        /// <summary>Gets the correctly with expression assigned SQL statement text.</summary>
        /// <param name="template">FinanzamtBankkontoPoco template with default values.</param>
        /// <returns>Sql text statement with all column names contained in their tables.</returns>
        protected static string GettFinanzamt_BankkontoDefaulSqlColumsFromTemplate(FinanzamtBankkontoPoco template)
        {
            // The returned column list must line up with the columns
            // CreateNewtFinanzamt_BankkontoPocoByTemplate reads for the same template.
            if (template != null && template.ValidProperties != null)
            {
                StringBuilder t_FinanzamtBankkontoBuilder = new StringBuilder();
                var fullyQtdTableName = tFinanzamt_BankkontoTableName;
                if (template.GetIsValidFast("flFinanzamt"))
                {
                    t_FinanzamtBankkontoBuilder.AppendFormat("{0}.[{1}],", fullyQtdTableName, "flFinanzamt");
                }
                if (template.GetIsValidFast("flBankkonto"))
                {
                    t_FinanzamtBankkontoBuilder.AppendFormat("{0}.[{1}],", fullyQtdTableName, "flBankkonto");
                }
                if (template.GetIsValidFast("RowVersion"))
                {
                    t_FinanzamtBankkontoBuilder.AppendFormat("{0}.[{1}],", fullyQtdTableName, "RowVersion");
                }
                // Every column is written with a trailing comma, so the last comma is removed. For
                // example, with only flBankkonto valid, the result is "<table>.[flBankkonto]". If
                // no property is valid, the result is an empty string.
                var tablePart = t_FinanzamtBankkontoBuilder.ToString().Trim();
                if (tablePart.Length > 0 && tablePart.EndsWith(","))
                {
                    tablePart = tablePart.Remove(tablePart.Length - 1);
                }
                return tablePart;
            }
            return tFinanzamt_BankkontoDefaulSqlColums;
        }
        /// <summary>Checks wether a DbDataReader represents a FinanzamtBankkontoPoco object.</summary>
        /// <param name="dbDataReader">DbDataReader database object.</param>
        /// <returns>True if given reader represents FinanzamtBankkontoPoco structure.</returns>
        protected static bool IstFinanzamt_Bankkonto(DbDataReader dbDataReader)
        {
            // The check requires at least three columns and checks the first three by position.
            // Readers whose columns are in a different order are rejected.
            return (2 < dbDataReader.FieldCount)

            && (dbDataReader.GetName(0) == "flFinanzamt")
            && (dbDataReader.GetName(1) == "flBankkonto")
            && (dbDataReader.GetName(2) == "RowVersion");
        }
        /// <summary>Creates new watcher for database table based on FinanzamtBankkontoPoco</summary>
        /// <returns>WatcherBase watcher object for dedicated data to be watched.</returns>
        public WatcherBase<FinanzamtBankkontoPoco> CreateFinanzamtBankkontoWatcher()
        {
            // The watcher turns each changed row into a poco using the full column mapping.
            return new FinanzamtBankkontoWatcher(this.ServiceLocator, this.CreateNewtFinanzamt_BankkontoPoco);
        }
        #endregion tFinanzamt_Bankkonto
    }
}
