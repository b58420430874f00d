using System;

namespace Tormera.Core
{
    /// <summary>
    /// The current time, as a service so that it can be replaced in tests.
    /// </summary>
    public interface ITime
    {
        DateTime Now();
        DateTime UtcNow();
    }
}
