/*
 * Builds one SQL Server command that writes a DokumentInfo poco to [dbo].[DokumentInfo] as an
 * update-or-insert and returns the stored row as a result set. A column appears in the source,
 * SET, INSERT and VALUES lists, and gets a parameter, only when poco.GetIsValidFast reports it
 * valid. The server's major version decides the shape of the statement. From version 10 on it is a
 * single MERGE; below that it is an UPDATE followed by a guarded INSERT. Both shapes update only
 * when the stored timestamp is not newer than the supplied one. Both copy the written row through
 * a table variable into the final SELECT.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Shared.Core.SharedFunctions.DataTypeFunctions;
using Daltetec.Pelriro.Server.Core.DataLayerInterfaces.Allgemein;
using Daltetec.Pelriro.Server.Core.DataLayerInterfaces.OffenePosten;
using Daltetec.Pelriro.Shared.Core.Allgemein;
using Daltetec.Pelriro.Shared.Core.OffenePosten;

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
	/// DO NOT DERIVE FROM THIS CLASS, ALWAYS DERIVE FROM PelriroAllgemeinDataLayer.
	/// This class is used to actually perform DB calls for the 
	/// PelriroAllgemeinDataLayer and generated PelriroAllgemeinDataLayerGenerated.
	/// THIS WAY CUSTOM ACCESS TO DataLayer FUNCTIONALITY IS SAFELY POSSIBLE
	public abstract partial class PelriroAllgemeinDataLayerBase
	{
		private static IDatabaseCommand CreateInsertOrUpdateCommand(IDatabaseConnection connection, DokumentInfoPoco poco)
		{
			// The whole batch is assembled here and turned into command text only in the final
			// return statement.
			StringBuilder sb = new StringBuilder();
			// Despite its name, isFirst becomes true once an item has been written to the current
			// list, and each later item then gets a leading ", ". It is set back to false before
			// every new list starts.
			bool isFirst = false;
			
			// @tmpTab declares every table column, whatever the poco holds, because each OUTPUT
			// clause below writes all columns into it. Adding a table column means extending this
			// declaration and every OUTPUT list together.
			sb.Append("DECLARE @tmpTab table(");
			sb.Append("[DI_Id] int");
			sb.Append(",[Zt_Id] int");
			sb.Append(",[Ps_Id] int");
			// ntext, like the two print-option columns below; the matching parameters are
			// DbType.String with size -1.
			sb.Append(",[DI_DocInfo] ntext");
			sb.Append(",[DI_AngelegtDurch] int");
			// datetime columns pair with DbType.DateTime parameters of size 8, precision 23 and
			// scale 3.
			sb.Append(",[DI_AngelegtAm] datetime");
			sb.Append(",[DI_BearbeitetDurch] int");
			sb.Append(",[DI_BearbeitetAm] datetime");
			sb.Append(",[DI_GeoeffnetDurch] int");
			sb.Append(",[DI_GeoeffnetAm] datetime");
			sb.Append(",[DI_GedrucktDurch] int");
			sb.Append(",[DI_GedrucktAm] datetime");
			// smallint columns pair with Int16 parameters of size 2 and precision 5.
			sb.Append(",[DI_Status] smallint");
			sb.Append(",[DI_PrntOptText] ntext");
			sb.Append(",[DI_PrntOptGenText] ntext");
			sb.Append(",[DI_PropShowOnStart] smallint");
			sb.Append(",[DI_NichtLoeschbar] smallint");
			sb.Append(",[DI_NichtVortragbar] smallint");
			sb.Append(",[DI_AktBuchMonat] int");
			sb.Append(",[dlIconNr] int");
			sb.Append(",[dlParentDocID] int");
			// The nvarchar lengths here, 10, 255 and 300, reappear as the parameter sizes for
			// these columns.
			sb.Append(",[dcZustand] nvarchar(10)");
			sb.Append(",[DokV_ID] int");
			sb.Append(",[flZustKanzlei] int");
			sb.Append(",[dcDummyInfo] nvarchar(255)");
			sb.Append(",[dcFilePath] nvarchar(300)");
			sb.Append(",[dlFeatures] int");
			// binary(8) rather than timestamp, because SQL Server refuses explicit values for a
			// timestamp column, and the OUTPUT clauses insert the row's eight-byte timestamp into
			// this table.
			sb.Append(",[timestamp] binary(8)");
			// dcDMSKey is the only varchar column; its parameter is still created as DbType.String
			// with size 100.
			sb.Append(",[dcDMSKey] varchar(100)");
			sb.Append(",[dlEncryption] int");
			// The semicolon ends the declaration so that the next statement starts cleanly.
			sb.Append("); ");

			

			// MERGE is available in SQL Server from major version 10 on, so older servers get the
			// two-statement form in the else branch. The version is queried on every call, so the
			// shape follows the server the connection reaches.
			if (connection.GetDatabaseVersion().Major >= 10)
			{
				// The target table has no alias, so later clauses name it in full as
				// [dbo].[DokumentInfo].
				sb.Append("MERGE [dbo].[DokumentInfo] ");

				// The source is a one-row derived table built from the parameters. Each valid
				// column becomes a named source column, including DI_Id and timestamp, which the
				// ON and WHEN MATCHED conditions read.
				sb.Append("USING (SELECT ");

				// Each block adds a column only when the poco marks it valid. A column left out
				// here cannot be assigned in SET or supplied in the INSERT, since those clauses
				// draw on the same checks.
				if (poco.GetIsValidFast("DI_Id"))
				{
					// For the first item written, isFirst is still false, so no comma precedes it;
					// valid DI_Id and Zt_Id give "@DI_Id AS [DI_Id], @Zt_Id AS [Zt_Id]".
					sb.Append(isFirst? ", " : "");
					sb.Append("@DI_Id AS [DI_Id]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("Zt_Id"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@Zt_Id AS [Zt_Id]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("Ps_Id"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@Ps_Id AS [Ps_Id]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_DocInfo"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@DI_DocInfo AS [DI_DocInfo]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_AngelegtDurch"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@DI_AngelegtDurch AS [DI_AngelegtDurch]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_AngelegtAm"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@DI_AngelegtAm AS [DI_AngelegtAm]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_BearbeitetDurch"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@DI_BearbeitetDurch AS [DI_BearbeitetDurch]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_BearbeitetAm"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@DI_BearbeitetAm AS [DI_BearbeitetAm]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_GeoeffnetDurch"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@DI_GeoeffnetDurch AS [DI_GeoeffnetDurch]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_GeoeffnetAm"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@DI_GeoeffnetAm AS [DI_GeoeffnetAm]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_GedrucktDurch"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@DI_GedrucktDurch AS [DI_GedrucktDurch]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_GedrucktAm"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@DI_GedrucktAm AS [DI_GedrucktAm]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_Status"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@DI_Status AS [DI_Status]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_PrntOptText"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@DI_PrntOptText AS [DI_PrntOptText]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_PrntOptGenText"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@DI_PrntOptGenText AS [DI_PrntOptGenText]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_PropShowOnStart"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@DI_PropShowOnStart AS [DI_PropShowOnStart]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_NichtLoeschbar"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@DI_NichtLoeschbar AS [DI_NichtLoeschbar]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_NichtVortragbar"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@DI_NichtVortragbar AS [DI_NichtVortragbar]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_AktBuchMonat"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@DI_AktBuchMonat AS [DI_AktBuchMonat]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("dlIconNr"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@dlIconNr AS [dlIconNr]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("dlParentDocID"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@dlParentDocID AS [dlParentDocID]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("dcZustand"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@dcZustand AS [dcZustand]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DokV_ID"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@DokV_ID AS [DokV_ID]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("flZustKanzlei"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@flZustKanzlei AS [flZustKanzlei]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("dcDummyInfo"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@dcDummyInfo AS [dcDummyInfo]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("dcFilePath"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@dcFilePath AS [dcFilePath]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("dlFeatures"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@dlFeatures AS [dlFeatures]");
					isFirst = true;
				}
				// timestamp joins the source only for the WHEN MATCHED comparison; it appears in
				// neither the SET list nor the insert list.
				if (poco.GetIsValidFast("timestamp"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@timestamp AS [timestamp]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("dcDMSKey"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@dcDMSKey AS [dcDMSKey]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("dlEncryption"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@dlEncryption AS [dlEncryption]");
					isFirst = true;
				}
				
				// [source] is the alias that the ON, WHEN MATCHED and SET clauses refer to.
				sb.Append(") [source] ");

				// Rows match on DI_Id alone. If DI_Id is not valid, the source has no such column
				// and the statement cannot compile, so this shape needs the key set.
				sb.Append(" ON [dbo].[DokumentInfo].[DI_Id] = [source].[DI_Id]");

				// Optimistic concurrency guard: a matched row is updated only if its stored
				// timestamp is not newer than the supplied one. Example: stored 0x0000000000000005
				// against supplied 0x0000000000000004 fails the test. The row counts as matched,
				// so WHEN NOT MATCHED does not fire either, nothing is output, and the final
				// SELECT returns no row.
				sb.Append(" WHEN MATCHED AND [dbo].[DokumentInfo].[timestamp] <= source.[timestamp]");
				
				sb.Append(" THEN UPDATE SET ");
				// The SET list starts empty, so the comma flag is cleared again.
				isFirst = false;
				
				// DI_Id is left out of the SET list: it is the match key and already equal on both
				// sides.
				if (poco.GetIsValidFast("Zt_Id"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[Zt_Id] = source.[Zt_Id]");
					isFirst = true;

				}
				
				if (poco.GetIsValidFast("Ps_Id"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[Ps_Id] = source.[Ps_Id]");
					isFirst = true;

				}
				
				if (poco.GetIsValidFast("DI_DocInfo"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[DI_DocInfo] = source.[DI_DocInfo]");
					isFirst = true;

				}
				
				if (poco.GetIsValidFast("DI_AngelegtDurch"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[DI_AngelegtDurch] = source.[DI_AngelegtDurch]");
					isFirst = true;

				}
				
				if (poco.GetIsValidFast("DI_AngelegtAm"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[DI_AngelegtAm] = source.[DI_AngelegtAm]");
					isFirst = true;

				}
				
				if (poco.GetIsValidFast("DI_BearbeitetDurch"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[DI_BearbeitetDurch] = source.[DI_BearbeitetDurch]");
					isFirst = true;

				}
				
				if (poco.GetIsValidFast("DI_BearbeitetAm"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[DI_BearbeitetAm] = source.[DI_BearbeitetAm]");
					isFirst = true;

				}
				
				if (poco.GetIsValidFast("DI_GeoeffnetDurch"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[DI_GeoeffnetDurch] = source.[DI_GeoeffnetDurch]");
					isFirst = true;

				}
				
				if (poco.GetIsValidFast("DI_GeoeffnetAm"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[DI_GeoeffnetAm] = source.[DI_GeoeffnetAm]");
					isFirst = true;

				}
				
				if (poco.GetIsValidFast("DI_GedrucktDurch"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[DI_GedrucktDurch] = source.[DI_GedrucktDurch]");
					isFirst = true;

				}
				
				if (poco.GetIsValidFast("DI_GedrucktAm"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[DI_GedrucktAm] = source.[DI_GedrucktAm]");
					isFirst = true;

				}
				
				if (poco.GetIsValidFast("DI_Status"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[DI_Status] = source.[DI_Status]");
					isFirst = true;

				}
				
				if (poco.GetIsValidFast("DI_PrntOptText"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[DI_PrntOptText] = source.[DI_PrntOptText]");
					isFirst = true;

				}
				
				if (poco.GetIsValidFast("DI_PrntOptGenText"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[DI_PrntOptGenText] = source.[DI_PrntOptGenText]");
					isFirst = true;

				}
				
				if (poco.GetIsValidFast("DI_PropShowOnStart"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[DI_PropShowOnStart] = source.[DI_PropShowOnStart]");
					isFirst = true;

				}
				
				if (poco.GetIsValidFast("DI_NichtLoeschbar"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[DI_NichtLoeschbar] = source.[DI_NichtLoeschbar]");
					isFirst = true;

				}
				
				if (poco.GetIsValidFast("DI_NichtVortragbar"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[DI_NichtVortragbar] = source.[DI_NichtVortragbar]");
					isFirst = true;

				}
				
				if (poco.GetIsValidFast("DI_AktBuchMonat"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[DI_AktBuchMonat] = source.[DI_AktBuchMonat]");
					isFirst = true;

				}
				
				if (poco.GetIsValidFast("dlIconNr"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dlIconNr] = source.[dlIconNr]");
					isFirst = true;

				}
				
				if (poco.GetIsValidFast("dlParentDocID"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dlParentDocID] = source.[dlParentDocID]");
					isFirst = true;

				}
				
				if (poco.GetIsValidFast("dcZustand"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dcZustand] = source.[dcZustand]");
					isFirst = true;

				}
				
				if (poco.GetIsValidFast("DokV_ID"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[DokV_ID] = source.[DokV_ID]");
					isFirst = true;

				}
				
				if (poco.GetIsValidFast("flZustKanzlei"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[flZustKanzlei] = source.[flZustKanzlei]");
					isFirst = true;

				}
				
				if (poco.GetIsValidFast("dcDummyInfo"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dcDummyInfo] = source.[dcDummyInfo]");
					isFirst = true;

				}
				
				if (poco.GetIsValidFast("dcFilePath"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dcFilePath] = source.[dcFilePath]");
					isFirst = true;

				}
				
				if (poco.GetIsValidFast("dlFeatures"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dlFeatures] = source.[dlFeatures]");
					isFirst = true;

				}
				
				// timestamp is skipped between dlFeatures and dcDMSKey, because SQL Server
				// maintains a timestamp column itself and rejects assignments to it.
				if (poco.GetIsValidFast("dcDMSKey"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dcDMSKey] = source.[dcDMSKey]");
					isFirst = true;

				}
				
				// The SET list holds only valid columns other than DI_Id and timestamp, so this
				// shape needs at least one such column to form a complete UPDATE SET clause.
				if (poco.GetIsValidFast("dlEncryption"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dlEncryption] = source.[dlEncryption]");
					isFirst = true;

				}
				
				// A source row whose DI_Id matches no stored row is inserted from the same valid
				// columns; the timestamp test plays no part here.
				sb.Append(" WHEN NOT MATCHED THEN INSERT(");
				
				// A new list starts, so the comma flag is cleared again.
				isFirst = false;

				// DI_Id is written when valid, so a new row takes the key supplied in the poco.
				if (poco.GetIsValidFast("DI_Id"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[DI_Id]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("Zt_Id"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[Zt_Id]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("Ps_Id"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[Ps_Id]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_DocInfo"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[DI_DocInfo]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_AngelegtDurch"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[DI_AngelegtDurch]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_AngelegtAm"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[DI_AngelegtAm]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_BearbeitetDurch"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[DI_BearbeitetDurch]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_BearbeitetAm"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[DI_BearbeitetAm]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_GeoeffnetDurch"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[DI_GeoeffnetDurch]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_GeoeffnetAm"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[DI_GeoeffnetAm]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_GedrucktDurch"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[DI_GedrucktDurch]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_GedrucktAm"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[DI_GedrucktAm]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_Status"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[DI_Status]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_PrntOptText"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[DI_PrntOptText]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_PrntOptGenText"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[DI_PrntOptGenText]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_PropShowOnStart"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[DI_PropShowOnStart]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_NichtLoeschbar"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[DI_NichtLoeschbar]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_NichtVortragbar"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[DI_NichtVortragbar]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_AktBuchMonat"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[DI_AktBuchMonat]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("dlIconNr"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dlIconNr]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("dlParentDocID"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dlParentDocID]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("dcZustand"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dcZustand]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DokV_ID"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[DokV_ID]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("flZustKanzlei"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[flZustKanzlei]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("dcDummyInfo"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dcDummyInfo]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("dcFilePath"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dcFilePath]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("dlFeatures"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dlFeatures]");
					isFirst = true;
				}
				// timestamp is again skipped between dlFeatures and dcDMSKey, because the server
				// assigns it for the new row.
				if (poco.GetIsValidFast("dcDMSKey"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dcDMSKey]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("dlEncryption"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dlEncryption]");
					isFirst = true;
				}
				
				// The VALUES list walks the same columns in the same order as the column list
				// above, which keeps each parameter paired with its column. Both runs of checks
				// must be changed together.
				sb.Append(") VALUES (");
				
				isFirst = false;

				// Same checks as the insert column list, so the value count always equals the
				// column count.
				if (poco.GetIsValidFast("DI_Id"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@DI_Id");
					isFirst = true;
				}
				if (poco.GetIsValidFast("Zt_Id"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@Zt_Id");
					isFirst = true;
				}
				if (poco.GetIsValidFast("Ps_Id"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@Ps_Id");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_DocInfo"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@DI_DocInfo");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_AngelegtDurch"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@DI_AngelegtDurch");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_AngelegtAm"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@DI_AngelegtAm");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_BearbeitetDurch"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@DI_BearbeitetDurch");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_BearbeitetAm"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@DI_BearbeitetAm");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_GeoeffnetDurch"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@DI_GeoeffnetDurch");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_GeoeffnetAm"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@DI_GeoeffnetAm");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_GedrucktDurch"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@DI_GedrucktDurch");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_GedrucktAm"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@DI_GedrucktAm");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_Status"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@DI_Status");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_PrntOptText"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@DI_PrntOptText");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_PrntOptGenText"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@DI_PrntOptGenText");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_PropShowOnStart"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@DI_PropShowOnStart");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_NichtLoeschbar"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@DI_NichtLoeschbar");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_NichtVortragbar"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@DI_NichtVortragbar");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_AktBuchMonat"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@DI_AktBuchMonat");
					isFirst = true;
				}
				if (poco.GetIsValidFast("dlIconNr"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@dlIconNr");
					isFirst = true;
				}
				if (poco.GetIsValidFast("dlParentDocID"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@dlParentDocID");
					isFirst = true;
				}
				if (poco.GetIsValidFast("dcZustand"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@dcZustand");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DokV_ID"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@DokV_ID");
					isFirst = true;
				}
				if (poco.GetIsValidFast("flZustKanzlei"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@flZustKanzlei");
					isFirst = true;
				}
				if (poco.GetIsValidFast("dcDummyInfo"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@dcDummyInfo");
					isFirst = true;
				}
				if (poco.GetIsValidFast("dcFilePath"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@dcFilePath");
					isFirst = true;
				}
				if (poco.GetIsValidFast("dlFeatures"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@dlFeatures");
					isFirst = true;
				}
				if (poco.GetIsValidFast("dcDMSKey"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@dcDMSKey");
					isFirst = true;
				}
				if (poco.GetIsValidFast("dlEncryption"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@dlEncryption");
					isFirst = true;
				}

				// OUTPUT lists every column regardless of validity. The result row therefore also
				// shows values the poco did not send, such as column defaults on insert, unchanged
				// columns on update, and the newly assigned timestamp.
				sb.Append(") OUTPUT ");

				// MERGE OUTPUT gives Inserted only for an insert, and both Inserted and Deleted
				// for an update. Inserted holds the row as written in both cases, so a column
				// updated to NULL reports NULL.
				sb.Append("Inserted.[DI_Id] AS [DI_Id]");
				sb.Append(",Inserted.[Zt_Id] AS [Zt_Id]");
				sb.Append(",Inserted.[Ps_Id] AS [Ps_Id]");
				sb.Append(",Inserted.[DI_DocInfo] AS [DI_DocInfo]");
				sb.Append(",Inserted.[DI_AngelegtDurch] AS [DI_AngelegtDurch]");
				sb.Append(",Inserted.[DI_AngelegtAm] AS [DI_AngelegtAm]");
				sb.Append(",Inserted.[DI_BearbeitetDurch] AS [DI_BearbeitetDurch]");
				sb.Append(",Inserted.[DI_BearbeitetAm] AS [DI_BearbeitetAm]");
				sb.Append(",Inserted.[DI_GeoeffnetDurch] AS [DI_GeoeffnetDurch]");
				sb.Append(",Inserted.[DI_GeoeffnetAm] AS [DI_GeoeffnetAm]");
				sb.Append(",Inserted.[DI_GedrucktDurch] AS [DI_GedrucktDurch]");
				sb.Append(",Inserted.[DI_GedrucktAm] AS [DI_GedrucktAm]");
				sb.Append(",Inserted.[DI_Status] AS [DI_Status]");
				sb.Append(",Inserted.[DI_PrntOptText] AS [DI_PrntOptText]");
				sb.Append(",Inserted.[DI_PrntOptGenText] AS [DI_PrntOptGenText]");
				sb.Append(",Inserted.[DI_PropShowOnStart] AS [DI_PropShowOnStart]");
				sb.Append(",Inserted.[DI_NichtLoeschbar] AS [DI_NichtLoeschbar]");
				sb.Append(",Inserted.[DI_NichtVortragbar] AS [DI_NichtVortragbar]");
				sb.Append(",Inserted.[DI_AktBuchMonat] AS [DI_AktBuchMonat]");
				sb.Append(",Inserted.[dlIconNr] AS [dlIconNr]");
				sb.Append(",Inserted.[dlParentDocID] AS [dlParentDocID]");
				sb.Append(",Inserted.[dcZustand] AS [dcZustand]");
				sb.Append(",Inserted.[DokV_ID] AS [DokV_ID]");
				sb.Append(",Inserted.[flZustKanzlei] AS [flZustKanzlei]");
				sb.Append(",Inserted.[dcDummyInfo] AS [dcDummyInfo]");
				sb.Append(",Inserted.[dcFilePath] AS [dcFilePath]");
				sb.Append(",Inserted.[dlFeatures] AS [dlFeatures]");
				// Inserted.[timestamp] carries the value the server just assigned, stored in the
				// binary(8) column of @tmpTab.
				sb.Append(",Inserted.[timestamp] AS [timestamp]");
				sb.Append(",Inserted.[dcDMSKey] AS [dcDMSKey]");
				sb.Append(",Inserted.[dlEncryption] AS [dlEncryption]");

				// OUTPUT goes INTO @tmpTab because SQL Server rejects an OUTPUT clause without
				// INTO on a table with enabled triggers. The semicolon also closes the MERGE,
				// which SQL Server requires to be terminated.
				sb.Append(" INTO @tmpTab; ");

				// The batch's result set comes from here. It holds the written row, or nothing
				// when the timestamp guard blocked the update.
				sb.Append("SELECT * FROM @tmpTab; ");


			}
			else
			{
				// Below version 10, the guarded update runs first, and an insert follows only when
				// nothing was updated and no row with the key exists. Both statements run in
				// sequence inside this one batch.
				sb.Append(" UPDATE [dbo].[DokumentInfo] SET ");

				// The SET list starts empty, so the comma flag is cleared.
				isFirst = false;

				// The same columns as the MERGE SET list, but the values come straight from the
				// parameters because there is no source table here.
				if (poco.GetIsValidFast("Zt_Id"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[Zt_Id] = @Zt_Id");

					isFirst = true;
				}

				if (poco.GetIsValidFast("Ps_Id"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[Ps_Id] = @Ps_Id");

					isFirst = true;
				}

				if (poco.GetIsValidFast("DI_DocInfo"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[DI_DocInfo] = @DI_DocInfo");

					isFirst = true;
				}

				if (poco.GetIsValidFast("DI_AngelegtDurch"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[DI_AngelegtDurch] = @DI_AngelegtDurch");

					isFirst = true;
				}

				if (poco.GetIsValidFast("DI_AngelegtAm"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[DI_AngelegtAm] = @DI_AngelegtAm");

					isFirst = true;
				}

				if (poco.GetIsValidFast("DI_BearbeitetDurch"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[DI_BearbeitetDurch] = @DI_BearbeitetDurch");

					isFirst = true;
				}

				if (poco.GetIsValidFast("DI_BearbeitetAm"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[DI_BearbeitetAm] = @DI_BearbeitetAm");

					isFirst = true;
				}

				if (poco.GetIsValidFast("DI_GeoeffnetDurch"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[DI_GeoeffnetDurch] = @DI_GeoeffnetDurch");

					isFirst = true;
				}

				if (poco.GetIsValidFast("DI_GeoeffnetAm"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[DI_GeoeffnetAm] = @DI_GeoeffnetAm");

					isFirst = true;
				}

				if (poco.GetIsValidFast("DI_GedrucktDurch"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[DI_GedrucktDurch] = @DI_GedrucktDurch");

					isFirst = true;
				}

				if (poco.GetIsValidFast("DI_GedrucktAm"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[DI_GedrucktAm] = @DI_GedrucktAm");

					isFirst = true;
				}

				if (poco.GetIsValidFast("DI_Status"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[DI_Status] = @DI_Status");

					isFirst = true;
				}

				if (poco.GetIsValidFast("DI_PrntOptText"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[DI_PrntOptText] = @DI_PrntOptText");

					isFirst = true;
				}

				if (poco.GetIsValidFast("DI_PrntOptGenText"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[DI_PrntOptGenText] = @DI_PrntOptGenText");

					isFirst = true;
				}

				if (poco.GetIsValidFast("DI_PropShowOnStart"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[DI_PropShowOnStart] = @DI_PropShowOnStart");

					isFirst = true;
				}

				if (poco.GetIsValidFast("DI_NichtLoeschbar"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[DI_NichtLoeschbar] = @DI_NichtLoeschbar");

					isFirst = true;
				}

				if (poco.GetIsValidFast("DI_NichtVortragbar"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[DI_NichtVortragbar] = @DI_NichtVortragbar");

					isFirst = true;
				}

				if (poco.GetIsValidFast("DI_AktBuchMonat"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[DI_AktBuchMonat] = @DI_AktBuchMonat");

					isFirst = true;
				}

				if (poco.GetIsValidFast("dlIconNr"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[dlIconNr] = @dlIconNr");

					isFirst = true;
				}

				if (poco.GetIsValidFast("dlParentDocID"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[dlParentDocID] = @dlParentDocID");

					isFirst = true;
				}

				if (poco.GetIsValidFast("dcZustand"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[dcZustand] = @dcZustand");

					isFirst = true;
				}

				if (poco.GetIsValidFast("DokV_ID"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[DokV_ID] = @DokV_ID");

					isFirst = true;
				}

				if (poco.GetIsValidFast("flZustKanzlei"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[flZustKanzlei] = @flZustKanzlei");

					isFirst = true;
				}

				if (poco.GetIsValidFast("dcDummyInfo"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[dcDummyInfo] = @dcDummyInfo");

					isFirst = true;
				}

				if (poco.GetIsValidFast("dcFilePath"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[dcFilePath] = @dcFilePath");

					isFirst = true;
				}

				if (poco.GetIsValidFast("dlFeatures"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[dlFeatures] = @dlFeatures");

					isFirst = true;
				}

				if (poco.GetIsValidFast("dcDMSKey"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[dcDMSKey] = @dcDMSKey");

					isFirst = true;
				}

				// dlEncryption is the last SET item; as in the MERGE branch, DI_Id and timestamp
				// are never assigned.
				if (poco.GetIsValidFast("dlEncryption"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[dlEncryption] = @dlEncryption");

					isFirst = true;
				}

				// In an UPDATE, the Inserted pseudo-table holds each row after the change, so this
				// reports the new values and the new timestamp.
				sb.Append(" OUTPUT ");

				sb.Append("Inserted.[DI_Id] AS [DI_Id]");
				sb.Append(",Inserted.[Zt_Id] AS [Zt_Id]");
				sb.Append(",Inserted.[Ps_Id] AS [Ps_Id]");
				sb.Append(",Inserted.[DI_DocInfo] AS [DI_DocInfo]");
				sb.Append(",Inserted.[DI_AngelegtDurch] AS [DI_AngelegtDurch]");
				sb.Append(",Inserted.[DI_AngelegtAm] AS [DI_AngelegtAm]");
				sb.Append(",Inserted.[DI_BearbeitetDurch] AS [DI_BearbeitetDurch]");
				sb.Append(",Inserted.[DI_BearbeitetAm] AS [DI_BearbeitetAm]");
				sb.Append(",Inserted.[DI_GeoeffnetDurch] AS [DI_GeoeffnetDurch]");
				sb.Append(",Inserted.[DI_GeoeffnetAm] AS [DI_GeoeffnetAm]");
				sb.Append(",Inserted.[DI_GedrucktDurch] AS [DI_GedrucktDurch]");
				sb.Append(",Inserted.[DI_GedrucktAm] AS [DI_GedrucktAm]");
				sb.Append(",Inserted.[DI_Status] AS [DI_Status]");
				sb.Append(",Inserted.[DI_PrntOptText] AS [DI_PrntOptText]");
				sb.Append(",Inserted.[DI_PrntOptGenText] AS [DI_PrntOptGenText]");
				sb.Append(",Inserted.[DI_PropShowOnStart] AS [DI_PropShowOnStart]");
				sb.Append(",Inserted.[DI_NichtLoeschbar] AS [DI_NichtLoeschbar]");
				sb.Append(",Inserted.[DI_NichtVortragbar] AS [DI_NichtVortragbar]");
				sb.Append(",Inserted.[DI_AktBuchMonat] AS [DI_AktBuchMonat]");
				sb.Append(",Inserted.[dlIconNr] AS [dlIconNr]");
				sb.Append(",Inserted.[dlParentDocID] AS [dlParentDocID]");
				sb.Append(",Inserted.[dcZustand] AS [dcZustand]");
				sb.Append(",Inserted.[DokV_ID] AS [DokV_ID]");
				sb.Append(",Inserted.[flZustKanzlei] AS [flZustKanzlei]");
				sb.Append(",Inserted.[dcDummyInfo] AS [dcDummyInfo]");
				sb.Append(",Inserted.[dcFilePath] AS [dcFilePath]");
				sb.Append(",Inserted.[dlFeatures] AS [dlFeatures]");
				sb.Append(",Inserted.[timestamp] AS [timestamp]");
				sb.Append(",Inserted.[dcDMSKey] AS [dcDMSKey]");
				sb.Append(",Inserted.[dlEncryption] AS [dlEncryption]");
			
				// T-SQL places an UPDATE's OUTPUT ... INTO before its WHERE clause, which is why
				// the filter is appended after it.
				sb.Append(" INTO @tmpTab ");

				// This filter names @DI_Id and @timestamp without checking validity, so both
				// parameters must exist for the batch to run.
				sb.Append(" WHERE [dbo].[DokumentInfo].[DI_Id] = @DI_Id");
				// Same guard as the MERGE branch: a row whose stored timestamp is newer is left
				// unchanged and produces no output row.
				sb.Append(" AND [dbo].[DokumentInfo].[timestamp] <= @timestamp");

				// The semicolon ends the UPDATE before the IF that decides on inserting.
				sb.Append("; ");
			
			
				// Insert only when the update output nothing and no row has this DI_Id. Example:
				// an existing row with a newer timestamp leaves @tmpTab with 0 rows, but the
				// second count is 1, so no insert runs and the result is empty, as in the MERGE
				// branch.
				sb.Append(" IF 0 = (SELECT COUNT_BIG(*) FROM @tmpTab) ");
				// COUNT_BIG returns bigint; only the comparison with zero matters, so the width of
				// the count type has no effect.
				sb.Append(" AND 0 = (SELECT COUNT_BIG(*) FROM [dbo].[DokumentInfo] ");
				sb.Append(" WHERE [dbo].[DokumentInfo].[DI_Id] = @DI_Id");

				// The closing parenthesis ends the IF condition, and the INSERT that follows is
				// the single statement it guards.
				sb.Append(")");
				
				
				
				// The columns are qualified with the table name here, and their order must match
				// the VALUES list appended after the OUTPUT clause.
				sb.Append("INSERT INTO [dbo].[DokumentInfo](");

				// A new list starts, so the comma flag is cleared.
				isFirst = false;

				// DI_Id is inserted when valid; the update above used it only in its WHERE filter.
				if (poco.GetIsValidFast("DI_Id"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[DI_Id]");

					isFirst = true;
				}

				if (poco.GetIsValidFast("Zt_Id"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[Zt_Id]");

					isFirst = true;
				}

				if (poco.GetIsValidFast("Ps_Id"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[Ps_Id]");

					isFirst = true;
				}

				if (poco.GetIsValidFast("DI_DocInfo"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[DI_DocInfo]");

					isFirst = true;
				}

				if (poco.GetIsValidFast("DI_AngelegtDurch"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[DI_AngelegtDurch]");

					isFirst = true;
				}

				if (poco.GetIsValidFast("DI_AngelegtAm"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[DI_AngelegtAm]");

					isFirst = true;
				}

				if (poco.GetIsValidFast("DI_BearbeitetDurch"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[DI_BearbeitetDurch]");

					isFirst = true;
				}

				if (poco.GetIsValidFast("DI_BearbeitetAm"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[DI_BearbeitetAm]");

					isFirst = true;
				}

				if (poco.GetIsValidFast("DI_GeoeffnetDurch"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[DI_GeoeffnetDurch]");

					isFirst = true;
				}

				if (poco.GetIsValidFast("DI_GeoeffnetAm"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[DI_GeoeffnetAm]");

					isFirst = true;
				}

				if (poco.GetIsValidFast("DI_GedrucktDurch"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[DI_GedrucktDurch]");

					isFirst = true;
				}

				if (poco.GetIsValidFast("DI_GedrucktAm"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[DI_GedrucktAm]");

					isFirst = true;
				}

				if (poco.GetIsValidFast("DI_Status"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[DI_Status]");

					isFirst = true;
				}

				if (poco.GetIsValidFast("DI_PrntOptText"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[DI_PrntOptText]");

					isFirst = true;
				}

				if (poco.GetIsValidFast("DI_PrntOptGenText"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[DI_PrntOptGenText]");

					isFirst = true;
				}

				if (poco.GetIsValidFast("DI_PropShowOnStart"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[DI_PropShowOnStart]");

					isFirst = true;
				}

				if (poco.GetIsValidFast("DI_NichtLoeschbar"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[DI_NichtLoeschbar]");

					isFirst = true;
				}

				if (poco.GetIsValidFast("DI_NichtVortragbar"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[DI_NichtVortragbar]");

					isFirst = true;
				}

				if (poco.GetIsValidFast("DI_AktBuchMonat"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[DI_AktBuchMonat]");

					isFirst = true;
				}

				if (poco.GetIsValidFast("dlIconNr"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[dlIconNr]");

					isFirst = true;
				}

				if (poco.GetIsValidFast("dlParentDocID"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[dlParentDocID]");

					isFirst = true;
				}

				if (poco.GetIsValidFast("dcZustand"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[dcZustand]");

					isFirst = true;
				}

				if (poco.GetIsValidFast("DokV_ID"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[DokV_ID]");

					isFirst = true;
				}

				if (poco.GetIsValidFast("flZustKanzlei"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[flZustKanzlei]");

					isFirst = true;
				}

				if (poco.GetIsValidFast("dcDummyInfo"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[dcDummyInfo]");

					isFirst = true;
				}

				if (poco.GetIsValidFast("dcFilePath"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[dcFilePath]");

					isFirst = true;
				}

				if (poco.GetIsValidFast("dlFeatures"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[dlFeatures]");

					isFirst = true;
				}

				// timestamp is skipped between dlFeatures and dcDMSKey, as in every column list
				// that writes to the table.
				if (poco.GetIsValidFast("dcDMSKey"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[dcDMSKey]");

					isFirst = true;
				}

				if (poco.GetIsValidFast("dlEncryption"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("[dbo].[DokumentInfo].[dlEncryption]");

					isFirst = true;
				}

				// In an INSERT, the OUTPUT clause sits between the column list and VALUES, so it
				// is emitted before the values.
				sb.Append(") OUTPUT ");

				sb.Append("Inserted.[DI_Id] AS [DI_Id]");
				sb.Append(",Inserted.[Zt_Id] AS [Zt_Id]");
				sb.Append(",Inserted.[Ps_Id] AS [Ps_Id]");
				sb.Append(",Inserted.[DI_DocInfo] AS [DI_DocInfo]");
				sb.Append(",Inserted.[DI_AngelegtDurch] AS [DI_AngelegtDurch]");
				sb.Append(",Inserted.[DI_AngelegtAm] AS [DI_AngelegtAm]");
				sb.Append(",Inserted.[DI_BearbeitetDurch] AS [DI_BearbeitetDurch]");
				sb.Append(",Inserted.[DI_BearbeitetAm] AS [DI_BearbeitetAm]");
				sb.Append(",Inserted.[DI_GeoeffnetDurch] AS [DI_GeoeffnetDurch]");
				sb.Append(",Inserted.[DI_GeoeffnetAm] AS [DI_GeoeffnetAm]");
				sb.Append(",Inserted.[DI_GedrucktDurch] AS [DI_GedrucktDurch]");
				sb.Append(",Inserted.[DI_GedrucktAm] AS [DI_GedrucktAm]");
				sb.Append(",Inserted.[DI_Status] AS [DI_Status]");
				sb.Append(",Inserted.[DI_PrntOptText] AS [DI_PrntOptText]");
				sb.Append(",Inserted.[DI_PrntOptGenText] AS [DI_PrntOptGenText]");
				sb.Append(",Inserted.[DI_PropShowOnStart] AS [DI_PropShowOnStart]");
				sb.Append(",Inserted.[DI_NichtLoeschbar] AS [DI_NichtLoeschbar]");
				sb.Append(",Inserted.[DI_NichtVortragbar] AS [DI_NichtVortragbar]");
				sb.Append(",Inserted.[DI_AktBuchMonat] AS [DI_AktBuchMonat]");
				sb.Append(",Inserted.[dlIconNr] AS [dlIconNr]");
				sb.Append(",Inserted.[dlParentDocID] AS [dlParentDocID]");
				sb.Append(",Inserted.[dcZustand] AS [dcZustand]");
				sb.Append(",Inserted.[DokV_ID] AS [DokV_ID]");
				sb.Append(",Inserted.[flZustKanzlei] AS [flZustKanzlei]");
				sb.Append(",Inserted.[dcDummyInfo] AS [dcDummyInfo]");
				sb.Append(",Inserted.[dcFilePath] AS [dcFilePath]");
				sb.Append(",Inserted.[dlFeatures] AS [dlFeatures]");
				sb.Append(",Inserted.[timestamp] AS [timestamp]");
				sb.Append(",Inserted.[dcDMSKey] AS [dcDMSKey]");
				sb.Append(",Inserted.[dlEncryption] AS [dlEncryption]");

				// The update and the insert write into the same @tmpTab, and the IF guard lets the
				// insert run only when the update wrote nothing there.
				sb.Append(" INTO @tmpTab ");

				// The VALUES list follows the same checks and order as the column list above,
				// keeping parameters paired with columns.
				sb.Append("VALUES (");

				// The values list starts empty, so the comma flag is cleared.
				isFirst = false;

				if (poco.GetIsValidFast("DI_Id"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@DI_Id");

					isFirst = true;
				}

				if (poco.GetIsValidFast("Zt_Id"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@Zt_Id");

					isFirst = true;
				}

				if (poco.GetIsValidFast("Ps_Id"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@Ps_Id");

					isFirst = true;
				}

				if (poco.GetIsValidFast("DI_DocInfo"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@DI_DocInfo");

					isFirst = true;
				}

				if (poco.GetIsValidFast("DI_AngelegtDurch"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@DI_AngelegtDurch");

					isFirst = true;
				}

				if (poco.GetIsValidFast("DI_AngelegtAm"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@DI_AngelegtAm");

					isFirst = true;
				}

				if (poco.GetIsValidFast("DI_BearbeitetDurch"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@DI_BearbeitetDurch");

					isFirst = true;
				}

				if (poco.GetIsValidFast("DI_BearbeitetAm"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@DI_BearbeitetAm");

					isFirst = true;
				}

				if (poco.GetIsValidFast("DI_GeoeffnetDurch"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@DI_GeoeffnetDurch");

					isFirst = true;
				}

				if (poco.GetIsValidFast("DI_GeoeffnetAm"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@DI_GeoeffnetAm");

					isFirst = true;
				}

				if (poco.GetIsValidFast("DI_GedrucktDurch"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@DI_GedrucktDurch");

					isFirst = true;
				}

				if (poco.GetIsValidFast("DI_GedrucktAm"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@DI_GedrucktAm");

					isFirst = true;
				}

				if (poco.GetIsValidFast("DI_Status"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@DI_Status");

					isFirst = true;
				}

				if (poco.GetIsValidFast("DI_PrntOptText"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@DI_PrntOptText");

					isFirst = true;
				}

				if (poco.GetIsValidFast("DI_PrntOptGenText"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@DI_PrntOptGenText");

					isFirst = true;
				}

				if (poco.GetIsValidFast("DI_PropShowOnStart"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@DI_PropShowOnStart");

					isFirst = true;
				}

				if (poco.GetIsValidFast("DI_NichtLoeschbar"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@DI_NichtLoeschbar");

					isFirst = true;
				}

				if (poco.GetIsValidFast("DI_NichtVortragbar"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@DI_NichtVortragbar");

					isFirst = true;
				}

				if (poco.GetIsValidFast("DI_AktBuchMonat"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@DI_AktBuchMonat");

					isFirst = true;
				}

				if (poco.GetIsValidFast("dlIconNr"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@dlIconNr");

					isFirst = true;
				}

				if (poco.GetIsValidFast("dlParentDocID"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@dlParentDocID");

					isFirst = true;
				}

				if (poco.GetIsValidFast("dcZustand"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@dcZustand");

					isFirst = true;
				}

				if (poco.GetIsValidFast("DokV_ID"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@DokV_ID");

					isFirst = true;
				}

				if (poco.GetIsValidFast("flZustKanzlei"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@flZustKanzlei");

					isFirst = true;
				}

				if (poco.GetIsValidFast("dcDummyInfo"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@dcDummyInfo");

					isFirst = true;
				}

				if (poco.GetIsValidFast("dcFilePath"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@dcFilePath");

					isFirst = true;
				}

				if (poco.GetIsValidFast("dlFeatures"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@dlFeatures");

					isFirst = true;
				}

				

				// As in the column list, dcDMSKey follows dlFeatures directly. A column present in
				// one list but not the other would make the INSERT fail on a column count
				// mismatch.
				if (poco.GetIsValidFast("dcDMSKey"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@dcDMSKey");

					isFirst = true;
				}

				if (poco.GetIsValidFast("dlEncryption"))
				{
					sb.Append(isFirst? ", " : "");
					sb.Append("@dlEncryption");

					isFirst = true;
				}

				// Closes the VALUES list and the guarded INSERT.
				sb.Append("); ");
				// The final result is the updated or inserted row, or no row when the timestamp
				// guard stopped the update.
				sb.Append("SELECT * FROM @tmpTab;");
			}


			// A parameter is created for each valid column, under the same @-name the SQL text
			// uses. Each call passes name, DbType, size, precision and scale, but no value.
			List<DbParameter> paramList = new List<DbParameter>();
			// DI_Id gets a parameter only when valid, even though both the MERGE ON clause and the
			// fallback WHERE clause read it.
			if (poco.GetIsValidFast("DI_Id"))
			{
				// Int32 parameters use size 4 and precision 10: an int is four bytes, and its
				// largest value, 2147483647, has ten digits.
				paramList.Add(connection.CreateParameter("@DI_Id", DbType.Int32, (int) 4, (byte) 10, (byte) 0));
			}

			if (poco.GetIsValidFast("Zt_Id"))
			{
				paramList.Add(connection.CreateParameter("@Zt_Id", DbType.Int32, (int) 4, (byte) 10, (byte) 0));
			}

			if (poco.GetIsValidFast("Ps_Id"))
			{
				paramList.Add(connection.CreateParameter("@Ps_Id", DbType.Int32, (int) 4, (byte) 10, (byte) 0));
			}

			if (poco.GetIsValidFast("DI_DocInfo"))
			{
				// DbType.String with size -1 is the form ADO.NET providers such as SqlClient treat
				// as unbounded, fitting the ntext column.
				paramList.Add(connection.CreateParameter("@DI_DocInfo", DbType.String, (int) -1, (byte) 0, (byte) 0));
			}

			if (poco.GetIsValidFast("DI_AngelegtDurch"))
			{
				paramList.Add(connection.CreateParameter("@DI_AngelegtDurch", DbType.Int32, (int) 4, (byte) 10, (byte) 0));
			}

			if (poco.GetIsValidFast("DI_AngelegtAm"))
			{
				// datetime parameters use 8 bytes, precision 23 for the text form yyyy-mm-dd
				// hh:mm:ss.fff, and scale 3 for the milliseconds.
				paramList.Add(connection.CreateParameter("@DI_AngelegtAm", DbType.DateTime, (int) 8, (byte) 23, (byte) 3));
			}

			if (poco.GetIsValidFast("DI_BearbeitetDurch"))
			{
				paramList.Add(connection.CreateParameter("@DI_BearbeitetDurch", DbType.Int32, (int) 4, (byte) 10, (byte) 0));
			}

			if (poco.GetIsValidFast("DI_BearbeitetAm"))
			{
				paramList.Add(connection.CreateParameter("@DI_BearbeitetAm", DbType.DateTime, (int) 8, (byte) 23, (byte) 3));
			}

			if (poco.GetIsValidFast("DI_GeoeffnetDurch"))
			{
				paramList.Add(connection.CreateParameter("@DI_GeoeffnetDurch", DbType.Int32, (int) 4, (byte) 10, (byte) 0));
			}

			if (poco.GetIsValidFast("DI_GeoeffnetAm"))
			{
				paramList.Add(connection.CreateParameter("@DI_GeoeffnetAm", DbType.DateTime, (int) 8, (byte) 23, (byte) 3));
			}

			if (poco.GetIsValidFast("DI_GedrucktDurch"))
			{
				paramList.Add(connection.CreateParameter("@DI_GedrucktDurch", DbType.Int32, (int) 4, (byte) 10, (byte) 0));
			}

			if (poco.GetIsValidFast("DI_GedrucktAm"))
			{
				paramList.Add(connection.CreateParameter("@DI_GedrucktAm", DbType.DateTime, (int) 8, (byte) 23, (byte) 3));
			}

			if (poco.GetIsValidFast("DI_Status"))
			{
				// smallint parameters use 2 bytes and precision 5, since 32767 has five digits.
				paramList.Add(connection.CreateParameter("@DI_Status", DbType.Int16, (int) 2, (byte) 5, (byte) 0));
			}

			if (poco.GetIsValidFast("DI_PrntOptText"))
			{
				paramList.Add(connection.CreateParameter("@DI_PrntOptText", DbType.String, (int) -1, (byte) 0, (byte) 0));
			}

			if (poco.GetIsValidFast("DI_PrntOptGenText"))
			{
				paramList.Add(connection.CreateParameter("@DI_PrntOptGenText", DbType.String, (int) -1, (byte) 0, (byte) 0));
			}

			if (poco.GetIsValidFast("DI_PropShowOnStart"))
			{
				paramList.Add(connection.CreateParameter("@DI_PropShowOnStart", DbType.Int16, (int) 2, (byte) 5, (byte) 0));
			}

			if (poco.GetIsValidFast("DI_NichtLoeschbar"))
			{
				paramList.Add(connection.CreateParameter("@DI_NichtLoeschbar", DbType.Int16, (int) 2, (byte) 5, (byte) 0));
			}

			if (poco.GetIsValidFast("DI_NichtVortragbar"))
			{
				paramList.Add(connection.CreateParameter("@DI_NichtVortragbar", DbType.Int16, (int) 2, (byte) 5, (byte) 0));
			}

			if (poco.GetIsValidFast("DI_AktBuchMonat"))
			{
				paramList.Add(connection.CreateParameter("@DI_AktBuchMonat", DbType.Int32, (int) 4, (byte) 10, (byte) 0));
			}

			if (poco.GetIsValidFast("dlIconNr"))
			{
				paramList.Add(connection.CreateParameter("@dlIconNr", DbType.Int32, (int) 4, (byte) 10, (byte) 0));
			}

			if (poco.GetIsValidFast("dlParentDocID"))
			{
				paramList.Add(connection.CreateParameter("@dlParentDocID", DbType.Int32, (int) 4, (byte) 10, (byte) 0));
			}

			if (poco.GetIsValidFast("dcZustand"))
			{
				// String parameters take the column's declared length as their size, here 10 for
				// nvarchar(10).
				paramList.Add(connection.CreateParameter("@dcZustand", DbType.String, (int) 10, (byte) 0, (byte) 0));
			}

			if (poco.GetIsValidFast("DokV_ID"))
			{
				paramList.Add(connection.CreateParameter("@DokV_ID", DbType.Int32, (int) 4, (byte) 10, (byte) 0));
			}

			if (poco.GetIsValidFast("flZustKanzlei"))
			{
				paramList.Add(connection.CreateParameter("@flZustKanzlei", DbType.Int32, (int) 4, (byte) 10, (byte) 0));
			}

			if (poco.GetIsValidFast("dcDummyInfo"))
			{
				// Size 255 matches the nvarchar(255) column dcDummyInfo in @tmpTab.
				paramList.Add(connection.CreateParameter("@dcDummyInfo", DbType.String, (int) 255, (byte) 0, (byte) 0));
			}

			if (poco.GetIsValidFast("dcFilePath"))
			{
				// Size 300 matches the nvarchar(300) column dcFilePath in @tmpTab.
				paramList.Add(connection.CreateParameter("@dcFilePath", DbType.String, (int) 300, (byte) 0, (byte) 0));
			}

			if (poco.GetIsValidFast("dlFeatures"))
			{
				paramList.Add(connection.CreateParameter("@dlFeatures", DbType.Int32, (int) 4, (byte) 10, (byte) 0));
			}

			if (poco.GetIsValidFast("timestamp"))
			{
				// timestamp goes in as 8 binary bytes. It is only read by the WHEN MATCHED and
				// WHERE comparisons and is never written to the table.
				paramList.Add(connection.CreateParameter("@timestamp", DbType.Binary, (int) 8, (byte) 0, (byte) 0));
			}

			if (poco.GetIsValidFast("dcDMSKey"))
			{
				// Size 100 matches varchar(100), though the parameter is created as DbType.String.
				paramList.Add(connection.CreateParameter("@dcDMSKey", DbType.String, (int) 100, (byte) 0, (byte) 0));
			}

			if (poco.GetIsValidFast("dlEncryption"))
			{
				paramList.Add(connection.CreateParameter("@dlEncryption", DbType.Int32, (int) 4, (byte) 10, (byte) 0));
			}

			// The array follows the column order, while the SQL text refers to each parameter by
			// name.
			return connection.CreateCommand(sb.ToString(), CommandType.Text, paramList.ToArray());
		}		
	}
}
