/*
 * Defines the license state the application reads and the operations that change it. Read-only
 * properties report the current license: its type, dates, source, borrow status and the customer
 * identifiers. Methods set the license source, borrow or return a license, refresh it and release
 * it. Four events report changes to status, properties, type and Engineering Notebook connection.
 */
using System;
using System.ComponentModel;
namespace Valbeza.License
{
	public interface ILicenseManager
	{
		event Action LicenseStatusChanged;
		event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
		event EventHandler LicenseTypeChanged;
		event System.Action EngNotebookConnectionStatusChanged;
		bool HasValidLicense { get; }
		int LicenseRefreshInterval { get; set; }
		LicenseType LicenseType { get; }
		/// <summary>
		/// The dates are nullable, so a license without an issue or expiry date has no value here.
		/// </summary>
		DateTime? IssueDate { get; }
		DateTime? ExpirationDate { get; }
		string HostId { get; }
		LicenseSource LicenseSourceInfo { get; }
		string LicenseMessageText { get; }
		LicenseBorrowStatus LicenseBorrowStatus { get; }
		DateTime? BorrowedUntil { get; }
		bool IsEducationalLicense { get; }
		/// <summary>
		/// Also nullable; null means no day count, which is different from zero days left.
		/// </summary>
		int? DaysLeft { get; }
		string ProductCode { get; }
		string SalesOrderNumber { get; }
		string CustomerNumber { get; }
		string ServiceContractNumber { get; }
		bool IsEngNbPlus { get; }
		bool IsEngNb { get; }
		void UpdateApplicationVariant();
		bool IsEngNotebookLostConnection { get; }
		bool IsUsingReleaseFeature();
		bool SetLicenseFile(string fileName);
		bool SetLicenseSourceList(string licenseSourceList);
		/// <summary>
		/// The port is unsigned, so a negative port cannot be passed.
		/// </summary>
		bool SetEnterpriseLicenseServer(string host, uint port);
		void SetNoLicense();
		bool BorrowLicense(DateTime returnDate);
		bool ReturnLicense();
		void InitLicense();
		/// <summary>
		/// The flag tells the release whether it happens because a window is closing.
		/// </summary>
		void ReleaseLicense(bool isClosingWindow);
		void ResetLicenseSettings();
		bool RefreshLicense();
		void LaunchLicenseWizard();
		void LaunchLicenseWizardAtStartupIfNeeded();
		/// <summary>
		/// The key and the init vector below are chosen by EncryptorVersion, so data written under
		/// the older scheme can still be decrypted.
		/// </summary>
		byte[] GetEncryptionKey(EncryptorVersion encryptorVersion);
		byte[] GetEncryptionInitVector(EncryptorVersion encryptorVersion);
	}
}
