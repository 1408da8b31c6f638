/*
 * Singleton front for FunctionalityService that also caches the application's license type and
 * maps each feature to a behavior level. At construction it copies the license manager's type and
 * subscribes to its LicenseTypeChanged event, so later changes flow through CurrentAppLicenseType.
 * That property's setter raises FunctionalityServiceLicenseTypeChanged to handlers stored in a
 * WeakMultiCastDelegate. GetFunctionalityBehaviorKey combines the enabled check, the
 * unsupported-license check and a Trial test to choose full, trial or freemium behavior.
 */
using Valbeza.FunctionalitiesLimitation;
using Valbeza.License;
using Valbeza.Wpf;
using System;

namespace Valbeza.Services
{
    public class FunctionalityServiceWrapper
    {
        private readonly FunctionalityService _funcService;

        private static FunctionalityServiceWrapper _instance;
        public static FunctionalityServiceWrapper Instance => _instance ?? (_instance = new FunctionalityServiceWrapper());

        private LicenseType _currentAppLicenseType;
        private readonly WeakMultiCastDelegate<EventHandler> _functionalityServiceLicenseTypeChanged = new WeakMultiCastDelegate<EventHandler>();

        private FunctionalityServiceWrapper()
        {
            _funcService = FunctionalityService.Instance;
            // With no license manager at construction there is no subscription, and the cached
            // type keeps its default value for the life of the singleton.
            if (LicenseManager.Instance != null)
            {
                // Assigning through the property also raises the change event, during
                // construction.
                CurrentAppLicenseType = LicenseManager.Instance.LicenseType;
                LicenseManager.Instance.LicenseTypeChanged += OnLicenseTypeChanged;
            }
        }

        public LicenseType CurrentAppLicenseType
        {
            get => _currentAppLicenseType;
            set
            {
                // The event fires on every assignment, even when the value is unchanged.
                _currentAppLicenseType = value;
                FireFunctionalityServiceLicenseTypeChanged(EventArgs.Empty);
            }
        }

        private void OnLicenseTypeChanged(object sender, EventArgs e)
        {
            // The handler reads the manager's current type rather than using the event arguments.
            CurrentAppLicenseType = LicenseManager.Instance.LicenseType;
        }

        /// <summary>
        /// Fires when license type changes
        /// </summary>
        public event EventHandler FunctionalityServiceLicenseTypeChanged
        {
            add => _functionalityServiceLicenseTypeChanged.Combine(value);

            remove => _functionalityServiceLicenseTypeChanged.Remove(value);
        }

        private void FireFunctionalityServiceLicenseTypeChanged(EventArgs args)
        {
            // Handlers are invoked through the WeakMultiCastDelegate, not a plain event field.
            _functionalityServiceLicenseTypeChanged?.Invoke(this, args);
        }

        /// <summary>
        /// Checks if the functionality should be enabled or not
        /// </summary>
        /// <param name="functionality"></param>
        public bool IsFunctionalityEnabled(EnumFunctionalityKey functionality)
        {
            return _funcService.IsFunctionalityEnabled(functionality);
        }

        /// <summary>
        /// Checks the functionality behavior type by the functionality key
        /// </summary>
        public EnumFunctionalityBehaviorKey GetFunctionalityBehaviorKey(EnumFunctionalityKey functionality)
        {
            // The enabled check reads LicenseManager directly, while the Trial test below uses the
            // cached CurrentAppLicenseType. Trace: enabled, with some unsupported types and a
            // Trial license, gives TrialBehavior; any other enabled case gives FullBehavior; a
            // disabled feature gives FreemiumBehavior.
            if (_funcService.IsFunctionalityEnabled(functionality))
            {
                if (_funcService.IsFunctionalityHasUnsupportedLicenseTypes(functionality))
                {
                    // when the current license type is Trial, the functionality should get a trial behavior.
                    if (CurrentAppLicenseType == LicenseType.Trial)
                    {
                        return EnumFunctionalityBehaviorKey.TrialBehavior;
                    }
                }
                return EnumFunctionalityBehaviorKey.FullBehavior;
            }

            return EnumFunctionalityBehaviorKey.FreemiumBehavior;
        }
    }
}
