/*
 * Hooks WPF Undo and Redo commands to the shared CommandBuffer, running its Undo or Redo on
 * Executed. CanExecute is false when the buffer cannot act, or when an element from the event's
 * original source up to the handling element has BlockUndoRedo set to true. The Preview variants
 * also mark the query handled, stopping further routing.
 */
using System.Windows;
using System.Windows.Input;
using Valbeza.Undo;

namespace Valbeza.Wpf
{
	public static class UndoRedoHelper
	{
		public static void CanExecuteUndoCommand(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = CanUndo(sender, e);
		}

		public static void CanExecuteUndoCommandPreview(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = CanUndo(sender, e);
			e.Handled = true;
		}

		public static void HandleUndoCommand(object sender, ExecutedRoutedEventArgs e)
		{
			CommandBuffer.Undo();
			e.Handled = true;
		}

		public static void CanExecuteRedoCommand(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = CanRedo(sender, e);
		}

		public static void CanExecuteRedoCommandPreview(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = CanRedo(sender, e);
			e.Handled = true;
		}

		public static void HandleRedoCommand(object sender, ExecutedRoutedEventArgs e)
		{
			CommandBuffer.Redo();
			e.Handled = true;
		}

		/// <summary>
		/// Starts at the OriginalSource, which is itself included, and walks up to the sender. It
		/// yields null if the source is not a DependencyObject.
		/// </summary>
		private static ICanBlockUndoRedo? TryFindICanBlockUndoRedoAncestorUntilAncestorIsReached(object topParent, RoutedEventArgs args)
		{
			var dependencyObject = args.OriginalSource as DependencyObject;
			if (dependencyObject == null)
				return null;
			return WpfUtils.TryFindAncestorIncludingSelfUntilGivenAncestorIsReached<ICanBlockUndoRedo>(dependencyObject, topParent as DependencyObject, false);
		}

		private static bool CanUndo(object sender, RoutedEventArgs e)
		{
			if (!CommandBuffer.CanUndo)
				return false;

			// Undo stays enabled when no blocker is found or when the blocker's flag is false.
			// Only an explicit true blocks it.
			return TryFindICanBlockUndoRedoAncestorUntilAncestorIsReached(sender, e)?.BlockUndoRedo != true;
		}

		private static bool CanRedo(object sender, RoutedEventArgs e)
		{
			if (!CommandBuffer.CanRedo)
				return false;

			return TryFindICanBlockUndoRedoAncestorUntilAncestorIsReached(sender, e)?.BlockUndoRedo != true;
		}
	}
}
