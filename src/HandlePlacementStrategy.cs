using System.Windows;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// Base class for all handle placement strategies.
    /// </summary>
    public abstract class HandlePlacementStrategy : IHandlePlacementStrategy
    {
        /// <summary>
        /// Sizes are read from the element on every call, not cached, so results follow resizing.
        /// Before layout they are 0.
        /// </summary>
        private readonly FrameworkElement element;

        /// <summary>
        /// Gets the minimum position of the handle when placed on screen.
        /// </summary>
        public abstract double MinimumOnScreenPosition { get; }

        /// <summary>
        /// Gets the maximum position of the handle when placed on screen.
        /// </summary>
        public abstract double MaximumOnScreenPosition { get; }

        /// <summary>
        /// Gets the transformation in the X direction.
        /// </summary>
        /// <param name="position">Position of the handle.</param>
        /// <param name="offset">Offset of the handle.</param>
        /// <returns>The transformation applied in the X direction.</returns>
        public abstract double TranslationX(double position, double offset);

        /// <summary>
        /// Gets the transformation in the Y direction.
        /// </summary>
        /// <param name="position">Position of the handle.</param>
        /// <param name="offset">Offset of the handle.</param>
        /// <returns>The transformation applied in the Y direction.</returns>
        public abstract double TranslationY(double position, double offset);

        /// <summary>
        /// Gets the change in position of the handle for a corresponding change in mouse position.
        /// </summary>
        /// <param name="pixelChange">Vector containing the pixel change of the mouse.</param>
        /// <returns>The computed change in position of the handle.</returns>
        public abstract double GetPositionDelta(Vector pixelChange);

        /// <summary>
        /// Initializes a new instance of the <see cref="HandlePlacementStrategy"/> class.
        /// </summary>
        /// <param name="element">The element on which the handle will be placed.</param>
        /// <param name="reverseDirection">Indicates whether positive positions will result
        /// in the arrow pointing <see cref="Controls.ArrowDirection"/>.</param>
        protected HandlePlacementStrategy(FrameworkElement element, bool reverseDirection)
        {
            this.element = element;
            // The same sign multiplies both the translations and the position deltas. Reversing
            // therefore flips where a position is drawn and how a drag changes it, and the two
            // stay consistent.
            Direction = reverseDirection ? -1 : 1;
        }

        /// <summary>
        /// Gets the direction multiplier for computations.
        /// </summary>
        /// <value>
        /// If <see cref="Handle.ReverseDirection"/> is <b>false</b>, direction will be 1.
        /// If <see cref="Handle.ReverseDirection"/> is <b>true</b>, the direction will be -1.
        /// </value>
        protected double Direction { get; }

        /// <summary>
        /// Gets the width of the element associated with this instance.
        /// </summary>
        protected double Width
        {
            get { return element.ActualWidth; }
        }

        /// <summary>
        /// Gets the height of the element associated with this instance.
        /// </summary>
        protected double Height
        {
            get { return element.ActualHeight; }
        }
    }
}
