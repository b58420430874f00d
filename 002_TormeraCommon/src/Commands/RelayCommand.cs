using System;

namespace Tormera.Common.Commands
{
    /// <summary>
    /// Untyped form whose delegates receive the raw object parameter; canExecute may be omitted.
    /// </summary>
    public class RelayCommand : RelayCommand<object>
    {
        public RelayCommand(Action<object> execute, Predicate<object> canExecute = null)
            : base(execute, canExecute)
        {
        }
    }
}

namespace Tormera.Common.Commands
{
    /// <summary>
    /// An ICommand that relays Execute and CanExecute to delegates. Enablement follows WPF's
    /// requery cycle; a missing canExecute means always enabled.
    /// </summary>
    public class RelayCommand<T> : System.Windows.Input.ICommand
    {
        private readonly Action<T> _execute;
        private readonly Predicate<T> _canExecute;

        public RelayCommand(Action<T> execute, Predicate<T> canExecute = null)
        {
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public bool CanExecute(object parameter)
        {
            return _canExecute == null || _canExecute(Cast(parameter));
        }

        public void Execute(object parameter)
        {
            _execute(Cast(parameter));
        }

        public event EventHandler CanExecuteChanged
        {
            add { System.Windows.Input.CommandManager.RequerySuggested += value; }
            remove { System.Windows.Input.CommandManager.RequerySuggested -= value; }
        }

        /// <summary>
        /// XAML often passes a CommandParameter as a string, so a convertible value is converted to T.
        /// </summary>
        private static T Cast(object parameter)
        {
            if(parameter is T value) return value;
            if(parameter == null) return default(T);
            return (T)Convert.ChangeType(parameter, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
