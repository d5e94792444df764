/*
 * Builds LinePlotRenderer instances for plots: one overload takes a ready Brush, the string
 * overloads first parse a color string with WPF's BrushConverter, and CreatePlotRenderer picks a
 * solid or a dashed line from the plot type. The solid string path checks its string, parses it,
 * then hands the brush to the Brush overload, so both argument checks run in turn.
 */
using System.Windows.Media;
using NationalInstruments.Controls;
using NationalInstruments.Controls.Rendering;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// Provides utilities for <see cref="PlotRenderer"/>.
    /// </summary>
    public static class PlotRendererUtilities
    {
        /// <include file='DocumentationHeaders.xml' path='/doc/docs[@name = "CreateLinePlotRenderer(Brush, Int32)"]/*' />
        public static PlotRenderer CreateLinePlotRenderer(Brush brush, int strokeThickness)
        {
            Verifier.VerifyArgumentIsNotNull(brush, nameof(brush));

            return new LinePlotRenderer
            {
                Stroke = brush,
                StrokeThickness = strokeThickness
            };
        }

        /// <include file='DocumentationHeaders.xml' path='/doc/docs[@name = "CreateLinePlotRenderer(String, Int32)"]/*' />
        public static PlotRenderer CreateLinePlotRenderer(string plotColorAsString, int strokeThickness)
        {
            Verifier.VerifyArgumentIsNotNullOrEmpty(plotColorAsString, nameof(plotColorAsString));

            var converter = new BrushConverter();
            // The as cast turns a converter result that is not a Brush into null, which then meets
            // the null check of the Brush overload.
            return CreateLinePlotRenderer(converter.ConvertFromString(plotColorAsString) as Brush, strokeThickness);
        }

        /// <include file='DocumentationHeaders.xml' path='/doc/docs[@name = "CreatePlotRenderer(String, Int32, PlotType)"]/*' />
        public static PlotRenderer CreatePlotRenderer(string plotColorAsString, int strokeThickness, Converters.PlotType plotType)
        {
            switch (plotType)
            {
                case Converters.PlotType.FrontEndless:
                    return CreateLinePlotRenderer(plotColorAsString, strokeThickness);
                case Converters.PlotType.MiddleEndless:
                    return CreateDashedLinePlotRenderer(plotColorAsString, strokeThickness);
                // Any plot type other than FrontEndless and MiddleEndless gets no renderer, so
                // callers must handle a null result.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Unlike the solid path, this parses the brush itself and adds a dash array of 2 and 2, so
        /// dashes and gaps alternate at equal length.
        /// </summary>
        private static PlotRenderer CreateDashedLinePlotRenderer(string plotColorAsString, int strokeThickness)
        {
            Verifier.VerifyArgumentIsNotNullOrEmpty(plotColorAsString, nameof(plotColorAsString));

            var converter = new BrushConverter();
            var brush = (Brush)converter.ConvertFromString(plotColorAsString);
            return new LinePlotRenderer
            {
                Stroke = brush,
                StrokeThickness = strokeThickness,
                StrokeDashArray = new DoubleCollection { 2, 2 }
            };
        }
    }
}
