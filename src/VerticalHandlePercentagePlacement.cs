using System.Windows;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// Manages the placement of a vertical handle using percentages of height for transformations.
    /// </summary>
    public class VerticalHandlePercentagePlacement : HandlePlacementStrategy
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VerticalHandlePercentagePlacement"/> class.
        /// </summary>
        /// <param name="element">The element on which the handle will be placed.</param>
        /// <param name="reverseDirection">Indicates whether positive positions will result
        /// in the arrow pointing <see cref="Controls.ArrowDirection"/>.</param>
        public VerticalHandlePercentagePlacement(FrameworkElement element, bool reverseDirection)
            : base(element, reverseDirection)
        {
        }

        /// <summary>
        /// Gets the minimum position of the handle when placed on screen.
        /// </summary>
        public override double MinimumOnScreenPosition
        {
            // The position is a fraction of the height, so half the height on each side of centre
            // is on screen.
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
            // Negating the sign moves positive positions up. For example, with a height of 300,
            // position 0.5 translates by -150 px, which is the top edge.
            return (-position - offset) * Height * Direction;
        }

        /// <summary>
        /// Gets the change in position of the handle for a corresponding change in mouse position.
        /// </summary>
        /// <param name="pixelChange">Vector containing the pixel change of the mouse.</param>
        /// <returns>The computed change in position of the handle.</returns>
        public override double GetPositionDelta(Vector pixelChange)
        {
            // Dragging up gives a negative Y change, so the result is negated. With a height of
            // 300, dragging 30 px up yields 0.1.
            return -pixelChange.Y / Height * Direction;
        }
    }
}
