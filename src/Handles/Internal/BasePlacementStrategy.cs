/*
 * Translates a handle's Position plus Offset into a horizontal pixel shift, and turns mouse
 * movement in pixels back into a change of Position. Each strategy uses its own unit: divisions,
 * fractions of the width, or raw pixels. Zero is the center, and the on-screen range is symmetric
 * around it. The element's size is read on every call, so the same Position moves with layout.
 */
using System.Windows;

namespace NationalInstruments.InstrumentFramework.Controls.Handles.Internal
{
    internal abstract class BasePlacementStrategy : IPlacementStrategy
    {
        private readonly FrameworkElement _element;
        /// <summary>
        /// Either +1 or -1. It is multiplied into both the translation and the drag delta, so a
        /// reversed handle still moves with the mouse.
        /// </summary>
        protected double Direction { get; private set; }
        /// <summary>
        /// Read from ActualWidth on each call rather than cached, so results follow the element's
        /// current size.
        /// </summary>
        protected double Width { get { return _element.ActualWidth; } }
        protected double Height { get { return _element.ActualHeight; } }

        public abstract double MinimumOnScreenPosition { get; }
        public abstract double MaximumOnScreenPosition { get; }

        public abstract double TranslationX(double position, double offset);
        public abstract double TranslationY(double position, double offset);
        public abstract double GetPositionDelta(Vector pixelChange);

        protected BasePlacementStrategy(FrameworkElement element, bool reverseDirection)
        {
            _element = element;
            Direction = reverseDirection ? -1 : 1;
        }
    }
    internal sealed class HorizontalHandleDivisionPlacement : BasePlacementStrategy
    {
        private readonly IDivisionInformation _divisionInformation;

        public HorizontalHandleDivisionPlacement(FrameworkElement element, IDivisionInformation divisionHelper, bool reverseDirection)
            : base(element, reverseDirection)
        {
            _divisionInformation = divisionHelper;
        }

        public override double MinimumOnScreenPosition
        {
            // With 10 horizontal divisions the on-screen range is -5 to 5, centered on zero.
            get { return -Handle.PercentAtEdgeOfScreen * _divisionInformation.HorizontalDivisions; }
        }

        public override double MaximumOnScreenPosition
        {
            get { return Handle.PercentAtEdgeOfScreen * _divisionInformation.HorizontalDivisions; }
        }

        public override double TranslationX(double position, double offset)
        {
            // Example: position 2, offset 0, width 400 and 10 divisions give 2 * 400 / 10 = 80 px
            // right, or -80 when reversed.
            return (position + offset) * Width / _divisionInformation.HorizontalDivisions * Direction;
        }

        public override double TranslationY(double position, double offset)
        {
            return 0;
        }

        public override double GetPositionDelta(Vector pixelChange)
        {
            // Inverse of TranslationX: an 80 px drag at width 400 with 10 divisions is 80 / 400 *
            // 10 = 2 divisions.
            return pixelChange.X / Width * _divisionInformation.HorizontalDivisions * Direction;
        }
    }
    internal sealed class HorizontalHandlePercentagePlacement : BasePlacementStrategy
    {
        public HorizontalHandlePercentagePlacement(FrameworkElement element, bool reverseDirection)
            : base(element, reverseDirection)
        { }

        public override double MinimumOnScreenPosition
        {
            get { return -Handle.PercentAtEdgeOfScreen; }
        }

        public override double MaximumOnScreenPosition
        {
            get { return Handle.PercentAtEdgeOfScreen; }
        }

        public override double TranslationX(double position, double offset)
        {
            // Example: position 0.25 at width 400 gives 100 px. Position ±0.5 lands at ±200,
            // exactly half the width.
            return (position + offset) * Width * Direction;
        }

        public override double TranslationY(double position, double offset)
        {
            return 0;
        }

        public override double GetPositionDelta(Vector pixelChange)
        {
            return pixelChange.X / Width * Direction;
        }
    }
    internal sealed class HorizontalHandlePixelPlacement : BasePlacementStrategy
    {
        public HorizontalHandlePixelPlacement(FrameworkElement element, bool reverseDirection)
            : base(element, reverseDirection)
        { }

        public override double MinimumOnScreenPosition
        {
            // Bounds scale with size: a width of 400 allows -200 to 200 pixels.
            get { return -Handle.PercentAtEdgeOfScreen * Width; }
        }

        public override double MaximumOnScreenPosition
        {
            get { return Handle.PercentAtEdgeOfScreen * Width; }
        }

        public override double TranslationX(double position, double offset)
        {
            // Position is already in pixels here, so only the direction sign is applied.
            return (position + offset) * Direction;
        }

        public override double TranslationY(double position, double offset)
        {
            return 0;
        }

        public override double GetPositionDelta(Vector pixelChange)
        {
            return pixelChange.X * Direction;
        }
    }
}
