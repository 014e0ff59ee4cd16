/*
 * Integration tests for Users, Access and the Encoding helper. Users are created under random
 * names and removed at the end. Passwords are checked in two places: the stored Password column,
 * and UsersList, which gives them back in plain form while the IsPasswordCoded column exists.
 * Users.Language is static and shared, so the test that changes it restores it in finally.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Xunit;

namespace CommonLayer.Tests
{
    public class UsersTests
    {
        /// <summary>
        /// The letter 'u' plus eight hex digits of a new GUID, so names don't clash with earlier
        /// runs.
        /// </summary>
        private static string NewName()
        {
            return "u" + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        /// <summary>
        /// Filters Display by name; Single throws unless exactly one user has that name.
        /// </summary>
        private static DataRow Row(string name)
        {
            return new Users().Display().Select("Name = '" + name + "'").Single();
        }

        /// <summary>
        /// UsersList is a two-dimensional array with names in column 0 and passwords in column 1.
        /// The name must occur exactly once.
        /// </summary>
        private static string ListedPassword(string name)
        {
            string[,] list = new Users().UsersList;
            return Enumerable.Range(0, list.GetLength(0)).Where(i => list[i, 0] == name).Select(i => list[i, 1]).Single();
        }

        [Fact]
        public void UsersAreAddedChangedAndDeleted()
        {
            Db.Connect();
            Users users = new Users();
            string name = NewName();
            // Insert takes name, password, access, user type and state. The stored Password
            // differs from the given text, while UsersList returns the plain text.
            users.Insert(name, "pass1", "101", 1, 0);
            DataRow row = Row(name);
            Assert.Equal("cGFzczE=", row["Password"]);
            Assert.Equal("pass1", ListedPassword(name));
            string id = row["ID"].ToString();

            // Update takes the ID before the state, so Access, UserType and State become 111, 0
            // and 1.
            users.Update(name, "pass2", "111", 0, id, 1);
            row = Row(name);
            Assert.Equal(new object[] { "111", 0, 1 }, new[] { row["Access"], row["UserType"], row["State"] });
            Assert.Equal("pass2", ListedPassword(name));

            // This overload finds the user by name.
            users.UpdatePassword(name, "pass3");
            Assert.Equal("pass3", ListedPassword(name));

            string other = NewName();
            users.Insert(other, "x", "1", 1, 0);
            int otherId = Convert.ToInt32(Row(other)["ID"]);
            // The list overload sets passwords by user ID and stores the given strings as they
            // are; UsersList then lists coded1 and coded2.
            users.UpdatePassword(new List<Users.UserInfoUpdates>
            {
                new Users.UserInfoUpdates(int.Parse(id), "Y29kZWQx"),
                new Users.UserInfoUpdates(otherId, "Y29kZWQy")
            });
            Assert.Equal("coded1", ListedPassword(name));
            Assert.Equal("coded2", ListedPassword(other));

            users.Delete(id);
            users.Delete(otherId.ToString());
            Assert.Empty(users.Display().Select("Name = '" + name + "' OR Name = '" + other + "'"));
        }

        [Fact]
        public void ListDecodesPasswordsOnlyWhereTheColumnExists()
        {
            Db.Connect();
            Users users = new Users();
            string name = NewName();
            users.Insert(name, "secret", "1", 1, 0);
            try
            {
                // Without the IsPasswordCoded column, UsersList returns the stored value
                // unchanged.
                Db.Sql("ALTER TABLE Users DROP COLUMN IsPasswordCoded");
                Assert.Empty(users.DisplayIsPassCodedColumn().Rows);
                Assert.Equal("c2VjcmV0", ListedPassword(name));
            }
            finally
            {
                // Restored in finally, so the column comes back even if an assert fails.
                users.AddIsPassCodedColumn();
            }
            // A second add while the column exists must not fail, and decoding resumes.
            users.AddIsPassCodedColumn();
            Assert.Single(users.DisplayIsPassCodedColumn().Rows);
            Assert.Equal("secret", ListedPassword(name));
            users.Delete(Row(name)["ID"].ToString());
        }

        [Fact]
        public void DisplayNamesTheUserTypeInTheChosenLanguage()
        {
            Db.Connect();
            try
            {
                // With language 1 the Admin user is listed and its type is named Administrator;
                // with 0, Display returns no Admin row.
                Users.Language = 1;
                DataTable english = new Users().Display();
                Assert.Equal("14891", new Encoding().CheckAnddDecodePassword(english.Select("Name = 'Admin'").Single()["Password"].ToString(), "Admin"));
                Assert.Equal("Administrator", english.Select("Name = 'Admin'").Single()["UserTypeName"]);
                Users.Language = 0;
                Assert.Empty(new Users().Display().Select("Name = 'Admin'"));
            }
            finally
            {
                Users.Language = 0;
            }
        }

        [Fact]
        public void PasswordsThatAreNotBase64AreReadAsTheyAre()
        {
            // Text not in encoded form comes back unchanged, and non-Latin text survives
            // PasswordEncoding and back.
            Assert.Equal("plain text!", new Encoding().CheckAnddDecodePassword("plain text!", "u"));
            Assert.Equal("رمز", new Encoding().CheckAnddDecodePassword(new Encoding().PasswordEncoding("رمز", "u"), "u"));
        }

        [Fact]
        public void AccessRightsOfAUserAreKeptAndDeleted()
        {
            Db.Connect();
            Access access = new Access();
            // Insert takes user, menu key, access flag and a text; Delete removes all of that
            // user's rights.
            access.Insert("9001", "mnuReport", true, "r");
            access.Insert("9001", "mnuUsers", false, "u");
            DataTable rights = access.Display("9001");
            Assert.Equal(2, rights.Rows.Count);
            Assert.Equal(true, rights.Select("key = 'mnuReport'").Single()["Access"]);
            access.Delete("9001");
            Assert.Empty(access.Display("9001").Rows);
        }
    }
}
