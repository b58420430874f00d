using System;
using System.Diagnostics.CodeAnalysis;
using System.Timers;

namespace Tormera.Common.Services
{
    [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly", Justification = "Object contains unmanaged resources.")]
    public class TimeUpdateService : ITimeUpdate, IDisposable
    {
        public event EventHandler<TimeUpdateEventArgs> OneSecond;
        public event EventHandler<TimeUpdateEventArgs> FiveSeconds;
        private readonly Timer _timer;

        public TimeUpdateService()
        {
            // One-second interval; started at once, so ticks begin on construction.
            _timer = new Timer(1000) { Enabled = false };
            _timer.Elapsed += TimerElapsed;
            _timer.Start();
        }

        ~TimeUpdateService()
        {
            Dispose(false);
        }

        /// <summary>
        /// Runs on a thread-pool thread, so handlers must marshal to the UI themselves.
        /// </summary>
        void TimerElapsed(object sender, ElapsedEventArgs e)
        {
            // NOTE: Use UTC time so if users are sharing the same database info
            // then the same UTC time can be used and compared if converted to 
            // local time based.
            var args = new TimeUpdateEventArgs(DateTime.UtcNow);

            // Raise the one second event.
            if (OneSecond != null)
            {
                OneSecond?.Invoke(this, args);
            }

            // Raise the five second event.
            if (FiveSeconds != null)
            {
                // Fires on wall-clock seconds divisible by five, not every fifth tick; a late or
                // skipped tick can miss or repeat a five-second event.
                if (args.UpdatedTime.Second % 5 == 0)
                {
                    FiveSeconds?.Invoke(this, args);
                }
            }
        }

        private void ReleaseUnmanagedResources()
        {
            _timer.Stop();
            _timer.Elapsed -= TimerElapsed;
        }

        /// <summary>
        /// Also called from the finalizer, so stopping and unhooking the timer runs on both paths;
        /// the timer is disposed only on explicit Dispose.
        /// </summary>
        private void Dispose(bool disposing)
        {
            ReleaseUnmanagedResources();
            if (disposing)
            {
                _timer?.Dispose();
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
