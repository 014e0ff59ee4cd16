/*
 * Integration tests for the rptmain, rptRule and RptGuard reports. The constructor runs before
 * each test. It wipes and reinserts a fixed set of guards, locations, devices, rules and ten
 * Information rows with serials a to j, then clears the report marks, so every test starts from
 * the same state. Day runs the main report and reduces it to the sorted serials of these rows, so
 * each expectation is a short string of letters.
 */
using System.Data;
using System.Linq;
using Xunit;

namespace CommonLayer.Tests
{
    // Own data: guards 600-699, cards 6..., locations L6-*, devices D6-*, dates 1405/04/01-1405/06/31.
    public class ReportTests
    {
        public ReportTests()
        {
            Db.Sql(@"DELETE FROM Information WHERE CartID LIKE '6%';
DELETE FROM Guard WHERE GuardID BETWEEN 600 AND 699; DELETE FROM rules WHERE GuardID BETWEEN 600 AND 699;
DELETE FROM Location WHERE Name LIKE 'L6-%'; DELETE FROM Device WHERE Name LIKE 'D6-%';
INSERT INTO Guard (GuardID, Name, Family) VALUES (600, 'G6a', 'F6a'), (601, 'G6b', 'F6b');
INSERT INTO Location (ID, Name, Node, Active, Flag) VALUES ('60000001', 'L6-A', 6001, 1, 1),
 ('60000002', 'L6-B', 6002, 1, 0), ('60000003', 'L6-Off', 6003, 0, 0);
INSERT INTO Device (Name, Flag) VALUES ('D6-A', 0), ('D6-B', 0);
INSERT INTO rules (GuardID, CardID, SDate, EDate) VALUES (600, '61000600', '1405/04/01', '1405/04/30'),
 (600, '61000601', '1405/06/01', '1405/06/31'), (601, '61000602', '1405/04/01', '1405/04/30');
INSERT INTO Information (CartID, DDate, TTime, DeviceName, GuardID, LocationName, SerialNumber) VALUES
 ('60000001', '1405/05/10', '10:00', 'D6-A', 600, 'L6-A', 'a'),
 ('60000002', '1405/05/10', '11:00', 'D6-A', 600, 'L6-B', 'b'),
 ('60000001', '1405/05/10', '12:00', 'D6-B', 600, 'L6-A', 'c'),
 ('60000001', '1405/05/10', '13:00', 'D6-A', 601, 'L6-A', 'd'),
 ('60000003', '1405/05/10', '14:00', 'D6-A', 600, 'L6-Off', 'e'),
 ('60000001', '1405/05/10', '15:00', 'D6-A', NULL, 'L6-A', 'f'),
 ('60000001', '1405/05/10', '23:00', 'D6-A', 600, 'L6-A', 'g'),
 ('60000001', '1405/05/11', '05:00', 'D6-A', 600, 'L6-A', 'h'),
 ('60000001', '1405/05/11', '07:00', 'D6-A', 600, 'L6-A', 'i'),
 ('60000001', '1405/05/09', '23:30', 'D6-A', 600, 'L6-A', 'j');");
            // Clears the guard, location and device marks that rptmain uses to leave records out.
            new rptmain().UpdateFalg1(0, 0, 0);
        }

        // Serial numbers of own rows in the report, sorted.
        static string Day(int normal = 1, string from = "1405/05/10", string to = "1405/05/10", string b = "00:00", string e = "23:59", string mid = "")
        {
            // mid fills both middle-date arguments; normal 1 picks the normal form and 0 the night
            // form.
            var t = new rptmain().Display(from, to, mid, mid, b, e, normal);
            return string.Concat(t.Rows.Cast<DataRow>().Where(r => r["CartID"].ToString().StartsWith("6"))
                .Select(r => r["SerialNumber"].ToString()).OrderBy(s => s));
        }

        [Fact]
        public void MainReportShowsTheRecordsOfTheDay()
        {
            // Begin and end time are both 10:00 and the 10:00 record is still returned, so the
            // time bounds include their ends.
            var t = new rptmain().Display("1405/05/10", "1405/05/10", "", "", "10:00", "10:00", 1);
            var row = t.Rows.Cast<DataRow>().Single(r => r["CartID"].ToString().StartsWith("6"));
            Assert.Equal("a", row["SerialNumber"]);
            // Name1 joins the guard's name and family with a space.
            Assert.Equal("G6a F6a", row["Name1"]);
            Assert.Equal("60000001", row["lID"].ToString().Trim());
            Assert.NotEqual(System.DBNull.Value, row["dID"]);
            // inactive locations and records without a guard are left out; times bound the normal form
            Assert.Equal("abcdg", Day());
            // Over three dates the 11:00-13:00 window applies on each date, so j at 23:30 and h
            // and i on the last day fall out.
            Assert.Equal("bcd", Day(1, "1405/05/09", "1405/05/11", "11:00", "13:00"));
        }

        [Fact]
        public void NightFormSpansTwoDatesByTime()
        {
            // Night form: from the first date only records after 22:00 count (g), and from the
            // last date only records before 06:00 (h); i at 07:00 falls out.
            Assert.Equal("gh", Day(0, "1405/05/10", "1405/05/11", "22:00", "06:00"));
            // three dates: all of the middle one, nothing of the from date before its begin time
            Assert.Equal("ghi", Day(0, "1405/05/10", "1405/05/12", "22:00", "06:00", "1405/05/11"));
        }

        [Fact]
        public void FlagsFilterByGuardLocationAndDevice()
        {
            var r = new rptmain();
            // A mark of 1 leaves records out: marking guard 601 drops d, then location 60000002
            // drops b, and device D6-B drops c.
            r.UpdateFalgGuard(601, 1);
            Assert.Equal("abcg", Day());
            r.UpdateFalgLocation("60000002", 1);
            Assert.Equal("acg", Day());
            r.UpdateFalgDevice("D6-B", 1);
            Assert.Equal("ag", Day());
            // Clearing all three marks brings every record back.
            r.UpdateFalg1(0, 0, 0);
            Assert.Equal("abcdg", Day());
            // the all-rows flags, each with the one-row flag that brings a record back
            r.UpdateFalgg(1); r.UpdateFalgGuard(601, 0);
            // UpdateFalgg marks every guard; unmarking 601 alone leaves only its record d.
            Assert.Equal("d", Day());
            r.UpdateFalgg(0); r.UpdateFalgL(1); r.UpdateFalgLocation("60000002", 0);
            // The same holds for locations: with all marked, unmarking 60000002 leaves b.
            Assert.Equal("b", Day());
            r.UpdateFalgL(0); r.UpdateFalgD(1); r.UpdateFalgDevice("D6-B", 0);
            // The same holds for devices: unmarking D6-B leaves c.
            Assert.Equal("c", Day());
            r.UpdateFalgD(0);
            Assert.Equal("abcdg", Day());
        }

        [Fact]
        public void LocationsListedByTheirFlag()
        {
            var r = new rptmain();
            // Names of the L6 locations whose Flag matches, in the table's order; the inactive
            // L6-Off is listed too.
            string Mine(bool f) => string.Join(",", r.LocationDisFlag(f).Rows.Cast<DataRow>()
                .Select(x => x["Name"].ToString()).Where(n => n.StartsWith("L6-")));
            Assert.Equal("L6-A", Mine(true));
            Assert.Equal("L6-B,L6-Off", Mine(false));
        }

        [Fact]
        public void RuleAndGuardReportsTakeTheMarkedGuards()
        {
            var rule = new rptRule();
            rule.UpdateFalg(0);
            rule.UpdateFlagGuard(600, 1);
            // Only guards 600-699 are kept, so other guards in the table don't affect the result.
            var marks = rule.Display().Rows.Cast<DataRow>().Where(x => (int)x["GuardID"] >= 600 && (int)x["GuardID"] < 700)
                .Select(x => x["GuardID"] + ":" + x["Flag"]);
            Assert.Equal("600:True,601:False", string.Join(",", marks));
            string Cards(string from, string until) => string.Join(",", rule.Insert(from, until).Rows.Cast<DataRow>()
                .Select(x => x["CardID"].ToString()).Where(c => c.StartsWith("6")));
            // Insert returns the rules of marked guards that overlap the range: 601's card is left
            // out because 601 is unmarked, and 600's later rule lies outside the range.
            Assert.Equal("61000600", Cards("1405/04/15", "1405/05/15"));
            // A range from the end of 600's first rule to the start of its second finds both.
            Assert.Equal("61000600,61000601", Cards("1405/04/30", "1405/06/01"));
            string Guards(int f) => string.Join(",", new RptGuard().Insert(f).Rows.Cast<DataRow>()
                .Select(x => (int)x["GuardID"]).Where(g => g >= 600 && g < 700));
            // RptGuard.Insert lists guards by mark: 600 with 1, 601 with 0.
            Assert.Equal("600", Guards(1));
            Assert.Equal("601", Guards(0));
            rule.UpdateFalg(1);
            // With every guard marked, 601's card also appears and both guards count as marked.
            Assert.Equal("61000600,61000602", Cards("1405/04/01", "1405/04/01"));
            Assert.Equal("600,601", Guards(1));
        }
    }
}
