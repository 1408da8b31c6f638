/*
 * Abstract base for commands that wrap a routed UI command and tie it to a functionality key. The
 * key comes from the wrapped command when that command carries one, or is copied from another
 * wrapper. Subclasses decide how the functionality behavior affects execution. CanExecuteChanged
 * subscriptions are forwarded to the wrapped command.
 */
using System;
using System.Windows.Input;
using Valbeza.License;
using Valbeza.Services;
using Valbeza.Wpf;

namespace Valbeza.FunctionalitiesLimitation
{
    /// <summary>
    /// Class used to link a command with a functionality key.
    /// </summary>
    public abstract class BaseFunctionalityCommandWrapper : ICommand
    {
        #region Constructor/Destructor
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="nestedCommand">Command to embbed.</param>
        protected BaseFunctionalityCommandWrapper(RoutedUICommand nestedCommand)
        {
            NestedCommand = nestedCommand;
            // Any other command type leaves FunctionalityKey at its enum default and only raises a
            // debug assertion; construction still completes.
            var commandWithFunctionalityKey = nestedCommand as RoutedUICommandWithFunctionalityKey;
            if (commandWithFunctionalityKey != null)
            {
                FunctionalityKey = commandWithFunctionalityKey.FunctionalityKey;
            }
            else
            {
                DebugTools.FailAssertion(string.Format(
                    "{0} Nested command is not of RoutedUICommandWithFunctionalityKey type, perhaps it wasn't changed yet.",
                    nestedCommand));
            }
        }

        protected BaseFunctionalityCommandWrapper(
            BaseFunctionalityCommandWrapper previousBaseFunctionalityCommandWrapper)
        {
            // The key is copied rather than read again, so the wrapped command's type is not
            // checked on this path.
            NestedCommand = previousBaseFunctionalityCommandWrapper.NestedCommand;
            FunctionalityKey = previousBaseFunctionalityCommandWrapper.FunctionalityKey;
        }
        #endregion

        #region Properties

        public abstract EnumFunctionalityBehaviorKey CommandFunctionalityBehaviorKey { get; }
        protected RoutedUICommand NestedCommand { get; private set; }
        protected EnumFunctionalityKey FunctionalityKey { get; private set; }
        #endregion

        #region Methods

        public abstract void Execute(object parameter);

        public abstract bool CanExecute(object parameter);
        #endregion

        #region Event

        /// <summary>
        /// For a RoutedCommand these handlers go to CommandManager.RequerySuggested, which holds
        /// only weak references. Subscribers must keep their handler alive and remove the same
        /// instance.
        /// </summary>
        public virtual event EventHandler CanExecuteChanged
        {
            add
            {
                NestedCommand.CanExecuteChanged += value;
            }
            remove
            {
                NestedCommand.CanExecuteChanged -= value;
            }
        }
        #endregion
    }
}
