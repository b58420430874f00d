/*
 * Shows application help through an injected help service, and stays disabled when no service was
 * supplied.
 */
using Tormera.Common.Gui;
using Tormera.Common.Help;

namespace Tormera.Common.Commands
{
    public class ShowContextHelpCommand : WpfUiCommandBase
    {
        private readonly IApplicationHelp _help;

        public ShowContextHelpCommand(IApplicationHelp help)
        {
            _help = help;
        }

        protected override bool CanExecuteInternal(object parameter)
        {
            // Depends only on the service; the parameter is ignored, and the non-generic base
            // accepts a null parameter.
            return _help != null;
        }

        protected override void ExecuteInternal(object parameter)
        {
            _help.Show();
        }

        public override string Text => CommonResources.ViewHelpMenuText;

        public override string ToolTip => CommonResources.ViewHelpMenuTooltip;
    }
}
