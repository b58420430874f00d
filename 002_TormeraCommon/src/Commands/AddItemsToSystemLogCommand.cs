/*
 * Refreshes a system log view model with messages newer than the last one it has seen. The command
 * queries persistence for keys above the view model's LastMessageId, wraps each result with its
 * localized text, and adds the entries. It then asks the view model to trim itself and moves the
 * watermark to the highest key fetched, so each refresh only asks for newer messages.
 */
using System.Collections.Generic;
using System.Linq;
using Tormera.Data;
using Tormera.Common.Gui.ViewModel;
using Tormera.Common.Properties;

namespace Tormera.Common.Commands
{
    public class AddItemsToSystemLogCommand : WpfUiCommandBase<SystemLogViewModel>
    {
        private readonly ILocalizedMessageProvider _localizeUsing;
        private readonly IDataPersistence _persistUsing;

        public AddItemsToSystemLogCommand(ILocalizedMessageProvider localizeUsing, IDataPersistence persistUsing)
        {
            _localizeUsing = localizeUsing;
            _persistUsing = persistUsing;
        }

        protected override void ExecuteInternal(SystemLogViewModel parameter)
        {
            // Only keys strictly greater than LastMessageId match, newest first;
            // MaximumMessageCount is passed along with the query.
            IList<ISystemLogMessage> newSystemLogMessages = _persistUsing.Retrieve<ISystemLogMessage>("FROM SystemLogMessage as message WHERE message.Key > :key ORDER BY message.Key DESC", 0, parameter.MaximumMessageCount, new QueryParameter("key", parameter.LastMessageId));
            if(newSystemLogMessages.Count > 0)
            {
                parameter.AddEntries(newSystemLogMessages.Select(logMessage => new SystemLogEntryViewModel(logMessage, _localizeUsing.GetLocalizedMessageFor(logMessage, string.Empty))));
                parameter.RemoveExcessEntries();
                // The watermark only moves when something was fetched, so an empty result keeps it
                // unchanged. Example: LastMessageId 10 and fetched keys 13, 12, 11 set it to 13.
                parameter.LastMessageId = newSystemLogMessages.Max(m => m.Key);
            }
        }

        public override string Text => Resources.Refresh;

        public override string ToolTip => Resources.Refresh_Tooltip;
    }
}
