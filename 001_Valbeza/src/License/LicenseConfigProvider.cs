/*
 * Stores and looks up license product codes in an XML file of LicenseConfig/LicenseCodes entries,
 * each pairing a HashCode with a ProductCode. The file-based SetProductCode and GetProductCode
 * load the document, hand it to overloads that work on an XDocument, and report any exception
 * through DebugTools instead of throwing. Every lookup goes through GetProductCodeElement, which
 * matches hashes with HashCodesEqual, so stored hashes that differ only in whitespace or letter
 * case count as the same. LicenseCbArgs is a separate read-only holder for a license message
 * passed to callbacks.
 */
namespace Valbeza.License
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Xml.Linq;
    using Microsoft.Win32;
    using LicenseCodesDict = System.Collections.Generic.Dictionary<string, string>;

    public class LicenseConfigProvider
    {
        public static string LicenseConfigFilePath => Path.Combine(UserSettingsProvider.CommonConfigFolderName, "License.config"); 

        #region License Config File I/O
        /// <summary>
        /// Reading and writing share these names, so changing one means entries in files already
        /// written are no longer found.
        /// </summary>
        private static class XmlNodeNames
        {
            public const string LicenseConfigElemName = "LicenseConfig";
            public const string LicenseCodesElemName = "LicenseCodes";
            public const string HashCodeElemName = "HashCode";
            public const string ProductCodeElemName = "ProductCode";
        }

        public static void SetProductCode(string hashCode, string productCode)
        {
            try
            {
                // A missing file gives null here, and the ref overload then builds a fresh
                // document with a LicenseConfig root, so the first call creates the file.
                XDocument configDoc = File.Exists(LicenseConfigFilePath) ? XDocument.Load(LicenseConfigFilePath) : null;

                SetProductCode(hashCode, productCode, ref configDoc);

                // Any load or save exception is reported through FailAssertion and swallowed, so
                // callers are not told the write failed.
                configDoc.Save(LicenseConfigFilePath);
            }
            catch (Exception ex)
            {
                DebugTools.FailAssertion(ex.Message);
            }
        }

        /// <summary>
        /// This function saves the specified productCode independent of whether or not one already exists.
        /// </summary>
        public static void SetProductCode(string hashCode, string productCode, ref XDocument configDoc)
        {
            if(configDoc == null)
            {
                configDoc = new XDocument(new XElement(XmlNodeNames.LicenseConfigElemName));
            }

            XElement licenseCodesElem;
            // licenseCodesElem comes back set whenever an entry with a matching HashCode exists,
            // even if it has no ProductCode child, which is how the second branch below is told
            // apart from the third.
            XElement productCodeElem = GetProductCodeElement(hashCode, configDoc, out licenseCodesElem);

            if (productCodeElem != null)
            {
                string tempProductCode = productCodeElem.Value;
                productCodeElem.Value = productCode;
                // The stored value is overwritten first; the assertion only flags that this hash
                // now maps to a different product code.
                DebugTools.DevAssert(tempProductCode == productCode, "ProductCode doesn't match: was {0}, now {1}", tempProductCode, productCode);
            }
            else if (licenseCodesElem != null)
            {
                // An entry with a matching HashCode but no ProductCode child gets one added, and
                // the malformed entry is reported.
                licenseCodesElem.SetElementValue(XmlNodeNames.ProductCodeElemName, productCode);
                DebugTools.FailAssertion("No ProductCode element");
            }
            else if (DebugTools.AssertNotNull(configDoc.Root).Passed)
            {
                licenseCodesElem = new XElement(XmlNodeNames.LicenseCodesElemName);
                // The hash is stored as given, not normalized; later lookups still match it
                // because HashCodesEqual ignores whitespace and case.
                licenseCodesElem.SetElementValue(XmlNodeNames.HashCodeElemName, hashCode);
                licenseCodesElem.SetElementValue(XmlNodeNames.ProductCodeElemName, productCode);
                configDoc.Root.Add(licenseCodesElem);
            }
        }

        /// <summary>
        /// Looks through the license config file for the specified HashCode.  If found, returns the ProductCode.  If the HashCode is not found it returns null.
        /// If more than one HashCode is supplied, it will return the product code for the first HashCode found.
        /// </summary>
        /// <param name="hashCodes">The hash codes to look up.</param>
        /// <returns>The matching product code, or null.</returns>
        public static string GetProductCode( IList<string> hashCodes)
        {
            if (!File.Exists(LicenseConfigFilePath))
            {
                return null;
            }

            try
            {
                return GetProductCode(hashCodes, XDocument.Load(LicenseConfigFilePath));
            }
            catch(Exception ex)
            {
                DebugTools.FailAssertion(ex.Message);
                // Load or parse failures are reported and treated the same as a hash that was not
                // found.
                return null;
            }
        }

        public static string GetProductCode(IList<string> hashCodes, XDocument configDoc)
        {
            if( DebugTools.DevAssert(hashCodes.IsNotEmpty(), "hashCode is null or empty").Failed || 
                DebugTools.AssertNotNull(configDoc, "configDoc is null").Failed)
            {
                return null;
            }

            // Keyed by product code, with the first hash that produced it as the value, so Count
            // is the number of distinct product codes found. Example: hashes "a" and "b" both
            // mapping to "P1" give {P1: a}, and the result is "P1".
            var licenseCodesDict = new LicenseCodesDict();

            // iterate over all the hash codes to find their corresponding product code
            // aggregate them into the same product codeif multiple hash codes are supplied.
            foreach (string hash in hashCodes)
            {
                XElement licenseCodesElem;
                XElement productCodeElem = GetProductCodeElement(hash, configDoc, out licenseCodesElem);

                if (productCodeElem != null)
                {
                    string productCode = productCodeElem.Value;
                    if (DebugTools.AssertNotNull(productCode, "productCodeElem.Value is null for '{0}'", hash).Passed)
                    {
                        // Skipping a product code that is already a key keeps Add from throwing
                        // when several hashes share one code.
                        if (!licenseCodesDict.ContainsKey(productCode))
                        {
                            licenseCodesDict.Add(productCodeElem.Value, hash);
                        }
                    }
                }
            }

            // more than one entry means the hash codes resolved to different product codes
            DebugTools.DevAssert(licenseCodesDict.Count < 2);

            // With no match for any hash this returns null; with conflicting matches the assertion
            // above fires and the first key is still returned.
            return licenseCodesDict.IsNullOrEmpty() ? null : licenseCodesDict.Keys.First();
        }

        private static XElement GetProductCodeElement(string hashCode, XDocument configDoc, out XElement matchingCodesElem)
        {
            // Set before the checks so every early return leaves the out parameter null.
            matchingCodesElem = null;
            if (DebugTools.AssertNotNull(configDoc, "configDoc is null").Failed ||
                DebugTools.AssertNotNull(configDoc.Root, "root is null").Failed)
            {
                return null;
            }

            Func<XElement, bool> codesPredicate = codeElem =>
            {
                XElement hashCodeElem = codeElem.Element(XmlNodeNames.HashCodeElemName);
                // LicenseCodes entries without a HashCode child are skipped instead of failing the
                // search.
                if (hashCodeElem == null)
                {
                    return false;
                }

                return HashCodesEqual(hashCode, hashCodeElem.Value);
            };
            // Only direct children of the root are searched, and if the file holds duplicate
            // hashes the first matching entry wins.
            matchingCodesElem = configDoc.Root.Elements(XmlNodeNames.LicenseCodesElemName).FirstOrDefault(codesPredicate);
            return matchingCodesElem?.Element(XmlNodeNames.ProductCodeElemName);
        }

        public static bool HashCodesEqual(string first, string second)
        {
            // A null argument is reported and treated as no match rather than thrown.
            if ( DebugTools.AssertNotNull(first, "first is null").Failed ||
                DebugTools.AssertNotNull(second, "second is null").Failed)
            {
                return false;
            }

            // \s removes every whitespace character, inner ones included. Example: "ab 12" and
            // "AB12" both become "ab12"/"AB12" and compare equal under the invariant
            // case-insensitive comparison.
            Func<string, string> normalize = input => Regex.Replace(input, @"\s", string.Empty);
            return normalize(first).Equals(normalize(second), StringComparison.InvariantCultureIgnoreCase);
        }
        #endregion
    }

    /// <summary>
    /// Values are fixed in the constructor and exposed only through getters; LicenseIsValid may be
    /// null.
    /// </summary>
    public class LicenseCbArgs
    {
        public LicenseCbArgs(LicenseMessageName messageName, string message, bool? licenseIsValid)
        {
            _messageName = messageName;
            _message = message;
            _licenseIsValid = licenseIsValid;
        }

        public string Message => _message;
        public bool? LicenseIsValid => _licenseIsValid;
        public LicenseMessageName MessageName => _messageName;

        private readonly string _message;
        private readonly bool? _licenseIsValid;
        private readonly LicenseMessageName _messageName;
    }
}
