/*
 * Wraps the InvalidCard_* stored procedures in two groups. Listing calls take a @BDate/@EDate
 * range and return a DataTable, and update or insert calls write a guard id, location, device name
 * or timed entry onto the record picked by @ID. Each method builds a fresh DataAcc and a
 * SqlParameter array, and no state is held between calls. Every argument is a string passed on
 * without parsing, so the procedures set the formats. Because the arguments share one type, the
 * compiler cannot catch two of them given in the wrong order, and the order differs from method to
 * method.
 */
using DataLayer;
using System.Data;
using System.Data.SqlClient;


namespace CommonLayer
{
    public  class InvalidCard
    {
        public DataTable InvalidGuard(string bDate,string eDate)
        {
            DataAcc obj = new DataAcc();
            SqlParameter[] param = new SqlParameter[2];

            param[0] = new SqlParameter();
            param[0].ParameterName = "@BDate";
            param[0].Value = bDate;

            param[1] = new SqlParameter();
            param[1].ParameterName = "@EDate";
            param[1].Value = eDate;

            // Returns unchanged the DataTable that DataAcc.Execute produces for StType.Procedure.
            return obj.Execute("InvalidCard_GuardID ", StType.Procedure, param);
        }

        /// <summary>
        /// Takes id first and guardID second, the reverse of Insert_GuardID(guardID, id). It
        /// returns whatever DataAcc.Execute gives for StType.NonQuery.
        /// </summary>
        public DataTable UpdateGuardID(string id,string guardID)
        {
            DataAcc obj = new DataAcc();
            SqlParameter[] param = new SqlParameter[2];

            param[0] = new SqlParameter();
            param[0].ParameterName = "@ID";
            param[0].Value = id;

            param[1] = new SqlParameter();
            param[1].ParameterName = "@GuardID";
            param[1].Value = guardID;

            return obj.Execute("InvalidCard_UpdateGuardID ", StType.NonQuery, param);
        }

        public DataTable UpdateFirstGuardID(string id,string cartID, string guardID)
        {
            DataAcc obj = new DataAcc();
            SqlParameter[] param = new SqlParameter[3];

            param[0] = new SqlParameter();
            param[0].ParameterName = "@ID";
            param[0].Value = id;

            param[1] = new SqlParameter();
            param[1].ParameterName = "@CartID";
            param[1].Value = cartID;

            param[2] = new SqlParameter();
            param[2].ParameterName = "@GuardID";
            param[2].Value = guardID;

            return obj.Execute("InvalidCard_UpdateFirstGuardID ", StType.NonQuery, param);
        }

        /// <summary>
        /// Ids are sent as strings, not ints, so any conversion to a numeric column happens on the
        /// SQL Server side.
        /// </summary>
        public DataTable UpdateLocationID(string id, string locationID)
        {
            DataAcc obj = new DataAcc();
            SqlParameter[] param = new SqlParameter[2];

            param[0] = new SqlParameter();
            param[0].ParameterName = "@ID";
            param[0].Value = id;

            param[1] = new SqlParameter();
            param[1].ParameterName = "@LocationID";
            param[1].Value = locationID;

            return obj.Execute("InvalidCard_UpdateLocationID ", StType.NonQuery, param);
        }

        public DataTable InvalidLocation(string bDate, string eDate)
        {
            DataAcc obj = new DataAcc();
            SqlParameter[] param = new SqlParameter[2];

            param[0] = new SqlParameter();
            param[0].ParameterName = "@BDate";
            param[0].Value = bDate;

            param[1] = new SqlParameter();
            param[1].ParameterName = "@EDate";
            param[1].Value = eDate;

            // Uses the same @BDate/@EDate pair as InvalidGuard, sent to the location listing
            // procedure.
            return obj.Execute("InvalidCard_GuardIDLocation ", StType.Procedure, param);
        }

        public DataTable Display(string bDate, string eDate)
        {
            DataAcc obj = new DataAcc();
            SqlParameter[] param = new SqlParameter[2];

            param[0] = new SqlParameter();
            param[0].ParameterName = "@BDate";
            param[0].Value = bDate;

            param[1] = new SqlParameter();
            param[1].ParameterName = "@EDate";
            param[1].Value = eDate;

            // Uses the same two range parameters. The procedure alone decides which rows and
            // columns come back.
            return obj.Execute("InvalidCard_Display ", StType.Procedure, param);
        }

        public void Insert_GuardID(string guardID, string id)
        {
            DataAcc obj = new DataAcc();
            SqlParameter[] param = new SqlParameter[2];

            param[0] = new SqlParameter();
            param[0].ParameterName = "@GuardID";
            param[0].Value = guardID;

            param[1] = new SqlParameter();
            param[1].ParameterName = "@ID";
            param[1].Value = id;

            obj.Execute("InvalidCard_InsertGuardID ", StType.NonQuery, param);
        }

        /// <summary>
        /// Here id comes first and the value second, unlike Insert_GuardID, where the value leads.
        /// </summary>
        public void Insert_LocationName(string id, string locationName)
        {
            DataAcc obj = new DataAcc();
            SqlParameter[] param = new SqlParameter[2];

            param[0] = new SqlParameter();
            param[0].ParameterName = "@ID";
            param[0].Value = id;

            param[1] = new SqlParameter();
            param[1].ParameterName = "@LocationName";
            param[1].Value = locationName;

            obj.Execute("InvalidCard_InsertLocation ", StType.NonQuery, param);
        }

        public DataTable InvalidDeviceName(string bDate, string eDate)
        {
            DataAcc obj = new DataAcc();
            SqlParameter[] param = new SqlParameter[2];

            param[0] = new SqlParameter();
            param[0].ParameterName = "@BDate";
            param[0].Value = bDate;

            param[1] = new SqlParameter();
            param[1].ParameterName = "@EDate";
            param[1].Value = eDate;

            return obj.Execute("InvalidCard_DeviceName", StType.Procedure, param);
        }

        public void Insert_DeviceName(string id,string deviceName)
        {
            DataAcc obj = new DataAcc();
            SqlParameter[] param = new SqlParameter[2];

            param[0] = new SqlParameter();
            param[0].ParameterName = "@ID";
            param[0].Value = id;

            param[1] = new SqlParameter();
            param[1].ParameterName = "@DeviceName";
            param[1].Value = deviceName;

            obj.Execute("InvalidCard_InsertDeviceName", StType.NonQuery, param);
        }

        public void Insert_GuardID(string guardID)
        {
            DataAcc obj = new DataAcc();
            SqlParameter[] param = new SqlParameter[1];


            param[0] = new SqlParameter();
            param[0].ParameterName = "@GuardID";
            param[0].Value = guardID;

            obj.Execute("InvalidCard_InsertGuardID", StType.NonQuery, param);
        }

        /// <summary>
        /// ثبت تاریخ ساعت گارد زمان دار.اینکار فقط برای بدست آوردن ساعت و تاریخ گارد زمان دار است
        /// </summary>
        /// <param name="guardID"></param>
        public void Insert_GuardIDs(string guardID, string id, string beginTime, string endTime, string time, string fromDate, string untilDate, string dDate, string deviceName)
        {
            // Nine strings in a fixed order: guardID and id, then beginTime, endTime and time,
            // then fromDate, untilDate and dDate, then deviceName. A caller that shifts one
            // argument moves every later value into the wrong parameter without any compile error.
            DataAcc obj = new DataAcc();
            SqlParameter[] param = new SqlParameter[9];


            param[0] = new SqlParameter();
            param[0].ParameterName = "@GuardID";
            param[0].Value = guardID;

            param[1] = new SqlParameter();
            param[1].ParameterName = "@ID";
            param[1].Value = id;

            param[2] = new SqlParameter();
            param[2].ParameterName = "@BeginTime";
            param[2].Value = beginTime;

            param[3] = new SqlParameter();
            param[3].ParameterName = "@EndTime";
            param[3].Value = endTime;

            param[4] = new SqlParameter();
            // The argument named time is bound as @TTime, the same name Information.Insert uses
            // for its time value.
            param[4].ParameterName = "@TTime";
            param[4].Value = time;

            param[5] = new SqlParameter();
            param[5].ParameterName = "@FromDate";
            param[5].Value = fromDate;

            param[6] = new SqlParameter();
            param[6].ParameterName = "@UntilDate";
            param[6].Value = untilDate;

            param[7] = new SqlParameter();
            param[7].ParameterName = "@DDate";
            param[7].Value = dDate;

            param[8] = new SqlParameter();
            param[8].ParameterName = "@DeviceName";
            param[8].Value = deviceName;

            obj.Execute("InvalidCard_InsertGuardIDs", StType.NonQuery, param);
        }

        /// <summary>
        /// ثبت تاریخ ساعت موقعیت زمان دار.اینکار فقط برای بدست آوردن ساعت و تاریخ موقعیت زمان دار است
        /// </summary>
        public void Insert_LocationNames(string id, string locationName, string beginTime, string endTime, string time, string fromDate, string untilDate, string dDate, string deviceName)
        {
            // Same shape as Insert_GuardIDs, except the first two arguments are id and then
            // locationName, so a call written for one method cannot be reused for the other by
            // position.
            DataAcc obj = new DataAcc();
            SqlParameter[] param = new SqlParameter[9];


            param[0] = new SqlParameter();
            param[0].ParameterName = "@ID";
            param[0].Value = id;

            param[1] = new SqlParameter();
            param[1].ParameterName = "@LocationName";
            param[1].Value = locationName;

            param[2] = new SqlParameter();
            param[2].ParameterName = "@BeginTime";
            param[2].Value = beginTime;

            param[3] = new SqlParameter();
            param[3].ParameterName = "@EndTime";
            param[3].Value = endTime;

            param[4] = new SqlParameter();
            param[4].ParameterName = "@TTime";
            param[4].Value = time;

            param[5] = new SqlParameter();
            param[5].ParameterName = "@FromDate";
            param[5].Value = fromDate;

            param[6] = new SqlParameter();
            param[6].ParameterName = "@UntilDate";
            param[6].Value = untilDate;

            param[7] = new SqlParameter();
            param[7].ParameterName = "@DDate";
            param[7].Value = dDate;

            param[8] = new SqlParameter();
            param[8].ParameterName = "@DeviceName";
            param[8].Value = deviceName;

            obj.Execute("InvalidCard_InsertLocations", StType.NonQuery, param);
        }
    }
}
