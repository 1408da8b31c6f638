using System;
using System.IO;
using System.Windows.Forms;

namespace Valbeza.License
{
    /// <summary>
    /// Holds exactly one kind of licence location. Each setter switches Type to its own kind and
    /// leaves the other fields untouched, so Type, not a non-null field, says which one is current.
    /// </summary>
    public class LicenseSource
    {
        private string _filePath;

        public LicenseUriType Type { get; private set; }

        public string FilePath
        {
            get => _filePath;
            set
            {
                _filePath = value;
                Type = LicenseUriType.FilePath;
            }
        }

        private string _host;

        public string Host
        {
            get => _host;
            set
            {
                _host = value;
                Type = LicenseUriType.ServerAndPort;
            }
        }

        private uint? _port;

        public uint? Port
        {
            get => _port;
            set
            {
                _port = value;
                Type = LicenseUriType.ServerAndPort;
            }
        }

        private string _sourceList;

        public string SourceList
        {
            get => _sourceList;
            set
            {
                _sourceList = value;
                Type = LicenseUriType.SourceList;
            }
        }

        public void Clear()
        {
            // The setters switch Type as a side effect, so Type is reset to None last.
            Host = null;
            FilePath = null;
            SourceList = null;
            Port = null;
            Type = LicenseUriType.None;
        }

        /// <summary>
        /// Save this LicenseSource object and the license type to settings.
        /// </summary>
        /// <param name="licenseType">Current license type.</param>
        public void Save(LicenseType licenseType)
        {
            // Skips writing when nothing has changed, because Save persists the user settings each
            // time.
            if (Properties.Settings.Default.LicenseType == licenseType &&
                Properties.Settings.Default.LicensePathForm == Type &&
                Properties.Settings.Default.LicensePath == ToString())
            {
                return;
            }

            Save(licenseType, Type, ToString());
        }

        /// <summary>
        /// Saves the specified license type and related info to settings.
        /// </summary>
        /// <param name="licenseType">Current license type.</param>
        /// <param name="licensePathForm">Form of the license path</param>
        /// <param name="licensePath">License path</param>
        public static void Save(LicenseType licenseType, LicenseUriType licensePathForm, string licensePath)
        {
            Properties.Settings.Default.LicenseType = licenseType;
            Properties.Settings.Default.LicensePathForm = licensePathForm;
            Properties.Settings.Default.LicensePath = licensePath;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Load this object from settings.
        /// </summary>
        public void Load()
        {
            // Reloads from storage first, so edits saved by another process, such as the licence
            // wizard, are picked up.
            Properties.Settings.Default.Reload();

            Clear();
            var pathType = Properties.Settings.Default.LicensePathForm;
            string pathInfo = Properties.Settings.Default.LicensePath;

            switch (pathType)
            {
                case LicenseUriType.ServerAndPort:
                    {
                        string licenseHost;
                        uint licensePort;
                        var res = GetHostAndPortFromLicensePathSetting(pathInfo, out licenseHost, out licensePort);
                        if (res)
                        {
                            Host = licenseHost;
                            Port = licensePort;
                        }
                        // A port that does not parse leaves the type None, but the host and port
                        // are not applied.
                        DebugTools.DevAssert(res, "Failed to parse license path settings {0}.", pathInfo);
                        break;
                    }
                case LicenseUriType.FilePath:
                    // Relative file paths are resolved against the application startup folder.
                    FilePath = Path.IsPathRooted(pathInfo) ? pathInfo : Path.Combine(Application.StartupPath, pathInfo);
                    break;
                case LicenseUriType.SourceList:
                    SourceList = pathInfo;
                    break;
                case LicenseUriType.Unset:
                case LicenseUriType.None:
                    // Kept as Unset or None so the startup wizard check can tell a
                    // never-configured install from an explicit no-licence choice.
                    Type = pathType;
                    break;
                default:
                    DebugTools.FailAssertion("Unknown license type: {0}", pathType);
                    break;
            }
        }

        /// <summary>
        /// Formats a string as it would be stored in settings.
        /// </summary>
        /// <returns>String containing path info.</returns>
        public override string ToString()
        {
            var uri = "";
            switch (Type)
            {
                case LicenseUriType.FilePath:
                    uri = FilePath;
                    break;
                case LicenseUriType.ServerAndPort:
                    // Port comes before host, as in "2700@srv". A null Port gives "@srv".
                    uri = string.Format("{0}@{1}", Port, Host);
                    break;
                case LicenseUriType.SourceList:
                    uri = _sourceList;
                    break;
            }

            return uri;
        }

        /// <summary>
        /// Parses license path string as its stored in settings file and obtains host and port separately
        /// </summary>
        /// <param name="licensePathSetting">LicensePath value from settings file</param>
        /// <param name="licenseHost">output param, string containing host name only</param>
        /// <param name="licensePort">output param, uint containing port number only</param>
        /// <returns>true on success, false otherwise</returns>
        private static bool GetHostAndPortFromLicensePathSetting(string licensePathSetting, out string licenseHost, out uint licensePort)
        {
            bool result = false;
            // Initialized with invalid values
            licenseHost = string.Empty;
            licensePort = 0;

            // Anything other than exactly one '@' fails. The host is still returned even when the
            // port does not parse.
            string[] hostPortPair = licensePathSetting.Split('@');
            if (hostPortPair.Length == 2)
            {
                uint port;
                if (uint.TryParse(hostPortPair[0], out port))
                {
                    result = true;
                    licensePort = port;
                }
                licenseHost = hostPortPair[1];
            }
            return result;
        }
    }
}
