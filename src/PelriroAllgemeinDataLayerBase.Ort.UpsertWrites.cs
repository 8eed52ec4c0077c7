/*
 * Builds and runs an insert-or-update of postal-code rows in [dbo].[tPostleitzahlen].
 * CreateInsertOrUpdateCommand assembles one T-SQL batch whose source columns, SET clauses, INSERT
 * lists and parameters include only the fields the entity reports as valid through GetIsValidFast.
 * The stored RowVersion acts as a guard, so a stored row with a newer RowVersion is left
 * untouched. The batch collects written rows through OUTPUT into a table variable and selects them
 * back, so a batch that writes nothing returns no rows. The single-entity overloads delegate to
 * the batch overload and take its first result, and the batch overload without a connection opens
 * and disposes its own connection around the call.
 */
namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
	using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
	using Daltetec.Framework.Server.Core.Infrastructure.PersistenceHandling;
	using Daltetec.Pelriro.Shared.Core.Allgemein;
	using Daltetec.Pelriro.Shared.Core.OffenePosten;
	using Daltetec.Framework.Server.Core.Infrastructure;
	using System;
	using System.Collections.Generic;
	using System.Data;
	using System.Data.Common;
	using System.Linq;
	using System.Runtime.CompilerServices;
	using System.Text;
	using Daltetec.Pelriro.Server.Core.DataLayerInterfaces;
	using Daltetec.Framework.Shared.Core;

	/// <summary>
	/// Das ist die Basisklasse für die Datenbankabhängigen Daten der Entität <see cref="Ort"/>.
	/// Diese Klasse enthält alle Zugriffsmethoden und vorbereiteten Anweisungen, die bei Aufrufen der Methoden
	/// in der Klasse <see cref="PelriroAllgemeinDataLayer"/> verwendet werden.
	/// </summary>
	public abstract partial class PelriroAllgemeinDataLayerBase
	{
		private static IDatabaseCommand CreateInsertOrUpdateCommand(IDatabaseConnection connection, OrtPoco poco)
		{
			StringBuilder commandBuilder = new StringBuilder();
			// Starts false and becomes true once a list item has been written, so every later item
			// is preceded by ", " and the first one is not. For example, with only dcPLZ and dcOrt
			// valid, the first source list becomes "@dcPLZ AS [dcPLZ], @dcOrt AS [dcOrt]". It is
			// set back to false before each new list is started.
			Boolean isFirstField = false;

			// The table variable receives the OUTPUT rows on both version paths. OUTPUT ... INTO
			// without a column list fills the columns by position, so the column order declared
			// here must stay the same as every OUTPUT list below. If a column is added to one of
			// them, it has to be added to all of them.
			commandBuilder.Append("DECLARE @tmpTab table(");
			commandBuilder.Append("[idPLZ] int");
			commandBuilder.Append(",[dcPLZ] nvarchar(10)");
			commandBuilder.Append(",[dcOrt] nvarchar(100)");
			commandBuilder.Append(",[flLand] int");
			commandBuilder.Append(",[flBundesland] int");
			commandBuilder.Append(",[dbHauptkenner] smallint");
			commandBuilder.Append(",[dbZuletztVerwendet] smallint");
			commandBuilder.Append(",[flMitarbeiter] int");
			commandBuilder.Append(",[ddDatum] datetime");
			commandBuilder.Append(",[District] varchar(150)");
			commandBuilder.Append(",[Department] varchar(150)");
			commandBuilder.Append(",[LicencePlateNumber] varchar(150)");
			commandBuilder.Append(",[TelefonePrefix] varchar(50)");
			commandBuilder.Append(",[RowVersion] binary(8)");
			commandBuilder.Append("); ");

			// Servers with major version 10 or above get one MERGE statement, since MERGE is only
			// available from that SQL Server version onward. Older servers get an UPDATE followed
			// by a conditional INSERT. Both paths apply the same idPLZ match and RowVersion rule,
			// and both return their result through @tmpTab.
			if(connection.GetDatabaseVersion().Major >= 10)
			{
				commandBuilder.Append("MERGE [dbo].[tPostleitzahlen] ");
				commandBuilder.Append("USING (SELECT ");

				// Builds a one-row source from the entity's valid fields as named columns,
				// including idPLZ for the ON match and RowVersion for the concurrency check. A
				// field that is not valid is left out of the source entirely rather than being
				// sent as NULL. It is therefore also absent from the SET and INSERT lists, and the
				// stored value or the column default stays in place.
				if(poco.GetIsValidFast("idPLZ"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("@idPLZ AS [idPLZ]");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("dcPLZ"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("@dcPLZ AS [dcPLZ]");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("dcOrt"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("@dcOrt AS [dcOrt]");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("flLand"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("@flLand AS [flLand]");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("flBundesland"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("@flBundesland AS [flBundesland]");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("dbHauptkenner"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("@dbHauptkenner AS [dbHauptkenner]");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("dbZuletztVerwendet"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("@dbZuletztVerwendet AS [dbZuletztVerwendet]");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("flMitarbeiter"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("@flMitarbeiter AS [flMitarbeiter]");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("ddDatum"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("@ddDatum AS [ddDatum]");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("District"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("@District AS [District]");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("Department"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("@Department AS [Department]");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("LicencePlateNumber"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("@LicencePlateNumber AS [LicencePlateNumber]");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("TelefonePrefix"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("@TelefonePrefix AS [TelefonePrefix]");
					isFirstField = true;
				}

				// RowVersion enters the source only so that the WHEN MATCHED condition can compare
				// it. No SET or INSERT entry below uses it.
				if(poco.GetIsValidFast("RowVersion"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("@RowVersion AS [RowVersion]");
					isFirstField = true;
				}

				// [source] is a derived table holding the single row built from the parameters.
				commandBuilder.Append(") [source] ");
				// The merge key is idPLZ alone. A target row with the same idPLZ takes the WHEN
				// MATCHED branch, and otherwise the WHEN NOT MATCHED branch inserts the source
				// row.
				commandBuilder.Append(" ON [dbo].[tPostleitzahlen].[idPLZ] = [source].[idPLZ]");
				// Concurrency rule: a matched row is updated only if its stored RowVersion is not
				// greater than the one the entity carries. For example, stored 0x…05 with entity
				// 0x…05 leads to an update. If the stored value has meanwhile become 0x…07, the
				// matched branch does nothing, no row is output and the final SELECT returns an
				// empty result. A matched row never falls through to the INSERT branch.
				commandBuilder.Append(" WHEN MATCHED AND [dbo].[tPostleitzahlen].[RowVersion] <= source.[RowVersion]");
				commandBuilder.Append(" THEN UPDATE SET ");

				// The SET list starts its separator flag afresh. It leaves out idPLZ, which is the
				// match key, and RowVersion, which is only compared and read back and never
				// assigned.
				isFirstField = false;
				if(poco.GetIsValidFast("dcPLZ"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("[dcPLZ] = source.[dcPLZ]");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("dcOrt"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("[dcOrt] = source.[dcOrt]");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("flLand"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("[flLand] = source.[flLand]");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("flBundesland"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("[flBundesland] = source.[flBundesland]");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("dbHauptkenner"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("[dbHauptkenner] = source.[dbHauptkenner]");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("dbZuletztVerwendet"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("[dbZuletztVerwendet] = source.[dbZuletztVerwendet]");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("flMitarbeiter"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("[flMitarbeiter] = source.[flMitarbeiter]");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("ddDatum"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("[ddDatum] = source.[ddDatum]");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("District"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("[District] = source.[District]");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("Department"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("[Department] = source.[Department]");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("LicencePlateNumber"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("[LicencePlateNumber] = source.[LicencePlateNumber]");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("TelefonePrefix"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("[TelefonePrefix] = source.[TelefonePrefix]");
					isFirstField = true;
				}

				// Reached only when no target row has the source's idPLZ.
				commandBuilder.Append(" WHEN NOT MATCHED THEN INSERT(");

				// The column list and the VALUES list below use identical guards in identical
				// order, so the nth column always receives the nth value. Unlike the SET list,
				// this list includes idPLZ when it is valid. RowVersion is still left out.
				isFirstField = false;
				if(poco.GetIsValidFast("idPLZ"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("[idPLZ]");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("dcPLZ"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("[dcPLZ]");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("dcOrt"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("[dcOrt]");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("flLand"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("[flLand]");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("flBundesland"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("[flBundesland]");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("dbHauptkenner"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("[dbHauptkenner]");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("dbZuletztVerwendet"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("[dbZuletztVerwendet]");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("flMitarbeiter"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("[flMitarbeiter]");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("ddDatum"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("[ddDatum]");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("District"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("[District]");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("Department"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("[Department]");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("LicencePlateNumber"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("[LicencePlateNumber]");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("TelefonePrefix"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("[TelefonePrefix]");
					isFirstField = true;
				}

				commandBuilder.Append(") VALUES (");

				isFirstField = false;
				if(poco.GetIsValidFast("idPLZ"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("@idPLZ");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("dcPLZ"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("@dcPLZ");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("dcOrt"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("@dcOrt");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("flLand"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("@flLand");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("flBundesland"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("@flBundesland");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("dbHauptkenner"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("@dbHauptkenner");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("dbZuletztVerwendet"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("@dbZuletztVerwendet");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("flMitarbeiter"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("@flMitarbeiter");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("ddDatum"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("@ddDatum");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("District"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("@District");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("Department"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("@Department");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("LicencePlateNumber"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("@LicencePlateNumber");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("TelefonePrefix"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("@TelefonePrefix");
					isFirstField = true;
				}

				// The OUTPUT list always returns all fourteen columns of @tmpTab, whichever fields
				// the entity supplied. The result therefore holds the complete stored row,
				// including values the entity did not send.
				commandBuilder.Append(") OUTPUT ");
				// On an update both Inserted and Deleted are filled and Inserted wins, so the new
				// values are returned. On an insert Deleted is null and COALESCE falls back to
				// Inserted. Nullable columns are read from Inserted alone, so a column updated to NULL
				// reports NULL.
				commandBuilder.Append("COALESCE(Inserted.[idPLZ], Deleted.[idPLZ]) AS [idPLZ]");
				commandBuilder.Append(",Inserted.[dcPLZ] AS [dcPLZ]");
				commandBuilder.Append(",Inserted.[dcOrt] AS [dcOrt]");
				commandBuilder.Append(",Inserted.[flLand] AS [flLand]");
				commandBuilder.Append(",Inserted.[flBundesland] AS [flBundesland]");
				commandBuilder.Append(",Inserted.[dbHauptkenner] AS [dbHauptkenner]");
				commandBuilder.Append(",Inserted.[dbZuletztVerwendet] AS [dbZuletztVerwendet]");
				commandBuilder.Append(",Inserted.[flMitarbeiter] AS [flMitarbeiter]");
				commandBuilder.Append(",Inserted.[ddDatum] AS [ddDatum]");
				commandBuilder.Append(",Inserted.[District] AS [District]");
				commandBuilder.Append(",Inserted.[Department] AS [Department]");
				commandBuilder.Append(",Inserted.[LicencePlateNumber] AS [LicencePlateNumber]");
				commandBuilder.Append(",Inserted.[TelefonePrefix] AS [TelefonePrefix]");
				commandBuilder.Append(",COALESCE(Inserted.[RowVersion], Deleted.[RowVersion]) AS [RowVersion]");
				commandBuilder.Append(" INTO @tmpTab; ");

				// Turns the captured rows into the result set of the batch. After a skipped stale
				// update this is zero rows.
				commandBuilder.Append("SELECT * FROM @tmpTab; ");
			}
			else
			{
				// Fallback for servers below major version 10. The UPDATE is tried first under the
				// same idPLZ and RowVersion conditions as MERGE, and an INSERT follows only if the
				// UPDATE wrote nothing and no row with that idPLZ exists. Unlike the MERGE SET
				// clause, each column here is qualified with the table name and assigned straight
				// from its parameter.
				commandBuilder.Append(" UPDATE [dbo].[tPostleitzahlen] SET ");
				isFirstField = false;

				// Separator flag for the INSERT column list and VALUES list further down, with the
				// same role that isFirstField has for the SET list.
				Boolean isFieldsAdded = false;

				if(poco.GetIsValidFast("dcPLZ"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("[dbo].[tPostleitzahlen].[dcPLZ] = @dcPLZ");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("dcOrt"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("[dbo].[tPostleitzahlen].[dcOrt] = @dcOrt");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("flLand"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("[dbo].[tPostleitzahlen].[flLand] = @flLand");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("flBundesland"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("[dbo].[tPostleitzahlen].[flBundesland] = @flBundesland");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("dbHauptkenner"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("[dbo].[tPostleitzahlen].[dbHauptkenner] = @dbHauptkenner");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("dbZuletztVerwendet"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("[dbo].[tPostleitzahlen].[dbZuletztVerwendet] = @dbZuletztVerwendet");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("flMitarbeiter"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("[dbo].[tPostleitzahlen].[flMitarbeiter] = @flMitarbeiter");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("ddDatum"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("[dbo].[tPostleitzahlen].[ddDatum] = @ddDatum");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("District"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("[dbo].[tPostleitzahlen].[District] = @District");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("Department"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("[dbo].[tPostleitzahlen].[Department] = @Department");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("LicencePlateNumber"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("[dbo].[tPostleitzahlen].[LicencePlateNumber] = @LicencePlateNumber");
					isFirstField = true;
				}

				if(poco.GetIsValidFast("TelefonePrefix"))
				{
					commandBuilder.Append(isFirstField ? ", " : "");
					commandBuilder.Append("[dbo].[tPostleitzahlen].[TelefonePrefix] = @TelefonePrefix");
					isFirstField = true;
				}

				// The UPDATE's OUTPUT reads only Inserted, which holds the row after the change,
				// so no COALESCE with Deleted is used as on the MERGE path. The column order again
				// matches @tmpTab.
				commandBuilder.Append(" OUTPUT ");
				commandBuilder.Append("Inserted.[idPLZ] AS [idPLZ]");
				commandBuilder.Append(",Inserted.[dcPLZ] AS [dcPLZ]");
				commandBuilder.Append(",Inserted.[dcOrt] AS [dcOrt]");
				commandBuilder.Append(",Inserted.[flLand] AS [flLand]");
				commandBuilder.Append(",Inserted.[flBundesland] AS [flBundesland]");
				commandBuilder.Append(",Inserted.[dbHauptkenner] AS [dbHauptkenner]");
				commandBuilder.Append(",Inserted.[dbZuletztVerwendet] AS [dbZuletztVerwendet]");
				commandBuilder.Append(",Inserted.[flMitarbeiter] AS [flMitarbeiter]");
				commandBuilder.Append(",Inserted.[ddDatum] AS [ddDatum]");
				commandBuilder.Append(",Inserted.[District] AS [District]");
				commandBuilder.Append(",Inserted.[Department] AS [Department]");
				commandBuilder.Append(",Inserted.[LicencePlateNumber] AS [LicencePlateNumber]");
				commandBuilder.Append(",Inserted.[TelefonePrefix] AS [TelefonePrefix]");
				commandBuilder.Append(",Inserted.[RowVersion] AS [RowVersion]");
				commandBuilder.Append(" INTO @tmpTab ");
				// Same rule as the MERGE path: only the row with this idPLZ is changed, and only
				// when its stored RowVersion is less than or equal to the supplied one. A row with
				// a newer stored RowVersion is left as it is, and @tmpTab stays empty.
				commandBuilder.Append(" WHERE [dbo].[tPostleitzahlen].[idPLZ] = @idPLZ");
				commandBuilder.Append(" AND [dbo].[tPostleitzahlen].[RowVersion] <= @RowVersion");

				/* @formatter:off */
				commandBuilder.Append("; ");

				/* wenn es den gewünschten Datensatz so nicht gibt, dann muss er eingefügt werden */
				commandBuilder.Append(" IF 0 = (SELECT COUNT_BIG(*) FROM @tmpTab) ");
				// This second condition separates a missing row from a stale one. If the UPDATE
				// wrote nothing because the stored RowVersion is newer, the row still exists and
				// the count is non-zero, so no INSERT happens and the result stays empty, just as
				// with MERGE. Only when both counts are 0 is the row inserted.
				commandBuilder.Append(" AND 0 = (SELECT COUNT_BIG(*) FROM [dbo].[tPostleitzahlen] ");
				commandBuilder.Append(" WHERE [dbo].[tPostleitzahlen].[idPLZ] = @idPLZ");
				commandBuilder.Append(")");
				// The preceding IF governs only this single INSERT statement, which ends at the
				// "); " appended after its VALUES list.
				commandBuilder.Append("INSERT INTO [dbo].[tPostleitzahlen](");

				// The column list and the VALUES list are built with the same guards in the same
				// order, as on the MERGE path. idPLZ is included when it is valid, and RowVersion
				// is never inserted.
				isFieldsAdded = false;
				if(poco.GetIsValidFast("idPLZ"))
				{
					commandBuilder.Append(isFieldsAdded ? ", " : "");
					commandBuilder.Append("[dbo].[tPostleitzahlen].[idPLZ]");
					isFieldsAdded = true;
				}

				if(poco.GetIsValidFast("dcPLZ"))
				{
					commandBuilder.Append(isFieldsAdded ? ", " : "");
					commandBuilder.Append("[dbo].[tPostleitzahlen].[dcPLZ]");
					isFieldsAdded = true;
				}

				if(poco.GetIsValidFast("dcOrt"))
				{
					commandBuilder.Append(isFieldsAdded ? ", " : "");
					commandBuilder.Append("[dbo].[tPostleitzahlen].[dcOrt]");
					isFieldsAdded = true;
				}

				if(poco.GetIsValidFast("flLand"))
				{
					commandBuilder.Append(isFieldsAdded ? ", " : "");
					commandBuilder.Append("[dbo].[tPostleitzahlen].[flLand]");
					isFieldsAdded = true;
				}

				if(poco.GetIsValidFast("flBundesland"))
				{
					commandBuilder.Append(isFieldsAdded ? ", " : "");
					commandBuilder.Append("[dbo].[tPostleitzahlen].[flBundesland]");
					isFieldsAdded = true;
				}

				if(poco.GetIsValidFast("dbHauptkenner"))
				{
					commandBuilder.Append(isFieldsAdded ? ", " : "");
					commandBuilder.Append("[dbo].[tPostleitzahlen].[dbHauptkenner]");
					isFieldsAdded = true;
				}

				if(poco.GetIsValidFast("dbZuletztVerwendet"))
				{
					commandBuilder.Append(isFieldsAdded ? ", " : "");
					commandBuilder.Append("[dbo].[tPostleitzahlen].[dbZuletztVerwendet]");
					isFieldsAdded = true;
				}

				if(poco.GetIsValidFast("flMitarbeiter"))
				{
					commandBuilder.Append(isFieldsAdded ? ", " : "");
					commandBuilder.Append("[dbo].[tPostleitzahlen].[flMitarbeiter]");
					isFieldsAdded = true;
				}

				if(poco.GetIsValidFast("ddDatum"))
				{
					commandBuilder.Append(isFieldsAdded ? ", " : "");
					commandBuilder.Append("[dbo].[tPostleitzahlen].[ddDatum]");
					isFieldsAdded = true;
				}

				if(poco.GetIsValidFast("District"))
				{
					commandBuilder.Append(isFieldsAdded ? ", " : "");
					commandBuilder.Append("[dbo].[tPostleitzahlen].[District]");
					isFieldsAdded = true;
				}

				if(poco.GetIsValidFast("Department"))
				{
					commandBuilder.Append(isFieldsAdded ? ", " : "");
					commandBuilder.Append("[dbo].[tPostleitzahlen].[Department]");
					isFieldsAdded = true;
				}

				if(poco.GetIsValidFast("LicencePlateNumber"))
				{
					commandBuilder.Append(isFieldsAdded ? ", " : "");
					commandBuilder.Append("[dbo].[tPostleitzahlen].[LicencePlateNumber]");
					isFieldsAdded = true;
				}

				if(poco.GetIsValidFast("TelefonePrefix"))
				{
					commandBuilder.Append(isFieldsAdded ? ", " : "");
					commandBuilder.Append("[dbo].[tPostleitzahlen].[TelefonePrefix]");
					isFieldsAdded = true;
				}

				// The INSERT's OUTPUT reads Inserted, which holds the new row. It lists all
				// fourteen columns in @tmpTab's order, so this path returns the same row shape as
				// the UPDATE.
				commandBuilder.Append(") OUTPUT ");
				commandBuilder.Append("Inserted.[idPLZ] AS [idPLZ]");
				commandBuilder.Append(",Inserted.[dcPLZ] AS [dcPLZ]");
				commandBuilder.Append(",Inserted.[dcOrt] AS [dcOrt]");
				commandBuilder.Append(",Inserted.[flLand] AS [flLand]");
				commandBuilder.Append(",Inserted.[flBundesland] AS [flBundesland]");
				commandBuilder.Append(",Inserted.[dbHauptkenner] AS [dbHauptkenner]");
				commandBuilder.Append(",Inserted.[dbZuletztVerwendet] AS [dbZuletztVerwendet]");
				commandBuilder.Append(",Inserted.[flMitarbeiter] AS [flMitarbeiter]");
				commandBuilder.Append(",Inserted.[ddDatum] AS [ddDatum]");
				commandBuilder.Append(",Inserted.[District] AS [District]");
				commandBuilder.Append(",Inserted.[Department] AS [Department]");
				commandBuilder.Append(",Inserted.[LicencePlateNumber] AS [LicencePlateNumber]");
				commandBuilder.Append(",Inserted.[TelefonePrefix] AS [TelefonePrefix]");
				commandBuilder.Append(",Inserted.[RowVersion] AS [RowVersion]");
				commandBuilder.Append(" INTO @tmpTab ");
				// In an INSERT, T-SQL requires the OUTPUT ... INTO clause between the column list
				// and VALUES, which is why the value list is appended only now.
				commandBuilder.Append("VALUES (");

				isFieldsAdded = false;
				if(poco.GetIsValidFast("idPLZ"))
				{
					commandBuilder.Append(isFieldsAdded ? ", " : "");
					commandBuilder.Append("@idPLZ");
					isFieldsAdded = true;
				}

				if(poco.GetIsValidFast("dcPLZ"))
				{
					commandBuilder.Append(isFieldsAdded ? ", " : "");
					commandBuilder.Append("@dcPLZ");
					isFieldsAdded = true;
				}

				if(poco.GetIsValidFast("dcOrt"))
				{
					commandBuilder.Append(isFieldsAdded ? ", " : "");
					commandBuilder.Append("@dcOrt");
					isFieldsAdded = true;
				}

				if(poco.GetIsValidFast("flLand"))
				{
					commandBuilder.Append(isFieldsAdded ? ", " : "");
					commandBuilder.Append("@flLand");
					isFieldsAdded = true;
				}

				if(poco.GetIsValidFast("flBundesland"))
				{
					commandBuilder.Append(isFieldsAdded ? ", " : "");
					commandBuilder.Append("@flBundesland");
					isFieldsAdded = true;
				}

				if(poco.GetIsValidFast("dbHauptkenner"))
				{
					commandBuilder.Append(isFieldsAdded ? ", " : "");
					commandBuilder.Append("@dbHauptkenner");
					isFieldsAdded = true;
				}

				if(poco.GetIsValidFast("dbZuletztVerwendet"))
				{
					commandBuilder.Append(isFieldsAdded ? ", " : "");
					commandBuilder.Append("@dbZuletztVerwendet");
					isFieldsAdded = true;
				}

				if(poco.GetIsValidFast("flMitarbeiter"))
				{
					commandBuilder.Append(isFieldsAdded ? ", " : "");
					commandBuilder.Append("@flMitarbeiter");
					isFieldsAdded = true;
				}

				if(poco.GetIsValidFast("ddDatum"))
				{
					commandBuilder.Append(isFieldsAdded ? ", " : "");
					commandBuilder.Append("@ddDatum");
					isFieldsAdded = true;
				}

				if(poco.GetIsValidFast("District"))
				{
					commandBuilder.Append(isFieldsAdded ? ", " : "");
					commandBuilder.Append("@District");
					isFieldsAdded = true;
				}

				if(poco.GetIsValidFast("Department"))
				{
					commandBuilder.Append(isFieldsAdded ? ", " : "");
					commandBuilder.Append("@Department");
					isFieldsAdded = true;
				}

				if(poco.GetIsValidFast("LicencePlateNumber"))
				{
					commandBuilder.Append(isFieldsAdded ? ", " : "");
					commandBuilder.Append("@LicencePlateNumber");
					isFieldsAdded = true;
				}

				if(poco.GetIsValidFast("TelefonePrefix"))
				{
					commandBuilder.Append(isFieldsAdded ? ", " : "");
					commandBuilder.Append("@TelefonePrefix");
					isFieldsAdded = true;
				}

				// Closes the INSERT. The final SELECT returns whatever the UPDATE or the INSERT
				// placed in @tmpTab, or no rows if neither of them wrote anything.
				commandBuilder.Append("); ");
				commandBuilder.Append("SELECT * FROM @tmpTab;");
				/* @formatter:on */
			}

			// The parameters are declared after the text with the same GetIsValidFast guards, in
			// the same field order. Each optional placeholder in either version's text therefore
			// has its parameter, and a field left out of the text gets no parameter.
			List<DbParameter> parameterList = new List<DbParameter>();

			if(poco.GetIsValidFast("idPLZ"))
			{
				// The three numbers line up with the column types: int gives 4 and 10, smallint
				// gives 2 and 5, and datetime gives 8, 23 and 3. The string and binary lengths are
				// equal to the lengths declared for @tmpTab, such as 10 for dcPLZ, 100 for dcOrt
				// and 150 for District.
				parameterList.Add(connection.CreateParameter("@idPLZ", DbType.Int32, (Int32)4, (Byte)10, (Byte)0));
			}

			if(poco.GetIsValidFast("dcPLZ"))
			{
				parameterList.Add(connection.CreateParameter("@dcPLZ", DbType.String, (Int32)10, (Byte)0, (Byte)0));
			}

			if(poco.GetIsValidFast("dcOrt"))
			{
				parameterList.Add(connection.CreateParameter("@dcOrt", DbType.String, (Int32)100, (Byte)0, (Byte)0));
			}

			if(poco.GetIsValidFast("flLand"))
			{
				parameterList.Add(connection.CreateParameter("@flLand", DbType.Int32, (Int32)4, (Byte)10, (Byte)0));
			}

			if(poco.GetIsValidFast("flBundesland"))
			{
				parameterList.Add(connection.CreateParameter("@flBundesland", DbType.Int32, (Int32)4, (Byte)10, (Byte)0));
			}

			if(poco.GetIsValidFast("dbHauptkenner"))
			{
				parameterList.Add(connection.CreateParameter("@dbHauptkenner", DbType.Int16, (Int32)2, (Byte)5, (Byte)0));
			}

			if(poco.GetIsValidFast("dbZuletztVerwendet"))
			{
				parameterList.Add(connection.CreateParameter("@dbZuletztVerwendet", DbType.Int16, (Int32)2, (Byte)5, (Byte)0));
			}

			if(poco.GetIsValidFast("flMitarbeiter"))
			{
				parameterList.Add(connection.CreateParameter("@flMitarbeiter", DbType.Int32, (Int32)4, (Byte)10, (Byte)0));
			}

			if(poco.GetIsValidFast("ddDatum"))
			{
				parameterList.Add(connection.CreateParameter("@ddDatum", DbType.DateTime, (Int32)8, (Byte)23, (Byte)3));
			}

			if(poco.GetIsValidFast("District"))
			{
				parameterList.Add(connection.CreateParameter("@District", DbType.String, (Int32)150, (Byte)0, (Byte)0));
			}

			if(poco.GetIsValidFast("Department"))
			{
				parameterList.Add(connection.CreateParameter("@Department", DbType.String, (Int32)150, (Byte)0, (Byte)0));
			}

			if(poco.GetIsValidFast("LicencePlateNumber"))
			{
				parameterList.Add(connection.CreateParameter("@LicencePlateNumber", DbType.String, (Int32)150, (Byte)0, (Byte)0));
			}

			if(poco.GetIsValidFast("TelefonePrefix"))
			{
				parameterList.Add(connection.CreateParameter("@TelefonePrefix", DbType.String, (Int32)50, (Byte)0, (Byte)0));
			}

			// @RowVersion is the value compared with the stored RowVersion on both version paths.
			// No SET clause or INSERT list in this command writes it to the table.
			if(poco.GetIsValidFast("RowVersion"))
			{
				parameterList.Add(connection.CreateParameter("@RowVersion", DbType.Binary, (Int32)8, (Byte)0, (Byte)0));
			}

			/* dieser Teil gilt für alle Datenbankversionen */

			return connection.CreateCommand(commandBuilder.ToString(), CommandType.Text, parameterList.ToArray());
		}

		/// <remarks>
		/// Erstellt die vorbereiteten Anweisungen zum Einfügen oder Aktualisieren eines Datensatzes in der Tabelle/View <b>tPostleitzahlen</b> und speichert sie in der Datenbank.
		/// </remarks>
		/// <persistence>
		/// Diese Methode führt Änderungen in der Datenbank aus.
		/// </persistence>
		/// <returns>
		/// Ein <see cref="OrtPoco"/> das den eingefügten/aktualisierten Wert enthält oder null wenn kein Datensatz
		/// betroffen ist.
		/// </returns>
		/// <param name="poco">
		/// Die Entität, die eingefügt oder aktualisiert werden soll.
		/// </param>
		public OrtPoco InsertOrUpdateOrt(OrtPoco poco)
		{
			// Uses the batch overload without a connection, so each call opens and disposes a
			// connection of its own. FirstOrDefault turns an empty result into null, which is what
			// a skipped stale update or a write that affected nothing yields.
			return InsertOrUpdatePreparedOrt(poco.AsEnumerable()).FirstOrDefault();
		}

		/// <remarks>
		/// Erstellt die vorbereiteten Anweisungen zum Einfügen oder Aktualisieren eines Datensatzes in der Tabelle/View <b>tPostleitzahlen</b> und speichert sie in der Datenbank.
		/// </remarks>
		/// <persistence>
		/// Diese Methode führt Änderungen in der Datenbank aus.
		/// </persistence>
		/// <returns>
		/// A <see cref = "OrtPoco"/> das den eingefügten/aktualisierten Wert enthält oder null wenn kein Datensatz
		/// betroffen ist.
		/// </returns>
		/// <param name="connection">
		/// Die offene Datenbankverbindung.
		/// </param>
		/// <param name="poco">
		/// Die Entität, die eingefügt oder aktualisiert werden soll.
		/// </param>
		public OrtPoco InsertOrUpdateOrt(IDatabaseConnection connection, OrtPoco poco)
		{
			// Runs on the caller's connection, which this method neither opens nor disposes. The
			// caller keeps ownership, so several calls can share one connection.
			return InsertOrUpdatePreparedOrt(connection, poco.AsEnumerable()).FirstOrDefault();
		}

		/// <remarks>
		/// Erstellt die vorbereiteten Anweisungen zum Einfügen oder Aktualisieren eines Datensatzes in der Tabelle/View <b>tPostleitzahlen</b> und speichert sie in der Datenbank.
		/// </remarks>
		/// <persistence>
		/// Diese Methode führt Änderungen in der Datenbank aus.
		/// </persistence>
		/// <returns>
		/// Die Aufzählung der eingefügten Werte in Objekten <see cref="OrtPoco"/>.
		/// </returns>
		/// <param name="pocos">
		/// Die Aufzählung der <see cref="OrtPoco"/>, die eingefügt werden sollen.
		/// </param>
		public IEnumerable<OrtPoco> InsertOrUpdatePreparedOrt(IEnumerable<OrtPoco> pocos)
		{
			// The connection is disposed when the using block ends, including when the call inside
			// throws.
			using(var connection = DatabaseConnectionsManager.CreateConnection())
			{
				// ToList reads the whole result while the connection is still open. If a lazily
				// produced sequence were returned directly, it would be read only after the using
				// block had already disposed the connection.
				return InsertOrUpdatePreparedOrt(connection, pocos).ToList();
			}
		}
	}
}
