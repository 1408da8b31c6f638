namespace Valbeza.Core
{
    using System.ComponentModel;

    /// <summary>
    /// Interface for help settings.
    /// </summary>
    public interface IHelpSettings : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets a value indicating whether the toolbar version of the Documentation should be available or not
        /// </summary>
        bool DocOptionsEnabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the current help path is the default one
        /// </summary>
        bool IsHelpDefault { get; set; }

        /// <summary>
        /// Gets or sets the help path
        /// </summary>
        string HelpPath { get; set; }
    }
}
