using NationalInstruments.Controls.Tables.View;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// Creates the popups used to edit the cells of a data grid.
    /// </summary>
    public interface IDataGridCellPopupProvider
    {
        /// <summary>
        /// Creates the popup that edits the given cell.
        /// </summary>
        /// <param name="table">The table the popup is spawned for.</param>
        /// <param name="cell">The cell to edit.</param>
        /// <returns>The popup for the cell.</returns>
        ICellPopup CreateCellPopup(IScalableConfigurationTable table, ICell cell);
    }
}
