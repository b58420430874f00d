/*
 * Raises status updates through StatusEventArgs.
 */
using System;

namespace Tormera.Common
{
    public interface IStatusProvider
    {
        event EventHandler<StatusEventArgs> OnStatusUpdate;
    }
}
