using System;
using System.Windows;
using System.Windows.Interactivity;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    ///     Determines if a frameworkElement shows all of its content.
    /// </summary>
    public class ContentCutOffBehavior : Behavior<FrameworkElement>
    {
        /// <summary>
        ///     Identifies the IsContentCutOff dependency property.
        /// </summary>
        public static readonly DependencyProperty IsContentCutOffProperty;

        /// <summary>
        ///     Identifies the IsContentCutOff key.
        /// </summary>
        private static readonly DependencyPropertyKey _isContentCutOffKey;

        static ContentCutOffBehavior()
        {
            _isContentCutOffKey = DependencyProperty.RegisterAttachedReadOnly("IsContentCutOff",
                typeof(bool), typeof(ContentCutOffBehavior), new PropertyMetadata(false));

            IsContentCutOffProperty = _isContentCutOffKey.DependencyProperty;
        }

        /// <summary>
        ///     Returns true if the frameworkElement is Cut Off.
        /// </summary>
        /// <param name="frameworkElement">The element to evaluate.</param>
        /// <returns>True of the framework element is cut off, false otherwise.</returns>
        public static bool IsContentCutOff(FrameworkElement frameworkElement)
        {
            // The value is recomputed on every call, so it is current even if SizeChanged has not
            // fired.
            EvaluateIfContentCutOff(frameworkElement);
            return (bool)frameworkElement.GetValue(IsContentCutOffProperty);
        }

        /// <summary>
        ///     Override of Behavior.OnAttached.
        /// </summary>
        protected override void OnAttached()
        {
            AssociatedObject.SizeChanged += AssociatedObjectOnSizeChanged;
        }

        /// <summary>
        ///     Override of Behavior.OnDetaching.
        /// </summary>
        protected override void OnDetaching()
        {
            AssociatedObject.SizeChanged -= AssociatedObjectOnSizeChanged;
        }

        /// <summary>
        ///     Detetmines if the content of a <see cref="FrameworkElement" /> is cut off.
        /// </summary>
        /// <param name="frameworkElement">The element to evaluate.</param>
        private static void EvaluateIfContentCutOff(FrameworkElement frameworkElement)
        {
            // The key is private, so only this class can write the read-only attached property.
            frameworkElement.SetValue(_isContentCutOffKey, !IsWidthAvailable(frameworkElement));
        }

        /// <summary>
        ///     Method that determines if the Framework element has enough width to show its content.
        /// </summary>
        /// <param name="frameworkElement">The element to evaluate.</param>
        /// <returns>true if the Content fits, false otherwise.</returns>
        private static bool IsWidthAvailable(FrameworkElement frameworkElement)
        {
            // Treat the case where the Maxwidth is equal to the Content width.
            double maxWidth = frameworkElement.MaxWidth;
            // MaxWidth is lifted before Measure so the measured DesiredSize shows the full content
            // width, not the capped width. The value read above is restored afterwards.
            frameworkElement.SetCurrentValue(
                FrameworkElement.MaxWidthProperty,
                double.PositiveInfinity);
            // Measure runs against unbounded space, so DesiredSize is the content's natural size
            // plus margins.
            frameworkElement.Measure(new Size(double.MaxValue, double.MaxValue));

            double verticalMargins = frameworkElement.Margin.Top + frameworkElement.Margin.Bottom;
            // Ratio of rendered height to measured content height. Example: ActualHeight 30,
            // DesiredSize.Height 24, vertical margins 4 gives 30 / 20 = 1.5.
            double scaleY = frameworkElement.ActualHeight / (frameworkElement.DesiredSize.Height - verticalMargins);

            double horizontalMargins = frameworkElement.Margin.Left + frameworkElement.Margin.Right;
            // Content width with margins removed, scaled by the same ratio. Example:
            // DesiredSize.Width 160, horizontal margins 10, scale 1.5 gives 150 / 1.5 = 100.
            double desiredWidth = (frameworkElement.DesiredSize.Width - horizontalMargins) / scaleY;
            bool contentFits = frameworkElement.ActualWidth >= desiredWidth;

            frameworkElement.SetCurrentValue(FrameworkElement.MaxWidthProperty, maxWidth);
            return contentFits;
        }

        /// <summary>
        ///     The Associated Object Size Changed Event Handler.
        /// </summary>
        /// <param name="sender">The Object that raised the event.</param>
        /// <param name="e">The <see cref="SizeChangedEventArgs" /> describing the event.</param>
        private void AssociatedObjectOnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (sender is FrameworkElement frameworkElement)
            {
                EvaluateIfContentCutOff(frameworkElement);
            }
        }
    }
}
