/*
 * Defines the lower-level license backend that a license manager can wrap. It reports dates, host
 * ID, borrow state and license kind, and it checks, borrows, returns, releases and refreshes
 * licenses against a given LicenseSource. Messages for the user arrive through the
 * DisplayLicenseMessage event.
 */
using System;

namespace Valbeza.License
{
	public interface ILicenseProvider
	{
		void SetFastRefresh(bool fast);
		bool HasBorrows();
		DateTime? GetIssueDate();
		DateTime? GetExpirationDate();
		string GetHostId();
		string GetServiceContractNumber();
		bool HasLicense(LicenseSource licenseSource);
		bool BorrowLicense(DateTime borrowUntil, LicenseSource licenseSource);
		bool ReturnLicense();
		DateTime? BorrowExpirationDate();
		bool ReleaseLicense();
		bool RefreshLicense();
		bool IsAcademicLicense();
		bool IsHomeUseLicense();
		bool IsSubscriptionLicense();
		bool IsUsingReleaseFeature();
		event Delegate1<LicenseCbArgs> DisplayLicenseMessage;
		byte[] GetEncryptionKey(EncryptorVersion encryptorVersion);
		byte[] GetEncryptionInitVector(EncryptorVersion encryptorVersion);
		/// <summary>
		/// Unlike the manager's method of the same name, this one returns an int.
		/// </summary>
		int UpdateApplicationVariant();

		/// <summary>
		/// The nested enum is declared inside the interface. UNKNOWN is set to -1 so that it stays
		/// apart from the DEFAULT value of 0.
		/// </summary>
		public enum LiAgentSuiteT
		{
			AGENT_SUITE_T_UNKNOWN = -1,
			AGENT_SUITE_T_DEFAULT = 0,
			AGENT_SUITE_T_SAAS = 1,
			AGENT_SUITE_T_ENGNBK = 2,
		}
	}
}
