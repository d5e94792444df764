namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// View model of a marker that <see cref="GraphExtensions"/> turns into a <see cref="GraphMarker"/>.
    /// </summary>
    public interface IGraphMarkerViewModel
    {
        /// <summary>
        /// Gets the render order of the marker.
        /// </summary>
        int ZIndex { get; }

        /// <summary>
        /// Makes this marker the active one; called when the user grabs the marker.
        /// </summary>
        void SetAsActiveMarker();
    }
}
