-- The product's database on a real SQL Server: its tables and the procedures that
-- CommonLayer.Connection.SqlText does not create (with those it only ALTERs, so that its ALTERs take).
-- Run this on an empty database, then `new CommonLayer.Connection().SqlText()`.
-- The SQL Server stand-in, stubs/sqlserver/schema.sql, holds the same in MariaDB's dialect.

CREATE TABLE [dbo].[Users] (
	[ID] int NOT NULL IDENTITY(1, 1) PRIMARY KEY,
	[Name] nvarchar(20) NULL,
	[Password] nvarchar(50) NULL,
	[Access] nvarchar(50) NULL,
	[UserType] int NULL,
	[State] int NULL,
	[IsPasswordCoded] bit NOT NULL DEFAULT(1)
)
GO
CREATE TABLE [dbo].[Access] (
	[UserID] int NULL,
	[key] nvarchar(50) NULL,
	[Access] bit NULL,
	[tag] nvarchar(50) NULL
)
GO
CREATE TABLE [dbo].[Guard] (
	[GuardID] int NOT NULL IDENTITY(1, 1) PRIMARY KEY,
	[Name] nvarchar(50) NULL,
	[Flag] bit NOT NULL DEFAULT(0),
	[Family] nvarchar(50) NULL
)
GO
CREATE TABLE [dbo].[Device] (
	[ID] int NOT NULL IDENTITY(1, 1) PRIMARY KEY,
	[Name] nvarchar(50) NULL,
	[Flag] int NULL,
	[DeviceType] int DEFAULT((0))
)
GO
CREATE TABLE [dbo].[Location] (
	[ID] char(8) NULL,
	[Name] nvarchar(50) NULL,
	[Node] int NULL,
	[Active] bit NULL,
	[Flag] bit NULL
)
GO
CREATE TABLE [dbo].[rules] (
	[ID] int NOT NULL IDENTITY(1, 1) PRIMARY KEY,
	[GuardID] int NULL,
	[CardID] char(8) NULL,
	[SDate] char(10) NULL,
	[EDate] char(10) NULL
)
GO
CREATE TABLE [dbo].[Shift] (
	[ID] int NOT NULL PRIMARY KEY,
	[Name] nvarchar(50) NULL
)
GO
CREATE TABLE [dbo].[Shift_Detail] (
	[ID] int NOT NULL IDENTITY(1, 1) PRIMARY KEY,
	[ShiftID] int NULL,
	[LocID] int NULL,
	[BTime] char(5) NULL,
	[ETime] char(5) NULL,
	[MinInterval] int NULL,
	[MaxInterval] int NULL
)
GO
CREATE TABLE [dbo].[Calender] (
	[ID] int NOT NULL IDENTITY(1, 1) PRIMARY KEY,
	[GuardID] int NULL,
	[Date] nvarchar(10) NULL,
	[ShiftID] int NULL,
	[Shift2ID] int NULL,
	[Shift3ID] int NULL
)
GO
CREATE TABLE [dbo].[Information] (
	[ID] int NOT NULL IDENTITY(1, 1),
	[CartID] char(8) NULL,
	[DDate] char(10) NULL,
	[TTime] char(5) NULL,
	[DeviceName] nvarchar(50) NULL,
	[GuardID] int NULL,
	[LocationName] nvarchar(50) NULL,
	[FlagG] bit NULL,
	[FlagD] bit NULL,
	[FlagL] bit NULL,
	[Flag] bit NULL,
	[SerialNumber] nvarchar(6) NULL
)
GO
CREATE TABLE [dbo].[DumpTemp] (
	[ID] int NOT NULL IDENTITY(1, 1) PRIMARY KEY,
	[CartID] char(8) NULL,
	[DDate] char(10) NULL,
	[TTime] char(5) NULL,
	[DeviceName] nvarchar(50) NULL,
	[GuardID] int NULL,
	[LocationName] nvarchar(50) NULL,
	[FlagG] bit NULL,
	[FlagD] bit NULL,
	[FlagL] bit NULL,
	[Flag] bit NULL,
	[SerialNumber] nvarchar(6) NULL
)
GO
CREATE TABLE [dbo].[Variance] (
	[ID] int NOT NULL IDENTITY(1, 1) PRIMARY KEY,
	[GuardID] int NULL,
	[ShiftID] int NULL,
	[LocID] int NULL,
	[TTime] char(5) NULL,
	[Variance] int NULL,
	[CountVariance] int NULL,
	[CountSookhte] int NULL,
	[Sum] int NULL,
	[DDate] char(10) NULL
)
GO
INSERT INTO Users (Name, Password, Access, UserType, State, IsPasswordCoded) VALUES ('Admin', 'MTQ4OTE=', '111', '0', '0', 'True')
GO

-- Users (job 3)

CREATE PROCEDURE [dbo].[Users_Insert]
	(@Name nvarchar(20), @Password nvarchar(50), @Access nvarchar(50), @UserType int, @State int)
AS
INSERT INTO Users (Name, Password, Access, UserType, State) VALUES (@Name, @Password, @Access, @UserType, @State)
GO
CREATE PROCEDURE [dbo].[Users_Update]
	(@Name nvarchar(20), @Password nvarchar(50), @Access nvarchar(50), @UserType int, @ID int, @State int)
AS
UPDATE Users SET Name = @Name, Password = @Password, Access = @Access, UserType = @UserType, State = @State
WHERE ID = @ID
GO
CREATE PROCEDURE [dbo].[Users_Delete] (@ID int)
AS
DELETE FROM Users WHERE ID = @ID
GO
CREATE PROCEDURE [dbo].[Users_Update_Pwd] (@Password nvarchar(100), @Name nvarchar(20))
AS
UPDATE Users SET Password = @Password WHERE [Name] = @Name
GO

-- Access rights (job 4)

CREATE PROCEDURE [dbo].[Access_Insert] (@UserID int, @key nvarchar(50), @Access bit, @tag nvarchar(50))
AS
INSERT INTO Access (UserID, [key], Access, tag) VALUES (@UserID, @key, @Access, @tag)
GO
CREATE PROCEDURE [dbo].[Access_Delete] (@UserID int)
AS
DELETE FROM Access WHERE UserID = @UserID
GO
CREATE PROCEDURE [dbo].[Access_Display] (@UserID int)
AS
SELECT * FROM Access WHERE UserID = @UserID
GO

-- Devices: Connection.SqlText ALTERs this one.

CREATE PROCEDURE [dbo].[Device_Insert] (@Name nvarchar(30), @Flag int)
AS
INSERT INTO Device (Name, Flag) VALUES (@Name, @Flag)
GO

-- Locations, guard card rules and project rules (jobs 6, 7, 8)

-- Shifts, shift details, the guard calendar and the calendar report (jobs 9, 10, 16)

-- Patrol records, the import of device records, invalid records and variance (jobs 11 to 14)

-- The main patrol report and the rule and guard reports (jobs 15, 17)

CREATE PROCEDURE [dbo].[rptmain_Display]
	(@fromdate char(10), @todate char(10), @midfromdate char(10), @midtodate char(10),
	 @btime nvarchar(10), @etime nvarchar(10), @isNormalTime int)
AS
if(@isNormalTime = 0)
	SELECT i.*, g.Name AS gName, g.Family, g.name+' '+g.family as Name1, l.ID AS lID, d.ID AS dID, l.Active
	FROM dbo.Information AS i LEFT OUTER JOIN dbo.Guard AS g ON i.GuardID = g.GuardID
		LEFT OUTER JOIN dbo.Device AS d ON i.DeviceName = d.Name
		LEFT OUTER JOIN dbo.Location AS l ON i.LocationName = l.Name
	WHERE ((i.DDate=@fromdate AND i.TTime>=@btime and i.TTime <= '23:59')
		OR (@midfromdate = '' and (i.DDate>=@midfromdate AND i.DDate<=@midtodate))
		OR (i.DDate=@todate AND i.TTime>='00:00' and i.TTime <= @etime))
		and (l.Active=1)
		and i.flagg= 0 and i.flagd= 0 and i.flagl= 0 and i.GuardID is not null and i.LocationName <> ''
else
	SELECT i.*, g.Name AS gName, g.Family, g.name+' '+g.family as Name1, l.ID AS lID, d.ID AS dID, l.Active
	FROM dbo.Information AS i LEFT OUTER JOIN dbo.Guard AS g ON i.GuardID = g.GuardID
		LEFT OUTER JOIN dbo.Device AS d ON i.DeviceName = d.Name
		LEFT OUTER JOIN dbo.Location AS l ON i.LocationName = l.Name
	WHERE i.DDate>=@fromdate and i.DDate<=@todate and i.TTime>=@btime and i.TTime<=@etime
		and (l.Active=1)
		and i.flagg= 0 and i.flagd= 0 and i.flagl= 0 and i.GuardID is not null and i.LocationName <> ''
GO
CREATE PROCEDURE [dbo].[rptInformation_UpdateFlag1] (@flagg bit, @flagd bit, @flagl bit)
AS
UPDATE Information SET FlagG = @flagg, FlagD = @flagd, FlagL = @flagl
GO
CREATE PROCEDURE [dbo].[rptInformation_UpdateFlagg] (@flagg bit)
AS
UPDATE Information SET FlagG = @flagg
GO
CREATE PROCEDURE [dbo].[rptInformation_UpdateFlagD] (@flagD bit)
AS
UPDATE Information SET FlagD = @flagD
GO
CREATE PROCEDURE [dbo].[rptInformation_UpdateFlagL] (@flagL bit)
AS
UPDATE Information SET FlagL = @flagL
GO
CREATE PROCEDURE [dbo].[rptInformation_UpdateFlagGuard] (@flag bit, @GuardId int)
AS
UPDATE Information SET FlagG = @flag WHERE GuardID = @GuardId
GO
CREATE PROCEDURE [dbo].[rptInformation_UpdateFlagLocation] (@flag bit, @LocId char(8))
AS
UPDATE Information SET FlagL = @flag
WHERE LocationName IN (SELECT Name FROM Location WHERE ID = @LocId)
GO
CREATE PROCEDURE [dbo].[rptInformation_UpdateFlagDevice] (@flag bit, @Device nvarchar(50))
AS
UPDATE Information SET FlagD = @flag WHERE DeviceName = @Device
GO
CREATE PROCEDURE [dbo].[Location_displayflag] (@flag bit)
AS
SELECT * FROM Location WHERE Flag = @flag ORDER BY Node
GO
CREATE PROCEDURE [dbo].[rptRule_UpdateFlag] (@flag bit)
AS
UPDATE Guard SET Flag = @flag
GO
CREATE PROCEDURE [dbo].[rptRule_UpdateFlagGuard] (@Flag bit, @GuardID int)
AS
UPDATE Guard SET Flag = @Flag WHERE GuardID = @GuardID
GO
CREATE PROCEDURE [dbo].[rptRule_DisplayGuard]
AS
SELECT GuardID, Name, Family, Name + ' ' + Family AS Name1, Flag FROM Guard ORDER BY GuardID
GO
CREATE PROCEDURE [dbo].[rptRule_Insert] (@fromdate char(10), @untildate char(10))
AS
SELECT r.ID, r.GuardID, r.CardID, r.SDate, r.EDate, g.Name, g.Family, g.Name + ' ' + g.Family AS Name1
FROM rules AS r INNER JOIN Guard AS g ON r.GuardID = g.GuardID
WHERE g.Flag = 1 AND r.SDate <= @untildate AND r.EDate >= @fromdate
ORDER BY r.GuardID, r.SDate
GO
CREATE PROCEDURE [dbo].[rptGuard_Insert] (@flag bit)
AS
SELECT GuardID, Name, Family, Name + ' ' + Family AS Name1 FROM Guard WHERE Flag = @flag ORDER BY GuardID
GO
