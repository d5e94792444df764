using System;
using System.Windows;
using System.Windows.Controls;
using NationalInstruments.Core;
using NationalInstruments.Internal;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// Interaction logic for NotificationPopup.xaml
    /// </summary>
    public partial class NotificationPopup : UserControl
	{
        ///<summary>
        /// Identifies the Description dependency property.
        ///</summary>
        public static readonly DependencyProperty DescriptionProperty =
            DependencyProperty.Register("Description", typeof(string), typeof(NotificationPopup),
                new PropertyMetadata(null));

        /// <summary>
        /// Occurs when the notification has faded out and closed.
        /// </summary>
        public event EventHandler NotificationClosed;

        /// <summary>
        /// Initializes a new instance with the given description.
        /// </summary>
        public NotificationPopup(string description)
		{
            InitializeComponent();
            // Bindings in the XAML resolve against the control itself, so Description is read from
            // this instance.
            DataContext = this;
            Description = description;
        }

        /// <summary>
        /// Gets and sets the Description property.
        /// </summary>
        public string Description
        {
            get { return (string)GetValue(DescriptionProperty); }
            set { SetValue(DescriptionProperty, value); }
        }

        private void OnTimelineCompleted(object sender, EventArgs e)
        {
            // A completed timeline only closes the popup when the border has faded below 0.2
            // opacity; other completions are ignored. The popup is collapsed before
            // NotificationClosed is raised, so handlers see it hidden.
            if (NotificationPopupBorder.Opacity < 0.2)
            {
                Visibility = Visibility.Collapsed;
                NotificationClosed?.Invoke(this, e);
            }
        }
    }
}
