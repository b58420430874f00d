using System;

namespace Tormera.Common.Services
{
    /// <summary>
    /// Event data for an event raised when a property has changed.
    /// </summary>
    public class PropertyChangedEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PropertyChangedEventArgs" /> class.
        /// </summary>
        /// <param name="propertySet">The property set.</param>
        /// <param name="key">The key associated with the property.</param>
        /// <param name="oldValue">The old value of the property.</param>
        /// <param name="newValue">The new value of the property.</param>
        public PropertyChangedEventArgs(IPropertySet propertySet, string key, object oldValue, object newValue)
        {
            // Every value is taken as passed, with no null checks, so handlers should allow for
            // null members.
            PropertySet = propertySet;
            Key = key;
            OldValue = oldValue;
            NewValue = newValue;
        }

        /// <summary>
        /// The old and new values are kept as objects, so a handler must cast them to the
        /// property's own type.
        /// </summary>
        public IPropertySet PropertySet { get; private set; }
        public string Key { get; private set; }
        public object OldValue { get; private set; }
        public object NewValue { get; private set; }
    }
}
