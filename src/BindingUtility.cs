using System.Windows;
using System.Windows.Data;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    ///     Provides extensions to make it easier to work with data binding.
    /// </summary>
    public static class BindingUtility
    {
        /// <summary>
        ///     Extension method to make it easier to construct a binding.
        /// </summary>
        /// <param name="control">Control to bind.</param>
        /// <param name="targetProperty">Dependency property on the control to bind.</param>
        /// <param name="sourcePropertyName">The path to the source property.</param>
        /// <param name="bindingMode">The <see cref="BindingMode" /> of the binding.</param>
        public static void SetBinding(
            this DependencyObject control,
            DependencyProperty targetProperty,
            string sourcePropertyName,
            BindingMode bindingMode)
        {
            // All overloads lead to the four-argument CreateBinding. A null converter or parameter
            // means the binding has none.
            SetBinding(control, targetProperty, sourcePropertyName, bindingMode, null, null);
        }

        /// <summary>
        ///     Extension method to make it easier to construct a binding.
        /// </summary>
        /// <param name="control">Control to bind.</param>
        /// <param name="targetProperty">Dependency property on the control to bind.</param>
        /// <param name="sourcePropertyName">The view model's property name.</param>
        /// <param name="bindingMode">The <see cref="BindingMode" /> of the binding.</param>
        /// <param name="converter"><see cref="IValueConverter" /> to apply to the binding.</param>
        public static void SetBinding(
            this DependencyObject control,
            DependencyProperty targetProperty,
            string sourcePropertyName,
            BindingMode bindingMode,
            IValueConverter converter)
        {
            SetBinding(control, targetProperty, sourcePropertyName, bindingMode, converter, null);
        }

        /// <summary>
        ///     Extension method to make it easier to construct a binding.
        /// </summary>
        /// <param name="control">Control to bind.</param>
        /// <param name="targetProperty">Dependency property on the control to bind.</param>
        /// <param name="sourcePropertyName">The path to the source property.</param>
        /// <param name="bindingMode">The <see cref="BindingMode" /> of the binding.</param>
        /// <param name="converter"><see cref="IValueConverter" /> to apply to the binding.</param>
        /// <param name="converterParameter">Parameter object to pass to the converter.</param>
        public static void SetBinding(
            this DependencyObject control,
            DependencyProperty targetProperty,
            string sourcePropertyName,
            BindingMode bindingMode,
            IValueConverter converter,
            object converterParameter)
        {
            Binding binding = CreateBinding(sourcePropertyName, bindingMode, converter, converterParameter);
            // This replaces any binding already set on targetProperty of this object. Each call
            // builds a new Binding, so no two targets share one.
            BindingOperations.SetBinding(control, targetProperty, binding);
        }

        /// <summary>
        ///     Helper method to make it easier to construct a binding.
        /// </summary>
        /// <param name="sourcePropertyName">The view model's property name.</param>
        /// <param name="bindingMode">The <see cref="BindingMode" /> of the binding.</param>
        public static Binding CreateBinding(string sourcePropertyName, BindingMode bindingMode)
        {
            return CreateBinding(sourcePropertyName, bindingMode, null, null);
        }

        /// <summary>
        ///     Helper method to make it easier to construct a binding.
        /// </summary>
        /// <param name="sourcePropertyName">The view model's property name.</param>
        /// <param name="bindingMode">The <see cref="BindingMode" /> of the binding.</param>
        /// <param name="converter"><see cref="IValueConverter" /> to apply to the binding.</param>
        public static Binding CreateBinding(string sourcePropertyName, BindingMode bindingMode,
            IValueConverter converter)
        {
            return CreateBinding(sourcePropertyName, bindingMode, converter, null);
        }

        /// <summary>
        ///     Helper method to make it easier to construct a binding.
        /// </summary>
        /// <param name="sourcePropertyName">The view model's property name.</param>
        /// <param name="bindingMode">The <see cref="BindingMode" /> of the binding.</param>
        /// <param name="converter"><see cref="IValueConverter" /> to apply to the binding.</param>
        /// <param name="converterParameter">Parameter object to pass to the converter.</param>
        public static Binding CreateBinding(
            string sourcePropertyName,
            BindingMode bindingMode,
            IValueConverter converter,
            object converterParameter)
        {
            // No Source, RelativeSource or ElementName is set. For a FrameworkElement the path
            // therefore resolves against its DataContext, and it re-resolves whenever the
            // DataContext changes. The path string follows PropertyPath syntax, so dotted paths
            // such as "Settings.Name" reach nested properties. The mode decides which direction
            // updates flow. The converter runs on every transfer and receives converterParameter
            // unchanged.
            return new Binding
            {
                Path = new PropertyPath(sourcePropertyName),
                Mode = bindingMode,
                Converter = converter,
                ConverterParameter = converterParameter
            };
        }
    }
}
