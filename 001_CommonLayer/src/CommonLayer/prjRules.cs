/*
 * Parallels Rules with a set of prjRules_* procedures. Display and Display1 read with no
 * parameters, and Insert and Update send the same guard, date-range and card values that Rules
 * sends. Display_Detail reads by guard id, and Delete_Total sends the guard id alone. Every method
 * builds its own DataAcc and parameter array, and no state is shared.
 */
using System.Data;
using System.Data.SqlClient;
using DataLayer;

namespace CommonLayer
{
    public class prjRules
    {
        public DataTable Display()
        {
            DataAcc dataAcc = new DataAcc();
            SqlParameter[] param = new SqlParameter[0];

            return dataAcc.Execute("prjRules_Display", StType.Spro, param);
        }
        /// <summary>
        /// Same empty-parameter call as Display, made against prjRules_Display1.
        /// </summary>
        public DataTable Display1()
        {
            DataAcc dataAcc = new DataAcc();
            SqlParameter[] param = new SqlParameter[0];

            return dataAcc.Execute("prjRules_Display1", StType.Spro, param);
        }
        public void Insert(string guardID, string sDate, string eDate, string cardID)
        {
            DataAcc dataAcc = new DataAcc();

            SqlParameter[] param = new SqlParameter[4];
            param[0] = new SqlParameter();
            param[0].ParameterName = "@GuardID";
            param[0].Value = guardID;

            param[1] = new SqlParameter();
            param[1].ParameterName = "@SDate";
            param[1].Value = sDate;

            param[2] = new SqlParameter();
            param[2].ParameterName = "@EDate";
            param[2].Value = eDate;

            param[3] = new SqlParameter();
            param[3].ParameterName = "@CardID";
            param[3].Value = cardID;

            dataAcc.Execute("prjRules_Insert", StType.NonQuery, param);
        }

        public void Update(string sDate, string eDate, string cardID, string oldID)
        {
            DataAcc dataAcc = new DataAcc();

            SqlParameter[] param = new SqlParameter[4];

            param[0] = new SqlParameter();
            param[0].ParameterName = "@SDate";
            param[0].Value = sDate;

            param[1] = new SqlParameter();
            param[1].ParameterName = "@EDate";
            param[1].Value = eDate;

            param[2] = new SqlParameter();
            param[2].ParameterName = "@CardID";
            param[2].Value = cardID;

            param[3] = new SqlParameter();
            param[3].ParameterName = "@Old_ID";
            param[3].Value = oldID;

            dataAcc.Execute("prjRules_Update", StType.NonQuery, param);
        }

        public DataTable Display_Detail(string guardID)
        {
            DataAcc dataAcc = new DataAcc();
            SqlParameter[] param = new SqlParameter[1];

            param[0] = new SqlParameter();
            param[0].ParameterName = "@GuardID";
            param[0].Value = guardID;

            return dataAcc.Execute("prjRules_Display_Detail", StType.Spro, param);
        }

        public void Delete_Total(string guardID)
        {
            DataAcc dataAcc = new DataAcc();
            SqlParameter[] param = new SqlParameter[1];

            param[0] = new SqlParameter();
            param[0].ParameterName = "@GuardID";
            param[0].Value = guardID;

            dataAcc.Execute("prjRules_Delete_Total", StType.Spro, param);
        }
    }
}
