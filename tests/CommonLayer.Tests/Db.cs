using System;
using System.Data;
using System.Data.SqlClient;
using DataLayer;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CommonLayer.Tests
{
    /// <summary>
    /// Points the library at the SQL Server stand-in (stubs/sqlserver/start), as a caller does first.
    /// </summary>
    public static class Db
    {
        /// <summary>
        /// When SQLSERVER_PORT is set it is added as a Port part; when unset, only the bare address
        /// is used.
        /// </summary>
        public static readonly string Server = "127.0.0.1" + (Environment.GetEnvironmentVariable("SQLSERVER_PORT") is string port ? ";Port=" + port : "");

        /// <summary>
        /// Every test shares this one database and connection, which is why test parallelization is
        /// turned off for the whole assembly.
        /// </summary>
        public static void Connect()
        {
            new Connection().SetConnection(Server, "dbo", "sa", "sa");
        }

        public static DataTable Sql(string text)
        {
            // It connects before each query, so a test can call it without connecting first.
            Connect();
            return new DataAcc().ExecuteTextCommand(text, StType.Store, new SqlParameter[0]);
        }
    }
}
