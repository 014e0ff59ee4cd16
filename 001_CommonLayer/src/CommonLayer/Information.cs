/*
 * Gives the rest of the program calls into the Information and DumpTemp tables, mostly through
 * named stored procedures and a few inline SQL statements. Every method creates its own DataAcc
 * and builds a SqlParameter array whose names have to match the names the procedure or statement
 * declares. It then passes that array, with an StType value, to DataAcc.Execute or
 * ExecuteTextCommand. Methods that read return the DataTable from DataAcc, and the others discard
 * the result. No state is kept in the class between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataLayer;
using System.Data;
using System.Data.SqlClient;

namespace CommonLayer
{
    public  class Information
    {
        public DataTable Display()
        {
            DataAcc obj = new DataAcc();

            // An empty array, not null, is passed when the procedure takes no arguments.
            SqlParameter[] param = new SqlParameter[0];

            return obj.Execute("Information_Display", StType.Procedure, param);
        }

        public void Insert(int cardId, string date, string time, string deviceName, int flag)
        {
            DataAcc obj = new DataAcc();

            SqlParameter[] param = new SqlParameter[5];

            param[0] = new SqlParameter();
            // This parameter carries cardId but is named @CartID. It has to keep the name the
            // procedure declares, not the name of the C# argument.
            param[0].ParameterName = "@CartID";
            param[0].Value = cardId;

            param[1] = new SqlParameter();
            param[1].ParameterName = "@DDate";
            param[1].Value = date;

            param[2] = new SqlParameter();
            param[2].ParameterName = "@TTime";
            param[2].Value = time;

            param[3] = new SqlParameter();
            param[3].ParameterName = "@DeviceName";
            param[3].Value = deviceName;

            param[4] = new SqlParameter();
            param[4].ParameterName = "@Flag";
            param[4].Value = flag;
            // Passes StType.NonQuery, and the caller gets nothing back.
            obj.Execute("Information_Insert", StType.NonQuery, param);
        }

        public void Cursor()
        {
            DataAcc obj = new DataAcc();

            SqlParameter[] param = new SqlParameter[0];

            // Passes StType.Procedure but drops the returned table, so only what the procedure
            // does in the database counts here.
            obj.Execute("Information_Cursor", StType.Procedure, param);
        }

        public void Rule()
        {
            DataAcc obj = new DataAcc();

            SqlParameter[] param = new SqlParameter[0];

            obj.Execute("Information_Rule", StType.NonQuery, param);
        }

        /// <summary>
        /// Sends a single flag value. Which rows change is decided by Information_UpdateFlag alone.
        /// </summary>
        public void UpdateFalg(int flag)
        {
            DataAcc obj = new DataAcc();

            SqlParameter[] param = new SqlParameter[1];

            param[0] = new SqlParameter();
            param[0].ParameterName = "@flag";
            param[0].Value = flag;

            obj.Execute("Information_UpdateFlag", StType.NonQuery, param);
        }

        public void Information_UpdateGuard(int guardId, int oldGuardId)
        {
            DataAcc obj = new DataAcc();

            SqlParameter[] param = new SqlParameter[2];

            param[0] = new SqlParameter();
            param[0].ParameterName = "@GuardID";
            param[0].Value = guardId;

            param[1] = new SqlParameter();
            param[1].ParameterName = "@Old_GuardID";
            param[1].Value = oldGuardId;

            obj.Execute("Information_UpdateGuardID", StType.Procedure, param);
        }

        public void Delete(int id)
        {
            DataAcc obj = new DataAcc();

            SqlParameter[] param = new SqlParameter[1];

            param[0] = new SqlParameter();
            param[0].ParameterName = "@ID";
            param[0].Value = id;

            obj.Execute("Information_Delete", StType.NonQuery, param);
        }

        /// <summary>
        /// حذف لیست گارد های چندین موقعیت زمان دار
        /// </summary>
        /// <param name="id"></param>
        public void Delete(List<int> id)
        {
            DataAcc obj = new DataAcc();

            // The list's Count sizes the ParameterValue, and then the whole list is bound under
            // @ID. It goes to the same procedure name as the single-id Delete, through a different
            // Execute overload.
            ParameterValue value = new ParameterValue(id.Count);

            value.AddParamWithValues("@ID", id);

            obj.Execute("Information_Delete", value);
        }

        public DataTable Display1()
        {
            DataAcc obj = new DataAcc();

            SqlParameter[] param = new SqlParameter[0];

            return obj.Execute("Information_Display1", StType.Procedure, param);
        }

        /// <summary>
        /// The dates and the mode are passed as strings without parsing, so their format is
        /// whatever InvalidCard_GetList expects.
        /// </summary>
        public DataTable GetInvalidData(string fromDate, string toDate, string selectMode)
        {
            DataAcc obj = new DataAcc();

            SqlParameter[] param = new SqlParameter[3];

            param[0] = new SqlParameter();
            param[0].ParameterName = "@FromDate";
            param[0].Value = fromDate;

            param[1] = new SqlParameter();
            param[1].ParameterName = "@ToDate";
            param[1].Value = toDate;

            param[2] = new SqlParameter();
            param[2].ParameterName = "@SelectMode";
            param[2].Value = selectMode;

            return obj.Execute("InvalidCard_GetList", StType.Procedure, param);
        }

        public void InsertToDumpTemp(int cardId, string date, string time, string deviceName, int flag, string serialNumberOfGuardE2)
        {
            DataAcc obj = new DataAcc();

            SqlParameter[] param = new SqlParameter[6];

            param[0] = new SqlParameter();
            param[0].ParameterName = "@CartID";
            param[0].Value = cardId;

            param[1] = new SqlParameter();
            param[1].ParameterName = "@DDate";
            param[1].Value = date;

            param[2] = new SqlParameter();
            param[2].ParameterName = "@TTime";
            param[2].Value = time;

            param[3] = new SqlParameter();
            param[3].ParameterName = "@DeviceName";
            param[3].Value = deviceName;

            param[4] = new SqlParameter();
            param[4].ParameterName = "@Flag";
            param[4].Value = flag;

            param[5] = new SqlParameter();
            param[5].ParameterName = "@SerialNumber";
            param[5].Value = serialNumberOfGuardE2;

            obj.Execute("DumpTemp_Insert", StType.NonQuery, param);
        }

        /// <summary>
        /// Uses the same five parameter names and values as Insert and returns the rows that
        /// DumpTemp_Search gives back.
        /// </summary>
        public DataTable SearchDumpTemp(int cardId, string date, string time, string deviceName, int flag)
        {
            DataAcc obj = new DataAcc();

            SqlParameter[] param = new SqlParameter[5];

            param[0] = new SqlParameter();
            param[0].ParameterName = "@CartID";
            param[0].Value = cardId;

            param[1] = new SqlParameter();
            param[1].ParameterName = "@DDate";
            param[1].Value = date;

            param[2] = new SqlParameter();
            param[2].ParameterName = "@TTime";
            param[2].Value = time;

            param[3] = new SqlParameter();
            param[3].ParameterName = "@DeviceName";
            param[3].Value = deviceName;

            param[4] = new SqlParameter();
            param[4].ParameterName = "@Flag";
            param[4].Value = flag;

            return obj.Execute("DumpTemp_Search", StType.Procedure,param);
        }

        public string InsertToInformation()
        {
            DataAcc obj = new DataAcc();

            SqlParameter[] param = new SqlParameter[0];

            // Uses the Execute overload that takes no StType and returns its string result
            // unchanged.
            return obj.Execute("DumpTemp_InsertToInformation", param);
        }

        public DataTable DisplayDumpTemp()
        {
            DataAcc obj = new DataAcc();

            SqlParameter[] param = new SqlParameter[0];

            return obj.Execute("DumpTemp_Display", StType.Procedure, param);
        }

        public void DeleteDumpTemp()
        {
            DataAcc obj = new DataAcc();

            SqlParameter[] param = new SqlParameter[0];

            obj.Execute("DumpTemp_Delete", StType.NonQuery, param);
        }

        public void DumpTempRule()
        {
            DataAcc obj = new DataAcc();

            SqlParameter[] param = new SqlParameter[0];

            obj.Execute("DumpTemp_Rule", StType.Procedure, param);
        }

        public DataTable GetInfoForLog(string dateStr)
        {
            // The left outer join keeps Information rows that have no matching Guard row. Rows
            // come from one DDate only and are ordered by Information.ID.
            string command = @"   select Information.*,Guard.name+' '+ Guard.Family as GuardName from Information LEFT OUTER JOIN
                                      dbo.Guard ON dbo.Information.GuardID = dbo.Guard.GuardID
                                      WHERE DDate=@DDate order by information.ID";
            SqlParameter[] param = new SqlParameter[1];



            param[0] = new SqlParameter();
            param[0].ParameterName = "DDate";
            param[0].Value = dateStr;

            DataAcc obj = new DataAcc();
            return obj.ExecuteTextCommand(command, StType.Procedure, param);

        }

        public DataTable GetInformation()
        {
            string textCommand = @"SELECT * FROM Information";

            DataAcc obj = new DataAcc();
            SqlParameter[] param = new SqlParameter[0];
            return obj.ExecuteTextCommand(textCommand, StType.Procedure, param);
        }

        public DataTable GetDumpTmp()
        {
            // A row is kept when it has a location name or a GuardID above zero. A row with a null
            // LocationName and a null or zero GuardID is left out.
            string textCommand = @"SELECT * FROM DumpTemp WHERE LocationName IS NOT NULL OR GuardID > 0";

            SqlParameter[] param = new SqlParameter[0];
            DataAcc obj = new DataAcc();
            return obj.ExecuteTextCommand(textCommand, StType.Procedure, param);
        }

        public void UpdateDump(int guardId, int id)
        {
            SqlParameter[] param = new SqlParameter[2];
            param[0] = new SqlParameter();
            param[0].ParameterName = "@Id";
            param[0].Value = id;

            param[1] = new SqlParameter();
            param[1].ParameterName = "@GuardId";
            param[1].Value = guardId;

            DataAcc obj = new DataAcc();
            // Changes GuardID on the one row whose ID matches. The order of the array does not
            // matter, because both parameters are bound by name.
            string txtCommand = @"UPDATE dbo.DumpTemp SET GuardID=@GuardId WHERE ID=@Id";
            obj.ExecuteTextCommand(txtCommand, StType.NonQuery, param);
        }

        public int GetTheLastGuardId()
        {
            // Returns the guardID of the newest row that has one. For IDs 7, 8 and 9 with guardID
            // 3, 0 and 0, the inner MAX picks 7 and the result is 3.
            string command = @"SELECT guardID FROM dbo.Information WHERE ID= ( SELECT MAX(ID) FROM dbo.Information  WHERE guardID >0  ) ";

            SqlParameter[] param = new SqlParameter[0];
            DataAcc obj = new DataAcc();
            DataTable table = obj.ExecuteTextCommand(command, StType.Procedure, param);
            try
            {
                return Convert.ToInt32(table.Rows[0].ItemArray.GetValue(0));
            }
            catch (Exception)
            {
                // An empty result, meaning no row has a guardID above zero, or any other failure
                // while reading row 0, is reported as 0.
                return 0;
            }
        }

        public bool OpenConnection()
        {
            DataAcc obj = new DataAcc();
           // Acts on a DataAcc made just for this call, not one held by the class. CloseConnection
           // also makes a new one.
           return  obj.OpenConnection();
        }

        public void CloseConnection()
        {
            DataAcc obj = new DataAcc();
            obj.CloseConnection();
        }

    }
}
