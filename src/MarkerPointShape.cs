using System.Windows;
using System.Windows.Media;
using NationalInstruments.Controls;
using NationalInstruments.Core;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// A PointShape to be used in graphs with markers. The peak is positioned above the center of
    /// the bounding box by <see cref="MarkerBottomOffset"/> relative to the total desired marker height.
    /// </summary>
    public sealed class MarkerPointShape : PointShape
    {
        // Offset of the tip of the marker from the layout bounds in points
        // As many devs are creating their own markers, making all marker dev easier by using the same offset and corresponding margin.
        // Not increasing the height of the visible marker because its making the markers look big especially in 4k monitors.
        public const double MarkerBottomOffset = 1;
        public const double MarkerHeight = 8;
        private const double TotalMarkerDesiredWidth = 11;
        private const double TotalMarkerDesiredHeight = 18;

        /// <summary>
        /// The size callers should reserve for the marker: 11 wide by 18 tall.
        /// </summary>
        public Size BoundsOfDesiredMarkerPoints => new Size(TotalMarkerDesiredWidth, TotalMarkerDesiredHeight);

        /// <inheritdoc />
        public override void DrawShape(StreamGeometryContext context, Rect boundingBox)
        {
            var boundingCenter = boundingBox.GetCenter();
            // The peak is raised above the center by 1/18 of the box height, so the offset scales
            // with the box. An 18-tall box gives 1 unit and a 36-tall box gives 2.
            var peakPoint = new Point(boundingCenter.X, boundingCenter.Y - (MarkerBottomOffset / TotalMarkerDesiredHeight * boundingBox.Height));
            // The first segment to the peak is not stroked. The visible outline is only top-left,
            // top-right and peak.
            context.BeginFigure(boundingBox.BottomLeft, true, false);
            context.LineTo(peakPoint, false, false);
            context.LineTo(boundingBox.TopRight, true, true);
            context.LineTo(boundingBox.TopLeft, true, true);
            context.LineTo(peakPoint, true, true);
        }
    }
}
