using System;
using System.Windows;
using System.Windows.Data;

namespace NationalInstruments.InstrumentFramework.Controls
{
    ///<summary>Boolean value converter that uses OR logic on visibility on multiple binding sources</summary>
    public sealed class OrVisibilityValueConverter : IMultiValueConverter
    {
        ///<summary>
        /// Converts multiple visibility values (source values) into a single Visibility value (target value)
        ///</summary>
        ///<param name="values">Multiple visibility values</param>
        ///<param name="targetType">Visibility value</param>
        ///<param name="parameter">Optional parameter (ignored)</param>
        ///<param name="culture">Optional culture (ignored)</param>
        ///<returns></returns>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Hidden and Collapsed both count as not visible, and an empty values array gives
            // Collapsed. Every value must be a boxed Visibility; anything else, including
            // DependencyProperty.UnsetValue, throws on the cast.
            foreach (var visibility in values)
            {
                if ((Visibility)visibility == Visibility.Visible)
                {
                    return Visibility.Visible;
                }
            }
            return Visibility.Collapsed;
        }
        ///<summary>
        /// Converts m=a target value to multiple source values (not allowed)
        ///</summary>
        ///<param name="value">Not allowed</param>
        ///<param name="targetTypes">Not allowed</param>
        ///<param name="parameter">Not allowed</param>
        ///<param name="culture">Not allowed</param>
        ///<returns></returns>
        ///<exception cref="NotImplementedException">Always</exception>
        /// <exception cref="System.NotImplementedException"></exception>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only one-way use is supported. A binding that writes back through this converter
            // throws.
            throw new NotImplementedException();
        }
    }
}
