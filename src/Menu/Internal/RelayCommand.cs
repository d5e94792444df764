using System;
using System.Windows.Input;

namespace NationalInstruments.InstrumentFramework.Controls.Menu.Internal
{
    /// <summary>
    /// An <see cref="ICommand"/> built from an action and a predicate.
    /// </summary>
    internal sealed class RelayCommand : ICommand
    {
        private readonly Action<object> _execute;
        private readonly Predicate<object> _canExecute;

        /// <summary>
        /// Initializes a new instance of the <see cref="RelayCommand"/> class.
        /// </summary>
        /// <param name="execute">The action to run; null runs nothing.</param>
        /// <param name="canExecute">Whether the command can run; null means always.</param>
        public RelayCommand(Action<object> execute, Predicate<object> canExecute)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        /// <inheritdoc />
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        /// <inheritdoc />
        public bool CanExecute(object parameter) => _canExecute?.Invoke(parameter) ?? true;

        /// <inheritdoc />
        public void Execute(object parameter) => _execute?.Invoke(parameter);
    }
}
