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

-- Patrol records, the import of device records, invalid records and variance (jobs 11 to 14)

-- The main patrol report and the rule and guard reports (jobs 15, 17)

DELIMITER ;
