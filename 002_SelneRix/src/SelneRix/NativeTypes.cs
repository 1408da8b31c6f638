namespace SelneRix
{
    /// <summary>
    /// The state of a licence that the module reports with a message: OK, in error, or expired.
    /// </summary>
    internal enum license_status_e
    {
        license_ok,
        license_in_error_state,
        license_expired
    }
}

/// <summary>
/// The kind of agent suite that the licensing client's platform setup reports. It is the
/// client's own classification, not <see cref="Valbeza.License.ILicenseProvider.LiAgentSuiteT"/>:
/// the names share no member.
/// </summary>
internal enum liAgentSuiteT
{
    LI_COMMERCIAL = 0,
    LI_INHOUSE_SPECIAL = 3
}
