namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// Specifies the off-screen visibility of the handle.
    /// </summary>
    public enum HandleOffScreenVisibility
    {
        /// <summary>
        /// Handle is on the screen.
        /// </summary>
        On = 0,

        /// <summary>
        /// Handle is off the screen off the left edge.
        /// </summary>
        OffLeft = 1,

        /// <summary>
        /// Handle is off the screen off the right edge.
        /// </summary>
        OffRight = 2,

        /// <summary>
        /// Handle is off the screen off the top edge.
        /// </summary>
        OffTop = 3,

        /// <summary>
        /// Handle is off the screen off the bottom edge.
        /// </summary>
        OffBottom = 4,
    }
}
