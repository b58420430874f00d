/*
 * Passes a non-empty string to the shell so its default handler opens it; the caption and tooltip
 * are fixed text.
 */
using System.Diagnostics;

namespace Tormera.Common.Commands
{
    public class OpenUrlCommand : WpfUiCommandBase<string>
    {
        #region Overrides

        protected override bool CanExecuteInternal(string parameter)
        {
            // Only emptiness is checked; the string's format is not validated before the shell
            // receives it.
            return !string.IsNullOrEmpty(parameter);
        }

        protected override void ExecuteInternal(string parameter)
        {
            Process.Start(new ProcessStartInfo(parameter) { UseShellExecute = true });
        }

        #endregion
        #region IWpfUiCommand Members

        public override string Text
        {
            get { return "Open URL"; }
        }

        public override string ToolTip
        {
            get { return "Open the specified URL with the system default browser."; }
        }

        #endregion
    }
}
