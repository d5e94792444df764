// Stand-in for the maker's value formatter (NationalInstruments.Controls): a working replacement
// that formats a value with its format string, a PrecisionDateTime as its date and time.
using System;
using System.Globalization;
using System.Windows;
using NationalInstruments.Controls.Internal;
using NationalInstruments.Controls.Primitives;

namespace NationalInstruments.Controls
{
    /// <summary>
    /// Formats values for display with a .NET format string.
    /// </summary>
    public class GeneralValueFormatter : DependencyObject
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="GeneralValueFormatter"/> class with the general format.
        /// </summary>
        public GeneralValueFormatter()
            : this(null, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GeneralValueFormatter"/> class.
        /// </summary>
        /// <param name="format">The format of values.</param>
        public GeneralValueFormatter(string format)
            : this(format, null)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="GeneralValueFormatter"/> class.
        /// </summary>
        /// <param name="format">The format of values.</param>
        /// <param name="shortFormat">The format of values where space is short.</param>
        public GeneralValueFormatter(string format, string shortFormat)
        {
            Format = format;
            ShortFormat = shortFormat;
        }

        /// <summary>
        /// Gets the format of values; null is the general format.
        /// </summary>
        public string Format { get; }

        /// <summary>
        /// Gets the format of values where space is short.
        /// </summary>
        public string ShortFormat { get; }

        /// <summary>
        /// Formats a value through <see cref="FormatCore{TData}"/>, as the controls that show values do.
        /// </summary>
        internal string FormatValue<TData>(TData value) => FormatCore(value, null);

        /// <summary>
        /// Formats a value with <see cref="Format"/> in the current culture.
        /// </summary>
        /// <typeparam name="TData">The type of the value.</typeparam>
        /// <param name="value">The value.</param>
        /// <param name="args">Where the value is shown.</param>
        /// <returns>The text of the value.</returns>
        protected virtual string FormatCore<TData>(TData value, ValuePresenterArgs args)
        {
            object data = value is PrecisionDateTime time ? time.DateTime : (object)value;
            return data is IFormattable formattable
                ? formattable.ToString(Format, CultureInfo.CurrentCulture)
                : Convert.ToString(data, CultureInfo.CurrentCulture);
        }
    }
}
