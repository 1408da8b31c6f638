/*
 * A single flag an object exposes to say that undo and redo are blocked.
 */
namespace Valbeza.Wpf {
  public interface ICanBlockUndoRedo {
    bool BlockUndoRedo { get; }
  }
}
