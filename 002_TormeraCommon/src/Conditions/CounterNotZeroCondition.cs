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
            var was = Value;
            if (Interlocked.Increment(ref _counter) == 1 && !was) ValueChanged.Raise(this, null, true);
        }

        public void Decrement()
        {
            var was = Value;
            if (Interlocked.Decrement(ref _counter) == 0 && was) ValueChanged.Raise(this, null, true);
        }

        public int Counter { get { return _counter; } }
    }
}
