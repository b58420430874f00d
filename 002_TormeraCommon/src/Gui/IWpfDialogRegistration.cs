// ReSharper disable once CheckNamespace

namespace Tormera.Common.Gui
{
    /// <summary>
    /// Lets an add-in register its view model to dialog mappings.
    /// </summary>
    public interface IWpfDialogRegistration
    {
        void RegisterDialogsWith(IDialogService dialogService);
    }
}
