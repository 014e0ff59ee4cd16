/*
 * Wraps the database calls for shifts, shift details and guards' calendar days. Every method
 * builds a SqlParameter array from its arguments, creates a fresh DataAcc and passes the array to
 * Execute with a procedure name and a StType. Methods typed DataTable return the result of
 * Execute, and the void ones drop it. Guard, shift and detail IDs pass between these calls as
 * ints, and dates travel as strings in whatever text form the caller supplies. The class keeps no
 * fields, so calls share no state, and the code enforces no order among them.
 */
using System.Data.SqlClient;
using DataLayer;
using System.Data;

namespace CommonLayer
{
    public class Calender
    {
        /// <summary>
        /// Sends the date text and the guard ID to Calender_Display. SqlParameter types the date as
        /// NVarChar and guardId as Int from their values, so the date reaches the call as text, not
        /// as a DateTime.
        /// </summary>
        public DataTable Display(string date,int guardId)
        {
            DataAcc DA = new DataAcc();
            SqlParameter[] sqlParam = new SqlParameter[2];
            sqlParam[0] = new SqlParameter();
            sqlParam[0].ParameterName = "@Date";
            sqlParam[0].Value = date;

            sqlParam[1] = new SqlParameter();
            sqlParam[1].ParameterName = "@GuardID";
            sqlParam[1].Value = guardId;
            

            return (DA.Execute("Calender_Display", StType.sps, sqlParam));
        }
        public void Update(string name, int id,int oldId)
        {
            DataAcc DA = new DataAcc();
            SqlParameter[] sqlParam = new SqlParameter[3];
            sqlParam[0] = new SqlParameter();
            sqlParam[0].ParameterName = "@Name";
            sqlParam[0].Value = name;

            sqlParam[1] = new SqlParameter();
            sqlParam[1].ParameterName = "@Old_ID";
            sqlParam[1].Value = oldId;
           
            sqlParam[2] = new SqlParameter();
            sqlParam[2].ParameterName = "@ID";
            sqlParam[2].Value = id;

            DA.Execute("Shift_Update", StType.sp, sqlParam);
        }
        /// <summary>
        /// Passes the old and new shift IDs to Calendar_ShiftIDUpdate. This procedure name is
        /// spelled Calendar, unlike the Calender_ names elsewhere in the class, and is sent exactly
        /// as written.
        /// </summary>
        public void UpdateShiftId(int oldShiftId,int newShiftId)
        {
            DataAcc DA = new DataAcc();
            SqlParameter[] sqlParam = new SqlParameter[2];
            sqlParam[0] = new SqlParameter();
            sqlParam[0].ParameterName="@OldShiftId";
            sqlParam[0].Value=oldShiftId;

            sqlParam[1] = new SqlParameter();
            sqlParam[1].ParameterName = "@NewShiftId";
            sqlParam[1].Value = newShiftId;

            DA.Execute("Calendar_ShiftIDUpdate", StType.sp, sqlParam);
        }
        /// <summary>
        /// Looks up one shift by its ID through Shift_SelectName. The parameterless overload
        /// further down reads Calender_DisplayShift instead.
        /// </summary>
        public DataTable DisplayShift(int id)
        {
            DataAcc DA = new DataAcc();
            SqlParameter[] sqlParam = new SqlParameter[1];
            sqlParam[0] = new SqlParameter();
            sqlParam[0].ParameterName = "@ID";
            sqlParam[0].Value = id;

            return (DA.Execute("Shift_SelectName", StType.sps, sqlParam));
        }
        /// <summary>
        /// Adds a shift detail keyed by id. locId, the begin and end times and both intervals are
        /// strings, so SqlParameter sends them as NVarChar in whatever format the caller passes.
        /// </summary>
        public void Insert(int id,string locId, string bTime, string eTime, string minInterval, string maxInterval)
        {
            DataAcc DA = new DataAcc();
            SqlParameter[] sqlParam = new SqlParameter[6];
            sqlParam[0] = new SqlParameter();
            sqlParam[0].ParameterName = "@ID";
            sqlParam[0].Value = id;

            sqlParam[1] = new SqlParameter();
            sqlParam[1].ParameterName = "@LocID";
            sqlParam[1].Value = locId;

            sqlParam[2] = new SqlParameter();
            sqlParam[2].ParameterName = "@BTime";
            sqlParam[2].Value = bTime;

            sqlParam[3] = new SqlParameter();
            sqlParam[3].ParameterName = "@ETime";
            sqlParam[3].Value = eTime;

            sqlParam[4] = new SqlParameter();
            sqlParam[4].ParameterName = "@MinInterval";
            sqlParam[4].Value = minInterval;

            sqlParam[5] = new SqlParameter();
            sqlParam[5].ParameterName = "@MaxInterval";
            sqlParam[5].Value = maxInterval;

            DA.Execute("ShiftDetail_Insert", StType.sp, sqlParam);
        }
        /// <summary>
        /// Reads the shift detail data for the given id through ShiftDetail_Display1.
        /// </summary>
        public DataTable Display1(int id)
        {
            DataAcc DA = new DataAcc();
            SqlParameter[] sqlParam = new SqlParameter[1];
            sqlParam[0] = new SqlParameter();
            sqlParam[0].ParameterName = "@ID";
            sqlParam[0].Value = id;

            return (DA.Execute("ShiftDetail_Display1", StType.sps, sqlParam));
        }

        /// <summary>
        /// Takes the same values as Insert, with the ID moved to the end, and sends them to
        /// ShiftDetail_Updatemain. The array order differs from Insert, but each value keeps its
        /// parameter name.
        /// </summary>
        public void Updatemain(string locId , string bTime , string eTime , string minInterval ,string maxInterval , int ID)
        {
            DataAcc DA = new DataAcc();
            SqlParameter[] sqlParam = new SqlParameter[6];
            sqlParam[0] = new SqlParameter();
            sqlParam[0].ParameterName = "@LocID";
            sqlParam[0].Value = locId;

            sqlParam[1] = new SqlParameter();
            sqlParam[1].ParameterName = "@BTime";
            sqlParam[1].Value = bTime;


            sqlParam[2] = new SqlParameter();
            sqlParam[2].ParameterName = "@ETime";
            sqlParam[2].Value = eTime;

            sqlParam[3] = new SqlParameter();
            sqlParam[3].ParameterName = "@MinInterval";
            sqlParam[3].Value = minInterval;

            sqlParam[4] = new SqlParameter();
            sqlParam[4].ParameterName = "@MaxInterval";
            sqlParam[4].Value = maxInterval;

            sqlParam[5] = new SqlParameter();
            sqlParam[5].ParameterName = "@ID";
            sqlParam[5].Value = ID;
            DA.Execute("ShiftDetail_Updatemain",StType.sp, sqlParam);
            
        }

        /// <summary>
        /// Creates a shift with a caller-chosen id and name through Shift_Insert; nothing here
        /// generates or checks the id.
        /// </summary>
        public void Insert_shift(int id,string name)
        {
            DataAcc DA = new DataAcc();
            SqlParameter[] sqlParam = new SqlParameter[2];
            sqlParam[0] = new SqlParameter();
            sqlParam[0].ParameterName = "@ID";
            sqlParam[0].Value = id;

            sqlParam[1] = new SqlParameter();
            sqlParam[1].ParameterName = "@Name";
            sqlParam[1].Value = name;

            DA.Execute("Shift_Insert", StType.sp, sqlParam);
        }

        /// <summary>
        /// Sends the shift ID to Shift_Delete and ignores the value Execute returns.
        /// </summary>
        public void Delete(int id)
        {
            DataAcc DA = new DataAcc();
            SqlParameter[] sqlParam = new SqlParameter[1];
            sqlParam[0] = new SqlParameter();
            sqlParam[0].ParameterName = "@ID";
            sqlParam[0].Value = id;

            DA.Execute("Shift_Delete", StType.sps, sqlParam);
        }
        /// <summary>
        /// Passes a zero-length array rather than null, so Execute receives an empty parameter
        /// list.
        /// </summary>
        public DataTable DisplayShift()
        {
            DataAcc DA = new DataAcc();
            SqlParameter[] sqlParam = new SqlParameter[0];
            return (DA.Execute("Calender_DisplayShift", StType.sps, sqlParam ));
        }
        /// <summary>
        /// Sends id to ShiftDetail_Delete and discards the result of Execute.
        /// </summary>
        public void Delete_shiftDetail(int id)
        {
            DataAcc DA = new DataAcc();
            SqlParameter[] sqlParam = new SqlParameter[1];
            sqlParam[0] = new SqlParameter();
            sqlParam[0].ParameterName = "@ID";
            sqlParam[0].Value = id;

            DA.Execute("ShiftDetail_Delete", StType.sps, sqlParam);
        }

        public DataTable Displaymain(int id)
        {
            DataAcc DA = new DataAcc();
            SqlParameter[] sqlParam = new SqlParameter[1];
            sqlParam[0] = new SqlParameter();
            sqlParam[0].ParameterName = "@GuardID";
            sqlParam[0].Value = id;

            return (DA.Execute("Calender_DisplayMain", StType.sps, sqlParam));
        }

        /// <summary>
        /// Adds a date to the Displaymain lookup. The date is listed first in the array even though
        /// the method takes the guard first.
        /// </summary>
        public DataTable DispalymainByDate(int guardId,string date)
        {
            DataAcc DA = new DataAcc();
            SqlParameter[] sqlParam = new SqlParameter[2];
            sqlParam[0] = new SqlParameter();
            sqlParam[0].ParameterName = "@Date";
            sqlParam[0].Value = date;

            sqlParam[1] = new SqlParameter();
            sqlParam[1].ParameterName = "@GuardID";
            sqlParam[1].Value = guardId;

            return (DA.Execute("Calender_DisplayMainByDate", StType.sps, sqlParam));
        }

        /// <summary>
        /// Sends guard ID, date and shift ID to Calender_Insert in one call. InsertDate below sends
        /// only the date and guard.
        /// </summary>
        public void Insert_ShiftDetail(int guardId,string date,int shiftId)
        {
            DataAcc DA = new DataAcc();
            SqlParameter[] sqlParam = new SqlParameter[3];
            sqlParam[0] = new SqlParameter();
            sqlParam[0].ParameterName = "@GuardID";
            sqlParam[0].Value = guardId;

            sqlParam[1] = new SqlParameter();
            sqlParam[1].ParameterName = "@Date";
            sqlParam[1].Value = date;

            sqlParam[2] = new SqlParameter();
            sqlParam[2].ParameterName = "@ShiftID";
            sqlParam[2].Value = shiftId;

            DA.Execute("Calender_Insert", StType.sp, sqlParam);
        }

        /// <summary>
        /// Sends only the date and guard ID to Calender_InsertDate, with no shift.
        /// </summary>
        public void InsertDate(string date, int guardId)
        {
            DataAcc DA = new DataAcc();
            SqlParameter[] sqlParam = new SqlParameter[2];
            sqlParam[0] = new SqlParameter();
            sqlParam[0].ParameterName = "@Date";
            sqlParam[0].Value = date;

            sqlParam[1] = new SqlParameter();
            sqlParam[1].ParameterName = "@GuardID";
            sqlParam[1].Value = guardId;


            DA.Execute("Calender_InsertDate", StType.sp, sqlParam);
        }
        public DataTable SelectDate(string date,int guardId)
        {
            DataAcc DA = new DataAcc();
            SqlParameter[] sqlParam = new SqlParameter[2];
            sqlParam[0] = new SqlParameter();
            sqlParam[0].ParameterName = "@Date";
            sqlParam[0].Value = date;

            sqlParam[1] = new SqlParameter();
            sqlParam[1].ParameterName = "@GuardID";
            sqlParam[1].Value = guardId;

            return (DA.Execute("Calender_DisplayDate", StType.sps, sqlParam));
        }

        /// <summary>
        /// Both date strings are passed unchecked, so nothing here requires firstDate to come
        /// before secondDate.
        /// </summary>
        public DataTable SelectDate(string firstDate,string secondDate,int guardId)
        {
            DataAcc DA = new DataAcc();
            SqlParameter[] sqlParam = new SqlParameter[3];
            sqlParam[0] = new SqlParameter();
            sqlParam[0].ParameterName = "@FirstDate";
            sqlParam[0].Value = firstDate;

            sqlParam[1] = new SqlParameter();
            sqlParam[1].ParameterName = "@SecondDate";
            sqlParam[1].Value = secondDate;

            sqlParam[2] = new SqlParameter();
            sqlParam[2].ParameterName = "@GuardId";
            sqlParam[2].Value = guardId;
            return (DA.Execute("Calender_DisplayDate1",StType.sps,sqlParam));
        }
        /// <summary>
        /// Because shiftId is typed object, it can carry an int or DBNull.Value, and SqlParameter
        /// sends DBNull.Value as SQL NULL. The DataTable that Execute returns for this StType.sp
        /// call is handed back as is.
        /// </summary>
        public DataTable CalenderUpdate(int id,object shiftId,int shiftIndex)
        {
            DataAcc DA = new DataAcc();
            SqlParameter[] sqlParam = new SqlParameter[3];
            sqlParam[0] = new SqlParameter();
            sqlParam[0].ParameterName = "@ID";
            sqlParam[0].Value = id;

            sqlParam[1] = new SqlParameter();
            sqlParam[1].ParameterName = "@ShiftID";
            sqlParam[1].Value = shiftId;
            
            sqlParam[2] = new SqlParameter();
            sqlParam[2].ParameterName = "@ShiftIndex";
            sqlParam[2].Value = shiftIndex;

            return (DA.Execute("Calender_Update", StType.sp, sqlParam));
        }

        public DataTable CalenderUpdate1(int guardId,string date,int shiftId)
        {
            DataAcc DA = new DataAcc();
            SqlParameter[] sqlParam = new SqlParameter[3];
            sqlParam[0] = new SqlParameter();
            sqlParam[0].ParameterName = "@GuardID";
            sqlParam[0].Value = guardId;

            sqlParam[1] = new SqlParameter();
            sqlParam[1].ParameterName = "@Date";
            sqlParam[1].Value = date;

            sqlParam[2] = new SqlParameter();
            sqlParam[2].ParameterName = "@ShiftID";
            sqlParam[2].Value = shiftId;
            return (DA.Execute("Calender_Update1", StType.sp, sqlParam));
        }

        public DataTable DisplayShiftV(string guardId,int shiftId)
        {
            DataAcc DA = new DataAcc();
            SqlParameter[] sqlParam = new SqlParameter[2];
            sqlParam[0] = new SqlParameter();
            sqlParam[0].ParameterName = "@GuardID";
            sqlParam[0].Value = guardId;

            sqlParam[1] = new SqlParameter();
            sqlParam[1].ParameterName = "@shiftID";
            sqlParam[1].Value = shiftId;

            return (DA.Execute("Calender_DisplayShiftV", StType.sps, sqlParam));
        }
        /// <summary>
        /// Calls the procedure with guard and shift first and the date last, even though the method
        /// takes the date first. As in DisplayShiftV, guardId is a string.
        /// </summary>
        public DataTable CheckForShiftByGuard(string date,string guardId,int shiftId)
       {
           DataAcc DA = new DataAcc();
           SqlParameter[] sqlParam = new SqlParameter[3];
           sqlParam[0] = new SqlParameter();
           sqlParam[0].ParameterName = "@GuardID";
           sqlParam[0].Value = guardId;

           sqlParam[1] = new SqlParameter();
           sqlParam[1].ParameterName = "@shiftID";
           sqlParam[1].Value = shiftId;

           sqlParam[2] = new SqlParameter();
           sqlParam[2].ParameterName = "@date";
           sqlParam[2].Value = date;

           return (DA.Execute("Calender_DisplayShiftGuard", StType.sps, sqlParam));
       }
    }
}
