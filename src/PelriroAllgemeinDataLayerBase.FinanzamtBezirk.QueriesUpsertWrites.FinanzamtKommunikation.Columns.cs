#pragma warning disable 1591

using System.Data;
using System.Data.Common;
using System.Linq;

namespace Daltetec.Pelriro.Server.Modules.Allgemein {
    
    
    /// <summary>
    /// DataAccess Layer for Module Allgemein
    /// </summary>
    public abstract partial class PelriroAllgemeinDataLayerBase {
        
        #region tFinanzamt_Bezirk

        /// <summary>
        /// Gets all FinanzamtBezirk's matching the criteria.
        /// </summary>
        /// <param name="idFinanzbezirk">The idFinanzbezirk parameter is part of the WHERE clause.</param>
        /// <returns>An enumerable of FinanzamtBezirkPoco.</returns>
        public System.Collections.Generic.IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtBezirkPoco> GetAllFinanzamtBezirk(int idFinanzbezirk) {
            // On an exception ExceptionManager.Process returns the fallback given as its second
            // argument, here an empty sequence, so callers cannot tell a failure apart from no
            // rows.
            return ExceptionManager.Process(() =>
            {
                using (Daltetec.Framework.Server.Core.Infrastructure.DataAccess.IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection()) {
                    return this.GetAllFinanzamtBezirk(connection, idFinanzbezirk);
                }
            }, System.Linq.Enumerable.Empty<Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtBezirkPoco>());
        }

        /// <summary>
        /// Gets all FinanzamtBezirk's matching the criteria.
        /// </summary>
        /// <param name="connection">An open database connection.</param>
        /// <param name="idFinanzbezirk">The idFinanzbezirk parameter is part of the WHERE clause.</param>
        /// <returns>An enumerable of FinanzamtBezirkPoco.</returns>
        public System.Collections.Generic.IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtBezirkPoco> GetAllFinanzamtBezirk(Daltetec.Framework.Server.Core.Infrastructure.DataAccess.IDatabaseConnection connection, int idFinanzbezirk) {
            return ExceptionManager.Process(() =>
            {
                string permissionSql = this.GeneratePermissionSqltFinanzamt_Bezirk();
                string defaultFinanzamt_BezirkSortOrder = this.GettFinanzamt_BezirkOrderBy("");
                // permissionSql is appended straight after the id condition, so it must start with
                // its own connector (for example " AND ...") or be empty. The ORDER BY keyword is
                // added only when a sort order exists.
                string sql = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}", tFinanzamt_BezirkDefaulSqlColums, tFinanzamt_BezirkTableName, tFinanzamt_BezirkJoin, " WHERE ", @"[dbo].[tFinanzamt_Bezirk].[IdFinanzbezirk] = @IdFinanzbezirk", permissionSql, System.String.IsNullOrEmpty(defaultFinanzamt_BezirkSortOrder) ? "" : " ORDER BY ", defaultFinanzamt_BezirkSortOrder);
                // The reader is disposed in finally after ToList has fully read it, so the
                // returned list does not depend on the open reader.
                System.Data.Common.DbDataReader reader = connection.ExecuteReader(sql, System.Data.CommandType.Text, System.Data.CommandBehavior.Default, new System.Data.Common.DbParameter[] {
                        connection.CreateParameter("@IdFinanzbezirk", ()=>idFinanzbezirk, System.Data.DbType.Int32, 4, ((byte)(10)), ((byte)(0)))});
                try {
                    return GetAll<Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtBezirkPoco>(reader, IstFinanzamt_Bezirk, CreateNewtFinanzamt_BezirkPoco).ToList();
                }
                finally {
                    if ((reader != null)) {
                        reader.Dispose();
                    }
                }
            }, System.Linq.Enumerable.Empty<Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtBezirkPoco>());
        }

        /// <summary>
        /// Gets all FinanzamtBezirk's matching the criteria.
        /// </summary>
        /// <param name="idFinanzbezirk">The idFinanzbezirk parameter is part of the WHERE clause.</param>
        /// <param name="extendedDataAction">A optional callback. This callback can be used to handle extended data like lookups etc.</param>
        /// <param name="extendedDataContext">A optional context object for the optional extenedDataAction callback.</param>
        /// <returns>An Stream containing the data.</returns>
        public System.IO.Stream GetAllFinanzamtBezirkAsStream(int idFinanzbezirk, System.Action<object, object> extendedDataAction = null, object extendedDataContext = null) {
            return ExceptionManager.Process(() =>
            {
                string permissionSql = this.GeneratePermissionSqltFinanzamt_Bezirk();
                string defaultFinanzamt_BezirkSortOrder = this.GettFinanzamt_BezirkOrderBy("");
                // Two statements are sent: first the row count over the same table, where clause
                // and permission filter, then the data. The data query leaves out the join while
                // the count also leaves it out, so a join that changes row cardinality would make
                // the two disagree. OPTION (FAST 100) asks the server to deliver the first 100
                // rows quickly, so streaming can begin early.
                string sql = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}", tFinanzamt_BezirkTableName, tFinanzamt_BezirkDefaulSqlColums, tFinanzamt_BezirkJoin, " WHERE ", @"[dbo].[tFinanzamt_Bezirk].[IdFinanzbezirk] = @IdFinanzbezirk", permissionSql, System.String.IsNullOrEmpty(defaultFinanzamt_BezirkSortOrder) ? "" : " ORDER BY ", defaultFinanzamt_BezirkSortOrder, " OPTION (FAST 100)");
                // use ServiceLocator because we need a new stream for every call because this method migth be called nested
                Daltetec.Framework.Server.Core.Infrastructure.DataAccess.AsyncSerializePocoStream stream = ServiceLocator.GetInstance<Daltetec.Framework.Server.Core.Infrastructure.DataAccess.AsyncSerializePocoStream>();
                // The stream builds its parameters later through this factory on whatever
                // connection it opens, so the query runs when the stream is read, not here, and no
                // connection is held by this method.
                stream.Initialize(sql, System.Data.CommandType.Text, System.Data.CommandBehavior.Default, connection => new System.Data.Common.DbParameter[] {
                            connection.CreateParameter("@IdFinanzbezirk", ()=>idFinanzbezirk, System.Data.DbType.Int32, 4, ((byte)(10)), ((byte)(0)))}, CreateNewtFinanzamt_BezirkPoco, extendedDataAction, extendedDataContext);
                return stream;
            }, null);
        }

        /// <summary>
        /// Gets all FinanzamtBezirk's matching the criteria.
        /// </summary>
        /// <returns>An enumerable of FinanzamtBezirkPoco.</returns>
        public System.Collections.Generic.IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtBezirkPoco> GetAllFinanzamtBezirk() {
            return ExceptionManager.Process(() =>
            {
                using (Daltetec.Framework.Server.Core.Infrastructure.DataAccess.IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection()) {
                    return this.GetAllFinanzamtBezirk(connection);
                }
            }, System.Linq.Enumerable.Empty<Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtBezirkPoco>());
        }

        /// <summary>
        /// Gets all FinanzamtBezirk's matching the criteria.
        /// </summary>
        /// <param name="connection">An open database connection.</param>
        /// <returns>An enumerable of FinanzamtBezirkPoco.</returns>
        public System.Collections.Generic.IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtBezirkPoco> GetAllFinanzamtBezirk(Daltetec.Framework.Server.Core.Infrastructure.DataAccess.IDatabaseConnection connection) {
            return ExceptionManager.Process(() =>
            {
                string permissionSql = this.GeneratePermissionSqltFinanzamt_Bezirk();
                string defaultFinanzamt_BezirkSortOrder = this.GettFinanzamt_BezirkOrderBy("");
                // Without a filter the WHERE keyword and condition are passed as empty strings, so
                // permissionSql is placed right after the table and join and is applied without a
                // leading WHERE.
                string sql = string.Format("SELECT {0} FROM {1}{2}{3}{4}{5}{6}{7}", tFinanzamt_BezirkDefaulSqlColums, tFinanzamt_BezirkTableName, tFinanzamt_BezirkJoin, "", "", permissionSql, System.String.IsNullOrEmpty(defaultFinanzamt_BezirkSortOrder) ? "" : " ORDER BY ", defaultFinanzamt_BezirkSortOrder);
                using (System.Data.Common.DbDataReader reader = connection.ExecuteReader(sql, System.Data.CommandType.Text, System.Data.CommandBehavior.Default)) {
                    return GetAll<Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtBezirkPoco>(reader, IstFinanzamt_Bezirk, CreateNewtFinanzamt_BezirkPoco).ToList();
                }
            }, System.Linq.Enumerable.Empty<Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtBezirkPoco>());
        }

        /// <summary>
        /// Gets all FinanzamtBezirk's matching the criteria.
        /// </summary>
        /// <param name="extendedDataAction">A optional callback. This callback can be used to handle extended data like lookups etc.</param>
        /// <param name="extendedDataContext">A optional context object for the optional extenedDataAction callback.</param>
        /// <returns>An Stream containing the data.</returns>
        public System.IO.Stream GetAllFinanzamtBezirkAsStream(System.Action<object, object> extendedDataAction = null, object extendedDataContext = null) {
            return ExceptionManager.Process(() =>
            {
                string permissionSql = this.GeneratePermissionSqltFinanzamt_Bezirk();
                string defaultFinanzamt_BezirkSortOrder = this.GettFinanzamt_BezirkOrderBy("");
                // Same two-statement count-then-data layout as the filtered stream, with empty
                // WHERE slots.
                string sql = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}", tFinanzamt_BezirkTableName, tFinanzamt_BezirkDefaulSqlColums, tFinanzamt_BezirkJoin, "", "", permissionSql, System.String.IsNullOrEmpty(defaultFinanzamt_BezirkSortOrder) ? "" : " ORDER BY ", defaultFinanzamt_BezirkSortOrder, " OPTION (FAST 100)");
                // use ServiceLocator because we need a new stream for every call because this method migth be called nested
                Daltetec.Framework.Server.Core.Infrastructure.DataAccess.AsyncSerializePocoStream stream = ServiceLocator.GetInstance<Daltetec.Framework.Server.Core.Infrastructure.DataAccess.AsyncSerializePocoStream>();
                stream.Initialize(sql, System.Data.CommandType.Text, System.Data.CommandBehavior.Default, connection => new System.Data.Common.DbParameter[0], CreateNewtFinanzamt_BezirkPoco, extendedDataAction, extendedDataContext);
                return stream;
            }, null);
        }

        /// <summary>
        /// Creates the insert or update command.
        /// </summary>
        /// <param name="connection">An open database connection.</param>
        /// <param name="poco">The poco.</param>
        private static Daltetec.Framework.Server.Core.Infrastructure.DataAccess.IDatabaseCommand CreateInsertOrUpdateCommand(Daltetec.Framework.Server.Core.Infrastructure.DataAccess.IDatabaseConnection connection, Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtBezirkPoco poco) {
            System.Text.StringBuilder columns = new System.Text.StringBuilder();
            bool hasColumn = false;
            // table to capture the output rows
            columns.Append("DECLARE @tmpTab table(");
            columns.Append("[IdFinanzbezirk] int");
            columns.Append(",[flBundesland] int");
            columns.Append(",[dlNummer] int");
            columns.Append(",[dcBezeichnung] nvarchar(50)");
            // RowVersion is binary(8), matching the 8-byte @RowVersion parameter used in the
            // concurrency check.
            columns.Append(",[RowVersion] binary(8)");
            columns.Append("); ");
            // check sql version, MERGE is only available from version 10 on
            if ((connection.GetDatabaseVersion().Major >= 10)) {
                columns.Append("MERGE [dbo].[tFinanzamt_Bezirk] ");
                columns.Append("USING (SELECT ");
                // Each column shows up in the source, UPDATE, INSERT and parameter lists only when
                // the poco marks it valid, so unset properties are left untouched rather than
                // overwritten with defaults. The same checks must agree across every list, or the
                // SQL refers to parameters that were never created.
                if (poco.GetIsValidFast("IdFinanzbezirk")) {
                    columns.Append((hasColumn ? ", " : ""));
                    columns.Append("@IdFinanzbezirk AS [IdFinanzbezirk]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("flBundesland")) {
                    columns.Append((hasColumn ? ", " : ""));
                    columns.Append("@flBundesland AS [flBundesland]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dlNummer")) {
                    columns.Append((hasColumn ? ", " : ""));
                    columns.Append("@dlNummer AS [dlNummer]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dcBezeichnung")) {
                    columns.Append((hasColumn ? ", " : ""));
                    columns.Append("@dcBezeichnung AS [dcBezeichnung]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("RowVersion")) {
                    columns.Append((hasColumn ? ", " : ""));
                    columns.Append("@RowVersion AS [RowVersion]");
                    hasColumn = true;
                }
                columns.Append(") [source] ");
                columns.Append(" ON [dbo].[tFinanzamt_Bezirk].[IdFinanzbezirk] = [source].[IdFinanzbezirk]");
                // Optimistic concurrency: the update runs only when the stored RowVersion is not
                // newer than the one the caller sent. If another writer changed the row since it
                // was read, nothing matches, nothing is output, and the caller gets no entity back
                // for that poco.
                columns.Append(" WHEN MATCHED AND [dbo].[tFinanzamt_Bezirk].[RowVersion] <= source.[RowVersion]");
                // If none of flBundesland, dlNummer or dcBezeichnung is valid on the poco, the SET
                // list stays empty and the statement cannot run, so an update needs at least one
                // of them marked valid.
                columns.Append(" THEN UPDATE SET ");
                hasColumn = false;
                if (poco.GetIsValidFast("flBundesland")) {
                    columns.Append((hasColumn ? ", " : ""));
                    columns.Append("[flBundesland] = source.[flBundesland]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dlNummer")) {
                    columns.Append((hasColumn ? ", " : ""));
                    columns.Append("[dlNummer] = source.[dlNummer]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dcBezeichnung")) {
                    columns.Append((hasColumn ? ", " : ""));
                    columns.Append("[dcBezeichnung] = source.[dcBezeichnung]");
                    hasColumn = true;
                }
                columns.Append(" WHEN NOT MATCHED THEN INSERT(");
                hasColumn = false;
                if (poco.GetIsValidFast("IdFinanzbezirk")) {
                    columns.Append((hasColumn ? ", " : ""));
                    columns.Append("[IdFinanzbezirk]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("flBundesland")) {
                    columns.Append((hasColumn ? ", " : ""));
                    columns.Append("[flBundesland]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dlNummer")) {
                    columns.Append((hasColumn ? ", " : ""));
                    columns.Append("[dlNummer]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dcBezeichnung")) {
                    columns.Append((hasColumn ? ", " : ""));
                    columns.Append("[dcBezeichnung]");
                    hasColumn = true;
                }
                columns.Append(") VALUES (");
                hasColumn = false;
                if (poco.GetIsValidFast("IdFinanzbezirk")) {
                    columns.Append((hasColumn ? ", " : ""));
                    columns.Append("@IdFinanzbezirk");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("flBundesland")) {
                    columns.Append((hasColumn ? ", " : ""));
                    columns.Append("@flBundesland");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dlNummer")) {
                    columns.Append((hasColumn ? ", " : ""));
                    columns.Append("@dlNummer");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dcBezeichnung")) {
                    columns.Append((hasColumn ? ", " : ""));
                    columns.Append("@dcBezeichnung");
                    hasColumn = true;
                }
                columns.Append(") OUTPUT ");
                // On an update Inserted holds the new values; COALESCE with Deleted keeps the
                // OUTPUT row complete for whichever action MERGE took. Nullable columns are read from
                // Inserted alone, so a column updated to NULL reports NULL.
                columns.Append("COALESCE(Inserted.[IdFinanzbezirk], Deleted.[IdFinanzbezirk]) AS [IdFinanzbezirk]");
                columns.Append(",COALESCE(Inserted.[flBundesland], Deleted.[flBundesland]) AS [flBundesland]");
                columns.Append(",Inserted.[dlNummer] AS [dlNummer]");
                columns.Append(",Inserted.[dcBezeichnung] AS [dcBezeichnung]");
                columns.Append(",COALESCE(Inserted.[RowVersion], Deleted.[RowVersion]) AS [RowVersion]");
                columns.Append(" INTO @tmpTab; ");
                columns.Append("SELECT * FROM @tmpTab; ");
            }
            else {
                columns.Append(" UPDATE [dbo].[tFinanzamt_Bezirk] SET ");
                hasColumn = false;
                if (poco.GetIsValidFast("flBundesland")) {
                    columns.Append((hasColumn ? ", " : ""));
                    columns.Append("[dbo].[tFinanzamt_Bezirk].[flBundesland] = @flBundesland");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dlNummer")) {
                    columns.Append((hasColumn ? ", " : ""));
                    columns.Append("[dbo].[tFinanzamt_Bezirk].[dlNummer] = @dlNummer");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dcBezeichnung")) {
                    columns.Append((hasColumn ? ", " : ""));
                    columns.Append("[dbo].[tFinanzamt_Bezirk].[dcBezeichnung] = @dcBezeichnung");
                    hasColumn = true;
                }
                columns.Append(" OUTPUT ");
                columns.Append("Inserted.[IdFinanzbezirk] AS [IdFinanzbezirk]");
                columns.Append(",Inserted.[flBundesland] AS [flBundesland]");
                columns.Append(",Inserted.[dlNummer] AS [dlNummer]");
                columns.Append(",Inserted.[dcBezeichnung] AS [dcBezeichnung]");
                columns.Append(",Inserted.[RowVersion] AS [RowVersion]");
                columns.Append(" INTO @tmpTab ");
                columns.Append(" WHERE [dbo].[tFinanzamt_Bezirk].[IdFinanzbezirk] = @IdFinanzbezirk");
                // Same concurrency rule as the MERGE path: a stale RowVersion updates nothing.
                columns.Append(" AND [dbo].[tFinanzamt_Bezirk].[RowVersion] <= @RowVersion");
                columns.Append("; ");
                // Insert only when the update touched nothing and no row with this id exists. A
                // row that exists but has a newer RowVersion is neither updated nor re-inserted,
                // so a stale save gives an empty result instead of a duplicate key.
                columns.Append(" IF 0 = (SELECT COUNT_BIG(*) FROM @tmpTab) ");
                columns.Append(" AND 0 = (SELECT COUNT_BIG(*) FROM [dbo].[tFinanzamt_Bezirk] ");
                columns.Append(" WHERE [dbo].[tFinanzamt_Bezirk].[IdFinanzbezirk] = @IdFinanzbezirk");
                columns.Append(")");
                columns.Append("INSERT INTO [dbo].[tFinanzamt_Bezirk](");
                hasColumn = false;
                if (poco.GetIsValidFast("IdFinanzbezirk")) {
                    columns.Append((hasColumn ? ", " : ""));
                    columns.Append("[dbo].[tFinanzamt_Bezirk].[IdFinanzbezirk]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("flBundesland")) {
                    columns.Append((hasColumn ? ", " : ""));
                    columns.Append("[dbo].[tFinanzamt_Bezirk].[flBundesland]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dlNummer")) {
                    columns.Append((hasColumn ? ", " : ""));
                    columns.Append("[dbo].[tFinanzamt_Bezirk].[dlNummer]");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dcBezeichnung")) {
                    columns.Append((hasColumn ? ", " : ""));
                    columns.Append("[dbo].[tFinanzamt_Bezirk].[dcBezeichnung]");
                    hasColumn = true;
                }
                columns.Append(") OUTPUT ");
                columns.Append("Inserted.[IdFinanzbezirk] AS [IdFinanzbezirk]");
                columns.Append(",Inserted.[flBundesland] AS [flBundesland]");
                columns.Append(",Inserted.[dlNummer] AS [dlNummer]");
                columns.Append(",Inserted.[dcBezeichnung] AS [dcBezeichnung]");
                columns.Append(",Inserted.[RowVersion] AS [RowVersion]");
                columns.Append(" INTO @tmpTab ");
                columns.Append("VALUES (");
                hasColumn = false;
                if (poco.GetIsValidFast("IdFinanzbezirk")) {
                    columns.Append((hasColumn ? ", " : ""));
                    columns.Append("@IdFinanzbezirk");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("flBundesland")) {
                    columns.Append((hasColumn ? ", " : ""));
                    columns.Append("@flBundesland");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dlNummer")) {
                    columns.Append((hasColumn ? ", " : ""));
                    columns.Append("@dlNummer");
                    hasColumn = true;
                }
                if (poco.GetIsValidFast("dcBezeichnung")) {
                    columns.Append((hasColumn ? ", " : ""));
                    columns.Append("@dcBezeichnung");
                    hasColumn = true;
                }
                columns.Append("); ");
                columns.Append("SELECT * FROM @tmpTab;");
            }
            // Parameters are created without values; InsertOrUpdatePreparedFinanzamtBezirk fills
            // them in for each poco before running the prepared command.
            System.Collections.Generic.List<System.Data.Common.DbParameter> parameters = new System.Collections.Generic.List<System.Data.Common.DbParameter>();
            if (poco.GetIsValidFast("IdFinanzbezirk")) {
                parameters.Add(connection.CreateParameter("@IdFinanzbezirk", System.Data.DbType.Int32, 4, ((byte)(10)), ((byte)(0))));
            }
            if (poco.GetIsValidFast("flBundesland")) {
                parameters.Add(connection.CreateParameter("@flBundesland", System.Data.DbType.Int32, 4, ((byte)(10)), ((byte)(0))));
            }
            if (poco.GetIsValidFast("dlNummer")) {
                parameters.Add(connection.CreateParameter("@dlNummer", System.Data.DbType.Int32, 4, ((byte)(10)), ((byte)(0))));
            }
            if (poco.GetIsValidFast("dcBezeichnung")) {
                parameters.Add(connection.CreateParameter("@dcBezeichnung", System.Data.DbType.String, 50, ((byte)(0)), ((byte)(0))));
            }
            if (poco.GetIsValidFast("RowVersion")) {
                parameters.Add(connection.CreateParameter("@RowVersion", System.Data.DbType.Binary, 8, ((byte)(0)), ((byte)(0))));
            }
            return connection.CreateCommand(columns.ToString(), System.Data.CommandType.Text, parameters.ToArray());
        }

        /// <summary>
        /// Inserts the or update FinanzamtBezirk.
        /// </summary>
        /// <param name="poco">The poco.</param>
        /// <returns>An updated FinanzamtBezirkPoco.</returns>
        public Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtBezirkPoco InsertOrUpdateFinanzamtBezirk(Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtBezirkPoco poco) {
            // Returns null when the concurrency check rejects the save and no row comes back.
            return InsertOrUpdatePreparedFinanzamtBezirk(poco.AsEnumerable()).FirstOrDefault();
        }

        /// <summary>
        /// Inserts the or update FinanzamtBezirk.
        /// </summary>
        /// <param name="connection">An open database connection.</param>
        /// <param name="poco">The poco.</param>
        /// <returns>An updated FinanzamtBezirkPoco.</returns>
        public Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtBezirkPoco InsertOrUpdateFinanzamtBezirk(Daltetec.Framework.Server.Core.Infrastructure.DataAccess.IDatabaseConnection connection, Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtBezirkPoco poco) {
            return InsertOrUpdatePreparedFinanzamtBezirk(connection, poco.AsEnumerable()).FirstOrDefault();
        }

        /// <summary>
        /// Inserts the or update FinanzamtBezirk.
        /// </summary>
        /// <param name="pocos">The list of entities to save.</param>
        /// <returns>The list of updated entities as enumerable.</returns>
        public System.Collections.Generic.IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtBezirkPoco> InsertOrUpdatePreparedFinanzamtBezirk(System.Collections.Generic.IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtBezirkPoco> pocos) {
            using (Daltetec.Framework.Server.Core.Infrastructure.DataAccess.IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection()) {
                // ToList forces the lazy iterator to finish before the using block disposes the
                // connection; returning the lazy sequence would run it later on a disposed
                // connection.
                return InsertOrUpdatePreparedFinanzamtBezirk(connection, pocos).ToList();
            }
        }

        /// <summary>
        /// Inserts the or update FinanzamtBezirk.
        /// </summary>
        /// <param name="connection">Connection to use.</param>
        /// <param name="pocos">The list of entities to save.</param>
        /// <returns>The list of updated entities as enumerable.</returns>
        public System.Collections.Generic.IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtBezirkPoco> InsertOrUpdatePreparedFinanzamtBezirk(Daltetec.Framework.Server.Core.Infrastructure.DataAccess.IDatabaseConnection connection, System.Collections.Generic.IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtBezirkPoco> pocos) {
            // This method is an iterator: nothing runs until it is enumerated, and the prepared
            // command is disposed when enumeration ends or is abandoned.
            Daltetec.Framework.Server.Core.Infrastructure.DataAccess.IDatabaseCommand preparedCommand = null;
            try {
                foreach (Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtBezirkPoco poco in pocos) {
                    // we create the command here because only here we can find out the parameter values
                    if ((preparedCommand != null)) {
                        preparedCommand.Dispose();
                    }
                    preparedCommand = CreateInsertOrUpdateCommand(connection, poco);
                    preparedCommand.Prepare();
                    //update the prepared command
                    if (poco.GetIsValidFast("IdFinanzbezirk")) {
                        preparedCommand["@IdFinanzbezirk"] = poco.IdFinanzbezirk;
                    }
                    if (poco.GetIsValidFast("flBundesland")) {
                        preparedCommand["@flBundesland"] = poco.flBundesland;
                    }
                    if (poco.GetIsValidFast("dlNummer")) {
                        preparedCommand["@dlNummer"] = poco.dlNummer;
                    }
                    if (poco.GetIsValidFast("dcBezeichnung")) {
                        preparedCommand["@dcBezeichnung"] = poco.dcBezeichnung;
                    }
                    if (poco.GetIsValidFast("RowVersion")) {
                        preparedCommand["@RowVersion"] = poco.RowVersion;
                    }
                    // Each poco runs in its own round trip; the rows read back carry the fresh
                    // RowVersion for the next save.
                    using (System.Data.Common.DbDataReader dbDataReader = connection.ExecuteReader(preparedCommand)) {
                        // ToList drains the reader before yielding, so the reader is closed before
                        // the caller gets control back while the command is still in use.
                        foreach (Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtBezirkPoco entity in GetAll<Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtBezirkPoco>(dbDataReader, IstFinanzamt_Bezirk, CreateNewtFinanzamt_BezirkPoco).ToList()) {
                            yield return entity;
                        }
                    }
                }
            }
            finally {
                if ((preparedCommand != null)) {
                    preparedCommand.Dispose();
                }
            }
        }

        /// <summary>
        /// Deletes the prepared FinanzamtBezirk.
        /// </summary>
        /// <param name="pocos">The list of entities to delete.</param>
        public void DeletePreparedFinanzamtBezirk(System.Collections.Generic.IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtBezirkPoco> pocos) {
            using (Daltetec.Framework.Server.Core.Infrastructure.DataAccess.IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection()) {
                this.DeletePreparedFinanzamtBezirk(connection, pocos);
            }
        }

        /// <summary>
        /// Deletes the prepared FinanzamtBezirk.
        /// </summary>
        /// <param name="connection">Connection to use.</param>
        /// <param name="pocos">The list of entities to delete.</param>
        public void DeletePreparedFinanzamtBezirk(Daltetec.Framework.Server.Core.Infrastructure.DataAccess.IDatabaseConnection connection, System.Collections.Generic.IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtBezirkPoco> pocos) {
            string commandBase = @"DELETE FROM [dbo].[tFinanzamt_Bezirk]  
                           WHERE [dbo].[tFinanzamt_Bezirk].[IdFinanzbezirk] = @IdFinanzbezirk
                            ";
            using (Daltetec.Framework.Server.Core.Infrastructure.DataAccess.IDatabaseCommand preparedCommand = connection.CreateCommand(commandBase, System.Data.CommandType.Text, new System.Data.Common.DbParameter[] {
                    // build parameters
                    connection.CreateParameter("@IdFinanzbezirk", System.Data.DbType.Int32, 4, ((byte)(10)), ((byte)(0)))})) {
                // The DELETE is prepared once and run for each poco with only the id changed. It
                // does no RowVersion check, so a row is deleted even if someone changed it since
                // it was read.
                preparedCommand.Prepare();
                // now update the parameters and execute the statement
                pocos.AllExecute((p) =>
                {
                    // update parameter value
                    preparedCommand["@IdFinanzbezirk"] = p.IdFinanzbezirk;
                    connection.ExecuteNonQuery(preparedCommand);
                });
            }
        }

        /// <summary>
        /// Get the next free lookup id based of the database schema;
        /// </summary>
        /// <returns>If failed a null object otherwise a nullable int as next free lookup id</returns>
        public int? GetLookupIdFinanzamtBezirk(bool startTransaction) {
            using (Daltetec.Framework.Server.Core.Infrastructure.DataAccess.IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection()) {
                return this.GetLookupIdFinanzamtBezirk(connection, startTransaction);
            }
        }

        /// <summary>
        /// Get the next free lookup id based of the database schema;
        /// </summary>
        /// <param name="connection">An open database connection.</param>
        /// <returns>If failed a null object otherwise a nullable int as next free lookup id</returns>
        public int? GetLookupIdFinanzamtBezirk(Daltetec.Framework.Server.Core.Infrastructure.DataAccess.IDatabaseConnection connection, bool startTransaction) {
            // Which free id is picked, and how the optional transaction is used, is decided
            // entirely by GetLookupId; the result is null when it fails.
            return GetLookupId(connection, "tFinanzamt_Bezirk", startTransaction);
        }
        #endregion

        #region tFinanzamt_Kommunikation

        /// <summary>
        /// Gets the additional join conditions to navigate for Type FinanzamtKommunikationPoco.
        /// </summary>
        /// <value>The additional join conditions.</value>
        protected virtual string tFinanzamt_KommunikationJoin {
            get {
                return "";
            }
        }

        /// <summary>
        /// Gets the additional order by to navigate for Type FinanzamtKommunikationPoco.
        /// </summary>
        /// <param name="orderBy">The orderBy.</param>
        /// <returns>The additional order by.</returns>
        protected virtual string GettFinanzamt_KommunikationOrderBy(string orderBy) {
            // By default the caller's sort order is passed through unchanged; overrides can add
            // columns to it.
            return orderBy;
        }

        /// <summary>
        /// Creates the new FinanzamtKommunikationPoco.
        /// </summary>
        /// <param name="dbDataReader">An open database reader.</param>
        /// <returns>A new FinanzamtKommunikationPoco instance.</returns>
        protected Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtKommunikationPoco CreateNewtFinanzamt_KommunikationPoco(System.Data.Common.DbDataReader dbDataReader) {
            // create the new object
            return new Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtKommunikationPoco() {
                    // flFinanzamt
                    flFinanzamt = dbDataReader.GetInt32("flFinanzamt"), 
                    // flKommunikation
                    flKommunikation = dbDataReader.GetInt32("flKommunikation"), 
                    // RowVersion
                    RowVersion = dbDataReader.GetBinary("RowVersion")};
        }

        /// <summary>
        /// Creates the new FinanzamtKommunikationPoco from the datareader using the given template. Only informations passed by template will be loaded.
        /// </summary>
        /// <param name="dbDataReader">An open database reader.</param>
        /// <param name="template">The template.</param>
        /// <returns>A new FinanzamtKommunikationPoco instance.</returns>
        protected Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtKommunikationPoco CreateNewtFinanzamt_KommunikationPocoByTemplate(System.Data.Common.DbDataReader dbDataReader, Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtKommunikationPoco template) {
            // A template with no ValidProperties counts as "load everything" and falls back to the
            // full mapping.
            if (((template != null) 
                        && !((template.ValidProperties == null)))) {
                // create the new object
                Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtKommunikationPoco poco = new Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtKommunikationPoco();
                if (template.GetIsValidFast("flFinanzamt")) {
                    poco.flFinanzamt = dbDataReader.GetInt32("flFinanzamt");
                }
                if (template.GetIsValidFast("flKommunikation")) {
                    poco.flKommunikation = dbDataReader.GetInt32("flKommunikation");
                }
                if (template.GetIsValidFast("RowVersion")) {
                    poco.RowVersion = dbDataReader.GetBinary("RowVersion");
                }
                return poco;
            }
            return CreateNewtFinanzamt_KommunikationPoco(dbDataReader);
        }

        /// <summary>
        /// Gets reqired sql columns for the given template.
        /// </summary>
        /// <param name="template">The template.</param>
        /// <returns>A string list to use by the sql select.</returns>
        protected static string GettFinanzamt_KommunikationDefaulSqlColumsFromTemplate(Daltetec.Pelriro.Shared.Core.Allgemein.FinanzamtKommunikationPoco template) {
            // Builds a column list like "tbl.[flFinanzamt],tbl.[RowVersion]" and trims the
            // trailing comma. A template with no valid properties gives an empty string, which
            // would produce "SELECT  FROM".
            if (((template != null) 
                        && !((template.ValidProperties == null)))) {
                System.Text.StringBuilder columns = new System.Text.StringBuilder();
                string tablename = tFinanzamt_KommunikationTableName;
                if (template.GetIsValidFast("flFinanzamt")) {
                    columns.AppendFormat("{0}.[{1}],", tablename, "flFinanzamt");
                }
                if (template.GetIsValidFast("flKommunikation")) {
                    columns.AppendFormat("{0}.[{1}],", tablename, "flKommunikation");
                }
                if (template.GetIsValidFast("RowVersion")) {
                    columns.AppendFormat("{0}.[{1}],", tablename, "RowVersion");
                }
                // trim the comma
                string result = columns.ToString().Trim();
                if (((result.Length > 0) 
                            && result.EndsWith(","))) {
                    result = result.Remove((result.Length - 1));
                }
                return result;
            }
            return tFinanzamt_KommunikationDefaulSqlColums;
        }

        /// <summary>
        /// Checks if the current row in data reader is a FinanzamtKommunikationPoco or a derived type.
        /// </summary>
        /// <param name="dbDataReader">An open database reader.</param>
        /// <returns>True if the current entity is a FinanzamtKommunikationPoco or a derived type.</returns>
        protected static bool IstFinanzamt_Kommunikation(System.Data.Common.DbDataReader dbDataReader) {
            // The row type is recognised purely by column positions 0 to 2, so the select column
            // order has to stay flFinanzamt, flKommunikation, RowVersion. FieldCount must be
            // greater than 2 so GetName(2) does not throw.
            return ((((2 < dbDataReader.FieldCount) 
                        && (dbDataReader.GetName(0) == "flFinanzamt")) 
                        && (dbDataReader.GetName(1) == "flKommunikation")) 
                        && (dbDataReader.GetName(2) == "RowVersion"));
        }
        #endregion
    }
}

#pragma warning restore 1591
