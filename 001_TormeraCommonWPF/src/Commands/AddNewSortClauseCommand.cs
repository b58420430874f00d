/*
 * Commits the clause being edited in an EditGridSortViewModel to its proposed sort list. It then
 * starts a new editable clause, ascending, on the first sort option still offered.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Tormera.Common.WPF.Infrastructure.BehaviorsAndActions.Actions;
using Tormera.Common.WPF.ViewModel;

namespace Tormera.Common.WPF.Commands
{
    class AddNewSortClauseCommand : Common.Commands.WpfUiCommandBase<EditGridSortViewModel>
    {
        protected override bool CanExecuteInternal(EditGridSortViewModel parameter)
        {
            var canExec = base.CanExecuteInternal(parameter);
            if (canExec)
            {
                // Example: with 4 columns that have a SortPropertyName, the command is enabled
                // while ProposedNewSort holds 0, 1 or 2 clauses. After the last allowed run there
                // are 3 committed clauses plus 1 being edited, 4 in total.
                var totalColumns = parameter.GridSortManager.ColumnSource.Count(p => !String.IsNullOrEmpty(p.SortPropertyName));
                canExec &= parameter.ProposedNewSort.Count < totalColumns - 1;
            }

            return canExec;
        }

        protected override void ExecuteInternal(EditGridSortViewModel parameter)
        {
            var currentColumnSort = parameter.EditableSortColumn;
            if (currentColumnSort != null)
            {
                parameter.ProposedNewSort.Add(new Behaviors.ColumnSortViewModel(currentColumnSort.Column, currentColumnSort.Direction));
            }

            // The options are refreshed after the add, so the next editable clause starts from the
            // updated list. When no option is left, nothing is being edited.
            parameter.UpdateAvailableSortOptions();
            if (parameter.AvailableSortOptions.ItemsSource.Count > 0)
            {
                parameter.EditableSortColumn = new Behaviors.ColumnSortViewModel(parameter.AvailableSortOptions.ItemsSource[0].Value, ListSortDirection.Ascending);
            }
            else
            {
                parameter.EditableSortColumn = null;
            }
        }

        public override string Text => Tormera.Common.WPF.Properties.Resources.AddNewSortClauseCommand_Text;
        public override string ToolTip => Tormera.Common.WPF.Properties.Resources.AddNewSortClauseCommand_ToolTip;
    }
}
