using System.Windows;
using System.Windows.Interactivity;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// Represents a <see cref="Behavior{T}"/> that
    /// uses <see cref="DisplayUtility.SetWindowPosition"/>.
    /// </summary>
    public class PositionableWindowBehavior : Behavior<Window>
    {
        /// <summary>
        /// The <see cref="FrameworkElement"/> that will be used in calculating
        /// the initial position of the associated <see cref="Window"/>.
        /// </summary>
        private readonly FrameworkElement _positioningElement;

        /// <summary>
        /// Initializes a new instance of the <see cref="PositionableWindowBehavior"/>.
        /// </summary>
        /// <param name="positioningElement">
        /// The <see cref="FrameworkElement"/> that will be used for the initial position of the window.
        /// </param>
        public PositionableWindowBehavior(FrameworkElement positioningElement)
        {
            // No null check is made here, so the element is handed to SetWindowPosition exactly as
            // supplied.
            _positioningElement = positioningElement;
        }

        /// <summary>
        /// Called after the behavior is attached to the associated object.
        /// </summary>
        protected override void OnAttached()
        {
            // The window is positioned on Loaded rather than at attach time, so its size and the
            // element layout are known when the position is worked out.
            AssociatedObject.Loaded += WindowLoaded;
        }

        /// <summary>
        /// Called when the behavior is being detached from the associated object.
        /// </summary>
        protected override void OnDetaching()
        {
            // Unhooking the handler stops a detached behaviour from repositioning a window that is
            // loaded again later.
            AssociatedObject.Loaded -= WindowLoaded;
        }

        /// <summary>
        /// Called when the associated window is loaded.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="RoutedEventArgs" /> instance containing the event data.</param>
        private void WindowLoaded(object sender, RoutedEventArgs e)
        {
            // This runs on every Loaded event the window raises while the behaviour stays
            // attached.
            DisplayUtility.SetWindowPosition(AssociatedObject, _positioningElement);
        }
    }
}
