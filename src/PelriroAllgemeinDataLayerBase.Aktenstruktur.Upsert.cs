/*
 * Builds one parameterised SQL Server command that upserts a single row of [dbo].[Aktenstruktur]
 * and returns that row as it is stored afterwards. Each optional column goes into the statement
 * only when poco.GetIsValidFast reports it valid, and the same check decides which DbParameters
 * are created, so placeholders and parameters stay in step. On servers with major version 10 or
 * higher the command is one MERGE; on older servers it is an UPDATE and then a conditional INSERT.
 * Both paths send their OUTPUT rows into the @tmpTab table variable and finish with a SELECT from
 * it, so the caller gets one result set either way.
 */
using Microsoft.Practices.Composite.Presentation.Events;
using Microsoft.Practices.ServiceLocation;
using Daltetec.Framework.Server.Core.DataLayerInterfaces;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Pelriro.Server.Core.DataLayerInterfaces;
using Daltetec.Pelriro.Shared.Core.Allgemein;
using System;
using System.Data;
using System.Text;

namespace Daltetec.Pelriro.Server.Modules.Allgemein {
	public abstract partial class PelriroAllgemeinDataLayerBase {
		#region private methods
		private static IDatabaseCommand CreateInsertOrUpdateCommand(IDatabaseConnection connection, AktenstrukturPoco poco) {
			StringBuilder sql = new StringBuilder();
			// Despite its name, isFirst turns true once any item has been written to the current
			// list. From then on, each later item is preceded by ", ", so the first item gets no
			// leading comma. It is set back to false before every new list.
			bool isFirst = false;
			// Declares a table variable with all eighteen columns, whatever the poco marks valid,
			// because every OUTPUT clause below writes all eighteen Inserted columns into it. The
			// columns must stay in the same order as those OUTPUT lists, since OUTPUT ... INTO is
			// given no column list and so fills the columns by position.
			sql.Append("DECLARE @tmpTab table(");
			sql.Append("[AS_Id] int");
			sql.Append(",[Akt_Id] int");
			sql.Append(",[DI_Id] int");
			sql.Append(",[Zt_Id] int");
			sql.Append(",[DokV_Id] int");
			sql.Append(",[Reg_Id] int");
			sql.Append(",[App_Id] int");
			// The nvarchar(50) width matches the size 50 given to the @AS_Text parameter below.
			sql.Append(",[AS_Text] nvarchar(50)");
			sql.Append(",[AS_Link] smallint");
			sql.Append(",[AS_ParentId] int");
			sql.Append(",[AS_SortNr] int");
			sql.Append(",[AS_System] smallint");
			// Declared as ntext to match the column, and paired with the size -1 given to the
			// @dmProperties parameter below.
			sql.Append(",[dmProperties] ntext");
			sql.Append(",[flRegTree] int");
			sql.Append(",[FilterGroupId] uniqueidentifier");
			sql.Append(",[ReleaseType] int");
			sql.Append(",[ReleaseId] uniqueidentifier");
			sql.Append(",[AS_LinkSourceId] int");
			sql.Append("); ");
			// Only the major part of the reported server version is checked. For example, major 10
			// or higher takes the single MERGE path, while 9 takes the separate UPDATE/INSERT
			// path.
			if (connection.GetDatabaseVersion().Major >= 10) {
				// MERGE ... OUTPUT ist erst ab SQL Server 2008 möglich
				sql.Append("MERGE [dbo].[Aktenstruktur] ");
				// The source is a one-row derived table with no FROM, built only from the valid
				// parameters. Each value is aliased to its column name, so the later clauses can
				// refer to it as source.[column].
				sql.Append("USING (SELECT ");
				// AS_Id is put into the source like every other column, only when valid. The ON
				// clause below matches on [source].[AS_Id].
				if (poco.GetIsValidFast("AS_Id")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@AS_Id AS [AS_Id]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("Akt_Id")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@Akt_Id AS [Akt_Id]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_Id")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@DI_Id AS [DI_Id]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("Zt_Id")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@Zt_Id AS [Zt_Id]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DokV_Id")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@DokV_Id AS [DokV_Id]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("Reg_Id")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@Reg_Id AS [Reg_Id]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("App_Id")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@App_Id AS [App_Id]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("AS_Text")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@AS_Text AS [AS_Text]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("AS_Link")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@AS_Link AS [AS_Link]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("AS_ParentId")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@AS_ParentId AS [AS_ParentId]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("AS_SortNr")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@AS_SortNr AS [AS_SortNr]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("AS_System")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@AS_System AS [AS_System]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("dmProperties")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@dmProperties AS [dmProperties]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("flRegTree")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@flRegTree AS [flRegTree]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("FilterGroupId")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@FilterGroupId AS [FilterGroupId]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("ReleaseType")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@ReleaseType AS [ReleaseType]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("ReleaseId")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@ReleaseId AS [ReleaseId]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("AS_LinkSourceId")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@AS_LinkSourceId AS [AS_LinkSourceId]");
					isFirst = true;
				}
				sql.Append(") [source] ");
				// A match on AS_Id decides between the update branch and the insert branch. At
				// most one row is expected, given the single-row source.
				sql.Append(" ON [dbo].[Aktenstruktur].[AS_Id] = [source].[AS_Id]");
				sql.Append(" WHEN MATCHED");
				sql.Append(" THEN UPDATE SET ");
				// The SET list leaves out AS_Id, the match key, so an existing row keeps its key.
				// It starts at Akt_Id with a fresh separator state.
				isFirst = false;
				if (poco.GetIsValidFast("Akt_Id")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[Akt_Id] = source.[Akt_Id]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_Id")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[DI_Id] = source.[DI_Id]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("Zt_Id")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[Zt_Id] = source.[Zt_Id]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DokV_Id")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[DokV_Id] = source.[DokV_Id]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("Reg_Id")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[Reg_Id] = source.[Reg_Id]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("App_Id")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[App_Id] = source.[App_Id]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("AS_Text")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[AS_Text] = source.[AS_Text]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("AS_Link")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[AS_Link] = source.[AS_Link]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("AS_ParentId")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[AS_ParentId] = source.[AS_ParentId]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("AS_SortNr")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[AS_SortNr] = source.[AS_SortNr]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("AS_System")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[AS_System] = source.[AS_System]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("dmProperties")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[dmProperties] = source.[dmProperties]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("flRegTree")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[flRegTree] = source.[flRegTree]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("FilterGroupId")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[FilterGroupId] = source.[FilterGroupId]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("ReleaseType")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[ReleaseType] = source.[ReleaseType]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("ReleaseId")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[ReleaseId] = source.[ReleaseId]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("AS_LinkSourceId")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[AS_LinkSourceId] = source.[AS_LinkSourceId]");
					isFirst = true;
				}
				// The insert column list includes AS_Id when it is valid, so a new row takes the
				// key the caller supplied rather than leaving it out.
				sql.Append(" WHEN NOT MATCHED THEN INSERT(");
				isFirst = false;
				if (poco.GetIsValidFast("AS_Id")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[AS_Id]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("Akt_Id")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[Akt_Id]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_Id")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[DI_Id]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("Zt_Id")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[Zt_Id]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DokV_Id")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[DokV_Id]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("Reg_Id")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[Reg_Id]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("App_Id")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[App_Id]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("AS_Text")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[AS_Text]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("AS_Link")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[AS_Link]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("AS_ParentId")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[AS_ParentId]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("AS_SortNr")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[AS_SortNr]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("AS_System")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[AS_System]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("dmProperties")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[dmProperties]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("flRegTree")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[flRegTree]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("FilterGroupId")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[FilterGroupId]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("ReleaseType")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[ReleaseType]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("ReleaseId")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[ReleaseId]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("AS_LinkSourceId")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[AS_LinkSourceId]");
					isFirst = true;
				}
				// VALUES walks the columns in the same order and with the same validity checks as
				// the column list above, so each placeholder lines up with its column.
				sql.Append(") VALUES (");
				isFirst = false;
				if (poco.GetIsValidFast("AS_Id")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@AS_Id");
					isFirst = true;
				}
				if (poco.GetIsValidFast("Akt_Id")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@Akt_Id");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_Id")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@DI_Id");
					isFirst = true;
				}
				if (poco.GetIsValidFast("Zt_Id")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@Zt_Id");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DokV_Id")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@DokV_Id");
					isFirst = true;
				}
				if (poco.GetIsValidFast("Reg_Id")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@Reg_Id");
					isFirst = true;
				}
				if (poco.GetIsValidFast("App_Id")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@App_Id");
					isFirst = true;
				}
				if (poco.GetIsValidFast("AS_Text")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@AS_Text");
					isFirst = true;
				}
				if (poco.GetIsValidFast("AS_Link")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@AS_Link");
					isFirst = true;
				}
				if (poco.GetIsValidFast("AS_ParentId")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@AS_ParentId");
					isFirst = true;
				}
				if (poco.GetIsValidFast("AS_SortNr")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@AS_SortNr");
					isFirst = true;
				}
				if (poco.GetIsValidFast("AS_System")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@AS_System");
					isFirst = true;
				}
				if (poco.GetIsValidFast("dmProperties")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@dmProperties");
					isFirst = true;
				}
				if (poco.GetIsValidFast("flRegTree")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@flRegTree");
					isFirst = true;
				}
				if (poco.GetIsValidFast("FilterGroupId")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@FilterGroupId");
					isFirst = true;
				}
				if (poco.GetIsValidFast("ReleaseType")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@ReleaseType");
					isFirst = true;
				}
				if (poco.GetIsValidFast("ReleaseId")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@ReleaseId");
					isFirst = true;
				}
				if (poco.GetIsValidFast("AS_LinkSourceId")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@AS_LinkSourceId");
					isFirst = true;
				}
				// The OUTPUT column order must mirror the @tmpTab declaration exactly, because
				// INTO @tmpTab is given without a column list.
				sql.Append(") OUTPUT ");
				// On both an update and an insert, Inserted holds the whole row as it is now
				// stored, so the result row reflects what is now stored, including columns this
				// statement did not touch and columns set to NULL.
				sql.Append("Inserted.[AS_Id] AS [AS_Id]");
				sql.Append(",Inserted.[Akt_Id] AS [Akt_Id]");
				sql.Append(",Inserted.[DI_Id] AS [DI_Id]");
				sql.Append(",Inserted.[Zt_Id] AS [Zt_Id]");
				sql.Append(",Inserted.[DokV_Id] AS [DokV_Id]");
				sql.Append(",Inserted.[Reg_Id] AS [Reg_Id]");
				sql.Append(",Inserted.[App_Id] AS [App_Id]");
				sql.Append(",Inserted.[AS_Text] AS [AS_Text]");
				sql.Append(",Inserted.[AS_Link] AS [AS_Link]");
				sql.Append(",Inserted.[AS_ParentId] AS [AS_ParentId]");
				sql.Append(",Inserted.[AS_SortNr] AS [AS_SortNr]");
				sql.Append(",Inserted.[AS_System] AS [AS_System]");
				sql.Append(",Inserted.[dmProperties] AS [dmProperties]");
				sql.Append(",Inserted.[flRegTree] AS [flRegTree]");
				sql.Append(",Inserted.[FilterGroupId] AS [FilterGroupId]");
				sql.Append(",Inserted.[ReleaseType] AS [ReleaseType]");
				sql.Append(",Inserted.[ReleaseId] AS [ReleaseId]");
				sql.Append(",Inserted.[AS_LinkSourceId] AS [AS_LinkSourceId]");
				// SQL Server requires a MERGE statement to end with a semicolon, so the ";" here
				// is required. SQL Server also rejects OUTPUT without INTO on a target table that
				// has enabled triggers, and writing into @tmpTab satisfies that rule.
				sql.Append(" INTO @tmpTab; ");
				// Returns the captured row as the command's result set: the updated row on a
				// match, the inserted row otherwise.
				sql.Append("SELECT * FROM @tmpTab; ");
			} else {
				// Servers below major version 10 emulate the upsert in two steps: first try to
				// update the row whose key is @AS_Id, then insert only if nothing was updated.
				// Here too AS_Id is left out of the SET list.
				sql.Append(" UPDATE [dbo].[Aktenstruktur] SET ");
				isFirst = false;
				if (poco.GetIsValidFast("Akt_Id")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[dbo].[Aktenstruktur].[Akt_Id] = @Akt_Id");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_Id")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[dbo].[Aktenstruktur].[DI_Id] = @DI_Id");
					isFirst = true;
				}
				if (poco.GetIsValidFast("Zt_Id")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[dbo].[Aktenstruktur].[Zt_Id] = @Zt_Id");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DokV_Id")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[dbo].[Aktenstruktur].[DokV_Id] = @DokV_Id");
					isFirst = true;
				}
				if (poco.GetIsValidFast("Reg_Id")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[dbo].[Aktenstruktur].[Reg_Id] = @Reg_Id");
					isFirst = true;
				}
				if (poco.GetIsValidFast("App_Id")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[dbo].[Aktenstruktur].[App_Id] = @App_Id");
					isFirst = true;
				}
				if (poco.GetIsValidFast("AS_Text")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[dbo].[Aktenstruktur].[AS_Text] = @AS_Text");
					isFirst = true;
				}
				if (poco.GetIsValidFast("AS_Link")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[dbo].[Aktenstruktur].[AS_Link] = @AS_Link");
					isFirst = true;
				}
				if (poco.GetIsValidFast("AS_ParentId")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[dbo].[Aktenstruktur].[AS_ParentId] = @AS_ParentId");
					isFirst = true;
				}
				if (poco.GetIsValidFast("AS_SortNr")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[dbo].[Aktenstruktur].[AS_SortNr] = @AS_SortNr");
					isFirst = true;
				}
				if (poco.GetIsValidFast("AS_System")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[dbo].[Aktenstruktur].[AS_System] = @AS_System");
					isFirst = true;
				}
				if (poco.GetIsValidFast("dmProperties")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[dbo].[Aktenstruktur].[dmProperties] = @dmProperties");
					isFirst = true;
				}
				if (poco.GetIsValidFast("flRegTree")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[dbo].[Aktenstruktur].[flRegTree] = @flRegTree");
					isFirst = true;
				}
				if (poco.GetIsValidFast("FilterGroupId")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[dbo].[Aktenstruktur].[FilterGroupId] = @FilterGroupId");
					isFirst = true;
				}
				if (poco.GetIsValidFast("ReleaseType")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[dbo].[Aktenstruktur].[ReleaseType] = @ReleaseType");
					isFirst = true;
				}
				if (poco.GetIsValidFast("ReleaseId")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[dbo].[Aktenstruktur].[ReleaseId] = @ReleaseId");
					isFirst = true;
				}
				if (poco.GetIsValidFast("AS_LinkSourceId")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[dbo].[Aktenstruktur].[AS_LinkSourceId] = @AS_LinkSourceId");
					isFirst = true;
				}
				// In T-SQL, the OUTPUT ... INTO clause of an UPDATE must come after SET and before
				// WHERE. Inserted here holds the post-update values of each changed row.
				sql.Append(" OUTPUT ");
				sql.Append("Inserted.[AS_Id] AS [AS_Id]");
				sql.Append(",Inserted.[Akt_Id] AS [Akt_Id]");
				sql.Append(",Inserted.[DI_Id] AS [DI_Id]");
				sql.Append(",Inserted.[Zt_Id] AS [Zt_Id]");
				sql.Append(",Inserted.[DokV_Id] AS [DokV_Id]");
				sql.Append(",Inserted.[Reg_Id] AS [Reg_Id]");
				sql.Append(",Inserted.[App_Id] AS [App_Id]");
				sql.Append(",Inserted.[AS_Text] AS [AS_Text]");
				sql.Append(",Inserted.[AS_Link] AS [AS_Link]");
				sql.Append(",Inserted.[AS_ParentId] AS [AS_ParentId]");
				sql.Append(",Inserted.[AS_SortNr] AS [AS_SortNr]");
				sql.Append(",Inserted.[AS_System] AS [AS_System]");
				sql.Append(",Inserted.[dmProperties] AS [dmProperties]");
				sql.Append(",Inserted.[flRegTree] AS [flRegTree]");
				sql.Append(",Inserted.[FilterGroupId] AS [FilterGroupId]");
				sql.Append(",Inserted.[ReleaseType] AS [ReleaseType]");
				sql.Append(",Inserted.[ReleaseId] AS [ReleaseId]");
				sql.Append(",Inserted.[AS_LinkSourceId] AS [AS_LinkSourceId]");
				sql.Append(" INTO @tmpTab ");
				// The row to update is chosen by @AS_Id. The update writes one row into @tmpTab
				// for each row it changes.
				sql.Append(" WHERE [dbo].[Aktenstruktur].[AS_Id] = @AS_Id");
				sql.Append("; ");
				// An empty @tmpTab means the UPDATE changed no row, so only then does the INSERT
				// run. If the UPDATE found its row, the INSERT is skipped and @tmpTab keeps the
				// updated row.
				sql.Append(" IF 0 = (SELECT COUNT_BIG(*) FROM @tmpTab) ");
				// The insert column list follows the same column order and validity checks as the
				// VALUES list further down.
				sql.Append("INSERT INTO [dbo].[Aktenstruktur](");
				isFirst = false;
				if (poco.GetIsValidFast("AS_Id")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[dbo].[Aktenstruktur].[AS_Id]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("Akt_Id")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[dbo].[Aktenstruktur].[Akt_Id]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_Id")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[dbo].[Aktenstruktur].[DI_Id]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("Zt_Id")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[dbo].[Aktenstruktur].[Zt_Id]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DokV_Id")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[dbo].[Aktenstruktur].[DokV_Id]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("Reg_Id")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[dbo].[Aktenstruktur].[Reg_Id]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("App_Id")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[dbo].[Aktenstruktur].[App_Id]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("AS_Text")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[dbo].[Aktenstruktur].[AS_Text]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("AS_Link")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[dbo].[Aktenstruktur].[AS_Link]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("AS_ParentId")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[dbo].[Aktenstruktur].[AS_ParentId]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("AS_SortNr")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[dbo].[Aktenstruktur].[AS_SortNr]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("AS_System")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[dbo].[Aktenstruktur].[AS_System]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("dmProperties")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[dbo].[Aktenstruktur].[dmProperties]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("flRegTree")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[dbo].[Aktenstruktur].[flRegTree]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("FilterGroupId")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[dbo].[Aktenstruktur].[FilterGroupId]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("ReleaseType")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[dbo].[Aktenstruktur].[ReleaseType]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("ReleaseId")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[dbo].[Aktenstruktur].[ReleaseId]");
					isFirst = true;
				}
				if (poco.GetIsValidFast("AS_LinkSourceId")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("[dbo].[Aktenstruktur].[AS_LinkSourceId]");
					isFirst = true;
				}
				// In T-SQL, the OUTPUT ... INTO clause of an INSERT sits between the column list
				// and VALUES. The captured row goes into the same @tmpTab, which is empty at this
				// point.
				sql.Append(") OUTPUT ");
				sql.Append("Inserted.[AS_Id] AS [AS_Id]");
				sql.Append(",Inserted.[Akt_Id] AS [Akt_Id]");
				sql.Append(",Inserted.[DI_Id] AS [DI_Id]");
				sql.Append(",Inserted.[Zt_Id] AS [Zt_Id]");
				sql.Append(",Inserted.[DokV_Id] AS [DokV_Id]");
				sql.Append(",Inserted.[Reg_Id] AS [Reg_Id]");
				sql.Append(",Inserted.[App_Id] AS [App_Id]");
				sql.Append(",Inserted.[AS_Text] AS [AS_Text]");
				sql.Append(",Inserted.[AS_Link] AS [AS_Link]");
				sql.Append(",Inserted.[AS_ParentId] AS [AS_ParentId]");
				sql.Append(",Inserted.[AS_SortNr] AS [AS_SortNr]");
				sql.Append(",Inserted.[AS_System] AS [AS_System]");
				sql.Append(",Inserted.[dmProperties] AS [dmProperties]");
				sql.Append(",Inserted.[flRegTree] AS [flRegTree]");
				sql.Append(",Inserted.[FilterGroupId] AS [FilterGroupId]");
				sql.Append(",Inserted.[ReleaseType] AS [ReleaseType]");
				sql.Append(",Inserted.[ReleaseId] AS [ReleaseId]");
				sql.Append(",Inserted.[AS_LinkSourceId] AS [AS_LinkSourceId]");
				sql.Append(" INTO @tmpTab ");
				// One placeholder is written per valid column, in the same order as the column
				// list above.
				sql.Append("VALUES (");
				isFirst = false;
				if (poco.GetIsValidFast("AS_Id")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@AS_Id");
					isFirst = true;
				}
				if (poco.GetIsValidFast("Akt_Id")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@Akt_Id");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DI_Id")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@DI_Id");
					isFirst = true;
				}
				if (poco.GetIsValidFast("Zt_Id")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@Zt_Id");
					isFirst = true;
				}
				if (poco.GetIsValidFast("DokV_Id")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@DokV_Id");
					isFirst = true;
				}
				if (poco.GetIsValidFast("Reg_Id")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@Reg_Id");
					isFirst = true;
				}
				if (poco.GetIsValidFast("App_Id")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@App_Id");
					isFirst = true;
				}
				if (poco.GetIsValidFast("AS_Text")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@AS_Text");
					isFirst = true;
				}
				if (poco.GetIsValidFast("AS_Link")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@AS_Link");
					isFirst = true;
				}
				if (poco.GetIsValidFast("AS_ParentId")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@AS_ParentId");
					isFirst = true;
				}
				if (poco.GetIsValidFast("AS_SortNr")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@AS_SortNr");
					isFirst = true;
				}
				if (poco.GetIsValidFast("AS_System")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@AS_System");
					isFirst = true;
				}
				if (poco.GetIsValidFast("dmProperties")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@dmProperties");
					isFirst = true;
				}
				if (poco.GetIsValidFast("flRegTree")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@flRegTree");
					isFirst = true;
				}
				if (poco.GetIsValidFast("FilterGroupId")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@FilterGroupId");
					isFirst = true;
				}
				if (poco.GetIsValidFast("ReleaseType")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@ReleaseType");
					isFirst = true;
				}
				if (poco.GetIsValidFast("ReleaseId")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@ReleaseId");
					isFirst = true;
				}
				if (poco.GetIsValidFast("AS_LinkSourceId")) {
					sql.Append(isFirst ? ", " : "");
					sql.Append("@AS_LinkSourceId");
					isFirst = true;
				}
				sql.Append("); ");
				// Whichever statement ran has left its rows in @tmpTab, so this one SELECT returns
				// the result in both cases.
				sql.Append("SELECT * FROM @tmpTab;");
			}

			// Parameters are created under the same GetIsValidFast checks as the placeholders, so
			// every @name in the SQL has a parameter and no extra parameters are added. This
			// method passes no poco values to CreateParameter, only the name, a DbType and three
			// numbers.
			System.Collections.Generic.List<System.Data.Common.DbParameter> parameters = new System.Collections.Generic.List<System.Data.Common.DbParameter>();
			if (poco.GetIsValidFast("AS_Id")) {
				parameters.Add(connection.CreateParameter("@AS_Id",
					System.Data.DbType.Int32, 4, 10, 0)
					);
			}
			if (poco.GetIsValidFast("Akt_Id")) {
				parameters.Add(connection.CreateParameter("@Akt_Id",
					System.Data.DbType.Int32, 4, 10, 0)
					);
			}
			if (poco.GetIsValidFast("DI_Id")) {
				parameters.Add(connection.CreateParameter("@DI_Id",
					System.Data.DbType.Int32, 4, 10, 0)
					);
			}
			if (poco.GetIsValidFast("Zt_Id")) {
				parameters.Add(connection.CreateParameter("@Zt_Id",
					System.Data.DbType.Int32, 4, 10, 0)
					);
			}
			if (poco.GetIsValidFast("DokV_Id")) {
				parameters.Add(connection.CreateParameter("@DokV_Id",
					System.Data.DbType.Int32, 4, 10, 0)
					);
			}
			if (poco.GetIsValidFast("Reg_Id")) {
				parameters.Add(connection.CreateParameter("@Reg_Id",
					System.Data.DbType.Int32, 4, 10, 0)
					);
			}
			if (poco.GetIsValidFast("App_Id")) {
				parameters.Add(connection.CreateParameter("@App_Id",
					System.Data.DbType.Int32, 4, 10, 0)
					);
			}
			// AS_Text is passed as a String with 50 as its first number, matching the nvarchar(50)
			// column in @tmpTab.
			if (poco.GetIsValidFast("AS_Text")) {
				parameters.Add(connection.CreateParameter("@AS_Text",
					System.Data.DbType.String, 50, 0, 0)
					);
			}
			// The smallint columns AS_Link and AS_System are passed as Int16, with 2 and 5 as
			// their numbers, unlike the Int32 columns, which use 4 and 10.
			if (poco.GetIsValidFast("AS_Link")) {
				parameters.Add(connection.CreateParameter("@AS_Link",
					System.Data.DbType.Int16, 2, 5, 0)
					);
			}
			if (poco.GetIsValidFast("AS_ParentId")) {
				parameters.Add(connection.CreateParameter("@AS_ParentId",
					System.Data.DbType.Int32, 4, 10, 0)
					);
			}
			if (poco.GetIsValidFast("AS_SortNr")) {
				parameters.Add(connection.CreateParameter("@AS_SortNr",
					System.Data.DbType.Int32, 4, 10, 0)
					);
			}
			if (poco.GetIsValidFast("AS_System")) {
				parameters.Add(connection.CreateParameter("@AS_System",
					System.Data.DbType.Int16, 2, 5, 0)
					);
			}
			// dmProperties is the only parameter given -1 as its first number, the same position
			// where AS_Text gets 50. It is the ntext column.
			if (poco.GetIsValidFast("dmProperties")) {
				parameters.Add(connection.CreateParameter("@dmProperties",
					System.Data.DbType.String, -1, 0, 0)
					);
			}
			if (poco.GetIsValidFast("flRegTree")) {
				parameters.Add(connection.CreateParameter("@flRegTree",
					System.Data.DbType.Int32, 4, 10, 0)
					);
			}
			// The uniqueidentifier columns FilterGroupId and ReleaseId are passed as Guid, with 16
			// as their first number.
			if (poco.GetIsValidFast("FilterGroupId")) {
				parameters.Add(connection.CreateParameter("@FilterGroupId",
					System.Data.DbType.Guid, 16, 0, 0)
					);
			}
			if (poco.GetIsValidFast("ReleaseType")) {
				parameters.Add(connection.CreateParameter("@ReleaseType",
					System.Data.DbType.Int32, 4, 10, 0)
					);
			}
			if (poco.GetIsValidFast("ReleaseId")) {
				parameters.Add(connection.CreateParameter("@ReleaseId",
					System.Data.DbType.Guid, 16, 0, 0)
					);
			}
			if (poco.GetIsValidFast("AS_LinkSourceId")) {
				parameters.Add(connection.CreateParameter("@AS_LinkSourceId",
					System.Data.DbType.Int32, 4, 10, 0)
					);
			}
			// The finished SQL and the collected parameters are handed to the connection as a
			// plain-text command. The parameters go in the order they were added, which matches
			// the order of the placeholders.
			return connection.CreateCommand(sql.ToString(), CommandType.Text, parameters.ToArray());
		}
		#endregion
	}
}
