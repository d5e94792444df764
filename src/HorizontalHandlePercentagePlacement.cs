using System.Windows;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// Manages the placement of a horizontal handle using percentages of width for transformations.
    /// </summary>
    public class HorizontalHandlePercentagePlacement : HandlePlacementStrategy
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="HorizontalHandlePercentagePlacement"/> class.
        /// </summary>
        /// <param name="element">The element on which the handle will be placed.</param>
        /// <param name="reverseDirection">Indicates whether positive positions will result
        /// in the arrow pointing <see cref="Controls.ArrowDirection"/>.</param>
        public HorizontalHandlePercentagePlacement(FrameworkElement element, bool reverseDirection)
            : base(element, reverseDirection)
        {
        }

        /// <summary>
        /// Gets the minimum position of the handle when placed on screen.
        /// </summary>
        public override double MinimumOnScreenPosition
        {
            // The position is a fraction of the width, so half the width on each side of centre is
            // on screen.
            get { return -Handle.PercentAtEdgeOfScreen; }
        }

        /// <summary>
        /// Gets the maximum position of the handle when placed on screen.
        /// </summary>
        public override double MaximumOnScreenPosition
        {
            get { return Handle.PercentAtEdgeOfScreen; }
        }

        /// <summary>
        /// Gets the transformation in the X direction.
        /// </summary>
        /// <param name="position">Position of the handle.</param>
        /// <param name="offset">Offset of the handle.</param>
        /// <returns>The transformation applied in the X direction.</returns>
        public override double TranslationX(double position, double offset)
        {
            // For example, with a width of 400, position 0.25 with offset 0.1 translates by 140
            // px.
            return (position + offset) * Width * Direction;
        }

        /// <summary>
        /// Gets the transformation in the Y direction.
        /// </summary>
        /// <param name="position">Position of the handle.</param>
        /// <param name="offset">Offset of the handle.</param>
        /// <returns>The transformation applied in the Y direction.</returns>
        public override double TranslationY(double position, double offset)
        {
            return 0;
        }

        /// <summary>
        /// Gets the change in position of the handle for a corresponding change in mouse position.
        /// </summary>
        /// <param name="pixelChange">Vector containing the pixel change of the mouse.</param>
        /// <returns>The computed change in position of the handle.</returns>
        public override double GetPositionDelta(Vector pixelChange)
        {
            // This is the inverse of TranslationX. With a width of 400, a pixel change of 40 gives
            // 0.1.
            return pixelChange.X / Width * Direction;
        }
    }
}
