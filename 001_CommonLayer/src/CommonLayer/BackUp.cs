/*
 * Sends the caller's path as @address to BackUpDataBase through a new DataAcc and returns the
 * DataTable that Execute produces.
 */
using System.Data.SqlClient;
using System.Data;
using DataLayer;

namespace CommonLayer
{
    public class BackUp
    {
        public DataTable BackUpData(string Path)
        {
            DataAcc DA = new DataAcc();
            SqlParameter[] sqlParam = new SqlParameter[1];
            sqlParam[0] = new SqlParameter();
            sqlParam[0].ParameterName = "@address";
            sqlParam[0].Value = Path;
            

            return (DA.Execute("BackUpDataBase", StType.sps, sqlParam));
        }
    }
}
