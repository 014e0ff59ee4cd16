/*
 * Tests Information against the database. Data5.Seed clears a date range and the 500-range guards,
 * rules, L5 locations and D5 device, then seeds three guards, their card rules, two locations and
 * one device. Each test uses its own dates. The tests cover Rule naming guards by card within rule
 * dates, Cursor, and the DumpTemp import into Information.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Xunit;

namespace CommonLayer.Tests
{
    /// <summary>These tests' rows: guards 501-503, cards 500000x (rules), location tags 50001xx, device D5-1.</summary>
    static class Data5
    {
        public static void Seed(string from, string to)
        {
            // Guard 503's rule covers only 1405/01/10..1405/01/20, which the rules test uses.
            Db.Sql("DELETE FROM Information WHERE DDate BETWEEN '" + from + "' AND '" + to + "';" +
                "DELETE FROM Guard WHERE GuardID BETWEEN 500 AND 599; DELETE FROM rules WHERE GuardID BETWEEN 500 AND 599;" +
                "DELETE FROM Location WHERE Name LIKE 'L5-%'; DELETE FROM Device WHERE Name LIKE 'D5-%';" +
                "INSERT INTO Guard (GuardID, Name, Family) VALUES (501, 'G5', 'One'), (502, 'G5', 'Two'), (503, 'G5', 'Three');" +
                "INSERT INTO rules (GuardID, CardID, SDate, EDate) VALUES (501, '5000001', '1405/01/01', '1405/03/31')," +
                " (502, '5000002', '1405/01/01', '1405/03/31'), (503, '5000003', '1405/01/10', '1405/01/20');" +
                "INSERT INTO Location (ID, Name, Node, Active, Flag) VALUES ('5000101', 'L5-A', 5501, 1, 0), ('5000102', 'L5-B', 5502, 1, 0);" +
                "INSERT INTO Device (Name, Flag) VALUES ('D5-1', 0)");
        }

        /// <summary>The rows of the table on the date, in ID order.</summary>
        public static DataRow[] On(DataTable table, string date)
        {
            // Dates compare as text, and "ID" sorts the rows.
            return table.Select("DDate = '" + date + "'", "ID");
        }

        /// <summary>A column of the rows, joined by commas.</summary>
        public static string Col(IEnumerable<DataRow> rows, string column)
        {
            // DBNull prints as "", so a missing value leaves an empty slot, as in "G5 One,".
            return string.Join(",", rows.Select(r => r[column].ToString()));
        }
    }

    public class InformationTests
    {
        readonly Information info = new Information();

        [Fact]
        public void RecordsAreAddedShownAndDeleted()
        {
            Data5.Seed("1405/01/01", "1405/01/05");
            // A card number (5000001) and a location ID (5000101) go in through the same Insert;
            // the last argument is the flag.
            info.Insert(5000001, "1405/01/02", "08:00", "D5-1", 1);
            info.Insert(5000101, "1405/01/02", "08:05", "D5-1", 0);
            // Rule gives card rows a guard name and location rows a location name, so each row has
            // only one of the two.
            info.Rule();
            DataRow[] rows = Data5.On(info.Display(), "1405/01/02");
            Assert.Equal("5000001,5000101", Data5.Col(rows, "CartID"));
            Assert.Equal("G5 One,", Data5.Col(rows, "GuardName"));
            Assert.Equal(",L5-A", Data5.Col(rows, "LocationName"));
            Assert.Equal(2, info.GetInfoForLog("1405/01/02").Rows.Count);
            Assert.Equal(2, Data5.On(info.GetInformation(), "1405/01/02").Length);

            // Both overloads are used: one takes a single ID, the other a list of IDs.
            info.Delete((int)rows[0]["ID"]);
            info.Delete(new List<int> { (int)rows[1]["ID"] });
            Assert.Empty(Data5.On(info.Display(), "1405/01/02"));
        }

        [Fact]
        public void FlagsAndGuardChanges()
        {
            Data5.Seed("1405/01/06", "1405/01/09");
            info.Insert(5000001, "1405/01/06", "08:00", "D5-1", 1);
            info.Insert(5000002, "1405/01/06", "08:10", "D5-1", 0);
            info.Rule();
            // Display1 shows only the row inserted with flag 1; after UpdateFalg(0) it no longer
            // appears.
            Assert.Equal("5000001", Data5.Col(Data5.On(info.Display1(), "1405/01/06"), "CartID"));
            info.UpdateFalg(0);
            Assert.Empty(Data5.On(info.Display1(), "1405/01/06"));

            // Replaces guard 501 with 503 and leaves 502's row as it is.
            info.Information_UpdateGuard(503, 501);
            Assert.Equal("503,502", Data5.Col(Data5.On(info.Display(), "1405/01/06"), "GuardID"));
            // 502 is the guard of the row inserted last here.
            Assert.Equal(502, info.GetTheLastGuardId());
        }

        [Fact]
        public void RulesGiveTheGuardOnlyWithinTheirDatesAndTagsTheLocation()
        {
            Data5.Seed("1405/01/10", "1405/01/25");
            info.DeleteDumpTemp();
            foreach (string date in new[] { "1405/01/12", "1405/01/22" })
            {
                info.Insert(5000003, date, "08:00", "D5-1", 0);
                info.InsertToDumpTemp(5000003, date, "08:00", "D5-1", 0, "S5");
            }
            info.Insert(5000102, "1405/01/12", "08:05", "D5-1", 0);
            info.InsertToDumpTemp(5000102, "1405/01/12", "08:05", "D5-1", 0, "S5");
            // This row already carries guard 501, even though card 5000003's rule names 503.
            Db.Sql("INSERT INTO Information (CartID, DDate, TTime, GuardID) VALUES ('5000003', '1405/01/13', '08:00', 501)");

            info.Rule();
            DataTable all = info.Display();
            // 01/12 is within 503's dates, so it gets the guard; 01/22 is outside, so it gets
            // none; the stored 501 on 01/13 is kept.
            Assert.Equal("503,", Data5.Col(Data5.On(all, "1405/01/12"), "GuardID"));
            Assert.Equal(",L5-B", Data5.Col(Data5.On(all, "1405/01/12"), "LocationName"));
            Assert.Equal("", Data5.Col(Data5.On(all, "1405/01/22"), "GuardID"));
            Assert.Equal("501", Data5.Col(Data5.On(all, "1405/01/13"), "GuardID"));

            info.DumpTempRule();
            DataRow[] dump = info.DisplayDumpTemp().Select("", "ID");
            // DumpTempRule applies the same rules to DumpTemp: 503 on 01/12, no guard on 01/22,
            // and L5-B for the location row.
            Assert.Equal("503,,", Data5.Col(dump, "GuardID"));
            Assert.Equal(",,L5-B", Data5.Col(dump, "LocationName"));
            Assert.Equal(2, info.GetDumpTmp().Rows.Count);
        }

        [Fact]
        public void CursorGivesLocationRecordsTheGuardBeforeThem()
        {
            Data5.Seed("1405/01/26", "1405/01/31");
            info.Insert(5000001, "1405/01/26", "08:00", "D5-1", 0);
            info.Insert(5000101, "1405/01/26", "08:05", "D5-1", 0);
            info.Insert(5000102, "1405/01/26", "08:10", "D5-1", 0);
            info.Insert(5000002, "1405/01/26", "09:00", "D5-1", 0);
            info.Insert(5000101, "1405/01/26", "09:05", "D5-1", 0);
            info.Rule();
            // Each location row gets the guard of the card row before it: 08:05 and 08:10 get 501,
            // 09:05 gets 502.
            info.Cursor();
            Assert.Equal("501,501,501,502,502", Data5.Col(Data5.On(info.Display(), "1405/01/26"), "GuardID"));
        }

        [Fact]
        public void DownloadedRecordsMoveIntoInformationOnce()
        {
            Data5.Seed("1405/02/01", "1405/02/31");
            info.DeleteDumpTemp();
            info.InsertToDumpTemp(5000001, "1405/02/01", "08:00", "D5-1", 0, "S5");
            // No rule covers card 5999999, so this row gets no guard name.
            info.InsertToDumpTemp(5999999, "1405/02/01", "08:10", "D5-1", 0, "S5");
            info.DumpTempRule();
            DataRow[] dump = info.DisplayDumpTemp().Select("", "ID");
            Assert.Equal("G5 One,", Data5.Col(dump, "GuardName"));
            // Sets guard 502 on the second DumpTemp row, the one with no rule.
            info.UpdateDump(502, (int)dump[1]["ID"]);
            Assert.Equal("501,502", Data5.Col(info.GetDumpTmp().Select("", "ID"), "GuardID"));
            Assert.Single(info.SearchDumpTemp(5000001, "1405/02/01", "08:00", "D5-1", 0).Rows);

            // Returns "0" when no row was stored already. Both rows move into Information with
            // their guards, and DumpTemp is emptied.
            Assert.Equal("0", info.InsertToInformation());
            Assert.Empty(info.DisplayDumpTemp().Rows);
            Assert.Equal("501,502", Data5.Col(Data5.On(info.Display(), "1405/02/01"), "GuardID"));

            info.InsertToDumpTemp(5000001, "1405/02/01", "08:00", "D5-1", 0, "S5");
            info.InsertToDumpTemp(5000001, "1405/02/01", "08:20", "D5-1", 0, "S5");
            // The 08:00 row matches one already stored, so it is counted in the "1" and not added
            // again; only 08:20 is added.
            Assert.Equal("1", info.InsertToInformation());
            Assert.Equal("08:00,08:10,08:20", Data5.Col(Data5.On(info.Display(), "1405/02/01"), "TTime"));
            // The duplicate 08:00 row stays in DumpTemp after the import.
            Assert.Single(info.SearchDumpTemp(5000001, "1405/02/01", "08:00", "D5-1", 0).Rows);
        }
    }
}
