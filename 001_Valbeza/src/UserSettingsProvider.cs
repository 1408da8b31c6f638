/*
 * Reads and writes user-scoped settings in a per-user copy of the application's configuration
 * file, and falls back to the application configuration when that copy lacks the section.
 * GetSection opens both files on every call, chooses the folder for the copy from
 * ApplicationVariant, stores it in the static ConfigFolderName, and reports which file supplied
 * the section. GetPropertyValues reads serialized text from the chosen section. SetPropertyValues
 * edits its XML nodes and then saves either the copy itself or the whole application configuration
 * under the copy's path. CopyPrevUserConfig is a separate static step that seeds the per-user
 * settings folder from the newest earlier user.config of the same major version.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;
using Valbeza.IO;
using Valbeza.Services;

namespace Valbeza
{
   /// <summary>
   /// A SettingsProvider which allows us to have the user's config files in a different location to the application config files,
   /// which is handy for background processes on locked-down computers.
   /// In addition SettingsProvider allows us to restore the settings from the previous MPS 4.0.0 MOR
   /// </summary>
   public class UserSettingsProvider : SettingsProvider, IApplicationSettingsProvider
   {
      #region Constants
      /// <summary>
      /// Authoritative name of the <applicationSettings> section group in a .config file
      /// </summary>
      internal const string ApplicationSettingsGroupName = "applicationSettings";
      /// <summary>
      /// Authoritative name of the <userSettings> section group in a .config file
      /// </summary>
      internal const string UserSettingsGroupName = "userSettings";
      /// <summary>
      /// Folder under LocalApplicationData that CopyPrevUserConfig searches for earlier settings.
      /// </summary>
      private const string CompanyName = "VALBEZA";
      private const string UserConfigFileName = "user.config";
      /// <summary>
      /// The pattern is not anchored, so a first-level folder under the company folder is searched
      /// if its name contains a match anywhere.
      /// </summary>
      private const string FolderNamePattern =
         @"MathcadPrime_Url_[a-zA-Z0-9]{32}";
      /// <summary>
      /// Settings are looked up only under the userSettings group, so GetSectionName always builds
      /// keys that begin with "userSettings/".
      /// </summary>
      private const string SettingsGroupName = UserSettingsGroupName;
      #endregion Constants

      #region Constructors

      #endregion Constructors

      #region Types

      /// <summary>
      /// Indicates system configuration status for GetSection(out ClientSettingsSection, out Configuration, out Configuration) method.
      /// </summary>
      public enum GetSectionStatusEnum
      {
         /// <summary>
         /// ClientSettingsSection section is not available under any config. GetSection(out ClientSettingsSection, out ...,out ...) method is returning null in out parameter.
         /// </summary>
         NoSection = 0x0,

         /// <summary>
         /// ClientSettingsSection section available in application configuration. GetSection(out ...., out Configuration, out Configuration,...) method returns null in first Configuration out parameter.
         /// </summary>
         OriginalSection = 0x1,

         /// <summary>
         /// ClientSettingsSection section available in user specific configuration.
         /// </summary>
         /// <remarks>
         /// GetSection(out ClientSettingsSection, out Configuration, out Configuration) method will return ModifiedSection only in case section is copied for first time or configuration is, modified by user, won't be available next time.
         /// </remarks>
         ModifiedSection = 0x2
      }

      #endregion Types

      #region Public Properties

      /// <summary>
      /// Passed to FileUtils whenever LocalConfigFolderName or CommonConfigFolderName is read.
      /// </summary>
      private static bool _useAssemblyVersionInConfigPath;
      /// <summary>
      /// Static, so it is shared by every instance; GetSection overwrites it on each call with the
      /// folder it is about to use.
      /// </summary>
      public static string ConfigFolderName { get; set; }

      /// <summary>
      /// Set only by CopyPrevUserConfig after a successful copy; nothing here resets it.
      /// </summary>
      public static bool IsConfigCopiedForMOR { get; set; }

      /// <summary>
      /// Computed again on every read, so it follows the current value of
      /// UseAssemblyVersionInConfigPath.
      /// </summary>
      public static string LocalConfigFolderName => FileUtils.GetLocalConfigFolderPath(UseAssemblyVersionInConfigPath);

      public static string CommonConfigFolderName => FileUtils.GetCommonConfigFolderPath(UseAssemblyVersionInConfigPath);

      public override string ApplicationName { get; set; }

      public static bool UseAssemblyVersionInConfigPath
      {
         get { return _useAssemblyVersionInConfigPath; }
         set
         {
            // ConfigFolderName is cleared only when the flag actually changes, so assigning the
            // same value again keeps the folder already chosen.
            if(_useAssemblyVersionInConfigPath != value)
            {
               _useAssemblyVersionInConfigPath = value;
               ConfigFolderName = null;
            }
         }
      }
      #endregion Public Properties

      #region Public methods

      public override void Initialize( string name, NameValueCollection values )
      {
         // ProviderBase.Initialize rejects a null or empty name, so the type name is supplied
         // instead.
         if(String.IsNullOrEmpty( name ))
         {
            name = GetType().Name;
         }
         base.Initialize( name, values );
      }

      /// <summary>
      /// Set the values of the properties in the collection
      /// </summary>
      public override void SetPropertyValues( SettingsContext context, SettingsPropertyValueCollection propvals )
      {
         Configuration parentOrigConfig;
         Configuration modifiedConfig;
         ClientSettingsSection section;

         // The out values depend on the status. With ModifiedSection the section belongs to
         // modifiedConfig. With OriginalSection it belongs to parentOrigConfig, and modifiedConfig
         // is either an opened copy without the section or null if the copy could not be opened.
         GetSectionStatusEnum status = GetSection( context, out section, out parentOrigConfig, out modifiedConfig );

         if(status == GetSectionStatusEnum.NoSection)
         {
            DebugTools.FailAssertion();
            return;
         }

         foreach(SettingsPropertyValue propval in propvals)
         {
            // Values that were not changed, or that have no serialized form, are skipped and leave
            // their XML untouched.
            if(propval.IsDirty && propval.SerializedValue != null)
            {
               Debug.Assert( IsUserScoped( propval.Property ) );
               // Only user-scoped properties are written; an application-scoped one raises an
               // assertion and is skipped, even in builds where Debug.Assert is not compiled.
               if(!IsUserScoped( propval.Property ))
               {
                  DebugTools.FailAssertion();
                  continue;
               }
               //scan for the given setting
               foreach(SettingElement setting in section.Settings)
               {
                  // Matching is by exact, case-sensitive name; a property with no matching element
                  // is not added to the section and so is not saved.
                  if(setting.Name != propval.Name)
                     continue;

                  //val might exist in the modified config already, otherwise in original one
                  var val = propval.PropertyValue;
                  XmlNode node = setting.Value.ValueXml;
                  switch(setting.SerializeAs)
                  {
                     case SettingsSerializeAs.String:
                        // For String settings the already serialized text replaces the whole
                        // content of the value element.
                        node.InnerText = (string)propval.SerializedValue;
                        break;
                     case SettingsSerializeAs.Xml:
                        using(var writer = new StringWriter())
                        {
                           // In the Xml case the value is serialized again rather than taken from
                           // SerializedValue, and its root element is grafted into the existing
                           // value node.
                           var xs = new XmlSerializer(val.GetType());
                           xs.Serialize(writer, val);
                           var valueDocument = new XmlDocument();
                           valueDocument.LoadXml(writer.GetStringBuilder().ToString());
                           if(DebugTools.AssertNotNull(node.OwnerDocument).Passed && DebugTools.AssertNotNull(valueDocument.DocumentElement).Passed)
                           {
                              var newNode = node.OwnerDocument.ImportNode(valueDocument.DocumentElement, true);
                              // The new root's name serves as a relative path, so an existing
                              // child with the same element name is replaced, while a root with a
                              // different name is appended next to the old child.
                              var oldNode = node.SelectSingleNode(newNode.Name);
                              if(oldNode != null)
                              {
                                 node.ReplaceChild(newNode, oldNode);
                              }
                              else
                              {
                                 node.AppendChild(newNode);
                              }
                           }
                        }
                        break;
                     default:
                        DebugTools.FailAssertion(setting.SerializeAs.ToString());
                        break;
                  }
                  // The node was changed in place; it is then cleared from ValueXml and assigned
                  // back, so the setting element receives it through its property setter.
                  setting.Value.ValueXml = null;
                  setting.Value.ValueXml = node;
               }
            }
         }
         try
         {
            // Saving happens once, after all properties; with ModifiedSection the per-user copy is
            // written directly.
            if(status == GetSectionStatusEnum.ModifiedSection)
            {
               modifiedConfig.Save();
            }
            else if(modifiedConfig != null)
            {
               // The section came from the application configuration, so that whole configuration,
               // with the edits above, is written to the per-user path, creating the copy. Later
               // GetSection calls then report ModifiedSection. If modifiedConfig is null, nothing
               // is saved.
               parentOrigConfig.SaveAs(modifiedConfig.FilePath);
            }
         }
         catch(Exception ex)
         {
            // A lack of write access is ignored silently, leaving the changes only in memory; any
            // other failure raises an assertion.
            if(!(ex is UnauthorizedAccessException))
            {
               DebugTools.FailAssertion();
            }
         }
      }

      // this provider only works for those settings grouped in userSettings group
      public override SettingsPropertyValueCollection GetPropertyValues( SettingsContext context, SettingsPropertyCollection props )
      {
         // Returned empty when no section exists, so callers get no values rather than an
         // exception.
         var values = new SettingsPropertyValueCollection();

         ClientSettingsSection section;
         Configuration origConfig;
         Configuration modifiedConfig;

         if(GetSection( context, out section, out origConfig, out modifiedConfig ) == GetSectionStatusEnum.NoSection)
         {
            DebugTools.FailAssertion();
            return values;
         }
         foreach(SettingsProperty prop in props)
         {
            Debug.Assert( IsUserScoped( prop ) );
            if(!IsUserScoped( prop ))
            {
               DebugTools.FailAssertion();
               continue;
            }
            // Created for each user-scoped property even when the section has no element with its
            // name; such a property is added without a serialized value.
            var val = new SettingsPropertyValue( prop );

            //Need to loop through collection to get setting (will need it for serializeAs)
            foreach(SettingElement setting in section.Settings)
            {
               if(setting.Name != prop.Name)
                  continue;

               XmlNode node = setting.Value.ValueXml;
               object value = null;
               switch(setting.SerializeAs)
               {
                  case SettingsSerializeAs.String:
                     // A String setting yields the element's text, and an Xml setting yields the
                     // markup inside the value element. These are the same two shapes that
                     // SetPropertyValues writes back.
                     value = node.InnerText;
                     break;
                  case SettingsSerializeAs.Xml:
                     value = node.InnerXml;
                     break;
                  default:
                     DebugTools.FailAssertion(setting.SerializeAs.ToString());
                     break;
               }
               val.SerializedValue = value;
               // Stops at the first element with the property's name, so a later duplicate is
               // ignored.
               break;
            }

            values.Add( val );
         }
         return values;
      }
      #endregion Public methods

      #region Private Methods

      /// <summary>
      /// Returns whether the property has the given attribute.
      /// </summary>
      private bool IsApplicationScoped( SettingsProperty prop )
      {
         return HasSettingScope( prop, typeof(ApplicationScopedSettingAttribute) );
      }


      /// <summary>
      /// Returns whether the property has the given attribute.
      /// </summary>
      private bool IsUserScoped( SettingsProperty prop )
      {
         return HasSettingScope( prop, typeof(UserScopedSettingAttribute) );
      }

      /// <summary>
      /// Returns whether the property has the given attribute.
      /// </summary>
      private bool HasSettingScope( SettingsProperty prop, Type attributeType )
      {
         // All three attributes are looked up whatever is asked, so the consistency checks below
         // run on every call.
         bool hasManagingAttribute = prop.Attributes[typeof(SettingsManageabilityAttribute)] != null;
         bool hasApplicationScopedAttribute = prop.Attributes[typeof(ApplicationScopedSettingAttribute)] != null;
         bool hasUserScopedAttribute = prop.Attributes[typeof(UserScopedSettingAttribute)] != null;

         // A property should carry exactly one of the two scope attributes; both or neither raises
         // an assertion, but an answer is still returned below.
         if(hasUserScopedAttribute && hasApplicationScopedAttribute)
         {
            DebugTools.FailAssertion();
         }

         if(!hasUserScopedAttribute && !hasApplicationScopedAttribute)
         {
            DebugTools.FailAssertion();
         }

         if(attributeType == typeof(ApplicationScopedSettingAttribute))
         {
            return hasApplicationScopedAttribute;
         }
         if(attributeType == typeof(UserScopedSettingAttribute))
         {
            return hasUserScopedAttribute;
         }
         if(attributeType == typeof(SettingsManageabilityAttribute))
         {
            return hasManagingAttribute;
         }
         // Any other attribute type yields false after an assertion.
         DebugTools.FailAssertion();
         return false;
      }
      #endregion Private Methods


      #region IApplicationSettingsProvider Members

      public SettingsPropertyValue GetPreviousVersion( SettingsContext context, SettingsProperty property )
      {
         throw new NotImplementedException();
      }

      public void Reset( SettingsContext context )
      {
         Configuration origConfig = null;
         Configuration modifiedConfig = null;
         ClientSettingsSection modifiedSection = null;

         // The per-user copy is deleted only when it actually holds the section; GetSection then
         // falls back to the application configuration. If the section was read from the
         // application configuration, nothing is removed.
         if(GetSection( context, out modifiedSection, out origConfig, out modifiedConfig ) == GetSectionStatusEnum.ModifiedSection)
         {
            var file = new FileInfo( modifiedConfig.FilePath );
            file.Delete();
         }
      }

      public void Upgrade( SettingsContext context, SettingsPropertyCollection properties )
      {
      }

      #endregion

      private static string GetSectionName( string sectionGroupName, SettingsContext context )
      {
         // Both values come from the context passed in by the settings infrastructure and are cast
         // to string.
         string groupName = (string)context["GroupName"];
         string settingsKey = (string)context["SettingsKey"];

         // A non-empty settingsKey means this is a roaming user.

         // Note that the roaming section extends the application
         // that the context says.  For this reason we need to append
         // the settings key to a section we set up for current context.

         if(!String.IsNullOrEmpty( settingsKey ))
         {
            // Example: group "Settings" with key "Main" gives "userSettings/Settings.Main"; with
            // an empty key the result is "userSettings/Settings". EncodeLocalName escapes
            // characters not allowed in XML names, so a space becomes "_x0020_".
            groupName += "." + settingsKey;
         }
         return sectionGroupName + "/" + XmlConvert.EncodeLocalName( groupName );
      }

      internal static string ConfigFilenameFromApplicationConfigPath(string applicationConfigPath)
      {
         var withoutExtension = Path.GetFileNameWithoutExtension(applicationConfigPath);
         // Example: "C:\App\Tool.exe.config" gives "Tool.exe.V7.config"; only the final extension
         // is split off, so the marker goes before ".config".
         return withoutExtension + ".V7" + Path.GetExtension(applicationConfigPath);
      }
      protected GetSectionStatusEnum GetSection( SettingsContext context, out ClientSettingsSection section, out Configuration origConfig, out Configuration modifiedConfig )
      {
         GetSectionStatusEnum getSectionStatus = GetSectionStatusEnum.NoSection;
         section = null;

         // Both configurations are opened anew on each call, and nothing is cached between calls.
         origConfig = ConfigurationManager.OpenExeConfiguration( ConfigurationUserLevel.None );
         var exeFileMap = new ExeConfigurationFileMap();

         // The choice between the local and common folder is made on every call and overwrites the
         // shared ConfigFolderName.
         ConfigFolderName = ApplicationVariant.IsEngNbPlus.GetValueOrDefault() ? LocalConfigFolderName : CommonConfigFolderName;

         exeFileMap.ExeConfigFilename = Path.Combine(ConfigFolderName , ConfigFilenameFromApplicationConfigPath(origConfig.FilePath));
         // modifiedConfig comes back null when the mapped file cannot be opened, and GetSection
         // then uses only the application configuration.
         ObtainConfigFiles(exeFileMap, out modifiedConfig);

         var section_key = GetSectionName(SettingsGroupName , context );

         // A copy that opens but lacks the section leaves section null, so the status is
         // overwritten with OriginalSection below.
         if(modifiedConfig != null)
         {
            section = modifiedConfig.GetSection( section_key ) as ClientSettingsSection;
            getSectionStatus = GetSectionStatusEnum.ModifiedSection;
         }

         if(section == null)
         {
            section = origConfig.GetSection( section_key ) as ClientSettingsSection;
            getSectionStatus = GetSectionStatusEnum.OriginalSection;
         }

         if(section == null)
         {
            getSectionStatus = GetSectionStatusEnum.NoSection;
         }
         return getSectionStatus;
      }

      private void ObtainConfigFiles( ExeConfigurationFileMap FileMap, out Configuration modifiedConfig )
      {
         try
         {
            modifiedConfig = ConfigurationManager.OpenMappedExeConfiguration( FileMap, ConfigurationUserLevel.None );
         }
         catch(Exception ex)
         {
            // A ConfigurationErrorsException whose inner exception is UnauthorizedAccessException
            // passes without an assertion; every other failure asserts with its message. Both
            // paths leave modifiedConfig null.
            if(!(ex is ConfigurationErrorsException) || !(((ConfigurationErrorsException)(ex as ConfigurationErrorsException)).InnerException is UnauthorizedAccessException))

            {
               DebugTools.FailAssertion( ex.Message );
            }
            modifiedConfig = null;
         }
      }

      public static void CopyPrevUserConfig(Version version)
      {
         try
         {
            string versionFolderPattern = $@"^{version.Major}\.\d+\.\d+\.\d+$";
            Regex versionFolderRegex = new Regex( versionFolderPattern );
            string companyPath = Path.Combine( Environment.GetFolderPath( Environment.SpecialFolder.LocalApplicationData ), CompanyName );
            Regex folderNameRegex = new Regex( FolderNamePattern );

            if (!Directory.Exists(companyPath))
            {
               return;
            }
            // This path belongs to the running version. If its folder already exists, settings are
            // assumed to be in place and nothing is copied over them.
            var currentConfig = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal);
            var currentUserConfigFileInfo = new FileInfo(currentConfig.FilePath);
            var requiredConfigDirectory = currentUserConfigFileInfo.Directory;
            if (requiredConfigDirectory == null || requiredConfigDirectory.Exists)
            {
               return;
            }

            // Walks from the company folder to folders matching FolderNamePattern, then to version
            // folders of the same major, then to the user.config in each. It keeps the file
            // written most recently, whichever folder it is in.
            var previousUserConfig = new DirectoryInfo(companyPath)
               .EnumerateDirectories()
               .Where(dir => folderNameRegex.IsMatch(dir.Name))
               .SelectMany(dir => dir.EnumerateDirectories())
               .Where(subDir => versionFolderRegex.IsMatch(subDir.Name))
               .SelectMany(subDir => subDir.EnumerateFiles(UserConfigFileName))
               .OrderByDescending(file => file.LastWriteTime)
               .FirstOrDefault();
            if (previousUserConfig == null)
            {
               return;
            }

            // The file is copied into the folder that the current per-user configuration path
            // points to, overwriting any file of that name.
            var targetFileInUserAppData = Path.Combine(requiredConfigDirectory.FullName, UserConfigFileName);

            if (!requiredConfigDirectory.Exists)
            {
               Directory.CreateDirectory(requiredConfigDirectory.FullName);
            }

            File.Copy(previousUserConfig.FullName , targetFileInUserAppData, true);

            // Tells callers that earlier settings were brought over during this run.
            IsConfigCopiedForMOR = true;
         }
         catch (Exception)
         {
            // Any failure during the search or copy ends with this assertion; startup continues
            // without the earlier settings.
            DebugTools.FailAssertion("An error occurred while trying to upgrade your user settings for the new version. "
                                     + "The program will continue to run, however user preferences such as screen sizes, locations etc will need to be reset");
         }
      }
   }
}
