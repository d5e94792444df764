/*
 * Wraps a caller-supplied delegate as a VisualFactory: when the base class asks for a visual, the
 * delegate builds a FrameworkElement, which is returned inside a new PlatformVisual.
 */
using System;
using System.Windows;
using NationalInstruments.Core;
using NationalInstruments.Shell;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    ///     Custom visual factory
    /// </summary>
    public class CustomVisualFactory : VisualFactory
    {
        /// <summary>
        /// Kept for the factory's lifetime and invoked once per CreateVisual call.
        /// </summary>
        private readonly Func<FrameworkElement> _createVisualFunc;

        /// <summary>
        ///     Constructor
        /// </summary>
        public CustomVisualFactory(Func<FrameworkElement> createVisualFunc)
        {
            _createVisualFunc = createVisualFunc;
        }

        /// <inheritdoc />
        protected override PlatformVisual CreateVisual() => new PlatformVisual(_createVisualFunc());
    }
}
