/*
 * Marks the column selector's changes to be applied, then runs its CloseAction, if one is set, to
 * dismiss the selector.
 */
using Tormera.Common.WPF.ViewModel;

namespace Tormera.Common.WPF.Commands
{
    public class ApplyColumnSelectionCommand : Common.Commands.WpfUiCommandBase<ColumnsSelectorViewModel>
    {
        protected override void ExecuteInternal(ColumnsSelectorViewModel parameter)
        {
            // ApplyChanges is set before closing, so anything that reacts to the close already
            // sees it as true.
            parameter.ApplyChanges = true;
            parameter.CloseAction?.Invoke();
        }

        public override string Text => Tormera.Common.WPF.Properties.Resources.ApplyColumnSelectionCommand_Text;
        public override string ToolTip => Tormera.Common.WPF.Properties.Resources.ApplyColumnSelectionCommand_ToolTip;
    }
}
