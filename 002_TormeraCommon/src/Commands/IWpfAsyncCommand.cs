using System.Threading.Tasks;

namespace Tormera.Common.Commands
{
    /// <summary>
    /// Adds an awaitable execution and a busy flag to IWpfCommand.
    /// </summary>
    public interface IWpfAsyncCommand<T> : IWpfCommand<T>
    {
        /// <summary>
        /// Callers can await this instead of the fire-and-forget Execute.
        /// </summary>
        Task ExecuteAsync(T parameter);

        /// <summary>
        /// Gets a boolean property, so the UI can update to reflect that a longer task is running.
        /// </summary>
        bool CurrentlyExecuting { get; }
    }
}
