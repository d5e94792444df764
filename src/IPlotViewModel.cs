using System.Windows;
using NationalInstruments.Controls;
using NationalInstruments.Controls.Rendering;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// View model of a plot that <see cref="GraphExtensions"/> turns into a bound <see cref="Plot"/>.
    /// </summary>
    public interface IPlotViewModel
    {
        /// <summary>
        /// Gets the plot renderer to paint the plot.
        /// </summary>
        PlotRenderer PlotRenderer { get; }

        /// <summary>
        /// Gets the visibility of the plot.
        /// </summary>
        Visibility Visibility { get; }

        /// <summary>
        /// Gets the vertical scale used by the plot.
        /// </summary>
        ICartesianAxis VerticalScale { get; }

        /// <summary>
        /// Gets the horizontal scale used by the plot.
        /// </summary>
        ICartesianAxis HorizontalScale { get; }

        /// <summary>
        /// Gets the render order of the plot.
        /// </summary>
        int ZIndex { get; }
    }
}
