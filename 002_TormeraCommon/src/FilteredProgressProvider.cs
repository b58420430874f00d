using System;

namespace Tormera.Common
{
    /// <summary>
    /// Provides a progress implementation that filters out all progress messages not matching the given level.
    /// </summary>
    public class FilteredProgressProvider : IProgressProvider
    {

        private readonly int _level;

        public FilteredProgressProvider(int level)
        {
            _level = level;
        }

        /// <summary>
        /// Occurs when about progress changes, the progress is about to notified.
        /// </summary>
        public event EventHandler<ProgressEventArgs> OnProgressUpdate;

        #region IProgressProvider Members

        /// <summary>
        /// Only updates whose Level equals the level given at construction are forwarded. With no
        /// subscriber, every update is dropped.
        /// </summary>
        public void FilterUpdate(object sender, ProgressEventArgs e)
        {
            if (OnProgressUpdate != null && e.Level == _level)
                OnProgressUpdate(sender, e);
        }

        #endregion
    }
}
