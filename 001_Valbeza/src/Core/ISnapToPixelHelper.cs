namespace Valbeza.Core
{
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;

    /// <summary>
    /// Provides the information about the edge alignment required for an element to be ideal for pixel
    /// snapping (if the element is to be snapped).
    /// </summary>
    public interface ISnapToPixelHelper
    {
        /// <summary>
        /// Gets a transform that produces from the coordinate system of the item being
        /// 'snapped' the coordinate system of the element containing the edges.
        /// If the snap target is the RenderTarget then the transform should instead
        /// indicate the coordinate system of the round fixup target.
        /// </summary>
        public GeneralTransform TransformFromPoint { get; }

        /// <summary>
        /// Gets a value indicating whether the element has an edge that snaps to the pixel?
        /// </summary>
        public bool HasPointThatSnapsToPixel { get; }

        /// <summary>
        /// Gets the element for which this helper is providing the pixel snapping information
        /// </summary>
        public UIElement ItemElement { get; }
    }

    /// <summary>
    /// Extends ISnapToPixelHelper with information about the render target
    /// of the snapped item.
    /// </summary>
    public interface ISnappableItemHelper : ISnapToPixelHelper
    {
        /// <summary>
        /// Gets a value indicating whether or not this Item is a descendant of the page (that is not nested inside of another render target).
        /// Because there are no non-render child elements, we can assume that a container is a descendant iff any child is.
        /// Therefore, we just need to check if any given UI element is in the page subtree.
        /// </summary>
        bool IsPageDescendant { get; }

        /// <summary>
        /// Gets the rendering target (for example,
        /// the page element).
        /// </summary>
        UIElement RenderTarget { get; }
    }
}
