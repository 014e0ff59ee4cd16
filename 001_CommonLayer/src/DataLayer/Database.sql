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
-- Location.ID is the card number of the location's tag; Location.Node its place in the checkpoint tree,
-- in digits that begin with its parent's digits. The parent of a node is the location whose Node is the
-- longest proper prefix of it; node 0 is the root.

CREATE FUNCTION [dbo].[Location_ParentNode] (@Node int) RETURNS int
AS
BEGIN
	RETURN ISNULL((SELECT TOP 1 p.Node FROM Location p
		WHERE LEN(CAST(p.Node AS varchar(20))) < LEN(CAST(@Node AS varchar(20)))
		AND CAST(@Node AS varchar(20)) LIKE CAST(p.Node AS varchar(20)) + '%'
		ORDER BY LEN(CAST(p.Node AS varchar(20))) DESC), 0)
END
GO
CREATE PROCEDURE [dbo].[Location_Insert] (@Name nvarchar(50), @ID char(8), @Node int, @Active bit)
AS
INSERT INTO Location (ID, Name, Node, Active, Flag) VALUES (@ID, @Name, @Node, @Active, 0)
GO
CREATE PROCEDURE [dbo].[Location_Update] (@ID char(8), @Name nvarchar(50), @Active bit, @Old_ID char(8))
AS
UPDATE Location SET ID = @ID, Name = @Name, Active = @Active WHERE ID = @Old_ID
GO
CREATE PROCEDURE [dbo].[Location_Delete] (@Node int)
AS
DELETE FROM Location WHERE Node = @Node
GO
CREATE PROCEDURE [dbo].[Location_Display]
AS
SELECT * FROM Location ORDER BY Node
GO
CREATE PROCEDURE [dbo].[Location_Node] (@Node int)
AS
SELECT * FROM Location WHERE Node <> @Node AND dbo.Location_ParentNode(Node) = @Node ORDER BY Node
GO
CREATE PROCEDURE [dbo].[location_NodeParent] (@Node int)
AS
SELECT * FROM Location WHERE Node = dbo.Location_ParentNode(@Node)
GO
CREATE PROCEDURE [dbo].[Location_maxnode0] (@Node int)
AS
SELECT ISNULL(MAX(Node), 0) AS MaxNode FROM Location WHERE Node <> @Node AND dbo.Location_ParentNode(Node) = @Node
GO
CREATE PROCEDURE [dbo].[Location_Len] (@Len int, @Name nvarchar(50))
AS
SELECT * FROM Location WHERE LEN(CAST(Node AS varchar(20))) = @Len AND Name LIKE '%' + ISNULL(@Name, '') + '%' ORDER BY Node
GO
CREATE PROCEDURE [dbo].[Location_SubLen] (@Node int, @Name nvarchar(50))
AS
SELECT * FROM Location
WHERE CAST(Node AS varchar(20)) LIKE CAST(@Node AS varchar(20)) + '%' AND Name LIKE '%' + ISNULL(@Name, '') + '%'
ORDER BY Node
GO
CREATE PROCEDURE [dbo].[Location_ID] (@ID char(8), @OldID char(8))
AS
SELECT * FROM Location WHERE ID = @ID AND ID <> @OldID
GO
CREATE PROCEDURE [dbo].[Location_ID1] (@ID char(8))
AS
SELECT * FROM Location WHERE ID = @ID
GO
CREATE PROCEDURE [dbo].[Location_PrjRules] (@CardID char(8))
AS
SELECT * FROM prjRules WHERE CardID = @CardID
GO
CREATE PROCEDURE [dbo].[Location_flag] (@flag bit, @Node int)
AS
UPDATE Location SET Flag = @flag WHERE Node = @Node
GO
CREATE PROCEDURE [dbo].[Location_flag1] (@flag bit)
AS
UPDATE Location SET Flag = @flag
GO

-- Guard card rules: a rule gives the card CardID to the guard GuardID from SDate to EDate.

CREATE PROCEDURE [dbo].[Rules_Display]
AS
SELECT rules.*, Guard.Name, Guard.Family FROM rules LEFT JOIN Guard ON Guard.GuardID = rules.GuardID
ORDER BY rules.GuardID, rules.SDate
GO
CREATE PROCEDURE [dbo].[Rules_Display_Detail] (@GuardID int)
AS
SELECT * FROM rules WHERE GuardID = @GuardID ORDER BY SDate
GO
CREATE PROCEDURE [dbo].[Rules_Insert] (@GuardID int, @SDate char(10), @EDate char(10), @CardID char(8))
AS
INSERT INTO rules (GuardID, SDate, EDate, CardID) VALUES (@GuardID, @SDate, @EDate, @CardID)
GO
CREATE PROCEDURE [dbo].[Rules_Update] (@SDate char(10), @EDate char(10), @CardID char(8), @Old_ID int)
AS
UPDATE rules SET SDate = @SDate, EDate = @EDate, CardID = @CardID WHERE ID = @Old_ID
GO
CREATE PROCEDURE [dbo].[Rules_Delete] (@GuardID int, @ID int)
AS
DELETE FROM rules WHERE GuardID = @GuardID AND ID = @ID
GO
CREATE PROCEDURE [dbo].[Rule_Error] (@SDate char(10), @EDate char(10), @CardID char(8))
AS
SELECT * FROM rules WHERE CardID = @CardID AND SDate <= @EDate AND EDate >= @SDate
GO
CREATE PROCEDURE [dbo].[Rule_Error1] (@SDate char(10), @EDate char(10), @CardID char(8), @ID int)
AS
SELECT * FROM rules WHERE CardID = @CardID AND SDate <= @EDate AND EDate >= @SDate AND ID <> @ID
GO
CREATE PROCEDURE [dbo].[Rule_Error2] (@SDate char(10), @EDate char(10), @GuardID int)
AS
SELECT * FROM rules WHERE GuardID = @GuardID AND SDate <= @EDate AND EDate >= @SDate
GO
CREATE PROCEDURE [dbo].[Rule_Error3] (@SDate char(10), @EDate char(10), @GuardID int, @ID int)
AS
SELECT * FROM rules WHERE GuardID = @GuardID AND SDate <= @EDate AND EDate >= @SDate AND ID <> @ID
GO

-- Project rules: cards given to guards as rules are, kept apart from them.

CREATE TABLE [dbo].[prjRules] (
	[ID] int NOT NULL IDENTITY(1, 1) PRIMARY KEY,
	[GuardID] int NULL,
	[CardID] char(8) NULL,
	[SDate] char(10) NULL,
	[EDate] char(10) NULL
)
GO
CREATE PROCEDURE [dbo].[prjRules_Display]
AS
SELECT prjRules.*, Guard.Name, Guard.Family FROM prjRules LEFT JOIN Guard ON Guard.GuardID = prjRules.GuardID
ORDER BY prjRules.GuardID, prjRules.SDate
GO
CREATE PROCEDURE [dbo].[prjRules_Display1]
AS
SELECT DISTINCT prjRules.GuardID, Guard.Name, Guard.Family
FROM prjRules LEFT JOIN Guard ON Guard.GuardID = prjRules.GuardID ORDER BY prjRules.GuardID
GO
CREATE PROCEDURE [dbo].[prjRules_Display_Detail] (@GuardID int)
AS
SELECT * FROM prjRules WHERE GuardID = @GuardID ORDER BY SDate
GO
CREATE PROCEDURE [dbo].[prjRules_Insert] (@GuardID int, @SDate char(10), @EDate char(10), @CardID char(8))
AS
INSERT INTO prjRules (GuardID, SDate, EDate, CardID) VALUES (@GuardID, @SDate, @EDate, @CardID)
GO
CREATE PROCEDURE [dbo].[prjRules_Update] (@SDate char(10), @EDate char(10), @CardID char(8), @Old_ID int)
AS
UPDATE prjRules SET SDate = @SDate, EDate = @EDate, CardID = @CardID WHERE ID = @Old_ID
GO
CREATE PROCEDURE [dbo].[prjRules_Delete_Total] (@GuardID int)
AS
DELETE FROM prjRules WHERE GuardID = @GuardID
GO

-- Shifts, shift details, the guard calendar and the calendar report (jobs 9, 10, 16)

CREATE PROCEDURE [dbo].[Shift_Insert] (@ID int, @Name nvarchar(50))
AS
INSERT INTO Shift (ID, Name) VALUES (@ID, @Name)
GO
CREATE PROCEDURE [dbo].[Shift_SelectName] (@ID int)
AS
SELECT ID, Name FROM Shift WHERE ID = @ID
GO
CREATE PROCEDURE [dbo].[Shift_Update] (@Name nvarchar(50), @Old_ID int, @ID int)
AS
UPDATE Shift SET ID = @ID, Name = @Name WHERE ID = @Old_ID
UPDATE Shift_Detail SET ShiftID = @ID WHERE ShiftID = @Old_ID
GO
CREATE PROCEDURE [dbo].[Shift_Delete] (@ID int)
AS
DELETE FROM Shift_Detail WHERE ShiftID = @ID
DELETE FROM Shift WHERE ID = @ID
GO
CREATE PROCEDURE [dbo].[ShiftDetail_Insert] (@ID int, @LocID int, @BTime char(5), @ETime char(5), @MinInterval int, @MaxInterval int)
AS
INSERT INTO Shift_Detail (ShiftID, LocID, BTime, ETime, MinInterval, MaxInterval)
VALUES (@ID, @LocID, @BTime, @ETime, @MinInterval, @MaxInterval)
GO
CREATE PROCEDURE [dbo].[ShiftDetail_Updatemain] (@LocID int, @BTime char(5), @ETime char(5), @MinInterval int, @MaxInterval int, @ID int)
AS
UPDATE Shift_Detail SET LocID = @LocID, BTime = @BTime, ETime = @ETime, MinInterval = @MinInterval, MaxInterval = @MaxInterval
WHERE ID = @ID
GO
CREATE PROCEDURE [dbo].[ShiftDetail_Delete] (@ID int)
AS
DELETE FROM Shift_Detail WHERE ID = @ID
GO
CREATE PROCEDURE [dbo].[ShiftDetail_Display1] (@ID numeric)
AS
SELECT dbo.Shift_Detail.*, dbo.Location.Name, dbo.Location.Node, dbo.Location.ID locationID,
	'(' + NAME + ') : ' + BTime + ' ---> ' + ETime as shiftdetail
FROM dbo.Shift_Detail LEFT OUTER JOIN dbo.Location ON dbo.Shift_Detail.LocID = dbo.Location.Node
WHERE dbo.Shift_Detail.ShiftID = @ID AND dbo.Location.Active = 1
GO
CREATE PROCEDURE [dbo].[Calender_InsertDate] (@Date nvarchar(10), @GuardID int)
AS
INSERT INTO Calender (GuardID, Date) VALUES (@GuardID, @Date)
GO
CREATE PROCEDURE [dbo].[Calender_Insert] (@GuardID int, @Date nvarchar(10), @ShiftID int)
AS
INSERT INTO Calender (GuardID, Date, ShiftID) VALUES (@GuardID, @Date, @ShiftID)
GO
CREATE PROCEDURE [dbo].[Calender_Update1] (@GuardID int, @Date nvarchar(10), @ShiftID int)
AS
UPDATE Calender SET ShiftID = @ShiftID WHERE GuardID = @GuardID AND Date = @Date
GO
CREATE PROCEDURE [dbo].[Calender_Update] (@ID numeric, @ShiftID numeric, @ShiftIndex numeric)
AS
IF @ShiftIndex = 1 UPDATE Calender SET ShiftID = @ShiftID WHERE ID = @ID
IF @ShiftIndex = 2 UPDATE Calender SET Shift2ID = @ShiftID WHERE ID = @ID
IF @ShiftIndex = 3 UPDATE Calender SET Shift3ID = @ShiftID WHERE ID = @ID
GO
CREATE PROCEDURE [dbo].[Calender_Display] (@Date nvarchar(10), @GuardID int)
AS
SELECT * FROM Calender WHERE Date = @Date AND GuardID = @GuardID
GO
CREATE PROCEDURE [dbo].[Calender_DisplayDate] (@Date nvarchar(10), @GuardID int)
AS
SELECT Calender.ID, Calender.GuardID, Calender.Date, Calender.ShiftID, Calender.Shift2ID, Calender.Shift3ID,
	sh1.Name name1, sh2.Name name2, sh3.Name name3
FROM Calender LEFT OUTER JOIN Shift sh1 ON Calender.ShiftID = sh1.ID
	LEFT OUTER JOIN Shift sh2 ON Calender.Shift2ID = sh2.ID
	LEFT OUTER JOIN Shift sh3 ON Calender.Shift3ID = sh3.ID
WHERE Calender.GuardID = @GuardID AND Calender.Date = @Date
GO
CREATE PROCEDURE [dbo].[Calender_DisplayMain] (@GuardID int)
AS
SELECT Calender.ID, Calender.GuardID, Calender.Date, Calender.ShiftID, Calender.Shift2ID, Calender.Shift3ID,
	sh1.Name name1, sh2.Name name2, sh3.Name name3
FROM Calender LEFT OUTER JOIN Shift sh1 ON Calender.ShiftID = sh1.ID
	LEFT OUTER JOIN Shift sh2 ON Calender.Shift2ID = sh2.ID
	LEFT OUTER JOIN Shift sh3 ON Calender.Shift3ID = sh3.ID
WHERE Calender.GuardID = @GuardID
GO
CREATE PROCEDURE [dbo].[rptCalender_List] (@GuardID numeric, @DDate nvarchar(10), @ShiftID numeric)
AS
SELECT Calender.ShiftID, Information.DDate, Information.CartID, Information.TTime, Information.GuardID,
	Shift.Name, Shift_Detail.ETime, Shift_Detail.BTime, Shift_Detail.MinInterval, Shift_Detail.MaxInterval,
	Information.LocationName, Location.Node, 'Shift1' AS shiftNo
FROM Shift INNER JOIN Shift_Detail ON Shift.ID = Shift_Detail.ShiftID
	INNER JOIN Calender ON Shift.ID = Calender.ShiftID
	INNER JOIN Location ON Shift_Detail.LocID = Location.Node
	RIGHT OUTER JOIN Information ON Calender.GuardID = Information.GuardID AND Calender.Date = Information.DDate
		AND Location.Name = Information.LocationName
WHERE Information.DDate = @DDate AND Information.GuardID = @GuardID AND Calender.ShiftID = @ShiftID
	AND Shift_Detail.BTime <= Information.TTime
ORDER BY Information.LocationName, Information.DDate, Information.TTime
GO
CREATE PROCEDURE [dbo].[rptCalender] (@GuardID int, @Date nvarchar(10), @ShiftID int)
AS
SELECT Calender.GuardID, Calender.Date, Shift.ID AS ShiftID, Shift.Name, Shift_Detail.LocID, Shift_Detail.BTime,
	Shift_Detail.ETime, Shift_Detail.MinInterval, Shift_Detail.MaxInterval, Location.ID AS locationID,
	Location.Name AS LocationName
FROM Calender INNER JOIN Shift ON Shift.ID = @ShiftID
	INNER JOIN Shift_Detail ON Shift_Detail.ShiftID = Shift.ID
	LEFT OUTER JOIN Location ON Shift_Detail.LocID = Location.Node
WHERE Calender.GuardID = @GuardID AND Calender.Date = @Date
	AND (Calender.ShiftID = @ShiftID OR Calender.Shift2ID = @ShiftID OR Calender.Shift3ID = @ShiftID)
ORDER BY Shift_Detail.BTime
GO

-- Patrol records, the import of device records, invalid records and variance (jobs 11 to 14)

CREATE PROCEDURE [dbo].[Information_Insert] (@CartID char(8), @DDate char(10), @TTime char(5), @DeviceName nvarchar(50), @Flag int)
AS
INSERT INTO Information (CartID, DDate, TTime, DeviceName, Flag) VALUES (@CartID, @DDate, @TTime, @DeviceName, @Flag)
GO
CREATE PROCEDURE [dbo].[Information_Delete] (@ID int)
AS
DELETE FROM Information WHERE ID = @ID
GO
CREATE PROCEDURE [dbo].[Information_UpdateGuardID] (@GuardID int, @Old_GuardID int)
AS
UPDATE Information SET GuardID = @GuardID WHERE GuardID = @Old_GuardID
GO
CREATE PROCEDURE [dbo].[Information_UpdateFlag] (@flag int)
AS
UPDATE Information SET Flag = @flag
GO
CREATE PROCEDURE [dbo].[Information_Display1]
AS
SELECT Information.*, Guard.Name + ' ' + Guard.Family AS GuardName
FROM Information LEFT OUTER JOIN Guard ON Information.GuardID = Guard.GuardID
WHERE Information.Flag = 1
ORDER BY Information.ID
GO
CREATE PROCEDURE [dbo].[DumpTemp_Search]
	@Cartid CHAR(8), @DDate CHAR(10), @TTime CHAR(5), @DeviceName NVARCHAR(50), @flag bit
AS
(SELECT * FROM dbo.Information WHERE cartid=@cartid AND DDate=@DDate AND TTime=@TTime AND DeviceName=@DeviceName
UNION
SELECT * FROM dbo.DumpTemp WHERE cartid=@cartid AND DDate=@DDate AND TTime=@TTime AND DeviceName=@DeviceName)
GO
CREATE PROCEDURE [dbo].[InvalidCard_InsertGuardID] (@GuardID int, @ID int)
AS
UPDATE Information SET GuardID = @GuardID WHERE ID = @ID
GO
CREATE PROCEDURE [dbo].[InvalidCard_InsertLocation] (@ID int, @LocationName nvarchar(50))
AS
UPDATE Information SET LocationName = @LocationName WHERE ID = @ID
GO
CREATE PROCEDURE [dbo].[InvalidCard_Display] (@BDate nvarchar(10), @EDate nvarchar(10))
AS
SELECT f.*, g.Name + ' ' + g.Family AS GuardName
FROM Information f LEFT OUTER JOIN Guard g ON f.GuardID = g.GuardID
WHERE f.DDate >= @BDate AND f.DDate <= @EDate
ORDER BY f.DDate, f.TTime
GO
CREATE PROCEDURE [dbo].[InvalidCard_GuardID] (@BDate nvarchar(10), @EDate nvarchar(10))
AS
SELECT f.* FROM Information f
WHERE f.LocationName IS NULL AND (f.GuardID IS NULL OR NOT EXISTS (SELECT * FROM Guard g WHERE g.GuardID = f.GuardID))
	AND f.DDate >= @BDate AND f.DDate <= @EDate
ORDER BY f.DDate, f.TTime
GO
CREATE PROCEDURE [dbo].[InvalidCard_GuardIDLocation] (@BDate nvarchar(10), @EDate nvarchar(10))
AS
SELECT f.* FROM Information f
WHERE f.GuardID IS NULL AND (f.LocationName IS NULL OR NOT EXISTS (SELECT * FROM Location l WHERE l.Name = f.LocationName))
	AND f.DDate >= @BDate AND f.DDate <= @EDate
ORDER BY f.DDate, f.TTime
GO
CREATE PROCEDURE [dbo].[Variance_Display] (@GuardID int, @ShiftID int)
AS
SELECT * FROM Variance WHERE GuardID = @GuardID AND ShiftID = @ShiftID ORDER BY ID
GO
CREATE PROCEDURE [dbo].[Variance_Delete] (@GuardID int, @ShiftID int)
AS
DELETE FROM Variance WHERE GuardID = @GuardID AND ShiftID = @ShiftID
GO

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
		OR (@midfromdate <> '' and (i.DDate>=@midfromdate AND i.DDate<=@midtodate))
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
