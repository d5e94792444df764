using NationalInstruments.Controls;

namespace NationalInstruments.InstrumentFramework.Converters
{
    /// <summary>
    /// The value of a numeric table cell, with what its editor needs to show and limit it.
    /// </summary>
    public interface ITableDataNumericValue
    {
        /// <summary>
        /// Gets the formatter that shows the number.
        /// </summary>
        GeneralValueFormatter TableDataValueFormatter { get; }

        /// <summary>
        /// Gets the number.
        /// </summary>
        object TableDataNumericValue { get; }

        /// <summary>
        /// Gets the largest number the cell accepts.
        /// </summary>
        object TableDataNumericMaximumValue { get; }

        /// <summary>
        /// Gets the smallest number the cell accepts.
        /// </summary>
        object TableDataNumericMinimumValue { get; }

        /// <summary>
        /// Gets the units of the number, ready to show.
        /// </summary>
        string FormattedUnits { get; }
    }
}
