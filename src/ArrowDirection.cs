namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// Specifies the direction in which the arrow of a <see cref="Handle"/> points.
    /// </summary>
    public enum ArrowDirection
    {
        /// <summary>
        /// The arrow points left; the handle moves up and down.
        /// </summary>
        Left,

        /// <summary>
        /// The arrow points right; the handle moves up and down.
        /// </summary>
        Right,

        /// <summary>
        /// The arrow points up; the handle moves left and right.
        /// </summary>
        Up,

        /// <summary>
        /// The arrow points down; the handle moves left and right.
        /// </summary>
        Down,
    }
}
