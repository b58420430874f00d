/*
 * Wraps an action and an optional predicate as an ICommand. The parameter reaches only the
 * predicate, and Execute neither checks CanExecute nor passes the parameter on.
 */
using System;
using System.Windows.Input;

namespace Tormera.Common.Commands
{
    /// <summary>
    /// A parameterless ICommand whose owner raises CanExecuteChanged itself when its state changes.
    /// </summary>
    public class BasicCommandHandler : ICommand
    {
        private readonly Action _execute;
        private readonly Predicate<object> _canExecute;

        public BasicCommandHandler(Action execute, Predicate<object> canExecute = null)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            // Without a predicate the command is available for any parameter.
            return _canExecute == null || _canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            _execute();
        }

        public void RaiseCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
