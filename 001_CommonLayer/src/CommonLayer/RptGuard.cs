/*
 * Runs rptGuard_Insert with a single int @flag as a stored-procedure call and returns the table
 * that Execute yields.
 */
using System.Data;
using System.Data.SqlClient;
using DataLayer;

namespace CommonLayer
{
    public class RptGuard
    {
        public DataTable Insert(int flag)
        {
            DataAcc dataAcc = new DataAcc();

            SqlParameter[] param = new SqlParameter[1];
            param[0] = new SqlParameter();
            param[0].ParameterName = "@flag";
            param[0].Value = flag;

           
            return dataAcc.Execute("rptGuard_Insert", StType.Spro, param);
        }
    }
}
