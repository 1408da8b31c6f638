using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Win32;
using Valbeza.Core;

namespace Valbeza.IO
{
    /// <summary>
    /// Provides support for Uri related operations. Supports pltform dependent tasks related to URLs.
    /// </summary>
    public static class UrlUtils
    {
        /// <summary>
        /// Tag extension for templates
        /// </summary>
        private const string TemplatePrimeExtenstion = ".mctx";

        /// <summary>
        /// Tag #
        /// </summary>
        private const string InternalLinkPrefix = "#";

        /// <summary>
        /// Tag extension for worksheet
        /// </summary>
        private const string PrimeExtenstion = ".mcdx";

        /// <summary>
        /// Returns the text the Uri was created from, so a relative or unescaped address stays as
        /// the user typed it. A null Uri gives null.
        /// </summary>
        public static string GetStringAddressFromUri(this Uri uri)
        {
            if (uri == null)
            {
                return null;
            }
            try
            {
                // OriginalString can throw InvalidOperationException here, so the catch falls back
                // to the Uri's canonical ToString form.
                return uri.OriginalString;
            }
            catch (InvalidOperationException)
            {
                return uri.ToString();
            }
        }


        /// <summary>
        /// Returns the index of the '#' that follows a dotted extension, or -1 when there is none.
        /// For "a/b.mcdx#T1" the match ".mcdx#" starts at 3 with length 6, so the result is 8.
        /// </summary>
        private static int FindTagIndex(string url)
        {
            // A '#' only counts when letters and a dot come directly before it, so a '#' inside a
            // folder name that has no extension is not taken as a tag.
            Match match = Regex.Match(url, @"\.[a-zA-Z]+#");
            if (match.Success)
            {
                return match.Index + match.Length - 1; // don't include # sign
            }
            return -1;
        }

        /// <summary>
        /// Url accessible outside internally
        /// </summary>
        public static bool HasTag(string url, out string filePathWithoutTag, out string tagName)
        {
            // Both out values start as empty strings, so callers never see null, even when false
            // is returned.
            filePathWithoutTag = tagName = String.Empty;
            if (url.IsNullOrEmpty())
            {
                return false;
            }
            int tagIndex = FindTagIndex(url);
            if (tagIndex != -1)
            {
                // The substring still includes the leading '#', which is removed only after the
                // file part has been checked.
                tagName = url.Substring(tagIndex);
            }
            if (tagName.IsNullOrEmpty())
            {
                return false;
            }
            filePathWithoutTag = url.Substring(0, tagIndex);
            tagName = tagName.Substring(InternalLinkPrefix.Length);
            // A tag is only accepted on worksheet or template files. For any other file type the
            // tag is cleared and the whole url is treated as having no tag.
            if (!filePathWithoutTag.Contains(PrimeExtenstion) && !filePathWithoutTag.Contains(TemplatePrimeExtenstion))
            {
                tagName = String.Empty;
                return false;
            }
            return true;
        }

        /// <summary>
        /// When useBrowser param is set to true, Url passed will be opened in default browser,
        /// Otherwise, will be opened with registered application.
        /// If assert is false, exceptions are not being checked and are disregarded.
        /// </summary>
        public static bool TryOpenUrl(string url, bool useBrowser, bool assert = true)
        {
            Exception assertionException = null;
            bool assertException = false;
            try
            {
                // If no browser can be found in the registry, this branch falls through and the
                // method returns false without raising an assertion.
                if (useBrowser)
                {
                    var browserPath = GetStandardBrowserPath();
                    if (browserPath != null)
                    {
                        Process.Start(browserPath, url);
                        return true;
                    }
                }
                else
                {
                    // The address is cut after the legacy worksheet extension first, so text that
                    // follows that extension does not reach the shell launch.
                    var validUrl = makeValidExtension(url);
                    Process.Start(new ProcessStartInfo
                    {
                        FileName = validUrl,
                        UseShellExecute = true,
                    });
                    return true;
                }
            }
            catch (FileNotFoundException ex)
            {
                // A missing file or a failed shell launch is reported only when assert is true.
                // Every other exception type is always reported.
                assertException = assert;
                assertionException = ex;
            }
            catch (Win32Exception ex)
            {
                assertException = assert;
                assertionException = ex;
            }
            catch (ObjectDisposedException ex)
            {
                assertException = true;
                assertionException = ex;
            }
            catch (InvalidOperationException ex)
            {
                assertException = true;
                assertionException = ex;
            }
            catch (Exception ex)
            {
                assertException = true;
                assertionException = ex;
            }
            if (assertionException != null && assertException)
            {
                DebugTools.FailAssertion(assertionException);
            }
            return false;
        }

        /// <summary>
        /// Make valid extension 
        /// </summary>
        /// <param name="url">fullpath with invalid extension</param>
        /// <returns></returns>
        private static string makeValidExtension(string url)
        {
            String extension = Path.GetExtension(url);
            //RadPrime-4702 ,Exception If Path Contains in .mcd from Contextual Link 
            //If extension does not end with .mcd, will throw invalid exception, on ProcessStartInfo
            if (extension != null && extension.Contains(mathcad15Extenstion))
            {
                // Everything after the first occurrence of the legacy extension is dropped. For
                // "x.xmcd#t" the result is "x.xmcd".
                int endIndex = url.IndexOf(mathcad15Extenstion);
                url = url.Substring(0, endIndex + mathcad15Extenstion.Length);
            }
            return url;
        }

        /// <summary>
        /// Creates an absolute Uri.
        /// </summary>
        /// <param name="basePath">Base path indicates base relative paths will be rooted from.</param>
        /// <param name="path">Path from which the relative ura to created.</param>
        /// <param name="absoluteUri">out parameter, the absolute path.</param>
        /// <returns>True when absolute path is successfully created. False otherwise.</returns>
        public static bool TryCreateAbsoluteUri(string basePath, string path, out Uri absoluteUri)
        {
            absoluteUri = null;
            // Backslashes become forward slashes so a Windows path can be parsed as a relative
            // Uri.
            path = path.Replace(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            Uri relativeUri;
            return Uri.TryCreate(path, UriKind.RelativeOrAbsolute, out relativeUri)
                && TryCreateAbsoluteUri(basePath, relativeUri, out absoluteUri);
        }

        /// <summary>
        /// Creates an absolute Uri.
        /// </summary>
        /// <param name="basePath">Base path indicates base relative paths will be rooted from.</param>
        /// <param name="relativeUri">Uri from which the absolute uri is to be created.</param>
        /// <param name="absoluteUri">Absolute uri.</param>
        /// <returns>True when absolute path is successfully created. False otherwise.</returns>
        public static bool TryCreateAbsoluteUri(string basePath, Uri relativeUri, out Uri absoluteUri)
        {
            absoluteUri = null;
            // An absolute Uri is returned as it is, and basePath is ignored, even when basePath is
            // null.
            if (relativeUri.IsAbsoluteUri)
            {
                absoluteUri = relativeUri;
                return true;
            }

            if (basePath == null)
            {
                return false;
            }

            // The base needs a trailing slash. Without it, Uri resolution replaces the last
            // segment: "C:/a/b" plus "c" gives "C:/a/c" instead of "C:/a/b/c".
            if (!basePath.EndsWith(Path.AltDirectorySeparatorChar.ToString()))
            {
                basePath += Path.AltDirectorySeparatorChar;
            }

            Uri baseUri;
            return Uri.TryCreate(basePath, UriKind.Absolute, out baseUri)
                && Uri.TryCreate(baseUri, relativeUri, out absoluteUri);
        }

        /// <summary>
        /// Retrieves browser path from regisrty, locations:
        /// HKEY_CURRENT_USER\SOFTWARE\Microsoft\Windows\Shell\Associations\UrlAssociations\http\UserChoice\ProgId
        /// HKEY_CURRENT_USER\\SOFTWARE\\Classes\\%value from above reg location%\\shell\\open\\command
        /// more discussion can be found here http://stackoverflow.com/questions/3940663/what-is-the-correct-way-to-find-default-browser-in-net
        /// </summary>
        /// <returns>Default browser path</returns>
        private static string GetStandardBrowserPath()
        {
            string browserPath = null;
            try
            {
                // The user's chosen http handler is tried first. The http class key under the
                // current user, and then under the local machine, is used only when that lookup
                // finds nothing.
                const string RegKey = "Software\\Microsoft\\Windows\\Shell\\Associations\\UrlAssociations\\http\\UserChoice";

                using (RegistryKey userChoiceKey = Registry.CurrentUser.OpenSubKey(RegKey, false))
                {

                    if (userChoiceKey != null)
                    {
                        // Retrieve the name of the daefault browser program name from the UserChoice registry key.
                        object ddhKeyValueObj = userChoiceKey.GetValue(RegConstants.ProgId);
                        if (ddhKeyValueObj != null)
                        {
                            // The ProgId found there is looked up as a class under ClassesRoot,
                            // and its shell open command is read.
                            browserPath = RetriveBrowserPath(Registry.ClassesRoot, ddhKeyValueObj.ToString() + RegConstants.OpenCommand);
                        }
                    }
                }

                //let's get if any browser present
                if (browserPath == null)
                {
                    browserPath = RetriveBrowserPath(Registry.CurrentUser, RegConstants.HttpRegKey + RegConstants.OpenCommand)
                        ?? RetriveBrowserPath(Registry.LocalMachine, RegConstants.HttpRegKey + RegConstants.OpenCommand);
                }
            }
            catch (Exception)
            {
                // Any registry failure is reported and the method returns null, which stops the
                // browser branch of TryOpenUrl from opening anything.
                DebugTools.DevAssert(false, "Failed to retrieve path to default browser from registry");
            }
            return browserPath;
        }

        /// <summary>
        /// Returns browser path from the command registered under the given registry key
        /// </summary>
        /// <param name="root">Registry root key</param>
        /// <param name="regKeyPath">Browser registry command path</param>
        /// <returns>Path to browser application</returns>
        private static string RetriveBrowserPath(RegistryKey root, string regKeyPath)
        {
            string path = null;
            if (!regKeyPath.IsNullOrEmpty())
            {
                using (RegistryKey shellKey = root.OpenSubKey(regKeyPath, false))
                {
                    if (shellKey != null)
                    {
                        // The default value of the key holds the full command line, which may
                        // include arguments and quotes.
                        string commandLine = shellKey.GetValue(null)?.ToString();
                        string parsedPath;
                        if (!commandLine.IsNullOrEmpty() && TryParseBrowserPath(commandLine, out parsedPath))
                        {
                            path = parsedPath;
                        }
                    }
                }
            }
            return path;
        }

        /// <summary>
        /// Parses browser path from command line.
        /// </summary>
        /// <param name="commandLine">Command line.</param>
        /// <param name="path">Output parameter path to browser.</param>
        /// <returns>True or false, depending on whether path has been extracted or not.</returns>
        internal static bool TryParseBrowserPath(string commandLine, out string path)
        {
            path = string.Empty;
            // Splitting on quotes puts an unquoted executable in part 0 and a quoted one in part
            // 1. For "\"C:\\b.exe\" -u %1", part 0 is empty and part 1 is C:\b.exe.
            var commandLineParts = commandLine.Split('"');

            // if begins with "
            var firstCommandLinePart = commandLineParts[0].Trim();
            if (!firstCommandLinePart.IsNullOrEmpty())
            {
                // returns command line also with other parameters, we need only path to browser
                path = firstCommandLinePart.Split()[0];
            }
            else if (commandLineParts.Length > 2)
            {
                path = commandLineParts[1];
            }

            return !path.IsNullOrEmpty();
        }
        
        /// <summary>
        /// Tries to create a known URI based on the known URI detection list.
        /// </summary>
        /// <param name="text">An input string text</param>
        /// <param name="newUri"> a created URI based on known detection list</param>
        /// <returns>True/False</returns>
        public static bool TryCreateKnownUri(string text, out Uri newUri)
        {
            newUri = null;
            if (text.IsNullOrEmpty())
            {
                return false;
            }

            // Text that is not already an absolute Uri is matched against the mailto and www
            // patterns, and a scheme is added to it when one matches.
            if (!Uri.TryCreate(text, UriKind.Absolute, out newUri))
            {
                newUri = _schemeDetectionList.Select(
                        data => CreateUriForScheme(text, data))
                    .FirstOrDefault(uri => uri != null);
            }

            // A Uri is rejected when it has no path, no query and no authority, or when its scheme
            // is not in the known list. This keeps text like "c:" or "abc:" from being treated as
            // a link.
            if (newUri != null
                && (
                    (
                        String.IsNullOrEmpty(newUri.PathAndQuery)
                        &&
                        String.IsNullOrEmpty(newUri.Authority)
                    )
                    ||
                    !UriProtocols.Contains(newUri.Scheme)
                )
            )
            {
                newUri = null;
            }

            return newUri != null;
        }

        /// <summary>
        /// Returns null when the pattern does not match or when prefixing the scheme still gives an
        /// invalid Uri. A regex timeout or other exception raises an assertion and also returns
        /// null.
        /// </summary>
        private static Uri CreateUriForScheme(string text, UriProtocolCreationData uriCreationData)
        {
            try
            {
                Uri createdUri;
                return uriCreationData.MatchPattern.IsMatch(text)
                    && Uri.TryCreate(uriCreationData.SchemeWithDelimiter + text, UriKind.Absolute, out createdUri)
                    ? createdUri
                    : null;
            }
            catch (Exception ex)
            {
                DebugTools.FailAssertion(ex);
                return null;
            }
        }

        private static readonly string mathcad15Extenstion = ".xmcd";

        /// <summary>
        /// The order matters, because the first scheme that produces a Uri wins. Each pattern has a
        /// 10 second timeout to limit runaway matching.
        /// </summary>
        private static readonly List<UriProtocolCreationData> _schemeDetectionList =
            new List<UriProtocolCreationData>
            {
                new UriProtocolCreationData(Uri.UriSchemeMailto + ":",
                    new Regex(
                        @"^(\S+)@(\S+)\.(\S+)",
                        RegexOptions.IgnoreCase,
                        TimeSpan.FromSeconds(10))),
                new UriProtocolCreationData(Uri.UriSchemeHttp + Uri.SchemeDelimiter,
                    new Regex(
                        @"^www\.(\S+)",
                        RegexOptions.IgnoreCase,
                        TimeSpan.FromSeconds(10)))
            };

        private static class UriProtocols
        {
            public static bool Contains(String element)
            {
                return Protocols.Contains(element);
            }

            /// <summary>
            /// Scheme names are compared as they are stored. Uri.Scheme is always lowercase, so
            /// these entries have to be lowercase too.
            /// </summary>
            private static readonly HashSet<String>
                Protocols = new HashSet<String>
                {
                    "about",
                    "blob",
                    "callto",
                    "ed2k",
                    "file",
                    "ftp",
                    "git",
                    "http",
                    "https",
                    "mailto",
                    "ms-help",
                    "news",
                    "nntp",
                    "res",
                    "sftp",
                    "sip",
                    "sips",
                    "skype",
                    "snmp",
                    "spotify",
                    "ssh",
                    "svn",
                    "tag",
                    "tel",
                    "telnet",
                    "tftp",
                    "urn"
                };
        }

        private struct UriProtocolCreationData
        {
            public UriProtocolCreationData(
                string schemeWithDelimiter, Regex matchPattern)
            {
                SchemeWithDelimiter = schemeWithDelimiter;
                MatchPattern = matchPattern;
            }

            public Regex MatchPattern { get; }

            public string SchemeWithDelimiter { get; }
        }

        /// <summary>
        /// Registry keys.
        /// </summary>
        private static class RegConstants
        {
            public const string OpenCommand = "\\shell\\open\\command";
            public const string DefaultBrowser =
                "Software\\Microsoft\\Windows\\Shell\\Associations\\UrlAssociations\\http\\UserChoice";
            public const string HttpRegKey = "Software\\Classes\\http";
            public const string ProgId = "ProgId";
        }
    }
}
