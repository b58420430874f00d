using System;

namespace Tormera.Common
{
    /// <summary>
    /// A channel through which a running task, or code it calls, reports status and progress.
    /// </summary>
    public class TaskInfo : IStatusProvider, IProgressProvider
    {
        public event EventHandler<StatusEventArgs> OnStatusUpdate;
        public event EventHandler<ProgressEventArgs> OnProgressUpdate;

        public void UpdateStatus(object sender, StatusEventArgs e)
        {
            OnStatusUpdate?.Invoke(sender, e);
        }

        public void UpdateProgress(object sender, ProgressEventArgs e)
        {
            OnProgressUpdate?.Invoke(sender, e);
        }
    }
}
