/*
 * Holds, for sixty tables of the dbo schema, a fixed column list, the bracketed table name and a
 * column-metadata field, all as members of an abstract partial base class for data-layer classes.
 * Each column list is a verbatim string of entries written as [dbo].[Table].[Column] and joined by
 * leading commas, so it fits between SELECT and FROM and stays unambiguous in joins. The consts
 * are protected and so reachable from derived classes; the metadata fields are private. There are
 * no methods, and the order of entries in each list fixes the ordinal of each column in any result
 * built from it.
 */
using Daltetec.Framework.Server.Core.Infrastructure.DataAccess;
using System.Data.SqlClient;
using Daltetec.Framework.Shared.Core.BusinessEntities;
using Daltetec.Pelriro.Server.Core.DataLayerInterfaces.Allgemein;
using Daltetec.Pelriro.Shared.Core.Allgemein;

namespace Daltetec.Pelriro.Server.Modules.Allgemein
{
    /// <summary>
    /// Basisklasse für alle DataAccessLayer Klassen
    /// </summary>
    public abstract partial class PelriroAllgemeinDataLayerBase
    {
		#region Akten

		#region " Properties "
		
		/// <summary>
		/// Nine Akten columns. The verbatim string keeps its line breaks and indentation, which SQL
		/// treats as whitespace. The leading space and trailing newline let it be concatenated
		/// between SELECT and FROM with no extra separator. Every entry after the first opens with
		/// its comma, so removing the first entry also means deleting the comma on the line that
		/// becomes first.
		/// </summary>
		protected const string AktenDefaulSqlColums = @" 
                            [dbo].[Akten].[Akt_Id]
                            ,[dbo].[Akten].[AVN_Id]
                            ,[dbo].[Akten].[Ps_Id]
                            ,[dbo].[Akten].[Akt_Bez]
                            ,[dbo].[Akten].[Akt_Passwort]
                            ,[dbo].[Akten].[Akt_Papierkorb]
                            ,[dbo].[Akten].[flIDMit]
                            ,[dbo].[Akten].[IsDefault]
                            ,[dbo].[Akten].[ddtDeleted]
                      ";
        
        /// <summary>
        /// Must name the same table as the prefix in every Akten entry, or SQL Server cannot bind
        /// those qualified columns. A const is copied into each compiled caller, so other
        /// assemblies see a changed value only after they are rebuilt.
        /// </summary>
        protected const string AktenTableName = "[dbo].[Akten]";


        /// <summary>
        /// Column metadata for Akten, held through the interface type. As a reference field it is
        /// null until assigned. Being private, derived data layers cannot reach it directly.
        /// </summary>
        private IDatabaseTableColumnInformation _AktenDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region Aktenstruktur

		#region " Properties "
		
		/// <summary>
		/// Eighteen Aktenstruktur columns. Akt_Id at ordinal 1, DI_Id at 2, Zt_Id at 3 and DokV_Id
		/// at 4 share their names with columns in the Akten, DokumentInfo, Zeitraum and
		/// Dokumentvorlagen lists, so the table prefix is what keeps references apart. Selecting
		/// two such lists together still gives two result columns with one name, so read them by
		/// position or alias.
		/// </summary>
		protected const string AktenstrukturDefaulSqlColums = @" 
                            [dbo].[Aktenstruktur].[AS_Id]
                            ,[dbo].[Aktenstruktur].[Akt_Id]
                            ,[dbo].[Aktenstruktur].[DI_Id]
                            ,[dbo].[Aktenstruktur].[Zt_Id]
                            ,[dbo].[Aktenstruktur].[DokV_Id]
                            ,[dbo].[Aktenstruktur].[Reg_Id]
                            ,[dbo].[Aktenstruktur].[App_Id]
                            ,[dbo].[Aktenstruktur].[AS_Text]
                            ,[dbo].[Aktenstruktur].[AS_Link]
                            ,[dbo].[Aktenstruktur].[AS_ParentId]
                            ,[dbo].[Aktenstruktur].[AS_SortNr]
                            ,[dbo].[Aktenstruktur].[AS_System]
                            ,[dbo].[Aktenstruktur].[dmProperties]
                            ,[dbo].[Aktenstruktur].[flRegTree]
                            ,[dbo].[Aktenstruktur].[FilterGroupId]
                            ,[dbo].[Aktenstruktur].[ReleaseType]
                            ,[dbo].[Aktenstruktur].[ReleaseId]
                            ,[dbo].[Aktenstruktur].[AS_LinkSourceId]
                      ";
        
        /// <summary>
        /// Pairs with the Aktenstruktur prefix used in all eighteen entries above.
        /// </summary>
        protected const string AktenstrukturTableName = "[dbo].[Aktenstruktur]";


        /// <summary>
        /// Private metadata slot for Aktenstruktur, null by default like every other field of this
        /// kind.
        /// </summary>
        private IDatabaseTableColumnInformation _AktenstrukturDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region tDokVGueltigkeit

		#region " Properties "
		
		/// <summary>
		/// Ten tDokVGueltigkeit columns, from idDokVGueltigkeit at ordinal 0 to dlAktentyp at 9.
		/// Unlike many lists here, it has no RowVersion entry.
		/// </summary>
		protected const string tDokVGueltigkeitDefaulSqlColums = @" 
                            [dbo].[tDokVGueltigkeit].[idDokVGueltigkeit]
                            ,[dbo].[tDokVGueltigkeit].[flIDApp]
                            ,[dbo].[tDokVGueltigkeit].[dlDokVKey]
                            ,[dbo].[tDokVGueltigkeit].[dlYearValidFrom]
                            ,[dbo].[tDokVGueltigkeit].[dlYearValidUntil]
                            ,[dbo].[tDokVGueltigkeit].[diPeriod]
                            ,[dbo].[tDokVGueltigkeit].[dlYearReplaced]
                            ,[dbo].[tDokVGueltigkeit].[dlYearReplacedUntil]
                            ,[dbo].[tDokVGueltigkeit].[flIDDokVReplace]
                            ,[dbo].[tDokVGueltigkeit].[dlAktentyp]
                      ";
        
        /// <summary>
        /// Name used in FROM alongside the tDokVGueltigkeit column list.
        /// </summary>
        protected const string tDokVGueltigkeitTableName = "[dbo].[tDokVGueltigkeit]";


        /// <summary>
        /// Interface-typed metadata for tDokVGueltigkeit, private to this class.
        /// </summary>
        private IDatabaseTableColumnInformation _tDokVGueltigkeitDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region Dokumentvorlagen

		#region " Properties "
		
		/// <summary>
		/// The longest list: fifty-five Dokumentvorlagen columns, from DokV_Id at ordinal 0 to
		/// [timestamp] at 54. Every name is bracketed, including timestamp, which T-SQL also knows
		/// as a type name. The four Resx columns sit at ordinals 50 to 53 in the order KeyTitle,
		/// NameTitle, KeyImage, NameImage. SYSt_FilterGroup orders the same names differently, so
		/// offsets cannot be shared between the two lists.
		/// </summary>
		protected const string DokumentvorlagenDefaulSqlColums = @" 
                            [dbo].[Dokumentvorlagen].[DokV_Id]
                            ,[dbo].[Dokumentvorlagen].[Reg_Id]
                            ,[dbo].[Dokumentvorlagen].[App_Id]
                            ,[dbo].[Dokumentvorlagen].[DokV_Original]
                            ,[dbo].[Dokumentvorlagen].[DokV_Titel]
                            ,[dbo].[Dokumentvorlagen].[DokV_Key]
                            ,[dbo].[Dokumentvorlagen].[DokV_ResID]
                            ,[dbo].[Dokumentvorlagen].[DokV_Einmalig]
                            ,[dbo].[Dokumentvorlagen].[DokV_InArbeit]
                            ,[dbo].[Dokumentvorlagen].[DokV_Aktenbereich]
                            ,[dbo].[Dokumentvorlagen].[DokV_Druckbar]
                            ,[dbo].[Dokumentvorlagen].[DokV_PropShowOnStart]
                            ,[dbo].[Dokumentvorlagen].[DokV_DocProperties]
                            ,[dbo].[Dokumentvorlagen].[DokV_DocPropTabCaptions]
                            ,[dbo].[Dokumentvorlagen].[DokV_DocPrntOpt]
                            ,[dbo].[Dokumentvorlagen].[DokV_DocPrntOptTabCs]
                            ,[dbo].[Dokumentvorlagen].[DokV_Properties]
                            ,[dbo].[Dokumentvorlagen].[DokV_PropTabCaptions]
                            ,[dbo].[Dokumentvorlagen].[DokV_PropString]
                            ,[dbo].[Dokumentvorlagen].[DokV_PrntOpt]
                            ,[dbo].[Dokumentvorlagen].[DokV_PrntOptTabCs]
                            ,[dbo].[Dokumentvorlagen].[DokV_PrntOptText]
                            ,[dbo].[Dokumentvorlagen].[DokV_PrntOptGenText]
                            ,[dbo].[Dokumentvorlagen].[DokV_Bilanzbericht]
                            ,[dbo].[Dokumentvorlagen].[DokV_PrntCaps]
                            ,[dbo].[Dokumentvorlagen].[DokV_PrntDlgInfo]
                            ,[dbo].[Dokumentvorlagen].[dlDvAktenversion]
                            ,[dbo].[Dokumentvorlagen].[diAEDokumentstufe]
                            ,[dbo].[Dokumentvorlagen].[dlDvAuslagern]
                            ,[dbo].[Dokumentvorlagen].[diCreateNodeOnImport]
                            ,[dbo].[Dokumentvorlagen].[dlDokVListeFunctions]
                            ,[dbo].[Dokumentvorlagen].[flChangedBy]
                            ,[dbo].[Dokumentvorlagen].[ddChanged]
                            ,[dbo].[Dokumentvorlagen].[diInheritPropsJahresakte]
                            ,[dbo].[Dokumentvorlagen].[flZustKanzlei]
                            ,[dbo].[Dokumentvorlagen].[dbNoCboZustKanzlei]
                            ,[dbo].[Dokumentvorlagen].[flParentRegDauerakte]
                            ,[dbo].[Dokumentvorlagen].[flParentRegJahresakte]
                            ,[dbo].[Dokumentvorlagen].[dlNotifyOnAction]
                            ,[dbo].[Dokumentvorlagen].[dbDeleted]
                            ,[dbo].[Dokumentvorlagen].[diDokTyp]
                            ,[dbo].[Dokumentvorlagen].[dbPosteingang]
                            ,[dbo].[Dokumentvorlagen].[dbPostausgang]
                            ,[dbo].[Dokumentvorlagen].[dcMatchcode]
                            ,[dbo].[Dokumentvorlagen].[dbIntern]
                            ,[dbo].[Dokumentvorlagen].[dlFeatures]
                            ,[dbo].[Dokumentvorlagen].[dlAPIContainer]
                            ,[dbo].[Dokumentvorlagen].[dcDvDatenserver]
                            ,[dbo].[Dokumentvorlagen].[dbDefault]
                            ,[dbo].[Dokumentvorlagen].[dcGUID]
                            ,[dbo].[Dokumentvorlagen].[ResxKeyTitle]
                            ,[dbo].[Dokumentvorlagen].[ResxNameTitle]
                            ,[dbo].[Dokumentvorlagen].[ResxKeyImage]
                            ,[dbo].[Dokumentvorlagen].[ResxNameImage]
                            ,[dbo].[Dokumentvorlagen].[timestamp]
                      ";
        
        /// <summary>
        /// Bracketed Dokumentvorlagen name, matching the prefix of all fifty-five entries.
        /// </summary>
        protected const string DokumentvorlagenTableName = "[dbo].[Dokumentvorlagen]";


        /// <summary>
        /// Private metadata for Dokumentvorlagen; null until something assigns it.
        /// </summary>
        private IDatabaseTableColumnInformation _DokumentvorlagenDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region DokumentInfo

		#region " Properties "
		
		/// <summary>
		/// Thirty DokumentInfo columns. DokV_ID at ordinal 22 ends in ID, while the
		/// Dokumentvorlagen and Aktenstruktur lists use DokV_Id, so case-sensitive name lookups
		/// must use each spelling as written. [timestamp] is at ordinal 27, not at the end;
		/// dcDMSKey and dlEncryption follow at 28 and 29.
		/// </summary>
		protected const string DokumentInfoDefaulSqlColums = @" 
                            [dbo].[DokumentInfo].[DI_Id]
                            ,[dbo].[DokumentInfo].[Zt_Id]
                            ,[dbo].[DokumentInfo].[Ps_Id]
                            ,[dbo].[DokumentInfo].[DI_DocInfo]
                            ,[dbo].[DokumentInfo].[DI_AngelegtDurch]
                            ,[dbo].[DokumentInfo].[DI_AngelegtAm]
                            ,[dbo].[DokumentInfo].[DI_BearbeitetDurch]
                            ,[dbo].[DokumentInfo].[DI_BearbeitetAm]
                            ,[dbo].[DokumentInfo].[DI_GeoeffnetDurch]
                            ,[dbo].[DokumentInfo].[DI_GeoeffnetAm]
                            ,[dbo].[DokumentInfo].[DI_GedrucktDurch]
                            ,[dbo].[DokumentInfo].[DI_GedrucktAm]
                            ,[dbo].[DokumentInfo].[DI_Status]
                            ,[dbo].[DokumentInfo].[DI_PrntOptText]
                            ,[dbo].[DokumentInfo].[DI_PrntOptGenText]
                            ,[dbo].[DokumentInfo].[DI_PropShowOnStart]
                            ,[dbo].[DokumentInfo].[DI_NichtLoeschbar]
                            ,[dbo].[DokumentInfo].[DI_NichtVortragbar]
                            ,[dbo].[DokumentInfo].[DI_AktBuchMonat]
                            ,[dbo].[DokumentInfo].[dlIconNr]
                            ,[dbo].[DokumentInfo].[dlParentDocID]
                            ,[dbo].[DokumentInfo].[dcZustand]
                            ,[dbo].[DokumentInfo].[DokV_ID]
                            ,[dbo].[DokumentInfo].[flZustKanzlei]
                            ,[dbo].[DokumentInfo].[dcDummyInfo]
                            ,[dbo].[DokumentInfo].[dcFilePath]
                            ,[dbo].[DokumentInfo].[dlFeatures]
                            ,[dbo].[DokumentInfo].[timestamp]
                            ,[dbo].[DokumentInfo].[dcDMSKey]
                            ,[dbo].[DokumentInfo].[dlEncryption]
                      ";
        
        /// <summary>
        /// Table for the DokumentInfo list. Changing only one of the two strings would leave the
        /// entries pointing at a table absent from the FROM clause.
        /// </summary>
        protected const string DokumentInfoTableName = "[dbo].[DokumentInfo]";


        /// <summary>
        /// DokumentInfo metadata slot, reachable only from code of this class.
        /// </summary>
        private IDatabaseTableColumnInformation _DokumentInfoDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region Person_v4

		#region " Properties "
		
		/// <summary>
		/// Twenty-nine Person_v4 columns, with Ps_Id at ordinal 0, the same name Akten,
		/// DokumentInfo and other lists carry. RowVersion sits mid-list at 25, with three entries
		/// after it up to ddtVerstorben at 28. A column appended at the end would take ordinal 29
		/// and leave earlier ordinals unchanged.
		/// </summary>
		protected const string Person_v4DefaulSqlColums = @" 
                            [dbo].[Person_v4].[Ps_Id]
                            ,[dbo].[Person_v4].[Mit_Id]
                            ,[dbo].[Person_v4].[Ps_GebDat]
                            ,[dbo].[Person_v4].[Ps_Nr]
                            ,[dbo].[Person_v4].[Ps_KurzName]
                            ,[dbo].[Person_v4].[Ps_Seit]
                            ,[dbo].[Person_v4].[Ps_Bis]
                            ,[dbo].[Person_v4].[Ps_Passwort]
                            ,[dbo].[Person_v4].[Ps_ZuHaenden]
                            ,[dbo].[Person_v4].[Ps_UstIdfk]
                            ,[dbo].[Person_v4].[Ps_Lea]
                            ,[dbo].[Person_v4].[dcKostNr]
                            ,[dbo].[Person_v4].[flZustKanzlei]
                            ,[dbo].[Person_v4].[flFremdFibu]
                            ,[dbo].[Person_v4].[flPsIdKundenstm]
                            ,[dbo].[Person_v4].[flZustPartner]
                            ,[dbo].[Person_v4].[dcBeraterNr]
                            ,[dbo].[Person_v4].[dlNrFremdsystem]
                            ,[dbo].[Person_v4].[dcStempeltext]
                            ,[dbo].[Person_v4].[dcHomepage]
                            ,[dbo].[Person_v4].[diGeschlecht]
                            ,[dbo].[Person_v4].[dbKonzernbuchh]
                            ,[dbo].[Person_v4].[flKonzernmutter]
                            ,[dbo].[Person_v4].[dcTIN]
                            ,[dbo].[Person_v4].[AutoMandatOption]
                            ,[dbo].[Person_v4].[RowVersion]
                            ,[dbo].[Person_v4].[flPsIdLieferStm]
                            ,[dbo].[Person_v4].[dcGuidSDN]
                            ,[dbo].[Person_v4].[ddtVerstorben]
                      ";
        
        /// <summary>
        /// Name of the table behind the Person_v4 column list.
        /// </summary>
        protected const string Person_v4TableName = "[dbo].[Person_v4]";


        /// <summary>
        /// Person_v4 metadata, held through the interface and private to this class.
        /// </summary>
        private IDatabaseTableColumnInformation _Person_v4DatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region Personalie

		#region " Properties "
		
		/// <summary>
		/// Thirty-four Personalie columns: Pl_Id at ordinal 0 and Ps_Id at 1. Rel_Id at ordinal 9
		/// has the name of the first Religion column. Inserting an entry before Rel_Id would move
		/// it to 10 and shift every later ordinal by one, which matters to any reader that fetches
		/// by position.
		/// </summary>
		protected const string PersonalieDefaulSqlColums = @" 
                            [dbo].[Personalie].[Pl_Id]
                            ,[dbo].[Personalie].[Ps_Id]
                            ,[dbo].[Personalie].[Pl_Name]
                            ,[dbo].[Personalie].[Pl_Vorname]
                            ,[dbo].[Personalie].[Pl_Titel]
                            ,[dbo].[Personalie].[Pl_Art]
                            ,[dbo].[Personalie].[Pl_Berufsbezeichnung]
                            ,[dbo].[Personalie].[Pl_FamilienstandId]
                            ,[dbo].[Personalie].[Pl_Familienstand_Seit]
                            ,[dbo].[Personalie].[Rel_Id]
                            ,[dbo].[Personalie].[ddGueltigAb]
                            ,[dbo].[Personalie].[Pl_UStSollversteuerung]
                            ,[dbo].[Personalie].[Pl_DebitorenNr]
                            ,[dbo].[Personalie].[Pl_Bezeichnung]
                            ,[dbo].[Personalie].[dbDauerfrVerl]
                            ,[dbo].[Personalie].[diFristUStVor]
                            ,[dbo].[Personalie].[diFristLStAnm]
                            ,[dbo].[Personalie].[diPostvollmacht]
                            ,[dbo].[Personalie].[Pl_Unternehmensart]
                            ,[dbo].[Personalie].[flBundesland]
                            ,[dbo].[Personalie].[dlLZBFirmennr]
                            ,[dbo].[Personalie].[dcOrtGeschaeftsltg]
                            ,[dbo].[Personalie].[dcGesetzlVertret1]
                            ,[dbo].[Personalie].[dcGesetzlVertret2]
                            ,[dbo].[Personalie].[dcOrtDesSitzes]
                            ,[dbo].[Personalie].[dcETIN]
                            ,[dbo].[Personalie].[dcGesellschaftszweck]
                            ,[dbo].[Personalie].[diUStVABeginn]
                            ,[dbo].[Personalie].[ddFamStandSeit]
                            ,[dbo].[Personalie].[CreditorIdentifier]
                            ,[dbo].[Personalie].[RowVersion]
                            ,[dbo].[Personalie].[dlMonatSollIstverst]
                            ,[dbo].[Personalie].[flRelSchluessel]
                            ,[dbo].[Personalie].[KiStSatz]
                      ";
        
        /// <summary>
        /// Pairs with the Personalie list in the FROM clause.
        /// </summary>
        protected const string PersonalieTableName = "[dbo].[Personalie]";


        /// <summary>
        /// Private Personalie metadata slot; its default is null.
        /// </summary>
        private IDatabaseTableColumnInformation _PersonalieDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region Zeitraum

		#region " Properties "
		
		/// <summary>
		/// Three Zeitraum columns. Traced, "SELECT" + ZeitraumDefaulSqlColums + "FROM " +
		/// ZeitraumTableName gives, apart from whitespace, SELECT [dbo].[Zeitraum].[Zt_Id],
		/// [dbo].[Zeitraum].[Zt_Von], [dbo].[Zeitraum].[Zt_Bis] FROM [dbo].[Zeitraum]. Zt_Id,
		/// Zt_Von and Zt_Bis land at ordinals 0, 1 and 2.
		/// </summary>
		protected const string ZeitraumDefaulSqlColums = @" 
                            [dbo].[Zeitraum].[Zt_Id]
                            ,[dbo].[Zeitraum].[Zt_Von]
                            ,[dbo].[Zeitraum].[Zt_Bis]
                      ";
        
        /// <summary>
        /// Zeitraum table name; as a const it is inlined wherever it is used.
        /// </summary>
        protected const string ZeitraumTableName = "[dbo].[Zeitraum]";


        /// <summary>
        /// Zeitraum metadata slot, private and null until assigned.
        /// </summary>
        private IDatabaseTableColumnInformation _ZeitraumDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region Person_Wirtschaftsjahr

		#region " Properties "
		
		/// <summary>
		/// Forty-seven Person_Wirtschaftsjahr columns. PS_Id at ordinal 1 has an upper-case S,
		/// unlike Ps_Id elsewhere, so case-sensitive lookups must use it as written. KKk_Id_1 to
		/// KKk_Id_3 at ordinals 5 to 7 are separate names and do not collide with KKk_Id in the
		/// KostKKK list.
		/// </summary>
		protected const string Person_WirtschaftsjahrDefaulSqlColums = @" 
                            [dbo].[Person_Wirtschaftsjahr].[WJ_Id]
                            ,[dbo].[Person_Wirtschaftsjahr].[PS_Id]
                            ,[dbo].[Person_Wirtschaftsjahr].[Zt_Id]
                            ,[dbo].[Person_Wirtschaftsjahr].[Kr_Id]
                            ,[dbo].[Person_Wirtschaftsjahr].[KKr_Id]
                            ,[dbo].[Person_Wirtschaftsjahr].[KKk_Id_1]
                            ,[dbo].[Person_Wirtschaftsjahr].[KKk_Id_2]
                            ,[dbo].[Person_Wirtschaftsjahr].[KKk_Id_3]
                            ,[dbo].[Person_Wirtschaftsjahr].[WJ_EUR]
                            ,[dbo].[Person_Wirtschaftsjahr].[WJ_BuchForm]
                            ,[dbo].[Person_Wirtschaftsjahr].[WJ_Bezeichnung]
                            ,[dbo].[Person_Wirtschaftsjahr].[WJ_Sachkto_von]
                            ,[dbo].[Person_Wirtschaftsjahr].[WJ_Sachkto_bis]
                            ,[dbo].[Person_Wirtschaftsjahr].[WJ_Debitor_von]
                            ,[dbo].[Person_Wirtschaftsjahr].[WJ_Debitor_bis]
                            ,[dbo].[Person_Wirtschaftsjahr].[WJ_Kreditor_von]
                            ,[dbo].[Person_Wirtschaftsjahr].[WJ_Kreditor_bis]
                            ,[dbo].[Person_Wirtschaftsjahr].[Wj_KostErfassung]
                            ,[dbo].[Person_Wirtschaftsjahr].[Wj_VerarbKs1]
                            ,[dbo].[Person_Wirtschaftsjahr].[Wj_VerarbKs2]
                            ,[dbo].[Person_Wirtschaftsjahr].[Wj_VerarbKs3]
                            ,[dbo].[Person_Wirtschaftsjahr].[Wj_VerarbKa]
                            ,[dbo].[Person_Wirtschaftsjahr].[Wj_OPBuchhaltung]
                            ,[dbo].[Person_Wirtschaftsjahr].[Wj_Personenkonten]
                            ,[dbo].[Person_Wirtschaftsjahr].[Wj_Istversteuerung]
                            ,[dbo].[Person_Wirtschaftsjahr].[WJ_Datum]
                            ,[dbo].[Person_Wirtschaftsjahr].[WJ_Mitarbeiter]
                            ,[dbo].[Person_Wirtschaftsjahr].[WJ_Basis]
                            ,[dbo].[Person_Wirtschaftsjahr].[WJ_KostAufw]
                            ,[dbo].[Person_Wirtschaftsjahr].[WJ_KostErtrag]
                            ,[dbo].[Person_Wirtschaftsjahr].[WJ_KostPerson]
                            ,[dbo].[Person_Wirtschaftsjahr].[diBuchungskreise]
                            ,[dbo].[Person_Wirtschaftsjahr].[diKKK1Zuord]
                            ,[dbo].[Person_Wirtschaftsjahr].[diKKK2Zuord]
                            ,[dbo].[Person_Wirtschaftsjahr].[diKKK3Zuord]
                            ,[dbo].[Person_Wirtschaftsjahr].[flFremdKrId]
                            ,[dbo].[Person_Wirtschaftsjahr].[dbMitDevisen]
                            ,[dbo].[Person_Wirtschaftsjahr].[dzKursDiffErtrag]
                            ,[dbo].[Person_Wirtschaftsjahr].[dzKursDiffAufwand]
                            ,[dbo].[Person_Wirtschaftsjahr].[diLenFibuendnr]
                            ,[dbo].[Person_Wirtschaftsjahr].[dbEingabeFibuendnr]
                            ,[dbo].[Person_Wirtschaftsjahr].[diGewinneinkunftsart]
                            ,[dbo].[Person_Wirtschaftsjahr].[dbKoreMitLeistungsmonat]
                            ,[dbo].[Person_Wirtschaftsjahr].[dbGutschrMitFaell]
                            ,[dbo].[Person_Wirtschaftsjahr].[dlWJTyp]
                            ,[dbo].[Person_Wirtschaftsjahr].[dbKkeErweitert]
                            ,[dbo].[Person_Wirtschaftsjahr].[dbFibuLeistungsmonat]
                      ";
        
        /// <summary>
        /// Must match the Person_Wirtschaftsjahr prefix on all forty-seven entries.
        /// </summary>
        protected const string Person_WirtschaftsjahrTableName = "[dbo].[Person_Wirtschaftsjahr]";


        /// <summary>
        /// Person_Wirtschaftsjahr metadata, private to this class.
        /// </summary>
        private IDatabaseTableColumnInformation _Person_WirtschaftsjahrDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region KostKKK

		#region " Properties "
		
		/// <summary>
		/// Seventeen KostKKK columns: KKk_Id at ordinal 0, IDKostAufbau at 15 and RowVersion last
		/// at 16.
		/// </summary>
		protected const string KostKKKDefaulSqlColums = @" 
                            [dbo].[KostKKK].[KKk_Id]
                            ,[dbo].[KostKKK].[Ps_Id]
                            ,[dbo].[KostKKK].[KKk_DiffKostId]
                            ,[dbo].[KostKKK].[KKk_Bez]
                            ,[dbo].[KostKKK].[KKk_Kurz]
                            ,[dbo].[KostKKK].[KKk_Sort]
                            ,[dbo].[KostKKK].[KKk_Eing]
                            ,[dbo].[KostKKK].[KKk_Maske]
                            ,[dbo].[KostKKK].[KKk_KsNrvon]
                            ,[dbo].[KostKKK].[KKk_KsNrbis]
                            ,[dbo].[KostKKK].[KKk_Sperre]
                            ,[dbo].[KostKKK].[KKk_KzMenge]
                            ,[dbo].[KostKKK].[KKk_KzVerarb]
                            ,[dbo].[KostKKK].[KKk_Datum]
                            ,[dbo].[KostKKK].[KKk_Mitarb]
                            ,[dbo].[KostKKK].[IDKostAufbau]
                            ,[dbo].[KostKKK].[RowVersion]
                      ";
        
        /// <summary>
        /// KostKKK table name for the FROM clause.
        /// </summary>
        protected const string KostKKKTableName = "[dbo].[KostKKK]";


        /// <summary>
        /// Interface-typed KostKKK metadata; derived classes cannot read it directly.
        /// </summary>
        private IDatabaseTableColumnInformation _KostKKKDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region Mandant_Zeit

		#region " Properties "
		
		/// <summary>
		/// Five Mandant_Zeit columns, opening with Pl_Id and Zt_Id at ordinals 0 and 1, the same
		/// opening pair as Ansprechpartner_Zeit, LAP_Zeit and Kind_Zeit. Joining any two of these
		/// lists yields two result columns named Pl_Id and two named Zt_Id. There is no RowVersion
		/// here.
		/// </summary>
		protected const string Mandant_ZeitDefaulSqlColums = @" 
                            [dbo].[Mandant_Zeit].[Pl_Id]
                            ,[dbo].[Mandant_Zeit].[Zt_Id]
                            ,[dbo].[Mandant_Zeit].[MaZt_Kanzlei]
                            ,[dbo].[Mandant_Zeit].[diYear]
                            ,[dbo].[Mandant_Zeit].[dbCurrentYear]
                      ";
        
        /// <summary>
        /// Mandant_Zeit table paired with the list above.
        /// </summary>
        protected const string Mandant_ZeitTableName = "[dbo].[Mandant_Zeit]";


        /// <summary>
        /// Private Mandant_Zeit metadata; null by default.
        /// </summary>
        private IDatabaseTableColumnInformation _Mandant_ZeitDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region Ansprechpartner_Zeit

		#region " Properties "
		
		/// <summary>
		/// Eight Ansprechpartner_Zeit columns. After the Pl_Id and Zt_Id pair come six more, ending
		/// with dbMain at ordinal 6 and RowVersion at 7.
		/// </summary>
		protected const string Ansprechpartner_ZeitDefaulSqlColums = @" 
                            [dbo].[Ansprechpartner_Zeit].[Pl_Id]
                            ,[dbo].[Ansprechpartner_Zeit].[Zt_Id]
                            ,[dbo].[Ansprechpartner_Zeit].[Asp_Zustaendigkeit]
                            ,[dbo].[Ansprechpartner_Zeit].[Asp_Telefon1]
                            ,[dbo].[Ansprechpartner_Zeit].[Asp_Telefon2]
                            ,[dbo].[Ansprechpartner_Zeit].[Asp_Fax]
                            ,[dbo].[Ansprechpartner_Zeit].[dbMain]
                            ,[dbo].[Ansprechpartner_Zeit].[RowVersion]
                      ";
        
        /// <summary>
        /// Name that the Ansprechpartner_Zeit entries are qualified with.
        /// </summary>
        protected const string Ansprechpartner_ZeitTableName = "[dbo].[Ansprechpartner_Zeit]";


        /// <summary>
        /// Ansprechpartner_Zeit metadata slot, reachable only inside this class.
        /// </summary>
        private IDatabaseTableColumnInformation _Ansprechpartner_ZeitDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region LAP_Zeit

		#region " Properties "
		
		/// <summary>
		/// Six LAP_Zeit columns: Pl_Id, Zt_Id, then four LapZt_ entries at ordinals 2 to 5, with no
		/// RowVersion.
		/// </summary>
		protected const string LAP_ZeitDefaulSqlColums = @" 
                            [dbo].[LAP_Zeit].[Pl_Id]
                            ,[dbo].[LAP_Zeit].[Zt_Id]
                            ,[dbo].[LAP_Zeit].[LapZt_Religion]
                            ,[dbo].[LAP_Zeit].[LapZt_Religion_Eintritt]
                            ,[dbo].[LAP_Zeit].[LapZt_Religion_Austritt]
                            ,[dbo].[LAP_Zeit].[LapZt_Beruf]
                      ";
        
        /// <summary>
        /// LAP_Zeit table name for FROM.
        /// </summary>
        protected const string LAP_ZeitTableName = "[dbo].[LAP_Zeit]";


        /// <summary>
        /// Private LAP_Zeit metadata, held through the interface.
        /// </summary>
        private IDatabaseTableColumnInformation _LAP_ZeitDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region Kind_Zeit

		#region " Properties "
		
		/// <summary>
		/// Three Kind_Zeit columns. dbSteuerrelevant at ordinal 2 is the only entry beyond the
		/// shared Pl_Id and Zt_Id pair.
		/// </summary>
		protected const string Kind_ZeitDefaulSqlColums = @" 
                            [dbo].[Kind_Zeit].[Pl_Id]
                            ,[dbo].[Kind_Zeit].[Zt_Id]
                            ,[dbo].[Kind_Zeit].[dbSteuerrelevant]
                      ";
        
        /// <summary>
        /// Kind_Zeit name matching the entries above.
        /// </summary>
        protected const string Kind_ZeitTableName = "[dbo].[Kind_Zeit]";


        /// <summary>
        /// Kind_Zeit metadata slot; null until assigned.
        /// </summary>
        private IDatabaseTableColumnInformation _Kind_ZeitDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region Person_Adresse

		#region " Properties "
		
		/// <summary>
		/// Six Person_Adresse columns. The list opens with Zt_Id at ordinal 0, then Adr_Id at 1 and
		/// Ps_Id at 2, so code that treats a list's first column as its own id would misread this
		/// table.
		/// </summary>
		protected const string Person_AdresseDefaulSqlColums = @" 
                            [dbo].[Person_Adresse].[Zt_Id]
                            ,[dbo].[Person_Adresse].[Adr_Id]
                            ,[dbo].[Person_Adresse].[Ps_Id]
                            ,[dbo].[Person_Adresse].[Adr_Typ]
                            ,[dbo].[Person_Adresse].[dbElster]
                            ,[dbo].[Person_Adresse].[RowVersion]
                      ";
        
        /// <summary>
        /// Person_Adresse table name; it must change together with the six prefixed entries.
        /// </summary>
        protected const string Person_AdresseTableName = "[dbo].[Person_Adresse]";


        /// <summary>
        /// Private Person_Adresse metadata.
        /// </summary>
        private IDatabaseTableColumnInformation _Person_AdresseDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region Person_Bankkonto

		#region " Properties "
		
		/// <summary>
		/// Four Person_Bankkonto columns in the order Zt_Id, Ps_Id, Bk_Id, RowVersion. Bk_Id at
		/// ordinal 2 has the name of the first Bankkonto column.
		/// </summary>
		protected const string Person_BankkontoDefaulSqlColums = @" 
                            [dbo].[Person_Bankkonto].[Zt_Id]
                            ,[dbo].[Person_Bankkonto].[Ps_Id]
                            ,[dbo].[Person_Bankkonto].[Bk_Id]
                            ,[dbo].[Person_Bankkonto].[RowVersion]
                      ";
        
        /// <summary>
        /// Pairs with the Person_Bankkonto list.
        /// </summary>
        protected const string Person_BankkontoTableName = "[dbo].[Person_Bankkonto]";


        /// <summary>
        /// Person_Bankkonto metadata, interface-typed and private.
        /// </summary>
        private IDatabaseTableColumnInformation _Person_BankkontoDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region Person_Finanzamt

		#region " Properties "
		
		/// <summary>
		/// Four Person_Finanzamt columns, shaped like Person_Bankkonto: Zt_Id, Ps_Id, then
		/// FaStNr_Id at ordinal 2 and RowVersion at 3.
		/// </summary>
		protected const string Person_FinanzamtDefaulSqlColums = @" 
                            [dbo].[Person_Finanzamt].[Zt_Id]
                            ,[dbo].[Person_Finanzamt].[Ps_Id]
                            ,[dbo].[Person_Finanzamt].[FaStNr_Id]
                            ,[dbo].[Person_Finanzamt].[RowVersion]
                      ";
        
        /// <summary>
        /// Person_Finanzamt name for the FROM clause.
        /// </summary>
        protected const string Person_FinanzamtTableName = "[dbo].[Person_Finanzamt]";


        /// <summary>
        /// Private Person_Finanzamt metadata slot.
        /// </summary>
        private IDatabaseTableColumnInformation _Person_FinanzamtDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region Person_Kommunikation

		#region " Properties "
		
		/// <summary>
		/// Six Person_Kommunikation columns. Km_Id at ordinal 0 has the same name as the first
		/// Kommunikation column, and Zt_Id sits at ordinal 2 here instead of leading.
		/// </summary>
		protected const string Person_KommunikationDefaulSqlColums = @" 
                            [dbo].[Person_Kommunikation].[Km_Id]
                            ,[dbo].[Person_Kommunikation].[Ps_Id]
                            ,[dbo].[Person_Kommunikation].[Zt_Id]
                            ,[dbo].[Person_Kommunikation].[Ps_Kom_KanzleiIntern]
                            ,[dbo].[Person_Kommunikation].[dlSteuerbereich]
                            ,[dbo].[Person_Kommunikation].[RowVersion]
                      ";
        
        /// <summary>
        /// Table qualifying the Person_Kommunikation entries.
        /// </summary>
        protected const string Person_KommunikationTableName = "[dbo].[Person_Kommunikation]";


        /// <summary>
        /// Person_Kommunikation metadata; null until assigned.
        /// </summary>
        private IDatabaseTableColumnInformation _Person_KommunikationDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region FiBuWirtschaftsjahr

		#region " Properties "
		
		/// <summary>
		/// Twenty FiBuWirtschaftsjahr columns. BWJId at ordinal 0 has no underscore, while WJ_Id at
		/// ordinal 2 shares its name with the first Person_Wirtschaftsjahr column.
		/// </summary>
		protected const string FiBuWirtschaftsjahrDefaulSqlColums = @" 
                            [dbo].[FiBuWirtschaftsjahr].[BWJId]
                            ,[dbo].[FiBuWirtschaftsjahr].[Ps_Id]
                            ,[dbo].[FiBuWirtschaftsjahr].[WJ_Id]
                            ,[dbo].[FiBuWirtschaftsjahr].[StSchl_Id_VSt]
                            ,[dbo].[FiBuWirtschaftsjahr].[StSchl_Id_USt]
                            ,[dbo].[FiBuWirtschaftsjahr].[BWJ_AktMonat]
                            ,[dbo].[FiBuWirtschaftsjahr].[BWJ_KommaAuto]
                            ,[dbo].[FiBuWirtschaftsjahr].[BWJ_SperrMonat]
                            ,[dbo].[FiBuWirtschaftsjahr].[BWJ_SperrForm]
                            ,[dbo].[FiBuWirtschaftsjahr].[dlTextFlag]
                            ,[dbo].[FiBuWirtschaftsjahr].[dcText]
                            ,[dbo].[FiBuWirtschaftsjahr].[dlSkontoAnlag]
                            ,[dbo].[FiBuWirtschaftsjahr].[dbSVPruef]
                            ,[dbo].[FiBuWirtschaftsjahr].[dbySaldenVorgetragen]
                            ,[dbo].[FiBuWirtschaftsjahr].[HinweisUStVa]
                            ,[dbo].[FiBuWirtschaftsjahr].[dlBuTextMehrzeilig]
                            ,[dbo].[FiBuWirtschaftsjahr].[dbSkontoAuft]
                            ,[dbo].[FiBuWirtschaftsjahr].[dlSkontoStSchlIdUst]
                            ,[dbo].[FiBuWirtschaftsjahr].[dlSkontoStSchlIdVst]
                            ,[dbo].[FiBuWirtschaftsjahr].[dbMandatsReferenz]
                      ";
        
        /// <summary>
        /// FiBuWirtschaftsjahr table name.
        /// </summary>
        protected const string FiBuWirtschaftsjahrTableName = "[dbo].[FiBuWirtschaftsjahr]";


        /// <summary>
        /// Private FiBuWirtschaftsjahr metadata, held through the interface.
        /// </summary>
        private IDatabaseTableColumnInformation _FiBuWirtschaftsjahrDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region Bankkonto

		#region " Properties "
		
		/// <summary>
		/// Fourteen Bankkonto columns. RowVersion is at ordinal 10, with flAdresse, dbSRZChanged
		/// and ddtSRZChanged after it at 11 to 13.
		/// </summary>
		protected const string BankkontoDefaulSqlColums = @" 
                            [dbo].[Bankkonto].[Bk_Id]
                            ,[dbo].[Bankkonto].[Ba_Id]
                            ,[dbo].[Bankkonto].[Bk_KtoNr]
                            ,[dbo].[Bankkonto].[Bk_Abw_Inhaber]
                            ,[dbo].[Bankkonto].[Bk_Asp]
                            ,[dbo].[Bankkonto].[Bk_Tel]
                            ,[dbo].[Bankkonto].[Bk_VorzugKz]
                            ,[dbo].[Bankkonto].[diLastschrift]
                            ,[dbo].[Bankkonto].[dcIBAN]
                            ,[dbo].[Bankkonto].[flAsp]
                            ,[dbo].[Bankkonto].[RowVersion]
                            ,[dbo].[Bankkonto].[flAdresse]
                            ,[dbo].[Bankkonto].[dbSRZChanged]
                            ,[dbo].[Bankkonto].[ddtSRZChanged]
                      ";
        
        /// <summary>
        /// Bankkonto name matching the fourteen entries.
        /// </summary>
        protected const string BankkontoTableName = "[dbo].[Bankkonto]";


        /// <summary>
        /// Bankkonto metadata slot, reachable only from this class.
        /// </summary>
        private IDatabaseTableColumnInformation _BankkontoDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region STM_BKtoZusatz

		#region " Properties "
		
		/// <summary>
		/// Forty-three STM_BKtoZusatz columns, most of which also carry a BKZ_ prefix in their
		/// names. BKZ_Bk_Id at ordinal 1 differs from Bk_Id in Bankkonto, so code that pairs
		/// columns by name will not match them. RowVersion is at ordinal 27, with fifteen entries
		/// after it up to dcKundenNrbeiBank at 42.
		/// </summary>
		protected const string STM_BKtoZusatzDefaulSqlColums = @" 
                            [dbo].[STM_BKtoZusatz].[BKZ_Id]
                            ,[dbo].[STM_BKtoZusatz].[BKZ_Bk_Id]
                            ,[dbo].[STM_BKtoZusatz].[BKZ_ScheckNr]
                            ,[dbo].[STM_BKtoZusatz].[BKZ_UeberwNr]
                            ,[dbo].[STM_BKtoZusatz].[BKZ_LastschNr]
                            ,[dbo].[STM_BKtoZusatz].[BKZ_FibuKonto]
                            ,[dbo].[STM_BKtoZusatz].[BKZ_Kreditlimit]
                            ,[dbo].[STM_BKtoZusatz].[BKZ_Waehrung]
                            ,[dbo].[STM_BKtoZusatz].[BKZ_AvisNr]
                            ,[dbo].[STM_BKtoZusatz].[BKZ_LtzScheckNr]
                            ,[dbo].[STM_BKtoZusatz].[BKZ_VrchKtoShck]
                            ,[dbo].[STM_BKtoZusatz].[BKZ_VrchKtoUebw]
                            ,[dbo].[STM_BKtoZusatz].[BKZ_VrchKtoLsts]
                            ,[dbo].[STM_BKtoZusatz].[BKZ_VrchKtoDTA]
                            ,[dbo].[STM_BKtoZusatz].[BKZ_Dispozinssatz]
                            ,[dbo].[STM_BKtoZusatz].[BKZ_VrchKtoDFUE]
                            ,[dbo].[STM_BKtoZusatz].[BKZ_Textschluessel]
                            ,[dbo].[STM_BKtoZusatz].[dfBKZ_VrchKtoDTAZV]
                            ,[dbo].[STM_BKtoZusatz].[flDevisenWaehr]
                            ,[dbo].[STM_BKtoZusatz].[VrchKtoDTALsts]
                            ,[dbo].[STM_BKtoZusatz].[VrchKtoSEPALsts]
                            ,[dbo].[STM_BKtoZusatz].[VrchKtoSEPAUebw]
                            ,[dbo].[STM_BKtoZusatz].[CutOffZeit]
                            ,[dbo].[STM_BKtoZusatz].[VorlfristBasisEinmalig]
                            ,[dbo].[STM_BKtoZusatz].[VorlfristBasisWiederkehrend]
                            ,[dbo].[STM_BKtoZusatz].[VorlfristFirmenEinmalig]
                            ,[dbo].[STM_BKtoZusatz].[VorlfristFirmenWiederkehrend]
                            ,[dbo].[STM_BKtoZusatz].[RowVersion]
                            ,[dbo].[STM_BKtoZusatz].[dbTeilnahmeBelegloserDA]
                            ,[dbo].[STM_BKtoZusatz].[dlUebermZahlungstr]
                            ,[dbo].[STM_BKtoZusatz].[dlAbrufKtoAuszug]
                            ,[dbo].[STM_BKtoZusatz].[dcFaxBegleitzettel]
                            ,[dbo].[STM_BKtoZusatz].[dcAspManName]
                            ,[dbo].[STM_BKtoZusatz].[dcAspManTel]
                            ,[dbo].[STM_BKtoZusatz].[dcAspManEMail]
                            ,[dbo].[STM_BKtoZusatz].[dcAspKanzName]
                            ,[dbo].[STM_BKtoZusatz].[dcAspKanzTel]
                            ,[dbo].[STM_BKtoZusatz].[dcAspKanzEMail]
                            ,[dbo].[STM_BKtoZusatz].[dbTeilnahmeAOC]
                            ,[dbo].[STM_BKtoZusatz].[dlAOCVersandZahlungstr]
                            ,[dbo].[STM_BKtoZusatz].[dlAOCAbrufKtoAuszug]
                            ,[dbo].[STM_BKtoZusatz].[dcImportInfo]
                            ,[dbo].[STM_BKtoZusatz].[dcKundenNrbeiBank]
                      ";
        
        /// <summary>
        /// STM_BKtoZusatz table for the FROM clause.
        /// </summary>
        protected const string STM_BKtoZusatzTableName = "[dbo].[STM_BKtoZusatz]";


        /// <summary>
        /// Private STM_BKtoZusatz metadata; null by default.
        /// </summary>
        private IDatabaseTableColumnInformation _STM_BKtoZusatzDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region REt_BankkontoMandat

		#region " Properties "
		
		/// <summary>
		/// Fifteen REt_BankkontoMandat columns. Ps_Id at ordinal 1 and Ps_Id_Gueltig at 14 are
		/// separate names. [ID] at ordinal 0 is also the first column of RE_Kategorie, so selecting
		/// both lists gives two result columns named ID.
		/// </summary>
		protected const string REt_BankkontoMandatDefaulSqlColums = @" 
                            [dbo].[REt_BankkontoMandat].[ID]
                            ,[dbo].[REt_BankkontoMandat].[Ps_Id]
                            ,[dbo].[REt_BankkontoMandat].[Bk_Id]
                            ,[dbo].[REt_BankkontoMandat].[Bezeichnung]
                            ,[dbo].[REt_BankkontoMandat].[Bemerkung]
                            ,[dbo].[REt_BankkontoMandat].[Hauptmandat]
                            ,[dbo].[REt_BankkontoMandat].[Mandatsreferenz]
                            ,[dbo].[REt_BankkontoMandat].[Ausstellungsdatum]
                            ,[dbo].[REt_BankkontoMandat].[Lastschriftart]
                            ,[dbo].[REt_BankkontoMandat].[Zahlungsrythmus]
                            ,[dbo].[REt_BankkontoMandat].[LetzteVerwendung]
                            ,[dbo].[REt_BankkontoMandat].[Deaktiv]
                            ,[dbo].[REt_BankkontoMandat].[RowVersion]
                            ,[dbo].[REt_BankkontoMandat].[Umdeutungsmandat]
                            ,[dbo].[REt_BankkontoMandat].[Ps_Id_Gueltig]
                      ";
        
        /// <summary>
        /// Name that qualifies the REt_BankkontoMandat entries.
        /// </summary>
        protected const string REt_BankkontoMandatTableName = "[dbo].[REt_BankkontoMandat]";


        /// <summary>
        /// REt_BankkontoMandat metadata, private to this class.
        /// </summary>
        private IDatabaseTableColumnInformation _REt_BankkontoMandatDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region SYSt_FilterGroup

		#region " Properties "
		
		/// <summary>
		/// Nine SYSt_FilterGroup columns. The Resx columns sit at ordinals 3 to 6 as ResxNameTitle,
		/// ResxNameImage, ResxKeyTitle, ResxKeyImage, an order that differs from the
		/// Dokumentvorlagen list.
		/// </summary>
		protected const string SYSt_FilterGroupDefaulSqlColums = @" 
                            [dbo].[SYSt_FilterGroup].[idFilterGroup]
                            ,[dbo].[SYSt_FilterGroup].[Ps_Id]
                            ,[dbo].[SYSt_FilterGroup].[DisplayName]
                            ,[dbo].[SYSt_FilterGroup].[ResxNameTitle]
                            ,[dbo].[SYSt_FilterGroup].[ResxNameImage]
                            ,[dbo].[SYSt_FilterGroup].[ResxKeyTitle]
                            ,[dbo].[SYSt_FilterGroup].[ResxKeyImage]
                            ,[dbo].[SYSt_FilterGroup].[CompanyId]
                            ,[dbo].[SYSt_FilterGroup].[DefaultRegisterId]
                      ";
        
        /// <summary>
        /// SYSt_FilterGroup table name.
        /// </summary>
        protected const string SYSt_FilterGroupTableName = "[dbo].[SYSt_FilterGroup]";


        /// <summary>
        /// Private SYSt_FilterGroup metadata slot.
        /// </summary>
        private IDatabaseTableColumnInformation _SYSt_FilterGroupDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region tFinanzamt

		#region " Properties "
		
		/// <summary>
		/// Twelve tFinanzamt columns. flAnredeschluessel, dcBriefanrede and dcAdressanrede at
		/// ordinals 8 to 10 share their names with columns in the tBank and tGemeinde lists, where
		/// they sit at 9 to 11 and 7 to 9.
		/// </summary>
		protected const string tFinanzamtDefaulSqlColums = @" 
                            [dbo].[tFinanzamt].[IdFinanzamt]
                            ,[dbo].[tFinanzamt].[flFinanzbezirk]
                            ,[dbo].[tFinanzamt].[dcBezeichnung]
                            ,[dbo].[tFinanzamt].[dcKurzbezeichnung]
                            ,[dbo].[tFinanzamt].[flMitarbeiter]
                            ,[dbo].[tFinanzamt].[ddDatum]
                            ,[dbo].[tFinanzamt].[dcNummer]
                            ,[dbo].[tFinanzamt].[dcOeffnungszeit]
                            ,[dbo].[tFinanzamt].[flAnredeschluessel]
                            ,[dbo].[tFinanzamt].[dcBriefanrede]
                            ,[dbo].[tFinanzamt].[dcAdressanrede]
                            ,[dbo].[tFinanzamt].[RowVersion]
                      ";
        
        /// <summary>
        /// Pairs with the tFinanzamt entries.
        /// </summary>
        protected const string tFinanzamtTableName = "[dbo].[tFinanzamt]";


        /// <summary>
        /// tFinanzamt metadata, interface-typed and private.
        /// </summary>
        private IDatabaseTableColumnInformation _tFinanzamtDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region tFinanzamt_Adresse

		#region " Properties "
		
		/// <summary>
		/// Four tFinanzamt_Adresse columns: fiFinanzamt, diAdrTyp, fiAdresse and RowVersion.
		/// tBank_Adresse and tGemeinde_Adresse use the same layout apart from the first name.
		/// </summary>
		protected const string tFinanzamt_AdresseDefaulSqlColums = @" 
                            [dbo].[tFinanzamt_Adresse].[fiFinanzamt]
                            ,[dbo].[tFinanzamt_Adresse].[diAdrTyp]
                            ,[dbo].[tFinanzamt_Adresse].[fiAdresse]
                            ,[dbo].[tFinanzamt_Adresse].[RowVersion]
                      ";
        
        /// <summary>
        /// tFinanzamt_Adresse name for FROM.
        /// </summary>
        protected const string tFinanzamt_AdresseTableName = "[dbo].[tFinanzamt_Adresse]";


        /// <summary>
        /// Private tFinanzamt_Adresse metadata.
        /// </summary>
        private IDatabaseTableColumnInformation _tFinanzamt_AdresseDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region tFinanzamt_Bezirk

		#region " Properties "
		
		/// <summary>
		/// Five tFinanzamt_Bezirk columns. flBundesland at ordinal 1 shares its name with columns
		/// in Personalie and tPostleitzahlen, and dlNummer at 2 with tGemeinde.
		/// </summary>
		protected const string tFinanzamt_BezirkDefaulSqlColums = @" 
                            [dbo].[tFinanzamt_Bezirk].[IdFinanzbezirk]
                            ,[dbo].[tFinanzamt_Bezirk].[flBundesland]
                            ,[dbo].[tFinanzamt_Bezirk].[dlNummer]
                            ,[dbo].[tFinanzamt_Bezirk].[dcBezeichnung]
                            ,[dbo].[tFinanzamt_Bezirk].[RowVersion]
                      ";
        
        /// <summary>
        /// tFinanzamt_Bezirk table name.
        /// </summary>
        protected const string tFinanzamt_BezirkTableName = "[dbo].[tFinanzamt_Bezirk]";


        /// <summary>
        /// tFinanzamt_Bezirk metadata slot; null until assigned.
        /// </summary>
        private IDatabaseTableColumnInformation _tFinanzamt_BezirkDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region tFinanzamt_Kommunikation

		#region " Properties "
		
		/// <summary>
		/// Three tFinanzamt_Kommunikation columns: flFinanzamt, flKommunikation and RowVersion. The
		/// same shape recurs in tBank_Kommunikation and tGemeinde_Kommunikation.
		/// </summary>
		protected const string tFinanzamt_KommunikationDefaulSqlColums = @" 
                            [dbo].[tFinanzamt_Kommunikation].[flFinanzamt]
                            ,[dbo].[tFinanzamt_Kommunikation].[flKommunikation]
                            ,[dbo].[tFinanzamt_Kommunikation].[RowVersion]
                      ";
        
        /// <summary>
        /// Name qualifying the tFinanzamt_Kommunikation entries.
        /// </summary>
        protected const string tFinanzamt_KommunikationTableName = "[dbo].[tFinanzamt_Kommunikation]";


        /// <summary>
        /// Private tFinanzamt_Kommunikation metadata.
        /// </summary>
        private IDatabaseTableColumnInformation _tFinanzamt_KommunikationDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region Kommunikation

		#region " Properties "
		
		/// <summary>
		/// Six Kommunikation columns. Kom_Mitt_Id at ordinal 1 has the name of the first
		/// Kommunikationsmittel column.
		/// </summary>
		protected const string KommunikationDefaulSqlColums = @" 
                            [dbo].[Kommunikation].[Km_Id]
                            ,[dbo].[Kommunikation].[Kom_Mitt_Id]
                            ,[dbo].[Kommunikation].[Km_Bemerkung]
                            ,[dbo].[Kommunikation].[Km_Hauptflag]
                            ,[dbo].[Kommunikation].[Km_Nummer]
                            ,[dbo].[Kommunikation].[RowVersion]
                      ";
        
        /// <summary>
        /// Kommunikation table for FROM.
        /// </summary>
        protected const string KommunikationTableName = "[dbo].[Kommunikation]";


        /// <summary>
        /// Kommunikation metadata, reachable only from this class.
        /// </summary>
        private IDatabaseTableColumnInformation _KommunikationDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region tFinanzamt_Bankkonto

		#region " Properties "
		
		/// <summary>
		/// Three tFinanzamt_Bankkonto columns: flFinanzamt, flBankkonto and RowVersion.
		/// tGemeinde_Bankkonto has the same shape.
		/// </summary>
		protected const string tFinanzamt_BankkontoDefaulSqlColums = @" 
                            [dbo].[tFinanzamt_Bankkonto].[flFinanzamt]
                            ,[dbo].[tFinanzamt_Bankkonto].[flBankkonto]
                            ,[dbo].[tFinanzamt_Bankkonto].[RowVersion]
                      ";
        
        /// <summary>
        /// tFinanzamt_Bankkonto table name.
        /// </summary>
        protected const string tFinanzamt_BankkontoTableName = "[dbo].[tFinanzamt_Bankkonto]";


        /// <summary>
        /// Private tFinanzamt_Bankkonto metadata slot.
        /// </summary>
        private IDatabaseTableColumnInformation _tFinanzamt_BankkontoDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region tFinanzamtAnsprechpartner

		#region " Properties "
		
		/// <summary>
		/// Six tFinanzamtAnsprechpartner columns in the layout shared with tBankAnsprechpartner and
		/// tGemeindeAnsprechpartner: own id, a parent fl column, flPlIDAsp, dbDefault, flZeit,
		/// RowVersion.
		/// </summary>
		protected const string tFinanzamtAnsprechpartnerDefaulSqlColums = @" 
                            [dbo].[tFinanzamtAnsprechpartner].[idFaAsp]
                            ,[dbo].[tFinanzamtAnsprechpartner].[flFinanzamt]
                            ,[dbo].[tFinanzamtAnsprechpartner].[flPlIDAsp]
                            ,[dbo].[tFinanzamtAnsprechpartner].[dbDefault]
                            ,[dbo].[tFinanzamtAnsprechpartner].[flZeit]
                            ,[dbo].[tFinanzamtAnsprechpartner].[RowVersion]
                      ";
        
        /// <summary>
        /// Pairs with the tFinanzamtAnsprechpartner list.
        /// </summary>
        protected const string tFinanzamtAnsprechpartnerTableName = "[dbo].[tFinanzamtAnsprechpartner]";


        /// <summary>
        /// tFinanzamtAnsprechpartner metadata; null by default.
        /// </summary>
        private IDatabaseTableColumnInformation _tFinanzamtAnsprechpartnerDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region Kommunikationsmittel

		#region " Properties "
		
		/// <summary>
		/// Four Kommunikationsmittel columns, with Kom_Mitt_Id at ordinal 0 and RowVersion at 3.
		/// </summary>
		protected const string KommunikationsmittelDefaulSqlColums = @" 
                            [dbo].[Kommunikationsmittel].[Kom_Mitt_Id]
                            ,[dbo].[Kommunikationsmittel].[Kom_Mitt_Bezeichnung]
                            ,[dbo].[Kommunikationsmittel].[Kom_Mitt_Typ]
                            ,[dbo].[Kommunikationsmittel].[RowVersion]
                      ";
        
        /// <summary>
        /// Kommunikationsmittel table name.
        /// </summary>
        protected const string KommunikationsmittelTableName = "[dbo].[Kommunikationsmittel]";


        /// <summary>
        /// Private Kommunikationsmittel metadata.
        /// </summary>
        private IDatabaseTableColumnInformation _KommunikationsmittelDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region tAnredeschluessel

		#region " Properties "
		
		/// <summary>
		/// Five tAnredeschluessel columns. dbOriginal at ordinal 1 is a name the Religion list also
		/// carries, at ordinal 4.
		/// </summary>
		protected const string tAnredeschluesselDefaulSqlColums = @" 
                            [dbo].[tAnredeschluessel].[idAnredeSchluessel]
                            ,[dbo].[tAnredeschluessel].[dbOriginal]
                            ,[dbo].[tAnredeschluessel].[dcAdressanrede]
                            ,[dbo].[tAnredeschluessel].[dcBriefanrede]
                            ,[dbo].[tAnredeschluessel].[RowVersion]
                      ";
        
        /// <summary>
        /// tAnredeschluessel name for FROM.
        /// </summary>
        protected const string tAnredeschluesselTableName = "[dbo].[tAnredeschluessel]";


        /// <summary>
        /// tAnredeschluessel metadata slot, interface-typed.
        /// </summary>
        private IDatabaseTableColumnInformation _tAnredeschluesselDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region Bundesland

		#region " Properties "
		
		/// <summary>
		/// Four Bundesland columns. dcKey at ordinal 2 also appears in Religion at 5 and in
		/// tKonzOrganGes at 1.
		/// </summary>
		protected const string BundeslandDefaulSqlColums = @" 
                            [dbo].[Bundesland].[Bul_Id]
                            ,[dbo].[Bundesland].[Bul_Name]
                            ,[dbo].[Bundesland].[dcKey]
                            ,[dbo].[Bundesland].[RowVersion]
                      ";
        
        /// <summary>
        /// Bundesland table name.
        /// </summary>
        protected const string BundeslandTableName = "[dbo].[Bundesland]";


        /// <summary>
        /// Private Bundesland metadata.
        /// </summary>
        private IDatabaseTableColumnInformation _BundeslandDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region Land

		#region " Properties "
		
		/// <summary>
		/// Thirteen Land columns. The list does not start with La_Id: La_Kurz is at ordinal 0 and
		/// La_Id at 6. La_Id is also the second column of the Adresse list.
		/// </summary>
		protected const string LandDefaulSqlColums = @" 
                            [dbo].[Land].[La_Kurz]
                            ,[dbo].[Land].[La_Name]
                            ,[dbo].[Land].[La_KZ]
                            ,[dbo].[Land].[La_WaehrungBez]
                            ,[dbo].[Land].[La_WaehrungKz]
                            ,[dbo].[Land].[La_EUR_Kurs]
                            ,[dbo].[Land].[La_Id]
                            ,[dbo].[Land].[dcLandtyp]
                            ,[dbo].[Land].[dcKFZ]
                            ,[dbo].[Land].[dcISO2]
                            ,[dbo].[Land].[dlLaendernummer]
                            ,[dbo].[Land].[dcKurzbez]
                            ,[dbo].[Land].[RowVersion]
                      ";
        
        /// <summary>
        /// Land name; it must change together with all thirteen prefixed entries.
        /// </summary>
        protected const string LandTableName = "[dbo].[Land]";


        /// <summary>
        /// Land metadata slot, private to this class.
        /// </summary>
        private IDatabaseTableColumnInformation _LandDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region tPostleitzahlen

		#region " Properties "
		
		/// <summary>
		/// Fourteen tPostleitzahlen columns, with flLand and flBundesland at ordinals 3 and 4 and
		/// RowVersion last at 13.
		/// </summary>
		protected const string tPostleitzahlenDefaulSqlColums = @" 
                            [dbo].[tPostleitzahlen].[idPLZ]
                            ,[dbo].[tPostleitzahlen].[dcPLZ]
                            ,[dbo].[tPostleitzahlen].[dcOrt]
                            ,[dbo].[tPostleitzahlen].[flLand]
                            ,[dbo].[tPostleitzahlen].[flBundesland]
                            ,[dbo].[tPostleitzahlen].[dbHauptkenner]
                            ,[dbo].[tPostleitzahlen].[dbZuletztVerwendet]
                            ,[dbo].[tPostleitzahlen].[flMitarbeiter]
                            ,[dbo].[tPostleitzahlen].[ddDatum]
                            ,[dbo].[tPostleitzahlen].[District]
                            ,[dbo].[tPostleitzahlen].[Department]
                            ,[dbo].[tPostleitzahlen].[LicencePlateNumber]
                            ,[dbo].[tPostleitzahlen].[TelefonePrefix]
                            ,[dbo].[tPostleitzahlen].[RowVersion]
                      ";
        
        /// <summary>
        /// tPostleitzahlen table for FROM.
        /// </summary>
        protected const string tPostleitzahlenTableName = "[dbo].[tPostleitzahlen]";


        /// <summary>
        /// Private tPostleitzahlen metadata.
        /// </summary>
        private IDatabaseTableColumnInformation _tPostleitzahlenDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region tRechtsform

		#region " Properties "
		
		/// <summary>
		/// Eight tRechtsform columns, idRechtsform first and RowVersion last at ordinal 7.
		/// </summary>
		protected const string tRechtsformDefaulSqlColums = @" 
                            [dbo].[tRechtsform].[idRechtsform]
                            ,[dbo].[tRechtsform].[dcName]
                            ,[dbo].[tRechtsform].[dbUserDefined]
                            ,[dbo].[tRechtsform].[flInland]
                            ,[dbo].[tRechtsform].[dlGroup]
                            ,[dbo].[tRechtsform].[dbGewinnerm43]
                            ,[dbo].[tRechtsform].[dlElster]
                            ,[dbo].[tRechtsform].[RowVersion]
                      ";
        
        /// <summary>
        /// tRechtsform table name.
        /// </summary>
        protected const string tRechtsformTableName = "[dbo].[tRechtsform]";


        /// <summary>
        /// tRechtsform metadata; null until assigned.
        /// </summary>
        private IDatabaseTableColumnInformation _tRechtsformDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region Religion

		#region " Properties "
		
		/// <summary>
		/// Seven Religion columns: Rel_Id at ordinal 0, dbOriginal at 4, dcKey at 5 and RowVersion
		/// at 6.
		/// </summary>
		protected const string ReligionDefaulSqlColums = @" 
                            [dbo].[Religion].[Rel_Id]
                            ,[dbo].[Religion].[Rel_Bezeichnung]
                            ,[dbo].[Religion].[Rel_Schluessel]
                            ,[dbo].[Religion].[Rel_Kuerzel]
                            ,[dbo].[Religion].[dbOriginal]
                            ,[dbo].[Religion].[dcKey]
                            ,[dbo].[Religion].[RowVersion]
                      ";
        
        /// <summary>
        /// Name qualifying the Religion entries.
        /// </summary>
        protected const string ReligionTableName = "[dbo].[Religion]";


        /// <summary>
        /// Private Religion metadata slot.
        /// </summary>
        private IDatabaseTableColumnInformation _ReligionDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region Adresse

		#region " Properties "
		
		/// <summary>
		/// Ten Adresse columns. Adr_Id at ordinal 0 shares its name with ordinal 1 of
		/// Person_Adresse, and La_Id at 1 with ordinal 6 of Land.
		/// </summary>
		protected const string AdresseDefaulSqlColums = @" 
                            [dbo].[Adresse].[Adr_Id]
                            ,[dbo].[Adresse].[La_Id]
                            ,[dbo].[Adresse].[Adr_Ort]
                            ,[dbo].[Adresse].[Adr_StrNr]
                            ,[dbo].[Adresse].[Adr_Zusatz]
                            ,[dbo].[Adresse].[Adr_PLZ]
                            ,[dbo].[Adresse].[dcHausnr]
                            ,[dbo].[Adresse].[dcNrZusatz]
                            ,[dbo].[Adresse].[dcAufbereitet]
                            ,[dbo].[Adresse].[RowVersion]
                      ";
        
        /// <summary>
        /// Adresse table name.
        /// </summary>
        protected const string AdresseTableName = "[dbo].[Adresse]";


        /// <summary>
        /// Adresse metadata, interface-typed and private.
        /// </summary>
        private IDatabaseTableColumnInformation _AdresseDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region tBankBasis

		#region " Properties "
		
		/// <summary>
		/// Twelve tBankBasis columns. IdBank, dcBLZ, dcBezeichnung and dcKurzbezeichnung also occur
		/// in tBank, but at other positions: dcBezeichnung is ordinal 4 here and 2 in tBank, so one
		/// fixed offset cannot serve both lists.
		/// </summary>
		protected const string tBankBasisDefaulSqlColums = @" 
                            [dbo].[tBankBasis].[IdBank]
                            ,[dbo].[tBankBasis].[dcBLZ]
                            ,[dbo].[tBankBasis].[dcAltBLZ]
                            ,[dbo].[tBankBasis].[dbHauptstelle]
                            ,[dbo].[tBankBasis].[dcBezeichnung]
                            ,[dbo].[tBankBasis].[dcKurzbezeichnung]
                            ,[dbo].[tBankBasis].[dlLoeschdatum]
                            ,[dbo].[tBankBasis].[dcPLZ]
                            ,[dbo].[tBankBasis].[dcOrt]
                            ,[dbo].[tBankBasis].[dlLfdNr]
                            ,[dbo].[tBankBasis].[dcBic]
                            ,[dbo].[tBankBasis].[RowVersion]
                      ";
        
        /// <summary>
        /// tBankBasis table for FROM.
        /// </summary>
        protected const string tBankBasisTableName = "[dbo].[tBankBasis]";


        /// <summary>
        /// Private tBankBasis metadata.
        /// </summary>
        private IDatabaseTableColumnInformation _tBankBasisDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region tBank

		#region " Properties "
		
		/// <summary>
		/// Thirteen tBank columns, IdBank at ordinal 0 and RowVersion at 12.
		/// </summary>
		protected const string tBankDefaulSqlColums = @" 
                            [dbo].[tBank].[IdBank]
                            ,[dbo].[tBank].[dcBLZ]
                            ,[dbo].[tBank].[dcBezeichnung]
                            ,[dbo].[tBank].[dcKurzbezeichnung]
                            ,[dbo].[tBank].[dbIstHauptstelle]
                            ,[dbo].[tBank].[flMitarbeiter]
                            ,[dbo].[tBank].[ddDatum]
                            ,[dbo].[tBank].[dcSWIFTCode]
                            ,[dbo].[tBank].[dlAusland]
                            ,[dbo].[tBank].[flAnredeschluessel]
                            ,[dbo].[tBank].[dcBriefanrede]
                            ,[dbo].[tBank].[dcAdressanrede]
                            ,[dbo].[tBank].[RowVersion]
                      ";
        
        /// <summary>
        /// Pairs with the tBank list.
        /// </summary>
        protected const string tBankTableName = "[dbo].[tBank]";


        /// <summary>
        /// tBank metadata slot; null by default.
        /// </summary>
        private IDatabaseTableColumnInformation _tBankDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region tBank_Adresse

		#region " Properties "
		
		/// <summary>
		/// Four tBank_Adresse columns, with fiBank first, then diAdrTyp, fiAdresse and RowVersion.
		/// </summary>
		protected const string tBank_AdresseDefaulSqlColums = @" 
                            [dbo].[tBank_Adresse].[fiBank]
                            ,[dbo].[tBank_Adresse].[diAdrTyp]
                            ,[dbo].[tBank_Adresse].[fiAdresse]
                            ,[dbo].[tBank_Adresse].[RowVersion]
                      ";
        
        /// <summary>
        /// tBank_Adresse table name.
        /// </summary>
        protected const string tBank_AdresseTableName = "[dbo].[tBank_Adresse]";


        /// <summary>
        /// Private tBank_Adresse metadata.
        /// </summary>
        private IDatabaseTableColumnInformation _tBank_AdresseDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region tBank_Kommunikation

		#region " Properties "
		
		/// <summary>
		/// Three tBank_Kommunikation columns: flBank, flKommunikation and RowVersion.
		/// </summary>
		protected const string tBank_KommunikationDefaulSqlColums = @" 
                            [dbo].[tBank_Kommunikation].[flBank]
                            ,[dbo].[tBank_Kommunikation].[flKommunikation]
                            ,[dbo].[tBank_Kommunikation].[RowVersion]
                      ";
        
        /// <summary>
        /// tBank_Kommunikation name for FROM.
        /// </summary>
        protected const string tBank_KommunikationTableName = "[dbo].[tBank_Kommunikation]";


        /// <summary>
        /// tBank_Kommunikation metadata, reachable only from this class.
        /// </summary>
        private IDatabaseTableColumnInformation _tBank_KommunikationDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region tBankAnsprechpartner

		#region " Properties "
		
		/// <summary>
		/// Six tBankAnsprechpartner columns, with idBankAsp at ordinal 0 and flBank at 1, in the
		/// shared contact-table layout.
		/// </summary>
		protected const string tBankAnsprechpartnerDefaulSqlColums = @" 
                            [dbo].[tBankAnsprechpartner].[idBankAsp]
                            ,[dbo].[tBankAnsprechpartner].[flBank]
                            ,[dbo].[tBankAnsprechpartner].[flPlIDAsp]
                            ,[dbo].[tBankAnsprechpartner].[dbDefault]
                            ,[dbo].[tBankAnsprechpartner].[flZeit]
                            ,[dbo].[tBankAnsprechpartner].[RowVersion]
                      ";
        
        /// <summary>
        /// tBankAnsprechpartner table name.
        /// </summary>
        protected const string tBankAnsprechpartnerTableName = "[dbo].[tBankAnsprechpartner]";


        /// <summary>
        /// Private tBankAnsprechpartner metadata slot.
        /// </summary>
        private IDatabaseTableColumnInformation _tBankAnsprechpartnerDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region Anrede

		#region " Properties "
		
		/// <summary>
		/// Seven Anrede columns, with Ps_Id at ordinal 1, AN_Anredeschluessel at 5 and RowVersion
		/// at 6.
		/// </summary>
		protected const string AnredeDefaulSqlColums = @" 
                            [dbo].[Anrede].[AN_Id]
                            ,[dbo].[Anrede].[Ps_Id]
                            ,[dbo].[Anrede].[AN_Briefanrede]
                            ,[dbo].[Anrede].[AN_Adressanrede]
                            ,[dbo].[Anrede].[AN_Art]
                            ,[dbo].[Anrede].[AN_Anredeschluessel]
                            ,[dbo].[Anrede].[RowVersion]
                      ";
        
        /// <summary>
        /// Anrede table for FROM.
        /// </summary>
        protected const string AnredeTableName = "[dbo].[Anrede]";


        /// <summary>
        /// Anrede metadata; null until assigned.
        /// </summary>
        private IDatabaseTableColumnInformation _AnredeDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region RE_NotizArt

		#region " Properties "
		
		/// <summary>
		/// Seven RE_NotizArt columns. idNotizArt at ordinal 0 reappears in RE_NotizBuchungssatz at
		/// 2 and in RE_NotizKonto at 1.
		/// </summary>
		protected const string RE_NotizArtDefaulSqlColums = @" 
                            [dbo].[RE_NotizArt].[idNotizArt]
                            ,[dbo].[RE_NotizArt].[NotizObjekt]
                            ,[dbo].[RE_NotizArt].[NotizArt]
                            ,[dbo].[RE_NotizArt].[NotizDefault]
                            ,[dbo].[RE_NotizArt].[Datum]
                            ,[dbo].[RE_NotizArt].[Mitarbeiter]
                            ,[dbo].[RE_NotizArt].[RowVersion]
                      ";
        
        /// <summary>
        /// RE_NotizArt table name.
        /// </summary>
        protected const string RE_NotizArtTableName = "[dbo].[RE_NotizArt]";


        /// <summary>
        /// Private RE_NotizArt metadata.
        /// </summary>
        private IDatabaseTableColumnInformation _RE_NotizArtDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region RE_Kategorie

		#region " Properties "
		
		/// <summary>
		/// Four RE_Kategorie columns, [ID] at ordinal 0, with no RowVersion entry.
		/// </summary>
		protected const string RE_KategorieDefaulSqlColums = @" 
                            [dbo].[RE_Kategorie].[ID]
                            ,[dbo].[RE_Kategorie].[ResID]
                            ,[dbo].[RE_Kategorie].[Farbe]
                            ,[dbo].[RE_Kategorie].[Bezeichnung]
                      ";
        
        /// <summary>
        /// Name that qualifies the RE_Kategorie entries.
        /// </summary>
        protected const string RE_KategorieTableName = "[dbo].[RE_Kategorie]";


        /// <summary>
        /// RE_Kategorie metadata slot, interface-typed.
        /// </summary>
        private IDatabaseTableColumnInformation _RE_KategorieDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region RE_NotizBuchungssatz

		#region " Properties "
		
		/// <summary>
		/// Seven RE_NotizBuchungssatz columns. Notiz, Datum and Mitarbeiter at ordinals 3 to 5
		/// share their names with RE_NotizKonto, and Datum and Mitarbeiter also with RE_NotizArt.
		/// </summary>
		protected const string RE_NotizBuchungssatzDefaulSqlColums = @" 
                            [dbo].[RE_NotizBuchungssatz].[idNotizBuchungssatz]
                            ,[dbo].[RE_NotizBuchungssatz].[Bus_Id]
                            ,[dbo].[RE_NotizBuchungssatz].[idNotizArt]
                            ,[dbo].[RE_NotizBuchungssatz].[Notiz]
                            ,[dbo].[RE_NotizBuchungssatz].[Datum]
                            ,[dbo].[RE_NotizBuchungssatz].[Mitarbeiter]
                            ,[dbo].[RE_NotizBuchungssatz].[RowVersion]
                      ";
        
        /// <summary>
        /// RE_NotizBuchungssatz table name.
        /// </summary>
        protected const string RE_NotizBuchungssatzTableName = "[dbo].[RE_NotizBuchungssatz]";


        /// <summary>
        /// Private RE_NotizBuchungssatz metadata.
        /// </summary>
        private IDatabaseTableColumnInformation _RE_NotizBuchungssatzDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region RE_NotizKonto

		#region " Properties "
		
		/// <summary>
		/// Eleven RE_NotizKonto columns. IdNotizKonto at ordinal 0 starts with an upper-case I,
		/// while idNotizArt at 1 starts lower-case, so case-sensitive lookups must match each as
		/// written.
		/// </summary>
		protected const string RE_NotizKontoDefaulSqlColums = @" 
                            [dbo].[RE_NotizKonto].[IdNotizKonto]
                            ,[dbo].[RE_NotizKonto].[idNotizArt]
                            ,[dbo].[RE_NotizKonto].[idMandant]
                            ,[dbo].[RE_NotizKonto].[Konto]
                            ,[dbo].[RE_NotizKonto].[Unterkonto]
                            ,[dbo].[RE_NotizKonto].[KontenrahmenKz]
                            ,[dbo].[RE_NotizKonto].[Notiz]
                            ,[dbo].[RE_NotizKonto].[Buchungsinfo]
                            ,[dbo].[RE_NotizKonto].[Datum]
                            ,[dbo].[RE_NotizKonto].[Mitarbeiter]
                            ,[dbo].[RE_NotizKonto].[RowVersion]
                      ";
        
        /// <summary>
        /// RE_NotizKonto table for FROM.
        /// </summary>
        protected const string RE_NotizKontoTableName = "[dbo].[RE_NotizKonto]";


        /// <summary>
        /// RE_NotizKonto metadata; null by default.
        /// </summary>
        private IDatabaseTableColumnInformation _RE_NotizKontoDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region tGemeinde

		#region " Properties "
		
		/// <summary>
		/// Eleven tGemeinde columns: dlNummer at ordinal 1, flTyp at 4 and RowVersion last at 10.
		/// </summary>
		protected const string tGemeindeDefaulSqlColums = @" 
                            [dbo].[tGemeinde].[IdGemeinde]
                            ,[dbo].[tGemeinde].[dlNummer]
                            ,[dbo].[tGemeinde].[dcBezeichnung]
                            ,[dbo].[tGemeinde].[dcKurzbezeichnung]
                            ,[dbo].[tGemeinde].[flTyp]
                            ,[dbo].[tGemeinde].[flMitarbeiter]
                            ,[dbo].[tGemeinde].[ddDatum]
                            ,[dbo].[tGemeinde].[flAnredeschluessel]
                            ,[dbo].[tGemeinde].[dcBriefanrede]
                            ,[dbo].[tGemeinde].[dcAdressanrede]
                            ,[dbo].[tGemeinde].[RowVersion]
                      ";
        
        /// <summary>
        /// tGemeinde table name.
        /// </summary>
        protected const string tGemeindeTableName = "[dbo].[tGemeinde]";


        /// <summary>
        /// Private tGemeinde metadata slot.
        /// </summary>
        private IDatabaseTableColumnInformation _tGemeindeDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region Person_Gemeinde

		#region " Properties "
		
		/// <summary>
		/// Seven Person_Gemeinde columns. RowVersion at ordinal 4 is followed by dcBezeichnung and
		/// flIDAdresse at 5 and 6. PG_Id at 0 is the name Zerlegung carries at 1.
		/// </summary>
		protected const string Person_GemeindeDefaulSqlColums = @" 
                            [dbo].[Person_Gemeinde].[PG_Id]
                            ,[dbo].[Person_Gemeinde].[Gmd_Id]
                            ,[dbo].[Person_Gemeinde].[Ps_Id]
                            ,[dbo].[Person_Gemeinde].[Zt_Id]
                            ,[dbo].[Person_Gemeinde].[RowVersion]
                            ,[dbo].[Person_Gemeinde].[dcBezeichnung]
                            ,[dbo].[Person_Gemeinde].[flIDAdresse]
                      ";
        
        /// <summary>
        /// Pairs with the Person_Gemeinde entries.
        /// </summary>
        protected const string Person_GemeindeTableName = "[dbo].[Person_Gemeinde]";


        /// <summary>
        /// Person_Gemeinde metadata, reachable only from this class.
        /// </summary>
        private IDatabaseTableColumnInformation _Person_GemeindeDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region Zerlegung

		#region " Properties "
		
		/// <summary>
		/// Twelve Zerlegung columns, with ZL_VZ_1 to ZL_VZ_4 at ordinals 4 to 7 and RowVersion last
		/// at 11.
		/// </summary>
		protected const string ZerlegungDefaulSqlColums = @" 
                            [dbo].[Zerlegung].[ZL_Id]
                            ,[dbo].[Zerlegung].[PG_Id]
                            ,[dbo].[Zerlegung].[ZL_Hauptgemeinde]
                            ,[dbo].[Zerlegung].[ZL_Kriterium]
                            ,[dbo].[Zerlegung].[ZL_VZ_1]
                            ,[dbo].[Zerlegung].[ZL_VZ_2]
                            ,[dbo].[Zerlegung].[ZL_VZ_3]
                            ,[dbo].[Zerlegung].[ZL_VZ_4]
                            ,[dbo].[Zerlegung].[ZL_GewKapStBefreit]
                            ,[dbo].[Zerlegung].[ZL_Hebenummer]
                            ,[dbo].[Zerlegung].[ZL_Lastschrift]
                            ,[dbo].[Zerlegung].[RowVersion]
                      ";
        
        /// <summary>
        /// Zerlegung table name.
        /// </summary>
        protected const string ZerlegungTableName = "[dbo].[Zerlegung]";


        /// <summary>
        /// Private Zerlegung metadata.
        /// </summary>
        private IDatabaseTableColumnInformation _ZerlegungDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region tGemeinde_Adresse

		#region " Properties "
		
		/// <summary>
		/// Four tGemeinde_Adresse columns, with fiGemeinde first, in the same layout as the other
		/// address link lists.
		/// </summary>
		protected const string tGemeinde_AdresseDefaulSqlColums = @" 
                            [dbo].[tGemeinde_Adresse].[fiGemeinde]
                            ,[dbo].[tGemeinde_Adresse].[diAdrTyp]
                            ,[dbo].[tGemeinde_Adresse].[fiAdresse]
                            ,[dbo].[tGemeinde_Adresse].[RowVersion]
                      ";
        
        /// <summary>
        /// tGemeinde_Adresse name for FROM.
        /// </summary>
        protected const string tGemeinde_AdresseTableName = "[dbo].[tGemeinde_Adresse]";


        /// <summary>
        /// tGemeinde_Adresse metadata slot.
        /// </summary>
        private IDatabaseTableColumnInformation _tGemeinde_AdresseDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region tGemeinde_Kommunikation

		#region " Properties "
		
		/// <summary>
		/// Three tGemeinde_Kommunikation columns: flGemeinde, flKommunikation and RowVersion.
		/// </summary>
		protected const string tGemeinde_KommunikationDefaulSqlColums = @" 
                            [dbo].[tGemeinde_Kommunikation].[flGemeinde]
                            ,[dbo].[tGemeinde_Kommunikation].[flKommunikation]
                            ,[dbo].[tGemeinde_Kommunikation].[RowVersion]
                      ";
        
        /// <summary>
        /// tGemeinde_Kommunikation table name.
        /// </summary>
        protected const string tGemeinde_KommunikationTableName = "[dbo].[tGemeinde_Kommunikation]";


        /// <summary>
        /// Private tGemeinde_Kommunikation metadata.
        /// </summary>
        private IDatabaseTableColumnInformation _tGemeinde_KommunikationDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region tGemeinde_Bankkonto

		#region " Properties "
		
		/// <summary>
		/// Three tGemeinde_Bankkonto columns: flGemeinde, flBankkonto and RowVersion.
		/// </summary>
		protected const string tGemeinde_BankkontoDefaulSqlColums = @" 
                            [dbo].[tGemeinde_Bankkonto].[flGemeinde]
                            ,[dbo].[tGemeinde_Bankkonto].[flBankkonto]
                            ,[dbo].[tGemeinde_Bankkonto].[RowVersion]
                      ";
        
        /// <summary>
        /// tGemeinde_Bankkonto table for FROM.
        /// </summary>
        protected const string tGemeinde_BankkontoTableName = "[dbo].[tGemeinde_Bankkonto]";


        /// <summary>
        /// tGemeinde_Bankkonto metadata; null until assigned.
        /// </summary>
        private IDatabaseTableColumnInformation _tGemeinde_BankkontoDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region tGemeinde_Hebesatz

		#region " Properties "
		
		/// <summary>
		/// Five tGemeinde_Hebesatz columns. ddSatz comes after RowVersion, at ordinal 4.
		/// </summary>
		protected const string tGemeinde_HebesatzDefaulSqlColums = @" 
                            [dbo].[tGemeinde_Hebesatz].[IdHebesatz]
                            ,[dbo].[tGemeinde_Hebesatz].[flGemeinde]
                            ,[dbo].[tGemeinde_Hebesatz].[ddJahr]
                            ,[dbo].[tGemeinde_Hebesatz].[RowVersion]
                            ,[dbo].[tGemeinde_Hebesatz].[ddSatz]
                      ";
        
        /// <summary>
        /// tGemeinde_Hebesatz table name.
        /// </summary>
        protected const string tGemeinde_HebesatzTableName = "[dbo].[tGemeinde_Hebesatz]";


        /// <summary>
        /// Private tGemeinde_Hebesatz metadata.
        /// </summary>
        private IDatabaseTableColumnInformation _tGemeinde_HebesatzDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region tGemeinde_Typ

		#region " Properties "
		
		/// <summary>
		/// Three tGemeinde_Typ columns. IDTyp at ordinal 0 is spelled with upper-case ID, unlike
		/// the Id and id forms elsewhere.
		/// </summary>
		protected const string tGemeinde_TypDefaulSqlColums = @" 
                            [dbo].[tGemeinde_Typ].[IDTyp]
                            ,[dbo].[tGemeinde_Typ].[dcBezeichnung]
                            ,[dbo].[tGemeinde_Typ].[RowVersion]
                      ";
        
        /// <summary>
        /// tGemeinde_Typ name.
        /// </summary>
        protected const string tGemeinde_TypTableName = "[dbo].[tGemeinde_Typ]";


        /// <summary>
        /// tGemeinde_Typ metadata slot.
        /// </summary>
        private IDatabaseTableColumnInformation _tGemeinde_TypDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region tGemeindeAnsprechpartner

		#region " Properties "
		
		/// <summary>
		/// Six tGemeindeAnsprechpartner columns, with idGmdAsp at ordinal 0 and flGemeinde at 1, in
		/// the shared contact-table layout.
		/// </summary>
		protected const string tGemeindeAnsprechpartnerDefaulSqlColums = @" 
                            [dbo].[tGemeindeAnsprechpartner].[idGmdAsp]
                            ,[dbo].[tGemeindeAnsprechpartner].[flGemeinde]
                            ,[dbo].[tGemeindeAnsprechpartner].[flPlIDAsp]
                            ,[dbo].[tGemeindeAnsprechpartner].[dbDefault]
                            ,[dbo].[tGemeindeAnsprechpartner].[flZeit]
                            ,[dbo].[tGemeindeAnsprechpartner].[RowVersion]
                      ";
        
        /// <summary>
        /// tGemeindeAnsprechpartner table name.
        /// </summary>
        protected const string tGemeindeAnsprechpartnerTableName = "[dbo].[tGemeindeAnsprechpartner]";


        /// <summary>
        /// Private tGemeindeAnsprechpartner metadata.
        /// </summary>
        private IDatabaseTableColumnInformation _tGemeindeAnsprechpartnerDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region tKonzOrganGes

		#region " Properties "
		
		/// <summary>
		/// Thirteen tKonzOrganGes columns, with no RowVersion. flMitCreated, flMitUpdated,
		/// ddCreated and ddUpdated sit at ordinals 9 to 12; the same four names appear at 7 to 10
		/// in tKonsBeteiligung.
		/// </summary>
		protected const string tKonzOrganGesDefaulSqlColums = @" 
                            [dbo].[tKonzOrganGes].[idKonzOrganGes]
                            ,[dbo].[tKonzOrganGes].[dcKey]
                            ,[dbo].[tKonzOrganGes].[flMandant]
                            ,[dbo].[tKonzOrganGes].[flMandantParent]
                            ,[dbo].[tKonzOrganGes].[dlLfdNr]
                            ,[dbo].[tKonzOrganGes].[ddGueltigVon]
                            ,[dbo].[tKonzOrganGes].[ddGueltigBis]
                            ,[dbo].[tKonzOrganGes].[dlTyp]
                            ,[dbo].[tKonzOrganGes].[dcInfo]
                            ,[dbo].[tKonzOrganGes].[flMitCreated]
                            ,[dbo].[tKonzOrganGes].[flMitUpdated]
                            ,[dbo].[tKonzOrganGes].[ddCreated]
                            ,[dbo].[tKonzOrganGes].[ddUpdated]
                      ";
        
        /// <summary>
        /// tKonzOrganGes table for FROM.
        /// </summary>
        protected const string tKonzOrganGesTableName = "[dbo].[tKonzOrganGes]";


        /// <summary>
        /// tKonzOrganGes metadata, interface-typed and private.
        /// </summary>
        private IDatabaseTableColumnInformation _tKonzOrganGesDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region tKonsBeteiligung

		#region " Properties "
		
		/// <summary>
		/// Eleven tKonsBeteiligung columns. flKonzOrganGes is at ordinal 1, and dcInfo at 5 also
		/// appears in tKonzOrganGes, at 8.
		/// </summary>
		protected const string tKonsBeteiligungDefaulSqlColums = @" 
                            [dbo].[tKonsBeteiligung].[idKonsBeteiligung]
                            ,[dbo].[tKonsBeteiligung].[flKonzOrganGes]
                            ,[dbo].[tKonsBeteiligung].[ddKonzernVon]
                            ,[dbo].[tKonsBeteiligung].[ddKonzernBis]
                            ,[dbo].[tKonsBeteiligung].[dzKtoBeteiligung]
                            ,[dbo].[tKonsBeteiligung].[dcInfo]
                            ,[dbo].[tKonsBeteiligung].[diNichtAktiv]
                            ,[dbo].[tKonsBeteiligung].[flMitCreated]
                            ,[dbo].[tKonsBeteiligung].[flMitUpdated]
                            ,[dbo].[tKonsBeteiligung].[ddCreated]
                            ,[dbo].[tKonsBeteiligung].[ddUpdated]
                      ";
        
        /// <summary>
        /// tKonsBeteiligung table name.
        /// </summary>
        protected const string tKonsBeteiligungTableName = "[dbo].[tKonsBeteiligung]";


        /// <summary>
        /// Private tKonsBeteiligung metadata slot.
        /// </summary>
        private IDatabaseTableColumnInformation _tKonsBeteiligungDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

		#region tKonsBetWjDaten

		#region " Properties "
		
		/// <summary>
		/// Eight tKonsBetWjDaten columns, with flKonsBeteiligung at ordinal 1 and no RowVersion
		/// entry.
		/// </summary>
		protected const string tKonsBetWjDatenDefaulSqlColums = @" 
                            [dbo].[tKonsBetWjDaten].[idKonsBetWjDaten]
                            ,[dbo].[tKonsBetWjDaten].[flKonsBeteiligung]
                            ,[dbo].[tKonsBetWjDaten].[ddWjVon]
                            ,[dbo].[tKonsBetWjDaten].[ddWjBis]
                            ,[dbo].[tKonsBetWjDaten].[diTeilkonzern]
                            ,[dbo].[tKonsBetWjDaten].[diAbwWj]
                            ,[dbo].[tKonsBetWjDaten].[ddAbwWjVon]
                            ,[dbo].[tKonsBetWjDaten].[ddAbwWjBis]
                      ";
        
        /// <summary>
        /// Pairs with the tKonsBetWjDaten list.
        /// </summary>
        protected const string tKonsBetWjDatenTableName = "[dbo].[tKonsBetWjDaten]";


        /// <summary>
        /// tKonsBetWjDaten metadata; null by default and private to this class.
        /// </summary>
        private IDatabaseTableColumnInformation _tKonsBetWjDatenDatabaseTableColumnInformation;
        
        #endregion
        
		#endregion    

	}
}
