/*
 * Checks that Database.sql parses as T-SQL with no errors, and that every procedure created in
 * schema.sql is also created in Database.sql or in procedure text inside Connection.cs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.SqlServer.TransactSql.ScriptDom;
using Xunit;

namespace CommonLayer.Tests
{
    public class DatabaseScriptTests
    {
        private static string Read(string path)
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            // Climbs from the test binaries to the folder holding Enterprise.sln.
            while (!File.Exists(Path.Combine(folder, "Enterprise.sln")))
                folder = Path.GetDirectoryName(folder);
            return File.ReadAllText(Path.Combine(folder, path));
        }

        private static IEnumerable<string> Created(string sql)
        {
            // Captures the name with or without a dbo schema or brackets: "CREATE PROCEDURE
            // [dbo].[Rule]" gives "Rule".
            return Regex.Matches(sql, @"CREATE\s+PROCEDURE\s+(?:\[?dbo\]?\.)?\[?(\w+)", RegexOptions.IgnoreCase).Cast<Match>().Select(m => m.Groups[1].Value);
        }

        [Fact]
        public void DatabaseScriptParsesAndCreatesWhatSqlTextDoesNot()
        {
            string database = Read("001_CommonLayer/src/DataLayer/Database.sql");
            IList<ParseError> errors;
            // true turns quoted identifiers on.
            new TSql160Parser(true).Parse(new StringReader(database), out errors);
            Assert.Empty(errors.Select(e => e.Line + ": " + e.Message));

            HashSet<string> created = new HashSet<string>(Created(database).Concat(Created(Read("001_CommonLayer/src/CommonLayer/Connection.cs"))), StringComparer.OrdinalIgnoreCase);
            // Names compare case-insensitively; any name left over fails the test and is shown.
            Assert.Empty(Created(Read("stubs/sqlserver/schema.sql")).Except(created, StringComparer.OrdinalIgnoreCase));
        }
    }
}
