/*
 * Builds one parameterised T-SQL batch that inserts or updates rows of
 * [dbo].[Person_Wirtschaftsjahr] by WJ_Id and returns the stored row as a result set. The source,
 * SET, INSERT and VALUES lists and the parameter list all pass each field through the same
 * poco.GetIsValidFast check, so only valid fields become columns, placeholders and parameters. The
 * server's major version picks the statement shape. From 10 upward the batch is a single MERGE;
 * below that it is an UPDATE followed by an INSERT that runs only when the UPDATE changed nothing.
 * Both shapes write through OUTPUT into the table variable @tmpTab and end with SELECT * from it.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Pelriro.Shared.Core.Allgemein;

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
	public abstract partial class PelriroAllgemeinDataLayerBase
	{
		#region private methods

		/// <summary>
		/// Provides create a command to perform an insert or update for the PersonWirtschaftsjahrPoco.
		/// </summary>
		/// <param name="connection">An IDatabaseConnection instance.</param>
		/// <param name="poco">The PersonWirtschaftsjahrPoco that contains the data.</param>
		private static IDatabaseCommand CreateInsertOrUpdateCommand(IDatabaseConnection connection, PersonWirtschaftsjahrPoco poco)
		{
			// Collects the whole batch text, which becomes the command text only once, at the end.
			// The clauses must therefore be appended in the order T-SQL expects: the table
			// variable declaration first, then the write statement or statements, then the final
			// SELECT that returns the captured row.
			StringBuilder sb = new StringBuilder();
			// Comma flag for the list being built. It is false until the first included item, so
			// that item gets no leading comma and each later item gets ", ". The source SELECT
			// relies on this initial false. Every later list resets the flag before it starts;
			// without a reset a list would begin with a stray comma, such as "UPDATE SET , [PS_Id]
			// = ...".
			bool valueAdded = false;

			//table result
			sb.Append("DECLARE @tmpTab table(");
			// Declares all 47 columns, WJ_Id through dbFibuLeistungsmonat, whatever fields are
			// valid, because every OUTPUT clause below writes the full row. OUTPUT ... INTO
			// @tmpTab names no target columns, so its expressions are matched to these columns by
			// position. A column added, removed or moved here must change in the same place in all
			// three OUTPUT lists, or the INTO fails or puts values into the wrong column.
			sb.Append("[WJ_Id] int");
			sb.Append(",[PS_Id] int");
			sb.Append(",[Zt_Id] int");
			sb.Append(",[Kr_Id] int");
			sb.Append(",[KKr_Id] int");
			sb.Append(",[KKk_Id_1] int");
			sb.Append(",[KKk_Id_2] int");
			sb.Append(",[KKk_Id_3] int");
			// The smallint columns line up with the DbType.Int16 parameters built at the end,
			// which use size 2 and precision 5 because 32767 has five digits. OUTPUT converts each
			// stored value into the type declared here, so widening such a column in the table
			// also needs a change in this declaration.
			sb.Append(",[WJ_EUR] smallint");
			sb.Append(",[WJ_BuchForm] smallint");
			// nvarchar(255) matches the size 255 given to the @WJ_Bezeichnung String parameter. It
			// is the only text column in the row that OUTPUT copies back.
			sb.Append(",[WJ_Bezeichnung] nvarchar(255)");
			sb.Append(",[WJ_Sachkto_von] int");
			sb.Append(",[WJ_Sachkto_bis] int");
			sb.Append(",[WJ_Debitor_von] int");
			sb.Append(",[WJ_Debitor_bis] int");
			sb.Append(",[WJ_Kreditor_von] int");
			sb.Append(",[WJ_Kreditor_bis] int");
			sb.Append(",[Wj_KostErfassung] smallint");
			sb.Append(",[Wj_VerarbKs1] smallint");
			sb.Append(",[Wj_VerarbKs2] smallint");
			sb.Append(",[Wj_VerarbKs3] smallint");
			sb.Append(",[Wj_VerarbKa] smallint");
			sb.Append(",[Wj_OPBuchhaltung] smallint");
			sb.Append(",[Wj_Personenkonten] smallint");
			sb.Append(",[Wj_Istversteuerung] smallint");
			// datetime here and the DbType.DateTime parameter with size 8, precision 23 and scale
			// 3 describe the same type. It takes eight bytes and is written as yyyy-mm-dd
			// hh:mi:ss.mmm: 10 + 1 + 8 + 4 = 23 characters, with three fractional-second digits as
			// the scale.
			sb.Append(",[WJ_Datum] datetime");
			sb.Append(",[WJ_Mitarbeiter] int");
			sb.Append(",[WJ_Basis] smallint");
			sb.Append(",[WJ_KostAufw] int");
			sb.Append(",[WJ_KostErtrag] int");
			sb.Append(",[WJ_KostPerson] int");
			sb.Append(",[diBuchungskreise] smallint");
			sb.Append(",[diKKK1Zuord] smallint");
			sb.Append(",[diKKK2Zuord] smallint");
			sb.Append(",[diKKK3Zuord] smallint");
			sb.Append(",[flFremdKrId] int");
			sb.Append(",[dbMitDevisen] smallint");
			// decimal(12,0) holds whole numbers of up to 12 digits, the same precision and scale
			// that the dzKursDiffErtrag and dzKursDiffAufwand parameters use. Their size of 9 is
			// the number of bytes SQL Server stores for a decimal of precision 10 to 19.
			sb.Append(",[dzKursDiffErtrag] decimal(12,0)");
			sb.Append(",[dzKursDiffAufwand] decimal(12,0)");
			sb.Append(",[diLenFibuendnr] smallint");
			sb.Append(",[dbEingabeFibuendnr] smallint");
			sb.Append(",[diGewinneinkunftsart] smallint");
			sb.Append(",[dbKoreMitLeistungsmonat] smallint");
			sb.Append(",[dbGutschrMitFaell] smallint");
			sb.Append(",[dlWJTyp] int");
			sb.Append(",[dbKkeErweitert] smallint");
			sb.Append(",[dbFibuLeistungsmonat] smallint");
			// Ends the declaration. A table variable exists only for the rest of the batch that
			// declares it. The final SELECT must therefore be part of this same command text and
			// cannot be sent as a separate call.
			sb.Append("); ");

			// Picks the statement shape by the server's major version. MERGE is available in SQL
			// Server from major version 10, so 10 and above get one MERGE, and lower versions get
			// UPDATE followed by a conditional INSERT. The version is read from the connection on
			// every call, so the same poco can produce different text on different servers.
			if (connection.GetDatabaseVersion().Major >= 10)
			{
				// MERGE writes into the real table directly. The ON clause on WJ_Id, appended
				// after the source, chooses whether a target row is updated or a new row is
				// inserted.
				sb.Append("MERGE [dbo].[Person_Wirtschaftsjahr] ");
				// Opens a derived table built from parameters alone, with no FROM clause. Such a
				// SELECT yields exactly one row, whose columns are named after the table columns
				// through AS aliases. The SET part below reads them back as source.[name].
				sb.Append("USING (SELECT ");
				// WJ_Id is the first source column and the only one the ON clause reads. If
				// GetIsValidFast("WJ_Id") is false, the source has no WJ_Id column and no @WJ_Id
				// parameter is created, and the ON clause cannot be resolved. This branch
				// therefore needs WJ_Id valid to execute.
				if (poco.GetIsValidFast("WJ_Id"))
				{
					// Example of the comma flag: with only WJ_Id and WJ_Bezeichnung valid, the
					// source reads "SELECT @WJ_Id AS [WJ_Id], @WJ_Bezeichnung AS
					// [WJ_Bezeichnung]". The comma comes from the second block because the first
					// block set the flag.
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@WJ_Id AS [WJ_Id]");
					valueAdded = true;
				}
				// Each block from here on repeats one pattern: test the field, prepend a comma if
				// an item came before, append the aliased placeholder, and set the flag. The field
				// order is the same in every list of this method, but only the INSERT column list
				// and its VALUES list depend on it by position.
				if (poco.GetIsValidFast("PS_Id"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@PS_Id AS [PS_Id]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Zt_Id"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@Zt_Id AS [Zt_Id]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Kr_Id"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@Kr_Id AS [Kr_Id]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("KKr_Id"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@KKr_Id AS [KKr_Id]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("KKk_Id_1"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@KKk_Id_1 AS [KKk_Id_1]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("KKk_Id_2"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@KKk_Id_2 AS [KKk_Id_2]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("KKk_Id_3"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@KKk_Id_3 AS [KKk_Id_3]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_EUR"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@WJ_EUR AS [WJ_EUR]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_BuchForm"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@WJ_BuchForm AS [WJ_BuchForm]");
					valueAdded = true;
				}
				// WJ_Bezeichnung goes through the same pattern as the numeric fields. Its content
				// reaches the server as a parameter value, not as part of the SQL text being
				// built.
				if (poco.GetIsValidFast("WJ_Bezeichnung"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@WJ_Bezeichnung AS [WJ_Bezeichnung]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Sachkto_von"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@WJ_Sachkto_von AS [WJ_Sachkto_von]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Sachkto_bis"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@WJ_Sachkto_bis AS [WJ_Sachkto_bis]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Debitor_von"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@WJ_Debitor_von AS [WJ_Debitor_von]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Debitor_bis"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@WJ_Debitor_bis AS [WJ_Debitor_bis]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Kreditor_von"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@WJ_Kreditor_von AS [WJ_Kreditor_von]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Kreditor_bis"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@WJ_Kreditor_bis AS [WJ_Kreditor_bis]");
					valueAdded = true;
				}
				// Field names mix the prefixes WJ_ and Wj_, for example Wj_KostErfassung next to
				// WJ_Kreditor_bis. Each string is used as written for the GetIsValidFast lookup,
				// the column name and the parameter name. The spellings must stay identical across
				// every pass of this method.
				if (poco.GetIsValidFast("Wj_KostErfassung"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@Wj_KostErfassung AS [Wj_KostErfassung]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_VerarbKs1"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@Wj_VerarbKs1 AS [Wj_VerarbKs1]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_VerarbKs2"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@Wj_VerarbKs2 AS [Wj_VerarbKs2]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_VerarbKs3"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@Wj_VerarbKs3 AS [Wj_VerarbKs3]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_VerarbKa"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@Wj_VerarbKa AS [Wj_VerarbKa]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_OPBuchhaltung"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@Wj_OPBuchhaltung AS [Wj_OPBuchhaltung]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_Personenkonten"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@Wj_Personenkonten AS [Wj_Personenkonten]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_Istversteuerung"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@Wj_Istversteuerung AS [Wj_Istversteuerung]");
					valueAdded = true;
				}
				// Like every source column, WJ_Datum takes its type from its parameter
				// (DbType.DateTime here), not from the table column, until the SET or INSERT part
				// assigns it.
				if (poco.GetIsValidFast("WJ_Datum"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@WJ_Datum AS [WJ_Datum]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Mitarbeiter"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@WJ_Mitarbeiter AS [WJ_Mitarbeiter]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Basis"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@WJ_Basis AS [WJ_Basis]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_KostAufw"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@WJ_KostAufw AS [WJ_KostAufw]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_KostErtrag"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@WJ_KostErtrag AS [WJ_KostErtrag]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_KostPerson"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@WJ_KostPerson AS [WJ_KostPerson]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("diBuchungskreise"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@diBuchungskreise AS [diBuchungskreise]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("diKKK1Zuord"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@diKKK1Zuord AS [diKKK1Zuord]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("diKKK2Zuord"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@diKKK2Zuord AS [diKKK2Zuord]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("diKKK3Zuord"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@diKKK3Zuord AS [diKKK3Zuord]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("flFremdKrId"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@flFremdKrId AS [flFremdKrId]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dbMitDevisen"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@dbMitDevisen AS [dbMitDevisen]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dzKursDiffErtrag"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@dzKursDiffErtrag AS [dzKursDiffErtrag]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dzKursDiffAufwand"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@dzKursDiffAufwand AS [dzKursDiffAufwand]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("diLenFibuendnr"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@diLenFibuendnr AS [diLenFibuendnr]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dbEingabeFibuendnr"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@dbEingabeFibuendnr AS [dbEingabeFibuendnr]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("diGewinneinkunftsart"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@diGewinneinkunftsart AS [diGewinneinkunftsart]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dbKoreMitLeistungsmonat"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@dbKoreMitLeistungsmonat AS [dbKoreMitLeistungsmonat]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dbGutschrMitFaell"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@dbGutschrMitFaell AS [dbGutschrMitFaell]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dlWJTyp"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@dlWJTyp AS [dlWJTyp]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dbKkeErweitert"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@dbKkeErweitert AS [dbKkeErweitert]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dbFibuLeistungsmonat"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@dbFibuLeistungsmonat AS [dbFibuLeistungsmonat]");
					valueAdded = true;
				}
				// Closes the derived table and names it [source]. If no field were valid at all,
				// the text would read "SELECT ) [source]" and fail to parse. At least one valid
				// field is needed, and WJ_Id must be among them for the ON clause.
				sb.Append(") [source] ");
				// Matches target rows to the one source row by WJ_Id alone. Every target row whose
				// WJ_Id equals @WJ_Id takes the WHEN MATCHED path. When no row has that key, the
				// source row is inserted instead.
				sb.Append(" ON [dbo].[Person_Wirtschaftsjahr].[WJ_Id] = [source].[WJ_Id]");
				sb.Append(" WHEN MATCHED");
				// A column whose field is not valid is left out of the SET list and keeps its
				// stored value. This is how a partly filled poco updates only the fields it
				// reports as valid.
				sb.Append(" THEN UPDATE SET ");
				// Reset before the SET list. WJ_Id is not in this list, so the match key is never
				// assigned, and the list starts with PS_Id. If none of the 46 non-key fields is
				// valid, nothing follows SET and the MERGE does not parse, so an update needs at
				// least one non-key field valid.
				valueAdded = false;
				// Example: with PS_Id and WJ_Datum valid, the SET list reads "[PS_Id] =
				// source.[PS_Id], [WJ_Datum] = source.[WJ_Datum]". Values are taken from the
				// source row, so each placeholder is written once in the source SELECT and reused
				// by name here.
				if (poco.GetIsValidFast("PS_Id"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[PS_Id] = source.[PS_Id]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Zt_Id"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[Zt_Id] = source.[Zt_Id]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Kr_Id"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[Kr_Id] = source.[Kr_Id]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("KKr_Id"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[KKr_Id] = source.[KKr_Id]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("KKk_Id_1"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[KKk_Id_1] = source.[KKk_Id_1]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("KKk_Id_2"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[KKk_Id_2] = source.[KKk_Id_2]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("KKk_Id_3"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[KKk_Id_3] = source.[KKk_Id_3]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_EUR"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[WJ_EUR] = source.[WJ_EUR]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_BuchForm"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[WJ_BuchForm] = source.[WJ_BuchForm]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Bezeichnung"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[WJ_Bezeichnung] = source.[WJ_Bezeichnung]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Sachkto_von"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[WJ_Sachkto_von] = source.[WJ_Sachkto_von]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Sachkto_bis"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[WJ_Sachkto_bis] = source.[WJ_Sachkto_bis]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Debitor_von"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[WJ_Debitor_von] = source.[WJ_Debitor_von]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Debitor_bis"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[WJ_Debitor_bis] = source.[WJ_Debitor_bis]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Kreditor_von"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[WJ_Kreditor_von] = source.[WJ_Kreditor_von]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Kreditor_bis"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[WJ_Kreditor_bis] = source.[WJ_Kreditor_bis]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_KostErfassung"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[Wj_KostErfassung] = source.[Wj_KostErfassung]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_VerarbKs1"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[Wj_VerarbKs1] = source.[Wj_VerarbKs1]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_VerarbKs2"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[Wj_VerarbKs2] = source.[Wj_VerarbKs2]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_VerarbKs3"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[Wj_VerarbKs3] = source.[Wj_VerarbKs3]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_VerarbKa"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[Wj_VerarbKa] = source.[Wj_VerarbKa]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_OPBuchhaltung"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[Wj_OPBuchhaltung] = source.[Wj_OPBuchhaltung]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_Personenkonten"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[Wj_Personenkonten] = source.[Wj_Personenkonten]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_Istversteuerung"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[Wj_Istversteuerung] = source.[Wj_Istversteuerung]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Datum"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[WJ_Datum] = source.[WJ_Datum]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Mitarbeiter"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[WJ_Mitarbeiter] = source.[WJ_Mitarbeiter]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Basis"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[WJ_Basis] = source.[WJ_Basis]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_KostAufw"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[WJ_KostAufw] = source.[WJ_KostAufw]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_KostErtrag"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[WJ_KostErtrag] = source.[WJ_KostErtrag]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_KostPerson"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[WJ_KostPerson] = source.[WJ_KostPerson]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("diBuchungskreise"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[diBuchungskreise] = source.[diBuchungskreise]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("diKKK1Zuord"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[diKKK1Zuord] = source.[diKKK1Zuord]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("diKKK2Zuord"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[diKKK2Zuord] = source.[diKKK2Zuord]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("diKKK3Zuord"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[diKKK3Zuord] = source.[diKKK3Zuord]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("flFremdKrId"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[flFremdKrId] = source.[flFremdKrId]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dbMitDevisen"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbMitDevisen] = source.[dbMitDevisen]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dzKursDiffErtrag"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dzKursDiffErtrag] = source.[dzKursDiffErtrag]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dzKursDiffAufwand"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dzKursDiffAufwand] = source.[dzKursDiffAufwand]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("diLenFibuendnr"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[diLenFibuendnr] = source.[diLenFibuendnr]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dbEingabeFibuendnr"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbEingabeFibuendnr] = source.[dbEingabeFibuendnr]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("diGewinneinkunftsart"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[diGewinneinkunftsart] = source.[diGewinneinkunftsart]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dbKoreMitLeistungsmonat"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbKoreMitLeistungsmonat] = source.[dbKoreMitLeistungsmonat]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dbGutschrMitFaell"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbGutschrMitFaell] = source.[dbGutschrMitFaell]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dlWJTyp"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dlWJTyp] = source.[dlWJTyp]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dbKkeErweitert"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbKkeErweitert] = source.[dbKkeErweitert]");
					valueAdded = true;
				}
				// Last SET item. No trailing comma can appear, because a comma is only ever
				// written before an item, never after one.
				if (poco.GetIsValidFast("dbFibuLeistungsmonat"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbFibuLeistungsmonat] = source.[dbFibuLeistungsmonat]");
					valueAdded = true;
				}
				// Insert path, taken when no target row has the given WJ_Id. The column list and
				// the VALUES list are built by two separate passes over the same fields in the
				// same order, and SQL pairs them by position.
				sb.Append(" WHEN NOT MATCHED THEN INSERT(");
				// Reset before the INSERT column list, so its first column gets no leading comma
				// even though the SET list above ended with the flag set.
				valueAdded = false;
				// Unlike the SET list, the column list starts with WJ_Id. The new row is stored
				// with the same key the ON clause searched for, so a later call with that WJ_Id
				// finds it and takes the update path.
				if (poco.GetIsValidFast("WJ_Id"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[WJ_Id]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("PS_Id"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[PS_Id]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Zt_Id"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[Zt_Id]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Kr_Id"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[Kr_Id]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("KKr_Id"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[KKr_Id]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("KKk_Id_1"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[KKk_Id_1]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("KKk_Id_2"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[KKk_Id_2]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("KKk_Id_3"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[KKk_Id_3]");
					valueAdded = true;
				}
				// Columns left out of the INSERT list receive what the table supplies for a
				// missing column: its default, or NULL if it has none. A NOT NULL column without a
				// default makes the insert fail when its field is not valid.
				if (poco.GetIsValidFast("WJ_EUR"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[WJ_EUR]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_BuchForm"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[WJ_BuchForm]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Bezeichnung"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[WJ_Bezeichnung]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Sachkto_von"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[WJ_Sachkto_von]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Sachkto_bis"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[WJ_Sachkto_bis]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Debitor_von"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[WJ_Debitor_von]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Debitor_bis"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[WJ_Debitor_bis]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Kreditor_von"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[WJ_Kreditor_von]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Kreditor_bis"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[WJ_Kreditor_bis]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_KostErfassung"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[Wj_KostErfassung]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_VerarbKs1"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[Wj_VerarbKs1]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_VerarbKs2"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[Wj_VerarbKs2]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_VerarbKs3"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[Wj_VerarbKs3]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_VerarbKa"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[Wj_VerarbKa]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_OPBuchhaltung"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[Wj_OPBuchhaltung]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_Personenkonten"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[Wj_Personenkonten]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_Istversteuerung"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[Wj_Istversteuerung]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Datum"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[WJ_Datum]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Mitarbeiter"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[WJ_Mitarbeiter]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Basis"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[WJ_Basis]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_KostAufw"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[WJ_KostAufw]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_KostErtrag"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[WJ_KostErtrag]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_KostPerson"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[WJ_KostPerson]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("diBuchungskreise"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[diBuchungskreise]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("diKKK1Zuord"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[diKKK1Zuord]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("diKKK2Zuord"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[diKKK2Zuord]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("diKKK3Zuord"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[diKKK3Zuord]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("flFremdKrId"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[flFremdKrId]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dbMitDevisen"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbMitDevisen]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dzKursDiffErtrag"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dzKursDiffErtrag]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dzKursDiffAufwand"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dzKursDiffAufwand]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("diLenFibuendnr"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[diLenFibuendnr]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dbEingabeFibuendnr"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbEingabeFibuendnr]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("diGewinneinkunftsart"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[diGewinneinkunftsart]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dbKoreMitLeistungsmonat"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbKoreMitLeistungsmonat]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dbGutschrMitFaell"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbGutschrMitFaell]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dlWJTyp"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dlWJTyp]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dbKkeErweitert"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbKkeErweitert]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dbFibuLeistungsmonat"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbFibuLeistungsmonat]");
					valueAdded = true;
				}
				// Closes the column list and opens VALUES. This pass must test the same fields in
				// the same order as the column pass. For example, columns ([WJ_Id],
				// [WJ_Bezeichnung]) need VALUES (@WJ_Id, @WJ_Bezeichnung); swapping two blocks in
				// only one pass would store each value in the other's column or fail on the type.
				sb.Append(") VALUES (");
				// Reset again because the column pass left the flag set. Without it, VALUES would
				// begin with a leading comma.
				valueAdded = false;
				// VALUES reads the parameters directly rather than source.[name]. The source row
				// is built from these same parameters, so both forms store the same values.
				if (poco.GetIsValidFast("WJ_Id"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@WJ_Id");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("PS_Id"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@PS_Id");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Zt_Id"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@Zt_Id");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Kr_Id"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@Kr_Id");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("KKr_Id"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@KKr_Id");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("KKk_Id_1"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@KKk_Id_1");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("KKk_Id_2"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@KKk_Id_2");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("KKk_Id_3"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@KKk_Id_3");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_EUR"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@WJ_EUR");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_BuchForm"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@WJ_BuchForm");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Bezeichnung"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@WJ_Bezeichnung");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Sachkto_von"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@WJ_Sachkto_von");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Sachkto_bis"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@WJ_Sachkto_bis");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Debitor_von"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@WJ_Debitor_von");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Debitor_bis"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@WJ_Debitor_bis");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Kreditor_von"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@WJ_Kreditor_von");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Kreditor_bis"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@WJ_Kreditor_bis");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_KostErfassung"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@Wj_KostErfassung");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_VerarbKs1"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@Wj_VerarbKs1");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_VerarbKs2"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@Wj_VerarbKs2");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_VerarbKs3"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@Wj_VerarbKs3");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_VerarbKa"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@Wj_VerarbKa");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_OPBuchhaltung"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@Wj_OPBuchhaltung");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_Personenkonten"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@Wj_Personenkonten");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_Istversteuerung"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@Wj_Istversteuerung");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Datum"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@WJ_Datum");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Mitarbeiter"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@WJ_Mitarbeiter");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Basis"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@WJ_Basis");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_KostAufw"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@WJ_KostAufw");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_KostErtrag"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@WJ_KostErtrag");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_KostPerson"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@WJ_KostPerson");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("diBuchungskreise"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@diBuchungskreise");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("diKKK1Zuord"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@diKKK1Zuord");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("diKKK2Zuord"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@diKKK2Zuord");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("diKKK3Zuord"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@diKKK3Zuord");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("flFremdKrId"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@flFremdKrId");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dbMitDevisen"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@dbMitDevisen");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dzKursDiffErtrag"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@dzKursDiffErtrag");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dzKursDiffAufwand"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@dzKursDiffAufwand");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("diLenFibuendnr"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@diLenFibuendnr");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dbEingabeFibuendnr"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@dbEingabeFibuendnr");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("diGewinneinkunftsart"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@diGewinneinkunftsart");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dbKoreMitLeistungsmonat"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@dbKoreMitLeistungsmonat");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dbGutschrMitFaell"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@dbGutschrMitFaell");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dlWJTyp"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@dlWJTyp");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dbKkeErweitert"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@dbKkeErweitert");
					valueAdded = true;
				}
				// Last VALUES item. Its position matches dbFibuLeistungsmonat, the last column in
				// the INSERT list above.
				if (poco.GetIsValidFast("dbFibuLeistungsmonat"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@dbFibuLeistungsmonat");
					valueAdded = true;
				}
				// In MERGE, Inserted holds the new row for both the update and the insert path,
				// and Deleted holds the old row only on update. COALESCE returns the Inserted
				// value; nullable columns are read from Inserted alone, so a column updated to NULL
				// reports NULL.
				sb.Append(") OUTPUT ");
				// MERGE OUTPUT list: all 47 columns in DECLARE order, whichever fields were valid.
				// The result set therefore always carries the full row as stored after the write,
				// including values the table filled in for omitted columns on insert.
				sb.Append("COALESCE(Inserted.[WJ_Id], Deleted.[WJ_Id]) AS [WJ_Id]");
				sb.Append(",COALESCE(Inserted.[PS_Id], Deleted.[PS_Id]) AS [PS_Id]");
				sb.Append(",COALESCE(Inserted.[Zt_Id], Deleted.[Zt_Id]) AS [Zt_Id]");
				sb.Append(",Inserted.[Kr_Id] AS [Kr_Id]");
				sb.Append(",Inserted.[KKr_Id] AS [KKr_Id]");
				sb.Append(",Inserted.[KKk_Id_1] AS [KKk_Id_1]");
				sb.Append(",Inserted.[KKk_Id_2] AS [KKk_Id_2]");
				sb.Append(",Inserted.[KKk_Id_3] AS [KKk_Id_3]");
				sb.Append(",COALESCE(Inserted.[WJ_EUR], Deleted.[WJ_EUR]) AS [WJ_EUR]");
				sb.Append(",Inserted.[WJ_BuchForm] AS [WJ_BuchForm]");
				sb.Append(",Inserted.[WJ_Bezeichnung] AS [WJ_Bezeichnung]");
				sb.Append(",Inserted.[WJ_Sachkto_von] AS [WJ_Sachkto_von]");
				sb.Append(",Inserted.[WJ_Sachkto_bis] AS [WJ_Sachkto_bis]");
				sb.Append(",Inserted.[WJ_Debitor_von] AS [WJ_Debitor_von]");
				sb.Append(",Inserted.[WJ_Debitor_bis] AS [WJ_Debitor_bis]");
				sb.Append(",Inserted.[WJ_Kreditor_von] AS [WJ_Kreditor_von]");
				sb.Append(",Inserted.[WJ_Kreditor_bis] AS [WJ_Kreditor_bis]");
				sb.Append(",Inserted.[Wj_KostErfassung] AS [Wj_KostErfassung]");
				sb.Append(",Inserted.[Wj_VerarbKs1] AS [Wj_VerarbKs1]");
				sb.Append(",Inserted.[Wj_VerarbKs2] AS [Wj_VerarbKs2]");
				sb.Append(",Inserted.[Wj_VerarbKs3] AS [Wj_VerarbKs3]");
				sb.Append(",Inserted.[Wj_VerarbKa] AS [Wj_VerarbKa]");
				sb.Append(",Inserted.[Wj_OPBuchhaltung] AS [Wj_OPBuchhaltung]");
				sb.Append(",Inserted.[Wj_Personenkonten] AS [Wj_Personenkonten]");
				sb.Append(",COALESCE(Inserted.[Wj_Istversteuerung], Deleted.[Wj_Istversteuerung]) AS [Wj_Istversteuerung]");
				sb.Append(",Inserted.[WJ_Datum] AS [WJ_Datum]");
				sb.Append(",Inserted.[WJ_Mitarbeiter] AS [WJ_Mitarbeiter]");
				sb.Append(",Inserted.[WJ_Basis] AS [WJ_Basis]");
				sb.Append(",Inserted.[WJ_KostAufw] AS [WJ_KostAufw]");
				sb.Append(",Inserted.[WJ_KostErtrag] AS [WJ_KostErtrag]");
				sb.Append(",Inserted.[WJ_KostPerson] AS [WJ_KostPerson]");
				sb.Append(",COALESCE(Inserted.[diBuchungskreise], Deleted.[diBuchungskreise]) AS [diBuchungskreise]");
				sb.Append(",COALESCE(Inserted.[diKKK1Zuord], Deleted.[diKKK1Zuord]) AS [diKKK1Zuord]");
				sb.Append(",COALESCE(Inserted.[diKKK2Zuord], Deleted.[diKKK2Zuord]) AS [diKKK2Zuord]");
				sb.Append(",COALESCE(Inserted.[diKKK3Zuord], Deleted.[diKKK3Zuord]) AS [diKKK3Zuord]");
				sb.Append(",Inserted.[flFremdKrId] AS [flFremdKrId]");
				sb.Append(",COALESCE(Inserted.[dbMitDevisen], Deleted.[dbMitDevisen]) AS [dbMitDevisen]");
				sb.Append(",Inserted.[dzKursDiffErtrag] AS [dzKursDiffErtrag]");
				sb.Append(",Inserted.[dzKursDiffAufwand] AS [dzKursDiffAufwand]");
				sb.Append(",COALESCE(Inserted.[diLenFibuendnr], Deleted.[diLenFibuendnr]) AS [diLenFibuendnr]");
				sb.Append(",COALESCE(Inserted.[dbEingabeFibuendnr], Deleted.[dbEingabeFibuendnr]) AS [dbEingabeFibuendnr]");
				sb.Append(",COALESCE(Inserted.[diGewinneinkunftsart], Deleted.[diGewinneinkunftsart]) AS [diGewinneinkunftsart]");
				sb.Append(",COALESCE(Inserted.[dbKoreMitLeistungsmonat], Deleted.[dbKoreMitLeistungsmonat]) AS [dbKoreMitLeistungsmonat]");
				sb.Append(",COALESCE(Inserted.[dbGutschrMitFaell], Deleted.[dbGutschrMitFaell]) AS [dbGutschrMitFaell]");
				sb.Append(",COALESCE(Inserted.[dlWJTyp], Deleted.[dlWJTyp]) AS [dlWJTyp]");
				sb.Append(",COALESCE(Inserted.[dbKkeErweitert], Deleted.[dbKkeErweitert]) AS [dbKkeErweitert]");
				sb.Append(",COALESCE(Inserted.[dbFibuLeistungsmonat], Deleted.[dbFibuLeistungsmonat]) AS [dbFibuLeistungsmonat]");
				// INTO sends the OUTPUT rows to @tmpTab instead of returning them directly. The
				// semicolon is required because SQL Server demands that a MERGE statement be
				// terminated by one.
				sb.Append(" INTO @tmpTab; ");
				// Returns the captured rows as the command's single result set: one row for each
				// target row the MERGE updated, or the one inserted row.
				sb.Append("SELECT * FROM @tmpTab; ");
			}
			else
			{
				// Path for servers below major version 10: UPDATE first, then INSERT only if the
				// UPDATE changed nothing. There is no source row here, so the SET list assigns
				// parameters directly and qualifies each column with the table name.
				sb.Append(" UPDATE [dbo].[Person_Wirtschaftsjahr] SET ");
				// Reset before the SET list. As in the MERGE path, WJ_Id is left out, and at least
				// one other valid field is needed; otherwise SET is followed straight by OUTPUT
				// and the statement does not parse.
				valueAdded = false;
				// Example: with only PS_Id valid besides the key, the statement begins "UPDATE
				// [dbo].[Person_Wirtschaftsjahr] SET [dbo].[Person_Wirtschaftsjahr].[PS_Id] =
				// @PS_Id OUTPUT ...". Each further valid field adds ", column = @param" in the
				// same order.
				if (poco.GetIsValidFast("PS_Id"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[PS_Id] = @PS_Id");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Zt_Id"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[Zt_Id] = @Zt_Id");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Kr_Id"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[Kr_Id] = @Kr_Id");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("KKr_Id"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[KKr_Id] = @KKr_Id");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("KKk_Id_1"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[KKk_Id_1] = @KKk_Id_1");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("KKk_Id_2"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[KKk_Id_2] = @KKk_Id_2");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("KKk_Id_3"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[KKk_Id_3] = @KKk_Id_3");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_EUR"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[WJ_EUR] = @WJ_EUR");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_BuchForm"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[WJ_BuchForm] = @WJ_BuchForm");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Bezeichnung"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[WJ_Bezeichnung] = @WJ_Bezeichnung");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Sachkto_von"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[WJ_Sachkto_von] = @WJ_Sachkto_von");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Sachkto_bis"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[WJ_Sachkto_bis] = @WJ_Sachkto_bis");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Debitor_von"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[WJ_Debitor_von] = @WJ_Debitor_von");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Debitor_bis"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[WJ_Debitor_bis] = @WJ_Debitor_bis");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Kreditor_von"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[WJ_Kreditor_von] = @WJ_Kreditor_von");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Kreditor_bis"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[WJ_Kreditor_bis] = @WJ_Kreditor_bis");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_KostErfassung"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[Wj_KostErfassung] = @Wj_KostErfassung");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_VerarbKs1"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[Wj_VerarbKs1] = @Wj_VerarbKs1");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_VerarbKs2"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[Wj_VerarbKs2] = @Wj_VerarbKs2");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_VerarbKs3"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[Wj_VerarbKs3] = @Wj_VerarbKs3");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_VerarbKa"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[Wj_VerarbKa] = @Wj_VerarbKa");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_OPBuchhaltung"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[Wj_OPBuchhaltung] = @Wj_OPBuchhaltung");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_Personenkonten"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[Wj_Personenkonten] = @Wj_Personenkonten");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_Istversteuerung"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[Wj_Istversteuerung] = @Wj_Istversteuerung");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Datum"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[WJ_Datum] = @WJ_Datum");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Mitarbeiter"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[WJ_Mitarbeiter] = @WJ_Mitarbeiter");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Basis"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[WJ_Basis] = @WJ_Basis");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_KostAufw"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[WJ_KostAufw] = @WJ_KostAufw");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_KostErtrag"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[WJ_KostErtrag] = @WJ_KostErtrag");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_KostPerson"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[WJ_KostPerson] = @WJ_KostPerson");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("diBuchungskreise"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[diBuchungskreise] = @diBuchungskreise");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("diKKK1Zuord"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[diKKK1Zuord] = @diKKK1Zuord");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("diKKK2Zuord"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[diKKK2Zuord] = @diKKK2Zuord");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("diKKK3Zuord"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[diKKK3Zuord] = @diKKK3Zuord");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("flFremdKrId"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[flFremdKrId] = @flFremdKrId");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dbMitDevisen"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[dbMitDevisen] = @dbMitDevisen");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dzKursDiffErtrag"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[dzKursDiffErtrag] = @dzKursDiffErtrag");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dzKursDiffAufwand"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[dzKursDiffAufwand] = @dzKursDiffAufwand");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("diLenFibuendnr"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[diLenFibuendnr] = @diLenFibuendnr");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dbEingabeFibuendnr"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[dbEingabeFibuendnr] = @dbEingabeFibuendnr");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("diGewinneinkunftsart"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[diGewinneinkunftsart] = @diGewinneinkunftsart");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dbKoreMitLeistungsmonat"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[dbKoreMitLeistungsmonat] = @dbKoreMitLeistungsmonat");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dbGutschrMitFaell"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[dbGutschrMitFaell] = @dbGutschrMitFaell");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dlWJTyp"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[dlWJTyp] = @dlWJTyp");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dbKkeErweitert"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[dbKkeErweitert] = @dbKkeErweitert");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dbFibuLeistungsmonat"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[dbFibuLeistungsmonat] = @dbFibuLeistungsmonat");
					valueAdded = true;
				}
				// In an UPDATE, Inserted holds the rows after the change, so every column is read
				// from it alone with no Deleted fallback. @tmpTab receives the full updated row,
				// valid fields or not, in the same 47-column DECLARE order, matched by position.
				sb.Append(" OUTPUT ");
				sb.Append("Inserted.[WJ_Id] AS [WJ_Id]");
				sb.Append(",Inserted.[PS_Id] AS [PS_Id]");
				sb.Append(",Inserted.[Zt_Id] AS [Zt_Id]");
				sb.Append(",Inserted.[Kr_Id] AS [Kr_Id]");
				sb.Append(",Inserted.[KKr_Id] AS [KKr_Id]");
				sb.Append(",Inserted.[KKk_Id_1] AS [KKk_Id_1]");
				sb.Append(",Inserted.[KKk_Id_2] AS [KKk_Id_2]");
				sb.Append(",Inserted.[KKk_Id_3] AS [KKk_Id_3]");
				sb.Append(",Inserted.[WJ_EUR] AS [WJ_EUR]");
				sb.Append(",Inserted.[WJ_BuchForm] AS [WJ_BuchForm]");
				sb.Append(",Inserted.[WJ_Bezeichnung] AS [WJ_Bezeichnung]");
				sb.Append(",Inserted.[WJ_Sachkto_von] AS [WJ_Sachkto_von]");
				sb.Append(",Inserted.[WJ_Sachkto_bis] AS [WJ_Sachkto_bis]");
				sb.Append(",Inserted.[WJ_Debitor_von] AS [WJ_Debitor_von]");
				sb.Append(",Inserted.[WJ_Debitor_bis] AS [WJ_Debitor_bis]");
				sb.Append(",Inserted.[WJ_Kreditor_von] AS [WJ_Kreditor_von]");
				sb.Append(",Inserted.[WJ_Kreditor_bis] AS [WJ_Kreditor_bis]");
				sb.Append(",Inserted.[Wj_KostErfassung] AS [Wj_KostErfassung]");
				sb.Append(",Inserted.[Wj_VerarbKs1] AS [Wj_VerarbKs1]");
				sb.Append(",Inserted.[Wj_VerarbKs2] AS [Wj_VerarbKs2]");
				sb.Append(",Inserted.[Wj_VerarbKs3] AS [Wj_VerarbKs3]");
				sb.Append(",Inserted.[Wj_VerarbKa] AS [Wj_VerarbKa]");
				sb.Append(",Inserted.[Wj_OPBuchhaltung] AS [Wj_OPBuchhaltung]");
				sb.Append(",Inserted.[Wj_Personenkonten] AS [Wj_Personenkonten]");
				sb.Append(",Inserted.[Wj_Istversteuerung] AS [Wj_Istversteuerung]");
				sb.Append(",Inserted.[WJ_Datum] AS [WJ_Datum]");
				sb.Append(",Inserted.[WJ_Mitarbeiter] AS [WJ_Mitarbeiter]");
				sb.Append(",Inserted.[WJ_Basis] AS [WJ_Basis]");
				sb.Append(",Inserted.[WJ_KostAufw] AS [WJ_KostAufw]");
				sb.Append(",Inserted.[WJ_KostErtrag] AS [WJ_KostErtrag]");
				sb.Append(",Inserted.[WJ_KostPerson] AS [WJ_KostPerson]");
				sb.Append(",Inserted.[diBuchungskreise] AS [diBuchungskreise]");
				sb.Append(",Inserted.[diKKK1Zuord] AS [diKKK1Zuord]");
				sb.Append(",Inserted.[diKKK2Zuord] AS [diKKK2Zuord]");
				sb.Append(",Inserted.[diKKK3Zuord] AS [diKKK3Zuord]");
				sb.Append(",Inserted.[flFremdKrId] AS [flFremdKrId]");
				sb.Append(",Inserted.[dbMitDevisen] AS [dbMitDevisen]");
				sb.Append(",Inserted.[dzKursDiffErtrag] AS [dzKursDiffErtrag]");
				sb.Append(",Inserted.[dzKursDiffAufwand] AS [dzKursDiffAufwand]");
				sb.Append(",Inserted.[diLenFibuendnr] AS [diLenFibuendnr]");
				sb.Append(",Inserted.[dbEingabeFibuendnr] AS [dbEingabeFibuendnr]");
				sb.Append(",Inserted.[diGewinneinkunftsart] AS [diGewinneinkunftsart]");
				sb.Append(",Inserted.[dbKoreMitLeistungsmonat] AS [dbKoreMitLeistungsmonat]");
				sb.Append(",Inserted.[dbGutschrMitFaell] AS [dbGutschrMitFaell]");
				sb.Append(",Inserted.[dlWJTyp] AS [dlWJTyp]");
				sb.Append(",Inserted.[dbKkeErweitert] AS [dbKkeErweitert]");
				sb.Append(",Inserted.[dbFibuLeistungsmonat] AS [dbFibuLeistungsmonat]");
				// OUTPUT ... INTO must come before WHERE, as T-SQL's UPDATE syntax orders these
				// clauses.
				sb.Append(" INTO @tmpTab ");
				// Restricts the UPDATE to rows whose key equals @WJ_Id, so this path also needs
				// WJ_Id valid for the parameter to exist. If no row has that key, nothing is
				// updated and @tmpTab stays empty.
				sb.Append(" WHERE [dbo].[Person_Wirtschaftsjahr].[WJ_Id] = @WJ_Id");
				sb.Append("; ");
				// Decides between update and insert by counting what the UPDATE captured. Example:
				// a row with WJ_Id 7 exists, so one row lands in @tmpTab, the count is 1 and the
				// INSERT is skipped. With no such row the count is 0 and the INSERT runs. The IF
				// governs only the single INSERT statement that follows.
				sb.Append(" IF 0 = (SELECT COUNT_BIG(*) FROM @tmpTab) ");
				// Column list for the fallback INSERT. It is built with the same validity checks
				// and order as the VALUES pass further down, and it includes WJ_Id, so the new row
				// gets @WJ_Id as its key.
				sb.Append("INSERT INTO [dbo].[Person_Wirtschaftsjahr](");
				// Reset because the SET list left the flag set. Without it, the column list would
				// open with a stray comma.
				valueAdded = false;
				if (poco.GetIsValidFast("WJ_Id"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[WJ_Id]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("PS_Id"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[PS_Id]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Zt_Id"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[Zt_Id]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Kr_Id"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[Kr_Id]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("KKr_Id"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[KKr_Id]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("KKk_Id_1"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[KKk_Id_1]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("KKk_Id_2"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[KKk_Id_2]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("KKk_Id_3"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[KKk_Id_3]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_EUR"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[WJ_EUR]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_BuchForm"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[WJ_BuchForm]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Bezeichnung"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[WJ_Bezeichnung]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Sachkto_von"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[WJ_Sachkto_von]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Sachkto_bis"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[WJ_Sachkto_bis]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Debitor_von"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[WJ_Debitor_von]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Debitor_bis"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[WJ_Debitor_bis]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Kreditor_von"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[WJ_Kreditor_von]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Kreditor_bis"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[WJ_Kreditor_bis]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_KostErfassung"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[Wj_KostErfassung]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_VerarbKs1"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[Wj_VerarbKs1]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_VerarbKs2"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[Wj_VerarbKs2]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_VerarbKs3"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[Wj_VerarbKs3]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_VerarbKa"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[Wj_VerarbKa]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_OPBuchhaltung"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[Wj_OPBuchhaltung]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_Personenkonten"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[Wj_Personenkonten]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_Istversteuerung"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[Wj_Istversteuerung]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Datum"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[WJ_Datum]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Mitarbeiter"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[WJ_Mitarbeiter]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Basis"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[WJ_Basis]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_KostAufw"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[WJ_KostAufw]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_KostErtrag"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[WJ_KostErtrag]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_KostPerson"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[WJ_KostPerson]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("diBuchungskreise"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[diBuchungskreise]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("diKKK1Zuord"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[diKKK1Zuord]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("diKKK2Zuord"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[diKKK2Zuord]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("diKKK3Zuord"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[diKKK3Zuord]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("flFremdKrId"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[flFremdKrId]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dbMitDevisen"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[dbMitDevisen]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dzKursDiffErtrag"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[dzKursDiffErtrag]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dzKursDiffAufwand"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[dzKursDiffAufwand]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("diLenFibuendnr"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[diLenFibuendnr]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dbEingabeFibuendnr"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[dbEingabeFibuendnr]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("diGewinneinkunftsart"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[diGewinneinkunftsart]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dbKoreMitLeistungsmonat"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[dbKoreMitLeistungsmonat]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dbGutschrMitFaell"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[dbGutschrMitFaell]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dlWJTyp"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[dlWJTyp]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dbKkeErweitert"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[dbKkeErweitert]");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dbFibuLeistungsmonat"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("[dbo].[Person_Wirtschaftsjahr].[dbFibuLeistungsmonat]");
					valueAdded = true;
				}
				// OUTPUT sits between the column list and VALUES, which is where T-SQL places it
				// in an INSERT. It captures the full new row, including values the table supplied
				// for omitted columns. @tmpTab was empty before this point, since the IF only lets
				// the INSERT run on a zero count.
				sb.Append(") OUTPUT ");
				sb.Append("Inserted.[WJ_Id] AS [WJ_Id]");
				sb.Append(",Inserted.[PS_Id] AS [PS_Id]");
				sb.Append(",Inserted.[Zt_Id] AS [Zt_Id]");
				sb.Append(",Inserted.[Kr_Id] AS [Kr_Id]");
				sb.Append(",Inserted.[KKr_Id] AS [KKr_Id]");
				sb.Append(",Inserted.[KKk_Id_1] AS [KKk_Id_1]");
				sb.Append(",Inserted.[KKk_Id_2] AS [KKk_Id_2]");
				sb.Append(",Inserted.[KKk_Id_3] AS [KKk_Id_3]");
				sb.Append(",Inserted.[WJ_EUR] AS [WJ_EUR]");
				sb.Append(",Inserted.[WJ_BuchForm] AS [WJ_BuchForm]");
				sb.Append(",Inserted.[WJ_Bezeichnung] AS [WJ_Bezeichnung]");
				sb.Append(",Inserted.[WJ_Sachkto_von] AS [WJ_Sachkto_von]");
				sb.Append(",Inserted.[WJ_Sachkto_bis] AS [WJ_Sachkto_bis]");
				sb.Append(",Inserted.[WJ_Debitor_von] AS [WJ_Debitor_von]");
				sb.Append(",Inserted.[WJ_Debitor_bis] AS [WJ_Debitor_bis]");
				sb.Append(",Inserted.[WJ_Kreditor_von] AS [WJ_Kreditor_von]");
				sb.Append(",Inserted.[WJ_Kreditor_bis] AS [WJ_Kreditor_bis]");
				sb.Append(",Inserted.[Wj_KostErfassung] AS [Wj_KostErfassung]");
				sb.Append(",Inserted.[Wj_VerarbKs1] AS [Wj_VerarbKs1]");
				sb.Append(",Inserted.[Wj_VerarbKs2] AS [Wj_VerarbKs2]");
				sb.Append(",Inserted.[Wj_VerarbKs3] AS [Wj_VerarbKs3]");
				sb.Append(",Inserted.[Wj_VerarbKa] AS [Wj_VerarbKa]");
				sb.Append(",Inserted.[Wj_OPBuchhaltung] AS [Wj_OPBuchhaltung]");
				sb.Append(",Inserted.[Wj_Personenkonten] AS [Wj_Personenkonten]");
				sb.Append(",Inserted.[Wj_Istversteuerung] AS [Wj_Istversteuerung]");
				sb.Append(",Inserted.[WJ_Datum] AS [WJ_Datum]");
				sb.Append(",Inserted.[WJ_Mitarbeiter] AS [WJ_Mitarbeiter]");
				sb.Append(",Inserted.[WJ_Basis] AS [WJ_Basis]");
				sb.Append(",Inserted.[WJ_KostAufw] AS [WJ_KostAufw]");
				sb.Append(",Inserted.[WJ_KostErtrag] AS [WJ_KostErtrag]");
				sb.Append(",Inserted.[WJ_KostPerson] AS [WJ_KostPerson]");
				sb.Append(",Inserted.[diBuchungskreise] AS [diBuchungskreise]");
				sb.Append(",Inserted.[diKKK1Zuord] AS [diKKK1Zuord]");
				sb.Append(",Inserted.[diKKK2Zuord] AS [diKKK2Zuord]");
				sb.Append(",Inserted.[diKKK3Zuord] AS [diKKK3Zuord]");
				sb.Append(",Inserted.[flFremdKrId] AS [flFremdKrId]");
				sb.Append(",Inserted.[dbMitDevisen] AS [dbMitDevisen]");
				sb.Append(",Inserted.[dzKursDiffErtrag] AS [dzKursDiffErtrag]");
				sb.Append(",Inserted.[dzKursDiffAufwand] AS [dzKursDiffAufwand]");
				sb.Append(",Inserted.[diLenFibuendnr] AS [diLenFibuendnr]");
				sb.Append(",Inserted.[dbEingabeFibuendnr] AS [dbEingabeFibuendnr]");
				sb.Append(",Inserted.[diGewinneinkunftsart] AS [diGewinneinkunftsart]");
				sb.Append(",Inserted.[dbKoreMitLeistungsmonat] AS [dbKoreMitLeistungsmonat]");
				sb.Append(",Inserted.[dbGutschrMitFaell] AS [dbGutschrMitFaell]");
				sb.Append(",Inserted.[dlWJTyp] AS [dlWJTyp]");
				sb.Append(",Inserted.[dbKkeErweitert] AS [dbKkeErweitert]");
				sb.Append(",Inserted.[dbFibuLeistungsmonat] AS [dbFibuLeistungsmonat]");
				// Sends the INSERT's OUTPUT into @tmpTab as well, so both statements of this path
				// feed the same final SELECT with the same column layout.
				sb.Append(" INTO @tmpTab ");
				// Opens the VALUES pass, in the same field order as the column list above, so each
				// placeholder lands in its own column.
				sb.Append("VALUES (");
				// Reset once more because the column pass left the flag set. Without it, VALUES
				// would start with a leading comma.
				valueAdded = false;
				if (poco.GetIsValidFast("WJ_Id"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@WJ_Id");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("PS_Id"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@PS_Id");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Zt_Id"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@Zt_Id");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Kr_Id"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@Kr_Id");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("KKr_Id"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@KKr_Id");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("KKk_Id_1"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@KKk_Id_1");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("KKk_Id_2"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@KKk_Id_2");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("KKk_Id_3"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@KKk_Id_3");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_EUR"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@WJ_EUR");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_BuchForm"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@WJ_BuchForm");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Bezeichnung"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@WJ_Bezeichnung");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Sachkto_von"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@WJ_Sachkto_von");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Sachkto_bis"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@WJ_Sachkto_bis");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Debitor_von"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@WJ_Debitor_von");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Debitor_bis"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@WJ_Debitor_bis");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Kreditor_von"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@WJ_Kreditor_von");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Kreditor_bis"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@WJ_Kreditor_bis");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_KostErfassung"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@Wj_KostErfassung");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_VerarbKs1"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@Wj_VerarbKs1");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_VerarbKs2"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@Wj_VerarbKs2");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_VerarbKs3"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@Wj_VerarbKs3");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_VerarbKa"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@Wj_VerarbKa");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_OPBuchhaltung"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@Wj_OPBuchhaltung");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_Personenkonten"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@Wj_Personenkonten");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("Wj_Istversteuerung"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@Wj_Istversteuerung");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Datum"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@WJ_Datum");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Mitarbeiter"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@WJ_Mitarbeiter");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_Basis"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@WJ_Basis");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_KostAufw"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@WJ_KostAufw");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_KostErtrag"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@WJ_KostErtrag");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("WJ_KostPerson"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@WJ_KostPerson");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("diBuchungskreise"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@diBuchungskreise");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("diKKK1Zuord"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@diKKK1Zuord");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("diKKK2Zuord"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@diKKK2Zuord");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("diKKK3Zuord"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@diKKK3Zuord");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("flFremdKrId"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@flFremdKrId");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dbMitDevisen"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@dbMitDevisen");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dzKursDiffErtrag"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@dzKursDiffErtrag");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dzKursDiffAufwand"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@dzKursDiffAufwand");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("diLenFibuendnr"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@diLenFibuendnr");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dbEingabeFibuendnr"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@dbEingabeFibuendnr");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("diGewinneinkunftsart"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@diGewinneinkunftsart");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dbKoreMitLeistungsmonat"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@dbKoreMitLeistungsmonat");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dbGutschrMitFaell"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@dbGutschrMitFaell");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dlWJTyp"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@dlWJTyp");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dbKkeErweitert"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@dbKkeErweitert");
					valueAdded = true;
				}
				if (poco.GetIsValidFast("dbFibuLeistungsmonat"))
				{
					sb.Append(valueAdded ? ", " : "");
					sb.Append("@dbFibuLeistungsmonat");
					valueAdded = true;
				}
				// Closes VALUES and ends the INSERT statement, whose OUTPUT is already routed into
				// @tmpTab.
				sb.Append("); ");
				// Returns what @tmpTab holds: the updated rows when the key matched, or the single
				// inserted row otherwise. Callers see the same column layout from this path as
				// from the MERGE path.
				sb.Append("SELECT * FROM @tmpTab;");
			}
			// Parameters are built after the text, for exactly the fields whose placeholders were
			// written. A placeholder can appear more than once in the text, for example in the
			// MERGE source and its VALUES list, or in the fallback SET, WHERE and VALUES. One
			// parameter per name covers every use.
			List<DbParameter> parameterCollection = new List<DbParameter>();
			// Each field must be tested here exactly as in the text passes, because a placeholder
			// without a matching parameter makes the server reject the batch as an undeclared
			// variable. All passes rely on GetIsValidFast giving the same answer every time it is
			// asked during one call.
			if (poco.GetIsValidFast("WJ_Id"))
			{
				// The arguments after name and type are size, precision and scale. For int: 4
				// bytes, precision 10 because the largest int, 2147483647, has ten digits, and
				// scale 0 because there are no fractional digits. No value is assigned to the
				// parameter in this method.
				parameterCollection.Add(connection.CreateParameter("@WJ_Id", DbType.Int32, 4, (byte)10, (byte)0));
			}
			if (poco.GetIsValidFast("PS_Id"))
			{
				parameterCollection.Add(connection.CreateParameter("@PS_Id", DbType.Int32, 4, (byte)10, (byte)0));
			}
			if (poco.GetIsValidFast("Zt_Id"))
			{
				parameterCollection.Add(connection.CreateParameter("@Zt_Id", DbType.Int32, 4, (byte)10, (byte)0));
			}
			if (poco.GetIsValidFast("Kr_Id"))
			{
				parameterCollection.Add(connection.CreateParameter("@Kr_Id", DbType.Int32, 4, (byte)10, (byte)0));
			}
			if (poco.GetIsValidFast("KKr_Id"))
			{
				parameterCollection.Add(connection.CreateParameter("@KKr_Id", DbType.Int32, 4, (byte)10, (byte)0));
			}
			if (poco.GetIsValidFast("KKk_Id_1"))
			{
				parameterCollection.Add(connection.CreateParameter("@KKk_Id_1", DbType.Int32, 4, (byte)10, (byte)0));
			}
			if (poco.GetIsValidFast("KKk_Id_2"))
			{
				parameterCollection.Add(connection.CreateParameter("@KKk_Id_2", DbType.Int32, 4, (byte)10, (byte)0));
			}
			if (poco.GetIsValidFast("KKk_Id_3"))
			{
				parameterCollection.Add(connection.CreateParameter("@KKk_Id_3", DbType.Int32, 4, (byte)10, (byte)0));
			}
			if (poco.GetIsValidFast("WJ_EUR"))
			{
				// smallint fields use DbType.Int16 with 2 bytes, precision 5 because 32767 has
				// five digits, and scale 0. The same triple recurs for every smallint column of
				// @tmpTab.
				parameterCollection.Add(connection.CreateParameter("@WJ_EUR", DbType.Int16, 2, (byte)5, (byte)0));
			}
			if (poco.GetIsValidFast("WJ_BuchForm"))
			{
				parameterCollection.Add(connection.CreateParameter("@WJ_BuchForm", DbType.Int16, 2, (byte)5, (byte)0));
			}
			if (poco.GetIsValidFast("WJ_Bezeichnung"))
			{
				// The only String parameter. Size 255 matches nvarchar(255) in @tmpTab, and
				// precision and scale are 0 because they do not apply to text.
				parameterCollection.Add(connection.CreateParameter("@WJ_Bezeichnung", DbType.String, 255, (byte)0, (byte)0));
			}
			if (poco.GetIsValidFast("WJ_Sachkto_von"))
			{
				parameterCollection.Add(connection.CreateParameter("@WJ_Sachkto_von", DbType.Int32, 4, (byte)10, (byte)0));
			}
			if (poco.GetIsValidFast("WJ_Sachkto_bis"))
			{
				parameterCollection.Add(connection.CreateParameter("@WJ_Sachkto_bis", DbType.Int32, 4, (byte)10, (byte)0));
			}
			if (poco.GetIsValidFast("WJ_Debitor_von"))
			{
				parameterCollection.Add(connection.CreateParameter("@WJ_Debitor_von", DbType.Int32, 4, (byte)10, (byte)0));
			}
			if (poco.GetIsValidFast("WJ_Debitor_bis"))
			{
				parameterCollection.Add(connection.CreateParameter("@WJ_Debitor_bis", DbType.Int32, 4, (byte)10, (byte)0));
			}
			if (poco.GetIsValidFast("WJ_Kreditor_von"))
			{
				parameterCollection.Add(connection.CreateParameter("@WJ_Kreditor_von", DbType.Int32, 4, (byte)10, (byte)0));
			}
			if (poco.GetIsValidFast("WJ_Kreditor_bis"))
			{
				parameterCollection.Add(connection.CreateParameter("@WJ_Kreditor_bis", DbType.Int32, 4, (byte)10, (byte)0));
			}
			if (poco.GetIsValidFast("Wj_KostErfassung"))
			{
				parameterCollection.Add(connection.CreateParameter("@Wj_KostErfassung", DbType.Int16, 2, (byte)5, (byte)0));
			}
			if (poco.GetIsValidFast("Wj_VerarbKs1"))
			{
				parameterCollection.Add(connection.CreateParameter("@Wj_VerarbKs1", DbType.Int16, 2, (byte)5, (byte)0));
			}
			if (poco.GetIsValidFast("Wj_VerarbKs2"))
			{
				parameterCollection.Add(connection.CreateParameter("@Wj_VerarbKs2", DbType.Int16, 2, (byte)5, (byte)0));
			}
			if (poco.GetIsValidFast("Wj_VerarbKs3"))
			{
				parameterCollection.Add(connection.CreateParameter("@Wj_VerarbKs3", DbType.Int16, 2, (byte)5, (byte)0));
			}
			if (poco.GetIsValidFast("Wj_VerarbKa"))
			{
				parameterCollection.Add(connection.CreateParameter("@Wj_VerarbKa", DbType.Int16, 2, (byte)5, (byte)0));
			}
			if (poco.GetIsValidFast("Wj_OPBuchhaltung"))
			{
				parameterCollection.Add(connection.CreateParameter("@Wj_OPBuchhaltung", DbType.Int16, 2, (byte)5, (byte)0));
			}
			if (poco.GetIsValidFast("Wj_Personenkonten"))
			{
				parameterCollection.Add(connection.CreateParameter("@Wj_Personenkonten", DbType.Int16, 2, (byte)5, (byte)0));
			}
			if (poco.GetIsValidFast("Wj_Istversteuerung"))
			{
				parameterCollection.Add(connection.CreateParameter("@Wj_Istversteuerung", DbType.Int16, 2, (byte)5, (byte)0));
			}
			if (poco.GetIsValidFast("WJ_Datum"))
			{
				// DateTime with 8 bytes, precision 23 and scale 3 matches the datetime column of
				// @tmpTab and its 23-character written form with millisecond digits.
				parameterCollection.Add(connection.CreateParameter("@WJ_Datum", DbType.DateTime, 8, (byte)23, (byte)3));
			}
			if (poco.GetIsValidFast("WJ_Mitarbeiter"))
			{
				parameterCollection.Add(connection.CreateParameter("@WJ_Mitarbeiter", DbType.Int32, 4, (byte)10, (byte)0));
			}
			if (poco.GetIsValidFast("WJ_Basis"))
			{
				parameterCollection.Add(connection.CreateParameter("@WJ_Basis", DbType.Int16, 2, (byte)5, (byte)0));
			}
			if (poco.GetIsValidFast("WJ_KostAufw"))
			{
				parameterCollection.Add(connection.CreateParameter("@WJ_KostAufw", DbType.Int32, 4, (byte)10, (byte)0));
			}
			if (poco.GetIsValidFast("WJ_KostErtrag"))
			{
				parameterCollection.Add(connection.CreateParameter("@WJ_KostErtrag", DbType.Int32, 4, (byte)10, (byte)0));
			}
			if (poco.GetIsValidFast("WJ_KostPerson"))
			{
				parameterCollection.Add(connection.CreateParameter("@WJ_KostPerson", DbType.Int32, 4, (byte)10, (byte)0));
			}
			if (poco.GetIsValidFast("diBuchungskreise"))
			{
				parameterCollection.Add(connection.CreateParameter("@diBuchungskreise", DbType.Int16, 2, (byte)5, (byte)0));
			}
			if (poco.GetIsValidFast("diKKK1Zuord"))
			{
				parameterCollection.Add(connection.CreateParameter("@diKKK1Zuord", DbType.Int16, 2, (byte)5, (byte)0));
			}
			if (poco.GetIsValidFast("diKKK2Zuord"))
			{
				parameterCollection.Add(connection.CreateParameter("@diKKK2Zuord", DbType.Int16, 2, (byte)5, (byte)0));
			}
			if (poco.GetIsValidFast("diKKK3Zuord"))
			{
				parameterCollection.Add(connection.CreateParameter("@diKKK3Zuord", DbType.Int16, 2, (byte)5, (byte)0));
			}
			if (poco.GetIsValidFast("flFremdKrId"))
			{
				parameterCollection.Add(connection.CreateParameter("@flFremdKrId", DbType.Int32, 4, (byte)10, (byte)0));
			}
			if (poco.GetIsValidFast("dbMitDevisen"))
			{
				parameterCollection.Add(connection.CreateParameter("@dbMitDevisen", DbType.Int16, 2, (byte)5, (byte)0));
			}
			if (poco.GetIsValidFast("dzKursDiffErtrag"))
			{
				// Decimal with precision 12 and scale 0 equals decimal(12,0) in @tmpTab. Size 9 is
				// the byte count SQL Server stores for precisions 10 to 19. A value with more than
				// 12 digits does not fit this type.
				parameterCollection.Add(connection.CreateParameter("@dzKursDiffErtrag", DbType.Decimal, 9, (byte)12, (byte)0));
			}
			if (poco.GetIsValidFast("dzKursDiffAufwand"))
			{
				parameterCollection.Add(connection.CreateParameter("@dzKursDiffAufwand", DbType.Decimal, 9, (byte)12, (byte)0));
			}
			if (poco.GetIsValidFast("diLenFibuendnr"))
			{
				parameterCollection.Add(connection.CreateParameter("@diLenFibuendnr", DbType.Int16, 2, (byte)5, (byte)0));
			}
			if (poco.GetIsValidFast("dbEingabeFibuendnr"))
			{
				parameterCollection.Add(connection.CreateParameter("@dbEingabeFibuendnr", DbType.Int16, 2, (byte)5, (byte)0));
			}
			if (poco.GetIsValidFast("diGewinneinkunftsart"))
			{
				parameterCollection.Add(connection.CreateParameter("@diGewinneinkunftsart", DbType.Int16, 2, (byte)5, (byte)0));
			}
			if (poco.GetIsValidFast("dbKoreMitLeistungsmonat"))
			{
				parameterCollection.Add(connection.CreateParameter("@dbKoreMitLeistungsmonat", DbType.Int16, 2, (byte)5, (byte)0));
			}
			if (poco.GetIsValidFast("dbGutschrMitFaell"))
			{
				parameterCollection.Add(connection.CreateParameter("@dbGutschrMitFaell", DbType.Int16, 2, (byte)5, (byte)0));
			}
			if (poco.GetIsValidFast("dlWJTyp"))
			{
				// dlWJTyp is an int among many smallint fields, so it takes the Int32 settings (4,
				// 10, 0), matching its int column in @tmpTab.
				parameterCollection.Add(connection.CreateParameter("@dlWJTyp", DbType.Int32, 4, (byte)10, (byte)0));
			}
			if (poco.GetIsValidFast("dbKkeErweitert"))
			{
				parameterCollection.Add(connection.CreateParameter("@dbKkeErweitert", DbType.Int16, 2, (byte)5, (byte)0));
			}
			if (poco.GetIsValidFast("dbFibuLeistungsmonat"))
			{
				// Last of the 47 possible parameters. With every field valid the array holds 47
				// entries; with only WJ_Id and WJ_Bezeichnung valid it holds 2.
				parameterCollection.Add(connection.CreateParameter("@dbFibuLeistungsmonat", DbType.Int16, 2, (byte)5, (byte)0));
			}
			// Hands the finished text and the parameter array to the connection as a
			// CommandType.Text command. The parameters carry only name and type information here,
			// because this method sets no values. The returned command can run only after every
			// one of its parameters has been given a value.
			return connection.CreateCommand(sb.ToString(), CommandType.Text, parameterCollection.ToArray());
		}
		#endregion
	}
}
