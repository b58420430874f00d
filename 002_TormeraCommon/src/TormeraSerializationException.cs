using System;

namespace Tormera.Common
{
    /// <summary>
    /// Exception class to indicate problems related to serialization.
    /// </summary>
    public class TormeraSerializationException : Exception
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TormeraSerializationException"/> class.
        /// </summary>
        public TormeraSerializationException()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TormeraSerializationException"/> class.
        /// </summary>
        /// <param name="message">The message that describes the error.</param>
        public TormeraSerializationException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TormeraSerializationException"/> class.
        /// </summary>
        /// <param name="message">The error message that explains the reason for the exception.</param>
        /// <param name="innerException">The exception that is the cause of the current exception. If the innerException parameter is not a null reference, the current exception is raised in a catch block that handles the inner exception.</param>
        public TormeraSerializationException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
