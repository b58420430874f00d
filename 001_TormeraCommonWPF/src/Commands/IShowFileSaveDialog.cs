using System.Windows.Input;
using Tormera.Common.Commands;
using Tormera.Common.WPF.ViewModel;

namespace Tormera.Common.WPF.Commands
{
    /// <summary>
    /// Shows a save-file dialog for a <see cref="SaveFileViewModel"/>.
    /// </summary>
    public interface IShowFileSaveDialog : IWpfCommand<SaveFileViewModel>, ICommand
    {
    }
}
