using System;
using Tormera.Common.Conditions;

namespace Tormera.Common.Gui
{
    /// <summary>
    /// Runs tasks that need sole use of the communication channel, one exclusive set at a time.
    /// </summary>
    public interface IExclusiveCommunicationTaskRunner
    {
        /// <summary>
        /// The task that is running now.
        /// </summary>
        InteractiveTaskBase RunningTask { get; }
        /// <summary>
        /// Settable, so the application decides what a valid channel means.
        /// </summary>
        bool ChannelValid { get; set; }
        /// <summary>
        /// Value and ValueChanged make this usable like an ICondition over the channel state.
        /// </summary>
        bool Value { get; }
        /// <summary>
        /// *Obsolete for WPF view - please use wpf <see cref="RunCommand"/> instead.
        /// <para>Attempts to run an asynchronous, interactive task using the specific
        /// thread manager.</para>
        /// </summary>
        /// <remarks>All operations pertaining to a single exclusive set are executed on
        /// the same thread.  However, since the exclusive manager only allows a single
        /// exclusive set instance to run inside of it at any given time, there is no effect
        /// of having all operations on a single thread from one or more callers.
        /// <para></para><para>Operations that run on the same exclusive communication task runner,
        /// but NOT in the same exclusive set will not be run until the initial operation has
        /// concluded.</para>
        /// <para></para><para>Exclusive operations take precedence over non-exclusive operations, and if
        /// a delegate ends up calling <see cref="RunInteractiveTask"/> again, the system
        /// will not attempt to block that task from ever occurring.  The consequence is that
        /// one can call RunInteractiveTask as often as they like while inside of another
        /// exclusive task, and they will always get the ability to communicate with the
        /// device as needed.</para>
        /// <para></para><para>It is also safe to call commands that use the normal
        /// <see cref="DeviceIOThreadManager"/> functionality to issue a command over the
        /// current channel IO interface.</para>
        /// <para></para><para>It is recommended that all operations
        /// that communicate over a channel use RunInteractiveTask.   The command methods do all
        /// this for you by calling the overload here with the ExecuteCommand delegate.</para>
        /// </remarks>
        /// <param name="runner">The delegate that runs the task.</param>
        /// <param name="triggeredBy">An object that indicates who requested the task.</param>
        /// <param name="onTaskCompletion">The delegate to call when the task has finished
        /// executing.</param>
        [Obsolete("In WPF world, use of commands (and hence RunCommand) is preferred.")]
        void RunInteractiveTask(IInteractiveTaskRunner runner, object triggeredBy, Action<InteractiveTaskBase> onTaskCompletion = null);
        
        /// <summary>
        /// Runs an asynchronous, interactive command using the specific
        /// thread manager. If you do not need callback behaviour after the asynchronous task has run, you can
        /// use built in NotifyOnCommandExecution attribute.
        /// </summary>
        /// <param name="command">The functionality to run.</param>
        /// <param name="commandParameters"></param>
        /// <param name="onTaskCompletion">The delegate to call when the task has finished
        /// executing.</param>
        /// <see cref="RunInteractiveTask(IInteractiveTaskRunner,object,Action{InteractiveTaskBase})"/>
        void RunCommand(System.Windows.Input.ICommand command, object commandParameters = null, System.Windows.Input.ICommand onTaskCompletion = null);
        
        /// <summary>
        /// Gets a condition that raises when the task starts
        /// </summary>
        CounterNotZeroCondition NotZeroCondition { get; }

	    /// <summary>
        /// It is up to the application developer to decide what a "valid" channel means.  In
        /// Encore, it means that the user has selected a specific channel and not "All Channels".
        /// </summary>
        event EventHandler ValueChanged;
    }
}
