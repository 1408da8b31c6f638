/*
 * Maps Environment.OSVersion's platform and major and minor numbers to an OSVersions value. The
 * value is computed on first access and cached in a nullable static field. Lookup tries the exact
 * pair, then (major, -1), then (-1, -1), and returns Unknown when none matches. The helper checks
 * compare the cached value using the enum's declaration order.
 */
using System;
using System.Collections.Generic;

namespace Valbeza;

public static class SystemInfo
{
    private static OSVersions? _osVersion;

    public static OSVersions OSVersion
    {
        get
        {
            // ??= computes the value only on the first read. It is not locked, so concurrent first
            // reads may each compute it, with the same result.
            var ret = _osVersion ??= IdentifyOSVersion();
            return ret;
        }
    }

    private static OSVersions IdentifyOSVersion()
    {
        // not an exhustive representation, but should be suffecient for our purposes
        var mapping = new Dictionary<PlatformID, Dictionary<(int, int), OSVersions>>()
        {
            // for Win32Windows, all version are the same (-1) so just use -1, -1
            // -1 means unspecified in cases where we don't know/care about the specific minor version. This is not standard for Version class.
            {
                PlatformID.Win32Windows, new Dictionary<(int, int), OSVersions>
                {
                    { (-1, -1), OSVersions.WindowsBeforeXP }
                }
            },
            {
                PlatformID.Win32NT, new Dictionary<(int, int), OSVersions>
                {
                    { (5, 0), OSVersions.WindowsBeforeXP },
                    { (5, 1), OSVersions.WindowsXP },
                    { (5, 2), OSVersions.WindowsServer2003 },
                    { (6, 0), OSVersions.WindowsVistaOrServer2008 },
                    { (6, 1), OSVersions.Windows7 },
                    { (6, 2), OSVersions.Windows8 },
                    { (6, 3), OSVersions.Windows8Point1 },
                    { (10, -1), OSVersions.Windows10 }
                }
            }
        };

        var osVersionInfo = Environment.OSVersion;
        var majorVersion = osVersionInfo.Version.Major;
        var minorVersion = osVersionInfo.Version.Minor;
        OSVersions osVersion = OSVersions.Unknown;

        // Worked cases: Win32NT 10.0 has no (10, 0) key, so it matches (10, -1) and gives
        // Windows10. Win32NT 6.4 matches nothing and stays Unknown. Any Win32Windows version falls
        // through to (-1, -1).
        if (mapping.ContainsKey(osVersionInfo.Platform))
        {
            var platformMapping = mapping[osVersionInfo.Platform];
            if (platformMapping.ContainsKey((majorVersion, minorVersion)))
                osVersion = platformMapping[(majorVersion, minorVersion)];
            else if (platformMapping.ContainsKey((majorVersion, -1)))
                osVersion = platformMapping[(majorVersion, -1)];
            else if (platformMapping.ContainsKey((-1, -1)))
                osVersion = platformMapping[(-1, -1)];
        }

        return osVersion;
    }

    public static bool IsWindows8Point1orGreater()
    {
        // Unknown is ruled out first whatever its numeric value. The >= relies on the enum being
        // declared in release order.
        return OSVersion != OSVersions.Unknown && OSVersion >= OSVersions.Windows8Point1;
    }

    public static bool OsBeforeXp()
    {
        // In windows10 version reeported  through .net Environment.OSVersion is windows 8!!!
        // https://stackoverflow.com/questions/34358793/environment-osversion-returns-wrong-version-on-windows-10
        return OSVersion < OSVersions.WindowsXP;
    }
}
