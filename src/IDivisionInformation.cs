namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// Describes the graticule divisions of a display, used to place handles and renderers in
    /// <see cref="HandlePositionMode.Division"/> units.
    /// </summary>
    public interface IDivisionInformation
    {
        /// <summary>
        /// Gets the number of divisions across the width of the display.
        /// </summary>
        double HorizontalDivisions { get; }

        /// <summary>
        /// Gets the number of divisions across the height of the display.
        /// </summary>
        double VerticalDivisions { get; }
    }
}
