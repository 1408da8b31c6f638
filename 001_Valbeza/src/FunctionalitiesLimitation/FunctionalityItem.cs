using Valbeza.License;

namespace Valbeza.FunctionalitiesLimitation
{
    /// <summary>
    /// One node of the functionality tree, declared in XAML. A null Parent makes
    /// GetParentFunctionalityKey answer GlobalCategory for this key.
    /// </summary>
    public class FunctionalityItem
    {
    #region Properties
        /// <summary>
        /// Gets or sets the Functionality Key
        /// </summary>
        public EnumFunctionalityKey FunctionalityKey { get; set; }

        /// <summary>
        /// Gets or sets the Parent Functionality
        /// </summary>
        public FunctionalityItem Parent { get; set; }

        /// <summary>
        /// Gets or sets the Relation Between Functionality and his parent
        /// </summary>
        public EnumFunctionalityRelationType FunctionalityRelationType { get; set; }

        /// <summary>
        /// Gets or sets the License Type Bit Flags
        /// </summary>
        public LicenseTypeBitFlags UnsupportedLicenseTypes { get; set; }
    #endregion
    }
}
