/*
 * Opens an existing directory through the shell so the system file browser shows it.
 */
using System.Diagnostics;
using System.IO;

namespace Tormera.Common.Commands
{
    public class OpenFolderInExplorerCommand : WpfUiCommandBase<string>
    {
        #region Overrides

        protected override bool CanExecuteInternal(string parameter)
        {
            // A path to a file or to a missing folder returns false, leaving the command disabled.
            return !string.IsNullOrEmpty(parameter) && Directory.Exists(parameter);
        }

        protected override void ExecuteInternal(string parameter)
        {
            // UseShellExecute hands the directory path to the shell rather than starting it as an
            // executable.
            Process.Start(new ProcessStartInfo(parameter) { UseShellExecute = true });
        }

        #endregion
        #region IWpfUiCommand Members

        public override string Text
        {
            get { return Properties.Resources.OpenFolderInExplorerCommand_Text; }
        }

        public override string ToolTip
        {
            get { return Properties.Resources.OpenFolderInExplorerCommand_ToolTip; }
        }

        #endregion
    }
}
