using System.Windows;
using System.Windows.Controls;
using NationalInstruments.Controls;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// Attached <see cref="DependencyObject"/>s added to visual elements to fully reskin their appearance.
    /// </summary>
    /// <remarks>This class is prone to <see cref="T:NationalInstruments.ComponentModel.DesignerSerializableAttribute"/> errors.</remarks>
    public class Visuals : DependencyObject
    {
        /// <summary>
        /// Identifies the <see cref="IconProperty"/> attached property.
        /// </summary>
        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register("Icon", typeof(ControlTemplate), typeof(Visuals), new PropertyMetadata(null));

        /// <summary>
        /// Set the icon for a given element.
        /// </summary>
        /// <param name="element">The element to set the icon for.</param>
        /// <param name="value">The icon template.</param>
        public static void SetIcon(UIElement element, ControlTemplate value)
        {
            // Any UIElement can carry the icon. The element must not be null.
            element.SetValue(IconProperty, value);
        }

        /// <summary>
        /// Gets the icon for a given element.
        /// </summary>
        /// <param name="element">The element to get the icon from.</param>
        /// <returns>The icon.</returns>
        public static ControlTemplate GetIcon(UIElement element)
        {
            // Returns null when no icon was set, which is the metadata default.
            return (ControlTemplate)element.GetValue(IconProperty);
        }
    }
}
