/*
 * Reads, writes and deletes rows of the tKonsBeteiligung table for the data layer. Reading builds
 * one SQL batch, a row count followed by the filtered and ordered select, and hands it to a stream
 * object resolved from the service locator. Writing builds a fresh insert-or-update statement for
 * each poco from the fields the poco marks valid, binds those fields as parameters, runs it and
 * maps the returned rows back into pocos. Overloads without a connection open one and pass it to
 * the overloads that take one. Deleting reuses a single prepared statement keyed on
 * idKonsBeteiligung, and two overridable members give derived classes a join text and an ordering
 * hook for tKonsBetWjDaten.
 */
namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    using Microsoft.Practices.ServiceLocation;
    using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
    using Daltetec.Pelriro.Shared.Core.Allgemein;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.IO;
    using System.Linq;
    using System.ServiceModel;
    using System.Text;

    /// <summary>
    /// BaseClass for all the DataLayers used by Server.Modules.Allgemein.  It uses the generic Services DatabaseConnectionsManager and ServiceLocator to create the connections
    /// and commands.
    /// </summary>
    public abstract partial class PelriroAllgemeinDataLayerBase
    {
    #region public methods

        /// <summary>
        /// provides instance of the tKonsBeteiligung entity stream.
        /// </summary>
        /// <param name="extendedDataAction">Action to be executed to extend the main data object (use something like: (o, c) => ((PocoClass)o).properties.Add(new Property("key", "value")) to raise the
        ///  number of columns of the main object).  If not used it has a null value and no action is executed</param>
        /// <param name="extendedDataContext">Object to be used as context for the extendedDataAction, in this case the object is used to gather access rights.</param>
        /// <returns>Stream of tKonsBeteiligung entityes.</returns>
        public Stream GetAllKonsBeteiligungAsStream(Action<object, object> extendedDataAction = null, object extendedDataContext = null)
        {
            // The query text is built inside the delegate given to ExceptionManager.Process, and
            // the stream initialized there is what this method returns.
            return ExceptionManager.Process(() =>
            {
                // The permission filter text goes into placeholder {5}, which both statements of
                // the batch contain, so the count and the row select are limited by the same
                // filter.
                string sqlPermissionCheckFilter = GeneratePermissionSqltKonsBeteiligung();
                // When this ordering text is empty, placeholder {6} below also becomes empty, so
                // no ORDER BY keyword is written.
                string sqlOrderBy = GettKonsBeteiligungOrderBy("");
                // Placeholders are {0} table, {1} default columns, {2} join (select only), {3} and
                // {4} always empty here, {5} permission filter, {6} the ORDER BY keyword or
                // nothing, {7} ordering text and {8} the FAST 100 hint. The count statement has no
                // join and no ordering. For example, with ordering text x the second statement
                // ends in FROM table join ORDER BY x OPTION (FAST 100). OPTION (FAST 100) asks SQL
                // Server to optimise for returning the first 100 rows quickly.
                string sql = string.Format("SELECT COUNT_BIG(*) FROM {0}{3}{4}{5}; SELECT {1} FROM {0}{2}{3}{4}{5}{6}{7}{8}", tKonsBeteiligungTableName, tKonsBeteiligungDefaulSqlColums, tKonsBeteiligungJoin, "", "", sqlPermissionCheckFilter, string.IsNullOrEmpty(sqlOrderBy) ? "" : " ORDER BY ", sqlOrderBy, " OPTION (FAST 100)");
                // The stream type is resolved through the service locator instead of being
                // constructed, so its registration decides the concrete instance that gets
                // initialized.
                var stream = ServiceLocator.GetInstance<AsyncSerializePocoStream>();
                // The parameter factory returns an empty array because the SQL has no
                // placeholders. CreateNewtKonsBeteiligungPoco is passed as the row factory.
                // extendedDataAction and extendedDataContext are passed on unchanged and are null
                // when the caller omits them.
                stream.Initialize(sql, CommandType.Text, CommandBehavior.Default, connection => new DbParameter[] {  },
                    CreateNewtKonsBeteiligungPoco, extendedDataAction, extendedDataContext);
                // The stream is returned as soon as it is initialized.
                return stream;
            });
        }

        #endregion

        #region Insert and update methods

        /// <summary>
        /// Creates the command to insert or update the poco object of type <see cref="KonsBeteiligungPoco"/>.
        /// </summary>
        /// <param name="poco">The poco to be inserted or updated</param>
        /// <returns>The database command created for the poco.</returns>
        private static IDatabaseCommand CreateInsertOrUpdateCommand(IDatabaseConnection connection, KonsBeteiligungPoco poco)
        {
            // Builds one SQL batch whose column lists are filtered by GetIsValidFast, so only the
            // fields the poco marks valid are written. Every placeholder written here has a
            // matching parameter added at the end of this method. Those parameters get no value
            // here, because the caller binds the values after Prepare. In both branches the result
            // set is read from @tmpTab, so callers see the same column layout whichever branch was
            // built.
            StringBuilder sql = new StringBuilder();
            // For example, with only dcInfo and ddUpdated valid, the first block writes @dcInfo AS
            // [dcInfo] and sets the flag, and the next block adds a comma first, giving @dcInfo AS
            // [dcInfo], @ddUpdated AS [ddUpdated]. The flag is reset before each new list.
            bool isColumnInserted = false; //Flag used to enforce the correct syntax with ', ' between the columns and parameters names
            // @tmpTab receives the OUTPUT rows. OUTPUT INTO without a column list fills columns by
            // position, so these columns must stay in the same order and types as every OUTPUT
            // list below.
            sql.Append("DECLARE @tmpTab table(");
            sql.Append("[idKonsBeteiligung] int");
            sql.Append(",[flKonzOrganGes] int");
            sql.Append(",[ddKonzernVon] datetime");
            sql.Append(",[ddKonzernBis] datetime");
            sql.Append(",[dzKtoBeteiligung] decimal(18,0)");
            sql.Append(",[dcInfo] varchar(255)");
            sql.Append(",[diNichtAktiv] smallint");
            sql.Append(",[flMitCreated] int");
            sql.Append(",[flMitUpdated] int");
            sql.Append(",[ddCreated] datetime");
            sql.Append(",[ddUpdated] datetime");
            sql.Append("); ");
            // MERGE is used only when the server reports major version 10 or above. Older servers
            // take the else branch, which does the same upsert with an UPDATE followed by a
            // conditional INSERT.
            if (connection.GetDatabaseVersion().Major >= 10)
            {
                sql.Append("MERGE [dbo].[tKonsBeteiligung] ");
                // The USING source is a one-row derived table made of the valid parameters, each
                // aliased to its table column name so the ON, SET and INSERT clauses can refer to
                // source columns.
                sql.Append("USING (SELECT ");
                // A field enters a list only when GetIsValidFast reports it valid. Fields left out
                // are not assigned by an update, so their stored values stay unchanged, and an
                // insert leaves them to the table's defaults.
                if (poco.GetIsValidFast("idKonsBeteiligung"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("@idKonsBeteiligung AS [idKonsBeteiligung]");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("flKonzOrganGes"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("@flKonzOrganGes AS [flKonzOrganGes]");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("ddKonzernVon"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("@ddKonzernVon AS [ddKonzernVon]");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("ddKonzernBis"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("@ddKonzernBis AS [ddKonzernBis]");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("dzKtoBeteiligung"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("@dzKtoBeteiligung AS [dzKtoBeteiligung]");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("dcInfo"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("@dcInfo AS [dcInfo]");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("diNichtAktiv"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("@diNichtAktiv AS [diNichtAktiv]");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("flMitCreated"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("@flMitCreated AS [flMitCreated]");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("flMitUpdated"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("@flMitUpdated AS [flMitUpdated]");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("ddCreated"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("@ddCreated AS [ddCreated]");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("ddUpdated"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("@ddUpdated AS [ddUpdated]");
                    isColumnInserted = true;
                }
                // The derived table needs an alias before MERGE can use it, and [source] is the
                // name the ON and SET clauses use.
                sql.Append(") [source] "); //Required for the merge command
                // Rows are matched on idKonsBeteiligung only. A matching row is updated; otherwise
                // a new row is inserted.
                sql.Append(
                    " ON [dbo].[tKonsBeteiligung].[idKonsBeteiligung] = [source].[idKonsBeteiligung]");
                sql.Append(" WHEN MATCHED");
                sql.Append(" THEN UPDATE SET ");
                // The SET list starts with flKonzOrganGes because idKonsBeteiligung is the match
                // key and is never assigned.
                isColumnInserted = false;
                if (poco.GetIsValidFast("flKonzOrganGes"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("[flKonzOrganGes] = source.[flKonzOrganGes]");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("ddKonzernVon"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("[ddKonzernVon] = source.[ddKonzernVon]");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("ddKonzernBis"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("[ddKonzernBis] = source.[ddKonzernBis]");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("dzKtoBeteiligung"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("[dzKtoBeteiligung] = source.[dzKtoBeteiligung]");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("dcInfo"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("[dcInfo] = source.[dcInfo]");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("diNichtAktiv"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("[diNichtAktiv] = source.[diNichtAktiv]");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("flMitCreated"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("[flMitCreated] = source.[flMitCreated]");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("flMitUpdated"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("[flMitUpdated] = source.[flMitUpdated]");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("ddCreated"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("[ddCreated] = source.[ddCreated]");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("ddUpdated"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("[ddUpdated] = source.[ddUpdated]");
                    isColumnInserted = true;
                }
                sql.Append(" WHEN NOT MATCHED THEN INSERT(");
                // The insert column list also leaves out idKonsBeteiligung, so the table supplies
                // a new row's id and OUTPUT returns it.
                isColumnInserted = false;
                if (poco.GetIsValidFast("flKonzOrganGes"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("[flKonzOrganGes]");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("ddKonzernVon"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("[ddKonzernVon]");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("ddKonzernBis"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("[ddKonzernBis]");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("dzKtoBeteiligung"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("[dzKtoBeteiligung]");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("dcInfo"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("[dcInfo]");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("diNichtAktiv"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("[diNichtAktiv]");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("flMitCreated"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("[flMitCreated]");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("flMitUpdated"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("[flMitUpdated]");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("ddCreated"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("[ddCreated]");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("ddUpdated"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("[ddUpdated]");
                    isColumnInserted = true;
                }
                sql.Append(") VALUES (");
                // The VALUES list must keep the same order and the same filter as the column list
                // just built, or values would land in the wrong columns.
                isColumnInserted = false;
                if (poco.GetIsValidFast("flKonzOrganGes"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("@flKonzOrganGes");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("ddKonzernVon"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("@ddKonzernVon");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("ddKonzernBis"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("@ddKonzernBis");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("dzKtoBeteiligung"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("@dzKtoBeteiligung");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("dcInfo"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("@dcInfo");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("diNichtAktiv"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("@diNichtAktiv");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("flMitCreated"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("@flMitCreated");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("flMitUpdated"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("@flMitUpdated");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("ddCreated"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("@ddCreated");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("ddUpdated"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("@ddUpdated");
                    isColumnInserted = true;
                }
                // OUTPUT returns every column, not only the valid ones, so the caller gets the
                // full stored row. COALESCE prefers Inserted, which is filled for both insert and
                // update, and falls back to Deleted; nullable columns are read from Inserted alone, so
                // a column updated to NULL reports NULL.
                sql.Append(") OUTPUT ");
                sql.Append(
                    "COALESCE(Inserted.[idKonsBeteiligung], Deleted.[idKonsBeteiligung]) AS [idKonsBeteiligung]");
                sql.Append(
                    ",COALESCE(Inserted.[flKonzOrganGes], Deleted.[flKonzOrganGes]) AS [flKonzOrganGes]");
                sql.Append(
                    ",Inserted.[ddKonzernVon] AS [ddKonzernVon]");
                sql.Append(
                    ",Inserted.[ddKonzernBis] AS [ddKonzernBis]");
                sql.Append(
                    ",COALESCE(Inserted.[dzKtoBeteiligung], Deleted.[dzKtoBeteiligung]) AS [dzKtoBeteiligung]");
                sql.Append(
                    ",Inserted.[dcInfo] AS [dcInfo]");
                sql.Append(
                    ",Inserted.[diNichtAktiv] AS [diNichtAktiv]");
                sql.Append(
                    ",COALESCE(Inserted.[flMitCreated], Deleted.[flMitCreated]) AS [flMitCreated]");
                sql.Append(
                    ",Inserted.[flMitUpdated] AS [flMitUpdated]");
                sql.Append(
                    ",COALESCE(Inserted.[ddCreated], Deleted.[ddCreated]) AS [ddCreated]");
                sql.Append(
                    ",Inserted.[ddUpdated] AS [ddUpdated]");
                // A MERGE statement must end with a semicolon, which is added here with INTO
                // @tmpTab. The SELECT that follows returns the captured row.
                sql.Append(" INTO @tmpTab; ");
                sql.Append("SELECT * FROM @tmpTab; ");
            }
            else
            {
                // The fallback first tries to update the row with the given id and captures the
                // changed row into @tmpTab. Its SET list uses the same valid fields as the MERGE
                // update.
                sql.Append(" UPDATE [dbo].[tKonsBeteiligung] SET ");
                isColumnInserted = false;
                if (poco.GetIsValidFast("flKonzOrganGes"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("[dbo].[tKonsBeteiligung].[flKonzOrganGes] = @flKonzOrganGes");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("ddKonzernVon"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("[dbo].[tKonsBeteiligung].[ddKonzernVon] = @ddKonzernVon");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("ddKonzernBis"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("[dbo].[tKonsBeteiligung].[ddKonzernBis] = @ddKonzernBis");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("dzKtoBeteiligung"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("[dbo].[tKonsBeteiligung].[dzKtoBeteiligung] = @dzKtoBeteiligung");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("dcInfo"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("[dbo].[tKonsBeteiligung].[dcInfo] = @dcInfo");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("diNichtAktiv"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("[dbo].[tKonsBeteiligung].[diNichtAktiv] = @diNichtAktiv");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("flMitCreated"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("[dbo].[tKonsBeteiligung].[flMitCreated] = @flMitCreated");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("flMitUpdated"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("[dbo].[tKonsBeteiligung].[flMitUpdated] = @flMitUpdated");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("ddCreated"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("[dbo].[tKonsBeteiligung].[ddCreated] = @ddCreated");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("ddUpdated"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("[dbo].[tKonsBeteiligung].[ddUpdated] = @ddUpdated");
                    isColumnInserted = true;
                }
                // In an UPDATE, Inserted holds the new values of every column of the changed row,
                // so no fallback to Deleted is needed in this list.
                sql.Append(" OUTPUT ");
                sql.Append("Inserted.[idKonsBeteiligung] AS [idKonsBeteiligung]");
                sql.Append(",Inserted.[flKonzOrganGes] AS [flKonzOrganGes]");
                sql.Append(",Inserted.[ddKonzernVon] AS [ddKonzernVon]");
                sql.Append(",Inserted.[ddKonzernBis] AS [ddKonzernBis]");
                sql.Append(",Inserted.[dzKtoBeteiligung] AS [dzKtoBeteiligung]");
                sql.Append(",Inserted.[dcInfo] AS [dcInfo]");
                sql.Append(",Inserted.[diNichtAktiv] AS [diNichtAktiv]");
                sql.Append(",Inserted.[flMitCreated] AS [flMitCreated]");
                sql.Append(",Inserted.[flMitUpdated] AS [flMitUpdated]");
                sql.Append(",Inserted.[ddCreated] AS [ddCreated]");
                sql.Append(",Inserted.[ddUpdated] AS [ddUpdated]");
                sql.Append(" INTO @tmpTab ");
                // The WHERE clause comes after OUTPUT INTO because T-SQL puts the OUTPUT clause
                // between SET and WHERE in an UPDATE.
                sql.Append(" WHERE [dbo].[tKonsBeteiligung].[idKonsBeteiligung] = @idKonsBeteiligung");
                sql.Append("; ");
                // A T-SQL IF controls only the next statement, which is the whole INSERT up to its
                // semicolon. It runs only when the UPDATE captured no row, because no row had the
                // id. For example, if id 7 exists, the UPDATE writes one row to @tmpTab, the count
                // is 1 and the INSERT is skipped.
                sql.Append(" IF 0 = (SELECT COUNT_BIG(*) FROM @tmpTab) ");
                // The insert columns leave out idKonsBeteiligung, as in the MERGE branch, and
                // follow the same order as the VALUES list below.
                sql.Append("INSERT INTO [dbo].[tKonsBeteiligung](");
                isColumnInserted = false;
                if (poco.GetIsValidFast("flKonzOrganGes"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("[dbo].[tKonsBeteiligung].[flKonzOrganGes]");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("ddKonzernVon"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("[dbo].[tKonsBeteiligung].[ddKonzernVon]");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("ddKonzernBis"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("[dbo].[tKonsBeteiligung].[ddKonzernBis]");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("dzKtoBeteiligung"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("[dbo].[tKonsBeteiligung].[dzKtoBeteiligung]");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("dcInfo"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("[dbo].[tKonsBeteiligung].[dcInfo]");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("diNichtAktiv"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("[dbo].[tKonsBeteiligung].[diNichtAktiv]");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("flMitCreated"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("[dbo].[tKonsBeteiligung].[flMitCreated]");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("flMitUpdated"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("[dbo].[tKonsBeteiligung].[flMitUpdated]");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("ddCreated"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("[dbo].[tKonsBeteiligung].[ddCreated]");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("ddUpdated"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("[dbo].[tKonsBeteiligung].[ddUpdated]");
                    isColumnInserted = true;
                }
                // In an INSERT the OUTPUT clause sits between the column list and VALUES, which is
                // why it is written before the values here.
                sql.Append(") OUTPUT ");
                sql.Append("Inserted.[idKonsBeteiligung] AS [idKonsBeteiligung]");
                sql.Append(",Inserted.[flKonzOrganGes] AS [flKonzOrganGes]");
                sql.Append(",Inserted.[ddKonzernVon] AS [ddKonzernVon]");
                sql.Append(",Inserted.[ddKonzernBis] AS [ddKonzernBis]");
                sql.Append(",Inserted.[dzKtoBeteiligung] AS [dzKtoBeteiligung]");
                sql.Append(",Inserted.[dcInfo] AS [dcInfo]");
                sql.Append(",Inserted.[diNichtAktiv] AS [diNichtAktiv]");
                sql.Append(",Inserted.[flMitCreated] AS [flMitCreated]");
                sql.Append(",Inserted.[flMitUpdated] AS [flMitUpdated]");
                sql.Append(",Inserted.[ddCreated] AS [ddCreated]");
                sql.Append(",Inserted.[ddUpdated] AS [ddUpdated]");
                sql.Append(" INTO @tmpTab ");
                sql.Append("VALUES (");
                isColumnInserted = false;
                if (poco.GetIsValidFast("flKonzOrganGes"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("@flKonzOrganGes");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("ddKonzernVon"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("@ddKonzernVon");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("ddKonzernBis"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("@ddKonzernBis");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("dzKtoBeteiligung"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("@dzKtoBeteiligung");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("dcInfo"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("@dcInfo");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("diNichtAktiv"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("@diNichtAktiv");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("flMitCreated"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("@flMitCreated");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("flMitUpdated"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("@flMitUpdated");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("ddCreated"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("@ddCreated");
                    isColumnInserted = true;
                }
                if (poco.GetIsValidFast("ddUpdated"))
                {
                    sql.Append(isColumnInserted ? ", " : "");
                    sql.Append("@ddUpdated");
                    isColumnInserted = true;
                }
                sql.Append("); ");
                // Whichever of the two statements ran, @tmpTab holds its row, and this SELECT
                // returns it.
                sql.Append("SELECT * FROM @tmpTab;");
            }
            // Each parameter uses the same validity filter as the SQL, so the parameter set
            // matches the placeholders in the chosen branch. idKonsBeteiligung appears only in the
            // MERGE source and in the fallback's WHERE clause, because it is used for matching.
            List<DbParameter> parameters = new List<DbParameter>();
            if (poco.GetIsValidFast("idKonsBeteiligung"))
            {
                // The numeric arguments follow the column types declared in @tmpTab. int gives 4
                // and 10; datetime gives 8, 23 and 3; decimal(18,0) gives 18 and 0; varchar(255)
                // gives 255; smallint gives 2 and 5.
                parameters.Add(connection.CreateParameter("@idKonsBeteiligung", DbType.Int32, 4, 10, 0));
            }
            if (poco.GetIsValidFast("flKonzOrganGes"))
            {
                parameters.Add(
                    connection.CreateParameter("@flKonzOrganGes", DbType.Int32, 4,
                        10, 0));
            }
            if (poco.GetIsValidFast("ddKonzernVon"))
            {
                parameters.Add(
                    connection.CreateParameter("@ddKonzernVon", DbType.DateTime, 8, 23,
                        3));
            }
            if (poco.GetIsValidFast("ddKonzernBis"))
            {
                parameters.Add(
                    connection.CreateParameter("@ddKonzernBis", DbType.DateTime, 8, 23,
                        3));
            }
            if (poco.GetIsValidFast("dzKtoBeteiligung"))
            {
                parameters.Add(
                    connection.CreateParameter("@dzKtoBeteiligung", DbType.Decimal, 9,
                        18, 0));
            }
            if (poco.GetIsValidFast("dcInfo"))
            {
                // dcInfo is sent as DbType.String with length 255, the width of its varchar(255)
                // column.
                parameters.Add(
                    connection.CreateParameter("@dcInfo", DbType.String, 255, 0,
                        0));
            }
            if (poco.GetIsValidFast("diNichtAktiv"))
            {
                parameters.Add(
                    connection.CreateParameter("@diNichtAktiv", DbType.Int16, 2, 5,
                        0));
            }
            if (poco.GetIsValidFast("flMitCreated"))
            {
                parameters.Add(
                    connection.CreateParameter("@flMitCreated", DbType.Int32, 4, 10,
                        0));
            }
            if (poco.GetIsValidFast("flMitUpdated"))
            {
                parameters.Add(
                    connection.CreateParameter("@flMitUpdated", DbType.Int32, 4, 10,
                        0));
            }
            if (poco.GetIsValidFast("ddCreated"))
            {
                parameters.Add(
                    connection.CreateParameter("@ddCreated", DbType.DateTime, 8, 23,
                        3));
            }
            if (poco.GetIsValidFast("ddUpdated"))
            {
                parameters.Add(
                    connection.CreateParameter("@ddUpdated", DbType.DateTime, 8, 23,
                        3));
            }
            // The parameters have no values yet. InsertOrUpdatePreparedKonsBeteiligung binds them
            // by name after Prepare.
            return connection.CreateCommand(sql.ToString(), CommandType.Text, parameters.ToArray());
        }

        /// <summary>
        /// Inserts or updates the <see cref="KonsBeteiligungPoco"/> in the database.
        /// </summary>
        /// <param name="poco">The poco to be inserted or updated.</param>
        /// <returns>The updated poco.  This means an autom generated id to be used by application logic that must be returned.</returns>
        public KonsBeteiligungPoco InsertOrUpdateKonsBeteiligung(KonsBeteiligungPoco poco)
        {
            // AsEnumerable passes the single poco as a sequence to the batch method.
            // FirstOrDefault takes the first returned row, or the default when none came back.
            return InsertOrUpdatePreparedKonsBeteiligung(poco.AsEnumerable()).FirstOrDefault();
        }

        /// <summary>
        /// Inserts or updates the <see cref="KonsBeteiligungPoco"/> in the database.
        /// </summary>
        /// <param name="connection">The database connection to use for the insertion or update.</param>
        /// <param name="poco">The poco to be inserted or updated.</param>
        /// <returns>The updated poco.  This means an autom generated id to be used by application logic that must be returned.</returns>
        public KonsBeteiligungPoco InsertOrUpdateKonsBeteiligung(IDatabaseConnection connection, KonsBeteiligungPoco poco)
        {
            // The caller's connection is used and is not disposed here. FirstOrDefault stops the
            // lazy enumeration after the first result, which runs the iterator's finally block and
            // disposes the command.
            return InsertOrUpdatePreparedKonsBeteiligung(connection, poco.AsEnumerable()).FirstOrDefault();
        }

        /// <summary>
        /// Inserts or updates the <see cref="KonsBeteiligungPoco"/> in the database using uses a prepared command to increase the performance.
        /// </summary>
        /// <param name="pocos">The enumarble of pocos to be inserted or updated.</param>
        /// <returns>The updated poco.  This means an autom generated id to be used by application logic that must be returned.</returns>
        public IEnumerable<KonsBeteiligungPoco> InsertOrUpdatePreparedKonsBeteiligung(IEnumerable<KonsBeteiligungPoco> pocos)
        {
            // A connection is created for this call only and is disposed when the using block
            // ends.
            using (var connection = DatabaseConnectionsManager.CreateConnection())
            {
                // ToList is needed because the called overload is a lazy iterator; without it the
                // connection would be disposed before any statement ran. With it, every poco is
                // written before this method returns.
                return InsertOrUpdatePreparedKonsBeteiligung(connection, pocos).ToList();
 
            }
        }

        /// <summary>
        /// Inserts or updates the <see cref="KonsBeteiligungPoco"/> in the database using uses a prepared command to increase the performance.
        /// </summary>
        /// <param name="connection">The database connection to use for the insertion or update.</param>
        /// <param name="pocos">The enumarble of pocos to be inserted or updated.</param>
        /// <returns>The updated poco.  This means an autom generated id to be used by application logic that must be returned.</returns>
        public IEnumerable<KonsBeteiligungPoco> InsertOrUpdatePreparedKonsBeteiligung(IDatabaseConnection connection, IEnumerable<KonsBeteiligungPoco> pocos)
        {
            // The command is built from each poco's own valid fields, so no row reuses another
            // row's values. An empty sequence never creates a command and yields nothing.
            IDatabaseCommand preparedCommand = null;
            // The finally block disposes the last command when enumeration completes, throws, or
            // is ended early by the consumer disposing the enumerator.
            try
            {
                // pocos is enumerated once. If a statement throws, the exception ends the
                // iteration, and rows already yielded stay with the consumer.
                foreach (var poco in pocos)
                {
                    // Each poco gets its own command, so the previous one is disposed before a new
                    // one replaces it. The finally block disposes the last one.
                    if (preparedCommand != null)
                    {
                        preparedCommand.Dispose();
                    }
                    // CreateInsertOrUpdateCommand asks the connection for the server version each
                    // time, so the choice between MERGE and the fallback is made for each poco.
                    preparedCommand = CreateInsertOrUpdateCommand(connection, poco);
                    // Prepare runs before any value is set. Values are then bound to the
                    // parameters by name.
                    preparedCommand.Prepare();
                    // Values are bound only for valid fields, the same set that got placeholders
                    // and parameters, so every placeholder gets a value.
                    if (poco.GetIsValidFast("idKonsBeteiligung"))
                    {
                preparedCommand["@idKonsBeteiligung"] = poco.idKonsBeteiligung;
                    }
                    if (poco.GetIsValidFast("flKonzOrganGes"))
                    {
                preparedCommand["@flKonzOrganGes"] = poco.flKonzOrganGes;
                    }
                    if (poco.GetIsValidFast("ddKonzernVon"))
                    {
                preparedCommand["@ddKonzernVon"] = poco.ddKonzernVon;
                    }
                    if (poco.GetIsValidFast("ddKonzernBis"))
                    {
                preparedCommand["@ddKonzernBis"] = poco.ddKonzernBis;
                    }
                    if (poco.GetIsValidFast("dzKtoBeteiligung"))
                    {
                preparedCommand["@dzKtoBeteiligung"] = poco.dzKtoBeteiligung;
                    }
                    if (poco.GetIsValidFast("dcInfo"))
                    {
                preparedCommand["@dcInfo"] = poco.dcInfo;
                    }
                    if (poco.GetIsValidFast("diNichtAktiv"))
                    {
                preparedCommand["@diNichtAktiv"] = poco.diNichtAktiv;
                    }
                    if (poco.GetIsValidFast("flMitCreated"))
                    {
                preparedCommand["@flMitCreated"] = poco.flMitCreated;
                    }
                    if (poco.GetIsValidFast("flMitUpdated"))
                    {
                preparedCommand["@flMitUpdated"] = poco.flMitUpdated;
                    }
                    if (poco.GetIsValidFast("ddCreated"))
                    {
                preparedCommand["@ddCreated"] = poco.ddCreated;
                    }
                    if (poco.GetIsValidFast("ddUpdated"))
                    {
                preparedCommand["@ddUpdated"] = poco.ddUpdated;
                    }
                    // The reader stays open until every result row for this poco has been yielded.
                    using (var cursor = connection.ExecuteReader(preparedCommand))
                    {
                        // GetAll maps cursor rows using IstKonsBeteiligung and
                        // CreateNewtKonsBeteiligungPoco. ToList reads all rows, which are the rows
                        // selected from @tmpTab, before the first one is handed to the consumer.
                        foreach (var result in GetAll(cursor, IstKonsBeteiligung, CreateNewtKonsBeteiligungPoco).ToList())
                        {
                            yield return result;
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

        #region DeletePrepared methods

        /// <summary>
        /// Opens a connection for the delete and disposes it when the call returns.
        /// </summary>
        public void DeletePreparedKonsBeteiligung(IEnumerable<KonsBeteiligungPoco> pocos)
        {
            using (var connection = DatabaseConnectionsManager.CreateConnection())
            {
                DeletePreparedKonsBeteiligung(connection, pocos);
            }
        }

        /// <summary>
        /// Deletes by idKonsBeteiligung only; every other field of the pocos is ignored. One
        /// statement with one parameter is created and prepared once, then reused with a new id for
        /// each poco.
        /// </summary>
        public void DeletePreparedKonsBeteiligung(IDatabaseConnection connection, IEnumerable<KonsBeteiligungPoco> pocos)
        {

            string sql = @"DELETE FROM [dbo].[tKonsBeteiligung]  
                           WHERE [dbo].[tKonsBeteiligung].[idKonsBeteiligung] = @idKonsBeteiligung
                            ";
            // The command is disposed when the block ends, after the lambda below has run for the
            // pocos.
            using (var preparedCommand = connection.CreateCommand(sql, CommandType.Text, connection.CreateParameter("@idKonsBeteiligung", DbType.Int32, 4, 10, 0)))
            {
                preparedCommand.Prepare();
                pocos.AllExecute(p =>
                {
                    // The parameter is rebound before each execution. An id that matches no row
                    // deletes nothing, and this method does not report it.
                    preparedCommand["@idKonsBeteiligung"] = p.idKonsBeteiligung;
                    connection.ExecuteNonQuery(preparedCommand);
                });
            }
        }

        #endregion

        /// <summary>
        /// The default join text for tKonsBetWjDaten is empty. A derived class can override it to
        /// add a join.
        /// </summary>
        protected virtual string tKonsBetWjDatenJoin => "";

        /// <summary>
        /// Returns the given ordering unchanged, which is empty by default. Derived classes can
        /// override it to supply their own ordering.
        /// </summary>
        protected virtual string GettKonsBetWjDatenOrderBy(string orderBy = "")
        {
            return orderBy;
        }
    }
}
