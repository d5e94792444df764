namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// Describes where a <see cref="GraphPositionRenderer"/> draws and whether it is shown.
    /// </summary>
    public interface IGraphPositionRendererInformation
    {
        /// <summary>
        /// Gets the horizontal position of the renderer.
        /// </summary>
        double XPosition { get; }

        /// <summary>
        /// Gets the vertical position of the renderer.
        /// </summary>
        double YPosition { get; }

        /// <summary>
        /// Gets whether the renderer is visible to the user.
        /// </summary>
        bool Visible { get; }
    }
}
