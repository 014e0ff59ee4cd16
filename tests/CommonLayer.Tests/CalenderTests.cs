/*
 * Tests Calender and RptCalender against the database through Db.Sql. Each test first calls Clean
 * on its own block of IDs, so reruns start empty and tests don't see one another's rows. Locations
 * are seeded with raw SQL. The tests cover shifts and their details, calendar days with three
 * shift slots, inclusive date ranges, moving a shift ID across every slot, and the report lists
 * built by ReportData.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace CommonLayer.Tests
{
    // Each test owns a block b: guards and shifts 400+10b..409+10b, location nodes 4000+10b..4009+10b.
    public class CalenderTests
    {
        /// <summary>
        /// xunit makes a new instance for each test, so each test gets a fresh Calender.
        /// </summary>
        readonly Calender cal = new Calender();

        static void Clean(int b)
        {
            // For b = 2, this gives guards and shifts 420..429 and nodes 4020..4029.
            int g = 400 + 10 * b, n = 4000 + 10 * b;
            // All five deletes go in one batch, run by a single Db.Sql call.
            Db.Sql($"DELETE FROM Calender WHERE GuardID BETWEEN {g} AND {g + 9};" +
                   $"DELETE FROM Shift_Detail WHERE ShiftID BETWEEN {g} AND {g + 9};" +
                   $"DELETE FROM Shift WHERE ID BETWEEN {g} AND {g + 9};" +
                   $"DELETE FROM Information WHERE GuardID BETWEEN {g} AND {g + 9};" +
                   $"DELETE FROM Location WHERE Node BETWEEN {n} AND {n + 9};");
        }

        static void Loc(int node, string name, int active = 1)
        {
            // The ID is the text "4000" followed by the node, so node 4050 gets ID 40004050.
            // ReportData's Information rows use that value as CartID. Active 0 marks a location
            // that Display1 leaves out.
            Db.Sql($"INSERT INTO Location (ID, Name, Node, Active, Flag) VALUES ('4000{node}', '{name}', {node}, {active}, 0)");
        }

        static string[] Col(DataTable t, string c)
        {
            // Cells are turned into strings (DBNull gives "") and sorted, so the asserts don't
            // depend on the order of rows.
            return t.Rows.Cast<DataRow>().Select(r => Convert.ToString(r[c])).OrderBy(s => s).ToArray();
        }

        DataRow Day(int guard, string date)
        {
            // Single throws unless the guard has exactly one calendar row on that date.
            return cal.Display(date, guard).Rows.Cast<DataRow>().Single();
        }

        [Fact]
        public void ShiftsAndTheirDetails()
        {
            Clean(0);
            Loc(4000, "L4-Gate"); Loc(4001, "L4-Roof"); Loc(4002, "L4-Old", 0);
            cal.Insert_shift(400, "L4 Night");
            Assert.Contains("L4 Night", Col(cal.DisplayShift(), "Name"));
            Assert.DoesNotContain("-1", Col(cal.DisplayShift(), "ID"));
            Assert.Equal(new[] { "L4 Night" }, Col(cal.DisplayShift(400), "Name"));

            // The location is given by node: "4000" is L4-Gate and "4002" is the inactive L4-Old.
            cal.Insert(400, "4000", "08:00", "09:00", "10", "20");
            cal.Insert(400, "4002", "09:00", "10:00", "10", "20");
            DataRow d = cal.Display1(400).Rows.Cast<DataRow>().Single(); // inactive locations are left out
            Assert.Equal("(L4-Gate) : 08:00 ---> 09:00", d["shiftdetail"]);
            // This detail ID is reused for Updatemain and Delete_shiftDetail below.
            int detail = Convert.ToInt32(d["ID"]);

            // Moves the detail to node 4001 with new times; the last number becomes MaxInterval,
            // as the next assert checks.
            cal.Updatemain("4001", "10:00", "11:00", "5", "15", detail);
            d = cal.Display1(400).Rows.Cast<DataRow>().Single();
            Assert.Equal("(L4-Roof) : 10:00 ---> 11:00", d["shiftdetail"]);
            Assert.Equal(15, Convert.ToInt32(d["MaxInterval"]));

            // Renames shift 400 and gives it ID 401. Its detail follows to 401, as the
            // Display1(401) assert shows.
            cal.Update("L4 Day", 401, 400);
            Assert.Empty(Col(cal.DisplayShift(400), "Name"));
            Assert.Equal(new[] { "L4 Day" }, Col(cal.DisplayShift(401), "Name"));
            Assert.Equal(new[] { "L4-Roof" }, Col(cal.Display1(401), "Name"));

            // With the only detail gone, shift 401 itself is then deleted.
            cal.Delete_shiftDetail(detail);
            Assert.Empty(Col(cal.Display1(401), "Name"));
            cal.Delete(401);
            Assert.DoesNotContain("L4 Day", Col(cal.DisplayShift(), "Name"));
        }

        [Fact]
        public void GuardCalendar()
        {
            Clean(1);
            cal.Insert_shift(410, "L4 A"); cal.Insert_shift(411, "L4 B");
            // InsertDate adds a day with no shift, so its name1 is "" and its ShiftID is DBNull.
            // Insert_ShiftDetail adds a day holding shift 410.
            cal.InsertDate("1403/01/01", 410);
            cal.Insert_ShiftDetail(410, "1403/01/02", 410);
            Assert.Equal(new[] { "", "L4 A" }, Col(cal.Displaymain(410), "name1"));
            Assert.Equal(new[] { "1403/01/02" }, Col(cal.DispalymainByDate(410, "1403/01/02"), "Date"));
            // A partial date, here year and month, matches both days of that month.
            Assert.Equal(2, cal.DispalymainByDate(410, "1403/01").Rows.Count);
            Assert.Equal(new[] { "L4 A" }, Col(cal.SelectDate("1403/01/02", 410), "name1"));
            Assert.Equal(DBNull.Value, Day(410, "1403/01/01")["ShiftID"]);

            // Sets the first slot, found by guard and date rather than by row ID.
            cal.CalenderUpdate1(410, "1403/01/01", 411);
            Assert.Equal(411, Convert.ToInt32(Day(410, "1403/01/01")["ShiftID"]));
            Assert.Equal(new[] { "1403/01/01" }, Col(cal.DisplayShiftV("410", 411), "Date"));
            Assert.Single(cal.CheckForShiftByGuard("1403/01/01", "410", 411).Rows.Cast<DataRow>());
        }

        [Fact]
        public void CalenderUpdateSetsTheSlotItNames()
        {
            Clean(2);
            cal.InsertDate("1403/02/01", 420);
            int id = Convert.ToInt32(Day(420, "1403/02/01")["ID"]);
            string[] slots = { "ShiftID", "Shift2ID", "Shift3ID" };
            // Slot i + 1 gets shift 421 + i: slot 1 ShiftID 421, slot 2 Shift2ID 422, slot 3
            // Shift3ID 423.
            for (int i = 0; i < 3; i++)
                cal.CalenderUpdate(id, 421 + i, i + 1);
            DataRow day = Day(420, "1403/02/01");
            for (int i = 0; i < 3; i++)
            {
                Assert.Equal(421 + i, Convert.ToInt32(day[slots[i]]));
                // CheckForShiftByGuard finds the day whichever slot holds the shift.
                Assert.Single(cal.CheckForShiftByGuard("1403/02/01", "420", 421 + i).Rows.Cast<DataRow>());
            }
            // A different date, or a different guard, finds nothing.
            Assert.Empty(cal.CheckForShiftByGuard("1403/02/02", "420", 423).Rows.Cast<DataRow>());
            Assert.Empty(cal.CheckForShiftByGuard("1403/02/01", "421", 423).Rows.Cast<DataRow>());

            // DBNull clears only slot 2 and leaves slot 1 at 421.
            cal.CalenderUpdate(id, DBNull.Value, 2);
            day = Day(420, "1403/02/01");
            Assert.Equal(DBNull.Value, day["Shift2ID"]);
            Assert.Equal(421, Convert.ToInt32(day["ShiftID"]));
            Assert.Empty(cal.CheckForShiftByGuard("1403/02/01", "420", 422).Rows.Cast<DataRow>());
        }

        [Fact]
        public void SelectDateTakesTheRangeWithItsEnds()
        {
            Clean(3);
            foreach (string d in new[] { "1403/03/01", "1403/03/10", "1403/03/20", "1403/03/31" })
                cal.InsertDate(d, 430);
            cal.InsertDate("1403/03/15", 431);
            // Both ends are included; 03/01 and 03/31 fall outside, and guard 431's 03/15 is
            // another guard's day.
            Assert.Equal(new[] { "1403/03/10", "1403/03/20" }, Col(cal.SelectDate("1403/03/10", "1403/03/20", 430), "Date"));
        }

        [Fact]
        public void UpdateShiftIdMovesEverySlot()
        {
            Clean(4);
            // Day 1 holds 440 in slot 1. Days 2 and 3 hold 442 in slot 1; the next two calls add
            // 440 to slot 2 of day 2 and to slot 3 of day 3.
            cal.Insert_ShiftDetail(440, "1403/04/01", 440);
            cal.Insert_ShiftDetail(440, "1403/04/02", 442);
            cal.Insert_ShiftDetail(440, "1403/04/03", 442);
            DataTable t = cal.Displaymain(440);
            cal.CalenderUpdate(Convert.ToInt32(t.Select("Date = '1403/04/02'")[0]["ID"]), 440, 2);
            cal.CalenderUpdate(Convert.ToInt32(t.Select("Date = '1403/04/03'")[0]["ID"]), 440, 3);

            // Every 440 in any slot becomes 441. Sorted, ShiftID reads 441, 442, 442 and each
            // extra slot has one 441; empty slots come first as "".
            cal.UpdateShiftId(440, 441);
            t = cal.Displaymain(440);
            Assert.Equal(new[] { "441", "442", "442" }, Col(t, "ShiftID"));
            Assert.Equal(new[] { "", "", "441" }, Col(t, "Shift2ID"));
            Assert.Equal(new[] { "", "", "441" }, Col(t, "Shift3ID"));
        }

        // Guard 450 works shift 450 (from 08:00 at L4-Door) then 451 (from 14:00 at L4-Hall) on 1403/05/01.
        static void ReportData()
        {
            // Guard 450's 05/01 day holds shift 450 in slot 1 and 451 in slot 2, and its 05/02 day
            // holds 450. Guard 451's 05/01 day holds 450. The 07:30 visit comes before shift 450's
            // 08:00 start.
            Clean(5);
            var c = new Calender();
            Loc(4050, "L4-Door"); Loc(4051, "L4-Hall");
            c.Insert_shift(450, "L4 Morning"); c.Insert_shift(451, "L4 Noon");
            c.Insert(450, "4050", "08:00", "12:00", "10", "20");
            c.Insert(451, "4051", "14:00", "18:00", "10", "20");
            c.Insert_ShiftDetail(450, "1403/05/01", 450);
            c.Insert_ShiftDetail(450, "1403/05/02", 450);
            c.Insert_ShiftDetail(451, "1403/05/01", 450);
            // Puts shift 451 into slot 2 of guard 450's 05/01 day.
            c.CalenderUpdate(Convert.ToInt32(c.Display("1403/05/01", 450).Rows[0]["ID"]), 451, 2);
            foreach (string r in new[] { "450,'1403/05/01','08:30','L4-Door'", "450,'1403/05/01','07:30','L4-Door'",
                                         "450,'1403/05/02','09:30','L4-Door'", "451,'1403/05/01','10:30','L4-Door'",
                                         "450,'1403/05/01','14:30','L4-Hall'" })
                Db.Sql("INSERT INTO Information (GuardID, DDate, TTime, LocationName, CartID) VALUES (" + r + ", '40004050')");
        }

        [Fact]
        public void CalendarReport()
        {
            ReportData();
            var rpt = new RptCalender();
            // Only 08:30 is listed. The 07:30 visit, before the 08:00 start, is left out, and so
            // is guard 451's 10:30.
            Assert.Equal(new[] { "08:30" }, Col(rpt.CalenderList(450, "1403/05/01", 450), "TTime"));
            // Shift 451 sits in slot 2, so its single 14:30 row is labelled Shift2.
            DataRow r = rpt.CalenderList1(450, "1403/05/01", 451).Rows.Cast<DataRow>().Single();
            Assert.Equal("14:30", r["TTime"]);
            Assert.Equal("Shift2", r["shiftNo"]);
            Assert.Equal(new[] { "L4-Hall" }, Col(rpt.Display(450, "1403/05/01", 451), "LocationName"));
        }

        [Fact]
        public void ReportListsOnlyThatGuardDateAndShiftFromItsStart()
        {
            ReportData();
            var rpt = new RptCalender();
            // Each call gives only the visit of that guard on that date.
            Assert.Equal(new[] { "08:30" }, Col(rpt.CalenderList1(450, "1403/05/01", 450), "TTime"));
            Assert.Equal(new[] { "09:30" }, Col(rpt.CalenderList1(450, "1403/05/02", 450), "TTime"));
            Assert.Equal(new[] { "10:30" }, Col(rpt.CalenderList1(451, "1403/05/01", 450), "TTime"));
            Assert.Empty(Col(rpt.CalenderList(450, "1403/05/01", 451), "TTime")); // shift 451 is only in slot 2
            // On 05/02, guard 450's day holds only shift 450.
            Assert.Empty(Col(rpt.Display(450, "1403/05/02", 451), "LocationName"));
        }
    }
}
