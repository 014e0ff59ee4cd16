/*
 * Tests the stored connection settings, the connection check, the shared connection and the
 * backup. Settings given to one Connection are seen by every later Connection. Tests that change
 * them restore them with Db.Connect.
 */
using System;
using System.IO;
using Xunit;

namespace CommonLayer.Tests
{
    public class ConnectionTests
    {
        [Fact]
        public void SettingsAreKeptAndTheDatabaseAnswers()
        {
            new Connection().SetConnection(Db.Server, "dbo", "sa", "sa");
            Connection connection = new Connection();
            Assert.Equal(new[] { Db.Server, "dbo", "sa", "sa" }, new[] { connection.Srv, connection.Db, connection.Uid, connection.Pwd });
            Assert.True(connection.CheckDataConnection());
        }

        [Fact]
        public void CheckFailsWhereNoServerOrDatabaseAnswers()
        {
            try
            {
                // An address where no server answers, then a real server with an unknown database:
                // both checks give false.
                new Connection().SetConnection("127.0.0.2", "dbo", "sa", "sa");
                Assert.False(new Connection().CheckDataConnection());
                new Connection().SetConnection(Db.Server, "nodb", "sa", "sa");
                Assert.False(new Connection().CheckDataConnection());
            }
            finally
            {
                // Restores the settings so that the tests that follow reach the database.
                Db.Connect();
            }
        }

        [Fact]
        public void OpenConnectionIsSharedUntilClosed()
        {
            Information information = new Information();
            // While the shared connection is open, each Db.Sql call runs in the same session, so
            // the temporary table is still there in the next call.
            Assert.True(information.OpenConnection());
            try
            {
                Db.Sql("CREATE TEMPORARY TABLE SessionMark (n int)");
                Assert.Empty(Db.Sql("SELECT * FROM SessionMark").Rows);
            }
            finally
            {
                information.CloseConnection();
            }
            // After CloseConnection, each call has its own session, so the table made in one call
            // is gone in the next.
            Db.Sql("CREATE TEMPORARY TABLE SessionMark (n int)");
            Assert.ThrowsAny<Exception>(() => Db.Sql("SELECT * FROM SessionMark"));
        }

        [Fact]
        public void BackUpWritesThePatrolRecords()
        {
            // The backup text holds CartID, DDate and TTime separated by tabs.
            Db.Sql("INSERT INTO Information (CartID, DDate, TTime) VALUES ('20000001', '1402/01/01', '10:00')");
            string path = Path.Combine(Path.GetTempPath(), "backup-" + Guid.NewGuid().ToString("N"));
            new BackUp().BackUpData(path);
            Assert.Contains("20000001\t1402/01/01\t10:00", File.ReadAllText(path));
        }
    }
}
