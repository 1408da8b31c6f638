using System.Runtime.InteropServices;

/// <summary>
/// The module's bookkeeping of the features it holds, around the native licensing client.
/// </summary>
internal partial class Module1
{
    /// <summary>
    /// How many features are held.
    /// </summary>
    internal static int fv => HeldFeatures.Count;

    /// <summary>
    /// Nonzero while fast refresh is on: the next checkout keeps what is held, re-checks quietly
    /// and then clears the flag (see ReleaseAndBorrowFeature).
    /// </summary>
    internal static int fg;

    private static readonly List<string> HeldFeatures = new List<string>();

    /// <summary>
    /// Checks out the feature; 0 means granted. A refused checkout is reported as a licence message
    /// unless <paramref name="quiet"/> is set.
    /// </summary>
    internal static unsafe int rj(sbyte* feature_name, int quiet)
    {
        int result = plp_GetFeature(feature_name);
        string feature = feature_name == null ? null : new string(feature_name);
        if (result == 0)
        {
            if (!HeldFeatures.Contains(feature))
            {
                HeldFeatures.Add(feature);
            }
        }
        else if (quiet == 0)
        {
            ShowLicenseMessage(Valbeza.License.LicenseMessageName.LicenseRequestFailedE, feature_name, -1,
                SelneRix.license_status_e.license_in_error_state);
        }
        return result;
    }

    /// <summary>
    /// Checks out every held feature again; nonzero when all of them are still granted.
    /// </summary>
    internal static unsafe int ra()
    {
        int granted = 0;
        foreach (var feature in HeldFeatures)
        {
            var name = Marshal.StringToHGlobalAnsi(feature);
            try
            {
                if (plp_GetFeature((sbyte*)name.ToPointer()) == 0)
                {
                    granted++;
                }
            }
            finally
            {
                Marshal.FreeHGlobal(name);
            }
        }
        return granted == HeldFeatures.Count ? 1 : 0;
    }

    /// <summary>
    /// Releases the held feature at <paramref name="index"/> and stops counting it.
    /// </summary>
    internal static unsafe void qz(int index)
    {
        var name = Marshal.StringToHGlobalAnsi(HeldFeatures[index]);
        try
        {
            plp_ReleaseFeature((sbyte*)name.ToPointer());
        }
        finally
        {
            Marshal.FreeHGlobal(name);
        }
        HeldFeatures.RemoveAt(index);
    }

    /// <summary>
    /// Turns fast refresh on or off.
    /// </summary>
    internal static void rk([MarshalAs(UnmanagedType.U1)] bool fast)
    {
        fg = fast ? 1 : 0;
    }
}
