using System.Windows;
using NationalInstruments.Controls;
using NationalInstruments.Controls.Internal;
using NationalInstruments.Controls.Primitives;
using System;

namespace NationalInstruments.InstrumentFramework.Controls
	{
	/// <summary>
	/// Formats PrecisionDateTime input to the desired date/time display format, including relative time.
	/// </summary>
	public sealed class TimeAxisFormatter : GeneralValueFormatter
		{
		/// <summary>
		/// Initializes a new instance of the <see cref="TimeAxisFormatter"/> class.
		/// </summary>
		public TimeAxisFormatter()
			{
			}

		/// <summary>
		/// Initializes a new instance of the <see cref="TimeAxisFormatter"/> class.
		/// </summary>
		/// <param name="format">The format to use when formatting datetime values.</param>
		public TimeAxisFormatter(string format)
			: base(format)
			{
			}

		/// <summary>
		/// Initializes a new instance of the <see cref="TimeAxisFormatter"/> class.
		/// </summary>
		/// <param name="format">The format to use when formatting PrecisionDateTime values.</param>
		/// <param name="shortFormat">The shorter format to use when formatting PrecisionDateTime values.</param>
		public TimeAxisFormatter(string format, string shortFormat)
			: base(format, shortFormat)
			{
			}

		/// <summary>
		/// Identifies the StartTime dependency property.
		/// </summary>
		public readonly static DependencyProperty StartTimeProperty = DependencyProperty.Register(
			nameof(StartTime),
			typeof(PrecisionDateTime),
			typeof(TimeAxisFormatter),
			new UIPropertyMetadata(default(PrecisionDateTime))
			);

		/// <summary>
		/// Identifies the AxisFormat dependency property.
		/// </summary>
		public readonly static DependencyProperty AxisFormatProperty = DependencyProperty.Register(
			nameof(AxisFormat),
			typeof(TimeFormat),
			typeof(TimeAxisFormatter),
			new UIPropertyMetadata(TimeFormat.None)
			);

		/// <summary>
		/// The start time in absolute time from which to progress when applying a relative time axis format.
		/// </summary>
		public PrecisionDateTime StartTime
			{
			get
				{
				return (PrecisionDateTime)GetValue(StartTimeProperty);
				}
			set
				{
				SetValue(StartTimeProperty, value);
				}
			}

		/// <summary>
		/// The type of format to use when formatting a PrecisionDateTime value.
		/// </summary>
		/// <remarks>Absolute format will print the stamp in set format. Elapsed time will print the time elapsed from your chosen start time to the waveform's start time.</remarks>
		public TimeFormat AxisFormat
			{
			get
				{
				return (TimeFormat)GetValue(AxisFormatProperty);
				}
			set
				{
				SetValue(AxisFormatProperty, value);
				}
			}

		/// <summary>
		/// Core format method.
		/// </summary>
		/// <typeparam name="TData">Type of value to be formatted.</typeparam>
		/// <param name="value">Value to be formatted.</param>
		/// <param name="args">Description of value to be formatted.</param>
		/// <returns>Formatted string representing value.</returns>
		protected override string FormatCore<TData>(TData value, ValuePresenterArgs args)
			{
			// Only Absolute passes the value through. Every other format, None included, is shown
			// as time elapsed since StartTime. TData must be PrecisionDateTime, or the cast throws
			// InvalidCastException.
			PrecisionDateTime dateTime = AxisFormat.Equals(TimeFormat.Absolute)
			? (PrecisionDateTime)(object)value
			: GetRelativeTimeStamp((PrecisionDateTime)(object)value);

			// Elapsed time is formatted as a timestamp counted from zero, so the date/time format
			// renders the duration.
			return base.FormatCore<PrecisionDateTime>(dateTime, args);
			}

		/// <summary>
		/// Adds 1 ms whenever the span falls less than 0.001 ms short of a whole millisecond. For example,
		/// 999.9999 ms becomes 1000.9999 ms and shows as 1000 ms, while 19 ms stays 19 ms.
		/// </summary>
		static PrecisionTimeSpan RoundOffErrors(PrecisionTimeSpan timeSpan)
			{
			// In cases when milliseconds are stored as 0.9999999 instead of 1, hardware times generate seconds
			// instead of milliseconds. This is an incorrect behavior so we are fixing this by rounding this up.
			if (timeSpan.TotalMilliseconds % 1 > 0.999)
				{
				timeSpan += PrecisionTimeSpan.FromMilliseconds(1);
				}
			return timeSpan;
			}

		/// <summary>
		/// Example: with StartTime 10:00:00.000 and a value of 10:00:01.9999999, the elapsed time is
		/// 1.9999999 s, which rounds to 2.000 s.
		/// </summary>
		PrecisionDateTime GetRelativeTimeStamp(PrecisionDateTime precisionDateTime)
			{
			// If startTime is greater than the timestamp , return zero.
			if (StartTime > precisionDateTime) 
				{
				// This gives the zero timestamp, the same result as zero elapsed time, so the axis
				// never shows a negative duration.
				return new PrecisionDateTime(0, 0, DateTimeKind.Unspecified);
				}

			PrecisionTimeSpan elapsedTime = precisionDateTime - StartTime;
			elapsedTime = RoundOffErrors(elapsedTime);
			
			// Adding the elapsed span to the zero timestamp gives a timestamp whose date/time
			// parts are the duration.
			return new PrecisionDateTime(0, 0, DateTimeKind.Unspecified) + elapsedTime;
			}
		}
	}
