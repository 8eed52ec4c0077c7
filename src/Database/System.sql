-- Ids handed out by sp10it_get_id: the last id given for each table.
CREATE TABLE [dbo].[SYSt_LastId] (
    [TableName] varchar(128) NOT NULL PRIMARY KEY,
    [LastId] int NOT NULL
)
GO
-- Reserves the next id of a table and returns it in @newId; -1 when none could be reserved.
CREATE PROCEDURE [dbo].[sp10it_get_id]
    @tableName varchar(128),
    @newId int OUTPUT,
    @bStartTrans bit = 0
AS
BEGIN
    SET @newId = -1
    IF EXISTS (SELECT * FROM [dbo].[SYSt_LastId] WHERE [TableName] = @tableName)
        UPDATE [dbo].[SYSt_LastId] SET [LastId] = [LastId] + 1 WHERE [TableName] = @tableName
    ELSE
        INSERT INTO [dbo].[SYSt_LastId] ([TableName], [LastId]) VALUES (@tableName, 1)
    SELECT @newId = [LastId] FROM [dbo].[SYSt_LastId] WHERE [TableName] = @tableName
END
GO
-- The version of the database schema.
CREATE TABLE [dbo].[SYSt_Version] (
    [Major] int NOT NULL,
    [Minor] int NOT NULL,
    [Build] int NOT NULL,
    [Revision] int NOT NULL
)
GO
INSERT INTO [dbo].[SYSt_Version] ([Major], [Minor], [Build], [Revision]) VALUES (1, 0, 0, 0)
GO
-- Users and groups of the access control.
CREATE TABLE [dbo].[SYSt_Principal] (
    [SYSt_Principal_Id] uniqueidentifier NOT NULL PRIMARY KEY,
    [Ps_Id] int NULL,
    [Name] nvarchar(100) NULL,
    [IsGroup] bit NOT NULL DEFAULT (0)
)
GO
CREATE TABLE [dbo].[SYSt_SecurableCategory] (
    [SYSt_SecurableCategory_Id] uniqueidentifier NOT NULL PRIMARY KEY,
    [CategoryName] nvarchar(100) NOT NULL
)
GO
-- The resources rights can be given on, e.g. a document template or a subject area, by their id as a Guid.
CREATE TABLE [dbo].[SYSt_Securable] (
    [SYSt_Securable_Id] uniqueidentifier NOT NULL PRIMARY KEY,
    [ResourceId] uniqueidentifier NOT NULL,
    [SYSt_SecurableCategory_Id] uniqueidentifier NOT NULL
)
GO
-- An int id as the Guid that carries it in its last four bytes.
CREATE FUNCTION [dbo].[SYS_ConvertIntToUniqueidentifier] (@id int)
RETURNS uniqueidentifier
AS
BEGIN
    RETURN CAST(CAST(@id AS binary(16)) AS uniqueidentifier)
END
GO
