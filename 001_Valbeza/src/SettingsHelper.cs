using System;
using System.Configuration;

namespace Valbeza
{
    public static class SettingsHelper
    {
        /// <summary>
        /// A corrupted settings store yields default(T) instead of throwing. A failed cast to T
        /// still throws.
        /// </summary>
        public static T GetSettingsProperty<T>(ApplicationSettingsBase settings, string propertyName)
        {
            try
            {
                return (T)settings[propertyName];
            }
            catch (ConfigurationErrorsException)
            {
                // Settings got corrupted
                // No need to log. this is user data.
            }
            return default(T);
        }

        /// <summary>
        /// Only ConfigurationErrorsException is swallowed, so a save to a corrupted store is
        /// silently dropped.
        /// </summary>
        public static void Save(Action saveSettings)
        {
            try
            {
                saveSettings.Invoke();
            }
            catch (ConfigurationErrorsException)
            {
                // Settings got corrupted
                // No need to log, it's user data
            }
        }
    }
}
