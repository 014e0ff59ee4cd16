/*
 * Wraps three database calls for a user's access entries: Insert sends user ID, key, access flag
 * and tag, while Delete and Display send only the user ID. Each method builds its own SqlParameter
 * array, creates a fresh DataAcc and hands both to Execute with a procedure name, so no state
 * survives between calls.
 */
using DataLayer;
using System.Data.SqlClient;
using System.Data;

namespace CommonLayer
{
    public class Access
    {
        /// <summary>
        /// SqlParameter infers the SQL type from each Value, so the strings go as NVarChar and
        /// access goes as Bit.
        /// </summary>
        public void Insert(string userId,string key,bool access,string tag)
        {
            DataAcc DA = new DataAcc();
            SqlParameter[] sqlParam = new SqlParameter[4];
            sqlParam[0] = new SqlParameter();
            sqlParam[0].ParameterName = "@UserID";
            sqlParam[0].Value = userId;

            sqlParam[1] = new SqlParameter();
            sqlParam[1].ParameterName = "@key";
            sqlParam[1].Value = key;

            sqlParam[2] = new SqlParameter();
            sqlParam[2].ParameterName = "@Access";
            sqlParam[2].Value = access;

            sqlParam[3] = new SqlParameter();
            sqlParam[3].ParameterName = "@tag";
            sqlParam[3].Value = tag;

            DA.Execute("Access_Insert", StType.sp, sqlParam);
        }
        public void Delete(string userId)
        {
            DataAcc DA = new DataAcc();
            SqlParameter[] sqlParam = new SqlParameter[1];
            sqlParam[0] = new SqlParameter();
            sqlParam[0].ParameterName = "@UserID";
            sqlParam[0].Value = userId;

            DA.Execute("Access_Delete", StType.sp, sqlParam);
        }
        /// <summary>
        /// Only this method hands back the DataTable from Execute; Insert and Delete ignore what
        /// Execute returns.
        /// </summary>
        public DataTable Display(string userId)
        {
            DataAcc DA = new DataAcc();
            SqlParameter[] sqlParam = new SqlParameter[1];
            sqlParam[0] = new SqlParameter();
            sqlParam[0].ParameterName = "@UserID";
            sqlParam[0].Value = userId;
           
            return (DA.Execute("Access_Display", StType.sps, sqlParam));
        }
    }
}
