/*
 * Combines several Visibility values from a multi-binding into one, giving Visible only when every
 * input that is set is Visible and Hidden otherwise.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    ///     Converts visibility by performing a logical conjunction using C# &amp;&amp; operator.
    /// </summary>
    public sealed class AndVisibilityValueConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Unset inputs are skipped, so an empty array or all-unset inputs give Visible; any
            // input that is not a Visibility makes the cast throw.
            if (values.Where(value => value != DependencyProperty.UnsetValue)
                .All(value => (Visibility)value == Visibility.Visible))
            {
                return Visibility.Visible;
            }

            // Collapsed inputs also end here, so the target keeps its layout space.
            return Visibility.Hidden;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
