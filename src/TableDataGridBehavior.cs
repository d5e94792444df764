/*
 * Configures a shell data viewer for table data cells: it maps cell value types to template
 * provider strategies, serves one static cell template provider built on shared resources, and
 * routes every popup request to a shared popup provider. TableDataGridCellPopupProvider reads
 * Strategies too, so this one map decides which column types get special popups.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using NationalInstruments.Controls;
using NationalInstruments.Controls.Tables.View;
using NationalInstruments.Controls.Shell;
using NationalInstruments.InstrumentFramework.Converters;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// Represents a <see cref="ShellSctDataViewerBehavior" /> that supports DataTable data types for the
    /// individual cells in the SctGrid for playback panels and data grid display plugin.
    /// </summary>
    public class TableDataGridBehavior : ShellSctDataViewerBehavior
    {
        internal static readonly IDictionary<Type, ICellTemplateProviderStrategy> Strategies
            = new Dictionary<Type, ICellTemplateProviderStrategy>()
            {
                {typeof(ITableDataNumericDoubleValue), new DoubleCellTemplateProviderStrategy()},
                {typeof(ITableDataNumericLongValue), new LongCellTemplateProviderStrategy()},
                {typeof(ITableDataColorValue), new ColorCellTemplateProviderStrategy()}
            };

        /// <summary>
        /// Static initializers run in text order, so this field must stay above the template
        /// provider that takes it, or that provider would receive null.
        /// </summary>
        private static readonly ResourceDictionary _resources = new TableDataGridResources();

        private static readonly ISctCellTemplateProvider _dataGridCellTemplateProvider =
            new TableDataGridCellTemplateProvider(_resources);

        private static readonly IDataGridCellPopupProvider _dataGridCellPopupProvider =
            new TableDataGridCellPopupProvider();

        /// <include file='DocumentationHeaders.xml' path='/doc/docs[@name = "CellTemplateProvider"]/*' />
        public override ISctCellTemplateProvider CellTemplateProvider => _dataGridCellTemplateProvider;

        /// <summary>
        /// The last column keeps its own width instead of stretching to the grid edge.
        /// </summary>
        protected override bool ExtendLastColumnToEdge { get; } = false;

        /// <include file='DocumentationHeaders.xml' path='/doc/docs[@name = "CreateCellPopup(IScalableConfigurationTable, ICell)"]/*' />
        public override ICellPopup CreateCellPopup(IScalableConfigurationTable table, ICell cell)
        {
            // Every cell reports a popup, so each request lands here; the shared provider picks a
            // strategy by column type or falls back to the default viewer.
            return _dataGridCellPopupProvider.CreateCellPopup(table, cell);
        }

        /// <include file='DocumentationHeaders.xml' path='/doc/docs[@name = "CellHasPopup(ICell)"]/*' />
        public override bool CellHasPopup(ICell cell) => true;
    }
}
