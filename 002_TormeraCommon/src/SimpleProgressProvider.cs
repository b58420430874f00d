namespace Tormera.Common
{
    /// <summary>
    /// Encapsulates the ability to raise a progress update, given a process, its total and current progress.
    /// </summary>
    public class SimpleProgressProvider : IProgressProvider
    {
        /// <summary>
        /// Occurs when progress update.
        /// </summary>
        public event System.EventHandler<ProgressEventArgs> OnProgressUpdate;

        private readonly int _level;

        /// <summary>
        /// Initializes a new instance of the <see cref="SimpleProgressProvider"/> class - indicating the nesting level it is associated with.
        /// </summary>
        /// <param name="level">The nesting level.</param>
        public SimpleProgressProvider(int level = 1)
        {
            // The level is stamped on every event. The default of 1 matches
            // ProgressEventArgs.Empty.
            _level = level;
        }

        /// <summary>
        /// Raises the progress update event on demand.
        /// </summary>
        /// <param name="processName">Name of the process.</param>
        /// <param name="stepsInProcess">The steps in process.</param>
        /// <param name="stepsCompleted">The steps completed.</param>
        public void RaiseProgressUpdate(string processName, int stepsInProcess, int stepsCompleted)
        {
            // With no subscribers nothing happens. Handlers run synchronously on the caller's
            // thread.
            OnProgressUpdate?.Invoke(this, new ProgressEventArgs(processName, stepsInProcess, stepsCompleted, _level));
        }
    }
}
