/*
 * Fetches calendar report rows from three procedures that all take a guard id, a date and a shift
 * id. Each method builds its own DataAcc and parameter array and returns Execute's table. The date
 * stays a string, so any conversion to a date happens on the SQL side.
 */
using System.Data;
using System.Data.SqlClient;
using DataLayer;

namespace CommonLayer
{
    public class RptCalender
    {
        public DataTable CalenderList(int guardID, string date, int shiftID)
        {
            DataAcc dataAcc = new DataAcc();

            SqlParameter[] param = new SqlParameter[3];
            
            param[0] = new SqlParameter();
            param[0].ParameterName = "@GuardID";
            param[0].Value = guardID;

            param[1] = new SqlParameter();
            param[1].ParameterName = "@DDate";
            param[1].Value = date;

             param[2] = new SqlParameter();
             param[2].ParameterName = "@ShiftID";
             param[2].Value = shiftID;

            return dataAcc.Execute("rptCalender_List", StType.Spro, param);
        }
        /// <summary>
        /// Same inputs and parameter names as CalenderList, sent to rptCalender_List1 instead.
        /// </summary>
        public DataTable CalenderList1(int guardID, string date, int shiftID)
        {
            DataAcc dataAcc = new DataAcc();

            SqlParameter[] param = new SqlParameter[3];

            param[0] = new SqlParameter();
            param[0].ParameterName = "@GuardID";
            param[0].Value = guardID;

            param[1] = new SqlParameter();
            param[1].ParameterName = "@DDate";
            param[1].Value = date;

            param[2] = new SqlParameter();
            param[2].ParameterName = "@ShiftID";
            param[2].Value = shiftID;

            return dataAcc.Execute("rptCalender_List1", StType.Spro, param);
        }
        public DataTable Display(int guardID, string date , int shiftID)
        {
            DataAcc dataAcc = new DataAcc();

            SqlParameter[] param = new SqlParameter[3];
            param[0] = new SqlParameter();
            param[0].ParameterName = "@GuardID";
            param[0].Value = guardID;
            param[1] = new SqlParameter();
            param[1].ParameterName = "@Date";
            param[1].Value = date;
            param[2] = new SqlParameter();
            param[2].ParameterName = "@ShiftID";
            param[2].Value = shiftID;

            return dataAcc.Execute("rptCalender", StType.Spro, param);
        }
    }
}
