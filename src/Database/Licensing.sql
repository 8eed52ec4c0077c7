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
