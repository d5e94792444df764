/*
 * Supplies table cells that hold double values: three fixed keys pick the live-value, indicator
 * and control templates, and each CreateCellPopup call builds a new TableNumericDoublePopup for
 * the given table and cell.
 */
namespace NationalInstruments.InstrumentFramework.Controls
{
    public class DoubleCellTemplateProviderStrategy : ICellTemplateProviderStrategy
    {
        #region ICellTemplateProviderStrategy

        public string LiveValueTemplateKey { get { return "NumericLiveValue"; } }

        public string IndicatorTemplateKey { get { return "NumericDoubleIndicator"; } }

        public string ControlTemplateKey { get { return "NumericDoubleControl"; } }

        public NationalInstruments.Controls.Tables.View.ICellPopup CreateCellPopup(NationalInstruments.Controls.Tables.View.IScalableConfigurationTable table, NationalInstruments.Controls.Tables.View.ICell cell)
        {
            return new TableNumericDoublePopup(table, cell);
        }

        #endregion
    }
}
