namespace Valbeza.Core;

/// <summary>
/// Extended enum for text alignment
/// </summary>
public enum TextAlignmentExt
{
    Left,
    Center,
    Right,
    Justify,
    /// <summary>
    /// None is an extra choice beyond Left, Center, Right and Justify, meaning no alignment.
    /// </summary>
    None
}
