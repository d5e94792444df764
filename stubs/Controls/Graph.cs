// Stand-in for the maker's graph control (NationalInstruments.Controls): the graph, its plots and
// layers are plain stand-ins that only let this library's code run; they draw nothing. Cursor does
// the work its callers compute through: it keeps its data position and raises PositionChanged.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using NationalInstruments.Controls.Primitives;
using NationalInstruments.Controls.Rendering;

namespace NationalInstruments.Controls
{
    /// <summary>
    /// A graph: holds its plots, axes, default plot renderers and other children.
    /// </summary>
    public class Graph : FrameworkElement
    {
        /// <summary>
        /// Gets the plots of the graph.
        /// </summary>
        public IList Plots { get; } = new ObservableCollection<object>();

        /// <summary>
        /// Gets the axes of the graph.
        /// </summary>
        public IList Axes { get; } = new ObservableCollection<object>();

        /// <summary>
        /// Gets the renderers used by plots that have none of their own.
        /// </summary>
        public IList DefaultPlotRenderers { get; } = new ObservableCollection<object>();

        /// <summary>
        /// Gets the other children of the graph, such as cursors and renderers.
        /// </summary>
        public IList Children { get; } = new ObservableCollection<object>();
    }

    /// <summary>
    /// A cursor on a graph, placed at a data position.
    /// </summary>
    public class Cursor : FrameworkElement
    {
        /// <summary>
        /// Identifies the <see cref="ZIndex"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ZIndexProperty =
            DependencyProperty.Register("ZIndex", typeof(int), typeof(Cursor), new PropertyMetadata(0));

        /// <summary>
        /// Occurs when the data position of the cursor changes.
        /// </summary>
        public event EventHandler PositionChanged;

        /// <summary>
        /// Gets the data position of the cursor, one entry per axis.
        /// </summary>
        public object[] Value { get; private set; } = new object[0];

        /// <summary>
        /// Gets or sets whether the cursor snaps to the data of a plot.
        /// </summary>
        public bool SnapToData { get; set; }

        /// <summary>
        /// Moves the cursor to a data position.
        /// </summary>
        /// <param name="position">The position, one entry per axis.</param>
        public void SetDataPosition(double[] position)
        {
            Value = Array.ConvertAll(position, coordinate => (object)coordinate);
            PositionChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// The base of the plots of a graph.
    /// </summary>
    public class PlotBase : FrameworkElement
    {
    }

    /// <summary>
    /// A plot drawn by a <see cref="PlotRenderer"/>.
    /// </summary>
    public class RenderablePlot : PlotBase
    {
        /// <summary>
        /// Identifies the <see cref="Renderer"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty RendererProperty =
            DependencyProperty.Register("Renderer", typeof(PlotRenderer), typeof(RenderablePlot));

        /// <summary>
        /// Identifies the <see cref="ZIndex"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty ZIndexProperty =
            DependencyProperty.Register("ZIndex", typeof(int), typeof(RenderablePlot), new PropertyMetadata(0));

        /// <summary>
        /// Gets or sets the renderer that draws the plot.
        /// </summary>
        public PlotRenderer Renderer
        {
            get { return (PlotRenderer)GetValue(RendererProperty); }
            set { SetValue(RendererProperty, value); }
        }

        /// <summary>
        /// Gets or sets the render order of the plot.
        /// </summary>
        public int ZIndex
        {
            get { return (int)GetValue(ZIndexProperty); }
            set { SetValue(ZIndexProperty, value); }
        }
    }

    /// <summary>
    /// A plot on a horizontal and a vertical scale.
    /// </summary>
    public class Plot : RenderablePlot
    {
        /// <summary>
        /// Identifies the <see cref="VerticalScale"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty VerticalScaleProperty =
            DependencyProperty.Register("VerticalScale", typeof(ICartesianAxis), typeof(Plot));

        /// <summary>
        /// Identifies the <see cref="HorizontalScale"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty HorizontalScaleProperty =
            DependencyProperty.Register("HorizontalScale", typeof(ICartesianAxis), typeof(Plot));

        /// <summary>
        /// Gets or sets the vertical scale of the plot.
        /// </summary>
        public ICartesianAxis VerticalScale
        {
            get { return (ICartesianAxis)GetValue(VerticalScaleProperty); }
            set { SetValue(VerticalScaleProperty, value); }
        }

        /// <summary>
        /// Gets or sets the horizontal scale of the plot.
        /// </summary>
        public ICartesianAxis HorizontalScale
        {
            get { return (ICartesianAxis)GetValue(HorizontalScaleProperty); }
            set { SetValue(HorizontalScaleProperty, value); }
        }
    }

    /// <summary>
    /// An axis of a cartesian graph.
    /// </summary>
    public interface ICartesianAxis
    {
    }

    /// <summary>
    /// Selects the plots a graph searches, for example for a cursor to snap to.
    /// </summary>
    public abstract class PlotsToSearch
    {
        /// <summary>
        /// Gets whether collapsed plots are searched too.
        /// </summary>
        public abstract bool IncludeCollapsedPlots { get; }

        /// <summary>
        /// Gets the name of the selection.
        /// </summary>
        public abstract string Name { get; }

        /// <summary>
        /// Selects the plots to search from the given ones.
        /// </summary>
        /// <param name="plots">The plots of the graph.</param>
        /// <returns>The plots to search.</returns>
        protected abstract IEnumerable<IPlotObserver> FilterCore(IEnumerable<IPlotObserver> plots);
    }

    /// <summary>
    /// The layer of a graph that an annotation is drawn in.
    /// </summary>
    public enum GraphLayerPosition
    {
        /// <summary>
        /// Drawn above the plots.
        /// </summary>
        AboveData,
    }

    /// <summary>
    /// Places the children of a graph in layers.
    /// </summary>
    public static class LayeredGraph
    {
        /// <summary>
        /// Identifies the Position attached property.
        /// </summary>
        public static readonly DependencyProperty PositionProperty =
            DependencyProperty.RegisterAttached("Position", typeof(GraphLayerPosition), typeof(LayeredGraph));

        /// <summary>
        /// Sets the layer of a child of a graph.
        /// </summary>
        /// <param name="element">The child.</param>
        /// <param name="position">The layer.</param>
        public static void SetPosition(DependencyObject element, GraphLayerPosition position)
        {
            element.SetValue(PositionProperty, position);
        }
    }
}
