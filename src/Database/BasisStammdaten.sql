-- Master data: tax offices, municipalities, legal forms, and the employee periods of the users.
CREATE TABLE [dbo].[tFinanzamt] (
    [IdFinanzamt] int NOT NULL,
    [flFinanzbezirk] int NOT NULL DEFAULT (0),
    [dcBezeichnung] nvarchar(100) NULL,
    [dcKurzbezeichnung] nvarchar(50) NULL,
    [flMitarbeiter] int NULL,
    [ddDatum] datetime NULL,
    [dcNummer] nvarchar(10) NULL,
    [dcOeffnungszeit] nvarchar(255) NULL,
    [flAnredeschluessel] int NULL,
    [dcBriefanrede] varchar(255) NULL,
    [dcAdressanrede] varchar(255) NULL,
    [RowVersion] rowversion NOT NULL,
    PRIMARY KEY ([IdFinanzamt])
)
GO
CREATE TABLE [dbo].[tGemeinde] (
    [IdGemeinde] int NOT NULL,
    [dlNummer] int NOT NULL DEFAULT (0),
    [dcBezeichnung] nvarchar(100) NULL,
    [dcKurzbezeichnung] nvarchar(50) NULL,
    [flTyp] int NULL,
    [flMitarbeiter] int NULL,
    [ddDatum] datetime NULL,
    [flAnredeschluessel] int NULL,
    [dcBriefanrede] varchar(255) NULL,
    [dcAdressanrede] varchar(255) NULL,
    [RowVersion] rowversion NOT NULL,
    PRIMARY KEY ([IdGemeinde])
)
GO
CREATE TABLE [dbo].[tRechtsform] (
    [idRechtsform] int NOT NULL,
    [dcName] nvarchar(100) NULL,
    [dbUserDefined] smallint NOT NULL DEFAULT (0),
    [flInland] int NULL,
    [dlGroup] int NULL,
    [dbGewinnerm43] smallint NOT NULL DEFAULT (0),
    [dlElster] int NULL,
    [RowVersion] rowversion NOT NULL,
    PRIMARY KEY ([idRechtsform])
)
GO
CREATE TABLE [dbo].[Mitarbeiter_Zeit] (
    [Pl_Id] int NOT NULL,
    [Zt_Id] int NOT NULL,
    PRIMARY KEY ([Pl_Id], [Zt_Id])
)
GO
