// Stand-in for the maker's table view (NationalInstruments.Controls.Tables.View). The table, its
// cells and the default cell templates are plain stand-ins; CellPopup does the work its callers
// compute through: it opens over its cell.
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using NationalInstruments.Controls.Tables.Model;

namespace NationalInstruments.Controls.Tables.View
{
    /// <summary>
    /// A table whose cells can be configured and edited.
    /// </summary>
    public interface IScalableConfigurationTable
    {
    }

    /// <summary>
    /// A cell of a table.
    /// </summary>
    public interface ICell
    {
        /// <summary>
        /// Gets the column of the cell.
        /// </summary>
        IDataColumn Column { get; }

        /// <summary>
        /// Gets or sets the value of the cell.
        /// </summary>
        object Value { get; set; }

        /// <summary>
        /// Gets the bounds of the cell within its table.
        /// </summary>
        Rect Bounds { get; }
    }

    /// <summary>
    /// A popup that edits a cell.
    /// </summary>
    public interface ICellPopup
    {
    }

    /// <summary>
    /// Supplies the templates of the cells and headers of a table.
    /// </summary>
    public interface ISctCellTemplateProvider
    {
        /// <summary>
        /// Gets the template of the cells of a column.
        /// </summary>
        /// <param name="column">The column.</param>
        /// <returns>The template; null for the default look.</returns>
        DataTemplate GetCellTemplate(IDataColumn column);

        /// <summary>
        /// Gets the template of the header of a column.
        /// </summary>
        /// <param name="column">The column.</param>
        /// <returns>The template; null for the default look.</returns>
        DataTemplate GetHeaderTemplate(IDataColumn column);
    }

    /// <summary>
    /// The table's own templates: the default look for every column.
    /// </summary>
    public class DefaultCellTemplateProvider : ISctCellTemplateProvider
    {
        /// <inheritdoc />
        public DataTemplate GetCellTemplate(IDataColumn column) => null;

        /// <inheritdoc />
        public DataTemplate GetHeaderTemplate(IDataColumn column) => null;
    }

    /// <summary>
    /// A popup that opens over a cell of a table to edit it.
    /// </summary>
    public abstract class CellPopup : Popup, ICellPopup
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CellPopup"/> class, placed relative to the table.
        /// </summary>
        /// <param name="table">The table of the cell.</param>
        /// <param name="cell">The cell to edit.</param>
        protected CellPopup(IScalableConfigurationTable table, ICell cell)
        {
            Cell = cell;
            PlacementTarget = table as UIElement;
            Placement = PlacementMode.Relative;
        }

        /// <summary>
        /// Gets the cell the popup edits.
        /// </summary>
        public ICell Cell { get; }

        /// <summary>
        /// Gets or sets the key that closed the popup.
        /// </summary>
        public Key ClosedKey { get; set; }

        /// <summary>
        /// Opens the popup to edit the cell.
        /// </summary>
        public abstract void Edit();

        /// <summary>
        /// Places the popup over the cell's top left corner, moved by an offset on both axes.
        /// </summary>
        /// <param name="offset">The offset from the corner.</param>
        protected void SetPositionOverCell(double offset)
        {
            HorizontalOffset = Cell.Bounds.X + offset;
            VerticalOffset = Cell.Bounds.Y + offset;
        }
    }
}
