using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// Represents a pop-up window, similar to a <a href="http://msdn.microsoft.com/en-us/library/system.windows.controls.tooltip.aspx">ToolTip</a>, that closes while you switch to other applications and restores its open-state binding when the application is activated again.
    /// </summary>
    public class PersistentPopup : Popup
    {
        private Binding _isOpenBinding;

        /// <summary>
        /// Initializes a new instance of the <see cref="PersistentPopup"/> class.
        /// </summary>
        public PersistentPopup()
        {
            Loaded += new RoutedEventHandler(PersistentPopup_Loaded);
            Unloaded += new RoutedEventHandler(PersistentPopup_Unloaded);
        }

        private void PersistentPopup_Loaded(object sender, RoutedEventArgs e)
        {
            Application.Current.Activated += new EventHandler(Application_Activated);
            Application.Current.Deactivated += new EventHandler(Application_Deactivated);
        }

        private void PersistentPopup_Unloaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing on Unload keeps the application's static events from holding this
            // popup alive.
            Application.Current.Activated -= new EventHandler(Application_Activated);
            Application.Current.Deactivated -= new EventHandler(Application_Deactivated);
        }

        private void Application_Activated(object sender, EventArgs e)
        {
            // With no binding captured, the popup stays closed after reactivation.
            if (_isOpenBinding != null)
            {
                SetBinding(PersistentPopup.IsOpenProperty, _isOpenBinding);
            }
        }

        private void Application_Deactivated(object sender, EventArgs e)
        {
            BindingExpression expression = GetBindingExpression(PersistentPopup.IsOpenProperty);
            if (expression != null)
            {
                // Only the ParentBinding is kept, so on reactivation a new expression is built
                // that reads the current source value rather than the value at deactivation.
                _isOpenBinding = expression.ParentBinding;
            }

            // Setting IsOpen locally replaces any binding on IsOpen, which is why the binding is
            // saved first; the popup stays closed until activation puts it back.
            IsOpen = false;
        }
    }
}
