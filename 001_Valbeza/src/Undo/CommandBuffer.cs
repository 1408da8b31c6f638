namespace Valbeza.Undo
{
	/// <summary>
	/// The application's undo and redo history. A command is done when it is executed; while a
	/// <see cref="CommandScope"/> is open, executed commands are collected into the scope's
	/// <see cref="CompoundCommand"/> instead of the history.
	/// </summary>
	public static class CommandBuffer
	{
		private static readonly List<IUndoableCommand> _undoCommands = new List<IUndoableCommand>();
		private static readonly Stack<IUndoableCommand> _redoCommands = new Stack<IUndoableCommand>();
		private static readonly Stack<CompoundCommand> _openScopes = new Stack<CompoundCommand>();

		public static bool CanUndo => _undoCommands.Count > 0;

		public static bool CanRedo => _redoCommands.Count > 0;

		/// <summary>
		/// Does the command and records it. A command whose Do returns false changed nothing and is
		/// not recorded.
		/// </summary>
		public static bool Execute(IUndoableCommand command)
		{
			if (!command.Do())
			{
				return false;
			}

			if (_openScopes.Count > 0)
			{
				_openScopes.Peek().Add(command);
			}
			else
			{
				Record(_undoCommands, command);
				_redoCommands.Clear();
			}
			return true;
		}

		public static void Undo()
		{
			if (!CanUndo)
			{
				return;
			}
			var command = _undoCommands[_undoCommands.Count - 1];
			_undoCommands.RemoveAt(_undoCommands.Count - 1);
			command.Undo();
			_redoCommands.Push(command);
		}

		public static void Redo()
		{
			if (!CanRedo)
			{
				return;
			}
			var command = _redoCommands.Pop();
			command.Redo();
			_undoCommands.Add(command);
		}

		/// <summary>
		/// Adds the command to the list, unless the list's last command collects it.
		/// </summary>
		internal static void Record(List<IUndoableCommand> commands, IUndoableCommand command)
		{
			if (commands.Count > 0 &&
				commands[commands.Count - 1] is ICollectableCommand last &&
				command is ICollectableCommand next &&
				last.CollectNewCommand(next))
			{
				return;
			}
			commands.Add(command);
		}

		internal static void OpenScope(CompoundCommand command)
		{
			_openScopes.Push(command);
		}

		internal static void CloseScope(CompoundCommand command)
		{
			DebugTools.DevAssert(_openScopes.Count > 0 && ReferenceEquals(_openScopes.Peek(), command));
			_openScopes.Pop();
		}
	}

	/// <summary>
	/// Commands done together and undone and redone as one step.
	/// </summary>
	public class CompoundCommand : IUndoableCommand
	{
		private readonly List<IUndoableCommand> _commands = new List<IUndoableCommand>();

		public CompoundCommand() : this("Compound command")
		{
		}

		public CompoundCommand(string name)
		{
			Name = name;
		}

		public int Count => _commands.Count;

		public string Name { get; }

		internal void Add(IUndoableCommand command)
		{
			CommandBuffer.Record(_commands, command);
		}

		/// <summary>
		/// Its commands were done as they were collected: it is worth recording only when it holds
		/// any.
		/// </summary>
		public bool Do()
		{
			return Count > 0;
		}

		public void Undo()
		{
			for (int i = _commands.Count - 1; i >= 0; i--)
			{
				_commands[i].Undo();
			}
		}

		public void Redo()
		{
			foreach (var command in _commands)
			{
				command.Redo();
			}
		}
	}

	/// <summary>
	/// While it is open, commands executed through <see cref="CommandBuffer"/> go into its compound
	/// command.
	/// </summary>
	public sealed class CommandScope : IDisposable
	{
		private readonly CompoundCommand _command;

		public CommandScope(CompoundCommand command)
		{
			_command = command;
			CommandBuffer.OpenScope(command);
		}

		public void Dispose()
		{
			CommandBuffer.CloseScope(_command);
		}
	}

	/// <summary>
	/// A command whose Do has side effects beyond its own change, such as executing other commands
	/// that it gathers into a compound command of its own.
	/// </summary>
	public interface IUndoableCommandWithSideEffects : IUndoableCommand
	{
	}
}
