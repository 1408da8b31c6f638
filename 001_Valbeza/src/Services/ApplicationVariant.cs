using Valbeza.License;

namespace Valbeza.Services
{
	/// <summary>
	/// The application variant that the licence gives. Both values stay unknown (null) until
	/// <see cref="CreateInstance"/> reads them from <see cref="LicenseManager"/>; reading them
	/// does not load LicenseManager.
	/// </summary>
	public static class ApplicationVariant
	{
		public static bool? IsEngNb { get; private set; }

		public static bool? IsEngNbPlus { get; private set; }

		public static void CreateInstance()
		{
			ILicenseManager licenseManager = LicenseManager.Instance;
			IsEngNb = licenseManager?.IsEngNb;
			IsEngNbPlus = licenseManager?.IsEngNbPlus;
		}
	}
}
