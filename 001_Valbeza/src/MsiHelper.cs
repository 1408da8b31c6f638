/*
 * Wraps two Windows Installer calls from msi.dll: listing the products installed under an upgrade
 * code, and reading one property of an installed product. GUIDs are passed in braced "B" form.
 * Failures come back as a shorter list or a null string instead of exceptions.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;


namespace Valbeza
{
    /// <summary>
    /// Partial port of Windows Installer API wrapper classes from WindowsInstaller2.cpp.  Where possible, public symbol names retain the native
    /// printf() style naming, i.e., .NET method and enum names are upper-case, while parameter names are lower
    /// </summary>
    public static class MsiHelper
    {
        /// <summary>
        /// An upgrade code groups the related products; pass it to EnumRelatedProducts to find the
        /// product codes installed under it.
        /// </summary>
        public static readonly Guid MathcadConverterUpgradeCode = new Guid("{B9AAFA82-4943-43DE-96F9-E764492972A5}");
        public static readonly Guid Mathcad15UpgradeCode = new Guid("{9848B3F8-BB46-4678-A786-DB06BB6C637E}");
        public static readonly Guid MathcadPrimeUpgradeCode = new Guid("{4C14DAE9-CB4C-4fbf-B892-FBCC8B3709C5}");

        /// <summary>
        /// Product Code for Mathcad Prime 12.0.0.1
        /// </summary>
        public static readonly Guid ProductCodeMathcadPrime12_0_0_1 = new Guid("{642D8DAA-571F-4BE8-90DC-5FDC64071023}");

        /// <summary>
        /// Product code for current release
        /// </summary>
        public static readonly Guid MathcadCurrentReleaseProductCode = ProductCodeMathcadPrime12_0_0_1;

        #region Windows Installer P/Invoke calls
        /// <summary>
        /// These are Win32 status codes returned by the msi calls; 234 means the output buffer was
        /// too small.
        /// </summary>
        private const int ERROR_SUCCESS = 0, ERROR_MORE_DATA = 234;

        [DllImport("msi.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern uint MsiEnumRelatedProducts(string lpUpgradeCode, uint dwReserved, uint iProductIndex, [Out] StringBuilder lpProductBuf);

        [DllImport("msi.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern uint MsiGetProductInfo(string szProduct, string szProperty, [Out] StringBuilder lpValueBuf, ref int pcchValueBuf);
        #endregion

        #region Utility
        private static string GuidToString(Guid guid)
        {
            return guid.ToString("B");
        }

        public static IList<Guid> EnumRelatedProducts(Guid upgradeCode)
        {
            List<Guid> relatedProducts = new List<Guid>();
            uint idx = 0;
            // 39 characters holds a 38-character braced GUID plus the terminating null.
            StringBuilder guidBuf = new StringBuilder(39);

            // idx++ sends the current index before incrementing, so enumeration starts at 0. The
            // loop ends at the first non-success return. Example: with two related products, calls
            // use indexes 0, 1 and 2, and the list holds two GUIDs.
            while (ERROR_SUCCESS == MsiEnumRelatedProducts(GuidToString(upgradeCode), 0, idx++, guidBuf))
            {
                relatedProducts.Add(new Guid(guidBuf.ToString()));
            }

            return relatedProducts;
        }

        public static string GetProductInfo(Guid productCode, InstallProperty property)
        {
            string szProductCode = GuidToString(productCode), szProperty = property.ToString();
            // bufLen goes in and out. It passes the buffer capacity in, and on ERROR_MORE_DATA it
            // comes back holding the value's length without the terminating null.
            int bufLen = 512;
            StringBuilder sb = new StringBuilder(bufLen);
            uint rval = MsiGetProductInfo(szProductCode, szProperty, sb, ref bufLen);

            if (ERROR_MORE_DATA == rval)
            {
                // One is added for the null terminator. Example: a 600-character value returns
                // bufLen 600, so the retry uses capacity 601.
                if (++bufLen < sb.MaxCapacity)
                {
                    sb.Capacity = bufLen;
                    rval = MsiGetProductInfo(szProductCode, szProperty, sb, ref bufLen);
                }
            }

            // Null stands for any failure, including an unknown product, an unknown property or a
            // failed retry.
            return ERROR_SUCCESS == rval ? sb.ToString() : null;
        }

        public enum InstallProperty
        {
            VersionString,
            ProductName,
            InstallDate
        }
        #endregion
    }
}
