using System;

namespace NationalInstruments.InstrumentFramework.Controls.Menu
{
    /// <summary>
    /// An entry of a context menu. Entries are ordered by <see cref="Weight"/>.
    /// </summary>
    public interface IMenuItem : IComparable<IMenuItem>, IEquatable<IMenuItem>
    {
        /// <summary>
        /// Gets the weight that orders the entry among its siblings.
        /// </summary>
        double Weight { get; }

        /// <summary>
        /// Gets the text of the entry.
        /// </summary>
        string Text { get; }
    }
}
