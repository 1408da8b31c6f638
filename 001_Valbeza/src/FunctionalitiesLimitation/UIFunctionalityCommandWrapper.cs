/*
 * Wraps a routed command for UI elements, caching the functionality behavior and refreshing it
 * when the functionality service reports a license type change. Under full or trial behavior,
 * Execute runs the wrapped command against CommandTarget. Under freemium it instead raises the
 * command that shows the freemium about box for the locked element. CanExecute defers entirely to
 * the wrapped command, so a freemium command still looks enabled and clicking it shows the box.
 * CanExecuteChanged notifications pass through only while the locked element is visible or absent.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Valbeza.Services;
using Valbeza.Wpf;

namespace Valbeza.FunctionalitiesLimitation
{
    /// <summary>
    /// Class used to link a command with a functionality key. Used into classic UI handler.
    /// </summary>
    public class UIFunctionalityCommandWrapper : BaseFunctionalityCommandWrapper
    {
    #region Fields

        /// <summary>
        /// Cached behavior read by Execute. Only the constructors and UpdateFunctionalityBehaviour
        /// assign it.
        /// </summary>
        private EnumFunctionalityBehaviorKey _commandFunctionalityBehaviorKey;
    #endregion

    #region Events

        /// <summary>
        /// Occurs when the execution state of the nested command changes while the locked item is visible.
        /// </summary>
        public override event EventHandler CanExecuteChanged;

        /// <summary>
        /// Occurs when nested command got its FunctionalityBehavior changed.
        /// </summary>
        public event EventHandler<EventArgs> FunctionalityBehaviorChanged = (sender, args) => { };
    #endregion

    #region Constructor/Destructor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="nestedCommand">Command to embbed.</param>
        /// <param name="lockedUIItem">Argument to pass on to Execute method to
        /// Display FreemiumAboutBox. Used inside this class, passed on as
        /// CommandParameter item.</param>
        public UIFunctionalityCommandWrapper(RoutedUICommand nestedCommand, FrameworkElement lockedUIItem) : base(nestedCommand)
        {
            if (nestedCommand is RoutedUICommandWithFunctionalityKey)
            {
                // The service is subscribed to only when the command carries a key. Otherwise the
                // cached behavior stays at its enum default and is never refreshed.
                this._commandFunctionalityBehaviorKey = FunctionalityServiceWrapper.Instance.GetFunctionalityBehaviorKey(FunctionalityKey);
                // The service singleton keeps a reference to this wrapper through the handler for
                // as long as it stays subscribed.
                FunctionalityServiceWrapper.Instance.FunctionalityServiceLicenseTypeChanged += OnFunctionalityServiceWrapperPropertyChanged;
            }
            else
            {
                DebugTools.FailAssertion(nestedCommand.Name + " : " + nestedCommand.GetType().Name);
            }
            Initialize(lockedUIItem);
        }

        public UIFunctionalityCommandWrapper(UIFunctionalityCommandWrapper previousUIFunctionalityCommandWrapper, FrameworkElement lockedUIItem) : base(previousUIFunctionalityCommandWrapper)
        {
            // Copies the previous wrapper's cached behavior and target instead of querying the
            // service; the next license change refreshes the behavior.
            this._commandFunctionalityBehaviorKey = previousUIFunctionalityCommandWrapper.CommandFunctionalityBehaviorKey;
            this.CommandTarget = previousUIFunctionalityCommandWrapper.CommandTarget;
            // Unlike the first constructor, this one subscribes without checking the command type.
            FunctionalityServiceWrapper.Instance.FunctionalityServiceLicenseTypeChanged += OnFunctionalityServiceWrapperPropertyChanged;
            Initialize(lockedUIItem);
        }

        private void Initialize(FrameworkElement lockedUIItem)
        {
            this.LockedUIItem = lockedUIItem;
            // base.CanExecuteChanged forwards to the wrapped command, so this hooks the wrapped
            // command and re-raises through this class's own overriding event.
            base.CanExecuteChanged += OnBaseCanExecuteChanged;
        }

        private void OnBaseCanExecuteChanged(object sender, EventArgs eventArgs)
        {
            // A null locked item counts as visible, so notifications pass; a hidden element
            // suppresses them.
            if (this.LockedUIItem?.IsVisible ?? true)
            {
                // The sender passed on is the one the wrapped command's notification supplied, not
                // this wrapper.
                CanExecuteChanged?.Invoke(sender, eventArgs);
            }
        }
    #endregion

    #region Properties

        /// <summary>
        ///    Gets the functionality behavior key of the command.
        /// </summary>
        public override EnumFunctionalityBehaviorKey CommandFunctionalityBehaviorKey
        {
            get { return this._commandFunctionalityBehaviorKey; }
        }

        /// <summary>
        ///    Gets or sets the wrapped command command target.
        /// </summary>
        public IInputElement CommandTarget { private get; set; }
        private FrameworkElement LockedUIItem { get; set; }
    #endregion

    #region Methods

        public override void Execute(object parameter)
        {
            bool executed;
            // The executed flag is discarded here; use the two-argument overload to learn whether
            // the wrapped command ran.
            this.Execute(parameter, out executed);
        }

        public void Execute(object parameter, out bool executed)
        {
            executed = false;
            switch (this.CommandFunctionalityBehaviorKey)
            {
                case EnumFunctionalityBehaviorKey.FullBehavior:
                case EnumFunctionalityBehaviorKey.TrialBehavior:
                    // CanExecute is not consulted before running the wrapped command.
                    NestedCommand.Execute(parameter, this.CommandTarget);
                    executed = true;
                    break;
                case EnumFunctionalityBehaviorKey.FreemiumBehavior:
                    // The FrameworkElement constructor wraps the locked item as a position
                    // provider. executed stays false, which tells the caller the wrapped command
                    // did not run.
                    var commandParameter = new DisplayFreemiumAboutBoxCommandParameter(this.LockedUIItem, this.FunctionalityKey);
                    FunctionalitiesLimitationCommands.DisplayFreemiumAboutBox.Execute(commandParameter, null);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public override bool CanExecute(object parameter)
        {
            // Behavior is not considered, so a freemium command stays enabled and Execute shows
            // the about box instead.
            return this.NestedCommand.CanExecute(parameter, this.CommandTarget);
        }

        private void OnFunctionalityServiceWrapperPropertyChanged(object sender, EventArgs eventArgs)
        {
            UpdateFunctionalityBehaviour();
        }

        private void UpdateFunctionalityBehaviour()
        {
            // Keeps the old value so the event fires only on a real change, for example trial to
            // freemium; a license change that keeps the same behavior is silent.
            var previousFunctionalityBehaviour = CommandFunctionalityBehaviorKey;
            _commandFunctionalityBehaviorKey = FunctionalityServiceWrapper.Instance.GetFunctionalityBehaviorKey(this.FunctionalityKey);
            if (CommandFunctionalityBehaviorKey != previousFunctionalityBehaviour)
            {
                // Invoke needs no null check because the event starts with an empty handler.
                this.FunctionalityBehaviorChanged.Invoke(this, EventArgs.Empty);
            }
        }
    #endregion
    }
}
