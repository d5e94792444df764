using System.Windows;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// Manages the placement of a horizontal handle.
    /// </summary>
    public class HorizontalHandleDivisionPlacement : HandlePlacementStrategy
    {
        private readonly IDivisionInformation divisionInformation;

        /// <summary>
        /// Initializes a new instance of the <see cref="HorizontalHandleDivisionPlacement"/> class.
        /// </summary>
        /// <param name="element">The element on which the handle will be placed.</param>
        /// <param name="divisionHelper">Manages division parameters for positioning.</param>
        /// <param name="reverseDirection">Indicates whether positive positions will result
        /// in the arrow pointing <see cref="Controls.ArrowDirection"/>.</param>
        public HorizontalHandleDivisionPlacement(FrameworkElement element, IDivisionInformation divisionHelper, bool reverseDirection)
            : base(element, reverseDirection)
        {
            divisionInformation = divisionHelper;
        }

        /// <summary>
        /// Gets the minimum position of the handle when placed on screen.
        /// </summary>
        public override double MinimumOnScreenPosition
        {
            // The on-screen range is half the division count on each side of zero. For example, 10
            // divisions give -5 to 5.
            get { return -Handle.PercentAtEdgeOfScreen * divisionInformation.HorizontalDivisions; }
        }

        /// <summary>
        /// Gets the maximum position of the handle when placed on screen.
        /// </summary>
        public override double MaximumOnScreenPosition
        {
            get { return Handle.PercentAtEdgeOfScreen * divisionInformation.HorizontalDivisions; }
        }

        /// <summary>
        /// Gets the transformation in the X direction.
        /// </summary>
        /// <param name="position">Position of the handle.</param>
        /// <param name="offset">Offset of the handle.</param>
        /// <returns>The transformation applied in the X direction.</returns>
        public override double TranslationX(double position, double offset)
        {
            // For example, a width of 400 with 10 divisions gives 40 px per division, so position
            // 2 with offset 0.5 translates by 100 px. With 0 divisions the result is infinite or
            // NaN.
            return (position + offset) * Width / divisionInformation.HorizontalDivisions * Direction;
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
            // This is the inverse of TranslationX. With 40 px per division, a pixel change of -40
            // gives -1 division, which Handle subtracts.
            return pixelChange.X / Width * divisionInformation.HorizontalDivisions * Direction;
        }
    }
}
