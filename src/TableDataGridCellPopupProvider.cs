/*
 * Makes cell popups by column type: types listed in TableDataGridBehavior.Strategies use their
 * strategy, all others use a plain ShellSctDataViewerBehavior.
 */
using NationalInstruments.Controls.Shell;
using NationalInstruments.Controls.Tables.View;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// Default implementation of the <see cref="IDataGridCellPopupProvider" /> interface.
    /// </summary>
    public class TableDataGridCellPopupProvider : IDataGridCellPopupProvider
    {
        private readonly SctDataViewerBehavior _defaultTableBehavior = new ShellSctDataViewerBehavior();

        public ICellPopup CreateCellPopup(IScalableConfigurationTable table, ICell cell)
        {
            // The lookup matches the exact Type, so a derived type that is not listed takes the
            // default path.
            if (TableDataGridBehavior.Strategies.TryGetValue(cell.Column.Type, out var strategy))
            {
                return strategy.CreateCellPopup(table, cell);
            }
            else
            {
                var popup = _defaultTableBehavior.CreateCellPopup(table, cell);

                if (popup is ShellSctComboBoxCellPopup comboBoxCellPopup)
                {
                    // A default combo box popup is returned with editing turned off; other popup
                    // kinds pass through unchanged.
                    comboBoxCellPopup.IsComboBoxEditable = false;
                    return comboBoxCellPopup;
                }

                return popup;
            }
        }
    }
}
