/*
 * Reports whether a thread-safe counter is non-zero. ValueChanged is raised only when Increment
 * takes the counter from 0 to 1 and when Decrement brings it back to 0.
 */
using System;
using System.Threading;

namespace Tormera.Common.Conditions
{
    public class CounterNotZeroCondition : ICondition
    {
        int _counter;

        public event EventHandler ValueChanged;

        public bool Value
        {
            get { return _counter != 0; }
            set { throw new NotSupportedException();}
        }

        public void Increment()
        {
            if (Interlocked.Increment(ref _counter) == 1) ValueChanged.Raise(this, null, true);
        }

        public void Decrement()
        {
            // The counter is not clamped: Decrement at 0 gives -1, which makes Value true with no
            // event raised.
            if (Interlocked.Decrement(ref _counter) == 0) ValueChanged.Raise(this, null, true);
        }

        public int Counter { get { return _counter; } }
    }
}
