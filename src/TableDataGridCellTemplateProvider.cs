using System;
using System.Windows;
using NationalInstruments.Controls;
using NationalInstruments.Controls.Internal;
using NationalInstruments.Controls.Primitives;
using NationalInstruments.Controls.Tables;
using NationalInstruments.Controls.Tables.Model;
using NationalInstruments.Controls.Tables.View;
using NationalInstruments.Core;


using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using NationalInstruments.Controls.Tables.View.Columns;
using NationalInstruments.InstrumentFramework.Controls;
using System.Windows.Threading;
using NationalInstruments.InstrumentFramework.Converters;

namespace NationalInstruments.InstrumentFramework.Controls
	{
	/// <summary>
	/// Implements the ISctCellTemplateProvider to handle
	/// templates for editing and indicating numeric values.
	/// </summary>
	public class TableDataGridCellTemplateProvider : ISctCellTemplateProvider
		{
		
		/// <summary>
		/// Header templates always come from this default provider, even for column types that have
		/// a strategy.
		/// </summary>
		private readonly ISctCellTemplateProvider _defaultTableCellTemplateProvider = new DefaultCellTemplateProvider();
		private readonly ResourceDictionary _resources;

		/// <summary>
		/// Initializes a new instance of the <see cref = "TableDataGridCellTemplateProvider"/> class.
		/// </summary>
		/// <param name = "resources">Resources for telling the cell what kind of template to use to display and edit values.</param>
		public TableDataGridCellTemplateProvider(ResourceDictionary resources)
			{
			// The dictionary must hold every template key named by the registered strategies. A
			// missing key makes the indexer return null, so the cell gets a null template.
			_resources = resources;
			}
		
		/// <inheritdoc />
		public DataTemplate GetCellTemplate(IDataColumn column)
			{
			// Column types with no registered strategy fall back entirely to the default provider.
			if (!TableDataGridBehavior.Strategies.TryGetValue(column.Type, out ICellTemplateProviderStrategy strategy))
				return _defaultTableCellTemplateProvider.GetCellTemplate(column);
				
			// Live columns use the live template whether or not they are read-only.
			if (column.LiveDataColumn)
				return (DataTemplate)_resources[strategy.LiveValueTemplateKey];

			// Read-only columns show the indicator template and editable ones show the control
			// template.
			return column.IsReadOnly
				? (DataTemplate)_resources[strategy.IndicatorTemplateKey]
				: (DataTemplate)_resources[strategy.ControlTemplateKey];
			}
		
		/// <inheritdoc />
		public DataTemplate GetHeaderTemplate(IDataColumn column)
			{
			return _defaultTableCellTemplateProvider.GetHeaderTemplate(column);
			}
		}
	}
