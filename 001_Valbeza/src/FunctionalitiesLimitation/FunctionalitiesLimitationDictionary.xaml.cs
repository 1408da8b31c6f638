/*
 * Looks up the parent functionality of a key in one resource dictionary instance, built from its
 * XAML when the class is first used.
 */
namespace Valbeza.FunctionalitiesLimitation
{
    /// <summary>
    /// This dictionary contain all relations between functionalities.
    /// </summary>
    public partial class FunctionalitiesLimitationDictionary
    {
        /// <summary>
        /// Every static lookup reads this single instance, so the XAML for static queries is loaded
        /// once.
        /// </summary>
        private static readonly FunctionalitiesLimitationDictionary _default = new FunctionalitiesLimitationDictionary();

        public FunctionalitiesLimitationDictionary()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Returns the functionality key of parent.
        /// </summary>
        /// <param name="functionalityKey">Functionality key.</param>
        /// <returns>Functionality key of parent.</returns>
        public static EnumFunctionalityKey GetParentFunctionalityKey(EnumFunctionalityKey functionalityKey)
        {
            // This is the default result: a key whose item has no parent, or a key not in the
            // dictionary, maps to GlobalCategory.
            EnumFunctionalityKey keyKeyInit = EnumFunctionalityKey.GlobalCategory;
            FunctionalityItem functionalityItem = (_default[functionalityKey] as FunctionalityItem);
            if (functionalityItem != null)
            {
                if (functionalityItem.Parent != null)
                {
                    keyKeyInit = functionalityItem.Parent.FunctionalityKey;
                }
            }
            else
            {
                // A missing key, or a value that is not a FunctionalityItem, is only asserted. The
                // caller still gets GlobalCategory, the same result as a top-level item.
                DebugTools.DevAssert(false, "FunctionalityItem corresponding the functionality key given was not found in dictionary.");
            }
            return keyKeyInit;
        }
    }
}
