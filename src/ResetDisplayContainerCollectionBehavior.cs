using System;
using System.Windows;
using System.Windows.Interactivity;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// Represents a <see cref="Behavior{T}"/> that
    /// resets <see cref="DisplayContainerCollection"/> to its default settings.
    /// </summary>
    public sealed class ResetDisplayContainerCollectionBehavior : Behavior<DisplayContainerCollection>
    {
        /// <summary>
        /// Identifies the dependency property backing
        /// the <see cref="ResetDisplayContainerCollectionAction"/> property.
        /// </summary>
        public static readonly DependencyProperty ResetDisplayContainerCollectionActionProperty =
            DependencyProperty.Register(
                "ResetDisplayContainerCollectionAction",
                typeof(Action),
                typeof(ResetDisplayContainerCollectionBehavior));

        /// <summary>
        /// Gets or sets an <see cref="Action"/> that, when invoked,
        /// resets the display container collection to its default settings.
        /// </summary>
        public Action ResetDisplayContainerCollectionAction
        {
            get => (Action)GetValue(ResetDisplayContainerCollectionActionProperty);
            set => SetValue(ResetDisplayContainerCollectionActionProperty, value);
        }

        /// <summary>
        /// Called after the behavior is attached to the associated object.
        /// </summary>
        protected override void OnAttached()
        {
            base.OnAttached();

            // SetCurrentValue publishes the action without replacing a binding, so a
            // OneWayToSource binding can still hand the action to a view model.
            SetCurrentValue(
                ResetDisplayContainerCollectionActionProperty,
                new Action(() => AssociatedObject.ResetToDefaults()));
        }
    }
}
