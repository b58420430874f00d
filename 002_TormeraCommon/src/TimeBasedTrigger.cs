using System;
using System.Collections.Generic;
using System.Threading;

namespace Tormera.Common
{
    /// <summary>
    /// An <see cref="ITrigger"/> that fires once, on a thread-pool thread, at the given UTC time.
    /// The timer starts when the first handler subscribes, so it never fires before anyone
    /// listens; a due time already past fires at once. A pending trigger keeps itself alive.
    /// </summary>
    public class TimeBasedTrigger : ITrigger
    {
        private static readonly HashSet<TimeBasedTrigger> Pending = new HashSet<TimeBasedTrigger>();
        private readonly DateTime _dueUtc;
        private readonly EventArgs _args;
        private EventHandler _triggered;
        private Timer _timer;

        public TimeBasedTrigger(DateTime dueUtc) : this(dueUtc, EventArgs.Empty)
        {
        }

        public TimeBasedTrigger(DateTime dueUtc, EventArgs args)
        {
            _dueUtc = dueUtc;
            _args = args;
        }

        public event EventHandler Triggered
        {
            add
            {
                lock (Pending)
                {
                    _triggered += value;
                    if (_timer == null)
                    {
                        Pending.Add(this);
                        var wait = Math.Max(0, (long)Math.Ceiling((_dueUtc - DateTime.UtcNow).TotalMilliseconds));
                        _timer = new Timer(Fire, null, wait, Timeout.Infinite);
                    }
                }
            }
            remove
            {
                lock (Pending)
                {
                    _triggered -= value;
                }
            }
        }

        private void Fire(object state)
        {
            EventHandler handler;
            lock (Pending)
            {
                // The timer may wake a little early; wait out the rest.
                var left = Math.Ceiling((_dueUtc - DateTime.UtcNow).TotalMilliseconds);
                if (left > 0)
                {
                    _timer.Change((long)left, Timeout.Infinite);
                    return;
                }

                handler = _triggered;
                Pending.Remove(this);
                _timer.Dispose();
            }

            handler?.Invoke(this, _args);
        }
    }
}
