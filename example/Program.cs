using System;
using System.Windows;
using System.Windows.Controls;
using NationalInstruments.InstrumentFramework.Controls;

namespace Example
{
    /// <summary>
    /// Opens one window with a handle and an item picker, as an application uses the library.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            var application = new Application();
            // The handle's look and the other standard styles come from this dictionary.
            application.Resources.MergedDictionaries.Add(new InstrumentPanelsResources());

            var picker = new ItemPicker
            {
                Title = "Vertical scale",
                ItemsSource = new[] { "1 V/div", "2 V/div", "5 V/div", "10 V/div" },
            };
            DockPanel.SetDock(picker, Dock.Top);

            // A Left arrow sits on the right edge and is dragged up and down.
            var handle = new Handle
            {
                PositionMode = HandlePositionMode.Percentage,
                Text = "CH1",
            };

            var panel = new DockPanel();
            panel.Children.Add(picker);
            panel.Children.Add(handle);

            var window = new Window
            {
                Title = "Instrument panel controls (Esc closes)",
                Width = 400,
                Height = 300,
                Content = panel,
            };
            window.AddEscapableWindowBehavior();
            application.Run(window);
        }
    }
}
