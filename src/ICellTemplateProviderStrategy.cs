using NationalInstruments.Controls.Tables.View;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// Supplies the template keys and the editing popup for the cells of one column value type.
    /// </summary>
    public interface ICellTemplateProviderStrategy
    {
        /// <summary>
        /// Gets the key of the template used for live data columns.
        /// </summary>
        string LiveValueTemplateKey { get; }

        /// <summary>
        /// Gets the key of the template used for read-only columns.
        /// </summary>
        string IndicatorTemplateKey { get; }

        /// <summary>
        /// Gets the key of the template used for editable columns.
        /// </summary>
        string ControlTemplateKey { get; }

        /// <summary>
        /// Creates the popup that edits the given cell.
        /// </summary>
        /// <param name="table">The table the popup is spawned for.</param>
        /// <param name="cell">The cell to edit.</param>
        /// <returns>The popup for the cell.</returns>
        ICellPopup CreateCellPopup(IScalableConfigurationTable table, ICell cell);
    }
}
