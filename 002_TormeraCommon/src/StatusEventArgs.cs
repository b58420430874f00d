using System;

namespace Tormera.Common
{
    /// <summary>
    /// Event arguments for status messages.
    /// </summary>
    public class StatusEventArgs : EventArgs
    {
        /// <summary>
        /// A status message stamped now, at information level.
        /// </summary>
        public StatusEventArgs(string message)
            : this(message, DateTime.Now, StatusLevel.Information)
        {
        }

        public StatusEventArgs(string message, DateTime time, StatusLevel level)
        {
            Message = message;
            Time = time;
            Level = level;
        }

        public string Message { get; }

        public DateTime Time { get; }

        public StatusLevel Level { get; }

        public override string ToString() => $"{Time:O} {Level}: {Message}";
    }
}
