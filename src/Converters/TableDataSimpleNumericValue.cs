using NationalInstruments.Controls;

namespace NationalInstruments.InstrumentFramework.Converters
{
    /// <summary>
    /// Carries a number, as written back to a table cell by its editing popup, with the formatter,
    /// limits and units of the value it replaces.
    /// </summary>
    public class TableDataSimpleNumericValue : ITableDataNumericValue
    {
        /// <summary>
        /// Initializes a new instance that keeps the formatter, limits and units of the given value.
        /// </summary>
        /// <param name="previousValue">The value that the number replaces.</param>
        public TableDataSimpleNumericValue(ITableDataNumericValue previousValue)
        {
            TableDataValueFormatter = previousValue.TableDataValueFormatter;
            TableDataNumericMaximumValue = previousValue.TableDataNumericMaximumValue;
            TableDataNumericMinimumValue = previousValue.TableDataNumericMinimumValue;
            FormattedUnits = previousValue.FormattedUnits;
        }

        /// <summary>
        /// Gets or sets the number.
        /// </summary>
        public object TableDataNumericValue { get; set; }

        /// <inheritdoc />
        public GeneralValueFormatter TableDataValueFormatter { get; }

        /// <inheritdoc />
        public object TableDataNumericMaximumValue { get; }

        /// <inheritdoc />
        public object TableDataNumericMinimumValue { get; }

        /// <inheritdoc />
        public string FormattedUnits { get; }
    }
}
