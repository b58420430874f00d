/*
 * Shows the sort editor for a GridSortManager. On a true result it replaces the manager's sort
 * with the committed clauses, followed by the clause still being edited, and then reports the
 * change.
 */
using Tormera.Common.Gui;
using Tormera.Common.WPF.Behaviors;
using Tormera.Common.WPF.ViewModel;

namespace Tormera.Common.WPF.Commands
{
    public class ShowColumnSortDialogCommand : Common.Commands.WpfUiCommandBase<GridSortManager>
    {
        private readonly IDialogService _dialogService;

        public ShowColumnSortDialogCommand(IDialogService dialogService)
        {
            _dialogService = dialogService;
        }

        protected override void ExecuteInternal(GridSortManager parameter)
        {
            var viewModel = new EditGridSortViewModel(parameter);
            var dialog = _dialogService.GetDialogFor(viewModel);
            // The commit command is built around this same dialog, so committing sets that
            // dialog's DialogResult and makes ShowDialog return true.
            viewModel.CommitSortChanges = new CommitSortChangesCommand(dialog);
			// If the service returns no dialog, result is null and the manager's sort is left
			// unchanged.
			bool? result = dialog?.ShowDialog();
			if (result == true)
			{
				parameter.ClearCurrentSort();

				foreach (var currentSort in viewModel.ProposedNewSort)
				{
					parameter.AddSortBy(currentSort.Column, currentSort.Direction);
				}

				var editableSort = viewModel.EditableSortColumn;
				if (editableSort != null)
				{
					parameter.AddSortBy(editableSort.Column, editableSort.Direction);
				}
				parameter.NotifySortOrderChanges();
			}
		}

        public override string Text => Tormera.Common.WPF.Properties.Resources.ShowColumnSortDialogCommand_Text;
        public override string ToolTip => Tormera.Common.WPF.Properties.Resources.ShowColumnSortDialogCommand_ToolTip;
    }
}
