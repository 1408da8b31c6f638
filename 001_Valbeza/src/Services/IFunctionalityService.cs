/*
 * Answers, for a functionality key, whether it is enabled and whether it has unsupported license
 * types.
 */
using Valbeza.FunctionalitiesLimitation;

namespace Valbeza.Services
{
    public interface IFunctionalityService
    {
        bool IsFunctionalityEnabled(EnumFunctionalityKey functionality);

        bool IsFunctionalityHasUnsupportedLicenseTypes(EnumFunctionalityKey functionality);
    }
}
