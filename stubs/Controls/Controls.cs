// Stand-in for small types of the maker's control library (NationalInstruments.Controls). Range,
// RangeScaleKind and ValueChangedEventArgs keep what they are built with; the rest are plain
// stand-ins that only let this library's code run.
using System;
using System.Windows;
using System.Windows.Media;

namespace NationalInstruments.Controls
{
    /// <summary>
    /// What caused a value to change.
    /// </summary>
    public enum PropertyChangeSource
    {
        /// <summary>
        /// The user moved a thumb.
        /// </summary>
        Thumb,
    }

    /// <summary>
    /// Data of an event raised when a value changes.
    /// </summary>
    /// <typeparam name="T">The type of the value.</typeparam>
    public class ValueChangedEventArgs<T> : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ValueChangedEventArgs{T}"/> class.
        /// </summary>
        /// <param name="oldValue">The value before the change.</param>
        /// <param name="newValue">The value after the change.</param>
        /// <param name="source">What caused the change.</param>
        public ValueChangedEventArgs(T oldValue, T newValue, PropertyChangeSource source)
        {
            OldValue = oldValue;
            NewValue = newValue;
            Source = source;
        }

        /// <summary>
        /// Gets the value before the change.
        /// </summary>
        public T OldValue { get; }

        /// <summary>
        /// Gets the value after the change.
        /// </summary>
        public T NewValue { get; }

        /// <summary>
        /// Gets what caused the change.
        /// </summary>
        public PropertyChangeSource Source { get; }
    }

    /// <summary>
    /// The size of the scroll bars of a scroll viewer.
    /// </summary>
    public enum NIScrollBarSize
    {
        /// <summary>
        /// The size adapts to the input device.
        /// </summary>
        Adaptive,
    }

    /// <summary>
    /// The shape drawn at a point of a plot.
    /// </summary>
    public abstract class PointShape
    {
        /// <summary>
        /// Draws the shape into its bounding box.
        /// </summary>
        /// <param name="context">The geometry to draw into.</param>
        /// <param name="boundingBox">The box the shape fills.</param>
        public abstract void DrawShape(StreamGeometryContext context, Rect boundingBox);
    }

    /// <summary>
    /// A range of values.
    /// </summary>
    /// <typeparam name="T">The type of the values.</typeparam>
    public struct Range<T>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="Range{T}"/> structure.
        /// </summary>
        /// <param name="minimum">The start of the range.</param>
        /// <param name="maximum">The end of the range.</param>
        public Range(T minimum, T maximum)
        {
            Minimum = minimum;
            Maximum = maximum;
        }

        /// <summary>
        /// Gets the start of the range.
        /// </summary>
        public T Minimum { get; }

        /// <summary>
        /// Gets the end of the range.
        /// </summary>
        public T Maximum { get; }
    }

    /// <summary>
    /// How values are spread along an axis.
    /// </summary>
    public sealed class RangeScaleKind
    {
        private RangeScaleKind()
        {
        }

        /// <summary>
        /// Gets the linear scale.
        /// </summary>
        public static RangeScaleKind Linear { get; } = new RangeScaleKind();

        /// <summary>
        /// Gets the base-10 logarithmic scale.
        /// </summary>
        public static RangeScaleKind LogarithmBase10 { get; } = new RangeScaleKind();
    }
}
