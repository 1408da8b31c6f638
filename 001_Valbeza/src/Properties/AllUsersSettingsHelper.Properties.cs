/*
 * Reads the stored license location settings from a shared config file, or from the config file
 * beside the executing assembly if the shared one does not exist. The shared file's path comes
 * from AllUsersSettingsProvider's folder and file-naming rule, so that provider and this helper
 * use the same file. Read failures surface as a null dictionary or a false return.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using Valbeza.IO;

namespace Valbeza.Properties
{
    public static class AllUsersSettingsHelper
    {
        public static readonly string LicenseSettingsNamespace = typeof(Settings).FullName;

        public const string LicenseType = "LicenseType";
        public const string LicensePathForm = "LicensePathForm";
        public const string LicensePath = "LicensePath";

        /// <summary>
        /// Succeeds only if the form text parses as a LicenseUriType and then the type is None or
        /// zero, or the path is not empty; for example, form "None" with an empty path still
        /// returns true.
        /// </summary>
        public static bool GetMathcadPrimeLicenseUriTypeAndPath(out License.LicenseUriType licenseUriType, out string licensePath)
        {
            IDictionary<string, string> configValues = GetMathcadPrimeLicenseConfigValues(LicensePath, LicensePathForm);
            if (DebugTools.AssertNotNull(configValues).Failed)
            {
                licenseUriType = License.LicenseUriType.None;
                licensePath = null;
                return false;
            }

            licensePath = configValues[LicensePath];
            return Enum.TryParse(configValues[LicensePathForm], out licenseUriType) &&
                (licenseUriType == License.LicenseUriType.None || licenseUriType == 0 || licensePath.IsNotEmpty());
        }

        /// <summary>
        /// Values are read from the userSettings group, in the section named after the Settings
        /// type's full name, as each key's inner text. Any exception, such as a missing file,
        /// section or key, turns into null.
        /// </summary>
        private static IDictionary<string, string> GetMathcadPrimeLicenseConfigValues(params string[] keys)
        {
            try
            {
                ConfigurationSectionGroup userSettings = ConfigurationManager.OpenMappedExeConfiguration(
                    new ExeConfigurationFileMap() { ExeConfigFilename = GetAllUsersMathcadPrimeConfigFile(copyIfNeeded: false) ?? MathcadPrimeConfigFilePath },
                    ConfigurationUserLevel.None)
                    .GetSectionGroup(AllUsersSettingsProvider.UserSettingsGroupName);
                ClientSettingsSection valbezaProperties = (ClientSettingsSection)userSettings.Sections[LicenseSettingsNamespace];
                return keys
                    .ToDictionary(key => key, key => valbezaProperties.Settings.Get(key).Value.ValueXml.InnerText);
            }
            catch
            {
                return null;
            }
        }

        private static string MathcadPrimeConfigFilePath => Path.Combine(FileUtils.GetAssemblyFolder(Assembly.GetExecutingAssembly()), "MathcadPrime.exe.config");

        /// <summary>
        /// The path is ConfigFolderName plus the config file name with ".V7" before its extension.
        /// If that file is absent, copyIfNeeded seeds it by copying the file beside the assembly;
        /// otherwise the method returns null.
        /// </summary>
        public static string GetAllUsersMathcadPrimeConfigFile(bool copyIfNeeded)
        {
            string allUsersMathcadPrimeConfigPath = Path.Combine(AllUsersSettingsProvider.ConfigFolderName, AllUsersSettingsProvider.AllUsersConfigFilenameFromApplicationConfigPath(MathcadPrimeConfigFilePath));
            if (!File.Exists(allUsersMathcadPrimeConfigPath))
            {
                if (copyIfNeeded)
                {
                    File.Copy(MathcadPrimeConfigFilePath, allUsersMathcadPrimeConfigPath);
                }
                else
                {
                    allUsersMathcadPrimeConfigPath = null;
                }
            }
            return allUsersMathcadPrimeConfigPath;
        }
    }
}
