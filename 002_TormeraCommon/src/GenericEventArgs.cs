using System;

namespace Tormera.Common
{
    /// <summary>
    /// Provides generic event args for a strongly typed value
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class EventArgs<T> : EventArgs
    {
        /// <summary>
        /// Creates a new instance of EventArgs with the specified value
        /// </summary>
        public EventArgs(T value)
        {
            Value = value;
        }
        /// <summary>
        /// Gets the value carried by the event
        /// </summary>
        public T Value { get; private set; }
    }

    /// <summary>
    /// Provides creation methods for generic event args
    /// </summary>
    public static class GenericEventArgs
    {
        /// <summary>
        /// Creates a new EventArgs object of the specified type and with the specified value
        /// </summary>
        /// <typeparam name="TValue"></typeparam>
        /// <param name="value"></param>
        /// <returns></returns>
        public static EventArgs<TValue> CreateFrom<TValue>(TValue value)
        {
            // Lets the compiler infer TValue. For example, CreateFrom(42) gives an EventArgs<int>
            // whose Value is 42.
            return new EventArgs<TValue>(value);
        }
    }
}
