using System.Configuration;

namespace DalviLia.Properties
{
    /// <summary>
    /// User settings of the program, read through Settings.Default.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// UI culture name set at start-up.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("en")]
        public string language
        {
            get { return (string)this["language"]; }
            set { this["language"] = value; }
        }

        /// <summary>
        /// Highest debug level printed: 0 failures only, 2 routine messages too.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("0")]
        public int DebugLevel
        {
            get { return (int)this["DebugLevel"]; }
            set { this["DebugLevel"] = value; }
        }
    }
}
