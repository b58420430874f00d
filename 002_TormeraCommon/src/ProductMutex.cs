using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using log4net;
using Tormera.Core;

namespace Tormera.Common
{
    /// <summary>
    /// Abstracts use of a <see cref="Mutex"/> helping to prevent multiple Quixote processes from accessing the same resource(s).
    /// </summary>
    public class ProductMutex : IDisposable
    {
        /// <summary>The class logging object</summary>
        private readonly ILog _logger = LogManager.GetLogger(typeof(ProductMutex));

        /// <summary>
        /// Internal identifier for which mutex (or mutexes) this product mutex uses.
        /// </summary>
        private readonly Mutex _mutex;
        /// <summary>
        /// Local stack to make sure we can release the mutex when we are done.
        /// </summary>
        private readonly Stack<IDisposable> _localStack = new ();
        private readonly string _name;

        /// <summary>
        /// Flag to indicate whether we are currently locking the mutex.
        /// </summary>
        private bool _mutexActive;
        /// <summary>
        /// When the mutex was acquired
        /// </summary>
        private DateTime _mutexAcquiredAt;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProductMutex"/> class for mutual exclusion of the specified resource.
        /// </summary>
        /// <param name="mutexName">Name of the mutex (less than 260 characters).</param>
        internal ProductMutex(string mutexName)
        {
            // The unprefixed name goes on the log context. Name carries the version prefix.
            _name = mutexName;
            var version = Assembly.GetExecutingAssembly().GetInformationalVersionString();
            // The lock is scoped per build. Version "1.2.3" and name "Common" give "1.2.3_Common",
            // and a process of another version uses a different mutex, so it never blocks this
            // one.
            var prefixedMutexName = version + "_" + mutexName;
            Name = prefixedMutexName;
            // Passing false means constructing never takes the lock; only WaitOne does. Because
            // the mutex is named, it is shared across processes.
            _mutex = new Mutex(false, prefixedMutexName);
        }

        /// <summary>
        /// Gets the name of the product mutex.
        /// </summary>
        /// <value>A string containing the name of the product mutex.</value>
        public string Name { get; }

        /// <summary>
        /// Locks the mutex.
        /// </summary>
        /// <param name="timeSpan">The time of mutex to lock.</param>
        /// <param name="exitContext">if set to <c>true</c> [exit context].</param>
        /// <returns><c>true</c> if acquired, <c>false</c> on timeout.</returns>
        public bool WaitOne(TimeSpan timeSpan, bool exitContext)
        {
            _logger.Debug($"Waiting up to {timeSpan} from {DateTime.Now} for Mutex {Name}");
            // On timeout this is false and nothing is pushed. A previous owner that exited without
            // releasing makes WaitOne throw AbandonedMutexException, which still grants ownership.
            try
            {
                _mutexActive = _mutex.WaitOne(timeSpan, exitContext);
            }
            catch (AbandonedMutexException)
            {
                _mutexActive = true;
            }
            if (!_mutexActive)
            {
                _logger.Warn("Unable to acquire Mutex " + Name);
            }
            else
            {
                _mutexAcquiredAt = DateTime.Now;
                _logger.Debug($"Acquired Mutex {Name} at {_mutexAcquiredAt}");
                // The disposable returned by the NDC push is kept so that ReleaseMutex can pop
                // exactly this entry. Log lines written while the lock is held carry the name.
                _localStack.Push(log4net.ThreadContext.Stacks["NDC"].Push(_name));
            }
            return _mutexActive;
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose()
        {
            if (_mutexActive)
            {
                _logger.Warn("Product Mutex " + Name + " was still active at the time it was disposed.");
            }

            // Disposing never releases the lock. Callers must call ReleaseMutex first.
            _mutex.Dispose();
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the mutex.
        /// </summary>
        public void ReleaseMutex()
        {
            // Only valid after a successful WaitOne on the same thread. Mutex ownership belongs to
            // a thread, and popping an empty stack throws.
            var mutexHeldFor = DateTime.Now - _mutexAcquiredAt;
            var logStack = _localStack.Pop();
            logStack.Dispose();
            _mutex.ReleaseMutex();
            _mutexActive = false;
            // The warning is written after the release, so it never extends the time the lock is
            // held.
            if (mutexHeldFor > TimeSpan.FromSeconds(5))
            {
                _logger.Warn("Mutex was locked for more than 5 seconds.");
            }
            _logger.Debug($"Released Mutex {Name} after {mutexHeldFor}");
        }
    }
}
