/*
 * Builds a usage report about the running installation and passes it to a helper executable in the
 * install folder, which it starts as a hidden process. The constructor records the start time and
 * a version string. It also starts hashing the installation's .exe and .dll files on a thread-pool
 * task, and the report path later waits on that task so the checksum is ready. Each send gathers
 * license, domain, install-date, time, culture and build details into _reportData and renders them
 * as command-line switches with quoted, escaped values. It then launches the helper with them.
 * Every failure along the way becomes a false result, not an exception.
 */
using System;
using System.IO;
using System.Net.NetworkInformation;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Collections.Generic;
using Valbeza.License;
using Valbeza.Services;
using Valbeza.Wpf;
using System.Threading.Tasks;
using Valbeza.VCard;
using Valbeza.Xml;
using System.Text;
using System.Text.RegularExpressions;
using System.Globalization;

namespace Valbeza.QualityAgentManager
{
	public class QualityAgentManager : IQualityAgentManager
    {
        /// <summary>
        /// File name of the helper executable, looked up directly in the install folder by
        /// GetProdDcuPath.
        /// </summary>
        private const string ProdDcuExe = "prod_dcu.exe";
        private readonly string _mathcadPrimeInstallPath;
        private IQualityAgentReportData _reportData;
        /// <summary>
        /// Taken once in the constructor and reported as StartTime, while EndTime is taken at send
        /// time, so the pair spans the object's life up to the report.
        /// </summary>
        private readonly DateTime _startupTime;
        private readonly string _mathcadPrimeVersion;
        /// <summary>
        /// Task running ComputeCheckSum; GetMathcadPrimeChecksum waits on it, so
        /// _mathcadPrimeChecksum is only read after the task has finished writing it.
        /// </summary>
        private readonly Task _computeCheckSumOperationState;
        private readonly Action _checkSumDelegate;
        private string _mathcadPrimeChecksum;
        /// <summary>
        /// Value reported as the checksum when the install folder does not exist or hashing throws.
        /// </summary>
        private const string Dummy = "1234567890123456789012345678901234567890123456789012345678901234";
        private ILicenseManager LicenseManagerInstance
        {
            get { return LicenseManager.Instance; }
        }

        public QualityAgentManager(string mathcadPrimeInstallationPath)
        {
            // A null path is kept as empty. GetProdDcuPath then returns empty, so every send
            // returns false, and ComputeCheckSum falls back to Dummy because an empty path is not
            // an existing directory.
            _mathcadPrimeInstallPath = mathcadPrimeInstallationPath ?? String.Empty;
            _startupTime = DateTime.Now;
            _mathcadPrimeVersion = GetMathcadPrimeVersion();
            // Sending defaults to on unless either variant flag is true; a flag with no value
            // counts as false.
            IsReportSendingEnabled = !ApplicationVariant.IsEngNbPlus.GetValueOrDefault() && !ApplicationVariant.IsEngNb.GetValueOrDefault();
            _checkSumDelegate = ComputeCheckSum;
            // Hashing starts here, off the calling thread, so the file reads run in the background
            // from construction on.
            _computeCheckSumOperationState = Task.Run(() => _checkSumDelegate());
        }

        /// <summary>
        /// Settable from outside but readable only inside; only the parameterless SendReport
        /// consults it.
        /// </summary>
        public bool IsReportSendingEnabled { private get; set; }

        /// <summary>
        /// Returns false without building anything when sending is off; otherwise returns true only
        /// if the helper process was started.
        /// </summary>
        public bool SendReport()
        {
            if (!IsReportSendingEnabled)
                return false;
            return SendReportHelper();
        }
        
        /// <summary>
        /// Runs the helper path regardless of IsReportSendingEnabled and hands back _reportData.
        /// That field is only rebuilt when the helper path is non-empty and a license manager
        /// exists; otherwise the out value is whatever an earlier call left, or null.
        /// </summary>
        public bool SendReport(out IQualityAgentReportData reportedData)
        {
            bool success = SendReportHelper();
            reportedData = _reportData;
            return success;
        }

        /// <summary>
        /// The helper path is checked first, so with no install path no report data is gathered at
        /// all. GetCommandLine may block on the checksum task. Any exception, including a missing
        /// executable at Start, yields false.
        /// </summary>
        private bool SendReportHelper()
        {
            try
            {
                string prodDcu = GetProdDcuPath(_mathcadPrimeInstallPath);
                if (String.IsNullOrEmpty(prodDcu))
                    return false;
                string commandString = GetCommandLine();
                if (String.IsNullOrEmpty(commandString))
                    return false;

                // The Process object is disposed on leaving the method; disposing releases only
                // the local handle and does not stop the started helper.
                using var processInfo = new Process
                {
                    StartInfo =
                    {
                        FileName = prodDcu,
                        Arguments = commandString,
                        WindowStyle = ProcessWindowStyle.Hidden,
                        UseShellExecute = false,
                        CreateNoWindow = true
                    }
                };
                // Start returns true when a new process was launched.
                return processInfo.Start();
            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// Returns empty when there is no license manager, which SendReportHelper treats as nothing
        /// to send. Otherwise it snapshots every report value into _reportData, with EndTime as
        /// now, and builds the switches from that snapshot. The out value of SendReport therefore
        /// matches what was sent.
        /// </summary>
        private string GetCommandLine()
        {
            string commandLine = String.Empty;
            var licensedApp = LicenseManagerInstance;
            if (licensedApp != null)
            {
                string domainName = IPGlobalProperties.GetIPGlobalProperties().DomainName;
                _reportData =
                    new QualityAgentReportData(
                        licensedApp.HostId,
                        domainName,
                        GetMathcadPrimeInstallationDate(),
                        licensedApp.IssueDate,
                        licensedApp.LicenseType,
                        licensedApp.ServiceContractNumber,
                        _startupTime,
                        DateTime.Now,
                        TimeZoneInfo.Local,
                        GetMathcadPrimeChecksum(),
                        _mathcadPrimeVersion,
                        XmlWorksheetData.CurrentAppVersion,
                        CultureInfo.CurrentCulture,
                        CultureInfo.CurrentUICulture,
                        VCardFactory.GetInstance().Url,
                        GetMathcadPrimeBitness()
                        );

                // Result shape: a leading space, a fixed product token, three bare flags, then one
                // -Name "value" pair per report field in this fixed order.
                commandLine = " ";
                commandLine += "Mathcad_Prime";
                AddArgument(ref commandLine, "AlwaysSend");
                AddArgument(ref commandLine, "NoUserFilters");
                AddArgument(ref commandLine, "HideUserInfo");

                AddArgument(ref commandLine, "XML_NAME", "Mathcad_Prime");
                AddArgument(ref commandLine, "HostID", _reportData.HostID);
                AddArgument(ref commandLine, "Domain_Name", _reportData.DomainName);
                AddArgument(ref commandLine, "InstallationDate", _reportData.InstallationDate);
                AddArgument(ref commandLine, "LicenseDate", _reportData.LicenseDate);
                AddArgument(ref commandLine, "LicenseType", _reportData.LicenseType);
                AddArgument(ref commandLine, "SCN", _reportData.Scn);
                AddArgument(ref commandLine, "StartTime", _reportData.StartTime);
                AddArgument(ref commandLine, "EndTime", _reportData.EndTime);
                AddArgument(ref commandLine, "TimeZone", _reportData.TimeZone);
                AddArgument(ref commandLine, "Checksum", _reportData.Checksum);
                AddArgument(ref commandLine, "MathcadVersion", _reportData.MathcadVersion);
                AddArgument(ref commandLine, "Release", _reportData.MathcadReleaseVersion);
                AddArgument(ref commandLine, "CurrentCulture", _reportData.CurrentCulture);
                AddArgument(ref commandLine, "CurrentUICulture", _reportData.CurrentUICulture);
                AddArgument(ref commandLine, "InstallSource", _reportData.InstallSource);
                AddArgument(ref commandLine, "Bitness", _reportData.Bitness);
            }
            return commandLine;
        }
        /// <summary>
        /// Appends a bare switch, e.g. the name AlwaysSend adds " -AlwaysSend".
        /// </summary>
        private static void AddArgument(ref string commandLine, string name)
        {
            commandLine += string.Format(" -{0}", name);
        }
        /// <summary>
        /// Appends ' -Name "value"'; a null or empty value still produces an empty quoted pair,
        /// e.g. ' -SCN ""'.
        /// </summary>
        private static void AddArgument(ref string commandLine, string name, string data)
        {
            commandLine += string.Format(" -{0} \"{1}\"", name, EscapeArgument(data));
        }
        /// <summary>
        /// Escapes a value by the standard Windows argument-quoting rules. Each double quote gets a
        /// backslash, and any backslashes directly before it are doubled. Trailing backslashes are
        /// then doubled so they cannot escape the closing quote that AddArgument appends. Example:
        /// a\"b becomes a\\\"b, and C:\dir\ becomes C:\dir\\.
        /// </summary>
        private static string EscapeArgument(string data)
        {
            if (String.IsNullOrEmpty(data))
                return String.Empty;
            string escaped = Regex.Replace(data, @"(\\*)""", @"$1$1\""");
            return Regex.Replace(escaped, @"(\\+)$", @"$1$1");
        }
        /// <summary>
        /// Only builds the path; a missing file shows up when Process.Start throws inside
        /// SendReportHelper.
        /// </summary>
        private static string GetProdDcuPath(string mathcadPrimeInstallPath)
        {
            if (!String.IsNullOrEmpty(mathcadPrimeInstallPath))
                return Path.Combine(mathcadPrimeInstallPath, ProdDcuExe);
            return String.Empty;
        }
        /// <summary>
        /// Example: an application name "Foo Bar 10" gives "Foo_Bar_10".
        /// </summary>
        private static string GetMathcadPrimeVersion()
        {
            return String.Format("{0}", WpfUtils.ApplicationName)
                .Replace(" ", "_");
        }
        /// <summary>
        /// Converts the build architecture to text through the shared converter; an empty result is
        /// reported as empty.
        /// </summary>
        private static string GetMathcadPrimeBitness()
        {
            string bitness = BuildArchitectureToBitnessConverter.Instance.Convert(XmlWorksheetData.Architecture, typeof(string), null,
                null).ToString();
            return (!String.IsNullOrEmpty(bitness)) ? bitness : String.Empty;
        }
        private static string GetMathcadPrimeInstallationDate()
        {
            return MsiHelper.GetProductInfo(MsiHelper.MathcadCurrentReleaseProductCode, MsiHelper.InstallProperty.InstallDate);
        }
        /// <summary>
        /// Blocks the caller until the background hash is done; once the task has completed, this
        /// returns the stored value at once.
        /// </summary>
        private string GetMathcadPrimeChecksum()
        {
            if (!_computeCheckSumOperationState.IsCompleted)
                _computeCheckSumOperationState.Wait();
            return _mathcadPrimeChecksum;
        }
        /// <summary>
        /// Hashes each top-level .exe and then each .dll in the install folder separately,
        /// concatenates those digests in that order, and hashes the concatenation once more. The
        /// final digest is stored as uppercase hex, two characters per byte. A missing folder or
        /// any exception, such as an unreadable file, stores Dummy instead.
        /// </summary>
        private void ComputeCheckSum()
        {
            if (!Directory.Exists(_mathcadPrimeInstallPath))
            {
                _mathcadPrimeChecksum = Dummy;
                return;
            }
            try
            {
                byte[] hashBytes;
                using (HashAlgorithm hashAlgorithm = AppServiceRegistry.GetService<IHashAlgorithmProvider>().GetDisposableHash())
                {
                    var hashesList = new List<byte>();
                    AddHashesForFileExt(hashesList, hashAlgorithm, "*.exe");
                    AddHashesForFileExt(hashesList, hashAlgorithm, "*.dll");
                    // Resets the algorithm after the per-file hashes so the final digest covers
                    // only the concatenated list.
                    hashAlgorithm.Initialize();
                    hashBytes = hashAlgorithm.ComputeHash(hashesList.ToArray());
                }
                var hashString = new StringBuilder(hashBytes.Length * 2);
                foreach (byte singleByte in hashBytes)
                    hashString.Append(singleByte.ToString("X2"));
                _mathcadPrimeChecksum = hashString.ToString();
            }
            catch
            {
                _mathcadPrimeChecksum = Dummy;
            }
        }
        private void AddHashesForFileExt(List<byte> hashesList, HashAlgorithm hashAlgorithm, string filesFilter)
        {
            // Directory.GetFiles searches only the top directory here, so files in subfolders take
            // no part in the checksum.
            string[] targetProcesses = Directory.GetFiles(_mathcadPrimeInstallPath, filesFilter);
            foreach (string targetProcessPath in targetProcesses)
            {
                // Reset before each file so one file's state never carries into the next digest.
                hashAlgorithm.Initialize();
                using (FileStream readStream = File.OpenRead(targetProcessPath))
                    hashesList.AddRange(hashAlgorithm.ComputeHash(readStream));
            }
        }
	}
}
