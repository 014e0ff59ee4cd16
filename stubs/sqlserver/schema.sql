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
  Flag BOOLEAN NOT NULL DEFAULT 0,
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

-- Location.ID is the card number of the location's tag; Location.Node is its place in the checkpoint
-- tree, in digits that begin with its parent's digits (Shift_Detail.LocID points to it). The parent of
-- a node is the location whose Node is the longest proper prefix of it; node 0 is the tree's root, the
-- parent of every location that has no other.

CREATE FUNCTION Location_ParentNode(Node int) RETURNS int READS SQL DATA
  RETURN IFNULL((SELECT p.Node FROM Location p
                 WHERE LENGTH(p.Node) < LENGTH(Node) AND CAST(Node AS CHAR) LIKE CONCAT(p.Node, '%')
                 ORDER BY LENGTH(p.Node) DESC LIMIT 1), 0) //

CREATE PROCEDURE Location_Insert(Name nvarchar(50), ID char(8), Node int, Active BOOLEAN)
  INSERT INTO Location (ID, Name, Node, Active, Flag) VALUES (ID, Name, Node, Active, 0) //

CREATE PROCEDURE Location_Update(ID char(8), Name nvarchar(50), Active BOOLEAN, Old_ID char(8))
  UPDATE Location SET Location.ID = ID, Location.Name = Name, Location.Active = Active
  WHERE Location.ID = Old_ID //

CREATE PROCEDURE Location_Delete(Node int)
  DELETE FROM Location WHERE Location.Node = Node //

CREATE PROCEDURE Location_Display()
  SELECT * FROM Location ORDER BY Location.Node //

-- The children of a node (of the root for 0).
CREATE PROCEDURE Location_Node(Node int)
  SELECT * FROM Location
  WHERE Location.Node <> Node AND Location_ParentNode(Location.Node) = Node
  ORDER BY Location.Node //

CREATE PROCEDURE location_NodeParent(Node int)
  SELECT * FROM Location WHERE Location.Node = Location_ParentNode(Node) //

-- The largest child of a node (of the root for 0), or 0 where it has none.
CREATE PROCEDURE Location_maxnode0(Node int)
  SELECT IFNULL(MAX(Location.Node), 0) AS MaxNode FROM Location
  WHERE Location.Node <> Node AND Location_ParentNode(Location.Node) = Node //

-- The locations of a level (nodes of Len digits) whose name holds Name.
CREATE PROCEDURE Location_Len(Len int, Name nvarchar(50))
  SELECT * FROM Location
  WHERE LENGTH(Location.Node) = Len AND Location.Name LIKE CONCAT('%', IFNULL(Name, ''), '%')
  ORDER BY Location.Node //

-- A node and the nodes under it whose name holds Name.
CREATE PROCEDURE Location_SubLen(Node int, Name nvarchar(50))
  SELECT * FROM Location
  WHERE CAST(Location.Node AS CHAR) LIKE CONCAT(Node, '%') AND Location.Name LIKE CONCAT('%', IFNULL(Name, ''), '%')
  ORDER BY Location.Node //

-- Another location holding the card ID (on changing a location's card from OldID).
CREATE PROCEDURE Location_ID(ID char(8), OldID char(8))
  SELECT * FROM Location WHERE Location.ID = ID AND Location.ID <> OldID //

-- A location holding the card ID (on adding a location).
CREATE PROCEDURE Location_ID1(ID char(8))
  SELECT * FROM Location WHERE Location.ID = ID //

-- The project rules that give the card to a guard (a location's card must not be a guard's).
CREATE PROCEDURE Location_PrjRules(CardID char(8))
  SELECT * FROM prjRules WHERE prjRules.CardID = CardID //

CREATE PROCEDURE Location_flag(flag BOOLEAN, Node int)
  UPDATE Location SET Location.Flag = flag WHERE Location.Node = Node //

CREATE PROCEDURE Location_flag1(flag BOOLEAN)
  UPDATE Location SET Location.Flag = flag //

-- Guard card rules (job 7): a rule gives the card CardID to the guard GuardID from SDate to EDate.

CREATE PROCEDURE Rules_Display()
  SELECT rules.*, Guard.Name, Guard.Family FROM rules LEFT JOIN Guard ON Guard.GuardID = rules.GuardID
  ORDER BY rules.GuardID, rules.SDate //

CREATE PROCEDURE Rules_Display_Detail(GuardID int)
  SELECT * FROM rules WHERE rules.GuardID = GuardID ORDER BY rules.SDate //

CREATE PROCEDURE Rules_Insert(GuardID int, SDate char(10), EDate char(10), CardID char(8))
  INSERT INTO rules (GuardID, SDate, EDate, CardID) VALUES (GuardID, SDate, EDate, CardID) //

CREATE PROCEDURE Rules_Update(SDate char(10), EDate char(10), CardID char(8), Old_ID int)
  UPDATE rules SET rules.SDate = SDate, rules.EDate = EDate, rules.CardID = CardID WHERE rules.ID = Old_ID //

CREATE PROCEDURE Rules_Delete(GuardID int, ID int)
  DELETE FROM rules WHERE rules.GuardID = GuardID AND rules.ID = ID //

-- The rules that overlap SDate..EDate: for the card (Rule_Error, Rule_Error1) or for the guard
-- (Rule_Error2, Rule_Error3); the 1 and 3 forms leave out the rule ID itself (on its update).

CREATE PROCEDURE Rule_Error(SDate char(10), EDate char(10), CardID char(8))
  SELECT * FROM rules WHERE rules.CardID = CardID AND rules.SDate <= EDate AND rules.EDate >= SDate //

CREATE PROCEDURE Rule_Error1(SDate char(10), EDate char(10), CardID char(8), ID int)
  SELECT * FROM rules
  WHERE rules.CardID = CardID AND rules.SDate <= EDate AND rules.EDate >= SDate AND rules.ID <> ID //

CREATE PROCEDURE Rule_Error2(SDate char(10), EDate char(10), GuardID int)
  SELECT * FROM rules WHERE rules.GuardID = GuardID AND rules.SDate <= EDate AND rules.EDate >= SDate //

CREATE PROCEDURE Rule_Error3(SDate char(10), EDate char(10), GuardID int, ID int)
  SELECT * FROM rules
  WHERE rules.GuardID = GuardID AND rules.SDate <= EDate AND rules.EDate >= SDate AND rules.ID <> ID //

-- Project rules (job 8): cards given to guards as rules are, kept apart from them.

CREATE TABLE prjRules (
  ID int NOT NULL AUTO_INCREMENT PRIMARY KEY,
  GuardID int NULL,
  CardID char(8) NULL,
  SDate char(10) NULL,
  EDate char(10) NULL
) //

CREATE PROCEDURE prjRules_Display()
  SELECT prjRules.*, Guard.Name, Guard.Family FROM prjRules LEFT JOIN Guard ON Guard.GuardID = prjRules.GuardID
  ORDER BY prjRules.GuardID, prjRules.SDate //

-- The guards that have project rules, one row each.
CREATE PROCEDURE prjRules_Display1()
  SELECT DISTINCT prjRules.GuardID, Guard.Name, Guard.Family
  FROM prjRules LEFT JOIN Guard ON Guard.GuardID = prjRules.GuardID ORDER BY prjRules.GuardID //

CREATE PROCEDURE prjRules_Display_Detail(GuardID int)
  SELECT * FROM prjRules WHERE prjRules.GuardID = GuardID ORDER BY prjRules.SDate //

CREATE PROCEDURE prjRules_Insert(GuardID int, SDate char(10), EDate char(10), CardID char(8))
  INSERT INTO prjRules (GuardID, SDate, EDate, CardID) VALUES (GuardID, SDate, EDate, CardID) //

CREATE PROCEDURE prjRules_Update(SDate char(10), EDate char(10), CardID char(8), Old_ID int)
  UPDATE prjRules SET prjRules.SDate = SDate, prjRules.EDate = EDate, prjRules.CardID = CardID
  WHERE prjRules.ID = Old_ID //

CREATE PROCEDURE prjRules_Delete_Total(GuardID int)
  DELETE FROM prjRules WHERE prjRules.GuardID = GuardID //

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

CREATE PROCEDURE Information_Insert(CartID char(8), DDate char(10), TTime char(5), DeviceName nvarchar(50), Flag int)
  INSERT INTO Information (CartID, DDate, TTime, DeviceName, Flag) VALUES (CartID, DDate, TTime, DeviceName, Flag) //

CREATE PROCEDURE Information_Display()
  SELECT Information.*, CONCAT(Guard.Name, ' ', Guard.Family) AS GuardName
  FROM Information LEFT OUTER JOIN Guard ON Information.GuardID = Guard.GuardID
  ORDER BY Information.ID //

-- The records marked by Flag (Information_Insert's flag, Information_UpdateFlag), as Information_Display shows them.
CREATE PROCEDURE Information_Display1()
  SELECT Information.*, CONCAT(Guard.Name, ' ', Guard.Family) AS GuardName
  FROM Information LEFT OUTER JOIN Guard ON Information.GuardID = Guard.GuardID
  WHERE Information.Flag = 1
  ORDER BY Information.ID //

CREATE PROCEDURE Information_Delete(ID int)
  DELETE FROM Information WHERE Information.ID = ID //

CREATE PROCEDURE Information_UpdateFlag(flag int)
  UPDATE Information SET Information.Flag = flag //

CREATE PROCEDURE Information_UpdateGuardID(GuardID int, Old_GuardID int)
  UPDATE Information SET Information.GuardID = GuardID WHERE Information.GuardID = Old_GuardID //

-- A guard card's rule gives the guard, a location tag (Location.ID) the location name, only where not yet set.
CREATE PROCEDURE Information_Rule()
BEGIN
  UPDATE Information SET Information.GuardID =
    (SELECT P.GuardID FROM rules P
     WHERE Information.CartID = P.CardID AND Information.DDate >= P.SDate AND Information.DDate <= P.EDate LIMIT 1)
  WHERE Information.GuardID IS NULL;
  UPDATE Information SET Information.LocationName =
    (SELECT L.Name FROM Location AS L WHERE L.ID = Information.CartID LIMIT 1)
  WHERE Information.LocationName IS NULL;
END //

-- A location record with no guard takes the guard of the last guard record before it (in ID order).
CREATE PROCEDURE Information_Cursor()
BEGIN
  DECLARE done INT DEFAULT 0;
  DECLARE tmpID int;
  DECLARE tmpGuardID1, tmpGuardID2, tmpLocID1, tmpLocID2 varchar(20);
  DECLARE mycursor CURSOR FOR SELECT Information.ID, Information.GuardID, Information.LocationName FROM Information ORDER BY Information.ID;
  DECLARE CONTINUE HANDLER FOR NOT FOUND SET done = 1;
  OPEN mycursor;
  FETCH mycursor INTO tmpID, tmpGuardID1, tmpLocID1;
  WHILE done = 0 DO
    IF tmpGuardID2 IS NOT NULL THEN
      IF (tmpGuardID2 <> tmpGuardID1) OR (tmpGuardID1 IS NULL) THEN
        SET tmpGuardID1 = tmpGuardID2;
      END IF;
    ELSEIF (tmpGuardID1 IS NOT NULL) AND (tmpLocID2 IS NULL) THEN
      SET tmpGuardID2 = tmpGuardID1;
    ELSEIF tmpGuardID1 IS NOT NULL THEN
      UPDATE Information SET Information.GuardID = tmpGuardID1 WHERE Information.ID = tmpID;
    END IF;
    FETCH mycursor INTO tmpID, tmpGuardID2, tmpLocID2;
  END WHILE;
  CLOSE mycursor;
END //

-- Records downloaded from a device wait in DumpTemp until they are moved into Information.

CREATE PROCEDURE DumpTemp_Insert(CartID char(8), DDate char(10), TTime char(5), DeviceName char(50), Flag int, SerialNumber nvarchar(6))
  INSERT INTO DumpTemp (CartID, DDate, TTime, DeviceName, Flag, SerialNumber)
  VALUES (CartID, DDate, TTime, DeviceName, Flag, SerialNumber) //

-- As in SqlText, Flag takes no part in the search.
CREATE PROCEDURE DumpTemp_Search(CartID char(8), DDate char(10), TTime char(5), DeviceName nvarchar(50), Flag int)
  SELECT * FROM Information
  WHERE Information.CartID = CartID AND Information.DDate = DDate AND Information.TTime = TTime AND Information.DeviceName = DeviceName
  UNION
  SELECT * FROM DumpTemp
  WHERE DumpTemp.CartID = CartID AND DumpTemp.DDate = DDate AND DumpTemp.TTime = TTime AND DumpTemp.DeviceName = DeviceName //

CREATE PROCEDURE DumpTemp_Rule()
BEGIN
  UPDATE DumpTemp SET DumpTemp.GuardID =
    (SELECT P.GuardID FROM rules P
     WHERE DumpTemp.CartID = P.CardID AND DumpTemp.DDate >= P.SDate AND DumpTemp.DDate <= P.EDate);
  UPDATE DumpTemp SET DumpTemp.LocationName =
    (SELECT L.Name FROM Location AS L WHERE L.ID = DumpTemp.CartID);
  SELECT * FROM DumpTemp;
END //

CREATE PROCEDURE DumpTemp_Display()
  SELECT DumpTemp.*, CONCAT(Guard.Name, ' ', Guard.Family) AS GuardName
  FROM DumpTemp LEFT OUTER JOIN Guard ON DumpTemp.GuardID = Guard.GuardID
  ORDER BY DumpTemp.ID //

CREATE PROCEDURE DumpTemp_Delete()
  DELETE FROM DumpTemp WHERE DumpTemp.ID > 0 //

-- Moves DumpTemp's records into Information, drops those already there and returns their count.
CREATE PROCEDURE DumpTemp_InsertToInformation()
BEGIN
  DECLARE done INT DEFAULT 0;
  DECLARE vID, vGuardID, NewId int;
  DECLARE vCartID char(8);
  DECLARE vDDate char(10);
  DECLARE vTTime char(5);
  DECLARE vSerialNumber nvarchar(6);
  DECLARE vDeviceName, vLocationName nvarchar(50);
  DECLARE vFlag BOOLEAN;
  DECLARE CountRepeatedRec int DEFAULT 0;
  DECLARE cur CURSOR FOR SELECT DumpTemp.ID, DumpTemp.CartID, DumpTemp.DDate, DumpTemp.TTime, DumpTemp.DeviceName,
    DumpTemp.GuardID, DumpTemp.LocationName, DumpTemp.Flag, DumpTemp.SerialNumber FROM DumpTemp;
  DECLARE CONTINUE HANDLER FOR NOT FOUND SET done = 1;
  OPEN cur;
  FETCH cur INTO vID, vCartID, vDDate, vTTime, vDeviceName, vGuardID, vLocationName, vFlag, vSerialNumber;
  WHILE done = 0 DO
    IF NOT EXISTS (SELECT * FROM Information WHERE Information.CartID = vCartID AND Information.DDate = vDDate
                   AND Information.TTime = vTTime AND Information.DeviceName = vDeviceName AND Information.SerialNumber = vSerialNumber) THEN
      INSERT INTO Information (CartID, DDate, TTime, DeviceName, GuardID, LocationName, Flag, SerialNumber)
      VALUES (vCartID, vDDate, vTTime, vDeviceName, vGuardID, vLocationName, vFlag, vSerialNumber);
      SET NewId = LAST_INSERT_ID();
      IF NewId > 0 THEN
        DELETE FROM DumpTemp WHERE DumpTemp.ID = vID;
      END IF;
    ELSE
      SET CountRepeatedRec = CountRepeatedRec + 1;
      DELETE FROM DumpTemp WHERE DumpTemp.ID = vID;
    END IF;
    FETCH cur INTO vID, vCartID, vDDate, vTTime, vDeviceName, vGuardID, vLocationName, vFlag, vSerialNumber;
  END WHILE;
  CLOSE cur;
  SELECT CountRepeatedRec;
END //

-- Invalid records and their repair. A record's device is invalid where it is no Device, its card where it is
-- neither a location tag nor a guard card within its rule's dates, its guard where no rule or no Guard gives one.

CREATE PROCEDURE InvalidCard_GetList(FromDate nvarchar(10), ToDate nvarchar(10), SelectMode nvarchar(50))
BEGIN
  SELECT total.*, a.InvalidDevice, b.InvalidCart, c.InvalidGuard
  FROM Information AS total
  LEFT OUTER JOIN
    (SELECT i.ID, '1' AS InvalidDevice FROM Information i
     WHERE NOT EXISTS (SELECT * FROM Device d WHERE i.DeviceName = d.Name) OR i.DeviceName IS NULL) AS a
    ON total.ID = a.ID
  LEFT OUTER JOIN
    (SELECT i.ID, '1' AS InvalidCart FROM Information i
     WHERE (NOT EXISTS (SELECT * FROM Location l WHERE i.CartID = l.ID)
            AND NOT EXISTS (SELECT * FROM rules g WHERE i.CartID = g.CardID AND i.DDate >= g.SDate AND i.DDate <= g.EDate))
        OR i.CartID IS NULL) AS b
    ON total.ID = b.ID
  LEFT OUTER JOIN
    (SELECT i.ID, '1' AS InvalidGuard FROM Information i
     WHERE (i.GuardID IS NULL AND NOT EXISTS (SELECT * FROM rules g WHERE i.CartID = g.CardID))
        OR (i.GuardID IS NOT NULL AND NOT EXISTS (SELECT * FROM Guard g WHERE i.GuardID = g.GuardID))) AS c
    ON total.ID = c.ID
  WHERE total.DDate >= FromDate AND total.DDate <= ToDate
    AND (SelectMode = 'AllRow'
         OR (SelectMode = 'InvalidRow' AND (a.InvalidDevice IS NOT NULL OR b.InvalidCart IS NOT NULL OR c.InvalidGuard IS NOT NULL)))
  ORDER BY total.ID;
END //

-- All the records of the dates, for the repair form.
CREATE PROCEDURE InvalidCard_Display(BDate nvarchar(10), EDate nvarchar(10))
  SELECT f.*, CONCAT(g.Name, ' ', g.Family) AS GuardName
  FROM Information f LEFT OUTER JOIN Guard g ON f.GuardID = g.GuardID
  WHERE f.DDate >= BDate AND f.DDate <= EDate
  ORDER BY f.DDate, f.TTime //

-- Guard card records (no location) whose guard is missing or no Guard.
CREATE PROCEDURE InvalidCard_GuardID(BDate nvarchar(10), EDate nvarchar(10))
  SELECT f.*
  FROM Information f
  WHERE f.LocationName IS NULL AND (f.GuardID IS NULL OR NOT EXISTS (SELECT * FROM Guard g WHERE g.GuardID = f.GuardID))
    AND f.DDate >= BDate AND f.DDate <= EDate
  ORDER BY f.DDate, f.TTime //

-- Records with neither a guard nor a known location.
CREATE PROCEDURE InvalidCard_GuardIDLocation(BDate nvarchar(10), EDate nvarchar(10))
  SELECT f.*
  FROM Information f
  WHERE f.GuardID IS NULL AND (f.LocationName IS NULL OR NOT EXISTS (SELECT * FROM Location l WHERE l.Name = f.LocationName))
    AND f.DDate >= BDate AND f.DDate <= EDate
  ORDER BY f.DDate, f.TTime //

-- As SqlText's first CREATE (its second fails as a repeat): records with no device or an unknown one.
CREATE PROCEDURE InvalidCard_DeviceName(BDate nvarchar(10), EDate nvarchar(10))
  SELECT f.* FROM Information f
  WHERE f.DDate >= BDate AND f.DDate <= EDate AND (f.DeviceName IS NULL OR f.DeviceName NOT IN (SELECT Device.Name FROM Device))
  ORDER BY f.DDate, f.TTime //

CREATE PROCEDURE InvalidCard_UpdateGuardID(GuardID int, ID int)
  UPDATE Information SET Information.GuardID = GuardID WHERE Information.ID = ID //

CREATE PROCEDURE InvalidCard_UpdateFirstGuardID(CartID int, GuardID int, ID int)
  UPDATE Information SET Information.CartID = CartID, Information.GuardID = GuardID WHERE Information.ID = ID //

-- The location of the tree node LocationID gives the record its card and location name.
CREATE PROCEDURE InvalidCard_UpdateLocationID(LocationID int, ID int)
BEGIN
  DECLARE LocID int;
  DECLARE LocName nvarchar(255);
  SELECT Location.ID, Location.Name INTO LocID, LocName FROM Location WHERE Location.Node = LocationID LIMIT 1;
  UPDATE Information SET Information.CartID = LocID, Information.LocationName = LocName WHERE Information.ID = ID;
END //

CREATE PROCEDURE InvalidCard_InsertGuardID(GuardID int, ID int)
  UPDATE Information SET Information.GuardID = GuardID WHERE Information.ID = ID //

CREATE PROCEDURE InvalidCard_InsertLocation(ID int, LocationName nvarchar(50))
  UPDATE Information SET Information.LocationName = LocationName WHERE Information.ID = ID //

CREATE PROCEDURE InvalidCard_InsertDeviceName(ID int, DeviceName nvarchar(50))
  UPDATE Information SET Information.DeviceName = DeviceName WHERE Information.ID = ID //

-- The guard (location) of a record, where its time lies in BeginTime..EndTime and its date in FromDate..UntilDate.
CREATE PROCEDURE InvalidCard_InsertGuardIDs(GuardID int, ID int, DeviceName nvarchar(50), TTime char(5), BeginTime nvarchar(5),
    EndTime nvarchar(5), FromDate nvarchar(10), UntilDate nvarchar(10), DDate nvarchar(10))
  UPDATE Information SET Information.GuardID = GuardID
  WHERE Information.ID = ID AND TTime >= BeginTime AND TTime <= EndTime AND Information.DeviceName = DeviceName
    AND FromDate <= DDate AND UntilDate >= DDate //

CREATE PROCEDURE InvalidCard_InsertLocations(ID int, LocationName nvarchar(50), DeviceName nvarchar(50), TTime char(5),
    BeginTime nvarchar(5), EndTime nvarchar(5), FromDate nvarchar(10), UntilDate nvarchar(10), DDate nvarchar(10))
  UPDATE Information SET Information.LocationName = LocationName
  WHERE Information.ID = ID AND TTime >= BeginTime AND TTime <= EndTime AND Information.DeviceName = DeviceName
    AND FromDate <= DDate AND UntilDate >= DDate //

-- Patrol deviations (variance) of a guard's shift.

CREATE PROCEDURE Variance_Insert(GuardID int, ShiftID int, LocID int, TTime char(5), `Variance` int, CountVariance int,
    CountSookhte int, `Sum` int, DDate char(10))
  INSERT INTO `Variance` (GuardID, ShiftID, LocID, TTime, `Variance`, CountVariance, CountSookhte, `Sum`, DDate)
  VALUES (GuardID, ShiftID, LocID, TTime, `Variance`, CountVariance, CountSookhte, `Sum`, DDate) //

CREATE PROCEDURE Variance_Display(GuardID int, ShiftID int)
  SELECT * FROM `Variance` v WHERE v.GuardID = GuardID AND v.ShiftID = ShiftID ORDER BY v.ID //

CREATE PROCEDURE Variance_Delete(GuardID int, ShiftID int)
  DELETE FROM `Variance` WHERE `Variance`.GuardID = GuardID AND `Variance`.ShiftID = ShiftID //

-- The locations of the guard's shift on the date that no record of the date reached.
CREATE PROCEDURE RptVariance_NotLocation(`date` nvarchar(10), shiftid int, Guardid int)
  SELECT Shift_Detail.LocID, Calender.GuardID, Calender.Date, Calender.ShiftID, Location.Name AS locName,
         CONCAT(Guard.Name, ' ', Guard.Family) AS GuardName
  FROM Calender INNER JOIN Shift_Detail ON Calender.ShiftID = Shift_Detail.ShiftID
    LEFT OUTER JOIN Location ON Shift_Detail.LocID = Location.Node
    LEFT OUTER JOIN Guard ON Calender.GuardID = Guard.GuardID
  WHERE Calender.Date = `date` AND Calender.ShiftID = shiftid AND Calender.GuardID = Guardid
    AND Shift_Detail.LocID NOT IN
      (SELECT IFNULL(Location_1.Node, 0) FROM Information LEFT OUTER JOIN Location AS Location_1
         ON Information.LocationName = Location_1.Name
       WHERE Information.DDate = `date`) //

-- The shift's details that pass midnight.
CREATE PROCEDURE Variance_IncDate(ShiftID int)
  SELECT * FROM Shift_Detail WHERE Shift_Detail.BTime >= Shift_Detail.ETime AND Shift_Detail.ShiftID = ShiftID //

CREATE PROCEDURE Information_ListByGuardDate(GuardID nvarchar(10), `Date` nvarchar(10))
  SELECT * FROM Information i WHERE i.GuardID = GuardID AND i.DDate = `Date` //

CREATE PROCEDURE Sp_GetLastCheck(DDate nvarchar(10), GaurdId nvarchar(10), BeginTime nvarchar(10))
  SELECT Information.TTime FROM Information
  WHERE Information.DDate = DDate AND Information.TTime > BeginTime AND Information.GuardID = GaurdId
  ORDER BY Information.ID DESC LIMIT 1 //

-- The main patrol report and the rule and guard reports (jobs 15, 17)
-- rptmain_Display as the last ALTER in Connection.SqlText: isNormalTime = 0 is the night form
-- (from btime on fromdate to etime on todate, plus the middle dates clause as the T-SQL writes it),
-- otherwise dates and times each between their bounds. Only records of active locations with a guard
-- and a location whose three filter flags are 0 (the rptInformation_UpdateFlag* procedures set them).

CREATE PROCEDURE rptmain_Display(fromdate char(10), todate char(10), midfromdate char(10), midtoDate char(10),
                                 btime nvarchar(10), etime nvarchar(10), isNormalTime int)
BEGIN
  IF isNormalTime = 0 THEN
    SELECT i.*, g.Name AS gName, g.Family, CONCAT(g.Name, ' ', g.Family) AS Name1, l.ID AS lID, d.ID AS dID, l.Active
    FROM Information AS i LEFT OUTER JOIN Guard AS g ON i.GuardID = g.GuardID
      LEFT OUTER JOIN Device AS d ON i.DeviceName = d.Name
      LEFT OUTER JOIN Location AS l ON i.LocationName = l.Name
    WHERE ((i.DDate = fromdate AND i.TTime >= btime AND i.TTime <= '23:59')
           OR (midfromdate <> '' AND (i.DDate >= midfromdate AND i.DDate <= midtoDate))
           OR (i.DDate = todate AND i.TTime >= '00:00' AND i.TTime <= etime))
      AND l.Active = 1
      AND i.FlagG = 0 AND i.FlagD = 0 AND i.FlagL = 0 AND i.GuardID IS NOT NULL AND i.LocationName <> '';
  ELSE
    SELECT i.*, g.Name AS gName, g.Family, CONCAT(g.Name, ' ', g.Family) AS Name1, l.ID AS lID, d.ID AS dID, l.Active
    FROM Information AS i LEFT OUTER JOIN Guard AS g ON i.GuardID = g.GuardID
      LEFT OUTER JOIN Device AS d ON i.DeviceName = d.Name
      LEFT OUTER JOIN Location AS l ON i.LocationName = l.Name
    WHERE i.DDate >= fromdate AND i.DDate <= todate AND i.TTime >= btime AND i.TTime <= etime
      AND l.Active = 1
      AND i.FlagG = 0 AND i.FlagD = 0 AND i.FlagL = 0 AND i.GuardID IS NOT NULL AND i.LocationName <> '';
  END IF;
END //

-- The report's filter flags: all records at once, or the records of one guard, location (by its ID,
-- through its name as the report joins them) or device.

CREATE PROCEDURE rptInformation_UpdateFlag1(flagg BOOLEAN, flagd BOOLEAN, flagl BOOLEAN)
  UPDATE Information SET Information.FlagG = flagg, Information.FlagD = flagd, Information.FlagL = flagl //

CREATE PROCEDURE rptInformation_UpdateFlagg(flagg BOOLEAN)
  UPDATE Information SET Information.FlagG = flagg //

CREATE PROCEDURE rptInformation_UpdateFlagD(flagD BOOLEAN)
  UPDATE Information SET Information.FlagD = flagD //

CREATE PROCEDURE rptInformation_UpdateFlagL(flagL BOOLEAN)
  UPDATE Information SET Information.FlagL = flagL //

CREATE PROCEDURE rptInformation_UpdateFlagGuard(flag BOOLEAN, GuardId int)
  UPDATE Information SET Information.FlagG = flag WHERE Information.GuardID = GuardId //

CREATE PROCEDURE rptInformation_UpdateFlagLocation(flag BOOLEAN, LocId char(8))
  UPDATE Information SET Information.FlagL = flag
  WHERE Information.LocationName IN (SELECT Location.Name FROM Location WHERE Location.ID = LocId) //

CREATE PROCEDURE rptInformation_UpdateFlagDevice(flag BOOLEAN, Device nvarchar(50))
  UPDATE Information SET Information.FlagD = flag WHERE Information.DeviceName = Device //

-- The locations marked (or not) in the checkpoint tree (Location_flag, Location_flag1).

CREATE PROCEDURE Location_displayflag(flag BOOLEAN)
  SELECT * FROM Location WHERE Location.Flag = flag ORDER BY Location.Node //

-- The rule and guard reports. Guard.Flag marks the guards chosen for them: rptRule_DisplayGuard lists
-- the guards with their mark, rptRule_UpdateFlag/_UpdateFlagGuard set it for all guards or one,
-- rptRule_Insert gives the card rules of the marked guards in force during the period, and
-- rptGuard_Insert the guards whose mark is flag.

CREATE PROCEDURE rptRule_UpdateFlag(flag BOOLEAN)
  UPDATE Guard SET Guard.Flag = flag //

CREATE PROCEDURE rptRule_UpdateFlagGuard(Flag BOOLEAN, GuardID int)
  UPDATE Guard SET Guard.Flag = Flag WHERE Guard.GuardID = GuardID //

CREATE PROCEDURE rptRule_DisplayGuard()
  SELECT Guard.GuardID, Guard.Name, Guard.Family, CONCAT(Guard.Name, ' ', Guard.Family) AS Name1, Guard.Flag
  FROM Guard ORDER BY Guard.GuardID //

CREATE PROCEDURE rptRule_Insert(fromdate char(10), untildate char(10))
  SELECT r.ID, r.GuardID, r.CardID, r.SDate, r.EDate, g.Name, g.Family, CONCAT(g.Name, ' ', g.Family) AS Name1
  FROM rules AS r INNER JOIN Guard AS g ON r.GuardID = g.GuardID
  WHERE g.Flag = 1 AND r.SDate <= untildate AND r.EDate >= fromdate
  ORDER BY r.GuardID, r.SDate //

CREATE PROCEDURE rptGuard_Insert(flag BOOLEAN)
  SELECT Guard.GuardID, Guard.Name, Guard.Family, CONCAT(Guard.Name, ' ', Guard.Family) AS Name1
  FROM Guard WHERE Guard.Flag = flag ORDER BY Guard.GuardID //


DELIMITER ;
