/*
 * Reads the license path and path form out of a separate application config file, not out of this
 * program's own settings. The read tries the all-users copy of that file first and falls back to
 * the file beside the executing assembly. It opens the file as a mapped exe configuration and
 * pulls plain strings from the userSettings section named after the Settings class. The two copy
 * helpers can also place a per-user or all-users copy of the file when asked.
 */
using System;

using System.Collections.Generic;
using System.Linq;


using System.Configuration;

using License = Valbeza.License;
using IO = Valbeza.IO;


namespace Valbeza.Properties
{
	public static class SettingsHelper
	{
		private static string MathcadPrimeConfigFilePath { get { return System.IO.Path.Combine(IO.FileUtils.GetAssemblyFolder(System.Reflection.Assembly.GetExecutingAssembly()), "MathcadPrime.dll.config"); } }
		public static readonly string LicenseSettingsNamespace = typeof(Valbeza.Properties.Settings).FullName;
		public const string LicenseType = "LicenseType";
		public const string LicensePathForm = "LicensePathForm";
		public const string LicensePath = "LicensePath";

		/// <summary>
		/// Returns true only if the path form parses and is None or Unset, or comes with a
		/// non-empty path. For example, an unparseable form gives false even though licensePath has
		/// already been assigned.
		/// </summary>
		public static bool GetMathcadPrimeLicenseUriTypeAndPath(out License.LicenseUriType licenseUriType, out string licensePath)
		{
			var settings = GetMathcadPrimeLicenseConfigValues(LicensePath, LicensePathForm);
			// A null dictionary stands for any failure in the read, so both outputs get neutral
			// values.
			if (DebugTools.AssertNotNull(settings, null).Failed)
			{
				licenseUriType = License.LicenseUriType.None;
				licensePath = null;
				return false;
			}

			licensePath = settings[LicensePath];

			return Enum.TryParse<License.LicenseUriType>(settings[LicensePathForm], out licenseUriType) &&
				   (licenseUriType == License.LicenseUriType.None ||
				   licenseUriType == License.LicenseUriType.Unset ||
				   licensePath.IsNotEmpty());
		}

		private static System.Collections.Generic.IDictionary<string, string> GetMathcadPrimeLicenseConfigValues(params string[] keys)
		{
			// Any missing file, section or key throws, and the catch turns it into null, so one
			// absent key fails the whole read.
			try
			{
				// Passing false means a missing all-users copy yields null, which selects the file
				// beside the assembly.
				var appcfg = ConfigurationManager.OpenMappedExeConfiguration(new ExeConfigurationFileMap { ExeConfigFilename = GetAllUsersMathcadPrimeConfigFile(false) ?? MathcadPrimeConfigFilePath }, ConfigurationUserLevel.None);
				var sg = ((ConfigurationSectionGroup)appcfg.GetSectionGroup("userSettings"));
				ClientSettingsSection valbezaProperties = (ClientSettingsSection)sg.Sections[LicenseSettingsNamespace];

				return keys.ToDictionary(key => key, key => valbezaProperties.Settings.Get(key).Value.ValueXml.InnerText);
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Returns the per-user path if that file exists. Otherwise it copies the source file there
		/// when copyIfNeeded is true, or returns null.
		/// </summary>
		public static string GetPerUserMathcadPrimeConfigFile(bool copyIfNeeded)
		{
			var mathcadPrimePerUserConfigFile = System.IO.Path.Combine(UserSettingsProvider.LocalConfigFolderName, UserSettingsProvider.ConfigFilenameFromApplicationConfigPath(MathcadPrimeConfigFilePath));
			if (!System.IO.File.Exists(mathcadPrimePerUserConfigFile))
			{
				if (copyIfNeeded)
				{
					System.IO.File.Copy(MathcadPrimeConfigFilePath, mathcadPrimePerUserConfigFile);
				}
				else
				{
					mathcadPrimePerUserConfigFile = null;
				}
			}
			return mathcadPrimePerUserConfigFile;
		}

		/// <summary>
		/// Works the same way as the per-user lookup, but under the common config folder.
		/// </summary>
		public static string GetAllUsersMathcadPrimeConfigFile(bool copyIfNeeded)
		{
			var mathcadPrimePerUserConfigFile = System.IO.Path.Combine(UserSettingsProvider.CommonConfigFolderName, UserSettingsProvider.ConfigFilenameFromApplicationConfigPath(MathcadPrimeConfigFilePath));
			if (!System.IO.File.Exists(mathcadPrimePerUserConfigFile))
			{
				if (copyIfNeeded)
				{
					System.IO.File.Copy(MathcadPrimeConfigFilePath, mathcadPrimePerUserConfigFile);
				}
				else
				{
					mathcadPrimePerUserConfigFile = null;
				}
			}
			return mathcadPrimePerUserConfigFile;
		}

	}
}
