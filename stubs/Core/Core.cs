// Stand-in for small parts of the maker's core library (NationalInstruments.Core). PlatformMouse
// and GetCenter are working replacements; CreateContextMenuRoutedEventArgs is a plain stand-in.
using System.Windows;
using System.Windows.Input;

namespace NationalInstruments.Core
{
    /// <summary>
    /// Captures and releases the mouse.
    /// </summary>
    public static class PlatformMouse
    {
        /// <summary>
        /// Captures the mouse to an element; null releases the capture.
        /// </summary>
        /// <param name="element">The element, or null.</param>
        /// <param name="captureSubtree">Whether the elements inside the element share the capture.</param>
        public static void Capture(IInputElement element, bool captureSubtree)
        {
            CaptureMode mode = element == null ? CaptureMode.None : captureSubtree ? CaptureMode.SubTree : CaptureMode.Element;
            Mouse.Capture(element, mode);
        }

        /// <summary>
        /// Releases the mouse capture if the element holds it.
        /// </summary>
        /// <param name="element">The element.</param>
        public static void ReleaseMouseCapture(IInputElement element)
        {
            if (Mouse.Captured == element)
            {
                Mouse.Capture(null);
            }
        }
    }

    /// <summary>
    /// Extensions of <see cref="Rect"/>.
    /// </summary>
    public static class RectExtensions
    {
        /// <summary>
        /// Gets the centre of a rectangle.
        /// </summary>
        /// <param name="rect">The rectangle.</param>
        /// <returns>The centre.</returns>
        public static Point GetCenter(this Rect rect)
        {
            return new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
        }
    }

    /// <summary>
    /// Data of a request to build a context menu.
    /// </summary>
    public class CreateContextMenuRoutedEventArgs : RoutedEventArgs
    {
    }
}
