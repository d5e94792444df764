using NationalInstruments.Controls.Tables.View;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// The TemplateProviderStrategy encapsulates specific behaviors in
    /// <see cref="ScalableDataGrid"/>, including both the retrieval of templates
    /// as well as the creation of cell popups. This class contains the
    /// relevant specific behaviors for Longs.
    /// </summary>
    public class LongCellTemplateProviderStrategy : ICellTemplateProviderStrategy
    {
        /// <summary>
        /// Gets the key used to look up the live value template in the
        /// ScalableDataGrid style's TemplateDictionary.
        /// </summary>
        public string LiveValueTemplateKey => "NumericLiveValue";

        /// <summary>
        /// Gets the key used to look up the indicator template in the
        /// ScalableDataGrid style's TemplateDictionary.
        /// </summary>
        public string IndicatorTemplateKey => "NumericInt64Indicator";

        /// <summary>
        /// Gets the key used to look up the control template in the
        /// ScalableDataGrid style's TemplateDictionary.
        /// </summary>
        public string ControlTemplateKey => "NumericInt64Control";

        /// <summary>
        /// Creates the supported numeric popup to edit long values.
        ///
        /// In virtual mode, we cannot use a standard NumericPopup because virtual
        /// mode requires a fixed size CellPopup.
        /// </summary>
        /// <param name="table">The <see cref="IScalableConfigurationTable"/> the popup is being
        /// spawned for.</param>
        /// <param name="cell">The <see cref="ICell"/> causing the popup to be spawned.</param>
        public ICellPopup CreateCellPopup(IScalableConfigurationTable table, ICell cell)
        {
            // A new popup is built on every call from the table and cell, so nothing carries over
            // between edits. The keys above must match entries in the ScalableDataGrid style's
            // TemplateDictionary. Live values use the general numeric template, while indicator
            // and control use Int64 templates.
            return new TableNumericLongPopup(table, cell);
        }
    }
}
