using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Markup;
using System.Windows.Media;
using System.Xaml;
using Valbeza.Undo;
using Valbeza.UI;
using Valbeza.Wpf;

namespace Valbeza.Core
{
    /// <summary>
    /// Turns assertion failures into dialogs on the UI thread. Write and WriteLine do nothing, so
    /// this listener only reports failures.
    /// </summary>
    public sealed class MessageBoxTraceListener
        : TraceListener
    {
        public override void Fail(string message)
        {
            Fail(message, null);
        }

        public override void Fail(string message, string detailMessage)
        {
            var fullMessage = message +
                (string.IsNullOrEmpty(detailMessage) ? "" : Environment.NewLine + detailMessage);

            // Without a running WPF application and its dispatcher, the message goes to standard
            // error instead of a dialog.
            if (Application.Current?.Dispatcher != null)
            {
                // The message is queued before the flag is checked. A caller that finds a dialog
                // already open still has its message shown by the loop that is already draining
                // the queue.
                _messages.Enqueue(fullMessage);

                // Run only a single dialog at a time.
                // Use lock to ensure thread-safety on the _dialogShown flag.
                if (!_dialogShown)
                {
                    lock (_padlock)
                    {
                        // Do the same check again inside the lock, as per the double-checked locking pattern
                        if (!_dialogShown)
                        {
                            try
                            {
                                _dialogShown = true;

                                // Invoke blocks until every queued dialog is closed. The lock is
                                // held all that time, so other callers on other threads wait here.
                                Application.Current.Dispatcher.Invoke(() =>
                                {
                                    var m = "";
                                    while (_messages.TryDequeue(out m))
                                    {
                                        new ScrollableMessageBox(m, "Assertion Failed").ShowDialog();
                                    }
                                });
                            }
                            catch
                            {
                                Console.Error.WriteLine("Failed to show assertion UI");
                            }
                            finally
                            {
                                // The flag is cleared even when showing the dialog fails, so later
                                // assertions can still open a dialog.
                                _dialogShown = false;
                            }
                        }
                    }
                }
            }
            else
            {
                Console.Error.WriteLine($"ASSERT: {fullMessage}");
            }
        }

        public override void Write(string message)
        {

        }

        public override void WriteLine(string message)
        {

        }

        /// <summary>
        /// Static, so messages from every instance of the listener share one queue and one dialog.
        /// </summary>
        private static ConcurrentQueue<string> _messages = new ConcurrentQueue<string>();

        private static bool _dialogShown = false;
        private static readonly object _padlock = new object();


    }

    public static class ParserContextFactory
    {
        private static readonly XamlTypeMapper _xamlMapper = new XamlTypeMapper(Array.Empty<string>());

        /// <summary>
        /// Only assemblies that are already loaded when this type is first used get mapped.
        /// Assemblies loaded later are not seen by the mapper.
        /// </summary>
        static ParserContextFactory()
        {
            foreach (var appDomainAssembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                try
                {
                    if (appDomainAssembly.IsDynamic || appDomainAssembly.FullName.StartsWith("System") || appDomainAssembly.FullName.StartsWith("Microsoft"))
                    {
                        continue;
                    }
                    string assemblyName = appDomainAssembly.GetName().Name;
                    // Maps the empty XAML namespace to each application assembly, so XAML can use
                    // those types without a namespace prefix.
                    _xamlMapper.AddMappingProcessingInstruction("clr-namespace:;assembly=" + assemblyName, "", assemblyName);
                }
                catch
                {
                    //Do nothing if it failed here, some classes that will need this class surely won't exist (tests with mocks..)
                }
            }
        }

        public static ParserContext Create()
        {
            return new ParserContext { XamlTypeMapper = _xamlMapper };

        }

        public static ParserContext Create(Uri packageUri, Uri partUri)
        {
            var parserContext = Create();
            // The base is a pack Uri, so relative references in the XAML resolve inside the given
            // package part.
            parserContext.BaseUri = PackUriHelper.Create(
                 packageUri,
                 partUri);
            return parserContext;
        }
    }

    public static class PointThatSnapsToPixelHelperExtensions
    {
        /// <summary>
        /// Create a GeneralTransform from the child helper to the parent helper, where the functionality between
        /// the child and the parent can be a point or in the case of a group, an element as well.
        /// </summary>
        public static GeneralTransform CreateTransformFromChildPoint(this ISnapToPixelHelper parentHelper, ISnapToPixelHelper childHelper)
        {
            return parentHelper.GroupTransforms(childHelper.ItemElement, childHelper.TransformFromPoint);
        }

        /// <summary>
        /// Create a GeneralTransform from the child helper to the parent helper, where the functionality between
        /// the child and the parent can be a SUBGROUP rather than a simple element.
        /// </summary>
        public static GeneralTransform CreateTransformFromChildOrigin(this ISnapToPixelHelper parentHelper, UIElement childElement)
        {
            // The cast needs the child's RenderTransform to be non-null. Its inverse takes points
            // from the rendered origin back to the child's own space.
            return parentHelper.GroupTransforms(childElement, ((GeneralTransform)childElement.RenderTransform).Inverse);
        }

        private static GeneralTransform GroupTransforms(this ISnapToPixelHelper parentHelper, UIElement childElement, GeneralTransform transform)
        {
            var parentElement = parentHelper.ItemElement;

            // When the child is the parent element itself, no ancestor transform is added and only
            // the given transform is returned.
            if (!ReferenceEquals(parentElement, childElement))
            {
                return WpfUtils.GroupTransformsAsFrozen(
                    transform,
                    childElement.TransformToAncestor(parentElement)
                );
            }
            else
            {
                return transform;
            }
        }

    }

    public static class MaybeHasPointThatSnapsToPixelExtensions
    {
        /// <summary>
        /// Determine whether a control is defining a custom point that snaps to a pixel.
        /// </summary>
        public static bool HasPointThatSnapsToPixel(this IMaybeHasPointThatSnapsToPixel item)
        {
            return item.SnappingHelper.HasPointThatSnapsToPixel;
        }
    }

    /// <summary>
    /// Wraps a font-size change so that script runs keep their custom sizes through undo and redo.
    /// The range is stored as offsets, so it can be rebuilt after the document has changed.
    /// </summary>
    public class SynchFontSizeOnScriptRunsWrapperCmd : IUndoableCommandWithSideEffects
    {
        private readonly double _newFntSize;
        private readonly (int, LogicalDirection) _rangeStart;
        private readonly (int, LogicalDirection) _rangeEnd;
        private readonly FlowDocument _document;
        private readonly CompoundCommand _nestedCommand;
        private readonly Delegate0 _internalCmdDelegate;
        private Dictionary<int, double> _dicScriptElementsSzs;

        /// <summary>
        /// Factory method that creates and returns a new SynchFontSizeOnScriptRunsWrapperCmd
        /// command. If it's not possible to create this command (for example, because the
        /// specified range doesn't belong to a TextBox), then null is returned.
        /// </summary>
        public static SynchFontSizeOnScriptRunsWrapperCmd CreateSynchFontSizeOnScriptRunsWrapperCmd(
            TextRange range, 
            double newFontSize, 
            Delegate0 internalCmdDelegate,
            string name)
        {
            var result = default(SynchFontSizeOnScriptRunsWrapperCmd);
            var document = range.Start.DocumentStart.Parent as FlowDocument;
            // Only documents hosted in an ITextFormatOwner are supported. Any other document
            // raises an assertion and returns null.
            if (document?.Parent is ITextFormatOwner)
            {
                result = new SynchFontSizeOnScriptRunsWrapperCmd(range, newFontSize, document, internalCmdDelegate, name);
            }

            if (result == null)
            {
                DebugTools.FailAssertion();
            }

            return result;
        }

        private SynchFontSizeOnScriptRunsWrapperCmd(
            TextRange range, 
            double newFontSize, 
            FlowDocument ownerDocument, 
            Delegate0 internalCmdDelegate,
            string name)
        {
            _newFntSize = newFontSize;
            // Sizes are keyed by the hash code of each run. Undo only finds them again when the
            // same run objects are still in the document.
            _dicScriptElementsSzs = range.EnumerateInlinesInRange<Run>(false).OfType<ICustomFontSizeOwner>()
                                                                         .ToDictionary(run => run.GetHashCode(), run => run.FontSizeForReport);
            _document = ownerDocument;
            _rangeStart = (_document.ContentStart.GetOffsetToPosition(range.Start), range.Start.LogicalDirection);
            // The end offset is measured from ContentEnd, so it stays valid when text is inserted
            // before the range.
            _rangeEnd = (_document.ContentEnd.GetOffsetToPosition(range.End), range.End.LogicalDirection);
            _nestedCommand = new CompoundCommand();
            _internalCmdDelegate = internalCmdDelegate;
            Name = name;
        }

        private TextRange GetRange()
        {
            return new TextRange(
                                _document.ContentStart.GetPositionAtOffset(_rangeStart.Item1, _rangeStart.Item2),
                                _document.ContentEnd.GetPositionAtOffset(_rangeEnd.Item1, _rangeEnd.Item2));
        }

        /// <summary>
        /// Widens the range to include a run touching either edge, so script runs next to the
        /// boundary are restored as well.
        /// </summary>
        private TextRange GetExtendedRange()
        {
            var rangeStart = _document.ContentStart.GetPositionAtOffset(_rangeStart.Item1, _rangeStart.Item2);
            var rangeEnd = _document.ContentEnd.GetPositionAtOffset(_rangeEnd.Item1, _rangeEnd.Item2);

            var startRun = rangeStart?.GetAdjacentElement(LogicalDirection.Backward) as Run;
            if (startRun != null)
            {
                rangeStart = startRun.ContentEnd;
            }

            var endRun = rangeEnd?.GetAdjacentElement(LogicalDirection.Forward) as Run;
            if (endRun != null)
            {
                rangeEnd = endRun.ContentStart;
            }

            return new TextRange(rangeStart, rangeEnd);
        }

        #region IUndoableCommandWithSideEffects Members

        public bool Do()
        {
            using (new CommandScope(_nestedCommand))
            {
                _internalCmdDelegate();
            }
            // Returns false when the delegate recorded no nested commands, meaning there was
            // nothing to apply.
            return _nestedCommand.Count >= 1;
        }
        
        public void Undo()
        {
            var list = GetExtendedRange().EnumerateInlinesInRange<Run>(false).OfType<ICustomFontSizeOwner>().ToList();
            list.Each(scriptElement =>
            {
                // We store the ICustomFontSizeOwner's font sizes before Undoing, and then set their font sizes to the font sizes that were set to 
                // them before because we want their FontSize properties to be the original ones (otherwise, if someone executes the same command once again, we will 
                // follow the same procedure (take new font sizes and set them to the ICustomFontSizeOwners, synch them and then undo it...). 
                // If we set the ICustomFontSizeOwner's sizes to the same as before Undo we won't undo AND and also perform additional unnecessasry redo)

                double fontSize;
                if (_dicScriptElementsSzs.TryGetValue(scriptElement.GetHashCode(), out fontSize))
                {
                    scriptElement.FontSizeToRestore = fontSize;
                }
            });
            // The sizes to restore must be set before the nested undo and cleared after it, so
            // they only affect this undo.
            _nestedCommand.Undo();
            
            list.Each(scriptElement =>
            {
                scriptElement.FontSizeToRestore = null;
            });
        }
        
        public void Redo()
        {
            var list = GetRange().EnumerateInlinesInRange<Run>(false).OfType<ICustomFontSizeOwner>().ToList();
            list.Each((scriptElement) =>
            {
                // Every script run in the range is forced to the new size while the nested redo
                // replays.
                scriptElement.FontSizeToRestore = _newFntSize;
            });
            _nestedCommand.Redo();

            list.Each(scriptElement =>
            {
                scriptElement.FontSizeToRestore = null;
            });
        }

        public String Name { get; }

        #endregion
    }
}
