// Stand-in for the host program's main window (NationalInstruments.Restricted.Shell): a plain
// window that carries the host's input bindings itself.
using System.Windows;

namespace NationalInstruments.Restricted.Shell
{
    /// <summary>
    /// The main window of the host program.
    /// </summary>
    public class StudioWindowWindow : Window
    {
        /// <summary>
        /// Gets the element that holds the host's input bindings.
        /// </summary>
        public UIElement StudioWindow => this;
    }
}
