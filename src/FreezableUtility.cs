using System.Windows;
using System.Windows.Media;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// Utility class to aid in the use of Freezable objects.
    /// </summary>
    public static class FreezableUtility
    {
        #region Public Methods

        /// <summary>
        /// Checks the CanFreeze property and calls Freeze.
        /// </summary>
        /// <param name="freezable">The freezable to freeze.</param>
        /// <returns>indicating if freeze was called</returns>
        public static bool TryFreeze(this Freezable freezable)
        {
            // Frozen brushes can be shared across threads and skip change tracking. Brushes with
            // bindings or animations cannot freeze and are returned unfrozen.
            if (freezable.CanFreeze)
            {
                freezable.Freeze();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Create a solid color brush that is frozen
        /// </summary>
        /// <param name="color">The Color description to be parsed.</param>
        /// <returns>Solid color brush that is frozen</returns>
        public static SolidColorBrush CreateFrozenSolidColorBrush(string color)
        {
            // Accepts any ColorConverter text, like "Red" or "#FF00FF00"; bad text throws, and a
            // null string does not give a Color.
            System.Windows.Media.Color myColor = (System.Windows.Media.Color)System.Windows.Media.ColorConverter.ConvertFromString(color);
            return CreateFrozenSolidColorBrush(myColor);
        }

        /// <summary>
        /// Create a solid color brush that is frozen
        /// </summary>
        /// <param name="color">The Color description to be parsed.</param>
        /// <returns>Solid color brush that is frozen</returns>
        public static SolidColorBrush CreateFrozenSolidColorBrush(System.Windows.Media.Color color)
        {
            SolidColorBrush brush = new SolidColorBrush(color);
            // The brush is created here with no bindings, so it can normally freeze; the result is
            // ignored.
            brush.TryFreeze();
            return brush;
        }

        #endregion
    }
}
