/*
 * Writes rows of the table tDokVGueltigkeit from DokVGueltigkeitPoco objects, either as upserts
 * keyed on idDokVGueltigkeit or as deletes by that key, and also offers a lookup-id call and two
 * overridable hooks. CreateInsertOrUpdateCommand turns one poco into a T-SQL batch that names only
 * the fields the poco reports as valid. InsertOrUpdatePreparedDokVGueltigkeit builds, prepares,
 * fills and runs that batch once per poco, and yields the rows the database sends back. The
 * single-poco overloads and the overloads without a connection all lead into that iterator; the
 * ones without a connection open their own through DatabaseConnectionsManager and dispose it
 * afterwards. Deletes reuse one prepared command and change only the key parameter per poco.
 */
using System.Linq;

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    public abstract partial class PelriroAllgemeinDataLayerBase
    {
        #region InsertOrUpdateDokVGueltigkeit

        private static Daltetec.Framework.Server.Core.Infrastructure.DataAccess.IDatabaseCommand CreateInsertOrUpdateCommand(Daltetec.Framework.Server.Core.Infrastructure.DataAccess.IDatabaseConnection connection, Daltetec.Pelriro.Shared.Core.Allgemein.DokVGueltigkeitPoco poco)
        {
            // The batch is assembled as text from fixed column names only; every value reaches the
            // server as a parameter and is never written into the text.
            var sql = new System.Text.StringBuilder();
            // Comma flag shared by all the column lists below; while it is false, the next item is
            // written without a leading ", ".
            bool bcValueWritten = false;
            // The table variable has all ten columns with the table's widths (diPeriod is
            // smallint, the rest are int). They match the ten Inserted columns of every OUTPUT
            // clause, so both branches can write their output row here and the batch can end by
            // selecting it.
            sql.Append("DECLARE @tmpTab table(");
            sql.Append("[idDokVGueltigkeit] int");
            sql.Append(",[flIDApp] int");
            sql.Append(",[dlDokVKey] int");
            sql.Append(",[dlYearValidFrom] int");
            sql.Append(",[dlYearValidUntil] int");
            sql.Append(",[diPeriod] smallint");
            sql.Append(",[dlYearReplaced] int");
            sql.Append(",[dlYearReplacedUntil] int");
            sql.Append(",[flIDDokVReplace] int");
            sql.Append(",[dlAktentyp] int");
            sql.Append("); ");
            // Servers reporting major version 10 or above get a single MERGE statement; older ones
            // get an UPDATE followed by a conditional INSERT. Both forms return the same ten
            // columns in the same order, so code reading the result does not depend on which
            // branch ran.
            if (connection.GetDatabaseVersion().Major >= 10)
            {
                // MERGE targets the real table, and its result row is redirected into @tmpTab.
                sql.Append("MERGE [dbo].[tDokVGueltigkeit] ");
                // The source is a one-row derived table built from the parameters alone, with no
                // FROM clause.
                sql.Append("USING (SELECT ");
                // Each valid field becomes a named source column so later clauses can refer to
                // source.[name]. With only idDokVGueltigkeit, flIDApp and diPeriod valid, the
                // source reads SELECT @idDokVGueltigkeit AS [idDokVGueltigkeit], @flIDApp AS
                // [flIDApp], @diPeriod AS [diPeriod].
                if (poco.GetIsValidFast("idDokVGueltigkeit"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("@idDokVGueltigkeit AS [idDokVGueltigkeit]");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("flIDApp"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("@flIDApp AS [flIDApp]");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("dlDokVKey"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("@dlDokVKey AS [dlDokVKey]");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("dlYearValidFrom"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("@dlYearValidFrom AS [dlYearValidFrom]");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("dlYearValidUntil"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("@dlYearValidUntil AS [dlYearValidUntil]");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("diPeriod"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("@diPeriod AS [diPeriod]");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("dlYearReplaced"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("@dlYearReplaced AS [dlYearReplaced]");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("dlYearReplacedUntil"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("@dlYearReplacedUntil AS [dlYearReplacedUntil]");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("flIDDokVReplace"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("@flIDDokVReplace AS [flIDDokVReplace]");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("dlAktentyp"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("@dlAktentyp AS [dlAktentyp]");
                    bcValueWritten = true;
                }
                // T-SQL requires a derived table to carry an alias; the alias source is the name
                // the ON and SET clauses use.
                sql.Append(") [source] ");
                // Rows are matched by the key alone. With id 7 in the poco and a stored row 7, the
                // WHEN MATCHED branch updates that row; with no row 7, the WHEN NOT MATCHED branch
                // inserts one.
                sql.Append(" ON [dbo].[tDokVGueltigkeit].[idDokVGueltigkeit] = [source].[idDokVGueltigkeit]");
                sql.Append(" WHEN MATCHED");
                sql.Append(" THEN UPDATE SET ");
                // Reset so that the SET list starts without a comma. If the flag were still true
                // from the source list, SET would begin with ", " and the statement would not
                // parse.
                bcValueWritten = false;
                // The key is not part of the SET list because it only drives the match. Fields the
                // poco does not report as valid are left out, so their stored values stay
                // unchanged. With only dlYearValidUntil valid besides the key, the clause becomes
                // SET [dlYearValidUntil] = source.[dlYearValidUntil].
                if (poco.GetIsValidFast("flIDApp"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("[flIDApp] = source.[flIDApp]");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("dlDokVKey"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("[dlDokVKey] = source.[dlDokVKey]");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("dlYearValidFrom"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("[dlYearValidFrom] = source.[dlYearValidFrom]");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("dlYearValidUntil"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("[dlYearValidUntil] = source.[dlYearValidUntil]");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("diPeriod"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("[diPeriod] = source.[diPeriod]");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("dlYearReplaced"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("[dlYearReplaced] = source.[dlYearReplaced]");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("dlYearReplacedUntil"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("[dlYearReplacedUntil] = source.[dlYearReplacedUntil]");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("flIDDokVReplace"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("[flIDDokVReplace] = source.[flIDDokVReplace]");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("dlAktentyp"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("[dlAktentyp] = source.[dlAktentyp]");
                    bcValueWritten = true;
                }
                // The insert names only valid fields, including the key when it is valid; any
                // column not named gets whatever the table supplies for omitted columns.
                sql.Append(" WHEN NOT MATCHED THEN INSERT(");
                bcValueWritten = false;
                if (poco.GetIsValidFast("idDokVGueltigkeit"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("[idDokVGueltigkeit]");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("flIDApp"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("[flIDApp]");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("dlDokVKey"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("[dlDokVKey]");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("dlYearValidFrom"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("[dlYearValidFrom]");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("dlYearValidUntil"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("[dlYearValidUntil]");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("diPeriod"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("[diPeriod]");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("dlYearReplaced"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("[dlYearReplaced]");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("dlYearReplacedUntil"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("[dlYearReplacedUntil]");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("flIDDokVReplace"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("[flIDDokVReplace]");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("dlAktentyp"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("[dlAktentyp]");
                    bcValueWritten = true;
                }
                sql.Append(") VALUES (");
                // VALUES must follow the column list position by position. This list walks the
                // same fields in the same order as the one above, so the nth column receives the
                // nth parameter.
                bcValueWritten = false;
                if (poco.GetIsValidFast("idDokVGueltigkeit"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("@idDokVGueltigkeit");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("flIDApp"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("@flIDApp");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("dlDokVKey"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("@dlDokVKey");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("dlYearValidFrom"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("@dlYearValidFrom");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("dlYearValidUntil"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("@dlYearValidUntil");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("diPeriod"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("@diPeriod");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("dlYearReplaced"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("@dlYearReplaced");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("dlYearReplacedUntil"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("@dlYearReplacedUntil");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("flIDDokVReplace"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("@flIDDokVReplace");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("dlAktentyp"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("@dlAktentyp");
                    bcValueWritten = true;
                }
                sql.Append(") OUTPUT ");
                // On an update and on an insert Inserted holds the stored row, NULL values
                // included, so the new values are returned. Either way the output is one complete
                // row per merge.
                sql.Append("Inserted.[idDokVGueltigkeit] AS [idDokVGueltigkeit]");
                sql.Append(",Inserted.[flIDApp] AS [flIDApp]");
                sql.Append(",Inserted.[dlDokVKey] AS [dlDokVKey]");
                sql.Append(",Inserted.[dlYearValidFrom] AS [dlYearValidFrom]");
                sql.Append(",Inserted.[dlYearValidUntil] AS [dlYearValidUntil]");
                sql.Append(",Inserted.[diPeriod] AS [diPeriod]");
                sql.Append(",Inserted.[dlYearReplaced] AS [dlYearReplaced]");
                sql.Append(",Inserted.[dlYearReplacedUntil] AS [dlYearReplacedUntil]");
                sql.Append(",Inserted.[flIDDokVReplace] AS [flIDDokVReplace]");
                sql.Append(",Inserted.[dlAktentyp] AS [dlAktentyp]");
                // In T-SQL a MERGE must end with a semicolon; the one after INTO @tmpTab closes it
                // before the SELECT.
                sql.Append(" INTO @tmpTab; ");
                // Returns the captured row as the batch's result set, which the caller reads
                // through ExecuteReader.
                sql.Append("SELECT * FROM @tmpTab; ");
            }
            else
            {
                // Two-step form: update by key while capturing any changed row in @tmpTab, then
                // insert only if nothing was captured.
                sql.Append(" UPDATE [dbo].[tDokVGueltigkeit] SET ");
                bcValueWritten = false;
                // Same SET rules as the MERGE form: no key and only valid fields, but assigned
                // straight from the parameters.
                if (poco.GetIsValidFast("flIDApp"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("[dbo].[tDokVGueltigkeit].[flIDApp] = @flIDApp");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("dlDokVKey"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("[dbo].[tDokVGueltigkeit].[dlDokVKey] = @dlDokVKey");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("dlYearValidFrom"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("[dbo].[tDokVGueltigkeit].[dlYearValidFrom] = @dlYearValidFrom");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("dlYearValidUntil"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("[dbo].[tDokVGueltigkeit].[dlYearValidUntil] = @dlYearValidUntil");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("diPeriod"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("[dbo].[tDokVGueltigkeit].[diPeriod] = @diPeriod");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("dlYearReplaced"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("[dbo].[tDokVGueltigkeit].[dlYearReplaced] = @dlYearReplaced");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("dlYearReplacedUntil"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("[dbo].[tDokVGueltigkeit].[dlYearReplacedUntil] = @dlYearReplacedUntil");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("flIDDokVReplace"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("[dbo].[tDokVGueltigkeit].[flIDDokVReplace] = @flIDDokVReplace");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("dlAktentyp"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("[dbo].[tDokVGueltigkeit].[dlAktentyp] = @dlAktentyp");
                    bcValueWritten = true;
                }
                // In an UPDATE, T-SQL places OUTPUT after SET and before WHERE; its ten columns
                // match the table variable.
                sql.Append(" OUTPUT ");
                sql.Append("Inserted.[idDokVGueltigkeit] AS [idDokVGueltigkeit]");
                sql.Append(",Inserted.[flIDApp] AS [flIDApp]");
                sql.Append(",Inserted.[dlDokVKey] AS [dlDokVKey]");
                sql.Append(",Inserted.[dlYearValidFrom] AS [dlYearValidFrom]");
                sql.Append(",Inserted.[dlYearValidUntil] AS [dlYearValidUntil]");
                sql.Append(",Inserted.[diPeriod] AS [diPeriod]");
                sql.Append(",Inserted.[dlYearReplaced] AS [dlYearReplaced]");
                sql.Append(",Inserted.[dlYearReplacedUntil] AS [dlYearReplacedUntil]");
                sql.Append(",Inserted.[flIDDokVReplace] AS [flIDDokVReplace]");
                sql.Append(",Inserted.[dlAktentyp] AS [dlAktentyp]");
                sql.Append(" INTO @tmpTab ");
                // Matching is by key only, and the number of rows captured here decides whether
                // the INSERT that follows runs.
                sql.Append(" WHERE [dbo].[tDokVGueltigkeit].[idDokVGueltigkeit] = @idDokVGueltigkeit");
                sql.Append("; ");
                // COUNT_BIG over @tmpTab is zero only when the UPDATE found no row with that key.
                // With row 7 present, the update captures one row, the count is 1 and the INSERT
                // is skipped. With row 7 absent, the count is 0 and the INSERT runs, putting its
                // own output row into the still-empty @tmpTab.
                sql.Append(" IF 0 = (SELECT COUNT_BIG(*) FROM @tmpTab) ");
                // Without BEGIN/END, the IF governs only this INSERT statement; the final SELECT
                // after it runs in both cases.
                sql.Append("INSERT INTO [dbo].[tDokVGueltigkeit](");
                bcValueWritten = false;
                if (poco.GetIsValidFast("idDokVGueltigkeit"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("[dbo].[tDokVGueltigkeit].[idDokVGueltigkeit]");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("flIDApp"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("[dbo].[tDokVGueltigkeit].[flIDApp]");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("dlDokVKey"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("[dbo].[tDokVGueltigkeit].[dlDokVKey]");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("dlYearValidFrom"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("[dbo].[tDokVGueltigkeit].[dlYearValidFrom]");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("dlYearValidUntil"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("[dbo].[tDokVGueltigkeit].[dlYearValidUntil]");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("diPeriod"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("[dbo].[tDokVGueltigkeit].[diPeriod]");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("dlYearReplaced"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("[dbo].[tDokVGueltigkeit].[dlYearReplaced]");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("dlYearReplacedUntil"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("[dbo].[tDokVGueltigkeit].[dlYearReplacedUntil]");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("flIDDokVReplace"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("[dbo].[tDokVGueltigkeit].[flIDDokVReplace]");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("dlAktentyp"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("[dbo].[tDokVGueltigkeit].[dlAktentyp]");
                    bcValueWritten = true;
                }
                // In an INSERT, OUTPUT goes after the column list and before VALUES, which is why
                // the output clause sits between them here.
                sql.Append(") OUTPUT ");
                sql.Append("Inserted.[idDokVGueltigkeit] AS [idDokVGueltigkeit]");
                sql.Append(",Inserted.[flIDApp] AS [flIDApp]");
                sql.Append(",Inserted.[dlDokVKey] AS [dlDokVKey]");
                sql.Append(",Inserted.[dlYearValidFrom] AS [dlYearValidFrom]");
                sql.Append(",Inserted.[dlYearValidUntil] AS [dlYearValidUntil]");
                sql.Append(",Inserted.[diPeriod] AS [diPeriod]");
                sql.Append(",Inserted.[dlYearReplaced] AS [dlYearReplaced]");
                sql.Append(",Inserted.[dlYearReplacedUntil] AS [dlYearReplacedUntil]");
                sql.Append(",Inserted.[flIDDokVReplace] AS [flIDDokVReplace]");
                sql.Append(",Inserted.[dlAktentyp] AS [dlAktentyp]");
                sql.Append(" INTO @tmpTab ");
                // Values follow the same field order as the column list above, so each column
                // receives its own parameter.
                sql.Append("VALUES (");
                bcValueWritten = false;
                if (poco.GetIsValidFast("idDokVGueltigkeit"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("@idDokVGueltigkeit");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("flIDApp"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("@flIDApp");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("dlDokVKey"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("@dlDokVKey");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("dlYearValidFrom"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("@dlYearValidFrom");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("dlYearValidUntil"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("@dlYearValidUntil");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("diPeriod"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("@diPeriod");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("dlYearReplaced"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("@dlYearReplaced");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("dlYearReplacedUntil"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("@dlYearReplacedUntil");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("flIDDokVReplace"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("@flIDDokVReplace");
                    bcValueWritten = true;
                }
                if (poco.GetIsValidFast("dlAktentyp"))
                {
                    sql.Append(bcValueWritten ? ", " : "");
                    sql.Append("@dlAktentyp");
                    bcValueWritten = true;
                }
                sql.Append("); ");
                // Whichever statement wrote the row, this SELECT returns it from @tmpTab.
                sql.Append("SELECT * FROM @tmpTab;");
            }
            // Creates a parameter for each field whose name the valid-field checks put into the
            // SQL text; values are assigned later, by name, after Prepare.
            var parameters = new System.Collections.Generic.List<System.Data.Common.DbParameter>();
            if (poco.GetIsValidFast("idDokVGueltigkeit"))
            {
                // Integer fields are created as Int32 with 4 and 10, matching the int columns of
                // @tmpTab.
                parameters.Add(connection.CreateParameter("@idDokVGueltigkeit", System.Data.DbType.Int32, 4, 10, 0));
            }
            if (poco.GetIsValidFast("flIDApp"))
            {
                parameters.Add(connection.CreateParameter("@flIDApp", System.Data.DbType.Int32, 4, 10, 0));
            }
            if (poco.GetIsValidFast("dlDokVKey"))
            {
                parameters.Add(connection.CreateParameter("@dlDokVKey", System.Data.DbType.Int32, 4, 10, 0));
            }
            if (poco.GetIsValidFast("dlYearValidFrom"))
            {
                parameters.Add(connection.CreateParameter("@dlYearValidFrom", System.Data.DbType.Int32, 4, 10, 0));
            }
            if (poco.GetIsValidFast("dlYearValidUntil"))
            {
                parameters.Add(connection.CreateParameter("@dlYearValidUntil", System.Data.DbType.Int32, 4, 10, 0));
            }
            if (poco.GetIsValidFast("diPeriod"))
            {
                // diPeriod is the one field created as Int16 with 2 and 5, matching its smallint
                // column.
                parameters.Add(connection.CreateParameter("@diPeriod", System.Data.DbType.Int16, 2, 5, 0));
            }
            if (poco.GetIsValidFast("dlYearReplaced"))
            {
                parameters.Add(connection.CreateParameter("@dlYearReplaced", System.Data.DbType.Int32, 4, 10, 0));
            }
            if (poco.GetIsValidFast("dlYearReplacedUntil"))
            {
                parameters.Add(connection.CreateParameter("@dlYearReplacedUntil", System.Data.DbType.Int32, 4, 10, 0));
            }
            if (poco.GetIsValidFast("flIDDokVReplace"))
            {
                parameters.Add(connection.CreateParameter("@flIDDokVReplace", System.Data.DbType.Int32, 4, 10, 0));
            }
            if (poco.GetIsValidFast("dlAktentyp"))
            {
                parameters.Add(connection.CreateParameter("@dlAktentyp", System.Data.DbType.Int32, 4, 10, 0));
            }
            // The caller owns the returned command and disposes it.
            return connection.CreateCommand(sql.ToString(), System.Data.CommandType.Text, parameters.ToArray());
        }

        /// <summary>
        /// Sends one poco through the batch iterator on a new connection. Returns the row the
        /// database sent back, or the default value when no row comes back.
        /// </summary>
        public Daltetec.Pelriro.Shared.Core.Allgemein.DokVGueltigkeitPoco InsertOrUpdateDokVGueltigkeit(Daltetec.Pelriro.Shared.Core.Allgemein.DokVGueltigkeitPoco poco)
        {
            return InsertOrUpdatePreparedDokVGueltigkeit(new Daltetec.Pelriro.Shared.Core.Allgemein.DokVGueltigkeitPoco[] { poco }).FirstOrDefault();
        }

        /// <summary>
        /// FirstOrDefault pulls only the first result from the lazy iterator. With a one-element
        /// array that is the single write, and disposing the enumerator then runs the iterator's
        /// finally, which disposes the command.
        /// </summary>
        public Daltetec.Pelriro.Shared.Core.Allgemein.DokVGueltigkeitPoco InsertOrUpdateDokVGueltigkeit(Daltetec.Framework.Server.Core.Infrastructure.DataAccess.IDatabaseConnection connection, Daltetec.Pelriro.Shared.Core.Allgemein.DokVGueltigkeitPoco poco)
        {
            return InsertOrUpdatePreparedDokVGueltigkeit(connection, new Daltetec.Pelriro.Shared.Core.Allgemein.DokVGueltigkeitPoco[] { poco }).FirstOrDefault();
        }

        public System.Collections.Generic.IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.DokVGueltigkeitPoco> InsertOrUpdatePreparedDokVGueltigkeit(System.Collections.Generic.IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.DokVGueltigkeitPoco> pocos)
        {
            using (var connection = DatabaseConnectionsManager.CreateConnection())
            {
                // ToList runs the whole iterator while the connection is still open. Returning the
                // lazy sequence instead would let enumeration start after the using block had
                // already disposed the connection.
                return InsertOrUpdatePreparedDokVGueltigkeit(connection, pocos).ToList();
            }
        }

        /// <summary>
        /// Lazy iterator: nothing is built or run until the caller enumerates. Each poco is written
        /// only when enumeration reaches it, so a caller that stops early leaves the later pocos
        /// unwritten. Results come back in poco order, each poco contributing the rows its batch
        /// returned.
        /// </summary>
        public System.Collections.Generic.IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.DokVGueltigkeitPoco> InsertOrUpdatePreparedDokVGueltigkeit(Daltetec.Framework.Server.Core.Infrastructure.DataAccess.IDatabaseConnection connection, System.Collections.Generic.IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.DokVGueltigkeitPoco> pocos)
        {
            // Holds the current poco's command across loop passes, so it can be disposed both when
            // the next poco replaces it and in finally.
            Daltetec.Framework.Server.Core.Infrastructure.DataAccess.IDatabaseCommand preparedCommand = null;
            try
            {
                foreach (Daltetec.Pelriro.Shared.Core.Allgemein.DokVGueltigkeitPoco poco in pocos)
                {
                    // The command is built from each poco's own valid fields, so no row reuses
                    // another row's values.
                    if (null != preparedCommand)
                    {
                        // The previous poco's command is disposed before its replacement is built,
                        // so at most one command is alive at a time.
                        preparedCommand.Dispose();
                    }
                    preparedCommand = CreateInsertOrUpdateCommand(connection, poco);
                    // Prepare runs before any value is set; the values are then assigned by
                    // parameter name.
                    preparedCommand.Prepare();
                    // Values are set under the same valid-field checks that created the
                    // parameters, so every assignment has a matching parameter.
                    if (poco.GetIsValidFast("idDokVGueltigkeit"))
                    {
                        preparedCommand["@idDokVGueltigkeit"] = poco.idDokVGueltigkeit;
                    }
                    if (poco.GetIsValidFast("flIDApp"))
                    {
                        preparedCommand["@flIDApp"] = poco.flIDApp;
                    }
                    if (poco.GetIsValidFast("dlDokVKey"))
                    {
                        preparedCommand["@dlDokVKey"] = poco.dlDokVKey;
                    }
                    if (poco.GetIsValidFast("dlYearValidFrom"))
                    {
                        preparedCommand["@dlYearValidFrom"] = poco.dlYearValidFrom;
                    }
                    if (poco.GetIsValidFast("dlYearValidUntil"))
                    {
                        preparedCommand["@dlYearValidUntil"] = poco.dlYearValidUntil;
                    }
                    if (poco.GetIsValidFast("diPeriod"))
                    {
                        preparedCommand["@diPeriod"] = poco.diPeriod;
                    }
                    if (poco.GetIsValidFast("dlYearReplaced"))
                    {
                        preparedCommand["@dlYearReplaced"] = poco.dlYearReplaced;
                    }
                    if (poco.GetIsValidFast("dlYearReplacedUntil"))
                    {
                        preparedCommand["@dlYearReplacedUntil"] = poco.dlYearReplacedUntil;
                    }
                    if (poco.GetIsValidFast("flIDDokVReplace"))
                    {
                        preparedCommand["@flIDDokVReplace"] = poco.flIDDokVReplace;
                    }
                    if (poco.GetIsValidFast("dlAktentyp"))
                    {
                        preparedCommand["@dlAktentyp"] = poco.dlAktentyp;
                    }
                    // The reader stays open while rows are yielded, because the yields happen
                    // inside this using block.
                    using (var reader = connection.ExecuteReader(preparedCommand))
                    {
                        // ToList reads every row from the reader before the first yield. GetAll is
                        // given IstDokVGueltigkeit and CreateNewtDokVGueltigkeitPoco and returns
                        // the pocos handed on to the caller.
                        foreach (Daltetec.Pelriro.Shared.Core.Allgemein.DokVGueltigkeitPoco newPoco in GetAll(reader, IstDokVGueltigkeit, CreateNewtDokVGueltigkeitPoco).ToList())
                        {
                            yield return newPoco;
                        }
                    }
                }
            }
            finally
            {
                // Runs on normal completion, on an exception, and when a caller disposes the
                // enumerator early, as FirstOrDefault does, so the last command built is released
                // in each of these cases.
                if (null != preparedCommand)
                {
                    preparedCommand.Dispose();
                }
            }
        }

        /// <summary>
        /// Deletes by key on a new connection, which is disposed once the call returns. Unlike the
        /// upsert, this work is not lazy, so every poco is processed before the connection is
        /// closed.
        /// </summary>
        public void DeletePreparedDokVGueltigkeit(System.Collections.Generic.IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.DokVGueltigkeitPoco> pocos)
        {
            using (var connection = DatabaseConnectionsManager.CreateConnection())
            {
                DeletePreparedDokVGueltigkeit(connection, pocos);
            }
        }

        /// <summary>
        /// Builds one DELETE command and prepares it once. Only the key parameter changes between
        /// pocos; all other poco fields are ignored.
        /// </summary>
        public void DeletePreparedDokVGueltigkeit(Daltetec.Framework.Server.Core.Infrastructure.DataAccess.IDatabaseConnection connection, System.Collections.Generic.IEnumerable<Daltetec.Pelriro.Shared.Core.Allgemein.DokVGueltigkeitPoco> pocos)
        {
            string deleteCommand = @"DELETE FROM [dbo].[tDokVGueltigkeit]  
                           WHERE [dbo].[tDokVGueltigkeit].[idDokVGueltigkeit] = @idDokVGueltigkeit
                            ";
            // The key parameter uses Int32 with 4 and 10, the same settings as in the upsert.
            using (var preparedCommand = connection.CreateCommand(deleteCommand, System.Data.CommandType.Text, new System.Data.Common.DbParameter[] { connection.CreateParameter("@idDokVGueltigkeit", System.Data.DbType.Int32, 4, 10, 0) }))
            {
                preparedCommand.Prepare();
                // For each poco the lambda sets the key and executes the command. A key with no
                // stored row deletes nothing, and the affected-row count is not examined.
                pocos.AllExecute(p =>
                {
                    preparedCommand["@idDokVGueltigkeit"] = p.idDokVGueltigkeit;
                    connection.ExecuteNonQuery(preparedCommand);
                });
            }
        }

        #endregion

        #region GetLookup

        /// <summary>
        /// Opens its own connection, delegates to the overload below and disposes the connection
        /// when that call returns.
        /// </summary>
        public int? GetLookupIdDokVGueltigkeit(bool startTransaction)
        {
            using (Daltetec.Framework.Server.Core.Infrastructure.DataAccess.IDatabaseConnection connection = DatabaseConnectionsManager.CreateConnection())
            {
                return GetLookupIdDokVGueltigkeit(connection, startTransaction);
            }
        }

        public int? GetLookupIdDokVGueltigkeit(Daltetec.Framework.Server.Core.Infrastructure.DataAccess.IDatabaseConnection connection, bool startTransaction)
        {
            // Passes the table name tDokVGueltigkeit and the transaction flag to GetLookupId and
            // returns its result unchanged.
            return GetLookupId(connection, "tDokVGueltigkeit", startTransaction);
        }

        #endregion

        /// <summary>
        /// The base value is empty, so no join text is added unless a derived class overrides this
        /// property.
        /// </summary>
        protected virtual string DokumentvorlagenJoin
        {
            get { return ""; }
        }

        /// <summary>
        /// The base implementation returns the given ordering text unchanged; a derived class can
        /// override it to change the ordering.
        /// </summary>
        protected virtual string GetDokumentvorlagenOrderBy(string orderBy)
        {
            return orderBy;
        }
    } // class PelriroAllgemeinDataLayerBase
}
