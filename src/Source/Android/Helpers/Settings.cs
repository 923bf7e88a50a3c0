using Plugin.Settings;
using Plugin.Settings.Abstractions;

namespace rutv.Helpers
{
    /// <summary>
    /// The app's settings, kept by Xam.Plugins.Settings from one start to the next.
    /// </summary>
    public static class Settings
    {
        private static ISettings AppSettings
        {
            get { return CrossSettings.Current; }
        }

        private const string SettingsKey = "settings_key";
        private static readonly string SettingsDefault = "yes";

        public static string GeneralSettings
        {
            get { return AppSettings.GetValueOrDefault(SettingsKey, SettingsDefault); }
            set { AppSettings.AddOrUpdateValue(SettingsKey, value); }
        }
    }
}
