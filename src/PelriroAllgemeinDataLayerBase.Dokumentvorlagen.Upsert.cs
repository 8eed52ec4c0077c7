/*
 * Builds one parameterized SQL batch that writes a single DokumentvorlagenPoco into
 * [dbo].[Dokumentvorlagen]: it updates the row whose DokV_Id matches, or inserts a new row
 * otherwise, and returns the batch as an unexecuted command. A field enters the column lists only
 * when poco.GetIsValidFast reports it valid. The same test decides which parameters are created,
 * so the text and the parameters stay in step. The server's major version picks the form: a MERGE
 * for 10 and above, otherwise an UPDATE followed by a guarded INSERT. Both forms copy the written
 * row into the table variable @tmpTab and end by selecting it.
 */
using System.Data;
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using Daltetec.Framework.Server.Core.DataLayerInterfaces;
using Daltetec.Framework.Server.Core.DataLayerInterfaces.Paging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Daltetec.Framework.Shared.Core.BasicServices;
using Daltetec.Framework.Shared.Core.BusinessEntities.Paging;
using Daltetec.Pelriro.Server.Core.DataLayerInterfaces;
using Daltetec.Pelriro.Shared.Core.Allgemein;

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    /// <summary>
    /// base class of class with non-standard persistence operations
    /// </summary>
    public abstract partial class PelriroAllgemeinDataLayerBase
    {
        #region CreateInsertOrUpdateCommand() -------------------------------------------
        private static IDatabaseCommand CreateInsertOrUpdateCommand(IDatabaseConnection connection, DokumentvorlagenPoco poco)
        {
            #region initialize ----------------------------------------------------------
            // The whole batch is one string, built in this order: the table variable declaration,
            // then either the MERGE or the UPDATE and INSERT pair, then the closing SELECT.
            // Fragments carry their own leading or trailing spaces, for example " WHEN MATCHED"
            // and ") [source] ", which keeps keywords apart. Dropping such a space would glue two
            // tokens together and break the statement. Because parts are appended in a fixed
            // order, moving an Append call changes the SQL itself, not just its layout.
            StringBuilder sbSql = new StringBuilder();
            // used to track first statetment appended, so we know to add the seperating comma if needed
            bool firstAppendedParamName = false;
            #endregion

            #region formSql declare tmp table -------------------------------------------
            // @tmpTab is the table variable that both SQL forms write into through OUTPUT ...
            // INTO, and the last statement selects it back. Neither OUTPUT clause names target
            // columns, so their expressions fill @tmpTab by position. The column order declared
            // here and the order of every OUTPUT list must therefore stay identical. Adding a
            // column means adding it here and, at the same place, to each OUTPUT list and to the
            // update, insert and parameter sections.
            sbSql.Append(@"DECLARE @tmpTab table(");
            // DokV_Id comes first and serves as the key: the MERGE joins on it, and the older form
            // filters both the UPDATE and the existence check on it. It is also read back first,
            // so the caller sees the key of the written row after an insert as well as after an
            // update.
            sbSql.Append(@"[DokV_Id] int");
            sbSql.Append(@",[Reg_Id] int");
            sbSql.Append(@",[App_Id] int");
            sbSql.Append(@",[DokV_Original] smallint");
            // Declared nvarchar(50), matching the length 50 given to the @DokV_Titel parameter
            // further down. Every text column declared here has a parameter of the same length,
            // for example 255 for the caption and resource columns, 36 for dcGUID and 10 for
            // dcMatchcode.
            sbSql.Append(@",[DokV_Titel] nvarchar(50)");
            sbSql.Append(@",[DokV_Key] int");
            sbSql.Append(@",[DokV_ResID] int");
            sbSql.Append(@",[DokV_Einmalig] smallint");
            sbSql.Append(@",[DokV_InArbeit] smallint");
            sbSql.Append(@",[DokV_Aktenbereich] smallint");
            sbSql.Append(@",[DokV_Druckbar] smallint");
            sbSql.Append(@",[DokV_PropShowOnStart] smallint");
            sbSql.Append(@",[DokV_DocProperties] smallint");
            sbSql.Append(@",[DokV_DocPropTabCaptions] nvarchar(255)");
            sbSql.Append(@",[DokV_DocPrntOpt] smallint");
            sbSql.Append(@",[DokV_DocPrntOptTabCs] nvarchar(50)");
            sbSql.Append(@",[DokV_Properties] smallint");
            sbSql.Append(@",[DokV_PropTabCaptions] nvarchar(255)");
            // DokV_PropString is one of three ntext columns, together with DokV_PrntOptText and
            // DokV_PrntOptGenText. Their parameters are the only ones created with -1 as the
            // length instead of a fixed size.
            sbSql.Append(@",[DokV_PropString] ntext");
            sbSql.Append(@",[DokV_PrntOpt] smallint");
            sbSql.Append(@",[DokV_PrntOptTabCs] nvarchar(50)");
            sbSql.Append(@",[DokV_PrntOptText] ntext");
            sbSql.Append(@",[DokV_PrntOptGenText] ntext");
            sbSql.Append(@",[DokV_Bilanzbericht] smallint");
            sbSql.Append(@",[DokV_PrntCaps] int");
            sbSql.Append(@",[DokV_PrntDlgInfo] nvarchar(255)");
            sbSql.Append(@",[dlDvAktenversion] int");
            sbSql.Append(@",[diAEDokumentstufe] smallint");
            sbSql.Append(@",[dlDvAuslagern] int");
            sbSql.Append(@",[diCreateNodeOnImport] smallint");
            sbSql.Append(@",[dlDokVListeFunctions] int");
            sbSql.Append(@",[flChangedBy] int");
            // ddChanged is the only datetime column. Its parameter is created as DbType.DateTime
            // with 8, 23 and 3, which match the storage bytes, the digit precision and the
            // fractional-second digits of the SQL Server datetime type.
            sbSql.Append(@",[ddChanged] datetime");
            sbSql.Append(@",[diInheritPropsJahresakte] smallint");
            sbSql.Append(@",[flZustKanzlei] int");
            sbSql.Append(@",[dbNoCboZustKanzlei] smallint");
            sbSql.Append(@",[flParentRegDauerakte] int");
            sbSql.Append(@",[flParentRegJahresakte] int");
            sbSql.Append(@",[dlNotifyOnAction] int");
            sbSql.Append(@",[dbDeleted] smallint");
            sbSql.Append(@",[diDokTyp] smallint");
            sbSql.Append(@",[dbPosteingang] smallint");
            sbSql.Append(@",[dbPostausgang] smallint");
            sbSql.Append(@",[dcMatchcode] nvarchar(10)");
            sbSql.Append(@",[dbIntern] smallint");
            sbSql.Append(@",[dlFeatures] int");
            sbSql.Append(@",[dlAPIContainer] int");
            sbSql.Append(@",[dcDvDatenserver] nvarchar(255)");
            sbSql.Append(@",[dbDefault] smallint");
            // dcGUID and the four Resx columns are the only varchar columns in @tmpTab. All other
            // text columns are nvarchar or ntext.
            sbSql.Append(@",[dcGUID] varchar(36)");
            sbSql.Append(@",[ResxKeyTitle] varchar(255)");
            sbSql.Append(@",[ResxNameTitle] varchar(255)");
            sbSql.Append(@",[ResxKeyImage] varchar(255)");
            sbSql.Append(@",[ResxNameImage] varchar(255)");
            // timestamp is the last column and is held as binary(8). Both SQL forms compare the
            // stored value with the @timestamp sent and write only when the stored one is less
            // than or equal. The value is read back through OUTPUT but never appears in an update
            // or insert column list, so whatever value the row ends up with is not supplied by
            // this command.
            sbSql.Append(@",[timestamp] binary(8)");
            // Closes the declaration and ends that statement with a semicolon, so the MERGE or
            // UPDATE appended next starts a separate statement within the same batch.
            sbSql.Append(@"); ");
            #endregion

            #region formSql ------------------------------------------ ---------------------
            // Picks the SQL form from the major version the connection reports. A value of 10 or
            // more gets the single MERGE statement. Anything lower gets an UPDATE followed by an
            // INSERT that runs only when nothing was updated and no row with that DokV_Id exists.
            // For example, a server reporting 11 uses MERGE and one reporting 9 uses the older
            // pair. Both forms write into @tmpTab and end with the same SELECT, so the caller
            // receives the same result shape either way.
            if (connection.GetDatabaseVersion().Major >= 10)
            {
                #region new MERGE-version
                // The MERGE targets the table directly. USING supplies one row built from the
                // parameters, ON matches on DokV_Id, WHEN MATCHED updates, WHEN NOT MATCHED
                // inserts, and OUTPUT copies the resulting row into @tmpTab.
                sbSql.Append(@"MERGE [dbo].[Dokumentvorlagen] ");

                #region the using clause
                // for the records that have been valized
                sbSql.Append(@"USING (SELECT ");

                // Each valid field adds one column to the single-row source, aliased to the target
                // column name so the SET list can refer to source.[name]. Trace with DokV_Id,
                // Reg_Id and timestamp valid and every other field invalid: the source reads
                // SELECT @DokV_Id AS [DokV_Id], @Reg_Id AS [Reg_Id], @timestamp AS [timestamp]. A
                // field whose GetIsValidFast is false is left out of the source, the SET and
                // INSERT lists and the parameters alike.
                if (poco.GetIsValidFast("DokV_Id"))
                {
                    // The flag starts false, so the first column appended gets no leading
                    // separator and every later one gets ", ". If DokV_Id is not valid, the next
                    // valid field becomes the first item and is the one written without the comma.
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_Id AS [DokV_Id]");
                    // Setting the flag after each append tells the next block that a column
                    // already precedes it. It stays true until it is explicitly reset before the
                    // next list.
                    firstAppendedParamName = true;
                }

                // Reg_Id follows DokV_Id in every list of this method. The source, SET, INSERT
                // column, VALUES and parameter sections all test the fields in one shared order,
                // which keeps each INSERT column paired with its VALUES entry.
                if (poco.GetIsValidFast("Reg_Id"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@Reg_Id AS [Reg_Id]");
                    firstAppendedParamName = true;
                }

                // App_Id, like every int column of @tmpTab, is bound as DbType.Int32. The SELECT
                // applies no CAST, so the source column takes its type from that parameter.
                if (poco.GetIsValidFast("App_Id"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@App_Id AS [App_Id]");
                    firstAppendedParamName = true;
                }

                // DokV_Original is a smallint column in @tmpTab and is bound as DbType.Int16.
                // Every smallint column of this table is paired with Int16 the same way.
                if (poco.GetIsValidFast("DokV_Original"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_Original AS [DokV_Original]");
                    firstAppendedParamName = true;
                }

                // DokV_Titel is the first text field in the source. Its value travels as a
                // parameter, never as literal text spliced into the SQL string.
                if (poco.GetIsValidFast("DokV_Titel"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_Titel AS [DokV_Titel]");
                    firstAppendedParamName = true;
                }

                // DokV_Key and DokV_ResID are int fields bound as Int32. The MERGE output reports
                // both through COALESCE with the Deleted value.
                if (poco.GetIsValidFast("DokV_Key"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_Key AS [DokV_Key]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_ResID"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_ResID AS [DokV_ResID]");
                    firstAppendedParamName = true;
                }

                // DokV_Einmalig and DokV_InArbeit are smallint fields bound as Int16. The MERGE
                // output also reads both through COALESCE.
                if (poco.GetIsValidFast("DokV_Einmalig"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_Einmalig AS [DokV_Einmalig]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_InArbeit"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_InArbeit AS [DokV_InArbeit]");
                    firstAppendedParamName = true;
                }

                // DokV_Aktenbereich is the first column whose MERGE output reads Inserted alone
                // instead of a COALESCE with Deleted. Whichever action ran, that yields the value
                // the row holds after the write.
                if (poco.GetIsValidFast("DokV_Aktenbereich"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_Aktenbereich AS [DokV_Aktenbereich]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_Druckbar"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_Druckbar AS [DokV_Druckbar]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PropShowOnStart"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_PropShowOnStart AS [DokV_PropShowOnStart]");
                    firstAppendedParamName = true;
                }

                // The SQL text depends on which fields are valid. Two pocos with different valid
                // sets therefore produce different statements, while two pocos with the same valid
                // set produce identical text that differs only in parameter values.
                if (poco.GetIsValidFast("DokV_DocProperties"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_DocProperties AS [DokV_DocProperties]");
                    firstAppendedParamName = true;
                }

                // DokV_DocPropTabCaptions is nvarchar(255) in @tmpTab, is bound as a String of
                // length 255, and is read back from Inserted alone.
                if (poco.GetIsValidFast("DokV_DocPropTabCaptions"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_DocPropTabCaptions AS [DokV_DocPropTabCaptions]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_DocPrntOpt"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_DocPrntOpt AS [DokV_DocPrntOpt]");
                    firstAppendedParamName = true;
                }

                // DokV_DocPrntOptTabCs is nvarchar(50) and bound with length 50. DokV_PrntOptTabCs
                // further down has the same size, and both are read back from Inserted alone.
                if (poco.GetIsValidFast("DokV_DocPrntOptTabCs"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_DocPrntOptTabCs AS [DokV_DocPrntOptTabCs]");
                    firstAppendedParamName = true;
                }

                // DokV_Properties is a smallint field. Its MERGE output uses COALESCE, while the
                // neighbouring DokV_PropTabCaptions is read from Inserted alone.
                if (poco.GetIsValidFast("DokV_Properties"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_Properties AS [DokV_Properties]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PropTabCaptions"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_PropTabCaptions AS [DokV_PropTabCaptions]");
                    firstAppendedParamName = true;
                }

                // DokV_PropString is the first of the three ntext fields. Its parameter carries -1
                // as its length, and the MERGE output reads it from Inserted alone.
                if (poco.GetIsValidFast("DokV_PropString"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_PropString AS [DokV_PropString]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PrntOpt"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_PrntOpt AS [DokV_PrntOpt]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PrntOptTabCs"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_PrntOptTabCs AS [DokV_PrntOptTabCs]");
                    firstAppendedParamName = true;
                }

                // DokV_PrntOptText and DokV_PrntOptGenText are the other two ntext fields. They
                // follow the same pattern: -1 length on the parameter, and Inserted alone in the
                // MERGE output.
                if (poco.GetIsValidFast("DokV_PrntOptText"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_PrntOptText AS [DokV_PrntOptText]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PrntOptGenText"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_PrntOptGenText AS [DokV_PrntOptGenText]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_Bilanzbericht"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_Bilanzbericht AS [DokV_Bilanzbericht]");
                    firstAppendedParamName = true;
                }

                // DokV_PrntCaps is an int field bound as Int32. Unlike most int columns, its MERGE
                // output reads Inserted alone.
                if (poco.GetIsValidFast("DokV_PrntCaps"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_PrntCaps AS [DokV_PrntCaps]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PrntDlgInfo"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_PrntDlgInfo AS [DokV_PrntDlgInfo]");
                    firstAppendedParamName = true;
                }

                // dlDvAktenversion through dlDokVListeFunctions alternate between int and
                // smallint, bound as Int32 and Int16 respectively. All five are read back through
                // COALESCE in the MERGE output.
                if (poco.GetIsValidFast("dlDvAktenversion"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@dlDvAktenversion AS [dlDvAktenversion]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("diAEDokumentstufe"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@diAEDokumentstufe AS [diAEDokumentstufe]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dlDvAuslagern"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@dlDvAuslagern AS [dlDvAuslagern]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("diCreateNodeOnImport"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@diCreateNodeOnImport AS [diCreateNodeOnImport]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dlDokVListeFunctions"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@dlDokVListeFunctions AS [dlDokVListeFunctions]");
                    firstAppendedParamName = true;
                }

                // flChangedBy is an int field that the MERGE output reads from Inserted alone,
                // like ddChanged just after it.
                if (poco.GetIsValidFast("flChangedBy"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@flChangedBy AS [flChangedBy]");
                    firstAppendedParamName = true;
                }

                // ddChanged is written from the poco like any other field. Nothing in the
                // statement sets it from the server clock, so it changes only when the poco marks
                // it valid.
                if (poco.GetIsValidFast("ddChanged"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@ddChanged AS [ddChanged]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("diInheritPropsJahresakte"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@diInheritPropsJahresakte AS [diInheritPropsJahresakte]");
                    firstAppendedParamName = true;
                }

                // flZustKanzlei is int and read from Inserted alone. The following
                // dbNoCboZustKanzlei is smallint and read through COALESCE.
                if (poco.GetIsValidFast("flZustKanzlei"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@flZustKanzlei AS [flZustKanzlei]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dbNoCboZustKanzlei"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@dbNoCboZustKanzlei AS [dbNoCboZustKanzlei]");
                    firstAppendedParamName = true;
                }

                // flParentRegDauerakte and flParentRegJahresakte are int fields bound as Int32,
                // and both are read back from Inserted alone.
                if (poco.GetIsValidFast("flParentRegDauerakte"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@flParentRegDauerakte AS [flParentRegDauerakte]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("flParentRegJahresakte"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@flParentRegJahresakte AS [flParentRegJahresakte]");
                    firstAppendedParamName = true;
                }

                // dlNotifyOnAction is an int field bound as Int32 and read from Inserted alone in
                // the MERGE output.
                if (poco.GetIsValidFast("dlNotifyOnAction"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@dlNotifyOnAction AS [dlNotifyOnAction]");
                    firstAppendedParamName = true;
                }

                // dbDeleted is written as an ordinary smallint field. This command never deletes a
                // row, so a value here changes only that column.
                if (poco.GetIsValidFast("dbDeleted"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@dbDeleted AS [dbDeleted]");
                    firstAppendedParamName = true;
                }

                // diDokTyp is smallint but read from Inserted alone. Besides DokV_Aktenbereich, it
                // is the only smallint column whose MERGE output skips COALESCE.
                if (poco.GetIsValidFast("diDokTyp"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@diDokTyp AS [diDokTyp]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dbPosteingang"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@dbPosteingang AS [dbPosteingang]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dbPostausgang"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@dbPostausgang AS [dbPostausgang]");
                    firstAppendedParamName = true;
                }

                // dcMatchcode is nvarchar(10) in @tmpTab and is bound with length 10, the shortest
                // text parameter of this method.
                if (poco.GetIsValidFast("dcMatchcode"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@dcMatchcode AS [dcMatchcode]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dbIntern"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@dbIntern AS [dbIntern]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dlFeatures"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@dlFeatures AS [dlFeatures]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dlAPIContainer"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@dlAPIContainer AS [dlAPIContainer]");
                    firstAppendedParamName = true;
                }

                // dcDvDatenserver is nvarchar(255), bound with length 255 and read from Inserted
                // alone.
                if (poco.GetIsValidFast("dcDvDatenserver"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@dcDvDatenserver AS [dcDvDatenserver]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dbDefault"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@dbDefault AS [dbDefault]");
                    firstAppendedParamName = true;
                }

                // dcGUID is taken from the poco when it is valid; the statement does not generate
                // one. An insert without a valid dcGUID leaves that column to whatever the table
                // itself provides.
                if (poco.GetIsValidFast("dcGUID"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@dcGUID AS [dcGUID]");
                    firstAppendedParamName = true;
                }

                // The four Resx fields are varchar(255) in @tmpTab, are each bound as a String of
                // length 255, and are read from Inserted alone.
                if (poco.GetIsValidFast("ResxKeyTitle"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@ResxKeyTitle AS [ResxKeyTitle]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("ResxNameTitle"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@ResxNameTitle AS [ResxNameTitle]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("ResxKeyImage"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@ResxKeyImage AS [ResxKeyImage]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("ResxNameImage"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@ResxNameImage AS [ResxNameImage]");
                    firstAppendedParamName = true;
                }

                // timestamp enters the source only so that the WHEN MATCHED test can compare it
                // with the stored value. It has no entry in the SET list or in the INSERT lists
                // that follow.
                if (poco.GetIsValidFast("timestamp"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@timestamp AS [timestamp]");
                    firstAppendedParamName = true;
                }
                // Closes the derived table and names it [source]; it always yields exactly one row
                // built from the parameters. The ON clause that follows compares that row with the
                // target on DokV_Id alone.
                sbSql.Append(@") [source] ");
                #endregion

                // the [search_condition]
                sbSql.Append(@" ON [dbo].[Dokumentvorlagen].[DokV_Id] = [source].[DokV_Id]");

                #region UPDATE ----------------------------------------------------------

                // An existing row is updated only when its stored timestamp is less than or equal
                // to the one sent. Example: a stored 0x00000000000007D0 against a sent
                // 0x00000000000007D0 compares equal, so the update runs. A stored
                // 0x00000000000007D2 against the same sent value is greater, so the row matches
                // but neither branch acts, nothing reaches @tmpTab and the final SELECT returns no
                // rows. The binary values compare byte by byte from the left.
                sbSql.Append(@" WHEN MATCHED AND [dbo].[Dokumentvorlagen].[timestamp] <= source.[timestamp]");
                // THEN UPDATE SET opens the assignment list. Each item copies a source column onto
                // the target column of the same name.
                sbSql.Append(@" THEN UPDATE SET ");
                // The flag still holds true from the source list. It must go back to false here,
                // or the first SET item would start with a stray comma.
                firstAppendedParamName = false; // reset for later use

                // The SET list starts with Reg_Id: DokV_Id is the match key and is never assigned,
                // and neither is timestamp. Trace with Reg_Id and DokV_Titel valid: the clause
                // reads UPDATE SET [Reg_Id] = source.[Reg_Id], [DokV_Titel] = source.[DokV_Titel].
                if (poco.GetIsValidFast("Reg_Id"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[Reg_Id] = source.[Reg_Id]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("App_Id"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[App_Id] = source.[App_Id]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_Original"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[DokV_Original] = source.[DokV_Original]");
                    firstAppendedParamName = true;
                }

                // Columns missing from the SET list keep their stored values during an update. For
                // example, a poco with only DokV_Id, DokV_Titel and timestamp valid changes
                // DokV_Titel and leaves every other column as stored.
                if (poco.GetIsValidFast("DokV_Titel"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[DokV_Titel] = source.[DokV_Titel]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_Key"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[DokV_Key] = source.[DokV_Key]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_ResID"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[DokV_ResID] = source.[DokV_ResID]");
                    firstAppendedParamName = true;
                }

                // Every SET item has the shape [name] = source.[name]. The source column exists
                // exactly when this same test passed in the USING list, so an item never refers to
                // a column the source left out.
                if (poco.GetIsValidFast("DokV_Einmalig"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[DokV_Einmalig] = source.[DokV_Einmalig]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_InArbeit"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[DokV_InArbeit] = source.[DokV_InArbeit]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_Aktenbereich"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[DokV_Aktenbereich] = source.[DokV_Aktenbereich]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_Druckbar"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[DokV_Druckbar] = source.[DokV_Druckbar]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PropShowOnStart"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[DokV_PropShowOnStart] = source.[DokV_PropShowOnStart]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_DocProperties"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[DokV_DocProperties] = source.[DokV_DocProperties]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_DocPropTabCaptions"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[DokV_DocPropTabCaptions] = source.[DokV_DocPropTabCaptions]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_DocPrntOpt"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[DokV_DocPrntOpt] = source.[DokV_DocPrntOpt]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_DocPrntOptTabCs"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[DokV_DocPrntOptTabCs] = source.[DokV_DocPrntOptTabCs]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_Properties"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[DokV_Properties] = source.[DokV_Properties]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PropTabCaptions"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[DokV_PropTabCaptions] = source.[DokV_PropTabCaptions]");
                    firstAppendedParamName = true;
                }

                // The ntext value is assigned exactly like the other columns, carried from the
                // source column straight onto the target.
                if (poco.GetIsValidFast("DokV_PropString"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[DokV_PropString] = source.[DokV_PropString]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PrntOpt"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[DokV_PrntOpt] = source.[DokV_PrntOpt]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PrntOptTabCs"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[DokV_PrntOptTabCs] = source.[DokV_PrntOptTabCs]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PrntOptText"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[DokV_PrntOptText] = source.[DokV_PrntOptText]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PrntOptGenText"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[DokV_PrntOptGenText] = source.[DokV_PrntOptGenText]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_Bilanzbericht"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[DokV_Bilanzbericht] = source.[DokV_Bilanzbericht]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PrntCaps"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[DokV_PrntCaps] = source.[DokV_PrntCaps]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PrntDlgInfo"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[DokV_PrntDlgInfo] = source.[DokV_PrntDlgInfo]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dlDvAktenversion"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dlDvAktenversion] = source.[dlDvAktenversion]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("diAEDokumentstufe"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[diAEDokumentstufe] = source.[diAEDokumentstufe]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dlDvAuslagern"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dlDvAuslagern] = source.[dlDvAuslagern]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("diCreateNodeOnImport"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[diCreateNodeOnImport] = source.[diCreateNodeOnImport]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dlDokVListeFunctions"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dlDokVListeFunctions] = source.[dlDokVListeFunctions]");
                    firstAppendedParamName = true;
                }

                // flChangedBy and ddChanged are overwritten only when marked valid. An update that
                // leaves them invalid keeps the previous values, since the statement adds no
                // automatic stamp.
                if (poco.GetIsValidFast("flChangedBy"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[flChangedBy] = source.[flChangedBy]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("ddChanged"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[ddChanged] = source.[ddChanged]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("diInheritPropsJahresakte"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[diInheritPropsJahresakte] = source.[diInheritPropsJahresakte]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("flZustKanzlei"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[flZustKanzlei] = source.[flZustKanzlei]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dbNoCboZustKanzlei"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbNoCboZustKanzlei] = source.[dbNoCboZustKanzlei]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("flParentRegDauerakte"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[flParentRegDauerakte] = source.[flParentRegDauerakte]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("flParentRegJahresakte"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[flParentRegJahresakte] = source.[flParentRegJahresakte]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dlNotifyOnAction"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dlNotifyOnAction] = source.[dlNotifyOnAction]");
                    firstAppendedParamName = true;
                }

                // dbDeleted is assigned like any other column. Setting it is the only way this
                // command can change that field; the row itself stays in the table.
                if (poco.GetIsValidFast("dbDeleted"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbDeleted] = source.[dbDeleted]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("diDokTyp"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[diDokTyp] = source.[diDokTyp]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dbPosteingang"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbPosteingang] = source.[dbPosteingang]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dbPostausgang"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbPostausgang] = source.[dbPostausgang]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dcMatchcode"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dcMatchcode] = source.[dcMatchcode]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dbIntern"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbIntern] = source.[dbIntern]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dlFeatures"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dlFeatures] = source.[dlFeatures]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dlAPIContainer"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dlAPIContainer] = source.[dlAPIContainer]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dcDvDatenserver"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dcDvDatenserver] = source.[dcDvDatenserver]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dbDefault"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbDefault] = source.[dbDefault]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dcGUID"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dcGUID] = source.[dcGUID]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("ResxKeyTitle"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[ResxKeyTitle] = source.[ResxKeyTitle]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("ResxNameTitle"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[ResxNameTitle] = source.[ResxNameTitle]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("ResxKeyImage"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[ResxKeyImage] = source.[ResxKeyImage]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("ResxNameImage"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[ResxNameImage] = source.[ResxNameImage]");
                    // ResxNameImage is the last SET item. The list needs no closing token, because
                    // the WHEN NOT MATCHED clause that follows begins with its own leading space.
                    firstAppendedParamName = true;
                }
                #endregion

                #region INSERT --------------------------------------------------------

                // Runs only when no target row has the sent DokV_Id. A row that exists but fails
                // the timestamp test still counts as matched, so it is neither updated nor
                // inserted a second time.
                sbSql.Append(@" WHEN NOT MATCHED THEN INSERT(");
                // Reset again, because the INSERT column list is a fresh comma-separated list and
                // must start without a separator.
                firstAppendedParamName = false; // reset for later use

                // Unlike the SET list, the INSERT column list includes DokV_Id, so a new row
                // receives the key the poco supplies. The statement generates no key of its own.
                if (poco.GetIsValidFast("DokV_Id"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[DokV_Id]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("Reg_Id"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[Reg_Id]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("App_Id"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[App_Id]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_Original"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[DokV_Original]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_Titel"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[DokV_Titel]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_Key"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[DokV_Key]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_ResID"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[DokV_ResID]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_Einmalig"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[DokV_Einmalig]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_InArbeit"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[DokV_InArbeit]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_Aktenbereich"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[DokV_Aktenbereich]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_Druckbar"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[DokV_Druckbar]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PropShowOnStart"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[DokV_PropShowOnStart]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_DocProperties"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[DokV_DocProperties]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_DocPropTabCaptions"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[DokV_DocPropTabCaptions]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_DocPrntOpt"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[DokV_DocPrntOpt]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_DocPrntOptTabCs"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[DokV_DocPrntOptTabCs]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_Properties"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[DokV_Properties]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PropTabCaptions"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[DokV_PropTabCaptions]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PropString"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[DokV_PropString]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PrntOpt"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[DokV_PrntOpt]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PrntOptTabCs"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[DokV_PrntOptTabCs]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PrntOptText"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[DokV_PrntOptText]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PrntOptGenText"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[DokV_PrntOptGenText]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_Bilanzbericht"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[DokV_Bilanzbericht]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PrntCaps"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[DokV_PrntCaps]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PrntDlgInfo"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[DokV_PrntDlgInfo]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dlDvAktenversion"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dlDvAktenversion]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("diAEDokumentstufe"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[diAEDokumentstufe]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dlDvAuslagern"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dlDvAuslagern]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("diCreateNodeOnImport"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[diCreateNodeOnImport]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dlDokVListeFunctions"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dlDokVListeFunctions]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("flChangedBy"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[flChangedBy]");
                    firstAppendedParamName = true;
                }

                // ddChanged is inserted only when valid. A new row without it gets whatever the
                // table provides for that column.
                if (poco.GetIsValidFast("ddChanged"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[ddChanged]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("diInheritPropsJahresakte"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[diInheritPropsJahresakte]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("flZustKanzlei"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[flZustKanzlei]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dbNoCboZustKanzlei"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbNoCboZustKanzlei]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("flParentRegDauerakte"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[flParentRegDauerakte]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("flParentRegJahresakte"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[flParentRegJahresakte]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dlNotifyOnAction"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dlNotifyOnAction]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dbDeleted"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbDeleted]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("diDokTyp"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[diDokTyp]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dbPosteingang"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbPosteingang]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dbPostausgang"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbPostausgang]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dcMatchcode"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dcMatchcode]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dbIntern"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbIntern]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dlFeatures"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dlFeatures]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dlAPIContainer"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dlAPIContainer]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dcDvDatenserver"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dcDvDatenserver]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dbDefault"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbDefault]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dcGUID"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dcGUID]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("ResxKeyTitle"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[ResxKeyTitle]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("ResxNameTitle"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[ResxNameTitle]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("ResxKeyImage"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[ResxKeyImage]");
                    firstAppendedParamName = true;
                }

                // ResxNameImage closes the INSERT column list. timestamp is deliberately absent
                // here, as it is from the SET list.
                if (poco.GetIsValidFast("ResxNameImage"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[ResxNameImage]");
                    firstAppendedParamName = true;
                }
                // Closes the column list and opens VALUES. The VALUES entries are tested by the
                // same names in the same order, so the n-th column always pairs with the n-th
                // parameter. Reordering one list without the other would put values into the wrong
                // columns.
                sbSql.Append(@") VALUES (");
                // Cleared once more so the VALUES list starts without a comma.
                firstAppendedParamName = false; // reset for later use

                // Trace with DokV_Id, Reg_Id and DokV_Titel valid: the insert reads
                // INSERT([DokV_Id], [Reg_Id], [DokV_Titel]) VALUES (@DokV_Id, @Reg_Id,
                // @DokV_Titel). VALUES uses the parameters directly instead of the source columns,
                // which hold the same values.
                if (poco.GetIsValidFast("DokV_Id"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_Id");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("Reg_Id"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@Reg_Id");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("App_Id"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@App_Id");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_Original"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_Original");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_Titel"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_Titel");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_Key"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_Key");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_ResID"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_ResID");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_Einmalig"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_Einmalig");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_InArbeit"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_InArbeit");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_Aktenbereich"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_Aktenbereich");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_Druckbar"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_Druckbar");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PropShowOnStart"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_PropShowOnStart");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_DocProperties"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_DocProperties");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_DocPropTabCaptions"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_DocPropTabCaptions");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_DocPrntOpt"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_DocPrntOpt");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_DocPrntOptTabCs"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_DocPrntOptTabCs");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_Properties"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_Properties");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PropTabCaptions"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_PropTabCaptions");
                    firstAppendedParamName = true;
                }

                // The ntext parameter goes straight into VALUES, mirroring the position of
                // [DokV_PropString] in the column list above.
                if (poco.GetIsValidFast("DokV_PropString"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_PropString");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PrntOpt"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_PrntOpt");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PrntOptTabCs"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_PrntOptTabCs");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PrntOptText"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_PrntOptText");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PrntOptGenText"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_PrntOptGenText");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_Bilanzbericht"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_Bilanzbericht");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PrntCaps"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_PrntCaps");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PrntDlgInfo"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_PrntDlgInfo");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dlDvAktenversion"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@dlDvAktenversion");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("diAEDokumentstufe"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@diAEDokumentstufe");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dlDvAuslagern"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@dlDvAuslagern");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("diCreateNodeOnImport"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@diCreateNodeOnImport");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dlDokVListeFunctions"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@dlDokVListeFunctions");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("flChangedBy"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@flChangedBy");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("ddChanged"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@ddChanged");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("diInheritPropsJahresakte"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@diInheritPropsJahresakte");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("flZustKanzlei"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@flZustKanzlei");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dbNoCboZustKanzlei"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@dbNoCboZustKanzlei");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("flParentRegDauerakte"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@flParentRegDauerakte");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("flParentRegJahresakte"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@flParentRegJahresakte");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dlNotifyOnAction"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@dlNotifyOnAction");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dbDeleted"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@dbDeleted");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("diDokTyp"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@diDokTyp");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dbPosteingang"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@dbPosteingang");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dbPostausgang"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@dbPostausgang");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dcMatchcode"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@dcMatchcode");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dbIntern"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@dbIntern");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dlFeatures"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@dlFeatures");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dlAPIContainer"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@dlAPIContainer");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dcDvDatenserver"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@dcDvDatenserver");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dbDefault"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@dbDefault");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dcGUID"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@dcGUID");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("ResxKeyTitle"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@ResxKeyTitle");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("ResxNameTitle"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@ResxNameTitle");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("ResxKeyImage"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@ResxKeyImage");
                    firstAppendedParamName = true;
                }

                // ResxNameImage is the last VALUES entry, matching the last INSERT column, so both
                // lists end on the same field.
                if (poco.GetIsValidFast("ResxNameImage"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@ResxNameImage");
                    firstAppendedParamName = true;
                }
                // Closes VALUES and adds a trailing space so that OUTPUT follows as a separate
                // token.
                sbSql.Append(@") ");
                #endregion

                #region OUTPUT -------------------------------------------------------

                // COALESCE picks Inserted for both an insert and an update. Nullable columns are read
                // from Inserted alone, so a column updated to NULL reports NULL.
                sbSql.Append(@"OUTPUT ");
                // OUTPUT lists every @tmpTab column in declaration order, regardless of which
                // fields were valid, so the caller always receives the full row. Example: an
                // insert of DokV_Id 5 has no Deleted row, so COALESCE(5, NULL) gives 5; an update
                // of row 5 gives COALESCE(5, 5), also 5.
                sbSql.Append(@"COALESCE(Inserted.[DokV_Id], Deleted.[DokV_Id]) AS [DokV_Id]");
                // In each COALESCE the Inserted value wins whenever it is not NULL, and Deleted
                // fills in only where Inserted is NULL. On an insert, Deleted is NULL for every
                // column.
                sbSql.Append(@",COALESCE(Inserted.[Reg_Id], Deleted.[Reg_Id]) AS [Reg_Id]");
                sbSql.Append(@",COALESCE(Inserted.[App_Id], Deleted.[App_Id]) AS [App_Id]");
                sbSql.Append(@",COALESCE(Inserted.[DokV_Original], Deleted.[DokV_Original]) AS [DokV_Original]");
                sbSql.Append(@",COALESCE(Inserted.[DokV_Titel], Deleted.[DokV_Titel]) AS [DokV_Titel]");
                sbSql.Append(@",COALESCE(Inserted.[DokV_Key], Deleted.[DokV_Key]) AS [DokV_Key]");
                sbSql.Append(@",COALESCE(Inserted.[DokV_ResID], Deleted.[DokV_ResID]) AS [DokV_ResID]");
                sbSql.Append(@",COALESCE(Inserted.[DokV_Einmalig], Deleted.[DokV_Einmalig]) AS [DokV_Einmalig]");
                sbSql.Append(@",COALESCE(Inserted.[DokV_InArbeit], Deleted.[DokV_InArbeit]) AS [DokV_InArbeit]");
                // The plain Inserted form used here reports the value the row holds after the
                // write, whether the MERGE inserted or updated.
                sbSql.Append(@",Inserted.[DokV_Aktenbereich] AS [DokV_Aktenbereich]");
                sbSql.Append(@",COALESCE(Inserted.[DokV_Druckbar], Deleted.[DokV_Druckbar]) AS [DokV_Druckbar]");
                sbSql.Append(@",COALESCE(Inserted.[DokV_PropShowOnStart], Deleted.[DokV_PropShowOnStart]) AS [DokV_PropShowOnStart]");
                sbSql.Append(@",COALESCE(Inserted.[DokV_DocProperties], Deleted.[DokV_DocProperties]) AS [DokV_DocProperties]");
                sbSql.Append(@",Inserted.[DokV_DocPropTabCaptions] AS [DokV_DocPropTabCaptions]");
                sbSql.Append(@",COALESCE(Inserted.[DokV_DocPrntOpt], Deleted.[DokV_DocPrntOpt]) AS [DokV_DocPrntOpt]");
                sbSql.Append(@",Inserted.[DokV_DocPrntOptTabCs] AS [DokV_DocPrntOptTabCs]");
                sbSql.Append(@",COALESCE(Inserted.[DokV_Properties], Deleted.[DokV_Properties]) AS [DokV_Properties]");
                sbSql.Append(@",Inserted.[DokV_PropTabCaptions] AS [DokV_PropTabCaptions]");
                // The ntext column DokV_PropString is read from Inserted alone, as are the other
                // two ntext columns.
                sbSql.Append(@",Inserted.[DokV_PropString] AS [DokV_PropString]");
                sbSql.Append(@",COALESCE(Inserted.[DokV_PrntOpt], Deleted.[DokV_PrntOpt]) AS [DokV_PrntOpt]");
                sbSql.Append(@",Inserted.[DokV_PrntOptTabCs] AS [DokV_PrntOptTabCs]");
                sbSql.Append(@",Inserted.[DokV_PrntOptText] AS [DokV_PrntOptText]");
                sbSql.Append(@",Inserted.[DokV_PrntOptGenText] AS [DokV_PrntOptGenText]");
                sbSql.Append(@",COALESCE(Inserted.[DokV_Bilanzbericht], Deleted.[DokV_Bilanzbericht]) AS [DokV_Bilanzbericht]");
                sbSql.Append(@",Inserted.[DokV_PrntCaps] AS [DokV_PrntCaps]");
                sbSql.Append(@",Inserted.[DokV_PrntDlgInfo] AS [DokV_PrntDlgInfo]");
                sbSql.Append(@",COALESCE(Inserted.[dlDvAktenversion], Deleted.[dlDvAktenversion]) AS [dlDvAktenversion]");
                sbSql.Append(@",COALESCE(Inserted.[diAEDokumentstufe], Deleted.[diAEDokumentstufe]) AS [diAEDokumentstufe]");
                sbSql.Append(@",COALESCE(Inserted.[dlDvAuslagern], Deleted.[dlDvAuslagern]) AS [dlDvAuslagern]");
                sbSql.Append(@",COALESCE(Inserted.[diCreateNodeOnImport], Deleted.[diCreateNodeOnImport]) AS [diCreateNodeOnImport]");
                sbSql.Append(@",COALESCE(Inserted.[dlDokVListeFunctions], Deleted.[dlDokVListeFunctions]) AS [dlDokVListeFunctions]");
                // flChangedBy and ddChanged come back from Inserted alone, so the caller sees the
                // values the row now holds, whether or not they were part of this write.
                sbSql.Append(@",Inserted.[flChangedBy] AS [flChangedBy]");
                sbSql.Append(@",Inserted.[ddChanged] AS [ddChanged]");
                sbSql.Append(@",COALESCE(Inserted.[diInheritPropsJahresakte], Deleted.[diInheritPropsJahresakte]) AS [diInheritPropsJahresakte]");
                sbSql.Append(@",Inserted.[flZustKanzlei] AS [flZustKanzlei]");
                sbSql.Append(@",COALESCE(Inserted.[dbNoCboZustKanzlei], Deleted.[dbNoCboZustKanzlei]) AS [dbNoCboZustKanzlei]");
                sbSql.Append(@",Inserted.[flParentRegDauerakte] AS [flParentRegDauerakte]");
                sbSql.Append(@",Inserted.[flParentRegJahresakte] AS [flParentRegJahresakte]");
                sbSql.Append(@",Inserted.[dlNotifyOnAction] AS [dlNotifyOnAction]");
                sbSql.Append(@",COALESCE(Inserted.[dbDeleted], Deleted.[dbDeleted]) AS [dbDeleted]");
                // diDokTyp is read from Inserted alone even though it is smallint, matching the
                // treatment of DokV_Aktenbereich.
                sbSql.Append(@",Inserted.[diDokTyp] AS [diDokTyp]");
                sbSql.Append(@",COALESCE(Inserted.[dbPosteingang], Deleted.[dbPosteingang]) AS [dbPosteingang]");
                sbSql.Append(@",COALESCE(Inserted.[dbPostausgang], Deleted.[dbPostausgang]) AS [dbPostausgang]");
                sbSql.Append(@",Inserted.[dcMatchcode] AS [dcMatchcode]");
                sbSql.Append(@",COALESCE(Inserted.[dbIntern], Deleted.[dbIntern]) AS [dbIntern]");
                sbSql.Append(@",COALESCE(Inserted.[dlFeatures], Deleted.[dlFeatures]) AS [dlFeatures]");
                sbSql.Append(@",COALESCE(Inserted.[dlAPIContainer], Deleted.[dlAPIContainer]) AS [dlAPIContainer]");
                sbSql.Append(@",Inserted.[dcDvDatenserver] AS [dcDvDatenserver]");
                sbSql.Append(@",COALESCE(Inserted.[dbDefault], Deleted.[dbDefault]) AS [dbDefault]");
                // dcGUID and the four Resx columns that follow are all read from Inserted alone.
                sbSql.Append(@",Inserted.[dcGUID] AS [dcGUID]");
                sbSql.Append(@",Inserted.[ResxKeyTitle] AS [ResxKeyTitle]");
                sbSql.Append(@",Inserted.[ResxNameTitle] AS [ResxNameTitle]");
                sbSql.Append(@",Inserted.[ResxKeyImage] AS [ResxKeyImage]");
                sbSql.Append(@",Inserted.[ResxNameImage] AS [ResxNameImage]");
                // timestamp is read through COALESCE. The statement never assigns it, so Inserted
                // carries the value the row holds after the write. A later call passes the <= test
                // only with a @timestamp at least that large.
                sbSql.Append(@",COALESCE(Inserted.[timestamp], Deleted.[timestamp]) AS [timestamp]");
                // INTO @tmpTab stores the output row instead of returning it straight from the
                // MERGE. The semicolon ends the MERGE, which T-SQL requires for that statement.
                sbSql.Append(@" INTO @tmpTab; ");
                #endregion

                // select to read out data of the merge statement
                sbSql.Append(@"SELECT * FROM @tmpTab; ");
                #endregion
            }
            else
            {
                #region old version before ms sql 2008
                #region the update clause
                // The older form runs up to two statements: this UPDATE of the row with the sent
                // DokV_Id, then an INSERT that runs only when the UPDATE wrote nothing and no such
                // row exists. Column names are fully qualified and assigned straight from the
                // parameters, since there is no source row here.
                sbSql.Append(@" UPDATE [dbo].[Dokumentvorlagen] SET ");
                // The flag is still false here, because only the MERGE branch ever sets it. The
                // reset keeps the SET list correct whatever ran before.
                firstAppendedParamName = false; // reset for later use

                // Reg_Id heads the SET list just as in the MERGE form, with DokV_Id and timestamp
                // left out. Trace with Reg_Id and App_Id valid: SET
                // [dbo].[Dokumentvorlagen].[Reg_Id] = @Reg_Id, [dbo].[Dokumentvorlagen].[App_Id] =
                // @App_Id.
                if (poco.GetIsValidFast("Reg_Id"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[Reg_Id] = @Reg_Id");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("App_Id"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[App_Id] = @App_Id");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_Original"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[DokV_Original] = @DokV_Original");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_Titel"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[DokV_Titel] = @DokV_Titel");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_Key"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[DokV_Key] = @DokV_Key");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_ResID"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[DokV_ResID] = @DokV_ResID");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_Einmalig"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[DokV_Einmalig] = @DokV_Einmalig");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_InArbeit"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[DokV_InArbeit] = @DokV_InArbeit");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_Aktenbereich"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[DokV_Aktenbereich] = @DokV_Aktenbereich");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_Druckbar"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[DokV_Druckbar] = @DokV_Druckbar");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PropShowOnStart"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[DokV_PropShowOnStart] = @DokV_PropShowOnStart");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_DocProperties"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[DokV_DocProperties] = @DokV_DocProperties");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_DocPropTabCaptions"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[DokV_DocPropTabCaptions] = @DokV_DocPropTabCaptions");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_DocPrntOpt"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[DokV_DocPrntOpt] = @DokV_DocPrntOpt");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_DocPrntOptTabCs"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[DokV_DocPrntOptTabCs] = @DokV_DocPrntOptTabCs");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_Properties"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[DokV_Properties] = @DokV_Properties");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PropTabCaptions"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[DokV_PropTabCaptions] = @DokV_PropTabCaptions");
                    firstAppendedParamName = true;
                }

                // The ntext parameter is assigned directly, the same way as the fixed-size
                // columns.
                if (poco.GetIsValidFast("DokV_PropString"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[DokV_PropString] = @DokV_PropString");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PrntOpt"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[DokV_PrntOpt] = @DokV_PrntOpt");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PrntOptTabCs"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[DokV_PrntOptTabCs] = @DokV_PrntOptTabCs");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PrntOptText"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[DokV_PrntOptText] = @DokV_PrntOptText");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PrntOptGenText"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[DokV_PrntOptGenText] = @DokV_PrntOptGenText");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_Bilanzbericht"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[DokV_Bilanzbericht] = @DokV_Bilanzbericht");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PrntCaps"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[DokV_PrntCaps] = @DokV_PrntCaps");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PrntDlgInfo"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[DokV_PrntDlgInfo] = @DokV_PrntDlgInfo");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dlDvAktenversion"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[dlDvAktenversion] = @dlDvAktenversion");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("diAEDokumentstufe"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[diAEDokumentstufe] = @diAEDokumentstufe");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dlDvAuslagern"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[dlDvAuslagern] = @dlDvAuslagern");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("diCreateNodeOnImport"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[diCreateNodeOnImport] = @diCreateNodeOnImport");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dlDokVListeFunctions"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[dlDokVListeFunctions] = @dlDokVListeFunctions");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("flChangedBy"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[flChangedBy] = @flChangedBy");
                    firstAppendedParamName = true;
                }

                // As in the MERGE form, ddChanged is overwritten only when the poco marks it
                // valid; no server-side timestamp is applied.
                if (poco.GetIsValidFast("ddChanged"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[ddChanged] = @ddChanged");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("diInheritPropsJahresakte"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[diInheritPropsJahresakte] = @diInheritPropsJahresakte");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("flZustKanzlei"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[flZustKanzlei] = @flZustKanzlei");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dbNoCboZustKanzlei"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[dbNoCboZustKanzlei] = @dbNoCboZustKanzlei");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("flParentRegDauerakte"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[flParentRegDauerakte] = @flParentRegDauerakte");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("flParentRegJahresakte"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[flParentRegJahresakte] = @flParentRegJahresakte");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dlNotifyOnAction"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[dlNotifyOnAction] = @dlNotifyOnAction");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dbDeleted"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[dbDeleted] = @dbDeleted");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("diDokTyp"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[diDokTyp] = @diDokTyp");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dbPosteingang"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[dbPosteingang] = @dbPosteingang");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dbPostausgang"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[dbPostausgang] = @dbPostausgang");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dcMatchcode"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[dcMatchcode] = @dcMatchcode");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dbIntern"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[dbIntern] = @dbIntern");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dlFeatures"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[dlFeatures] = @dlFeatures");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dlAPIContainer"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[dlAPIContainer] = @dlAPIContainer");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dcDvDatenserver"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[dcDvDatenserver] = @dcDvDatenserver");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dbDefault"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[dbDefault] = @dbDefault");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dcGUID"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[dcGUID] = @dcGUID");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("ResxKeyTitle"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[ResxKeyTitle] = @ResxKeyTitle");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("ResxNameTitle"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[ResxNameTitle] = @ResxNameTitle");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("ResxKeyImage"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[ResxKeyImage] = @ResxKeyImage");
                    firstAppendedParamName = true;
                }

                // This is the last SET item. OUTPUT is appended right after the SET list and
                // before WHERE, which is where T-SQL places OUTPUT in an UPDATE.
                if (poco.GetIsValidFast("ResxNameImage"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[ResxNameImage] = @ResxNameImage");
                    firstAppendedParamName = true;
                }
                #endregion

                #region rest

                // Every output expression here reads Inserted alone, which after an UPDATE holds
                // the new row values. The list mirrors the declaration order of @tmpTab so that
                // the positional INTO lines up.
                sbSql.Append(@" OUTPUT ");
                sbSql.Append(@"Inserted.[DokV_Id] AS [DokV_Id]");
                sbSql.Append(@",Inserted.[Reg_Id] AS [Reg_Id]");
                sbSql.Append(@",Inserted.[App_Id] AS [App_Id]");
                sbSql.Append(@",Inserted.[DokV_Original] AS [DokV_Original]");
                sbSql.Append(@",Inserted.[DokV_Titel] AS [DokV_Titel]");
                sbSql.Append(@",Inserted.[DokV_Key] AS [DokV_Key]");
                sbSql.Append(@",Inserted.[DokV_ResID] AS [DokV_ResID]");
                sbSql.Append(@",Inserted.[DokV_Einmalig] AS [DokV_Einmalig]");
                sbSql.Append(@",Inserted.[DokV_InArbeit] AS [DokV_InArbeit]");
                sbSql.Append(@",Inserted.[DokV_Aktenbereich] AS [DokV_Aktenbereich]");
                sbSql.Append(@",Inserted.[DokV_Druckbar] AS [DokV_Druckbar]");
                sbSql.Append(@",Inserted.[DokV_PropShowOnStart] AS [DokV_PropShowOnStart]");
                sbSql.Append(@",Inserted.[DokV_DocProperties] AS [DokV_DocProperties]");
                sbSql.Append(@",Inserted.[DokV_DocPropTabCaptions] AS [DokV_DocPropTabCaptions]");
                sbSql.Append(@",Inserted.[DokV_DocPrntOpt] AS [DokV_DocPrntOpt]");
                sbSql.Append(@",Inserted.[DokV_DocPrntOptTabCs] AS [DokV_DocPrntOptTabCs]");
                sbSql.Append(@",Inserted.[DokV_Properties] AS [DokV_Properties]");
                sbSql.Append(@",Inserted.[DokV_PropTabCaptions] AS [DokV_PropTabCaptions]");
                sbSql.Append(@",Inserted.[DokV_PropString] AS [DokV_PropString]");
                sbSql.Append(@",Inserted.[DokV_PrntOpt] AS [DokV_PrntOpt]");
                sbSql.Append(@",Inserted.[DokV_PrntOptTabCs] AS [DokV_PrntOptTabCs]");
                sbSql.Append(@",Inserted.[DokV_PrntOptText] AS [DokV_PrntOptText]");
                sbSql.Append(@",Inserted.[DokV_PrntOptGenText] AS [DokV_PrntOptGenText]");
                sbSql.Append(@",Inserted.[DokV_Bilanzbericht] AS [DokV_Bilanzbericht]");
                sbSql.Append(@",Inserted.[DokV_PrntCaps] AS [DokV_PrntCaps]");
                sbSql.Append(@",Inserted.[DokV_PrntDlgInfo] AS [DokV_PrntDlgInfo]");
                sbSql.Append(@",Inserted.[dlDvAktenversion] AS [dlDvAktenversion]");
                sbSql.Append(@",Inserted.[diAEDokumentstufe] AS [diAEDokumentstufe]");
                sbSql.Append(@",Inserted.[dlDvAuslagern] AS [dlDvAuslagern]");
                sbSql.Append(@",Inserted.[diCreateNodeOnImport] AS [diCreateNodeOnImport]");
                sbSql.Append(@",Inserted.[dlDokVListeFunctions] AS [dlDokVListeFunctions]");
                sbSql.Append(@",Inserted.[flChangedBy] AS [flChangedBy]");
                sbSql.Append(@",Inserted.[ddChanged] AS [ddChanged]");
                sbSql.Append(@",Inserted.[diInheritPropsJahresakte] AS [diInheritPropsJahresakte]");
                sbSql.Append(@",Inserted.[flZustKanzlei] AS [flZustKanzlei]");
                sbSql.Append(@",Inserted.[dbNoCboZustKanzlei] AS [dbNoCboZustKanzlei]");
                sbSql.Append(@",Inserted.[flParentRegDauerakte] AS [flParentRegDauerakte]");
                sbSql.Append(@",Inserted.[flParentRegJahresakte] AS [flParentRegJahresakte]");
                sbSql.Append(@",Inserted.[dlNotifyOnAction] AS [dlNotifyOnAction]");
                sbSql.Append(@",Inserted.[dbDeleted] AS [dbDeleted]");
                sbSql.Append(@",Inserted.[diDokTyp] AS [diDokTyp]");
                sbSql.Append(@",Inserted.[dbPosteingang] AS [dbPosteingang]");
                sbSql.Append(@",Inserted.[dbPostausgang] AS [dbPostausgang]");
                sbSql.Append(@",Inserted.[dcMatchcode] AS [dcMatchcode]");
                sbSql.Append(@",Inserted.[dbIntern] AS [dbIntern]");
                sbSql.Append(@",Inserted.[dlFeatures] AS [dlFeatures]");
                sbSql.Append(@",Inserted.[dlAPIContainer] AS [dlAPIContainer]");
                sbSql.Append(@",Inserted.[dcDvDatenserver] AS [dcDvDatenserver]");
                sbSql.Append(@",Inserted.[dbDefault] AS [dbDefault]");
                sbSql.Append(@",Inserted.[dcGUID] AS [dcGUID]");
                sbSql.Append(@",Inserted.[ResxKeyTitle] AS [ResxKeyTitle]");
                sbSql.Append(@",Inserted.[ResxNameTitle] AS [ResxNameTitle]");
                sbSql.Append(@",Inserted.[ResxKeyImage] AS [ResxKeyImage]");
                sbSql.Append(@",Inserted.[ResxNameImage] AS [ResxNameImage]");
                // timestamp comes back as the row holds it after the update. A later call has to
                // send a value at least this large to pass the <= test.
                sbSql.Append(@",Inserted.[timestamp] AS [timestamp]");
                // No semicolon follows INTO here, because the WHERE clause below still belongs to
                // the same UPDATE statement.
                sbSql.Append(@" INTO @tmpTab ");
                #endregion

                #region where
                // Restricts the UPDATE to the row with the sent key.
                sbSql.Append(@" WHERE [dbo].[Dokumentvorlagen].[DokV_Id] = @DokV_Id");
                // The same concurrency rule as the MERGE form applies: the row is updated only
                // when its stored timestamp is not greater than the one sent. When this filter
                // rejects an existing row, the UPDATE writes zero rows and @tmpTab stays empty.
                sbSql.Append(@" AND [dbo].[Dokumentvorlagen].[timestamp] <= @timestamp");
                #endregion

                #region if nothing was updated, insert
                // affected rows
                sbSql.Append(@"; ");
                // Two counts decide whether to insert. With no row for that DokV_Id, the UPDATE
                // wrote nothing and the table holds nothing, so both counts are 0 and the INSERT
                // runs. If the row exists but its stored timestamp is greater, @tmpTab is empty
                // but the table count is 1, so nothing is inserted and the SELECT returns no rows.
                // If the row was updated, @tmpTab already holds it and the INSERT is skipped.
                sbSql.Append(@" IF 0 = (SELECT COUNT_BIG(*) FROM @tmpTab) ");
                // This second count keeps a rejected update from turning into a second row with
                // the same DokV_Id. COUNT_BIG returns a bigint, compared here with the literal 0.
                sbSql.Append(@" AND 0 = (SELECT COUNT_BIG(*) FROM [dbo].[Dokumentvorlagen] ");
                sbSql.Append(@" WHERE [dbo].[Dokumentvorlagen].[DokV_Id] = @DokV_Id");
                // Closes the second subquery. The INSERT appended next follows it with no space,
                // which is fine because the parenthesis already separates the tokens.
                sbSql.Append(@")");
                // The IF covers only this one INSERT statement, so the OUTPUT and VALUES appended
                // below all belong to the guarded insert.
                sbSql.Append(@"INSERT INTO [dbo].[Dokumentvorlagen](");
                // The UPDATE list may have left the flag true, so it is cleared before the insert
                // column list.
                firstAppendedParamName = false; // reset for later use

                // The insert column list includes DokV_Id, taking the key from the poco, while
                // timestamp is left out as in every write list of this method.
                if (poco.GetIsValidFast("DokV_Id"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[DokV_Id]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("Reg_Id"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[Reg_Id]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("App_Id"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[App_Id]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_Original"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[DokV_Original]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_Titel"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[DokV_Titel]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_Key"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[DokV_Key]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_ResID"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[DokV_ResID]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_Einmalig"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[DokV_Einmalig]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_InArbeit"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[DokV_InArbeit]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_Aktenbereich"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[DokV_Aktenbereich]");
                    firstAppendedParamName = true;
                }

                // Column names in this INSERT are fully qualified with the table name, the same
                // form the UPDATE used.
                if (poco.GetIsValidFast("DokV_Druckbar"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[DokV_Druckbar]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PropShowOnStart"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[DokV_PropShowOnStart]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_DocProperties"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[DokV_DocProperties]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_DocPropTabCaptions"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[DokV_DocPropTabCaptions]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_DocPrntOpt"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[DokV_DocPrntOpt]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_DocPrntOptTabCs"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[DokV_DocPrntOptTabCs]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_Properties"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[DokV_Properties]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PropTabCaptions"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[DokV_PropTabCaptions]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PropString"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[DokV_PropString]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PrntOpt"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[DokV_PrntOpt]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PrntOptTabCs"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[DokV_PrntOptTabCs]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PrntOptText"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[DokV_PrntOptText]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PrntOptGenText"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[DokV_PrntOptGenText]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_Bilanzbericht"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[DokV_Bilanzbericht]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PrntCaps"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[DokV_PrntCaps]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PrntDlgInfo"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[DokV_PrntDlgInfo]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dlDvAktenversion"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[dlDvAktenversion]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("diAEDokumentstufe"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[diAEDokumentstufe]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dlDvAuslagern"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[dlDvAuslagern]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("diCreateNodeOnImport"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[diCreateNodeOnImport]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dlDokVListeFunctions"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[dlDokVListeFunctions]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("flChangedBy"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[flChangedBy]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("ddChanged"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[ddChanged]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("diInheritPropsJahresakte"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[diInheritPropsJahresakte]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("flZustKanzlei"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[flZustKanzlei]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dbNoCboZustKanzlei"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[dbNoCboZustKanzlei]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("flParentRegDauerakte"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[flParentRegDauerakte]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("flParentRegJahresakte"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[flParentRegJahresakte]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dlNotifyOnAction"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[dlNotifyOnAction]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dbDeleted"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[dbDeleted]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("diDokTyp"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[diDokTyp]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dbPosteingang"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[dbPosteingang]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dbPostausgang"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[dbPostausgang]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dcMatchcode"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[dcMatchcode]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dbIntern"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[dbIntern]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dlFeatures"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[dlFeatures]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dlAPIContainer"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[dlAPIContainer]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dcDvDatenserver"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[dcDvDatenserver]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dbDefault"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[dbDefault]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dcGUID"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[dcGUID]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("ResxKeyTitle"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[ResxKeyTitle]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("ResxNameTitle"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[ResxNameTitle]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("ResxKeyImage"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[ResxKeyImage]");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("ResxNameImage"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"[dbo].[Dokumentvorlagen].[ResxNameImage]");
                    firstAppendedParamName = true;
                }

                // Closes the column list. In an INSERT, T-SQL places OUTPUT between the column
                // list and VALUES, which is why OUTPUT is appended here instead of at the end.
                sbSql.Append(@") OUTPUT ");
                // Reads Inserted only, since an insert has no previous row. The order again
                // mirrors @tmpTab.
                sbSql.Append(@"Inserted.[DokV_Id] AS [DokV_Id]");
                sbSql.Append(@",Inserted.[Reg_Id] AS [Reg_Id]");
                sbSql.Append(@",Inserted.[App_Id] AS [App_Id]");
                sbSql.Append(@",Inserted.[DokV_Original] AS [DokV_Original]");
                sbSql.Append(@",Inserted.[DokV_Titel] AS [DokV_Titel]");
                sbSql.Append(@",Inserted.[DokV_Key] AS [DokV_Key]");
                sbSql.Append(@",Inserted.[DokV_ResID] AS [DokV_ResID]");
                sbSql.Append(@",Inserted.[DokV_Einmalig] AS [DokV_Einmalig]");
                sbSql.Append(@",Inserted.[DokV_InArbeit] AS [DokV_InArbeit]");
                sbSql.Append(@",Inserted.[DokV_Aktenbereich] AS [DokV_Aktenbereich]");
                sbSql.Append(@",Inserted.[DokV_Druckbar] AS [DokV_Druckbar]");
                sbSql.Append(@",Inserted.[DokV_PropShowOnStart] AS [DokV_PropShowOnStart]");
                sbSql.Append(@",Inserted.[DokV_DocProperties] AS [DokV_DocProperties]");
                sbSql.Append(@",Inserted.[DokV_DocPropTabCaptions] AS [DokV_DocPropTabCaptions]");
                sbSql.Append(@",Inserted.[DokV_DocPrntOpt] AS [DokV_DocPrntOpt]");
                sbSql.Append(@",Inserted.[DokV_DocPrntOptTabCs] AS [DokV_DocPrntOptTabCs]");
                sbSql.Append(@",Inserted.[DokV_Properties] AS [DokV_Properties]");
                sbSql.Append(@",Inserted.[DokV_PropTabCaptions] AS [DokV_PropTabCaptions]");
                sbSql.Append(@",Inserted.[DokV_PropString] AS [DokV_PropString]");
                sbSql.Append(@",Inserted.[DokV_PrntOpt] AS [DokV_PrntOpt]");
                sbSql.Append(@",Inserted.[DokV_PrntOptTabCs] AS [DokV_PrntOptTabCs]");
                sbSql.Append(@",Inserted.[DokV_PrntOptText] AS [DokV_PrntOptText]");
                sbSql.Append(@",Inserted.[DokV_PrntOptGenText] AS [DokV_PrntOptGenText]");
                sbSql.Append(@",Inserted.[DokV_Bilanzbericht] AS [DokV_Bilanzbericht]");
                sbSql.Append(@",Inserted.[DokV_PrntCaps] AS [DokV_PrntCaps]");
                sbSql.Append(@",Inserted.[DokV_PrntDlgInfo] AS [DokV_PrntDlgInfo]");
                sbSql.Append(@",Inserted.[dlDvAktenversion] AS [dlDvAktenversion]");
                sbSql.Append(@",Inserted.[diAEDokumentstufe] AS [diAEDokumentstufe]");
                sbSql.Append(@",Inserted.[dlDvAuslagern] AS [dlDvAuslagern]");
                sbSql.Append(@",Inserted.[diCreateNodeOnImport] AS [diCreateNodeOnImport]");
                sbSql.Append(@",Inserted.[dlDokVListeFunctions] AS [dlDokVListeFunctions]");
                sbSql.Append(@",Inserted.[flChangedBy] AS [flChangedBy]");
                sbSql.Append(@",Inserted.[ddChanged] AS [ddChanged]");
                sbSql.Append(@",Inserted.[diInheritPropsJahresakte] AS [diInheritPropsJahresakte]");
                sbSql.Append(@",Inserted.[flZustKanzlei] AS [flZustKanzlei]");
                sbSql.Append(@",Inserted.[dbNoCboZustKanzlei] AS [dbNoCboZustKanzlei]");
                sbSql.Append(@",Inserted.[flParentRegDauerakte] AS [flParentRegDauerakte]");
                sbSql.Append(@",Inserted.[flParentRegJahresakte] AS [flParentRegJahresakte]");
                sbSql.Append(@",Inserted.[dlNotifyOnAction] AS [dlNotifyOnAction]");
                sbSql.Append(@",Inserted.[dbDeleted] AS [dbDeleted]");
                sbSql.Append(@",Inserted.[diDokTyp] AS [diDokTyp]");
                sbSql.Append(@",Inserted.[dbPosteingang] AS [dbPosteingang]");
                sbSql.Append(@",Inserted.[dbPostausgang] AS [dbPostausgang]");
                sbSql.Append(@",Inserted.[dcMatchcode] AS [dcMatchcode]");
                sbSql.Append(@",Inserted.[dbIntern] AS [dbIntern]");
                sbSql.Append(@",Inserted.[dlFeatures] AS [dlFeatures]");
                sbSql.Append(@",Inserted.[dlAPIContainer] AS [dlAPIContainer]");
                sbSql.Append(@",Inserted.[dcDvDatenserver] AS [dcDvDatenserver]");
                sbSql.Append(@",Inserted.[dbDefault] AS [dbDefault]");
                sbSql.Append(@",Inserted.[dcGUID] AS [dcGUID]");
                sbSql.Append(@",Inserted.[ResxKeyTitle] AS [ResxKeyTitle]");
                sbSql.Append(@",Inserted.[ResxNameTitle] AS [ResxNameTitle]");
                sbSql.Append(@",Inserted.[ResxKeyImage] AS [ResxKeyImage]");
                sbSql.Append(@",Inserted.[ResxNameImage] AS [ResxNameImage]");
                // timestamp is reported as the new row holds it, even though the INSERT supplied
                // no value for it.
                sbSql.Append(@",Inserted.[timestamp] AS [timestamp]");
                // The inserted row lands in the same @tmpTab that the UPDATE left empty, so the
                // final SELECT sees exactly the row just written.
                sbSql.Append(@" INTO @tmpTab ");
                // VALUES comes after the OUTPUT ... INTO clause, completing the INSERT ... OUTPUT
                // ... VALUES order.
                sbSql.Append(@"VALUES (");
                // Cleared so the VALUES list starts without a separator.
                firstAppendedParamName = false; // reset for later use

                // VALUES entries are tested in the same order as the column list above, keeping
                // the n-th value with the n-th column. Trace with DokV_Id and dcGUID valid: INSERT
                // INTO [dbo].[Dokumentvorlagen]([dbo].[Dokumentvorlagen].[DokV_Id],
                // [dbo].[Dokumentvorlagen].[dcGUID]) OUTPUT ... INTO @tmpTab VALUES (@DokV_Id,
                // @dcGUID).
                if (poco.GetIsValidFast("DokV_Id"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_Id");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("Reg_Id"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@Reg_Id");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("App_Id"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@App_Id");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_Original"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_Original");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_Titel"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_Titel");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_Key"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_Key");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_ResID"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_ResID");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_Einmalig"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_Einmalig");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_InArbeit"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_InArbeit");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_Aktenbereich"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_Aktenbereich");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_Druckbar"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_Druckbar");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PropShowOnStart"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_PropShowOnStart");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_DocProperties"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_DocProperties");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_DocPropTabCaptions"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_DocPropTabCaptions");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_DocPrntOpt"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_DocPrntOpt");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_DocPrntOptTabCs"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_DocPrntOptTabCs");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_Properties"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_Properties");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PropTabCaptions"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_PropTabCaptions");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PropString"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_PropString");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PrntOpt"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_PrntOpt");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PrntOptTabCs"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_PrntOptTabCs");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PrntOptText"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_PrntOptText");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PrntOptGenText"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_PrntOptGenText");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_Bilanzbericht"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_Bilanzbericht");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PrntCaps"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_PrntCaps");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("DokV_PrntDlgInfo"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@DokV_PrntDlgInfo");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dlDvAktenversion"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@dlDvAktenversion");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("diAEDokumentstufe"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@diAEDokumentstufe");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dlDvAuslagern"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@dlDvAuslagern");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("diCreateNodeOnImport"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@diCreateNodeOnImport");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dlDokVListeFunctions"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@dlDokVListeFunctions");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("flChangedBy"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@flChangedBy");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("ddChanged"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@ddChanged");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("diInheritPropsJahresakte"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@diInheritPropsJahresakte");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("flZustKanzlei"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@flZustKanzlei");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dbNoCboZustKanzlei"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@dbNoCboZustKanzlei");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("flParentRegDauerakte"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@flParentRegDauerakte");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("flParentRegJahresakte"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@flParentRegJahresakte");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dlNotifyOnAction"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@dlNotifyOnAction");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dbDeleted"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@dbDeleted");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("diDokTyp"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@diDokTyp");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dbPosteingang"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@dbPosteingang");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dbPostausgang"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@dbPostausgang");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dcMatchcode"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@dcMatchcode");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dbIntern"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@dbIntern");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dlFeatures"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@dlFeatures");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dlAPIContainer"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@dlAPIContainer");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dcDvDatenserver"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@dcDvDatenserver");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dbDefault"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@dbDefault");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("dcGUID"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@dcGUID");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("ResxKeyTitle"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@ResxKeyTitle");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("ResxNameTitle"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@ResxNameTitle");
                    firstAppendedParamName = true;
                }

                if (poco.GetIsValidFast("ResxKeyImage"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@ResxKeyImage");
                    firstAppendedParamName = true;
                }

                // ResxNameImage is the last VALUES entry, matching the last name in the column
                // list.
                if (poco.GetIsValidFast("ResxNameImage"))
                {
                    sbSql.Append(firstAppendedParamName ? @", " : string.Empty);
                    sbSql.Append(@"@ResxNameImage");
                    firstAppendedParamName = true;
                }
                // Closes VALUES and ends the INSERT. The SELECT appended next runs whether or not
                // the IF let the INSERT execute, returning the updated row, the inserted row or
                // nothing.
                sbSql.Append(@"); ");
                #endregion

                // select to read out data of the update or insert statement
                sbSql.Append(@"SELECT * FROM @tmpTab;");

                #endregion
            }
            #endregion

            #region before executing ----------------------------------------------------
            // Parameters are collected in a list because their number depends on how many fields
            // are valid. Each one is decided by the same GetIsValidFast test used in the SQL
            // lists, so a field left out of the text also gets no parameter.
            List<System.Data.Common.DbParameter> commandParameters = new List<System.Data.Common.DbParameter>();

            // Parameters are added in the same field order as the SQL lists. The name passed, with
            // its leading @, is the one the text refers to.
            if (poco.GetIsValidFast("DokV_Id"))
            {
                // Int32 parameters are created with 4, 10 and 0, the byte width, digit precision
                // and scale of an int column. Every int column of @tmpTab uses this form.
                commandParameters.Add(connection.CreateParameter("@DokV_Id", DbType.Int32, 4, 10, 0));
            }

            if (poco.GetIsValidFast("Reg_Id"))
            {
                commandParameters.Add(connection.CreateParameter("@Reg_Id", DbType.Int32, 4, 10, 0));
            }

            if (poco.GetIsValidFast("App_Id"))
            {
                commandParameters.Add(connection.CreateParameter("@App_Id", DbType.Int32, 4, 10, 0));
            }

            if (poco.GetIsValidFast("DokV_Original"))
            {
                // Int16 with 2, 5 and 0 matches the byte width and precision of a smallint column.
                // Every smallint column of @tmpTab is bound this way.
                commandParameters.Add(connection.CreateParameter("@DokV_Original", DbType.Int16, 2, 5, 0));
            }

            if (poco.GetIsValidFast("DokV_Titel"))
            {
                // String parameters pass the column's declared length, here 50 for nvarchar(50),
                // with zero precision and scale.
                commandParameters.Add(connection.CreateParameter("@DokV_Titel", DbType.String, 50, 0, 0));
            }

            if (poco.GetIsValidFast("DokV_Key"))
            {
                commandParameters.Add(connection.CreateParameter("@DokV_Key", DbType.Int32, 4, 10, 0));
            }

            if (poco.GetIsValidFast("DokV_ResID"))
            {
                commandParameters.Add(connection.CreateParameter("@DokV_ResID", DbType.Int32, 4, 10, 0));
            }

            if (poco.GetIsValidFast("DokV_Einmalig"))
            {
                commandParameters.Add(connection.CreateParameter("@DokV_Einmalig", DbType.Int16, 2, 5, 0));
            }

            if (poco.GetIsValidFast("DokV_InArbeit"))
            {
                commandParameters.Add(connection.CreateParameter("@DokV_InArbeit", DbType.Int16, 2, 5, 0));
            }

            if (poco.GetIsValidFast("DokV_Aktenbereich"))
            {
                commandParameters.Add(connection.CreateParameter("@DokV_Aktenbereich", DbType.Int16, 2, 5, 0));
            }

            if (poco.GetIsValidFast("DokV_Druckbar"))
            {
                commandParameters.Add(connection.CreateParameter("@DokV_Druckbar", DbType.Int16, 2, 5, 0));
            }

            if (poco.GetIsValidFast("DokV_PropShowOnStart"))
            {
                commandParameters.Add(connection.CreateParameter("@DokV_PropShowOnStart", DbType.Int16, 2, 5, 0));
            }

            if (poco.GetIsValidFast("DokV_DocProperties"))
            {
                commandParameters.Add(connection.CreateParameter("@DokV_DocProperties", DbType.Int16, 2, 5, 0));
            }

            if (poco.GetIsValidFast("DokV_DocPropTabCaptions"))
            {
                // Length 255 here matches nvarchar(255) in @tmpTab, the same size used for the
                // other caption, dialog and server text fields.
                commandParameters.Add(connection.CreateParameter("@DokV_DocPropTabCaptions", DbType.String, 255, 0, 0));
            }

            if (poco.GetIsValidFast("DokV_DocPrntOpt"))
            {
                commandParameters.Add(connection.CreateParameter("@DokV_DocPrntOpt", DbType.Int16, 2, 5, 0));
            }

            if (poco.GetIsValidFast("DokV_DocPrntOptTabCs"))
            {
                commandParameters.Add(connection.CreateParameter("@DokV_DocPrntOptTabCs", DbType.String, 50, 0, 0));
            }

            if (poco.GetIsValidFast("DokV_Properties"))
            {
                commandParameters.Add(connection.CreateParameter("@DokV_Properties", DbType.Int16, 2, 5, 0));
            }

            if (poco.GetIsValidFast("DokV_PropTabCaptions"))
            {
                commandParameters.Add(connection.CreateParameter("@DokV_PropTabCaptions", DbType.String, 255, 0, 0));
            }

            if (poco.GetIsValidFast("DokV_PropString"))
            {
                // -1 appears only for the three ntext fields, in place of a fixed length.
                commandParameters.Add(connection.CreateParameter("@DokV_PropString", DbType.String, -1, 0, 0));
            }

            if (poco.GetIsValidFast("DokV_PrntOpt"))
            {
                commandParameters.Add(connection.CreateParameter("@DokV_PrntOpt", DbType.Int16, 2, 5, 0));
            }

            if (poco.GetIsValidFast("DokV_PrntOptTabCs"))
            {
                commandParameters.Add(connection.CreateParameter("@DokV_PrntOptTabCs", DbType.String, 50, 0, 0));
            }

            if (poco.GetIsValidFast("DokV_PrntOptText"))
            {
                // DokV_PrntOptText is the second ntext field and is created with -1 like
                // DokV_PropString.
                commandParameters.Add(connection.CreateParameter("@DokV_PrntOptText", DbType.String, -1, 0, 0));
            }

            if (poco.GetIsValidFast("DokV_PrntOptGenText"))
            {
                commandParameters.Add(connection.CreateParameter("@DokV_PrntOptGenText", DbType.String, -1, 0, 0));
            }

            if (poco.GetIsValidFast("DokV_Bilanzbericht"))
            {
                commandParameters.Add(connection.CreateParameter("@DokV_Bilanzbericht", DbType.Int16, 2, 5, 0));
            }

            if (poco.GetIsValidFast("DokV_PrntCaps"))
            {
                commandParameters.Add(connection.CreateParameter("@DokV_PrntCaps", DbType.Int32, 4, 10, 0));
            }

            if (poco.GetIsValidFast("DokV_PrntDlgInfo"))
            {
                commandParameters.Add(connection.CreateParameter("@DokV_PrntDlgInfo", DbType.String, 255, 0, 0));
            }

            if (poco.GetIsValidFast("dlDvAktenversion"))
            {
                commandParameters.Add(connection.CreateParameter("@dlDvAktenversion", DbType.Int32, 4, 10, 0));
            }

            if (poco.GetIsValidFast("diAEDokumentstufe"))
            {
                commandParameters.Add(connection.CreateParameter("@diAEDokumentstufe", DbType.Int16, 2, 5, 0));
            }

            if (poco.GetIsValidFast("dlDvAuslagern"))
            {
                commandParameters.Add(connection.CreateParameter("@dlDvAuslagern", DbType.Int32, 4, 10, 0));
            }

            if (poco.GetIsValidFast("diCreateNodeOnImport"))
            {
                commandParameters.Add(connection.CreateParameter("@diCreateNodeOnImport", DbType.Int16, 2, 5, 0));
            }

            if (poco.GetIsValidFast("dlDokVListeFunctions"))
            {
                commandParameters.Add(connection.CreateParameter("@dlDokVListeFunctions", DbType.Int32, 4, 10, 0));
            }

            if (poco.GetIsValidFast("flChangedBy"))
            {
                commandParameters.Add(connection.CreateParameter("@flChangedBy", DbType.Int32, 4, 10, 0));
            }

            if (poco.GetIsValidFast("ddChanged"))
            {
                // ddChanged is the one DateTime parameter. Its 8, 23 and 3 match the datetime type
                // declared in @tmpTab.
                commandParameters.Add(connection.CreateParameter("@ddChanged", DbType.DateTime, 8, 23, 3));
            }

            if (poco.GetIsValidFast("diInheritPropsJahresakte"))
            {
                commandParameters.Add(connection.CreateParameter("@diInheritPropsJahresakte", DbType.Int16, 2, 5, 0));
            }

            if (poco.GetIsValidFast("flZustKanzlei"))
            {
                commandParameters.Add(connection.CreateParameter("@flZustKanzlei", DbType.Int32, 4, 10, 0));
            }

            if (poco.GetIsValidFast("dbNoCboZustKanzlei"))
            {
                commandParameters.Add(connection.CreateParameter("@dbNoCboZustKanzlei", DbType.Int16, 2, 5, 0));
            }

            if (poco.GetIsValidFast("flParentRegDauerakte"))
            {
                commandParameters.Add(connection.CreateParameter("@flParentRegDauerakte", DbType.Int32, 4, 10, 0));
            }

            if (poco.GetIsValidFast("flParentRegJahresakte"))
            {
                commandParameters.Add(connection.CreateParameter("@flParentRegJahresakte", DbType.Int32, 4, 10, 0));
            }

            if (poco.GetIsValidFast("dlNotifyOnAction"))
            {
                commandParameters.Add(connection.CreateParameter("@dlNotifyOnAction", DbType.Int32, 4, 10, 0));
            }

            if (poco.GetIsValidFast("dbDeleted"))
            {
                commandParameters.Add(connection.CreateParameter("@dbDeleted", DbType.Int16, 2, 5, 0));
            }

            if (poco.GetIsValidFast("diDokTyp"))
            {
                // diDokTyp is bound as Int16 with 2, 5 and 0, like every smallint field.
                commandParameters.Add(connection.CreateParameter("@diDokTyp", DbType.Int16, 2, 5, 0));
            }

            if (poco.GetIsValidFast("dbPosteingang"))
            {
                commandParameters.Add(connection.CreateParameter("@dbPosteingang", DbType.Int16, 2, 5, 0));
            }

            if (poco.GetIsValidFast("dbPostausgang"))
            {
                commandParameters.Add(connection.CreateParameter("@dbPostausgang", DbType.Int16, 2, 5, 0));
            }

            if (poco.GetIsValidFast("dcMatchcode"))
            {
                // dcMatchcode is bound with length 10, the size declared for it in @tmpTab.
                commandParameters.Add(connection.CreateParameter("@dcMatchcode", DbType.String, 10, 0, 0));
            }

            if (poco.GetIsValidFast("dbIntern"))
            {
                commandParameters.Add(connection.CreateParameter("@dbIntern", DbType.Int16, 2, 5, 0));
            }

            if (poco.GetIsValidFast("dlFeatures"))
            {
                commandParameters.Add(connection.CreateParameter("@dlFeatures", DbType.Int32, 4, 10, 0));
            }

            if (poco.GetIsValidFast("dlAPIContainer"))
            {
                commandParameters.Add(connection.CreateParameter("@dlAPIContainer", DbType.Int32, 4, 10, 0));
            }

            if (poco.GetIsValidFast("dcDvDatenserver"))
            {
                commandParameters.Add(connection.CreateParameter("@dcDvDatenserver", DbType.String, 255, 0, 0));
            }

            if (poco.GetIsValidFast("dbDefault"))
            {
                commandParameters.Add(connection.CreateParameter("@dbDefault", DbType.Int16, 2, 5, 0));
            }

            if (poco.GetIsValidFast("dcGUID"))
            {
                // dcGUID is bound with length 36, matching varchar(36) in @tmpTab.
                commandParameters.Add(connection.CreateParameter("@dcGUID", DbType.String, 36, 0, 0));
            }

            if (poco.GetIsValidFast("ResxKeyTitle"))
            {
                // The four Resx fields are bound with length 255, matching their varchar(255)
                // declarations.
                commandParameters.Add(connection.CreateParameter("@ResxKeyTitle", DbType.String, 255, 0, 0));
            }

            if (poco.GetIsValidFast("ResxNameTitle"))
            {
                commandParameters.Add(connection.CreateParameter("@ResxNameTitle", DbType.String, 255, 0, 0));
            }

            if (poco.GetIsValidFast("ResxKeyImage"))
            {
                commandParameters.Add(connection.CreateParameter("@ResxKeyImage", DbType.String, 255, 0, 0));
            }

            if (poco.GetIsValidFast("ResxNameImage"))
            {
                commandParameters.Add(connection.CreateParameter("@ResxNameImage", DbType.String, 255, 0, 0));
            }

            // timestamp is the last parameter, matching its place last in the declaration. The
            // WHERE clause, the USING source and the WHEN MATCHED test all read it.
            if (poco.GetIsValidFast("timestamp"))
            {
                // Bound as Binary with 8, the width of binary(8) in @tmpTab.
                commandParameters.Add(connection.CreateParameter("@timestamp", DbType.Binary, 8, 0, 0));
            }
            #endregion

            #region execute and return ------------------------------------------------
            // Creates a plain-text command from the finished string, with ToArray turning the
            // collected parameters into the array the call takes. Executing it runs the whole
            // batch, whose last statement selects @tmpTab.
            return connection.CreateCommand(sbSql.ToString(), System.Data.CommandType.Text, commandParameters.ToArray());
            #endregion
        }

        #endregion

    }
}
