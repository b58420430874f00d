/*
 * Adds cancellation to the two-level progress view model. GetCancellationTokenSource creates a new
 * CancellationTokenSource when none exists or the stored one is already cancelled. Otherwise it
 * hands out a source linked to the stored one.
 */
using System.Threading;

namespace Tormera.Common.Gui.ViewModel
{
    public class DualProgressWithCancelViewModel : DualProgressViewModel
    {
        private CancellationTokenSource _cancellationTokenSource;

        public DualProgressWithCancelViewModel()
        {
            //do nothing
        }

        public DualProgressWithCancelViewModel(CancellationTokenSource cancellationTokenSource)
        {
            CancellationTokenSource = cancellationTokenSource;
        }

        public CancellationTokenSource CancellationTokenSource
        {
            get => _cancellationTokenSource;
            // The private setter means the source can only be replaced from inside this class.
            // Each replacement notifies bindings.
            private set => SetField(ref _cancellationTokenSource, value);
        }

        /// <summary>
        /// Marked obsolete with error set to true, so any call to it fails to compile.
        /// </summary>
        [System.Obsolete("Use GetCancellationTokenSource instead.", true)]
        public void ResetCancellationTokenSourceIfNecessary()
        {
            if (_cancellationTokenSource == null || _cancellationTokenSource.IsCancellationRequested)
                CancellationTokenSource = new CancellationTokenSource();
        }

        public CancellationTokenSource GetCancellationTokenSource()
        {
            // A missing or already-cancelled source is replaced, and that new stored source is
            // returned directly.
            if (_cancellationTokenSource == null || _cancellationTokenSource.IsCancellationRequested)
            {
                CancellationTokenSource = new CancellationTokenSource();
                return CancellationTokenSource;
            }

            // Returns a new linked source. Cancelling the stored source also cancels this one, but
            // cancelling the returned source leaves the stored one running.
            return CancellationTokenSource.CreateLinkedTokenSource(CancellationTokenSource.Token);
        }
    }
}
