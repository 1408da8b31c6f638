/*
 * Exposes the functionality key that an object is tied to.
 */
using Valbeza.FunctionalitiesLimitation;

namespace Valbeza.Wpf
{
    public interface IHasFunctionalityKey
    {
        EnumFunctionalityKey FunctionalityKey { get; }
    }
}
