/*
 * A command with do, undo and redo steps; Do returns a bool.
 */
namespace Valbeza.Undo
{
	public interface IUndoableCommand
	{
		bool Do();
		void Undo();
		void Redo();

		string Name {get;}
	}
}
