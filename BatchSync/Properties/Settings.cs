using System.Configuration;

namespace BatchSync.Properties
{
    internal sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default = (Settings)Synchronized(new Settings());

        /// <summary>
        /// The Batch login email, saved after a login.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string Username
        {
            get { return (string)this["Username"]; }
            set { this["Username"] = value; }
        }
    }
}
