/*
 * Integration tests for InvalidCard and Information.GetInvalidData against a live database. Each
 * test seeds a date range through Data5, inserts raw Information rows for chosen days, and reads
 * them back through the listing and repair methods. Each test works on its own dates. Data5.Col
 * turns result rows into comma-joined strings, and Data5.On keeps one date's rows.
 */
using System.Data;
using System.Linq;
using Xunit;

namespace CommonLayer.Tests
{
    public class InvalidCardTests
    {
        readonly InvalidCard card = new InvalidCard();

        /// <summary>
        /// Inserts several Information rows for one date. values is a list of tuples in column
        /// order without DDate, and the date is appended before each closing parenthesis, so
        /// ('5999999', '08:00', NULL, NULL, NULL) gets the date as its sixth value. A ')' inside a
        /// value would be rewritten too.
        /// </summary>
        static void Add(string date, string values)
        {
            Db.Sql("INSERT INTO Information (CartID, TTime, DeviceName, GuardID, LocationName, DDate) VALUES " +
                values.Replace(")", ", '" + date + "')"));
        }

        /// <summary>
        /// Renders the InvalidDevice, InvalidCart and InvalidGuard columns of a row as one string,
        /// with '-' for NULL, so '-11' means the device is fine and both cart and guard are
        /// flagged.
        /// </summary>
        static string Kinds(DataRow r)
        {
            return string.Concat(new[] { "InvalidDevice", "InvalidCart", "InvalidGuard" }.Select(c => r.IsNull(c) ? "-" : r[c].ToString()));
        }

        [Fact]
        public void InvalidRecordsAreListedByKind()
        {
            Data5.Seed("1405/03/01", "1405/03/09");
            Add("1405/03/01", "('5000001', '08:00', 'D5-1', 501, NULL), ('5000001', '08:01', 'D5-X', 501, NULL)," +
                " ('5999999', '08:02', 'D5-1', NULL, NULL), ('5000001', '08:03', 'D5-1', 599, NULL)," +
                " ('5000003', '08:04', 'D5-1', NULL, NULL), ('5000101', '08:05', 'D5-1', NULL, 'L5-A')");
            Add("1405/03/02", "('5999999', '08:00', NULL, NULL, NULL)");

            DataRow[] all = new Information().GetInvalidData("1405/03/01", "1405/03/01", "AllRow").Select();
            // One triple per row from 08:00 to 08:05: 08:01 is flagged for its device only, 08:02
            // for cart and guard, 08:03 for guard 599, and 08:00 for nothing.
            Assert.Equal("---,1--,-11,--1,-1-,--1", string.Join(",", all.Select(Kinds)));
            DataRow[] invalid = new Information().GetInvalidData("1405/03/01", "1405/03/01", "InvalidRow").Select();
            // The InvalidRow form keeps only flagged rows, so the valid 08:00 record drops out.
            Assert.Equal("08:01,08:02,08:03,08:04,08:05", Data5.Col(invalid, "TTime"));

            // Six is every row added for that day, the valid one included.
            Assert.Equal(6, card.Display("1405/03/01", "1405/03/01").Rows.Count);
            Assert.Equal("08:02,08:03,08:04", Data5.Col(card.InvalidGuard("1405/03/01", "1405/03/01").Select(), "TTime"));
            Assert.Equal("08:02,08:04", Data5.Col(card.InvalidLocation("1405/03/01", "1405/03/01").Select(), "TTime"));
            // an unknown device and none, not a known one
            Assert.Equal("08:01,08:00", Data5.Col(card.InvalidDeviceName("1405/03/01", "1405/03/02").Select(), "TTime"));
        }

        [Fact]
        public void RepairsChangeTheirRecordOnly()
        {
            Data5.Seed("1405/03/10", "1405/03/15");
            Add("1405/03/10", "('5999991', '08:01', 'D5-1', NULL, NULL), ('5999992', '08:02', 'D5-1', NULL, NULL)," +
                " ('5999993', '08:03', 'D5-1', NULL, NULL), ('5999994', '08:04', 'D5-X', NULL, NULL)," +
                " ('5999995', '08:05', 'D5-1', NULL, NULL), ('5999996', '08:06', 'D5-1', NULL, NULL)");
            // IDs of the six added rows in order, so id[0] is the 08:01 row and id[5] the 08:06
            // row that no repair touches.
            string[] id = Data5.On(card.Display("1405/03/10", "1405/03/10"), "1405/03/10").Select(r => r["ID"].ToString()).ToArray();

            card.UpdateGuardID(id[0], "501");
            card.UpdateFirstGuardID(id[1], "5000002", "502");
            card.UpdateLocationID(id[2], "5502");
            card.Insert_GuardID("503", id[3]);
            card.Insert_LocationName(id[3], "L5-A");
            card.Insert_DeviceName(id[3], "D5-2");
            // Only where the record's device, time and date lie within the given ones.
            card.Insert_GuardIDs("501", id[4], "08:00", "09:00", "08:30", "1405/03/01", "1405/03/15", "1405/03/10", "D5-1");
            // This call differs from the one before only in its time 09:30, past the 09:00 end,
            // and the next only in a start date after the given date; neither changes the guard,
            // which stays 501.
            card.Insert_GuardIDs("502", id[4], "08:00", "09:00", "09:30", "1405/03/01", "1405/03/15", "1405/03/10", "D5-1");
            card.Insert_GuardIDs("502", id[4], "08:00", "09:00", "08:30", "1405/03/11", "1405/03/15", "1405/03/10", "D5-1");
            // Passes device D5-2 while the record has D5-1, so only the L5-B call below takes
            // effect.
            card.Insert_LocationNames(id[4], "L5-A", "08:00", "09:00", "08:30", "1405/03/01", "1405/03/15", "1405/03/10", "D5-2");
            card.Insert_LocationNames(id[4], "L5-B", "08:00", "09:00", "08:30", "1405/03/01", "1405/03/15", "1405/03/10", "D5-1");

            DataRow[] rows = Data5.On(card.Display("1405/03/10", "1405/03/10"), "1405/03/10");
            Assert.Equal("5999991,5000002,5000102,5999994,5999995,5999996", Data5.Col(rows, "CartID"));
            Assert.Equal("501,502,,503,501,", Data5.Col(rows, "GuardID"));
            Assert.Equal(",,L5-B,L5-A,L5-B,", Data5.Col(rows, "LocationName"));
            Assert.Equal("D5-1,D5-1,D5-1,D5-2,D5-1,D5-1", Data5.Col(rows, "DeviceName"));
        }
    }
}
