/*
 * Runs SQL commands through an ADO.NET provider chosen from appSettings, and builds each
 * connection string from the values Connection holds. Every Execute overload goes through Run. Run
 * copies the SqlParameter names and values onto the provider's own parameters, then either runs a
 * non-query or fills a DataTable. OpenConnection opens a static connection that every instance and
 * every later call shares until CloseConnection; without it, each call opens and closes its own
 * connection.
 */
using System;
using System.Configuration;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

namespace DataLayer
{
    /// <summary>
    /// Runs stored procedures and SQL text on the database that Connection names,
    /// through the ADO.NET provider named by appSettings "DataProvider" (System.Data.SqlClient without it).
    /// </summary>
    public class DataAcc
    {
        /// <summary>
        /// Static, so there is one per process. Only OpenConnection sets it and only
        /// CloseConnection clears it.
        /// </summary>
        private static DbConnection _sharedConnection;

        private static DbProviderFactory Factory
        {
            get { return DbProviderFactories.GetFactory(ConfigurationManager.AppSettings["DataProvider"] ?? "System.Data.SqlClient"); }
        }

        private static DbConnection NewConnection()
        {
            // The settings are read each time a connection is made. A later SetConnection
            // therefore changes new connections but not a shared connection that is already open.
            Connection values = new Connection();
            DbConnection connection = Factory.CreateConnection();
            connection.ConnectionString = new DbConnectionStringBuilder { { "Data Source", values.ServerName }, { "Initial Catalog", values.DBName },
                { "Persist Security Info", "True" }, { "User ID", values.Uname }, { "password", values.Password } }.ConnectionString;
            // Opened here, so an unreachable server or an unknown database throws from
            // NewConnection; CheckConnection turns that exception into false.
            connection.Open();
            return connection;
        }

        public bool OpenConnection()
        {
            // A second call keeps the existing connection and only reports its state.
            if (_sharedConnection == null)
                _sharedConnection = NewConnection();
            return _sharedConnection.State == ConnectionState.Open;
        }

        public void CloseConnection()
        {
            // Closing before opening, or closing twice, does nothing.
            if (_sharedConnection == null) return;
            _sharedConnection.Close();
            // Cleared so that later Run calls open their own connections again and the next
            // OpenConnection starts a new session.
            _sharedConnection = null;
        }

        public bool CheckConnection()
        {
            try
            {
                // Uses a throwaway connection of its own and leaves any shared connection
                // untouched.
                NewConnection().Close();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        public DataTable Execute(string procedure, StType type, SqlParameter[] parameters)
        {
            return Run(procedure, CommandType.StoredProcedure, type, parameters);
        }

        public DataTable ExecuteTextCommand(string text, StType type, SqlParameter[] parameters)
        {
            return Run(text, CommandType.Text, type, parameters);
        }

        public void Execute(string text)
        {
            Run(text, CommandType.Text, StType.NonQuery, new SqlParameter[0]);
        }

        public void Execute(string procedure, ParameterValue values)
        {
            // Runs once per row, taking each column's value at that row. With Count 2, @a [1, 2]
            // and @b ["x", "y"], it runs (1, "x") and then (2, "y"). A list shorter than Count
            // throws, and a failure stops the later rows but leaves the earlier ones done.
            for (int row = 0; row < values.Count; row++)
            {
                SqlParameter[] parameters = new SqlParameter[values.Values.Count];
                for (int i = 0; i < parameters.Length; i++)
                    parameters[i] = new SqlParameter(values.Values[i].Key, values.Values[i].Value[row]);
                Run(procedure, CommandType.StoredProcedure, StType.NonQuery, parameters);
            }
        }

        public string Execute(string procedure, SqlParameter[] parameters)
        {
            DataTable table = Run(procedure, CommandType.StoredProcedure, StType.Store, parameters);
            // Convert.ToString turns a DBNull cell into an empty string, so only an empty result
            // gives null.
            return table.Rows.Count == 0 ? null : Convert.ToString(table.Rows[0][0]);
        }

        private DataTable Run(string text, CommandType commandType, StType type, SqlParameter[] parameters)
        {
            DbConnection connection = _sharedConnection ?? NewConnection();
            try
            {
                DbCommand command = connection.CreateCommand();
                // Only procedure names are trimmed; SQL text is passed unchanged.
                command.CommandText = commandType == CommandType.StoredProcedure ? text.Trim() : text;
                command.CommandType = commandType;
                foreach (SqlParameter parameter in parameters)
                {
                    // Copied into the factory's own parameter type, carrying only the trimmed name
                    // and the value.
                    DbParameter copy = command.CreateParameter();
                    copy.ParameterName = parameter.ParameterName.Trim();
                    // A null value becomes DBNull so the parameter is sent as SQL NULL.
                    copy.Value = parameter.Value ?? DBNull.Value;
                    command.Parameters.Add(copy);
                }
                // Matches StType: these two kinds return null, and every other kind returns a
                // filled table.
                if (type == StType.NonQuery || type == StType.sp)
                {
                    command.ExecuteNonQuery();
                    return null;
                }
                DataTable table = new DataTable();
                // The adapter comes from the same factory, so it matches the provider that created
                // the command.
                DbDataAdapter adapter = Factory.CreateDataAdapter();
                adapter.SelectCommand = command;
                adapter.Fill(table);
                return table;
            }
            finally
            {
                // This is in finally, so a connection that Run opened itself is closed even when
                // the command throws, while the shared connection stays open.
                if (connection != _sharedConnection) connection.Close();
            }
        }
    }
}
