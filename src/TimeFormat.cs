namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// Specifies how a <see cref="TimeAxisFormatter"/> shows a timestamp.
    /// </summary>
    public enum TimeFormat
    {
        /// <summary>
        /// The time elapsed since the start time is shown.
        /// </summary>
        None,

        /// <summary>
        /// The timestamp itself is shown.
        /// </summary>
        Absolute,
    }
}
