namespace Valbeza.Core
{
    using System.Windows;

    /// <summary>
    ///     A Control that has a <see cref="ICurrentTextFormatProperty.CurrentTextFormat" />,
    ///     can apply newly created text formats and allows undo/redo
    ///     text formats
    /// </summary>
    public interface ITextFormatOwner : ICurrentTextFormatProperty, ITextFormatCreation
    {
        /// <summary>
        /// Sets value of the given text format property.
        /// If isUndoRedo is true, the property change must be created without affecting UndoRedoController.
        /// </summary>
        /// <param name="property">The property.</param>
        /// <param name="value">The value.</param>
        /// <param name="isUndoRedo">if set to <c>true</c> [is undo redo].</param>
        void SetTextFormatPropertyValue(DependencyProperty property, object value, bool isUndoRedo);
    }
}
