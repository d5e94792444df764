using System.Windows.Media;

namespace NationalInstruments.InstrumentFramework.Converters
{
    /// <summary>
    /// The value of a table cell that holds a colour.
    /// </summary>
    public interface ITableDataColorValue
    {
        /// <summary>
        /// Gets the colour, shown by the ColorIndicator template.
        /// </summary>
        Color TableDataColorValue { get; }
    }
}
