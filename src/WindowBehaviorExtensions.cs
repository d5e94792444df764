using System.Windows;
using System.Windows.Interactivity;
using Restricted = NationalInstruments.Restricted;
using NationalInstruments.Restricted.Shell;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// Extensions for adding reusable Window behaviors
    /// </summary>
    public static class WindowBehaviorExtensions
    {
        /// <summary>
        /// Add an EscapableWindowBehavior to the target Window.  This allows the Window to be closed with the ESC key.
        /// </summary>
        /// <param name="window">The target window.</param>
        public static void AddEscapableWindowBehavior(this Window window)
        {
            // Each call adds another behavior instance. Calling it twice attaches two behaviors.
            AddWindowBehavior(window, new EscapableWindowBehavior());
        }

        /// <summary>
        /// Add an PositionableWindowBehavior to the target Window.  The behavior will position the window to 
        /// an adjacent monitor of positioningElement.
        /// </summary>
        /// <param name="window">The target window.</param>
        /// <param name="positioningElement">The element on a screen used as reference for placement.</param>
        public static void AddPositionableWindowBehavior(this Window window, FrameworkElement positioningElement)
        {
            // The positioning element is fixed when the behavior is created. Calling this again
            // adds a second behavior rather than replacing the first.
            AddWindowBehavior(window, new PositionableWindowBehavior(positioningElement));
        }

        /// <summary>
        /// Adds the Studio InputBindings from the current MainWindow to the target Window.
        /// Intended for Windows created from global commands. NOTE: This should not be a 
        /// substitute for XAML declared commands.
        /// </summary>
        public static void AddStudioWindowInputBindings(this Window window)
        {
            // Throws InvalidCastException if the application's main window is not a
            // StudioWindowWindow.
            var studioHostWindow = (StudioWindowWindow)Application.Current.MainWindow;
            // Bindings are taken at call time. Bindings added to the main window later are not
            // picked up.
            window.InputBindings.AddRange(studioHostWindow.StudioWindow.InputBindings);
        }

        private static void AddWindowBehavior(Window window, Behavior behavior)
        {
            // GetBehaviors returns the window's behavior collection, and adding to it attaches the
            // behavior to the window.
            Interaction.GetBehaviors(window).Add(behavior);
        }
    }
}
