using System;

namespace Valbeza
{
    public static class LaunchConverterHelper
    {
        private const string MINIMAL_VERSION = "15.0.1.0";

        private static bool _isConversionAvailable = IsMathcad15Installed();

        public static bool IsConversionAvailable(bool refresh)
        {
            if (!refresh)
            {
                return _isConversionAvailable;
            }

            // Re-queries MSI and stores the result, so later calls without refresh see it.
            return (_isConversionAvailable = IsMathcad15Installed());
        }

        private static bool IsMathcad15Installed()
        {
            var guids = MsiHelper.EnumRelatedProducts(MsiHelper.Mathcad15UpgradeCode);
            foreach (var guid in guids)
            {
                var version = MsiHelper.GetProductInfo(guid, MsiHelper.InstallProperty.VersionString);
                if (version.IsNotEmpty())
                {
                    try
                    {
                        if (new Version(version).CompareTo(new Version(MINIMAL_VERSION)) >= 0)
                        {
                            return true;
                        }
                    }
                    catch (Exception)
                    {
                        // Don't bother logging. There's a bug in MSI,
                        // and sometimes it simply return invalid version values.
                        // (e.g. based on logs VersionString 15.0.1.94 causes FormatException with text: "15.0.1.94\0")
                    }
                }
            }

            return false;
        }
    }
}
