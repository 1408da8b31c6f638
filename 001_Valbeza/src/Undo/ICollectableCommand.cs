namespace Valbeza.Undo
{
	/// <summary>
	/// This is for undo/redo commands that are, or may be collectable.
	/// </summary>
	public interface ICollectableCommand : IUndoableCommand
	{
		/// <summary>
		/// Returns true when nextCommand was merged into this one, so the caller should not push it
		/// as a separate undo step.
		/// </summary>
		bool CollectNewCommand(ICollectableCommand nextCommand);
	}
}
