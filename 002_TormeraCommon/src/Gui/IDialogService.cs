/*
 * Creates dialogs for a given view model and returns a registration expression that ties view
 * model types to dialogs.
 */
using System.Diagnostics.CodeAnalysis;

namespace Tormera.Common.Gui
{
    public interface IDialogService
    {
        IDialog GetDialogFor<TDialogViewModel>( TDialogViewModel viewModel );
        IDialog GetTopLevelDialogFor<TDialogViewModel>(TDialogViewModel viewModel);

        /// <summary>
        /// The class constraint applies only to registration; both lookup methods accept a view
        /// model of any type.
        /// </summary>
        DialogService.DialogRegistrationExpression<TDialogViewModel> ForViewModel<TDialogViewModel>()
            where TDialogViewModel : class;
    }
}
