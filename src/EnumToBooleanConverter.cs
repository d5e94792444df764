using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace NationalInstruments.InstrumentFramework.Controls
{
  /// <summary>
  /// Converts an enum value to a boolean value and back. Useful for
  /// enumeration control validation.
  /// </summary>
  public class EnumToBooleanConverter : IValueConverter
  {
    /// <summary>
    /// Used to convert enumeration value to boolean value
    /// </summary>
    /// <param name="value">Enumeration value</param>
    /// <param name="targetType">Must be <see cref="T:System.Boolean"/></param>
    /// <param name="parameter">Expected enumeration value</param>
    /// <param name="culture">Current culture</param>
    /// <returns>
    /// Returns true if current enumeration value matches <paramref name="parameter"/>
    /// Returns false if current enumeration value does not match <paramref name="parameter"/>
    /// and returns an IValueConverter.UnsetValue if enumeration pointer is invalid
    /// </returns>
    public Object Convert(Object value, Type targetType, Object parameter, CultureInfo culture)
    {
      // The parameter must be a string naming an enum member, as a XAML ConverterParameter usually
      // is; any other type throws here.
      string expectedValue = (string)parameter;
      if (string.IsNullOrEmpty(expectedValue))
      {
        return DependencyProperty.UnsetValue;
      }

      // A null value throws on GetType. Values outside the enum, such as unnamed flag
      // combinations, give UnsetValue instead of false.
      if (!Enum.IsDefined(value.GetType(), value))
      {
        return DependencyProperty.UnsetValue;
      }

      // Enum.Parse throws if the parameter names no member, so a misspelt parameter fails at bind
      // time. Parsing also accepts numeric strings.
      object expectedEnum = Enum.Parse(value.GetType(), expectedValue);
      return expectedEnum.Equals(value);
    }

    /// <summary>
    /// Used to convert boolean value to an enumeration
    /// </summary>
    /// <param name="value">Boolean value</param>
    /// <param name="targetType">Must be an enumeration</param>
    /// <param name="parameter">Convert result</param>
    /// <param name="culture">Current culture</param>
    /// <returns>
    /// Returns results of <paramref name="parameter"/> if value is true.
    /// Returns IValueConverter.UnsetValue if value is false.
    /// </returns>
    public Object ConvertBack(Object value, Type targetType, Object parameter, CultureInfo culture)
    {
      // Unchecking returns UnsetValue so the source keeps its value; only the checked box of a
      // radio group writes the enum.
      bool useValue = (bool)value;
      string targetValue = (string)parameter;
      if (useValue)
      {
        return Enum.Parse(targetType, targetValue);
      }
      return DependencyProperty.UnsetValue;
    }
  }

}
