/*
 * Base for bindable classes, raising PropertyChanging and PropertyChanged around field updates.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Tormera.Common {
    public abstract class NotifyPropertyChangedBase : INotifyPropertyChanged, INotifyPropertyChanging {
        /// <summary>
        ///     See <see cref="System.ComponentModel.INotifyPropertyChanging" />
        /// </summary>
        public event PropertyChangingEventHandler PropertyChanging;

        /// <summary>
        ///     See <see cref="System.ComponentModel.INotifyPropertyChanged" />
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Equal values, judged by the default comparer, raise nothing and return false. Otherwise
        /// Changing fires while the old value is still in place, then the field is set, then
        /// Changed fires. Called from a setter, the name defaults to that property's name.
        /// </summary>
        protected bool SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null) {
            if (EqualityComparer<T>.Default.Equals(field, value)) return false;
            OnPropertyChanging(propertyName);
            field = value;
            OnPropertyChanged(propertyName);
            return true;
        }

        protected void OnPropertyChanging(string propertyName) {
            // With no subscribers, the null check skips the call.
            PropertyChanging?.Invoke(this, new PropertyChangingEventArgs(propertyName));
        }

        protected void OnPropertyChanged(string propertyName) {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
