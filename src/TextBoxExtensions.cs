using System.Windows;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// Provides a set of attached properties for TextBox to customize how values are displayed
    /// </summary>
    public static class TextBoxExtensions
    {
        /// <summary>
        /// Provides access to the ShowWarning Attached Property
        /// </summary>
        public static readonly DependencyProperty ShowWarningProperty = DependencyProperty.RegisterAttached(
            "ShowWarning", typeof(bool), typeof(TextBoxExtensions), new UIPropertyMetadata(false));

        /// <param name = "frameworkElement">The element on which to set the property value.</param>
        /// <param name = "showWarning">Whether or not to show warnings if a bad value is present</param>
        public static void SetShowWarning(FrameworkElement frameworkElement, bool showWarning)
        {
            // Elements that are never set read false, which is the metadata default.
            frameworkElement.SetValue(ShowWarningProperty, showWarning);
        }

        /// <param name = "frameworkElement">The element on which to check the property value.</param>
        public static bool GetShowWarning(FrameworkElement frameworkElement)
        {
            // The property is registered as bool, so this unboxing cast always sees a bool.
            return (bool)frameworkElement.GetValue(ShowWarningProperty);
        }
        
    }
}
