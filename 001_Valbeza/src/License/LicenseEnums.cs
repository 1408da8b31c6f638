/*
 * Groups the value sets used by the licensing code. These cover the encryptor scheme, the result
 * of acquiring a license, borrow state, message names, license type, a flags form of license type,
 * and the kind of location a license is read from.
 */
using System;

namespace Valbeza.License
{
	public enum EncryptorVersion
	{
		Current,
		PrePrime11
	}

	public enum LicenseAcquisitionResult
	{
		NoError,
		UserNameError,
		PasswordError,
		ProductCodeError,
		ConnectionError,
		FileError
	}

	public enum LicenseBorrowStatus
	{
		CannotBorrow,
		CanBorrow,
		Borrowed
	}

	public enum LicenseMessageName
	{
		MessageNoneE,
		LicenseRequestSucceededE,
		LicenseRequestFailedE,
		LostLicenseE,
		LostOptionE,
		AboutToLooseNetworkLicenseE,
		AboutToLooseNetworkOptionE,
		RegainedNetworkLicenseBeforeLossE,
		RegainedNetworkOptionBeforeLossE,
		LicenseReturnFailedE,
		LicenseFileNotFoundE,
		ApplyInvalidInputE,
		AcquisitionInvalidInputE,
		ConnectionErrorE,
		FileErrorE,
		AcquisitionSuccessfulE,
		LicenseErrorFromFileE,
		PossibleLoginErrorE
	}

	public enum LicenseType
	{
		NoLicense,
		Trial,
		EducationSub,
		EducationTerm,
		Education,
		CommercialSub,
		CommercialTerm,
		Commercial
	}

	/// <summary>
	/// Each member holds one distinct bit, so several types can be OR'd together. For example,
	/// Trial | Education is 2 | 16 = 18. The bit for a LicenseType value n is 1 &lt;&lt; n;
	/// Commercial (7) maps to 128.
	/// </summary>
	[Flags]
	public enum LicenseTypeBitFlags
	{
		None = 0,
		NoLicense = 1,
		Trial = 2,
		EducationSub = 4,
		EducationTerm = 8,
		Education = 16,
		CommercialSub = 32,
		CommercialTerm = 64,
		Commercial = 128,
	}

	/// <summary>
	/// Unset and None are separate members, so "never configured" can be told apart from
	/// "deliberately no source".
	/// </summary>
	public enum LicenseUriType
	{
		Unset,
		None,
		FilePath,
		ServerAndPort,
		SourceList
	}
}
