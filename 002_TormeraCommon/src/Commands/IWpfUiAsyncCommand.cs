namespace Tormera.Common.Commands
{
    /// <summary>
    /// An awaitable command that also carries its own label and tooltip.
    /// </summary>
    public interface IWpfUiAsyncCommand<T> : IWpfAsyncCommand<T>, IWpfUiCommand
    {
    }
}
