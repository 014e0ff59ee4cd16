/*
 * Integration tests for Location, Rules and prjRules on a live database. Location tests first
 * delete every location named L3-* and add the nodes they need, with each node's number doubling
 * as its ID. Guard tests recreate the guard and clear its rules first, so reruns begin from the
 * same state. Results are compared as trimmed strings.
 */
using System.Data;
using System.Linq;
using Xunit;

namespace CommonLayer.Tests
{
    public class LocationRulesTests
    {
        /// <summary>
        /// Finds the one row whose column, trimmed, equals the value's text. It returns null when
        /// nothing matches and throws when several rows do, so callers rely on uniqueness.
        /// </summary>
        static DataRow Row(DataTable t, string column, object value) =>
            t.Rows.Cast<DataRow>().SingleOrDefault(r => r[column].ToString().Trim() == value.ToString());

        /// <summary>
        /// Joins a column's trimmed values in the table's row order.
        /// </summary>
        static string List(DataTable t, string column) =>
            string.Join(",", t.Rows.Cast<DataRow>().Select(r => r[column].ToString().Trim()));

        /// <summary>
        /// Connects, clears the L3-* locations, then adds an active location for each node, named
        /// L3-&lt;node&gt; with the node's text as ID. The returned Location is used for the rest
        /// of the test.
        /// </summary>
        static Location NewLocations(params int[] nodes)
        {
            Db.Connect();
            Db.Sql("DELETE FROM Location WHERE Name LIKE 'L3-%'");
            Location location = new Location();
            foreach (int node in nodes)
                location.Insert("L3-" + node, node, node.ToString(), true, null);
            return location;
        }

        /// <summary>
        /// Clears the guard's rules and project rules, then replaces or adds its Guard row, named
        /// G3-&lt;id&gt; with family F3.
        /// </summary>
        static void NewGuard(int id)
        {
            Db.Sql("DELETE FROM rules WHERE GuardID = " + id + "; DELETE FROM prjRules WHERE GuardID = " + id
                + "; REPLACE INTO Guard (GuardID, Name, Family) VALUES (" + id + ", 'G3-" + id + "', 'F3')");
        }

        [Fact]
        public void LocationIsAddedChangedMovedAndDeleted()
        {
            Location location = NewLocations();
            location.Insert("L3-Gate", 3001, "3001", true, null);
            DataRow row = Row(location.Display(), "Node", 3001);
            Assert.Equal("L3-Gate", row["Name"]);
            Assert.Equal("3001", row["ID"].ToString().Trim());
            Assert.True((bool)row["Active"]);

            // The last argument picks the row. Afterwards node 3001 is kept while ID, name and
            // Active change.
            location.Update("3002", "L3-Door", false, "3001");
            row = Row(location.Display(), "Node", 3001);
            Assert.Equal("L3-Door", row["Name"]);
            Assert.Equal("3002", row["ID"].ToString().Trim());
            Assert.False((bool)row["Active"]);

            // Finds the row by its new ID 3002 and moves it to node 3004.
            location.UpdateNode("3002", "3004");
            Assert.Null(Row(location.Display(), "Node", 3001));
            Assert.Equal("L3-Door", Row(location.Display(), "Node", 3004)["Name"]);

            // Delete is given the node 3004, not the ID 3002, and still removes the row.
            location.Delete("3004");
            Assert.Null(Row(location.Display(), "Name", "L3-Door"));
        }

        [Fact]
        public void CardChecksFindOtherLocationsCardsOnly()
        {
            Location location = NewLocations(3011, 3012);
            // LocationId1 finds an added location by number; 3019 was never added.
            Assert.Single(location.LocationId1(3011).Rows);
            Assert.Empty(location.LocationId1(3019).Rows);
            // Changing 3011's card: its own card is no clash, 3012's is.
            Assert.Empty(location.LocationId(3011, 3011).Rows);
            Assert.Equal("L3-3012", location.LocationId(3012, 3011).Rows[0]["Name"]);
        }

        [Fact]
        public void NodeLookupsFollowTheTree()
        {
            // 31 (a root) holds 310, which holds 3101 and 3102; 3201 is elsewhere.
            Location location = NewLocations(31, 310, 3101, 3102, 3201);
            Assert.Equal("3101,3102", List(location.GetItemsNode("310"), "Node"));
            Assert.Equal("310", List(location.GetItemsNode("31"), "Node"));
            Assert.Empty(location.GetItemsNode("3101").Rows);
            // Padded with commas so that ',31,' cannot match inside another node such as 310. The
            // root list also holds other locations, hence Contains rather than Equal.
            string roots = "," + List(location.GetItemsNode("0"), "Node") + ",";
            Assert.Contains(",31,", roots);
            Assert.DoesNotContain(",310,", roots);
            Assert.Equal("310", List(location.LocationNodeParent("3102"), "Node"));
            Assert.Equal("31", List(location.LocationNodeParent("310"), "Node"));
            Assert.Empty(location.LocationNodeParent("31").Rows);
            // Node0 gives 3102 for 310, the larger of its two children, and 0 for 3101, which has
            // none.
            Assert.Equal(3102, (int)location.Node0(310).Rows[0][0]);
            Assert.Equal(0, (int)location.Node0(3101).Rows[0][0]);

            // RepSubNode returns the node with its descendants, narrowed by the name: 'L3-' keeps
            // all three, 'L3-3101' only that one.
            Assert.Equal("310,3101,3102", List(location.RepSubNode("310", "L3-"), "Node"));
            Assert.Equal("3101", List(location.RepSubNode("310", "L3-3101"), "Node"));
            // RepNode's first argument matches the node length in digits: 4 gives the three
            // four-digit nodes, 3 gives 310, and 31 appears in neither.
            Assert.Equal("3101,3102,3201", List(location.RepNode(4, "L3-"), "Node"));
            Assert.Equal("310", List(location.RepNode(3, "L3-"), "Node"));
        }

        [Fact]
        public void FlagIsSetOnOneNodeAndOnAll()
        {
            Location location = NewLocations(3501, 3502);
            // Clearing every flag first makes the count of one below hold over all locations, not
            // just the L3-* ones.
            location.Locationflag1(false);
            location.Locationflag("3501", true);
            DataTable all = location.Display();
            Assert.True((bool)Row(all, "Node", 3501)["Flag"]);
            Assert.False((bool)Row(all, "Node", 3502)["Flag"]);
            Assert.Equal(1, all.Rows.Cast<DataRow>().Count(r => (bool)r["Flag"]));

            location.Locationflag1(true);
            Assert.All(location.Display().Rows.Cast<DataRow>(), r => Assert.True((bool)r["Flag"]));
            // Leaves every location's flag false.
            location.Locationflag1(false);
        }

        [Fact]
        public void GuardCardRuleIsAddedChangedAndDeleted()
        {
            Db.Connect();
            NewGuard(301);
            Rules rules = new Rules();
            // Arguments are guard, start date, end date and card; Display adds the guard's name.
            rules.Insert("301", "1404/01/01", "1404/03/31", "3301");
            DataRow row = Row(rules.Display(), "GuardID", 301);
            Assert.Equal("G3-301", row["Name"]);
            Assert.Equal("3301", row["CardID"].ToString().Trim());
            Assert.Equal("1404/01/01", row["SDate"]);
            string id = row["ID"].ToString();

            // Update takes start, end and card, and finally the rule's ID.
            rules.Update("1404/02/01", "1404/04/31", "3302", id);
            row = rules.Display_Detail("301").Rows[0];
            Assert.Equal("3302", row["CardID"].ToString().Trim());
            Assert.Equal("1404/02/01", row["SDate"]);
            Assert.Equal("1404/04/31", row["EDate"]);

            // Deleting needs both guard and ID to match, so guard 302 with this ID leaves the rule
            // in place.
            rules.Delete("302", id);
            Assert.Single(rules.Display_Detail("301").Rows);
            rules.Delete("301", id);
            Assert.Empty(rules.Display_Detail("301").Rows);
        }

        [Fact]
        public void OverlapChecksFindOverlappingRulesButTheRuleItself()
        {
            Db.Connect();
            NewGuard(302);
            Rules rules = new Rules();
            rules.Insert("302", "1404/04/01", "1404/04/30", "3311");
            rules.Insert("302", "1404/06/01", "1404/06/30", "3312");
            DataTable detail = rules.Display_Detail("302");
            // a is the first rule, with card 3311; b is the second, with card 3312.
            int a = (int)detail.Rows[0]["ID"], b = (int)detail.Rows[1]["ID"];

            // By card: overlapping the end, holding the rule, apart, another card.
            Assert.Single(rules.Rule_Error("1404/04/20", "1404/05/10", 3311).Rows);
            Assert.Single(rules.Rule_Error("1404/03/01", "1404/05/31", 3311).Rows);
            Assert.Single(rules.Rule_Error("1404/04/10", "1404/04/12", 3311).Rows);
            Assert.Empty(rules.Rule_Error("1404/05/01", "1404/05/31", 3311).Rows);
            Assert.Empty(rules.Rule_Error("1404/05/01", "1404/05/31", 3313).Rows);
            // Rule_Error1 leaves out the rule with the given ID: checking a's own range while
            // excluding a finds nothing, while excluding b finds a.
            Assert.Empty(rules.Rule_Error1("1404/04/10", "1404/04/12", 3311, a).Rows);
            Assert.Single(rules.Rule_Error1("1404/04/10", "1404/04/12", 3311, b).Rows);

            // By guard.
            Assert.Equal(2, rules.Rule_Error2("1404/04/30", "1404/06/01", 302).Rows.Count);
            Assert.Empty(rules.Rule_Error2("1404/05/01", "1404/05/31", 302).Rows);
            Assert.Empty(rules.Rule_Error2("1404/04/01", "1404/04/30", 303).Rows);
            // Rule_Error3 checks by guard while leaving out rule a, so only b overlaps.
            Assert.Equal(b, (int)rules.Rule_Error3("1404/04/15", "1404/06/15", 302, a).Rows[0]["ID"]);
            Assert.Single(rules.Rule_Error3("1404/04/15", "1404/06/15", 302, a).Rows);
        }

        [Fact]
        public void ProjectRulesAreAddedChangedAndDeletedByGuard()
        {
            Db.Connect();
            NewGuard(303);
            NewGuard(304);
            prjRules prj = new prjRules();
            prj.Insert("303", "1404/07/01", "1404/07/30", "3321");
            prj.Insert("303", "1404/08/01", "1404/08/30", "3322");
            prj.Insert("304", "1404/07/01", "1404/07/30", "3323");
            // Display_Detail lists a guard's project rules in insertion order; Display is searched
            // by card.
            Assert.Equal("3321,3322", List(prj.Display_Detail("303"), "CardID"));
            Assert.Equal("G3-303", Row(prj.Display(), "CardID", 3322)["Name"]);
            // Display1 must list guard 303 once despite its two rules, because Row throws on
            // duplicates.
            Assert.Equal("G3-303", Row(prj.Display1(), "GuardID", 303)["Name"]);

            // ID of the second rule, found by its card.
            string id = Row(prj.Display(), "CardID", 3322)["ID"].ToString();
            prj.Update("1404/09/01", "1404/09/30", "3324", id);
            DataRow row = Row(prj.Display_Detail("303"), "ID", id);
            Assert.Equal("3324", row["CardID"].ToString().Trim());
            Assert.Equal("1404/09/01", row["SDate"]);
            Assert.Equal("1404/09/30", row["EDate"]);

            // A location's card is checked against the project rules.
            Assert.Equal("303", List(new Location().Location_PrjRule("3324"), "GuardID"));
            Assert.Empty(new Location().Location_PrjRule("3322").Rows);

            // Delete_Total removes every rule of guard 303 and leaves guard 304's rule.
            prj.Delete_Total("303");
            Assert.Empty(prj.Display_Detail("303").Rows);
            Assert.Null(Row(prj.Display1(), "GuardID", 303));
            Assert.Single(prj.Display_Detail("304").Rows);
        }
    }
}
