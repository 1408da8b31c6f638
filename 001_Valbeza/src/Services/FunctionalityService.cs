/*
 * Singleton that decides whether a feature is available under the current license. It parses the
 * license type into bit flags and tests them against the feature's unsupported-license mask from
 * the limitation dictionary. Both queries return true when no FunctionalityItem is found for the
 * key, and IsFunctionalityEnabled also returns true when there is no license manager.
 */
using Valbeza.FunctionalitiesLimitation;
using Valbeza.License;

namespace Valbeza.Services
{
    public class FunctionalityService : IFunctionalityService
    {
        private readonly FunctionalitiesLimitationDictionary _functionalitiesLimitationDictionary;
        private static FunctionalityService _instance;
        /// <summary>
        /// Created on first access.
        /// </summary>
        public static FunctionalityService Instance => _instance ?? (_instance = new FunctionalityService());

        private FunctionalityService()
        {
            _functionalitiesLimitationDictionary = new FunctionalitiesLimitationDictionary();
        }

        public bool IsFunctionalityEnabled(EnumFunctionalityKey functionality)
        {
            // The "as" cast yields null when the entry is not a FunctionalityItem, which the
            // assertion below treats as missing.
            var functionalityObj = _functionalitiesLimitationDictionary[functionality] as FunctionalityItem;
            if (DebugTools.AssertNotNull(functionalityObj, $"FunctionalityItem with the {functionality} key was not found in the Functionality Dictionary.") == AssertionE.Failed)
            {
                return true; // failsafe
            }

            if (LicenseManager.Instance == null)
            {
                return true;
            }

            // if all raised bits are down in the current license type, then the functionality is enabled.
            EnumHelper.TryParse<LicenseTypeBitFlags>(LicenseManager.Instance.LicenseType, out var licenceTypeBitFlags);
            // Example: license flags 0b010 against an unsupported mask of 0b110 give 0b010, which
            // is non-zero, so the feature is disabled; against a mask of 0b100 they give 0, so it
            // is enabled.
            return (licenceTypeBitFlags & functionalityObj.UnsupportedLicenseTypes) == 0;
        }

        public bool IsFunctionalityHasUnsupportedLicenseTypes(EnumFunctionalityKey functionality)
        {
            var functionalityObj = _functionalitiesLimitationDictionary[functionality] as FunctionalityItem;
            if (DebugTools.AssertNotNull(functionalityObj, $"FunctionalityItem with the {functionality} key was not found in the Functionality Dictionary.") == AssertionE.Failed)
            {
                return true; // failsafe
            }

            // True when at least one license type is marked unsupported for this feature.
            return functionalityObj.UnsupportedLicenseTypes != LicenseTypeBitFlags.None;
        }
    }
}
