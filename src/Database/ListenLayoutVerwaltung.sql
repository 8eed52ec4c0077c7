-- Stored list layouts; SYSt_Principal_Id NULL: a layout for everyone.
CREATE TABLE [dbo].[SYSt_ListenLayoutVerwaltung] (
    [SYSt_ListenLayoutVerwaltung_Id] uniqueidentifier NOT NULL PRIMARY KEY,
    [AS_Id] int NULL,
    [DokV_Id] int NOT NULL,
    [ErstelltDurch] uniqueidentifier NOT NULL,
    [BearbeitetDurch] uniqueidentifier NULL,
    [SYSt_Principal_Id] uniqueidentifier NULL,
    [Titel] varchar(100) NOT NULL,
    [ErstelltAm] datetime NOT NULL,
    [BearbeitetAm] datetime NULL,
    [Einstellungen] nvarchar(max) NOT NULL,
    [RowVersion] rowversion NOT NULL
)
GO
