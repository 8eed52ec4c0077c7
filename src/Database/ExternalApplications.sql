-- External programs started from a file; Ps_Id NULL: shared by all employees.
CREATE TABLE [dbo].[tAkteProgramm] (
    [idAkteProgramm] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [Title] varchar(50) NOT NULL,
    [Executable] varchar(255) NOT NULL,
    [Arguments] varchar(255) NULL,
    [Ps_Id] int NULL,
    [Mittype] int NOT NULL DEFAULT (0),
    [Original] smallint NOT NULL DEFAULT (0),
    [ProgKey] int NOT NULL DEFAULT (0),
    [dlGroup] int NOT NULL DEFAULT (0),
    [dlCheck] int NOT NULL DEFAULT (0)
)
GO
