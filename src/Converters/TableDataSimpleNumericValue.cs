namespace NationalInstruments.InstrumentFramework.Converters
{
    /// <summary>
    /// Carries a number alone, as written back to a table cell by its editing popup.
    /// </summary>
    public class TableDataSimpleNumericValue
    {
        /// <summary>
        /// Gets or sets the number.
        /// </summary>
        public object TableDataNumericValue { get; set; }
    }
}
