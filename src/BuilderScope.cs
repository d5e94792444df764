using System;

namespace NationalInstruments.InstrumentFramework.Controls
{
    /// <summary>
    /// A scope to facilitate building item controls. Dispose of this scope to release resources associated with the item controls.
    /// </summary>
    public sealed class BuilderScope : IDisposable
    {
        private readonly Action _disposeAction;

        /// <summary>
        /// Initializes a new instance of the <see cref="BuilderScope"/> class.
        /// </summary>
        /// <param name="disposeAction">The action to run on dispose.</param>
        public BuilderScope(Action disposeAction)
        {
            this._disposeAction = disposeAction;
        }

        /// <inheritdoc/>
        public void Dispose() => this._disposeAction.Invoke();
    }
}
