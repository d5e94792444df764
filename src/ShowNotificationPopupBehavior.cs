using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Interactivity;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// Represents a <see cref="Behavior{T}"/> that shows a
    /// <see cref="NotificationPopup" />.
    /// </summary>
    public sealed class ShowNotificationPopupBehavior : Behavior<FrameworkElement>
    {
        /// <summary>
        /// Identifies the dependency property backing
        /// the <see cref="Message"/> property.
        /// </summary>
        public static readonly DependencyProperty MessageProperty =
            DependencyProperty.Register(
                "Message",
                typeof(string),
                typeof(ShowNotificationPopupBehavior),
                new PropertyMetadata(string.Empty));

        /// <summary>
        /// Identifies the dependency property backing
        /// the <see cref="Placement"/> property.
        /// </summary>
        public static readonly DependencyProperty PlacementProperty =
            DependencyProperty.Register(
                "Placement",
                typeof(PlacementMode),
                typeof(ShowNotificationPopupBehavior),
                new PropertyMetadata(PlacementMode.Bottom));

        /// <summary>
        /// Identifies the dependency property backing
        /// the <see cref="ShowNotificationPopupAction"/> property.
        /// </summary>
        public static readonly DependencyProperty ShowNotificationPopupActionProperty =
            DependencyProperty.Register(
                "ShowNotificationPopupAction",
                typeof(Action),
                typeof(ShowNotificationPopupBehavior));

        /// <summary>
        /// Only the most recent popup is held here, so showing a new one replaces this reference.
        /// </summary>
        private Popup _popup;

        /// <summary>
        /// Gets or sets the notification message.
        /// </summary>
        public string Message
        {
            get => (string)GetValue(MessageProperty);
            set => SetValue(MessageProperty, value);
        }

        /// <summary>
        /// Gets or sets the <see cref="PlacementMode">popup placement mode</see>.
        /// </summary>
        public PlacementMode Placement
        {
            get => (PlacementMode)GetValue(PlacementProperty);
            set => SetValue(PlacementProperty, value);
        }

        /// <summary>
        /// Gets or sets an <see cref="Action"/> that, when invoked, will
        /// show a notification.
        /// </summary>
        public Action ShowNotificationPopupAction
        {
            get => (Action)GetValue(ShowNotificationPopupActionProperty);
            set => SetValue(ShowNotificationPopupActionProperty, value);
        }

        /// <summary>
        /// Called after the behavior is attached to the associated object.
        /// </summary>
        protected override void OnAttached()
        {
            // Delay showing the popup until the OnLoaded callback completes.
            // This ensures that the associated object position will be up-to-date when the popup is created.
            AssociatedObject.Loaded += AssociatedObjectLoaded;
        }

        /// <summary>
        /// Called when the behavior is being detached from its associated object.
        /// </summary>
        protected override void OnDetaching()
        {
            AssociatedObject.Loaded -= AssociatedObjectLoaded;
        }

        /// <summary>
        /// The action is published only after Loaded, so invoking it earlier does nothing because
        /// the property is still null.
        /// </summary>
        private void AssociatedObjectLoaded(object sender, RoutedEventArgs e)
        {
            Action showNotificationPopupAction = ShowNotificationPopup;
            // SetCurrentValue leaves any OneWayToSource binding in place, so the action still
            // reaches the bound source.
            SetCurrentValue(ShowNotificationPopupActionProperty, showNotificationPopupAction);
        }

        private void ShowNotificationPopup()
        {
            // Message and Placement are read at the moment the popup is shown, so later changes
            // apply only to popups shown afterwards.
            var notificationPopup = new NotificationPopup(Message);
            // The handler is removed again when the notification closes, so a closed popup does
            // not keep this behaviour subscribed.
            notificationPopup.NotificationClosed += NotificationPopupClosed;

            _popup = new Popup
            {
                Child = notificationPopup,
                PlacementTarget = AssociatedObject,
                Placement = Placement,
                StaysOpen = true,
                AllowsTransparency = true
            };

            _popup.IsOpen = true;
        }

        private void NotificationPopupClosed(object sender, EventArgs e)
        {
            ((NotificationPopup)sender).NotificationClosed -= NotificationPopupClosed;
            // The popup that holds this notification is closed, even if a newer one was opened
            // since.
            ((Popup)((NotificationPopup)sender).Parent).IsOpen = false;
        }
    }
}
