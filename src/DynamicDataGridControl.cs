using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// A DataGrid control that supports dynamically defined columns
    /// </summary>
    public class DynamicDataGridControl : NationalInstruments.Controls.Shell.DataGrid
    {
        /// <summary>
        /// Identifies the <see cref="DynamicDataGridColumns"/> dependency property.
        /// </summary>
        private static readonly DependencyProperty _dynamicDataGridColumnsProperty = DependencyProperty.Register("DynamicDataGridColumns", typeof(IEnumerable<DataGridColumn>), typeof(DynamicDataGridControl),
            new UIPropertyMetadata(null, OnDynamicDataGridColumnsChanged));

        /// <summary>
        /// Constructor
        /// </summary>
        public DynamicDataGridControl()
        {
            // Lets a theme style keyed on this type apply instead of the base DataGrid style.
            this.DefaultStyleKey = typeof(DynamicDataGridControl);
        }

        #region Public Properties

        /// <summary>
        /// Gets or sets the columns.
        /// </summary>
        /// <value>
        /// The columns.
        /// </value>
        public IEnumerable<DataGridColumn> DynamicDataGridColumns
        {
            get { return (IEnumerable<DataGridColumn>)GetValue(_dynamicDataGridColumnsProperty); }
            set { SetValue(_dynamicDataGridColumnsProperty, value); }
        }

        #endregion
        #region Event Handlers
        /// <summary>
        /// Called when [dynamic data grid columns changed].
        /// </summary>
        /// <param name="dependencyObject">The dependency object.</param>
        /// <param name="eventArgs">The <see cref="System.Windows.DependencyPropertyChangedEventArgs"/> instance containing the event data.</param>
        private static void OnDynamicDataGridColumnsChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs eventArgs)
        {
            ((DynamicDataGridControl)dependencyObject).OnDynamicDataGridColumnsChanged();
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Called when [dynamic data grid columns changed].
        /// </summary>
        private void OnDynamicDataGridColumnsChanged()
        {
            // Old columns are always cleared first, so a null source leaves the grid with no
            // columns rather than stale ones.
            Columns.Clear();
            if (DynamicDataGridColumns == null)
            {
                return;
            }

            // Columns are taken in source order. Only replacing the whole list rebuilds them;
            // changes inside the same collection are not observed here. A DataGridColumn can
            // belong to one grid at a time, so sharing one list between grids fails.
            foreach (DataGridColumn dataGridColumn in DynamicDataGridColumns)
            {
                Columns.Add(dataGridColumn);
            }
        }
        #endregion
    }
}
