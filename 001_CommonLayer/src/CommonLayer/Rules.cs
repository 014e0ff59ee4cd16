/*
 * Wraps the Rules_* and Rule_Error* stored procedures. Each method creates its own DataAcc, binds
 * its arguments by name, and either returns Execute's table or drops the result, with no state
 * shared between calls. Insert and Update carry guard, card and date-range values as strings. The
 * four Rule_Error methods form a grid: a card id or a guard id with the date range, each with or
 * without an extra @ID, and they take ints where Insert and Update take strings.
 */
using System.Data;
using System.Data.SqlClient;
using DataLayer;

namespace CommonLayer
{
    public class Rules
    {
        public DataTable Display()
        {
            DataAcc dataAcc = new DataAcc();
            SqlParameter[] param = new SqlParameter[0];

            return dataAcc.Execute("Rules_Display", StType.Spro, param);
        }

        public void Delete(string guardId,string id)
        {
            DataAcc dataAcc = new DataAcc();
            SqlParameter[] param = new SqlParameter[2];
            param[0] = new SqlParameter();
            param[0].ParameterName = "@GuardID";
            param[0].Value = guardId;

            param[1] = new SqlParameter();
            param[1].ParameterName = "@ID";
            param[1].Value = id;

             dataAcc.Execute("Rules_Delete", StType.Spro, param);
        }

        /// <summary>
        /// Start and end dates arrive as strings and are sent unchanged, so any conversion into
        /// dates is left to the database side.
        /// </summary>
        public void Insert(string guardId,string sDate,string eDate ,string cardId)
        {
            DataAcc dataAcc = new DataAcc();

            SqlParameter[] param = new SqlParameter[4];
            param[0] = new SqlParameter();
            param[0].ParameterName = "@GuardID";
            param[0].Value = guardId;

            param[1] = new SqlParameter();
            param[1].ParameterName = "@SDate";
            param[1].Value = sDate;

            param[2] = new SqlParameter();
            param[2].ParameterName = "@EDate";
            param[2].Value = eDate;

            param[3] = new SqlParameter();
            param[3].ParameterName = "@CardID";
            param[3].Value = cardId;

            dataAcc.Execute("Rules_Insert", StType.NonQuery, param);
        }

        public void Update( string sDate, string eDate,string cardId,string oldId)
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
            param[2].Value = cardId;

            param[3] = new SqlParameter();
            param[3].ParameterName = "@Old_ID";
            param[3].Value = oldId;

            dataAcc.Execute("Rules_Update", StType.NonQuery, param);
        }

        /// <summary>
        /// Filters Rules_Display_Detail by one guard id, unlike Display, which sends an empty
        /// parameter array.
        /// </summary>
        public DataTable Display_Detail(string guardId)
        {
            DataAcc dataAcc = new DataAcc();
            SqlParameter[] param = new SqlParameter[1];
            
            param[0] = new SqlParameter();
            param[0].ParameterName = "@GuardID";
            param[0].Value = guardId;

            return dataAcc.Execute("Rules_Display_Detail", StType.Spro, param);
        }

        public DataTable Rule_Error(string sDate, string eDate, int cardID)
        {
            DataAcc dataAcc = new DataAcc();

            SqlParameter[] param = new SqlParameter[3];
           
            param[0] = new SqlParameter();
            param[0].ParameterName = "@SDate";
            param[0].Value = sDate;

            param[1] = new SqlParameter();
            param[1].ParameterName = "@EDate";
            param[1].Value = eDate;

            param[2] = new SqlParameter();
            param[2].ParameterName = "@CardID";
            param[2].Value = cardID;

            return dataAcc.Execute("Rule_Error", StType.Spro, param);
        }
        public DataTable Rule_Error2(string sDate, string eDate,int guardID)
        {
            DataAcc dataAcc = new DataAcc();

            SqlParameter[] param = new SqlParameter[3];

            param[0] = new SqlParameter();
            param[0].ParameterName = "@SDate";
            param[0].Value = sDate;

            param[1] = new SqlParameter();
            param[1].ParameterName = "@EDate";
            param[1].Value = eDate;

            param[2] = new SqlParameter();
            param[2].ParameterName = "@GuardID";
            param[2].Value = guardID;

            return dataAcc.Execute("Rule_Error2", StType.Spro, param);
        }

        public DataTable Rule_Error1(string sDate, string eDate, int cardID , int id)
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
            param[3].ParameterName = "@ID";
            param[3].Value = id;

            return dataAcc.Execute("Rule_Error1", StType.Spro, param);
        }
        public DataTable Rule_Error3(string sDate, string eDate, int guardID , int id)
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
            param[2].ParameterName = "@GuardID";
            param[2].Value = guardID;

            param[3] = new SqlParameter();
            param[3].ParameterName = "@ID";
            param[3].Value = id;


            return dataAcc.Execute("Rule_Error3", StType.Spro, param);
        }
    }
}
