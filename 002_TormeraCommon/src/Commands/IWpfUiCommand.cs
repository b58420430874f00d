using System.Windows.Input;

namespace Tormera.Common.Commands
{
    /// <summary>
    /// A WPF ICommand that also carries its own label and tooltip for menus and buttons.
    /// </summary>
    public interface IWpfUiCommand : ICommand
    {
        string Text { get; }
        string ToolTip { get; }
    }
}

namespace Tormera.Common.Commands
{
    /// <summary>
    /// A typed command that also carries its own label and tooltip.
    /// </summary>
    public interface IWpfUiCommand<T> : IWpfUiCommand, IWpfCommand<T>
    {
    }
}
