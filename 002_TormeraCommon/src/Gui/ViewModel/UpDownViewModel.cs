/*
 * Carries an increment and a decrement command for an up/down control to bind to; both are set
 * from outside, and replacing either goes through SetField.
 */
using System.Windows.Input;

namespace Tormera.Common.Gui.ViewModel
{
    public class UpDownViewModel : NotifyPropertyChangedBase
    {
        private ICommand _incrementCommand;
        private ICommand _decrementCommand;

        public ICommand IncrementCommand
        {
            get { return _incrementCommand; }
            set { SetField(ref _incrementCommand, value); }
        }

        public ICommand DecrementCommand
        {
            get { return _decrementCommand; }
            set { SetField(ref _decrementCommand, value); }
        }
    }
}
