/*
 * Holds per-user settings through ApplicationSettingsBase, with each property reading and writing
 * its value by key in the settings store. Unlike the database settings, these setters do not call
 * Save, so a change lasts only if a caller saves.
 */
using System.Configuration;

namespace CommonLayer
{
    /// <summary>
    /// The application's user settings.
    /// </summary>
    public class CommonSettings : ApplicationSettingsBase
    {
        [UserScopedSetting]
        public string CompanyName
        {
            get { return (string)this["CompanyName"]; }
            set { this["CompanyName"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("COM1")]
        public string ComPort
        {
            get { return (string)this["ComPort"]; }
            set { this["ComPort"] = value; }
        }

        /// <summary>
        /// The default text False is converted to the bool false when no stored value exists.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool EosCoding
        {
            get { return (bool)this["EosCoding"]; }
            set { this["EosCoding"] = value; }
        }
    }
}
