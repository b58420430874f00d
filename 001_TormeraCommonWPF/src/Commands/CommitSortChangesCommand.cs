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
        /// A parameter dialog wins over the constructor dialog; DialogResult is set before Close so
        /// the caller's ShowDialog returns true.
        /// </summary>
        protected override void ExecuteInternal(IDialog parameter)
        {
            if (parameter != null)
            {
                parameter.DialogResult = true;
                parameter.Close();
            }
            else
            {
                // Reached only with a null parameter, which then needs a dialog from the
                // constructor.
                _dialog.DialogResult = true;
                _dialog.Close();
            }
        }

        public override string Text => Tormera.Common.WPF.Properties.Resources.CommitSortChangesCommand_Text;
        public override string ToolTip => Tormera.Common.WPF.Properties.Resources.CommitSortChangesCommand_ToolTip;
    }
}
