/*
 * Adds the display caption and tooltip that UI-facing asynchronous commands must supply.
 */
namespace Tormera.Common.Commands
{
    public abstract class WpfUiAsyncCommandBase<T> : WpfAsyncCommandBase<T>, IWpfUiAsyncCommand<T>
    {
        public abstract string Text { get; }
        public abstract string ToolTip { get; }
    }
}
