/*
 * Cancels a CancellationTokenSource, either one given as the command parameter or the one stored
 * at construction, and disables itself once that source has been cancelled.
 */
using System.Threading;

namespace Tormera.Common.Commands
{
    public class TokenBasedCancelCommand : WpfUiCommandBase<CancellationTokenSource>
    {
        public CancellationTokenSource CancellationTokenSource { get; private set; }

        public TokenBasedCancelCommand()
        {
        }

        public TokenBasedCancelCommand(CancellationTokenSource cancellationTokenSource)
        {
            // A null argument gets a fresh source, and null parameters are allowed so the command
            // works without a bound parameter.
            CancellationTokenSource = cancellationTokenSource ?? new CancellationTokenSource();
            AllowNullParameter = true;
        }

        #region Overrides

        protected override void ExecuteInternal(CancellationTokenSource parameter)
        {
            // A parameter overrides the stored source; the parameterless constructor leaves the
            // stored source null.
            var source = parameter ?? CancellationTokenSource;
            source?.Cancel();
        }

        protected override bool CanExecuteInternal(CancellationTokenSource parameter)
        {
            var source = parameter ?? CancellationTokenSource;
            return source != null && !source.IsCancellationRequested;
        }

        #endregion

        #region IWpfUiCommand Members

        public override string Text => Properties.Resources.TokenBasedCancelCommand_Text;
        public override string ToolTip => Properties.Resources.TokenBasedCancelCommand_ToolTip;

        #endregion
    }
}
