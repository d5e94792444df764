using System.Windows;
using NationalInstruments.Controls;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// Represents attached properties supported by <see cref="NIScrollViewer"/>.
    /// </summary>
    public static class ScrollViewerAttachedProperties
    {
        /// <summary>
        /// Identifies the attached property that specifies whether or not the
        /// scroll bar should overlap content.
        /// </summary>
        public static readonly DependencyProperty ScrollBarShouldOverlapProperty =
            DependencyProperty.RegisterAttached(
                "ScrollBarShouldOverlap",
                typeof(bool),
                typeof(ScrollViewerAttachedProperties));

        /// <summary>
        /// Sets the <see cref="ScrollBarShouldOverlapProperty"/> property of the specified object.
        /// </summary>
        /// <param name="obj">
        /// The object whose <see cref="ScrollBarShouldOverlapProperty"/>
        /// is being set.
        /// </param>
        /// <param name="value">
        /// The new scroll bar should overlap content state.
        /// </param>
        public static void SetScrollBarShouldOverlap(DependencyObject obj, bool value)
        {
            // There is no null check on obj, so passing null throws NullReferenceException.
            obj.SetValue(ScrollBarShouldOverlapProperty, value);
        }

        /// <summary>
        /// Gets the <see cref="ScrollBarShouldOverlapProperty"/> property of the specified object.
        /// </summary>
        /// <param name="obj">
        /// The object whose <see cref="ScrollBarShouldOverlapProperty"/>
        /// is being retrieved.
        /// </param>
        /// <returns>
        /// The scroll bar should overlap content state of the object.
        /// </returns>
        public static bool GetScrollBarShouldOverlap(DependencyObject obj)
        {
            // The cast is safe because the property is registered as bool with a non-null default.
            return (bool)obj.GetValue(ScrollBarShouldOverlapProperty);
        }
    }
}
