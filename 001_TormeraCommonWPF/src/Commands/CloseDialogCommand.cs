/*
 * Closes a dialog, and prefers the dialog given to the constructor over the command parameter.
 */
using Tormera.Common.Gui;

namespace Tormera.Common.WPF.Commands
{
    public class CloseDialogCommand : Common.Commands.WpfUiCommandBase<IDialog>
    {
        private readonly IDialog _dialog;

        public CloseDialogCommand(IDialog dialog)
        {
            _dialog = dialog;
            // With a constructor dialog, a null parameter is allowed and CanExecute is always
            // true. Without one, as with CommonCommands.CloseDialog, the base class decides from
            // the parameter, and a null dialog makes Execute do nothing.
            AllowNullParameter = _dialog != null;
        }

        protected override bool CanExecuteInternal(IDialog parameter)
        {
            return _dialog != null || base.CanExecuteInternal(parameter);
        }

        protected override void ExecuteInternal(IDialog parameter)
        {
            var dialog = _dialog;
            if (dialog == null)
            {
                dialog = parameter;
            }
            if (dialog == null)
            {
                return;
            }
            dialog.Close();
        }

        public override string Text => Tormera.Common.WPF.Properties.Resources.CloseDialogCommand_Text;
        public override string ToolTip => Tormera.Common.WPF.Properties.Resources.CloseDialogCommand_ToolTip;
    }
}
