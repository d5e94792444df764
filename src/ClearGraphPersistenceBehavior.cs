using System;
using System.Windows;
using System.Windows.Interactivity;
using NationalInstruments.Controls;
using NationalInstruments.Controls.Rendering;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    ///     Creates an action that allows the graph to clear its persistence.
    /// </summary>
    public sealed class ClearGraphPersistenceBehavior : Behavior<Graph>
    {
        /// <summary>
        ///     Defines the <see cref="ClearPersistenceAction" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty ClearPersistenceActionProperty = DependencyProperty.Register(
            nameof(ClearPersistenceAction),
            typeof(Action),
            typeof(ClearGraphPersistenceBehavior),
            new PropertyMetadata(null));

        /// <summary>
        ///     Gets or sets the action that can be invoked to clear the graph persistence.
        /// </summary>
        public Action ClearPersistenceAction
        {
            get => (Action)GetValue(ClearPersistenceActionProperty);
            set => SetValue(ClearPersistenceActionProperty, value);
        }

        protected override void OnAttached()
        {
            AssociatedObject.Loaded += AssociatedObjectLoaded;
        }

        protected override void OnDetaching()
        {
            AssociatedObject.Loaded -= AssociatedObjectLoaded;
        }

        private void AssociatedObjectLoaded(object sender, RoutedEventArgs e)
        {
            // AssociatedObject is read when the action runs, not when it is created.
            Action clearPersistenceAction = () => Phosphor.ClearState(AssociatedObject);
            // The action exists only after the graph has loaded, so callers must handle null
            // before that. SetCurrentValue keeps a binding on this property in place. Each Loaded
            // event replaces the action with a new one.
            SetCurrentValue(ClearPersistenceActionProperty, clearPersistenceAction);
        }
    }
}
