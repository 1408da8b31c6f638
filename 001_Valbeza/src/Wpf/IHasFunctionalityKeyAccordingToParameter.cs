/*
 * Picks a functionality key from a parameter, and a flag controls whether an assertion fails when
 * no key is found.
 */
using Valbeza.FunctionalitiesLimitation;

namespace Valbeza.Wpf
{
    public interface IHasFunctionalityKeyAccordingToParameter
    {
        EnumFunctionalityKey GetFunctionalityKeyAccordingParameter(object parameter, bool failAssertionIfNotFound = true);
    }
}
