using System;

namespace Tormera.Common
{
    /// <summary>
    /// <see cref="ITrigger"/> implementations raise an event when they have been triggered.
    /// </summary>
    /// <remarks>
    /// <see cref="ITrigger"/> is a demand pull like interface to IObserver,
    /// with a single event instead of OnNext, OnCompleted, OnError and IDisposable.
    /// </remarks>
    public interface ITrigger
    {
        /// <summary>
        /// Raised each time the trigger fires. There is no completion or error notification.
        /// </summary>
        event EventHandler Triggered;
    }
}
