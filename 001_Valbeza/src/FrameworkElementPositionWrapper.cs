/*
 * Adapts a WPF FrameworkElement to IPositionProvider by forwarding every coordinate translation,
 * size and visibility query to the wrapped element when it is called. Results therefore follow the
 * element's current layout.
 */
using System.Windows;

namespace Valbeza
{
    public class FrameworkElementPositionWrapper : IPositionProvider
    {
        public FrameworkElementPositionWrapper(FrameworkElement element)
        {
            _element = element;
        }

        #region IPositionProvider

        public Point TranslatePoint(Point point, UIElement relativeTo)
        {
            return _element.TranslatePoint(point, relativeTo);
        }

        /// <summary>
        /// WPF's PointToScreen throws if the element is not connected to a presentation source, and
        /// this method does not catch that.
        /// </summary>
        public Point PointToScreen(Point point)
        {
            return _element.PointToScreen(point);
        }

        public double ActualHeight
        {
            get { return _element.ActualHeight; }
        }

        public double ActualWidth
        {
            get { return _element.ActualWidth; }
        }

        public bool IsVisible
        {
            get { return _element.IsVisible;  }
        }

        #endregion IPositionProvider

        private FrameworkElement _element;
    }

}
