namespace NationalInstruments.InstrumentFramework.Converters
{
    /// <summary>
    /// The value of a table cell that holds a double.
    /// </summary>
    public interface ITableDataNumericDoubleValue : ITableDataNumericValue
    {
    }
}
