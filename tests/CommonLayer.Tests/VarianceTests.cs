/*
 * Integration tests for Variance. One test records and deletes deviation rows. The other sets up a
 * shift with a day location at 08:00-10:00 and a night one at 22:00-02:00 and assigns it to guards
 * 501 and 502. It then checks which locations were missed, which shift rows cross midnight, and
 * which check came last.
 */
using System.Data;
using Xunit;

namespace CommonLayer.Tests
{
    public class VarianceTests
    {
        readonly Variance variance = new Variance();

        [Fact]
        public void DeviationsAreRecordedShownAndDeleted()
        {
            // Clears guards 500-599 so that the row counts below are exact.
            Db.Sql("DELETE FROM `Variance` WHERE GuardID BETWEEN 500 AND 599");
            // Rows are filed under the first two numbers; Delete(501, 501) below leaves the 502
            // row.
            variance.Insert(501, 501, 5501, "08:00", 5, 1, 2, 8, "1405/03/20");
            variance.Insert(501, 502, 5502, "09:00", 3, 1, 0, 4, "1405/03/20");
            DataRow row = variance.Display(501, 501).Rows[0];
            Assert.Equal("5501 08:00 5 1 2 8 1405/03/20", string.Join(" ", row["LocID"], row["TTime"], row["Variance"],
                row["CountVariance"], row["CountSookhte"], row["Sum"], row["DDate"]));

            variance.Delete(501, 501);
            Assert.Empty(variance.Display(501, 501).Rows);
            Assert.Single(variance.Display(501, 502).Rows);
        }

        [Fact]
        public void MissedLocationsNightDetailsAndTheLastCheck()
        {
            Data5.Seed("1405/03/21", "1405/03/31");
            Db.Sql("DELETE FROM Shift_Detail WHERE ShiftID BETWEEN 500 AND 599; DELETE FROM Shift WHERE ID BETWEEN 500 AND 599;" +
                "DELETE FROM Calender WHERE GuardID BETWEEN 500 AND 599; INSERT INTO Shift (ID, Name) VALUES (501, 'S5');" +
                "INSERT INTO Shift_Detail (ShiftID, LocID, BTime, ETime) VALUES (501, 5501, '08:00', '10:00'), (501, 5502, '22:00', '02:00');" +
                "INSERT INTO Calender (GuardID, Date, ShiftID) VALUES (501, '1405/03/21', 501), (502, '1405/03/22', 501);" +
                "INSERT INTO Information (CartID, DDate, TTime, GuardID, LocationName) VALUES ('5000101', '1405/03/21', '08:30', 501, 'L5-A')," +
                " ('5000001', '1405/03/21', '09:00', 501, NULL), ('5000001', '1405/03/21', '07:30', 501, NULL), ('5000002', '1405/03/21', '09:30', 502, NULL)");

            // Guard 501 has a record at L5-A within the 08:00-10:00 row, so only 5502 is missed.
            // Guard 502 has no records on its day, so both of its locations count.
            DataTable missed = variance.NotLocation(501, 501, "1405/03/21");
            Assert.Equal("5502 L5-B G5 One", string.Join(" ", missed.Rows[0]["LocID"], missed.Rows[0]["locName"], missed.Rows[0]["GuardName"]));
            Assert.Single(missed.Rows);
            Assert.Equal(2, variance.NotLocation(502, 501, "1405/03/22").Rows.Count);

            // IncDate lists the shift row whose end time, 02:00, comes before its begin time,
            // 22:00.
            Assert.Equal("5502", Data5.Col(variance.IncDate(501).Select(), "LocID"));
            // Sorted by ID, that is in insertion order, not by time.
            Assert.Equal("08:30,09:00,07:30", Data5.Col(variance.InformationListByGuardIDDate("501", "1405/03/21").Select("", "ID"), "TTime"));
            // With 08:00, the guard's later records are 08:30 and 09:00, and only the latest is
            // returned. With 09:00 no record is later, so a record at the same time doesn't count.
            Assert.Equal("09:00", Data5.Col(variance.GetLastCheck("1405/03/21", "501", "08:00").Select(), "TTime"));
            Assert.Empty(variance.GetLastCheck("1405/03/21", "501", "09:00").Rows);
        }
    }
}
