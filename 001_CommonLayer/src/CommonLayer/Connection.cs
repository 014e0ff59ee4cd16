/*
 * Applies one large T-SQL script that brings a SQL Server database to the tables, columns, rows
 * and stored procedures this program expects, and exposes four connection settings with fallback
 * values. Srv, Db, Uid and Pwd return a value assigned on this object, or the matching value of
 * the objdataConnection instance while that override is null. SqlText builds its connection string
 * from a new DataLayer.Connection rather than from those properties. It then splits the embedded
 * script on "GO" and runs each piece in order through the shared SqlComPro command, SqladaptPro
 * adapter and Sqlcnn connection, skipping any piece that throws. SetConnection writes values onto
 * another DataLayer.Connection instance, and CheckDataConnection hands the connection test to
 * DataLayer.DataAcc.
 */
using System;
using DataLayer;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace CommonLayer
{
  /// <summary>
  /// Each instance owns one SqlConnection, one SqlCommand and one SqlDataAdapter, and SqlText
  /// rewrites their key settings on every call. Anything a caller stores in
  /// Sqlcnn.ConnectionString, SqlComPro.CommandText, CommandType or Connection, or
  /// SqladaptPro.SelectCommand before calling SqlText is overwritten. Because these objects are
  /// shared instance state, two overlapping SqlText calls on one instance would reassign the same
  /// command and connection under each other.
  /// </summary>
  public class Connection
    {
        #region Declaration---------------------------------------------------------------

        /// <summary>
        /// Fallback source for Srv, Db, Uid and Pwd, created once with this object. The getters ask
        /// it on every read and keep no copy here, so a value it reports differently later shows up
        /// on the next get of any property still without an override.
        /// </summary>
        private DataLayer.Connection objdataConnection = new DataLayer.Connection();
       
        /// <summary>
        /// Connection used by every batch in SqlText. SqlText replaces its ConnectionString at the
        /// start of each call. It is never opened explicitly here: SqlDataAdapter.Fill opens it
        /// when it is closed and closes it again afterwards, so it is normally closed between
        /// batches.
        /// </summary>
        public System.Data.SqlClient.SqlConnection Sqlcnn = new System.Data.SqlClient.SqlConnection();
        /// <summary>
        /// One command object is reused for every batch. CommandText, CommandType and Connection
        /// are reassigned on each loop pass, so after SqlText returns it still holds the text of
        /// the last piece produced by the split.
        /// </summary>
        public System.Data.SqlClient.SqlCommand SqlComPro = new System.Data.SqlClient.SqlCommand();
        /// <summary>
        /// SqladaptPro runs whatever SelectCommand holds, not only SELECT queries, so SqlText uses
        /// it to execute DDL, updates and procedure definitions as well as queries.
        /// </summary>
        public System.Data.SqlClient.SqlDataAdapter SqladaptPro = new System.Data.SqlClient.SqlDataAdapter();
        /// <summary>
        /// Receives the result set of the current batch. SqlText replaces it before every Fill, so
        /// after the loop it holds at most the rows of the last batch, and most batches, being DDL,
        /// leave it without rows.
        /// </summary>
        private DataTable _dtPro = new DataTable();
        #endregion
        #region Properties----------------------------------------------------------------
        /// <summary>
        /// Server-name override; null means fall back to objdataConnection.ServerName.
        /// </summary>
        private string _srv;
        /// <summary>
        /// Only null triggers the fallback. If Srv was never set and ServerName reports "S1", Srv
        /// returns "S1". After Srv = "S2" it returns "S2" whatever ServerName reports. An empty
        /// string assigned here is returned as is and does not fall back.
        /// </summary>
        public string Srv
          {
            get
            {
                return _srv ?? objdataConnection.ServerName;
            }
            // Assigning null removes the override, so the next get reads
            // objdataConnection.ServerName again.
            set { _srv = value; }
        }
        /// <summary>
        /// Database-name override; null means fall back to objdataConnection.DBName.
        /// </summary>
        private string _db;
        /// <summary>
        /// Same rule as Srv: a non-null assignment, including an empty string, hides DBName until
        /// null is assigned again. SqlText does not read this property, so it has no effect on
        /// which database the script targets.
        /// </summary>
        public string Db
          {
              get
              {
                  return _db ?? objdataConnection.DBName;
              }
              // Stores the value without checking it, so any string, including one that names no
              // existing database, is kept.
              set { _db = value; }
        }
        /// <summary>
        /// User-name override; null means fall back to objdataConnection.Uname.
        /// </summary>
        private string _uid;
        /// <summary>
        /// Returns the override when non-null, otherwise the current Uname of the fallback
        /// instance. Like the other three properties, it is independent of the User ID that SqlText
        /// puts into its connection string.
        /// </summary>
        public string Uid
        {
            get
            {
                return _uid ?? objdataConnection.Uname;
            }
            // A later assignment replaces an earlier one, and null restores the fallback.
            set { _uid = value; }
        }
        /// <summary>
        /// Password override; null means fall back to objdataConnection.Password.
        /// </summary>
        private string _pwd;
        /// <summary>
        /// Read on each get from the override or the fallback instance. Nothing in this class
        /// combines Pwd with Srv, Db or Uid into a connection string.
        /// </summary>
        public string Pwd
        {
            get
            {
                return _pwd ?? objdataConnection.Password;
            }
            // Accepts null to return to the fallback, and any other string, including an empty
            // one, to replace it.
            set { _pwd = value; }
        }
        #endregion
        #region Method---------------------------------------------------------------------
        /// <summary>
        /// Assigns the arguments to a newly built DataLayer.Connection in a different order from
        /// the parameter list: db goes to DBName, srv to ServerName, uid to Uname and pwd to
        /// Password. It does not assign _srv, _db, _uid or _pwd, and it does not touch
        /// objdataConnection or Sqlcnn. Callers passing positional arguments must keep the srv, db,
        /// uid, pwd order of the signature.
        /// </summary>
        public void SetConnection(string srv,string db,string uid,string pwd )
      {
            // This is a separate instance from objdataConnection and is held only in this local,
            // so what these assignments lead to depends on the property setters of
            // DataLayer.Connection.
            DataLayer.Connection set=new DataLayer.Connection ();
          set.DBName=db;
          set.ServerName =srv;
          set.Uname =uid;
          set.Password=pwd;
        }
        /// <summary>
        /// Runs the embedded script batch by batch, in script order, on one connection, and returns
        /// nothing. No result, error or count of failed batches reaches the caller. A batch that
        /// throws is skipped and the next one still runs. Later batches rely on earlier ones: a
        /// procedure is dropped before it is recreated, and rptmain_Display is created and later
        /// replaced by an ALTER. Reordering text inside the script therefore changes the final
        /// schema.
        /// </summary>
        public void SqlText()
        {
            // The server, database, user and password come from this fresh DataLayer.Connection,
            // not from Srv, Db, Uid or Pwd. Overrides set on this object therefore have no effect
            // on where the script runs.
            DataLayer.Connection getvalues = new DataLayer.Connection ();
            // The builder's collection initializer adds each key and value, quoting values where
            // needed, and ConnectionString joins them as key=value pairs separated by semicolons.
            // For example, server S and database D give a string beginning Data Source=S;Initial
            // Catalog=D;Persist Security Info=True. SQL authentication is used through User ID and
            // password. With Persist Security Info set to True, the password stays readable in
            // Sqlcnn.ConnectionString after the connection opens.
            Sqlcnn.ConnectionString = new System.Data.Common.DbConnectionStringBuilder { { "Data Source", getvalues.ServerName }, { "Initial Catalog", getvalues.DBName },
                { "Persist Security Info", "True" }, { "User ID", getvalues.Uname }, { "password", getvalues.Password } }.ConnectionString;
           
            
             // Script of batches separated by GO. It adds SerialNumber to Information and DumpTemp
             // and DeviceType to Device. It takes the INFORMATION_SCHEMA.COLUMNS branch when the
             // product version's first four characters read 8.00, and the sys.columns branch
             // otherwise; a version string 10.50.x yields 10.5, which numeric(4,2) holds as 10.50.
             // It then alters some procedures, drops and recreates many others, adds Calender
             // shift columns, seeds a Shift row with Id -1 and an Admin user when missing, and
             // creates DumpTemp if absent.
             string query=
@"
 declare @sqlVers numeric(4,2)
    select @sqlVers = left(cast(serverproperty('productversion') as varchar), 4)
    IF(@sqlVers = 8.00) 
    BEGIN
	    if not exists ( select * from INFORMATION_SCHEMA.COLUMNS  where TABLE_NAME='Information' and COLUMN_NAME='SerialNumber' )
            BEGIN
                ALTER TABLE [dbo].[Information] ADD [SerialNumber] NVARCHAR(6) null
            END
        ELSE
            ALTER TABLE [dbo].[Information] ALTER   COLUMN [SerialNumber] NVARCHAR(6) null
    END
    ELSE IF not EXISTS(SELECT * FROM sys.columns  WHERE Name = N'SerialNumber' AND Object_ID = Object_ID(N'Information'))
        BEGIN
                  ALTER TABLE [dbo].[Information] ADD [SerialNumber] NVARCHAR(6) null
        END
    ELSE
            ALTER TABLE [dbo].[Information] ALTER   COLUMN [SerialNumber] NVARCHAR(6) null
 
GO

    declare @sqlVers numeric(4,2)
    select @sqlVers = left(cast(serverproperty('productversion') as varchar), 4)
    IF(@sqlVers = 8.00) 
    BEGIN
	    if not exists ( select * from INFORMATION_SCHEMA.COLUMNS  where TABLE_NAME='DumpTemp' and COLUMN_NAME='SerialNumber' )
            BEGIN
                ALTER TABLE [dbo].[DumpTemp] ADD [SerialNumber] NVARCHAR(6) null
            END
            ELSE
                ALTER TABLE [dbo].[DumpTemp] ALTER   COLUMN [SerialNumber] NVARCHAR(6) null
    END
    ELSE IF not EXISTS(SELECT * FROM sys.columns  WHERE Name = N'SerialNumber' AND Object_ID = Object_ID(N'DumpTemp'))
        BEGIN
            ALTER TABLE [dbo].[DumpTemp] ADD [SerialNumber] NVARCHAR(6) null
        END
    ELSE
            ALTER TABLE [dbo].[DumpTemp] ALTER   COLUMN [SerialNumber] NVARCHAR(6) null
        

GO
    declare @sqlVers numeric(4,2)
    select @sqlVers = left(cast(serverproperty('productversion') as varchar), 4)
    IF(@sqlVers = 8.00) 
    BEGIN
	    if not exists ( select * from INFORMATION_SCHEMA.COLUMNS  where TABLE_NAME='Device' and COLUMN_NAME='DeviceType' )
            BEGIN
                ALTER TABLE [dbo].[Device] ADD [DeviceType] int DEFAULT ((0))
            END
    END
    ELSE IF not EXISTS(SELECT * FROM sys.columns  WHERE Name = N'DeviceType' AND Object_ID = Object_ID(N'Device'))
    BEGIN
                ALTER TABLE [dbo].[Device] ADD [DeviceType] int DEFAULT ((0))
    END
        
GO
ALTER PROCEDURE [dbo].[Users_Update_Pwd]
      (@Password nvarchar(100), 
       @Name nvarchar(20))
AS
UPDATE    Users
SET       Password =@Password 
WHERE [Name] = @Name

GO

ALTER PROCEDURE [dbo].[Device_Insert] 
   (
	@Name nvarchar(30),
	@Flag int,
	@DeviceType int
	)
AS

  insert into Device
         (Name,Flag,DeviceType)
  values (@Name,@Flag,@DeviceType)

GO

                ALTER TABLE Calender ADD Shift2ID int NULL;
                GO
                ALTER TABLE Calender ADD Shift3ID int NULL;
                GO
               ALTER TABLE Users ALTER COLUMN [Password] nvarchar(50);

GO

                if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[Users_DisplayEng]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
                drop procedure [dbo].[Users_DisplayEng]




               GO

                if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[Users_Display]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
                drop procedure [dbo].[Users_Display]
               GO

                if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[Information_Cursor]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
                drop procedure [dbo].[Information_Cursor]

                GO

                if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[DumpTemp_Delete]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
                drop procedure [dbo].[DumpTemp_Delete]

                GO
                if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[DumpTemp_InsertToInformation]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
                drop procedure [dbo].[DumpTemp_InsertToInformation]

                GO
                if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[DumpTemp_Display]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
                drop procedure [dbo].[DumpTemp_Display]

                GO
                if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[DumpTemp_Insert]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
                drop procedure [dbo].[DumpTemp_Insert]

                GO
                if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[RptVariance_NotLocation]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
                drop procedure [dbo].[RptVariance_NotLocation]

                GO
                if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[InvalidCard_InsertGuardIDs]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
                drop procedure [dbo].[InvalidCard_InsertGuardIDs]

                GO
                if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[InvalidCard_InsertLocations]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
                drop procedure [dbo].[InvalidCard_InsertLocations]

                GO
                if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[BackUpDataBase]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
                drop procedure [dbo].[BackUpDataBase]

                
                GO  
                if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[rptmain_Display]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
                drop procedure [dbo].[rptmain_Display]

                GO 
                if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[Calender_DisplayShift]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
                drop procedure [dbo].[Calender_DisplayShift]

                GO 
                if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[Calender_DisplayShiftV]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
                drop procedure [dbo].[Calender_DisplayShiftV]

                GO 
                
                if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[Information_ListByGuardDate]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
                drop procedure [dbo].[Information_ListByGuardDate]

                GO 

                if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[Information_Display]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
                drop procedure [dbo].[Information_Display]

                GO 

                if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[InvalidCard_DeviceName]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
                drop procedure [dbo].[InvalidCard_DeviceName]

                GO 

                if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[Variance_Insert]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
                drop procedure [dbo].[Variance_Insert]

               
                GO 
 
                if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[InvalidCard_DeviceName]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
                drop procedure [dbo].[InvalidCard_DeviceName]

                GO  
                if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[Information_Rule]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
                drop procedure [dbo].[Information_Rule]

                GO 
                if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[InvalidCard_InsertDeviceName]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
                drop procedure [dbo].[InvalidCard_InsertDeviceName]

                GO 
                if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[variance_IncDate]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
                drop procedure [dbo].[variance_IncDate]

                GO 
                if not exists(select * from Shift where id=-1)
                insert INTO Shift([Id],[Name])
                VALUES (-1,'')

                GO
                if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[rptCalender_List1]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
                drop procedure [dbo].[rptCalender_List1]

GO
if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[Users_Add_ColumnIsPassCoded]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
drop procedure [dbo].[Users_Add_ColumnIsPassCoded]

GO
if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[Users_DisplayColumn_IsPassCoded]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
drop procedure [dbo].[Users_DisplayColumn_IsPassCoded]

GO

if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[Users_Update_Pwd1]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
drop procedure [dbo].[Users_Update_Pwd1]

GO
if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[Calender_DisplayDate1]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
drop procedure [dbo].[Calender_DisplayDate1]

GO
if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[Calender_DisplayMainByDate]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
drop procedure [dbo].[Calender_DisplayMainByDate]
GO
if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[Device_Update]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
                drop procedure [dbo].[Device_Update]
               
             GO                 
             CREATE PROCEDURE [dbo].[RptVariance_NotLocation]
              (
                @date nvarchar(10),
                @shiftid int,
                @Guardid int
                )

                AS

                SELECT     Shift_Detail.LocID, Calender.GuardID, Calender.Date, Calender.ShiftID, Location.Name AS locName, 
                                      Guard.Name + ' ' + Guard.Family AS GuardName
                FROM         Calender INNER JOIN
                                      Shift_Detail ON Calender.ShiftID = Shift_Detail.ShiftID LEFT OUTER JOIN
                                      Location ON Shift_Detail.LocID = Location.Node LEFT OUTER JOIN
                                      Guard ON Calender.GuardID = Guard.GuardID
                WHERE     (Calender.Date = @date) AND (Calender.ShiftID = @shiftid) AND (Calender.GuardID = @Guardid) AND (Shift_Detail.LocID NOT IN
                                          (SELECT     ISNULL(Location_1.Node, 0) AS Node
                                             FROM         Information LEFT OUTER JOIN
                                                                   Location AS Location_1 ON Information.LocationName COLLATE SQL_Latin1_General_CP1_CI_AS = Location_1.Name
                                             WHERE     (Information.DDate = @date))) 

                GO  
                Create PROCEDURE [dbo].[BackUpDataBase]	

                @address nvarchar(255)	

                AS
				DECLARE @CurrentDBName AS varchar(50)  = DB_NAME()
                backup database @CurrentDBName  TO DISk = @address

                GO
                ALTER TABLE [dbo].[Variance]
	                ADD [DDate] char(10) NULL

                GO
                CREATE PROCEDURE [dbo].[InvalidCard_InsertLocations]
                (
	                @ID int,
	                @LocationName nvarchar(50),
	                @DeviceName nvarchar(50),
	                @TTime char(5),
	                @BeginTime nvarchar(5),
	                @EndTime nvarchar(5),
	                @FromDate nvarchar(10),
	                @UntilDate nvarchar(10),
	                @DDate nvarchar(10)
                )
                as 

                update Information
                set LocationName=@LocationName
                where ID=@ID and @TTime>=@BeginTime and @TTime<=@EndTime and DeviceName=@DeviceName
	                and @FromDate <= @DDate and @UntilDate >= @DDate


                GO
                CREATE PROCEDURE [dbo].[InvalidCard_InsertGuardIDs]
                                (
                    @GuardID int,
                    @ID int,
                    @DeviceName nvarchar(50),
                    @TTime char(5),
                    @BeginTime nvarchar(5),
                    @EndTime nvarchar(5),
	                @FromDate nvarchar(10),
	                @UntilDate nvarchar(10),
	                @DDate nvarchar(10)
                )
                as 

                update Information
                set GuardID=@GuardID
                where ID=@ID and @TTime>=@BeginTime and @TTime<=@EndTime and DeviceName=@DeviceName
	                and @FromDate <= @DDate and @UntilDate >= @DDate


                GO
                CREATE PROCEDURE [dbo].[rptmain_Display]
	                (
			  
                    @fromdate char(10),
				    @todate char(10),
				    @midfromdate char(10),
				    @midtodate char(10),
                    @btime nvarchar(10),
                    @etime nvarchar(10),
				    @isNormalTime int
	                )

                AS
            	    if(@isNormalTime = 0)
					    SELECT    i.*, g.Name AS gName, g.Family,g.name+' '+g.family as Name1, l.ID AS lID, d.ID AS dID, l.Active
                	
					    FROM         dbo.Information AS i LEFT OUTER JOIN
										      dbo.Guard AS g ON i.GuardID = g.GuardID LEFT OUTER JOIN
										      dbo.Device AS d ON i.DeviceName = d.Name LEFT OUTER JOIN
										      dbo.Location AS l ON i.LocationName COLLATE SQL_Latin1_General_CP1_CI_AS = l.Name
					    WHERE                 ((i.DDate=@fromdate AND i.TTime>=@btime and i.TTime <= '23:59') 
											    OR  (@midfromdate <> ''   and (i.DDate>=@midfromdate AND i.DDate<=@midtodate)) 
											    OR (i.DDate=@todate AND i.TTime>='00:00' and i.TTime <= @etime)) 
											    and (l.Active=1)
				    else
					    SELECT    i.*, g.Name AS gName, g.Family,g.name+' '+g.family as Name1, l.ID AS lID, d.ID AS dID, l.Active
                	
					    FROM         dbo.Information AS i LEFT OUTER JOIN
										      dbo.Guard AS g ON i.GuardID = g.GuardID LEFT OUTER JOIN
										      dbo.Device AS d ON i.DeviceName = d.Name LEFT OUTER JOIN
										      dbo.Location AS l ON i.LocationName COLLATE SQL_Latin1_General_CP1_CI_AS = l.Name
					    WHERE                 i.DDate>=@fromdate 
										      and  i.DDate<=@todate
										      and  i.TTime>=@btime
										      and  i.TTime<=@etime
										      and (l.Active=1)

                GO
                CREATE PROCEDURE dbo.Variance_Insert

	                (
	                @GuardID int, 
	                @ShiftID int,
	                @LocID int ,
	                @TTime char(5),
	                @Variance int,
	                @CountVariance int,
	                @CountSookhte int,
	                @Sum int,
	                @DDate char(10)
	                )

                AS
                insert into Variance
	                (GuardID,ShiftID,LocID,TTime,Variance,CountVariance,CountSookhte,[Sum],DDate)
	                values (@GuardID,@ShiftID,@LocID,@TTime,@Variance,@CountVariance,@CountSookhte,@Sum,@DDate)
                GO
                CREATE PROCEDURE dbo.variance_IncDate
                (
                  @ShiftID int
                )
                as
	                (
                      SELECT * FROM Shift_Detail
                      WHERE BTime>=ETime AND ShiftID=@ShiftID 
	                )

                GO
                CREATE PROCEDURE dbo.Calender_DisplayShift
                as
                select distinct [Name],ID from shift
                where id<>-1
                
                GO
                CREATE PROCEDURE dbo.Calender_DisplayShiftV
                (
                @shiftid int,
                @Guardid int
                )

                as
                SELECT     dbo.Calender.*, dbo.Calender.ID , dbo.Calender.GuardID , dbo.Calender.Date, dbo.Calender.ShiftID
                FROM         dbo.Calender 
                where (dbo.Calender.GuardID=@GuardID) and (dbo.Calender.shiftid=@shiftid)

                GO
                CREATE PROCEDURE [dbo].[Information_Display] 

                AS
	                select Information.*,Guard.name+' '+ Guard.Family as GuardName from Information LEFT OUTER JOIN
                                      dbo.Guard ON dbo.Information.GuardID = dbo.Guard.GuardID order by information.ID

                GO
                CREATE PROCEDURE dbo.InvalidCard_DeviceName 
	                (
	                @BDate nvarchar(10),
	                @EDate nvarchar(10)	
	                )

                AS
                Select f.* from Information f 
	                where (f.DDate>=@BDate) and (f.DDate<=@EDate) and ((f.DeviceName is null) OR (f.DeviceName NOT IN (SELECT name FROM dbo.Device)))
	                order by f.DDate,f.TTime

                GO

               CREATE PROCEDURE [dbo].[DumpTemp_Insert] 
                    (
                    @CartID char(8),
                    @DDate char(10),
                    @TTime char(5),
                    @DeviceName char(50),
                    @Flag int,
					@SerialNumber nvarchar(6)
                     )
                    AS

                    insert into DumpTemp
                    (CartID,DDate,TTime,DeviceName,Flag, SerialNumber)
                    values
                    (@CartID,@DDate,@TTime,@DeviceName,@Flag, @SerialNumber)

	                
                GO
                CREATE PROCEDURE [dbo].[DumpTemp_Display] 
                AS
                    SELECT DumpTemp.*,Guard.name+' '+ Guard.Family as GuardName FROM DumpTemp LEFT OUTER JOIN
                                      dbo.Guard ON dbo.DumpTemp.GuardID = dbo.Guard.GuardID ORDER BY dumptemp.id


                GO
                CREATE PROCEDURE [dbo].[DumpTemp_InsertToInformation]
                AS
                BEGIN
	                DECLARE @ID INT
	                DECLARE @CartID char(8)
	                DECLARE @DDate char(10)
	                DECLARE @TTime char(5)
	                DECLARE @SerialNumber nvarchar(6)
	                DECLARE @DeviceName nvarchar(50)
	                DECLARE @GuardID int
	                DECLARE @LocationName nvarchar(50)
	                DECLARE @Flag bit
	                DECLARE @NewId int
	                DECLARE @CountRepeatedRec  int = 0

	                DECLARE cur CURSOR FOR SELECT ID, CartID, DDate, TTime, DeviceName, GuardID, LocationName,Flag,  SerialNumber FROM DumpTemp
	                OPEN cur

	                FETCH NEXT FROM cur INTO  @ID, @CartID, @DDate, @TTime, @DeviceName, @GuardID, @LocationName, @Flag, @SerialNumber

	                WHILE @@FETCH_STATUS = 0 BEGIN
		                IF(NOT EXISTS(SELECT * from Information WHERE CartID = @CartID AND DDate = @DDate AND TTime = @TTime AND DeviceName = @DeviceName AND SerialNumber = @SerialNumber) )
			                BEGIN 
				                INSERT INTO Information (CartID,DDate,TTime,DeviceName,GuardID,LocationName,Flag,SerialNumber)	  
				                VALUES 
				                (@CartID, @DDate, @TTime, @DeviceName, @GuardID, @LocationName, @Flag, @SerialNumber )
				                SET  @NewId =  SCOPE_IDENTITY()
				                IF(@NewId > 0)
					                DELETE FROM DumpTemp WHERE ID = @ID 
			                END 
		                ELSE
			                BEGIN		
								SET @CountRepeatedRec = @CountRepeatedRec + 1			
				                DELETE FROM DumpTemp WHERE ID= @ID	
				               
			                END		
		                FETCH NEXT FROM cur INTO @ID, @CartID, @DDate, @TTime, @DeviceName, @GuardID, @LocationName, @Flag, @SerialNumber
	                END

	                CLOSE cur    
	                DEALLOCATE cur
					 SELECT @CountRepeatedRec
                END

                GO
                CREATE PROCEDURE [dbo].[DumpTemp_Delete]
                AS
	                delete from DumpTemp
	                where ID > 0

                GO
                CREATE PROCEDURE [dbo].[DumpTemp_Rule] 
                As

                update DumpTemp  
                set GuardID =
                (select P.GuardID mainGuardID
                from rules P 
                where  DumpTemp.CartID = p.CardID 
                and DumpTemp.DDate>=p.SDate 
                and DumpTemp.DDate<=p.EDate)

                update DumpTemp  
                set LocationName=
                (select Name from Location as L
                where L.ID = DumpTemp.CartID)
                
                select * from DumpTemp

                GO

                CREATE PROCEDURE [dbo].[Information_Rule] 

                As

                update Information  
                set GuardID =
                (select TOP 1 P.GuardID mainGuardID
                from rules P 
                where  Information.CartID = p.CardID 
                and Information.DDate>=p.SDate 
                and Information.DDate<=p.EDate)
                WHERE information.guardid IS NULL;

                update Information  
                set LocationName=
                (select TOP 1 Name from Location as L
                where L.ID = Information.CartID)
                WHERE information.locationname IS NULL;
                
                
                

                GO
                CREATE PROCEDURE dbo.Information_Cursor

                as

                declare
                  @tmpGuardID1 as varchar(20),
                  @tmpGuardID2 as varchar(20),
                  @tmpLocID1 as varchar(20),
                  @tmpLocID2 as varchar(20)

                declare mycursor cursor
                dynamic
                  local
                for select GuardID,LocationName from Information 
                declare @cursor cursor
                set @cursor = mycursor
                open mycursor
                fetch NEXT from @cursor into @tmpGuardID1,@tmpLocID1 
                -------------------------------------------------
                while @@FETCH_STATUS = 0
                begin
                  
                  if @tmpGuardID2 is not null 
                  begin
                    if (@tmpGuardID2 <> @tmpGuardID1) or (@tmpGuardID1 is null)
                      set @tmpGuardID1=@tmpGuardID2
                  end
                  else
                  if (@tmpGuardID1 is not null) and (@tmpLocID2 is null) 
	                set @tmpGuardID2=@tmpGuardID1
                  else
                  if  (@tmpGuardID1 is not null) 
                    update Information
                    set GuardID = @tmpGuardID1
                    where current of @cursor
                fetch NEXT from @cursor into @tmpGuardID2,@tmpLocID2
                end


                close mycursor
                deallocate  mycursor

                GO
                CREATE PROCEDURE dbo.InvalidCard_DeviceName 
	            (
	            @BDate nvarchar(10),
	            @EDate nvarchar(10)	
	            )

                AS
	            select f.*, g.name+' '+ g.Family as GuardName from Information f left outer join Guard g ON f.GuardID=g.GuardID
	             where (f.GuardID is null) and (f.LocationName is not null) and (f.DDate>=@BDate) and (f.DDate<=@EDate)
	             order by f.DDate,f.TTime

                GO
                CREATE PROCEDURE dbo.InvalidCard_InsertDeviceName

                (
                   @ID int,
                   @DeviceName nvarchar(50)
                )
                As 

                UPDATE Information
                SET DeviceName=@DeviceName
                where ID=@ID               

                GO

                if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[Calender_DisplayShiftGuard]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
                drop procedure [dbo].[Calender_DisplayShiftGuard]

                GO                 
                CREATE PROCEDURE [dbo].[Calender_DisplayShiftGuard]
                @GuardID NVARCHAR(10),
                @ShiftID INT,
                @Date NVARCHAR(10)
                as
                SELECT * FROM dbo.Calender c WHERE GuardID=@GuardID AND (ShiftID=@ShiftID OR Shift2ID=@ShiftID OR Shift3ID=@ShiftID) AND Date=@Date;             

                GO

                CREATE PROCEDURE [dbo].[Information_ListByGuardDate] 
                @guardID NVARCHAR(10),
			    @date  NVARCHAR(10)			    
                AS
                SELECT * FROM dbo.Information i WHERE  i.GuardID=@guardID AND i.DDate=@date;
                GO
                CREATE PROCEDURE dbo.rptCalender_List1

	                (
	                @GuardID numeric,
	                @DDate nvarchar(10),
	                @ShiftID numeric
	                )

                AS
                SELECT     TOP 100 PERCENT dbo.Calender.ShiftID, dbo.Information.DDate, dbo.Information.CartID, dbo.Information.TTime, dbo.Information.GuardID, 
                                      dbo.Shift.Name, dbo.Shift_Detail.ETime, dbo.Shift_Detail.BTime, dbo.Shift_Detail.MinInterval, dbo.Shift_Detail.MaxInterval, 
                                      dbo.Information.LocationName, dbo.Location.Node,'Shift1' AS shiftNo
                FROM         dbo.Shift INNER JOIN
                                      dbo.Shift_Detail ON dbo.Shift.ID = dbo.Shift_Detail.ShiftID INNER JOIN
                                      dbo.Calender ON dbo.Shift.ID = dbo.Calender.ShiftID INNER JOIN
                                      dbo.Location ON dbo.Shift_Detail.LocID = dbo.Location.Node RIGHT OUTER JOIN
                                      dbo.Information ON dbo.Calender.GuardID = dbo.Information.GuardID AND 
                                      dbo.Calender.Date COLLATE SQL_Latin1_General_CP1_CI_AS = dbo.Information.DDate AND 
                                      dbo.Location.Name = dbo.Information.LocationName COLLATE SQL_Latin1_General_CP1_CI_AS
                WHERE     (dbo.Information.DDate = @DDate) AND (dbo.Information.GuardID = @GuardID) AND (dbo.Calender.ShiftID = @ShiftID)and(dbo.Shift_Detail.BTime<=information.TTime)
                
                UNION
                SELECT     TOP 100 PERCENT dbo.Calender.Shift2ID, dbo.Information.DDate, dbo.Information.CartID, dbo.Information.TTime, dbo.Information.GuardID, 
                                      dbo.Shift.Name, dbo.Shift_Detail.ETime, dbo.Shift_Detail.BTime, dbo.Shift_Detail.MinInterval, dbo.Shift_Detail.MaxInterval, 
                                      dbo.Information.LocationName, dbo.Location.Node,'Shift2' AS shiftNo
                FROM         dbo.Shift INNER JOIN
                                      dbo.Shift_Detail ON dbo.Shift.ID = dbo.Shift_Detail.ShiftID INNER JOIN
                                      dbo.Calender ON dbo.Shift.ID = dbo.Calender.Shift2ID INNER JOIN
                                      dbo.Location ON dbo.Shift_Detail.LocID = dbo.Location.Node RIGHT OUTER JOIN
                                      dbo.Information ON dbo.Calender.GuardID = dbo.Information.GuardID AND 
                                      dbo.Calender.Date COLLATE SQL_Latin1_General_CP1_CI_AS = dbo.Information.DDate AND 
                                      dbo.Location.Name = dbo.Information.LocationName COLLATE SQL_Latin1_General_CP1_CI_AS
                WHERE     (dbo.Information.DDate = @DDate) AND (dbo.Information.GuardID = @GuardID) AND (dbo.Calender.Shift2ID = @ShiftID)and(dbo.Shift_Detail.BTime<=information.TTime)
                
                UNION
                SELECT     TOP 100 PERCENT dbo.Calender.Shift3ID, dbo.Information.DDate, dbo.Information.CartID, dbo.Information.TTime, dbo.Information.GuardID, 
                                      dbo.Shift.Name, dbo.Shift_Detail.ETime, dbo.Shift_Detail.BTime, dbo.Shift_Detail.MinInterval, dbo.Shift_Detail.MaxInterval, 
                                      dbo.Information.LocationName, dbo.Location.Node,'Shift3' AS shiftNo
                FROM         dbo.Shift INNER JOIN
                                      dbo.Shift_Detail ON dbo.Shift.ID = dbo.Shift_Detail.ShiftID INNER JOIN
                                      dbo.Calender ON dbo.Shift.ID = dbo.Calender.Shift3ID INNER JOIN
                                      dbo.Location ON dbo.Shift_Detail.LocID = dbo.Location.Node RIGHT OUTER JOIN
                                      dbo.Information ON dbo.Calender.GuardID = dbo.Information.GuardID AND 
                                      dbo.Calender.Date COLLATE SQL_Latin1_General_CP1_CI_AS = dbo.Information.DDate AND 
                                      dbo.Location.Name = dbo.Information.LocationName COLLATE SQL_Latin1_General_CP1_CI_AS
                WHERE     (dbo.Information.DDate = @DDate) AND (dbo.Information.GuardID = @GuardID) AND (dbo.Calender.Shift3ID = @ShiftID)and(dbo.Shift_Detail.BTime<=information.TTime)
                ORDER BY dbo.Information.LocationName, dbo.Information.DDate, dbo.Information.TTime

                GO
                IF NOT EXISTS (SELECT * FROM sys.objects WHERE object_id = OBJECT_ID(N'[dbo].[DumpTemp]') AND type in (N'U'))
                CREATE TABLE [dbo].[DumpTemp] (
	                    [ID]               int NOT NULL IDENTITY(1, 1),
	                    [CartID]           char(8) NULL,
	                    [DDate]            char(10) NULL,
	                    [TTime]            char(5) NULL,
	                    [DeviceName]       nvarchar(50) NULL,
	                    [GuardID]          int NULL,
	                    [LocationName]     nvarchar(50) NULL,
	                    [FlagG]            bit NULL,
	                    [FlagD]            bit NULL,
	                    [FlagL]            bit NULL,
	                    [Flag]             bit NULL
                )
                GO
                ALTER TABLE [dbo].[DumpTemp]
                    ADD
                    PRIMARY KEY
                    ([ID])

                GO
                ALTER TABLE [dbo].[Variance]
	                ADD [DDate] char(10) NULL                
        GO
        if not exists (select * from sysindexes where name = 'PK_Information')
        ALTER TABLE dbo.Information ADD CONSTRAINT
	        PK_Information PRIMARY KEY CLUSTERED 
	        (
	        ID
	        ) WITH( STATISTICS_NORECOMPUTE = OFF, IGNORE_DUP_KEY = OFF, ALLOW_ROW_LOCKS = ON, ALLOW_PAGE_LOCKS = ON) ON [PRIMARY]

        GO

ALTER PROCEDURE [dbo].[ShiftDetail_Display1]
(
@ID numeric
)
AS

SELECT     dbo.Shift_Detail.*, dbo.Location.Name,dbo.Location.Node,dbo.Location.ID locationID,'('+NAME+') : '+BTime+' ---> '+ETime as shiftdetail
FROM         dbo.Shift_Detail LEFT OUTER JOIN
                      dbo.Location ON dbo.Shift_Detail.LocID = dbo.Location.Node
where dbo.Shift_Detail.ShiftID=@ID AND dbo.Location.Active=1;
GO
if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[InvalidCard_UpdateGuardID]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
                drop procedure [dbo].[InvalidCard_UpdateGuardID]

GO 
CREATE PROCEDURE [dbo].[InvalidCard_UpdateGuardID]
                                (
                    @GuardID int,
                    @ID int
                   
                )
                as 

                update Information
                set GuardID=@GuardID
                where ID=@ID ;
GO
if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[InvalidCard_GetList]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
                drop procedure [dbo].[InvalidCard_GetList]

GO 
CREATE PROCEDURE [dbo].[InvalidCard_GetList] 
@FromDate NVARCHAR(10),
@ToDate NVARCHAR(10),
@SelectMode NVARCHAR(50)
AS

IF (@SelectMode='AllRow')
BEGIN	
	SELECT  total.*,a.InvalidDevice,b.InvalidCart,c.InvalidGuard
	FROM 
	(SELECT * FROM dbo.Information) AS total
	left outer join
	(SELECT * ,'1' AS InvalidDevice,'0' AS InvalidCart,'0' AS InvalidGuard FROM dbo.Information  
	WHERE  NOT EXISTS (SELECT * FROM dbo.Device d WHERE dbo.Information.DeviceName=d.[Name])  OR dbo.Information.DeviceName IS NULL ) as a 
	ON total.id=a.id
	left outer  JOIN
	(SELECT * ,'0' AS InvalidDevice,'1' AS InvalidCart,'0' AS InvalidGuard FROM dbo.Information  
	WHERE  (NOT EXISTS (SELECT * FROM dbo.Location l WHERE dbo.Information.CartID=l.ID)	AND	NOT EXISTS (	SELECT * FROM dbo.rules g WHERE dbo.Information.CartID=g.cardID AND dbo.Information.DDate>= g.SDate and dbo.Information.DDate<=g.EDate) ) OR (dbo.Information.CartID IS NULL)  ) as b 
	ON total.id=b.ID
	left outer JOIN
	(SELECT * ,'0' AS InvalidDevice,'0' AS InvalidCart,'1' AS InvalidGuard FROM dbo.Information 
	WHERE ((dbo.Information.GuardID IS null) AND (NOT EXISTS (SELECT * FROM dbo.rules g where dbo.Information.CartID=g.cardID ))) OR ((dbo.Information.GuardID IS not null)	AND	(NOT EXISTS (SELECT * FROM dbo.Guard g where dbo.Information.GuardID=g.GuardID )))) as c
	ON total.ID=c.ID
	WHERE (total.DDate>=@FromDate) AND (total.DDate<=@ToDate)
	ORDER BY total.ID;
RETURN;
END
IF (@SelectMode='InvalidRow')
BEGIN
	SELECT  total.*,a.InvalidDevice,b.InvalidCart,c.InvalidGuard
	FROM 
	(SELECT * FROM dbo.Information) AS total
	left outer join
	(SELECT * ,'1' AS InvalidDevice,'0' AS InvalidCart,'0' AS InvalidGuard FROM dbo.Information  
	WHERE  NOT EXISTS (SELECT * FROM dbo.Device d WHERE dbo.Information.DeviceName=d.[Name])  OR dbo.Information.DeviceName IS NULL ) as a 
	ON total.id=a.id
	left outer  JOIN
	(SELECT * ,'0' AS InvalidDevice,'1' AS InvalidCart,'0' AS InvalidGuard FROM dbo.Information  
	WHERE  (NOT EXISTS (SELECT * FROM dbo.Location l WHERE dbo.Information.CartID=l.ID)	AND	NOT EXISTS (	SELECT * FROM dbo.rules g WHERE dbo.Information.CartID=g.cardID AND dbo.Information.DDate>= g.SDate and dbo.Information.DDate<=g.EDate) ) OR (dbo.Information.CartID IS NULL)  ) as b 
	ON total.id=b.ID
	left outer JOIN
	(SELECT * ,'0' AS InvalidDevice,'0' AS InvalidCart,'1' AS InvalidGuard FROM dbo.Information 
	WHERE ((dbo.Information.GuardID IS null) AND (NOT EXISTS (SELECT * FROM dbo.rules g where dbo.Information.CartID=g.cardID ))) OR ((dbo.Information.GuardID IS not null)	AND	(NOT EXISTS (SELECT * FROM dbo.Guard g where dbo.Information.GuardID=g.GuardID )))) as c
	ON total.ID=c.ID
	WHERE 
	((a.InvalidDevice IS NOT NULL) OR (b.InvalidCart IS NOT null) OR (c.InvalidGuard IS NOT null))
	AND (total.DDate>=@FromDate) AND (total.DDate<=@ToDate)
	ORDER BY total.ID;
RETURN;
END
GO

if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[InvalidCard_UpdateLocationID]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
                drop procedure [dbo].[InvalidCard_UpdateLocationID]

GO 
 CREATE PROCEDURE [dbo].[InvalidCard_UpdateLocationID]
                                (
                    @LocationID int,
                    @ID int
                   
                )
                as 
DECLARE @LocID AS INT 
DECLARE @LocName AS NVARCHAR(255)             

SELECT @LocID=ID,@LocName=[Name] FROM dbo.Location WHERE node=@LocationID;

                update Information
                set CartID=@LocID,LocationName=@LocName
                where ID=@ID ;
GO
if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[InvalidCard_UpdateFirstGuardID]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
                drop procedure [dbo].[InvalidCard_UpdateFirstGuardID]

GO 

CREATE PROCEDURE [dbo].[InvalidCard_UpdateFirstGuardID]
                               (
                    @CartID int,
                    @GuardID INT,
                    @ID int
                   
                )
                as 

                update Information
                set CartID=@CartID,GuardID=@GuardID
                where ID=@ID ;
GO

ALTER PROCEDURE [dbo].[DumpTemp_Search] 
                @Cartid CHAR(8),
                @DDate CHAR(10),
                @TTime CHAR(5),
                @DeviceName NVARCHAR(50),
                @flag bit
                AS
                 (SELECT * FROM dbo.Information WHERE cartid=@cartid AND DDate=@DDate AND TTime=@TTime AND DeviceName=@DeviceName
					UNION
					SELECT * FROM dbo.DumpTemp WHERE cartid=@cartid AND DDate=@DDate AND TTime=@TTime AND DeviceName=@DeviceName)

GO

ALTER PROCEDURE [dbo].[Calender_DisplayMain]
(
@GuardID int
)
AS
	
	SELECT     dbo.Calender.ID , dbo.Calender.GuardID , dbo.Calender.Date, dbo.Calender.ShiftID ,dbo.Calender.Shift2ID,dbo.Calender.Shift3ID ,
                      sh1.NAME name1,sh2.NAME name2,sh3.NAME name3
FROM         dbo.Calender LEFT OUTER JOIN
                      dbo.Shift sh1 ON dbo.Calender.ShiftID = sh1.ID                      
                      LEFT OUTER JOIN dbo.Shift sh2 ON dbo.Calender.Shift2ID=sh2.id
                      LEFT OUTER JOIN dbo.Shift sh3 ON dbo.Calender.Shift3ID=sh3.id
                      where dbo.Calender.GuardID=@GuardID
GO





if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[DumpTemp_Search]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
                drop procedure [dbo].[DumpTemp_Search]
GO 
CREATE PROCEDURE [dbo].[DumpTemp_Search] 
                @Cartid CHAR(8),
                @DDate CHAR(10),
                @TTime CHAR(5),
                @DeviceName NVARCHAR(50),
                @flag bit
                AS
                    (SELECT * FROM dbo.Information WHERE cartid=@cartid AND DDate=@DDate AND TTime=@TTime AND DeviceName=@DeviceName
					UNION
					SELECT * FROM dbo.DumpTemp WHERE cartid=@cartid AND DDate=@DDate AND TTime=@TTime AND DeviceName=@DeviceName)


GO





if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[Information_UpdateFlagNew]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
                drop procedure [dbo].[Information_UpdateFlagNew]
GO 
CREATE PROCEDURE [dbo].[Information_UpdateFlagNew]
(
@flag int
)

AS

SELECT * FROM dbo.Guard
SELECT * FROM dbo.Information


 --UPDATE dbo.Information SET FlagG=NULL WHERE guradid NOT EXISTS (SELECT * FROM GuardID g WHERE dbo.Information.GuardID=g.GuardID)





 SELECT * FROM dbo.Information 
 WHERE 
 NOT EXISTS (SELECT * FROM dbo.Device d WHERE dbo.Information.DeviceName=d.[Name]) 
 OR dbo.Information.DeviceName IS NULL;
 SELECT * FROM dbo.Information 
 WHERE 
 (
	(	
		NOT EXISTS (SELECT * FROM dbo.Location l WHERE dbo.Information.CartID=l.ID)
	) 
		AND 
	(

		NOT EXISTS (SELECT * FROM dbo.Guard g WHERE dbo.Information.CartID=g.GuardID)
	) 
)
OR (dbo.Information.CartID IS NULL);

GO





if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[Guard_DisplayRules]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
                drop procedure [dbo].[Guard_DisplayRules]
GO 
CREATE PROCEDURE [dbo].[Guard_DisplayRules] 
AS
SELECT     g.*,r.cardID,r.SDate,r.EDate,r.ID AS ruleID
FROM        Guard g LEFT OUTER JOIN rules r ON g.GuardID=r.GuardID
--WHERE ((r.sdate<=@TagMinDate and r.edate>=@TagMaxDate) OR (r.SDate<=@TagMinDate AND r.EDate>=@TagMinDate) OR (r.SDate<=@TagMaxDate AND r.EDate>=@TagMaxDate)) AND (CardID=@CardID)
ORDER BY name
GO
ALTER PROCEDURE [dbo].[calender_Update]

(
	  @ID  numeric,
	  @ShiftID NUMERIC,
	  @ShiftIndex numeric
	  )
	
	
AS
IF @ShiftIndex=1
Begin
UPDATE    Calender
SET       ShiftID = @ShiftID 
WHERE     ID=@ID
END;
IF @ShiftIndex=2
Begin
UPDATE    Calender
SET       Shift2ID = @ShiftID 
WHERE     ID=@ID
END;
IF @ShiftIndex=3
Begin
UPDATE    Calender
SET       Shift3ID = @ShiftID 
WHERE     ID=@ID
END;

GO


             CREATE PROCEDURE [dbo].[Users_Add_ColumnIsPassCoded]
             As
              IF NOT EXISTS (SELECT * FROM INFORMATION_SCHEMA.COLUMNS
              WHERE TABLE_NAME = 'Users' AND COLUMN_NAME = 'IsPasswordCoded')
              BEGIN
              ALTER TABLE Users ADD IsPasswordCoded bit NOT NULL DEFAULT(1) 
              END


GO

             CREATE PROCEDURE [dbo].[Users_DisplayColumn_IsPassCoded]
             As
             SELECT * FROM INFORMATION_SCHEMA.COLUMNS WHERE TABLE_NAME = 'Users' AND COLUMN_NAME = 'IsPasswordCoded'


GO
             CREATE PROCEDURE [dbo].[Users_Update_Pwd1]
             (@Password nvarchar(100), 
              @UserId int)
             AS
             UPDATE    Users
             SET       Password =@Password  
             WHERE ID = @UserId


GO
CREATE PROCEDURE [dbo].[Calender_DisplayDate1]
(
@FirstDate nvarchar(10),
@SecondDate nvarchar(10),
@GuardId numeric
)

AS

	SELECT     dbo.Calender.ID , dbo.Calender.GuardID , dbo.Calender.Date, dbo.Calender.ShiftID ,dbo.Calender.Shift2ID,dbo.Calender.Shift3ID ,
                      sh1.NAME name1,sh2.NAME name2,sh3.NAME name3
FROM         dbo.Calender LEFT OUTER JOIN
                      dbo.Shift sh1 ON dbo.Calender.ShiftID = sh1.ID                      
                      LEFT OUTER JOIN dbo.Shift sh2 ON dbo.Calender.Shift2ID=sh2.id
                      LEFT OUTER JOIN dbo.Shift sh3 ON dbo.Calender.Shift3ID=sh3.id
                      WHERE dbo.Calender.GuardID=@GuardId AND dbo.Calender.Date>=@FirstDate 
                       AND dbo.Calender.Date<=@SecondDate



GO
CREATE PROCEDURE [dbo].[Calender_DisplayMainByDate]
(
@GuardID int,
@Date nvarchar(10)
)
AS
	
	SELECT     dbo.Calender.ID , dbo.Calender.GuardID , dbo.Calender.Date, dbo.Calender.ShiftID ,dbo.Calender.Shift2ID,dbo.Calender.Shift3ID ,
                      sh1.NAME name1,sh2.NAME name2,sh3.NAME name3
FROM         dbo.Calender LEFT OUTER JOIN
                      dbo.Shift sh1 ON dbo.Calender.ShiftID = sh1.ID                      
                      LEFT OUTER JOIN dbo.Shift sh2 ON dbo.Calender.Shift2ID=sh2.id
                      LEFT OUTER JOIN dbo.Shift sh3 ON dbo.Calender.Shift3ID=sh3.id
                      where ((dbo.Calender.GuardID=@GuardID) AND (dbo.Calender.[Date] like  ('%'+@Date+'%')))


GO
IF NOT EXISTS (SELECT * FROM dbo.Users WHERE Name='Admin')

             begin
             INSERT INTO users(name,Password,Access,usertype,State,IsPasswordCoded)
           VALUES('Admin','MTQ4OTE=','111','0','0','True')
           END


GO
CREATE PROCEDURE [dbo].[Users_Display] 
AS
SELECT     Users.*  , UserTypeName =  case usertype when 0 then N'مديرسيستم'  else N'عادي' end
FROM         Users WHERE name!='Admin'


GO
CREATE PROCEDURE [dbo].[Users_DisplayEng] 
AS
SELECT     Users.*  , UserTypeName =  case usertype when 0 then 'Administrator'  else 'Ordinary user' end
FROM         Users WHERE name!= 'مدیر'


GO

ALTER PROCEDURE [dbo].[rptmain_Display]
(
			  
@fromdate char(10),
@todate char(10),
@midfromdate char(10),
@midtodate char(10),
@btime nvarchar(10),
@etime nvarchar(10),
@isNormalTime int
)
AS
if(@isNormalTime = 0)
	SELECT    i.*, g.Name AS gName, g.Family,g.name+' '+g.family as Name1, l.ID AS lID, d.ID AS dID, l.Active
                	
	FROM         dbo.Information AS i LEFT OUTER JOIN
							dbo.Guard AS g ON i.GuardID = g.GuardID LEFT OUTER JOIN
							dbo.Device AS d ON i.DeviceName = d.Name LEFT OUTER JOIN
							dbo.Location AS l ON i.LocationName COLLATE SQL_Latin1_General_CP1_CI_AS = l.Name
	WHERE                 ((i.DDate=@fromdate AND i.TTime>=@btime and i.TTime <= '23:59') 
							OR  (@midfromdate <> ''   and (i.DDate>=@midfromdate AND i.DDate<=@midtodate)) 
							OR (i.DDate=@todate AND i.TTime>='00:00' and i.TTime <= @etime)) 
							and (l.Active=1)
                            and i.flagg= 0 and i.flagd= 0 and i.flagl= 0 and i.GuardID is not null and i.LocationName <> ''	
else
	SELECT    i.*, g.Name AS gName, g.Family,g.name+' '+g.family as Name1, l.ID AS lID, d.ID AS dID, l.Active
                	
	FROM         dbo.Information AS i LEFT OUTER JOIN
							dbo.Guard AS g ON i.GuardID = g.GuardID LEFT OUTER JOIN
							dbo.Device AS d ON i.DeviceName = d.Name LEFT OUTER JOIN
							dbo.Location AS l ON i.LocationName COLLATE SQL_Latin1_General_CP1_CI_AS = l.Name
	WHERE                 i.DDate>=@fromdate 
							and  i.DDate<=@todate
							and  i.TTime>=@btime
							and  i.TTime<=@etime
							and (l.Active=1)
                            and i.flagg= 0 and i.flagd= 0 and i.flagl= 0 and i.GuardID is not null and i.LocationName <> ''	
GO 
                if exists (select * from dbo.sysobjects where id = object_id(N'[dbo].[Calendar_ShiftIDUpdate]') and OBJECTPROPERTY(id, N'IsProcedure') = 1)
                drop procedure [dbo].[Calendar_ShiftIDUpdate]

GO
CREATE PROCEDURE [dbo].[Calendar_ShiftIDUpdate]
@NewShiftId INT,
@OldShiftId INT

AS

BEGIN 
UPDATE dbo.Calender
SET ShiftID=@NewShiftId
WHERE ShiftID=@OldShiftId 
END
   


BEGIN
UPDATE dbo.Calender
SET    Shift2ID=@NewShiftId
WHERE  Shift2ID=@OldShiftId
END

BEGIN
UPDATE dbo.Calender
SET     Shift3ID=@NewShiftId
WHERE   Shift3ID=@OldShiftId
END



GO
ALTER TABLE [dbo].[Calender] DROP CONSTRAINT [FK_mmCalender_Shift]

GO

CREATE PROCEDURE [dbo].[Device_Update]
	
	(
	@Name  nvarchar(50),
	@ID int ,
	@flag bit,
	@DeviceType int
	)
	
AS
update Device
set
	Name = @Name,
	flag = @flag,
	DeviceType = @DeviceType
where id=@id
GO

CREATE PROCEDURE [dbo].[Sp_GetLastCheck](
@DDate NVARCHAR(10),
@GaurdId NVARCHAR(10),
@BeginTime NVARCHAR(10)
)
AS
SELECT TOP(1) TTime FROM Information 
WHERE DDate = @DDate  AND  TTime > @BeginTime  AND GuardID = @GaurdId ORDER BY ID DESC
GO
";
            // The split is on the two upper-case characters GO wherever they occur, not only on
            // lines holding GO alone. Lower-case go is not a separator, and an upper-case GO
            // inside an identifier, comment or string literal added to the script would also cut a
            // batch in two. SqlClient does not itself understand GO, which is why the text is
            // split before it is sent.
            string[] separators = new string[] { "GO" };
            // StringSplitOptions.None keeps empty and whitespace-only pieces. The script ends with
            // GO followed by a line break, so the last element is just that whitespace. A text
            // containing three separators always produces four elements. Those blank pieces are
            // sent like any other, and whatever they raise is absorbed by the catch below.
            string[] batches = query.Split(separators, StringSplitOptions.None);
            // Each piece runs as its own batch. A variable such as @sqlVers, declared in several
            // batches, is therefore not visible from one batch to the next. Each CREATE or ALTER
            // PROCEDURE must stand as the first statement of its piece, as SQL Server requires,
            // which is why the separators sit directly before those statements.
            foreach (string batch in batches)
            {
                // CommandTimeout is never set here, so every batch gets the SqlCommand default of
                // 30 seconds. A batch that runs longer throws, and the catch below skips it like
                // any other failure.
                SqlComPro.CommandText = batch;
                // Text rather than StoredProcedure, because each piece is raw T-SQL, including
                // full procedure definitions, not the name of a procedure to call.
                SqlComPro.CommandType = CommandType.Text;
                // Assigned on every pass although it never changes inside the loop. The command
                // must have a connection before Fill can run it.
                SqlComPro.Connection = Sqlcnn;
                // A new table per batch keeps rows and columns from one batch from merging with
                // those of another. Defining a procedure returns no rows, so most passes end with
                // an empty table.
                _dtPro = new DataTable();
                // Fill runs SelectCommand, so this assignment is what makes the adapter execute
                // the current batch, whatever kind of statement it contains.
                SqladaptPro.SelectCommand = SqlComPro;
                // A failure stays local to its batch. On a rerun, for example, ALTER TABLE
                // Calender ADD Shift2ID fails because the column already exists, and a CREATE
                // PROCEDURE without a preceding drop fails if the procedure exists. Both are
                // swallowed and the loop moves on. The script's guarded IF EXISTS and IF NOT
                // EXISTS blocks cover only some of its statements, so reruns depend on this catch.
                try
                {
                    // Fill opens Sqlcnn if it is closed and closes it again afterwards, even when
                    // the batch throws. A failed batch therefore does not leave the connection
                    // open for the next one. If the server cannot be reached, every batch throws
                    // in turn and the method still returns normally.
                    SqladaptPro.Fill(_dtPro);
                }
                catch (Exception)
                {
                }
            }
        }
        /// <summary>
        /// Reports whether DataLayer.DataAcc can connect, by calling CheckConnection on a new
        /// DataAcc. It does not use Sqlcnn or the values of Srv, Db, Uid or Pwd, so its result
        /// reflects the connection settings DataAcc itself uses, and SqlText does not consult it
        /// before running the script.
        /// </summary>
        public bool CheckDataConnection()
        {
            DataLayer.DataAcc dataAcc = new DataLayer.DataAcc();
            // Returns CheckConnection's result unchanged. Any exception it raises is not caught
            // here and passes to the caller, unlike the batch errors inside SqlText.
            return dataAcc.CheckConnection();
        }
        #endregion
    }
}
