/*
 * Serves the rule report. Insert sends a from/until date pair as strings and returns
 * rptRule_Insert's table, and Display reads rptRule_DisplayGuard with no parameters. The two flag
 * methods send an int flag, either with a guard id or without one. Each call is independent and
 * uses its own DataAcc.
 */
using System.Data;
using System.Data.SqlClient;
using DataLayer;

namespace CommonLayer
{
    public class rptRule
    {
        public DataTable Insert(string fromDate, string untilDate)
        {
            DataAcc dataAcc = new DataAcc();

            SqlParameter[] param = new SqlParameter[2];
            param[0] = new SqlParameter();
            param[0].ParameterName = "@fromdate";
            param[0].Value = fromDate;

            param[1] = new SqlParameter();
            param[1].ParameterName = "@untildate";
            param[1].Value = untilDate;

            return dataAcc.Execute("rptRule_Insert", StType.Spro, param);
        }

        public DataTable UpdateFlagGuard(int perno, int flag)
        {
            DataAcc dataAcc = new DataAcc();
            SqlParameter[] param = new SqlParameter[2];

            param[0] = new SqlParameter();
            param[0].ParameterName = "@Flag";
            param[0].Value = flag;

            param[1] = new SqlParameter();
            param[1].ParameterName = "@GuardID";
            param[1].Value = perno;

            return dataAcc.Execute("rptRule_UpdateFlagGuard", StType.NonQuery, param);
        }
        public void UpdateFalg(int flag)
        {
            DataAcc dataAcc = new DataAcc();
            SqlParameter[] param = new SqlParameter[1];

            param[0] = new SqlParameter();
            param[0].ParameterName = "@flag";
            param[0].Value = flag;

             dataAcc.Execute("rptRule_UpdateFlag", StType.NonQuery, param);
        }

        public DataTable Display()
        {
            DataAcc dataAcc = new DataAcc();
            SqlParameter[] param = new SqlParameter[0];

            return dataAcc.Execute("rptRule_DisplayGuard", StType.Spro, param);
        }
    }
}
