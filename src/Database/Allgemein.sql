CREATE TABLE [dbo].[Adresse] (
    [Adr_Id] int NOT NULL,
    [La_Id] int NULL,
    [Adr_Ort] nvarchar(50) NULL,
    [Adr_StrNr] nvarchar(50) NULL,
    [Adr_Zusatz] varchar(300) NULL,
    [Adr_PLZ] nvarchar(10) NULL,
    [dcHausnr] varchar(9) NULL,
    [dcNrZusatz] varchar(20) NULL,
    [dcAufbereitet] varchar(3000) NULL,
    [RowVersion] rowversion NOT NULL,
    PRIMARY KEY ([Adr_Id])
)
GO
CREATE TABLE [dbo].[Akten] (
    [Akt_Id] int NOT NULL,
    [AVN_Id] int NOT NULL DEFAULT (0),
    [Ps_Id] int NULL,
    [Akt_Bez] nvarchar(50) NULL,
    [Akt_Passwort] nvarchar(32) NULL,
    [Akt_Papierkorb] smallint NOT NULL DEFAULT (0),
    [flIDMit] int NULL,
    [IsDefault] bit NOT NULL DEFAULT (0),
    [ddtDeleted] datetime NULL,
    PRIMARY KEY ([Akt_Id])
)
GO
CREATE TABLE [dbo].[Aktenstruktur] (
    [AS_Id] int NOT NULL,
    [Akt_Id] int NOT NULL DEFAULT (0),
    [DI_Id] int NULL,
    [Zt_Id] int NULL,
    [DokV_Id] int NULL,
    [Reg_Id] int NULL,
    [App_Id] int NULL,
    [AS_Text] nvarchar(50) NOT NULL,
    [AS_Link] smallint NOT NULL DEFAULT (0),
    [AS_ParentId] int NULL,
    [AS_SortNr] int NOT NULL DEFAULT (0),
    [AS_System] smallint NOT NULL DEFAULT (0),
    [dmProperties] ntext NULL,
    [flRegTree] int NULL,
    [FilterGroupId] uniqueidentifier NULL,
    [ReleaseType] int NOT NULL DEFAULT (0),
    [ReleaseId] uniqueidentifier NULL,
    [AS_LinkSourceId] int NULL,
    PRIMARY KEY ([AS_Id])
)
GO
CREATE TABLE [dbo].[Anrede] (
    [AN_Id] int NOT NULL,
    [Ps_Id] int NOT NULL DEFAULT (0),
    [AN_Briefanrede] nvarchar(255) NULL,
    [AN_Adressanrede] nvarchar(255) NULL,
    [AN_Art] smallint NULL,
    [AN_Anredeschluessel] int NULL,
    [RowVersion] rowversion NOT NULL,
    PRIMARY KEY ([AN_Id])
)
GO
CREATE TABLE [dbo].[Ansprechpartner_Zeit] (
    [Pl_Id] int NOT NULL,
    [Zt_Id] int NOT NULL,
    [Asp_Zustaendigkeit] nvarchar(50) NULL,
    [Asp_Telefon1] nvarchar(50) NULL,
    [Asp_Telefon2] nvarchar(50) NULL,
    [Asp_Fax] nvarchar(50) NULL,
    [dbMain] smallint NOT NULL DEFAULT (0),
    [RowVersion] rowversion NOT NULL,
    PRIMARY KEY ([Pl_Id], [Zt_Id])
)
GO
CREATE TABLE [dbo].[Bankkonto] (
    [Bk_Id] int NOT NULL,
    [Ba_Id] int NOT NULL,
    [Bk_KtoNr] nvarchar(20) NULL,
    [Bk_Abw_Inhaber] nvarchar(50) NULL,
    [Bk_Asp] nvarchar(50) NULL,
    [Bk_Tel] nvarchar(20) NULL,
    [Bk_VorzugKz] smallint NULL,
    [diLastschrift] smallint NULL,
    [dcIBAN] nvarchar(50) NULL,
    [flAsp] int NULL,
    [RowVersion] rowversion NOT NULL,
    [flAdresse] int NULL,
    [dbSRZChanged] smallint NULL,
    [ddtSRZChanged] datetime NULL,
    PRIMARY KEY ([Bk_Id])
)
GO
CREATE TABLE [dbo].[DokumentInfo] (
    [DI_Id] int NOT NULL,
    [Zt_Id] int NULL,
    [Ps_Id] int NULL,
    [DI_DocInfo] ntext NULL,
    [DI_AngelegtDurch] int NOT NULL DEFAULT (0),
    [DI_AngelegtAm] datetime NOT NULL DEFAULT (0),
    [DI_BearbeitetDurch] int NULL,
    [DI_BearbeitetAm] datetime NULL,
    [DI_GeoeffnetDurch] int NULL,
    [DI_GeoeffnetAm] datetime NULL,
    [DI_GedrucktDurch] int NULL,
    [DI_GedrucktAm] datetime NULL,
    [DI_Status] smallint NULL,
    [DI_PrntOptText] ntext NULL,
    [DI_PrntOptGenText] ntext NULL,
    [DI_PropShowOnStart] smallint NOT NULL DEFAULT (0),
    [DI_NichtLoeschbar] smallint NOT NULL DEFAULT (0),
    [DI_NichtVortragbar] smallint NOT NULL DEFAULT (0),
    [DI_AktBuchMonat] int NULL,
    [dlIconNr] int NULL,
    [dlParentDocID] int NULL,
    [dcZustand] nvarchar(10) NULL,
    [DokV_ID] int NOT NULL DEFAULT (0),
    [flZustKanzlei] int NULL,
    [dcDummyInfo] nvarchar(255) NULL,
    [dcFilePath] nvarchar(300) NULL,
    [dlFeatures] int NOT NULL DEFAULT (0),
    [timestamp] rowversion NOT NULL,
    [dcDMSKey] varchar(100) NULL,
    [dlEncryption] int NOT NULL DEFAULT (0),
    PRIMARY KEY ([DI_Id])
)
GO
CREATE TABLE [dbo].[Dokumentvorlagen] (
    [DokV_Id] int NOT NULL,
    [Reg_Id] int NOT NULL DEFAULT (0),
    [App_Id] int NOT NULL DEFAULT (0),
    [DokV_Original] smallint NOT NULL DEFAULT (0),
    [DokV_Titel] nvarchar(50) NOT NULL,
    [DokV_Key] int NOT NULL DEFAULT (0),
    [DokV_ResID] int NOT NULL DEFAULT (0),
    [DokV_Einmalig] smallint NOT NULL DEFAULT (0),
    [DokV_InArbeit] smallint NOT NULL DEFAULT (0),
    [DokV_Aktenbereich] smallint NULL,
    [DokV_Druckbar] smallint NOT NULL DEFAULT (0),
    [DokV_PropShowOnStart] smallint NOT NULL DEFAULT (0),
    [DokV_DocProperties] smallint NOT NULL DEFAULT (0),
    [DokV_DocPropTabCaptions] nvarchar(255) NULL,
    [DokV_DocPrntOpt] smallint NOT NULL DEFAULT (0),
    [DokV_DocPrntOptTabCs] nvarchar(50) NULL,
    [DokV_Properties] smallint NOT NULL DEFAULT (0),
    [DokV_PropTabCaptions] nvarchar(255) NULL,
    [DokV_PropString] ntext NULL,
    [DokV_PrntOpt] smallint NOT NULL DEFAULT (0),
    [DokV_PrntOptTabCs] nvarchar(50) NULL,
    [DokV_PrntOptText] ntext NULL,
    [DokV_PrntOptGenText] ntext NULL,
    [DokV_Bilanzbericht] smallint NOT NULL DEFAULT (0),
    [DokV_PrntCaps] int NULL,
    [DokV_PrntDlgInfo] nvarchar(255) NULL,
    [dlDvAktenversion] int NOT NULL DEFAULT (0),
    [diAEDokumentstufe] smallint NOT NULL DEFAULT (0),
    [dlDvAuslagern] int NOT NULL DEFAULT (0),
    [diCreateNodeOnImport] smallint NOT NULL DEFAULT (0),
    [dlDokVListeFunctions] int NOT NULL DEFAULT (0),
    [flChangedBy] int NULL,
    [ddChanged] datetime NULL,
    [diInheritPropsJahresakte] smallint NOT NULL DEFAULT (0),
    [flZustKanzlei] int NULL,
    [dbNoCboZustKanzlei] smallint NOT NULL DEFAULT (0),
    [flParentRegDauerakte] int NULL,
    [flParentRegJahresakte] int NULL,
    [dlNotifyOnAction] int NULL,
    [dbDeleted] smallint NOT NULL DEFAULT (0),
    [diDokTyp] smallint NULL,
    [dbPosteingang] smallint NOT NULL DEFAULT (0),
    [dbPostausgang] smallint NOT NULL DEFAULT (0),
    [dcMatchcode] nvarchar(10) NULL,
    [dbIntern] smallint NOT NULL DEFAULT (0),
    [dlFeatures] int NOT NULL DEFAULT (0),
    [dlAPIContainer] int NOT NULL DEFAULT (0),
    [dcDvDatenserver] nvarchar(255) NULL,
    [dbDefault] smallint NOT NULL DEFAULT (0),
    [dcGUID] varchar(36) NULL,
    [ResxKeyTitle] varchar(255) NULL,
    [ResxNameTitle] varchar(255) NULL,
    [ResxKeyImage] varchar(255) NULL,
    [ResxNameImage] varchar(255) NULL,
    [timestamp] rowversion NOT NULL,
    PRIMARY KEY ([DokV_Id])
)
GO
CREATE TABLE [dbo].[FiBuWirtschaftsjahr] (
    [BWJId] int IDENTITY(1, 1) NOT NULL,
    [Ps_Id] int NULL,
    [WJ_Id] int NULL,
    [StSchl_Id_VSt] int NULL,
    [StSchl_Id_USt] int NULL,
    [BWJ_AktMonat] int NULL,
    [BWJ_KommaAuto] int NULL,
    [BWJ_SperrMonat] int NULL,
    [BWJ_SperrForm] int NULL,
    [dlTextFlag] int NULL,
    [dcText] nvarchar(255) NULL,
    [dlSkontoAnlag] int NULL,
    [dbSVPruef] smallint NULL,
    [dbySaldenVorgetragen] smallint NULL,
    [HinweisUStVa] tinyint NULL,
    [dlBuTextMehrzeilig] smallint NULL,
    [dbSkontoAuft] smallint NULL,
    [dlSkontoStSchlIdUst] int NULL,
    [dlSkontoStSchlIdVst] int NULL,
    [dbMandatsReferenz] smallint NULL,
    PRIMARY KEY ([BWJId])
)
GO
CREATE TABLE [dbo].[Kind_Zeit] (
    [Pl_Id] int NOT NULL,
    [Zt_Id] int NOT NULL,
    [dbSteuerrelevant] smallint NOT NULL DEFAULT (0),
    PRIMARY KEY ([Pl_Id], [Zt_Id])
)
GO
CREATE TABLE [dbo].[Kommunikation] (
    [Km_Id] int NOT NULL,
    [Kom_Mitt_Id] int NOT NULL DEFAULT (0),
    [Km_Bemerkung] nvarchar(50) NULL,
    [Km_Hauptflag] smallint NOT NULL DEFAULT (0),
    [Km_Nummer] nvarchar(255) NULL,
    [RowVersion] rowversion NOT NULL,
    PRIMARY KEY ([Km_Id])
)
GO
CREATE TABLE [dbo].[Kommunikationsmittel] (
    [Kom_Mitt_Id] int NOT NULL,
    [Kom_Mitt_Bezeichnung] nvarchar(255) NULL,
    [Kom_Mitt_Typ] int NOT NULL DEFAULT (0),
    [RowVersion] rowversion NOT NULL,
    PRIMARY KEY ([Kom_Mitt_Id])
)
GO
CREATE TABLE [dbo].[KostKKK] (
    [KKk_Id] int NOT NULL,
    [Ps_Id] int NOT NULL DEFAULT (0),
    [KKk_DiffKostId] int NULL,
    [KKk_Bez] nvarchar(255) NULL,
    [KKk_Kurz] nvarchar(20) NOT NULL,
    [KKk_Sort] int NOT NULL DEFAULT (0),
    [KKk_Eing] int NULL,
    [KKk_Maske] nvarchar(20) NULL,
    [KKk_KsNrvon] nvarchar(16) NULL,
    [KKk_KsNrbis] nvarchar(16) NULL,
    [KKk_Sperre] int NULL,
    [KKk_KzMenge] int NULL,
    [KKk_KzVerarb] int NULL,
    [KKk_Datum] datetime NULL,
    [KKk_Mitarb] int NULL,
    [IDKostAufbau] int NULL,
    [RowVersion] rowversion NOT NULL,
    PRIMARY KEY ([KKk_Id])
)
GO
CREATE TABLE [dbo].[LAP_Zeit] (
    [Pl_Id] int NOT NULL,
    [Zt_Id] int NOT NULL,
    [LapZt_Religion] int NULL,
    [LapZt_Religion_Eintritt] datetime NULL,
    [LapZt_Religion_Austritt] datetime NULL,
    [LapZt_Beruf] nvarchar(50) NULL,
    PRIMARY KEY ([Pl_Id], [Zt_Id])
)
GO
CREATE TABLE [dbo].[Land] (
    [La_Kurz] nvarchar(4) NULL,
    [La_Name] nvarchar(50) NULL,
    [La_KZ] smallint NULL,
    [La_WaehrungBez] nvarchar(255) NULL,
    [La_WaehrungKz] nvarchar(5) NULL,
    [La_EUR_Kurs] real NULL,
    [La_Id] int NOT NULL,
    [dcLandtyp] nvarchar(5) NULL,
    [dcKFZ] nvarchar(4) NULL,
    [dcISO2] nvarchar(2) NULL,
    [dlLaendernummer] int NULL,
    [dcKurzbez] nvarchar(6) NULL,
    [RowVersion] rowversion NOT NULL,
    PRIMARY KEY ([La_Id])
)
GO
CREATE TABLE [dbo].[Mandant_Zeit] (
    [Pl_Id] int NOT NULL,
    [Zt_Id] int NOT NULL,
    [MaZt_Kanzlei] smallint NOT NULL DEFAULT (0),
    [diYear] smallint NOT NULL DEFAULT (0),
    [dbCurrentYear] smallint NOT NULL DEFAULT (0),
    PRIMARY KEY ([Pl_Id], [Zt_Id])
)
GO
CREATE TABLE [dbo].[Person_Adresse] (
    [Zt_Id] int NOT NULL,
    [Adr_Id] int NOT NULL,
    [Ps_Id] int NOT NULL,
    [Adr_Typ] int NULL,
    [dbElster] smallint NOT NULL DEFAULT (0),
    [RowVersion] rowversion NOT NULL,
    PRIMARY KEY ([Adr_Id], [Ps_Id], [Zt_Id])
)
GO
CREATE TABLE [dbo].[Person_Bankkonto] (
    [Zt_Id] int NOT NULL,
    [Ps_Id] int NOT NULL DEFAULT (0),
    [Bk_Id] int NOT NULL DEFAULT (0),
    [RowVersion] rowversion NOT NULL,
    PRIMARY KEY ([Bk_Id], [Ps_Id], [Zt_Id])
)
GO
CREATE TABLE [dbo].[Person_Wirtschaftsjahr] (
    [WJ_Id] int NOT NULL,
    [PS_Id] int NOT NULL DEFAULT (0),
    [Zt_Id] int NOT NULL DEFAULT (0),
    [Kr_Id] int NULL,
    [KKr_Id] int NULL,
    [KKk_Id_1] int NULL,
    [KKk_Id_2] int NULL,
    [KKk_Id_3] int NULL,
    [WJ_EUR] smallint NOT NULL DEFAULT (0),
    [WJ_BuchForm] smallint NULL,
    [WJ_Bezeichnung] nvarchar(255) NULL,
    [WJ_Sachkto_von] int NULL,
    [WJ_Sachkto_bis] int NULL,
    [WJ_Debitor_von] int NULL,
    [WJ_Debitor_bis] int NULL,
    [WJ_Kreditor_von] int NULL,
    [WJ_Kreditor_bis] int NULL,
    [Wj_KostErfassung] smallint NULL,
    [Wj_VerarbKs1] smallint NULL,
    [Wj_VerarbKs2] smallint NULL,
    [Wj_VerarbKs3] smallint NULL,
    [Wj_VerarbKa] smallint NULL,
    [Wj_OPBuchhaltung] smallint NULL,
    [Wj_Personenkonten] smallint NULL,
    [Wj_Istversteuerung] smallint NOT NULL DEFAULT (0),
    [WJ_Datum] datetime NULL,
    [WJ_Mitarbeiter] int NULL,
    [WJ_Basis] smallint NULL,
    [WJ_KostAufw] int NULL,
    [WJ_KostErtrag] int NULL,
    [WJ_KostPerson] int NULL,
    [diBuchungskreise] smallint NOT NULL DEFAULT (0),
    [diKKK1Zuord] smallint NOT NULL DEFAULT (0),
    [diKKK2Zuord] smallint NOT NULL DEFAULT (0),
    [diKKK3Zuord] smallint NOT NULL DEFAULT (0),
    [flFremdKrId] int NULL,
    [dbMitDevisen] smallint NOT NULL DEFAULT (0),
    [dzKursDiffErtrag] decimal(12,0) NULL,
    [dzKursDiffAufwand] decimal(12,0) NULL,
    [diLenFibuendnr] smallint NOT NULL DEFAULT (0),
    [dbEingabeFibuendnr] smallint NOT NULL DEFAULT (0),
    [diGewinneinkunftsart] smallint NOT NULL DEFAULT (0),
    [dbKoreMitLeistungsmonat] smallint NOT NULL DEFAULT (0),
    [dbGutschrMitFaell] smallint NOT NULL DEFAULT (0),
    [dlWJTyp] int NOT NULL DEFAULT (0),
    [dbKkeErweitert] smallint NOT NULL DEFAULT (0),
    [dbFibuLeistungsmonat] smallint NOT NULL DEFAULT (0),
    PRIMARY KEY ([WJ_Id])
)
GO
CREATE TABLE [dbo].[Person_v4] (
    [Ps_Id] int NOT NULL,
    [Mit_Id] int NULL,
    [Ps_GebDat] datetime NULL,
    [Ps_Nr] int NULL,
    [Ps_KurzName] nvarchar(50) NULL,
    [Ps_Seit] datetime NULL,
    [Ps_Bis] datetime NULL,
    [Ps_Passwort] nvarchar(32) NULL,
    [Ps_ZuHaenden] nvarchar(50) NULL,
    [Ps_UstIdfk] nvarchar(20) NULL,
    [Ps_Lea] smallint NULL,
    [dcKostNr] nvarchar(16) NULL,
    [flZustKanzlei] int NULL,
    [flFremdFibu] int NULL,
    [flPsIdKundenstm] int NULL,
    [flZustPartner] int NULL,
    [dcBeraterNr] nvarchar(20) NULL,
    [dlNrFremdsystem] int NULL,
    [dcStempeltext] nvarchar(256) NULL,
    [dcHomepage] nvarchar(500) NULL,
    [diGeschlecht] smallint NULL,
    [dbKonzernbuchh] smallint NOT NULL DEFAULT (0),
    [flKonzernmutter] int NULL,
    [dcTIN] varchar(12) NULL,
    [AutoMandatOption] varchar(50) NULL,
    [RowVersion] rowversion NOT NULL,
    [flPsIdLieferStm] int NULL,
    [dcGuidSDN] varchar(50) NULL,
    [ddtVerstorben] datetime NULL,
    PRIMARY KEY ([Ps_Id])
)
GO
CREATE TABLE [dbo].[Personalie] (
    [Pl_Id] int NOT NULL,
    [Ps_Id] int NULL,
    [Pl_Name] nvarchar(50) NULL,
    [Pl_Vorname] nvarchar(50) NULL,
    [Pl_Titel] nvarchar(50) NULL,
    [Pl_Art] smallint NULL,
    [Pl_Berufsbezeichnung] nvarchar(50) NULL,
    [Pl_FamilienstandId] int NULL,
    [Pl_Familienstand_Seit] nvarchar(10) NULL,
    [Rel_Id] int NULL,
    [ddGueltigAb] datetime NULL,
    [Pl_UStSollversteuerung] smallint NULL,
    [Pl_DebitorenNr] int NULL,
    [Pl_Bezeichnung] nvarchar(100) NULL,
    [dbDauerfrVerl] smallint NULL,
    [diFristUStVor] smallint NULL,
    [diFristLStAnm] smallint NULL,
    [diPostvollmacht] smallint NULL,
    [Pl_Unternehmensart] nvarchar(100) NULL,
    [flBundesland] int NULL,
    [dlLZBFirmennr] int NULL,
    [dcOrtGeschaeftsltg] nvarchar(100) NULL,
    [dcGesetzlVertret1] nvarchar(100) NULL,
    [dcGesetzlVertret2] nvarchar(100) NULL,
    [dcOrtDesSitzes] nvarchar(100) NULL,
    [dcETIN] varchar(15) NULL,
    [dcGesellschaftszweck] varchar(100) NULL,
    [diUStVABeginn] smallint NULL,
    [ddFamStandSeit] datetime NULL,
    [CreditorIdentifier] varchar(50) NULL,
    [RowVersion] rowversion NOT NULL,
    [dlMonatSollIstverst] int NULL,
    [flRelSchluessel] int NULL,
    [KiStSatz] decimal(9,2) NULL,
    PRIMARY KEY ([Pl_Id])
)
GO
CREATE TABLE [dbo].[RE_NotizArt] (
    [idNotizArt] int NOT NULL,
    [NotizObjekt] int NOT NULL DEFAULT (0),
    [NotizArt] varchar(255) NOT NULL,
    [NotizDefault] varchar(255) NULL,
    [Datum] datetime NOT NULL DEFAULT (0),
    [Mitarbeiter] int NOT NULL DEFAULT (0),
    [RowVersion] rowversion NOT NULL,
    PRIMARY KEY ([idNotizArt])
)
GO
CREATE TABLE [dbo].[REt_BankkontoMandat] (
    [ID] int IDENTITY(1,1) NOT NULL,
    [Ps_Id] int NULL,
    [Bk_Id] int NULL,
    [Bezeichnung] varchar(50) NULL,
    [Bemerkung] varchar(255) NULL,
    [Hauptmandat] bit NULL,
    [Mandatsreferenz] varchar(35) NULL,
    [Ausstellungsdatum] datetime NULL,
    [Lastschriftart] smallint NULL,
    [Zahlungsrythmus] smallint NULL,
    [LetzteVerwendung] datetime NULL,
    [Deaktiv] bit NULL,
    [RowVersion] rowversion NOT NULL,
    [Umdeutungsmandat] bit NULL,
    [Ps_Id_Gueltig] int NULL,
    PRIMARY KEY ([ID])
)
GO
CREATE TABLE [dbo].[Religion] (
    [Rel_Id] int NOT NULL,
    [Rel_Bezeichnung] nvarchar(50) NOT NULL,
    [Rel_Schluessel] int NOT NULL DEFAULT (0),
    [Rel_Kuerzel] varchar(25) NULL,
    [dbOriginal] smallint NOT NULL DEFAULT (0),
    [dcKey] varchar(2) NOT NULL,
    [RowVersion] rowversion NOT NULL,
    PRIMARY KEY ([Rel_Id])
)
GO
CREATE TABLE [dbo].[STM_BKtoZusatz] (
    [BKZ_Id] int NOT NULL,
    [BKZ_Bk_Id] int NOT NULL,
    [BKZ_ScheckNr] int NULL,
    [BKZ_UeberwNr] int NULL,
    [BKZ_LastschNr] int NULL,
    [BKZ_FibuKonto] float NULL,
    [BKZ_Kreditlimit] float NULL,
    [BKZ_Waehrung] int NULL,
    [BKZ_AvisNr] int NULL,
    [BKZ_LtzScheckNr] float NULL,
    [BKZ_VrchKtoShck] float NULL,
    [BKZ_VrchKtoUebw] float NULL,
    [BKZ_VrchKtoLsts] float NULL,
    [BKZ_VrchKtoDTA] float NULL,
    [BKZ_Dispozinssatz] float NULL,
    [BKZ_VrchKtoDFUE] float NULL,
    [BKZ_Textschluessel] int NULL,
    [dfBKZ_VrchKtoDTAZV] float NULL,
    [flDevisenWaehr] int NULL,
    [VrchKtoDTALsts] bigint NULL,
    [VrchKtoSEPALsts] bigint NULL,
    [VrchKtoSEPAUebw] bigint NULL,
    [CutOffZeit] datetime NULL,
    [VorlfristBasisEinmalig] int NULL,
    [VorlfristBasisWiederkehrend] int NULL,
    [VorlfristFirmenEinmalig] int NULL,
    [VorlfristFirmenWiederkehrend] int NULL,
    [RowVersion] rowversion NOT NULL,
    [dbTeilnahmeBelegloserDA] smallint NULL,
    [dlUebermZahlungstr] int NULL,
    [dlAbrufKtoAuszug] int NULL,
    [dcFaxBegleitzettel] varchar(50) NULL,
    [dcAspManName] varchar(255) NULL,
    [dcAspManTel] varchar(50) NULL,
    [dcAspManEMail] varchar(50) NULL,
    [dcAspKanzName] varchar(255) NULL,
    [dcAspKanzTel] varchar(50) NULL,
    [dcAspKanzEMail] varchar(50) NULL,
    [dbTeilnahmeAOC] smallint NULL,
    [dlAOCVersandZahlungstr] int NULL,
    [dlAOCAbrufKtoAuszug] int NULL,
    [dcImportInfo] varchar(512) NULL,
    [dcKundenNrbeiBank] varchar(20) NULL,
    PRIMARY KEY ([BKZ_Id])
)
GO
CREATE TABLE [dbo].[Zeitraum] (
    [Zt_Id] int NOT NULL,
    [Zt_Von] datetime NULL,
    [Zt_Bis] datetime NULL,
    PRIMARY KEY ([Zt_Id])
)
GO
CREATE TABLE [dbo].[tBank] (
    [IdBank] int NOT NULL,
    [dcBLZ] nvarchar(8) NOT NULL,
    [dcBezeichnung] nvarchar(75) NOT NULL,
    [dcKurzbezeichnung] nvarchar(30) NULL,
    [dbIstHauptstelle] smallint NULL,
    [flMitarbeiter] int NULL,
    [ddDatum] datetime NULL,
    [dcSWIFTCode] nvarchar(20) NULL,
    [dlAusland] int NOT NULL DEFAULT (0),
    [flAnredeschluessel] int NULL,
    [dcBriefanrede] varchar(255) NULL,
    [dcAdressanrede] varchar(255) NULL,
    [RowVersion] rowversion NOT NULL,
    PRIMARY KEY ([IdBank])
)
GO
CREATE TABLE [dbo].[tBankAnsprechpartner] (
    [idBankAsp] int NOT NULL,
    [flBank] int NOT NULL DEFAULT (0),
    [flPlIDAsp] int NOT NULL DEFAULT (0),
    [dbDefault] smallint NOT NULL DEFAULT (0),
    [flZeit] int NOT NULL DEFAULT (0),
    [RowVersion] rowversion NOT NULL,
    PRIMARY KEY ([idBankAsp])
)
GO
CREATE TABLE [dbo].[tBankBasis] (
    [IdBank] int NOT NULL,
    [dcBLZ] nvarchar(255) NULL,
    [dcAltBLZ] nvarchar(255) NULL,
    [dbHauptstelle] smallint NOT NULL DEFAULT (0),
    [dcBezeichnung] nvarchar(255) NULL,
    [dcKurzbezeichnung] nvarchar(255) NULL,
    [dlLoeschdatum] smallint NULL,
    [dcPLZ] nvarchar(255) NULL,
    [dcOrt] nvarchar(255) NULL,
    [dlLfdNr] int NOT NULL DEFAULT (0),
    [dcBic] nvarchar(255) NULL,
    [RowVersion] rowversion NOT NULL,
    PRIMARY KEY ([IdBank])
)
GO
CREATE TABLE [dbo].[tBank_Adresse] (
    [fiBank] int NOT NULL,
    [diAdrTyp] int NOT NULL,
    [fiAdresse] int NOT NULL DEFAULT (0),
    [RowVersion] rowversion NOT NULL,
    PRIMARY KEY ([diAdrTyp], [fiBank])
)
GO
CREATE TABLE [dbo].[tBank_Kommunikation] (
    [flBank] int NOT NULL,
    [flKommunikation] int NOT NULL,
    [RowVersion] rowversion NOT NULL,
    PRIMARY KEY ([flBank], [flKommunikation])
)
GO
CREATE TABLE [dbo].[tDokVGueltigkeit] (
    [idDokVGueltigkeit] int NOT NULL,
    [flIDApp] int NOT NULL DEFAULT (0),
    [dlDokVKey] int NOT NULL DEFAULT (0),
    [dlYearValidFrom] int NOT NULL DEFAULT (0),
    [dlYearValidUntil] int NOT NULL DEFAULT (0),
    [diPeriod] smallint NOT NULL DEFAULT (0),
    [dlYearReplaced] int NOT NULL DEFAULT (0),
    [dlYearReplacedUntil] int NOT NULL DEFAULT (0),
    [flIDDokVReplace] int NULL,
    [dlAktentyp] int NOT NULL DEFAULT (0),
    PRIMARY KEY ([idDokVGueltigkeit])
)
GO
CREATE TABLE [dbo].[tFinanzamtAnsprechpartner] (
    [idFaAsp] int NOT NULL,
    [flFinanzamt] int NOT NULL DEFAULT (0),
    [flPlIDAsp] int NOT NULL DEFAULT (0),
    [dbDefault] smallint NOT NULL DEFAULT (0),
    [flZeit] int NOT NULL DEFAULT (0),
    [RowVersion] rowversion NOT NULL,
    PRIMARY KEY ([idFaAsp])
)
GO
CREATE TABLE [dbo].[tFinanzamt_Bankkonto] (
    [flFinanzamt] int NOT NULL,
    [flBankkonto] int NOT NULL,
    [RowVersion] rowversion NOT NULL,
    PRIMARY KEY ([flBankkonto], [flFinanzamt])
)
GO
CREATE TABLE [dbo].[tFinanzamt_Bezirk] (
    [IdFinanzbezirk] int NOT NULL,
    [flBundesland] int NOT NULL,
    [dlNummer] int NULL,
    [dcBezeichnung] nvarchar(50) NULL,
    [RowVersion] rowversion NOT NULL,
    PRIMARY KEY ([IdFinanzbezirk])
)
GO
CREATE TABLE [dbo].[tFinanzamt_Kommunikation] (
    [flFinanzamt] int NOT NULL,
    [flKommunikation] int NOT NULL,
    [RowVersion] rowversion NOT NULL,
    PRIMARY KEY ([flFinanzamt], [flKommunikation])
)
GO
CREATE TABLE [dbo].[tGemeindeAnsprechpartner] (
    [idGmdAsp] int NOT NULL,
    [flGemeinde] int NOT NULL DEFAULT (0),
    [flPlIDAsp] int NOT NULL DEFAULT (0),
    [dbDefault] smallint NOT NULL DEFAULT (0),
    [flZeit] int NOT NULL DEFAULT (0),
    [RowVersion] rowversion NOT NULL,
    PRIMARY KEY ([idGmdAsp])
)
GO
CREATE TABLE [dbo].[tGemeinde_Bankkonto] (
    [flGemeinde] int NOT NULL,
    [flBankkonto] int NOT NULL,
    [RowVersion] rowversion NOT NULL,
    PRIMARY KEY ([flBankkonto], [flGemeinde])
)
GO
CREATE TABLE [dbo].[tGemeinde_Hebesatz] (
    [IdHebesatz] int NOT NULL,
    [flGemeinde] int NOT NULL DEFAULT (0),
    [ddJahr] datetime NOT NULL DEFAULT (0),
    [RowVersion] rowversion NOT NULL,
    [ddSatz] float NOT NULL DEFAULT (0),
    PRIMARY KEY ([IdHebesatz])
)
GO
CREATE TABLE [dbo].[tGemeinde_Kommunikation] (
    [flGemeinde] int NOT NULL,
    [flKommunikation] int NOT NULL,
    [RowVersion] rowversion NOT NULL,
    PRIMARY KEY ([flGemeinde], [flKommunikation])
)
GO
CREATE TABLE [dbo].[tGemeinde_Typ] (
    [IDTyp] int NOT NULL,
    [dcBezeichnung] nvarchar(50) NOT NULL,
    [RowVersion] rowversion NOT NULL,
    PRIMARY KEY ([IDTyp])
)
GO
CREATE TABLE [dbo].[tKonsBetWjDaten] (
    [idKonsBetWjDaten] int IDENTITY(1,1) NOT NULL,
    [flKonsBeteiligung] int NOT NULL DEFAULT (0),
    [ddWjVon] datetime NOT NULL DEFAULT (0),
    [ddWjBis] datetime NOT NULL DEFAULT (0),
    [diTeilkonzern] smallint NOT NULL DEFAULT (0),
    [diAbwWj] smallint NOT NULL DEFAULT (0),
    [ddAbwWjVon] datetime NULL,
    [ddAbwWjBis] datetime NULL,
    PRIMARY KEY ([idKonsBetWjDaten])
)
GO
CREATE TABLE [dbo].[tKonsBeteiligung] (
    [idKonsBeteiligung] int IDENTITY(1,1) NOT NULL,
    [flKonzOrganGes] int NOT NULL DEFAULT (0),
    [ddKonzernVon] datetime NULL,
    [ddKonzernBis] datetime NULL,
    [dzKtoBeteiligung] decimal(18,0) NOT NULL DEFAULT (0),
    [dcInfo] varchar(255) NULL,
    [diNichtAktiv] smallint NULL,
    [flMitCreated] int NOT NULL DEFAULT (0),
    [flMitUpdated] int NULL,
    [ddCreated] datetime NOT NULL DEFAULT (0),
    [ddUpdated] datetime NULL,
    PRIMARY KEY ([idKonsBeteiligung])
)
GO
CREATE TABLE [dbo].[tKonzOrganGes] (
    [idKonzOrganGes] int IDENTITY(1,1) NOT NULL,
    [dcKey] varchar(50) NULL,
    [flMandant] int NOT NULL DEFAULT (0),
    [flMandantParent] int NOT NULL DEFAULT (0),
    [dlLfdNr] int NOT NULL DEFAULT (0),
    [ddGueltigVon] datetime NULL,
    [ddGueltigBis] datetime NULL,
    [dlTyp] int NOT NULL DEFAULT (0),
    [dcInfo] varchar(255) NULL,
    [flMitCreated] int NOT NULL DEFAULT (0),
    [flMitUpdated] int NULL,
    [ddCreated] datetime NOT NULL DEFAULT (0),
    [ddUpdated] datetime NULL,
    PRIMARY KEY ([idKonzOrganGes])
)
GO
CREATE TABLE [dbo].[tPostleitzahlen] (
    [idPLZ] int NOT NULL,
    [dcPLZ] nvarchar(10) NULL,
    [dcOrt] nvarchar(100) NULL,
    [flLand] int NULL,
    [flBundesland] int NULL,
    [dbHauptkenner] smallint NULL,
    [dbZuletztVerwendet] smallint NULL,
    [flMitarbeiter] int NULL,
    [ddDatum] datetime NULL,
    [District] varchar(150) NULL,
    [Department] varchar(150) NULL,
    [LicencePlateNumber] varchar(150) NULL,
    [TelefonePrefix] varchar(50) NULL,
    [RowVersion] rowversion NOT NULL,
    PRIMARY KEY ([idPLZ])
)
GO
CREATE TABLE [dbo].[tBuchungskreis] (
    [idBukreis] int NOT NULL,
    [dlLfdNr] int NULL,
    [dcBezeichnung] nvarchar(50) NULL,
    [dcKurzBezeichnung] nvarchar(10) NULL,
    [ddGueltigVon] datetime NULL,
    [ddGueltigBis] datetime NULL,
    [dlTyp] int NULL,
    [dlUeberleitung] int NULL,
    [dbVorbelegen] smallint NOT NULL DEFAULT (0),
    PRIMARY KEY ([idBukreis])
)
GO
CREATE TABLE [dbo].[tBuchungskreisMandant] (
    [idBuKreisBez] int NOT NULL,
    [flBuKreisId] int NOT NULL DEFAULT (0),
    [flPersonId] int NOT NULL DEFAULT (0),
    [dcBezeichnung] nvarchar(50) NULL,
    [dcKurzBezeichnung] nvarchar(10) NULL,
    [dbNichtBeruecksichtigen] smallint NOT NULL DEFAULT (0),
    [TypNichtVerwenden] smallint NULL,
    [dbVorbelegen] smallint NOT NULL DEFAULT (0),
    PRIMARY KEY ([idBuKreisBez])
)
GO
CREATE TABLE [dbo].[Bundesland] (
    [Bul_Id] int NOT NULL,
    [Bul_Name] nvarchar(50) NULL,
    [dcKey] nvarchar(10) NULL,
    [RowVersion] rowversion NOT NULL,
    PRIMARY KEY ([Bul_Id])
)
GO
CREATE TABLE [dbo].[tAnredeschluessel] (
    [idAnredeSchluessel] int NOT NULL,
    [dbOriginal] smallint NOT NULL DEFAULT (0),
    [dcAdressanrede] nvarchar(100) NULL,
    [dcBriefanrede] nvarchar(100) NULL,
    [RowVersion] rowversion NOT NULL,
    PRIMARY KEY ([idAnredeSchluessel])
)
GO
CREATE TABLE [dbo].[RE_Kategorie] (
    [ID] int NOT NULL,
    [ResID] int NULL,
    [Farbe] int NULL,
    [Bezeichnung] nvarchar(255) NULL,
    PRIMARY KEY ([ID])
)
GO
CREATE TABLE [dbo].[RE_NotizBuchungssatz] (
    [idNotizBuchungssatz] int NOT NULL,
    [Bus_Id] int NOT NULL,
    [idNotizArt] int NOT NULL,
    [Notiz] varchar(255) NULL,
    [Datum] datetime NOT NULL DEFAULT (GETDATE()),
    [Mitarbeiter] int NOT NULL DEFAULT (0),
    [RowVersion] rowversion NOT NULL,
    PRIMARY KEY ([idNotizBuchungssatz])
)
GO
CREATE TABLE [dbo].[Person_Kommunikation] (
    [Km_Id] int NOT NULL,
    [Ps_Id] int NOT NULL,
    [Zt_Id] int NOT NULL DEFAULT (0),
    [Ps_Kom_KanzleiIntern] smallint NULL,
    [dlSteuerbereich] int NULL,
    [RowVersion] rowversion NOT NULL,
    PRIMARY KEY ([Km_Id], [Ps_Id], [Zt_Id])
)
GO
CREATE TABLE [dbo].[KuLief_Zeit] (
    [Pl_Id] int NOT NULL,
    [Zt_Id] int NOT NULL,
    PRIMARY KEY ([Pl_Id], [Zt_Id])
)
GO
-- Installation types (licensed when dbIALizenz is -1) and the templates and subject areas they hold.
CREATE TABLE [dbo].[tInstArt] (
    [idIA] int NOT NULL PRIMARY KEY,
    [dcBezeichnung] nvarchar(100) NULL,
    [dbIALizenz] smallint NOT NULL DEFAULT (0)
)
GO
CREATE TABLE [dbo].[Register] (
    [Reg_Id] int NOT NULL PRIMARY KEY,
    [Reg_Name] nvarchar(100) NULL
)
GO
CREATE TABLE [dbo].[tIADokvorlagen] (
    [fiIA] int NOT NULL,
    [fiDokV] int NOT NULL,
    PRIMARY KEY ([fiIA], [fiDokV])
)
GO
CREATE TABLE [dbo].[tIARegister] (
    [fiIA] int NOT NULL,
    [fiReg] int NOT NULL,
    PRIMARY KEY ([fiIA], [fiReg])
)
GO
CREATE TABLE [dbo].[tFinanzamt_Adresse] (
    [fiFinanzamt] int NOT NULL,
    [diAdrTyp] int NOT NULL,
    [fiAdresse] int NOT NULL DEFAULT (0),
    [RowVersion] rowversion NOT NULL,
    PRIMARY KEY ([diAdrTyp], [fiFinanzamt])
)
GO
CREATE TABLE [dbo].[tGemeinde_Adresse] (
    [fiGemeinde] int NOT NULL,
    [diAdrTyp] int NOT NULL,
    [fiAdresse] int NOT NULL DEFAULT (0),
    [RowVersion] rowversion NOT NULL,
    PRIMARY KEY ([diAdrTyp], [fiGemeinde])
)
GO
CREATE TABLE [dbo].[tOnlineKonto] (
    [idOnlineKonto] int IDENTITY(1, 1) NOT NULL PRIMARY KEY,
    [flIdZeit] int NOT NULL,
    [flIdPs] int NOT NULL,
    [dlKontotyp] int NULL,
    [dcAccount] nvarchar(100) NULL,
    [ddBankkonto] int NULL,
    [dcAbwInhaber] nvarchar(100) NULL,
    [flAdresse] int NULL,
    [dcAnsprechp] nvarchar(100) NULL,
    [dcTelefon] nvarchar(50) NULL,
    [dlTeilnahmeAOC] int NULL,
    [flBankingProvider] int NULL,
    [flBankingKontotyp] int NULL,
    [dcGuid] nvarchar(50) NULL
)
GO
-- The client browser: one row per company and year, rebuilt by SYSp_MandantenBrowser.
CREATE TABLE [dbo].[tMandantenBrowser] (
    [Ps_Id] int NOT NULL,
    [diYear] smallint NOT NULL,
    [Pl_Name] nvarchar(50) NULL,
    [dbCurrentYear] smallint NOT NULL DEFAULT (0),
    PRIMARY KEY ([Ps_Id], [diYear])
)
GO
-- Rebuilds the client browser rows of company @lIDMan from its client periods.
CREATE PROCEDURE [dbo].[SYSp_MandantenBrowser]
    @lIDMan int
AS
BEGIN
    DELETE FROM [dbo].[tMandantenBrowser] WHERE [Ps_Id] = @lIDMan
    INSERT INTO [dbo].[tMandantenBrowser] ([Ps_Id], [diYear], [Pl_Name], [dbCurrentYear])
    SELECT [dbo].[Personalie].[Ps_Id], [dbo].[Mandant_Zeit].[diYear], MAX([dbo].[Personalie].[Pl_Name]), MIN([dbo].[Mandant_Zeit].[dbCurrentYear])
    FROM [dbo].[Mandant_Zeit] INNER JOIN [dbo].[Personalie] ON [dbo].[Mandant_Zeit].[Pl_Id] = [dbo].[Personalie].[Pl_Id]
    WHERE [dbo].[Personalie].[Ps_Id] = @lIDMan
    GROUP BY [dbo].[Personalie].[Ps_Id], [dbo].[Mandant_Zeit].[diYear]
END
GO
