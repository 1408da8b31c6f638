namespace Valbeza.Properties
{
	[System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.14.0.0")]
	internal sealed class Settings : ApplicationSettingsSafe
	{
		public static Settings Default
		{
			get
			{
				return defaultInstance;
			}
		}
		[
			System.Configuration.UserScopedSettingAttribute(),
			System.Diagnostics.DebuggerNonUserCodeAttribute(),
			System.Configuration.DefaultSettingValueAttribute("False"),
		]
		public bool CreateAssertionLogs
		{
			get
			{
				return ((bool)(this["CreateAssertionLogs"]));
			}
			set
			{
				this["CreateAssertionLogs"] = value;
			}
		}

		#region SelnozoLicense

		[
			System.Configuration.UserScopedSettingAttribute(),
			System.Diagnostics.DebuggerNonUserCodeAttribute(),
			System.Configuration.DefaultSettingValueAttribute("NoLicense"),
			System.Configuration.SettingsProviderAttribute(typeof(Valbeza.UserSettingsProvider))
		]
		public Valbeza.License.LicenseType LicenseType
		{
			get
			{
				return ((Valbeza.License.LicenseType)(this["LicenseType"]));
			}
			set
			{
				this["LicenseType"] = value;
			}
		}

		[
			System.Configuration.UserScopedSettingAttribute(),
			System.Diagnostics.DebuggerNonUserCodeAttribute(),
			System.Configuration.DefaultSettingValueAttribute("Unset"),
			System.Configuration.SettingsProviderAttribute(typeof(Valbeza.UserSettingsProvider))
		]
		public Valbeza.License.LicenseUriType LicensePathForm
		{
			get
			{
				return ((Valbeza.License.LicenseUriType)(this["LicensePathForm"]));
			}
			set
			{
				this["LicensePathForm"] = value;
			}
		}

		[
			System.Configuration.UserScopedSettingAttribute(),
			System.Diagnostics.DebuggerNonUserCodeAttribute(),
			System.Configuration.DefaultSettingValueAttribute(""),
			System.Configuration.SettingsProviderAttribute(typeof(Valbeza.UserSettingsProvider))
		]
		public string LicensePath
		{
			get
			{
				return ((string)(this["LicensePath"]));
			}
			set
			{
				this["LicensePath"] = value;
			}
		}

		#endregion

		private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
	}
}
