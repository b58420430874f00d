using System;
using System.Windows.Forms;
using Tormera.Common.Commands;
using Tormera.Common.Gui.ViewModel;

namespace Tormera.Common.Gui
{
    /// <summary>
    /// This will be the base class for almost every interactive task.
    /// It defines the various events and implementation details for reporting
    /// to the gui manager that status/progress has changed.
    /// </summary>
    public abstract class InteractiveTaskBase : TormeraCommandBase, IProgressProvider, IStatusProvider
    {
        /// <summary>
        /// Update any listeners to the current status of the task.
        /// </summary>
        protected void UpdateStatus(string status)
        {
            OnStatusUpdate?.Invoke(this, new StatusEventArgs(status));
        }

        /// <summary>
        /// Updates the listeners to the progress of the task.
        /// No progress is made, but it still locks the UI to the running task.
        /// </summary>
        protected void UpdateProgress()
        {
            // Sends empty progress; listeners still treat the task as running.
            UpdateProgress(this, ProgressEventArgs.Empty);
        }

        /// <summary>
        /// Update any listeners to the current progress of the task.
        /// </summary>
        protected void UpdateProgress(object sender, ProgressEventArgs args)
        {
            OnProgressUpdate?.Invoke(sender, args);
        }

        public IShowCustomQueryCommand CustomQueryCommand { get; set; } = ObjectFactory.GetInstance<ShowCustomQueryCommand>();

        [Obsolete("Refactor to use the ShowCustomQuery command and the CustomQueryViewModel")]
        protected DialogResult RequestResponse(string message, string caption, MessageBoxButtons buttons, DialogResult defaultResult, MessageBoxIcon icon = System.Windows.Forms.MessageBoxIcon.Information)
        {
            var viewModel = new CustomQueryViewModel
            {
                Caption = caption,
                Message = message,
                ImageSource = icon.ToImageSource(),
                Result = defaultResult
            };
            viewModel.UpdateButtonList(buttons.ToButtonViewModelList());
            return (DialogResult)RequestResponse(viewModel);
        }

        protected object RequestResponse(CustomQueryViewModel viewModel)
        {
            CustomQueryCommand.Execute(viewModel);
            // Blocks without a time limit until the query is answered, so this must not run on the
            // thread that has to show the query.
            CustomQueryCommand.WaitForExecutionToComplete(TimeSpan.MaxValue);
            return viewModel.Result;
        }

        /// <summary>
        /// Triggers the <see cref="Complete"/> events, and effectively causes the UI
        /// to unlock.
        /// </summary>
        protected void RaiseComplete()
        {
            Complete?.Invoke(this, EventArgs.Empty);
        }

        protected InteractiveTaskBase()
        {
            Info = new TaskInfo();
        }

        /// <summary>
        /// Synchronously runs an <see cref="ITormeraCommand"/>, propagating its status and progress events.
        /// </summary>
        /// <remarks>
        /// This is useful in cases where one Interactive Task will call another as part of its operation. Using this helper method
        /// ensures that events from the child task are propagated upwards, and is safer than binding to these events manually, as
        /// the events will be cleaned up when the child task completes, even in the event of an exception.
        /// </remarks>
        protected void RunTaskPropagatingStatusAndProgress(ITormeraCommand subTask, object taskParameters = null)
        {
            // Uses this task's current handlers; handlers attached after this point are not
            // propagated to the sub-task.
            var propagation = new ProgressAndStatusPropagation(OnStatusUpdate, OnProgressUpdate);
            try
            {
                propagation.BindToEvents(subTask);
                // Without explicit parameters the sub-task receives this task.
                subTask.Execute(taskParameters ?? this);
            }
            finally
            {
                propagation.UnbindFromEvents(subTask);
            }
        }

        public event EventHandler<StatusEventArgs> OnStatusUpdate;

        /// <summary>
        /// Raised when the task is complete (when its <see cref="TormeraCommandBase.Execute"/> method has returned).
        /// This event allows the UI lock to be released and return control to the UI for the user.
        /// </summary>
        public event EventHandler Complete;

        public event EventHandler<ProgressEventArgs> OnProgressUpdate;
    }
}
