/*
 * Holds a fixed snapshot of report values and turns them into strings only when a property is
 * read. Date-times use the RFC1123 pattern, and null references become empty strings. A default
 * instance built without the constructor gives null strings, and its start and end times format as
 * DateTime.MinValue.
 */
using System;


namespace Valbeza.QualityAgentManager
{
	public struct QualityAgentReportData : IQualityAgentReportData
	{
		/// <summary>
		/// For DateTime values, "R" appends GMT without converting to UTC, so callers must pass UTC
		/// times to get a correct label.
		/// </summary>
		private const string DateTimeReportFormat = "R";

		private readonly DateTime? _licenseIssueDate;
		private readonly License.LicenseType _licenseType;
		private readonly DateTime _startTime;
		private readonly DateTime _endTime;
		private readonly TimeZoneInfo _timeZone;
		private readonly Version _mathcadReleaseVersion;
		private readonly System.Globalization.CultureInfo _currentCulture;
		private readonly System.Globalization.CultureInfo _currentUiCulture;

		public QualityAgentReportData(
			string hostId, string domainName, string installationDate, DateTime? licenseIssueDate, License.LicenseType licenseType,
			string scn, DateTime startTime, DateTime endTime, TimeZoneInfo timeZone, string md5Checksum, string mathcadVersion,
			Version mathcadReleaseVersion, System.Globalization.CultureInfo currentCulture, System.Globalization.CultureInfo currentUiCulture, string installSource,
			string bitness
		)
			: this()
		{
			this.HostID = hostId;
			this.DomainName = domainName;
			this.InstallationDate = installationDate;
			this._licenseIssueDate = licenseIssueDate;
			this._licenseType = licenseType;
			this.Scn = scn;
			this._startTime = startTime;
			this._endTime = endTime;
			this._timeZone = timeZone;
			this.Checksum = md5Checksum;
			this.MathcadVersion = mathcadVersion;
			this._mathcadReleaseVersion = mathcadReleaseVersion;
			this._currentCulture = currentCulture;
			this._currentUiCulture = currentUiCulture;
			this.InstallSource = installSource;
			this.Bitness = bitness;
		}

		public string HostID { get; private set; }

		public string DomainName { get; private set; }

		public string InstallationDate { get; private set; }

		public string LicenseDate
		{
			get
			{
				// The pattern check is true only when the nullable holds a value, so a missing
				// issue date reads as an empty string.
				return this._licenseIssueDate is DateTime ? this._licenseIssueDate.Value.ToString(DateTimeReportFormat) : String.Empty;
			}
		}

		public string LicenseType
		{
			get
			{
				// Gives the enum member name, or the number if the value is not a defined member.
				return this._licenseType.ToString();
			}
		}

		public string Scn { get; private set; }

		public string StartTime
		{
			get
			{
				return this._startTime.ToString(DateTimeReportFormat);
			}
		}

		public string EndTime
		{
			get
			{
				return this._endTime.ToString(DateTimeReportFormat);
			}
		}

		public string TimeZone
		{
			get
			{
				return this._timeZone == null ? String.Empty : this._timeZone.ToString();
			}
		}

		public string Checksum { get; private set; }

		public string MathcadVersion { get; private set; }

		public string MathcadReleaseVersion
		{
			get
			{
				return this._mathcadReleaseVersion == null ? String.Empty : this._mathcadReleaseVersion.ToString(2);
			}
		}

		public string CurrentCulture
		{
			get
			{
				return this._currentCulture == null ? String.Empty : this._currentCulture.ToString();
			}
		}

		public string CurrentUICulture
		{
			get
			{
				return this._currentUiCulture == null ? String.Empty : this._currentUiCulture.ToString();
			}
		}

		public string InstallSource { get; private set; }

		public string Bitness { get; private set; }
	}
}
