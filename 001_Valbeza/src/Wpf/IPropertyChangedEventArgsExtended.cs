/*
 * Carries the old and new values of a changed property, both typed as object.
 */
namespace Valbeza.Wpf
{
    public interface IPropertyChangedEventArgsExtended
    {
        object OldValue {get;}

        object NewValue {get;}
    }
}
