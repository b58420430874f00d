/*
 * Raises progress updates through ProgressEventArgs.
 */
using System;

namespace Tormera.Common
{
    public interface IProgressProvider
    {
        event EventHandler<ProgressEventArgs> OnProgressUpdate;
    }
}
