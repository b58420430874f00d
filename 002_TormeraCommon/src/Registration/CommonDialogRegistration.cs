/*
 * Registers a factory that builds a CustomQueryView for each CustomQueryViewModel, bound to it as
 * DataContext and owned by the application's main window.
 */
using System.Windows;
using Tormera.Common.Gui;
using Tormera.Common.Gui.View;
using Tormera.Common.Gui.ViewModel;

namespace Tormera.Common.Registration
{
    public class CommonDialogRegistration : IWpfDialogRegistration
    {
        public void RegisterDialogsWith(IDialogService dialogService)
        {
            dialogService.ForViewModel<CustomQueryViewModel>().SetFactoryMethod(vm => new CustomQueryView
            {
                DataContext = vm,
                Owner = Application.Current.MainWindow
            });
        }
    }
}
