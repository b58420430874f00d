using Tormera.Common.Commands;
using Tormera.Common.Gui.ViewModel;

namespace Tormera.Common.Gui
{
    /// <summary>
    /// Shows a custom query dialog for a CustomQueryViewModel; the clicked button's result is
    /// stored in the view model once WaitForExecutionToComplete returns.
    /// </summary>
    public interface IShowCustomQueryCommand : IWpfCommand<CustomQueryViewModel>
    {
    }
}
