using System;
using System.Collections.Generic;
using System.Linq;
using Valbeza.Undo;

namespace Valbeza
{
    public class ActionItem:CommandEventArgs
    {
        public ActionItem(CommandEventArgs commandEventArgs) : base(commandEventArgs.Command, commandEventArgs.ActionType)
        {
            
        }
        public ActionItem(IUndoableCommand command, ActionTypeEnum actionType) : base(command, actionType)
        {
            
        }
        
    }

    /// <summary>
    /// Tracks the commands that the command buffers are currently running, innermost on top, so
    /// code can ask whether it runs inside an undo or redo. All state lives in one shared instance.
    /// </summary>
    public class EnvironmentScope
    {
        #region Public

        /// <summary>
        /// Checks every nested command, not only the innermost one. A plain command started from
        /// within an undo still counts as inside undo. An empty stack gives false.
        /// </summary>
        public bool Contains(DelegateFunction1<bool, ActionItem> predicate)
        {
            foreach (ActionItem item in _actionItemsStack)
            {
                if (predicate(item))
                    return true;
            }

            return false;
        }

        private static EnvironmentScope _currentInstance = new EnvironmentScope();

        public static bool IsCurrentlyInsideUndo
        { get { return _currentInstance.Contains(item => CommandEventArgs.ActionTypeEnum.Undo == item.ActionType); } }
        public static bool IsCurrentlyInsideRedo
        { get { return _currentInstance.Contains(item => CommandEventArgs.ActionTypeEnum.Redo == item.ActionType); } }
        public static bool IsCurrentlyInsideUndoOrRedo
        { get { return _currentInstance.Contains(item => CommandEventArgs.ActionTypeEnum.Redo == item.ActionType || CommandEventArgs.ActionTypeEnum.Undo == item.ActionType); } }

        #endregion Public

        private EnvironmentScope()
        {
            _actionItemsStack = new Stack<ActionItem>();
        }
        public static void RegisterWithCommandBuffer(CommandBuffer commandBuffer)
        {
            // Every registered buffer pushes onto the same stack. Registering one buffer twice
            // would push each command twice.
            commandBuffer.BeforeCommand += _currentInstance.HandleBeforeCommand;
            commandBuffer.AfterCommand += _currentInstance.HandleAfterCommand;
        }

        public static void UnregisterWithCommandBuffer(CommandBuffer commandBuffer)
        {
            commandBuffer.BeforeCommand -= _currentInstance.HandleBeforeCommand;
            commandBuffer.AfterCommand -= _currentInstance.HandleAfterCommand;

            // Once unhandled, an AfterCommand may never arrive for commands already pushed, so
            // prune them here.
            _currentInstance.ClearStaleCommands();
        }

        /// <summary>
        /// Remove any stale items from the stack.
        /// Stale items can occur if the commandBuffer does not give us a chance to unwind our stack,
        /// e.g. we see BeforeCommand(command1), BeforeCommand(command2), AfterCommand(command2) and then
        /// the AfterCommand(command1) event never occurs.
        /// We do this by dumping the stack to a list and removing any items whose command is no longer alive.
        /// If that yields a change then the list is reversed and the stack is recreated.
        /// </summary>
        private void ClearStaleCommands()
        {
            List<ActionItem> list = _actionItemsStack.ToList();
            int count = list.RemoveAll(item => {
                return !item.IsCommandAlive;               
            });
            if (count > 0)
            {
                // ToList yields the top item first, and the Stack constructor pushes in list
                // order. Reversing puts the original top back on top.
                list.Reverse();
                _actionItemsStack = new Stack<ActionItem>(list);
                DebugTools.DevAssert(false);
            }
        }

        private void HandleBeforeCommand(object sender, CommandEventArgs e)
        {
            _actionItemsStack.Push(new ActionItem(e));
        }

        private void HandleAfterCommand(object sender, CommandEventArgs e)
        {
            // Before and After events must nest strictly. Peek and Pop throw
            // InvalidOperationException on an empty stack.
            DebugTools.DevAssert(ReferenceEquals(_actionItemsStack.Peek().Command, e.Command));
            _actionItemsStack.Pop();
        }

        private Stack<ActionItem> _actionItemsStack;
    }
}
