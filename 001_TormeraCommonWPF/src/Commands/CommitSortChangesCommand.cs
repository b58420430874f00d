using Tormera.Common.Gui;

namespace Tormera.Common.WPF.Commands
{
    public class CommitSortChangesCommand : Common.Commands.WpfUiCommandBase<IDialog>
    {
        private readonly IDialog _dialog;

        public CommitSortChangesCommand(IDialog dialog)
        {
            _dialog = dialog;
        }

        /// <summary>
        /// A parameter dialog wins over the constructor dialog. Setting DialogResult closes the
        /// modal dialog and makes the caller's ShowDialog return true.
        /// </summary>
        protected override void ExecuteInternal(IDialog parameter)
        {
            if (parameter != null)
            {
                parameter.DialogResult = true;
            }
            else
            {
                // Reached only with a null parameter, which then needs a dialog from the
                // constructor.
                _dialog.DialogResult = true;
            }
        }

        public override string Text => Tormera.Common.WPF.Properties.Resources.CommitSortChangesCommand_Text;
        public override string ToolTip => Tormera.Common.WPF.Properties.Resources.CommitSortChangesCommand_ToolTip;
    }
}
