namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// Specifies the units of the position of a <see cref="GraphPositionRenderer"/>.
    /// </summary>
    public enum GraphPositionRendererPositionMode
    {
        /// <summary>
        /// The position is a fraction of the plot area, from 0 at the top left to 1 at the bottom right.
        /// </summary>
        Relative,

        /// <summary>
        /// The position is a number of divisions from the centre of the plot area.
        /// </summary>
        Division,

        /// <summary>
        /// The position is in the units of the graph's axes.
        /// </summary>
        Scale,
    }
}
