/*
 * Wraps the Variance_* stored procedures and a few related queries keyed by guard, shift and date.
 * Each method creates its own DataAcc, fills a fixed-size SqlParameter array whose names must
 * match the procedure's declared parameters, and returns the DataTable from DataAcc.Execute. No
 * state is kept between calls, so the methods can be called in any order. Dates and times are
 * passed as strings and never parsed here, so their format is set by the callers and the
 * procedures.
 */
using DataLayer;

namespace CommonLayer
{
    public class Variance
    {
        #region "Variance_Insert"
        /// <summary>
        /// Nine parameters fill fixed slots 0 to 8, with time and ddate sent as strings. The call
        /// runs with StType.NonQuery yet still returns DataAcc's DataTable.
        /// </summary>
        public System.Data.DataTable Insert(int guardID, int shiftID, int locID, string time, int variance1, int countVariance, int countSookhte, int sum, string ddate)
        {
            DataAcc dataAcc = new DataAcc();
            System.Data.SqlClient.SqlParameter[] pr = new System.Data.SqlClient.SqlParameter[9];
            pr[0] = new System.Data.SqlClient.SqlParameter();
            pr[0].ParameterName = "@GuardID";
            pr[0].Value = guardID;
            pr[1] = new System.Data.SqlClient.SqlParameter();
            pr[1].ParameterName = "@ShiftID";
            pr[1].Value = shiftID;
            pr[2] = new System.Data.SqlClient.SqlParameter();
            pr[2].ParameterName = "@LocID";
            pr[2].Value = locID;
            pr[3] = new System.Data.SqlClient.SqlParameter();
            pr[3].ParameterName = "@TTime";
            pr[3].Value = time;
            pr[4] = new System.Data.SqlClient.SqlParameter();
            pr[4].ParameterName = "@Variance";
            pr[4].Value = variance1;
            pr[5] = new System.Data.SqlClient.SqlParameter();
            pr[5].ParameterName = "@CountVariance";
            pr[5].Value = countVariance;
            pr[6] = new System.Data.SqlClient.SqlParameter();
            pr[6].ParameterName = "@CountSookhte";
            pr[6].Value = countSookhte;
            pr[7] = new System.Data.SqlClient.SqlParameter();
            pr[7].ParameterName = "@Sum";
            pr[7].Value = sum;
            pr[8] = new System.Data.SqlClient.SqlParameter();
            pr[8].ParameterName = "@DDate";
            pr[8].Value = ddate;
            return dataAcc.Execute("Variance_Insert", StType.NonQuery, pr);
        }
        #endregion

        #region "Variance_Display"
        /// <summary>
        /// Narrows by both guard and shift and returns the procedure's rows.
        /// </summary>
        public System.Data.DataTable Display(int guardID, int shiftID)
        {
            DataAcc dataAcc = new DataAcc();
            System.Data.SqlClient.SqlParameter[] pr = new System.Data.SqlClient.SqlParameter[2];
            pr[0] = new System.Data.SqlClient.SqlParameter();
            pr[0].ParameterName = "@GuardID";
            pr[0].Value = guardID;
            pr[1] = new System.Data.SqlClient.SqlParameter();
            pr[1].ParameterName = "@ShiftID";
            pr[1].Value = shiftID;
            return dataAcc.Execute("Variance_Display", StType.Store, pr);
        }
        #endregion

        #region "Variance_Delete"
        /// <summary>
        /// Runs with StType.Store rather than NonQuery as Insert does, so the returned table holds
        /// whatever the procedure selects.
        /// </summary>
        public System.Data.DataTable Delete(int guardID, int shiftID)
        {
            DataAcc dataAcc = new DataAcc();
            System.Data.SqlClient.SqlParameter[] pr = new System.Data.SqlClient.SqlParameter[2];
            pr[0] = new System.Data.SqlClient.SqlParameter();
            pr[0].ParameterName = "@GuardID";
            pr[0].Value = guardID;
            pr[1] = new System.Data.SqlClient.SqlParameter();
            pr[1].ParameterName = "@ShiftID";
            pr[1].Value = shiftID;
            return dataAcc.Execute("Variance_Delete", StType.Store, pr);
        }
        #endregion

        #region "RptVariance_NotLocation"
        /// <summary>
        /// Guard, shift and a date string are passed in that order. The parameter names are kept
        /// exactly as the procedure is called with them.
        /// </summary>
        public System.Data.DataTable NotLocation(int guardID, int shiftID, string date)
        {
            DataAcc dataAcc = new DataAcc();
            System.Data.SqlClient.SqlParameter[] pr = new System.Data.SqlClient.SqlParameter[3];
            pr[0] = new System.Data.SqlClient.SqlParameter();
            pr[0].ParameterName = "@Guardid ";
            pr[0].Value = guardID;
            pr[1] = new System.Data.SqlClient.SqlParameter();
            pr[1].ParameterName = "@shiftid";
            pr[1].Value = shiftID;
            pr[2] = new System.Data.SqlClient.SqlParameter();
            pr[2].ParameterName = "@date";
            pr[2].Value = date;
            return dataAcc.Execute("RptVariance_NotLocation", StType.Store, pr);
        }
        #endregion

        #region "Variance_IncDate"
        /// <summary>
        /// Only the shift is sent, so the result is not narrowed by guard.
        /// </summary>
        public System.Data.DataTable IncDate(int shiftID)
        {
            DataAcc dataAcc = new DataAcc();
            System.Data.SqlClient.SqlParameter[] pr = new System.Data.SqlClient.SqlParameter[1];
            pr[0] = new System.Data.SqlClient.SqlParameter();
            pr[0].ParameterName = "@ShiftID";
            pr[0].Value = shiftID;
            return dataAcc.Execute("Variance_IncDate", StType.Store, pr);
        }
        #endregion

        #region "InformationListByGuardIDDate"
        public System.Data.DataTable InformationListByGuardIDDate(string guardID, string date)
        {
            DataAcc dataAcc = new DataAcc();
            System.Data.SqlClient.SqlParameter[] pr = new System.Data.SqlClient.SqlParameter[2];
            pr[0] = new System.Data.SqlClient.SqlParameter();
            pr[0].ParameterName = "@GuardID";
            pr[0].Value = guardID;
            pr[1] = new System.Data.SqlClient.SqlParameter();
            pr[1].ParameterName = "@Date";
            pr[1].Value = date;
            return dataAcc.Execute("Information_ListByGuardDate", StType.Store, pr);
        }
        #endregion

        #region "GetLastCheck"
        /// <summary>
        /// The three strings go in as date, guard and begin time. Keep the parameter spelling when
        /// editing, because it must match what Sp_GetLastCheck declares.
        /// </summary>
        public System.Data.DataTable GetLastCheck(string date, string guardID, string time)
        {
            var dataAcc = new DataAcc();
            var pr = new System.Data.SqlClient.SqlParameter[3];
            pr[0] = new System.Data.SqlClient.SqlParameter();
            pr[0].ParameterName = "@DDate";
            pr[0].Value = date;
            pr[1] = new System.Data.SqlClient.SqlParameter();
            pr[1].ParameterName = "@GaurdId";
            pr[1].Value = guardID;
            pr[2] = new System.Data.SqlClient.SqlParameter();
            pr[2].ParameterName = "@BeginTime";
            pr[2].Value = time;
            return dataAcc.Execute("Sp_GetLastCheck", StType.Store, pr);
        }
        #endregion
    }
}
