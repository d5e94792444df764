using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// Represents a <see cref="Grid"/> which allows its children objects to be resized using a <see cref="GridSplitter"/>. The DataContext of
    /// every child is automatically set with the value of VisualItem.
    /// </summary>
    public sealed class ResizableGrid : Grid
    {
        /// <summary>
        /// Identify VisualItemCollection dependency property
        /// </summary>
        public static readonly DependencyProperty VisualItemCollectionProperty = DependencyProperty.Register(
          "VisualItemCollection",
          typeof(ObservableCollection<object>),
          typeof(ResizableGrid),
          new PropertyMetadata(null, OnVisualItemCollectionPropertyChanged));

        /// <summary>
        /// Identify VisualItemTemplate dependency property
        /// </summary>
        public static readonly DependencyProperty VisualItemTemplateProperty = DependencyProperty.Register(
            "VisualItemTemplate",
            typeof(ControlTemplate),
            typeof(ResizableGrid),
            new PropertyMetadata(new ControlTemplate(), OnVisualItemTemplateChanged));

        /// <summary>
        /// Identify MinHeightForVisualItem dependency property
        /// </summary>
        public static readonly DependencyProperty MinHeightForVisualItemProperty = DependencyProperty.Register(
            "MinHeightForVisualItem",
            typeof(double),
            typeof(ResizableGrid));

        /// <summary>
        /// Identify HeightForGridSplitterProperty dependency property
        /// </summary>
        public static readonly DependencyProperty HeightForGridSplitterProperty = DependencyProperty.Register(
            "HeightForGridSplitter",
            typeof(double),
            typeof(ResizableGrid),
            new PropertyMetadata(DefaultHeightOfGridSplitter));

        /// <summary>
        /// The value 1 is reused both as the star or auto factor for new rows and as the row count
        /// of a single-item layout.
        /// </summary>
        private const int MinNumberOfItems = 1;
        private const double DefaultHeightOfGridSplitter = 2;

        /// <summary>
        /// Initializes a new instance of the <see cref="ResizableGrid"/> class with a collection of its own.
        /// </summary>
        public ResizableGrid()
        {
            SetCurrentValue(VisualItemCollectionProperty, new ObservableCollection<object>());
        }

        /// <summary>
        /// Gets or sets the VisualItemCollection attached to the object.
        /// </summary>
        public ObservableCollection<object> VisualItemCollection
        {
            get => (ObservableCollection<object>)GetValue(VisualItemCollectionProperty);
            set => SetValue(VisualItemCollectionProperty, value);
        }

        /// <summary>
        /// Gets or sets the VisualItemTemplate attached to the object.
        /// </summary>
        public ControlTemplate VisualItemTemplate
        {
            get => (ControlTemplate)GetValue(VisualItemTemplateProperty);
            set => SetValue(VisualItemTemplateProperty, value);
        }

        /// <summary>
        /// Gets or sets MinHeightForVisualItem attached to the object.
        /// </summary>
        public double MinHeightForVisualItem
        {
            get => (double)GetValue(MinHeightForVisualItemProperty);
            set => SetValue(MinHeightForVisualItemProperty, value);
        }

        /// <summary>
        /// Gets or sets HeightForGridSplitter attached to the object.
        /// </summary>
        public double HeightForGridSplitter
        {
            get => (double)GetValue(HeightForGridSplitterProperty);
            set => SetValue(HeightForGridSplitterProperty, value);
        }

        private static void OnVisualItemTemplateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
        }

        private static void OnVisualItemCollectionPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var control = (ResizableGrid)d;

            var oldValue = (ObservableCollection<object>)e.OldValue;
            var newValue = (ObservableCollection<object>)e.NewValue;

            if (oldValue != null)
            {
                // The old collection is unhooked first, so its later changes no longer alter this
                // grid, and its items are taken off the grid.
                oldValue.CollectionChanged -= control.VisualItemCollectionChanged;
                control.Children.Clear();
                control.RowDefinitions.Clear();
            }

            if (newValue != null)
            {
                newValue.CollectionChanged += control.VisualItemCollectionChanged;
                // Items that are already present are laid out at once, because CollectionChanged
                // only reports changes made after subscribing.
                if (newValue.Count > 0)
                {
                    control.AddVisualItems(newValue);
                }
            }
        }

        private static void AddItemToGrid(object item, ResizableGrid grid)
        {
            // With no template, items are skipped completely, and no row or tag is created for
            // them.
            if (grid.VisualItemTemplate == null)
            {
                return;
            }

            var control = new Control
            {
                Template = grid.VisualItemTemplate,
                DataContext = item
            };

            // Every item after the first gets an auto-height splitter row above it. For three
            // items the rows are: item, splitter, item, splitter, item.
            if (grid.RowDefinitions.Count != 0)
            {
                var gridSplitterRow = new RowDefinition
                {
                    Height = new GridLength(MinNumberOfItems, GridUnitType.Auto)
                };

                // The splitter row carries the same tag as its item's row, so removing the item
                // also removes its splitter row.
                SetTagForRow(gridSplitterRow, item);
                grid.RowDefinitions.Add(gridSplitterRow);

                var gridSplitter = new GridSplitter
                {
                    Style = (Style)InstrumentPanelsResources.Instance["GridSplitterStyle"],
                    Height = grid.HeightForGridSplitter
                };

                SetRow(gridSplitter, grid.RowDefinitions.Count - 1);
                grid.Children.Add(gridSplitter);
            }

            var controlRow = new RowDefinition
            {
                Height = new GridLength(MinNumberOfItems, GridUnitType.Star),
                MinHeight = grid.MinHeightForVisualItem
            };

            SetTagForRow(controlRow, item);
            grid.RowDefinitions.Add(controlRow);

            SetRow(control, grid.RowDefinitions.Count - 1);
            grid.Children.Add(control);
        }

        private static void SetTagForRow(RowDefinition rowDefinition, object item)
        {
            rowDefinition.Tag = item;
        }

        private IEnumerable<RowDefinition> GetRowsWithTag(object item)
        {
            // Every row is assumed to carry a tag; a row with a null Tag would make this throw
            // NullReferenceException.
            return RowDefinitions.Where(x => x.Tag.Equals(item));
        }

        private void VisualItemCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    AddVisualItems(e.NewItems);

                    break;
                case NotifyCollectionChangedAction.Remove:
                    RemoveVisualItems(e.OldItems);

                    break;

                case NotifyCollectionChangedAction.Replace:
                case NotifyCollectionChangedAction.Move:
                    // The grid is rebuilt, so it shows the items in their new order.
                    Children.Clear();
                    RowDefinitions.Clear();
                    AddVisualItems(VisualItemCollection);
                    break;

                case NotifyCollectionChangedAction.Reset:
                    // On Reset the grid is cleared but not rebuilt, so any items still in the
                    // collection stay hidden until they are added again.
                    Children.Clear();
                    RowDefinitions.Clear();
                    break;
            }
        }

        private void AddVisualItems(System.Collections.IList newVisualItems)
        {
            foreach (var newItem in newVisualItems)
            {
                AddItemToGrid(newItem, this);
            }
        }

        private void RemoveVisualItems(System.Collections.IList oldVisualItems)
        {
            foreach (var removedItem in oldVisualItems)
            {
                var removedRows = new List<RowDefinition>();
                // The rows are copied to a list first, because RowDefinitions is changed further
                // down while these rows are still in use.
                removedRows.AddRange(GetRowsWithTag(removedItem));

                var index = -1;
                foreach (var row in removedRows)
                {
                    // After the loop, index holds the position of the last tagged row, which is
                    // the item row, since its splitter row is added just before it.
                    index = RowDefinitions.IndexOf(row);
                    var childToRemove = Children.Cast<UIElement>().FirstOrDefault(child => GetRow(child) == index);
                    Children.Remove(childToRemove);
                }

                if (index != -1)
                {
                    foreach (UIElement child in Children)
                    {
                        var rowIndex = GetRow(child);
                        // Children below the removed rows shift up by the number of rows removed.
                        // Removing a splitter row plus an item row at indices 3 and 4 moves row 5
                        // to row 3.
                        if (rowIndex > index)
                        {
                            SetRow(child, rowIndex - removedRows.Count);
                        }
                    }

                    foreach (var row in removedRows)
                    {
                        RowDefinitions.Remove(row);
                    }
                }
            }

            // A splitter row left at the top, once the first item is gone, goes with its splitter.
            if (RowDefinitions.Count > 0 && RowDefinitions[0].Height.IsAuto)
            {
                Children.Remove(Children.Cast<UIElement>().First(child => GetRow(child) == 0));
                RowDefinitions.RemoveAt(0);
                foreach (UIElement child in Children)
                {
                    SetRow(child, GetRow(child) - 1);
                }
            }

            // A single remaining row is set to a star height, so it fills the grid.
            if (RowDefinitions.Count == MinNumberOfItems)
            {
                RowDefinitions.First().Height = new GridLength(MinNumberOfItems, GridUnitType.Star);
            }
        }
    }
}
