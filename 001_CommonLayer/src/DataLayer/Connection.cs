/*
 * Keeps the database server, database name, user name and password as per-user settings. Each
 * setter writes its value and then calls Save at once, so every single assignment persists the
 * whole settings store.
 */
using System.Configuration;

namespace DataLayer
{
    /// <summary>
    /// Database settings, kept in the user settings and saved on set.
    /// </summary>
    public class Connection : ApplicationSettingsBase
    {
        [UserScopedSetting]
        public string ServerName
        {
            get { return (string)this["ServerName"]; }
            // Setting all four values in turn saves four times, once per assignment.
            set { this["ServerName"] = value; Save(); }
        }

        [UserScopedSetting]
        public string DBName
        {
            get { return (string)this["DBName"]; }
            set { this["DBName"] = value; Save(); }
        }

        [UserScopedSetting]
        public string Uname
        {
            get { return (string)this["Uname"]; }
            set { this["Uname"] = value; Save(); }
        }

        [UserScopedSetting]
        public string Password
        {
            get { return (string)this["Password"]; }
            set { this["Password"] = value; Save(); }
        }
    }
}
