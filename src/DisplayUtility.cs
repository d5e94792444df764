/*
 * Places a window just below a source element with their right edges aligned, converting the
 * element's screen position from device pixels to WPF units. If the window would pass the bottom
 * of the virtual screen, it moves above the element, or else to the screen top and one element
 * width further left. Its left edge is then held at the screen's left.
 */
using System.Windows;
using System.Windows.Media;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    ///     Display utility methods.
    /// </summary>
    public static class DisplayUtility
    {
        /// <summary>
        ///     Sets the popup position next to command source.
        /// </summary>
        public static void SetWindowPosition(Window window, FrameworkElement commandSource)
        {
            // PointToScreen throws for a visual without a presentation source, so nothing is
            // moved.
            if (PresentationSource.FromVisual(commandSource) == null)
            {
                return;
            }

            // Width and Height are NaN for a window sized to content, and the placement needs real
            // values.
            if (double.IsNaN(window.Width) || double.IsNaN(window.Height))
            {
                return;
            }

            Point p = ConvertScreenPointToWpfPoint(commandSource.PointToScreen(new Point(0, 0)));

            double top = p.Y + commandSource.ActualHeight;
            // Right edges line up: an element at x 500 and 100 wide, with a 300-wide window, gives
            // left 300.
            double left = p.X - window.Width + commandSource.ActualWidth;
            if (top + window.Height > SystemParameters.VirtualScreenTop + SystemParameters.VirtualScreenHeight)
            {
                double newTop = p.Y - window.Height;
                if (newTop > SystemParameters.VirtualScreenTop)
                {
                    top = newTop;
                }
                else
                {
                    top = SystemParameters.VirtualScreenTop;
                    // The window's right edge now meets the element's left edge, so it sits beside
                    // the element.
                    left -= commandSource.ActualWidth;
                }
            }

            if (left < SystemParameters.VirtualScreenLeft)
            {
                left = SystemParameters.VirtualScreenLeft;
            }

            window.Top = top;
            window.Left = left;
        }

        private static Point ConvertScreenPointToWpfPoint(Point screenPoint)
        {
            // Example: a point at 300 device pixels with a scale of 1.5 becomes 200 WPF units.
            DpiScale dpi = VisualTreeHelper.GetDpi(Application.Current.MainWindow);
            double dpiScaleX = dpi.DpiScaleX;
            double dpiScaleY = dpi.DpiScaleY;
            return new Point(screenPoint.X / dpiScaleX, screenPoint.Y / dpiScaleY);
        }
    }
}
