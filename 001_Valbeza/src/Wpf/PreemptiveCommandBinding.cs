using System.Windows;
using System.Windows.Input;

namespace Valbeza.Wpf;



///<summary>
///  A PreemptiveCommandBinding is identical to a <see cref="CommandBinding"/>, save that it
///  provides the ability to ensure that when a command is bound in this manner, and a relevant
///  key is pressed (Ctrl-C for the Copy command, for example), the associated command will execute
///  regardless of whether there is an executable command target. If the command cannot be
///  directly applied to an element, we 'swallow' the key strokes, preventing them from going
///  through to default handlers, which in some cases (particularly when embedded within
///  another host control) could result in undesired behavior.
///</summary>
public class PreemptiveCommandBinding
{
    // This method is necessary to ensure that our CommandBinding raises PreviewCanExecute
    // even for a command invoked by a key gesture, which by default occurs only when the
    // command invocation has not been marked as handled:
    // https://msdn.microsoft.com/en-us/library/system.windows.input.commandbinding.previewcanexecute(v=vs.110).aspx#Remarks
    private static void EmptyEventHandler(object sender, EventArgs e) {}

    private readonly UIElement _element;
    private readonly bool _bindingMarksEventAsHandled;
    private readonly CommandBinding _binding;

    private readonly CanExecuteRoutedEventHandler _canExecuteWrapper;
    private readonly ExecutedRoutedEventHandler _executedWrapper;

    /// <summary>
    /// With bindingMarksEventAsHandled a real CommandBinding is built. Otherwise only
    /// command-filtered preview handlers are kept, and the element's own bindings are left alone.
    /// </summary>
    internal PreemptiveCommandBinding(UIElement element, ICommand command,
        ExecutedRoutedEventHandler previewExecuted, CanExecuteRoutedEventHandler previewCanExecute,
        bool bindingMarksEventAsHandled)
    {
        _element = element;
        _bindingMarksEventAsHandled = bindingMarksEventAsHandled;

        if (_bindingMarksEventAsHandled) {
            _binding = new CommandBinding(command, EmptyEventHandler);
            if (previewCanExecute != null) {
                // The handler is hooked to both the bubbling and tunnelling query, so it can run
                // twice for one query unless it marks the query handled.
                _binding.CanExecute += previewCanExecute;
                _binding.PreviewCanExecute += previewCanExecute;
            }
            if (previewExecuted != null) _binding.PreviewExecuted += previewExecuted;
        } else {
            // To avoid marking other command's invocation as handled or having our handler
            // fire unnecessarily, we pass through only invocations of the command we expect:
            if (previewCanExecute != null) {
                // The test is reference equality on ICommand, so a different instance of an equal
                // command is ignored.
                _canExecuteWrapper = (sender, args) => { if (args.Command == command) previewCanExecute(sender, args); };
            }
            if (previewExecuted != null) {
                _executedWrapper = (sender, args) => { if (args.Command == command) previewExecuted(sender, args); };
            }
        }
    }

    /// <summary>
    /// Each call registers again, so Add and Remove must be paired one to one.
    /// </summary>
    public void Add()
    {
        if (_bindingMarksEventAsHandled) {
            _element.CommandBindings.Add(_binding);
        } else {
            if (_canExecuteWrapper != null) CommandManager.AddPreviewCanExecuteHandler(_element, _canExecuteWrapper);
            if (_executedWrapper != null) CommandManager.AddPreviewExecutedHandler(_element, _executedWrapper);
        }
    }

    /// <summary>
    /// Removal works because the same stored binding and delegate instances are passed back.
    /// </summary>
    public void Remove()
    {
        if (_bindingMarksEventAsHandled) {
            _element.CommandBindings.Remove(_binding);
        } else {
            if (_canExecuteWrapper != null) CommandManager.RemovePreviewCanExecuteHandler(_element, _canExecuteWrapper);
            if (_executedWrapper != null) CommandManager.RemovePreviewExecutedHandler(_element, _executedWrapper);
        }
    }
}
