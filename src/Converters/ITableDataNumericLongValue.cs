namespace NationalInstruments.InstrumentFramework.Converters
{
    /// <summary>
    /// The value of a table cell that holds a long.
    /// </summary>
    public interface ITableDataNumericLongValue : ITableDataNumericValue
    {
    }
}
