using System;
using System.Collections.Generic;
using log4net;

namespace Tormera.Common
{
    /// <summary>
    /// A very simple implementation of a context object - this is effectively a dictionary.
    /// </summary>
    public class SimpleMemoryContext : IContext
    {
        private readonly Dictionary<string, object> _storage = new Dictionary<string, object>();
        private readonly ILog _logger = LogManager.GetLogger(typeof(SimpleMemoryContext));

        /// <summary>
        /// Occurs when a value is not available when requested.
        /// </summary>
        public event EventHandler<ValueNotFoundEventArgs> ValueNotFound;

        /// <summary>
        /// Sets the value of a specified object.
        /// </summary>
        /// <param name="parameterName">Name of the object whose value to set.</param>
        /// <param name="theValue">The value of the specified object.</param>
        public void SetValue(string parameterName, object theValue)
        {
            // An existing key is overwritten. Null values are stored like any other.
            _storage[parameterName] = theValue;
        }

        /// <summary>
        /// Gets the value of a given object.
        /// </summary>
        /// <typeparam name="TType">The type of the result.</typeparam>
        /// <param name="parameterName">Name of the object whose value to retrieve.</param>
        /// <returns>An object containing the requested value.</returns>
        /// <exception cref="KeyNotFoundException">Thrown when the requested parameter cannot be found in this context.</exception>
        public TType GetValue<TType>(string parameterName)
        {
            TType retVal;
            var requestedType = typeof(TType);
            if (requestedType.IsEnum)
            {
                // Enums go through text, so both a stored string and an enum value with a matching
                // name work. Parsing is case-sensitive. A missing key throws KeyNotFoundException
                // from here; a stored null gives the default below.
                var enumAsString = GetValue(parameterName)?.ToString();
                try
                {
                    retVal = (TType)Enum.Parse(requestedType, enumAsString, false);
                }
                catch (ArgumentException e)
                {
                    // Unparsable text falls back to a DefaultValueAttribute declared on the enum
                    // type itself, or else to default(TType).
                    retVal = default(TType);
                    var attributeList = (System.ComponentModel.DefaultValueAttribute[])requestedType.GetCustomAttributes(typeof(System.ComponentModel.DefaultValueAttribute), false);
                    if (attributeList.Length != 0)
                    {
                        retVal = (TType)attributeList[0].Value;
                    }
                    _logger.DebugFormat("The value {0} cannot be converted to an enumeration of type {1}. The default value of {2} will be used instead.", enumAsString, requestedType.Name, retVal);
                    _logger.Debug("Underlying exception associated with last message.", e);
                }
            }
            else
            {
                try
                {
                    // No conversion is done, so a stored value of another type throws
                    // InvalidCastException. A boxed int does not read as long.
                    retVal = (TType)GetValue(parameterName);
                }
                catch (KeyNotFoundException)
                {
                    // A missing key gives default(TType) for non-enum types.
                    retVal = default(TType);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Gets the value of an object using the specified object name.
        /// </summary>
        /// <param name="parameterName">Name of the object whose value to retrieve.</param>
        /// <returns>An <see cref="Object"/> containing the value of the specified parameter.</returns>
        public object GetValue(string parameterName)
        {
            if (_storage.TryGetValue(parameterName, out var itemToReturn))
            {
                return itemToReturn;
            }
            // The handler can supply a value on demand. A non-null value is stored, so the handler
            // is not asked again for that key. Null counts as not found.
            if (ValueNotFound != null)
            {
                var args = new ValueNotFoundEventArgs(parameterName);
                ValueNotFound(this, args);
                if (args.Value != null)
                {
                    _storage[parameterName] = args.Value;
                    return args.Value;
                }
            }
            _logger.Error("There is no parameter named " + parameterName + " in this context. The applicable default value will be returned.");
            // The generic GetValue catches this for non-enum types, and enum requests let it
            // through.
            throw new KeyNotFoundException("There is no parameter named " + parameterName + " in this context.");
        }

        /// <summary>
        /// Remove an item's value from the current context.
        /// </summary>
        /// <param name="key">The key of the object to remove from this context.</param>
        protected void Remove(string key)
        {
            _logger.DebugFormat("Removing the item with key {0} (if it exists)", key);
            _storage.Remove(key);
        }
    }
}
