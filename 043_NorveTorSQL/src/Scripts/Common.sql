-- What every application database (CreateApplicationDatabase) carries beside [Upgrade].[Sentry]:
-- its version and type, read and written by Connection.GetVersion/SetVersion and
-- GetDatabaseType/MarkAsCorrupted. Both are kept as the database's extended properties, where
-- SetVersionForUpdater keeps the versions below 0.0.0.0003.
CREATE SCHEMA [Common]
GO
CREATE FUNCTION [Common].[GetDatabaseVersion]() RETURNS nvarchar(128) AS
BEGIN
    RETURN ISNULL((SELECT CAST([value] AS nvarchar(128)) FROM [sys].[fn_listextendedproperty](N'Sage.Database.Version', NULL, NULL, NULL, NULL, NULL, NULL)), N'0.0.0.0')
END
GO
CREATE PROCEDURE [Common].[SetDatabaseVersion] @version nvarchar(128) AS
IF EXISTS (SELECT * FROM [sys].[fn_listextendedproperty](N'Sage.Database.Version', NULL, NULL, NULL, NULL, NULL, NULL))
    EXEC [sys].[sp_updateextendedproperty] N'Sage.Database.Version', @version
ELSE
    EXEC [sys].[sp_addextendedproperty] N'Sage.Database.Version', @version
GO
CREATE FUNCTION [Common].[GetDatabaseType]() RETURNS nvarchar(128) AS
BEGIN
    RETURN (SELECT CAST([value] AS nvarchar(128)) FROM [sys].[fn_listextendedproperty](N'Sage.Common.Type', NULL, NULL, NULL, NULL, NULL, NULL))
END
GO
CREATE PROCEDURE [Common].[SetDatabaseType] @Type nvarchar(128) AS
IF EXISTS (SELECT * FROM [sys].[fn_listextendedproperty](N'Sage.Common.Type', NULL, NULL, NULL, NULL, NULL, NULL))
    EXEC [sys].[sp_updateextendedproperty] N'Sage.Common.Type', @Type
ELSE
    EXEC [sys].[sp_addextendedproperty] N'Sage.Common.Type', @Type
GO
-- When the database was last backed up and last maintained (Connection.GetLastBackup/SetLastBackup and
-- GetLastMaintenance/SetLastMaintenance), kept as extended properties like the version; NULL when never.
CREATE FUNCTION [Common].[GetLastBackup]() RETURNS datetime AS
BEGIN
    RETURN (SELECT CONVERT(datetime, CAST([value] AS nvarchar(30)), 126) FROM [sys].[fn_listextendedproperty](N'Sage.Database.LastBackup', NULL, NULL, NULL, NULL, NULL, NULL))
END
GO
CREATE PROCEDURE [Common].[SetLastBackup] @value datetime AS
DECLARE @text nvarchar(30) = CONVERT(nvarchar(30), @value, 126)
IF EXISTS (SELECT * FROM [sys].[fn_listextendedproperty](N'Sage.Database.LastBackup', NULL, NULL, NULL, NULL, NULL, NULL))
    EXEC [sys].[sp_dropextendedproperty] N'Sage.Database.LastBackup'
IF @value IS NOT NULL
    EXEC [sys].[sp_addextendedproperty] N'Sage.Database.LastBackup', @text
GO
CREATE FUNCTION [Common].[GetLastMaintenance]() RETURNS datetime AS
BEGIN
    RETURN (SELECT CONVERT(datetime, CAST([value] AS nvarchar(30)), 126) FROM [sys].[fn_listextendedproperty](N'Sage.Database.LastMaintenance', NULL, NULL, NULL, NULL, NULL, NULL))
END
GO
CREATE PROCEDURE [Common].[SetLastMaintenance] @value datetime AS
DECLARE @text nvarchar(30) = CONVERT(nvarchar(30), @value, 126)
IF EXISTS (SELECT * FROM [sys].[fn_listextendedproperty](N'Sage.Database.LastMaintenance', NULL, NULL, NULL, NULL, NULL, NULL))
    EXEC [sys].[sp_dropextendedproperty] N'Sage.Database.LastMaintenance'
IF @value IS NOT NULL
    EXEC [sys].[sp_addextendedproperty] N'Sage.Database.LastMaintenance', @text
GO
-- The other programs connected to this database (Database.GetActiveUsers): login, machine, program, process and
-- when it signed in. Connections of the calling process (@ProcessId) are not counted.
CREATE PROCEDURE [Common].[GetActiveUsers] @ProcessId bigint AS
SELECT [login_name], ISNULL([host_name], N''), ISNULL([program_name], N''), CAST(ISNULL([host_process_id], 0) AS bigint), [login_time]
FROM [sys].[dm_exec_sessions]
WHERE [database_id] = DB_ID() AND ISNULL([host_process_id], 0) <> @ProcessId
ORDER BY [login_time]
GO
-- Nightly maintenance (Database.RunDatabaseMaintenance): the statistics of every table are brought up to date.
CREATE PROCEDURE [Common].[MaintainDatabase] AS
DECLARE @table nvarchar(300) = (SELECT MIN(QUOTENAME([s].[name]) + N'.' + QUOTENAME([t].[name])) FROM [sys].[tables] [t] JOIN [sys].[schemas] [s] ON [s].[schema_id] = [t].[schema_id])
WHILE @table IS NOT NULL
BEGIN
    EXEC (N'UPDATE STATISTICS ' + @table)
    SET @table = (SELECT MIN(QUOTENAME([s].[name]) + N'.' + QUOTENAME([t].[name])) FROM [sys].[tables] [t] JOIN [sys].[schemas] [s] ON [s].[schema_id] = [t].[schema_id]
                  WHERE QUOTENAME([s].[name]) + N'.' + QUOTENAME([t].[name]) > @table)
END
GO
-- How many days of record history the nightly run keeps (Database.GetAuditRetentionDays/SetAuditRetentionDays),
-- kept as an extended property. The default of 365 days is guessed: no file holds it.
CREATE FUNCTION [Common].[GetAuditRetentionDays]() RETURNS int AS
BEGIN
    RETURN ISNULL((SELECT CAST(CAST([value] AS nvarchar(30)) AS int) FROM [sys].[fn_listextendedproperty](N'Sage.Database.AuditRetentionDays', NULL, NULL, NULL, NULL, NULL, NULL)), 365)
END
GO
CREATE PROCEDURE [Common].[SetAuditRetentionDays] @value int AS
DECLARE @text nvarchar(30) = CAST(@value AS nvarchar(30))
IF EXISTS (SELECT * FROM [sys].[fn_listextendedproperty](N'Sage.Database.AuditRetentionDays', NULL, NULL, NULL, NULL, NULL, NULL))
    EXEC [sys].[sp_updateextendedproperty] N'Sage.Database.AuditRetentionDays', @text
ELSE
    EXEC [sys].[sp_addextendedproperty] N'Sage.Database.AuditRetentionDays', @text
GO
-- Removes record history older than the retention from the history tables of a schema ([dbo] keeps its history
-- in [dbo_Audit]): the rows whose [_Date] (UTC) lies more than @retentionDays days back.
CREATE PROCEDURE [Common].[FlushAuditTables] @schema nvarchar(128), @retentionDays int AS
DECLARE @before datetime = DATEADD(day, -@retentionDays, GETUTCDATE()), @sql nvarchar(max)
DECLARE @table nvarchar(300) = (SELECT MIN(QUOTENAME([name])) FROM [sys].[tables] WHERE [schema_id] = SCHEMA_ID(@schema + N'_Audit'))
WHILE @table IS NOT NULL
BEGIN
    SET @sql = N'DELETE FROM ' + QUOTENAME(@schema + N'_Audit') + N'.' + @table + N' WHERE [_Date] < @before'
    EXEC [sys].[sp_executesql] @sql, N'@before datetime', @before
    SET @table = (SELECT MIN(QUOTENAME([name])) FROM [sys].[tables] WHERE [schema_id] = SCHEMA_ID(@schema + N'_Audit') AND QUOTENAME([name]) > @table)
END
GO
-- Locks held for the life of an open transaction (NorveTor.SQL.Mutex): Mutex_Acquire adds the row
-- inside the holder's transaction, so a second holder of the name waits until the first ends, and
-- returns it in the column order Mutex.Read takes. A new Mutex comes with an empty id; it gets one here.
CREATE TABLE [Common].[Mutex] (
    [_Id] uniqueidentifier NOT NULL,
    [_RowVersion] rowversion NOT NULL DEFAULT (0x0000000000000001),
    [Name] nvarchar(256) NOT NULL,
    [Description] nvarchar(max) NULL,
    [Host] nvarchar(128) NOT NULL DEFAULT (HOST_NAME()),
    [User] nvarchar(128) NOT NULL DEFAULT (SUSER_SNAME()),
    [Application] nvarchar(128) NOT NULL DEFAULT (APP_NAME()),
    [Connection] bigint NOT NULL,
    [Process] bigint NOT NULL
)
GO
CREATE UNIQUE INDEX [UIX:Common.Mutex.Name] ON [Common].[Mutex] ([Name])
GO
CREATE PROCEDURE [Common].[Mutex_Acquire] @_Id uniqueidentifier, @Name nvarchar(256), @Description nvarchar(max), @ProcessId bigint AS
IF @_Id IS NULL OR @_Id = '00000000-0000-0000-0000-000000000000' SET @_Id = NEWID()
INSERT INTO [Common].[Mutex] ([_Id], [Name], [Description], [Connection], [Process]) VALUES (@_Id, @Name, @Description, @@SPID, @ProcessId)
SELECT [_Id], [_RowVersion], [Name], [Description], [Host], [User], [Application], [Connection], [Process] FROM [Common].[Mutex] WHERE [_Id] = @_Id
GO
