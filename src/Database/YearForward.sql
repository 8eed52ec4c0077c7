-- Year forward: the tables it copies into the next year, and its procedures.
CREATE TABLE [dbo].[Person_Finanzamt] (
    [Ps_Id] int NOT NULL,
    [Zt_Id] int NOT NULL,
    [flFinanzamt] int NOT NULL,
    [dcSteuernummer] nvarchar(20) NULL,
    PRIMARY KEY ([Ps_Id], [Zt_Id], [flFinanzamt])
)
GO
CREATE TABLE [dbo].[Person_Gemeinde] (
    [PG_Id] int NOT NULL PRIMARY KEY,
    [Ps_Id] int NOT NULL,
    [Zt_Id] int NOT NULL,
    [flGemeinde] int NOT NULL
)
GO
-- A municipality's share (apportionment) of a person's trade tax, with the four prepayments.
CREATE TABLE [dbo].[Zerlegung] (
    [ZL_Id] int NOT NULL PRIMARY KEY,
    [PG_Id] int NOT NULL,
    [ZL_Kriterium] float NULL,
    [ZL_VZ_1] float NULL,
    [ZL_VZ_2] float NULL,
    [ZL_VZ_3] float NULL,
    [ZL_VZ_4] float NULL
)
GO
-- Account assignments of a group company (Parent) to its subsidiaries, per period of the parent.
CREATE TABLE [dbo].[tKontenzuordnung] (
    [idKontenzuordnung] int IDENTITY(1, 1) NOT NULL PRIMARY KEY,
    [Parent] int NULL,
    [ParentWJTyp] int NULL,
    [ParentZeitraumVon] datetime NULL,
    [ParentZeitraumBis] datetime NULL,
    [ParentKrKz] int NULL,
    [ParentSachKtoVon] int NULL,
    [ParentSachKtoBis] int NULL,
    [ParentDebitorVon] int NULL,
    [ParentDebitorBis] int NULL,
    [ParentKreditorVon] int NULL,
    [ParentKreditorBis] int NULL,
    [ParentBasis] int NULL,
    [ParentKonten] nvarchar(max) NULL,
    [Subsidiary] int NULL,
    [SubsidiaryWJTyp] int NULL,
    [SubsidiaryZeitraumVon] datetime NULL,
    [SubsidiaryZeitraumBis] datetime NULL,
    [SubsidiaryKrKz] int NULL,
    [SubsidiarySachKtoVon] int NULL,
    [SubsidiarySachKtoBis] int NULL,
    [SubsidiaryDebitorVon] int NULL,
    [SubsidiaryDebitorBis] int NULL,
    [SubsidiaryKreditorVon] int NULL,
    [SubsidiaryKreditorBis] int NULL,
    [SubsidiaryBasis] int NULL,
    [SubsidiaryKonten] nvarchar(max) NULL,
    [KzVortrag] smallint NULL,
    [CreatedMitarbeiter] int NULL,
    [CreatedDate] datetime NULL,
    [UpdatedMitarbeiter] int NULL,
    [UpdatedDate] datetime NULL
)
GO
-- References from financial accounting accounts to cost accounting (KER) accounts, per fiscal year.
CREATE TABLE [dbo].[RE_KER_Verweise] (
    [idKERVerweis] int IDENTITY(1, 1) NOT NULL PRIMARY KEY,
    [WJ_Id] int NOT NULL,
    [KtoNrFiBu] int NULL,
    [MarkeFiBu] nvarchar(20) NULL,
    [StandortFibu] nvarchar(20) NULL,
    [KstFiBu] nvarchar(20) NULL,
    [AbsatzkanalFiBu] nvarchar(20) NULL,
    [ProduktFiBu] nvarchar(20) NULL,
    [AntriebsartFiBu] nvarchar(20) NULL,
    [KtoNrKer] int NULL,
    [MarkeKer] nvarchar(20) NULL,
    [StandortKer] nvarchar(20) NULL,
    [KstKer] nvarchar(20) NULL,
    [AbsatzkanalKer] nvarchar(20) NULL,
    [ProduktKer] nvarchar(20) NULL,
    [AntriebsartKer] nvarchar(20) NULL,
    [VZDrehen] smallint NULL
)
GO
-- A company year's diYear is the calendar year of its period, kept by the database.
CREATE TRIGGER [dbo].[trMandant_ZeitYear] ON [dbo].[Mandant_Zeit] AFTER INSERT, UPDATE
AS
BEGIN
    UPDATE [dbo].[Mandant_Zeit] SET [diYear] = (SELECT YEAR([Zt_Von]) FROM [dbo].[Zeitraum] WHERE [Zeitraum].[Zt_Id] = [Mandant_Zeit].[Zt_Id])
    WHERE EXISTS (SELECT * FROM inserted WHERE inserted.[Pl_Id] = [Mandant_Zeit].[Pl_Id] AND inserted.[Zt_Id] = [Mandant_Zeit].[Zt_Id])
        AND EXISTS (SELECT * FROM [dbo].[Zeitraum] WHERE [Zeitraum].[Zt_Id] = [Mandant_Zeit].[Zt_Id] AND [Zt_Von] IS NOT NULL)
END
GO
-- Numbers the file-structure nodes of company file @idCompany 1, 2, ... under each parent (per
-- period for the top nodes), keeping their order by the stored sort number.
CREATE PROCEDURE [dbo].[SYS_pUpdateDocumentStructureSortIndex]
    @idCompany int
AS
BEGIN
    DECLARE @sort table ([AS_Id] int, [AS_SortNr] int)
    INSERT INTO @sort ([AS_Id], [AS_SortNr])
    SELECT s.[AS_Id], (SELECT COUNT(*) FROM [dbo].[Aktenstruktur] o
        WHERE o.[Akt_Id] = s.[Akt_Id] AND ISNULL(o.[AS_ParentId], 0) = ISNULL(s.[AS_ParentId], 0) AND ISNULL(o.[Zt_Id], 0) = ISNULL(s.[Zt_Id], 0)
            AND (o.[AS_SortNr] < s.[AS_SortNr] OR (o.[AS_SortNr] = s.[AS_SortNr] AND o.[AS_Id] <= s.[AS_Id])))
    FROM [dbo].[Aktenstruktur] s WHERE s.[Akt_Id] = @idCompany
    UPDATE [dbo].[Aktenstruktur] SET [AS_SortNr] = (SELECT n.[AS_SortNr] FROM @sort n WHERE n.[AS_Id] = [Aktenstruktur].[AS_Id])
    WHERE [Akt_Id] = @idCompany
END
GO
-- In company file @idCompany's structure of year @Jahr, a document whose template has a QA type
-- (diDokTyp) but no level (diAEDokumentstufe 0) is set inactive (DI_Status -1) when an older
-- document of the same template there has the same contents, so one instance stays active.
CREATE PROCEDURE [dbo].[SYS_pCheckSingleInstanceDokumente]
    @idCompany int,
    @Jahr int
AS
BEGIN
    UPDATE [dbo].[DokumentInfo] SET [DI_Status] = -1
    WHERE [DI_Id] IN (SELECT s.[DI_Id] FROM [dbo].[Aktenstruktur] s INNER JOIN [dbo].[Zeitraum] z ON z.[Zt_Id] = s.[Zt_Id]
            WHERE s.[Akt_Id] = @idCompany AND YEAR(z.[Zt_Von]) = @Jahr)
        AND EXISTS (SELECT * FROM [dbo].[Dokumentvorlagen] v
            WHERE v.[DokV_Id] = [DokumentInfo].[DokV_ID] AND ISNULL(v.[diDokTyp], 0) <> 0 AND v.[diAEDokumentstufe] = 0)
        AND EXISTS (SELECT * FROM [dbo].[DokumentInfo] d INNER JOIN [dbo].[Aktenstruktur] s ON s.[DI_Id] = d.[DI_Id] INNER JOIN [dbo].[Zeitraum] z ON z.[Zt_Id] = s.[Zt_Id]
            WHERE s.[Akt_Id] = @idCompany AND YEAR(z.[Zt_Von]) = @Jahr AND d.[DokV_ID] = [DokumentInfo].[DokV_ID] AND d.[DI_Id] < [DokumentInfo].[DI_Id]
                AND CAST(d.[DI_DocInfo] AS nvarchar(max)) = CAST([DokumentInfo].[DI_DocInfo] AS nvarchar(max)))
END
GO
