/*
 * Display passes two date ranges, a begin and end time, and an int switch to rptmain_Display, all
 * as strings except the switch. The UpdateFalg* methods send int flags to the
 * rptInformation_UpdateFlag* procedures. Some tie the flag to a guard, a location or a device, and
 * others send the g, D and L flags, which UpdateFalg1 sends together in one call. LocationDisFlag
 * reads Location_displayflag by a bool flag. Each method uses its own DataAcc, and no state is
 * shared.
 */
using System.Data;
using System.Data.SqlClient;
using DataLayer;

namespace CommonLayer
{
    public class rptmain
    {
        /// <summary>
        /// Dates and times stay strings, so their format must be one the procedure can convert.
        /// isNormalTime is an int, not a bool, so it is sent as an int parameter rather than a bit.
        /// </summary>
        public DataTable Display(string fromDate, string toDate, string midfromDate, string midtoDate,
            string bTime, string eTime,int isNormalTime)
        {
            DataAcc dataAcc = new DataAcc();

            SqlParameter[] param = new SqlParameter[7];
            param[0] = new SqlParameter();
            param[0].ParameterName = "@fromdate";
            param[0].Value = fromDate;

            param[1] = new SqlParameter();
            param[1].ParameterName = "@todate";
            param[1].Value = toDate;

            param[2] = new SqlParameter();
            param[2].ParameterName = "@midfromdate";
            param[2].Value = midfromDate;

            param[3] = new SqlParameter();
            param[3].ParameterName = "@midtoDate";
            param[3].Value = midtoDate;

            param[4] = new SqlParameter();
            param[4].ParameterName = "@btime";
            param[4].Value = bTime;

            param[5] = new SqlParameter();
            param[5].ParameterName = "@etime";
            param[5].Value = eTime;

            param[6] = new SqlParameter();
            param[6].ParameterName = "@isNormalTime";
            param[6].Value = isNormalTime;

            return dataAcc.Execute("rptmain_Display", StType.Spro, param);
        }

        /// <summary>
        /// Sends in one call to rptInformation_UpdateFlag1 the values that UpdateFalgg, UpdateFalgD
        /// and UpdateFalgL each send alone to their own procedures.
        /// </summary>
        public void UpdateFalg1(int flagg, int flagd, int flagl)
        {
            DataAcc dataAcc = new DataAcc();
            SqlParameter[] param = new SqlParameter[3];

            param[0] = new SqlParameter();
            param[0].ParameterName = "@flagg";
            param[0].Value = flagg;

            param[1] = new SqlParameter();
            param[1].ParameterName = "@flagd";
            param[1].Value = flagd;

            param[2] = new SqlParameter();
            param[2].ParameterName = "@flagl";
            param[2].Value = flagl;

            dataAcc.Execute("rptInformation_UpdateFlag1", StType.NonQuery, param);
        }

        public void UpdateFalgD(int flag)
        {
            DataAcc dataAcc = new DataAcc();
            SqlParameter[] param = new SqlParameter[1];

            param[0] = new SqlParameter();
            param[0].ParameterName = "@flagD";
            param[0].Value = flag;

            dataAcc.Execute("rptInformation_UpdateFlagD", StType.NonQuery, param);
        }

        public void UpdateFalgg(int flag)
        {
            DataAcc dataAcc = new DataAcc();
            SqlParameter[] param = new SqlParameter[1];

            param[0] = new SqlParameter();
            param[0].ParameterName = "@flagg";
            param[0].Value = flag;

            dataAcc.Execute("rptInformation_UpdateFlagg", StType.NonQuery, param);
        }

        public void UpdateFalgL(int flag)
        {
            DataAcc dataAcc = new DataAcc();
            SqlParameter[] param = new SqlParameter[1];

            param[0] = new SqlParameter();
            param[0].ParameterName = "@flagL";
            param[0].Value = flag;

            dataAcc.Execute("rptInformation_UpdateFlagL", StType.NonQuery, param);
        }

        public void UpdateFalgGuard(int guardID, int flag)
        {
            DataAcc dataAcc = new DataAcc();
            SqlParameter[] param = new SqlParameter[2];

            param[0] = new SqlParameter();
            param[0].ParameterName = "@flag";
            param[0].Value = flag;

            param[1] = new SqlParameter();
            param[1].ParameterName = "@GuardId";
            param[1].Value = guardID;

            dataAcc.Execute("rptInformation_UpdateFlagGuard", StType.NonQuery, param);
        }

        public void UpdateFalgLocation(string loc, int flag)
        {
            DataAcc dataAcc = new DataAcc();
            SqlParameter[] param = new SqlParameter[2];

            param[0] = new SqlParameter();
            param[0].ParameterName = "@flag";
            param[0].Value = flag;

            param[1] = new SqlParameter();
            param[1].ParameterName = "@LocId";
            param[1].Value = loc;

            dataAcc.Execute("rptInformation_UpdateFlagLocation", StType.NonQuery, param);
        }

        public void UpdateFalgDevice(string device, int flag)
        {
            DataAcc dataAcc = new DataAcc();
            SqlParameter[] param = new SqlParameter[2];

            param[0] = new SqlParameter();
            param[0].ParameterName = "@flag";
            param[0].Value = flag;

            param[1] = new SqlParameter();
            param[1].ParameterName = "@Device";
            param[1].Value = device;

            dataAcc.Execute("rptInformation_UpdateFlagDevice", StType.NonQuery, param);
        }

        /// <summary>
        /// Takes a bool, inferred as a bit parameter like the flag Location.Locationflag sends,
        /// while the other flag methods in this class send ints.
        /// </summary>
        public DataTable LocationDisFlag(bool flag)
        {
            DataAcc dataAcc = new DataAcc();
            SqlParameter[] param = new SqlParameter[1];

            param[0] = new SqlParameter();
            param[0].ParameterName = "@flag";
            param[0].Value = flag;

            return dataAcc.Execute("Location_displayflag", StType.Spro, param);
        }
    }
}
