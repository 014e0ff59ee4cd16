/*
 * Wraps the Location table's stored procedures and one inline SQL update. Each public method
 * builds its own DataAcc, fills a SqlParameter array whose names must match the procedure's
 * parameter names, and passes it to DataAcc.Execute or ExecuteTextCommand. No state is kept
 * between calls, so the methods can be called in any order. Writes pass StType.NonQuery and drop
 * the result, while reads pass StType.Spro and return Execute's DataTable. No SqlDbType is set, so
 * each parameter's SQL type is inferred from its .NET value: string, int or bool.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DataLayer;

namespace CommonLayer
{
    public class Location
    {
        /// <summary>
        /// Sends four named values to Location_Insert. The array length has to grow with any added
        /// parameter, because every slot is filled by index and an unfilled slot stays null.
        /// </summary>
        public void Insert(string name, int id, string node, bool active, object parent)
        {
            DataAcc dataAcc = new DataAcc();

            SqlParameter[] param = new SqlParameter[4];
            param[0] = new SqlParameter();
            param[0].ParameterName = "@Name";
            param[0].Value = name;

            param[1] = new SqlParameter();
            param[1].ParameterName = "@ID";
            param[1].Value = id;

            param[2] = new SqlParameter();
            param[2].ParameterName = "@Node";
            param[2].Value = node;

            param[3] = new SqlParameter();
            param[3].ParameterName = "@Active";
            // A bool value is inferred as a SQL bit parameter.
            param[3].Value = active;

            dataAcc.Execute("Location_Insert", StType.NonQuery, param);
        }

        string GetNewId(object parent)
        {
            DataAcc dataAcc = new DataAcc();
            SqlParameter[] param = new SqlParameter[1];
            param[0] = new SqlParameter();
            param[0].ParameterName = "@ParentID";
            param[0].Value = parent;
            return dataAcc.Execute("SectionGetNextId", StType.Spro, param).Rows[0][0].ToString();
        }

        public void Delete(string node)
        {
            DataAcc dataAcc = new DataAcc();

            SqlParameter[] param = new SqlParameter[1];
            param[0] = new SqlParameter();
            param[0].ParameterName = "@Node";
            param[0].Value = node;

            dataAcc.Execute("Location_Delete", StType.NonQuery, param);
        }

        public DataTable RepNode(int len, string name)
        {
            DataAcc dataAcc = new DataAcc();
            SqlParameter[] param = new SqlParameter[2];
            param[0] = new SqlParameter();
            param[0].ParameterName = "@Len";
            param[0].Value = len;

            param[1] = new SqlParameter();
            param[1].ParameterName = "@Name";
            param[1].Value = name;

            return dataAcc.Execute("Location_Len", StType.Spro, param);
        }

        public DataTable RepSubNode(string node, string name)
        {
            DataAcc dataAcc = new DataAcc();
            SqlParameter[] param = new SqlParameter[2];
            param[0] = new SqlParameter();
            param[0].ParameterName = "@Node";
            param[0].Value = node;

            param[1] = new SqlParameter();
            param[1].ParameterName = "@Name";
            param[1].Value = name;

            return dataAcc.Execute("Location_SubLen", StType.Spro, param);
        }

        public void Update(string id, string name,  bool active, string oldId)
        {
            DataAcc dataAcc = new DataAcc();
            SqlParameter[] param = new SqlParameter[4];
            param[0] = new SqlParameter();
            param[0].ParameterName = "@ID";
            param[0].Value = id;

            param[1] = new SqlParameter();
            param[1].ParameterName = "@Name";
            param[1].Value = name;

            param[2] = new SqlParameter();
            param[2].ParameterName = "@Active";
            param[2].Value = active;

            param[3] = new SqlParameter();
            param[3].ParameterName = "@Old_ID";
            param[3].Value = oldId;

            dataAcc.Execute("Location_Update", StType.NonQuery, param);
        }
        public void UpdateNode(string id, string node)
        {
            DataAcc dataAcc = new DataAcc();
            SqlParameter[] param = new SqlParameter[2];

            param[0] = new SqlParameter();
            param[0].ParameterName = "@ID";
            param[0].Value = id;

            param[1] = new SqlParameter();
            param[1].ParameterName = "@Node";
            param[1].Value = node;
            // Changes only the Node column of the row whose ID matches. If no row matches, the
            // statement changes nothing and raises no error of its own.
            string command = @"UPDATE  Location
SET
   [Node]=@Node
    
WHERE     
   ID=@ID";

            dataAcc.ExecuteTextCommand(command, StType.NonQuery, param);
        }
        public DataTable Display()
        {
            DataAcc dataAcc = new DataAcc();
            // An empty array, not null, is passed when the procedure takes no parameters.
            SqlParameter[] param = new SqlParameter[0];

            return dataAcc.Execute("Location_Display", StType.Spro, param);
        }

        public void Insert(object p, object p2, object p3)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public DataTable GetItemsNode(string node)
        {
            DataAcc dataAcc = new DataAcc();

            SqlParameter[] param = new SqlParameter[1];
            param[0] = new SqlParameter();
            param[0].ParameterName = "@Node";
            param[0].Value = node;

            return dataAcc.Execute("Location_Node", StType.Spro, param);
        }

        public DataTable LocationId(int id, int oldId)
        {
            DataAcc dataAcc = new DataAcc();

            SqlParameter[] param = new SqlParameter[2];
            param[0] = new SqlParameter();
            param[0].ParameterName = "@ID";
            param[0].Value = id;

            param[1] = new SqlParameter();
            param[1].ParameterName = "@OldID";
            param[1].Value = oldId;

            return dataAcc.Execute("Location_ID", StType.Spro, param);
        }

        public DataTable LocationId1(int id)
        {
            DataAcc dataAcc = new DataAcc();

            SqlParameter[] param = new SqlParameter[1];
            param[0] = new SqlParameter();
            param[0].ParameterName = "@ID";
            param[0].Value = id;

            return dataAcc.Execute("Location_ID1", StType.Spro, param);
        }

        public DataTable Location_PrjRule(string id)
        {
            DataAcc dataAcc = new DataAcc();

            SqlParameter[] param = new SqlParameter[1];
            param[0] = new SqlParameter();
            param[0].ParameterName = "@CardID";
            param[0].Value = id;

            return dataAcc.Execute("Location_PrjRules", StType.Spro, param);
        }

        public DataTable Node0(int node)
        {
            DataAcc dataAcc = new DataAcc();

            SqlParameter[] param = new SqlParameter[1];
            param[0] = new SqlParameter();
            param[0].ParameterName = "@Node";
            param[0].Value = node;

            return dataAcc.Execute("Location_maxnode0", StType.Spro, param);
        }
        /// <summary>
        /// Sends a bool flag, as bit, together with one node to Location_flag. Locationflag1 sends
        /// the flag alone to Location_flag1 with no node.
        /// </summary>
        public void Locationflag(string  node , bool flag)
        {
            DataAcc dataAcc = new DataAcc();
            SqlParameter[] param = new SqlParameter[2];

            param[0] = new SqlParameter();
            param[0].ParameterName = "@flag";
            param[0].Value = flag;

            param[1] = new SqlParameter();
            param[1].ParameterName = "@Node";
            param[1].Value = node;

            dataAcc.Execute("Location_flag", StType.NonQuery, param);

        }

        public void Locationflag1(bool flag)
        {
            DataAcc dataAcc = new DataAcc();
            SqlParameter[] param = new SqlParameter[1];

            param[0] = new SqlParameter();
            param[0].ParameterName = "@flag";
            param[0].Value = flag;

            dataAcc.Execute("Location_flag1", StType.NonQuery, param);

        }

        public DataTable LocationNodeParent(string node)
        {
            DataAcc dataAcc = new DataAcc();

            SqlParameter[] param = new SqlParameter[1];
            param[0] = new SqlParameter();
            param[0].ParameterName = "@Node";
            param[0].Value = node;

            return dataAcc.Execute("location_NodeParent", StType.Spro, param);
        }
    }
}
