namespace Valbeza.Core
{
    /// <summary>
    /// A element that might have a SnapToPixelHelper
    /// </summary>
    public interface IMaybeHasPointThatSnapsToPixel
    {
        /// <summary>
        /// Gets the helper. This could be null
        /// </summary>
        ISnapToPixelHelper SnappingHelper { get; }
    }
}
