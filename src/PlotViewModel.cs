using System.Windows;
using System.Windows.Media;
using NationalInstruments.Controls;
using NationalInstruments.Controls.Primitives;
using NationalInstruments.Controls.Rendering;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// View model that exposes properties that are useful for data binding in ItemsControl and
    /// can resolve to a Plot when Visibility is Visible.
    /// </summary>
    public sealed class PlotViewModel : IPlotViewModel
    {
        /// <summary>
        /// This is assigned only by CreatePlot. The setters forward their changes only to the most
        /// recently created plot.
        /// </summary>
        private Plot plot;
        private PlotRenderer plotRenderer;
        private Visibility visibility;
        /// <summary>
        /// The default render order is -1 until ZIndex is set.
        /// </summary>
        private int zIndex = -1;

        /// <summary>
        /// Initializes a new instance of the <see cref="PlotViewModel"/> class.
        /// </summary>
        /// <param name="plotRenderer">The plot renderer to paint the plot.</param>
        /// <param name="visibility">The visibility of the plot.</param>
        /// <param name="verticalScale">The vertical scale of the plot.</param>
        /// <param name="horizontalScale">The horizontal scale of the plot.</param>
        public PlotViewModel(
            PlotRenderer plotRenderer,
            Visibility visibility,
            ICartesianAxis verticalScale = null,
            ICartesianAxis horizontalScale = null)
        {
            this.plotRenderer = plotRenderer;
            // This goes through the property, but no plot exists yet, so the value is only stored.
            Visibility = visibility;
            VerticalScale = verticalScale;
            HorizontalScale = horizontalScale;
        }

        /// <summary>
        /// Gets or sets the plot renderer to paint the plot.
        /// </summary>
        public PlotRenderer PlotRenderer
        {
            get
            {
                return plotRenderer;
            }

            set
            {
                plotRenderer = value;
                if (plot != null)
                {
                    plot.Renderer = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the visibility of the plot.
        /// </summary>
        public Visibility Visibility
        {
            get
            {
                return visibility;
            }

            set
            {
                visibility = value;
                if (plot != null)
                {
                    plot.Visibility = value;
                }
            }
        }

        /// <summary>
        /// Gets the vertical scale used by the plot.
        /// </summary>
        public ICartesianAxis VerticalScale { get; }

        /// <summary>
        /// Gets the horizontal scale used by the plot.
        /// </summary>
        public ICartesianAxis HorizontalScale { get; }

        /// <summary>
        /// Gets or sets the render order of the plot.
        /// </summary>
        public int ZIndex
        {
            get
            {
                return zIndex;
            }

            set
            {
                // Unchanged values are not forwarded to the plot.
                if (zIndex != value)
                {
                    zIndex = value;
                    if (plot != null)
                    {
                        plot.ZIndex = zIndex;
                    }
                }
            }
        }

        /// <summary>
        /// Method that creates a PlotRenderer with a LinePlotRenderer.
        /// </summary>
        /// <param name="brush">Brush that defines the color of plot representing the data with
        ///  the supplied renderer.</param>
        /// <param name="strokeThickness">StrokeThickness of the plot representing the data
        /// with the supplied renderer.</param>
        /// <exception cref="System.ArgumentNullException">brush is null.</exception>
        /// <returns>PlotRenderer to paint the plot.</returns>
        public static PlotRenderer CreateLinePlotRenderer(Brush brush, int strokeThickness)
        {
            // A null brush is rejected here, before any renderer is built.
            Verifier.VerifyArgumentIsNotNull(brush, nameof(brush));

            return new LinePlotRenderer()
            {
                Stroke = brush,
                StrokeThickness = strokeThickness,
            };
        }

        /// <summary>
        /// Method that creates a PlotRenderer with a LinePlotRenderer.
        /// </summary>
        /// <param name="plotColorAsString">String that defines the color of plot representing the data with
        ///  the supplied renderer.</param>
        /// <param name="strokeThickness">StrokeThickness of the plot representing the data
        /// with the supplied renderer.</param>
        /// <exception cref="System.ArgumentNullException">plotColorAsString is null or empty.</exception>
        /// <returns>PlotRenderer to paint the plot.</returns>
        public static PlotRenderer CreateLinePlotRenderer(string plotColorAsString, int strokeThickness)
        {
            Verifier.VerifyArgumentIsNotNullOrEmpty(plotColorAsString, nameof(plotColorAsString));

            // The string is parsed by WPF's BrushConverter, so it accepts whatever that converter
            // accepts, such as named colours or hex forms.
            return CreateLinePlotRenderer(new BrushConverter().ConvertFromString(plotColorAsString) as Brush, strokeThickness);
        }

        /// <summary>
        /// Method that creates a Plot with a LinePlotRenderer.
        /// </summary>
        /// <returns>Plot to be rendered on the chart.</returns>
        public Plot CreatePlot()
        {
            // Each call creates a new plot and replaces the reference. Earlier plots stop
            // receiving PlotRenderer, Visibility and ZIndex changes.
            plot = new Plot
            {
                Renderer = PlotRenderer,
                Visibility = Visibility
            };

            // A null scale is not assigned, so the plot keeps its own default axis.
            if (VerticalScale != null)
            {
                plot.VerticalScale = VerticalScale;
            }

            if (HorizontalScale != null)
            {
                plot.HorizontalScale = HorizontalScale;
            }

            // ZIndex is copied even at -1, so the plot always matches this view model's value.
            plot.ZIndex = ZIndex;

            return plot;
        }
    }
}
