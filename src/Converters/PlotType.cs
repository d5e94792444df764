namespace NationalInstruments.InstrumentFramework.Converters
{
    /// <summary>
    /// Specifies how a plot is drawn by <see cref="Controls.PlotRendererUtilities.CreatePlotRenderer"/>.
    /// </summary>
    public enum PlotType
    {
        /// <summary>
        /// The plot is drawn as a solid line.
        /// </summary>
        FrontEndless,

        /// <summary>
        /// The plot is drawn as a dashed line.
        /// </summary>
        MiddleEndless,
    }
}
