-- Properties (key and value) of a folder structure.
CREATE TABLE [dbo].[REt_DokumentEigenschaft] (
    [REt_DokumentEigenschaft_Id] uniqueidentifier NOT NULL PRIMARY KEY,
    [AS_Id] int NOT NULL,
    [Schluessel] varchar(100) NOT NULL,
    [Wert] nvarchar(max) NULL,
    [RowVersion] rowversion NOT NULL
)
GO
