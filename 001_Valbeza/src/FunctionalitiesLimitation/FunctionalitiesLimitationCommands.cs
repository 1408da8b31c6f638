using System.Windows.Input;

namespace Valbeza.FunctionalitiesLimitation
{
    /// <summary>
    /// Wrap all commands of Functionality limitation.
    /// </summary>
    public static class FunctionalitiesLimitationCommands
    {
        #region Constants

        /// <summary>
        /// Type of this class. We need it to make pretty instanciation of <see cref="RoutedUICommand"/>.
        /// </summary>
        private static readonly System.Type _typeOfThis = typeof(FunctionalitiesLimitationCommands);
        #endregion

        #region Fields
        /// <summary>
        /// Gets Display FreemiumAboutBox value.
        /// </summary>
        public static readonly RoutedUICommand DisplayFreemiumAboutBox =
            new RoutedUICommand("Display Freemium About Box", "DisplayFreemiumAboutBox", _typeOfThis);
        #endregion
    }

    /// <summary>
    /// Wrap available parameters given to FunctionalitiesLimitationUIManager's Execute method.
    /// </summary>
    public struct DisplayFreemiumAboutBoxCommandParameter
    {
        #region Fields
        /// <summary>
        /// Property linked to LockedItem value. Corresponds to item being locked.
        /// </summary>
        public readonly IPositionProvider LockedItem;

        /// <summary>
        /// Property linked to FunctionalityKey value. Corresponds to functionality being locked.
        /// </summary>
        public readonly EnumFunctionalityKey FunctionalityKey;

        #endregion

        #region Constructors
        /// <summary>
        /// Constructor used when a position provider is provided.
        /// </summary>
        /// <param name="lockedItem">Item being locked.</param>
        /// <param name="functionalityKey">Functionality key limiting the use
        /// of the item.</param>
        public DisplayFreemiumAboutBoxCommandParameter(
            IPositionProvider lockedItem,
            EnumFunctionalityKey functionalityKey)
        {
            // Accepts any IPositionProvider, so the about box handler deals only with position,
            // size and visibility, not with WPF element types.
            LockedItem = lockedItem;
            FunctionalityKey = functionalityKey;
        }

        /// <summary>
        /// Constructor used when a FrameworkElement is provided.
        /// </summary>
        /// <param name="lockedItem">Item being locked.</param>
        /// <param name="functionalityKey">Functionality key limiting the use
        /// of the item.</param>
        public DisplayFreemiumAboutBoxCommandParameter(
            System.Windows.FrameworkElement lockedItem,
            EnumFunctionalityKey functionalityKey)
        {
            // Wraps the element so both constructors give the handler the same IPositionProvider
            // view. A default-constructed struct has a null LockedItem and the default key.
            LockedItem = new FrameworkElementPositionWrapper(lockedItem);
            FunctionalityKey = functionalityKey;
        }

        #endregion
    }
}
