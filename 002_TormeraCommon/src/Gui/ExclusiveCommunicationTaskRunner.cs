/*
 * Tracks whether exclusive communication is in progress, so the UI can disable other operations. A
 * counter condition goes up when a task or command starts and down when it ends. It is ORed with
 * an invalid-channel flag into Value, and changes to that OR are re-raised as ValueChanged.
 * Interactive tasks run asynchronously: the runner later calls
 * ResetExclusiveConditionAndRunningTask, which pops the matching continuation and steps
 * RunningTask back to its parent. Commands run synchronously. After each state change, WPF command
 * requery is triggered so CanExecute is evaluated again.
 */
using System;
using System.Windows.Input;
using Tormera.Common.Conditions;
using Tormera.Common.Registration;
using Tormera.Common.Gui.ViewModel;
using System.Threading;
using System.Collections.Generic;

namespace Tormera.Common.Gui
{
    public class ExclusiveCommunicationTaskRunner : IExclusiveCommunicationTaskRunner
    {
        private readonly DualProgressWithCancelViewModel _progressWithCancelViewModel;
        private readonly ICondition _disableExclusiveOperations;
        /// <summary>
        /// The flag starts false, so the channel counts as valid until ChannelValid is set to
        /// false.
        /// </summary>
        private readonly ICondition _invalidChannel = new SimpleCondition(false);

        public InteractiveTaskBase RunningTask { get; private set; }

        /// <summary>
        /// This will be called if <see cref="RunInteractiveTask"/> is used to start the task. In that instance
        /// the continuation will be added to a stack, so that the innermost possible task at the moment the task
        /// completes will be unwound.
        /// </summary>
        private readonly Stack<Action<InteractiveTaskBase>> _taskCompletionActions = new Stack<Action<InteractiveTaskBase>>();

        public ExclusiveCommunicationTaskRunner(DualProgressWithCancelViewModel progressWithCancelViewModel)
        {
            NotZeroCondition = new CounterNotZeroCondition();
            // Value is true while any task or command is running or the channel is invalid.
            _disableExclusiveOperations = new OrCondition { NotZeroCondition, _invalidChannel };
            // The inner condition's event is passed on with its own sender. Handlers attached
            // after construction still receive it, because the field is read at raise time.
            _disableExclusiveOperations.ValueChanged += (s, e) =>
            {
                if (ValueChanged != null)
                    ValueChanged(s, e);
            };
            _progressWithCancelViewModel = progressWithCancelViewModel;
        }

        /// <summary>
        /// If false, no communication should be allowed as the selected channel is an invalid one.
        /// </summary>
        public bool ChannelValid
        {
            get { return !_invalidChannel.Value; }
            set { _invalidChannel.Value = !value; }
        }


        public void RunInteractiveTask(IInteractiveTaskRunner runner, object triggeredBy, Action<InteractiveTaskBase> onTaskCompletion = null)
        {
            using (log4net.ThreadContext.Stacks["NDC"].Push("RunInteractiveTask"))
            {
                try
                {
                    // The counter rises before the task starts, so Value is already true when it
                    // runs. The matching decrement happens in the completion callback, not here.
                    NotZeroCondition.Increment();
                    WpfHelper.TriggerInvalidateRequerySuggestedOnUiThread();
                    // A missing continuation becomes a no-op, so every push has an entry to pop.
                    // The stack order matches nesting: the last task started is the first unwound.
                    _taskCompletionActions.Push(onTaskCompletion ?? (task => { }));
                    // RunningTask must be set before triggering, because the completion callback
                    // reads it to step back to the parent.
                    RunningTask = runner.GetCurrentTask();
                    runner.TriggerAsynchronous(triggeredBy, ResetExclusiveConditionAndRunningTask);
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                    throw;
                }
            }
        }

        public void RunCommand(ICommand command, object commandParameters = null, ICommand onTaskCompletion = null)
        {
            using (log4net.ThreadContext.Stacks["NDC"].Push("RunCommand"))
            {
                try
                {
                    // Exceptions from the command are logged at debug level and swallowed. The
                    // finally block lowers the counter even then.
                    try
                    {
                        NotZeroCondition.Increment();

                        WpfHelper.TriggerInvalidateRequerySuggestedOnUiThread();
                        command.Execute(commandParameters);
                    }
                    catch (Exception e)
                    {
                        GetType().Log().Debug("Exception in command execution.", e);
                    }
                }
                finally
                {
                    // The counter is lowered before the continuation runs, so the continuation
                    // sees the exclusive state already released.
                    NotZeroCondition.Decrement();
                }
                try
                {
                    if (onTaskCompletion != null)
                        onTaskCompletion.Execute(commandParameters);
                }
                catch (Exception e)
                {
                    GetType().Log().Debug("Exception in task completion continuation.", e);
                }
                WpfHelper.TriggerInvalidateRequerySuggestedOnUiThread();

            }
        }

        /// <summary>
        /// If 0, no exclusive communication has been ongoing.
        /// If greater than 0, a (possibly nested) exclusive communication has been ongoing.
        /// </summary>
        public CounterNotZeroCondition NotZeroCondition { get; private set; }

        private void ResetExclusiveConditionAndRunningTask(InteractiveTaskBase task)
        {
            try
            {
                var currentTask = RunningTask;
                // With task B nested in A, B's completion sets RunningTask to A. This assumes
                // completions arrive innermost first, matching the stack.
                RunningTask = currentTask == null ? null : currentTask.Parent as InteractiveTaskBase;
                NotZeroCondition.Decrement();
                // Popping an empty stack throws, which lands in the catch below. The counter has
                // already been lowered by then.
                var currentAction = _taskCompletionActions.Pop();
                if (currentAction != null)
                    currentAction(currentTask);

            }
            catch (Exception e)
            {
                GetType().Log().Debug("Exception in task completion continuation for ResetExclusiveConditionAndRunningTask.", e);
            }
            // Requery runs even when the continuation failed, so command states still refresh.
            WpfHelper.TriggerInvalidateRequerySuggestedOnUiThread();
        }

        public event EventHandler ValueChanged;

        public bool Value
        {
            get { return _disableExclusiveOperations.Value; }
        }

        /// <summary>
        /// This polls the counter, not a specific task, so it waits until all nested exclusive work
        /// has finished.
        /// </summary>
        public void WaitForCurrentTaskToComplete(TimeSpan? maximumWaitTime = null)
        {
            // With no argument, the wait is 5 seconds.
            maximumWaitTime = maximumWaitTime ?? TimeSpan.FromSeconds(5);
            var deadline = DateTime.UtcNow.Add(maximumWaitTime.Value);

            while (NotZeroCondition.Value && DateTime.UtcNow < deadline)
            {
                // Joining the current thread with a timeout blocks for about one millisecond per
                // pass while still doing standard message pumping.
                Thread.CurrentThread.Join(1);
            }

            if (NotZeroCondition.Value)
            {
                // The exception is thrown only if work is still counted after the deadline.
                throw new InvalidOperationException($"Task did not complete in the timeout period ({maximumWaitTime.Value}).");
            }
        }
    }
}
