/*
 * Gates a wrapped routed command on the current functionality behavior when it is triggered
 * through an input binding. CanExecute asks the functionality service each time instead of caching
 * the answer. It can use a key chosen from the command parameter, and it allows full and trial
 * behavior but refuses freemium. The target-taking overloads combine that gate with the wrapped
 * command's own CanExecute.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Valbeza.Services;
using Valbeza.Wpf;

namespace Valbeza.FunctionalitiesLimitation
{
    /// <summary>
    /// Class used to link a command with a functionality key. Used into input bindings  
    /// </summary>
    public class InputBindingFunctionalityCommandWrapper : BaseFunctionalityCommandWrapper
    {
        #region Constructor/Destructor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="nestedCommand">Command to embbed.</param>
        public InputBindingFunctionalityCommandWrapper(RoutedUICommand nestedCommand)
            : base(nestedCommand)
        {
        }
        #endregion

        #region Methods

        public override void Execute(object parameter)
        {
            // This overload does not check the behavior. It runs the wrapped command with a null
            // target, which WPF routes to the focused element.
            NestedCommand.Execute(parameter, null);
        }

        public bool CanExecute(object parameter, IInputElement commandTarget)
        {
            // The behavior is checked first; when it refuses, the wrapped command's CanExecute is
            // not called.
            return CanExecute(parameter) && this.NestedCommand.CanExecute(parameter, commandTarget);
        }

        public override bool CanExecute(object parameter)
        {
            var mode = CommandFunctionalityBehaviorKey;
            var commandWithParameter = this.NestedCommand as IHasFunctionalityKeyAccordingToParameter;
            if (commandWithParameter != null)
            {
                // When the wrapped command can pick a key from its parameter, that key's behavior
                // replaces the one for the wrapper's own key.
                mode = GetFunctionalityBehaviorAccordingParameter(parameter, commandWithParameter);
            }
            switch (mode)
            {
                case EnumFunctionalityBehaviorKey.FullBehavior:
                case EnumFunctionalityBehaviorKey.TrialBehavior:
                    return true;
                case EnumFunctionalityBehaviorKey.FreemiumBehavior:
                    return false;
                default:
                    // Any behavior value other than the three handled above throws instead of
                    // falling back to a default.
                    throw new ArgumentOutOfRangeException();
            }
        }

        public override EnumFunctionalityBehaviorKey CommandFunctionalityBehaviorKey
        {
            get
            {
                return FunctionalityServiceWrapper.Instance.GetFunctionalityBehaviorKey(this.FunctionalityKey);
            }
        }

        public void Execute(object parameter, IInputElement commandTarget)
        {
            // Execution happens only when both the behavior gate and the wrapped command allow it
            // for this target.
            if (this.CanExecute(parameter, commandTarget))
            {
                this.NestedCommand.Execute(parameter, commandTarget);
            }
        }

        private static EnumFunctionalityBehaviorKey GetFunctionalityBehaviorAccordingParameter(
            object parameter, IHasFunctionalityKeyAccordingToParameter commandWithParameter)
        {
            var functionalityKey = commandWithParameter.GetFunctionalityKeyAccordingParameter(parameter, false);
            return FunctionalityServiceWrapper.Instance.GetFunctionalityBehaviorKey(functionalityKey);
        }
        #endregion
    }
}
