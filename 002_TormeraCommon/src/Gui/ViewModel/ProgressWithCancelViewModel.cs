using System;
using System.Threading;

namespace Tormera.Common.Gui.ViewModel
{
    /// <summary>
    /// A viewmodel to support exposition of a task's progress and the ability to cancel the task.
    /// </summary>
    public class ProgressWithCancelViewModel : ProgressViewModel, IDisposable
    {
        private CancellationTokenSource _cancellationTokenSource = new CancellationTokenSource();

        public CancellationTokenSource CancellationTokenSource
        {
            get => _cancellationTokenSource;
            set => SetField(ref _cancellationTokenSource, value);
        }

        /// <summary>
        /// A new source is made only when the current one is null or already cancelled. The
        /// replaced source is not disposed here.
        /// </summary>
        public void ResetCancellationTokenSourceIfNecessary()
        {
            if (_cancellationTokenSource == null || _cancellationTokenSource.IsCancellationRequested)
                CancellationTokenSource = new CancellationTokenSource();
        }

        public void Dispose()
        {
            // Disposes only the source held at this moment.
            _cancellationTokenSource?.Dispose();
            GC.SuppressFinalize(this);
        }
    }
}
