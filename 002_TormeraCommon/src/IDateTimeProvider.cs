/*
 * Provides the current local and UTC time. The interface is marked obsolete, so new code should
 * not depend on it.
 */
using System;

namespace Tormera.Common
{
    [Obsolete("This functionality has been moved into the Tormera.Core NuGet package (as ITime). Please refactor to use that interface instead.")]
    public interface IDateTimeProvider
    {
        DateTime Now { get; }
        DateTime UtcNow { get; }
    }
}
