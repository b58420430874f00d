using System;
using System.Threading;
using Tormera.Common.Properties;

namespace Tormera.Common.Registration
{
    public static class CommonHelper
    {
        /// <remarks>
        /// Raises the minimum number of worker and completion threads of the thread pool to the configured values,
        /// so that the pool does not start with too few threads.
        /// </remarks>
        public static void SetMinimumThreads()
        {
            int minWorkers, minCompletion;
            ThreadPool.GetMinThreads(out minWorkers, out minCompletion);
            // Only ever raises the minimums: a configured value below the current minimum leaves
            // that minimum unchanged.
            ThreadPool.SetMinThreads(Math.Max(minWorkers, Settings.Default.MinimumWorkerThreads), Math.Max(minCompletion, Settings.Default.MinimumCompletionThreads));
        }
    }
}
