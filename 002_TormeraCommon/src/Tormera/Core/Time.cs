using System;

namespace Tormera.Core
{
    /// <summary>
    /// The system clock.
    /// </summary>
    public class Time : ITime
    {
        public DateTime Now() => DateTime.Now;

        public DateTime UtcNow() => DateTime.UtcNow;
    }
}
