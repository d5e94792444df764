/*
 * Turns a scroll bar overlap flag and an NIScrollBarSize into a left margin: no overlap gives a
 * zero Thickness, overlap gives -19 for Adaptive size and -15 for any other size; the conversion
 * runs one way only.
 */
using System;
using System.Windows;
using System.Windows.Data;
using NationalInstruments.Controls;

namespace NationalInstruments.InstrumentFramework.Controls
{
    internal sealed class ScrollBarOverlapConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var scrollBarShouldOverlap = (bool)values[0];
            var scrollBarSize = (NIScrollBarSize)values[1];
            return scrollBarShouldOverlap ? new Thickness(scrollBarSize == NIScrollBarSize.Adaptive ? -19 : -15, 0, 0, 0) : new Thickness();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
