using System.Windows;
using System.Windows.Controls;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// Provides attached properties to be used with the <see cref="WrapPanel"/> to set the 'weights' for either the 
    /// width or height of the children within the panel, depending on the orientation of the panel.
    /// </summary>
    public static class WeightExtension
    {
        /// <summary>
        /// Identifies the <see cref="WeightProperty"/> dependency property.
        /// </summary>
        public static readonly DependencyProperty WeightProperty =
            DependencyProperty.RegisterAttached("Weight", typeof(double), typeof(WeightExtension),
                new PropertyMetadata(double.PositiveInfinity));

        /// <summary>
        /// Gets the value of the <see cref="WeightProperty"/> attached property.
        /// </summary>
        /// <param name="frameworkElement">The element on which to check the property value.</param>
        /// <returns>The value of the attached property.</returns>
        public static double GetWeight(FrameworkElement frameworkElement) 
            => (double)frameworkElement.GetValue(WeightProperty);

        /// <summary>
        /// Sets the value of the <see cref="WeightProperty"/> attached property.
        /// </summary>
        /// <param name="frameworkElement">The element on which to set the property value.</param>
        /// <param name="value">The value to set the attached property to.</param>
        public static void SetWeight(FrameworkElement frameworkElement, double value)
        {
            // No validation is done, so negative or NaN weights are stored as given. Unset
            // children read double.PositiveInfinity rather than zero, and code that sums weights
            // must handle that value.
            frameworkElement.SetValue(WeightProperty, value);
        }

    }
}
