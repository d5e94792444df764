using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    ///     Handles the ToolTipOpening event of framework elements.
    ///     Once attached to a framework element, its ToolTip
    ///     is only opened when the content of the element is cut off.
    /// </summary>
    public class AutoToolTipServiceBehavior : Behavior<FrameworkElement>
    {
        protected override void OnAttached()
        {
            AssociatedObject.ToolTipOpening += AssociatedObjectOnToolTipOpening;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.ToolTipOpening -= AssociatedObjectOnToolTipOpening;
        }

        private void AssociatedObjectOnToolTipOpening(object sender, ToolTipEventArgs e)
        {
            // A sender that is not a FrameworkElement leaves the event unhandled, so its tooltip
            // always opens.
            if (sender is FrameworkElement frameworkElement)
            {
                // Marking the event handled cancels the tooltip. The element is measured directly
                // each time, so this works even when ContentCutOffBehavior is not attached.
                e.Handled = !ContentCutOffBehavior.IsContentCutOff(frameworkElement);
            }
        }
    }
}
