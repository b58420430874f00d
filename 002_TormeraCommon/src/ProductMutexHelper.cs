using log4net;
using System.Threading;
using System.Linq;

namespace Tormera.Common
{
    /// <summary>
    /// Mutex helper to prevent multiple tormera processes from accessing the same resources simultaneously.
    /// </summary>
    public static class ProductMutexHelper
    {
        /// <summary>The class logging object</summary>
        private static readonly ILog Logger = LogManager.GetLogger(typeof(ProductMutexHelper));

        /// <summary>
        /// Gets the tormera product mutex.
        /// </summary>
        /// <param name="name">The name to give the mutex.</param>
        /// <returns>System.Threading.Mutex.</returns>
        public static ProductMutex GetProductMutex(string name = "Common")
        {
            // Null and empty names fall back to "Common", so all such callers share one lock.
            // Every call returns a new instance, which the caller must dispose.
            if (string.IsNullOrEmpty(name))
            {
                name = "Common";
            }

            return new ProductMutex(name);
        }
    }
}
