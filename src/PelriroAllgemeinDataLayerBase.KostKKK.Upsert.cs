/*
 * Builds one parameterized T-SQL batch that saves a single KostKKK row as an insert-or-update
 * keyed on KKk_Id and returns the stored row. Each SQL fragment and each parameter is emitted only
 * for columns whose poco.GetIsValidFast check passes, so the statement text and the parameter list
 * follow the same guards and must be changed together. The batch first declares the @tmpTab table
 * variable. It then runs either one MERGE or, below major version 10, an UPDATE followed by a
 * conditional INSERT; both paths write their OUTPUT rows into @tmpTab and end by selecting from
 * it. An existing row is overwritten only when its RowVersion is not greater than the one sent, so
 * a stale write yields an empty result set instead of a change.
 */
using System;
using System.Text;
using System.Data.Common;
using System.Collections.Generic;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Shared.Core.SharedFunctions;
using Daltetec.Pelriro.Server.Core.DataLayerInterfaces.Allgemein;

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
	/// <summary>
	/// Class PelriroAllgemeinDataLayerBase.
	/// </summary>
	public abstract partial class PelriroAllgemeinDataLayerBase
	{
		/// <summary>
		/// Returns an unexecuted text command built from the poco; the poco is only asked which
		/// columns are valid, and no column value is read here. KKk_Id and RowVersion are
		/// referenced without a guard in the match logic of both branches (the ON and WHEN MATCHED
		/// clauses, or the UPDATE WHERE and the existence check), so both are expected to be valid
		/// on the poco.
		/// </summary>
		private static IDatabaseCommand CreateInsertOrUpdateCommand(IDatabaseConnection connection, Shared.Core.Allgemein.KostKKKPoco poco)
		{
			StringBuilder sb = new StringBuilder();
			// Set to true once a list item has been appended, so later items get a leading comma;
			// it is reset to false before each new list (SET, INSERT columns, VALUES).
			bool IsFirst = false;
			//dim a temp table with all column types
			sb.Append("DECLARE @tmpTab table(");
			// These 17 columns must keep the same order and count as every OUTPUT list below,
			// because OUTPUT ... INTO without a column list fills @tmpTab by position. The types
			// mirror the parameter declarations at the end, e.g. nvarchar(255) for KKk_Bez and a
			// size of 255 for @KKk_Bez.
			sb.Append("[KKk_Id] int");
			sb.Append(",[Ps_Id] int");
			sb.Append(",[KKk_DiffKostId] int");
			sb.Append(",[KKk_Bez] nvarchar(255)");
			sb.Append(",[KKk_Kurz] nvarchar(20)");
			sb.Append(",[KKk_Sort] int");
			sb.Append(",[KKk_Eing] int");
			sb.Append(",[KKk_Maske] nvarchar(20)");
			sb.Append(",[KKk_KsNrvon] nvarchar(16)");
			sb.Append(",[KKk_KsNrbis] nvarchar(16)");
			sb.Append(",[KKk_Sperre] int");
			sb.Append(",[KKk_KzMenge] int");
			sb.Append(",[KKk_KzVerarb] int");
			sb.Append(",[KKk_Datum] datetime");
			sb.Append(",[KKk_Mitarb] int");
			sb.Append(",[IDKostAufbau] int");
			// RowVersion is returned as binary(8), the same width as the @RowVersion parameter it
			// is compared against.
			sb.Append(",[RowVersion] binary(8)");
			//end temp table
			sb.Append("); ");
			// Chooses the statement form from the major version the connection reports: 10 or
			// higher gets a single MERGE, and anything lower gets the UPDATE-then-INSERT sequence
			// in the else branch, which returns the same shape of result.
			if (connection.GetDatabaseVersion().Major >= 10)
			{
				sb.Append("MERGE [dbo].[KostKKK] ");
				// The source is a one-row SELECT without FROM, built only from the valid
				// parameters. Each column is aliased to the target column name so ON, SET and
				// OUTPUT can refer to source.[name]. Example: with only KKk_Id, KKk_Bez and
				// RowVersion valid, it reads SELECT @KKk_Id AS [KKk_Id], @KKk_Bez AS [KKk_Bez],
				// @RowVersion AS [RowVersion].
				sb.Append("USING (SELECT ");
				if (poco.GetIsValidFast("KKk_Id")) { sb.Append(IsFirst ? ", " : ""); sb.Append("@KKk_Id AS [KKk_Id]"); IsFirst = true; }
				if (poco.GetIsValidFast("Ps_Id")) { sb.Append(IsFirst ? ", " : ""); sb.Append("@Ps_Id AS [Ps_Id]"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_DiffKostId")) { sb.Append(IsFirst ? ", " : ""); sb.Append("@KKk_DiffKostId AS [KKk_DiffKostId]"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Bez")) { sb.Append(IsFirst ? ", " : ""); sb.Append("@KKk_Bez AS [KKk_Bez]"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Kurz")) { sb.Append(IsFirst ? ", " : ""); sb.Append("@KKk_Kurz AS [KKk_Kurz]"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Sort")) { sb.Append(IsFirst ? ", " : ""); sb.Append("@KKk_Sort AS [KKk_Sort]"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Eing")) { sb.Append(IsFirst ? ", " : ""); sb.Append("@KKk_Eing AS [KKk_Eing]"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Maske")) { sb.Append(IsFirst ? ", " : ""); sb.Append("@KKk_Maske AS [KKk_Maske]"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_KsNrvon")) { sb.Append(IsFirst ? ", " : ""); sb.Append("@KKk_KsNrvon AS [KKk_KsNrvon]"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_KsNrbis")) { sb.Append(IsFirst ? ", " : ""); sb.Append("@KKk_KsNrbis AS [KKk_KsNrbis]"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Sperre")) { sb.Append(IsFirst ? ", " : ""); sb.Append("@KKk_Sperre AS [KKk_Sperre]"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_KzMenge")) { sb.Append(IsFirst ? ", " : ""); sb.Append("@KKk_KzMenge AS [KKk_KzMenge]"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_KzVerarb")) { sb.Append(IsFirst ? ", " : ""); sb.Append("@KKk_KzVerarb AS [KKk_KzVerarb]"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Datum")) { sb.Append(IsFirst ? ", " : ""); sb.Append("@KKk_Datum AS [KKk_Datum]"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Mitarb")) { sb.Append(IsFirst ? ", " : ""); sb.Append("@KKk_Mitarb AS [KKk_Mitarb]"); IsFirst = true; }
				if (poco.GetIsValidFast("IDKostAufbau")) { sb.Append(IsFirst ? ", " : ""); sb.Append("@IDKostAufbau AS [IDKostAufbau]"); IsFirst = true; }
				if (poco.GetIsValidFast("RowVersion")) { sb.Append(IsFirst ? ", " : ""); sb.Append("@RowVersion AS [RowVersion]"); IsFirst = true; }
				sb.Append(") [source] ");
				// Rows are matched on KKk_Id alone, which is why KKk_Id never appears in the
				// UPDATE SET list below.
				sb.Append(" ON [dbo].[KostKKK].[KKk_Id] = [source].[KKk_Id]");
				// A matched row is updated only when its stored RowVersion is less than or equal
				// to the sent one. Example: if the stored value is larger than the sent value, the
				// test fails, MERGE takes no action for that row, OUTPUT writes nothing and the
				// final SELECT returns zero rows.
				sb.Append(" WHEN MATCHED AND [dbo].[KostKKK].[RowVersion] <= source.[RowVersion]");
				sb.Append(" THEN UPDATE SET ");
				// Reset so the first SET assignment gets no leading comma.
				IsFirst = false;
				// Only valid non-key columns are assigned; RowVersion is used in the match
				// condition and is neither set here nor inserted below.
				if (poco.GetIsValidFast("Ps_Id")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[Ps_Id] = source.[Ps_Id]"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_DiffKostId")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[KKk_DiffKostId] = source.[KKk_DiffKostId]"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Bez")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[KKk_Bez] = source.[KKk_Bez]"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Kurz")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[KKk_Kurz] = source.[KKk_Kurz]"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Sort")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[KKk_Sort] = source.[KKk_Sort]"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Eing")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[KKk_Eing] = source.[KKk_Eing]"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Maske")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[KKk_Maske] = source.[KKk_Maske]"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_KsNrvon")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[KKk_KsNrvon] = source.[KKk_KsNrvon]"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_KsNrbis")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[KKk_KsNrbis] = source.[KKk_KsNrbis]"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Sperre")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[KKk_Sperre] = source.[KKk_Sperre]"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_KzMenge")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[KKk_KzMenge] = source.[KKk_KzMenge]"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_KzVerarb")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[KKk_KzVerarb] = source.[KKk_KzVerarb]"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Datum")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[KKk_Datum] = source.[KKk_Datum]"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Mitarb")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[KKk_Mitarb] = source.[KKk_Mitarb]"); IsFirst = true; }
				if (poco.GetIsValidFast("IDKostAufbau")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[IDKostAufbau] = source.[IDKostAufbau]"); IsFirst = true; }
				// The insert column list and the VALUES list come from the same sequence of
				// GetIsValidFast checks, so the Nth column pairs with the Nth parameter;
				// reordering one without the other would shift values into the wrong columns.
				sb.Append(" WHEN NOT MATCHED THEN INSERT(");
				IsFirst = false;
				if (poco.GetIsValidFast("KKk_Id")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[KKk_Id]"); IsFirst = true; }
				if (poco.GetIsValidFast("Ps_Id")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[Ps_Id]"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_DiffKostId")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[KKk_DiffKostId]"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Bez")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[KKk_Bez]"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Kurz")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[KKk_Kurz]"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Sort")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[KKk_Sort]"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Eing")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[KKk_Eing]"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Maske")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[KKk_Maske]"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_KsNrvon")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[KKk_KsNrvon]"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_KsNrbis")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[KKk_KsNrbis]"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Sperre")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[KKk_Sperre]"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_KzMenge")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[KKk_KzMenge]"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_KzVerarb")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[KKk_KzVerarb]"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Datum")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[KKk_Datum]"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Mitarb")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[KKk_Mitarb]"); IsFirst = true; }
				if (poco.GetIsValidFast("IDKostAufbau")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[IDKostAufbau]"); IsFirst = true; }
				// VALUES uses the @ parameters directly instead of the source columns; both hold
				// the same values, since the source is built from those parameters.
				sb.Append(") VALUES (");
				IsFirst = false;
				if (poco.GetIsValidFast("KKk_Id")) { sb.Append(IsFirst ? ", " : ""); sb.Append("@KKk_Id"); IsFirst = true; }
				if (poco.GetIsValidFast("Ps_Id")) { sb.Append(IsFirst ? ", " : ""); sb.Append("@Ps_Id"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_DiffKostId")) { sb.Append(IsFirst ? ", " : ""); sb.Append("@KKk_DiffKostId"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Bez")) { sb.Append(IsFirst ? ", " : ""); sb.Append("@KKk_Bez"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Kurz")) { sb.Append(IsFirst ? ", " : ""); sb.Append("@KKk_Kurz"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Sort")) { sb.Append(IsFirst ? ", " : ""); sb.Append("@KKk_Sort"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Eing")) { sb.Append(IsFirst ? ", " : ""); sb.Append("@KKk_Eing"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Maske")) { sb.Append(IsFirst ? ", " : ""); sb.Append("@KKk_Maske"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_KsNrvon")) { sb.Append(IsFirst ? ", " : ""); sb.Append("@KKk_KsNrvon"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_KsNrbis")) { sb.Append(IsFirst ? ", " : ""); sb.Append("@KKk_KsNrbis"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Sperre")) { sb.Append(IsFirst ? ", " : ""); sb.Append("@KKk_Sperre"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_KzMenge")) { sb.Append(IsFirst ? ", " : ""); sb.Append("@KKk_KzMenge"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_KzVerarb")) { sb.Append(IsFirst ? ", " : ""); sb.Append("@KKk_KzVerarb"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Datum")) { sb.Append(IsFirst ? ", " : ""); sb.Append("@KKk_Datum"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Mitarb")) { sb.Append(IsFirst ? ", " : ""); sb.Append("@KKk_Mitarb"); IsFirst = true; }
				if (poco.GetIsValidFast("IDKostAufbau")) { sb.Append(IsFirst ? ", " : ""); sb.Append("@IDKostAufbau"); IsFirst = true; }
				// OUTPUT fires for whichever action MERGE took, insert or update, and captures the
				// resulting row; a match that fails the RowVersion test produces no output row.
				sb.Append(") OUTPUT ");
				// On an update both Inserted and Deleted are filled and COALESCE picks the new
				// value. On an insert only Inserted is filled. Nullable columns are read from
				// Inserted alone, so a column updated to NULL reports NULL.
				sb.Append("COALESCE(Inserted.[KKk_Id], Deleted.[KKk_Id]) AS [KKk_Id]");
				sb.Append(",COALESCE(Inserted.[Ps_Id], Deleted.[Ps_Id]) AS [Ps_Id]");
				// Columns outside the COALESCE set come straight from Inserted, which on an update
				// holds the whole row after the change, including columns absent from the SET
				// list.
				sb.Append(",Inserted.[KKk_DiffKostId] AS [KKk_DiffKostId]");
				sb.Append(",Inserted.[KKk_Bez] AS [KKk_Bez]");
				sb.Append(",COALESCE(Inserted.[KKk_Kurz], Deleted.[KKk_Kurz]) AS [KKk_Kurz]");
				sb.Append(",COALESCE(Inserted.[KKk_Sort], Deleted.[KKk_Sort]) AS [KKk_Sort]");
				sb.Append(",Inserted.[KKk_Eing] AS [KKk_Eing]");
				sb.Append(",Inserted.[KKk_Maske] AS [KKk_Maske]");
				sb.Append(",Inserted.[KKk_KsNrvon] AS [KKk_KsNrvon]");
				sb.Append(",Inserted.[KKk_KsNrbis] AS [KKk_KsNrbis]");
				sb.Append(",Inserted.[KKk_Sperre] AS [KKk_Sperre]");
				sb.Append(",Inserted.[KKk_KzMenge] AS [KKk_KzMenge]");
				sb.Append(",Inserted.[KKk_KzVerarb] AS [KKk_KzVerarb]");
				sb.Append(",Inserted.[KKk_Datum] AS [KKk_Datum]");
				sb.Append(",Inserted.[KKk_Mitarb] AS [KKk_Mitarb]");
				sb.Append(",Inserted.[IDKostAufbau] AS [IDKostAufbau]");
				sb.Append(",COALESCE(Inserted.[RowVersion], Deleted.[RowVersion]) AS [RowVersion]");
				// A MERGE statement must be ended by a semicolon in T-SQL, so this terminator is
				// required before the SELECT that follows.
				sb.Append(" INTO @tmpTab; ");
				// Returns the rows the MERGE inserted or updated, and no rows when the RowVersion
				// test kept a matched row unchanged.
				sb.Append("SELECT * FROM @tmpTab; ");
			}
			else
			{
				// Fallback path: first try to update an existing row and capture its new state in
				// @tmpTab, then insert only if no update happened and no row with this KKk_Id
				// exists.
				sb.Append(" UPDATE [dbo].[KostKKK] SET ");
				IsFirst = false;
				// SET entries are qualified with the table name and take parameters directly; as
				// in the MERGE branch, KKk_Id and RowVersion are never assigned.
				if (poco.GetIsValidFast("Ps_Id")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[dbo].[KostKKK].[Ps_Id] = @Ps_Id"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_DiffKostId")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[dbo].[KostKKK].[KKk_DiffKostId] = @KKk_DiffKostId"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Bez")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[dbo].[KostKKK].[KKk_Bez] = @KKk_Bez"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Kurz")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[dbo].[KostKKK].[KKk_Kurz] = @KKk_Kurz"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Sort")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[dbo].[KostKKK].[KKk_Sort] = @KKk_Sort"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Eing")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[dbo].[KostKKK].[KKk_Eing] = @KKk_Eing"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Maske")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[dbo].[KostKKK].[KKk_Maske] = @KKk_Maske"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_KsNrvon")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[dbo].[KostKKK].[KKk_KsNrvon] = @KKk_KsNrvon"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_KsNrbis")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[dbo].[KostKKK].[KKk_KsNrbis] = @KKk_KsNrbis"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Sperre")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[dbo].[KostKKK].[KKk_Sperre] = @KKk_Sperre"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_KzMenge")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[dbo].[KostKKK].[KKk_KzMenge] = @KKk_KzMenge"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_KzVerarb")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[dbo].[KostKKK].[KKk_KzVerarb] = @KKk_KzVerarb"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Datum")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[dbo].[KostKKK].[KKk_Datum] = @KKk_Datum"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Mitarb")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[dbo].[KostKKK].[KKk_Mitarb] = @KKk_Mitarb"); IsFirst = true; }
				if (poco.GetIsValidFast("IDKostAufbau")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[dbo].[KostKKK].[IDKostAufbau] = @IDKostAufbau"); IsFirst = true; }
				// In an UPDATE the OUTPUT clause sits between SET and WHERE. Inserted holds the
				// whole row after the update, so all 17 columns are written to @tmpTab in
				// table-variable order.
				sb.Append(" OUTPUT ");
				sb.Append("Inserted.[KKk_Id] AS [KKk_Id]");
				sb.Append(",Inserted.[Ps_Id] AS [Ps_Id]");
				sb.Append(",Inserted.[KKk_DiffKostId] AS [KKk_DiffKostId]");
				sb.Append(",Inserted.[KKk_Bez] AS [KKk_Bez]");
				sb.Append(",Inserted.[KKk_Kurz] AS [KKk_Kurz]");
				sb.Append(",Inserted.[KKk_Sort] AS [KKk_Sort]");
				sb.Append(",Inserted.[KKk_Eing] AS [KKk_Eing]");
				sb.Append(",Inserted.[KKk_Maske] AS [KKk_Maske]");
				sb.Append(",Inserted.[KKk_KsNrvon] AS [KKk_KsNrvon]");
				sb.Append(",Inserted.[KKk_KsNrbis] AS [KKk_KsNrbis]");
				sb.Append(",Inserted.[KKk_Sperre] AS [KKk_Sperre]");
				sb.Append(",Inserted.[KKk_KzMenge] AS [KKk_KzMenge]");
				sb.Append(",Inserted.[KKk_KzVerarb] AS [KKk_KzVerarb]");
				sb.Append(",Inserted.[KKk_Datum] AS [KKk_Datum]");
				sb.Append(",Inserted.[KKk_Mitarb] AS [KKk_Mitarb]");
				sb.Append(",Inserted.[IDKostAufbau] AS [IDKostAufbau]");
				sb.Append(",Inserted.[RowVersion] AS [RowVersion]");
				sb.Append(" INTO @tmpTab ");

				// Same rule as the MERGE branch: the row is changed only when its stored
				// RowVersion is not greater than @RowVersion.
				sb.Append(" WHERE [dbo].[KostKKK].[KKk_Id] = @KKk_Id");
				sb.Append(" AND [dbo].[KostKKK].[RowVersion] <= @RowVersion");
				sb.Append("; ");

				// Three outcomes, traced. The update hit a row, so @tmpTab has a row and the
				// INSERT is skipped. No row with @KKk_Id exists, so both counts are 0 and the
				// INSERT runs. A row exists but its RowVersion is newer, so @tmpTab is empty yet
				// the second count is 1, nothing is inserted and the SELECT returns no rows.
				sb.Append(" IF 0 = (SELECT COUNT_BIG(*) FROM @tmpTab) ");
				// Without this second test, a rejected update (empty @tmpTab) would fall through
				// to the INSERT with a KKk_Id that already exists.
				sb.Append(" AND 0 = (SELECT COUNT_BIG(*) FROM [dbo].[KostKKK] ");
				sb.Append(" WHERE [dbo].[KostKKK].[KKk_Id] = @KKk_Id");
				// The IF condition closes here and guards only the single INSERT statement that
				// follows, because no BEGIN/END block is emitted.
				sb.Append(")");
				sb.Append("INSERT INTO [dbo].[KostKKK](");
				// Uses the same column guards and order as the VALUES list at the end, so each
				// column pairs with its parameter.
				IsFirst = false;
				if (poco.GetIsValidFast("KKk_Id")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[dbo].[KostKKK].[KKk_Id]"); IsFirst = true; }
				if (poco.GetIsValidFast("Ps_Id")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[dbo].[KostKKK].[Ps_Id]"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_DiffKostId")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[dbo].[KostKKK].[KKk_DiffKostId]"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Bez")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[dbo].[KostKKK].[KKk_Bez]"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Kurz")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[dbo].[KostKKK].[KKk_Kurz]"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Sort")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[dbo].[KostKKK].[KKk_Sort]"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Eing")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[dbo].[KostKKK].[KKk_Eing]"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Maske")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[dbo].[KostKKK].[KKk_Maske]"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_KsNrvon")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[dbo].[KostKKK].[KKk_KsNrvon]"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_KsNrbis")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[dbo].[KostKKK].[KKk_KsNrbis]"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Sperre")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[dbo].[KostKKK].[KKk_Sperre]"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_KzMenge")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[dbo].[KostKKK].[KKk_KzMenge]"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_KzVerarb")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[dbo].[KostKKK].[KKk_KzVerarb]"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Datum")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[dbo].[KostKKK].[KKk_Datum]"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Mitarb")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[dbo].[KostKKK].[KKk_Mitarb]"); IsFirst = true; }
				if (poco.GetIsValidFast("IDKostAufbau")) { sb.Append(IsFirst ? ", " : ""); sb.Append("[dbo].[KostKKK].[IDKostAufbau]"); IsFirst = true; }
				// For INSERT the OUTPUT clause goes after the column list and before VALUES. It
				// writes the new row into the same @tmpTab the UPDATE used, which is empty at this
				// point because the IF lets the insert run only then.
				sb.Append(") OUTPUT ");
				sb.Append("Inserted.[KKk_Id] AS [KKk_Id]");
				sb.Append(",Inserted.[Ps_Id] AS [Ps_Id]");
				sb.Append(",Inserted.[KKk_DiffKostId] AS [KKk_DiffKostId]");
				sb.Append(",Inserted.[KKk_Bez] AS [KKk_Bez]");
				sb.Append(",Inserted.[KKk_Kurz] AS [KKk_Kurz]");
				sb.Append(",Inserted.[KKk_Sort] AS [KKk_Sort]");
				sb.Append(",Inserted.[KKk_Eing] AS [KKk_Eing]");
				sb.Append(",Inserted.[KKk_Maske] AS [KKk_Maske]");
				sb.Append(",Inserted.[KKk_KsNrvon] AS [KKk_KsNrvon]");
				sb.Append(",Inserted.[KKk_KsNrbis] AS [KKk_KsNrbis]");
				sb.Append(",Inserted.[KKk_Sperre] AS [KKk_Sperre]");
				sb.Append(",Inserted.[KKk_KzMenge] AS [KKk_KzMenge]");
				sb.Append(",Inserted.[KKk_KzVerarb] AS [KKk_KzVerarb]");
				sb.Append(",Inserted.[KKk_Datum] AS [KKk_Datum]");
				sb.Append(",Inserted.[KKk_Mitarb] AS [KKk_Mitarb]");
				sb.Append(",Inserted.[IDKostAufbau] AS [IDKostAufbau]");
				sb.Append(",Inserted.[RowVersion] AS [RowVersion]");
				sb.Append(" INTO @tmpTab ");
				sb.Append("VALUES (");
				// Reset so the first value gets no leading comma.
				IsFirst = false;
				if (poco.GetIsValidFast("KKk_Id")) { sb.Append(IsFirst ? ", " : ""); sb.Append("@KKk_Id"); IsFirst = true; }
				if (poco.GetIsValidFast("Ps_Id")) { sb.Append(IsFirst ? ", " : ""); sb.Append("@Ps_Id"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_DiffKostId")) { sb.Append(IsFirst ? ", " : ""); sb.Append("@KKk_DiffKostId"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Bez")) { sb.Append(IsFirst ? ", " : ""); sb.Append("@KKk_Bez"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Kurz")) { sb.Append(IsFirst ? ", " : ""); sb.Append("@KKk_Kurz"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Sort")) { sb.Append(IsFirst ? ", " : ""); sb.Append("@KKk_Sort"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Eing")) { sb.Append(IsFirst ? ", " : ""); sb.Append("@KKk_Eing"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Maske")) { sb.Append(IsFirst ? ", " : ""); sb.Append("@KKk_Maske"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_KsNrvon")) { sb.Append(IsFirst ? ", " : ""); sb.Append("@KKk_KsNrvon"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_KsNrbis")) { sb.Append(IsFirst ? ", " : ""); sb.Append("@KKk_KsNrbis"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Sperre")) { sb.Append(IsFirst ? ", " : ""); sb.Append("@KKk_Sperre"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_KzMenge")) { sb.Append(IsFirst ? ", " : ""); sb.Append("@KKk_KzMenge"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_KzVerarb")) { sb.Append(IsFirst ? ", " : ""); sb.Append("@KKk_KzVerarb"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Datum")) { sb.Append(IsFirst ? ", " : ""); sb.Append("@KKk_Datum"); IsFirst = true; }
				if (poco.GetIsValidFast("KKk_Mitarb")) { sb.Append(IsFirst ? ", " : ""); sb.Append("@KKk_Mitarb"); IsFirst = true; }
				if (poco.GetIsValidFast("IDKostAufbau")) { sb.Append(IsFirst ? ", " : ""); sb.Append("@IDKostAufbau"); IsFirst = true; }
				sb.Append("); ");

				// Reads back whichever statement filled @tmpTab, giving the same result shape as
				// the MERGE branch.
				sb.Append("SELECT * FROM @tmpTab;");
			}

			// Parameters are added under the same GetIsValidFast checks used in the SQL, so each
			// guarded @name in the text has exactly one matching parameter, and none is added for
			// a name the text leaves out.
			List<DbParameter> parameters = new List<DbParameter>();
			// Only the name, DbType and sizing numbers are passed. The numbers follow the @tmpTab
			// column types, e.g. 255 for nvarchar(255) KKk_Bez and 16 for the two KsNr columns.
			if (poco.GetIsValidFast("KKk_Id")) parameters.Add(connection.CreateParameter("@KKk_Id", System.Data.DbType.Int32, 4, 10, 0));
			if (poco.GetIsValidFast("Ps_Id")) parameters.Add(connection.CreateParameter("@Ps_Id", System.Data.DbType.Int32, 4, 10, 0));
			if (poco.GetIsValidFast("KKk_DiffKostId")) parameters.Add(connection.CreateParameter("@KKk_DiffKostId", System.Data.DbType.Int32, 4, 10, 0));
			if (poco.GetIsValidFast("KKk_Bez")) parameters.Add(connection.CreateParameter("@KKk_Bez", System.Data.DbType.String, 255, 0, 0));
			if (poco.GetIsValidFast("KKk_Kurz")) parameters.Add(connection.CreateParameter("@KKk_Kurz", System.Data.DbType.String, 20, 0, 0));
			if (poco.GetIsValidFast("KKk_Sort")) parameters.Add(connection.CreateParameter("@KKk_Sort", System.Data.DbType.Int32, 4, 10, 0));
			if (poco.GetIsValidFast("KKk_Eing")) parameters.Add(connection.CreateParameter("@KKk_Eing", System.Data.DbType.Int32, 4, 10, 0));
			if (poco.GetIsValidFast("KKk_Maske")) parameters.Add(connection.CreateParameter("@KKk_Maske", System.Data.DbType.String, 20, 0, 0));
			if (poco.GetIsValidFast("KKk_KsNrvon")) parameters.Add(connection.CreateParameter("@KKk_KsNrvon", System.Data.DbType.String, 16, 0, 0));
			if (poco.GetIsValidFast("KKk_KsNrbis")) parameters.Add(connection.CreateParameter("@KKk_KsNrbis", System.Data.DbType.String, 16, 0, 0));
			if (poco.GetIsValidFast("KKk_Sperre")) parameters.Add(connection.CreateParameter("@KKk_Sperre", System.Data.DbType.Int32, 4, 10, 0));
			if (poco.GetIsValidFast("KKk_KzMenge")) parameters.Add(connection.CreateParameter("@KKk_KzMenge", System.Data.DbType.Int32, 4, 10, 0));
			if (poco.GetIsValidFast("KKk_KzVerarb")) parameters.Add(connection.CreateParameter("@KKk_KzVerarb", System.Data.DbType.Int32, 4, 10, 0));
			// DateTime matches the datetime column in @tmpTab; this is the only parameter here
			// whose last numeric argument is non-zero.
			if (poco.GetIsValidFast("KKk_Datum")) parameters.Add(connection.CreateParameter("@KKk_Datum", System.Data.DbType.DateTime, 8, 23, 3));
			if (poco.GetIsValidFast("KKk_Mitarb")) parameters.Add(connection.CreateParameter("@KKk_Mitarb", System.Data.DbType.Int32, 4, 10, 0));
			if (poco.GetIsValidFast("IDKostAufbau")) parameters.Add(connection.CreateParameter("@IDKostAufbau", System.Data.DbType.Int32, 4, 10, 0));
			// RowVersion is sent as 8 bytes of Binary to match binary(8) in @tmpTab; its value
			// feeds both the MERGE match condition and the UPDATE WHERE.
			if (poco.GetIsValidFast("RowVersion")) parameters.Add(connection.CreateParameter("@RowVersion", System.Data.DbType.Binary, 8,0,0));
			// The text and the parameter array are passed together as a plain-text command. The
			// command is returned unexecuted; executing it and reading the final SELECT happen
			// outside this method.
			return connection.CreateCommand(sb.ToString(), System.Data.CommandType.Text, parameters.ToArray());
		}
	}
}
