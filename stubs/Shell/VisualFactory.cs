// Stand-in for the maker's visual factory (NationalInstruments.Shell): a plain base class whose
// visuals the host program creates.
using NationalInstruments.Core;

namespace NationalInstruments.Shell
{
    /// <summary>
    /// Creates the visuals of the shell.
    /// </summary>
    public abstract class VisualFactory
    {
        /// <summary>
        /// Creates a visual.
        /// </summary>
        /// <returns>The visual.</returns>
        protected abstract PlatformVisual CreateVisual();
    }
}
