/*
 * A DataGrid that builds one star-width template column for each public property of the item type,
 * taken from the single generic argument of the bound collection. It then applies cell templates
 * and header text from two bindable collections, matched to columns by position. Changing
 * ItemsSource rebuilds the columns. Changing either collection only updates the existing columns,
 * or generates them if there are none yet. When a row loads and the item count differs from the
 * last one seen, the grid scrolls to the last item.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System.Collections;
using System.Linq;
using System.Reflection;


namespace NationalInstruments.InstrumentFramework.Controls
{
  /// <summary>
  /// Represents a plot legend.
  /// </summary>
  public sealed class PlotLegend : DataGrid
  {
    /// <summary>
    /// Identifies the <see cref="PlotLegendColumnTemplates"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty PlotLegendColumnTemplatesProperty = DependencyProperty.Register(
      nameof(PlotLegendColumnTemplates),
      typeof(ObservableCollection<DataTemplate>),
      typeof(PlotLegend),
      new PropertyMetadata(null, OnPlotLegendColumnTemplatesChanged));

    /// <summary>
    /// Identifies the <see cref="PlotLegendColumnHeaders"/> dependency property.
    /// </summary>
    public static readonly DependencyProperty PlotLegendColumnHeadersProperty = DependencyProperty.Register(
      nameof(PlotLegendColumnHeaders),
      typeof(ObservableCollection<string>),
      typeof(PlotLegend),
      new PropertyMetadata(null, OnColumnHeadersChanged));

    /// <summary>
    /// Item count last seen by the row-loading handler. It starts at zero, so the first row load
    /// with any items triggers a scroll.
    /// </summary>
    private int _numberOfPlotLegendItems;

    /// <summary>
    /// Initializes a new instance of the <see cref="PlotLegend" /> class.
    /// </summary>
    public PlotLegend()
      : base()
    {
      LoadingRow += OnLoadingItemInPlotLegend;
    }

    /// <summary>
    /// Gets or sets the plot legend column templates.
    /// </summary>
    public ObservableCollection<DataTemplate> PlotLegendColumnTemplates
    {
      get => (ObservableCollection<DataTemplate>)GetValue(PlotLegendColumnTemplatesProperty);
      set => SetValue(PlotLegendColumnTemplatesProperty, value);
    }

    /// <summary>
    /// Gets or sets the plot legend column headers.
    /// </summary>
    public ObservableCollection<string> PlotLegendColumnHeaders
    {
      get => (ObservableCollection<string>)GetValue(PlotLegendColumnHeadersProperty);
      set => SetValue(PlotLegendColumnHeadersProperty, value);
    }

    /// <summary>
    /// Called when the value of the <see cref="ItemsSource" /> property changes.
    /// </summary>
    /// <param name="oldValue">The old value.</param>
    /// <param name="newValue">The new value.</param>
    protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
    {
      base.OnItemsSourceChanged(oldValue, newValue);

      // GenerateColumns only adds columns, so clearing first stops columns from the previous
      // source from piling up.
      Columns.Clear();
      GenerateColumns();
    }

    private static void OnPlotLegendColumnTemplatesChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      var plotLegend = (PlotLegend)d;
      plotLegend.OnPlotLegendColumnTemplatesChanged();
    }

    private static void OnColumnHeadersChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
      var plotLegend = (PlotLegend)d;
      plotLegend.OnColumnHeadersChanged();
    }

    private void GenerateColumns()
    {
      if (ItemsSource is not null)
      {
        // Single() needs the source's runtime type to have exactly one generic argument, such as
        // List<T>. An array or a non-generic collection has none and throws here.
        var itemType = ItemsSource.GetType().GetGenericArguments().Single();
        foreach (var property in itemType.GetProperties())
        {
          // The header starts as the property name and is replaced when PlotLegendColumnHeaders is
          // set. A width of 1* splits the space equally.
          var column = new DataGridTemplateColumn
          {
            Width = new DataGridLength(1, DataGridLengthUnitType.Star),
            Header = property.Name
          };

          Columns.Add(column);
        }
      }

      if (PlotLegendColumnTemplates is not null)
      {
        UpdatePlotLegendColumnTemplates();
      }

      if (PlotLegendColumnHeaders is not null)
      {
        UpdateColumnHeaders();
      }
    }

    private void OnPlotLegendColumnTemplatesChanged()
    {
      // With no columns, GenerateColumns runs instead. If ItemsSource is null it adds nothing, so
      // the templates wait until a source is set.
      if (Columns.Count > 0)
      {
        UpdatePlotLegendColumnTemplates();
      }
      else
      {
        GenerateColumns();
      }
    }

    private void OnColumnHeadersChanged()
    {
      if (Columns.Count > 0)
      {
        UpdateColumnHeaders();
      }
      else
      {
        GenerateColumns();
      }
    }

    private void UpdatePlotLegendColumnTemplates()
    {
      var index = 0;
      foreach (var column in Columns)
      {
        if (column is DataGridTemplateColumn templateColumn)
        {
          // The index counts every column, so the template list needs at least as many entries as
          // there are columns. For example, with 3 columns and 2 templates, index 2 is out of
          // range.
          templateColumn.CellTemplate = PlotLegendColumnTemplates[index];
        }
        index++;
      }
    }

    private void UpdateColumnHeaders()
    {
      var index = 0;
      foreach (var column in Columns)
      {
        if (column is DataGridTemplateColumn templateColumn)
        {
          // Headers follow the same positional rule as templates: the nth header goes to the nth
          // column.
          templateColumn.Header = PlotLegendColumnHeaders[index];
        }
        index++;
      }
    }

    private void OnLoadingItemInPlotLegend(object sender, DataGridRowEventArgs dataGridRowEventArgs)
    {
      int numberOfPlotLegendItems = Items.Count;

      // Comparing with the stored count makes the scroll happen once per count change, not on
      // every row load.
      if (numberOfPlotLegendItems != _numberOfPlotLegendItems)
      {
        _numberOfPlotLegendItems = numberOfPlotLegendItems;
        // For example, when the count goes from 4 to 5, the next row load scrolls to the item at
        // index 4.
        ScrollIntoView(Items.GetItemAt(numberOfPlotLegendItems - 1));
      }
    }
  }
}
