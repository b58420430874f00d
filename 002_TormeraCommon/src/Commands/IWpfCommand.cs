using System;

namespace Tormera.Common.Commands
{
    /// <summary>
    /// A typed command with no UI text, so non-UI code can run it and wait for it.
    /// </summary>
    public interface IWpfCommand<T>
    {
        /// <summary>
        /// Should be checked before Execute.
        /// </summary>
        bool CanExecute(T parameter);

        /// <summary>
        /// May still be running on another thread after it returns. Use WaitForExecutionToComplete
        /// to wait for it.
        /// </summary>
        void Execute(T parameter);

        /// <summary>
        /// Waits up to the specified time span to allow any iterration on Execute (from another thread)
        /// to complete.
        /// </summary>
        /// <param name="maximumWaitTime">The amount of time to wait for the command to complete.</param>
        /// <returns>True if the wait completed the command execution, or if there was
        /// nothing to wait for.  False if the maximum time passed and the command might still
        /// be executing.  Check with additional code to know what the state of the serial communications
        /// infrastructure might be.</returns>
        bool WaitForExecutionToComplete(TimeSpan maximumWaitTime);
    }
}
