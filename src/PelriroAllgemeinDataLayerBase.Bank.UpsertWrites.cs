/*
 * Writes bank rows into [dbo].[tBank] as inserts or updates, where an existing row is changed only
 * if its stored RowVersion is not greater than the one the poco carries.
 * CreateInsertOrUpdateCommand turns one poco into one SQL batch whose column lists, placeholders
 * and parameters cover only the fields GetIsValidFast accepts. It uses a MERGE when the server
 * reports major version 10 or above, and an UPDATE followed by a conditional INSERT otherwise.
 * InsertOrUpdatePreparedBank builds, prepares, fills and runs one such command per poco and yields
 * the rows read back, and the overloads without a connection open and dispose one around it.
 */
namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.Common;
	using System.Linq;
	using System.Security.Principal;

	using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
	using Daltetec.Framework.Server.Core.Infrastructure.DataAccess.Events;
	using Daltetec.Framework.Server.Core.Infrastructure.DataAccess.Utilities;

	using Daltetec.Framework.Shared.Core.SharedFunctions;
	
	using Daltetec.Pelriro.Server.Core.DataLayerInterfaces.Allgemein;
	using Daltetec.Pelriro.Shared.Core.Allgemein;

	using Microsoft.Practices.ServiceLocation;


	public abstract partial class PelriroAllgemeinDataLayerBase
	{
		#region Methods (bank - base)

		/// <summary>
		/// Builds one statement from the fields that are valid on the given poco. Only fields that
		/// pass GetIsValidFast appear in the column lists, the VALUES lists and the parameters.
		/// </summary>
		private static IDatabaseCommand CreateInsertOrUpdateCommand(IDatabaseConnection connection, BankPoco poco)
		{
			// needsAnd is a separator flag, not a SQL AND: each list starts with it false, the
			// first appended item gets no prefix and every later item gets a comma. With only
			// dcBLZ and dlAusland valid, the SET list becomes "[dcBLZ] = source.[dcBLZ],
			// [dlAusland] = source.[dlAusland]". The flag is reset to false before each new list.
			var builder = new System.Text.StringBuilder();
			var needsAnd = false;
			// @tmpTab collects what the OUTPUT clauses emit. OUTPUT ... INTO is written without a
			// column list, so the server fills the table by position: the order and types declared
			// here must match every OUTPUT list below, and a column added to one must be added to
			// all of them.
			builder.Append("DECLARE @tmpTab table(");
			builder.Append("[IdBank] int");
			builder.Append(",[dcBLZ] nvarchar(8)");
			builder.Append(",[dcBezeichnung] nvarchar(75)");
			builder.Append(",[dcKurzbezeichnung] nvarchar(30)");
			builder.Append(",[dbIstHauptstelle] smallint");
			builder.Append(",[flMitarbeiter] int");
			builder.Append(",[ddDatum] datetime");
			builder.Append(",[dcSWIFTCode] nvarchar(20)");
			builder.Append(",[dlAusland] int");
			builder.Append(",[flAnredeschluessel] int");
			builder.Append(",[dcBriefanrede] varchar(255)");
			builder.Append(",[dcAdressanrede] varchar(255)");
			builder.Append(",[RowVersion] binary(8)");
			builder.Append("); ");
			// Servers reporting major version 10 or above get one MERGE statement. Older ones get
			// an UPDATE and then an INSERT that runs only when the UPDATE touched nothing and no
			// row with the key exists. Both paths fill @tmpTab with the same columns.
			if (connection.GetDatabaseVersion().Major >= 10)
			{
				builder.Append("MERGE [dbo].[tBank] ");
				// The MERGE source is a single row built from the parameters and aliased to the
				// target column names, so the ON, SET and matched clauses can refer to
				// source.[column]. Because ON and the matched condition refer to source.[IdBank]
				// and source.[RowVersion], callers must pass pocos on which both of those fields
				// are valid.
				builder.Append("USING (SELECT ");
				if (poco.GetIsValidFast("IdBank"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("@IdBank AS [IdBank]");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dcBLZ"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("@dcBLZ AS [dcBLZ]");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dcBezeichnung"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("@dcBezeichnung AS [dcBezeichnung]");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dcKurzbezeichnung"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("@dcKurzbezeichnung AS [dcKurzbezeichnung]");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dbIstHauptstelle"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("@dbIstHauptstelle AS [dbIstHauptstelle]");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("flMitarbeiter"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("@flMitarbeiter AS [flMitarbeiter]");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("ddDatum"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("@ddDatum AS [ddDatum]");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dcSWIFTCode"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("@dcSWIFTCode AS [dcSWIFTCode]");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dlAusland"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("@dlAusland AS [dlAusland]");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("flAnredeschluessel"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("@flAnredeschluessel AS [flAnredeschluessel]");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dcBriefanrede"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("@dcBriefanrede AS [dcBriefanrede]");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dcAdressanrede"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("@dcAdressanrede AS [dcAdressanrede]");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("RowVersion"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("@RowVersion AS [RowVersion]");
					needsAnd = true;
				}
				builder.Append(") [source] ");
				builder.Append(" ON [dbo].[tBank].[IdBank] = [source].[IdBank]");
				// The update runs only when the stored RowVersion is less than or equal to the
				// poco's, compared as binary values. If the poco carries 0x0000000000000003 and
				// the stored row has since moved to 0x0000000000000005, the row is matched but no
				// action fires, nothing is output, and the caller receives an empty result.
				builder.Append(" WHEN MATCHED AND [dbo].[tBank].[RowVersion] <= source.[RowVersion]");
				builder.Append(" THEN UPDATE SET ");
				// The SET list leaves out IdBank, which is the match key, and RowVersion, which
				// the poco supplies only for the comparison above.
				needsAnd = false;
				if (poco.GetIsValidFast("dcBLZ"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("[dcBLZ] = source.[dcBLZ]");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dcBezeichnung"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("[dcBezeichnung] = source.[dcBezeichnung]");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dcKurzbezeichnung"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("[dcKurzbezeichnung] = source.[dcKurzbezeichnung]");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dbIstHauptstelle"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("[dbIstHauptstelle] = source.[dbIstHauptstelle]");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("flMitarbeiter"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("[flMitarbeiter] = source.[flMitarbeiter]");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("ddDatum"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("[ddDatum] = source.[ddDatum]");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dcSWIFTCode"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("[dcSWIFTCode] = source.[dcSWIFTCode]");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dlAusland"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("[dlAusland] = source.[dlAusland]");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("flAnredeschluessel"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("[flAnredeschluessel] = source.[flAnredeschluessel]");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dcBriefanrede"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("[dcBriefanrede] = source.[dcBriefanrede]");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dcAdressanrede"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("[dcAdressanrede] = source.[dcAdressanrede]");
					needsAnd = true;
				}
				// An unmatched IdBank inserts a new row from the valid fields, IdBank included.
				// RowVersion is not in this column list.
				builder.Append(" WHEN NOT MATCHED THEN INSERT(");
				needsAnd = false;
				if (poco.GetIsValidFast("IdBank"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("[IdBank]");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dcBLZ"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("[dcBLZ]");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dcBezeichnung"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("[dcBezeichnung]");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dcKurzbezeichnung"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("[dcKurzbezeichnung]");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dbIstHauptstelle"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("[dbIstHauptstelle]");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("flMitarbeiter"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("[flMitarbeiter]");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("ddDatum"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("[ddDatum]");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dcSWIFTCode"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("[dcSWIFTCode]");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dlAusland"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("[dlAusland]");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("flAnredeschluessel"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("[flAnredeschluessel]");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dcBriefanrede"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("[dcBriefanrede]");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dcAdressanrede"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("[dcAdressanrede]");
					needsAnd = true;
				}
				// The VALUES list is gated by the same tests, in the same order, as the column
				// list above, which keeps each placeholder aligned with its column.
				builder.Append(") VALUES (");
				needsAnd = false;
				if (poco.GetIsValidFast("IdBank"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("@IdBank");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dcBLZ"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("@dcBLZ");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dcBezeichnung"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("@dcBezeichnung");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dcKurzbezeichnung"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("@dcKurzbezeichnung");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dbIstHauptstelle"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("@dbIstHauptstelle");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("flMitarbeiter"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("@flMitarbeiter");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("ddDatum"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("@ddDatum");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dcSWIFTCode"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("@dcSWIFTCode");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dlAusland"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("@dlAusland");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("flAnredeschluessel"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("@flAnredeschluessel");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dcBriefanrede"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("@dcBriefanrede");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dcAdressanrede"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("@dcAdressanrede");
					needsAnd = true;
				}
				// The OUTPUT list names every column in @tmpTab order, whichever fields were
				// valid, so the returned row shows the stored state and not only the fields that
				// were written.
				builder.Append(") OUTPUT ");
				// Inserted holds the new values for both inserts and updates. Deleted is only a
				// fallback, so the output reflects the row as stored after the statement,
				// including the RowVersion the server assigned. Nullable columns are read from
				// Inserted alone, so a column updated to NULL reports NULL.
				builder.Append("COALESCE(Inserted.[IdBank], Deleted.[IdBank]) AS [IdBank]");
				builder.Append(",COALESCE(Inserted.[dcBLZ], Deleted.[dcBLZ]) AS [dcBLZ]");
				builder.Append(",COALESCE(Inserted.[dcBezeichnung], Deleted.[dcBezeichnung]) AS [dcBezeichnung]");
				builder.Append(",Inserted.[dcKurzbezeichnung] AS [dcKurzbezeichnung]");
				builder.Append(",Inserted.[dbIstHauptstelle] AS [dbIstHauptstelle]");
				builder.Append(",Inserted.[flMitarbeiter] AS [flMitarbeiter]");
				builder.Append(",Inserted.[ddDatum] AS [ddDatum]");
				builder.Append(",Inserted.[dcSWIFTCode] AS [dcSWIFTCode]");
				builder.Append(",COALESCE(Inserted.[dlAusland], Deleted.[dlAusland]) AS [dlAusland]");
				builder.Append(",Inserted.[flAnredeschluessel] AS [flAnredeschluessel]");
				builder.Append(",Inserted.[dcBriefanrede] AS [dcBriefanrede]");
				builder.Append(",Inserted.[dcAdressanrede] AS [dcAdressanrede]");
				builder.Append(",COALESCE(Inserted.[RowVersion], Deleted.[RowVersion]) AS [RowVersion]");
				builder.Append(" INTO @tmpTab; ");
				// Both paths end by selecting @tmpTab, so the caller reads one result set with the
				// same columns either way. It holds one row after an insert or update, and no rows
				// when a matched row failed the RowVersion check.
				builder.Append("SELECT * FROM @tmpTab; ");
			}
			else
			{
				// The fallback UPDATE changes only the row with @IdBank whose stored RowVersion is
				// less than or equal to @RowVersion. Its OUTPUT reads Inserted alone, which holds
				// the values as they stand after the update.
				builder.Append(" UPDATE [dbo].[tBank] SET ");
				needsAnd = false;
				if (poco.GetIsValidFast("dcBLZ"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("[dbo].[tBank].[dcBLZ] = @dcBLZ");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dcBezeichnung"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("[dbo].[tBank].[dcBezeichnung] = @dcBezeichnung");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dcKurzbezeichnung"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("[dbo].[tBank].[dcKurzbezeichnung] = @dcKurzbezeichnung");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dbIstHauptstelle"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("[dbo].[tBank].[dbIstHauptstelle] = @dbIstHauptstelle");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("flMitarbeiter"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("[dbo].[tBank].[flMitarbeiter] = @flMitarbeiter");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("ddDatum"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("[dbo].[tBank].[ddDatum] = @ddDatum");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dcSWIFTCode"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("[dbo].[tBank].[dcSWIFTCode] = @dcSWIFTCode");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dlAusland"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("[dbo].[tBank].[dlAusland] = @dlAusland");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("flAnredeschluessel"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("[dbo].[tBank].[flAnredeschluessel] = @flAnredeschluessel");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dcBriefanrede"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("[dbo].[tBank].[dcBriefanrede] = @dcBriefanrede");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dcAdressanrede"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("[dbo].[tBank].[dcAdressanrede] = @dcAdressanrede");
					needsAnd = true;
				}
				builder.Append(" OUTPUT ");
				builder.Append("Inserted.[IdBank] AS [IdBank]");
				builder.Append(",Inserted.[dcBLZ] AS [dcBLZ]");
				builder.Append(",Inserted.[dcBezeichnung] AS [dcBezeichnung]");
				builder.Append(",Inserted.[dcKurzbezeichnung] AS [dcKurzbezeichnung]");
				builder.Append(",Inserted.[dbIstHauptstelle] AS [dbIstHauptstelle]");
				builder.Append(",Inserted.[flMitarbeiter] AS [flMitarbeiter]");
				builder.Append(",Inserted.[ddDatum] AS [ddDatum]");
				builder.Append(",Inserted.[dcSWIFTCode] AS [dcSWIFTCode]");
				builder.Append(",Inserted.[dlAusland] AS [dlAusland]");
				builder.Append(",Inserted.[flAnredeschluessel] AS [flAnredeschluessel]");
				builder.Append(",Inserted.[dcBriefanrede] AS [dcBriefanrede]");
				builder.Append(",Inserted.[dcAdressanrede] AS [dcAdressanrede]");
				builder.Append(",Inserted.[RowVersion] AS [RowVersion]");
				builder.Append(" INTO @tmpTab ");
				builder.Append(" WHERE [dbo].[tBank].[IdBank] = @IdBank");
				builder.Append(" AND [dbo].[tBank].[RowVersion] <= @RowVersion");
				builder.Append("; ");
				// The INSERT runs only if the UPDATE produced no output row and no row with
				// @IdBank exists at all. A row that exists but has a newer RowVersion therefore
				// makes both statements do nothing, which gives the same empty result as the MERGE
				// path rather than an insert with a key already in use.
				builder.Append(" IF 0 = (SELECT COUNT_BIG(*) FROM @tmpTab) ");
				builder.Append(" AND 0 = (SELECT COUNT_BIG(*) FROM [dbo].[tBank] ");
				builder.Append(" WHERE [dbo].[tBank].[IdBank] = @IdBank");
				builder.Append(")");
				builder.Append("INSERT INTO [dbo].[tBank](");
				needsAnd = false;
				if (poco.GetIsValidFast("IdBank"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("[dbo].[tBank].[IdBank]");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dcBLZ"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("[dbo].[tBank].[dcBLZ]");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dcBezeichnung"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("[dbo].[tBank].[dcBezeichnung]");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dcKurzbezeichnung"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("[dbo].[tBank].[dcKurzbezeichnung]");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dbIstHauptstelle"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("[dbo].[tBank].[dbIstHauptstelle]");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("flMitarbeiter"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("[dbo].[tBank].[flMitarbeiter]");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("ddDatum"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("[dbo].[tBank].[ddDatum]");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dcSWIFTCode"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("[dbo].[tBank].[dcSWIFTCode]");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dlAusland"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("[dbo].[tBank].[dlAusland]");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("flAnredeschluessel"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("[dbo].[tBank].[flAnredeschluessel]");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dcBriefanrede"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("[dbo].[tBank].[dcBriefanrede]");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dcAdressanrede"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("[dbo].[tBank].[dcAdressanrede]");
					needsAnd = true;
				}
				// The INSERT writes its OUTPUT into the same @tmpTab, so whichever of the two
				// statements ran supplies the returned row.
				builder.Append(") OUTPUT ");
				builder.Append("Inserted.[IdBank] AS [IdBank]");
				builder.Append(",Inserted.[dcBLZ] AS [dcBLZ]");
				builder.Append(",Inserted.[dcBezeichnung] AS [dcBezeichnung]");
				builder.Append(",Inserted.[dcKurzbezeichnung] AS [dcKurzbezeichnung]");
				builder.Append(",Inserted.[dbIstHauptstelle] AS [dbIstHauptstelle]");
				builder.Append(",Inserted.[flMitarbeiter] AS [flMitarbeiter]");
				builder.Append(",Inserted.[ddDatum] AS [ddDatum]");
				builder.Append(",Inserted.[dcSWIFTCode] AS [dcSWIFTCode]");
				builder.Append(",Inserted.[dlAusland] AS [dlAusland]");
				builder.Append(",Inserted.[flAnredeschluessel] AS [flAnredeschluessel]");
				builder.Append(",Inserted.[dcBriefanrede] AS [dcBriefanrede]");
				builder.Append(",Inserted.[dcAdressanrede] AS [dcAdressanrede]");
				builder.Append(",Inserted.[RowVersion] AS [RowVersion]");
				builder.Append(" INTO @tmpTab ");
				builder.Append("VALUES (");
				needsAnd = false;
				if (poco.GetIsValidFast("IdBank"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("@IdBank");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dcBLZ"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("@dcBLZ");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dcBezeichnung"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("@dcBezeichnung");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dcKurzbezeichnung"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("@dcKurzbezeichnung");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dbIstHauptstelle"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("@dbIstHauptstelle");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("flMitarbeiter"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("@flMitarbeiter");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("ddDatum"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("@ddDatum");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dcSWIFTCode"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("@dcSWIFTCode");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dlAusland"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("@dlAusland");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("flAnredeschluessel"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("@flAnredeschluessel");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dcBriefanrede"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("@dcBriefanrede");
					needsAnd = true;
				}
				if (poco.GetIsValidFast("dcAdressanrede"))
				{
					builder.Append(needsAnd ? ", " : "");
					builder.Append("@dcAdressanrede");
					needsAnd = true;
				}
				builder.Append("); ");
				builder.Append("SELECT * FROM @tmpTab;");
			}
			// Parameters are created under the same GetIsValidFast tests that emitted the matching
			// placeholders, so each conditional placeholder has its parameter. The sizes follow
			// the @tmpTab declaration, for example 8 for dcBLZ as nvarchar(8) and 75 for
			// dcBezeichnung as nvarchar(75).
			var parameters = new List<DbParameter>();
			if (poco.GetIsValidFast("IdBank"))
				parameters.Add(connection.CreateParameter("@IdBank", System.Data.DbType.Int32, 4, 10, 0  ));
			if (poco.GetIsValidFast("dcBLZ"))
				parameters.Add(connection.CreateParameter("@dcBLZ", System.Data.DbType.String, 8, 0, 0  ));
			if (poco.GetIsValidFast("dcBezeichnung"))
				parameters.Add(connection.CreateParameter("@dcBezeichnung", System.Data.DbType.String, 75, 0, 0  ));
			if (poco.GetIsValidFast("dcKurzbezeichnung"))
				parameters.Add(connection.CreateParameter("@dcKurzbezeichnung", System.Data.DbType.String, 30, 0, 0  ));
			if (poco.GetIsValidFast("dbIstHauptstelle"))
				parameters.Add(connection.CreateParameter("@dbIstHauptstelle", System.Data.DbType.Int16, 2, 5, 0  ));
			if (poco.GetIsValidFast("flMitarbeiter"))
				parameters.Add(connection.CreateParameter("@flMitarbeiter", System.Data.DbType.Int32, 4, 10, 0  ));
			if (poco.GetIsValidFast("ddDatum"))
				parameters.Add(connection.CreateParameter("@ddDatum", System.Data.DbType.DateTime, 8, 23, 3  ));
			if (poco.GetIsValidFast("dcSWIFTCode"))
				parameters.Add(connection.CreateParameter("@dcSWIFTCode", System.Data.DbType.String, 20, 0, 0  ));
			if (poco.GetIsValidFast("dlAusland"))
				parameters.Add(connection.CreateParameter("@dlAusland", System.Data.DbType.Int32, 4, 10, 0  ));
			if (poco.GetIsValidFast("flAnredeschluessel"))
				parameters.Add(connection.CreateParameter("@flAnredeschluessel", System.Data.DbType.Int32, 4, 10, 0  ));
			if (poco.GetIsValidFast("dcBriefanrede"))
				parameters.Add(connection.CreateParameter("@dcBriefanrede", System.Data.DbType.String, 255, 0, 0  ));
			if (poco.GetIsValidFast("dcAdressanrede"))
				parameters.Add(connection.CreateParameter("@dcAdressanrede", System.Data.DbType.String, 255, 0, 0  ));
			if (poco.GetIsValidFast("RowVersion"))
				parameters.Add(connection.CreateParameter("@RowVersion", System.Data.DbType.Binary, 8, 0, 0  ));
			// The command carries no values yet. InsertOrUpdatePreparedBank sets them through the
			// command's indexer after Prepare.
			return connection.CreateCommand(builder.ToString(), System.Data.CommandType.Text, parameters.ToArray());
		}
		/// <summary>
		/// Runs the single poco through the sequence path, which opens and disposes its own
		/// connection. It returns the first row read back, or the default value when the statement
		/// returned none, as happens when a newer RowVersion is stored.
		/// </summary>
		public BankPoco InsertOrUpdateBank(BankPoco poco)
		{
			var result = InsertOrUpdatePreparedBank(poco.AsEnumerable());
			return result.FirstOrDefault();
		}
		/// <summary>
		/// Uses the caller's connection and leaves it open. FirstOrDefault pulls only the first
		/// yielded row and then disposes the iterator, whose finally block disposes the command.
		/// </summary>
		public BankPoco InsertOrUpdateBank(IDatabaseConnection connection, BankPoco poco)
		{
			var result = InsertOrUpdatePreparedBank(connection, poco.AsEnumerable());
			return result.FirstOrDefault();
		}
		/// <summary>
		/// ToList has to run inside the using block because the overload it calls is a lazy
		/// iterator. Returning the sequence unevaluated would let the connection be disposed before
		/// any command executes.
		/// </summary>
		public IEnumerable<BankPoco> InsertOrUpdatePreparedBank(IEnumerable<BankPoco> pocos)
		{
			using (var connection = DatabaseConnectionsManager.CreateConnection())
			{
				return InsertOrUpdatePreparedBank(connection, pocos).ToList();
			}
		}
		/// <summary>
		/// This is an iterator method: nothing is built or executed until the result is enumerated,
		/// and each poco's statement runs only when the caller asks for rows beyond the previous
		/// poco's. The connection must stay open for the whole enumeration, and this method does
		/// not dispose it.
		/// </summary>
		public IEnumerable<BankPoco> InsertOrUpdatePreparedBank(IDatabaseConnection connection, IEnumerable<BankPoco> pocos)
		{
			IDatabaseCommand preparedCommand = null;
			try
			{
				foreach(var poco in pocos)
				{
					// The command is built from each poco's own valid fields, so no row reuses
					// another row's values.
					if(preparedCommand != null)
					{
						// Only one command is alive at a time. The previous poco's command is
						// disposed before the next one is built, and the finally block disposes
						// the last.
						preparedCommand.Dispose();
					}
					preparedCommand = CreateInsertOrUpdateCommand(connection, poco);
					// Each poco's command is prepared and executed once.
					preparedCommand.Prepare();
					// Values are assigned under the same validity tests that created the
					// parameters, so each indexer write targets a parameter that exists. A new
					// column has to be added to the placeholder lists, the parameter list and
					// these assignments together.
					if (poco.GetIsValidFast("IdBank"))
					{
						preparedCommand["@IdBank"] = poco.IdBank;
					}
					if (poco.GetIsValidFast("dcBLZ"))
					{
						preparedCommand["@dcBLZ"] = poco.dcBLZ;
					}
					if (poco.GetIsValidFast("dcBezeichnung"))
					{
						preparedCommand["@dcBezeichnung"] = poco.dcBezeichnung;
					}
					if (poco.GetIsValidFast("dcKurzbezeichnung"))
					{
						preparedCommand["@dcKurzbezeichnung"] = poco.dcKurzbezeichnung;
					}
					if (poco.GetIsValidFast("dbIstHauptstelle"))
					{
						preparedCommand["@dbIstHauptstelle"] = poco.dbIstHauptstelle;
					}
					if (poco.GetIsValidFast("flMitarbeiter"))
					{
						preparedCommand["@flMitarbeiter"] = poco.flMitarbeiter;
					}
					if (poco.GetIsValidFast("ddDatum"))
					{
						preparedCommand["@ddDatum"] = poco.ddDatum;
					}
					if (poco.GetIsValidFast("dcSWIFTCode"))
					{
						preparedCommand["@dcSWIFTCode"] = poco.dcSWIFTCode;
					}
					if (poco.GetIsValidFast("dlAusland"))
					{
						preparedCommand["@dlAusland"] = poco.dlAusland;
					}
					if (poco.GetIsValidFast("flAnredeschluessel"))
					{
						preparedCommand["@flAnredeschluessel"] = poco.flAnredeschluessel;
					}
					if (poco.GetIsValidFast("dcBriefanrede"))
					{
						preparedCommand["@dcBriefanrede"] = poco.dcBriefanrede;
					}
					if (poco.GetIsValidFast("dcAdressanrede"))
					{
						preparedCommand["@dcAdressanrede"] = poco.dcAdressanrede;
					}
					if (poco.GetIsValidFast("RowVersion"))
					{
						preparedCommand["@RowVersion"] = poco.RowVersion;
					}
					// The reader is closed when this using block ends, which happens before the
					// loop moves on and replaces the command.
					using (var reader = connection.ExecuteReader(preparedCommand))
					{
						// ToList drains GetAll into memory before the first row is yielded, so the
						// whole result is read even while the caller is still working on earlier
						// rows. The reader itself stays open until the last of this poco's rows
						// has been yielded.
						foreach (var bankPoco in GetAll<BankPoco>(reader, IstBank, CreateNewtBankPoco).ToList())
						{
							yield return bankPoco;
						}
					}
				}
			}
			finally
			{
				// This runs when enumeration finishes, throws, or is abandoned and the enumerator
				// is disposed, as FirstOrDefault does. The null check covers an empty sequence,
				// where no command was ever built.
				preparedCommand?.Dispose();
			}
		}
		/// <summary>
		/// Opens a connection for the delete and disposes it when the overload that takes a
		/// connection returns.
		/// </summary>
		public void DeletePreparedBank(IEnumerable<BankPoco> pocos)
		{
			using (var connection = DatabaseConnectionsManager.CreateConnection())
			{
				DeletePreparedBank(connection, pocos);
			}
		}
		#endregion
	}
}
