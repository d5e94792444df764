using System.Windows;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// Governs how <see cref="Handle"/> handles should react to user manipulation.
    /// </summary>
    public interface IHandlePlacementStrategy
    {
        /// <summary>
        /// The maximum on screen position.
        /// </summary>
        double MaximumOnScreenPosition { get; }

        /// <summary>
        /// The minimum on screen position.
        /// </summary>
        double MinimumOnScreenPosition { get; }

        /// <summary>
        /// Returns the position delta based on the pixel change from the handle drag.
        /// </summary>
        /// <param name="pixelChange">The pixel change</param>
        double GetPositionDelta(Vector pixelChange);

        /// <summary>
        /// Given an offset and a previous value, return a new horizontal position value.
        /// </summary>
        /// <param name="position">The initial horizontal position</param>
        /// <param name="offset">The offset to apply</param>
        double TranslationX(double position, double offset);

        /// <summary>
        /// Given an offset and a previous value, return a new vertical position value.
        /// </summary>
        /// <param name="position">The initial vertical position</param>
        /// <param name="offset">The offset to apply</param>
        double TranslationY(double position, double offset);
    }
}
