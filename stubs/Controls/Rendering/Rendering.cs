// Stand-in for the maker's graph renderer (NationalInstruments.Controls.Rendering): plain
// stand-ins that only let this library's code run; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace NationalInstruments.Controls.Rendering
{
    /// <summary>
    /// Clears the persisted drawing state of a graph.
    /// </summary>
    public static class Phosphor
    {
        /// <summary>
        /// Clears the persisted drawing state of the graph.
        /// </summary>
        /// <param name="graph">The graph.</param>
        public static void ClearState(Graph graph)
        {
        }
    }

    /// <summary>
    /// Draws a plot.
    /// </summary>
    public class PlotRenderer
    {
    }

    /// <summary>
    /// Draws a plot as a line.
    /// </summary>
    public class LinePlotRenderer : PlotRenderer
    {
        /// <summary>
        /// Gets or sets the brush of the line.
        /// </summary>
        public Brush Stroke { get; set; }

        /// <summary>
        /// Gets or sets the thickness of the line.
        /// </summary>
        public double StrokeThickness { get; set; }

        /// <summary>
        /// Gets or sets the dash pattern of the line; null draws it solid.
        /// </summary>
        public DoubleCollection StrokeDashArray { get; set; }
    }

    /// <summary>
    /// The directions in which a line renderer draws.
    /// </summary>
    [Flags]
    public enum LineRendererOrientation
    {
        /// <summary>
        /// A horizontal line.
        /// </summary>
        Horizontal = 1,

        /// <summary>
        /// A vertical line.
        /// </summary>
        Vertical = 2,

        /// <summary>
        /// A horizontal and a vertical line.
        /// </summary>
        Both = Horizontal | Vertical,
    }

    /// <summary>
    /// The passes of a graph's drawing that a renderer takes part in.
    /// </summary>
    [Flags]
    public enum SupportedRenderModes
    {
        /// <summary>
        /// The pass behind the plots.
        /// </summary>
        Background = 1,

        /// <summary>
        /// The pass in front of the plots.
        /// </summary>
        Foreground = 2,

        /// <summary>
        /// The pass of the plots.
        /// </summary>
        Plot = 4,
    }

    /// <summary>
    /// Something a graph draws.
    /// </summary>
    public interface IRenderable
    {
        /// <summary>
        /// Occurs when the renderable needs to be drawn again.
        /// </summary>
        event EventHandler<RenderInvalidatedEventArgs> Invalidated;

        /// <summary>
        /// Gets the passes the renderable takes part in.
        /// </summary>
        SupportedRenderModes SupportedRenderModes { get; }

        /// <summary>
        /// Draws the renderable.
        /// </summary>
        /// <param name="renderArgs">Where to draw.</param>
        void Render(RenderArgs renderArgs);
    }

    /// <summary>
    /// Data of a request to draw.
    /// </summary>
    public class RenderArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RenderArgs"/> class.
        /// </summary>
        /// <param name="renderTarget">Where to draw.</param>
        public RenderArgs(RenderTarget renderTarget)
        {
            RenderTarget = renderTarget;
        }

        /// <summary>
        /// Gets where to draw.
        /// </summary>
        public RenderTarget RenderTarget { get; }
    }

    /// <summary>
    /// The surface a graph draws on.
    /// </summary>
    public class RenderTarget
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RenderTarget"/> class.
        /// </summary>
        /// <param name="size">The size of the surface.</param>
        public RenderTarget(Size size)
        {
            Size = size;
        }

        /// <summary>
        /// Gets the size of the surface.
        /// </summary>
        public Size Size { get; }

        /// <summary>
        /// Draws a line across the whole surface.
        /// </summary>
        /// <param name="options">The pen of the line.</param>
        /// <param name="orientation">The direction of the line.</param>
        /// <param name="relativeOffset">Where the line crosses, as a fraction of the surface.</param>
        public void DrawConstantLine(RenderTargetOptions options, Orientation orientation, double relativeOffset)
        {
        }
    }

    /// <summary>
    /// The pen options of a drawing, each read from a property of its owner.
    /// </summary>
    public class RenderTargetOptions
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RenderTargetOptions"/> class.
        /// </summary>
        /// <param name="owner">The object whose properties the options read.</param>
        /// <param name="options">The options.</param>
        public RenderTargetOptions(DependencyObject owner, IEnumerable<RenderTargetOption> options)
        {
        }
    }

    /// <summary>
    /// One pen option, read from a dependency property of its owner.
    /// </summary>
    public class RenderTargetOption
    {
        private RenderTargetOption()
        {
        }

        /// <summary>
        /// Makes an option that reads a pen option from a dependency property.
        /// </summary>
        /// <param name="property">The pen option.</param>
        /// <param name="source">The dependency property.</param>
        /// <returns>The option.</returns>
        public static RenderTargetOption CreateBinding(RenderTargetOptionsProperty property, DependencyProperty source)
        {
            return new RenderTargetOption();
        }
    }

    /// <summary>
    /// The options of a pen.
    /// </summary>
    public enum RenderTargetOptionsProperty
    {
        /// <summary>
        /// The brush of the line.
        /// </summary>
        StrokeBrush,

        /// <summary>
        /// The dash pattern of the line.
        /// </summary>
        StrokeDashArray,

        /// <summary>
        /// The thickness of the line.
        /// </summary>
        StrokeThickness,

        /// <summary>
        /// Whether the line snaps to device pixels.
        /// </summary>
        SnapsToDevicePixels,
    }

    /// <summary>
    /// Data of a request to draw again.
    /// </summary>
    public class RenderInvalidatedEventArgs : EventArgs
    {
        /// <summary>
        /// Gets the request raised when the look of a renderable changed.
        /// </summary>
        public static RenderInvalidatedEventArgs VisualChange { get; } = new RenderInvalidatedEventArgs();
    }
}
