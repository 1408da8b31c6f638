/*
 * Read-only view of one report's data, with every field exposed as a string: host and domain,
 * installation and license details, start and end times with time zone, a checksum, version and
 * release strings, the two cultures, install source and bitness.
 */
namespace Valbeza.QualityAgentManager {
  public interface IQualityAgentReportData {
    string HostID { get; }
    string DomainName { get; }
    string InstallationDate { get; }
    string LicenseDate { get; }
    string LicenseType { get; }
    string Scn { get; }
    string StartTime { get; }
    string EndTime { get; }
    string TimeZone { get; }
    string Checksum { get; }
    string MathcadVersion { get; }
    string MathcadReleaseVersion { get; }
    string CurrentCulture { get; }
    string CurrentUICulture { get; }
    string InstallSource { get; }
    string Bitness { get; }
  }
}
