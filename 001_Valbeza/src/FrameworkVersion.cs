/*
 * Reads the registry once, during type initialization, to find whether the highest NDP subkey is a
 * version 4 key. If it is, the Release value under v4\Full is read. The comparison methods check
 * that release number against a table pairing each Versions value with release numbers. Every
 * comparison returns false unless a version 4 install was found.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Win32;

namespace Valbeza;
#region FrameworkVersion public class

public static class FrameworkVersion
{
    public enum Versions
    {
        /// <summary>
        /// For most general purposes use v45. Use other versions for marginal cases.
        /// </summary>
        v45,
        /// <summary>
        /// Use only for marginal cases.
        /// </summary>
        v451,
        /// <summary>
        /// v451 and v451 have the same version (but not the same release)
        /// (see https://msdn.microsoft.com/en-us/library/hh925568(v=vs.110).aspx#net_r)
        /// Use only for marginal cases.
        /// </summary>
        v452,
        /// <summary>
        /// Use only for marginal cases.
        /// </summary>
        v452_patched
    }
    
    public enum MajorVersions
    {
        Major4,
        Undefined
    }
    
    /// <summary>
    /// v451 has two entries, so the comparisons check all or any of a version's entries, not just
    /// one.
    /// </summary>
    static List<Pair<Versions, int>> _registryReleaseKeyLegend;
    
    const string RegistryFrameworkVersionsKey = @"SOFTWARE\Microsoft\NET Framework Setup\NDP";
    const string RegistryFrameworkVersionKey_4 = RegistryFrameworkVersionsKey + "\\v4\\Full";
    const string RegistryFrameworkVersionRelease = "Release";

    static MajorVersions _majorVersion;
    /// <summary>
    /// Stays -1 when no version 4 key or Release value is found.
    /// </summary>
    static int _versionID;
    #endregion FrameworkVersion public class

    static void InitializeRegistryReleaseKeyLegendDictionary()
    {
        _registryReleaseKeyLegend.Add(new Pair<Versions, int>(Versions.v45, 378389));
        _registryReleaseKeyLegend.Add(new Pair<Versions, int>(Versions.v451, 378675));
        _registryReleaseKeyLegend.Add(new Pair<Versions, int>(Versions.v451, 378758));
        _registryReleaseKeyLegend.Add(new Pair<Versions, int>(Versions.v452, 379893));
        _registryReleaseKeyLegend.Add(new Pair<Versions, int>(Versions.v452_patched, 379959));
    }


    static void IdentifyFrameworkVersion()
    {
        _majorVersion = MajorVersions.Undefined;
        _versionID = -1;

        var ndpRegistry = Registry.LocalMachine.OpenSubKey(RegistryFrameworkVersionsKey);
        // Sorts subkey names in descending order, takes the first, and drops its leading
        // character. For example, {"v2.0.50727", "v3.5", "v4", "v4.0"} gives "v4.0", then "4.0".
        if (ndpRegistry.GetSubKeyNames().OrderByDescending(x => x).First().Substring(1).StartsWith("4"))
        {
            _majorVersion = MajorVersions.Major4;
            ndpRegistry.Dispose();
            ndpRegistry = Registry.LocalMachine.OpenSubKey(RegistryFrameworkVersionKey_4);

            if (ndpRegistry != null)
            {
                var release = ndpRegistry.GetValue(RegistryFrameworkVersionRelease);
                if (release != null)
                    _versionID = (int)release;
            }
        }
        ndpRegistry?.Dispose();
    }

    /// <summary>
    /// The list must exist before it is filled, and both steps must run before identification so
    /// the comparisons see a complete table.
    /// </summary>
    static FrameworkVersion()
    {
        _registryReleaseKeyLegend = new List<Pair<Versions, int>>(5);
        InitializeRegistryReleaseKeyLegendDictionary();
        IdentifyFrameworkVersion();
    }

    /// <summary>
    /// Every entry for the version must lie below the installed release. With release 378758,
    /// IsGreaterThan(v45) is true but IsGreaterThan(v451) is false.
    /// </summary>
    public static bool IsGreaterThan(Versions frameworkVersion)
        => _majorVersion == MajorVersions.Major4 &&
           _registryReleaseKeyLegend.Where(ver => ver.First == frameworkVersion).All(ver => ver.Second < _versionID);

    public static bool IsLesserThan(Versions frameworkVersion)
        => _majorVersion == MajorVersions.Major4 &&
           _registryReleaseKeyLegend.Where(ver => ver.First == frameworkVersion).All(ver => ver.Second > _versionID);

    /// <summary>
    /// Any single matching entry is enough, so 378758 is the same as v451.
    /// </summary>
    public static bool IsSameAs(Versions frameworkVersion)
        => _majorVersion == MajorVersions.Major4 &&
           _registryReleaseKeyLegend.Any(ver => ver.First == frameworkVersion && ver.Second == _versionID);
}
