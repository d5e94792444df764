using System.Collections;
using System.Windows;
using System.Windows.Data;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// Extensions for the <see cref="ItemPicker" />
    /// </summary>
    public class ItemPickerExtensions
    {
        /// <summary>
        /// Identifies the ItemsSource dependency property.
        /// </summary>
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.RegisterAttached("ItemsSource", typeof(IEnumerable), typeof(ItemPickerExtensions),
                new PropertyMetadata(null, ItemsSourcePropertyChanged));

        /// <summary>
        /// Sets the <see cref="ItemsSourceProperty" /> on <paramref name="element" />.
        /// </summary>
        public static void SetItemsSource(UIElement element, IEnumerable value)
        {
            element.SetValue(ItemsSourceProperty, value);
        }

        /// <summary>
        /// Gets the <see cref="ItemsSourceProperty" /> on <paramref name="element" />.
        /// </summary>
        /// <param name="element">The element.</param>
        /// <returns><value>The <see cref="Selector.ItemsSource" /> value.</value></returns>
        public static IEnumerable GetItemsSource(UIElement element)
        {
            return (IEnumerable)element.GetValue(ItemsSourceProperty);
        }

        private static void ItemsSourcePropertyChanged(DependencyObject element, DependencyPropertyChangedEventArgs e)
        {
            // The attached property only works on an ItemPicker. Any other element throws
            // InvalidCastException here.
            var picker = (ItemPicker)element;

            // avoid issues related to having to bind item picker's selected value to two different properties
            var binding = BindingOperations.GetBinding(picker, ItemPicker.SelectedValueProperty);
            // Captured before clearing, because clearing the binding drops SelectedValue to its
            // default.
            var selectedValue = picker.SelectedValue;
            BindingOperations.ClearBinding(picker, ItemPicker.SelectedValueProperty);
            // The finally restores the binding even if setting ItemsSource throws. The value is
            // restored only when a binding existed; otherwise SelectedValue keeps whatever the new
            // ItemsSource left.
            try
            {
                picker.ItemsSource = (IEnumerable)e.NewValue;
            }
            finally
            {
                if (binding is not null)
                {
                    picker.SelectedValue = selectedValue;
                    BindingOperations.SetBinding(picker, ItemPicker.SelectedValueProperty, binding);
                }
            }
        }
    }
}
