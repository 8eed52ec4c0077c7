-- The installation's settings, one value a key; the licence is kept here encrypted.
CREATE TABLE [dbo].[Einstellungen] (
    [Ein_Schluessel] nvarchar(100) NOT NULL PRIMARY KEY,
    [Ein_String] nvarchar(max) NULL
)
GO
-- The readable description of the installed licence, written when a licence is installed.
CREATE TABLE [dbo].[SYSt_LizenzInfo] (
    [Lizenznehmer] nvarchar(255) NULL,
    [Module] nvarchar(max) NULL,
    [Zusatzprodukte] nvarchar(max) NULL,
    [Zusatzauswertungen] nvarchar(max) NULL,
    [Lizenzinhalt] nvarchar(max) NULL,
    [Kundengruppe] nvarchar(255) NULL
)
GO
-- The licence info of the installation: one row, or none while no licence is installed.
CREATE PROCEDURE [dbo].[SYSp_InfoLizenz]
AS
BEGIN
    SELECT TOP 1 [Lizenznehmer], [Module], [Zusatzprodukte], [Zusatzauswertungen], [Lizenzinhalt], [Kundengruppe]
    FROM [dbo].[SYSt_LizenzInfo]
END
GO
-- Subject areas (registers) of the document templates.
CREATE TABLE [dbo].[Register] (
    [Reg_Id] int NOT NULL PRIMARY KEY
)
GO
-- Installation types; dbIALizenz -1 marks a type the installation is licensed for.
CREATE TABLE [dbo].[tInstArt] (
    [idIA] int NOT NULL PRIMARY KEY,
    [dbIALizenz] smallint NOT NULL DEFAULT (0)
)
GO
CREATE TABLE [dbo].[tIARegister] (
    [fiIA] int NOT NULL,
    [fiReg] int NOT NULL,
    PRIMARY KEY ([fiIA], [fiReg])
)
GO
CREATE TABLE [dbo].[tIADokvorlagen] (
    [fiIA] int NOT NULL,
    [fiDokV] int NOT NULL,
    PRIMARY KEY ([fiIA], [fiDokV])
)
GO
CREATE TABLE [dbo].[SYSt_SecurableCategory] (
    [SYSt_SecurableCategory_Id] uniqueidentifier NOT NULL PRIMARY KEY,
    [CategoryName] nvarchar(100) NOT NULL
)
GO
-- A resource under access control; ResourceId is the resource's int key as SYS_ConvertIntToUniqueidentifier gives it.
CREATE TABLE [dbo].[SYSt_Securable] (
    [SYSt_Securable_Id] uniqueidentifier NOT NULL PRIMARY KEY,
    [ResourceId] uniqueidentifier NOT NULL,
    [SYSt_SecurableCategory_Id] uniqueidentifier NOT NULL
)
GO
-- An int key as a uniqueidentifier: its decimal digits, zero-padded, in the last group.
CREATE FUNCTION [dbo].[SYS_ConvertIntToUniqueidentifier] (@value int)
RETURNS uniqueidentifier
AS
BEGIN
    RETURN CAST('00000000-0000-0000-0000-' + RIGHT('000000000000' + CAST(@value AS varchar(12)), 12) AS uniqueidentifier)
END
GO
