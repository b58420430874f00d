/*
 * Relay command that also carries a caption and tooltip, raising PropertyChanged when either
 * changes so bound UI text updates. Execution and enablement come from the delegates given to
 * RelayCommand.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Tormera.Common.Commands
{
    public class WpfUiRelayCommand<T> : RelayCommand<T>, INotifyPropertyChanged, IWpfUiCommand
    {
        #region Private Backing Fields

        private string _text;
        private string _toolTip;

        #endregion

        #region Implement INotifyPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Ctor

        public WpfUiRelayCommand(string text, string tooltip, Action<T> execute, Predicate<T> canExecute = null)
            : base(execute, canExecute)
        {
            // Set through the properties, but nothing can be subscribed yet, so no notification
            // reaches a listener.
            Text = text;
            ToolTip = tooltip;
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Assigns and notifies only when the value differs under the default equality comparer,
        /// and returns whether it changed; CallerMemberName fills in the calling property's name.
        /// </summary>
        protected bool SetField<TField>(ref TField field, TField value, [CallerMemberName] string propertyName = null)
        {
            if (!System.Collections.Generic.EqualityComparer<TField>.Default.Equals(field, value))
            {
                field = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
                return true;
            }
            return false;
        }

        #endregion
        #region IWpfUiCommand Members

        public string Text
        {
            get { return _text; }
            set { SetField(ref _text,value); }
        }

        public string ToolTip
        {
            get { return _toolTip; }
            set { SetField(ref _toolTip,value); }
        }

        #endregion
    }

    /// <summary>
    /// Object-typed shorthand for the common case of an untyped parameter.
    /// </summary>
    public class WpfUiRelayCommand : WpfUiRelayCommand<object>
    {
        public WpfUiRelayCommand(string text, string tooltip, Action<object> execute, Predicate<object> canExecute = null)
            : base(text, tooltip, execute, canExecute)
        {
        }
    }
}
