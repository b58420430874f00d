using System;
using System.Threading;
using System.Windows.Input;

namespace Tormera.Common
{
    /// <summary>
    /// Quixote's version of an abstract ICommand.
    /// </summary>
    public abstract class TormeraCommandBase : ITormeraCommand, IAbortNotifier
    {
        /// <summary>
        /// Executes the command with the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter provided to the command by the caller.</param>
        public abstract void Execute(object parameter);

        /// <summary>
        /// Initializes a new instance of the <see cref="TormeraCommandBase" /> class.
        /// </summary>
        protected TormeraCommandBase()
        {
            // Each command gets its own source. The property is settable, and a replaced source
            // changes both what AbortRequested reports and what RequestAbort cancels.
            CancellationTokenSource = new CancellationTokenSource();
        }

        /// <summary>
        /// Requests that the command abort.
        /// </summary>
        /// <remarks>Useful when executing asynchronously & doing lengthy tasks that need interruption.</remarks>
        public virtual void RequestAbort()
        {
            // Cancel comes before raising Aborted so that every handler already sees
            // AbortRequested as true.
            CancellationTokenSource.Cancel();
            Aborted.Raise(this, EventArgs.Empty, true);
        }

        /// <summary>
        /// Gets or sets the parent command.
        /// </summary>
        /// <value>The parent command.</value>
        public ITormeraCommand Parent { get; set; }

        /// <summary>
        /// Gets whether abort has been requested.
        /// </summary>
        /// <value>
        ///   <c>true</c> if abort requested; otherwise, <c>false</c>.
        /// </value>
        public bool AbortRequested => CancellationTokenSource.IsCancellationRequested;

        /// <summary>
        /// Occurs when command abort has been requested.
        /// </summary>
        public event EventHandler Aborted;

        /// <summary>
        /// Gets or sets the information about this task.
        /// </summary>
        /// <value>The task's information.</value>
        public TaskInfo Info { get; set; }

        /// <summary>
        /// Gets or sets the cancellation token source used to interrupt the task.
        /// </summary>
        /// <value>The cancellation token source.</value>
        public CancellationTokenSource CancellationTokenSource { get; set; }

        /// <summary>
        /// Convenience method for binding to commands that support the <see cref="IAbortNotifier" /> interface.
        /// </summary>
        /// <param name="listenTo">The item to listen for abort requests on.</param>
        /// <remarks>
        /// Each dependency should be tracked & disposed of when done using the <see cref="StopListeningForAbort(object)" /> function.
        /// </remarks>
        protected void ListenForAbort(object listenTo)
        {
            var notifier = listenTo as IAbortNotifier;
            if (notifier != null)
            {
                // An abort on the listened-to object now cascades into this command. Objects
                // without IAbortNotifier are ignored. The subscription keeps this command
                // referenced by the notifier until StopListeningForAbort removes it.
                notifier.Aborted += HandleAbortRequest;
            }
        }

        /// <summary>
        /// Stops listening for abort events given the dependency.
        /// </summary>
        /// <param name="listenTo">The item to stop listening for abort requests on.</param>
        protected void StopListeningForAbort(object listenTo)
        {
            var notifier = listenTo as IAbortNotifier;
            if (notifier != null)
            {
                // Unsubscribes once per call. An object bound twice needs two calls.
                notifier.Aborted -= HandleAbortRequest;
            }
        }

        private void HandleAbortRequest(object sender, EventArgs e)
        {
            // Goes through the virtual RequestAbort, so overrides also run for cascaded aborts.
            // This command's own Aborted then fires, which carries the chain further up.
            RequestAbort();
        }

        #region Implementation of ICommand

        /// <summary>
        /// Defines the method that determines whether the command can execute in its current state.
        /// </summary>
        /// <param name="parameter">Data used by the command.  If the command does not require data to be passed, this object can be set to null.</param>
        /// <returns>
        ///   <c>true</c> if this command can be executed; otherwise, <c>false</c>.
        /// </returns>
        public bool CanExecute(object parameter)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Occurs when changes occur that affect whether the command should execute.
        /// </summary>
        public event EventHandler CanExecuteChanged;
        #endregion
    }
}
