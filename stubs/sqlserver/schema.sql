-- Stand-in for the product's SQL Server database (loaded by ./start into MariaDB, sql_mode MSSQL).
-- The same tables as 001_CommonLayer/src/DataLayer/Database.sql, and every procedure that the
-- CommonLayer classes call, in MariaDB's dialect. Procedure parameters carry the C# parameter's
-- name without '@'; columns in procedure bodies are table-qualified, as a parameter hides a column.
-- SQL Server's bit columns are BOOLEAN here.

CREATE TABLE Users (
  ID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Name nvarchar(20) NULL,
  Password nvarchar(50) NULL,
  Access nvarchar(50) NULL,
  UserType int NULL,
  State int NULL,
  IsPasswordCoded BOOLEAN NOT NULL DEFAULT 1
);

CREATE TABLE Access (
  UserID int NULL,
  `key` nvarchar(50) NULL,
  Access BOOLEAN NULL,
  tag nvarchar(50) NULL
);

CREATE TABLE Guard (
  GuardID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Name nvarchar(50) NULL,
  Family nvarchar(50) NULL
);

CREATE TABLE Device (
  ID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  Name nvarchar(50) NULL,
  Flag int NULL,
  DeviceType int DEFAULT 0
);

CREATE TABLE Location (
  ID char(8) NULL,
  Name nvarchar(50) NULL,
  Node int NULL,
  Active BOOLEAN NULL,
  Flag BOOLEAN NULL
);

CREATE TABLE rules (
  ID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  GuardID int NULL,
  CardID char(8) NULL,
  SDate char(10) NULL,
  EDate char(10) NULL
);

CREATE TABLE Shift (
  ID int NOT NULL PRIMARY KEY,
  Name nvarchar(50) NULL
);

CREATE TABLE Shift_Detail (
  ID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  ShiftID int NULL,
  LocID int NULL,
  BTime char(5) NULL,
  ETime char(5) NULL,
  MinInterval int NULL,
  MaxInterval int NULL
);

CREATE TABLE Calender (
  ID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  GuardID int NULL,
  Date nvarchar(10) NULL,
  ShiftID int NULL,
  Shift2ID int NULL,
  Shift3ID int NULL
);

CREATE TABLE Information (
  ID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  CartID char(8) NULL,
  DDate char(10) NULL,
  TTime char(5) NULL,
  DeviceName nvarchar(50) NULL,
  GuardID int NULL,
  LocationName nvarchar(50) NULL,
  FlagG BOOLEAN NULL,
  FlagD BOOLEAN NULL,
  FlagL BOOLEAN NULL,
  Flag BOOLEAN NULL,
  SerialNumber nvarchar(6) NULL
);

CREATE TABLE DumpTemp (
  ID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  CartID char(8) NULL,
  DDate char(10) NULL,
  TTime char(5) NULL,
  DeviceName nvarchar(50) NULL,
  GuardID int NULL,
  LocationName nvarchar(50) NULL,
  FlagG BOOLEAN NULL,
  FlagD BOOLEAN NULL,
  FlagL BOOLEAN NULL,
  Flag BOOLEAN NULL,
  SerialNumber nvarchar(6) NULL
);

CREATE TABLE `Variance` (
  ID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  GuardID int NULL,
  ShiftID int NULL,
  LocID int NULL,
  TTime char(5) NULL,
  `Variance` int NULL,
  CountVariance int NULL,
  CountSookhte int NULL,
  `Sum` int NULL,
  DDate char(10) NULL
);

-- Seeded as Connection.SqlText seeds them.
INSERT INTO Shift (ID, Name) VALUES (-1, '');
INSERT INTO Users (Name, Password, Access, UserType, State, IsPasswordCoded) VALUES ('Admin', 'MTQ4OTE=', '111', 0, 0, 1);

DELIMITER //

-- Users (job 3)

CREATE PROCEDURE Users_Insert(Name nvarchar(20), Password nvarchar(50), Access nvarchar(50), UserType int, State int)
  INSERT INTO Users (Name, Password, Access, UserType, State) VALUES (Name, Password, Access, UserType, State) //

CREATE PROCEDURE Users_Update(Name nvarchar(20), Password nvarchar(50), Access nvarchar(50), UserType int, ID int, State int)
  UPDATE Users SET Users.Name = Name, Users.Password = Password, Users.Access = Access, Users.UserType = UserType, Users.State = State
  WHERE Users.ID = ID //

CREATE PROCEDURE Users_Delete(ID int)
  DELETE FROM Users WHERE Users.ID = ID //

CREATE PROCEDURE Users_Update_Pwd(Password nvarchar(100), Name nvarchar(20))
  UPDATE Users SET Users.Password = Password WHERE Users.Name = Name //

CREATE PROCEDURE Users_Update_Pwd1(Password nvarchar(100), UserId int)
  UPDATE Users SET Users.Password = Password WHERE Users.ID = UserId //

CREATE PROCEDURE Users_Display()
  SELECT Users.*, CASE Users.UserType WHEN 0 THEN N'مديرسيستم' ELSE N'عادي' END AS UserTypeName
  FROM Users WHERE Users.Name <> 'Admin' //

CREATE PROCEDURE Users_DisplayEng()
  SELECT Users.*, CASE Users.UserType WHEN 0 THEN 'Administrator' ELSE 'Ordinary user' END AS UserTypeName
  FROM Users WHERE Users.Name <> N'مدیر' //

CREATE PROCEDURE Users_Add_ColumnIsPassCoded()
BEGIN
  IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.COLUMNS
                 WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = 'Users' AND COLUMN_NAME = 'IsPasswordCoded') THEN
    ALTER TABLE Users ADD IsPasswordCoded BOOLEAN NOT NULL DEFAULT 1;
  END IF;
END //

CREATE PROCEDURE Users_DisplayColumn_IsPassCoded()
  SELECT * FROM INFORMATION_SCHEMA.COLUMNS
  WHERE TABLE_SCHEMA = DATABASE() AND TABLE_NAME = 'Users' AND COLUMN_NAME = 'IsPasswordCoded' //

-- Access rights (job 4)

CREATE PROCEDURE Access_Insert(UserID int, `key` nvarchar(50), Access BOOLEAN, tag nvarchar(50))
  INSERT INTO Access (UserID, `key`, Access, tag) VALUES (UserID, `key`, Access, tag) //

CREATE PROCEDURE Access_Delete(UserID int)
  DELETE FROM Access WHERE Access.UserID = UserID //

CREATE PROCEDURE Access_Display(UserID int)
  SELECT * FROM Access WHERE Access.UserID = UserID //

-- Backup (job 5). MariaDB has no BACKUP DATABASE: the stand-in writes the patrol records
-- (Information) to the file named by address, on the server's side, as SQL Server's backup does.

CREATE PROCEDURE BackUpDataBase(address nvarchar(255))
BEGIN
  SET @backup = CONCAT('SELECT * FROM Information INTO OUTFILE ', QUOTE(address));
  PREPARE backup_statement FROM @backup;
  EXECUTE backup_statement;
  DEALLOCATE PREPARE backup_statement;
END //

-- Locations, guard card rules and project rules (jobs 6, 7, 8)

-- Shifts, shift details, the guard calendar and the calendar report (jobs 9, 10, 16)

-- A shift (Shift) has its checkpoints and times (Shift_Detail, ShiftID = the shift's ID, ID its own).
-- A guard's calendar day (Calender) holds up to three shifts: ShiftID, Shift2ID, Shift3ID.
-- Shift -1 (seeded, no name) is the empty shift.

CREATE PROCEDURE Shift_Insert(ID int, Name nvarchar(50))
  INSERT INTO Shift (ID, Name) VALUES (ID, Name) //

-- Renames and renumbers a shift; its details follow it (Calendar_ShiftIDUpdate moves the calendar).
CREATE PROCEDURE Shift_Update(Name nvarchar(50), Old_ID int, ID int)
BEGIN
  UPDATE Shift SET Shift.ID = ID, Shift.Name = Name WHERE Shift.ID = Old_ID;
  UPDATE Shift_Detail SET Shift_Detail.ShiftID = ID WHERE Shift_Detail.ShiftID = Old_ID;
END //

CREATE PROCEDURE Shift_Delete(ID int)
BEGIN
  DELETE FROM Shift_Detail WHERE Shift_Detail.ShiftID = ID;
  DELETE FROM Shift WHERE Shift.ID = ID;
END //

CREATE PROCEDURE Calender_DisplayShift()
  SELECT DISTINCT Shift.Name, Shift.ID FROM Shift WHERE Shift.ID <> -1 //

CREATE PROCEDURE Shift_SelectName(ID int)
  SELECT Shift.ID, Shift.Name FROM Shift WHERE Shift.ID = ID //

CREATE PROCEDURE Calendar_ShiftIDUpdate(NewShiftId int, OldShiftId int)
BEGIN
  UPDATE Calender SET Calender.ShiftID = NewShiftId WHERE Calender.ShiftID = OldShiftId;
  UPDATE Calender SET Calender.Shift2ID = NewShiftId WHERE Calender.Shift2ID = OldShiftId;
  UPDATE Calender SET Calender.Shift3ID = NewShiftId WHERE Calender.Shift3ID = OldShiftId;
END //

-- ID is the shift's.
CREATE PROCEDURE ShiftDetail_Insert(ID int, LocID int, BTime char(5), ETime char(5), MinInterval int, MaxInterval int)
  INSERT INTO Shift_Detail (ShiftID, LocID, BTime, ETime, MinInterval, MaxInterval)
  VALUES (ID, LocID, BTime, ETime, MinInterval, MaxInterval) //

CREATE PROCEDURE ShiftDetail_Display1(ID int)
  SELECT Shift_Detail.*, Location.Name, Location.Node, Location.ID AS locationID,
         CONCAT('(', Location.Name, ') : ', Shift_Detail.BTime, ' ---> ', Shift_Detail.ETime) AS shiftdetail
  FROM Shift_Detail LEFT OUTER JOIN Location ON Shift_Detail.LocID = Location.Node
  WHERE Shift_Detail.ShiftID = ID AND Location.Active = 1 //

-- ID is the detail's own (the ID column of ShiftDetail_Display1).
CREATE PROCEDURE ShiftDetail_Updatemain(LocID int, BTime char(5), ETime char(5), MinInterval int, MaxInterval int, ID int)
  UPDATE Shift_Detail SET Shift_Detail.LocID = LocID, Shift_Detail.BTime = BTime, Shift_Detail.ETime = ETime,
         Shift_Detail.MinInterval = MinInterval, Shift_Detail.MaxInterval = MaxInterval
  WHERE Shift_Detail.ID = ID //

CREATE PROCEDURE ShiftDetail_Delete(ID int)
  DELETE FROM Shift_Detail WHERE Shift_Detail.ID = ID //

CREATE PROCEDURE Calender_InsertDate(Date nvarchar(10), GuardID int)
  INSERT INTO Calender (GuardID, Date) VALUES (GuardID, Date) //

CREATE PROCEDURE Calender_Insert(GuardID int, Date nvarchar(10), ShiftID int)
  INSERT INTO Calender (GuardID, Date, ShiftID) VALUES (GuardID, Date, ShiftID) //

CREATE PROCEDURE Calender_Display(Date nvarchar(10), GuardID int)
  SELECT Calender.* FROM Calender WHERE Calender.Date = Date AND Calender.GuardID = GuardID //

CREATE PROCEDURE Calender_DisplayMain(GuardID int)
  SELECT Calender.ID, Calender.GuardID, Calender.Date, Calender.ShiftID, Calender.Shift2ID, Calender.Shift3ID,
         sh1.Name name1, sh2.Name name2, sh3.Name name3
  FROM Calender LEFT OUTER JOIN Shift sh1 ON Calender.ShiftID = sh1.ID
       LEFT OUTER JOIN Shift sh2 ON Calender.Shift2ID = sh2.ID
       LEFT OUTER JOIN Shift sh3 ON Calender.Shift3ID = sh3.ID
  WHERE Calender.GuardID = GuardID //

CREATE PROCEDURE Calender_DisplayMainByDate(GuardID int, Date nvarchar(10))
  SELECT Calender.ID, Calender.GuardID, Calender.Date, Calender.ShiftID, Calender.Shift2ID, Calender.Shift3ID,
         sh1.Name name1, sh2.Name name2, sh3.Name name3
  FROM Calender LEFT OUTER JOIN Shift sh1 ON Calender.ShiftID = sh1.ID
       LEFT OUTER JOIN Shift sh2 ON Calender.Shift2ID = sh2.ID
       LEFT OUTER JOIN Shift sh3 ON Calender.Shift3ID = sh3.ID
  WHERE Calender.GuardID = GuardID AND Calender.Date LIKE CONCAT('%', Date, '%') //

-- The one-date form of Calender_DisplayDate1.
CREATE PROCEDURE Calender_DisplayDate(Date nvarchar(10), GuardID int)
  SELECT Calender.ID, Calender.GuardID, Calender.Date, Calender.ShiftID, Calender.Shift2ID, Calender.Shift3ID,
         sh1.Name name1, sh2.Name name2, sh3.Name name3
  FROM Calender LEFT OUTER JOIN Shift sh1 ON Calender.ShiftID = sh1.ID
       LEFT OUTER JOIN Shift sh2 ON Calender.Shift2ID = sh2.ID
       LEFT OUTER JOIN Shift sh3 ON Calender.Shift3ID = sh3.ID
  WHERE Calender.GuardID = GuardID AND Calender.Date = Date //

CREATE PROCEDURE Calender_DisplayDate1(FirstDate nvarchar(10), SecondDate nvarchar(10), GuardId int)
  SELECT Calender.ID, Calender.GuardID, Calender.Date, Calender.ShiftID, Calender.Shift2ID, Calender.Shift3ID,
         sh1.Name name1, sh2.Name name2, sh3.Name name3
  FROM Calender LEFT OUTER JOIN Shift sh1 ON Calender.ShiftID = sh1.ID
       LEFT OUTER JOIN Shift sh2 ON Calender.Shift2ID = sh2.ID
       LEFT OUTER JOIN Shift sh3 ON Calender.Shift3ID = sh3.ID
  WHERE Calender.GuardID = GuardId AND Calender.Date >= FirstDate AND Calender.Date <= SecondDate //

CREATE PROCEDURE Calender_Update(ID int, ShiftID int, ShiftIndex int)
BEGIN
  IF ShiftIndex = 1 THEN UPDATE Calender SET Calender.ShiftID = ShiftID WHERE Calender.ID = ID; END IF;
  IF ShiftIndex = 2 THEN UPDATE Calender SET Calender.Shift2ID = ShiftID WHERE Calender.ID = ID; END IF;
  IF ShiftIndex = 3 THEN UPDATE Calender SET Calender.Shift3ID = ShiftID WHERE Calender.ID = ID; END IF;
END //

CREATE PROCEDURE Calender_Update1(GuardID int, Date nvarchar(10), ShiftID int)
  UPDATE Calender SET Calender.ShiftID = ShiftID WHERE Calender.GuardID = GuardID AND Calender.Date = Date //

CREATE PROCEDURE Calender_DisplayShiftV(GuardID int, shiftID int)
  SELECT Calender.*, Calender.ID, Calender.GuardID, Calender.Date, Calender.ShiftID
  FROM Calender WHERE Calender.GuardID = GuardID AND Calender.ShiftID = shiftID //

CREATE PROCEDURE Calender_DisplayShiftGuard(GuardID nvarchar(10), shiftID int, date nvarchar(10))
  SELECT * FROM Calender c
  WHERE c.GuardID = GuardID AND (c.ShiftID = shiftID OR c.Shift2ID = shiftID OR c.Shift3ID = shiftID) AND c.Date = date //

-- The guard's records of that date at the checkpoints of the shift, at or after their start time,
-- for the shift in the first slot (rptCalender_List) or in any slot (rptCalender_List1).
CREATE PROCEDURE rptCalender_List(GuardID int, DDate nvarchar(10), ShiftID int)
  SELECT Calender.ShiftID, Information.DDate, Information.CartID, Information.TTime, Information.GuardID,
         Shift.Name, Shift_Detail.ETime, Shift_Detail.BTime, Shift_Detail.MinInterval, Shift_Detail.MaxInterval,
         Information.LocationName, Location.Node, 'Shift1' AS shiftNo
  FROM Shift INNER JOIN Shift_Detail ON Shift.ID = Shift_Detail.ShiftID
       INNER JOIN Calender ON Shift.ID = Calender.ShiftID
       INNER JOIN Location ON Shift_Detail.LocID = Location.Node
       RIGHT OUTER JOIN Information ON Calender.GuardID = Information.GuardID AND Calender.Date = Information.DDate
                                   AND Location.Name = Information.LocationName
  WHERE Information.DDate = DDate AND Information.GuardID = GuardID AND Calender.ShiftID = ShiftID
        AND Shift_Detail.BTime <= Information.TTime
  ORDER BY Information.LocationName, Information.DDate, Information.TTime //

CREATE PROCEDURE rptCalender_List1(GuardID int, DDate nvarchar(10), ShiftID int)
  SELECT Calender.ShiftID, Information.DDate, Information.CartID, Information.TTime, Information.GuardID,
         Shift.Name, Shift_Detail.ETime, Shift_Detail.BTime, Shift_Detail.MinInterval, Shift_Detail.MaxInterval,
         Information.LocationName, Location.Node, 'Shift1' AS shiftNo
  FROM Shift INNER JOIN Shift_Detail ON Shift.ID = Shift_Detail.ShiftID
       INNER JOIN Calender ON Shift.ID = Calender.ShiftID
       INNER JOIN Location ON Shift_Detail.LocID = Location.Node
       RIGHT OUTER JOIN Information ON Calender.GuardID = Information.GuardID AND Calender.Date = Information.DDate
                                   AND Location.Name = Information.LocationName
  WHERE Information.DDate = DDate AND Information.GuardID = GuardID AND Calender.ShiftID = ShiftID
        AND Shift_Detail.BTime <= Information.TTime
  UNION
  SELECT Calender.Shift2ID, Information.DDate, Information.CartID, Information.TTime, Information.GuardID,
         Shift.Name, Shift_Detail.ETime, Shift_Detail.BTime, Shift_Detail.MinInterval, Shift_Detail.MaxInterval,
         Information.LocationName, Location.Node, 'Shift2' AS shiftNo
  FROM Shift INNER JOIN Shift_Detail ON Shift.ID = Shift_Detail.ShiftID
       INNER JOIN Calender ON Shift.ID = Calender.Shift2ID
       INNER JOIN Location ON Shift_Detail.LocID = Location.Node
       RIGHT OUTER JOIN Information ON Calender.GuardID = Information.GuardID AND Calender.Date = Information.DDate
                                   AND Location.Name = Information.LocationName
  WHERE Information.DDate = DDate AND Information.GuardID = GuardID AND Calender.Shift2ID = ShiftID
        AND Shift_Detail.BTime <= Information.TTime
  UNION
  SELECT Calender.Shift3ID, Information.DDate, Information.CartID, Information.TTime, Information.GuardID,
         Shift.Name, Shift_Detail.ETime, Shift_Detail.BTime, Shift_Detail.MinInterval, Shift_Detail.MaxInterval,
         Information.LocationName, Location.Node, 'Shift3' AS shiftNo
  FROM Shift INNER JOIN Shift_Detail ON Shift.ID = Shift_Detail.ShiftID
       INNER JOIN Calender ON Shift.ID = Calender.Shift3ID
       INNER JOIN Location ON Shift_Detail.LocID = Location.Node
       RIGHT OUTER JOIN Information ON Calender.GuardID = Information.GuardID AND Calender.Date = Information.DDate
                                   AND Location.Name = Information.LocationName
  WHERE Information.DDate = DDate AND Information.GuardID = GuardID AND Calender.Shift3ID = ShiftID
        AND Shift_Detail.BTime <= Information.TTime
  ORDER BY LocationName, DDate, TTime //

-- The checkpoints and times of the shift on the guard's calendar day (in any of its slots).
CREATE PROCEDURE rptCalender(GuardID int, Date nvarchar(10), ShiftID int)
  SELECT Calender.GuardID, Calender.Date, Shift.ID AS ShiftID, Shift.Name, Shift_Detail.LocID, Shift_Detail.BTime,
         Shift_Detail.ETime, Shift_Detail.MinInterval, Shift_Detail.MaxInterval, Location.ID AS locationID,
         Location.Name AS LocationName
  FROM Calender INNER JOIN Shift ON Shift.ID = ShiftID
       INNER JOIN Shift_Detail ON Shift_Detail.ShiftID = Shift.ID
       LEFT OUTER JOIN Location ON Shift_Detail.LocID = Location.Node
  WHERE Calender.GuardID = GuardID AND Calender.Date = Date
        AND (Calender.ShiftID = ShiftID OR Calender.Shift2ID = ShiftID OR Calender.Shift3ID = ShiftID)
  ORDER BY Shift_Detail.BTime //


-- Patrol records, the import of device records, invalid records and variance (jobs 11 to 14)

-- The main patrol report and the rule and guard reports (jobs 15, 17)

DELIMITER ;
