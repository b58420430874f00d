using System;

namespace Tormera.Common
{
    /// <summary>
    /// Raises timed update events on one-second and five-second intervals.
    /// </summary>
    public interface ITimeUpdate
    {
        event EventHandler<TimeUpdateEventArgs> OneSecond;
        event EventHandler<TimeUpdateEventArgs> FiveSeconds;
    }
}
