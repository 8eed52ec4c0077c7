/*
 * Writes Adresse rows to SQL Server as upserts, deletes them by key, and maps BankBasis reader
 * rows to pocos. For each poco, the batch method builds a statement from the fields the poco marks
 * valid, binds their values, runs it and yields the rows the database reports back through a table
 * variable. On servers with major version 10 or higher the statement is a single MERGE; on older
 * servers it is an UPDATE followed by a conditional INSERT. Both forms overwrite an existing row
 * only while its stored RowVersion is not greater than the poco's, so a poco that fails that check
 * yields nothing. The overloads without a connection open one themselves and materialize results
 * before it closes.
 */
namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.Common;
    using System.Linq;
    using System.Text;

    using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;

    using Daltetec.Pelriro.Shared.Core.Allgemein;

    public abstract partial class PelriroAllgemeinDataLayerBase
    {
        /// <summary>
        /// Builds one parameterised statement whose column lists come from the fields marked valid
        /// on this poco. The batch method builds it anew for each poco.
        /// </summary>
        private static IDatabaseCommand CreateInsertOrUpdateCommand(IDatabaseConnection connection, AdressePoco poco)
        {
            var sql = new StringBuilder();
            // Set once the first item of the list being built is written, so each later item gets
            // a leading comma. It is reset before every new list (SET list, insert columns,
            // VALUES), so each list starts without a comma.
            bool passedFirstColumn = false;
            // Für den Fall, dass 'OUTPUT INTO' nicht zulässig ist wird eine temporäre Tabelle benutzt
            sql.Append("DECLARE @tmpTab table(");
            // The table variable declares every Adresse column regardless of what the poco marks
            // valid, because both branches output all columns into it. Its column types must stay
            // compatible with the table's for OUTPUT INTO to succeed.
            sql.Append("[Adr_Id] int");
            sql.Append(",[La_Id] int");
            sql.Append(",[Adr_Ort] nvarchar(50)");
            sql.Append(",[Adr_StrNr] nvarchar(50)");
            sql.Append(",[Adr_Zusatz] varchar(300)");
            sql.Append(",[Adr_PLZ] nvarchar(10)");
            sql.Append(",[dcHausnr] varchar(9)");
            sql.Append(",[dcNrZusatz] varchar(20)");
            sql.Append(",[dcAufbereitet] varchar(3000)");
            sql.Append(",[RowVersion] binary(8)");
            sql.Append("); ");

            // Bei SQL-Server 2008 und AZURE in benutzen.
            if (connection.GetDatabaseVersion().Major >= 10)
            {
                // The MERGE source is a one-row derived table built from parameters. This lets one
                // statement both decide between update and insert and report the stored row.
                sql.Append("MERGE [dbo].[Adresse] ");
                sql.Append("USING (SELECT ");
                // Worked example: with only Adr_Id, Adr_Ort and RowVersion valid, this part
                // becomes SELECT @Adr_Id AS [Adr_Id], @Adr_Ort AS [Adr_Ort], @RowVersion AS
                // [RowVersion]. The first item gets no comma because passedFirstColumn is still
                // false.
                if (poco.GetIsValidFast("Adr_Id"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("@Adr_Id AS [Adr_Id]");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("La_Id"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("@La_Id AS [La_Id]");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("Adr_Ort"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("@Adr_Ort AS [Adr_Ort]");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("Adr_StrNr"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("@Adr_StrNr AS [Adr_StrNr]");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("Adr_Zusatz"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("@Adr_Zusatz AS [Adr_Zusatz]");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("Adr_PLZ"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("@Adr_PLZ AS [Adr_PLZ]");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("dcHausnr"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("@dcHausnr AS [dcHausnr]");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("dcNrZusatz"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("@dcNrZusatz AS [dcNrZusatz]");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("dcAufbereitet"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("@dcAufbereitet AS [dcAufbereitet]");
                    passedFirstColumn = true;
                }

                // RowVersion enters the source only for the comparison in WHEN MATCHED. No SET or
                // INSERT list below names it.
                if (poco.GetIsValidFast("RowVersion"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("@RowVersion AS [RowVersion]");
                    passedFirstColumn = true;
                }

                sql.Append(") [source] ");
                // Rows are matched on Adr_Id alone. The ON clause reads [source].[Adr_Id], so this
                // branch needs Adr_Id marked valid on the poco.
                sql.Append(" ON [dbo].[Adresse].[Adr_Id] = [source].[Adr_Id]");
                // Concurrency rule: an existing row is overwritten only when its stored RowVersion
                // is less than or equal to the poco's. If the poco carries the version it read and
                // the row is unchanged, the two are equal and the update runs. If the stored value
                // is greater, neither clause applies, nothing is written and no row reaches
                // @tmpTab. The comparison reads source.[RowVersion], so RowVersion must be valid
                // as well.
                sql.Append(" WHEN MATCHED AND [dbo].[Adresse].[RowVersion] <= source.[RowVersion]");
                sql.Append(" THEN UPDATE SET ");
                // The SET list starts a fresh comma sequence. Adr_Id is left out because it is the
                // match key, and RowVersion is left out as well.
                passedFirstColumn = false;
                if (poco.GetIsValidFast("La_Id"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("[La_Id] = source.[La_Id]");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("Adr_Ort"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("[Adr_Ort] = source.[Adr_Ort]");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("Adr_StrNr"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("[Adr_StrNr] = source.[Adr_StrNr]");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("Adr_Zusatz"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("[Adr_Zusatz] = source.[Adr_Zusatz]");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("Adr_PLZ"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("[Adr_PLZ] = source.[Adr_PLZ]");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("dcHausnr"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("[dcHausnr] = source.[dcHausnr]");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("dcNrZusatz"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("[dcNrZusatz] = source.[dcNrZusatz]");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("dcAufbereitet"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("[dcAufbereitet] = source.[dcAufbereitet]");
                    passedFirstColumn = true;
                }

                // WHEN NOT MATCHED fires only when no row with that Adr_Id exists. A row that
                // exists but fails the version test falls under neither clause and is neither
                // updated nor inserted.
                sql.Append(" WHEN NOT MATCHED THEN INSERT(");
                passedFirstColumn = false;
                // Adr_Id is inserted from the poco when valid, so a new row keeps the key the ON
                // clause matched on.
                if (poco.GetIsValidFast("Adr_Id"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("[Adr_Id]");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("La_Id"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("[La_Id]");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("Adr_Ort"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("[Adr_Ort]");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("Adr_StrNr"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("[Adr_StrNr]");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("Adr_Zusatz"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("[Adr_Zusatz]");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("Adr_PLZ"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("[Adr_PLZ]");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("dcHausnr"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("[dcHausnr]");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("dcNrZusatz"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("[dcNrZusatz]");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("dcAufbereitet"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("[dcAufbereitet]");
                    passedFirstColumn = true;
                }

                // VALUES must name the same fields in the same order as the column list above.
                // Both lists are driven by identical GetIsValidFast checks in the same sequence,
                // which keeps them aligned.
                sql.Append(") VALUES (");
                passedFirstColumn = false;
                if (poco.GetIsValidFast("Adr_Id"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("@Adr_Id");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("La_Id"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("@La_Id");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("Adr_Ort"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("@Adr_Ort");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("Adr_StrNr"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("@Adr_StrNr");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("Adr_Zusatz"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("@Adr_Zusatz");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("Adr_PLZ"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("@Adr_PLZ");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("dcHausnr"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("@dcHausnr");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("dcNrZusatz"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("@dcNrZusatz");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("dcAufbereitet"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("@dcAufbereitet");
                    passedFirstColumn = true;
                }

                sql.Append(") OUTPUT ");
                // On update, Inserted holds the new values. On insert, Inserted holds the
                // inserted values, so Inserted yields the stored row in both cases, including
                // columns set to NULL.
                sql.Append("Inserted.[Adr_Id] AS [Adr_Id]");
                sql.Append(",Inserted.[La_Id] AS [La_Id]");
                sql.Append(",Inserted.[Adr_Ort] AS [Adr_Ort]");
                sql.Append(",Inserted.[Adr_StrNr] AS [Adr_StrNr]");
                sql.Append(",Inserted.[Adr_Zusatz] AS [Adr_Zusatz]");
                sql.Append(",Inserted.[Adr_PLZ] AS [Adr_PLZ]");
                sql.Append(",Inserted.[dcHausnr] AS [dcHausnr]");
                sql.Append(",Inserted.[dcNrZusatz] AS [dcNrZusatz]");
                sql.Append(",Inserted.[dcAufbereitet] AS [dcAufbereitet]");
                sql.Append(",Inserted.[RowVersion] AS [RowVersion]");
                // OUTPUT INTO fills the table variable, and the trailing SELECT returns its rows
                // as the reader's result. That result holds one row after an update or insert, and
                // none when the version check blocked the update.
                sql.Append(" INTO @tmpTab; ");
                sql.Append("SELECT * FROM @tmpTab; ");
            }
            else
            {
                // Servers below major version 10 get the same effect in two statements. First an
                // UPDATE guarded by key and version runs; then an INSERT runs only if nothing was
                // updated and no row with the key exists.
                sql.Append(" UPDATE [dbo].[Adresse] SET ");
                passedFirstColumn = false;
                if (poco.GetIsValidFast("La_Id"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("[dbo].[Adresse].[La_Id] = @La_Id");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("Adr_Ort"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("[dbo].[Adresse].[Adr_Ort] = @Adr_Ort");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("Adr_StrNr"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("[dbo].[Adresse].[Adr_StrNr] = @Adr_StrNr");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("Adr_Zusatz"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("[dbo].[Adresse].[Adr_Zusatz] = @Adr_Zusatz");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("Adr_PLZ"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("[dbo].[Adresse].[Adr_PLZ] = @Adr_PLZ");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("dcHausnr"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("[dbo].[Adresse].[dcHausnr] = @dcHausnr");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("dcNrZusatz"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("[dbo].[Adresse].[dcNrZusatz] = @dcNrZusatz");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("dcAufbereitet"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("[dbo].[Adresse].[dcAufbereitet] = @dcAufbereitet");
                    passedFirstColumn = true;
                }

                // In T-SQL the OUTPUT clause of an UPDATE comes after SET and before WHERE. Here
                // Inserted holds the values after the update.
                sql.Append(" OUTPUT ");
                sql.Append("Inserted.[Adr_Id] AS [Adr_Id]");
                sql.Append(",Inserted.[La_Id] AS [La_Id]");
                sql.Append(",Inserted.[Adr_Ort] AS [Adr_Ort]");
                sql.Append(",Inserted.[Adr_StrNr] AS [Adr_StrNr]");
                sql.Append(",Inserted.[Adr_Zusatz] AS [Adr_Zusatz]");
                sql.Append(",Inserted.[Adr_PLZ] AS [Adr_PLZ]");
                sql.Append(",Inserted.[dcHausnr] AS [dcHausnr]");
                sql.Append(",Inserted.[dcNrZusatz] AS [dcNrZusatz]");
                sql.Append(",Inserted.[dcAufbereitet] AS [dcAufbereitet]");
                sql.Append(",Inserted.[RowVersion] AS [RowVersion]");
                sql.Append(" INTO @tmpTab ");
                sql.Append(" WHERE [dbo].[Adresse].[Adr_Id] = @Adr_Id");
                // Same version rule as the MERGE branch: a stored RowVersion greater than
                // @RowVersion leaves the row untouched and @tmpTab empty.
                sql.Append(" AND [dbo].[Adresse].[RowVersion] <= @RowVersion");
                sql.Append("; ");
                // Both counts must be zero for the INSERT to run. If a row exists but is newer,
                // @tmpTab is empty while the second count is 1, so nothing is inserted and the
                // final SELECT returns no rows. If no row exists, both counts are 0 and the row is
                // inserted.
                sql.Append(" IF 0 = (SELECT COUNT_BIG(*) FROM @tmpTab) ");
                sql.Append(" AND 0 = (SELECT COUNT_BIG(*) FROM [dbo].[Adresse] ");
                sql.Append(" WHERE [dbo].[Adresse].[Adr_Id] = @Adr_Id");
                sql.Append(")");
                // The insert column list begins a fresh comma sequence and names only valid
                // fields. RowVersion is never among them.
                sql.Append("INSERT INTO [dbo].[Adresse](");
                passedFirstColumn = false;
                if (poco.GetIsValidFast("Adr_Id"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("[dbo].[Adresse].[Adr_Id]");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("La_Id"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("[dbo].[Adresse].[La_Id]");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("Adr_Ort"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("[dbo].[Adresse].[Adr_Ort]");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("Adr_StrNr"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("[dbo].[Adresse].[Adr_StrNr]");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("Adr_Zusatz"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("[dbo].[Adresse].[Adr_Zusatz]");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("Adr_PLZ"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("[dbo].[Adresse].[Adr_PLZ]");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("dcHausnr"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("[dbo].[Adresse].[dcHausnr]");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("dcNrZusatz"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("[dbo].[Adresse].[dcNrZusatz]");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("dcAufbereitet"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("[dbo].[Adresse].[dcAufbereitet]");
                    passedFirstColumn = true;
                }

                // For the INSERT, OUTPUT INTO sits between the column list and VALUES. The new row
                // therefore lands in the same @tmpTab the UPDATE would have filled, and one SELECT
                // serves both outcomes.
                sql.Append(") OUTPUT ");
                sql.Append("Inserted.[Adr_Id] AS [Adr_Id]");
                sql.Append(",Inserted.[La_Id] AS [La_Id]");
                sql.Append(",Inserted.[Adr_Ort] AS [Adr_Ort]");
                sql.Append(",Inserted.[Adr_StrNr] AS [Adr_StrNr]");
                sql.Append(",Inserted.[Adr_Zusatz] AS [Adr_Zusatz]");
                sql.Append(",Inserted.[Adr_PLZ] AS [Adr_PLZ]");
                sql.Append(",Inserted.[dcHausnr] AS [dcHausnr]");
                sql.Append(",Inserted.[dcNrZusatz] AS [dcNrZusatz]");
                sql.Append(",Inserted.[dcAufbereitet] AS [dcAufbereitet]");
                sql.Append(",Inserted.[RowVersion] AS [RowVersion]");
                sql.Append(" INTO @tmpTab ");
                sql.Append("VALUES (");
                passedFirstColumn = false;
                if (poco.GetIsValidFast("Adr_Id"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("@Adr_Id");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("La_Id"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("@La_Id");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("Adr_Ort"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("@Adr_Ort");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("Adr_StrNr"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("@Adr_StrNr");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("Adr_Zusatz"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("@Adr_Zusatz");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("Adr_PLZ"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("@Adr_PLZ");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("dcHausnr"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("@dcHausnr");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("dcNrZusatz"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("@dcNrZusatz");
                    passedFirstColumn = true;
                }

                if (poco.GetIsValidFast("dcAufbereitet"))
                {
                    sql.Append(passedFirstColumn ? ", " : String.Empty);
                    sql.Append("@dcAufbereitet");
                    passedFirstColumn = true;
                }

                sql.Append("); ");
                // Reads back whichever statement wrote: the updated row, the inserted row, or
                // nothing.
                sql.Append("SELECT * FROM @tmpTab;");
            }

            // Parameters are created only for valid fields, the same set the SQL text references,
            // so each placeholder in the statement has a matching parameter. RowVersion belongs to
            // that set in both branches because the version comparison reads it.
            var paramList = new List<DbParameter>();

            if (poco.GetIsValidFast("Adr_Id"))
            {
                // The numbers after the DbType follow the column definitions in @tmpTab. The int
                // columns use 4 and 10; each string parameter's first number equals its column
                // length, for example 50 for Adr_Ort and 3000 for dcAufbereitet.
                paramList.Add(connection.CreateParameter("@Adr_Id", DbType.Int32, 4, 10, 0));
            }

            if (poco.GetIsValidFast("La_Id"))
            {
                paramList.Add(connection.CreateParameter("@La_Id", DbType.Int32, 4, 10, 0));
            }

            if (poco.GetIsValidFast("Adr_Ort"))
            {
                paramList.Add(connection.CreateParameter("@Adr_Ort", DbType.String, 50, 0, 0));
            }

            if (poco.GetIsValidFast("Adr_StrNr"))
            {
                paramList.Add(connection.CreateParameter("@Adr_StrNr", DbType.String, 50, 0, 0));
            }

            if (poco.GetIsValidFast("Adr_Zusatz"))
            {
                paramList.Add(connection.CreateParameter("@Adr_Zusatz", DbType.String, 300, 0, 0));
            }

            if (poco.GetIsValidFast("Adr_PLZ"))
            {
                paramList.Add(connection.CreateParameter("@Adr_PLZ", DbType.String, 10, 0, 0));
            }

            if (poco.GetIsValidFast("dcHausnr"))
            {
                paramList.Add(connection.CreateParameter("@dcHausnr", DbType.String, 9, 0, 0));
            }

            if (poco.GetIsValidFast("dcNrZusatz"))
            {
                paramList.Add(connection.CreateParameter("@dcNrZusatz", DbType.String, 20, 0, 0));
            }

            if (poco.GetIsValidFast("dcAufbereitet"))
            {
                paramList.Add(connection.CreateParameter("@dcAufbereitet", DbType.String, 3000, 0, 0));
            }

            if (poco.GetIsValidFast("RowVersion"))
            {
                // Eight bytes, matching the binary(8) RowVersion column.
                paramList.Add(connection.CreateParameter("@RowVersion", DbType.Binary, 8, 0, 0));
            }

            // The returned command holds parameters but no values. The batch method assigns those
            // after calling Prepare.
            return connection.CreateCommand(sql.ToString(), CommandType.Text, paramList.ToArray());
        }
        /// <summary>
        /// Runs the batch path for one poco on a connection that overload opens and closes. The
        /// result is null when no row comes back, for example when the stored row is newer than the
        /// poco.
        /// </summary>
        public AdressePoco InsertOrUpdateAdresse(AdressePoco poco)
        {
            return this.InsertOrUpdatePreparedAdresse(poco.AsEnumerable()).FirstOrDefault<AdressePoco>();
        }

        /// <summary>
        /// Same as the overload above, but on the caller's connection. FirstOrDefault stops the
        /// iteration after the first row, which runs the iterator's finally block and disposes its
        /// command.
        /// </summary>
        public AdressePoco InsertOrUpdateAdresse(IDatabaseConnection connection, AdressePoco poco)
        {
            return this.InsertOrUpdatePreparedAdresse(connection, poco.AsEnumerable()).FirstOrDefault<AdressePoco>();
        }

        public IEnumerable<AdressePoco> InsertOrUpdatePreparedAdresse(IEnumerable<AdressePoco> pocos)
        {
            // The connection lives only inside this using block.
            using (var connection = DatabaseConnectionsManager.CreateConnection())
            {
                // ToList forces the lazy iterator to run to the end here. Without it, the
                // statements would execute after the using block had already disposed the
                // connection.
                return this.InsertOrUpdatePreparedAdresse(connection, pocos).ToList();
            }
        }
        /// <summary>
        /// Because this method uses yield, no SQL runs until the result is enumerated, and each
        /// poco's statement runs only when the caller asks for its rows. The connection must stay
        /// open for the whole enumeration. Pocos that fail the version check contribute no rows, so
        /// the output can be shorter than the input.
        /// </summary>
        public IEnumerable<AdressePoco> InsertOrUpdatePreparedAdresse(IDatabaseConnection connection, IEnumerable<AdressePoco> pocos)
        {
            // Kept outside the loop so the finally block can dispose the last command, whether
            // enumeration ends normally, stops early or throws.
            IDatabaseCommand preparedCommand = null;
            try
            {
                foreach (AdressePoco poco in pocos)
                {
                    // The command is built from each poco's own valid fields, so no row reuses
                    // another row's values.
                    if (preparedCommand != null)
                    {
                        // The previous poco's command is disposed before its replacement is
                        // assigned, so at most one command is live at a time.
                        preparedCommand.Dispose();
                    }
                    preparedCommand = CreateInsertOrUpdateCommand(connection, poco);
                    // Prepare runs once per poco because the command text can differ between
                    // pocos.
                    preparedCommand.Prepare();

                    // Values are set under the same GetIsValidFast checks that created the
                    // parameters, so each assignment targets a parameter that exists in this
                    // command.
                    if (poco.GetIsValidFast("Adr_Id"))
                    {
                        preparedCommand["@Adr_Id"] = poco.Adr_Id;
                    }

                    if (poco.GetIsValidFast("La_Id"))
                    {
                        preparedCommand["@La_Id"] = poco.La_Id;
                    }

                    if (poco.GetIsValidFast("Adr_Ort"))
                    {
                        preparedCommand["@Adr_Ort"] = poco.Adr_Ort;
                    }

                    if (poco.GetIsValidFast("Adr_StrNr"))
                    {
                        preparedCommand["@Adr_StrNr"] = poco.Adr_StrNr;
                    }

                    if (poco.GetIsValidFast("Adr_Zusatz"))
                    {
                        preparedCommand["@Adr_Zusatz"] = poco.Adr_Zusatz;
                    }

                    if (poco.GetIsValidFast("Adr_PLZ"))
                    {
                        preparedCommand["@Adr_PLZ"] = poco.Adr_PLZ;
                    }

                    if (poco.GetIsValidFast("dcHausnr"))
                    {
                        preparedCommand["@dcHausnr"] = poco.dcHausnr;
                    }

                    if (poco.GetIsValidFast("dcNrZusatz"))
                    {
                        preparedCommand["@dcNrZusatz"] = poco.dcNrZusatz;
                    }

                    if (poco.GetIsValidFast("dcAufbereitet"))
                    {
                        preparedCommand["@dcAufbereitet"] = poco.dcAufbereitet;
                    }

                    if (poco.GetIsValidFast("RowVersion"))
                    {
                        preparedCommand["@RowVersion"] = poco.RowVersion;
                    }

                    // The reader returns the rows of the final SELECT on @tmpTab: one when the row
                    // was written, none when the version check stopped it.
                    using (DbDataReader dataReader = connection.ExecuteReader(preparedCommand))
                    {
                        // GetAll receives IsAdresse and CreateNewAdressePoco, and ToList collects
                        // all rows before the first yield. The result set is therefore fully read
                        // before control goes back to the caller, while the reader is still
                        // disposed only after the inner loop ends.
                        foreach (AdressePoco returnPoco in GetAll<AdressePoco>(dataReader, IsAdresse, this.CreateNewAdressePoco).ToList())
                        {
                            yield return returnPoco;
                        }
                    }
                }
            }
            finally
            {
                // Disposes the last command built. The null check covers an empty sequence or a
                // failure before the first command was created.
                preparedCommand?.Dispose();
            }
        }

		/// <summary>
		/// Opens its own connection and disposes it once every delete has run. Unlike the upsert
		/// path, this method is not lazy.
		/// </summary>
		public void DeletePreparedAdresse(IEnumerable<AdressePoco> pocos)
		{
	        using (var connection = DatabaseConnectionsManager.CreateConnection())
	        {
	            this.DeletePreparedAdresse(connection, pocos);
	        }
		}

		/// <summary>
		/// Deletes by Adr_Id only, with no RowVersion comparison, so a row is removed whatever
		/// version it has. A poco whose key matches no row simply affects zero rows, and nothing in
		/// this method raises an error for that.
		/// </summary>
		public void DeletePreparedAdresse(IDatabaseConnection connection, IEnumerable<AdressePoco> pocos)
		{            
			string query = @"DELETE FROM [dbo].[Adresse]  
                           WHERE [dbo].[Adresse].[Adr_Id] = @Adr_Id
                            ";
			
			// One command serves all pocos because the text and the single parameter are the same
			// for every delete.
			using (IDatabaseCommand preparedCommand = connection.CreateCommand(query, CommandType.Text, 
			    connection.CreateParameter("@Adr_Id", DbType.Int32, 4, 10, 0)
			))
			{
				// Prepared once before the loop. Only the parameter value changes between
				// executions.
				preparedCommand.Prepare();
				pocos.AllExecute(p =>
				{
					// Overwrites the value left from the previous poco before each execution.
					preparedCommand["@Adr_Id"] = p.Adr_Id;
					
					connection.ExecuteNonQuery(preparedCommand);
				});
			}
		}

        /// <summary>
        /// Opens a connection for the lookup and disposes it after the value is returned.
        /// </summary>
        public int? GetLookupIdAdresse(bool startTransaction)
        {
            using (var connection = DatabaseConnectionsManager.CreateConnection())
            {
                return this.GetLookupIdAdresse(connection, startTransaction);
            }
        }

        public int? GetLookupIdAdresse(IDatabaseConnection connection, bool startTransaction)
        {
            // Passes the table name "Adresse" and the transaction flag unchanged to the shared
            // GetLookupId.
            return this.GetLookupId(connection, "Adresse", startTransaction);
        }

        /// <summary>
        /// Returns an empty string in this class. Derived classes can override it to supply join
        /// text for BankBasis queries.
        /// </summary>
        protected virtual string tBankBasisJoin
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// Returns the incoming order-by unchanged. Derived classes can override it to rewrite the
        /// ordering for BankBasis queries.
        /// </summary>
        protected virtual string GettBankBasisOrderBy(string orderBy)
        {
            return orderBy;
        }
        
        /// <summary>
        /// Builds a BankBasisPoco from the reader's current row by column name. The reader must
        /// already be positioned on a row that contains every column read here.
        /// </summary>
        protected BankBasisPoco CreateNewtBankBasisPoco(DbDataReader dbDataReader)
        {
            var poco = new BankBasisPoco();
            poco.IdBank = dbDataReader.GetInt32("IdBank");
            poco.dcBLZ = dbDataReader.GetString("dcBLZ");
            poco.dcAltBLZ = dbDataReader.GetString("dcAltBLZ");
            // dbHauptstelle is read as a 16-bit integer, so the column's values must fit that
            // type.
            poco.dbHauptstelle = dbDataReader.GetInt16("dbHauptstelle");
            poco.dcBezeichnung = dbDataReader.GetString("dcBezeichnung");
            poco.dcKurzbezeichnung = dbDataReader.GetString("dcKurzbezeichnung");
            // dlLoeschdatum is the only field read through a nullable getter. Every other column
            // is read with a non-nullable getter.
            poco.dlLoeschdatum = dbDataReader.GetNullableInt16("dlLoeschdatum");
            poco.dcPLZ = dbDataReader.GetString("dcPLZ");
            poco.dcOrt = dbDataReader.GetString("dcOrt");
            poco.dlLfdNr = dbDataReader.GetInt32("dlLfdNr");
            poco.dcBic = dbDataReader.GetString("dcBic");
            // RowVersion is copied as raw bytes, so a poco built here can carry it back into a
            // later version comparison.
            poco.RowVersion = dbDataReader.GetBinary("RowVersion");

            return poco;
        }
    }
}
