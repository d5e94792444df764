namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// Specifies the method used to determine the position of the handle.
    /// </summary>
    public enum HandlePositionMode
    {
        /// <summary>
        /// The position of the handle is determined as a percentage of the width or height the
        /// control on which the handle is located.
        /// </summary>
        Percentage,

        /// <summary>
        /// The position of the handle is determined by the number of pixels by which the location 
        /// of the handle differs from the center of the control on which the handle is located.
        /// </summary>
        Pixel,

        /// <summary>
        /// The position of the handle is determined by the number of divisions by which the location 
        /// of the handle differs from 0.
        /// </summary>
        Division,
    }
}
