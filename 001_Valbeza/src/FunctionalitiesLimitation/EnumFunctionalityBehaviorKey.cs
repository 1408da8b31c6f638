/*
 * Enumerates three functionality behaviors, each given an explicit integer value from 0 to 2.
 */
namespace Valbeza.FunctionalitiesLimitation;

public enum EnumFunctionalityBehaviorKey
{
    FullBehavior = 0,
    TrialBehavior = 1,
    FreemiumBehavior = 2,
}
