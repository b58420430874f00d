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
