namespace Valbeza.Core
{
    using System.Windows;
    using System.Windows.Documents;

    /// <summary>
    ///     Defines the behavior for creating new <see cref="TextFormat" /> for the control.
    /// </summary>
    public interface ITextFormatCreation
    {
        /// <summary>
        ///     Applies the text format property's value to the control.
        /// </summary>
        /// <param name="property">The property.</param>
        /// <param name="value">The value.</param>
        /// <param name="block">The block.</param>
        void ApplyTextFormatPropertyValueToControl(DependencyProperty property, object value, Block block = null);
    }
}
