/*
 * Removes a sort clause from an EditGridSortViewModel. If that leaves nothing being edited, it
 * moves the last committed clause back into the editing slot.
 */
using System.Linq;
using Tormera.Common.WPF.Behaviors;
using Tormera.Common.WPF.Infrastructure.BehaviorsAndActions.Actions;
using Tormera.Common.WPF.ViewModel;

namespace Tormera.Common.WPF.Commands
{
    public class RemoveColumnSortCommand : Common.Commands.WpfUiCommandBase<ColumnSortViewModel>
    {
        private readonly EditGridSortViewModel _editViewModel;

        internal RemoveColumnSortCommand(EditGridSortViewModel editViewModel)
        {
            _editViewModel = editViewModel;
        }

        protected override void ExecuteInternal(ColumnSortViewModel parameter)
        {
            if (parameter == _editViewModel.EditableSortColumn)
            {
                _editViewModel.EditableSortColumn = null;
            }

            if (_editViewModel.ProposedNewSort.Contains(parameter))
            {
                _editViewModel.ProposedNewSort.Remove(parameter);
                _editViewModel.UpdateAvailableSortOptions();
            }

            // Example: with committed clauses A and B and editable clause C, removing C leaves A
            // committed and B editable. Removing A instead leaves B committed and C still
            // editable.
            if (_editViewModel.EditableSortColumn == null && _editViewModel.ProposedNewSort.Count > 0)
            {
                var lastSortIndex = _editViewModel.ProposedNewSort.Count - 1;
                var lastSort = _editViewModel.ProposedNewSort[lastSortIndex];
                // The clause is taken out of the list before it becomes editable, so no clause is
                // both committed and being edited.
                _editViewModel.ProposedNewSort.RemoveAt(lastSortIndex);
                _editViewModel.UpdateAvailableSortOptions();
                _editViewModel.EditableSortColumn = lastSort;
            }
        }

        public override string Text => Tormera.Common.WPF.Properties.Resources.RemoveColumnSortCommand_Text;
        public override string ToolTip => Tormera.Common.WPF.Properties.Resources.RemoveColumnSortCommand_ToolTip;
    }
}
