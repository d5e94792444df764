using System;
using System.Windows;
using System.Windows.Controls;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// This decorator can be used to limit the size reported by a child control when calculating the desired size of the layout.  
    /// </summary>
    /// <remarks>
    /// This is useful when the containing grid or stack has controls that should be able to fill the space if it is available,
    /// but can have different sizes in the design view designer than they should have at run time.  This way, the designer view
    /// can have a different size applied to the property than the final arrange size.
    /// </remarks>
    public class RestrictDesiredSize : Decorator
    {
        /// <summary>
        /// Identifies the dependency property backing the <see cref="ShouldRestrictDesiredSize"/> property.
        /// </summary>
        public static readonly DependencyProperty ShouldRestrictDesiredSizeProperty =
            DependencyProperty.Register(
               nameof(ShouldRestrictDesiredSize),
               typeof(bool),
               typeof(RestrictDesiredSize),
               new PropertyMetadata(true));

        /// <summary>
        /// Gets or sets a value indicating whether the desired size should be restricted.
        /// </summary>
        public bool ShouldRestrictDesiredSize
        {
            get => (bool)GetValue(ShouldRestrictDesiredSizeProperty);
            set => SetValue(ShouldRestrictDesiredSizeProperty, value);
        }

        /// <summary>
        /// This starts at infinity so the first measure is bounded only by the constraint from the
        /// parent.
        /// </summary>
        private Size _lastArrangeSize = new Size(double.PositiveInfinity, double.PositiveInfinity);

        /// <include file='DocumentationHeaders.xml' path='/doc/docs[@name = "MeasureOverride(Size)"]/*' />
        protected override Size MeasureOverride(Size constraint)
        {
            // When restriction is off, the decorator measures and reports like a plain Decorator.
            if (!ShouldRestrictDesiredSize)
            {
                return base.MeasureOverride(constraint);
            }

            // this tells the control contained in the Child it should have the measured size, but we will return zero
            // because we do not want it to ask the containing control for additional space
            base.MeasureOverride(new Size(Math.Min(_lastArrangeSize.Width, constraint.Width), Math.Min(_lastArrangeSize.Height, constraint.Height)));
            // Reporting zero keeps the child's content from making the parent grow; the size the
            // child actually gets comes from the arrange pass.
            return new Size(0, 0);
        }

        /// <include file='DocumentationHeaders.xml' path='/doc/docs[@name = "ArrangeOverride(Size)"]/*' />
        protected override Size ArrangeOverride(Size arrangeSize)
        {
            // The child is measured again only when the arrange size changes, so repeated arranges
            // at the same size cost no extra measure.
            if (_lastArrangeSize != arrangeSize && ShouldRestrictDesiredSize)
            {
                _lastArrangeSize = arrangeSize;
                // the size has changed, so we may need to re-measure the control
                // this tells the control contained in the Child it should have the arrange size
                base.MeasureOverride(arrangeSize);
            }

            // as a result, the final arrange is the arguably the same size, so the controls will not resize
            return base.ArrangeOverride(arrangeSize);
        }
    }
}
