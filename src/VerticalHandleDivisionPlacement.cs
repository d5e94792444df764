using System.Windows;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// Manages the placement of a vertical handle.
    /// </summary>
    public class VerticalHandleDivisionPlacement : HandlePlacementStrategy
    {
        private readonly IDivisionInformation divisionInformation;

        /// <summary>
        /// Initializes a new instance of the <see cref="VerticalHandleDivisionPlacement"/> class.
        /// </summary>
        /// <param name="element">The element on which the handle will be placed.</param>
        /// <param name="divisionHelper">Manages division parameters for positioning.</param>
        /// <param name="reverseDirection">Indicates whether positive positions will result
        /// in the arrow pointing <see cref="Controls.ArrowDirection"/>.</param>
        public VerticalHandleDivisionPlacement(FrameworkElement element, IDivisionInformation divisionHelper, bool reverseDirection)
            : base(element, reverseDirection)
        {
            divisionInformation = divisionHelper;
        }

        /// <summary>
        /// Gets the minimum position of the handle when placed on screen.
        /// </summary>
        public override double MinimumOnScreenPosition
        {
            // The on-screen range is half the vertical division count on each side of zero. For
            // example, 8 divisions give -4 to 4.
            get { return -Handle.PercentAtEdgeOfScreen * divisionInformation.VerticalDivisions; }
        }

        /// <summary>
        /// Gets the maximum position of the handle when placed on screen.
        /// </summary>
        public override double MaximumOnScreenPosition
        {
            get { return Handle.PercentAtEdgeOfScreen * divisionInformation.VerticalDivisions; }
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
            // Screen Y grows downward, so the sign is negated to move positive positions up. For
            // example, a height of 400 with 8 divisions gives 50 px per division, so position 1
            // translates by -50 px.
            return (-position - offset) * Height / divisionInformation.VerticalDivisions * Direction;
        }

        /// <summary>
        /// Gets the change in position of the handle for a corresponding change in mouse position.
        /// </summary>
        /// <param name="pixelChange">Vector containing the pixel change of the mouse.</param>
        /// <returns>The computed change in position of the handle.</returns>
        public override double GetPositionDelta(Vector pixelChange)
        {
            // Dragging up gives a negative Y change, so the result is negated. With 50 px per
            // division, dragging 50 px up yields 1 division.
            return -pixelChange.Y / Height * divisionInformation.VerticalDivisions * Direction;
        }
    }
}
