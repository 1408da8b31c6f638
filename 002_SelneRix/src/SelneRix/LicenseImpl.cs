using System;
using System.Globalization;
using System.Runtime.InteropServices;
using Valbeza.License;

namespace SelneRix
{
    /// <summary>
    ///     License handler implementation.
    /// </summary>
    public partial class LicenseImpl : ILicenseProvider
    {
        private static string LicenseFileEnv;

        private static string FeatureName;
        private static LicenseImpl _impl;

        private Valbeza.Delegate1<LicenseCbArgs> _displayLicenseMessage;

        /// <summary>
        ///     Handles phoenixlm license callback messages.
        ///     The callback messages can be downloading, license checkout,
        ///     borrow failure, timeout messages etc.
        ///     Hooking this will allow provides messages to the user when they
        ///     happen.
        /// </summary>
        /// <param name="msgArgs">
        ///     Info about the callback. Contains the message
        ///     that can be provided to the user.
        /// </param>
        public static void DisplayLicenseMessageStatic(LicenseCbArgs msgArgs)
        {
            if (_impl != null)
            {
                _impl.FireDisplayLicenseMessage(msgArgs);
            }
            else
            {
                // Reached when a callback arrives while no checkout or refresh is in progress.
                global::Module1.AssertCondition(false);
            }
        }

        public virtual void SetFastRefresh([MarshalAs(UnmanagedType.U1)] bool fast)
        {
            global::Module1.rk(fast);
            // Keeps this instance reachable until the native call has returned.
            GC.KeepAlive(this);
        }

        public virtual unsafe string GetHostId()
        {
            string result =
                Marshal.PtrToStringAnsi(new IntPtr(global::Module1.plp_HostId(-2)));
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        ///     Borrow a license until the time specified. Apps can specific
        ///     to borrow license from a license server or the local
        ///     filesystem languages.
        /// </summary>
        /// <param name="borrowUntil">
        ///     Borrow the license until this time.
        ///     If this time is before current time, then
        ///     unexpiring license is sought.
        /// </param>
        /// <param name="licenseSource">Location of the license to borrow.</param>
        /// <returns>True if license borrowed else false.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool BorrowLicense(DateTime borrowUntil, LicenseSource licenseSource)
        {
            bool result;
            // The borrow time is formatted with the invariant culture so month abbreviations do
            // not vary with the user's locale, for example 05-Mar-2030:14:30.
            string borrowStr =
                borrowUntil.ToString("dd-MMM-yyyy:HH:mm", CultureInfo.InvariantCulture);

            string featureString = FeatureName;

            result = HasLicense(featureString, licenseSource.ToString(), borrowStr);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        ///     Release all the licenses that are held or borrowed.
        /// </summary>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool ReleaseLicense()
        {
            // A zero return from the native release means every held or borrowed license was
            // released.
            bool result = global::Module1.plp_ReleaseAll() == 0;
            GC.KeepAlive(this);
            return result;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool IsAcademicLicense()
        {
            // A nonzero option result means the license carries that option.
            int result = global::Module1.plp_IHaveOption(136) == 0
                ? 0
                : 1;
            bool result2 = result != 0;
            GC.KeepAlive(this);
            return result2;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool IsHomeUseLicense()
        {
            int result =
                global::Module1.plp_IHaveOption(358) == 0 ? 0 : 1;
            bool result2 = result != 0;
            GC.KeepAlive(this);
            return result2;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool IsSubscriptionLicense()
        {
            int result =
                global::Module1.plp_IHaveOption(363) == 0 ? 0 : 1;
            bool result2 = result != 0;
            GC.KeepAlive(this);
            return result2;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool HasBorrows()
        {
            bool result;
            string featureString = FeatureName;
            // Passes 0 as the second argument for the configured feature name.
            result = IsFeatureBorrowed(featureString, 0L);
            GC.KeepAlive(this);
            return result;
        }

        public virtual unsafe DateTime? GetIssueDate()
        {
            string issueDateStr =
                Marshal.PtrToStringAnsi(new IntPtr(global::Module1.plp_GetFeatureLineIssued()));
            DateTime issueDate;
            DateTime? result;
            // An issue date string that does not parse yields null rather than an exception.
            if (DateTime.TryParse(issueDateStr, out issueDate))
            {
                result = issueDate;
            }
            else
            {
                result = null;
            }

            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        ///     Gets the expiration date of the current fature.
        /// </summary>
        /// <returns>Expiration date or null if license does not expire.</returns>
        public virtual unsafe DateTime? GetExpirationDate()
        {
            // A zero from DoesExpire means the feature never expires, so null is returned without
            // reading the date string.
            if (global::Module1.plp_GetFeatureLineDoesExpire() == 0)
            {
                GC.KeepAlive(this);
                return null;
            }

            string expDateStr =
                Marshal.PtrToStringAnsi(new IntPtr(global::Module1.plp_GetFeatureLineExpDate()));
            DateTime expDate;
            DateTime? result;
            if (DateTime.TryParse(expDateStr, out expDate))
            {
                result = expDate;
            }
            else
            {
                // The feature is reported as expiring but its date string does not parse; null is
                // still returned to the caller.
                global::Module1.AssertCondition(false);
                result = null;
            }

            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        ///     Checks out or borrow a license from from the license server
        ///     path or license file.
        /// </summary>
        /// <param name="feature_name"></param>
        /// <param name="license_path"></param>
        /// <param name="borrow_str"></param>
        /// <returns></returns>
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe bool HasLicense(string feature_name,
            string license_path, string borrow_str)
        {
            // The variable assignment is built as "<LicenseFileEnv>=<license_path>" in UTF-16 for
            // _wputenv, so the native checkout reads the license location from the process
            // environment rather than from an argument. The buffer is freed after the checkout
            // returns.
            char* borrowEnv = (char*) Marshal.StringToHGlobalUni(string.Concat(
                LicenseFileEnv, "=", license_path)).ToPointer();
            sbyte* borrowUntil = (sbyte*) Marshal.StringToHGlobalAnsi(borrow_str).ToPointer();

            sbyte* feature_name_span = (sbyte*) Marshal
                .StringToHGlobalAnsi(feature_name)
                .ToPointer();
            global::Module1._wputenv(borrowEnv);

            sbyte* borrow_span;
            // A null or empty borrow string is passed as a null pointer, which makes the call a
            // plain checkout instead of a borrow.
            if (string.IsNullOrEmpty(borrow_str))
                borrow_span = null;
            else
                borrow_span = borrowUntil;
            sbyte* feature_span = feature_name_span;
            // _impl is set only for the duration of the native call so that
            // DisplayLicenseMessageStatic can route callbacks raised during checkout to this
            // instance's subscribers. It is cleared straight after, so callbacks arriving outside
            // a checkout or refresh find no instance.
            _impl = this;
            int result = global::Module1.ReleaseAndBorrowFeature(
                (sbyte*) feature_span, (sbyte*) borrow_span,
                1);

            _impl = null;
            // Feature line info is initialised after the checkout whether it succeeded or not, and
            // before the feature name buffer is freed, because it reads that buffer.
            global::Module1.plp_InitFeatureLineInfo((sbyte*) feature_span);
            Marshal.FreeHGlobal(new IntPtr(borrowEnv));
            Marshal.FreeHGlobal(new IntPtr(borrowUntil));
            Marshal.FreeHGlobal(new IntPtr(feature_name_span));
            GC.KeepAlive(this);
            // The native call returns zero on success, so zero maps to true.
            return (byte) (result == 0 ? 1 : 0) != 0;
        }

        /// <summary>
        ///     Checks out a license. If a borrow is active
        ///     then checks in the license.
        /// </summary>
        /// <param name="licenseSource">Location of the license to check out.</param>
        /// <returns>True if license checked out, else false.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool HasLicense(LicenseSource licenseSource)
        {
            bool result;
            string featureString = FeatureName;
            result = HasLicense(featureString, licenseSource.ToString(), null);
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        ///     Refreshes a borrowed license.
        /// </summary>
        /// <returns>True if borrow refreshed else false.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool RefreshLicense()
        {
            // As in HasLicense, the instance is published only while the native refresh runs so
            // its callbacks reach this instance's subscribers.
            _impl = this;
            // Unlike checkout and release, a nonzero native result here counts as success.
            int result = global::Module1.ComputeLicenseResult() == 0 ? 0 : 1;
            _impl = null;
            GC.KeepAlive(this);
            return result != 0;
        }

        /// <summary>
        ///     License callback for messages and errors
        /// </summary>
        public virtual event Valbeza.Delegate1<LicenseCbArgs> DisplayLicenseMessage
        {
            add
            {
                _displayLicenseMessage =
                    (Valbeza.Delegate1<LicenseCbArgs>) Delegate.Combine(
                        _displayLicenseMessage, value);
                GC.KeepAlive(this);
            }
            remove
            {
                _displayLicenseMessage =
                    (Valbeza.Delegate1<LicenseCbArgs>) Delegate.Remove(
                        _displayLicenseMessage, value);
                GC.KeepAlive(this);
            }
        }

        public virtual int UpdateApplicationVariant()
        {
            int result = global::Module1.InitializeLicensePlatform();
            GC.KeepAlive(this);
            return result;
        }

        private string BuildLicensePath(string host, uint port)
        {
            // Produces a "port@host" server path, for example 27000@licsrv.
            string result = port + "@" + host;
            GC.KeepAlive(this);
            return result;
        }


        private void FireDisplayLicenseMessage(LicenseCbArgs msgArgs)
        {
            // The null check covers the case where no subscriber is attached, since invoking a
            // null delegate would throw.
            if (_displayLicenseMessage != null)
            {
                _displayLicenseMessage(msgArgs);
            }

            GC.KeepAlive(this);
        }

        /// <summary>
        ///     Returns a borrowed license before its borrow period ends.
        /// </summary>
        /// <returns>True if the license was returned else false.</returns>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool ReturnLicense()
        {
            sbyte* feature_name_span = (sbyte*) Marshal.StringToHGlobalAnsi(FeatureName).ToPointer();
            // As in HasLicense, callbacks raised while the native return runs reach this
            // instance's subscribers.
            _impl = this;
            int result = global::Module1.plp_BorrowEarlyReturn(feature_name_span);
            _impl = null;
            Marshal.FreeHGlobal(new IntPtr(feature_name_span));
            GC.KeepAlive(this);
            return result == 0;
        }

        /// <summary>
        ///     Gets the date until which the feature is borrowed.
        /// </summary>
        /// <returns>The borrow's end, or null when the feature is not borrowed.</returns>
        public virtual DateTime? BorrowExpirationDate()
        {
            DateTime? result = null;
            ForEachBorrowedFeature(FeatureName, expiry =>
            {
                if (DateTime.TryParse(expiry, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date))
                {
                    result = date;
                }
            });
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        ///     Whether the feature is borrowed until after <paramref name="notBeforeUnixTime"/>
        ///     (seconds since 1970, UTC); 0 accepts any borrow.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private bool IsFeatureBorrowed(string featureName, long notBeforeUnixTime)
        {
            bool borrowed = false;
            var notBefore = DateTimeOffset.FromUnixTimeSeconds(notBeforeUnixTime).UtcDateTime;
            ForEachBorrowedFeature(featureName, expiry =>
            {
                borrowed |= notBeforeUnixTime == 0 ||
                    DateTime.TryParse(expiry, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal, out var date) && date > notBefore;
            });
            return borrowed;
        }

        /// <summary>
        ///     Calls <paramref name="onExpiry"/> with the borrow end of each borrowed feature of
        ///     this name, as the native client lists them.
        /// </summary>
        private static unsafe void ForEachBorrowedFeature(string featureName, Action<string> onExpiry)
        {
            sbyte* name;
            sbyte* expiry;
            for (int index = 0; global::Module1.plp_GetAllBorrowedFeatures(index, &name, &expiry) == 0; index++)
            {
                if (Marshal.PtrToStringAnsi(new IntPtr(name)) == featureName)
                {
                    onExpiry(Marshal.PtrToStringAnsi(new IntPtr(expiry)));
                }
            }
        }

        /// <summary>
        ///     Gets the service contract number (the serial number field) of the current feature
        ///     line, or null when there is none.
        /// </summary>
        public virtual unsafe string GetServiceContractNumber()
        {
            sbyte* feature_name_span = (sbyte*) Marshal.StringToHGlobalAnsi(FeatureName).ToPointer();
            sbyte*[] fields = new sbyte*[19];
            fixed (sbyte** f = fields)
            {
                global::Module1.plp_GetNewFeatureLineInfo(feature_name_span, f, f + 1, f + 2, f + 3, f + 4, f + 5,
                    f + 6, f + 7, f + 8, f + 9, f + 10, f + 11, f + 12, f + 13, f + 14, f + 15, f + 16, f + 17, f + 18);
            }
            Marshal.FreeHGlobal(new IntPtr(feature_name_span));
            string result = Marshal.PtrToStringAnsi(new IntPtr(fields[ServiceContractNumberField]));
            GC.KeepAlive(this);
            return result;
        }

        /// <summary>
        ///     This provider checks out the one feature that FeatureName names, not a feature of its
        ///     own for each release.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool IsUsingReleaseFeature()
        {
            return false;
        }

        /// <summary>
        ///     The key material is not in these sources: no key is given.
        /// </summary>
        public virtual byte[] GetEncryptionKey(EncryptorVersion encryptorVersion)
        {
            return null;
        }

        /// <summary>
        ///     The key material is not in these sources: no init vector is given.
        /// </summary>
        public virtual byte[] GetEncryptionInitVector(EncryptorVersion encryptorVersion)
        {
            return null;
        }

        /// <summary>
        ///     Position of the serial number among the fields that plp_GetNewFeatureLineInfo fills.
        /// </summary>
        private const int ServiceContractNumberField = 8;

        private static string GetFeatureName()
        {
            return FeatureName;
        }
    }
}
