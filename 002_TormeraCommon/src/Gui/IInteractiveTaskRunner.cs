/*
 * Starts a task asynchronously, hands the finished task to a completion callback, and returns the
 * current task.
 */
using System;

namespace Tormera.Common.Gui
{
    public interface IInteractiveTaskRunner
    {
        void TriggerAsynchronous(object triggeredBy, Action<InteractiveTaskBase> onTaskCompletion);
        InteractiveTaskBase GetCurrentTask();
    }
}
