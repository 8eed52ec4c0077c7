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
