/*
 * A user control that steps a selection through a list of items, using increment and decrement
 * controls or the mouse wheel, in one of several layouts chosen by Visual. The constructor maps
 * each Visual value to the selector and the pair of step controls it uses. Every handler looks up
 * the current Visual in those maps, so a Visual value missing from them throws
 * KeyNotFoundException. Stepping changes SelectedIndex by one and keeps it within the selector's
 * item range. The step controls' enabled states are recomputed after each selection change and
 * when the horizontal selector's items source changes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections;
using System.Collections.Generic;
using System;
using NationalInstruments.Controls.Shell;
using NationalInstruments.Controls.Fundamental;
using System.Windows.Controls.Primitives;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// Interaction logic for ItemPicker.xaml
    /// </summary>
    public sealed partial class ItemPicker : UserControl
    {
        /// <summary>
        /// Selector whose item count bounds stepping for each Visual; the four horizontal visuals
        /// share HorizontalSelectedItemsControl, so they share one item count.
        /// </summary>
        readonly IDictionary<ItemPickerVisual, Selector> _selectorForVisual;

        /// <summary>
        /// Control that moves to the next item for each Visual; the two square visuals share one
        /// control.
        /// </summary>
        readonly IDictionary<ItemPickerVisual, UIElement> _incrementControlForVisual;

        /// <summary>
        /// Control that moves to the previous item for each Visual, keyed the same way as the
        /// increment map.
        /// </summary>
        readonly IDictionary<ItemPickerVisual, UIElement> _decrementControlForVisual;
        ///<summary>
        /// Identifies the Title dependency property.
        ///</summary>
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(ItemPicker),
            new UIPropertyMetadata(string.Empty)); //$NON-NLS-1$

        ///<summary>
        /// Identifies the SelectedIndex dependency property.
        ///</summary>
        public static readonly DependencyProperty SelectedIndexProperty =
            DependencyProperty.Register("SelectedIndex", typeof(int), typeof(ItemPicker), //$NON-NLS-1$
            new UIPropertyMetadata(0));

        ///<summary>
        /// Identifies the SelectedValue dependency property.
        ///</summary>
        public static readonly DependencyProperty SelectedValueProperty =
          DependencyProperty.Register("SelectedValue", typeof(object), typeof(ItemPicker), //$NON-NLS-1$
            new UIPropertyMetadata(null));

        ///<summary>
        /// Identifies the ItemsSource dependency property.
        ///</summary>
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(ItemPicker), //$NON-NLS-1$
                 new UIPropertyMetadata(null));

        ///<summary>
        /// Identifies the Visual dependency property.
        ///</summary>
        public static readonly DependencyProperty VisualProperty =
            DependencyProperty.Register("Visual", typeof(ItemPickerVisual), typeof(ItemPicker),
                new PropertyMetadata(ItemPickerVisual.Horizontal));

        ///<summary>
        /// Identifies the ArrowButtonsVisibility dependency property.
        ///</summary>
        public static readonly DependencyProperty ArrowButtonsVisibilityProperty =
            DependencyProperty.Register("ArrowButtonsVisibility", typeof(Visibility), typeof(ItemPicker),
                new PropertyMetadata(Visibility.Visible));

        /// <summary>
        /// Occurs when a new item is selected.
        /// </summary>
        public event SelectionChangedEventHandler SelectionChanged;


        /// <summary>
        /// Initializes a new instance of the <see cref="ItemPicker"/> class.
        /// </summary>
        public ItemPicker()
        {
            // Must run before the dictionaries are built, because they capture the named elements
            // that the XAML creates; before this call those fields are null.
            InitializeComponent();

            _selectorForVisual = new Dictionary<ItemPickerVisual, Selector>
            {
                { ItemPickerVisual.Horizontal, HorizontalSelectedItemsControl },
                { ItemPickerVisual.HorizontalWithPlusMinus, HorizontalSelectedItemsControl },
                { ItemPickerVisual.HorizontalWithSquareVoltsPerDiv, HorizontalSelectedItemsControl },
                { ItemPickerVisual.HorizontalWithSquareTimePerDiv, HorizontalSelectedItemsControl },
                { ItemPickerVisual.Vertical, VerticalSelectedItemsControl },
            };

            _incrementControlForVisual = new Dictionary<ItemPickerVisual, UIElement>
            {
                { ItemPickerVisual.Horizontal, HorizontalIncrementControl },
                { ItemPickerVisual.HorizontalWithPlusMinus, HorizontalIncrementControl2 },
                { ItemPickerVisual.HorizontalWithSquareVoltsPerDiv, HorizontalIncrementControlSquare },
                { ItemPickerVisual.HorizontalWithSquareTimePerDiv, HorizontalIncrementControlSquare },
                { ItemPickerVisual.Vertical, VerticalIncrementControl },
            };

            _decrementControlForVisual = new Dictionary<ItemPickerVisual, UIElement>
            {
                { ItemPickerVisual.Horizontal, HorizontalDecrementControl },
                { ItemPickerVisual.HorizontalWithPlusMinus, HorizontalDecrementControl2 },
                { ItemPickerVisual.HorizontalWithSquareVoltsPerDiv, HorizontalDecrementControlSquare },
                { ItemPickerVisual.HorizontalWithSquareTimePerDiv, HorizontalDecrementControlSquare },
                { ItemPickerVisual.Vertical, VerticalDecrementControl },
            };

            // Descriptor for the ItemsSource property, used to watch the horizontal selector's
            // items source; the vertical selector is not watched, so its buttons are refreshed
            // only on selection changes.
            var itemsSourcePropertyDescriptor = System.ComponentModel.DependencyPropertyDescriptor.FromProperty(ComboBox.ItemsSourceProperty, typeof(ComboBox));
            // With no descriptor, the control still works, but button states update only when the
            // selection changes.
            if (itemsSourcePropertyDescriptor != null)
            {
                this.Loaded += (sender, e) =>
                {
                    // Removing before adding keeps a single subscription when Loaded fires more
                    // than once, for example after the control is reparented.
                    itemsSourcePropertyDescriptor.RemoveValueChanged(this.HorizontalSelectedItemsControl, OnItemsSourceChanged);
                    itemsSourcePropertyDescriptor.AddValueChanged(this.HorizontalSelectedItemsControl, OnItemsSourceChanged);
                };

                this.Unloaded += (sender, e) =>
                {
                    // The descriptor keeps a reference to the handler, so detaching on Unloaded
                    // lets an unloaded picker stop reacting and be released.
                    itemsSourcePropertyDescriptor.RemoveValueChanged(this.HorizontalSelectedItemsControl, OnItemsSourceChanged);
                };
            }
        }

        /// <summary>
        /// Gets and sets the Title property.
        /// </summary>
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        /// <summary>
        /// Gets and sets the SelectedIndex property.
        /// </summary>
        public int SelectedIndex
        {
            get { return (int)GetValue(SelectedIndexProperty); }
            set { SetValue(SelectedIndexProperty, value); }
        }

        /// <summary>
        /// Gets and sets the SelectedValue property.
        /// </summary>
        public object SelectedValue
        {
            get { return GetValue(SelectedValueProperty); }
            set { SetValue(SelectedValueProperty, value); }
        }

        /// <summary>
        /// Gets and sets the ItemsSource property.
        /// </summary>
        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        /// <summary>
        /// Gets and sets the Visual property.
        /// </summary>
        public ItemPickerVisual Visual
        {
            get { return (ItemPickerVisual)GetValue(VisualProperty); }
            set { SetValue(VisualProperty, value); }
        }

        /// <summary>
        /// Gets and sets the ArrowButtonsVisibility property.
        /// </summary>
        public Visibility ArrowButtonsVisibility
        {
            get { return (Visibility)GetValue(ArrowButtonsVisibilityProperty); }
            set { SetValue(ArrowButtonsVisibilityProperty, value); }
        }

        private void OnClickIncrement(object sender, RoutedEventArgs e)
        {
            var selector = _selectorForVisual[Visual];
            // Upper bound check: with 5 items the last index is 4, so 3 steps to 4 and 4 stays
            // put; with 0 items the bound is -1 and nothing steps.
            if (this.SelectedIndex < selector.Items.Count - 1)
            {
                this.SelectedIndex++;
            }
        }

        private void OnClickDecrement(object sender, RoutedEventArgs e)
        {
            // Lower bound check, so index 0 never goes to -1; unlike increment, this does not
            // consult the selector.
            if (this.SelectedIndex > 0)
            {
                this.SelectedIndex--;
            }
        }

        private void OnMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            // An inner element that already consumed the wheel event takes precedence.
            if (e.Handled)
            {
                return;
            }

            // The wheel steps only while the arrow buttons are shown, so hiding them also disables
            // wheel stepping.
            if (ArrowButtonsVisibility != Visibility.Visible)
            {
                return;
            }

            // Marked handled before stepping, so parents such as a scroll viewer do not scroll as
            // well, even when the index is already at a bound or Delta is zero.
            e.Handled = true;
            var selector = _selectorForVisual[Visual];
            // Wheel toward the user (negative Delta) moves to the next item, and wheel away moves
            // to the previous one; each notch steps exactly one item regardless of its size.
            if (e.Delta < 0)
            {
                // The step handlers ignore both arguments, so passing the selector and null is
                // harmless.
                OnClickIncrement(selector, null);
            }
            else if (e.Delta > 0)
            {
                OnClickDecrement(selector, null);
            }
        }

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Re-raises the inner selector's event with the picker as sender, before the button
            // states are recomputed.
            this.SelectionChanged?.Invoke(this, e);
            RefreshButtonEnabledStates();
        }

        private void OnItemsSourceChanged(object sender, EventArgs e)
        {
            // Runs when the horizontal selector's items change, since a new count can enable or
            // disable the increment control without any change in selection.
            RefreshButtonEnabledStates();
        }

        private void RefreshButtonEnabledStates()
        {
            var selector = _selectorForVisual[Visual];
            // Same rule as the increment check: with 3 items and index 2 the control is disabled.
            // Only the controls for the current Visual are updated.
            _incrementControlForVisual[Visual].IsEnabled = this.SelectedIndex < selector.Items.Count - 1;
            _decrementControlForVisual[Visual].IsEnabled = this.SelectedIndex > 0;
        }
    }
}
