using System;

namespace Tormera.Common
{
    /// <summary>
    /// Raised by a context when a requested value is missing. A handler may supply the value by
    /// setting <see cref="Value"/>.
    /// </summary>
    public class ValueNotFoundEventArgs : EventArgs
    {
        public ValueNotFoundEventArgs(string parameterName)
        {
            ParameterName = parameterName;
        }

        /// <summary>
        /// The name of the value that was requested.
        /// </summary>
        public string ParameterName { get; private set; }

        /// <summary>
        /// The value supplied by a handler; null when none was supplied.
        /// </summary>
        public object Value { get; set; }
    }
}
