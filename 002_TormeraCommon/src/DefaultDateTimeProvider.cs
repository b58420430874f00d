using System;

namespace Tormera.Common
{
    /// <summary>
    /// The system clock for IDateTimeProvider.
    /// </summary>
    public class DefaultDateTimeProvider : IDateTimeProvider
    {
        public DateTime Now => DateTime.Now;

        public DateTime UtcNow => DateTime.UtcNow;
    }
}
