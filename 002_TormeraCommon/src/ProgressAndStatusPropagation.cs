using System;

namespace Tormera.Common
{
    /// <summary>
    /// Class that propagates events telling where other items are with the current status / progress.
    /// </summary>
    public class ProgressAndStatusPropagation
    {
        /// <summary>
        /// Either handler may be null. Events are still subscribed but are then forwarded nowhere.
        /// </summary>
        private readonly EventHandler<ProgressEventArgs> _progressHandler;
        private readonly EventHandler<StatusEventArgs> _statusHandler;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProgressAndStatusPropagation" /> class.
        /// </summary>
        /// <param name="statusHandler">The status handler.</param>
        /// <param name="progressHandler">The progress handler.</param>
        /// <param name="eventSource">The event source.</param>
        public ProgressAndStatusPropagation(EventHandler<StatusEventArgs> statusHandler,
            EventHandler<ProgressEventArgs> progressHandler, params object[] eventSource)
        {
            _statusHandler = statusHandler;
            _progressHandler = progressHandler;
            // More sources can be added later with BindToEvents. An empty list binds nothing.
            foreach (var o in eventSource)
            {
                BindToEvents(o);
            }
        }

        /// <summary>
        /// Binds to an object's <see cref="StatusEventArgs" /> and <see cref="ProgressEventArgs" />
        /// to handle when they propagate up from the underlying objects.
        /// </summary>
        /// <param name="o">The object to bind to.</param>
        public void BindToEvents(object o)
        {
            // An object may implement either interface, both, or neither; with neither, nothing
            // happens. Binding the same object twice makes each event forward twice, and it then
            // needs two unbinds.
            var p = o as IProgressProvider;
            if (p != null)
            {
                p.OnProgressUpdate += PropagateProgressUpdate;
            }

            var s = o as IStatusProvider;
            if (s != null)
            {
                s.OnStatusUpdate += PropagateStatusUpdate;
            }
        }

        /// <summary>
        /// Unbinds from an object's <see cref="StatusEventArgs" /> and <see cref="ProgressEventArgs" />-
        /// to stop handling events from the underlying object.
        /// </summary>
        /// <param name="o">The object to unbind to.</param>
        public void UnbindFromEvents(object o)
        {
            var s = o as IStatusProvider;
            if (s != null)
            {
                s.OnStatusUpdate -= PropagateStatusUpdate;
            }

            var p = o as IProgressProvider;
            if (p != null)
            {
                p.OnProgressUpdate -= PropagateProgressUpdate;
            }
        }

        private void PropagateStatusUpdate(object sender, StatusEventArgs e)
        {
            // The original sender is passed on instead of this relay, so receivers see which
            // object reported.
            _statusHandler?.Invoke(sender, e);
        }

        private void PropagateProgressUpdate(object sender, ProgressEventArgs e)
        {
            _progressHandler?.Invoke(sender, e);
        }
    }
}
