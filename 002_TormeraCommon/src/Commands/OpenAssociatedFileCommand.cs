/*
 * Opens the file named by a log entry's first message parameter with the program the shell
 * associates with it, offered only for entries flagged as carrying a file path.
 */
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using Tormera.Common.Gui.ViewModel;

namespace Tormera.Common.Commands
{
    public class OpenAssociatedFileCommand : WpfUiAsyncCommandBase<SystemLogEntryViewModel>
    {
        #region Overrides

        protected override bool CanExecuteInternal(SystemLogEntryViewModel parameter)
        {
            // The base check rejects a null entry first, so RawMessage is read only for a real
            // entry; the flag test requires the FirstParameterIsFilePath bit to be set.
            return base.CanExecuteInternal(parameter) &&
                ((parameter.RawMessage.MessageFlags & 
                    SupportedMessageOperationFlags.FirstParameterIsFilePath) == 
                    SupportedMessageOperationFlags.FirstParameterIsFilePath);
        }

        protected override async Task InternalExecuteAsync(SystemLogEntryViewModel parameter)
        {
            await Task.Run(() =>
            {
                // Parameters is comma-separated, so "report.txt,3" yields "report.txt".
                string file = parameter.RawMessage.Parameters.Split(',').FirstOrDefault();
                if (!string.IsNullOrEmpty(file))
                {
                    // UseShellExecute lets the shell choose the associated application; the launch
                    // runs on a pool thread.
                    using var process = new Process { StartInfo = new ProcessStartInfo(file) { UseShellExecute = true } };
                    process.Start();
                }
            });
        }

        #endregion

        #region IWpfUiCommand Members

        public override string Text
        {
            get { return Properties.Resources.OpenAssociatedFileCommand_Text; }
        }

        public override string ToolTip
        {
            get { return Properties.Resources.OpenAssociatedFileCommand_ToolTip; }
        }

        #endregion
    }
}
