using System;
using System.Threading;
using System.Windows.Forms;
using log4net;
using Tormera.Common.Commands;

namespace Tormera.Common.Gui
{
    /// <summary>
    /// Takes an interactive task as a parameter and spawns a thread to trigger it.
    /// It also handles the linking between the GUI manager and the task.
    /// This allows the task to access the gui manager and its services, such
    /// as forcing the selection of a tool/control on the gui manager.
    /// </summary>
    ///
    /// <remarks>To simplify the lives of those creating InteractiveTasks, this should be the avenue
    /// through which InteractiveTasks are executed. In the interest of hiding details from the UI
    /// layer, it would be nice to begin removing references to this class issued by non-test code.
    /// It would be better to begin working towards using the ITormeraCommand interface throughout
    /// the application, as task execution is handled there.</remarks>
    public class InteractiveTaskRunner : IStatusProvider, IProgressProvider, IInteractiveTaskRunner
    {
        private class InteractiveTaskState
        {
            public InteractiveTaskState(object parameter, Action<InteractiveTaskBase> onTaskCompletion)
            {
                Parameter = parameter;
                OnTaskCompletion = onTaskCompletion;
            }

            public object Parameter { get; }
            public Action<InteractiveTaskBase> OnTaskCompletion { get; }
        }

        private readonly InteractiveTaskBase _task;
        public event EventHandler TaskComplete;
        private delegate void HandleStatusUpdate(StatusEventArgs args);
        private delegate void HandleProgressUpdate(ProgressEventArgs args);
        private readonly System.Collections.Generic.Dictionary<Type, HandleStatusUpdate> _updateStatusHandlers =
            new System.Collections.Generic.Dictionary<Type, HandleStatusUpdate>();
        private readonly System.Collections.Generic.Dictionary<Type, HandleProgressUpdate> _updateProgressHandlers =
            new System.Collections.Generic.Dictionary<Type, HandleProgressUpdate>();
        private readonly ILog _logger = LogManager.GetLogger(typeof (InteractiveTaskRunner));

        public InteractiveTaskRunner(InteractiveTaskBase task)
        {
            _task = task;
            // Status messages of type MessageStatusEventArgs are handled here and do not go on to
            // listeners.
            _updateStatusHandlers[typeof (MessageStatusEventArgs)] = ShowMessage;
        }

        private void ProcessStatusUpdate(object sender, StatusEventArgs e)
        {
            // Matched on the exact runtime type, so a subclass of a handled type is forwarded to
            // listeners.
            if (_updateStatusHandlers.ContainsKey(e.GetType()))
            {
                _updateStatusHandlers[e.GetType()](e);
            }
            else
            {
                OnStatusUpdate?.Invoke(sender, e);
            }
        }

        private void ProcessProgressUpdate(object sender, ProgressEventArgs e)
        {
            if (_updateProgressHandlers.ContainsKey(e.GetType()))
            {
                _updateProgressHandlers[e.GetType()](e);
            }
            else
            {
                OnProgressUpdate?.Invoke(sender, e);
            }
        }

        private void UpdateProgressBar(ProgressEventArgs e)
        {
            OnProgressUpdate?.Invoke(this, e);
        }

        private void ShowMessage(StatusEventArgs e)
        {
        }

        public void Trigger(object triggeredBy)
        {
            TriggerAsynchronous(triggeredBy, null);
        }

        public void TriggerAsynchronous(object triggeredBy, Action<InteractiveTaskBase> onTaskCompletion)
        {
            var asControl = triggeredBy as Control;

            try
            {
                if (asControl != null)
                {
                    // The control is re-enabled in the finally below as soon as the work is
                    // queued, not when the task ends.
                    asControl.Enabled = false;
                }

                ThreadPool.QueueUserWorkItem(WorkerThreadTrigger, new InteractiveTaskState(triggeredBy, onTaskCompletion));
            }
            catch (Exception x)
            {
                _logger.Error("Caught exception triggering task.", x);
                UpdateProgressBar(new ProgressEventArgs(x.Message, 0, 0, 1));
            }
            finally
            {
                if (asControl != null)
                {
                    asControl.Enabled = true;
                }
            }
        }

        private void WorkerThreadTrigger(object state)
        {
            try
            {
                var taskState = (InteractiveTaskState) state;

                // The runner registers itself as a provider so the task's forwarded updates reach
                // the window's status and progress view models.
                var guiManager = ObjectFactory.GetInstance<GuiAddInSubjectWpfShim>();
                if (guiManager != null)
                {
                    guiManager.RegisterStatusProvider(this);
                    guiManager.RegisterProgressProvider(this);
                }

                _task.OnStatusUpdate += ProcessStatusUpdate;
                _task.OnProgressUpdate += ProcessProgressUpdate;
                _task.Info.OnStatusUpdate += ProcessStatusUpdate;
                _task.Info.OnProgressUpdate += ProcessProgressUpdate;
                try
                {
                    // An exception from the task is logged and its message shown as level 1
                    // progress with no steps.
                    _task.Execute(taskState.Parameter);
                }
                catch (Exception x)
                {
                    _logger.Error("Caught exception triggering task.", x);
                    UpdateProgressBar(new ProgressEventArgs(x.Message, 0, 0, 1));
                }
                finally
                {
                    // Handlers are removed even when the task throws, so the shared task does not
                    // keep routing updates to this runner.
                    _task.Info.OnStatusUpdate -= ProcessStatusUpdate;
                    _task.Info.OnProgressUpdate -= ProcessProgressUpdate;
                    _task.OnStatusUpdate -= ProcessStatusUpdate;
                    _task.OnProgressUpdate -= ProcessProgressUpdate;

                    if (guiManager != null)
                    {
                        guiManager.UnregisterStatusProvider(this);
                        guiManager.UnregisterProgressProvider(this);
                    }
                }

                // Completion is raised on the worker thread and also after a failed task.
                TaskComplete?.Invoke(_task, EventArgs.Empty);
                taskState.OnTaskCompletion?.Invoke(_task);
            }
            catch (Exception x)
            {
                _logger.Error("Caught exception triggering task.", x);
            }
        }

        public InteractiveTaskBase GetCurrentTask()
        {
            return _task;
        }

        public event EventHandler<StatusEventArgs> OnStatusUpdate;
        public event EventHandler<ProgressEventArgs> OnProgressUpdate;
    }
}
