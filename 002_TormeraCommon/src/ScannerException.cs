using System;

namespace Tormera.Common
{
    /// <summary>
    /// Public Exception Object For Scanners
    /// </summary>
    public class ScannerException : Exception
    {
        /// <summary>
        /// The usual constructor
        /// </summary>
        /// <param name="message">The pain point</param>
        /// <param name="path">The path that caused the conflict</param>
        public ScannerException(string message, string path)
            : base(message)
        {
            // The path is kept separately from the message, so handlers can read it without
            // parsing text. Nothing checks it for null.
            Path = path;
        }

        /// <summary>
        /// The other constructor
        /// </summary>
        /// <param name="message">The pain point</param>
        /// <param name="path">The path that caused the conflict</param>
        /// <param name="innerException">Inner Exception</param>
        public ScannerException(string message, string path, Exception innerException)
            : base(message, innerException)
        {
            Path = path;
        }

        /// <summary>
        /// Gets or sets the path that caused the exception to be thrown
        /// </summary>
        /// <value>The path of the file.</value>
        public string Path { get; private set; }
    }
}
