/*
 * Maps a Direction to its reverse and sorts it as horizontal or vertical. Any value other than the
 * four named directions counts as neither.
 */
namespace Valbeza
{
  public static class DirectionOps
  {
    public static Direction Opposite(Direction dir)
    {
      // The discard arm sends Indeterminate and any other value to Indeterminate, so Opposite has
      // a result for every input.
      return dir switch
      {
        Direction.Left => Direction.Right,
        Direction.Right => Direction.Left,
        Direction.Up => Direction.Down,
        Direction.Down => Direction.Up,
        _ => Direction.Indeterminate,
      };
    }
    public static bool IsHorizontal(Direction dir) => dir is Direction.Left || dir is Direction.Right;
    public static bool IsVertical(Direction dir) => dir is Direction.Up || dir is Direction.Down;
  }
}
