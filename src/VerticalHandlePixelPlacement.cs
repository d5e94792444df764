using System.Windows;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// Manages the placement of a vertical handle using pixel values for transformations.
    /// </summary>
    public class VerticalHandlePixelPlacement : HandlePlacementStrategy
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VerticalHandlePixelPlacement"/> class.
        /// </summary>
        /// <param name="element">The element on which the handle will be placed.</param>
        /// <param name="reverseDirection">Indicates whether positive positions will result
        /// in the arrow pointing <see cref="Controls.ArrowDirection"/>.</param>
        public VerticalHandlePixelPlacement(FrameworkElement element, bool reverseDirection)
            : base(element, reverseDirection)
        {
        }

        /// <summary>
        /// Gets the minimum position of the handle when placed on screen.
        /// </summary>
        public override double MinimumOnScreenPosition
        {
            // The position is in pixels from the centre. For example, a height of 300 gives a
            // range of -150 to 150, and this range changes when the control is resized.
            get { return -Handle.PercentAtEdgeOfScreen * Height; }
        }

        /// <summary>
        /// Gets the maximum position of the handle when placed on screen.
        /// </summary>
        public override double MaximumOnScreenPosition
        {
            get { return Handle.PercentAtEdgeOfScreen * Height; }
        }

        /// <summary>
        /// Gets the transformation in the X direction.
        /// </summary>
        /// <param name="position">Position of the handle.</param>
        /// <param name="offset">Offset of the handle.</param>
        /// <returns>The transformation applied in the X direction.</returns>
        public override double TranslationX(double position, double offset)
        {
            return 0;
        }

        /// <summary>
        /// Gets the transformation in the Y direction.
        /// </summary>
        /// <param name="position">Position of the handle.</param>
        /// <param name="offset">Offset of the handle.</param>
        /// <returns>The transformation applied in the Y direction.</returns>
        public override double TranslationY(double position, double offset)
        {
            // Positions are in pixels. The sign is negated so that positive positions move up the
            // screen.
            return (-position - offset) * Direction;
        }

        /// <summary>
        /// Gets the change in position of the handle for a corresponding change in mouse position.
        /// </summary>
        /// <param name="pixelChange">Vector containing the pixel change of the mouse.</param>
        /// <returns>The computed change in position of the handle.</returns>
        public override double GetPositionDelta(Vector pixelChange)
        {
            // One pixel of upward drag raises the position by one unit, before the direction sign
            // is applied.
            return -pixelChange.Y * Direction;
        }
    }
}
