/*
 * Builds a parameterized T-SQL command that inserts or updates one row of [dbo].[Personalie] from
 * a PersonaliePoco, touching only the columns the poco reports valid through GetIsValidFast. The
 * same validity test gates every column in each SQL list and in the parameter list, so each gated
 * placeholder gets a parameter with the same name. On servers whose major version is 10 or higher
 * it emits one MERGE keyed on Pl_Id; otherwise it emits an UPDATE followed by a guarded INSERT.
 * Both forms write only when the stored RowVersion is not greater than the supplied one, capture
 * the written row through OUTPUT into the table variable @tmpTab, and end with SELECT * FROM
 * @tmpTab. The command is returned unexecuted; its parameters carry type metadata, and no values
 * are set here.
 */
namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
	public abstract partial class PelriroAllgemeinDataLayerBase
	{
		/// <summary>
		/// CreateInsertOrUpdateCommand executes nothing. It uses the connection for three things:
		/// its server version, its parameter factory and its command factory. The poco supplies
		/// only validity flags. Each GetIsValidFast(name) result decides whether that column enters
		/// the SQL and whether its parameter is created. The method asks the poco again for every
		/// list, so the flags must not change while it runs. Otherwise a column could appear in one
		/// list and not in its partner, for example in the INSERT column list but not in VALUES.
		/// </summary>
		private static global::Daltetec.Framework.Server.Core.Infrastructure.DataAccess.IDatabaseCommand CreateInsertOrUpdateCommand(
			global::Daltetec.Framework.Server.Core.Infrastructure.DataAccess.IDatabaseConnection connection, global::Daltetec.Pelriro.Shared.Core.Allgemein.PersonaliePoco poco)
		{
			// The whole batch is built in one StringBuilder in a fixed order: the table variable
			// declaration, then either the MERGE or the UPDATE plus INSERT pair, then the final
			// SELECT. Each fragment carries its own spaces, brackets and commas. Nothing is added
			// between appends, so any new fragment has to bring its own separator.
			global::System.Text.StringBuilder sb = new global::System.Text.StringBuilder();
			// bIsFirstColumn starts false and each appended item sets it to true. Every item after
			// the first in a list is therefore preceded by ", ". It is reset to false before each
			// new comma-separated list. Trace with Pl_Id and Pl_Name valid: the first check writes
			// "@Pl_Id AS [Pl_Id]" with no comma and sets the flag. The next check writes ",
			// @Pl_Name AS [Pl_Name]".
			bool bIsFirstColumn = false;
			// @tmpTab receives the OUTPUT rows of whichever statement runs. The OUTPUT ... INTO
			// @tmpTab clauses below name no target columns, so values land by position. The order
			// and count of columns declared here must match each of the three OUTPUT lists
			// exactly, and the types must accept those values. Adding a table column means adding
			// it here, in every OUTPUT list at the same position, in the SET, INSERT and VALUES
			// lists, and in the parameter list.
			sb.Append("DECLARE @tmpTab table(");
			sb.Append("[Pl_Id] int");
			sb.Append(",[Ps_Id] int");
			sb.Append(",[Pl_Name] nvarchar(50)");
			sb.Append(",[Pl_Vorname] nvarchar(50)");
			sb.Append(",[Pl_Titel] nvarchar(50)");
			sb.Append(",[Pl_Art] smallint");
			sb.Append(",[Pl_Berufsbezeichnung] nvarchar(50)");
			sb.Append(",[Pl_FamilienstandId] int");
			sb.Append(",[Pl_Familienstand_Seit] nvarchar(10)");
			sb.Append(",[Rel_Id] int");
			sb.Append(",[ddGueltigAb] datetime");
			sb.Append(",[Pl_UStSollversteuerung] smallint");
			sb.Append(",[Pl_DebitorenNr] int");
			sb.Append(",[Pl_Bezeichnung] nvarchar(100)");
			sb.Append(",[dbDauerfrVerl] smallint");
			sb.Append(",[diFristUStVor] smallint");
			sb.Append(",[diFristLStAnm] smallint");
			sb.Append(",[diPostvollmacht] smallint");
			sb.Append(",[Pl_Unternehmensart] nvarchar(100)");
			sb.Append(",[flBundesland] int");
			sb.Append(",[dlLZBFirmennr] int");
			sb.Append(",[dcOrtGeschaeftsltg] nvarchar(100)");
			sb.Append(",[dcGesetzlVertret1] nvarchar(100)");
			sb.Append(",[dcGesetzlVertret2] nvarchar(100)");
			sb.Append(",[dcOrtDesSitzes] nvarchar(100)");
			sb.Append(",[dcETIN] varchar(15)");
			sb.Append(",[dcGesellschaftszweck] varchar(100)");
			sb.Append(",[diUStVABeginn] smallint");
			sb.Append(",[ddFamStandSeit] datetime");
			sb.Append(",[CreditorIdentifier] varchar(50)");
			// RowVersion is held as binary(8), so the eight-byte value read back has the same
			// shape as the @RowVersion parameter, which is created as Binary with size 8.
			sb.Append(",[RowVersion] binary(8)");
			sb.Append(",[dlMonatSollIstverst] int");
			sb.Append(",[flRelSchluessel] int");
			// decimal(9,2) holds at most seven digits before the point and two after, so the
			// largest value is 9999999.99. The @KiStSatz parameter at the end uses the same
			// precision and scale.
			sb.Append(",[KiStSatz] decimal(9,2)");
			// The declaration ends with "; " so the following MERGE or UPDATE starts as a separate
			// statement.
			sb.Append("); ");
			// The major version picks the statement form. SQL Server offers MERGE from major
			// version 10 onward, so such servers get a single MERGE. A lower major version takes
			// the else branch, which reaches the same outcome with an UPDATE, a row count test and
			// a conditional INSERT. Both forms keep the same rules: match on Pl_Id, write only if
			// the stored RowVersion is not greater than the supplied one, and return the written
			// row through @tmpTab.
			if (connection.GetDatabaseVersion().Major >= 10)
			{
				// In one statement, MERGE compares [dbo].[Personalie] with a one-row source built
				// from the parameters. It then either updates the matched row or inserts a new
				// one.
				sb.Append("MERGE [dbo].[Personalie] ");
				// The derived table [source] holds one row. Its columns are the valid parameters,
				// aliased to their column names so later clauses can write source.[X]. Only valid
				// columns are placed here, so the SET list can only refer to columns that exist in
				// this row. ON and WHEN MATCHED use source.[Pl_Id] and source.[RowVersion] without
				// any check, so both must be valid for the batch to compile.
				sb.Append("USING (SELECT ");
				// Pl_Id is the first source column. The flag is still false here, so it gets no
				// leading comma. All other source columns follow in the order of the @tmpTab
				// declaration.
				if (poco.GetIsValidFast("Pl_Id"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@Pl_Id AS [Pl_Id]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Ps_Id"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@Ps_Id AS [Ps_Id]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Name"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@Pl_Name AS [Pl_Name]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Vorname"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@Pl_Vorname AS [Pl_Vorname]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Titel"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@Pl_Titel AS [Pl_Titel]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Art"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@Pl_Art AS [Pl_Art]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Berufsbezeichnung"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@Pl_Berufsbezeichnung AS [Pl_Berufsbezeichnung]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_FamilienstandId"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@Pl_FamilienstandId AS [Pl_FamilienstandId]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Familienstand_Seit"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@Pl_Familienstand_Seit AS [Pl_Familienstand_Seit]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Rel_Id"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@Rel_Id AS [Rel_Id]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("ddGueltigAb"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@ddGueltigAb AS [ddGueltigAb]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_UStSollversteuerung"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@Pl_UStSollversteuerung AS [Pl_UStSollversteuerung]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_DebitorenNr"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@Pl_DebitorenNr AS [Pl_DebitorenNr]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Bezeichnung"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@Pl_Bezeichnung AS [Pl_Bezeichnung]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dbDauerfrVerl"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@dbDauerfrVerl AS [dbDauerfrVerl]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("diFristUStVor"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@diFristUStVor AS [diFristUStVor]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("diFristLStAnm"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@diFristLStAnm AS [diFristLStAnm]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("diPostvollmacht"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@diPostvollmacht AS [diPostvollmacht]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Unternehmensart"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@Pl_Unternehmensart AS [Pl_Unternehmensart]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("flBundesland"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@flBundesland AS [flBundesland]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dlLZBFirmennr"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@dlLZBFirmennr AS [dlLZBFirmennr]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dcOrtGeschaeftsltg"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@dcOrtGeschaeftsltg AS [dcOrtGeschaeftsltg]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dcGesetzlVertret1"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@dcGesetzlVertret1 AS [dcGesetzlVertret1]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dcGesetzlVertret2"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@dcGesetzlVertret2 AS [dcGesetzlVertret2]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dcOrtDesSitzes"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@dcOrtDesSitzes AS [dcOrtDesSitzes]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dcETIN"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@dcETIN AS [dcETIN]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dcGesellschaftszweck"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@dcGesellschaftszweck AS [dcGesellschaftszweck]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("diUStVABeginn"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@diUStVABeginn AS [diUStVABeginn]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("ddFamStandSeit"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@ddFamStandSeit AS [ddFamStandSeit]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("CreditorIdentifier"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@CreditorIdentifier AS [CreditorIdentifier]");
					bIsFirstColumn = true;
				}
				// RowVersion joins the source row so that WHEN MATCHED can compare it with the
				// stored value. It is the only source column that neither the update nor the
				// insert writes to the table.
				if (poco.GetIsValidFast("RowVersion"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@RowVersion AS [RowVersion]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dlMonatSollIstverst"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@dlMonatSollIstverst AS [dlMonatSollIstverst]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("flRelSchluessel"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@flRelSchluessel AS [flRelSchluessel]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("KiStSatz"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@KiStSatz AS [KiStSatz]");
					bIsFirstColumn = true;
				}
				// The alias [source] closes the derived table. ON, WHEN MATCHED and every SET
				// assignment refer to it by this exact name.
				sb.Append(") [source] ");
				// Pl_Id is the only match key. A source row whose Pl_Id equals a stored Pl_Id
				// takes the WHEN MATCHED path; any other takes WHEN NOT MATCHED.
				sb.Append(" ON [dbo].[Personalie].[Pl_Id] = [source].[Pl_Id]");
				// This condition makes the update depend on the version. With stored RowVersion
				// 0x0000000000000005 and supplied 0x0000000000000005, the update runs. With stored
				// 0x0000000000000006 and supplied 0x0000000000000005, the row is left alone.
				// Because the row still matched, the NOT MATCHED insert is not taken either.
				// Nothing is written, OUTPUT emits no row, and the final SELECT returns an empty
				// set. Equal-length binary values compare byte by byte from the left, which
				// follows their big-endian numeric order.
				sb.Append(" WHEN MATCHED AND [dbo].[Personalie].[RowVersion] <= source.[RowVersion]");
				// The SET list assigns each valid column from the source row. Columns not valid on
				// the poco are left out and keep their stored values, so a partly filled poco
				// updates only those columns.
				sb.Append(" THEN UPDATE SET ");
				// Reset so the first SET assignment gets no leading comma. The list begins with
				// Ps_Id: Pl_Id is the match key and is never reassigned, and RowVersion is left
				// out too. At least one other column must be valid. Otherwise "UPDATE SET" would
				// be followed directly by WHEN NOT MATCHED.
				bIsFirstColumn = false;
				if (poco.GetIsValidFast("Ps_Id"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[Ps_Id] = source.[Ps_Id]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Name"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[Pl_Name] = source.[Pl_Name]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Vorname"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[Pl_Vorname] = source.[Pl_Vorname]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Titel"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[Pl_Titel] = source.[Pl_Titel]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Art"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[Pl_Art] = source.[Pl_Art]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Berufsbezeichnung"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[Pl_Berufsbezeichnung] = source.[Pl_Berufsbezeichnung]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_FamilienstandId"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[Pl_FamilienstandId] = source.[Pl_FamilienstandId]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Familienstand_Seit"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[Pl_Familienstand_Seit] = source.[Pl_Familienstand_Seit]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Rel_Id"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[Rel_Id] = source.[Rel_Id]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("ddGueltigAb"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[ddGueltigAb] = source.[ddGueltigAb]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_UStSollversteuerung"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[Pl_UStSollversteuerung] = source.[Pl_UStSollversteuerung]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_DebitorenNr"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[Pl_DebitorenNr] = source.[Pl_DebitorenNr]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Bezeichnung"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[Pl_Bezeichnung] = source.[Pl_Bezeichnung]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dbDauerfrVerl"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbDauerfrVerl] = source.[dbDauerfrVerl]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("diFristUStVor"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[diFristUStVor] = source.[diFristUStVor]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("diFristLStAnm"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[diFristLStAnm] = source.[diFristLStAnm]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("diPostvollmacht"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[diPostvollmacht] = source.[diPostvollmacht]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Unternehmensart"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[Pl_Unternehmensart] = source.[Pl_Unternehmensart]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("flBundesland"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[flBundesland] = source.[flBundesland]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dlLZBFirmennr"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dlLZBFirmennr] = source.[dlLZBFirmennr]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dcOrtGeschaeftsltg"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dcOrtGeschaeftsltg] = source.[dcOrtGeschaeftsltg]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dcGesetzlVertret1"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dcGesetzlVertret1] = source.[dcGesetzlVertret1]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dcGesetzlVertret2"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dcGesetzlVertret2] = source.[dcGesetzlVertret2]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dcOrtDesSitzes"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dcOrtDesSitzes] = source.[dcOrtDesSitzes]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dcETIN"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dcETIN] = source.[dcETIN]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dcGesellschaftszweck"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dcGesellschaftszweck] = source.[dcGesellschaftszweck]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("diUStVABeginn"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[diUStVABeginn] = source.[diUStVABeginn]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("ddFamStandSeit"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[ddFamStandSeit] = source.[ddFamStandSeit]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("CreditorIdentifier"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[CreditorIdentifier] = source.[CreditorIdentifier]");
					bIsFirstColumn = true;
				}
				// RowVersion has no SET entry. In the other lists it sits between
				// CreditorIdentifier and dlMonatSollIstverst, and here it is skipped. It stays in
				// the source row only for the version test.
				if (poco.GetIsValidFast("dlMonatSollIstverst"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dlMonatSollIstverst] = source.[dlMonatSollIstverst]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("flRelSchluessel"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[flRelSchluessel] = source.[flRelSchluessel]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("KiStSatz"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[KiStSatz] = source.[KiStSatz]");
					bIsFirstColumn = true;
				}
				// With no match, a new row is inserted from the valid columns. Columns not valid
				// on the poco are absent from both the column list and VALUES, so the table
				// supplies its own default or NULL for them.
				sb.Append(" WHEN NOT MATCHED THEN INSERT(");
				// Reset for the INSERT column list. Unlike SET, this list starts with Pl_Id, so a
				// new row receives the supplied key.
				bIsFirstColumn = false;
				if (poco.GetIsValidFast("Pl_Id"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[Pl_Id]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Ps_Id"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[Ps_Id]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Name"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[Pl_Name]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Vorname"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[Pl_Vorname]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Titel"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[Pl_Titel]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Art"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[Pl_Art]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Berufsbezeichnung"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[Pl_Berufsbezeichnung]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_FamilienstandId"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[Pl_FamilienstandId]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Familienstand_Seit"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[Pl_Familienstand_Seit]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Rel_Id"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[Rel_Id]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("ddGueltigAb"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[ddGueltigAb]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_UStSollversteuerung"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[Pl_UStSollversteuerung]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_DebitorenNr"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[Pl_DebitorenNr]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Bezeichnung"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[Pl_Bezeichnung]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dbDauerfrVerl"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbDauerfrVerl]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("diFristUStVor"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[diFristUStVor]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("diFristLStAnm"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[diFristLStAnm]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("diPostvollmacht"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[diPostvollmacht]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Unternehmensart"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[Pl_Unternehmensart]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("flBundesland"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[flBundesland]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dlLZBFirmennr"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dlLZBFirmennr]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dcOrtGeschaeftsltg"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dcOrtGeschaeftsltg]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dcGesetzlVertret1"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dcGesetzlVertret1]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dcGesetzlVertret2"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dcGesetzlVertret2]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dcOrtDesSitzes"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dcOrtDesSitzes]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dcETIN"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dcETIN]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dcGesellschaftszweck"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dcGesellschaftszweck]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("diUStVABeginn"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[diUStVABeginn]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("ddFamStandSeit"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[ddFamStandSeit]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("CreditorIdentifier"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[CreditorIdentifier]");
					bIsFirstColumn = true;
				}
				// As in SET, RowVersion is not an INSERT column. Of the declared columns, only
				// RowVersion can never appear in this list.
				if (poco.GetIsValidFast("dlMonatSollIstverst"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dlMonatSollIstverst]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("flRelSchluessel"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[flRelSchluessel]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("KiStSatz"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[KiStSatz]");
					bIsFirstColumn = true;
				}
				// VALUES must list the placeholders in exactly the order of the INSERT column
				// list, because SQL pairs them by position. Both lists are driven by the same
				// checks in the same order. For example, with Pl_Id, Pl_Name and RowVersion valid,
				// the result is INSERT([Pl_Id], [Pl_Name]) VALUES (@Pl_Id, @Pl_Name).
				sb.Append(") VALUES (");
				// Reset so the first placeholder in VALUES gets no leading comma.
				bIsFirstColumn = false;
				// Pl_Id leads VALUES just as it leads the INSERT column list, which keeps the two
				// aligned.
				if (poco.GetIsValidFast("Pl_Id"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@Pl_Id");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Ps_Id"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@Ps_Id");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Name"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@Pl_Name");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Vorname"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@Pl_Vorname");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Titel"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@Pl_Titel");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Art"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@Pl_Art");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Berufsbezeichnung"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@Pl_Berufsbezeichnung");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_FamilienstandId"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@Pl_FamilienstandId");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Familienstand_Seit"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@Pl_Familienstand_Seit");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Rel_Id"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@Rel_Id");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("ddGueltigAb"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@ddGueltigAb");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_UStSollversteuerung"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@Pl_UStSollversteuerung");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_DebitorenNr"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@Pl_DebitorenNr");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Bezeichnung"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@Pl_Bezeichnung");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dbDauerfrVerl"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@dbDauerfrVerl");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("diFristUStVor"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@diFristUStVor");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("diFristLStAnm"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@diFristLStAnm");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("diPostvollmacht"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@diPostvollmacht");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Unternehmensart"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@Pl_Unternehmensart");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("flBundesland"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@flBundesland");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dlLZBFirmennr"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@dlLZBFirmennr");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dcOrtGeschaeftsltg"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@dcOrtGeschaeftsltg");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dcGesetzlVertret1"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@dcGesetzlVertret1");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dcGesetzlVertret2"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@dcGesetzlVertret2");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dcOrtDesSitzes"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@dcOrtDesSitzes");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dcETIN"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@dcETIN");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dcGesellschaftszweck"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@dcGesellschaftszweck");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("diUStVABeginn"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@diUStVABeginn");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("ddFamStandSeit"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@ddFamStandSeit");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("CreditorIdentifier"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@CreditorIdentifier");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dlMonatSollIstverst"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@dlMonatSollIstverst");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("flRelSchluessel"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@flRelSchluessel");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("KiStSatz"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@KiStSatz");
					bIsFirstColumn = true;
				}
				// In a MERGE update both Inserted and Deleted hold the row. On insert only
				// Inserted does. COALESCE picks the value from Inserted when it is present, and
				// otherwise from Deleted. Every column of the table is returned, not just the ones
				// supplied, so the caller gets the full stored row. Nullable columns are read from
				// Inserted alone, so a column updated to NULL reports NULL.
				sb.Append(") OUTPUT ");
				// Pl_Id and, further down, RowVersion are the only columns in this list with a
				// fallback to Deleted.
				sb.Append("COALESCE(Inserted.[Pl_Id], Deleted.[Pl_Id]) AS [Pl_Id]");
				sb.Append(",Inserted.[Ps_Id] AS [Ps_Id]");
				sb.Append(",Inserted.[Pl_Name] AS [Pl_Name]");
				sb.Append(",Inserted.[Pl_Vorname] AS [Pl_Vorname]");
				sb.Append(",Inserted.[Pl_Titel] AS [Pl_Titel]");
				sb.Append(",Inserted.[Pl_Art] AS [Pl_Art]");
				sb.Append(",Inserted.[Pl_Berufsbezeichnung] AS [Pl_Berufsbezeichnung]");
				sb.Append(",Inserted.[Pl_FamilienstandId] AS [Pl_FamilienstandId]");
				sb.Append(",Inserted.[Pl_Familienstand_Seit] AS [Pl_Familienstand_Seit]");
				sb.Append(",Inserted.[Rel_Id] AS [Rel_Id]");
				sb.Append(",Inserted.[ddGueltigAb] AS [ddGueltigAb]");
				sb.Append(",Inserted.[Pl_UStSollversteuerung] AS [Pl_UStSollversteuerung]");
				sb.Append(",Inserted.[Pl_DebitorenNr] AS [Pl_DebitorenNr]");
				sb.Append(",Inserted.[Pl_Bezeichnung] AS [Pl_Bezeichnung]");
				sb.Append(",Inserted.[dbDauerfrVerl] AS [dbDauerfrVerl]");
				sb.Append(",Inserted.[diFristUStVor] AS [diFristUStVor]");
				sb.Append(",Inserted.[diFristLStAnm] AS [diFristLStAnm]");
				sb.Append(",Inserted.[diPostvollmacht] AS [diPostvollmacht]");
				sb.Append(",Inserted.[Pl_Unternehmensart] AS [Pl_Unternehmensart]");
				sb.Append(",Inserted.[flBundesland] AS [flBundesland]");
				sb.Append(",Inserted.[dlLZBFirmennr] AS [dlLZBFirmennr]");
				sb.Append(",Inserted.[dcOrtGeschaeftsltg] AS [dcOrtGeschaeftsltg]");
				sb.Append(",Inserted.[dcGesetzlVertret1] AS [dcGesetzlVertret1]");
				sb.Append(",Inserted.[dcGesetzlVertret2] AS [dcGesetzlVertret2]");
				sb.Append(",Inserted.[dcOrtDesSitzes] AS [dcOrtDesSitzes]");
				sb.Append(",Inserted.[dcETIN] AS [dcETIN]");
				sb.Append(",Inserted.[dcGesellschaftszweck] AS [dcGesellschaftszweck]");
				sb.Append(",Inserted.[diUStVABeginn] AS [diUStVABeginn]");
				sb.Append(",Inserted.[ddFamStandSeit] AS [ddFamStandSeit]");
				sb.Append(",Inserted.[CreditorIdentifier] AS [CreditorIdentifier]");
				// Inserted holds the row as it stands after the write. The caller therefore
				// receives the RowVersion now stored, not the one it supplied.
				sb.Append(",COALESCE(Inserted.[RowVersion], Deleted.[RowVersion]) AS [RowVersion]");
				sb.Append(",Inserted.[dlMonatSollIstverst] AS [dlMonatSollIstverst]");
				sb.Append(",Inserted.[flRelSchluessel] AS [flRelSchluessel]");
				sb.Append(",Inserted.[KiStSatz] AS [KiStSatz]");
				// The rows go into @tmpTab rather than straight to the client. SQL Server rejects
				// a plain OUTPUT clause on a table with enabled triggers, but accepts OUTPUT ...
				// INTO a table variable. The trailing semicolon is required because SQL Server
				// requires MERGE to be terminated by one.
				sb.Append(" INTO @tmpTab; ");
				// This is the batch's result set. It holds the row the insert or update wrote, or
				// nothing when the version test blocked the write.
				sb.Append("SELECT * FROM @tmpTab; ");
			}
			else
			{
				// Pre-MERGE path. The UPDATE runs first and writes only if a row with @Pl_Id
				// exists whose RowVersion is not greater than @RowVersion. Its OUTPUT fills
				// @tmpTab, which the IF further down then inspects.
				sb.Append(" UPDATE [dbo].[Personalie] SET ");
				// Reset so the first assignment gets no comma. With no source row, values come
				// straight from the parameters, and target columns are qualified with
				// [dbo].[Personalie]. As in the MERGE, Pl_Id and RowVersion are never assigned, so
				// at least one other column must be valid.
				bIsFirstColumn = false;
				if (poco.GetIsValidFast("Ps_Id"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[Ps_Id] = @Ps_Id");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Name"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[Pl_Name] = @Pl_Name");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Vorname"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[Pl_Vorname] = @Pl_Vorname");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Titel"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[Pl_Titel] = @Pl_Titel");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Art"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[Pl_Art] = @Pl_Art");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Berufsbezeichnung"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[Pl_Berufsbezeichnung] = @Pl_Berufsbezeichnung");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_FamilienstandId"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[Pl_FamilienstandId] = @Pl_FamilienstandId");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Familienstand_Seit"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[Pl_Familienstand_Seit] = @Pl_Familienstand_Seit");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Rel_Id"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[Rel_Id] = @Rel_Id");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("ddGueltigAb"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[ddGueltigAb] = @ddGueltigAb");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_UStSollversteuerung"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[Pl_UStSollversteuerung] = @Pl_UStSollversteuerung");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_DebitorenNr"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[Pl_DebitorenNr] = @Pl_DebitorenNr");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Bezeichnung"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[Pl_Bezeichnung] = @Pl_Bezeichnung");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dbDauerfrVerl"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[dbDauerfrVerl] = @dbDauerfrVerl");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("diFristUStVor"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[diFristUStVor] = @diFristUStVor");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("diFristLStAnm"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[diFristLStAnm] = @diFristLStAnm");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("diPostvollmacht"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[diPostvollmacht] = @diPostvollmacht");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Unternehmensart"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[Pl_Unternehmensart] = @Pl_Unternehmensart");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("flBundesland"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[flBundesland] = @flBundesland");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dlLZBFirmennr"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[dlLZBFirmennr] = @dlLZBFirmennr");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dcOrtGeschaeftsltg"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[dcOrtGeschaeftsltg] = @dcOrtGeschaeftsltg");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dcGesetzlVertret1"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[dcGesetzlVertret1] = @dcGesetzlVertret1");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dcGesetzlVertret2"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[dcGesetzlVertret2] = @dcGesetzlVertret2");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dcOrtDesSitzes"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[dcOrtDesSitzes] = @dcOrtDesSitzes");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dcETIN"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[dcETIN] = @dcETIN");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dcGesellschaftszweck"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[dcGesellschaftszweck] = @dcGesellschaftszweck");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("diUStVABeginn"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[diUStVABeginn] = @diUStVABeginn");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("ddFamStandSeit"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[ddFamStandSeit] = @ddFamStandSeit");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("CreditorIdentifier"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[CreditorIdentifier] = @CreditorIdentifier");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dlMonatSollIstverst"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[dlMonatSollIstverst] = @dlMonatSollIstverst");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("flRelSchluessel"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[flRelSchluessel] = @flRelSchluessel");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("KiStSatz"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[KiStSatz] = @KiStSatz");
					bIsFirstColumn = true;
				}
				// In UPDATE syntax the OUTPUT clause comes after SET and before WHERE. For an
				// UPDATE, Inserted holds each updated row with its new values, so no Deleted
				// fallback is needed.
				sb.Append(" OUTPUT ");
				sb.Append("Inserted.[Pl_Id] AS [Pl_Id]");
				sb.Append(",Inserted.[Ps_Id] AS [Ps_Id]");
				sb.Append(",Inserted.[Pl_Name] AS [Pl_Name]");
				sb.Append(",Inserted.[Pl_Vorname] AS [Pl_Vorname]");
				sb.Append(",Inserted.[Pl_Titel] AS [Pl_Titel]");
				sb.Append(",Inserted.[Pl_Art] AS [Pl_Art]");
				sb.Append(",Inserted.[Pl_Berufsbezeichnung] AS [Pl_Berufsbezeichnung]");
				sb.Append(",Inserted.[Pl_FamilienstandId] AS [Pl_FamilienstandId]");
				sb.Append(",Inserted.[Pl_Familienstand_Seit] AS [Pl_Familienstand_Seit]");
				sb.Append(",Inserted.[Rel_Id] AS [Rel_Id]");
				sb.Append(",Inserted.[ddGueltigAb] AS [ddGueltigAb]");
				sb.Append(",Inserted.[Pl_UStSollversteuerung] AS [Pl_UStSollversteuerung]");
				sb.Append(",Inserted.[Pl_DebitorenNr] AS [Pl_DebitorenNr]");
				sb.Append(",Inserted.[Pl_Bezeichnung] AS [Pl_Bezeichnung]");
				sb.Append(",Inserted.[dbDauerfrVerl] AS [dbDauerfrVerl]");
				sb.Append(",Inserted.[diFristUStVor] AS [diFristUStVor]");
				sb.Append(",Inserted.[diFristLStAnm] AS [diFristLStAnm]");
				sb.Append(",Inserted.[diPostvollmacht] AS [diPostvollmacht]");
				sb.Append(",Inserted.[Pl_Unternehmensart] AS [Pl_Unternehmensart]");
				sb.Append(",Inserted.[flBundesland] AS [flBundesland]");
				sb.Append(",Inserted.[dlLZBFirmennr] AS [dlLZBFirmennr]");
				sb.Append(",Inserted.[dcOrtGeschaeftsltg] AS [dcOrtGeschaeftsltg]");
				sb.Append(",Inserted.[dcGesetzlVertret1] AS [dcGesetzlVertret1]");
				sb.Append(",Inserted.[dcGesetzlVertret2] AS [dcGesetzlVertret2]");
				sb.Append(",Inserted.[dcOrtDesSitzes] AS [dcOrtDesSitzes]");
				sb.Append(",Inserted.[dcETIN] AS [dcETIN]");
				sb.Append(",Inserted.[dcGesellschaftszweck] AS [dcGesellschaftszweck]");
				sb.Append(",Inserted.[diUStVABeginn] AS [diUStVABeginn]");
				sb.Append(",Inserted.[ddFamStandSeit] AS [ddFamStandSeit]");
				sb.Append(",Inserted.[CreditorIdentifier] AS [CreditorIdentifier]");
				// RowVersion is again read after the write, so the caller gets the value now
				// stored for its next version check.
				sb.Append(",Inserted.[RowVersion] AS [RowVersion]");
				sb.Append(",Inserted.[dlMonatSollIstverst] AS [dlMonatSollIstverst]");
				sb.Append(",Inserted.[flRelSchluessel] AS [flRelSchluessel]");
				sb.Append(",Inserted.[KiStSatz] AS [KiStSatz]");
				// INTO @tmpTab has no column list, so values land by position as in the
				// declaration. The number of rows captured here is what the IF below tests to
				// decide whether the UPDATE wrote anything.
				sb.Append(" INTO @tmpTab ");
				// Here @Pl_Id and @RowVersion are used without a validity check, unlike the gated
				// placeholders. Their parameters are created only when valid, so both must be
				// valid on this path as well.
				sb.Append(" WHERE [dbo].[Personalie].[Pl_Id] = @Pl_Id");
				// Same version rule as the MERGE path. Stored 0x0000000000000004 with supplied
				// 0x0000000000000004 updates; stored 0x0000000000000005 with supplied
				// 0x0000000000000004 does not. A row blocked here leaves @tmpTab empty, and the
				// existence test below then stops the INSERT from running.
				sb.Append(" AND [dbo].[Personalie].[RowVersion] <= @RowVersion");
				sb.Append("; ");
				// The INSERT runs only if both counts are zero: the UPDATE captured nothing, and
				// no row with @Pl_Id exists. Three cases follow. A row that was updated gives a
				// first count of 1, so there is no insert. A row with a newer version gives 0 then
				// 1, so again there is no insert. A missing row gives 0 and 0, so the insert runs.
				sb.Append(" IF 0 = (SELECT COUNT_BIG(*) FROM @tmpTab) ");
				// Without this second test, a version-blocked update would fall through to the
				// INSERT. It would then try to create another row with the same Pl_Id.
				sb.Append(" AND 0 = (SELECT COUNT_BIG(*) FROM [dbo].[Personalie] ");
				sb.Append(" WHERE [dbo].[Personalie].[Pl_Id] = @Pl_Id");
				sb.Append(")");
				// The IF has no BEGIN ... END, so it controls only this INSERT statement. The
				// SELECT at the end runs either way. The condition's closing ")" is followed
				// directly by INSERT with no space, which T-SQL accepts because ")" ends a token.
				sb.Append("INSERT INTO [dbo].[Personalie](");
				// Reset for the INSERT column list. It starts with Pl_Id so the new row gets the
				// supplied key, and like the MERGE insert it omits RowVersion.
				bIsFirstColumn = false;
				if (poco.GetIsValidFast("Pl_Id"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[Pl_Id]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Ps_Id"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[Ps_Id]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Name"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[Pl_Name]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Vorname"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[Pl_Vorname]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Titel"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[Pl_Titel]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Art"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[Pl_Art]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Berufsbezeichnung"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[Pl_Berufsbezeichnung]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_FamilienstandId"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[Pl_FamilienstandId]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Familienstand_Seit"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[Pl_Familienstand_Seit]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Rel_Id"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[Rel_Id]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("ddGueltigAb"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[ddGueltigAb]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_UStSollversteuerung"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[Pl_UStSollversteuerung]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_DebitorenNr"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[Pl_DebitorenNr]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Bezeichnung"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[Pl_Bezeichnung]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dbDauerfrVerl"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[dbDauerfrVerl]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("diFristUStVor"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[diFristUStVor]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("diFristLStAnm"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[diFristLStAnm]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("diPostvollmacht"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[diPostvollmacht]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Unternehmensart"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[Pl_Unternehmensart]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("flBundesland"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[flBundesland]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dlLZBFirmennr"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[dlLZBFirmennr]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dcOrtGeschaeftsltg"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[dcOrtGeschaeftsltg]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dcGesetzlVertret1"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[dcGesetzlVertret1]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dcGesetzlVertret2"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[dcGesetzlVertret2]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dcOrtDesSitzes"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[dcOrtDesSitzes]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dcETIN"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[dcETIN]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dcGesellschaftszweck"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[dcGesellschaftszweck]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("diUStVABeginn"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[diUStVABeginn]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("ddFamStandSeit"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[ddFamStandSeit]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("CreditorIdentifier"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[CreditorIdentifier]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dlMonatSollIstverst"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[dlMonatSollIstverst]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("flRelSchluessel"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[flRelSchluessel]");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("KiStSatz"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("[dbo].[Personalie].[KiStSatz]");
					bIsFirstColumn = true;
				}
				// In INSERT syntax, OUTPUT sits between the column list and VALUES. Every column
				// comes from Inserted, since an insert has no earlier row to fall back on.
				sb.Append(") OUTPUT ");
				sb.Append("Inserted.[Pl_Id] AS [Pl_Id]");
				sb.Append(",Inserted.[Ps_Id] AS [Ps_Id]");
				sb.Append(",Inserted.[Pl_Name] AS [Pl_Name]");
				sb.Append(",Inserted.[Pl_Vorname] AS [Pl_Vorname]");
				sb.Append(",Inserted.[Pl_Titel] AS [Pl_Titel]");
				sb.Append(",Inserted.[Pl_Art] AS [Pl_Art]");
				sb.Append(",Inserted.[Pl_Berufsbezeichnung] AS [Pl_Berufsbezeichnung]");
				sb.Append(",Inserted.[Pl_FamilienstandId] AS [Pl_FamilienstandId]");
				sb.Append(",Inserted.[Pl_Familienstand_Seit] AS [Pl_Familienstand_Seit]");
				sb.Append(",Inserted.[Rel_Id] AS [Rel_Id]");
				sb.Append(",Inserted.[ddGueltigAb] AS [ddGueltigAb]");
				sb.Append(",Inserted.[Pl_UStSollversteuerung] AS [Pl_UStSollversteuerung]");
				sb.Append(",Inserted.[Pl_DebitorenNr] AS [Pl_DebitorenNr]");
				sb.Append(",Inserted.[Pl_Bezeichnung] AS [Pl_Bezeichnung]");
				sb.Append(",Inserted.[dbDauerfrVerl] AS [dbDauerfrVerl]");
				sb.Append(",Inserted.[diFristUStVor] AS [diFristUStVor]");
				sb.Append(",Inserted.[diFristLStAnm] AS [diFristLStAnm]");
				sb.Append(",Inserted.[diPostvollmacht] AS [diPostvollmacht]");
				sb.Append(",Inserted.[Pl_Unternehmensart] AS [Pl_Unternehmensart]");
				sb.Append(",Inserted.[flBundesland] AS [flBundesland]");
				sb.Append(",Inserted.[dlLZBFirmennr] AS [dlLZBFirmennr]");
				sb.Append(",Inserted.[dcOrtGeschaeftsltg] AS [dcOrtGeschaeftsltg]");
				sb.Append(",Inserted.[dcGesetzlVertret1] AS [dcGesetzlVertret1]");
				sb.Append(",Inserted.[dcGesetzlVertret2] AS [dcGesetzlVertret2]");
				sb.Append(",Inserted.[dcOrtDesSitzes] AS [dcOrtDesSitzes]");
				sb.Append(",Inserted.[dcETIN] AS [dcETIN]");
				sb.Append(",Inserted.[dcGesellschaftszweck] AS [dcGesellschaftszweck]");
				sb.Append(",Inserted.[diUStVABeginn] AS [diUStVABeginn]");
				sb.Append(",Inserted.[ddFamStandSeit] AS [ddFamStandSeit]");
				sb.Append(",Inserted.[CreditorIdentifier] AS [CreditorIdentifier]");
				sb.Append(",Inserted.[RowVersion] AS [RowVersion]");
				sb.Append(",Inserted.[dlMonatSollIstverst] AS [dlMonatSollIstverst]");
				sb.Append(",Inserted.[flRelSchluessel] AS [flRelSchluessel]");
				sb.Append(",Inserted.[KiStSatz] AS [KiStSatz]");
				// The inserted row is added to @tmpTab. The IF passes only when @tmpTab is empty,
				// so afterwards it holds just the new row.
				sb.Append(" INTO @tmpTab ");
				// VALUES pairs with the column list above by position. It is gated by the same
				// checks in the same order, so the two lists stay the same length.
				sb.Append("VALUES (");
				// Reset so the first placeholder gets no leading comma.
				bIsFirstColumn = false;
				if (poco.GetIsValidFast("Pl_Id"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@Pl_Id");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Ps_Id"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@Ps_Id");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Name"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@Pl_Name");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Vorname"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@Pl_Vorname");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Titel"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@Pl_Titel");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Art"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@Pl_Art");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Berufsbezeichnung"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@Pl_Berufsbezeichnung");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_FamilienstandId"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@Pl_FamilienstandId");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Familienstand_Seit"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@Pl_Familienstand_Seit");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Rel_Id"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@Rel_Id");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("ddGueltigAb"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@ddGueltigAb");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_UStSollversteuerung"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@Pl_UStSollversteuerung");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_DebitorenNr"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@Pl_DebitorenNr");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Bezeichnung"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@Pl_Bezeichnung");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dbDauerfrVerl"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@dbDauerfrVerl");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("diFristUStVor"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@diFristUStVor");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("diFristLStAnm"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@diFristLStAnm");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("diPostvollmacht"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@diPostvollmacht");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("Pl_Unternehmensart"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@Pl_Unternehmensart");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("flBundesland"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@flBundesland");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dlLZBFirmennr"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@dlLZBFirmennr");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dcOrtGeschaeftsltg"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@dcOrtGeschaeftsltg");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dcGesetzlVertret1"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@dcGesetzlVertret1");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dcGesetzlVertret2"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@dcGesetzlVertret2");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dcOrtDesSitzes"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@dcOrtDesSitzes");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dcETIN"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@dcETIN");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dcGesellschaftszweck"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@dcGesellschaftszweck");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("diUStVABeginn"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@diUStVABeginn");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("ddFamStandSeit"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@ddFamStandSeit");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("CreditorIdentifier"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@CreditorIdentifier");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("dlMonatSollIstverst"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@dlMonatSollIstverst");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("flRelSchluessel"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@flRelSchluessel");
					bIsFirstColumn = true;
				}
				if (poco.GetIsValidFast("KiStSatz"))
				{
					sb.Append(bIsFirstColumn ? ", " : "");
					sb.Append("@KiStSatz");
					bIsFirstColumn = true;
				}
				sb.Append("); ");
				// Both branches end with the same SELECT. The caller reads the outcome the same
				// way whichever statement form ran, and gets an empty set when the version test
				// blocked the write.
				sb.Append("SELECT * FROM @tmpTab;");
			}
			// Parameters are built after the SQL text, gated by the same GetIsValidFast calls, so
			// each gated placeholder has exactly one parameter of the same name. Each call passes
			// a name, a DbType, a size, and two byte values that follow the column's precision and
			// scale: 10 and 0 for int, 9 and 2 for decimal(9,2). This method assigns no parameter
			// values.
			global::System.Collections.Generic.List<global::System.Data.Common.DbParameter> parameters = new global::System.Collections.Generic.List<global::System.Data.Common.DbParameter>();
			// This is the same test the SQL lists use. A column not valid on the poco gets neither
			// a placeholder nor a parameter.
			if (poco.GetIsValidFast("Pl_Id"))
			{
				// Int32 with size 4 and precision 10 matches int: four bytes, and its largest
				// value, 2147483647, has ten digits. Every int column below uses the same three
				// numbers.
				parameters.Add(connection.CreateParameter("@Pl_Id", global::System.Data.DbType.Int32, 4, (byte)10, (byte)0));
			}
			if (poco.GetIsValidFast("Ps_Id"))
			{
				parameters.Add(connection.CreateParameter("@Ps_Id", global::System.Data.DbType.Int32, 4, (byte)10, (byte)0));
			}
			if (poco.GetIsValidFast("Pl_Name"))
			{
				// String parameters take the column's character length as their size, 50 here for
				// nvarchar(50). Precision and scale do not apply to text and are passed as 0.
				parameters.Add(connection.CreateParameter("@Pl_Name", global::System.Data.DbType.String, 50, (byte)0, (byte)0));
			}
			if (poco.GetIsValidFast("Pl_Vorname"))
			{
				parameters.Add(connection.CreateParameter("@Pl_Vorname", global::System.Data.DbType.String, 50, (byte)0, (byte)0));
			}
			if (poco.GetIsValidFast("Pl_Titel"))
			{
				parameters.Add(connection.CreateParameter("@Pl_Titel", global::System.Data.DbType.String, 50, (byte)0, (byte)0));
			}
			if (poco.GetIsValidFast("Pl_Art"))
			{
				// Int16 with size 2 and precision 5 matches smallint: two bytes, and its largest
				// value, 32767, has five digits.
				parameters.Add(connection.CreateParameter("@Pl_Art", global::System.Data.DbType.Int16, 2, (byte)5, (byte)0));
			}
			if (poco.GetIsValidFast("Pl_Berufsbezeichnung"))
			{
				parameters.Add(connection.CreateParameter("@Pl_Berufsbezeichnung", global::System.Data.DbType.String, 50, (byte)0, (byte)0));
			}
			if (poco.GetIsValidFast("Pl_FamilienstandId"))
			{
				parameters.Add(connection.CreateParameter("@Pl_FamilienstandId", global::System.Data.DbType.Int32, 4, (byte)10, (byte)0));
			}
			if (poco.GetIsValidFast("Pl_Familienstand_Seit"))
			{
				// Size 10 follows this column's nvarchar(10), the shortest text column in the
				// declaration.
				parameters.Add(connection.CreateParameter("@Pl_Familienstand_Seit", global::System.Data.DbType.String, 10, (byte)0, (byte)0));
			}
			if (poco.GetIsValidFast("Rel_Id"))
			{
				parameters.Add(connection.CreateParameter("@Rel_Id", global::System.Data.DbType.Int32, 4, (byte)10, (byte)0));
			}
			if (poco.GetIsValidFast("ddGueltigAb"))
			{
				// DateTime with size 8, precision 23 and scale 3 matches SQL Server datetime. It
				// takes eight bytes, and its text form yyyy-mm-dd hh:mm:ss.fff is 23 characters
				// long with three fractional second digits. ddFamStandSeit uses the same three
				// numbers.
				parameters.Add(connection.CreateParameter("@ddGueltigAb", global::System.Data.DbType.DateTime, 8, (byte)23, (byte)3));
			}
			if (poco.GetIsValidFast("Pl_UStSollversteuerung"))
			{
				parameters.Add(connection.CreateParameter("@Pl_UStSollversteuerung", global::System.Data.DbType.Int16, 2, (byte)5, (byte)0));
			}
			if (poco.GetIsValidFast("Pl_DebitorenNr"))
			{
				parameters.Add(connection.CreateParameter("@Pl_DebitorenNr", global::System.Data.DbType.Int32, 4, (byte)10, (byte)0));
			}
			if (poco.GetIsValidFast("Pl_Bezeichnung"))
			{
				// Size 100 matches nvarchar(100). Pl_Unternehmensart, dcOrtGeschaeftsltg, both
				// dcGesetzlVertret columns, dcOrtDesSitzes and dcGesellschaftszweck use the same
				// size.
				parameters.Add(connection.CreateParameter("@Pl_Bezeichnung", global::System.Data.DbType.String, 100, (byte)0, (byte)0));
			}
			if (poco.GetIsValidFast("dbDauerfrVerl"))
			{
				parameters.Add(connection.CreateParameter("@dbDauerfrVerl", global::System.Data.DbType.Int16, 2, (byte)5, (byte)0));
			}
			if (poco.GetIsValidFast("diFristUStVor"))
			{
				parameters.Add(connection.CreateParameter("@diFristUStVor", global::System.Data.DbType.Int16, 2, (byte)5, (byte)0));
			}
			if (poco.GetIsValidFast("diFristLStAnm"))
			{
				parameters.Add(connection.CreateParameter("@diFristLStAnm", global::System.Data.DbType.Int16, 2, (byte)5, (byte)0));
			}
			if (poco.GetIsValidFast("diPostvollmacht"))
			{
				parameters.Add(connection.CreateParameter("@diPostvollmacht", global::System.Data.DbType.Int16, 2, (byte)5, (byte)0));
			}
			if (poco.GetIsValidFast("Pl_Unternehmensart"))
			{
				parameters.Add(connection.CreateParameter("@Pl_Unternehmensart", global::System.Data.DbType.String, 100, (byte)0, (byte)0));
			}
			if (poco.GetIsValidFast("flBundesland"))
			{
				parameters.Add(connection.CreateParameter("@flBundesland", global::System.Data.DbType.Int32, 4, (byte)10, (byte)0));
			}
			if (poco.GetIsValidFast("dlLZBFirmennr"))
			{
				parameters.Add(connection.CreateParameter("@dlLZBFirmennr", global::System.Data.DbType.Int32, 4, (byte)10, (byte)0));
			}
			if (poco.GetIsValidFast("dcOrtGeschaeftsltg"))
			{
				parameters.Add(connection.CreateParameter("@dcOrtGeschaeftsltg", global::System.Data.DbType.String, 100, (byte)0, (byte)0));
			}
			if (poco.GetIsValidFast("dcGesetzlVertret1"))
			{
				parameters.Add(connection.CreateParameter("@dcGesetzlVertret1", global::System.Data.DbType.String, 100, (byte)0, (byte)0));
			}
			if (poco.GetIsValidFast("dcGesetzlVertret2"))
			{
				parameters.Add(connection.CreateParameter("@dcGesetzlVertret2", global::System.Data.DbType.String, 100, (byte)0, (byte)0));
			}
			if (poco.GetIsValidFast("dcOrtDesSitzes"))
			{
				parameters.Add(connection.CreateParameter("@dcOrtDesSitzes", global::System.Data.DbType.String, 100, (byte)0, (byte)0));
			}
			if (poco.GetIsValidFast("dcETIN"))
			{
				// dcETIN is declared varchar(15) in @tmpTab and gets a String parameter of size
				// 15.
				parameters.Add(connection.CreateParameter("@dcETIN", global::System.Data.DbType.String, 15, (byte)0, (byte)0));
			}
			if (poco.GetIsValidFast("dcGesellschaftszweck"))
			{
				parameters.Add(connection.CreateParameter("@dcGesellschaftszweck", global::System.Data.DbType.String, 100, (byte)0, (byte)0));
			}
			if (poco.GetIsValidFast("diUStVABeginn"))
			{
				parameters.Add(connection.CreateParameter("@diUStVABeginn", global::System.Data.DbType.Int16, 2, (byte)5, (byte)0));
			}
			if (poco.GetIsValidFast("ddFamStandSeit"))
			{
				parameters.Add(connection.CreateParameter("@ddFamStandSeit", global::System.Data.DbType.DateTime, 8, (byte)23, (byte)3));
			}
			if (poco.GetIsValidFast("CreditorIdentifier"))
			{
				// CreditorIdentifier is varchar(50), so its String parameter has size 50.
				parameters.Add(connection.CreateParameter("@CreditorIdentifier", global::System.Data.DbType.String, 50, (byte)0, (byte)0));
			}
			if (poco.GetIsValidFast("RowVersion"))
			{
				// Binary with size 8 matches the binary(8) RowVersion column in @tmpTab. This
				// parameter feeds the version comparison in both branches and is never written to
				// the table.
				parameters.Add(connection.CreateParameter("@RowVersion", global::System.Data.DbType.Binary, 8, (byte)0, (byte)0));
			}
			if (poco.GetIsValidFast("dlMonatSollIstverst"))
			{
				parameters.Add(connection.CreateParameter("@dlMonatSollIstverst", global::System.Data.DbType.Int32, 4, (byte)10, (byte)0));
			}
			if (poco.GetIsValidFast("flRelSchluessel"))
			{
				parameters.Add(connection.CreateParameter("@flRelSchluessel", global::System.Data.DbType.Int32, 4, (byte)10, (byte)0));
			}
			if (poco.GetIsValidFast("KiStSatz"))
			{
				// Decimal with size 5, precision 9 and scale 2 mirrors decimal(9,2), which SQL
				// Server stores in five bytes. A value like 8.50 fits. 10000000.00 needs eight
				// integer digits and exceeds precision 9.
				parameters.Add(connection.CreateParameter("@KiStSatz", global::System.Data.DbType.Decimal, 5, (byte)9, (byte)2));
			}
			// The finished text and the parameter array go to the connection's command factory as
			// CommandType.Text. The command is returned without running, so executing it and
			// reading the SELECT from @tmpTab is left to the caller.
			return connection.CreateCommand(
				sb.ToString(), global::System.Data.CommandType.Text, parameters.ToArray() );
		}
	}
}
