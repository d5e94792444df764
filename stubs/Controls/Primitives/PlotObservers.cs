// Stand-in for the maker's plot observers (NationalInstruments.Controls.Primitives): plain
// interfaces that the graph engine implements.
namespace NationalInstruments.Controls.Primitives
{
    /// <summary>
    /// Something that watches a plot of a graph.
    /// </summary>
    public interface IPlotObserver
    {
    }

    /// <summary>
    /// A plot of a graph.
    /// </summary>
    public interface IPlot : IPlotObserver
    {
        /// <summary>
        /// Gets the position of the plot in the graph.
        /// </summary>
        int Index { get; }
    }
}
