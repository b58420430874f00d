/*
 * Maps five dialog view model types to the views the dialog service shows for them, so a caller
 * can open a dialog by naming only its view model.
 */
using Tormera.Common.Gui;
using Microsoft.Extensions.Logging;
using Tormera.Common.Gui.ViewModel;
using Tormera.Common.WPF.Interfaces;
using Tormera.Common.WPF.Stubs;
using Tormera.Common.WPF.ViewModel;
using Tormera.Common.WPF.Views;

namespace Tormera.Common.WPF.Registration;

internal class CommonWpfDialogRegistration : IWpfDialogRegistration
{
    /// <summary>
    /// Keeps no state; each line adds one pairing to the given service.
    /// </summary>
    public void RegisterDialogsWith(IDialogService dialogService)
    {
        dialogService.ForViewModel<DualProgressFormViewModel>().Use<DualProgressForm>();
        dialogService.ForViewModel<ProgressFormViewModel>().Use<SingleProgressForm>();
        dialogService.ForViewModel<EditGridSortViewModel>().Use<EditGridSortForm>();
        dialogService.ForViewModel<ColumnsSelectorViewModel>().Use<ColumnsSelectorView>();
        dialogService.ForViewModel<SimpleColumnSortCommandViewModel>().Use<SimpleColumnSortDialog>();
    }
}
