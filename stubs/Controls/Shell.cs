// Stand-in for the maker's shell controls (NationalInstruments.Controls.Shell): the data grid and
// the table behaviours are plain stand-ins that only let this library's code run.
using NationalInstruments.Controls.Tables.View;

namespace NationalInstruments.Controls.Shell
{
    /// <summary>
    /// The shell's data grid.
    /// </summary>
    public class DataGrid : System.Windows.Controls.DataGrid
    {
    }

    /// <summary>
    /// Decides how the cells of a table are edited.
    /// </summary>
    public class SctDataViewerBehavior
    {
        /// <summary>
        /// Creates the popup that edits a cell: a combo box for enum columns, none for others.
        /// </summary>
        /// <param name="table">The table the popup is spawned for.</param>
        /// <param name="cell">The cell to edit.</param>
        /// <returns>The popup, or null.</returns>
        public virtual ICellPopup CreateCellPopup(IScalableConfigurationTable table, ICell cell)
        {
            return cell.Column.Type.IsEnum ? new ShellSctComboBoxCellPopup() : null;
        }
    }

    /// <summary>
    /// The shell's table behaviour, with its default cell templates.
    /// </summary>
    public class ShellSctDataViewerBehavior : SctDataViewerBehavior
    {
        private readonly ISctCellTemplateProvider _cellTemplateProvider = new DefaultCellTemplateProvider();

        /// <summary>
        /// Gets the provider of the cell templates.
        /// </summary>
        public virtual ISctCellTemplateProvider CellTemplateProvider => _cellTemplateProvider;

        /// <summary>
        /// Gets whether the last column stretches to the edge of the table.
        /// </summary>
        protected virtual bool ExtendLastColumnToEdge => true;

        /// <summary>
        /// Gets whether a cell is edited in a popup.
        /// </summary>
        /// <param name="cell">The cell.</param>
        /// <returns>Whether the cell has a popup.</returns>
        public virtual bool CellHasPopup(ICell cell) => false;
    }

    /// <summary>
    /// A popup that edits a cell with a combo box.
    /// </summary>
    public class ShellSctComboBoxCellPopup : ICellPopup
    {
        /// <summary>
        /// Gets or sets whether text can be typed into the combo box.
        /// </summary>
        public bool IsComboBoxEditable { get; set; } = true;
    }
}
