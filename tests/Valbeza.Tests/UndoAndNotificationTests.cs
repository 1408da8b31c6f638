/*
 * Tests the undo CommandBuffer with command scopes, the PropertyChangeUpdateMonitor, range changes
 * on ObservableRangeCollection, and WeakMultiCastDelegate. CommandBuffer is reached through static
 * members, so both undo tests call UndoAll at start and end to work without commands left by other
 * tests. The other tests each build their own objects and share nothing.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Threading;
using Valbeza.Undo;
using Valbeza.Wpf;
using Xunit;

namespace Valbeza.Tests
{
    public class UndoAndNotificationTests
    {
        /// <summary>
        /// Appends a letter to a shared text; undo removes it.
        /// </summary>
        private class AppendCommand : IUndoableCommand
        {
            private readonly List<char> _text;
            private readonly char _letter;

            public AppendCommand(List<char> text, char letter)
            {
                _text = text;
                _letter = letter;
            }

            public string Name => "Append " + _letter;
            public bool Do() { _text.Add(_letter); return true; }
            /// <summary>
            /// Removes the last letter, which is right only while commands are undone in the
            /// reverse order they were done.
            /// </summary>
            public void Undo() => _text.RemoveAt(_text.Count - 1);
            public void Redo() => _text.Add(_letter);
        }

        /// <summary>
        /// Empties only the undo side; the undone commands move to redo, and the first Execute of
        /// the next test is expected to drop them, as CanRedo being false after it shows.
        /// </summary>
        private static void UndoAll()
        {
            while (CommandBuffer.CanUndo)
                CommandBuffer.Undo();
        }

        [Fact]
        public void CommandIsDoneUndoneAndRedone()
        {
            UndoAll();
            var text = new List<char>();

            Assert.True(CommandBuffer.Execute(new AppendCommand(text, 'a')));
            Assert.Equal("a", new string(text.ToArray()));
            Assert.True(CommandBuffer.CanUndo);
            Assert.False(CommandBuffer.CanRedo);

            CommandBuffer.Undo();
            Assert.Empty(text);
            Assert.False(CommandBuffer.CanUndo);
            Assert.True(CommandBuffer.CanRedo);

            CommandBuffer.Redo();
            Assert.Equal("a", new string(text.ToArray()));
            Assert.False(CommandBuffer.CanRedo);

            // Trace: "b" is appended then undone, leaving "a" with "b" to redo; executing "c"
            // gives "ac" and drops the redo entry, so CanRedo is false.
            CommandBuffer.Execute(new AppendCommand(text, 'b'));
            CommandBuffer.Undo();
            CommandBuffer.Execute(new AppendCommand(text, 'c'));
            Assert.False(CommandBuffer.CanRedo);
            UndoAll();
        }

        [Fact]
        public void CommandsInAScopeAreUndoneAndRedoneAsOne()
        {
            UndoAll();
            var text = new List<char>();
            var compound = new CompoundCommand();

            // Inside the scope, executed commands go into the compound instead of the buffer's
            // history: the compound ends with 2 commands and there is still nothing to undo.
            using (new CommandScope(compound))
            {
                CommandBuffer.Execute(new AppendCommand(text, 'a'));
                CommandBuffer.Execute(new AppendCommand(text, 'b'));
            }
            Assert.Equal(2, compound.Count);
            Assert.False(CommandBuffer.CanUndo);

            Assert.True(CommandBuffer.Execute(compound));
            // One undo clears both letters and one redo restores "ab", so the compound counts as a
            // single step.
            CommandBuffer.Undo();
            Assert.Empty(text);
            CommandBuffer.Redo();
            Assert.Equal("ab", new string(text.ToArray()));
            // An empty compound is expected to fail to execute.
            Assert.False(CommandBuffer.Execute(new CompoundCommand()));
            UndoAll();
        }

        /// <summary>
        /// Raises the generic PropertyChangedEventArgs carrying old and new values, which the
        /// monitor reads.
        /// </summary>
        private class Observed : INotifyPropertyChanged
        {
            public event PropertyChangedEventHandler PropertyChanged;

            public void Change<T>(string name, T oldValue, T newValue) =>
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs<T>(name, oldValue, newValue));
        }

        [Fact]
        public void MonitorReportsTheFirstOldAndTheLastNewValue()
        {
            var observed = new Observed();
            IDictionary<string, (object oldValueHeld, object newValueHeld)> changes = null;

            // The changes are read after the using block, so the callback is expected to have run
            // by the time the monitor is disposed.
            using (new PropertyChangeUpdateMonitor(observed, updated => changes = updated))
            {
                observed.Change("Size", 1, 2);
                observed.Change("Size", 2, 3);
                observed.Change("Name", "a", "b");
                observed.Change<string>("Text", null, "a");
                observed.Change("Text", "a", "b");
                // A change with a null property name is expected to be stored under the empty
                // string key.
                observed.Change<object>(null, null, null);
            }
            // Made after the monitor is disposed; Size still reports 3 as its new value, so this
            // change is not seen.
            observed.Change("Size", 3, 4);

            // Size went 1 to 2, then 2 to 3, reported as (1, 3): the first old value and the last
            // new one. Text gives (null, "b"), so a null first old value is kept.
            Assert.Equal((1, 3), ((int)changes["Size"].oldValueHeld, (int)changes["Size"].newValueHeld));
            Assert.Equal(("a", "b"), ((string)changes["Name"].oldValueHeld, (string)changes["Name"].newValueHeld));
            Assert.Equal((null, "b"), ((string)changes["Text"].oldValueHeld, (string)changes["Text"].newValueHeld));
            Assert.True(changes.ContainsKey(""));
        }

        [Fact]
        public void RangeIsAddedAndRemovedWithOneEventEach()
        {
            var collection = new ObservableRangeCollection<int>(new[] { 1 });
            var rangeEvents = new List<NotifyCollectionChangedEventArgs>();
            collection.RangeChanged += (_, args) => rangeEvents.Add(args);

            // Trace: [1] becomes [1, 2, 3, 4] with one Add event for three items; removing 2, 3
            // and 9 removes only the two present and gives [1, 4] with one Remove event; an empty
            // AddRange raises none, so two events in all.
            collection.AddRange(new[] { 2, 3, 4 });
            Assert.Equal(2, collection.RemoveRange(new[] { 2, 3, 9 }));
            collection.AddRange(new int[0]);

            Assert.Equal(new[] { 1, 4 }, collection);
            Assert.Equal(2, rangeEvents.Count);
            Assert.Equal(NotifyCollectionChangedAction.Add, rangeEvents[0].Action);
            Assert.Equal(3, rangeEvents[0].NewItems.Count);
            Assert.Equal(NotifyCollectionChangedAction.Remove, rangeEvents[1].Action);
        }

        [Fact]
        public void MoveIsReportedWithTheSameIndexesBeforeAndAfter()
        {
            var collection = new ObservableRangeCollection<string>(new[] { "a", "b", "c" });
            NotifyCollectionChangedEventArgs changing = null, changed = null;
            collection.RangeChanging += (_, args) => changing = args;
            collection.RangeChanged += (_, args) => changed = args;

            // "a" moves from index 0 to 2, giving "b", "c", "a"; both the changing and the changed
            // events report indexes 0 and 2.
            collection.Move(0, 2);

            Assert.Equal(new[] { "b", "c", "a" }, collection);
            Assert.Equal((0, 2), (changing.OldStartingIndex, changing.NewStartingIndex));
            Assert.Equal((0, 2), (changed.OldStartingIndex, changed.NewStartingIndex));
        }

        private class Listener
        {
            /// <summary>
            /// Static, so calls through any Listener, including the one made on the other thread,
            /// add to one count.
            /// </summary>
            public static int Calls;
            public void Handle(object sender, EventArgs args) => Calls++;
        }

        [Fact]
        public void WeakHandlerIsDroppedOnceItsTargetIsCollected()
        {
            var handlers = new WeakMultiCastDelegate<EventHandler>();
            var kept = new Listener();
            handlers.Combine(kept.Handle);
            // Made on a thread of its own, so that no stack of this one still refers to it.
            var thread = new Thread(() => handlers.Combine(new Listener().Handle));
            thread.Start();
            thread.Join();
            // Collect, run pending finalizers, then collect again so the listener made on the
            // thread is reclaimed before the handlers run.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();

            Listener.Calls = 0;
            handlers.Invoke(this, EventArgs.Empty);
            // Only the kept listener's handler runs, so the one whose target was collected is no
            // longer called.
            Assert.Equal(1, Listener.Calls);

            handlers.Remove(kept.Handle);
            handlers.Invoke(this, EventArgs.Empty);
            // With its only live handler removed, invoking calls nothing and the count stays at 1.
            Assert.Equal(1, Listener.Calls);

            // A handler that removes itself while the handlers run: the later ones still run.
            EventHandler once = null;
            // Removes itself from the handlers while they are being invoked.
            once = (sender, args) => handlers.Remove(once);
            handlers.Combine(once);
            handlers.Combine(kept.Handle);
            handlers.Invoke(this, EventArgs.Empty);
            // The kept handler, combined after the one that removes itself, still runs and raises
            // the count to 2.
            Assert.Equal(2, Listener.Calls);
            // Keeps the kept listener reachable until here, so the earlier collection cannot
            // reclaim it.
            GC.KeepAlive(kept);
        }
    }
}
