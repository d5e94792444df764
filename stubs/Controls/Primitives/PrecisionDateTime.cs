// Stand-in for the maker's precise timestamps (NationalInstruments.Controls.Primitives): working
// replacements with exact arithmetic and comparison, to the 100 ns tick.
using System;

namespace NationalInstruments.Controls.Primitives
{
    /// <summary>
    /// A timestamp counted in seconds and ticks from 0001-01-01 00:00:00.
    /// </summary>
    public struct PrecisionDateTime
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PrecisionDateTime"/> structure.
        /// </summary>
        /// <param name="seconds">Whole seconds since 0001-01-01 00:00:00.</param>
        /// <param name="ticks">Further 100 ns ticks.</param>
        /// <param name="kind">Whether the timestamp is local, UTC or neither.</param>
        public PrecisionDateTime(long seconds, long ticks, DateTimeKind kind)
            : this(new DateTime(seconds * TimeSpan.TicksPerSecond + ticks, kind))
        {
        }

        private PrecisionDateTime(DateTime dateTime)
        {
            DateTime = dateTime;
        }

        /// <summary>
        /// Gets the timestamp as a <see cref="System.DateTime"/>.
        /// </summary>
        internal DateTime DateTime { get; }

        /// <summary>
        /// Tells whether the first timestamp is later than the second.
        /// </summary>
        public static bool operator >(PrecisionDateTime left, PrecisionDateTime right) => left.DateTime > right.DateTime;

        /// <summary>
        /// Tells whether the first timestamp is earlier than the second.
        /// </summary>
        public static bool operator <(PrecisionDateTime left, PrecisionDateTime right) => left.DateTime < right.DateTime;

        /// <summary>
        /// Gets the time from the second timestamp to the first.
        /// </summary>
        public static PrecisionTimeSpan operator -(PrecisionDateTime left, PrecisionDateTime right) => new PrecisionTimeSpan(left.DateTime - right.DateTime);

        /// <summary>
        /// Moves a timestamp by a span.
        /// </summary>
        public static PrecisionDateTime operator +(PrecisionDateTime dateTime, PrecisionTimeSpan span) => new PrecisionDateTime(dateTime.DateTime + span.TimeSpan);
    }

    /// <summary>
    /// A span of time, to the 100 ns tick.
    /// </summary>
    public struct PrecisionTimeSpan
    {
        internal PrecisionTimeSpan(TimeSpan timeSpan)
        {
            TimeSpan = timeSpan;
        }

        /// <summary>
        /// Gets the whole span in milliseconds, fractions of a millisecond included.
        /// </summary>
        public double TotalMilliseconds => TimeSpan.TotalMilliseconds;

        internal TimeSpan TimeSpan { get; }

        /// <summary>
        /// Makes a span of the given milliseconds, rounded to the nearest tick.
        /// </summary>
        /// <param name="milliseconds">The length of the span.</param>
        /// <returns>The span.</returns>
        public static PrecisionTimeSpan FromMilliseconds(double milliseconds) =>
            new PrecisionTimeSpan(TimeSpan.FromTicks((long)Math.Round(milliseconds * TimeSpan.TicksPerMillisecond)));

        /// <summary>
        /// Adds two spans.
        /// </summary>
        public static PrecisionTimeSpan operator +(PrecisionTimeSpan left, PrecisionTimeSpan right) => new PrecisionTimeSpan(left.TimeSpan + right.TimeSpan);
    }
}
