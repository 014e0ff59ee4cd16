using Xunit;
namespace CommonLayer.Tests
{
    public class SmokeTests
    {
        [Fact]
        public void Connects()
        {
            Db.Connect();
            Assert.True(new Connection().CheckDataConnection());
            Assert.Equal(1, Db.Sql("SELECT COUNT(*) FROM Users").Rows.Count);
        }
    }
}
