using System;
using System.Collections.Specialized;
using System.Configuration;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Valbeza.IO;

namespace Valbeza
{
    // http://stackoverflow.com/questions/501944/c-sharp-saving-user-settings-to-all-users-application-data
    /// <summary>
    /// This provider allows the use of application settings for any application,
    /// by locating all settings in a custom config file. The custom config file
    /// directory can be customized - by default, it is in the local AppData for
    /// the currently logged in user, which is the same location as would be used
    /// for the current user's settings. For the custom file to be created (to allow
    /// for saving the modified settings from the current user), the application must
    /// be run as an Administrator.
    /// </summary>
    public class AllUsersSettingsProvider : SettingsProvider, IApplicationSettingsProvider
    {
        internal const string ApplicationSettingsGroupName = "applicationSettings";
        internal const string UserSettingsGroupName = "userSettings";

        private const string SettingsGroupName = UserSettingsGroupName; //the group name used for all settings, application and user
        private static string _configFolderName = null;
        private static bool _useAssemblyVersionInConfigPath = false;

        /// <summary>
        /// The location of the custom config file holding all settings, by default
        /// in Environment.SpecialFolder.LocalApplicationData using subfolders for company and
        /// product, and the config file named after the application executable name.
        /// </summary>
        public static string ConfigFolderName
        {
            // The path is computed on first use and cached until UseAssemblyVersionInConfigPath
            // changes.
            get { return _configFolderName ?? (_configFolderName = FileUtils.GetLocalConfigFolderPath(UseAssemblyVersionInConfigPath)); }
            private set { _configFolderName = value; }
        }

        /// <summary>
        /// Determines whether to use the full assembly version in the .Config folder
        /// path (<see cref="FileUtils.GetLocalConfigFolderPath"/> for extra details)
        /// for the <see cref="ConfigFolderName"/>.
        /// </summary>
        public static bool UseAssemblyVersionInConfigPath
        {
            get
            {
                return _useAssemblyVersionInConfigPath;
            }
            set
            {
                if (_useAssemblyVersionInConfigPath != value)
                {
                    _useAssemblyVersionInConfigPath = value;
                    // Clearing the cache makes the next read recompute the folder with the new
                    // flag.
                    ConfigFolderName = null;
                }
            }
        }

        /// <summary>
        /// Initialize the provider with the property values from the Application
        /// Settings configuration.
        /// </summary>
        /// <param name="name">
        /// The friendly name of the provider.
        /// </param>
        /// <param name="values">
        /// A collection of the name/value pairs representing the
        /// provider-specific attributes specified in the Application Settings
        /// configuration.
        /// </param>
        public override void Initialize(string name, NameValueCollection values)
        {
            // A null or empty name would be rejected by the base class, so the type name is used
            // instead.
            if (string.IsNullOrEmpty(name))
            {
                name = GetType().Name;
            }
            base.Initialize(name, values);
        }


        #region System.Configuration.SettingsProvider Class Overrides

        /// <summary>
        /// Gets or sets the name of the currently running application.
        /// </summary>
        /// <value>The name of the application using the settings</value>
        public override string ApplicationName { get; set; }

        /// <inheritdoc />
        public override void SetPropertyValues(SettingsContext context, SettingsPropertyValueCollection propvals)
        {
            Configuration origConfig, modifiedConfig;
            ClientSettingsSection section;
            GetSectionStatusEnum status = GetSection(context, out section, out origConfig, out modifiedConfig);
            if (status == GetSectionStatusEnum.NoSection)
            {
                DebugTools.FailAssertion();
                return;
            }

            foreach (SettingsPropertyValue pair in propvals)
            {
                // write user properties marked as dirty only.
                if (!pair.IsDirty || pair.SerializedValue == null)
                    continue;
                if (!IsUserScoped(pair.Property))
                {
                    DebugTools.FailAssertion();
                    continue;
                }
                foreach (SettingElement element in section.Settings)
                {
                    // update property's value only under the same name.
                    if (element.Name != pair.Name)
                        continue;

                    object value = pair.PropertyValue;
                    XmlNode valueNode = element.Value.ValueXml;
                    switch (element.SerializeAs)
                    {
                        case SettingsSerializeAs.String:
                            valueNode.InnerText = (string)pair.SerializedValue;
                            break;
                        case SettingsSerializeAs.Xml:
                            using (StringWriter writer = new StringWriter())
                            {
                                new XmlSerializer(value.GetType()).Serialize(writer, value);
                                XmlDocument xd = new XmlDocument();
                                xd.LoadXml(writer.GetStringBuilder().ToString());
                                if (DebugTools.AssertNotNull(valueNode.OwnerDocument).Passed && DebugTools.AssertNotNull(xd.DocumentElement).Passed)
                                {
                                    XmlNode importNode = valueNode.OwnerDocument.ImportNode(xd.DocumentElement, true);
                                    // The serialized root replaces the existing child of the same
                                    // element name. If no such child exists, it is added.
                                    XmlNode self = valueNode.SelectSingleNode(importNode.Name);
                                    if (self != null)
                                    {
                                        valueNode.ReplaceChild(importNode, self);
                                    }
                                    else
                                    {
                                        valueNode.AppendChild(importNode);
                                    }
                                }
                            }
                            break;
                        default:
                            DebugTools.FailAssertion(element.SerializeAs.ToString());
                            break;
                    }
                    //Ugly hack to get an update to Configuration to save. Changing XmlNode
                    //does not cause the Configuration object to realize it's changed.
                    element.Value.ValueXml = null;
                    element.Value.ValueXml = valueNode;
                }
            }

            try
            {
                // The shared file opened and held the section, so save it in place. Otherwise the
                // section came from the application config; saving that config under the shared
                // file's path creates the shared file with the new values.
                if (status == GetSectionStatusEnum.ModifiedSection)
                {
                    modifiedConfig.Save();
                }
                else if (modifiedConfig != null)
                {
                    origConfig.SaveAs(modifiedConfig.FilePath);
                }
            }
            catch (Exception e)
            {
                if (!(e is UnauthorizedAccessException))
                {
                    DebugTools.FailAssertion();
                }
            }
        }

        /// <inheritdoc />
        public override SettingsPropertyValueCollection GetPropertyValues(SettingsContext context, SettingsPropertyCollection props)
        {
            SettingsPropertyValueCollection collection = new SettingsPropertyValueCollection();
            Configuration origConfig, modifiedConfig;
            ClientSettingsSection section;
            if (GetSection(context, out section, out origConfig, out modifiedConfig) == GetSectionStatusEnum.NoSection)
            {
                DebugTools.FailAssertion();
                return collection;
            }

            foreach (SettingsProperty p in props)
            {
                if (!IsUserScoped(p))
                {
                    DebugTools.FailAssertion();
                    continue;
                }

                SettingsPropertyValue sp = new SettingsPropertyValue(p);

                // The first element with a matching name wins. A property with no element is still
                // added, with no serialized value, so the default value applies.
                foreach (SettingElement element in section.Settings)
                {
                    if (element.Name != p.Name)
                        continue;

                    XmlNode valueNode = element.Value.ValueXml;
                    object value = null;
                    switch (element.SerializeAs)
                    {
                        case SettingsSerializeAs.String:
                            value = valueNode.InnerText;
                            break;
                        case SettingsSerializeAs.Xml:
                            // The value is returned as the inner XML string for the caller to
                            // deserialize, unlike the write path, which serializes the object
                            // itself.
                            value = valueNode.InnerXml;
                            break;
                        default:
                            DebugTools.FailAssertion(element.SerializeAs.ToString());
                            break;
                    }
                    sp.SerializedValue = value;
                    break;
                }

                collection.Add(sp);
            }
            return collection;
        }
        #endregion


        #region Utility Methods

        private bool IsApplicationScoped(SettingsProperty prop)
        {
            return HasSettingScope(prop, typeof(ApplicationScopedSettingAttribute));
        }

        private bool IsUserScoped(SettingsProperty prop)
        {
            return HasSettingScope(prop, typeof(UserScopedSettingAttribute));
        }
        private bool HasSettingScope(SettingsProperty prop, Type attributeType)
        {
            bool isManaged = prop.Attributes[typeof(SettingsManageabilityAttribute)] != null;
            bool isAppSetting = prop.Attributes[typeof(ApplicationScopedSettingAttribute)] != null;
            bool isUserSetting = prop.Attributes[typeof(UserScopedSettingAttribute)] != null;

            // both or neither
            if (isAppSetting && isUserSetting)
            {
                DebugTools.FailAssertion();
            }
            else if (!isAppSetting && !isUserSetting)
            {
                DebugTools.FailAssertion();
            }

            if (attributeType == typeof(ApplicationScopedSettingAttribute))
            {
                return isAppSetting;
            }
            if (attributeType == typeof(UserScopedSettingAttribute))
            {
                return isUserSetting;
            }
            if (attributeType == typeof(SettingsManageabilityAttribute))
            {
                return isManaged;
            }
            DebugTools.FailAssertion();

            return false;
        }
        #endregion


        #region IApplicationSettingsProvider Members
        /// <summary>
        /// Get the previously serialized value of the specified settings property.
        /// </summary>
        /// <param name="context">A <see cref="T:System.Configuration.SettingsContext"/> describing the current application usage.</param>
        /// <param name="property">The settings property that is associated with the application setting to retrieve.</param>
        /// <returns>
        /// The <see cref="T:System.Configuration.SettingsPropertyValue"/> that contains the previous value of the settings property.
        /// </returns>
        /// <exception cref="T:System.NotSupportedException">Not applicable.</exception>
        public SettingsPropertyValue GetPreviousVersion(SettingsContext context, SettingsProperty property)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Reset the application settings associated with the specified application to their default values.
        /// </summary>
        /// <param name="context">A <see cref="T:System.Configuration.SettingsContext"/> describing the current application usage.</param>
        public void Reset(SettingsContext context)
        {
            Configuration origConfig=null, modifiedconfig = null;
            ClientSettingsSection modifidSection = null;
            // Only a shared file that holds the section is deleted. Later reads then fall back to
            // the application config.
            if (GetSection(context, out modifidSection, out origConfig, out modifiedconfig) == GetSectionStatusEnum.ModifiedSection)
            {
                //reset to system default (ie. probably just use regular app settings), by destroying current user setting file
                new FileInfo(modifiedconfig.FilePath).Delete();
            }
        }

        /// <summary>
        /// Given a application settings property collection associated with a specified application,
        /// read application data and update the settings.
        /// </summary>
        /// <param name="context">A <see cref="T:System.Configuration.SettingsContext"/> describing the current application usage.</param>
        /// <param name="properties">A collection of <see cref="T:System.Configuration.SettingsProperty"/> objects representing the current application's settings.</param>
        public void Upgrade(SettingsContext context, SettingsPropertyCollection properties)
        {
        }
        #endregion


        #region private utility methods
        /// <summary>
        /// Create the section name from group name and other available settings attributes.
        /// </summary>
        /// <param name="sectionGroupName">A string that defines the category group name.</param>
        /// <param name="context">A <see cref="T:System.Configuration.SettingsContext"/> describing the current context.</param>
        /// <returns>Section Name included the current versioning data.</returns>
        private static string GetSectionName(string sectionGroupName, SettingsContext context)
        {
            string groupName = (string)context["GroupName"];
            string settingsKey = (string)context["SettingsKey"];
            // A non-empty SettingsKey makes a separate section per key, e.g. group "Settings" with
            // key "A" gives "userSettings/Settings.A". The name is XML-encoded because it becomes
            // an element name.
            if (!string.IsNullOrEmpty(settingsKey))
            {
                groupName = groupName + "." + settingsKey;
            }

            return sectionGroupName + "/" + XmlConvert.EncodeLocalName(groupName);
        }

        internal static string AllUsersConfigFilenameFromApplicationConfigPath(string applicationConfigPath)
        {
            // The extension stays last so the name is still recognised as a config file.
            return Path.GetFileNameWithoutExtension(applicationConfigPath) + ".V7" + Path.GetExtension(applicationConfigPath);
        }

        private enum GetSectionStatusEnum
        {
            NoSection,
            OriginalSection,
            ModifiedSection
        }

        /// <summary>
        /// Attempts to open the modified configuration and retrieve the requested section,
        /// in that order. This allows admins to customize a user's configuration.
        /// </summary>
        /// <param name="context">A <see cref="T:System.Configuration.SettingsContext"/> describing the current application usage.</param>
        /// <param name="section"></param>
        /// <param name="origConfig"></param>
        /// <param name="modifiedConfig"></param>
        /// <returns></returns>
        private GetSectionStatusEnum GetSection(SettingsContext context, out ClientSettingsSection section, out Configuration origConfig, out Configuration modifiedConfig)
        {
            GetSectionStatusEnum result = GetSectionStatusEnum.NoSection;
            section = null;
            //Original config opened so we can modify the alternate file and eventually save it.
            origConfig = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            ExeConfigurationFileMap configFileMap = new ExeConfigurationFileMap();
            // For "App.exe.config" the shared file is "App.exe.V7.config" inside ConfigFolderName.
            configFileMap.ExeConfigFilename = Path.Combine(ConfigFolderName, AllUsersConfigFilenameFromApplicationConfigPath(origConfig.FilePath));

            try
            {
                modifiedConfig = ConfigurationManager.OpenMappedExeConfiguration(configFileMap, ConfigurationUserLevel.None);
            }
            catch (Exception e)
            {
                if (!(e is ConfigurationErrorsException && (e as ConfigurationErrorsException).InnerException is UnauthorizedAccessException))
                {
                    DebugTools.FailAssertion(e.Message);
                }
                modifiedConfig = null;
            }

            // All settings, application or user scoped, are looked up under the userSettings
            // group.
            string sectionName = GetSectionName(SettingsGroupName, context);
            if (modifiedConfig != null)
            {
                section = modifiedConfig.GetSection(sectionName) as ClientSettingsSection;
                result = GetSectionStatusEnum.ModifiedSection;
            }

            // A shared file that exists but lacks this section also falls back to the application
            // config, reported as OriginalSection.
            if (section == null)
            {
                section = origConfig.GetSection(sectionName) as ClientSettingsSection;
                result = GetSectionStatusEnum.OriginalSection;
            }

            if (section == null)
            {
                result = GetSectionStatusEnum.NoSection;
            }

            return result;

        }
        #endregion
    }
}
