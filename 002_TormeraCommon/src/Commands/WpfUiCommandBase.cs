/*
 * Adds a required caption and tooltip to synchronous commands; the object-typed variant also
 * accepts a null parameter.
 */
namespace Tormera.Common.Commands
{
    public abstract class WpfUiCommandBase<T> : WpfCommandBase<T>, IWpfUiCommand<T>
    {
        public abstract string Text { get; }
        public abstract string ToolTip { get; }
    }

    public abstract class WpfUiCommandBase : WpfUiCommandBase<object>
    {
        protected WpfUiCommandBase()
        {
            AllowNullParameter = true;
        }
    }
}
