/*
 * Holds a keyed, typed value whose text and object forms subclasses supply. Setting Value raises
 * Changed unless static Equals finds the new value equal to the old one, nulls included.
 */
using System;

namespace Tormera.Common.Services
{
    /// <summary>
    /// Typed property; setting a different Value raises Changed with the property as sender.
    /// </summary>
    public abstract class PropertyBase<T> : IProperty
    {
        private T _value;

        public event EventHandler<SettingChangeEventArgs> Changed;

        protected PropertyBase()
        { }

        protected PropertyBase(string key, T value)
        {
            Key = key;
            _value = value;
        }

        public string Key { get; set; }

        public T Value
        {
            get { return _value; }
            set
            {
                if (Equals(_value, value)) return;
                // The old value is kept so Changed can report it. The event fires after the field
                // already holds the new value.
                var previous = _value;
                _value = value;
                Changed?.Invoke(this, new SettingChangeEventArgs(Key, previous));
            }
        }

        public abstract string ValueAsString { get; set; }
        public abstract object ValueAsObject { get; set; }
    }
}
